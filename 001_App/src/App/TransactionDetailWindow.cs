/*
 * Runs a WPF dialog that shows, creates, edits, copies, deletes and prints one
 * TransactionDetailDTO, with one grid for line items and one for payments. The constructor fills
 * the item picker by transaction type, and LoadTransaction binds the DTO, the grid collections and
 * the layout driven by the settings. OnWindowLoaded then fills the category, contact and agent
 * pickers, and only after that hooks category changes. Edits in the grids and text boxes flow
 * through RefreshLineItemRow and CalculateLineItem into UpdateTotals, which rewrites the totals,
 * round off, commission and summary boxes on the transaction. SaveTransaction validates the form,
 * keeps only complete rows and hands the DTO to DataService; each save button then closes, resets
 * or prints.
 */
using log4net;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using CalendarService;
using CalendarService.DTO;
using System;

namespace App
{
    public sealed partial class TransactionDetailWindow : BaseWindow
    {
        /// <summary>
        /// Logger shared by every window of this class; the methods bracket their work with entry
        /// and exit messages through it.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(ResourceStrings.rd(2130889173));
        
        /// <summary>
        /// Items offered by the line item combo box. Index 0 is the placeholder from
        /// CreateEmptyItem, because both loaders add it before any real item, and OnItemComboLoaded
        /// and OnLineItemInitializing depend on that position.
        /// </summary>
        public ObservableBulkList<ItemDTO> ItemList
        {
            get { return itemList; }
        }

        /// <summary>
        /// Each read of this property and the next two calls DataService again with false. Loops
        /// and bindings that read them repeatedly get whatever list the service returns at that
        /// moment. OnPaymentInitializing and OnFullPaymentClick take element 0 of
        /// PaymentMethodList, so they need that list to be non-empty.
        /// </summary>
        public System.Collections.Generic.List<AdditionalChargesLabel> AdditionalChargesList
        {
            get { return DataService.GetAdditionalCharges(false); }
        }

        public System.Collections.Generic.List<PaymentMethod> PaymentMethodList
        {
            get { return DataService.GetPaymentMethods(false); }
        }

        public System.Collections.Generic.List<TaxCode> TaxCodeList
        {
            get { return DataService.GetAllTaxCodeList(false); }
        }

        /// <summary>
        /// The DTO being edited, which is also the window's DataContext. It is null until
        /// LoadTransaction runs, and after a successful save it is replaced by the object
        /// DataService.SaveTransaction returns.
        /// </summary>
        public TransactionDetailDTO Transaction;
        /// <summary>
        /// Order matters here. The item cache is refreshed before the item list is built from it.
        /// InitializeComponent must run before LoadTransaction, because that method writes to named
        /// controls and grids.
        /// </summary>
        public TransactionDetailWindow(Window owner, TransactionDetailDTO transactionDetail)
        {
            Log.Info(ResourceStrings.rd(2130888976));
            ItemCache.GetInstance().Refresh(false);
            IsLoading(false);
            Owner = owner;
            InitializeComponent();
            // The type name is compared with a resource string, ignoring case. A match gets
            // LoadIncomeItems, and every other type gets LoadExpenseItems; LoadTransaction repeats
            // the same test to choose title and settings.
            if (string.Compare(transactionDetail.TransactionType.TypeName, ResourceStrings.rd(2130857827), true) == 0)
            {
                LoadIncomeItems();
            }
            else
            {
                LoadExpenseItems();
            }
            DataService.GetNotesTemplates(false);
            LoadTransaction(transactionDetail);
            Log.Info(ResourceStrings.rd(2130889203));
        }
        /// <summary>
        /// Payment method picked on the payments grid's new-row placeholder. It waits here until
        /// OnPaymentInitializing assigns it to the row the grid creates, and that method then
        /// clears it.
        /// </summary>
        private CalendarService.PaymentMethod pendingPaymentMethod;
        /// <summary>
        /// Item picked on the line grid's new-row placeholder. OnLineItemInitializing consumes it
        /// and resets it to null.
        /// </summary>
        private CalendarService.DTO.ItemDTO pendingItem;
        /// <summary>
        /// Due date as it was when the transaction was loaded, captured before a new transaction's
        /// date is reset. SaveTransaction passes it to DataService together with the edited DTO.
        /// </summary>
        private System.Nullable<System.DateTime> originalDueDate;
        private ObservableBulkList<CalendarService.DTO.ItemDTO> itemList = new ObservableBulkList<CalendarService.DTO.ItemDTO>();
        /// <summary>
        /// Backing collections for the two grids. LoadTransaction and SaveTransaction append the
        /// transaction's rows to them, and OnSaveAndNewClick clears both before loading the next
        /// transaction.
        /// </summary>
        public ObservableBulkList<CalendarService.LineItemDTO> LineItems = new ObservableBulkList<CalendarService.LineItemDTO>();
        public ObservableBulkList<CalendarService.PaymentDetailDTO> PaymentDetails = new ObservableBulkList<CalendarService.PaymentDetailDTO>();
        /// <summary>
        /// Loaded by LoadTransaction. The Apply methods read it for layout flags, and the grand
        /// total caption, the amount in words and the print preview read it for the home currency.
        /// </summary>
        private CalendarService.TransactionSettings settings;
        /// <summary>
        /// Sum of the line discounts from the last UpdateTotals run. The internal tax label reuses
        /// it, and it is passed to InvoicePrinter.
        /// </summary>
        private double discountTotal;
        /// <summary>
        /// Set to true by ApplyIncomeSettings or ApplyExpenseSettings when the round-off box is
        /// shown. Nothing in this class sets it back to false, so it stays true for the window's
        /// lifetime.
        /// </summary>
        private bool roundOffEnabled = false;
        /// <summary>
        /// Days added to a date to get the due date. It is 0 until a category is chosen, and from
        /// then on it is copied from the chosen category.
        /// </summary>
        private int dueDateGracePeriod = 0;
        /// <summary>
        /// Set to false by the constructor and to true after a successful SaveTransaction; read
        /// through IsLoading().
        /// </summary>
        private bool loading;
        /// <summary>
        /// Fractions of the usable grid width for each line item column. They add up to 1, and the
        /// trailing 0 is the delete column, which the resize handler pins to 20 units.
        /// </summary>
        private double[] lineItemColumnWidths = new double[] { 0.2, 0.2, 0.1, 0.05, 0.1, 0.1, 0.1, 0.15, 0 };
        /// <summary>
        /// Four equal quarters for the payment columns, plus a 0 for the trailing column that gets
        /// a fixed width.
        /// </summary>
        private double[] paymentColumnWidths = new double[] { 0.25, 0.25, 0.25, 0.25, 0 };

        internal bool IsLoading()
        {
            return loading;
        }

        internal void IsLoading(bool value)
        {
            loading = value;
        }

        /// <summary>
        /// Detaches the handler that OnWindowLoaded attached to the category combo box.
        /// </summary>
        ~TransactionDetailWindow()
        {
            categoryComboBox.SelectionChanged -= OnCategorySelectionChanged;
        }

        /// <summary>
        /// Builds the item list when the constructor matched the first type. The placeholder comes
        /// first, then every cached item whose ItemTypeId differs from that of one type looked up
        /// by name.
        /// </summary>
        private void LoadIncomeItems()
        {
            Log.Info(ResourceStrings.rd(2130889127));
            CalendarService.DTO.ItemDTO emptyItem = CreateEmptyItem();
            this.ItemList.Add(emptyItem);
            CalendarService.ItemType excludedItemType = TransactionCache.GetInstance().FindItemType(ResourceStrings.rd(2130889111));
            foreach (CalendarService.DTO.ItemDTO item in ItemCache.GetInstance().Items())
            {
                if (item.ItemType.ItemTypeId != excludedItemType.ItemTypeId)
                {
                    itemList.Add(item);
                }
            }
            Log.Info(ResourceStrings.rd(2130890341));
        }

        /// <summary>
        /// Used for every other transaction type. After the placeholder, only cached items whose
        /// ItemTypeId equals one of two types looked up by name are listed.
        /// </summary>
        private void LoadExpenseItems()
        {
            Log.Info(ResourceStrings.rd(2130890324));
            CalendarService.DTO.ItemDTO emptyItem = CreateEmptyItem();
            this.ItemList.Add(emptyItem);
            CalendarService.ItemType firstIncludedType = TransactionCache.GetInstance().FindItemType(ResourceStrings.rd(2130889111));
            CalendarService.ItemType secondIncludedType = TransactionCache.GetInstance().FindItemType(ResourceStrings.rd(2130890245));
            foreach (CalendarService.DTO.ItemDTO item in ItemCache.GetInstance().Items())
            {
                if (item.ItemType.ItemTypeId == firstIncludedType.ItemTypeId || item.ItemType.ItemTypeId == secondIncludedType.ItemTypeId)
                {
                    itemList.Add(item);
                }
            }
            Log.Info(ResourceStrings.rd(2130890259));
        }

