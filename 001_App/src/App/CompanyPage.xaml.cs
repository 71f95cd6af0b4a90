/*
 * Serves as a wizard step that edits the company record and the application's home currency. On
 * load it reads the company info, or starts a blank one with Id -1. It binds that object as the
 * DataContext and preselects the country and currency lists. The transaction settings are read
 * once in the constructor and kept in setting, which is used both for the currency preselection
 * and by Save. Validate runs Save, which checks the inputs, writes the company info and then the
 * settings, and reloads the company info to show its name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Reflection;
using CalendarService;
using CalendarService.DTO;

namespace App
{
    /// <summary>
    /// Interaction logic for CompanyPage.xaml
    /// </summary>
    public partial class CompanyInfoPanel : UserControl, IWizardStep
    {
        #region variables
        TransactionSettings setting;
        CompanyInfoDTO info;

        static private readonly log4net.ILog log = log4net.LogManager.GetLogger(
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Methods
        public CompanyInfoPanel()
        {
            InitializeComponent();
            // Read once per panel; CompanyPage_Loaded uses its HomeCurrency to preselect the
            // currency, and Save writes the same object back, so both work on one instance.
            setting = DataService.GetTransactionSettings(true);
        }

        public TransactionSettings GetTransactionSettings()
        {
            return setting;
        }

        public CompanyInfoDTO InfoDTO
        {
            get { return info; }
            // Setting the property also rebinds the form, so a caller can swap in a DTO and see
            // its fields without reloading the page.
            set { this.DataContext = value; info = value; }
        }

        /// <summary>
        /// The wizard's validation step is also the commit: a true result means the data has
        /// already been written, and a false result means nothing was saved.
        /// </summary>
        public bool Validate() { return this.Save(); }

        /// <summary>
        /// To save the DTO and the settings,we propulate the UI input
        /// into the DTO, and then update the central database
        /// </summary>
        /// <returns></returns>
        public Boolean Save()
        {
            log.Info("Entering save");

            // Checks run in a fixed order (name, email, country, currency) and stop at the first
            // failure. A failure shows an error, moves focus to the offending control and returns
            // before info or setting is touched.
            if (String.IsNullOrWhiteSpace(nameTextBox.Text))
            {
                MessageBox.Show(LocalizedStrings.GetText2130852130(), LocalizedStrings.GetText2130850827(),
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                nameTextBox.Focus();
                return false;
            }

            // An empty email is allowed; only a non-empty one must pass SmtpMailer.IsValidEmail.
            if (!String.IsNullOrWhiteSpace(emailTextBox.Text) && !SmtpMailer.IsValidEmail(emailTextBox.Text))
            {
                MessageBox.Show(LocalizedStrings.GetText2130890766(), LocalizedStrings.GetText2130850827(),
                                        MessageBoxButton.OK, MessageBoxImage.Error);
                emailTextBox.Focus();
                return false;
            }

           
            if (countryComboBox.SelectedItem == null)
            {
                MessageBox.Show(LocalizedStrings.GetText2130853705(), LocalizedStrings.GetText2130850827(),
                            MessageBoxButton.OK, MessageBoxImage.Error);
                countryComboBox.Focus();
                // Opening the drop-down puts the list in front of the user, since the problem is a
                // missing choice rather than bad text.
                countryComboBox.IsDropDownOpen = true;
                return false;
            }

            if (currencyComboBox.SelectedItem == null)
            {
                MessageBox.Show(LocalizedStrings.GetText2130852987(), LocalizedStrings.GetText2130850827(),
                            MessageBoxButton.OK, MessageBoxImage.Error);
                currencyComboBox.Focus();
                currencyComboBox.IsDropDownOpen = true;
                return false;
            }
            
            //default country
            info.Country = countryComboBox.SelectedItem as Country;

            //set the hours
            info.WorkingHrsStart = workingHrsStartPicker.Value;
            info.WorkingHrsEnd = workingHrsEndPicker.Value;

            //update in-memory settings
            AppSettings.OpeningTime = info.WorkingHrsStart;
            // AppSettings is updated before either write, so code reading OpeningTime and
            // ClosingTime sees the new hours as soon as Save gets past validation.
            AppSettings.ClosingTime = info.WorkingHrsEnd;

            EmailSettingsService.SaveCompanyInfo(info);

            // Applications currency
            setting.HomeCurrency = currencyComboBox.SelectedItem as Currency;
            // The company info is saved before the settings, as two separate calls.
            DataService.SaveSettings(setting);
            
            // info is replaced by a fresh read, so the name shown in the application comes from
            // the service rather than from the edited object; DataContext still points at the
            // object that was edited.
            info = EmailSettingsService.GetCompanyInfo();
            (CurrentApp.GetInstance() as CurrentApp).ShowCompanyName(info.Name);
            log.Info("Exiting save");
            return true;
        }

        /// <summary>
        /// This method is called when the control is first loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CompanyPage_Loaded(object sender, RoutedEventArgs e)
        {

            log.Info("Entering CompanyPage_Loaded");
            // setting focus to the first control
            nameTextBox.Focus();

            info = EmailSettingsService.GetCompanyInfo();
            // A null result means there is no company record yet: the blank DTO gets Id -1, the
            // pickers keep their defaults and AppSettings keeps its current hours.
            if (info == null)
            {
                info = new CompanyInfoDTO();
                info.Id = -1;
            }
            else
            {
                // sync the in-memory settings
                AppSettings.OpeningTime = info.WorkingHrsStart;
                AppSettings.ClosingTime = info.WorkingHrsEnd;
                workingHrsStartPicker.Value = info.WorkingHrsStart;
                workingHrsEndPicker.Value = info.WorkingHrsEnd;
            }
           
            // Assigned only after info is settled, so the bindings never see null.
            this.DataContext = info;

           
            // set the source first, then select the filter
            countryComboBox.ItemsSource = ContactService2.GetCountries();
            // The company's own country ends the search; the default is taken only until then.
            foreach (Country tempItem in countryComboBox.ItemsSource)
            {
                //update the one assigned to this company
                if (info.Country != null && info.Country.CountryId == tempItem.CountryId)
                {
                    countryComboBox.SelectedItem = tempItem;
                    break;
                }
                else if (tempItem.IsDefault)
                {
                    countryComboBox.SelectedItem = tempItem;
                }
            }

            // Currency List
            currencyComboBox.ItemsSource = DataService.GetCurrencyList(true);
            // This follows the same rule as the country loop. With currencies [X default, Y, Z]
            // and a HomeCurrency matching Z, X is selected first, then Z replaces it and the loop
            // ends. If HomeCurrency is null or matches nothing, the last default item seen stays
            // selected; with no default, nothing is selected and Save will refuse.
            foreach (Currency tempItem in currencyComboBox.ItemsSource)
            {
                if (setting.HomeCurrency != null && setting.HomeCurrency.CurrencyId == tempItem.CurrencyId)
                {
                    currencyComboBox.SelectedItem = tempItem;
                    break;
                }
                else if (tempItem.IsDefault)
                {
                    currencyComboBox.SelectedItem = tempItem;
                }
            }
            log.Info("Exiting CompanyPage_Loaded");

        }

        public string GetTitle()
        {
            return LocalizedStrings.Text2130852068;
        }
        #endregion

    }
}
