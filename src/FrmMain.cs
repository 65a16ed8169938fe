/*
 * Runs a Windows Forms window that signs one PDF, or every PDF in a folder, through SignLib.Pdf
 * and writes the signed copies to a chosen file or folder. The form's state is kept in a Settings
 * object stored in Txt.defaultConfigurationFile. saveConfiguration reads the stored file, lays the
 * control values over it and writes it back; loadConfiguration pushes a stored file into the
 * controls and reopens the certificate to set digitalCertificateIsAvailable. A signing run checks
 * registration, calls verifyConfiguration and saveConfiguration, then for each file loads,
 * optionally adds demo text, signs, writes, logs, and sends by email, uploads by FTP or runs extra
 * actions. In folder mode, timerSignature can repeat the run unattended, and setAutoSigning sets
 * its period and on/off state from the controls.
 */
namespace PdfSigner
{
    using SignLib.Pdf;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;

    /// <summary>
    /// Main window. Many controls feed interfaceCheck through CheckedChanged, so assigning their
    /// Checked property in code, as loadConfiguration does, also reruns the enable logic and
    /// setAutoSigning.
    /// </summary>
    public class FrmMain : Form
    {
        /// <summary>
        /// Set by loadConfiguration: true once the configured certificate could be opened, false if
        /// reading it threw. verifyConfiguration checks it before every signing run.
        /// </summary>
        private bool digitalCertificateIsAvailable;
        /// <summary>
        /// Cleared at the start of each folder batch and set by toolStripButtonCancel_Click. The
        /// loop reads it only at the top of each file, so a file already being signed finishes
        /// first.
        /// </summary>
        private bool isCanceled;
        /// <summary>
        /// Container created in InitializeComponent. timerSignature is added to it, so Dispose
        /// releases the timer along with it.
        /// </summary>
        private IContainer components;
        private GroupBox groupBoxPath;
        private TextBox textBoxPDFPassword;
        private CheckBox checkBoxRequirePDFPassword;
        private Label labelDigitallySign;
        private Button buttonSelectDestination;
        private Label labelDestination;
        private TextBox textBoxDestinationPath;
        private RadioButton radioButtonFolderWithDocuments;
        private Label labelSource;
        private RadioButton radioButtonSingleDocument;
        private Button buttonSelectSource;
        private TextBox textBoxSourcePath;
        private CheckBox checkBoxTimestampDocument;
        private Label labelSigningReason;
        private ComboBox comboBoxSigningReason;
        private Label labelSigningLocation;
        private TextBox textBoxSigningLocation;
        private CheckBox checkBoxVisibleSignatureBox;
        private Button buttonSignatureAppearance;
        private Button buttonTimeStampingSettings;
        private CheckBox checkBoxEncryptDocument;
        private Button buttonEncryptionSettings;
        private ComboBox comboBoxCertify;
        private Label labelDigitalCertificateInfo;
        private Button buttonSelectDigitalCertificate;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private CheckBox checkBoxCertify;
        private Button buttonApplyDigitalSignature;
        private Button buttonExit;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem customizeToolStripMenuItem;
        private ToolStripMenuItem signatureAppearanceToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        /// <summary>
        /// During a batch its range is 1 to the file count plus 1, so the value set for the last
        /// file equals Maximum.
        /// </summary>
        private ToolStripProgressBar toolStripProgressBarSign;
        private ToolStripMenuItem loadConfigurationToolStripMenuItem;
        private ToolStripMenuItem applyDigitalSignatureToolStripMenuItem;
        private ToolStripMenuItem timeStampingSettingsToolStripMenuItem;
        private ToolStripMenuItem encryptionToolStripMenuItem;
        private ToolStripMenuItem createDigitalCertificateToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private LinkLabel linkLabelBuy;
        private Button buttonRestoreDefaults;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem restoreDefaultsToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem documentPropertiesToolStripMenuItem;
        private Button buttonRegister;
        private ToolStripMenuItem registerNowToolStripMenuItem;
        private ComboBox comboBoxHashAlgorithm;
        private Label label2;
        private ToolStripButton toolStripButtonCancel;
        private ToolStripStatusLabel toolStripStatusLabelVersion;
        private ToolStripStatusLabel toolStripStatusLabelSeparator;
        /// <summary>
        /// Polling period in seconds for folder auto-signing. The designer sets Maximum 9999 and a
        /// starting Value of 120; Minimum is left at its default of 0.
        /// </summary>
        private NumericUpDown numericUpDownCheckingTime;
        private CheckBox checkBoxCheckForNewFiles;
        private Label label1;
        private Button buttonActions;
        private Label label3;
        private CheckBox checkBoxAdditionalActions;
        private GroupBox groupBoxFolderExtraOptions;
        private Button buttonEmailSettings;
        private CheckBox checkBoxUploadToFTP;
        private CheckBox checkBoxSendByEmail;
        private Button buttonFTPSettings;
        private ToolStripMenuItem showApplicationLogsToolStripMenuItem;
        /// <summary>
        /// Starts the unattended folder run. setAutoSigning replaces the designer's 600000 ms
        /// Interval whenever it turns the timer on.
        /// </summary>
        private Timer timerSignature;
        private ToolStripStatusLabel toolStripStatusLabelNextSync;
        private ToolStripMenuItem showApplicationErrorLogToolStripMenuItem;

