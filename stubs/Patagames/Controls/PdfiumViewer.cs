/*
 * Stand-in for the Patagames Pdfium.Net SDK: the native pdfium calls that the viewer control makes
 * beyond the document layer's (coordinate conversion and form-field input). Like every pdfium call,
 * they are made inside lock (Pdfium.Sync).
 */
using System;
using System.Runtime.InteropServices;

namespace Patagames.Pdf
{
    internal static partial class Pdfium
    {
        #region Viewer: coordinates and form input

        [DllImport(Lib)] internal static extern int FPDF_DeviceToPage(IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, int deviceX, int deviceY, out double pageX, out double pageY);
        [DllImport(Lib)] internal static extern int FPDF_PageToDevice(IntPtr page, int startX, int startY, int sizeX, int sizeY, int rotate, double pageX, double pageY, out int deviceX, out int deviceY);
        [DllImport(Lib)] internal static extern int FORM_OnMouseMove(IntPtr form, IntPtr page, int modifier, double pageX, double pageY);
        [DllImport(Lib)] internal static extern int FORM_OnLButtonDown(IntPtr form, IntPtr page, int modifier, double pageX, double pageY);
        [DllImport(Lib)] internal static extern int FORM_OnLButtonUp(IntPtr form, IntPtr page, int modifier, double pageX, double pageY);
        [DllImport(Lib)] internal static extern int FORM_OnKeyDown(IntPtr form, IntPtr page, int keyCode, int modifier);
        [DllImport(Lib)] internal static extern int FORM_OnChar(IntPtr form, IntPtr page, int ch, int modifier);
        [DllImport(Lib)] internal static extern int FPDFPage_HasFormFieldAtPoint(IntPtr form, IntPtr page, double pageX, double pageY);

        #endregion
    }
}
