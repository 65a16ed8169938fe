/*
 * Edits the FTP server, credentials and passive-mode flag kept in the shared configuration file.
 * Loading fills the fields from the stored settings, OK validates the server text and writes all
 * four values back, and Cancel closes without saving. Restore Defaults only clears the fields on
 * screen, and nothing is stored until OK succeeds.
 */
using System;
using System.Windows.Forms;

namespace PdfSigner {
	public class FrmFtp : Form {
		private System.ComponentModel.IContainer components;
		private Label labelFtpServer;
		private TextBox textBoxFtpServer;
		private Label labelFtpUsername;
		private TextBox textBoxFtpUsername;
		private Label labelFtpPassword;
		private TextBox textBoxFtpPassword;
		private CheckBox checkBoxFtpUsePassiveMode;
		private Button buttonCancel;
		private Button buttonOK;
		private Button buttonRestoreDefaults;
		private GroupBox groupBox1;

		private void restoreDefaults() {
			try {
				textBoxFtpServer.Clear();
				textBoxFtpUsername.Clear();
				textBoxFtpPassword.Clear();
				checkBoxFtpUsePassiveMode.Checked = false;
			}
			catch {
			}
		}

		/// <summary>
		/// Only the server is checked, so username and password may be empty.
		/// </summary>
		private void verifyConfiguration() {
			try {
				if (string.IsNullOrEmpty(textBoxFtpServer.Text)) {
					throw new Exception("FTP Server cannot be empty.");
				}
				try {
					Uri uri = new Uri("ftp://" + textBoxFtpServer.Text + "/");
				}
				catch (Exception ex) {
					throw new Exception("FTP Server format is invalid: " + ex.Message);
				}
			}
			catch (Exception ex) {
				throw new Exception("Invalid settings: " + ex.Message);
			}
		}

		/// <summary>
		/// Reads the file first so that settings owned by other forms are kept when only the FTP
		/// values are replaced.
		/// </summary>
		private void saveConfiguration() {
			try {
				Settings _config = new Settings(Txt.defaultConfigurationFile);
				_config.ReadConfiguration();
				_config.FtpServer = textBoxFtpServer.Text;
				_config.FtpUsername = textBoxFtpUsername.Text;
				_config.FtpPassword = textBoxFtpPassword.Text;
				_config.FtpUsePassiveMode = checkBoxFtpUsePassiveMode.Checked;
				_config.SaveConfiguration();
			}
			catch (Exception ex) {
				throw new Exception("Error on saving configuration: " + ex.Message);
			}
		}

		private void loadConfiguration() {
			try {
				Settings _config = new Settings(Txt.defaultConfigurationFile);
				_config.ReadConfiguration();
				textBoxFtpServer.Text = _config.FtpServer;
				textBoxFtpUsername.Text = _config.FtpUsername;
				textBoxFtpPassword.Text = _config.FtpPassword;
				checkBoxFtpUsePassiveMode.Checked = _config.FtpUsePassiveMode;
			}
			catch (Exception ex) {
				throw new Exception("Error on reading configuration: " + ex.Message);
			}
		}

		public FrmFtp() {
			InitializeComponent();
		}

