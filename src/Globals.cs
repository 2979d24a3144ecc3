/*
 * Holds program-wide static state: the main window, helper functions and PDF viewer, flags and
 * layout values for the highlight and typed-text annotation modes, and the read-aloud voice, speed
 * and speech synthesizers.
 */
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.BasicTypes;
using Patagames.Pdf.Net.Controls.WinForms;
using System.Drawing;
using System.Speech.Synthesis;
using System.Windows.Forms;

namespace CalvaFen.Utilities
{
    class Globals
    {
        public static MainForm MainWindow;
        public static CalvaFenFunctions functions;
        public static PdfViewer PdfViewer;
        public static bool HighlightSelected;
        public static bool TypewriterSelected;
        public static bool CreatingTypewriter;
        public static Point typewriterPosition;
        public static int typewriterWidth;
        public static float typewriterFontSize;
        public static bool typewriterComplete;
        public static bool typewriterApply;
        public static TextBox typewriterTextbox;
        public static CalvaFenFunctions.STypeReturn typewriterTypeReturn;
        public static PdfTypeArray originalPositions;
        /// <summary>
        /// As static fields these start at their defaults, so VoiceSpeed is zero and the voice and
        /// both synthesizers are null until code assigns them.
        /// </summary>
        public static int VoiceSpeed;
        public static VoiceInfo SelectedVoice;
        public static SpeechSynthesizer textReader;
        public static SpeechSynthesizer textSelect;
    }
}
