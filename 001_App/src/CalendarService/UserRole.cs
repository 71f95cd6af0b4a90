using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalendarService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "UserRole", Namespace = "http://schemas.datacontract.org/2004/07/CalendarService")]
    public class UserRole : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private string DisplayName_ENField;
        private string DisplayName_ESField;
        private string DisplayName_FRField;
        private bool IsDefaultField;
        private long LevelField;
        private string RoleNameField;
        private long UserRoleIdField;

        public ExtensionDataObject ExtensionData
        {
            get { return this.extensionDataField; }
            set { this.extensionDataField = value; }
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
        public bool IsDefault
        {
            get { return this.IsDefaultField; }
            set { this.IsDefaultField = value; }
        }

        [DataMember]
        public long Level
        {
            get { return this.LevelField; }
            set { this.LevelField = value; }
        }

        [DataMember]
        public string RoleName
        {
            get { return this.RoleNameField; }
            set { this.RoleNameField = value; }
        }

        [DataMember]
        public long UserRoleId
        {
            get { return this.UserRoleIdField; }
            set { this.UserRoleIdField = value; }
        }
    }
}
