/*
 * An XML-serializable model of how a document is sealed. SealingSettings names a Mechanism and
 * keeps both a PasswordBased and a CertificateBased branch. The password branch holds an algorithm
 * name, an open password and permission settings. The certificate branch holds an algorithm name
 * and recipient lists, and each recipient carries its own Permission. Both branches use the same
 * Permission type, with AllowPrinting nested under it, and nothing here checks that the branch
 * Mechanism names is present or consistent.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SealingSettings
    {
        /// <summary>
        /// Defaults to PasswordBased, the enum's first value, when the attribute is missing or the
        /// object is newly created.
        /// </summary>
        private SealingSettingsMechanism mechanismField;
        /// <summary>
        /// Neither branch field depends on Mechanism, and either may be null after loading.
        /// </summary>
        private PasswordBased passwordBasedField;
        private CertificateBased certificateBasedField;

        [XmlAttribute]
        public SealingSettingsMechanism Mechanism
        {
            get
            {
                return this.mechanismField;
            }
            set
            {
                this.mechanismField = value;
            }
        }

        /// <summary>
        /// The password branch is read and written whatever Mechanism says; choosing which branch
        /// to use is left to callers.
        /// </summary>
        public PasswordBased PasswordBased
        {
            get
            {
                return this.passwordBasedField;
            }
            set
            {
                this.passwordBasedField = value;
            }
        }

        public CertificateBased CertificateBased
        {
            get
            {
                return this.certificateBasedField;
            }
            set
            {
                this.certificateBasedField = value;
            }
        }
    }

    /// <summary>
    /// Written by member name, so a file that names any other mechanism fails to load.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum SealingSettingsMechanism
    {
        PasswordBased,
        Certificate
    }

    /// <summary>
    /// Like the other classes here, it has its own XmlRoot, so a PasswordBased element can be read
    /// or written alone with ObjectXMLSerializer.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PasswordBased
    {
        /// <summary>
        /// Free text with no list of allowed names, unlike the SignatureAlgorithms enum.
        /// </summary>
        private string algorithmField;
        private OpenPassword openPasswordField;
        private PasswordBasedPermissions permissionsField;

        [XmlAttribute]
        public string Algorithm
        {
            get
            {
                return this.algorithmField;
            }
            set
            {
                this.algorithmField = value;
            }
        }

        /// <summary>
        /// Null when the OpenPassword element is absent.
        /// </summary>
        public OpenPassword OpenPassword
        {
            get
            {
                return this.openPasswordField;
            }
            set
            {
                this.openPasswordField = value;
            }
        }

        public PasswordBasedPermissions Permissions
        {
            get
            {
                return this.permissionsField;
            }
            set
            {
                this.permissionsField = value;
            }
        }
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class OpenPassword
    {
        private bool enabledField;
        /// <summary>
        /// Value is kept even when Enabled is false, so clearing the flag does not erase the
        /// password.
        /// </summary>
        private string valueField;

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
    /// Groups the permissions password with the permission set; Enabled is a flag alongside them
    /// and clears neither.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PasswordBasedPermissions
    {
        private bool enabledField;
        private string permissionPasswordField;
        private Permission permissionField;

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

        /// <summary>
        /// Stored apart from OpenPassword's Value; nothing here requires the two to differ or to be
        /// set.
        /// </summary>
        [XmlAttribute]
        public string PermissionPassword
        {
            get
            {
                return this.permissionPasswordField;
            }
            set
            {
                this.permissionPasswordField = value;
            }
        }

        /// <summary>
        /// Null when the XML has no Permission element under Permissions.
        /// </summary>
        public Permission Permission
        {
            get
            {
                return this.permissionField;
            }
            set
            {
                this.permissionField = value;
            }
        }
    }

    /// <summary>
    /// Shared by the password branch and by each recipient. Each flag defaults to false when its
    /// attribute is absent, so a missing Allow attribute reads as not allowed.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Permission
    {
        private bool allowCommentingField;
        private bool allowModifyField;
        private bool allowCopyingField;
        private bool allowAssemblyField;
        private bool allowFormFillingField;
        private bool enableTextField;
        /// <summary>
        /// Kept as a child element holding two flags. It is null when the element is absent, and
        /// readers must handle that apart from Enabled being false.
        /// </summary>
        private AllowPrinting allowPrintingField;

        [XmlAttribute]
        public bool AllowCommenting
        {
            get
            {
                return this.allowCommentingField;
            }
            set
            {
                this.allowCommentingField = value;
            }
        }

        [XmlAttribute]
        public bool AllowModify
        {
            get
            {
                return this.allowModifyField;
            }
            set
            {
                this.allowModifyField = value;
            }
        }

        [XmlAttribute]
        public bool AllowCopying
        {
            get
            {
                return this.allowCopyingField;
            }
            set
            {
                this.allowCopyingField = value;
            }
        }

        [XmlAttribute]
        public bool AllowAssembly
        {
            get
            {
                return this.allowAssemblyField;
            }
            set
            {
                this.allowAssemblyField = value;
            }
        }

        [XmlAttribute]
        public bool AllowFormFilling
        {
            get
            {
                return this.allowFormFillingField;
            }
            set
            {
                this.allowFormFillingField = value;
            }
        }

        [XmlAttribute]
        public bool EnableText
        {
            get
            {
                return this.enableTextField;
            }
            set
            {
                this.enableTextField = value;
            }
        }

        public AllowPrinting AllowPrinting
        {
            get
            {
                return this.allowPrintingField;
            }
            set
            {
                this.allowPrintingField = value;
            }
        }
    }

    /// <summary>
    /// HighResolution is stored apart from Enabled, so a file can hold HighResolution=true with
    /// printing turned off.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class AllowPrinting
    {
        private bool enabledField;
        private bool highResolutionField;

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
        public bool HighResolution
        {
            get
            {
                return this.highResolutionField;
            }
            set
            {
                this.highResolutionField = value;
            }
        }
    }

    /// <summary>
    /// RecipientLists is a single attribute string, while RecipientList is the element that holds
    /// the lists themselves; nothing here links the two.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class CertificateBased
    {
        private string algorithmField;
        private string recipientListsField;
        private RecipientList recipientListField;

        [XmlAttribute]
        public string Algorithm
        {
            get
            {
                return this.algorithmField;
            }
            set
            {
                this.algorithmField = value;
            }
        }

        [XmlAttribute]
        public string RecipientLists
        {
            get
            {
                return this.recipientListsField;
            }
            set
            {
                this.recipientListsField = value;
            }
        }

        public RecipientList RecipientList
        {
            get
            {
                return this.recipientListField;
            }
            set
            {
                this.recipientListField = value;
            }
        }
    }

    /// <summary>
    /// Wraps the lists so that each appears as a List element directly under RecipientList.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class RecipientList
    {
        private List[] listField;

        /// <summary>
        /// XmlElement makes the array flat: each item is written as its own List element with no
        /// extra wrapper, and a null array writes none.
        /// </summary>
        [XmlElement("List")]
        public List[] List
        {
            get
            {
                return this.listField;
            }
            set
            {
                this.listField = value;
            }
        }
    }

    /// <summary>
    /// A named group of recipients. Names are not checked for uniqueness, so two lists may share
    /// one.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class List
    {
        private string nameField;
        private Recipient[] recipientField;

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

        /// <summary>
        /// Each recipient is written as its own Recipient element directly under List.
        /// </summary>
        [XmlElement("Recipient")]
        public Recipient[] Recipient
        {
            get
            {
                return this.recipientField;
            }
            set
            {
                this.recipientField = value;
            }
        }
    }

    /// <summary>
    /// One certificate recipient with its own permissions, so recipients in the same list can be
    /// given different rights.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Recipient
    {
        private string recipientValueField;
        private Permission permissionField;

        /// <summary>
        /// It has no XmlAttribute, so it is written as a child element, unlike most strings in this
        /// file.
        /// </summary>
        public string RecipientValue
        {
            get
            {
                return this.recipientValueField;
            }
            set
            {
                this.recipientValueField = value;
            }
        }

        /// <summary>
        /// Null when the recipient has no Permission element.
        /// </summary>
        public Permission Permission
        {
            get
            {
                return this.permissionField;
            }
            set
            {
                this.permissionField = value;
            }
        }
    }
}
