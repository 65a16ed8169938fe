/*
 * Collects a subject name, a validity in years, a PFX path and a password, then generates a
 * self-signed RSA certificate and writes it with its private key to that PFX file. Pressing Create
 * validates the input, creates the certificate and updates the settings, in that order. A failure
 * in any step stops the later ones and is shown as a warning while the form stays open. On success
 * the shared configuration is switched to the new PFX file for signing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace PdfSigner {
	public class FrmCreateCert : Form {
		private System.ComponentModel.IContainer components;
		private Label labelSubjectName;
		private TextBox textBoxSubjectName;
		private Label labelValidity;
		private NumericUpDown numericUpDownValidity;
		private Label labelPfxFile;
		private TextBox textBoxPfxFile;
		private Button buttonSelectPfxFile;
		private Label labelPassword;
		private TextBox textBoxPassword;
		private Button buttonCancel;
		private Button buttonOK;
		private GroupBox groupBox1;

		/// <summary>
		/// Rejects an empty or whitespace-only subject, an empty PFX path and an empty password.
		/// Path and password are not trimmed, so a single space passes. Each message gets an
		/// "Invalid settings: " prefix for the warning box.
		/// </summary>
		private void verifyConfiguration() {
			try {
				if (string.IsNullOrEmpty(textBoxSubjectName.Text.Trim())) {
					throw new Exception("Subject name cannot be empty.");
				}
				if (string.IsNullOrEmpty(textBoxPfxFile.Text)) {
					throw new Exception("Select the PFX file to create.");
				}
				if (string.IsNullOrEmpty(textBoxPassword.Text)) {
					throw new Exception("PFX file password cannot be empty.");
				}
			}
			catch (Exception ex) {
				throw new Exception("Invalid settings: " + ex.Message);
			}
		}

		/// <summary>
		/// Creates a self-signed RSA signing certificate and writes it with its key to the PFX file.
		/// </summary>
		private void createCertificate() {
			SecureRandom random = new SecureRandom();
			RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();
			keyGenerator.Init(new KeyGenerationParameters(random, 2048));
			AsymmetricCipherKeyPair keyPair = keyGenerator.GenerateKeyPair();

			string subject = textBoxSubjectName.Text.Trim();
			// Text containing "=" is taken as a full distinguished name, such as "CN=Signer,
			// O=Example", while plain text such as "Signer" becomes "CN=Signer". The same name is
			// used as both issuer and subject, which makes the certificate self-signed.
			X509Name name = new X509Name(subject.Contains("=") ? subject : "CN=" + subject);
			X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
			generator.SetSerialNumber(BigInteger.ProbablePrime(120, random));
			generator.SetIssuerDN(name);
			generator.SetSubjectDN(name);
			// Starting validity one day back means a verifier whose clock is up to a day behind
			// still sees the certificate as valid.
			generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
			// The spinner limits the value to 1 through 30 years, so a value of 5 gives an expiry
			// five years from now.
			generator.SetNotAfter(DateTime.UtcNow.AddYears((int)numericUpDownValidity.Value));
			generator.SetPublicKey(keyPair.Public);
			// Marked critical and limited to digital signature and non-repudiation.
			generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation));
			X509Certificate certificate = generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", keyPair.Private, random));

			// BouncyCastle's PKCS#12 defaults (3DES, SHA-1 MAC) are the ones every runtime loads.
			Pkcs12Store store = new Pkcs12StoreBuilder().Build();
			store.SetKeyEntry("signature", new AsymmetricKeyEntry(keyPair.Private), new X509CertificateEntry[] { new X509CertificateEntry(certificate) });
			// File.Create overwrites any existing file at the path. The store is encrypted with
			// the same password that saveConfiguration later stores.
			using (FileStream file = File.Create(textBoxPfxFile.Text)) {
				store.Save(file, textBoxPassword.Text.ToCharArray(), random);
			}
		}

		/// <summary>
		/// Reads the current settings first so unrelated values survive, then points the
		/// certificate location at the new PFX file and stores its path and password.
		/// </summary>
		private void saveConfiguration() {
			try {
				Settings _config = new Settings(Txt.defaultConfigurationFile);
				_config.ReadConfiguration();
				_config.CertificateLocation = Txt.DigitalCertificateLocation.pfxFile;
				_config.PFXFileDigitalCertificatePath = textBoxPfxFile.Text;
				_config.PFXDigitalCertificatePassword = textBoxPassword.Text;
				_config.SaveConfiguration();
			}
			catch (Exception ex) {
				throw new Exception("Error on saving configuration: " + ex.Message);
			}
		}

		public FrmCreateCert() {
			InitializeComponent();
		}

		private void buttonSelectPfxFile_Click(object sender, EventArgs e) {
			SaveFileDialog fd = new SaveFileDialog();
			fd.AddExtension = true;
			fd.Filter = "PFX Files *.pfx|*.pfx";
			fd.Title = "Save the digital certificate";
			if (fd.ShowDialog() == DialogResult.OK) {
				textBoxPfxFile.Text = fd.FileName;
			}
		}

		/// <summary>
		/// The configuration is changed only after the PFX file has been written, so a failed
		/// creation leaves the earlier signing setup in place. The form closes only when every step
		/// succeeds.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e) {
			try {
				verifyConfiguration();
				createCertificate();
				saveConfiguration();
				MessageBox.Show("The digital certificate was created and will be used for signing.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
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
			this.labelSubjectName = new System.Windows.Forms.Label();
			this.textBoxSubjectName = new System.Windows.Forms.TextBox();
			this.labelValidity = new System.Windows.Forms.Label();
			this.numericUpDownValidity = new System.Windows.Forms.NumericUpDown();
			this.labelPfxFile = new System.Windows.Forms.Label();
			this.textBoxPfxFile = new System.Windows.Forms.TextBox();
			this.buttonSelectPfxFile = new System.Windows.Forms.Button();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownValidity)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelSubjectName
			// 
			this.labelSubjectName.AutoSize = true;
			this.labelSubjectName.Location = new System.Drawing.Point(17, 27);
			this.labelSubjectName.Name = "labelSubjectName";
			this.labelSubjectName.Text = "Issued to (name):";
			// 
			// textBoxSubjectName
			// 
			this.textBoxSubjectName.Location = new System.Drawing.Point(180, 23);
			this.textBoxSubjectName.Name = "textBoxSubjectName";
			this.textBoxSubjectName.Size = new System.Drawing.Size(340, 22);
			this.textBoxSubjectName.TabIndex = 1;
			// 
			// labelValidity
			// 
			this.labelValidity.AutoSize = true;
			this.labelValidity.Location = new System.Drawing.Point(17, 62);
			this.labelValidity.Name = "labelValidity";
			this.labelValidity.Text = "Valid for (years):";
			// 
			// numericUpDownValidity
			// 
			this.numericUpDownValidity.Location = new System.Drawing.Point(180, 58);
			this.numericUpDownValidity.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
			this.numericUpDownValidity.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownValidity.Name = "numericUpDownValidity";
			this.numericUpDownValidity.Size = new System.Drawing.Size(80, 22);
			this.numericUpDownValidity.TabIndex = 2;
			this.numericUpDownValidity.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// labelPfxFile
			// 
			this.labelPfxFile.AutoSize = true;
			this.labelPfxFile.Location = new System.Drawing.Point(17, 97);
			this.labelPfxFile.Name = "labelPfxFile";
			this.labelPfxFile.Text = "PFX file:";
			// 
			// textBoxPfxFile
			// 
			this.textBoxPfxFile.Location = new System.Drawing.Point(180, 93);
			this.textBoxPfxFile.Name = "textBoxPfxFile";
			this.textBoxPfxFile.Size = new System.Drawing.Size(280, 22);
			this.textBoxPfxFile.TabIndex = 3;
			// 
			// buttonSelectPfxFile
			// 
			this.buttonSelectPfxFile.Location = new System.Drawing.Point(468, 91);
			this.buttonSelectPfxFile.Name = "buttonSelectPfxFile";
			this.buttonSelectPfxFile.Size = new System.Drawing.Size(52, 26);
			this.buttonSelectPfxFile.TabIndex = 4;
			this.buttonSelectPfxFile.Text = "...";
			this.buttonSelectPfxFile.UseVisualStyleBackColor = true;
			this.buttonSelectPfxFile.Click += new System.EventHandler(this.buttonSelectPfxFile_Click);
			// 
			// labelPassword
			// 
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(17, 132);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Text = "PFX file password:";
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.Location = new System.Drawing.Point(180, 128);
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.Size = new System.Drawing.Size(200, 22);
			this.textBoxPassword.TabIndex = 5;
			this.textBoxPassword.UseSystemPasswordChar = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(453, 190);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 28);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(348, 190);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(97, 28);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "Create";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelSubjectName);
			this.groupBox1.Controls.Add(this.textBoxSubjectName);
			this.groupBox1.Controls.Add(this.labelValidity);
			this.groupBox1.Controls.Add(this.numericUpDownValidity);
			this.groupBox1.Controls.Add(this.labelPfxFile);
			this.groupBox1.Controls.Add(this.textBoxPfxFile);
			this.groupBox1.Controls.Add(this.buttonSelectPfxFile);
			this.groupBox1.Controls.Add(this.labelPassword);
			this.groupBox1.Controls.Add(this.textBoxPassword);
			this.groupBox1.Location = new System.Drawing.Point(15, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(535, 170);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Self-signed digital certificate";
			// 
			// FrmCreateCert
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(565, 232);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmCreateCert";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create Digital Certificate";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownValidity)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
