/*
 * Groups the settings for four certificate subject parts, CN, O, DN and OU, each as its own child
 * element, with a Separator string kept as an attribute of SignedBy.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class SignedBy
    {
        /// <summary>
        /// This Separator belongs to SignedBy itself and is separate from the Separator attribute
        /// on Subject_OU; the two are stored and read independently.
        /// </summary>
        private string _separator;

        /// <summary>
        /// Each subject part is a reference that starts null; a null part writes no element, and an
        /// element absent on load leaves the part null, so callers must check before reading its
        /// settings.
        /// </summary>
        private Subject_CN _subjectCnObj;

        private Subject_O _subjectOObj;

        private Subject_DN _subjectDnobj;

        private Subject_OU _subjectOUObj;

        [XmlAttribute]
        public string Separator
        {
            get
            {
                return this._separator;
            }
            set
            {
                this._separator = value;
            }
        }

        public Subject_CN Subject_CN
        {
            get
            {
                return this._subjectCnObj;
            }
            set
            {
                this._subjectCnObj = value;
            }
        }

        public Subject_O Subject_O
        {
            get
            {
                return this._subjectOObj;
            }
            set
            {
                this._subjectOObj = value;
            }
        }

        public Subject_DN Subject_DN
        {
            get
            {
                return this._subjectDnobj;
            }
            set
            {
                this._subjectDnobj = value;
            }
        }

        public Subject_OU Subject_OU
        {
            get
            {
                return this._subjectOUObj;
            }
            set
            {
                this._subjectOUObj = value;
            }
        }
    }
}
