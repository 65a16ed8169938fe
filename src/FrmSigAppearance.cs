/*
 * Lets the user set how a PDF signature will look and stores the choices in the shared settings
 * file. On Load, the controls first get fixed starting values, and then the values read from
 * Settings overwrite them. Some check boxes share one handler, which turns dependent controls on
 * or off to match their state. OK checks the enabled options, saves every control value through
 * Settings, and closes the form. Restore Defaults only resets the controls, so nothing is written
 * unless OK follows; the designer makes Cancel the form's CancelButton, and Cancel saves nothing.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace PdfSigner {
    /// <summary>
    /// Form to configure the appearance of the signature
    /// </summary>
    public partial class FrmSigAppearance : Form {

        #region Form Events

        /// <summary>
        /// Sets the initial values of the creation form
        /// The initial values is: 
        /// - Signature page = First page
        /// - Signature position = Top right
        /// - Standard font = Helvetica
        /// - Date format = default date format
        /// - Labels = default label texts
        /// </summary>
        private void setInitialValues() {
            // Any error here is swallowed, so a missing Txt value leaves the designer's initial
            // state and does not stop loading.
            try {
                // Index 0 is "First Page" and, on the next line, "Top Right" in the designer's
                // item lists, so both combos start with a selection before any saved values are
                // applied.
                this.comboBoxSignaturePage.SelectedIndex = 0;
                this.comboBoxSignaturePosition.SelectedIndex = 0;
                this.comboBoxStandardFonts.Text = Txt.SigAppearance.standardFontHelvetica;
                this.comboBoxSigningDateFormat.Text = Txt.SigAppearance.dateFormat_ddMMyyyyHHmm;
                this.textBoxLabelSignedBy.Text = Txt.SigAppearance.labelSignedBy;
                this.textBoxLabelLocation.Text = Txt.SigAppearance.labelLocation;
                this.textBoxLabelReason.Text = Txt.SigAppearance.labelReason;
                this.textBoxLabelSigningDate.Text = Txt.SigAppearance.labelSigningDate;
            } catch {}
        }

        /// <summary>
        /// Enables and disables controls based on other options
        /// </summary>
        private void interfaceCheck() {
            // Called on each CheckedChanged of the check boxes wired to
            // checkBoxInterfaceCheck_CheckedChanged. Each line derives one control's Enabled state
            // only from the current Checked values, so calling it repeatedly or in any order gives
            // the same result.
            try {
                // A preset position and a custom rectangle exclude each other. Checking Custom
                // position greys out the preset combo and the large-box option and enables the
                // four coordinate fields.
                this.comboBoxSignaturePosition.Enabled = !this.checkBoxCustomPosition.Checked;
                this.checkBoxLargeSignatureBox.Enabled = !this.checkBoxCustomPosition.Checked;
                this.labelXCoord.Enabled = this.checkBoxCustomPosition.Checked;
                this.textBoxXCoord.Enabled = this.checkBoxCustomPosition.Checked;
                this.labelWidth.Enabled = this.checkBoxCustomPosition.Checked;
                this.textBoxWidth.Enabled = this.checkBoxCustomPosition.Checked;
                this.labelYCoord.Enabled = this.checkBoxCustomPosition.Checked;
                this.textBoxYCoord.Enabled = this.checkBoxCustomPosition.Checked;
                this.labelHeight.Enabled = this.checkBoxCustomPosition.Checked;
                this.textBoxHeight.Enabled = this.checkBoxCustomPosition.Checked;
                // The standard font list and the custom font file picker are also mutually
                // exclusive: exactly one side is enabled at a time.
                this.labelStandardFonts.Enabled = !this.checkBoxUseCustomFont.Checked;
                this.comboBoxStandardFonts.Enabled = !this.checkBoxUseCustomFont.Checked;
                this.numericUpDownSignatureFontSize.Enabled = this.checkBoxFontSize.Checked;
                this.buttonSelectCustomFont.Enabled = this.checkBoxUseCustomFont.Checked;
                this.textBoxCustomFont.Enabled = this.checkBoxUseCustomFont.Checked;
                // The PDF/A option follows the custom font check box, not a check box of its own.
                this.checkBoxSaveAsPDFA.Enabled = this.checkBoxUseCustomFont.Checked;
                // Disabling the group box disables the image path, its browse button and the three
                // layout radio buttons together.
                this.groupBoxSignatureImage.Enabled = this.checkBoxSignatureImage.Checked;
                this.labelDateFormat.Enabled = this.checkBoxAddSigningDate.Checked;
                this.comboBoxSigningDateFormat.Enabled = this.checkBoxAddSigningDate.Checked;
                this.groupBoxLabels.Enabled = this.checkBoxAddLabels.Checked;
                this.groupBoxCustomText.Enabled = this.checkBoxAddCustomText.Checked;
            } catch {}
        }

        /// <summary>
        /// Restore configuration defaults
        /// </summary>
        private void restoreDefaults() {
            // Only resets the controls. The settings file is unchanged until OK runs
            // saveConfiguration, so Cancel after a restore keeps the old saved values.
            try {
                // Setting Checked on the wired check boxes below raises CheckedChanged when the
                // value actually changes, which reruns interfaceCheck and updates the Enabled
                // states.
                this.comboBoxSignaturePage.SelectedIndex = 0;
                this.checkBoxAdobeSignatureStatus.Checked = false;
                this.comboBoxSignaturePosition.SelectedIndex = 0;
                this.checkBoxLargeSignatureBox.Checked = false;
                this.checkBoxCustomPosition.Checked = false;
                this.textBoxXCoord.Clear();
                this.textBoxWidth.Clear();
                this.textBoxYCoord.Clear();
                this.textBoxHeight.Clear();
                this.checkBoxRightToLeft.Checked = false;
                this.numericUpDownSignatureFontSize.Value = 10;
                // Set directly as well as through the font size check box, because unchecking an
                // already unchecked box raises no event.
                this.numericUpDownSignatureFontSize.Enabled = false;
                this.checkBoxFontSize.Checked = false;
                this.comboBoxStandardFonts.Text = Txt.SigAppearance.standardFontHelvetica;
                this.checkBoxUseCustomFont.Checked = false;
                this.textBoxCustomFont.Clear();
                this.checkBoxSaveAsPDFA.Checked = false;
                this.checkBoxSignatureImage.Checked = false;
                this.textBoxSignatureImage.Clear();
                // The three radio buttons share groupBoxSignatureImage, so checking this one
                // unchecks the other two.
                this.radioButtonImageAndText.Checked = true;
                // These defaults match the designer's: name, reason, location and signing date on;
                // entire subject, labels and custom text off.
                this.checkBoxAddName.Checked = true;
                this.checkBoxAddEntireSubject.Checked = false;
                this.checkBoxAddReason.Checked = true;
                this.checkBoxAddLocation.Checked = true;
                this.checkBoxAddSigningDate.Checked = true;
                this.comboBoxSigningDateFormat.Text = Txt.SigAppearance.dateFormat_ddMMyyyyHHmm;
                this.checkBoxAddLabels.Checked = false;
                this.checkBoxAddCustomText.Checked = false;
                this.textBoxLabelSignedBy.Text = Txt.SigAppearance.labelSignedBy;
                this.textBoxLabelLocation.Text = Txt.SigAppearance.labelLocation;
                this.textBoxLabelReason.Text = Txt.SigAppearance.labelReason;
                this.textBoxLabelSigningDate.Text = Txt.SigAppearance.labelSigningDate;
                this.textBoxSignatureCustomText.Clear();
            } catch {}
        }

        /// <summary>
        /// Verify if string is a valid number
        /// </summary>
        /// <param name="number">string to be checked</param>
        private void verifyNumber(String number) {
            // Int32.Parse takes the current culture and allows an optional sign and surrounding
            // whitespace. So "120" and "-5" pass, while "", "12.5" or "abc" throw. The designer's
            // MaxLength of 4 keeps typed values to at most four characters.
            try {
                Int32.Parse(number);
            } catch {
                // The parse exception is replaced by this fixed message, so the user is not told
                // which of the four fields failed.
                throw new Exception("Signature custom position parameter is invalid.");
            }
        }

        /// <summary>
        /// Verify if the custom configuration is valid
        /// </summary>
        private void verifyConfiguration() {
            // Checks run in order and stop at the first failure: position fields, then the font
            // file, then the image file. Options that are unchecked are not validated.
            try {
                //Verify custom position
                if(this.checkBoxCustomPosition.Checked) {
                    // Each value only has to parse as an integer here; its sign and size are not
                    // checked against the page.
                    verifyNumber(this.textBoxXCoord.Text);
                    verifyNumber(this.textBoxWidth.Text);
                    verifyNumber(this.textBoxYCoord.Text);
                    verifyNumber(this.textBoxHeight.Text);
                }
                //Use custom font
                if(this.checkBoxUseCustomFont.Checked) {
                    // An empty path gets its own message, separate from a path that does not exist
                    // on disk.
                    if(String.IsNullOrEmpty(this.textBoxCustomFont.Text)) {
                        throw new Exception("Select the font file.");
                    }
                    if(!(File.Exists(this.textBoxCustomFont.Text))) {
                        throw new Exception("Font file not exists.");
                    }
                }
                //Use signature image
                if(this.checkBoxSignatureImage.Checked) {
                    if(String.IsNullOrEmpty(this.textBoxSignatureImage.Text)) {
                        throw new Exception("Select the image file.");
                    }
                    if(!(File.Exists(this.textBoxSignatureImage.Text))) {
                        throw new Exception("Image file not exists.");
                    }
                }
            } catch(Exception exception) {
                // Wraps every failure with a common prefix; for example an empty font path is
                // reported as "Invalid settings: Select the font file."
                throw new Exception("Invalid settings: " + exception.Message);
            }
        }

        /// <summary>
        /// Saves the custom configuration
        /// The custom configuration is: 
        /// - Signature appearance
        /// - PDF/A
        /// - Fonts
        /// - Images 
        /// - Texts
        /// </summary>
        private void saveConfiguration() {
            // Reads the current file before assigning, so any Settings property this method does
            // not assign keeps the value ReadConfiguration loaded when SaveConfiguration writes it
            // back.
            try {
                Settings configuration = new Settings(Txt.defaultConfigurationFile);
                configuration.ReadConfiguration();
                //Signature appearance
                configuration.SignaturePage = this.comboBoxSignaturePage.Text;
                configuration.AdobeSignatureStatus = this.checkBoxAdobeSignatureStatus.Checked;
                configuration.SignaturePosition = this.comboBoxSignaturePosition.Text;
                configuration.LargeSignatureBox = this.checkBoxLargeSignatureBox.Checked;
                configuration.CustomPosition = this.checkBoxCustomPosition.Checked;
                // Coordinates and size are stored as the raw text typed, even when custom position
                // is off; verifyConfiguration only parses them when it is on.
                configuration.XCoord = this.textBoxXCoord.Text;
                configuration.Width = this.textBoxWidth.Text;
                configuration.YCoord = this.textBoxYCoord.Text;
                configuration.Height = this.textBoxHeight.Text;
                //Fonts
                configuration.UseSignatureFontSize = this.checkBoxFontSize.Checked;
                configuration.SignatureFontSize = this.numericUpDownSignatureFontSize.Value;
                configuration.TextDirectionRightToLeft = this.checkBoxRightToLeft.Checked;
                configuration.StandardFont = this.comboBoxStandardFonts.Text;
                configuration.UseCustomFont = this.checkBoxUseCustomFont.Checked;
                configuration.CustomFont = this.textBoxCustomFont.Text;
                configuration.SaveAsPDFA = this.checkBoxSaveAsPDFA.Checked;
                //Image
                configuration.UseSignatureImage = this.checkBoxSignatureImage.Checked;
                configuration.SignatureImage = this.textBoxSignatureImage.Text;
                // The image layout is encoded as 0 = image and text, 1 = image as background, 2 =
                // image with no text. If no radio button is checked, the value read from the file
                // is kept.
                if(this.radioButtonImageAndText.Checked) {
                    configuration.SignatureImagePosition = 0;
                }
                if(this.radioButtonImageAsBackgorund.Checked) {
                    configuration.SignatureImagePosition = 1;
                }
                if(this.radioButtonImageNoText.Checked) {
                    configuration.SignatureImagePosition = 2;
                }
                //Text
                configuration.AddName = this.checkBoxAddName.Checked;
                configuration.AddEntireSubject = this.checkBoxAddEntireSubject.Checked;
                configuration.AddReason = this.checkBoxAddReason.Checked;
                configuration.AddLocation = this.checkBoxAddLocation.Checked;
                configuration.AddSigningDate = this.checkBoxAddSigningDate.Checked;
                // Stored as the combo's text. The combo allows typing, so this may be a format
                // string outside the listed items.
                configuration.SigningDateFormat = this.comboBoxSigningDateFormat.Text;
                configuration.AddLabels = this.checkBoxAddLabels.Checked;
                configuration.AddCustomText = this.checkBoxAddCustomText.Checked;
                configuration.LabelSignedBy = this.textBoxLabelSignedBy.Text;
                configuration.LabelLocation = this.textBoxLabelLocation.Text;
                configuration.LabelReason = this.textBoxLabelReason.Text;
                configuration.LabelSigningDate = this.textBoxLabelSigningDate.Text;
                configuration.SignatureCustomText = this.textBoxSignatureCustomText.Text;
                //Save
                configuration.SaveConfiguration();
            } catch(Exception exception) {
                throw new Exception("Error on saving configuration: " + exception.Message);
            }
        }

        /// <summary>
        /// Loads the custom configuration
        /// The custom configuration is: 
        /// - Signature appearance
        /// - PDF/A
        /// - Fonts
        /// - Images 
        /// - Texts
        /// </summary>
        private void loadConfiguration() {
            // Assigns in a fixed order inside one try block. If an assignment throws, the fields
            // after it keep the values set by setInitialValues or the designer.
            try {
                Settings configuration = new Settings(Txt.defaultConfigurationFile);
                configuration.ReadConfiguration();
                //Signature appearance
                this.comboBoxSignaturePage.Text = configuration.SignaturePage;
                this.checkBoxAdobeSignatureStatus.Checked = configuration.AdobeSignatureStatus;
                this.comboBoxSignaturePosition.Text = configuration.SignaturePosition;
                this.checkBoxLargeSignatureBox.Checked = configuration.LargeSignatureBox;
                // Setting Checked raises CheckedChanged when the value differs, so interfaceCheck
                // brings the Enabled states into line with the loaded options.
                this.checkBoxCustomPosition.Checked = configuration.CustomPosition;
                this.textBoxXCoord.Text = configuration.XCoord;
                this.textBoxWidth.Text = configuration.Width;
                this.textBoxYCoord.Text = configuration.YCoord;
                this.textBoxHeight.Text = configuration.Height;
                //Fonts
                this.checkBoxFontSize.Checked = configuration.UseSignatureFontSize;
                // NumericUpDown.Value throws if the stored size is outside the designer's 4 to 36
                // range. That error ends loading here, and it is rethrown as "Error on reading
                // configuration: ...".
                this.numericUpDownSignatureFontSize.Value = configuration.SignatureFontSize;
                this.checkBoxRightToLeft.Checked = configuration.TextDirectionRightToLeft;
                this.comboBoxStandardFonts.Text = configuration.StandardFont;
                this.checkBoxUseCustomFont.Checked = configuration.UseCustomFont;
                this.textBoxCustomFont.Text = configuration.CustomFont;
                this.checkBoxSaveAsPDFA.Checked = configuration.SaveAsPDFA;
                //Image
                this.checkBoxSignatureImage.Checked = configuration.UseSignatureImage;
                this.textBoxSignatureImage.Text = configuration.SignatureImage;
                // Only 0, 1 and 2 select a radio button; any other stored value leaves the
                // designer default, image and text, checked.
                if(configuration.SignatureImagePosition == 0) {
                    this.radioButtonImageAndText.Checked = true;
                }
                if(configuration.SignatureImagePosition == 1) {
                    this.radioButtonImageAsBackgorund.Checked = true;
                }
                if(configuration.SignatureImagePosition == 2) {
                    this.radioButtonImageNoText.Checked = true;
                }
                //Text
                this.checkBoxAddName.Checked = configuration.AddName;
                this.checkBoxAddEntireSubject.Checked = configuration.AddEntireSubject;
                this.checkBoxAddReason.Checked = configuration.AddReason;
                this.checkBoxAddLocation.Checked = configuration.AddLocation;
                this.checkBoxAddSigningDate.Checked = configuration.AddSigningDate;
                this.comboBoxSigningDateFormat.Text = configuration.SigningDateFormat;
                this.checkBoxAddLabels.Checked = configuration.AddLabels;
                this.checkBoxAddCustomText.Checked = configuration.AddCustomText;
                this.textBoxLabelSignedBy.Text = configuration.LabelSignedBy;
                this.textBoxLabelLocation.Text = configuration.LabelLocation;
                this.textBoxLabelReason.Text = configuration.LabelReason;
                this.textBoxLabelSigningDate.Text = configuration.LabelSigningDate;
                this.textBoxSignatureCustomText.Text = configuration.SignatureCustomText;
            } catch(Exception exception) {
                throw new Exception("Error on reading configuration: " + exception.Message);
            }
        }

        /// <summary>
        /// Constructor of the form
        /// </summary>
        public FrmSigAppearance() {
            // Builds the controls and wires the events set up in the designer; no settings are
            // read until the Load event.
            InitializeComponent();
        }

        /// <summary>
        /// The form was loaded
        /// </summary>
        private void FrmSigAppearance_Load(object sender, EventArgs e) {
            // The initial values go first so that the combos and label texts have values even if
            // reading the settings file fails partway through.
            try {
                setInitialValues();
                loadConfiguration();
            } catch(Exception exception) {
                // A load error is shown but does not close the form, so the user can still edit
                // and save the settings.
                MessageBox.Show(exception.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The check has changed
        /// </summary>
        private void checkBoxInterfaceCheck_CheckedChanged(object sender, EventArgs e) {
            // Shared by the check boxes whose state governs other controls: labels, custom text,
            // signing date, signature image, custom position, font size and custom font.
            try {
                interfaceCheck();
            } catch {}
        }

        /// <summary>
        /// The button restore defaults was clicked
        /// </summary>
        private void buttonRestoreDefaults_Click(object sender, EventArgs e) {
            try {
                // The inner catch shows restore errors in a message box; the outer empty catch
                // swallows any error from showing that box.
                try {
                    //Verify if the user want restore defaults
                    DialogResult response = MessageBox.Show("Are you sure you want to restore default values?", "Warning",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    //Restore defaults
                    if(response == DialogResult.Yes) {
                        // Runs only on an explicit Yes; No leaves all controls as they were.
                        restoreDefaults();
                        MessageBox.Show("Default values was loaded.", "Information", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    //Show error message if something is wrong
                } catch(Exception error) {
                    MessageBox.Show(error.Message, Txt.MsgBox.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            } catch {}
        }

        /// <summary>
        /// The button OK was clicked
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e) {
            // Validation comes before saving, so invalid settings are never written. On either
            // failure the message appears and the form stays open for correction.
            try {
                verifyConfiguration();
                saveConfiguration();
                // Reached only after a successful save.
                this.Close();
            } catch(Exception exception) {
                MessageBox.Show(exception.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The button select custom font was clicked
        /// </summary>
        private void buttonSelectCustomFont_Click(object sender, EventArgs e) {
            try {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Multiselect = false;
                // The first filter entry lists both extensions and is the one selected when the
                // dialog opens.
                openFileDialog.Filter = "All Font Files|*.ttf;*.fon;|TTF Font Files (*.ttf)|*.ttf|FON Font Files (*.fon)|*.fon";
                openFileDialog.Title = "Select the font file";
                // Cancelling the dialog leaves the current font path unchanged.
                if(openFileDialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                // Only the path is stored here; verifyConfiguration checks that the file exists
                // when OK is pressed.
                this.textBoxCustomFont.Text = openFileDialog.FileName;
            } catch(Exception exception) {
                MessageBox.Show("An error has occured: " + exception.Message, Txt.MsgBox.error, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The button select signature image was clicked
        /// </summary>
        private void buttonSelectSignatureImage_Click(object sender, EventArgs e) {
            try {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Multiselect = false;
                // The first filter entry combines all the listed image types; the entries after it
                // narrow the list to a single format.
                openFileDialog.Filter = "All Image Files|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff;*.wmf" + 
                    "|Bitmap Files (*.bmp)|*.bmp|GIF Files (*.gif)|*.gif|JPEG Files (*.jpg, *.jpeg)|*.jpg;*.jpeg|" + 
                    "PNG Files (*.png)|*.png|TIFF Files (*.tif, *.tiff)|*.tif;*.tiff|WMF Files (*.wmf)|*.wmf";
                openFileDialog.Title = "Select the image file";
                // Cancelling the dialog leaves the current image path unchanged.
                if(openFileDialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                // The chosen full path goes into the text box, where the user may also edit it by
                // hand before pressing OK.
                this.textBoxSignatureImage.Text = openFileDialog.FileName;
            } catch(Exception exception) {
                MessageBox.Show("An error has occured: " + exception.Message, Txt.MsgBox.error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
