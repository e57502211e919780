/*
 * Checks the preferences before an instant sign, seal or sign-and-seal runs, so that a missing
 * setting is reported up front. PerformChecks returns a bit mask built from the Check constants,
 * and ToErrorString turns that mask into one message per set bit. CheckForIntstantOperation joins
 * the two, adds a page-number check for signing, and reports problems in an error box. The private
 * helpers check the new-field, password and certificate settings.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.IO;

using PDFSnS;
using PDFSnS.XML;
using PDFSnSLib;
using SignatureField = PDFSnS.XML.SignatureField;

namespace PDFSnSBizRules
{
    public sealed class InstantSigningManger
    {
        #region Check Flags
        /// <summary>
        /// Each flag is its own power of two, so several can be ORed into one int. A mask of 0
        /// means every check passed.
        /// </summary>
        public const int SignerAliasCheck = 2;
        public const int EmptyFieldCheck = 4;
        public const int FieldExsistCheck = 8;
        public const int TSAListCheck = 16;
        public const int ARPListCheck = 32;
        public const int CertBasedEncryptCheck = 64;
        public const int DocumentPermissionPasswordCheck = 128;
        public const int DocumentOpenPasswordCheck = 256;
        public const int DestinationCheck = 512;
        #endregion

        private static PSSLanguageManager _language_mgr = PSSLanguageManager.Instance;

        #region Public Methods
        /// <summary>
        /// Returns false after showing every failed check at once. For example, a mask of 16 | 512
        /// = 528 lists both the TSA and destination messages. The page check runs only when all
        /// preference checks pass, and only for SIGN and SIGN_SEAL.
        /// </summary>
        public static bool CheckForIntstantOperation(PDFSnSBizRules.Operation operation,
            PDFSnS.XML.PDFSnSPreferences preferences, int numberOfPages)
        {
            int optionErrorCheck = InstantSigningManger.PerformChecks(preferences, operation);

            if (optionErrorCheck != 0)
            {
                // Each message is followed by "\n". The TSA message carries its own "\n" as well,
                // so a blank line follows it.
                StringCollection errorStrings = InstantSigningManger.ToErrorString(optionErrorCheck);

                //create error string
                string strMsg = _language_mgr["MDI_CHILD_MSG_BOX_INSTANT_OPTION_ERROR"];
                foreach (string msg in errorStrings)
                {
                    strMsg += (msg + "\n");
                }

                //display error
                MessageBox.Show(strMsg, PDFSnSBizRules.PDFUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

            if (operation == PDFSnSBizRules.Operation.SIGN ||
                operation == PDFSnSBizRules.Operation.SIGN_SEAL)
            {
                //check if operation can be performed with page no's
                try
                {
                    // The bool result is ignored here. Only a thrown exception stops the
                    // operation.
                    CanOperationBePerformedWithPageCheck(operation, preferences, numberOfPages);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, PDFSnSBizRules.PDFUtils.ApplicationName,
													  MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the signature page setting from the appearance object. It returns false when there
        /// is no position, and throws a localized exception when the pages can't be used.
        /// </summary>
        public static bool CanOperationBePerformedWithPageCheck(PDFSnSBizRules.Operation operation,
            PDFSnS.XML.PDFSnSPreferences preferences, int numberOfPages)
        {
            //get the signature appearance object
            ConvertUtils.isValidationCall = true;
            SignatureAppearanceObject appearanceObject = ConvertUtils.GetAppearanceObject(preferences.SigningSettings.PDFSignatureSettings);
            ConvertUtils.isValidationCall = false;

            // With no signature position there is nothing to check. This returns false without
            // throwing.
            if (appearanceObject.signaturePosition == null)
                return false;

            switch (appearanceObject.signaturePosition.Page)
            {
                // A last-page signature is allowed for SIGN but rejected for SIGN_SEAL.
                case SignaturePosition.PageType.LastPage:
                    if (operation == PDFSnSBizRules.Operation.SIGN_SEAL)
                    {
                        throw new Exception(_language_mgr["MSGP_SIGN_SEAL_PAGE_NO_ERR"]);
                    }
                    break;
                // Throws if any listed page is past the end of the document. For example, Pages
                // {1, 5} with numberOfPages 3 fails on 5. Other page types fall through and return
                // true.
                case SignaturePosition.PageType.Custom:
                    int[] pageNumbers = appearanceObject.signaturePosition.Pages;
                    foreach (int pageNumber in pageNumbers)
                    {
                        if (pageNumber > numberOfPages)
                        {
                            throw new Exception(_language_mgr["MSGP_SIGN_SEAL_PAGE_NO_ERR"]);
                        }
                    }
                    break;
            }

            return true;
        }
        #endregion

        #region Validation Methods


        /// <summary>
        /// Builds the mask in three stages. Signing checks run for SIGN and SIGN_SEAL, sealing
        /// checks for SEAL and SIGN_SEAL, and the destination check for every operation.
        /// </summary>
        public static int PerformChecks(PDFSnSPreferences preferences, PDFSnSBizRules.Operation operation)
        {
            int returnVal = 0;

            //check default signer alias
            if (operation == PDFSnSBizRules.Operation.SIGN ||
                operation == PDFSnSBizRules.Operation.SIGN_SEAL)
            {
                // There are three ways to fail the same flag: no signer, no default alias, or an
                // alias that ConvertUtils.ToCert doesn't resolve. The = is safe here because
                // returnVal is still 0.
                if (preferences.SigningSettings.Signer == null)
                {
                    returnVal = InstantSigningManger.SignerAliasCheck;
                }
                else if (preferences.SigningSettings.Signer.DefaultSignerAlias == null)
                {
                    returnVal = InstantSigningManger.SignerAliasCheck;
                }
                else if (ConvertUtils.ToCert(preferences.SigningSettings.Signer.DefaultSignerAlias) == null)
                {
                    returnVal = InstantSigningManger.SignerAliasCheck;
                }

                //check signature field in preferences
                SignatureField signatureField = preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField;
                // Only NewField is checked. Other field types add nothing to the mask.
                switch (signatureField.Type)
                {
                    case SignatureFieldType.NewField:
                        returnVal |= CheckCreateNewField(signatureField.CreateNewField);
                        break;

                    case SignatureFieldType.ExistingField:
                        //check the field itself for validation after opening the document
                        break;
                }

                //check TSA list
                if (preferences.SigningSettings.PDFSignatureSettings.Signature.LongTermSignature.EmbedTimeStamps)
                {
                    if (preferences.SigningSettings.TSAConfig.TSAList.Length == 0)
                    {
                        returnVal |= InstantSigningManger.TSAListCheck;
                    }
                }

                //check arp list
                if (preferences.SigningSettings.PDFSignatureSettings.Signature.LongTermSignature.EmbedRevocationInfo)
                {
                    if (preferences.SigningSettings.PDFSignatureSettings.SigVerification.Mechanism ==
                        PDFSnS.XML.SigVerificationMechanism.CRL)
                    {
                        if (preferences.SigningSettings.PDFSignatureSettings.SigVerification.ARPServerList.Length == 0)
                        {
                            returnVal |= InstantSigningManger.ARPListCheck;
                        }
                    }
                }
            }

            if (operation == PDFSnSBizRules.Operation.SEAL ||
                operation == PDFSnSBizRules.Operation.SIGN_SEAL)
            {
                //check encryption type
                PDFSnS.XML.SealingSettingsMechanism encryptionType = preferences.SealingSettings.Mechanism;
                // Password sealing can add the open-password bit, the permissions-password bit, or
                // both. Certificate sealing turns a false result into CertBasedEncryptCheck.
                switch (encryptionType)
                {
                    case PDFSnS.XML.SealingSettingsMechanism.PasswordBased:
                        returnVal |= CheckPasswordBasedEncryption(preferences.SealingSettings.PasswordBased);
                        break;

                    case PDFSnS.XML.SealingSettingsMechanism.Certificate:
                        if (!CheckCertBasedEncryption(preferences.SealingSettings.CertificateBased))
                        {
                            returnVal |= InstantSigningManger.CertBasedEncryptCheck;
                        }
                        break;
                }
            }

            //check if the default destination folder is valid
            if (preferences.FileSettings.DefaultDestDir.Enabled == true)
            {
                // Only an absolute path that doesn't exist sets the flag. A relative path is never
                // flagged here.
                if (PDFUtils.IsPathAbsolute(preferences.FileSettings.DefaultDestDir.Value) == true &&
                    Directory.Exists(preferences.FileSettings.DefaultDestDir.Value) == false)
                    returnVal |= DestinationCheck;
            }

            return returnVal;
        }

        /// <summary>
        /// Adds one hard-coded English message per set bit, in the fixed order of the constants.
        /// Unknown bits are ignored, and a mask of 0 gives an empty collection.
        /// </summary>
        public static StringCollection ToErrorString(int checks)
        {
            StringCollection stringCollection = new StringCollection();

            if ((checks & InstantSigningManger.SignerAliasCheck) != 0)
            {
                stringCollection.Add("No signer certificate alias is selected in Tools -> Preference.");
            }
            if ((checks & InstantSigningManger.EmptyFieldCheck) != 0)
            {
                stringCollection.Add("Empty Signature field you are about to sign do not exsist in the PDF.");
            }
            if ((checks & InstantSigningManger.FieldExsistCheck) != 0)
            {
                stringCollection.Add("You have selected a fixed or preferred location that no longer exists within the PDF Sign&Seal preference file");
            }
            if ((checks & TSAListCheck) != 0)
            {
                stringCollection.Add("No TSA addresses are configured\n");
            }
            if ((checks & ARPListCheck) != 0)
            {
                stringCollection.Add("No ARP addresses are configured");
            }
            if ((checks & CertBasedEncryptCheck) != 0)
            {
                stringCollection.Add("Either there are no default recipient list(s) or the default recipient list(s) has no certificates configured");
            }
            if ((checks & DocumentPermissionPasswordCheck) != 0)
            {
                stringCollection.Add("Document permissions password not set");
            }
            if ((checks & DocumentOpenPasswordCheck) != 0)
            {
                stringCollection.Add("Document open password not configured");
            }
            if ((checks & DestinationCheck) != 0)
            {
                stringCollection.Add("Invalid default destination directory");
            }
            

            return stringCollection;
        }
        #endregion Validation Methods

        #region Private methods
        #region checkToCancel

        /// <summary>
        /// For Preferred or Fixed use, the Default name must appear in the matching list, or
        /// FieldExsistCheck is returned. Any other Use returns 0.
        /// </summary>
        private static int CheckCreateNewField(CreateNewField createNewField)
        {
            int returnVal = 0;
            switch (createNewField.Use)
            {
                case CreateNewFieldUse.Preferred:
                    //find out if the one preffered exsists in file
                    if (FindPrefferedSignature(createNewField.PreferredSignatures, createNewField.Default) == false)
                    {
                        returnVal = InstantSigningManger.FieldExsistCheck;
                    }
                    break;

                case CreateNewFieldUse.Fixed:
                    //find out if the one fixed exsists in file
                    if (FindFixedSignature(createNewField.FixedSignatures, createNewField.Default) == false)
                    {
                        returnVal = InstantSigningManger.FieldExsistCheck;
                    }
                    break;
            }

            return returnVal;
        }

        /// <summary>
        /// Stops at the first name that matches Default under a case-sensitive string.Compare. An
        /// empty array returns false.
        /// </summary>
        private static bool FindFixedSignature(FixedSignature[] fixedSignatures, string findValue)
        {
            bool returnVal = false;

            foreach (FixedSignature suggestedSig in fixedSignatures)
            {
                if (string.Compare(suggestedSig.Name.ToString(), findValue) == 0)
                {
                    returnVal = true;
                    break;
                }
            }

            return returnVal;
        }

        /// <summary>
        /// Same search as FindFixedSignature, but over the preferred list, and Name is compared
        /// without ToString.
        /// </summary>
        private static bool FindPrefferedSignature(PreferredSignature[] preferredSignatures, string findValue)
        {
            bool returnVal = false;

            foreach (PreferredSignature suggestedSig in preferredSignatures)
            {
                if (string.Compare(suggestedSig.Name, findValue) == 0)
                {
                    returnVal = true;
                    break;
                }
            }

            return returnVal;
        }

        /// <summary>
        /// If both passwords are disabled, both bits are set (256 | 128 = 384). Otherwise an
        /// enabled open password with empty text sets 256, and an enabled permissions setting with
        /// no password sets 128.
        /// </summary>
        private static int CheckPasswordBasedEncryption(PasswordBased passwordBased)
        {
            int returnVal = 0;

            if (!(passwordBased.OpenPassword.Enabled == true) &&
                !(passwordBased.Permissions.Enabled == true))
            {
                returnVal = InstantSigningManger.DocumentOpenPasswordCheck;
                returnVal |= InstantSigningManger.DocumentPermissionPasswordCheck;
            }
            else
            {
                if ((passwordBased.OpenPassword.Enabled == true) &&
                    String.IsNullOrEmpty(passwordBased.OpenPassword.Value))
                {
                    returnVal = InstantSigningManger.DocumentOpenPasswordCheck;
                }

                if (passwordBased.Permissions.Enabled == true)
                {
                    if (String.IsNullOrEmpty(passwordBased.Permissions.PermissionPassword))
                    {
                        returnVal |= InstantSigningManger.DocumentPermissionPasswordCheck;
                    }
                }
            }

            return returnVal;
        }

        /// <summary>
        /// RecipientLists is a comma-separated list of names. Each name must match a configured
        /// list that has at least one recipient. Names are not trimmed, so in "A, B" the second
        /// name is " B" and must match exactly. For example, with "A,B", where A has 2 recipients
        /// and B has none, A passes, B fails, and the result is false.
        /// </summary>
        private static bool CheckCertBasedEncryption(CertificateBased certificateBased)
        {
            bool returnVal = true;

            string[] recipientNames = certificateBased.RecipientLists.Split(',');
            if (recipientNames.Length == 0 || certificateBased.RecipientList.List == null)
            {
                returnVal = false;
            }

            if (returnVal != false)
            {
                foreach (string recipientName in recipientNames)
                {
                    //do for all listed recipient lists
                    foreach (PDFSnS.XML.List recipientList in certificateBased.RecipientList.List)
                    {
                        // A match decides this name and ends the inner scan: true if the list has
                        // recipients, false if it is null or empty.
                        if (recipientName == recipientList.Name)
                        {
                            if (recipientList.Recipient == null || recipientList.Recipient.Length == 0)
                            {
                                returnVal = false;
                                break;
                            }
                            else
                            {
                                returnVal = true;
                                break;
                            }
                        }
                        // Reached only for a list whose name differs. If no list matches, the name
                        // is left false.
                        returnVal = false;
                    }

                    // The first name that fails ends the check. Later names are not looked at.
                    if (returnVal == false)
                        break;
                }
            }

            return returnVal;
        }
        #endregion checkToCancel

        #endregion
    }
}
