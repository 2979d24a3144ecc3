using System;
using System.Diagnostics;
using Patagames.Pdf.Net.Controls.WinForms;

namespace CalvaFen.Functions
{
    /// <summary>
    /// Zooms the main viewer one preset step in or out, or to a fit mode, and keeps the zoom
    /// buttons enabled to match.
    /// </summary>
    class ZoomFunction
    {
        /// <summary>
        /// Zoom steps in percent. The viewer's Zoom property takes a fraction, so 100 becomes 1.0.
        /// </summary>
        private static readonly float[] zoomLevels = { 5f, 8.33f, 12.5f, 25f, 33.33f, 50f, 66.67f, 75f, 100f, 125f, 150f, 200f, 300f, 400f, 600f, 800f };

        /// <summary>
        /// Index into zoomLevels for the current zoom.
        /// </summary>
        private static int currentZoomIndex;

        /// <summary>
        /// Zooms in one preset step.
        /// </summary>
        public static void ZoomIn()
        {
            ZoomToolPDF(true);
        }

        /// <summary>
        /// Zooms out one preset step.
        /// </summary>
        public static void ZoomOut()
        {
            ZoomToolPDF(false);
        }

        /// <summary>
        /// Steps the zoom one preset up or down. The current zoom is snapped to the nearest preset
        /// first, so fit modes get a real starting point, and the zoom is applied only if the step
        /// changed.
        /// </summary>
        private static void ZoomToolPDF(bool zoomIn)
        {
            try
            {
                CalculateCurrentZoom();

                int oldIndex = currentZoomIndex;
                if (zoomIn)
                {
                    if (currentZoomIndex < (zoomLevels.Length - 1))
                    {
                        currentZoomIndex++;
                    }
                }
                else
                {
                    if (currentZoomIndex > 0)
                    {
                        currentZoomIndex--;
                    }
                }

                // At the smallest step only zoom in stays enabled, and at the largest only zoom
                // out.
                if (currentZoomIndex == 0)
                {
                    ToggleZoomButtons(false, true);
                }
                else if (currentZoomIndex == zoomLevels.Length - 1)
                {
                    ToggleZoomButtons(true, false);
                }
                else
                {
                    ToggleZoomButtons(true, true);
                }

                // Update Zoom
                if (currentZoomIndex != oldIndex)
                {
                    Globals.MainPdfViewer.SizeMode = SizeModes.Zoom;
                    Globals.MainPdfViewer.Zoom = zoomLevels[currentZoomIndex] / 100;
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Sets currentZoomIndex to the preset closest to the actual zoom, keeping the lower index
        /// on a tie. With no document the index is left unchanged.
        /// </summary>
        private static void CalculateCurrentZoom()
        {
            float currentZoomPrecentage = GetCurrentZoom();
            if (currentZoomPrecentage != -1)
            {
                float smallestDistance = Single.MaxValue;
                currentZoomIndex = 0;
                for (int i = 0; i < zoomLevels.Length; i++)
                {
                    float distance = Math.Abs(zoomLevels[i] - currentZoomPrecentage);
                    if (smallestDistance > distance)
                    {
                        smallestDistance = distance;
                        currentZoomIndex = i;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the zoom the main viewer shows, in percent, or -1 with no document. In a fit mode it
        /// is worked out from the width of the page as drawn, at 96 pixels to 72 points.
        /// </summary>
        private static float GetCurrentZoom()
        {
            if (Globals.MainPdfViewer.Document == null || Globals.MainPdfViewer.Document.Pages.Count == 0)
            {
                return -1;
            }

            if (Globals.MainPdfViewer.SizeMode == SizeModes.Zoom)
            {
                return Globals.MainPdfViewer.Zoom * 100;
            }

            return Globals.MainPdfViewer.CalcActualRect(Globals.MainPdfViewer.CurrentIndex).Width * 100 / (Globals.MainPdfViewer.CurrentPage.Width / 72 * 96);
        }

        /// <summary>
        /// Enables the zoom buttons.
        /// </summary>
        private static void ToggleZoomButtons(bool zoomOut, bool zoomIn)
        {
            Globals.MainWindow.ToolStripZoomOut.Enabled = zoomOut;
            Globals.MainWindow.ToolStripZoomIn.Enabled = zoomIn;
        }

        /// <summary>
        /// Sets a fit mode, or Zoom mode, on the main viewer.
        /// </summary>
        public static void ZoomPDF(SizeModes sizeMode)
        {
            try
            {
                Globals.MainPdfViewer.SizeMode = sizeMode;
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }
    }
}
