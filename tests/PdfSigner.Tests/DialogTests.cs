/*
 * Tests the settings dialogs reachable from the main window by calling its private click handlers
 * through reflection on a live FrmMain. Each dialog is opened with Open, which registers a
 * one-time fill action with the Gui helper and then invokes the handler. The helper's timer later
 * finds the modal dialog, runs the action and closes it, which lets the handler return. Results
 * are checked against the message boxes the helper records, against the default configuration file
 * read fresh from disk, and against PDFs signed afterwards with the saved settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace PdfSigner.Tests
{
    /// <summary>The dialogs the main window opens: OK saves to the default configuration, Load shows it again, Restore Defaults resets.</summary>
    public class DialogTests
    {
        /// <summary>
        /// Reads the default configuration file into a new Settings object, so assertions see what
        /// a dialog's OK actually wrote to disk and not what the open forms still hold in memory.
        /// </summary>
        private static Settings Saved()
        {
            Settings settings = new Settings(Txt.defaultConfigurationFile);
            settings.ReadConfiguration();
            return settings;
        }

        /// <summary>Opens the dialog from the main window's handler and lets the action work on it.</summary>
        private static void Open<T>(Gui gui, FrmMain main, string handler, Action<T> action) where T : Form
        {
            // WhenOpened fires at most once, for the first dialog of type T. After the action
            // runs, the dialog is closed unless the action already disposed it, and closing ends
            // its modal loop. The callback must be registered before the click, because the
            // handler waits inside the modal dialog and the timer only delivers the dialog while
            // that handler waits.
            gui.WhenOpened<T>(dialog => { action(dialog); if (!dialog.IsDisposed) dialog.Close(); });
            Gui.Click(main, handler);
        }

        [Fact]
        public void TimeStampFtpAndActionsDialogsKeepTheirSettings()
        {
            using (Gui gui = new Gui())
            {
                FrmMain main = gui.ShowMain();
                // The backup folder must exist on disk, so a real directory is created for it; the
                // error folder below is deliberately never created.
                string backup = Directory.CreateDirectory(Path.Combine(gui.Folder, "backup")).FullName;
                Open<FrmTimeStamp>(gui, main, "buttonTimeStampSettings_Click", d =>
                {
                    Gui.Get<ComboBox>(d, "comboBoxTimeStampServer").Text = "http://127.0.0.1:8318/";
                    Gui.Get<CheckBox>(d, "checkBoxTimeStampServerPolicy").Checked = true;
                    Gui.Get<TextBox>(d, "textBoxTimeStampServerPolicy").Text = "1.2.3";
                    Gui.Get<CheckBox>(d, "checkBoxTimeStampUseNonce").Checked = true;
                    Gui.Click(d, "buttonOK_Click");
                });
                Open<FrmFtp>(gui, main, "buttonFTPSettings_Click", d =>
                {
                    Gui.Get<TextBox>(d, "textBoxFtpServer").Text = "127.0.0.1:2121";
                    Gui.Get<TextBox>(d, "textBoxFtpPassword").Text = "ftp-password";
                    Gui.Get<CheckBox>(d, "checkBoxFtpUsePassiveMode").Checked = true;
                    Gui.Click(d, "buttonOK_Click");
                });
                Open<FrmActions>(gui, main, "buttonActions_Click", d =>
                {
                    // The error folder points to a path that was never created, so this first OK
                    // is expected to raise the one "Error folder not exists" message and leave the
                    // dialog open. Clearing that field and setting the existing backup folder lets
                    // the second OK save.
                    Gui.Get<TextBox>(d, "textBoxErrorFolder").Text = Path.Combine(gui.Folder, "missing");
                    Gui.Click(d, "buttonOK_Click");
                    Gui.Get<TextBox>(d, "textBoxErrorFolder").Text = "";
                    Gui.Get<TextBox>(d, "textBoxBackupFolder").Text = backup;
                    Gui.Click(d, "buttonOK_Click");
                });

                // The file is read once, after all three dialogs have closed, so these assertions
                // show that the values from the time stamp, FTP and actions dialogs all survive
                // together in one saved configuration.
                Settings saved = Saved();
                Assert.Equal("http://127.0.0.1:8318/", saved.TimeStampServerURL);
                Assert.Equal("1.2.3", saved.TimeStampPolicy);
                Assert.True(saved.TimeStampUseNonce);
                Assert.Equal("ftp-password", saved.FtpPassword);
                Assert.True(saved.FtpUsePassiveMode);
                // Single also proves that no other message box appeared in any of the three
                // dialogs.
                Assert.Equal("Invalid settings: Error folder not exists.", gui.Messages.Single());
                Assert.Equal(backup, saved.BackupFolder);

                // Reopening the FTP dialog shows the saved server. Restore Defaults then empties
                // the field only inside the dialog, and Open closes the dialog without OK, so the
                // saved server stays unchanged, as the final assertion checks.
                Open<FrmFtp>(gui, main, "buttonFTPSettings_Click", d =>
                {
                    Assert.Equal("127.0.0.1:2121", Gui.Get<TextBox>(d, "textBoxFtpServer").Text);
                    Gui.Click(d, "buttonRestoreDefaults_Click");
                    Assert.Equal("", Gui.Get<TextBox>(d, "textBoxFtpServer").Text);
                });
                // The same check for time stamping: Restore Defaults refills the server box with
                // the built-in default TSA.
                Open<FrmTimeStamp>(gui, main, "buttonTimeStampSettings_Click", d =>
                {
                    Assert.Equal("http://127.0.0.1:8318/", Gui.Get<ComboBox>(d, "comboBoxTimeStampServer").Text);
                    Gui.Click(d, "buttonRestoreDefaults_Click");
                    Assert.Equal(Txt.TimeStamping.defaultTsaServer, Gui.Get<ComboBox>(d, "comboBoxTimeStampServer").Text);
                });
                Assert.Equal("127.0.0.1:2121", Saved().FtpServer);
            }
        }

        [Fact]
        public void EmailDialogWritesTheCsvSampleAndCountsItsEntries()
        {
            using (Gui gui = new Gui())
            {
                FrmMain main = gui.ShowMain();
                // Both paths live in the test folder. Only the body file is created up front; the
                // CSV file is expected to be written by the dialog's sample generator.
                string csv = Path.Combine(gui.Folder, "sample.csv"), body = Path.Combine(gui.Folder, "body.txt");
                File.WriteAllText(body, "Signed.");
                Open<FrmEmail>(gui, main, "buttonEmailSettings_Click", d =>
                {
                    // Replaces the already spent WhenOpened callback with one that answers each
                    // file dialog with the CSV path. The header button therefore writes its sample
                    // there, and Select CSV then picks that same file.
                    gui.OnDialog = fileDialog => Gui.ChooseFile(fileDialog, csv);
                    Gui.Click(d, "buttonGenerateCSVHeader_Click");
                    Gui.Click(d, "buttonSelectCSVFile_Click");
                    Gui.Get<TextBox>(d, "textBoxEmailServer").Text = "127.0.0.1";
                    Gui.Get<TextBox>(d, "textBoxEmailFromAddress").Text = "signer@example.com";
                    Gui.Get<TextBox>(d, "textBoxEmailSubject").Text = "Signed";
                    Gui.Get<TextBox>(d, "textBoxEmailBodyFile").Text = body;
                    Gui.Get<RadioButton>(d, "radioButtonMultipleEmails").Checked = true;
                    Gui.Click(d, "buttonOK_Click");
                });

                // The count message and the CsvHelper lookup together show that the generated
                // sample was read back as four rows keyed by PDF file name.
                Assert.Contains("Number of entries found on the CSV file: 4", gui.Messages);
                Assert.Equal("emailA@email.com", CsvHelper.GetEmailAddress("testaa2.pdf"));
                Settings saved = Saved();
                // Multiple Emails was chosen, so the saved single-email flag must be false.
                Assert.False(saved.EmailIsSingleEmail);
                Assert.Equal(csv, saved.EmailCSVFile);
                Assert.Equal("Signed", saved.EmailSubject);
            }
        }

        [Fact]
        public void AppearanceAndEncryptionDialogsShapeTheSignedFile()
        {
            using (Gui gui = new Gui())
            {
                // Writes a default configuration with a signing certificate before the main window
                // loads, so the later apply has a certificate to sign with.
                gui.Configure(null);
                string image = Path.Combine(gui.Folder, "stamp.png");
                // A blank 40 by 20 PNG is enough for the signature appearance to embed an image
                // stream.
                using (Bitmap bitmap = new Bitmap(40, 20))
                    bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
                FrmMain main = gui.ShowMain();
                Open<FrmSigAppearance>(gui, main, "buttonSignatureAppearance_Click", d =>
                {
                    Gui.Get<ComboBox>(d, "comboBoxSignaturePage").Text = "Last Page";
                    Gui.Get<ComboBox>(d, "comboBoxSignaturePosition").Text = "Bottom Left";
                    Gui.Get<CheckBox>(d, "checkBoxAddCustomText").Checked = true;
                    Gui.Get<TextBox>(d, "textBoxSignatureCustomText").Text = "Custom line";
                    Gui.Get<CheckBox>(d, "checkBoxSignatureImage").Checked = true;
                    Gui.Get<TextBox>(d, "textBoxSignatureImage").Text = image;
                    Gui.Get<ComboBox>(d, "comboBoxStandardFonts").Text = "Courier";
                    Gui.Click(d, "buttonOK_Click");
                });
                Open<FrmEncryption>(gui, main, "buttonSetEncryption_Click", d =>
                {
                    // OK with the dialog's initial state is expected to fail with the owner
                    // password message, and that must be the first message recorded. The dialog
                    // stays open for the real settings that follow.
                    Gui.Click(d, "buttonOK_Click");
                    Gui.Get<RadioButton>(d, "radioButtonUserPassword").Checked = true;
                    Gui.Get<TextBox>(d, "textBoxUserPassword").Text = "open-me";
                    Gui.Get<RadioButton>(d, "radioButton128RC4").Checked = true;
                    Gui.Get<CheckBox>(d, "checkBoxNoChangesPermitted").Checked = false;
                    Gui.Get<CheckBox>(d, "checkBoxP").Checked = true;
                    Gui.Click(d, "buttonOK_Click");
                });
                // MakePdf builds a two-page source, so Last Page should place the signature on
                // page 2.
                string source = TestEnv.MakePdf(Path.Combine(gui.Folder, "in.pdf"), 2), destination = Path.Combine(gui.Folder, "out.pdf");
                Gui.Get<RadioButton>(main, "radioButtonSingleDocument").Checked = true;
                Gui.Get<TextBox>(main, "textBoxSourcePath").Text = source;
                Gui.Get<TextBox>(main, "textBoxDestinationPath").Text = destination;
                Gui.Get<CheckBox>(main, "checkBoxEncryptDocument").Checked = true;
                Gui.Click(main, "buttonApplyDigitalSignature_Click");

                // First and Last bracket the run: the encryption complaint came before the apply,
                // and the success message is the final one.
                Assert.Equal("Invalid settings: Owner password cannot be empty.", gui.Messages.First());
                Assert.Equal("The file was digitally signed succesfully.", gui.Messages.Last());
                // Without the user password the encrypted output cannot be opened, while "open-me"
                // opens it.
                Assert.ThrowsAny<Exception>(() => new PdfReader(destination));
                PdfReader reader = TestEnv.OpenPdf(destination, "open-me");
                TestEnv.LastSignature(destination, null, reader);
                // The 128-bit RC4 choice maps to iText's STANDARD_ENCRYPTION_128, and ticking P is
                // expected to set the printing permission bit.
                Assert.Equal(PdfWriter.STANDARD_ENCRYPTION_128, reader.GetCryptoMode());
                Assert.Equal(PdfWriter.AllowPrinting, reader.Permissions & PdfWriter.AllowPrinting);
                string name = reader.AcroFields.GetSignatureNames()[0];
                // For each widget, GetFieldPositions returns page, llx, lly, urx and ury. So
                // position[0] is the page number, and position[1] and position[2] below 100 mean
                // the field sits near the lower-left corner.
                float[] position = reader.AcroFields.GetFieldPositions(name);
                Assert.Equal(2, (int)position[0]);
                Assert.True(position[1] < 100 && position[2] < 100);
                // Every stream object is decoded and read as ISO-8859-1 (code page 28591), which
                // maps each byte to one character. That lets the custom text be found as the PDF
                // string literal "(Custom line)".
                string streams = string.Concat(Enumerable.Range(1, reader.XrefSize - 1).Select(reader.GetPdfObject).OfType<PrStream>()
                    .Select(s => System.Text.Encoding.GetEncoding(28591).GetString(PdfReader.GetStreamBytes(s))));
                Assert.Contains("(Custom line)", streams);
                // The font is found by scanning every dictionary, plus its BaseFont entry, for the
                // /Courier name. The image is found as any stream whose Subtype is /Image.
                Assert.Contains("/Courier", string.Concat(Enumerable.Range(1, reader.XrefSize - 1).Select(reader.GetPdfObject).OfType<PdfDictionary>().Select(d => d.ToString() + d.Get(PdfName.Basefont))));
                Assert.Contains(Enumerable.Range(1, reader.XrefSize - 1).Select(reader.GetPdfObject).OfType<PrStream>(), s => PdfName.Image.Equals(s.Get(PdfName.Subtype)));
            }
        }

        [Fact]
        public void CertificateDialogsChooseOrCreateTheSigningCertificate()
        {
            using (Gui gui = new Gui())
            {
                FrmMain main = gui.ShowMain();
                // The PFX is protected with "right", so the first OK with "wrong" must fail with
                // the password message and the second must succeed, leaving exactly one message.
                string pfx = TestEnv.WritePfx(Path.Combine(gui.Folder, "chosen.pfx"), "right", TestEnv.MakeCertificate("Chosen Signer"));
                Open<FrmCertificates>(gui, main, "buttonSelectDigitalCertificate_Click", d =>
                {
                    Gui.Get<RadioButton>(d, "radioButtonPfxFile").Checked = true;
                    Gui.Get<TextBox>(d, "textBoxPfxFile").Text = pfx;
                    Gui.Get<TextBox>(d, "textBoxPfxPassword").Text = "wrong";
                    Gui.Click(d, "buttonOK_Click");
                    Gui.Get<TextBox>(d, "textBoxPfxPassword").Text = "right";
                    Gui.Click(d, "buttonOK_Click");
                });
                Assert.StartsWith("Invalid settings: The PFX file cannot be opened with this password", gui.Messages.Single());
                // The main window's label reflects the chosen certificate once the dialog closes.
                Assert.StartsWith("Current certificate was issued to: Chosen Signer", Gui.Get<Label>(main, "labelDigitalCertificateInfo").Text);

                string created = Path.Combine(gui.Folder, "created.pfx");
                // Creating a certificate both writes the new PFX and makes it the current signing
                // certificate, which the signature that follows proves through its subject.
                Open<FrmCreateCert>(gui, main, "createDigitalCertificateToolStripMenuItem_Click", d =>
                {
                    Gui.Get<TextBox>(d, "textBoxSubjectName").Text = "Created Signer";
                    Gui.Get<TextBox>(d, "textBoxPfxFile").Text = created;
                    Gui.Get<TextBox>(d, "textBoxPassword").Text = "new-password";
                    Gui.Click(d, "buttonOK_Click");
                });
                Assert.StartsWith("Current certificate was issued to: Created Signer", Gui.Get<Label>(main, "labelDigitalCertificateInfo").Text);
                string source = TestEnv.MakePdf(Path.Combine(gui.Folder, "in.pdf"), 1), destination = Path.Combine(gui.Folder, "out.pdf");
                Gui.Get<TextBox>(main, "textBoxSourcePath").Text = source;
                Gui.Get<TextBox>(main, "textBoxDestinationPath").Text = destination;
                Gui.Click(main, "buttonApplyDigitalSignature_Click");
                Assert.Contains("CN=Created Signer", TestEnv.LastSignature(destination).SigningCertificate.SubjectDN.ToString());
            }
        }

        [Fact]
        public void DocumentPropertiesAndAboutShowWhatTheyRead()
        {
            using (Gui gui = new Gui())
            {
                // The signed input comes from running the program outside the window with a
                // written configuration, whose certificate subject is expected to be Test Signer.
                string configuration = TestEnv.WriteConfiguration(gui.Folder);
                string signed = Path.Combine(gui.Folder, "signed.pdf");
                TestEnv.RunProgram(gui.Folder, TestEnv.MakePdf(Path.Combine(gui.Folder, "in.pdf"), 2), signed, configuration);
                FrmMain main = gui.ShowMain();
                // The properties dialog reads the file named in the source box.
                Gui.Get<TextBox>(main, "textBoxSourcePath").Text = signed;
                Open<FrmFileInfo>(gui, main, "documentPropertiesToolStripMenuItem_Click", d =>
                {
                    Assert.Equal("Number of pages: 2", Gui.Get<Label>(d, "labelNumberOfPages").Text);
                    Assert.Equal("Digital signatures: 1", Gui.Get<Label>(d, "labelSignatures").Text);
                    Assert.Contains("CN=Test Signer", (string)Gui.Get<ListBox>(d, "listBoxSignatures").Items[0]);
                });
                // The About label is expected to hold the product name and the version on separate
                // lines.
                Open<FrmAbout>(gui, main, "aboutToolStripMenuItem_Click", d =>
                    Assert.Contains("PdfSigner" + Environment.NewLine + "Version: 5.0.0", Gui.Get<Label>(d, "labelProduct").Text));
                // Neither dialog may raise a message box.
                Assert.Empty(gui.Messages);
            }
        }
    }
}