        /// <summary>
        /// Selects the first entry of each combo box so that none starts empty before
        /// loadConfiguration overwrites it. The version label shows the first three characters of
        /// ProductVersion. Any failure, such as a version string shorter than three characters, is
        /// swallowed.
        /// </summary>
        private void setInitialValues()
        {
            try
            {
                this.comboBoxSigningReason.SelectedIndex = 0;
                this.comboBoxHashAlgorithm.SelectedIndex = 0;
                this.comboBoxCertify.SelectedIndex = 0;
                this.toolStripStatusLabelVersion.Text = "Version: " + Application.ProductVersion.Substring(0, 3);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Enables each settings button, text box or group only while its matching checkbox or
        /// radio button is on. It then lets setAutoSigning start or stop the polling timer from the
        /// same controls. The interval control is also routed here, so a changed period is applied
        /// at once. Exceptions are swallowed here and again in the calling handler.
        /// </summary>
        private void interfaceCheck()
        {
            try
            {
                this.textBoxPDFPassword.Enabled = this.checkBoxRequirePDFPassword.Checked;
                this.comboBoxCertify.Enabled = this.checkBoxCertify.Checked;
                this.buttonSignatureAppearance.Enabled = this.checkBoxVisibleSignatureBox.Checked;
                this.buttonTimeStampingSettings.Enabled = this.checkBoxTimestampDocument.Checked;
                this.buttonEncryptionSettings.Enabled = this.checkBoxEncryptDocument.Checked;
                this.buttonEmailSettings.Enabled = this.checkBoxSendByEmail.Checked;
                this.buttonFTPSettings.Enabled = this.checkBoxUploadToFTP.Checked;
                // In single-document mode the folder-only options are disabled as a group, but
                // their checkboxes keep their values. That is why setAutoSigning tests the folder
                // radio button separately.
                this.groupBoxFolderExtraOptions.Enabled = this.radioButtonFolderWithDocuments.Checked;
                this.numericUpDownCheckingTime.Enabled = this.checkBoxCheckForNewFiles.Checked;
                this.setAutoSigning();
                this.buttonActions.Enabled = this.checkBoxAdditionalActions.Checked;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks in order: a source is given, parses as a path and exists as a file; a destination
        /// is given and parses; the two differ; and the user confirms overwriting an existing
        /// destination. Each failure is raised as a plain Exception whose message the caller shows.
        /// The outer catch rewraps it and keeps only the message.
        /// </summary>
        private void verifySinglePDFDocumentConfiguration()
        {
            try
            {
                if (string.IsNullOrEmpty(this.textBoxSourcePath.Text))
                {
                    throw new Exception("Select the source PDF document.");
                }
                try
                {
                    // The result is thrown away. The call is made only so that an invalid path
                    // throws and can be reported with a specific message.
                    Path.GetFullPath(this.textBoxSourcePath.Text);
                }
                catch (Exception exception)
                {
                    throw new Exception("Source PDF path is invalid: " + exception.Message);
                }
                if (!File.Exists(this.textBoxSourcePath.Text))
                {
                    throw new Exception("Source PDF document not exists.");
                }
                if (string.IsNullOrEmpty(this.textBoxDestinationPath.Text))
                {
                    throw new Exception("Select the destination file for the PDF signed document.");
                }
                try
                {
                    Path.GetFullPath(this.textBoxDestinationPath.Text);
                }
                catch (Exception exception2)
                {
                    throw new Exception("The Destination path for the PDF signed document is invalid: " + exception2.Message);
                }
                // Compares normalized full paths in upper case. For example, C:\Docs\a.pdf and
                // c:\docs\..\Docs\A.PDF both become C:\DOCS\A.PDF, so the pair is rejected.
                if (Path.GetFullPath(this.textBoxSourcePath.Text).ToUpper() == Path.GetFullPath(this.textBoxDestinationPath.Text).ToUpper())
                {
                    throw new Exception("The destination file for the PDF signed document cannot be the same as the source file.");
                }
                // Answering No ends verification with an exception. Answering Yes lets the run
                // overwrite the file later through File.WriteAllBytes.
                if (File.Exists(this.textBoxDestinationPath.Text))
                {
                    if (MessageBox.Show(
                        "The destination file for the PDF signed document already exists. Would you like to overwrite the existing file?", 
                        "Warning", 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Exclamation) != DialogResult.Yes)
                    {
                        throw new Exception("The destination file for the PDF signed document already exists.");
                    }
                }
            }
            catch (Exception exception3)
            {
                throw new Exception(exception3.Message);
            }
        }

        /// <summary>
        /// Same sequence as the single-document check, but for folders. Both folders must already
        /// exist, because the batch writes into the destination without creating it. They must
        /// differ because each signed copy keeps its source file name and would replace the
        /// original.
        /// </summary>
        private void verifyFolderWithPDFDocumentsConfiguration()
        {
            try
            {
                if (string.IsNullOrEmpty(this.textBoxSourcePath.Text))
                {
                    throw new Exception("Select the source folder.");
                }
                try
                {
                    Path.GetFullPath(this.textBoxSourcePath.Text);
                }
                catch (Exception exception)
                {
                    throw new Exception("Source PDF path is invalid: " + exception.Message);
                }
                if (!Directory.Exists(this.textBoxSourcePath.Text))
                {
                    throw new Exception("Source folder not exists.");
                }
                if (string.IsNullOrEmpty(this.textBoxDestinationPath.Text))
                {
                    throw new Exception("Select the destination folder for the PDF signed documents.");
                }
                try
                {
                    Path.GetFullPath(this.textBoxDestinationPath.Text);
                }
                catch (Exception exception2)
                {
                    throw new Exception("The destination folder for the PDF signed documents is invalid: " + exception2.Message);
                }
                if (!Directory.Exists(this.textBoxDestinationPath.Text))
                {
                    throw new Exception("The destination folder for the PDF signed document not exists.");
                }
                if (Path.GetFullPath(this.textBoxSourcePath.Text).ToUpper() == Path.GetFullPath(this.textBoxDestinationPath.Text).ToUpper())
                {
                    throw new Exception("The destination folder cannot be the same as the source folder.");
                }
            }
            catch (Exception exception3)
            {
                throw new Exception(exception3.Message);
            }
        }

        /// <summary>
        /// Counts *.pdf files directly in the folder, not in subfolders, which is the same set the
        /// batch loops sign. A missing or unreadable folder throws; callers that only show a count
        /// swallow that.
        /// </summary>
        private int getNumberOfPdfDocumentsInFolder(string folder)
        {
            try
            {
                return new DirectoryInfo(folder).GetFiles("*.pdf").Length;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves the form first so the default configuration file matches the screen while the
        /// dialog is open. Reloading afterward picks up anything stored in that file meanwhile and
        /// refreshes the certificate label and digitalCertificateIsAvailable.
        /// </summary>
        private void selectTheDigitalCertificate()
        {
            this.saveConfiguration();
            new FrmCertificates().ShowDialog();
            this.loadConfiguration(false);
        }

        /// <summary>
        /// Runs the path checks for the current mode, then the password rule. If no usable
        /// certificate was loaded, it warns and opens the certificate dialog. That last branch
        /// returns normally after the dialog closes instead of throwing. Path and password failures
        /// propagate as exceptions carrying only their message.
        /// </summary>
        private void verifyConfiguration()
        {
            try
            {
                if (this.radioButtonSingleDocument.Checked)
                {
                    this.verifySinglePDFDocumentConfiguration();
                }
                else
                {
                    this.verifyFolderWithPDFDocumentsConfiguration();
                }
                // An empty password is accepted when the checkbox is off. interfaceCheck then
                // keeps the text box disabled, and saveConfiguration does not store its text.
                if (this.checkBoxRequirePDFPassword.Checked && string.IsNullOrEmpty(this.textBoxPDFPassword.Text))
                {
                    throw new Exception("Password for opening encrypted PDF documents cannot be empty.");
                }
                if (!this.digitalCertificateIsAvailable)
                {
                    MessageBox.Show(
                        "Digital certificate is not set. In order to add a signature on the PDF documents, select a digital certificate.", 
                        Txt.MsgBox.warning, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Exclamation);
                    this.selectTheDigitalCertificate();
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Writes to the default configuration file. With true it writes a newly constructed
        /// Settings and reads neither the stored file nor the controls.
        /// </summary>
        private Settings saveConfiguration(bool overwriteExistingConfiguration)
        {
            try
            {
                return this.saveConfiguration(Txt.defaultConfigurationFile, overwriteExistingConfiguration);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Default-file save run before every signing run. The returned Settings is what the run
        /// later reads for email, FTP, page and extra-action options.
        /// </summary>
        private Settings saveConfiguration()
        {
            try
            {
                return this.saveConfiguration(Txt.defaultConfigurationFile, false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Starts from the stored default file, so options edited only in the other dialogs
        /// survive. It lays this form's values over them and writes the result to path. The base is
        /// read from Txt.defaultConfigurationFile even when path names another file, so Save As
        /// carries the default file's other options into the new file. Failures are reported as
        /// "Error on saving configuration: " plus the message.
        /// </summary>
        private Settings saveConfiguration(string path, bool overwriteExistingConfiguration)
        {
            try
            {
                Settings settings = new Settings(Txt.defaultConfigurationFile);
                // Used by Restore Defaults. The new object is saved as-is, discarding both the
                // stored file and the control values.
                if (overwriteExistingConfiguration)
                {
                    settings.SaveConfiguration(path);
                    return settings;
                }
                settings.ReadConfiguration();
                // Folder paths are stored only in folder mode, and the password only when it is
                // required. Otherwise the values read from the stored file are written back
                // unchanged.
                settings.SignFolder = this.radioButtonFolderWithDocuments.Checked;
                if (this.radioButtonFolderWithDocuments.Checked)
                {
                    settings.SignSourceFolderPath = this.textBoxSourcePath.Text;
                    settings.SignDestinationFolderPath = this.textBoxDestinationPath.Text;
                }
                settings.RequirePDFPassword = this.checkBoxRequirePDFPassword.Checked;
                if (this.checkBoxRequirePDFPassword.Checked)
                {
                    settings.PDFPassword = this.textBoxPDFPassword.Text;
                }
                settings.SigningReason = this.comboBoxSigningReason.Text;
                settings.SigningLocation = this.textBoxSigningLocation.Text;
                settings.CertifyDocument = this.checkBoxCertify.Checked;
                settings.CertifyDocumentMethod = this.comboBoxCertify.Text;
                settings.DigitalSignatureHashAlgorithm = this.comboBoxHashAlgorithm.Text;
                settings.VisibleSignatureBox = this.checkBoxVisibleSignatureBox.Checked;
                settings.TimestampDocument = this.checkBoxTimestampDocument.Checked;
                settings.EncryptDocument = this.checkBoxEncryptDocument.Checked;
                settings.SendByEmail = this.checkBoxSendByEmail.Checked;
                settings.UploadToFtp = this.checkBoxUploadToFTP.Checked;
                settings.CheckSourceFolder = this.checkBoxCheckForNewFiles.Checked;
                // NumericUpDown holds a decimal, and the cast keeps only the whole seconds.
                settings.CheckingTime = (int) this.numericUpDownCheckingTime.Value;
                settings.PerformAdditionalOperation = this.checkBoxAdditionalActions.Checked;
                settings.SaveConfiguration(path);
                return settings;
            }
            catch (Exception exception)
            {
                throw new Exception("Error on saving configuration: " + exception.Message);
            }
        }

        /// <summary>
        /// Reads the default configuration file. With loadDefaults true it skips reading and
        /// applies a newly constructed Settings.
        /// </summary>
        private Settings loadConfiguration(bool loadDefaults)
        {
            try
            {
                return this.loadConfiguration(loadDefaults, Txt.defaultConfigurationFile);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds Settings for path, reads it unless defaults are wanted, and pushes each value
        /// into the controls. Many assignments fire CheckedChanged, so interfaceCheck and
        /// setAutoSigning rerun along the way. It then tries to open the configured certificate to
        /// fill the info label and set digitalCertificateIsAvailable. Any other failure is rethrown
        /// as "Error on reading configuration: " plus the message.
        /// </summary>
        private Settings loadConfiguration(bool loadDefaults, string path)
        {
            try
            {
                Settings settings = new Settings(path);
                if (!loadDefaults)
                {
                    settings.ReadConfiguration();
                }
                // Assigning true to one radio button unchecks the other. The single-document
                // radio's CheckedChanged clears both path boxes, which is why the folder paths are
                // restored only after this. Single-document paths are not stored at all.
                this.radioButtonSingleDocument.Checked = !settings.SignFolder;
                this.radioButtonFolderWithDocuments.Checked = settings.SignFolder;
                if (this.radioButtonFolderWithDocuments.Checked)
                {
                    this.textBoxSourcePath.Text = settings.SignSourceFolderPath;
                    this.textBoxDestinationPath.Text = settings.SignDestinationFolderPath;
                    // A counting failure, such as a stored source folder that no longer exists,
                    // leaves the status label unchanged instead of failing the whole load.
                    try
                    {
                        int num = this.getNumberOfPdfDocumentsInFolder(this.textBoxSourcePath.Text);
                        this.toolStripStatusLabel.Text = "Number of PDF documents: " + num;
                    }
                    catch
                    {
                    }
                }
                this.checkBoxRequirePDFPassword.Checked = settings.RequirePDFPassword;
                this.textBoxPDFPassword.Text = settings.PDFPassword;
                // An empty stored password forces the checkbox off even if RequirePDFPassword was
                // saved as true, so verifyConfiguration will not reject the run for a missing
                // password.
                if (settings.PDFPassword == string.Empty)
                {
                    this.checkBoxRequirePDFPassword.Checked = false;
                }
                this.comboBoxSigningReason.Text = settings.SigningReason;
                this.textBoxSigningLocation.Text = settings.SigningLocation;
                this.checkBoxCertify.Checked = settings.CertifyDocument;
                this.comboBoxCertify.Text = settings.CertifyDocumentMethod;
                this.comboBoxHashAlgorithm.Text = settings.DigitalSignatureHashAlgorithm;
                this.checkBoxVisibleSignatureBox.Checked = settings.VisibleSignatureBox;
                this.checkBoxTimestampDocument.Checked = settings.TimestampDocument;
                this.checkBoxEncryptDocument.Checked = settings.EncryptDocument;
                // Each location opens the certificate differently: by thumbprint from a store,
                // from a PFX file with its password, or from the certificate file saved for the
                // PKCS#11 choice. Any exception, such as a wrong PFX password or a missing file,
                // falls into the catch, which marks the certificate unavailable.
                try
                {
                    if (settings.CertificateLocation == Txt.DigitalCertificateLocation.microsoftStore)
                    {
                        X509Certificate2 certificate = Helper.GetCertificateFromStore(settings.CertificateStore, settings.MicrosoftStoreDigitalCertificateThumbprint);
                        this.labelDigitalCertificateInfo.Text = Helper.getCertificateInfo(
                            certificate, 
                            Txt.DigitalCertificateLocation.microsoftStore);
                    }
                    if (settings.CertificateLocation == Txt.DigitalCertificateLocation.pfxFile)
                    {
                        X509Certificate2 certificate2 = new X509Certificate2(
                            settings.PFXFileDigitalCertificatePath, 
                            settings.PFXDigitalCertificatePassword);
                        this.labelDigitalCertificateInfo.Text = Helper.getCertificateInfo(
                            certificate2, 
                            Txt.DigitalCertificateLocation.pfxFile);
                    }
                    if (settings.CertificateLocation == Txt.DigitalCertificateLocation.pkcs11)
                    {
                        X509Certificate2 certificate3 = new X509Certificate2(settings.PKCS11CertificateFile);
                        this.labelDigitalCertificateInfo.Text = Helper.getCertificateInfo(
                            certificate3, 
                            Txt.DigitalCertificateLocation.pkcs11);
                    }
                    this.digitalCertificateIsAvailable = true;
                }
                catch
                {
                    this.labelDigitalCertificateInfo.Text = Txt.MainForm.certificateInfoIsNotAvailable;
                    this.digitalCertificateIsAvailable = false;
                }
                this.checkBoxSendByEmail.Checked = settings.SendByEmail;
                this.checkBoxUploadToFTP.Checked = settings.UploadToFtp;
                this.checkBoxCheckForNewFiles.Checked = settings.CheckSourceFolder;
                // Assigning Value throws if the stored interval is outside 0 to 9999. That aborts
                // the load with the reading-configuration message after the earlier controls were
                // already updated.
                this.numericUpDownCheckingTime.Value = settings.CheckingTime;
                this.checkBoxAdditionalActions.Checked = settings.PerformAdditionalOperation;
                return settings;
            }
            catch (Exception exception)
            {
                throw new Exception("Error on reading configuration: " + exception.Message);
            }
        }

        /// <summary>
        /// On OK it also proposes a destination next to the source with "[signed]" before the
        /// extension: C:\Docs\report.pdf gives C:\Docs\report[signed].pdf. The destination button
        /// can still change it. Cancelling the dialog leaves both boxes as they were.
        /// </summary>
        private void selectSinglePDFDocument()
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = false;
                dialog.Filter = "PDF Documents *.pdf|*.pdf";
                dialog.Title = "Select the PDF document";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxSourcePath.Text = dialog.FileName;
                    this.textBoxDestinationPath.Text = Path.Combine(
                        Path.GetDirectoryName(this.textBoxSourcePath.Text), 
                        Path.GetFileNameWithoutExtension(this.textBoxSourcePath.Text) + 
                            "[signed]" + 
                            Path.GetExtension(this.textBoxSourcePath.Text));
                    this.toolStripStatusLabel.Text = "Selected document: " + Path.GetFileName(this.textBoxSourcePath.Text);
                }
            }
            catch (Exception exception)
            {
                throw new Exception("An error has occured: " + exception.Message);
            }
        }

        /// <summary>
        /// Prefills the dialog with the source folder and the source name plus "[signed]". With
        /// AddExtension and the single pdf filter, .pdf is appended when the user types no
        /// extension. Prefill failures, such as an empty or invalid source, are ignored so the
        /// dialog still opens.
        /// </summary>
        private void saveSinglePDFDocument()
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                try
                {
                    dialog.InitialDirectory = Path.GetDirectoryName(this.textBoxSourcePath.Text);
                    dialog.FileName = Path.GetFileNameWithoutExtension(this.textBoxSourcePath.Text) + "[signed]";
                    Path.GetExtension(this.textBoxSourcePath.Text);
                }
                catch
                {
                }
                dialog.AddExtension = true;
                dialog.Filter = "PDF Documents *.pdf|*.pdf";
                dialog.Title = "Save the signed PDF document";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxDestinationPath.Text = dialog.FileName;
                }
            }
            catch (Exception exception)
            {
                throw new Exception("An error has occured: " + exception.Message);
            }
        }

        /// <summary>
        /// Starts browsing at the current source text, and an unusable start path is ignored. After
        /// a choice it shows the PDF count and warns, without rejecting, when the count is zero.
        /// Counting errors are swallowed and the chosen folder is kept.
        /// </summary>
        private void selectFolderWithPDFDocuments()
        {
            try
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                try
                {
                    dialog.SelectedPath = this.textBoxSourcePath.Text;
                }
                catch
                {
                }
                dialog.ShowNewFolderButton = false;
                dialog.Description = "Select the source folder with PDF documents";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxSourcePath.Text = dialog.SelectedPath;
                    try
                    {
                        int num = this.getNumberOfPdfDocumentsInFolder(dialog.SelectedPath);
                        this.toolStripStatusLabel.Text = "Number of PDF documents: " + num;
                        if (num == 0)
                        {
                            MessageBox.Show(
                                "The selected folder does not contain PDF documents.", 
                                "Warning", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Exclamation);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception exception)
            {
                throw new Exception("An error has occured: " + exception.Message);
            }
        }

        /// <summary>
        /// Browsing starts at the source folder. yes starts as Yes, so a folder with no PDFs is
        /// accepted without asking. A folder that already holds PDFs needs confirmation, because
        /// the batch writes each signed copy under its source name and would replace same-named
        /// files there.
        /// </summary>
        private void saveFolderWithPDFSignedDocuments()
        {
            try
            {
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                try
                {
                    dialog.SelectedPath = this.textBoxSourcePath.Text;
                }
                catch
                {
                }
                dialog.Description = "Select the destination folder for the PDF signed documents";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    int num = this.getNumberOfPdfDocumentsInFolder(dialog.SelectedPath);
                    DialogResult yes = DialogResult.Yes;
                    if (num > 0)
                    {
                        yes = MessageBox.Show(
                            "The selected folder already contains PDF documents. Would you like to use this folder as destination folder anyway?", 
                            "Warning", 
                            MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Exclamation);
                    }
                    if (yes != DialogResult.No)
                    {
                        this.textBoxDestinationPath.Text = dialog.SelectedPath;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new Exception("An error has occured: " + exception.Message);
            }
        }

        /// <summary>
        /// Save As: writes the default settings merged with the current controls to the chosen XML
        /// file. The default file itself is not rewritten here.
        /// </summary>
        private void saveXMLConfigurationFile()
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.AddExtension = true;
                dialog.Filter = "XML Documents *.xml|*.xml";
                dialog.Title = "Save the configuration file";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.saveConfiguration(dialog.FileName, false);
                    this.toolStripStatusLabel.Text = "Configuration file was saved on the file " + Path.GetFileName(dialog.FileName);
                    MessageBox.Show(
                        "Configuration file was saved succesfully.", 
                        "Information", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Three steps: show the chosen file in the controls, copy its contents over the default
        /// configuration file, then reload from the default file. This keeps the form and the file
        /// that later runs read from in agreement. Exceptions keep only their message, and the menu
        /// handler shows them.
        /// </summary>
        private void loadXMLConfigurationFile()
        {
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = false;
                dialog.Filter = "XML Documents *.xml|*.xml";
                dialog.Title = "Load configuration file";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.loadConfiguration(false, dialog.FileName);
                    Settings settings = new Settings(dialog.FileName);
                    settings.ReadConfiguration();
                    settings.SaveConfiguration(Txt.defaultConfigurationFile);
                    this.loadConfiguration(false, Txt.defaultConfigurationFile);
                    this.toolStripStatusLabel.Text = "Configuration file was loaded from file " + Path.GetFileName(dialog.FileName);
                    MessageBox.Show(
                        "Configuration file was loaded.", 
                        "Information", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Updates the title bar and purchase controls from the registration state. It returns
        /// false only when the product is unregistered and its expiration date has passed. The
        /// remaining days use TimeSpan.Days, which truncates: 3 days and 20 hours shows as 3. When
        /// the default-registered flag is set it returns true early, and the purchase controls keep
        /// their hidden designer state.
        /// </summary>
        private bool checkRegistration()
        {
            try
            {
                bool flag = true;
                if (Registration._IS_DEFAULT_REGISTERED_)
                {
                    this.Text = "PDF Signer Server - Registered version";
                    return flag;
                }
                Registration registration = new Registration(Application.ProductName, Application.ProductVersion);
                if (registration.IsRegistered)
                {
                    this.linkLabelBuy.Visible = false;
                    this.buttonRegister.Visible = false;
                    this.registerNowToolStripMenuItem.Visible = false;
                    // A name made only of spaces falls back to the plain "Registered version"
                    // title.
                    if (!string.IsNullOrEmpty(registration.RegisteredTo.Trim()))
                    {
                        this.Text = "PDF Signer Server - Registered to " + registration.RegisteredTo;
                        return flag;
                    }
                    this.Text = "PDF Signer Server - Registered version";
                    return flag;
                }
                this.linkLabelBuy.Visible = true;
                this.buttonRegister.Visible = true;
                this.registerNowToolStripMenuItem.Visible = true;
                if (registration.GetExpirationDate() > DateTime.Now)
                {
                    this.Text = "PDF Signer Server - Expires in " + (registration.GetExpirationDate() - DateTime.Now).Days.ToString() + " days";
                    return flag;
                }
                this.Text = "PDF Signer Server - Expired on " + registration.GetExpirationDate().ToShortDateString();
                flag = false;
                return flag;
            }
            catch (Exception exception)
            {
                throw new Exception("Registration error: " + exception.Message);
            }
        }

        /// <summary>
        /// Pumps pending window messages first, so queued repaints and clicks such as Cancel are
        /// handled, then sets the text. The new text paints at the next message pump.
        /// </summary>
        private void showMessageOnToolsStrip(string message)
        {
            Application.DoEvents();
            this.toolStripStatusLabel.Text = message;
        }

        /// <summary>
        /// Unattended version of the apply handler, called from timerSignature_Tick. It repeats the
        /// same registration, verification, save and CSV checks, and on failure shows a message and
        /// returns. It signs only in folder mode; in single-document mode nothing happens after the
        /// checks. Per-file errors go to Helper.SaveErrorFile without a prompt.
        /// </summary>
        private void applySignatureAutomatically()
        {
            Settings settings = null;
            try
            {
                bool flag = this.checkRegistration();
                if (!flag)
                {
                    DialogResult result1 = MessageBox.Show(
                        Txt.MsgBox.purchaseRegisteredVersion, 
                        Txt.MsgBox.registration, 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question);
                    if (result1 == DialogResult.Yes)
                    {
                        Process.Start("http://www.vendor.example/pdf-signer-server/");
                    }
                    return;
                }
                this.verifyConfiguration();
                settings = this.saveConfiguration();
                // For list-based email (not a single address) the CSV must exist. It is read once
                // and the result thrown away, so this call only raises a read error before any
                // file is signed.
                if (settings.SendByEmail && !settings.EmailIsSingleEmail)
                {
                    if (!File.Exists(settings.EmailCSVFile))
                    {
                        throw new Exception("CSV file with emails not exists. See the Email Settings.");
                    }
                    CsvHelper.ReadCsvFile(settings.EmailCSVFile);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                PdfInsertObject obj2;
                // One signature object built from the saved settings is reused, and each file is
                // loaded into it before signing.
                PdfSignature signature = Helper.BuildPDFSignatureObject();
                Registration registration = new Registration(Application.ProductName, Application.ProductVersion);
                if (this.radioButtonFolderWithDocuments.Checked)
                {
                    this.isCanceled = false;
                    this.Cursor = Cursors.WaitCursor;
                    FileInfo[] files = new DirectoryInfo(this.textBoxSourcePath.Text).GetFiles("*.pdf");
                    // Maximum is the count plus 1 because num starts at 1 and is incremented
                    // before it is assigned. With 3 files the bar shows 2, 3, then 4, ending at
                    // Maximum. With 0 files Maximum becomes 1, equal to the designer's Minimum.
                    this.toolStripProgressBarSign.Maximum = files.Length + 1;
                    this.toolStripProgressBarSign.Visible = true;
                    this.toolStripButtonCancel.Visible = true;
                    int num = 1;
                    foreach (FileInfo info in files)
                    {
                        try
                        {
                            // Cancelling also unchecks the auto-check box. Its CheckedChanged runs
                            // setAutoSigning, which turns the timer off. timerSignature_Tick turns
                            // it back on after this returns, and the next tick sees the unchecked
                            // box and stops it.
                            if (this.isCanceled)
                            {
                                this.toolStripStatusLabel.Text = "Operation was cancelled.";
                                this.checkBoxCheckForNewFiles.Checked = false;
                                MessageBox.Show(
                                    "Operation was cancelled by the user.", 
                                    "Warning", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Exclamation);
                                return;
                            }
                            this.toolStripStatusLabel.Text = "Progress: file " + (num++).ToString() + " of " + files.Length.ToString();
                            this.toolStripProgressBarSign.Value = num;
                            // Lets Cancel clicks and repaints be handled between files. A tick
                            // cannot start here because timerSignature_Tick disabled the timer
                            // before calling this method.
                            Application.DoEvents();
                            // The source path is the text box plus a backslash and the file name.
                            // The destination below uses the same name in the other folder.
                            signature.LoadPdfDocument(this.textBoxSourcePath.Text + @"\" + info.Name);
                            // In an unregistered copy, only documents with no existing signature
                            // get the demo text. A second object loads the same file with the
                            // password copied from the first, adds the text, and the resulting
                            // bytes are loaded back into the signature object.
                            if (!registration.IsRegistered && (signature.DocumentProperties.DigitalSignatures.Count == 0))
                            {
                                obj2 = new PdfInsertObject();
                                obj2.DocumentProperties.Password = signature.DocumentProperties.Password;
                                obj2.LoadPdfDocument(this.textBoxSourcePath.Text + @"\" + info.Name);
                                obj2.AddText(Helper.GetDemoMessageText());
                                signature.LoadPdfDocument(obj2.InsertObjects());
                            }
                            // The stored setting must equal this literal exactly. A 12-page file
                            // is then signed on page 12; any other value keeps the page chosen
                            // when Helper built the object.
                            if (settings.SignaturePage == "Last Page")
                            {
                                signature.SignaturePage = signature.DocumentProperties.NumberOfPages;
                            }
                            File.WriteAllBytes(
                                this.textBoxDestinationPath.Text + @"\" + info.Name, 
                                signature.ApplyDigitalSignature());
                            Helper.WriteLog(
                                "The file " + this.textBoxSourcePath.Text + @"\" + info.Name + 
                                    " was signed and the resulting signed file is " + this.textBoxDestinationPath.Text + 
                                    @"\" + info.Name, 
                                false);
                            // Email, FTP and extra-action failures are each swallowed in their own
                            // catch. They neither stop the batch nor reach SaveErrorFile.
                            if (settings.SendByEmail)
                            {
                                try
                                {
                                    Helper.SendEmail(settings, this.textBoxDestinationPath.Text + @"\" + info.Name);
                                }
                                catch
                                {
                                }
                            }
                            if (settings.UploadToFtp)
                            {
                                try
                                {
                                    Helper.UploadFileToFtp(settings, this.textBoxDestinationPath.Text + @"\" + info.Name);
                                }
                                catch
                                {
                                }
                            }
                            if (settings.PerformAdditionalOperation)
                            {
                                try
                                {
                                    Helper.AdditionalTasks(settings, this.textBoxSourcePath.Text + @"\" + info.Name);
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch (Exception exception2)
                        {
                            // Failures in loading, signing or writing are recorded for that file,
                            // and the loop moves on to the next one.
                            Helper.SaveErrorFile(settings, this.textBoxSourcePath.Text + @"\" + info.Name, exception2.Message);
                        }
                    }
                    // Sets the status with a timestamp, so the last unattended run stays visible
                    // until the next one.
                    if (files.Length > 0)
                    {
                        this.showMessageOnToolsStrip(
                            files.Length.ToString() + " files processed on: " + DateTime.Now.ToString());
                    }
                    else
                    {
                        this.showMessageOnToolsStrip("No files to process on: " + DateTime.Now.ToString());
                    }
                }
            }
            catch (Exception exception3)
            {
                MessageBox.Show(
                    "An error has occured: " + exception3.Message, 
                    Txt.MsgBox.error, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Hand);
            }
            finally
            {
                // Runs on every exit, including the cancel return, a failed run and a
                // single-document run, and restores the UI. It leaves the timer alone because
                // timerSignature_Tick manages it.
                this.toolStripProgressBarSign.Visible = false;
                this.toolStripButtonCancel.Visible = false;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Interactive signing for both modes, also bound to the File menu item. After the same
        /// checks as the automatic run, single-document mode signs one file, then emails or uploads
        /// it and reports. Folder mode signs each PDF and shows a Yes/No prompt after any error; No
        /// stops the batch. timerEnabled records the timer state on entry so the finally block can
        /// restore it.
        /// </summary>
        private void buttonApplyDigitalSignature_Click(object sender, EventArgs e)
        {
            Settings settings = null;
            bool timerEnabled = this.timerSignature.Enabled;
            try
            {
                bool flag = this.checkRegistration();
                if (!flag)
                {
                    DialogResult result1 = MessageBox.Show(
                        Txt.MsgBox.purchaseRegisteredVersion, 
                        Txt.MsgBox.registration, 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question);
                    if (result1 == DialogResult.Yes)
                    {
                        Process.Start("http://www.vendor.example/pdf-signer-server/");
                    }
                    return;
                }
                this.verifyConfiguration();
                settings = this.saveConfiguration();
                if (settings.SendByEmail && !settings.EmailIsSingleEmail)
                {
                    if (!File.Exists(settings.EmailCSVFile))
                    {
                        throw new Exception("CSV file with emails not exists. See the Email Settings.");
                    }
                    CsvHelper.ReadCsvFile(settings.EmailCSVFile);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                PdfInsertObject obj2;
                PdfSignature signature = Helper.BuildPDFSignatureObject();
                Registration registration = new Registration(Application.ProductName, Application.ProductVersion);
                // Set by any per-file error in folder mode. It selects between the success summary
                // and the "finished with errors" summary.
                bool flag2 = false;
                if (this.radioButtonSingleDocument.Checked)
                {
                    // Every failure in this block is logged with the error flag and shown, and the
                    // method returns. The folder code below therefore never runs for a single
                    // document.
                    try
                    {
                        signature.LoadPdfDocument(this.textBoxSourcePath.Text);
                        if (!registration.IsRegistered && (signature.DocumentProperties.DigitalSignatures.Count == 0))
                        {
                            PdfInsertObject obj3 = new PdfInsertObject();
                            obj3.DocumentProperties.Password = signature.DocumentProperties.Password;
                            obj3.LoadPdfDocument(this.textBoxSourcePath.Text);
                            obj3.AddText(Helper.GetDemoMessageText());
                            signature.LoadPdfDocument(obj3.InsertObjects());
                        }
                        if (settings.SignaturePage == "Last Page")
                        {
                            signature.SignaturePage = signature.DocumentProperties.NumberOfPages;
                        }
                        this.showMessageOnToolsStrip("Applying the digital signature.");
                        // ApplyDigitalSignature runs before the file is opened for writing, so a
                        // signing failure leaves an existing destination file unchanged.
                        File.WriteAllBytes(this.textBoxDestinationPath.Text, signature.ApplyDigitalSignature());
                        Helper.WriteLog(
                            "The file " + this.textBoxSourcePath.Text + " was signed and the resulting signed file is " + 
                                this.textBoxDestinationPath.Text, 
                            false);
                        if (settings.SendByEmail)
                        {
                            this.showMessageOnToolsStrip("Send file by email.");
                            Helper.SendEmail(settings, this.textBoxDestinationPath.Text);
                        }
                        if (settings.UploadToFtp)
                        {
                            this.showMessageOnToolsStrip("Upload file to the FTP server.");
                            Helper.UploadFileToFtp(settings, this.textBoxDestinationPath.Text);
                        }
                        this.showMessageOnToolsStrip("Operation finished.");
                        MessageBox.Show(
                            "The file was digitally signed succesfully.", 
                            "Information", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Asterisk);
                        // The finally block still runs on this return, hiding the progress UI and
                        // restoring the timer.
                        return;
                    }
                    catch (Exception exception2)
                    {
                        Helper.WriteLog(
                            "The file " + this.textBoxSourcePath.Text + " was not signed succefully. The error message is: " + 
                                exception2.Message, 
                            true);
                        MessageBox.Show(
                            "An error has occured: " + exception2.Message, 
                            Txt.MsgBox.error, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Hand);
                        return;
                    }
                }
                // Reset so that a Cancel pressed during an earlier batch does not stop this one at
                // its first file.
                this.isCanceled = false;
                // As in timerSignature_Tick, a tick during the loop's DoEvents must not start an
                // automatic run inside this one; the timer is turned back on in the finally block.
                this.timerSignature.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // The files are listed once before the loop. PDFs added to the folder during the
                // run are signed only by a later run.
                FileInfo[] files = new DirectoryInfo(this.textBoxSourcePath.Text).GetFiles("*.pdf");
                this.toolStripProgressBarSign.Maximum = files.Length + 1;
                this.toolStripProgressBarSign.Visible = true;
                this.toolStripButtonCancel.Visible = true;
                int num = 1;
                foreach (FileInfo info in files)
                {
                    try
                    {
                        if (this.isCanceled)
                        {
                            this.toolStripStatusLabel.Text = "Operation was cancelled.";
                            MessageBox.Show(
                                "Operation was cancelled by the user.", 
                                "Warning", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Exclamation);
                            return;
                        }
                        // The status text gets the value before the increment ("file 1 of 3"),
                        // while the bar gets the value after it (2 of Maximum 4).
                        this.toolStripStatusLabel.Text = "Progress: file " + (num++).ToString() + " of " + files.Length.ToString();
                        this.toolStripProgressBarSign.Value = num;
                        Application.DoEvents();
                        signature.LoadPdfDocument(this.textBoxSourcePath.Text + @"\" + info.Name);
                        if (!registration.IsRegistered && (signature.DocumentProperties.DigitalSignatures.Count == 0))
                        {
                            obj2 = new PdfInsertObject();
                            obj2.DocumentProperties.Password = signature.DocumentProperties.Password;
                            obj2.LoadPdfDocument(this.textBoxSourcePath.Text + @"\" + info.Name);
                            obj2.AddText(Helper.GetDemoMessageText());
                            signature.LoadPdfDocument(obj2.InsertObjects());
                        }
                        if (settings.SignaturePage == "Last Page")
                        {
                            signature.SignaturePage = signature.DocumentProperties.NumberOfPages;
                        }
                        // Unlike the automatic run, email, FTP and extra-action failures here fall
                        // into the per-file catch. They count as errors and trigger the continue
                        // prompt.
                        File.WriteAllBytes(this.textBoxDestinationPath.Text + @"\" + info.Name, signature.ApplyDigitalSignature());
                        Helper.WriteLog(
                            "The file " + this.textBoxSourcePath.Text + @"\" + info.Name + 
                                " was signed and the resulting signed file is " + this.textBoxDestinationPath.Text + @"\" + 
                                info.Name, 
                            false);
                        if (settings.SendByEmail)
                        {
                            Helper.SendEmail(settings, this.textBoxDestinationPath.Text + @"\" + info.Name);
                        }
                        if (settings.UploadToFtp)
                        {
                            Helper.UploadFileToFtp(settings, this.textBoxDestinationPath.Text + @"\" + info.Name);
                        }
                        if (settings.PerformAdditionalOperation)
                        {
                            Helper.AdditionalTasks(settings, this.textBoxSourcePath.Text + @"\" + info.Name);
                        }
                    }
                    catch (Exception exception3)
                    {
                        flag2 = true;
                        Helper.SaveErrorFile(settings, this.textBoxSourcePath.Text + @"\" + info.Name, exception3.Message);
                        // Yes continues with the next file. No breaks out of the loop and still
                        // reaches the "finished with errors" summary, because flag2 is already
                        // set.
                        DialogResult result2 = MessageBox.Show(
                            "An error has occured: " + exception3.Message + " on file: " + info.Name + "\r\n\r\nIgnore the error and continue with next file?", 
                            Txt.MsgBox.error, 
                            MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Hand);
                        if (result2 == DialogResult.No)
                        {
                            break;
                        }
                    }
                }
                if (!flag2)
                {
                    this.toolStripStatusLabel.Text = "Operation finished.";
                    MessageBox.Show(
                        "The files available on the source folder was digitally signed succesfully.", 
                        "Information", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Asterisk);
                }
                else
                {
                    this.toolStripStatusLabel.Text = "Operation finished with errors.";
                    MessageBox.Show(
                        "Operation finished with errors.", 
                        "Warning", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception exception4)
            {
                MessageBox.Show(
                    "An error has occured: " + exception4.Message, 
                    Txt.MsgBox.error, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Hand);
            }
            finally
            {
                this.toolStripProgressBarSign.Visible = false;
                this.toolStripButtonCancel.Visible = false;
                this.Cursor = Cursors.Arrow;
                // Restores the timer state from entry, undoing the disable above even when the
                // batch returned early or threw.
                this.timerSignature.Enabled = timerEnabled;
            }
        }

        public FrmMain()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Polling runs only when folder mode and the check-for-new-files box are both on. The
        /// interval converts seconds to milliseconds: 120 gives 120000. The version label is reused
        /// to show the projected next run time; otherwise it goes back to the version and the timer
        /// stops. Ticks do not call this method, so they do not refresh the Next Sync text.
        /// </summary>
        private void setAutoSigning()
        {
            if (this.radioButtonFolderWithDocuments.Checked && this.checkBoxCheckForNewFiles.Checked)
            {
                this.timerSignature.Interval = 0x3e8 * ((int) this.numericUpDownCheckingTime.Value);
                this.toolStripStatusLabelVersion.Text = "Next Sync: " + DateTime.Now.AddSeconds((double) ((int) this.numericUpDownCheckingTime.Value)).ToString();
                this.timerSignature.Enabled = true;
            }
            else
            {
                this.toolStripStatusLabelVersion.Text = "Version: " + Application.ProductVersion.Substring(0, 3);
                this.timerSignature.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the form before loading, so it is visible while the configuration and certificate
        /// are read. A load error is shown, and the form stays open with whatever controls were set
        /// before the failure.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                base.Show();
                this.setInitialValues();
                this.loadConfiguration(false);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Registration is checked once the window is displayed. An expired trial gets the purchase
        /// prompt here, but startup is not blocked, since every signing run repeats the check.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            try
            {
                bool flag = this.checkRegistration();
                if (!flag)
                {
                    DialogResult result1 = MessageBox.Show(
                        Txt.MsgBox.purchaseRegisteredVersion, 
                        Txt.MsgBox.registration, 
                        MessageBoxButtons.YesNo, 
                        MessageBoxIcon.Question);
                    if (result1 == DialogResult.Yes)
                    {
                        Process.Start("http://www.vendor.example/pdf-signer-server/");
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Shared handler for most checkboxes, the folder radio button, and the interval control's
        /// ValueChanged and Click.
        /// </summary>
        private void checkBoxInterfaceCheck_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.interfaceCheck();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Also bound to the Tools menu item for selecting the certificate.
        /// </summary>
        private void buttonSelectDigitalCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                this.selectTheDigitalCertificate();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void buttonSignatureAppearance_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmSigAppearance().ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void buttonTimeStampSettings_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmTimeStamp().ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void buttonSetEncryption_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmEncryption().ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Also the File menu's Exit handler. A failed save is ignored so the application always
        /// exits.
        /// </summary>
        private void buttonExit_Click(object sender, EventArgs e)
        {
            try
            {
                this.saveConfiguration();
            }
            catch
            {
            }
            Application.Exit();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmAbout().ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Same save, dialog, reload sequence as selectTheDigitalCertificate, so a newly created
        /// certificate shows in the info label afterward.
        /// </summary>
        private void createDigitalCertificateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.saveConfiguration();
                new FrmCreateCert().ShowDialog();
                this.loadConfiguration(false);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// A failure to open the browser is ignored.
        /// </summary>
        private void linkLabelBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("http://www.vendor.example/pdf-signer-server/");
            }
            catch
            {
            }
        }

        /// <summary>
        /// CheckedChanged fires both when this button is checked and when it is unchecked, so every
        /// mode switch clears both paths. A file path is not valid as a folder, and a folder path
        /// is not valid as a file.
        /// </summary>
        private void radioButtonSingleDocument_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.textBoxSourcePath.Clear();
                this.textBoxDestinationPath.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Also bound to File &gt; Open. The current mode decides between a file dialog and a
        /// folder browser.
        /// </summary>
        private void buttonSelectSource_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.radioButtonSingleDocument.Checked)
                {
                    this.selectSinglePDFDocument();
                }
                else
                {
                    this.selectFolderWithPDFDocuments();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void buttonSelectDestination_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.radioButtonSingleDocument.Checked)
                {
                    this.saveSinglePDFDocument();
                }
                else
                {
                    this.saveFolderWithPDFSignedDocuments();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Order matters. Loading defaults first pushes them into the controls; saving with
        /// overwrite then writes a new Settings to the default file, replacing every stored option,
        /// not only those on this form.
        /// </summary>
        private void buttonRestoreDefaults_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show(
                    "Are you sure you want to restore default values?", 
                    "Warning", 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    this.loadConfiguration(true);
                    this.saveConfiguration(true);
                    this.toolStripStatusLabel.Text = "Default values was loaded.";
                    MessageBox.Show(
                        "Default values was loaded.", 
                        "Information", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Save Configuration As. Errors from the XML save are shown here with a status message.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.saveXMLConfigurationFile();
            }
            catch (Exception exception)
            {
                this.toolStripStatusLabel.Text = "An error has occured.";
                MessageBox.Show(
                    "An error has occured: " + exception.Message, 
                    Txt.MsgBox.error, 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Hand);
            }
        }

        private void loadConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.loadXMLConfigurationFile();
            }
            catch (Exception exception)
            {
                this.toolStripStatusLabel.Text = "An error has occured.";
                MessageBox.Show(
                    "An error has occured: " + exception.Message, 
                    "Warning", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Save Configuration (Ctrl+S) writes the form into the default configuration file.
        /// </summary>
        private void saveToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                this.saveConfiguration();
            }
            catch (Exception exception)
            {
                this.toolStripStatusLabel.Text = "An error has occured.";
                MessageBox.Show(
                    "An error has occured: " + exception.Message, 
                    "Warning", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Uses the source box when it names an existing file, which it does not in folder mode;
        /// otherwise it asks for a PDF. The password text is passed even when the password checkbox
        /// is off.
        /// </summary>
        private void documentPropertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string pdfFilePath = string.Empty;
                if (File.Exists(this.textBoxSourcePath.Text))
                {
                    pdfFilePath = this.textBoxSourcePath.Text;
                }
                else
                {
                    OpenFileDialog dialog = new OpenFileDialog();
                    dialog.Multiselect = false;
                    dialog.Filter = "PDF Documents *.pdf|*.pdf";
                    dialog.Title = "Select the PDF document";
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    pdfFilePath = dialog.FileName;
                }
                new FrmFileInfo(pdfFilePath, this.textBoxPDFPassword.Text).ShowDialog();
            }
            catch (Exception exception)
            {
                this.toolStripStatusLabel.Text = "An error has occured.";
                MessageBox.Show(
                    "An error has occured: " + exception.Message, 
                    "Warning", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Running checkRegistration again after the dialog refreshes the title and purchase
        /// controls at once.
        /// </summary>
        private void buttonRegister_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmRegistration().ShowDialog();
                this.checkRegistration();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Only the first dropped item is used. The radio button is switched before the path is
        /// written, because switching modes clears both boxes. A dropped file gets a proposed
        /// destination as in selectSinglePDFDocument; a dropped folder sets only the source.
        /// </summary>
        private void FrmMain_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Array data = (Array) e.Data.GetData(DataFormats.FileDrop);
                if (data != null)
                {
                    string path = data.GetValue(0).ToString();
                    if (File.Exists(path))
                    {
                        this.radioButtonSingleDocument.Checked = true;
                        this.textBoxSourcePath.Text = path;
                        this.textBoxDestinationPath.Text = Path.Combine(
                            Path.GetDirectoryName(this.textBoxSourcePath.Text), 
                            Path.GetFileNameWithoutExtension(this.textBoxSourcePath.Text) + 
                                "[signed]" + 
                                Path.GetExtension(this.textBoxSourcePath.Text));
                        this.toolStripStatusLabel.Text = "Selected document: " + Path.GetFileName(this.textBoxSourcePath.Text);
                    }
                    if (Directory.Exists(path))
                    {
                        this.radioButtonFolderWithDocuments.Checked = true;
                        this.textBoxSourcePath.Text = path;
                        int num = this.getNumberOfPdfDocumentsInFolder(this.textBoxSourcePath.Text);
                        this.toolStripStatusLabel.Text = "Number of PDF documents: " + num;
                        if (num == 0)
                        {
                            MessageBox.Show(
                                "The selected folder does not contain PDF documents.", 
                                "Warning", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Shows the copy effect only when the first item is an existing .pdf file or an existing
        /// folder. The extension is compared after lowercasing, so .PDF also qualifies. Other drops
        /// present in FileDrop format leave Effect as this handler found it.
        /// </summary>
        private void FrmMain_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent("FileDrop"))
                {
                    Array data = (Array) e.Data.GetData(DataFormats.FileDrop);
                    string str = data.GetValue(0).ToString().ToLower();
                    if (File.Exists(str) && (Path.GetExtension(str) == ".pdf"))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    if (Directory.Exists(str))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only sets the flag. The batch loop sees it at its next file, after Application.DoEvents
        /// has handled this click.
        /// </summary>
        private void toolStripButtonCancel_Click(object sender, EventArgs e)
        {
            this.isCanceled = true;
        }

        private void buttonEmailSettings_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmEmail().ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void buttonFTPSettings_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmFtp().ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void buttonActions_Click(object sender, EventArgs e)
        {
            try
            {
                new FrmActions().ShowDialog();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Opens log.txt from the per-user application data folder with its associated program. A
        /// missing file or a missing association is ignored.
        /// </summary>
        private void showApplicationLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Application.UserAppDataPath + @"\log.txt");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disables the timer for the whole run, so a tick raised while the batch pumps messages
        /// cannot start a second run. Enabling it again restarts the full interval from the end of
        /// the run. If the box was unchecked meanwhile, the tick only stops the timer.
        /// </summary>
        private void timerSignature_Tick(object sender, EventArgs e)
        {
            if (this.checkBoxCheckForNewFiles.Checked)
            {
                this.timerSignature.Enabled = false;
                this.applySignatureAutomatically();
                this.timerSignature.Enabled = true;
            }
            else
            {
                this.timerSignature.Enabled = false;
            }
        }

        /// <summary>
        /// Same as the application log item, but opens errorlog.txt from the same folder.
        /// </summary>
        private void showApplicationErrorLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Application.UserAppDataPath + @"\errorlog.txt");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposing components also disposes timerSignature, which InitializeComponent created
        /// with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code that also sets behavior. The interval control gets Maximum 9999 and
        /// Value 120 through decimal bit arrays, where element 0 holds the low 32 bits. The
        /// progress bar starts at Minimum and Value 1, and the purchase controls and Cancel button
        /// start hidden. Most checkboxes and the interval's ValueChanged and Click go to
        /// checkBoxInterfaceCheck_CheckedChanged, and several menu items reuse button handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(PdfSigner.FrmMain));
            this.groupBoxPath = new System.Windows.Forms.GroupBox();
            this.buttonFTPSettings = new System.Windows.Forms.Button();
            this.buttonEmailSettings = new System.Windows.Forms.Button();
            this.checkBoxUploadToFTP = new System.Windows.Forms.CheckBox();
            this.checkBoxSendByEmail = new System.Windows.Forms.CheckBox();
            this.textBoxPDFPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxRequirePDFPassword = new System.Windows.Forms.CheckBox();
            this.labelDigitallySign = new System.Windows.Forms.Label();
            this.buttonSelectDestination = new System.Windows.Forms.Button();
            this.labelDestination = new System.Windows.Forms.Label();
            this.textBoxDestinationPath = new System.Windows.Forms.TextBox();
            this.radioButtonFolderWithDocuments = new System.Windows.Forms.RadioButton();
            this.labelSource = new System.Windows.Forms.Label();
            this.radioButtonSingleDocument = new System.Windows.Forms.RadioButton();
            this.buttonSelectSource = new System.Windows.Forms.Button();
            this.textBoxSourcePath = new System.Windows.Forms.TextBox();
            this.checkBoxTimestampDocument = new System.Windows.Forms.CheckBox();
            this.labelSigningReason = new System.Windows.Forms.Label();
            this.comboBoxSigningReason = new System.Windows.Forms.ComboBox();
            this.labelSigningLocation = new System.Windows.Forms.Label();
            this.textBoxSigningLocation = new System.Windows.Forms.TextBox();
            this.checkBoxVisibleSignatureBox = new System.Windows.Forms.CheckBox();
            this.buttonSignatureAppearance = new System.Windows.Forms.Button();
            this.buttonTimeStampingSettings = new System.Windows.Forms.Button();
            this.checkBoxEncryptDocument = new System.Windows.Forms.CheckBox();
            this.buttonEncryptionSettings = new System.Windows.Forms.Button();
            this.comboBoxCertify = new System.Windows.Forms.ComboBox();
            this.labelDigitalCertificateInfo = new System.Windows.Forms.Label();
            this.buttonSelectDigitalCertificate = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxHashAlgorithm = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxCertify = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonApplyDigitalSignature = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applyDigitalSignatureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createDigitalCertificateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.signatureAppearanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeStampingSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.encryptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.restoreDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showApplicationLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showApplicationErrorLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarSign = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripButtonCancel = new System.Windows.Forms.ToolStripButton();
            this.toolStripStatusLabelSeparator = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelNextSync = new System.Windows.Forms.ToolStripStatusLabel();
            this.linkLabelBuy = new System.Windows.Forms.LinkLabel();
            this.buttonRestoreDefaults = new System.Windows.Forms.Button();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.checkBoxCheckForNewFiles = new System.Windows.Forms.CheckBox();
            this.numericUpDownCheckingTime = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonActions = new System.Windows.Forms.Button();
            this.checkBoxAdditionalActions = new System.Windows.Forms.CheckBox();
            this.groupBoxFolderExtraOptions = new System.Windows.Forms.GroupBox();
            this.timerSignature = new System.Windows.Forms.Timer(this.components);
            this.groupBoxPath.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.numericUpDownCheckingTime.BeginInit();
            this.groupBoxFolderExtraOptions.SuspendLayout();
            base.SuspendLayout();
            this.groupBoxPath.Controls.Add(this.buttonFTPSettings);
            this.groupBoxPath.Controls.Add(this.buttonEmailSettings);
            this.groupBoxPath.Controls.Add(this.checkBoxUploadToFTP);
            this.groupBoxPath.Controls.Add(this.checkBoxSendByEmail);
            this.groupBoxPath.Controls.Add(this.textBoxPDFPassword);
            this.groupBoxPath.Controls.Add(this.label3);
            this.groupBoxPath.Controls.Add(this.checkBoxRequirePDFPassword);
            this.groupBoxPath.Controls.Add(this.labelDigitallySign);
            this.groupBoxPath.Controls.Add(this.buttonSelectDestination);
            this.groupBoxPath.Controls.Add(this.labelDestination);
            this.groupBoxPath.Controls.Add(this.textBoxDestinationPath);
            this.groupBoxPath.Controls.Add(this.radioButtonFolderWithDocuments);
            this.groupBoxPath.Controls.Add(this.labelSource);
            this.groupBoxPath.Controls.Add(this.radioButtonSingleDocument);
            this.groupBoxPath.Controls.Add(this.buttonSelectSource);
            this.groupBoxPath.Controls.Add(this.textBoxSourcePath);
            this.groupBoxPath.Location = new System.Drawing.Point(12, 30);
            this.groupBoxPath.Name = "groupBoxPath";
            this.groupBoxPath.Size = new System.Drawing.Size(0x1a7, 0x115);
            this.groupBoxPath.TabIndex = 0;
            this.groupBoxPath.TabStop = false;
            this.buttonFTPSettings.Enabled = false;
            this.buttonFTPSettings.Location = new System.Drawing.Point(0x120, 0xf1);
            this.buttonFTPSettings.Name = "buttonFTPSettings";
            this.buttonFTPSettings.Size = new System.Drawing.Size(120, 0x17);
            this.buttonFTPSettings.TabIndex = 0x10;
            this.buttonFTPSettings.Text = "FTP Settings...";
            this.buttonFTPSettings.UseVisualStyleBackColor = true;
            this.buttonFTPSettings.Click += new System.EventHandler(this.buttonFTPSettings_Click);
            this.buttonEmailSettings.Enabled = false;
            this.buttonEmailSettings.Location = new System.Drawing.Point(0x120, 0xd6);
            this.buttonEmailSettings.Name = "buttonEmailSettings";
            this.buttonEmailSettings.Size = new System.Drawing.Size(120, 0x17);
            this.buttonEmailSettings.TabIndex = 15;
            this.buttonEmailSettings.Text = "Email Settings...";
            this.buttonEmailSettings.UseVisualStyleBackColor = true;
            this.buttonEmailSettings.Click += new System.EventHandler(this.buttonEmailSettings_Click);
            this.checkBoxUploadToFTP.AutoSize = true;
            this.checkBoxUploadToFTP.Location = new System.Drawing.Point(0x18, 0xf7);
            this.checkBoxUploadToFTP.Name = "checkBoxUploadToFTP";
            this.checkBoxUploadToFTP.Size = new System.Drawing.Size(0xf1, 0x11);
            this.checkBoxUploadToFTP.TabIndex = 15;
            this.checkBoxUploadToFTP.Text = "Upload the digitally signed file to a FTP server";
            this.checkBoxUploadToFTP.UseVisualStyleBackColor = true;
            this.checkBoxUploadToFTP.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.checkBoxSendByEmail.AutoSize = true;
            this.checkBoxSendByEmail.Location = new System.Drawing.Point(0x18, 0xda);
            this.checkBoxSendByEmail.Name = "checkBoxSendByEmail";
            this.checkBoxSendByEmail.Size = new System.Drawing.Size(0xc5, 0x11);
            this.checkBoxSendByEmail.TabIndex = 15;
            this.checkBoxSendByEmail.Text = "Send the digitally signed file by email";
            this.checkBoxSendByEmail.UseVisualStyleBackColor = true;
            this.checkBoxSendByEmail.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.textBoxPDFPassword.Enabled = false;
            this.textBoxPDFPassword.Location = new System.Drawing.Point(0xf3, 0x67);
            this.textBoxPDFPassword.Name = "textBoxPDFPassword";
            this.textBoxPDFPassword.Size = new System.Drawing.Size(0xa5, 20);
            this.textBoxPDFPassword.TabIndex = 7;
            this.textBoxPDFPassword.UseSystemPasswordChar = true;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 0xc0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0xba, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "After the digital signature is performed:";
            this.checkBoxRequirePDFPassword.AutoSize = true;
            this.checkBoxRequirePDFPassword.Location = new System.Drawing.Point(0x18, 0x69);
            this.checkBoxRequirePDFPassword.Name = "checkBoxRequirePDFPassword";
            this.checkBoxRequirePDFPassword.Size = new System.Drawing.Size(0xdb, 0x11);
            this.checkBoxRequirePDFPassword.TabIndex = 6;
            this.checkBoxRequirePDFPassword.Text = "Password to open encrypted documents:";
            this.checkBoxRequirePDFPassword.UseVisualStyleBackColor = true;
            this.checkBoxRequirePDFPassword.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.labelDigitallySign.AutoSize = true;
            this.labelDigitallySign.Location = new System.Drawing.Point(6, 0x13);
            this.labelDigitallySign.Name = "labelDigitallySign";
            this.labelDigitallySign.Size = new System.Drawing.Size(0x44, 13);
            this.labelDigitallySign.TabIndex = 0;
            this.labelDigitallySign.Text = "Digitally sign:";
            this.buttonSelectDestination.Location = new System.Drawing.Point(6, 0x95);
            this.buttonSelectDestination.Name = "buttonSelectDestination";
            this.buttonSelectDestination.Size = new System.Drawing.Size(0x20, 20);
            this.buttonSelectDestination.TabIndex = 9;
            this.buttonSelectDestination.Text = "...";
            this.buttonSelectDestination.UseVisualStyleBackColor = true;
            this.buttonSelectDestination.Click += new System.EventHandler(this.buttonSelectDestination_Click);
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(7, 0x84);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(0x3f, 13);
            this.labelDestination.TabIndex = 8;
            this.labelDestination.Text = "Destination:";
            this.textBoxDestinationPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBoxDestinationPath.Location = new System.Drawing.Point(0x2c, 0x95);
            this.textBoxDestinationPath.Name = "textBoxDestinationPath";
            this.textBoxDestinationPath.Size = new System.Drawing.Size(0x16c, 20);
            this.textBoxDestinationPath.TabIndex = 10;
            this.radioButtonFolderWithDocuments.AutoSize = true;
            this.radioButtonFolderWithDocuments.Location = new System.Drawing.Point(160, 0x27);
            this.radioButtonFolderWithDocuments.Name = "radioButtonFolderWithDocuments";
            this.radioButtonFolderWithDocuments.Size = new System.Drawing.Size(0xa2, 0x11);
            this.radioButtonFolderWithDocuments.TabIndex = 2;
            this.radioButtonFolderWithDocuments.Text = "A folder with PDF documents";
            this.radioButtonFolderWithDocuments.UseVisualStyleBackColor = true;
            this.radioButtonFolderWithDocuments.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(6, 0x3d);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(0x2c, 13);
            this.labelSource.TabIndex = 3;
            this.labelSource.Text = "Source:";
            this.radioButtonSingleDocument.AutoSize = true;
            this.radioButtonSingleDocument.Checked = true;
            this.radioButtonSingleDocument.Location = new System.Drawing.Point(9, 0x27);
            this.radioButtonSingleDocument.Name = "radioButtonSingleDocument";
            this.radioButtonSingleDocument.Size = new System.Drawing.Size(0x88, 0x11);
            this.radioButtonSingleDocument.TabIndex = 1;
            this.radioButtonSingleDocument.TabStop = true;
            this.radioButtonSingleDocument.Text = "A single PDF document";
            this.radioButtonSingleDocument.UseVisualStyleBackColor = true;
            this.radioButtonSingleDocument.CheckedChanged += new System.EventHandler(this.radioButtonSingleDocument_CheckedChanged);
            this.buttonSelectSource.Location = new System.Drawing.Point(6, 0x4e);
            this.buttonSelectSource.Name = "buttonSelectSource";
            this.buttonSelectSource.Size = new System.Drawing.Size(0x20, 20);
            this.buttonSelectSource.TabIndex = 4;
            this.buttonSelectSource.Text = "...";
            this.buttonSelectSource.UseVisualStyleBackColor = true;
            this.buttonSelectSource.Click += new System.EventHandler(this.buttonSelectSource_Click);
            this.textBoxSourcePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBoxSourcePath.Location = new System.Drawing.Point(0x2c, 0x4e);
            this.textBoxSourcePath.Name = "textBoxSourcePath";
            this.textBoxSourcePath.Size = new System.Drawing.Size(0x16c, 20);
            this.textBoxSourcePath.TabIndex = 5;
            this.checkBoxTimestampDocument.AutoSize = true;
            this.checkBoxTimestampDocument.Location = new System.Drawing.Point(12, 0xda);
            this.checkBoxTimestampDocument.Name = "checkBoxTimestampDocument";
            this.checkBoxTimestampDocument.Size = new System.Drawing.Size(130, 0x11);
            this.checkBoxTimestampDocument.TabIndex = 9;
            this.checkBoxTimestampDocument.Text = "Time stamp document";
            this.checkBoxTimestampDocument.UseVisualStyleBackColor = true;
            this.checkBoxTimestampDocument.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.labelSigningReason.AutoSize = true;
            this.labelSigningReason.Location = new System.Drawing.Point(11, 0x16);
            this.labelSigningReason.Name = "labelSigningReason";
            this.labelSigningReason.Size = new System.Drawing.Size(80, 13);
            this.labelSigningReason.TabIndex = 0;
            this.labelSigningReason.Text = "Signing reason:";
            this.comboBoxSigningReason.FormattingEnabled = true;
            this.comboBoxSigningReason.Items.AddRange(new object[] { "I am the author of this document", "I have reviewed this document", "I am approving this document", "I attest to the accuracy and authenticity of this document", "I agree to specified portions of this document" });
            this.comboBoxSigningReason.Location = new System.Drawing.Point(0x6c, 0x13);
            this.comboBoxSigningReason.MaxLength = 150;
            this.comboBoxSigningReason.Name = "comboBoxSigningReason";
            this.comboBoxSigningReason.Size = new System.Drawing.Size(0xb9, 0x15);
            this.comboBoxSigningReason.TabIndex = 1;
            this.labelSigningLocation.AutoSize = true;
            this.labelSigningLocation.Location = new System.Drawing.Point(11, 0x35);
            this.labelSigningLocation.Name = "labelSigningLocation";
            this.labelSigningLocation.Size = new System.Drawing.Size(0x55, 13);
            this.labelSigningLocation.TabIndex = 2;
            this.labelSigningLocation.Text = "Signing location:";
            this.textBoxSigningLocation.Location = new System.Drawing.Point(0x6c, 50);
            this.textBoxSigningLocation.MaxLength = 150;
            this.textBoxSigningLocation.Name = "textBoxSigningLocation";
            this.textBoxSigningLocation.Size = new System.Drawing.Size(0xb9, 20);
            this.textBoxSigningLocation.TabIndex = 3;
            this.checkBoxVisibleSignatureBox.AutoSize = true;
            this.checkBoxVisibleSignatureBox.Checked = true;
            this.checkBoxVisibleSignatureBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxVisibleSignatureBox.Location = new System.Drawing.Point(12, 0xbd);
            this.checkBoxVisibleSignatureBox.Name = "checkBoxVisibleSignatureBox";
            this.checkBoxVisibleSignatureBox.Size = new System.Drawing.Size(0x7a, 0x11);
            this.checkBoxVisibleSignatureBox.TabIndex = 7;
            this.checkBoxVisibleSignatureBox.Text = "Visible signature box";
            this.checkBoxVisibleSignatureBox.UseVisualStyleBackColor = true;
            this.checkBoxVisibleSignatureBox.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.buttonSignatureAppearance.Location = new System.Drawing.Point(0x92, 0xb9);
            this.buttonSignatureAppearance.Name = "buttonSignatureAppearance";
            this.buttonSignatureAppearance.Size = new System.Drawing.Size(0x93, 0x17);
            this.buttonSignatureAppearance.TabIndex = 8;
            this.buttonSignatureAppearance.Text = "Signature Appearance...";
            this.buttonSignatureAppearance.UseVisualStyleBackColor = true;
            this.buttonSignatureAppearance.Click += new System.EventHandler(this.buttonSignatureAppearance_Click);
            this.buttonTimeStampingSettings.Enabled = false;
            this.buttonTimeStampingSettings.Location = new System.Drawing.Point(0x92, 0xd6);
            this.buttonTimeStampingSettings.Name = "buttonTimeStampingSettings";
            this.buttonTimeStampingSettings.Size = new System.Drawing.Size(0x93, 0x17);
            this.buttonTimeStampingSettings.TabIndex = 10;
            this.buttonTimeStampingSettings.Text = "Time Stamping Settings...";
            this.buttonTimeStampingSettings.UseVisualStyleBackColor = true;
            this.buttonTimeStampingSettings.Click += new System.EventHandler(this.buttonTimeStampSettings_Click);
            this.checkBoxEncryptDocument.AutoSize = true;
            this.checkBoxEncryptDocument.Location = new System.Drawing.Point(12, 0xf7);
            this.checkBoxEncryptDocument.Name = "checkBoxEncryptDocument";
            this.checkBoxEncryptDocument.Size = new System.Drawing.Size(0x70, 0x11);
            this.checkBoxEncryptDocument.TabIndex = 11;
            this.checkBoxEncryptDocument.Text = "Encrypt document";
            this.checkBoxEncryptDocument.UseVisualStyleBackColor = true;
            this.checkBoxEncryptDocument.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.buttonEncryptionSettings.Enabled = false;
            this.buttonEncryptionSettings.Location = new System.Drawing.Point(0x92, 0xf3);
            this.buttonEncryptionSettings.Name = "buttonEncryptionSettings";
            this.buttonEncryptionSettings.Size = new System.Drawing.Size(0x93, 0x17);
            this.buttonEncryptionSettings.TabIndex = 12;
            this.buttonEncryptionSettings.Text = "Encryption Settings...";
            this.buttonEncryptionSettings.UseVisualStyleBackColor = true;
            this.buttonEncryptionSettings.Click += new System.EventHandler(this.buttonSetEncryption_Click);
            this.comboBoxCertify.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCertify.Enabled = false;
            this.comboBoxCertify.FormattingEnabled = true;
            this.comboBoxCertify.Items.AddRange(new object[] { "No changes allowed", "Permit annotations and form filling", "Permit form filling" });
            this.comboBoxCertify.Location = new System.Drawing.Point(12, 0x9b);
            this.comboBoxCertify.Name = "comboBoxCertify";
            this.comboBoxCertify.Size = new System.Drawing.Size(0x119, 0x15);
            this.comboBoxCertify.TabIndex = 6;
            this.labelDigitalCertificateInfo.Location = new System.Drawing.Point(9, 0x2b);
            this.labelDigitalCertificateInfo.Name = "labelDigitalCertificateInfo";
            this.labelDigitalCertificateInfo.Size = new System.Drawing.Size(0x11c, 0x37);
            this.labelDigitalCertificateInfo.TabIndex = 2;
            this.labelDigitalCertificateInfo.Text = "Digital certificate is not available. In order to add a signature on the PDF documents, select a digital certificate.";
            this.buttonSelectDigitalCertificate.Location = new System.Drawing.Point(12, 14);
            this.buttonSelectDigitalCertificate.Name = "buttonSelectDigitalCertificate";
            this.buttonSelectDigitalCertificate.Size = new System.Drawing.Size(0x119, 0x17);
            this.buttonSelectDigitalCertificate.TabIndex = 0;
            this.buttonSelectDigitalCertificate.Text = "Select the Digital Certificate...";
            this.buttonSelectDigitalCertificate.UseVisualStyleBackColor = true;
            this.buttonSelectDigitalCertificate.Click += new System.EventHandler(this.buttonSelectDigitalCertificate_Click);
            this.groupBox2.Controls.Add(this.comboBoxHashAlgorithm);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.checkBoxVisibleSignatureBox);
            this.groupBox2.Controls.Add(this.buttonSignatureAppearance);
            this.groupBox2.Controls.Add(this.buttonSelectDigitalCertificate);
            this.groupBox2.Controls.Add(this.checkBoxTimestampDocument);
            this.groupBox2.Controls.Add(this.checkBoxCertify);
            this.groupBox2.Controls.Add(this.labelDigitalCertificateInfo);
            this.groupBox2.Controls.Add(this.comboBoxCertify);
            this.groupBox2.Controls.Add(this.buttonTimeStampingSettings);
            this.groupBox2.Controls.Add(this.checkBoxEncryptDocument);
            this.groupBox2.Controls.Add(this.buttonEncryptionSettings);
            this.groupBox2.Location = new System.Drawing.Point(0x1b9, 30);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(0x12e, 0x115);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.comboBoxHashAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHashAlgorithm.FormattingEnabled = true;
            this.comboBoxHashAlgorithm.Items.AddRange(new object[] { "SHA1", "SHA256", "SHA384", "SHA512" });
            this.comboBoxHashAlgorithm.Location = new System.Drawing.Point(0xad, 0x68);
            this.comboBoxHashAlgorithm.Name = "comboBoxHashAlgorithm";
            this.comboBoxHashAlgorithm.Size = new System.Drawing.Size(120, 0x15);
            this.comboBoxHashAlgorithm.TabIndex = 4;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 0x6c);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x9c, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Digital signature hash algorithm:";
            this.checkBoxCertify.AutoSize = true;
            this.checkBoxCertify.Location = new System.Drawing.Point(12, 0x84);
            this.checkBoxCertify.Name = "checkBoxCertify";
            this.checkBoxCertify.Size = new System.Drawing.Size(0x81, 0x11);
            this.checkBoxCertify.TabIndex = 5;
            this.checkBoxCertify.Text = "Certify PDF document";
            this.checkBoxCertify.UseVisualStyleBackColor = true;
            this.checkBoxCertify.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.groupBox3.Controls.Add(this.labelSigningReason);
            this.groupBox3.Controls.Add(this.textBoxSigningLocation);
            this.groupBox3.Controls.Add(this.comboBoxSigningReason);
            this.groupBox3.Controls.Add(this.labelSigningLocation);
            this.groupBox3.Location = new System.Drawing.Point(0x1b9, 0x139);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(0x12e, 0x51);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.buttonApplyDigitalSignature.Location = new System.Drawing.Point(0x211, 0x1a2);
            this.buttonApplyDigitalSignature.Name = "buttonApplyDigitalSignature";
            this.buttonApplyDigitalSignature.Size = new System.Drawing.Size(140, 0x17);
            this.buttonApplyDigitalSignature.TabIndex = 6;
            this.buttonApplyDigitalSignature.Text = "Apply Digital Signature";
            this.buttonApplyDigitalSignature.UseVisualStyleBackColor = true;
            this.buttonApplyDigitalSignature.Click += new System.EventHandler(this.buttonApplyDigitalSignature_Click);
            this.buttonExit.Location = new System.Drawing.Point(0x2a3, 0x1a2);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(0x3b, 0x17);
            this.buttonExit.TabIndex = 7;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileToolStripMenuItem, this.toolsToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(756, 0x18);
            this.menuStrip.TabIndex = 0x3d;
            this.menuStrip.Text = "menuStrip1";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.openToolStripMenuItem, this.documentPropertiesToolStripMenuItem, this.applyDigitalSignatureToolStripMenuItem, this.toolStripSeparator, this.saveToolStripMenuItem, this.saveAsToolStripMenuItem, this.loadConfigurationToolStripMenuItem, this.toolStripSeparator2, this.exitToolStripMenuItem });
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(0x25, 20);
            this.fileToolStripMenuItem.Text = "&File";
            this.openToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("openToolStripMenuItem.Image");
            this.openToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = (System.Windows.Forms.Keys) (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O);
            this.openToolStripMenuItem.Size = new System.Drawing.Size(0xd7, 0x16);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.buttonSelectSource_Click);
            this.documentPropertiesToolStripMenuItem.Name = "documentPropertiesToolStripMenuItem";
            this.documentPropertiesToolStripMenuItem.Size = new System.Drawing.Size(0xd7, 0x16);
            this.documentPropertiesToolStripMenuItem.Text = "Document Properties...";
            this.documentPropertiesToolStripMenuItem.Click += new System.EventHandler(this.documentPropertiesToolStripMenuItem_Click);
            this.applyDigitalSignatureToolStripMenuItem.Name = "applyDigitalSignatureToolStripMenuItem";
            this.applyDigitalSignatureToolStripMenuItem.Size = new System.Drawing.Size(0xd7, 0x16);
            this.applyDigitalSignatureToolStripMenuItem.Text = "Apply Digital Signature...";
            this.applyDigitalSignatureToolStripMenuItem.Click += new System.EventHandler(this.buttonApplyDigitalSignature_Click);
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(0xd4, 6);
            this.saveToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("saveToolStripMenuItem.Image");
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = (System.Windows.Forms.Keys) (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(0xd7, 0x16);
            this.saveToolStripMenuItem.Text = "Save Configuration";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click_1);
            this.saveAsToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(0xd7, 0x16);
            this.saveAsToolStripMenuItem.Text = "&Save Configuration As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            this.loadConfigurationToolStripMenuItem.Name = "loadConfigurationToolStripMenuItem";
            this.loadConfigurationToolStripMenuItem.Size = new System.Drawing.Size(0xd7, 0x16);
            this.loadConfigurationToolStripMenuItem.Text = "Load Configuration...";
            this.loadConfigurationToolStripMenuItem.Click += new System.EventHandler(this.loadConfigurationToolStripMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(0xd4, 6);
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(0xd7, 0x16);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.buttonExit_Click);
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.customizeToolStripMenuItem, this.createDigitalCertificateToolStripMenuItem, this.toolStripMenuItem1, this.signatureAppearanceToolStripMenuItem, this.timeStampingSettingsToolStripMenuItem, this.encryptionToolStripMenuItem, this.toolStripMenuItem2, this.restoreDefaultsToolStripMenuItem, this.showApplicationLogsToolStripMenuItem, this.showApplicationErrorLogToolStripMenuItem });
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(0x2e, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            this.customizeToolStripMenuItem.Name = "customizeToolStripMenuItem";
            this.customizeToolStripMenuItem.Size = new System.Drawing.Size(0xf4, 0x16);
            this.customizeToolStripMenuItem.Text = "Select the Digital Certificate...";
            this.customizeToolStripMenuItem.Click += new System.EventHandler(this.buttonSelectDigitalCertificate_Click);
            this.createDigitalCertificateToolStripMenuItem.Name = "createDigitalCertificateToolStripMenuItem";
            this.createDigitalCertificateToolStripMenuItem.Size = new System.Drawing.Size(0xf4, 0x16);
            this.createDigitalCertificateToolStripMenuItem.Text = "Create a self-signed Certificate...";
            this.createDigitalCertificateToolStripMenuItem.Click += new System.EventHandler(this.createDigitalCertificateToolStripMenuItem_Click);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(0xf1, 6);
            this.signatureAppearanceToolStripMenuItem.Name = "signatureAppearanceToolStripMenuItem";
            this.signatureAppearanceToolStripMenuItem.Size = new System.Drawing.Size(0xf4, 0x16);
            this.signatureAppearanceToolStripMenuItem.Text = "Signature Appearance....";
            this.signatureAppearanceToolStripMenuItem.Click += new System.EventHandler(this.buttonSignatureAppearance_Click);
            this.timeStampingSettingsToolStripMenuItem.Name = "timeStampingSettingsToolStripMenuItem";
            this.timeStampingSettingsToolStripMenuItem.Size = new System.Drawing.Size(0xf4, 0x16);
            this.timeStampingSettingsToolStripMenuItem.Text = "Time Stamping Settings...";
            this.timeStampingSettingsToolStripMenuItem.Click += new System.EventHandler(this.buttonTimeStampSettings_Click);
            this.encryptionToolStripMenuItem.Name = "encryptionToolStripMenuItem";
            this.encryptionToolStripMenuItem.Size = new System.Drawing.Size(0xf4, 0x16);
            this.encryptionToolStripMenuItem.Text = "Encryption Settings...";
            this.encryptionToolStripMenuItem.Click += new System.EventHandler(this.buttonSetEncryption_Click);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(0xf1, 6);
            this.restoreDefaultsToolStripMenuItem.Name = "restoreDefaultsToolStripMenuItem";
            this.restoreDefaultsToolStripMenuItem.Size = new System.Drawing.Size(0xf4, 0x16);
            this.restoreDefaultsToolStripMenuItem.Text = "Restore Defaults";
            this.restoreDefaultsToolStripMenuItem.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
            this.showApplicationLogsToolStripMenuItem.Name = "showApplicationLogsToolStripMenuItem";
            this.showApplicationLogsToolStripMenuItem.Size = new System.Drawing.Size(0xf4, 0x16);
            this.showApplicationLogsToolStripMenuItem.Text = "Show Application Log...";
            this.showApplicationLogsToolStripMenuItem.Click += new System.EventHandler(this.showApplicationLogsToolStripMenuItem_Click);
            this.showApplicationErrorLogToolStripMenuItem.Name = "showApplicationErrorLogToolStripMenuItem";
            this.showApplicationErrorLogToolStripMenuItem.Size = new System.Drawing.Size(0xf4, 0x16);
            this.showApplicationErrorLogToolStripMenuItem.Text = "Show Application Error Log...";
            this.showApplicationErrorLogToolStripMenuItem.Click += new System.EventHandler(this.showApplicationErrorLogToolStripMenuItem_Click);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.aboutToolStripMenuItem, this.registerNowToolStripMenuItem });
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(0x2c, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(0x99, 0x16);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            this.registerNowToolStripMenuItem.Name = "registerNowToolStripMenuItem";
            this.registerNowToolStripMenuItem.Size = new System.Drawing.Size(0x99, 0x16);
            this.registerNowToolStripMenuItem.Text = "Register Now...";
            this.registerNowToolStripMenuItem.Visible = false;
            this.registerNowToolStripMenuItem.Click += new System.EventHandler(this.buttonRegister_Click);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel, this.toolStripProgressBarSign, this.toolStripButtonCancel, this.toolStripStatusLabelSeparator, this.toolStripStatusLabelVersion, this.toolStripStatusLabelNextSync });
            this.statusStrip.Location = new System.Drawing.Point(0, 0x1c8);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(756, 0x16);
            this.statusStrip.TabIndex = 8;
            this.statusStrip.Text = "statusStrip1";
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0x63, 0x11);
            this.toolStripStatusLabel.Text = "PDF Signer Server";
            this.toolStripProgressBarSign.Minimum = 1;
            this.toolStripProgressBarSign.Name = "toolStripProgressBarSign";
            this.toolStripProgressBarSign.Size = new System.Drawing.Size(100, 0x10);
            this.toolStripProgressBarSign.Value = 1;
            this.toolStripProgressBarSign.Visible = false;
            this.toolStripButtonCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonCancel.Image = (System.Drawing.Image)resources.GetObject("toolStripButtonCancel.Image");
            this.toolStripButtonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCancel.Name = "toolStripButtonCancel";
            this.toolStripButtonCancel.Size = new System.Drawing.Size(0x2f, 20);
            this.toolStripButtonCancel.Text = "Cancel";
            this.toolStripButtonCancel.Visible = false;
            this.toolStripButtonCancel.Click += new System.EventHandler(this.toolStripButtonCancel_Click);
            this.toolStripStatusLabelSeparator.Name = "toolStripStatusLabelSeparator";
            this.toolStripStatusLabelSeparator.Size = new System.Drawing.Size(0x278, 0x11);
            this.toolStripStatusLabelSeparator.Spring = true;
            this.toolStripStatusLabelVersion.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripStatusLabelVersion.Name = "toolStripStatusLabelVersion";
            this.toolStripStatusLabelVersion.Size = new System.Drawing.Size(10, 0x11);
            this.toolStripStatusLabelVersion.Text = " ";
            this.toolStripStatusLabelNextSync.Name = "toolStripStatusLabelNextSync";
            this.toolStripStatusLabelNextSync.Size = new System.Drawing.Size(0, 0x11);
            this.linkLabelBuy.AutoSize = true;
            this.linkLabelBuy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.linkLabelBuy.Location = new System.Drawing.Point(0xff, 0x1a7);
            this.linkLabelBuy.Name = "linkLabelBuy";
            this.linkLabelBuy.Size = new System.Drawing.Size(0x3d, 13);
            this.linkLabelBuy.TabIndex = 4;
            this.linkLabelBuy.TabStop = true;
            this.linkLabelBuy.Text = "Buy Now!";
            this.linkLabelBuy.Visible = false;
            this.linkLabelBuy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBuy_LinkClicked);
            this.buttonRestoreDefaults.Location = new System.Drawing.Point(0x12, 0x1a2);
            this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
            this.buttonRestoreDefaults.Size = new System.Drawing.Size(0x7c, 0x17);
            this.buttonRestoreDefaults.TabIndex = 3;
            this.buttonRestoreDefaults.Text = "Restore Defaults";
            this.buttonRestoreDefaults.UseVisualStyleBackColor = true;
            this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
            this.buttonRegister.Location = new System.Drawing.Point(0x147, 0x1a2);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(0x5d, 0x17);
            this.buttonRegister.TabIndex = 5;
            this.buttonRegister.Text = "Register Now";
            this.buttonRegister.UseVisualStyleBackColor = true;
            this.buttonRegister.Visible = false;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            this.checkBoxCheckForNewFiles.AutoSize = true;
            this.checkBoxCheckForNewFiles.Location = new System.Drawing.Point(0x18, 0x13);
            this.checkBoxCheckForNewFiles.Name = "checkBoxCheckForNewFiles";
            this.checkBoxCheckForNewFiles.Size = new System.Drawing.Size(0xf2, 0x11);
            this.checkBoxCheckForNewFiles.TabIndex = 12;
            this.checkBoxCheckForNewFiles.Text = "Check the source folder for new files on every";
            this.checkBoxCheckForNewFiles.UseVisualStyleBackColor = true;
            this.checkBoxCheckForNewFiles.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.numericUpDownCheckingTime.Enabled = false;
            this.numericUpDownCheckingTime.Location = new System.Drawing.Point(0x112, 0x12);
            NumericUpDown local1 = this.numericUpDownCheckingTime;
            int[] bits = new int[4];
            bits[0] = 0x270f;
            local1.Maximum = new decimal(bits);
            this.numericUpDownCheckingTime.Name = "numericUpDownCheckingTime";
            this.numericUpDownCheckingTime.Size = new System.Drawing.Size(0x31, 20);
            this.numericUpDownCheckingTime.TabIndex = 13;
            NumericUpDown local2 = this.numericUpDownCheckingTime;
            int[] numArray2 = new int[4];
            numArray2[0] = 120;
            local2.Value = new decimal(numArray2);
            this.numericUpDownCheckingTime.ValueChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.numericUpDownCheckingTime.Click += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0x14d, 0x16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x2f, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "seconds";
            this.buttonActions.Enabled = false;
            this.buttonActions.Location = new System.Drawing.Point(0x120, 0x31);
            this.buttonActions.Name = "buttonActions";
            this.buttonActions.Size = new System.Drawing.Size(120, 0x17);
            this.buttonActions.TabIndex = 14;
            this.buttonActions.Text = "Configure Actions...";
            this.buttonActions.UseVisualStyleBackColor = true;
            this.buttonActions.Click += new System.EventHandler(this.buttonActions_Click);
            this.checkBoxAdditionalActions.AutoSize = true;
            this.checkBoxAdditionalActions.Location = new System.Drawing.Point(0x18, 0x35);
            this.checkBoxAdditionalActions.Name = "checkBoxAdditionalActions";
            this.checkBoxAdditionalActions.Size = new System.Drawing.Size(0x108, 0x11);
            this.checkBoxAdditionalActions.TabIndex = 12;
            this.checkBoxAdditionalActions.Text = "Perform additional actions after signature operation";
            this.checkBoxAdditionalActions.UseVisualStyleBackColor = true;
            this.checkBoxAdditionalActions.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            this.groupBoxFolderExtraOptions.Controls.Add(this.buttonActions);
            this.groupBoxFolderExtraOptions.Controls.Add(this.checkBoxCheckForNewFiles);
            this.groupBoxFolderExtraOptions.Controls.Add(this.label1);
            this.groupBoxFolderExtraOptions.Controls.Add(this.checkBoxAdditionalActions);
            this.groupBoxFolderExtraOptions.Controls.Add(this.numericUpDownCheckingTime);
            this.groupBoxFolderExtraOptions.Enabled = false;
            this.groupBoxFolderExtraOptions.Location = new System.Drawing.Point(12, 0x139);
            this.groupBoxFolderExtraOptions.Name = "groupBoxFolderExtraOptions";
            this.groupBoxFolderExtraOptions.Size = new System.Drawing.Size(0x1a7, 0x51);
            this.groupBoxFolderExtraOptions.TabIndex = 0x3e;
            this.groupBoxFolderExtraOptions.TabStop = false;
            this.timerSignature.Interval = 600000;
            this.timerSignature.Tick += new System.EventHandler(this.timerSignature_Tick);
            this.AllowDrop = true;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 0x1de);
            base.Controls.Add(this.groupBoxFolderExtraOptions);
            base.Controls.Add(this.buttonRegister);
            base.Controls.Add(this.linkLabelBuy);
            base.Controls.Add(this.statusStrip);
            base.Controls.Add(this.buttonExit);
            base.Controls.Add(this.buttonRestoreDefaults);
            base.Controls.Add(this.buttonApplyDigitalSignature);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBoxPath);
            base.Controls.Add(this.menuStrip);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            base.MainMenuStrip = this.menuStrip;
            base.MaximizeBox = false;
            base.Name = "FrmMain";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Signer Server";
            base.Load += new System.EventHandler(this.MainForm_Load);
            base.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragEnter);
            this.groupBoxPath.ResumeLayout(false);
            this.groupBoxPath.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.numericUpDownCheckingTime.EndInit();
            this.groupBoxFolderExtraOptions.ResumeLayout(false);
            this.groupBoxFolderExtraOptions.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        internal static string doNotsignSignedFiles = "2939827cef29ae0540a5";
    }
}
