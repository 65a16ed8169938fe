// Stand-in for the commercial SignLib PDF signing library (not served by any registry):
// only the members PdfSigner calls, doing the work through iTextSharp.LGPLv2.Core.
namespace SignLib
{
    /// <summary>Hash algorithm of a signature or of a timestamp request.</summary>
    public enum HashAlgorithm
    {
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }
}
