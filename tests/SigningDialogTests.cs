/*
 * Drives the signing dialog through its Windows Forms controls to check what it refuses and what
 * it writes back into the shared preferences. Each test makes a throwaway PDF with MakePdf and
 * opens the dialog through Sign. The test's callback is handed the forms that come up (the signing
 * form, and in some tests the preview or a save dialog) and reaches private controls by reflection
 * through Get. The constructor puts a fresh signer certificate into the user store. Dispose
 * removes it and loads the preferences again, so a change made by one test does not carry over to
 * the next.
 */
using System;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PDFSnS.XML;
using PDFSnSBizRules;
using PdfDocument = PDFSnSLib.PdfDocument;
using Xunit;
using KeyUsage = Org.BouncyCastle.Asn1.X509.KeyUsage;

namespace PDFSnS.Tests
{
    public class SigningDialogTests : IDisposable
    {
        /// <summary>
        /// Not readonly: the no-certificate test disposes it early and sets it to null, which
        /// Dispose checks before disposing.
        /// </summary>
        TestCertificates _certs = new TestCertificates();
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own newly made
        /// signing certificate with the usage bits a signer needs.
        /// </summary>
        readonly TestCertificates.Made _signer = TestCertificates.Make("CN=PDFSnS Test Signer", KeyUsage.DigitalSignature | KeyUsage.NonRepudiation);
        readonly PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public SigningDialogTests()
        {
            _certs.Add(_signer);
        }

        public void Dispose()
        {
            if (_certs != null)
                _certs.Dispose();
            // Without this reload, values a test saved into the singleton would still be there for
            // the next test.
            PreferencesSingleton.Instance.Load();
        }

        /// <summary>
        /// Read afresh on each use, so it follows whatever object the singleton holds at that
        /// moment.
        /// </summary>
        static PDFSnS.XML.SignatureField Field
        {
            get { return PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField; }
        }

        /// <summary>
        /// A made PDF of Letter pages; each blank signature field is given as "name@page".
        /// </summary>
        internal static string MakePdf(int pages, params string[] blankFields)
        {
            // A GUID name keeps each made PDF apart; the caller deletes it after the test.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            Document doc = new Document(iTextSharp.text.PageSize.Letter);
            PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(path, FileMode.Create));
            doc.Open();
            for (int page = 1; page <= pages; page++)
            {
                if (page > 1)
                    doc.NewPage();
                doc.Add(new Paragraph("Page " + page));
                // Fields are picked by their "@page" suffix and named by cutting at the last '@';
                // e.g. "Sig 2@2" becomes a field named "Sig 2" on page 2.
                foreach (string field in blankFields.Where(f => f.EndsWith("@" + page)))
                {
                    PdfFormField sig = PdfFormField.CreateSignature(writer);
                    sig.FieldName = field.Substring(0, field.LastIndexOf('@'));
                    // Every blank field gets the same rectangle, 200 by 100 points near the top
                    // left of the Letter page, and is printable.
                    sig.SetWidget(new iTextSharp.text.Rectangle(72, 600, 272, 700), PdfAnnotation.HighlightInvert);
                    sig.Flags = PdfAnnotation.FLAGS_PRINT;
                    writer.AddAnnotation(sig);
                }
            }
            doc.Close();
            return path;
        }

