/*
 * The main page viewer: the PDF viewer control joined to the program, which creates it in
 * MainForm.Designer.cs and reaches it as Globals.MainPdfViewer.
 */
using System;
using System.Windows.Forms;
using CalvaFen.Functions;
using Patagames.Pdf.Net.Controls.WinForms;

namespace CalvaFen
{
    /// <summary>
    /// The main page viewer. It hands its clicks (while a document is open), mouse moves, finished
    /// text selections and page changes to the program's PdfFunctions, and lets the arrow, page and
    /// Home/End keys reach the main window's key handler.
    /// </summary>
    public class PdfViewerControl : PdfViewer
    {
        /// <summary>
        /// Creates the viewer and routes its selection and page changes.
        /// </summary>
        public PdfViewerControl()
        {
            SelectionChanged += PdfViewerControl_SelectionChanged;
            CurrentPageChanged += PdfViewerControl_CurrentPageChanged;
        }

        /// <summary>
        /// Occurs when a text selection is finished.
        /// </summary>
        private void PdfViewerControl_SelectionChanged(object sender, EventArgs e)
        {
            Globals.functions?.SelectionChanged();
        }

        /// <summary>
        /// Occurs when another page becomes the current one.
        /// </summary>
        private void PdfViewerControl_CurrentPageChanged(object sender, EventArgs e)
        {
            Globals.functions?.ChangePagePDF();
        }

        /// <summary>
        /// A click on the page sets the reading start, selects an annotation or places a note.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (Document != null) Globals.functions?.ClickPDF();
        }

        /// <summary>
        /// Moving over a highlight lets a click select it rather than start a text selection.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Globals.functions?.PdfViewer_MouseMove(this, e);
        }

        /// <summary>
        /// The page keys go on to the main window's key handler rather than moving the focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }
    }
}
