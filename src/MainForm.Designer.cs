namespace CalvaFen
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            this.toolStripHigh = new System.Windows.Forms.ToolStripSplitButton();
            this.BtnDeleteHighlight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripHelp = new System.Windows.Forms.ToolStripButton();
            this.ToolMenuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolOptionsColour = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolOptionsSpeech = new System.Windows.Forms.ToolStripMenuItem();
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
            this.FindFeaturePanel = new System.Windows.Forms.FlowLayoutPanel();
            this.FindPanelLbl = new System.Windows.Forms.Label();
            this.FindTextBox = new System.Windows.Forms.TextBox();
            this.PreviousFindBtn = new System.Windows.Forms.Button();
            this.NextFindBtn = new System.Windows.Forms.Button();
            this.btnCloseFindPanel = new System.Windows.Forms.Button();
            this.MatchedTextCountLbl = new System.Windows.Forms.Label();
            this.LoadingStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.MainPdfViewer = new PdfViewerControl();
            this.bookmarksViewer = new Patagames.Pdf.Net.Controls.WinForms.BookmarksViewer(this.components);
            this.ToolStrip.SuspendLayout();
            this.ToolMenu.SuspendLayout();
            this.panControls.SuspendLayout();
            this.panControlLeft.SuspendLayout();
            this.panControlMiddle.SuspendLayout();
            this.panControlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picVolume)).BeginInit();
            this.FindFeaturePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingStatusPictureBox)).BeginInit();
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
            this.toolStripHigh,
            this.BtnDeleteHighlight,
            this.toolStripSeparator6,
            this.ToolStripHelp});
            this.ToolStrip.Location = new System.Drawing.Point(0, 24);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Size = new System.Drawing.Size(847, 27);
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
            // toolStripHigh
            // 
            this.toolStripHigh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripHigh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripHigh.Image")));
            this.toolStripHigh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripHigh.Name = "toolStripHigh";
            this.toolStripHigh.Size = new System.Drawing.Size(36, 24);
            this.toolStripHigh.Text = "toolStripDropDownButton1";
            this.toolStripHigh.ToolTipText = "Add highlight to the text";
            this.toolStripHigh.ButtonClick += new System.EventHandler(this.ToolStripHigh_Click);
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
            this.ToolOptionsColour,
            this.ToolOptionsSpeech});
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
            // ToolOptionsSpeech
            // 
            this.ToolOptionsSpeech.Name = "ToolOptionsSpeech";
            this.ToolOptionsSpeech.Size = new System.Drawing.Size(209, 22);
            this.ToolOptionsSpeech.Text = "&Speech";
            this.ToolOptionsSpeech.Click += new System.EventHandler(this.ToolOptionsSpeech_Click);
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
            this.ToolMenu.Size = new System.Drawing.Size(847, 24);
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
            this.ToolFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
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
            this.ToolFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.ToolFileSave.Size = new System.Drawing.Size(186, 22);
            this.ToolFileSave.Text = "&Save";
            this.ToolFileSave.Click += new System.EventHandler(this.ToolFileSave_Click);
            // 
            // ToolFileSaveAs
            // 
            this.ToolFileSaveAs.Name = "ToolFileSaveAs";
            this.ToolFileSaveAs.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.S)));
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
            this.ToolFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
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
            this.ToolFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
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
            this.ToolFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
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
            this.ToolEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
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
            this.ToolEditSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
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
            this.panControls.Size = new System.Drawing.Size(847, 51);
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
            this.txtPageNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPageNumber_KeyPress);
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
            this.panControlMiddle.Size = new System.Drawing.Size(705, 51);
            this.panControlMiddle.TabIndex = 1;
            // 
            // btnNextPage
            // 
            this.btnNextPage.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnNextPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNextPage.BackgroundImage")));
            this.btnNextPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnNextPage.Location = new System.Drawing.Point(412, 3);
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
            this.btnStop.Location = new System.Drawing.Point(362, 3);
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
            this.btnPlay.Location = new System.Drawing.Point(312, 3);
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
            this.btnPreviousPage.Location = new System.Drawing.Point(262, 3);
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
            this.panControlRight.Location = new System.Drawing.Point(705, 0);
            this.panControlRight.Name = "panControlRight";
            this.panControlRight.Size = new System.Drawing.Size(142, 51);
            this.panControlRight.TabIndex = 2;
            // 
            // trkVolume
            // 
            this.trkVolume.LargeChange = 10;
            this.trkVolume.Location = new System.Drawing.Point(13, 3);
            this.trkVolume.Maximum = 100;
            this.trkVolume.Name = "trkVolume";
            this.trkVolume.Size = new System.Drawing.Size(127, 45);
            this.trkVolume.SmallChange = 10;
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
            this.ThumbnailPdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.FitToWidth;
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
            // FindFeaturePanel
            // 
            this.FindFeaturePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FindFeaturePanel.Controls.Add(this.FindPanelLbl);
            this.FindFeaturePanel.Controls.Add(this.FindTextBox);
            this.FindFeaturePanel.Controls.Add(this.PreviousFindBtn);
            this.FindFeaturePanel.Controls.Add(this.NextFindBtn);
            this.FindFeaturePanel.Controls.Add(this.btnCloseFindPanel);
            this.FindFeaturePanel.Controls.Add(this.MatchedTextCountLbl);
            this.FindFeaturePanel.Controls.Add(this.LoadingStatusPictureBox);
            this.FindFeaturePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FindFeaturePanel.Location = new System.Drawing.Point(410, 218);
            this.FindFeaturePanel.Name = "FindFeaturePanel";
            this.FindFeaturePanel.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.FindFeaturePanel.Size = new System.Drawing.Size(437, 48);
            this.FindFeaturePanel.TabIndex = 16;
            this.FindFeaturePanel.Visible = false;
            // 
            // FindPanelLbl
            // 
            this.FindPanelLbl.AutoSize = true;
            this.FindPanelLbl.Location = new System.Drawing.Point(4, 16);
            this.FindPanelLbl.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this.FindPanelLbl.Name = "FindPanelLbl";
            this.FindPanelLbl.Size = new System.Drawing.Size(36, 13);
            this.FindPanelLbl.TabIndex = 0;
            this.FindPanelLbl.Text = "Find...";
            this.FindPanelLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FindTextBox
            // 
            this.FindTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.FindTextBox.Location = new System.Drawing.Point(44, 12);
            this.FindTextBox.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.Size = new System.Drawing.Size(140, 20);
            this.FindTextBox.TabIndex = 1;
            this.FindTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FindTextBox_KeyDown);
            // 
            // PreviousFindBtn
            // 
            this.PreviousFindBtn.Enabled = false;
            this.PreviousFindBtn.Image = global::CalvaFen.Properties.Resources.FIndPanelPrevious;
            this.PreviousFindBtn.Location = new System.Drawing.Point(200, 10);
            this.PreviousFindBtn.Margin = new System.Windows.Forms.Padding(16, 2, 0, 0);
            this.PreviousFindBtn.Name = "PreviousFindBtn";
            this.PreviousFindBtn.Size = new System.Drawing.Size(24, 24);
            this.PreviousFindBtn.TabIndex = 3;
            this.PreviousFindBtn.UseVisualStyleBackColor = true;
            this.PreviousFindBtn.Click += new System.EventHandler(this.PreviousFindBtn_Click);
            this.PreviousFindBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PreviousFindBtn_KeyDown);
            // 
            // NextFindBtn
            // 
            this.NextFindBtn.AutoSize = true;
            this.NextFindBtn.Enabled = false;
            this.NextFindBtn.Image = global::CalvaFen.Properties.Resources.FIndPanelNext;
            this.NextFindBtn.Location = new System.Drawing.Point(224, 10);
            this.NextFindBtn.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.NextFindBtn.Name = "NextFindBtn";
            this.NextFindBtn.Size = new System.Drawing.Size(24, 24);
            this.NextFindBtn.TabIndex = 4;
            this.NextFindBtn.UseVisualStyleBackColor = true;
            this.NextFindBtn.Click += new System.EventHandler(this.NextFindBtn_Click);
            this.NextFindBtn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NextFindBtn_KeyDown);
            // 
            // btnCloseFindPanel
            // 
            this.btnCloseFindPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCloseFindPanel.Image = global::CalvaFen.Properties.Resources.FIndPanelClose;
            this.btnCloseFindPanel.Location = new System.Drawing.Point(264, 10);
            this.btnCloseFindPanel.Margin = new System.Windows.Forms.Padding(16, 2, 16, 0);
            this.btnCloseFindPanel.Name = "btnCloseFindPanel";
            this.btnCloseFindPanel.Size = new System.Drawing.Size(24, 24);
            this.btnCloseFindPanel.TabIndex = 5;
            this.btnCloseFindPanel.UseVisualStyleBackColor = true;
            this.btnCloseFindPanel.Click += new System.EventHandler(this.BtnCloseFindPanel_Click);
            this.btnCloseFindPanel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnCloseFindPanel_KeyDown);
            // 
            // MatchedTextCountLbl
            // 
            this.MatchedTextCountLbl.AutoSize = true;
            this.MatchedTextCountLbl.Location = new System.Drawing.Point(304, 16);
            this.MatchedTextCountLbl.Margin = new System.Windows.Forms.Padding(0, 8, 16, 4);
            this.MatchedTextCountLbl.Name = "MatchedTextCountLbl";
            this.MatchedTextCountLbl.Size = new System.Drawing.Size(24, 13);
            this.MatchedTextCountLbl.TabIndex = 2;
            this.MatchedTextCountLbl.Text = "0/0";
            this.MatchedTextCountLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoadingStatusPictureBox
            // 
            this.LoadingStatusPictureBox.Enabled = false;
            this.LoadingStatusPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("LoadingStatusPictureBox.Image")));
            this.LoadingStatusPictureBox.Location = new System.Drawing.Point(344, 12);
            this.LoadingStatusPictureBox.Margin = new System.Windows.Forms.Padding(0, 4, 4, 2);
            this.LoadingStatusPictureBox.Name = "LoadingStatusPictureBox";
            this.LoadingStatusPictureBox.Size = new System.Drawing.Size(20, 20);
            this.LoadingStatusPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LoadingStatusPictureBox.TabIndex = 6;
            this.LoadingStatusPictureBox.TabStop = false;
            this.LoadingStatusPictureBox.Visible = false;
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
            this.MainPdfViewer.Size = new System.Drawing.Size(437, 215);
            this.MainPdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.FitToWidth;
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
            this.ClientSize = new System.Drawing.Size(847, 317);
            this.Controls.Add(this.FindFeaturePanel);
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
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CalvaFen_KeyDown);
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
            this.FindFeaturePanel.ResumeLayout(false);
            this.FindFeaturePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LoadingStatusPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.ToolStrip ToolStrip;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSep1;
        internal System.Windows.Forms.ToolStripButton ToolStripZoomIn;
        internal System.Windows.Forms.ToolStripButton ToolStripZoomOut;
        internal System.Windows.Forms.MenuStrip ToolMenu;
        internal System.Windows.Forms.ToolStripMenuItem ToolMenuView;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewRotate;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewPageNav;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewPageDis;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewZoom;
        internal System.Windows.Forms.ToolStripMenuItem ToolMenuOptions;
        internal System.Windows.Forms.ToolStripMenuItem ToolMenuHelp;
        internal System.Windows.Forms.ToolStripMenuItem ToolHelpManual;
        internal System.Windows.Forms.ToolStripSeparator ToolViewSep1;
        internal System.Windows.Forms.ToolStripMenuItem ToolHelpAbout;
        internal System.Windows.Forms.ToolStripMenuItem ToolMenuFile;
        internal System.Windows.Forms.ToolStripMenuItem ToolFileOpen;
        internal System.Windows.Forms.ToolStripSeparator ToolFileSep1;
        internal System.Windows.Forms.ToolStripMenuItem ToolFilePrint;
        internal System.Windows.Forms.ToolStripSeparator ToolFileSep4;
        internal System.Windows.Forms.ToolStripMenuItem ToolFileExit;
        internal System.Windows.Forms.ToolStripMenuItem ToolMenuEdit;
        internal System.Windows.Forms.ToolStripMenuItem ToolEditCopy;
        internal System.Windows.Forms.ToolStripSeparator ToolEditSep1;
        internal System.Windows.Forms.ToolStripMenuItem ToolEditSelectAll;
        internal System.Windows.Forms.ToolStripMenuItem ToolOptionsColour;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewC;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewCC;
        internal System.Windows.Forms.ToolStripMenuItem ToolPageNavFirst;
        internal System.Windows.Forms.ToolStripMenuItem ToolPageNavPrevious;
        internal System.Windows.Forms.ToolStripMenuItem ToolPageNavNext;
        internal System.Windows.Forms.ToolStripMenuItem ToolPageNavLast;
        internal System.Windows.Forms.ToolStripMenuItem ToolPageNavGoTo;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewPageDisSingle;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewPageDisTwo;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewZoomWidth;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewZoomHeight;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewZoomSize;
        internal System.Windows.Forms.Panel panControls;
        internal System.Windows.Forms.Label lblPage;
        internal System.Windows.Forms.Panel panControlLeft;
        internal System.Windows.Forms.Label lblPageNumber;
        internal System.Windows.Forms.Panel panControlRight;
        internal System.Windows.Forms.TrackBar trkVolume;
        internal System.Windows.Forms.PictureBox picVolume;
        internal System.Windows.Forms.Panel panControlMiddle;
        internal System.Windows.Forms.Button btnPreviousPage;
        internal System.Windows.Forms.Button btnNextPage;
        internal System.Windows.Forms.Button btnStop;
        internal System.Windows.Forms.Button btnPlay;
        internal System.Windows.Forms.ToolStripButton ToolStripOpen;
        internal System.Windows.Forms.ToolStripButton ToolStripPrint;
        internal System.Windows.Forms.ToolStripButton ToolStripCopy;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSep3;
        internal System.Windows.Forms.ToolStripButton ToolStripHelp;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSep2;
        internal System.Windows.Forms.ToolStripSeparator ToolViewSep2;
        internal Patagames.Pdf.Net.Controls.WinForms.PdfViewer ThumbnailPdfViewer;
        internal Patagames.Pdf.Net.Controls.WinForms.BookmarksViewer bookmarksViewer;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewShow;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewShowBookmarks;
        internal System.Windows.Forms.ToolStripMenuItem ToolViewShowThumbnail;
        internal System.Windows.Forms.ToolStripSeparator ToolFileSep3;
        internal System.Windows.Forms.ToolStripMenuItem ToolFileClose;
        internal System.Windows.Forms.ToolStripButton ToolStripSave;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        internal System.Windows.Forms.ToolStripButton ToolStripMouseSelect;
        internal System.Windows.Forms.ToolStripButton ToolStripMouseHand;
        internal System.Windows.Forms.ToolStripButton ToolStripType;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        internal System.Windows.Forms.ToolStripMenuItem ToolFileSave;
        internal System.Windows.Forms.ToolStripMenuItem ToolFileSaveAs;
        internal System.Windows.Forms.ToolStripSeparator ToolFileSep2;
        internal System.Windows.Forms.ToolStripButton BtnDeleteHighlight;
        internal System.Windows.Forms.TextBox txtPageNumber;
        internal System.Windows.Forms.TextBox FindTextBox;
        private System.Windows.Forms.Button btnCloseFindPanel;
        internal System.Windows.Forms.Button NextFindBtn;
        internal System.Windows.Forms.Button PreviousFindBtn;
        internal System.Windows.Forms.Label MatchedTextCountLbl;
        private System.Windows.Forms.Label FindPanelLbl;
        private PdfViewerControl MainPdfViewer;
        private System.Windows.Forms.ToolStripMenuItem ToolOptionsSpeech;
        internal System.Windows.Forms.PictureBox LoadingStatusPictureBox;
        internal System.Windows.Forms.FlowLayoutPanel FindFeaturePanel;
        internal System.Windows.Forms.ToolStripSplitButton toolStripHigh;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
