/*
 * Stand-in for the Patagames Pdfium.Net SDK: the border wrappers of namespace
 * Patagames.Pdf.Net.Wrappers, plain values that an annotation reads when it writes its appearance.
 */
using Patagames.Pdf.Enums;

namespace Patagames.Pdf.Net.Wrappers
{
    /// <summary>
    /// The border style of an annotation (/BS).
    /// </summary>
    public partial class PdfBorderStyle
    {
        /// <summary>Border width in points.</summary>
        public float Width { get; set; } = 1;
    }

    /// <summary>
    /// The border effect of an annotation (/BE).
    /// </summary>
    public partial class PdfBorderEffect
    {
        /// <summary>The effect.</summary>
        public BorderEffects Effect { get; set; }

        /// <summary>Its intensity.</summary>
        public float Intensity { get; set; }
    }
}
