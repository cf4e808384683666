/*
 * Checks how UserTokenParser finds tokens in text elements built character by character, with one
 * text fragment per line. For each token it checks the name, the value, whether it is a split
 * token and which element and fragment indexes it covers. Two tests work below the parser: one
 * steps a ParserState directly, and the other calls DecrementIndexesOfTextElementAt on a token's
 * affected indexes.
 */
using System.Collections.Generic;
using System.Linq;
using PdfTools.FourHeights.PdfToolbox.Geometry.Real;
using taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser;
using taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser.UserTokenParser;
using Xunit;

namespace ConversionProc.Tests
{
    public class UserTokenParserTests
    {
        /// <summary>
        /// Each delimiter is a single bracket, yet every token in these tests is written with three
        /// opening and three closing brackets, with a colon between name and value.
        /// </summary>
        private readonly UserTokenParser _parser = new UserTokenParser("[", "]");

        /// <summary>
        /// A text element of one fragment a line; each line starts at x = 10, 20 units below the
        /// one before.
        /// </summary>
        private static ParserStateContentElement Element(params string[] lines)
        {
            // Example: in Element("ab", "c"), 'b' gets fragment 0 at x 11, y 500 and 'c' gets
            // fragment 1 at x 10, y 480; the identity transform leaves each rectangle as given.
            var characters = lines.SelectMany((line, lineIndex) => line.Select((c, i) => new ParserStateCharacter
            {
                Content = c,
                TextFragmentIndex = lineIndex,
                CharacterPosition = new AffineTransform(1, 0, 0, 1, 0, 0).TransformRectangle(new Rectangle(10 + i, 500 - 20 * lineIndex)),
                FragmentLineHeight = 12
            }));
            return new ParserStateContentElement { IsTextElement = true, Content = characters.ToList() };
        }

        private ParsedToken[] Parse(params ParserStateContentElement[] elements) => _parser.ParseTokens(elements.ToList());

        [Fact]
        public void Escapes_AreResolvedInNameAndValue()
        {
            // A backslash before a colon, a backslash, a bracket, a brace or an angle bracket
            // yields that character, so the escaped colon stays in the name; '\q' keeps its
            // backslash.
            var token = Assert.Single(Parse(Element(@"[[[N\:a\\me:\[x\]\{\}\<\>\:\q]]]")));

            Assert.Equal(@"N:a\me", token.Name);
            Assert.Equal(@"[x]{}<>:\q", token.Value);
        }

        [Fact]
        public void TokenBrokenByANewLine_IsNoToken()
        {
            // The two lines are fragments 0 and 1 of one element, and a token may not span them.
            Assert.Empty(Parse(Element("[[[Author:Jane", "Doe]]]")));
        }

        [Fact]
        public void UnclosedToken_IsNoTokenButLaterTokensAreFound()
        {
            Assert.Empty(Parse(Element("[[[Author:Jane Doe")));

            // Only two closing brackets follow "a:b", so that token never closes, yet the scan
            // still reports the token after it.
            var token = Assert.Single(Parse(Element("[[[a:b]] [[[c:d]]]")));
            Assert.Equal(("c", "d"), (token.Name, token.Value));
        }

        [Fact]
        public void SeveralTokens_InOneElementAndAcrossElements()
        {
            var other = new ParserStateContentElement { IsTextElement = false };

            // Element indexes run 0 other, 1 the text with two tokens, 2 other, 3 "[[[b:" and 4
            // "2]]]". The token without a colon gets a null value and counts as a split token, and
            // b crosses from element 3 into element 4, fragment 0 in each.
            var tokens = Parse(other, Element("x [[[a:1]]] y [[[split]]]"), other, Element("[[[b:"), Element("2]]]"));

            Assert.Equal(new[] { "a", "split", "b" }, tokens.Select(t => t.Name));
            Assert.Equal(new[] { "1", null, "2" }, tokens.Select(t => t.Value));
            Assert.Equal(new[] { false, true, false }, tokens.Select(t => t.IsSplitToken));
            Assert.Equal(new[] { (3, 0), (4, 0) }, tokens[2].AffectedFragmentIndexes.Select(i => (i.TextElementIndex, i.TextFragmentIndex)));
        }

        [Fact]
        public void ElementsWithoutCharacters_AreCrossedWhileAdvancingAndMovingBack()
        {
            Assert.Equal(new[] { "a", "b" }, Parse(Element("[[[a:1]]]"), Element(""), Element("[[[b:2]]]")).Select(t => t.Name));

            var other = new ParserStateContentElement { IsTextElement = false };
            // Four forward steps and then a move back to 1 must cross the non-text element both
            // ways and end on 'b'.
            var state = new ParserState(new List<ParserStateContentElement> { Element("ab"), other, Element("cd") });
            for (var i = 0; i < 4; i++)
                state.MoveNextCharacter();
            state.MoveBackTo(1);

            Assert.Equal('b', state.CurrentCharacter.Content);
        }

        [Fact]
        public void DecrementIndexesOfTextElementAt_KeepsEarlierFragmentsDropsRemovedOnesAndShiftsLaterOnes()
        {
            var token = new ParsedToken("a", "b", new List<TokenAffectedFragmentIndex>
            {
                new TokenAffectedFragmentIndex { TextElementIndex = 1, TextFragmentIndex = 0 },
                new TokenAffectedFragmentIndex { TextElementIndex = 1, TextFragmentIndex = 1 },
                new TokenAffectedFragmentIndex { TextElementIndex = 1, TextFragmentIndex = 3 },
                new TokenAffectedFragmentIndex { TextElementIndex = 2, TextFragmentIndex = 0 }
            });

            // Of the four entries three remain, in order, and the element 2 entry keeps its
            // indexes.
            new[] { token }.DecrementIndexesOfTextElementAt(1, 1, 2);

            Assert.Equal(new[] { (1, 0), (1, 1), (2, 0) }, token.AffectedFragmentIndexes.Select(i => (i.TextElementIndex, i.TextFragmentIndex)));
        }
    }
}
