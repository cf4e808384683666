// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using PdfTools.FourHeights.PdfToolbox.Geometry.Real;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using UglyToad.PdfPig.Graphics.Operations;
using UglyToad.PdfPig.Graphics.Operations.General;
using UglyToad.PdfPig.Graphics.Operations.SpecialGraphicsState;
using UglyToad.PdfPig.Graphics.Operations.TextObjects;
using UglyToad.PdfPig.Graphics.Operations.TextShowing;
using UglyToad.PdfPig.Graphics.Operations.TextState;
using PigLetter = UglyToad.PdfPig.Content.Letter;
using PigPage = UglyToad.PdfPig.Content.Page;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    public enum UngroupingSelection
    {
        SafelyUngroupable
    }

    public class Content
    {
        private readonly PigPage _pigPage;
        private List<ContentElement> _extracted;

        internal Content(Page page, PigPage pigPage)
        {
            SourcePage = page;
            _pigPage = pigPage;
        }

        /// <summary>The input page whose resources the written elements use.</summary>
        internal Page SourcePage { get; set; }

        internal List<ContentElement> Written { get; } = new List<ContentElement>();

        internal List<ContentElement> Extract()
        {
            return _extracted ??= _pigPage == null ? new List<ContentElement>() : Build(_pigPage).ToList();
        }

        /// <summary>
        /// A text element starts with the text state in force at its BT, so that it shows the same
        /// when the elements before it are left out. A text-showing operation that shows no letter is
        /// no fragment, and a form's text-showing operations take their letters' text sequences.
        /// </summary>
        private IEnumerable<ContentElement> Build(PigPage page)
        {
            var letters = page.Letters.ToLookup(letter => letter.TextSequence);
            var textSequence = 0;
            var textState = new Dictionary<Type, IGraphicsStateOperation>();
            var savedTextStates = new Stack<Dictionary<Type, IGraphicsStateOperation>>();
            List<IGraphicsStateOperation> block = null;
            var fragments = new List<TextFragment>();

            foreach (var operation in page.Operations)
            {
                if (operation is Push)
                    savedTextStates.Push(new Dictionary<Type, IGraphicsStateOperation>(textState));
                else if (operation is Pop && savedTextStates.Count > 0)
                    textState = savedTextStates.Pop();
                else if (operation.GetType().Namespace == typeof(SetFontAndSize).Namespace)
                    textState[operation.GetType()] = operation;
                else if (operation is InvokeNamedXObject form)
                    textSequence += CountTextShowings(SourcePage.SharpPage.Elements.GetDictionary("/Resources"), form.Name.Data);

                if (operation is BeginText)
                {
                    block = new List<IGraphicsStateOperation> { operation };
                    block.AddRange(textState.Values);
                    fragments = new List<TextFragment>();
                    continue;
                }

                if (block == null)
                {
                    yield return new ContentElement(this, new[] { operation });
                    continue;
                }

                block.Add(operation);
                if (IsTextShowing(operation.Operator) && letters[++textSequence].Any())
                    fragments.Add(new TextFragment(operation, letters[textSequence].ToList()));
                if (!(operation is EndText))
                    continue;

                yield return fragments.Count > 0 ? new TextElement(this, block, new Text(fragments)) : new ContentElement(this, block);
                block = null;
            }
        }

        private static bool IsTextShowing(string operatorName)
        {
            return operatorName is "Tj" or "TJ" or "'" or "\"";
        }

        /// <summary>
        /// Counts the text-showing operations of the named form and of the forms that it draws.
        /// </summary>
        private static int CountTextShowings(PdfDictionary resources, string name)
        {
            var form = resources?.Elements.GetDictionary("/XObject")?.Elements.GetDictionary("/" + name);
            if (form?.Elements.GetName("/Subtype") != "/Form")
                return 0;

            var formResources = form.Elements.GetDictionary("/Resources") ?? resources;
            return ContentReader.ReadContent(form.Stream.UnfilteredValue).OfType<COperator>().Sum(operation =>
                operation.Name == "Do" && operation.Operands.Count > 0 && operation.Operands[0] is CName formName
                    ? CountTextShowings(formResources, formName.Name.TrimStart('/'))
                    : IsTextShowing(operation.Name) ? 1 : 0);
        }

        internal byte[] Write()
        {
            using (var stream = new MemoryStream())
            {
                foreach (var element in Written)
                    element.Write(stream);
                return stream.ToArray();
            }
        }
    }

    public class ContentElement
    {
        internal ContentElement(Content source, IEnumerable<IGraphicsStateOperation> operations)
        {
            Source = source;
            Operations = operations.ToList();
        }

        internal Content Source { get; }
        internal List<IGraphicsStateOperation> Operations { get; }

        public static ContentElement Copy(Document document, ContentElement element)
        {
            return element is TextElement text
                ? new TextElement(element.Source, element.Operations, new Text(text.Text.Fragments))
                : new ContentElement(element.Source, element.Operations);
        }

        internal virtual void Write(Stream stream)
        {
            foreach (var operation in Operations)
                operation.Write(stream);
        }
    }

    public class TextElement : ContentElement
    {
        internal TextElement(Content source, IEnumerable<IGraphicsStateOperation> operations, Text text)
            : base(source, operations)
        {
            Text = text;
        }

        public Text Text { get; }

        /// <summary>A removed fragment is replaced by a move of the text position by its advance.</summary>
        internal override void Write(Stream stream)
        {
            foreach (var operation in Operations)
            {
                var fragment = Text.Removed.FirstOrDefault(removed => removed.Operation == operation);
                if (fragment == null)
                    operation.Write(stream);
                else
                    fragment.WriteAdvance(stream);
            }
        }
    }

    /// <summary>A form; this stand-in does not ungroup, so no page holds one.</summary>
    public class GroupElement : ContentElement
    {
        private GroupElement(Content source) : base(source, Enumerable.Empty<IGraphicsStateOperation>())
        {
        }

        public Group Group { get; } = new Group();

        public static GroupElement CopyWithoutContent(Document document, GroupElement element)
        {
            return new GroupElement(element.Source);
        }
    }

    public class Group
    {
        public Content Content { get; } = new Content(null, null);
    }

    public class Text
    {
        internal Text(IEnumerable<TextFragment> fragments)
        {
            Fragments = fragments.ToList();
        }

        internal List<TextFragment> Fragments { get; }
        internal List<TextFragment> Removed { get; } = new List<TextFragment>();

        public int Count => Fragments.Count;
        public TextFragment this[int index] => Fragments[index];

        public void RemoveAt(int index)
        {
            Removed.Add(Fragments[index]);
            Fragments.RemoveAt(index);
        }
    }

    public class TextFragment
    {
        private readonly List<PigLetter> _letters;

        internal TextFragment(IGraphicsStateOperation operation, List<PigLetter> letters)
        {
            Operation = operation;
            _letters = letters;
            Text = string.Concat(letters.Select(letter => letter.Value));
            FontSize = letters.Select(letter => letter.PointSize).DefaultIfEmpty().Max();
            Font = new Font(letters);
            BoundingBox = new Rectangle(letters.Min(l => l.StartBaseLine.X), letters.Min(l => l.StartBaseLine.Y));
        }

        internal IGraphicsStateOperation Operation { get; }

        public string Text { get; }
        public double FontSize { get; }
        public Font Font { get; }

        /// <summary>The bounding box is already in page coordinates.</summary>
        public AffineTransform Transform => AffineTransform.Identity;

        public Rectangle BoundingBox { get; }

        internal void WriteAdvance(Stream stream)
        {
            var advance = _letters.Count == 0 || FontSize <= 0
                ? 0
                : Math.Sqrt(Math.Pow(_letters.Last().EndBaseLine.X - _letters[0].StartBaseLine.X, 2) +
                            Math.Pow(_letters.Last().EndBaseLine.Y - _letters[0].StartBaseLine.Y, 2)) * 1000 / FontSize;
            var prefix = Operation switch
            {
                MoveToNextLineShowText _ => "T*\n",
                MoveToNextLineShowTextWithSpacing spacing => string.Format(CultureInfo.InvariantCulture,
                    "{0} Tw\n{1} Tc\nT*\n", spacing.WordSpacing, spacing.CharacterSpacing),
                _ => ""
            };
            var bytes = Encoding.ASCII.GetBytes(prefix + string.Format(CultureInfo.InvariantCulture, "[{0:0.###}] TJ\n", -advance));
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>Ascent and descent per unit of font size, measured on the fragment's glyphs.</summary>
    public class Font
    {
        internal Font(List<PigLetter> letters)
        {
            var sized = letters.Where(letter => letter.PointSize > 0).ToList();
            Ascent = sized.Select(l => (l.BoundingBox.Top - l.StartBaseLine.Y) / l.PointSize).DefaultIfEmpty().Max();
            Descent = sized.Select(l => (l.StartBaseLine.Y - l.BoundingBox.Bottom) / l.PointSize).DefaultIfEmpty().Max();
        }

        public double Ascent { get; }
        public double Descent { get; }
    }

    public class ContentExtractor : IEnumerable<ContentElement>
    {
        private readonly Content _content;

        public ContentExtractor(Content content)
        {
            _content = content;
        }

        public UngroupingSelection Ungrouping { get; set; }

        public IEnumerator<ContentElement> GetEnumerator() => _content.Extract().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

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

    public class IccBasedColorSpace
    {
        internal IccBasedColorSpace(PdfSharp.Pdf.PdfItem item)
        {
            Item = item;
        }

        internal PdfSharp.Pdf.PdfItem Item { get; }

        public static IccBasedColorSpace Copy(Document document, IccBasedColorSpace colorSpace)
        {
            return new IccBasedColorSpace(ObjectCopy.Copy(document, colorSpace.Item));
        }
    }
}
