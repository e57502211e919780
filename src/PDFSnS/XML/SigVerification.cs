/*
 * Holds signature-verification settings as plain objects that XmlSerializer fills from an XML
 * document and writes back to one. SigVerification is the outer element. Its scalar settings are
 * XML attributes, while ARPServerList and InternalRevocationProvider are child elements.
 * InternalRevocationProvider nests OCSP and CRL, and OCSP in turn nests OcspResponseTolerance and
 * SignOCSPRequest. No member validates or reacts to a value: each property only stores and returns
 * its backing field, so any rule about which settings go together must be kept by the code that
 * reads these objects. An attribute or element missing from the XML leaves its field at the type
 * default, which is false, 0, null, or the first enum member.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// Each class in these files carries this same set of attributes. Serializable allows
    /// field-level runtime serialization. DebuggerStepThrough makes the debugger skip over the
    /// accessors. XmlRoot with an empty namespace lets the class be the root of its own XML
    /// document as well as a nested element.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SigVerification
    {
        /// <summary>
        /// Read from the Mechanism attribute by enum member name. A missing attribute leaves CAPI,
        /// the first declared member, and text that names no member makes deserialization throw.
        /// </summary>
        private SigVerificationMechanism mechanismField;
        /// <summary>
        /// Parsed as xs:boolean, so "true", "false", "1" and "0" are accepted. An absent attribute
        /// means false.
        /// </summary>
        private bool certRevCheckField;
        /// <summary>
        /// The attribute text must match a member name exactly, CurrrentTime or EmbeddedTimestamp,
        /// including case. When omitted, the value is CurrrentTime because it is declared first.
        /// </summary>
        private SigVerificationVerifySigAt verifySigAtField;
        /// <summary>
        /// Kept as free text. Nothing here checks it against any list of algorithms, and a missing
        /// attribute leaves null.
        /// </summary>
        private string hashAlgorithmField;
        /// <summary>
        /// With no XmlArray attributes, this array is written as an ARPServerList element that
        /// wraps one ARP element per entry. It stays null when that wrapper is absent.
        /// </summary>
        private ARP[] aRPServerListField;
        /// <summary>
        /// Child element that is null when absent. Nothing in this class links it to the Mechanism
        /// value.
        /// </summary>
        private InternalRevocationProvider internalRevocationProviderField;

        [XmlAttribute]
        public SigVerificationMechanism Mechanism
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

        [XmlAttribute]
        public bool CertRevCheck
        {
            get
            {
                return this.certRevCheckField;
            }
            set
            {
                this.certRevCheckField = value;
            }
        }

        [XmlAttribute]
        public SigVerificationVerifySigAt VerifySigAt
        {
            get
            {
                return this.verifySigAtField;
            }
            set
            {
                this.verifySigAtField = value;
            }
        }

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

        public ARP[] ARPServerList
        {
            get
            {
                return this.aRPServerListField;
            }
            set
            {
                this.aRPServerListField = value;
            }
        }

        public InternalRevocationProvider InternalRevocationProvider
        {
            get
            {
                return this.internalRevocationProviderField;
            }
            set
            {
                this.internalRevocationProviderField = value;
            }
        }
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum SigVerificationMechanism
    {
        CAPI,
        ARPEE,
        CRL,
        /// <summary>
        /// Shares its name with the InternalRevocationProvider class, but as an enum member it is
        /// only an attribute value and does not refer to that element.
        /// </summary>
        InternalRevocationProvider
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum SigVerificationVerifySigAt
    {
        CurrrentTime,
        EmbeddedTimestamp
    }

    /// <summary>
    /// One entry of ARPServerList. Every setting is an attribute, so an entry is a single empty
    /// element such as &lt;ARP Enabled="true" ServerAddress="host" Port="8080" UseSSL="false"
    /// /&gt;.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class ARP
    {
        /// <summary>
        /// When omitted this is false, so an entry listed without Enabled is stored with Enabled
        /// false.
        /// </summary>
        private bool enabledField;
        /// <summary>
        /// Stored exactly as given, with no check of host name or format.
        /// </summary>
        private string serverAddressField;
        /// <summary>
        /// Parsed as a 32-bit int. Text that is not numeric or lies outside the int range makes
        /// deserialization throw. No port range such as 0 to 65535 is applied here.
        /// </summary>
        private int portField;
        /// <summary>
        /// False when the attribute is omitted.
        /// </summary>
        private bool useSSLField;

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

        [XmlAttribute]
        public int Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        [XmlAttribute]
        public bool UseSSL
        {
            get
            {
                return this.useSSLField;
            }
            set
            {
                this.useSSLField = value;
            }
        }
    }

    /// <summary>
    /// Groups the OCSP and CRL settings as two optional child elements. Either or both can be null
    /// after reading.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class InternalRevocationProvider
    {
        private OCSP oCSPField;
        private CRL cRLField;

        public OCSP OCSP
        {
            get
            {
                return this.oCSPField;
            }
            set
            {
                this.oCSPField = value;
            }
        }

        public CRL CRL
        {
            get
            {
                return this.cRLField;
            }
            set
            {
                this.cRLField = value;
            }
        }
    }

    /// <summary>
    /// The three flags are attributes. HardwiredAddresses, OcspResponseTolerance and
    /// SignOCSPRequest are child elements, and each is null when missing.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class OCSP
    {
        /// <summary>
        /// Each of the three flags defaults to false when its attribute is omitted.
        /// </summary>
        private bool checkResponderAuthorityField;
        private bool checkResponderRevocationField;
        private bool nonceField;
        private string[] hardwiredAddressesField;
        private OcspResponseTolerance ocspResponseToleranceField;
        private SignOCSPRequest signOCSPRequestField;

        [XmlAttribute]
        public bool CheckResponderAuthority
        {
            get
            {
                return this.checkResponderAuthorityField;
            }
            set
            {
                this.checkResponderAuthorityField = value;
            }
        }

        [XmlAttribute]
        public bool CheckResponderRevocation
        {
            get
            {
                return this.checkResponderRevocationField;
            }
            set
            {
                this.checkResponderRevocationField = value;
            }
        }

        [XmlAttribute]
        public bool Nonce
        {
            get
            {
                return this.nonceField;
            }
            set
            {
                this.nonceField = value;
            }
        }

        /// <summary>
        /// Each string is its own Address element inside a HardwiredAddresses wrapper. For example,
        /// &lt;HardwiredAddresses&gt;&lt;Address&gt;a&lt;/Address&gt;&lt;Address&gt;b&lt;/Address&gt;&lt;/HardwiredAddresses&gt;
        /// reads as a two-item array. IsNullable=false means items are plain elements without
        /// xsi:nil.
        /// </summary>
        [XmlArrayItem("Address", IsNullable=false)]
        public string[] HardwiredAddresses
        {
            get
            {
                return this.hardwiredAddressesField;
            }
            set
            {
                this.hardwiredAddressesField = value;
            }
        }

        /// <summary>
        /// Child element that is null when absent. A reader must check it before using the
        /// tolerance values.
        /// </summary>
        public OcspResponseTolerance OcspResponseTolerance
        {
            get
            {
                return this.ocspResponseToleranceField;
            }
            set
            {
                this.ocspResponseToleranceField = value;
            }
        }

        public SignOCSPRequest SignOCSPRequest
        {
            get
            {
                return this.signOCSPRequestField;
            }
            set
            {
                this.signOCSPRequestField = value;
            }
        }
    }

    /// <summary>
    /// Three integer attributes. The class fixes no unit or sign for them, and each one is 0 when
    /// omitted, so a bare &lt;OcspResponseTolerance /&gt; gives 0, 0, 0.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class OcspResponseTolerance
    {
        private int nextUpdateField;
        private int thisUpdateField;
        private int producedAtField;

        [XmlAttribute]
        public int NextUpdate
        {
            get
            {
                return this.nextUpdateField;
            }
            set
            {
                this.nextUpdateField = value;
            }
        }

        [XmlAttribute]
        public int ThisUpdate
        {
            get
            {
                return this.thisUpdateField;
            }
            set
            {
                this.thisUpdateField = value;
            }
        }

        [XmlAttribute]
        public int ProducedAt
        {
            get
            {
                return this.producedAtField;
            }
            set
            {
                this.producedAtField = value;
            }
        }
    }

    /// <summary>
    /// Enabled and ThumbPrint are stored independently. A ThumbPrint can be present while Enabled
    /// is false, and Enabled can be true with no ThumbPrint.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SignOCSPRequest
    {
        private bool enabledField;
        /// <summary>
        /// Kept as the raw attribute text, with no change to case or spacing.
        /// </summary>
        private string thumbPrintField;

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
        public string ThumbPrint
        {
            get
            {
                return this.thumbPrintField;
            }
            set
            {
                this.thumbPrintField = value;
            }
        }
    }

    /// <summary>
    /// Uses the same Address-item array shape as OCSP.HardwiredAddresses, but it is a separate
    /// type, so the two address lists are read and held apart.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class CRL
    {
        private string[] hardwiredAddressesField;

        [XmlArrayItem("Address", IsNullable=false)]
        public string[] HardwiredAddresses
        {
            get
            {
                return this.hardwiredAddressesField;
            }
            set
            {
                this.hardwiredAddressesField = value;
            }
        }
    }
}
