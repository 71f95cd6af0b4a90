/*
 * Attached properties and static helpers that sort a ListView with a GridView by column. Each
 * column carries a SortFieldName, while the list view stores an auto-sort field name, the header
 * it is sorted by and the direction. ToggleSort handles a header click: it flips the direction on
 * a repeated click, sorts the default collection view by the column's field and sets an arrow
 * header template taken from application resources. ApplyAutoSort sorts ascending by the auto-sort
 * field, and ClearSortIndicator removes that column's arrow.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using log4net;

namespace App
{
    internal sealed class ListViewSortBehavior {
        #region Fields

        private static readonly ILog Log = LogManager.GetLogger("GridViewSort");

        public static readonly DependencyProperty SortFieldNameProperty =
            DependencyProperty.RegisterAttached("SortFieldName", typeof(string), typeof(ListViewSortBehavior), new UIPropertyMetadata(null));

        public static readonly DependencyProperty AutoSortFieldNameProperty =
            DependencyProperty.RegisterAttached("AutoSortFieldName", typeof(string), typeof(ListViewSortBehavior), new UIPropertyMetadata(null));

        /// <summary>
        /// Holds the header of the column the list view is sorted by. It stays null until
        /// ToggleSort sorts a column, because ApplyAutoSort does not set it.
        /// </summary>
        public static readonly DependencyProperty SortHeaderProperty =
            DependencyProperty.RegisterAttached("SortedGridViewColumnHeader", typeof(GridViewColumnHeader), typeof(ListViewSortBehavior), new UIPropertyMetadata(null));
        
        /// <summary>
        /// Stores the last direction applied, so ToggleSort can flip it when the same header is
        /// clicked again.
        /// </summary>
        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.RegisterAttached("SortDirection", typeof(ListSortDirection), typeof(ListViewSortBehavior), new UIPropertyMetadata(ListSortDirection.Ascending));

        #endregion

        #region Methods
        #region SortFieldName

        public static string GetSortFieldName(DependencyObject obj) {
            return (string)obj.GetValue(SortFieldNameProperty);
        }

        public static void SetSortFieldName(DependencyObject obj, string value) {
            obj.SetValue(SortFieldNameProperty, value);
        }
        #endregion
        #region AutoSortFieldName
        public static string GetAutoSortFieldName(DependencyObject obj) {
            return (string)obj.GetValue(AutoSortFieldNameProperty);
        }

        public static void SetAutoSortFieldName(DependencyObject obj, string value) {
            obj.SetValue(AutoSortFieldNameProperty, value);
        }

        #endregion

        public static GridViewColumnHeader GetSortHeader(DependencyObject obj) {
            return (GridViewColumnHeader)obj.GetValue(SortHeaderProperty);
        }

        public static void SetSortHeader(DependencyObject obj, GridViewColumnHeader value) {
            obj.SetValue(SortHeaderProperty, value);
        }

        public static ListSortDirection GetSortDirection(DependencyObject obj) {
            return (ListSortDirection)obj.GetValue(SortDirectionProperty);
        }

        public static void SetSortDirection(DependencyObject obj, ListSortDirection value) {
            obj.SetValue(SortDirectionProperty, value);
        }
        #endregion
        #region Methods
        public static void ApplyAutoSort(ListView listView) {
            Log.Info("AutoSort()");
            // The auto-sort direction is fixed at ascending, so this path always shows the up
            // arrow.
            var direction = ListSortDirection.Ascending;

            string fieldName = GetAutoSortFieldName(listView);
            GridViewColumn column = FindColumn(listView, fieldName);

            // If no field name is set or no column matches it, nothing is sorted, but the
            // direction is still written below.
            if (fieldName != null && column != null) {
                SortView(listView, fieldName, direction);

                if (direction == ListSortDirection.Ascending) {
                    column.HeaderTemplate = Application.Current.Resources["HeaderTemplateArrowUp"] as DataTemplate;
                }
                else {
                    column.HeaderTemplate = Application.Current.Resources["HeaderTemplateArrowDown"] as DataTemplate;
                }
            }

            SetSortDirection(listView, direction);

            Log.Info("Done AutoSort()");
        }

        public static void ClearSortIndicator(ListView listView) {
            Log.Info("RemoveSortIndicator()");
            string fieldName = GetAutoSortFieldName(listView);
            var column = FindColumn(listView, fieldName);

            if (fieldName != null && column != null) {
                column.HeaderTemplate = null;
            }

            Log.Info("Done RemoveSortIndicator()");
        }

        /// <summary>
        /// Returns the first column whose SortFieldName matches fieldName, ignoring case, or null.
        /// The list view's View must be a GridView, or reading Columns fails. A null fieldName
        /// matches nothing, because a string compared with null is never equal.
        /// </summary>
        private static GridViewColumn FindColumn(ListView listView, string fieldName) {
            Log.Info("FindGridViewColumn()");
            GridViewColumn result = null;

            var gridView = listView.View as GridView;
            foreach (var column in gridView.Columns) {
                // Columns without a header, or whose SortFieldName is blank, are never matched.
                if (column.Header != null) {
                    var name = GetSortFieldName(column);
                    if (!string.IsNullOrWhiteSpace(name)) {
                        if (string.Compare(name, fieldName, true) == 0) {
                            result = column;
                            break;
                        }
                    }
                }
            }
            Log.Info("Done FindGridViewColumn()");

            return result;
        }

        public static void ToggleSort(ListView listView, GridViewColumnHeader header) {
            Log.Info("GridViewColumnHeaderClickedHandler");
            GridViewColumnHeader previousHeader = null;
            var direction = ListSortDirection.Ascending;

            if (header != null) {
                // Clicks on the padding header, the filler to the right of the last column, are
                // ignored.
                if (header.Role != GridViewColumnHeaderRole.Padding) {
                    previousHeader = GetSortHeader(listView);
                    ListSortDirection previousDirection = GetSortDirection(listView);

                    // With no stored header, any arrow shown by ApplyAutoSort is removed first,
                    // since auto-sort never records its header.
                    if (previousHeader == null) {
                        ClearSortIndicator(listView);
                    }

                    // Headers are compared by reference. A different header starts at ascending,
                    // and the same header flips the stored direction, so three clicks on one
                    // header give ascending, descending, ascending.
                    if (header != previousHeader) {
                        direction = ListSortDirection.Ascending;
                    }
                    else {
                        if (previousDirection == ListSortDirection.Ascending) {
                            direction = ListSortDirection.Descending;
                        }
                        else {
                            direction = ListSortDirection.Ascending;
                        }
                    }

                    string fieldName = GetSortFieldName(header.Column);

                    // A column without a SortFieldName leaves the view, the arrows and the stored
                    // header and direction unchanged.
                    if (fieldName != null) {
                        SortView(listView, fieldName, direction);

                        if (direction == ListSortDirection.Ascending) {
                            header.Column.HeaderTemplate = Application.Current.Resources["HeaderTemplateArrowUp"] as DataTemplate;
                        }
                        else {
                            header.Column.HeaderTemplate = Application.Current.Resources["HeaderTemplateArrowDown"] as DataTemplate;
                        }

                        // Only one column shows an arrow: the previously sorted column loses its
                        // template when another column takes over.
                        if (previousHeader != null && previousHeader != header) {
                            previousHeader.Column.HeaderTemplate = null;
                        }

                        // Stored after sorting so the next click can tell a repeat click from a
                        // new column.
                        SetSortHeader(listView, header);
                        SetSortDirection(listView, direction);
                    }
                }
            }
            Log.Info("Done GridViewColumnHeaderClickedHandler");
        }

        private static void SortView(ListView listView, string fieldName, ListSortDirection direction) {
            Log.Info("SortListView");
            // The default view is shared by every binding to the same ItemsSource that has no view
            // of its own, so this sort affects those too.
            var view = System.Windows.Data.CollectionViewSource.GetDefaultView(listView.ItemsSource);
            // Clearing first keeps a single sort key; otherwise each click would add another one
            // after the old ones.
            view.SortDescriptions.Clear();
            var sortDescription = new SortDescription(fieldName, direction);
            view.SortDescriptions.Add(sortDescription);
            view.Refresh();
            Log.Info("Done SortListView");
        }
        #endregion
        }
}
