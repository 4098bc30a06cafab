using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_0_1
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.io-link.com/IODD/2009/11")]
    public enum CharacterEncodingT
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UTF-8")]
        UTF8,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-ASCII")]
        USASCII,
    }
}
