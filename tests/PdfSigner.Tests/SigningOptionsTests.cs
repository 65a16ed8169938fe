/*
 * Checks that settings saved in a configuration show up in the signed PDF. Each test makes its own
 * folder and writes a configuration whose defaults are changed by a lambda. It then signs a
 * generated PDF of a chosen page count in-process, opens the result with iTextSharp and verifies
 * the last signature. Finally it reads back one group of effects: sub-filter, hash, DocMDP level
 * and box page; box geometry, stamps and embedded font; or encryption and permissions.
 */
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;

using Xunit;

namespace PdfSigner.Tests
{
    /// <summary>The options of the configuration reach the signed file through Helper.BuildPDFSignatureObject.</summary>
    public class SigningOptionsTests
    {

        [Fact]
        public void CertifiedPkcs7SignatureWithItsBoxOnTheLastPage()
        {
            string folder = TestEnv.NewFolder();
            string configuration = TestEnv.WriteConfiguration(folder, s =>
            {
                s.CertifyDocument = true;
                s.CertifyDocumentMethod = Txt.MainForm.permitFormFilling;
                s.UsePadesSignatureStandard = false;
                s.SignaturePage = "Last Page";
                s.DigitalSignatureHashAlgorithm = "SHA512";
            });

            // Three pages, so "Last Page" has to resolve to page 3, which the final assertion
            // checks.
            string signed = TestEnv.Sign(folder, configuration, 3);

            PdfReader reader = TestEnv.OpenPdf(signed);
            PdfPkcs7 pkcs7 = TestEnv.LastSignature(signed, null, reader);
            string name = reader.AcroFields.GetSignatureNames()[0];
            // iTextSharp prints the sub-filter name with its leading slash, which TrimStart
            // removes. With PAdES turned off, the plain PKCS#7 detached form is expected.
            Assert.Equal("adbe.pkcs7.detached", reader.AcroFields.GetSignatureDictionary(name).GetAsName(PdfName.Subfilter).ToString().TrimStart('/'));
            Assert.Equal("SHA512", pkcs7.GetHashAlgorithm());
            // The catalog's Perms dictionary holds the certifying signature under DocMDP. The
            // first entry of that signature's Reference array carries the TransformParams.
            PdfDictionary docMdp = reader.Catalog.GetAsDict(PdfName.Perms).GetAsDict(PdfName.Docmdp);
            PdfDictionary transform = ((PdfDictionary)PdfReader.GetPdfObject(docMdp.GetAsArray(PdfName.Reference)[0])).GetAsDict(PdfName.Transformparams);
            // In the DocMDP transform, P = 2 is the level that allows form filling and signing,
            // matching permitFormFilling.
            Assert.Equal(2, transform.GetAsNumber(PdfName.P).IntValue);
            // GetFieldPositions returns groups of five floats (page, llx, lly, urx, ury), so the
            // first value is the page of the signature widget.
            Assert.Equal(3, (int)reader.AcroFields.GetFieldPositions(name)[0]);
        }

        [Fact]
        public void CustomBoxOnAllPagesWithImageAndEmbeddedFont()
        {
            string folder = TestEnv.NewFolder();
            string image = Path.Combine(folder, "stamp.png");
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(30, 30))
                bitmap.Save(image, System.Drawing.Imaging.ImageFormat.Png);
            string configuration = TestEnv.WriteConfiguration(folder, s =>
            {
                s.SignaturePage = "All Pages";
                s.CustomPosition = true;
                s.XCoord = "10";
                s.YCoord = "20";
                s.Width = "250";
                s.Height = "80";
                s.UseCustomFont = true;
                s.CustomFont = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
                s.TextDirectionRightToLeft = true;
                s.UseSignatureImage = true;
                s.SignatureImage = image;
                s.SignatureImagePosition = 2;
                s.AdobeSignatureStatus = true;
            });

            string signed = TestEnv.Sign(folder, configuration, 3);

            PdfReader reader = TestEnv.OpenPdf(signed);
            TestEnv.LastSignature(signed, null, reader);
            float[] position = reader.AcroFields.GetFieldPositions(reader.AcroFields.GetSignatureNames()[0]);
            // Worked numbers: x 10 and width 250 give urx 260, and y 20 and height 80 give ury
            // 100. A single group of five means the signature field has exactly one widget, on
            // page 1.
            Assert.Equal(new float[] { 1, 10, 20, 260, 100 }, position);
            // The other pages of "All Pages" carry the box as a stamp annotation rather than as
            // extra signature widgets.
            for (int page = 2; page <= 3; page++)
                Assert.Equal(PdfName.Stamp, ((PdfDictionary)PdfReader.GetPdfObject(reader.GetPageN(page).GetAsArray(PdfName.Annots)[0])).GetAsName(PdfName.Subtype));
            // Walks every indirect object number from 1 to XrefSize - 1, keeps the dictionaries
            // and joins their BaseFont values. Contains then tolerates a subset prefix on the font
            // name.
            string objects = string.Concat(System.Linq.Enumerable.Range(1, reader.XrefSize - 1).Select(reader.GetPdfObject).OfType<PdfDictionary>().Select(d => d.Get(PdfName.Basefont)));
            Assert.Contains("DejaVuSans", objects);
        }

        [Fact]
        public void PadesSignatureOfAnEncryptedDocument()
        {
            string folder = TestEnv.NewFolder();
            string configuration = TestEnv.WriteConfiguration(folder, s =>
            {
                s.EncryptDocument = true;
                s.EncryptionLevel = 2;
                s.EncryptionUserPassword = "user-pw";
                s.EncryptionOwnerPassword = "owner-pw";
                s.EncryptionAllowPrinting = true;
                s.VisibleSignatureBox = false;
            });

            string signed = TestEnv.Sign(folder, configuration, 1);

            // A user password is set, so opening the file without it has to fail.
            Assert.ThrowsAny<System.Exception>(() => new PdfReader(signed));
            PdfReader reader = TestEnv.OpenPdf(signed, "user-pw");
            TestEnv.LastSignature(signed, null, reader);
            string name = reader.AcroFields.GetSignatureNames()[0];
            // PAdES is not turned off here, so the CAdES detached sub-filter is expected.
            Assert.Equal("ETSI.CAdES.detached", reader.AcroFields.GetSignatureDictionary(name).GetAsName(PdfName.Subfilter).ToString().TrimStart('/'));
            // EncryptionLevel 2 is expected to map to 128-bit AES.
            Assert.Equal(PdfWriter.ENCRYPTION_AES_128, reader.GetCryptoMode());
            // Printing was allowed, so its permission bit must be set, while copying was not, so
            // its bit must be clear.
            Assert.Equal(PdfWriter.AllowPrinting, reader.Permissions & PdfWriter.AllowPrinting);
            Assert.Equal(0, reader.Permissions & PdfWriter.AllowCopy);
        }
    }
}
