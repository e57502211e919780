/*
 * Collects application-wide toggles, fourteen booleans and one font name, for XML storage. Every
 * property is a child element of MiscSettings named after the property; a missing element on load
 * leaves a flag false and the font name null. The class holds values only and enforces no rule
 * between them.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class MiscSettings
    {
        /// <summary>
        /// No backing field has an initializer, so a freshly constructed instance has every flag
        /// false and the font name null before anything is loaded into it.
        /// </summary>
        private bool maintainActionHistoryField;
        private bool openPDFAfterOperationField;
        private bool showResultWindowField;
        private bool enableDebugLogField;
        private bool instantOperationField;
        private bool autoCloseProgressWindowField;
        private bool autoCloseFile;
        /// <summary>
        /// RightToLeft and RightToLeftFontName are stored independently; a true flag with a null
        /// name is possible and then writes no RightToLeftFontName element.
        /// </summary>
        private bool rightToLeft;
        private string rightToLeftFontName;
        private bool showInformationPanel;
        /// <summary>
        /// EnablePDFA, EnablePdfA1A and EnablePdfA1B are three separate flags; nothing here makes
        /// the two sub-flags depend on EnablePDFA or on each other, so any mix of true and false is
        /// kept exactly as stored.
        /// </summary>
        private bool enablePDFA;
        private bool enablePdfA1A;
        private bool enablePdfA1B;
        private bool reportErrorMessage;
        private bool enableWacom;

        public bool EnableWacom
        {
            get
            {
                return this.enableWacom;
            }
            set
            {
                this.enableWacom = value;
            }
        }

        public bool ReportErrorMessage
        {
            get
            {
                return this.reportErrorMessage;
            }
            set
            {
                this.reportErrorMessage = value;
            }
        }

        public bool EnablePdfA1B
        {
            get
            {
                return this.enablePdfA1B;
            }
            set
            {
                this.enablePdfA1B = value;
            }
        }

        public bool EnablePdfA1A
        {
            get
            {
                return this.enablePdfA1A;
            }
            set
            {
                this.enablePdfA1A = value;
            }
        }

        /// <summary>
        /// Property names double as XML element names and XML matching is case-sensitive, so the
        /// mixed casing of EnablePDFA and EnablePdfA1A must stay as it is for files already written
        /// to load.
        /// </summary>
        public bool EnablePDFA
        {
            get
            {
                return this.enablePDFA;
            }
            set
            {
                this.enablePDFA = value;
            }
        }

        public bool ShowInformationPanel
        {
            get
            {
                return this.showInformationPanel;
            }
            set
            {
                this.showInformationPanel = value;
            }
        }

        public bool AutoCloseFile
        {
            get
            {
                return this.autoCloseFile;
            }
            set
            {
                this.autoCloseFile = value;
            }
        }

        public bool MaintainActionHistory
        {
            get
            {
                return this.maintainActionHistoryField;
            }
            set
            {
                this.maintainActionHistoryField = value;
            }
        }
        
        public bool OpenPDFAfterOperation
        {
            get
            {
                return this.openPDFAfterOperationField;
            }
            set
            {
                this.openPDFAfterOperationField = value;
            }
        }
        
        public bool ShowResultWindow
        {
            get
            {
                return this.showResultWindowField;
            }
            set
            {
                this.showResultWindowField = value;
            }
        }
        
        public bool EnableDebugLog
        {
            get
            {
                return this.enableDebugLogField;
            }
            set
            {
                this.enableDebugLogField = value;
            }
        }
        
        public bool InstantOperation
        {
            get
            {
                return this.instantOperationField;
            }
            set
            {
                this.instantOperationField = value;
            }
        }
        
        public bool AutoCloseProgressWindow
        {
            get
            {
                return this.autoCloseProgressWindowField;
            }
            set
            {
                this.autoCloseProgressWindowField = value;
            }
        }

        public bool RightToLeft
        {
            get
            {
                return rightToLeft;
            }
            set
            {
                rightToLeft = value;
            }
        }

        /// <summary>
        /// The name is kept as plain text with no check that such a font exists; an empty string is
        /// written as an empty element, while null is left out entirely.
        /// </summary>
        public string RightToLeftFontName
        {
            get
            {
                return rightToLeftFontName;
            }
            set
            {
                rightToLeftFontName = value;
            }
        }
    }
}
