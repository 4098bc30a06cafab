using System;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WireAnyT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Wire4T))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Wire3T))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Wire1T))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public class WireT {
        
        private TextRefT nameField;
        
        private WireColorT colorField;
        
        private bool colorFieldSpecified;
        
        private WireFunctionT functionField;
        
        private bool functionFieldSpecified;

        public TextRefT Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WireColorT color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool colorSpecified {
            get {
                return this.colorFieldSpecified;
            }
            set {
                this.colorFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WireFunctionT function {
            get {
                return this.functionField;
            }
            set {
                this.functionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool functionSpecified {
            get {
                return this.functionFieldSpecified;
            }
            set {
                this.functionFieldSpecified = value;
            }
        }
    }
}
