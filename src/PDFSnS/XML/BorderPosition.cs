/*
 * Holds one rectangle as X, Y, Width and Height decimals in a form XmlSerializer can read and
 * write. Each value is an attribute of the BorderPosition element rather than a child element, and
 * an attribute missing on load leaves its value at 0.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class BorderPosition
    {
        /// <summary>
        /// Decimal values are written and parsed through XmlConvert, so the stored text always uses
        /// '.' as the decimal point, whatever the machine's culture, and files move between locales
        /// without change.
        /// </summary>
        private decimal yField;
        private decimal xField;
        private decimal widthField;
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
