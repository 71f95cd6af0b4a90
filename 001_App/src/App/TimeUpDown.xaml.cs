/*
 * A 12-hour time entry whose hour, minute and AM/PM parts are properties that raise
 * PropertyChanged, with the control as its own DataContext so its XAML can bind to them. Value
 * converts between those three parts and a 24-hour TimeSpan. Arrow keys pressed in the named hour,
 * minute and AM/PM grids step each part with wrap-around.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;



namespace App
{
    /// <summary>
    /// Interaction logic for TimeUpDown.xaml
    /// </summary>
    public sealed partial class TimePicker : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing text for AMPM; it starts as the string the Value setter uses for morning.
        /// </summary>
        private string aplstr = ResourceStrings.GetString(2130902830);
        public event PropertyChangedEventHandler PropertyChanged;

        public TimePicker()
        {
            InitializeComponent();
            this.DataContext = this;
        }


        public TimeSpan Value
        {
            get
            {
                // PM adds 12 to the 12-hour Hours, except 12 PM, which is noon; 12 AM is midnight.
                if (string.Compare(AMPM, ResourceStrings.GetString(2130902839)) == 0)
                {
                    // For example, 3 PM gives 3 + 12 = 15, and 12 PM gives 0 + 12 = 12.
                    return new TimeSpan(Hours % 12 + 12, Minutes, 0);
                }
                else
                {
                    // Any AMPM text other than the PM string lands here, so 12 AM gives 0.
                    return new TimeSpan(Hours % 12, Minutes, 0);
                }
            }
            set
            {
                // Noon shows as 12 PM, and 0 stays as hour 0 AM.
                if (value.Hours >= 12)
                {
                    // For example, 13:45 becomes 1 PM with 45 minutes, 12:00 becomes 12 PM, and
                    // 00:30 keeps hour 0 with AM. Any days part of the TimeSpan is dropped.
                    Hours = value.Hours > 12 ? value.Hours - 12 : 12;
                    AMPM = ResourceStrings.GetString(2130902839);
                }
                else
                {
                    Hours = value.Hours;
                    AMPM = ResourceStrings.GetString(2130902830);
                }
                Minutes = value.Minutes;
            }
        }

        private int hours = 0;

        public int Hours
        {
            get { return hours; }
            set
            {
                // Values above 12 are ignored, but the change is still announced, so a bound view
                // re-reads the unchanged hour.
                if (value <= 12)
                    hours = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(ResourceStrings.GetString(2130902784)));
                }
            }
        }

        private int minutes = 0;

        public int Minutes
        {
            get { return minutes; }
            set
            {
                // Values of 60 or more are ignored, but the change is still announced.
                if (value < 60)
                    minutes = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(ResourceStrings.GetString(2130902796)));
                }
            }
        }

        public string AMPM
        {
            get { return aplstr; }
            set
            {
                // Any string is accepted; Value treats anything but the PM string as AM.
                aplstr = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(ResourceStrings.GetString(2130902810)));
                }
            }
        }

        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var gridName = ((Grid)sender).Name;
            // The grid's name picks which part the arrow keys change. Other keys, and grids with
            // other names, change nothing.
            if (gridName == ResourceStrings.GetString(2130903013))
            {
                if (e.Key == Key.Up)
                {
                    // Minutes wrap both ways: 59 goes up to 0, and 0 goes down to 59.
                    if (this.Minutes == 59)
                    {
                        this.Minutes = 0;
                    }
                    else
                    {
                        this.Minutes += 1;
                    }
                }
                else if (e.Key == Key.Down)
                {
                    if (this.Minutes == 0)
                    {
                        this.Minutes = 59;
                    }
                    else
                    {
                        this.Minutes -= 1;
                    }
                }
            }
            else if (gridName == ResourceStrings.GetString(2130903023))
            {
                if (e.Key == Key.Up)
                {
                    // Up wraps 12 to 1, while down wraps only from 0 to 12, so stepping down from
                    // 1 passes through 0 first.
                    if (this.Hours == 12)
                    {
                        this.Hours = 1;
                    }
                    else
                    {
                        this.Hours += 1;
                    }
                }
                else if (e.Key == Key.Down)
                {
                    if (this.Hours == 0)
                    {
                        this.Hours = 12;
                    }
                    else
                    {
                        this.Hours -= 1;
                    }
                }
            }
            else if (gridName == ResourceStrings.GetString(2130903034))
            {
                // Either arrow toggles the AM and PM strings; any other text becomes AM.
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    if (string.Compare(AMPM, ResourceStrings.GetString(2130902830)) == 0)
                    {
                        AMPM = ResourceStrings.GetString(2130902839);
                    }
                    else
                    {
                        AMPM = ResourceStrings.GetString(2130902830);
                    }
                }
            }
        }
    }
}
