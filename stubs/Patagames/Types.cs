/*
 * Stand-in for the Patagames Pdfium.Net SDK: the plain structures of namespace Patagames.Pdf
 * (rectangles, points and colours, laid out as pdfium's own).
 */
namespace Patagames.Pdf
{
    /// <summary>
    /// A rectangle in page space (points, origin at the bottom left): top is greater than bottom.
    /// Same layout as pdfium's FS_RECTF.
    /// </summary>
    public partial struct FS_RECTF
    {
        /// <summary>Left edge.</summary>
        public float left;
        /// <summary>Top edge.</summary>
        public float top;
        /// <summary>Right edge.</summary>
        public float right;
        /// <summary>Bottom edge.</summary>
        public float bottom;

        /// <summary>Creates a rectangle from its four edges.</summary>
        public FS_RECTF(float left, float top, float right, float bottom)
        {
            this.left = left; this.top = top; this.right = right; this.bottom = bottom;
        }
    }

    /// <summary>
    /// A point in page space.
    /// </summary>
    public partial struct FS_POINTF
    {
        /// <summary>Horizontal position.</summary>
        public float X;
        /// <summary>Vertical position.</summary>
        public float Y;

        /// <summary>Creates a point.</summary>
        public FS_POINTF(float x, float y) { X = x; Y = y; }
    }

    /// <summary>
    /// A colour with 0-255 channels and an alpha channel (255 = opaque).
    /// </summary>
    public partial struct FS_COLOR
    {
        /// <summary>Alpha, 0 (transparent) to 255 (opaque).</summary>
        public int A { get; set; }
        /// <summary>Red, 0 to 255.</summary>
        public int R { get; set; }
        /// <summary>Green, 0 to 255.</summary>
        public int G { get; set; }
        /// <summary>Blue, 0 to 255.</summary>
        public int B { get; set; }

        /// <summary>Creates an opaque colour.</summary>
        public FS_COLOR(int r, int g, int b) : this(255, r, g, b) { }

        /// <summary>Creates a colour with alpha.</summary>
        public FS_COLOR(int a, int r, int g, int b) { A = a; R = r; G = g; B = b; }

        /// <summary>Opaque teal (0, 128, 128).</summary>
        public static FS_COLOR Teal => new FS_COLOR(0, 128, 128);
        /// <summary>Fully transparent.</summary>
        public static FS_COLOR Transparent => new FS_COLOR(0, 255, 255, 255);
        /// <summary>Opaque white.</summary>
        public static FS_COLOR White => new FS_COLOR(255, 255, 255);
        /// <summary>Opaque black.</summary>
        public static FS_COLOR Black => new FS_COLOR(0, 0, 0);
    }
}
