/*
 * Stand-in for the Patagames Pdfium.Net SDK: the native pdfium calls (libpdfium.so of NuGet's
 * bblanchon.PDFium.Linux) that the document layer makes. pdfium is not thread-safe, so every
 * native call anywhere is made inside lock (Pdfium.Sync).
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Patagames.Pdf
{
    /// <summary>
    /// P/Invoke declarations for pdfium, and the one lock that guards all of them.
    /// </summary>
    internal static partial class Pdfium
    {
        /// <summary>Held around every native pdfium call.</summary>
        internal static readonly object Sync = new object();

        /// <summary>
        /// This class is internal, so only code in the same assembly can call these declarations;
        /// in the Pdfium.Net SDK the Pdfium class is public and application code calls it directly.
        /// </summary>
        private const string Lib = "pdfium";

        #region Helpers

        /// <summary>A zero-terminated UTF-8 string for FPDF_BYTESTRING/FPDF_STRING parameters.</summary>
        internal static byte[] Utf8(string s) => s == null ? null : Encoding.UTF8.GetBytes(s + "\0");

        /// <summary>Decodes UTF-16LE bytes as pdfium returns them, dropping the terminator.</summary>
        internal static string Utf16(byte[] buf, int byteCount)
        {
            if (buf == null || byteCount < 2) return string.Empty;
            return Encoding.Unicode.GetString(buf, 0, Math.Min(byteCount, buf.Length)).TrimEnd('\0');
        }

        /// <summary>Reads a pdfium string through the usual two calls: length first, then the bytes.</summary>
        internal static string GetUtf16(Func<byte[], ulong, ulong> call)
        {
            ulong len = call(null, 0);
            if (len < 2) return string.Empty;
            var buf = new byte[len];
            call(buf, len);
            return Utf16(buf, (int)len);
        }

        #endregion

        #region Library, documents, pages

        [StructLayout(LayoutKind.Sequential)]
        internal struct FPDF_LIBRARY_CONFIG
        {
            public int version;
            public IntPtr m_pUserFontPaths;
            public IntPtr m_pIsolate;
            public uint m_v8EmbedderSlot;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct FS_SIZEF { public float width, height; }

        [StructLayout(LayoutKind.Sequential)]
        internal struct FPDF_FILEWRITE
        {
            public int version;
            public IntPtr WriteBlock;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate int WriteBlockHandler(IntPtr pThis, IntPtr data, UIntPtr size);

        [DllImport(Lib)] internal static extern void FPDF_InitLibraryWithConfig(ref FPDF_LIBRARY_CONFIG config);
        [DllImport(Lib)] internal static extern IntPtr FPDF_LoadMemDocument64(IntPtr data, UIntPtr size, byte[] password);
        [DllImport(Lib)] internal static extern uint FPDF_GetLastError();
        [DllImport(Lib)] internal static extern void FPDF_CloseDocument(IntPtr doc);
        [DllImport(Lib)] internal static extern int FPDF_GetPageCount(IntPtr doc);
        [DllImport(Lib)] internal static extern int FPDF_GetPageSizeByIndexF(IntPtr doc, int index, out FS_SIZEF size);
        [DllImport(Lib)] internal static extern IntPtr FPDF_LoadPage(IntPtr doc, int index);
        [DllImport(Lib)] internal static extern void FPDF_ClosePage(IntPtr page);
        [DllImport(Lib)] internal static extern int FPDFPage_GetRotation(IntPtr page);
        [DllImport(Lib)] internal static extern void FPDFPage_SetRotation(IntPtr page, int rotate);
        [DllImport(Lib)] internal static extern int FPDFPage_Flatten(IntPtr page, int flag);
        [DllImport(Lib)] internal static extern int FPDF_SaveAsCopy(IntPtr doc, ref FPDF_FILEWRITE fileWrite, uint flags);
        [DllImport(Lib)] internal static extern int FPDF_GetFormType(IntPtr doc);

        #endregion

        #region Rendering

        internal const int FPDFBitmap_BGRA = 4;
        internal const int FPDF_ANNOT = 0x01;
        internal const int FPDF_PRINTING = 0x800;

        [DllImport(Lib)] internal static extern IntPtr FPDFBitmap_CreateEx(int width, int height, int format, IntPtr firstScan, int stride);
        [DllImport(Lib)] internal static extern int FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, uint color);
        [DllImport(Lib)] internal static extern void FPDFBitmap_Destroy(IntPtr bitmap);
        [DllImport(Lib)] internal static extern void FPDF_RenderPageBitmap(IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);
        [DllImport(Lib)] internal static extern void FPDF_FFLDraw(IntPtr form, IntPtr bitmap, IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int flags);

        #endregion

        #region Form fill environment

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void InvalidateHandler(IntPtr pThis, IntPtr page, double left, double top, double right, double bottom);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate IntPtr GetPageHandler(IntPtr pThis, IntPtr doc, int index);

        /// <summary>FPDF_FORMFILLINFO, version 1 fields; the callbacks left zero are not called.</summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct FPDF_FORMFILLINFO
        {
            public int version;
            public IntPtr Release, FFI_Invalidate, FFI_OutputSelectedRect, FFI_SetCursor, FFI_SetTimer, FFI_KillTimer,
                FFI_GetLocalTime, FFI_OnChange, FFI_GetPage, FFI_GetCurrentPage, FFI_GetRotation, FFI_ExecuteNamedAction,
                FFI_SetTextFieldFocus, FFI_DoURIAction, FFI_DoGoToAction, m_pJsPlatform;
            public int xfa_disabled;
            public IntPtr FFI_DisplayCaret, FFI_GetCurrentPageIndex, FFI_SetCurrentPage, FFI_GotoURL, FFI_GetPageViewRect,
                FFI_PageEvent, FFI_PopupMenu, FFI_OpenFile, FFI_EmailTo, FFI_UploadTo, FFI_GetPlatform, FFI_GetLanguage,
                FFI_DownloadFromURL, FFI_PostRequestURL, FFI_PutRequestURL, FFI_OnFocusChange, FFI_DoURIActionWithKeyboardModifier;
        }

        [DllImport(Lib)] internal static extern IntPtr FPDFDOC_InitFormFillEnvironment(IntPtr doc, IntPtr formInfo);
        [DllImport(Lib)] internal static extern void FPDFDOC_ExitFormFillEnvironment(IntPtr form);
        [DllImport(Lib)] internal static extern void FORM_OnAfterLoadPage(IntPtr page, IntPtr form);
        [DllImport(Lib)] internal static extern void FORM_OnBeforeClosePage(IntPtr page, IntPtr form);
        [DllImport(Lib)] internal static extern int FORM_ForceToKillFocus(IntPtr form);

        #endregion

        #region Text

        [DllImport(Lib)] internal static extern IntPtr FPDFText_LoadPage(IntPtr page);
        [DllImport(Lib)] internal static extern void FPDFText_ClosePage(IntPtr textPage);
        [DllImport(Lib)] internal static extern int FPDFText_CountChars(IntPtr textPage);
        [DllImport(Lib, CharSet = CharSet.Unicode)] internal static extern int FPDFText_GetText(IntPtr textPage, int start, int count, [Out] char[] result);
        [DllImport(Lib)] internal static extern uint FPDFText_GetUnicode(IntPtr textPage, int index);
        [DllImport(Lib)] internal static extern int FPDFText_GetLooseCharBox(IntPtr textPage, int index, out FS_RECTF rect);
        [DllImport(Lib)] internal static extern int FPDFText_GetCharIndexAtPos(IntPtr textPage, double x, double y, double xTolerance, double yTolerance);
        [DllImport(Lib)] internal static extern int FPDFText_CountRects(IntPtr textPage, int start, int count);
        [DllImport(Lib)] internal static extern int FPDFText_GetRect(IntPtr textPage, int index, out double left, out double top, out double right, out double bottom);
        [DllImport(Lib, CharSet = CharSet.Unicode)] internal static extern int FPDFText_GetBoundedText(IntPtr textPage, double left, double top, double right, double bottom, [Out] char[] buffer, int buflen);

        #endregion

        #region Bookmarks

        [DllImport(Lib)] internal static extern IntPtr FPDFBookmark_GetFirstChild(IntPtr doc, IntPtr bookmark);
        [DllImport(Lib)] internal static extern IntPtr FPDFBookmark_GetNextSibling(IntPtr doc, IntPtr bookmark);
        [DllImport(Lib)] internal static extern ulong FPDFBookmark_GetTitle(IntPtr bookmark, byte[] buffer, ulong buflen);
        [DllImport(Lib)] internal static extern IntPtr FPDFBookmark_GetDest(IntPtr doc, IntPtr bookmark);
        [DllImport(Lib)] internal static extern IntPtr FPDFBookmark_GetAction(IntPtr bookmark);
        [DllImport(Lib)] internal static extern ulong FPDFAction_GetType(IntPtr action);
        [DllImport(Lib)] internal static extern IntPtr FPDFAction_GetDest(IntPtr doc, IntPtr action);
        [DllImport(Lib)] internal static extern int FPDFDest_GetDestPageIndex(IntPtr doc, IntPtr dest);

        #endregion

        #region Annotations

        internal const int FPDF_OBJECT_NUMBER = 2, FPDF_OBJECT_STRING = 3, FPDF_OBJECT_NAME = 4;

        [StructLayout(LayoutKind.Sequential)]
        internal struct FS_QUADPOINTSF { public float x1, y1, x2, y2, x3, y3, x4, y4; }

        [DllImport(Lib)] internal static extern IntPtr FPDFPage_CreateAnnot(IntPtr page, int subtype);
        [DllImport(Lib)] internal static extern int FPDFPage_GetAnnotCount(IntPtr page);
        [DllImport(Lib)] internal static extern IntPtr FPDFPage_GetAnnot(IntPtr page, int index);
        [DllImport(Lib)] internal static extern int FPDFPage_RemoveAnnot(IntPtr page, int index);
        [DllImport(Lib)] internal static extern void FPDFPage_CloseAnnot(IntPtr annot);
        [DllImport(Lib)] internal static extern int FPDFAnnot_GetSubtype(IntPtr annot);
        [DllImport(Lib)] internal static extern int FPDFAnnot_GetRect(IntPtr annot, out FS_RECTF rect);
        [DllImport(Lib)] internal static extern int FPDFAnnot_SetRect(IntPtr annot, ref FS_RECTF rect);
        [DllImport(Lib)] internal static extern int FPDFAnnot_GetColor(IntPtr annot, int type, out uint r, out uint g, out uint b, out uint a);
        [DllImport(Lib)] internal static extern int FPDFAnnot_SetColor(IntPtr annot, int type, uint r, uint g, uint b, uint a);
        [DllImport(Lib)] internal static extern int FPDFAnnot_SetBorder(IntPtr annot, float hRadius, float vRadius, float width);
        [DllImport(Lib)] internal static extern int FPDFAnnot_SetFlags(IntPtr annot, int flags);
        [DllImport(Lib)] internal static extern int FPDFAnnot_AppendAttachmentPoints(IntPtr annot, ref FS_QUADPOINTSF quad);
        [DllImport(Lib)] internal static extern int FPDFAnnot_HasKey(IntPtr annot, byte[] key);
        [DllImport(Lib)] internal static extern int FPDFAnnot_GetValueType(IntPtr annot, byte[] key);
        [DllImport(Lib)] internal static extern ulong FPDFAnnot_GetStringValue(IntPtr annot, byte[] key, byte[] buffer, ulong buflen);
        [DllImport(Lib, CharSet = CharSet.Unicode)] internal static extern int FPDFAnnot_SetStringValue(IntPtr annot, byte[] key, string value);
        [DllImport(Lib)] internal static extern int FPDFAnnot_GetNumberValue(IntPtr annot, byte[] key, out float value);
        [DllImport(Lib)] internal static extern int FPDFAnnot_GetObjectCount(IntPtr annot);
        [DllImport(Lib)] internal static extern IntPtr FPDFAnnot_GetObject(IntPtr annot, int index);
        [DllImport(Lib, CharSet = CharSet.Unicode)] internal static extern int FPDFAnnot_SetAP(IntPtr annot, int mode, string value);

        #endregion

        #region Page objects, marks, fonts

        internal const int FPDF_PAGEOBJ_TEXT = 1, FPDF_PAGEOBJ_IMAGE = 3;
        internal const int FPDF_SEGMENT_LINETO = 0, FPDF_SEGMENT_BEZIERTO = 1, FPDF_SEGMENT_MOVETO = 2;

        [DllImport(Lib)] internal static extern int FPDFPage_CountObjects(IntPtr page);
        [DllImport(Lib)] internal static extern IntPtr FPDFPage_GetObject(IntPtr page, int index);
        [DllImport(Lib)] internal static extern int FPDFPageObj_GetType(IntPtr obj);
        [DllImport(Lib)] internal static extern int FPDFPageObj_GetBounds(IntPtr obj, out float left, out float bottom, out float right, out float top);
        [DllImport(Lib)] internal static extern int FPDFPageObj_GetFillColor(IntPtr obj, out uint r, out uint g, out uint b, out uint a);
        [DllImport(Lib)] internal static extern int FPDFPageObj_GetStrokeColor(IntPtr obj, out uint r, out uint g, out uint b, out uint a);
        [DllImport(Lib)] internal static extern int FPDFPath_GetDrawMode(IntPtr path, out int fillMode, out int stroke);
        [DllImport(Lib)] internal static extern int FPDFPageObj_SetFillColor(IntPtr obj, uint r, uint g, uint b, uint a);
        [DllImport(Lib)] internal static extern int FPDFTextObj_SetTextRenderMode(IntPtr text, int mode);
        [DllImport(Lib)] internal static extern int FPDFPageObj_CountMarks(IntPtr obj);
        [DllImport(Lib)] internal static extern IntPtr FPDFPageObj_GetMark(IntPtr obj, ulong index);
        [DllImport(Lib)] internal static extern int FPDFPageObjMark_CountParams(IntPtr mark);
        [DllImport(Lib)] internal static extern int FPDFPageObjMark_GetParamKey(IntPtr mark, ulong index, byte[] buffer, ulong buflen, out ulong outLen);
        [DllImport(Lib)] internal static extern int FPDFPageObjMark_GetParamValueType(IntPtr mark, byte[] key);
        [DllImport(Lib)] internal static extern int FPDFPageObjMark_GetParamIntValue(IntPtr mark, byte[] key, out int value);
        [DllImport(Lib)] internal static extern int FPDFPageObjMark_GetParamStringValue(IntPtr mark, byte[] key, byte[] buffer, ulong buflen, out ulong outLen);
        [DllImport(Lib)] internal static extern IntPtr FPDFText_LoadStandardFont(IntPtr doc, byte[] font);
        [DllImport(Lib)] internal static extern void FPDFFont_Close(IntPtr font);
        [DllImport(Lib)] internal static extern int FPDFFont_GetAscent(IntPtr font, float size, out float ascent);
        [DllImport(Lib)] internal static extern int FPDFFont_GetDescent(IntPtr font, float size, out float descent);
        [DllImport(Lib)] internal static extern int FPDFFont_GetGlyphWidth(IntPtr font, uint glyph, float size, out float width);
        [DllImport(Lib)] internal static extern IntPtr FPDFFont_GetGlyphPath(IntPtr font, uint glyph, float size);
        [DllImport(Lib)] internal static extern int FPDFGlyphPath_CountGlyphSegments(IntPtr path);
        [DllImport(Lib)] internal static extern IntPtr FPDFGlyphPath_GetGlyphPathSegment(IntPtr path, int index);
        [DllImport(Lib)] internal static extern int FPDFPathSegment_GetPoint(IntPtr segment, out float x, out float y);
        [DllImport(Lib)] internal static extern int FPDFPathSegment_GetType(IntPtr segment);
        [DllImport(Lib)] internal static extern int FPDFPathSegment_GetClose(IntPtr segment);

        #endregion

        #region Structure tree

        [DllImport(Lib)] internal static extern IntPtr FPDF_StructTree_GetForPage(IntPtr page);
        [DllImport(Lib)] internal static extern void FPDF_StructTree_Close(IntPtr tree);
        [DllImport(Lib)] internal static extern int FPDF_StructTree_CountChildren(IntPtr tree);
        [DllImport(Lib)] internal static extern IntPtr FPDF_StructTree_GetChildAtIndex(IntPtr tree, int index);
        [DllImport(Lib)] internal static extern int FPDF_StructElement_CountChildren(IntPtr elem);
        [DllImport(Lib)] internal static extern IntPtr FPDF_StructElement_GetChildAtIndex(IntPtr elem, int index);
        [DllImport(Lib)] internal static extern ulong FPDF_StructElement_GetAltText(IntPtr elem, byte[] buffer, ulong buflen);
        [DllImport(Lib)] internal static extern ulong FPDF_StructElement_GetType(IntPtr elem, byte[] buffer, ulong buflen);
        [DllImport(Lib)] internal static extern int FPDF_StructElement_GetMarkedContentIdCount(IntPtr elem);
        [DllImport(Lib)] internal static extern int FPDF_StructElement_GetMarkedContentIdAtIndex(IntPtr elem, int index);

        #endregion
    }
}
