using System;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public class SupportedAccessLocksT {
        private bool parameterField;

        private bool dataStorageField;

        private bool localParameterizationField;

        private bool localUserInterfaceField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool parameter {
            get {
                return this.parameterField;
            }
            set {
                this.parameterField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool dataStorage {
            get {
                return this.dataStorageField;
            }
            set {
                this.dataStorageField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool localParameterization {
            get {
                return this.localParameterizationField;
            }
            set {
                this.localParameterizationField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool localUserInterface {
            get {
                return this.localUserInterfaceField;
            }
            set {
                this.localUserInterfaceField = value;
            }
        }
    }
}
