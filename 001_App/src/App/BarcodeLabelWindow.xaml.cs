namespace App
{
    using System;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    using BarcodeLib;

    using RotateFlipType = System.Drawing.RotateFlipType;

    /// <summary>
    /// Interaction logic for BarcodeLabelWindow.xaml
    /// </summary>
    public sealed partial class BarcodeLabelWindow : DialogWindowBase
    {
        #region Attributes

        /// <summary>
        /// barcode image - cached for fast printing and preview
        /// </summary>
        private BitmapImage barCodeImage;

        /// <summary>
        /// product number input when open BarcodeLabelWindow window
        /// </summary>
        private string productNumber;

        /// <summary>
        /// product UPC input when open BarcodeLabelWindow window
        /// </summary>
        private string productUPC;

        /// <summary>
        /// the barcode page settings
        /// </summary>
        private CalendarService.BarCodePageSettings pageSetting;

        /// <summary>
        /// fix bar code image width (150px), 150/96=1.5625 inch
        /// </summary>
        private double barCodeImageWidth = 150;

        /// <summary>
        /// fix bat code image height (48px), 48/96=0.5 inch
        /// </summary>
        private double barCodeImageHeight = 48;

        /// <summary>
        /// fix top margin value
        /// </summary>
        private double pageTopMargin = 48;

        /// <summary>
        /// fix left margin value
        /// </summary>
        private double pageLeftMargin = 18.24;

        /// <summary>
        /// fix vertical gap value
        /// </summary>
        private double verticalGap = 12.48;

        /// <summary>
        /// fix horizontal gap value
        /// </summary>
        private double horizontalGap = 12.48;

        /// <summary>
        /// how many colunms for per sheet
        /// </summary>
        private int columnsCount = 5;

        /// <summary>
        /// how many rows for per sheet
        /// </summary>
        private int rowsCount = 20;

        /// <summary>
        /// barcode display page count
        /// </summary>
        private int pageCount = 1;

        /// <summary>
        /// paper width in pixel
        /// </summary>
        private double paperWidth = 8.5 * 96;

        /// <summary>
        /// paper height in pixel
        /// </summary>
        private double paperHeight = 11 * 96;

        #endregion
        #region Public Properties

        public CalendarService.BarCodePageSettings PageSetting
        {
            get
            {
                return this.pageSetting;
            }
        }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="BarcodeLabelWindow" /> class.
        /// </summary>
        /// <param name="owner">Window class</param>
        /// <param name="productNumber">product number</param>
        /// <param name="productbarcode">UPC Number</param>
        public BarcodeLabelWindow(Window owner, string productNumber, string productbarcode)
        {
            // A null result means no settings are stored, so the defaults below are used.
            this.pageSetting = PageSettingsStore.LoadBarCodeSetting();
            if (this.pageSetting == null)
            {
                this.pageSetting = CreateDefaultPageSetting();
            }
            this.Owner = owner;
            this.InitializeComponent();

            this.productNumber = productNumber;
            this.productUPC = productbarcode;

            // Orientation 0 gives an unrotated barcode. Any other value rotates it 90 degrees.
            if (this.pageSetting.BarCodeOrientation == 0)
                GenerateBarCodeImage(productNumber, productbarcode, RotateFlipType.RotateNoneFlipNone);
            else
                GenerateBarCodeImage(productNumber, productbarcode, RotateFlipType.Rotate90FlipNone);


            // This runs before WindowLoaded sets the orientation radios, so the label size follows
            // the stored orientation, as the barcode image does.
            FixedDocument document = GeneratePagePreviewDocument(pageCount);
            PreviewScroll.Content = document;

        }

        #region Private Methods

        /// <summary>
        /// Creates the default page settings used when none are stored
        /// </summary>
        /// <returns>return type</returns>
        private CalendarService.BarCodePageSettings CreateDefaultPageSetting()
        {
            CalendarService.BarCodePageSettings setting = new CalendarService.BarCodePageSettings();

            // WindowLoaded compares PaperType with this same resource string to decide whether
            // Letter is selected.
            setting.PaperType = ResourceStrings.Resources("0CE5DCAC-21C2-4A0C-8480-4BA939A90763");
            // Sizes are stored in inches and multiplied by 96 to get pixels, so 8.5 in becomes 816
            // px.
            setting.PaperWidth = 8.5;
            setting.PaperHeight = 11;
            setting.BarCodeOrientation = 0;

            setting.BottomMargin = 0.5;
            setting.TopMargin = 0.5;
            setting.LeftMargin = 0.16;
            setting.RightMargin = 0.16;
            setting.HorizontalGap = 0.13;
            setting.VerticalGap = 0.13;

            // These match the field defaults of 5 columns by 20 rows.
            setting.ColumnsCount = 5;
            setting.RowsCount = 20;

            return setting;
        }

        /// <summary>
        /// Generate barcode image - cache for fast speed
        /// </summary>
        /// <param name="productNumber">The product Number.</param>
        /// <param name="productUPC">The product universal product code.</param>
        /// <param name="flipType">Rotation type.</param>
        private void GenerateBarCodeImage(string productNumber, string productUPC, RotateFlipType flipType)
        {
            Barcode ucc = new Barcode();
            // The rotation is applied by BarcodeLib itself, so the returned image already has
            // swapped dimensions when it is rotated.
            ucc.RotateFlipType = flipType;

            ucc.IncludeLabel = true;
            ucc.LabelPosition = LabelPositions.BOTTOMCENTER;
            ucc.LabelFont = new System.Drawing.Font("Tahoma", 9);

            // barCodeImageWidth and barCodeImageHeight fix is 150px*48px based if page definition is 8.5inch
            System.Drawing.Image img = ucc.Encode(TYPE.CODE128, productUPC, (int)this.barCodeImageWidth, (int)this.barCodeImageHeight, productNumber);

            this.barCodeImage = new BitmapImage();
            this.barCodeImage.BeginInit();
            // The stream is left open because the BitmapImage reads its pixels from StreamSource.
            MemoryStream mStream = new MemoryStream();
            img.Save(mStream, ImageFormat.Bmp);
            mStream.Seek(0, SeekOrigin.Begin);
            this.barCodeImage.StreamSource = mStream;
            this.barCodeImage.EndInit();
        }

        /// <summary>
        /// Handles the Click event of the closeButton - clicking will close this window.
        /// 
        /// Event Source: Ellipse closeButton
        /// </summary>
        /// <param name="sender">The button that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CloseButtonClicked(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the cancelButton - clicking will close this window.
        /// 
        /// Event Source: Button cancelButton
        /// </summary>
        /// <param name="sender">The button that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void CancelButtonClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the printButton - clicking will display a print dialog and print preview.
        /// 
        /// Event Source: Button printButton
        /// </summary>
        /// <param name="sender">The button that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void PrintButtonClicked(object sender, RoutedEventArgs e)
        {
            FixedDocument doc = GeneratePagePreviewDocument(this.pageCount);

            PrintDialog pd = new PrintDialog();
            // ShowDialog returns a nullable bool and only true prints. The window closes either
            // way.
            if (pd.ShowDialog().Value)
            {
                StringBuilder description = new StringBuilder();

                description.AppendFormat(ResourceStrings.Resources("E566368C-8F35-4E7F-8B01-DE15C8802003"), LocalizedStrings.Text2130847362);
                pd.PrintDocument(doc.DocumentPaginator, description.ToString());
            }

            this.Close();
        }

        /// <summary>
        /// Generate sheet preview from the current settings
        /// </summary>
        /// <param name="pageCount">How many pages to generate</param>
        /// <returns>The generated page preview</returns>
        private FixedDocument GeneratePagePreviewDocument(int pageCount)
        {
            Image image;
            FixedPage fixedPage;

            int i;
            int j;

            FixedDocument doc = new FixedDocument();
            double imageHeight;
            double imageWidth;

            // The gap is taken out of the label height, so rows sit at a pitch equal to
            // imageHeight with no separate row gap. Horizontal labels are 150 x (48 - 12.48 =
            // 35.52). Vertical labels are 48 wide and 150 - 12.48 = 137.52 high.
            if (this.pageSetting.BarCodeOrientation == 0)
            {
                imageHeight = barCodeImageHeight - horizontalGap;
                imageWidth = barCodeImageWidth;
            }
            else
            {
                imageHeight = barCodeImageWidth - horizontalGap;
                imageWidth = barCodeImageHeight;
            }

            // The paper size is in pixels. Letter is 816 x 1056.
            doc.DocumentPaginator.PageSize = new Size(paperWidth, paperHeight);
            for (i = 0; i < pageCount; i++)
            {
                fixedPage = new FixedPage();
                PageContent page = new PageContent();

                // Zero or negative row or column counts give empty pages.
                for (j = 0; j < rowsCount; j++)
                {
                    for (int k = 0; k < columnsCount; k++)
                    {
                        image = new Image();

                        image.Source = this.barCodeImage;
                        image.HorizontalAlignment = HorizontalAlignment.Center;
                        image.VerticalAlignment = VerticalAlignment.Center;

                        image.Height = imageHeight;
                        image.Width = imageWidth;

                        if (k == 0)
                        {
                            FixedPage.SetLeft(image, this.pageLeftMargin);
                        }
                        else
                        {
                            // For k = 0 this formula gives the same result as the branch above.
                            // For k = 1 it gives 18.24 + (150 + 12.48) = 180.72.
                            FixedPage.SetLeft(image, (this.pageLeftMargin + (imageWidth + this.verticalGap) * k));
                        }

                        // Row 2 on a horizontal layout is placed at 48 + 2 * 35.52 = 119.04.
                        FixedPage.SetTop(image, (this.pageTopMargin + j * imageHeight));
                        fixedPage.Children.Add(image);
                    }
                }

                // Measure, Arrange and UpdateLayout lay the page out at full paper size before it
                // is wrapped in PageContent. This keeps preview and print positions the same.
                fixedPage.Measure(new Size(paperWidth, paperHeight));
                fixedPage.Arrange(new Rect(new Point(), new Size(paperWidth, paperHeight)));
                fixedPage.UpdateLayout();
                ((IAddChild)page).AddChild(fixedPage);

                doc.Pages.Add(page);
            }

            return doc;
        }

        /// <summary>
        /// Custom page type clicked: clears the letter page type
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void CustomPageTypeClicked(object sender, RoutedEventArgs e)
        {
            this.LetterRadioButton.IsChecked = false;
        }

        /// <summary>
        /// Letter page type clicked: clears the custom page type and restores the letter sheet values
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void LetterPageTypeClicked(object sender, RoutedEventArgs e)
        {
            this.CustomRadioButton.IsChecked = false;
            // These restore the Letter defaults in pixels. For example, 18.24 / 96 = 0.19 in and
            // 12.48 / 96 = 0.13 in.
            this.paperWidth = 8.5 * 96;
            this.paperHeight = 11 * 96;
            this.barCodeImageWidth = 150;
            this.barCodeImageHeight = 48;
            this.pageLeftMargin = 18.24;
            this.pageTopMargin = 48;
            this.verticalGap = 12.48;
            this.horizontalGap = 12.48;
        }

        /// <summary>
        /// Applies the entered page settings, refreshes the preview and saves the settings
        /// </summary>
        /// <param name="sender">set the type option</param>
        /// <param name="e">event arguments</param>
        private void PrintPageClicked(object sender, RoutedEventArgs e)
        {
            double value = 0;
            FixedDocument doc;

            // Text boxes hold inches, and each value times 96 gives pixels. Unparsable input falls
            // back to the Letter default for that field.
            if (this.CustomRadioButton.IsChecked == true)
            {
                this.pageSetting.PaperType = "Custom";
                if (double.TryParse(this.CustomWidthBox.Text, out value))
                {
                    this.paperWidth = value * 96;
                    // Only paper type, width and height are written back to pageSetting. Margins,
                    // gaps and counts entered here change the layout but are not part of the saved
                    // settings.
                    this.pageSetting.PaperWidth = value;
                }
                else
                {
                    this.paperWidth = 8.5 * 96;
                }

                if (double.TryParse(this.CustomHeightBox.Text, out value))
                {
                    this.paperHeight = value * 96;
                    this.pageSetting.PaperHeight = value;
                }
                else
                {
                    this.paperHeight = 11 * 96;
                }
            }
            else
            {
                this.pageSetting.PaperType = ResourceStrings.Resources("0CE5DCAC-21C2-4A0C-8480-4BA939A90763");
                this.paperWidth = 8.5 * 96;
                this.paperHeight = 11 * 96;
            }

            if (double.TryParse(this.TopMarginBox.Text, out value))
            {
                this.pageTopMargin = value * 96;
            }
            else
            {
                this.pageTopMargin = 48;
            }

            if (double.TryParse(this.LeftMarginBox.Text, out value))
            {
                this.pageLeftMargin = value * 96;
            }
            else
            {
                this.pageLeftMargin = 18.24;
            }

            if (double.TryParse(this.VerticalGapBox.Text, out value))
            {
                this.verticalGap = value * 96;
            }
            else
            {
                this.verticalGap = 12.48;
            }

            if (double.TryParse(this.HorizontalGapBox.Text, out value))
            {
                this.horizontalGap = value * 96;
            }
            else
            {
                this.horizontalGap = 12.48;
            }

            // Parsing straight into the field sets it to 0 on failure, and the fallback then
            // restores 5. A parsed 0 or a negative value is kept.
            if (int.TryParse(this.ColumnsBox.Text, out this.columnsCount) == false)
            {
                this.columnsCount = 5;
            }

            if (int.TryParse(this.RowsBox.Text, out this.rowsCount) == false)
            {
                this.rowsCount = 20;
            }

            // The value in StartPageBox is used as the number of pages to generate.
            if (int.TryParse(this.StartPageBox.Text, out this.pageCount) == false)
            {
                this.pageCount = 1;
            }

            // Only 1 selects the rotated barcode here.
            if (this.pageSetting.BarCodeOrientation == 1)
            {
                GenerateBarCodeImage(this.productNumber, this.productUPC, RotateFlipType.Rotate90FlipNone);
            }
            else
            {
                GenerateBarCodeImage(this.productNumber, this.productUPC, RotateFlipType.RotateNoneFlipNone);
            }

            // The barcode is rebuilt before the preview so the preview and a later print use the
            // current orientation.
            doc = GeneratePagePreviewDocument(this.pageCount);
            PreviewScroll.Content = doc;

            // Saved after every Apply, including when some fields fell back to defaults.
            this.pageSetting = PageSettingsStore.SaveBarCodeSetting(this.pageSetting);
        }

        /// <summary>
        /// Handles the Click event of the HorizontalOrientationRadio.
        /// </summary>
        /// <param name="sender">object that happens the event</param>
        /// <param name="e">event parameters</param>
        private void PageBarCodePositionClicked(object sender, RoutedEventArgs e)
        {
            // The two orientation radios use different GroupName values, so unchecking the other
            // one is done by hand here. The same applies to the Letter and Custom paper radios.
            if (this.HorizontalOrientationRadio.IsChecked == true)
            {
                this.VerticalOrientationRadio.IsChecked = false;
                this.pageSetting.BarCodeOrientation = 0;
            }
        }

        /// <summary>
        /// Handles the Click event of the VerticalOrientationRadio.
        /// </summary>
        /// <param name="sender">object that happens the event</param>
        /// <param name="e">event parameters</param>
        private void PageHorizontalClicked(object sender, RoutedEventArgs e)
        {
            if (this.VerticalOrientationRadio.IsChecked == true)
            {
                this.HorizontalOrientationRadio.IsChecked = false;
                this.pageSetting.BarCodeOrientation = 1;
            }
        }

        /// <summary>
        /// initialize the UI values with the stored values
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void WindowLoaded(object sender, EventArgs e)
        {
            // The case-insensitive match against the default paper type selects Letter. Any other
            // value shows the stored custom size in inches.
            if (string.Compare(this.pageSetting.PaperType, ResourceStrings.Resources("0CE5DCAC-21C2-4A0C-8480-4BA939A90763"), true) == 0)
            {
                this.LetterRadioButton.IsChecked = true;
            }
            else
            {
                this.CustomRadioButton.IsChecked = true;
                this.CustomWidthBox.Text = this.pageSetting.PaperWidth.ToString();
                this.CustomHeightBox.Text = this.pageSetting.PaperHeight.ToString();
            }

            if (this.pageSetting.BarCodeOrientation == 0)
            {
                this.HorizontalOrientationRadio.IsChecked = true;
                this.VerticalOrientationRadio.IsChecked = false;
            }
            else
            {
                this.HorizontalOrientationRadio.IsChecked = false;
                this.VerticalOrientationRadio.IsChecked = true;
            }
        }
        #endregion
    }
}
