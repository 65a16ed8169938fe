// Stand-in for the commercial SignLib PDF signing library (not served by any registry):
// only the members PdfSigner calls, doing the work through iTextSharp.LGPLv2.Core.
namespace SignLib.Certificates
{
    /// <summary>
    /// A signer outside this library (a PKCS#11 token, for example) that makes the raw
    /// PKCS#1 v1.5 RSA signature of the data with the given hash algorithm.
    /// </summary>
    public interface IExternalSignature
    {
        byte[] SignData(byte[] data, HashAlgorithm hashAlgorithm);
    }

    /// <summary>Settings that apply to every signature this library makes.</summary>
    public static class DigitalCertificate
    {
        /// <summary>PIN handed to the CSP of a store certificate's hardware key.</summary>
        public static string SmartCardPin { get; set; }

        /// <summary>When set, signatures are made through this provider, not with the certificate's private key.</summary>
        public static IExternalSignature UseExternalSignatureProvider { get; set; }
    }
}
