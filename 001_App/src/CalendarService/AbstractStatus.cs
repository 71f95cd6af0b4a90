namespace CalendarService {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/CalendarService", Name="AbstractStatus")]
    [KnownTypeAttribute(typeof(AppointmentStatus))]
    [KnownTypeAttribute(typeof(TaskStatus))]
    public partial class AbstractStatus : object, System.Runtime.Serialization.IExtensibleDataObject {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DisplayName_ENField;
        
        private string DisplayName_ESField;
        
        private string DisplayName_FRField;
        
        private bool IsActiveField;
        
        private bool IsDefaultField;
        
        private long LevelField;
        
        private long StatusIdField;
        
        private string StatusNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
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
        
        [DataMemberAttribute()]
        public long Level {
            get {
                return this.LevelField;
            }
            set {
                this.LevelField = value;
            }
        }
        
        [DataMemberAttribute()]
        public long StatusId {
            get {
                return this.StatusIdField;
            }
            set {
                this.StatusIdField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string StatusName {
            get {
                return this.StatusNameField;
            }
            set {
                this.StatusNameField = value;
            }
        }
    }
}
