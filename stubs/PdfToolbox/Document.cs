// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using PigDocument = UglyToad.PdfPig.PdfDocument;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    /// <summary>
    /// Opens an input PDF over the same bytes twice, reading page content with PdfPig and objects
    /// with PDFsharp, and builds an output PDF through PDFsharp. Pages added to an output document
    /// are written as they are added. The associated and embedded files gathered in the two lists
    /// go into the catalog only on disposal, just before the save to the output stream.
    /// </summary>
    public class Document : IDisposable
    {
        private readonly Stream _output;
        private readonly PigDocument _pigDocument;

        private Document(SharpDocument sharpDocument, PigDocument pigDocument, Stream output)
        {
            Sharp = sharpDocument;
            _pigDocument = pigDocument;
            _output = output;
            Pages = new PageList(this);
            AssociatedFiles = new FileReferenceList(ReadArray(Sharp.Internals.Catalog, "/AF"));
            var embeddedFiles = (Sharp.Internals.Catalog.Elements.GetDictionary("/Names"))?.Elements.GetDictionary("/EmbeddedFiles");
            PlainEmbeddedFiles = new FileReferenceList(ReadArray(embeddedFiles, "/Names").Where((_, i) => i % 2 == 1));
        }

        internal SharpDocument Sharp { get; }

        public Conformance? Conformance => _pigDocument == null ? null : new Conformance(Sharp.Version);
        public PageList Pages { get; }
        public FileReferenceList AssociatedFiles { get; }
        public FileReferenceList PlainEmbeddedFiles { get; }

        public Content.IccBasedColorSpace OutputIntent
        {
            get => CatalogItem("/OutputIntents") is { } item ? new Content.IccBasedColorSpace(item) : null;
            set => Sharp.Internals.Catalog.Elements["/OutputIntents"] = value?.Item;
        }

        public Metadata Metadata
        {
            get => new Metadata(Sharp.Info, CatalogItem("/Metadata"));
            set
            {
                foreach (var key in value.Info.Elements.Keys)
                    Sharp.Info.Elements[key] = value.Info.Elements[key];
                if (value.Stream != null)
                    Sharp.Internals.Catalog.Elements["/Metadata"] = value.Stream;
            }
        }

        public Navigation.ViewerSettings ViewerSettings
        {
            get => new Navigation.ViewerSettings(CatalogItem("/PageMode"), CatalogItem("/PageLayout"), CatalogItem("/ViewerPreferences"));
            set
            {
                foreach (var (key, item) in new[] { ("/PageMode", value.PageMode), ("/PageLayout", value.PageLayout), ("/ViewerPreferences", value.Preferences) })
                    if (item != null)
                        Sharp.Internals.Catalog.Elements[key] = item;
            }
        }

        /// <summary>
        /// The password is ignored in this stub, so it is never used to open an encrypted input,
        /// whereas the SDK opens encrypted files with it.
        /// </summary>
        public static Document Open(Stream stream, string password)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            var bytes = data.ToArray();
            var pig = PigDocument.Open(bytes);
            var sharp = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Import);
            var document = new Document(sharp, pig, null);
            for (var i = 0; i < sharp.PageCount; i++)
                document.Pages.Items.Add(new Page(document, pig.GetPage(i + 1), sharp.Pages[i]));
            return document;
        }

        /// <summary>
        /// The encryption argument is ignored here and the output is always written unencrypted,
        /// whereas the SDK encrypts it with the given parameters.
        /// </summary>
        public static Document Create(Stream stream, Conformance? conformance, object encryption)
        {
            var sharp = new SharpDocument();
            if (conformance.HasValue)
                sharp.Version = conformance.Value.Version;
            return new Document(sharp, null, stream);
        }

        internal PdfItem CatalogItem(string key)
        {
            return Sharp.Internals.Catalog.Elements[key];
        }

        private static IEnumerable<PdfItem> ReadArray(PdfDictionary dictionary, string key)
        {
            var item = dictionary?.Elements[key];
            if (item is PdfReference reference)
                item = reference.Value;
            return item is PdfArray array ? array.Elements.ToList() : Enumerable.Empty<PdfItem>();
        }

        internal void AddPage(Page page)
        {
            var source = page.SourcePage ?? page.Content.SourcePage?.SharpPage;
            var sharpPage = source != null ? Sharp.AddPage(source) : Sharp.AddPage();
            if (page.SourcePage != null)
                return;

            sharpPage.Width = PdfSharp.Drawing.XUnit.FromPoint(page.Size.Width);
            sharpPage.Height = PdfSharp.Drawing.XUnit.FromPoint(page.Size.Height);
            sharpPage.Contents.Elements.Clear();
            sharpPage.Contents.AppendContent().CreateStream(page.Content.Write());
        }

        public void Dispose()
        {
            if (_output != null)
            {
                WriteFileReferences();
                Sharp.Save(_output, false);
            }

            _pigDocument?.Dispose();
        }

        private void WriteFileReferences()
        {
            var catalog = Sharp.Internals.Catalog;
            if (AssociatedFiles.Any())
                catalog.Elements["/AF"] = ToArray(AssociatedFiles.Select(file => file.Item));
            if (!PlainEmbeddedFiles.Any())
                return;

            var names = catalog.Elements.GetDictionary("/Names") ?? new PdfDictionary(Sharp);
            catalog.Elements["/Names"] = names;
            var tree = new PdfDictionary(Sharp);
            tree.Elements["/Names"] = ToArray(PlainEmbeddedFiles.SelectMany(file =>
                new[] { file.Item is PdfDictionary spec ? spec.Elements["/F"] ?? new PdfString("file") : new PdfString("file"), file.Item }));
            names.Elements["/EmbeddedFiles"] = tree;
        }

        private PdfArray ToArray(IEnumerable<PdfItem> items)
        {
            var array = new PdfArray(Sharp);
            foreach (var item in items)
                array.Elements.Add(item);
            return array;
        }
    }
}
