using System;
using System.Xml.Serialization;
using IoLinkV110 = Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.Iodd.Loader.V1_1_0
{
    /// <summary>
    /// A variable of the IO-Link standard definitions file: an IODD variable with the same
    /// elements and attributes.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IODDStandardVariableT : IoLinkV110.VariableT
    {
    }

    /// <summary>
    /// One text of the primary language in the standard unit definitions file.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://www.io-link.com/IODD/2010/10")]
    public class IODDStandardUnitDefinitionsExternalTextCollectionPrimaryLanguageText
    {
        /// <remarks/>
        [XmlAttribute]
        public string id { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string value { get; set; }
    }
}
