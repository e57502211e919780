/*
 * Checks how ConvertUtils turns preferences into signing, sealing, watermark and connection
 * policies. The input is either the installed preferences file or a freshly loaded copy changed in
 * code. The first test's expected values are those of the shipped file. Tests that need a signing
 * certificate go through WithPreferences: it sets the default signer to a test certificate's
 * thumbprint, swaps the singleton's preferences for the duration, and restores them afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using PDFSnS.XML;
using PDFSnSBizRules;
using PDFSnSLib;
using PDFSnSLib.Policy;
using Xunit;
using Font = PDFSnS.XML.Font;
using Position = PDFSnS.XML.Position;

namespace PDFSnS.Tests
{
    public class PolicyConversionTests
    {
        /// <summary>
        /// Subject of the test signer. The signed-by texts expected later are built from its CN, O,
        /// both OUs and C.
        /// </summary>
        public const string SignerSubject = "C=GB, O=Acme, OU=Legal, OU=Sales, CN=Ann Signer";

        public static string InstalledPreferences
        {
            get { return PDFUtils.PDFSnSAppDataPath + @"Configurations\PSSPreferences.xml"; }
        }

        /// <summary>
        /// Deserializes afresh on every call, so each test can change its copy without touching the
        /// file or other tests.
        /// </summary>
        public static PDFSnSPreferences LoadInstalled()
        {
            return ObjectXMLSerializer<PDFSnSPreferences>.Load(InstalledPreferences);
        }

        /// <summary>
        /// A text field whose position and border are identical, at x 5 with width 190 and height
        /// 15. Only y and the optional signed-by rule vary per field.
        /// </summary>
        public static Field Text(string name, int y, SignedBy rule = null)
        {
            return new Field
            {
                Type = FieldType.TEXT, Name = name, Value = "", Visible = true, SignbyType = Signby.AUTO, SignedBy = rule,
                Font = new Font { Name = "Arial", Size = 8, Colour = new Colour() },
                Position = new Position { X = 5, Y = y, Width = 190, Height = 15 },
                BorderPosition = new BorderPosition { X = 5, Y = y, Width = 190, Height = 15 }
            };
        }

        /// <summary>
        /// Runs code with the program's preferences replaced by prefs, whose default signer is signer.
        /// </summary>
        public static void WithPreferences(PDFSnSPreferences prefs, TestCertificates.Made signer, Action code)
        {
            PDFSnSPreferences saved = PreferencesSingleton.Instance.Preferences;
            // Using the thumbprint as the default signer alias is how conversion picks this
            // certificate, as the SignerCert assertion in the subject-rules test shows.
            prefs.SigningSettings.Signer.DefaultSignerAlias.Value = signer.Cert.Thumbprint;
            // The same prefs object is installed, so changes the caller makes to it inside code
            // are seen by the singleton too.
            PreferencesSingleton.Instance.Preferences = prefs;
            try
            {
                using (var certs = new TestCertificates())
                {
                    certs.Add(signer);
                    code();
                }
            }
            finally
            {
                // Restored in finally, so a failing assertion does not leave the test preferences
                // in place.
                PreferencesSingleton.Instance.Preferences = saved;
            }
        }

        [Fact]
        public void ShippedPreferencesFileGivesItsPolicy()
        {
            // Converts straight from the file path. SIGN_SEAL yields both a sealing and a signing
            // section.
            PDFSnSPolicy policy = ConvertUtils.ToPolicy(InstalledPreferences, Operation.SIGN_SEAL, false);

            Assert.Equal(30000, policy.Connection.Timeout);
            Assert.Null(policy.Connection.Proxy);
            Assert.False(policy.ConformanceCheckInfo.EnablePDFA);
            Assert.Equal("SHA1", policy.OCSPRequestHashAlgo);
            var sealer = Assert.IsType<PasswordBasedSealer>(policy.Sealing.Sealer);
            Assert.Equal(EncryptionAlgorithm.Aes128, sealer.EncryptionAlgorithm);
            Assert.Null(sealer.OpenPassword);
            Assert.True(sealer.Permissions.AllowFormFilling && sealer.Permissions.EnableTextAccess && sealer.Permissions.AllowPrinting);
            Assert.False(sealer.Permissions.AllowCommenting || sealer.Permissions.AllowContentModification);
            Assert.Equal(Resolution.High, sealer.Permissions.PrintingResolution);

            SigningInfo signing = policy.Signing;
            // The shipped file defines exactly one signature field.
            var field = Assert.IsType<FilledSignatureField>(Assert.Single(signing.Signatures));
            Assert.Equal(SignaturePosition.DefaultSignaturePosition.BottomRight, field.Position.Position);
            Assert.Equal(SignaturePosition.PageType.First, field.Position.Page);
            Assert.Equal(new RectangleF(0, 0, 200, 100), field.Position.Rect);
            Assert.Equal(new RectangleF(0, 0, 200, 100), field.Appearance.Bounds);
            Assert.Equal(Color.FromArgb(0, 0, 0), field.Appearance.BorderColor);
            // Order matters: the reason, date and signed-by objects are checked below by index 2,
            // 3 and 4.
            Assert.Equal(new[] { "ContactInfoTextObject", "SigningLocationTextObject", "SigningReasonTextObject", "SigningDateTextObject", "SignedByTextObject" },
                field.Appearance.Objects.Select(o => o.GetType().Name));
            Assert.Equal("I am the author of this document", field.Reason);
            // The reason object carries the same text as the field's Reason.
            Assert.Equal(field.Reason, ((TextObject)field.Appearance.Objects[2]).Text);
            Assert.Equal(SigningDateTextObject.DateFormat.DateTimeZoneEU, ((SigningDateTextObject)field.Appearance.Objects[3]).Format);
            Assert.Equal(new Rectangle(5, 5, 190, 15), field.Appearance.Objects[4].Bounds);
            Assert.False(field.Certify);
            Assert.Equal(RevocationProvider.CAPI, signing.Verification.RevocationProvider);
            Assert.Equal(SignatureVerificationTime.CurrentTime, signing.Verification.VerifySignatureAt);
            TimestampingAuthorityInfo tsa = Assert.Single(signing.LongTerm.TimestampingAuthorities);
            Assert.Equal("http://localhost/tsa", tsa.Address);
            Assert.Equal("SHA256", tsa.HashAlgorithm);
            Assert.True(tsa.AddNonce && tsa.AskForTSACert);
            Assert.False(tsa.HttpAuthenticationRequired);
            Assert.Equal(512, signing.LongTerm.MaxCRLEmbedSizeKBs);
            // No policy checking is configured in the shipped file.
            Assert.Null(signing.PolicyCheckingInfo);
        }

        [Fact]
        public void AnEmptySignerAliasNamesNoCertificate()
        {
            PDFSnSPreferences prefs = LoadInstalled();
            // The shipped file leaves the default signer alias empty.
            Assert.Equal("", prefs.SigningSettings.Signer.DefaultSignerAlias.Value);
            using (var certs = new TestCertificates())
            {
                certs.Add(TestCertificates.Make(SignerSubject));
                // Even with a matching certificate added, an empty alias selects no signer
                // certificate.
                Assert.Null(ConvertUtils.ToPolicy(prefs, Operation.SIGN, false).Signing.Signer.SignerCert);
                // Without a signer, the default name falls back to the %Signer% text.
                Assert.Equal("%Signer%", PDFUtils.GetDefaultSignerName());
            }
        }

        [Fact]
        public void ChangedPreferencesReachPreferredPagesTsaPasswordArpCertificateSealingAndProxy()
        {
            PDFSnSPreferences prefs = LoadInstalled();
            PDFSignatureSettings pdf = prefs.SigningSettings.PDFSignatureSettings;
            CreateNewField newField = pdf.Signature.SignatureField.CreateNewField;
            // Preferred use with the Page 1 margin default gives position Preffered and the 50,50
            // rectangle asserted below.
            newField.Use = CreateNewFieldUse.Preferred;
            newField.Default = "Page 1 margin";
            // The empty entry in 1,,3 is skipped, which gives pages 1 and 3.
            newField.PreferredSignatures[0].SignOnPages.PageNos = "1,,3";
            pdf.Signature.SignatureField.CertifiedSignatures = new CertifiedSignatures { Enabled = true, Allow = Allow.FORMFILL_ANNOT };
            pdf.SigVerification.Mechanism = SigVerificationMechanism.ARPEE;
            // Only the enabled server reaches the policy, so Assert.Single below finds the one on
            // port 8777.
            pdf.SigVerification.ARPServerList = new[]
            {
                new ARP { Enabled = true, ServerAddress = "arp.example", Port = 8777, UseSSL = true },
                new ARP { Enabled = false, ServerAddress = "off.example" }
            };
            TSA tsa = prefs.SigningSettings.TSAConfig.TSAList[0];
            tsa.EnableHttpAuthentication = true;
            tsa.Username = "stamp";
            // Stored encrypted and Base64-encoded; the policy is expected to carry the decrypted
            // text.
            tsa.Password = Convert.ToBase64String(EncryptUtils.Encrypt("tsa secret"));
            TestCertificates.Made recipient = TestCertificates.Make("CN=Recipient");
            prefs.SealingSettings.Mechanism = SealingSettingsMechanism.Certificate;
            // RecipientLists names the list to use. Its one recipient is the test certificate's
            // raw data in Base64, and AllowCopying becomes AllowCopyAndExtraction.
            prefs.SealingSettings.CertificateBased = new CertificateBased
            {
                Algorithm = "AES 256",
                RecipientLists = "Team",
                RecipientList = new RecipientList { List = new[] { new List { Name = "Team", Recipient = new[] { new PDFSnS.XML.Recipient { RecipientValue = Convert.ToBase64String(recipient.Cert.RawData), Permission = new Permission { AllowCopying = true } } } } } }
            };
            prefs.ConnectionSettings.UseProxy = true;
            // An explicit custom proxy, so UseIEProxySettings stays false.
            prefs.ConnectionSettings.Proxy = new Proxy { Type = ProxyType.CUSTOM, CustomSettings = new CustomSettings { Address = "proxy.example", Port = 3128, Authentication = new Authentication { Enabled = true, UserId = "u", Password = "p" } } };
            // Both PDF/A flags on give the conformance level PDFA1A.
            prefs.MiscSettings.EnablePDFA = prefs.MiscSettings.EnablePdfA1A = true;

            PDFSnSPolicy policy = ConvertUtils.ToPolicy(prefs, Operation.SIGN_SEAL, false);

            var field = (FilledSignatureField)policy.Signing.Signatures[0];
            Assert.Equal(SignaturePosition.DefaultSignaturePosition.Preffered, field.Position.Position);
            Assert.Equal(SignaturePosition.PageType.Specify, field.Position.Page);
            Assert.Equal(new[] { 1, 3 }, field.Position.Pages);
            Assert.Equal(new RectangleF(50, 50, 200, 100), field.Position.Rect);
            Assert.True(field.Certify);
            Assert.Equal(CertifyLevel.CertifyLevelFormFillAnnot, field.CertifyLevel);
            Assert.Equal(RevocationProvider.ARP, policy.Signing.Verification.RevocationProvider);
            ARPServerInfo arp = Assert.Single(policy.Signing.ARPServers);
            Assert.Equal("arp.example", arp.Address);
            Assert.Equal(8777, arp.Port);
            TimestampingAuthorityInfo tsaInfo = policy.Signing.LongTerm.TimestampingAuthorities[0];
            Assert.Equal("stamp", tsaInfo.Username);
            Assert.Equal("tsa secret", tsaInfo.Password);
            var sealer = Assert.IsType<CertificateBasedSealer>(policy.Sealing.Sealer);
            Assert.Equal(EncryptionAlgorithm.Aes256, sealer.EncryptionAlgorithm);
            // Matched by thumbprint, which proves the Base64 certificate was decoded.
            Assert.Equal(recipient.Cert.Thumbprint, Assert.Single(sealer.Recipients).Certificate.Thumbprint);
            Assert.True(sealer.Recipients[0].Permissions.AllowCopyAndExtraction);
            Assert.False(policy.Connection.UseIEProxySettings);
            Assert.Equal("proxy.example", policy.Connection.Proxy.Address);
            Assert.Equal(3128, policy.Connection.Proxy.Port);
            Assert.True(policy.Connection.Proxy.Authenticate);
            Assert.Equal(PDFConformanceLeave.PDFA1A, policy.ConformanceCheckInfo.ConformanceLevel);
        }

        [Fact]
        public void SignedByTextFollowsTheSubjectRulesAndTheTabletPathEndsInNotFound()
        {
            PDFSnSPreferences prefs = LoadInstalled();
            // The first appearance's fields are replaced with five signed-by text fields at rising
            // y positions.
            PDFSnS.XML.SignatureAppearance appearance = prefs.SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances[0];
            appearance.Fields = new[]
            {
                Text("SIGNEDBY", 5, new SignedBy { Separator = "COMMA", Subject_CN = new Subject_CN { ShowId = "true" }, Subject_O = new Subject_O { ShowId = "false" } }),
                Text("SIGNEDBY", 20, new SignedBy { Subject_OU = new Subject_OU { ShowId = "true", Separator = "COMMA" } }),
                Text("SIGNEDBY", 35, new SignedBy { Subject_OU = new Subject_OU { ShowId = "false", OUKeys = new[] { "Sal" } } }),
                Text("SIGNEDBY", 50, new SignedBy { Subject_DN = new Subject_DN { ShowId = "false", Separator = "NEWLINE" }, Subject_O = new Subject_O() }),
                Text("SIGNEDBY", 65, new SignedBy())
            };
            TestCertificates.Made signer = TestCertificates.Make(SignerSubject);

            WithPreferences(prefs, signer, () =>
            {
                PDFSnSPolicy policy = ConvertUtils.ToPolicy(prefs, Operation.SIGN, false);
                // Objects come out in the reverse of field order, hence Reverse before comparing.
                var texts = ((FilledSignatureField)policy.Signing.Signatures[0]).Appearance.Objects
                    .Cast<SignedByTextObject>().Reverse().Select(t => t.Text);

                // One text per rule: comma separator with CN shown with its id and O without; all
                // OUs with ids, comma-separated; only OUs matching the key Sal, without id; the
                // whole DN without ids on new lines, followed by O; and an empty rule, which gives
                // the CN alone.
                Assert.Equal(new[] { "CN=Ann Signer ,Acme", " OU=Sales, OU=Legal,", "Sales\n", "Ann Signer\nSales\nLegal\nAcme\nGB\nO=Acme", "Ann Signer" }, texts);
                Assert.Equal(signer.Cert.Thumbprint, policy.Signing.Signer.SignerCert.Thumbprint);

                // With the tablet option on and the first field swapped for an image field,
                // conversion throws a SigningSettingsException reporting the tablet as not found.
                prefs.MiscSettings.EnableWacom = true;
                appearance.Fields[0] = new Field { Type = FieldType.IMAGE, Visible = true, Position = new Position { Width = 50, Height = 20 }, BorderPosition = new BorderPosition { Width = 50, Height = 20 } };
                var error = Assert.Throws<SigningSettingsException>(() => ConvertUtils.ToPolicy(prefs, Operation.SIGN, false));
                Assert.Equal("The Wacom tablet is not found – check the connection and try again", error.Message);
            });
        }

        [Fact]
        public void BadPathWatermarkAndFilePolicy()
        {
            // A path with no file behind it throws ConvertUtilsException.
            Assert.Throws<ConvertUtilsException>(() => ConvertUtils.ToPolicy(InstalledPreferences + ".none", Operation.SIGN, false));

            var setting = new WatermarkSetting
            {
                Appearance = new WatermarkAppearance { Opacity = 2, Location = 0 },
                PageRange = new PageRange { FromPage = 2, ToPage = 4 },
                WatermarkBounds = new Position { X = 10, Y = 20, Width = 100, Height = 50 },
                WatermarkContainerBounds = new Position { Width = 595, Height = 842 },
                Content = new WatermarkContent { UseText = false, ImageName = "stamp.png" }
            };
            // Location 0 with an image name gives an image watermark placed under the page
            // content. The same setting is then reused for a text watermark.
            WatermarkInfo image = ConvertUtils.ToWatermarkInfo(setting);
            setting.Appearance.Location = 1;
            setting.Content = new WatermarkContent { UseText = true, Text = "DRAFT", Font = new Font { Name = "Arial", Size = 20, Style = FontStyle.Bold, Colour = new Colour { R = 200 } } };
            WatermarkInfo text = ConvertUtils.ToWatermarkInfo(setting);

            // An opacity setting of 2 comes out as 50.
            Assert.Equal(50, image.Opacity);
            Assert.True(image.Under && image.IsImage);
            // Image names resolve inside the Configurations\Watermark folder of the app data path.
            Assert.Equal(PDFUtils.PDFSnSAppDataPath + @"Configurations\Watermark\stamp.png", image.ImagePath);
            Assert.Equal(new RectangleF(10, 20, 100, 50), image.WatermarkBounds);
            // The container's X and Y were never set, so they stay 0.
            Assert.Equal(new RectangleF(0, 0, 595, 842), image.ContainerBounds);
            Assert.Equal(2, image.FromPage);
            Assert.False(text.Under || text.IsImage);
            Assert.Equal("DRAFT", text.Text);
            Assert.True(text.Font.Bold);
            // Colour sets only R, so G and B stay 0.
            Assert.Equal(Color.FromArgb(200, 0, 0), text.TextColor);

            // SEAL alone gives a file policy with no signing section and the shipped
            // password-based sealer.
            FileSnSPolicy filePolicy = ConvertUtils.ToFileSnSPolicy(LoadInstalled(), Operation.SEAL, true);
            Assert.Null(filePolicy.Signing);
            Assert.IsType<PasswordBasedSealer>(filePolicy.Sealing.Sealer);
        }
    }
}
