/*
 * Keeps the long-term signature options as child elements: four flags, a size limit and a hash
 * algorithm name. No property carries XmlAttribute, so each value is its own element under
 * LongTermSignature, and this class makes none of them depend on another.
 */
namespace PDFSnS.XML
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [Serializable, GeneratedCode("xsd", "2.0.50727.42"), DesignerCategory("code"), DebuggerStepThrough, XmlRoot(Namespace="", IsNullable=false), XmlType(AnonymousType=true)]
    public class LongTermSignature
    {
        private bool padespart4;
        private bool embedTimeStampsField;
        /// <summary>
        /// Element names come from the property names, so renaming AbortSigningOnTSAFailure or any
        /// sibling property changes what is written and stops files already stored from filling
        /// that value.
        /// </summary>
        private bool abortSigningOnTSAFailure;
        private bool embedRevocationInfoField;
        /// <summary>
        /// MaxCRLEmbedSizeKBs is a plain int with no range check; a missing element leaves it at 0,
        /// and negative values are kept as given.
        /// </summary>
        private int maxCRLEmbedSizeKBs;
        /// <summary>
        /// HashAlgorithm is free text, not an enum, so any string is accepted on load; a null value
        /// writes no element.
        /// </summary>
        private string hashAlgorithmField;

        public bool PAdESPart4
        {
            get
            {
                return this.padespart4;
            }
            set
            {
                this.padespart4 = value;
            }
        }

        public bool EmbedTimeStamps
        {
            get
            {
                return this.embedTimeStampsField;
            }
            set
            {
                this.embedTimeStampsField = value;
            }
        }
        
        public bool EmbedRevocationInfo
        {
            get
            {
                return this.embedRevocationInfoField;
            }
            set
            {
                this.embedRevocationInfoField = value;
            }
        }
        
        public bool AbortSigningOnTSAFailure
        {
            get
            {
                return this.abortSigningOnTSAFailure;
            }
            set
            {
                this.abortSigningOnTSAFailure = value;
            }
        }
        
        public int MaxCRLEmbedSizeKBs
        {
            get
            {
                return this.maxCRLEmbedSizeKBs;
            }
            set
            {
                this.maxCRLEmbedSizeKBs = value;
            }
        }
        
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
    }
}
