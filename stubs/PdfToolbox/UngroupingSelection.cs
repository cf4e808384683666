// Stand-in for the content model of the commercial PdfToolbox SDK (not served).
// A text element is one BT…ET block of the page, a fragment one text-showing operation in it that
// shows letters; every other operation is an element of its own. Operations and letters come from
// PdfPig, the forms' operations from PDFsharp.
namespace PdfTools.FourHeights.PdfToolbox.Pdf.Content
{
    public enum UngroupingSelection
    {
        SafelyUngroupable
    }
}
