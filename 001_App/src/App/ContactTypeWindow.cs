/*
 * Edits contact types in a data grid inside a modal dialog and saves them through ContactService2.
 * The grid is bound to a working collection filled at construction. Its CollectionChanged handler
 * makes added rows active and deletable and keeps removed rows so the save can send them as
 * inactive. Saving sends those removed rows plus every row with a non-blank name, reloads types
 * and filter options from the service, then closes; cancel and the status indicator reload without
 * saving.
 */
namespace App
{
    using CalendarService;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    public sealed partial class ContactTypeWindow : DialogWindowBase
    {
        static readonly log4net.ILog Log = log4net.LogManager.GetLogger(ResourceStrings.rd(2130857106));
        public ObservableCollection<ContactType> ContactTypes = new ObservableCollection<ContactType>();

        /// <summary>
        /// Rows deleted in this session; they are saved with IsActive false rather than left out of
        /// the save.
        /// </summary>
        List<ContactType> removedTypes = new List<ContactType>();


        public ContactTypeWindow(System.Windows.Window owner)
        {
            Log.Info(ResourceStrings.rd(2130857213));

            this.Owner = owner;
            this.InitializeComponent();
            // Filled before the CollectionChanged subscription, so loaded types are not treated as
            // additions and keep their own IsActive and CanDelete values.
            foreach (var contactType in ContactService2.GetContactTypes(true))
                ContactTypes.Add(contactType);

            this.ContactTypeGrid.ItemsSource = this.ContactTypes;
            this.ContactTypes.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.ContactTypes_CollectionChanged);

            Log.Info(ResourceStrings.rd(2130857128));
        }

        ~ContactTypeWindow()
        {
            try
            {
                // A fresh delegate for the same method and target compares equal, so this removes
                // the handler added in the constructor; any error is swallowed.
                this.ContactTypes.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(this.ContactTypes_CollectionChanged);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Closing from the status indicator drops unsaved edits, as cancel does.
        /// </summary>
        private void StatusIndicator_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130858275));
            this.RefreshContactTypes();
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130858258));
            this.Close();
        }

        private void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130860998));
            List<ContactType> toSave = new List<ContactType>();
            foreach (ContactType removed in this.removedTypes)
            {
                removed.IsActive = false;
                toSave.Add(removed);
            }
            foreach (ContactType contactType in this.ContactTypes)
            {
                // Blank or whitespace-named rows, such as an empty new row, are not sent, while
                // removed rows are sent whatever their name; e.g. one removed row and three named
                // rows make an array of four.
                if (!string.IsNullOrWhiteSpace(contactType.TypeName))
                {
                    toSave.Add(contactType);
                }
            }

            ContactService2.SaveContactTypes(toSave.ToArray());
            this.RefreshContactTypes();
            this.Close();
            e.Handled = true;
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130860968));
        }

        private void CancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130858431));
            this.RefreshContactTypes();
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130859619));
            this.Close();
        }

        /// <summary>
        /// Both getters are called with true and their results discarded; any exception is ignored
        /// so the window still closes afterwards.
        /// </summary>
        private void RefreshContactTypes()
        {
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130859590));
            try
            {
                ContactService2.GetContactTypes(true);
                ContactService2.GetFilterOptions(true);
            }
            catch
            {
            }
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130859566));
        }

        private void ContactTypeGrid_PreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130859541));
            // Handling the delete command when the answer is not Yes stops the row from being
            // removed, so it never reaches ContactTypes_CollectionChanged or removedTypes.
            if (e.Command == DataGrid.DeleteCommand)
            {
                if (MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    e.Handled = true;
                }
            }

            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130859720));
        }

        private void ContactTypeGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130859706));
            DataGrid grid = sender as DataGrid;
            if (e.WidthChanged && grid != null)
            {
                double columnWidth = e.NewSize.Width;
                // Spreads the width less 45 over all columns but one, then pins the last to 20;
                // e.g. a width of 345 with four columns gives the first three 100 each. A lone
                // column gets the full width, then 20.
                if (grid.Columns.Count > 1)
                    columnWidth = (e.NewSize.Width - 45) / (grid.Columns.Count - 1);

                for (int i = 0; i < grid.Columns.Count; ++i)
                {
                    grid.Columns[i].Width = columnWidth;
                }
                grid.Columns[grid.Columns.Count - 1].Width = 20;
                e.Handled = true;
            }
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130859877));
        }

        private void ContactTypes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130857324));
            // Only Add and Remove are handled; other actions such as Replace or Reset change no
            // flags and record nothing.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // Any item that's added, set as active and explicitly allow delete
                foreach (ContactType added in e.NewItems)
                {
                    added.IsActive = true;
                    added.CanDelete = true;
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // Any item removed, mark inactive and keep it so the change is saved
                foreach (ContactType removed in e.OldItems)
                {
                    // A grid delete reaches here only after the Yes confirmation in
                    // ContactTypeGrid_PreviewExecuted.
                    removed.IsActive = false;
                    this.removedTypes.Add(removed);
                }
            }
            ContactTypeWindow.Log.Info(ResourceStrings.rd(2130857253));
        }

        private void Cell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            // Mouse-down and text input hand the cell to the same helper, so both ways into a cell
            // are treated alike.
            CellEventHelper.BeginCellEdit(cell, e);
        }

        private void Cell_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit(cell, e);
        }
    }
}
