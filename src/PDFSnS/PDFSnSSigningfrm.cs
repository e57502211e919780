/*
 * Collects the options for signing a PDF and writes them back into the SigningSettings object
 * passed to the constructor. The constructor fills the controls from localized text, the current
 * user's personal certificate store and the configured appearances, and throws when either of the
 * last two is empty. sigFields, PageCount, IsSignNSeal and CertifyLevel are read in Load, so they
 * must be set before the form is shown. The new-field list shows fixed positions first and
 * preferred ones after it, and _fixedsignature and _prefferedSignature hold the matching entries
 * in that same order, so a list index picks an entry in one of them. Save and Save As run
 * ValidateChildren and then SaveSettings, and keep the dialog open by setting DialogResult to None
 * when a check fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using PDFSnSLib;
using PDFSnS;
using PDFSnS.XML;
using SignatureAppearance = PDFSnS.XML.SignatureAppearance;

namespace PDFSnS
{
    public partial class PDFSnSSigningfrm : Form 
    {
        /// <summary>
        /// When true, Load relabels the save button and hides Save As. The page list also loses its
        /// "All" row and allows a single selection, and the blank-field tree allows one checked
        /// field.
        /// </summary>
        private bool _isSignNSeal;
        /// <summary>
        /// Passed, quoted, as the argument to the program started by btnOpenPdf_Click. Save As
        /// takes its suggested file name from Tag, not from here.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public bool IsSignNSeal
        {
            get { return _isSignNSeal; }
            set { _isSignNSeal = value; }

        }

        /// <summary>
        /// Read only by Save As: Prompt makes the save dialog ask before it overwrites an existing
        /// file.
        /// </summary>
        private IfSameOutputFileFound _sameOutputFileFound;
        /// <summary>
        /// When true, Load hides the Save As button.
        /// </summary>
        private bool _signMultiplePDFs;  
        /// <summary>
        /// Number of "Page n" rows that EnumeratePageNumber adds after the First, Last and All
        /// rows.
        /// </summary>
        private int _PageCount;
        /// <summary>
        /// Set to true by Save and to false by Save As, so the caller can tell which button closed
        /// the dialog.
        /// </summary>
        private bool _OverWrite;
        /// <summary>
        /// Full path chosen in the Save As dialog. It is left unset when the plain Save button is
        /// used.
        /// </summary>
        private string _NewLocation;
        private SigningSettings _signingSettings;
        /// <summary>
        /// Fields found in the document. Only EmptySignatureField entries feed the blank-field
        /// tree, and EnumerateBlankSigField sorts this list in place by name. When it is null, the
        /// blank-field option is disabled.
        /// </summary>
        private List<PDFSnSLib.SignatureField> _sigFields;
        /// <summary>
        /// Preferred positions in list order. They come after the fixed ones in lstNewSigField, so
        /// list index i maps to entry i minus _fixedsignature.Count here.
        /// </summary>
        private List<PreferredSignature> _prefferedSignature;
        /// <summary>
        /// Fixed positions in list order; lstNewSigField index i maps to entry i while i is less
        /// than Count. Fixed entries whose name matches none of the five known positions are not
        /// added, so they are also missing from the array that SaveSignatureFields writes back.
        /// </summary>
        private List<FixedSignature> _fixedsignature;
        /// <summary>
        /// Initial folder of the Save As dialog. When null or empty, the user's Personal folder is
        /// used.
        /// </summary>
        private string _destLocation;
        private bool _allowCertify;
        /// <summary>
        /// Owner or MinimalChanges locks the form into signing an existing blank field: new fields
        /// and invisible signatures are turned off in Load.
        /// </summary>
        private PdfDocument.CertifyLevel _certifyLevel;
        private SignExistingField[] Fields;
        /// <summary>
        /// Names of the checked leaf nodes of the tree, built by SetSignatureFields and stored as
        /// the existing fields to sign.
        /// </summary>
        private SignExistingField[] Signingfields;
        private string fileName;
        /// <summary>
        /// Set when at least one field in the tree has been checked. The save buttons refuse to
        /// close when the visible-signature checkbox is disabled and this is false.
        /// </summary>
        private bool childCheked;
        private bool _checkingTreeNode;
        private bool _formEnabledChanging;
        /// <summary>
        /// Keyed lookup of every user-visible string on the form.
        /// </summary>
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public List<PDFSnSLib.SignatureField> sigFields
        {
            get
            {
                return _sigFields;
            }
            set
            {
                _sigFields = value;
            }
        }
        public bool OverWrite
        {
            get
            {
                return _OverWrite;
            }
        }
        public string NewLocation
        {
            get
            {
                return _NewLocation;
            }
        }

        public int PageCount
        {
            get
            {
                return _PageCount;
            }
            set
            {
                _PageCount = value;
            }
        }
       
        public bool SignMultiplePDFs
        {
            get
            {
                return _signMultiplePDFs;
            }
            set
            {
                _signMultiplePDFs = value;
            }
        }

        public IfSameOutputFileFound SameOutputFileFound
        {
            get
            {
                return _sameOutputFileFound;
            }
            set
            {
                _sameOutputFileFound = value;
            }
        }

        public string DestLocation
        {
            get
            {
                return _destLocation;
            }
            set
            {
                _destLocation = value;
            }
        }

        /// <summary>
        /// The setter also updates the certify controls, so it only works after
        /// InitializeComponent.
        /// </summary>
        public bool AllowCertify
        {
            get
            {
                return _allowCertify;
            }
            set
            {
                _allowCertify = value;
                chkCertifySig.Enabled = _allowCertify;
                // Leaves the combo disabled if it already was; otherwise it follows _allowCertify.
                cmbCertifySig.Enabled = cmbCertifySig.Enabled ? _allowCertify : cmbCertifySig.Enabled;
            }
        }

        public PdfDocument.CertifyLevel CertifyLevel
        {
            get
            {
                return _certifyLevel;
            }
            set
            {
                _certifyLevel = value;
            }
        }

        public SigningSettings SigningSettings
        {
            get
            {
                return _signingSettings;
            }
            set
            {
                _signingSettings = value;
            }
        }

        /// <summary>
        /// Runs the main constructor first, then swaps the buttons: when triggered by a
        /// right-click, Open PDF is shown and Save As is hidden, and the reverse otherwise.
        /// </summary>
        public PDFSnSSigningfrm(SigningSettings sigSettings, bool bIsRightClickTriggered)
            : this(sigSettings)
        {
            btnOpenPdf.Visible = bIsRightClickTriggered;
            btnSignSaveAs.Visible = !bIsRightClickTriggered;
        }

        /// <summary>
        /// Order matters: the controls must exist before the localized text is set, and
        /// SigningSettings must be assigned before the signer and appearance steps read it.
        /// </summary>
        public PDFSnSSigningfrm(SigningSettings signingSettings)
        {           
            InitializeComponent();
                       
            SetLangauageSpecificData();
            
            SigningSettings = signingSettings;
            _isSignNSeal = false;
            _signMultiplePDFs = false;
            _sameOutputFileFound = IfSameOutputFileFound.Prompt;

            // EnumerateCert must run before SetSignerSettings, because SetDefaultSigner searches
            // the combo items it adds.
            if (!EnumerateCert())
            {
                throw new Exception(
                    PLM["SIGNING_MSG_BOX_PER_KEY_STORE_EMPTY"]);
            }
            btnOpenPdf.Visible = true;
            btnSignSaveAs.Visible = false;
            SetSignerSettings();

            if (!EnumerateSignatureAppearances())
            {
                throw new Exception(
                    PLM["SIGNING_MSG_BOX_NO_SIG_APP"]);
            }
            // Right-to-left reading order is applied only to the three additional-info inputs.
            if (PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.MiscSettings.RightToLeft == true)
            {
                cmbSigningReason.RightToLeft = txtSigningLocation.RightToLeft = txtContactInfo.RightToLeft= System.Windows.Forms.RightToLeft.Yes;
            }
            // The policy and notice controls are hidden by the designer and are shown only when
            // the settings ask for it.
            if (signingSettings.PDFSignatureSettings.Signature.LegalNoticeSettings.Show)
            {
                txtSigningPolicy.Text = signingSettings.PDFSignatureSettings.Signature.LegalNoticeSettings.SigningPolicy.ToString();
                txtLegalNotice.Text = signingSettings.PDFSignatureSettings.Signature.LegalNoticeSettings.LegalNotice;
                lblSigningPolicy.Visible = txtSigningPolicy.Visible = lblLegalNotice.Visible = txtLegalNotice.Visible = true;
            }
        }

        public void ShowOpenPDFButton(bool bShow)
        {
            btnOpenPdf.Visible = bShow;
        }

        public void ShowSaveAsButton(bool bShow)
        {
            btnSignSaveAs.Visible = bShow;
        }

        /// <summary>
        /// Replaces the designer text with localized strings and fills the reason and certify
        /// combos.
        /// </summary>
        void SetLangauageSpecificData()
        {
            this.Text = PLM["TTL_SIGNING"];
            lblSignas.Text = PLM["SIGNING_LBL_SIGN_AS"];
            btnViewCert.Text = PLM["SIGNING_BTN_VIEW_CERTIFICATE"];
            chkCertifySig.Text = PLM["SIGNING_CHK_LBL_CERTIFIED_SIGNATURE"];
            chkvisibleSig.Text = PLM["SIGNING_CHK_LBL_VISIBLE_SIGNATURE"];
            rbBlankSigField.Text = PLM["SIGNING_RB_LBL_SIGN_BLANK_FIELD"];
            rbNewSigField.Text = PLM["SIGNING_RB_LBL_SIGN_NEW_FIELD"];
            lblPageSelection.Text = PLM["SIGNING_LBL_PAGE_SELECTION"];
            lblSigningReason.Text = PLM["SIGNING_LBL_REASON"];
            lblSigningLocation.Text = PLM["SIGNING_LBL_LOCATION"];
            lblContactInfo.Text = PLM["SIGNING_LBL_CONTACT_INFO"];
            lblSigAppearance.Text = PLM["SIGNING_LBL_SIGNATURE_APPEARANCE"];

            btnSignSave.Text = PLM["BTN_SIGN_SAVE"];
            // A single "&" in a WinForms button caption marks a mnemonic, so it is doubled to show
            // the ampersand as text.
            btnSignSave.Text = btnSignSave.Text.Replace("&", "&&");
            btnSignSaveAs.Text = PLM["BTN_SIGN_SAVE_AS"];
            btnSignSaveAs.Text = btnSignSaveAs.Text.Replace("&", "&&");
            btnCancel.Text = PLM["SIGNING_BTN_CANCEL"];
            btnPreview.Text = PLM["CSA_GRP_LBL_PREVIEW"];
            btnViewCert.Text = PLM["SIGNING_BTN_VIEW_CERTIFICATE"];
            btnOpenPdf.Text = PLM["PSM_BTN_OPEN_PDF_SNS"];


            this.cmbSigningReason.Items.Add(PLM["TXT_DLG_PDF_SIGNING_CB_DOC_APPROVING"]);
            this.cmbSigningReason.Items.Add(PLM["TXT_DLG_PDF_SIGNING_CB_DOC_AUTHOR"]);
            this.cmbSigningReason.Items.Add(PLM["TXT_DLG_PDF_SIGNING_CB_DOC_REVIEWED"]);
            this.cmbSigningReason.Items.Add(PLM["TXT_DLG_PDF_SIGNING_CB_DOC_REVIEW_READY"]);
            this.cmbSigningReason.Items.Add(PLM["TXT_DLG_PDF_SIGNING_CB_DOC_CERTIFIED"]);
            // Starts with the first reason selected. SetDefaultAdditionalInfo or an appearance's
            // SIGN_REASON field may replace it later.
            this.cmbSigningReason.SelectedIndex = 0;

            // The order of these three items must match the Allow enum, because
            // SaveCertifiedSignatures casts the selected index straight to Allow and
            // SetCertifySignatures casts back.
            this.cmbCertifySig.Items.Add(PLM["CMB_DLG_CERT_NO_CHNAGES"]);
            this.cmbCertifySig.Items.Add(PLM["CMB_DLG_FORM_FILLING"]);
            this.cmbCertifySig.Items.Add(PLM["CMB_DLG_FORM_FILLING_ANNOTATIONS"]);
            this.cmbCertifySig.SelectedIndex = 0;
            lblLegalNotice.Text = PLM["LBL_DLG_PDF_SIGNING_LEGAL_NOTICE"];
            lblSigningPolicy.Text = PLM["LBL_DLG_PDF_SIGNING_SIGNING_POLICY"];
        }

        /// <summary>
        /// The button's DialogResult is OK, so the dialog closes after this handler unless the
        /// handler sets DialogResult to None.
        /// </summary>
        private void btnSignSave_Click(object sender, EventArgs e)
        {
            // ValidateChildren runs every control's Validating handler. Any that cancels keeps the
            // dialog open.
            if (!ValidateChildren())
            {
                DialogResult = DialogResult.None;
                return;
            }

            // chkvisibleSig is disabled only by the certify-level lock in Load, which forces
            // blank-field signing, so a checked field is required there.
            if (!chkvisibleSig.Enabled && !childCheked)
            {
                DialogResult = DialogResult.None;
                errProvider.SetError(treeviewBlanckSignature, PLM["SELECT_A_BLANK_SIGNATURE_FIELD"]);
                return;
            }

            SaveSettings();
            _OverWrite = true;
        }

        /// <summary>
        /// Writes every section of the form into SigningSettings. An empty set of checked blank
        /// fields sets DialogResult to None to keep the dialog open, but the remaining sections are
        /// still saved.
        /// </summary>
        void SaveSettings()
        {
            if (rbBlankSigField.Checked)
            {
                SetSignatureFields();
                if (Signingfields.Length == 0)
                {
                    DialogResult = DialogResult.None;
                }
            }
            SaveSignatureFields();
            SaveCertifiedSignatures();
            SaveDefaultAdditionalInfo();
            SaveSignerSettings();
        }

        /// <summary>
        /// Rebuilds Signingfields from the checked leaves of the tree. For example, a group with
        /// leaves "Sig 1" and "Sig 2", both checked, gives two entries with those values, in tree
        /// order.
        /// </summary>
        void SetSignatureFields()
        {
            System.Collections.ArrayList items = new System.Collections.ArrayList();
            LoadCheckedFilds(treeviewBlanckSignature.Nodes, items);
            Signingfields = new SignExistingField[items.Count];
            int i = 0;
            SignExistingField objSEF = null;
            foreach (string field in items)
            {
                objSEF = new SignExistingField();
                objSEF.Value = field;
                Signingfields[i] = objSEF;
                i++;
            }
        }

        /// <summary>
        /// The field type follows the form: an unchecked visible box gives Invisible, otherwise the
        /// radio buttons choose NewField or ExistingField. Only the existing-field branch also
        /// stores the chosen appearance as the default.
        /// </summary>
        void SaveSignatureFields()
        {
            if (chkvisibleSig.Checked == true)
            {
                
                if (rbNewSigField.Checked == true)
                {
                    SigningSettings.PDFSignatureSettings.Signature.SignatureField.Type = SignatureFieldType.NewField;
                }
                else
                {
                    SigningSettings.PDFSignatureSettings.Signature.SignatureField.Type = SignatureFieldType.ExistingField;

                    SigningSettings.PDFSignatureSettings.Signature.SignatureField.SignExistingFields = Signingfields;
                    SigningSettings.PDFSignatureSettings.SignatureAppearances.Default = cmbSigAppearance.SelectedItem.ToString();
                }
            }
            else
            {
                SigningSettings.PDFSignatureSettings.Signature.SignatureField.Type = SignatureFieldType.Invisible;
            }
            // The new-field section is written back whatever type was chosen, so edits made to the
            // working lists are kept.
            CreateNewField crtSigField = SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField;
            crtSigField.FixedSignatures=_fixedsignature.ToArray();
            crtSigField.PreferredSignatures = _prefferedSignature.ToArray();
            // With 2 fixed and 3 preferred entries, index 1 stores Fixed with the fixed entry's
            // Name, while index 3 stores Preferred with the list text, which is the second
            // preferred entry's name.
            if (lstNewSigField.SelectedItems.Count > 0)
            {
                if (lstNewSigField.SelectedIndex > _fixedsignature.Count - 1)
                {
                    crtSigField.Use = CreateNewFieldUse.Preferred;
                    crtSigField.Default = lstNewSigField.SelectedItem.ToString();
                }
                else
                {
                    crtSigField.Use = CreateNewFieldUse.Fixed;
                    crtSigField.Default = _fixedsignature[lstNewSigField.SelectedIndex].Name.ToString();
                }
            }

        }
        /// <summary>
        /// Certification is saved as off whenever its checkbox is disabled, whatever its checked
        /// state.
        /// </summary>
        private void SaveCertifiedSignatures()
        {
            CertifiedSignatures objCertSig = SigningSettings.PDFSignatureSettings.Signature.SignatureField.CertifiedSignatures;
            objCertSig.Enabled = chkCertifySig.Enabled ? chkCertifySig.Checked : false;
            objCertSig.Allow = (Allow)cmbCertifySig.SelectedIndex;
        }
        
        /// <summary>
        /// A new object replaces the old one. "N/A" in either text box is stored as an empty
        /// string, and the reason is taken from the combo's text, so a typed reason is kept.
        /// </summary>
        private  void SaveDefaultAdditionalInfo()
        {
            DefaultAdditionalInfo objAddInfo = new DefaultAdditionalInfo();
            objAddInfo.ContactInfo = (string.Equals(txtContactInfo.Text, "N/A") ? "" : txtContactInfo.Text);
            objAddInfo.Location = (string.Equals(txtSigningLocation.Text, "N/A") ? "" : txtSigningLocation.Text);
            objAddInfo.Reason = cmbSigningReason.Text;
            SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo = objAddInfo;
        }

        /// <summary>
        /// Creates the keystore and alias objects if they are missing, and always records the
        /// selected certificate by thumbprint in the Windows store.
        /// </summary>
        void SaveSignerSettings()
        {
            PDFSnS.XML.Signer s = SigningSettings.Signer;
            if (s.Keystore == null)
                s.Keystore = new Keystore();
            if (s.DefaultSignerAlias == null)
                s.DefaultSignerAlias = new DefaultSignerAlias();
            s.Keystore.Type = KeystoreType.Windows ;
            s.DefaultSignerAlias.Type = DefaultSignerAliasType.THUMBPRINT;
            s.DefaultSignerAlias.Value = ((PDFSnSBizRules.X509CertExt)cmbSignerCert.SelectedItem).X509Certificate2.Thumbprint;            
        }

        /// <summary>
        /// Depth-first walk that adds the trimmed text of each checked node that has no children.
        /// Checked group nodes add nothing themselves.
        /// </summary>
        private void LoadCheckedFilds(TreeNodeCollection tNodeList, ArrayList checkedItems)
        {
            foreach (TreeNode objTreeNode in tNodeList)
            {
                if (objTreeNode.Checked && objTreeNode.Nodes.Count <= 0)
                {
                    checkedItems.Add(objTreeNode.Text.Trim());
                }
                LoadCheckedFilds(objTreeNode.Nodes, checkedItems);
            }
        }

        /// <summary>
        /// Same checks as Save, then asks for a target path. Cancelling the file dialog sets
        /// DialogResult to None, so the signing form stays open.
        /// </summary>
        private void btnSignSaveAs_Click(object sender, EventArgs e)
        {
            if (!ValidateChildren())
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (!chkvisibleSig.Enabled && !childCheked)
            {
                DialogResult = DialogResult.None;
                errProvider.SetError(treeviewBlanckSignature, PLM["SELECT_A_BLANK_SIGNATURE_FIELD"]);
                return;
            }

            _OverWrite = false;
            using (SaveFileDialog sFileDlg = new SaveFileDialog())
            {
                // Falls back to the Personal folder when no destination is set.
                sFileDlg.InitialDirectory = (string.IsNullOrEmpty(_destLocation) ?
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal) : _destLocation);
                // Tag, when it holds a path, supplies only the suggested file name, not the
                // folder.
                if (this.Tag != null)
                {
                    string fileName = this.Tag.ToString();
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        sFileDlg.FileName = Path.GetFileName(fileName);
                    }
                }
                sFileDlg.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
                sFileDlg.OverwritePrompt = (_sameOutputFileFound == IfSameOutputFileFound.Prompt);
                if (sFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _NewLocation = sFileDlg.FileName;
                    SaveSettings();
                }
                else
                {
                    DialogResult = DialogResult.None;
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the standard certificate dialog for the selected signer, owned by this form's
        /// window.
        /// </summary>
        private void btnSelectCert_Click(object sender, EventArgs e)
        {
            if (cmbSignerCert.SelectedIndex >= 0)
                System.Security.Cryptography.X509Certificates.X509Certificate2UI.DisplayCertificate(((PDFSnSBizRules.X509CertExt)cmbSignerCert.SelectedItem).X509Certificate2, Handle);
        }

        /// <summary>
        /// Recomputes which controls are enabled from the visible checkbox and CertifyLevel.
        /// Changing the radios' Enabled raises their EnabledChanged handlers, which rerun the
        /// matching CheckedChanged logic.
        /// </summary>
        private void chkvisibleSig_CheckedChanged(object sender, EventArgs e)
        {
            lblPageSelection.Enabled = lstPageSelection.Enabled = btnPreview.Enabled = rbNewSigField.Enabled =
                chkvisibleSig.Checked;
            if (chkvisibleSig.Checked)
            {
                // The locked certify levels allow only an existing blank field.
                if (CertifyLevel == PdfDocument.CertifyLevel.Owner || CertifyLevel == PdfDocument.CertifyLevel.MinimalChanges)
                {
                    rbNewSigField.Enabled = false;
                    rbBlankSigField.Enabled = true;
                    rbBlankSigField.Checked = true;
                }
                else
                {
                    // Without any blank fields in the tree, the new-field option is forced on.
                    if (treeviewBlanckSignature.Nodes.Count > 0)
                    {
                        rbBlankSigField.Enabled = chkvisibleSig.Checked;
                    }
                    else
                    {
                        rbBlankSigField.Enabled = false;
                        rbNewSigField.Enabled = true;
                        rbNewSigField.Checked = true;
                    }
                }
            }
            else
                rbBlankSigField.Enabled =  chkvisibleSig.Checked;
            cmbSigAppearance.Enabled = chkvisibleSig.Checked;
            // Refreshes the error icons after the state changes.
            ValidateChildren();
        }

        /// <summary>
        /// The list is usable only when the new-field radio is both enabled and checked. Changing
        /// its Enabled raises lstNewSigField_EnabledChanged, which selects the first entry or
        /// clears the selections.
        /// </summary>
        private void rbNewSigField_CheckedChanged(object sender, EventArgs e)
        {
            lstNewSigField.Enabled = rbNewSigField.Enabled ? rbNewSigField.Checked : false;
            ValidateChildren();
        }

        /// <summary>
        /// Runs both when the blank radio becomes checked and when it becomes unchecked. With blank
        /// fields present, checking it empties the page list and unchecks the tree, so the list is
        /// refilled later from the checked fields; unchecking it restores the standard page list.
        /// </summary>
        private void rbBlankSigField_CheckedChanged(object sender, EventArgs e)
        {
            if (treeviewBlanckSignature.Nodes.Count > 0)
            {
                treeviewBlanckSignature.Enabled = rbBlankSigField.Enabled ? rbBlankSigField.Checked : false;
                if (rbBlankSigField.Checked)
                {
                    lstPageSelection.Items.Clear();
                    UncheckAllNodes(treeviewBlanckSignature.Nodes);
                }
                else
                {
                    EnumeratePageNumber();
                }
            }
            else
            {
                // An empty tree cannot be used, so the form switches to the new-field option.
                rbBlankSigField.Enabled = false;
                treeviewBlanckSignature.Enabled = false;
                rbNewSigField.Enabled = true;
                rbNewSigField.Checked = true;
            }
            ValidateChildren();
        }

        /// <summary>
        /// The tree and page list are built before the saved settings are restored, because
        /// restoring a new-field entry selects rows in the page list.
        /// </summary>
        private void PDFSnSSigningfrm_Load(object sender, EventArgs e)
        {
            EnumerateBlankSigField();
            EnumeratePageNumber();
            if (_isSignNSeal == true)
            {
                btnSignSave.Text = PLM["CSA_BTN_OK"];
                btnSignSaveAs .Visible= false;
            }
            else if ((_signMultiplePDFs == true))
                btnSignSaveAs.Visible = false;
            if (treeviewBlanckSignature.Nodes.Count == 0)
            {
                rbBlankSigField.Enabled = false;
                treeviewBlanckSignature.Enabled = false;
            }
            EnumerateSignatureFields();
            SetSignatureFieldSettings();
            SetCertifySignatures();
            // Called directly because the restore may leave the checkbox value unchanged, which
            // raises no CheckedChanged event, while the enabled states still need settling.
            chkvisibleSig_CheckedChanged(null, null);
            // The certify lock is applied last so that it overrides the enabled states set above.
            if (CertifyLevel == PdfDocument.CertifyLevel.Owner || CertifyLevel == PdfDocument.CertifyLevel.MinimalChanges)
            {
                rbNewSigField.Enabled=false;
                lstNewSigField.Enabled=false;
                lstPageSelection.Enabled=false;
                lblPageSelection.Enabled=false;
                rbBlankSigField.Checked=true;
                chkvisibleSig.Enabled=false;
                chkvisibleSig.Checked=true;
            }
        }

        /// <summary>
        /// Creates a default certify section if none exists, then mirrors it into the checkbox and
        /// combo.
        /// </summary>
        void SetCertifySignatures()
        {
            if (SigningSettings.PDFSignatureSettings.Signature.SignatureField.CertifiedSignatures == null)
            {
                SigningSettings.PDFSignatureSettings.Signature.SignatureField.CertifiedSignatures = new CertifiedSignatures();
            }
            CertifiedSignatures objCertSig = SigningSettings.PDFSignatureSettings.Signature.SignatureField.CertifiedSignatures;
            chkCertifySig.Checked = objCertSig.Enabled;
            cmbCertifySig.SelectedIndex = (int)objCertSig.Allow;
            // An Allow value of -1 leaves no selection, so the first option is chosen instead.
            if (cmbCertifySig.SelectedIndex == -1)
            {
                cmbCertifySig.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Fills lstNewSigField with the known fixed positions under localized names, then the
        /// preferred positions under their own names, and rebuilds both working lists in that same
        /// order.
        /// </summary>
        void EnumerateSignatureFields()
        {
            if (SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField == null)
            {
                SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField = new CreateNewField();
            }
            CreateNewField crtSigField = SigningSettings.PDFSignatureSettings.Signature.SignatureField.CreateNewField;
            FixedSignature[] fSigs = crtSigField.FixedSignatures;
            PreferredSignature[] pSigs = crtSigField.PreferredSignatures;
            _fixedsignature = new List<FixedSignature>(); 
		foreach (FixedSignature fSig in fSigs)
            {
                switch (fSig.Name)
                {
                    case FixedSignatureName.BottomLeft:
                        lstNewSigField.Items.Add(PLM["PREF_SD_LVI_BOTTOM_LEFT"]);
			_fixedsignature.Add(fSig);
                        break;
                    case FixedSignatureName.BottomRight:
                        lstNewSigField.Items.Add(PLM["PREF_SD_LVI_BOTTOM_RIGHT"]);
			_fixedsignature.Add(fSig);
                        break;
                    case FixedSignatureName.Center:
                        lstNewSigField.Items.Add(PLM["PREF_SD_LVI_CENTER"]);
			_fixedsignature.Add(fSig);
                        break;
                    case FixedSignatureName.TopLeft:
                        lstNewSigField.Items.Add(PLM["PREF_SD_LVI_TOP_LEFT"]);
			_fixedsignature.Add(fSig);
                        break;
                    case FixedSignatureName.TopRight:
                        lstNewSigField.Items.Add(PLM["PREF_SD_LVI_TOP_RIGHT"]);
			_fixedsignature.Add(fSig);
                        break;
                    default:
                        break;
                }
            }
	          _prefferedSignature = new List<PreferredSignature>();
            	
            foreach (PreferredSignature pSig in pSigs)
            {
                lstNewSigField.Items.Add(pSig.Name);
		        _prefferedSignature.Add(pSig);
            }
        }

        /// <summary>
        /// Returns false when the appearance list is missing or empty. The Close call here runs
        /// during construction, before the form is shown. The combo items keep the order of
        /// Appearances, so a combo index is used directly as an index into that list elsewhere.
        /// </summary>
        bool EnumerateSignatureAppearances()
        {
            if (SigningSettings.PDFSignatureSettings.SignatureAppearances == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return false;
            }

            if (SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return false;
            }

            if (SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances.Count == 0)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return false;
            }
            foreach (SignatureAppearance sigApp in SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances)
            {
                cmbSigAppearance.Items.Add(sigApp.Name);
            }
            // Selecting the first appearance raises SelectedIndexChanged, which loads that
            // appearance's contact, location and reason values.
            cmbSigAppearance.SelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// Restores the saved field type and new-field entry. A preferred entry is found by its
        /// exact list text; a fixed entry is found by comparing its Name, as text, with the saved
        /// Default, which is how SaveSignatureFields writes it.
        /// </summary>
        void SetSignatureFieldSettings()
        {
            PDFSnS.XML.SignatureField objSigField = SigningSettings.PDFSignatureSettings.Signature.SignatureField;
            switch (objSigField.Type)
            {
                case SignatureFieldType.ExistingField:
                    chkvisibleSig.Checked = true;
                    rbBlankSigField.Checked = true;

                    break;

                case SignatureFieldType.Invisible:
                    chkvisibleSig.Checked = false;
                    break;

                case SignatureFieldType.NewField:
                    chkvisibleSig.Checked = true;
                    rbNewSigField.Checked = true;
                    if (objSigField.CreateNewField.Use==CreateNewFieldUse.Preferred) 
                    {
                        int i = lstNewSigField.FindStringExact(objSigField.CreateNewField.Default);
                        if(i>=0)
                        lstNewSigField.SelectedIndex = i;
                    }
                    else
                    {
                        int i = 0;
                        foreach (FixedSignature fsig in _fixedsignature)
                        {
                            if (fsig.Name.ToString() == objSigField.CreateNewField.Default)
                            {
                                lstNewSigField.SelectedIndex = i;
                                break;
                            }
                            i++;
                        }
                    }
                    break;
            }
            // Called directly so the appearance and page list follow the restored entry. With
            // nothing selected, the handler returns at once.
            lstNewSigField_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Creates the additional-info section if missing, then loads it. A saved reason missing
        /// from the combo is added as a new item before it is selected.
        /// </summary>
        void SetDefaultAdditionalInfo()
        {
            if (SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo == null)
            {
                SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo = new DefaultAdditionalInfo();
            }
            DefaultAdditionalInfo objAddInfo = SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo;
            txtContactInfo.Text = objAddInfo.ContactInfo;
            txtSigningLocation.Text = objAddInfo.Location;
            if (cmbSigningReason.FindStringExact(objAddInfo.Reason) == -1)
            {
                cmbSigningReason.Items.Add(objAddInfo.Reason);
                cmbSigningReason.SelectedItem = objAddInfo.Reason;
            }
            else
            {
                cmbSigningReason.SelectedItem = objAddInfo.Reason;
            }
        }

        /// <summary>
        /// With no saved signer, the first certificate is chosen. The combo is sorted, so this is
        /// the first certificate by display text.
        /// </summary>
        void SetSignerSettings()
        {
            if (SigningSettings.Signer == null
                || SigningSettings.Signer.DefaultSignerAlias == null)
            {
                if (cmbSignerCert.Items.Count > 0)
                {
                    cmbSignerCert.SelectedIndex = 0;
                }
            }
            else
            {
                SetDefaultSigner(SigningSettings.Signer.DefaultSignerAlias);
            }
        }

        /// <summary>
        /// CERTALIAS matches the certificate's simple name and THUMBPRINT matches its thumbprint,
        /// both by exact ordinal comparison. If nothing matches, no signer is selected and
        /// cmbSignerCert_Validating reports it.
        /// </summary>
        void SetDefaultSigner(DefaultSignerAlias defaultSignerAlias)
        {
            foreach (PDFSnSBizRules.X509CertExt x509CertExt in cmbSignerCert.Items)
            {
                if (defaultSignerAlias.Type == DefaultSignerAliasType.CERTALIAS)
                {
                    if (string.Equals(defaultSignerAlias.Value, x509CertExt.X509Certificate2.GetNameInfo(X509NameType.SimpleName, false)))
                    {
                        cmbSignerCert.SelectedItem = x509CertExt;
                        break;
                    }
                }
                else if (defaultSignerAlias.Type == DefaultSignerAliasType.THUMBPRINT)
                {
                    if (string.Equals(defaultSignerAlias.Value, x509CertExt.X509Certificate2.Thumbprint))
                    {
                        cmbSignerCert.SelectedItem = x509CertExt;
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Loads the current user's personal certificates, filtered by the policy-checking
        /// preference, and wraps each one for display. Returns false when there are none.
        /// </summary>
        bool EnumerateCert()
        {
            X509Certificate2Collection x509Certs = PDFSnSBizRules.PDFUtils.GetKeyStoreCerts(PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.SigningSettings.PolicyChecking, StoreName.My, StoreLocation.CurrentUser);

            if (x509Certs.Count == 0)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return false;
            }
            X509Certificate2Enumerator x509CertEnumerator = x509Certs.GetEnumerator();
            while (x509CertEnumerator.MoveNext())
            {
                X509Certificate2 x509Cert = x509CertEnumerator.Current;
                PDFSnSBizRules.X509CertExt x509CertExt = new PDFSnSBizRules.X509CertExt(x509Cert);
                cmbSignerCert.Items.Add(x509CertExt);
            }
            return true;
        }

        /// <summary>
        /// Certifying switches AfterCheck to single-field selection, so the tree is cleared to drop
        /// any checks made in multi-field mode.
        /// </summary>
        private void chkCertifySig_CheckedChanged(object sender, EventArgs e)
        {
            cmbCertifySig.Enabled = chkCertifySig.Checked;
            ValidateChildren();
            UncheckAllNodes(treeviewBlanckSignature.Nodes);
        }

        /// <summary>
        /// Mono disables and re-enables the form around every modal window it opens; the
        /// EnabledChanged handlers below react only to their own control's Enabled.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            _formEnabledChanging = true;
            base.OnEnabledChanged(e);
            _formEnabledChanging = false;
        }

        /// <summary>
        /// Reapplies the checked-state logic whenever the radio's own Enabled changes, so the tree
        /// and page list follow.
        /// </summary>
        private void rbBlankSigField_EnabledChanged(object sender, EventArgs e)
        {
            if (_formEnabledChanging)
                return;
            rbBlankSigField_CheckedChanged(null, null);
        }

        private void rbNewSigField_EnabledChanged(object sender, EventArgs e)
        {
            if (_formEnabledChanging)
                return;
            rbNewSigField_CheckedChanged(null, null);
        }

        /// <summary>
        /// Row layout: 0 is First, 1 is Last, 2 is All (left out in sign-and-seal mode), then one
        /// row per page. With PageCount 3 and not in sign-and-seal mode, "Page 2" is row 4; in
        /// sign-and-seal mode it is row 3.
        /// </summary>
        private void EnumeratePageNumber()
        {
            lstPageSelection.Items.Clear();
            lstPageSelection.Items.Add(PLM["RB_DLG_PDF_SIGNING_First"]);
            lstPageSelection.Items.Add(PLM["RB_DLG_PDF_SIGNING_Last"]);
            if (IsSignNSeal == false)
                lstPageSelection.Items.Add(PLM["RB_DLG_PDF_SIGNING_All"]);
            else
                lstPageSelection.SelectionMode = SelectionMode.One;
            for (int Pg = 1; Pg <= PageCount; Pg++)
                lstPageSelection.Items.Add(PLM["MF_RB_BTN_PAGE"] + " " + (Pg).ToString());

        }

        /// <summary>
        /// Selects the settings' default appearance, then revalidates.
        /// </summary>
        private void lstBlankSigField_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbSigAppearance.SelectedItem = SigningSettings.PDFSignatureSettings.SignatureAppearances.Default;
            ValidateChildren();
        }

        /// <summary>
        /// Shows the selected new-field entry: its appearance goes into the appearance combo and
        /// its SignOnPages is turned into selected rows of the page list.
        /// </summary>
        private void lstNewSigField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstNewSigField.SelectedItems.Count == 0)
                return;
            string sigName;
            SignOnPages pages;
            if (lstNewSigField.SelectedIndex + 1 <= _fixedsignature.Count)
            {
                FixedSignature fSig = _fixedsignature[lstNewSigField.SelectedIndex];
                sigName = fSig.SignatureAppearanceName;
                pages = fSig.SignOnPages;
	        }
            else
            {
                PreferredSignature pSig = _prefferedSignature[lstNewSigField.SelectedIndex - _fixedsignature.Count];
                sigName = pSig.SignatureAppearanceName;
                pages = pSig.SignOnPages;
            }
            cmbSigAppearance.SelectedItem = sigName;

            lstPageSelection.ClearSelected();
            switch (pages.PageType)
            {
                case PageType.First:
                    lstPageSelection.SelectedIndex = 0;
                    break;

                case PageType.Last:
                    lstPageSelection.SelectedIndex = 1;
                    break;

                case PageType.All:
                    // Sign-and-seal mode has no All row, so All is shown as the Last row.
                    if (_isSignNSeal == true)
                        lstPageSelection.SelectedIndex = 1;
                    else
                        lstPageSelection.SelectedIndex = 2;
                    break;

                // PageNos holds page numbers separated by commas. Each number is shifted past the
                // fixed rows: "1,3" selects rows 3 and 5, or rows 2 and 4 in sign-and-seal mode.
                // Numbers past the end of the list are skipped.
                case PageType.any:
                    string[] PgsSelected = pages.PageNos.Split(',');
                    foreach (string PgNo in PgsSelected)
                    {
                        if (!string.IsNullOrEmpty(PgNo))
                        {
                            int pgIndex = int.Parse(PgNo);
                            if (IsSignNSeal == true)
                                pgIndex = pgIndex + 1;
                            else
                                pgIndex = pgIndex + 2;
                            // Each selection raises lstPageSelection_SelectedIndexChanged, which
                            // writes the current selection back into the same SignOnPages; after
                            // the last number it again lists every selected page.
                            if ((lstPageSelection.Items.Count) >= (pgIndex + 1))
                                lstPageSelection.SelectedIndex = pgIndex;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes the page selection, and the current appearance, back into the selected new-field
        /// entry. SelectedIndex in a multi-select list is the lowest selected row, so picking First
        /// together with any other row stores First.
        /// </summary>
        private void lstPageSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstNewSigField.SelectedItems.Count > 0 && lstPageSelection.SelectedIndices.Count > 0)
            {
                SignOnPages pages;

                if (lstNewSigField.SelectedIndex + 1 <= _fixedsignature.Count)
                {
                    FixedSignature fSig = _fixedsignature[lstNewSigField.SelectedIndex];
                    if (cmbSigAppearance.SelectedItem != null)
                        fSig.SignatureAppearanceName = (string)cmbSigAppearance.SelectedItem;
                    pages = fSig.SignOnPages;
                }
                else
                {
                    PreferredSignature pSig = _prefferedSignature[lstNewSigField.SelectedIndex - _fixedsignature.Count];
                    if (cmbSigAppearance.SelectedItem != null)
                        pSig.SignatureAppearanceName = (string)cmbSigAppearance.SelectedItem;
                    pages = pSig.SignOnPages;
                }

                switch (lstPageSelection.SelectedIndex)
                {
                    case 0:
                        pages.PageType = PageType.First;
                        break;

                    case 1:
                        pages.PageType = PageType.Last;
                        break;

                    default:
                        // Sign-and-seal mode has no All row, so row r is page r - 1.
                        if (IsSignNSeal == true)
                        {
                            pages.PageType = PageType.any;
                            string pageNos = "";
                            foreach (int pg in lstPageSelection.SelectedIndices)
                                pageNos = pageNos + (pg - 1).ToString() + ",";
                            // Only a string longer than two characters loses its trailing comma:
                            // row 3 alone gives "1," unchanged, while "10," becomes "10". Readers
                            // of PageNos skip the empty piece.
                            if (pageNos.Length > 2)
                                pageNos = pageNos.Substring(0, pageNos.Length - 1);
                            pages.PageNos = pageNos;
                        }
                        else
                        {
                            if (lstPageSelection.SelectedIndex == 2)
                                pages.PageType = PageType.All;
                            else
                            {
                                pages.PageType = PageType.any;
                                string pageNos = "";
                                // Row r is page r - 2 here, so rows 3 and 5 give "1,3".
                                foreach (int pg in lstPageSelection.SelectedIndices)
                                    pageNos = pageNos + (pg - 2).ToString() + ",";
                                if (pageNos.Length > 2)
                                    pageNos = pageNos.Substring(0, pageNos.Length - 1);
                                pages.PageNos = pageNos;
                            }
                        }
                        break;
                }
            }
            ValidateChildren();
        }

        /// <summary>
        /// Loads the chosen appearance's TEXT fields into the form. Contact and location are
        /// cleared first, so values the appearance lacks do not linger, and each field's font is
        /// copied onto its input.
        /// </summary>
        private void cmbSigAppearance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbSigAppearance.SelectedIndex > -1)
            {
                txtContactInfo.Text = "";
                txtSigningLocation.Text = "";
                foreach (Field field in SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances[cmbSigAppearance.SelectedIndex].Fields)
                {
                    if (field.Type == FieldType.TEXT)
                    {
                        switch (field.Name)
                        {
                            case "SIGNEDBY":
                                break;
                            case "SIGN_DATE":
                                break;
                            case "CONTACTINFO":
                                txtContactInfo.Text = field.Value;
                                txtContactInfo.Font = new System.Drawing.Font(field.Font.Name, field.Font.Size);
                                break;
                            case "SIGN_REASON":
                                // A reason not yet in the combo is added so it can be selected.
                                if (cmbSigningReason.FindStringExact(field.Value) == -1)
                                {
                                    cmbSigningReason.Items.Add(field.Value);
                                    cmbSigningReason.SelectedItem = field.Value;
                                }
                                else
                                {
                                    cmbSigningReason.SelectedItem = field.Value;
                                }
                                cmbSigningReason.Font = new System.Drawing.Font(field.Font.Name, field.Font.Size);
                                break;
                            case "SIGN_LOCATION":
                                txtSigningLocation.Text = field.Value;
                                txtSigningLocation.Font = new System.Drawing.Font(field.Font.Name, field.Font.Size);
                                break;
                        }
                    }
                }
                // The appearance name is stored on the selected new-field entry only when a page
                // is also selected.
                if (lstNewSigField.SelectedItems.Count > 0 && lstPageSelection.SelectedIndices.Count > 0)
                {
                    if (lstNewSigField.SelectedIndex + 1 <= _fixedsignature.Count)
                    {
                        FixedSignature fSig = _fixedsignature[lstNewSigField.SelectedIndex];
                        if (cmbSigAppearance.SelectedItem != null)
                            fSig.SignatureAppearanceName = (string)cmbSigAppearance.SelectedItem;
                    }
                    else
                    {
                        PreferredSignature pSig = _prefferedSignature[lstNewSigField.SelectedIndex - _fixedsignature.Count];
                        if (cmbSigAppearance.SelectedItem != null)
                            pSig.SignatureAppearanceName = (string)cmbSigAppearance.SelectedItem;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the position to preview: the selected fixed or preferred entry, or, for a blank
        /// field, a new PreferredSignature carrying that field's rectangle. It then renders the
        /// selected appearance as an image and shows both in a modal window.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (!ValidateChildren())
            {
                return;
            }
            object sigLoc = null;
            if (rbNewSigField.Checked == true)
            {
                int index = lstNewSigField.SelectedIndices[0];
                if (index < _fixedsignature.Count)
                {
                    sigLoc = _fixedsignature[index];
                }
                else
                {
                    sigLoc = _prefferedSignature[index - _fixedsignature.Count];
                    
                }
            }
            else
            {
                // Uses the highlighted tree node, not the checked ones. Its text must equal a
                // field name, so an uncollapsed group node matches no field.
                if (treeviewBlanckSignature.SelectedNode == null)
                {
                    return;
                }

                if (treeviewBlanckSignature.SelectedNode.Text.Trim().Length <= 0)
                {
                    return;
                }

                string selectedNode = treeviewBlanckSignature.SelectedNode.Text.Trim();
                foreach (PDFSnSLib.SignatureField sigField in _sigFields)
                {
                    if (sigField is EmptySignatureField)
                    {
                        if (selectedNode == sigField.Name)
                        {
                            PreferredSignature p = new PreferredSignature();
                            p.Position = new PDFSnS.XML.Position();
                            p.Position.X = (decimal)sigField.Position.Rect.X;
                            p.Position.Y = (decimal)sigField.Position.Rect.Y;
                            p.Position.Width = (decimal)sigField.Position.Rect.Width;
                            p.Position.Height = (decimal)sigField.Position.Rect.Height;
                            sigLoc = p;
                            break;
                        }
                    }
                }
            }

            if (sigLoc == null)
            {
                MessageBox.Show(PLM["SIGNING_MSG_BOX_INVALID_SIG_FIELD"], PDFSnSBizRules.PDFUtils.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (cmbSigAppearance.SelectedIndex < 0)
                return;
            SignatureAppearance sigApp =
                SigningSettings.PDFSignatureSettings.SignatureAppearances.Appearances[cmbSigAppearance.SelectedIndex];
            if (sigApp == null)
            {
                MessageBox.Show(PLM["SIGNING_MSG_BOX_LOAD_SIG_APPERANCE_ERROR"], PDFSnSBizRules.PDFUtils.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Image image = PDFSnSBizRules.PDFUtils.FromSigAppearanceToImage(sigApp);
            if (image == null)
            {
                MessageBox.Show(PLM["SIGNING_MSG_BOX_LOAD_SIG_APPERANCE_ERROR"], PDFSnSBizRules.PDFUtils.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            using (PDFSnSViewAppearance frmSigApp = new PDFSnSViewAppearance(image, sigLoc))
                frmSigApp.ShowDialog();
            // The image is disposed only after the preview window has closed.
            image.Dispose();
        }

        /// <summary>
        /// Each Validating handler sets its message, or null to clear it, and cancels on failure.
        /// The signer error is shown beside the View Certificate button.
        /// </summary>
        private void cmbSignerCert_Validating(object sender, CancelEventArgs e)
        {
            string msg = null;
            if (cmbSignerCert.SelectedIndex < 0)
            {
                msg = PLM["SIGNING_ALERT_SELECT_CERT"];
                e.Cancel = true;
            }
            errProvider.SetError(btnViewCert, msg);
        }

        private void cmbSigAppearance_Validating(object sender, CancelEventArgs e)
        {
            string msg = null;
            if (cmbSigAppearance.SelectedIndex < 0)
            {
                msg = PLM["SIGNING_ALERT_SELECT_SIG_APP"];
                e.Cancel = true;
            }
            errProvider.SetError(cmbSigAppearance, msg);
        }

        /// <summary>
        /// The certify option is required only while certification is checked.
        /// </summary>
        private void cmbCertifySig_Validating(object sender, CancelEventArgs e)
        {
            string msg = null;
            if (chkCertifySig.Checked)
            {
                if (cmbCertifySig.SelectedIndex < 0)
                {
                    msg = PLM["SIGNING_ALERT_SELECT_VALID_OPTION"];
                    e.Cancel = true;
                }
            }
            errProvider.SetError(cmbCertifySig, msg);
        }

        /// <summary>
        /// With the new-field radio active, an entry and at least one page must be selected. The
        /// error is shown beside the visible-signature checkbox.
        /// </summary>
        private void rbNewSigField_Validating(object sender, CancelEventArgs e)
        {
            string msg = null;
            if (rbNewSigField.Enabled && rbNewSigField.Checked)
            {
                if (lstNewSigField.SelectedItems.Count > 0)
                {
                    if (lstPageSelection.SelectedItems.Count == 0)
                    {
                        msg = PLM["SIGNING_ALERT_NO_PAGE_SELECTED"];
                        e.Cancel = true;
                    }
                }
                else
                {
                    msg = PLM["SIGNING_ALERT_SELECT_PREF_SIG_LOC"];
                    e.Cancel = true;
                }
            }
            errProvider.SetError(chkvisibleSig, msg);
        }

        /// <summary>
        /// Clears the error that rbNewSigField_Validating places on the visible-signature checkbox,
        /// so it disappears after switching to blank fields.
        /// </summary>
        private void rbBlankSigField_Validating(object sender, CancelEventArgs e)
        {
            string msg = null;
            errProvider.SetError(chkvisibleSig, msg);
        }

        /// <summary>
        /// Clicks revalidate so the error icons follow the new choice.
        /// </summary>
        private void rbNewSigField_Click(object sender, EventArgs e)
        {
            ValidateChildren();
        }

        private void rbBlankSigField_Click(object sender, EventArgs e)
        {
            ValidateChildren();
        }

        private void lstBlankSigField_Click(object sender, EventArgs e)
        {
            ValidateChildren();
        }

        private void lstNewSigField_Click(object sender, EventArgs e)
        {
            ValidateChildren();
        }

        private void lstPageSelection_Click(object sender, EventArgs e)
        {
            ValidateChildren();
        }

        /// <summary>
        /// Skips changes caused by the whole form being disabled or enabled.
        /// </summary>
        private void lstNewSigField_EnabledChanged(object sender, EventArgs e)
        {
            if (_formEnabledChanging)
                return;
            // Enabling selects the first entry, if there is one, which loads its appearance and
            // pages through SelectedIndexChanged. Otherwise both selections are cleared.
            if (lstNewSigField.Enabled && lstNewSigField.Items.Count > 0)
                lstNewSigField.SelectedIndex = 0;
            else
            {
                lstNewSigField.ClearSelected();
                lstPageSelection.ClearSelected();
            }
        }

        private void PDFSnSSigningfrm_Validating(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// The error is cleared first, so a passing check leaves none. Only a certified, visible
        /// signature in a new field with an entry selected is checked further.
        /// </summary>
        private void lstNewSigField_Validating(object sender, CancelEventArgs e)
        {
            errProvider.SetError(lblPageSelection, null);
            if (!chkCertifySig.Checked)
                return;
            if (!chkvisibleSig.Checked)
                return;
            if (!rbNewSigField.Checked)
                return;
            if (lstNewSigField.SelectedItems.Count == 0)
                return;

            SignOnPages pages;
            if (lstNewSigField.SelectedIndex + 1 > _fixedsignature.Count)
            {
                pages = (_prefferedSignature[lstNewSigField.SelectedIndex - _fixedsignature.Count]).SignOnPages;
            }
            else
            {
                pages = (_fixedsignature[lstNewSigField.SelectedIndex]).SignOnPages;
            }
            // A certified signature in a new field may go on one page only. First and Last pass,
            // and All is refused. For any, a PageNos naming more than one page, such as "1,3", is
            // refused.
            switch (pages.PageType)
            {
                case PageType.First:
                    return;
                case PageType.Last:
                    return;
                case PageType.All:
                    errProvider.SetError(lblPageSelection, PLM["SIGNING_ALERT_CERTIFY_INVALID_PAGE_TYPE"]);
                    e.Cancel = true;
                    break;
                case PageType.any:
                    if (pages.PageNos.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length > 1)
                    {
                        errProvider.SetError(lblPageSelection, PLM["SIGNING_ALERT_CERTIFY_INVALID_PAGE_TYPE"]);
                        e.Cancel = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Revalidates so the signer error icon follows the selection.
        /// </summary>
        private void cmbSignerCert_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateChildren();
        }

        /// <summary>
        /// Builds a two-level tree of blank fields grouped by the first space-separated word of
        /// each name. A new group starts whenever that word differs from the previous field's, so
        /// "Approval 1", "Approval 2" and "Review" give an Approval group with two leaves and a
        /// Review group with one.
        /// </summary>
        private void EnumerateBlankSigField()
        {
            if (_sigFields != null)
            {
                _sigFields.Sort(delegate(PDFSnSLib.SignatureField S1, PDFSnSLib.SignatureField S2)
               {
                   return S1.Name.CompareTo(S2.Name);
               });

                string currentGroupName = string.Empty;
                TreeNode currentGroup = null;

                foreach (PDFSnSLib.SignatureField sigField in _sigFields)
                {
                    if (sigField is EmptySignatureField)
                    {
                        string[] sigNm = sigField.Name.Trim().Split(' ');
                        if (!currentGroupName.Equals(sigNm[0].Trim()))
                        {
                            currentGroupName = sigNm[0].Trim();
                            currentGroup = treeviewBlanckSignature.Nodes.Add(currentGroupName);
                            currentGroup.ToolTipText = currentGroupName;
                        }
                        // currentGroup is still null only when the first field's name is empty,
                        // since its first word then equals the initial empty group name, so such
                        // fields are skipped.
                        if (currentGroup != null)
                        {
                            TreeNode fieldNode = new TreeNode(sigField.Name.Trim());
                            fieldNode.Tag = sigField;
                            fieldNode.ToolTipText = sigField.Name.Trim();
                            currentGroup.Nodes.Add(fieldNode);
                        }
                    }
                }
                // A group with a single field is collapsed into a top-level leaf that takes the
                // field's text and Tag, so "Review" above becomes one checkable node.
                foreach (TreeNode groupNode in treeviewBlanckSignature.Nodes)
                {
                    if (groupNode.Nodes.Count == 1)
                    {
                        TreeNode node = (TreeNode)groupNode.Nodes[0].Clone();
                        groupNode.Nodes.Remove(groupNode.Nodes[0]);
                        groupNode.Text = node.Text;
                        groupNode.Tag = node.Tag;
                    }
                }
            }
            else
            {
                treeviewBlanckSignature.Enabled = false;
                rbBlankSigField.Enabled = false;
            }
        }

    
        /// <summary>
        /// Counts the checked direct children of the node.
        /// </summary>
        private int CheckedNodes(TreeNode nodes)
        {
            int count = 0;
            foreach (TreeNode node in nodes.Nodes)
            {
                if (node.Checked)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// In multi-field mode, checking a group checks all its children, and checking a child
        /// checks its parent. childCheked stops the parent's own AfterCheck from checking the
        /// siblings: with group G of A and B, checking A checks G but leaves B unchecked.
        /// Unchecking the last checked child unchecks the parent.
        /// </summary>
        private void treeviewBlanckSignature_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (!_isSignNSeal && !chkCertifySig.Checked)
            {
                if (e.Node.Nodes.Count > 0)
                {
                    if (e.Node.Checked == true)
                    {
                        if (childCheked == false)
                        {
                            foreach (TreeNode node in e.Node.Nodes)
                            {
                                if (node.Checked == false)
                                {
                                    node.Checked = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        childCheked = false;
                        foreach (TreeNode node in e.Node.Nodes)
                        {
                            if (node.Checked == true)
                            {
                                node.Checked = false;
                            }
                        }
                    }
                }
                else if (e.Node.Parent != null)
                {
                    if (CheckedNodes(e.Node.Parent) == 0)
                    {
                        e.Node.Parent.Checked = false;
                    }

                    if ((CheckedNodes(e.Node.Parent) > 0) && (e.Node.Parent.Checked == false))
                    {
                        childCheked = true;
                        e.Node.Parent.Checked = true;
                        treeviewBlanckSignature.SelectedNode = e.Node;
                    }
                }
                else if ((e.Node.Checked == true) && (e.Node.Parent == null) && (e.Node.Nodes.Count == 0))
                {
                    childCheked = true;
                }
                // The page list is rebuilt from the checked fields after every change.
                EnumiratePageSelection();
            }
            else if (e.Node.Checked && !_checkingTreeNode)
            {
                // For single selection, the checked node is remembered, the whole tree is cleared,
                // and the node is checked again. The _checkingTreeNode flag stops the AfterCheck
                // calls raised by CheckTreeNode from repeating this. childCheked tells the save
                // buttons that a field is checked.
                TreeNode currentNode = (TreeNode)e.Node.Clone();
                UncheckAllNodes(treeviewBlanckSignature.Nodes);
                CheckTreeNode(treeviewBlanckSignature.Nodes, currentNode);
                childCheked = true;
                EnumiratePageSelection();
            }
        }

        /// <summary>
        /// Unchecks the two levels the tree has. Each change raises AfterCheck.
        /// </summary>
        private void UncheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                    node.Checked = false;
                foreach (TreeNode childeNode in node.Nodes)
                {
                    if (childeNode.Checked)
                        childeNode.Checked = false;
                }
            }
        }

        /// <summary>
        /// Searches each level depth-first by node text, descending into a node's children only
        /// when that node does not match.
        /// </summary>
        private void CheckTreeNode(TreeNodeCollection nodes, TreeNode node)
        {
            foreach (TreeNode treeNode in nodes)
            {
                if (treeNode.Text.Equals(node.Text))
                {
                    // _checkingTreeNode stays true while the Checked changes below raise
                    // AfterCheck. Matching is by node text, so the first node with that text wins.
                    // Picking a group checks only its first field.
                    _checkingTreeNode = true;
                    treeNode.Checked = true;
                    if (treeNode.Parent != null)
                        treeNode.Parent.Checked = true;
                    if (treeNode.Nodes.Count > 0)
                        treeNode.Nodes[0].Checked = true;
                    _checkingTreeNode = false;
                    break;
                }
                else
                    CheckTreeNode(treeNode.Nodes, node);
            }
        }

        /// <summary>
        /// Rebuilds the page list as "Page n" rows, one per distinct first page of the checked
        /// fields, in tree order. For checked fields on pages 2, 2 and 5, the list shows "Page 2"
        /// and "Page 5". Rows are added but not selected.
        /// </summary>
        private void EnumiratePageSelection()
        {
            lstPageSelection.Items.Clear();
            foreach (TreeNode node in treeviewBlanckSignature.Nodes)
            {
                if (node.Nodes.Count > 0)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        if (child.Checked && !lstPageSelection.Items.Contains(PLM["MF_RB_BTN_PAGE"] + " " + ((PDFSnSLib.SignatureField)child.Tag).Position.Pages[0].ToString()))
                            lstPageSelection.Items.Add(PLM["MF_RB_BTN_PAGE"] + " " + ((PDFSnSLib.SignatureField)child.Tag).Position.Pages[0].ToString());
                    }
                }
                else if (node.Checked && !lstPageSelection.Items.Contains(PLM["MF_RB_BTN_PAGE"] + " " + ((PDFSnSLib.SignatureField)node.Tag).Position.Pages[0].ToString()))
                    lstPageSelection.Items.Add(PLM["MF_RB_BTN_PAGE"] + " " + ((PDFSnSLib.SignatureField)node.Tag).Position.Pages[0].ToString());
            }
        }

        /// <summary>
        /// Starts the main program from the Bin folder under the install path, passing FileName in
        /// quotes when set, then closes this form. Any failure is shown in a message box and the
        /// form stays open.
        /// </summary>
        private void btnOpenPdf_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(System.IO.Path.Combine(PDFSnSBizRules.PDFUtils.InstallPath, "Bin", "PDF Sign&Seal.exe"), string.IsNullOrEmpty(fileName) ? "" : "\"" + fileName + "\"");
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes the form with a Cancel result, so no settings are saved.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
    }
}
