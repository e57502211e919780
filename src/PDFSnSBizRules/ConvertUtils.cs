/*
 * Turns a loaded preferences object into the option objects the signing and sealing library
 * consumes: a PDFSnSPolicy, or a FileSnSPolicy that has only the sealing and signing parts. The
 * public entry points choose which parts to build from the Operation value. The signing branch
 * builds the signer, the signature fields and their visible appearance (text, date and image
 * objects), verification, timestamping, revocation and policy-checking settings. Two static flags
 * are shared across calls: the multiple-file flag is stored by each entry point and read later
 * while appearance images are prepared, and isValidationCall stops the image step from opening the
 * tablet capture dialog. The signed-by text reads the preferences singleton rather than the
 * preferences passed in.
 */
namespace PDFSnSBizRules
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    using PDFSnS.XML;

    using PDFSnSBizRules.STUTablet;

    using PDFSnSLib;
    using PDFSnSLib.Policy;
    using SignatureField = PDFSnSLib.SignatureField;
    using Size = System.Drawing.Size;
    using Font = System.Drawing.Font;

    #endregion

    /// <summary>
    ///     The convert utils.
    /// </summary>
    public sealed class ConvertUtils
    {

        #region Static Fields

        /// <summary>
        ///     The is valid call.
        /// </summary>
        public static bool isValidationCall = false;

        /// <summary>
        ///     The multiple pdfs.
        /// </summary>
        private static bool _multiplePdfs;

        /// <summary>
        /// Image captured from the Wacom tablet
        /// </summary>
        private static PDFSnSLib.ImageObject wacomImageObject;
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The To policy.
        /// </summary>
        /// <param name="PreferencesXMLPath">
        /// The preferences xml path.
        /// </param>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <returns>
        /// The <see cref="PDFSnSPolicy"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// Error message explaining the exception type
        /// </exception>
        /// <exception cref="Exception">
        /// Error message explaining the exception type
        /// </exception>
        /// <exception cref="Exception">
        /// Error message explaining the exception type
        /// </exception>
        /// <exception cref="Exception">
        /// Error message explaining the exception type
        /// </exception>
        public static PDFSnSPolicy ToPolicy(string PreferencesXMLPath, Operation operation, bool _multipleFileOperation)
        {
            // Stored in the static flag before anything else, even if loading then fails.
            // PrepareImageObject reads it further down the same conversion to decide whether a
            // captured tablet image is reused across files.
            _multiplePdfs = _multipleFileOperation;
            PDFSnSPreferences xmlPreferences;
            // A null result and any exception thrown while loading both end as a
            // ConvertUtilsException with the same message. The null-result exception thrown inside
            // the try is caught by the catch below and wrapped again, so callers never see its own
            // message at the top level.
            try
            {
                // load preferences from xml
                xmlPreferences = ObjectXMLSerializer<PDFSnSPreferences>.Load(PreferencesXMLPath);

                // check if there is no preferences from xml file
                if (xmlPreferences == null)
                {
                    throw new ConvertUtilsException("Unable to create preferences object");
                }
            }
            catch (Exception ex)
            {
                // The caught exception is kept as the inner exception, so the loader's own error,
                // or the null-preferences error, is still reachable from the caller.
                throw new ConvertUtilsException("Invalid XML file or invalid path specified", ex);
            }

            // The overload stores the same flag value again, so calling either overload directly
            // leaves the static state the same.
            return ToPolicy(xmlPreferences, operation, _multipleFileOperation);
        }

        /// <summary>
        /// The to policy.
        /// </summary>
        /// <param name="Preferences">
        /// The preferences.
        /// </param>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <returns>
        /// The <see cref="PDFSnSPolicy"/>.
        /// </returns>
        public static PDFSnSPolicy ToPolicy(PDFSnSPreferences Preferences, Operation operation, bool _multipleFileOperation)
        {
            _multiplePdfs = _multipleFileOperation;
            // Connection and conformance settings are converted for every operation. Each
            // converter returns null for a missing section, so those policy members can be null.
            var policy = new PDFSnSPolicy();

            // configuration settings
            policy.Connection = ToConnectionInfo(Preferences.ConnectionSettings);

            // misc settings dependent opeations
            policy.ConformanceCheckInfo = ToPDFConformanceInfo(Preferences.MiscSettings);

            // sealing operations
            if (operation == Operation.SEAL | operation == Operation.SIGN_SEAL)
            {
                // Reached for SEAL and SIGN_SEAL. The test uses the non-short-circuit | between
                // two plain comparisons, which gives the same result as || here.
                policy.Sealing = ToSealingInfo(Preferences.SealingSettings);
            }

            // signing operations
            if (operation == Operation.SIGN | operation == Operation.SIGN_SEAL)
            {
                // MiscSettings is read without a null check on this path, so signing operations
                // need a MiscSettings section even though ToPDFConformanceInfo accepts its
                // absence.
                policy.Signing = ToSigningInfo(Preferences.SigningSettings, Preferences.MiscSettings.InstantOperation);
            }

            // This line runs for every operation, seal-only included, so preferences without
            // signing or verification settings give no hash algorithm.
            policy.OCSPRequestHashAlgo = Preferences.SigningSettings?.PDFSignatureSettings?.SigVerification?.HashAlgorithm;
            return policy;
        }

        /// <summary>
        /// Convert preference object to FileSnSPolicy
        /// </summary>
        /// <param name="Preferences">
        /// The Preferences.
        /// </param>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="_multipleFileOperation">
        /// The Multiple File Operation.
        /// </param>
        /// <returns>
        /// The <see cref="FileSnSPolicy"/>.
        /// </returns>
        public static FileSnSPolicy ToFileSnSPolicy(PDFSnSPreferences Preferences, Operation operation, bool _multipleFileOperation)
        {
            // Unlike ToPolicy, no connection, conformance or OCSP hash algorithm is set here, so a
            // FileSnSPolicy carries only sealing and signing parts.
            _multiplePdfs = _multipleFileOperation;
            var _fileSnSPolicy = new FileSnSPolicy();

            // sealing operations
            if (operation == Operation.SEAL | operation == Operation.SIGN_SEAL)
            {
                _fileSnSPolicy.Sealing = ToSealingInfo(Preferences.SealingSettings);
            }

            // signing operations
            if (operation == Operation.SIGN | operation == Operation.SIGN_SEAL)
            {
                _fileSnSPolicy.Signing = ToSigningInfo(Preferences.SigningSettings, Preferences.MiscSettings.InstantOperation);
            }
            return _fileSnSPolicy;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The to signing info.
        /// </summary>
        /// <param name="signingSettings">
        /// The signing settings.
        /// </param>
        /// <param name="instantSigning">
        /// The instant Signing.
        /// </param>
        /// <returns>
        /// The <see cref="SigningInfo"/>.
        /// </returns>
        private static SigningInfo ToSigningInfo(SigningSettings signingSettings, bool instantSigning)
        {
            // Gives null when there are no signing settings. The signer is set before the
            // signature-settings check, so a result can carry a signer with no signature fields,
            // verification or timestamping.
            var policySigning = new SigningInfo();

            try
            {
                if (signingSettings == null)
                {
                    return null;
                }

                // ToSigner yields a signer only for a Windows keystore that has a default alias;
                // other keystore types leave the signer null without an error.
                policySigning.Signer = ToSigner(signingSettings.Signer);

                if (signingSettings.PDFSignatureSettings == null)
                {
                    return policySigning;
                }

                // Signature fields are built first. Preparing their image objects can open the
                // tablet capture dialog, and the two exceptions it throws are recognised by
                // message in the catch below.
                policySigning.Signatures = ToSignatureField(signingSettings.PDFSignatureSettings, instantSigning);
                // Verification must be assigned before ToRevInfo runs, because ToRevInfo writes
                // the revocation provider into this object. If SigVerification is missing,
                // ToRevInfo reads its Mechanism and fails, and the error ends as the generic
                // SigningSettingsException.
                policySigning.Verification = ToVerificationInfo(signingSettings.PDFSignatureSettings.SigVerification);
                // Signature must be non-null here. TSAConfig is read only when a long-term
                // signature section exists.
                policySigning.LongTerm = ToLongTermSigningInfo(
                    signingSettings.PDFSignatureSettings.Signature.LongTermSignature,
                    signingSettings.TSAConfig);
                // For the ARPEE and internal mechanisms this overrides or adds to the provider
                // chosen by ToVerificationInfo and attaches the matching server or provider
                // settings.
                ToRevInfo(signingSettings.PDFSignatureSettings.SigVerification, ref policySigning);
                // Null when policy checking is absent or disabled.
                policySigning.PolicyCheckingInfo = ToPolicyCheckingInfo(signingSettings.PolicyChecking);
            }
            catch (CertificateExpireException)
            {
                // A CertificateExpireException raised anywhere while the parts are built is
                // replaced by a settings exception that asks the user to choose another
                // certificate.
                throw new SigningSettingsException("The default signing certificate has expired, you should select another valid certificate.");
            }
            catch (Exception ex)
            {
                // These two texts are exactly the messages PrepareImageObject throws for a
                // cancelled capture and a missing tablet. Matching them keeps those messages for
                // the user. If either text is changed in only one place, the error falls through
                // to the generic message below.
                if (ex.Message == "Signing operation cancelled by user")
                {
                    throw new SigningSettingsException(ex.Message, ex);
                }
                if (ex.Message == "The Wacom tablet is not found – check the connection and try again")
                {
                    throw new SigningSettingsException(ex.Message, ex);
                }
                throw new SigningSettingsException("Unable to populate SigningInfo data", ex);
            }

            return policySigning;
        }

        /// <summary>
        /// The to rev info.
        /// </summary>
        /// <param name="sigVerification">
        /// The signature verification.
        /// </param>
        /// <param name="signingInfo">
        /// The signing info.
        /// </param>
        public static void ToRevInfo(SigVerification sigVerification, ref SigningInfo signingInfo)
        {
            // Only two mechanisms change anything. ARPEE sets the ARP provider and server list;
            // InternalRevocationProvider sets that provider and its OCSP and CRL settings. Any
            // other mechanism leaves signingInfo untouched. Both handled cases need
            // signingInfo.Verification to be non-null.
            switch (sigVerification.Mechanism)
            {
                case SigVerificationMechanism.ARPEE:
                    signingInfo.Verification.RevocationProvider = RevocationProvider.ARP;
                    // Only enabled servers are kept, in their listed order; a null list gives an
                    // empty list.
                    signingInfo.ARPServers = ToARPServerInfo(sigVerification.ARPServerList);
                    break;

                case SigVerificationMechanism.InternalRevocationProvider:
                    signingInfo.Verification.RevocationProvider = RevocationProvider.InternalRevocationProvider;
                    // The internal provider is set only here, since ToVerificationInfo has no case
                    // for it.
                    signingInfo.PSSRevProviderInfo = ToPSSRevProviderInfo(sigVerification.InternalRevocationProvider);
                    break;
            }
        }

        /// <summary>
        /// The to PSS rev provider info.
        /// </summary>
        /// <param name="internalRevocationProvider">
        /// The internal revocation provider.
        /// </param>
        /// <returns>
        /// The <see cref="PSSRevProviderInfo"/>.
        /// </returns>
        private static PSSRevProviderInfo ToPSSRevProviderInfo(InternalRevocationProvider internalRevocationProvider)
        {
            // A missing provider section gives null. Otherwise the OCSP and CRL parts are each
            // optional and passed as null when absent.
            if (internalRevocationProvider == null)
            {
                return null;
            }

            OCSPRevInfo ocspInfo = null;
            if (internalRevocationProvider.OCSP != null)
            {
                ocspInfo = new OCSPRevInfo();
                ocspInfo.CheckResponderAuthority = internalRevocationProvider.OCSP.CheckResponderAuthority;
                ocspInfo.CheckResponderRevocation = internalRevocationProvider.OCSP.CheckResponderRevocation;
                ocspInfo.nonce = internalRevocationProvider.OCSP.Nonce;
                // The hardwired addresses are copied into a new list. The List constructor throws
                // on a null source, so an OCSP section needs its address list to be present.
                ocspInfo.HWAddresses = new List<string>(internalRevocationProvider.OCSP.HardwiredAddresses);
                // The tolerance object is always created. When the XML has no tolerance element it
                // keeps its default values rather than being null.
                ocspInfo.OCSPRespTolerenceInfo = new OCSPRespTolerenceInfo();
                if (internalRevocationProvider.OCSP.OcspResponseTolerance != null)
                {
                    ocspInfo.OCSPRespTolerenceInfo.NextUpdate = internalRevocationProvider.OCSP.OcspResponseTolerance.NextUpdate;
                    ocspInfo.OCSPRespTolerenceInfo.ThisUpdate = internalRevocationProvider.OCSP.OcspResponseTolerance.ThisUpdate;
                    ocspInfo.OCSPRespTolerenceInfo.ProducedAt = internalRevocationProvider.OCSP.OcspResponseTolerance.ProducedAt;
                }

                ocspInfo.OCSPSignerInfo = new OCSPSignerInfo();

                // SignOCSPRequest must be present. The signer thumbprint is copied only when
                // request signing is enabled, so a disabled entry with a thumbprint leaves it
                // unset.
                ocspInfo.OCSPSignerInfo.SignRequest = internalRevocationProvider.OCSP.SignOCSPRequest.Enabled;
                if (ocspInfo.OCSPSignerInfo.SignRequest)
                {
                    ocspInfo.OCSPSignerInfo.SignerThumbprint = internalRevocationProvider.OCSP.SignOCSPRequest.ThumbPrint;
                }
            }

            CRLRevInfo crlinfo = null;
            if (internalRevocationProvider.CRL != null)
            {
                crlinfo = new CRLRevInfo();
                crlinfo.HWAddresses = new List<string>(internalRevocationProvider.CRL.HardwiredAddresses);
                // The CRL cache location is fixed under the application data path. The two parts
                // are joined by plain concatenation, with no separator inserted between them.
                crlinfo.CacheAddress = PDFUtils.PDFSnSAppDataPath + "Configurations\\PSSCache.db";
            }

            return new PSSRevProviderInfo(crlinfo, ocspInfo);
        }

        /// <summary>
        /// The to ARP server info.
        /// </summary>
        /// <param name="arpServerList">
        /// The ARP server list.
        /// </param>
        /// <returns>
        /// The <see cref="List{ARPServerInfo}"/>.
        /// </returns>
        public static List<ARPServerInfo> ToARPServerInfo(ARP[] arpServerList)
        {
            // The result is never null: a null input or a list with every server disabled both
            // give an empty list.
            var policyArpServers = new List<ARPServerInfo>();
            if (arpServerList != null)
            {
                foreach (ARP server in arpServerList)
                {
                    if (server.Enabled)
                    {
                        var policyArpServer = new ARPServerInfo(server.ServerAddress, server.Port, server.UseSSL);

                        policyArpServers.Add(policyArpServer);
                    }
                }
            }

            return policyArpServers;
        }

        /// <summary>
        /// The to long term signing info.
        /// </summary>
        /// <param name="longTermSignature">
        /// The long term signature.
        /// </param>
        /// <param name="tsaConfig">
        /// The tsa config.
        /// </param>
        /// <returns>
        /// The <see cref="LongTermSigningInfo"/>.
        /// </returns>
        private static LongTermSigningInfo ToLongTermSigningInfo(LongTermSignature longTermSignature, TSAConfig tsaConfig)
        {
            // Null when the preferences have no long-term signature section; the TSA list is not
            // read in that case.
            LongTermSigningInfo policyLTSinfo = null;
            if (longTermSignature != null)
            {
                policyLTSinfo = new LongTermSigningInfo();

                var policyTSAs = new List<TimestampingAuthorityInfo>();
                // TSAConfig and its TSAList must be non-null whenever a long-term signature
                // section exists, even if no timestamping authority is wanted.
                foreach (TSA xmlTSA in tsaConfig.TSAList)
                {
                    if (xmlTSA.Enabled)
                    {
                        var policyTSA = new TimestampingAuthorityInfo();

                        // http authentication 
                        policyTSA.HttpAuthenticationRequired = xmlTSA.EnableHttpAuthentication;
                        if (xmlTSA.EnableHttpAuthentication)
                        {
                            policyTSA.Username = xmlTSA.Username;
                            // A null or empty password is passed through unchanged. Any other
                            // value is read as base64 and the bytes are handed to
                            // EncryptUtils.Decrypt; text that is not valid base64 throws a
                            // FormatException, which ToSigningInfo wraps in its generic error.
                            if (string.IsNullOrEmpty(xmlTSA.Password))
                            {
                                policyTSA.Password = xmlTSA.Password;
                            }
                            else
                            {
                                policyTSA.Password =
                                    EncryptUtils.Decrypt(Convert.FromBase64String(xmlTSA.Password));
                            }
                        }

                        // ssl authentication 
                        policyTSA.SslAuthenticationRequired = xmlTSA.EnableSslAuthentication;
                        if (xmlTSA.EnableSslAuthentication)
                        {
                            // Client certificates are looked up only in the current user's
                            // personal store, opened read-only.
                            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                            store.Open(OpenFlags.ReadOnly);

                            // With SSL authentication enabled but an empty thumbprint, the TSA is
                            // marked as needing SSL authentication but gets no client certificate.
                            if (!string.IsNullOrEmpty(xmlTSA.SslClientCertThumbprint))
                            {
                                X509Certificate2Collection certificates = store.Certificates.Find(
                                    X509FindType.FindByThumbprint,
                                    xmlTSA.SslClientCertThumbprint,
                                    false);
                                // The store is closed before throwing. The message reaches the
                                // caller only as the inner exception of the generic signing error.
                                if (certificates.Count == 0)
                                {
                                    store.Close();
                                    throw new Exception(
                                        "Could not find this SSL client authentication certificate in user keystore.");
                                }

                                // The first match is used. Find was called with validOnly false,
                                // so an expired or untrusted certificate with that thumbprint is
                                // also accepted.
                                policyTSA.SslClientAuthCert = certificates[0];
                                store.Close();
                            }
                        }

                        policyTSA.AddNonce = xmlTSA.EmbedNonce;
                        policyTSA.Address = xmlTSA.ServerAddress;
                        policyTSA.HashAlgorithm = xmlTSA.HashAlgorithm;
                        policyTSA.AskForTSACert = xmlTSA.AskForTSACert;

                        // PolicyOID (Optional) 
                        if (xmlTSA.PolicyOID != null && xmlTSA.PolicyOID.Enabled)
                        {
                            policyTSA.Policy = xmlTSA.PolicyOID.Value;
                        }

                        policyTSAs.Add(policyTSA);
                    }
                }

                // The list is never null but can be empty when every TSA is disabled. Only enabled
                // entries are kept, in the XML order.
                policyLTSinfo.TimestampingAuthorities = policyTSAs;
                policyLTSinfo.EmbedSignerRevInfo = longTermSignature.EmbedRevocationInfo;
                policyLTSinfo.EmbedTimestamp = longTermSignature.EmbedTimeStamps;
                policyLTSinfo.AbortSigningOnTSAFailure = longTermSignature.AbortSigningOnTSAFailure;
                policyLTSinfo.MaxCRLEmbedSizeKBs = longTermSignature.MaxCRLEmbedSizeKBs;
                policyLTSinfo.PAdESPart4 = longTermSignature.PAdESPart4;
            }

            return policyLTSinfo;
        }

        /// <summary>
        /// The to verification info.
        /// </summary>
        /// <param name="sigVerification">
        /// The sig verification.
        /// </param>
        /// <returns>
        /// The <see cref="VerificationInfo"/>.
        /// </returns>
        public static VerificationInfo ToVerificationInfo(SigVerification sigVerification)
        {
            // A missing verification section gives null, which ToRevInfo and callers must allow
            // for.
            VerificationInfo policyVerificationInfo = null;

            if (sigVerification != null)
            {
                policyVerificationInfo = new VerificationInfo();

                // cert rev check enabled
                policyVerificationInfo.ToCheckRevocation = sigVerification.CertRevCheck;

                // verification mechanism
                switch (sigVerification.Mechanism)
                {
                    // Only ARPEE and CAPI are mapped here. InternalRevocationProvider and any
                    // other mechanism leave RevocationProvider at its default until ToRevInfo
                    // runs.
                    case SigVerificationMechanism.ARPEE:
                        policyVerificationInfo.RevocationProvider = RevocationProvider.ARP;
                        break;
                    case SigVerificationMechanism.CAPI:
                        policyVerificationInfo.RevocationProvider = RevocationProvider.CAPI;
                        break;
                }

                // verify at
                switch (sigVerification.VerifySigAt)
                {
                    // Any other VerifySigAt value leaves VerifySignatureAt at its default.
                    case SigVerificationVerifySigAt.CurrrentTime:
                        policyVerificationInfo.VerifySignatureAt = SignatureVerificationTime.CurrentTime;
                        break;
                    case SigVerificationVerifySigAt.EmbeddedTimestamp:
                        policyVerificationInfo.VerifySignatureAt = SignatureVerificationTime.EmbeddedTimestamp;
                        break;
                }
            }

            return policyVerificationInfo;
        }

        /// <summary>
        /// The to policy checking info.
        /// </summary>
        /// <param name="policyChecking">
        /// The policy checking.
        /// </param>
        /// <returns>
        /// The <see cref="PolicyCheckingInfo"/>.
        /// </returns>
        public static PolicyCheckingInfo ToPolicyCheckingInfo(PolicyChecking policyChecking)
        {
            // Null covers both an absent section and one with Enable false, so callers cannot tell
            // these apart.
            PolicyCheckingInfo policyPolicyCheckingInfo = null;

            if (policyChecking != null && policyChecking.Enable)
            {
                policyPolicyCheckingInfo = new PolicyCheckingInfo();
                // This can be null when no OID entry is enabled or the OID list is missing.
                policyPolicyCheckingInfo.AcceptablePolicyOids = GetPolicyOIDs(policyChecking.PolicyOids);
                policyPolicyCheckingInfo.CheckEEKeyUsageSetforSigning = policyChecking.CheckEEKeyUsageSetforSigning;
                policyPolicyCheckingInfo.CheckSubCABasicConstraintSet = policyChecking.CheckSubCABasicConstraintSet;
                policyPolicyCheckingInfo.CheckSubCAKeyUsageSetforCertandCRL =
                    policyChecking.CheckSubCAKeyUsageSetforCertandCRL;
            }

            return policyPolicyCheckingInfo;
        }

        /// <summary>
        /// The get policy oi ds.
        /// </summary>
        /// <param name="policyOIDs">
        /// The policy oi ds.
        /// </param>
        /// <returns>
        /// The <see cref="string[]"/>.
        /// </returns>
        private static string[] GetPolicyOIDs(PolicyOids[] policyOIDs)
        {
            // Two passes: the first counts the enabled entries so the array can be sized exactly,
            // and the second fills it in order. For example, entries A (enabled), B (disabled) and
            // C (enabled) give a count of 2 and the array A, C. A null input or no enabled entries
            // gives null, not an empty array.
            int _enabledPolicyOIDs = 0;
            string[] _policyOIDs = null;

            if (policyOIDs == null)
            {
                return _policyOIDs;
            }

            foreach (PolicyOids p in policyOIDs)
            {
                if (p.Enable)
                {
                    _enabledPolicyOIDs++;
                }
            }

            if (_enabledPolicyOIDs > 0)
            {
                _policyOIDs = new string[_enabledPolicyOIDs];
                int i = 0;
                for (int j = 0; j < policyOIDs.Length; j++)
                {
                    if (policyOIDs[j].Enable)
                    {
                        _policyOIDs[i] = policyOIDs[j].OID;
                        i++;
                    }
                }
            }

            return _policyOIDs;
        }

        /// <summary>
        /// The to signature field.
        /// </summary>
        /// <param name="pdfSignatureSettings">
        /// The pdf signature settings.
        /// </param>
        /// <param name="instantSigning">
        /// The instant Signing.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        /// <exception cref="Exception">
        /// Signing operation cancelled by user
        /// </exception>
        /// <exception cref="Exception">
        /// Error message explaining the exception type
        /// </exception>
        private static List<SignatureField> ToSignatureField(
            PDFSignatureSettings pdfSignatureSettings, 
            bool instantSigning)
        {
            // A missing settings, Signature or SignatureField element at any level gives null, so
            // the policy's Signatures list is null rather than empty.
            if (pdfSignatureSettings == null)
            {
                return null;
            }

            if (pdfSignatureSettings.Signature == null)
            {
                return null;
            }

            if (pdfSignatureSettings.Signature.SignatureField == null)
            {
                return null;
            }

            var sigFields = new List<SignatureField>();
            // Invisible adds one field with no appearance. NewField adds one field built from the
            // new-field settings. ExistingField adds one field per listed existing field. Any
            // other type leaves the list empty, and the loop below then does nothing.
            switch (pdfSignatureSettings.Signature.SignatureField.Type)
            {
                case SignatureFieldType.Invisible:
                    sigFields.Add(new FilledSignatureField());
                    break;
                case SignatureFieldType.NewField:
                    // When CreateNewField is missing, the returned object has a null appearance
                    // and a null position, and the field is built from those.
                    SignatureAppearanceObject appearanceObject = GetAppearanceObject(pdfSignatureSettings);
                    sigFields.Add(new FilledSignatureField(appearanceObject.signatureAppearance, appearanceObject.signaturePosition));
                    break;
                case SignatureFieldType.ExistingField:
                    foreach (SignExistingField existingfield in pdfSignatureSettings.Signature.SignatureField.SignExistingFields)
                    {
                        // Every existing field gets its own appearance from the same default name,
                        // through a separate ToSignatureAppearance call. Its position is set to a
                        // specified page list holding page 1.
                        FilledSignatureField signatureField = new FilledSignatureField(ToSignatureAppearance(
                        pdfSignatureSettings.SignatureAppearances.Default,
                        pdfSignatureSettings.SignatureAppearances.Appearances));
                        signatureField.Name = existingfield.Value;
                        signatureField.Position = new SignaturePosition(SignaturePosition.PageType.Specify, new int[] { 1 });
                        sigFields.Add(signatureField);
                    }
                    break;
            }

            // The second pass applies reason, location, contact info, certification, legal notice
            // and algorithm to every field built above, so all fields in one policy share these
            // values.
            foreach (FilledSignatureField signatureField in sigFields)
            {
                // In instant mode the data flows from appearance to field: the text of reason,
                // location and contact-info objects is copied into the field. Objects are matched
                // by their runtime class name, so a subclass with a different name is not picked
                // up.
                if (instantSigning)
                {
                    if (signatureField.Appearance != null)
                    {
                        foreach (PDFSnSLib.SignatureAppearanceObject appearanceObject in signatureField.Appearance.Objects)
                        {
                            var textObject = appearanceObject as TextObject;
                            if (textObject != null)
                            {
                                switch (textObject.GetType().Name)
                                {
                                    case "SigningReasonTextObject":
                                        signatureField.Reason = textObject.Text;
                                        break;
                                    case "SigningLocationTextObject":
                                        signatureField.Location = textObject.Text;
                                        break;
                                    case "ContactInfoTextObject":
                                        signatureField.ContactInfo = textObject.Text;
                                        break;
                                }
                            }
                        }
                    }
                }
                else if (pdfSignatureSettings.Signature.DefaultAdditionalInfo != null)
                {
                    // Outside instant mode the flow is reversed: the default additional info is
                    // copied into the field and then written over the matching text objects, so
                    // the appearance shows these defaults, not the values stored in the XML field.
                    // If there is no default additional info, neither step runs.
                    signatureField.ContactInfo = pdfSignatureSettings.Signature.DefaultAdditionalInfo.ContactInfo;
                    signatureField.Reason = pdfSignatureSettings.Signature.DefaultAdditionalInfo.Reason;
                    signatureField.Location = pdfSignatureSettings.Signature.DefaultAdditionalInfo.Location;
                    if (signatureField.Appearance != null)
                    {
                        foreach (PDFSnSLib.SignatureAppearanceObject appearanceObject in signatureField.Appearance.Objects)
                        {
                            var textObject = appearanceObject as TextObject;
                            if (textObject != null)
                            {
                                switch (textObject.GetType().Name)
                                {
                                    case "SigningReasonTextObject":
                                        textObject.Text = signatureField.Reason;
                                        break;
                                    case "SigningLocationTextObject":
                                        textObject.Text = signatureField.Location;
                                        break;
                                    case "ContactInfoTextObject":
                                        textObject.Text = signatureField.ContactInfo;
                                        break;
                                }
                            }
                        }
                    }
                }

                // Certify settings
                if (pdfSignatureSettings.Signature.SignatureField.CertifiedSignatures.Enabled)
                {
                    // CertifiedSignatures must be present. An Allow value outside the three mapped
                    // ones sets Certify to true but leaves CertifyLevel at its default.
                    signatureField.Certify = true;
                    switch (pdfSignatureSettings.Signature.SignatureField.CertifiedSignatures.Allow)
                    {
                        case Allow.FORMFILL_ANNOT:
                            signatureField.CertifyLevel = CertifyLevel.CertifyLevelFormFillAnnot;
                            break;
                        case Allow.NOCHANGE:
                            signatureField.CertifyLevel = CertifyLevel.CertifyLevelNoChange;
                            break;
                        case Allow.ONLFORMFILL:
                            signatureField.CertifyLevel = CertifyLevel.CertifyLevelFormFill;
                            break;
                    }
                }

                // The legal notice is set only when its settings exist and Show is true.
                if(pdfSignatureSettings.Signature.LegalNoticeSettings != null && pdfSignatureSettings.Signature.LegalNoticeSettings.Show)
                {
                    signatureField.LegalNotice = pdfSignatureSettings.Signature.LegalNoticeSettings.LegalNotice;
                }
                signatureField.SigningAlgorithm = pdfSignatureSettings.SignatureAlgorithm;
            }

            return sigFields;
        }

        /// <summary>
        /// The get appearance object.
        /// </summary>
        /// <param name="pdfSignatureSettings">
        /// The pdf signature settings.
        /// </param>
        /// <returns>
        /// The <see cref="SignatureAppearanceObject"/>.
        /// </returns>
        public static SignatureAppearanceObject GetAppearanceObject(PDFSignatureSettings pdfSignatureSettings)
        {
            // Signature and SignatureField must be non-null here. ToSignatureField checks this
            // before calling. A missing CreateNewField, or a Use value other than the two handled,
            // gives an object whose appearance and position are both null.
            CreateNewField createNewField = pdfSignatureSettings.Signature.SignatureField.CreateNewField;
            var returnObject = new SignatureAppearanceObject();
            if (createNewField != null)
            {
                switch (createNewField.Use)
                {
                    case CreateNewFieldUse.Preferred:
                        // A default name with no matching entry gives null, and the next statement
                        // then fails on that null.
                        PreferredSignature preferredSignature =
                            GetDefaultPreferredSignature(createNewField.Default, createNewField.PreferredSignatures);
                        returnObject.signatureAppearance = ToSignatureAppearance(
                            preferredSignature.SignatureAppearanceName,
                            pdfSignatureSettings.SignatureAppearances.Appearances);
                        returnObject.signaturePosition = ToPrefSigPosition(
                            preferredSignature.Position,
                            preferredSignature.SignOnPages);
                        break;
                    case CreateNewFieldUse.Fixed:
                        FixedSignature fixedSignature = GetDefaultFixedSignature(
                            createNewField.Default,
                            createNewField.FixedSignatures);
                        returnObject.signatureAppearance = ToSignatureAppearance(
                            fixedSignature.SignatureAppearanceName,
                            pdfSignatureSettings.SignatureAppearances.Appearances);
                        // The fixed size may be null; the three-argument overload replaces it with
                        // the default size.
                        returnObject.signaturePosition = ToFixedSigPosition(
                            fixedSignature.Name,
                            fixedSignature.SignOnPages,
                            fixedSignature.FixedSize);
                        break;
                }
            }
            return returnObject;
        }

        /// <summary>
        /// The to pref sig position.
        /// </summary>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <param name="signOnPages">
        /// The sign on pages.
        /// </param>
        /// <returns>
        /// The <see cref="SignaturePosition"/>.
        /// </returns>
        public static SignaturePosition ToPrefSigPosition(Position position, SignOnPages signOnPages)
        {
            // The position mode is always Preffered, and the rectangle comes straight from the XML
            // values cast to float.
            var pos = new SignaturePosition();
            pos.Position = SignaturePosition.DefaultSignaturePosition.Preffered;

            var rect = new RectangleF((float)position.X,
                (float)position.Y, (float)position.Width,
                (float) position.Height);
            pos.Rect = rect;

            // The All, First and Last page types map one to one. The any type becomes a specified
            // page list. A page type outside these four leaves Page at its default.
            switch (signOnPages.PageType)
            {
                case PageType.All:
                    pos.Page = SignaturePosition.PageType.All;
                    break;
                case PageType.First:
                    pos.Page = SignaturePosition.PageType.First;
                    break;
                case PageType.Last:
                    pos.Page = SignaturePosition.PageType.Last;
                    break;
                case PageType.any:
                    pos.Page = SignaturePosition.PageType.Specify;
                    // Empty entries are skipped, so "1,3,,5" gives pages 1, 3 and 5. int.Parse
                    // allows surrounding spaces, so "1, 3" also works, but any non-numeric entry
                    // throws a FormatException.
                    string[] _pageNos = signOnPages.PageNos.Split(',');
                    List<int> _pageList = new List<int>();
                    foreach (string _pageNoStr in _pageNos)
                    {
                        if (!string.IsNullOrEmpty(_pageNoStr))
                        {
                            _pageList.Add(int.Parse(_pageNoStr));
                        }
                    }
                    pos.Pages=_pageList.ToArray();
                    break;
            }

            return pos;
        }

        /// <summary>
        /// The to sig position.
        /// </summary>
        /// <param name="fixedSignatureName">
        /// The fixed signature name.
        /// </param>
        /// <param name="signOnPages">
        /// The sign on pages.
        /// </param>
        /// <returns>
        /// The <see cref="SignaturePosition"/>.
        /// </returns>
        public static SignaturePosition ToFixedSigPosition(FixedSignatureName fixedSignatureName, SignOnPages signOnPages)
        {
            // Builds the default size of 200 by 100 and delegates. It gives the same result as
            // passing a null size to the other overload.
            var size = new FixedSize();
            size.Width = 200;
            size.Height = 100;
            return ToFixedSigPosition(fixedSignatureName, signOnPages,size);
        }

        /// <summary>
        /// The to sig position.
        /// </summary>
        /// <param name="fixedSignatureName">
        /// The fixed signature name.
        /// </param>
        /// <param name="signOnPages">
        /// The sign on pages.
        /// </param>
        /// <param name="size">
        /// The size.
        /// </param>
        /// <returns>
        /// The <see cref="SignaturePosition"/>.
        /// </returns>
        public static SignaturePosition ToFixedSigPosition(FixedSignatureName fixedSignatureName, SignOnPages signOnPages, FixedSize size)
        {
            var pos = new SignaturePosition();

            // A missing fixed size falls back to the same 200 by 100 default used by the
            // two-argument overload.
            if (size == null)
            {
                size = new FixedSize();
                size.Width = 200;
                size.Height = 100;
            }
            
            // The rectangle is anchored at the origin. For fixed signatures only the width and
            // height come from the settings; the placement comes from the named position below.
            var rect = new RectangleF(0, 0, size.Width, size.Height);
            pos.Rect = rect;

            // A name outside the five mapped positions leaves Position at its default.
            switch (fixedSignatureName)
            {
                case FixedSignatureName.TopLeft:
                    pos.Position = SignaturePosition.DefaultSignaturePosition.TopLeft;
                    break;
                case FixedSignatureName.TopRight:
                    pos.Position = SignaturePosition.DefaultSignaturePosition.TopRight;
                    break;
                case FixedSignatureName.Center:
                    pos.Position = SignaturePosition.DefaultSignaturePosition.Center;
                    break;
                case FixedSignatureName.BottomRight:
                    pos.Position = SignaturePosition.DefaultSignaturePosition.BottomRight;
                    break;
                case FixedSignatureName.BottomLeft:
                    pos.Position = SignaturePosition.DefaultSignaturePosition.BottomLeft;
                    break;
            }

            
            // The page mapping and parsing are the same as in ToPrefSigPosition: "2,4" gives pages
            // 2 and 4, empty entries are dropped, and non-numeric text throws.
            switch (signOnPages.PageType)
            {
                case PageType.All:
                    pos.Page = SignaturePosition.PageType.All;
                    break;
                case PageType.First:
                    pos.Page = SignaturePosition.PageType.First;
                    break;
                case PageType.Last:
                    pos.Page = SignaturePosition.PageType.Last;
                    break;
                case PageType.any:
                    pos.Page = SignaturePosition.PageType.Specify;
                    string[] _pageNos = signOnPages.PageNos.Split(',');
                    List<int> _pageList = new List<int>();
                    foreach (string _pageNoStr in _pageNos)
                    {
                        if (!string.IsNullOrEmpty(_pageNoStr))
                        {
                            _pageList.Add(int.Parse(_pageNoStr));
                        }
                    }
                    pos.Pages = _pageList.ToArray();
                    break;
            }

            return pos;
        }

        /// <summary>
        /// The to signature appearance.
        /// </summary>
        /// <param name="appearanceName">
        /// The appearance name.
        /// </param>
        /// <param name="signatureAppearances">
        /// The signature appearances.
        /// </param>
        /// <returns>
        /// The <see cref="PDFSnSLib.SignatureAppearance"/>.
        /// </returns>
        private static PDFSnSLib.SignatureAppearance ToSignatureAppearance(
            string appearanceName, 
            List<PDFSnS.XML.SignatureAppearance> signatureAppearances)
        {
            // Returns the appearance built from the first entry whose name matches exactly, or
            // null if none matches; break stops at the first match, so later duplicates are
            // ignored.
            PDFSnSLib.SignatureAppearance signatureAppearance = null;
            foreach (PDFSnS.XML.SignatureAppearance appearance in signatureAppearances)
            {
                if (appearanceName == appearance.Name)
                {
                    List<PDFSnSLib.SignatureAppearanceObject> finalDisplayObjects = new List<PDFSnSLib.SignatureAppearanceObject>();

                    PDFSnSLib.SignatureAppearanceObject signatureAppearanceObject = null;
                    foreach (Field field in appearance.Fields)
                    {
                        // Text fields named SIGN_DATE become date objects, other text fields
                        // become text objects, and image fields become image objects. Another
                        // field type produces nothing. The Prepare methods return null for hidden
                        // fields and fields with no position, and those fields are dropped.
                        switch (field.Type)
                        {
                            case FieldType.TEXT:
                                switch (field.Name)
                                {
                                    case "SIGN_DATE":
                                        signatureAppearanceObject = PrepareDateObject(field);
                                        break;
                                    default:
                                        signatureAppearanceObject = PrepareTextObject(field);
                                        break;

                                }
                                break;
                            case FieldType.IMAGE:
                                signatureAppearanceObject = PrepareImageObject(field);
                                break;
                        }

                        if (signatureAppearanceObject != null)
                        {
                            finalDisplayObjects.Add(signatureAppearanceObject);
                            // Clearing the variable is needed because a field of an unhandled type
                            // assigns nothing. Without the reset, the previous object would be
                            // added a second time.
                            signatureAppearanceObject = null;
                        }
                    }
                    // The objects end up in the reverse of their XML order: fields A, B and C give
                    // C, B, A.
                    finalDisplayObjects.Reverse();
                    // The appearance box sits at the origin with the configured width and height.
                    signatureAppearance = new PDFSnSLib.SignatureAppearance(new RectangleF(0, 0, appearance.Size.Width, appearance.Size.Hieght), finalDisplayObjects);
                    if (appearance.Border != null && appearance.Border.Enabled)
                    {
                        // The border colour is set only when the border exists and is enabled.
                        // FromArgb with three components gives a fully opaque colour.
                        signatureAppearance.BorderColor = Color.FromArgb(appearance.Border.Colour.R, appearance.Border.Colour.G, appearance.Border.Colour.B);
                    }
                    break;
                }
            }

            return signatureAppearance;
        }

        /// <summary>
        /// The prepare date object.
        /// </summary>
        /// <param name="field">
        /// The field.
        /// </param>
        /// <returns>
        /// The <see cref="SigningDateTextObject"/>.
        /// </returns>
        private static SigningDateTextObject PrepareDateObject(Field field)
        {
            // Hidden fields and fields with no position produce no object, so they are left out of
            // the appearance.
            if (field.Position == null || field.Visible == false)
            {
                return null;
            }

            var format = default(SigningDateTextObject.DateFormat);
            // An unrecognised format text leaves the format at the enum's zero value, through
            // default(...).
            switch (field.Value)
            {
                case "DATE_TIME_ZONE_EU":
                    format = SigningDateTextObject.DateFormat.DateTimeZoneEU;
                    break;
                case "DATE_TIME_ZONE_US":
                    format = SigningDateTextObject.DateFormat.DateTimeZoneUS;
                    break;
                case "FULL_DAY_DATE_TIME_ZONE":
                    format = SigningDateTextObject.DateFormat.FullDayDateTimeZone;
                    break;
                case "DATE_TIME_EU":
                    format = SigningDateTextObject.DateFormat.DateTimeEU;
                    break;
                case "DATE_TIME_US":
                    format = SigningDateTextObject.DateFormat.DateTimeUS;
                    break;
                case "DATE_EU":
                    format = SigningDateTextObject.DateFormat.DateEU;
                    break;
                case "DATE_US":
                    format = SigningDateTextObject.DateFormat.DateUS;
                    break;
                case "REGIONAL_SETTINGS_LONG":
                    format = SigningDateTextObject.DateFormat.RegionalSettingsLong;
                    break;
                case "REGIONAL_SETTINGS_SHORT":
                    format = SigningDateTextObject.DateFormat.RegionalSettingsShort;
                    break;
                case "DATE_TIME_YYYY_MM_DD":
                    format = SigningDateTextObject.DateFormat.DateTimeYYYYMMDD;
                    break;
            }


            // Casting the position values to int drops the fraction toward zero, so an X of 10.7
            // becomes 10.
            var _sigDateTxtObj = new SigningDateTextObject(
                    new Rectangle(
                        new Point((int)field.Position.X, (int)field.Position.Y), // point
                        new Size((int)field.Position.Width, (int)field.Position.Height)), // size
                    format
                    );

            // The border colour is always black for date objects, whatever the font colour.
            _sigDateTxtObj.BoderColor = Color.Black;
            _sigDateTxtObj.Border = field.Border;
            
            // Font, its colour and BorderPosition must all be present. Unlike the position, they
            // are not checked for null here.
            _sigDateTxtObj.Color = Color.FromArgb(field.Font.Colour.R, field.Font.Colour.G, field.Font.Colour.B);
            _sigDateTxtObj.Font = new Font(field.Font.Name, field.Font.Size);
            _sigDateTxtObj.BorderRect = new Rectangle((int)field.BorderPosition.X, (int)field.BorderPosition.Y, (int)field.BorderPosition.Width, (int)field.BorderPosition.Height);
            _sigDateTxtObj.ShowLabels = field.LabelSpecified;
            _sigDateTxtObj.Label = field.LabelValue;
            return _sigDateTxtObj;
        }

        /// <summary>
        /// The prepare image object.
        /// </summary>
        /// <param name="field">
        /// The field.
        /// </param>
        /// <returns>
        /// The <see cref="ImageObject"/>.
        /// </returns>
        private static ImageObject PrepareImageObject(Field field)
        {
            // Hidden fields and fields with no position give null, and ToSignatureAppearance then
            // leaves them out.
            if (field.Position == null || field.Visible == false)
            {
                return null;
            }

            var displayRect = new Rectangle(
                new Point((int)field.Position.X, (int)field.Position.Y), // point
                new Size((int)field.Position.Width, (int)field.Position.Height)); // size

            Image sigImg = null;
            // There are three image sources. A named image is read from the appearances folder.
            // With no name and the tablet disabled, the field value is read as base64. With no
            // name and the tablet enabled, the image comes from a capture dialog.
            if (field.ImageName == null)
            {
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.EnableWacom)
                {
                    // In a validation call with the tablet enabled, no capture happens and sigImg
                    // stays null. Control then reaches the common code at the end, which builds an
                    // image object with no image.
                    if (!isValidationCall)
                    {
                        // In a multiple-file run, the first capture is cached in the static field
                        // and returned for later fields, so the dialog opens once per batch: with
                        // three files, only the first prompts. A single-file run clears the cache,
                        // so each run captures again.
                        if (_multiplePdfs)
                        {
                            if (wacomImageObject != null)
                            {
                                return wacomImageObject;
                            }
                        }
                        else
                        {
                            wacomImageObject = null;
                        }
                        // The form is disposed when the using block ends, whether a capture
                        // succeeds or one of the exceptions below is thrown.
                        using (var wacomForm = new WacomFrom())
                        {
                            if (wacomForm.IsDeviceConnected())
                            {
                                // The capture background is sized to the border rectangle, and the
                                // captured image is then scaled into a bitmap of that same size.
                                wacomForm.SetWacomBG(new Size((int)field.BorderPosition.Width, (int)field.BorderPosition.Height));
                                if (wacomForm.ShowDialog() == DialogResult.OK)
                                {
                                    Image img = wacomForm.GetSignatureImage();

                                    // fit the image to display rectangle
                                    sigImg = PDFUtils.ScaleBitmap(new Bitmap((int)field.BorderPosition.Width, (int)field.BorderPosition.Height), (Bitmap)img);
                                    // On this path Bounds comes from BorderPosition, whereas the
                                    // common path below takes Bounds from Position. BorderRect is
                                    // the same rectangle as Bounds.
                                    wacomImageObject = new ImageObject(displayRect, sigImg);
                                    wacomImageObject.Border = field.Border;
                                    wacomImageObject.BoderColor = Color.FromArgb(field.Font.Colour.R, field.Font.Colour.G, field.Font.Colour.B);
                                    wacomImageObject.Bounds = new Rectangle((int)field.BorderPosition.X, (int)field.BorderPosition.Y, (int)field.BorderPosition.Width, (int)field.BorderPosition.Height);
                                    wacomImageObject.BorderRect = wacomImageObject.Bounds;
                                    return wacomImageObject;
                                }

                                // This exact text is matched in ToSigningInfo so that the cancel
                                // message reaches the caller unchanged.
                                throw new Exception("Signing operation cancelled by user");
                            }

                            // This exact text is also matched in ToSigningInfo. It is thrown when
                            // no device is connected, before any dialog is shown.
                            throw new Exception("The Wacom tablet is not found – check the connection and try again");
                        }
                    }
                }
                else
                {
                    // The base64 stream stays open for the image's lifetime, as GDI+ needs.
                    sigImg = Image.FromStream(new MemoryStream(Convert.FromBase64String(field.Value)));
                }                                
            }
            else
            {
                // Image files are read from the application data folder under the Appearances
                // subfolder, into memory that stays with the image, so the file is not held.
                sigImg = Image.FromStream(new MemoryStream(File.ReadAllBytes(PDFUtils.PDFSnSAppDataPath + "Configurations\\Appearances\\" + field.ImageName)));
            }

            // Used for the file and base64 sources, and for a validation call. Bounds comes from
            // Position, BorderRect from BorderPosition, and the border colour from the font
            // colour.
            var imgObj = new ImageObject(displayRect, sigImg);
            imgObj.Border = field.Border;
            imgObj.BoderColor = Color.FromArgb(field.Font.Colour.R, field.Font.Colour.G, field.Font.Colour.B);
            imgObj.Bounds = new Rectangle((int)field.Position.X, (int)field.Position.Y, (int)field.Position.Width, (int)field.Position.Height);
            imgObj.BorderRect = new Rectangle((int)field.BorderPosition.X, (int)field.BorderPosition.Y, (int)field.BorderPosition.Width, (int)field.BorderPosition.Height);
            return imgObj;
        }

        /// <summary>
        /// Extract the string from cert for Suject OU rule for O[Organization] component
        /// </summary>
        /// <param name="wholeDN">string representation of full certificate (Suject) </param>
        /// <returns> Value of the O[organization] attribute (certificate Subject) or an empty string if not found
        /// </returns>
        static private string GetOValue(string wholeDN)
        {
            // The subject is split on '=' so that each piece ends with the next attribute's type
            // after its last comma. Tracing "CN=Signer, O=Example Org, C=GB" gives the pieces
            // "CN", "Signer, O", "Example Org, C" and "GB". The second piece ends in O, so the
            // third is the O value; trimming its last comma part " C" plus one character leaves
            // "Example Org".
            string[] dns = wholeDN.Split('=');
            bool found = false;
            foreach (string s in dns)
            {
                string[] keys = s.Split(',');
                if (found)
                {
                    // When O is the last attribute, its piece has no comma and is returned whole.
                    // For example, "CN=X, O=Org" returns "Org".
                    if (keys.Length < 2)
                    {
                        return keys[0];
                    }
                    else
                    {
                        // Only the text after the last comma is removed, so a value that has
                        // commas of its own stays whole: "Org, Inc, C" gives "Org, Inc".
                        int l = keys[keys.Length - 1].Length;
                        l = l + 1;
                        return s.Remove(s.Length - l);
                    }

                }
                if (keys.Length >= 2)
                {
                    // O is found only as the type after a comma. An O that is the first attribute
                    // of the subject gives a piece with no comma, so the method returns "" for it.
                    if (keys[1].Trim() == "O")
                    {
                        found = true;
                    }
                }
            }
            return "";
        }
        
        /// <summary>
        /// This function applies a policy or a set of policies on the Signed By Text object
        /// </summary>
        /// <param name="sigfield">The PDFSnS.XML.Field object for the Signed By text object</param>
        /// <returns>The name of the signatory according to the policies applied or null </returns>
        static private string ApplyOUNamePolicy(Field sigfield)
        {
            // Builds the signed-by text from the signer certificate's subject according to the
            // SignedBy rules. Any exception, or a missing signer, gives null, and
            // PrepareTextObject then falls back to the field's own value.
            try
            {
                // The signer comes from the preferences singleton. Only a Windows keystore with a
                // default alias gives one, so other keystores always end in null here.
                PDFSnSLib.Signer signer = ToSigner(PreferencesSingleton.Instance.Preferences.SigningSettings.Signer);
                if (signer == null)
                {
                   return null;
                }
                string nameStr = "";

                string simpleName = signer.SignerCert.GetNameInfo(X509NameType.SimpleName, false);
                string wholeDN = signer.SignerCert.Subject;

                /*
                 * Append CN (from simple name)
                 */
                if (sigfield.SignedBy.Subject_CN != null)
                {
                    // With a CN rule, a ShowId containing "true" gives "CN=name " with a trailing
                    // space, other ShowId text gives the bare name with no space, and a null
                    // ShowId gives the prefixed form. For example, the name Signer with ShowId
                    // "true" gives "CN=Signer ".
                    if (sigfield.SignedBy.Subject_CN.ShowId != null)
                    {
                        if (sigfield.SignedBy.Subject_CN.ShowId.Contains("true"))
                        {
                            nameStr +="CN="+ simpleName + " ";
                        }
                        else
                        {
                            nameStr += simpleName;
                        }
                    }
                    else
                    {
                        nameStr += "CN=" + simpleName + " ";
                    }
                }

                if (nameStr.Length > 0)
                {
                    // The CN separator is added only when the CN part produced text. It is tested
                    // with Contains: a COMMA text adds ",", a NEWLINE text adds a line break, any
                    // other text adds nothing, and a null separator adds a line break.
                    if (sigfield.SignedBy.Separator != null)
                    {
                        if (sigfield.SignedBy.Separator.Contains("COMMA"))
                        {
                            nameStr = nameStr + ",";
                        }
                        else if (sigfield.SignedBy.Separator.Contains("NEWLINE"))
                        {
                            nameStr = nameStr + "\n";
                        }
                    }
                    else
                    {
                        nameStr += "\n";
                    }
                }
                // The rules are tried in order: a DN rule takes the whole subject, else an OU rule
                // takes the selected OU attributes, else the CN and O rules are combined. With
                // none of the four rules set, only the simple name is returned, without the CN=
                // prefix.
                if (sigfield.SignedBy.Subject_DN == null)
                {
                    if (sigfield.SignedBy.Subject_OU == null)
                    {
                        if (sigfield.SignedBy.Subject_CN == null)
                        {
                            if (sigfield.SignedBy.Subject_O == null)
                            {
                                return simpleName;
                            }
                            // only O given
                            string ourulecontent = GetOValue(wholeDN);
                            // With only an O rule, nameStr is still empty here, so the result is
                            // "O=value" or just the value. A subject with no O gives an empty
                            // string, not null, and the caller uses that empty text as the name.
                            if (ourulecontent.Length > 0)
                            {
                                if (sigfield.SignedBy.Subject_O.ShowId != null)
                                {
                                    if (sigfield.SignedBy.Subject_O.ShowId.Contains("true"))
                                    {
                                        nameStr += "O=" + ourulecontent;
                                    }
                                    else
                                    {
                                        nameStr += ourulecontent;
                                    }
                                }
                                else
                                {
                                    nameStr += "O=" + ourulecontent;
                                }
                            }
                            return nameStr;
                        }
                        // CN and O  given?
                        if (sigfield.SignedBy.Subject_O == null)
                        {
                            // A CN rule alone returns the CN text with its separator, for example
                            // "CN=Signer " followed by a line break.
                            return nameStr;
                        }
                        string ourule1content = GetOValue(wholeDN);
                        // A CN rule with an O rule gives, for example, "CN=Signer ", a line break,
                        // and then "O=Example Org". If the O value is empty, only the CN part and
                        // its separator remain.
                        if (ourule1content.Length > 0)
                        {
                            if (sigfield.SignedBy.Subject_O.ShowId != null)
                            {
                                if (sigfield.SignedBy.Subject_O.ShowId.Contains("true"))
                                {
                                    nameStr += "O=" + ourule1content;
                                }
                                else
                                {
                                    nameStr += ourule1content;
                                }
                            }
                            else
                            {
                                nameStr += "O=" + ourule1content;
                            }
                        }
                        // This path returns before the trailing O step at the end of the method,
                        // so the O value is not added twice.
                        return nameStr; // combination of CN and O

                    }
                    else  // OU is not NULL
                    {
                        // The subject is split on commas, and each part on '=', so a value that
                        // has a comma of its own is split into separate parts. Parts with no '='
                        // are ignored on this path.
                        foreach (string s in wholeDN.Split(','))
                        {
                            string[] keys = s.Split('=');
                            if (keys.Length >= 2)
                            {
                                // Policy specifies that we need to apply the content only  
                                // when s[0] contains one of the keys
                                int numSelectedKeys = 0;
                                if (sigfield.SignedBy.Subject_OU.OUKeys != null)
                                {
                                    numSelectedKeys = sigfield.SignedBy.Subject_OU.OUKeys.Length;
                                }
                                else
                                {
                                    numSelectedKeys = 0;
                                }
                                bool contentBasedOnkey = false;
                                
                                // When OU keys are given, a part is kept only if its value
                                // contains one of the keys as a case-sensitive substring: the key
                                // Sales keeps "OU=Sales EU". An empty or missing key list keeps
                                // every part.
                                if (numSelectedKeys > 0)
                                {
                                    for (int i = 0; i < numSelectedKeys; i++)
                                    {
                                        if (keys[1].Contains(sigfield.SignedBy.Subject_OU.OUKeys[i]))
                                        {
                                            contentBasedOnkey = true;
                                            break;
                                        }
                                    }
                                    // We will apply the content on the condition that match to a key is found
                                    if (contentBasedOnkey == false)
                                    {
                                        continue; // means go on to process the next s in the outer for loop
                                    }
                                }                                                                
                                // Only parts whose type contains "OU" are appended. A ShowId
                                // containing "true", or a null ShowId, keeps the whole
                                // "type=value" part; other ShowId text keeps only the value.
                                if (keys[0].Contains("OU"))
                                {
                                    if (sigfield.SignedBy.Subject_OU.ShowId != null)
                                    {
                                        if (sigfield.SignedBy.Subject_OU.ShowId.Contains("true"))
                                        {
                                            nameStr += s;
                                        }
                                        else
                                        {
                                            nameStr += keys[1];
                                        }
                                    }
                                    else
                                    {
                                        nameStr += s;
                                    }
                                    // Here the separator is compared exactly: "NEWLINE" and any
                                    // unrecognised text add a line break, "COMMA" adds a comma,
                                    // and a null separator also adds a line break. A separator
                                    // follows every appended part, including the last.
                                    if (sigfield.SignedBy.Subject_OU.Separator != null)
                                    {
                                        if (sigfield.SignedBy.Subject_OU.Separator == "NEWLINE")
                                        {
                                            nameStr += "\n";
                                        }
                                        else if (sigfield.SignedBy.Subject_OU.Separator == "COMMA")
                                        {
                                            nameStr += ",";
                                        }
                                        else
                                        {
                                            nameStr += "\n";
                                        }
                                    }
                                    else
                                    {
                                        nameStr += "\n";
                                    }
                                }
                            }
                        }
                    }

                }
                else //Subject_DN not null
                {
                    // Every comma-separated part of the subject is appended. A ShowId containing
                    // "true", or a null ShowId, keeps the whole part; otherwise the value is kept,
                    // or the whole part when it has no '='. For example, "CN=Signer, O=Org" with
                    // ShowId false and a COMMA separator gives "Signer,Org,".
                    foreach (string s in wholeDN.Split(','))
                    {
                        string[] keys = s.Split('=');
                        if (sigfield.SignedBy.Subject_DN.ShowId != null)
                        {
                            if (sigfield.SignedBy.Subject_DN.ShowId.Contains("true"))
                            {
                                nameStr += s;
                            }
                            else
                            {
                                if (keys.Length >= 2)
                                {
                                    nameStr += keys[1];
                                }
                                else
                                {
                                    nameStr += keys[0];
                                }
                            }
                        }
                        else
                        {
                            nameStr += s;
                        }
                        // DN separators are matched exactly. NEWLINE adds a line break and COMMA
                        // adds a comma, but any other non-null text adds nothing. Only a null
                        // separator adds a line break.
                        if (sigfield.SignedBy.Subject_DN.Separator != null)
                        {
                            if (sigfield.SignedBy.Subject_DN.Separator == "NEWLINE")
                            {
                                nameStr += "\n";
                            }
                            else if (sigfield.SignedBy.Subject_DN.Separator == "COMMA")
                            {
                                nameStr += ",";
                            }
                        }
                        else
                        {
                            nameStr += "\n";
                        }
                    }
                }
                // The DN and OU paths, and a CN rule combined with one of them, reach this step,
                // which appends the O value after whatever separator came last.
                if (sigfield.SignedBy.Subject_O != null)
                {
                    string ourulecontent = GetOValue(wholeDN);
                    if (ourulecontent.Length > 0)
                    {
                        if (sigfield.SignedBy.Subject_O.ShowId != null)
                        {
                            if (sigfield.SignedBy.Subject_O.ShowId.Contains("true"))
                            {
                                nameStr += "O=" + ourulecontent;
                            }
                            else
                            {
                                nameStr += ourulecontent;
                            }
                        }
                        else
                        {
                            nameStr += "O=" + ourulecontent;
                        }
                    }

                }
                return nameStr;
            }
            catch
            {
                // do nothing. In worst case we will just sign with the CN of the signing certificate
            }
            // Reached only when an exception was swallowed above. The null result makes
            // PrepareTextObject use the field's own value.
            return null;
        }

        /// <summary>
        /// The prepare text object.
        /// </summary>
        /// <param name="field">
        /// The field.
        /// </param>
        /// <returns>
        /// The <see cref="TextObject"/>.
        /// </returns>
        private static TextObject PrepareTextObject(Field field)
        {
            // Hidden fields and fields with no position give null, so no text object is created
            // for them.
            if (field.Position == null || field.Visible == false)
            {
                return null;
            }
            var displayRect = new Rectangle(
                new Point((int)field.Position.X, (int)field.Position.Y), // point
                new Size((int)field.Position.Width, (int)field.Position.Height)); // size

            TextObject sigTxtObject = null;
            switch (field.Name)
            {
                // A SIGNEDBY field uses the text built by the SignedBy rules when rules exist and
                // the result is not null, and marks the object as rule-driven. Otherwise it falls
                // back to the field's value with the flag off.
                case "SIGNEDBY":
                    if (field.SignedBy != null)
                    {

                        string nameFromPolicy = ApplyOUNamePolicy(field);
                        if (nameFromPolicy != null)
                        {
                            sigTxtObject = new SignedByTextObject(displayRect, nameFromPolicy, field.SignbyType);
                            sigTxtObject.SignedByOURuleActive = true;
                        }
                    }

                    if (sigTxtObject == null)
                    {
                        sigTxtObject = new SignedByTextObject(displayRect, field.Value, field.SignbyType);
                        sigTxtObject.SignedByOURuleActive = false;
                    }

                    break;
                // The contact, reason and location objects are made as these exact classes,
                // because ToSignatureField finds them by class name to copy their text.
                case "CONTACTINFO":
                    sigTxtObject = new ContactInfoTextObject(displayRect, field.Value);
                    break;
                case "SIGN_REASON":
                    sigTxtObject = new SigningReasonTextObject(displayRect, field.Value);
                    break;
                case "SIGN_LOCATION":
                    sigTxtObject = new SigningLocationTextObject(displayRect, field.Value);
                    break;
                default:
                    sigTxtObject = new SignedByTextObject(displayRect,field.Value,field.SignbyType);
                    // Set false, let Signing logic smartly switch to Preference or Default Alias
                    // Default alias has subject name
                    // Preference string has name (and personal name if enabled)
                    sigTxtObject.SignedByOURuleActive = false;
                    break;

            }

            // The same styling is applied to every text object. Font, its colour and
            // BorderPosition must be present, and the border colour is fixed to black.
            sigTxtObject.BoderColor = Color.Black;
            sigTxtObject.Border = field.Border;
            sigTxtObject.Color = Color.FromArgb(field.Font.Colour.R, field.Font.Colour.G, field.Font.Colour.B);
            sigTxtObject.Font = new Font(field.Font.Name, field.Font.Size);
            sigTxtObject.Bounds = new Rectangle((int)field.Position.X, (int)field.Position.Y, (int)field.Position.Width, (int)field.Position.Height);
            sigTxtObject.BorderRect = new Rectangle((int)field.BorderPosition.X, (int)field.BorderPosition.Y, (int)field.BorderPosition.Width, (int)field.BorderPosition.Height);
            sigTxtObject.ShowLabels = field.LabelSpecified;
            sigTxtObject.Label = field.LabelValue; 
            return sigTxtObject;
        }

        /// <summary>
        /// The get default preferred signature.
        /// </summary>
        /// <param name="defaultSignutureName">
        /// The default signuture name.
        /// </param>
        /// <param name="prefferedSignatures">
        /// The preffered signatures.
        /// </param>
        /// <returns>
        /// The <see cref="PreferredSignature"/>.
        /// </returns>
        private static PreferredSignature GetDefaultPreferredSignature(string defaultSignatureName, PreferredSignature[] prefferedSignatures)
        {
            // Returns the first entry whose name matches exactly, or null if none does. The array
            // must be non-null.
            PreferredSignature preferredSignature = null;
            foreach (PreferredSignature sig in prefferedSignatures)
            {
                if (sig.Name == defaultSignatureName)
                {
                    preferredSignature = sig;
                    break;
                }
            }

            return preferredSignature;
        }

        /// <summary>
        /// The get default fixed signature.
        /// </summary>
        /// <param name="defaultSignatureName">
        /// The default signature name.
        /// </param>
        /// <param name="fixedSignatures">
        /// The fixed signatures.
        /// </param>
        /// <returns>
        /// The <see cref="FixedSignature"/>.
        /// </returns>
        private static FixedSignature GetDefaultFixedSignature(string defaultSignatureName, FixedSignature[] fixedSignatures)
        {
            FixedSignature fixedSignature = null;
            foreach (FixedSignature fixsig in fixedSignatures)
            {
                // The enum name is compared by its text, so a default of "TopLeft" matches
                // FixedSignatureName.TopLeft, but "topleft" matches nothing and gives null.
                if (fixsig.Name.ToString() == defaultSignatureName)
                {
                    fixedSignature = fixsig;
                    break;
                }
            }

            return fixedSignature;
        }

        /// <summary>
        /// The to signer.
        /// </summary>
        /// <param name="xmlSigner">
        /// The xml signer.
        /// </param>
        /// <returns>
        /// The <see cref="PDFSnSLib.Signer"/>.
        /// </returns>
        public static PDFSnSLib.Signer ToSigner(PDFSnS.XML.Signer xmlSigner)
        {
            PDFSnSLib.Signer _signer = null;

            if (xmlSigner != null)
            {
                // Keystore must be present. Only the Windows type with a default alias creates a
                // signer; the PFX and SmartCard types, and a Windows keystore with no alias, all
                // give null.
                switch (xmlSigner.Keystore.Type)
                {
                    case KeystoreType.Windows:
                        if (xmlSigner.DefaultSignerAlias != null)
                        {
                            _signer = new WindowsSigner(xmlSigner.DefaultSignerAlias.Value);
                        }
                        break;
                    case KeystoreType.PFX:
                        break;
                    case KeystoreType.SmartCard:
                        break;
                }
            }

            return _signer;
        }

        /// <summary>
        /// The to sealing info.
        /// </summary>
        /// <param name="sealingSettings">
        /// The sealing settings.
        /// </param>
        /// <returns>
        /// The <see cref="SealingInfo"/>.
        /// </returns>
        private static SealingInfo ToSealingInfo(SealingSettings sealingSettings)
        {
            // Missing settings give null. A mechanism other than the two handled gives a
            // SealingInfo with no sealer.
            SealingInfo policySealingInfo = null;

            try
            {
                if (sealingSettings != null)
                {
                    policySealingInfo = new SealingInfo();

                    switch (sealingSettings.Mechanism)
                    {
                        case SealingSettingsMechanism.PasswordBased:
                            policySealingInfo.Sealer = ToPasswordBased(sealingSettings.PasswordBased);
                            break;
                        case SealingSettingsMechanism.Certificate:
                            policySealingInfo.Sealer = ToCertificateBased(sealingSettings.CertificateBased);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped in a plain Exception, not a specific settings exception,
                // with the cause kept as the inner exception.
                throw new Exception("Unable to populate SealingSettingsInfo data", ex);
            }

            return policySealingInfo;
        }

        /// <summary>
        /// The to certificate based.
        /// </summary>
        /// <param name="certBased">
        /// The cert based.
        /// </param>
        /// <returns>
        /// The <see cref="CertificateBasedSealer"/>.
        /// </returns>
        private static CertificateBasedSealer ToCertificateBased(CertificateBased certBased)
        {
            CertificateBasedSealer certificateBased = null;

            if (certBased != null)
            {
                EncryptionAlgorithm _algorithm;
                // Both "AES_128" and "AES 128" map to AES-128. Any unlisted text, including a null
                // algorithm, also falls back to AES-128 instead of failing.
                switch (certBased.Algorithm)
                {
                    case "128-RC4":
                        _algorithm = EncryptionAlgorithm.Rc4_128;
                        break;
                    case "AES_128":
                        _algorithm = EncryptionAlgorithm.Aes128;
                        break;
                    case "AES 128":
                        _algorithm = EncryptionAlgorithm.Aes128;
                        break;
                    case "AES 192":
                        _algorithm = EncryptionAlgorithm.Aes192;
                        break;
                    case "AES 256":
                        _algorithm = EncryptionAlgorithm.Aes256;
                        break;
                    case "Triple DES":
                        _algorithm = EncryptionAlgorithm.Triple_Des;
                        break;
                    default:
                        _algorithm = EncryptionAlgorithm.Aes128;
                        break;
                }

                // The recipients come from the lists named in RecipientLists. Each is turned into
                // a library recipient with its own permissions.
                certificateBased = new CertificateBasedSealer(
                    _algorithm,
                    ToRecipients(GetSelectedRecipients(certBased.RecipientLists, certBased.RecipientList)));
            }

            return certificateBased;
        }

        /// <summary>
        /// The get selected recipients.
        /// </summary>
        /// <param name="RecipientLists">
        /// The recipient lists.
        /// </param>
        /// <param name="recipientList">
        /// The recipient list.
        /// </param>
        /// <returns>
        /// The <see cref="List{Recipient}"/>.
        /// </returns>
        private static List<PDFSnS.XML.Recipient> GetSelectedRecipients(string RecipientLists, RecipientList recipientList)
        {
            // RecipientLists is a comma-separated list of names and must be non-null. Names are
            // not trimmed, so "A, B" looks for a list named " B". For each name, only the first
            // list with that exact name is used.
            var recipients = new List<PDFSnS.XML.Recipient>();
            string[] recParts = RecipientLists.Split(',');
            foreach (string recp in recParts)
            {
                foreach (PDFSnS.XML.List list in recipientList.List)
                {
                    if (list.Name == recp)
                    {
                        // Recipients are not de-duplicated: a name given twice, or a recipient
                        // that belongs to two selected lists, is added twice.
                        foreach (PDFSnS.XML.Recipient recipient in list.Recipient)
                        {
                            recipients.Add(recipient);
                        }

                        break;
                    }
                }
            }

            return recipients;
        }

        /// <summary>
        /// The to recipients.
        /// </summary>
        /// <param name="xmlRecipients">
        /// The xml recipients.
        /// </param>
        /// <returns>
        /// The <see cref="PDFSnSLib.Recipient"/> array.
        /// </returns>
        private static PDFSnSLib.Recipient[] ToRecipients(List<PDFSnS.XML.Recipient> xmlRecipients)
        {
            var policyRecipients = new List<PDFSnSLib.Recipient>();
            foreach (PDFSnS.XML.Recipient xRec in xmlRecipients)
            {
                // Each recipient value is decoded from base64 into certificate bytes. Invalid
                // base64 or certificate data throws, and ToSealingInfo wraps the error.
                policyRecipients.Add(
                    new PDFSnSLib.Recipient(
                        new X509Certificate2(Convert.FromBase64String(xRec.RecipientValue)),
                        ToPermissions(xRec.Permission)));
            }

            return policyRecipients.ToArray();
        }

        /// <summary>
        /// The to password based.
        /// </summary>
        /// <param name="passBased">
        /// The pass based.
        /// </param>
        /// <returns>
        /// The <see cref="PasswordBasedSealer"/>.
        /// </returns>
        private static PasswordBasedSealer ToPasswordBased(PasswordBased passBased)
        {
            PasswordBasedSealer passwordBasedSealer = null;

            if (passBased != null)
            {
                // Only "128-RC4" selects RC4. Every other value, including the AES 192 and AES 256
                // texts that certificate sealing accepts, gives AES-128 here.
                passwordBasedSealer = new PasswordBasedSealer();

                // encryption algo
                passwordBasedSealer.EncryptionAlgorithm = passBased.Algorithm == "128-RC4"
                                                              ? EncryptionAlgorithm.Rc4_128
                                                              : EncryptionAlgorithm.Aes128;

                // optional open password
                if (passBased.OpenPassword != null && passBased.OpenPassword.Enabled)
                {
                    // The open password is set only when its element exists and is enabled.
                    passwordBasedSealer.OpenPassword = passBased.OpenPassword.Value;
                }

                // permissions
                if (passBased.Permissions.Enabled)
                {
                    // The Permissions element must be present. When it is disabled, neither the
                    // permissions password nor the permission flags are set.
                    passwordBasedSealer.PermissionsPassword = passBased.Permissions.PermissionPassword;
                    passwordBasedSealer.Permissions = ToPermissions(passBased.Permissions.Permission);
                }
            }

            return passwordBasedSealer;
        }

        /// <summary>
        /// The to permissions.
        /// </summary>
        /// <param name="xmlPermission">
        /// The xml permission.
        /// </param>
        /// <returns>
        /// The <see cref="Permissions"/>.
        /// </returns>
        private static Permissions ToPermissions(Permission xmlPermission)
        {
            // A missing element gives null. Otherwise the six flags are copied one to one.
            Permissions permissions = null;

            if (xmlPermission != null)
            {
                permissions = new Permissions();

                // allows only
                permissions.AllowCommenting = xmlPermission.AllowCommenting;
                permissions.AllowContentModification = xmlPermission.AllowModify;
                permissions.AllowCopyAndExtraction = xmlPermission.AllowCopying;
                permissions.AllowDocumentAssembly = xmlPermission.AllowAssembly;
                permissions.AllowFormFilling = xmlPermission.AllowFormFilling;
                permissions.EnableTextAccess = xmlPermission.EnableText;

                if (xmlPermission.AllowPrinting != null)
                {
                    // Printing options are set only when the AllowPrinting element exists.
                    // HighResolution true gives High, and false gives Low.
                    permissions.AllowPrinting = xmlPermission.AllowPrinting.Enabled;
                    permissions.PrintingResolution = xmlPermission.AllowPrinting.HighResolution
                                                         ? Resolution.High
                                                         : Resolution.Low;
                }
            }

            return permissions;
        }

        /// <summary>
        /// The to connection info.
        /// </summary>
        /// <param name="connectionSettings">
        /// The connection settings.
        /// </param>
        /// <returns>
        /// The <see cref="ConnectionInfo"/>.
        /// </returns>
        public static ConnectionInfo ToConnectionInfo(ConnectionSettings connectionSettings)
        {
            // Missing settings give null. Any failure inside is wrapped in a
            // ConnectionSettingsException with the cause as the inner exception.
            ConnectionInfo policyConnectionInfo = null;
            try
            {
                if (connectionSettings != null)
                {
                    policyConnectionInfo = new ConnectionInfo();

                    // proxy settings
                    if (connectionSettings.UseProxy && connectionSettings.Proxy != null)
                    {
                        ProxyType type = connectionSettings.Proxy.Type;
                        // The proxy type is matched by its name. "IE" uses the system proxy
                        // settings, and "CUSTOM" builds an explicit proxy. Any other type leaves
                        // the proxy options at their defaults.
                        switch (type.ToString())
                        {
                            case "IE":
                                policyConnectionInfo.UseIEProxySettings = true;
                                break;
                            case "CUSTOM":
                                policyConnectionInfo.UseIEProxySettings = false;
                                policyConnectionInfo.Proxy = new ProxyInfo();
                                // CustomSettings must be present. With a null address, an empty
                                // ProxyInfo is attached and port and credentials are not set.
                                if (connectionSettings.Proxy.CustomSettings.Address != null)
                                {
                                    policyConnectionInfo.Proxy.Address = connectionSettings.Proxy.CustomSettings.Address;
                                    // The port is narrowed to a short, so only values up to 32767
                                    // fit this field.
                                    policyConnectionInfo.Proxy.Port = (short)connectionSettings.Proxy.CustomSettings.Port;
                                    if (connectionSettings.Proxy.CustomSettings.Authentication != null)
                                    {
                                        if (connectionSettings.Proxy.CustomSettings.Authentication.Enabled)
                                        {
                                            policyConnectionInfo.Proxy.Authenticate = true;
                                            policyConnectionInfo.Proxy.Username = connectionSettings.Proxy.CustomSettings.Authentication.UserId;
                                            policyConnectionInfo.Proxy.Password = connectionSettings.Proxy.CustomSettings.Authentication.Password;
                                        }
                                        else
                                        {
                                            policyConnectionInfo.Proxy.Authenticate = false;
                                        }
                                    }
                                }

                                break;
                        }
                    }

                    // The timeout is copied whether or not a proxy is used.
                    policyConnectionInfo.Timeout = connectionSettings.Timeout;
                }
            }
            catch (Exception ex)
            {
                throw new ConnectionSettingsException("Unable to populate ConnectionSettingsInfo data", ex);
            }

            return policyConnectionInfo;
        }

        /// <summary>
        /// The to cert.
        /// </summary>
        /// <param name="signerAlias">
        /// The signer alias.
        /// </param>
        /// <returns>
        /// The <see cref="X509Certificate2"/>.
        /// </returns>
        public static X509Certificate2 ToCert(DefaultSignerAlias signerAlias)
        {
            // Searches by thumbprint unless the alias type is CERTALIAS, which searches by subject
            // name; FindBySubjectName matches any subject that contains the given text.
            X509FindType findType = X509FindType.FindByThumbprint;
            switch (signerAlias.Type)
            {
                case DefaultSignerAliasType.CERTALIAS:
                    findType = X509FindType.FindBySubjectName;
                    break;
                case DefaultSignerAliasType.THUMBPRINT:
                    findType = X509FindType.FindByThumbprint;
                    break;
            }

            // With only a store name given, the current user's personal store is searched.
            var store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection certificates = store.Certificates.Find(
                findType,
                signerAlias.Value,
                false);

            X509Certificate2 _x509Cert = null;

            // The first match is returned, or null when nothing matches. validOnly is false, so
            // expired or untrusted certificates can also be returned.
            if (certificates.Count > 0)
            {
                _x509Cert = certificates[0];
            }

            return _x509Cert;
        }

        /// <summary>
        /// The to watermark info.
        /// </summary>
        /// <param name="setting">
        /// The setting.
        /// </param>
        /// <returns>
        /// The <see cref="WatermarkInfo"/>.
        /// </returns>
        public static WatermarkInfo ToWatermarkInfo(WatermarkSetting setting)
        {
            // A missing setting gives null. Appearance, PageRange, both bounds and Content must
            // all be present, because they are read without checks.
            if (setting == null)
            {
                return null;
            }

            var wInfo = new WatermarkInfo();
            // The stored opacity is multiplied by 25, so a setting of 2 gives 50.
            wInfo.Opacity = setting.Appearance.Opacity * 25;
            wInfo.FromPage = setting.PageRange.FromPage;
            wInfo.ToPage = setting.PageRange.ToPage;
            // A location of 0 places the watermark under the content; any other value places it
            // over.
            wInfo.Under = setting.Appearance.Location == 0;
            wInfo.WatermarkBounds = new RectangleF(
                (float)setting.WatermarkBounds.X,
                (float)setting.WatermarkBounds.Y,
                (float)setting.WatermarkBounds.Width,
                (float)setting.WatermarkBounds.Height);
            wInfo.ContainerBounds = new RectangleF(
                (float)setting.WatermarkContainerBounds.X,
                (float)setting.WatermarkContainerBounds.Y,
                (float)setting.WatermarkContainerBounds.Width,
                (float)setting.WatermarkContainerBounds.Height);

            // A text watermark gets font, text and colour. An image watermark gets only a path
            // under the Watermark folder, built by plain concatenation.
            wInfo.IsImage = !setting.Content.UseText;
            if (setting.Content.UseText)
            {
                wInfo.Font = new Font(setting.Content.Font.Name, setting.Content.Font.Size, setting.Content.Font.Style);
                wInfo.Text = setting.Content.Text;
                wInfo.TextColor = Color.FromArgb(
                    setting.Content.Font.Colour.R,
                    setting.Content.Font.Colour.G,
                    setting.Content.Font.Colour.B);
            }
            else
            {
                wInfo.ImagePath = PDFUtils.PDFSnSAppDataPath + "Configurations\\Watermark\\" + setting.Content.ImageName;
            }
            

            return wInfo;
        }

        /// <summary>
        /// The scale by percent.
        /// </summary>
        /// <param name="imgPhoto">
        /// The img photo.
        /// </param>
        /// <param name="W">
        /// The Width.
        /// </param>
        /// <param name="H">
        /// The Height.
        /// </param>
        /// <returns>
        /// The <see cref="Image"/>.
        /// </returns>
        private static Image ScaleByPercent(Image imgPhoto, int W, int H)
        {
            // Draws the whole source stretched into a W by H 24-bit bitmap without keeping its
            // aspect ratio: a 400 by 100 image drawn at 200 by 100 is squeezed to half its width.
            // The source resolution is copied to the result.
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;

            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;

            var bmPhoto = new Bitmap(W, H, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);

            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(
                imgPhoto,
                new Rectangle(destX, destY, W, H),
                new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight),
                GraphicsUnit.Pixel);

            // The Graphics object is released here. The returned bitmap belongs to the caller, who
            // must dispose it.
            grPhoto.Dispose();

            return bmPhoto;
        }

        /// <summary>
        /// The to pdf conformance info.
        /// </summary>
        /// <param name="miscSettings">
        /// The misc settings.
        /// </param>
        /// <returns>
        /// The <see cref="PDFConformanceCheckInfo"/>.
        /// </returns>
        public static PDFConformanceCheckInfo ToPDFConformanceInfo(MiscSettings miscSettings)
        {
            // Missing settings give null, which ToPolicy stores as is.
            if (miscSettings == null)
            {
                return null;
            }

            var pci = new PDFConformanceCheckInfo();
            // With PDF/A disabled, only the flag is set, and ReportError and the conformance level
            // keep their defaults.
            if (!miscSettings.EnablePDFA)
            {
                pci.EnablePDFA = false;
                return pci;
            }

            pci.EnablePDFA = miscSettings.EnablePDFA;
            pci.ReportError = miscSettings.ReportErrorMessage;
            // Level A1A is chosen when its flag is set; otherwise the level defaults to A1B.
            if (miscSettings.EnablePdfA1A)
            {
                pci.ConformanceLevel = PDFConformanceLeave.PDFA1A;
            }
            else
            {
                pci.ConformanceLevel = PDFConformanceLeave.PDFA1B;
            }
            return pci;
        }

        #endregion
    }
}
