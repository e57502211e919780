/*
 * Lets the user choose whether to use a proxy, the IE or CUSTOM proxy type, and a custom address,
 * port, bypass flag and login, all kept in the ConnectionSettings of the shared preferences. The
 * Load handler copies those settings into the controls, and UpdateControls, rerun by every
 * CheckedChanged handler, enables only the fields the current choice uses. OK checks the port,
 * writes the choice back into the settings and saves the preferences; Cancel closes through its
 * designer DialogResult and writes nothing.
 */
using System;
using System.Windows.Forms;
using PDFSnS;
using PDFSnS.XML;

namespace PDFSnSBizRules
{
    /// <summary>
    /// Edits the proxy server part of the connection settings in the preferences and saves it on OK.
    /// </summary>
    public partial class PDFSnSLicenseProxyFrm : Form
    {
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public PDFSnSLicenseProxyFrm()
        {
            InitializeComponent();
            // Captions are looked up by key in the language manager and can only be set once
            // InitializeComponent has created the controls.
            this.Text = PLM["PROXY_TITLE"];
            this.chkUseProxy.Text = PLM["PROXY_CHK_USE_PROXY"];
            this.rbIE.Text = PLM["PROXY_RB_IE"];
            this.rbCustom.Text = PLM["PROXY_RB_CUSTOM"];
            this.lblAddress.Text = PLM["PROXY_LBL_ADDRESS"];
            this.lblPort.Text = PLM["PROXY_LBL_PORT"];
            this.chkByPass.Text = PLM["PROXY_CHK_BYPASS"];
            this.chkAuthentication.Text = PLM["PROXY_CHK_AUTHENTICATION"];
            this.lblUserId.Text = PLM["PROXY_LBL_USER_ID"];
            this.lblPassword.Text = PLM["PROXY_LBL_PASSWORD"];
            this.btnOK.Text = PLM["CSA_BTN_OK"];
            this.btnCancel.Text = PLM["BTN_CANCEL"];
        }

        private void PDFSnSLicenseProxyFrm_Load(object sender, EventArgs e)
        {
            ConnectionSettings settings = PreferencesSingleton.Instance.Preferences.ConnectionSettings;
            chkUseProxy.Checked = settings.UseProxy;
            // With no Proxy stored, or any type other than CUSTOM, the IE button ends up selected.
            rbCustom.Checked = settings.Proxy != null && settings.Proxy.Type == ProxyType.CUSTOM;
            rbIE.Checked = !rbCustom.Checked;

            // If Proxy or its CustomSettings is null, the address, port, bypass and login fields
            // keep their empty designer state.
            CustomSettings custom = settings.Proxy == null ? null : settings.Proxy.CustomSettings;
            if (custom != null)
            {
                txtAddress.Text = custom.Address;
                txtPort.Text = custom.Port.ToString();
                chkByPass.Checked = custom.ByPassProxy;
                if (custom.Authentication != null)
                {
                    chkAuthentication.Checked = custom.Authentication.Enabled;
                    txtUserId.Text = custom.Authentication.UserId;
                    txtPassword.Text = custom.Authentication.Password;
                }
            }
            // Setting Checked to the value a control already has raises no CheckedChanged, so this
            // call makes sure the enabled states match the loaded values.
            UpdateControls();
        }

        private void UpdateControls()
        {
            // With use proxy off, every field below is disabled whatever is selected; with it on
            // and IE selected, only the two radio buttons are enabled.
            rbIE.Enabled = rbCustom.Enabled = chkUseProxy.Checked;
            bool custom = chkUseProxy.Checked && rbCustom.Checked;
            txtAddress.Enabled = txtPort.Enabled = chkByPass.Enabled = chkAuthentication.Enabled = custom;
            // The login fields also need the authentication box checked, so custom with
            // authentication unchecked enables address, port, bypass and that box but not user id
            // and password.
            txtUserId.Enabled = txtPassword.Enabled = custom && chkAuthentication.Checked;
        }

        private void chkUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void rbCustom_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void chkAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int port = 0;
            // The port is parsed whenever the custom button is selected, even if use proxy is off
            // and the button is disabled; "8080" gives 8080, while empty or "abc" shows a warning,
            // focuses the box and returns before anything is written.
            if (rbCustom.Checked && !int.TryParse(txtPort.Text, out port))
            {
                MessageBox.Show(PLM["PROXY_MSG_INVALID_PORT"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPort.Focus();
                return;
            }

            ConnectionSettings settings = PreferencesSingleton.Instance.Preferences.ConnectionSettings;
            settings.UseProxy = chkUseProxy.Checked;
            // A missing Proxy is created so its Type can be set.
            if (settings.Proxy == null)
            {
                settings.Proxy = new Proxy();
            }
            settings.Proxy.Type = rbCustom.Checked ? ProxyType.CUSTOM : ProxyType.IE;

            // With IE chosen, any stored CustomSettings is left as it was, so the old custom
            // values show again the next time the form loads.
            if (rbCustom.Checked)
            {
                // A new CustomSettings replaces the old one; Authentication is always created, and
                // user id and password are stored as typed even when authentication is unchecked.
                CustomSettings custom = new CustomSettings();
                custom.Address = txtAddress.Text;
                custom.Port = port;
                custom.ByPassProxy = chkByPass.Checked;
                custom.Authentication = new Authentication();
                custom.Authentication.Enabled = chkAuthentication.Checked;
                custom.Authentication.UserId = txtUserId.Text;
                custom.Authentication.Password = txtPassword.Text;
                settings.Proxy.CustomSettings = custom;
            }

            // Save runs only after every field has been written, and the dialog then closes with
            // OK.
            PreferencesSingleton.Instance.Save();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
