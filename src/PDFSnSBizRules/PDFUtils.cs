/*
 * Gathers static helpers for a PDF signing desktop app. It locates its settings in the registry
 * and picks usable signing certificates from Windows certificate stores. It checks with
 * iTextSharp's PdfReader whether a PDF may be signed or sealed, asking for a document password
 * through a modal dialog loop when one is needed. Most other helpers serve
 * FromSigAppearanceToImage, which draws a signature appearance preview: the signer text comes from
 * ApplyOUNamePolicy or GetDefaultSignerName, which use GetOValue and are broken into lines by
 * WrappStrings, and dates come from GetTypeDate. Shared state is limited to the registry location:
 * BaseRegistryKey feeds CompanyName and InstallPath, and CompanyName feeds PDFSnSAppDataPath,
 * where appearance images are read.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using System.Web;
using System.Windows.Forms;

using iTextSharp.text.pdf;
using PDFSnSLib;
using PDFSnSLib.Policy;
using PDFSnS.XML;
using Ionic.Zip;
using NDepend.Helpers.FileDirectoryPath;
using DevComponents.DotNetBar;

using MessageBox = System.Windows.Forms.MessageBox;
using DotNetBarMsgBox = DevComponents.DotNetBar.MessageBoxEx;
using Size = System.Drawing.Size;
using Font = System.Drawing.Font;
using Signer = PDFSnSLib.Signer;
using NLog;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Every member shown is static, so callers use the class name and never need an instance.
    /// </summary>
    public sealed class PDFUtils
    {
        /// <summary>
        /// Public and writable, so any assignment changes both the message box captions and the
        /// folder name inside PDFSnSAppDataPath for the rest of the process.
        /// </summary>
        public static string ApplicationName = "PDF Sign&Seal";
        /// <summary>
        /// Overwritten on every read of BaseRegistryKey; the stored value is only ever the last
        /// path computed there.
        /// </summary>
        private static string baseRegistryKey = "";

        /// <summary>
        /// Shared language manager whose string indexer turns a message key such as
        /// CANNOT_SIGN_ENCRYPTED_DOCUMENT into the text shown to the user.
        /// </summary>
        private static PDFSnS.PSSLanguageManager PLM = PDFSnS.PSSLanguageManager.Instance;

        /// <summary>
        /// Recomputed on every read instead of being cached, so it always follows the bitness of
        /// the running process.
        /// </summary>
        public static string BaseRegistryKey
        {
            get
            {
                // A 64-bit process names the Wow6432Node branch explicitly. A 32-bit process on
                // 64-bit Windows is redirected to that same branch by the OS, so both builds read
                // one set of settings under HKLM.
                if (Is64Bit())
                    baseRegistryKey = @"Software\Wow6432Node\Dallanix\PDFSignNSeal\settings";
                else
                    baseRegistryKey = @"Software\Dallanix\PDFSignNSeal\settings";
                return baseRegistryKey;
            }
        }

        /// <summary>
        /// Get Microsoft or Local key store certificates.
        /// </summary>
        /// <returns></returns>
        public static X509Certificate2Collection GetKeyStoreCerts(PolicyChecking policyChecking, StoreName storeName, StoreLocation storeLocation)
        {
            // Returned as is when nothing qualifies, so callers get an empty collection rather
            // than null.
            X509Certificate2Collection collection = new X509Certificate2Collection();

            // A null policy means no policy filtering: a fresh PolicyChecking with Enable off is
            // made so the later Enable test and the conversion need no null checks.
            if (policyChecking == null)
            {
                policyChecking = new PolicyChecking();
                policyChecking.Enable = false;
            }

            // Opened read-only because certificates are only listed here; the store is closed on
            // both return paths.
            X509Store store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly);
            // An empty store returns at once, before the policy conversion is done.
            if (store.Certificates.Count == 0)
            {
                store.Close();
                return collection;
            }
            // Converted once before the loop and reused for every certificate that reaches the
            // policy check.
            PolicyCheckingInfo policyCheckingInfo = ConvertUtils.ToPolicyCheckingInfo(policyChecking);

            X509Certificate2Enumerator enumer = store.Certificates.GetEnumerator();
            while (enumer.MoveNext())
            {
                X509Certificate2 cert = enumer.Current;

                // Only certificates valid at this moment pass, compared against local time:
                // not-yet-valid and expired ones are dropped before any policy work is done.
                if (cert.NotBefore > DateTime.Now)
                    continue;
                if (cert.NotAfter < DateTime.Now)
                    continue;
                // A certificate without a private key cannot produce a signature, so it is never
                // offered.
                if (!cert.HasPrivateKey)
                    continue;

                if (policyChecking.Enable)
                {
                    // With checking enabled, a certificate is kept only when the checker returns
                    // NONE; every other result excludes it.
                    if (CertificatePolicyChecker.DoPolicyChecking(cert, policyCheckingInfo) == PolicyCheckingResult.NONE)
                        collection.Add(cert);
                }
                else
                {
                        collection.Add(cert);
                }
            }
            store.Close();
            return collection;
        }

        /// <summary>
        /// Finds a signing certificate in the current user's personal store. CERTALIAS searches by
        /// subject name, and THUMBPRINT or any other alias type searches by thumbprint. The search
        /// includes expired certificates because validOnly is false. The first match is returned,
        /// or null when nothing matches.
        /// </summary>
        public static X509Certificate2 ToCert(DefaultSignerAlias signerAlias)
        {
            X509FindType findType = X509FindType.FindByThumbprint;
            switch (signerAlias.Type)
            {
                case DefaultSignerAliasType.CERTALIAS: findType = X509FindType.FindBySubjectName; break;
                case DefaultSignerAliasType.THUMBPRINT: findType = X509FindType.FindByThumbprint; break;
            }

            X509Store store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadOnly);
            // FindBySubjectName matches substrings of the subject, so a short alias can match
            // several certificates and only the first one found is used.
            X509Certificate2Collection cers = store.Certificates.Find(findType, signerAlias.Value, false);

            X509Certificate2 cer = null;
            if (cers.Count > 0)
                cer = cers[0];

            return cer;
        }

        /// <summary>
        /// Built from the roaming AppData folder, CompanyName and ApplicationName. It ends with a
        /// backslash so callers can append relative names directly, as FromSigAppearanceToImage
        /// does for appearance images. Each read also reads the registry.
        /// </summary>
        public static string PDFSnSAppDataPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + CompanyName + "\\" + ApplicationName + "\\"; }
        }

        /// <summary>
        /// Reports the bitness of the process, not the OS: a 32-bit process on 64-bit Windows gets
        /// false.
        /// </summary>
        public static bool Is64Bit()
        {
            return IntPtr.Size == 8;
        }

        public static string CompanyName
        {
            // OpenSubKey returns null when the settings key is missing, so this property then
            // throws NullReferenceException instead of returning null.
            get { return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(BaseRegistryKey).GetValue("CompanyName"); }
        }

        public static string InstallPath
        {
            // Read from the same settings key as CompanyName and with the same failure when the
            // key is absent.
            get { return (string)Microsoft.Win32.Registry.LocalMachine.OpenSubKey(BaseRegistryKey).GetValue("InstallPath"); }
        }

        /// <summary>
        /// Reads the version file under InstallPath\License as three little-endian Int32 values and
        /// one Int64. A missing file throws from File.OpenRead before the try block. A short file
        /// raises EndOfStreamException, which is an IOException, so an error box is shown and the
        /// out values keep whatever was built before the failure, for example "2." or null.
        /// </summary>
        public static void GetVersionIfo(out string version, out string buildNumber)
        {
            version = null;
            buildNumber = null;

            FileStream fileStream = File.OpenRead(InstallPath + @"\License\Version.dat");
            BinaryReader reader = new BinaryReader(fileStream);
            try
            {
                // Parts are joined with dots: stored values 2, 1 and 7 give "2.1.7".
                version = reader.ReadInt32().ToString() + ".";
                version = version + reader.ReadInt32().ToString() + ".";
                version = version + reader.ReadInt32().ToString();

                // buildNumber starts as null, and string concatenation treats null as empty, so it
                // ends up as just the digits of the Int64.
                buildNumber += reader.ReadInt64().ToString();
            }
            catch (IOException)
            {
                MessageBox.Show("Not a valid version file", ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                reader.Close();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Gets the page count.
        /// </summary>
        /// <param name="pdfFileName">Name of the PDF file.</param>
        /// <returns></returns>
        public static int GetPageCount(string pdfFileName)
        {
            // GetReader may show the password dialog before the count can be read.
            PdfReader reader = GetReader(pdfFileName);
            int pageCount = reader.NumberOfPages;
            reader.Close();
            return pageCount;
        }

        /// <summary>
        /// Any failure to open, whatever its cause, becomes a plain Exception with the message
        /// "Invalid PDF", and the original exception is not kept.
        /// </summary>
        public static int GetPDFVersion(string pdfFileName)
        {
            PdfReader reader;
            try
            {
                reader = new PdfReader(pdfFileName);
            }
            catch (Exception)
            {
                throw new Exception("Invalid PDF");
            }

            // PdfReader exposes the version as the single character after "1." in the header, so a
            // 1.6 file yields 6.
            int version = int.Parse(reader.PdfVersion.ToString());
            reader.Close();
            return version;
        }

        /// <summary>
        /// Determines whether [PDF can be signed] [the specified PDF file name].
        /// </summary>
        /// <param name="pdfFileName">Input Name of the PDF file.</param>
        /// <returns>
        ///   <c>true</c> if [PDF can be signed] [the specified PDF file name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanBeSigned(string pdfFileName)
        {
            // A missing file throws instead of returning false, so callers must check existence or
            // catch IOException.
            if (!File.Exists(pdfFileName))
                throw new IOException("File does not exist");

            PdfReader reader;
            try
            {
                // Opening without a password raises IOException or FormatException for
                // password-protected or unreadable files; both count as "cannot sign".
                reader = new PdfReader(pdfFileName);
            }
            catch (IOException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }

            // The file opened but is encrypted, as with an owner-password-only PDF, and is refused
            // as well.
            if (reader.IsEncrypted())
            {
                reader.Close();
                return false;
            }

            // Only a certification with no changes allowed blocks signing here. Unlike the
            // overloads with an error text, form-filling certification levels are accepted without
            // checking for blank signature fields.
            int certLevel = reader.GetCertificationLevel();
            reader.Close();
            if (certLevel == PdfSignatureAppearance.CERTIFIED_NO_CHANGES_ALLOWED)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Same open and encryption checks as the single-argument overload, but each refusal also
        /// sets errorDescription to a localized message. On success errorDescription is left as the
        /// caller passed it.
        /// </summary>
        public static bool CanBeSigned(string pdfFileName, ref string errorDescription)
        {
            if (!File.Exists(pdfFileName))
                throw new IOException("File does not exist");

            PdfReader reader;
            try
            {
                reader = new PdfReader(pdfFileName);
            }
            catch (IOException)
            {
                // Both open failures, IOException and FormatException, report the invalid-password
                // message, because the two cannot be told apart here.
                errorDescription = PLM["CANNOT_SIGN_DOCUMENT_INVALID_PASSWORD"];
                return false;
            }
            catch (FormatException)
            {
                errorDescription = PLM["CANNOT_SIGN_DOCUMENT_INVALID_PASSWORD"];
                return false;
            }

            if (reader.IsEncrypted())
            {
                reader.Close();
                errorDescription = PLM["CANNOT_SIGN_ENCRYPTED_DOCUMENT"];
                return false;
            }

            int certLevel = reader.GetCertificationLevel();
            reader.Close();
            bool canBeSigned = true;

            // Any certification level not listed leaves canBeSigned true.
            switch (certLevel)
            {
                case PdfSignatureAppearance.CERTIFIED_NO_CHANGES_ALLOWED:
                    canBeSigned = false;
                    errorDescription = PLM["CANNOT_SIGN_DOCUMENT_INVALID_CERTIFIED_NO_CHANGES_ALLOWED"];
                    break;

                case PdfSignatureAppearance.CERTIFIED_FORM_FILLING:
                case PdfSignatureAppearance.CERTIFIED_FORM_FILLING_AND_ANNOTATIONS:
                    // A document certified at a form-filling level is accepted only if it already
                    // has an empty signature field. PdfDocument is opened with null credentials,
                    // which is enough because the file already opened without a password above.
                    PDFSnSLib.PdfDocument doc = new PDFSnSLib.PdfDocument(pdfFileName, null);
                    if (!doc.HasBlankSignatureFields)
                    {
                        errorDescription = PLM["CANNOT_SIGN_DOCUMENT_CERTIFIED_NO_BLANK_SIG_FIELDS"];
                        canBeSigned = false;
                    }

                    break;
                case PdfSignatureAppearance.NOT_CERTIFIED:
                    canBeSigned = true; break;
            }

            return canBeSigned;
        }

        /// <summary>
        /// Adds one rule to the previous overload: a document certified at a form-filling level is
        /// also refused when the settings about to be applied would add a certified signature.
        /// </summary>
        public static bool CanBeSigned(string pdfFileName, SigningSettings sigSettingsTobeApplied, ref string errorDescription)
        {
            if (!File.Exists(pdfFileName))
                throw new IOException("File does not exist");

            PdfReader reader;
            try
            {
                reader = new PdfReader(pdfFileName);
            }
            catch (IOException)
            {
                errorDescription = PLM["CANNOT_SIGN_DOCUMENT_INVALID_PASSWORD"];
                return false;
            }
            catch (FormatException)
            {
                errorDescription = PLM["CANNOT_SIGN_DOCUMENT_INVALID_PASSWORD"];
                return false;
            }

            if (reader.IsEncrypted())
            {
                reader.Close();
                errorDescription = PLM["CANNOT_SIGN_ENCRYPTED_DOCUMENT"];
                return false;
            }

            int certLevel = reader.GetCertificationLevel();
            reader.Close();
            bool canBeSigned = true;

            switch (certLevel)
            {
                case PdfSignatureAppearance.CERTIFIED_NO_CHANGES_ALLOWED:
                    canBeSigned = false;
                    errorDescription = PLM["CANNOT_SIGN_DOCUMENT_INVALID_CERTIFIED_NO_CHANGES_ALLOWED"];
                    break;

                case PdfSignatureAppearance.CERTIFIED_FORM_FILLING:
                case PdfSignatureAppearance.CERTIFIED_FORM_FILLING_AND_ANNOTATIONS:
                    PDFSnSLib.PdfDocument doc = new PDFSnSLib.PdfDocument(pdfFileName, null);
                    if (!doc.HasBlankSignatureFields)
                    {
                        errorDescription = PLM["CANNOT_SIGN_DOCUMENT_CERTIFIED_NO_BLANK_SIG_FIELDS"];
                        canBeSigned = false;
                    }
                    else if (sigSettingsTobeApplied != null && sigSettingsTobeApplied.PDFSignatureSettings.Signature.SignatureField.CertifiedSignatures.Enabled)
                    {
                        errorDescription = PLM["CANNOT_SIGN_CERTIFIED_DOC_WITH_CERTIFIED_SIG"];
                        canBeSigned = false;
                    }
                    break;
                case PdfSignatureAppearance.NOT_CERTIFIED:
                    canBeSigned = true; break;
            }

            return canBeSigned;
        }

        /// <summary>
        /// Determines whether [PDF can be sealed] [the specified PDF file name].
        /// </summary>
        /// <param name="pdfFileName">Input Name of the PDF file.</param>
        /// <returns>
        ///   <c>true</c> if [PDF can be sealed] [the specified PDF file name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanBeSealed(string pdfFileName)
        {
            if (!File.Exists(pdfFileName))
                throw new IOException("File does not exsist");

            PdfReader reader;
            try
            {
                reader = new PdfReader(pdfFileName);
            }
            catch (IOException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }

            if (reader.IsEncrypted())
            {
                reader.Close();
                return false;
            }

            // GetSignatureNames counts signed signature fields, so a single existing signature
            // blocks sealing. Empty signature fields alone do not.
            int signatureCount = reader.AcroFields.GetSignatureNames().Count;
            reader.Close();
            if (signatureCount != 0)
                return false;

            return true;
        }

        /// <summary>
        /// Probes the file once without a password. If it is protected, the password dialog is
        /// shown in a loop until a password opens the file or the user cancels. Fields are then
        /// listed using whatever the dialog's Password holds. The dialog object exists before the
        /// probe so its Password can be read even when it was never shown, and an empty value means
        /// no credentials.
        /// </summary>
        public static List<PDFSnSLib.SignatureField> EnumerateSignatureFields(string pdfFileName)
        {
            PDFSnS.PDFSnSPasswordfrm fr = new PDFSnS.PDFSnSPasswordfrm();

            if (!File.Exists(pdfFileName))
                throw new IOException("File does not exsist");

            try
            {
                new PdfReader(pdfFileName).Close();
            }
            catch (IOException ioException)
            {
                // The exception message text is compared exactly. An IOException with any other
                // message is absorbed by this catch, and enumeration goes on without a password.
                if (ioException.Message == "Bad user password")
                {
                    bool badPassword = true;
                    do
                    {
                        try
                        {
                            // Cancel leaves the loop and falls through to enumeration, with the
                            // dialog's current Password, if any.
                            if (fr.ShowDialog() == DialogResult.Cancel)
                                break;
                            // The password is encoded as ASCII, so any non-ASCII character is sent
                            // as '?'. The reader is closed at once because it only tests the
                            // password.
                            new PdfReader(pdfFileName, Encoding.ASCII.GetBytes(fr.Password)).Close();
                            badPassword = false;
                        }
                        catch (FormatException)
                        {
                            MessageBox.Show(PLM["DOCPASS_MSG_BOX_INVALID_PASSWORD"], "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            badPassword = true;
                        }
                        catch (IOException io)
                        {
                            // IO errors other than a bad password are rethrown from inside the
                            // loop and leave the method.
                            if (io.Message == "Bad user password")
                            {
                                MessageBox.Show(PLM["DOCPASS_MSG_BOX_INVALID_PASSWORD"], "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                badPassword = true;
                            }
                            else
                                throw;
                        }
                    } while (badPassword);
                }
            }
            catch (FormatException)
            {
                // A FormatException on the first open is treated like a bad password and starts
                // the same prompt loop.
                bool badPassword = true;
                do
                {
                    try
                    {
                        if (fr.ShowDialog() == DialogResult.Cancel)
                            break;
                        new PdfReader(pdfFileName, Encoding.ASCII.GetBytes(fr.Password)).Close();
                        badPassword = false;
                    }
                    catch (FormatException)
                    {
                        MessageBox.Show(PLM["DOCPASS_MSG_BOX_INVALID_PASSWORD"], "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        badPassword = true;
                    }
                    catch (IOException io)
                    {
                        if (io.Message == "Bad user password")
                        {
                            MessageBox.Show(PLM["DOCPASS_MSG_BOX_INVALID_PASSWORD"], "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            badPassword = true;
                        }
                        else
                            throw;
                    }
                } while (badPassword);
            }

            // Credentials are built only from a non-empty password; an unprotected file or an
            // empty entry passes null.
            PasswordCredentials pdfCredentials = string.IsNullOrEmpty(fr.Password) ? null : new PasswordCredentials(fr.Password);
            return PDFSnSManager.EnumerateSignatueFields(pdfFileName, pdfCredentials);
        }

        #region Local Only Methods

        /// <summary>
        /// Returns an open reader that the caller must Close. It returns null when the user cancels
        /// the password prompt.
        /// </summary>
        private static PdfReader GetReader(string pdfFileName)
        {
            //Validate if file exsist
            if (!File.Exists(pdfFileName))
                throw new IOException("File does not exsist");

            try
            {
                return new PdfReader(pdfFileName);
            }
            catch (IOException)
            {
                // Any IOException or FormatException on the plain open leads to the password
                // prompt, not only a bad-password error.
                return GetEncryptedReader(pdfFileName);
            }
            catch (FormatException)
            {
                return GetEncryptedReader(pdfFileName);
            }
        }

        /// <summary>
        /// Each call makes its own dialog, so the password typed before is not reused. The reader
        /// returned is opened with the entered password and belongs to the caller.
        /// </summary>
        private static PdfReader GetEncryptedReader(string pdfFileName)
        {
            PDFSnS.PDFSnSPasswordfrm fr = new PDFSnS.PDFSnSPasswordfrm();
            PdfReader reader = null;
            bool badPassword = true;
            do
            {
                try
                {
                    // Cancelling the dialog returns no reader. The loop ends only when a reader
                    // opens or an IO error other than a bad password occurs.
                    if (fr.ShowDialog() == DialogResult.Cancel)
                    {
                        return null;
                    }
                    reader = new PdfReader(pdfFileName, Encoding.ASCII.GetBytes(fr.Password));
                    badPassword = false;
                }
                catch (FormatException)
                {
                    MessageBox.Show(PLM["DOCPASS_MSG_BOX_INVALID_PASSWORD"], "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    badPassword = true;
                }
                catch (IOException io)
                {
                    // Only the exact "Bad user password" message counts as a wrong password; any
                    // other IOException is rethrown.
                    if (io.Message == "Bad user password")
                    {
                        MessageBox.Show(PLM["DOCPASS_MSG_BOX_INVALID_PASSWORD"], "PDF Sign & Seal", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        badPassword = true;
                    }
                    else
                        throw;
                }
            } while (badPassword);

            return reader;
        }
        #endregion

        /// <summary>
        /// ToString with only a format provider uses the general "G" pattern of the current
        /// culture, so both the field order and the 12- or 24-hour clock follow regional settings.
        /// </summary>
        public static string FromDateToString(DateTime dateTime)
        {
            DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
            return dateTime.ToString(info);
        }

        /// <summary>
        /// Maps a date style key stored in the appearance settings to a format pattern. An unknown
        /// key, or null, reaches the default branch and returns null, so callers must handle a null
        /// result.
        /// </summary>
        public static string GetTypeDate(string dateType, DateTime dateTime)
        {
            switch (dateType)
            {
                // The invariant culture keeps '/' and ':' literal whatever the regional settings.
                // 'GMT' is quoted text followed by the zzz offset, so a +02:00 zone ends with "GMT
                // +02:00". The EU styles put the day first and the US styles put the month first.
                case "DATE_TIME_ZONE_EU": return dateTime.ToString("dd/MM/yyyy HH:mm:ss 'GMT' zzz", DateTimeFormatInfo.InvariantInfo);
                case "DATE_TIME_ZONE_US": return dateTime.ToString("MM/dd/yyyy HH:mm:ss 'GMT' zzz", DateTimeFormatInfo.InvariantInfo);
                // This style uses the current culture, so day and month names appear in the user's
                // language.
                case "FULL_DAY_DATE_TIME_ZONE": return dateTime.ToString("dddd, MMMM dd, yyyy, HH:mm:ss 'GMT' zzz", DateTimeFormatInfo.CurrentInfo);
                case "DATE_TIME_EU": return dateTime.ToString("dd/MM/yyyy HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                case "DATE_TIME_US": return dateTime.ToString("MM/dd/yyyy HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                case "DATE_EU": return dateTime.ToString("dd/MM/yyyy", DateTimeFormatInfo.InvariantInfo);
                case "DATE_US": return dateTime.ToString("MM/dd/yyyy", DateTimeFormatInfo.InvariantInfo);
                // "D" and "d" are the long and short date patterns of the current culture, with no
                // time part.
                case "REGIONAL_SETTINGS_LONG": return dateTime.ToString("D", DateTimeFormatInfo.CurrentInfo);
                case "REGIONAL_SETTINGS_SHORT": return dateTime.ToString("d", DateTimeFormatInfo.CurrentInfo);
                case "DATE_TIME_YYYY_MM_DD": return dateTime.ToString("yyyy/MM/dd HH:mm:ss 'GMT' zzz", DateTimeFormatInfo.InvariantInfo);
                default: return null;
            }
        }

        /// <summary>
        /// Fits imageSize inside pbSize and keeps the aspect ratio. Cross-multiplying compares the
        /// two ratios without division. Example: image 400x200 in box 100x100 gives 100*400 = 40000
        /// &gt; 100*200 = 20000, so the width limits and the result is 100 x (100*200/400) =
        /// 100x50. Integer division truncates, and a zero image width or height throws
        /// DivideByZeroException.
        /// </summary>
        public static Size ScaleToFit(Size imageSize, Size pbSize)
        {
            if ((pbSize.Height * imageSize.Width) > (pbSize.Width * imageSize.Height))
            {
                return new Size(pbSize.Width, (pbSize.Width * imageSize.Height) / imageSize.Width);
            }
            else
            {
                return new Size((pbSize.Height * imageSize.Width) / imageSize.Height, pbSize.Height);
            }
        }

        /// <summary>
        /// Draws a preview of a signature appearance onto a new bitmap of sa.Size, which the caller
        /// owns. Visible text fields named SIGNEDBY or SIGN_DATE are drawn; text fields with other
        /// names draw no text but can still get a field border. Image fields come either from
        /// Base64 data or from a file under PDFSnSAppDataPath.
        /// </summary>
        public static Image FromSigAppearanceToImage(PDFSnS.XML.SignatureAppearance sa)
        {
            Bitmap bitmap = new Bitmap(sa.Size.Width, sa.Size.Hieght);
            Graphics graphics = Graphics.FromImage(bitmap);

            SolidBrush transparentBrush = new SolidBrush(Color.Transparent);
            graphics.FillRectangle(transparentBrush,
                0,
                0,
                sa.Size.Width,
                sa.Size.Hieght);

            if (sa.Border.Enabled)
            {
                // Drawn with a 1-pixel pen: the bottom edge lands on the last pixel row, and the
                // right edge lands at sa.Size.Width - 2.
                graphics.DrawRectangle(
                new Pen(Color.FromArgb(sa.Border.Colour.R, sa.Border.Colour.G, sa.Border.Colour.B), 1),
                0,
                0,
                sa.Size.Width - 2,
                sa.Size.Hieght - 1);
            }

            // Fields are walked from last to first, so the first field is painted last and ends on
            // top where fields overlap.
            for (int i = (sa.Fields.Length - 1); i >= 0; i--)
            {
                PDFSnS.XML.Field fld = sa.Fields[i];

                if (!fld.Visible)
                    continue;

                Rectangle rect = new Rectangle(
                    (int)fld.Position.X,
                    (int)fld.Position.Y,
                    (int)fld.Position.Width,
                    (int)fld.Position.Height);

                // Position is where content is drawn, while BorderPosition is the frame used for
                // wrapping width, image fitting and centering, widened here by one pixel.
                Rectangle rectBorder = new Rectangle(
                    (int)fld.BorderPosition.X,
                    (int)fld.BorderPosition.Y,
                    (int)fld.BorderPosition.Width + 1,
                    (int)fld.BorderPosition.Height);

                Color borderColor = Color.Empty;

                if (fld.Type == FieldType.TEXT)
                {
                    borderColor = Color.Black;
                    // The font size is taken in points, the default unit of this Font constructor.
                    Font font = new Font(fld.Font.Name, fld.Font.Size);
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(fld.Font.Colour.R, fld.Font.Colour.G, fld.Font.Colour.B)))
                    {
                        string text = fld.Value;
                        if (fld.Name == "SIGNEDBY")
                        {
                            // In AUTO mode the name comes from the configured signer certificate.
                            // A SignedBy policy element selects which subject parts are shown;
                            // without one, only the simple name is used. In manual mode the
                            // field's own Value is drawn.
                            if (fld.SignbyType == Signby.AUTO)
                            {
                                if (fld.SignedBy != null)
                                {
                                    text = ApplyOUNamePolicy(fld);
                                }
                                else
                                {
                                    text = GetDefaultSignerName();
                                }
                            }
                            else
                            {
                                text = fld.Value;
                            }
                            if (fld.LabelSpecified)
                            {
                                text = fld.LabelValue + ": " + text;
                            }

                            // Multi-line layout is used when the text has a newline or a comma.
                            // Splitting happens only on '\n', so commas stay inside a line but
                            // that line can still be wrapped.
                            if (text.Contains("\n") || text.Contains(","))
                            {
                                string[] lines = text.Split('\n');
                                if (lines.Length > 0)
                                {
                                    int lineIndex = 0;
                                    // About 6 pixels are assumed per character: a 150-pixel border
                                    // gives 25 characters. Convert.ToInt16 rounds half to even, so
                                    // 153/6 = 25.5 becomes 26.
                                    int charsPerLine = Convert.ToInt16(rectBorder.Width / 6d);
                                    foreach (string line in lines)
                                    {
                                        if (line.Length > charsPerLine)
                                        {
                                            List<string> strLineLst = PDFUtils.WrappStrings(line.Trim(), charsPerLine);
                                            for (int j = 0; j < strLineLst.Count; j++)
                                            {
                                                // lineIndex is shared by wrapped and unwrapped
                                                // lines, and each drawn line sits one rect.Height
                                                // below the previous one, so wrapped pieces push
                                                // later lines down.
                                                graphics.DrawString(strLineLst[j].Trim(),
                                                   font,
                                                   sb,
                                                   new PointF(
                                                   rect.X,
                                                   rect.Y + (rect.Height * lineIndex++)));
                                            }
                                        }
                                        else
                                        {
                                            graphics.DrawString(line,
                                               font,
                                               sb,
                                               new PointF(
                                               rect.X,
                                               rect.Y + (rect.Height * lineIndex++)));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                graphics.DrawString(text,
                                   font,
                                   sb,
                                   new PointF(
                                   rect.X,
                                   rect.Y));
                            }
                        }
                        else if (fld.Name == "SIGN_DATE")
                        {
                            // For this field the stored Value is a GetTypeDate style key, not
                            // text, and the current local time is formatted with it.
                            text = GetTypeDate(fld.Value, DateTime.Now);
                            if (fld.LabelSpecified)
                            {
                                text = fld.LabelValue + ": " + text;
                            }

                            graphics.DrawString(text,
                                font,
                                sb,
                                new PointF(
                                rect.X,
                                rect.Y));
                        }
                    }
                }
                else if (fld.Type == FieldType.IMAGE)
                {
                    // An image field's frame uses the field's font colour instead of the black
                    // used for text fields.
                    borderColor = Color.FromArgb(fld.Font.Colour.R, fld.Font.Colour.G, fld.Font.Colour.B);
                    Image image = null;
                    if (fld.ImageName == null)
                    {
                        // The stream stays open for the image's lifetime, as GDI+ needs.
                        image = Image.FromStream(new MemoryStream(Convert.FromBase64String(fld.Value)));
                    }
                    else
                    {
                        // Files are read from the Configurations\Appearances folder under the app
                        // data path. The image is fitted inside the frame and copied by
                        // GetThumbnailImage while the stream is still open, so the copy stays
                        // usable after the using block.
                        using (FileStream fs = new FileStream(PDFSnSAppDataPath + @"Configurations\Appearances\" + fld.ImageName, FileMode.Open, FileAccess.Read))
                        {
                            image = Image.FromStream(fs);
                            Size imageSize = PDFUtils.ScaleToFit(image.Size, rectBorder.Size);

                            image = image.GetThumbnailImage(imageSize.Width, imageSize.Height, null, IntPtr.Zero);
                        }
                    }

                    // Centered in the frame: a frame at left 10 and 100 wide with a content width
                    // of 60 gives x = 10 + 50 - 30 = 30, and the same holds vertically.
                    graphics.DrawImage(image,
                                    rectBorder.Left + ((rectBorder.Width / 2) - (rect.Width / 2)),
                                    rectBorder.Top + ((rectBorder.Height / 2) - (rect.Height / 2)),
                                    rect.Width,
                                    rect.Height);
                }

                // The field frame is drawn after the content in borderColor, so it lies on top of
                // any text or image.
                if (fld.Border)
                {
                    using (Pen blackPen = new Pen(borderColor))
                    {
                        graphics.DrawRectangle(blackPen, rectBorder);
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Returns the simple name of the signer certificate in the saved preferences. When no
        /// signer is configured, or any exception occurs while resolving it, the %Signer%
        /// placeholder is returned.
        /// </summary>
        public static string GetDefaultSignerName()
        {
            try
            {
                Signer signer = ConvertUtils.ToSigner(PreferencesSingleton.Instance.Preferences.SigningSettings.Signer);
                if (signer == null)
                {
                    return "%Signer%";
                }

                string simpleSignerName = signer.SignerCert.GetNameInfo(X509NameType.SimpleName, false);
                return simpleSignerName;
            }
            catch
            {
                return "%Signer%";
            }
        }

        /// <summary>
        /// Returns the value of the O attribute in a subject string, or "" when none is found. The
        /// string is split on '=' and each piece on ','. Once a piece's part after its comma is
        /// exactly "O", the next piece up to its last comma is the value. Example: "CN=A, OU=B,
        /// O=Org, C=US" yields pieces "B, O" and then "Org, C", so "Org" is returned. When O is the
        /// last attribute, the whole last piece is returned.
        /// </summary>
        private static string GetOValue(string wholeDN)
        {
            string[] entries = wholeDN.Split('=');
            bool idFound = false;

            foreach (string entry in entries)
            {
                string[] identifier = entry.Split(',');
                if (idFound)
                {
                    if (identifier.Length < 2)
                    {
                        return identifier[0];
                    }
                    int lastCount = identifier[identifier.Length - 1].Length;
                    lastCount++;
                    // Cuts off the last comma and the next attribute name: in "Org, C" the last
                    // part " C" is 2 long, plus 1 for the comma gives 3, so the first 3 characters
                    // "Org" are kept.
                    return entry.Substring(0, entry.Length - lastCount);
                }
                if (identifier.Length >= 2)
                {
                    if (identifier[1].Trim() == "O")
                    {
                        idFound = true;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Builds the SIGNEDBY text from the signer certificate's subject according to the SignedBy
        /// settings. The CN part comes first with its separator. Then either every subject
        /// component (Subject_DN) or the OU components (Subject_OU) follow, and the O value comes
        /// last. For each part, a ShowId containing "true", or no ShowId at all, keeps the "NAME="
        /// prefix. Any exception returns %Signer%.
        /// </summary>
        private static string ApplyOUNamePolicy(PDFSnS.XML.Field sigfield)
        {
            try
            {
            Signer signer = ConvertUtils.ToSigner(PreferencesSingleton.Instance.Preferences.SigningSettings.Signer);
            if (signer == null)
            {
                return "%Signer%";
            }

            string newSignedBy = "";
            string simpleSignerName = signer.SignerCert.GetNameInfo(X509NameType.SimpleName, false);
            string fullSubject = signer.SignerCert.Subject;

            // A null ShowId shows the prefix. Only the prefixed form is followed by a space, so a
            // ShowId without "true" gives the bare name directly followed by its separator.
            if (sigfield.SignedBy.Subject_CN != null)
            {
                if (sigfield.SignedBy.Subject_CN.ShowId != null)
                {
                    if (sigfield.SignedBy.Subject_CN.ShowId.Contains("true"))
                    {
                        newSignedBy += "CN=" + simpleSignerName + " ";
                    }
                    else
                    {
                        newSignedBy += simpleSignerName;
                    }
                }
                else
                {
                    newSignedBy += "CN=" + simpleSignerName + " ";
                }
            }
            if (newSignedBy.Length > 0)
            {
                // The separator after the CN part defaults to a newline when not set, and an
                // unrecognized value adds nothing.
                if (sigfield.SignedBy.Separator != null)
                {
                    if (sigfield.SignedBy.Separator.Contains("COMMA"))
                    {
                        newSignedBy += ",";
                    }
                    else if (sigfield.SignedBy.Separator.Contains("NEWLINE"))
                    {
                        newSignedBy += "\n";
                    }
                }
                else
                {
                    newSignedBy += "\n";
                }
            }

            // With neither DN nor OU chosen, the method returns inside this block, so the O step
            // at the end is not reached twice. With no CN and no O, it returns the bare simple
            // name; otherwise the result is the CN part, the O part or both.
            if (sigfield.SignedBy.Subject_DN == null)
            {
                if (sigfield.SignedBy.Subject_OU == null)
                {
                    if (sigfield.SignedBy.Subject_CN == null)
                    {
                        if (sigfield.SignedBy.Subject_O == null)
                        {
                            return simpleSignerName;
                        }

                        string oValue = GetOValue(fullSubject);

                        if (oValue.Length > 0)
                        {
                            if (sigfield.SignedBy.Subject_O.ShowId != null)
                            {
                                if (sigfield.SignedBy.Subject_O.ShowId.Contains("true"))
                                {
                                    newSignedBy += "O=" + oValue;
                                }
                                else
                                {
                                    newSignedBy += oValue;
                                }
                            }
                            else
                            {
                                newSignedBy += "O=" + oValue;
                            }
                        }
                        return newSignedBy;
                    }
                    else
                    {
                        if (sigfield.SignedBy.Subject_O == null)
                        {
                            return newSignedBy;
                        }

                        string oValue = GetOValue(fullSubject);

                        if (oValue.Length > 0)
                        {
                            if (sigfield.SignedBy.Subject_O.ShowId != null)
                            {
                                if (sigfield.SignedBy.Subject_O.ShowId.Contains("true"))
                                {
                                    newSignedBy += "O=" + oValue;
                                }
                                else
                                {
                                    newSignedBy += oValue;
                                }
                            }
                            else
                            {
                                newSignedBy += "O=" + oValue;
                            }
                        }
                        return newSignedBy;
                    }
                }
                else
                {
                    // Each comma piece keeps its leading space, so " OU=Sales" is appended raw
                    // when the prefix is shown. Example: for subject "CN=Name, OU=Sales, OU=EU,
                    // O=Org, C=US" with OU key "Sales", CN and OU ShowId and separators unset and
                    // O ShowId "false", the result is "CN=Name \n OU=Sales\nOrg".
                    string[] ous = fullSubject.Split(',');

                    foreach (string ou in ous)
                    {
                        string[] ouEntries = ou.Split('=');

                        if (ouEntries.Length >= 2)
                        {
                            int OUKeysCount = 0;
                            if (sigfield.SignedBy.Subject_OU.OUKeys != null)
                            {
                                OUKeysCount = sigfield.SignedBy.Subject_OU.OUKeys.Length;
                            }
                            else
                            {
                                OUKeysCount = 0;
                            }
                            bool keyFound = false;
                            // When OU keys are set, any component whose value contains none of
                            // them is skipped, whatever its attribute name. With no keys, every OU
                            // component is kept.
                            if (OUKeysCount > 0)
                            {
                                for (int k = 0; k < OUKeysCount; k++)
                                {
                                    if (ouEntries[1].Contains(sigfield.SignedBy.Subject_OU.OUKeys[k]))
                                    {
                                        keyFound = true;
                                        break;
                                    }
                                }
                                if (!keyFound)
                                {
                                    continue;
                                }
                            }
                            // The name test is a substring test, so the component is taken when
                            // its name contains "OU".
                            if (ouEntries[0].Contains("OU"))
                            {
                                if (sigfield.SignedBy.Subject_OU.ShowId != null)
                                {
                                    if (sigfield.SignedBy.Subject_OU.ShowId.Contains("true"))
                                    {
                                        newSignedBy += ou;
                                    }
                                    else
                                    {
                                        newSignedBy += ouEntries[1];
                                    }
                                }
                                else
                                {
                                    newSignedBy += ou;
                                }
                                // After each OU value, NEWLINE and any unrecognized separator add
                                // a newline, and only COMMA adds a comma.
                                if (sigfield.SignedBy.Subject_OU.Separator != null)
                                {
                                    if (sigfield.SignedBy.Subject_OU.Separator == "NEWLINE")
                                    {
                                        newSignedBy += "\n";
                                    }
                                    else if (sigfield.SignedBy.Subject_OU.Separator == "COMMA")
                                    {
                                        newSignedBy += ",";
                                    }
                                    else
                                    {
                                        newSignedBy += "\n";
                                    }
                                }
                                else
                                {
                                    newSignedBy += "\n";
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Every comma piece of the subject is listed. With ShowId unset or containing
                // "true" the raw piece is kept; otherwise only the text after '=' is kept, or the
                // whole piece when it has no '='.
                string[] dns = fullSubject.Split(',');
                foreach (string dn in dns)
                {
                    string[] dnEntries = dn.Split('=');
                    if (sigfield.SignedBy.Subject_DN.ShowId != null)
                    {
                        if (sigfield.SignedBy.Subject_DN.ShowId.Contains("true"))
                        {
                            newSignedBy += dn;
                        }
                        else if (dnEntries.Length < 2)
                        {
                            newSignedBy += dnEntries[0];
                        }
                        else
                        {
                            newSignedBy += dnEntries[1];
                        }
                    }
                    else
                    {
                        newSignedBy += dn;
                    }

                    // Unlike the OU branch, an unrecognized DN separator adds nothing between
                    // components, and only an unset separator defaults to a newline.
                    if (sigfield.SignedBy.Subject_DN.Separator != null)
                    {
                        if (sigfield.SignedBy.Subject_DN.Separator == "NEWLINE")
                        {
                            newSignedBy += "\n";
                        }
                        else if (sigfield.SignedBy.Subject_DN.Separator == "COMMA")
                        {
                            newSignedBy += ",";
                        }
                    }
                    else
                    {
                        newSignedBy += "\n";
                    }
                }
            }

            // Reached only from the DN and OU branches. The O value is appended straight after the
            // last separator, with the same ShowId rule as the other parts.
            if (sigfield.SignedBy.Subject_O != null)
            {
                string oValue = GetOValue(fullSubject);

                if (oValue.Length > 0)
                {
                    if (sigfield.SignedBy.Subject_O.ShowId != null)
                    {
                        if (sigfield.SignedBy.Subject_O.ShowId.Contains("true"))
                        {
                            newSignedBy += "O=" + oValue;
                        }
                        else
                        {
                            newSignedBy += oValue;
                        }
                    }
                    else
                    {
                        newSignedBy += "O=" + oValue;
                    }
                }
            }

            return newSignedBy;
            } catch 
            {
                return "%Signer%";
            }
        }

        /// <summary>
        /// Breaks a line into pieces of about txtWidth characters, preferring break points, and
        /// expects a positive txtWidth. The text is first cut into fixed-width chunks. Each chunk,
        /// with the carry from the previous one in front, is then split after its last space, or
        /// failing that its last \ / . - or @, and the tail is carried into the next chunk. Example
        /// with width 10: "alpha beta gamma" gives "alpha" and " beta gamma", so the last piece can
        /// be longer than txtWidth.
        /// </summary>
        private static List<String> WrappStrings(string OrigOuValue, int txtWidth)
        {
            List<String> strLineLst = new List<String>();
            List<String> resultLst = new List<String>();

            if (OrigOuValue.Length <= txtWidth)
            {
                resultLst.Add(OrigOuValue);
            }
            else
            {

                int BeginIndex = 0;
                int chunkLength = txtWidth;

                // Fixed-width cut: a 25-character line at width 10 gives chunks of 10, 10 and 5.
                while (BeginIndex < OrigOuValue.Length)
                {
                    strLineLst.Add(OrigOuValue.Substring(BeginIndex, chunkLength));
                    BeginIndex = BeginIndex + chunkLength;
                    if ((OrigOuValue.Length - BeginIndex) > txtWidth)
                    {
                        chunkLength = txtWidth;
                    }
                    else
                    {
                        chunkLength = OrigOuValue.Length - BeginIndex;
                    }
                }

                int lastChar = -1;
                int charNo = 0;
                string[] chars = new string[] { " ", @"\", @"/", ".", "-", "@" };
                string chkStr = " \\/.-@";
                string head = "";
                string carry = "";
                for (int i = 0; i < strLineLst.Count; i++)
                {
                    string strLine = carry + strLineLst[i];
                    lastChar = -1;
                    charNo = 0;
                    bool SpaceFound = false;
                    // Break characters are tried in list order and the first one present wins,
                    // even if a later character occurs further right. A space at index 0, which a
                    // carried tail brings, is ignored and the search moves to the next character.
                    while (lastChar < 0)
                    {
                        if (charNo >= chars.Length)
                        {
                            break;
                        }
                        lastChar = strLine.LastIndexOf(chars[charNo]);
                        if (chars[charNo] == " ")
                        {
                            if (lastChar == 0)
                            {
                                lastChar = -1;
                                charNo++;
                                continue;
                            }
                            SpaceFound = true;
                        }
                        charNo++;
                    }

                    // No usable break point, or one at index 0, means the whole line is emitted
                    // and nothing is carried.
                    if (lastChar <= 0)
                    {
                        resultLst.Add(strLine);
                        carry = "";
                    }
                    else
                    {

                        // When the last chunk is reached, the carry plus that chunk is emitted as
                        // the final piece and the method returns at once.
                        if (i == (strLineLst.Count - 1))
                        {
                            if (strLineLst[i].Length <= txtWidth)
                            {
                                resultLst.Add(strLine);
                                return resultLst;
                            }
                        }

                        string lastC = strLine.Substring((strLine.Length) - 1, 1);
                        // If the line does not end in a break character, it is split before the
                        // break point. If it does end in one, it is split only when a space was
                        // found; otherwise the whole line is kept.
                        if (!chkStr.Contains(lastC))
                        {
                            head = strLine.Substring(0, lastChar);
                            carry = strLine.Substring(lastChar, strLine.Length - lastChar);

                            resultLst.Add(head);
                        }
                        else
                        {
                            if (!SpaceFound)
                            {
                                resultLst.Add(strLine);
                                carry = "";
                            }
                            else
                            {
                                head = strLine.Substring(0, lastChar);
                                carry = strLine.Substring(lastChar, strLine.Length - lastChar);

                                resultLst.Add(head);
                            }
                        }
                    }
                }
            }


            return resultLst;
        }

        /// <summary>
        /// Gets a readable file type name for an extension from HKEY_CLASSES_ROOT. The extension
        /// key's default value names a class key, and that key's default value is the description.
        /// Example: ".abc" pointing to a class with an empty description falls back to "ABC File",
        /// built from the text after the last dot in upper case.
        /// </summary>
        public static string GetFileType(string ext)
        {
            RegistryKey classesRoot = null;
            RegistryKey subKey = null;
            string returnValue = "";
            try
            {
                classesRoot = Registry.ClassesRoot;
                subKey = classesRoot.OpenSubKey(ext);

                // The default of ext for a missing default value means "no class name", so that
                // case goes straight to the fallback text.
                if (subKey != null && (string)subKey.GetValue("", ext) != ext)
                {
                    subKey = classesRoot.OpenSubKey((string)subKey.GetValue("", ext));
                    returnValue = subKey == null ? "" : (string)subKey.GetValue("", "");
                }

                if (returnValue.Trim().Equals(String.Empty))
                {
                    returnValue = ext.Substring(ext.LastIndexOf('.') + 1).ToUpper() + " File";
                }

                return returnValue;
            }
            finally
            {
                if (subKey != null)
                {
                    subKey.Close();
                }

                if (classesRoot != null)
                {
                    classesRoot.Close();
                }
            }
        }

        /// <summary>
        /// Fills dest white and uses its size as the bounding box. It returns a new bitmap sized to
        /// fit src inside that box with src's aspect ratio kept, and src drawn into it at high
        /// quality. Example: dest 200x100 and src 400x400 give 100*400 = 40000, not more than
        /// 200*400 = 80000, so the height limits and the result is 100x100.
        /// </summary>
        public static Image ScaleBitmap(Bitmap dest, Bitmap src)
        {
            Rectangle scaled = new Rectangle();
            scaled.Width = dest.Width;
            scaled.Height = dest.Height;
            using (Graphics g = Graphics.FromImage(dest))
            {
                Brush brush = new SolidBrush(Color.White);
                g.FillRectangle(brush, scaled);
                if (dest.Height * src.Width > dest.Width * src.Height)
                {
                    scaled.Width = dest.Width;
                    scaled.Height = (dest.Width * src.Height / src.Width);
                    scaled.X = 0;
                    scaled.Y = (dest.Height - scaled.Height) / 2;
                }
                else
                {
                    scaled.Height = dest.Height;
                    scaled.Width = (dest.Height * src.Width / src.Height);
                    scaled.X = (dest.Width - scaled.Width) / 2;
                    scaled.Y = 0;
                }
            }
            Bitmap bitmap = new Bitmap(scaled.Width, scaled.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawImage(src, 0, 0, scaled.Width, scaled.Height);
            }
            return bitmap;
        }

        /// <summary>
        /// A path containing ':' is checked as absolute, and any other path as relative. Null or
        /// empty is never valid.
        /// </summary>
        public static bool IsValidPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (!path.Contains(":"))
            {
                return IsPathRelative(path);
            }
            return IsPathAbsolute(path);
        }

        public static bool IsPathRelative(string path)
        {
            if (path.Contains(":"))
            {
                return false;
            }
            // A leading '.' is added so the path helper accepts it as relative: "\docs\a.txt" is
            // checked as ".\docs\a.txt".
            if (path[0].ToString() != ".")
            {
                path = "." + path;
            }
            string error;
            if (PathHelper.IsValidRelativePath(path, out error))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsPathAbsolute(string path)
        {
            string error;
            if (PathHelper.IsValidAbsolutePath(path, out error))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves relativePath against absolutePath, treated as a directory. The resolved path is
        /// created as a directory when it does not exist, and it is returned. An empty relative
        /// path returns absolutePath unchanged. Example: "C:\Data" and "\Out" give ".\Out" and then
        /// "C:\Data\Out". A relative path the helper rejects throws ArgumentException.
        /// </summary>
        public static string GetCompleteAbsolutePath(string absolutePath, string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return absolutePath;
            }
            if (relativePath[0].ToString() != ".")
            {
                relativePath = "." + relativePath;
            }
            FilePathRelative filePathRelative;
            try
            {
                filePathRelative = new FilePathRelative(relativePath);
            }
            catch (Exception)
            {
                throw new ArgumentException("Invalid relative path");
            }
            DirectoryPathAbsolute newAbsPath = new DirectoryPathAbsolute(absolutePath);
            FilePathAbsolute pssFolderAbsPath = filePathRelative.GetAbsolutePathFrom(newAbsPath);
            if (!Directory.Exists(pssFolderAbsPath.Path))
            {
                Directory.CreateDirectory(pssFolderAbsPath.Path);
            }
            return pssFolderAbsPath.Path;
        }
    }
}
