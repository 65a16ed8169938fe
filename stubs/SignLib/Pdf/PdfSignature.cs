// Stand-in for the commercial SignLib PDF signing library (not served by any registry):
// only the members PdfSigner calls, doing the work through iTextSharp.LGPLv2.Core.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;
using SignLib.Certificates;
using BcX509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace SignLib.Pdf
{
    /// <summary>Signs a PDF document.</summary>
    public class PdfSignature
    {
        private byte[] _document;

        /// <summary>The serial number is the one the program was given for the library; it is not checked here.</summary>
        public PdfSignature(string serialNumber)
        {
        }

        public DocumentProperties DocumentProperties { get; } = new DocumentProperties();
        public X509Certificate2 DigitalSignatureCertificate { get; set; }
        public PdfSignatureStandard SignatureStandard { get; set; } = PdfSignatureStandard.PAdES;
        public HashAlgorithm HashAlgorithm { get; set; } = HashAlgorithm.SHA256;
        public string SigningReason { get; set; }
        public string SigningLocation { get; set; }
        public CertifyMethod CertifySignature { get; set; }
        public PadesLtvLevel PadesLtvLevel { get; set; }
        public TimeStamping TimeStamping { get; } = new TimeStamping();
        public Encryption Encryption { get; } = new Encryption();

        public bool VisibleSignature { get; set; } = true;
        /// <summary>1-based; a page past the last one means the last page.</summary>
        public int SignaturePage { get; set; } = 1;
        public bool SignatureAppearsOnAllPages { get; set; }
        public SignaturePosition SignaturePosition { get; set; }
        public bool LargeSignatureRectangle { get; set; }
        /// <summary>X, Y from the lower left corner of the page, Width and Height; used when not empty.</summary>
        public System.Drawing.Rectangle SignatureAdvancedPosition { get; set; }
        public bool OldStyleAdobeSignature { get; set; }
        public byte[] SignatureImage { get; set; }
        public SignatureImageType SignatureImageType { get; set; }
        public string FontName { get; set; } = BaseFont.HELVETICA;
        public string FontFile { get; set; }
        /// <summary>0 fits the text to the box.</summary>
        public int FontSize { get; set; }
        public TextDirection TextDirection { get; set; }
        public string SignatureText { get; set; }

        public void LoadPdfDocument(string path)
        {
            LoadPdfDocument(File.ReadAllBytes(path));
        }

        public void LoadPdfDocument(byte[] pdf)
        {
            DocumentProperties.Read(pdf);
            _document = pdf;
        }

        /// <summary>Returns the signed document. Without encryption the signature is an incremental update.</summary>
        public byte[] ApplyDigitalSignature()
        {
            if (_document == null)
                throw new InvalidOperationException("No PDF document is loaded.");
            if (DigitalSignatureCertificate == null)
                throw new InvalidOperationException("Digital signature certificate is not set.");

            bool encrypt = Encryption.EncryptionMethod == PdfEncryptionMethod.ContentEncryption;
            PdfReader reader = DocumentProperties.Open(_document);
            MemoryStream output = new MemoryStream();
            PdfStamper stamper = PdfStamper.CreateSignature(reader, output, '\0', null, !encrypt);
            if (encrypt)
                stamper.SetEncryption(Bytes(Encryption.UserPassword), Bytes(Encryption.OwnerPassword), (int)Encryption.DocumentRestrictions, (int)Encryption.EncryptionAlgorithm);

            PdfSignatureAppearance appearance = stamper.SignatureAppearance;
            appearance.Reason = SigningReason;
            appearance.Location = SigningLocation;
            appearance.Acro6Layers = !OldStyleAdobeSignature;
            switch (CertifySignature)
            {
                case CertifyMethod.PDFDocumentCertifiedNoChangesAllowed:
                    appearance.CertificationLevel = PdfSignatureAppearance.CERTIFIED_NO_CHANGES_ALLOWED;
                    break;
                case CertifyMethod.PDFDocumentCertifiedFormFillingPermitAnnotationFilling:
                    appearance.CertificationLevel = PdfSignatureAppearance.CERTIFIED_FORM_FILLING_AND_ANNOTATIONS;
                    break;
                case CertifyMethod.PDFDocumentCertifiedFormFillingPermitted:
                    appearance.CertificationLevel = PdfSignatureAppearance.CERTIFIED_FORM_FILLING;
                    break;
            }
            if (VisibleSignature)
                AddVisibleSignature(reader, stamper, appearance);

            SignatureMaker signer = new SignatureMaker(DigitalSignatureCertificate, HashAlgorithm);
            List<BcX509Certificate> chain = Chain(DigitalSignatureCertificate);
            List<byte[]> crls = PadesLtvLevel == PadesLtvLevel.pades_lt1
                ? chain.Select(CrlClient.Download).Where(crl => crl != null).ToList()
                : new List<byte[]>();
            ITsaClient tsa = TimeStamping.ServerUrl != null ? new TsaClient(TimeStamping, signer) : null;
            int estimatedSize = 8192 + (tsa != null ? tsa.GetTokenSizeEstimate() : 0) + crls.Sum(crl => crl.Length + 16);
            MakeSignature.SignDetached(appearance, signer, chain, null, null, tsa, estimatedSize,
                SignatureStandard == PdfSignatureStandard.PAdES ? CryptoStandard.Cades : CryptoStandard.Cms);
            reader.Close();
            return crls.Count == 0 ? output.ToArray() : AddCrls(output.ToArray(), crls);
        }

        /// <summary>
        /// Puts the CRLs into the crls field of the signature's SignedData. The field is not signed and
        /// the signature's /Contents lies outside the signed byte range, so the signature stays valid.
        /// (iTextSharp's own signed revocation attribute breaks the signature.)
        /// </summary>
        private static byte[] AddCrls(byte[] pdf, List<byte[]> crls)
        {
            string text = Encoding.GetEncoding(28591).GetString(pdf);
            Match byteRange = Regex.Match(text.Substring(text.LastIndexOf("/ByteRange")), @"\[\s*\d+\s+(\d+)\s+(\d+)");
            int start = int.Parse(byteRange.Groups[1].Value) + 1, end = int.Parse(byteRange.Groups[2].Value) - 1;
            CmsSignedData signedData = new CmsSignedData(Hex.Decode(text.Substring(start, end - start)));
            X509CrlParser parser = new X509CrlParser();
            signedData = CmsSignedData.ReplaceCertificatesAndCrls(signedData, signedData.GetCertificates(),
                CollectionUtilities.CreateStore(crls.Select(crl => parser.ReadCrl(crl)).ToList()), signedData.GetAttributeCertificates());
            string hex = Hex.ToHexString(signedData.GetEncoded()).ToUpperInvariant();
            if (hex.Length > end - start)
                throw new InvalidOperationException("The revocation information does not fit in the signature.");
            Encoding.ASCII.GetBytes(hex.PadRight(end - start, '0'), 0, end - start, pdf, start);
            return pdf;
        }

        private static byte[] Bytes(string password)
        {
            return string.IsNullOrEmpty(password) ? null : Encoding.UTF8.GetBytes(password);
        }

        /// <summary>The signer's certificate followed by the issuers the system finds for it.</summary>
        private static List<BcX509Certificate> Chain(X509Certificate2 certificate)
        {
            Org.BouncyCastle.X509.X509CertificateParser parser = new Org.BouncyCastle.X509.X509CertificateParser();
            List<BcX509Certificate> chain = new List<BcX509Certificate> { parser.ReadCertificate(certificate.RawData) };
            try
            {
                X509Chain x509Chain = new X509Chain();
                x509Chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                x509Chain.Build(certificate);
                for (int i = 1; i < x509Chain.ChainElements.Count; i++)
                    chain.Add(parser.ReadCertificate(x509Chain.ChainElements[i].Certificate.RawData));
            }
            catch
            {
            }
            return chain;
        }

        private void AddVisibleSignature(PdfReader reader, PdfStamper stamper, PdfSignatureAppearance appearance)
        {
            int page = SignatureAppearsOnAllPages ? 1 : Math.Min(Math.Max(SignaturePage, 1), reader.NumberOfPages);
            Rectangle rect = Box(reader.GetPageSize(page));
            appearance.SetVisibleSignature(rect, page, null);
            PdfTemplate layer = appearance.GetLayer(2);
            DrawBox(layer, rect);
            if (!SignatureAppearsOnAllPages)
                return;
            // The other pages show the same box as a stamp annotation.
            for (int other = 2; other <= reader.NumberOfPages; other++)
            {
                Rectangle otherRect = Box(reader.GetPageSize(other));
                PdfTemplate copy = PdfTemplate.CreateTemplate(stamper.Writer, otherRect.Width, otherRect.Height);
                DrawBox(copy, otherRect);
                PdfAnnotation stamp = PdfAnnotation.CreateStamp(stamper.Writer, otherRect, SignatureText, "Signature");
                stamp.Flags = PdfAnnotation.FLAGS_PRINT | PdfAnnotation.FLAGS_LOCKED;
                stamp.SetAppearance(PdfAnnotation.AppearanceNormal, copy);
                stamper.AddAnnotation(stamp, other);
            }
        }

        private Rectangle Box(Rectangle page)
        {
            if (!SignatureAdvancedPosition.IsEmpty)
            {
                System.Drawing.Rectangle p = SignatureAdvancedPosition;
                return new Rectangle(page.Left + p.X, page.Bottom + p.Y, page.Left + p.X + p.Width, page.Bottom + p.Y + p.Height);
            }
            float width = LargeSignatureRectangle ? 300 : 200, height = LargeSignatureRectangle ? 100 : 60, margin = 20;
            float left;
            switch (SignaturePosition)
            {
                case SignaturePosition.TopLeft:
                case SignaturePosition.BottomLeft:
                    left = page.Left + margin;
                    break;
                case SignaturePosition.TopCentre:
                case SignaturePosition.BottomCentre:
                    left = page.Left + (page.Width - width) / 2;
                    break;
                default:
                    left = page.Right - margin - width;
                    break;
            }
            bool top = SignaturePosition == SignaturePosition.TopRight || SignaturePosition == SignaturePosition.TopCentre || SignaturePosition == SignaturePosition.TopLeft;
            float bottom = top ? page.Top - margin - height : page.Bottom + margin;
            return new Rectangle(left, bottom, left + width, bottom + height);
        }

        /// <summary>Draws the image and the text of the box into a template of the box's size.</summary>
        private void DrawBox(PdfTemplate template, Rectangle rect)
        {
            float width = rect.Width, height = rect.Height, margin = 2;
            Rectangle textArea = new Rectangle(margin, margin, width - margin, height - margin);
            if (SignatureImage != null)
            {
                Image image = Image.GetInstance(SignatureImage);
                Rectangle imageArea = new Rectangle(0, 0, width, height);
                if (SignatureImageType == SignatureImageType.ImageLeft)
                {
                    imageArea = new Rectangle(0, 0, width / 2, height);
                    textArea = new Rectangle(width / 2 + margin, margin, width - margin, height - margin);
                }
                if (SignatureImageType == SignatureImageType.ImageTop)
                {
                    imageArea = new Rectangle(0, height / 2, width, height);
                    textArea = new Rectangle(margin, margin, width - margin, height / 2 - margin);
                }
                image.ScaleToFit(imageArea.Width, imageArea.Height);
                image.SetAbsolutePosition(imageArea.Left + (imageArea.Width - image.ScaledWidth) / 2, imageArea.Bottom + (imageArea.Height - image.ScaledHeight) / 2);
                template.AddImage(image);
            }
            if (string.IsNullOrEmpty(SignatureText))
                return;
            BaseFont baseFont = string.IsNullOrEmpty(FontFile)
                ? BaseFont.CreateFont(FontName ?? BaseFont.HELVETICA, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED)
                : BaseFont.CreateFont(FontFile, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
            int runDirection = TextDirection == TextDirection.RightToLeft ? PdfWriter.RUN_DIRECTION_RTL : PdfWriter.RUN_DIRECTION_NO_BIDI;
            string text = SignatureText.Replace("\r\n", "\n").Trim('\n');
            float size = FontSize > 0 ? FontSize : PdfSignatureAppearance.FitText(new Font(baseFont), text, textArea, 12, runDirection);
            ColumnText column = new ColumnText(template);
            column.RunDirection = runDirection;
            column.SetSimpleColumn(new Phrase(text, new Font(baseFont, size)), textArea.Left, textArea.Bottom, textArea.Right, textArea.Top, size, Element.ALIGN_LEFT);
            column.Go();
        }
    }

    /// <summary>Makes the raw signature with the certificate's key or the external provider, and keeps the last one for the timestamp.</summary>
    internal class SignatureMaker : iTextSharp.text.pdf.security.IExternalSignature
    {
        private readonly X509Certificate2 _certificate;
        private readonly HashAlgorithm _hashAlgorithm;

        public SignatureMaker(X509Certificate2 certificate, HashAlgorithm hashAlgorithm)
        {
            _certificate = certificate;
            _hashAlgorithm = hashAlgorithm;
        }

        public byte[] LastSignature { get; private set; }

        public string GetEncryptionAlgorithm()
        {
            return "RSA";
        }

        public string GetHashAlgorithm()
        {
            return TsaClient.DigestName(_hashAlgorithm);
        }

        public byte[] Sign(byte[] message)
        {
            Certificates.IExternalSignature provider = DigitalCertificate.UseExternalSignatureProvider;
            if (provider != null)
                return LastSignature = provider.SignData(message, _hashAlgorithm);
            if (!_certificate.HasPrivateKey)
                throw new CryptographicException("The digital signature certificate has no private key.");
            RSA key = (RSA)_certificate.PrivateKey;
            RSACryptoServiceProvider csp = key as RSACryptoServiceProvider;
            if (csp != null && csp.CspKeyContainerInfo.HardwareDevice && !string.IsNullOrEmpty(DigitalCertificate.SmartCardPin))
            {
                CspParameters parameters = new CspParameters(csp.CspKeyContainerInfo.ProviderType, csp.CspKeyContainerInfo.ProviderName, csp.CspKeyContainerInfo.KeyContainerName);
                parameters.KeyPassword = new System.Security.SecureString();
                foreach (char c in DigitalCertificate.SmartCardPin)
                    parameters.KeyPassword.AppendChar(c);
                key = new RSACryptoServiceProvider(parameters);
            }
            return LastSignature = key.SignData(message, new HashAlgorithmName(_hashAlgorithm.ToString()), RSASignaturePadding.Pkcs1);
        }
    }
}
