/*
 * An XML-serializable model of the connection preferences. ConnectionSettings holds a proxy
 * switch, a timeout and a Proxy. Proxy chooses between the IE type and CUSTOM settings, which
 * carry an address, a port, a bypass flag and Authentication. Scalar values are written as
 * attributes, and nested objects as child elements named after their properties. The classes only
 * store values: nothing here checks ports, timeouts, or that settings exist for the chosen proxy
 * type.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// Its XmlRoot has no namespace, so it can be read or written as a document of its own as well
    /// as nested under the preferences.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class ConnectionSettings
    {
        private bool useProxyField;
        private int timeoutField;
        /// <summary>
        /// Null unless it is set or read from the XML; a missing Proxy element leaves it null.
        /// </summary>
        private Proxy proxyField;

        [XmlAttribute]
        public bool UseProxy
        {
            get
            {
                return this.useProxyField;
            }
            set
            {
                this.useProxyField = value;
            }
        }

        /// <summary>
        /// No range is enforced, so zero or negative values are kept as written.
        /// </summary>
        [XmlAttribute]
        public int Timeout
        {
            get
            {
                return this.timeoutField;
            }
            set
            {
                this.timeoutField = value;
            }
        }

        public Proxy Proxy
        {
            get
            {
                return this.proxyField;
            }
            set
            {
                this.proxyField = value;
            }
        }
    }

    /// <summary>
    /// Type picks how the proxy is found, but CustomSettings is kept and written whatever Type
    /// says.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Proxy
    {
        private ProxyType typeField;
        private CustomSettings customSettingsField;

        [XmlAttribute]
        public ProxyType Type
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

        public CustomSettings CustomSettings
        {
            get
            {
                return this.customSettingsField;
            }
            set
            {
                this.customSettingsField = value;
            }
        }
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class CustomSettings
    {
        private string addressField;
        private int portField;
        private bool byPassProxyField;
        /// <summary>
        /// Null when the XML has no Authentication element, so readers must check it before use.
        /// </summary>
        private Authentication authenticationField;

        [XmlAttribute]
        public string Address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        /// <summary>
        /// Any int is accepted, including values outside the 0 to 65535 port range.
        /// </summary>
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
        public bool ByPassProxy
        {
            get
            {
                return this.byPassProxyField;
            }
            set
            {
                this.byPassProxyField = value;
            }
        }

        public Authentication Authentication
        {
            get
            {
                return this.authenticationField;
            }
            set
            {
                this.authenticationField = value;
            }
        }
    }

    /// <summary>
    /// Enabled is a separate flag; UserId and Password are stored whether or not it is set.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Authentication
    {
        private bool enabledField;
        private string userIdField;
        private string passwordField;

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
        public string UserId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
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
    }

    /// <summary>
    /// Enum values are written by member name, so renaming IE or CUSTOM breaks the reading of
    /// existing files.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum ProxyType
    {
        IE,
        CUSTOM
    }
}
