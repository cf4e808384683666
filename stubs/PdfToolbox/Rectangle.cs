// Stand-in for the geometry types of the commercial PdfToolbox SDK (not served): plain value types.
namespace PdfTools.FourHeights.PdfToolbox.Geometry.Real
{
    public struct Rectangle
    {
        public Rectangle(double left, double bottom)
        {
            Left = left;
            Bottom = bottom;
        }

        public double Left { get; }
        public double Bottom { get; }
    }
}
