using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace ConversionProc.Tests
{
    public class PdfParserTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        private string WritePdf(params string[][] pages)
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            foreach (var lines in pages)
            {
                var page = builder.AddPage(595, 842);
                for (var i = 0; i < lines.Length; i++)
                    page.AddText(lines[i], 12, new PdfPoint(50, 700 - 20 * i), font);
            }

            var file = Path.Combine(_folder, "input.pdf");
            File.WriteAllBytes(file, builder.Build());
            return file;
        }

        /// <summary>
        /// A one-page PDF with the given content stream and Helvetica as its font /F1.
        /// </summary>
        private string WritePdf(string content)
        {
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
                $"<< /Length {content.Length} >>\nstream\n{content}\nendstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }

            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(offset => pdf.Append($"{offset:D10} 00000 n \n"));
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");

            var file = Path.Combine(_folder, "raw.pdf");
            File.WriteAllText(file, pdf.ToString(), Encoding.ASCII);
            return file;
        }

        private static string[] PageTexts(string file)
        {
            using var document = PdfDocument.Open(file);
            return document.GetPages().Select(page => page.Text).ToArray();
        }

        [Fact]
        public void ParseDocument_RemovesTokensAndSplitsAfterThePageWithTheSplitToken()
        {
            var input = WritePdf(new[] { "Hello world", "[[[Author:Jane Doe]]]", "[[[split]]]", "Goodbye" }, new[] { "Second page" });

            var parsedFile = new PdfParserFactory().BuildPdfParser("[", "]").ParseDocument(input);

            Assert.Equal("Jane Doe", parsedFile.UserToken.KeyValuePairs["Author"]);
            Assert.Single(parsedFile.UserToken.KeyValuePairs);
            Assert.Equal(1, parsedFile.NumberOfPages);
            Assert.Equal(_folder, Path.GetDirectoryName(parsedFile.Filename));
            Assert.Equal(new[] { "Hello worldGoodbye" }, PageTexts(parsedFile.Filename));
            Assert.Equal(new[] { "Second page" }, PageTexts(parsedFile.SplitDocument));
        }

        [Fact]
        public void ParseDocument_SplitTokenOnTheLastPage_SplitsNothing()
        {
            var input = WritePdf(new[] { "First" }, new[] { "Last", "[[[SPLIT]]]" });

            var parsedFile = new PdfParserFactory().BuildPdfParser("[", "]").ParseDocument(input);

            Assert.Null(parsedFile.SplitDocument);
            Assert.Empty(parsedFile.UserToken.KeyValuePairs);
            Assert.Equal(2, parsedFile.NumberOfPages);
            Assert.Equal(new[] { "First", "Last" }, PageTexts(parsedFile.Filename));
        }

        [Fact]
        public void ParseDocument_TwoTokensInOneFragment_KeepTheTextBeforeThem()
        {
            var input = WritePdf("BT /F1 12 Tf 50 700 Td (Keep me) Tj 0 -20 Td ([[[Author:Jane Doe]]] [[[Ref:42]]]) Tj 0 -20 Td (Tail) Tj ET");

            var parsedFile = new PdfParserFactory().BuildPdfParser("[", "]").ParseDocument(input);

            Assert.Equal(new[] { "Author", "Ref" }, parsedFile.UserToken.KeyValuePairs.Keys);
            Assert.Equal(new[] { "Keep meTail" }, PageTexts(parsedFile.Filename));
        }
    }
}
