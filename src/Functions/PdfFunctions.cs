/*
 * Drives a PDF viewer window from shared state held in Globals: page navigation, zoom, rotation,
 * printing, copying, toolbar state and the blinking caret that marks where speech starts. Handlers
 * for clicks, key presses, mouse moves and selection changes turn screen positions into page
 * coordinates, then either place the caret, hit-test annotations or start speech through
 * TextToSpeech. Highlight, typewriter and form-field annotations are found by testing the cursor
 * against each annotation rectangle on the current page. Closing a file stops speech, saves
 * pending edits, stores viewer settings and resets the toolbar, and printing relies on that
 * close-and-reload to discard flattened pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Patagames.Pdf.Net;
using Patagames.Pdf;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net.BasicTypes;
using Patagames.Pdf.Net.Controls.WinForms;
using Patagames.Pdf.Net.Wrappers;
using Patagames.Pdf.Net.Annotations;
using System.Globalization;
using CalvaFen.Functions.Pdf;
using System.Reflection;
using Talsatec.GA4Helper;
using Jalnetro.Components.GoogleAnalytics4;
using System.Diagnostics;

namespace CalvaFen.Functions
{
    /// <summary>
    /// Holds no fields of its own; every method reads and writes Globals, so results depend on the
    /// order in which the window's event handlers call these methods.
    /// </summary>
    class PdfFunctions
    {
        #region "Methods"
        /// <summary>
        /// Fires from Globals.timerHighlightChar to blink the caret: each tick toggles a
        /// one-character highlight at Globals.iHighlightChar on the current page, using
        /// Globals.bTimerTick to remember which phase was last drawn. The highlight is black with
        /// alpha 200 so the character stays faintly visible. ExtractTextPosition starts the timer
        /// with a 1 ms interval so the first blink shows at once, and this method then slows it to
        /// 500 ms, which gives one full on-off cycle per second.
        /// </summary>
        public void TimerTick()
        {
            try
            {
                // With no open document there is nothing to highlight, and the interval stays as
                // it was.
                if (Globals.MainPdfViewer.Document != null)
                {
                    if (Globals.bTimerTick)
                    {
                        Globals.MainPdfViewer.RemoveHighlightFromText();
                        Globals.bTimerTick = false;
                    }
                    else
                    {
                        Globals.MainPdfViewer.HighlightText(Globals.MainPdfViewer.CurrentIndex, Globals.iHighlightChar, 1, Color.FromArgb(200, 0, 0, 0));
                        Globals.bTimerTick = true;
                    }
                    Globals.timerHighlightChar.Interval = 500;
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns pdfType cast to T when its runtime type is exactly T, with no subclass match. An
        /// indirect reference is followed recursively through Direct until a direct object is
        /// reached, so a chain of references resolves to the object at its end. If the final type
        /// differs from T the result is default(T), which is null for these reference types, and
        /// callers must check for it.
        /// </summary>
        public T As<T>(PdfTypeBase pdfType) where T : PdfTypeBase
        {
            if (typeof(T) == pdfType.GetType())
            {
                return (T)pdfType;
            }
            else if (pdfType is PdfTypeIndirect)
            {
                return As<T>((pdfType as PdfTypeIndirect).Direct);
            }
            return default(T);
        }
        /// <summary>
        /// Zooms one step per wheel notch when Ctrl is held, in or out by the sign of Delta. It
        /// does nothing while a typewriter note is being created, so Ctrl+wheel cannot rescale the
        /// page under a note that is still being placed. A plain wheel event is left to the
        /// viewer's normal scrolling.
        /// </summary>
        public void MouseWheelPDF(ref MouseEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control && !Globals.CreatingTypewriter)
            {
                if (e.Delta > 0)
                {
                    ZoomFunction.ZoomIn();
                }
                else
                {
                    ZoomFunction.ZoomOut();
                }
            }
        }

        /// <summary>
        /// KeyPress handler for the page-number box. Enter parses the typed 1-based number and
        /// jumps to it; backspace passes through; any other non-digit is swallowed, so only digits
        /// can be typed.
        /// </summary>
        public void PageSelect(KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                try
                {
                    // int.Parse throws on empty, non-numeric or overflowing text, which lands in
                    // the catch below and restores the shown page.
                    int page = int.Parse(Globals.MainWindow.txtPageNumber.Text);
                    // Only 1 to page count is accepted; for a 10-page file "10" moves to index 9,
                    // while "11" or "0" resets the box to the current page and beeps.
                    if (page >= 1 && page <= Globals.MainPdfViewer.Document.Pages.Count)
                    {
                        SetCurrentPageIndex(page - 1);
                    }
                    else
                    {
                        Globals.MainWindow.txtPageNumber.Text = (Globals.MainPdfViewer.CurrentIndex + 1).ToString();
                        System.Media.SystemSounds.Beep.Play();
                    }
                    // Moving focus to the label takes the caret out of the text box after a jump
                    // or reset.
                    Globals.MainWindow.lblPageNumber.Focus();
                    e.Handled = true;
                }
                catch
                {
                    Globals.MainWindow.txtPageNumber.Text = (Globals.MainPdfViewer.CurrentIndex + 1).ToString();
                    System.Media.SystemSounds.Beep.Play();
                }
                return;
            }
            if (e.KeyChar == 8)
            {
                e.Handled = false;
                return;
            }
            if (!char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs when the viewer's text selection changes. A selection made while the highlight tool
        /// is on becomes a highlight first, and then speech is decided from the same selected text.
        /// </summary>
        public void SelectionChanged()
        {
            if (Globals.HighlightSelected && !string.IsNullOrEmpty(Globals.MainPdfViewer.SelectedText) && Globals.MainPdfViewer.SelectedText.Length > 0)
            {
                Highlighting.GenerateHighlight();
            }
            // With speak-on-select turned on, the trimmed selection is read aloud at once and
            // nothing else runs.
            if (SaveLoadSettings.GetSpeakOnSelect())
            {
                TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.Selection, Globals.MainPdfViewer.SelectedText.Trim());
                return;
            }
            // Otherwise speech restarts only if a selection voice already exists, which re-reads
            // the new selection and then resets the caret through ExtractTextPosition.
            if (TextToSpeech.SpVoiceSelection != null)
            {
                TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.Selection, Globals.MainPdfViewer.SelectedText.Trim());
                ExtractTextPosition();
            }
        }

        /// <summary>
        /// Switches between the text-select tool and the hand (pan) tool, keeping the two toolbar
        /// check states opposite to each other. Choosing the hand tool also clears the typewriter
        /// button, any teal annotation selection, the options window and both tool flags, so no
        /// pending highlight or typewriter action survives into panning.
        /// </summary>
        public void SetPDFMouseMode(bool selectTool)
        {
            if (selectTool)
            {
                Globals.MainWindow.ToolStripMouseHand.CheckState = CheckState.Unchecked;
                Globals.MainWindow.ToolStripMouseSelect.CheckState = CheckState.Checked;
                Globals.MainPdfViewer.MouseMode = MouseModes.SelectTextTool;
                Globals.MainPdfViewer.Cursor = Cursors.Default;
                return;
            }
            Globals.MainWindow.ToolStripMouseSelect.CheckState = CheckState.Unchecked;
            Globals.MainWindow.ToolStripMouseHand.CheckState = CheckState.Checked;
            Globals.MainPdfViewer.MouseMode = MouseModes.PanTool;
            Globals.MainPdfViewer.Cursor = Cursors.Hand;
            Globals.MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
            Highlighting.RemoveAnnotationSelection();
            RemoveOptionsWindow();
            Globals.HighlightSelected = false;
            Globals.TypewriterSelected = false;
        }

        /// <summary>
        /// Click handler for the page. The cursor position is read first so a typewriter note is
        /// placed where the click happened, even if the other calls take time. Nothing runs without
        /// a loaded path or while the hand tool is checked.
        /// </summary>
        public void ClickPDF()
        {
            ImageAltText.CheckAltText();
            Point pPos = Cursor.Position;
            if (!string.IsNullOrEmpty(Globals.sPath) && Globals.MainWindow.ToolStripMouseHand.CheckState == CheckState.Unchecked)
            {
                RemoveOptionsWindow();
                Highlighting.RemoveAnnotationSelection();
                // A pending typewriter lasts for one click: the flag and button are cleared, the
                // caret timer stops so its highlight does not remain, and the note is created at
                // the click point.
                if (Globals.TypewriterSelected)
                {
                    Globals.TypewriterSelected = false;
                    Globals.MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
                    DisableHighlightTimer();
                    TypewriterCreator.CreateTypewriter(pPos);
                }
                else
                {
                    // The caret moves on a plain click only when the find panel is hidden and no
                    // reader voice is active, so clicking during find results or read-aloud does
                    // not move the speech start point.
                    if (!Globals.MainWindow.FindFeaturePanel.Visible && TextToSpeech.SpVoiceReader == null)
                    {
                        ExtractTextPosition();
                    }
                }
                // Annotation hit-testing runs after every click in select mode, including
                // typewriter clicks, so a click on a highlight, form field or free-text note is
                // handled as well.
                AnnotationSelection();
            }
        }

        /// <summary>
        /// Places the speech caret at the character under the mouse. Any active selection speech is
        /// stopped and its selection cleared first. The caret is placed only when no text is
        /// selected, so finishing a drag-selection does not also set a caret.
        /// </summary>
        public void ExtractTextPosition()
        {
            try
            {
                if (TextToSpeech.SpVoiceSelection != null)
                {
                    Globals.MainPdfViewer.DeselectText();
                    TextToSpeech.ResetVoiceObjects();
                }
                DisableHighlightTimer();
                if (Globals.MainPdfViewer.Document != null && string.IsNullOrEmpty(Globals.MainPdfViewer.SelectedText))
                {
                    // The cursor's screen position goes to client coordinates and then to page
                    // coordinates of the current page, the units GetCharIndexAtPos expects.
                    PointF point = Globals.MainPdfViewer.ClientToPage(Globals.MainPdfViewer.CurrentIndex, Globals.MainPdfViewer.PointToClient(Cursor.Position));
                    // The 10 by 10 tolerance lets a click near a glyph still hit it; -1 means no
                    // character was found, and the caret is then left unchanged.
                    Globals.iHighlightChar = Globals.MainPdfViewer.CurrentPage.Text.GetCharIndexAtPos(point.X, point.Y, 10f, 10f);
                    if (Globals.iHighlightChar > -1)
                    {
                        if (SaveLoadSettings.GetSpeakOnSelect())
                        {
                            // Marks the coming selection as coming from the caret, for
                            // TextToSpeech to use when speak-on-select is on.
                            TextToSpeech.SelectionFromHighlightTimer = true;
                        }
                        TextToSpeech.SetStart(Globals.iHighlightChar);
                        DisableHighlightTimer();
                        // A 1 ms interval makes the first tick draw the caret almost at once;
                        // TimerTick then sets the normal 500 ms blink rate.
                        Globals.timerHighlightChar.Interval = 1;
                        Globals.timerHighlightChar.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// While the select tool is in use, sets the viewer's mouse mode to None when the cursor is
        /// over a highlight annotation and back to text selection elsewhere. With mode None,
        /// pressing on a highlight does not start a text selection, so the click can reach
        /// AnnotationSelection instead.
        /// </summary>
        public void PdfViewer_MouseMove(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Globals.sPath) && Globals.MainWindow.ToolStripMouseHand.CheckState == CheckState.Unchecked)
            {
                if (Globals.MainPdfViewer.CurrentPage.Annots == null)
                {
                    Globals.MainPdfViewer.MouseMode = MouseModes.SelectTextTool;
                    return;
                }
                // The annotation count is read once at the start of the loop, so the loop length
                // stays fixed for this pass.
                for (int count = Globals.MainPdfViewer.CurrentPage.Annots.Count, j = 0; j < count; j++)
                {
                    if (Globals.MainPdfViewer.CurrentPage.Annots[j].Dictionary.GetStringBy("Subtype") == "Highlight")
                    {
                        float annotTop = Globals.MainPdfViewer.CurrentPage.Annots[j].Rectangle.top;
                        float annotRight = Globals.MainPdfViewer.CurrentPage.Annots[j].Rectangle.right;
                        float annotBottom = Globals.MainPdfViewer.CurrentPage.Annots[j].Rectangle.bottom;
                        float annotLeft = Globals.MainPdfViewer.CurrentPage.Annots[j].Rectangle.left;
                        PointF point = Globals.MainPdfViewer.ClientToPage(Globals.MainPdfViewer.CurrentIndex, Globals.MainPdfViewer.PointToClient(Cursor.Position));
                        // PDF page coordinates grow upward, so a point inside a rectangle lies
                        // below top and above bottom; the edges themselves count as outside.
                        if (point.Y < annotTop && point.Y > annotBottom && point.X > annotLeft && point.X < annotRight)
                        {
                            Globals.MainPdfViewer.MouseMode = MouseModes.None;
                            return;
                        }
                        Globals.MainPdfViewer.MouseMode = MouseModes.SelectTextTool;
                    }
                    else
                    {
                        Globals.MainPdfViewer.MouseMode = MouseModes.SelectTextTool;
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests the cursor against every annotation on the current page and reacts by subtype:
        /// a highlight is selected with teal boxes, a form widget marks the document as changed,
        /// and a free-text note is reopened for editing. An annotation that is not hit, or has any
        /// other subtype, clears the selected-highlight state and disables the delete button.
        /// </summary>
        public void AnnotationSelection()
        {
            if (Globals.MainPdfViewer.CurrentPage.Annots != null)
            {
                for (int i = 0; i < Globals.MainPdfViewer.CurrentPage.Annots.Count; i++)
                {
                    // A highlight can span several annotations: one head without an "IRT" entry
                    // followed by entries that carry "IRT". Clicking any part selects the whole
                    // group.
                    if (Globals.MainPdfViewer.CurrentPage.Annots[i].Dictionary.GetStringBy("Subtype") == "Highlight")
                    {
                        Highlighting.RemoveAnnotationSelection();
                        float annotTop = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.top;
                        float annotRight = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.right;
                        float annotBottom = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.bottom;
                        float annotLeft = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.left;
                        PointF point = Globals.MainPdfViewer.ClientToPage(Globals.MainPdfViewer.CurrentIndex, Globals.MainPdfViewer.PointToClient(Cursor.Position));
                        if (point.Y < annotTop && point.Y > annotBottom && point.X > annotLeft && point.X < annotRight)
                        {
                            List<FS_RECTF> rects = new List<FS_RECTF>();
                            bool done = false;
                            int offset = 1;
                            int firstIndex = i;
                            // When the hit entry has "IRT", walk back until an entry without it is
                            // found; that entry is the head of the group. Example: if entries 3
                            // and 4 have "IRT" and 2 does not, a hit on 4 steps back to 2, so
                            // firstIndex is 2.
                            if (Globals.MainPdfViewer.CurrentPage.Annots[i].Dictionary.ContainsKey("IRT"))
                            {
                                while (!done)
                                {
                                    if (i - offset >= 0 && Globals.MainPdfViewer.CurrentPage.Annots[i - offset].Dictionary.ContainsKey("IRT"))
                                    {
                                        offset++;
                                    }
                                    else
                                    {
                                        // Math.Max keeps the index at 0 when the walk runs past
                                        // the start of the list, so entry 0 is then used as the
                                        // head.
                                        firstIndex = Math.Max(i - offset, 0);
                                        done = true;
                                        rects.Add(Globals.MainPdfViewer.CurrentPage.Annots[firstIndex].Rectangle);
                                    }
                                }
                            }
                            else
                            {
                                rects.Add(Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle);
                            }
                            // The page and head index are stored so a later delete of the
                            // highlight can find this group.
                            Globals.selectedHighlightPage = Globals.MainPdfViewer.CurrentIndex;
                            Globals.selectedHighlightIndex = firstIndex;
                            offset = 1;
                            done = false;
                            // Collects every following entry that has "IRT" up to the first one
                            // without it or the end of the list; in the example above, entries 3
                            // and 4 are added after 2.
                            while (!done)
                            {
                                if (firstIndex + offset > Globals.MainPdfViewer.CurrentPage.Annots.Count - 1)
                                {
                                    done = true;
                                }
                                else if (Globals.MainPdfViewer.CurrentPage.Annots[firstIndex + offset].Dictionary.ContainsKey("IRT"))
                                {
                                    rects.Add(Globals.MainPdfViewer.CurrentPage.Annots[firstIndex + offset].Rectangle);
                                    offset++;
                                }
                                else
                                {
                                    done = true;
                                }
                            }
                            Globals.selectedHighlightRects = rects;
                            foreach (FS_RECTF rect in rects)
                            {
                                // Each part gets a teal-bordered square with a transparent fill,
                                // marked by a "Selection" name entry so the selection boxes can be
                                // told apart from real annotations.
                                PdfSquareAnnotation selectionBox = new PdfSquareAnnotation(Globals.MainPdfViewer.CurrentPage, rect, FS_COLOR.Teal, FS_COLOR.Transparent);
                                selectionBox.Dictionary["Selection"] = PdfTypeName.Create("AnnotationSelection");
                                Globals.MainPdfViewer.CurrentPage.Annots.Add(selectionBox);
                                Globals.MainWindow.BtnDeleteHighlight.Enabled = true;
                            }
                            // The page is redrawn with the new boxes, and the method returns so no
                            // later annotation can clear the selection just made.
                            SaveLoadFile.UpdatePageUI(false);
                            return;
                        }
                        // A highlight that was not hit clears the selection state, so the result
                        // of the loop depends on the last annotations checked after any earlier
                        // miss.
                        Globals.selectedHighlightIndex = -1;
                        Globals.selectedHighlightPage = -1;
                        Globals.MainWindow.BtnDeleteHighlight.Enabled = false;
                    }
                    else if (Globals.MainPdfViewer.CurrentPage.Annots[i].Dictionary.GetStringBy("Subtype") == "Widget")
                    {
                        Highlighting.RemoveAnnotationSelection();
                        float annotTop = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.top;
                        float annotRight = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.right;
                        float annotBottom = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.bottom;
                        float annotLeft = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.left;
                        PointF point = Globals.MainPdfViewer.ClientToPage(Globals.MainPdfViewer.CurrentIndex, Globals.MainPdfViewer.PointToClient(Cursor.Position));
                        if (point.Y < annotTop && point.Y > annotBottom && point.X > annotLeft && point.X < annotRight)
                        {
                            // A click inside a form field marks the document as having unsaved
                            // changes, since the field may be edited.
                            SaveLoadFile.SaveFlagToggle(true);
                        }
                    }
                    else if (Globals.MainPdfViewer.CurrentPage.Annots[i].Dictionary.GetStringBy("Subtype") == "FreeText")
                    {
                        Highlighting.RemoveAnnotationSelection();
                        float annotTop = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.top;
                        float annotRight = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.right;
                        float annotBottom = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.bottom;
                        float annotLeft = Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.left;
                        PointF point = Globals.MainPdfViewer.ClientToPage(Globals.MainPdfViewer.CurrentIndex, Globals.MainPdfViewer.PointToClient(Cursor.Position));
                        if (point.Y < annotTop && point.Y > annotBottom && point.X > annotLeft && point.X < annotRight)
                        {
                            // The note's text and top-left corner are read before it is removed,
                            // because the annotation is gone afterwards.
                            string noteText = Globals.MainPdfViewer.CurrentPage.Annots[i].Contents;
                            Point clientPoint = Globals.MainPdfViewer.PageToClient(Globals.MainPdfViewer.CurrentIndex, new PointF(Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.left, Globals.MainPdfViewer.CurrentPage.Annots[i].Rectangle.top));
                            Point screenPoint = Globals.MainPdfViewer.PointToScreen(clientPoint);
                            TypewriterCreator.RemoveTypewriter(Globals.MainPdfViewer.CurrentPage.Annots[i]);
                            // Removing the note shifts the following annotations down by one
                            // place, so the index steps back to avoid skipping the next one.
                            i--;
                            SaveLoadFile.UpdatePageUI(false);
                            // The editor is placed slightly above the note's top edge, by 5 pixels
                            // per unit of zoom; at zoom 2 the offset is 10 pixels.
                            screenPoint.Y -= (int)(Globals.MainPdfViewer.Zoom * 5f);
                            // Reopens the note as an editable typewriter at the same screen spot
                            // with its old text.
                            TypewriterCreator.CreateTypewriter(screenPoint, noteText);
                        }
                        else
                        {
                            Globals.selectedHighlightIndex = -1;
                            Globals.selectedHighlightPage = -1;
                            Globals.MainWindow.BtnDeleteHighlight.Enabled = false;
                        }
                    }
                    else
                    {
                        Globals.selectedHighlightIndex = -1;
                        Globals.selectedHighlightPage = -1;
                        Globals.MainWindow.BtnDeleteHighlight.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the floating options window and drops the reference, so later checks see no window
        /// open; it does nothing when none is open.
        /// </summary>
        public void RemoveOptionsWindow()
        {
            if (Globals.options != null)
            {
                Globals.options.Visible = false;
                Globals.options = null;
            }
        }

        /// <summary>
        /// Lets the user pick the default highlight colour. The custom-colour slots are seeded with
        /// the current text colour, in the OLE integer form the dialog uses, when none are stored
        /// yet. The dialog's custom colours are kept after every use, even on cancel, so colours
        /// added in the dialog reappear next time.
        /// </summary>
        public void SetColourPDF()
        {
            try
            {
                using (ColorDialog colorDialog = new ColorDialog())
                {
                    colorDialog.Color = Globals.textColour;
                    if (Globals.customColour == null || Globals.customColour.Length == 0)
                    {
                        Globals.customColour = new int[]
                        {
                            ColorTranslator.ToOle(Globals.textColour)
                        };
                    }
                    colorDialog.CustomColors = Globals.customColour;
                    if (colorDialog.ShowDialog() == DialogResult.OK)
                    {
                        SaveLoadSettings.SetDefaultHighlightColour(colorDialog.Color);
                    }
                    Globals.customColour = colorDialog.CustomColors;
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Prints the open document at actual size. The file is saved first because every page is
        /// then flattened in memory, which merges annotations such as highlights and notes into the
        /// page content so they print. In the finally block the file is closed with its path and
        /// position stored and LoadLastFile is called, so the flattened copy is replaced even after
        /// a cancelled or failed print.
        /// </summary>
        public void PrintPDF()
        {
            try
            {
                SaveLoadFile.SaveFile(false, false);
                PdfPrintDocument printDocument = new PdfPrintDocument(Globals.MainPdfViewer.Document, 0)
                {
                    PrintSizeMode = Patagames.Pdf.Net.Controls.WinForms.PrintSizeMode.ActualSize
                };
                foreach (PdfPage page in printDocument.Document.Pages)
                {
                    page.FlattenPage(Patagames.Pdf.Enums.FlattenFlags.NormalDisplay);
                }
                PrintDialog printDialog = new PrintDialog
                {
                    AllowCurrentPage = true,
                    AllowSomePages = true,
                    UseEXDialog = true,
                    Document = printDocument
                };
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    printDocument.Print();
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
            finally
            {
                CloseFile(true, null);
                SaveLoadFile.LoadLastFile();
            }
        }

        /// <summary>
        /// Copies the selection to the clipboard as an HTML fragment whose source URI is the open
        /// file's path; new Uri throws on a relative path, and that error is only logged.
        /// </summary>
        public void CopyTextOnPDF()
        {
            try
            {
                if (!string.IsNullOrEmpty(Globals.MainPdfViewer.SelectedText))
                {
                    HtmlFragment.CopyToClipboard(Globals.MainPdfViewer.SelectedText, new Uri(Globals.sPath));
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Selects from the first character of page 0 to the last character of the last page. With
        /// no document or no pages, the exception is logged.
        /// </summary>
        public void SelectAllTextPDF()
        {
            try
            {
                Globals.MainPdfViewer.SelectText(0, 0, Globals.MainPdfViewer.Document.Pages.Count - 1, Globals.MainPdfViewer.Document.Pages[Globals.MainPdfViewer.Document.Pages.Count - 1].Text.CountChars);
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Rotates every page to the same orientation, one quarter-turn from the current page's
        /// rotation. The rotation value cycles through 0 to 3: clockwise from 3 wraps to 0, and
        /// anticlockwise from 0 wraps to 3. Pages that had a different rotation from the current
        /// one are set to this new value as well.
        /// </summary>
        public void RotatePDF(bool clockwise)
        {
            try
            {
                int rotation = (int)Globals.MainPdfViewer.CurrentPage.Rotation;
                if (clockwise)
                {
                    rotation++;
                    if (rotation == 4)
                    {
                        rotation = 0;
                    }
                }
                else if (!clockwise)
                {
                    rotation--;
                    if (rotation == -1)
                    {
                        rotation = 3;
                    }
                }
                for (int i = 0; i < Globals.MainPdfViewer.Document.Pages.Count; i++)
                {
                    Globals.MainPdfViewer.RotatePage(i, (PageRotate)rotation);
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Moves the viewer for toolbar navigation and scrolls the chosen page into view. Next and
        /// previous change CurrentIndex by one.
        /// </summary>
        public void PageChangePDF(PageNavigationEnum navigation)
        {
            try
            {
                switch (navigation)
                {
                    case PageNavigationEnum.NextPage:
                        Globals.MainPdfViewer.CurrentIndex++;
                        Globals.MainPdfViewer.ScrollToPage(Globals.MainPdfViewer.CurrentIndex);
                        break;
                    case PageNavigationEnum.PreviousPage:
                        Globals.MainPdfViewer.CurrentIndex--;
                        Globals.MainPdfViewer.ScrollToPage(Globals.MainPdfViewer.CurrentIndex);
                        break;
                    case PageNavigationEnum.FirstPage:
                        Globals.MainPdfViewer.CurrentIndex = 0;
                        Globals.MainPdfViewer.ScrollToPage(Globals.MainPdfViewer.CurrentIndex);
                        break;
                    case PageNavigationEnum.LastPage:
                        Globals.MainPdfViewer.CurrentIndex = Globals.MainPdfViewer.Document.Pages.Count - 1;
                        Globals.MainPdfViewer.ScrollToPage(Globals.MainPdfViewer.CurrentIndex);
                        break;
                    case PageNavigationEnum.GotoPage:
                        {
                            // GoTo.Create receives the page count and the 1-based current page; a
                            // result of -1 or less leaves the page unchanged, otherwise the
                            // 1-based result is turned into a 0-based index.
                            int page = GoTo.Create(Globals.MainPdfViewer.Document.Pages.Count, GetCurrentPageIndex());
                            if (page > -1)
                            {
                                Globals.MainPdfViewer.CurrentIndex = page - 1;
                                Globals.MainPdfViewer.ScrollToPage(Globals.MainPdfViewer.CurrentIndex);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Scrolls the viewer for Up, Down, PageUp and PageDown and works out which page is current
        /// from the scroll position. Page heights plus a gap are summed, divided by 0.75 and
        /// multiplied by Zoom to compare with VerticalScroll.Value. A page counts as current once
        /// its boundary passes half the viewer height above or below the scroll position.
        /// </summary>
        public void PageChangeArrowKeys(KeyEventArgs e)
        {
            // The arrow step is the total scroll height divided by the page count and then by 30:
            // for 30000 pixels over 10 pages it is 100 pixels.
            int arrowStep = Globals.MainPdfViewer.AutoScrollMinSize.Height / Globals.MainPdfViewer.Document.Pages.Count / 30;
            Point autoScrollPosition = Globals.MainPdfViewer.AutoScrollPosition;
            float pagesHeight = 0f;
            // The gap is divided by Zoom so that, after the later multiply by Zoom, it adds a
            // fixed 15 on screen at any zoom.
            float pageGap = 15f / Globals.MainPdfViewer.Zoom;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // AutoScrollPosition reads back negative offsets but is set with positive
                    // ones, so both parts are negated before the step is applied.
                    Globals.MainPdfViewer.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y - arrowStep);
                    if (Globals.MainPdfViewer.VerticalScroll.Value == 0)
                    {
                        Globals.MainPdfViewer.CurrentIndex = 0;
                        return;
                    }
                    // Sums the pages above the current one to find where the current page starts;
                    // a 792-high page before it at zoom 1 gives (792 + 15) / 0.75 = 1076.
                    for (int j = 0; j < Globals.MainPdfViewer.CurrentIndex; j++)
                    {
                        pagesHeight += Globals.MainPdfViewer.Document.Pages[j].Height + pageGap;
                    }
                    pagesHeight /= 0.75f;
                    pagesHeight *= Globals.MainPdfViewer.Zoom;
                    // If the scroll value is more than half a viewer height above the current
                    // page's start, the previous page becomes current.
                    if (Globals.MainPdfViewer.VerticalScroll.Value < pagesHeight - Globals.MainPdfViewer.Height / 2)
                    {
                        Globals.MainPdfViewer.CurrentIndex--;
                    }
                    Globals.MainPdfViewer.PerformLayout();
                    return;
                case Keys.Down:
                    Globals.MainPdfViewer.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y + arrowStep);
                    // Includes the current page in the sum, so the total marks where it ends; once
                    // the scroll value passes that end minus half the viewer height, the next page
                    // becomes current.
                    for (int k = 0; k < Globals.MainPdfViewer.CurrentIndex + 1; k++)
                    {
                        pagesHeight += Globals.MainPdfViewer.Document.Pages[k].Height + pageGap;
                    }
                    pagesHeight /= 0.75f;
                    pagesHeight *= Globals.MainPdfViewer.Zoom;
                    if (Globals.MainPdfViewer.VerticalScroll.Value > pagesHeight - Globals.MainPdfViewer.Height / 2)
                    {
                        Globals.MainPdfViewer.CurrentIndex++;
                    }
                    Globals.MainPdfViewer.PerformLayout();
                    return;
                case Keys.PageUp:
                    Globals.MainPdfViewer.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y - Globals.MainPdfViewer.Height);
                    if (Globals.MainPdfViewer.VerticalScroll.Value == 0)
                    {
                        Globals.MainPdfViewer.CurrentIndex = 0;
                        return;
                    }
                    pagesHeight = 0f;
                    // After a full-screen step up, the first page whose end lies below the scroll
                    // value plus half the viewer height becomes current.
                    for (int l = 0; l < Globals.MainPdfViewer.CurrentIndex; l++)
                    {
                        pagesHeight += Globals.MainPdfViewer.Document.Pages[l].Height + pageGap;
                        float pageEnd = pagesHeight;
                        pageEnd /= 0.75f;
                        pageEnd *= Globals.MainPdfViewer.Zoom;
                        if (Globals.MainPdfViewer.VerticalScroll.Value < pageEnd - Globals.MainPdfViewer.Height / 2)
                        {
                            Globals.MainPdfViewer.CurrentIndex = l;
                            break;
                        }
                    }
                    Globals.MainPdfViewer.PerformLayout();
                    return;
                case Keys.PageDown:
                    Globals.MainPdfViewer.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y + Globals.MainPdfViewer.Height);
                    pagesHeight = 0f;
                    // Searches every page from the current one for the band between this page's
                    // end and an estimated next end, found by adding this page's height again.
                    // When the scroll value falls in that band, the following page becomes
                    // current.
                    for (int i = 0; i < Globals.MainPdfViewer.Document.Pages.Count; i++)
                    {
                        pagesHeight += Globals.MainPdfViewer.Document.Pages[i].Height + pageGap;
                        float pageEnd = pagesHeight;
                        pageEnd /= 0.75f;
                        pageEnd *= Globals.MainPdfViewer.Zoom;
                        float nextPageEnd = pagesHeight + Globals.MainPdfViewer.Document.Pages[i].Height + pageGap;
                        nextPageEnd /= 0.75f;
                        nextPageEnd *= Globals.MainPdfViewer.Zoom;
                        if (i >= Globals.MainPdfViewer.CurrentIndex && (float)Globals.MainPdfViewer.VerticalScroll.Value > (float)((int)pageEnd - Globals.MainPdfViewer.Height / 2) && (float)Globals.MainPdfViewer.VerticalScroll.Value < (float)((int)nextPageEnd - Globals.MainPdfViewer.Height / 2))
                        {
                            Globals.MainPdfViewer.CurrentIndex = i + 1;
                            break;
                        }
                    }
                    Globals.MainPdfViewer.PerformLayout();
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// KeyDown version of the page-box handler: on Enter a valid 1-based number moves the
        /// viewer, an out-of-range number restores the box and shows a message, and unparsable text
        /// just restores the box.
        /// </summary>
        public void TxtPageNumber_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    int pageNumber;
                    if (int.TryParse(Globals.MainWindow.txtPageNumber.Text, out pageNumber))
                    {
                        // Only CurrentIndex is set here, with no explicit scroll; this differs
                        // from SetCurrentPageIndex, which also calls ScrollToPage.
                        if (pageNumber >= 1 && pageNumber <= Globals.MainPdfViewer.Document.Pages.Count)
                        {
                            Globals.MainPdfViewer.CurrentIndex = pageNumber - 1;
                        }
                        else
                        {
                            Globals.MainWindow.txtPageNumber.Text = GetCurrentPageIndex().ToString();
                            MessageBox.Show(Globals.MainWindow, "There is no page numbered '" + pageNumber.ToString() + "' in this document.", "CalvaFen Windows", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        Globals.MainWindow.txtPageNumber.Text = GetCurrentPageIndex().ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Applies the view mode straight to the viewer and logs any error the viewer throws.
        /// </summary>
        public void ViewPDF(ViewModes viewMode)
        {
            try
            {
                Globals.MainPdfViewer.ViewMode = viewMode;
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Flips the thumbnail pane and its menu check separately, so the two stay in step only if
        /// they start in step.
        /// </summary>
        public void ToggleThumbnailView()
        {
            Globals.ThumbnailPdfViewer.Visible = !Globals.ThumbnailPdfViewer.Visible;
            Globals.MainWindow.ToolViewShowThumbnail.Checked = !Globals.MainWindow.ToolViewShowThumbnail.Checked;
        }

        /// <summary>
        /// Flips the bookmarks pane and its menu check separately, so the two stay in step only if
        /// they start in step.
        /// </summary>
        public void ToggleBookmarkView()
        {
            Globals.MainWindow.bookmarksViewer.Visible = !Globals.MainWindow.bookmarksViewer.Visible;
            Globals.MainWindow.ToolViewShowBookmarks.Checked = !Globals.MainWindow.ToolViewShowBookmarks.Checked;
        }

        /// <summary>
        /// The node must be a BookmarksViewerNode, or the cast throws; its destination's 0-based
        /// page index is passed directly to SetCurrentPageIndex.
        /// </summary>
        public void BookmarkViewerClick(TreeNode node)
        {
            SetCurrentPageIndex(((BookmarksViewerNode)node).Bookmark.Destination.PageIndex);
        }
        /// <summary>
        /// Posts an analytics event, then opens the online help with the default URL handler. The
        /// running assembly version and the two-letter UI language are added to the query string so
        /// the help can match the build and language.
        /// </summary>
        public void ManualOpen()
        {
            try
            {
                GoogleAnalytics4.GA4.PostEvent("HelpOpened", "Application", "NA");
                string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string twoLetterISOLanguageName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                Process.Start("https://www.manuals-help.example/help/help_files/manuals.php?os=windows&product=calvafen&version=" + version + "&language=" + twoLetterISOLanguageName);
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        public void AboutOpen()
        {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            string version = versionInfo.FileVersion.Substring(0, versionInfo.FileVersion.LastIndexOf('.'));
            string legalCopyright = versionInfo.LegalCopyright;
            MessageBox.Show(Globals.MainWindow, "CalvaFen Windows " + version + "\n" + legalCopyright, "CalvaFen Windows", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Runs after the current page changes and updates everything tied to it, in order:
        /// thumbnails, the page box, the nav buttons, counters and caret, speech, and the play
        /// button.
        /// </summary>
        public void ChangePagePDF()
        {
            try
            {
                UpdatePdfPages(true);
                Globals.MainWindow.txtPageNumber.Text = GetCurrentPageIndex().ToString();
                ChangeNavButtons();
                ResetPagePDF();
                // When the reader turned the page itself, speech keeps going and the flag is
                // cleared for the next change; any other page change stops speech.
                if (!TextToSpeech.ReaderChangingPage)
                {
                    TextToSpeech.StopTextPDF();
                }
                else
                {
                    TextToSpeech.ReaderChangingPage = false;
                }
                DoesPDFHaveText();
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Brings the main viewer and the thumbnail viewer to the same page when they differ. The
        /// flag chooses which side wins: true makes the thumbnails follow the main viewer, and
        /// false makes the main viewer follow the thumbnails.
        /// </summary>
        public void UpdatePdfPages(bool updateThumbnails)
        {
            try
            {
                if (Globals.ThumbnailPdfViewer.CurrentIndex != Globals.MainPdfViewer.CurrentIndex)
                {
                    if (updateThumbnails)
                    {
                        Globals.ThumbnailPdfViewer.CurrentIndex = Globals.MainPdfViewer.CurrentIndex;
                        Globals.ThumbnailPdfViewer.ScrollToPage(Globals.MainPdfViewer.CurrentIndex);
                    }
                    else if (!updateThumbnails)
                    {
                        Globals.MainPdfViewer.CurrentIndex = Globals.ThumbnailPdfViewer.CurrentIndex;
                        Globals.MainPdfViewer.ScrollToPage(Globals.ThumbnailPdfViewer.CurrentIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Resets the per-page counters and the stop flag and removes the caret, so reading on a
        /// new page starts from a clean state.
        /// </summary>
        public void ResetPagePDF()
        {
            Globals.iSelected = 0;
            Globals.iCount = 0;
            Globals.bStop = false;
            DisableHighlightTimer();
        }
        /// <summary>
        /// Closes the open document after stopping speech, clearing the stored password, hiding the
        /// find panel and deleting the temporary find file. If there are unsaved edits and the save
        /// does not succeed, the method returns with the document still open and cancels the form
        /// closing when e is given. storePreviousFile chooses whether the path, page and scroll
        /// position are kept in settings, so LoadLastFile can reopen the file later, or are
        /// cleared. Volume, highlight colour and zoom are stored either way.
        /// </summary>
        public void CloseFile(bool storePreviousFile, FormClosingEventArgs e = null)
        {
            try
            {
                TextToSpeech.ResetVoiceObjects();
                if (Globals.PdfPassword != null)
                {
                    Globals.PdfPassword.Clear();
                    Globals.PdfPassword.Dispose();
                    Globals.PdfPassword = null;
                }
                FindFunction.ToggleFindPanel(false);
                // The temp path is cleared on every route, whether the file is deleted, already
                // gone or missing on disk.
                if (File.Exists(Globals.tempFindFunctionFile))
                {
                    try
                    {
                        File.Delete(Globals.tempFindFunctionFile);
                        Globals.tempFindFunctionFile = string.Empty;
                    }
                    catch (FileNotFoundException ex)
                    {
                        Program.LogError(ex, 1002, EventLogEntryType.Error);
                        Globals.tempFindFunctionFile = string.Empty;
                    }
                }
                else
                {
                    Globals.tempFindFunctionFile = string.Empty;
                }
                if (Globals.bSave)
                {
                    if (!SaveLoadFile.SaveFile(true, false))
                    {
                        if (e != null)
                        {
                            e.Cancel = true;
                        }
                        return;
                    }
                    Globals.bSave = false;
                }
                UncheckToolbarButtons();
                if (Globals.MainPdfViewer.Document != null)
                {
                    if (storePreviousFile)
                    {
                        SaveLoadSettings.SetDefaultFilePath(Globals.sPath);
                        SaveLoadSettings.SetDefaultFilePage(GetCurrentPageIndex());
                        SaveLoadSettings.SetDefaultFileVolume(SpeechSettings.SpeechVolume);
                        SaveLoadSettings.SetDefaultHighlightColour(Globals.textColour);
                        SaveLoadSettings.SetDefaultZoom(Globals.MainPdfViewer.Zoom);
                        SaveLoadSettings.SetDefaultVerticalScrollIndex(Globals.MainPdfViewer.VerticalScroll.Value);
                        SaveLoadSettings.SetDefaultHorizontalScrollIndex(Globals.MainPdfViewer.HorizontalScroll.Value);
                    }
                    else
                    {
                        SaveLoadSettings.SetDefaultFilePath(string.Empty);
                        SaveLoadSettings.SetDefaultFilePage(0);
                        SaveLoadSettings.SetDefaultFileVolume(SpeechSettings.SpeechVolume);
                        SaveLoadSettings.SetDefaultHighlightColour(Globals.textColour);
                        SaveLoadSettings.SetDefaultZoom(Globals.MainPdfViewer.Zoom);
                        SaveLoadSettings.SetDefaultVerticalScrollIndex(0);
                        SaveLoadSettings.SetDefaultHorizontalScrollIndex(0);
                    }
                    Globals.MainWindow.txtPageNumber.Text = string.Empty;
                    Globals.MainWindow.lblPageNumber.Text = "/ 1";
                    Globals.MainWindow.FindFeaturePanel.Visible = false;
                    Globals.MainPdfViewer.CloseDocument();
                    // The thumbnail viewer's document is closed only when it is not already
                    // disposed.
                    if (!Globals.ThumbnailPdfViewer.Document.IsDisposed)
                    {
                        Globals.ThumbnailPdfViewer.CloseDocument();
                    }
                    Globals.sPath = string.Empty;
                    ChangeFormTitle(null);
                    ToggleToolBar(false);
                    TogglePlayButtons(false, false);
                    TogglePageButtons(false, false);
                    ResetFlagsAndToggleButtons();
                }
                else if (e != null)
                {
                    SaveLoadSettings.SetDefaultFilePath(string.Empty);
                    SaveLoadSettings.SetDefaultFilePage(0);
                    SaveLoadSettings.SetDefaultFileVolume(SpeechSettings.SpeechVolume);
                    SaveLoadSettings.SetDefaultHighlightColour(Globals.textColour);
                    SaveLoadSettings.SetDefaultZoom(Globals.MainPdfViewer.Zoom);
                    SaveLoadSettings.SetDefaultVerticalScrollIndex(0);
                    SaveLoadSettings.SetDefaultHorizontalScrollIndex(0);
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Stops any speech before exiting so no voice keeps running during shutdown.
        /// </summary>
        public void QuitPdf()
        {
            TextToSpeech.StopTextPDF();
            Application.Exit();
        }

        /// <summary>
        /// Sets the window caption; a null or empty name shows only the application name, otherwise
        /// the name comes first.
        /// </summary>
        public void ChangeFormTitle(string fileName)
        {
            try
            {
                Globals.MainWindow.Text = (string.IsNullOrEmpty(fileName) ? "CalvaFen" : fileName + " - CalvaFen");
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Returns the 1-based number of the current page, even though the name says index, or -1
        /// if reading the viewer throws.
        /// </summary>
        public int GetCurrentPageIndex()
        {
            try
            {
                return Globals.MainPdfViewer.CurrentIndex + 1;
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
                return -1;
            }
        }

        /// <summary>
        /// Takes a 0-based index, moves and scrolls the viewer there and shows the 1-based number
        /// in the page box. When called off the UI thread each step is marshalled with Invoke,
        /// which waits for it to finish, so the three steps still run in order.
        /// </summary>
        public void SetCurrentPageIndex(int pageIndex)
        {
            try
            {
                if (Globals.MainWindow.InvokeRequired)
                {
                    Globals.MainPdfViewer.Invoke(new Action(delegate ()
                    {
                        Globals.MainPdfViewer.CurrentIndex = pageIndex;
                    }));
                    Globals.MainPdfViewer.Invoke(new Action(delegate ()
                    {
                        Globals.MainPdfViewer.ScrollToPage(Globals.MainPdfViewer.CurrentIndex);
                    }));
                    Globals.MainWindow.Invoke(new Action(delegate ()
                    {
                        Globals.MainWindow.txtPageNumber.Text = (pageIndex + 1).ToString();
                    }));
                }
                else
                {
                    Globals.MainPdfViewer.CurrentIndex = pageIndex;
                    Globals.MainPdfViewer.ScrollToPage(Globals.MainPdfViewer.CurrentIndex);
                    Globals.MainWindow.txtPageNumber.Text = (pageIndex + 1).ToString();
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Clamps the volume to 1–100 before storing it and moving the slider, so 150 becomes 100
        /// and 0 becomes 1; the clamp also keeps the slider value in range.
        /// </summary>
        public void SetReaderVolume(int volumeLevel)
        {
            try
            {
                volumeLevel = (volumeLevel < 1 ? 1 : ((volumeLevel > 100) ? 100 : volumeLevel));
                SpeechSettings.SpeechVolume = volumeLevel;
                SpeechSettings.SpeechVolume = volumeLevel;
                Globals.MainWindow.trkVolume.Value = volumeLevel;
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns the stored speech volume, or -1 if reading it throws.
        /// </summary>
        public int GetReaderVolume()
        {
            try
            {
                return SpeechSettings.SpeechVolume;
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
                return -1;
            }
        }
        /// <summary>
        /// Stops the caret timer and removes its one-character highlight. Both happen only while
        /// the timer is running, so calling it twice is harmless; the highlight is removed at the
        /// current page and Globals.iHighlightChar, which must still point at the caret.
        /// </summary>
        public void DisableHighlightTimer()
        {
            try
            {
                if (Globals.timerHighlightChar.Enabled)
                {
                    Globals.timerHighlightChar.Stop();
                    Globals.MainPdfViewer.RemoveHighlightFromText(Globals.MainPdfViewer.CurrentIndex, Globals.iHighlightChar, 1);
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Clears the highlight and typewriter tool flags and unchecks the typewriter button.
        /// </summary>
        public void ResetFlagsAndToggleButtons()
        {
            Globals.HighlightSelected = false;
            Globals.TypewriterSelected = false;
            Globals.MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
        }

        /// <summary>
        /// Sets each button's enabled state and swaps its image between the normal and disabled
        /// versions to match.
        /// </summary>
        public void TogglePlayButtons(bool play, bool stop)
        {
            Globals.MainWindow.btnPlay.Enabled = play;
            Globals.MainWindow.btnStop.Enabled = stop;
            if (play)
            {
                Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButton;
            }
            else
            {
                Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButtonDisabled;
            }
            if (stop)
            {
                Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButton;
                return;
            }
            Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButtonDisabled;
        }

        /// <summary>
        /// Enables or disables every file, edit, view and navigation control together. The page and
        /// play buttons are then always turned off, whatever the argument, so callers must
        /// re-enable them with DoesPDFHavePages, ChangeNavButtons or DoesPDFHaveText.
        /// </summary>
        public void ToggleToolBar(bool enabled)
        {
            Globals.MainWindow.ToolStripZoomIn.Enabled = enabled;
            Globals.MainWindow.ToolStripZoomOut.Enabled = enabled;
            Globals.MainWindow.ToolFilePrint.Enabled = enabled;
            Globals.MainWindow.ToolFileClose.Enabled = enabled;
            Globals.MainWindow.ToolFileSave.Enabled = enabled;
            Globals.MainWindow.ToolFileSaveAs.Enabled = enabled;
            Globals.MainWindow.ToolEditCopy.Enabled = enabled;
            Globals.MainWindow.ToolEditCopy.Enabled = enabled;
            Globals.MainWindow.ToolEditSelectAll.Enabled = enabled;
            Globals.MainWindow.ToolViewC.Enabled = enabled;
            Globals.MainWindow.ToolViewCC.Enabled = enabled;
            Globals.MainWindow.ToolPageNavFirst.Enabled = enabled;
            Globals.MainWindow.ToolPageNavGoTo.Enabled = enabled;
            Globals.MainWindow.ToolPageNavLast.Enabled = enabled;
            Globals.MainWindow.ToolPageNavNext.Enabled = enabled;
            Globals.MainWindow.ToolPageNavPrevious.Enabled = enabled;
            Globals.MainWindow.ToolViewPageDisSingle.Enabled = enabled;
            Globals.MainWindow.ToolViewPageDisTwo.Enabled = enabled;
            Globals.MainWindow.ToolViewZoomHeight.Enabled = enabled;
            Globals.MainWindow.ToolViewZoomWidth.Enabled = enabled;
            Globals.MainWindow.ToolViewZoomSize.Enabled = enabled;
            Globals.MainWindow.ToolViewShowBookmarks.Enabled = enabled;
            Globals.MainWindow.ToolViewShowThumbnail.Enabled = enabled;
            Globals.MainWindow.ToolStripPrint.Enabled = enabled;
            Globals.MainWindow.ToolStripCopy.Enabled = enabled;
            Globals.MainWindow.toolStripHigh.Enabled = enabled;
            Globals.MainWindow.ToolStripSave.Enabled = enabled;
            Globals.MainWindow.ToolStripMouseHand.Enabled = enabled;
            Globals.MainWindow.ToolStripMouseSelect.Enabled = enabled;
            Globals.MainWindow.ToolStripType.Enabled = enabled;
            Globals.MainWindow.btnNextPage.Enabled = enabled;
            Globals.MainWindow.btnPreviousPage.Enabled = enabled;
            Globals.MainWindow.btnPlay.Enabled = enabled;
            Globals.MainWindow.btnStop.Enabled = enabled;
            Globals.MainWindow.trkVolume.Enabled = enabled;
            Globals.MainWindow.picVolume.Enabled = enabled;
            Globals.MainWindow.txtPageNumber.Enabled = enabled;
            TogglePageButtons(false, false);
            TogglePlayButtons(false, false);
        }

        /// <summary>
        /// Starts the reader from the caret with empty text when no reader voice exists; otherwise
        /// stops it.
        /// </summary>
        public void ToggleSpeech()
        {
            if (TextToSpeech.SpVoiceReader == null)
            {
                TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.Reader, "");
                return;
            }
            TextToSpeech.StopTextPDF();
        }

        /// <summary>
        /// Sets the next and previous buttons and their images. The previous flag also controls the
        /// First and Previous menu items, and the next flag controls Last and Next.
        /// </summary>
        public void TogglePageButtons(bool next, bool previous)
        {
            Globals.MainWindow.btnNextPage.Enabled = next;
            Globals.MainWindow.btnPreviousPage.Enabled = previous;
            if (previous)
            {
                Globals.MainWindow.btnPreviousPage.BackgroundImage = Properties.Resources.LeftPlayArrow;
                Globals.MainWindow.ToolPageNavFirst.Enabled = true;
                Globals.MainWindow.ToolPageNavPrevious.Enabled = true;
            }
            else
            {
                Globals.MainWindow.btnPreviousPage.BackgroundImage = Properties.Resources.LeftPlayArrowDisabled;
                Globals.MainWindow.ToolPageNavFirst.Enabled = false;
                Globals.MainWindow.ToolPageNavPrevious.Enabled = false;
            }
            if (next)
            {
                Globals.MainWindow.btnNextPage.BackgroundImage = Properties.Resources.RightPlayArrow;
                Globals.MainWindow.ToolPageNavLast.Enabled = true;
                Globals.MainWindow.ToolPageNavNext.Enabled = true;
                return;
            }
            Globals.MainWindow.btnNextPage.BackgroundImage = Properties.Resources.RightPlayArrowDisabled;
            Globals.MainWindow.ToolPageNavLast.Enabled = false;
            Globals.MainWindow.ToolPageNavNext.Enabled = false;
        }

        public void UncheckToolbarButtons()
        {
            Globals.MainWindow.ToolStripMouseSelect.CheckState = CheckState.Unchecked;
            Globals.MainWindow.ToolStripMouseHand.CheckState = CheckState.Unchecked;
            Globals.MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
        }

        /// <summary>
        /// Enables both page buttons for any page count other than 1, whatever the current page is;
        /// ChangeNavButtons narrows this for the first and last page.
        /// </summary>
        public void DoesPDFHavePages()
        {
            if (Globals.MainPdfViewer.Document != null && !string.IsNullOrEmpty(Globals.sPath))
            {
                bool severalPages = true;
                if (Globals.MainPdfViewer.Document.Pages.Count == 1)
                {
                    severalPages = false;
                }
                TogglePageButtons(severalPages, severalPages);
            }
        }

        /// <summary>
        /// Marks the document as a form when the fill-forms layer has at least one control; any
        /// exception, such as a missing form layer, counts as no form.
        /// </summary>
        public void DoesPDFHaveAForm()
        {
            try
            {
                Globals.CurrentDocumentIsAForm = Globals.MainPdfViewer.FillForms.InterForm.Controls.Count > 0;
            }
            catch
            {
                Globals.CurrentDocumentIsAForm = false;
            }
        }

        /// <summary>
        /// Checks whether the current page has a text layer: a character count of 0 or -1 disables
        /// play and marks the PDF as not accessible, and any other count enables play with stop
        /// off.
        /// </summary>
        public void DoesPDFHaveText()
        {
            if (Globals.MainPdfViewer.Document != null && !string.IsNullOrEmpty(Globals.sPath))
            {
                int countChars = Globals.MainPdfViewer.CurrentPage.Text.CountChars;
                if (countChars == 0 || countChars == -1)
                {
                    TogglePlayButtons(false, false);
                    Globals.bAccessiblePDF = false;
                    return;
                }
                TogglePlayButtons(true, false);
                Globals.bAccessiblePDF = true;
            }
        }

        /// <summary>
        /// Sets the page buttons from the 1-based current page. For a 5-page file, page 5 enables
        /// only previous, page 1 only next, and page 3 both; a single page disables both.
        /// </summary>
        public void ChangeNavButtons()
        {
            if (Globals.MainPdfViewer.Document.Pages.Count == 1)
            {
                TogglePageButtons(false, false);
                return;
            }
            if (Globals.MainPdfViewer.Document.Pages.Count == GetCurrentPageIndex())
            {
                TogglePageButtons(false, true);
                return;
            }
            if (Globals.MainPdfViewer.Document.Pages.Count >= 2 && GetCurrentPageIndex() == 1)
            {
                TogglePageButtons(true, false);
                return;
            }
            if (GetCurrentPageIndex() >= 2 && GetCurrentPageIndex() <= Globals.MainPdfViewer.Document.Pages.Count)
            {
                TogglePageButtons(true, true);
            }
        }
        #endregion

        #region "Enums"
        /// <summary>
        /// Navigation actions that PageChangePDF handles.
        /// </summary>
        public enum PageNavigationEnum
        {
            NextPage,
            PreviousPage,
            FirstPage,
            LastPage,
            GotoPage
        }
        #endregion

        #region "Structs"
        /// <summary>
        /// Plain value type that groups a text with a width, a point and a maximum width.
        /// </summary>
        public struct STypeReturn
        {
            public string SText { get; set; }
            public int Width { get; set; }
            public Point Point { get; set; }
            public int MaxWidth { get; set; }
        }
        #endregion
    }
}
