using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using IoLinkV110 = Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.Iodd.Loader.V1_1_0
{
    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
    [XmlRoot("ExternalTextDocument", Namespace = "http://www.io-link.com/IODD/2010/10", IsNullable = false)]
    public class ExternalTextDocumentT
    {
        private IoLinkV110.DocumentInfoT documentInfoField;

        private IoLinkV110.LanguageT languageField;

        private IoLinkV110.StampT stampField;

        public IoLinkV110.DocumentInfoT DocumentInfo
        {
            get
            {
                return this.documentInfoField;
            }
            set
            {
                this.documentInfoField = value;
            }
        }

        public IoLinkV110.LanguageT Language
        {
            get
            {
                return this.languageField;
            }
            set
            {
                this.languageField = value;
            }
        }


        public IoLinkV110.StampT Stamp
        {
            get
            {
                return this.stampField;
            }
            set
            {
                this.stampField = value;
            }
        }
    }
}
