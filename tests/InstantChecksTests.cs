/*
 * Tests InstantSigningManger's checks before an instant operation. PerformChecks returns a bit set
 * of failed checks, and ToErrorString turns bits into messages. CheckForIntstantOperation shows
 * the failures in one message box and returns whether to proceed.
 * CanOperationBePerformedWithPageCheck throws with the page error. Each test starts from
 * PolicyConversionTests.LoadInstalled and breaks settings on purpose. The singleton's preferences
 * are swapped in and restored in finally, or set through WithPreferences.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PDFSnS.XML;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class InstantChecksTests
    {
        static string MessageOf(System.Windows.Forms.Form box)
        {
            // The message is a private field of the box, read by reflection; a box type without it
            // would make GetValue throw.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        [Fact]
        public void ChecksFlagEachMissingSettingAndShowTheirLines()
        {
            PDFSnSPreferences prefs = PolicyConversionTests.LoadInstalled();
            Signature signature = prefs.SigningSettings.PDFSignatureSettings.Signature;
            // Each of these lines breaks one check: an unknown default field, time stamps with no
            // TSA, revocation info by CRL, and a destination folder that does not exist.
            signature.SignatureField.CreateNewField.Default = "Nowhere";
            signature.LongTermSignature.EmbedTimeStamps = true;
            prefs.SigningSettings.TSAConfig.TSAList = new TSA[0];
            signature.LongTermSignature.EmbedRevocationInfo = true;
            prefs.SigningSettings.PDFSignatureSettings.SigVerification.Mechanism = SigVerificationMechanism.CRL;
            prefs.FileSettings.DefaultDestDir = new DefaultDestDir { Enabled = true, Value = "/no/such/folder" };
            PDFSnSPreferences saved = PreferencesSingleton.Instance.Preferences;
            PreferencesSingleton.Instance.Preferences = prefs;
            try
            {
                // The result is the OR of the six failed checks for a signed and sealed one-page
                // document.
                int flags = InstantSigningManger.PerformChecks(prefs, Operation.SIGN_SEAL);
                var shown = new List<string>();
                bool go = ModalDialogs.Answer(() => InstantSigningManger.CheckForIntstantOperation(Operation.SIGN_SEAL, prefs, 1),
                    box => { shown.Add(MessageOf(box)); box.Close(); });

                Assert.Equal(InstantSigningManger.SignerAliasCheck | InstantSigningManger.FieldExsistCheck | InstantSigningManger.TSAListCheck
                             | InstantSigningManger.ARPListCheck | InstantSigningManger.DocumentPermissionPasswordCheck | InstantSigningManger.DestinationCheck, flags);
                Assert.False(go);
                // A single box holds the localized header and one line per failure. The TSA line
                // is followed by an extra blank line.
                Assert.Equal(PSSLanguageManager.Instance["MDI_CHILD_MSG_BOX_INSTANT_OPTION_ERROR"]
                             + "No signer certificate alias is selected in Tools -> Preference.\n"
                             + "You have selected a fixed or preferred location that no longer exists within the PDF Sign&Seal preference file\n"
                             + "No TSA addresses are configured\n\n"
                             + "No ARP addresses are configured\n"
                             + "Document permissions password not set\n"
                             + "Invalid default destination directory\n", Assert.Single(shown));

                // With permissions and the open password turned off, sealing fails on these two
                // password checks. DestinationCheck is masked out because the destination is still
                // invalid.
                prefs.SealingSettings.PasswordBased.Permissions.Enabled = false;
                prefs.SealingSettings.PasswordBased.OpenPassword = new OpenPassword { Enabled = false };
                Assert.Equal(InstantSigningManger.DocumentOpenPasswordCheck | InstantSigningManger.DocumentPermissionPasswordCheck,
                    InstantSigningManger.PerformChecks(prefs, Operation.SEAL) & ~InstantSigningManger.DestinationCheck);
                prefs.SealingSettings.Mechanism = SealingSettingsMechanism.Certificate;
                // A default list with no recipients yields only the recipient list message.
                prefs.SealingSettings.CertificateBased = new CertificateBased { RecipientLists = "Team", RecipientList = new RecipientList { List = new[] { new List { Name = "Team", Recipient = new Recipient[0] } } } };
                Assert.Equal(new[] { "Either there are no default recipient list(s) or the default recipient list(s) has no certificates configured" },
                    InstantSigningManger.ToErrorString(InstantSigningManger.PerformChecks(prefs, Operation.SEAL) & ~InstantSigningManger.DestinationCheck).Cast<string>());
            }
            finally
            {
                PreferencesSingleton.Instance.Preferences = saved;
            }
        }

        [Fact]
        public void RecipientListsSavedWithoutRecipientsOrListsAreReportedAsMissing()
        {
            PDFSnSPreferences prefs = PolicyConversionTests.LoadInstalled();
            prefs.SealingSettings.Mechanism = SealingSettingsMechanism.Certificate;
            // Two saved shapes are tried: a list whose recipients were never set, and a
            // RecipientList with no lists. Both must set CertBasedEncryptCheck.
            foreach (RecipientList saved in new[] { new RecipientList { List = new[] { new List { Name = "Team" } } }, new RecipientList() })
            {
                prefs.SealingSettings.CertificateBased = new CertificateBased { RecipientLists = "Team", RecipientList = saved };
                Assert.Equal(InstantSigningManger.CertBasedEncryptCheck, InstantSigningManger.PerformChecks(prefs, Operation.SEAL) & InstantSigningManger.CertBasedEncryptCheck);
            }
        }

        [Fact]
        public void PagesBeyondTheDocumentOrLastPageWithSealingAreRefused()
        {
            PDFSnSPreferences prefs = PolicyConversionTests.LoadInstalled();
            CreateNewField newField = prefs.SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField;
            // A preferred field on pages 1 and 3, a permission password and a made signer
            // certificate make every check pass, as the 0 below confirms.
            newField.Use = CreateNewFieldUse.Preferred;
            newField.Default = newField.PreferredSignatures[0].Name;
            newField.PreferredSignatures[0].SignOnPages.PageNos = "1,3";
            prefs.SealingSettings.PasswordBased.Permissions.PermissionPassword = "owner";
            TestCertificates.Made signer = TestCertificates.Make("CN=Instant Signer");
            string pageError = PSSLanguageManager.Instance["MSGP_SIGN_SEAL_PAGE_NO_ERR"];

            PolicyConversionTests.WithPreferences(prefs, signer, () =>
            {
                Assert.Equal(0, InstantSigningManger.PerformChecks(prefs, Operation.SIGN_SEAL));
                var shown = new List<string>();
                // A three-page document passes with no box. A two-page one lacks page 3, so one
                // page error is shown and false is returned.
                Assert.True(ModalDialogs.Answer(() => InstantSigningManger.CheckForIntstantOperation(Operation.SIGN, prefs, 3),
                    box => { shown.Add(MessageOf(box)); box.Close(); }));
                Assert.False(ModalDialogs.Answer(() => InstantSigningManger.CheckForIntstantOperation(Operation.SIGN, prefs, 2),
                    box => { shown.Add(MessageOf(box)); box.Close(); }));
                Assert.Equal(new[] { pageError }, shown);

                // With PageType.Last on a one-page document, signing passes while signing and
                // sealing throws the page error.
                newField.PreferredSignatures[0].SignOnPages.PageType = PageType.Last;
                Assert.True(InstantSigningManger.CanOperationBePerformedWithPageCheck(Operation.SIGN, prefs, 1));
                Assert.Equal(pageError, Assert.Throws<System.Exception>(() => InstantSigningManger.CanOperationBePerformedWithPageCheck(Operation.SIGN_SEAL, prefs, 1)).Message);
            });
        }
    }
}
