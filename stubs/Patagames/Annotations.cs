/*
 * Stand-in for the Patagames Pdfium.Net SDK: annotations (namespace Patagames.Pdf.Net.Annotations)
 * through pdfium's fpdf_annot.h. A new annotation is created on its page when it is constructed;
 * Annots.Add then only confirms it. Each annotation object keeps its place in its page's list and
 * reopens its pdfium handle after the page was closed and loaded again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.BasicTypes;
using Patagames.Pdf.Net.Wrappers;

namespace Patagames.Pdf.Net.Annotations
{
    /// <summary>
    /// The annotations of a page, in /Annots order.
    /// </summary>
    public partial class PdfAnnotationCollection : IEnumerable<PdfAnnotation>
    {
        private readonly PdfPage page;
        private List<PdfAnnotation> list;

        internal PdfAnnotationCollection(PdfPage page)
        {
            this.page = page;
        }

        /// <summary>One object per entry of /Annots, made on first use.</summary>
        internal List<PdfAnnotation> List
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    if (list == null)
                    {
                        int count = Math.Max(0, Pdfium.FPDFPage_GetAnnotCount(page.Handle));
                        list = new List<PdfAnnotation>(count);
                        for (int i = 0; i < count; i++) list.Add(new PdfAnnotation(page));
                    }
                    return list;
                }
            }
        }

        /// <summary>Number of annotations.</summary>
        public int Count => List.Count;

        /// <summary>The annotation at an index.</summary>
        public PdfAnnotation this[int index] => List[index];

        /// <summary>Does nothing: an annotation is put on its page when it is constructed.</summary>
        public void Add(PdfAnnotation annotation) { }

        /// <summary>Removes an annotation from the page.</summary>
        public bool Remove(PdfAnnotation annotation)
        {
            lock (Pdfium.Sync)
            {
                int index = List.IndexOf(annotation);
                if (index >= 0) RemoveAt(index);
                return index >= 0;
            }
        }

        /// <summary>Removes the annotation at an index from the page.</summary>
        public void RemoveAt(int index)
        {
            lock (Pdfium.Sync)
            {
                PdfAnnotation annotation = List[index];
                annotation.ReleaseHandle();
                Pdfium.FPDFPage_RemoveAnnot(page.Handle, index);
                list.RemoveAt(index);
                // The page keeps its /Annots, empty once the last one goes.
                page.CreateAnnotations();
            }
        }

        /// <summary>Enumerates a snapshot of the annotations.</summary>
        public IEnumerator<PdfAnnotation> GetEnumerator() => List.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal int IndexOf(PdfAnnotation annotation) => list?.IndexOf(annotation) ?? -1;

        /// <summary>Closes the pdfium handles before the page closes; the objects stay valid.</summary>
        internal void ReleaseHandles()
        {
            if (list != null) foreach (PdfAnnotation annotation in list) annotation.ReleaseHandle();
        }

        /// <summary>Forgets the list, for when /Annots changed underneath (flattening).</summary>
        internal void Reset()
        {
            ReleaseHandles();
            list = null;
        }
    }

    /// <summary>
    /// An annotation of a page.
    /// </summary>
    public partial class PdfAnnotation
    {
        private IntPtr handle;
        private PdfTypeDictionary dictionary;

        /// <summary>An annotation already on the page; its handle opens when first needed.</summary>
        internal PdfAnnotation(PdfPage page)
        {
            Page = page;
        }

        /// <summary>Creates a new annotation of a pdfium subtype at the end of the page's /Annots, printable.</summary>
        internal PdfAnnotation(PdfPage page, int subtype)
        {
            Page = page;
            lock (Pdfium.Sync)
            {
                List<PdfAnnotation> list = page.AnnotList.List;
                page.CreateAnnotations();
                handle = Pdfium.FPDFPage_CreateAnnot(page.Handle, subtype);
                if (handle == IntPtr.Zero) throw new InvalidOperationException("pdfium cannot create this annotation.");
                Pdfium.FPDFAnnot_SetFlags(handle, 4);
                list.Add(this);
            }
        }

        /// <summary>The page the annotation is on.</summary>
        internal PdfPage Page { get; }

        /// <summary>The FPDF_ANNOTATION handle (zero once removed).</summary>
        internal IntPtr Handle
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    if (handle == IntPtr.Zero)
                    {
                        int index = Page.AnnotList.IndexOf(this);
                        if (index >= 0) handle = Pdfium.FPDFPage_GetAnnot(Page.Handle, index);
                    }
                    return handle;
                }
            }
        }

        internal void ReleaseHandle()
        {
            if (handle != IntPtr.Zero) Pdfium.FPDFPage_CloseAnnot(handle);
            handle = IntPtr.Zero;
        }

        /// <summary>pdfium's subtype number (FPDF_ANNOT_*).</summary>
        internal int Subtype
        {
            get { lock (Pdfium.Sync) return Pdfium.FPDFAnnot_GetSubtype(Handle); }
        }

        /// <summary>The annotation dictionary.</summary>
        public PdfTypeDictionary Dictionary => dictionary ?? (dictionary = new PdfTypeDictionary(this));

        /// <summary>The annotation rectangle (/Rect) in page space.</summary>
        public FS_RECTF Rectangle
        {
            get { lock (Pdfium.Sync) { Pdfium.FPDFAnnot_GetRect(Handle, out FS_RECTF rect); return rect; } }
            set { lock (Pdfium.Sync) Pdfium.FPDFAnnot_SetRect(Handle, ref value); }
        }

        /// <summary>The text of the annotation (/Contents); "" when there is none.</summary>
        public string Contents
        {
            get { lock (Pdfium.Sync) return HasKey("Contents") ? GetString("Contents") : string.Empty; }
            set { SetString("Contents", value ?? string.Empty); }
        }

        /// <summary>
        /// The colour (/C, with /CA as alpha). pdfium hides /C once an appearance stream exists; the
        /// colour is then read from the appearance's first object (its fill, or its stroke when it is
        /// not filled). Set it before any appearance is made.
        /// </summary>
        public FS_COLOR Color
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    IntPtr h = Handle;
                    uint r, g, b, a;
                    if (Pdfium.FPDFAnnot_GetColor(h, 0, out r, out g, out b, out a) != 0) return new FS_COLOR((int)a, (int)r, (int)g, (int)b);
                    IntPtr obj = Pdfium.FPDFAnnot_GetObjectCount(h) > 0 ? Pdfium.FPDFAnnot_GetObject(h, 0) : IntPtr.Zero;
                    if (obj == IntPtr.Zero) return FS_COLOR.Transparent;
                    bool strokeOnly = Pdfium.FPDFPath_GetDrawMode(obj, out int fillMode, out int stroke) != 0 && fillMode == 0 && stroke != 0;
                    if (strokeOnly) Pdfium.FPDFPageObj_GetStrokeColor(obj, out r, out g, out b, out a);
                    else Pdfium.FPDFPageObj_GetFillColor(obj, out r, out g, out b, out a);
                    return new FS_COLOR((int)a, (int)r, (int)g, (int)b);
                }
            }
            set { lock (Pdfium.Sync) Pdfium.FPDFAnnot_SetColor(Handle, 0, (uint)value.R, (uint)value.G, (uint)value.B, (uint)value.A); }
        }

        #region Dictionary access

        internal bool HasKey(string key)
        {
            lock (Pdfium.Sync) return Pdfium.FPDFAnnot_HasKey(Handle, Pdfium.Utf8(key)) != 0;
        }

        internal int GetValueType(string key)
        {
            lock (Pdfium.Sync) return Pdfium.FPDFAnnot_GetValueType(Handle, Pdfium.Utf8(key));
        }

        internal string GetString(string key)
        {
            lock (Pdfium.Sync)
            {
                IntPtr h = Handle;
                byte[] k = Pdfium.Utf8(key);
                return Pdfium.GetUtf16((b, n) => Pdfium.FPDFAnnot_GetStringValue(h, k, b, n));
            }
        }

        internal float GetNumber(string key)
        {
            lock (Pdfium.Sync)
            {
                Pdfium.FPDFAnnot_GetNumberValue(Handle, Pdfium.Utf8(key), out float value);
                return value;
            }
        }

        internal void SetString(string key, string value)
        {
            lock (Pdfium.Sync) Pdfium.FPDFAnnot_SetStringValue(Handle, Pdfium.Utf8(key), value);
        }

        #endregion
    }

    /// <summary>
    /// A highlight (text markup) annotation.
    /// </summary>
    public partial class PdfHighlightAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Creates a highlight on a page over the quadrilateral given top-left, top-right, bottom-right,
        /// bottom-left, in a colour. pdfium draws its appearance from /QuadPoints and /C.
        /// </summary>
        public PdfHighlightAnnotation(PdfPage page, FS_POINTF topLeft, FS_POINTF topRight, FS_POINTF bottomRight, FS_POINTF bottomLeft, FS_COLOR color)
            : base(page, 9)
        {
            lock (Pdfium.Sync)
            {
                var quad = new Pdfium.FS_QUADPOINTSF
                {
                    x1 = topLeft.X, y1 = topLeft.Y, x2 = topRight.X, y2 = topRight.Y,
                    x3 = bottomLeft.X, y3 = bottomLeft.Y, x4 = bottomRight.X, y4 = bottomRight.Y,
                };
                Pdfium.FPDFAnnot_AppendAttachmentPoints(Handle, ref quad);
                float[] xs = { topLeft.X, topRight.X, bottomRight.X, bottomLeft.X };
                float[] ys = { topLeft.Y, topRight.Y, bottomRight.Y, bottomLeft.Y };
                Rectangle = new FS_RECTF(xs.Min(), ys.Max(), xs.Max(), ys.Min());
                Color = color;
            }
        }

        /// <summary>How this annotation relates to <see cref="RelationshipAnnotation"/> (/RT).</summary>
        public RelationTypes Relationship
        {
            set { Dictionary["RT"] = PdfTypeName.Create(value.ToString()); }
        }

        /// <summary>
        /// The annotation this one belongs to (/IRT). pdfium cannot write a reference, so the other
        /// annotation gets a name (/NM) and /IRT holds that name as a string.
        /// </summary>
        public PdfAnnotation RelationshipAnnotation
        {
            set
            {
                lock (Pdfium.Sync)
                {
                    if (!value.HasKey("NM")) value.SetString("NM", Guid.NewGuid().ToString());
                    SetString("IRT", value.GetString("NM"));
                }
            }
        }
    }

    /// <summary>
    /// A rectangle (square) annotation.
    /// </summary>
    public partial class PdfSquareAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Creates a rectangle on a page with an outline colour and an interior colour (none when transparent).
        /// </summary>
        public PdfSquareAnnotation(PdfPage page, FS_RECTF rect, FS_COLOR color, FS_COLOR interiorColor)
            : base(page, 5)
        {
            lock (Pdfium.Sync)
            {
                Rectangle = rect;
                Color = color;
                if (interiorColor.A > 0)
                    Pdfium.FPDFAnnot_SetColor(Handle, 1, (uint)interiorColor.R, (uint)interiorColor.G, (uint)interiorColor.B, (uint)interiorColor.A);
                Pdfium.FPDFAnnot_SetBorder(Handle, 0, 0, 1);
            }
        }
    }

    /// <summary>
    /// A free text (typewriter) annotation. Its appearance is made from the text objects added to
    /// <see cref="NormalAppearance"/>: each glyph is drawn as its outline, so the appearance needs no
    /// font resource, and /Rect becomes the box around the text.
    /// </summary>
    public partial class PdfFreeTextAnnotation : PdfAnnotation
    {
        /// <summary>Creates an empty free text annotation on a page.</summary>
        public PdfFreeTextAnnotation(PdfPage page) : base(page, 3) { }

        /// <summary>The border; its width is written by GenerateAppearance.</summary>
        public PdfBorderStyle BorderStyle { get; set; }

        /// <summary>The border effect; pdfium cannot write /BE, so it is kept only here.</summary>
        public PdfBorderEffect BorderEffect { get; set; }

        /// <summary>The intent (/IT), stored as a name.</summary>
        public AnnotationIntent Intent
        {
            set { Dictionary["IT"] = PdfTypeName.Create(value.ToString()); }
        }

        /// <summary>The default appearance string (/DA).</summary>
        public string DefaultAppearance
        {
            set { SetString("DA", value); }
        }

        /// <summary>Opacity 0..1; kept only here (pdfium writes /CA only with the colour).</summary>
        public float Opacity { get; set; } = 1;

        /// <summary>Text alignment (/Q); pdfium cannot write numbers, so it is kept only here.</summary>
        public JustifyTypes TextAlignment { get; set; }

        /// <summary>The page objects the normal appearance is made from.</summary>
        public PdfPageObjectsCollection NormalAppearance { get; } = new PdfPageObjectsCollection();

        /// <summary>Starts an empty appearance: clears <see cref="NormalAppearance"/> and the stream.</summary>
        public void CreateEmptyAppearance(AppearanceStreamModes mode = AppearanceStreamModes.Normal)
        {
            NormalAppearance.Clear();
            lock (Pdfium.Sync) Pdfium.FPDFAnnot_SetAP(Handle, (int)mode, string.Empty);
        }

        /// <summary>
        /// Writes the appearance stream from <see cref="NormalAppearance"/> and sets /Rect to the box
        /// around its text (and the border width from <see cref="BorderStyle"/>).
        /// </summary>
        public void GenerateAppearance(AppearanceStreamModes mode = AppearanceStreamModes.Normal)
        {
            lock (Pdfium.Sync)
            {
                var content = new StringBuilder();
                var box = new FS_RECTF(float.MaxValue, float.MinValue, float.MinValue, float.MaxValue);
                foreach (PdfTextObject text in NormalAppearance.OfType<PdfTextObject>())
                    text.AppendOutline(content, ref box);
                if (box.left <= box.right)
                    Rectangle = new FS_RECTF(box.left - 1, box.top + 1, box.right + 1, box.bottom - 1);
                Pdfium.FPDFAnnot_SetBorder(Handle, 0, 0, BorderStyle?.Width ?? 1);
                Pdfium.FPDFAnnot_SetAP(Handle, (int)mode, content.ToString());
            }
        }
    }
}
