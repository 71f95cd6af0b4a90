/*
 * Shows appointments in a grid-view list whose columns flex with this control's width, and opens a
 * modal detail window for a double-clicked row or for a new appointment. Rows come from the
 * AppointmentStore singleton and filter choices from AppointmentService. Picking a filter hands it
 * to AppointmentService and then refreshes the store. Each handler logs on entry and on exit.
 */
namespace App
{
    using CalendarService.DTO;
    using log4net;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    public sealed partial class AppointmentListView : System.Windows.Controls.Grid
    {
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(ResourceStrings.rd(2130861185));

        /// <summary>
        /// Share of the width left after the fixed 32-unit first column, by column index; index 0
        /// is unused and the rest sum to 1.0, so the flexible columns fill exactly that space.
        /// </summary>
        private double[] columnRatios = { 0d, 0.1d, 0.1d, 0.3d, 0.15d, 0.15d, 0.1d, 0.1d };

        public AppointmentListView()
        {
            this.InitializeComponent();
        }

        public ObservableCollection<AppointmentDTO> AppointmentListCache
        {
            get { return AppointmentStore.GetInstance().GetAppointments(); }
        }

        public ObservableCollection<FilterOption> FilterOptions
        {
            get { return AppointmentService.GetFilterOptions(); }
        }

        private void AppointmentList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130861210));

            GridView gridView = this.AppointmentList.View as GridView;
            if (e.WidthChanged && gridView.Columns.Count > 0)
            {
                // Flex the column sizes
                gridView.Columns[0].Width = 32;

                // Sizes only columns that have both a ratio and a header; e.g. an ActualWidth of
                // 832 leaves 800, giving columns 1 and 2 80 each and column 3 240.
                for (int i = 1; i < Math.Min(this.columnRatios.Length, gridView.Columns.Count); ++i)
                {
                    gridView.Columns[i].Width = (this.ActualWidth - 32) * this.columnRatios[i];
                }
            }

            Log.Info(ResourceStrings.rd(2130861388));
        }

        private void NewAppointmentButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130861373));
            // Id -1 is what this view passes for a new appointment, both here and for a
            // double-click below the rows.
            this.ShowAppointmentDetail(new AppointmentDetailDTO { Id = -1 });
            Log.Info(ResourceStrings.rd(2130861542));
        }

        private void AppointmentList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130861518));

            // A click inside a row carries that row's AppointmentDTO as its DataContext; anywhere
            // else yields null and falls through to the empty-area check.
            AppointmentDTO appointment = ((FrameworkElement)e.OriginalSource).DataContext as AppointmentDTO;
            if (appointment != null)
            {
                // Open detail dialog
                this.ShowAppointmentDetail(AppointmentService.GetAppointmentDetail(appointment.Id));
            }
            else
            {
                // If we are not clicking on a row in particular, see if we clicked under the rows
                DependencyObject control = e.OriginalSource as DependencyObject;
                // Climbs from the clicked visual, often a text or border inside a template, to the
                // nearest Control.
                while (control != null && !(control is Control))
                    control = VisualTreeHelper.GetParent(control);

                // This is an exact type match, so a ListViewItem does not count and only the list
                // background or its scroller starts a new appointment.
                if (control != null && (control.GetType() == typeof(System.Windows.Controls.ListView) || control.GetType() == typeof(System.Windows.Controls.ScrollViewer)))
                {
                    // Clicked on the list itself or its scroll area, so start a new appointment
                    this.ShowAppointmentDetail(new AppointmentDetailDTO { Id = -1 });
                }
            }

            Log.Info(ResourceStrings.rd(2130861492));
        }

        private void ShowAppointmentDetail(AppointmentDetailDTO detail)
        {
            Log.Info(ResourceStrings.rd(2130861465));
            // Open detail dialog
            AppointmentDetailWindow window = new AppointmentDetailWindow(CurrentApp.GetMainWindow(), detail, null);
            window.ShowInTaskbar = false;
            window.ShowDialog();

            Log.Info(ResourceStrings.rd(2130858564));
        }

        private void AppointmentList_HeaderClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130858542));

            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            // Clicks that did not start on a column header are ignored; the sorting itself is done
            // by ListViewSortBehavior.
            if (header != null)
            {
                ListViewSortBehavior.ToggleSort(sender as ListView, e.OriginalSource as GridViewColumnHeader);
            }

            Log.Info(ResourceStrings.rd(2130858542));
        }

        private void AppointmentListView_Initialized(object sender, System.EventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130858519));
            // The store is loaded before the auto sort is attached to the list.
            AppointmentStore.GetInstance().Refresh(false);
            ListViewSortBehavior.ApplyAutoSort(this.AppointmentList);
            Log.Info(ResourceStrings.rd(2130858703));
        }

        private void FilterSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130858630));

            e.Handled = true;

            // The filter must be set before Refresh(true) so the reloaded store uses the new
            // range; a selection that is not a FilterOption is passed as null.
            AppointmentService.ApplyDateRangeFilter(this.FilterSelector.SelectedItem as FilterOption);

            AppointmentStore.GetInstance().Refresh(true);
            Log.Info(ResourceStrings.rd(2130858874));
        }
    }
}
