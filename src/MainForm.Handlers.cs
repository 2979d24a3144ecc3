using Talsatec.GA4Helper;
using CalvaFen.Functions;
using CalvaFen.Properties;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Controls.WinForms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static CalvaFen.Functions.TalsatecColours;
using static CalvaFen.Functions.PdfFunctions;

namespace CalvaFen
{
    /// <summary>
    /// Main application form
    /// </summary>
    public partial class MainForm : Form
    {
        #region Globals

        /// <summary>
        /// Instance of the PdfFuctions class.
        /// </summary>
        internal PdfFunctions functions = new PdfFunctions();



        private const uint SW_RESTORE = 0x09U; // 9
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        static extern int ShowWindow(IntPtr hWnd, uint nCmdShow);



        #endregion

        #region Setup Pdf/Global Values

        /// <summary>
        /// Form constructor.
        /// </summary>
        public MainForm()
        {
            try
            {

                InitializeComponent(); //setup the form components
                functions = new PdfFunctions();
                Globals.MainWindow = this;


                //Link the Main PdfViewer to a global value (easy accessability to the viewer)
                Globals.MainPdfViewer = MainPdfViewer;

                //Link the thumbnail viewer to a global value (easy accessability to the viewer)
                Globals.ThumbnailPdfViewer = ThumbnailPdfViewer;

                //Link functions to a global value (easy accessability to the functions)
                Globals.functions = functions;

                //Initialise the viewer pdf library
                PdfCommon.Initialize("YOUR-PDF-SDK-LICENSE-KEY", "pdfium.dll", null);

                MainPdfViewer.MouseMode = MouseModes.PanTool; //set the starting mouse mode to the hand


                //zoom out via mouse whell on mainform and viewer
                this.MouseWheel += CalvaFen_MouseWheel;
                MainPdfViewer.MouseWheel += CalvaFen_MouseWheel;

                //setup the character highlight timer
                Globals.timerHighlightChar = new Timer();
                Globals.timerHighlightChar.Tick += TimerHighlightCharTick;
                Globals.timerHighlightChar.Interval = 1;

                #region drag/drop

                this.AllowDrop = true;

                #endregion

                functions.ToggleToolBar(false); //toolbar doesnt allow click on

                #region DPI Scaling

                double myScaling = 1;
                using (Graphics g = CreateGraphics())
                {
                    myScaling = g.DpiX / 96;
                }

                double iconSize = myScaling * 20;
                ToolStrip.AutoSize = false;

                ToolStrip.ImageScalingSize = new Size((int)iconSize, (int)iconSize);
                trkVolume.Margin = new Padding(100, 100, 100, 100); //volume track bar being so small when DPI above 100%, force sizing.

                #endregion


                CreateHighlightPanel();
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Occurs when the 'Main Form' loads.
        /// </summary>
        private void CalvaFen_Load(object sender, EventArgs e)
        {
            try
            {

                StartAnalyticsSession();

                this.Show();

                //setup user settings
                if (Settings.Default.UpgradeRequired)
                {
                    Settings.Default.Upgrade();
                    Settings.Default.UpgradeRequired = false;

                    SaveLoadSettings.SaveAndNotifySettingsChange();
                }

                //load speech settings
                SpeechSettings.ApplySpeechSettings();

                bool hasFilePathFromArgs = false;

                string[] arguments = Environment.GetCommandLineArgs();

                if (arguments.Length > 0)
                {
                    for (var i = 0; i < arguments.Length; i++)
                    {
                        if (Path.GetExtension(arguments[i]).ToLower() == ".pdf")
                        {
                            SaveLoadFile.OpenFileWithChecks(arguments[i], true, false, true);
                            hasFilePathFromArgs = true;
                        }
                    }
                }

                //Load Last Opened Document - if there has been no arguments
                if (!hasFilePathFromArgs)
                {
                    SaveLoadFile.LoadLastFile();
                }

                //setup the volume ranges
                functions.SetReaderVolume(SaveLoadSettings.GetDefaultFileVolume());

                //setup the highlight
                Globals.textColour = SaveLoadSettings.GetDefaultHighlightColour();

                //button is off by default
                btnStop.Enabled = false;

                #region Position Window

                //Location Offscreen
                var monWidthRight = Screen.FromControl(this).Bounds.Right;
                var monWidthLeft = Screen.FromControl(this).Bounds.Left;
                var monHeightBottom = Screen.FromControl(this).Bounds.Bottom;
                var monHeightTop = Screen.FromControl(this).Bounds.Top;

                //Right
                if (this.Left > (monWidthRight - this.Width))
                {
                    this.Left = monWidthLeft;
                }

                //Bottom taskbar
                if (this.Top > (monHeightBottom - this.Height))
                {
                    this.Top = monHeightTop;
                }

                //Left
                if (this.Left < (monWidthLeft))
                {
                    this.Left = monWidthLeft;
                }

                //Top
                if (this.Top < (monHeightTop))
                {
                    this.Top = monHeightTop;
                }

                #endregion

                Globals.FinishedLoading = true;
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        private void StartAnalyticsSession()
        {
            GoogleAnalytics4.GA4.PostEvent("ApplicationOpened", "Application", "NA");
        }

        /// <summary>
        /// Occurs when the form closes, will check if any changes have been made to prompt a user save.
        /// </summary>
        private void CalvaFen_FormClosing(object sender, FormClosingEventArgs e)
        {
            GoogleAnalytics4.GA4.PostEvent("ApplicationClosed", "Application", "NA");
            functions.CloseFile(true, e);
        }

        private void TimerHighlightCharTick(System.Object sender, System.EventArgs e)
        {
            functions.TimerTick();
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                //Highlight and source requests
                case 1024:
                    if (m.LParam == new IntPtr(153))
                    {
                        //send all highlights currently on document to comm file for opposite application highlighting
                        Functions.XMLWriter.GetAndSortHighlightsByPage();
                    }
                    if (m.LParam == new IntPtr(256))
                    {
                        Functions.XMLWriter.OutputSourcePath();
                    }
                    break;

                //Bring to front if the requested document is open
                case 1025:
                    try
                    {
                        if (File.ReadAllText(Globals.CrossAppPdfPath) == Globals.sPath)
                        {
                            if (this.WindowState == FormWindowState.Minimized)
                            {
                                ShowWindow(this.Handle, SW_RESTORE);
                            }

                            m.Result = new IntPtr(1);
                            return;
                        }
                    }
                    catch (IOException ex)
                    {
                        Program.LogError(ex, 1002, EventLogEntryType.Error);
                    }
                    break;

                //Load the requested document if none is open
                case 1026:
                    try
                    {
                        string fileToLoad = File.ReadAllText(Globals.CrossAppPdfPath);

                        if (string.IsNullOrEmpty(Globals.sPath) && Globals.FinishedLoading)
                        {
                            if (this.WindowState == FormWindowState.Minimized)
                            {
                                ShowWindow(this.Handle, SW_RESTORE);
                            }
                            SaveLoadFile.OpenFileWithChecks(fileToLoad, true, false, false);
                            m.Result = new IntPtr(1);
                            return;
                        }
                    }
                    catch (IOException ex)
                    {
                        Program.LogError(ex, 1002, EventLogEntryType.Error);
                    }
                    break;

                //Update settings
                case 1027:
                    Settings.Default.Reload();
                    SpeechSettings.ApplySpeechSettings();
                    break;


            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Occurs when a key is pressed down within the main form.
        /// </summary>
        private void CalvaFen_KeyDown(object sender, KeyEventArgs e)
        {
            KeyboardShortcuts.KeyDownPDF(ref e);
        }

        /// <summary>
        /// Occurs when the mouse wheel is moved while in the main form.
        /// </summary>
        private void CalvaFen_MouseWheel(object sender, MouseEventArgs e)
        {
            functions.MouseWheelPDF(ref e);
        }

        #endregion

        #region Menu Strip Events

        /// <summary>
        /// Occurs when the Mouse Select button is clicked on the Toolstrip
        /// </summary>
        private void ToolStripMouseSelect_Click(object sender, EventArgs e)
        {
            functions.SetPDFMouseMode(true);
        }

        /// <summary>
        /// Occurs when the Mouse Hand button is clicked on the Toolstrip
        /// </summary>
        private void ToolStripMouseHand_Click(object sender, EventArgs e)
        {
            functions.SetPDFMouseMode(false);

        }

        /// <summary>
        /// Occurs when the Typewritter Tool is clicked on the Toolstrip
        /// </summary>
        private void ToolStripType_Click(object sender, EventArgs e)
        {
            TypewriterCreator.SetTypeWriterStatus();
        }

        /// <summary>
        /// Occurs when the Delete Highlight Button is clicked on the Toolstrip
        /// </summary>
        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            Highlighting.DeleteHighlight();
        }

        /// <summary>
        /// Occurs when Options / Colour is clicked on the Toolbar
        /// </summary>
        private void ToolOptionsColour_Click(object sender, EventArgs e)
        {
            functions.SetColourPDF();
        }

        /// <summary>
        /// Occurs Occurs when Highlight button is clicked
        /// </summary>
        private void ToolStripHigh_Click(object sender, EventArgs e)
        {
            Highlighting.SetHighlightStatus(sender);
        }

        private void HighLightButton_Click(object sender, EventArgs e)
        {
            if (sender is Button clickedButton)
            {
                var highlightColors = new Dictionary<string, (Colours Colour, Image Image)>
                {
                    // Row 1
                    { "yellowHighlightButton", (Colours.Yellow, Resources.HighYellow) },
                    { "brightGreenHighlightButton", (Colours.BrightGreen, Resources.HighBrightGreen) },
                    { "turquoiseHighlightButton", (Colours.Turquoise, Resources.HighTurquoise) },
                    { "pinkHighlightButton", (Colours.Pink, Resources.HighPink) },
                    { "blueHighlightButton", (Colours.Blue, Resources.HighBlue) },

                    // Row 2
                    { "redHighlightButton", (Colours.Red, Resources.HighRed) },
                    { "darkBlueHighlightButton", (Colours.DarkBlue, Resources.HighDarkBlue) },
                    { "tealHighlightButton", (Colours.Teal, Resources.HighTeal) },
                    { "greenHighlightButton", (Colours.Green, Resources.HighGreen) },
                    { "violetHighlightButton", (Colours.Violet, Resources.HighViolet) },

                    // Row 3
                    { "darkRedHighlightButton", (Colours.DarkRed, Resources.HighDarkRed) },
                    { "darkYellowHighlightButton", (Colours.DarkYellow, Resources.HighDarkYellow) },
                    { "grey50HighlightButton", (Colours.Grey50, Resources.HighGrey) },
                    { "grey25HighlightButton", (Colours.Grey25, Resources.HighGrey_25) },
                    { "blackHighlightButton", (Colours.Black, Resources.HighBlack) }
                };

                if (highlightColors.TryGetValue(clickedButton.Name, out var colorInfo))
                {
                    Globals.HighlightColor = colorInfo.Colour;
                    toolStripHigh.Image = colorInfo.Image;
                    toolStripHigh.DropDown.Close();
                    Highlighting.SetHighlightStatus(sender);
                }
            }
        }

        private void CreateHighlightPanel()
        {
            //Create the main table layout panel
            TableLayoutPanel tableLayout = new TableLayoutPanel();
            tableLayout.ColumnCount = 5;
            tableLayout.RowCount = 3;
            tableLayout.Dock = DockStyle.Fill;
            tableLayout.AutoSize = true;
            tableLayout.BackColor = System.Drawing.Color.White; // Set the background color of the panel to white

            // Create 15 buttons and add them to the table layout panel

            // Row 1
            Button yellowButton = new Button();
            yellowButton.Name = "yellowHighlightButton";
            yellowButton.BackColor = System.Drawing.Color.FromArgb(255, 255, 0); // Yellow
            tableLayout.Controls.Add(yellowButton, 0, 0);

            Button brightGreenButton = new Button();
            brightGreenButton.Name = "brightGreenHighlightButton";
            brightGreenButton.BackColor = System.Drawing.Color.FromArgb(0, 255, 0); // Green
            tableLayout.Controls.Add(brightGreenButton, 1, 0);

            Button turquoiseButton = new Button();
            turquoiseButton.Name = "turquoiseHighlightButton";
            turquoiseButton.BackColor = System.Drawing.Color.FromArgb(0, 255, 255); // Turquoise
            tableLayout.Controls.Add(turquoiseButton, 2, 0);

            Button pinkButton = new Button();
            pinkButton.Name = "pinkHighlightButton";
            pinkButton.BackColor = System.Drawing.Color.FromArgb(255, 0, 255); // Pink
            tableLayout.Controls.Add(pinkButton, 3, 0);

            Button blueButton = new Button();
            blueButton.Name = "blueHighlightButton";
            blueButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 255); // Blue
            tableLayout.Controls.Add(blueButton, 4, 0);

            // Row 2
            Button redButton = new Button();
            redButton.Name = "redHighlightButton";
            redButton.BackColor = System.Drawing.Color.FromArgb(255, 0, 0); // Red
            tableLayout.Controls.Add(redButton, 0, 1);

            Button darkBlueButton = new Button();
            darkBlueButton.Name = "darkBlueHighlightButton";
            darkBlueButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 128); // Dark Blue
            tableLayout.Controls.Add(darkBlueButton, 1, 1);

            Button tealButton = new Button();
            tealButton.Name = "tealHighlightButton";
            tealButton.BackColor = System.Drawing.Color.FromArgb(0, 128, 128); // Teal
            tableLayout.Controls.Add(tealButton, 2, 1);

            Button greenButton = new Button();
            greenButton.Name = "greenHighlightButton";
            greenButton.BackColor = System.Drawing.Color.FromArgb(0, 128, 0); // Green
            tableLayout.Controls.Add(greenButton, 3, 1);

            Button violetButton = new Button();
            violetButton.Name = "violetHighlightButton";
            violetButton.BackColor = System.Drawing.Color.FromArgb(128, 0, 128); // Violet
            tableLayout.Controls.Add(violetButton, 4, 1);

            // Row 3
            Button darkRedButton = new Button();
            darkRedButton.Name = "darkRedHighlightButton";
            darkRedButton.BackColor = System.Drawing.Color.FromArgb(128, 0, 0); // Dark Red
            tableLayout.Controls.Add(darkRedButton, 0, 2);

            Button darkYellowButton = new Button();
            darkYellowButton.Name = "darkYellowHighlightButton";
            darkYellowButton.BackColor = System.Drawing.Color.FromArgb(128, 128, 0); // Dark Yellow
            tableLayout.Controls.Add(darkYellowButton, 1, 2);

            Button grey50Button = new Button();
            grey50Button.Name = "grey50HighlightButton";
            grey50Button.BackColor = System.Drawing.Color.FromArgb(128, 128, 128); // Grey 50%
            tableLayout.Controls.Add(grey50Button, 2, 2);

            Button grey25Button = new Button();
            grey25Button.Name = "grey25HighlightButton";
            grey25Button.BackColor = System.Drawing.Color.FromArgb(192, 192, 192); // Grey 25%
            tableLayout.Controls.Add(grey25Button, 3, 2);

            Button blackButton = new Button();
            blackButton.Name = "blackHighlightButton";
            blackButton.BackColor = System.Drawing.Color.FromArgb(0, 0, 0); // Black
            tableLayout.Controls.Add(blackButton, 4, 2);

            //change the button size
            foreach (var item in tableLayout.Controls)
            {
                if (item is Button btn)
                {
                    btn.Size = new Size(20, 20);
                    btn.FlatStyle = FlatStyle.Flat;
                }
            }

            // Add the table layout panel to the ToolStrip using ToolStripControlHost
            ToolStripControlHost host = new ToolStripControlHost(tableLayout);
            host.Dock = DockStyle.Fill;
            toolStripHigh.Size = new Size(tableLayout.Width + 2, tableLayout.Height + 2); //adds the equiv of a border
            toolStripHigh.DropDown.Items.Add(host);

            (toolStripHigh.DropDown as ToolStripDropDownMenu).ShowImageMargin = false;


            Button[] buttons = new Button[]
            {
                yellowButton,
                brightGreenButton,
                turquoiseButton,
                pinkButton,
                blueButton,
                redButton,
                darkBlueButton,
                tealButton,
                greenButton,
                violetButton,
                darkRedButton,
                darkYellowButton,
                grey50Button,
                grey25Button,
                blackButton
            };

            foreach (var item in buttons)
            {
                item.Click += HighLightButton_Click;
            }
        }

        private void DeleteHighlight_Click(object sender, EventArgs e)
        {
            Highlighting.DeleteHighlight();
        }

        /// <summary>
        /// Occurs when the Options / Speech button has been pressed on the ToolStrip
        /// </summary>
        private void ToolOptionsSpeech_Click(object sender, EventArgs e)
        {
            TextToSpeech.StopTextPDF();

            Globals.MainPdfViewer.DeselectText();

            CalvaFen.Forms.SpeechControls frmSpeechControls = new CalvaFen.Forms.SpeechControls();
            frmSpeechControls.ShowDialog(this);
        }

        /// <summary>
        /// Occurs when the Play button is pressed on the ToolStrip.
        /// </summary>
        private void BtnPlay_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Globals.MainPdfViewer.SelectedText))
            {
                TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.Selection, Globals.MainPdfViewer.SelectedText);
            }
            else
            {
                TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.Reader, "");
            }
        }

        /// <summary>
        /// Occurs when the stop button is pressed on the ToolStrip.
        /// </summary>
        private void BtnStop_Click(object sender, EventArgs e)
        {
            TextToSpeech.StopTextPDF();
        }

        /// <summary>
        /// Occurs when the Reader Volume TrackBar has a new value.
        /// </summary>
        private void TrkVolume_ValueChanged(object sender, EventArgs e)
        {
            functions.SetReaderVolume(trkVolume.Value);
        }

        /// <summary>
        /// Occurs when the Toolstrip Save button is clicked.
        /// </summary>
        private void ToolStripSave_Click(object sender, EventArgs e)
        {
            SaveLoadFile.SaveFile();
        }

        /// <summary>
        /// Occurs when the File / Save button is clicked on the MenuStrip
        /// </summary>
        private void ToolFileSave_Click(object sender, EventArgs e)
        {
            SaveLoadFile.SaveFile();
        }

        /// <summary>
        /// Occurs when the File / Save As button is clicked on the MenuStrip
        /// </summary>
        private void ToolFileSaveAs_Click(object sender, EventArgs e)
        {
            SaveLoadFile.SaveFile(false, true);
        }

        /// <summary>
        /// Occurs when File / Open is clicked on the MenuStrip
        /// </summary>
        private void ToolFileOpen_Click(object sender, EventArgs e)
        {
            SaveLoadFile.OpenFileWithChecks("", true, true, false);
        }

        /// <summary>
        /// Occurs when the Toolstrip open button is clicked
        /// </summary>
        private void ToolOpen_Click(object sender, EventArgs e)
        {
            SaveLoadFile.OpenFileWithChecks("", true, true, false);
        }

        /// <summary>
        /// Occurs when the mouse is 'slid'(dragged) across form
        /// </summary>
        private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropFile.DragEnterPDF(ref e);
        }

        /// <summary>
        /// Occurs when mouse released (after drag and dropping a file). Only dropping files that are .pdf are allowed.
        /// </summary>
        private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            DragDropFile.DragDropPDF(ref e);
        }

        /// <summary>
        /// Occurs when File / Close is clicked on the MenuStrip
        /// </summary>
        private void ToolFileClose_Click(object sender, EventArgs e)
        {
            functions.CloseFile(true, null);
        }

        /// <summary>
        /// Occurs when File / Exit is clicked on the MenuStrip
        /// </summary>
        private void ToolFileExit_Click(object sender, EventArgs e)
        {
            functions.QuitPdf();
        }

        /// <summary>
        /// Occurs when File / Print is clicked on the Menustrip
        /// </summary>
        private void ToolFilePrint_Click(object sender, EventArgs e)
        {
            functions.PrintPDF();
        }

        /// <summary>
        /// Occurs when the Toolstrip Print button is clicked
        /// </summary>
        private void ToolPrint_Click(object sender, EventArgs e)
        {
            functions.PrintPDF();
        }

        /// <summary>
        /// Occurs when Edit / Copy is clicked on the MenuStrip
        /// </summary>
        private void ToolEditCopy_Click(object sender, EventArgs e)
        {
            functions.CopyTextOnPDF();
        }

        /// <summary>
        /// Occurs when the Toolstrip Copy button is clicked
        /// </summary>
        private void ToolCopy_Click(object sender, EventArgs e)
        {
            functions.CopyTextOnPDF();
        }

        /// <summary>
        /// Occurs when Edit / Select All is clicked on the MenuStrip
        /// </summary>
        private void ToolEditSelectAll_Click(object sender, EventArgs e)
        {
            functions.SelectAllTextPDF();
        }

        /// <summary>
        /// Occurs when View / Rotate / Clockwise is clicked on the MenuStrip
        /// </summary>
        private void ToolViewC_Click(object sender, EventArgs e)
        {
            functions.RotatePDF(true);
        }

        /// <summary>
        /// Occurs when View / Rotate / CounterClockwise is clicked on the MenuStrip
        /// </summary>
        private void ToolViewCC_Click(object sender, EventArgs e)
        {
            functions.RotatePDF(false);
        }

        /// <summary>
        /// Occurs when View / Page Navigation / Next Page is clicked on the MenuStrip
        /// </summary>
        private void ToolPageNavNext_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(PageNavigationEnum.NextPage);
        }

        /// <summary>
        /// Occurs when the Toolstrip Next Page button is clicked
        /// </summary>
        private void BtnNextPage_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(PageNavigationEnum.NextPage);
        }

        /// <summary>
        /// Occurs when View / Page Navigation / Previous Page is clicked on the MenuStrip
        /// </summary>
        private void ToolPageNavPrevious_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(PageNavigationEnum.PreviousPage);
        }

        /// <summary>
        /// Occurs when the Toolstrip Previous Page button is clicked
        /// </summary>
        private void BtnPreviousPage_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(PageNavigationEnum.PreviousPage);
        }

        /// <summary>
        /// Occurs when View / Page Navigation / First Page is clicked on the MenuStrip
        /// </summary>
        private void ToolPageNavFirst_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(PageNavigationEnum.FirstPage);
        }

        /// <summary>
        /// Occurs when View / Page Navigation / Last Page is clicked on the MenuStrip
        /// </summary>
        private void ToolPageNavLast_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(PageNavigationEnum.LastPage);
        }

        /// <summary>
        /// Occurs when View / Page Navigation / Go To Page is clicked on the MenuStrip
        /// </summary>
        private void ToolPageNavGoTo_Click(object sender, EventArgs e)
        {
            functions.PageChangePDF(PageNavigationEnum.GotoPage);
        }

        /// <summary>
        /// Occurs when View / Page Display / Single Page View is clicked on the MenuStrip
        /// </summary>
        private void ToolViewPageDisSingle_Click(object sender, EventArgs e)
        {
            functions.ViewPDF(ViewModes.Vertical);
        }

        /// <summary>
        /// Occurs when View / Page Display / Two Page View is clicked on the MenuStrip
        /// </summary>
        private void ToolViewPageDisTwo_Click(object sender, EventArgs e)
        {
            functions.ViewPDF(ViewModes.TilesVertical);
        }

        /// <summary>
        /// Occurs when View / Zoom / Fit Width is clicked on the MenuStrip
        /// </summary>
        private void ToolViewZoomWidth_Click(object sender, EventArgs e)
        {
            ZoomFunction.ZoomPDF(SizeModes.FitToWidth);
        }

        /// <summary>
        /// Occurs when View / Zoom / Fit Height is clicked on the MenuStrip
        /// </summary>
        private void ToolViewZoomHeight_Click(object sender, EventArgs e)
        {
            ZoomFunction.ZoomPDF(SizeModes.FitToHeight);
        }

        /// <summary>
        /// Occurs when View / Zoom / Fit Size is clicked on the MenuStrip
        /// </summary>
        private void ToolViewZoomSize_Click(object sender, EventArgs e)
        {
            ZoomFunction.ZoomPDF(SizeModes.FitToSize);
        }

        /// <summary>
        /// Occurs when the Toolstrip Zoom In button is clicked.
        /// </summary>
        private void ToolZoomIn_Click(object sender, EventArgs e)
        {
            ZoomFunction.ZoomIn();
        }

        /// <summary>
        /// Occurs when the Toolstrip Zoom Out button is clicked.
        /// </summary>
        private void ToolZoomOut_Click(object sender, EventArgs e)
        {
            ZoomFunction.ZoomOut();
        }

        /// <summary>
        /// Occurs when View / Show / Show Thumbnails is clicked on the MenuStrip
        /// </summary>
        private void ToolViewThumbnail_Click(object sender, EventArgs e)
        {
            functions.ToggleThumbnailView();
        }

        /// <summary>
        /// Occurs when View / Show / Show Bookmarks is clicked on the MenuStrip
        /// </summary>
        private void ToolViewBookmarks_Click(object sender, EventArgs e)
        {
            functions.ToggleBookmarkView();
        }

        /// <summary>
        /// Occurs when the bookmarks view is clicked
        /// </summary>
        private void BookmarksViewer_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            functions.BookmarkViewerClick(e.Node);
        }

        /// <summary>
        /// Occurs when Help / Manual is clicked on the Menustrip
        /// </summary>
        private void ToolHelpManual_Click(object sender, EventArgs e)
        {
            functions.ManualOpen();
        }

        /// <summary>
        /// Occurs when Help / Manual is clicked on the Toolstrip
        /// </summary>
        private void ToolHelp_Click(object sender, EventArgs e)
        {
            functions.ManualOpen();
        }

        /// <summary>
        /// Occurs when Help / About is clicked on the Menustrip
        /// </summary>
        private void ToolHelpAbout_Click(object sender, EventArgs e)
        {
            functions.AboutOpen();
        }

        #endregion

        /// <summary>
        /// Occurs when a keypress has been made within the Text Box which the page number.
        /// </summary>
        private void TxtPageNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            functions.PageSelect(e);
        }


        private void FindTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            FindFunction.PanelKeyPress(e, true);
        }

        private void BtnCloseFindPanel_Click(System.Object sender, System.EventArgs e)
        {
            FindFunction.ToggleFindPanel(false);
            MainPdfViewer.Focus();
        }

        private void NextFindBtn_Click(object sender, EventArgs e)
        {
            FindFunction.MoveToNextMatch();
        }

        private void PreviousFindBtn_Click(object sender, EventArgs e)
        {
            FindFunction.MoveToPreviousMatch();
        }

        private void PreviousFindBtn_KeyDown(object sender, KeyEventArgs e)
        {
            FindFunction.PanelKeyPress(e, false);
        }

        private void NextFindBtn_KeyDown(object sender, KeyEventArgs e)
        {
            FindFunction.PanelKeyPress(e, false);
        }

        private void BtnCloseFindPanel_KeyDown(object sender, KeyEventArgs e)
        {
            FindFunction.PanelKeyPress(e, false);
        }

        private void TxtPageNumber_Click(object sender, EventArgs e)
        {
            txtPageNumber.SelectAll();
        }

        #region New Viewer

        //set the page on the viewer based on the keyup on thumbnail image
        private void ThumbnailPdfViewer_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                ThumbnailPdfViewer.CurrentIndex += 1;
                ThumbnailPdfViewer.ScrollToPage(ThumbnailPdfViewer.CurrentIndex);
                functions.UpdatePdfPages(false);
            }
            if (e.KeyCode == Keys.Up)
            {
                ThumbnailPdfViewer.CurrentIndex -= 1;
                ThumbnailPdfViewer.ScrollToPage(ThumbnailPdfViewer.CurrentIndex);
                functions.UpdatePdfPages(false);
            }
        }

        private void ThumbnailPdfViewer_Click(object sender, EventArgs e)
        {
            functions.UpdatePdfPages(false);

        }

        //backup the viewer index whenever scrolling happens
        private void ThumbnailPdfViewer_Scroll(object sender, ScrollEventArgs e)
        {
            ThumbnailPdfViewer.CurrentIndex = MainPdfViewer.CurrentIndex;
        }

        #endregion
    }
}
