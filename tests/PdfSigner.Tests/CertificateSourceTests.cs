/*
 * Signs PDFs two ways: with a private key held on a SoftHSM token, and with a certificate imported
 * into Mono's current-user store. It also checks that the PKCS#11 connection test reports a wrong
 * pin, slot or key. MakeToken builds a token inside the test's own folder and points SOFTHSM2_CONF
 * at it, both for the softhsm2-util runs and for this process, where Helper is given the SoftHSM
 * library path. Each test writes its settings through TestEnv.WriteConfiguration, signs, and reads
 * the result back with TestEnv.LastSignature.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Xunit;

namespace PdfSigner.Tests
{
    /// <summary>Signing with a key on a SoftHSM token and with a certificate from Mono's certificate store.</summary>
    public class CertificateSourceTests
    {
        /// <summary>
        /// Path of the SoftHSM PKCS#11 module that the configurations and the connection test hand
        /// to the program as its driver, so SoftHSM must be installed there.
        /// </summary>
        private const string SoftHsm = "/usr/lib/softhsm/libsofthsm2.so";

        /// <summary>
        /// Runs a tool with one extra environment variable. If the tool exits with anything but 0,
        /// the test fails, and the message holds the tool's standard output followed by its
        /// standard error.
        /// </summary>
        private static string Run(string file, string arguments, string variable, string value)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.EnvironmentVariables[variable] = value;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }


        /// <summary>A token in its own folder holding the key of the certificate written to signer.cer.</summary>
        private static string MakeToken(string folder, TestEnv.Certificate certificate)
        {
            string configuration = Path.Combine(folder, "softhsm2.conf");
            Directory.CreateDirectory(Path.Combine(folder, "tokens"));
            // The file backend keeps token objects as files under the tokens folder, so each
            // test's token lives in that test's own folder and no other test sees it.
            File.WriteAllText(configuration, "directories.tokendir = " + Path.Combine(folder, "tokens") + "\nobjectstore.backend = file\n");
            // Set in this process as well as passed to softhsm2-util, because the SoftHSM library
            // that the program loads in-process reads the same variable to find the token.
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", configuration);
            // softhsm2-util --import takes the key as an unencrypted PKCS#8 PEM file, which is
            // what the PRIVATE KEY block written here holds.
            string key = Path.Combine(folder, "key.p8");
            using (StreamWriter writer = new StreamWriter(key))
                new PemWriter(writer).WriteObject(new Org.BouncyCastle.Utilities.IO.Pem.PemObject("PRIVATE KEY", PrivateKeyInfoFactory.CreatePrivateKeyInfo(certificate.Keys.Private).GetEncoded()));
            // --free puts the new token in a free slot, and the tests below address it as slot 0
            // with user pin 1234.
            Run("softhsm2-util", "--init-token --free --label signer --pin 1234 --so-pin 5678", "SOFTHSM2_CONF", configuration);
            Run("softhsm2-util", "--import " + key + " --token signer --label key --id 01 --pin 1234", "SOFTHSM2_CONF", configuration);
            string certificateFile = Path.Combine(folder, "signer.cer");
            // Only the DER certificate goes to disk; PKCS11CertificateFile points to it, and it is
            // how the program is told which key on the token to use.
            File.WriteAllBytes(certificateFile, certificate.Cert.GetEncoded());
            return certificateFile;
        }

        [Fact]
        public void SignsOnThePkcs11TokenWithEveryHashAlgorithm()
        {
            string folder = TestEnv.NewFolder();
            string certificateFile = MakeToken(folder, TestEnv.MakeCertificate("Token Signer"));

            // Each name must come back unchanged from GetHashAlgorithm, so the test fails if the
            // token signature uses any digest other than the one configured.
            foreach (string hash in new[] { "SHA1", "SHA256", "SHA384", "SHA512" })
            {
                string configuration = TestEnv.WriteConfiguration(folder, s =>
                {
                    s.CertificateLocation = Txt.DigitalCertificateLocation.pkcs11;
                    s.PKCS11DriverPath = SoftHsm;
                    s.PKCS11SlotNumber = 0;
                    s.PKCS11Pin = "1234";
                    s.PKCS11CertificateFile = certificateFile;
                    s.DigitalSignatureHashAlgorithm = hash;
                });
                iTextSharp.text.pdf.PdfPkcs7 signature = TestEnv.LastSignature(TestEnv.Sign(folder, configuration));
                Assert.Contains("CN=Token Signer", signature.SigningCertificate.SubjectDN.ToString());
                Assert.Equal(hash, signature.GetHashAlgorithm());
            }
            // a PFX certificate after the token signs with its own key
            Assert.Contains("CN=Test Signer", TestEnv.LastSignature(TestEnv.Sign(folder, TestEnv.WriteConfiguration(folder))).SigningCertificate.SubjectDN.ToString());
        }

        [Fact]
        public void ConnectionTestPassesOnlyWithTheRightSlotPinAndKey()
        {
            string folder = TestEnv.NewFolder();
            string certificateFile = MakeToken(folder, TestEnv.MakeCertificate("Token Signer"));
            X509Certificate2 certificate = new X509Certificate2(File.ReadAllBytes(certificateFile));
            X509Certificate2 other = new X509Certificate2(TestEnv.MakeCertificate("Elsewhere").Cert.GetEncoded());

            // The right slot, pin and certificate must pass without throwing.
            Helper.TestPkcs11Connection(SoftHsm, 0, "1234", certificate);
            Assert.Contains("CKR_PIN_INCORRECT", Assert.ThrowsAny<Exception>(() => Helper.TestPkcs11Connection(SoftHsm, 0, "9999", certificate)).Message);
            // Slot 5 is past the slots the device reports, so the error names the device's slot
            // count.
            Assert.Contains("Total number of slots on the device are:", Assert.ThrowsAny<Exception>(() => Helper.TestPkcs11Connection(SoftHsm, 5, "1234", certificate)).Message);
            // A certificate whose key is not on the token fails even with the right slot and pin.
            Assert.Equal("Private key of the selected certificate was not found on the device.", Assert.ThrowsAny<Exception>(() => Helper.TestPkcs11Connection(SoftHsm, 0, "1234", other)).Message);
        }

        [Fact]
        public void SignsWithTheStoreCertificateFoundByThumbprint()
        {
            string folder = TestEnv.NewFolder();
            TestEnv.Certificate certificate = TestEnv.MakeCertificate("Store Signer");
            string pfx = TestEnv.WritePfx(Path.Combine(folder, "store.pfx"), "store-password", certificate);
            string cer = Path.Combine(folder, "store.cer");
            File.WriteAllBytes(cer, certificate.Cert.GetEncoded());
            // XDG_CONFIG_HOME points certmgr at a store inside the test folder. The key is
            // imported from the PFX first, and then the certificate is added.
            Run("certmgr", "-importKey -c -p store-password My " + pfx, "XDG_CONFIG_HOME", Path.Combine(folder, ".config"));
            Run("certmgr", "-add -c My " + cer, "XDG_CONFIG_HOME", Path.Combine(folder, ".config"));
            string thumbprint = new X509Certificate2(certificate.Cert.GetEncoded()).Thumbprint;

            string configuration = TestEnv.WriteConfiguration(folder, s =>
            {
                s.CertificateLocation = Txt.DigitalCertificateLocation.microsoftStore;
                s.CertificateStore = Txt.DigitalCertificates.defaultCertificateStoreCurrentUser;
                // The thumbprint is lower-cased and a colon is inserted, to check that the program
                // normalises it before searching the store. ConfigurationTests shows such a value
                // read back upper-cased with its separators removed.
                s.MicrosoftStoreDigitalCertificateThumbprint = thumbprint.ToLowerInvariant().Insert(2, ":");
            });
            string source = TestEnv.MakePdf(Path.Combine(folder, "in.pdf"), 1), destination = Path.Combine(folder, "out.pdf");
            Assert.Contains("signed succesfully", TestEnv.RunProgram(folder, source, destination, configuration));
            Assert.Contains("CN=Store Signer", TestEnv.LastSignature(destination).SigningCertificate.SubjectDN.ToString());

            string unknown = TestEnv.WriteConfiguration(folder, s =>
            {
                s.CertificateLocation = Txt.DigitalCertificateLocation.microsoftStore;
                // Forty A's form a well-formed thumbprint that matches no certificate in the
                // store.
                s.MicrosoftStoreDigitalCertificateThumbprint = new string('A', 40);
            });
            // The unmatched thumbprint surfaces as an exception when the signature object is
            // built, not as a failed signing run.
            Assert.Equal("Digital signature certificate is not set.", Assert.ThrowsAny<Exception>(() => Helper.BuildPDFSignatureObject(unknown)).Message);
        }
    }
}
