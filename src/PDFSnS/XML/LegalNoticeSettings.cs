/*
 * Holds a legal notice text, a signing policy number and a Show flag for XML storage; Show is an
 * attribute, the other two are child elements.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class LegalNoticeSettings
    {
        private string legalNoticeField;
        /// <summary>
        /// SigningPolicy is a decimal element written through XmlConvert, so it always uses '.' as
        /// decimal point; a null LegalNotice is left out of the output, and a missing Show
        /// attribute reads as false.
        /// </summary>
        private decimal signingPolicyField;
        private bool showField;

        public string LegalNotice
        {
            get
            {
                return this.legalNoticeField;
            }
            set
            {
                this.legalNoticeField = value;
            }
        }

        public decimal SigningPolicy
        {
            get
            {
                return this.signingPolicyField;
            }
            set
            {
                this.signingPolicyField = value;
            }
        }

        [XmlAttribute]
        public bool Show
        {
            get
            {
                return this.showField;
            }
            set
            {
                this.showField = value;
            }
        }
    }
}
