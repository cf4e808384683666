// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Pdf;

namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    public class FileReferenceList : IEnumerable<FileReference>
    {
        private readonly List<FileReference> _files;

        internal FileReferenceList(IEnumerable<PdfItem> items)
        {
            _files = items.Select(item => new FileReference(item)).ToList();
        }

        public void Add(FileReference fileReference) => _files.Add(fileReference);
        public IEnumerator<FileReference> GetEnumerator() => _files.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
