/*
 * Holds a module path and a description as two string child elements. The class carries no
 * serializer attributes, so XmlSerializer uses its public read/write properties by name, and a
 * null string writes no element.
 */
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    public class ModuleDetails
    {

        private string modulePathField;

        private string descriptionField;

        public string ModulePath
        {
            get
            {
                return this.modulePathField;
            }
            set
            {
                this.modulePathField = value;
            }
        }

        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    }
}
