/*
 * Stand-in for the Patagames Pdfium.Net SDK: the enumerations of namespace Patagames.Pdf.Enums,
 * with the values the code names. Where pdfium has the same value its number is used.
 */
using System;

namespace Patagames.Pdf.Enums
{
    /// <summary>Page rotation in quarter turns clockwise (pdfium's 0..3).</summary>
    public enum PageRotate { Normal = 0, Rotate90 = 1, Rotate180 = 2, Rotate270 = 3 }

    /// <summary>Render flags; the values are pdfium's, except FPDF_THUMBNAIL, which pdfium does not know.</summary>
    [Flags]
    public enum RenderFlags
    {
        None = 0,
        FPDF_ANNOT = 0x01,
        FPDF_LCD_TEXT = 0x02,
        FPDF_NO_CATCH = 0x100,
        FPDF_PRINTING = 0x800,
        /// <summary>Marks a thumbnail render; passes nothing to pdfium.</summary>
        FPDF_THUMBNAIL = 0x10000,
    }

    /// <summary>How a document is saved (pdfium's FPDF_NO_INCREMENTAL).</summary>
    public enum SaveFlags { NoIncremental = 2 }

    /// <summary>What flattening keeps (pdfium's FLAT_NORMALDISPLAY).</summary>
    public enum FlattenFlags { NormalDisplay = 0 }

    /// <summary>Blend modes.</summary>
    public enum BlendTypes { FXDIB_BLEND_MULTIPLY = 1 }

    /// <summary>Border effects of an annotation (/BE /S).</summary>
    public enum BorderEffects { None = 0 }

    /// <summary>Intents of a free text annotation; the name is the /IT value.</summary>
    public enum AnnotationIntent { FreeTextTypeWriter = 2 }

    /// <summary>Appearance streams (pdfium's FPDF_ANNOT_APPEARANCEMODE_*).</summary>
    public enum AppearanceStreamModes { Normal = 0 }

    /// <summary>Font character sets (pdfium's FXFONT_*_CHARSET).</summary>
    public enum FontCharSet { DEFAULT_CHARSET = 1 }

    /// <summary>Text rendering modes (pdfium's FPDF_TEXTRENDERMODE_*).</summary>
    public enum TextRenderingModes { Fill = 0 }

    /// <summary>Text alignment (/Q); Left and AlignLeft are the same.</summary>
    public enum JustifyTypes { Left = 0, AlignLeft = 0 }

    /// <summary>Relationship of an annotation to the one in /IRT; the name is the /RT value.</summary>
    public enum RelationTypes { Group = 1 }
}
