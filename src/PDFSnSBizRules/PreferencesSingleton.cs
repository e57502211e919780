using PDFSnS.XML;

namespace PDFSnSBizRules
{
    public class PreferencesSingleton
    {   
        /// <summary>
        /// Static, so every PreferencesSingleton, including ones made with the public constructor,
        /// shares this one preferences object.
        /// </summary>
        static PDFSnSPreferences _preferences;
        
        public static PreferencesSingleton Instance
        {
            get
            {
                // The lock makes the first creation and the first file load happen once, even when
                // several threads call this together.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        // The path is built by direct concatenation, so PDFSnSAppDataPath has to
                        // end with a directory separator. The instance is kept only once the file
                        // has loaded, so a failed load is tried again on the next call.
                        _preferences = PDFSnS.XML.ObjectXMLSerializer<PDFSnS.XML.PDFSnSPreferences>.Load(PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSPreferences.xml");
                        instance = new PreferencesSingleton();
                    }
                    return instance;
                }
            }
        }
        private static PreferencesSingleton instance = null;
        private static readonly object padlock = new object();

        #region public properties

        public PDFSnSPreferences Preferences
        {
            get { return _preferences; }
            set { _preferences = value; }
        }

        #endregion

        #region public methods
        /// <summary>
        /// reloads Pss preferences
        /// </summary>
        public void Load()
        {
            // This replaces the whole object. References taken earlier from Preferences keep the
            // old data.
            _preferences = PDFSnS.XML.ObjectXMLSerializer<PDFSnS.XML.PDFSnSPreferences>.Load(PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSPreferences.xml");
        }

        /// <summary>
        /// saves PSS Preferences to file
        /// </summary>
        public void Save()
        {
            PDFSnS.XML.ObjectXMLSerializer<PDFSnS.XML.PDFSnSPreferences>.Save(_preferences, PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSPreferences.xml");
        }
        #endregion

        #region constructor
        public PreferencesSingleton()
        {
        }
        #endregion
    }
}
