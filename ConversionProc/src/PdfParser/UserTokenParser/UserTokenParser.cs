/*
 * Finds user tokens in a page's characters. A token is the opening sequence's first character
 * three times, a name, a colon and a value, then the closing sequence's first character three
 * times; the name split in any case instead goes straight to the closing characters. ParseTokens
 * tries a parse at each position through ParseOrMoveBack, which rewinds the ParserState on failure
 * so the scan continues one character later. Each step records the fragments it consumes and fails
 * when a character lies on another line than the token's first one.
 */
using PdfTools.FourHeights.PdfToolbox.Geometry.Real;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser.UserTokenParser
{
    public class UserTokenParser
    {
        private readonly string _openingSequence;
        private readonly string _closingSequence;
        /// <summary>
        /// Characters that a preceding backslash turns into plain text; after a backslash any other
        /// character keeps the backslash.
        /// </summary>
        private static readonly IReadOnlyCollection<char> EscapableCharacters =
            new ReadOnlyCollection<char>(new[] { '<', '>', '[', ']', '{', '}', ':' });

        public UserTokenParser(string openingSequence, string closingSequence)
        {
            _openingSequence = openingSequence;
            _closingSequence = closingSequence;
        }

        /// <summary>
        /// Runs from the first character to end-of-string; after a successful parse the cursor
        /// already stands behind the token, so the next search starts there. Example: if the
        /// sequences start with '[' and ']', the text x [[[title:Report]]] y yields one token named
        /// title with value Report.
        /// </summary>
        public ParsedToken[] ParseTokens(List<ParserStateContentElement> parserStateContentElements)
        {
            var tokens = new List<ParsedToken>();
            var parserState = new ParserState(parserStateContentElements);

            while (!parserState.IsEndOfString)
            {
                if (!parserState.IsInConsumableTextState)
                {
                    parserState.GoToNextTextElement();
                    continue;
                }


                if (ParseOrMoveBack(parserState, out var newToken))
                    tokens.Add(newToken);
                else
                    parserState.MoveNextCharacter();
            }

            return tokens.ToArray();
        }

        /// <summary>
        /// Takes a checkpoint of consumed characters and on failure rewinds to it, so the caller
        /// advances one character from the original position.
        /// </summary>
        public bool ParseOrMoveBack(ParserState parserState, out ParsedToken parsedToken)
        {
            var numberOfConsumedCharacters = parserState.GetNumberOfConsumedCharacters();

            if (TryParse(parserState, out parsedToken))
                return true;

            parserState.MoveBackTo(numberOfConsumedCharacters);
            return false;
        }

        /// <summary>
        /// outToken is reset to an empty placeholder first, so a failed parse returns no partial
        /// data. Example: [[[SPLIT]]] yields name split with a null value, while [[[split:x]]]
        /// fails because a split name skips colon and value and the closing check then meets the
        /// colon.
        /// </summary>
        private bool TryParse(ParserState parserState, out ParsedToken outToken)
        {
            string tokenValue = null;
            outToken = new ParsedToken("", "", new List<TokenAffectedFragmentIndex>());

            var affectedFragmentIndexes = new List<TokenAffectedFragmentIndex>();
            // The first character's box anchors every line check of this attempt.
            Quadrilateral firstCharacterPos = parserState.CurrentCharacter.CharacterPosition;

            if (!TryParseOpeningSequence(parserState, affectedFragmentIndexes, firstCharacterPos))
                return false;

            if (!TryParseTokenName(parserState, affectedFragmentIndexes, firstCharacterPos, out var tokenName))
                return false;

            if (!IsSplitToken(tokenName))
            {
                if (!TryParseColon(parserState, affectedFragmentIndexes, firstCharacterPos))
                    return false;

                if (!TryParseTokenValue(parserState, affectedFragmentIndexes, firstCharacterPos, out tokenValue))
                    return false;
            }

            if (!TryParseClosingSequence(parserState, affectedFragmentIndexes, firstCharacterPos))
                return false;

            outToken = new ParsedToken(tokenName, tokenValue, affectedFragmentIndexes);
            return true;
        }

        /// <summary>
        /// Needs the first character of the opening sequence three times in a row on one line;
        /// other characters of the sequence string are not checked. A fourth repeat reaches the
        /// name parser, which fails, so with four opening characters the attempt from the first
        /// fails and the one from the second succeeds.
        /// </summary>
        public bool TryParseOpeningSequence(ParserState parserState, IList<TokenAffectedFragmentIndex> affectedFragmentIndexes,
            Quadrilateral firstCharacterPosition)
        {
            char matcher = _openingSequence.First();

            for (var i = 0; i < 3; i++)
            {
                if (IsCharacterOnNewLine(parserState.CurrentCharacter.CharacterPosition, firstCharacterPosition,
                    parserState.CurrentHeuristic))
                {
                    return false;
                }

                if (parserState.IsEndOfString || !parserState.CurrentCharacter.Content.Equals(matcher))
                    return false;

                parserState.UpdateIndexesAndMoveNext(affectedFragmentIndexes);
            }

            return true;
        }

        /// <summary>
        /// Collects name characters until a colon, returned without consuming it, or a closing
        /// character, which ends the name only when it is split in any case, returned lowercased.
        /// Whitespace, an empty name before the colon, a new opening character or the end of text
        /// make the attempt fail. Backslash escapes are handled first, so an escaped colon becomes
        /// part of the name.
        /// </summary>
        public bool TryParseTokenName(ParserState parserState, IList<TokenAffectedFragmentIndex> affectedFragmentIndexes,
            Quadrilateral firstCharacterPosition, out string tokenName)
        {
            tokenName = null;
            var tokenNameBuilder = new StringBuilder();
            var nextCharacterIsEscaped = false;

            while (!parserState.IsEndOfString)
            {
                if (IsCharacterOnNewLine(parserState.CurrentCharacter.CharacterPosition, firstCharacterPosition,
                    parserState.CurrentHeuristic))
                {
                    return false;
                }

                if (TryParseBackSlash(parserState, affectedFragmentIndexes, tokenNameBuilder, ref nextCharacterIsEscaped) ||
                    TryParseEscapeCharacter(parserState, affectedFragmentIndexes, tokenNameBuilder, ref nextCharacterIsEscaped))
                {
                    continue;
                }

                if (_closingSequence.First().Equals(parserState.CurrentCharacter.Content))
                {
                    if (!IsSplitToken(tokenNameBuilder.ToString()))
                        return false;

                    tokenName = tokenNameBuilder.ToString().ToLower();
                    return true;
                }

                if (_openingSequence.First().Equals(parserState.CurrentCharacter.Content))
                {
                    // Steps back one character before failing; ParseOrMoveBack then rewinds to the
                    // start of the attempt anyway.
                    parserState.MovePreviousCharacter();
                    return false;
                }

                if (char.IsWhiteSpace(parserState.CurrentCharacter.Content))
                    return false;

                if (':'.Equals(parserState.CurrentCharacter.Content))
                {
                    if (tokenNameBuilder.Length == 0)
                        return false;

                    tokenName = tokenNameBuilder.ToString();
                    return true;
                }

                nextCharacterIsEscaped = false;
                tokenNameBuilder.Append(parserState.CurrentCharacter.Content);
                parserState.UpdateIndexesAndMoveNext(affectedFragmentIndexes);
            }

            tokenName = null;
            return false;
        }

        /// <summary>
        /// Consumes the separating colon that TryParseTokenName left in place.
        /// </summary>
        private static bool TryParseColon(ParserState parserState, IList<TokenAffectedFragmentIndex> affectedFragmentIndexes,
            Quadrilateral firstCharacterPosition)
        {
            if (!':'.Equals(parserState.CurrentCharacter.Content))
                return false;

            if (IsCharacterOnNewLine(parserState.CurrentCharacter.CharacterPosition, firstCharacterPosition, parserState.CurrentHeuristic))
            {
                return false;
            }

            parserState.UpdateIndexesAndMoveNext(affectedFragmentIndexes);
            return true;
        }

        /// <summary>
        /// Unlike the name, the value may contain spaces and unescaped colons; it ends at the first
        /// closing character, which is left for TryParseClosingSequence, and an empty value fails.
        /// Example: Report: Q3 is accepted whole.
        /// </summary>
        public bool TryParseTokenValue(ParserState parserState, IList<TokenAffectedFragmentIndex> affectedFragmentIndexes,
            Quadrilateral firstCharacterPosition, out string tokenValue)
        {
            tokenValue = null;
            var tokenValueBuilder = new StringBuilder();
            var nextCharacterIsEscaped = false;

            while (!parserState.IsEndOfString)
            {
                if (IsCharacterOnNewLine(parserState.CurrentCharacter.CharacterPosition, firstCharacterPosition,
                    parserState.CurrentHeuristic))
                {
                    return false;
                }

                if (TryParseBackSlash(parserState, affectedFragmentIndexes, tokenValueBuilder, ref nextCharacterIsEscaped) ||
                    TryParseEscapeCharacter(parserState, affectedFragmentIndexes, tokenValueBuilder, ref nextCharacterIsEscaped))
                    continue;


                if (_openingSequence.First().Equals(parserState.CurrentCharacter.Content))
                {
                    parserState.MovePreviousCharacter();
                    return false;
                }

                if (_closingSequence.First().Equals(parserState.CurrentCharacter.Content))
                {
                    if (tokenValueBuilder.Length == 0)
                        return false;

                    tokenValue = tokenValueBuilder.ToString();
                    return true;
                }

                nextCharacterIsEscaped = false;
                tokenValueBuilder.Append(parserState.CurrentCharacter.Content);
                parserState.UpdateIndexesAndMoveNext(affectedFragmentIndexes);
            }

            tokenValue = null;
            return false;
        }

        /// <summary>
        /// Mirrors the opening check with the closing sequence's first character; a shorter run
        /// such as two closing characters fails the token.
        /// </summary>
        public bool TryParseClosingSequence(ParserState parserState, IList<TokenAffectedFragmentIndex> affectedFragmentIndexes,
            Quadrilateral firstCharacterPosition)
        {
            char matcher = _closingSequence.First();

            for (var i = 0; i < 3; i++)
            {
                if (IsCharacterOnNewLine(parserState.CurrentCharacter.CharacterPosition, firstCharacterPosition,
                    parserState.CurrentHeuristic))
                {
                    return false;
                }

                if (parserState.IsEndOfString || !parserState.CurrentCharacter.Content.Equals(matcher))
                    return false;

                parserState.UpdateIndexesAndMoveNext(affectedFragmentIndexes);
            }

            return true;
        }

        /// <summary>
        /// A backslash is always consumed and recorded. The first one only marks the next character
        /// as escaped; a second one in a row appends a single backslash, so two backslashes yield
        /// one.
        /// </summary>
        private static bool TryParseBackSlash(ParserState parserState,
            IList<TokenAffectedFragmentIndex> affectedFragmentIndexes,
            StringBuilder stringBuilder, ref bool nextCharacterIsEscaped)
        {
            if (!parserState.CurrentCharacter.Content.Equals('\\'))
            {
                return false;
            }

            if (nextCharacterIsEscaped)
            {
                stringBuilder.Append('\\');
                nextCharacterIsEscaped = false;
            }
            else
            {
                nextCharacterIsEscaped = true;
            }

            parserState.UpdateIndexesAndMoveNext(affectedFragmentIndexes);
            return true;
        }

        /// <summary>
        /// Appends the escaped character alone when it is in EscapableCharacters and with its
        /// backslash otherwise, then consumes it. Example: backslash-colon gives a colon, while
        /// backslash-n keeps both characters.
        /// </summary>
        private static bool TryParseEscapeCharacter(ParserState parserState,
            IList<TokenAffectedFragmentIndex> affectedFragmentIndexes,
            StringBuilder stringBuilder, ref bool nextCharacterIsEscaped)
        {
            if (!nextCharacterIsEscaped)
                return false;

            char character = parserState.CurrentCharacter.Content;

            string characterToAppend = EscapableCharacters.Contains(character)
                ? character.ToString()
                : @"\" + character;

            nextCharacterIsEscaped = false;
            stringBuilder.Append(characterToAppend);
            parserState.UpdateIndexesAndMoveNext(affectedFragmentIndexes);
            return true;
        }

        /// <summary>
        /// Case-insensitive under the invariant culture, so Split and SPLIT both match.
        /// </summary>
        private static bool IsSplitToken(string str)
        {
            return string.Equals(str, "split", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// A default first position disables the check. Otherwise the current box is on another
        /// line when its bottom-left Y differs by more than the heuristic, or, on the same line,
        /// when its bottom-left X lies left of the first one. Example: heuristic 12, first Y 700
        /// and current Y 686 give 14 &gt; 12, a new line; current Y 695 with X 90 against 100 also
        /// counts. Characters of one fragment share a box and never trigger it.
        /// </summary>
        private static bool IsCharacterOnNewLine(Quadrilateral currentCharacterPosition, Quadrilateral firstCharacterPosition,
            double heuristic)
        {
            if (firstCharacterPosition.Equals(new Quadrilateral()))
                return false;

            if (!(Math.Abs(currentCharacterPosition.BottomLeft.Y - firstCharacterPosition.BottomLeft.Y) > heuristic))
            {
                return currentCharacterPosition.BottomLeft.X < firstCharacterPosition.BottomLeft.X;
            }

            return true;
        }
    }
}
