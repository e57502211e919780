/*
 * Defines named signature appearances that XmlSerializer reads from XML and writes to it.
 * SignatureAppearances holds a Default name and a List of SignatureAppearance entries. Each entry
 * has a Name, optional Size and Border child elements, and a Fields array of text or image items,
 * each with its own attributes and nested elements. The Default attribute is a plain string:
 * nothing here resolves it against the list or stops two entries from sharing one Name. The
 * Subject_CN, Subject_O and Subject_DN classes each hold ShowId text, and Subject_DN adds a
 * Separator.
 */
namespace PDFSnS.XML
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// The Default attribute and the Appearances child element are the only members.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SignatureAppearances
    {
        /// <summary>
        /// Read from the Default attribute. It is null when omitted, and a name that matches no
        /// entry is still accepted.
        /// </summary>
        private string defaultField;
        /// <summary>
        /// A List with no XmlArray attributes, so the XML is an Appearances element with one
        /// SignatureAppearance child per entry, kept in document order. It stays null when the
        /// element is absent.
        /// </summary>
        private List<SignatureAppearance> appearancesField;

        [XmlAttribute]
        public string Default
        {
            get
            {
                return this.defaultField;
            }
            set
            {
                this.defaultField = value;
            }
        }

        public List<SignatureAppearance> Appearances
        {
            get
            {
                return this.appearancesField;
            }
            set
            {
                this.appearancesField = value;
            }
        }
    }

    /// <summary>
    /// Name is the only attribute. Size, Border and Fields are child elements, and each is null
    /// when missing.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SignatureAppearance
    {
        /// <summary>
        /// Free text with no uniqueness check among the appearances in the list.
        /// </summary>
        private string nameField;
        private Size sizeField;
        private Border borderField;
        /// <summary>
        /// Written as a Fields element of Field items. It is null when absent.
        /// </summary>
        private Field[] fieldsField;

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

        public Size Size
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

        public Border Border
        {
            get
            {
                return this.borderField;
            }
            set
            {
                this.borderField = value;
            }
        }

        public Field[] Fields
        {
            get
            {
                return this.fieldsField;
            }
            set
            {
                this.fieldsField = value;
            }
        }
    }

    /// <summary>
    /// Both dimensions are ints that default to 0. No unit or range is applied here.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Size
    {
        private int widthField;
        /// <summary>
        /// The XML attribute name follows the property name as spelled, so the XML must use
        /// Hieght="..."; an attribute spelled Height is not read into this field.
        /// </summary>
        private int hieghtField;

        [XmlAttribute]
        public int Width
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
        public int Hieght
        {
            get
            {
                return this.hieghtField;
            }
            set
            {
                this.hieghtField = value;
            }
        }
    }

    /// <summary>
    /// Enabled is an attribute and Colour a child element. The two are stored independently.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Border
    {
        private bool enabledField;
        /// <summary>
        /// Null when the Colour element is missing, even if Enabled is true.
        /// </summary>
        private Colour colourField;

        [XmlAttribute]
        public bool Enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                this.enabledField = value;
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
    }

    /// <summary>
    /// Each channel is a byte attribute, so values run from 0 to 255. Text such as R="256" or
    /// R="-1" makes deserialization throw. An omitted channel is 0, so &lt;Colour R="255" /&gt;
    /// reads as 255, 0, 0.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Colour
    {
        private byte rField;
        private byte gField;
        private byte bField;

        [XmlAttribute]
        public byte R
        {
            get
            {
                return this.rField;
            }
            set
            {
                this.rField = value;
            }
        }

        [XmlAttribute]
        public byte G
        {
            get
            {
                return this.gField;
            }
            set
            {
                this.gField = value;
            }
        }

        [XmlAttribute]
        public byte B
        {
            get
            {
                return this.bField;
            }
            set
            {
                this.bField = value;
            }
        }
    }

    /// <summary>
    /// One item of an appearance. Type chooses between TEXT and IMAGE, but the text members (Value,
    /// LabelValue, Font) and ImageName are all held together, and nothing here clears the ones Type
    /// does not use.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Field
    {
        /// <summary>
        /// An omitted Type means TEXT, the first member of FieldType.
        /// </summary>
        private FieldType typeField;
        private string nameField;
        private string valueField;
        /// <summary>
        /// Defaults to false, so a Field written without Visible="true" is stored as not visible.
        /// </summary>
        private bool visibleField;
        /// <summary>
        /// A bool flag on this item, separate from the Border class used by SignatureAppearance. It
        /// is false when omitted.
        /// </summary>
        private bool borderField;
        /// <summary>
        /// Signby has a single member, AUTO, so this property is AUTO whether the attribute is
        /// omitted or written, and any other text makes deserialization throw.
        /// </summary>
        private Signby signbyTypeField;
        /// <summary>
        /// An ordinary attribute flag stored apart from LabelValue. A LabelValue can be present
        /// while this flag is false.
        /// </summary>
        private bool labelSpecifiedField;
        private string labelValueField;
        /// <summary>
        /// Plain text that is null when omitted. Nothing here loads or checks an image.
        /// </summary>
        private string imageNameField;
        private Font fontField;
        private Position positionField;
        private BorderPosition borderPositionField;
        private SignedBy signedByField;

        [XmlAttribute]
        public FieldType Type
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

        [XmlAttribute]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [XmlAttribute]
        public bool Visible
        {
            get
            {
                return this.visibleField;
            }
            set
            {
                this.visibleField = value;
            }
        }

        [XmlAttribute]
        public bool Border
        {
            get
            {
                return this.borderField;
            }
            set
            {
                this.borderField = value;
            }
        }

        [XmlAttribute]
        public Signby SignbyType
        {
            get
            {
                return this.signbyTypeField;
            }
            set
            {
                this.signbyTypeField = value;
            }
        }

        [XmlAttribute]
        public bool LabelSpecified
        {
            get
            {
                return this.labelSpecifiedField;
            }
            set
            {
                this.labelSpecifiedField = value;
            }
        }

        [XmlAttribute]
        public string LabelValue
        {
            get
            {
                return this.labelValueField;
            }
            set
            {
                this.labelValueField = value;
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

        public Position Position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }

        public BorderPosition BorderPosition
        {
            get
            {
                return this.borderPositionField;
            }
            set
            {
                this.borderPositionField = value;
            }
        }

        public SignedBy SignedBy
        {
            get
            {
                return this.signedByField;
            }
            set
            {
                this.signedByField = value;
            }
        }
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum FieldType
    {
        TEXT,
        IMAGE
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum Signby
    {
        AUTO
    }

    /// <summary>
    /// A single ShowId attribute kept as text. The class does not interpret it.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Subject_CN
    {
        private string showIdField;

        [XmlAttribute]
        public string ShowId
        {
            get
            {
                return this.showIdField;
            }
            set
            {
                this.showIdField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as Subject_CN, holding one ShowId string that is null when omitted.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Subject_O
    {
        private string showIdField;

        [XmlAttribute]
        public string ShowId
        {
            get
            {
                return this.showIdField;
            }
            set
            {
                this.showIdField = value;
            }
        }
    }

    /// <summary>
    /// Adds Separator alongside ShowId. Both are raw strings that are null when omitted, and this
    /// class does no joining with the separator.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Subject_DN
    {
        private string showIdField;
        private string separatorField;

        [XmlAttribute]
        public string ShowId
        {
            get
            {
                return this.showIdField;
            }
            set
            {
                this.showIdField = value;
            }
        }

        [XmlAttribute]
        public string Separator
        {
            get
            {
                return this.separatorField;
            }
            set
            {
                this.separatorField = value;
            }
        }
    }
}
