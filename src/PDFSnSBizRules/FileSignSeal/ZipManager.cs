/*
 * Wraps DotNetZip's ZipFile for four jobs: building an archive from files, extracting an archive
 * from a stream after checking that every entry stays inside the destination, and listing either
 * entry names or entry details. CreateZip and ExtractZip turn any exception into a false result.
 * The listing methods let exceptions from reading the stream reach the caller.
 */
using System;
using System.Collections.Generic;
using Ionic.Zip;
using PDFSnSLib;
using PDFSnSBizRules;
using System.IO;

using Microsoft.Win32;


namespace PDFSnSBizRules.FileSignSeal
{
    public class ZipManager
    {
        public static bool CreateZip(List<string> filenames, string zipFileToCreate)
        {
            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    foreach (String filename in filenames)
                    {
                        // Entries are stored by bare file name without folders, so C:\a\x.pdf and
                        // C:\b\x.pdf both map to x.pdf in the archive. Any exception, from adding
                        // or from saving, ends in false.
                        zip.AddFile(filename).FileName = Path.GetFileName(filename);
                    }

                    zip.Save(zipFileToCreate);
                    return true;
                }
            }
            catch (Exception )
            {
                return false;
            }
        }

        public static bool ExtractZip(Stream source, String destination)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(source))
                {
                    foreach (ZipEntry entry in zip)
                    {
                        // All entries are checked before anything is written, so one escaping name
                        // rejects the whole archive and no file is extracted.
                        if (!IsInsideFolder(destination, entry.FileName))
                        {
                            Console.Error.WriteLine("entry outside destination folder: " + entry.FileName);
                            return false;
                        }
                    }
                    zip.ExtractAll(destination);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("exception: " + ex);
                return false;
            }
            return true;
        }

        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            // An empty destination means the current directory. Example: destination C:\out with
            // the entry ../x.txt resolves to C:\x.txt, which is outside C:\out\, so the check
            // fails. An absolute entry such as C:\x.txt replaces the root in Path.Combine and
            // fails the same way.
            string root = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator stops a sibling folder such as C:\outside from passing the
            // prefix test for C:\out.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(root, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public static List<string> GetZipFilesList(Stream source)
        {
            List<string> lstRetVal = new List<string>();

            using (ZipFile zip = ZipFile.Read(source))
            {
                foreach (string strName in zip.EntryFileNames)
                {
                    lstRetVal.Add(strName);
                }
                return lstRetVal;
            }
        }

        public static List<FileEntry> GetZipEntries(Stream source)
        {
            List<FileEntry> lstRetVal = new List<FileEntry>();

            using (ZipFile zip = ZipFile.Read(source))
            {
                foreach (ZipEntry e in zip)
                {
                    // The file type comes from the extension through PDFUtils.GetFileType, and the
                    // size is the uncompressed byte count as a string.
                    lstRetVal.Add(new FileEntry(e.FileName, PDFUtils.GetFileType(Path.GetExtension(e.FileName)),
                        e.UncompressedSize.ToString()));
                }
                return lstRetVal;
            }
        }
    }
}
