using System;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public class UIntegerT : NumberT
    {
        
        private AbstractValueT[] itemsField;

        private ushort bitLengthField;

        [System.Xml.Serialization.XmlElementAttribute("SingleValue", typeof(UIntegerValueT))]
        [System.Xml.Serialization.XmlElementAttribute("ValueRange", typeof(UIntegerValueRangeT))]
        public AbstractValueT[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort bitLength
        {
            get
            {
                return this.bitLengthField;
            }
            set
            {
                this.bitLengthField = value;
            }
        }
    }
}
