/*
 * Classes that XmlSerializer fills from the data type elements of an IODD device description.
 * DatatypeT is the abstract base that carries the id, and its XmlInclude list registers the
 * concrete subclasses, so the serializer can turn an xsi:type on a Datatype element into the
 * matching class. IntegerT and Float32T gather their SingleValue and ValueRange children into one
 * Items array, typed by element name and kept in document order. RecordItemT.Item holds either a
 * DatatypeRefT, which points to another type by datatypeId, or an inline SimpleDatatypeT.
 * accessRightRestrictionSpecified is true only when the attribute was present; otherwise
 * accessRightRestriction holds its default value.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    // Data types of the IODD 1.1 schema. A Datatype or SimpleDatatype element names its class by
    // xsi:type, so each class keeps the schema's type name.

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class DatatypeCollectionT : CollectionT
    {
        /// <remarks/>
        [XmlElement("Datatype")]
        public DatatypeT[] Datatype { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class DatatypeRefT
    {
        /// <remarks/>
        [XmlAttribute]
        public string datatypeId { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    [XmlInclude(typeof(SimpleDatatypeT))]
    [XmlInclude(typeof(BooleanT))]
    [XmlInclude(typeof(NumberT))]
    [XmlInclude(typeof(UIntegerT))]
    [XmlInclude(typeof(IntegerT))]
    [XmlInclude(typeof(Float32T))]
    [XmlInclude(typeof(StringT))]
    [XmlInclude(typeof(OctetStringT))]
    [XmlInclude(typeof(TimeT))]
    [XmlInclude(typeof(TimeSpanT))]
    [XmlInclude(typeof(ComplexDatatypeT))]
    [XmlInclude(typeof(ArrayT))]
    [XmlInclude(typeof(RecordT))]
    [XmlInclude(typeof(ProcessDataInUnionT))]
    [XmlInclude(typeof(ProcessDataOutUnionT))]
    public abstract class DatatypeT
    {
        /// <remarks/>
        [XmlAttribute]
        public string id { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public abstract class SimpleDatatypeT : DatatypeT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class BooleanT : SimpleDatatypeT
    {
        /// <remarks/>
        [XmlElement("SingleValue")]
        public BooleanValueT[] SingleValue { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public abstract class NumberT : SimpleDatatypeT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class IntegerT : NumberT
    {
        /// <remarks/>
        [XmlElement("SingleValue", typeof(IntegerValueT))]
        [XmlElement("ValueRange", typeof(IntegerValueRangeT))]
        public AbstractValueT[] Items { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public ushort bitLength { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class Float32T : NumberT
    {
        /// <remarks/>
        [XmlElement("SingleValue", typeof(Float32ValueT))]
        [XmlElement("ValueRange", typeof(Float32ValueRangeT))]
        public AbstractValueT[] Items { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class StringT : SimpleDatatypeT
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor and calls it before it reads any
        /// attribute, so a value set here is the one kept when the XML gives no attribute, and an
        /// attribute that is present overwrites it.
        /// </summary>
        public StringT()
        {
            // DefaultValue only tells XmlSerializer to leave the attribute out when writing a
            // value equal to UTF8; it does not assign that value when reading. Without this
            // assignment, a String datatype with no encoding attribute would hold
            // default(CharacterEncodingT), the enum's zero value, which need not be UTF8. With it,
            // reading a missing attribute and writing back an omitted one agree: a type that has
            // UTF8 is written without the attribute and read back as UTF8.
            // ComplexDatatypeT.subindexAccessSupported follows the same pattern through its
            // property initializer.
            encoding = CharacterEncodingT.UTF8;
        }

        /// <remarks/>
        [XmlAttribute]
        public byte fixedLength { get; set; }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(CharacterEncodingT.UTF8)]
        public CharacterEncodingT encoding { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class OctetStringT : SimpleDatatypeT
    {
        /// <remarks/>
        [XmlAttribute]
        public byte fixedLength { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class TimeT : SimpleDatatypeT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class TimeSpanT : SimpleDatatypeT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public abstract class ComplexDatatypeT : DatatypeT
    {
        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(true)]
        public bool subindexAccessSupported { get; set; } = true;
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class RecordT : ComplexDatatypeT
    {
        /// <remarks/>
        [XmlElement("RecordItem")]
        public RecordItemT[] RecordItem { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public ushort bitLength { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class RecordItemT
    {
        /// <remarks/>
        [XmlElement("DatatypeRef", typeof(DatatypeRefT))]
        [XmlElement("SimpleDatatype", typeof(SimpleDatatypeT))]
        public object Item { get; set; }

        /// <remarks/>
        public TextRefT Name { get; set; }

        /// <remarks/>
        public TextRefT Description { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public byte subindex { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public ushort bitOffset { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public AccessRightsT accessRightRestriction { get; set; }

        /// <remarks/>
        [XmlIgnore]
        public bool accessRightRestrictionSpecified { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProcessDataInUnionT : DatatypeT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class ProcessDataOutUnionT : DatatypeT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public abstract class SingleValueT : AbstractValueT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class UIntegerValueT : SingleValueT
    {
        /// <remarks/>
        [XmlAttribute]
        public ulong value { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class IntegerValueT : SingleValueT
    {
        /// <remarks/>
        [XmlAttribute]
        public long value { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class Float32ValueT : SingleValueT
    {
        /// <remarks/>
        [XmlAttribute]
        public float value { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class BooleanValueT : SingleValueT
    {
        /// <remarks/>
        [XmlAttribute]
        public bool value { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public abstract class ValueRangeT : AbstractValueT
    {
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class UIntegerValueRangeT : ValueRangeT
    {
        /// <remarks/>
        [XmlAttribute]
        public ulong lowerValue { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public ulong upperValue { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class IntegerValueRangeT : ValueRangeT
    {
        /// <remarks/>
        [XmlAttribute]
        public long lowerValue { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public long upperValue { get; set; }
    }

    /// <remarks/>
    [Serializable]
    [XmlType(Namespace = IODevice.XmlNamespace)]
    public class Float32ValueRangeT : ValueRangeT
    {
        /// <remarks/>
        [XmlAttribute]
        public float lowerValue { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public float upperValue { get; set; }
    }
}
