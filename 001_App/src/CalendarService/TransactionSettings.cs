using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "TransactionSettings", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class TransactionSettings : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private int AdditionalChargesCountExpenseField;
        private int AdditionalChargesCountIncomeField;
        private string DocumentHeaderField;
        private int DueDateGracePeriodExpenseField;
        private int DueDateGracePeriodIncomeField;
        private bool EnableRoundOffExpenseField;
        private bool EnableRoundOffIncomeField;
        private Currency HomeCurrencyField;
        private bool IncludeAgentInfoExpenseField;
        private bool IncludeAgentInfoIncomeField;
        private string PageFooterField;
        private string SignatoryLabelField;
        private string TermsandconditionsLabelField;
        private long TransactionSettingIdField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public int AdditionalChargesCountExpense
        {
            get { return this.AdditionalChargesCountExpenseField; }
            set { this.AdditionalChargesCountExpenseField = value; }
        }

        [DataMember]
        public int AdditionalChargesCountIncome
        {
            get { return this.AdditionalChargesCountIncomeField; }
            set { this.AdditionalChargesCountIncomeField = value; }
        }

        [DataMember]
        public string DocumentHeader
        {
            get { return this.DocumentHeaderField; }
            set { this.DocumentHeaderField = value; }
        }

        [DataMember]
        public int DueDateGracePeriodExpense
        {
            get { return this.DueDateGracePeriodExpenseField; }
            set { this.DueDateGracePeriodExpenseField = value; }
        }

        [DataMember]
        public int DueDateGracePeriodIncome
        {
            get { return this.DueDateGracePeriodIncomeField; }
            set { this.DueDateGracePeriodIncomeField = value; }
        }

        [DataMember]
        public bool EnableRoundOffExpense
        {
            get { return this.EnableRoundOffExpenseField; }
            set { this.EnableRoundOffExpenseField = value; }
        }

        [DataMember]
        public bool EnableRoundOffIncome
        {
            get { return this.EnableRoundOffIncomeField; }
            set { this.EnableRoundOffIncomeField = value; }
        }

        [DataMember]
        public Currency HomeCurrency
        {
            get { return this.HomeCurrencyField; }
            set { this.HomeCurrencyField = value; }
        }

        [DataMember]
        public bool IncludeAgentInfoExpense
        {
            get { return this.IncludeAgentInfoExpenseField; }
            set { this.IncludeAgentInfoExpenseField = value; }
        }

        [DataMember]
        public bool IncludeAgentInfoIncome
        {
            get { return this.IncludeAgentInfoIncomeField; }
            set { this.IncludeAgentInfoIncomeField = value; }
        }

        [DataMember]
        public string PageFooter
        {
            get { return this.PageFooterField; }
            set { this.PageFooterField = value; }
        }

        [DataMember]
        public string SignatoryLabel
        {
            get { return this.SignatoryLabelField; }
            set { this.SignatoryLabelField = value; }
        }

        [DataMember]
        public string TermsandconditionsLabel
        {
            get { return this.TermsandconditionsLabelField; }
            set { this.TermsandconditionsLabelField = value; }
        }

        [DataMember]
        public long TransactionSettingId
        {
            get { return this.TransactionSettingIdField; }
            set { this.TransactionSettingIdField = value; }
        }
    }
}
