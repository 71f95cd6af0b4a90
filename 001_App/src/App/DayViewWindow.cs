/*
 * Lists appointments and tasks from the DayViewCache singleton in a modal dialog, showing the
 * selected item's title, due time and a type icon. The cache is refreshed on construction and its
 * element list is bound to the list view. Removing an item changes the cache, and Commit is called
 * only when Save is clicked. Double-click or the Open button opens the selected item in an
 * appointment or task detail window, chosen by its element type. The window closes itself once a
 * removal leaves the list empty.
 */
namespace App
{
    using CalendarService.DTO;
    using log4net;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    public sealed partial class DayViewWindow : DialogWindowBase
    {
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(ResourceStrings.rd(2130840857));

        /// <summary>
        /// Share of the list's actual width per column by index; the three ratios sum to 1.0 with
        /// no fixed column, unlike the appointment list.
        /// </summary>
        private double[] columnRatios = { 0.1d, 0.6d, 0.3d };

        public DayViewWindow(System.Windows.Window owner)
        {
            Log.Info(ResourceStrings.rd(2130840922));
            this.Owner = owner;
            this.InitializeComponent();
            // The cache is refreshed before binding so the list starts from its current elements.
            DayViewCache.GetInstance().Refresh(true);
            this.ElementList.ItemsSource = this.LoadElements();
            this.ElementList.DataContext = this.LoadElements();
            Log.Info(ResourceStrings.rd(2130840890));
        }

        /// <summary>
        /// Reads the cache's element list on every call; this window keeps no copy of it in a
        /// field.
        /// </summary>
        internal ObservableBulkList<DayViewElementDTO> LoadElements()
        {
            return DayViewCache.GetInstance().Elements();
        }

        private void ElementList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DayViewWindow.Log.Info(ResourceStrings.rd(2130841064));
            GridView gridView = this.ElementList.View as GridView;
            if (e.WidthChanged && gridView.Columns.Count > 0)
            {
                // E.g. at an ActualWidth of 500 the columns get 50, 300 and 150; any columns past
                // the third keep their widths.
                for (int i = 0; i < Math.Min(this.columnRatios.Length, gridView.Columns.Count); ++i)
                {
                    gridView.Columns[i].Width = this.ElementList.ActualWidth * this.columnRatios[i];
                }
            }
            DayViewWindow.Log.Info(ResourceStrings.rd(2130841048));
        }

        private void ElementList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130861518));
            OpenSelectedElement();
            Log.Info(ResourceStrings.rd(2130861492));
        }

        private void ElementList_HeaderClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DayViewWindow.Log.Info(ResourceStrings.rd(2130858542));
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            if (header != null)
            {
                ListViewSortBehavior.ToggleSort(sender as ListView, e.OriginalSource as GridViewColumnHeader);
            }
            DayViewWindow.Log.Info(ResourceStrings.rd(2130856440));
        }

        private void ElementList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DayViewWindow.Log.Info(ResourceStrings.rd(2130840967));
            // When the selection clears, nothing is updated, so the title, date and icon keep
            // showing the last selected item.
            if (this.ElementList.SelectedItem != null)
            {
                DayViewElementDTO element = this.ElementList.SelectedItem as DayViewElementDTO;
                this.TitleText.Text = element.Title;
                this.DueDateText.Text = element.DueDateStartTime.ToString();

                // Appointments get one icon, and every other element type, tasks included, gets
                // the second; both URIs are relative.
                if (element.ElementType == DayViewElementType.Appointment)
                    this.ElementIcon.Source = new BitmapImage(new Uri(ResourceStrings.rd(2130838140), UriKind.Relative));
                else
                    this.ElementIcon.Source = new BitmapImage(new Uri(ResourceStrings.rd(2130838051), UriKind.Relative));
            }

            DayViewWindow.Log.Info(ResourceStrings.rd(2130838020));
        }

        private void RemoveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
             DayViewWindow.Log.Info(ResourceStrings.rd(2130838264));
             // Read before removal; if the removal shortens the bound list, the same index then
             // selects the item that followed, e.g. removing index 2 of 5 selects what was index
             // 3.
             int index = this.ElementList.SelectedIndex;
             DayViewElementDTO element = this.ElementList.SelectedItem as DayViewElementDTO;
             if (element != null)
             {
                 // The item leaves the cache here, but SaveButton_Click is the only place that
                 // calls Commit.
                 DayViewCache.GetInstance().RemoveElement(element);

                 // Keep the selection at the same position, or go back to the first item
                 // when the removed one was the last in the list.
                 if (index < this.ElementList.Items.Count)
                     this.ElementList.SelectedIndex = index;
                 else
                     this.ElementList.SelectedIndex = 0;

                 // Close the window once no tasks or appointments are left.
                 if (this.ElementList.Items.Count == 0)
                 {
                     this.Close();
                 }
             }

             DayViewWindow.Log.Info(ResourceStrings.rd(2130838231));
        }

        private void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DayViewWindow.Log.Info(ResourceStrings.rd(2130838197));
            // Closing by any other route skips Commit, so removals made in this window are not
            // committed.
            DayViewCache.GetInstance().Commit();
            DayViewWindow.Log.Info(ResourceStrings.rd(2130838167));
            this.Close();
        }

        private void OpenSelectedElement()
        {
            DayViewWindow.Log.Info(ResourceStrings.rd(2130838392));
            if (this.ElementList.SelectedItem != null)
            {
                DayViewElementDTO element = this.ElementList.SelectedItem as DayViewElementDTO;

                // Appointment elements load their detail through AppointmentService; any other
                // type is treated as a task and loaded through TaskService by the same Id. Both
                // windows are modal and owned by the main window.
                switch (element.ElementType)
                {
                    case DayViewElementType.Appointment:
                        AppointmentDetailWindow appointmentWindow = new AppointmentDetailWindow(CurrentApp.GetMainWindow(), AppointmentService.GetAppointmentDetail(element.Id), null);
                        appointmentWindow.ShowInTaskbar = false;
                        appointmentWindow.ShowDialog();
                        break;
                    default:
                        TaskDetailWindow taskWindow = new TaskDetailWindow(CurrentApp.GetMainWindow(), TaskService.GetTasksById(element.Id), null, null);
                        taskWindow.ShowInTaskbar = false;
                        taskWindow.ShowDialog();
                        break;
                }
            }
            DayViewWindow.Log.Info(ResourceStrings.rd(2130838360));
        }

        private void OpenButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DayViewWindow.Log.Info(ResourceStrings.rd(2130838327));
            this.OpenSelectedElement();
            DayViewWindow.Log.Info(ResourceStrings.rd(2130838295));
        }

        private void ElementList_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            DayViewWindow.Log.Info(ResourceStrings.rd(2130838518));
            // Runs on Loaded, after the constructor has bound the cache's elements, so the auto
            // sort starts over the loaded items.
            ListViewSortBehavior.ApplyAutoSort(this.ElementList);
            DayViewWindow.Log.Info(ResourceStrings.rd(2130838484));
        }
    }
}
