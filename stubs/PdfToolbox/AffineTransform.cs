// Stand-in for the geometry types of the commercial PdfToolbox SDK (not served): plain value types.
namespace PdfTools.FourHeights.PdfToolbox.Geometry.Real
{
    /// <summary>
    /// Maps x to a*x + c*y + e and y to b*x + d*y + f.
    /// </summary>
    public struct AffineTransform
    {
        private readonly double _a, _b, _c, _d, _e, _f;

        public AffineTransform(double a, double b, double c, double d, double e, double f)
        {
            _a = a; _b = b; _c = c; _d = d; _e = e; _f = f;
        }

        public static AffineTransform Identity => new AffineTransform(1, 0, 0, 1, 0, 0);

        public Quadrilateral TransformRectangle(Rectangle rectangle)
        {
            return new Quadrilateral(new Point(_a * rectangle.Left + _c * rectangle.Bottom + _e,
                _b * rectangle.Left + _d * rectangle.Bottom + _f));
        }
    }
}
