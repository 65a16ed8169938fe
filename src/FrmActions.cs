/*
 * Edits three settings in the configuration file: a backup folder, an error folder and whether the
 * source file is deleted after signing. Loading the form reads the file into the controls. OK
 * checks the folders, then writes the controls back and closes; any failure is shown in a warning
 * box and leaves the form open. Cancel closes through CancelButton without writing, and Restore
 * Defaults only clears the controls until OK saves them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PdfSigner {
	public class FrmActions : Form {
		private System.ComponentModel.IContainer components;
		private Label labelBackupFolder;
		private TextBox textBoxBackupFolder;
		private Button buttonSelectBackupFolder;
		private Label labelErrorFolder;
		private TextBox textBoxErrorFolder;
		private Button buttonSelectErrorFolder;
		private CheckBox checkBoxDeleteFileAfterSignature;
		private Button buttonCancel;
		private Button buttonOK;
		private Button buttonRestoreDefaults;
		private GroupBox groupBox1;

		private void restoreDefaults() {
			try {
				textBoxBackupFolder.Clear();
				textBoxErrorFolder.Clear();
				checkBoxDeleteFileAfterSignature.Checked = false;
			}
			catch {
			}
		}

		/// <summary>
		/// An empty folder is accepted; only a non-empty path to a missing folder fails, e.g. a
		/// missing backup path yields "Invalid settings: Backup folder not exists."
		/// </summary>
		private void verifyConfiguration() {
			try {
				if (!string.IsNullOrEmpty(textBoxBackupFolder.Text) && !Directory.Exists(textBoxBackupFolder.Text)) {
					throw new Exception("Backup folder not exists.");
				}
				if (!string.IsNullOrEmpty(textBoxErrorFolder.Text) && !Directory.Exists(textBoxErrorFolder.Text)) {
					throw new Exception("Error folder not exists.");
				}
			}
			catch (Exception ex) {
				throw new Exception("Invalid settings: " + ex.Message);
			}
		}

		/// <summary>
		/// Starts from the values read from the file, so in the saved object only the three fields
		/// set here differ from what was read.
		/// </summary>
		private void saveConfiguration() {
			try {
				Settings _config = new Settings(Txt.defaultConfigurationFile);
				_config.ReadConfiguration();
				_config.BackupFolder = textBoxBackupFolder.Text;
				_config.ErrorFolder = textBoxErrorFolder.Text;
				_config.DeleteFileAfterSignature = checkBoxDeleteFileAfterSignature.Checked;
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
				textBoxBackupFolder.Text = _config.BackupFolder;
				textBoxErrorFolder.Text = _config.ErrorFolder;
				checkBoxDeleteFileAfterSignature.Checked = _config.DeleteFileAfterSignature;
			}
			catch (Exception ex) {
				throw new Exception("Error on reading configuration: " + ex.Message);
			}
		}

		/// <summary>
		/// The dialog opens at the folder already typed, and the text box changes only when the
		/// user confirms with OK.
		/// </summary>
		private void selectFolder(TextBox textBox) {
			FolderBrowserDialog fd = new FolderBrowserDialog();
			fd.SelectedPath = textBox.Text;
			if (fd.ShowDialog() == DialogResult.OK) {
				textBox.Text = fd.SelectedPath;
			}
		}

		public FrmActions() {
			InitializeComponent();
		}

		/// <summary>
		/// A reading error is reported here, not rethrown, so the form still opens with the
		/// controls at their designer values.
		/// </summary>
		private void FrmActions_Load(object sender, EventArgs e) {
			try {
				loadConfiguration();
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void buttonSelectBackupFolder_Click(object sender, EventArgs e) {
			selectFolder(textBoxBackupFolder);
		}

		private void buttonSelectErrorFolder_Click(object sender, EventArgs e) {
			selectFolder(textBoxErrorFolder);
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

		/// <summary>
		/// Validation runs before saving so a bad folder is never written; Close is reached only
		/// when both succeed.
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

		private void InitializeComponent() {
			this.labelBackupFolder = new System.Windows.Forms.Label();
			this.textBoxBackupFolder = new System.Windows.Forms.TextBox();
			this.buttonSelectBackupFolder = new System.Windows.Forms.Button();
			this.labelErrorFolder = new System.Windows.Forms.Label();
			this.textBoxErrorFolder = new System.Windows.Forms.TextBox();
			this.buttonSelectErrorFolder = new System.Windows.Forms.Button();
			this.checkBoxDeleteFileAfterSignature = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonRestoreDefaults = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelBackupFolder
			// 
			this.labelBackupFolder.AutoSize = true;
			this.labelBackupFolder.Location = new System.Drawing.Point(17, 27);
			this.labelBackupFolder.Name = "labelBackupFolder";
			this.labelBackupFolder.Text = "Backup the source files to the folder:";
			// 
			// textBoxBackupFolder
			// 
			this.textBoxBackupFolder.Location = new System.Drawing.Point(20, 50);
			this.textBoxBackupFolder.Name = "textBoxBackupFolder";
			this.textBoxBackupFolder.Size = new System.Drawing.Size(420, 22);
			this.textBoxBackupFolder.TabIndex = 1;
			// 
			// buttonSelectBackupFolder
			// 
			this.buttonSelectBackupFolder.Location = new System.Drawing.Point(448, 48);
			this.buttonSelectBackupFolder.Name = "buttonSelectBackupFolder";
			this.buttonSelectBackupFolder.Size = new System.Drawing.Size(70, 26);
			this.buttonSelectBackupFolder.TabIndex = 2;
			this.buttonSelectBackupFolder.Text = "...";
			this.buttonSelectBackupFolder.UseVisualStyleBackColor = true;
			this.buttonSelectBackupFolder.Click += new System.EventHandler(this.buttonSelectBackupFolder_Click);
			// 
			// labelErrorFolder
			// 
			this.labelErrorFolder.AutoSize = true;
			this.labelErrorFolder.Location = new System.Drawing.Point(17, 85);
			this.labelErrorFolder.Name = "labelErrorFolder";
			this.labelErrorFolder.Text = "Move the files that cannot be signed to the folder:";
			// 
			// textBoxErrorFolder
			// 
			this.textBoxErrorFolder.Location = new System.Drawing.Point(20, 108);
			this.textBoxErrorFolder.Name = "textBoxErrorFolder";
			this.textBoxErrorFolder.Size = new System.Drawing.Size(420, 22);
			this.textBoxErrorFolder.TabIndex = 3;
			// 
			// buttonSelectErrorFolder
			// 
			this.buttonSelectErrorFolder.Location = new System.Drawing.Point(448, 106);
			this.buttonSelectErrorFolder.Name = "buttonSelectErrorFolder";
			this.buttonSelectErrorFolder.Size = new System.Drawing.Size(70, 26);
			this.buttonSelectErrorFolder.TabIndex = 4;
			this.buttonSelectErrorFolder.Text = "...";
			this.buttonSelectErrorFolder.UseVisualStyleBackColor = true;
			this.buttonSelectErrorFolder.Click += new System.EventHandler(this.buttonSelectErrorFolder_Click);
			// 
			// checkBoxDeleteFileAfterSignature
			// 
			this.checkBoxDeleteFileAfterSignature.AutoSize = true;
			this.checkBoxDeleteFileAfterSignature.Location = new System.Drawing.Point(20, 145);
			this.checkBoxDeleteFileAfterSignature.Name = "checkBoxDeleteFileAfterSignature";
			this.checkBoxDeleteFileAfterSignature.TabIndex = 5;
			this.checkBoxDeleteFileAfterSignature.Text = "Delete the source file after signing";
			this.checkBoxDeleteFileAfterSignature.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(453, 200);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 28);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(348, 200);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(97, 28);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonRestoreDefaults
			// 
			this.buttonRestoreDefaults.Location = new System.Drawing.Point(15, 200);
			this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
			this.buttonRestoreDefaults.Size = new System.Drawing.Size(164, 28);
			this.buttonRestoreDefaults.TabIndex = 1;
			this.buttonRestoreDefaults.Text = "Restore Defaults";
			this.buttonRestoreDefaults.UseVisualStyleBackColor = true;
			this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelBackupFolder);
			this.groupBox1.Controls.Add(this.textBoxBackupFolder);
			this.groupBox1.Controls.Add(this.buttonSelectBackupFolder);
			this.groupBox1.Controls.Add(this.labelErrorFolder);
			this.groupBox1.Controls.Add(this.textBoxErrorFolder);
			this.groupBox1.Controls.Add(this.buttonSelectErrorFolder);
			this.groupBox1.Controls.Add(this.checkBoxDeleteFileAfterSignature);
			this.groupBox1.Location = new System.Drawing.Point(15, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(535, 180);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Additional Actions";
			// 
			// FrmActions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(565, 242);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonRestoreDefaults);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmActions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Additional Actions";
			this.Load += new System.EventHandler(this.FrmActions_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
