// Stand-in for the commercial SignLib PDF signing library (not served by any registry):
// only the members PdfSigner calls, doing the work through iTextSharp.LGPLv2.Core.
using System;
using System.IO;
using System.Net;
using System.Text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using BcX509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace SignLib.Pdf
{
    /// <summary>Asks an RFC 3161 server for a token over the signature value, as TimeStamping sets the request.</summary>
    internal class TsaClient : ITsaClient
    {
        private readonly TimeStamping _settings;
        private readonly SignatureMaker _signer;

        public TsaClient(TimeStamping settings, SignatureMaker signer)
        {
            _settings = settings;
            _signer = signer;
        }

        internal static string DigestName(HashAlgorithm hashAlgorithm)
        {
            return hashAlgorithm.ToString().Replace("SHA", "SHA-");
        }

        public int GetTokenSizeEstimate()
        {
            return 8192;
        }

        public byte[] GetTimeStampToken(PdfPkcs7 caller, byte[] imprint)
        {
            string digest = DigestName(_settings.HashAlgorithm);
            TimeStampRequestGenerator generator = new TimeStampRequestGenerator();
            generator.SetCertReq(true);
            if (_settings.PolicyOid != null)
                generator.SetReqPolicy(_settings.PolicyOid.Value);
            BigInteger nonce = _settings.UseNonce ? BigInteger.ValueOf(DateTime.Now.Ticks) : null;
            TimeStampRequest request = generator.Generate(DigestUtilities.GetObjectIdentifier(digest).Id,
                DigestUtilities.CalculateDigest(digest, _signer.LastSignature), nonce);
            byte[] requestBytes = request.GetEncoded();

            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(_settings.ServerUrl);
            http.Method = "POST";
            http.ContentType = "application/timestamp-query";
            if (!string.IsNullOrEmpty(_settings.UserName))
                http.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_settings.UserName + ":" + _settings.Password));
            TimeStampResponse response;
            try
            {
                using (Stream body = http.GetRequestStream())
                    body.Write(requestBytes, 0, requestBytes.Length);
                using (WebResponse reply = http.GetResponse())
                using (MemoryStream content = new MemoryStream())
                {
                    reply.GetResponseStream().CopyTo(content);
                    response = new TimeStampResponse(content.ToArray());
                }
            }
            catch (WebException ex)
            {
                throw new InvalidOperationException("Time stamp server " + _settings.ServerUrl + " error: " + ex.Message, ex);
            }
            if (response.TimeStampToken == null)
                throw new InvalidOperationException("Time stamp server " + _settings.ServerUrl + " refused the request: " + response.GetStatusString());
            response.Validate(request);
            return response.TimeStampToken.GetEncoded();
        }
    }

    /// <summary>Fetches CRLs from the distribution points of certificates.</summary>
    internal static class CrlClient
    {
        /// <summary>The CRL of the certificate's distribution point; null when it names none.</summary>
        public static byte[] Download(BcX509Certificate certificate)
        {
            string url = CertificateUtil.GetCrlUrl(certificate);
            if (string.IsNullOrEmpty(url))
                return null;
            try
            {
                using (WebClient client = new WebClient())
                    return client.DownloadData(url);
            }
            catch (WebException ex)
            {
                throw new InvalidOperationException("The CRL " + url + " cannot be downloaded: " + ex.Message, ex);
            }
        }
    }
}
