/*
 * Drives the running CalvaFen window through the shared App fixture to check opening, saving,
 * closing, exiting and printing PDF files. Each test works on a copy of a sample file in the work
 * folder and acts on the UI thread through app.Ui. A background task with app.OnDialog is started
 * before each UI action that shows a modal dialog, because that action does not return until the
 * dialog closes. Results are checked in the program's globals and also by reading saved files back
 * in a separate PdfViewer through Annotations and Subtypes. xUnit builds a new instance for each
 * test, so the constructor clears Globals.bSave before every one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalvaFen.Forms;
using CalvaFen.Functions;
using Patagames.Pdf.Net.Controls.WinForms;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Opening, saving, closing and printing files.
    /// </summary>
    [Collection("App")]
    public class FileTests
    {
        /// <summary>
        /// The fixture shared by the App collection, whose tests use one running window and so run
        /// one after another.
        /// </summary>
        private readonly App app;

        public FileTests(App app)
        {
            this.app = app;
            // Changes an earlier test left unsaved would hold up closing the file with a prompt.
            app.Ui(() => Globals.bSave = false);
        }

        /// <summary>Types a path into Mono's file dialog and presses its button.</summary>
        private static void ChooseFile(Form dialog, string path, string button)
        {
            // The path box is picked by its exact ComboBox type, so subclasses are passed over,
            // and drop-down-only lists are passed over too. First throws if the dialog has no such
            // box.
            App.AllControls(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
            App.Click(dialog, button);
        }

        /// <summary>The annotations' subtypes on a page of a PDF file, as another reader opening it sees them.</summary>
        internal static string[] Annotations(string path, int pageIndex)
        {
            // A separate viewer, not the program's main one, so the file is read back as it is
            // stored on disk rather than from the program's in-memory document.
            var viewer = new PdfViewer();
            // The cast selects the overload that takes a password string, and no password is
            // passed.
            viewer.LoadDocument(path, (string)null);
            try
            {
                return Subtypes(viewer.Document.Pages[pageIndex].Annots);
            }
            finally
            {
                // The finally closes the document even when the page index is out of range or
                // reading the annotations throws.
                viewer.CloseDocument();
            }
        }

        /// <summary>
        /// Selects characters 4 to 14 on the first page, the text "quick brown" in the sample, and
        /// highlights them in yellow. This leaves the unsaved change that the save, close and print
        /// tests build on.
        /// </summary>
        private void HighlightQuickBrown() => app.Ui(() =>
        {
            Globals.MainPdfViewer.SelectText(0, 4, 0, 14);
            Globals.HighlightColor = Functions.TalsatecColours.Colours.Yellow;
            Highlighting.GenerateHighlight();
        });

        [Fact]
        public void OpenShowsTheFileChosen()
        {
            // Closes whatever an earlier test left open, so the open dialog starts from an empty
            // viewer.
            app.Ui(() => Globals.functions.CloseFile(false));
            string path = Path.Combine(App.WorkDir, "chosen.pdf");
            // The true argument overwrites a copy left by an earlier run.
            File.Copy(Path.Combine(App.Data, "sample.pdf"), path, true);

            // The watcher starts before the click because PerformClick blocks while the modal
            // dialog is open; Wait then makes sure the dialog was answered.
            Task<string> answer = Task.Run(() => app.OnDialog("Load PDF File", d => ChooseFile(d, path, "Open")));
            app.Ui(() => app.Form.ToolStripOpen.PerformClick());
            answer.Wait();

            Assert.Equal(path, app.Ui(() => Globals.sPath));
            // The sample has three pages, so a count of 3 shows that the chosen file itself was
            // loaded.
            Assert.Equal(3, app.Ui(() => Globals.MainPdfViewer.Document.Pages.Count));
        }

        [Fact]
        public void APasswordProtectedPdfOpensWithItsPasswordAfterAWrongOne()
        {
            app.Ui(() => Globals.functions.CloseFile(false));
            string path = Path.Combine(App.WorkDir, "locked.pdf");
            File.Copy(Path.Combine(App.Data, "locked.pdf"), path, true);

            // Set inside the dialog task and read only after answers.Result has waited for that
            // task.
            bool buttonsInside = false;
            // Three dialogs with the "Password" title come in turn: the prompt, answered with a
            // wrong password; the message box reporting the error; then the prompt again, answered
            // with the right password. The error text is returned for the assertion.
            Task<string> answers = Task.Run(() =>
            {
                app.OnDialog("Password", d =>
                {
                    // OK and Cancel lie inside the dialog, where the mouse can click them.
                    buttonsInside = App.AllControls(d).OfType<Button>().All(b => d.ClientRectangle.Contains(d.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))));
                    ((PasswordForm)d).PasswordTextBox.Text = "wrong";
                    App.Click(d, "OK");
                });
                string message = app.OnDialog("Password", d => App.Click(d, "OK"), 20000);
                app.OnDialog("Password", d =>
                {
                    ((PasswordForm)d).PasswordTextBox.Text = "secret";
                    App.Click(d, "OK");
                });
                return message;
            });
            // The file is opened directly rather than through the toolbar, so no file dialog is
            // involved. The call returns after the last prompt has been answered.
            app.Ui(() => SaveLoadFile.OpenFileWithChecks(path, true, false));
            // Result also waits for the dialog task to end, so buttonsInside has been set before
            // it is checked.
            Assert.Contains("The password is incorrect", answers.Result);
            Assert.True(buttonsInside);

            Assert.Equal(path, app.Ui(() => Globals.sPath));
            // Text read from the first page shows that the document was opened with the right
            // password.
            Assert.Contains("quick brown", app.Ui(() => Globals.MainPdfViewer.Document.Pages[0].Text.GetText(0, 60)));
        }

        [Fact]
        public void APdfDroppedOnTheWindowOpensAndOtherFilesDoNot()
        {
            app.Ui(() => Globals.functions.CloseFile(false));
            string pdf = Path.Combine(App.WorkDir, "dropped.pdf");
            string text = Path.Combine(App.WorkDir, "dropped.txt");
            File.Copy(Path.Combine(App.Data, "sample.pdf"), pdf, true);
            File.WriteAllText(text, "not a PDF");

            // Builds the event arguments for a file drop carrying one path and calls the form's
            // protected handler named by step on the UI thread. The same arguments object is
            // returned so the test can check the Effect that the handler set.
            DragEventArgs Drop(string path, string step)
            {
                var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                app.Ui(() => App.Call(app.Form, step, e));
                return e;
            }

            // A text file is refused at drag enter by leaving Effect at None, and dropping it
            // anyway loads no document.
            Assert.Equal(DragDropEffects.None, Drop(text, "OnDragEnter").Effect);
            Drop(text, "OnDragDrop");
            Assert.Null(app.Ui(() => Globals.MainPdfViewer.Document));

            Assert.Equal(DragDropEffects.Copy, Drop(pdf, "OnDragEnter").Effect);
            Drop(pdf, "OnDragDrop");
            Assert.Equal(pdf, app.Ui(() => Globals.sPath));
        }

        [Fact]
        public void SaveWritesTheHighlightIntoThePdfWithoutTheSelectionFrame()
        {
            // The returned path is the file that Save writes to.
            string path = app.Open("sample.pdf", "save.pdf");
            HighlightQuickBrown();
            // Selecting the highlight puts a teal frame round it, which is not to be saved.
            app.ClickPage(0, app.Ui(() => Centre(Globals.MainPdfViewer.CurrentPage.Annots[0].Rectangle)));
            // The viewer now holds the highlight and a square frame annotation, and only the
            // highlight may reach the file.
            Assert.Equal(new[] { "Highlight", "Square" }, app.Ui(() => Subtypes(Globals.MainPdfViewer.CurrentPage.Annots)));

            app.Ui(() => app.Form.ToolStripSave.PerformClick());

            // Reading the file back in a separate viewer shows what was actually written. After
            // the save, neither the unsaved flag nor the Save button stays on.
            Assert.Equal(new[] { "Highlight" }, Annotations(path, 0));
            Assert.False(app.Ui(() => Globals.bSave || app.Form.ToolStripSave.Enabled));
        }

        [Fact]
        public void ASaveThatFailsSaysSoAndKeepsTheChangesShownWhereTheyWereInAWindowThatStillLaysOut()
        {
            string path = app.Open("sample.pdf", "held.pdf");
            // Makes a change, moves to the second page and saves while writing is made to fail. It
            // then checks that the error is reported, that the path, highlight, page and scroll
            // position are unchanged, and that the viewer still follows the window's width.
            void SaveFails()
            {
                HighlightQuickBrown();
                // The page index and scroll value are recorded here so the checks below can show
                // that the view stays where it was after the failed save.
                app.Ui(() => Globals.functions.SetCurrentPageIndex(1));
                int scroll = app.Ui(() => Globals.MainPdfViewer.VerticalScroll.Value);
                Task<string> answer = Task.Run(() => app.OnDialog("CalvaFen", d => App.Click(d, "OK")));
                app.Ui(() => SaveLoadFile.SaveFile());
                Assert.Contains("could not be saved", answer.Result);

                Assert.Equal(path, app.Ui(() => Globals.sPath));
                Assert.Contains("Highlight", app.Ui(() => Subtypes(Globals.MainPdfViewer.Document.Pages[0].Annots)));
                Assert.Equal(new[] { 1, scroll }, app.Ui(() => new[] { Globals.MainPdfViewer.CurrentIndex, Globals.MainPdfViewer.VerticalScroll.Value }));
                int width = app.Ui(() => Globals.MainPdfViewer.Width);
                // Widening the form by 40 must widen the viewer by 40, which shows that layout
                // still runs. The width is put back afterwards.
                app.Ui(() => app.Form.Width += 40);
                app.Settle();
                Assert.Equal(width + 40, app.Ui(() => Globals.MainPdfViewer.Width));
                app.Ui(() => app.Form.Width -= 40);
            }

            // The file is read-only, also for root, so the copy over it fails.
            System.Diagnostics.Process.Start("chattr", "+i \"" + path + "\"").WaitForExit();
            // The finally clears the immutable flag even if an assertion fails, so the file can be
            // overwritten or deleted later.
            try
            {
                SaveFails();
            }
            finally
            {
                System.Diagnostics.Process.Start("chattr", "-i \"" + path + "\"").WaitForExit();
            }

            // Another program holds open a file of its name in the temp folder, so the temp copy fails.
            string temp = Path.Combine(Path.GetTempPath(), "held.pdf");
            // FileShare.Read lets others only read the file while the stream is open, so writing a
            // file of the same name fails in this second case.
            using (new FileStream(temp, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read))
            {
                SaveFails();
            }
            // Runs after the stream is disposed; OpenOrCreate may have created this file.
            File.Delete(temp);
        }

        [Fact]
        public void SaveAsWritesANewFileAndShowsIt()
        {
            app.Open("sample.pdf", "original.pdf");
            HighlightQuickBrown();
            string copy = Path.Combine(App.WorkDir, "copy.pdf");
            // Deleting the target first means any file read back there must have been written by
            // this Save As.
            File.Delete(copy);

            Task<string> answer = Task.Run(() => app.OnDialog("Save PDF File", d => ChooseFile(d, copy, "Save")));
            app.Ui(() => app.Form.ToolFileSaveAs.PerformClick());
            answer.Wait();

            Assert.Equal(new[] { "Highlight" }, Annotations(copy, 0));
            Assert.Equal(copy, app.Ui(() => Globals.sPath));
            // The original file has no annotations, so Save As wrote the change only to the new
            // file.
            Assert.Empty(Annotations(Path.Combine(App.WorkDir, "original.pdf"), 0));
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsksAndYesSaves()
        {
            string path = app.Open("sample.pdf", "unsaved.pdf");
            HighlightQuickBrown();

            // Answering Yes saves before closing, so the file on disk gets the highlight.
            Task<string> answer = Task.Run(() => app.OnDialog("Unsaved Changes", d => App.Click(d, "Yes")));
            app.Ui(() => app.Form.ToolFileClose.PerformClick());
            Assert.Contains("There are unsaved changes", answer.Result);

            Assert.Null(app.Ui(() => Globals.MainPdfViewer.Document));
            Assert.Equal(new[] { "Highlight" }, Annotations(path, 0));
        }

        [Fact]
        public void CancelAtTheUnsavedChangesPromptKeepsTheFileOpenAndNoLosesTheChanges()
        {
            string path = app.Open("sample.pdf", "kept.pdf");
            HighlightQuickBrown();

            // Cancel leaves the document and its unsaved flag as they were. In the second step, No
            // closes without writing, so the file still has no annotations.
            Task<string> cancel = Task.Run(() => app.OnDialog("Unsaved Changes", d => App.Click(d, "Cancel")));
            app.Ui(() => app.Form.ToolFileClose.PerformClick());
            cancel.Wait();
            Assert.Equal(path, app.Ui(() => Globals.sPath));
            Assert.True(app.Ui(() => Globals.bSave));

            Task<string> no = Task.Run(() => app.OnDialog("Unsaved Changes", d => App.Click(d, "No")));
            app.Ui(() => app.Form.ToolFileClose.PerformClick());
            no.Wait();
            Assert.Null(app.Ui(() => Globals.MainPdfViewer.Document));
            Assert.Empty(Annotations(path, 0));
        }

        [Fact]
        public void CloseEmptiesTheWindow()
        {
            app.Open("sample.pdf");

            app.Ui(() => app.Form.ToolFileClose.PerformClick());

            Assert.Null(app.Ui(() => Globals.MainPdfViewer.Document));
            // After Close the title is the bare program name, the path is empty and Print is
            // turned off.
            Assert.Equal("CalvaFen", app.Ui(() => app.Form.Text));
            Assert.Equal(string.Empty, app.Ui(() => Globals.sPath));
            Assert.False(app.Ui(() => app.Form.ToolStripPrint.Enabled));

            // A click on the empty viewer does nothing, and the program goes on running.
            app.ClickPage(0, System.Drawing.PointF.Empty);
            Assert.True(app.Ui(() => app.Form.Visible));
        }

        [Fact]
        public void ExitAsksAboutUnsavedChangesAndCancelKeepsTheWindowOpen()
        {
            string path = app.Open("sample.pdf", "exit.pdf");
            HighlightQuickBrown();

            Task<string> cancel = Task.Run(() => app.OnDialog("Unsaved Changes", d => App.Click(d, "Cancel")));
            app.Ui(() => app.Form.ToolFileExit.PerformClick());
            cancel.Wait();

            // A form that is visible and not disposed shows that Cancel stopped the exit.
            Assert.True(app.Ui(() => app.Form.Visible && !app.Form.IsDisposed));
            Assert.Equal(path, app.Ui(() => Globals.sPath));
        }

        [Fact]
        public void ExitRemembersTheFileItsPageAndZoomForTheNextStart()
        {
            string path = app.Open("sample.pdf", "exit.pdf");
            // Page index 1 and a zoom of 1.5 are set so the stored settings can be compared with
            // them.
            app.Ui(() =>
            {
                Globals.functions.SetCurrentPageIndex(1);
                Globals.MainPdfViewer.SizeMode = SizeModes.Zoom;
                Globals.MainPdfViewer.Zoom = 1.5f;
            });
            // The program handles the closing first; then the test keeps the window open.
            FormClosingEventHandler keepOpen = (sender, e) => e.Cancel = true;
            // Handlers of an event run in the order they were added, so this one runs after any
            // handler the program added earlier and then cancels the close.
            app.Ui(() => app.Form.FormClosing += keepOpen);
            try
            {
                app.Ui(() => app.Form.ToolFileExit.PerformClick());
            }
            finally
            {
                // Removed in the finally, so later tests can close the window normally even if
                // Exit throws.
                app.Ui(() => app.Form.FormClosing -= keepOpen);
            }

            // The values are read from the settings object rather than the UI; GetDefaultFilePage
            // gives back the stored page index.
            Assert.Equal(path, Properties.Settings.Default.FilePath);
            Assert.Equal(1, SaveLoadSettings.GetDefaultFilePage());
            Assert.Equal(1.5f, Properties.Settings.Default.Zoom);
        }

        [Fact]
        public void PrintShowsThePrintDialogAndReopensTheFileAfterIt()
        {
            string path = app.Open("sample.pdf", "print.pdf");
            HighlightQuickBrown();

            // The pages are flattened for printing, in memory only: the highlight is saved first
            // and the file is opened again after the print, also when it fails, as with no printer here.
            Task<string> answer = Task.Run(() => app.OnDialog("Print", d => App.Click(d, "OK")));
            app.Ui(() => app.Form.ToolStripPrint.PerformClick());
            // "Print range" is text in the print dialog itself, which shows that this was the
            // dialog that was answered.
            Assert.Contains("Print range", answer.Result);

            Assert.Equal(path, app.Ui(() => Globals.sPath));
            // Both the reopened document in the viewer and the file on disk still hold the
            // highlight as an annotation.
            Assert.Equal(new[] { "Highlight" }, app.Ui(() => Subtypes(Globals.MainPdfViewer.Document.Pages[0].Annots)));
            Assert.Equal(new[] { "Highlight" }, Annotations(path, 0));
        }

        /// <summary>
        /// The midpoint of a PDF rectangle in page points. For left 10, right 30, top 50 and bottom
        /// 40 it gives (20, 45).
        /// </summary>
        internal static System.Drawing.PointF Centre(Patagames.Pdf.FS_RECTF rect) =>
            new System.Drawing.PointF((rect.left + rect.right) / 2, (rect.top + rect.bottom) / 2);

        /// <summary>
        /// Reads each annotation's Subtype entry from its dictionary, in collection order. A null
        /// collection gives an empty array, so Assert.Empty also works for a page with no
        /// annotations.
        /// </summary>
        internal static string[] Subtypes(Patagames.Pdf.Net.Annotations.PdfAnnotationCollection annots) =>
            annots == null ? new string[0] : Enumerable.Range(0, annots.Count).Select(i => annots[i].Dictionary.GetStringBy("Subtype")).ToArray();
    }
}
