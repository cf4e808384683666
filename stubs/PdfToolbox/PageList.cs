// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    public class PageList : IEnumerable<Page>
    {
        private readonly Document _document;

        internal PageList(Document document)
        {
            _document = document;
        }

        internal List<Page> Items { get; } = new List<Page>();

        public int Count => Items.Count;
        public Page this[int index] => Items[index];

        public void Add(Page page)
        {
            _document?.AddPage(page);
            Items.Add(page);
        }

        public void AddRange(PageList pages)
        {
            foreach (var page in pages)
                Add(page);
        }

        public PageList GetRange(int index, int count)
        {
            var range = new PageList(null);
            range.Items.AddRange(Items.GetRange(index, count));
            return range;
        }

        public static PageList Copy(Document document, PageList pages, PageCopyOptions options)
        {
            var copies = new PageList(null);
            copies.Items.AddRange(pages.Select(Page.CopyOf));
            return copies;
        }

        public IEnumerator<Page> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
