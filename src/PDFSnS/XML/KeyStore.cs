/*
 * Stores where signing keys come from: Type, an enum attribute, sits beside ModuleDetails and
 * PFXDetails child elements. Because the class is named Keystore, not KeyStore, the XML root
 * element is named Keystore.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Keystore
    {
        private ModuleDetails moduleDetailsField;
        private PFXDetails pFXDetailsField;
        /// <summary>
        /// Nothing here ties Type to which details object is filled; both, one or neither may be
        /// set, and each null one is simply not written.
        /// </summary>
        private KeystoreType typeField;

        public ModuleDetails ModuleDetails
        {
            get
            {
                return this.moduleDetailsField;
            }
            set
            {
                this.moduleDetailsField = value;
            }
        }
        
        public PFXDetails PFXDetails
        {
            get
            {
                return this.pFXDetailsField;
            }
            set
            {
                this.pFXDetailsField = value;
            }
        }
        
        [XmlAttribute]
        public KeystoreType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
    }
}
