using System;
using System.Xml.Serialization;
using IoLinkV110 = Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.Iodd.Loader.V1_1_0
{
    /// <summary>
    /// The IO-Link standard definitions file: standard data types, variables, events and their
    /// texts, in the IODD 1.1 namespace.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlRoot(Namespace = "http://www.io-link.com/IODD/2010/10", IsNullable = false)]
    public class IODDStandardDefinitions
    {
        /// <remarks/>
        public IoLinkV110.DatatypeCollectionT DatatypeCollection { get; set; }

        /// <remarks/>
        [XmlArrayItem("Variable", IsNullable = false)]
        public IODDStandardVariableT[] VariableCollection { get; set; }

        /// <remarks/>
        public IoLinkV110.EventCollectionT EventCollection { get; set; }

        /// <remarks/>
        public IoLinkV110.ExternalTextCollectionT ExternalTextCollection { get; set; }
    }
}
