/*
 * A dialog for editing discount codes in a grid bound to an ObservableCollection that is loaded
 * from DataService when the window opens. A CollectionChanged handler marks added rows active and
 * keeps removed rows that already have an id in _deletedRows. Save first checks that every row has
 * a code name. It then sends the deleted rows as inactive, followed by the remaining rows as
 * active, in one array. Closing without saving discards the grid edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
namespace App {
	public sealed partial class DiscountCodeWindow : DialogWindowBase {
		private static readonly ILog _logger = LogManager.GetLogger(ResourceStrings.Reference(2130863914));
		public ObservableCollection<CalendarService.DiscountCode> DiscountCodeList {
			get {
				return DiscountCodeItems;
			}
		}
		public ObservableCollection<CalendarService.DiscountCode> DiscountCodeItems = new ObservableCollection<CalendarService.DiscountCode>();
		private List<CalendarService.DiscountCode> _deletedRows = new List<CalendarService.DiscountCode>();
		public DiscountCodeWindow(Window owner) {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130863771));
			base.Owner = owner;
			this.InitializeComponent();
			foreach (CalendarService.DiscountCode itm in DataService.GetDiscountCodes(true)) {
				this.DiscountCodeItems.Add(itm);
			}
			CodeDataGrid.ItemsSource = this.DiscountCodeList;
			// Subscribing only after the initial load keeps the loaded codes from passing through
			// the add handler.
			this.DiscountCodeList.CollectionChanged += new NotifyCollectionChangedEventHandler(this.DataGrid_SelectionChanged);
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130863939));
		}
		~DiscountCodeWindow() {
			try {
				// Any exception while unsubscribing is swallowed so that finalization never
				// throws.
				this.DiscountCodeList.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.DataGrid_SelectionChanged);
			} catch {
			}
		}
		private void cross_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130858275));
			this.refereshLocalVariable();
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130858258));
			this.Close();
		}
		private void btnSave_Click(object sender, RoutedEventArgs e) {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130860998));
			// If validation fails, the window stays open with the edits intact; the event is still
			// marked handled below.
			if (this.validateDGRow()) {
				List<CalendarService.DiscountCode> AllDiscountData = new List<CalendarService.DiscountCode>();
				// Deleted rows come first in the array, and the current rows follow with IsActive
				// forced to true.
				foreach (CalendarService.DiscountCode _data in this._deletedRows) {
					_data.IsActive = false;
					AllDiscountData.Add(_data);
				}
				foreach (CalendarService.DiscountCode _data in this.DiscountCodeList) {
					_data.IsActive = true;
					AllDiscountData.Add(_data);
				}
				DataService.SaveDiscountCodes(AllDiscountData.ToArray());
				this.refereshLocalVariable();
				this.Close();
			}
			e.Handled = true;
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130860968));
		}
		private bool validateDGRow() {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130858432));
			bool IsValidateRow = true;
			// The loop does not stop at the first blank name, so two rows with blank or whitespace
			// names show the error box twice and return false.
			foreach (CalendarService.DiscountCode _data in this.DiscountCodeList) {
				if (string.IsNullOrWhiteSpace(_data.CodeName)) {
					MessageBox.Show(LocalizedStrings.GetText2130852824(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
					IsValidateRow = false;
				}
			}
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130858400));
			return IsValidateRow;
		}
		private void btnClose_Click(object sender, RoutedEventArgs e) {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130858431));
			this.refereshLocalVariable();
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130859619));
			this.Close();
		}
		/// <summary>
		/// Reloads the codes from DataService with the same argument as the constructor and
		/// discards the result. Any failure is ignored so that closing still goes ahead.
		/// </summary>
		private void refereshLocalVariable() {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130859590));
			try {
				DataService.GetDiscountCodes(true);
			} catch {
			}
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130859566));
		}
		private void dgDiscountCodes_CanExecuteCommand(object sender, ExecutedRoutedEventArgs e) {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130859541));
			// Any answer but Yes marks the event handled. A Yes leaves it unhandled, so the grid's
			// delete goes ahead and the removal reaches the collection handler.
			if ((e.Command == DataGrid.DeleteCommand)) {
				if (MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes) {
					e.Handled = true;
				}
			}
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130859720));
		}
		private void dgDiscountCodes_SizeChanged(object sender, SizeChangedEventArgs e) {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130859706));
			DataGrid dg = sender as DataGrid;
			if (e.WidthChanged && !(dg is null)) {
				double width = e.NewSize.Width;
				if (dg.Columns.Count > 1) {
					// For example, a new width of 445 with 5 columns gives (445 - 45) / 4 = 100
					// for each column. The loop below sets every column to that width, and then
					// the last column is set to 20. With a single column, the full width is
					// applied first and then replaced by 20.
					width = (e.NewSize.Width - 45.0) / (dg.Columns.Count - 1);
				}
				for (int i = 0; i < dg.Columns.Count; i++) {
					dg.Columns[i].Width = width;
				}
				dg.Columns[dg.Columns.Count - 1].Width = 20;
				e.Handled = true;
			}
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130859877));
		}
		private void DataGrid_SelectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130863873));
			// Rows added through the grid are marked active as soon as they appear.
			if (e.Action == NotifyCollectionChangedAction.Add) {
				foreach (CalendarService.DiscountCode _sData in e.NewItems) {
					_sData.IsActive = true;
				}
			} else {
				if (e.Action == NotifyCollectionChangedAction.Remove) {
					foreach (CalendarService.DiscountCode _sData in e.OldItems) {
						// A removed row with an id of 0 or less was never saved, so it is dropped
						// without being recorded. Rows with a positive id are kept so that Save
						// can send them as inactive.
						if (_sData.DiscountCodeId > 0) {
							_sData.IsActive = false;
							this._deletedRows.Add(_sData);
						}
					}
				}
			}
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130864119));
		}
		private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			DataGridCell cell = sender as DataGridCell;
			CellEventHelper.BeginCellEdit(cell, e);
		}
		private void DataGridCell_PreviewTextInput(object sender, TextCompositionEventArgs e) {
			DataGridCell cell = sender as DataGridCell;
			CellEventHelper.BeginCellEdit(cell, e);
		}
		private void cbDataGridRow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130864044));
			ComboBox cb = sender as ComboBox;
			if (!(cb is null)) {
				CellEventHelper.FindAncestor<DataGridCell>(cb);
				// Opens the combo box's list on the first click; marking the event handled stops
				// further handling of that mouse press.
				cb.IsDropDownOpen = true;
				e.Handled = true;
			}
			DiscountCodeWindow._logger.Info(ResourceStrings.Reference(2130863203));
		}
	}
}
