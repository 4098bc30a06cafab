namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum IOLinkPhysicalLayerTBitrate
    {
        
        /// <remarks/>
        COM1,
        
        /// <remarks/>
        COM2,
        
        /// <remarks/>
        COM3,
    }
}
