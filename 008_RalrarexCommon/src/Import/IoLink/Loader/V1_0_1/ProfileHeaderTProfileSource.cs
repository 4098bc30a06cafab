using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_0_1
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.io-link.com/IODD/2009/11")]
    public enum ProfileHeaderTProfileSource
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IO-Link Consortium")]
        IOLinkConsortium,
    }
}
