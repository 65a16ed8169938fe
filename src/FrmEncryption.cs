/*
 * Provides a dialog for editing the PDF encryption settings kept in the default configuration
 * file: the document restriction flags, one password (user or owner), and an encryption level. On
 * Load it copies the stored settings into the controls. OK first validates the input, then writes
 * it back and closes; any error is shown in a message box and the dialog stays open. The Cancel
 * button has no handler, so it saves nothing. interfaceCheck runs whenever the "no changes" box or
 * either password radio button changes, and keeps the dependent controls consistent with them.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace PdfSigner
{
    public class FrmEncryption : Form
    {
        #region Private fields

        private IContainer components;
        private GroupBox groupBoxEncryptionLevel;
        private RadioButton radioButton128AES;
        private RadioButton radioButton128RC4;
        private RadioButton radioButton40RC4;
        private GroupBox groupBoxPasswords;
        private RadioButton radioButtonOwnerPassword;
        private RadioButton radioButtonUserPassword;
        private TextBox textBoxOwnerPassword;
        private TextBox textBoxUserPassword;
        private Label label6;
        private Label labelUserPassword;
        private GroupBox groupBoxRestrictions;
        private CheckBox checkBoxCC;
        private CheckBox checkBoxFFF;
        private CheckBox checkBoxCFA;
        private CheckBox checkBoxNoChangesPermitted;
        private Button buttonCancel;
        private Button buttonOK;
        private CheckBox checkBoxP;
        private CheckBox checkBoxDA;
        private Button buttonRestoreDefaults;

        #endregion

        #region Other private methods

        /// <summary>
        /// While "no changes" is checked, the five permission boxes are both disabled and cleared.
        /// So any configuration saved from this dialog never combines "no changes" with an allow
        /// flag. Only the text box for the selected password kind is editable.
        /// </summary>
        private void interfaceCheck()
        {
            try
            {
                checkBoxFFF.Enabled = !checkBoxNoChangesPermitted.Checked;
                checkBoxDA.Enabled = !checkBoxNoChangesPermitted.Checked;
                checkBoxCC.Enabled = !checkBoxNoChangesPermitted.Checked;
                checkBoxCFA.Enabled = !checkBoxNoChangesPermitted.Checked;
                checkBoxP.Enabled = !checkBoxNoChangesPermitted.Checked;
                if (checkBoxNoChangesPermitted.Checked)
                {
                    checkBoxFFF.Checked = false;
                    checkBoxDA.Checked = false;
                    checkBoxCC.Checked = false;
                    checkBoxCFA.Checked = false;
                    checkBoxP.Checked = false;
                }

                textBoxUserPassword.Enabled = radioButtonUserPassword.Checked;
                textBoxOwnerPassword.Enabled = radioButtonOwnerPassword.Checked;
            }
            catch
            {
                // Not important
            }
        }

        /// <summary>
        /// Resets the controls to the same values the designer sets at startup: no changes, owner
        /// password, 128-bit AES. Nothing is written until OK is pressed. Setting these values can
        /// raise CheckedChanged, which runs interfaceCheck and updates the enabled state.
        /// </summary>
        private void restoreDefaults()
        {
            try
            {
                checkBoxNoChangesPermitted.Checked = true;
                checkBoxCC.Checked = false;
                checkBoxCFA.Checked = false;
                checkBoxDA.Checked = false;
                checkBoxFFF.Checked = false;
                checkBoxP.Checked = false;
                radioButtonOwnerPassword.Checked = true;
                textBoxOwnerPassword.Clear();
                textBoxUserPassword.Clear();
                radioButton128AES.Checked = true;
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Verify the inserted configuration.
        /// </summary>
        private void verifyConfiguration()
        {
            try
            {
                // Only the password of the selected kind must be non-empty; the other fields have
                // no checks. The message gets the "Invalid settings: " prefix, which
                // buttonOK_Click shows to the user.
                if (radioButtonUserPassword.Checked && string.IsNullOrEmpty(textBoxUserPassword.Text))
                    throw new Exception("User password cannot be empty.");
                if (radioButtonOwnerPassword.Checked && string.IsNullOrEmpty(textBoxOwnerPassword.Text))
                    throw new Exception("Owner password cannot be empty.");
            }
            catch (Exception ex)
            {
                throw new Exception("Invalid settings: " + ex.Message);
            }
        }

        /// <summary>
        ///     Save the inserted configuration.
        /// </summary>
        private void saveConfiguration()
        {
            try
            {
                // The file is read first, so the object starts with its current stored values.
                // Only the encryption fields below are changed before it is saved.
                var setting = new Settings(Txt.defaultConfigurationFile);
                setting.ReadConfiguration();

                setting.EncryptionNoChangesPermitted = checkBoxNoChangesPermitted.Checked;
                setting.EncryptionAllowFillingOfFormFields = checkBoxFFF.Checked;
                setting.EncryptionAllowDocumentAssembly = checkBoxDA.Checked;
                setting.EncryptionAllowContentCopying = checkBoxCC.Checked;
                setting.EncryptionAllowContentCopyingForAccessibility = checkBoxCFA.Checked;
                setting.EncryptionAllowPrinting = checkBoxP.Checked;
                // Only one password is kept. The other is stored as an empty string, and
                // loadConfiguration relies on that to decide which radio button to select.
                if (radioButtonUserPassword.Checked)
                {
                    setting.EncryptionUserPassword = textBoxUserPassword.Text;
                    setting.EncryptionOwnerPassword = string.Empty;
                }
                else
                {
                    setting.EncryptionOwnerPassword = textBoxOwnerPassword.Text;
                    setting.EncryptionUserPassword = string.Empty;
                }
                // The three radio buttons share a group box, so exactly one of them is checked and
                // exactly one level is assigned: 0 for 40-bit RC4, 1 for 128-bit RC4, 2 for AES.
                if (radioButton40RC4.Checked) setting.EncryptionLevel = 0;
                if (radioButton128RC4.Checked) setting.EncryptionLevel = 1;
                if (radioButton128AES.Checked) setting.EncryptionLevel = 2;
                setting.SaveConfiguration();
            }
            catch (Exception ex)
            {
                throw new Exception("Error on saving configuration: " + ex.Message);
            }
        }


        /// <summary>
        ///     Load the configuration.
        /// </summary>
        private void loadConfiguration()
        {
            try
            {
                var setting = new Settings(Txt.defaultConfigurationFile);
                setting.ReadConfiguration();

                // CheckedChanged fires only when the value actually changes. For example, a stored
                // true matches the designer default, so interfaceCheck does not run on this line.
                checkBoxNoChangesPermitted.Checked = setting.EncryptionNoChangesPermitted;
                checkBoxFFF.Checked = setting.EncryptionAllowFillingOfFormFields;
                checkBoxDA.Checked = setting.EncryptionAllowDocumentAssembly;
                checkBoxCC.Checked = setting.EncryptionAllowContentCopying;
                checkBoxCFA.Checked = setting.EncryptionAllowContentCopyingForAccessibility;
                checkBoxP.Checked = setting.EncryptionAllowPrinting;
                // When both passwords are stored, the owner block below runs last and wins. When
                // neither is, the designer defaults stay: owner password selected, with an empty
                // box that must be filled in before OK.
                if (!string.IsNullOrEmpty(setting.EncryptionUserPassword))
                {
                    radioButtonUserPassword.Checked = true;
                    textBoxUserPassword.Text = setting.EncryptionUserPassword;
                    textBoxOwnerPassword.Text = string.Empty;
                }
                if (!string.IsNullOrEmpty(setting.EncryptionOwnerPassword))
                {
                    radioButtonOwnerPassword.Checked = true;
                    textBoxOwnerPassword.Text = setting.EncryptionOwnerPassword;
                    textBoxUserPassword.Text = string.Empty;
                }
                // A stored level outside 0–2 matches none of these tests. In that case the current
                // selection stays, which is 128-bit AES from the designer.
                if (setting.EncryptionLevel == 0) radioButton40RC4.Checked = true;
                if (setting.EncryptionLevel == 1) radioButton128RC4.Checked = true;
                if (setting.EncryptionLevel == 2) radioButton128AES.Checked = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Error on reading configuration: " + ex.Message);
            }
        }

        #endregion

        #region Constructor method

        /// <summary>
        /// Only builds the controls with their designer defaults. The stored settings are applied
        /// later, in the Load handler.
        /// </summary>
        public FrmEncryption()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        private void checkBoxInterfaceCheck_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                interfaceCheck();
            }
            catch
            {
                // Not important
            }
        }

        /// <summary>
        /// Validation runs before saving, so input that fails it is never written. Close is reached
        /// only if both steps succeed; otherwise the prefixed message appears as a warning and the
        /// user can correct the input.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                verifyConfiguration();
                saveConfiguration();
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// If loading fails, the error is shown but the form still opens. Controls keep their
        /// designer defaults, or whatever values were set before the failure.
        /// </summary>
        private void FrmEncryption_Load(object sender, EventArgs e)
        {
            try
            {
                loadConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Asks for confirmation before restoring. The restore changes only the controls, so
        /// pressing Cancel afterwards still leaves the file untouched.
        /// </summary>
        private void buttonRestoreDefaults_Click(object sender, EventArgs e)
        {
            try
            {
                var result = MessageBox.Show("Are you sure you want to restore default values?", "Warning",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    restoreDefaults();
                    MessageBox.Show("Default values was loaded.", "Information", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container before the base form cleans up its
            // controls.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, lays them out, and wires the handlers: OK, Restore Defaults, Load,
        /// and CheckedChanged on the "no changes" box and both password radio buttons. The
        /// form-field and assembly boxes are hidden with Visible false, yet their values are still
        /// loaded and saved. Both password boxes mask their input.
        /// </summary>
        private void InitializeComponent()
        {
            groupBoxEncryptionLevel = new GroupBox();
            radioButton128AES = new RadioButton();
            radioButton128RC4 = new RadioButton();
            radioButton40RC4 = new RadioButton();
            groupBoxPasswords = new GroupBox();
            radioButtonOwnerPassword = new RadioButton();
            radioButtonUserPassword = new RadioButton();
            textBoxOwnerPassword = new TextBox();
            textBoxUserPassword = new TextBox();
            label6 = new Label();
            labelUserPassword = new Label();
            groupBoxRestrictions = new GroupBox();
            checkBoxP = new CheckBox();
            checkBoxNoChangesPermitted = new CheckBox();
            checkBoxCC = new CheckBox();
            checkBoxDA = new CheckBox();
            checkBoxCFA = new CheckBox();
            checkBoxFFF = new CheckBox();
            buttonCancel = new Button();
            buttonOK = new Button();
            buttonRestoreDefaults = new Button();
            groupBoxEncryptionLevel.SuspendLayout();
            groupBoxPasswords.SuspendLayout();
            groupBoxRestrictions.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxEncryptionLevel
            // 
            groupBoxEncryptionLevel.Controls.Add(radioButton128AES);
            groupBoxEncryptionLevel.Controls.Add(radioButton128RC4);
            groupBoxEncryptionLevel.Controls.Add(radioButton40RC4);
            groupBoxEncryptionLevel.Location = new Point(258, 85);
            groupBoxEncryptionLevel.Name = "groupBoxEncryptionLevel";
            groupBoxEncryptionLevel.Size = new Size(162, 110);
            groupBoxEncryptionLevel.TabIndex = 2;
            groupBoxEncryptionLevel.TabStop = false;
            groupBoxEncryptionLevel.Text = "Encryption level";
            // 
            // radioButton128AES
            // 
            radioButton128AES.AutoSize = true;
            radioButton128AES.Checked = true;
            radioButton128AES.Location = new Point(6, 82);
            radioButton128AES.Name = "radioButton128AES";
            radioButton128AES.Size = new Size(110, 17);
            radioButton128AES.TabIndex = 2;
            radioButton128AES.TabStop = true;
            radioButton128AES.Text = "128-bit AES (high)";
            radioButton128AES.UseVisualStyleBackColor = true;
            // 
            // radioButton128RC4
            // 
            radioButton128RC4.AutoSize = true;
            radioButton128RC4.Location = new Point(6, 53);
            radioButton128RC4.Name = "radioButton128RC4";
            radioButton128RC4.Size = new Size(126, 17);
            radioButton128RC4.TabIndex = 1;
            radioButton128RC4.Text = "128-bit RC4 (medium)";
            radioButton128RC4.UseVisualStyleBackColor = true;
            // 
            // radioButton40RC4
            // 
            radioButton40RC4.AutoSize = true;
            radioButton40RC4.Location = new Point(6, 24);
            radioButton40RC4.Name = "radioButton40RC4";
            radioButton40RC4.Size = new Size(100, 17);
            radioButton40RC4.TabIndex = 0;
            radioButton40RC4.Text = "40-bit RC4 (low)";
            radioButton40RC4.UseVisualStyleBackColor = true;
            // 
            // groupBoxPasswords
            // 
            groupBoxPasswords.Controls.Add(radioButtonOwnerPassword);
            groupBoxPasswords.Controls.Add(radioButtonUserPassword);
            groupBoxPasswords.Controls.Add(textBoxOwnerPassword);
            groupBoxPasswords.Controls.Add(textBoxUserPassword);
            groupBoxPasswords.Controls.Add(label6);
            groupBoxPasswords.Controls.Add(labelUserPassword);
            groupBoxPasswords.Location = new Point(12, 85);
            groupBoxPasswords.Name = "groupBoxPasswords";
            groupBoxPasswords.Size = new Size(240, 110);
            groupBoxPasswords.TabIndex = 1;
            groupBoxPasswords.TabStop = false;
            groupBoxPasswords.Text = "Password settings";
            // 
            // radioButtonOwnerPassword
            // 
            radioButtonOwnerPassword.AutoSize = true;
            radioButtonOwnerPassword.Checked = true;
            radioButtonOwnerPassword.Location = new Point(6, 67);
            radioButtonOwnerPassword.Name = "radioButtonOwnerPassword";
            radioButtonOwnerPassword.Size = new Size(107, 17);
            radioButtonOwnerPassword.TabIndex = 3;
            radioButtonOwnerPassword.TabStop = true;
            radioButtonOwnerPassword.Text = "Owner password:";
            radioButtonOwnerPassword.UseVisualStyleBackColor = true;
            radioButtonOwnerPassword.CheckedChanged += checkBoxInterfaceCheck_CheckedChanged;
            // 
            // radioButtonUserPassword
            // 
            radioButtonUserPassword.AutoSize = true;
            radioButtonUserPassword.Location = new Point(6, 19);
            radioButtonUserPassword.Name = "radioButtonUserPassword";
            radioButtonUserPassword.Size = new Size(98, 17);
            radioButtonUserPassword.TabIndex = 0;
            radioButtonUserPassword.Text = "User password:";
            radioButtonUserPassword.UseVisualStyleBackColor = true;
            radioButtonUserPassword.CheckedChanged += checkBoxInterfaceCheck_CheckedChanged;
            // 
            // textBoxOwnerPassword
            // 
            textBoxOwnerPassword.Location = new Point(113, 66);
            textBoxOwnerPassword.Name = "textBoxOwnerPassword";
            textBoxOwnerPassword.Size = new Size(121, 20);
            textBoxOwnerPassword.TabIndex = 4;
            textBoxOwnerPassword.UseSystemPasswordChar = true;
            // 
            // textBoxUserPassword
            // 
            textBoxUserPassword.Enabled = false;
            textBoxUserPassword.Location = new Point(113, 18);
            textBoxUserPassword.Name = "textBoxUserPassword";
            textBoxUserPassword.Size = new Size(121, 20);
            textBoxUserPassword.TabIndex = 1;
            textBoxUserPassword.UseSystemPasswordChar = true;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Enabled = false;
            label6.Location = new Point(6, 89);
            label6.Name = "label6";
            label6.Size = new Size(169, 13);
            label6.TabIndex = 5;
            label6.Text = "(Required to modify the document)";
            // 
            // labelUserPassword
            // 
            labelUserPassword.AutoSize = true;
            labelUserPassword.Enabled = false;
            labelUserPassword.Location = new Point(6, 42);
            labelUserPassword.Name = "labelUserPassword";
            labelUserPassword.Size = new Size(163, 13);
            labelUserPassword.TabIndex = 2;
            labelUserPassword.Text = "(Required to open the document)";
            // 
            // groupBoxRestrictions
            // 
            groupBoxRestrictions.Controls.Add(checkBoxP);
            groupBoxRestrictions.Controls.Add(checkBoxNoChangesPermitted);
            groupBoxRestrictions.Controls.Add(checkBoxCC);
            groupBoxRestrictions.Controls.Add(checkBoxDA);
            groupBoxRestrictions.Controls.Add(checkBoxCFA);
            groupBoxRestrictions.Controls.Add(checkBoxFFF);
            groupBoxRestrictions.Location = new Point(12, 12);
            groupBoxRestrictions.Name = "groupBoxRestrictions";
            groupBoxRestrictions.Size = new Size(408, 67);
            groupBoxRestrictions.TabIndex = 0;
            groupBoxRestrictions.TabStop = false;
            groupBoxRestrictions.Text = "Document restrictions";
            // 
            // checkBoxP
            // 
            checkBoxP.AutoSize = true;
            checkBoxP.Enabled = false;
            checkBoxP.Location = new Point(6, 42);
            checkBoxP.Name = "checkBoxP";
            checkBoxP.Size = new Size(88, 17);
            checkBoxP.TabIndex = 5;
            checkBoxP.Text = "Allow printing";
            checkBoxP.UseVisualStyleBackColor = true;
            // 
            // checkBoxNoChangesPermitted
            // 
            checkBoxNoChangesPermitted.AutoSize = true;
            checkBoxNoChangesPermitted.Checked = true;
            checkBoxNoChangesPermitted.CheckState = CheckState.Checked;
            checkBoxNoChangesPermitted.Location = new Point(6, 19);
            checkBoxNoChangesPermitted.Name = "checkBoxNoChangesPermitted";
            checkBoxNoChangesPermitted.Size = new Size(148, 17);
            checkBoxNoChangesPermitted.TabIndex = 0;
            checkBoxNoChangesPermitted.Text = "No changes are permitted";
            checkBoxNoChangesPermitted.UseVisualStyleBackColor = true;
            checkBoxNoChangesPermitted.CheckedChanged += checkBoxInterfaceCheck_CheckedChanged;
            // 
            // checkBoxCC
            // 
            checkBoxCC.AutoSize = true;
            checkBoxCC.Enabled = false;
            checkBoxCC.Location = new Point(189, 19);
            checkBoxCC.Name = "checkBoxCC";
            checkBoxCC.Size = new Size(130, 17);
            checkBoxCC.TabIndex = 3;
            checkBoxCC.Text = "Allow content copying";
            checkBoxCC.UseVisualStyleBackColor = true;
            // 
            // checkBoxDA
            // 
            checkBoxDA.AutoSize = true;
            checkBoxDA.Enabled = false;
            checkBoxDA.Location = new Point(389, 42);
            checkBoxDA.Name = "checkBoxDA";
            checkBoxDA.Size = new Size(147, 17);
            checkBoxDA.TabIndex = 2;
            checkBoxDA.Text = "Allow document assembly";
            checkBoxDA.UseVisualStyleBackColor = true;
            checkBoxDA.Visible = false;
            // 
            // checkBoxCFA
            // 
            checkBoxCFA.AutoSize = true;
            checkBoxCFA.Enabled = false;
            checkBoxCFA.Location = new Point(189, 42);
            checkBoxCFA.Name = "checkBoxCFA";
            checkBoxCFA.Size = new Size(204, 17);
            checkBoxCFA.TabIndex = 4;
            checkBoxCFA.Text = "Allow content copying for accessibility";
            checkBoxCFA.UseVisualStyleBackColor = true;
            // 
            // checkBoxFFF
            // 
            checkBoxFFF.AutoSize = true;
            checkBoxFFF.Enabled = false;
            checkBoxFFF.Location = new Point(389, 19);
            checkBoxFFF.Name = "checkBoxFFF";
            checkBoxFFF.Size = new Size(139, 17);
            checkBoxFFF.TabIndex = 1;
            checkBoxFFF.Text = "Allow filling of form fields";
            checkBoxFFF.UseVisualStyleBackColor = true;
            checkBoxFFF.Visible = false;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(330, 204);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 5;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            buttonOK.Location = new Point(249, 204);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 4;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;
            // 
            // buttonRestoreDefaults
            // 
            buttonRestoreDefaults.Location = new Point(18, 204);
            buttonRestoreDefaults.Name = "buttonRestoreDefaults";
            buttonRestoreDefaults.Size = new Size(123, 23);
            buttonRestoreDefaults.TabIndex = 3;
            buttonRestoreDefaults.Text = "Restore Defaults";
            buttonRestoreDefaults.UseVisualStyleBackColor = true;
            buttonRestoreDefaults.Click += buttonRestoreDefaults_Click;
            // 
            // FrmEncryption
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(427, 241);
            Controls.Add(buttonRestoreDefaults);
            Controls.Add(groupBoxEncryptionLevel);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Controls.Add(groupBoxPasswords);
            Controls.Add(groupBoxRestrictions);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmEncryption";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Encryption";
            Load += FrmEncryption_Load;
            groupBoxEncryptionLevel.ResumeLayout(false);
            groupBoxEncryptionLevel.PerformLayout();
            groupBoxPasswords.ResumeLayout(false);
            groupBoxPasswords.PerformLayout();
            groupBoxRestrictions.ResumeLayout(false);
            groupBoxRestrictions.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
