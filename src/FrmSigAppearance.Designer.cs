using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PdfSigner
{
    public partial class FrmSigAppearance : Form
    {
       #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
            this.groupBoxCustomText = new System.Windows.Forms.GroupBox();
            this.textBoxSignatureCustomText = new System.Windows.Forms.TextBox();
            this.groupBoxLabels = new System.Windows.Forms.GroupBox();
            this.textBoxLabelSigningDate = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxLabelReason = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxLabelLocation = new System.Windows.Forms.TextBox();
            this.textBoxLabelSignedBy = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxConfigureSignatureBox = new System.Windows.Forms.GroupBox();
            this.checkBoxAddLabels = new System.Windows.Forms.CheckBox();
            this.checkBoxAddCustomText = new System.Windows.Forms.CheckBox();
            this.comboBoxSigningDateFormat = new System.Windows.Forms.ComboBox();
            this.checkBoxAddSigningDate = new System.Windows.Forms.CheckBox();
            this.checkBoxAddLocation = new System.Windows.Forms.CheckBox();
            this.checkBoxAddReason = new System.Windows.Forms.CheckBox();
            this.labelDateFormat = new System.Windows.Forms.Label();
            this.checkBoxAddEntireSubject = new System.Windows.Forms.CheckBox();
            this.checkBoxAddName = new System.Windows.Forms.CheckBox();
            this.textBoxHeight = new System.Windows.Forms.TextBox();
            this.textBoxWidth = new System.Windows.Forms.TextBox();
            this.textBoxYCoord = new System.Windows.Forms.TextBox();
            this.checkBoxSignatureImage = new System.Windows.Forms.CheckBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.textBoxXCoord = new System.Windows.Forms.TextBox();
            this.labelWidth = new System.Windows.Forms.Label();
            this.labelYCoord = new System.Windows.Forms.Label();
            this.labelXCoord = new System.Windows.Forms.Label();
            this.comboBoxSignaturePage = new System.Windows.Forms.ComboBox();
            this.comboBoxSignaturePosition = new System.Windows.Forms.ComboBox();
            this.labelBasicPage = new System.Windows.Forms.Label();
            this.buttonRestoreDefaults = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxPosition = new System.Windows.Forms.GroupBox();
            this.checkBoxCustomPosition = new System.Windows.Forms.CheckBox();
            this.checkBoxLargeSignatureBox = new System.Windows.Forms.CheckBox();
            this.groupBoxFonts = new System.Windows.Forms.GroupBox();
            this.checkBoxFontSize = new System.Windows.Forms.CheckBox();
            this.checkBoxRightToLeft = new System.Windows.Forms.CheckBox();
            this.numericUpDownSignatureFontSize = new System.Windows.Forms.NumericUpDown();
            this.checkBoxSaveAsPDFA = new System.Windows.Forms.CheckBox();
            this.checkBoxUseCustomFont = new System.Windows.Forms.CheckBox();
            this.labelStandardFonts = new System.Windows.Forms.Label();
            this.comboBoxStandardFonts = new System.Windows.Forms.ComboBox();
            this.textBoxCustomFont = new System.Windows.Forms.TextBox();
            this.buttonSelectCustomFont = new System.Windows.Forms.Button();
            this.groupBoxSignatureImage = new System.Windows.Forms.GroupBox();
            this.radioButtonImageNoText = new System.Windows.Forms.RadioButton();
            this.radioButtonImageAndText = new System.Windows.Forms.RadioButton();
            this.radioButtonImageAsBackgorund = new System.Windows.Forms.RadioButton();
            this.textBoxSignatureImage = new System.Windows.Forms.TextBox();
            this.buttonSelectSignatureImage = new System.Windows.Forms.Button();
            this.checkBoxAdobeSignatureStatus = new System.Windows.Forms.CheckBox();
            this.groupBoxCustomText.SuspendLayout();
            this.groupBoxLabels.SuspendLayout();
            this.groupBoxConfigureSignatureBox.SuspendLayout();
            this.groupBoxPosition.SuspendLayout();
            this.groupBoxFonts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSignatureFontSize)).BeginInit();
            this.groupBoxSignatureImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxCustomText
            // 
            this.groupBoxCustomText.Controls.Add(this.textBoxSignatureCustomText);
            this.groupBoxCustomText.Enabled = false;
            this.groupBoxCustomText.Location = new System.Drawing.Point(678, 179);
            this.groupBoxCustomText.Name = "groupBoxCustomText";
            this.groupBoxCustomText.Size = new System.Drawing.Size(190, 129);
            this.groupBoxCustomText.TabIndex = 7;
            this.groupBoxCustomText.TabStop = false;
            this.groupBoxCustomText.Text = "Custom Text";
            // 
            // textBoxSignatureCustomText
            // 
            this.textBoxSignatureCustomText.Location = new System.Drawing.Point(6, 15);
            this.textBoxSignatureCustomText.MaxLength = 300;
            this.textBoxSignatureCustomText.Multiline = true;
            this.textBoxSignatureCustomText.Name = "textBoxSignatureCustomText";
            this.textBoxSignatureCustomText.Size = new System.Drawing.Size(174, 105);
            this.textBoxSignatureCustomText.TabIndex = 0;
            // 
            // groupBoxLabels
            // 
            this.groupBoxLabels.Controls.Add(this.textBoxLabelSigningDate);
            this.groupBoxLabels.Controls.Add(this.label4);
            this.groupBoxLabels.Controls.Add(this.textBoxLabelReason);
            this.groupBoxLabels.Controls.Add(this.label6);
            this.groupBoxLabels.Controls.Add(this.label9);
            this.groupBoxLabels.Controls.Add(this.label5);
            this.groupBoxLabels.Controls.Add(this.textBoxLabelLocation);
            this.groupBoxLabels.Controls.Add(this.textBoxLabelSignedBy);
            this.groupBoxLabels.Controls.Add(this.label3);
            this.groupBoxLabels.Enabled = false;
            this.groupBoxLabels.Location = new System.Drawing.Point(505, 179);
            this.groupBoxLabels.Name = "groupBoxLabels";
            this.groupBoxLabels.Size = new System.Drawing.Size(167, 129);
            this.groupBoxLabels.TabIndex = 6;
            this.groupBoxLabels.TabStop = false;
            this.groupBoxLabels.Text = "Labels";
            // 
            // textBoxLabelSigningDate
            // 
            this.textBoxLabelSigningDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLabelSigningDate.Location = new System.Drawing.Point(83, 98);
            this.textBoxLabelSigningDate.MaxLength = 150;
            this.textBoxLabelSigningDate.Name = "textBoxLabelSigningDate";
            this.textBoxLabelSigningDate.Size = new System.Drawing.Size(77, 20);
            this.textBoxLabelSigningDate.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(-224, 334);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "label3";
            // 
            // textBoxLabelReason
            // 
            this.textBoxLabelReason.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLabelReason.Location = new System.Drawing.Point(83, 70);
            this.textBoxLabelReason.MaxLength = 150;
            this.textBoxLabelReason.Name = "textBoxLabelReason";
            this.textBoxLabelReason.Size = new System.Drawing.Size(77, 20);
            this.textBoxLabelReason.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 17);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Signed By:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(10, 101);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Signing Date:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 45);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(51, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Location:";
            // 
            // textBoxLabelLocation
            // 
            this.textBoxLabelLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLabelLocation.Location = new System.Drawing.Point(83, 42);
            this.textBoxLabelLocation.MaxLength = 150;
            this.textBoxLabelLocation.Name = "textBoxLabelLocation";
            this.textBoxLabelLocation.Size = new System.Drawing.Size(77, 20);
            this.textBoxLabelLocation.TabIndex = 1;
            // 
            // textBoxLabelSignedBy
            // 
            this.textBoxLabelSignedBy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxLabelSignedBy.Location = new System.Drawing.Point(83, 14);
            this.textBoxLabelSignedBy.MaxLength = 150;
            this.textBoxLabelSignedBy.Name = "textBoxLabelSignedBy";
            this.textBoxLabelSignedBy.Size = new System.Drawing.Size(77, 20);
            this.textBoxLabelSignedBy.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Reason:";
            // 
            // groupBoxConfigureSignatureBox
            // 
            this.groupBoxConfigureSignatureBox.Controls.Add(this.checkBoxAddLabels);
            this.groupBoxConfigureSignatureBox.Controls.Add(this.checkBoxAddCustomText);
            this.groupBoxConfigureSignatureBox.Controls.Add(this.comboBoxSigningDateFormat);
            this.groupBoxConfigureSignatureBox.Controls.Add(this.checkBoxAddSigningDate);
            this.groupBoxConfigureSignatureBox.Controls.Add(this.checkBoxAddLocation);
            this.groupBoxConfigureSignatureBox.Controls.Add(this.checkBoxAddReason);
            this.groupBoxConfigureSignatureBox.Controls.Add(this.labelDateFormat);
            this.groupBoxConfigureSignatureBox.Controls.Add(this.checkBoxAddEntireSubject);
            this.groupBoxConfigureSignatureBox.Controls.Add(this.checkBoxAddName);
            this.groupBoxConfigureSignatureBox.Location = new System.Drawing.Point(505, 44);
            this.groupBoxConfigureSignatureBox.Name = "groupBoxConfigureSignatureBox";
            this.groupBoxConfigureSignatureBox.Size = new System.Drawing.Size(363, 129);
            this.groupBoxConfigureSignatureBox.TabIndex = 5;
            this.groupBoxConfigureSignatureBox.TabStop = false;
            this.groupBoxConfigureSignatureBox.Text = "Configure Signature Box";
            // 
            // checkBoxAddLabels
            // 
            this.checkBoxAddLabels.AutoSize = true;
            this.checkBoxAddLabels.Location = new System.Drawing.Point(13, 96);
            this.checkBoxAddLabels.Name = "checkBoxAddLabels";
            this.checkBoxAddLabels.Size = new System.Drawing.Size(57, 17);
            this.checkBoxAddLabels.TabIndex = 7;
            this.checkBoxAddLabels.Text = "Labels";
            this.checkBoxAddLabels.UseVisualStyleBackColor = true;
            this.checkBoxAddLabels.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // checkBoxAddCustomText
            // 
            this.checkBoxAddCustomText.AutoSize = true;
            this.checkBoxAddCustomText.Location = new System.Drawing.Point(175, 97);
            this.checkBoxAddCustomText.Name = "checkBoxAddCustomText";
            this.checkBoxAddCustomText.Size = new System.Drawing.Size(81, 17);
            this.checkBoxAddCustomText.TabIndex = 8;
            this.checkBoxAddCustomText.Text = "Custom text";
            this.checkBoxAddCustomText.UseVisualStyleBackColor = true;
            this.checkBoxAddCustomText.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // comboBoxSigningDateFormat
            // 
            this.comboBoxSigningDateFormat.FormattingEnabled = true;
            this.comboBoxSigningDateFormat.Items.AddRange(new object[] {
            "dd.MM.yyyy HH:mm",
            "dd.MM.yyyy HH:mm:ss",
            "dd.MM.yyyy",
            "dd.MM.yy",
            "MM.dd.yyyy HH:mm",
            "MM.dd.yyyy HH:mm:ss",
            "MM.dd.yy",
            "yyyy.MM.dd HH:mm",
            "yyyy.MM.dd HH:mm:ss"});
            this.comboBoxSigningDateFormat.Location = new System.Drawing.Point(175, 67);
            this.comboBoxSigningDateFormat.MaxDropDownItems = 9;
            this.comboBoxSigningDateFormat.Name = "comboBoxSigningDateFormat";
            this.comboBoxSigningDateFormat.Size = new System.Drawing.Size(178, 21);
            this.comboBoxSigningDateFormat.TabIndex = 6;
            // 
            // checkBoxAddSigningDate
            // 
            this.checkBoxAddSigningDate.AutoSize = true;
            this.checkBoxAddSigningDate.Checked = true;
            this.checkBoxAddSigningDate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddSigningDate.Location = new System.Drawing.Point(13, 70);
            this.checkBoxAddSigningDate.Name = "checkBoxAddSigningDate";
            this.checkBoxAddSigningDate.Size = new System.Drawing.Size(87, 17);
            this.checkBoxAddSigningDate.TabIndex = 4;
            this.checkBoxAddSigningDate.Text = "Signing Date";
            this.checkBoxAddSigningDate.UseVisualStyleBackColor = true;
            this.checkBoxAddSigningDate.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // checkBoxAddLocation
            // 
            this.checkBoxAddLocation.AutoSize = true;
            this.checkBoxAddLocation.Checked = true;
            this.checkBoxAddLocation.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddLocation.Location = new System.Drawing.Point(175, 45);
            this.checkBoxAddLocation.Name = "checkBoxAddLocation";
            this.checkBoxAddLocation.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAddLocation.TabIndex = 3;
            this.checkBoxAddLocation.Text = "Location";
            this.checkBoxAddLocation.UseVisualStyleBackColor = true;
            // 
            // checkBoxAddReason
            // 
            this.checkBoxAddReason.AutoSize = true;
            this.checkBoxAddReason.Checked = true;
            this.checkBoxAddReason.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddReason.Location = new System.Drawing.Point(13, 45);
            this.checkBoxAddReason.Name = "checkBoxAddReason";
            this.checkBoxAddReason.Size = new System.Drawing.Size(63, 17);
            this.checkBoxAddReason.TabIndex = 2;
            this.checkBoxAddReason.Text = "Reason";
            this.checkBoxAddReason.UseVisualStyleBackColor = true;
            // 
            // labelDateFormat
            // 
            this.labelDateFormat.AutoSize = true;
            this.labelDateFormat.Location = new System.Drawing.Point(106, 71);
            this.labelDateFormat.Name = "labelDateFormat";
            this.labelDateFormat.Size = new System.Drawing.Size(65, 13);
            this.labelDateFormat.TabIndex = 5;
            this.labelDateFormat.Text = "Date format:";
            // 
            // checkBoxAddEntireSubject
            // 
            this.checkBoxAddEntireSubject.AutoSize = true;
            this.checkBoxAddEntireSubject.Location = new System.Drawing.Point(175, 22);
            this.checkBoxAddEntireSubject.Name = "checkBoxAddEntireSubject";
            this.checkBoxAddEntireSubject.Size = new System.Drawing.Size(139, 17);
            this.checkBoxAddEntireSubject.TabIndex = 1;
            this.checkBoxAddEntireSubject.Text = "Entire certificate subject";
            this.checkBoxAddEntireSubject.UseVisualStyleBackColor = true;
            // 
            // checkBoxAddName
            // 
            this.checkBoxAddName.AutoSize = true;
            this.checkBoxAddName.Checked = true;
            this.checkBoxAddName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddName.Location = new System.Drawing.Point(13, 22);
            this.checkBoxAddName.Name = "checkBoxAddName";
            this.checkBoxAddName.Size = new System.Drawing.Size(156, 17);
            this.checkBoxAddName.TabIndex = 0;
            this.checkBoxAddName.Text = "Name from digital certificate";
            this.checkBoxAddName.UseVisualStyleBackColor = true;
            // 
            // textBoxHeight
            // 
            this.textBoxHeight.Enabled = false;
            this.textBoxHeight.Location = new System.Drawing.Point(135, 130);
            this.textBoxHeight.MaxLength = 4;
            this.textBoxHeight.Name = "textBoxHeight";
            this.textBoxHeight.Size = new System.Drawing.Size(32, 20);
            this.textBoxHeight.TabIndex = 6;
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.Enabled = false;
            this.textBoxWidth.Location = new System.Drawing.Point(135, 102);
            this.textBoxWidth.MaxLength = 4;
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new System.Drawing.Size(32, 20);
            this.textBoxWidth.TabIndex = 4;
            // 
            // textBoxYCoord
            // 
            this.textBoxYCoord.Enabled = false;
            this.textBoxYCoord.Location = new System.Drawing.Point(46, 130);
            this.textBoxYCoord.MaxLength = 4;
            this.textBoxYCoord.Name = "textBoxYCoord";
            this.textBoxYCoord.Size = new System.Drawing.Size(32, 20);
            this.textBoxYCoord.TabIndex = 5;
            // 
            // checkBoxSignatureImage
            // 
            this.checkBoxSignatureImage.AutoSize = true;
            this.checkBoxSignatureImage.Location = new System.Drawing.Point(13, 216);
            this.checkBoxSignatureImage.Name = "checkBoxSignatureImage";
            this.checkBoxSignatureImage.Size = new System.Drawing.Size(198, 17);
            this.checkBoxSignatureImage.TabIndex = 3;
            this.checkBoxSignatureImage.Text = "Place an image on the signature box";
            this.checkBoxSignatureImage.UseVisualStyleBackColor = true;
            this.checkBoxSignatureImage.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // labelHeight
            // 
            this.labelHeight.AutoSize = true;
            this.labelHeight.Enabled = false;
            this.labelHeight.Location = new System.Drawing.Point(88, 133);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(41, 13);
            this.labelHeight.TabIndex = 11;
            this.labelHeight.Text = "Height:";
            // 
            // textBoxXCoord
            // 
            this.textBoxXCoord.Enabled = false;
            this.textBoxXCoord.Location = new System.Drawing.Point(46, 102);
            this.textBoxXCoord.MaxLength = 4;
            this.textBoxXCoord.Name = "textBoxXCoord";
            this.textBoxXCoord.Size = new System.Drawing.Size(32, 20);
            this.textBoxXCoord.TabIndex = 3;
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Enabled = false;
            this.labelWidth.Location = new System.Drawing.Point(91, 105);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(38, 13);
            this.labelWidth.TabIndex = 9;
            this.labelWidth.Text = "Width:";
            // 
            // labelYCoord
            // 
            this.labelYCoord.AutoSize = true;
            this.labelYCoord.Enabled = false;
            this.labelYCoord.Location = new System.Drawing.Point(7, 133);
            this.labelYCoord.Name = "labelYCoord";
            this.labelYCoord.Size = new System.Drawing.Size(38, 13);
            this.labelYCoord.TabIndex = 7;
            this.labelYCoord.Text = "Y-axis:";
            // 
            // labelXCoord
            // 
            this.labelXCoord.AutoSize = true;
            this.labelXCoord.Enabled = false;
            this.labelXCoord.Location = new System.Drawing.Point(7, 105);
            this.labelXCoord.Name = "labelXCoord";
            this.labelXCoord.Size = new System.Drawing.Size(38, 13);
            this.labelXCoord.TabIndex = 5;
            this.labelXCoord.Text = "X-axis:";
            // 
            // comboBoxSignaturePage
            // 
            this.comboBoxSignaturePage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSignaturePage.FormattingEnabled = true;
            this.comboBoxSignaturePage.Items.AddRange(new object[] {
            "First Page",
            "Last Page",
            "All Pages"});
            this.comboBoxSignaturePage.Location = new System.Drawing.Point(105, 14);
            this.comboBoxSignaturePage.Name = "comboBoxSignaturePage";
            this.comboBoxSignaturePage.Size = new System.Drawing.Size(94, 21);
            this.comboBoxSignaturePage.TabIndex = 0;
            // 
            // comboBoxSignaturePosition
            // 
            this.comboBoxSignaturePosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSignaturePosition.FormattingEnabled = true;
            this.comboBoxSignaturePosition.Items.AddRange(new object[] {
            "Top Right",
            "Top Middle",
            "Top Left",
            "Bottom Right",
            "Bottom Middle",
            "Bottom Left"});
            this.comboBoxSignaturePosition.Location = new System.Drawing.Point(7, 18);
            this.comboBoxSignaturePosition.Name = "comboBoxSignaturePosition";
            this.comboBoxSignaturePosition.Size = new System.Drawing.Size(160, 21);
            this.comboBoxSignaturePosition.TabIndex = 0;
            // 
            // labelBasicPage
            // 
            this.labelBasicPage.AutoSize = true;
            this.labelBasicPage.Location = new System.Drawing.Point(15, 17);
            this.labelBasicPage.Name = "labelBasicPage";
            this.labelBasicPage.Size = new System.Drawing.Size(83, 13);
            this.labelBasicPage.TabIndex = 0;
            this.labelBasicPage.Text = "Signature Page:";
            // 
            // buttonRestoreDefaults
            // 
            this.buttonRestoreDefaults.Location = new System.Drawing.Point(19, 317);
            this.buttonRestoreDefaults.Name = "buttonRestoreDefaults";
            this.buttonRestoreDefaults.Size = new System.Drawing.Size(123, 23);
            this.buttonRestoreDefaults.TabIndex = 8;
            this.buttonRestoreDefaults.Text = "Restore Defaults";
            this.buttonRestoreDefaults.UseVisualStyleBackColor = true;
            this.buttonRestoreDefaults.Click += new System.EventHandler(this.buttonRestoreDefaults_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(706, 317);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(73, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(785, 317);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(73, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxPosition
            // 
            this.groupBoxPosition.Controls.Add(this.checkBoxCustomPosition);
            this.groupBoxPosition.Controls.Add(this.checkBoxLargeSignatureBox);
            this.groupBoxPosition.Controls.Add(this.textBoxHeight);
            this.groupBoxPosition.Controls.Add(this.comboBoxSignaturePosition);
            this.groupBoxPosition.Controls.Add(this.textBoxWidth);
            this.groupBoxPosition.Controls.Add(this.textBoxYCoord);
            this.groupBoxPosition.Controls.Add(this.labelXCoord);
            this.groupBoxPosition.Controls.Add(this.labelHeight);
            this.groupBoxPosition.Controls.Add(this.labelYCoord);
            this.groupBoxPosition.Controls.Add(this.textBoxXCoord);
            this.groupBoxPosition.Controls.Add(this.labelWidth);
            this.groupBoxPosition.Location = new System.Drawing.Point(13, 44);
            this.groupBoxPosition.Name = "groupBoxPosition";
            this.groupBoxPosition.Size = new System.Drawing.Size(185, 156);
            this.groupBoxPosition.TabIndex = 1;
            this.groupBoxPosition.TabStop = false;
            this.groupBoxPosition.Text = "Position";
            // 
            // checkBoxCustomPosition
            // 
            this.checkBoxCustomPosition.AutoSize = true;
            this.checkBoxCustomPosition.Location = new System.Drawing.Point(7, 77);
            this.checkBoxCustomPosition.Name = "checkBoxCustomPosition";
            this.checkBoxCustomPosition.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomPosition.TabIndex = 2;
            this.checkBoxCustomPosition.Text = "Custom position";
            this.checkBoxCustomPosition.UseVisualStyleBackColor = true;
            this.checkBoxCustomPosition.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // checkBoxLargeSignatureBox
            // 
            this.checkBoxLargeSignatureBox.AutoSize = true;
            this.checkBoxLargeSignatureBox.Location = new System.Drawing.Point(7, 45);
            this.checkBoxLargeSignatureBox.Name = "checkBoxLargeSignatureBox";
            this.checkBoxLargeSignatureBox.Size = new System.Drawing.Size(119, 17);
            this.checkBoxLargeSignatureBox.TabIndex = 1;
            this.checkBoxLargeSignatureBox.Text = "Large signature box";
            this.checkBoxLargeSignatureBox.UseVisualStyleBackColor = true;
            // 
            // groupBoxFonts
            // 
            this.groupBoxFonts.Controls.Add(this.checkBoxFontSize);
            this.groupBoxFonts.Controls.Add(this.checkBoxRightToLeft);
            this.groupBoxFonts.Controls.Add(this.numericUpDownSignatureFontSize);
            this.groupBoxFonts.Controls.Add(this.checkBoxSaveAsPDFA);
            this.groupBoxFonts.Controls.Add(this.checkBoxUseCustomFont);
            this.groupBoxFonts.Controls.Add(this.labelStandardFonts);
            this.groupBoxFonts.Controls.Add(this.comboBoxStandardFonts);
            this.groupBoxFonts.Controls.Add(this.textBoxCustomFont);
            this.groupBoxFonts.Controls.Add(this.buttonSelectCustomFont);
            this.groupBoxFonts.Location = new System.Drawing.Point(204, 44);
            this.groupBoxFonts.Name = "groupBoxFonts";
            this.groupBoxFonts.Size = new System.Drawing.Size(295, 156);
            this.groupBoxFonts.TabIndex = 2;
            this.groupBoxFonts.TabStop = false;
            this.groupBoxFonts.Text = "Fonts";
            // 
            // checkBoxFontSize
            // 
            this.checkBoxFontSize.AutoSize = true;
            this.checkBoxFontSize.Location = new System.Drawing.Point(13, 25);
            this.checkBoxFontSize.Name = "checkBoxFontSize";
            this.checkBoxFontSize.Size = new System.Drawing.Size(71, 17);
            this.checkBoxFontSize.TabIndex = 9;
            this.checkBoxFontSize.Text = "Font size:";
            this.checkBoxFontSize.UseVisualStyleBackColor = true;
            this.checkBoxFontSize.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // checkBoxRightToLeft
            // 
            this.checkBoxRightToLeft.AutoSize = true;
            this.checkBoxRightToLeft.Location = new System.Drawing.Point(153, 25);
            this.checkBoxRightToLeft.Name = "checkBoxRightToLeft";
            this.checkBoxRightToLeft.Size = new System.Drawing.Size(104, 17);
            this.checkBoxRightToLeft.TabIndex = 2;
            this.checkBoxRightToLeft.Text = "Right to Left text";
            this.checkBoxRightToLeft.UseVisualStyleBackColor = true;
            // 
            // numericUpDownSignatureFontSize
            // 
            this.numericUpDownSignatureFontSize.Enabled = false;
            this.numericUpDownSignatureFontSize.Location = new System.Drawing.Point(92, 23);
            this.numericUpDownSignatureFontSize.Maximum = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.numericUpDownSignatureFontSize.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDownSignatureFontSize.Name = "numericUpDownSignatureFontSize";
            this.numericUpDownSignatureFontSize.Size = new System.Drawing.Size(39, 20);
            this.numericUpDownSignatureFontSize.TabIndex = 1;
            this.numericUpDownSignatureFontSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // checkBoxSaveAsPDFA
            // 
            this.checkBoxSaveAsPDFA.AutoSize = true;
            this.checkBoxSaveAsPDFA.Enabled = false;
            this.checkBoxSaveAsPDFA.Location = new System.Drawing.Point(37, 87);
            this.checkBoxSaveAsPDFA.Name = "checkBoxSaveAsPDFA";
            this.checkBoxSaveAsPDFA.Size = new System.Drawing.Size(199, 17);
            this.checkBoxSaveAsPDFA.TabIndex = 8;
            this.checkBoxSaveAsPDFA.Text = "Save document as PDF/A (disabled)";
            this.checkBoxSaveAsPDFA.UseVisualStyleBackColor = true;
            this.checkBoxSaveAsPDFA.Visible = false;
            // 
            // checkBoxUseCustomFont
            // 
            this.checkBoxUseCustomFont.AutoSize = true;
            this.checkBoxUseCustomFont.Location = new System.Drawing.Point(13, 101);
            this.checkBoxUseCustomFont.Name = "checkBoxUseCustomFont";
            this.checkBoxUseCustomFont.Size = new System.Drawing.Size(112, 17);
            this.checkBoxUseCustomFont.TabIndex = 5;
            this.checkBoxUseCustomFont.Text = "Use a custom font";
            this.checkBoxUseCustomFont.UseVisualStyleBackColor = true;
            this.checkBoxUseCustomFont.CheckedChanged += new System.EventHandler(this.checkBoxInterfaceCheck_CheckedChanged);
            // 
            // labelStandardFonts
            // 
            this.labelStandardFonts.AutoSize = true;
            this.labelStandardFonts.Location = new System.Drawing.Point(10, 60);
            this.labelStandardFonts.Name = "labelStandardFonts";
            this.labelStandardFonts.Size = new System.Drawing.Size(79, 13);
            this.labelStandardFonts.TabIndex = 3;
            this.labelStandardFonts.Text = "Standard fonts:";
            // 
            // comboBoxStandardFonts
            // 
            this.comboBoxStandardFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStandardFonts.FormattingEnabled = true;
            this.comboBoxStandardFonts.Items.AddRange(new object[] {
            "Helvetica",
            "Helvetica-Bold",
            "Helvetica-Oblique",
            "Helvetica-BoldOblique",
            "Courier",
            "Courier-Bold",
            "Courier-Oblique",
            "Courier-BoldOblique",
            "Times-Roman",
            "Times-Bold",
            "Times-Italic",
            "Times-BoldItalic"});
            this.comboBoxStandardFonts.Location = new System.Drawing.Point(92, 55);
            this.comboBoxStandardFonts.Name = "comboBoxStandardFonts";
            this.comboBoxStandardFonts.Size = new System.Drawing.Size(195, 21);
            this.comboBoxStandardFonts.TabIndex = 4;
            // 
            // textBoxCustomFont
            // 
            this.textBoxCustomFont.Enabled = false;
            this.textBoxCustomFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCustomFont.Location = new System.Drawing.Point(55, 124);
            this.textBoxCustomFont.Name = "textBoxCustomFont";
            this.textBoxCustomFont.Size = new System.Drawing.Size(232, 20);
            this.textBoxCustomFont.TabIndex = 7;
            // 
            // buttonSelectCustomFont
            // 
            this.buttonSelectCustomFont.Enabled = false;
            this.buttonSelectCustomFont.Location = new System.Drawing.Point(17, 124);
            this.buttonSelectCustomFont.Name = "buttonSelectCustomFont";
            this.buttonSelectCustomFont.Size = new System.Drawing.Size(32, 20);
            this.buttonSelectCustomFont.TabIndex = 6;
            this.buttonSelectCustomFont.Text = "...";
            this.buttonSelectCustomFont.UseVisualStyleBackColor = true;
            this.buttonSelectCustomFont.Click += new System.EventHandler(this.buttonSelectCustomFont_Click);
            // 
            // groupBoxSignatureImage
            // 
            this.groupBoxSignatureImage.Controls.Add(this.radioButtonImageNoText);
            this.groupBoxSignatureImage.Controls.Add(this.radioButtonImageAndText);
            this.groupBoxSignatureImage.Controls.Add(this.radioButtonImageAsBackgorund);
            this.groupBoxSignatureImage.Controls.Add(this.textBoxSignatureImage);
            this.groupBoxSignatureImage.Controls.Add(this.buttonSelectSignatureImage);
            this.groupBoxSignatureImage.Enabled = false;
            this.groupBoxSignatureImage.Location = new System.Drawing.Point(13, 233);
            this.groupBoxSignatureImage.Name = "groupBoxSignatureImage";
            this.groupBoxSignatureImage.Size = new System.Drawing.Size(486, 75);
            this.groupBoxSignatureImage.TabIndex = 4;
            this.groupBoxSignatureImage.TabStop = false;
            // 
            // radioButtonImageNoText
            // 
            this.radioButtonImageNoText.AutoSize = true;
            this.radioButtonImageNoText.Location = new System.Drawing.Point(332, 49);
            this.radioButtonImageNoText.Name = "radioButtonImageNoText";
            this.radioButtonImageNoText.Size = new System.Drawing.Size(111, 17);
            this.radioButtonImageNoText.TabIndex = 4;
            this.radioButtonImageNoText.Text = "Image with no text";
            this.radioButtonImageNoText.UseVisualStyleBackColor = true;
            // 
            // radioButtonImageAndText
            // 
            this.radioButtonImageAndText.AutoSize = true;
            this.radioButtonImageAndText.Checked = true;
            this.radioButtonImageAndText.Location = new System.Drawing.Point(9, 49);
            this.radioButtonImageAndText.Name = "radioButtonImageAndText";
            this.radioButtonImageAndText.Size = new System.Drawing.Size(95, 17);
            this.radioButtonImageAndText.TabIndex = 2;
            this.radioButtonImageAndText.TabStop = true;
            this.radioButtonImageAndText.Text = "Image and text";
            this.radioButtonImageAndText.UseVisualStyleBackColor = true;
            // 
            // radioButtonImageAsBackgorund
            // 
            this.radioButtonImageAsBackgorund.AutoSize = true;
            this.radioButtonImageAsBackgorund.Location = new System.Drawing.Point(149, 49);
            this.radioButtonImageAsBackgorund.Name = "radioButtonImageAsBackgorund";
            this.radioButtonImageAsBackgorund.Size = new System.Drawing.Size(128, 17);
            this.radioButtonImageAsBackgorund.TabIndex = 3;
            this.radioButtonImageAsBackgorund.Text = "Image as background";
            this.radioButtonImageAsBackgorund.UseVisualStyleBackColor = true;
            // 
            // textBoxSignatureImage
            // 
            this.textBoxSignatureImage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSignatureImage.Location = new System.Drawing.Point(44, 21);
            this.textBoxSignatureImage.Name = "textBoxSignatureImage";
            this.textBoxSignatureImage.Size = new System.Drawing.Size(434, 20);
            this.textBoxSignatureImage.TabIndex = 1;
            // 
            // buttonSelectSignatureImage
            // 
            this.buttonSelectSignatureImage.Location = new System.Drawing.Point(6, 21);
            this.buttonSelectSignatureImage.Name = "buttonSelectSignatureImage";
            this.buttonSelectSignatureImage.Size = new System.Drawing.Size(32, 20);
            this.buttonSelectSignatureImage.TabIndex = 0;
            this.buttonSelectSignatureImage.Text = "...";
            this.buttonSelectSignatureImage.UseVisualStyleBackColor = true;
            this.buttonSelectSignatureImage.Click += new System.EventHandler(this.buttonSelectSignatureImage_Click);
            // 
            // checkBoxAdobeSignatureStatus
            // 
            this.checkBoxAdobeSignatureStatus.AutoSize = true;
            this.checkBoxAdobeSignatureStatus.Location = new System.Drawing.Point(213, 17);
            this.checkBoxAdobeSignatureStatus.Name = "checkBoxAdobeSignatureStatus";
            this.checkBoxAdobeSignatureStatus.Size = new System.Drawing.Size(357, 17);
            this.checkBoxAdobeSignatureStatus.TabIndex = 11;
            this.checkBoxAdobeSignatureStatus.Text = "Include Adobe signature status images (e.g. question mark, green tick)";
            this.checkBoxAdobeSignatureStatus.UseVisualStyleBackColor = true;
            // 
            // FrmSigAppearance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(874, 349);
            this.Controls.Add(this.checkBoxAdobeSignatureStatus);
            this.Controls.Add(this.groupBoxSignatureImage);
            this.Controls.Add(this.groupBoxFonts);
            this.Controls.Add(this.groupBoxPosition);
            this.Controls.Add(this.labelBasicPage);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.checkBoxSignatureImage);
            this.Controls.Add(this.comboBoxSignaturePage);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonRestoreDefaults);
            this.Controls.Add(this.groupBoxCustomText);
            this.Controls.Add(this.groupBoxLabels);
            this.Controls.Add(this.groupBoxConfigureSignatureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSigAppearance";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Signature Appearance";
            this.Load += new System.EventHandler(this.FrmSigAppearance_Load);
            this.groupBoxCustomText.ResumeLayout(false);
            this.groupBoxCustomText.PerformLayout();
            this.groupBoxLabels.ResumeLayout(false);
            this.groupBoxLabels.PerformLayout();
            this.groupBoxConfigureSignatureBox.ResumeLayout(false);
            this.groupBoxConfigureSignatureBox.PerformLayout();
            this.groupBoxPosition.ResumeLayout(false);
            this.groupBoxPosition.PerformLayout();
            this.groupBoxFonts.ResumeLayout(false);
            this.groupBoxFonts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSignatureFontSize)).EndInit();
            this.groupBoxSignatureImage.ResumeLayout(false);
            this.groupBoxSignatureImage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private Members
        private System.Windows.Forms.TextBox textBoxHeight;
        private System.Windows.Forms.TextBox textBoxWidth;
        private System.Windows.Forms.TextBox textBoxYCoord;
        private System.Windows.Forms.Label labelHeight;
        private System.Windows.Forms.TextBox textBoxXCoord;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.Label labelYCoord;
        private System.Windows.Forms.Label labelXCoord;
        private System.Windows.Forms.ComboBox comboBoxSignaturePage;
        private System.Windows.Forms.ComboBox comboBoxSignaturePosition;
        private System.Windows.Forms.Label labelBasicPage;
        private System.Windows.Forms.CheckBox checkBoxSignatureImage;
        private System.Windows.Forms.GroupBox groupBoxConfigureSignatureBox;
        private System.Windows.Forms.CheckBox checkBoxAddReason;
        private System.Windows.Forms.CheckBox checkBoxAddName;
        private System.Windows.Forms.GroupBox groupBoxLabels;
        private System.Windows.Forms.CheckBox checkBoxAddLabels;
        private System.Windows.Forms.ComboBox comboBoxSigningDateFormat;
        private System.Windows.Forms.CheckBox checkBoxAddSigningDate;
        private System.Windows.Forms.Label labelDateFormat;
        private System.Windows.Forms.CheckBox checkBoxAddLocation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxLabelSignedBy;
        private System.Windows.Forms.TextBox textBoxLabelLocation;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxLabelReason;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxAddEntireSubject;
        private System.Windows.Forms.TextBox textBoxSignatureCustomText;
        private System.Windows.Forms.CheckBox checkBoxAddCustomText;
        private System.Windows.Forms.GroupBox groupBoxCustomText;
        private System.Windows.Forms.Button buttonRestoreDefaults;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxPosition;
        private System.Windows.Forms.CheckBox checkBoxLargeSignatureBox;
        private System.Windows.Forms.CheckBox checkBoxCustomPosition;
        private System.Windows.Forms.GroupBox groupBoxFonts;
        private System.Windows.Forms.CheckBox checkBoxSaveAsPDFA;
        private System.Windows.Forms.CheckBox checkBoxUseCustomFont;
        private System.Windows.Forms.Label labelStandardFonts;
        private System.Windows.Forms.ComboBox comboBoxStandardFonts;        
        private System.Windows.Forms.TextBox textBoxCustomFont;
        private System.Windows.Forms.Button buttonSelectCustomFont;        
        private System.Windows.Forms.GroupBox groupBoxSignatureImage;
        private System.Windows.Forms.RadioButton radioButtonImageNoText;
        private System.Windows.Forms.RadioButton radioButtonImageAndText;
        private System.Windows.Forms.RadioButton radioButtonImageAsBackgorund;
        private System.Windows.Forms.TextBox textBoxSignatureImage;
        private System.Windows.Forms.Button buttonSelectSignatureImage;        
        private System.Windows.Forms.TextBox textBoxLabelSigningDate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown numericUpDownSignatureFontSize;        
        private System.Windows.Forms.CheckBox checkBoxRightToLeft;
        private System.Windows.Forms.CheckBox checkBoxFontSize;
        private System.Windows.Forms.CheckBox checkBoxAdobeSignatureStatus;
        #endregion
    }
}
