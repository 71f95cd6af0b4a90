using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PrintFormat", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class PrintFormat : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private FontDetails AddressFontField;
        private FontDetails CompanyHeaderFontField;
        private FontDetails DefaultFontField;
        private int HeaderPrintOptionField;
        private long IdField;
        private string LogoAlignmentField;
        private string LogoFileField;
        private double LogoHeightField;
        private double LogoWidthField;
        private FontDetails TermsAndConditionsFontField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
        }

        [DataMember]
        public FontDetails AddressFont
        {
            get { return this.AddressFontField; }
            set { this.AddressFontField = value; }
        }

        [DataMember]
        public FontDetails CompanyHeaderFont
        {
            get { return this.CompanyHeaderFontField; }
            set { this.CompanyHeaderFontField = value; }
        }

        [DataMember]
        public FontDetails DefaultFont
        {
            get { return this.DefaultFontField; }
            set { this.DefaultFontField = value; }
        }

        [DataMember]
        public int HeaderPrintOption
        {
            get { return this.HeaderPrintOptionField; }
            set { this.HeaderPrintOptionField = value; }
        }

        [DataMember]
        public long Id
        {
            get { return this.IdField; }
            set { this.IdField = value; }
        }

        [DataMember]
        public string LogoAlignment
        {
            get { return this.LogoAlignmentField; }
            set { this.LogoAlignmentField = value; }
        }

        [DataMember]
        public string LogoFile
        {
            get { return this.LogoFileField; }
            set { this.LogoFileField = value; }
        }

        [DataMember]
        public double LogoHeight
        {
            get { return this.LogoHeightField; }
            set { this.LogoHeightField = value; }
        }

        [DataMember]
        public double LogoWidth
        {
            get { return this.LogoWidthField; }
            set { this.LogoWidthField = value; }
        }

        [DataMember]
        public FontDetails TermsAndConditionsFont
        {
            get { return this.TermsAndConditionsFontField; }
            set { this.TermsAndConditionsFontField = value; }
        }
    }
}
