// Stand-in for the Xero API client: a public OAuth session that is never granted a token, and a
// repository that, without one, reads nothing.
using System;
using System.Collections.Generic;
using DevDefined.OAuth.Consumer;
using DevDefined.OAuth.Framework;
using DevDefined.OAuth.Logging;
using DevDefined.OAuth.Storage.Basic;

namespace XeroApi.OAuth
{
    /// <summary>
    /// The session ignores its constructor arguments, and each OAuth step throws OAuthException.
    /// Repository ignores its session, and both of its properties throw, so no organisation or
    /// invoice can be read here.
    /// </summary>
    public class XeroApiPublicSession : IOAuthSession
    {
        public XeroApiPublicSession(string userAgent, string consumerKey, string consumerSecret, InMemoryTokenRepository tokenRepository)
        {
        }

        public DebugMessageLogger MessageLogger { get; set; }

        public void GetRequestToken(Uri callbackUri)
        {
            throw new OAuthException("No request token: the Xero sign-in is not available.");
        }

        public string GetUserAuthorizationUrl()
        {
            throw new OAuthException("No request token: the Xero sign-in is not available.");
        }

        public void ExchangeRequestTokenForAccessToken(string verificationCode)
        {
            throw new OAuthException("No access token: the Xero sign-in is not available.");
        }
    }
}

namespace XeroApi
{
    public class Repository
    {
        public Repository(IOAuthSession session)
        {
        }

        public XeroApi.Model.Organisation Organisation
        {
            get { throw new OAuthException("Not signed in to Xero."); }
        }

        public IEnumerable<XeroApi.Model.Invoice> Invoices
        {
            get { throw new OAuthException("Not signed in to Xero."); }
        }
    }
}

namespace XeroApi.Model
{
    public class Organisation
    {
    }

    public class Contact
    {
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string ContactNumber { get; set; }
    }

    public class Invoice
    {
        public decimal? AmountDue { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime? DueDate { get; set; }
        public string Type { get; set; }
        public Contact Contact { get; set; }
    }
}
