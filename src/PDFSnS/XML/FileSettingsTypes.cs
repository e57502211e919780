/*
 * XML-serializable pieces of the file preferences. PostFix and DefaultSourceDir have no members,
 * so they are written as empty elements and keep nothing from any attributes they are read with.
 * DefaultDestDir pairs an Enabled flag with a Value string.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class PostFix
    {
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class DefaultSourceDir
    {
    }

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class DefaultDestDir
    {
        /// <summary>
        /// Value is kept even when Enabled is false, so clearing the flag does not erase the
        /// directory.
        /// </summary>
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
    /// Prompt is the only value, so any other name in the file makes loading fail.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), XmlType(AnonymousType=true)]
    public enum IfSameOutputFileFound
    {
        Prompt
    }
}
