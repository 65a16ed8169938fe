// Stand-in for the commercial SignLib PDF signing library (not served by any registry):
// only the members PdfSigner calls, doing the work through iTextSharp.LGPLv2.Core.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using iTextSharp.text.pdf;

namespace SignLib.Pdf
{
    /// <summary>PKCS7 gives adbe.pkcs7.detached, PAdES gives ETSI.CAdES.detached.</summary>
    public enum PdfSignatureStandard { PKCS7, PAdES }

    /// <summary>pades_lt1 puts the CRLs of the signer's chain into the signature.</summary>
    public enum PadesLtvLevel { none, pades_lt1 }

    public enum CertifyMethod
    {
        NonCertify,
        PDFDocumentCertifiedNoChangesAllowed,
        PDFDocumentCertifiedFormFillingPermitAnnotationFilling,
        PDFDocumentCertifiedFormFillingPermitted
    }

    public enum SignaturePosition { TopRight, TopCentre, TopLeft, BottomRight, BottomCentre, BottomLeft }

    public enum SignatureImageType { ImageBackground, ImageTop, ImageLeft }

    public enum TextDirection { LeftToRight, RightToLeft }

    public enum TextAlign { left, center, right }

    public enum PdfEncryptionMethod { None, ContentEncryption }

    /// <summary>The values are those of the program's EncryptionLevel setting and of iTextSharp's encryption types.</summary>
    public enum PdfEncryptionAlgorithm
    {
        RC4_40bit = PdfWriter.STANDARD_ENCRYPTION_40,
        RC4_128bit = PdfWriter.STANDARD_ENCRYPTION_128,
        AES_128bit = PdfWriter.ENCRYPTION_AES_128
    }

    /// <summary>What the reader of an encrypted document is allowed to do.</summary>
    [Flags]
    public enum PdfDocumentRestrictions
    {
        None = 0,
        AllowPrinting = PdfWriter.AllowPrinting,
        AllowContentCopying = PdfWriter.AllowCopy,
        AllowContentCopyingForAccessibility = PdfWriter.AllowScreenReaders,
        AllowDocumentAssembly = PdfWriter.AllowAssembly,
        AllowFillingOfExistingFormFieldsAndSignating = PdfWriter.AllowFillIn
    }

    /// <summary>A signature already present in the loaded document.</summary>
    public class DigitalSignature
    {
        public string Name { get; internal set; }
        public string SignedBy { get; internal set; }
        public DateTime SigningTime { get; internal set; }
    }

    public class DocumentProperties
    {
        /// <summary>Password that opens an encrypted document.</summary>
        public string Password { get; set; }
        public int NumberOfPages { get; internal set; }
        public List<DigitalSignature> DigitalSignatures { get; } = new List<DigitalSignature>();

        /// <summary>Opens the document with the password.</summary>
        internal PdfReader Open(byte[] pdf)
        {
            return string.IsNullOrEmpty(Password) ? new PdfReader(pdf) : new PdfReader(pdf, Encoding.UTF8.GetBytes(Password));
        }

        /// <summary>Reads the page count and the signatures of the document.</summary>
        internal void Read(byte[] pdf)
        {
            PdfReader reader = Open(pdf);
            NumberOfPages = reader.NumberOfPages;
            DigitalSignatures.Clear();
            foreach (string name in reader.AcroFields.GetSignatureNames())
            {
                DigitalSignature signature = new DigitalSignature { Name = name };
                try
                {
                    PdfPkcs7 pkcs7 = reader.AcroFields.VerifySignature(name);
                    signature.SignedBy = pkcs7.SigningCertificate.SubjectDN.ToString();
                    signature.SigningTime = pkcs7.SignDate;
                }
                catch
                {
                }
                DigitalSignatures.Add(signature);
            }
            reader.Close();
        }
    }

    public class TimeStamping
    {
        /// <summary>No timestamp is requested while this is null.</summary>
        public Uri ServerUrl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public Oid PolicyOid { get; set; }
        public bool UseNonce { get; set; }
        public HashAlgorithm HashAlgorithm { get; set; } = HashAlgorithm.SHA256;
    }

    public class Encryption
    {
        public PdfEncryptionMethod EncryptionMethod { get; set; }
        public PdfDocumentRestrictions DocumentRestrictions { get; set; }
        public string OwnerPassword { get; set; }
        public string UserPassword { get; set; }
        public PdfEncryptionAlgorithm EncryptionAlgorithm { get; set; }
    }

    public class CustomText
    {
        public string Text { get; set; }
        public float FontSize { get; set; } = 12;
        /// <summary>Draws with the standard Helvetica font.</summary>
        public bool UseBaseFont { get; set; }
        public TextAlign Align { get; set; }
        public int PageNumber { get; set; } = 1;
        /// <summary>Start of the text, measured from the top left corner of the page.</summary>
        public Point StartingPointPosition { get; set; }
    }
}
