/*
 * Edits one item record in a dialog. The constructor loads the tax, discount and unit lists and
 * binds the window to the passed ItemDTO. Each combo box's Loaded handler then selects the entry
 * whose id matches the item. Price handlers are attached only after the first render, and each one
 * writes the chosen tax or discount into the item before recomputing the breakdown and total
 * labels. OK and Keep-New run CheckValid, which copies the selections into the item and persists
 * it before the window closes and the shared item cache is reloaded. Delete persists the item as
 * inactive.
 */
using System;
using System.Collections.Generic;
using System.Text;
using log4net;
using CalendarService;
using CalendarService.DTO;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using System.Windows.Media.Imaging;
using System.IO;

namespace App
{
    public sealed partial class ItemEditWindow : BaseWindow
    {
        //log4net logger
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Tax codes fetched once in the constructor; TaxComboBox_Loaded reads them through
        /// TaxCodeList to find the item's current code.
        /// </summary>
        private List<TaxCode> taxCodeList;
        public List<TaxCode> TaxCodeList
        {
            get
            {
                return taxCodeList;
            }
        }

        private List<DiscountCode> discountCodeList;
        public List<DiscountCode> DiscountCodeList
        {
            get
            {
                return discountCodeList;
            }
        }

        /// <summary>
        /// Starts with a placeholder unit whose id is -1, added by InitializeUnitList before the
        /// stored units; CheckValid maps that placeholder back to no unit.
        /// </summary>
        private List<UnitOfMeasure> unitList = new List<UnitOfMeasure>();
        public List<UnitOfMeasure> UnitList 
        {
            get
            {
                return unitList;
            }
        }

        /// <summary>
        /// This list is not cached: every read calls DataService again, so ComboBox_Loaded fetches
        /// it twice, once for the count and once for the loop.
        /// </summary>
        public List<ItemType> ItemTypeList
        {
            get
            {
                return DataService.GetAllItemTypeList(false);
            }
        }

        /// <summary>
        /// Reused by UpdatePrice on every call; each builder is cleared before formatting so the
        /// labels never keep old text.
        /// </summary>
        private StringBuilder priceBuilder = new StringBuilder();
        private StringBuilder totalBuilder = new StringBuilder();
        
        /// <summary>
        /// The record being edited; it is also the DataContext, so bound controls write into it,
        /// and CheckValid and DeleteClick persist this same instance.
        /// </summary>
        public ItemDTO item;

        public ItemEditWindow(Window ow, ItemDTO im)
        {
            logger.Info("enter");
            item = im;
            taxCodeList = DataService.GetAllTaxCodeList(false);

            // The lists are filled before DataContext and InitializeComponent run, so they are
            // already populated when the XAML is loaded.
            InitializeUnitList();

            discountCodeList = DataService.GetDiscountCodes(false);

            this.Owner = ow;
            this.DataContext = item;
            InitializeComponent();

            // An id above zero means a stored record and selects the edit header; any other id,
            // such as the -1 used for new items, gets the other header.
            if (item.Id > 0)
            {
                this.headerTextBox.Text = LocalizedStrings.Text2130849351 + " - " + LocalizedStrings.Text2130851387;
            }
            else
            {
                this.headerTextBox.Text = LocalizedStrings.Text2130849351 + " - " + LocalizedStrings.GetText2130846325();
            }

            logger.Info("exit");
        }

        /// <summary>
        /// Detaches the handlers added in Window_ContentRendered; each removal builds a new
        /// delegate for the same method on the same instance, which matches the attached one.
        /// </summary>
        ~ItemEditWindow()
        {
            rateTextBox.TextChanged -= new TextChangedEventHandler(UpdateItemPrice);
            taxComboBox.SelectionChanged -= new SelectionChangedEventHandler(UpdatePriceEvent);
            rateIncludesTaxCheckBox.Click -= new RoutedEventHandler(IncludesTaxClick);
            discountComboBox.SelectionChanged -= new SelectionChangedEventHandler(UpdateDiscountEvent);
            stockQuantityTextBox.TextChanged -= new TextChangedEventHandler(StockQuantityTextBox_TextChanged);
        }

        /// <summary>
        /// Builds UnitList as the placeholder at index 0 followed by every unit DataService
        /// returns; calling it a second time would add a second placeholder.
        /// </summary>
        private void InitializeUnitList()
        {
            UnitOfMeasure unit = new UnitOfMeasure();
            unit.UnitOfMeasureId = -1;
            unit.Unit = LocalizedStrings.GetText2130892861();
            unitList.Insert(0, unit);

            List<UnitOfMeasure> list = DataService.GetUnitOfMeasure(true);
            foreach (UnitOfMeasure uom in list)
            {
                unitList.Add(uom);
            }
        }

