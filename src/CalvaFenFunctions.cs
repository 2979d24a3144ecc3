/*
 * Drives the reader's user interface and reading aloud from one controller. It holds the main form
 * (MainWindow), a main page viewer (PdfViewer) and thumbnails (ThumbnailPdfViewer), and the form's
 * event handlers call into it for keys, clicks, find, zoom, page moves, file open, save, print and
 * close, and for persisted settings. Reading aloud uses shared fields on the current page: iCount
 * is the start of the next sentence, iSelected grows one character at a time until TextCompare
 * accepts a sentence end, and iLastCharIndex is the page's character count. bReader keeps
 * SentenceAutomation looping, bStop tells SpeechFinish to end instead of continuing, and
 * SentenceAutomation and SpeechFinish hand control back and forth once per spoken sentence.
 * MainWindow, both viewers and timerHighlightChar must be assigned before any handler runs, and a
 * document must be loaded for most methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Speech.Synthesis;
using System.Windows.Forms;

using Patagames.Pdf;
using Patagames.Pdf.Enums;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.BasicTypes;
using Patagames.Pdf.Net.Annotations;
using Patagames.Pdf.Net.Controls.WinForms;
using Patagames.Pdf.Net.Wrappers;

using CalvaFen;
using CalvaFen.Properties;
using CalvaFen.Utilities;


namespace CalvaFen
{
    /// <summary>
    /// Every method reaches the form, the two viewers and the synthesizers in Globals, so the class
    /// acts as the single place where UI state, document state and reading state are kept
    /// consistent.
    /// </summary>
    class CalvaFenFunctions
    {
        #region GlobalVariables

        // For find bar
        private List<String> matchingStringsPositions = new List<String>();
        /// <summary>
        /// Index into matchingStringsPositions of the match shown in green, or -1 when there are no
        /// matches. Each entry is a "page-char" string, so "3-120" means page index 3, character
        /// index 120. Next and Previous wrap this index around the list.
        /// </summary>
        private int CurrentMatchedText = -1;

        //initiailise variables
        public MainForm MainWindow;
        /// <summary>
        /// Main document view. Reading, find, highlights, zoom and scroll positions all act on this
        /// control.
        /// </summary>
        public PdfViewerControl PdfViewer;
        /// <summary>
        /// Thumbnail strip. It is loaded with the same file as PdfViewer and closed with it, and
        /// UpdatePdfPages keeps its page index in step with the main viewer.
        /// </summary>
        public Patagames.Pdf.Net.Controls.WinForms.PdfViewer ThumbnailPdfViewer;

        // For selecting positions in doc
        public string sPath = string.Empty;
        /// <summary>
        /// End character index of the candidate sentence on the current page. SentenceAutomation
        /// grows it by one per pass, TextCompare may move it, and SpeechFinish compares it with
        /// iLastCharIndex to choose between the next sentence, the next page or stopping.
        /// </summary>
        public int iSelected = -1;
        /// <summary>
        /// Start character index of the next sentence to read. A click (SetStart), a spoken
        /// selection (its end plus one) or a finished sentence (its end) sets it. ResetPagePDF sets
        /// it to 0.
        /// </summary>
        public int iCount = -1;
        /// <summary>
        /// Character count of the page being read, set by PlayTextPDF and when SpeechFinish moves
        /// to the next page. Reading on a page stops when iSelected reaches it.
        /// </summary>
        public int iLastCharIndex = -1;
        /// <summary>
        /// Character clicked by the user, as returned by GetCharIndexAtPos, or -1 when nothing was
        /// under the cursor. TimerTick blinks this character.
        /// </summary>
        public int iHighlightChar = -1;

        // For highlighting text
        public System.Drawing.Color textColour = Color.LightBlue;

        // For zoom in/out
        public Panel options;
        /// <summary>
        /// Drives TimerTick. ExtractTextPosition starts it at a 1 ms interval for instant feedback,
        /// TimerTick then slows it to 500 ms, and DisableHighlightTimer stops it.
        /// </summary>
        public Timer timerHighlightChar;

        /// <summary>
        /// Zoom steps in percent. The viewer's Zoom property takes a fraction, so index 8 (100)
        /// becomes 1.0 and index 9 (125) becomes 1.25. Index 7 (75) also serves as the
        /// points-to-pixels reference in PageChangeArrowKeys, because 100/75 equals 96/72.
        /// </summary>
        public float[] zoomLevels = { 5f, 8.33f, 12.5f, 25f, 33.33f, 50f, 66.67f, 75f, 100f, 125f, 150f, 200f, 300f, 400f, 600f, 800f };
        /// <summary>
        /// Index into zoomLevels for the current zoom. CalculateCurrentZoom snaps it to the nearest
        /// step when the viewer is in a fit mode, and it is persisted by CloseFile and restored by
        /// LoadLastFile.
        /// </summary>
        public int currentZoomIndex;
        /// <summary>
        /// Custom swatches for the colour dialog, in the OLE colour integers that
        /// ColorDialog.CustomColors uses. They are kept across calls to SetColourPDF.
        /// </summary>
        public int[] customColour;

        /// <summary>
        /// Blink phase for TimerTick. When true, the next tick clears the highlight it just drew.
        /// </summary>
        public bool bTimerTick = false;
        /// <summary>
        /// Unsaved-changes flag. Only SaveToggle and CloseFile change it. OpenFile and CloseFile
        /// check it before asking whether to save.
        /// </summary>
        public bool bSave = false;
        /// <summary>
        /// Set by DoesPDFHaveText: true when the current page has extractable characters.
        /// </summary>
        public bool bAccessiblePDF = false;
        /// <summary>
        /// Loop flag for SentenceAutomation. It also stops SelectionChanged from speaking the
        /// selections that automatic reading makes.
        /// </summary>
        public bool bReader = false;
        /// <summary>
        /// Set when reading is cancelled or reaches the page end. SpeechFinish then resets the
        /// buttons instead of continuing, and StopTextPDF only rewinds the page when this flag is
        /// clear.
        /// </summary>
        public bool bStop = false;
        /// <summary>
        /// Page index of the selected highlight group, or -1 when none is selected.
        /// </summary>
        public int selectedHighlightPage = -1;
        /// <summary>
        /// Annotation index of the first annotation in the selected highlight group, or -1. The
        /// Delete key only acts when this is above -1.
        /// </summary>
        public int selectedHighlightIndex = -1;
        public bool bTypewriter = false;
        public bool bHighlight = false;
        /// <summary>
        /// Rectangles of every annotation in the selected highlight group, collected by
        /// AnnotationSelection.
        /// </summary>
        public List<FS_RECTF> selectedHighlightRects;

        /// <summary>
        /// Blinks the clicked character. Every tick redraws a dark translucent highlight over
        /// iHighlightChar, and every second tick clears highlights straight after, so the character
        /// shows for one interval and is hidden for the next.
        /// </summary>
        public void TimerTick()
        {
            try
            {
                if (PdfViewer.Document != null)
                {
                    // Alpha 200 on black gives a dark overlay that stays readable over the page.
                    PdfViewer.HighlightText(PdfViewer.CurrentIndex, iHighlightChar, 1, Color.FromArgb(200, 0, 0, 0));

                    // Alternation: a tick with the flag false leaves the highlight visible and
                    // sets the flag, and the next tick removes it and clears the flag.
                    if (bTimerTick)
                    {
                        this.PdfViewer.RemoveHighlightFromText();
                        bTimerTick = false;
                    }
                    else
                    {
                        bTimerTick = true;
                    }

                    // Restores the normal blink rate after the 1 ms first tick set by
                    // ExtractTextPosition.
                    this.timerHighlightChar.Interval = 500;
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Keyboard dispatcher for the viewer. The if/else chain stops at the first match, so
        /// combinations with Shift must come before the plain Ctrl versions (Ctrl+Shift+S before
        /// Ctrl+S). The event arguments are passed by ref so that Handled and SuppressKeyPress
        /// reach the caller. Exceptions from any action are swallowed.
        /// </summary>
        public void KeyDownPDF(ref KeyEventArgs e)
        {
            try
            {
                // Function keys
                if (e.Shift && e.KeyCode == Keys.F13) // Shift + F13
                {
                    // Shift+F13 calls XMLWriter.GetAndSortHighlightsByPage.
                    Functions.XMLWriter.GetAndSortHighlightsByPage();
                }

                // CTRL + CMD + key
                else if (e.Control && e.KeyCode == Keys.C) // Ctrl + C
                {
                    CopyTextOnPDF();
                }
                else if (e.Control && e.KeyCode == Keys.O) //Ctrl + O
                {
                    OpenFile();
                }
                else if (e.Control && e.Shift && e.KeyCode == Keys.S) //Ctrl + Shift + S
                {
                    // Save As (dialog shown); the plain Ctrl+S branch below saves silently to the
                    // current path.
                    SaveFile(false);
                }
                else if (e.Control && e.KeyCode == Keys.S) //Ctrl + S
                {
                    SaveFile(true);
                }
                else if (e.Control && e.Shift && e.KeyCode == Keys.T) //Ctrl + Shift + T
                {
                    // Reopens the file stored as the last file, at its stored page, zoom and
                    // scroll position.
                    LoadLastFile();
                }
                else if (e.Control && e.KeyCode == Keys.W) //Ctrl + W
                {
                    // Closes and remembers the file, page and view so that Ctrl+Shift+T or the
                    // next start can restore them.
                    CloseFile(true);
                }
                else if (e.Control && e.KeyCode == Keys.A) // Ctrl + A
                {
                    SelectAllTextPDF();
                }
                else if (e.Control && e.KeyCode == Keys.P) // Ctrl + P
                {
                    PrintPDF();
                }
                else if (e.Control && e.KeyCode == Keys.Q) // Ctrl + Q
                {
                    QuitPdf();
                }

                // Page navs
                else if (e.KeyCode == Keys.Up)
                {
                    // Up, Down, PageUp and PageDown scroll by pixels and work out the current page
                    // from the scroll position. Left and Right below jump whole pages.
                    this.PageChangeArrowKeys(e);
                }
                else if (e.KeyCode == Keys.Down)
                {
                    this.PageChangeArrowKeys(e);
                }
                else if (e.KeyCode == Keys.PageUp)
                {
                    this.PageChangeArrowKeys(e);
                }
                else if (e.KeyCode == Keys.PageDown)
                {
                    this.PageChangeArrowKeys(e);
                }
                else if (e.KeyCode == Keys.Left) //Key Left
                {
                    // PageChangePDF codes: 1 next, 2 previous, 3 first, 4 last, 5 go-to dialog.
                    this.PageChangePDF(2);
                }
                else if (e.KeyCode == Keys.Right) //Key Right
                {
                    this.PageChangePDF(1);
                }

                // Play and Stop Buttons
                else if (e.Control && e.KeyCode == Keys.Enter) // Ctrl + Enter
                {
                    this.PlayTextPDF();
                }
                else if (e.KeyCode == Keys.Escape)  // Escape
                {
                    // Escape stops reading, clears the text selection and hides the find panel
                    // together.
                    this.StopTextPDF();
                    this.PdfViewer.DeselectText();
                    this.MainWindow.FindFeaturePanel.Visible = false;
                }

                else if (e.Control && (e.KeyCode == Keys.Oemplus || e.KeyCode == Keys.Add)) // Ctrl + '+'
                {
                    ZoomToolPDF(true);
                }
                else if (e.Control && (e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract)) // Ctrl + '-'
                {
                    ZoomToolPDF(false);
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad0 || e.KeyCode == Keys.D0)) // Ctrl + '0'
                {
                    ZoomPDF(SizeModes.FitToWidth);
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad8 || e.KeyCode == Keys.D8)) // Ctrl + '8'
                {
                    // SetReaderVolume clamps to 1..100, so 95 + 10 becomes 100 and 5 - 10 becomes
                    // 1.
                    this.SetReaderVolume(this.GetReaderVolume() + 10);
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad2 || e.KeyCode == Keys.D2)) // Ctrl + '2'
                {
                    this.SetReaderVolume(this.GetReaderVolume() - 10);
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad6 || e.KeyCode == Keys.D6)) // Ctrl + '6'
                {
                    // Speed changes by one step per key press. No bound is applied here.
                    SpeechSettings.VoiceSpeed++;
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad4 || e.KeyCode == Keys.D4)) // Ctrl + '4'
                {
                    SpeechSettings.VoiceSpeed--;
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad5 || e.KeyCode == Keys.D5)) // Ctrl + '5'
                {
                    // Ctrl+5 plays when the reader is ready and stops it when it is speaking.
                    this.ToggleSpeech();
                }

                // Other

                else if (e.KeyCode == Keys.Home) // Home key
                {
                    this.PageChangePDF(3);
                }
                else if (e.KeyCode == Keys.End) // End key
                {
                    this.PageChangePDF(4);
                }
                else if (e.KeyCode == Keys.Delete && selectedHighlightIndex > -1) // Delete key
                {
                    // Only reached while a highlight group is selected (selectedHighlightIndex >
                    // -1), so Delete does nothing otherwise.
                    Functions.Highlighting.DeleteHighlight();
                }

                // Find text
                else if (e.KeyCode == Keys.F3 && this.MainWindow.FindFeaturePanel.Visible) // F3
                {
                    // Start searching
                    this.MainWindow.NextFindBtn.PerformClick();
                }
                else if (e.Control && e.KeyCode == Keys.F) // Ctrl + F
                {
                    // Opens and focuses the find box. Handled and SuppressKeyPress keep the key
                    // press from reaching the focused control.
                    this.ToggleFindPanel(true);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (e.Control && e.KeyCode == Keys.G) // Ctrl + G
                {
                    // Ctrl+G uses code 5, which shows the GoTo dialog.
                    PageChangePDF(5);
                }
                else if (Char.IsLetter((char)e.KeyCode) || Char.IsNumber((char)e.KeyCode) || Char.IsPunctuation((char)e.KeyCode)) // Typing
                {
                    // The Keys values for letters and digits equal their upper-case ASCII codes,
                    // so casting KeyCode to char finds typing keys. Typing without Ctrl, for
                    // example into a form field, marks the document as changed.
                    if (!e.Control)
                    {
                        SaveToggle(true);
                    }
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Returns pdfType as T only when its runtime type is exactly T (a subclass does not
        /// match). An indirect reference is followed to its direct object recursively, and any
        /// other type gives null. A null pdfType throws at GetType.
        /// </summary>
        public T As<T>(PdfTypeBase pdfType) where T : PdfTypeBase
        {
            if (typeof(T) == pdfType.GetType())
            {
                return (T)pdfType;
            }

            if (pdfType is PdfTypeIndirect)
            {
                var direct = (pdfType as PdfTypeIndirect).Direct;
                return As<T>(direct);
            }

            return null;
        }

        /// <summary>
        /// Ctrl plus mouse wheel zooms one step per notch. ModifierKeys must equal Control alone,
        /// so Ctrl+Shift+wheel does nothing. It is ignored while a typewriter note is being
        /// created.
        /// </summary>
        public void MouseWheelPDF(ref MouseEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control && !Globals.CreatingTypewriter) //Ctrl + Scroll
            {
                // Zoom in on mouse wheel up
                if (e.Delta > 0)
                {
                    ZoomToolPDF(true);
                }

                // zoom out on mouse wheel down
                else
                {
                    ZoomToolPDF(false);
                }
            }
        }

        /// <summary>
        /// KeyPress filter for the page number box. Enter parses a 1-based page and jumps to it.
        /// Any other key except Backspace is swallowed unless it is a digit. For a 10-page
        /// document, entering 0 or 11 resets the box to the current page and shows a message. Empty
        /// text makes Int32.Parse throw, and the catch does the same reset.
        /// </summary>
        public void PageSelect(KeyPressEventArgs e)
        {
            //Only function for at start when pdf has opened

            //Enter key press
            if (e.KeyChar == (char)Keys.Return)
            {
                try
                {
                    int iPage = Int32.Parse(MainWindow.txtPageNumber.Text);

                    //Check if valid input
                    if (iPage < 1 || iPage > this.PdfViewer.Document.Pages.Count)
                    {
                        MainWindow.txtPageNumber.Text = (PdfViewer.CurrentIndex + 1).ToString();
                        MessageBox.Show(MainWindow, "Please enter a valid page number.");
                    }
                    else
                    {
                        //Change page index
                        this.SetCurrentPageIndex(iPage - 1);
                    }
                    
                    // Moves focus out of the text box so later keys go to the viewer again.
                    MainWindow.lblPageNumber.Focus();
                    e.Handled = true;
                    
                }
                catch
                {
                    //if in invalid will change back and produce message
                    MainWindow.txtPageNumber.Text = (PdfViewer.CurrentIndex + 1).ToString();
                    MessageBox.Show(MainWindow, "Please enter a valid page number.");
                }
            }
            else if (e.KeyChar != (char)Keys.Back)
            {
                if (!Char.IsDigit(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
            else
                e.Handled = false;
        }

        /// <summary>
        /// Runs when the text selection changes. It first turns the selection into a highlight when
        /// a highlight tool is active. Then, when automatic reading is neither speaking nor looping
        /// (bReader), it speaks the selection once on the selection synthesizer and sets iCount to
        /// the character after it, so that Play continues from there. An empty selection instead
        /// cancels any selection speech.
        /// </summary>
        public void SelectionChanged()
        {

            if (Globals.HighlightSelected)
            {
                // IsNullOrEmpty already rules out zero length, so this only guards against an
                // empty selection.
                if (!string.IsNullOrEmpty(PdfViewer.SelectedText) && PdfViewer.SelectedText.Length > 0)
                {
                    Functions.Highlighting.GenerateHighlight();
                }
            }

            if (Globals.textReader.State != SynthesizerState.Speaking)
            {
                if (!string.IsNullOrEmpty(PdfViewer.SelectedText) && !bReader)
                {
                    // Only starts from Ready, so a selection made while selection speech is still
                    // running or paused is not queued.
                    if (Globals.textSelect.State == SynthesizerState.Ready && Globals.textSelect.State != SynthesizerState.Speaking)
                    {

                        MainWindow.btnStop.Enabled = true;
                        MainWindow.btnStop.BackgroundImage = Resources.StopButton;

                        // Stops the click blink and removes its character highlight so they do not
                        // show over the selection being spoken.
                        DisableHighlightTimer();
                        this.PdfViewer.RemoveHighlightFromText(PdfViewer.CurrentIndex, iHighlightChar, 1);
                        Globals.textSelect.SpeakAsync(PdfViewer.SelectedText.Trim());
                        Globals.textSelect.SpeakCompleted -= TextSelectSpeechComplete;
                        Globals.textSelect.SpeakCompleted += TextSelectSpeechComplete;
 
                        // Start reading after the end of the selection
                        iCount = PdfViewer.SelectInfo.EndIndex + 1;

                        return;
                    }
                }

                else
                {
                    // Reached when the selection is empty or automatic reading is looping.
                    // Clearing the selection therefore silences selection speech.
                    if (Globals.textSelect.State == SynthesizerState.Speaking)
                    {
                        Globals.textSelect.SpeakAsyncCancelAll();
                    }
                }
            }
         
        }

        /// <summary>
        /// Selection speech finished. The Stop button is disabled only if the main reader is not
        /// also speaking, because it still needs Stop.
        /// </summary>
        public void TextSelectSpeechComplete(object sender, SpeakCompletedEventArgs e)
        {
            if (Globals.textReader.State != SynthesizerState.Speaking)
            {
                MainWindow.btnStop.Enabled = false;
                MainWindow.btnStop.BackgroundImage = Resources.StopButtonDisabled;
            }
        }

        /// <summary>
        /// true switches to the text-selection tool. false switches to the pan tool and also
        /// unchecks the highlight and typewriter tools, removes the selection squares and the
        /// options panel, and clears the tool flags so that no annotation action runs while
        /// panning.
        /// </summary>
        public void SetPDFMouseMode(bool selectTool)
        {
            if (selectTool)
            {
                MainWindow.ToolStripMouseHand.CheckState = CheckState.Unchecked;
                MainWindow.ToolStripMouseSelect.CheckState = CheckState.Checked;
                PdfViewer.MouseMode = MouseModes.SelectTextTool;
                PdfViewer.Cursor = Cursors.Default;
            }
            else
            {
                MainWindow.ToolStripMouseSelect.CheckState = CheckState.Unchecked;
                MainWindow.ToolStripMouseHand.CheckState = CheckState.Checked;

                PdfViewer.MouseMode = MouseModes.PanTool;
                PdfViewer.Cursor = Cursors.Hand;

                MainWindow.ToolStripHighYellow.CheckState = CheckState.Unchecked;
                MainWindow.ToolStripHighGreen.CheckState = CheckState.Unchecked;
                MainWindow.ToolStripHighBlue.CheckState = CheckState.Unchecked;
                MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
                RemoveAnnotationSelection();
                RemoveOptionsWindow();
                Globals.HighlightSelected = false;
                Globals.TypewriterSelected = false;
            }
        }

        /// <summary>
        /// Click handler, active only with a file loaded and the hand tool off. The cursor position
        /// is captured first because the later calls change the UI. Order: hide the options panel
        /// and old selection squares, then either place a pending typewriter note at the click or,
        /// with the find panel closed, set the reading start at the clicked character, and finally
        /// test the click against the page's annotations.
        /// </summary>
        public void ClickPDF(object sender, MouseEventArgs e, bool doubleClick)
        {
            Point cursorPosition = Cursor.Position;
            if (!string.IsNullOrEmpty(sPath) && MainWindow.ToolStripMouseHand.CheckState == CheckState.Unchecked)
            {
                RemoveOptionsWindow();
                RemoveAnnotationSelection();

                if (Globals.TypewriterSelected)
                {
                    // The typewriter tool is one-shot: it is cleared before the note is created,
                    // so the next click acts normally again.
                    Globals.TypewriterSelected = false;
                    MainWindow.ToolStripType.CheckState = CheckState.Unchecked;

                    this.DisableHighlightTimer();
                    TypewriterCreator.CreateTypewriter(cursorPosition);
                    // true marks the document unsaved, because a note was added.
                    this.UpdatePageUI(true);
                }
                else if (MainWindow.FindFeaturePanel.Visible == false)
                {
                    // While the find panel is open a click does not move the reading start or
                    // start the blink, whose redraws would clear the yellow match highlights.
                    this.ExtractTextPosition();
                }
                
                AnnotationSelection(doubleClick);
            }
        }

        /// <summary>
        /// Turns a click into a reading start position. The screen cursor is mapped to page
        /// coordinates, and GetCharIndexAtPos looks for a character within a 10x10 tolerance. A hit
        /// rewinds the reading state to that character and starts the blink. It only runs when the
        /// reader is not speaking and nothing is selected, because a click that made a selection is
        /// handled by SelectionChanged.
        /// </summary>
        public void ExtractTextPosition()
        {
            try
            {
                this.DisableHighlightTimer();
                if (Globals.textReader.State != SynthesizerState.Speaking && PdfViewer.Document != null && String.IsNullOrEmpty(PdfViewer.SelectedText))
                {
                    // get position
                    System.Drawing.PointF clickPos = this.PdfViewer.ClientToPage(PdfViewer.CurrentIndex, this.PdfViewer.PointToClient(Cursor.Position));

                    // see if there is a char under mouse cursor
                    this.iHighlightChar = PdfViewer.CurrentPage.Text.GetCharIndexAtPos(clickPos.X, clickPos.Y, 10, 10);
                
                    // if there is 
                    if (iHighlightChar > -1)
                    {
                        // SetStart resets the page state and puts iCount on the clicked character,
                        // so Play begins the sentence there.
                        this.SetStart(this.iHighlightChar);
                        this.DisableHighlightTimer();

                        // Set up the timer to highlight the repeating highlight the char in double quick time.
                        this.timerHighlightChar.Interval = 1; // Allows immediate feedback
                        // A 1 ms interval makes the first blink appear almost at once. TimerTick
                        // then sets 500 ms.
                        this.timerHighlightChar.Start();
                    }
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Switches the mouse mode as the pointer moves: None while over a highlight annotation, so
        /// a click can select the highlight without starting a text drag, and the text tool
        /// elsewhere. The loop stops at the first highlight hit, so without a hit the last
        /// annotation checked decides the mode.
        /// </summary>
        public void PdfViewer_MouseMove(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(sPath) && MainWindow.ToolStripMouseHand.CheckState == CheckState.Unchecked)
            {
                if (PdfViewer.CurrentPage.Annots == null)
                {
                    PdfViewer.MouseMode = MouseModes.SelectTextTool;
                    return;
                }

                int size = PdfViewer.CurrentPage.Annots.Count;

                for (int i = 0; i < size; i++)
                {
                    // Subtype is the PDF annotation type name. Only "Highlight" annotations are
                    // hit-tested.
                    if (PdfViewer.CurrentPage.Annots[i].Dictionary.GetStringBy("Subtype") == "Highlight")
                    {
                        Single top = PdfViewer.CurrentPage.Annots[i].Rectangle.top;
                        Single right = PdfViewer.CurrentPage.Annots[i].Rectangle.right;
                        Single bottom = PdfViewer.CurrentPage.Annots[i].Rectangle.bottom;
                        Single left = PdfViewer.CurrentPage.Annots[i].Rectangle.left;
                        System.Drawing.PointF pos = PdfViewer.ClientToPage(PdfViewer.CurrentIndex, PdfViewer.PointToClient(Cursor.Position));

                        // PDF page space has y growing upward, so a point inside lies below top
                        // and above bottom.
                        if (pos.Y < top && pos.Y > bottom && pos.X > left && pos.X < right)
                        {
                            PdfViewer.MouseMode = MouseModes.None;
                            break;
                        }
                        else
                        {
                            PdfViewer.MouseMode = MouseModes.SelectTextTool;
                        }
                    }
                    else
                    {
                        PdfViewer.MouseMode = MouseModes.SelectTextTool;
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests the click against the current page's annotations. A highlight hit selects its
        /// whole group, draws teal selection squares, records the group and shows the options
        /// panel. A form widget hit marks the document unsaved. A FreeText hit lifts the note off
        /// the page and reopens it as an editable typewriter at the same place. A miss clears the
        /// selection fields for the annotations tested before a hit.
        /// </summary>
        public void AnnotationSelection(bool doubleClick)
        {
            if (PdfViewer.CurrentPage.Annots != null)
            {
                for (int i = 0; i < PdfViewer.CurrentPage.Annots.Count; i++)
                {
                    // Selection of highlights
                    if (PdfViewer.CurrentPage.Annots[i].Dictionary.GetStringBy("Subtype") == "Highlight")
                    {
                        // Removes squares from any earlier selection before testing. The squares
                        // are themselves annotations with a different subtype, so they fall into
                        // the final else branch.
                        RemoveAnnotationSelection();

                        Single top = PdfViewer.CurrentPage.Annots[i].Rectangle.top;
                        Single right = PdfViewer.CurrentPage.Annots[i].Rectangle.right;
                        Single bottom = PdfViewer.CurrentPage.Annots[i].Rectangle.bottom;
                        Single left = PdfViewer.CurrentPage.Annots[i].Rectangle.left;
                        System.Drawing.PointF pos = PdfViewer.ClientToPage(PdfViewer.CurrentIndex, PdfViewer.PointToClient(Cursor.Position));

                        if (pos.Y < top && pos.Y > bottom && pos.X > left && pos.X < right)
                        {
                            //select all ontop of each other
   
                            List<FS_RECTF> recSelectedAnts = new List<FS_RECTF>();
                            bool bContinue = false;
                            int iContinueCount = 1;
                            int iBackStep = i;
                            // An annotation with an IRT entry continues the one before it. The
                            // loop walks back to the first member without IRT, or to the page's
                            // first annotation, and keeps only that rectangle here. Example: [H0,
                            // H1(IRT), H2(IRT)] clicked on H2 (i = 2) finds index 1 with IRT, then
                            // index 0 without, so iBackStep is 0 and H0's rectangle is added.
                            if (PdfViewer.CurrentPage.Annots[i].Dictionary.ContainsKey("IRT"))
                            {
                                while (bContinue == false)
                                {
                                    if (i - iContinueCount >= 0 && PdfViewer.CurrentPage.Annots[i - iContinueCount].Dictionary.ContainsKey("IRT"))
                                    {
                                        iContinueCount++;
                                    }
                                    else
                                    {
                                        iBackStep = Math.Max(i - iContinueCount, 0);
                                        bContinue = true;
                                        recSelectedAnts.Add(PdfViewer.CurrentPage.Annots[iBackStep].Rectangle);
                                    }
                                }
                            }
                            else
                            {
                                recSelectedAnts.Add(PdfViewer.CurrentPage.Annots[i].Rectangle);
                            }

                            
                            // The group is identified by page and first index. The Delete key path
                            // checks selectedHighlightIndex.
                            selectedHighlightPage = PdfViewer.CurrentIndex;
                            selectedHighlightIndex = iBackStep;

                            iContinueCount = 1;
                            bContinue = false;
                            // Walks forward from the first member, collecting each following IRT
                            // annotation. It stops at the list end or at the first annotation
                            // without IRT. In the example it adds H1 and H2 and stops at index 3,
                            // giving all three rectangles.
                            while (bContinue == false)
                            {
                                if (iBackStep + iContinueCount > PdfViewer.CurrentPage.Annots.Count - 1)
                                {
                                    bContinue = true;
                                }
                                else if (PdfViewer.CurrentPage.Annots[iBackStep + iContinueCount].Dictionary.ContainsKey("IRT"))
                                {
                                    recSelectedAnts.Add(PdfViewer.CurrentPage.Annots[iBackStep + iContinueCount].Rectangle);
                                    iContinueCount++;
                                }
                                else
                                {
                                    bContinue = true;
                                }
                            }

                            selectedHighlightRects = recSelectedAnts;

                            foreach (FS_RECTF rec in recSelectedAnts)
                            {
                                // Each square carries the custom Selection name, so
                                // RemoveAnnotationSelection can find and delete these markers
                                // before saving or the next click. They are not part of the
                                // highlight itself.
                                PdfSquareAnnotation square = new PdfSquareAnnotation(PdfViewer.CurrentPage, rec, FS_COLOR.Teal, FS_COLOR.Transparent);
                                square.Dictionary["Selection"] = PdfTypeName.Create("AnnotationSelection");
                                PdfViewer.CurrentPage.Annots.Add(square);
                                MainWindow.BtnDeleteHighlight.Enabled = true;
                            }
                            
                            options = this.MainWindow.optionsPanel;

                            // Calculate the position and display the panel
                            Point pScreen = new Point(Cursor.Position.X, Cursor.Position.Y);
                            // Converts the screen cursor into form coordinates and puts the
                            // panel's top 37 pixels above the click.
                            Point pClient = this.MainWindow.PointToClient(pScreen);
                            options.Top = pClient.Y - 37;
                            options.Left = pClient.X;
                            options.Visible = true;
                            // false redraws the page without marking the document unsaved, because
                            // selection squares are not content.
                            UpdatePageUI(false);
                            return;
                        }
                        else
                        {
                            // A highlight that was not hit clears the selection and disables the
                            // Delete button.
                            selectedHighlightIndex = -1;
                            selectedHighlightPage = -1;
                            MainWindow.BtnDeleteHighlight.Enabled = false;
                        }
                    }
                    else if (PdfViewer.CurrentPage.Annots[i].Dictionary.GetStringBy("Subtype") == "Widget")
                    {
                        RemoveAnnotationSelection();

                        Single top = PdfViewer.CurrentPage.Annots[i].Rectangle.top;
                        Single right = PdfViewer.CurrentPage.Annots[i].Rectangle.right;
                        Single bottom = PdfViewer.CurrentPage.Annots[i].Rectangle.bottom;
                        Single left = PdfViewer.CurrentPage.Annots[i].Rectangle.left;
                        System.Drawing.PointF pos = PdfViewer.ClientToPage(PdfViewer.CurrentIndex, PdfViewer.PointToClient(Cursor.Position));

                        if (pos.Y < top && pos.Y > bottom && pos.X > left && pos.X < right)
                        {
                            // A click inside a form widget is taken as an edit, so the document is
                            // marked unsaved.
                            SaveToggle(true);
                        }
                    }
                    else if (PdfViewer.CurrentPage.Annots[i].Dictionary.GetStringBy("Subtype") == "FreeText")
                    {
                        // Move and edit typewriter
                        RemoveAnnotationSelection();

                        Single top = PdfViewer.CurrentPage.Annots[i].Rectangle.top;  //Seems to be inaccurate -  conflicting
                        Single right = PdfViewer.CurrentPage.Annots[i].Rectangle.right;
                        Single bottom = PdfViewer.CurrentPage.Annots[i].Rectangle.bottom;
                        Single left = PdfViewer.CurrentPage.Annots[i].Rectangle.left;
                        System.Drawing.PointF pos = PdfViewer.ClientToPage(PdfViewer.CurrentIndex, PdfViewer.PointToClient(Cursor.Position));

                        if (pos.Y < top && pos.Y > bottom && pos.X > left && pos.X < right)
                        {
                            // get contents
                            string contents = PdfViewer.CurrentPage.Annots[i].Contents;

                            // find top left position
                            System.Drawing.Point pClient = this.PdfViewer.PageToClient(PdfViewer.CurrentIndex, new PointF(PdfViewer.CurrentPage.Annots[i].Rectangle.left, PdfViewer.CurrentPage.Annots[i].Rectangle.top));
                            // Top-left corner of the note converted from page space to client and
                            // then screen coordinates, where the editor will be placed.
                            Point pScreen = this.PdfViewer.PointToScreen(pClient);

                            // get original position
                            try
                            {
                                // Keeps the note's "Position" entry for the editor. If it cannot
                                // be read as an array, originalPositions becomes null.
                                Globals.originalPositions = (PdfTypeArray)PdfViewer.CurrentPage.Annots[i].Dictionary.GetBy("Position");
                            }
                            catch (Exception e)
                            {
                                Globals.originalPositions = null;
                            }
                            // Removes the old annotation before the editor opens, so the note is
                            // not duplicated when the editor writes it back. The next annotation
                            // moves into index i, so i steps back to check it.
                            TypewriterCreator.RemoveTypewriter(PdfViewer.CurrentPage.Annots[i]);
                            i--;
                            // Next, the screen point is raised by (int)(zoom × 5) / 100 pixels
                            // with integer division: 5 px at 100 %, 20 px at 400 %, and 0 at 12.5
                            // % because 62 / 100 is 0. The editor then opens there with the old
                            // text.
                            this.UpdatePageUI(false);
                            
                            // shift the location up by a padding scaled to the zoom level
                            pScreen.Y -= (int)(this.zoomLevels[this.currentZoomIndex] * 5) / 100;

                            // create the typewriter and fill values
                            TypewriterCreator.CreateTypewriter(pScreen, contents, null);
                        }
                        else
                        {
                            // A note that was not hit clears the highlight selection state.
                            selectedHighlightIndex = -1;
                            selectedHighlightPage = -1;
                            MainWindow.BtnDeleteHighlight.Enabled = false;
                        }
                    }
                    else
                    {
                        selectedHighlightIndex = -1;
                        selectedHighlightPage = -1;
                        MainWindow.BtnDeleteHighlight.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the options panel and drops the reference, so AnnotationSelection must fetch it
        /// again before showing it. Calling this twice does nothing the second time.
        /// </summary>
        public void RemoveOptionsWindow()
        {
            if (options != null)
            {
                options.Visible = false;
                options = null;
            }
        }

        /// <summary>
        /// Lets the user pick the reading highlight colour. The current colour seeds the custom
        /// swatches the first time. An OK result is applied and persisted through
        /// SetDefaultHighlightColour. The swatches are copied back even on Cancel, so swatches the
        /// user edited survive the next opening.
        /// </summary>
        public void SetColourPDF()
        {
            //Changes the colour used to highlight the text being read

            try
            {
                using (ColorDialog myDlg = new ColorDialog())
                {
                    myDlg.Color = textColour;

                    if (customColour == null || customColour.Length == 0)
                    {
                        // ToOle yields the integer colour format that CustomColors uses.
                        customColour = new int[] { ColorTranslator.ToOle(textColour) };
                    }

                    myDlg.CustomColors = customColour;

                    if (myDlg.ShowDialog() == DialogResult.OK)
                    {
                        SetDefaultHighlightColour(myDlg.Color);
                    }

                    customColour = myDlg.CustomColors;
                }
            }
            catch (Exception error) { }
        }

        public struct STypeReturn
        {
            public string SText { get; set; }

            public int Width { get; set; }

            public Point Point { get; set; }

            public int MaxWidth { get; set; }
        }

        /// <summary>
        /// Deletes every selection-square annotation on every page. It iterates each page's list
        /// backwards, so RemoveAt does not shift entries not yet visited, and it redraws without
        /// marking the document unsaved. A loaded document is required. SaveFile calls this first
        /// so the squares are never written to disk.
        /// </summary>
        public void RemoveAnnotationSelection()
        {
            for (int page = 0; page < PdfViewer.Document.Pages.Count; page++)
            {
                if (PdfViewer.Document.Pages[page].Annots != null)
                {
                    for (int i = PdfViewer.Document.Pages[page].Annots.Count - 1; i >= 0; i--)
                    {
                        if (PdfViewer.Document.Pages[page].Annots[i].Dictionary.GetStringBy("Selection") == "AnnotationSelection")
                        {
                            PdfViewer.Document.Pages[page].Annots.RemoveAt(i);
                            UpdatePageUI(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the find panel, only with a document loaded. Closing also clears all text
        /// highlights and the search text. Opening focuses the search box so typing can start at
        /// once. Layout is suspended so the changes appear together.
        /// </summary>
        public void ToggleFindPanel(bool shouldOpen)
        {
            // apply changes if there is document loaded
            if (this.PdfViewer.Document != null)
            {
                // Suspend form layout while making changes
                this.MainWindow.SuspendLayout();
                
                // Just close the side panel and remove highlights
                if (!shouldOpen)
                {
                    this.MainWindow.FindFeaturePanel.Visible = false;
                    this.PdfViewer.RemoveHighlightFromText();
                    this.MainWindow.FindTextBox.Text = String.Empty;
                }
                else
                {
                    // Display the panel
                    this.MainWindow.FindFeaturePanel.Visible = true;
                    
                    // Focus on the UI so they are ready to type
                    this.MainWindow.FindFeaturePanel.Select();
                    this.MainWindow.FindTextBox.Select();
                }

                // Resume layout to ensure the changes are visible
                this.MainWindow.ResumeLayout();
            }
        }

        /// <summary>
        /// Case-insensitive search across all pages. Query and page text are both lower-cased,
        /// every occurrence is highlighted yellow and recorded as "page-char", and the view then
        /// jumps to the first match in green with the counter at "1/N". Selection, highlights and
        /// the click blink are cleared first, so results start clean. An empty query only resets
        /// the counter and buttons.
        /// </summary>
        public void GetMatchingTextList()
        {
            // Get the text user is looking for. 
            string searchValue = this.MainWindow.FindTextBox.Text.ToLower();

            // Keep track of the matched locations
            List<string> matchingTextLocations = new List<string>();

            // After startred searching, we don't want to keep the old text selection
            this.PdfViewer.DeselectText();

            // after searching, we always want to remove the previous highlights
            this.PdfViewer.RemoveHighlightFromText();

            // dispose the time that may be running
            this.DisableHighlightTimer();

            // Only if some value is entered, we want to search otherwise just remove previous states
            if (!String.IsNullOrEmpty(searchValue))
            {
                // clear existing items
                matchingTextLocations.Clear();

                // For every page in the loaded document, search for the searchvalue
                foreach (Patagames.Pdf.Net.PdfPage page in PdfViewer.Document.Pages)
                {
                    // get ths page text
                    string pagetext = page.Text.GetText(0, page.Text.CountChars).ToLower();

                    // ge the index of all indexes where our search term appears within the page
                    foreach (var textLocation in AllIndexesOf(pagetext, searchValue))
                    {
                        // highlight the text
                        this.PdfViewer.HighlightText(page.PageIndex, Int32.Parse(textLocation), searchValue.Length, Color.Yellow);

                        // store it for later navigation
                        matchingTextLocations.Add(page.PageIndex + "-" + textLocation);
                    }
                }

                // Store the list
                matchingStringsPositions = matchingTextLocations;

                // if matching text found, move to the first position
                if (matchingStringsPositions.Count > 0)
                {
                    // enable matching button and text controls
                    MainWindow.NextFindBtn.Enabled = true;
                    // The counter shows a 1-based position: the first of 7 matches shows "1/7".
                    MainWindow.PreviousFindBtn.Enabled = true;
                    MainWindow.MatchedTextCountLbl.Text = "1/" + matchingStringsPositions.Count;

                    // Splits a "page-char" entry into page index and character index. Both are
                    // non-negative, so '-' occurs only as the separator.
                    string[] data = matchingStringsPositions[0].Split('-');

                    // Move to the first page
                    SetCurrentPageIndex(Int32.Parse(data[0]));

                    // Move the cur to the first matching character
                    PdfViewer.ScrollToChar(Int32.Parse(data[1]));

                    // Highlight as current position
                    PdfViewer.HighlightText(Int32.Parse(data[0]), Int32.Parse(data[1]), searchValue.Length, Color.Green);

                    // keep track of the items we serach
                    CurrentMatchedText = 0;

                    //Scroll up
                    int iMiddle = 400;
                    // Backs the view up by 400 pixels, or to the top when it is less than 400 from
                    // the top, so the match is not at the very top edge. This is skipped within
                    // 924 pixels of the scroll maximum.
                    if (this.PdfViewer.VerticalScroll.Value < this.PdfViewer.VerticalScroll.Maximum - 924)
                    {
                        //Scrolling up
                        if (this.PdfViewer.VerticalScroll.Value >= iMiddle)
                        {
                            this.PdfViewer.VerticalScroll.Value -= iMiddle;
                        }
                        else
                        {
                            this.PdfViewer.VerticalScroll.Value = 0;
                        }
                    }
                }

                // Otherwise, display the label to say sorry not found
                else
                {
                    // No match: disables Next and Previous. CurrentMatchedText = -1 marks the list
                    // as empty.
                    MainWindow.MatchedTextCountLbl.Text = "0/0";
                    MainWindow.NextFindBtn.Enabled = false;
                    MainWindow.PreviousFindBtn.Enabled = false;
                    CurrentMatchedText = -1;
                }
            }

            // if there is no search term, update the UI to report it
            else
            {
                MainWindow.MatchedTextCountLbl.Text = "0/0";
                MainWindow.NextFindBtn.Enabled = false;
                MainWindow.PreviousFindBtn.Enabled = false;
                CurrentMatchedText = -1;
            }
        }

        /// <summary>
        /// Returns, as strings, the start of every non-overlapping occurrence of value in str.
        /// After a hit the search resumes past the whole match, so "aaaa" and "aa" give 0 and 2,
        /// not 1. An empty value is rejected because IndexOf of an empty string returns its start
        /// index, and with a step of zero the loop would never end. The string IndexOf overload
        /// used here compares with the current culture.
        /// </summary>
        public List<string> AllIndexesOf(string str, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentException("the string to find may not be empty", "value");
            }

            List<string> indexes = new List<String>();

            for (int index = 0; ; index += value.Length)
            {
                index = str.IndexOf(value, index);

                if (index == -1)
                {
                    return indexes;
                }

                indexes.Add(index.ToString());
            }
        }

        /// <summary>
        /// Moves the green marker to the next match, wrapping from the last match to the first.
        /// CurrentMatchedText must point into a non-empty list, which holds while the Next button
        /// is enabled after a successful search. The highlight length comes from the current text
        /// in the find box.
        /// </summary>
        public void MoveToNextMatch()
        {
            // Get the current postion
            string[] currentPosition = matchingStringsPositions[CurrentMatchedText].Split('-');

            // Revert th highlight to yello
            PdfViewer.HighlightText(Int32.Parse(currentPosition[0]), Int32.Parse(currentPosition[1]), MainWindow.FindTextBox.Text.Length, Color.Yellow);

            // move to the next index
            CurrentMatchedText++;
            
            // When moving forward we need to restart after the last results
            if (CurrentMatchedText > matchingStringsPositions.Count - 1)
            {
                CurrentMatchedText = 0;
            }

            // Get the position index
            currentPosition = matchingStringsPositions[CurrentMatchedText].Split('-');

            // display the position the user is on and increment it by one
            MainWindow.MatchedTextCountLbl.Text = (CurrentMatchedText + 1) + "/" + matchingStringsPositions.Count;

            // Highlight the new position as green
            PdfViewer.HighlightText(Int32.Parse(currentPosition[0]), Int32.Parse(currentPosition[1]), MainWindow.FindTextBox.Text.Length, Color.Green);

            //Updates scrollbar
            PdfViewer.ScrollToChar(Int32.Parse(currentPosition[0]), Int32.Parse(currentPosition[1]));
            // AutoScrollPosition reads back negative offsets but is set with positive ones, so
            // -pnt.Y is the current offset. Subtracting 400 lifts the view: a read of -1200
            // becomes a set of 800.
            System.Drawing.Point pnt = PdfViewer.AutoScrollPosition;
            int iMiddle = 400;
            PdfViewer.AutoScrollPosition = new System.Drawing.Point(-pnt.X, -pnt.Y - iMiddle);
        }

        /// <summary>
        /// Mirror of MoveToNextMatch, wrapping from the first match to the last. It changes page
        /// explicitly before scrolling to the character, and then uses the same 400/924-pixel
        /// adjustment as the first match in GetMatchingTextList.
        /// </summary>
        public void MoveToPreviousMatch()
        {
            string[] currentPosition = matchingStringsPositions[CurrentMatchedText].Split('-');
            PdfViewer.HighlightText(Int32.Parse(currentPosition[0]), Int32.Parse(currentPosition[1]), MainWindow.FindTextBox.Text.Length, Color.Yellow);
            CurrentMatchedText--;
            if (CurrentMatchedText < 0)
            {
                CurrentMatchedText = matchingStringsPositions.Count - 1;
            }
            currentPosition = matchingStringsPositions[CurrentMatchedText].Split('-');
            MainWindow.MatchedTextCountLbl.Text = (CurrentMatchedText + 1) + "/" + matchingStringsPositions.Count;
            PdfViewer.HighlightText(Int32.Parse(currentPosition[0]), Int32.Parse(currentPosition[1]), MainWindow.FindTextBox.Text.Length, Color.Green);

            //Move to the first page
            SetCurrentPageIndex(Int32.Parse(currentPosition[0]));

            //Move the cur to the first matching character
            PdfViewer.ScrollToChar(Int32.Parse(currentPosition[1]));

            int iMiddle = 400; 

            //Scroll up
            if (this.PdfViewer.VerticalScroll.Value < this.PdfViewer.VerticalScroll.Maximum - 924)
            {
                //Scrolling up
                if (this.PdfViewer.VerticalScroll.Value >= iMiddle)
                {
                    this.PdfViewer.VerticalScroll.Value -= iMiddle;
                } 
                else
                {
                    this.PdfViewer.VerticalScroll.Value = 0;
                }
            }
        }

        /// <summary>
        /// Refreshes the page after an annotation change by disposing the viewer's current page
        /// object and clearing the selection. With true it also marks the document unsaved. Any
        /// exception shows the could-not-save message.
        /// </summary>
        public void UpdatePageUI(bool updateSaveIcon)
        {
            try
            {
                if (null != PdfViewer.Document)
                {
                    PdfViewer.CurrentPage.Dispose();
                    PdfViewer.DeselectText();

                    if (updateSaveIcon)
                    {
                        SaveToggle(true);
                    }
                }

            }
            catch (Exception error) {
                MessageBox.Show(MainWindow, "The document could not be saved. It could be opened by another program or user. Please close the document or use Save As.", "CalvaFen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Saves the document, silently to sPath or to a path chosen in a Save As dialog. Selection
        /// squares are removed first so they are not saved. The document is written to a file of
        /// the same name in the temp folder, and the page, zoom and top-left page point are noted.
        /// Both viewers are closed, the temp copy is copied over the target, and the file is
        /// reopened and restored to the same page, point and zoom. The temp file is then deleted
        /// and the unsaved flag cleared. Cancelling the dialog returns without saving.
        /// </summary>
        public void SaveFile(bool bSilent)
        {
            RemoveAnnotationSelection();
            string filePath = sPath;

            if (!bSilent)
            {
                // Create save dialogue
                using (SaveFileDialog sDialog = new SaveFileDialog())
                {
                    //Set Filetypes
                    sDialog.Filter = "PDF Files (*.pdf)|*.pdf|All (*.*)|*.*";

                    // Set save title
                    sDialog.Title = "Save PDF File";

                    // The dialog suggests the current file name without its extension.
                    sDialog.FileName = Path.GetFileNameWithoutExtension(filePath);

                    // Display save dialogue and carry out save
                    if (sDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(sDialog.FileName))
                    {
                        filePath = sDialog.FileName;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // Store the index incase of error
            int index = 0;
            int zoomIndex = 0;
            int horizontalScroll = 0;
            int verticalScroll = 0;
            string sFile = "";
            // Writing to the temp file happens while the document is still open, because closing
            // the viewers below releases it. The target may be the very file the viewers hold
            // open.
            try
            {
                //If there is a file to save
                if (!string.IsNullOrEmpty(filePath))
                {
                    //Get temp file path
                    sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(filePath));
                    //Save file to temp
                    PdfViewer.Document.Save(sFile, SaveFlags.NoIncremental);

                    //Obtain position of file
                    index = this.PdfViewer.CurrentIndex;
                    zoomIndex = this.currentZoomIndex;
                    // Maps the viewer's client origin (top-left) to a point on the page, so
                    // ScrollToPoint can bring the same part of the page back into view after
                    // reopening.
                    PointF topLeftOnPage = PdfViewer.ClientToPage(index, new System.Drawing.Point(0, 0));

                    MainWindow.SuspendLayout();

                    // Close documents
                    PdfViewer.CloseDocument();
                    ThumbnailPdfViewer.CloseDocument();

                    //Overwrite temp file with originally chosen file
                    File.Copy(sFile, filePath, true);

                    // Open documents
                    this.OpenFile(filePath, false);
                    // OpenFile always sets FitToWidth, so Zoom mode is set again before the saved
                    // zoom step is applied, for example index 8 gives 100 / 100 = 1.0.
                    PdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.Zoom;
                    this.PdfViewer.CurrentIndex = index;
                    this.currentZoomIndex = zoomIndex;
                    this.PdfViewer.Zoom = this.zoomLevels[this.currentZoomIndex]/100;
                    PdfViewer.ScrollToPoint(this.PdfViewer.CurrentIndex, topLeftOnPage);

                    // Resume layout update
                    MainWindow.ResumeLayout();

                    //Remove temp file
                    File.Delete(sFile);

                    //Disable save toggle
                    SaveToggle(false);
                }
            }
            catch (Exception error)
            {
                // On failure both viewers reload whatever is at filePath and go back to the saved
                // page index before the message is shown.
                PdfViewer.LoadDocument(filePath, null);
                ThumbnailPdfViewer.LoadDocument(filePath, null);

                if (null != PdfViewer.Document)
                {
                    ThumbnailPdfViewer.CurrentIndex = index;
                    PdfViewer.CurrentIndex = index;

                    if (PdfViewer.Document.Pages.Count > 1)
                    {
                        PdfViewer.HorizontalScroll.Value = horizontalScroll;
                        PdfViewer.VerticalScroll.Value = verticalScroll;
                    }
                }

                MessageBox.Show(MainWindow, "The document could not be saved. It could be opened by another program or user. Please close the document or use Save As.", "CalvaFen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            
        }

        // Funvtion to enable or disable the visual representation that a save has been laid
        public void SaveToggle(bool unsaved)
        {
            // Keeps the flag and both Save controls in step. The tool strip is repainted at once.
            bSave = unsaved;
            MainWindow.ToolStripSave.Enabled = unsaved;
            MainWindow.ToolFileSave.Enabled = unsaved;
            MainWindow.ToolStrip.Refresh();
        }

        /// <summary>
        /// Accepts a drop only when the first dropped path has the extension ".pdf", compared
        /// exactly as written, so ".PDF" is refused. Non-file data leaves the drop effect
        /// unchanged.
        /// </summary>
        public void DragEnterPDF(ref DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (Path.GetExtension(((string[])e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString()) == ".pdf")
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Opens the first dropped .pdf and stores it as the last file, after closing the open one,
        /// which asks about unsaved changes; Cancel there keeps it open. Other files and any
        /// exception are ignored.
        /// </summary>
        public void DragDropPDF(ref DragEventArgs e)
        {
            try
            {
                string droppedFile = ((string[])e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();

                if (Path.GetExtension(droppedFile) == ".pdf")
                {
                    this.CloseFile(true);
                    if (!bSave)
                    {
                        this.OpenFile(droppedFile, true);
                    }
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Prints with annotations burned in. The file is saved first, a print document is built at
        /// actual size, and every page of its document is flattened before the dialog. Afterwards,
        /// also when printing fails, the file is closed (stored as last file) and reopened from
        /// disk, so the viewer returns to the saved state from before flattening.
        /// </summary>
        public void PrintPDF()
        {
            try
            {
                this.SaveFile(true); //Save file first incase of unsaved work

                PrintDialog printDialog = new PrintDialog();

                // ActualSize prints at the page's own dimensions instead of scaling to the paper.
                PdfPrintDocument printDoc = new PdfPrintDocument(PdfViewer.Document);
                printDoc.PrintSizeMode = PrintSizeMode.ActualSize;

                //Flatten document
                foreach (Patagames.Pdf.Net.PdfPage pdfpage in printDoc.Document.Pages)
                {
                    pdfpage.FlattenPage();
                }
                // Allow printing the current page
                printDialog.AllowCurrentPage = true;

                // Allow printing a page range
                printDialog.AllowSomePages = true;

                // Use the newer style of print dialog
                printDialog.UseEXDialog = true;

                // Print the loaded document
                printDialog.Document = printDoc;

                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    printDoc.Print();
                }
            }
            catch (Exception error) { }
            finally
            {
                //Close document and load backup
                this.CloseFile(true);
                this.LoadLastFile();
            }
        }

        public void CopyTextOnPDF()
        {
            try
            {
                if (!string.IsNullOrEmpty(PdfViewer.SelectedText))
                {
                    // Copies the selection to the clipboard in HTML fragment form, with the open
                    // file's path as the source Uri. An empty sPath makes the Uri constructor
                    // throw, and the catch ignores it.
                    HtmlFragment.CopyToClipboard(PdfViewer.SelectedText, new Uri(sPath));
                }
            }
            catch (Exception error)
            {

            }
        }

        public void SelectAllTextPDF()
        {
            try
            {
                // Selects from character 0 of the first page to the last page's character count.
                PdfViewer.SelectText(0, 0, PdfViewer.Document.Pages.Count - 1, PdfViewer.Document.Pages[PdfViewer.Document.Pages.Count - 1].Text.CountChars);
            }
            catch (Exception error)
            {

            }
        }

        /// <summary>
        /// Rotates every page by a quarter turn based on the current page's rotation. The
        /// PageRotate value counts quarter turns 0 to 3, and true adds one while false removes one,
        /// wrapping 3 → 0 and 0 → 3. Example: current page at 3 with true gives 0, and all pages
        /// are set to 0, so pages that were rotated differently end up matching the current page.
        /// </summary>
        public void RotatePDF(bool clockwise)
        {
            try
            {
                int quarterTurns = (int)PdfViewer.CurrentPage.Rotation;

                //Rotate by 90 degrees
                if (clockwise == true)
                {
                    quarterTurns += 1;

                    if (quarterTurns == 4)
                    {
                        quarterTurns = 0;
                    }
                }
                //Anti Rotate by 90 degrees
                else if (clockwise == false)
                {
                    quarterTurns -= 1;

                    if (quarterTurns == -1)
                    {
                        quarterTurns = 3;
                    }
                }

                for (int i = 0; i < PdfViewer.Document.Pages.Count; i++)
                {
                    PdfViewer.RotatePage(i, (PageRotate)quarterTurns);
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Page jumps by code: 1 next, 2 previous, 3 first, 4 last, 5 dialog. Each sets
        /// CurrentIndex and then scrolls so the page is shown. Any exception is ignored.
        /// </summary>
        public void PageChangePDF(int pageChange)
        {
            try
            {
                //Nav to next page
                if (pageChange == 1)
                {
                    PdfViewer.CurrentIndex += 1;
                    PdfViewer.ScrollToPage(PdfViewer.CurrentIndex);
                }
                //Nav back to previous page
                else if (pageChange == 2)
                {
                    PdfViewer.CurrentIndex -= 1;
                    PdfViewer.ScrollToPage(PdfViewer.CurrentIndex);
                }
                //Goto first page
                else if (pageChange == 3)
                {
                    PdfViewer.CurrentIndex = 0;
                    PdfViewer.ScrollToPage(PdfViewer.CurrentIndex);
                }
                //Last Page 
                else if (pageChange == 4)
                {
                    PdfViewer.CurrentIndex = PdfViewer.Document.Pages.Count - 1;
                    PdfViewer.ScrollToPage(PdfViewer.CurrentIndex);
                }
                //Goto pdf page
                else if (pageChange == 5)
                {
                    // GoTo.Create gets the page count and the 1-based current page and returns a
                    // 1-based page, or -1 when nothing was chosen. Subtracting 1 gives the index.
                    int i = Functions.GoTo.Create(this.PdfViewer.Document.Pages.Count, this.GetCurrentPageIndex());

                    if (i > -1)
                    {
                        this.PdfViewer.CurrentIndex = i - 1;
                        PdfViewer.ScrollToPage(PdfViewer.CurrentIndex);
                    }
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Scrolls by pixels for arrow and page keys, then works out which page is current from the
        /// scroll value. Page heights are in points: dividing by 75 and multiplying by the zoom
        /// percent gives pixels at 96 DPI, since 100/75 = 96/72. The gap iOffsetHeight = 20 × 75 /
        /// zoom scales to a constant 20 px. Example at 100 %: a 792-point page plus a 15-point gap
        /// is (792 + 15) × 100 / 75 = 1076 px.
        /// </summary>
        public void PageChangeArrowKeys(KeyEventArgs e)
        {
            // Step = scrollable height / page count / 30, so 30,000 px over 10 pages scrolls 100
            // px per key press.
            int sizeChange = this.PdfViewer.AutoScrollMinSize.Height / this.PdfViewer.Document.Pages.Count / 30; // scroll step
            Point pnt = PdfViewer.AutoScrollPosition;

            float pageEdge = 0;
            float iOffsetHeight = 20f * this.zoomLevels[7] / this.zoomLevels[this.currentZoomIndex]; // Distance between pages

            switch (e.KeyCode)
            {
                case Keys.Up:

                    PdfViewer.AutoScrollPosition = new Point(-pnt.X, -pnt.Y - sizeChange);

                    // At the very top, the first page is current by definition.
                    if (PdfViewer.VerticalScroll.Value == 0)
                    {
                        PdfViewer.CurrentIndex = 0;
                        return;
                    }

                    // Sums the pages before the current one to get the current page's top in
                    // pixels. If the view is more than half a viewport above that, the previous
                    // page becomes current.
                    for (int i = 0; i < PdfViewer.CurrentIndex; i++)
                    {
                        pageEdge += (PdfViewer.Document.Pages[i].Height + iOffsetHeight);
                    }   

                    pageEdge = pageEdge / this.zoomLevels[7];
                    pageEdge = pageEdge * this.zoomLevels[this.currentZoomIndex];

                    if (PdfViewer.VerticalScroll.Value < pageEdge - this.PdfViewer.Height / 2)
                    {
                        PdfViewer.CurrentIndex -= 1;
                    }

                    this.PdfViewer.PerformLayout();

                    break;
                case Keys.Down:

                    PdfViewer.AutoScrollPosition = new System.Drawing.Point(-pnt.X, -pnt.Y + sizeChange);

                    // Sums through the current page to get its bottom edge. Once the view passes
                    // that edge minus half a viewport, the next page becomes current.
                    for (int i = 0; i < PdfViewer.CurrentIndex + 1; i++) // only count up to the next post
                    {
                        pageEdge += (PdfViewer.Document.Pages[i].Height + iOffsetHeight);
                    }

                    pageEdge = pageEdge / this.zoomLevels[7];
                    pageEdge = pageEdge * this.zoomLevels[this.currentZoomIndex];

                    if (PdfViewer.VerticalScroll.Value > pageEdge - this.PdfViewer.Height / 2)
                    {
                        PdfViewer.CurrentIndex += 1;
                    }

                    this.PdfViewer.PerformLayout();

                    break;

                case Keys.PageUp:

                    PdfViewer.AutoScrollPosition = new System.Drawing.Point(-pnt.X, -pnt.Y - this.PdfViewer.Height);

                    if (PdfViewer.VerticalScroll.Value == 0)
                    {
                        PdfViewer.CurrentIndex = 0;
                        return;
                    }

                    pageEdge = 0;

                    // After jumping a viewport up, picks the first page whose running end, minus
                    // half a viewport, lies below the scroll value.
                    for (int i = 0; i < PdfViewer.CurrentIndex; i++)
                    {
                        pageEdge += (PdfViewer.Document.Pages[i].Height + iOffsetHeight);

                        float pageEdgePixels = pageEdge;
                        pageEdgePixels = pageEdgePixels / this.zoomLevels[7];
                        pageEdgePixels = pageEdgePixels * this.zoomLevels[this.currentZoomIndex];

                        if (PdfViewer.VerticalScroll.Value < pageEdgePixels - this.PdfViewer.Height / 2)
                        {
                            PdfViewer.CurrentIndex = i;
                            break;
                        }
                    }

                    this.PdfViewer.PerformLayout();

                    break;
                case Keys.PageDown:

                    PdfViewer.AutoScrollPosition = new System.Drawing.Point(-pnt.X, -pnt.Y + this.PdfViewer.Height);

                    pageEdge = 0;

                    // After jumping a viewport down, looks for a page at or after the current one
                    // whose end (pageEdgePixels) lies below the scroll value while the end plus one
                    // more height of page i (nextPageEdgePixels) lies above it. The page after it
                    // becomes current.
                    for (int i = 0; i < PdfViewer.Document.Pages.Count; i++)
                    {
                        pageEdge += (PdfViewer.Document.Pages[i].Height + iOffsetHeight);

                        float pageEdgePixels = pageEdge;

                        pageEdgePixels = pageEdgePixels / this.zoomLevels[7];
                        pageEdgePixels = pageEdgePixels * this.zoomLevels[this.currentZoomIndex];

                        float nextPageEdgePixels = pageEdge + PdfViewer.Document.Pages[i].Height + iOffsetHeight;

                        nextPageEdgePixels = nextPageEdgePixels / this.zoomLevels[7];
                        nextPageEdgePixels = nextPageEdgePixels * this.zoomLevels[this.currentZoomIndex];

                        if (i >= PdfViewer.CurrentIndex && PdfViewer.VerticalScroll.Value > (int)pageEdgePixels - this.PdfViewer.Height / 2 && PdfViewer.VerticalScroll.Value < (int)nextPageEdgePixels - this.PdfViewer.Height / 2)
                        {
                            PdfViewer.CurrentIndex = i + 1;
                            break;
                        }
                    }

                    this.PdfViewer.PerformLayout();

                    break;
            }
        }

        /// <summary>
        /// KeyDown alternative for the page box, using TryParse. Valid 1-based input jumps there.
        /// Out-of-range or non-numeric input restores the current 1-based page, and only the
        /// out-of-range case shows a message.
        /// </summary>
        public void TxtPageNumber_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    int userInputPageNumber;
                    bool result = Int32.TryParse(MainWindow.txtPageNumber.Text, out userInputPageNumber);

                    if (result)
                    {
                        //if in invalid will change back and produce message
                        if (userInputPageNumber < 1 || userInputPageNumber > PdfViewer.Document.Pages.Count)
                        {
                            //Reset new value
                            MainWindow.txtPageNumber.Text = this.GetCurrentPageIndex().ToString();
                            MessageBox.Show(MainWindow, "There is no page numbered '" + userInputPageNumber + "' in this document.", "CalvaFen Windows", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            this.PdfViewer.CurrentIndex = userInputPageNumber - 1;
                        }
                    }
                    else
                    {
                        //Reset new value
                        MainWindow.txtPageNumber.Text = this.GetCurrentPageIndex().ToString();
                    }
                }
            }
            catch (Exception error) { }
        }

        public void ViewPDF(ViewModes viewMode)
        {
            try
            {
                PdfViewer.ViewMode = viewMode;
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Steps the zoom one preset up or down. The current zoom is snapped to the nearest preset
        /// first, so fit modes get a real starting point. The zoom buttons are enabled to match,
        /// and the zoom is applied only if the step changed. Example: fit-to-width at 117 % snaps
        /// to 125 (index 9), and zoom in then shows 150 %.
        /// </summary>
        public void ZoomToolPDF(bool zoomIn)
        {
            try
            {
                this.CalculateCurrentZoom();

                int oldIndex = this.currentZoomIndex;
                if (zoomIn)
                {
                    if (this.currentZoomIndex < (this.zoomLevels.Length - 1))
                    {
                        this.currentZoomIndex++;
                    }
                }
                else
                {
                    if (this.currentZoomIndex > 0)
                    {
                        this.currentZoomIndex--;
                    }
                }

                // At the smallest step only zoom in stays enabled, and at the largest only zoom
                // out.
                if (this.currentZoomIndex == 0)
                {
                    this.ToggleZoomButtons(false, true);
                }
                else if (this.currentZoomIndex == this.zoomLevels.Length - 1)
                {
                    this.ToggleZoomButtons(true, false);
                }
                else
                {
                    this.ToggleZoomButtons(true, true);
                }

                // Update Zoom
                if (this.currentZoomIndex != oldIndex)
                {
                    // Setting Zoom mode leaves the fit-to-width or fit-to-height modes, so the
                    // Zoom value takes effect.
                    PdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.Zoom;
                    PdfViewer.Zoom = this.zoomLevels[this.currentZoomIndex] / 100;
                }
            }
            catch (Exception error)
            {
            }
        }

        /// <summary>
        /// Sets currentZoomIndex to the preset closest to the actual zoom. The strict comparison
        /// keeps the lower index on a tie, so 112.5 % stays at 100 (index 8) rather than 125. When
        /// GetCurrentZoom returns -1 (no document), the index is left unchanged.
        /// </summary>
        public void CalculateCurrentZoom()
        {
            float currentZoomPrecentage = this.GetCurrentZoom();
            if (currentZoomPrecentage != -1)
            {
                float smallestDistance = Single.MaxValue;
                this.currentZoomIndex = 0;
                for (int i = 0; i < this.zoomLevels.Length; i++)
                {
                    // get the distancebetween the value we have and our target
                    float distance = this.zoomLevels[i] - currentZoomPrecentage;

                    // If this distance is negative, reverse it
                    if (distance < 0)
                    {
                        distance = -distance;
                    }

                    // if this distance is smaller than what we have seen, store it
                    if (smallestDistance > distance)
                    {
                        // store the params
                        smallestDistance = distance;
                        this.currentZoomIndex = i;
                    }
                }
            }
        }

        public void ZoomPDF(SizeModes sizeMode)
        {
            try
            {
                PdfViewer.SizeMode = sizeMode;
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Flips viewer visibility and the menu check separately, so they agree only if they
        /// started in agreement.
        /// </summary>
        public void ToggleThumbnailView()
        {
            ThumbnailPdfViewer.Visible = !ThumbnailPdfViewer.Visible;
            MainWindow.ToolViewShowThumbnail.Checked = !MainWindow.ToolViewShowThumbnail.Checked;
        }

        public void ToggleBookmarkView()
        {
            MainWindow.bookmarksViewer.Visible = !MainWindow.bookmarksViewer.Visible;
            MainWindow.ToolViewShowBookmarks.Checked = !MainWindow.ToolViewShowBookmarks.Checked;

        }

        public void BookmarkViewerClick(TreeNode node)
        {
            // A bookmark node's destination gives a 0-based page index, which SetCurrentPageIndex
            // expects.
            SetCurrentPageIndex(((BookmarksViewerNode)node).Bookmark.Destination.PageIndex);
        }

        /// <summary>
        /// Opens the fixed help address with the shell's default handler. Failure is ignored.
        /// </summary>
        public void ManualOpen()
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/help/help_files/manuals.php?product=pdfreader2windows");
            }
            catch (Exception error) { }
        }

        public void AboutOpen()
        {
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            string fileVersion = myFileVersionInfo.FileVersion;
            string version = fileVersion.Substring(0, fileVersion.LastIndexOf('.'));

            MessageBox.Show(MainWindow, "CalvaFen Windows " + version + "\nCopyright © Example Vendor 2020", "CalvaFen Windows", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Starts automatic reading from iCount on the current page, or stops it if already
        /// speaking. A paused reader does nothing. The page length is read first, because a stale
        /// zero would end reading at once. If the last run reached the page end, it rewinds to the
        /// page start. Highlights, tool flags and the blink are cleared, and iSelected starts at
        /// iCount. Selection speech is cancelled, and SentenceAutomation speaks the first sentence
        /// asynchronously.
        /// </summary>
        public void PlayTextPDF()
        {
            try
            {
                //Make sure not playing before
                if (Globals.textReader.State == SynthesizerState.Ready)
                {
                    //Need to do this before code runs
                    //Prevents errors with total characters being zero
                    iLastCharIndex = PdfViewer.Document.Pages[PdfViewer.CurrentIndex].Text.CountChars;

                    if (iSelected == iLastCharIndex)
                    {
                        this.ResetPagePDF();
                    }

                    this.PdfViewer.RemoveHighlightFromText();
                    this.ResetFlagsAndToggleButtons();
                    this.DisableHighlightTimer();
                    bReader = true;
                    // The candidate sentence starts empty at the start position, and
                    // SentenceAutomation grows it one character at a time.
                    iSelected = iCount;

                    //Ensure another funciton isnt playing
                    if (Globals.textSelect.State == SynthesizerState.Speaking)
                    {
                        Globals.textSelect.SpeakAsyncCancelAll();
                    }

                    this.SentenceAutomation();

                    //Toggle buttons
                    MainWindow.btnPlay.Enabled = false;
                    MainWindow.btnPlay.BackgroundImage = Resources.PlayButtonDisabled;

                    MainWindow.btnStop.Enabled = true;
                    MainWindow.btnStop.BackgroundImage = Resources.StopButton;
                }
                //Stop if speaking
                else if (Globals.textReader.State == SynthesizerState.Speaking)
                {
                    this.StopTextPDF();
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// A speaking reader gets bStop set before its queue is cancelled, so SpeechFinish ends
        /// instead of reading on when the cancelled utterance completes. An idle reader with no
        /// stop pending is rewound to the page start. Selection speech is cancelled separately and
        /// disables Stop.
        /// </summary>
        public void StopTextPDF()
        {
            try
            {
                if (Globals.textReader.State == SynthesizerState.Speaking)
                {
                    bStop = true;
                    Globals.textReader.SpeakAsyncCancelAll();
                }
                else if (!bStop)
                {
                    this.ResetPagePDF();
                }

                // If the speach state is speaking, stop
                if (Globals.textSelect.State == SynthesizerState.Speaking)
                {
                    Globals.textSelect.SpeakAsyncCancelAll();

                    // Toggle the stop button
                    MainWindow.btnStop.Enabled = false;
                    MainWindow.btnStop.BackgroundImage = Resources.StopButtonDisabled;
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Finds and speaks one sentence. Each pass skips leading spaces and dots left over from
        /// the previous selection, selects iCount..iSelected, and asks TextCompare whether that
        /// ends a sentence. On a sentence end it scrolls, highlights the sentence in textColour,
        /// moves iCount to the end, clears bReader and speaks without waiting. Otherwise iSelected
        /// grows by one and the loop repeats until the page end sets bStop.
        /// </summary>
        public void SentenceAutomation()
        {
            try
            {
                while (bReader)
                {
                    if (iCount >= iLastCharIndex)
                    {
                        // Start past the page end: moves to the next page, takes its length and
                        // rewinds to its first character.
                        PdfViewer.CurrentIndex += 1; //Prepare for next page
                        this.iLastCharIndex = PdfViewer.Document.Pages[PdfViewer.CurrentIndex].Text.CountChars; //Update char count
                        this.ResetPagePDF();
                    }

                    //iCount = Start Index
                    //iSelected = End Index
                    //Error checking
                    //sometimes ends dont match start
                    //This is because there are whitespaces at start
                    for (int i = 0; i < PdfViewer.SelectedText.Length; i++)
                    {
                        // Skips leading whitespace and periods. A previous selection of ". N"
                        // bumps iCount by two, so the next sentence starts at "N".
                        if (!char.IsWhiteSpace(PdfViewer.SelectedText[i]) && PdfViewer.SelectedText[i] != '.')
                        {
                            break;
                        }
                        iCount++;
                    }

                    PdfViewer.SelectText(PdfViewer.CurrentIndex, iCount, PdfViewer.CurrentIndex, iSelected); //Select first sentence of page

                    // TextCompare may move iSelected or iCount and reselect. A false result means
                    // keep growing.
                    if (TextCompare()) //String compare to see if its end of sentence or something else i.e., 'etc
                    {
                        PdfViewer.ScrollToChar(PdfViewer.CurrentIndex, iCount);

                        int middleOfScreen = PdfViewer.Height / 2;

                        //Prevents drag at the end of a page where middle of scren is at end
                        float virtualHeight = (float)PdfViewer.VerticalScroll.Maximum - (float)PdfViewer.VerticalScroll.Minimum + PdfViewer.Height;
                        // Portion of the scroll range one screen takes up. With maximum 10000,
                        // minimum 0 and height 800 this is 800 / 10800 × 10000 ≈ 740. The view is
                        // adjusted only while the value is at most 10000 - 740 - 285 = 8975, so it
                        // is left alone near the end of the document.
                        float realHeight = PdfViewer.Height / virtualHeight * PdfViewer.VerticalScroll.Maximum;

                        Point pnt = PdfViewer.AutoScrollPosition;
                        if (PdfViewer.VerticalScroll.Value <= PdfViewer.VerticalScroll.Maximum - (int)realHeight - 285)
                        {
                            // ScrollToChar brings the sentence start to the top. Moving the view
                            // back up by half its height puts it near mid-screen, and near the top
                            // the view goes to 0.
                            if (PdfViewer.VerticalScroll.Value >= middleOfScreen)
                            {
                                //Scrolling down
                                PdfViewer.AutoScrollPosition = new System.Drawing.Point(-pnt.X, -pnt.Y - middleOfScreen);
                            }
                            else
                            {
                                //Scroll to the top
                                PdfViewer.AutoScrollPosition = new System.Drawing.Point(-pnt.X, 0);
                            }
                        }

                        string sSpeak = PdfViewer.SelectedText;

                        this.DisableHighlightTimer();
                        // Clears the previous sentence's colour on this page (characters 0 to
                        // iSelected) before the new one is coloured.
                        this.PdfViewer.RemoveHighlightFromText(PdfViewer.CurrentIndex, 0, iSelected);
                        this.PdfViewer.HighlightSelectedText(textColour);
                        this.PdfViewer.DeselectText();

                        // The next sentence starts at this sentence's last character. The
                        // leading-skip loop drops that period on the next call.
                        iCount = iSelected; //Set count as the start

                        // Leave the loop; the next sentence follows when speech finishes
                        bReader = false;

                        // Speak the text
                        Globals.textReader.SpeakAsync(sSpeak.Replace("\r\n", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Trim());
                    }

                    // Reaching the page end stops the loop and sets bStop, so StopTextPDF does not
                    // rewind the page.
                    if (iSelected == iLastCharIndex)
                    {
                        bReader = false;
                        bStop = true;
                    }
                    else
                    {
                        iSelected += 1;
                    }
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Decides whether the current selection ends a sentence and may adjust iSelected, iCount
        /// or the selection. lastFiveChars holds the last five characters with index 0 as the final
        /// one, padded with spaces. Periods usually end a sentence, but "e.g." and "i.e." do not,
        /// doubled dots are skipped, '?' and '!' always end one, and a line break ends one only
        /// when a capital follows or the page ends. Any exception stops reading and returns false.
        /// </summary>
        public bool TextCompare()
        {
            bool checkResult = false;

            try
            {
                char[] lastFiveChars = new char[] { ' ', ' ', ' ', ' ', ' ' };

                //Add chars into char.
                if (PdfViewer.SelectedText.Length > 0)
                {
                    lastFiveChars[0] = Convert.ToChar(PdfViewer.SelectedText.Substring(PdfViewer.SelectedText.Length - 1, 1));
                }
                if (PdfViewer.SelectedText.Length > 1)
                {
                    lastFiveChars[1] = Convert.ToChar(PdfViewer.SelectedText.Substring(PdfViewer.SelectedText.Length - 2, 1));
                }
                if (PdfViewer.SelectedText.Length > 2)
                {
                    lastFiveChars[2] = Convert.ToChar(PdfViewer.SelectedText.Substring(PdfViewer.SelectedText.Length - 3, 1));
                }
                if (PdfViewer.SelectedText.Length > 3)
                {
                    lastFiveChars[3] = Convert.ToChar(PdfViewer.SelectedText.Substring(PdfViewer.SelectedText.Length - 4, 1));
                }
                if (PdfViewer.SelectedText.Length > 4)
                {
                    lastFiveChars[4] = Convert.ToChar(PdfViewer.SelectedText.Substring(PdfViewer.SelectedText.Length - 5, 1));
                }
                //Check if e.g.
                if (lastFiveChars[0] == '.' && lastFiveChars[1] == 'g' && lastFiveChars[2] == '.' && lastFiveChars[3] == 'e')
                {
                    checkResult = false;
                }
                //Check if e.i. / e.g.
                else if (lastFiveChars[0] == '.' && lastFiveChars[1] == 'i' || lastFiveChars[0] == '.' && lastFiveChars[1] == 'e')
                {

                    PdfViewer.SelectText(PdfViewer.CurrentIndex, iCount, PdfViewer.CurrentIndex, iSelected + 2);
                    if (!string.IsNullOrEmpty(PdfViewer.SelectedText))
                    {
                        if (PdfViewer.SelectedText.Length > 2) //This is to prevent an error
                        {
                            char extendedLastChar = Convert.ToChar(PdfViewer.SelectedText.Substring(PdfViewer.SelectedText.Length - 1, 1));
                            char extendedSecondLastChar = Convert.ToChar(PdfViewer.SelectedText.Substring(PdfViewer.SelectedText.Length - 2, 1));

                            // The extended selection's last two characters must be "e." after "i."
                            // or "g." after "e.". Then the abbreviation is skipped by moving
                            // iSelected three characters on and not ending here.
                            if (lastFiveChars[1] == 'i' && lastFiveChars[0] == '.' && extendedSecondLastChar == 'e' && extendedLastChar == '.' || lastFiveChars[1] == 'e' && lastFiveChars[0] == '.' && extendedSecondLastChar == 'g' && extendedLastChar == '.')
                            {
                                checkResult = false;
                                iSelected += 3;
                            }
                            else
                            {
                                // Not an abbreviation: a plain period ends the sentence, and the
                                // original selection is restored.
                                if (lastFiveChars[0] == '.')
                                {
                                    checkResult = true;
                                }
                                PdfViewer.SelectText(PdfViewer.CurrentIndex, iCount, PdfViewer.CurrentIndex, iSelected);
                            }
                        }
                    }
                }
                //Check if question or exclamation mark
                else if (lastFiveChars[0] == '?' || lastFiveChars[0] == '!')
                {
                    checkResult = true;
                }
                //Check if Double Dots
                else if (lastFiveChars[0] == '.' && lastFiveChars[1] == '.')
                {
                    // Doubled dots such as an ellipsis do not end a sentence. iCount moves on so
                    // the dots drop from the start.
                    checkResult = false;
                    iCount++; //Increment count to drop off all the dots
                }
                //Check if Dot - Most common siutation
                else if (lastFiveChars[0] == '.')
                {
                    checkResult = true;
                }
                else if (PdfViewer.SelectedText.Length > 2)
                {
                    //Check new line followed by a capital letter (\r\n -No space),
                    //a space before a new line, or the end of the page
                    if ((lastFiveChars[2] == '\r') && (lastFiveChars[1] == '\n') && Char.IsUpper(lastFiveChars[0]) || (lastFiveChars[2] == ' ') && (lastFiveChars[1] == '\r') && (lastFiveChars[0] == '\n') || (iSelected == iLastCharIndex))
                    {
                        char nextChar = ' ';

                        //next char
                        if (iSelected != iLastCharIndex)
                        {
                            try
                            {
                                // Looks at the next non-blank character after the selection. Trim
                                // can leave an empty string, and then Substring(0, 1) throws
                                // ArgumentOutOfRangeException, which is caught and treated as a
                                // space.
                                nextChar = Convert.ToChar((PdfViewer.CurrentPage.Text.GetText(iSelected + 1, 2).Trim()).Substring(0, 1));
                            }
                            catch (ArgumentOutOfRangeException ex)
                            {
                                nextChar = ' ';
                                System.Console.WriteLine("Caught out of range exception.");
                            }
                        }

                        // A capital next, a capital at the end, or the page end ends the sentence.
                        // iSelected moves back one so a capital that starts the next line is not
                        // spoken twice: "word\r\nThe" ends before the "T". A lower-case next
                        // character continues the sentence.
                        if (Char.IsUpper(nextChar) || Char.IsUpper(lastFiveChars[0]) || iSelected == iLastCharIndex)
                        {
                            System.Console.WriteLine("Continuing");
                            checkResult = true;
                            iSelected = iSelected - 1;
                            this.PdfViewer.SelectText(PdfViewer.CurrentIndex, iCount, PdfViewer.CurrentIndex, iSelected);
                        }
                        else if (Char.IsLower(nextChar))
                        {
                            System.Console.WriteLine("Stopping");
                            checkResult = false;
                        }
                    }
                }

            }
            catch (Exception error)
            {
                checkResult = false;
                this.StopTextPDF();

                this.TogglePlayButtons(true, true);
            }

            return checkResult;
        }

        /// <summary>
        /// Runs after each spoken sentence and picks one of four paths. If stopped, it resets
        /// buttons and highlights. If characters remain on the page, it reads the next sentence. At
        /// the page end with another page, it moves there and keeps reading. At the end of the
        /// document, it resets buttons. The page is then redrawn without marking it unsaved.
        /// </summary>
        public void SpeechFinish(object sender, SpeakCompletedEventArgs e)
        {
            this.PdfViewer.DeselectText();

            //Check it wasnt manually stopped
            if (bStop)
            {
                bReader = false;
                bStop = false;

                //Toggle buttons
                MainWindow.btnStop.Enabled = false;
                MainWindow.btnStop.BackgroundImage = Resources.StopButtonDisabled;
                MainWindow.btnPlay.Enabled = true;
                MainWindow.btnPlay.BackgroundImage = Resources.PlayButton;

                this.PdfViewer.DeselectText();
                this.PdfViewer.RemoveHighlightFromText();
            }
            //Move to next sentence
            else if (iSelected + 1 < iLastCharIndex)
            {
                bReader = true;
                bStop = false;

                SentenceAutomation();

                //If was manual stopped during auto  //Check after finish
                if (bStop)
                {
                    //Toggle buttons
                    MainWindow.btnStop.Enabled = false;
                    MainWindow.btnStop.BackgroundImage = Resources.StopButtonDisabled;
                    MainWindow.btnPlay.Enabled = true;
                    MainWindow.btnPlay.BackgroundImage = Resources.PlayButton;
                }
            }
            //Move to next page
            else if (iSelected + 1 >= iLastCharIndex && PdfViewer.Document.Pages.Count >= PdfViewer.CurrentIndex + 2)
            {
                this.PdfViewer.DeselectText();
                this.PdfViewer.RemoveHighlightFromText();
                PdfViewer.CurrentIndex += 1;
                // ResetPagePDF does not refresh the length, so the new page's character count is
                // set first.
                this.iLastCharIndex = PdfViewer.Document.Pages[PdfViewer.CurrentIndex].Text.CountChars; //Update char count
                ResetPagePDF(); //Reset selections;
                bReader = true;
                bStop = false;

                MainWindow.btnPlay.Enabled = false;
                MainWindow.btnPlay.BackgroundImage = Resources.PlayButtonDisabled;

                MainWindow.btnStop.Enabled = true;
                MainWindow.btnStop.BackgroundImage = Resources.StopButton;

                SentenceAutomation();
            }
            //Stop due to EOF
            else if (iSelected + 1 >= iLastCharIndex)
            {
                this.PdfViewer.DeselectText();
                this.PdfViewer.RemoveHighlightFromText();
                MainWindow.btnPlay.Enabled = true;
                MainWindow.btnPlay.BackgroundImage = Resources.PlayButton;
                MainWindow.btnStop.Enabled = false;
                MainWindow.btnStop.BackgroundImage = Resources.StopButtonDisabled;

            }

            this.UpdatePageUI(false);
        }

        /// <summary>
        /// Sets the reading start to character charIndex after a full page reset. bStop is cleared
        /// so the next Play is not cancelled at once.
        /// </summary>
        public void SetStart(int charIndex)
        {
            try
            {
                this.ResetPagePDF();
                bStop = false; //Incase it was on, would stop directly
                iCount = charIndex;
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Page-changed handler. It syncs the thumbnail viewer, shows the 1-based page, updates the
        /// navigation buttons, rewinds and stops reading, and re-enables Play and the highlight
        /// tools only if the new page has text.
        /// </summary>
        public void ChangePagePDF()
        {
            try
            {
                this.UpdatePdfPages(true);

                // check the index
                MainWindow.txtPageNumber.Text = GetCurrentPageIndex().ToString();

                //Navigation functions
                this.ChangeNavButtons();
                this.ResetPagePDF();
                this.StopTextPDF();
                this.DoesPDFHaveText();
            }
            catch (Exception error)
            {
            }
        }

        /// <summary>
        /// Copies the page index between viewers: true from main to thumbnail, false from thumbnail
        /// to main. Nothing happens when they already match.
        /// </summary>
        public void UpdatePdfPages(bool updateThumbnails)
        {
            try
            {
                if (ThumbnailPdfViewer.CurrentIndex != PdfViewer.CurrentIndex) // When scrolling current index gets set out of line, normal behaviour
                {
                    if (updateThumbnails)
                    {
                        ThumbnailPdfViewer.CurrentIndex = PdfViewer.CurrentIndex; //bug fix
                        ThumbnailPdfViewer.ScrollToPage(PdfViewer.CurrentIndex);
                    }
                    else if (!updateThumbnails)
                    {
                        PdfViewer.CurrentIndex = ThumbnailPdfViewer.CurrentIndex; //bug fix
                        this.PdfViewer.ScrollToPage(ThumbnailPdfViewer.CurrentIndex); //Update Viewer
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Rewinds reading to the page start and stops the click blink. iLastCharIndex and the
        /// current page are left as they are.
        /// </summary>
        public void ResetPagePDF()
        {
            //Reset
            iSelected = 0;
            iCount = 0;
            bStop = false;
            this.DisableHighlightTimer();

        }

        /// <summary>
        /// Like SetStart(int), but starts from the first character of the current selection.
        /// </summary>
        public void SetStart()
        {
            try
            {
                this.ResetPagePDF();
                bStop = false; //Incase it was on, would stop directly
                iCount = this.PdfViewer.SelectInfo.StartIndex;
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Open command. With unsaved changes in a loaded file it asks first: Yes saves silently,
        /// No or any other answer opens without saving, and Cancel aborts. The picker accepts only
        /// .pdf. A successful open clears the unsaved flag, and the zoom index is then matched to
        /// the new document's fit-to-width zoom.
        /// </summary>
        public void OpenFile()
        {
            try
            {
                if (bSave && !string.IsNullOrEmpty(sPath))
                {
                    DialogResult eResult = MessageBox.Show(MainWindow, "There are unsaved changes.  Would you like to save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel);

                    if (eResult == DialogResult.Yes)
                    {
                        this.SaveFile(true);

                        using (var openFileDlg = new OpenFileDialog())
                        {
                            openFileDlg.Filter = "PDF Files (*.pdf)|*.pdf";
                            openFileDlg.RestoreDirectory = true;
                            openFileDlg.Title = "Load PDF File";

                            if (((openFileDlg.ShowDialog(MainWindow)) == DialogResult.OK) && (Path.GetExtension(openFileDlg.FileName).ToLower() == ".pdf"))
                            {
                                this.OpenFile(openFileDlg.FileName, true);
                                this.SaveToggle(false);
                            }
                        }
                    }
                    else if (eResult == DialogResult.No)
                    {
                        using (var openFileDlg = new OpenFileDialog())
                        {
                            openFileDlg.Filter = "PDF Files (*.pdf)|*.pdf";
                            openFileDlg.RestoreDirectory = true;
                            openFileDlg.Title = "Load PDF File";

                            if (((openFileDlg.ShowDialog(MainWindow)) == DialogResult.OK) && (Path.GetExtension(openFileDlg.FileName).ToLower() == ".pdf"))
                            {
                                this.OpenFile(openFileDlg.FileName, true);
                                this.SaveToggle(false);
                            }
                        }
                    }
                    else if (eResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    else
                    {
                        using (var openFileDlg = new OpenFileDialog())
                        {
                            openFileDlg.Filter = "PDF Files (*.pdf)|*.pdf";
                            openFileDlg.RestoreDirectory = true;
                            openFileDlg.Title = "Load PDF File";

                            if (((openFileDlg.ShowDialog(MainWindow)) == DialogResult.OK) && (Path.GetExtension(openFileDlg.FileName).ToLower() == ".pdf"))
                            {
                                this.OpenFile(openFileDlg.FileName, true);
                                this.SaveToggle(false);
                            }
                        }

                    }
                }
                else
                {
                    using (var openFileDlg = new OpenFileDialog())
                    {
                        openFileDlg.Filter = "PDF Files (*.pdf)|*.pdf";
                        openFileDlg.RestoreDirectory = true;
                        openFileDlg.Title = "Load PDF File";

                        if (((openFileDlg.ShowDialog(MainWindow)) == DialogResult.OK) && (Path.GetExtension(openFileDlg.FileName).ToLower() == ".pdf"))
                        {
                            // Only this path returns early when opening fails, and that skips the
                            // zoom recalculation below.
                            if (!this.OpenFile(openFileDlg.FileName, true))
                            {
                                return;
                            }
                            this.SaveToggle(false);
                        }
                    }
                }
                this.CalculateCurrentZoom();
            }
            catch (Exception error) { }
        }

        // Function to open file and update UI of filename
        public bool OpenFile(string p_sPath, bool p_bSave)
        {
            // OpenFile(path, store) rewinds and stops reading, loads the file into both viewers
            // and resets the UI. When the store flag is true, the path becomes the remembered last
            // file. It returns false, after closing, disabling the toolbar and forgetting the last
            // path, when the file is missing or loading throws.
            try
            {
                // Removes any old selection cur
                this.ResetPagePDF();

                // Stops reader
                this.StopTextPDF();

                // Check path still exists
                if (System.IO.File.Exists(p_sPath))
                {
                    // Every open starts at fit-to-width. SaveFile and LoadLastFile switch back to
                    // Zoom mode afterwards to restore a saved zoom.
                    PdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.FitToWidth;
                    PdfViewer.RenderFlags = default(RenderFlags);
                    // Thumbnail render flags for the side strip. The main viewer uses default
                    // rendering.
                    ThumbnailPdfViewer.RenderFlags = RenderFlags.FPDF_THUMBNAIL;

                    //Close opened documents
                    this.PdfViewer.CloseDocument();

                    // On the first open the thumbnail viewer has no document, so it is closed only
                    // when one exists and is not disposed.
                    if ((this.ThumbnailPdfViewer.Document != null) && !this.ThumbnailPdfViewer.Document.IsDisposed)
                    {
                        this.ThumbnailPdfViewer.CloseDocument();
                    }

                    this.StopTextPDF();

                    // Load in PDF
                    this.ThumbnailPdfViewer.LoadDocument(p_sPath, null); //Load thumbnail of PDF
                    // The thumbnail copy is loaded first, then the main viewer.
                    this.PdfViewer.LoadDocument(p_sPath, null);

                    #region File info
                    // UI Updates:

                    // Set page count
                    MainWindow.txtPageNumber.Text = GetCurrentPageIndex().ToString();
                    // Shows the total as "/ N" next to the 1-based page box.
                    MainWindow.lblPageNumber.Text = "/ " + PdfViewer.Document.Pages.Count;

                    // Set title
                    this.ChangeFormTitle(Path.GetFileNameWithoutExtension(p_sPath));

                    // Store the file path 
                    this.sPath = p_sPath;

                    // Enable toolbar
                    this.ToggleToolBar(true);

                    // Save file to preferences
                    if (p_bSave)
                    {
                        // Only user-initiated opens are remembered. Reopening during save or
                        // restore passes false.
                        SetDefaultFilePath(sPath);
                    }

                    // Set default mouse mode as selection
                    MainWindow.ToolStripMouseSelect.CheckState = CheckState.Checked;

                    // Find if pdf has text
                    this.DoesPDFHaveText();

                    // Check if is a single page document
                    this.DoesPDFHavePages();

                    // update the nav buttons depending on which page you are on
                    this.ChangeNavButtons();

                    // Clears the highlight and typewriter tools so a tool left active from the
                    // previous file does not act on this one.
                    ResetFlagsAndToggleButtons();

                    // Toggle save to false
                    SaveToggle(false);

                    this.sPath = p_sPath;
                    #endregion
                    return true;
                }
                else
                {
                    // Missing file: shows a message, disables the toolbar, forgets the last path
                    // and closes without storing it.
                    MessageBox.Show(MainWindow, "There was an issue loading the PDF.  Please try again.");
                    ToggleToolBar(false);
                    SetDefaultFilePath(string.Empty);
                    CloseFile(false);

                    return false;
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(MainWindow, "There was an issue loading the PDF.  Please try again.");
                ToggleToolBar(false);
                SetDefaultFilePath(string.Empty);
                CloseFile(false);

                return false;
            }
        }

        /// <summary>
        /// Closes the document. Speech is stopped, and with unsaved changes the user is asked: Yes
        /// or any unexpected answer saves silently, No discards, and Cancel returns and, when a
        /// FormClosingEventArgs is given, cancels the form closing. Window placement is always
        /// saved. With a document loaded, the file, page, volume, colour, zoom and scroll are
        /// stored, or wiped when storePreviousFile is false. With no document but a closing form,
        /// the file state is wiped and volume, colour and zoom are kept.
        /// </summary>
        public void CloseFile(bool storePreviousFile, FormClosingEventArgs e = null)
        {
            try
            {
                //Stop speech
                if (Globals.textReader.State == SynthesizerState.Speaking)
                {
                    StopTextPDF();
                }

                if (Globals.textSelect.State == SynthesizerState.Speaking)
                {
                    StopTextPDF();
                }

                if (bSave)
                {
                    DialogResult result = MessageBox.Show(MainWindow, "There are unsaved changes.  Would you like to save?", "CalvaFen", MessageBoxButtons.YesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        SaveFile(true);
                    }
                    else if (result == DialogResult.No)
                    {

                    }
                    else if (result == DialogResult.Cancel)
                    {
                        if (e != null)
                        {
                            e.Cancel = true;
                        }
                        return;
                    }
                    else
                    {
                        SaveFile(true);
                    }
                    bSave = false;
                }
                UncheckToolbarButtons();

                SetDefaultLocationAndSize();

                //reset dialogue
                if (null != PdfViewer.Document)
                {
                    // Update saved values
                    if (storePreviousFile)
                    {
                        SetDefaultFilePath(this.sPath);
                        // Stored 1-based: viewing index 4 stores 5, and GetDefaultFilePage later
                        // returns 4.
                        SetDefaultFilePage(this.GetCurrentPageIndex());
                        SetDefaultFileVolume(Globals.textReader.Volume);
                        SetDefaultHighlightColour(this.textColour);
                        SetDefaultZoomIndex(this.currentZoomIndex);
                        SetDefaultVerticalScrollIndex(this.PdfViewer.VerticalScroll.Value);
                        SetDefaultHorizontalScrollIndex(this.PdfViewer.HorizontalScroll.Value);
                    }
                    else // wipe saved value
                    {
                        SetDefaultFilePath(string.Empty);
                        SetDefaultFilePage(0);
                        SetDefaultFileVolume(Globals.textReader.Volume);
                        SetDefaultHighlightColour(this.textColour);
                        SetDefaultZoomIndex(this.currentZoomIndex);
                        SetDefaultVerticalScrollIndex(0);
                        SetDefaultHorizontalScrollIndex(0);
                    }

                    //Reset displayed values
                    MainWindow.txtPageNumber.Text = string.Empty;
                    // Resets the page label to "/ 1" for the empty view.
                    MainWindow.lblPageNumber.Text = "/ 1";
                    MainWindow.FindFeaturePanel.Visible = false;

                    // close documents
                    this.PdfViewer.CloseDocument();
                    if (!this.ThumbnailPdfViewer.Document.IsDisposed)
                    {
                        this.ThumbnailPdfViewer.CloseDocument();
                    }

                    this.sPath = string.Empty;

                    //Update form title
                    ChangeFormTitle(null);

                    //Deactivate mouse/tool buttons
                    ToggleToolBar(false);
                    // ToggleToolBar already disabled these, and the calls also set the disabled
                    // images.
                    TogglePlayButtons(false, false);
                    TogglePageButtons(false, false);

                    //Toggle select mouse off
                    this.ResetFlagsAndToggleButtons();
                }

                //Save info i.e., placement, highlight colour on x and not save X
                else if (e != null)
                {
                    this.SetDefaultFilePath(string.Empty);
                    this.SetDefaultFilePage(0);
                    this.SetDefaultFileVolume(Globals.textReader.Volume);
                    this.SetDefaultHighlightColour(this.textColour);
                    this.SetDefaultZoomIndex(this.currentZoomIndex);
                    this.SetDefaultVerticalScrollIndex(0);
                    this.SetDefaultHorizontalScrollIndex(0);
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Restores the last session. The remembered file is opened without re-storing it, then the
        /// saved page, zoom step (for example index 9 gives 1.25) and both scroll offsets are
        /// applied. If no file was remembered, it no longer exists, or anything throws, the
        /// remembered path is cleared.
        /// </summary>
        public void LoadLastFile()
        {
            try
            {
                string lastUserFile = GetDefaultFilePath();

                //Load last file if exist and user dictated
                bool result = false;
                if (!String.IsNullOrEmpty(lastUserFile))
                {
                    if (System.IO.File.Exists(lastUserFile))
                    {
                        this.OpenFile(lastUserFile, false);
                        this.SetCurrentPageIndex(GetDefaultFilePage());
                        PdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.Zoom;
                        PdfViewer.Zoom = zoomLevels[GetDefaultZoomIndex()]/100; 
                        this.PdfViewer.VerticalScroll.Value = GetDefaultVerticalScrollIndex();
                        this.PdfViewer.HorizontalScroll.Value = GetDefaultHorizontalScrollIndex();

                        result = true;

                        this.SaveToggle(false);
                    }
                }

                //Dictated import
                if (!result)
                {
                    SetDefaultFilePath(string.Empty);
                }
            }
            catch (Exception error)
            {
                SetDefaultFilePath(string.Empty);
            }
        }
        #endregion

        #region FormAndClosingFunctions
        /// <summary>
        /// Stops reading before asking the application to exit.
        /// </summary>
        public void QuitPdf()
        {
            StopTextPDF();
            Application.Exit();
        }
        #endregion

        #region Other
        public void ChangeFormTitle(string fileName)
        {
            try
            {
                // An empty or null name shows only the application name. Otherwise it is "name - "
                // followed by the application name.
                MainWindow.Text = string.IsNullOrEmpty(fileName) ? "CalvaFen" : fileName + " - CalvaFen";
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Returns the 1-based page number, or -1 on error. The page box, ChangeNavButtons and the
        /// stored page all rely on it being 1-based.
        /// </summary>
        public int GetCurrentPageIndex()
        {
            try
            {
                return this.PdfViewer.CurrentIndex + 1;
            }
            catch (Exception error)
            {
                return -1;
            }
        }

        /// <summary>
        /// Takes a 0-based index, moves and scrolls to it, and shows pageIndex + 1 in the page box.
        /// </summary>
        public void SetCurrentPageIndex(int pageIndex)
        {
            try
            {
                this.PdfViewer.CurrentIndex = pageIndex;
                this.PdfViewer.ScrollToPage(this.PdfViewer.CurrentIndex);
                MainWindow.txtPageNumber.Text = (pageIndex + 1).ToString();
            }
            catch (Exception error) { }
        }

        public void SetReaderVolume(int volume)
        {
            try
            {
                // Clamps to 1..100 (0 becomes 1, 130 becomes 100) and applies the value to both
                // synthesizers and the volume slider.
                volume = volume < 1 ? 1 : volume > 100 ? 100 : volume;
                Globals.textReader.Volume = volume;
                Globals.textSelect.Volume = volume;
                MainWindow.trkVolume.Value = volume;
            }
            catch (Exception error) { }
        }

        public int GetReaderVolume()
        {
            try
            {
                // Reports the reading synthesizer's volume. -1 means it could not be read.
                return Globals.textReader.Volume;
            }
            catch (Exception error)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the zoom in percent, or -1 with no document or pages. In Zoom mode it is Zoom ×
        /// 100. In fit modes it divides the current page's rendered width in pixels by its width in
        /// points converted at 96 DPI (points / 72 × 96). Example: a 612-point page is 816 px at
        /// 100 %, so a rendered width of 1020 px gives 125.
        /// </summary>
        public float GetCurrentZoom()
        {
            try
            {
                if (this.PdfViewer == null || this.PdfViewer.Document == null || this.PdfViewer.Document.Pages.Count == 0)
                {
                    return -1;
                }

                // Check for both zoom levels
                if (this.PdfViewer.SizeMode == Patagames.Pdf.Net.Controls.WinForms.SizeModes.Zoom)
                {
                    return this.PdfViewer.Zoom * 100;
                }
                else
                {
                    // actualRect   =   documentZoom * doucemntSize
                    // then we divide the width (already in % come back to orginal value)
                    // and multiple by 100 and document height to return to the correct value

                    // If your formats are different, don't forget to use different dpis values.
                    return this.PdfViewer.CalcActualRect(this.PdfViewer.CurrentIndex).Width * 100 / ((float)this.PdfViewer.Document.Pages.CurrentPage.Width / 72 * 96);
                }
            }
            catch (Exception error)
            {
                return -1;
            }
        }

        /// <summary>
        /// Stops the blink only if it is running and removes the highlight from the blinking
        /// character, so a stopped timer never leaves it dark.
        /// </summary>
        public void DisableHighlightTimer()
        {
            try
            {
                if (this.timerHighlightChar.Enabled)
                {
                    this.timerHighlightChar.Stop();
                    this.PdfViewer.RemoveHighlightFromText(this.PdfViewer.CurrentIndex, this.iHighlightChar, 1);
                }
            }
            catch (Exception error) { }
        }

        /// <summary>
        /// Clears the annotation tool flags and their toolbar checks together so that they stay
        /// matched.
        /// </summary>
        public void ResetFlagsAndToggleButtons()
        {
            Globals.HighlightSelected = false;
            Globals.TypewriterSelected = false;
            MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
            MainWindow.ToolStripHighYellow.CheckState = CheckState.Unchecked;
            MainWindow.ToolStripHighGreen.CheckState = CheckState.Unchecked;
            MainWindow.ToolStripHighBlue.CheckState = CheckState.Unchecked;
        }
        #endregion

        #region GET/SET
        /// <summary>
        /// Each SetDefault method writes one setting and saves at once. If that fails, it falls
        /// back to a default value in memory without saving.
        /// </summary>
        public void SetDefaultFilePath(string filePath)
        {
            try
            {
                Settings.Default.FilePath = filePath;
                Settings.Default.Save();
            }
            catch (Exception error)
            {
                try
                {
                    Settings.Default.FilePath = string.Empty;
                }
                catch (Exception error2) { }
            }
        }

        /// <summary>
        /// Each GetDefault method returns the stored setting, or a fixed fallback when it cannot be
        /// read.
        /// </summary>
        public string GetDefaultFilePath()
        {
            try
            {
                return Settings.Default.FilePath;
            }
            catch (Exception error)
            {
                return "";
            }
        }

        public void SetDefaultFileVolume(int volume)
        {
            try
            {
                Settings.Default.FileVolume = volume;
                Settings.Default.Save();
            }
            catch (Exception error)
            {
                try
                {
                    Settings.Default.FileVolume = 100;
                }
                catch (Exception error2) { }
            }
        }

        public int GetDefaultFileVolume()
        {
            try
            {
                return Settings.Default.FileVolume;
            }
            catch (Exception error)
            {
                return 100;
            }
        }

        public void SetDefaultFilePage(int page)
        {
            try
            {
                Settings.Default.FilePage = page;
                Settings.Default.Save();
            }
            catch (Exception error)
            {
                try
                {
                    Settings.Default.FilePage = 1;
                }
                catch (Exception error2) { }
            }
        }

        public int GetDefaultFilePage()
        {
            try
            {
                // Converts the stored 1-based page to a 0-based index: a stored 5 returns 4.
                return Settings.Default.FilePage - 1;
            }
            catch (Exception error)
            {
                return 1;
            }
        }

        public void SetDefaultHighlightColour(System.Drawing.Color colour)
        {
            try
            {
                textColour = colour;
                Settings.Default.TextColour = colour;
                Settings.Default.Save();
            }
            catch (Exception error)
            {
                try
                {
                    Settings.Default.TextColour = System.Drawing.Color.Yellow;
                }
                catch (Exception error2) { }
            }
        }

        public System.Drawing.Color GetDefaultHighlightColour()
        {
            try
            {
                return Settings.Default.TextColour;
            }
            catch (Exception error)
            {
                return System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// A minimized form reports an off-screen location, so the default 0,0 and 700×600 are
        /// stored instead of its bounds.
        /// </summary>
        public void SetDefaultLocationAndSize()
        {
            try
            {
                if (MainWindow.WindowState == FormWindowState.Minimized)
                {
                    Settings.Default.FormLocation = new System.Drawing.Point(0, 0);
                    Settings.Default.FormSize = new System.Drawing.Size(700, 600);
                }
                else
                {
                    Settings.Default.FormLocation = MainWindow.Location;
                    Settings.Default.FormSize = MainWindow.Size;
                }
                Settings.Default.Save();
            }
            catch (Exception error)
            {
                try
                {
                    Settings.Default.FormLocation = new System.Drawing.Point(0, 0);
                    Settings.Default.FormSize = new System.Drawing.Size(700, 600);
                }
                catch (Exception error2) { }

            }

        }

        public void LoadDefaultLocationAndSize()
        {
            try
            {
                MainWindow.Location = Settings.Default.FormLocation;
                MainWindow.Size = Settings.Default.FormSize;

                // A window exactly centred horizontally (X × 2 + width equals the screen width) is
                // restored as maximized, with 700×600 as its normal size. Example: screen 1920, X
                // 610, width 700 gives 1920.
                if (MainWindow.Location.X * 2 + MainWindow.Size.Width == Screen.PrimaryScreen.Bounds.Width)
                {
                    MainWindow.Size = new Size(700, 600);
                    MainWindow.WindowState = FormWindowState.Maximized;
                }
            }
            catch (Exception error) { }
        }

        public void SetDefaultZoomIndex(int zoomIndex)
        {
            try
            {
                Settings.Default.ZoomIndex = zoomIndex;
                Settings.Default.Save();
            }
            catch (Exception error)
            {
                try
                {
                    Settings.Default.ZoomIndex = 0;
                }
                catch (Exception error2) { }
            }
        }

        public int GetDefaultZoomIndex()
        {
            try
            {
                return Settings.Default.ZoomIndex;
            }
            catch (Exception error)
            {
                return 0;
            }
        }

        public void SetDefaultVerticalScrollIndex(int scrollIndex)
        {
            try
            {
                Settings.Default.VerticalScrollIndex = scrollIndex;
                Settings.Default.Save();
            }
            catch (Exception error)
            {
                try
                {
                    Settings.Default.VerticalScrollIndex = 0;
                }
                catch (Exception error2) { }
            }
        }

        public int GetDefaultVerticalScrollIndex()
        {
            try
            {
                return Settings.Default.VerticalScrollIndex;
            }
            catch (Exception error)
            {
                return 0;
            }
        }

        public void SetDefaultHorizontalScrollIndex(int scrollIndex)
        {
            try
            {
                Settings.Default.HorizontalScrollIndex = scrollIndex;
                Settings.Default.Save();
            }
            catch (Exception error)
            {
                try
                {
                    Settings.Default.HorizontalScrollIndex = 0;
                }
                catch (Exception error2) { }
            }
        }

        public int GetDefaultHorizontalScrollIndex()
        {
            try
            {
                return Settings.Default.HorizontalScrollIndex;
            }
            catch (Exception error)
            {
                return 0;
            }
        }
        #endregion

        #region UI
        /// <summary>
        /// Sets both enabled states and swaps each button's image to its enabled or disabled
        /// picture.
        /// </summary>
        public void TogglePlayButtons(bool play, bool stop)
        {
            MainWindow.btnPlay.Enabled = play;
            MainWindow.btnStop.Enabled = stop;

            if (play)
            {
                MainWindow.btnPlay.BackgroundImage = Resources.PlayButton;
            }
            else
            {
                MainWindow.btnPlay.BackgroundImage = Resources.PlayButtonDisabled;
            }

            if (stop)
            {
                MainWindow.btnStop.BackgroundImage = Resources.StopButton;
            }
            else
            {
                MainWindow.btnStop.BackgroundImage = Resources.StopButtonDisabled;
            }
        }

        public void ToggleAnnotationButtons(bool yellow, bool green, bool blue)
        {
            MainWindow.ToolStripHighYellow.Enabled = yellow;
            MainWindow.ToolStripHighGreen.Enabled = green;
            MainWindow.ToolStripHighBlue.Enabled = blue;
        }

        /// <summary>
        /// Enables or disables every document command. Page and play buttons are then always turned
        /// off, so callers such as OpenFile re-enable them afterwards through DoesPDFHavePages,
        /// ChangeNavButtons and DoesPDFHaveText.
        /// </summary>
        public void ToggleToolBar(bool enabled)
        {
            MainWindow.ToolStripZoomIn.Enabled = enabled;
            MainWindow.ToolStripZoomOut.Enabled = enabled;
            MainWindow.ToolFilePrint.Enabled = enabled;
            MainWindow.ToolFileClose.Enabled = enabled;
            MainWindow.ToolFileSave.Enabled = enabled;
            MainWindow.ToolFileSaveAs.Enabled = enabled;
            MainWindow.ToolEditCopy.Enabled = enabled;
            MainWindow.ToolEditCopy.Enabled = enabled;
            MainWindow.ToolEditSelectAll.Enabled = enabled;
            MainWindow.ToolViewC.Enabled = enabled;
            MainWindow.ToolViewCC.Enabled = enabled;
            MainWindow.ToolPageNavFirst.Enabled = enabled;
            MainWindow.ToolPageNavGoTo.Enabled = enabled;
            MainWindow.ToolPageNavLast.Enabled = enabled;
            MainWindow.ToolPageNavNext.Enabled = enabled;
            MainWindow.ToolPageNavPrevious.Enabled = enabled;
            MainWindow.ToolViewPageDisSingle.Enabled = enabled;
            MainWindow.ToolViewPageDisTwo.Enabled = enabled;
            MainWindow.ToolViewZoomHeight.Enabled = enabled;
            MainWindow.ToolViewZoomWidth.Enabled = enabled;
            MainWindow.ToolViewZoomSize.Enabled = enabled;
            MainWindow.ToolViewShowBookmarks.Enabled = enabled;
            MainWindow.ToolViewShowThumbnail.Enabled = enabled;
            MainWindow.ToolStripPrint.Enabled = enabled;
            MainWindow.ToolStripCopy.Enabled = enabled;
            MainWindow.ToolStripSave.Enabled = enabled;
            MainWindow.ToolStripMouseHand.Enabled = enabled;
            MainWindow.ToolStripMouseSelect.Enabled = enabled;
            MainWindow.ToolStripType.Enabled = enabled;
            MainWindow.ToolStripHighBlue.Enabled = enabled;
            MainWindow.ToolStripHighGreen.Enabled = enabled;
            MainWindow.ToolStripHighYellow.Enabled = enabled;
            MainWindow.btnNextPage.Enabled = enabled;
            MainWindow.btnPreviousPage.Enabled = enabled;
            MainWindow.btnPlay.Enabled = enabled;
            MainWindow.btnStop.Enabled = enabled;
            MainWindow.trkVolume.Enabled = enabled;
            MainWindow.picVolume.Enabled = enabled;
            MainWindow.txtPageNumber.Enabled = enabled;

            //Page buttons
            TogglePageButtons(false, false);

            //set play stop buttons
            TogglePlayButtons(false, false);
        }

        public void ToggleSpeech()
        {
            // Stops a speaking reader and starts a ready one. A paused reader is left as it is.
            if (Globals.textReader.State == SynthesizerState.Speaking)
            {
                this.StopTextPDF();
            }
            else if (Globals.textReader.State == SynthesizerState.Ready)
            {
                this.PlayTextPDF();
            }
        }

        public void ToggleZoomButtons(bool zoomOut, bool zoomIn)
        {
            MainWindow.ToolStripZoomOut.Enabled = zoomOut;
            MainWindow.ToolStripZoomIn.Enabled = zoomIn;
        }

        /// <summary>
        /// Also sets the matching menu items: Previous pairs with First and Previous, Next with
        /// Last and Next.
        /// </summary>
        public void TogglePageButtons(bool next, bool previous)
        {
            MainWindow.btnNextPage.Enabled = next;
            MainWindow.btnPreviousPage.Enabled = previous;


            //Back button
            if (previous)
            {
                MainWindow.btnPreviousPage.BackgroundImage = Resources.LeftPlayArrow;
                MainWindow.ToolPageNavFirst.Enabled = true;
                MainWindow.ToolPageNavPrevious.Enabled = true;
            }
            else
            {
                MainWindow.btnPreviousPage.BackgroundImage = Resources.LeftPlayArrowDisabled;
                MainWindow.ToolPageNavFirst.Enabled = false;
                MainWindow.ToolPageNavPrevious.Enabled = false;
            }

            //Next button

            if (next)
            {
                MainWindow.btnNextPage.BackgroundImage = Resources.RightPlayArrow;
                MainWindow.ToolPageNavLast.Enabled = true;
                MainWindow.ToolPageNavNext.Enabled = true;
            }
            else
            {
                MainWindow.btnNextPage.BackgroundImage = Resources.RightPlayArrowDisabled;
                MainWindow.ToolPageNavLast.Enabled = false;
                MainWindow.ToolPageNavNext.Enabled = false;
            }
        }

        public void UncheckToolbarButtons()
        {
            MainWindow.ToolStripMouseSelect.CheckState = CheckState.Unchecked;
            MainWindow.ToolStripMouseHand.CheckState = CheckState.Unchecked;
            MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
            MainWindow.ToolStripHighYellow.CheckState = CheckState.Unchecked;
            MainWindow.ToolStripHighGreen.CheckState = CheckState.Unchecked;
            MainWindow.ToolStripHighBlue.CheckState = CheckState.Unchecked;
        }

        public void DoesPDFHavePages()
        {
            if (PdfViewer.Document != null)
            {
                if (!String.IsNullOrEmpty(sPath))
                {
                    bool result = true;

                    //Deactivate navigation buttons
                    if (PdfViewer.Document.Pages.Count == 1)
                    {
                        result = false;
                    }

                    TogglePageButtons(result, result);
                }
            }
        }

        public void DoesPDFHaveText()
        {
            if (PdfViewer.Document != null)
            {
                if (!String.IsNullOrEmpty(sPath))
                {
                    // Checks only the current page: a count of 0 or -1 disables Play and the
                    // highlight tools and clears bAccessiblePDF.
                    int iTotalChar = PdfViewer.CurrentPage.Text.CountChars;

                    if (iTotalChar == 0 || iTotalChar == -1)
                    {
                        TogglePlayButtons(false, false);
                        ToggleAnnotationButtons(false, false, false);
                        bAccessiblePDF = false;
                    }
                    else
                    {
                        TogglePlayButtons(true, false);
                        ToggleAnnotationButtons(true, true, true);
                        bAccessiblePDF = true;
                    }
                }
            }
        }

        public void ChangeNavButtons()
        {
            // Uses 1-based positions. For 5 pages: page 5 enables only previous, page 1 only next,
            // and pages 2 to 4 both.
            if (PdfViewer.Document.Pages.Count == 1)
            {
                TogglePageButtons(false, false);
            }
            else if (PdfViewer.Document.Pages.Count == GetCurrentPageIndex())
            {
                TogglePageButtons(false, true);
            }
            else if (PdfViewer.Document.Pages.Count >= 2 && GetCurrentPageIndex() == 1)
            {
                TogglePageButtons(true, false);
            }
            else if (GetCurrentPageIndex() >= 2 && GetCurrentPageIndex() <= PdfViewer.Document.Pages.Count)
            {
                TogglePageButtons(true, true);
            }
        }

        #endregion

    }
}
