/*
 * Edits the time-stamp server settings. On load it first selects the first entry of each combo
 * box, then overwrites the controls with values read from the configuration file. Toggling the
 * authentication or policy check box enables or disables the inputs that depend on it. OK
 * validates the fields, rereads the configuration file, copies the form values into it and saves
 * it before closing; a failure is shown in a message box and keeps the dialog open. Restore
 * Defaults changes only the controls, and Cancel has no handler, so neither writes anything.
 */
using Org.BouncyCastle.Asn1;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PdfSigner {
	public class FrmTimeStamp : Form {
		private System.ComponentModel.IContainer components;
		private ComboBox comboBoxTimeStampHashAhlgorithm;
		private Label label9;
		private CheckBox checkBoxTimeStampUseNonce;
		private CheckBox checkBoxTimeStampServerPolicy;
		private ComboBox comboBoxTimeStampServer;
		private Label labelTimeStampServer;
		private TextBox textBoxTimeStampServerPolicy;
		private CheckBox checkBoxTimeStampAuthentication;
		private TextBox textBoxTimeStampPassword;
		private Label labelTimeStampPassword;
		private Label labelTimeStampUsername;
		private TextBox textBoxTimeStampUserName;
		private Button buttonCancel;
		private Button buttonOK;
		private Button buttonRestoreDefaults;
		private GroupBox groupBox1;

		/// <summary>
		/// Runs before loadConfiguration, so these first-entry selections remain only where stored
		/// values do not replace them.
		/// </summary>
		private void setInitialValues() {
			try {
				comboBoxTimeStampServer.SelectedIndex = 0;
				comboBoxTimeStampHashAhlgorithm.SelectedIndex = 0;
			}
			catch {
			}
		}

		/// <summary>
		/// The designer starts the username, password and policy inputs disabled and unchecked.
		/// This keeps them in step once either check box changes, including when loadConfiguration
		/// sets Checked to a different value.
		/// </summary>
		private void interfaceCheck() {
			try {
				labelTimeStampUsername.Enabled = checkBoxTimeStampAuthentication.Checked;
				textBoxTimeStampUserName.Enabled = checkBoxTimeStampAuthentication.Checked;
				labelTimeStampPassword.Enabled = checkBoxTimeStampAuthentication.Checked;
				textBoxTimeStampPassword.Enabled = checkBoxTimeStampAuthentication.Checked;
				textBoxTimeStampServerPolicy.Enabled = checkBoxTimeStampServerPolicy.Checked;
			}
			catch {
			}
		}

		/// <summary>
		/// Touches only the controls; the file changes only if OK is pressed afterwards. Index 1
		/// selects the second hash entry, SHA256, while setInitialValues picks index 0.
		/// </summary>
		private void restoreDefaults() {
			try {
				comboBoxTimeStampServer.Text = Txt.TimeStamping.defaultTsaServer;
				checkBoxTimeStampAuthentication.Checked = false;
				textBoxTimeStampUserName.Clear();
				textBoxTimeStampPassword.Clear();
				checkBoxTimeStampServerPolicy.Checked = false;
				textBoxTimeStampServerPolicy.Clear();
				checkBoxTimeStampUseNonce.Checked = false;
				comboBoxTimeStampHashAhlgorithm.SelectedIndex = 1;
			}
			catch {
			}
		}

		/// <summary>
		/// Stops at the first invalid field and prefixes every message, giving for example "Invalid
		/// settings: Username cannot be empty." for buttonOK_Click to show. The password may stay
		/// empty even with authentication on.
		/// </summary>
		private void verifyConfiguration() {
			try {
				if (string.IsNullOrEmpty(comboBoxTimeStampServer.Text)) {
					throw new Exception("Time Stamp Server URL cannot be empty.");
				}
				try {
					// Only whether the constructor throws matters; relative text such as
					// "tsa/stamp" is rejected because this overload needs an absolute URI.
					Uri uri = new Uri(comboBoxTimeStampServer.Text);
				}
				catch (Exception ex) {
					throw new Exception("Time Stamp Server URL format is invalid: " + ex.Message);
				}

				if (checkBoxTimeStampAuthentication.Checked) {
					if (string.IsNullOrEmpty(textBoxTimeStampUserName.Text)) {
						throw new Exception("Username cannot be empty.");
					}
				}

				if (checkBoxTimeStampServerPolicy.Checked) {
					if (string.IsNullOrEmpty(textBoxTimeStampServerPolicy.Text)) {
						throw new Exception("Time Stamp Server Policy cannot be empty.");
					}
					try {
						DerObjectIdentifier oid = new DerObjectIdentifier(textBoxTimeStampServerPolicy.Text);
					}
					catch (Exception ex) {
						throw new Exception("Time Stamp Server Policy ID is not valid: " + ex.Message);
					}
				}
			}
			catch (Exception ex) {
				throw new Exception("Invalid settings: " + ex.Message);
			}
		}

		/// <summary>
		/// Reads the existing file first, then overwrites the time-stamp properties and writes it
		/// back. Username, password and policy text are stored even when their check boxes are off.
		/// </summary>
		private void saveConfiguration() {
			try {
				// Cargar la configuracion local.
				Settings _config = new Settings(Txt.defaultConfigurationFile);
				_config.ReadConfiguration();
				// Cargar la configuracion desde el formulario.
				_config.TimeStampServerURL = comboBoxTimeStampServer.Text;
				_config.TimeStampRequiresAuthentication = checkBoxTimeStampAuthentication.Checked;
				_config.TimeStampUserName = textBoxTimeStampUserName.Text;
				_config.TimeStampServerPassword = textBoxTimeStampPassword.Text;
				_config.TimeStampRequiresPolicy = checkBoxTimeStampServerPolicy.Checked;
				_config.TimeStampPolicy = textBoxTimeStampServerPolicy.Text;
				_config.TimeStampUseNonce = checkBoxTimeStampUseNonce.Checked;
				_config.TimeStampHashAlgorithm = comboBoxTimeStampHashAhlgorithm.Text;
				// Guardar la configuracion en el archivo de configuracion.
				_config.SaveConfiguration();
			}
			catch (Exception ex) {
				throw new Exception("Error on saving configuration: " + ex.Message);
			}
		}

		/// <summary>
		/// Fields assigned before a failure keep their new values; the wrapped error reaches
		/// FrmTimeStamp_Load.
		/// </summary>
		private void loadConfiguration() {
			try {
				// Cargar la configuracion local.
				Settings _config = new Settings(Txt.defaultConfigurationFile);
				_config.ReadConfiguration();
				// Cargar la configuracion en el formulario.
				comboBoxTimeStampServer.Text = _config.TimeStampServerURL;
				checkBoxTimeStampAuthentication.Checked = _config.TimeStampRequiresAuthentication;
				textBoxTimeStampUserName.Text = _config.TimeStampUserName;
				textBoxTimeStampPassword.Text = _config.TimeStampServerPassword;
				checkBoxTimeStampServerPolicy.Checked = _config.TimeStampRequiresPolicy;
				textBoxTimeStampServerPolicy.Text = _config.TimeStampPolicy;
				checkBoxTimeStampUseNonce.Checked = _config.TimeStampUseNonce;
				comboBoxTimeStampHashAhlgorithm.Text = _config.TimeStampHashAlgorithm;
			}
			catch (Exception ex) {
				throw new Exception("Error on reading configuration: " + ex.Message);
			}
		}

		public FrmTimeStamp() {
			InitializeComponent();
		}

		/// <summary>
		/// Order matters: default selections first, then stored values over them.
		/// </summary>
		private void FrmTimeStamp_Load(object sender, EventArgs e) {
			try {
				setInitialValues();
				loadConfiguration();
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Shared by the authentication and policy check boxes.
		/// </summary>
		private void checkBoxInterfaceCheck_CheckedChanged(object sender, EventArgs e) {
			try {
				interfaceCheck();
			}
			catch {
			}
		}

		private void buttonRestoreDefaults_Click(object sender, EventArgs e) {
			try {
				// Asks for confirmation first, since the current edits are overwritten.
				DialogResult dr = MessageBox.Show("Are you sure you want to restore default values?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (dr == DialogResult.Yes) {
					restoreDefaults();
					MessageBox.Show("Default values was loaded.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The dialog closes only if validation and saving both succeed; otherwise the edits stay
		/// for correction.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e) {
			try {
				verifyConfiguration();
				saveConfiguration();
				Close();
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message, Txt.MsgBox.warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The server combo box is editable, so any URL can be typed besides the three listed,
		/// while the hash box is a fixed drop-down list. Cancel closes through CancelButton and its
		/// DialogResult, not a handler.
		/// </summary>
		private void InitializeComponent() {
			this.comboBoxTimeStampHashAhlgorithm = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.checkBoxTimeStampUseNonce = new System.Windows.Forms.CheckBox();
			this.checkBoxTimeStampServerPolicy = new System.Windows.Forms.CheckBox();
			this.comboBoxTimeStampServer = new System.Windows.Forms.ComboBox();
			this.labelTimeStampServer = new System.Windows.Forms.Label();
			this.textBoxTimeStampServerPolicy = new System.Windows.Forms.TextBox();
			this.checkBoxTimeStampAuthentication = new System.Windows.Forms.CheckBox();
			this.textBoxTimeStampPassword = new System.Windows.Forms.TextBox();
			this.labelTimeStampPassword = new System.Windows.Forms.Label();
			this.labelTimeStampUsername = new System.Windows.Forms.Label();
			this.textBoxTimeStampUserName = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonRestoreDefaults = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxTimeStampHashAhlgorithm
			// 
			this.comboBoxTimeStampHashAhlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTimeStampHashAhlgorithm.FormattingEnabled = true;
			this.comboBoxTimeStampHashAhlgorithm.Items.AddRange(new object[] {
            "SHA1",
            "SHA256",
            "SHA512"});
			this.comboBoxTimeStampHashAhlgorithm.Location = new System.Drawing.Point(240, 165);
			this.comboBoxTimeStampHashAhlgorithm.Margin = new System.Windows.Forms.Padding(4);
			this.comboBoxTimeStampHashAhlgorithm.Name = "comboBoxTimeStampHashAhlgorithm";
			this.comboBoxTimeStampHashAhlgorithm.Size = new System.Drawing.Size(160, 24);
			this.comboBoxTimeStampHashAhlgorithm.TabIndex = 11;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(19, 170);
			this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(215, 17);
			this.label9.TabIndex = 10;
			this.label9.Text = "Hash algorithm used for request:";
			// 
			// checkBoxTimeStampUseNonce
			// 
			this.checkBoxTimeStampUseNonce.AutoSize = true;
			this.checkBoxTimeStampUseNonce.Location = new System.Drawing.Point(468, 132);
			this.checkBoxTimeStampUseNonce.Margin = new System.Windows.Forms.Padding(4);
			this.checkBoxTimeStampUseNonce.Name = "checkBoxTimeStampUseNonce";
			this.checkBoxTimeStampUseNonce.Size = new System.Drawing.Size(108, 21);
			this.checkBoxTimeStampUseNonce.TabIndex = 9;
			this.checkBoxTimeStampUseNonce.Text = "Use NONCE";
			this.checkBoxTimeStampUseNonce.UseVisualStyleBackColor = true;
			// 
			// checkBoxTimeStampServerPolicy
			// 
			this.checkBoxTimeStampServerPolicy.AutoSize = true;
			this.checkBoxTimeStampServerPolicy.Location = new System.Drawing.Point(21, 133);
			this.checkBoxTimeStampServerPolicy.Margin = new System.Windows.Forms.Padding(4);
			this.checkBoxTimeStampServerPolicy.Name = "checkBoxTimeStampServerPolicy";
			this.checkBoxTimeStampServerPolicy.Size = new System.Drawing.Size(196, 21);
			this.checkBoxTimeStampServerPolicy.TabIndex = 7;
			this.checkBoxTimeStampServerPolicy.Text = "Time Stamp Server Policy:";
			this.checkBoxTimeStampServerPolicy.UseVisualStyleBackColor = true;
			this.checkBoxTimeStampServerPolicy.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
			// 
			// comboBoxTimeStampServer
			// 
			this.comboBoxTimeStampServer.FormattingEnabled = true;
			this.comboBoxTimeStampServer.Items.AddRange(new object[] {
            "http://ca.signfiles.com/TSAServer.aspx",
            "http://timestamp.entrust.net/TSS/RFC3161sha2TS",
            "http://timestamp.comodoca.com/rfc3161"});
			this.comboBoxTimeStampServer.Location = new System.Drawing.Point(192, 23);
			this.comboBoxTimeStampServer.Margin = new System.Windows.Forms.Padding(4);
			this.comboBoxTimeStampServer.Name = "comboBoxTimeStampServer";
			this.comboBoxTimeStampServer.Size = new System.Drawing.Size(384, 24);
			this.comboBoxTimeStampServer.TabIndex = 1;
			// 
			// labelTimeStampServer
			// 
			this.labelTimeStampServer.AutoSize = true;
			this.labelTimeStampServer.Location = new System.Drawing.Point(17, 27);
			this.labelTimeStampServer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelTimeStampServer.Name = "labelTimeStampServer";
			this.labelTimeStampServer.Size = new System.Drawing.Size(165, 17);
			this.labelTimeStampServer.TabIndex = 0;
			this.labelTimeStampServer.Text = "Time Stamp Server URL:";
			// 
			// textBoxTimeStampServerPolicy
			// 
			this.textBoxTimeStampServerPolicy.Enabled = false;
			this.textBoxTimeStampServerPolicy.Location = new System.Drawing.Point(240, 129);
			this.textBoxTimeStampServerPolicy.Margin = new System.Windows.Forms.Padding(4);
			this.textBoxTimeStampServerPolicy.Name = "textBoxTimeStampServerPolicy";
			this.textBoxTimeStampServerPolicy.Size = new System.Drawing.Size(216, 22);
			this.textBoxTimeStampServerPolicy.TabIndex = 8;
			// 
			// checkBoxTimeStampAuthentication
			// 
			this.checkBoxTimeStampAuthentication.AutoSize = true;
			this.checkBoxTimeStampAuthentication.Location = new System.Drawing.Point(21, 57);
			this.checkBoxTimeStampAuthentication.Margin = new System.Windows.Forms.Padding(4);
			this.checkBoxTimeStampAuthentication.Name = "checkBoxTimeStampAuthentication";
			this.checkBoxTimeStampAuthentication.Size = new System.Drawing.Size(300, 21);
			this.checkBoxTimeStampAuthentication.TabIndex = 2;
			this.checkBoxTimeStampAuthentication.Text = "Time Stamp Server requires authentication";
			this.checkBoxTimeStampAuthentication.UseVisualStyleBackColor = true;
			this.checkBoxTimeStampAuthentication.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
			// 
			// textBoxTimeStampPassword
			// 
			this.textBoxTimeStampPassword.Enabled = false;
			this.textBoxTimeStampPassword.Location = new System.Drawing.Point(400, 86);
			this.textBoxTimeStampPassword.Margin = new System.Windows.Forms.Padding(4);
			this.textBoxTimeStampPassword.Name = "textBoxTimeStampPassword";
			this.textBoxTimeStampPassword.Size = new System.Drawing.Size(176, 22);
			this.textBoxTimeStampPassword.TabIndex = 6;
			this.textBoxTimeStampPassword.UseSystemPasswordChar = true;
			// 
			// labelTimeStampPassword
			// 
			this.labelTimeStampPassword.AutoSize = true;
			this.labelTimeStampPassword.Enabled = false;
			this.labelTimeStampPassword.Location = new System.Drawing.Point(319, 90);
			this.labelTimeStampPassword.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelTimeStampPassword.Name = "labelTimeStampPassword";
			this.labelTimeStampPassword.Size = new System.Drawing.Size(73, 17);
			this.labelTimeStampPassword.TabIndex = 5;
			this.labelTimeStampPassword.Text = "Password:";
			// 
			// labelTimeStampUsername
			// 
			this.labelTimeStampUsername.AutoSize = true;
			this.labelTimeStampUsername.Enabled = false;
			this.labelTimeStampUsername.Location = new System.Drawing.Point(44, 90);
			this.labelTimeStampUsername.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelTimeStampUsername.Name = "labelTimeStampUsername";
			this.labelTimeStampUsername.Size = new System.Drawing.Size(77, 17);
			this.labelTimeStampUsername.TabIndex = 3;
			this.labelTimeStampUsername.Text = "Username:";
			// 
			// textBoxTimeStampUserName
			// 
			this.textBoxTimeStampUserName.Enabled = false;
			this.textBoxTimeStampUserName.Location = new System.Drawing.Point(124, 86);
			this.textBoxTimeStampUserName.Margin = new System.Windows.Forms.Padding(4);
			this.textBoxTimeStampUserName.Name = "textBoxTimeStampUserName";
			this.textBoxTimeStampUserName.Size = new System.Drawing.Size(176, 22);
			this.textBoxTimeStampUserName.TabIndex = 4;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(493, 236);
			this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 28);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(388, 236);
			this.buttonOK.Margin = new System.Windows.Forms.Padding(4);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(97, 28);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonRestoreDefaults
			// 
			this.buttonRestoreDefaults.Location = new System.Drawing.Point(35, 236);
			this.buttonRestoreDefaults.Margin = new System.Windows.Forms.Padding(4);
			this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
			this.buttonRestoreDefaults.Size = new System.Drawing.Size(164, 28);
			this.buttonRestoreDefaults.TabIndex = 1;
			this.buttonRestoreDefaults.Text = "Restore Defaults";
			this.buttonRestoreDefaults.UseVisualStyleBackColor = true;
			this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelTimeStampServer);
			this.groupBox1.Controls.Add(this.comboBoxTimeStampServer);
			this.groupBox1.Controls.Add(this.checkBoxTimeStampServerPolicy);
			this.groupBox1.Controls.Add(this.checkBoxTimeStampUseNonce);
			this.groupBox1.Controls.Add(this.checkBoxTimeStampAuthentication);
			this.groupBox1.Controls.Add(this.textBoxTimeStampPassword);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.labelTimeStampPassword);
			this.groupBox1.Controls.Add(this.comboBoxTimeStampHashAhlgorithm);
			this.groupBox1.Controls.Add(this.labelTimeStampUsername);
			this.groupBox1.Controls.Add(this.textBoxTimeStampServerPolicy);
			this.groupBox1.Controls.Add(this.textBoxTimeStampUserName);
			this.groupBox1.Location = new System.Drawing.Point(15, 6);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox1.Size = new System.Drawing.Size(596, 212);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// FrmTimeStamp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(621, 284);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonRestoreDefaults);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmTimeStamp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Time Stamping";
			this.Load += new System.EventHandler(this.FrmTimeStamp_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
