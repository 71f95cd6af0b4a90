namespace CalendarService {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Represents a category used to tag the type of an appointment.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/CalendarService", Name="AppointmentCategory")]
    public partial class AppointmentCategory : object, System.Runtime.Serialization.IExtensibleDataObject {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long AppointmentCategoryIdField;
        
        private string AppointmentColourField;
        
        private bool CanDeleteField;
        
        private string CategoryNameField;
        
        private string DisplayName_ENField;
        
        private string DisplayName_ESField;
        
        private string DisplayName_FRField;
        
        private bool IsActiveField;
        
        private bool IsDefaultField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [DataMemberAttribute()]
        public long AppointmentCategoryId {
            get {
                return this.AppointmentCategoryIdField;
            }
            set {
                this.AppointmentCategoryIdField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string AppointmentColour {
            get {
                return this.AppointmentColourField;
            }
            set {
                this.AppointmentColourField = value;
            }
        }
        
        [DataMemberAttribute()]
        public bool CanDelete {
            get {
                return this.CanDeleteField;
            }
            set {
                this.CanDeleteField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string CategoryName {
            get {
                return this.CategoryNameField;
            }
            set {
                this.CategoryNameField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string DisplayName_EN {
            get {
                return this.DisplayName_ENField;
            }
            set {
                this.DisplayName_ENField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string DisplayName_ES {
            get {
                return this.DisplayName_ESField;
            }
            set {
                this.DisplayName_ESField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string DisplayName_FR {
            get {
                return this.DisplayName_FRField;
            }
            set {
                this.DisplayName_FRField = value;
            }
        }
        
        [DataMemberAttribute()]
        public bool IsActive {
            get {
                return this.IsActiveField;
            }
            set {
                this.IsActiveField = value;
            }
        }
        
        [DataMemberAttribute()]
        public bool IsDefault {
            get {
                return this.IsDefaultField;
            }
            set {
                this.IsDefaultField = value;
            }
        }
    }
}
