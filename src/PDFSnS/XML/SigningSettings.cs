/*
 * Holds signing settings that XmlSerializer reads and writes. SigningSettings is the root and
 * nests a Signer (keystore plus default signer alias), PDF signature settings, a TSAConfig list of
 * time-stamp servers, and PolicyChecking switches with their policy OIDs. Every class is a plain
 * set of public get/set properties over private fields, with no validation, defaults or logic, so
 * any check on values happens in the code that uses the tree. Properties marked XmlAttribute map
 * to attributes of their element, the others map to child elements, and arrays map to a wrapper
 * element with one child per item. A missing child element leaves its property null, and a missing
 * bool or enum attribute leaves false or the enum's first member.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// Root element of the signing configuration, expected in no XML namespace. Its four children
    /// are independent, and any of them is null after deserialization when its element is absent,
    /// so code walking the tree needs a null check on each branch.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SigningSettings
    {
        private Signer signerField;
        private PDFSignatureSettings pDFSignatureSettingsField;
        private TSAConfig tSAConfigField;
        private PolicyChecking policyCheckingField;

        public Signer Signer
        {
            get
            {
                return this.signerField;
            }
            set
            {
                this.signerField = value;
            }
        }

        public PDFSignatureSettings PDFSignatureSettings
        {
            get
            {
                return this.pDFSignatureSettingsField;
            }
            set
            {
                this.pDFSignatureSettingsField = value;
            }
        }

        public TSAConfig TSAConfig
        {
            get
            {
                return this.tSAConfigField;
            }
            set
            {
                this.tSAConfigField = value;
            }
        }

        public PolicyChecking PolicyChecking
        {
            get
            {
                return this.policyCheckingField;
            }
            set
            {
                this.policyCheckingField = value;
            }
        }
    }

    /// <summary>
    /// Pairs the keystore with the default signer alias; both are child elements, and either may be
    /// null on its own.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Signer
    {
        private Keystore keystoreField;
        private DefaultSignerAlias defaultSignerAliasField;

        public Keystore Keystore
        {
            get
            {
                return this.keystoreField;
            }
            set
            {
                this.keystoreField = value;
            }
        }

        public DefaultSignerAlias DefaultSignerAlias
        {
            get
            {
                return this.defaultSignerAliasField;
            }
            set
            {
                this.defaultSignerAliasField = value;
            }
        }
    }

    /// <summary>
    /// Type is an enum attribute and Value a free string attribute; they are stored independently,
    /// and nothing here checks that Value fits the chosen Type.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class DefaultSignerAlias
    {
        private DefaultSignerAliasType typeField;
        private string valueField;

        /// <summary>
        /// Written and read as the enum member's name (THUMBPRINT or CERTALIAS); any other text in
        /// the attribute makes deserialization fail, and a missing attribute leaves THUMBPRINT, the
        /// first member.
        /// </summary>
        [XmlAttribute]
        public DefaultSignerAliasType Type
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

        /// <summary>
        /// A null Value is left out of the output rather than written as an empty attribute, and a
        /// missing attribute reads back as null.
        /// </summary>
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
    /// Member names are the exact attribute text in the XML, so renaming one breaks existing files;
    /// the first member is also what a missing attribute yields.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum DefaultSignerAliasType
    {
        THUMBPRINT,
        CERTALIAS
    }

    /// <summary>
    /// Uses the same name-based mapping as DefaultSignerAliasType; the match is case-sensitive, so
    /// "pfx" would not parse as PFX.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum KeystoreType
    {
        Windows,
        PFX,
        SmartCard
    }

    /// <summary>
    /// Has no properties, so its element round-trips empty, and any attributes or children inside
    /// it are ignored on read.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PFXDetails
    {
    }

    /// <summary>
    /// Wraps the list of time-stamp server entries; the order of entries in the XML is kept in the
    /// array.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class TSAConfig
    {
        private TSA[] tSAListField;

        /// <summary>
        /// Maps to a TSAList element with one TSA child per entry. An absent TSAList leaves the
        /// array null, while an empty TSAList element gives a zero-length array, so callers must
        /// handle both.
        /// </summary>
        public TSA[] TSAList
        {
            get
            {
                return this.tSAListField;
            }
            set
            {
                this.tSAListField = value;
            }
        }
    }

    /// <summary>
    /// One time-stamp server entry: every setting is an attribute except PolicyOID, which is a
    /// child element. The bool flags are always written as true or false, while null strings are
    /// left out.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class TSA
    {
        private bool enabledField;
        private string serverAddressField;
        private string hashAlgorithmField;
        private bool embedNonceField;
        private bool askForTSACertField;
        private bool enableHttpAuthenticationField;
        private string usernameField;
        private string passwordField;
        private bool enableSslAuthenticationField;
        private string sslClientCertThumbprintField;
        private PolicyOID policyOIDField;

        /// <summary>
        /// Each entry has its own Enabled flag, so several servers can stay in the list and be
        /// switched on or off without removing them.
        /// </summary>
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
        public string ServerAddress
        {
            get
            {
                return this.serverAddressField;
            }
            set
            {
                this.serverAddressField = value;
            }
        }

        /// <summary>
        /// Kept as free text; nothing here limits it to known hash names.
        /// </summary>
        [XmlAttribute]
        public string HashAlgorithm
        {
            get
            {
                return this.hashAlgorithmField;
            }
            set
            {
                this.hashAlgorithmField = value;
            }
        }

        [XmlAttribute]
        public bool EmbedNonce
        {
            get
            {
                return this.embedNonceField;
            }
            set
            {
                this.embedNonceField = value;
            }
        }

        [XmlAttribute]
        public bool AskForTSACert
        {
            get
            {
                return this.askForTSACertField;
            }
            set
            {
                this.askForTSACertField = value;
            }
        }

        /// <summary>
        /// This flag and the Username and Password strings are independent properties: setting the
        /// flag neither requires nor clears the credentials.
        /// </summary>
        [XmlAttribute]
        public bool EnableHttpAuthentication
        {
            get
            {
                return this.enableHttpAuthenticationField;
            }
            set
            {
                this.enableHttpAuthenticationField = value;
            }
        }

        [XmlAttribute]
        public string Username
        {
            get
            {
                return this.usernameField;
            }
            set
            {
                this.usernameField = value;
            }
        }

        [XmlAttribute]
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        /// <summary>
        /// Likewise, SslClientCertThumbprint is kept whatever this flag holds.
        /// </summary>
        [XmlAttribute]
        public bool EnableSslAuthentication
        {
            get
            {
                return this.enableSslAuthenticationField;
            }
            set
            {
                this.enableSslAuthenticationField = value;
            }
        }

        [XmlAttribute]
        public string SslClientCertThumbprint
        {
            get
            {
                return this.sslClientCertThumbprintField;
            }
            set
            {
                this.sslClientCertThumbprintField = value;
            }
        }

        /// <summary>
        /// Child element; it is null when absent, even on an enabled entry.
        /// </summary>
        public PolicyOID PolicyOID
        {
            get
            {
                return this.policyOIDField;
            }
            set
            {
                this.policyOIDField = value;
            }
        }
    }

    /// <summary>
    /// A switchable OID for one TSA entry: Enabled and Value are separate attributes, so a stored
    /// OID is kept while Enabled is false.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PolicyOID
    {
        private bool enabledField;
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
    /// Certificate policy checks: Enable, three separate bool attributes (each false when missing),
    /// and a list of policy OIDs. The individual flags are stored whatever Enable holds; how they
    /// combine is left to the code that reads this object.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PolicyChecking
    {
        private bool enableField;
        private bool checkEEKeyUsageSetforSigningField;
        private bool checkSubCABasicConstraintSetField;
        private bool checkSubCAKeyUsageSetforCertandCRLField;
        private PolicyOids[] policyOidsField;

        [XmlAttribute]
        public bool Enable
        {
            get
            {
                return this.enableField;
            }
            set
            {
                this.enableField = value;
            }
        }

        [XmlAttribute]
        public bool CheckEEKeyUsageSetforSigning
        {
            get
            {
                return this.checkEEKeyUsageSetforSigningField;
            }
            set
            {
                this.checkEEKeyUsageSetforSigningField = value;
            }
        }

        [XmlAttribute]
        public bool CheckSubCABasicConstraintSet
        {
            get
            {
                return this.checkSubCABasicConstraintSetField;
            }
            set
            {
                this.checkSubCABasicConstraintSetField = value;
            }
        }

        [XmlAttribute]
        public bool CheckSubCAKeyUsageSetforCertandCRL
        {
            get
            {
                return this.checkSubCAKeyUsageSetforCertandCRLField;
            }
            set
            {
                this.checkSubCAKeyUsageSetforCertandCRLField = value;
            }
        }

        /// <summary>
        /// Serialized like TSAList: a PolicyOids wrapper element whose children are also named
        /// PolicyOids, because the item type has that name. An absent element gives null, and an
        /// empty one gives a zero-length array.
        /// </summary>
        public PolicyOids[] PolicyOids
        {
            get
            {
                return this.policyOidsField;
            }
            set
            {
                this.policyOidsField = value;
            }
        }
    }

    /// <summary>
    /// One OID entry with its own Enable switch; OID is free text and is not checked for
    /// dotted-number form here.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PolicyOids
    {
        private bool enableField;
        private string oIDField;

        [XmlAttribute]
        public bool Enable
        {
            get
            {
                return this.enableField;
            }
            set
            {
                this.enableField = value;
            }
        }

        [XmlAttribute]
        public string OID
        {
            get
            {
                return this.oIDField;
            }
            set
            {
                this.oIDField = value;
            }
        }
    }
}
