/*
 * Stand-in for the Patagames Pdfium.Net SDK: PdfPrintDocument and PrintSizeMode. Each page is
 * rendered by pdfium (with annotations, for printing) into a bitmap at the printer's resolution
 * (at most 300 dpi) and drawn into the print Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using Patagames.Pdf.Enums;

namespace Patagames.Pdf.Net.Controls.WinForms
{
    /// <summary>
    /// How pages are sized on paper.
    /// </summary>
    public enum PrintSizeMode
    {
        /// <summary>At the page's own size, from the top-left corner of the printable area.</summary>
        ActualSize,
    }

    /// <summary>
    /// Prints a <see cref="PdfDocument"/>.
    /// </summary>
    public partial class PdfPrintDocument : PrintDocument
    {
        private int pageIndex, lastPage;

        /// <summary>Prints a document.</summary>
        public PdfPrintDocument(PdfDocument document) : this(document, 0) { }

        /// <summary>Prints a document; the second argument is not used.</summary>
        public PdfPrintDocument(PdfDocument document, int mode)
        {
            Document = document;
        }

        /// <summary>The document printed.</summary>
        public PdfDocument Document { get; }

        /// <summary>How pages are sized on paper.</summary>
        public PrintSizeMode PrintSizeMode { get; set; }

        /// <summary>Works out the page range from the printer settings.</summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            int count = Document.Pages.Count;
            pageIndex = 0;
            lastPage = count - 1;
            if (PrinterSettings.PrintRange == PrintRange.SomePages)
            {
                pageIndex = Math.Max(0, PrinterSettings.FromPage - 1);
                lastPage = Math.Min(count - 1, PrinterSettings.ToPage - 1);
            }
            else if (PrinterSettings.PrintRange == PrintRange.CurrentPage)
                pageIndex = lastPage = Math.Min(count - 1, Math.Max(0, Document.Pages.CurrentIndex));
        }

        /// <summary>Turns the paper to suit the page.</summary>
        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);
            if (pageIndex > lastPage) return;
            SizeF size = PageSize(Document.Pages[pageIndex]);
            e.PageSettings.Landscape = size.Width > size.Height;
        }

        /// <summary>Renders one page into the print Graphics.</summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (pageIndex > lastPage) { e.HasMorePages = false; return; }
            PdfPage page = Document.Pages[pageIndex];
            bool wasLoaded = page.IsLoaded;
            SizeF points = PageSize(page);
            // Graphics units are hundredths of an inch.
            var target = new RectangleF(0, 0, points.Width * 100 / 72, points.Height * 100 / 72);
            float dpi = Math.Min(300, Math.Max(72, e.Graphics.DpiX));
            int width = Math.Max(1, (int)(target.Width * dpi / 100)), height = Math.Max(1, (int)(target.Height * dpi / 100));
            using (Bitmap bitmap = page.RenderBitmap(width, height, new Rectangle(0, 0, width, height), 0, RenderFlags.FPDF_PRINTING))
                e.Graphics.DrawImage(bitmap, target);
            if (!wasLoaded) page.Dispose();
            pageIndex++;
            e.HasMorePages = pageIndex <= lastPage;
        }

        private static SizeF PageSize(PdfPage page)
        {
            return new SizeF(page.Width, page.Height);
        }
    }
}
