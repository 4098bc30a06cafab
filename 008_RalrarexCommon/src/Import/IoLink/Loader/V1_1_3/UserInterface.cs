using System;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    // Menus, menu sets and error types of the IODD 1.1 schema.

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class MenuCollectionT : CollectionT
    {
        /// <remarks/>
        [XmlElement("Menu")]
        public MenuT[] Menu { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class MenuT
    {
        /// <remarks/>
        public TextRefT Name { get; set; }

        /// <remarks/>
        [XmlElement("VariableRef", typeof(UIVariableRefT))]
        [XmlElement("RecordItemRef", typeof(UIRecordItemRefT))]
        [XmlElement("MenuRef", typeof(UIMenuRefT))]
        public object[] Items { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string id { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class MenuSetT
    {
        /// <remarks/>
        public UIMenuRefSimpleT IdentificationMenu { get; set; }

        /// <remarks/>
        public UIMenuRefSimpleT ParameterMenu { get; set; }

        /// <remarks/>
        public UIMenuRefSimpleT ObservationMenu { get; set; }

        /// <remarks/>
        public UIMenuRefSimpleT DiagnosisMenu { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    [XmlInclude(typeof(UIMenuRefT))]
    public class UIMenuRefSimpleT
    {
        /// <remarks/>
        [XmlAttribute]
        public string menuId { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class UIMenuRefT : UIMenuRefSimpleT
    {
        /// <remarks/>
        public ConditionT Condition { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class UIVariableRefT : UIDataItemRefT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class UIRecordItemRefT : UIDataItemRefT
    {
        /// <remarks/>
        [XmlAttribute]
        public byte subindex { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ButtonT
    {
        /// <remarks/>
        public TextRefT Description { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string buttonValue { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProcessDataRefT : ProcessDataInfoT
    {
        /// <remarks/>
        [XmlElement("ProcessDataRecordItemInfo")]
        public ProcessDataRecordItemInfoT[] ProcessDataRecordItemInfo { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string processDataId { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProcessDataRecordItemInfoT : ProcessDataInfoT
    {
        /// <remarks/>
        [XmlAttribute]
        public byte subindex { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ErrorTypeCollectionT : CollectionT
    {
    }
}
