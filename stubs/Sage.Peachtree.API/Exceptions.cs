// Stand-in for the Sage Peachtree SDK exceptions the client catches.
using System;

namespace Sage.Peachtree.API.Exceptions
{
    /// <summary>
    /// Each exception only passes its message on to PeachtreeException, its common base.
    /// </summary>
    public class PeachtreeException : Exception
    {
        public PeachtreeException(string message) : base(message)
        {
        }
    }

    public class ApplicationIdentifierExpiredException : PeachtreeException
    {
        public ApplicationIdentifierExpiredException(string message) : base(message)
        {
        }
    }

    public class ApplicationIdentifierRejectedException : PeachtreeException
    {
        public ApplicationIdentifierRejectedException(string message) : base(message)
        {
        }
    }

    public class AuthorizationException : PeachtreeException
    {
        public AuthorizationException(string message) : base(message)
        {
        }
    }

    public class ConfigurationException : PeachtreeException
    {
        public ConfigurationException(string message) : base(message)
        {
        }
    }
}
