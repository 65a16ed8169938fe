/*
 * Tests the main window by setting its private controls and invoking its private handlers through
 * reflection, while the Gui helper records message boxes and answers dialogs. Each test starts
 * from a fresh Gui folder. Where a test needs signing, it writes a default configuration with
 * Configure, either before the window loads or followed by loadConfiguration to pull it into an
 * open window. Outcomes are read from recorded messages, status labels, the window title, the
 * program's log and the signatures in the written PDFs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace PdfSigner.Tests
{
    /// <summary>The main window's own jobs, driven through its handlers under Xvfb.</summary>
    public class MainWindowTests
    {
        /// <summary>
        /// Switches the window to single-document mode and fills both paths; the signing handler is
        /// called separately afterwards.
        /// </summary>
        private static void SingleDocument(FrmMain main, string source, string destination)
        {
            Gui.Get<RadioButton>(main, "radioButtonSingleDocument").Checked = true;
            Gui.Get<TextBox>(main, "textBoxSourcePath").Text = source;
            Gui.Get<TextBox>(main, "textBoxDestinationPath").Text = destination;
        }

        [Fact]
        public void SignsOneDocumentOrReportsWhatIsMissing()
        {
            using (Gui gui = new Gui())
            {
                string source = TestEnv.MakePdf(Path.Combine(gui.Folder, "in.pdf"), 1), destination = Path.Combine(gui.Folder, "out.pdf");
                FrmMain main = gui.ShowMain();
                Assert.Equal(Txt.MainForm.certificateInfoIsNotAvailable, Gui.Get<Label>(main, "labelDigitalCertificateInfo").Text);
                SingleDocument(main, source, destination);
                // Without a configuration no certificate is set. If the apply handler opens the
                // certificate dialog, it is closed unanswered, and the first message must report
                // the missing certificate.
                gui.WhenOpened<FrmCertificates>(dialog => dialog.Close());
                Gui.Click(main, "buttonApplyDigitalSignature_Click");
                Assert.StartsWith("Digital certificate is not set.", gui.Messages[0]);

                // Writes a configuration with a certificate and the reason "Approved", then
                // reloads it into the already open window with the private
                // loadConfiguration(false).
                gui.Configure(s => s.SigningReason = "Approved");
                Gui.Call(main, "loadConfiguration", false);
                // Each of the next two applies must stop at one precondition: first a missing
                // source file, then a required PDF password that was left empty.
                SingleDocument(main, Path.Combine(gui.Folder, "missing.pdf"), destination);
                Gui.Click(main, "buttonApplyDigitalSignature_Click");
                Assert.Equal("Source PDF document not exists.", gui.Messages.Last());
                SingleDocument(main, source, destination);
                Gui.Get<CheckBox>(main, "checkBoxRequirePDFPassword").Checked = true;
                Gui.Click(main, "buttonApplyDigitalSignature_Click");
                Assert.Equal("Password for opening encrypted PDF documents cannot be empty.", gui.Messages.Last());
                Gui.Get<CheckBox>(main, "checkBoxRequirePDFPassword").Checked = false;
                // The reason typed in the window replaces the configured "Approved", so the
                // signature must carry "Reviewed".
                Gui.Get<ComboBox>(main, "comboBoxSigningReason").Text = "Reviewed";
                Gui.Click(main, "buttonApplyDigitalSignature_Click");

                Assert.Equal("The file was digitally signed succesfully.", gui.Messages.Last());
                Assert.Equal("Reviewed", TestEnv.LastSignature(destination).Reason);
            }
        }

        [Fact]
        public void FolderRunStopsWhenCancelledBetweenFiles()
        {
            using (Gui gui = new Gui())
            {
                string source = Directory.CreateDirectory(Path.Combine(gui.Folder, "source")).FullName;
                string destination = Directory.CreateDirectory(Path.Combine(gui.Folder, "signed")).FullName;
                // Configures folder mode with three one-page PDFs, so the status label counts 3 as
                // soon as the window loads.
                gui.Configure(s => { s.SignFolder = true; s.SignSourceFolderPath = source; s.SignDestinationFolderPath = destination; });
                for (int i = 0; i < 3; i++)
                    TestEnv.MakePdf(Path.Combine(source, "doc" + i + ".pdf"), 1);
                FrmMain main = gui.ShowMain();
                Assert.Equal("Number of PDF documents: 3", Gui.Get<ToolStripStatusLabel>(main, "toolStripStatusLabel").Text);
                string progress = null;
                // Any modal dialog opened during the run is left open instead of being closed.
                gui.OnDialog = dialog => { };
                // This timer only ticks while the signing handler pumps messages. The ?? keeps the
                // first status text seen, which must already be a progress line; from then on each
                // tick presses Cancel.
                System.Windows.Forms.Timer cancel = new System.Windows.Forms.Timer { Interval = 50 };
                cancel.Tick += (s, e) =>
                {
                    progress = progress ?? Gui.Get<ToolStripStatusLabel>(main, "toolStripStatusLabel").Text;
                    if (progress.StartsWith("Progress"))
                        Gui.Click(main, "toolStripButtonCancel_Click");
                };
                cancel.Start();
                Gui.Click(main, "buttonApplyDigitalSignature_Click");
                cancel.Stop();

                Assert.StartsWith("Progress: file ", progress);
                Assert.Equal("Operation was cancelled by the user.", gui.Messages.Last());
                // Cancel takes effect between files, so of the three sources at least one and at
                // most two are signed before the run stops.
                Assert.InRange(Directory.GetFiles(destination).Length, 1, 2);
            }
        }

        [Fact]
        public void TimerSignsTheFolderWhenCheckingForNewFiles()
        {
            using (Gui gui = new Gui())
            {
                string source = Directory.CreateDirectory(Path.Combine(gui.Folder, "source")).FullName;
                string destination = Directory.CreateDirectory(Path.Combine(gui.Folder, "signed")).FullName;
                gui.Configure(s => { s.SignFolder = true; s.SignSourceFolderPath = source; s.SignDestinationFolderPath = destination; });
                TestEnv.MakePdf(Path.Combine(source, "new.pdf"), 1);
                FrmMain main = gui.ShowMain();
                // Turning checking on with an interval of 1 schedules a folder run and shows the
                // next sync time in the version label.
                Gui.Get<NumericUpDown>(main, "numericUpDownCheckingTime").Value = 1;
                Gui.Get<CheckBox>(main, "checkBoxCheckForNewFiles").Checked = true;
                Assert.StartsWith("Next Sync:", Gui.Get<ToolStripStatusLabel>(main, "toolStripStatusLabelVersion").Text);

                // Pumps messages for up to 20 seconds so the checking timer can fire and sign
                // new.pdf. LastSignature then reads the signature from the output.
                DateTime end = DateTime.Now.AddSeconds(20);
                while (!File.Exists(Path.Combine(destination, "new.pdf")) && DateTime.Now < end)
                    Application.DoEvents();
                TestEnv.LastSignature(Path.Combine(destination, "new.pdf"));

                // a run by hand while checking is on: a tick during its loop starts no second run
                TestEnv.MakePdf(Path.Combine(source, "second.pdf"), 1);
                TestEnv.MakePdf(Path.Combine(source, "third.pdf"), 1);
                // Lines already in the log are skipped, so only lines written by the manual run
                // are counted.
                string log = Path.Combine(Application.UserAppDataPath, "log.txt");
                int logged = File.ReadAllLines(log).Length;
                bool paused = false;
                System.Windows.Forms.Timer pause = new System.Windows.Forms.Timer { Interval = 50 };
                // The first tick that sees a progress status blocks the UI thread for 1.5 seconds,
                // so the checking timer has time to come due while the run is still in progress.
                pause.Tick += (s, e) =>
                {
                    if (!paused && Gui.Get<ToolStripStatusLabel>(main, "toolStripStatusLabel").Text.StartsWith("Progress"))
                    {
                        paused = true;
                        System.Threading.Thread.Sleep(1500);
                    }
                };
                pause.Start();
                Gui.Click(main, "buttonApplyDigitalSignature_Click");
                pause.Stop();
                // Turned off so the checking timer starts no further runs while the assertions
                // execute.
                Gui.Get<CheckBox>(main, "checkBoxCheckForNewFiles").Checked = false;

                Assert.True(paused);
                // The source folder holds new, second and third, so one run logs three "was
                // signed" lines. A second run would log more lines, and its message box would make
                // Assert.Single fail.
                Assert.Equal(3, File.ReadAllLines(log).Skip(logged).Count(line => line.Contains(" was signed ")));
                Assert.Equal("The files available on the source folder was digitally signed succesfully.", Assert.Single(gui.Messages));
            }
        }

        [Fact]
        public void FileMenuSavesLoadsAndRestoresTheConfiguration()
        {
            using (Gui gui = new Gui())
            {
                FrmMain main = gui.ShowMain();
                string saved = Path.Combine(gui.Folder, "saved.xml");
                Gui.Get<TextBox>(main, "textBoxSigningLocation").Text = "Bucharest";
                // Every file dialog from here on is answered with saved.xml, for the Save now and
                // for the Load later.
                gui.OnDialog = dialog => Gui.ChooseFile(dialog, saved);
                Gui.Click(main, "saveToolStripMenuItem_Click");
                Assert.Equal("Configuration file was saved succesfully.", gui.Messages.Last());
                Settings written = new Settings(saved);
                written.ReadConfiguration();
                Assert.Equal("Bucharest", written.SigningLocation);

                // Restore Defaults clears the location in the window and reports that defaults
                // were loaded.
                Gui.Click(main, "buttonRestoreDefaults_Click");
                Assert.Equal(string.Empty, Gui.Get<TextBox>(main, "textBoxSigningLocation").Text);
                Assert.Equal("Default values was loaded.", gui.Messages.Last());

                // Load is answered with the same saved.xml, bringing "Bucharest" back into the
                // window.
                Gui.Click(main, "loadConfigurationToolStripMenuItem_Click");
                Assert.Equal("Configuration file was loaded.", gui.Messages.Last());
                Assert.Equal("Bucharest", Gui.Get<TextBox>(main, "textBoxSigningLocation").Text);
                Gui.Get<TextBox>(main, "textBoxSigningLocation").Text = "Cluj";
                // This second save handler writes to the default configuration file, which is then
                // read back to find "Cluj".
                Gui.Click(main, "saveToolStripMenuItem_Click_1");
                Settings current = new Settings(Txt.defaultConfigurationFile);
                current.ReadConfiguration();
                Assert.Equal("Cluj", current.SigningLocation);
            }
        }

        [Fact]
        public void DroppedFileOrFolderBecomesTheSource()
        {
            using (Gui gui = new Gui())
            {
                string folder = Directory.CreateDirectory(Path.Combine(gui.Folder, "drop")).FullName;
                string file = TestEnv.MakePdf(Path.Combine(folder, "contract.pdf"), 1);
                TestEnv.MakePdf(Path.Combine(folder, "annex.pdf"), 1);
                FrmMain main = gui.ShowMain();

                // Builds the data a file drop delivers and calls the handlers in drag order.
                // DragEnter must accept the drop with Copy before DragDrop applies it.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
                DragEventArgs args = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                Gui.Call(main, "FrmMain_DragEnter", main, args);
                Assert.Equal(DragDropEffects.Copy, args.Effect);
                Gui.Call(main, "FrmMain_DragDrop", main, args);
                Assert.True(Gui.Get<RadioButton>(main, "radioButtonSingleDocument").Checked);
                // A dropped file selects single mode and proposes a destination beside it with
                // "[signed]" before the extension: contract.pdf becomes contract[signed].pdf.
                Assert.Equal(Path.Combine(folder, "contract[signed].pdf"), Gui.Get<TextBox>(main, "textBoxDestinationPath").Text);

                // A dropped folder selects folder mode, and its two PDFs are counted.
                Gui.Call(main, "FrmMain_DragDrop", main, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { folder }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None));
                Assert.True(Gui.Get<RadioButton>(main, "radioButtonFolderWithDocuments").Checked);
                Assert.Equal("Number of PDF documents: 2", Gui.Get<ToolStripStatusLabel>(main, "toolStripStatusLabel").Text);
            }
        }

        [Fact]
        public void TrialShowsItsDaysRefusesAWrongCodeAndStopsSigningWhenExpired()
        {
            using (Gui gui = new Gui())
            {
                // A configuration with a certificate lets the expired trial be tested at the
                // signing step rather than at the certificate check.
                gui.Configure(null);
                FrmMain main = gui.ShowMain();
                Assert.Contains("Expires in", main.Text);
                // A 20-character code the program must reject; afterwards the title must still
                // show the trial.
                gui.WhenOpened<FrmRegistration>(dialog =>
                {
                    Gui.Get<TextBox>(dialog, "textBoxLicenseCode").Text = "0123456789ABCDEF0123";
                    Gui.Click(dialog, "buttonRegister_Click");
                    dialog.Close();
                });
                Gui.Click(main, "buttonRegister_Click");
                Assert.Equal("The license code is not valid.", gui.Messages.Last());
                Assert.Contains("Expires in", main.Text);

                // the program's own product name and version, which its forms read
                System.Reflection.Assembly program = typeof(FrmMain).Assembly;
                string product = ((System.Reflection.AssemblyProductAttribute)Attribute.GetCustomAttribute(program, typeof(System.Reflection.AssemblyProductAttribute))).Product;
                string version = ((System.Reflection.AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(program, typeof(System.Reflection.AssemblyInformationalVersionAttribute))).InformationalVersion;
                // Registration is built from the program's own product and version. Its private
                // Encrypt turns yesterday's ticks into the value written as configApp under that
                // product and version key in HKCU. The key has to exist already, because
                // OpenSubKey does not create it.
                Registration registration = new Registration(product, version);
                string key = "Software\\" + product + "\\" + version + "\\";
                object expired = typeof(Registration).GetMethod("Encrypt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(registration, new object[] { DateTime.Now.AddDays(-1).Ticks.ToString() });
                using (Microsoft.Win32.RegistryKey trial = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, true))
                    trial.SetValue("configApp", expired);
                try
                {
                    string source = TestEnv.MakePdf(Path.Combine(gui.Folder, "in.pdf"), 1), destination = Path.Combine(gui.Folder, "out.pdf");
                    SingleDocument(main, source, destination);
                    // From here every message box is answered No. The apply must then show the
                    // purchase message, switch the title to the expired state and write no output.
                    gui.Answer = message => DialogResult.No;
                    Gui.Click(main, "buttonApplyDigitalSignature_Click");
                    Assert.Contains("Expired on", main.Text);
                    Assert.Equal(Txt.MsgBox.purchaseRegisteredVersion, gui.Messages.Last());
                    Assert.False(File.Exists(destination));
                }
                finally
                {
                    // Removes the value written above even when an assertion fails.
                    using (Microsoft.Win32.RegistryKey trial = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key, true))
                        trial.DeleteValue("configApp");
                }
            }
        }
    }
}
