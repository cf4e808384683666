// Stand-in for the geometry types of the commercial PdfToolbox SDK (not served): plain value types.
namespace PdfTools.FourHeights.PdfToolbox.Geometry.Real
{
    public struct Quadrilateral
    {
        public Quadrilateral(Point bottomLeft)
        {
            BottomLeft = bottomLeft;
        }

        public Point BottomLeft { get; }
    }
}
