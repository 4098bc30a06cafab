namespace Device.Lorsavo.IOLink.Iodd {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum AccessRightsT {
        
        /// <remarks/>
        ro,
        
        /// <remarks/>
        rw,
        
        /// <remarks/>
        wo,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum IOLinkCommNetworkProfileTCompatibleWith {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("V1.0")]
        V10,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum IOLinkPhysicalLayerTBitrate {
        
        /// <remarks/>
        COM1,
        
        /// <remarks/>
        COM2,
        
        /// <remarks/>
        COM3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum EventDescTType {
        
        /// <remarks/>
        Notification,
        
        /// <remarks/>
        Warning,
        
        /// <remarks/>
        Error,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileClassID {
        
        /// <remarks/>
        Device,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileIdentification {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IO Device Profile")]
        IODeviceProfile,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileSource {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IO-Link Consortium")]
        IOLinkConsortium,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileName {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Device Profile for IO Devices")]
        DeviceProfileforIODevices,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum ProfileHeaderTProfileRevision {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1.1")]
        Item11,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum WireColorT {
        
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum WireFunctionT {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        Text,
        
        /// <remarks/>
        TextRedefine,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.io-link.com/IODD/2010/10")]
    public enum CharacterEncodingT {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("UTF-8")]
        UTF8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-ASCII")]
        USASCII,
    }
}
