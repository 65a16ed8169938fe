/*
 * Shared helpers for the tests: per-test folders under the system temp directory, PDFs generated
 * with iTextSharp, and RSA certificates and PFX files made with BouncyCastle. They also build
 * configuration files through the program's Settings class. The usual order is NewFolder, then
 * WriteConfiguration (which writes signer.pfx and configuration.xml there), then Sign (which
 * writes in.pdf and out.pdf to the same folder). Calling Sign or WriteConfiguration again with the
 * same folder overwrites those files. RunProgram instead starts the built executable under Mono.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;
using X509V3CertificateGenerator = Org.BouncyCastle.X509.X509V3CertificateGenerator;

namespace PdfSigner.Tests
{
    /// <summary>Temporary folders, PDFs, certificates and configurations for the tests.</summary>
    internal static class TestEnv
    {
        /// <summary>
        /// The test assembly's directory, where PdfSigner.exe and TsaServer.exe are looked up.
        /// </summary>
        public static readonly string OutputFolder = AppDomain.CurrentDomain.BaseDirectory;

        public static string NewFolder()
        {
            // The "N" format gives 32 hex digits without hyphens, so every call gets a distinct
            // folder. Nothing here deletes these folders.
            string folder = Path.Combine(Path.GetTempPath(), "pdfsigner-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string MakePdf(string path, int pages)
        {
            using (FileStream file = File.Create(path))
            {
                Document document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, file);
                document.Open();
                for (int i = 1; i <= pages; i++)
                {
                    // Open already starts page 1, so NewPage runs only from the second page on,
                    // keeping the page count equal to the argument.
                    if (i > 1)
                        document.NewPage();
                    document.Add(new Paragraph("Page " + i));
                }
                document.Close();
            }
            return path;
        }

        /// <summary>
        /// Keeps a certificate together with its key pair, so it can later issue other certificates
        /// or be written to a PFX.
        /// </summary>
        public class Certificate
        {
            public BcCertificate Cert;
            public AsymmetricCipherKeyPair Keys;
        }

        /// <summary>An RSA certificate signed by the issuer (self-signed without one), with an optional CRL distribution point.</summary>
        public static Certificate MakeCertificate(string commonName, Certificate issuer = null, string crlUrl = null, bool ca = false)
        {
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair keys = keyGenerator.GenerateKeyPair();
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            // A 64-bit probable prime as serial is positive and unlikely to repeat across
            // certificates.
            generator.SetSerialNumber(BigInteger.ProbablePrime(64, random));
            generator.SetSubjectDN(new X509Name("CN=" + commonName));
            // Without an issuer, the issuer name equals the subject, making the certificate
            // self-signed.
            generator.SetIssuerDN(issuer == null ? new X509Name("CN=" + commonName) : issuer.Cert.SubjectDN);
            // Validity starts a day in the past, so the certificate is already valid at signing
            // time.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(keys.Public);
            // Critical basic constraints marking a CA, needed when this certificate issues others,
            // as in the revocation test.
            if (ca)
                generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            // A non-critical distribution point with one URI name, which the revocation test
            // points at its local listener.
            if (crlUrl != null)
                generator.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] {
                    new DistributionPoint(new DistributionPointName(new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, crlUrl))), null, null) }));
            // The certificate is signed with its own private key when self-signed, otherwise with
            // the issuer's.
            AsymmetricKeyParameter signingKey = issuer == null ? keys.Private : issuer.Keys.Private;
            return new Certificate { Cert = generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", signingKey, random)), Keys = keys };
        }

        /// <summary>Writes the certificate and its key with BouncyCastle's PKCS#12 defaults, which Mono loads.</summary>
        public static string WritePfx(string path, string password, Certificate certificate)
        {
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            // One key entry under the alias "key", whose chain holds only this certificate and not
            // its issuer.
            store.SetKeyEntry("key", new AsymmetricKeyEntry(certificate.Keys.Private), new[] { new X509CertificateEntry(certificate.Cert) });
            MemoryStream pfx = new MemoryStream();
            store.Save(pfx, password.ToCharArray(), new SecureRandom());
            // definite lengths, which Mono's certmgr also reads
            File.WriteAllBytes(path, Pkcs12Utilities.ConvertToDefiniteLength(pfx.ToArray(), password.ToCharArray()));
            return path;
        }

        /// <summary>A configuration that signs with a new PFX certificate, changed further by the caller.</summary>
        public static string WriteConfiguration(string folder, Action<Settings> change = null, string signerName = "Test Signer")
        {
            string path = Path.Combine(folder, "configuration.xml");
            Settings settings = new Settings(path);
            // Settings are read before the overrides below, so every setting not set here keeps
            // the value ReadConfiguration gives it.
            settings.ReadConfiguration();
            settings.CertificateLocation = Txt.DigitalCertificateLocation.pfxFile;
            settings.PFXFileDigitalCertificatePath = WritePfx(Path.Combine(folder, "signer.pfx"), "pfx-password", MakeCertificate(signerName));
            settings.PFXDigitalCertificatePassword = "pfx-password";
            settings.SigningReason = "Approved";
            // The caller's changes run after the defaults above, so a test can replace even the
            // certificate path, as the revocation test does.
            change?.Invoke(settings);
            settings.SaveConfiguration();
            return path;
        }

        /// <summary>Signs a new PDF of the given pages in-process through Helper.BuildPDFSignatureObject, as the program does.</summary>
        public static string Sign(string folder, string configuration, int pages = 1)
        {
            string source = MakePdf(Path.Combine(folder, "in.pdf"), pages);
            // The signature object is built from the saved file path, so settings reach it only
            // through the XML written above.
            SignLib.Pdf.PdfSignature signature = Helper.BuildPDFSignatureObject(configuration);
            signature.LoadPdfDocument(source);
            string destination = Path.Combine(folder, "out.pdf");
            File.WriteAllBytes(destination, signature.ApplyDigitalSignature());
            return destination;
        }

        /// <summary>Runs PdfSigner.exe under Mono as a user does, with HOME in the given folder.</summary>
        public static string RunProgram(string home, params string[] args)
        {
            // The executable path and each argument are wrapped in double quotes before being
            // passed to mono.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(OutputFolder, "PdfSigner.exe") + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            // HOME points at the given folder so the program's per-user files land there.
            // XDG_CONFIG_HOME is removed so it cannot take precedence, and DISPLAY is removed so
            // no graphical display is available. MONO_IOMAP=all makes Mono path lookups
            // case-insensitive and accept backslashes.
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            start.EnvironmentVariables.Remove("DISPLAY");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Standard output is read to its end first, then standard error, and the two are
                // returned as one string.
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>The last signature of the document, verified.</summary>
        public static PdfPkcs7 LastSignature(string path, string password = null, PdfReader reader = null)
        {
            // The reader is reused when one is given, in which case the path only appears in the
            // error message and may be null.
            reader = reader ?? OpenPdf(path, password);
            IList<string> names = reader.AcroFields.GetSignatureNames();
            // The last name returned is taken as the latest signature. Verify then checks the
            // signed digest against the document bytes and the signature value.
            PdfPkcs7 pkcs7 = reader.AcroFields.VerifySignature(names[names.Count - 1]);
            if (!pkcs7.Verify())
                throw new Exception("The signature of " + path + " does not verify.");
            return pkcs7;
        }

        public static PdfReader OpenPdf(string path, string password = null)
        {
            return password == null ? new PdfReader(path) : new PdfReader(path, System.Text.Encoding.UTF8.GetBytes(password));
        }

        public static string PageText(PdfReader reader, int page)
        {
            // Raw page content bytes are decoded as Windows-1252, so text drawn with single-byte
            // encodings can be searched.
            return System.Text.Encoding.GetEncoding(1252).GetString(reader.GetPageContent(page));
        }
    }
}
