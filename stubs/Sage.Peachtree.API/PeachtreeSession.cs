// Stand-in for the Sage Peachtree SDK session: a session begins and ends, but it finds no
// company file (the company list is empty) and grants access to none.
using System;
using Sage.Peachtree.API.Collections.Generic;
using Sage.Peachtree.API.Exceptions;

namespace Sage.Peachtree.API
{
    public enum AuthorizationResult
    {
        Granted,
        Denied
    }

    public class CompanyIdentifier
    {
        public Guid Guid { get; private set; }
    }

    public class PeachtreeSession
    {
        public bool SessionActive { get; private set; }

        public void Begin(string applicationKey)
        {
            SessionActive = true;
        }

        public void End()
        {
            SessionActive = false;
        }

        public CompanyIdentifierList CompanyList()
        {
            return new CompanyIdentifierList();
        }

        public AuthorizationResult RequestAccess(CompanyIdentifier company)
        {
            return AuthorizationResult.Denied;
        }

        public Company Open(CompanyIdentifier company)
        {
            throw new AuthorizationException("No access to the company has been granted.");
        }
    }
}
