// Stand-in for the Sage Peachtree SDK company and its records: the shapes the client reads.
// No company can be opened here, so none of them is ever filled.
using System;
using System.Collections.Generic;
using Sage.Peachtree.API.Collections.Generic;

namespace Sage.Peachtree.API
{
    /// <summary>
    /// Company can only be built inside its own class, and Factories is never assigned here. Close
    /// does nothing, the two List factories return empty lists, and both Load methods throw
    /// KeyNotFoundException, so no customer or vendor record can be read.
    /// </summary>
    public class Company
    {
        private Company()
        {
        }

        public CompanyFactories Factories { get; private set; }

        public void Close()
        {
        }
    }

    public class CompanyFactories
    {
        public SalesInvoiceFactory SalesInvoiceFactory { get; private set; }
        public PurchaseInvoiceFactory PurchaseInvoiceFactory { get; private set; }
        public CustomerFactory CustomerFactory { get; private set; }
        public VendorFactory VendorFactory { get; private set; }
    }

    public class SalesInvoiceFactory
    {
        public SalesInvoiceList List()
        {
            return new SalesInvoiceList();
        }
    }

    public class PurchaseInvoiceFactory
    {
        public PurchaseInvoiceList List()
        {
            return new PurchaseInvoiceList();
        }
    }

    public class CustomerFactory
    {
        public Customer Load(EntityReference reference)
        {
            throw new KeyNotFoundException();
        }
    }

    public class VendorFactory
    {
        public Vendor Load(EntityReference reference)
        {
            throw new KeyNotFoundException();
        }
    }

    public class EntityReference
    {
    }

    public class PhoneNumber
    {
        public string Number { get; set; }
    }

    public class SalesInvoice
    {
        public decimal AmountDue { get; set; }
        public string ReferenceNumber { get; set; }
        public EntityReference CustomerReference { get; set; }
        public DateTime? DateDue { get; set; }
    }

    public class PurchaseInvoice
    {
        public decimal AmountDue { get; set; }
        public string ReferenceNumber { get; set; }
        public EntityReference VendorReference { get; set; }
        public DateTime? DateDue { get; set; }
    }

    public class Customer
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public List<PhoneNumber> PhoneNumbers { get; set; }
        public ContactList Contacts { get; set; }
    }

    public class Contact
    {
        public bool IsPrimaryContact { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public List<PhoneNumber> PhoneNumbers { get; set; }
    }

    public class Vendor
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public List<PhoneNumber> PhoneNumbers { get; set; }
    }
}
