/*
 * Tests for timestamping and CRL embedding, each run against a local HTTP endpoint on a free port.
 * The timestamp test starts TsaServer.exe under Mono with credentials and signs with a policy, a
 * nonce and SHA-512. It then checks the token inside the CMS signature, and expects a second
 * signing with a wrong password to fail with 401. The revocation test creates a CA and a signer
 * whose distribution point names an HttpListener serving a CA-signed CRL, then looks for that CRL
 * in the CMS. Each server is stopped in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace PdfSigner.Tests
{
    public class TimestampAndRevocationTests
    {


        /// <summary>
        /// Parses the first signature's /Contents bytes as CMS SignedData and returns its first
        /// signer info. The parsed data comes back through cms so callers can inspect its CRLs.
        /// </summary>
        private static SignerInformation Signer(PdfReader reader, out CmsSignedData cms)
        {
            string name = reader.AcroFields.GetSignatureNames()[0];
            cms = new CmsSignedData(reader.AcroFields.GetSignatureDictionary(name).GetAsString(PdfName.Contents).GetOriginalBytes());
            return cms.GetSignerInfos().GetSigners().Cast<SignerInformation>().First();
        }

        [Fact]
        public void TimestampTokenFromTheLocalServerCoversTheSignatureAsAsked()
        {
            string folder = TestEnv.NewFolder();
            int port = Gui.FreePort();
            string url = "http://127.0.0.1:" + port + "/";
            // The server receives its URL and the expected user name and password as arguments,
            // and is killed in the finally block below.
            using (Process server = Gui.StartServer("mono", "\"" + Path.Combine(TestEnv.OutputFolder, "TsaServer.exe") + "\" " + url + " tsa-user tsa-password", port))
            {
                try
                {
                    // One lambda serves both configurations, so the second differs only in the
                    // password set after it.
                    Action<Settings> timestamp = s =>
                    {
                        s.TimestampDocument = true;
                        s.TimeStampServerURL = url;
                        s.TimeStampRequiresAuthentication = true;
                        s.TimeStampUserName = "tsa-user";
                        s.TimeStampServerPassword = "tsa-password";
                        s.TimeStampRequiresPolicy = true;
                        s.TimeStampPolicy = "1.2.3.4.5";
                        s.TimeStampUseNonce = true;
                        s.TimeStampHashAlgorithm = "SHA512";
                    };

                    PdfReader reader = TestEnv.OpenPdf(TestEnv.Sign(folder, TestEnv.WriteConfiguration(folder, timestamp)));

                    CmsSignedData cms;
                    SignerInformation signer = Signer(reader, out cms);
                    // Passes a null path because the reader is given, and the signature is
                    // verified before its token is taken.
                    Org.BouncyCastle.Tsp.TimeStampToken token = TestEnv.LastSignature(null, null, reader).TimeStampToken;
                    Assert.Equal("1.2.3.4.5", token.TimeStampInfo.Policy);
                    Assert.NotNull(token.TimeStampInfo.Nonce);
                    // The token's message imprint must equal SHA-512 of the signer's signature
                    // value, proving it timestamps the signature and used the requested hash.
                    Assert.Equal(DigestUtilities.CalculateDigest("SHA-512", signer.GetSignature()), token.TimeStampInfo.GetMessageImprintDigest());

                    // A new folder keeps the first configuration intact, while Sign reuses the
                    // first folder and overwrites its in.pdf and out.pdf.
                    string wrongPassword = TestEnv.WriteConfiguration(TestEnv.NewFolder(), s => { timestamp(s); s.TimeStampServerPassword = "wrong"; });
                    Exception refused = Assert.ThrowsAny<Exception>(() => TestEnv.Sign(folder, wrongPassword));
                    // The TSA's HTTP 401 status is expected to surface in the exception message.
                    Assert.Contains("401", refused.Message);
                }
                finally
                {
                    server.Kill();
                }
            }
        }

        [Fact]
        public void RevocationInfoHoldsTheCrlOfTheSignersDistributionPoint()
        {
            string folder = TestEnv.NewFolder();
            string prefix = "http://127.0.0.1:" + Gui.FreePort() + "/";
            TestEnv.Certificate ca = TestEnv.MakeCertificate("Test CA", ca: true);
            TestEnv.Certificate signerCertificate = TestEnv.MakeCertificate("CRL Signer", ca, prefix + "ca.crl");
            X509V2CrlGenerator crlGenerator = new X509V2CrlGenerator();
            crlGenerator.SetIssuerDN(ca.Cert.SubjectDN);
            crlGenerator.SetThisUpdate(DateTime.UtcNow);
            crlGenerator.SetNextUpdate(DateTime.UtcNow.AddDays(7));
            // Serial 99 is only a marker for recognising this CRL later. A
            // BigInteger.ProbablePrime(64, …) serial has a bit length of 64, so the signer can
            // never be serial 99 and is not on the list.
            crlGenerator.AddCrlEntry(BigInteger.ValueOf(99), DateTime.UtcNow, CrlReason.KeyCompromise);
            byte[] crl = crlGenerator.Generate(new Asn1SignatureFactory("SHA256WithRSA", ca.Keys.Private)).GetEncoded();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // Answers every request with the same CRL bytes, whatever the path. GetContext throws
            // once the listener is stopped, and the empty catch ends the loop.
            Thread serve = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        context.Response.OutputStream.Write(crl, 0, crl.Length);
                        context.Response.Close();
                    }
                }
                catch
                {
                }
            });
            // A background thread does not keep the test process alive.
            serve.IsBackground = true;
            serve.Start();
            try
            {
                string configuration = TestEnv.WriteConfiguration(folder, s =>
                {
                    s.IncludeCRLRevocationInfo = true;
                    // Replaces the self-signed PFX with one for the CA-issued signer, reusing the
                    // password WriteConfiguration already set.
                    s.PFXFileDigitalCertificatePath = TestEnv.WritePfx(Path.Combine(folder, "crl-signer.pfx"), "pfx-password", signerCertificate);
                });

                PdfReader reader = TestEnv.OpenPdf(TestEnv.Sign(folder, configuration));

                PdfPkcs7 pkcs7 = TestEnv.LastSignature(null, null, reader);
                Assert.Contains("CN=CRL Signer", pkcs7.SigningCertificate.SubjectDN.ToString());
                CmsSignedData cms;
                Signer(reader, out cms);
                // EnumerateMatches(null) yields all embedded CRLs. Matching both the CA issuer
                // name and the revoked serial 99 shows it is the CRL served above.
                Assert.Contains(cms.GetCrls().EnumerateMatches(null), c => c.IssuerDN.Equivalent(ca.Cert.SubjectDN) && c.GetRevokedCertificate(BigInteger.ValueOf(99)) != null);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
