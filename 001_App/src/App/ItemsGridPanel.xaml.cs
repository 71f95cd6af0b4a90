/*
 * Grid panel that lists items from the shared ItemCache in a sortable ListView. On initialization
 * the cache is refreshed and auto-sort applied; resizing spreads the first columns by fixed width
 * ratios, and a header click toggles sorting. Double-clicking a row reloads that item from
 * DataService and opens it in a modal ItemEditWindow, while double-clicking empty list space or
 * the New button opens the same window on a blank item with Id -1.
 */
namespace App
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using CalendarService.DTO;
    using log4net;

    public sealed partial class ItemsGridPanel : Grid
    {
        private static readonly ILog Log = LogManager.GetLogger(ResourceStrings.Get(2130856178));

        /// <summary>
        /// Width fractions for the first four columns, summing to 1.0 so together they fill the
        /// list's width.
        /// </summary>
        private double[] columnRatios = new double[] { 0.2, 0.3, 0.2, 0.3 };

        public ItemsGridPanel()
        {
            InitializeComponent();
        }

        public ObservableCollection<ItemDTO> ItemListCache
        {
            get
            {
                return ItemCache.GetInstance().Items();
            }
        }

        private void ItemsListView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Log.Info(ResourceStrings.Get(2130856135));
            GridView gridView = ItemsListView.View as GridView;
            if (e.WidthChanged && gridView.Columns.Count > 0)
            {
                for (int i = 0; i < Math.Min(columnRatios.Length, gridView.Columns.Count); i++)
                {
                    // E.g. a 500-pixel list gives widths 100, 150, 100 and 150; any column past
                    // the fourth keeps its width.
                    gridView.Columns[i].Width = ItemsListView.ActualWidth * columnRatios[i];
                }
            }
            Log.Info(ResourceStrings.Get(2130856118));
        }

        private void ItemsListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Log.Info(ResourceStrings.Get(2130861518));
            // Elements inside a row inherit its ItemDTO as DataContext, so a non-null result means
            // the click landed on a row.
            ItemDTO item = ((FrameworkElement)e.OriginalSource).DataContext as ItemDTO;
            if (item != null)
            {
                OpenItem(DataService.GetItem(item.Id));
            }
            else
            {
                // Otherwise walk up the visual tree to the nearest Control; only the ListView
                // itself or a ScrollViewer counts as empty space that starts a new item.
                DependencyObject element = (DependencyObject)e.OriginalSource;
                while (element != null && !(element is Control))
                {
                    element = VisualTreeHelper.GetParent(element);
                }
                if (element.GetType() == typeof(ListView) || element.GetType() == typeof(ScrollViewer))
                {
                    ItemDTO newItem = new ItemDTO();
                    newItem.Id = -1L;
                    OpenItem(newItem);
                }
            }
            Log.Info(ResourceStrings.Get(2130861492));
        }

        private void OpenItem(ItemDTO item)
        {
            Log.Info(ResourceStrings.Get(2130841689));
            // ShowDialog blocks until the editor closes.
            ItemEditWindow editWindow = new ItemEditWindow(CurrentApp.GetMainWindow(), item);
            editWindow.ShowInTaskbar = false;
            editWindow.ShowDialog();
            Log.Info(ResourceStrings.Get(2130841660));
        }

        private void ColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.Get(2130858542));
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            if (header != null)
            {
                ListViewSortBehavior.ToggleSort(sender as ListView, header);
            }
            Log.Info(ResourceStrings.Get(2130856440));
        }

        private void ItemsGridPanel_Initialized(object sender, EventArgs e)
        {
            Log.Info(ResourceStrings.Get(2130857885));
            ItemCache.GetInstance().Refresh(false);
            ListViewSortBehavior.ApplyAutoSort(ItemsListView);
            Log.Info(ResourceStrings.Get(2130857041));
        }

        private void NewItemButton_Click(object sender, RoutedEventArgs e)
        {
            ItemDTO newItem = new ItemDTO();
            newItem.Id = -1L;
            OpenItem(newItem);
        }
    }
}
