/*
 * Describes a text font for XML storage: Name and Size are attributes, while Style and Colour are
 * child elements. Style uses System.Drawing.FontStyle directly, so a loaded value can be passed on
 * to a GDI+ font without conversion.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Xml.Serialization;
    using FontStyle = System.Drawing.FontStyle;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Font
    {
        private Colour colourField;
        /// <summary>
        /// Size is a float attribute; a file without it leaves the size at 0, and nothing here
        /// rejects zero or negative sizes.
        /// </summary>
        private float sizeField;
        private string nameField;
        /// <summary>
        /// FontStyle is a flags enum, so XmlSerializer writes a combined style such as Bold |
        /// Italic as the space-separated names "Bold Italic" and reads that form back.
        /// </summary>
        private FontStyle style;

        public FontStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
            }
        }

        public Colour Colour
        {
            get
            {
                return this.colourField;
            }
            set
            {
                this.colourField = value;
            }
        }

        [XmlAttribute]
        public float Size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }

        [XmlAttribute]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }
}
