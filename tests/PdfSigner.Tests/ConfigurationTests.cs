/*
 * Checks the Settings XML file and the CSV recipient list. Saving and reading back keeps every
 * value, and the passwords never appear in plain text. Missing or unreadable values fall back to
 * their defaults, while malformed XML throws. CSV rows map file-name prefixes to addresses.
 */
using System.IO;
using Xunit;

namespace PdfSigner.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SettingsRoundTripThroughTheXmlFileWithPasswordsEncrypted()
        {
            string path = Path.Combine(TestEnv.NewFolder(), "configuration.xml");
            Settings settings = new Settings(path);
            settings.PFXDigitalCertificatePassword = "pfx-secret";
            settings.EmailPassword = "mail-secret";
            settings.SendByEmail = true;
            settings.EmailCSVFile = "/tmp/emails.csv";
            settings.CheckingTime = 15;
            // On the way through, the colon and the space are dropped and the letters upper-cased,
            // so this value reads back as ABCDEF.
            settings.MicrosoftStoreDigitalCertificateThumbprint = "ab:cd ef";
            settings.SaveConfiguration();

            string text = File.ReadAllText(path);
            // Both passwords are stored in a form that does not contain their plain text, yet they
            // read back unchanged.
            Assert.DoesNotContain("pfx-secret", text);
            Assert.DoesNotContain("mail-secret", text);

            Settings read = new Settings(path);
            read.ReadConfiguration();
            Assert.Equal("pfx-secret", read.PFXDigitalCertificatePassword);
            Assert.Equal("mail-secret", read.EmailPassword);
            Assert.True(read.SendByEmail);
            Assert.Equal("/tmp/emails.csv", read.EmailCSVFile);
            Assert.Equal(15, read.CheckingTime);
            Assert.Equal("ABCDEF", read.MicrosoftStoreDigitalCertificateThumbprint);
        }

        [Fact]
        public void MissingKeysKeepTheirDefaultsAndAnUnreadableFileThrows()
        {
            string folder = TestEnv.NewFolder();
            string path = Path.Combine(folder, "partial.xml");
            // CheckingTime x is not a number, so it keeps its default of 60 instead of failing the
            // read.
            File.WriteAllText(path, "<configuration><add key=\"SigningReason\" value=\"Checked\" /><add key=\"CheckingTime\" value=\"x\" /></configuration>");

            Settings settings = new Settings(path);
            settings.ReadConfiguration();
            Assert.Equal("Checked", settings.SigningReason);
            Assert.Equal(60, settings.CheckingTime);
            Assert.True(settings.VisibleSignatureBox);
            Assert.Equal(Txt.DigitalCertificateLocation.microsoftStore, settings.CertificateLocation);

            string broken = Path.Combine(folder, "broken.xml");
            // An unclosed root element is malformed XML, and ReadConfiguration throws on it
            // instead of falling back to defaults.
            File.WriteAllText(broken, "<configuration>");
            Assert.ThrowsAny<System.Exception>(() => new Settings(broken).ReadConfiguration());
        }

        [Fact]
        public void CsvEntriesMatchTheFileNamePrefixIgnoringCase()
        {
            string path = Path.Combine(TestEnv.NewFolder(), "emails.csv");
            File.WriteAllText(path,
                "FileNamePrefix,EmailAddress,Comments\n" +
                "\"testAA\",\"emailA@email.com\",\"All files, whatever their end, go to A\"\n" +
                "invoice,billing@email.com,plain fields\n");

            // The header line is not counted, and the comma inside the quoted comment stays within
            // its field, giving 2 entries.
            Assert.Equal(2, CsvHelper.ReadCsvFile(path));
            // TESTaa1.pdf begins with testAA in a different case and still matches, while
            // other.pdf matches no prefix and gives null.
            Assert.Equal("emailA@email.com", CsvHelper.GetEmailAddress("TESTaa1.pdf"));
            Assert.Equal("billing@email.com", CsvHelper.GetEmailAddress("invoice-2026.pdf"));
            Assert.Null(CsvHelper.GetEmailAddress("other.pdf"));
        }
    }
}
