// Stand-in for the document model of the commercial PdfToolbox SDK (not served).
// Reads pages and their operations through PdfPig; copies pages and document data and writes
// new pages through PDFsharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using PdfTools.FourHeights.PdfToolbox.Geometry.Real;
using PigDocument = UglyToad.PdfPig.PdfDocument;
using SharpDocument = PdfSharp.Pdf.PdfDocument;

namespace PdfTools.FourHeights.PdfToolbox.Pdf
{
    public struct Conformance
    {
        public Conformance(int version)
        {
            Version = version;
        }

        /// <summary>PDF version times ten, as 17 for PDF 1.7.</summary>
        public int Version { get; }
    }

    public class PageCopyOptions
    {
    }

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

    public class Page
    {
        internal Page(Document document, UglyToad.PdfPig.Content.Page pigPage, PdfPage sharpPage)
        {
            Size = new Size(pigPage.MediaBox.Bounds.Width, pigPage.MediaBox.Bounds.Height);
            Content = new Content.Content(this, pigPage);
            SharpPage = sharpPage;
        }

        private Page(Size size, PdfPage sourcePage)
        {
            Size = size;
            Content = new Content.Content(null, null);
            SourcePage = sourcePage;
        }

        public Size Size { get; }
        public Content.Content Content { get; }
        internal PdfPage SharpPage { get; }

        /// <summary>The page of another document that this page is a copy of.</summary>
        internal PdfPage SourcePage { get; }

        public static Page Create(Document document, Size size)
        {
            return new Page(size, null);
        }

        internal static Page CopyOf(Page page)
        {
            return new Page(page.Size, page.SharpPage ?? page.SourcePage);
        }
    }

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

    public class Metadata
    {
        internal Metadata(PdfDictionary info, PdfItem stream)
        {
            Info = info;
            Stream = stream;
        }

        internal PdfDictionary Info { get; }
        internal PdfItem Stream { get; }

        public static Metadata Copy(Document document, Metadata metadata)
        {
            return new Metadata((PdfDictionary)ObjectCopy.Copy(document, metadata.Info), ObjectCopy.Copy(document, metadata.Stream));
        }
    }

    public class FileReference
    {
        internal FileReference(PdfItem item)
        {
            Item = item;
        }

        internal PdfItem Item { get; }

        public static FileReference Copy(Document document, FileReference fileReference)
        {
            return new FileReference(ObjectCopy.Copy(document, fileReference.Item));
        }
    }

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

    /// <summary>Deep copy of a PDF object into another document.</summary>
    internal static class ObjectCopy
    {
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

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Navigation
{
    public class ViewerSettings
    {
        internal ViewerSettings(PdfItem pageMode, PdfItem pageLayout, PdfItem preferences)
        {
            PageMode = pageMode;
            PageLayout = pageLayout;
            Preferences = preferences;
        }

        internal PdfItem PageMode { get; }
        internal PdfItem PageLayout { get; }
        internal PdfItem Preferences { get; }

        public static ViewerSettings Copy(Document document, ViewerSettings settings)
        {
            return new ViewerSettings(settings.PageMode, settings.PageLayout, ObjectCopy.Copy(document, settings.Preferences));
        }
    }
}
