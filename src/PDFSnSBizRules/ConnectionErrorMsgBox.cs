/*
 * Shows a fixed-size dialog when a license operation cannot reach the registration server, and
 * returns the user's choice of what to do next. The caller sets Operation before showing the form,
 * because the Load handler reads it to pick the manual-path wording. After the form closes, the
 * caller reads DialogAction together with DialogResult. Each button records its choice and closes
 * the form.
 */
using System;
using System.Windows.Forms;
using static PDFSnSBizRules.PDFSnSLicenseManager;
using PDFSnS;

namespace PDFSnSBizRules
{
	public class ConnectionErrorMsgBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// The user's choice. Cancel stores None.
		/// </summary>
		public enum Action
		{
			ConfigureProxy = 0,
			ManualActivation,
			None
		}

		PSSLanguageManager PLM = PSSLanguageManager.Instance;

		/// <summary>
		/// Read only in the Load handler, so it must be set before the form loads.
		/// </summary>
		LicenseOperation _Operation;

		/// <summary>
		/// Written only by the three button handlers. Closing with Escape or the title bar leaves
		/// the default, ConfigureProxy (0), so DialogResult is what tells whether a button was
		/// pressed.
		/// </summary>
		Action _DialogAction;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblConnectionError;
		private System.Windows.Forms.Label lblConfigureProxy;
		private System.Windows.Forms.Label lblManualActivation;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnManualActivation;
		private System.Windows.Forms.Button btnConfigureProxy;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

		public LicenseOperation Operation
		{
			set
			{
				_Operation = value;
			}
		}

		public Action DialogAction
		{
			get
			{
				return _DialogAction;
			}
		}

