/*
 * Parses one PDF with brackets as the open and close sequences, then prints each collected token,
 * the resulting file name, the page count and the split value.
 */
using System;
using taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser;

namespace ParseUserTokens
{
    /// <summary>
    /// Parses the PDF named on the command line for user tokens such as [[[Author:Jane Doe]]].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Anything but exactly one argument prints usage to standard error and exits with 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ParseUserTokens <file.pdf>");
                return 1;
            }

            var parsedFile = new PdfParserFactory().BuildPdfParser("[", "]").ParseDocument(args[0]);

            foreach (var pair in parsedFile.UserToken.KeyValuePairs)
                Console.WriteLine($"token: {pair.Key} = {pair.Value}");
            Console.WriteLine($"output file: {parsedFile.Filename}");
            Console.WriteLine($"pages: {parsedFile.NumberOfPages}");
            // A null split value prints as (none).
            Console.WriteLine($"split document: {parsedFile.SplitDocument ?? "(none)"}");
            return 0;
        }
    }
}
