/*
 * One extracted content element as the token parser sees it: a text flag and its characters, null
 * for non-text elements.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser
{
    public class ParserStateContentElement
    {
        public bool IsTextElement { get; set; }
        public List<ParserStateCharacter> Content { get; set; }
    }
}
