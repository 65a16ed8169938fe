// Stand-in for the commercial SignLib PDF signing library (not served by any registry):
// only the members PdfSigner calls, doing the work through iTextSharp.LGPLv2.Core.
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace SignLib.Pdf
{
    /// <summary>Draws texts on the pages of a document.</summary>
    public class PdfInsertObject
    {
        private byte[] _document;
        private readonly List<CustomText> _texts = new List<CustomText>();

        public DocumentProperties DocumentProperties { get; } = new DocumentProperties();

        public void LoadPdfDocument(string path)
        {
            byte[] pdf = File.ReadAllBytes(path);
            DocumentProperties.Read(pdf);
            _document = pdf;
        }

        public void AddText(CustomText text)
        {
            _texts.Add(text);
        }

        /// <summary>Returns the document with every added text drawn on its page.</summary>
        public byte[] InsertObjects()
        {
            if (_document == null)
                throw new InvalidOperationException("No PDF document is loaded.");
            PdfReader reader = DocumentProperties.Open(_document);
            MemoryStream output = new MemoryStream();
            // an incremental update keeps the encryption of an encrypted document
            PdfStamper stamper = new PdfStamper(reader, output, '\0', true);
            foreach (CustomText text in _texts)
            {
                int page = Math.Min(Math.Max(text.PageNumber, 1), reader.NumberOfPages);
                Rectangle size = reader.GetPageSize(page);
                int align = text.Align == TextAlign.center ? Element.ALIGN_CENTER : text.Align == TextAlign.right ? Element.ALIGN_RIGHT : Element.ALIGN_LEFT;
                Font font = new Font(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED), text.FontSize);
                ColumnText.ShowTextAligned(stamper.GetOverContent(page), align, new Phrase(text.Text, font),
                    size.Left + text.StartingPointPosition.X, size.Top - text.StartingPointPosition.Y, 0);
            }
            stamper.Close();
            reader.Close();
            return output.ToArray();
        }
    }
}
