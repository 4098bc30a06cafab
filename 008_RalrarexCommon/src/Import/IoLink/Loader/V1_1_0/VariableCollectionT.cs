using System;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public class VariableCollectionT : CollectionT {
        
        private StdVariableRefT[] stdVariableRefField;
        
        private AbstractVariableT directParameterOverlayField;
        
        private VariableCollectionTVariable[] variableField;

        [System.Xml.Serialization.XmlElementAttribute("StdVariableRef")]
        public StdVariableRefT[] StdVariableRef {
            get {
                return this.stdVariableRefField;
            }
            set {
                this.stdVariableRefField = value;
            }
        }

        public AbstractVariableT DirectParameterOverlay {
            get {
                return this.directParameterOverlayField;
            }
            set {
                this.directParameterOverlayField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Variable")]
        public VariableCollectionTVariable[] Variable {
            get {
                return this.variableField;
            }
            set {
                this.variableField = value;
            }
        }
    }
}
