using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PaymentDetailDTO", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class PaymentDetailDTO : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private double AmountField;
        private long IdField;
        private long Line_NumberField;
        private DateTime PaymentDateField;
        private PaymentMethod PaymentMethodField;
        private string ReferenceNoField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public double Amount
        {
            get { return this.AmountField; }
            set { this.AmountField = value; }
        }

        [DataMember]
        public long Id
        {
            get { return this.IdField; }
            set { this.IdField = value; }
        }

        [DataMember]
        public long Line_Number
        {
            get { return this.Line_NumberField; }
            set { this.Line_NumberField = value; }
        }

        [DataMember]
        public DateTime PaymentDate
        {
            get { return this.PaymentDateField; }
            set { this.PaymentDateField = value; }
        }

        [DataMember]
        public PaymentMethod PaymentMethod
        {
            get { return this.PaymentMethodField; }
            set { this.PaymentMethodField = value; }
        }

        [DataMember]
        public string ReferenceNo
        {
            get { return this.ReferenceNoField; }
            set { this.ReferenceNoField = value; }
        }
    }
}
