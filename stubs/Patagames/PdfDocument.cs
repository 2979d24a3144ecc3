/*
 * Stand-in for the Patagames Pdfium.Net SDK: PdfDocument, its page collection, bookmarks and the
 * form-field count. A document is read into unmanaged memory and opened with pdfium; a form-fill
 * environment lives as long as the document, so the viewer can pass mouse and key input to fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.BasicTypes;
using Patagames.Pdf.Net.Exceptions;

namespace Patagames.Pdf.Net
{
    /// <summary>
    /// A PDF document opened with pdfium.
    /// </summary>
    public partial class PdfDocument
    {
        private IntPtr data;
        private IntPtr formInfo;
        private Pdfium.InvalidateHandler invalidate;
        private Pdfium.GetPageHandler getPage;
        private PdfTypeDictionary root;
        private List<PdfBookmark> bookmarks;

        private PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        /// <summary>The FPDF_DOCUMENT handle.</summary>
        internal IntPtr Handle { get; private set; }

        /// <summary>The FPDF_FORMHANDLE of the document's form-fill environment.</summary>
        internal IntPtr FormHandle { get; private set; }

        /// <summary>Raised (on the calling thread, inside the pdfium lock) when a form field needs repainting.</summary>
        internal event EventHandler FormInvalidated;

        /// <summary>The pages of the document.</summary>
        public PdfPageCollection Pages { get; }

        /// <summary>True once the document has been closed.</summary>
        public bool IsDisposed { get; private set; }

        /// <summary>Fonts made by <see cref="PdfFont.CreateFont"/>, one per face, closed with the document.</summary>
        internal Dictionary<string, PdfFont> Fonts { get; } = new Dictionary<string, PdfFont>();

        #region Open, close, save

        /// <summary>
        /// Opens a PDF file. Throws <see cref="InvalidPasswordException"/> when the password is missing or
        /// wrong, an IOException when pdfium cannot read the file.
        /// </summary>
        internal static PdfDocument Load(string path, string password)
        {
            byte[] bytes = File.ReadAllBytes(path);
            lock (Pdfium.Sync)
            {
                PdfCommon.InitLibrary();
                IntPtr mem = Marshal.AllocHGlobal(Math.Max(1, bytes.Length));
                Marshal.Copy(bytes, 0, mem, bytes.Length);
                IntPtr handle = Pdfium.FPDF_LoadMemDocument64(mem, (UIntPtr)(ulong)bytes.Length, Pdfium.Utf8(password));
                if (handle == IntPtr.Zero)
                {
                    uint error = Pdfium.FPDF_GetLastError();
                    Marshal.FreeHGlobal(mem);
                    if (error == 4) throw new InvalidPasswordException();
                    throw new IOException(string.Format("pdfium cannot open '{0}' (error {1}).", path, error));
                }
                var doc = new PdfDocument { Handle = handle, data = mem };
                doc.InitFormFill();
                return doc;
            }
        }

        private void InitFormFill()
        {
            invalidate = (pThis, page, l, t, r, b) => FormInvalidated?.Invoke(this, EventArgs.Empty);
            getPage = (pThis, doc, index) => index >= 0 && index < Pages.Count ? Pages[index].Handle : IntPtr.Zero;
            var info = new Pdfium.FPDF_FORMFILLINFO
            {
                version = 1,
                FFI_Invalidate = Marshal.GetFunctionPointerForDelegate(invalidate),
                FFI_GetPage = Marshal.GetFunctionPointerForDelegate(getPage),
            };
            formInfo = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, formInfo, false);
            FormHandle = Pdfium.FPDFDOC_InitFormFillEnvironment(Handle, formInfo);
        }

        /// <summary>
        /// Closes the loaded pages, the form-fill environment and the document.
        /// </summary>
        internal void Close()
        {
            lock (Pdfium.Sync)
            {
                if (IsDisposed) return;
                Pages.CloseAll();
                foreach (PdfFont font in Fonts.Values) Pdfium.FPDFFont_Close(font.Handle);
                Fonts.Clear();
                if (FormHandle != IntPtr.Zero) Pdfium.FPDFDOC_ExitFormFillEnvironment(FormHandle);
                Pdfium.FPDF_CloseDocument(Handle);
                Marshal.FreeHGlobal(formInfo);
                Marshal.FreeHGlobal(data);
                FormHandle = Handle = formInfo = data = IntPtr.Zero;
                IsDisposed = true;
            }
        }

        /// <summary>
        /// Writes the document, with its changes, to a file (FPDF_SaveAsCopy).
        /// </summary>
        public void Save(string filename, SaveFlags flags)
        {
            using (var stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                byte[] chunk = new byte[0];
                Pdfium.WriteBlockHandler write = (pThis, block, size) =>
                {
                    try
                    {
                        int n = (int)size;
                        if (chunk.Length < n) chunk = new byte[n];
                        Marshal.Copy(block, chunk, 0, n);
                        stream.Write(chunk, 0, n);
                        return 1;
                    }
                    catch (Exception) { return 0; }
                };
                var fileWrite = new Pdfium.FPDF_FILEWRITE { version = 1, WriteBlock = Marshal.GetFunctionPointerForDelegate(write) };
                bool saved;
                lock (Pdfium.Sync)
                {
                    // A form field being typed in gives its text to the field's value first.
                    if (FormHandle != IntPtr.Zero) Pdfium.FORM_ForceToKillFocus(FormHandle);
                    saved = Pdfium.FPDF_SaveAsCopy(Handle, ref fileWrite, (uint)flags) != 0;
                }
                GC.KeepAlive(write);
                if (!saved) throw new IOException("pdfium could not save '" + filename + "'.");
            }
        }

        #endregion

        /// <summary>
        /// Size of a page in points, without its /Rotate applied. pdfium gives the rotated size, so the
        /// page's rotation is needed: an unloaded page is opened once for it.
        /// </summary>
        internal SizeF GetPageSizeByIndex(int index)
        {
            lock (Pdfium.Sync)
            {
                Pdfium.FPDF_GetPageSizeByIndexF(Handle, index, out Pdfium.FS_SIZEF size);
                return Pages[index].QuarterTurns % 2 == 1 ? new SizeF(size.height, size.width) : new SizeF(size.width, size.height);
            }
        }

        #region Bookmarks

        /// <summary>The top-level bookmarks (outline items), read once.</summary>
        internal IList<PdfBookmark> Bookmarks
        {
            get
            {
                lock (Pdfium.Sync) return bookmarks ?? (bookmarks = ReadBookmarks(IntPtr.Zero, new HashSet<IntPtr>()));
            }
        }

        private List<PdfBookmark> ReadBookmarks(IntPtr parent, HashSet<IntPtr> seen)
        {
            var list = new List<PdfBookmark>();
            if (IsDisposed) return list;
            for (IntPtr item = Pdfium.FPDFBookmark_GetFirstChild(Handle, parent); item != IntPtr.Zero && seen.Add(item);
                 item = Pdfium.FPDFBookmark_GetNextSibling(Handle, item))
            {
                IntPtr current = item;
                var bookmark = new PdfBookmark { Title = Pdfium.GetUtf16((b, n) => Pdfium.FPDFBookmark_GetTitle(current, b, n)) };
                IntPtr dest = Pdfium.FPDFBookmark_GetDest(Handle, item);
                IntPtr action = Pdfium.FPDFBookmark_GetAction(item);
                if (dest == IntPtr.Zero && action != IntPtr.Zero && Pdfium.FPDFAction_GetType(action) == 1)
                    dest = Pdfium.FPDFAction_GetDest(Handle, action);
                int pageIndex = dest == IntPtr.Zero ? -1 : Pdfium.FPDFDest_GetDestPageIndex(Handle, dest);
                if (pageIndex >= 0) bookmark.Destination = new PdfDestination(pageIndex);
                bookmark.Childs = ReadBookmarks(item, seen);
                list.Add(bookmark);
            }
            return list;
        }

        #endregion

        #region Structure tree

        /// <summary>
        /// The catalog as far as the code reads it: "StructTreeRoot", rebuilt from pdfium's per-page
        /// structure trees. Its top elements are merged across pages by position; each element has
        /// "S", "Alt" (when set) and "K": its marked-content ids as numbers, then its child elements
        /// as indirect objects. Changes made here are not written to the file.
        /// </summary>
        public PdfTypeDictionary Root
        {
            get { lock (Pdfium.Sync) return root ?? (root = BuildRoot()); }
        }

        private PdfTypeDictionary BuildRoot()
        {
            var catalog = new PdfTypeDictionary();
            var tops = new List<PdfTypeDictionary>();
            for (int i = 0; i < Pages.Count; i++)
            {
                PdfPage page = Pages[i];
                bool wasLoaded = page.IsLoaded;
                IntPtr tree = Pdfium.FPDF_StructTree_GetForPage(page.Handle);
                if (tree != IntPtr.Zero)
                {
                    int count = Pdfium.FPDF_StructTree_CountChildren(tree);
                    for (int k = 0; k < count; k++)
                    {
                        IntPtr element = Pdfium.FPDF_StructTree_GetChildAtIndex(tree, k);
                        if (element == IntPtr.Zero) continue;
                        if (k >= tops.Count) tops.Add(new PdfTypeDictionary());
                        ReadElement(tops[k], element);
                    }
                    Pdfium.FPDF_StructTree_Close(tree);
                }
                if (!wasLoaded) page.Dispose();
            }
            if (tops.Count > 0)
            {
                var kids = PdfTypeArray.Create();
                foreach (PdfTypeDictionary top in tops) kids.Add(PdfTypeIndirect.Create(top));
                var treeRoot = new PdfTypeDictionary();
                treeRoot["Type"] = PdfTypeName.Create("StructTreeRoot");
                treeRoot["K"] = kids;
                catalog["StructTreeRoot"] = PdfTypeIndirect.Create(treeRoot);
            }
            return catalog;
        }

        private static void ReadElement(PdfTypeDictionary dict, IntPtr element)
        {
            if (!dict.ContainsKey("S"))
            {
                dict["S"] = PdfTypeName.Create(Pdfium.GetUtf16((b, n) => Pdfium.FPDF_StructElement_GetType(element, b, n)));
                string alt = Pdfium.GetUtf16((b, n) => Pdfium.FPDF_StructElement_GetAltText(element, b, n));
                if (alt.Length > 0) dict["Alt"] = PdfTypeString.Create(alt);
                dict["K"] = PdfTypeArray.Create();
            }
            var kids = (PdfTypeArray)dict["K"];
            int ids = Pdfium.FPDF_StructElement_GetMarkedContentIdCount(element);
            for (int i = 0; i < ids; i++)
            {
                int id = Pdfium.FPDF_StructElement_GetMarkedContentIdAtIndex(element, i);
                if (id >= 0) kids.AddInteger(id);
            }
            int count = Pdfium.FPDF_StructElement_CountChildren(element);
            for (int i = 0; i < count; i++)
            {
                IntPtr child = Pdfium.FPDF_StructElement_GetChildAtIndex(element, i);
                if (child == IntPtr.Zero) continue;
                var childDict = new PdfTypeDictionary();
                ReadElement(childDict, child);
                kids.Add(PdfTypeIndirect.Create(childDict));
            }
        }

        #endregion
    }

    /// <summary>
    /// The pages of a document; each index keeps one <see cref="PdfPage"/> object.
    /// </summary>
    public partial class PdfPageCollection : IEnumerable<PdfPage>
    {
        private readonly PdfDocument document;
        private readonly Dictionary<int, PdfPage> pages = new Dictionary<int, PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        /// <summary>Number of pages.</summary>
        public int Count
        {
            get { lock (Pdfium.Sync) return document.IsDisposed ? 0 : Pdfium.FPDF_GetPageCount(document.Handle); }
        }

        /// <summary>The page at an index (0-based).</summary>
        public PdfPage this[int index]
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException(nameof(index));
                    if (!pages.TryGetValue(index, out PdfPage page)) pages[index] = page = new PdfPage(document, index);
                    return page;
                }
            }
        }

        /// <summary>The index of the page the viewer shows; the viewer keeps it up to date.</summary>
        internal int CurrentIndex { get; set; }

        /// <summary>The page the viewer shows.</summary>
        public PdfPage CurrentPage => this[Math.Max(0, Math.Min(CurrentIndex, Count - 1))];

        /// <summary>Closes every loaded page (inside the lock).</summary>
        internal void CloseAll()
        {
            foreach (PdfPage page in pages.Values) page.Dispose();
            pages.Clear();
        }

        /// <summary>Enumerates the pages in order.</summary>
        public IEnumerator<PdfPage> GetEnumerator()
        {
            int count = Count;
            for (int i = 0; i < count; i++) yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    #region Bookmarks

    /// <summary>
    /// A bookmark (outline item) of a document.
    /// </summary>
    public partial class PdfBookmark
    {
        /// <summary>The text shown for the bookmark.</summary>
        public string Title { get; internal set; }

        /// <summary>Where it leads, or null when it has no destination in this document.</summary>
        public PdfDestination Destination { get; internal set; }

        /// <summary>The bookmarks below this one.</summary>
        public IList<PdfBookmark> Childs { get; internal set; }
    }

    /// <summary>
    /// The target of a bookmark.
    /// </summary>
    public partial class PdfDestination
    {
        internal PdfDestination(int pageIndex) { PageIndex = pageIndex; }

        /// <summary>The 0-based index of the target page.</summary>
        public int PageIndex { get; }
    }

    #endregion

    #region Forms

    /// <summary>
    /// The form-filling part of a document, as far as the code reads it.
    /// </summary>
    public partial class PdfForms
    {
        internal PdfForms(PdfDocument doc) { InterForm = new PdfInteractiveForms(doc); }

        /// <summary>The interactive form (AcroForm).</summary>
        public PdfInteractiveForms InterForm { get; }
    }

    /// <summary>
    /// The interactive form of a document.
    /// </summary>
    public partial class PdfInteractiveForms
    {
        internal PdfInteractiveForms(PdfDocument doc) { Controls = new PdfControlCollection(doc); }

        /// <summary>The form field widgets.</summary>
        public PdfControlCollection Controls { get; }
    }

    /// <summary>
    /// The form field widgets of a document.
    /// </summary>
    public partial class PdfControlCollection
    {
        private readonly PdfDocument doc;

        internal PdfControlCollection(PdfDocument doc) { this.doc = doc; }

        /// <summary>Number of widget annotations on all pages (0 when the document has no form).</summary>
        public int Count
        {
            get
            {
                lock (Pdfium.Sync)
                {
                    if (doc == null || doc.IsDisposed || Pdfium.FPDF_GetFormType(doc.Handle) == 0) return 0;
                    int widgets = 0;
                    foreach (PdfPage page in doc.Pages)
                    {
                        bool wasLoaded = page.IsLoaded;
                        foreach (Annotations.PdfAnnotation annot in page.AnnotList)
                            if (annot.Subtype == 20) widgets++;
                        if (!wasLoaded) page.Dispose();
                    }
                    return widgets;
                }
            }
        }
    }

    #endregion
}
