// Stand-in for the Sage Peachtree SDK lists: plain lists; Load reads nothing, as there is no
// company file.
using System.Collections.Generic;

namespace Sage.Peachtree.API.Collections.Generic
{
    public class CompanyIdentifierList : List<CompanyIdentifier>
    {
    }

    public class ContactList : List<Contact>
    {
    }

    public class SalesInvoiceList : List<SalesInvoice>
    {
        public void Load()
        {
        }
    }

    public class PurchaseInvoiceList : List<PurchaseInvoice>
    {
        public void Load()
        {
        }
    }
}
