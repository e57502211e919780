/*
 * Drives EmptySignatureFieldInputForm over generated PDFs using the CreateNewField settings of the
 * loaded preferences. Choose shows the form modally inside ModalDialogs.Answer and hands each form
 * that opens to a callback. The callback works the form's controls, found by name through
 * SigningDialogTests.Get, and then closes it or clicks OK. Tests change the live preference
 * objects through NewField, and Dispose reloads the preferences after every test so those edits do
 * not carry over.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PDFSnSBizRules;
using PDFSnSLib;
using Xunit;

namespace PDFSnS.Tests
{
    public class EmptySignatureFieldTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so this reload
        /// discards edits such as the PageNos change in the theory.
        /// </summary>
        public void Dispose()
        {
            PreferencesSingleton.Instance.Load();
        }

        /// <summary>
        /// This reads through the singleton, so changes made here are the settings the form sees
        /// when it opens.
        /// </summary>
        static PDFSnS.XML.CreateNewField NewField
        {
            get { return PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField; }
        }

        /// <summary>
        /// The form is returned after ShowDialog ends, so its DialogResult and EmptySignatureField
        /// can be checked.
        /// </summary>
        static EmptySignatureFieldInputForm Choose(string pdf, Action<Form> answer)
        {
            return ModalDialogs.Answer(() =>
            {
                EmptySignatureFieldInputForm frm = new EmptySignatureFieldInputForm(pdf);
                frm.ShowDialog();
                return frm;
            }, answer);
        }

        [Fact]
        public void APreferredLocationOnCheckedPagesPreviewsInProportionAndIsReturned()
        {
            // A three-page PDF, so the page list has three entries.
            string pdf = SigningDialogTests.MakePdf(3);
            EmptySignatureFieldInputForm result = Choose(pdf, form =>
            {
                Get<ListBox>(form, "lstSavedFieldLocations").SelectedIndex = 5;
                // Selecting the location moves the page combo to index 3 and checks only the first
                // page.
                Assert.Equal(3, Get<ComboBox>(form, "cboPages").SelectedIndex);
                CheckedListBox pages = Get<CheckedListBox>(form, "chklstPages");
                Assert.Equal(new[] { 0 }, pages.CheckedIndices.Cast<int>());
                Bitmap preview = (Bitmap)Get<PictureBox>(form, "picPreview").Image;
                // The preview scales PDF points on a 612 by 792 page to pixels. For a preview 306
                // pixels wide, x is 25 and width is 100.
                int x = (int)(50.0 / 612 * preview.Width), y = (int)(50.0 / 792 * preview.Height);
                int width = (int)(200.0 / 612 * preview.Width), height = (int)(100.0 / 792 * preview.Height);
                // The border pixel at the far corner must be black and the middle of the field
                // white, which places the rectangle in proportion.
                Assert.Equal(Color.Black.ToArgb(), preview.GetPixel(x + width, y + height).ToArgb());
                Assert.Equal(Color.White.ToArgb(), preview.GetPixel(x + width / 2, y + height / 2).ToArgb());
                // Checking index 2 adds page 3, so the returned Pages are 1 and 3.
                pages.SetItemChecked(2, true);
                Get<Button>(form, "btnOK").PerformClick();
            });

            Assert.Equal(DialogResult.OK, result.DialogResult);
            EmptySignatureField field = result.EmptySignatureField;
            Assert.Equal("Page 1 margin", field.Name);
            Assert.Equal(SignaturePosition.DefaultSignaturePosition.CUSTOM, field.Position.Position);
            // The rectangle is returned in page units, not preview pixels.
            Assert.Equal(new RectangleF(50, 50, 200, 100), field.Position.Rect);
            Assert.Equal(SignaturePosition.PageType.ANY, field.Position.Page);
            Assert.Equal(new[] { 1, 3 }, field.Position.Pages);
            File.Delete(pdf);
        }

        [Fact]
        public void AFixedLocationIsAskedForThenTakesTheLastPage()
        {
            string pdf = SigningDialogTests.MakePdf(3);
            string message = null;
            EmptySignatureFieldInputForm result = Choose(pdf, form =>
            {
                // The only other form opened here is the message box. Its text is read from a
                // private field, and closing it lets the queued clicks continue.
                if (!(form is EmptySignatureFieldInputForm))
                {
                    message = Get<string>(form, "msgbox_text");
                    form.Close();
                    return;
                }
                // The clicks are queued with BeginInvoke so they run from the form's message loop
                // after this callback returns. The first OK, with nothing selected, opens the
                // message box and leaves DialogResult at None.
                Get<ListBox>(form, "lstSavedFieldLocations").ClearSelected();
                form.BeginInvoke((Action)(() =>
                {
                    Get<Button>(form, "btnOK").PerformClick();
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    // Location 1 with page choice 1 is expected to give "signature-1" at TOP_RIGHT
                    // on the last page, which is page 3 of 3.
                    Get<ListBox>(form, "lstSavedFieldLocations").SelectedIndex = 1;
                    Get<ComboBox>(form, "cboPages").SelectedIndex = 1;
                    Get<Button>(form, "btnOK").PerformClick();
                }));
            });

            Assert.Equal("Please select a saved field location.", message);
            Assert.Equal(DialogResult.OK, result.DialogResult);
            Assert.Equal("signature-1", result.EmptySignatureField.Name);
            Assert.Equal(SignaturePosition.DefaultSignaturePosition.TOP_RIGHT, result.EmptySignatureField.Position.Position);
            Assert.Equal(SignaturePosition.PageType.LAST, result.EmptySignatureField.Position.Page);
            Assert.Equal(new[] { 3 }, result.EmptySignatureField.Position.Pages);
            File.Delete(pdf);
        }

        [Theory]
        [InlineData("1,5", new[] { 0 })]
        [InlineData(",1", new[] { 0 })]
        [InlineData("", new int[0])]
        public void PagesTheDocumentLacksAndEmptyEntriesOfAPreferredLocationAreSkipped(string pageNos, int[] checkedPages)
        {
            string pdf = SigningDialogTests.MakePdf(3);
            // PageNos is set before the form opens. "1,5" names page 5, which a three-page file
            // lacks; ",1" has an empty entry; "" checks nothing. In every case the preview must
            // still be drawn.
            NewField.PreferredSignatures[0].SignOnPages.PageNos = pageNos;
            EmptySignatureFieldInputForm result = Choose(pdf, form =>
            {
                Get<ListBox>(form, "lstSavedFieldLocations").SelectedIndex = 5;
                Assert.Equal(checkedPages, Get<CheckedListBox>(form, "chklstPages").CheckedIndices.Cast<int>());
                Assert.NotNull(Get<PictureBox>(form, "picPreview").Image);
                // Closing without OK leaves EmptySignatureField null.
                form.Close();
            });

            Assert.Null(result.EmptySignatureField);
            File.Delete(pdf);
        }

        [Fact]
        public void ReopenedAfterAnOpeningWithoutFixedLocationsItStillStartsOnTheFirstFixedOne()
        {
            string pdf = SigningDialogTests.MakePdf(1);
            PDFSnS.XML.FixedSignature[] fixedSignatures = NewField.FixedSignatures;
            // A first opening with no fixed locations is followed by a second one with them
            // restored. The form must again start on the first fixed location, TOP_LEFT.
            NewField.FixedSignatures = new PDFSnS.XML.FixedSignature[0];
            Choose(pdf, form => form.Close());
            NewField.FixedSignatures = fixedSignatures;

            EmptySignatureFieldInputForm result = Choose(pdf, form => Get<Button>(form, "btnOK").PerformClick());

            Assert.Equal(SignaturePosition.DefaultSignaturePosition.TOP_LEFT, result.EmptySignatureField.Position.Position);
            File.Delete(pdf);
        }

        static T Get<T>(object form, string name)
        {
            return SigningDialogTests.Get<T>(form, name);
        }
    }
}