		private void FrmFtp_Load(object sender, EventArgs e) {
			try {
				loadConfiguration();
			}
			catch (Exception ex) {
				// A read failure is reported, but the form stays open with any fields that were
				// set before the failure.
				MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonRestoreDefaults_Click(object sender, EventArgs e) {
			try {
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

		private void buttonOK_Click(object sender, EventArgs e) {
			try {
				verifyConfiguration();
				saveConfiguration();
				// The dialog closes only after validation and saving both succeed. Otherwise the
				// warning is shown and the entries stay for correction.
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

		private void InitializeComponent() {
			this.labelFtpServer = new System.Windows.Forms.Label();
			this.textBoxFtpServer = new System.Windows.Forms.TextBox();
			this.labelFtpUsername = new System.Windows.Forms.Label();
			this.textBoxFtpUsername = new System.Windows.Forms.TextBox();
			this.labelFtpPassword = new System.Windows.Forms.Label();
			this.textBoxFtpPassword = new System.Windows.Forms.TextBox();
			this.checkBoxFtpUsePassiveMode = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonRestoreDefaults = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelFtpServer
			// 
			this.labelFtpServer.AutoSize = true;
			this.labelFtpServer.Location = new System.Drawing.Point(17, 27);
			this.labelFtpServer.Name = "labelFtpServer";
			this.labelFtpServer.Text = "FTP Server (host:port/folder):";
			// 
			// textBoxFtpServer
			// 
			this.textBoxFtpServer.Location = new System.Drawing.Point(220, 23);
			this.textBoxFtpServer.Name = "textBoxFtpServer";
			this.textBoxFtpServer.Size = new System.Drawing.Size(300, 22);
			this.textBoxFtpServer.TabIndex = 1;
			// 
			// labelFtpUsername
			// 
			this.labelFtpUsername.AutoSize = true;
			this.labelFtpUsername.Location = new System.Drawing.Point(17, 62);
			this.labelFtpUsername.Name = "labelFtpUsername";
			this.labelFtpUsername.Text = "Username:";
			// 
			// textBoxFtpUsername
			// 
			this.textBoxFtpUsername.Location = new System.Drawing.Point(220, 58);
			this.textBoxFtpUsername.Name = "textBoxFtpUsername";
			this.textBoxFtpUsername.Size = new System.Drawing.Size(300, 22);
			this.textBoxFtpUsername.TabIndex = 2;
			// 
			// labelFtpPassword
			// 
			this.labelFtpPassword.AutoSize = true;
			this.labelFtpPassword.Location = new System.Drawing.Point(17, 97);
			this.labelFtpPassword.Name = "labelFtpPassword";
			this.labelFtpPassword.Text = "Password:";
			// 
			// textBoxFtpPassword
			// 
			this.textBoxFtpPassword.Location = new System.Drawing.Point(220, 93);
			this.textBoxFtpPassword.Name = "textBoxFtpPassword";
			this.textBoxFtpPassword.Size = new System.Drawing.Size(300, 22);
			this.textBoxFtpPassword.TabIndex = 3;
			this.textBoxFtpPassword.UseSystemPasswordChar = true;
			// 
			// checkBoxFtpUsePassiveMode
			// 
			this.checkBoxFtpUsePassiveMode.AutoSize = true;
			this.checkBoxFtpUsePassiveMode.Location = new System.Drawing.Point(20, 130);
			this.checkBoxFtpUsePassiveMode.Name = "checkBoxFtpUsePassiveMode";
			this.checkBoxFtpUsePassiveMode.TabIndex = 4;
			this.checkBoxFtpUsePassiveMode.Text = "Use passive mode";
			this.checkBoxFtpUsePassiveMode.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(453, 190);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 28);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(348, 190);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(97, 28);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonRestoreDefaults
			// 
			this.buttonRestoreDefaults.Location = new System.Drawing.Point(15, 190);
			this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
			this.buttonRestoreDefaults.Size = new System.Drawing.Size(164, 28);
			this.buttonRestoreDefaults.TabIndex = 1;
			this.buttonRestoreDefaults.Text = "Restore Defaults";
			this.buttonRestoreDefaults.UseVisualStyleBackColor = true;
			this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelFtpServer);
			this.groupBox1.Controls.Add(this.textBoxFtpServer);
			this.groupBox1.Controls.Add(this.labelFtpUsername);
			this.groupBox1.Controls.Add(this.textBoxFtpUsername);
			this.groupBox1.Controls.Add(this.labelFtpPassword);
			this.groupBox1.Controls.Add(this.textBoxFtpPassword);
			this.groupBox1.Controls.Add(this.checkBoxFtpUsePassiveMode);
			this.groupBox1.Location = new System.Drawing.Point(15, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(535, 170);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "FTP Settings";
			// 
			// FrmFtp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(565, 232);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonRestoreDefaults);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmFtp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FTP Settings";
			this.Load += new System.EventHandler(this.FrmFtp_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
