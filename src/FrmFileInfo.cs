/*
 * Shows a read-only summary of one PDF: its file name, page count, and each digital signature with
 * its signer and signing time. The path and password given to the constructor are used only when
 * the form loads.
 */
using System;
using System.Windows.Forms;
using SignLib.Pdf;

namespace PdfSigner {
	public class FrmFileInfo : Form {
		private System.ComponentModel.IContainer components;
		private Label labelFileName;
		private Label labelNumberOfPages;
		private Label labelSignatures;
		private ListBox listBoxSignatures;
		private Button buttonOK;
		private string _pdfFilePath;
		private string _password;

		public FrmFileInfo(string pdfFilePath, string password) {
			InitializeComponent();
			_pdfFilePath = pdfFilePath;
			_password = password;
		}

		private void FrmFileInfo_Load(object sender, EventArgs e) {
			try {
				PdfSignature document = new PdfSignature(FrmMain.doNotsignSignedFiles);
				document.DocumentProperties.Password = _password;
				// The password is set before loading so that a protected document can be opened.
				// Any load failure shows an error and closes the form.
				document.LoadPdfDocument(_pdfFilePath);
				labelFileName.Text = "Document: " + System.IO.Path.GetFileName(_pdfFilePath);
				labelNumberOfPages.Text = "Number of pages: " + document.DocumentProperties.NumberOfPages;
				labelSignatures.Text = "Digital signatures: " + document.DocumentProperties.DigitalSignatures.Count;
				foreach (DigitalSignature signature in document.DocumentProperties.DigitalSignatures) {
					// Adds one line per signature, in the form "name: signed by signer on time".
					listBoxSignatures.Items.Add(signature.Name + ": signed by " + signature.SignedBy + " on " + signature.SigningTime);
				}
			}
			catch (Exception ex) {
				MessageBox.Show("The document cannot be read: " + ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.labelFileName = new System.Windows.Forms.Label();
			this.labelNumberOfPages = new System.Windows.Forms.Label();
			this.labelSignatures = new System.Windows.Forms.Label();
			this.listBoxSignatures = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelFileName
			// 
			this.labelFileName.Location = new System.Drawing.Point(15, 15);
			this.labelFileName.Name = "labelFileName";
			this.labelFileName.Size = new System.Drawing.Size(560, 20);
			// 
			// labelNumberOfPages
			// 
			this.labelNumberOfPages.Location = new System.Drawing.Point(15, 40);
			this.labelNumberOfPages.Name = "labelNumberOfPages";
			this.labelNumberOfPages.Size = new System.Drawing.Size(560, 20);
			// 
			// labelSignatures
			// 
			this.labelSignatures.Location = new System.Drawing.Point(15, 65);
			this.labelSignatures.Name = "labelSignatures";
			this.labelSignatures.Size = new System.Drawing.Size(560, 20);
			// 
			// listBoxSignatures
			// 
			this.listBoxSignatures.HorizontalScrollbar = true;
			this.listBoxSignatures.Location = new System.Drawing.Point(15, 90);
			this.listBoxSignatures.Name = "listBoxSignatures";
			this.listBoxSignatures.Size = new System.Drawing.Size(560, 120);
			this.listBoxSignatures.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(478, 222);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(97, 28);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// FrmFileInfo
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(590, 262);
			this.Controls.Add(this.labelFileName);
			this.Controls.Add(this.labelNumberOfPages);
			this.Controls.Add(this.labelSignatures);
			this.Controls.Add(this.listBoxSignatures);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmFileInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Document Properties";
			this.Load += new System.EventHandler(this.FrmFileInfo_Load);
			this.ResumeLayout(false);

		}
	}
}
