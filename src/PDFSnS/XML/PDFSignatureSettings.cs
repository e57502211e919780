namespace PDFSnS.XML
{
	using System;
    using PDFSnS.EnumeratedLists;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	[XmlRootAttribute(Namespace="", IsNullable=false)]
	public class PDFSignatureSettings
	{
		private string _defaultHashAlgo;
        private Signature signatureField;
		
		private SigVerification sigVerificationField;
		
		private SignatureAppearances signatureAppearancesField;
		
        private bool verifySignatureOnPDFOpenField;
 
        private bool refreshKeyStoreOnVerifyField;
			
        private bool deleteOriginalFileField;

        private SignatureAlgorithms signatureAlgorithm;

        private int dictionarySizeField;

		public Signature Signature
		{
			get 
            {
                return this.signatureField;
			}
			set 
            {
                this.signatureField = value;
			}
		}
		
		public SigVerification SigVerification
		{
			get 
            {
                return this.sigVerificationField;
			}
			set 
            {
                this.sigVerificationField = value;
			}
		}
		
		public SignatureAppearances SignatureAppearances
		{
			get 
            {
                return this.signatureAppearancesField;
			}
			set 
            {
                this.signatureAppearancesField = value;
			}
		}

        [XmlAttribute()]
        public string DefaultHashAlgorithm
        {
            get 
            {
                return _defaultHashAlgo;
            }
            set 
            {
                _defaultHashAlgo = value;
            }
        }
		[XmlAttribute()]
		public bool VerifySignatureOnPDFOpen
		{
			get 
            {
                return this.verifySignatureOnPDFOpenField;
			}
			set 
            {
                this.verifySignatureOnPDFOpenField = value;
			}
		}
		
		[XmlAttribute()]
		public bool RefreshKeyStoreOnVerify
		{
			get 
            {
                return this.refreshKeyStoreOnVerifyField;
			}
			set 
            {
                this.refreshKeyStoreOnVerifyField = value;
			}
		}
		
		[XmlAttribute()]
		public bool DeleteOriginalFile
		{
			get 
            {
                return this.deleteOriginalFileField;
			}
			set 
            {
                this.deleteOriginalFileField = value;
			}
		}

        [XmlAttribute()]
        public SignatureAlgorithms SignatureAlgorithm
        {
            get
            {
                return this.signatureAlgorithm;
            }
            set
            {
                this.signatureAlgorithm = value;
            }
        }

        [XmlAttribute()]
        public int DictionarySize
        {
            get
            {
                return this.dictionarySizeField;
            }
            set
            {
                this.dictionarySizeField = value;
            }
        }
    }
}
