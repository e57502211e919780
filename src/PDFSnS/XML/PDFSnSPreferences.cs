/*
 * The root object of the preferences document. It ties the connection, signing, sealing, file and
 * miscellaneous settings together as child elements. Each section is only a reference: one that is
 * absent from the XML loads as null, and a null section is left out when saving. Callers must not
 * assume every section is present.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlRoot with an empty namespace makes PDFSnSPreferences, with no namespace, the document's
    /// top element.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PDFSnSPreferences
    {
        private ConnectionSettings connectionSettingsField;
        private SigningSettings signingSettingsField;
        private SealingSettings sealingSettingsField;
        private FileSettings fileSettingsField;
        private MiscSettings miscSettingsField;

        /// <summary>
        /// Connection settings are nested whole, so their Proxy and Authentication children appear
        /// under this element.
        /// </summary>
        public ConnectionSettings ConnectionSettings
        {
            get
            {
                return this.connectionSettingsField;
            }
            set
            {
                this.connectionSettingsField = value;
            }
        }

        public SigningSettings SigningSettings
        {
            get
            {
                return this.signingSettingsField;
            }
            set
            {
                this.signingSettingsField = value;
            }
        }

        public SealingSettings SealingSettings
        {
            get
            {
                return this.sealingSettingsField;
            }
            set
            {
                this.sealingSettingsField = value;
            }
        }

        public FileSettings FileSettings
        {
            get
            {
                return this.fileSettingsField;
            }
            set
            {
                this.fileSettingsField = value;
            }
        }

        public MiscSettings MiscSettings
        {
            get
            {
                return this.miscSettingsField;
            }
            set
            {
                this.miscSettingsField = value;
            }
        }
    }
}
