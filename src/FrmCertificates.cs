/*
 * Chooses where the signing certificate comes from: a Windows certificate store, a PFX file with
 * its password, or a PKCS#11 device given by driver, slot, PIN and certificate file. The radio
 * buttons decide which group of controls is enabled. The store list shows only certificates with a
 * private key, each row carrying its thumbprint. On load the store combo gets a first selection,
 * the configuration fills every control and the list is rebuilt. OK checks only the chosen source,
 * then saves the fields of all three sources together with the chosen location.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace PdfSigner {
	public class FrmCertificates : Form {
		private System.ComponentModel.IContainer components;
		private RadioButton radioButtonMicrosoftStore;
		private RadioButton radioButtonPfxFile;
		private RadioButton radioButtonPkcs11;
		private GroupBox groupBoxStore;
		private ComboBox comboBoxCertificateStore;
		private CheckBox checkBoxShowExpiredCertificates;
		private ListView listViewCertificates;
		private ColumnHeader columnHeaderIssuedTo;
		private ColumnHeader columnHeaderIssuedBy;
		private ColumnHeader columnHeaderValidUntil;
		private CheckBox checkBoxUseSmartCardPIN;
		private TextBox textBoxSmartCardPIN;
		private GroupBox groupBoxPfx;
		private Label labelPfxFile;
		private TextBox textBoxPfxFile;
		private Button buttonSelectPfxFile;
		private Label labelPfxPassword;
		private TextBox textBoxPfxPassword;
		private GroupBox groupBoxPkcs11;
		private Label labelPkcs11DriverPath;
		private TextBox textBoxPkcs11DriverPath;
		private Button buttonSelectPkcs11DriverPath;
		private Label labelPkcs11SlotNumber;
		private NumericUpDown numericUpDownPkcs11SlotNumber;
		private Label labelPkcs11Pin;
		private TextBox textBoxPkcs11Pin;
		private Label labelPkcs11CertificateFile;
		private TextBox textBoxPkcs11CertificateFile;
		private Button buttonSelectPkcs11CertificateFile;
		private Button buttonTestPkcs11;
		private Button buttonCancel;
		private Button buttonOK;
		private Button buttonRestoreDefaults;
		/// <summary>
		/// Thumbprint read from the configuration, used to reselect its row each time the list is
		/// rebuilt; choosing another row does not change it, so a rebuild returns to the stored
		/// certificate.
		/// </summary>
		private string _thumbprint = string.Empty;

		/// <summary>
		/// Selecting the first store fires SelectedIndexChanged, which lists certificates, and
		/// gives the combo a value before the configuration is applied.
		/// </summary>
		private void setInitialValues() {
			try {
				comboBoxCertificateStore.SelectedIndex = 0;
			}
			catch {
			}
		}

		/// <summary>
		/// Runs on every change of the three radio buttons and the smart-card PIN box; disabled
		/// controls keep their values, which are still saved.
		/// </summary>
		private void interfaceCheck() {
			try {
				groupBoxStore.Enabled = radioButtonMicrosoftStore.Checked;
				groupBoxPfx.Enabled = radioButtonPfxFile.Checked;
				groupBoxPkcs11.Enabled = radioButtonPkcs11.Checked;
				textBoxSmartCardPIN.Enabled = checkBoxUseSmartCardPIN.Checked;
			}
			catch {
			}
		}

		/// <summary>
		/// Lists the certificates of the store that have a private key; expired ones only when asked for.
		/// </summary>
		private void listCertificates() {
			listViewCertificates.Items.Clear();
			// Only the exact current-user text selects the CurrentUser store; any other text,
			// empty included, opens LocalMachine.
			X509Store store = new X509Store(StoreName.My, comboBoxCertificateStore.Text == Txt.DigitalCertificates.defaultCertificateStoreCurrentUser ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
			try {
				store.Open(OpenFlags.ReadOnly);
				foreach (X509Certificate2 certificate in store.Certificates) {
					// A certificate without a private key is always skipped. NotAfter is compared
					// with local time, so with the box unchecked a certificate that expired
					// yesterday is also skipped.
					if (!certificate.HasPrivateKey || (!checkBoxShowExpiredCertificates.Checked && certificate.NotAfter < DateTime.Now)) {
						continue;
					}
					// The columns are the subject simple name, the issuer simple name and the
					// expiry date.
					ListViewItem item = new ListViewItem(new string[] {
						certificate.GetNameInfo(X509NameType.SimpleName, false),
						certificate.GetNameInfo(X509NameType.SimpleName, true),
						certificate.NotAfter.ToShortDateString() });
					item.Tag = certificate.Thumbprint;
					item.Selected = certificate.Thumbprint == _thumbprint;
					listViewCertificates.Items.Add(item);
				}
			}
			catch {
			}
			finally {
				// An error while opening or reading the store leaves the list as far as it got,
				// and the store is closed in either case.
				store.Close();
			}
		}

		/// <summary>
		/// Only the controls change and nothing is written until OK. With the thumbprint cleared
		/// the rebuilt list has no selection, so OK with the store source asks for one.
		/// </summary>
		private void restoreDefaults() {
			try {
				radioButtonMicrosoftStore.Checked = true;
				comboBoxCertificateStore.Text = Txt.DigitalCertificates.defaultCertificateStoreCurrentUser;
				checkBoxShowExpiredCertificates.Checked = false;
				_thumbprint = string.Empty;
				checkBoxUseSmartCardPIN.Checked = false;
				textBoxSmartCardPIN.Clear();
				textBoxPfxFile.Clear();
				textBoxPfxPassword.Clear();
				textBoxPkcs11DriverPath.Clear();
				numericUpDownPkcs11SlotNumber.Value = 0;
				textBoxPkcs11Pin.Clear();
				textBoxPkcs11CertificateFile.Clear();
				listCertificates();
			}
			catch {
			}
		}

		private void verifyConfiguration() {
			try {
				// The store source needs a selected row, because that row's Tag supplies the
				// thumbprint that is saved.
				if (radioButtonMicrosoftStore.Checked && listViewCertificates.SelectedItems.Count == 0) {
					throw new Exception("Select a digital certificate from the list.");
				}
				if (radioButtonPfxFile.Checked) {
					if (!File.Exists(textBoxPfxFile.Text)) {
						throw new Exception("PFX file not exists.");
					}
					try {
						// Opening the file with the typed password is the check itself; a wrong
						// password or a damaged file surfaces as the message below.
						X509Certificate2 certificate = new X509Certificate2(textBoxPfxFile.Text, textBoxPfxPassword.Text);
					}
					catch (Exception ex) {
						throw new Exception("The PFX file cannot be opened with this password: " + ex.Message);
					}
				}
				if (radioButtonPkcs11.Checked) {
					// This checks the files only; the device is contacted by the Test connection
					// button, not here.
					verifyPkcs11Configuration();
				}
			}
			catch (Exception ex) {
				throw new Exception("Invalid settings: " + ex.Message);
			}
		}

		/// <summary>
		/// Returns the parsed certificate so the Test button can pass it on; a file that does not
		/// parse as a certificate throws from the constructor.
		/// </summary>
		private X509Certificate2 verifyPkcs11Configuration() {
			if (!File.Exists(textBoxPkcs11DriverPath.Text)) {
				throw new Exception("PKCS#11 driver not exists.");
			}
			if (!File.Exists(textBoxPkcs11CertificateFile.Text)) {
				throw new Exception("Certificate file not exists.");
			}
			return new X509Certificate2(File.ReadAllBytes(textBoxPkcs11CertificateFile.Text));
		}

		private void saveConfiguration() {
			try {
				Settings _config = new Settings(Txt.defaultConfigurationFile);
				_config.ReadConfiguration();
				if (radioButtonMicrosoftStore.Checked) {
					_config.CertificateLocation = Txt.DigitalCertificateLocation.microsoftStore;
				}
				if (radioButtonPfxFile.Checked) {
					_config.CertificateLocation = Txt.DigitalCertificateLocation.pfxFile;
				}
				if (radioButtonPkcs11.Checked) {
					_config.CertificateLocation = Txt.DigitalCertificateLocation.pkcs11;
				}
				_config.CertificateStore = comboBoxCertificateStore.Text;
				_config.ShowExpiredCertificates = checkBoxShowExpiredCertificates.Checked;
				// Without a selected row, the thumbprint keeps the value read from the file.
				if (listViewCertificates.SelectedItems.Count > 0) {
					_config.MicrosoftStoreDigitalCertificateThumbprint = (string)listViewCertificates.SelectedItems[0].Tag;
				}
				_config.UseSmartCardPIN = checkBoxUseSmartCardPIN.Checked;
				_config.SmartCardPIN = textBoxSmartCardPIN.Text;
				_config.PFXFileDigitalCertificatePath = textBoxPfxFile.Text;
				_config.PFXDigitalCertificatePassword = textBoxPfxPassword.Text;
				_config.PKCS11DriverPath = textBoxPkcs11DriverPath.Text;
				// The control allows 0 to 1000, so the cast from decimal cannot overflow.
				_config.PKCS11SlotNumber = (int)numericUpDownPkcs11SlotNumber.Value;
				_config.PKCS11Pin = textBoxPkcs11Pin.Text;
				_config.PKCS11CertificateFile = textBoxPkcs11CertificateFile.Text;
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
				radioButtonMicrosoftStore.Checked = _config.CertificateLocation == Txt.DigitalCertificateLocation.microsoftStore;
				radioButtonPfxFile.Checked = _config.CertificateLocation == Txt.DigitalCertificateLocation.pfxFile;
				radioButtonPkcs11.Checked = _config.CertificateLocation == Txt.DigitalCertificateLocation.pkcs11;
				// Set before the combo and checkbox below, whose changes can rebuild the list, so
				// each rebuild can reselect the stored certificate.
				_thumbprint = _config.MicrosoftStoreDigitalCertificateThumbprint;
				comboBoxCertificateStore.Text = _config.CertificateStore;
				checkBoxShowExpiredCertificates.Checked = _config.ShowExpiredCertificates;
				checkBoxUseSmartCardPIN.Checked = _config.UseSmartCardPIN;
				textBoxSmartCardPIN.Text = _config.SmartCardPIN;
				textBoxPfxFile.Text = _config.PFXFileDigitalCertificatePath;
				textBoxPfxPassword.Text = _config.PFXDigitalCertificatePassword;
				textBoxPkcs11DriverPath.Text = _config.PKCS11DriverPath;
				// A stored slot outside 0 to 1000 makes Value throw, which surfaces as the reading
				// error.
				numericUpDownPkcs11SlotNumber.Value = _config.PKCS11SlotNumber;
				textBoxPkcs11Pin.Text = _config.PKCS11Pin;
				textBoxPkcs11CertificateFile.Text = _config.PKCS11CertificateFile;
				listCertificates();
			}
			catch (Exception ex) {
				throw new Exception("Error on reading configuration: " + ex.Message);
			}
		}

		/// <summary>
		/// The filter holds description and pattern pairs separated by bars; the text box changes
		/// only when a file is confirmed.
		/// </summary>
		private void selectFile(TextBox textBox, string filter) {
			OpenFileDialog fd = new OpenFileDialog();
			fd.Multiselect = false;
			fd.Filter = filter;
			if (fd.ShowDialog() == DialogResult.OK) {
				textBox.Text = fd.FileName;
			}
		}

		public FrmCertificates() {
			InitializeComponent();
		}

		/// <summary>
		/// Order matters: interfaceCheck runs last so the enabled groups match the radio button
		/// loaded from the configuration.
		/// </summary>
		private void FrmCertificates_Load(object sender, EventArgs e) {
			try {
				setInitialValues();
				loadConfiguration();
				interfaceCheck();
			}
			catch (Exception ex) {
				MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void checkBoxInterfaceCheck_CheckedChanged(object sender, EventArgs e) {
			try {
				interfaceCheck();
			}
			catch {
			}
		}

		private void listCertificates_Changed(object sender, EventArgs e) {
			listCertificates();
		}

		private void buttonSelectPfxFile_Click(object sender, EventArgs e) {
			selectFile(textBoxPfxFile, "PFX Files *.pfx;*.p12|*.pfx;*.p12");
		}

		private void buttonSelectPkcs11DriverPath_Click(object sender, EventArgs e) {
			selectFile(textBoxPkcs11DriverPath, "PKCS#11 Drivers|*.dll;*.so;*.dylib|All Files|*.*");
		}

		private void buttonSelectPkcs11CertificateFile_Click(object sender, EventArgs e) {
			selectFile(textBoxPkcs11CertificateFile, "Certificates *.cer;*.crt|*.cer;*.crt|All Files|*.*");
		}

		/// <summary>
		/// Tests the values now in the form, saved or not; the success box appears only when the
		/// connection call returns without throwing.
		/// </summary>
		private void buttonTestPkcs11_Click(object sender, EventArgs e) {
			try {
				X509Certificate2 certificate = verifyPkcs11Configuration();
				Helper.TestPkcs11Connection(textBoxPkcs11DriverPath.Text, (int)numericUpDownPkcs11SlotNumber.Value, textBoxPkcs11Pin.Text, certificate);
				MessageBox.Show("The connection to the PKCS#11 device was succesful.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex) {
				MessageBox.Show("PKCS#11 connection error: " + ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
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

		/// <summary>
		/// Verification runs first so an invalid source is never saved; a failure keeps the dialog
		/// open with a warning.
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
		/// Sets name, text, location and size in one call, so each designer entry below takes one
		/// line.
		/// </summary>
		private static void place(Control control, string name, string text, int x, int y, int width, int height) {
			control.Name = name;
			control.Text = text;
			control.Location = new System.Drawing.Point(x, y);
			control.Size = new System.Drawing.Size(width, height);
		}

		/// <summary>
		/// Besides layout, this wires the handlers: the radio buttons and the smart-card box
		/// refresh the enabled states, and the store combo and expired box rebuild the list. The
		/// combo is a drop-down list limited to its two store entries.
		/// </summary>
		private void InitializeComponent() {
			this.radioButtonMicrosoftStore = new System.Windows.Forms.RadioButton();
			this.radioButtonPfxFile = new System.Windows.Forms.RadioButton();
			this.radioButtonPkcs11 = new System.Windows.Forms.RadioButton();
			this.groupBoxStore = new System.Windows.Forms.GroupBox();
			this.comboBoxCertificateStore = new System.Windows.Forms.ComboBox();
			this.checkBoxShowExpiredCertificates = new System.Windows.Forms.CheckBox();
			this.listViewCertificates = new System.Windows.Forms.ListView();
			this.columnHeaderIssuedTo = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderIssuedBy = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderValidUntil = new System.Windows.Forms.ColumnHeader();
			this.checkBoxUseSmartCardPIN = new System.Windows.Forms.CheckBox();
			this.textBoxSmartCardPIN = new System.Windows.Forms.TextBox();
			this.groupBoxPfx = new System.Windows.Forms.GroupBox();
			this.labelPfxFile = new System.Windows.Forms.Label();
			this.textBoxPfxFile = new System.Windows.Forms.TextBox();
			this.buttonSelectPfxFile = new System.Windows.Forms.Button();
			this.labelPfxPassword = new System.Windows.Forms.Label();
			this.textBoxPfxPassword = new System.Windows.Forms.TextBox();
			this.groupBoxPkcs11 = new System.Windows.Forms.GroupBox();
			this.labelPkcs11DriverPath = new System.Windows.Forms.Label();
			this.textBoxPkcs11DriverPath = new System.Windows.Forms.TextBox();
			this.buttonSelectPkcs11DriverPath = new System.Windows.Forms.Button();
			this.labelPkcs11SlotNumber = new System.Windows.Forms.Label();
			this.numericUpDownPkcs11SlotNumber = new System.Windows.Forms.NumericUpDown();
			this.labelPkcs11Pin = new System.Windows.Forms.Label();
			this.textBoxPkcs11Pin = new System.Windows.Forms.TextBox();
			this.labelPkcs11CertificateFile = new System.Windows.Forms.Label();
			this.textBoxPkcs11CertificateFile = new System.Windows.Forms.TextBox();
			this.buttonSelectPkcs11CertificateFile = new System.Windows.Forms.Button();
			this.buttonTestPkcs11 = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonRestoreDefaults = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPkcs11SlotNumber)).BeginInit();
			this.groupBoxStore.SuspendLayout();
			this.groupBoxPfx.SuspendLayout();
			this.groupBoxPkcs11.SuspendLayout();
			this.SuspendLayout();
			// 
			// certificate location
			// 
			place(this.radioButtonMicrosoftStore, "radioButtonMicrosoftStore", "Certificate store", 15, 10, 180, 24);
			this.radioButtonMicrosoftStore.Checked = true;
			this.radioButtonMicrosoftStore.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
			place(this.radioButtonPfxFile, "radioButtonPfxFile", "PFX file", 200, 10, 120, 24);
			this.radioButtonPfxFile.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
			place(this.radioButtonPkcs11, "radioButtonPkcs11", "PKCS#11 device", 330, 10, 160, 24);
			this.radioButtonPkcs11.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
			// 
			// groupBoxStore
			// 
			place(this.groupBoxStore, "groupBoxStore", "Certificate store", 15, 40, 600, 230);
			this.comboBoxCertificateStore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCertificateStore.Items.AddRange(new object[] {
            Txt.DigitalCertificates.defaultCertificateStoreCurrentUser,
            Txt.DigitalCertificates.certificateStoreLocalMachine});
			place(this.comboBoxCertificateStore, "comboBoxCertificateStore", "", 15, 22, 180, 24);
			this.comboBoxCertificateStore.SelectedIndexChanged += new System.EventHandler(this.listCertificates_Changed);
			place(this.checkBoxShowExpiredCertificates, "checkBoxShowExpiredCertificates", "Show expired certificates", 215, 22, 250, 24);
			this.checkBoxShowExpiredCertificates.CheckedChanged += new System.EventHandler(this.listCertificates_Changed);
			this.columnHeaderIssuedTo.Text = "Issued to";
			this.columnHeaderIssuedTo.Width = 220;
			this.columnHeaderIssuedBy.Text = "Issued by";
			this.columnHeaderIssuedBy.Width = 220;
			this.columnHeaderValidUntil.Text = "Valid until";
			this.columnHeaderValidUntil.Width = 110;
			this.listViewCertificates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderIssuedTo,
            this.columnHeaderIssuedBy,
            this.columnHeaderValidUntil});
			this.listViewCertificates.FullRowSelect = true;
			this.listViewCertificates.HideSelection = false;
			this.listViewCertificates.MultiSelect = false;
			this.listViewCertificates.View = System.Windows.Forms.View.Details;
			place(this.listViewCertificates, "listViewCertificates", "", 15, 52, 570, 135);
			place(this.checkBoxUseSmartCardPIN, "checkBoxUseSmartCardPIN", "Smart card PIN:", 15, 195, 160, 24);
			this.checkBoxUseSmartCardPIN.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
			place(this.textBoxSmartCardPIN, "textBoxSmartCardPIN", "", 180, 195, 150, 22);
			this.textBoxSmartCardPIN.UseSystemPasswordChar = true;
			this.groupBoxStore.Controls.Add(this.comboBoxCertificateStore);
			this.groupBoxStore.Controls.Add(this.checkBoxShowExpiredCertificates);
			this.groupBoxStore.Controls.Add(this.listViewCertificates);
			this.groupBoxStore.Controls.Add(this.checkBoxUseSmartCardPIN);
			this.groupBoxStore.Controls.Add(this.textBoxSmartCardPIN);
			// 
			// groupBoxPfx
			// 
			place(this.groupBoxPfx, "groupBoxPfx", "PFX file", 15, 275, 600, 90);
			place(this.labelPfxFile, "labelPfxFile", "PFX file:", 15, 25, 110, 20);
			place(this.textBoxPfxFile, "textBoxPfxFile", "", 130, 22, 390, 22);
			place(this.buttonSelectPfxFile, "buttonSelectPfxFile", "...", 530, 20, 55, 26);
			this.buttonSelectPfxFile.Click += new System.EventHandler(this.buttonSelectPfxFile_Click);
			place(this.labelPfxPassword, "labelPfxPassword", "Password:", 15, 58, 110, 20);
			place(this.textBoxPfxPassword, "textBoxPfxPassword", "", 130, 55, 200, 22);
			this.textBoxPfxPassword.UseSystemPasswordChar = true;
			this.groupBoxPfx.Controls.Add(this.labelPfxFile);
			this.groupBoxPfx.Controls.Add(this.textBoxPfxFile);
			this.groupBoxPfx.Controls.Add(this.buttonSelectPfxFile);
			this.groupBoxPfx.Controls.Add(this.labelPfxPassword);
			this.groupBoxPfx.Controls.Add(this.textBoxPfxPassword);
			// 
			// groupBoxPkcs11
			// 
			place(this.groupBoxPkcs11, "groupBoxPkcs11", "PKCS#11 device", 15, 370, 600, 155);
			place(this.labelPkcs11DriverPath, "labelPkcs11DriverPath", "Driver:", 15, 25, 110, 20);
			place(this.textBoxPkcs11DriverPath, "textBoxPkcs11DriverPath", "", 130, 22, 390, 22);
			place(this.buttonSelectPkcs11DriverPath, "buttonSelectPkcs11DriverPath", "...", 530, 20, 55, 26);
			this.buttonSelectPkcs11DriverPath.Click += new System.EventHandler(this.buttonSelectPkcs11DriverPath_Click);
			place(this.labelPkcs11SlotNumber, "labelPkcs11SlotNumber", "Slot:", 15, 58, 110, 20);
			place(this.numericUpDownPkcs11SlotNumber, "numericUpDownPkcs11SlotNumber", "", 130, 55, 80, 22);
			this.numericUpDownPkcs11SlotNumber.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			place(this.labelPkcs11Pin, "labelPkcs11Pin", "PIN:", 230, 58, 50, 20);
			place(this.textBoxPkcs11Pin, "textBoxPkcs11Pin", "", 285, 55, 150, 22);
			this.textBoxPkcs11Pin.UseSystemPasswordChar = true;
			place(this.labelPkcs11CertificateFile, "labelPkcs11CertificateFile", "Certificate:", 15, 91, 110, 20);
			place(this.textBoxPkcs11CertificateFile, "textBoxPkcs11CertificateFile", "", 130, 88, 390, 22);
			place(this.buttonSelectPkcs11CertificateFile, "buttonSelectPkcs11CertificateFile", "...", 530, 86, 55, 26);
			this.buttonSelectPkcs11CertificateFile.Click += new System.EventHandler(this.buttonSelectPkcs11CertificateFile_Click);
			place(this.buttonTestPkcs11, "buttonTestPkcs11", "Test connection", 130, 118, 160, 28);
			this.buttonTestPkcs11.Click += new System.EventHandler(this.buttonTestPkcs11_Click);
			this.groupBoxPkcs11.Controls.Add(this.labelPkcs11DriverPath);
			this.groupBoxPkcs11.Controls.Add(this.textBoxPkcs11DriverPath);
			this.groupBoxPkcs11.Controls.Add(this.buttonSelectPkcs11DriverPath);
			this.groupBoxPkcs11.Controls.Add(this.labelPkcs11SlotNumber);
			this.groupBoxPkcs11.Controls.Add(this.numericUpDownPkcs11SlotNumber);
			this.groupBoxPkcs11.Controls.Add(this.labelPkcs11Pin);
			this.groupBoxPkcs11.Controls.Add(this.textBoxPkcs11Pin);
			this.groupBoxPkcs11.Controls.Add(this.labelPkcs11CertificateFile);
			this.groupBoxPkcs11.Controls.Add(this.textBoxPkcs11CertificateFile);
			this.groupBoxPkcs11.Controls.Add(this.buttonSelectPkcs11CertificateFile);
			this.groupBoxPkcs11.Controls.Add(this.buttonTestPkcs11);
			// 
			// buttons
			// 
			place(this.buttonRestoreDefaults, "buttonRestoreDefaults", "Restore Defaults", 15, 540, 164, 28);
			this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
			place(this.buttonOK, "buttonOK", "OK", 413, 540, 97, 28);
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			place(this.buttonCancel, "buttonCancel", "Cancel", 518, 540, 97, 28);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// FrmCertificates
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(630, 580);
			this.Controls.Add(this.radioButtonMicrosoftStore);
			this.Controls.Add(this.radioButtonPfxFile);
			this.Controls.Add(this.radioButtonPkcs11);
			this.Controls.Add(this.groupBoxStore);
			this.Controls.Add(this.groupBoxPfx);
			this.Controls.Add(this.groupBoxPkcs11);
			this.Controls.Add(this.buttonRestoreDefaults);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmCertificates";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select the Digital Certificate";
			this.Load += new System.EventHandler(this.FrmCertificates_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPkcs11SlotNumber)).EndInit();
			this.groupBoxStore.ResumeLayout(false);
			this.groupBoxStore.PerformLayout();
			this.groupBoxPfx.ResumeLayout(false);
			this.groupBoxPfx.PerformLayout();
			this.groupBoxPkcs11.ResumeLayout(false);
			this.groupBoxPkcs11.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
