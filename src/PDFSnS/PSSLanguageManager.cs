using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace PDFSnS
{
    /// <summary>
    /// Texts shown to users, by key. The English table is Language/en.txt, embedded in the
    /// assembly: one KEY=text a line, "\n" in a text stands for a line break. A key missing from
    /// the table is returned as its own text.
    /// </summary>
    public class PSSLanguageManager
    {
        private static readonly PSSLanguageManager instance = new PSSLanguageManager();

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static PSSLanguageManager Instance
        {
            get { return instance; }
        }

        private PSSLanguageManager()
        {
            using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("PDFSnS.Language.en.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                        _texts[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n");
                }
            }
        }

        public string this[string key]
        {
            get
            {
                string text;
                return _texts.TryGetValue(key, out text) ? text : key;
            }
        }
    }
}
