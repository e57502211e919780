/*
 * Holds settings for the OU part of a certificate subject: ShowId and Separator as string
 * attributes and a list of OU keys as nested elements.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class Subject_OU
    {
        private string _showID;

        private string _separator;

        /// <summary>
        /// XmlArrayItem makes OUKeys serialize as an OUKeys element holding one OUKey child per
        /// string, such as
        /// &lt;OUKeys&gt;&lt;OUKey&gt;a&lt;/OUKey&gt;&lt;OUKey&gt;b&lt;/OUKey&gt;&lt;/OUKeys&gt;; a
        /// null array writes no OUKeys element. ShowId is a string, not a bool, so any text is
        /// accepted there.
        /// </summary>
        private string[] _lstKeys;

        [XmlAttribute]
        public string ShowId
        {
            get
            {
                return _showID;
            }
            set
            {
                _showID = value;
            }
        }

        [XmlAttribute]
        public string Separator
        {
            get
            {
                return _separator;
            }
            set
            {
                _separator = value;
            }
        }

        [XmlArrayItem("OUKey", IsNullable=false)]
        public string[] OUKeys
        {
            get
            {
                return _lstKeys;
            }
            set
            {
                _lstKeys = value;
            }
        }
    }
}
