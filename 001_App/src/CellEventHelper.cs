/*
 * Static helpers for WPF DataGrid cell handling and for building and styling controls in code. The
 * tree searches walk the visual tree through VisualTreeHelper: FindAncestor goes upward, and
 * FindChildByName, FindDescendant and FindDescendants go downward. SelectCell, BeginCellEdit and
 * HandleTabInComboBox build on them to locate a cell's DataGrid and DataGridRow. GetRow and
 * GetCell bring virtualized rows and cells into view before reading their containers. The
 * ApplyFont methods convert CalendarService.FontDetails through PrintFormatFactory and copy the
 * results onto a TextBox, TextBlock, Label or Run.
 */
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

static class CellEventHelper
{
    /// <summary>
    /// Tests the element itself first, then each parent, and returns the nearest one that is a T.
    /// The walk ends with null once a parent is not a FrameworkElement, so an ancestor above such a
    /// parent is never reached.
    /// </summary>
    internal static T FindAncestor<T>(FrameworkElement element) where T : UIElement
    {
        var ancestor = element;
        while (ancestor != null)
        {
            var foundElement = ancestor as T;
            if (foundElement != null)
                return foundElement;
            ancestor = VisualTreeHelper.GetParent(ancestor) as FrameworkElement;
        }
        return null;
    }
    /// <summary>
    /// Searches depth-first with a Stack, so the last child pushed is examined first, and returns
    /// the first element whose Name matches, which may be parent itself. Children that are not
    /// FrameworkElement are skipped together with their subtrees, and parent must not be null.
    /// </summary>
    internal static FrameworkElement FindChildByName(string elementName, FrameworkElement parent)
    {
        Stack<FrameworkElement> queue = new Stack<FrameworkElement>();
        queue.Push(parent);

        while (queue.Count > 0)
        {
            FrameworkElement element = queue.Pop();
            if (element.Name == elementName)
            {
                return element;
            }
            else
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
                {
                    DependencyObject dependencyObject = VisualTreeHelper.GetChild(element, i);
                    if (dependencyObject is FrameworkElement)
                    {
                        queue.Push((FrameworkElement)dependencyObject);
                    }
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Acts only on a cell that is neither editing nor read-only. After focusing it, it selects the
    /// cell unless the grid selects full rows, in which case it selects the cell's row.
    /// </summary>
    internal static void SelectCell(DataGridCell Cell)
    {
        if (Cell != null)
        {
            if (!Cell.IsEditing &&
                !Cell.IsReadOnly)
            {
                if (!Cell.IsFocused)
                {
                    Cell.Focus();
                }
                DataGrid dataGrid = CellEventHelper.FindAncestor<DataGrid>(Cell);
                if (dataGrid != null)
                {
                    if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                    {
                        if (!Cell.IsSelected)
                        {
                            Cell.IsSelected = true;
                        }
                    }
                    else
                    {
                        DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(Cell);
                        if (row != null && !row.IsSelected)
                        {
                            row.IsSelected = true;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Pre-order depth-first search: each child is tested before its own subtree is searched, and
    /// the first T found ends the whole search. The result is null when no descendant matches.
    /// </summary>
    internal static T FindDescendant<T>(Visual visual) where T : Visual
    {
        T child = null;

        int numVisuals = VisualTreeHelper.GetChildrenCount(visual);

        for (int i = 0; i < numVisuals; i++)
        {
            Visual v = (Visual)VisualTreeHelper.GetChild(visual, i);
            child = v as T;

            if (child == null)
            {
                child = FindDescendant<T>(v);
            }

            if (child != null)
            {
                break;
            }
        }

        return child;
    }
    /// <summary>
    /// Collects every T below depObj, but the subtree of a matching child is not searched, so a T
    /// nested inside another T is not included.
    /// </summary>
    internal static List<T> FindDescendants<T>(object depObj) where T : Visual
    {
        List<T> children = new List<T>();
        GetVisualChild<T>(depObj as DependencyObject, children);
        return children;
    }
    private static void GetVisualChild<T>(DependencyObject depObj, List<T> childrenList) where T : Visual
    {
        int childrenCount = VisualTreeHelper.GetChildrenCount(depObj);
        for (int i = 0; i < childrenCount; i++)
        {
            DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
            if (child is T)
            {
                childrenList.Add(child as T);
            }
            else if (child != null)
            {
                GetVisualChild(child, childrenList);
            }
        }
    }
    /// <summary>
    /// The DataGrid is looked up before focusing, and a cell outside any grid is left untouched.
    /// </summary>
    internal static void BeginCellEdit(DataGridCell Cell, RoutedEventArgs e)
    {
        if (Cell != null &&
            !Cell.IsEditing &&
            !Cell.IsReadOnly)
        {
            DataGrid dataGrid = CellEventHelper.FindAncestor<DataGrid>(Cell);
            if (dataGrid == null)
            {
                return;
            }
            if (!Cell.IsFocused)
            {
                Cell.Focus();
            }
            // A CheckBox cell only gets selected, and e.Handled stays false so the event keeps
            // routing. Every other cell enters edit mode, and e.Handled is set to stop further
            // handling of the event.
            if (Cell.Content is CheckBox)
            {
                if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                {
                    if (!Cell.IsSelected)
                    {
                        Cell.IsSelected = true;
                    }
                }
                else
                {
                    DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(Cell);
                    if (row != null && !row.IsSelected)
                    {
                        row.IsSelected = true;
                    }
                }
            }
            else
            {
                dataGrid.BeginEdit(e);
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// The column index counts cell containers inside the row's DataGridCellsPresenter. If that
    /// container has not been generated, the column is scrolled into view and the lookup runs once
    /// more, so the result can still be null.
    /// </summary>
    internal static DataGridCell GetCell(DataGrid dataGrid, DataGridRow rowContainer, int column)
    {
        if (rowContainer != null)
        {

            DataGridCellsPresenter presenter = CellEventHelper.FindDescendant<DataGridCellsPresenter>(rowContainer);
            if (presenter != null)
            {
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                if (cell == null)
                {
                    dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                }
                return cell;
            }
        }
        return null;
    }
    /// <summary>
    /// ContainerFromIndex returns null for a row that has no generated container. Calling
    /// UpdateLayout before and after ScrollIntoView lets the container be created before the second
    /// lookup, and index must be within dataGrid.Items or the indexer throws.
    /// </summary>
    internal static DataGridRow GetRow(DataGrid dataGrid, int index)
    {
        DataGridRow row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
        if (row == null)
        {
            // may be virtualized, bring into view and try again
            dataGrid.UpdateLayout();
            dataGrid.ScrollIntoView(dataGrid.Items[index]);
            dataGrid.UpdateLayout();
            row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
        }
        return row;
    }
    /// <summary>
    /// All rows and columns are Auto, so each takes the size of its content. Passing 0 for either
    /// count adds no definitions of that kind, and WPF then uses a single implicit row or column.
    /// </summary>
    internal static Grid CreateGrid(int Rows, int Columns)
    {
        Grid grid = new Grid();
        grid.HorizontalAlignment = HorizontalAlignment.Stretch;
        grid.VerticalAlignment = VerticalAlignment.Stretch;

        for (int rowIndex = 0; rowIndex < Rows; rowIndex++)
        {
            RowDefinition rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            grid.RowDefinitions.Add(rowDef);
        }

        for (int colIndex = 0; colIndex < Columns; colIndex++)
        {
            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = GridLength.Auto;
            grid.ColumnDefinitions.Add(colDef);
        }

        return grid;
    }
    internal static Label CreateLabel(string Content, HorizontalAlignment Alignment)
    {
        Label label = new Label();
        label.Content = Content;
        label.HorizontalAlignment = Alignment;
        label.VerticalAlignment = VerticalAlignment.Center;
        return label;
    }
    internal static TextBlock CreateTextBlock(string Text, HorizontalAlignment Alignment, double FontSize)
    {
        TextBlock label = new TextBlock();
        label.HorizontalAlignment = Alignment;
        label.VerticalAlignment = VerticalAlignment.Center;
        label.Text = Text;
        label.TextWrapping = TextWrapping.Wrap;
        label.FontSize = FontSize;
        return label;
    }
    /// <summary>
    /// The height is fixed at 25 device-independent units whatever the font size.
    /// </summary>
    internal static DatePicker CreateDatePicker(DateTime Date, HorizontalAlignment Alignment)
    {
        DatePicker datePicker = new DatePicker();
        datePicker.SelectedDate = (Date);
        datePicker.HorizontalAlignment = Alignment;
        datePicker.VerticalAlignment = VerticalAlignment.Center;
        datePicker.VerticalContentAlignment = VerticalAlignment.Center;
        datePicker.Height = 25.0;
        return datePicker;
    }
    /// <summary>
    /// Acts only on Tab pressed while the drop-down is open, and sender must be a ComboBox. The
    /// item that has keyboard focus in the window is committed; without one, the first item is
    /// chosen.
    /// </summary>
    internal static void HandleTabInComboBox(DataGrid dataGrid, object sender, System.Windows.Input.KeyEventArgs e)
    {
        ComboBox combo = sender as ComboBox;
        if (e.Key == System.Windows.Input.Key.Tab)
        {
            if (combo.IsDropDownOpen) 
            {
                // Holds the target column index and stays 0 when the combo sits in the last
                // display column, so Tab wraps to the first column of the same row. With four
                // columns, DisplayIndex 1 moves to column 2, while DisplayIndex 3 fails the check
                // 3 < 3 and goes to column 0.
                int newRow = 0;
                DataGridCell dataGridCell = CellEventHelper.FindAncestor<DataGridCell>(combo);
                ComboBoxItem item = FocusManager.GetFocusedElement(Window.GetWindow(dataGrid)) as ComboBoxItem;
                if (item != null)
                {
                    var content = item.Content;
                    combo.SelectedItem = content;
                }
                else
                {
                    combo.SelectedIndex = 0;
                }
                if (dataGridCell != null)
                {
                    int currentColumn = dataGridCell.Column.DisplayIndex;
                    DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(dataGridCell);
                    if (row != null)
                    {
                        if (currentColumn < dataGrid.Columns.Count - 1)
                        {
                            newRow = (currentColumn + 1);
                        }
                        DataGridCell cell = CellEventHelper.GetCell(dataGrid, row, newRow);
                        // The drop-down is closed and e.Handled is set only when a target cell was
                        // found. Otherwise Tab falls through to normal handling with the drop-down
                        // still open.
                        if (cell != null)
                        {
                            //focus and open cell for edit
                            cell.Focus();
                            dataGrid.BeginEdit();
                            combo.IsDropDownOpen = false;
                            e.Handled = true;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// When includeTextAlignment is true, HorizontalContentAlignment is copied from the parsed
    /// alignment, so the text lines up inside the box as well as the box lining up in its parent.
    /// </summary>
    internal static void ApplyFontToTextBox(CalendarService.FontDetails fontDetails, TextBox control, bool includeTextAlignment)
    {
        control.FontWeight = PrintFormatFactory.ParseFontWeight(fontDetails.FontWeight);
        control.FontSize = fontDetails.FontSize;
        control.Foreground = new SolidColorBrush(PrintFormatFactory.ParseColor(fontDetails.FontColor));
        control.FontFamily = PrintFormatFactory.CreateFontFamily(fontDetails.FontFamily);
        if (includeTextAlignment)
        {
            control.HorizontalAlignment = PrintFormatFactory.ParseHorizontalAlignment(fontDetails.HorizontalAlignment);
            control.HorizontalContentAlignment = control.HorizontalAlignment;
        }
    }
    /// <summary>
    /// TextBlock has no content alignment, so only its own HorizontalAlignment is set.
    /// </summary>
    internal static void ApplyFontToTextBlock(CalendarService.FontDetails fontDetails, TextBlock control, bool includeTextAlignment)
    {
        control.FontWeight = PrintFormatFactory.ParseFontWeight(fontDetails.FontWeight);
        control.FontSize = fontDetails.FontSize;
        control.Foreground = new SolidColorBrush(PrintFormatFactory.ParseColor(fontDetails.FontColor));
        control.FontFamily = PrintFormatFactory.CreateFontFamily(fontDetails.FontFamily);
        if (includeTextAlignment)
        {
            control.HorizontalAlignment = PrintFormatFactory.ParseHorizontalAlignment(fontDetails.HorizontalAlignment);
        }
    }
    internal static void ApplyFontToLabel(CalendarService.FontDetails fontDetails, System.Windows.Controls.Label control, bool includeTextAlignment)
    {
        control.FontWeight = PrintFormatFactory.ParseFontWeight(fontDetails.FontWeight);
        control.FontSize = fontDetails.FontSize;
        control.Foreground = new SolidColorBrush(PrintFormatFactory.ParseColor(fontDetails.FontColor));
        control.FontFamily = PrintFormatFactory.CreateFontFamily(fontDetails.FontFamily);
        if (includeTextAlignment)
        {
            control.HorizontalAlignment = PrintFormatFactory.ParseHorizontalAlignment(fontDetails.HorizontalAlignment);
            control.HorizontalContentAlignment = control.HorizontalAlignment;
        }
    }

    /// <summary>
    /// BitmapCacheOption.OnLoad decodes the whole image during EndInit, which is why the stream can
    /// be disposed at the end of the using block without losing the picture. File.OpenRead throws
    /// if the path does not exist, and Stretch.Fill fills the Image's bounds without keeping the
    /// aspect ratio.
    /// </summary>
    internal static void LoadImage(Image oImg, string path)
    {
        System.Windows.Media.Imaging.BitmapImage src = new System.Windows.Media.Imaging.BitmapImage();
        using (System.IO.FileStream Stream = System.IO.File.OpenRead(path))
        {
            src.BeginInit();
            src.StreamSource = Stream;
            src.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            src.EndInit();
        }
        oImg.Source = src;
        oImg.Stretch = System.Windows.Media.Stretch.Fill;
    }
    /// <summary>
    /// A Run has no horizontal alignment, so includeTextAlignment has no effect here; only the font
    /// family, weight, size and color are applied.
    /// </summary>
    internal static void ApplyFontToRun(CalendarService.FontDetails fontDetails, System.Windows.Documents.Run control, bool includeTextAlignment)
    {
        control.FontFamily = PrintFormatFactory.CreateFontFamily(fontDetails.FontFamily);
        control.FontWeight = PrintFormatFactory.ParseFontWeight(fontDetails.FontWeight);
        control.FontSize = fontDetails.FontSize;
        control.Foreground = new SolidColorBrush(PrintFormatFactory.ParseColor(fontDetails.FontColor));
    }
}
