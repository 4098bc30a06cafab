using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ralrarex.Common.Import.IoLink.Loader.V1_1_3
{
    /// <remarks/>
    [Serializable]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlInclude(typeof(ValueRangeT))]
    [XmlInclude(typeof(Float32ValueRangeT))]
    [XmlInclude(typeof(UIntegerValueRangeT))]
    [XmlInclude(typeof(IntegerValueRangeT))]
    [XmlInclude(typeof(SingleValueT))]
    [XmlInclude(typeof(Float32ValueT))]
    [XmlInclude(typeof(UIntegerValueT))]
    [XmlInclude(typeof(IntegerValueT))]
    [XmlInclude(typeof(BooleanValueT))]
    public abstract class AbstractValueT
    {
        private TextRefT nameField;

        /// <remarks/>
        public TextRefT Name
        {
            get => nameField;
            set => nameField = value;
        }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlInclude(typeof(VariableT))]
    public class AbstractVariableT : DataItemT
    {
        private RecordItemInfoT[] recordItemInfoField;
        private TextRefT nameField;
        private TextRefT descriptionField;
        private AccessRightsT accessRightsField;
        private bool dynamicField;
        private bool modifiesOtherVariablesField;
        private bool excludedFromDataStorageField;

        public AbstractVariableT()
        {
            dynamicField = false;
            modifiesOtherVariablesField = false;
            excludedFromDataStorageField = false;
        }

        /// <remarks/>
        [XmlElement("RecordItemInfo")]
        public RecordItemInfoT[] RecordItemInfo
        {
            get => recordItemInfoField;
            set => recordItemInfoField = value;
        }

        /// <remarks/>
        public TextRefT Name
        {
            get => nameField;
            set => nameField = value;
        }

        /// <remarks/>
        public TextRefT Description
        {
            get => descriptionField;
            set => descriptionField = value;
        }

        /// <remarks/>
        [XmlAttribute]
        public AccessRightsT accessRights
        {
            get => accessRightsField;
            set => accessRightsField = value;
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool dynamic
        {
            get => dynamicField;
            set => dynamicField = value;
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool modifiesOtherVariables
        {
            get => modifiesOtherVariablesField;
            set => modifiesOtherVariablesField = value;
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(false)]
        public bool excludedFromDataStorage
        {
            get => excludedFromDataStorageField;
            set => excludedFromDataStorageField = value;
        }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class ArrayT : ComplexDatatypeT
    {
        private object itemField;
        private byte countField;

        /// <remarks/>
        [XmlElement("DatatypeRef", typeof(DatatypeRefT))]
        [XmlElement("SimpleDatatype", typeof(SimpleDatatypeT))]
        public object Item
        {
            get => itemField;
            set => itemField = value;
        }

        /// <remarks/>
        [XmlAttribute]
        public byte count
        {
            get => countField;
            set => countField = value;
        }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlInclude(typeof(ProcessDataCollectionT))]
    [XmlInclude(typeof(DeviceVariantCollectionT))]
    [XmlInclude(typeof(MenuCollectionT))]
    [XmlInclude(typeof(ErrorTypeCollectionT))]
    [XmlInclude(typeof(EventCollectionT))]
    [XmlInclude(typeof(VariableCollectionT))]
    [XmlInclude(typeof(DatatypeCollectionT))]
    [XmlInclude(typeof(ExternalTextCollectionT))]
    public class CollectionT
    {
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class ConditionT
    {
        private string variableIdField;

        private byte subindexField;

        private bool subindexFieldSpecified;

        private byte valueField;

        /// <remarks/>
        [XmlAttribute]
        public string variableId
        {
            get => variableIdField;
            set => variableIdField = value;
        }

        /// <remarks/>
        [XmlAttribute]
        public byte subindex
        {
            get => subindexField;
            set => subindexField = value;
        }

        /// <remarks/>
        [XmlIgnore]
        public bool subindexSpecified
        {
            get => subindexFieldSpecified;
            set => subindexFieldSpecified = value;
        }

        /// <remarks/>
        [XmlAttribute]
        public byte value
        {
            get => valueField;
            set => valueField = value;
        }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlInclude(typeof(CableConnectionT))]
    [XmlInclude(typeof(OtherConnectionT))]
    [XmlInclude(typeof(M125ConnectionT))]
    [XmlInclude(typeof(M124ConnectionT))]
    [XmlInclude(typeof(M8ConnectionT))]
    [XmlInclude(typeof(M5ConnectionT))]
    public abstract class ConnectionT
    {
        private ProductRefT[] productRefField;
        private TextRefT descriptionField;
        private WireT wire1Field;
        private WireT wire2Field;
        private WireT wire3Field;
        private WireT wire4Field;
        private WireT wire5Field;
        private WireT wire6Field;
        private WireT wire7Field;
        private WireT wire8Field;
        private WireT wire9Field;
        private string connectionSymbolField;

        /// <remarks/>
        [XmlElement("ProductRef")]
        public ProductRefT[] ProductRef
        {
            get => productRefField;
            set => productRefField = value;
        }

        /// <remarks/>
        public TextRefT Description
        {
            get => descriptionField;
            set => descriptionField = value;
        }

        /// <remarks/>
        public WireT Wire1
        {
            get => wire1Field;
            set => wire1Field = value;
        }

        /// <remarks/>
        public WireT Wire2
        {
            get => wire2Field;
            set => wire2Field = value;
        }

        /// <remarks/>
        public WireT Wire3
        {
            get => wire3Field;
            set => wire3Field = value;
        }

        /// <remarks/>
        public WireT Wire4
        {
            get => wire4Field;
            set => wire4Field = value;
        }

        /// <remarks/>
        public WireT Wire5
        {
            get => wire5Field;
            set => wire5Field = value;
        }

        /// <remarks/>
        public WireT Wire6
        {
            get => wire6Field;
            set => wire6Field = value;
        }

        /// <remarks/>
        public WireT Wire7
        {
            get => wire7Field;
            set => wire7Field = value;
        }

        /// <remarks/>
        public WireT Wire8
        {
            get => wire8Field;
            set => wire8Field = value;
        }

        /// <remarks/>
        public WireT Wire9
        {
            get => wire9Field;
            set => wire9Field = value;
        }

        /// <remarks/>
        [XmlAttribute]
        public string connectionSymbol
        {
            get => connectionSymbolField;
            set => connectionSymbolField = value;
        }
    }

    /// <remarks/>
    [Serializable]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlInclude(typeof(ProcessDataItemT))]
    [XmlInclude(typeof(AbstractVariableT))]
    [XmlInclude(typeof(VariableT))]
    public class DataItemT : ObjectT
    {
        private object itemField;

        /// <remarks/>
        [XmlElement("Datatype", typeof(DatatypeT))]
        [XmlElement("DatatypeRef", typeof(DatatypeRefT))]
        public object Item
        {
            get => itemField;
            set => itemField = value;
        }
    }
}
