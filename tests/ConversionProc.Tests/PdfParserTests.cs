using System;
using System.IO;
using System.Linq;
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
    }
}
