/*
 * Drives the main window through Gui to sign a source folder and deliver the results. Delivery
 * goes by e-mail, either to one address or to addresses looked up by file-name prefix in a CSV
 * file, or by FTP upload, and a further test covers the backup, delete and error-folder actions.
 * The SMTP and FTP servers are Python processes (aiosmtpd and pyftpdlib) started on a free local
 * port for each test. They are killed in a finally block, because disposing a Process does not end
 * it. FolderSetup turns folder signing on and creates the source and signed folders under
 * gui.Folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PdfSigner.Tests
{
    /// <summary>E-mail, FTP and the additional actions of the main window's folder runs, against real servers on 127.0.0.1.</summary>
    public class DeliveryTests
    {
        /// <summary>
        /// Reads every message file in the new subfolder of the Maildir, and gives none when that
        /// subfolder is absent.
        /// </summary>
        private static string[] Mails(string mailbox)
        {
            string folder = Path.Combine(mailbox, "new");
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(File.ReadAllText).ToArray() : new string[0];
        }

        private static Process StartSmtp(string mailbox, out int port)
        {
            port = Gui.FreePort();
            return Gui.StartServer("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + port + " -c aiosmtpd.handlers.Mailbox " + mailbox, port);
        }

        private static void FolderSetup(Gui gui, Settings s, out string source, out string destination)
        {
            // The out parameters hand the paths back through the Configure callbacks to the test's
            // own locals.
            source = Directory.CreateDirectory(Path.Combine(gui.Folder, "source")).FullName;
            destination = Directory.CreateDirectory(Path.Combine(gui.Folder, "signed")).FullName;
            s.SignFolder = true;
            s.SignSourceFolderPath = source;
            s.SignDestinationFolderPath = destination;
        }

        [Fact]
        public void AutomaticRunMailsEachSignedFileToTheSingleRecipient()
        {
            using (Gui gui = new Gui())
            {
                string mailbox = Path.Combine(gui.Folder, "mailbox"), source = null, destination = null;
                int port;
                using (Process smtp = StartSmtp(mailbox, out port))
                {
                    try
                    {
                        string body = Path.Combine(gui.Folder, "body.html");
                        File.WriteAllText(body, "<p>The signed document</p>");
                        gui.Configure(s =>
                        {
                            FolderSetup(gui, s, out source, out destination);
                            s.SendByEmail = true;
                            s.EmailServer = "127.0.0.1";
                            s.EmailPort = port;
                            s.EmailFromAddress = "signer@example.com";
                            s.EmailToAddress = "reader@example.com";
                            s.EmailSubject = "Signed document";
                            // The body comes from this file and is sent as HTML because
                            // EmailIsHTML is set, which the check for text/html relies on.
                            s.EmailBodyFile = body;
                            s.EmailIsHTML = true;
                        });
                        TestEnv.MakePdf(Path.Combine(source, "a.pdf"), 1);

                        // Calls the automatic-run method by name instead of clicking the button.
                        // An automatic run must show no message at all, which the next assert
                        // checks.
                        Gui.Call(gui.ShowMain(), "applySignatureAutomatically");

                        Assert.Empty(gui.Messages);
                        TestEnv.LastSignature(Path.Combine(destination, "a.pdf"));
                        // One signed file gives exactly one mail, which must carry the recipient,
                        // the subject, an HTML part and the file name.
                        string mail = Assert.Single(Mails(mailbox));
                        Assert.Contains("reader@example.com", mail);
                        Assert.Contains("Subject: Signed document", mail);
                        Assert.Contains("text/html", mail);
                        Assert.Contains("a.pdf", mail);
                        // accepting any server certificate was meant for this e-mail alone
                        Assert.Null(System.Net.ServicePointManager.ServerCertificateValidationCallback);
                    }
                    finally
                    {
                        smtp.Kill();
                    }
                }
            }
        }

        [Fact]
        public void CsvFileMapsFileNamePrefixesToRecipients()
        {
            using (Gui gui = new Gui())
            {
                string mailbox = Path.Combine(gui.Folder, "mailbox"), source = null, destination = null;
                int port;
                using (Process smtp = StartSmtp(mailbox, out port))
                {
                    try
                    {
                        string body = Path.Combine(gui.Folder, "body.txt"), csv = Path.Combine(gui.Folder, "emails.csv");
                        File.WriteAllText(body, "Signed.");
                        // The CSV holds a header row, a quoted row whose comment contains a comma,
                        // and a row with an empty comment. Prefixes match regardless of case, so
                        // testAA picks up testaa1.pdf.
                        File.WriteAllText(csv, "FileNamePrefix,EmailAddress,Comments\n\"testAA\",\"emailA@example.com\",\"A, all of them\"\ninvoice,billing@example.com,\n");
                        gui.Configure(s =>
                        {
                            FolderSetup(gui, s, out source, out destination);
                            s.SendByEmail = true;
                            s.EmailServer = "127.0.0.1";
                            s.EmailPort = port;
                            s.EmailFromAddress = "signer@example.com";
                            // With single-recipient mode off, each file's address comes from the
                            // CSV prefix lookup.
                            s.EmailIsSingleEmail = false;
                            s.EmailCSVFile = csv;
                            s.EmailSubject = "Signed";
                            s.EmailBodyFile = body;
                        });
                        TestEnv.MakePdf(Path.Combine(source, "testaa1.pdf"), 1);
                        TestEnv.MakePdf(Path.Combine(source, "invoice7.pdf"), 1);
                        // other.pdf matches no prefix, so it is still signed but gets no mail:
                        // three files give two mails.
                        TestEnv.MakePdf(Path.Combine(source, "other.pdf"), 1);

                        // A run started from the button ends with one summary message on success,
                        // unlike the automatic run.
                        Gui.Click(gui.ShowMain(), "buttonApplyDigitalSignature_Click");

                        Assert.Equal("The files available on the source folder was digitally signed succesfully.", Assert.Single(gui.Messages));
                        string[] mails = Mails(mailbox);
                        Assert.Equal(2, mails.Length);
                        Assert.Contains(mails, m => m.Contains("emailA@example.com") && m.Contains("testaa1.pdf"));
                        Assert.Contains(mails, m => m.Contains("billing@example.com") && m.Contains("invoice7.pdf"));
                        TestEnv.LastSignature(Path.Combine(destination, "other.pdf"));
                    }
                    finally
                    {
                        smtp.Kill();
                    }
                }
            }
        }

        [Fact]
        public void SignedFilesAreUploadedToTheFtpServer()
        {
            using (Gui gui = new Gui())
            {
                string ftpFolder = Directory.CreateDirectory(Path.Combine(gui.Folder, "ftp")).FullName, source = null, destination = null;
                int port = Gui.FreePort();
                // pyftpdlib serves ftpFolder to the user uploader with the password ftp-password;
                // -w grants the write access that uploads need.
                using (Process ftp = Gui.StartServer("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -u uploader -P ftp-password -d " + ftpFolder, port))
                {
                    try
                    {
                        gui.Configure(s =>
                        {
                            FolderSetup(gui, s, out source, out destination);
                            s.UploadToFtp = true;
                            // The port travels inside the server string as host:port.
                            s.FtpServer = "127.0.0.1:" + port;
                            s.FtpUsername = "uploader";
                            s.FtpPassword = "ftp-password";
                            s.FtpUsePassiveMode = true;
                        });
                        TestEnv.MakePdf(Path.Combine(source, "a.pdf"), 1);
                        TestEnv.MakePdf(Path.Combine(source, "b.pdf"), 2);

                        Gui.Click(gui.ShowMain(), "buttonApplyDigitalSignature_Click");

                        Assert.Equal("The files available on the source folder was digitally signed succesfully.", Assert.Single(gui.Messages));
                        // The uploaded copies must themselves be signed PDFs, not just files with
                        // those names.
                        TestEnv.LastSignature(Path.Combine(ftpFolder, "a.pdf"));
                        TestEnv.LastSignature(Path.Combine(ftpFolder, "b.pdf"));
                    }
                    finally
                    {
                        ftp.Kill();
                    }
                }
            }
        }

        [Fact]
        public void FolderRunBacksUpDeletesAndSetsAsideTheFilesThatFail()
        {
            using (Gui gui = new Gui())
            {
                string backup = Directory.CreateDirectory(Path.Combine(gui.Folder, "backup")).FullName;
                string errors = Directory.CreateDirectory(Path.Combine(gui.Folder, "errors")).FullName;
                string source = null, destination = null;
                gui.Configure(s =>
                {
                    FolderSetup(gui, s, out source, out destination);
                    s.PerformAdditionalOperation = true;
                    s.BackupFolder = backup;
                    s.ErrorFolder = errors;
                    s.DeleteFileAfterSignature = true;
                });
                TestEnv.MakePdf(Path.Combine(source, "a.pdf"), 1);
                // This is not a PDF, so signing it fails while a.pdf still goes through.
                File.WriteAllText(Path.Combine(source, "broken.pdf"), "not a pdf");

                Gui.Click(gui.ShowMain(), "buttonApplyDigitalSignature_Click");

                // A failure during a button run asks whether to continue with the next file, and
                // the run's last message is the error summary.
                Assert.Contains(gui.Messages, m => m.Contains("on file: broken.pdf") && m.Contains("continue with next file?"));
                Assert.Equal("Operation finished with errors.", gui.Messages.Last());
                TestEnv.LastSignature(Path.Combine(destination, "a.pdf"));
                Assert.True(File.Exists(Path.Combine(backup, "a.pdf")));
                Assert.True(File.Exists(Path.Combine(errors, "broken.pdf")));
                // Nothing stays in the source: a.pdf is deleted after its backup, and broken.pdf
                // is moved to the error folder.
                Assert.Empty(Directory.GetFiles(source));
            }
        }
    }
}
