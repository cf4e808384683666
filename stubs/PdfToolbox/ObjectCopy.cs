// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using System.Collections.Generic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    /// <summary>
    /// Deep copy of a PDF object into another document.
    /// </summary>
    internal static class ObjectCopy
    {
        /// <summary>
        /// Deep-copies a PDF object into the target document. Each indirect object is added to the
        /// target and remembered for the length of one call, so shared or cyclic references map to
        /// a single copy, while items other than dictionaries, arrays and references come back as
        /// they are.
        /// </summary>
        public static PdfItem Copy(Document target, PdfItem item)
        {
            return Copy(target.Sharp, item, new Dictionary<PdfObject, PdfObject>());
        }

        private static PdfItem Copy(SharpDocument target, PdfItem item, Dictionary<PdfObject, PdfObject> copied)
        {
            if (item is PdfReference reference)
            {
                if (!copied.TryGetValue(reference.Value, out var known))
                {
                    known = CopyObject(target, reference.Value, copied, true);
                }
                return known.Reference;
            }

            return item is PdfDictionary || item is PdfArray ? CopyObject(target, (PdfObject)item, copied, false) : item;
        }

        private static PdfObject CopyObject(SharpDocument target, PdfObject item, Dictionary<PdfObject, PdfObject> copied, bool indirect)
        {
            PdfObject copy = item is PdfArray ? new PdfArray(target) : new PdfDictionary(target);
            if (indirect)
            {
                target.Internals.AddObject(copy);
                copied[item] = copy;
            }

            if (item is PdfArray array)
            {
                foreach (var element in array.Elements)
                    ((PdfArray)copy).Elements.Add(Copy(target, element, copied));
            }
            else if (item is PdfDictionary dictionary)
            {
                var dictionaryCopy = (PdfDictionary)copy;
                foreach (var key in dictionary.Elements.Keys)
                    dictionaryCopy.Elements[key] = Copy(target, dictionary.Elements[key], copied);
                if (dictionary.Stream != null)
                    dictionaryCopy.CreateStream(dictionary.Stream.Value);
            }

            return copy;
        }
    }
}
