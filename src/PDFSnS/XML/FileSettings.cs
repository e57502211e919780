/*
 * Groups four file-handling settings, each held as its own child element under FileSettings:
 * PostFix, the default source and destination directories, and the choice for when the same output
 * file is found. The class only stores the references; it checks nothing and builds no defaults,
 * so a new instance has all four null.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class FileSettings
    {
        /// <summary>
        /// When a field is null XmlSerializer writes no element for it, and an element absent on
        /// load leaves the field null, so readers must test each one for null before use.
        /// </summary>
        private PostFix postFixField;

        private DefaultSourceDir defaultSourceDirField;

        private DefaultDestDir defaultDestDirField;

        private IfSameOutputFileFound ifSameOutputFileFoundField;

        public PostFix PostFix
        {
            get
            {
                return this.postFixField;
            }
            set
            {
                this.postFixField = value;
            }
        }

        public DefaultSourceDir DefaultSourceDir
        {
            get
            {
                return this.defaultSourceDirField;
            }
            set
            {
                this.defaultSourceDirField = value;
            }
        }

        public DefaultDestDir DefaultDestDir
        {
            get
            {
                return this.defaultDestDirField;
            }
            set
            {
                this.defaultDestDirField = value;
            }
        }

        public IfSameOutputFileFound IfSameOutputFileFound
        {
            get
            {
                return this.ifSameOutputFileFoundField;
            }
            set
            {
                this.ifSameOutputFileFoundField = value;
            }
        }
    }
}
