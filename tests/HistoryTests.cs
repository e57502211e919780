/*
 * Round-trips HistoryItem lists through History's XML file functions on temporary paths and checks
 * their failure paths. A save to a folder that does not exist and a load of a missing file each
 * show a form, which ModalDialogs.Answer reads and closes. After that the save leaves the caller's
 * list untouched and the load returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class HistoryTests
    {
        [Fact]
        public void SavedHistoryLoadsBackWithEveryField()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var items = new List<HistoryItem>
            {
                new HistoryItem { OperationTime = new DateTime(2026, 3, 4, 15, 6, 7), SignerName = "Ann", FileName = "a.pdf", FilePath = "/tmp/a.pdf", Action = HistoryItem.PDFSnSAction.SignAndSeal, Status = HistoryItem.PDFSnSActionStatus.Failure },
                new HistoryItem { OperationTime = new DateTime(2025, 12, 31, 23, 59, 58), SignerName = "Bob", FileName = "b.pdf", FilePath = "/tmp/b.pdf", Action = HistoryItem.PDFSnSAction.Seal, Status = HistoryItem.PDFSnSActionStatus.Success }
            };
            // Both items are written to a new file and read back. Order and every field, down to
            // the second of OperationTime, must survive.
            History.SaveHistoryItems(items, path);

            List<HistoryItem> loaded = History.Load(path);

            Assert.Equal(2, loaded.Count);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(items[i].OperationTime, loaded[i].OperationTime);
                Assert.Equal(items[i].SignerName, loaded[i].SignerName);
                Assert.Equal(items[i].FileName, loaded[i].FileName);
                Assert.Equal(items[i].FilePath, loaded[i].FilePath);
                Assert.Equal(items[i].Action, loaded[i].Action);
                Assert.Equal(items[i].Status, loaded[i].Status);
            }
            File.Delete(path);
        }

        [Fact]
        public void SavingOneItemKeepsTheRecordsAlreadyInTheFile()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            History.SaveHistoryItems(new List<HistoryItem> { new HistoryItem { SignerName = "Ann", FileName = "a.pdf" } }, path);

            // The single-item save appends to the records already on disk, keeping them first.
            History.SaveHistoryItem(new HistoryItem { SignerName = "Bob", FileName = "b.pdf" }, path);

            Assert.Equal(new[] { "a.pdf", "b.pdf" }, History.Load(path).ConvertAll(i => i.FileName));
            File.Delete(path);
        }

        [Fact]
        public void AFailedSaveKeepsTheItemsAfterItsMessage()
        {
            var items = new List<HistoryItem> { new HistoryItem { FileName = "a.pdf" } };
            string shown = null;
            // The GUID folder is never created, so the save fails and shows its message.
            ModalDialogs.Answer(() => History.SaveHistoryItems(items, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "history.xml")),
                form => { shown = form.Text; form.Close(); });

            Assert.Equal("PDF Sign & Seal", shown);
            // The failed save must not remove items from the caller's list.
            Assert.Single(items);
        }

        [Fact]
        public void MissingHistoryFileGivesEmptyListAfterItsMessage()
        {
            string shown = null;
            // A fresh GUID name guarantees that the file is missing.
            List<HistoryItem> loaded = ModalDialogs.Answer(
                () => History.Load(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")),
                form => { shown = form.Text; form.Close(); });

            Assert.Empty(loaded);
            Assert.Equal("PDF Sign & Seal", shown);
        }
    }
}
