/*
 * Reads unpaid invoice amounts from an accounting company through the Peachtree API session and
 * hands them to DuesCache as dues records. One instance is created by the static initializer, and
 * its private constructor begins a session, so that session starts once, when the type is first
 * used. SyncDuesReminders then reads the company list, picks the company whose Guid matches the
 * configured dues source, opens it, and turns sales invoices into receivable dues and purchase
 * invoices into payable dues. The session, the company list and the opened company live in fields
 * that persist between calls, and Peachtree errors are rethrown as plain Exceptions with localized
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using App;
using CalendarService;
using CalendarService.DTO;
using Sage.Peachtree.API;
using log4net;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Exceptions;

/// <summary>
/// Singleton: the constructor is private, and the only instance is the static field created below.
/// </summary>
internal sealed class BankSource
{
    /// <summary>
    /// Shared by every caller through GetSession and SetSession; Login(string) ends any active
    /// session before it replaces this one.
    /// </summary>
    private static PeachtreeSession PeachSession;
    private CompanyIdentifier companyIdentifier;
    /// <summary>
    /// Static list refreshed by SyncDuesReminders and SetCompanyIdentifier; GetCompanyToBeUsed
    /// searches this field, so it must be set before that call.
    /// </summary>
    private static CompanyIdentifierList CompanyIdList;
    /// <summary>
    /// Company opened by Login(CompanyIdentifier); it stays open between calls, and
    /// SyncDuesReminders reads invoices whenever it is non-null.
    /// </summary>
    private Company activeCompany;
    static readonly log4net.ILog log = log4net.LogManager.GetLogger("PeachtreeSessionHandler");
    /// <summary>
    /// Any exception from Login escapes the static initializer, so a failed start surfaces as a
    /// TypeInitializationException the first time the type is used.
    /// </summary>
    private BankSource()
    {
        Login(string.Empty);
    }
    /// <summary>
    /// Static fields initialize in the order they are written, so log above is already set when
    /// this constructor runs and Login can log.
    /// </summary>
    private static BankSource peachtreeSession = new BankSource();

    /// <summary>
    /// Returns the first entry of CompanyIdList whose Guid string matches, ignoring case, the
    /// CompanyCode of a dues source that has the matching name and a non-blank code. Sources are
    /// checked in the order the service returns them, and the list is scanned from index 0 for each
    /// one. Returns null when nothing matches.
    /// </summary>
    private static CompanyIdentifier GetCompanyToBeUsed(CompanyIdentifierList companies)
    {
        log.Info("PeachtreeSessionHandler: PeachtreeSessionHandler: Entered");
        // Set preference for only QuickBook Company
        foreach (var duesource in DuesService.GetDuesSourceTypes(false))
        {
            if (string.Compare(duesource.DuesSourceName, "Quick Books", true) == 0 && !string.IsNullOrWhiteSpace(duesource.CompanyCode))
            {
                for (int count = 0; count < CompanyIdList.Count; count++)
                {
                    if (string.Compare(CompanyIdList[count].Guid.ToString(), duesource.CompanyCode, true) == 0)
                    {
                        return CompanyIdList[count];
                    }
                }
            }
        }
        // Reached only when no match is found, so a successful lookup skips this exit log.
        log.Info("PeachtreeSessionHandler: PeachtreeSessionHandler: Exiting");
        return null;
    }
    public static PeachtreeSession GetSession()
    {
        return PeachSession;
    }
    /// <summary>
    /// Replaces the shared session without ending the old one; Login(string) calls EndSession
    /// itself before it uses this.
    /// </summary>
    public static void SetSession(PeachtreeSession peachtreeSession)
    {
        PeachSession = peachtreeSession;
    }
    internal static BankSource GetInstance()
    {
        return peachtreeSession;
    }

    /// <summary>
    /// Returns true once dues are stored and false when no company is open. If the lookup or access
    /// request fails, activeCompany still holds any company opened earlier, and its invoices are
    /// read.
    /// </summary>
    internal bool SyncDuesReminders()
    {
        log.Info("PeachtreeSessionHandler: GetPeachtreeTransactionDataForAmountDue: Entered");


        // Null when there is no session, in which case the company lookup and login are skipped.
        CompanyIdList = BankSource.GetCompanyList();
        if (CompanyIdList != null)
        {
            companyIdentifier = GetCompanyToBeUsed(CompanyIdList);
            if (companyIdentifier != null)
            {
                // Opens the company only if access is granted; otherwise activeCompany keeps its
                // earlier value.
                Login(companyIdentifier);
            }
        }

        if (activeCompany != null)
        {
            SalesInvoiceList itemsOnAccounts = activeCompany.Factories.SalesInvoiceFactory.List();
            itemsOnAccounts.Load();

            PurchaseInvoiceList itemPayableAccounts = activeCompany.Factories.PurchaseInvoiceFactory.List();
            itemPayableAccounts.Load();

            List<DuesDTO> duesToSend = new List<DuesDTO>();
            TransactionType transactionTypeReceivable = null;
            TransactionType transactionTypePayable = null;
            DuesSourceType duesSourceType = new DuesSourceType();

            // When several types share a name, the last match wins; when none matches, the dues
            // carry a null TransactionType.
            foreach (TransactionType transactionType in DataService.GetTransactionTypes(false))
            {
                if (string.Compare(transactionType.TypeName, "Receivable", true) == 0)
                {
                    transactionTypeReceivable = transactionType;
                }
                else if (string.Compare(transactionType.TypeName, "Payable", true) == 0)
                {
                    transactionTypePayable = transactionType;
                }
            }

            // Again the last matching source wins; with none, the dues carry the blank
            // DuesSourceType created above.
            foreach (var duesource in DuesService.GetDuesSourceTypes(false))
            {
                if (string.Compare(duesource.DuesSourceName, "Quick Books", true) == 0)
                {
                    duesSourceType = duesource;
                }
            }

            for (int count = 0; count < itemsOnAccounts.Count; count++)
            {
                // Only a positive AmountDue becomes a receivable due; zero and negative balances
                // are skipped.
                if (itemsOnAccounts[count].AmountDue > 0)
                {
                    DuesDTO duesDTO = new DuesDTO();
                    SalesInvoice salesInvoice = itemsOnAccounts[count];
                    Customer customer = activeCompany.Factories.CustomerFactory.Load(salesInvoice.CustomerReference);

                    ContactList contactList = customer.Contacts;

                    duesDTO.ReferenceNo = salesInvoice.ReferenceNumber;
                    duesDTO.DuesSourceType = duesSourceType;
                    duesDTO.CustomerName = customer.Name;
                    duesDTO.DueDateTime = salesInvoice.DateDue.Value;
                    duesDTO.DueAmount = (double)salesInvoice.AmountDue;
                    duesDTO.TransactionType = transactionTypeReceivable;

                    // Contacts are copied in order until a primary one is found, which wins and
                    // stops the loop; with no primary, the last contact's details remain. For
                    // example, with contacts A, B (primary) and C, the due gets B.
                    if (contactList != null)
                    {
                        foreach (Contact contact in contactList)
                        {
                            if (contact.IsPrimaryContact)
                            {
                                duesDTO.ContactName = contact.Name;
                                duesDTO.ContactEmailId = contact.Email;
                                duesDTO.ContactPhoneNumber = contact.PhoneNumbers[0].Number;
                                break;
                            }
                            else
                            {
                                duesDTO.ContactName = contact.Name;
                                duesDTO.ContactEmailId = contact.Email;
                                duesDTO.ContactPhoneNumber = contact.PhoneNumbers[0].Number;
                            }
                        }
                    }

                    // A field still blank after the contacts falls back to the customer's own
                    // name, email or first phone number.
                    if (string.IsNullOrWhiteSpace(duesDTO.ContactName))
                    {
                        duesDTO.ContactName = customer.Name;
                    }
                    if (string.IsNullOrWhiteSpace(duesDTO.ContactEmailId))
                    {
                        duesDTO.ContactEmailId = customer.Email;
                    }
                    if (string.IsNullOrWhiteSpace(duesDTO.ContactPhoneNumber))
                    {
                        duesDTO.ContactPhoneNumber = customer.PhoneNumbers[0].Number;
                    }

                    duesToSend.Add(duesDTO);
                }
            }

            for (int count = 0; count < itemPayableAccounts.Count; count++)
            {
                // Uses != 0, so negative amounts also become payable dues, unlike the receivable
                // filter above.
                if (itemPayableAccounts[count].AmountDue != 0)
                {
                    DuesDTO duesDTO = new DuesDTO();
                    PurchaseInvoice purchaseInvoice = itemPayableAccounts[count];
                    Vendor vendor = activeCompany.Factories.VendorFactory.Load(purchaseInvoice.VendorReference);

                    duesDTO.ReferenceNo = purchaseInvoice.ReferenceNumber;
                    duesDTO.DuesSourceType = duesSourceType;
                    // The vendor's name fills both the contact and the customer fields.
                    duesDTO.ContactName = vendor.Name;
                    duesDTO.CustomerName = vendor.Name;
                    duesDTO.DueDateTime = purchaseInvoice.DateDue.Value;
                    duesDTO.DueAmount = (double)purchaseInvoice.AmountDue;
                    duesDTO.ContactEmailId = vendor.Email;
                    duesDTO.ContactPhoneNumber = vendor.PhoneNumbers[0].Number.ToString();
                    duesDTO.TransactionType = transactionTypePayable;

                    duesToSend.Add(duesDTO);
                }
            }
            DuesDTO[] duesDtoList = new DuesDTO[duesToSend.Count];
            duesDtoList = duesToSend.ToArray();

            // All dues go to DuesCache in one call, and only when a company is open.
            DuesCache.GetInstance().SetDues(duesDtoList);
            log.Info("PeachtreeSessionHandler: GetPeachtreeTransactionDataForAmountDue: Exiting");
            return true;

        }
        log.Info("PeachtreeSessionHandler: GetPeachtreeTransactionDataForAmountDue: Exiting");
        return false;

    }
    /// <summary>
    /// Ends any active session, then creates and begins a new one with the given key. Expired and
    /// rejected application identifier errors are rethrown with their own localized messages. Every
    /// other failure, from Peachtree or not, shares one message.
    /// </summary>
    private void Login(string licenseKey)
    {
        log.Info("PeachtreeSessionHandler: Login: Entered");
        try
        {
            if (GetSession() != null)
            {
                EndSession();
            }
            // The new session is stored before Begin, so if Begin throws, GetSession returns this
            // session that did not begin.
            SetSession(new Sage.Peachtree.API.PeachtreeSession());
            GetSession().Begin(licenseKey);

        }
        catch (ApplicationIdentifierExpiredException e)
        {
            throw new Exception(LocalizedStrings.GetText2130893455(), e);
        }
        catch (ApplicationIdentifierRejectedException e)
        {
            throw new Exception(LocalizedStrings.GetText2130893678(), e);
        }
        catch (PeachtreeException p)
        {
            throw new Exception(LocalizedStrings.GetText2130893784(), p);
        }
        catch (Exception e)
        {
            throw new Exception(LocalizedStrings.GetText2130893784(), e);
        }

        log.Info("PeachtreeSessionHandler: Login: Exiting");

    }
    /// <summary>
    /// Ends the shared session only when it exists and is active, so a second call, or a call
    /// before any login, does nothing.
    /// </summary>
    public void EndSession()
    {
        log.Info("PeachtreeSessionHandler: Login: Entered");

        try
        {
            if (PeachSession != null && GetSession().SessionActive)
            {
                GetSession().End();
            }
        }
        catch (PeachtreeException e)
        {
            throw new Exception(LocalizedStrings.GetText2130893607(), e);
        }
        log.Info("PeachtreeSessionHandler: Login: Exiting");

    }

    /// <summary>
    /// Needs the shared session to be set. Asks for access to the company; only when access is
    /// granted does it close the company opened before and open the new one. Any other result
    /// leaves activeCompany as it was and raises no error.
    /// </summary>
    private void Login(CompanyIdentifier companyIdentifier)
    {
        log.Info("PeachtreeSessionHandler: Login: Entered");

        try
        {
            AuthorizationResult authorizationResult = GetSession().RequestAccess(companyIdentifier);

            if (authorizationResult == AuthorizationResult.Granted)
            {
                if (activeCompany != null)
                {
                    activeCompany.Close();
                    activeCompany = null;
                }
                activeCompany = GetSession().Open(companyIdentifier);
            }
        }
        catch (AuthorizationException e)
        {
            throw new Exception(LocalizedStrings.GetText2130893646(), e);
        }
        catch (PeachtreeException e)
        {
            throw new Exception(LocalizedStrings.GetText2130893598(), e);
        }
        log.Info("PeachtreeSessionHandler: Login: Exiting");

    }
    /// <summary>
    /// Refreshes the static company list and picks its first entry; with no session or an empty
    /// list, companyIdentifier keeps its previous value.
    /// </summary>
    private void SetCompanyIdentifier()
    {
        log.Info("PeachtreeSessionHandler: SetCompanyIdentifier: Entered");

        if (GetSession() != null)
        {
            try
            {
                CompanyIdList = GetSession().CompanyList();

                if (CompanyIdList != null && CompanyIdList.Count > 0)
                {
                    companyIdentifier = CompanyIdList[0];
                }

            }
            catch (ConfigurationException e)
            {
                throw new Exception(LocalizedStrings.GetText2130893817(), e);
            }

        }

        log.Info("PeachtreeSessionHandler: SetCompanyIdentifier: Exiting");

    }
    /// <summary>
    /// Returns the session's company list, or null when there is no session, and changes no field;
    /// configuration errors are rethrown with a localized message.
    /// </summary>
    public static CompanyIdentifierList GetCompanyList()
    {
        log.Info("PeachtreeSessionHandler: GetCompanyList: Entered");
        CompanyIdentifierList cil;

        if (GetSession() != null)
        {
            try
            {
                cil = GetSession().CompanyList();
                return cil;
            }
            catch (ConfigurationException e)
            {
                throw new Exception(LocalizedStrings.GetText2130893817(), e);
            }
        }

        log.Info("PeachtreeSessionHandler: GetCompanyList: No CompanyList");
        return null;
    }
}
