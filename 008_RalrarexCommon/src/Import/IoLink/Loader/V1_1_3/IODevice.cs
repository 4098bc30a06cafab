/*
 * Classes that XmlSerializer fills from a device description, starting at the IODevice root
 * element. From the root, ProfileBody leads to the device variants and to DeviceFunction, which
 * holds the data type, variable, process data, event and user interface parts. CommNetworkProfile
 * leads through TransportLayers to the physical layer's bitrate and connections.
 * ExternalTextCollection holds a primary language and further languages, each a list of Text id
 * and value pairs, and every TextRefT.textId in the other classes names one of these ids. Some
 * connection classes set their schema type name in XmlType because names such as M12-4ConnectionT
 * are not valid C# identifiers. LanguageT.lang binds to the standard XML namespace so that
 * xml:lang is read.
 */
using System;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    // Classes of the IODD 1.1 schema (namespace http://www.io-link.com/IODD/2010/10) for the
    // document frame: header, identity, device function, network profile, texts and stamp.
    // Elements and attributes the program does not read are left out; the serializer skips them.

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    [XmlRoot("IODevice", Namespace = IODevice.XmlNamespace, IsNullable = false)]
    public class IODevice
    {
        /// <summary>
        /// Every XmlType and XmlRoot in this loader namespace uses this constant, and it must be a
        /// const to appear in attribute arguments. XmlSerializer matches elements by namespace as
        /// well as by name, so a document whose root is in any other namespace does not bind to
        /// IODevice. IODDStandardDefinitions and IODDStandardVariableT repeat the same URI as a
        /// literal while sharing types from here, such as DatatypeCollectionT and EventCollectionT.
        /// Changing the value here without changing them would leave the standard definitions file
        /// and the device file in different namespaces.
        /// </summary>
        public const string XmlNamespace = "http://www.io-link.com/IODD/2010/10";

        /// <remarks/>
        public ProfileBodyT ProfileBody { get; set; }

        /// <remarks/>
        public IOLinkCommNetworkProfileT CommNetworkProfile { get; set; }

        /// <remarks/>
        public ExternalTextCollectionT ExternalTextCollection { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class DocumentInfoT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProfileBodyT
    {
        /// <remarks/>
        public DeviceIdentityT DeviceIdentity { get; set; }

        /// <remarks/>
        public DeviceFunctionT DeviceFunction { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class DeviceIdentityT
    {
        /// <remarks/>
        public DeviceVariantCollectionT DeviceVariantCollection { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class DeviceVariantCollectionT : CollectionT
    {
        /// <remarks/>
        [XmlElement("DeviceVariant")]
        public DeviceVariantT[] DeviceVariant { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class DeviceVariantT
    {
        /// <remarks/>
        public TextRefT Name { get; set; }

        /// <remarks/>
        public TextRefT Description { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string productId { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string deviceSymbol { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string deviceIcon { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class DeviceFunctionT
    {
        /// <remarks/>
        public DatatypeCollectionT DatatypeCollection { get; set; }

        /// <remarks/>
        public VariableCollectionT VariableCollection { get; set; }

        /// <remarks/>
        public ProcessDataCollectionT ProcessDataCollection { get; set; }

        /// <remarks/>
        public EventCollectionT EventCollection { get; set; }

        /// <remarks/>
        public UserInterfaceT UserInterface { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class IOLinkCommNetworkProfileT
    {
        /// <remarks/>
        public TransportLayersT TransportLayers { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class TransportLayersT
    {
        /// <remarks/>
        public PhysicalLayerT PhysicalLayer { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class PhysicalLayerT
    {
        /// <remarks/>
        [XmlElement("Connection")]
        public ConnectionT[] Connection { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public IOLinkPhysicalLayerTBitrate bitrate { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class M5ConnectionT : ConnectionT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class M8ConnectionT : ConnectionT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType("M12-4ConnectionT", Namespace = IODevice.XmlNamespace)]
    public class M124ConnectionT : ConnectionT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType("M12-5ConnectionT", Namespace = IODevice.XmlNamespace)]
    public class M125ConnectionT : ConnectionT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class CableConnectionT : ConnectionT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class OtherConnectionT : ConnectionT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProductRefT
    {
        /// <remarks/>
        [XmlAttribute]
        public string productId { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class Wire1T : WireT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class Wire3T : WireT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class Wire4T : WireT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class WireAnyT : WireT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ExternalTextCollectionT : CollectionT
    {
        /// <remarks/>
        public LanguageT PrimaryLanguage { get; set; }

        /// <remarks/>
        [XmlElement("Language")]
        public LanguageT[] Language { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class LanguageT
    {
        /// <remarks/>
        [XmlElement("Text")]
        public TextDefinitionT[] Text { get; set; }

        /// <remarks/>
        [XmlAttribute("lang", Namespace = "http://www.w3.org/XML/1998/namespace")]
        public string lang { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class TextDefinitionT
    {
        /// <remarks/>
        [XmlAttribute]
        public string id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string value { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class TextRefT
    {
        /// <remarks/>
        [XmlAttribute]
        public string textId { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class StampT
    {
    }
}
