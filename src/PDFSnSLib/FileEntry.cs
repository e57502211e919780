namespace PDFSnSLib
{
    /// <summary>
    /// One file of a zip listing: its name, file type and uncompressed size.
    /// </summary>
    public class FileEntry
    {
        public FileEntry(string name, string type, string size)
        {
            Name = name;
            Type = type;
            Size = size;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public string Size { get; private set; }
    }
}
