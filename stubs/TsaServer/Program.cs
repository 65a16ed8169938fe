// Stand-in for a public RFC 3161 timestamp authority, which no machine here reaches.
// Start: mono TsaServer.exe http://127.0.0.1:PORT/ [user password]
// It answers application/timestamp-query with application/timestamp-reply, signed by a TSA
// certificate (extended key usage timeStamping) that it makes at start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace TsaServer
{
    internal static class Program
    {
        /// <summary>Policy of the tokens whose request names none.</summary>
        private const string DefaultPolicy = "1.3.6.1.4.1.55555.1.1";

        private static void Main(string[] args)
        {
            if (args.Length != 1 && args.Length != 3)
            {
                Console.WriteLine("Usage: TsaServer.exe http://127.0.0.1:PORT/ [user password]");
                return;
            }
            // Clients must send exactly this header value, which is Basic followed by the UTF-8
            // user:password pair in Base64; any other scheme, casing or encoding of the same
            // credentials gets a 401.
            string expectedAuthorization = args.Length == 3 ? "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(args[1] + ":" + args[2])) : null;

            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair keyPair = keyGenerator.GenerateKeyPair();
            X509Name name = new X509Name("CN=Local Time Stamping Authority");
            X509V3CertificateGenerator certificateGenerator = new X509V3CertificateGenerator();
            certificateGenerator.SetSerialNumber(BigInteger.ProbablePrime(120, random));
            certificateGenerator.SetIssuerDN(name);
            certificateGenerator.SetSubjectDN(name);
            certificateGenerator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certificateGenerator.SetNotAfter(DateTime.UtcNow.AddYears(5));
            certificateGenerator.SetPublicKey(keyPair.Public);
            certificateGenerator.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.id_kp_timeStamping));
            // Unlike a public authority, whose certificate chains to a known root, this one is
            // self-signed and made anew at each start, so tokens from one run do not verify
            // against another run's certificate.
            X509Certificate certificate = certificateGenerator.Generate(new Asn1SignatureFactory("SHA256WithRSA", keyPair.Private, random));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Time stamp server listening on " + args[0]);
            long serial = 1;
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    if (expectedAuthorization != null && context.Request.Headers["Authorization"] != expectedAuthorization)
                    {
                        context.Response.StatusCode = 401;
                        context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"TSA\"");
                        continue;
                    }
                    MemoryStream body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    TimeStampRequest request = new TimeStampRequest(body.ToArray());

                    TimeStampTokenGenerator tokenGenerator = new TimeStampTokenGenerator(keyPair.Private, certificate, NistObjectIdentifiers.IdSha256.Id, DefaultPolicy);
                    tokenGenerator.SetCertificates(CollectionUtilities.CreateStore(new List<X509Certificate> { certificate }));
                    TimeStampResponseGenerator responseGenerator = new TimeStampResponseGenerator(tokenGenerator, TspAlgorithms.Allowed);
                    byte[] reply = responseGenerator.Generate(request, BigInteger.ValueOf(serial++), DateTime.UtcNow).GetEncoded();

                    context.Response.ContentType = "application/timestamp-reply";
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Request failed: " + ex.Message);
                    context.Response.StatusCode = 400;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }
    }
}
