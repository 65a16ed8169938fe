using System.IO;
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

            string signed = TestEnv.Sign(folder, configuration, 3);

            PdfReader reader = TestEnv.OpenPdf(signed);
            PdfPkcs7 pkcs7 = TestEnv.LastSignature(signed, null, reader);
            string name = reader.AcroFields.GetSignatureNames()[0];
            Assert.Equal("adbe.pkcs7.detached", reader.AcroFields.GetSignatureDictionary(name).GetAsName(PdfName.Subfilter).ToString().TrimStart('/'));
            Assert.Equal("SHA512", pkcs7.GetHashAlgorithm());
            PdfDictionary docMdp = reader.Catalog.GetAsDict(PdfName.Perms).GetAsDict(PdfName.Docmdp);
            PdfDictionary transform = ((PdfDictionary)PdfReader.GetPdfObject(docMdp.GetAsArray(PdfName.Reference)[0])).GetAsDict(PdfName.Transformparams);
            Assert.Equal(2, transform.GetAsNumber(PdfName.P).IntValue);
            Assert.Equal(3, (int)reader.AcroFields.GetFieldPositions(name)[0]);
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

            Assert.ThrowsAny<System.Exception>(() => new PdfReader(signed));
            PdfReader reader = TestEnv.OpenPdf(signed, "user-pw");
            TestEnv.LastSignature(signed, null, reader);
            string name = reader.AcroFields.GetSignatureNames()[0];
            Assert.Equal("ETSI.CAdES.detached", reader.AcroFields.GetSignatureDictionary(name).GetAsName(PdfName.Subfilter).ToString().TrimStart('/'));
            Assert.Equal(PdfWriter.ENCRYPTION_AES_128, reader.GetCryptoMode());
            Assert.Equal(PdfWriter.AllowPrinting, reader.Permissions & PdfWriter.AllowPrinting);
            Assert.Equal(0, reader.Permissions & PdfWriter.AllowCopy);
        }
    }
}
