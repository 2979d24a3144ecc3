/*
 * Holds application-wide state as static fields, shared by the form, both viewers and helpers such
 * as FindFunction. The constructor does nothing, and all fields are read and written directly. The
 * form, viewer and function references start out null and must be assigned before any code that
 * uses them runs.
 */
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using Patagames.Pdf;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Controls.WinForms;

namespace CalvaFen.Functions
{
    class Globals
    {
        public Globals()
        {
        }

        //Create global form object
        public static MainForm MainWindow = null;

        //Create global PdfFunctions object
        public static PdfFunctions functions = null;

        //Create global PdfViewer section (the main section viewer section)
        public static PdfViewer MainPdfViewer = null;

        //Create global PdfViewer section (the thumbnail section)
        public static PdfViewer ThumbnailPdfViewer = null;

        public static string primaryLanguage = "en-GB";
        public static string CrossAppPdfPath = Path.GetTempPath() + "\\CalvaFenPath.txt";

        /// <summary>
        /// Null means no search worker is running. FindMatchingText creates one only while this is
        /// null.
        /// </summary>
        public static BackgroundWorker FindWorker = null;

        public static bool FinishedLoading = false;

        public static int[] customColour;

        public static bool CurrentDocumentIsAForm = false;

        /// <summary>
        /// Path of the open file. GetListOfMatches copies it into the temp folder for searching.
        /// </summary>
        public static string sPath = string.Empty;

        /// <summary>
        /// Null means the document is loaded without a password.
        /// </summary>
        public static SecureString PdfPassword = null;

        /// <summary>
        /// Empty until the first search. After that it caches the temp copy's path, and
        /// GetListOfMatches reuses that path without copying again.
        /// </summary>
        public static string tempFindFunctionFile = string.Empty;

        public static int iSelected = -1;
        public static int iCount = -1;
        public static int iLastCharIndex = -1;
        public static int iHighlightChar = -1;

        public static bool bTimerTick = false;
        public static bool bReader = false;
        public static bool bStop = false;

        public static bool bTypewriter = false;

        public static bool bHighlight = false;

        public static System.Drawing.Color textColour = System.Drawing.Color.LightBlue;

        //Create a timer
        public static System.Windows.Forms.Timer timerHighlightChar = null;

        //Default option.
        public static bool bSave = false;
        public static bool bAccessiblePDF = false;

        //Highlight values
        public static int selectedHighlightPage = -1;
        public static int selectedHighlightIndex = -1;
        public static List<FS_RECTF> selectedHighlightRects = null;

        public static Panel options = null;

        /// <summary>
        /// Replaced as a whole by GetListOfMatches. Each entry has the form "pageIndex-charIndex".
        /// </summary>
        public static List<string> matchingStringsPositions = new List<string>();
        /// <summary>
        /// -1 means there is no current match. Otherwise it is an index into
        /// matchingStringsPositions.
        /// </summary>
        public static int CurrentMatchedText = -1;

        public static bool HighlightSelected = false;
        public static TalsatecColours.Colours HighlightColor = TalsatecColours.Colours.Yellow;

        public static bool TypewriterSelected = false;
        public static bool CreatingTypewriter = false;
        public static Point typewriterPosition;
        public static int typewriterWidth = 0;
        public static float typewriterFontSize = 0;
        public static bool typewriterComplete = false;
        public static bool typewriterApply = false;
        public static TextBox typewriterTextbox = null;
        public static PdfFunctions.STypeReturn typewriterTypeReturn;
    }
}
