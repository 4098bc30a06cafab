namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum WireFunctionT
    {
        
        /// <remarks/>
        NC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("L+")]
        L,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("L-")]
        L1,
        
        /// <remarks/>
        P24,
        
        /// <remarks/>
        N24,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("C/Q")]
        CQ,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum WireColorT
    {
        
        /// <remarks/>
        BK,
        
        /// <remarks/>
        BN,
        
        /// <remarks/>
        RD,
        
        /// <remarks/>
        OG,
        
        /// <remarks/>
        YE,
        
        /// <remarks/>
        GN,
        
        /// <remarks/>
        BU,
        
        /// <remarks/>
        VT,
        
        /// <remarks/>
        GY,
        
        /// <remarks/>
        WH,
        
        /// <remarks/>
        PK,
        
        /// <remarks/>
        GD,
        
        /// <remarks/>
        TQ,
        
        /// <remarks/>
        SR,
    }
}
