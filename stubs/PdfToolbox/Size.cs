// Stand-in for the geometry types of the commercial PdfToolbox SDK (not served): plain value types.
namespace PdfTools.FourHeights.PdfToolbox.Geometry.Real
{
    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }
    }
}
