/*
 * Decides whether a dragged item may be dropped on the window and opens the dropped file.
 * DragEnterPDF sets the drag effect, and DragDropPDF passes the path to
 * SaveLoadFile.OpenFileWithChecks. Both accept a drop only when the first path ends in .pdf, in
 * any letter case.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace CalvaFen.Functions
{
    class DragDropFile
    {
        public static void DragEnterPDF(ref DragEventArgs e)
        {
            // When the drag carries no file list, Effect is left as it was.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Only the first path is checked, so dragging "a.pdf" together with "b.txt" is
                // accepted, and only "a.pdf" is opened.
                string ext = Path.GetExtension(droppedFiles[0]);
                if (ext.ToUpper() == ".PDF")
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        public static void DragDropPDF(ref DragEventArgs e)
        {
            try
            {
                string[] droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                string ext = Path.GetExtension(droppedFiles[0]);
                if (ext.ToUpper() == ".PDF")
                {
                    string filename = droppedFiles[0];
                    SaveLoadFile.OpenFileWithChecks(filename, true, false, false);
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening is logged instead of escaping the drop handler.
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }
    }
}
