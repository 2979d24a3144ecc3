using System;
using System.Diagnostics;
using System.Windows.Forms;
using Patagames.Pdf.Net.Controls.WinForms;

namespace CalvaFen.Functions
{
    /// <summary>
    /// The main window's keyboard shortcuts, for the keys that no menu item carries.
    /// </summary>
    class KeyboardShortcuts
    {
        /// <summary>
        /// Acts on a key pressed anywhere in the main window.
        /// </summary>
        public static void KeyDownPDF(ref KeyEventArgs e)
        {
            try
            {
                // Function keys
                if (e.Shift && e.KeyCode == Keys.F13) // Shift + F13
                {
                    XMLWriter.GetAndSortHighlightsByPage();
                }
                else if (e.Control && e.Shift && e.KeyCode == Keys.T) //Ctrl + Shift + T
                {
                    // Reopens the file stored as the last file, at its stored page and zoom.
                    SaveLoadFile.LoadLastFile();
                }

                // Page navs
                else if (Globals.CreatingTypewriter && e.KeyCode >= Keys.PageUp && e.KeyCode <= Keys.Down)
                {
                    // PageUp, PageDown, End, Home and the arrows stay with an open typewriter note box.
                }
                else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
                {
                    Globals.functions.PageChangeArrowKeys(e);
                }
                else if (e.KeyCode == Keys.Left) //Key Left
                {
                    Globals.functions.PageChangePDF(PdfFunctions.PageNavigationEnum.PreviousPage);
                }
                else if (e.KeyCode == Keys.Right) //Key Right
                {
                    Globals.functions.PageChangePDF(PdfFunctions.PageNavigationEnum.NextPage);
                }

                // Play and Stop Buttons
                else if (e.Control && e.KeyCode == Keys.Enter) // Ctrl + Enter
                {
                    Globals.MainWindow.btnPlay.PerformClick();
                }
                else if (e.KeyCode == Keys.Escape)  // Escape
                {
                    TextToSpeech.StopTextPDF();
                    Globals.MainPdfViewer.DeselectText();
                    FindFunction.ToggleFindPanel(false);
                }

                else if (e.Control && (e.KeyCode == Keys.Oemplus || e.KeyCode == Keys.Add)) // Ctrl + '+'
                {
                    ZoomFunction.ZoomIn();
                }
                else if (e.Control && (e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract)) // Ctrl + '-'
                {
                    ZoomFunction.ZoomOut();
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad0 || e.KeyCode == Keys.D0)) // Ctrl + '0'
                {
                    ZoomFunction.ZoomPDF(SizeModes.FitToWidth);
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad8 || e.KeyCode == Keys.D8)) // Ctrl + '8'
                {
                    Globals.functions.SetReaderVolume(Globals.functions.GetReaderVolume() + 10);
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad2 || e.KeyCode == Keys.D2)) // Ctrl + '2'
                {
                    Globals.functions.SetReaderVolume(Globals.functions.GetReaderVolume() - 10);
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad6 || e.KeyCode == Keys.D6)) // Ctrl + '6'
                {
                    SpeechSettings.VoiceSpeed++;
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad4 || e.KeyCode == Keys.D4)) // Ctrl + '4'
                {
                    SpeechSettings.VoiceSpeed--;
                }
                else if (e.Control && (e.KeyCode == Keys.NumPad5 || e.KeyCode == Keys.D5)) // Ctrl + '5'
                {
                    Globals.functions.ToggleSpeech();
                }

                // Other
                else if (e.KeyCode == Keys.Home) // Home key
                {
                    Globals.functions.PageChangePDF(PdfFunctions.PageNavigationEnum.FirstPage);
                }
                else if (e.KeyCode == Keys.End) // End key
                {
                    Globals.functions.PageChangePDF(PdfFunctions.PageNavigationEnum.LastPage);
                }
                else if (e.KeyCode == Keys.Delete && Globals.selectedHighlightIndex > -1) // Delete key
                {
                    Highlighting.DeleteHighlight();
                }

                // Find text
                else if (e.KeyCode == Keys.F3 && Globals.MainWindow.FindFeaturePanel.Visible) // F3
                {
                    (e.Shift ? Globals.MainWindow.PreviousFindBtn : Globals.MainWindow.NextFindBtn).PerformClick();
                    // Handled here, so that the find box does not move on a second time.
                    e.Handled = true;
                }
                else if (e.Control && e.KeyCode == Keys.F) // Ctrl + F
                {
                    FindFunction.ToggleFindPanel(true);
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (e.Control && e.KeyCode == Keys.G) // Ctrl + G
                {
                    Globals.functions.PageChangePDF(PdfFunctions.PageNavigationEnum.GotoPage);
                }
                else if (Char.IsLetter((char)e.KeyCode) || Char.IsNumber((char)e.KeyCode) || Char.IsPunctuation((char)e.KeyCode)) // Typing
                {
                    // Typing without Ctrl, for example into a form field, marks the document as
                    // changed.
                    if (!e.Control)
                    {
                        SaveLoadFile.SaveFlagToggle(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }
    }
}
