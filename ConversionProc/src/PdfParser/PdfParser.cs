/*
 * Copies a PDF page by page into a new file beside it while stripping user tokens written in the
 * page text, collecting their name/value pairs into a ParsedFile. ParseDocument drives the loop;
 * for each page ParsePageForUserTokens turns the extracted content into ParserStateContentElement
 * lists, lets UserTokenParser find the tokens, then re-emits every element except the token text
 * fragments, recursing into groups. When a page holds a split token and is not the last page, the
 * remaining pages go to a second file named in SplitDocument and the copy stops. The extension
 * class supplies file naming, document-level data copying, index bookkeeping and conversion into
 * parser state.
 */
using taldario.PDFCreator.Conversion.Jobs.Jobs;
using taldario.PDFCreator.Conversion.Processing.PdfProcessingInterface;
using taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser.UserTokenParser;
using PdfTools.FourHeights.PdfToolbox.Pdf;
using PdfTools.FourHeights.PdfToolbox.Pdf.Content;
using PdfTools.FourHeights.PdfToolbox.Pdf.Navigation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser
{
    public class PdfParser : IPdfParser
    {
        private readonly UserTokenParser.UserTokenParser _userTokenParser;

        /// <summary>
        /// The sequences are handed unchanged to UserTokenParser, which reads only their first
        /// characters; this one parser instance is reused for every page and group of a document.
        /// </summary>
        public PdfParser(string parameterOpenSequence, string parameterCloseSequence)
        {
            _userTokenParser = new UserTokenParser.UserTokenParser(parameterOpenSequence, parameterCloseSequence);
        }

        /// <summary>
        /// Returns a ParsedFile whose Filename is a new file in the input's folder holding the
        /// processed pages; the input file is only read. Example: with five pages and a split token
        /// on page index 1, the output holds pages 0 and 1, NumberOfPages is 2 and SplitDocument
        /// names a file with pages 2 to 4. A split token on the last page has no effect and the
        /// loop simply ends.
        /// </summary>
        public ParsedFile ParseDocument(string pdfFile)
        {
            var parsedFile = new ParsedFile(PdfParserExtension.GenerateUniqueFilename(pdfFile));

            using (FileStream inStream = new FileStream(pdfFile, FileMode.Open, FileAccess.Read))
            using (var inDocument = Document.Open(inStream, null))
            using (FileStream outFileStream = new FileStream(parsedFile.Filename, FileMode.Create, FileAccess.ReadWrite))
            using (var outDocument = Document.Create(outFileStream, null, null))
            {
                // Document-level data (output intent, metadata, viewer settings, attached files)
                // is copied before any page is added.
                inDocument.CopyDocumentData(outDocument);

                for (var pageCounter = 0; pageCounter < inDocument.Pages.Count; pageCounter++)
                {
                    Page inPage = inDocument.Pages[pageCounter],
                        outPage = Page.Create(outDocument, inPage.Size);

                    // Fills outPage.Content with the page minus token text and adds found
                    // name/value pairs to parsedFile.UserToken.
                    var hasSplitToken = ParsePageForUserTokens(inPage.Content, outPage.Content, outDocument, parsedFile);
                    outDocument.Pages.Add(outPage);
                    parsedFile.NumberOfPages++;

                    // The split page itself stays in this output; CreateNewDocumentFromPageIndex
                    // copies only the pages after it, and break ends the copy so those pages are
                    // not written here as well.
                    if (hasSplitToken && pageCounter != inDocument.Pages.Count - 1)
                    {
                        parsedFile.SplitDocument = inDocument.CreateNewDocumentFromPageIndex(pdfFile, pageCounter);
                        break;
                    }
                }
            }

            return parsedFile;
        }

        /// <summary>
        /// Handles one content level: tokens are parsed over the whole level first, then each
        /// element is copied into outContent in extraction order. Group elements are copied empty
        /// and their content is processed by a recursive call, so tokens inside a group are parsed
        /// and removed within that group only, and a split found at any depth is reported to the
        /// caller.
        /// </summary>
        private bool ParsePageForUserTokens(Content inContent, Content outContent, Document outDocument,
            ParsedFile parsedFile)
        {
            var contentExtractor = new ContentExtractor(inContent) { Ungrouping = UngroupingSelection.SafelyUngroupable };
            using (var contentGenerator = new ContentGenerator(outContent, false))
            {
                // This list has one entry per extracted element, with placeholders for non-text
                // ones, so a token's TextElementIndex lines up with the loop index i below.
                List<ParserStateContentElement> parserStateContentElements = contentExtractor.ToParserStateContentElements();
                var parsedTokens = _userTokenParser.ParseTokens(parserStateContentElements).ToArray();
                var hasSplitToken = CheckTokens(parsedTokens, parsedFile);

                var elements = contentExtractor.ToArray();

                for (var i = 0; i < elements.Length; i++)
                {
                    var element = elements[i];
                    ContentElement newElement;

                    if (element is GroupElement groupElement)
                    {
                        var newGroupElement = GroupElement.CopyWithoutContent(outDocument, groupElement);
                        newElement = newGroupElement;
                        hasSplitToken |= ParsePageForUserTokens(groupElement.Group.Content, newGroupElement.Group.Content, outDocument, parsedFile);
                    }
                    else
                    {
                        newElement = ContentElement.Copy(outDocument, element);
                        if (newElement is TextElement textElement)
                        {
                            // Removes the fragments holding this element's token characters; if
                            // nothing is left the element is dropped instead of being appended as
                            // empty text.
                            RemoveTokensFromTextElement(parsedTokens, textElement, i);
                            if (textElement.Text.Count == 0)
                                continue;
                        }
                    }

                    if (newElement != null)
                        contentGenerator.AppendContentElement(newElement);
                }

                return hasSplitToken;
            }
        }

        /// <summary>
        /// Adds every non-split token's name and value to parsedFile.UserToken and returns true if
        /// at least one split token is present; an empty array adds nothing and returns false.
        /// </summary>
        private static bool CheckTokens(ParsedToken[] parsedTokens, ParsedFile parsedFile)
        {
            if (!parsedTokens.Any())
                return false;

            var split = false;

            foreach (ParsedToken parsedToken in parsedTokens)
            {
                if (parsedToken.IsSplitToken)
                    split = true;
                else
                    parsedFile.UserToken.AddKeyValuePair(parsedToken.Name, parsedToken.Value);
            }

            return split;
        }

        /// <summary>
        /// Deletes whole text fragments, not single characters: for each token it takes the
        /// fragments it touched in element index and removes that many entries at the first one's
        /// position, which relies on those fragments being consecutive. Example: a token in
        /// fragments 2, 3 and 4 removes at position 2 three times. The remaining tokens' indexes
        /// are then shifted so later removals in the same element still hit the right fragments.
        /// </summary>
        private static void RemoveTokensFromTextElement(ParsedToken[] parsedTokens, TextElement textElement, int index)
        {
            foreach (var parsedToken in parsedTokens)
            {
                var affectedIndexes = parsedToken.AffectedFragmentIndexes.Where(affectedFragmentIndex => affectedFragmentIndex.TextElementIndex == index).ToList();
                if (affectedIndexes.Count == 0)
                    continue;

                for (var i = affectedIndexes.Count; i > 0; i--)
                {
                    textElement.Text.RemoveAt(affectedIndexes[0].TextFragmentIndex);
                }

                parsedTokens.DecrementIndexesOfTextElementAt(index, affectedIndexes[0].TextFragmentIndex, affectedIndexes.Count);
            }
        }
    }

    public static class PdfParserExtension
    {
        /// <summary>
        /// Writes the pages after pageIndex into a new uniquely named file next to pdfFile and
        /// returns its path; the document is closed before the path reaches the caller. Example: 6
        /// pages and pageIndex 2 give fromIndex 3 and count 3, copying pages 3 to 5. Unlike
        /// ParseDocument's output, the new document takes the input's conformance.
        /// </summary>
        public static string CreateNewDocumentFromPageIndex(this Document inDocument, string pdfFile, int pageIndex)
        {
            var outputFilename = GenerateUniqueFilename(pdfFile);

            using (Stream outStream = new FileStream(outputFilename, FileMode.Create, FileAccess.ReadWrite))
            using (var newDocument = Document.Create(outStream, inDocument.Conformance, null))
            {
                inDocument.CopyDocumentData(newDocument);

                var pageCopyOption = new PageCopyOptions();
                var fromIndex = pageIndex + 1;
                var count = inDocument.Pages.Count - fromIndex;

                var copiedPages = PageList.Copy(newDocument, inDocument.Pages.GetRange(fromIndex, count), pageCopyOption);
                newDocument.Pages.AddRange(copiedPages);

                return outputFilename;
            }
        }

        /// <summary>
        /// Copies the output intent only when the input has one; metadata, viewer settings,
        /// associated files and plain embedded files are copied unconditionally, each through the
        /// library's Copy into outDoc.
        /// </summary>
        public static void CopyDocumentData(this Document inDoc, Document outDoc)
        {
            if (inDoc.OutputIntent != null)
                outDoc.OutputIntent = IccBasedColorSpace.Copy(outDoc, inDoc.OutputIntent);

            outDoc.Metadata = Metadata.Copy(outDoc, inDoc.Metadata);
            outDoc.ViewerSettings = ViewerSettings.Copy(outDoc, inDoc.ViewerSettings);

            var outAssociatedFiles = outDoc.AssociatedFiles;
            foreach (var inAssociatedFile in inDoc.AssociatedFiles)
                outAssociatedFiles.Add(FileReference.Copy(outDoc, inAssociatedFile));

            var outPlainEmbeddedFiles = outDoc.PlainEmbeddedFiles;
            foreach (var inPlainEmbeddedFile in inDoc.PlainEmbeddedFiles)
                outPlainEmbeddedFiles.Add(FileReference.Copy(outDoc, inPlainEmbeddedFile));
        }

        /// <summary>
        /// Builds folder, the first 12 characters of the name, an underscore, a new GUID and .pdf,
        /// retrying with a fresh GUID while a file of that name exists. Example:
        /// QuarterlyFigures.pdf becomes QuarterlyFig_&lt;guid&gt;.pdf in the same folder; names
        /// shorter than 12 characters are kept whole.
        /// </summary>
        public static string GenerateUniqueFilename(string originalFilename)
        {
            var folder = SystemInterface.IO.PathSafe.GetDirectoryName(originalFilename);
            var originalName = SystemInterface.IO.PathSafe.GetFileNameWithoutExtension(originalFilename);
            var inputFileNameLength = originalName.Length;

            string baseName, filename;
            do
            {
                baseName = originalName.Substring(0, Math.Min(inputFileNameLength, 12));
                filename = $"{baseName}_{Guid.NewGuid()}.pdf";
                filename = SystemInterface.IO.PathSafe.Combine(folder, filename);
            } while (File.Exists(filename));

            return filename;
        }

        /// <summary>
        /// After count fragments were removed starting at firstAffectedIndex in one text element,
        /// fixes every token's recorded positions in that element: indexes at or past
        /// firstAffectedIndex plus count move down by count, indexes inside the removed range are
        /// dropped, earlier ones stay. Example: first 2 and count 3 turn 6 into 3 and drop 2, 3 and
        /// 4. The list is walked backwards so RemoveAt does not skip entries.
        /// </summary>
        public static void DecrementIndexesOfTextElementAt(this IEnumerable<ParsedToken> parsedTokens, int textElementIndex, int firstAffectedIndex, int affectedIndexesLength)
        {
            foreach (ParsedToken parsedToken in parsedTokens)
            {
                for (var i = parsedToken.AffectedFragmentIndexes.Count - 1; i >= 0; i--)
                {
                    TokenAffectedFragmentIndex affectedFragmentIndex = parsedToken.AffectedFragmentIndexes[i];
                    if (affectedFragmentIndex.TextElementIndex != textElementIndex)
                        continue;

                    if (affectedFragmentIndex.TextFragmentIndex - affectedIndexesLength >= firstAffectedIndex)
                        parsedToken.AffectedFragmentIndexes[i].TextFragmentIndex -= affectedIndexesLength;
                    else if (affectedFragmentIndex.TextFragmentIndex >= firstAffectedIndex)
                        parsedToken.AffectedFragmentIndexes.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Gives every extracted element one entry in order: text elements carry their characters,
        /// any other element a placeholder with IsTextElement false and null Content, which
        /// ParserState skips but still counts.
        /// </summary>
        public static List<ParserStateContentElement> ToParserStateContentElements(this ContentExtractor contentExtractor)
        {
            var parserStateContentElements = new List<ParserStateContentElement>();

            foreach (ContentElement contentElement in contentExtractor)
            {
                if (contentElement is TextElement textElement)
                {
                    var parserStateContentElement = new ParserStateContentElement
                    {
                        IsTextElement = true,
                        Content = textElement.ToParserStateCharacters()
                    };

                    if (parserStateContentElement.Content != null)
                        parserStateContentElements.Add(parserStateContentElement);
                }
                else
                {
                    parserStateContentElements.Add(new ParserStateContentElement
                    {
                        Content = null
                    });
                }
            }

            return parserStateContentElements;
        }

        /// <summary>
        /// Flattens the element's fragments into one character list, skipping null or empty
        /// fragments. Every character of a fragment gets the same position, the fragment's bounding
        /// box transformed by its Transform, and the same line height, ascent times font size plus
        /// descent times font size; the fragment index lets removals target the right fragment
        /// later.
        /// </summary>
        public static List<ParserStateCharacter> ToParserStateCharacters(this TextElement textElement)
        {
            var parserStateCharacters = new List<ParserStateCharacter>();

            for (var i = 0; i < textElement.Text.Count; i++)
            {
                var textFragmentText = textElement.Text[i].Text;

                if (!string.IsNullOrEmpty(textFragmentText))
                {
                    parserStateCharacters.AddRange(textFragmentText.Select((character) => new ParserStateCharacter
                    {
                        TextFragmentIndex = i,
                        Content = character,
                        CharacterPosition = textElement.Text[i].Transform.TransformRectangle(textElement.Text[i].BoundingBox),
                        FragmentLineHeight = textElement.Text[i].Font.Ascent * textElement.Text[i].FontSize + textElement.Text[i].Font.Descent * textElement.Text[i].FontSize
                    }));
                }
            }

            return parserStateCharacters;
        }
    }
}
