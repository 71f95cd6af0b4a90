// Stand-in for DevDefined OAuth: the session interface, token store, logger and exception the
// client uses. There is no OAuth provider to talk to here, so no token is ever granted.
using System;

namespace DevDefined.OAuth.Consumer
{
    public interface IOAuthSession
    {
        DevDefined.OAuth.Logging.DebugMessageLogger MessageLogger { get; set; }

        void GetRequestToken(Uri callbackUri);

        string GetUserAuthorizationUrl();

        void ExchangeRequestTokenForAccessToken(string verificationCode);
    }
}

namespace DevDefined.OAuth.Storage.Basic
{
    public class InMemoryTokenRepository
    {
    }
}

namespace DevDefined.OAuth.Logging
{
    public class DebugMessageLogger
    {
    }
}

namespace DevDefined.OAuth.Framework
{
    public class OAuthException : Exception
    {
        public OAuthException(string report) : base(report)
        {
            Report = report;
        }

        public string Report { get; private set; }
    }
}
