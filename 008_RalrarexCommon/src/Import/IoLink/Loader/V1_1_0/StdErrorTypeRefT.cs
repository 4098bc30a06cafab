using System;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public class StdErrorTypeRefT {
        
        private byte codeField;

        private bool codeFieldSpecified;

        private byte additionalCodeField;

        public StdErrorTypeRefT() {
            codeField = 128;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codeSpecified {
            get {
                return this.codeFieldSpecified;
            }
            set {
                this.codeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte additionalCode {
            get {
                return this.additionalCodeField;
            }
            set {
                this.additionalCodeField = value;
            }
        }
    }
}