        /// <summary>
        /// Placeholder item with Id -1 and a localized name. ApplyItemDefaults treats any negative
        /// Id as no item and clears the line, and SaveTransaction drops lines whose item Id is not
        /// positive.
        /// </summary>
        private static CalendarService.DTO.ItemDTO CreateEmptyItem()
        {
            CalendarService.DTO.ItemDTO item = new CalendarService.DTO.ItemDTO();
            item.Id = -1;
            item.Name = LocalizedStrings.GetText2130892861();
            item.ShortName = LocalizedStrings.GetText2130892861();
            return item;
        }

        /// <summary>
        /// Fills a line from its item. A line pointing at the placeholder (negative Id) has every
        /// value field cleared, though Quantity is left unchanged. Otherwise defaults are copied
        /// only when Line_Number is zero or less, which marks a new line or one whose item was just
        /// changed. Stored lines keep their values, and the quantity argument is then ignored.
        /// </summary>
        private void ApplyItemDefaults(CalendarService.LineItemDTO lineItem, double quantity)
        {
            Log.Info(ResourceStrings.rd(2130890435));
            if (lineItem.Item != null && lineItem.Item.Id < 0)
            {
                lineItem.Id = -1;
                lineItem.Amount = 0;
                lineItem.Description = string.Empty;
                lineItem.Discount = 0;
                lineItem.DiscountCode = null;
                lineItem.DiscountRate = 0;
                lineItem.Rate = 0;
                lineItem.Tax = 0;
                lineItem.TaxCodeName = string.Empty;
                lineItem.TaxRate = 0;
                lineItem.UnitOfMeasure = string.Empty;
                lineItem.TotalAmount = 0;
            }
            else
            {
                if (lineItem.Item != null && lineItem.Line_Number <= 0)
                {
                    lineItem.Rate = lineItem.Item.Rate;
                    lineItem.Description = lineItem.Item.Description;
                    lineItem.Quantity = quantity;
                    // An item without a tax code leaves the line's tax code name empty instead of
                    // null.
                    lineItem.TaxCodeName = lineItem.Item.TaxCode != null ? lineItem.Item.TaxCode.CodeName : string.Empty;
                    if (lineItem.Item.DiscountCode != null)
                    {
                        lineItem.DiscountCode = lineItem.Item.DiscountCode;
                        lineItem.DiscountRate = lineItem.Item.DiscountCode.DiscountRate;
                    }
                    else
                    {
                        // Without a discount code the discount amount is zeroed as well, so a
                        // manual discount does not carry over to the newly chosen item.
                        lineItem.DiscountCode = null;
                        lineItem.DiscountRate = 0;
                        lineItem.Discount = 0;
                    }
                }
            }
            Log.Info(ResourceStrings.rd(2130890426));
        }

