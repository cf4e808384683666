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

    public struct Quadrilateral
    {
        public Quadrilateral(Point bottomLeft)
        {
            BottomLeft = bottomLeft;
        }

        public Point BottomLeft { get; }
    }

    /// <summary>Maps x to a*x + c*y + e and y to b*x + d*y + f.</summary>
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
