/*
 * Shows and edits one set of font settings: size, family, weight, colour and horizontal alignment.
 * ApplyFontDetails selects the entries matching a FontDetails value, and GetFontDetails reads the
 * current selections back into a new FontDetails, filling defaults where nothing is selected.
 * Sizes come from a fixed list set in the constructor; the other boxes are not filled here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace App
{
    /// <summary>
    /// Interaction logic for FontSettingsControl.xaml
    /// </summary>
    public sealed partial class FontSettingsControl : UserControl
    {
        private double[] tempIntArray;
        public FontSettingsControl()
        {
            this.InitializeComponent();
            // Sizes run from 8 to 40 in steps of 2. A stored size outside this list, such as 11,
            // selects nothing and leaves the box as it was.
            SetFontSizes(new double[] { 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40 });
            FontSizeBox.ItemsSource = GetFontSizes();
        }
        public double[] GetFontSizes()
        {
            return tempIntArray;
        }
        public void SetFontSizes(double[] value)
        {
            tempIntArray = value;
        }
        
        internal void ApplyFontDetails(CalendarService.FontDetails fontDetails, bool TextboxViewMode)
        {
            SetComboBoxData(FontSizeBox, fontDetails.FontSize);
            SetComboBoxData(FontFamilyBox, fontDetails.FontFamily);
            SetFontWeightData(FontWeightBox, fontDetails.FontWeight);
            SetDefaultColor(fontDetails.FontColor);
            SelectAlignment(fontDetails.HorizontalAlignment);
            if(TextboxViewMode)
            {
                AlignmentBox.IsEnabled = false;
            }
        }
        internal void SelectAlignment(string hAlignment)
        {
            var horizontalAlignment = PrintFormatFactory.ParseHorizontalAlignment(hAlignment);
            // The loop does not stop at a match, so the last equal item ends up selected; no match
            // leaves the selection unchanged.
            foreach (HorizontalAlignment item in AlignmentBox.ItemsSource)
            {
                if (item.CompareTo(horizontalAlignment) == 0)
                {
                    AlignmentBox.SelectedItem = item;
                }
            }
        }
        internal CalendarService.FontDetails GetFontDetails()
        {
            var fontDetails = new CalendarService.FontDetails();
            fontDetails.FontSize = this.GetSelectedFontSize();
            // An unselected family falls back to this control's own FontFamily.
            fontDetails.FontFamily = (this.GetSelectedFontFamily() ?? this.FontFamily).Source;
            fontDetails.FontWeight = this.GetSelectedFontWeight().ToString();
            fontDetails.FontColor = this.GetSelectedFontColor();
            fontDetails.HorizontalAlignment = this.GetSelectedAlignment().ToString();
            return fontDetails;
        }

        private void SetComboBoxData(ComboBox cmbctrl , double fontSize)
        {
            foreach (var item in cmbctrl.ItemsSource)
            {
                // Sizes match by exact double equality, and the first hit wins.
                if (fontSize == (double)item)
                {
                    cmbctrl.SelectedItem = item;
                    break;
                }
            }
        }
        private void SetComboBoxData(ComboBox cmbctrl, string selectData)
        {
            // Families match on Source, ignoring case. Every item must be a FontFamily, or the
            // loop's cast throws.
            foreach (FontFamily item in cmbctrl.ItemsSource)
            {
                if (string.Compare(item.Source, selectData, true) == 0)
                {
                    cmbctrl.SelectedItem = item;
                    break;
                }
            }
        }
        private void SetFontWeightData(ComboBox cmbctrl, string selectData)
        {
            // Weights are read from Items rather than ItemsSource and matched by their text name
            // ignoring case, so Bold matches bold.
            foreach (FontWeight item in cmbctrl.Items)
            {
                if (string.Compare(item.ToString(), selectData, true) == 0)
                {
                    cmbctrl.SelectedItem = item;
                    break;
                }
            }
        }
        private void SetDefaultColor(string color)
        {
            if (!string.IsNullOrWhiteSpace(color))
            {
                // Accepts any string ColorConverter understands, such as a colour name or
                // #AARRGGBB. An empty or blank string sets black.
                FontColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(color);
            }
            else
            {
                FontColorPicker.SelectedColor = Colors.Black;
            }
        }
        internal FontFamily GetSelectedFontFamily()
        {
            return FontFamilyBox.SelectedItem as FontFamily;
        }
        internal FontWeight GetSelectedFontWeight()
        {
            // Each of these getters returns a default when nothing is selected: Normal weight,
            // Center alignment or size 12.
            var item = FontWeightBox.SelectedItem as FontWeight?;
            if (item.HasValue)
            {
                return item.Value;
            }
            return FontWeights.Normal;
        }
        internal HorizontalAlignment GetSelectedAlignment()
        {
            var item = AlignmentBox.SelectedItem as HorizontalAlignment?;
            if (item.HasValue)
            {
                return item.Value;
            }
            return HorizontalAlignment.Center;
        }
        internal double GetSelectedFontSize()
        {
            var item = FontSizeBox.SelectedItem as double?;
            if (item.HasValue)
            {
                return item.Value;
            }
            return 12;
        }
        internal string GetSelectedFontColor()
        {
            // The colour is stored as its string form, which SetDefaultColor can parse back.
            return FontColorPicker.SelectedColor.ToString();
        }
    }
}