        private void OnCloseIndicatorMouseUp(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Validates in order: a category is chosen, both charge boxes are blank or numeric, and
        /// commission is set only with an agent. It stops at the first failure with a message,
        /// focus on the offending control and a false result. After that it copies the form's
        /// choices into Transaction, keeps only complete rows, saves through DataService and
        /// rebinds to the DTO the service returns.
        /// </summary>
        private bool SaveTransaction()
        {
            Log.Info(ResourceStrings.rd(2130890608));
            if (categoryComboBox.SelectedItem == null)
            {
                MessageBox.Show(LocalizedStrings.GetText2130894280(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                categoryComboBox.Focus();
                categoryComboBox.IsDropDownOpen = true;
                return false;
            }
            // parsedCharge serves only the parse check; the charge values themselves are not taken
            // from it.
            double parsedCharge = 0;
            if (!string.IsNullOrWhiteSpace(additionalCharge1Box.Text) && !double.TryParse(additionalCharge1Box.Text, out parsedCharge))
            {
                MessageBox.Show(LocalizedStrings.GetText2130837840(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                additionalCharge1Box.Focus();
                return false;
            }
            if (!string.IsNullOrWhiteSpace(additionalCharge2Box.Text) && !double.TryParse(additionalCharge2Box.Text, out parsedCharge))
            {
                MessageBox.Show(LocalizedStrings.GetText2130837840(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                additionalCharge2Box.Focus();
                return false;
            }


            // Only an agent with a positive Id replaces Transaction.Agent. Otherwise the earlier
            // agent stays, and the commission check below runs against it.
            if (agentComboBox.SelectedItem != null && (agentComboBox.SelectedItem as ContactRefDTO).Id > 0)
            {
                Transaction.Agent = agentComboBox.SelectedItem as ContactRefDTO;
            }
            if (Transaction.Agent == null)
            {
                // Example: a commission percentage of 5 with no agent fails here, even when the
                // amount is still 0.
                if (Transaction.CommissionAmount != 0 || Transaction.CommissionPercentage != 0)
                {
                    MessageBox.Show(LocalizedStrings.GetText2130839372(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    agentComboBox.Focus();
                    agentComboBox.IsDropDownOpen = true;
                    return false;
                }
            }
            Transaction.TransactionCategory = categoryComboBox.SelectedItem as TransactionCategory;
            Transaction.Contact = contactComboBox.SelectedItem as ContactRefDTO;
            // A row is kept only when its item has a positive Id, which drops the placeholder row,
            // and its quantity is not zero. A row with quantity 0 is discarded without a message.
            System.Collections.Generic.List<CalendarService.LineItemDTO> linesToSave = new System.Collections.Generic.List<CalendarService.LineItemDTO>();
            foreach (CalendarService.LineItemDTO lineItem in this.LineItems)
            {
                if (lineItem.Item != null && lineItem.Item.Id > 0 && lineItem.Quantity != 0)
                {
                    linesToSave.Add(lineItem);
                }
            }
            Transaction.LineItems = linesToSave;
            // A payment is kept only when it has a method and an amount above zero; rows with zero
            // or negative amounts are dropped.
            System.Collections.Generic.List<PaymentDetailDTO> paymentsToSave = new System.Collections.Generic.List<CalendarService.PaymentDetailDTO>();
            foreach (CalendarService.PaymentDetailDTO payment in PaymentDetails)
            {
                if (payment.PaymentMethod != null && payment.Amount > 0)
                {
                    paymentsToSave.Add(payment);
                }
            }
            Transaction.PaymentDetails = paymentsToSave;
            // Charge labels are overwritten only when a selection exists, so an empty combo box
            // leaves the stored label in place.
            if (additionalCharge1ComboBox.SelectedItem != null)
            {
                Transaction.AdditionalChargesLabel1 = additionalCharge1ComboBox.SelectedItem as AdditionalChargesLabel;
            }
            if (additionalCharge2ComboBox.SelectedItem != null)
            {
                Transaction.AdditionalChargesLabel2 = additionalCharge2ComboBox.SelectedItem as AdditionalChargesLabel;
            }
            // Index 0 of the commission type combo box means percentage, the same mapping
            // ApplyIncomeSettings and OnCommissionTypeSelectionChanged use.
            if (commissionTypeComboBox.SelectedIndex == 0)
            {
                Transaction.IsCommissionPercentage = true;
            }
            else
            {
                Transaction.IsCommissionPercentage = false;
            }

            try
            {
                // The DTO returned by the service replaces Transaction. The caches are refreshed
                // and the window rebinds, so later edits and printing use the saved object, and
                // its rows are appended to the grid collections.
                Transaction = DataService.SaveTransaction(Transaction, originalDueDate);
                TransactionCache.GetInstance().Refresh(true);
                this.DataContext = Transaction;
                if (Transaction.LineItems != null)
                {
                    this.LineItems.AddRange(Transaction.LineItems.ToArray());
                }
                if (Transaction.PaymentDetails != null)
                {
                    this.PaymentDetails.AddRange(Transaction.PaymentDetails.ToArray());
                }
            }
            catch (Exception)
            {
                // Any exception from saving, refreshing or rebinding ends here with a message and
                // a false result. Fields already copied into Transaction above stay changed.
                MessageBox.Show(LocalizedStrings.GetText2130850872(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            IsLoading(true);
            Log.Info(ResourceStrings.rd(2130890583));
            return true;
        }

        /// <summary>
        /// Closes only after a successful save. On failure the event is marked handled, and the
        /// window stays open with the focus where SaveTransaction put it.
        /// </summary>
        private void OnSaveAndCloseClick(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130860998));
            if (SaveTransaction())
                Close();
            else
                e.Handled = true;

            Log.Info(ResourceStrings.rd(2130860968));
        }

        /// <summary>
        /// After a successful save it starts a fresh transaction with the same type and contact.
        /// The empty Id makes LoadTransaction treat it as new, which resets the dates and title and
        /// opens the category list.
        /// </summary>
        private void OnSaveAndNewClick(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130860118));
            if (SaveTransaction())
            {
                TransactionDetailDTO newTransaction = new TransactionDetailDTO();
                newTransaction.Id = Guid.Empty;
                newTransaction.TransactionType = Transaction.TransactionType;
                newTransaction.Contact = Transaction.Contact;
                // Both collections are cleared first, because LoadTransaction appends rows rather
                // than replacing them.
                LineItems.Clear();
                PaymentDetails.Clear();
                LoadTransaction(newTransaction);
            }
            else
            {
                e.Handled = true;
            }
            Log.Info(ResourceStrings.rd(2130860091));
        }

        private void LoadTransaction(TransactionDetailDTO transactionDetail)
        {
            Log.Info(ResourceStrings.rd(2130890557));
            Transaction = transactionDetail;
            // Captured before the new-transaction branch below overwrites DueDate.
            originalDueDate = new DateTime?(transactionDetail.DueDate);
            if (Transaction.LineItems != null)
            {
                this.LineItems.AddRange(Transaction.LineItems.ToArray<LineItemDTO>());
            }
            if (Transaction.PaymentDetails != null)
            {
                this.PaymentDetails.AddRange(Transaction.PaymentDetails.ToArray<PaymentDetailDTO>());
            }
            // Both grids are bound to the window's collections, not to the DTO's lists, so grid
            // edits land in LineItems and PaymentDetails until SaveTransaction copies them back.
            lineItemsGrid.ItemsSource = this.LineItems;
            paymentsGrid.ItemsSource = this.PaymentDetails;
            // New transactions default to percentage commission. This must happen before the Apply
            // methods choose the commission combo index from this flag.
            if (Transaction.Id == Guid.Empty)
            {
                Transaction.IsCommissionPercentage = true;
            }
            // Settings must be loaded before the Apply methods and the currency caption below read
            // them.
            settings = DataService.GetTransactionSettings(false);
            if (string.Compare(Transaction.TransactionType.TypeName, ResourceStrings.rd(2130857827), true) == 0)
            {
                titleTextBox.Text = LocalizedStrings.Text2130846987;
                ApplyIncomeSettings();
            }
            else
            {
                titleTextBox.Text = LocalizedStrings.Text2130847068;
                ApplyExpenseSettings();
            }
            // A saved transaction shows who changed it last and when. A new one gets blank labels,
            // today as its transaction date and a due date of today plus dueDateGracePeriod, which
            // is 0 on the first load.
            if (Transaction.Id != Guid.Empty)
            {
                lastModifiedByLabel.Content = LocalizedStrings.GetText2130849409() + Transaction.LastModifiedBy.FullName;
                lastModifiedOnLabel.Content = LocalizedStrings.GetText2130849430() + Transaction.LastModifiedOn.ToString(ResourceStrings.rd(2130860413));
                titleTextBox.Text = titleTextBox.Text + ResourceStrings.rd(2130860403) + LocalizedStrings.Text2130851387;
            }
            else
            {
                lastModifiedOnLabel.Content = string.Empty;
                lastModifiedByLabel.Content = string.Empty;
                titleTextBox.Text = titleTextBox.Text + ResourceStrings.rd(2130860403) + LocalizedStrings.GetText2130846325();
                Transaction.DueDate = DateTime.Today.AddDays((double)dueDateGracePeriod);
                Transaction.TransactionDate = DateTime.Today;
            }
            string currencyName = settings.HomeCurrency.CurrencyName;
            
            // The currency name is added to the grand total caption only when it is non-empty;
            // otherwise the caption keeps its design-time content.
            if (!string.IsNullOrEmpty(currencyName))
            {
                grandTotalLabel.Content = LocalizedStrings.GrandTotal + ResourceStrings.rd(2130890729) + currencyName + ResourceStrings.rd(2130890739);
            }
            DataContext = Transaction;
            // An inactive saved transaction opens read-only: the save, print, cancel, new and copy
            // buttons and the details grid are all disabled.
            if (!Transaction.IsActive && Transaction.Id != Guid.Empty)
            {
                saveAndCloseButton.IsEnabled = false;
                saveButton.IsEnabled = false;
                saveAndPrintButton.IsEnabled = false;
                cancelButton.IsEnabled = false;
                saveAndNewButton.IsEnabled = false;
                copyButton.IsEnabled = false;
                detailsGrid.IsEnabled = false;
            }
            // A new transaction starts with no category and the category list open, because
            // SaveTransaction refuses to save without a category.
            if (Transaction.Id == Guid.Empty)
            {
                categoryComboBox.SelectedItem = null;
                categoryComboBox.IsDropDownOpen = true;
                categoryComboBox.Focus();
            }
            Log.Info(ResourceStrings.rd(2130890749));
        }

        /// <summary>
        /// Adapts the layout to the income flags of the settings. With fewer than two additional
        /// charges configured, the first charge panel and the second charge box are hidden; Hidden
        /// keeps their space, unlike the Collapsed agent controls.
        /// </summary>
        private void ApplyIncomeSettings()
        {
            if (settings.AdditionalChargesCountIncome < 2)
            {
                additionalCharge1Panel.Visibility = System.Windows.Visibility.Hidden;
                additionalCharge2Box.Visibility = System.Windows.Visibility.Hidden;
            }
            if (!settings.IncludeAgentInfoIncome)
            {
                agentLabel.Visibility = System.Windows.Visibility.Collapsed;
                agentComboBox.Visibility = System.Windows.Visibility.Collapsed;
                agentCommissionLabel.Visibility = System.Windows.Visibility.Collapsed;
                agentPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // In percentage mode the amount is read-only, because UpdateTotals derives it from
                // the percentage. In amount mode the percentage is read-only instead.
                if (Transaction.IsCommissionPercentage)
                {
                    commissionTypeComboBox.SelectedIndex = 0;
                    commissionAmountBox.IsReadOnly = true;
                    commissionPercentBox.IsReadOnly = false;
                }
                else
                {
                    commissionTypeComboBox.SelectedIndex = 1;
                    commissionAmountBox.IsReadOnly = false;
                    commissionPercentBox.IsReadOnly = true;
                }
            }
            // Round off is shown when the settings enable it or when the transaction already
            // carries a non-zero round off, so a stored value stays visible.
            if (settings.EnableRoundOffIncome || Transaction.RoundOff != 0)
            {
                roundOffLabel.Visibility = System.Windows.Visibility.Visible;
                roundOffBox.Visibility = System.Windows.Visibility.Visible;
                roundOffEnabled = true;
            }
            else
            {
                roundOffLabel.Visibility = System.Windows.Visibility.Hidden;
                roundOffBox.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Same layout rules as ApplyIncomeSettings, read from the expense flags of the same
        /// settings object.
        /// </summary>
        private void ApplyExpenseSettings()
        {
            if (settings.AdditionalChargesCountExpense < 2)
            {
                additionalCharge1Panel.Visibility = System.Windows.Visibility.Hidden;
                additionalCharge2Box.Visibility = System.Windows.Visibility.Hidden;
            }
            if (!settings.IncludeAgentInfoExpense)
            {
                agentLabel.Visibility = System.Windows.Visibility.Collapsed;
                agentComboBox.Visibility = System.Windows.Visibility.Collapsed;
                agentCommissionLabel.Visibility = System.Windows.Visibility.Collapsed;
                agentPanel.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                if (Transaction.IsCommissionPercentage)
                {
                    commissionTypeComboBox.SelectedIndex = 0;
                    commissionAmountBox.IsReadOnly = true;
                    commissionPercentBox.IsReadOnly = false;
                }
                else
                {
                    commissionTypeComboBox.SelectedIndex = 1;
                    commissionAmountBox.IsReadOnly = false;
                    commissionPercentBox.IsReadOnly = true;
                }
            }

            if (settings.EnableRoundOffExpense || Transaction.RoundOff != 0)
            {
                roundOffLabel.Visibility = System.Windows.Visibility.Visible;
                roundOffBox.Visibility = System.Windows.Visibility.Visible;
                roundOffEnabled = true;
            }
            else
            {
                roundOffLabel.Visibility = System.Windows.Visibility.Hidden;
                roundOffBox.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// An unsaved transaction is discarded by simply closing the window. A saved one is deleted
        /// only after a Yes answer. The finally block closes the window whether the delete
        /// succeeded or failed, while No leaves it open.
        /// </summary>
        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130861668));
            if (Transaction.Id == Guid.Empty)
            {
                Close();
            }
            else
            {
                MessageBoxResult result = MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                if (result == MessageBoxResult.Yes)
                {
                    try
                    {
                        DataService.DeleteTransaction(Transaction);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(LocalizedStrings.GetText2130850891(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    finally
                    {
                        Close();
                    }
                }
            }
            Log.Info(ResourceStrings.rd(2130861634));
        }

        /// <summary>
        /// Runs once the window's controls exist. It fills the category, contact and agent pickers
        /// and the additional tax selection from the values stored on Transaction.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130861814));
            LoadCategories(Transaction.TransactionCategory);
            LoadContacts(Transaction.Contact);
            LoadAgents(Transaction.Agent);
            SelectAdditionalTaxCode();
            // Copy is offered only for active saved transactions. Only those show the internal tax
            // panel here, and only when they carry an internal tax code.
            if (Transaction.IsActive && Transaction.Id != Guid.Empty)
            {
                copyButton.IsEnabled = true;
                if (Transaction.InternalTaxCode != null)
                {
                    internalTaxPanel.Visibility = System.Windows.Visibility.Visible;
                    SelectInternalTaxCode(Transaction.InternalTaxCode);
                }
            }
            else
            {
                copyButton.IsEnabled = false;
            }
            // Hooked last, so that selecting the stored category in LoadCategories does not
            // replace the notes or the due date.
            categoryComboBox.SelectionChanged += OnCategorySelectionChanged;
            Log.Info(ResourceStrings.rd(2130861782));
        }

        /// <summary>
        /// Selects the list entry whose TaxCodeId matches the stored additional tax code. With no
        /// stored code, nothing is selected.
        /// </summary>
        private void SelectAdditionalTaxCode()
        {
            foreach (CalendarService.TaxCode taxCode in TaxCodeList)
            {
                if (Transaction.AdditionalTaxCode != null && Transaction.AdditionalTaxCode.TaxCodeId == taxCode.TaxCodeId)
                {
                    additionalTaxComboBox.SelectedItem = taxCode;
                }
            }
        }

        /// <summary>
        /// Offers only categories whose TransactionTypeId equals the transaction's. It selects the
        /// one whose Id matches the stored category, or nothing when there is no match.
        /// </summary>
        private void LoadCategories(TransactionCategory currentCategory)
        {
            Log.Info(ResourceStrings.rd(2130890664));
            System.Collections.Generic.List<TransactionCategory> categories = new System.Collections.Generic.List<TransactionCategory>();
            System.Collections.Generic.List<TransactionCategory> allCategories = DataService.GetTransactionCategories(false);
            TransactionCategory selectedCategory = null;
            foreach (CalendarService.TransactionCategory category in allCategories)
            {
                if (category.TransactionType.TransactionTypeId == Transaction.TransactionType.TransactionTypeId)
                {
                    categories.Add(category);
                    if (Transaction.TransactionCategory != null && category.TransactionCategoryId == Transaction.TransactionCategory.TransactionCategoryId)
                    {
                        selectedCategory = category;
                    }
                }
            }
            categoryComboBox.ItemsSource = categories;
            categoryComboBox.SelectedItem = selectedCategory;
            Log.Info(ResourceStrings.rd(2130890638));
        }

        /// <summary>
        /// Whenever the selection changes, rebuilds the contact list and reselects the contact
        /// stored on Transaction.
        /// </summary>
        private void OnContactSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadContacts(Transaction.Contact);
        }

        /// <summary>
        /// Copies the contact references into a new list and selects the entry whose Id matches the
        /// stored contact. The loop has no break, so with duplicate Ids the last match wins.
        /// </summary>
        private void LoadContacts(ContactRefDTO currentContact)
        {
            Log.Info(ResourceStrings.rd(2130889843));
            System.Collections.Generic.List<ContactRefDTO> contacts = new System.Collections.Generic.List<ContactRefDTO>();
            foreach (ContactRefDTO contact in ContactService.GetInstance().GetContactRefs())
            {
                contacts.Add(contact);
            }
            contactComboBox.ItemsSource = contacts;
            foreach (CalendarService.DTO.ContactRefDTO contact in contactComboBox.ItemsSource)
            {
                if (Transaction.Contact != null && contact.Id == Transaction.Contact.Id)
                {
                    contactComboBox.SelectedItem = contact;
                }
            }
            Log.Info(ResourceStrings.rd(2130889822));
        }

        /// <summary>
        /// Same approach as LoadContacts, over the same contact references, matched against
        /// Transaction.Agent.
        /// </summary>
        private void LoadAgents(ContactRefDTO currentAgent)
        {
            Log.Info(ResourceStrings.rd(2130889736));
            System.Collections.Generic.List<ContactRefDTO> agents = new System.Collections.Generic.List<ContactRefDTO>();
            foreach (ContactRefDTO agent in ContactService.GetInstance().GetContactRefs())
            {
                agents.Add(agent);
            }
            agentComboBox.ItemsSource = agents;
            foreach (CalendarService.DTO.ContactRefDTO agent in agentComboBox.ItemsSource)
            {
                if (Transaction.Agent != null && agent.Id == Transaction.Agent.Id)
                {
                    agentComboBox.SelectedItem = agent;
                }
            }
            Log.Info(ResourceStrings.rd(2130889969));
        }

        /// <summary>
        /// Declining the confirmation keeps the row. After a removal, an empty grid gets a blank
        /// payment dated today, so this handler never leaves the payments grid without a row.
        /// </summary>
        private void OnPaymentDeleteMouseDown(object sender, MouseButtonEventArgs e)
        {
            PaymentDetailDTO payment = (sender as DataGridCell).DataContext as PaymentDetailDTO;
            if (payment != null && MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                e.Handled = true;
                return;
            }
            PaymentDetails.Remove(payment);
            if (PaymentDetails.Count == 0)
            {
                PaymentDetailDTO emptyPayment = new PaymentDetailDTO();
                emptyPayment.PaymentDate = DateTime.Today;
                PaymentDetails.Add(emptyPayment);
            }
            e.Handled = true;
        }

        private void OnLineItemDeleteMouseDown(object sender, MouseButtonEventArgs e)
        {
            LineItemDTO lineItem = (sender as DataGridCell).DataContext as LineItemDTO;
            // As for payments, cancelling keeps the line; the totals follow the removal.
            if (lineItem != null && MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                e.Handled = true;
                return;
            }
            LineItems.Remove(lineItem);
            UpdateTotals(true);
            e.Handled = true;
        }

        /// <summary>
        /// On width changes, takes the new width minus 45 and splits it by lineItemColumnWidths,
        /// then pins the last column to 20. Example: a width of 845 leaves 800, so each of the
        /// first two columns gets 160 and the fourth gets 40.
        /// </summary>
        private void OnLineItemsGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130889945));
            DataGrid grid = sender as DataGrid;
            if (e.WidthChanged && grid != null)
            {
                double availableWidth = e.NewSize.Width - 45;
                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    grid.Columns[i].Width = availableWidth * lineItemColumnWidths[i];
                }
                grid.Columns[grid.Columns.Count - 1].Width = 20;
                e.Handled = true;
            }
            Log.Info(ResourceStrings.rd(2130889860));
        }

        /// <summary>
        /// Same scheme for payments. The loop stops at the shorter of the fraction array and the
        /// column list; at a width of 845, each of the four data columns gets 200.
        /// </summary>
        private void OnPaymentsGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130890094));
            DataGrid grid = sender as DataGrid;
            if (e.WidthChanged && grid != null)
            {
                double availableWidth = e.NewSize.Width - 45;
                for (int i = 0; i < Math.Min(paymentColumnWidths.Length, grid.Columns.Count); i++)
                {
                    grid.Columns[i].Width = availableWidth * paymentColumnWidths[i];
                }
                grid.Columns[grid.Columns.Count - 1].Width = 20;
                e.Handled = true;
            }
            Log.Info(ResourceStrings.rd(2130890076));
        }

        /// <summary>
        /// This handler and the next both pass the cell to CellEventHelper.BeginCellEdit, so
        /// clicking and typing into a cell start editing the same way.
        /// </summary>
        private void OnCellPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit(cell, e);
        }

        private void OnCellPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            CellEventHelper.BeginCellEdit(cell, e);
        }

        private void OnItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130889993));
            if (sender != null)
            {
                DataGridCell cell = CellEventHelper.FindAncestor<DataGridCell>(sender as ComboBox);
                if (cell != null)
                {
                    CalendarService.LineItemDTO lineItem = cell.DataContext as CalendarService.LineItemDTO;
                    if (lineItem != null)
                    {
                        CalendarService.DTO.ItemDTO item = (sender as ComboBox).SelectedItem as CalendarService.DTO.ItemDTO;
                        // Picking a different item sets Line_Number to -1, marking the line as new
                        // again, so ApplyItemDefaults copies the new item's rate, description, tax
                        // code and discount.
                        if (lineItem.Item != null && item.Id != lineItem.Item.Id)
                        {
                            lineItem.Item = item;
                            lineItem.Line_Number = -1;
                        }
                        // A non-zero quantity is kept as typed. Otherwise it becomes 1, or 0 for a
                        // zero-rate item on a new line. Example: a zero-rate item picked into an
                        // empty line leaves the quantity at 0.
                        double defaultQuantity = 1;
                        if (lineItem.Item != null && lineItem.Item.Rate == 0 && lineItem.Line_Number <= 0)
                        {
                            defaultQuantity = 0;
                        }
                        ApplyItemDefaults(lineItem, lineItem.Quantity == 0 ? defaultQuantity : lineItem.Quantity);
                        DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(sender as ComboBox);
                        RefreshLineItemRow(row);
                    }
                    else
                    {
                        // No LineItemDTO yet means this is the grid's new-row placeholder. A real
                        // item (positive Id) is parked in pendingItem, and editing begins on
                        // column 1, which makes the grid create the row and raise
                        // OnLineItemInitializing.
                        pendingItem = (sender as ComboBox).SelectedItem as CalendarService.DTO.ItemDTO;
                        DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(cell);
                        if (row != null && pendingItem != null && pendingItem.Id > 0)
                        {
                            DataGridCell targetCell = CellEventHelper.GetCell(lineItemsGrid, row, 1);
                            if (targetCell != null)
                            {
                                targetCell.Focus();
                                lineItemsGrid.BeginEdit();
                            }
                        }
                    }
                }
            }
            e.Handled = true;
            Log.Info(ResourceStrings.rd(2130890229));
        }

        /// <summary>
        /// Shows the line's current item by matching its Id against ItemList. On the placeholder
        /// row, index 0 (the empty item) is selected.
        /// </summary>
        private void OnItemComboLoaded(object sender, RoutedEventArgs e)
        {
            if (this.ItemList.Count == 0)
            {
                (sender as ComboBox).IsEnabled = false;
            }
            if (sender != null)
            {
                DataGridCell cell = CellEventHelper.FindAncestor<DataGridCell>(sender as ComboBox);
                if (cell != null)
                {
                    CalendarService.LineItemDTO lineItem = cell.DataContext as CalendarService.LineItemDTO;
                    if (lineItem != null)
                    {
                        foreach (CalendarService.DTO.ItemDTO item in this.ItemList)
                        {
                            if (lineItem.Item != null && item.Id == lineItem.Item.Id)
                            {
                                (sender as ComboBox).SelectedItem = item;
                                break;
                            }
                        }
                    }
                    else
                    {
                        (sender as ComboBox).SelectedIndex = 0;
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Same as OnItemComboLoaded, for payment methods matched by PaymentMethodId. The
        /// placeholder row gets no preset selection here.
        /// </summary>
        private void OnPaymentMethodComboLoaded(object sender, RoutedEventArgs e)
        {
            if (PaymentMethodList.Count == 0)
            {
                (sender as ComboBox).IsEnabled = false;
            }
            if (sender != null)
            {
                DataGridCell cell = CellEventHelper.FindAncestor<DataGridCell>(sender as ComboBox);
                if (cell != null)
                {
                    CalendarService.PaymentDetailDTO payment = cell.DataContext as CalendarService.PaymentDetailDTO;
                    if (payment != null)
                    {
                        foreach (CalendarService.PaymentMethod paymentMethod in this.PaymentMethodList)
                        {
                            if (payment.PaymentMethod != null && payment.PaymentMethod.PaymentMethodId == paymentMethod.PaymentMethodId)
                            {
                                (sender as ComboBox).SelectedItem = paymentMethod;
                                break;
                            }
                        }
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// An existing payment takes the new method directly. On the placeholder row the method is
        /// parked in pendingPaymentMethod and editing starts on column 2, so the grid creates the
        /// row and OnPaymentInitializing assigns the method.
        /// </summary>
        private void OnPaymentMethodSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130890144));
            if (sender != null)
            {
                DataGridCell cell = CellEventHelper.FindAncestor<DataGridCell>(sender as ComboBox);
                if (cell != null)
                {
                    CalendarService.PaymentDetailDTO payment = cell.DataContext as CalendarService.PaymentDetailDTO;
                    if (payment != null)
                    {
                        payment.PaymentMethod = (sender as ComboBox).SelectedItem as CalendarService.PaymentMethod;
                    }
                    else
                    {
                        pendingPaymentMethod = (sender as ComboBox).SelectedItem as CalendarService.PaymentMethod;
                        DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(cell);
                        if (row != null)
                        {
                            DataGridCell targetCell = CellEventHelper.GetCell(paymentsGrid, row, 2);
                            if (targetCell != null)
                            {
                                targetCell.Focus();
                                paymentsGrid.BeginEdit();
                            }
                        }
                    }
                }
            }
            e.Handled = true;
            Log.Info(ResourceStrings.rd(2130890133));
        }

        /// <summary>
        /// The first click on a closed combo box focuses and opens it, and marks the event handled,
        /// so one click is enough to show the list.
        /// </summary>
        private void OnComboPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130864044));
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null && !comboBox.IsDropDownOpen)
            {
                comboBox.Focus();
                comboBox.IsDropDownOpen = true;
                e.Handled = true;
            }
            Log.Info(ResourceStrings.rd(2130863203));
        }

        /// <summary>
        /// A typed discount that parses and differs from the current one becomes a manual discount.
        /// Code and rate are cleared, so CalculateLineItem, which derives Discount only when a code
        /// is set, keeps the typed amount. Text that does not parse changes nothing, but the row is
        /// still recalculated.
        /// </summary>
        private void OnDiscountTextChanged(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130887241));
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(textBox);
                if (row != null)
                {
                    CalendarService.LineItemDTO lineItem = row.DataContext as CalendarService.LineItemDTO;
                    if (lineItem != null)
                    {
                        double discount = 0;
                        if (double.TryParse(textBox.Text, out discount))
                        {
                            if (lineItem.Discount != discount)
                            {
                                lineItem.Discount = discount;
                                lineItem.DiscountCode = null;
                                lineItem.DiscountRate = 0;
                            }
                        }
                        RefreshLineItemRow(row);
                    }
                }
            }
            e.Handled = true;
            Log.Info(ResourceStrings.rd(2130887216));
        }

        /// <summary>
        /// Any other edited value in a line row recalculates that row and, through it, the totals.
        /// </summary>
        private void OnLineValueTextChanged(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130887190));
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(textBox);
                RefreshLineItemRow(row);
            }
            e.Handled = true;
            Log.Info(ResourceStrings.rd(2130887421));
        }

        /// <summary>
        /// Applies a typed round off and passes false, so UpdateTotals does not ask for a
        /// recalculation. For a new transaction UpdateTotals still recomputes the round off,
        /// because that branch also checks for an empty Id.
        /// </summary>
        private void OnRoundOffTextChanged(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130887190));
            double roundOff = Transaction.RoundOff;
            if (double.TryParse(roundOffBox.Text, out roundOff))
            {
                Transaction.RoundOff = roundOff;
                UpdateTotals(false);
            }
            Log.Info(ResourceStrings.rd(2130887421));
        }

        /// <summary>
        /// Recomputes every total from LineItems and PaymentDetails, then writes the values to
        /// Transaction and the summary boxes. Pass true to let the round off be recomputed when the
        /// totals have moved.
        /// </summary>
        private void UpdateTotals(bool recalculateRoundOff)
        {
            Log.Info(ResourceStrings.rd(2130887331));
            double linesTotal = 0;
            discountTotal = 0;
            foreach (CalendarService.LineItemDTO lineItem in this.LineItems)
            {
                linesTotal += lineItem.TotalAmount;
                discountTotal += lineItem.Discount;
            }
            // SubTotal is the sum of the line totals plus the discounts that were taken off them.
            Transaction.SubTotal = linesTotal + discountTotal;
            if (Transaction.AdditionalTaxCode != null)
            {
                // Additional tax applies to the line totals only. Example: lines totalling 100
                // with a 5 percent code give 5. Without a code, AdditionalTaxes keeps its current
                // value.
                Transaction.AdditionalTaxes = linesTotal * (Transaction.AdditionalTaxCode.TaxRate / 100);
            }
            // A requested recalculation survives only when round off is shown and the stored
            // GrandTotal no longer equals lines plus taxes plus both charges plus the current
            // round off. When that sum still matches, a saved round off stays as it is.
            if (recalculateRoundOff && roundOffEnabled)
            {
                double expectedGrandTotal = linesTotal + Transaction.AdditionalTaxes + Transaction.AdditionalCharges1 + Transaction.AdditionalCharges2 + Transaction.RoundOff;
                if (Transaction.GrandTotal != expectedGrandTotal)
                {
                    recalculateRoundOff = true;
                }
                else
                {
                    recalculateRoundOff = false;
                }
            }
            else
            {
                recalculateRoundOff = false;
            }
            Transaction.GrandTotal = linesTotal + Transaction.AdditionalTaxes + Transaction.AdditionalCharges1 + Transaction.AdditionalCharges2;
            if (roundOffEnabled || Transaction.RoundOff != 0)
            {
                if (Transaction.Id == Guid.Empty || recalculateRoundOff)
                {
                    // Round off moves the total to the nearest whole number, using Math.Round's
                    // default of rounding halves to even. Example: 107.40 gives about -0.40 and a
                    // grand total of 107; 106.50 gives -0.50 and 106.
                    Transaction.RoundOff = (long)Math.Round(Transaction.GrandTotal) - Transaction.GrandTotal;
                }
                roundOffBox.Text = Transaction.RoundOff.ToString(ResourceStrings.rd(2130887305));
            }
            Transaction.GrandTotal = Transaction.GrandTotal + Transaction.RoundOff;
            grandTotalBox.Text = Transaction.GrandTotal.ToString(ResourceStrings.rd(2130887305));
            additionalTaxesBox.Text = Transaction.AdditionalTaxes.ToString(ResourceStrings.rd(2130887305));
            if (Transaction.IsCommissionPercentage)
            {
                // Example: a 10 percent commission on a grand total of 107 gives an amount of
                // 10.7. In amount mode the stored amount is only displayed.
                Transaction.CommissionAmount = Transaction.CommissionPercentage / 100 * Transaction.GrandTotal;
            }
            commissionAmountBox.Text = Transaction.CommissionAmount.ToString(ResourceStrings.rd(2130887305));
            discountTotalBox.Text = discountTotal.ToString(ResourceStrings.rd(2130887305));
            amountWordsLabel.Content = CurrencyFormatter.ToWords(Transaction.GrandTotal, settings.HomeCurrency);
            double paidTotal = 0;
            foreach (CalendarService.PaymentDetailDTO payment in this.PaymentDetails)
            {
                paidTotal += payment.Amount;
            }
            // The full payment box is unchecked whenever the payments no longer add up exactly to
            // the grand total; this method never checks it.
            if (paidTotal != Transaction.GrandTotal)
            {
                fullPaymentCheckBox.IsChecked = false;
            }
            // SubTotal minus discountTotal equals the summed line totals, so the internal tax is
            // that sum times InternalTaxRate percent. Example: 100 at 18 gives 18.
            taxAmountLabel.Content = ((Transaction.SubTotal - discountTotal) * Transaction.InternalTaxRate / 100).ToString(ResourceStrings.rd(2130887314));
            Log.Info(ResourceStrings.rd(2130887323));
        }

        /// <summary>
        /// Recomputes one line from its item, quantity, rate and discount, then refreshes the
        /// totals. A line with no item is left untouched, and the totals are not refreshed for it.
        /// </summary>
        private void CalculateLineItem(LineItemDTO lineItem)
        {
            Log.Info(ResourceStrings.rd(2130887488));
            if (lineItem.Item != null)
            {
                if (lineItem.Item.TaxCode != null)
                {
                    lineItem.TaxCodeName = lineItem.Item.TaxCode.CodeName;
                }
                if (lineItem.Item.UnitOfMeasure != null)
                {
                    lineItem.UnitOfMeasure = lineItem.Item.UnitOfMeasure.Unit;
                }
                double taxRate = 0;
                bool rateIncludesTax = false;
                // New or re-picked lines (Line_Number zero or less) take the tax rate and the
                // tax-inclusive flag from the item's tax code. Stored lines use their own TaxRate
                // and flag. Without a tax code on the item, the rate is 0 and the rate is treated
                // as exclusive.
                if (lineItem.Line_Number <= 0 && lineItem.Item.TaxCode != null)
                {
                    taxRate = lineItem.Item.TaxCode.TaxRate;
                    rateIncludesTax = lineItem.Item.RateIncludesTax;
                }
                else
                {
                    if (lineItem.Item.TaxCode != null)
                    {
                        taxRate = lineItem.TaxRate;
                        rateIncludesTax = lineItem.RateIncludesTax;
                    }
                }
                if (lineItem.DiscountCode != null)
                {
                    // A code-based discount is a percentage of the gross amount. Example: quantity
                    // 2, rate 50 and a 10 percent code give a discount of 10.
                    lineItem.Discount = lineItem.Quantity * (lineItem.DiscountRate * lineItem.Rate / 100);
                }
                if (rateIncludesTax)
                {
                    // The inclusive rate is split back into net and tax. Example: quantity 2, rate
                    // 59, no discount and 18 percent give a gross of 118, tax 18, an amount of 100
                    // and a total of 118.
                    lineItem.Tax = (lineItem.Quantity * lineItem.Rate) - lineItem.Discount - (lineItem.Quantity * lineItem.Rate - lineItem.Discount) / (1 + taxRate / 100);
                    lineItem.Amount = (lineItem.Quantity * lineItem.Rate) - lineItem.Discount - lineItem.Tax;
                    lineItem.TotalAmount = (lineItem.Quantity * lineItem.Rate) - lineItem.Discount;
                }
                else
                {
                    // The exclusive rate adds tax on top. Example: quantity 2, rate 50, no
                    // discount and 18 percent give an amount of 100, tax 18 and a total of 118.
                    lineItem.Amount = lineItem.Rate * lineItem.Quantity - lineItem.Discount;
                    lineItem.Tax = lineItem.Amount * taxRate / 100;
                    lineItem.TotalAmount = lineItem.Amount + lineItem.Tax;
                }
                // The handler is detached while UpdateTotals writes roundOffBox.Text, so that
                // write does not re-enter OnRoundOffTextChanged and run the totals a second time
                // without recalculation.
                roundOffBox.TextChanged -= OnRoundOffTextChanged;
                UpdateTotals(true);
                roundOffBox.TextChanged += OnRoundOffTextChanged;
            }
            Log.Info(ResourceStrings.rd(2130887465));
        }

        /// <summary>
        /// Falls back to ItemList[0], the placeholder, when no item was parked. The item is
        /// assigned only to a row that has none yet, and pendingItem is then cleared so the next
        /// new row does not reuse it. A new row with quantity 0 and a priced item gets quantity 1.
        /// </summary>
        private void OnLineItemInitializing(object sender, InitializingNewItemEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130887441));
            LineItemDTO lineItem = e.NewItem as LineItemDTO;
            if (lineItem != null)
            {
                if (pendingItem == null)
                {
                    pendingItem = ItemList[0];
                }
                if (lineItem.Item == null)
                {
                    lineItem.Item = pendingItem;
                    ApplyItemDefaults(lineItem, lineItem.Quantity == 0 && lineItem.Item.Rate != 0 && lineItem.Line_Number <= 0 ? 1 : lineItem.Quantity);
                    pendingItem = null;
                }
            }
            Log.Info(ResourceStrings.rd(2130887622));
        }

        /// <summary>
        /// New payment rows are dated today and get the parked method, or else the first method the
        /// service returns.
        /// </summary>
        private void OnPaymentInitializing(object sender, InitializingNewItemEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130887610));
            PaymentDetailDTO payment = e.NewItem as PaymentDetailDTO;
            if (payment != null)
            {
                payment.PaymentDate = DateTime.Today;
                if (pendingPaymentMethod == null)
                {
                    pendingPaymentMethod = PaymentMethodList[0];
                }
                if (payment.PaymentMethod == null)
                {
                    payment.PaymentMethod = pendingPaymentMethod;
                    pendingPaymentMethod = null;
                }
            }
            Log.Info(ResourceStrings.rd(2130886761));
        }

        private void OnAdditionalTaxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130886743));
            // The chosen additional tax code goes straight onto Transaction, and the totals are
            // recomputed with it.
            Transaction.AdditionalTaxCode = additionalTaxComboBox.SelectedItem as CalendarService.TaxCode;
            UpdateTotals(true);
            Log.Info(ResourceStrings.rd(2130886674));
        }

        /// <summary>
        /// Recalculates the row's line, then writes the results into its cells by column index: 1
        /// description, 2 quantity, 3 unit, 4 rate, 5 discount, 6 tax and 7 total. A null row or a
        /// row without a LineItemDTO is skipped.
        /// </summary>
        private void RefreshLineItemRow(DataGridRow row)
        {
            Log.Info(ResourceStrings.rd(2130886860));
            if (row != null)
            {
                LineItemDTO lineItem = row.DataContext as LineItemDTO;
                if (lineItem != null)
                {
                    CalculateLineItem(lineItem);
                    DataGridCell descriptionCell = CellEventHelper.GetCell(lineItemsGrid, row, 1);
                    if (descriptionCell != null)
                    {
                        CellWriter.WriteValue(descriptionCell.Content, lineItem.Description);
                    }
                    DataGridCell quantityCell = CellEventHelper.GetCell(lineItemsGrid, row, 2);
                    if (quantityCell != null)
                    {
                        CellWriter.WriteValue(quantityCell.Content, lineItem.Quantity);
                    }
                    DataGridCell unitCell = CellEventHelper.GetCell(lineItemsGrid, row, 3);
                    if (unitCell != null)
                    {
                        CellWriter.WriteValue(unitCell.Content, lineItem.UnitOfMeasure);
                    }
                    DataGridCell rateCell = CellEventHelper.GetCell(lineItemsGrid, row, 4);
                    if (rateCell != null)
                    {
                        CellWriter.WriteValue(rateCell.Content, lineItem.Rate);
                    }
                    // The discount cell is rewritten only when the discount comes from a code or
                    // is zero, so a manual discount stays exactly as typed.
                    if (lineItem.DiscountCode != null || lineItem.Discount == 0)
                    {
                        DataGridCell discountCell = CellEventHelper.GetCell(lineItemsGrid, row, 5);
                        if (discountCell != null)
                        {
                            CellWriter.WriteValue(discountCell.Content, lineItem.Discount);
                        }
                    }
                    DataGridCell taxCell = CellEventHelper.GetCell(lineItemsGrid, row, 6);
                    if (taxCell != null)
                    {
                        CellWriter.WriteValue(taxCell.Content, lineItem.Tax);
                    }
                    DataGridCell totalCell = CellEventHelper.GetCell(lineItemsGrid, row, 7);
                    if (totalCell != null)
                    {
                        CellWriter.WriteValue(totalCell.Content, lineItem.TotalAmount);
                    }
                }
            }
            Log.Info(ResourceStrings.rd(2130886844));
        }

        private void OnAdditionalChargeTextChanged(object sender, TextChangedEventArgs e)
        {
            // A change in either charge box asks for a full recalculation, round off included.
            UpdateTotals(true);
        }

        /// <summary>
        /// Enter or Tab in the last column moves to the first cell of the next row and starts
        /// editing it. In any other column, or when no next row is found, the key keeps its normal
        /// behaviour.
        /// </summary>
        private void OnGridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130859189));
            DataGrid grid = sender as DataGrid;
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                DataGridCell cell = CellEventHelper.FindAncestor<DataGridCell>(e.OriginalSource as FrameworkElement);
                DataGridRow row = CellEventHelper.FindAncestor<DataGridRow>(cell);
                if (cell != null && cell.Column.DisplayIndex == grid.Columns.Count - 1)
                {
                    // UpdateLayout makes sure the row containers exist before GetRow looks up the
                    // next row.
                    grid.UpdateLayout();
                    grid.ItemContainerGenerator.IndexFromContainer(row);
                    DataGridRow nextRow = CellEventHelper.GetRow(grid, row.GetIndex() + 1);
                    if (nextRow != null)
                    {
                        e.Handled = true;
                        // If the next row is not visible, the current edit is committed and the
                        // selection moves to that row. Otherwise editing starts in place before
                        // the first cell takes focus.
                        if (!nextRow.IsVisible)
                        {
                            grid.CommitEdit();
                            row.IsSelected = false;
                            nextRow.IsSelected = true;
                        }
                        else
                        {
                            e.Handled = true;
                            grid.BeginEdit();
                        }
                        DataGridCell firstCell = CellEventHelper.GetCell(grid, nextRow, 0);
                        firstCell.Focus();
                        firstCell.IsEditing = true;
                    }
                }
            }
            Log.Info(ResourceStrings.rd(2130859167));
        }

        private void OnItemComboKeyDown(object sender, KeyEventArgs e)
        {
            // Hands Tab handling in the item combo box to the shared helper, together with the
            // line grid; the payment method combo does the same with the payments grid.
            CellEventHelper.HandleTabInComboBox(lineItemsGrid, sender, e);
        }

        /// <summary>
        /// Opens the list only when the combo box itself holds focus, not when focus is on one of
        /// its inner parts.
        /// </summary>
        private void OnComboGotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null && comboBox.IsFocused)
            {
                comboBox.IsDropDownOpen = true;
            }
        }

        private void OnPaymentMethodComboKeyDown(object sender, KeyEventArgs e)
        {
            CellEventHelper.HandleTabInComboBox(paymentsGrid, sender, e);
        }

        /// <summary>
        /// In percentage mode the amount follows the bound percentage. Example: 5 percent of a
        /// grand total of 200 gives 10. In amount mode the typed amount is left alone.
        /// </summary>
        private void OnCommissionPercentTextChanged(object sender, TextChangedEventArgs e)
        {
            if (Transaction.IsCommissionPercentage)
            {
                Transaction.CommissionAmount = Transaction.CommissionPercentage / 100 * Transaction.GrandTotal;
                commissionAmountBox.Text = Transaction.CommissionAmount.ToString(ResourceStrings.rd(2130887305));
            }
        }

        private void OnAdditionalCharge1Loaded(object sender, RoutedEventArgs e)
        {
            // Selects the stored label by AdditionalChargesId. The guards skip the case where the
            // combo box or its list is not there yet; the handler for the second charge works the
            // same way.
            if (Transaction.AdditionalChargesLabel1 != null && additionalCharge1ComboBox != null && additionalCharge1ComboBox.ItemsSource != null)
            {
                foreach (CalendarService.AdditionalChargesLabel chargeLabel in additionalCharge1ComboBox.ItemsSource)
                {
                    if (chargeLabel.AdditionalChargesId == Transaction.AdditionalChargesLabel1.AdditionalChargesId)
                    {
                        additionalCharge1ComboBox.SelectedItem = chargeLabel;
                    }
                }
            }
        }

        private void OnAdditionalCharge2Loaded(object sender, RoutedEventArgs e)
        {
            if (Transaction.AdditionalChargesLabel2 != null && additionalCharge2ComboBox != null && additionalCharge2ComboBox.ItemsSource != null)
            {
                foreach (CalendarService.AdditionalChargesLabel chargeLabel in additionalCharge2ComboBox.ItemsSource)
                {
                    if (chargeLabel.AdditionalChargesId == Transaction.AdditionalChargesLabel2.AdditionalChargesId)
                    {
                        additionalCharge2ComboBox.SelectedItem = chargeLabel;
                    }
                }
            }
        }

        private void OnCommissionTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Transaction is null until LoadTransaction runs, so selection changes raised before
            // then are ignored. After that, index 0 means percentage with the amount read-only,
            // and any other index means the reverse.
            if (Transaction != null && commissionTypeComboBox.SelectedIndex == 0)
            {
                Transaction.IsCommissionPercentage = true;
                commissionAmountBox.IsReadOnly = true;
                commissionPercentBox.IsReadOnly = false;
            }
            else
            {
                if (Transaction != null)
                {
                    Transaction.IsCommissionPercentage = false;
                    commissionAmountBox.IsReadOnly = false;
                    commissionPercentBox.IsReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Closes this window and reopens the same DTO as a new transaction. The Id is emptied, the
        /// receipt number set to 0, a localized prefix added to the title, line and payment Ids set
        /// to 0, and the copy marked active. The new window's LoadTransaction then treats it as
        /// unsaved and resets its dates; ShowDialog blocks until the copy's window closes.
        /// </summary>
        private void OnCopyClick(object sender, RoutedEventArgs e)
        {
            Close();
            Transaction.Id = Guid.Empty;
            Transaction.ReceiptNo = 0;
            Transaction.Title = LocalizedStrings.GetText2130853729() + Transaction.Title;
            foreach (CalendarService.LineItemDTO lineItem in Transaction.LineItems)
            {
                lineItem.Id = 0;
            }
            foreach (CalendarService.PaymentDetailDTO payment in Transaction.PaymentDetails)
            {
                payment.Id = 0;
            }
            Transaction.IsActive = true;
            TransactionDetailWindow copyWindow = new TransactionDetailWindow(CurrentApp.GetInstance(), Transaction);
            copyWindow.ShowInTaskbar = false;
            copyWindow.ShowDialog();
        }

        private void OnFullPaymentClick(object sender, RoutedEventArgs e)
        {
            bool? isChecked = fullPaymentCheckBox.IsChecked;
            // This is true only when the box is actually checked, not when it is unchecked or
            // indeterminate.
            if (isChecked.GetValueOrDefault() && isChecked.HasValue)
            {
                double paidTotal = 0;
                foreach (CalendarService.PaymentDetailDTO payment in this.PaymentDetails)
                {
                    paidTotal += payment.Amount;
                }
                // The shortfall is added as one payment with the first method. Example: a grand
                // total of 107 with 50 already paid adds 57. If the payments exceed the total, the
                // added amount is negative, and SaveTransaction leaves such a row out.
                if (paidTotal != Transaction.GrandTotal)
                {
                    PaymentDetailDTO shortfallPayment = new PaymentDetailDTO();
                    shortfallPayment.Amount = Transaction.GrandTotal - paidTotal;
                    shortfallPayment.PaymentDate = DateTime.Today;
                    shortfallPayment.PaymentMethod = PaymentMethodList[0];
                    this.PaymentDetails.Add(shortfallPayment);
                }
            }
        }

        /// <summary>
        /// When the category changes, swaps the notes template, resets the due date from the
        /// category's grace period and updates the internal tax panel.
        /// </summary>
        private void OnCategorySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TransactionCategory selectedCategory;
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                string previousTemplate = string.Empty;
                // Looks up the template of the category being left. The loop has no break, so with
                // several matches the last one wins.
                if (e.RemovedItems.Count > 0)
                {
                    TransactionCategory previousCategory = e.RemovedItems[0] as TransactionCategory;
                    if (previousCategory != null)
                    {
                        foreach (CalendarService.NotesTemplate template in DataService.GetNotesTemplates(false))
                        {
                            if (previousCategory.TransactionCategoryId == template.EntityId)
                            {
                                previousTemplate = template.TemplateText;
                            }
                        }
                    }
                }
                selectedCategory = comboBox.SelectedItem as TransactionCategory;
                // Notes are replaced only when they are blank or still equal the previous
                // category's template, so notes the user edited are kept. Example: notes equal to
                // template A switch to template B, while notes that differ from A stay.
                if (string.IsNullOrWhiteSpace(Transaction.Notes) || string.CompareOrdinal(Transaction.Notes, previousTemplate) == 0)
                {
                    foreach (CalendarService.NotesTemplate template in DataService.GetNotesTemplates(false))
                    {
                        if (selectedCategory != null && selectedCategory.TransactionCategoryId == template.EntityId)
                        {
                            notesTextBox.Text = template.TemplateText;
                        }
                    }
                }
                // The due date is the transaction date plus the category's grace period. Example:
                // a period of 15 puts it 15 days after the transaction date, and the date picker
                // is updated to match.
                foreach (CalendarService.TransactionCategory category in DataService.GetTransactionCategories(false))
                {
                    if (selectedCategory != null && selectedCategory.TransactionCategoryId == category.TransactionCategoryId)
                    {
                        dueDateGracePeriod = category.DueDateGracePeriod;
                        Transaction.DueDate = Transaction.TransactionDate.AddDays((double)dueDateGracePeriod);
                        dueDatePicker.SelectedDate = Transaction.DueDate;
                    }
                }
                UpdateInternalTaxPanel(selectedCategory);
            }
        }

        /// <summary>
        /// Shows the internal tax panel only for a category that has an internal tax code and is
        /// balance-sheet relevant, and preselects that code once the combo box has a list.
        /// </summary>
        private void UpdateInternalTaxPanel(TransactionCategory category)
        {
            if (category != null && category.InternalTaxCode != null && category.IsBalanceSheetRelevant)
            {
                internalTaxPanel.Visibility = System.Windows.Visibility.Visible;
                if (internalTaxComboBox.ItemsSource != null)
                {
                    SelectInternalTaxCode(category.InternalTaxCode);
                }
            }
            else
            {
                internalTaxPanel.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Selects the first list entry whose TaxCodeId matches; a null code is ignored.
        /// </summary>
        private void SelectInternalTaxCode(TaxCode taxCode)
        {
            if (taxCode == null)
            {
                return;
            }
            foreach (CalendarService.TaxCode listedTaxCode in internalTaxComboBox.ItemsSource)
            {
                if (listedTaxCode.TaxCodeId == taxCode.TaxCodeId)
                {
                    internalTaxComboBox.SelectedItem = listedTaxCode;
                    break;
                }
            }
        }

        private void OnNotesDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Climbs the visual tree from the clicked element to the nearest Control. The editor
            // opens only when that control's exact type is TextBox or ScrollViewer; subclasses do
            // not count.
            DependencyObject element = (DependencyObject)e.OriginalSource;
            while (element != null && !(element is Control))
            {
                element = System.Windows.Media.VisualTreeHelper.GetParent(element);
            }
            if (element.GetType() == typeof(TextBox) || element.GetType() == typeof(ScrollViewer))
            {
                // The editor is modal, and its result replaces the notes when it closes.
                NoteEditorWindow editor = new NoteEditorWindow(this, notesTextBox.Text);
                editor.ShowInTaskbar = false;
                editor.ShowDialog();
                notesTextBox.Text = editor.GetNote();
            }
        }

        private void OnNotesEditorMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the same modal note editor without the double-click check; the notes always
            // take the editor's result.
            NoteEditorWindow editor = new NoteEditorWindow(this, notesTextBox.Text);
            editor.ShowInTaskbar = false;
            editor.ShowDialog();
            notesTextBox.Text = editor.GetNote();
        }

        private void OnInternalTaxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A code with a positive Id is stored with its rate only when it differs from the
            // current code, so reselecting the same code keeps a saved rate. Any other selection
            // clears the code and sets the rate to 0. The tax label then uses the same formula as
            // UpdateTotals.
            if (internalTaxComboBox.SelectedItem != null)
            {
                CalendarService.TaxCode taxCode = internalTaxComboBox.SelectedItem as CalendarService.TaxCode;
                if (taxCode != null && taxCode.TaxCodeId > 0)
                {
                    if (Transaction.InternalTaxCode == null || Transaction.InternalTaxCode.TaxCodeId != taxCode.TaxCodeId)
                    {
                        Transaction.InternalTaxCode = taxCode;
                        Transaction.InternalTaxRate = taxCode.TaxRate;
                    }
                }
                else
                {
                    Transaction.InternalTaxCode = null;
                    Transaction.InternalTaxRate = 0;
                }
                taxAmountLabel.Content = ((Transaction.SubTotal - discountTotal) * Transaction.InternalTaxRate / 100).ToString(ResourceStrings.rd(2130887314));
            }
        }

        private void OnTransactionDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Acts only when a previous date was replaced, not on the first value. It then
            // recomputes the due date from the selected category's grace period, as
            // OnCategorySelectionChanged does.
            if (e.RemovedItems != null && e.RemovedItems.Count > 0)
            {
                CalendarService.TransactionCategory selectedCategory = categoryComboBox.SelectedItem as CalendarService.TransactionCategory;
                foreach (CalendarService.TransactionCategory category in DataService.GetTransactionCategories(false))
                {
                    if (selectedCategory != null && selectedCategory.TransactionCategoryId == category.TransactionCategoryId)
                    {
                        dueDateGracePeriod = category.DueDateGracePeriod;
                        Transaction.DueDate = Transaction.TransactionDate.AddDays((double)dueDateGracePeriod);
                        dueDatePicker.SelectedDate = Transaction.DueDate;
                    }
                }
            }
        }

        private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // Selects the whole text on focus, so typing replaces the old value.
                textBox.SelectAll();
            }
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // Clears the selection when focus leaves the box.
                textBox.Select(0, 0);
            }
        }

        /// <summary>
        /// Prints only after a successful save. The wait cursor is set, and a BackgroundWorker
        /// whose work is only a short sleep finishes in OnPrintCompleted.
        /// </summary>
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.rd(2130887019));
            if (!SaveTransaction())
            {
                e.Handled = true;
                return;
            }
            Mouse.OverrideCursor = Cursors.Wait;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += OnPrintWork;
            worker.RunWorkerCompleted += OnPrintCompleted;
            // RunWorkerCompleted is raised on the UI thread that started the worker. The sleep
            // lets that thread return to its message loop, so the wait cursor appears before the
            // print work begins.
            worker.RunWorkerAsync();
            Log.Info(ResourceStrings.rd(2130886986));
        }

        private void OnPrintCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The finally block restores the cursor even if printing throws.
                InvoicePrinter.PrintTransaction(Transaction, lineItemsGrid, discountTotal);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Same save-then-worker sequence as OnSaveClick, but the worker finishes in
        /// OnPreviewCompleted, which shows a preview instead of printing directly.
        /// </summary>
        private void OnSaveAndPrintClick(object sender, RoutedEventArgs e)
        {
            if (!SaveTransaction())
            {
                e.Handled = true;
                return;
            }
            Mouse.OverrideCursor = Cursors.Wait;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += OnPrintWork;
            worker.RunWorkerCompleted += OnPreviewCompleted;
            worker.RunWorkerAsync();
        }

        private void OnPrintWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(20);
        }

        private void OnPreviewCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Builds the invoice document with a fixed page width and height and the current
                // settings, shows it in a modal viewer, and restores the cursor afterwards
                // whatever happens.
                FlowDocument document = InvoicePrinter.BuildDocument(Transaction, lineItemsGrid, discountTotal, 816, 1056, settings);
                DocumentViewWindow viewdocument = new DocumentViewWindow(this, LocalizedStrings.Text2130847490, document);
                viewdocument.ShowInTaskbar = false;
                viewdocument.ShowDialog();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }
    }
}
