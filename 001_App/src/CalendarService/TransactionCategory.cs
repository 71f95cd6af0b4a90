using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "TransactionCategory", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class TransactionCategory : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private bool CanDeleteField;
        private string CategoryNameField;
        private string DisplayName_ENField;
        private string DisplayName_ESField;
        private string DisplayName_FRField;
        private int DueDateGracePeriodField;
        private TaxCode InternalTaxCodeField;
        private bool InternalTaxOnGrandTotalField;
        private bool IsActiveField;
        private bool IsBalanceSheetRelevantField;
        private bool IsDefaultField;
        private long TransactionCategoryIdField;
        private TransactionType TransactionTypeField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public bool CanDelete
        {
            get { return this.CanDeleteField; }
            set { this.CanDeleteField = value; }
        }

        [DataMember]
        public string CategoryName
        {
            get { return this.CategoryNameField; }
            set { this.CategoryNameField = value; }
        }

        [DataMember]
        public string DisplayName_EN
        {
            get { return this.DisplayName_ENField; }
            set { this.DisplayName_ENField = value; }
        }

        [DataMember]
        public string DisplayName_ES
        {
            get { return this.DisplayName_ESField; }
            set { this.DisplayName_ESField = value; }
        }

        [DataMember]
        public string DisplayName_FR
        {
            get { return this.DisplayName_FRField; }
            set { this.DisplayName_FRField = value; }
        }

        [DataMember]
        public int DueDateGracePeriod
        {
            get { return this.DueDateGracePeriodField; }
            set { this.DueDateGracePeriodField = value; }
        }

        [DataMember]
        public TaxCode InternalTaxCode
        {
            get { return this.InternalTaxCodeField; }
            set { this.InternalTaxCodeField = value; }
        }

        [DataMember]
        public bool InternalTaxOnGrandTotal
        {
            get { return this.InternalTaxOnGrandTotalField; }
            set { this.InternalTaxOnGrandTotalField = value; }
        }

        [DataMember]
        public bool IsActive
        {
            get { return this.IsActiveField; }
            set { this.IsActiveField = value; }
        }

        [DataMember]
        public bool IsBalanceSheetRelevant
        {
            get { return this.IsBalanceSheetRelevantField; }
            set { this.IsBalanceSheetRelevantField = value; }
        }

        [DataMember]
        public bool IsDefault
        {
            get { return this.IsDefaultField; }
            set { this.IsDefaultField = value; }
        }

        [DataMember]
        public long TransactionCategoryId
        {
            get { return this.TransactionCategoryIdField; }
            set { this.TransactionCategoryIdField = value; }
        }

        [DataMember]
        public TransactionType TransactionType
        {
            get { return this.TransactionTypeField; }
            set { this.TransactionTypeField = value; }
        }
    }
}
