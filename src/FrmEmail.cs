/*
 * A modal dialog for editing the email settings that are stored in the default configuration file
 * through Settings. On Load, setInitialValues sets single-recipient mode and then
 * loadConfiguration fills the controls from the file. OK runs verifyConfiguration before
 * saveConfiguration, so the port text has already been parsed once before it is saved. Cancel
 * closes the dialog without writing anything. The two recipient radio buttons share one
 * CheckedChanged handler, which calls interfaceCheck to enable either the single To Address
 * controls or the CSV file controls.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace PdfSigner
{
    /// <summary>
    /// This module stores the interface codes of the email settings module.
    /// </summary>

    public class FrmEmail : System.Windows.Forms.Form
    {
        #region "Designer Objects and Controls"

        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxStrongSSL;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxEmailPort;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxEmailServer;
        private System.Windows.Forms.Label labelTimeStampServer;
        private System.Windows.Forms.CheckBox checkBoxEmailIsSSL;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelTimeStampPassword;
        private System.Windows.Forms.Label labelTimeStampUsername;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.CheckBox checkBoxEmailIsHTML;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxEmailBodyFile;
        private System.Windows.Forms.Button buttonSelectEmailBody;
        private System.Windows.Forms.TextBox textBoxEmailSubject;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxEmailFromAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonRestoreDefaults;
        /// <summary>
        /// Both radio buttons sit in groupBox2, so checking one unchecks the other. Code that
        /// checks one of them does not need to clear its sibling.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonMultipleEmails;
        private System.Windows.Forms.RadioButton radioButtonIsSingleEmail;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxEmailToAddress;
        private System.Windows.Forms.Label labelToAddress;
        private System.Windows.Forms.Label labelCsvFile;
        private System.Windows.Forms.TextBox textBoxCsvFile;
        private System.Windows.Forms.Button buttonSelectCSVFile;
        private System.Windows.Forms.Button buttonGenerateCSVHeader;

        #endregion

        #region "Aux Codes"

        /// <summary>
        /// The designer already checks radioButtonIsSingleEmail, so setting it again does not
        /// change the value and may not raise CheckedChanged. interfaceCheck is called directly so
        /// the enabled state is correct before loading.
        /// </summary>
        private void setInitialValues()
        {
            try
            {
                radioButtonIsSingleEmail.Checked = true;
                interfaceCheck();
            }
            catch { }
        }

        /// <summary>
        /// Only resets the controls to their default values. Nothing is written to the file until
        /// OK succeeds, so Cancel after a restore keeps the saved settings.
        /// </summary>
        private void restoreDefaults()
        {
            try
            {
                textBoxEmailServer.Clear();
                textBoxEmailPort.Text = "587";
                checkBoxEmailIsSSL.Checked = false;
                textBoxUsername.Clear();
                textBoxPassword.Clear();
                checkBoxStrongSSL.Checked = false;
                textBoxEmailFromAddress.Clear();
                textBoxEmailSubject.Clear();
                textBoxEmailBodyFile.Clear();
                checkBoxEmailIsHTML.Checked = false;
                // Checking this button unchecks radioButtonMultipleEmails. Its CheckedChanged
                // handler then updates which recipient controls are enabled.
                radioButtonIsSingleEmail.Checked = true;
                textBoxEmailToAddress.Clear();
                textBoxCsvFile.Clear();
            }
            catch { }
        }

        /// <summary>
        /// Throws at the first failed check, so only one problem is reported per OK click. Username
        /// and password are not checked, which matches the label that calls them optional.
        /// </summary>
        private void verifyConfiguration()
        {
            try
            {
                if (string.IsNullOrEmpty(textBoxEmailServer.Text)) { throw new Exception("Email Server cannot be empty."); }

                // Only checks that int.Parse accepts the text. For example, "587" passes and "58a"
                // fails. saveConfiguration parses the port again and relies on this check having
                // passed.
                try { int x = int.Parse(textBoxEmailPort.Text); }
                catch (Exception ex) { throw new Exception("Server port must be numeric: " + ex.Message); }

                if (string.IsNullOrEmpty(textBoxEmailFromAddress.Text)) { throw new Exception("From Address cannot be empty."); }
                if (!Helper.IsEmailAddressValid(textBoxEmailFromAddress.Text)) { throw new Exception("From Address format is invalid."); }

                if (string.IsNullOrEmpty(textBoxEmailSubject.Text)) { throw new Exception("Email Subject cannot be empty."); }
                if (string.IsNullOrEmpty(textBoxEmailBodyFile.Text)) { throw new Exception("Email body file cannot be empty."); }
                if (!File.Exists(textBoxEmailBodyFile.Text)) { throw new Exception("Email body file not exists."); }

                // Only the controls for the active mode are validated. The other mode's field can
                // hold anything.
                if (radioButtonIsSingleEmail.Checked)
                {
                    if (string.IsNullOrEmpty(textBoxEmailToAddress.Text)) { throw new Exception("To Address cannot be empty."); }
                    if (!Helper.IsEmailAddressValid(textBoxEmailToAddress.Text)) { throw new Exception("To Address format is invalid."); }
                }
                else
                {
                    // File.Exists returns false for an empty path, so an empty CSV box also fails
                    // here.
                    if (!File.Exists(textBoxCsvFile.Text)) { throw new Exception("CSV file not exists."); }
                }
            }
            catch (Exception ex) { throw new Exception("Invalid settings: " + ex.Message); }
        }

        /// <summary>
        /// Derives every enabled state from the current radio buttons, so it gives the same result
        /// no matter how often it runs.
        /// </summary>
        private void interfaceCheck()
        {
            try
            {
                labelToAddress.Enabled = radioButtonIsSingleEmail.Checked;
                textBoxEmailToAddress.Enabled = radioButtonIsSingleEmail.Checked;

                labelCsvFile.Enabled = radioButtonMultipleEmails.Checked;
                textBoxCsvFile.Enabled = radioButtonMultipleEmails.Checked;
                buttonSelectCSVFile.Enabled = radioButtonMultipleEmails.Checked;
                buttonGenerateCSVHeader.Enabled = radioButtonMultipleEmails.Checked;
            }
            catch { }
        }

        /// <summary>
        /// Reads the existing file first, then overwrites only the email fields before saving. Any
        /// other values stay as ReadConfiguration loaded them.
        /// </summary>
        private void saveConfiguration()
        {
            try
            {
                Settings config = new Settings(Txt.defaultConfigurationFile);
                config.ReadConfiguration();

                config.EmailServer = textBoxEmailServer.Text;
                // Cannot fail when called from buttonOK_Click, because verifyConfiguration already
                // parsed this text.
                config.EmailPort = int.Parse(textBoxEmailPort.Text);
                config.EmailIsSSL = checkBoxEmailIsSSL.Checked;
                config.EmailUsername = textBoxUsername.Text;
                config.EmailPassword = textBoxPassword.Text;
                config.EmailStrongSSL = checkBoxStrongSSL.Checked;
                config.EmailFromAddress = textBoxEmailFromAddress.Text;
                config.EmailSubject = textBoxEmailSubject.Text;
                config.EmailBodyFile = textBoxEmailBodyFile.Text;
                config.EmailIsHTML = checkBoxEmailIsHTML.Checked;

                // The To Address and the CSV path are both stored whatever the mode, so switching
                // modes later brings back the other value.
                config.EmailIsSingleEmail = radioButtonIsSingleEmail.Checked;
                config.EmailToAddress = textBoxEmailToAddress.Text;
                config.EmailCSVFile = textBoxCsvFile.Text;

                config.SaveConfiguration();
            }
            catch (Exception ex) { throw new Exception("Error on saving configuration: " + ex.Message); }
        }

        /// <summary>
        /// Fills the controls from the configuration file. Any exception is rethrown with a
        /// reading-error prefix and shown by FrmEmail_Load.
        /// </summary>
        private void loadConfiguration()
        {
            try
            {
                Settings config = new Settings(Txt.defaultConfigurationFile);
                config.ReadConfiguration();

                textBoxEmailServer.Text = config.EmailServer;
                textBoxEmailPort.Text = config.EmailPort.ToString();
                checkBoxEmailIsSSL.Checked = config.EmailIsSSL;
                textBoxUsername.Text = config.EmailUsername;
                textBoxPassword.Text = config.EmailPassword;
                checkBoxStrongSSL.Checked = config.EmailStrongSSL;
                textBoxEmailFromAddress.Text = config.EmailFromAddress;
                textBoxEmailSubject.Text = config.EmailSubject;
                textBoxEmailBodyFile.Text = config.EmailBodyFile;
                checkBoxEmailIsHTML.Checked = config.EmailIsHTML;
                
                // Both buttons are set explicitly, which leaves the pair consistent with the
                // stored flag. The resulting CheckedChanged events update the enabled controls.
                radioButtonIsSingleEmail.Checked = config.EmailIsSingleEmail;
                radioButtonMultipleEmails.Checked = !config.EmailIsSingleEmail;
                textBoxEmailToAddress.Text = config.EmailToAddress;

                // A CSV path whose file no longer exists is not shown, so the box keeps its
                // current text, which is empty on first load.
                if (File.Exists(config.EmailCSVFile))
                    textBoxCsvFile.Text = config.EmailCSVFile;
            }
            catch (Exception ex) { throw new Exception("Error on reading configuration: " + ex.Message); }
        }

        #endregion

        #region "Public Constructor"

        public FrmEmail() { InitializeComponent(); }

        #endregion

        #region "Interface Events"

        /// <summary>
        /// setInitialValues must run first so the enabled state is valid even when
        /// loadConfiguration throws partway through. A load error is shown, and the dialog still
        /// opens with whatever was filled in.
        /// </summary>
        private void FrmEmail_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                setInitialValues();
                loadConfiguration();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Asks for confirmation before resetting the controls. A "No" answer leaves every control
        /// unchanged.
        /// </summary>
        private void buttonRestoreDefaults_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show("Are you sure you want to restore default values?", "Warning",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    restoreDefaults();
                    MessageBox.Show("Default values was loaded.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Close is reached only if validation and saving both succeed. On failure a warning is
        /// shown and the dialog stays open with the user's entries intact.
        /// </summary>
        private void buttonOK_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                verifyConfiguration();
                saveConfiguration();
                this.Close();
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Txt.MsgBox.warning, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
        }

        /// <summary>
        /// Wired to the CheckedChanged event of both radio buttons. It fires for the button being
        /// unchecked and for the one being checked, and interfaceCheck gives the same result each
        /// time.
        /// </summary>
        private void checkBoxInterfaceCheck_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            try { interfaceCheck(); }
            catch { }
        }

        /// <summary>
        /// Cancelling the dialog returns early and leaves the current path unchanged. The chosen
        /// file is not read here; verifyConfiguration later checks that it exists.
        /// </summary>
        private void buttonSelectEmailBody_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                OpenFileDialog fd = new OpenFileDialog();
                fd.Multiselect = false;
                fd.Filter = "Text files *.txt|*.txt";
                fd.Title = "Select the email body text file";

                if (fd.ShowDialog() != DialogResult.OK) { return; }
                textBoxEmailBodyFile.Text = fd.FileName;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Accepts .csv and .txt files.
        /// </summary>
        private void buttonSelectCSVFile_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog fd = new OpenFileDialog();
                fd.Multiselect = false;
                fd.Filter = "CSV files *.csv,*.txt|*.csv;*.txt";
                fd.Title = "Select the CSV file";

                if (fd.ShowDialog() != DialogResult.OK) { return; }

                // CsvHelper.ReadCsvFile runs before the path is stored. If it throws, the catch
                // shows the error and the textbox keeps its old path.
                MessageBox.Show("Number of entries found on the CSV file: " + CsvHelper.ReadCsvFile(fd.FileName), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBoxCsvFile.Text = fd.FileName;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Writes a template with a FileNamePrefix,EmailAddress,Comments header and four sample
        /// rows. The samples show both a full file name and a name prefix in the first column. The
        /// file is only saved; it is not loaded into the CSV box.
        /// </summary>
        private void buttonGenerateCSVHeader_Click(object sender, EventArgs e)
        {
            try
            {
                string fileContent = @"FileNamePrefix,EmailAddress,Comments" + Environment.NewLine;
                fileContent += "\"test.pdf\",\"email@email.com\",\"The file test.pdf will be send by email to email@email.com\"" + Environment.NewLine;
                fileContent += "\"test1.pdf\",\"email1@email.com\",\"The file test1.pdf will be send by email to email1@email.com\"" + Environment.NewLine;
                fileContent += "\"testAA\",\"emailA@email.com\",\"All files that starts with testAA (testAA1.pdf, testaa2.pdf, testAa3.pdf) will be send by email to emailA@email.com\"" + Environment.NewLine;
                fileContent += "\"testB\",\"emailB@email.com\",\"All files that starts with testB (testB.pdf, testBBBB.pdf, testB1B.pdf) will be send by email to emailB@email.com\"" + Environment.NewLine;

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.FileName = "TestCSV";
                sfd.Filter = "CSV files *.csv|*.csv";
                sfd.Title = "Save the CSV header file";

                if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK) { return; }
                // WriteAllText overwrites an existing file at the chosen path. The
                // SaveFileDialog's default overwrite prompt is the only warning.
                File.WriteAllText(sfd.FileName, fileContent);
            }
            catch (Exception ex) { MessageBox.Show("An error has occurred: " + ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        #endregion

        #region "Component Designer generated code"

        /// <summary>
        /// Because components stays null, only base.Dispose runs. The child controls are disposed
        /// as part of the form's control collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the event handlers. The CSV controls start
        /// disabled, radioButtonIsSingleEmail starts checked, and CancelButton maps the Esc key to
        /// buttonCancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxStrongSSL = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxEmailPort = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxEmailServer = new System.Windows.Forms.TextBox();
            this.labelTimeStampServer = new System.Windows.Forms.Label();
            this.checkBoxEmailIsSSL = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelTimeStampPassword = new System.Windows.Forms.Label();
            this.labelTimeStampUsername = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.checkBoxEmailIsHTML = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxEmailBodyFile = new System.Windows.Forms.TextBox();
            this.buttonSelectEmailBody = new System.Windows.Forms.Button();
            this.textBoxEmailSubject = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonGenerateCSVHeader = new System.Windows.Forms.Button();
            this.labelCsvFile = new System.Windows.Forms.Label();
            this.textBoxCsvFile = new System.Windows.Forms.TextBox();
            this.buttonSelectCSVFile = new System.Windows.Forms.Button();
            this.radioButtonMultipleEmails = new System.Windows.Forms.RadioButton();
            this.radioButtonIsSingleEmail = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxEmailToAddress = new System.Windows.Forms.TextBox();
            this.labelToAddress = new System.Windows.Forms.Label();
            this.textBoxEmailFromAddress = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonRestoreDefaults = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxStrongSSL);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.textBoxEmailPort);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBoxEmailServer);
            this.groupBox1.Controls.Add(this.labelTimeStampServer);
            this.groupBox1.Controls.Add(this.checkBoxEmailIsSSL);
            this.groupBox1.Controls.Add(this.textBoxPassword);
            this.groupBox1.Controls.Add(this.labelTimeStampPassword);
            this.groupBox1.Controls.Add(this.labelTimeStampUsername);
            this.groupBox1.Controls.Add(this.textBoxUsername);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(447, 130);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Server settings";
            // 
            // checkBoxStrongSSL
            // 
            this.checkBoxStrongSSL.AutoSize = true;
            this.checkBoxStrongSSL.Location = new System.Drawing.Point(16, 105);
            this.checkBoxStrongSSL.Name = "checkBoxStrongSSL";
            this.checkBoxStrongSSL.Size = new System.Drawing.Size(270, 17);
            this.checkBoxStrongSSL.TabIndex = 16;
            this.checkBoxStrongSSL.Text = "Enable strong SSL email server certificate validation";
            this.checkBoxStrongSSL.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(239, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Email Server authentication credentials (optional):";
            // 
            // textBoxEmailPort
            // 
            this.textBoxEmailPort.Location = new System.Drawing.Point(269, 19);
            this.textBoxEmailPort.Name = "textBoxEmailPort";
            this.textBoxEmailPort.Size = new System.Drawing.Size(39, 20);
            this.textBoxEmailPort.TabIndex = 1;
            this.textBoxEmailPort.Text = "587";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(236, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Port:";
            // 
            // textBoxEmailServer
            // 
            this.textBoxEmailServer.Location = new System.Drawing.Point(93, 19);
            this.textBoxEmailServer.Name = "textBoxEmailServer";
            this.textBoxEmailServer.Size = new System.Drawing.Size(133, 20);
            this.textBoxEmailServer.TabIndex = 0;
            // 
            // labelTimeStampServer
            // 
            this.labelTimeStampServer.AutoSize = true;
            this.labelTimeStampServer.Location = new System.Drawing.Point(13, 22);
            this.labelTimeStampServer.Name = "labelTimeStampServer";
            this.labelTimeStampServer.Size = new System.Drawing.Size(69, 13);
            this.labelTimeStampServer.TabIndex = 0;
            this.labelTimeStampServer.Text = "Email Server:";
            // 
            // checkBoxEmailIsSSL
            // 
            this.checkBoxEmailIsSSL.AutoSize = true;
            this.checkBoxEmailIsSSL.Location = new System.Drawing.Point(321, 21);
            this.checkBoxEmailIsSSL.Name = "checkBoxEmailIsSSL";
            this.checkBoxEmailIsSSL.Size = new System.Drawing.Size(82, 17);
            this.checkBoxEmailIsSSL.TabIndex = 2;
            this.checkBoxEmailIsSSL.Text = "Enable SSL";
            this.checkBoxEmailIsSSL.UseVisualStyleBackColor = true;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(300, 74);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(133, 20);
            this.textBoxPassword.TabIndex = 5;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // labelTimeStampPassword
            // 
            this.labelTimeStampPassword.AutoSize = true;
            this.labelTimeStampPassword.Location = new System.Drawing.Point(239, 77);
            this.labelTimeStampPassword.Name = "labelTimeStampPassword";
            this.labelTimeStampPassword.Size = new System.Drawing.Size(56, 13);
            this.labelTimeStampPassword.TabIndex = 5;
            this.labelTimeStampPassword.Text = "Password:";
            // 
            // labelTimeStampUsername
            // 
            this.labelTimeStampUsername.AutoSize = true;
            this.labelTimeStampUsername.Location = new System.Drawing.Point(33, 77);
            this.labelTimeStampUsername.Name = "labelTimeStampUsername";
            this.labelTimeStampUsername.Size = new System.Drawing.Size(58, 13);
            this.labelTimeStampUsername.TabIndex = 3;
            this.labelTimeStampUsername.Text = "Username:";
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Location = new System.Drawing.Point(93, 74);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(133, 20);
            this.textBoxUsername.TabIndex = 4;
            // 
            // checkBoxEmailIsHTML
            // 
            this.checkBoxEmailIsHTML.AutoSize = true;
            this.checkBoxEmailIsHTML.Location = new System.Drawing.Point(15, 100);
            this.checkBoxEmailIsHTML.Name = "checkBoxEmailIsHTML";
            this.checkBoxEmailIsHTML.Size = new System.Drawing.Size(154, 17);
            this.checkBoxEmailIsHTML.TabIndex = 5;
            this.checkBoxEmailIsHTML.Text = "Send email in HTML format";
            this.checkBoxEmailIsHTML.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Email body file:";
            // 
            // textBoxEmailBodyFile
            // 
            this.textBoxEmailBodyFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxEmailBodyFile.Location = new System.Drawing.Point(93, 71);
            this.textBoxEmailBodyFile.Name = "textBoxEmailBodyFile";
            this.textBoxEmailBodyFile.Size = new System.Drawing.Size(302, 20);
            this.textBoxEmailBodyFile.TabIndex = 3;
            // 
            // buttonSelectEmailBody
            // 
            this.buttonSelectEmailBody.Location = new System.Drawing.Point(401, 71);
            this.buttonSelectEmailBody.Name = "buttonSelectEmailBody";
            this.buttonSelectEmailBody.Size = new System.Drawing.Size(32, 20);
            this.buttonSelectEmailBody.TabIndex = 4;
            this.buttonSelectEmailBody.Text = "...";
            this.buttonSelectEmailBody.UseVisualStyleBackColor = true;
            this.buttonSelectEmailBody.Click += new System.EventHandler(this.buttonSelectEmailBody_Click);
            // 
            // textBoxEmailSubject
            // 
            this.textBoxEmailSubject.Location = new System.Drawing.Point(93, 45);
            this.textBoxEmailSubject.Name = "textBoxEmailSubject";
            this.textBoxEmailSubject.Size = new System.Drawing.Size(340, 20);
            this.textBoxEmailSubject.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Email subject:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonGenerateCSVHeader);
            this.groupBox2.Controls.Add(this.labelCsvFile);
            this.groupBox2.Controls.Add(this.textBoxCsvFile);
            this.groupBox2.Controls.Add(this.buttonSelectCSVFile);
            this.groupBox2.Controls.Add(this.radioButtonMultipleEmails);
            this.groupBox2.Controls.Add(this.radioButtonIsSingleEmail);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.textBoxEmailToAddress);
            this.groupBox2.Controls.Add(this.labelToAddress);
            this.groupBox2.Controls.Add(this.checkBoxEmailIsHTML);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.textBoxEmailBodyFile);
            this.groupBox2.Controls.Add(this.buttonSelectEmailBody);
            this.groupBox2.Controls.Add(this.textBoxEmailSubject);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.textBoxEmailFromAddress);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(12, 148);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(447, 300);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Email settings";
            // 
            // buttonGenerateCSVHeader
            // 
            this.buttonGenerateCSVHeader.Enabled = false;
            this.buttonGenerateCSVHeader.Location = new System.Drawing.Point(269, 264);
            this.buttonGenerateCSVHeader.Name = "buttonGenerateCSVHeader";
            this.buttonGenerateCSVHeader.Size = new System.Drawing.Size(166, 23);
            this.buttonGenerateCSVHeader.TabIndex = 29;
            this.buttonGenerateCSVHeader.Text = "Generate CSV File Header";
            this.buttonGenerateCSVHeader.UseVisualStyleBackColor = true;
            this.buttonGenerateCSVHeader.Click += new System.EventHandler(this.buttonGenerateCSVHeader_Click);
            // 
            // labelCsvFile
            // 
            this.labelCsvFile.AutoSize = true;
            this.labelCsvFile.Location = new System.Drawing.Point(13, 241);
            this.labelCsvFile.Name = "labelCsvFile";
            this.labelCsvFile.Size = new System.Drawing.Size(47, 13);
            this.labelCsvFile.TabIndex = 28;
            this.labelCsvFile.Text = "CSV file:";
            // 
            // textBoxCsvFile
            // 
            this.textBoxCsvFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCsvFile.Location = new System.Drawing.Point(93, 238);
            this.textBoxCsvFile.Name = "textBoxCsvFile";
            this.textBoxCsvFile.Size = new System.Drawing.Size(302, 20);
            this.textBoxCsvFile.TabIndex = 26;
            // 
            // buttonSelectCSVFile
            // 
            this.buttonSelectCSVFile.Location = new System.Drawing.Point(401, 238);
            this.buttonSelectCSVFile.Name = "buttonSelectCSVFile";
            this.buttonSelectCSVFile.Size = new System.Drawing.Size(32, 20);
            this.buttonSelectCSVFile.TabIndex = 27;
            this.buttonSelectCSVFile.Text = "...";
            this.buttonSelectCSVFile.UseVisualStyleBackColor = true;
            this.buttonSelectCSVFile.Click += new System.EventHandler(this.buttonSelectCSVFile_Click);
            // 
            // radioButtonMultipleEmails
            // 
            this.radioButtonMultipleEmails.AutoSize = true;
            this.radioButtonMultipleEmails.Location = new System.Drawing.Point(16, 215);
            this.radioButtonMultipleEmails.Name = "radioButtonMultipleEmails";
            this.radioButtonMultipleEmails.Size = new System.Drawing.Size(252, 17);
            this.radioButtonMultipleEmails.TabIndex = 25;
            this.radioButtonMultipleEmails.Text = "An email address related to the document name:";
            this.radioButtonMultipleEmails.UseVisualStyleBackColor = true;
            this.radioButtonMultipleEmails.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // radioButtonIsSingleEmail
            // 
            this.radioButtonIsSingleEmail.AutoSize = true;
            this.radioButtonIsSingleEmail.Checked = true;
            this.radioButtonIsSingleEmail.Location = new System.Drawing.Point(16, 154);
            this.radioButtonIsSingleEmail.Name = "radioButtonIsSingleEmail";
            this.radioButtonIsSingleEmail.Size = new System.Drawing.Size(141, 17);
            this.radioButtonIsSingleEmail.TabIndex = 24;
            this.radioButtonIsSingleEmail.TabStop = true;
            this.radioButtonIsSingleEmail.Text = "A specific email address:";
            this.radioButtonIsSingleEmail.UseVisualStyleBackColor = true;
            this.radioButtonIsSingleEmail.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 129);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(138, 13);
            this.label7.TabIndex = 23;
            this.label7.Text = "Send signed file by email to:";
            // 
            // textBoxEmailToAddress
            // 
            this.textBoxEmailToAddress.Location = new System.Drawing.Point(93, 177);
            this.textBoxEmailToAddress.Name = "textBoxEmailToAddress";
            this.textBoxEmailToAddress.Size = new System.Drawing.Size(340, 20);
            this.textBoxEmailToAddress.TabIndex = 21;
            // 
            // labelToAddress
            // 
            this.labelToAddress.AutoSize = true;
            this.labelToAddress.Location = new System.Drawing.Point(13, 181);
            this.labelToAddress.Name = "labelToAddress";
            this.labelToAddress.Size = new System.Drawing.Size(64, 13);
            this.labelToAddress.TabIndex = 22;
            this.labelToAddress.Text = "To Address:";
            // 
            // textBoxEmailFromAddress
            // 
            this.textBoxEmailFromAddress.Location = new System.Drawing.Point(93, 19);
            this.textBoxEmailFromAddress.Name = "textBoxEmailFromAddress";
            this.textBoxEmailFromAddress.Size = new System.Drawing.Size(340, 20);
            this.textBoxEmailFromAddress.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "From Address:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(371, 460);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(73, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(292, 460);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(73, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonRestoreDefaults
            // 
            this.buttonRestoreDefaults.Location = new System.Drawing.Point(27, 460);
            this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
            this.buttonRestoreDefaults.Size = new System.Drawing.Size(123, 23);
            this.buttonRestoreDefaults.TabIndex = 2;
            this.buttonRestoreDefaults.Text = "Restore Defaults";
            this.buttonRestoreDefaults.UseVisualStyleBackColor = true;
            this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
            // 
            // FrmEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(471, 503);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonRestoreDefaults);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEmail";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Email Options";
            this.Load += new System.EventHandler(this.FrmEmail_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
