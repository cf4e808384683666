/*
 * Walks a page's characters across content elements as a cursor for UserTokenParser, skipping
 * non-text and empty elements, counting consumed characters so a failed parse can rewind, and
 * recording which element and fragment pairs a token touched. The element index it records is the
 * position in the given list, which PdfParser later matches against its own loop index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser.UserTokenParser
{
    public class ParserState
    {
        private readonly List<ParserStateContentElement> _parserStateContentElements;
        private int _contentElementIndex;
        private int _characterIndex;
        /// <summary>
        /// Counts forward moves; MoveBackTo uses it as a checkpoint.
        /// </summary>
        private int _numConsumedCharacters;

        /// <summary>
        /// An empty list sets end-of-string at once and leaves the list null; otherwise the cursor
        /// starts at element 0, character 0, jumping to the first non-empty text element when
        /// element 0 is not text.
        /// </summary>
        public ParserState(List<ParserStateContentElement> parserStateContentElements)
        {
            if (parserStateContentElements.Count < 1)
            {
                IsEndOfString = true;
                return;
            }

            _parserStateContentElements = parserStateContentElements;
            _numConsumedCharacters = 0;

            if (!_parserStateContentElements[_contentElementIndex].IsTextElement)
                GoToNextTextElement();
        }

        /// <summary>
        /// Line height used by the new-line check; 0 when no character is consumable.
        /// </summary>
        public double CurrentHeuristic => CurrentCharacter.FragmentLineHeight;
        public bool IsInConsumableTextState => !IsEndOfString && _parserStateContentElements[_contentElementIndex].IsTextElement
            && _characterIndex < _parserStateContentElements[_contentElementIndex].Content.Count;

        public bool IsEndOfString { get; private set; }

        /// <summary>
        /// Outside consumable text it returns a fresh character with Content '\0',
        /// TextFragmentIndex -1 and a default position, so callers can read it without bounds
        /// checks.
        /// </summary>
        public ParserStateCharacter CurrentCharacter => IsInConsumableTextState ?
            _parserStateContentElements[_contentElementIndex].Content[_characterIndex] : new ParserStateCharacter();

        /// <summary>
        /// Searches from the current element inclusive, so a non-empty current text element is kept
        /// but its character index is reset to 0; with none left, end-of-string is set.
        /// </summary>
        public void GoToNextTextElement()
        {
            for (var i = _contentElementIndex; i < _parserStateContentElements.Count; i++)
            {
                if (_parserStateContentElements[i].IsTextElement && _parserStateContentElements[i].Content.Count > 0)
                {
                    _contentElementIndex = i;
                    _characterIndex = 0;
                    return;
                }
            }

            IsEndOfString = true;
        }

        /// <summary>
        /// Stepping past the last character moves to the next element whatever its type, leaving
        /// the skip to the caller; stepping past the last element sets end-of-string without
        /// counting the move.
        /// </summary>
        public void MoveNextCharacter()
        {
            _characterIndex++;
            if (_characterIndex >= (_parserStateContentElements[_contentElementIndex].Content?.Count ?? 0))
            {
                _contentElementIndex++;
                _characterIndex = 0;
                if (_contentElementIndex == _parserStateContentElements.Count)
                {
                    IsEndOfString = true;
                    return;
                }
            }

            _numConsumedCharacters++;
        }

        public void UpdateIndexesAndMoveNext(IList<TokenAffectedFragmentIndex> affectedFragmentIndexes)
        {
            UpdateAffectedFragmentIndexes(affectedFragmentIndexes);
            MoveNextCharacter();
        }

        /// <summary>
        /// Reverses one move: back within the element, or to the last character of the previous
        /// element (0 if it has none); at the very start nothing changes. End-of-string is not
        /// cleared.
        /// </summary>
        public void MovePreviousCharacter()
        {
            if (_characterIndex > 0)
            {
                _characterIndex--;
                _numConsumedCharacters--;
                return;
            }

            if (_contentElementIndex <= 0)
                return;

            _contentElementIndex--;
            _characterIndex = Math.Max((_parserStateContentElements[_contentElementIndex].Content?.Count ?? 0) - 1, 0);
            _numConsumedCharacters--;
        }

        /// <summary>
        /// Rewinds to a count taken earlier from GetNumberOfConsumedCharacters; negative or not yet
        /// reached counts are ignored.
        /// </summary>
        public void MoveBackTo(int numberOfConsumedCharacters)
        {
            if (numberOfConsumedCharacters < 0 || _numConsumedCharacters < numberOfConsumedCharacters)
                return;

            while (_numConsumedCharacters != numberOfConsumedCharacters)
                MovePreviousCharacter();
        }

        /// <summary>
        /// Records the current character's element and fragment; a pair already present by
        /// TokenAffectedFragmentIndexComparer is not added again.
        /// </summary>
        private void UpdateAffectedFragmentIndexes(IList<TokenAffectedFragmentIndex> affectedFragmentIndexes)
        {
            var tokenAffectedFragmentIndex = new TokenAffectedFragmentIndex
            {
                TextElementIndex = _contentElementIndex,
                TextFragmentIndex = CurrentCharacter.TextFragmentIndex
            };

            if (!affectedFragmentIndexes.Contains(tokenAffectedFragmentIndex, new TokenAffectedFragmentIndexComparer()))
                affectedFragmentIndexes.Add(tokenAffectedFragmentIndex);
        }

        public int GetNumberOfConsumedCharacters()
        {
            return _numConsumedCharacters;
        }
    }
}
