// Stand-in for the geometry types of the commercial PdfToolbox SDK (not served): plain value types.
namespace PdfTools.FourHeights.PdfToolbox.Geometry.Real
{
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }
}