		#region WindowsFormDesigner generated code
		public ConnectionErrorMsgBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionErrorMsgBox));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblConnectionError = new System.Windows.Forms.Label();
			this.lblConfigureProxy = new System.Windows.Forms.Label();
			this.lblManualActivation = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnManualActivation = new System.Windows.Forms.Button();
			this.btnConfigureProxy = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = PDFSnSBizRules.Properties.Resources.warning;
			this.pictureBox1.Location = new System.Drawing.Point(3, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 46);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// lblConnectionError
			// 
			this.lblConnectionError.AutoSize = true;
			this.lblConnectionError.Location = new System.Drawing.Point(3, 3);
			this.lblConnectionError.Margin = new System.Windows.Forms.Padding(3);
			this.lblConnectionError.Name = "lblConnectionError";
			this.lblConnectionError.Size = new System.Drawing.Size(444, 26);
			this.lblConnectionError.TabIndex = 1;
			this.lblConnectionError.Text = "Unable to connect with the PDF Sign&&Seal Registration Server.  Please check your network connection.";
			// 
			// lblConfigureProxy
			// 
			this.lblConfigureProxy.AutoSize = true;
			this.lblConfigureProxy.Location = new System.Drawing.Point(3, 35);
			this.lblConfigureProxy.Margin = new System.Windows.Forms.Padding(3);
			this.lblConfigureProxy.Name = "lblConfigureProxy";
			this.lblConfigureProxy.Size = new System.Drawing.Size(471, 39);
			this.lblConfigureProxy.TabIndex = 2;
			this.lblConfigureProxy.Text = resources.GetString("lblConfigureProxy.Text");
			// 
			// lblManualActivation
			// 
			this.lblManualActivation.AutoSize = true;
			this.lblManualActivation.Location = new System.Drawing.Point(3, 83);
			this.lblManualActivation.Margin = new System.Windows.Forms.Padding(3);
			this.lblManualActivation.Name = "lblManualActivation";
			this.lblManualActivation.Size = new System.Drawing.Size(475, 26);
			this.lblManualActivation.TabIndex = 4;
			this.lblManualActivation.Text = "Alternatively you can register the product using a manual process by clicking the Manual Activation button below:";
			// 
			// btnCancel
			// 
			this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnCancel.Location = new System.Drawing.Point(248, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(63, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnManualActivation
			// 
			this.btnManualActivation.AutoSize = true;
			this.btnManualActivation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnManualActivation.Location = new System.Drawing.Point(140, 3);
			this.btnManualActivation.Name = "btnManualActivation";
			this.btnManualActivation.Size = new System.Drawing.Size(102, 23);
			this.btnManualActivation.TabIndex = 6;
			this.btnManualActivation.Text = "Manual Activation";
			this.btnManualActivation.UseVisualStyleBackColor = true;
			this.btnManualActivation.Click += new System.EventHandler(this.btnManualActivation_Click);
			// 
			// btnConfigureProxy
			// 
			this.btnConfigureProxy.AutoSize = true;
			this.btnConfigureProxy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnConfigureProxy.Location = new System.Drawing.Point(3, 3);
			this.btnConfigureProxy.Name = "btnConfigureProxy";
			this.btnConfigureProxy.Size = new System.Drawing.Size(131, 23);
			this.btnConfigureProxy.TabIndex = 7;
			this.btnConfigureProxy.Text = "Configure Proxy Settings";
			this.btnConfigureProxy.UseVisualStyleBackColor = true;
			this.btnConfigureProxy.Click += new System.EventHandler(this.btnConfigureProxy_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.1083F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 89.89169F));
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(564, 166);
			this.tableLayoutPanel1.TabIndex = 8;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this.lblConnectionError, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.lblConfigureProxy, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.lblManualActivation, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 3);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(60, 10);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 4;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(501, 151);
			this.tableLayoutPanel2.TabIndex = 1;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel3.AutoSize = true;
			this.tableLayoutPanel3.ColumnCount = 3;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 56F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
			this.tableLayoutPanel3.Controls.Add(this.btnConfigureProxy, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.btnCancel, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.btnManualActivation, 1, 0);
			this.tableLayoutPanel3.Location = new System.Drawing.Point(175, 119);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(0, 0, 9, 0);
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(323, 29);
			this.tableLayoutPanel3.TabIndex = 5;
			// 
			// ConnectionErrorMsgBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(564, 166);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectionErrorMsgBox";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PDFSign&Seal";
			this.Load += new System.EventHandler(this.ConnectionErrorMsgBox_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ConnectionErrorMsgBox_KeyPress);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Like the manual-activation button, this closes with OK. Callers tell the two apart only
		/// through DialogAction.
		/// </summary>
		private void btnConfigureProxy_Click(object sender, System.EventArgs e)
		{
			_DialogAction = Action.ConfigureProxy;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnManualActivation_Click(object sender, System.EventArgs e)
		{
			_DialogAction = Action.ManualActivation;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			_DialogAction = Action.None;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Replaces every designer text with a localized string from PLM. If Operation is neither
		/// Registring nor ReleasingCopyProtection, operationName stays empty, which leaves the
		/// manual button blank.
		/// </summary>
		private void ConnectionErrorMsgBox_Load(object sender, System.EventArgs e)
		{
			Text = PLM["MSG_TITLE"];
			String operationName = "";

			if(_Operation == LicenseOperation.Registring)
			{
				operationName = PLM["BTN_CEMSG_MANUAL_ACTIVATION"];
			}
			else if(_Operation == LicenseOperation.ReleasingCopyProtection)
			{
				operationName = PLM["BTN_CEMSG_MANUAL_REGISTRATION"];
			}

			lblConnectionError.Text = PLM["LBL_CEMSG_CONNECT_ERROR"];
			lblConfigureProxy.Text = PLM["LBL_CEMSG_CONFIGURE_PROXY"];
			// The sentence is built as part1 + " " + operationName + " " + part2.
			lblManualActivation.Text = PLM["LBL_CEMSG_MANUAL_ACTIVATION_1"] + " " + operationName + " " + PLM["LBL_CEMSG_MANUAL_ACTIVATION_2"];
			btnConfigureProxy.Text = PLM["BTN_CEMSG_CONFIGURE_PROXY"];
			btnManualActivation.Text = operationName;
			btnCancel.Text = PLM["SIGNING_BTN_CANCEL"];
		}

		/// <summary>
		/// Works because KeyPreview is on, so the form sees Escape before the focused button does.
		/// Closing a modal form this way makes ShowDialog return Cancel.
		/// </summary>
		private void ConnectionErrorMsgBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)Keys.Escape)
			{
				this.Close();
			}
		}
	}
}
