/*
 * Collects a license code (at most 20 characters) and a name, and on Register passes both to a
 * Registration built from the application's product name and version. A true result shows a
 * thank-you and closes the form. A false result shows a warning and keeps the form open, and any
 * exception is shown as an error. Enter presses Register and Escape presses Cancel.
 */
using System;
using System.Windows.Forms;

namespace PdfSigner {
	public class FrmRegistration : Form {
		private System.ComponentModel.IContainer components;
		private Label labelLicenseCode;
		private TextBox textBoxLicenseCode;
		private Label labelUserName;
		private TextBox textBoxUserName;
		private Button buttonCancel;
		private Button buttonRegister;

		public FrmRegistration() {
			InitializeComponent();
		}

		private void buttonRegister_Click(object sender, EventArgs e) {
			try {
				Registration registration = new Registration(Application.ProductName, Application.ProductVersion);
				// Both fields are trimmed first, so stray spaces around pasted text never reach
				// the check.
				if (registration.RegisterLibrary(textBoxLicenseCode.Text.Trim(), textBoxUserName.Text.Trim())) {
					MessageBox.Show("The product was registered succesfully. Thank you.", Txt.MsgBox.registration, MessageBoxButtons.OK, MessageBoxIcon.Information);
					Close();
				}
				else {
					MessageBox.Show("The license code is not valid.", Txt.MsgBox.registration, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.labelLicenseCode = new System.Windows.Forms.Label();
			this.textBoxLicenseCode = new System.Windows.Forms.TextBox();
			this.labelUserName = new System.Windows.Forms.Label();
			this.textBoxUserName = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonRegister = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelLicenseCode
			// 
			this.labelLicenseCode.AutoSize = true;
			this.labelLicenseCode.Location = new System.Drawing.Point(15, 20);
			this.labelLicenseCode.Name = "labelLicenseCode";
			this.labelLicenseCode.Text = "License code:";
			// 
			// textBoxLicenseCode
			// 
			this.textBoxLicenseCode.Location = new System.Drawing.Point(130, 16);
			this.textBoxLicenseCode.MaxLength = 20;
			this.textBoxLicenseCode.Name = "textBoxLicenseCode";
			this.textBoxLicenseCode.Size = new System.Drawing.Size(250, 22);
			this.textBoxLicenseCode.TabIndex = 0;
			// 
			// labelUserName
			// 
			this.labelUserName.AutoSize = true;
			this.labelUserName.Location = new System.Drawing.Point(15, 55);
			this.labelUserName.Name = "labelUserName";
			this.labelUserName.Text = "Registered to:";
			// 
			// textBoxUserName
			// 
			this.textBoxUserName.Location = new System.Drawing.Point(130, 51);
			this.textBoxUserName.Name = "textBoxUserName";
			this.textBoxUserName.Size = new System.Drawing.Size(250, 22);
			this.textBoxUserName.TabIndex = 1;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(283, 95);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 28);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonRegister
			// 
			this.buttonRegister.Location = new System.Drawing.Point(178, 95);
			this.buttonRegister.Name = "buttonRegister";
			this.buttonRegister.Size = new System.Drawing.Size(97, 28);
			this.buttonRegister.TabIndex = 2;
			this.buttonRegister.Text = "Register";
			this.buttonRegister.UseVisualStyleBackColor = true;
			this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
			// 
			// FrmRegistration
			// 
			this.AcceptButton = this.buttonRegister;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(395, 135);
			this.Controls.Add(this.labelLicenseCode);
			this.Controls.Add(this.textBoxLicenseCode);
			this.Controls.Add(this.labelUserName);
			this.Controls.Add(this.textBoxUserName);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonRegister);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmRegistration";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Registration";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
