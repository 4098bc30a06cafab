namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum IOLinkCommNetworkProfileTCompatibleWith
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("V1.0")]
        V10,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileIdentification
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IO Device Profile")]
        IODeviceProfile,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileRevision
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1.1")]
        Item11,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileSource
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IO-Link Consortium")]
        IOLinkConsortium,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileName
    {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Device Profile for IO Devices")]
        DeviceProfileforIODevices,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileClassID
    {
        
        /// <remarks/>
        Device,
    }
}
