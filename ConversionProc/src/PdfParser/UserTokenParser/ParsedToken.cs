/*
 * Describes one token found in a PDF: its name, an optional value, and the text fragments it
 * covers; the list passed in is stored as is, not copied.
 */
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Conversion.Processing.PdfToolsProcessing.PdfParser.UserTokenParser
{
    public class ParsedToken
    {
        public ParsedToken(string name, string value, List<TokenAffectedFragmentIndex> affectedFragmentIndexes)
        {
            Name = name;
            Value = value;
            AffectedFragmentIndexes = affectedFragmentIndexes;
        }

        public string Name { get; }
        public string Value { get; }
        public List<TokenAffectedFragmentIndex> AffectedFragmentIndexes { get; }

        /// <summary>
        /// True only for a null value and the name split in any letter case, such as "SPLIT"; a
        /// split name with any value, even an empty string, is not a split token.
        /// </summary>
        public bool IsSplitToken => Value == null && string.Equals(Name, "split", StringComparison.InvariantCultureIgnoreCase);
    }
}
