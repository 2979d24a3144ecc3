/*
 * Stand-in for the Patagames Pdfium.Net SDK: page objects (text, image), fonts and marked content.
 * Objects read from a page wrap pdfium's FPDF_PAGEOBJECT and are valid while the page stays loaded.
 * Text objects made with PdfTextObject.Create are kept as plain values; a free text annotation turns
 * them into glyph outlines for its appearance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.BasicTypes;

namespace Patagames.Pdf.Net
{
    /// <summary>
    /// An object of a page's content.
    /// </summary>
    public partial class PdfPageObject
    {
        private FS_COLOR fillColor = FS_COLOR.Black;

        /// <summary>The FPDF_PAGEOBJECT, or zero for an object not on a page.</summary>
        internal IntPtr Handle { get; private set; }

        internal static PdfPageObject FromHandle(IntPtr handle)
        {
            PdfPageObject obj;
            switch (Pdfium.FPDFPageObj_GetType(handle))
            {
                case Pdfium.FPDF_PAGEOBJ_TEXT: obj = new PdfTextObject(); break;
                case Pdfium.FPDF_PAGEOBJ_IMAGE: obj = new PdfImageObject(); break;
                default: obj = new PdfPageObject(); break;
            }
            obj.Handle = handle;
            return obj;
        }

        /// <summary>The fill colour.</summary>
        public FS_COLOR FillColor
        {
            get { return fillColor; }
            set
            {
                fillColor = value;
                if (Handle != IntPtr.Zero)
                    lock (Pdfium.Sync) Pdfium.FPDFPageObj_SetFillColor(Handle, (uint)value.R, (uint)value.G, (uint)value.B, (uint)value.A);
            }
        }

        /// <summary>The bounds of the object in page space.</summary>
        public FS_RECTF BoundingBox
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    Pdfium.FPDFPageObj_GetBounds(Handle, out float left, out float bottom, out float right, out float top);
                    return new FS_RECTF(left, top, right, bottom);
                }
            }
        }

        /// <summary>The marked-content sequences the object belongs to, read now.</summary>
        public PdfMarkedContentCollection MarkedContent
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    var marks = new PdfMarkedContentCollection();
                    int count = Handle == IntPtr.Zero ? 0 : Pdfium.FPDFPageObj_CountMarks(Handle);
                    for (int i = 0; i < count; i++)
                    {
                        IntPtr mark = Pdfium.FPDFPageObj_GetMark(Handle, (ulong)i);
                        if (mark != IntPtr.Zero) marks.Add(new PdfMarkedContent(mark));
                    }
                    return marks;
                }
            }
        }
    }

    /// <summary>
    /// An image object.
    /// </summary>
    public partial class PdfImageObject : PdfPageObject { }

    /// <summary>
    /// A text object.
    /// </summary>
    public partial class PdfTextObject : PdfPageObject
    {
        private TextRenderingModes renderMode;

        internal string Text { get; private set; } = string.Empty;
        internal float X { get; private set; }
        internal float Y { get; private set; }
        internal PdfFont Font { get; private set; }
        internal float FontSize { get; private set; }

        /// <summary>Creates a line of text with its baseline starting at (x, y) in page space.</summary>
        public static PdfTextObject Create(string text, float x, float y, PdfFont font, float fontSize) =>
            new PdfTextObject { Text = text ?? string.Empty, X = x, Y = y, Font = font, FontSize = fontSize };

        /// <summary>How the glyphs are painted.</summary>
        public TextRenderingModes RenderMode
        {
            get { return renderMode; }
            set
            {
                renderMode = value;
                if (Handle != IntPtr.Zero) lock (Pdfium.Sync) Pdfium.FPDFTextObj_SetTextRenderMode(Handle, (int)value);
            }
        }

        /// <summary>
        /// Appends the text as filled glyph outlines (content stream operators, page space) and widens
        /// <paramref name="box"/> to the line's extent. Call inside lock (Pdfium.Sync).
        /// </summary>
        internal void AppendOutline(StringBuilder content, ref FS_RECTF box)
        {
            IntPtr font = Font.Handle;
            CultureInfo inv = CultureInfo.InvariantCulture;
            var path = new StringBuilder();
            float pen = X;
            var curve = new List<string>();
            foreach (char c in Text)
            {
                if (c == '\r' || c == '\n') continue;
                IntPtr glyph = Pdfium.FPDFFont_GetGlyphPath(font, c, FontSize);
                int segments = glyph == IntPtr.Zero ? 0 : Pdfium.FPDFGlyphPath_CountGlyphSegments(glyph);
                for (int i = 0; i < segments; i++)
                {
                    IntPtr segment = Pdfium.FPDFGlyphPath_GetGlyphPathSegment(glyph, i);
                    Pdfium.FPDFPathSegment_GetPoint(segment, out float px, out float py);
                    // pdfium gives the outline for a 1-point font.
                    string point = string.Format(inv, "{0:0.###} {1:0.###}", pen + px * FontSize, Y + py * FontSize);
                    switch (Pdfium.FPDFPathSegment_GetType(segment))
                    {
                        case Pdfium.FPDF_SEGMENT_MOVETO: path.Append(point).Append(" m\n"); break;
                        case Pdfium.FPDF_SEGMENT_LINETO: path.Append(point).Append(" l\n"); break;
                        case Pdfium.FPDF_SEGMENT_BEZIERTO:
                            curve.Add(point);
                            if (curve.Count == 3) { path.Append(string.Join(" ", curve)).Append(" c\n"); curve.Clear(); }
                            break;
                    }
                    if (Pdfium.FPDFPathSegment_GetClose(segment) != 0) path.Append("h\n");
                }
                if (Pdfium.FPDFFont_GetGlyphWidth(font, c, FontSize, out float width) != 0) pen += width;
            }
            if (path.Length > 0)
                content.AppendFormat(inv, "{0:0.###} {1:0.###} {2:0.###} rg\n", FillColor.R / 255f, FillColor.G / 255f, FillColor.B / 255f)
                    .Append(path).Append("f\n");
            Pdfium.FPDFFont_GetAscent(font, FontSize, out float ascent);
            Pdfium.FPDFFont_GetDescent(font, FontSize, out float descent);
            box.left = Math.Min(box.left, X);
            box.right = Math.Max(box.right, pen);
            box.top = Math.Max(box.top, Y + ascent);
            box.bottom = Math.Min(box.bottom, Y + descent);
        }
    }

    /// <summary>
    /// A font of a document. pdfium has only the standard 14 fonts built in: Arial and other sans
    /// faces become Helvetica, serif faces Times-Roman, monospaced faces Courier.
    /// </summary>
    public partial class PdfFont
    {
        /// <summary>The FPDF_FONT handle, closed with the document.</summary>
        internal IntPtr Handle { get; private set; }

        /// <summary>Loads a font for a document (one per face and document); the style flags are not used.</summary>
        public static PdfFont CreateFont(PdfDocument doc, string faceName, FontCharSet charset, bool isBold, bool isItalic, bool isVertical)
        {
            string face = (faceName ?? string.Empty).ToLowerInvariant();
            string standard = face.Contains("times") || face.Contains("serif") && !face.Contains("sans") ? "Times-Roman"
                : face.Contains("courier") || face.Contains("mono") ? "Courier" : "Helvetica";
            lock (Pdfium.Sync)
            {
                if (!doc.Fonts.TryGetValue(standard, out PdfFont font))
                    doc.Fonts[standard] = font = new PdfFont { Handle = Pdfium.FPDFText_LoadStandardFont(doc.Handle, Pdfium.Utf8(standard)) };
                return font;
            }
        }
    }

    /// <summary>
    /// A list of page objects.
    /// </summary>
    public partial class PdfPageObjectsCollection : List<PdfPageObject> { }

    /// <summary>
    /// The marked-content sequences of a page object.
    /// </summary>
    public partial class PdfMarkedContentCollection : List<PdfMarkedContent> { }

    /// <summary>
    /// A marked-content sequence (BDC/BMC) with its parameters.
    /// </summary>
    public partial class PdfMarkedContent
    {
        internal PdfMarkedContent(IntPtr mark)
        {
            Parameters = new PdfTypeDictionary();
            int count = Pdfium.FPDFPageObjMark_CountParams(mark);
            for (int i = 0; i < count; i++)
            {
                byte[] buffer = new byte[256];
                if (Pdfium.FPDFPageObjMark_GetParamKey(mark, (ulong)i, buffer, (ulong)buffer.Length, out ulong length) == 0) continue;
                string key = Pdfium.Utf16(buffer, (int)length);
                byte[] k = Pdfium.Utf8(key);
                switch (Pdfium.FPDFPageObjMark_GetParamValueType(mark, k))
                {
                    case Pdfium.FPDF_OBJECT_NUMBER:
                        if (Pdfium.FPDFPageObjMark_GetParamIntValue(mark, k, out int number) != 0)
                            Parameters[key] = new PdfTypeNumber(number);
                        break;
                    case Pdfium.FPDF_OBJECT_STRING:
                    case Pdfium.FPDF_OBJECT_NAME:
                        byte[] value = new byte[1024];
                        if (Pdfium.FPDFPageObjMark_GetParamStringValue(mark, k, value, (ulong)value.Length, out ulong valueLength) != 0)
                            Parameters[key] = PdfTypeString.Create(Pdfium.Utf16(value, (int)valueLength));
                        break;
                }
            }
        }

        /// <summary>The parameters (MCID and the like).</summary>
        public PdfTypeDictionary Parameters { get; }

        /// <summary>True when the parameters hold a marked-content id.</summary>
        public bool HasMCID => Parameters.GetBy("MCID") is PdfTypeNumber;
    }
}
