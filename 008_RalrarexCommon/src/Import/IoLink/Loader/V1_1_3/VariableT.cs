using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    // Variables, process data and events of the IODD 1.1 schema.

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    [XmlInclude(typeof(DataItemT))]
    public class ObjectT
    {
        /// <remarks/>
        [XmlAttribute]
        public string id { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class VariableT : AbstractVariableT
    {
        /// <remarks/>
        [XmlAttribute]
        public ushort index { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string defaultValue { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = IODevice.XmlNamespace)]
    public class VariableCollectionTVariable : VariableT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class RecordItemInfoT
    {
        /// <remarks/>
        [XmlAttribute]
        public byte subindex { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string defaultValue { get; set; }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool modifiesOtherVariables { get; set; }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool excludedFromDataStorage { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class StdVariableRefT
    {
        /// <remarks/>
        [XmlElement("SingleValue")]
        public StdDataItemRefTSingleValue[] SingleValue { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string defaultValue { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = IODevice.XmlNamespace)]
    public class StdDataItemRefTSingleValue
    {
        /// <remarks/>
        public TextRefT Name { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string value { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProcessDataCollectionT : CollectionT
    {
        /// <remarks/>
        [XmlElement("ProcessData")]
        public ProcessDataT[] ProcessData { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProcessDataT
    {
        /// <remarks/>
        public ConditionT Condition { get; set; }

        /// <remarks/>
        public ProcessDataItemT ProcessDataIn { get; set; }

        /// <remarks/>
        public ProcessDataItemT ProcessDataOut { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string id { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProcessDataItemT : DataItemT
    {
        /// <remarks/>
        public TextRefT Name { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public ushort bitLength { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    [XmlInclude(typeof(UIDataItemRefT))]
    public class ProcessDataInfoT
    {
        /// <remarks/>
        [XmlAttribute]
        public decimal gradient { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool gradientSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public decimal offset { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool offsetSpecified { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string displayFormat { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class EventCollectionT : CollectionT
    {
        /// <remarks/>
        [XmlElement("Event")]
        public EventDescT[] Event { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class EventDescT
    {
        /// <remarks/>
        public TextRefT Name { get; set; }

        /// <remarks/>
        public TextRefT Description { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public ushort code { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public EventDescTType type { get; set; }
    }
}
