/*
 * Every method that calls IContactsService opens a client through ContactsServiceProvider, makes
 * one call on it and closes it again, so no client is kept between calls. The settings lists live
 * in static fields that every caller shares, while items and transactions are fetched fresh on
 * each call. The transaction list depends on state set earlier: ApplyFilter writes into the single
 * static _Filter, and GetAllTransactions sends whatever that filter holds at the moment it runs.
 * Transaction saves and deletes raise events from the singleton, so listeners can reload the dates
 * that changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalendarService;
using CalendarService.DTO;
using log4net;

/// <summary>
/// Service calls for transactions, items and the accounting settings, with static caches of the
/// settings lists and one shared transaction filter. Lists taking forceRefresh are loaded once and
/// reloaded only when it is true. The singleton instance raises change events after a transaction
/// is saved or deleted.
/// </summary>
internal sealed class DataService : DateRangeNotifier
{
    /// <summary>
    /// Each wrapper logs the name of the service operation before it calls it.
    /// </summary>
    static readonly ILog log = LogManager.GetLogger(typeof(DataService));

    /// <summary>
    /// The only instance. Building it runs the private constructor, which registers
    /// OnContactsChanged with ContactService2.
    /// </summary>
    private static DataService instance = new DataService();

    /// <summary>
    /// Settings caches, where null means not loaded yet. A failing service call throws before the
    /// assignment, so the previous list stays cached. The Save methods below never touch these
    /// fields; only a Get with forceRefresh true reloads them.
    /// </summary>
    private static List<TransactionType> _TransactionTypeList = null;
    private static List<ItemType> _ItemTypeList = null;
    private static TransactionSettings _TransactionSettings = null;
    private static List<TransactionCategory> _CategoryList = null;
    private static List<PaymentMethod> _PaymentMethodList = null;
    private static List<AdditionalChargesLabel> _AdditionalChargeList = null;
    private static List<NotesTemplate> _NotesTemplateList = null;
    private static List<TaxCode> _TaxCodeList = null;
    private static List<Currency> _CurrencyList = null;
    private static List<UnitOfMeasure> _UnitList = null;
    private static List<DiscountCode> _DiscountCodeList = null;
    private static List<BankAccountDTO> _BankAccountList = null;

    // Deleted transactions stay out of the list; the filter options below set contact and dates.
    private static CalendarService.Filter.TransactionFilter _Filter = new CalendarService.Filter.TransactionFilter { IncludeDeleted = false };
    /// <summary>
    /// Stays null until GetContactFilterOptions is first called. OnContactsChanged checks for null,
    /// so contact changes before that point cost nothing.
    /// </summary>
    private static ObservableBulkList<FilterOption> _FilterOptions = null;

    private DataService()
    {
        // The contact filter options follow the contact list.
        ContactService2.GetInstance().AddRangeHandler(new EventHandler<DateRangeEventArgs>(OnContactsChanged));
    }

    /// <summary>
    /// Listeners register on this object to hear about saved and deleted transactions, because the
    /// change events are instance members and the wrappers are static.
    /// </summary>
    internal static DataService GetInstance()
    {
        return instance;
    }

    #region Settings lists

    internal static List<TransactionType> GetTransactionTypes(bool forceRefresh)
    {
        // Returns the cached List itself rather than a copy. Every caller shares one instance, and
        // a change made by one caller is seen by all the others until the next reload replaces it.
        if (_TransactionTypeList == null || forceRefresh)
        {
            log.Info("GetTransactionTypeList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            // ToList copies the service's array into a new list. A null answer throws at this
            // point, because Enumerable.ToList rejects a null source.
            _TransactionTypeList = communicator.GetTransactionTypeList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _TransactionTypeList;
    }

    internal static List<ItemType> GetAllItemTypeList(bool forceRefresh)
    {
        if (_ItemTypeList == null || forceRefresh)
        {
            log.Info("GetItemTypeList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _ItemTypeList = communicator.GetItemTypeList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _ItemTypeList;
    }

    internal static TransactionSettings GetTransactionSettings(bool forceRefresh)
    {
        if (_TransactionSettings == null || forceRefresh)
        {
            log.Info("GetTransactionSettings");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            // The settings are a single object, not a list. A reload replaces the whole object, so
            // a caller holding the old reference keeps the old values.
            _TransactionSettings = communicator.GetTransactionSettings();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _TransactionSettings;
    }

    internal static void SaveSettings(TransactionSettings settings)
    {
        log.Info("SaveTransactionSettings");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // The settings are sent as given. The cached object is not replaced, so it reflects these
        // values only if the caller edited that same cached object.
        communicator.SaveTransactionSettings(settings);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<TransactionCategory> GetTransactionCategories(bool forceRefresh)
    {
        if (_CategoryList == null || forceRefresh)
        {
            log.Info("GetTransactionCategoryList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _CategoryList = communicator.GetTransactionCategoryList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _CategoryList;
    }

    internal static void SaveTransactionCategories(TransactionCategory[] categories)
    {
        log.Info("SaveTransactionCategoryList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveTransactionCategoryList(categories);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<PaymentMethod> GetPaymentMethods(bool forceRefresh)
    {
        if (_PaymentMethodList == null || forceRefresh)
        {
            log.Info("GetPaymentMethodList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _PaymentMethodList = communicator.GetPaymentMethodList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _PaymentMethodList;
    }

    internal static void SavePaymentMethods(PaymentMethod[] paymentMethods)
    {
        log.Info("SavePaymentMethodList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SavePaymentMethodList(paymentMethods);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<AdditionalChargesLabel> GetAdditionalCharges(bool forceRefresh)
    {
        if (_AdditionalChargeList == null || forceRefresh)
        {
            log.Info("GetAdditionalCharges");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _AdditionalChargeList = communicator.GetAdditionalCharges().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _AdditionalChargeList;
    }

    internal static void SaveAdditionalCharges(List<AdditionalChargesLabel> charges)
    {
        log.Info("SaveAdditionalChargesLabel");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // The service takes arrays, so the list is converted here. A null list throws before any
        // client is opened.
        communicator.SaveAdditionalChargesLabel(charges.ToArray());
        ContactsServiceProvider.CloseService(communicator);
    }

    /// <summary>
    /// The notes templates of the transaction categories, under the entity type the settings
    /// window stores them with.
    /// </summary>
    internal static List<NotesTemplate> GetNotesTemplates(bool forceRefresh)
    {
        if (_NotesTemplateList == null || forceRefresh)
        {
            log.Info("GetNotesTemplate");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _NotesTemplateList = communicator.GetNotesTemplate(ResourceStrings.rd(2130865009)).ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _NotesTemplateList;
    }

    internal static void SaveNotesTemplates(List<NotesTemplate> templates)
    {
        log.Info("SaveNotesTemplate");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveNotesTemplate(templates.ToArray());
        ContactsServiceProvider.CloseService(communicator);
    }

    /// <summary>
    /// The tax codes of the company's country. The service answers null for a company without a
    /// known country, which gives an empty list.
    /// </summary>
    internal static List<TaxCode> GetAllTaxCodeList(bool forceRefresh)
    {
        if (_TaxCodeList == null || forceRefresh)
        {
            log.Info("GetTaxCodeList");
            // The company info is read before the contacts client is opened. A company with no
            // country sends CountryId 0.
            Country country = EmailSettingsService.GetCompanyInfo().Country;
            IContactsService communicator = ContactsServiceProvider.CreateService();
            TaxCode[] taxCodes = communicator.GetTaxCodeList(country == null ? 0 : country.CountryId);
            ContactsServiceProvider.CloseService(communicator);
            // A null answer is stored as an empty list. The cache then counts as loaded, so the
            // service is not asked again until forceRefresh is true, and callers never receive
            // null.
            _TaxCodeList = taxCodes == null ? new List<TaxCode>() : taxCodes.ToList();
        }
        return _TaxCodeList;
    }

    internal static void SaveTaxCodes(TaxCode[] taxCodes)
    {
        log.Info("SaveTaxCodeList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveTaxCodeList(taxCodes);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<Currency> GetCurrencyList(bool forceRefresh)
    {
        if (_CurrencyList == null || forceRefresh)
        {
            log.Info("GetCurrencyList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _CurrencyList = communicator.GetCurrencyList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _CurrencyList;
    }

    internal static List<UnitOfMeasure> GetUnitOfMeasure(bool forceRefresh)
    {
        if (_UnitList == null || forceRefresh)
        {
            log.Info("GetUnitOfMeasureList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _UnitList = communicator.GetUnitOfMeasureList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _UnitList;
    }

    internal static void SaveUnitsOfMeasure(List<UnitOfMeasure> units)
    {
        log.Info("SaveUnitOfMeasure");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveUnitOfMeasure(units.ToArray());
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<DiscountCode> GetDiscountCodes(bool forceRefresh)
    {
        if (_DiscountCodeList == null || forceRefresh)
        {
            log.Info("GetDiscountCodeList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _DiscountCodeList = communicator.GetDiscountCodeList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _DiscountCodeList;
    }

    internal static void SaveDiscountCodes(DiscountCode[] discountCodes)
    {
        log.Info("SaveDiscountCodeList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveDiscountCodeList(discountCodes);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static List<BankAccountDTO> GetBankAccounts(bool forceRefresh)
    {
        if (_BankAccountList == null || forceRefresh)
        {
            log.Info("GetBankAccountsList");
            IContactsService communicator = ContactsServiceProvider.CreateService();
            _BankAccountList = communicator.GetBankAccountsList().ToList();
            ContactsServiceProvider.CloseService(communicator);
        }
        return _BankAccountList;
    }

    internal static void SaveBankAccounts(BankAccountDTO[] accounts)
    {
        log.Info("SaveBankAccountList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // Unlike the other settings saves, bank accounts go up together with the current user.
        communicator.SaveBankAccountList(accounts, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
    }

    #endregion

    #region Items

    /// <summary>
    /// Items are not cached, so each call asks the service for the full list again.
    /// </summary>
    internal static ItemDTO[] FetchServiceItems()
    {
        log.Info("GetItemList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        ItemDTO[] output = communicator.GetItemList();
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static ItemDTO GetItem(long id)
    {
        log.Info("GetItem");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        ItemDTO output = communicator.GetItem(id);
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    internal static void PersistItem(ItemDTO item)
    {
        log.Info("SaveItem");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        communicator.SaveItem(item);
        ContactsServiceProvider.CloseService(communicator);
    }

    #endregion

    #region Transactions

    /// <summary>
    /// The transactions under the current filter (GetContactFilterOptions and GetDateRangeOptions options).
    /// </summary>
    internal static TransactionDTO[] GetAllTransactions()
    {
        log.Info("GetTransactionList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // The current user, the shared _Filter as ApplyFilter last left it, and the app's language
        // code all go with the request.
        TransactionDTO[] output = communicator.GetTransactionList(CurrentSession.GetCurrentUser(), _Filter, App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    /// <summary>
    /// The open transactions (not completed), each pushed to Google as a task.
    /// </summary>
    internal static TransactionDTO[] GetPendingTransactionForGoogleSync()
    {
        log.Info("GetTransactionList");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // Uses a new filter, not _Filter, so the contact and month picked in the list view do not
        // narrow what is synced.
        TransactionDTO[] output = communicator.GetTransactionList(CurrentSession.GetCurrentUser(), new CalendarService.Filter.TransactionFilter { IncludeDeleted = false }, App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);
        // Completion is filtered here on the client side. For example, five transactions with two
        // completed return the other three.
        return output.Where(t => !t.Completed).ToArray();
    }

    internal static void UpdateGoogleTaskId(Guid transactionId, string googleTaskId)
    {
        log.Info("UpdateGoogleTxnId");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // Stores the task id against the transaction's Guid. No change event is raised for this
        // update.
        communicator.UpdateGoogleTxnId(transactionId, googleTaskId);
        ContactsServiceProvider.CloseService(communicator);
    }

    internal static TransactionDetailDTO GetTransactionDetail(Guid id)
    {
        log.Info("GetTransactionDetail");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        TransactionDetailDTO output = communicator.GetTransactionDetail(id, CurrentSession.GetCurrentUser(), App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);
        return output;
    }

    /// <summary>
    /// Saves and returns the stored transaction; the month view reloads around its new and its
    /// previous due date (none for a new transaction).
    /// </summary>
    internal static TransactionDetailDTO SaveTransaction(TransactionDetailDTO transaction, Nullable<DateTime> previousDueDate)
    {
        log.Info("SaveTransaction");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // The request carries the current user and the language code, the same as the reads.
        TransactionDetailDTO output = communicator.SaveTransaction(transaction, CurrentSession.GetCurrentUser(), App.AppSettings.GetLanguageCode());
        ContactsServiceProvider.CloseService(communicator);
        // The event uses the due date of the returned transaction, not of the one passed in.
        // Moving a transaction from a March date to an April date raises start April and end
        // March, so both months reload. A new transaction has a null end. If the service call
        // throws, no event is raised.
        GetInstance().RaiseRangeChanged(output.DueDate, previousDueDate, null, null);
        return output;
    }

    /// <summary>
    /// Deletes the transaction; the source of the change event is its id.
    /// </summary>
    internal static void DeleteTransaction(TransactionDetailDTO transaction)
    {
        log.Info("DeleteTransaction");
        IContactsService communicator = ContactsServiceProvider.CreateService();
        // The delete returns nothing, so the event below takes its id and due date from the
        // caller's object.
        communicator.DeleteTransaction(transaction, CurrentSession.GetCurrentUser());
        ContactsServiceProvider.CloseService(communicator);
        GetInstance().RaiseValueChanged(transaction.Id, transaction.DueDate, null);
    }

    /// <summary>
    /// Applies a transaction list option: a date range sets the dates, any other option the contact
    /// (none for All). Takes effect from the next GetAllTransactions.
    /// </summary>
    internal static void ApplyFilter(FilterOption option)
    {
        // The date range and the contact are separate parts of _Filter. Picking a month keeps the
        // chosen contact, and picking a contact keeps the chosen month.
        if (option.GetKind() == FilterKind.DateRange)
        {
            // The all-dates option has null From and To, so choosing it clears both ends of the
            // range.
            _Filter.DateRangeStart = option.From;
            _Filter.DateRangeEnd = option.To;
        }
        else
        {
            // Only contact options set Contact. The All option, and any contact type or task
            // status option, leave it null here, which clears the contact from the filter.
            _Filter.ContactRef = option.Contact;
        }
    }

    /// <summary>
    /// All, then one option per contact. Always the same list, refilled when contacts change.
    /// </summary>
    internal static ObservableBulkList<FilterOption> GetContactFilterOptions()
    {
        // Built on first call and then reused, so a combo box bound to it sees later refills
        // without being rebound.
        if (_FilterOptions == null)
        {
            _FilterOptions = new ObservableBulkList<FilterOption>();
            LoadFilterOptions();
        }
        return _FilterOptions;
    }

    private static void LoadFilterOptions()
    {
        List<FilterOption> options = new List<FilterOption>();
        // All gets id -2, and every contact option gets id -1 from its FilterOption constructor.
        // Contacts are therefore told apart by their Contact reference, not by Id.
        options.Add(new FilterOption(FilterKind.All, -2, RoleLevels.AllLabel));
        foreach (ContactRefDTO contact in ContactService2.GetContactReferences())
        {
            options.Add(new FilterOption(contact));
        }
        // The options are gathered in a local list first and then handed over in a single AddRange
        // call.
        _FilterOptions.AddRange(options.ToArray());
    }

    /// <summary>
    /// Sender and args are ignored: any contact change triggers a refill, whatever dates it
    /// reports.
    /// </summary>
    private void OnContactsChanged(object sender, DateRangeEventArgs args)
    {
        if (_FilterOptions != null)
        {
            LoadFilterOptions();
        }
    }

    /// <summary>
    /// All dates, then the current month and the eleven before it, newest first.
    /// </summary>
    internal static List<FilterOption> GetDateRangeOptions()
    {
        // Built fresh on every call, so the months follow today's date. The all-dates option has
        // id 0.
        List<FilterOption> ranges = new List<FilterOption>();
        ranges.Add(new FilterOption(0, RoleLevels.AllLabel, null, null));
        // Starts at the first day of the current month. Each option then runs from the first of
        // its month to the first of the next month.
        DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        for (int i = 1; i <= 12; i++)
        {
            // Ids run from 1 for the current month up to 12. If today is in May, id 12 is June of
            // the previous year. The label uses the culture's year-month pattern "Y".
            ranges.Add(new FilterOption(i, month.ToString("Y"), month, month.AddMonths(1)));
            month = month.AddMonths(-1);
        }
        return ranges;
    }

    #endregion
}
