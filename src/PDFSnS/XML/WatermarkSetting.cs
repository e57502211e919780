/*
 * Describes a watermark for XmlSerializer. WatermarkSetting is the root and nests the appearance
 * (opacity and location), the page range to mark, two Position rectangles for the watermark and
 * its container, and the content, which holds text with a Font and an image name. The classes only
 * hold values: no range, page order or choice between text and image is enforced here. Missing
 * child elements deserialize as null, and missing int or bool attributes as 0 or false.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// Both bounds share the Position type but are separate child elements, so either one may be
    /// present or missing on its own.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class WatermarkSetting
    {
        private WatermarkAppearance appearanceField;
        private PageRange pageRangeField;
        private Position watermarkBoundsField;
        private Position watermarkContainerBoundsField;
        private WatermarkContent contentField;

        public WatermarkAppearance Appearance
        {
            get
            {
                return this.appearanceField;
            }
            set
            {
                this.appearanceField = value;
            }
        }

        public PageRange PageRange
        {
            get
            {
                return this.pageRangeField;
            }
            set
            {
                this.pageRangeField = value;
            }
        }

        public Position WatermarkBounds
        {
            get
            {
                return this.watermarkBoundsField;
            }
            set
            {
                this.watermarkBoundsField = value;
            }
        }

        public Position WatermarkContainerBounds
        {
            get
            {
                return this.watermarkContainerBoundsField;
            }
            set
            {
                this.watermarkContainerBoundsField = value;
            }
        }

        public WatermarkContent Content
        {
            get
            {
                return this.contentField;
            }
            set
            {
                this.contentField = value;
            }
        }
    }

    /// <summary>
    /// Opacity and Location are plain ints with no range check; an absent attribute reads as 0.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class WatermarkAppearance
    {
        private int opacityField;
        private int locationField;

        [XmlAttribute]
        public int Opacity
        {
            get
            {
                return this.opacityField;
            }
            set
            {
                this.opacityField = value;
            }
        }

        [XmlAttribute]
        public int Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }
    }

    /// <summary>
    /// FromPage and ToPage are stored as given: nothing here checks that FromPage is at most ToPage
    /// or that either is positive, and a missing attribute leaves 0.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PageRange
    {
        private int fromPageField;
        private int toPageField;

        [XmlAttribute]
        public int FromPage
        {
            get
            {
                return this.fromPageField;
            }
            set
            {
                this.fromPageField = value;
            }
        }

        [XmlAttribute]
        public int ToPage
        {
            get
            {
                return this.toPageField;
            }
            set
            {
                this.toPageField = value;
            }
        }
    }

    /// <summary>
    /// UseText is stored next to both Text and ImageName and clears neither of them, so one content
    /// element can carry text and an image name at the same time.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class WatermarkContent
    {
        private bool useTextField;
        private string textField;
        private string imageNameField;
        private Font fontField;

        [XmlAttribute]
        public bool UseText
        {
            get
            {
                return this.useTextField;
            }
            set
            {
                this.useTextField = value;
            }
        }

        [XmlAttribute]
        public string Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [XmlAttribute]
        public string ImageName
        {
            get
            {
                return this.imageNameField;
            }
            set
            {
                this.imageNameField = value;
            }
        }

        /// <summary>
        /// Font is a child element, not an attribute, so it is null when absent.
        /// </summary>
        public Font Font
        {
            get
            {
                return this.fontField;
            }
            set
            {
                this.fontField = value;
            }
        }
    }

    /// <summary>
    /// This class and the two after it have no properties: their elements round-trip empty, and any
    /// content inside them is dropped on read.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PositionScaleFormat
    {
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class WatermarkVerticalDistance
    {
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class WatermarkHorizontalDistance
    {
    }
}
