/*
 * Lets sets and dictionaries treat two indexes with equal element and fragment numbers as the same
 * entry.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser.UserTokenParser
{
    public class TokenAffectedFragmentIndexComparer : IEqualityComparer<TokenAffectedFragmentIndex>
    {
        public bool Equals(TokenAffectedFragmentIndex x, TokenAffectedFragmentIndex y)
        {
            return x.TextElementIndex == y.TextElementIndex && x.TextFragmentIndex == y.TextFragmentIndex;
        }

        public int GetHashCode(TokenAffectedFragmentIndex obj)
        {
            // Multiplication binds before XOR: for element 1 and fragment 2 the hash is 397 ^ 2 =
            // 399.
            return obj.TextElementIndex * 397 ^ obj.TextFragmentIndex;
        }
    }
}
