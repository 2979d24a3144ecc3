/*
 * Out of the build (see CalvaFen.csproj and the README). The older generation's main window as the
 * first commit had it: its own layout (InitializeComponent), its handlers, which call
 * CalvaFenFunctions, and its start-up (FormInitalise, FormLoad). Its control declarations and
 * Dispose, which MainForm.Designer.cs holds, are gone. The program's main window is the newer one
 * in MainForm.Designer.cs and MainForm.Handlers.cs; the declarations of this older layout that
 * older classes still read stand in MainForm.cs.
 */
/*
 * Hosts the reader's main window: it builds the controls, then hands nearly every menu, toolbar,
 * button and key event to one shared CalvaFenFunctions instance, or to the static Highlighting and
 * TypewriterCreator helpers. Setup runs in two stages. The constructor wires the form, the
 * functions object, Globals, Pdfium and two speech synthesizers, and the Load event then restores
 * settings, opens files and positions the window. The same functions object is reached through
 * this form's field, Globals.functions and MainPdfViewer.functions, so they all share its state,
 * such as the selected highlight rectangles. A custom window message can also make XMLWriter run
 * GetAndSortHighlightsByPage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Controls.WinForms;
using Patagames.Pdf.Enums;
using CalvaFen.Utilities;
using System.Speech.Synthesis;

namespace CalvaFen
{
    /// <summary>
    /// The main form object orinently used for setting up the motherform.
    /// Not used that much now due to functions being split into their own relevant locations.
    /// Contains references to all objects on the form, with only some containing events.
    /// </summary>
	public class MainForm : Form
	{
        #region Objects and Variables
        /// <summary>
        /// Created once with the form; FormInitalise hands this same object to Globals and
        /// MainPdfViewer, so all three work on one set of state.
        /// </summary>
        internal CalvaFenFunctions functions = new CalvaFenFunctions();
        #endregion

        #region Load and Setup
        /// <summary>
        /// Form constructor
        /// </summary>
        public MainForm()
        {
            // All wiring happens in FormInitalise, so the controls and the functions links exist
            // before the Load event runs FormLoad.
            FormInitalise();
        }

        /// <summary>
        /// Load is raised once, after the constructor has returned and before the window is first
        /// shown, so FormLoad finds functions already linked to this form and its viewers.
        /// </summary>
        private void CalvaFen_Load(object sender, EventArgs e)
        {
            FormLoad();
        }
        #endregion

        #region Object Events
        /// <summary>
        /// FormClosing is attached in InitializeComponent, so this runs for every way the window
        /// closes, including the title bar button and the system menu.
        /// </summary>
        private void CalvaFen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hands the closing event args to CloseFile, unlike the File > Close item, which
            // passes null.
            functions.CloseFile(true, e);
        }

        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick through the message loop on the UI thread, so
        /// TimerTick may touch controls directly and never overlaps another handler.
        /// </summary>
        private void TimerHighlightCharTick(object sender, EventArgs e)
        {
            // The timer behind this tick is built in FormInitalise, not by the designer, and every
            // tick is forwarded to TimerTick.
            functions.TimerTick();
        }
        #endregion

        #region Form Events

        private void CalvaFen_MouseWheel(object sender, MouseEventArgs e)
        {
            // Attached to both the form and MainPdfViewer, so the wheel reaches MouseWheelPDF
            // whichever of them has the input; e is passed by ref.
            functions.MouseWheelPDF(ref e);
        }
        #endregion

        #region General Functions
        /// <summary>
        /// Initalizes the form and it's objects.
        /// </summary>
        private void FormInitalise()
        {
            // If any step below throws, the remaining steps are skipped with no message and the
            // form still opens, so a step must stay after the ones it relies on.
            try
            {

                // Must come first, because every control field used below is null until the
                // designer code creates it.
                InitializeComponent();
                // The functions object works through these form and viewer references, so it can
                // only be used once they are set here.
                functions.MainWindow = this;
                // These are the two designer viewers. The thumbnail one starts hidden, with no
                // document and a CurrentIndex of -1.
                functions.PdfViewer = this.MainPdfViewer;
                functions.ThumbnailPdfViewer = this.ThumbnailPdfViewer;
                // Gives the custom viewer the same functions object, so its own event code shares
                // state with the form's handlers.
                MainPdfViewer.functions = functions;

                //Setup static data
                Globals.MainWindow = this;
                // Static copies let code without a reference to this form reach the window and the
                // functions object.
                Globals.functions = functions;

                // Pdfium has to be initialized before any document is opened, and FormLoad may
                // open files, so this call has to happen in the constructor.
                Patagames.Pdf.Net.PdfCommon.Initialize("PDFIUM-LICENSE-KEY-PLACEHOLDER", "pdfium.dll", null);

                // Each time this synthesizer finishes speaking, SpeakCompleted calls SpeechFinish;
                // 100 is the top of SpeechSynthesizer's 0 to 100 volume range.
                Globals.textReader = new SpeechSynthesizer();
                // SpeakCompleted is raised for asynchronous speech, so SpeechFinish runs when a
                // SpeakAsync call on textReader ends. The subscription is made here, before
                // anything can be spoken.
                Globals.textReader.SpeakCompleted += functions.SpeechFinish;
                Globals.textReader.Volume = 100;
                // Output goes to the system's default playback device, not to a file or stream.
                Globals.textReader.SetOutputToDefaultAudioDevice();

                // A separate second synthesizer with no completion handler, so speech through it
                // never reaches SpeechFinish.
                Globals.textSelect = new SpeechSynthesizer { Volume = 100 };
                // Both synthesizers send their output to the same default device, set separately
                // on each.
                Globals.textSelect.SetOutputToDefaultAudioDevice();

                // The viewer starts in pan mode; the select and hand toolbar buttons later switch
                // it through SetPDFMouseMode.
                MainPdfViewer.MouseMode = Patagames.Pdf.Net.Controls.WinForms.MouseModes.PanTool;
                // These are attached in code, not in InitializeComponent. KeyPreview only covers
                // keys, so the viewer needs its own wheel subscription as well as the form's.
                this.MouseWheel += CalvaFen_MouseWheel;
                MainPdfViewer.MouseWheel += CalvaFen_MouseWheel;

                // The timer is created and given its handler and an interval of 1 ms here, but it
                // is not started.
                functions.timerHighlightChar = new Timer();
                functions.timerHighlightChar.Tick += TimerHighlightCharTick;
                // The form timer's real rate is bounded by the system timer resolution, so ticks
                // come several milliseconds apart, not every millisecond.
                functions.timerHighlightChar.Interval = 1;

                //See Drag and Drop events
                this.AllowDrop = true;

                //Disable some maintool options.
                functions.ToggleToolBar(false);

                //We want higher DPI icons
                float dpiRatio = 1;
                // The using block disposes the Graphics object after the read. Example: at 144 DPI
                // dpiRatio is 1.5, so iconSize is 30 and the toolbar icons scale to 30 by 30; at
                // 96 DPI they stay at 20 by 20.
                using (var dpiCalc = this.CreateGraphics())
                {
                    // Only the horizontal DPI is read, and it sizes both the width and the height
                    // of the icons.
                    dpiRatio = dpiCalc.DpiX / (float)96.0;
                }
                // The (int) casts below truncate. At 120 DPI this is exactly 25, but at 110 DPI it
                // is about 22.9 and the icons become 22 by 22.
                float iconSize = dpiRatio * 20;

                // With AutoSize off, the strip stops resizing itself to fit its items when the
                // larger icons are applied.
                ToolStrip.AutoSize = false;
                // Replaces the designer's fixed 20 by 20 scaling size with the size worked out for
                // the screen's DPI.
                ToolStrip.ImageScalingSize = new Size((int)iconSize, (int)iconSize);

                trkVolume.Margin = new Padding(100, 100, 100, 100);

            }
            catch (Exception)
            {
            }

        }



        /// <summary>
        /// Form initial load setup
        /// </summary>
        private void FormLoad()
        {
            // As in FormInitalise, any exception silently ends the rest of loading. If OpenFile
            // throws, the volume, colour, zoom and window position steps below are all skipped.
            try
            {
                // Upgrade runs only while the flag is set; clearing and saving the flag straight
                // afterwards keeps it from running again on later launches.
                if (Properties.Settings.Default.UpgradeRequired)
                {
                    // Upgrade brings user settings saved under the previous application version
                    // into the current version's settings.
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpgradeRequired = false;
                    // Save writes the cleared flag together with the upgraded values in one step.
                    Properties.Settings.Default.Save();
                }

                //Load the Size and Window State as well as Prompt for Default files
                functions.LoadDefaultLocationAndSize();

                //Load launch command line argument PDFs, if any

                bool loadExtra = false;
                // Element 0 is the path of the running program and fails the .pdf test, so only
                // later arguments can open files.
                string[] args = Environment.GetCommandLineArgs();

                //If Arguments exist, load the application with them. Otherwise, load without anything.
                if (args.Length > 0)
                {
                    //If it is of type ".pdf", then open in this instance of the viewer.
                    for (int i = 0; i < args.Length; i++)
                    {
                        // The extension is lowercased first, so "NOTES.PDF" matches as well; every
                        // .pdf argument is opened in turn.
                        if (System.IO.Path.GetExtension(args[i]).ToLower() == ".pdf")
                        {
                            // With several PDFs on the command line, each is handed to OpenFile in
                            // the order given, first to last.
                            functions.OpenFile(args[i], true);
                            // Set only after OpenFile returns, so a throwing open ends FormLoad
                            // before LoadLastFile could run.
                            loadExtra = true;
                        }
                    }
                }

                // Any opened argument stops the last file from also being reloaded.
                if (!loadExtra)
                {
                    // Reached on a plain launch, or when no argument ends in .pdf, for example a
                    // single .txt argument.
                    functions.LoadLastFile();
                }


                // The volume is set directly here because the designer assigns the trackbar's
                // value of 100 before it attaches ValueChanged, so that assignment never reached
                // SetReaderVolume.
                functions.SetReaderVolume(functions.GetDefaultFileVolume());
                // This runs after any file has been opened, so it replaces whatever textColour
                // held at that point.
                functions.textColour = functions.GetDefaultHighlightColour();

                // This comes after the saved size is restored and any document is loaded, so the
                // zoom it works out reflects both.
                functions.CalculateCurrentZoom();

                // Nothing is being read at load, so Stop starts disabled.
                btnStop.Enabled = false;

                // The window is pulled back onto the screen it is on. Example: with bounds 0 to
                // 1920 and a width of 800, a Left of 1500 is past 1120, so Left becomes 0; the
                // right and bottom checks run before the left and top ones.
                int rightScreen = (Screen.FromControl(this).Bounds.Right),
                    leftScreen = (Screen.FromControl(this).Bounds.Left),
                    bottomScreen = (Screen.FromControl(this).Bounds.Bottom),
                    topScreen = (Screen.FromControl(this).Bounds.Top);

                // check a few things from left to right, then check from top to bottom
                if (this.Left > (rightScreen - this.Width))
                { this.Left = leftScreen; }

                // Example: on a screen from 0 to 1080 high with a window height of 600, a Top of
                // 500 is past 480, so Top becomes 0.
                if (this.Top > (bottomScreen - this.Height))
                { this.Top = topScreen; }

                // These two catch a window hanging off the left or top edge; a Left of -50 on a
                // screen starting at 0 becomes 0. A window wider than its screen was already moved
                // to leftScreen by the right-edge check.
                if (this.Left < leftScreen)
                { this.Left = leftScreen; }

                // Bounds, not WorkingArea, are used, so the taskbar's area counts as part of the
                // screen. On a second monitor spanning 1920 to 3840, a reset puts Left at 1920,
                // not at 0.
                if (this.Top < topScreen)
                { this.Top = topScreen; }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 1024 is the Win32 WM_USER base message. Only that message with an LParam of 153 triggers
        /// the highlight regroup, and every message still goes on to base.WndProc afterwards.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 1024)
            {
                // Only LParam is compared, as an IntPtr; WParam is not checked, so any WParam with
                // 153 triggers the regroup.
                if (m.LParam == new IntPtr(153))
                {
                    // This runs inside the message loop on the UI thread, so a posted message is
                    // handled in turn with other window messages.
                    XMLWriter.GetAndSortHighlightsByPage();
                }
            }

            // Passing every message on, the handled one included, keeps normal painting, input and
            // closing. Returning early here would stop them.
            base.WndProc(ref m);
        }

        private void CalvaFen_KeyDown(object sender, KeyEventArgs e)
        {
            // As with the wheel and drag handlers, the event args go by ref to the functions
            // object.
            functions.KeyDownPDF(ref e);
        }
        #endregion

        #region Menu Bar Events
        /// <summary>
        /// Both mouse buttons have CheckOnClick set, so a ToolStripButton flips its own Checked
        /// state before raising Click and this handler.
        /// </summary>
        private void ToolStripMouseSelect_Click(object sender, EventArgs e)
        {
            // true switches to the text select cursor; the hand button below passes false.
            functions.SetPDFMouseMode(true);
        }

        private void ToolStripMouseHand_Click(object sender, EventArgs e)
        {
            functions.SetPDFMouseMode(false);
        }

        /// <summary>
        /// Static call with no arguments: nothing from this form is passed to the typewriter
        /// helper.
        /// </summary>
        private void ToolStripType_Click(object sender, EventArgs e)
        {
            TypewriterCreator.SetTypeWriterStatus();
        }

        /// <summary>
        /// Reached only from Options &gt; Reading Highlight Colour; the toolbar has no matching
        /// button.
        /// </summary>
        private void ToolOptionsColour_Click(object sender, EventArgs e)
        {
            functions.SetColourPDF();
        }

        private void ToolStripHighYellow_Click(object sender, EventArgs e)
        {
            // Each highlight button passes itself to SetHighlightStatus rather than a colour
            // value.
            Highlighting.SetHighlightStatus(ToolStripHighYellow);
        }

        private void ToolStripHighGreen_Click(object sender, EventArgs e)
        {
            Highlighting.SetHighlightStatus(ToolStripHighGreen);
        }

        private void ToolStripHighBlue_Click(object sender, EventArgs e)
        {
            Highlighting.SetHighlightStatus(ToolStripHighBlue);
        }

        /// <summary>
        /// BtnDeleteHighlight starts disabled in the designer, so this runs only after something
        /// enables it. The pop-up's ButtonDelete calls the same method.
        /// </summary>
        private void DeleteHighlight_Click(object sender, EventArgs e)
        {
            Highlighting.DeleteHighlight();
        }

        private void ToolStripSave_Click(object sender, EventArgs e)
        {
            // The toolbar button and File > Save pass true; Save As passes false.
            functions.SaveFile(true);
        }

        private void ToolFileSave_Click(object sender, EventArgs e)
        {
            functions.SaveFile(true);
        }

        /// <summary>
        /// Bound to Ctrl+Shift+S. Save (Ctrl+S) and the toolbar button reach the same method with
        /// true.
        /// </summary>
        private void ToolFileSaveAs_Click(object sender, EventArgs e)
        {
            functions.SaveFile(false);
        }

        /// <summary>
        /// Ctrl+O. The menu item and the toolbar button both call the parameterless OpenFile, while
        /// FormLoad passes a path instead.
        /// </summary>
        private void ToolFileOpen_Click(object sender, EventArgs e)
        {
            functions.OpenFile();
        }

        private void ToolOpen_Click(object sender, EventArgs e)
        {
            functions.OpenFile();
        }


        private void ToolFileClose_Click(object sender, EventArgs e)
        {
            // Passes null closing args, unlike the FormClosing path, which passes the real ones.
            functions.CloseFile(true, null);
        }

        /// <summary>
        /// Bound to Ctrl+Q. It calls QuitPdf rather than closing the form directly.
        /// </summary>
        private void ToolFileExit_Click(object sender, EventArgs e)
        {
            functions.QuitPdf();
        }

        /// <summary>
        /// Ctrl+P, and the same PrintPDF call as the toolbar Print button.
        /// </summary>
        private void ToolFilePrint_Click(object sender, EventArgs e)
        {
            functions.PrintPDF();
        }

        private void ToolPrint_Click(object sender, EventArgs e)
        {
            functions.PrintPDF();
        }

        /// <summary>
        /// Ctrl+C is set as this item's shortcut, so the key goes through the menu as well as
        /// through the toolbar Copy button.
        /// </summary>
        private void ToolEditCopy_Click(object sender, EventArgs e)
        {
            functions.CopyTextOnPDF();
        }

        private void ToolCopy_Click(object sender, EventArgs e)
        {
            functions.CopyTextOnPDF();
        }

        /// <summary>
        /// Ctrl+A is this item's shortcut.
        /// </summary>
        private void ToolEditSelectAll_Click(object sender, EventArgs e)
        {
            functions.SelectAllTextPDF();
        }

        private void ToolViewC_Click(object sender, EventArgs e)
        {
            // true rotates clockwise and false counterclockwise, matching the menu texts.
            functions.RotatePDF(true);
        }

        private void ToolViewCC_Click(object sender, EventArgs e)
        {
            functions.RotatePDF(false);
        }

        private void ToolPageNavNext_Click(object sender, EventArgs e)
        {
            // Codes used with PageChangePDF, matching the menu texts: 1 next, 2 previous, 3 first,
            // 4 last, 5 go to page.
            functions.PageChangePDF(1);
        }

        private void BtnNextPage_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(1);
        }

        private void ToolPageNavPrevious_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(2);
        }

        private void BtnPreviousPage_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(2);
        }

        private void ToolPageNavFirst_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(3);
        }

        private void ToolPageNavLast_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(4);
        }

        private void ToolPageNavGoTo_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(5);
        }

        private void ToolViewPageDisSingle_Click(object sender, EventArgs e)
        {
            // Single page maps to Vertical; two page maps to TilesVertical, which relies on the
            // designer's TilesCount of 2.
            functions.ViewPDF(ViewModes.Vertical);
        }

        private void ToolViewPageDisTwo_Click(object sender, EventArgs e)
        {
            functions.ViewPDF(ViewModes.TilesVertical);
        }

        private void ToolViewZoomWidth_Click(object sender, EventArgs e)
        {
            functions.ZoomPDF(SizeModes.FitWidth);
        }

        private void ToolViewZoomHeight_Click(object sender, EventArgs e)
        {
            functions.ZoomPDF(SizeModes.FitHeight);
        }

        private void ToolViewZoomSize_Click(object sender, EventArgs e)
        {
            functions.ZoomPDF(SizeModes.FitSize);
        }

        /// <summary>
        /// ZoomToolPDF takes a direction, unlike ZoomPDF's fit modes. The Tags of 5 and 6 set on
        /// the zoom buttons are not read here.
        /// </summary>
        private void ToolZoomIn_Click(object sender, EventArgs e)
        {
            functions.ZoomToolPDF(true);
        }

        private void ToolZoomOut_Click(object sender, EventArgs e)
        {
            functions.ZoomToolPDF(false);
        }

        /// <summary>
        /// Both side panels, thumbnails and bookmarks, start with Visible set to false in the
        /// designer.
        /// </summary>
        private void ToolViewThumbnail_Click(object sender, EventArgs e)
        {
            functions.ToggleThumbnailView();
        }

        private void ToolViewBookmarks_Click(object sender, EventArgs e)
        {
            functions.ToggleBookmarkView();
        }

        /// <summary>
        /// NodeMouseClick passes the clicked node itself, which can differ from the tree's
        /// SelectedNode while the event is raised.
        /// </summary>
        private void BookmarksViewer_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            functions.BookmarkViewerClick(e.Node);
        }

        private void ToolHelpManual_Click(object sender, EventArgs e)
        {
            functions.ManualOpen();
        }

        private void ToolHelp_Click(object sender, EventArgs e)
        {
            functions.ManualOpen();
        }

        private void ToolHelpAbout_Click(object sender, EventArgs e)
        {
            functions.AboutOpen();
        }

        private void BtnPlay_Click(object sender, EventArgs e)
        {
            functions.PlayTextPDF();
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            functions.StopTextPDF();
        }

        /// <summary>
        /// The trackbar runs from the default Minimum of 0 to a Maximum of 100, the same range as
        /// the synthesizer volume, so the value passes on unscaled.
        /// </summary>
        private void TrkVolume_ValueChanged(object sender, EventArgs e)
        {
            // Arrow and page keys move the slider by 20, so one press takes 100 to 80 and calls
            // SetReaderVolume(80).
            functions.SetReaderVolume(this.trkVolume.Value);
        }
        #endregion

        #region Drag and Drop Events

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // Drops are possible only because FormInitalise sets AllowDrop; the event args go by
            // ref to the functions object.
            functions.DragEnterPDF(ref e);
        }

        /// <summary>
        /// WinForms raises DragDrop only when DragEnter left an Effect other than None, so what
        /// DragEnterPDF sets decides whether this runs at all.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            functions.DragDropPDF(ref e);
        }

        private void YellowColourButton_Click(object sender, EventArgs e)
        {
            // Recolours whatever functions.selectedHighlightRects holds at that moment, then hides
            // the pop-up; the green and blue handlers differ only in the colour they pass.
            Highlighting.ChangeHighlightColour(TalsatecColours.Colours.Yellow, functions.selectedHighlightRects);
            // Hiding comes after the call, so the pop-up stays visible if ChangeHighlightColour
            // throws.
            optionsPanel.Visible = false;
        }

        private void GreenColourButton_Click(object sender, EventArgs e)
        {
            Highlighting.ChangeHighlightColour(TalsatecColours.Colours.Green, functions.selectedHighlightRects);
            optionsPanel.Visible = false;
        }

        private void BlueColourButton_Click(object sender, EventArgs e)
        {
            Highlighting.ChangeHighlightColour(TalsatecColours.Colours.Blue, functions.selectedHighlightRects);
            optionsPanel.Visible = false;
        }

        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            // Unlike the colour buttons, this passes no selection; DeleteHighlight works out what
            // to remove by itself.
            Highlighting.DeleteHighlight();
            optionsPanel.Visible = false;
        }

        #endregion

        /// <summary>
        /// Despite its name this handler is wired to KeyPress, so it gets KeyPressEventArgs
        /// carrying the typed character.
        /// </summary>
        private void txtPageNumber_KeyDown(object sender, KeyPressEventArgs e)
        {
            // KeyPress is raised once per character, Enter arriving as '\r', so PageSelect sees
            // characters, not key codes.
            functions.PageSelect(e);
        }

        /// <summary>
        /// Wired to KeyUp, so FindTextBox already holds the new text when GetMatchingTextList runs.
        /// Shift+Return goes to the next match, because the Return test ignores Shift and runs
        /// before the Shift+F3 branch.
        /// </summary>
        private void FindTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode is Keys.Escape)
            {
                functions.ToggleFindPanel(false);
                // Marks Escape handled and suppressed so it goes no further once the panel is
                // closed.
                e.Handled = e.SuppressKeyPress = true;
                // Returning focus to the viewer lets its keys work again once the panel is hidden.
                MainPdfViewer.Focus();
            }
            else if (((e.KeyCode == Keys.F3 && !e.Shift) || e.KeyCode == Keys.Return) && FindFeaturePanel.Visible)
            {
                // PerformClick goes through the button's Click handler, so nothing happens while
                // the button is disabled.
                NextFindBtn.PerformClick();
            }
            else if (e.Shift && e.KeyCode is Keys.F3 && FindFeaturePanel.Visible)
            {
                // Shift+F3 reaches this branch only because the branch above requires no Shift for
                // F3.
                PreviousFindBtn.PerformClick();
            }
            else
                functions.GetMatchingTextList();
        }

        private void BtnCloseFindPanel_Click(object sender, EventArgs e)
        {
            // Same close steps as Escape in the text box, without the key suppression.
            functions.ToggleFindPanel(false);
            MainPdfViewer.Focus();
        }

        private void NextFindBtn_Click(object sender, EventArgs e)
        {
            // Reached both by a mouse click and by PerformClick from the key handlers.
            functions.MoveToNextMatch();
        }

        private void PreviousFindBtn_Click(object sender, EventArgs e)
        {
            // As with Next, this runs only while the button is enabled; it starts disabled in the
            // designer.
            functions.MoveToPreviousMatch();
        }

        /// <summary>
        /// Shared by the three find-panel buttons: Ctrl+F is swallowed while one of them has focus,
        /// then Escape, F3 and Shift+F3 act as in the text box, but Return is not handled here.
        /// </summary>
        private void PreviousFindBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode is Keys.F)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                //disable the ctrl+F if the user press this button.
            }

            // Tested apart from the Ctrl+F block above, which does not return. Ctrl+F matches none
            // of these branches, so nothing more happens for it.
            if (e.KeyCode is Keys.Escape)
            {
                functions.ToggleFindPanel(false);
                e.Handled = e.SuppressKeyPress = true;
                MainPdfViewer.Focus();
            }
            else if (e.KeyCode is Keys.F3 && !e.Shift && FindFeaturePanel.Visible)
                NextFindBtn.PerformClick();
            else if (e.Shift && e.KeyCode is Keys.F3 && FindFeaturePanel.Visible)
                PreviousFindBtn.PerformClick();
        }

        /// <summary>
        /// Same key rules as PreviousFindBtn_KeyDown. The button starts disabled, so it can only
        /// take focus and get keys once it is enabled.
        /// </summary>
        private void NextFindBtn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode is Keys.F)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                //disable the ctrl+F if the user press this button.
            }

            if (e.KeyCode is Keys.Escape)
            {
                functions.ToggleFindPanel(false);
                e.Handled = e.SuppressKeyPress = true;
                MainPdfViewer.Focus();
            }
            else if (e.KeyCode is Keys.F3 && !e.Shift && FindFeaturePanel.Visible)
                NextFindBtn.PerformClick();
            else if (e.Shift && e.KeyCode is Keys.F3 && FindFeaturePanel.Visible)
                PreviousFindBtn.PerformClick();
        }

        /// <summary>
        /// The close button is enabled from the start, so it can take focus and reach this handler
        /// as soon as the panel is visible.
        /// </summary>
        private void BtnCloseFindPanel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode is Keys.F)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                //disable the ctrl+F if the user press this button.
            }

            if (e.KeyCode is Keys.Escape)
            {
                functions.ToggleFindPanel(false);
                e.Handled = e.SuppressKeyPress = true;
                MainPdfViewer.Focus();
            }
            else if (e.KeyCode is Keys.F3 && !e.Shift && FindFeaturePanel.Visible)
                NextFindBtn.PerformClick();
            else if (e.Shift && e.KeyCode is Keys.F3 && FindFeaturePanel.Visible)
                PreviousFindBtn.PerformClick();
        }

        private void TxtPageNumber_Click(object sender, EventArgs e)
        {
            // Selecting the whole number lets the next keystrokes replace it.
            txtPageNumber.SelectAll();
        }

        private void ThumbnailPdfViewer_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down step the side viewer's CurrentIndex by one, scroll it to that page, then
            // call UpdatePdfPages(false), as a click does.
            if (e.KeyCode is Keys.Down)
            {
                // The index changes before ScrollToPage, so the scroll uses the new value. In a
                // ten-page document, index 3 becomes 4 and the fifth page is shown.
                ThumbnailPdfViewer.CurrentIndex++;
                ThumbnailPdfViewer.ScrollToPage(ThumbnailPdfViewer.CurrentIndex);
                functions.UpdatePdfPages(false);
            }
            else if (e.KeyCode is Keys.Up)
            {
                ThumbnailPdfViewer.CurrentIndex--;
                ThumbnailPdfViewer.ScrollToPage(ThumbnailPdfViewer.CurrentIndex);
                functions.UpdatePdfPages(false);
            }
        }

        private void ThumbnailPdfViewer_Click(object sender, EventArgs e)
        {
            // The same call as the Up and Down keys make, with false.
            functions.UpdatePdfPages(false);
        }

        private void ThumbnailPdfViewer_Scroll(object sender, ScrollEventArgs e)
        {
            // Whenever the side viewer scrolls, its index is reset to the main viewer's.
            ThumbnailPdfViewer.CurrentIndex = MainPdfViewer.CurrentIndex;
        }
        /// <summary>
        /// Designer layout. FindFeaturePanel and optionsPanel are added before MainPdfViewer, so
        /// they sit in front of it. FindTextBox's handler is attached to KeyUp and txtPageNumber's
        /// to KeyPress, and the trackbar's ValueChanged is attached only after its value is set.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ToolStrip = new System.Windows.Forms.ToolStrip();
            this.ToolStripOpen = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSave = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripZoomIn = new System.Windows.Forms.ToolStripButton();
            this.ToolStripZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripPrint = new System.Windows.Forms.ToolStripButton();
            this.ToolStripCopy = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMouseSelect = new System.Windows.Forms.ToolStripButton();
            this.ToolStripMouseHand = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripType = new System.Windows.Forms.ToolStripButton();
            this.ToolStripHighYellow = new System.Windows.Forms.ToolStripButton();
            this.ToolStripHighGreen = new System.Windows.Forms.ToolStripButton();
            this.ToolStripHighBlue = new System.Windows.Forms.ToolStripButton();
            this.BtnDeleteHighlight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripHelp = new System.Windows.Forms.ToolStripButton();
            this.ToolMenuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolOptionsColour = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolMenu = new System.Windows.Forms.MenuStrip();
            this.ToolMenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFileSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolFilePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFileSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFileSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolEditSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolMenuView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewC = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewCC = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewPageNav = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolPageNavFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolPageNavPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolPageNavNext = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolPageNavLast = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolPageNavGoTo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolViewPageDis = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewPageDisSingle = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewPageDisTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewZoom = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewZoomWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewZoomHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewZoomSize = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolViewShow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewShowBookmarks = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolViewShowThumbnail = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolHelpManual = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.panControls = new System.Windows.Forms.Panel();
            this.panControlLeft = new System.Windows.Forms.Panel();
            this.lblPageNumber = new System.Windows.Forms.Label();
            this.txtPageNumber = new System.Windows.Forms.TextBox();
            this.lblPage = new System.Windows.Forms.Label();
            this.panControlMiddle = new System.Windows.Forms.Panel();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnPreviousPage = new System.Windows.Forms.Button();
            this.panControlRight = new System.Windows.Forms.Panel();
            this.trkVolume = new System.Windows.Forms.TrackBar();
            this.picVolume = new System.Windows.Forms.PictureBox();
            this.ThumbnailPdfViewer = new Patagames.Pdf.Net.Controls.WinForms.PdfViewer();
            this.optionsPanel = new System.Windows.Forms.Panel();
            this.BlueColourButton = new System.Windows.Forms.Button();
            this.GreenColourButton = new System.Windows.Forms.Button();
            this.YellowColourButton = new System.Windows.Forms.Button();
            this.ButtonDelete = new System.Windows.Forms.Button();
            this.FindFeaturePanel = new System.Windows.Forms.Panel();
            this.btnCloseFindPanel = new System.Windows.Forms.Button();
            this.NextFindBtn = new System.Windows.Forms.Button();
            this.PreviousFindBtn = new System.Windows.Forms.Button();
            this.MatchedTextCountLbl = new System.Windows.Forms.Label();
            this.FindTextBox = new System.Windows.Forms.TextBox();
            this.FindPanelLbl = new System.Windows.Forms.Label();
            this.MainPdfViewer = new CalvaFen.PdfViewerControl();
            this.bookmarksViewer = new Patagames.Pdf.Net.Controls.WinForms.BookmarksViewer(this.components);
            this.ToolStrip.SuspendLayout();
            this.ToolMenu.SuspendLayout();
            this.panControls.SuspendLayout();
            this.panControlLeft.SuspendLayout();
            this.panControlMiddle.SuspendLayout();
            this.panControlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVolume)).BeginInit();
            this.optionsPanel.SuspendLayout();
            this.FindFeaturePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolStrip
            // 
            this.ToolStrip.GripMargin = new System.Windows.Forms.Padding(5, 2, 2, 2);
            this.ToolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripOpen,
            this.ToolStripSave,
            this.ToolStripSep1,
            this.ToolStripZoomIn,
            this.ToolStripZoomOut,
            this.toolStripSeparator1,
            this.ToolStripPrint,
            this.ToolStripCopy,
            this.ToolStripSep2,
            this.ToolStripMouseSelect,
            this.ToolStripMouseHand,
            this.ToolStripSep3,
            this.ToolStripType,
            this.ToolStripHighYellow,
            this.ToolStripHighGreen,
            this.ToolStripHighBlue,
            this.BtnDeleteHighlight,
            this.toolStripSeparator6,
            this.ToolStripHelp});
            this.ToolStrip.Location = new System.Drawing.Point(0, 24);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Size = new System.Drawing.Size(776, 27);
            this.ToolStrip.Stretch = true;
            this.ToolStrip.TabIndex = 1;
            // 
            // ToolStripOpen
            // 
            this.ToolStripOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripOpen.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripOpen.Image")));
            this.ToolStripOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripOpen.Name = "ToolStripOpen";
            this.ToolStripOpen.Size = new System.Drawing.Size(24, 24);
            this.ToolStripOpen.Text = "&Open";
            this.ToolStripOpen.ToolTipText = "Open your PDF file here.";
            this.ToolStripOpen.Click += new System.EventHandler(this.ToolOpen_Click);
            // 
            // ToolStripSave
            // 
            this.ToolStripSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripSave.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripSave.Image")));
            this.ToolStripSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripSave.Name = "ToolStripSave";
            this.ToolStripSave.Size = new System.Drawing.Size(24, 24);
            this.ToolStripSave.Text = "toolStripButton1";
            this.ToolStripSave.ToolTipText = "Save your changes to the PDF";
            this.ToolStripSave.Click += new System.EventHandler(this.ToolStripSave_Click);
            // 
            // ToolStripSep1
            // 
            this.ToolStripSep1.Name = "ToolStripSep1";
            this.ToolStripSep1.Size = new System.Drawing.Size(6, 27);
            // 
            // ToolStripZoomIn
            // 
            this.ToolStripZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripZoomIn.Image")));
            this.ToolStripZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripZoomIn.Name = "ToolStripZoomIn";
            this.ToolStripZoomIn.Size = new System.Drawing.Size(24, 24);
            this.ToolStripZoomIn.Tag = "5";
            this.ToolStripZoomIn.Text = "Zoom In";
            this.ToolStripZoomIn.ToolTipText = "Zoom In your PDF.";
            this.ToolStripZoomIn.Click += new System.EventHandler(this.ToolZoomIn_Click);
            // 
            // ToolStripZoomOut
            // 
            this.ToolStripZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripZoomOut.Image")));
            this.ToolStripZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripZoomOut.Name = "ToolStripZoomOut";
            this.ToolStripZoomOut.Size = new System.Drawing.Size(24, 24);
            this.ToolStripZoomOut.Tag = "6";
            this.ToolStripZoomOut.Text = "Zoom Out";
            this.ToolStripZoomOut.ToolTipText = "Zoom Out your PDF.";
            this.ToolStripZoomOut.Click += new System.EventHandler(this.ToolZoomOut_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // ToolStripPrint
            // 
            this.ToolStripPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripPrint.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripPrint.Image")));
            this.ToolStripPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripPrint.Name = "ToolStripPrint";
            this.ToolStripPrint.Size = new System.Drawing.Size(24, 24);
            this.ToolStripPrint.Text = "&Print";
            this.ToolStripPrint.ToolTipText = "Print your PDF.";
            this.ToolStripPrint.Click += new System.EventHandler(this.ToolPrint_Click);
            // 
            // ToolStripCopy
            // 
            this.ToolStripCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripCopy.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripCopy.Image")));
            this.ToolStripCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripCopy.Name = "ToolStripCopy";
            this.ToolStripCopy.Size = new System.Drawing.Size(24, 24);
            this.ToolStripCopy.Text = "&Copy";
            this.ToolStripCopy.ToolTipText = "Copy selected text.";
            this.ToolStripCopy.Click += new System.EventHandler(this.ToolCopy_Click);
            // 
            // ToolStripSep2
            // 
            this.ToolStripSep2.Name = "ToolStripSep2";
            this.ToolStripSep2.Size = new System.Drawing.Size(6, 27);
            // 
            // ToolStripMouseSelect
            // 
            this.ToolStripMouseSelect.CheckOnClick = true;
            this.ToolStripMouseSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripMouseSelect.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMouseSelect.Image")));
            this.ToolStripMouseSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripMouseSelect.Name = "ToolStripMouseSelect";
            this.ToolStripMouseSelect.Size = new System.Drawing.Size(24, 24);
            this.ToolStripMouseSelect.Text = "toolStripButton1";
            this.ToolStripMouseSelect.ToolTipText = "Use the select cursor.";
            this.ToolStripMouseSelect.Click += new System.EventHandler(this.ToolStripMouseSelect_Click);
            // 
            // ToolStripMouseHand
            // 
            this.ToolStripMouseHand.CheckOnClick = true;
            this.ToolStripMouseHand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripMouseHand.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripMouseHand.Image")));
            this.ToolStripMouseHand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripMouseHand.Name = "ToolStripMouseHand";
            this.ToolStripMouseHand.Size = new System.Drawing.Size(24, 24);
            this.ToolStripMouseHand.Text = "toolStripButton2";
            this.ToolStripMouseHand.ToolTipText = "Use the hand cursor.";
            this.ToolStripMouseHand.Click += new System.EventHandler(this.ToolStripMouseHand_Click);
            // 
            // ToolStripSep3
            // 
            this.ToolStripSep3.Name = "ToolStripSep3";
            this.ToolStripSep3.Size = new System.Drawing.Size(6, 27);
            // 
            // ToolStripType
            // 
            this.ToolStripType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripType.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripType.Image")));
            this.ToolStripType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripType.Name = "ToolStripType";
            this.ToolStripType.Size = new System.Drawing.Size(24, 24);
            this.ToolStripType.Text = "toolStripButton3";
            this.ToolStripType.ToolTipText = "Add text annotations to the PDF.";
            this.ToolStripType.Click += new System.EventHandler(this.ToolStripType_Click);
            // 
            // ToolStripHighYellow
            // 
            this.ToolStripHighYellow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripHighYellow.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripHighYellow.Image")));
            this.ToolStripHighYellow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripHighYellow.Name = "ToolStripHighYellow";
            this.ToolStripHighYellow.Size = new System.Drawing.Size(24, 24);
            this.ToolStripHighYellow.Text = "toolStripButton4";
            this.ToolStripHighYellow.ToolTipText = "Highlight the selected text in yellow.";
            this.ToolStripHighYellow.Click += new System.EventHandler(this.ToolStripHighYellow_Click);
            // 
            // ToolStripHighGreen
            // 
            this.ToolStripHighGreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripHighGreen.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripHighGreen.Image")));
            this.ToolStripHighGreen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripHighGreen.Name = "ToolStripHighGreen";
            this.ToolStripHighGreen.Size = new System.Drawing.Size(24, 24);
            this.ToolStripHighGreen.Text = "toolStripButton5";
            this.ToolStripHighGreen.ToolTipText = "Highlight the selected text in green.";
            this.ToolStripHighGreen.Click += new System.EventHandler(this.ToolStripHighGreen_Click);
            // 
            // ToolStripHighBlue
            // 
            this.ToolStripHighBlue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripHighBlue.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripHighBlue.Image")));
            this.ToolStripHighBlue.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripHighBlue.Name = "ToolStripHighBlue";
            this.ToolStripHighBlue.Size = new System.Drawing.Size(24, 24);
            this.ToolStripHighBlue.Text = "toolStripButton6";
            this.ToolStripHighBlue.ToolTipText = "Highlight the selected text in blue.";
            this.ToolStripHighBlue.Click += new System.EventHandler(this.ToolStripHighBlue_Click);
            // 
            // BtnDeleteHighlight
            // 
            this.BtnDeleteHighlight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtnDeleteHighlight.Enabled = false;
            this.BtnDeleteHighlight.Image = ((System.Drawing.Image)(resources.GetObject("BtnDeleteHighlight.Image")));
            this.BtnDeleteHighlight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtnDeleteHighlight.Name = "BtnDeleteHighlight";
            this.BtnDeleteHighlight.Size = new System.Drawing.Size(24, 24);
            this.BtnDeleteHighlight.Text = "Delete Selected Highlight.";
            this.BtnDeleteHighlight.Click += new System.EventHandler(this.DeleteHighlight_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 27);
            // 
            // ToolStripHelp
            // 
            this.ToolStripHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripHelp.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripHelp.Image")));
            this.ToolStripHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripHelp.Name = "ToolStripHelp";
            this.ToolStripHelp.Size = new System.Drawing.Size(24, 24);
            this.ToolStripHelp.Text = "He&lp";
            this.ToolStripHelp.ToolTipText = "Load the manual in your browser.";
            this.ToolStripHelp.Click += new System.EventHandler(this.ToolHelp_Click);
            // 
            // ToolMenuOptions
            // 
            this.ToolMenuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolOptionsColour});
            this.ToolMenuOptions.Name = "ToolMenuOptions";
            this.ToolMenuOptions.Size = new System.Drawing.Size(61, 20);
            this.ToolMenuOptions.Text = "&Options";
            // 
            // ToolOptionsColour
            // 
            this.ToolOptionsColour.Name = "ToolOptionsColour";
            this.ToolOptionsColour.Size = new System.Drawing.Size(209, 22);
            this.ToolOptionsColour.Text = "&Reading Highlight Colour";
            this.ToolOptionsColour.Click += new System.EventHandler(this.ToolOptionsColour_Click);
            // 
            // ToolMenu
            // 
            this.ToolMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolMenuFile,
            this.ToolMenuEdit,
            this.ToolMenuView,
            this.ToolMenuOptions,
            this.ToolMenuHelp});
            this.ToolMenu.Location = new System.Drawing.Point(0, 0);
            this.ToolMenu.Name = "ToolMenu";
            this.ToolMenu.Size = new System.Drawing.Size(776, 24);
            this.ToolMenu.TabIndex = 0;
            this.ToolMenu.Text = "menuStrip1";
            // 
            // ToolMenuFile
            // 
            this.ToolMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolFileOpen,
            this.ToolFileSep1,
            this.ToolFileSave,
            this.ToolFileSaveAs,
            this.ToolFileSep2,
            this.ToolFilePrint,
            this.ToolFileSep3,
            this.ToolFileClose,
            this.ToolFileSep4,
            this.ToolFileExit});
            this.ToolMenuFile.Name = "ToolMenuFile";
            this.ToolMenuFile.Size = new System.Drawing.Size(37, 20);
            this.ToolMenuFile.Text = "&File";
            // 
            // ToolFileOpen
            // 
            this.ToolFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolFileOpen.Name = "ToolFileOpen";
            this.ToolFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            this.ToolFileOpen.Size = new System.Drawing.Size(186, 22);
            this.ToolFileOpen.Text = "&Open";
            this.ToolFileOpen.Click += new System.EventHandler(this.ToolFileOpen_Click);
            // 
            // ToolFileSep1
            // 
            this.ToolFileSep1.Name = "ToolFileSep1";
            this.ToolFileSep1.Size = new System.Drawing.Size(183, 6);
            // 
            // ToolFileSave
            // 
            this.ToolFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolFileSave.Name = "ToolFileSave";
            this.ToolFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.ToolFileSave.Size = new System.Drawing.Size(186, 22);
            this.ToolFileSave.Text = "&Save";
            this.ToolFileSave.Click += new System.EventHandler(this.ToolFileSave_Click);
            // 
            // ToolFileSaveAs
            // 
            this.ToolFileSaveAs.Name = "ToolFileSaveAs";
            this.ToolFileSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.ToolFileSaveAs.Size = new System.Drawing.Size(186, 22);
            this.ToolFileSaveAs.Text = "Save &As";
            this.ToolFileSaveAs.Click += new System.EventHandler(this.ToolFileSaveAs_Click);
            // 
            // ToolFileSep2
            // 
            this.ToolFileSep2.Name = "ToolFileSep2";
            this.ToolFileSep2.Size = new System.Drawing.Size(183, 6);
            // 
            // ToolFilePrint
            // 
            this.ToolFilePrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolFilePrint.Name = "ToolFilePrint";
            this.ToolFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.ToolFilePrint.Size = new System.Drawing.Size(186, 22);
            this.ToolFilePrint.Text = "&Print";
            this.ToolFilePrint.Click += new System.EventHandler(this.ToolFilePrint_Click);
            // 
            // ToolFileSep3
            // 
            this.ToolFileSep3.Name = "ToolFileSep3";
            this.ToolFileSep3.Size = new System.Drawing.Size(183, 6);
            // 
            // ToolFileClose
            // 
            this.ToolFileClose.Name = "ToolFileClose";
            this.ToolFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control)));
            this.ToolFileClose.Size = new System.Drawing.Size(186, 22);
            this.ToolFileClose.Text = "&Close";
            this.ToolFileClose.Click += new System.EventHandler(this.ToolFileClose_Click);
            // 
            // ToolFileSep4
            // 
            this.ToolFileSep4.Name = "ToolFileSep4";
            this.ToolFileSep4.Size = new System.Drawing.Size(183, 6);
            // 
            // ToolFileExit
            // 
            this.ToolFileExit.Name = "ToolFileExit";
            this.ToolFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Q | System.Windows.Forms.Keys.Control)));
            this.ToolFileExit.Size = new System.Drawing.Size(186, 22);
            this.ToolFileExit.Text = "E&xit";
            this.ToolFileExit.Click += new System.EventHandler(this.ToolFileExit_Click);
            // 
            // ToolMenuEdit
            // 
            this.ToolMenuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolEditCopy,
            this.ToolEditSep1,
            this.ToolEditSelectAll});
            this.ToolMenuEdit.Name = "ToolMenuEdit";
            this.ToolMenuEdit.Size = new System.Drawing.Size(39, 20);
            this.ToolMenuEdit.Text = "&Edit";
            // 
            // ToolEditCopy
            // 
            this.ToolEditCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolEditCopy.Name = "ToolEditCopy";
            this.ToolEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.ToolEditCopy.Size = new System.Drawing.Size(164, 22);
            this.ToolEditCopy.Text = "&Copy";
            this.ToolEditCopy.Click += new System.EventHandler(this.ToolEditCopy_Click);
            // 
            // ToolEditSep1
            // 
            this.ToolEditSep1.Name = "ToolEditSep1";
            this.ToolEditSep1.Size = new System.Drawing.Size(161, 6);
            // 
            // ToolEditSelectAll
            // 
            this.ToolEditSelectAll.Name = "ToolEditSelectAll";
            this.ToolEditSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
            this.ToolEditSelectAll.Size = new System.Drawing.Size(164, 22);
            this.ToolEditSelectAll.Text = "Select &All";
            this.ToolEditSelectAll.Click += new System.EventHandler(this.ToolEditSelectAll_Click);
            // 
            // ToolMenuView
            // 
            this.ToolMenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolViewRotate,
            this.ToolViewPageNav,
            this.ToolViewSep1,
            this.ToolViewPageDis,
            this.ToolViewZoom,
            this.ToolViewSep2,
            this.ToolViewShow});
            this.ToolMenuView.Name = "ToolMenuView";
            this.ToolMenuView.Size = new System.Drawing.Size(44, 20);
            this.ToolMenuView.Text = "&View";
            // 
            // ToolViewRotate
            // 
            this.ToolViewRotate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolViewC,
            this.ToolViewCC});
            this.ToolViewRotate.Name = "ToolViewRotate";
            this.ToolViewRotate.Size = new System.Drawing.Size(161, 22);
            this.ToolViewRotate.Tag = "";
            this.ToolViewRotate.Text = "&Rotate View";
            // 
            // ToolViewC
            // 
            this.ToolViewC.Name = "ToolViewC";
            this.ToolViewC.Size = new System.Drawing.Size(168, 22);
            this.ToolViewC.Tag = "";
            this.ToolViewC.Text = "&Clockwise";
            this.ToolViewC.Click += new System.EventHandler(this.ToolViewC_Click);
            // 
            // ToolViewCC
            // 
            this.ToolViewCC.Name = "ToolViewCC";
            this.ToolViewCC.Size = new System.Drawing.Size(168, 22);
            this.ToolViewCC.Tag = "";
            this.ToolViewCC.Text = "&Counterclockwise";
            this.ToolViewCC.Click += new System.EventHandler(this.ToolViewCC_Click);
            // 
            // ToolViewPageNav
            // 
            this.ToolViewPageNav.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolPageNavFirst,
            this.ToolPageNavPrevious,
            this.ToolPageNavNext,
            this.ToolPageNavLast,
            this.ToolPageNavGoTo});
            this.ToolViewPageNav.Name = "ToolViewPageNav";
            this.ToolViewPageNav.Size = new System.Drawing.Size(161, 22);
            this.ToolViewPageNav.Tag = "";
            this.ToolViewPageNav.Text = "Page &Navigation";
            // 
            // ToolPageNavFirst
            // 
            this.ToolPageNavFirst.Name = "ToolPageNavFirst";
            this.ToolPageNavFirst.Size = new System.Drawing.Size(148, 22);
            this.ToolPageNavFirst.Tag = "";
            this.ToolPageNavFirst.Text = "&First Page";
            this.ToolPageNavFirst.Click += new System.EventHandler(this.ToolPageNavFirst_Click);
            // 
            // ToolPageNavPrevious
            // 
            this.ToolPageNavPrevious.Name = "ToolPageNavPrevious";
            this.ToolPageNavPrevious.Size = new System.Drawing.Size(148, 22);
            this.ToolPageNavPrevious.Tag = "";
            this.ToolPageNavPrevious.Text = "&Previous Page";
            this.ToolPageNavPrevious.Click += new System.EventHandler(this.ToolPageNavPrevious_Click);
            // 
            // ToolPageNavNext
            // 
            this.ToolPageNavNext.Name = "ToolPageNavNext";
            this.ToolPageNavNext.Size = new System.Drawing.Size(148, 22);
            this.ToolPageNavNext.Tag = "";
            this.ToolPageNavNext.Text = "&Next Page";
            this.ToolPageNavNext.Click += new System.EventHandler(this.ToolPageNavNext_Click);
            // 
            // ToolPageNavLast
            // 
            this.ToolPageNavLast.Name = "ToolPageNavLast";
            this.ToolPageNavLast.Size = new System.Drawing.Size(148, 22);
            this.ToolPageNavLast.Tag = "";
            this.ToolPageNavLast.Text = "&Last Page";
            this.ToolPageNavLast.Click += new System.EventHandler(this.ToolPageNavLast_Click);
            // 
            // ToolPageNavGoTo
            // 
            this.ToolPageNavGoTo.Name = "ToolPageNavGoTo";
            this.ToolPageNavGoTo.Size = new System.Drawing.Size(148, 22);
            this.ToolPageNavGoTo.Tag = "";
            this.ToolPageNavGoTo.Text = "&Go To Page..";
            this.ToolPageNavGoTo.Click += new System.EventHandler(this.ToolPageNavGoTo_Click);
            // 
            // ToolViewSep1
            // 
            this.ToolViewSep1.Name = "ToolViewSep1";
            this.ToolViewSep1.Size = new System.Drawing.Size(158, 6);
            this.ToolViewSep1.Tag = "";
            // 
            // ToolViewPageDis
            // 
            this.ToolViewPageDis.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolViewPageDisSingle,
            this.ToolViewPageDisTwo});
            this.ToolViewPageDis.Name = "ToolViewPageDis";
            this.ToolViewPageDis.Size = new System.Drawing.Size(161, 22);
            this.ToolViewPageDis.Tag = "";
            this.ToolViewPageDis.Text = "Page &Display";
            // 
            // ToolViewPageDisSingle
            // 
            this.ToolViewPageDisSingle.Name = "ToolViewPageDisSingle";
            this.ToolViewPageDisSingle.Size = new System.Drawing.Size(163, 22);
            this.ToolViewPageDisSingle.Tag = "";
            this.ToolViewPageDisSingle.Text = "&Single Page View";
            this.ToolViewPageDisSingle.Click += new System.EventHandler(this.ToolViewPageDisSingle_Click);
            // 
            // ToolViewPageDisTwo
            // 
            this.ToolViewPageDisTwo.Name = "ToolViewPageDisTwo";
            this.ToolViewPageDisTwo.Size = new System.Drawing.Size(163, 22);
            this.ToolViewPageDisTwo.Tag = "";
            this.ToolViewPageDisTwo.Text = "&Two Page View";
            this.ToolViewPageDisTwo.Click += new System.EventHandler(this.ToolViewPageDisTwo_Click);
            // 
            // ToolViewZoom
            // 
            this.ToolViewZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolViewZoomWidth,
            this.ToolViewZoomHeight,
            this.ToolViewZoomSize});
            this.ToolViewZoom.Name = "ToolViewZoom";
            this.ToolViewZoom.Size = new System.Drawing.Size(161, 22);
            this.ToolViewZoom.Tag = "";
            this.ToolViewZoom.Text = "&Zoom";
            // 
            // ToolViewZoomWidth
            // 
            this.ToolViewZoomWidth.Name = "ToolViewZoomWidth";
            this.ToolViewZoomWidth.Size = new System.Drawing.Size(126, 22);
            this.ToolViewZoomWidth.Tag = "";
            this.ToolViewZoomWidth.Text = "Fit &Width";
            this.ToolViewZoomWidth.Click += new System.EventHandler(this.ToolViewZoomWidth_Click);
            // 
            // ToolViewZoomHeight
            // 
            this.ToolViewZoomHeight.Name = "ToolViewZoomHeight";
            this.ToolViewZoomHeight.Size = new System.Drawing.Size(126, 22);
            this.ToolViewZoomHeight.Tag = "";
            this.ToolViewZoomHeight.Text = "Fit &Height";
            this.ToolViewZoomHeight.Click += new System.EventHandler(this.ToolViewZoomHeight_Click);
            // 
            // ToolViewZoomSize
            // 
            this.ToolViewZoomSize.Name = "ToolViewZoomSize";
            this.ToolViewZoomSize.Size = new System.Drawing.Size(126, 22);
            this.ToolViewZoomSize.Tag = "";
            this.ToolViewZoomSize.Text = "Fit &Size";
            this.ToolViewZoomSize.Click += new System.EventHandler(this.ToolViewZoomSize_Click);
            // 
            // ToolViewSep2
            // 
            this.ToolViewSep2.Name = "ToolViewSep2";
            this.ToolViewSep2.Size = new System.Drawing.Size(158, 6);
            // 
            // ToolViewShow
            // 
            this.ToolViewShow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolViewShowBookmarks,
            this.ToolViewShowThumbnail});
            this.ToolViewShow.Name = "ToolViewShow";
            this.ToolViewShow.Size = new System.Drawing.Size(161, 22);
            this.ToolViewShow.Text = "&Show";
            // 
            // ToolViewShowBookmarks
            // 
            this.ToolViewShowBookmarks.Name = "ToolViewShowBookmarks";
            this.ToolViewShowBookmarks.Size = new System.Drawing.Size(168, 22);
            this.ToolViewShowBookmarks.Text = "Show &Bookmarks";
            this.ToolViewShowBookmarks.Click += new System.EventHandler(this.ToolViewBookmarks_Click);
            // 
            // ToolViewShowThumbnail
            // 
            this.ToolViewShowThumbnail.Name = "ToolViewShowThumbnail";
            this.ToolViewShowThumbnail.Size = new System.Drawing.Size(168, 22);
            this.ToolViewShowThumbnail.Text = "Show &Thumbnails";
            this.ToolViewShowThumbnail.Click += new System.EventHandler(this.ToolViewThumbnail_Click);
            // 
            // ToolMenuHelp
            // 
            this.ToolMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolHelpManual,
            this.ToolHelpAbout});
            this.ToolMenuHelp.Name = "ToolMenuHelp";
            this.ToolMenuHelp.Size = new System.Drawing.Size(44, 20);
            this.ToolMenuHelp.Text = "&Help";
            // 
            // ToolHelpManual
            // 
            this.ToolHelpManual.Name = "ToolHelpManual";
            this.ToolHelpManual.Size = new System.Drawing.Size(114, 22);
            this.ToolHelpManual.Tag = "";
            this.ToolHelpManual.Text = "&Manual";
            this.ToolHelpManual.Click += new System.EventHandler(this.ToolHelpManual_Click);
            // 
            // ToolHelpAbout
            // 
            this.ToolHelpAbout.Name = "ToolHelpAbout";
            this.ToolHelpAbout.Size = new System.Drawing.Size(114, 22);
            this.ToolHelpAbout.Tag = "";
            this.ToolHelpAbout.Text = "&About";
            this.ToolHelpAbout.Click += new System.EventHandler(this.ToolHelpAbout_Click);
            // 
            // panControls
            // 
            this.panControls.Controls.Add(this.panControlLeft);
            this.panControls.Controls.Add(this.panControlMiddle);
            this.panControls.Controls.Add(this.panControlRight);
            this.panControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panControls.Location = new System.Drawing.Point(0, 266);
            this.panControls.Name = "panControls";
            this.panControls.Size = new System.Drawing.Size(776, 51);
            this.panControls.TabIndex = 11;
            // 
            // panControlLeft
            // 
            this.panControlLeft.AutoSize = true;
            this.panControlLeft.Controls.Add(this.lblPageNumber);
            this.panControlLeft.Controls.Add(this.txtPageNumber);
            this.panControlLeft.Controls.Add(this.lblPage);
            this.panControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panControlLeft.Location = new System.Drawing.Point(0, 0);
            this.panControlLeft.Name = "panControlLeft";
            this.panControlLeft.Size = new System.Drawing.Size(141, 51);
            this.panControlLeft.TabIndex = 0;
            // 
            // lblPageNumber
            // 
            this.lblPageNumber.Location = new System.Drawing.Point(92, 0);
            this.lblPageNumber.Name = "lblPageNumber";
            this.lblPageNumber.Size = new System.Drawing.Size(46, 51);
            this.lblPageNumber.TabIndex = 2;
            this.lblPageNumber.Text = "/ 1";
            this.lblPageNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtPageNumber
            // 
            this.txtPageNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPageNumber.Location = new System.Drawing.Point(44, 16);
            this.txtPageNumber.Name = "txtPageNumber";
            this.txtPageNumber.Size = new System.Drawing.Size(46, 20);
            this.txtPageNumber.TabIndex = 1;
            this.txtPageNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtPageNumber.Click += new System.EventHandler(this.TxtPageNumber_Click);
            this.txtPageNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPageNumber_KeyDown);
            // 
            // lblPage
            // 
            this.lblPage.Location = new System.Drawing.Point(0, 0);
            this.lblPage.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.lblPage.Name = "lblPage";
            this.lblPage.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblPage.Size = new System.Drawing.Size(40, 51);
            this.lblPage.TabIndex = 0;
            this.lblPage.Text = "Page";
            this.lblPage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panControlMiddle
            // 
            this.panControlMiddle.AutoSize = true;
            this.panControlMiddle.Controls.Add(this.btnNextPage);
            this.panControlMiddle.Controls.Add(this.btnStop);
            this.panControlMiddle.Controls.Add(this.btnPlay);
            this.panControlMiddle.Controls.Add(this.btnPreviousPage);
            this.panControlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panControlMiddle.Location = new System.Drawing.Point(0, 0);
            this.panControlMiddle.Name = "panControlMiddle";
            this.panControlMiddle.Size = new System.Drawing.Size(634, 51);
            this.panControlMiddle.TabIndex = 1;
            // 
            // btnNextPage
            // 
            this.btnNextPage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnNextPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNextPage.BackgroundImage")));
            this.btnNextPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnNextPage.Location = new System.Drawing.Point(377, 3);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(50, 46);
            this.btnNextPage.TabIndex = 3;
            this.btnNextPage.UseVisualStyleBackColor = true;
            this.btnNextPage.Click += new System.EventHandler(this.BtnNextPage_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnStop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnStop.BackgroundImage")));
            this.btnStop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnStop.Location = new System.Drawing.Point(327, 3);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(50, 46);
            this.btnStop.TabIndex = 2;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnPlay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPlay.BackgroundImage")));
            this.btnPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPlay.Location = new System.Drawing.Point(277, 3);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(50, 46);
            this.btnPlay.TabIndex = 1;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.BtnPlay_Click);
            // 
            // btnPreviousPage
            // 
            this.btnPreviousPage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnPreviousPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPreviousPage.BackgroundImage")));
            this.btnPreviousPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnPreviousPage.Location = new System.Drawing.Point(227, 3);
            this.btnPreviousPage.Name = "btnPreviousPage";
            this.btnPreviousPage.Size = new System.Drawing.Size(50, 46);
            this.btnPreviousPage.TabIndex = 0;
            this.btnPreviousPage.UseVisualStyleBackColor = true;
            this.btnPreviousPage.Click += new System.EventHandler(this.BtnPreviousPage_Click);
            // 
            // panControlRight
            // 
            this.panControlRight.Controls.Add(this.trkVolume);
            this.panControlRight.Controls.Add(this.picVolume);
            this.panControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panControlRight.Location = new System.Drawing.Point(634, 0);
            this.panControlRight.Name = "panControlRight";
            this.panControlRight.Size = new System.Drawing.Size(142, 51);
            this.panControlRight.TabIndex = 2;
            // 
            // trkVolume
            // 
            this.trkVolume.LargeChange = 20;
            this.trkVolume.Location = new System.Drawing.Point(13, 3);
            this.trkVolume.Maximum = 100;
            this.trkVolume.Name = "trkVolume";
            this.trkVolume.Size = new System.Drawing.Size(127, 45);
            this.trkVolume.SmallChange = 20;
            this.trkVolume.TabIndex = 0;
            this.trkVolume.TickFrequency = 5;
            this.trkVolume.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.trkVolume.Value = 100;
            this.trkVolume.ValueChanged += new System.EventHandler(this.TrkVolume_ValueChanged);
            // 
            // picVolume
            // 
            this.picVolume.Dock = System.Windows.Forms.DockStyle.Left;
            this.picVolume.Image = ((System.Drawing.Image)(resources.GetObject("picVolume.Image")));
            this.picVolume.InitialImage = ((System.Drawing.Image)(resources.GetObject("picVolume.InitialImage")));
            this.picVolume.Location = new System.Drawing.Point(0, 0);
            this.picVolume.Name = "picVolume";
            this.picVolume.Size = new System.Drawing.Size(13, 51);
            this.picVolume.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picVolume.TabIndex = 4;
            this.picVolume.TabStop = false;
            // 
            // ThumbnailPdfViewer
            // 
            this.ThumbnailPdfViewer.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ThumbnailPdfViewer.CurrentIndex = -1;
            this.ThumbnailPdfViewer.CurrentPageHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(70)))), ((int)(((byte)(130)))), ((int)(((byte)(180)))));
            this.ThumbnailPdfViewer.Dock = System.Windows.Forms.DockStyle.Left;
            this.ThumbnailPdfViewer.Document = null;
            this.ThumbnailPdfViewer.FormHighlightColor = System.Drawing.Color.Transparent;
            this.ThumbnailPdfViewer.FormsBlendMode = Patagames.Pdf.Enums.BlendTypes.FXDIB_BLEND_MULTIPLY;
            this.ThumbnailPdfViewer.LoadingIconText = "Loading...";
            this.ThumbnailPdfViewer.Location = new System.Drawing.Point(245, 51);
            this.ThumbnailPdfViewer.MouseMode = Patagames.Pdf.Net.Controls.WinForms.MouseModes.Default;
            this.ThumbnailPdfViewer.Name = "ThumbnailPdfViewer";
            this.ThumbnailPdfViewer.OptimizedLoadThreshold = 1000;
            this.ThumbnailPdfViewer.Padding = new System.Windows.Forms.Padding(10);
            this.ThumbnailPdfViewer.PageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ThumbnailPdfViewer.PageAutoDispose = false;
            this.ThumbnailPdfViewer.PageBackColor = System.Drawing.Color.White;
            this.ThumbnailPdfViewer.PageBorderColor = System.Drawing.Color.Black;
            this.ThumbnailPdfViewer.PageMargin = new System.Windows.Forms.Padding(10);
            this.ThumbnailPdfViewer.PageSeparatorColor = System.Drawing.Color.Gray;
            this.ThumbnailPdfViewer.RenderFlags = ((Patagames.Pdf.Enums.RenderFlags)((Patagames.Pdf.Enums.RenderFlags.FPDF_LCD_TEXT | Patagames.Pdf.Enums.RenderFlags.FPDF_NO_CATCH)));
            this.ThumbnailPdfViewer.ShowCurrentPageHighlight = true;
            this.ThumbnailPdfViewer.ShowLoadingIcon = true;
            this.ThumbnailPdfViewer.ShowPageSeparator = true;
            this.ThumbnailPdfViewer.Size = new System.Drawing.Size(165, 215);
            this.ThumbnailPdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.FitWidth;
            this.ThumbnailPdfViewer.TabIndex = 3;
            this.ThumbnailPdfViewer.TextSelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(130)))), ((int)(((byte)(180)))));
            this.ThumbnailPdfViewer.TilesCount = 2;
            this.ThumbnailPdfViewer.UseProgressiveRender = true;
            this.ThumbnailPdfViewer.ViewMode = Patagames.Pdf.Net.Controls.WinForms.ViewModes.Vertical;
            this.ThumbnailPdfViewer.Visible = false;
            this.ThumbnailPdfViewer.Zoom = 1F;
            this.ThumbnailPdfViewer.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ThumbnailPdfViewer_Scroll);
            this.ThumbnailPdfViewer.Click += new System.EventHandler(this.ThumbnailPdfViewer_Click);
            this.ThumbnailPdfViewer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ThumbnailPdfViewer_KeyDown);
            // 
            // optionsPanel
            // 
            this.optionsPanel.Controls.Add(this.BlueColourButton);
            this.optionsPanel.Controls.Add(this.GreenColourButton);
            this.optionsPanel.Controls.Add(this.YellowColourButton);
            this.optionsPanel.Controls.Add(this.ButtonDelete);
            this.optionsPanel.Location = new System.Drawing.Point(251, 54);
            this.optionsPanel.Name = "optionsPanel";
            this.optionsPanel.Size = new System.Drawing.Size(137, 37);
            this.optionsPanel.TabIndex = 5;
            this.optionsPanel.Visible = false;
            // 
            // BlueColourButton
            // 
            this.BlueColourButton.AutoSize = true;
            this.BlueColourButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BlueColourButton.BackgroundImage")));
            this.BlueColourButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BlueColourButton.Location = new System.Drawing.Point(70, 5);
            this.BlueColourButton.Name = "BlueColourButton";
            this.BlueColourButton.Size = new System.Drawing.Size(26, 26);
            this.BlueColourButton.TabIndex = 2;
            this.BlueColourButton.UseVisualStyleBackColor = true;
            this.BlueColourButton.Click += new System.EventHandler(this.BlueColourButton_Click);
            // 
            // GreenColourButton
            // 
            this.GreenColourButton.AutoSize = true;
            this.GreenColourButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("GreenColourButton.BackgroundImage")));
            this.GreenColourButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.GreenColourButton.Location = new System.Drawing.Point(38, 5);
            this.GreenColourButton.Name = "GreenColourButton";
            this.GreenColourButton.Size = new System.Drawing.Size(26, 26);
            this.GreenColourButton.TabIndex = 1;
            this.GreenColourButton.UseVisualStyleBackColor = true;
            this.GreenColourButton.Click += new System.EventHandler(this.GreenColourButton_Click);
            // 
            // YellowColourButton
            // 
            this.YellowColourButton.AutoSize = true;
            this.YellowColourButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("YellowColourButton.BackgroundImage")));
            this.YellowColourButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.YellowColourButton.Location = new System.Drawing.Point(6, 5);
            this.YellowColourButton.Name = "YellowColourButton";
            this.YellowColourButton.Size = new System.Drawing.Size(26, 26);
            this.YellowColourButton.TabIndex = 0;
            this.YellowColourButton.UseVisualStyleBackColor = true;
            this.YellowColourButton.Click += new System.EventHandler(this.YellowColourButton_Click);
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.AutoSize = true;
            this.ButtonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ButtonDelete.BackgroundImage")));
            this.ButtonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ButtonDelete.Location = new System.Drawing.Point(102, 5);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(26, 26);
            this.ButtonDelete.TabIndex = 3;
            this.ButtonDelete.UseVisualStyleBackColor = true;
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // FindFeaturePanel
            // 
            this.FindFeaturePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FindFeaturePanel.Controls.Add(this.btnCloseFindPanel);
            this.FindFeaturePanel.Controls.Add(this.NextFindBtn);
            this.FindFeaturePanel.Controls.Add(this.PreviousFindBtn);
            this.FindFeaturePanel.Controls.Add(this.MatchedTextCountLbl);
            this.FindFeaturePanel.Controls.Add(this.FindTextBox);
            this.FindFeaturePanel.Controls.Add(this.FindPanelLbl);
            this.FindFeaturePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FindFeaturePanel.Location = new System.Drawing.Point(410, 218);
            this.FindFeaturePanel.Name = "FindFeaturePanel";
            this.FindFeaturePanel.Size = new System.Drawing.Size(366, 48);
            this.FindFeaturePanel.TabIndex = 16;
            this.FindFeaturePanel.Visible = false;
            // 
            // btnCloseFindPanel
            // 
            this.btnCloseFindPanel.Image = CalvaFen.Properties.Resources.FIndPanelClose;
            this.btnCloseFindPanel.Location = new System.Drawing.Point(310, 12);
            this.btnCloseFindPanel.Name = "btnCloseFindPanel";
            this.btnCloseFindPanel.Size = new System.Drawing.Size(24, 24);
            this.btnCloseFindPanel.TabIndex = 5;
            this.btnCloseFindPanel.UseVisualStyleBackColor = true;
            this.btnCloseFindPanel.Click += new System.EventHandler(this.BtnCloseFindPanel_Click);
            this.btnCloseFindPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnCloseFindPanel_KeyDown);
            // 
            // NextFindBtn
            // 
            this.NextFindBtn.AutoSize = true;
            this.NextFindBtn.Enabled = false;
            this.NextFindBtn.Image = CalvaFen.Properties.Resources.FIndPanelNext;
            this.NextFindBtn.Location = new System.Drawing.Point(274, 12);
            this.NextFindBtn.Name = "NextFindBtn";
            this.NextFindBtn.Size = new System.Drawing.Size(24, 24);
            this.NextFindBtn.TabIndex = 4;
            this.NextFindBtn.UseVisualStyleBackColor = true;
            this.NextFindBtn.Click += new System.EventHandler(this.NextFindBtn_Click);
            this.NextFindBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NextFindBtn_KeyDown);
            // 
            // PreviousFindBtn
            // 
            this.PreviousFindBtn.Enabled = false;
            this.PreviousFindBtn.Image = CalvaFen.Properties.Resources.FIndPanelPrevious;
            this.PreviousFindBtn.Location = new System.Drawing.Point(250, 12);
            this.PreviousFindBtn.Name = "PreviousFindBtn";
            this.PreviousFindBtn.Size = new System.Drawing.Size(24, 24);
            this.PreviousFindBtn.TabIndex = 3;
            this.PreviousFindBtn.UseVisualStyleBackColor = true;
            this.PreviousFindBtn.Click += new System.EventHandler(this.PreviousFindBtn_Click);
            this.PreviousFindBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PreviousFindBtn_KeyDown);
            // 
            // MatchedTextCountLbl
            // 
            this.MatchedTextCountLbl.Location = new System.Drawing.Point(190, 0);
            this.MatchedTextCountLbl.Margin = new System.Windows.Forms.Padding(0);
            this.MatchedTextCountLbl.Name = "MatchedTextCountLbl";
            this.MatchedTextCountLbl.Size = new System.Drawing.Size(48, 48);
            this.MatchedTextCountLbl.TabIndex = 2;
            this.MatchedTextCountLbl.Text = "0/0";
            this.MatchedTextCountLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FindTextBox
            // 
            this.FindTextBox.Location = new System.Drawing.Point(44, 14);
            this.FindTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.Size = new System.Drawing.Size(140, 20);
            this.FindTextBox.TabIndex = 1;
            this.FindTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FindTextBox_KeyDown);
            // 
            // FindPanelLbl
            // 
            this.FindPanelLbl.Location = new System.Drawing.Point(0, 0);
            this.FindPanelLbl.Margin = new System.Windows.Forms.Padding(0);
            this.FindPanelLbl.Name = "FindPanelLbl";
            this.FindPanelLbl.Size = new System.Drawing.Size(48, 48);
            this.FindPanelLbl.TabIndex = 0;
            this.FindPanelLbl.Text = "Find...";
            this.FindPanelLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MainPdfViewer
            // 
            this.MainPdfViewer.AutoScroll = true;
            this.MainPdfViewer.BackColor = System.Drawing.SystemColors.ControlDark;
            this.MainPdfViewer.CurrentIndex = -1;
            this.MainPdfViewer.CurrentPageHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(70)))), ((int)(((byte)(130)))), ((int)(((byte)(180)))));
            this.MainPdfViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainPdfViewer.Document = null;
            this.MainPdfViewer.FormHighlightColor = System.Drawing.Color.Transparent;
            this.MainPdfViewer.FormsBlendMode = Patagames.Pdf.Enums.BlendTypes.FXDIB_BLEND_MULTIPLY;
            this.MainPdfViewer.LoadingIconText = "Loading...";
            this.MainPdfViewer.Location = new System.Drawing.Point(410, 51);
            this.MainPdfViewer.Margin = new System.Windows.Forms.Padding(0);
            this.MainPdfViewer.MouseMode = Patagames.Pdf.Net.Controls.WinForms.MouseModes.Default;
            this.MainPdfViewer.Name = "MainPdfViewer";
            this.MainPdfViewer.OptimizedLoadThreshold = 1000;
            this.MainPdfViewer.Padding = new System.Windows.Forms.Padding(10);
            this.MainPdfViewer.PageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MainPdfViewer.PageAutoDispose = true;
            this.MainPdfViewer.PageBackColor = System.Drawing.Color.White;
            this.MainPdfViewer.PageBorderColor = System.Drawing.Color.Black;
            this.MainPdfViewer.PageMargin = new System.Windows.Forms.Padding(10);
            this.MainPdfViewer.PageSeparatorColor = System.Drawing.Color.Gray;
            this.MainPdfViewer.RenderFlags = ((Patagames.Pdf.Enums.RenderFlags)((Patagames.Pdf.Enums.RenderFlags.FPDF_LCD_TEXT | Patagames.Pdf.Enums.RenderFlags.FPDF_NO_CATCH)));
            this.MainPdfViewer.ShowCurrentPageHighlight = true;
            this.MainPdfViewer.ShowLoadingIcon = true;
            this.MainPdfViewer.ShowPageSeparator = true;
            this.MainPdfViewer.Size = new System.Drawing.Size(366, 215);
            this.MainPdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.FitWidth;
            this.MainPdfViewer.TabIndex = 4;
            this.MainPdfViewer.TextSelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(130)))), ((int)(((byte)(180)))));
            this.MainPdfViewer.TilesCount = 2;
            this.MainPdfViewer.UseProgressiveRender = true;
            this.MainPdfViewer.ViewMode = Patagames.Pdf.Net.Controls.WinForms.ViewModes.Vertical;
            this.MainPdfViewer.Zoom = 1F;
            // 
            // bookmarksViewer
            // 
            this.bookmarksViewer.Dock = System.Windows.Forms.DockStyle.Left;
            this.bookmarksViewer.Indent = 19;
            this.bookmarksViewer.Location = new System.Drawing.Point(0, 51);
            this.bookmarksViewer.Name = "bookmarksViewer";
            this.bookmarksViewer.PdfViewer = this.MainPdfViewer;
            this.bookmarksViewer.Size = new System.Drawing.Size(245, 215);
            this.bookmarksViewer.TabIndex = 2;
            this.bookmarksViewer.Visible = false;
            this.bookmarksViewer.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.BookmarksViewer_NodeMouseClick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 317);
            this.Controls.Add(this.FindFeaturePanel);
            this.Controls.Add(this.optionsPanel);
            this.Controls.Add(this.MainPdfViewer);
            this.Controls.Add(this.ThumbnailPdfViewer);
            this.Controls.Add(this.bookmarksViewer);
            this.Controls.Add(this.ToolStrip);
            this.Controls.Add(this.panControls);
            this.Controls.Add(this.ToolMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(100, 0);
            this.MainMenuStrip = this.ToolMenu;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "CalvaFen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CalvaFen_FormClosing);
            this.Load += new System.EventHandler(this.CalvaFen_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.ToolMenu.ResumeLayout(false);
            this.ToolMenu.PerformLayout();
            this.panControls.ResumeLayout(false);
            this.panControls.PerformLayout();
            this.panControlLeft.ResumeLayout(false);
            this.panControlLeft.PerformLayout();
            this.panControlMiddle.ResumeLayout(false);
            this.panControlRight.ResumeLayout(false);
            this.panControlRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVolume)).EndInit();
            this.optionsPanel.ResumeLayout(false);
            this.optionsPanel.PerformLayout();
            this.FindFeaturePanel.ResumeLayout(false);
            this.FindFeaturePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
