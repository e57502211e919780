namespace PDFSnS.XML
{
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Load throws when the file is missing or does not hold a T.
    /// </summary>
    public static class ObjectXMLSerializer<T> where T : class
    {
        public static T Load(string path)
        {
            using (var reader = new StreamReader(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static void Save(T obj, string path)
        {
            using (var writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
            }
        }
    }
}