        internal static T Get<T>(object form, string name)
        {
            // Reads a private instance field of the form's own type by name; a wrong name makes
            // GetField return null and the call throw NullReferenceException, and a wrong T throws
            // InvalidCastException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Opens the signing dialog on the file as the program's start does and answers it.
        /// </summary>
        static PDFSnSSigningfrm Sign(string pdf, Action<Form> answer, bool rightClick = true, PdfDocument.CertifyLevel certifyLevel = PdfDocument.CertifyLevel.NotCertified, bool signNSeal = false)
        {
            return ModalDialogs.Answer(() =>
            {
                // The form is built and filled inside the callback handed to ModalDialogs.Answer,
                // and ShowDialog blocks until the answer closes it; the filled form is returned so
                // its DialogResult, OverWrite and NewLocation can be checked.
                PDFSnSSigningfrm frm = new PDFSnSSigningfrm(PreferencesSingleton.Instance.Preferences.SigningSettings, rightClick);
                frm.CertifyLevel = certifyLevel;
                frm.IsSignNSeal = signNSeal;
                frm.FileName = pdf;
                frm.Tag = pdf;
                // PageCount and sigFields are read from the PDF itself, so the page list and the
                // blank-field tree the tests inspect follow from how MakePdf built the file.
                frm.PageCount = PDFUtils.GetPageCount(pdf);
                frm.sigFields = PDFUtils.EnumerateSignatureFields(pdf);
                frm.ShowDialog();
                return frm;
            }, answer);
        }

        [Fact]
        public void SignAndSaveWritesTheChosenPreferredFieldPagesAndDetails()
        {
            string pdf = MakePdf(3);
            bool previewed = false;
            PDFSnSSigningfrm result = Sign(pdf, form =>
            {
                // The preview window opened by btnPreview comes back into this same callback, told
                // apart by its type, checked and closed at once.
                if (form is PDFSnSViewAppearance)
                {
                    previewed = true;
                    Bitmap page = (Bitmap)Get<PictureBox>(form, "picPage").Image;
                    // Collects every exactly gray pixel of the rendered page as the drawn border;
                    // its largest x and largest y must both lie in the first half, so the chosen
                    // location shows in the upper-left quarter of the preview.
                    Point[] border = (from x in Enumerable.Range(0, page.Width) from y in Enumerable.Range(0, page.Height)
                                      where page.GetPixel(x, y).ToArgb() == Color.Gray.ToArgb() select new Point(x, y)).ToArray();
                    Assert.True(border.Max(p => p.X) < page.Width / 2 && border.Max(p => p.Y) < page.Height / 2);
                    form.Close();
                    return;
                }
                ComboBox certs = Get<ComboBox>(form, "cmbSignerCert");
                Assert.Contains("PDFSnS Test Signer", certs.Items.Cast<object>().Select(o => o.ToString()));
                Assert.Equal(new[] { "Default" }, Get<ComboBox>(form, "cmbSigAppearance").Items.Cast<string>());
                Assert.Equal(5, Get<ComboBox>(form, "cmbSigningReason").Items.Count);
                // BeginInvoke queues the selections on the form's thread and lets the answer
                // return at once; the preview opened by btnPreview then reaches the callback as a
                // form of its own.
                form.BeginInvoke((Action)(() =>
                {
                    certs.SelectedItem = certs.Items.Cast<object>().First(o => o.ToString() == "PDFSnS Test Signer");
                    ListBox fields = Get<ListBox>(form, "lstNewSigField"), pages = Get<ListBox>(form, "lstPageSelection");
                    // The assertions below expect index 5 of the new-field list to pick the
                    // preferred location "Page 1 margin"; on the page list, page n sits at index n
                    // + 2, so index 5 is page 3.
                    fields.SelectedIndex = 5;
                    pages.ClearSelected();
                    pages.SetSelected(5, true);
                    Get<CheckBox>(form, "chkCertifySig").Checked = true;
                    // Index 1 of the certify list is expected to be saved as Allow.ONLFORMFILL.
                    Get<ComboBox>(form, "cmbCertifySig").SelectedIndex = 1;
                    Get<ComboBox>(form, "cmbSigningReason").Text = "I have reviewed this document";
                    Get<TextBox>(form, "txtSigningLocation").Text = "Lab";
                    Get<TextBox>(form, "txtContactInfo").Text = "signer@example.org";
                    Get<Button>(form, "btnPreview").PerformClick();
                    Get<Button>(form, "btnSignSave").PerformClick();
                }));
            });

            // The dialog writes the choices into the shared preferences, so the checks read them
            // from there rather than from the form.
            SigningSettings s = PreferencesSingleton.Instance.Preferences.SigningSettings;
            PDFSnS.XML.SignatureField field = s.PDFSignatureSettings.Signature.SignatureField;
            Assert.True(previewed);
            Assert.Equal(DialogResult.OK, result.DialogResult);
            Assert.True(result.OverWrite);
            Assert.Equal(SignatureFieldType.NewField, field.Type);
            Assert.Equal(CreateNewFieldUse.Preferred, field.CreateNewField.Use);
            Assert.Equal("Page 1 margin", field.CreateNewField.Default);
            Assert.Equal(PageType.any, field.CreateNewField.PreferredSignatures[0].SignOnPages.PageType);
            // Page 3 alone is stored as "3," with a trailing comma.
            Assert.Equal("3,", field.CreateNewField.PreferredSignatures[0].SignOnPages.PageNos);
            Assert.True(field.CertifiedSignatures.Enabled);
            Assert.Equal(Allow.ONLFORMFILL, field.CertifiedSignatures.Allow);
            Assert.Equal("I have reviewed this document", s.PDFSignatureSettings.Signature.DefaultAdditionalInfo.Reason);
            Assert.Equal("Lab", s.PDFSignatureSettings.Signature.DefaultAdditionalInfo.Location);
            Assert.Equal("signer@example.org", s.PDFSignatureSettings.Signature.DefaultAdditionalInfo.ContactInfo);
            Assert.Equal(DefaultSignerAliasType.THUMBPRINT, s.Signer.DefaultSignerAlias.Type);
            Assert.Equal(_signer.Cert.Thumbprint, s.Signer.DefaultSignerAlias.Value);
            File.Delete(pdf);
        }

        [Fact]
        public void SignAndSaveAsAsksForTheFileAndSetsNewLocation()
        {
            string pdf = MakePdf(1), target = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            // With no saved default signer, index 0 is chosen in the answer, and the alias saved
            // afterwards must be this test's certificate.
            PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias = null;
            PDFSnSSigningfrm result = Sign(pdf, form =>
            {
                if (form is PDFSnSSigningfrm)
                {
                    Get<ComboBox>(form, "cmbSignerCert").SelectedIndex = 0;
                    // Sign & Save As is clicked through BeginInvoke; the file dialog it opens
                    // comes back into the callback as a form that is not the signing form.
                    form.BeginInvoke((Action)(() => Get<Button>(form, "btnSignSaveAs").PerformClick()));
                    return;
                }
                // The save dialog's file name box is found by the PDF's own name it shows, and
                // Save by its button text; Single fails if either matches anything other than
                // exactly one control.
                ComboBox fileName = form.Controls.OfType<ComboBox>().Single(c => c.Text == Path.GetFileName(pdf));
                fileName.Text = target;
                form.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            }, false);

            Assert.Equal(DialogResult.OK, result.DialogResult);
            // Save As must clear OverWrite and report the typed path as NewLocation.
            Assert.False(result.OverWrite);
            Assert.Equal(target, result.NewLocation);
            Assert.Equal(SignatureFieldType.NewField, PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.Type);
            Assert.Equal(_signer.Cert.Thumbprint, PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias.Value);
            File.Delete(pdf);
        }

        static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        [Fact]
        public void BlankFieldsAreGroupedByFirstWordAndACheckedGroupSignsItsFields()
        {
            // Three blank fields over two pages: "Sig 1" and "Sig 2" share the first word "Sig"
            // and form one group with two children, while "Witness" stands alone with no children.
            string pdf = MakePdf(2, "Sig 1@1", "Witness@2", "Sig 2@2");
            PDFSnSSigningfrm result = Sign(pdf, form =>
            {
                TreeView tree = Get<TreeView>(form, "treeviewBlanckSignature");
                Assert.Equal(new[] { "Sig", "Witness" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Sig 1", "Sig 2" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Empty(tree.Nodes[1].Nodes);
                Get<ComboBox>(form, "cmbSignerCert").SelectedIndex = 0;
                Get<RadioButton>(form, "rbBlankSigField").Checked = true;
                // Checking the group node must check both of its children.
                tree.Nodes[0].Checked = true;
                Assert.True(tree.Nodes[0].Nodes.Cast<TreeNode>().All(n => n.Checked));
                // In blank-field mode the page list holds just one localized entry per page,
                // without the three extra entries that come before the pages for a new field.
                Assert.Equal(new[] { PLM["MF_RB_BTN_PAGE"] + " 1", PLM["MF_RB_BTN_PAGE"] + " 2" }, Get<ListBox>(form, "lstPageSelection").Items.Cast<string>());
                Click(form, "btnSignSave");
            });

            Assert.Equal(DialogResult.OK, result.DialogResult);
            Assert.Equal(SignatureFieldType.ExistingField, Field.Type);
            // Saving records the checked fields themselves, not their group node, in tree order.
            Assert.Equal(new[] { "Sig 1", "Sig 2" }, Field.SignExistingFields.Select(f => f.Value));
            Assert.Equal("Default", PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances.Default);
            File.Delete(pdf);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OwnerCertifiedDocumentTakesOnlyACheckedBlankField(bool signNSeal)
        {
            string pdf = MakePdf(1, "Witness@1");
            PDFSnSSigningfrm result = Sign(pdf, form =>
            {
                // On an owner-certified document the new-field choice and the visible-signature
                // box are disabled and blank-field mode is preselected, whether signNSeal is false
                // or true.
                Assert.False(Get<RadioButton>(form, "rbNewSigField").Enabled);
                Assert.False(Get<CheckBox>(form, "chkvisibleSig").Enabled);
                Assert.True(Get<RadioButton>(form, "rbBlankSigField").Checked);
                Get<ComboBox>(form, "cmbSignerCert").SelectedIndex = 0;
                // The first Sign & Save, with nothing checked, is refused: DialogResult stays None
                // and the error sits on the tree; the second click after checking Witness goes
                // through.
                Click(form, "btnSignSave");
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(PLM["SELECT_A_BLANK_SIGNATURE_FIELD"], Get<ErrorProvider>(form, "errProvider").GetError(Get<TreeView>(form, "treeviewBlanckSignature")));
                Get<TreeView>(form, "treeviewBlanckSignature").Nodes[0].Checked = true;
                Click(form, "btnSignSave");
            }, certifyLevel: PdfDocument.CertifyLevel.Owner, signNSeal: signNSeal);

            Assert.Equal(DialogResult.OK, result.DialogResult);
            Assert.Equal(new[] { "Witness" }, Field.SignExistingFields.Select(f => f.Value));
            File.Delete(pdf);
        }

        [Fact]
        public void CertifyingAllowsOneBlankFieldAndRefusesANewFieldOnAllPages()
        {
            string pdf = MakePdf(2, "Sig 1@1", "Witness@2");
            Sign(pdf, form =>
            {
                Get<ComboBox>(form, "cmbSignerCert").SelectedIndex = 0;
                Get<CheckBox>(form, "chkCertifySig").Checked = true;
                ListBox pages = Get<ListBox>(form, "lstPageSelection");
                pages.ClearSelected();
                // Index 2 is the all-pages entry; certifying a new field on all pages is refused,
                // with the error placed on the page label.
                pages.SetSelected(2, true);
                Click(form, "btnSignSave");
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(PLM["SIGNING_ALERT_CERTIFY_INVALID_PAGE_TYPE"], Get<ErrorProvider>(form, "errProvider").GetError(Get<Label>(form, "lblPageSelection")));

                Get<RadioButton>(form, "rbBlankSigField").Checked = true;
                TreeView tree = Get<TreeView>(form, "treeviewBlanckSignature");
                // While certifying, checking a second group unchecks the first, so only one blank
                // field can be chosen.
                tree.Nodes[0].Checked = true;
                tree.Nodes[1].Checked = true;
                Assert.Equal(new[] { false, true }, tree.Nodes.Cast<TreeNode>().Select(n => n.Checked));
                Click(form, "btnCancel");
            });
            File.Delete(pdf);
        }

        [Fact]
        public void WithNoCertificateInTheStoreTheDialogRefusesToOpen()
        {
            // The test signer is taken out before the form is built and _certs is set to null so
            // Dispose doesn't remove it twice; the store is then expected to hold no certificate,
            // and the constructor itself throws a plain Exception with the localized empty-store
            // message.
            _certs.Dispose();
            _certs = null;
            Exception refused = Assert.Throws<Exception>(() => new PDFSnSSigningfrm(PreferencesSingleton.Instance.Preferences.SigningSettings, true));
            Assert.Equal(PLM["SIGNING_MSG_BOX_PER_KEY_STORE_EMPTY"], refused.Message);
        }

        [Fact]
        public void AVisibleNewFieldWithNoPageIsRefused()
        {
            string pdf = MakePdf(1);
            Sign(pdf, form =>
            {
                Get<ComboBox>(form, "cmbSignerCert").SelectedIndex = 0;
                // With every page cleared, a visible new field has no place to go; the error goes
                // on the visible-signature checkbox.
                Get<ListBox>(form, "lstPageSelection").ClearSelected();
                Click(form, "btnSignSave");
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(PLM["SIGNING_ALERT_NO_PAGE_SELECTED"], Get<ErrorProvider>(form, "errProvider").GetError(Get<CheckBox>(form, "chkvisibleSig")));
                Click(form, "btnCancel");
            });
            File.Delete(pdf);
        }

        [Fact]
        public void WithNoSavedLocationsANewFieldAsksForOne()
        {
            string pdf = MakePdf(1, "Witness@1");
            // Both location lists are emptied on the shared preferences, so the new-field list has
            // nothing to offer.
            Field.CreateNewField.FixedSignatures = new FixedSignature[0];
            Field.CreateNewField.PreferredSignatures = new PreferredSignature[0];
            Sign(pdf, form =>
            {
                Get<ComboBox>(form, "cmbSignerCert").SelectedIndex = 0;
                // Going to blank-field mode and back leaves new-field mode freshly chosen before
                // the click.
                Get<RadioButton>(form, "rbBlankSigField").Checked = true;
                Get<RadioButton>(form, "rbNewSigField").Checked = true;
                Click(form, "btnSignSave");
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Equal(PLM["SIGNING_ALERT_SELECT_PREF_SIG_LOC"], Get<ErrorProvider>(form, "errProvider").GetError(Get<CheckBox>(form, "chkvisibleSig")));
                Click(form, "btnCancel");
            });
            File.Delete(pdf);
        }

        [Fact]
        public void OpenPdfStartsTheInstalledProgramOnTheFile()
        {
            string pdf = MakePdf(1);
            // The started program's log is the evidence; its size before the click marks where the
            // new lines begin.
            string log = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/" + PDFUtils.CompanyName + "/PDF Sign&Seal/Logs/PDFSnS.log";
            long logged = File.Exists(log) ? new FileInfo(log).Length : 0;
            Sign(pdf, form => Click(form, "btnOpenPdf"));

            string started = "";
            // Polls every half second for up to 120 tries, about a minute, reading only what was
            // added since; FileShare.ReadWrite allows reading while the other process writes, and
            // OpenOrCreate copes with a log not yet made.
            for (int wait = 0; wait < 120 && !started.Contains("Validating the license file."); wait++)
            {
                System.Threading.Thread.Sleep(500);
                using (var stream = new FileStream(log, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
                {
                    stream.Seek(logged, SeekOrigin.Begin);
                    started = new StreamReader(stream).ReadToEnd();
                }
            }
            // Each /proc folder named by digits is a process; any whose command line holds the PDF
            // path is killed so the started program does not outlive the test, and IOException
            // from a process that ends mid-read is skipped.
            foreach (string process in Directory.GetDirectories("/proc").Where(d => char.IsDigit(Path.GetFileName(d)[0])))
            {
                try
                {
                    if (File.ReadAllText(process + "/cmdline").Contains(pdf))
                        System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(process))).Kill();
                }
                catch (IOException) { }
            }
            Assert.Contains("Validating the license file.", started);
            File.Delete(pdf);
        }

        [Fact]
        public void PageNumbersMapPastTheFirstLastAndAllEntries()
        {
            string pdf = MakePdf(4);
            // The stored preferred location is changed in place and kept by reference, so the
            // assertions see what the form writes into it as soon as the selection changes,
            // without saving.
            SignOnPages stored = Field.CreateNewField.PreferredSignatures[0].SignOnPages;
            stored.PageNos = "1,3";
            Sign(pdf, form =>
            {
                ListBox pages = Get<ListBox>(form, "lstPageSelection");
                Get<ListBox>(form, "lstNewSigField").SelectedIndex = 5;
                // Choosing the preferred location shows its pages "1,3" at indices 3 and 5: page n
                // sits at index n + 2, after the entries at 0 to 2.
                Assert.Equal(new[] { 3, 5 }, pages.SelectedIndices.Cast<int>());
                pages.ClearSelected();
                pages.SetSelected(4, true);
                pages.SetSelected(6, true);
                // Indices 4 and 6 are pages 2 and 4, written back at once as "2,4".
                Assert.Equal("2,4", stored.PageNos);
                pages.SetSelected(2, true);
                // Adding index 2, the all-pages entry, switches the page type to All.
                Assert.Equal(PageType.All, stored.PageType);
                Click(form, "btnCancel");
            });
            File.Delete(pdf);
        }
    }
}
