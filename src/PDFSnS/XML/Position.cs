/*
 * Stores a rectangle as X, Y, Width and Height decimal attributes for XmlSerializer, with the same
 * shape as BorderPosition but as a separate type, so its root element is named Position and the
 * two cannot be swapped in code.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Position
    {
        private decimal yField;
        private decimal xField;
        private decimal widthField;
        /// <summary>
        /// Nothing makes Width or Height positive or relates them to X or Y; a missing attribute on
        /// load reads as 0, and the text uses '.' as decimal point through XmlConvert.
        /// </summary>
        private decimal heightField;

        [XmlAttribute]
        public decimal Y
        {
            get
            {
                return this.yField;
            }
            set
            {
                this.yField = value;
            }
        }
        
        [XmlAttribute]
        public decimal X
        {
            get
            {
                return this.xField;
            }
            set
            {
                this.xField = value;
            }
        }
        
        [XmlAttribute]
        public decimal Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
        
        [XmlAttribute]
        public decimal Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }
    }
}
