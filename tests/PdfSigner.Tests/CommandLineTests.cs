/*
 * Runs the program from its command line through TestEnv.RunProgram and checks both its console
 * output and the signed files. The cases cover one file with the default configuration, a whole
 * folder with the backup, error and delete actions, an encrypted source, and the usage and
 * missing-path messages. Every case builds its PDFs and its configuration in a new folder, so runs
 * do not see each other's files.
 */
using System.IO;
using Xunit;

namespace PdfSigner.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void SignsOneFileWithTheTrialDemoLine()
        {
            string folder = TestEnv.NewFolder();
            string configuration = TestEnv.WriteConfiguration(folder);
            string source = TestEnv.MakePdf(Path.Combine(folder, "in.pdf"), 2);
            string destination = Path.Combine(folder, "out.pdf");

            string output = TestEnv.RunProgram(folder, source, destination, configuration);

            Assert.Contains("The file was digitally signed succesfully.", output);
            iTextSharp.text.pdf.PdfReader reader = TestEnv.OpenPdf(destination);
            iTextSharp.text.pdf.PdfPkcs7 signature = TestEnv.LastSignature(destination, null, reader);
            // WriteConfiguration was given no changes, so the reason comes from the defaults,
            // which give Approved.
            Assert.Equal("Approved", signature.Reason);
            Assert.Contains("CN=Test Signer", signature.SigningCertificate.SubjectDN.ToString());
            // The demo line must appear on page 1 of the signed file, even though this source has
            // two pages.
            Assert.Contains("PDF SIGNER SERVER DEMO VERSION", TestEnv.PageText(reader, 1));
        }

        [Fact]
        public void SignsEveryTopLevelPdfOfAFolderAndRunsTheAdditionalActions()
        {
            string folder = TestEnv.NewFolder();
            string source = Directory.CreateDirectory(Path.Combine(folder, "source")).FullName;
            string destination = Directory.CreateDirectory(Path.Combine(folder, "signed")).FullName;
            string backup = Directory.CreateDirectory(Path.Combine(folder, "backup")).FullName;
            string errors = Directory.CreateDirectory(Path.Combine(folder, "errors")).FullName;
            TestEnv.MakePdf(Path.Combine(source, "a.pdf"), 1);
            TestEnv.MakePdf(Path.Combine(source, "b.pdf"), 3);
            // A file ending in .pdf that is not a PDF makes signing fail for that file alone,
            // which drives both the error folder and the errors summary.
            File.WriteAllText(Path.Combine(source, "broken.pdf"), "not a pdf");
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            // Only top-level files are signed, so the nested file must not show up in the
            // destination.
            TestEnv.MakePdf(Path.Combine(source, "sub", "nested.pdf"), 1);
            string configuration = TestEnv.WriteConfiguration(folder, s =>
            {
                s.PerformAdditionalOperation = true;
                s.BackupFolder = backup;
                s.ErrorFolder = errors;
                s.DeleteFileAfterSignature = true;
                // Last Page puts the signature on the final page, which is page 1 of a.pdf and
                // page 3 of b.pdf; the asserts only check that both files still get signed.
                s.SignaturePage = "Last Page";
            });

            string output = TestEnv.RunProgram(folder, source, destination, configuration);

            Assert.Contains("Operation finished with errors.", output);
            Assert.Contains("File name: broken.pdf", output);
            TestEnv.LastSignature(Path.Combine(destination, "a.pdf"));
            TestEnv.LastSignature(Path.Combine(destination, "b.pdf"));
            Assert.False(File.Exists(Path.Combine(destination, "nested.pdf")));
            Assert.True(File.Exists(Path.Combine(backup, "a.pdf")));
            // With DeleteFileAfterSignature, the source copy is gone once its backup exists, and
            // the failed file is moved to the error folder rather than copied.
            Assert.False(File.Exists(Path.Combine(source, "a.pdf")));
            Assert.True(File.Exists(Path.Combine(errors, "broken.pdf")));
            Assert.False(File.Exists(Path.Combine(source, "broken.pdf")));

            // After the first run the source holds only the sub folder, since a.pdf and b.pdf were
            // deleted and broken.pdf was moved. Adding c.pdf therefore leaves exactly one file to
            // process.
            TestEnv.MakePdf(Path.Combine(source, "c.pdf"), 1);
            output = TestEnv.RunProgram(folder, source, destination, configuration);
            Assert.Contains("Number of files processed: 1", output);
        }

        [Fact]
        public void SignsAnEncryptedSourceOpenedWithItsPassword()
        {
            string folder = TestEnv.NewFolder();
            string plain = TestEnv.MakePdf(Path.Combine(folder, "plain.pdf"), 1), source = Path.Combine(folder, "locked.pdf");
            // The user password is empty, the owner password is owner-pw, true asks for 128-bit
            // strength, and only printing is allowed, so the program must open the file with
            // owner-pw set as PDFPassword.
            using (FileStream file = File.Create(source))
                iTextSharp.text.pdf.PdfEncryptor.Encrypt(new iTextSharp.text.pdf.PdfReader(plain), file, true, "", "owner-pw", iTextSharp.text.pdf.PdfWriter.AllowPrinting);
            string destination = Path.Combine(folder, "out.pdf");
            string configuration = TestEnv.WriteConfiguration(folder, s => { s.RequirePDFPassword = true; s.PDFPassword = "owner-pw"; });

            Assert.Contains("The file was digitally signed succesfully.", TestEnv.RunProgram(folder, source, destination, configuration));
            iTextSharp.text.pdf.PdfReader reader = TestEnv.OpenPdf(destination, "owner-pw");
            TestEnv.LastSignature(destination, null, reader);
            // The signed output keeps the source's encryption, so it has to be opened with the
            // same password.
            Assert.True(reader.IsEncrypted());
            Assert.Contains("PDF SIGNER SERVER DEMO VERSION", TestEnv.PageText(reader, 1));
        }

        [Fact]
        public void ReportsBadInput()
        {
            string folder = TestEnv.NewFolder();
            string source = TestEnv.MakePdf(Path.Combine(folder, "in.pdf"), 1);

            // A source given with no destination prints the usage text.
            Assert.Contains("Command line options:", TestEnv.RunProgram(folder, source));
            Assert.Contains("Input file or folder not exists.", TestEnv.RunProgram(folder, Path.Combine(folder, "missing.pdf"), Path.Combine(folder, "out.pdf")));
            // A folder source needs a destination folder that already exists.
            Assert.Contains("Output folder not exists.", TestEnv.RunProgram(folder, folder, Path.Combine(folder, "missing")));
            Assert.Contains("Specified configuration file not exists.", TestEnv.RunProgram(folder, source, Path.Combine(folder, "out.pdf"), Path.Combine(folder, "missing.xml")));
        }
    }
}
