/*
 * Tests ZipManager's create, list, entry-detail and extract calls on temporary folders. The first
 * test writes a zip from real files and reads that one stream back several times, rewinding
 * between calls. The second builds an archive in memory with an entry whose path climbs out of the
 * target folder and checks that extraction writes nothing. Each test deletes its folder once its
 * assertions pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using PDFSnSBizRules.FileSignSeal;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    public class ZipManagerTests
    {
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ZippedFilesAreListedWithTypeAndSizeAndExtractBack()
        {
            string dir = NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.pdf"), "%PDF-1.4 body");
            File.WriteAllText(Path.Combine(dir, "sub", "notes.txt"), "hello");
            string zipPath = Path.Combine(dir, "out.zip");

            // A list naming a file that does not exist makes CreateZip return false.
            Assert.False(ZipManager.CreateZip(new List<string> { Path.Combine(dir, "missing.pdf") }, zipPath));
            Assert.True(ZipManager.CreateZip(new List<string> { Path.Combine(dir, "a.pdf"), Path.Combine(dir, "sub", "notes.txt") }, zipPath));

            using (FileStream zip = File.OpenRead(zipPath))
            {
                // Entries carry only file names, so sub/notes.txt is listed as notes.txt.
                Assert.Equal(new[] { "a.pdf", "notes.txt" }, ZipManager.GetZipFilesList(zip));
                // The stream is rewound before each further read of the same archive.
                zip.Position = 0;
                FileEntry pdf = ZipManager.GetZipEntries(zip)[0];
                Assert.Equal("a.pdf", pdf.Name);
                Assert.Equal("PDF File", pdf.Type);
                // Size is the byte count as text: "%PDF-1.4 body" is 8 + 1 + 4 = 13 characters.
                Assert.Equal("13", pdf.Size);
                zip.Position = 0;
                Assert.True(ZipManager.ExtractZip(zip, Path.Combine(dir, "x")));
            }
            // Extraction writes both files straight into x, matching the flat entry names.
            Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "x", "notes.txt")));
            Assert.Equal("%PDF-1.4 body", File.ReadAllText(Path.Combine(dir, "x", "a.pdf")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ArchiveWithEntryOutsideTheFolderIsRefusedAndNothingWritten()
        {
            string dir = NewFolder();
            var zip = new MemoryStream();
            using (var archive = new ZipFile())
            {
                archive.AddEntry("good.txt", "fine");
                // This name resolves to dir itself, one level above the out folder.
                archive.AddEntry("../evil.txt", "escaped");
                archive.Save(zip);
            }
            zip.Position = 0;

            Assert.False(ZipManager.ExtractZip(zip, Path.Combine(dir, "out")));
            // The out folder is absent even though good.txt comes first in the archive, so the
            // refusal happens before anything is extracted.
            Assert.False(Directory.Exists(Path.Combine(dir, "out")));
            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
            Directory.Delete(dir, true);
        }
    }
}
