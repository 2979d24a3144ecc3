/*
 * Opens, saves and reloads PDF documents in the two shared viewers held in Globals, and keeps the
 * unsaved-changes flag and the save buttons in step. Saving writes the document to a temp file,
 * closes both viewers so the target can be overwritten, copies the temp file over it and reopens
 * it through OpenFile, then restores page, zoom and scroll. OpenFileWithChecks puts an
 * unsaved-changes prompt and an optional file dialog in front of OpenFile, and LoadLastFile
 * reopens the path stored in settings. When several CalvaFen processes run, OpenFile first offers
 * the path to the others through a shared file and window messages, and stops if one accepts.
 * Globals.sPath and Globals.bSave are the shared state these methods read and reset.
 */
using CalvaFen.Forms;
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CalvaFen.Functions
{
    internal class SaveLoadFile
    {
        /// <summary>
        /// SendMessage blocks until the target window has handled the message, so its return value
        /// is the other instance's reply.
        /// </summary>
        [DllImport("User32.Dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Brings the instance that accepted a file to the front before this one stops loading or
        /// quits.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        //update ui elements
        public static void UpdatePageUI(bool updateSaveIcon)
        {
            try
            {
                // Without a loaded document there is no current page to dispose, so nothing
                // changes and the save flag is left as it was.
                if (Globals.MainPdfViewer.Document != null)
                {
                    Globals.MainPdfViewer.CurrentPage.Dispose();

                    Globals.MainPdfViewer.DeselectText();
                    // Callers pass true after an edit, so the document is marked changed and the
                    // save buttons are enabled.
                    if (updateSaveIcon)
                    {
                        SaveFlagToggle(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure above, including the dispose, is only reported with this message,
                // and the save flag is not set in that case.
                MessageBox.Show(Globals.MainWindow, "The document could not be saved. It could be opened by another program or user. Please close the document or use Save As.", "CalvaFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //save file
        public static bool SaveFile(bool userSaveCheck = false, bool saveAsDialog = false)
        {
            string saveName;
            bool returnVal;

            // With no document path there is nothing to save, and the else branch returns true so
            // callers such as OpenFileWithChecks carry on.
            if (!String.IsNullOrEmpty(Globals.sPath))
            {
                // saveName starts as the current path and is replaced only by a Save As choice.
                saveName = Globals.sPath;

                // In prompt mode the method returns early unless the user picks Yes: no pending
                // changes gives true, No clears the flag and gives true, and Cancel or closing the
                // box gives false so the caller can abort.
                if (userSaveCheck)
                {
                    if (Globals.bSave)
                    {
                        switch (MessageBox.Show(Globals.MainWindow, "There are unsaved changes.  Would you like to save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel))
                        {
                            // Yes falls through to the normal save below, which uses the current
                            // path unless saveAsDialog is also set.
                            case DialogResult.Yes:
                                break;
                            case DialogResult.No:
                                //flag toggle off save flag
                                SaveFlagToggle(false);
                                return true;
                            default:
                                return false;
                        }

                    }
                    else
                    {
                        return true;
                    }
                }

                if (saveAsDialog)
                {
                    using (System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                    {
                        saveFileDialog.Filter = "PDF Files (*.pdf)|*.pdf|All (*.*)|*.*";
                        saveFileDialog.Title = "Save PDF File";
                        // Only the bare name is suggested, so for a current path ending in
                        // report.pdf the dialog opens with report.
                        saveFileDialog.FileName = Path.GetFileNameWithoutExtension(saveName);

                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && saveFileDialog.FileName != "")
                        {
                            saveName = saveFileDialog.FileName;
                        }
                        else
                        {
                            //save cancelled so get out!
                            return false;
                        }
                    }
                }

                //always save page to 0
                int currentPageIndex = 0;
                // These zero defaults are what the catch block restores when the failure happens
                // before the real view state is read.
                int currentHorizontalScroll = 0;
                int currentVerticalScroll = 0;

                // Stays empty if the failure occurs before the temp name is built.
                string tempOutputFilePath = "";

                try
                {
                    if (!String.IsNullOrEmpty(saveName))
                    {
                        //first save temp file
                        Highlighting.RemoveAnnotationSelection();
                        // The temp copy keeps the target's file name, so saving report.pdf first
                        // writes report.pdf into the user's temp folder; the open file is not
                        // written while the viewers still hold it.
                        tempOutputFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(saveName));
                        // NoIncremental writes a complete file rather than appending changes to
                        // the existing one.
                        Globals.MainPdfViewer.Document.Save(tempOutputFilePath, Patagames.Pdf.Enums.SaveFlags.NoIncremental);


                        //save page
                        currentPageIndex = Globals.MainPdfViewer.CurrentIndex;
                        currentHorizontalScroll = Globals.MainPdfViewer.HorizontalScroll.Value;
                        currentVerticalScroll = Globals.MainPdfViewer.VerticalScroll.Value;
                        float currentZoom = Globals.MainPdfViewer.Zoom;
                        // The top-left of the view in page coordinates, used after the reload to
                        // scroll back to the same spot at the same zoom.
                        PointF savedScrollCoords = Globals.MainPdfViewer.ClientToPage(currentPageIndex, new Point(0, 0));


                        // Layout is suspended while the document is closed and reopened, and
                        // resumed once the view has been restored.
                        Globals.MainWindow.SuspendLayout();
                        //close the document
                        Globals.MainPdfViewer.CloseDocument();
                        // Both viewers loaded from the same path, so both must release it before
                        // File.Copy can overwrite the target.
                        Globals.ThumbnailPdfViewer.CloseDocument();

                        //copy the file to the right place and reload the dang thing
                        System.IO.File.Copy(tempOutputFilePath, saveName, true);
                        // updateSave false leaves the stored startup path alone; OpenFile also
                        // clears the save flag, sets sPath to saveName, which after Save As makes
                        // the new name current, and sets FitToWidth, which the next line replaces
                        // with Zoom so the saved zoom can be reapplied.
                        OpenFile(saveName, false, false);
                        Globals.MainPdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.Zoom;

                        //reset the page
                        Globals.MainPdfViewer.CurrentIndex = currentPageIndex;
                        Globals.MainPdfViewer.Zoom = currentZoom;
                        Globals.MainPdfViewer.ScrollToPoint(Globals.MainPdfViewer.CurrentIndex, savedScrollCoords);

                        Globals.MainWindow.ResumeLayout();

                        // The temp file is removed only on success; on failure it is kept because
                        // the catch may reload from it.
                        File.Delete(tempOutputFilePath);

                        //flag toggle off save flag
                        SaveFlagToggle(false);
                    }
                    // Also true when saveName is empty and nothing was written.
                    returnVal = true;
                }
                catch (Exception ex)
                {
                    // Matches the SuspendLayout above when the failure came after it.
                    Globals.MainWindow.ResumeLayout();

                    //the document was closed for the copy, so open the temp copy again, which holds the changes
                    if (Globals.MainPdfViewer.Document == null)
                    {
                        // A null document means the viewers were already closed, so the unsaved
                        // edits exist only in the temp file; reloading from it keeps them on
                        // screen.
                        Globals.MainPdfViewer.LoadDocument(tempOutputFilePath);
                        Globals.ThumbnailPdfViewer.LoadDocument(tempOutputFilePath);

                        // Page and scroll use the values read before closing, or the zero defaults
                        // if the failure came earlier.
                        Globals.ThumbnailPdfViewer.CurrentIndex = currentPageIndex;
                        Globals.MainPdfViewer.CurrentIndex = currentPageIndex;

                        //reset the page
                        if (Globals.MainPdfViewer.Document.Pages.Count > 1)
                        {
                            //if you scroll on a single page doc it moves the page, don't do this.
                            Globals.MainPdfViewer.HorizontalScroll.Value = currentHorizontalScroll;
                            Globals.MainPdfViewer.VerticalScroll.Value = currentVerticalScroll;
                        }

                    }

                    MessageBox.Show(Globals.MainWindow, "The document could not be saved. It could be read only, or could be opened by another program or user. Please close the document or use Save As.", "CalvaFen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The save flag is not cleared, so the changes still count as unsaved.
                    returnVal = false;
                }
            }
            else
            {
                //nothing to save!
                return true;
            }

            return returnVal;
        }

        //save flag toggle
        public static void SaveFlagToggle(bool hasChanges)
        {
            // Globals.bSave is the flag SaveFile checks in prompt mode; both save controls follow
            // it, so they are enabled only while there are changes.
            Globals.bSave = hasChanges;
            Globals.MainWindow.ToolStripSave.Enabled = hasChanges;
            Globals.MainWindow.ToolFileSave.Enabled = hasChanges;
            // Refresh repaints the tool strip so the new enabled state shows at once.
            Globals.MainWindow.ToolStrip.Refresh();
        }

        //open file with check
        public static bool OpenFileWithChecks(string pathToOpen, bool updateSave, bool showOpenDialog, bool isStartup = false)
        {
            try
            {
                // The current document is reset and speech stopped before the save prompt, since
                // the open that follows replaces the document.
                Globals.functions.ResetPagePDF();

                //stop speaking text
                TextToSpeech.StopTextPDF();

                //do save timeeeeee
                if (SaveFile(true, false) == false)
                {
                    //cancel pressed, don't save
                    return false;
                }

                if (showOpenDialog)
                {
                    using (System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog())
                    {
                        openFileDialog.Filter = "PDF Files (*.pdf)|*.pdf";
                        openFileDialog.RestoreDirectory = true;
                        openFileDialog.Title = "Load PDF File";

                        // The extension is compared in upper case, so .pdf and .PDF both pass; a
                        // typed name with another extension is treated like a cancel.
                        if (openFileDialog.ShowDialog(Globals.MainWindow) == DialogResult.OK && Path.GetExtension(openFileDialog.FileName).ToUpper() == ".PDF")
                        {
                            pathToOpen = openFileDialog.FileName;
                            // A file chosen in the dialog always becomes the stored startup file,
                            // whatever the caller passed.
                            updateSave = true;
                        }
                        else
                        {
                            //didn't pick a file so get out.
                            return false;
                        }
                    }
                }

                return OpenFile(pathToOpen, updateSave, isStartup);
            }
            catch (Exception ex)
            {
                // Exceptions from the prompt, the dialog or the open are logged and reported to
                // the caller as false.
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
                return false;
            }
        }

        //open file
        public static bool OpenFile(string pathToOpen, bool updateSave, bool isStartup = false)
        {
            bool returnVal;

            try
            {
                // A missing file clears the current path, disables the toolbar, forgets the stored
                // startup path and closes the document, so a stale path is not retried on the next
                // start.
                if (!System.IO.File.Exists(pathToOpen))
                {
                    MessageBox.Show(Globals.MainWindow, "CalvaFen could not find '" + System.IO.Path.GetFileName(pathToOpen) + "'.  Please try again.");

                    Globals.sPath = null;
                    Globals.functions.ToggleToolBar(false);
                    SaveLoadSettings.SetDefaultFilePath(string.Empty);
                    Globals.functions.CloseFile(false);
                    returnVal = false;
                }
                else
                {
                    //send message to close it
                    try
                    {
                        // Other running instances are found by process name; with only this one
                        // running the hand-off is skipped. This also runs when SaveFile reloads a
                        // saved file, with isStartup false.
                        Process[] processes = Process.GetProcessesByName("CalvaFen");
                        if (processes.Count() > 1)
                        {
                            if (System.IO.File.Exists(Globals.CrossAppPdfPath))
                            {
                                System.IO.File.Delete(Globals.CrossAppPdfPath);
                            }

                            // The path to open is written to the shared file named in Globals
                            // before any instance is messaged.
                            System.IO.File.WriteAllText(Globals.CrossAppPdfPath, pathToOpen);

                            foreach (Process process in processes)
                            {
                                // This instance's own window is skipped by comparing window
                                // handles.
                                if (process.MainWindowHandle != Globals.MainWindow.Handle)
                                {
                                    IntPtr response = new IntPtr(0);

                                    // At startup the other instance is asked first with message
                                    // 1026; a reply of 1 brings it forward, quits this instance
                                    // and ends loading.
                                    if (isStartup)
                                    {
                                        response = SendMessage(process.MainWindowHandle, 1026, IntPtr.Zero, IntPtr.Zero);
                                        if (response.ToInt32() == 1)
                                        {
                                            SetForegroundWindow(process.MainWindowHandle);
                                            //called from startup, close this instance.
                                            Globals.functions.QuitPdf();

                                            return false;
                                        }
                                    }

                                    // Otherwise, or when 1026 was refused, message 1025 is sent; a
                                    // reply of 1 again ends loading here, and a startup instance
                                    // also quits. Any other reply moves on to the next process.
                                    response = SendMessage(process.MainWindowHandle, 1025, IntPtr.Zero, IntPtr.Zero);
                                    if (response.ToInt32() == 1)
                                    {
                                        SetForegroundWindow(process.MainWindowHandle);
                                        if (isStartup)
                                        {
                                            Globals.functions.QuitPdf();
                                        }

                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    catch { }

                    // Failures in the hand-off are swallowed by the empty catch above, so loading
                    // continues in this instance.
                    Globals.MainPdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.FitToWidth;
                    Globals.MainPdfViewer.RenderFlags = Patagames.Pdf.Enums.RenderFlags.None;
                    Globals.ThumbnailPdfViewer.RenderFlags = Patagames.Pdf.Enums.RenderFlags.FPDF_THUMBNAIL;

                    //close existing if there is one...
                    if (Globals.MainPdfViewer.Document != null)
                    {
                        // An open document is closed first; both viewers are then loaded fresh
                        // from pathToOpen.
                        Globals.functions.CloseFile(true, null);
                    }

                    // Disposed documents are skipped so CloseDocument is called only on one still
                    // alive.
                    if (Globals.ThumbnailPdfViewer.Document != null && !Globals.ThumbnailPdfViewer.Document.IsDisposed)
                    {
                        Globals.ThumbnailPdfViewer.CloseDocument();
                    }

                    //stop speaking text
                    TextToSpeech.StopTextPDF();

                    //load stuff into our pdf...
                    try
                    {
                        // The thumbnail viewer loads first; an encrypted file throws
                        // InvalidPasswordException here and goes to the prompt below.
                        Globals.ThumbnailPdfViewer.LoadDocument(pathToOpen);
                        Globals.MainPdfViewer.LoadDocument(pathToOpen);
                    }
                    catch (Patagames.Pdf.Net.Exceptions.InvalidPasswordException)
                    {
                        DialogResult pwResult;
                        using (PasswordForm pwForm = new PasswordForm(pathToOpen))
                        {
                            pwForm.MessageLabel.Text = "'" + Path.GetFileName(pathToOpen) + "' is password protected.  Please enter a password to access the document.";
                            // On OK the entered password is read from Globals.PdfPassword, not
                            // from the form.
                            pwResult = pwForm.ShowDialog();
                        }

                        switch (pwResult)
                        {
                            case DialogResult.OK:
                                System.IntPtr ssPointer = System.IntPtr.Zero;

                                try
                                {
                                    // The SecureString is copied into unmanaged memory to get a
                                    // plain string for LoadDocument; the finally block zeroes and
                                    // frees that buffer even if loading throws, and a rejected
                                    // password then goes to the outer catch.
                                    ssPointer = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(Globals.PdfPassword);
                                    string password = System.Runtime.InteropServices.Marshal.PtrToStringUni(ssPointer);

                                    Globals.ThumbnailPdfViewer.LoadDocument(pathToOpen, password);
                                    Globals.MainPdfViewer.LoadDocument(pathToOpen, password);
                                }
                                finally
                                {
                                    System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(ssPointer);
                                }

                                break;
                            case DialogResult.Cancel:
                            case DialogResult.Abort:
                                // The stored startup file is reopened only when it differs from
                                // this one, so cancelling the prompt for the stored file itself
                                // does not loop back into the same prompt through LoadLastFile.
                                if (pathToOpen != SaveLoadSettings.GetDefaultFilePath())
                                {
                                    LoadLastFile();
                                }
                                return false;

                        }
                    }

                    //that worked fine...
                    Globals.MainWindow.txtPageNumber.Text = Globals.functions.GetCurrentPageIndex().ToString();
                    // The page label shows a slash and the count, for example "/ 12" for a
                    // twelve-page file.
                    Globals.MainWindow.lblPageNumber.Text = "/ " + Globals.MainPdfViewer.Document.Pages.Count.ToString();
                    Globals.functions.ChangeFormTitle(System.IO.Path.GetFileNameWithoutExtension(pathToOpen));
                    // sPath is set only after a successful load, so SaveFile treats the new
                    // document as the one to save.
                    Globals.sPath = pathToOpen;


                    Globals.functions.ToggleToolBar(true);

                    //update settings!
                    if (updateSave)
                    {
                        // Only callers that pass updateSave store the path for the next start;
                        // SaveFile and LoadLastFile pass false.
                        SaveLoadSettings.SetDefaultFilePath(Globals.sPath);
                    }

                    Globals.MainWindow.ToolStripMouseSelect.CheckState = CheckState.Checked;

                    Globals.functions.DoesPDFHaveText();
                    Globals.functions.DoesPDFHavePages();
                    Globals.functions.DoesPDFHaveAForm();
                    Globals.functions.ChangeNavButtons();
                    Globals.functions.ResetFlagsAndToggleButtons();
                    SaveFlagToggle(false);

                    //reset spath and save flag (loading document sets change flag)
                    Globals.sPath = pathToOpen;
                    SaveFlagToggle(false);
                    returnVal = true;
                }
            }
            catch (Exception ex)
            {
                // Every other failure, including a rejected password, ends here with the same
                // reset as a missing file plus an error log entry.
                MessageBox.Show(Globals.MainWindow, "CalvaFen could not open '" + System.IO.Path.GetFileName(pathToOpen) + "' because the file format is not supported or the file has been damaged.");

                Globals.sPath = null;
                Globals.functions.ToggleToolBar(false);
                SaveLoadSettings.SetDefaultFilePath(string.Empty);
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
                Globals.functions.CloseFile(false);
                return false;
            }

            return returnVal;
        }



        /// <summary>
        /// Reopens the file stored in settings and restores its page, zoom and scroll; any outcome
        /// that does not end with the file loaded clears the stored path so the next start does not
        /// try it again.
        /// </summary>
        public static void LoadLastFile()
        {
            try
            {
                //get last open for startup
                string filePath = SaveLoadSettings.GetDefaultFilePath();

                bool fileLoaded = false;
                // An empty stored path means nothing was open last time; fileLoaded stays false
                // and the empty path is written back.
                if (!String.IsNullOrEmpty(filePath))
                {
                    //file exists in path we know was loaded last time?
                    if (System.IO.File.Exists(filePath))
                    {
                        //no save check or save on startup... false false please!
                        if (OpenFileWithChecks(filePath, false, false))
                        {
                            //now reload the page
                            Globals.functions.SetCurrentPageIndex(SaveLoadSettings.GetDefaultFilePage());
                            // OpenFileWithChecks still runs the unsaved-changes prompt, so a
                            // Cancel there counts as not loaded. The page index is the stored page
                            // minus one, so a stored 5 opens index 4, and Zoom mode replaces the
                            // FitToWidth that OpenFile set so the stored zoom applies.
                            Globals.MainPdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.Zoom;
                            Globals.MainPdfViewer.Zoom = SaveLoadSettings.GetDefaultZoom();
                            // Both scroll values are applied after the zoom has been set, vertical
                            // first.
                            Globals.MainPdfViewer.VerticalScroll.Value = SaveLoadSettings.GetDefaultVerticalScrollIndex();
                            Globals.MainPdfViewer.HorizontalScroll.Value = SaveLoadSettings.GetDefaultHorizontalScrollIndex();
                            fileLoaded = true;
                            // Clears the save flag again after the view changes made above.
                            SaveFlagToggle(false);
                        }
                    }
                }

                if (!fileLoaded)
                {
                    //no longer working this file out, reset settings.
                    SaveLoadSettings.SetDefaultFilePath(string.Empty);
                }
            }
            catch (Exception ex)
            {
                //no longer working this file out, reset settings.
                SaveLoadSettings.SetDefaultFilePath(string.Empty);
                // The stored path is cleared before logging, so a failure while restoring the view
                // also drops the file from the next start.
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
}