        /// <summary>
        /// Preselects the item type whose id matches the item's ItemType, comparing ids rather than
        /// references. An empty list disables the box, and an item without a type leaves nothing
        /// selected, which CheckValid then rejects.
        /// </summary>
        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            logger.Info("enter");
            ComboBox cb = sender as ComboBox;

            if (ItemTypeList.Count == 0)
            {
                cb.IsEnabled = false;
            }

            foreach (ItemType type in ItemTypeList)
            {
                if (item.ItemType != null && type.ItemTypeId == item.ItemType.ItemTypeId)
                {
                    cb.SelectedItem = type;
                    break;
                }
            }

            // Marks the routed Loaded event handled so it goes no further.
            e.Handled = true;
            logger.Info("exit");
        }

        private void TaxComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            logger.Info("enter");
            ComboBox cb = sender as ComboBox;

            if (TaxCodeList.Count == 0)
            {
                cb.IsEnabled = false;
            }

            foreach (TaxCode code in TaxCodeList)
            {
                if (item.TaxCode != null && item.TaxCode.TaxCodeId == code.TaxCodeId)
                {
                    cb.SelectedItem = code;
                    break;
                }
            }

            e.Handled = true;
            logger.Info("exit");
        }

        /// <summary>
        /// Closes first and refreshes the cache afterwards; on failed validation the window stays
        /// open with the control CheckValid focused.
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            logger.Info("enter");
            if (CheckValid())
            {
                Close();
                RefreshItemCache();
            }
            else
            {
                e.Handled = true;
            }
            logger.Info("exit");
        }

        /// <summary>
        /// Checks item type, name and tax code in that order, showing a message for the first one
        /// missing and focusing that control, and for combo boxes it also opens the drop-down. Only
        /// when all three pass does it copy the type and unit into the item, mark it active and
        /// persist it, so a true result means the save has already happened.
        /// </summary>
        private bool CheckValid()
        {
            logger.Info("enter");
            if (itemTypeComboBox.SelectedItem == null)
            {
                MessageBox.Show(LocalizedStrings.GetText2130891478(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Error);
                this.itemTypeComboBox.Focus();
                this.itemTypeComboBox.IsDropDownOpen = true;
                return false;
            }

            if (string.IsNullOrWhiteSpace(nameTextBox.Text))
            {
                MessageBox.Show(LocalizedStrings.GetText2130846305(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Error);
                this.nameTextBox.Focus();
                return false;
            }
            if (taxComboBox.SelectedItem == null)
            {
                MessageBox.Show(LocalizedStrings.GetText2130894603(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Error);
                this.taxComboBox.Focus();
                this.taxComboBox.IsDropDownOpen = true;
                return false;
            }

            item.ItemType = itemTypeComboBox.SelectedItem as ItemType;
            UnitOfMeasure unit = (UnitOfMeasure)unitComboBox.SelectedItem;
            // The -1 placeholder means no unit, so it is stored as null; a null selection also
            // ends up null through the else branch.
            if (unit != null && unit.UnitOfMeasureId == -1)
            {
                item.UnitOfMeasure = null;
            }
            else
            {
                item.UnitOfMeasure = unit;
            }

            item.IsActive = true;
            DataService.PersistItem(item);
            logger.Info("exit");
            return true;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            logger.Info("enter");
            RefreshItemCache();
            logger.Info("exit");
            Close();
        }

        /// <summary>
        /// Asks the shared ItemCache to reload; any exception from the refresh is caught and
        /// ignored, so closing the dialog goes ahead either way.
        /// </summary>
        private void RefreshItemCache()
        {
            logger.Info("enter");
            try
            {
                ItemCache.GetInstance().Refresh(true);
            }
            catch { }
            logger.Info("exit");
        }

        /// <summary>
        /// An item without a unit matches nothing here, so the placeholder is not preselected and
        /// the box starts empty.
        /// </summary>
        private void UnitComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            logger.Info("enter");
            ComboBox cb = sender as ComboBox;

            if (UnitList.Count == 0)
            {
                cb.IsEnabled = false;
            }

            foreach (UnitOfMeasure unit in UnitList)
            {
                if (item.UnitOfMeasure != null && item.UnitOfMeasure.UnitOfMeasureId == unit.UnitOfMeasureId)
                {
                    cb.SelectedItem = unit;
                    break;
                }
            }

            e.Handled = true;
            logger.Info("exit");
        }

        /// <summary>
        /// Same id matching as the other Loaded handlers, applied to the discount code.
        /// </summary>
        private void DiscountComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            logger.Info("enter");
            ComboBox cb = sender as ComboBox;

            if (DiscountCodeList.Count == 0)
            {
                cb.IsEnabled = false;
            }

            foreach (DiscountCode code in DiscountCodeList)
            {
                if (item.DiscountCode != null && item.DiscountCode.DiscountCodeId == code.DiscountCodeId)
                {
                    cb.SelectedItem = code;
                    break;
                }
            }

            e.Handled = true;
            logger.Info("exit");
        }

        /// <summary>
        /// Closes without the cache refresh that CancelClick performs.
        /// </summary>
        private void CancelBorder_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Saves like OK, then opens a new dialog for a new item (id -1, active) that keeps the
        /// type just saved. ShowDialog blocks here until that window closes, so repeated Keep-New
        /// clicks nest dialogs, each one owned by the original owner.
        /// </summary>
        private void KeepNewClick(object sender, RoutedEventArgs e)
        {
            logger.Info("enter");
            if (CheckValid())
            {
                Close();
                RefreshItemCache();

                ItemDTO newItem = new ItemDTO();
                newItem.Id = -1;
                newItem.IsActive = true;
                newItem.ItemType = item.ItemType;
                ItemEditWindow win = new ItemEditWindow(this.Owner, newItem);
                win.ShowInTaskbar = false;
                win.ShowDialog();
            }
            else
            {
                e.Handled = true;
            }

            logger.Info("exit");
        }

        /// <summary>
        /// Only stored items, with an id above zero, can be deleted. After a Yes/No confirmation
        /// the item is marked inactive and persisted.
        /// </summary>
        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            if (item.Id > 0)
            {
                MessageBoxResult result = MessageBox.Show(LocalizedStrings.GetText2130850451(), LocalizedStrings.GetText2130852351(), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    item.IsActive = false;
                    DataService.PersistItem(item);

                    RefreshItemCache();
                    Close();
                }
            }
        }

        /// <summary>
        /// A new item (id -1) whose chosen type name equals RoleLevels.ProductItemType gets
        /// inventory tracking switched on. Otherwise the check box shows the item's TrackInventory
        /// value.
        /// </summary>
        private void ItemTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ItemType selectedType = itemTypeComboBox.SelectedItem as ItemType;
            if (item.Id == -1 && selectedType != null && string.Compare(selectedType.TypeName, RoleLevels.ProductItemType) == 0)
            {
                trackInventoryCheckBox.IsChecked = true;
            }
            else
            {
                trackInventoryCheckBox.IsChecked = item.TrackInventory;
            }
        }

        /// <summary>
        /// Computes the breakdown from item.Rate, the discount percentage and the tax percentage.
        /// Despite their names, discountRate and taxRate hold amounts, not percentages.
        /// </summary>
        private void UpdatePrice()
        {
            double taxRate = 0;
            double taxPrice = 0;

            double discountRate = 0;
            //calculate discount
            if (item.DiscountCode != null)
            {
                // Discount amount: a rate of 100 with a 10 percent discount gives 10.
                discountRate = item.Rate * item.DiscountCode.DiscountRate / 100;
            }

            if (item.RateIncludesTax && item.TaxCode != null)
            {
                // When the rate already includes tax, the tax is taken out of the discounted
                // price. For example, 100 with 10 off at 20 percent tax gives 90 - 90/1.2 = 15 tax
                // and 75 net, so net plus tax equals 90.
                taxRate = item.Rate - discountRate - (item.Rate - discountRate) / (1 + item.TaxCode.TaxRate / 100);
                taxPrice = item.Rate - discountRate - taxRate;
            }
            else
            {
                // Otherwise the tax is added on top: 90 net at 20 percent gives 18 tax and a total
                // of 108. Without a tax code the tax stays 0.
                taxPrice = item.Rate - discountRate;
                if (item.TaxCode != null)
                {
                    taxRate = taxPrice * item.TaxCode.TaxRate / 100;
                }
            }
            
            priceBuilder.Clear();
            // The format arguments are net price, discount and tax, in that order; any amount of
            // exactly zero shows the default currency text instead of a formatted number.
            priceBuilder.AppendFormat(LocalizedStrings.GetText2130849287(),
                (taxPrice == 0 ? SharedStaticClass.DEFAULT_CURRENCY_TEXT : taxPrice.ToString(SharedStaticClass.DOUBLE_TO_STRING_FORMAT)),
                (discountRate == 0 ? SharedStaticClass.DEFAULT_CURRENCY_TEXT : discountRate.ToString(SharedStaticClass.DOUBLE_TO_STRING_FORMAT)),
                (taxRate == 0 ? SharedStaticClass.DEFAULT_CURRENCY_TEXT : taxRate.ToString(SharedStaticClass.DOUBLE_TO_STRING_FORMAT)));
            taxBreakdownLabel.Content = priceBuilder.ToString();

            totalBuilder.Clear();
            // The total is net plus tax: 75 + 15 = 90 in the tax-inclusive example, or 90 + 18 =
            // 108 in the tax-added one.
            totalBuilder.AppendFormat(LocalizedStrings.GetText2130851011(), (taxPrice + taxRate == 0 ? SharedStaticClass.DEFAULT_CURRENCY_TEXT : (taxPrice + taxRate).ToString(SharedStaticClass.DOUBLE_TO_STRING_FORMAT)));
            totalLabel.Content = totalBuilder.ToString();
        }
        
        /// <summary>
        /// Sets a flag on the item; nothing in this window clears it again.
        /// </summary>
        private void StockQuantityTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            item.StockUpdated = true;
        }

        /// <summary>
        /// The price handlers are attached after the first render, so values filled in while the
        /// window loads do not run them.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            rateTextBox.TextChanged += new TextChangedEventHandler(UpdateItemPrice);
            taxComboBox.SelectionChanged += new SelectionChangedEventHandler(UpdatePriceEvent);
            rateIncludesTaxCheckBox.Click += new RoutedEventHandler(IncludesTaxClick);
            discountComboBox.SelectionChanged += new SelectionChangedEventHandler(UpdateDiscountEvent);
            // Attached once the binding has filled the box, so only a stock the user types marks the item.
            stockQuantityTextBox.TextChanged += new TextChangedEventHandler(StockQuantityTextBox_TextChanged);

            // An item that already has a bar code gets its image drawn at once.
            // GenerateBarCodeClick reads the source text box and ignores its arguments, so passing
            // nulls works.
            if (!string.IsNullOrWhiteSpace(item.BarCode))
            {
                GenerateBarCodeClick(null, null);
            }
        }

        /// <summary>
        /// Writes the selection into the item first because UpdatePrice reads item.DiscountCode; a
        /// cleared selection sets it to null and removes the discount.
        /// </summary>
        private void UpdateDiscountEvent(object sender, SelectionChangedEventArgs e)
        {
            item.DiscountCode = discountComboBox.SelectedItem as DiscountCode;
            UpdatePrice();
        }

        private void IncludesTaxClick(object sender, RoutedEventArgs e)
        {
            UpdatePrice();
        }

        private void UpdatePriceEvent(object sender, SelectionChangedEventArgs e)
        {
            // Same order as for discounts: UpdatePrice reads item.TaxCode, so the item is updated
            // before the recompute.
            item.TaxCode = taxComboBox.SelectedItem as TaxCode;
            UpdatePrice();
        }

        private void UpdateItemPrice(object sender, TextChangedEventArgs e)
        {
            UpdatePrice();
        }

        /// <summary>
        /// Encodes the trimmed source text as Code 128, with the item name as caption centred under
        /// the bars. It converts the System.Drawing image into a WPF BitmapImage by saving it as
        /// BMP to a memory stream and loading that stream between BeginInit and EndInit. Blank text
        /// leaves the current image unchanged.
        /// </summary>
        private void GenerateBarCodeClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(barCodeSourceTextBox.Text))
            {
                BarcodeLib.Barcode barcode = new BarcodeLib.Barcode();
                barcode.IncludeLabel = true;
                barcode.LabelPosition = BarcodeLib.LabelPositions.BOTTOMCENTER;
                barcode.LabelFont = new System.Drawing.Font(SharedStaticClass.LABEL_FONT, 10f);
                System.Drawing.Image image = barcode.Encode(BarcodeLib.TYPE.CODE128, barCodeSourceTextBox.Text.Trim(), item.Name);
                BitmapImage bmi = new BitmapImage();
                bmi.BeginInit();
                MemoryStream ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                // The stream is rewound because the save leaves its position at the end, and the
                // BitmapImage reads from the current position.
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                bmi.StreamSource = ms;
                bmi.EndInit();

                barCodeImage.Source = bmi;
            }
        }

        /// <summary>
        /// Opens the label window with the short name, falling back to the full name when the short
        /// name is blank. A blank source box shows a warning instead.
        /// </summary>
        private void ShowBarCodeClick(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(barCodeSourceTextBox.Text))
            {
                string printName = item.ShortName;
                if (string.IsNullOrWhiteSpace(printName))
                {
                    printName = item.Name;
                }
                BarcodeLabelWindow pw = new BarcodeLabelWindow(this.Owner, printName, item.BarCode);
                pw.ShowInTaskbar = false;
                pw.ShowDialog();
            }
            else
            {
                MessageBox.Show(LocalizedStrings.GetText2130838974(), LocalizedStrings.GetText2130890962(), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
