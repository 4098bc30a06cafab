using System;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIRecordItemRefT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UIVariableRefT))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public abstract class UIDataItemRefT : ProcessDataInfoT {
        private ButtonT buttonField;
        
        private string variableIdField;
        
        private AccessRightsT accessRightRestrictionField;
        
        private bool accessRightRestrictionFieldSpecified;

        public ButtonT Button {
            get {
                return this.buttonField;
            }
            set {
                this.buttonField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string variableId {
            get {
                return this.variableIdField;
            }
            set {
                this.variableIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AccessRightsT accessRightRestriction {
            get {
                return this.accessRightRestrictionField;
            }
            set {
                this.accessRightRestrictionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool accessRightRestrictionSpecified {
            get {
                return this.accessRightRestrictionFieldSpecified;
            }
            set {
                this.accessRightRestrictionFieldSpecified = value;
            }
        }
    }
}
