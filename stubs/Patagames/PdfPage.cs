/*
 * Stand-in for the Patagames Pdfium.Net SDK: PdfPage, PdfText and PdfTextInfo. A page is loaded on
 * first use; Dispose closes it, and the next use loads it again, so the same object stays usable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.Annotations;

namespace Patagames.Pdf.Net
{
    /// <summary>
    /// A page of a <see cref="PdfDocument"/>.
    /// </summary>
    public partial class PdfPage : IDisposable
    {
        private IntPtr handle;
        private int rotation = -1;
        private PdfText text;
        private PdfAnnotationCollection annots;
        private bool annotsCreated;

        internal PdfPage(PdfDocument document, int pageIndex)
        {
            Document = document;
            PageIndex = pageIndex;
        }

        /// <summary>The document the page belongs to.</summary>
        internal PdfDocument Document { get; }

        /// <summary>The 0-based index of the page.</summary>
        public int PageIndex { get; }

        /// <summary>True while pdfium holds the page open.</summary>
        internal bool IsLoaded => handle != IntPtr.Zero;

        /// <summary>The FPDF_PAGE handle, loading the page (and telling the form-fill environment) when needed.</summary>
        internal IntPtr Handle
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    if (handle == IntPtr.Zero && !Document.IsDisposed)
                    {
                        handle = Pdfium.FPDF_LoadPage(Document.Handle, PageIndex);
                        if (handle != IntPtr.Zero && Document.FormHandle != IntPtr.Zero)
                            Pdfium.FORM_OnAfterLoadPage(handle, Document.FormHandle);
                    }
                    return handle;
                }
            }
        }

        /// <summary>Page width in points, as displayed with the page's /Rotate (from FPDF_GetPageSizeByIndexF).</summary>
        public float Width => QuarterTurns % 2 == 1 ? Document.GetPageSizeByIndex(PageIndex).Height : Document.GetPageSizeByIndex(PageIndex).Width;

        /// <summary>Page height in points, as displayed with the page's /Rotate (from FPDF_GetPageSizeByIndexF).</summary>
        public float Height => QuarterTurns % 2 == 1 ? Document.GetPageSizeByIndex(PageIndex).Width : Document.GetPageSizeByIndex(PageIndex).Height;

        /// <summary>The page's /Rotate in quarter turns; the setter is for the viewer's RotatePage.</summary>
        public PageRotate Rotation
        {
            get { return (PageRotate)QuarterTurns; }
            internal set { lock (Pdfium.Sync) { Pdfium.FPDFPage_SetRotation(Handle, (int)value); rotation = (int)value; } }
        }

        /// <summary>/Rotate in quarter turns, remembered so that an unloaded page is opened for it only once.</summary>
        internal int QuarterTurns
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    if (handle != IntPtr.Zero) rotation = Math.Max(0, Pdfium.FPDFPage_GetRotation(handle));
                    else if (rotation < 0 && !Document.IsDisposed)
                    {
                        IntPtr page = Pdfium.FPDF_LoadPage(Document.Handle, PageIndex);
                        rotation = page == IntPtr.Zero ? 0 : Math.Max(0, Pdfium.FPDFPage_GetRotation(page));
                        if (page != IntPtr.Zero) Pdfium.FPDF_ClosePage(page);
                    }
                    return Math.Max(0, rotation);
                }
            }
        }

        /// <summary>The text of the page.</summary>
        public PdfText Text
        {
            get { lock (Pdfium.Sync) return text ?? (text = new PdfText(this)); }
        }

        /// <summary>
        /// The annotations of the page, or null while the page has none and neither CreateAnnotations
        /// nor a removal has been called (pdfium cannot tell a missing /Annots from an empty one).
        /// </summary>
        public PdfAnnotationCollection Annots
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    return !annotsCreated && Pdfium.FPDFPage_GetAnnotCount(Handle) == 0 ? null : AnnotList;
                }
            }
        }

        /// <summary>The annotations of the page, also while it has none.</summary>
        internal PdfAnnotationCollection AnnotList
        {
            get { lock (Pdfium.Sync) return annots ?? (annots = new PdfAnnotationCollection(this)); }
        }

        /// <summary>Makes Annots available on a page with none; pdfium creates /Annots with the first annotation.</summary>
        public void CreateAnnotations()
        {
            annotsCreated = true;
        }

        /// <summary>The objects of the page content, read now.</summary>
        public PdfPageObjectsCollection PageObjects
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    var objects = new PdfPageObjectsCollection();
                    IntPtr page = Handle;
                    int count = Pdfium.FPDFPage_CountObjects(page);
                    for (int i = 0; i < count; i++) objects.Add(PdfPageObject.FromHandle(Pdfium.FPDFPage_GetObject(page, i)));
                    return objects;
                }
            }
        }

        /// <summary>
        /// Merges annotations and form fields into the page content (FPDFPage_Flatten), then reloads the page.
        /// </summary>
        public void FlattenPage(FlattenFlags flags = FlattenFlags.NormalDisplay)
        {
            lock (Pdfium.Sync)
            {
                annots?.Reset();
                Pdfium.FPDFPage_Flatten(Handle, (int)flags);
                Dispose();
            }
        }

        /// <summary>
        /// Closes the page in pdfium (text, annotation handles, form-fill view, page). The next use loads it again.
        /// </summary>
        public void Dispose()
        {
            lock (Pdfium.Sync)
            {
                text?.Close();
                annots?.ReleaseHandles();
                if (handle == IntPtr.Zero) return;
                if (Document.FormHandle != IntPtr.Zero) Pdfium.FORM_OnBeforeClosePage(handle, Document.FormHandle);
                Pdfium.FPDF_ClosePage(handle);
                handle = IntPtr.Zero;
            }
        }

        #region Rendering

        /// <summary>
        /// Renders into a new white width x height bitmap, the whole page occupying <paramref name="pageRect"/>
        /// (bitmap pixels; it may reach outside the bitmap).
        /// </summary>
        internal Bitmap RenderBitmap(int width, int height, Rectangle pageRect, int rotate, RenderFlags flags)
        {
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                lock (Pdfium.Sync)
                {
                    IntPtr fpdfBitmap = Pdfium.FPDFBitmap_CreateEx(width, height, Pdfium.FPDFBitmap_BGRA, bits.Scan0, bits.Stride);
                    Pdfium.FPDFBitmap_FillRect(fpdfBitmap, 0, 0, width, height, 0xFFFFFFFF);
                    IntPtr page = Handle;
                    if (page != IntPtr.Zero)
                    {
                        int pdfiumFlags = ((int)flags & 0xFFFF) | Pdfium.FPDF_ANNOT;
                        Pdfium.FPDF_RenderPageBitmap(fpdfBitmap, page, pageRect.X, pageRect.Y, pageRect.Width, pageRect.Height, rotate, pdfiumFlags);
                        // Form fields only: with FPDF_ANNOT the form filler also draws the pop-up of an annotation under the mouse.
                        if (Document.FormHandle != IntPtr.Zero)
                            Pdfium.FPDF_FFLDraw(Document.FormHandle, fpdfBitmap, page, pageRect.X, pageRect.Y, pageRect.Width, pageRect.Height, rotate, pdfiumFlags & ~Pdfium.FPDF_ANNOT);
                    }
                    Pdfium.FPDFBitmap_Destroy(fpdfBitmap);
                }
            }
            finally
            {
                bitmap.UnlockBits(bits);
            }
            return bitmap;
        }

        #endregion
    }

    /// <summary>
    /// The text of a page, as pdfium extracts it ("\r\n" between lines counts as two characters).
    /// </summary>
    public partial class PdfText
    {
        private readonly PdfPage page;
        private IntPtr handle;

        internal PdfText(PdfPage page)
        {
            this.page = page;
        }

        /// <summary>The FPDF_TEXTPAGE handle, loaded when needed.</summary>
        internal IntPtr Handle
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    if (handle == IntPtr.Zero)
                    {
                        IntPtr pageHandle = page.Handle;
                        if (pageHandle != IntPtr.Zero) handle = Pdfium.FPDFText_LoadPage(pageHandle);
                    }
                    return handle;
                }
            }
        }

        internal void Close()
        {
            if (handle != IntPtr.Zero) Pdfium.FPDFText_ClosePage(handle);
            handle = IntPtr.Zero;
        }

        /// <summary>Number of characters (-1 on error).</summary>
        public int CountChars
        {
            get { lock (Pdfium.Sync) return Pdfium.FPDFText_CountChars(Handle); }
        }

        /// <summary>The text from <paramref name="startIndex"/>, at most <paramref name="count"/> characters (cut at the end of the page).</summary>
        public string GetText(int startIndex, int count)
        {
            lock (Pdfium.Sync)
            {
                int total = CountChars;
                if (startIndex < 0) startIndex = 0;
                if (startIndex >= total || count <= 0) return string.Empty;
                count = Math.Min(count, total - startIndex);
                var buffer = new char[count * 2 + 2];
                int written = Pdfium.FPDFText_GetText(Handle, startIndex, count, buffer);
                return new string(buffer, 0, Math.Max(0, written - 1));
            }
        }

        /// <summary>The character at an index; throws IndexOutOfRangeException outside the page's text.</summary>
        public char GetCharacter(int index)
        {
            lock (Pdfium.Sync)
            {
                if (index < 0 || index >= CountChars) throw new IndexOutOfRangeException();
                return (char)Pdfium.FPDFText_GetUnicode(Handle, index);
            }
        }

        /// <summary>The index of the character at a page point, within the tolerances (points); -1 when none.</summary>
        public int GetCharIndexAtPos(float x, float y, float xTolerance, float yTolerance)
        {
            lock (Pdfium.Sync)
                return Math.Max(-1, Pdfium.FPDFText_GetCharIndexAtPos(Handle, x, y, xTolerance, yTolerance));
        }

        /// <summary>The rectangles (one per run of text on a line, page space) of a range of characters.</summary>
        public PdfTextInfo GetTextInfo(int startIndex, int count)
        {
            lock (Pdfium.Sync)
            {
                var rects = new List<FS_RECTF>();
                IntPtr h = Handle;
                int n = Pdfium.FPDFText_CountRects(h, startIndex, count);
                for (int i = 0; i < n; i++)
                {
                    Pdfium.FPDFText_GetRect(h, i, out double left, out double top, out double right, out double bottom);
                    rects.Add(new FS_RECTF((float)left, (float)top, (float)right, (float)bottom));
                }
                return new PdfTextInfo(rects);
            }
        }

        /// <summary>The text inside a page rectangle.</summary>
        public string GetBoundedText(FS_RECTF rect) => GetBoundedText(rect.left, rect.top, rect.right, rect.bottom);

        /// <summary>The text inside a page rectangle.</summary>
        public string GetBoundedText(float left, float top, float right, float bottom)
        {
            lock (Pdfium.Sync)
            {
                IntPtr h = Handle;
                int length = Pdfium.FPDFText_GetBoundedText(h, left, top, right, bottom, null, 0);
                if (length <= 0) return string.Empty;
                var buffer = new char[length + 1];
                int written = Pdfium.FPDFText_GetBoundedText(h, left, top, right, bottom, buffer, length + 1);
                return new string(buffer, 0, Math.Max(0, Math.Min(written, length))).TrimEnd('\0');
            }
        }
    }

    /// <summary>
    /// Where a range of characters lies on the page.
    /// </summary>
    public partial class PdfTextInfo
    {
        internal PdfTextInfo(List<FS_RECTF> rects) { Rects = rects; }

        /// <summary>The rectangles in page space.</summary>
        public List<FS_RECTF> Rects { get; }
    }
}
