/*
 * Entry point. It sets up debug-level file logging under the user's application-data folder and
 * hands that configuration to the license check. Only with a valid license does it build the
 * signing dialog for the PDF named by the first argument. Preferences are saved only when that
 * dialog closes with OK.
 */
using System;
using System.Windows.Forms;
using NLog;
using NLog.Config;
using NLog.Targets;
using PDFSnSBizRules;

namespace PDFSnS
{
    static class Program
    {
        /// <summary>
        /// Checks the license and, when it is valid, opens the signing dialog on the PDF given as
        /// the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            LoggingConfiguration config = new LoggingConfiguration();
            FileTarget fileTarget = new FileTarget();
            config.AddTarget("file", fileTarget);
            fileTarget.FileName = "${specialfolder:ApplicationData}/" + PDFUtils.CompanyName + "/PDF Sign&Seal/Logs/PDFSnS.log";
            fileTarget.Layout = @"${longdate}> ${logger}> ${level} >>>>> ${message}";
            LoggingRule rule = new LoggingRule("*", LogLevel.Debug, fileTarget);
            config.LoggingRules.Add(rule);

            PDFSnSLicenseManager licenseManager = new PDFSnSLicenseManager(config);
            if (licenseManager.ValidateLicense(true, "<PRODUCT_CODE>"))
            {
                PDFSnSSigningfrm signingForm;
                // Any failure while creating the form or reading the PDF's page count and
                // signature fields shows the message and ends the program without opening the
                // dialog.
                try
                {
                    signingForm = new PDFSnSSigningfrm(PreferencesSingleton.Instance.Preferences.SigningSettings, true);
                    // With no argument, the dialog opens with no file set.
                    if (args.Length > 0)
                    {
                        signingForm.FileName = args[0];
                        signingForm.Tag = args[0];
                        signingForm.PageCount = PDFUtils.GetPageCount(args[0]);
                        signingForm.sigFields = PDFUtils.EnumerateSignatureFields(args[0]);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, PDFUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (signingForm.ShowDialog() == DialogResult.OK)
                    PreferencesSingleton.Instance.Save();
            }
        }
    }
}
