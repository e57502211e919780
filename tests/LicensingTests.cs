/*
 * Drives the license manager and the program's entry point the way a user would, answering each
 * modal dialog through ModalDialogs and recording dialog type names so the exact order of dialogs
 * can be asserted. The expected outcomes are an expired trial (45 uses against a limit of 30) and
 * failed connections to the license service. Proxies are pointed at a loopback port with no
 * listener. Tests that change the preferences file read it first and write it back in a finally
 * block, then reload PreferencesSingleton so later tests see the restored file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using NLog.Config;
using PDFSnS.XML;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    public class LicensingTests
    {
        private const string ProductCode = "<PRODUCT_CODE>";

        /// <summary>
        /// The relative part is appended directly to PDFSnSAppDataPath with a backslash separator.
        /// The same path is read, checked after saving, and restored by the tests below.
        /// </summary>
        private static string PreferencesFile
        {
            get { return PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSPreferences.xml"; }
        }

        /// <summary>
        /// Searches the whole control tree below root, because searchAllChildren is true, and takes
        /// the first match. A name that matches nothing makes the [0] index throw
        /// IndexOutOfRangeException, which fails the test.
        /// </summary>
        private static Control Find(Control root, string name)
        {
            return root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Buttons go through PerformClick. Other controls, such as labels, have no public click
        /// method, so the protected Control.OnClick is invoked by reflection; it raises the same
        /// Click handlers with EventArgs.Empty.
        /// </summary>
        private static void Click(Control control)
        {
            if (control is Button)
                ((Button)control).PerformClick();
            else
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Text of a MessageBox (Mono shows it as a form of its own).</summary>
        private static string MessageText(Form box)
        {
            // Reads the non-public instance field msgbox_text from the message box form. If that
            // field is absent, GetField returns null and this line throws NullReferenceException.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        private static bool IsMessageBox(Form form)
        {
            // Compares only the runtime type name, so any form class named MessageBoxForm counts.
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>
        /// Binding to port 0 lets the OS pick a free loopback port. After Stop nothing listens
        /// there, so a connection through a proxy at that port fails.
        /// </summary>
        private static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void StartShowsTheExpiredTrialDialogAndCloseEndsTheProgram()
        {
            // Collects every dialog the callback sees, so the final assertion proves the
            // copy-protection form was the only one shown.
            var seen = new List<string>();
            // Runs the whole program through its assembly entry point with an empty argument
            // array, not just the license manager.
            MethodInfo main = typeof(PDFSnSLicenseManager).Assembly.EntryPoint;

            ModalDialogs.Answer(() => main.Invoke(null, new object[] { new string[0] }), form =>
            {
                seen.Add(form.GetType().Name);
                Assert.IsType<PDFSnSReleaseCopyProtectionFrm>(form);
                Assert.False(Find(form, "lblContinue").Enabled);
                Assert.False(Find(form, "imgContinue").Enabled);
                Assert.Contains(PSSLanguageManager.Instance["RCP_LBL_TRIAL_LICENSE_EXPIRED_PART_I"], Find(form, "lblTrialLicense").Text);
                // 45 matches the ExceutionPerformed value asserted in the no-dialog test below.
                Assert.Equal("Trial used: 45 days", Find(form, "lblUsageLeft").Text);
                // BTN_X must end Main here: any further dialog would be recorded in seen and fail
                // the Assert.Equal below.
                Click(Find(form, "BTN_X"));
            });

            Assert.Equal(new[] { "PDFSnSReleaseCopyProtectionFrm" }, seen);
        }

        [Fact]
        public void ActivatingEndsInTheConnectionErrorDialogWhoseProxyAndManualActivationChoicesWork()
        {
            // The activation path saves proxy settings to this file, so the original text is kept
            // for the finally block.
            string original = File.ReadAllText(PreferencesFile);
            int port = ClosedPort();
            var seen = new List<string>();
            var messages = new List<string>();
            // Counts ConnectionErrorMsgBox appearances. The first one is answered by configuring a
            // proxy, and every later one by choosing manual activation.
            int connectionErrors = 0;
            string rcpCode = null, fvCode = null;
            // Starts as OK, so the later assertion that it is None proves the activate click left
            // the dialog result unset.
            DialogResult manualResult = DialogResult.OK;
            var manager = new PDFSnSLicenseManager(new LoggingConfiguration());
            try
            {
                bool valid = ModalDialogs.Answer(() => manager.ValidateLicense(true, ProductCode), form =>
                {
                    seen.Add(form.GetType().Name);
                    if (form is PDFSnSReleaseCopyProtectionFrm)
                    {
                        // Posted with BeginInvoke so the clicks run after this timer tick returns,
                        // inside the form's own modal loop. Each lblActivate click opens nested
                        // modal dialogs, and the timer keeps answering them while Click waits. The
                        // label is clicked twice before BTN_X closes the form, and the expected
                        // sequence below shows the serial form twice.
                        form.BeginInvoke(new Action(() =>
                        {
                            Click(Find(form, "lblActivate"));
                            Click(Find(form, "lblActivate"));
                            Click(Find(form, "BTN_X"));
                        }));
                    }
                    else if (form is PDFSnSLicenseActivationFrm)
                    {
                        // Every attempt with this serial ends in a connection error, as the
                        // expected sequence shows.
                        Find(form, "txtLicense").Text = "ABCDE-FGHIJ-KLMNO-PQ";
                        Click(Find(form, "btnOK"));
                    }
                    else if (form is ConnectionErrorMsgBox)
                    {
                        Click(Find(form, ++connectionErrors == 1 ? "btnConfigureProxy" : "btnManualActivation"));
                    }
                    else if (form is PDFSnSLicenseProxyFrm)
                    {
                        ((CheckBox)Find(form, "chkUseProxy")).Checked = true;
                        ((RadioButton)Find(form, "rbCustom")).Checked = true;
                        // Points a custom proxy at the closed loopback port, so later connections
                        // fail too and a second ConnectionErrorMsgBox appears.
                        Find(form, "txtAddress").Text = "127.0.0.1";
                        Find(form, "txtPort").Text = port.ToString();
                        Click(Find(form, "btnOK"));
                    }
                    else if (form is PSSManualActivationFrm)
                    {
                        // The authorization codes are generated by the form. They are captured so
                        // the test can check below that both exist and differ.
                        rcpCode = Find(form, "txtRCPAuthorizationCode").Text;
                        fvCode = Find(form, "txtFVAuthorizationCode").Text;
                        Find(form, "txtRCPActivationCode").Text = "1A2B-3C4D-5E6F-7A8B";
                        Find(form, "txtFVActivationCode").Text = "1A2B-3C4D-5E6F-7A8C";
                        // Deferred with BeginInvoke so the click runs inside the dialog's modal
                        // loop. The invalid-code message box it raises is answered by the timer
                        // before Click returns. DialogResult is then read, and the form is closed
                        // by hand because the activate click did not close it.
                        form.BeginInvoke(new Action(() =>
                        {
                            Click(Find(form, "btnActivateProduct"));
                            manualResult = form.DialogResult;
                            form.Close();
                        }));
                    }
                    else if (IsMessageBox(form))
                    {
                        // Only one message box is expected, carrying the invalid activation code
                        // text.
                        messages.Add(MessageText(form));
                        form.Close();
                    }
                });

                Assert.False(valid);
                // Expected order: copy protection, serial entry, connection error, proxy setup,
                // serial entry again, connection error, manual activation, then the invalid-code
                // message box.
                Assert.Equal(new[] { "PDFSnSReleaseCopyProtectionFrm", "PDFSnSLicenseActivationFrm", "ConnectionErrorMsgBox", "PDFSnSLicenseProxyFrm",
                    "PDFSnSLicenseActivationFrm", "ConnectionErrorMsgBox", "PSSManualActivationFrm", "MessageBoxForm" }, seen);
                Assert.Equal(new[] { PSSLanguageManager.Instance["MSG_PSSLICENSEMA_INVALID_ACTIVATION_CODE"] }, messages);
                Assert.Equal(DialogResult.None, manualResult);
                Assert.False(string.IsNullOrEmpty(rcpCode));
                Assert.NotEqual(rcpCode, fvCode);
                // Even after manual activation was tried, the manager keeps the no-connection
                // message as its error.
                Assert.Equal(PSSLanguageManager.Instance["MSG_NO_CONNECTION_TO_SERVER"], manager.LicenseDetails.ErrorMessage);

                // Loads the file directly rather than through the singleton, which proves the
                // proxy form wrote its settings to disk.
                ConnectionSettings saved = ObjectXMLSerializer<PDFSnSPreferences>.Load(PreferencesFile).ConnectionSettings;
                Assert.True(saved.UseProxy);
                Assert.Equal(ProxyType.CUSTOM, saved.Proxy.Type);
                Assert.Equal("127.0.0.1", saved.Proxy.CustomSettings.Address);
                Assert.Equal(port, saved.Proxy.CustomSettings.Port);
            }
            finally
            {
                // Restoring the file and reloading the singleton keeps the custom proxy from
                // reaching other tests.
                File.WriteAllText(PreferencesFile, original);
                PreferencesSingleton.Instance.Load();
            }
        }

        [Fact]
        public void WithoutDialogsAnExpiredTrialFillsTheLicenseDetailsAndRevalidationFails()
        {
            var manager = new PDFSnSLicenseManager(new LoggingConfiguration());

            // With false as the first argument no dialog is expected, so this test runs without
            // ModalDialogs. An unknown product code leaves the status Notset instead of reporting
            // the trial.
            Assert.False(manager.ValidateLicense(false, "another product"));
            Assert.Equal(PDFSnSLicenseStatus.Notset, manager.LicenseDetails.LicenseStatus);

            Assert.False(manager.ValidateLicense(false, ProductCode));
            Assert.Equal(PDFSnSLicenseStatus.TrialExpire, manager.LicenseDetails.LicenseStatus);
            // The trial counts 45 executions against a limit of 30.
            Assert.Equal(30, manager.LicenseDetails.ExecutionLimit);
            Assert.Equal(45, manager.LicenseDetails.ExceutionPerformed);
            // Revalidation after the expired result also reports invalid.
            Assert.False(manager.RevalidateLicense());
        }

        [Fact]
        public void AFailedRegistrationLeavesTheExpiredTrialInvalid()
        {
            var manager = new PDFSnSLicenseManager(new LoggingConfiguration());
            // Validation runs first, so registration starts from the expired trial state.
            Assert.False(manager.ValidateLicense(false, ProductCode));

            bool registered = ModalDialogs.Answer(() => manager.RegisterProduct(), form =>
            {
                // Every dialog other than serial entry, such as connection errors or message
                // boxes, is simply closed.
                if (form is PDFSnSLicenseActivationFrm)
                {
                    Find(form, "txtLicense").Text = "ABCDE-FGHIJ-KLMNO-PQ";
                    Click(Find(form, "btnOK"));
                }
                else
                    form.Close();
            });

            Assert.False(registered);
            // A second validation shows that the failed registration did not change the trial
            // state.
            Assert.False(manager.ValidateLicense(false, ProductCode));
        }

        [Fact]
        public void AKeyFileIsUsedWithoutTheSerialDialogAndItsFailureOffersTheExpiredDialog()
        {
            // With this encrypted key file present, validation is expected to use it, so the
            // serial dialog never appears.
            string keyFile = PDFUtils.PDFSnSAppDataPath + "License\\snofile.enc";
            // Backslashes are converted to forward slashes before Path.GetDirectoryName, so the
            // directory is split correctly on platforms whose separator is '/'.
            Directory.CreateDirectory(Path.GetDirectoryName(keyFile.Replace('\\', '/')));
            // Stored as Base64 of the EncryptUtils.Encrypt output, the same encoding used for the
            // stored TSA password in PolicyConversionTests.
            File.WriteAllText(keyFile, Convert.ToBase64String(EncryptUtils.Encrypt("ABCDE-FGHIJ-KLMNO-PQ")));
            var seen = new List<string>();
            var messages = new List<string>();
            try
            {
                var manager = new PDFSnSLicenseManager(new LoggingConfiguration());
                bool valid = ModalDialogs.Answer(() => manager.ValidateLicense(true, ProductCode), form =>
                {
                    seen.Add(form.GetType().Name);
                    if (IsMessageBox(form))
                        messages.Add(MessageText(form));
                    // Cancelling the expired-license form leads to the activation-canceled
                    // message. All other forms are closed.
                    if (form is PDFSnSLicenseExpiredFrm)
                        Click(Find(form, "btnCancel"));
                    else
                        form.Close();
                });

                Assert.False(valid);
                // Expected order: auto-activation failure message, expired-license form,
                // cancellation message.
                Assert.Equal(new[] { "MessageBoxForm", "PDFSnSLicenseExpiredFrm", "MessageBoxForm" }, seen);
                // The failure text is the localized prefix, then the failure reason and a full
                // stop.
                Assert.Equal(PSSLanguageManager.Instance["MSG_FAIL_AUTO_ACTIV"] + " FALSE_CONNECTION_FAILURE.", messages[0]);
                Assert.Equal(PSSLanguageManager.Instance["MSG_LICENSE_ACTIVATION_CANCELED"], messages[1]);
            }
            finally
            {
                // Removed even when an assertion fails, so later tests do not find the key file.
                File.Delete(keyFile);
            }
        }

        [Fact]
        public void DeactivationAsksForConfirmationAndSerialAndEndsInTheServiceConnectionError()
        {
            string original = File.ReadAllText(PreferencesFile);
            var seen = new List<string>();
            string message = null;
            try
            {
                // Reloaded first, so the proxy change is applied to the current file contents
                // before Save writes them back.
                PreferencesSingleton.Instance.Load();
                ConnectionSettings settings = PreferencesSingleton.Instance.Preferences.ConnectionSettings;
                settings.UseProxy = true;
                // A custom proxy at a closed loopback port makes the deactivation request fail to
                // connect.
                settings.Proxy = new Proxy { Type = ProxyType.CUSTOM, CustomSettings = new CustomSettings { Address = "127.0.0.1", Port = ClosedPort(), Authentication = new Authentication() } };
                PreferencesSingleton.Instance.Save();

                var manager = new PDFSnSLicenseManager(new LoggingConfiguration());
                Assert.False(manager.ValidateLicense(false, ProductCode));
                // Validation ran without GUI. ShowGUI is turned on only afterwards, so that
                // DeactivateLicense shows its dialogs.
                manager.ShowGUI = true;

                bool deactivated = ModalDialogs.Answer(() => manager.DeactivateLicense(), form =>
                {
                    seen.Add(form.GetType().Name);
                    if (form is PDFSnSLicenseDeActivationFrm)
                    {
                        Find(form, "txtLicense").Text = "ABCDE-FGHIJ-KLMNO-PQ";
                        Click(Find(form, "btnOK"));
                    }
                    else if (form is LicenseDeactivationConfirmationForm)
                    {
                        // The confirmation form comes first and is accepted.
                        Click(Find(form, "btnOK"));
                    }
                    else
                    {
                        // Any other form is the final message box, and its text is kept for the
                        // assertion.
                        message = MessageText(form);
                        form.Close();
                    }
                });

                Assert.False(deactivated);
                Assert.Equal(new[] { "LicenseDeactivationConfirmationForm", "PDFSnSLicenseDeActivationFrm", "MessageBoxForm" }, seen);
                // StartsWith allows further text after the localized error and the bracketed code.
                Assert.StartsWith(PSSLanguageManager.Instance["PSS_LDP_WEB_SERVICE_CONNECTION_ERROR"] + " [102]", message);
            }
            finally
            {
                File.WriteAllText(PreferencesFile, original);
                PreferencesSingleton.Instance.Load();
            }
        }

        [Fact]
        public void ExtractSerialNumberTakesTheFirmSerialAfterItsMarker()
        {
            var manager = new PDFSnSLicenseManager(new LoggingConfiguration());

            // Null input and text without the 3= marker both give an empty string.
            Assert.Equal("", manager.ExtractSerialNumber(null));
            Assert.Equal("", manager.ExtractSerialNumber("1=AAAA-BBBB"));
            // After 3= the text is ABCD-EFGH-IJKL-MNOPQRS,4=Y. The result is its first 19
            // characters, so the extra QRS is dropped.
            Assert.Equal("ABCD-EFGH-IJKL-MNOP", manager.ExtractSerialNumber("1=X,3=ABCD-EFGH-IJKL-MNOPQRS,4=Y"));
            // A shorter remainder (9 characters) is returned whole.
            Assert.Equal("ABCD-EFGH", manager.ExtractSerialNumber("1=X,3=ABCD-EFGH"));
        }
    }
}
