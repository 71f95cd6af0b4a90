/*
 * Imports unpaid invoices from an accounting service, through the XeroApi library, into the local
 * dues cache. ImportXeroDues runs a browser-based OAuth sign-in: GetAvailablePort picks a free
 * loopback port for the callback URL, an HttpListener on that URL waits for one redirect, and
 * CatchInfo reads the verifier code from it and answers the browser. The code is then exchanged
 * for an access token and the invoices are read. They are mapped to DuesDTO objects, with
 * transaction and source types looked up by name, and handed to DuesCache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using log4net;
using Sage.Peachtree.API;

internal sealed class PayrollSource
{
    #region Constructor

    private PayrollSource()
    {
    }

    #endregion

    #region Static Methods

    static PayrollSource instance = new PayrollSource();

    static readonly ILog log = LogManager.GetLogger(ResourceStrings.rd(2130862738));

    internal static PayrollSource GetInstance()
    {
        return instance;
    }

    internal bool ImportXeroDues()
    {
        log.Info(ResourceStrings.rd(2130862947));

        CalendarService.DTO.DuesDTO _dues;
        XeroApi.Model.Invoice invoice;
        // The session keeps its tokens only in memory, and each call builds a new session, so each
        // import signs in again.
        DevDefined.OAuth.Consumer.IOAuthSession session = new XeroApi.OAuth.XeroApiPublicSession(ResourceStrings.rd(2130862926), ResourceStrings.rd(2130862854), ResourceStrings.rd(2130863083), new DevDefined.OAuth.Storage.Basic.InMemoryTokenRepository());
        session.MessageLogger = new DevDefined.OAuth.Logging.DebugMessageLogger();
        // The callback URL embeds the free port, and the same string is used as the listener
        // prefix, so the redirect reaches this process.
        string url =
            string.Format(ResourceStrings.rd(2130863056), GetAvailablePort());
        session.GetRequestToken(new Uri(url));
        var signInUrl = session.GetUserAuthorizationUrl();
        HttpListener listner = new HttpListener();
        listner.Prefixes.Add(url);
        string code = null;
        try
        {
            listner.Start();
            Process.Start(signInUrl);
            // GetContext blocks until the browser's redirect arrives at the prefix.
            code = CatchInfo(listner.GetContext());
        }
        catch (HttpListenerException exception)
        {
            // Starting or reading the listener can fail, for example without permission for the
            // URL prefix. The failure is rethrown as NotSupportedException, and the finally stops
            // the listener.
            throw new NotSupportedException(ResourceStrings.rd(2130863020), exception);
        }
        finally
        {
            listner.Stop();
        }
        // A missing or empty code, as when the redirect lacks the parameter, ends the import with
        // false and nothing cached.
        if (string.IsNullOrEmpty(code))
        {
            return false;
        }
        try
        {
            session.ExchangeRequestTokenForAccessToken(code.Trim());
        }
        catch (DevDefined.OAuth.Framework.OAuthException exception)
        {
            // A failed token exchange is written to the console, not the log, and also returns
            // false.
            Console.WriteLine(ResourceStrings.rd(2130862999));
            Console.WriteLine(exception.Report);
            return false;
        }
        XeroApi.Repository _Repo = new XeroApi.Repository(session);
        var orgDetails = _Repo.Organisation;
        List<XeroApi.Model.Invoice> invoices = _Repo.Invoices.ToList();
        CalendarService.TransactionType definedTransactionType = new CalendarService.TransactionType();
        CalendarService.TransactionType receivable = new CalendarService.TransactionType();
        CalendarService.DuesSourceType duesSource = new CalendarService.DuesSourceType();
        // Looks up the two transaction types and the dues source by case-insensitive name. If no
        // name matches, the empty instance created above stays in use; if several match, the last
        // one wins.
        foreach (CalendarService.TransactionType _Type in DataService.GetTransactionTypes(false))
        {
            if (string.Compare(_Type.TypeName, ResourceStrings.rd(2130857827), true) == 0)
            {
                definedTransactionType = _Type;
            }
            else if (string.Compare(_Type.TypeName, ResourceStrings.rd(2130857740), true) == 0)
            {
                receivable = _Type;
            }
        }
        foreach (CalendarService.DuesSourceType _duesSource in DuesService.GetDuesSourceTypes(false))
        {
            if (string.Compare(_duesSource.DuesSourceName, ResourceStrings.rd(2130862203), true) == 0)
            {
                duesSource = _duesSource;
            }
        }
        #region Import data into Input Opportunity
        List<CalendarService.DTO.DuesDTO> _duesDTOList = new List<CalendarService.DTO.DuesDTO>();
        for (int i = 0; i < invoices.Count; i++)
        {
            // A null AmountDue compares false with 0, so only invoices with a positive amount due
            // are imported.
            if (invoices[i].AmountDue > 0 && invoices[i].AmountDue != null)
            {
                _dues = new CalendarService.DTO.DuesDTO();
                invoice = invoices[i];
                _dues.ReferenceNo = invoice.InvoiceNumber;
                _dues.DuesSourceType = duesSource;
                _dues.ContactName = invoice.Contact.Name;
                // Without a due date, DueDateTime keeps its default value.
                if (invoice.DueDate != null)
                {
                    _dues.DueDateTime = invoice.DueDate ?? DateTime.Now;
                }
                if (invoice.AmountDue != null)
                {
                    _dues.DueAmount = (double)invoice.AmountDue.Value;
                }
                _dues.ContactEmailId = invoice.Contact.EmailAddress;
                _dues.ContactPhoneNumber = invoice.Contact.ContactNumber;

                // An invoice whose Type matches neither string keeps TransactionType unset.
                if (invoice.Type == ResourceStrings.rd(2130862150))
                {
                    _dues.TransactionType = definedTransactionType;
                }
                if (invoice.Type == ResourceStrings.rd(2130862163))
                {
                    _dues.TransactionType = receivable;
                }
                _duesDTOList.Add(_dues);
            }

        }
        #endregion
        CalendarService.DTO.DuesDTO[] temp = new CalendarService.DTO.DuesDTO[_duesDTOList.Count];
        temp = _duesDTOList.ToArray();
        // Reached only after a successful token exchange. The method then returns true for any
        // number of invoices, zero included.
        DuesCache.GetInstance().SetDues(temp);
        bool flag = true;
        log.Info(ResourceStrings.rd(2130862112));
        return flag;
    }

    private static int GetAvailablePort()
    {
        log.Info(ResourceStrings.rd(2130862090));
        // Port 0 lets the operating system choose a free port on the loopback address. The
        // listener is stopped in finally, which releases the port before HttpListener binds it.
        var tcpListener = new TcpListener(IPAddress.Loopback, 0);

        try
        {
            tcpListener.Start();
            log.Info(ResourceStrings.rd(2130862325));
            return ((IPEndPoint)tcpListener.LocalEndpoint).Port;
        }
        finally
        {
            tcpListener.Stop();
        }
    }

    private static string CatchInfo(HttpListenerContext context)
    {
        log.Info(ResourceStrings.rd(2130862303));
        string code = null;

        // The finally always sends the reply page and closes the response, so the browser gets an
        // answer even if reading the query string fails. An absent parameter yields null.
        try
        {
            code = context.Request.QueryString[ResourceStrings.rd(2130862212)];
        }
        finally
        {
            using (StreamWriter streamWriter = new StreamWriter(context.Response.OutputStream))
            {
                streamWriter.WriteLine(ResourceStrings.rd(2130862233));
                streamWriter.Flush();
            }
            context.Response.OutputStream.Close();
            context.Response.Close();
        }
        log.Info(ResourceStrings.rd(2130862442));
        return code;
    }
    #endregion
}
