/*
 * Loads the product's branding text and images once from a resource file under the install path
 * and shares them through a single lazily built instance. The first read of Instance runs the
 * constructor under a lock. The constructor streams every resource entry and copies the ones whose
 * keys it knows into fields, leaving the rest at null or false. All properties are plain
 * read-write wrappers over those fields, so values can be changed after loading, and every holder
 * of the shared instance sees the change.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Collections;
using System.Resources;
using PDFSnSBizRules;


namespace PDFSnS
{
    public class BrandingInfo
    {
        #region class members

        /// <summary>
        /// Stays null until the first read of Instance succeeds. If the constructor throws, for
        /// example because the resource file is missing, it remains null and the next read tries
        /// again.
        /// </summary>
        private static BrandingInfo instance= null;
        /// <summary>
        /// Shared lock object, so two threads making the first read cannot both build an instance.
        /// </summary>
        private static readonly object padlock = new object();

        #endregion

        #region properties

        /* Member objects
         */
        private string _companyName;
        private string _webSiteLink;
        private string _supportAddress;
        private string _copyRights;

        /// <summary>
        /// The three images are null when their key is absent or the entry is not a Bitmap, because
        /// the constructor assigns them with as.
        /// </summary>
        private System.Drawing.Image _bannerImage;
        private System.Drawing.Image _companyLogo;
        private System.Drawing.Image _verificationBanner;

        private string _feedBack;
        private string _orderingInformnation;
        private string _freeCertficate;
        private string _aboutThisService;
        private string requestOtherLanguages;

        /// <summary>
        /// False unless the resource file holds a Brand entry set to true.
        /// </summary>
        private bool _brand;

        /// <summary>
        /// Every call takes the lock, not only the first, so all reads are serialized; the
        /// constructor, and with it the file read, runs inside the lock.
        /// </summary>
        public static BrandingInfo Instance
        {
            get
            {
                lock (padlock)//on lock, when another thread wants to access wait untile the running thread finished it's work.
                {                    
                    if (instance==null)  // is it necessary to create an instance !
                    {
                        instance=new BrandingInfo();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// The company providing the service
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        /// <summary>
        /// The Web site URL for information about the service
        /// </summary>
        public string WebSiteLink
        {
            get { return _webSiteLink; }
            set { _webSiteLink = value; }
        }

        /// <summary>
        /// An email address for user support for the service.
        /// </summary>
        public string SupportAddress
        {
            get { return _supportAddress; }
            set { _supportAddress = value; }
        }

        public string CopyRights
        {
            get { return _copyRights; }
            set { _copyRights = value; }
        }

        /// <summary>
        /// This banner will be shown to all users of the Sign&Seal Client application
        /// </summary>
        public System.Drawing.Image BannerImage
        {
            get { return _bannerImage; }
            set { _bannerImage = value; }
        }

        public System.Drawing.Image VerificationBanner
        {
            get { return _verificationBanner; }
            set { _verificationBanner = value; }
        }

        /// <summary>
        /// Emails should be given for feedback with ; as a separator in case of multiple emails
        /// </summary>
        public String FeedBack
        {
            get { return _feedBack; }
            set { _feedBack = value; }
        }

        /// <summary>
        /// Information about ordering certificates
        /// </summary>
        public string OrderingInformnation
        {
            get { return _orderingInformnation; }
            set { _orderingInformnation = value; }
        }

        /// <summary>
        /// A description about what certificates between different options is free.
        /// </summary>
        public String FreeCertficate
        {
            get { return _freeCertficate; }
            set { _freeCertficate = value; }
        }

        public bool Brand
        {
            get { return _brand; }
            set { _brand = value; }
        }
      
        public System.Drawing.Image CompanyLogo
        {
            get { return _companyLogo; }
            set { _companyLogo = value; }
        }

        public string AboutThisService
        {
            get { return _aboutThisService; }
            set { _aboutThisService = value; }
        }

        public string RequestOtherLanguages
        {
            get { return requestOtherLanguages; }
            set { requestOtherLanguages = value; }
        }
        #endregion

        #region cons & methods
        /* Constructor
         */
        public BrandingInfo()
        {            
            // Each construction, including a direct new outside Instance, opens and reads the file
            // again. FileMode.Open throws when the file does not exist, and ResourceReader throws
            // unless the stream holds binary .resources data, whatever the file extension. Both
            // usings close the reader and the stream after the loop or on an exception.
            using (Stream mStream = new System.IO.FileStream(PDFUtils.InstallPath + "\\Branding\\Branding.dll", FileMode.Open, FileAccess.Read))//read the Branding.dll file
            using (ResourceReader rr = new ResourceReader(mStream))
            foreach (DictionaryEntry entry in rr)
            {
                // Keys are matched exactly and case-sensitively. Entries with any other key fall
                // to default and are skipped, and if a key occurs twice the later entry wins.
                switch (entry.Key.ToString())
                {
                    case "CompanyName":
                        // ToString is called on the stored value, so an entry stored with a null
                        // value throws here and aborts construction.
                        this._companyName = entry.Value.ToString();
                        break;
                    // Some resource keys differ from the property names: this one is WebsiteLink
                    // for WebSiteLink, and OnlineVerificationBanner feeds VerificationBanner, so
                    // resource files must use the keys as written here.
                    case "WebsiteLink":
                        this._webSiteLink = entry.Value.ToString();
                        break;
                    case "SupportAddress":
                        this._supportAddress = entry.Value.ToString();
                        break;
                    case "CopyRights":
                        this._copyRights = entry.Value.ToString();
                        break;
                    case "BannerImage":
                        this._bannerImage = entry.Value as System.Drawing.Bitmap;
                        break;
                    case "CompanyLogo":
                        this._companyLogo = entry.Value as System.Drawing.Bitmap;
                        break;
                    case "OnlineVerificationBanner":
                        this._verificationBanner = entry.Value as System.Drawing.Bitmap;
                        break;
                    case "FeedBack":
                        this._feedBack = entry.Value.ToString();
                        break;
                    case "OrderingInformation":
                        this._orderingInformnation = entry.Value.ToString();
                        break;
                    case "FreeCertificate":
                        this._freeCertficate = entry.Value.ToString();
                        break;
                    case "RequestOtherLanguages":
                        this.requestOtherLanguages = entry.Value.ToString();
                        break;
                    case "AboutThisService":
                        this._aboutThisService = entry.Value.ToString();
                        break;
                    case "Brand":
                        // An unboxing cast: an entry that is not a boxed bool throws
                        // InvalidCastException, and the instance is not created.
                        this._brand = (bool)entry.Value;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
