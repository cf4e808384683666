// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
using System;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    public class ContentGenerator : IDisposable
    {
        private readonly Content _content;

        public ContentGenerator(Content content, bool prepend)
        {
            _content = content;
        }

        public void AppendContentElement(ContentElement element)
        {
            _content.SourcePage ??= element.Source?.SourcePage;
            _content.Written.Add(element);
        }

        public void Dispose()
        {
        }
    }
}
