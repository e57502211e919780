/*
 * Describes where a signature goes and what goes with it, as an object tree that XmlSerializer
 * maps to XML. Signature is the top element and has four optional children. SignatureField chooses
 * among invisible, new and existing fields through its Type attribute, yet holds the data for
 * every choice side by side: existing field names, a CreateNewField with fixed or preferred
 * placements, and certification settings. CreateNewField.Use likewise picks between
 * FixedSignatures and PreferredSignatures, and both arrays may be filled at once. No class checks
 * that the chosen branch is present, so a reader must handle a Type or Use whose matching data is
 * null.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// Each property here becomes a child element named after the property. Any of the four may be
    /// missing, which leaves that property null.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Signature
    {
        private SignatureField signatureFieldField;
        private DefaultAdditionalInfo defaultAdditionalInfoField;
        private LegalNoticeSettings legalNoticeSettingsField;
        private LongTermSignature longTermSignatureField;

        public SignatureField SignatureField
        {
            get
            {
                return this.signatureFieldField;
            }
            set
            {
                this.signatureFieldField = value;
            }
        }

        public DefaultAdditionalInfo DefaultAdditionalInfo
        {
            get
            {
                return this.defaultAdditionalInfoField;
            }
            set
            {
                this.defaultAdditionalInfoField = value;
            }
        }

        public LegalNoticeSettings LegalNoticeSettings
        {
            get
            {
                return this.legalNoticeSettingsField;
            }
            set
            {
                this.legalNoticeSettingsField = value;
            }
        }

        public LongTermSignature LongTermSignature
        {
            get
            {
                return this.longTermSignatureField;
            }
            set
            {
                this.longTermSignatureField = value;
            }
        }
    }

    /// <summary>
    /// Three free-text attributes. An omitted attribute reads as null, while an attribute written
    /// as Reason="" reads as an empty string, so callers can tell absence from an empty value.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class DefaultAdditionalInfo
    {
        private string reasonField;
        private string locationField;
        private string contactInfoField;

        [XmlAttribute]
        public string Reason
        {
            get
            {
                return this.reasonField;
            }
            set
            {
                this.reasonField = value;
            }
        }

        [XmlAttribute]
        public string Location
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

        [XmlAttribute]
        public string ContactInfo
        {
            get
            {
                return this.contactInfoField;
            }
            set
            {
                this.contactInfoField = value;
            }
        }
    }

    /// <summary>
    /// Type is the only attribute. The other three members are child elements that are read
    /// whatever Type says.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SignatureField
    {
        /// <summary>
        /// Decides which sibling member is relevant. An omitted Type means Invisible, the first
        /// member of SignatureFieldType.
        /// </summary>
        private SignatureFieldType typeField;
        /// <summary>
        /// Array written as a SignExistingFields element that wraps SignExistingField items, one
        /// per existing field name. It is null when the wrapper is absent.
        /// </summary>
        private SignExistingField[] signExistingFieldsField;
        /// <summary>
        /// Null when the element is missing, even if Type is NewField.
        /// </summary>
        private CreateNewField createNewFieldField;
        /// <summary>
        /// Null when missing. Certification settings are stored here regardless of Type.
        /// </summary>
        private CertifiedSignatures certifiedSignaturesField;

        [XmlAttribute]
        public SignatureFieldType Type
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

        public SignExistingField[] SignExistingFields
        {
            get
            {
                return this.signExistingFieldsField;
            }
            set
            {
                this.signExistingFieldsField = value;
            }
        }

        public CreateNewField CreateNewField
        {
            get
            {
                return this.createNewFieldField;
            }
            set
            {
                this.createNewFieldField = value;
            }
        }

        public CertifiedSignatures CertifiedSignatures
        {
            get
            {
                return this.certifiedSignaturesField;
            }
            set
            {
                this.certifiedSignaturesField = value;
            }
        }
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum SignatureFieldType
    {
        Invisible,
        NewField,
        ExistingField
    }

    /// <summary>
    /// Holds one string in a Value attribute rather than as element text, so each item reads as
    /// &lt;SignExistingField Value="name" /&gt;.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SignExistingField
    {
        private string valueField;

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
    }

    /// <summary>
    /// Use is an attribute. The two placement arrays are child elements, and both are stored
    /// whatever Use says.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class CreateNewField
    {
        /// <summary>
        /// An omitted Use means Fixed, the first member of CreateNewFieldUse.
        /// </summary>
        private CreateNewFieldUse useField;
        /// <summary>
        /// A plain string, not a reference. Nothing here ties it to an entry in FixedSignatures or
        /// PreferredSignatures, so a name with no match is stored unchanged.
        /// </summary>
        private string defaultField;
        /// <summary>
        /// Serialized as a FixedSignatures element of FixedSignature items. It is null when absent.
        /// </summary>
        private FixedSignature[] fixedSignaturesField;
        /// <summary>
        /// Serialized as a PreferredSignatures element of PreferredSignature items. It is null when
        /// absent.
        /// </summary>
        private PreferredSignature[] preferredSignaturesField;

        [XmlAttribute]
        public CreateNewFieldUse Use
        {
            get
            {
                return this.useField;
            }
            set
            {
                this.useField = value;
            }
        }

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

        public FixedSignature[] FixedSignatures
        {
            get
            {
                return this.fixedSignaturesField;
            }
            set
            {
                this.fixedSignaturesField = value;
            }
        }

        public PreferredSignature[] PreferredSignatures
        {
            get
            {
                return this.preferredSignaturesField;
            }
            set
            {
                this.preferredSignaturesField = value;
            }
        }
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum CreateNewFieldUse
    {
        Fixed,
        Preferred
    }

    /// <summary>
    /// A placement whose Name is one of five fixed enum positions. PreferredSignature differs: its
    /// Name is free text and its location comes from a Position element.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class FixedSignature
    {
        /// <summary>
        /// An omitted Name means TopLeft, the first member. Any text outside the five member names
        /// makes deserialization throw.
        /// </summary>
        private FixedSignatureName nameField;
        /// <summary>
        /// Stored as text. No lookup against any appearance list happens in this class.
        /// </summary>
        private string signatureAppearanceNameField;
        private SignOnPages signOnPagesField;
        /// <summary>
        /// Child element that is null when missing. The fixed placement then has no stored size.
        /// </summary>
        private FixedSize fixedSizeField;

        [XmlAttribute]
        public FixedSignatureName Name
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
        public string SignatureAppearanceName
        {
            get
            {
                return this.signatureAppearanceNameField;
            }
            set
            {
                this.signatureAppearanceNameField = value;
            }
        }

        public SignOnPages SignOnPages
        {
            get
            {
                return this.signOnPagesField;
            }
            set
            {
                this.signOnPagesField = value;
            }
        }

        public FixedSize FixedSize
        {
            get
            {
                return this.fixedSizeField;
            }
            set
            {
                this.fixedSizeField = value;
            }
        }
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum FixedSignatureName
    {
        TopLeft,
        TopRight,
        Center,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Width and Height are ints with no unit or lower bound applied here. An omitted value is 0,
    /// so &lt;FixedSize Width="200" /&gt; gives a 200 by 0 size.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class FixedSize
    {
        private int widthField;
        private int heightField;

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
        public int Height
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

    /// <summary>
    /// Unlike FixedSignature, Name here accepts any string, so no enum parse can fail on it.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PreferredSignature
    {
        private string nameField;
        private string signatureAppearanceNameField;
        /// <summary>
        /// Child element that is null when missing. The same SignOnPages type is used by
        /// FixedSignature.
        /// </summary>
        private SignOnPages signOnPagesField;
        private Position positionField;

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
        public string SignatureAppearanceName
        {
            get
            {
                return this.signatureAppearanceNameField;
            }
            set
            {
                this.signatureAppearanceNameField = value;
            }
        }

        public SignOnPages SignOnPages
        {
            get
            {
                return this.signOnPagesField;
            }
            set
            {
                this.signOnPagesField = value;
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
    }

    /// <summary>
    /// PageType selects a page set and PageNos holds extra text. Both are attributes, so the
    /// element itself is empty, for example &lt;SignOnPages PageType="All" /&gt;.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SignOnPages
    {
        /// <summary>
        /// An omitted PageType means First, the first declared member.
        /// </summary>
        private PageType pageTypeField;
        /// <summary>
        /// Raw string. This class does not parse it into page numbers, and it is kept even when
        /// PageType is not any.
        /// </summary>
        private string pageNosField;

        [XmlAttribute]
        public PageType PageType
        {
            get
            {
                return this.pageTypeField;
            }
            set
            {
                this.pageTypeField = value;
            }
        }

        [XmlAttribute]
        public string PageNos
        {
            get
            {
                return this.pageNosField;
            }
            set
            {
                this.pageNosField = value;
            }
        }
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum PageType
    {
        First,
        Last,
        All,
        /// <summary>
        /// The member is lower case, so the attribute must read PageType="any". Writing "Any" makes
        /// deserialization throw.
        /// </summary>
        any
    }

    /// <summary>
    /// Enabled and Allow are both attributes and are stored independently of each other.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class CertifiedSignatures
    {
        private bool enabledField;
        /// <summary>
        /// An omitted Allow means NOCHANGE, the first member. The value is stored even when Enabled
        /// is false.
        /// </summary>
        private Allow allowField;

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

        [XmlAttribute]
        public Allow Allow
        {
            get
            {
                return this.allowField;
            }
            set
            {
                this.allowField = value;
            }
        }
    }

    /// <summary>
    /// Member names are the exact attribute texts, underscores included, for example
    /// Allow="FORMFILL_ANNOT".
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum Allow
    {
        NOCHANGE,
        /// <summary>
        /// Must appear in XML exactly as spelled here. Any other spelling fails to parse.
        /// </summary>
        ONLFORMFILL,
        FORMFILL_ANNOT
    }
}
