/*
 * Positions a watermark through four parts: a scale format, a horizontal and a vertical distance,
 * and a size, each stored as a child element named after its property. The class only holds the
 * four references; all start null, and nothing here combines them into a position.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class WatermarkPosition
    {
        private PositionScaleFormat scaleFormat;

        private WatermarkVerticalDistance verticalDistance;

        /// <summary>
        /// The element name is taken from the property spelling HorizonatalDistance, so any rename
        /// changes the name written, and files stored under the old name would no longer fill this
        /// field.
        /// </summary>
        private WatermarkHorizontalDistance horizonatalDistance;

        private Size size;

        public PositionScaleFormat ScaleFormat
        {
            get
            {
                return this.scaleFormat;
            }
            set
            {
                this.scaleFormat = value;
            }
        }

        public WatermarkHorizontalDistance HorizonatalDistance
        {
            get
            {
                return this.horizonatalDistance;
            }
            set
            {
                this.horizonatalDistance = value;
            }
        }

        public WatermarkVerticalDistance VerticalDistance
        {
            get
            {
                return this.verticalDistance;
            }
            set
            {
                this.verticalDistance = value;
            }
        }

        public Size Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }
    }
}
