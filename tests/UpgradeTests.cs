/*
 * Drives the upgrade manager's UpgradePSS flow against a local upgrade server and checks which
 * dialog or message it ends with. Each test builds a manager through NewManager with a given
 * service link, then runs UpgradePSS under ModalDialogs.Answer with a handler that inspects the
 * forms passed to it. The check and progress forms are left alone, the upgrade offer is answered
 * by clicking its download button, and any other form is read as the closing message box and
 * closed. Outcomes covered are a newer version offered and downloaded, the same version, no link,
 * and no server listening.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NLog.Config;
using PDFSnSBizRules;
using PDFSnSBizRules.Upgrade;
using Xunit;

namespace PDFSnS.Tests
{
    public class UpgradeTests
    {
        private static readonly PSSLanguageManager PLM = PSSLanguageManager.Instance;

        [Fact]
        public void OlderVersionIsOfferedTheUpgradeAndDownloadsIt()
        {
            using (var server = new UpgradeServerProcess("1.0.1", 100))
            {
                PSSUpgradeManager manager = NewManager(server.Link);
                string offered = null, reported = null;
                long issued = 0;

                ModalDialogs.Answer(() => DownloadTests.DialogThreadEvents.Run(manager.UpgradePSS), form =>
                {
                    // The offer form's text and the ID it issued are recorded, then its download
                    // button is clicked so the flow goes on to the download.
                    if (form is PSSUpgradeForm)
                    {
                        offered = form.Controls.Find("txtUpgradeMessage", true)[0].Text;
                        issued = ((PSSUpgradeForm)form).UpgradeID;
                        DownloadTests.Click(form, PLM["BTN_PU_DOWNLOAD"]);
                    }
                    else if (!(form is PSSCheckForUpgradeForm || form is DefaultProgressbarForm))
                    {
                        // Anything that is neither the check nor the progress form is taken as the
                        // final message box, read and closed.
                        reported = MessageText(form);
                        form.Close();
                    }
                });

                // The download is expected in the temp folder under the served file's name.
                string downloaded = Path.Combine(Path.GetTempPath(), Path.GetFileName(server.ServedFile));
                // The server offers 1.0.1 build 100 against the local 1.0.0 build 100, so only the
                // version number differs.
                Assert.Contains("1.0.1 (build 100) is available; this is version 1.0.0 (build 100)", offered);
                Assert.Equal(PLM["MSG_PU_DOWNLOAD_SUCCESSFUL"] + "\r\n" + downloaded, reported);
                Assert.Equal(File.ReadAllBytes(server.ServedFile), File.ReadAllBytes(downloaded));
                File.Delete(downloaded);

                // FinalizeUpgrade accepts the ID the offer form issued and refuses any other, here
                // that ID plus one.
                Assert.True(manager.FinalizeUpgrade(issued));
                Assert.False(manager.FinalizeUpgrade(issued + 1));
            }
        }

        [Fact]
        public void SameVersionIsTheLatest()
        {
            using (var server = new UpgradeServerProcess("1.0.0", 100))
            {
                // A server at 1.0.0 build 100 matches the local version, so the message is the
                // latest-version text followed by its bracketed code.
                Assert.Equal(PLM["MSG_PU_INFO_LATEST_VERSION"] + " [205]", MessageOf(NewManager(server.Link)));
            }
        }

        [Fact]
        public void EmptyLinkMeansNoUpgradeConfigured()
        {
            // An empty link ends the flow without any server; StartsWith allows further text after
            // the code.
            Assert.StartsWith(PLM["MSG_PU_NO_UPGRADE_CONFIGURED"] + " [211]", MessageOf(NewManager("")));
        }

        [Fact]
        public void ServerThatIsNotRunningIsAConnectionFailure()
        {
            // A port just found free has nothing listening on it, so the request is refused and
            // reported as a connection failure.
            string link = "http://127.0.0.1:" + UpgradeServerProcess.FreePort() + "/UpgradeService.asmx";
            Assert.StartsWith(PLM["MSG_PU_CONNECTION_FAILURE_PROXY"] + " [213]", MessageOf(NewManager(link)));
        }

        private static PSSUpgradeManager NewManager(string link)
        {
            var config = new LoggingConfiguration();
            var licenseManager = new PDFSnSLicenseManager(config);
            licenseManager.ValidateLicense(false, "<PRODUCT_CODE>");
            var manager = new PSSUpgradeManager(licenseManager, config);
            manager.UpgradeWebServiceLink = link;
            return manager;
        }

        /// <summary>The one message UpgradePSS ends with; the check form is left to close itself.</summary>
        private static string MessageOf(PSSUpgradeManager manager)
        {
            string message = null;
            ModalDialogs.Answer(() => manager.UpgradePSS(), form =>
            {
                // Returning without closing leaves the check form to close itself.
                if (form is PSSCheckForUpgradeForm)
                    return;
                message = MessageText(form);
                form.Close();
            });
            return message;
        }

        private static string MessageText(Form messageBox)
        {
            // The text comes from a non-public field; GetField returns null for a form type
            // without it, and GetValue then throws.
            return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(messageBox);
        }
    }
}
