using System;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public class UserInterfaceT {
        
        private ProcessDataRefT[] processDataRefCollectionField;

        private MenuCollectionT menuCollectionField;

        private MenuSetT observerRoleMenuSetField;

        private MenuSetT maintenanceRoleMenuSetField;

        private MenuSetT specialistRoleMenuSetField;

        [System.Xml.Serialization.XmlArrayItemAttribute("ProcessDataRef", IsNullable=false)]
        public ProcessDataRefT[] ProcessDataRefCollection {
            get {
                return this.processDataRefCollectionField;
            }
            set {
                this.processDataRefCollectionField = value;
            }
        }

        public MenuCollectionT MenuCollection {
            get {
                return this.menuCollectionField;
            }
            set {
                this.menuCollectionField = value;
            }
        }

        public MenuSetT ObserverRoleMenuSet {
            get {
                return this.observerRoleMenuSetField;
            }
            set {
                this.observerRoleMenuSetField = value;
            }
        }

        public MenuSetT MaintenanceRoleMenuSet {
            get {
                return this.maintenanceRoleMenuSetField;
            }
            set {
                this.maintenanceRoleMenuSetField = value;
            }
        }

        public MenuSetT SpecialistRoleMenuSet {
            get {
                return this.specialistRoleMenuSetField;
            }
            set {
                this.specialistRoleMenuSetField = value;
            }
        }
    }
}
