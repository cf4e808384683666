// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using UglyToad.PdfPig.Graphics.Operations;
using UglyToad.PdfPig.Graphics.Operations.SpecialGraphicsState;
using UglyToad.PdfPig.Graphics.Operations.TextObjects;
using UglyToad.PdfPig.Graphics.Operations.TextState;
using PigPage = UglyToad.PdfPig.Content.Page;

namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    public class Content
    {
        private readonly PigPage _pigPage;
        private List<ContentElement> _extracted;

        internal Content(Page page, PigPage pigPage)
        {
            SourcePage = page;
            _pigPage = pigPage;
        }

        /// <summary>
        /// The input page whose resources the written elements use.
        /// </summary>
        internal Page SourcePage { get; set; }

        internal List<ContentElement> Written { get; } = new List<ContentElement>();

        internal List<ContentElement> Extract()
        {
            return _extracted ??= _pigPage == null ? new List<ContentElement>() : Build(_pigPage).ToList();
        }

        /// <summary>
        /// A text element starts with the text state in force at its BT, so that it shows the same
        /// when the elements before it are left out. A text-showing operation that shows no letter
        /// is no fragment, and a form's text-showing operations take their letters' text sequences.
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
}
