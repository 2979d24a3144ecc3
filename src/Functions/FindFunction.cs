/*
 * Runs an incremental, case-insensitive text search over the open PDF and steps through the
 * results. FindMatchingText starts one BackgroundWorker, kept in Globals.FindWorker. Its loop,
 * FindMatchesAsync, polls the find box about every half second and, when the text has changed,
 * calls GetListOfMatches, which scans a temp copy of the file in a separate hidden viewer. Results
 * are stored in Globals.matchingStringsPositions as "page-charIndex" strings, and
 * Globals.CurrentMatchedText is the selected index, which MoveToNextMatch and MoveToPreviousMatch
 * advance with wraparound. The static UserInput flag, set by further typing, makes the worker hold
 * off or abandon a scan and start again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Controls.WinForms;

namespace CalvaFen.Functions
{
    class FindFunction
    {
        /// <summary>
        /// Set by FindMatchingText on each keystroke while a worker exists. While it is true the
        /// worker skips a pass and sleeps, and GetListOfMatches stops at its next page or match.
        /// </summary>
        public static bool UserInput = false;

        #region Find Functions

        /// <summary>
        /// Does nothing when no document is loaded. Closing clears the highlight and the search
        /// box, and cancels and drops the worker. Opening shows the panel and moves focus to the
        /// search box.
        /// </summary>
        public static void ToggleFindPanel(bool open)
        {
            if (Globals.MainPdfViewer.Document != null)
            {
                // Paired with ResumeLayout below so that the visibility and focus changes are laid
                // out in one pass.
                Globals.MainWindow.SuspendLayout();
                if (open == false)
                {
                    Globals.MainWindow.FindFeaturePanel.Visible = false;
                    Globals.MainPdfViewer.RemoveHighlightFromText();
                    Globals.MainPdfViewer.Focus();
                    Globals.MainWindow.FindTextBox.Text = string.Empty;
                    try
                    {
                        if (Globals.FindWorker != null)
                        {
                            // CancelAsync only requests a stop, and the worker loop exits the next
                            // time it checks CancellationPending. Clearing the reference lets the
                            // next FindMatchingText call create a fresh worker.
                            Globals.FindWorker.CancelAsync();
                            Globals.FindWorker = null;
                        }
                    }
                    catch (NullReferenceException ex)
                    {
                        Program.LogError(ex, 1002, EventLogEntryType.Error);
                    }
                }
                else
                {
                    Globals.MainWindow.FindFeaturePanel.Visible = true;
                    Globals.MainWindow.FindFeaturePanel.Select();
                    Globals.MainWindow.FindTextBox.Select();
                }

                Globals.MainWindow.ResumeLayout();
            }
        }

        /// <summary>
        /// Called for each change to the search text. An empty box resets the label to "0/0",
        /// disables both step buttons and sets CurrentMatchedText to -1. Otherwise the first call
        /// starts the worker. Later calls only raise UserInput, because the running worker reads
        /// the box itself.
        /// </summary>
        public static void FindMatchingText()
        {
            if (!string.IsNullOrEmpty(Globals.MainWindow.FindTextBox.Text))
            {
                try
                {
                    if (Globals.FindWorker == null)
                    {
                        // Cancellation support is required so that CancelAsync in ToggleFindPanel
                        // sets CancellationPending instead of throwing.
                        System.ComponentModel.BackgroundWorker FindWorker = new System.ComponentModel.BackgroundWorker()
                        {
                            WorkerSupportsCancellation = true
                        };
                        FindWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(FindMatchesAsync);
                        Globals.FindWorker = FindWorker;
                        FindWorker.RunWorkerAsync();
                    }
                    else
                    {
                        UserInput = true;
                    }
                }
                catch (Exception ex)
                {
                    Program.LogError(ex, 1002, EventLogEntryType.Error);
                }
            }
            else
            {
                Globals.MainWindow.MatchedTextCountLbl.Text = "0/0";
                Globals.MainWindow.NextFindBtn.Enabled = false;
                Globals.MainWindow.PreviousFindBtn.Enabled = false;
                Globals.CurrentMatchedText = -1;
            }
        }

        /// <summary>
        /// Worker loop that runs until cancellation. lastFind holds the lowercased text of the last
        /// search, so a pass with unchanged text does nothing. Finding matches selects the first
        /// one, highlights it green and scrolls to it. Finding none, or having the box emptied
        /// after a search, clears the label, buttons, current index and highlights.
        /// </summary>
        public static void FindMatchesAsync(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                string lastFind = "";
                while (!((System.ComponentModel.BackgroundWorker)sender).CancellationPending)
                {
                    // This debounces typing. For keys at 0, 200 and 400 ms, the flag is still set
                    // at the 500 ms check, so the search waits until a pass finds no new
                    // keystroke.
                    if (UserInput)
                    {
                        UserInput = false;
                        Thread.Sleep(500);
                        continue;
                    }

                    // The text box is read on the UI thread through Invoke, because this code runs
                    // on the worker thread.
                    string findText = (string)Globals.MainWindow.Invoke(new Func<string>(() => Globals.MainWindow.FindTextBox.Text));
                    if (!string.IsNullOrEmpty(findText))
                    {
                        // The comparison uses lowercase text and requires at least two characters.
                        // Typing a single "a" after a search leaves the earlier results on screen,
                        // while "ab" starts a new search.
                        if (lastFind != findText.ToLower() && findText.Length > 1)
                        {
                            lastFind = findText.ToLower();

                            Globals.MainWindow.Invoke(new Action(() =>
                            {
                                Globals.MainWindow.LoadingStatusPictureBox.Enabled = true;
                                Globals.MainWindow.LoadingStatusPictureBox.Visible = true;
                                // The matches of an earlier search are replaced while this one runs.
                                Globals.MainWindow.NextFindBtn.Enabled = false;
                                Globals.MainWindow.PreviousFindBtn.Enabled = false;
                            }));

                            string textToFind = findText.ToLower();

                            Globals.MainPdfViewer.Invoke(new Action(() =>
                            {
                                Globals.MainPdfViewer.DeselectText();
                                Globals.MainPdfViewer.RemoveHighlightFromText();
                                Globals.functions.DisableHighlightTimer();
                            }));

                            // Cleared right before the scan, so only keystrokes made during the
                            // scan can cut it short.
                            UserInput = false;
                            GetListOfMatches(textToFind);

                            if (UserInput)
                            {
                                // The search was cut short, so it runs again once the keys stop.
                                lastFind = "";
                                continue;
                            }

                            if (Globals.matchingStringsPositions.Count > 0)
                            {
                                // The first match becomes current. Each entry splits at '-' into a
                                // page index and a char index, so "3-120" gives page 3, char 120.
                                Globals.CurrentMatchedText = 0;
                                Globals.MainWindow.Invoke(new Action(() =>
                                {
                                    Globals.MainWindow.NextFindBtn.Enabled = true;
                                }));
                                Globals.MainWindow.Invoke(new Action(() =>
                                {
                                    Globals.MainWindow.PreviousFindBtn.Enabled = true;
                                }));

                                Globals.MainWindow.Invoke(new Action(() =>
                                {
                                    Globals.MainWindow.MatchedTextCountLbl.Text = "1/" + Globals.matchingStringsPositions.Count.ToString();
                                }));

                                string[] itemData = Globals.matchingStringsPositions[0].Split('-');
                                // The page is set first, and ScrollToChar is then given only the
                                // char index.
                                Globals.functions.SetCurrentPageIndex(Int32.Parse(itemData[0]));
                                Globals.MainPdfViewer.Invoke(new Action(() =>
                                {
                                    Globals.MainPdfViewer.ScrollToChar(Int32.Parse(itemData[1]));
                                }));
                                Globals.MainPdfViewer.Invoke(new Action(() =>
                                {
                                    Globals.MainPdfViewer.HighlightText(Int32.Parse(itemData[0]), Int32.Parse(itemData[1]), textToFind.Length, Color.Green);
                                }));

                                // After scrolling to the match, the view is moved up by half the
                                // viewer height. AutoScrollPosition reads back negative offsets
                                // and is set with positive ones. With asp.Y = -1500 and a height
                                // of 800, the new position is 1100, which is 400 px higher.
                                Point asp = (Point)Globals.MainPdfViewer.Invoke(new Func<Point>(() => Globals.MainPdfViewer.AutoScrollPosition));
                                int scrollChangeAmount = (int)Globals.MainPdfViewer.Invoke(new Func<int>(() => Globals.MainPdfViewer.Height / 2));

                                Globals.MainPdfViewer.Invoke(new Action(() =>
                                {
                                    Globals.MainPdfViewer.SuspendLayout();
                                }));

                                // The shift is skipped when the scroll value is within 924 of the
                                // maximum. When the value is less than half the height, the view
                                // goes to the top instead.
                                if ((bool)Globals.MainPdfViewer.Invoke(new Func<bool>(() => Globals.MainPdfViewer.VerticalScroll.Value < (Globals.MainPdfViewer.VerticalScroll.Maximum - 924))))
                                {
                                    if ((bool)Globals.MainPdfViewer.Invoke(new Func<bool>(() => Globals.MainPdfViewer.VerticalScroll.Value >= scrollChangeAmount)))
                                    {
                                        Globals.MainPdfViewer.Invoke(new Action(() =>
                                        {
                                            Globals.MainPdfViewer.AutoScrollPosition = new Point(-asp.X, -asp.Y - scrollChangeAmount);
                                        }));
                                    }
                                    else
                                    {
                                        Globals.MainPdfViewer.Invoke(new Action(() =>
                                        {
                                            Globals.MainPdfViewer.AutoScrollPosition = new Point(-asp.X, 0);
                                        }));
                                    }
                                }

                                Globals.MainPdfViewer.Invoke(new Action(() =>
                                {
                                    Globals.MainPdfViewer.ResumeLayout();
                                }));

                                lastFind = textToFind;
                            }
                            else if (!string.IsNullOrEmpty(lastFind))
                            {
                                Globals.MainWindow.Invoke(new Action(() =>
                                {
                                    Globals.MainWindow.MatchedTextCountLbl.Text = "0/0";
                                }));

                                Globals.MainWindow.Invoke(new Action(() =>
                                {
                                    Globals.MainWindow.NextFindBtn.Enabled = false;
                                }));

                                Globals.MainWindow.Invoke(new Action(() =>
                                {
                                    Globals.MainWindow.PreviousFindBtn.Enabled = false;
                                }));

                                Globals.CurrentMatchedText = -1;

                                Globals.MainPdfViewer.Invoke(new Action(() =>
                                {
                                    Globals.MainPdfViewer.DeselectText();
                                    Globals.MainPdfViewer.RemoveHighlightFromText();
                                    Globals.functions.DisableHighlightTimer();
                                }));

                                lastFind = textToFind;
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(lastFind))
                    {
                        Globals.MainWindow.Invoke(new Action(() =>
                        {
                            Globals.MainWindow.MatchedTextCountLbl.Text = "0/0";
                        }));

                        Globals.MainWindow.Invoke(new Action(() =>
                        {
                            Globals.MainWindow.NextFindBtn.Enabled = false;
                        }));

                        Globals.MainWindow.Invoke(new Action(() =>
                        {
                            Globals.MainWindow.PreviousFindBtn.Enabled = false;
                        }));

                        Globals.CurrentMatchedText = -1;

                        Globals.MainPdfViewer.Invoke(new Action(() =>
                        {
                            Globals.MainPdfViewer.DeselectText();
                            Globals.MainPdfViewer.RemoveHighlightFromText();
                            Globals.functions.DisableHighlightTimer();
                        }));

                        lastFind = "";
                    }

                    // The spinner is hidden and the loop waits only when no keystroke arrived.
                    // Otherwise the next pass handles UserInput straight away.
                    if (!UserInput)
                    {
                        Globals.MainWindow.Invoke(new Action(() =>
                        {
                            Globals.MainWindow.LoadingStatusPictureBox.Enabled = false;
                            Globals.MainWindow.LoadingStatusPictureBox.Visible = false;
                        }));

                        Thread.Sleep(500);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // On thread abort the spinner is hidden. A failure here is logged rather than
                // rethrown.
                try
                {
                    Globals.MainWindow.Invoke(new Action(() =>
                    {
                        Globals.MainWindow.LoadingStatusPictureBox.Enabled = false;
                        Globals.MainWindow.LoadingStatusPictureBox.Visible = false;
                    }));
                }
                catch (Exception ex)
                {
                    Program.LogError(ex, 1002, EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                // Any other error ends the loop. The worker is cancelled and dropped so that the
                // next FindMatchingText call starts a new one.
                Program.LogError(ex, 1002, EventLogEntryType.Error);
                Globals.FindWorker?.CancelAsync();
                Globals.FindWorker = null;
            }
        }

        /// <summary>
        /// Builds the match list with a second, hidden PdfViewer rather than the main viewer. The
        /// file is copied once into the temp folder under its own name, and the path is cached in
        /// Globals.tempFindFunctionFile for later searches. The list is assigned to
        /// Globals.matchingStringsPositions only at the end, even when UserInput stopped the scan
        /// early.
        /// </summary>
        public static void GetListOfMatches(string textToFind)
        {
            List<string> matchingStringsPositions = new List<string>();

            PdfViewer pdfViewer = new PdfViewer();
            //If string is empty set it to the temp path name
            if (string.IsNullOrEmpty(Globals.tempFindFunctionFile))
            {
                Globals.tempFindFunctionFile = Path.GetTempPath() + Path.GetFileName(Globals.sPath);
                //Ensure temp exists
                if (!File.Exists(Globals.tempFindFunctionFile))
                {
                    // The copy is skipped when a file of that name already exists in the temp
                    // folder, and the existing file is then used as it is.
                    File.Copy(Globals.sPath, Globals.tempFindFunctionFile);
                }
            }
            // The SecureString password is copied into an unmanaged buffer, which is zeroed and
            // freed in finally even when LoadDocument throws.
            if (Globals.PdfPassword != null)
            {
                IntPtr valuePtr = IntPtr.Zero;
                try
                {
                    valuePtr = Marshal.SecureStringToGlobalAllocUnicode(Globals.PdfPassword);
                    string pswd = Marshal.PtrToStringUni(valuePtr);
                    pdfViewer.LoadDocument(Globals.tempFindFunctionFile, pswd);
                }
                finally
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
                }
            }
            else
            {
                pdfViewer.LoadDocument(Globals.tempFindFunctionFile, (string)null);
            }

            foreach (PdfPage page in pdfViewer.Document.Pages)
            {
                if (UserInput) { break; }

                string page_Text = "";
                bool gotPageText = false;
                int repeatCount = 0;

                // Text extraction is tried up to 10 times, 10 ms apart. After ten failures
                // page_Text stays "", and that page gives no matches.
                while (!gotPageText)
                {
                    if (repeatCount >= 10)
                    {
                        break;
                    }

                    try
                    {
                        page_Text = page.Text.GetText(0, page.Text.CountChars).ToLower();
                        gotPageText = true;
                    }
                    catch
                    {
                        Thread.Sleep(10);
                        repeatCount++;
                    }
                }

                // Both the page text and the search text are lowercase here, which makes the match
                // case-insensitive.
                var matchingStrings = AllIndexesOf(page_Text, textToFind);

                foreach (string matchingString in matchingStrings)
                {
                    if (UserInput) { break; }

                    matchingStringsPositions.Add(page.PageIndex.ToString() + "-" + matchingString);
                }
            }

            // The hidden viewer is closed and disposed before the results are assigned, so each
            // search loads the file again.
            pdfViewer.CloseDocument();
            pdfViewer.Dispose();

            Globals.matchingStringsPositions = matchingStringsPositions;
        }

        /// <summary>
        /// Returns the start indexes, as strings, of non-overlapping occurrences scanned left to
        /// right. "aaaa" with "aa" gives "0" and "2", but not "1". An empty value throws, because
        /// IndexOf would find "" at the same index forever. IndexOf(string, int) compares using the
        /// current culture.
        /// </summary>
        public static List<string> AllIndexesOf(string str, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentException("the string to find may not be empty", "value");
            }

            List<string> indexes = new List<string>();

            int index = 0;

            while (true)
            {
                index = str.IndexOf(value, index);

                if (index == -1)
                {
                    return indexes;
                }

                indexes.Add(index.ToString());

                // Skipping past the whole match keeps the results from overlapping and guarantees
                // the loop moves forward.
                index += value.Length;
            }
        }

        /// <summary>
        /// Repaints the current match transparent to hide its highlight, then advances with
        /// wraparound, updates the 1-based label, highlights the new match green and scrolls to it.
        /// The list must be non-empty and the current index valid. The highlight length is taken
        /// from the box's current text. With 5 matches, index 4 wraps to 0 and the label reads
        /// "1/5".
        /// </summary>
        public static void MoveToNextMatch()
        {
            string[] itemData;

            itemData = Globals.matchingStringsPositions[Globals.CurrentMatchedText].Split('-');
            Globals.MainPdfViewer.HighlightText(Int32.Parse(itemData[0]), Int32.Parse(itemData[1]), Globals.MainWindow.FindTextBox.Text.Length, Color.Transparent);

            Globals.CurrentMatchedText++;
            //Return back to the start
            if (Globals.CurrentMatchedText > Globals.matchingStringsPositions.Count - 1)
            {
                Globals.CurrentMatchedText = 0;
            }

            itemData = Globals.matchingStringsPositions[Globals.CurrentMatchedText].Split('-');

            Globals.MainWindow.MatchedTextCountLbl.Text = ((Globals.CurrentMatchedText) + 1).ToString() + "/" + Globals.matchingStringsPositions.Count.ToString();
            Globals.MainPdfViewer.HighlightText(Int32.Parse(itemData[0]), Int32.Parse(itemData[1]), Globals.MainWindow.FindTextBox.Text.Length, Color.Green);

            // This overload takes both page and char index. The view is then moved up by half the
            // viewer height, as for the first match but without the limit near the bottom.
            Globals.MainPdfViewer.ScrollToChar(Int32.Parse(itemData[0]), Int32.Parse(itemData[1]));

            System.Drawing.Point asp = Globals.MainPdfViewer.AutoScrollPosition;
            int scrollChangeAmount = Globals.MainPdfViewer.Height / 2;
            Globals.MainPdfViewer.AutoScrollPosition = new System.Drawing.Point(-asp.X, -asp.Y - scrollChangeAmount);
        }

        /// <summary>
        /// Mirror of MoveToNextMatch. Index 0 wraps to Count - 1, so with 5 matches, stepping back
        /// from "1/5" shows "5/5".
        /// </summary>
        public static void MoveToPreviousMatch()
        {
            string[] itemData;

            itemData = Globals.matchingStringsPositions[Globals.CurrentMatchedText].Split('-');
            Globals.MainPdfViewer.HighlightText(Int32.Parse(itemData[0]), Int32.Parse(itemData[1]), Globals.MainWindow.FindTextBox.Text.Length, Color.Transparent);

            Globals.CurrentMatchedText--;
            //Return back to the end
            if (Globals.CurrentMatchedText < 0)
            {
                Globals.CurrentMatchedText = Globals.matchingStringsPositions.Count - 1;
            }

            itemData = Globals.matchingStringsPositions[Globals.CurrentMatchedText].Split('-');

            Globals.MainWindow.MatchedTextCountLbl.Text = ((Globals.CurrentMatchedText) + 1).ToString() + "/" + Globals.matchingStringsPositions.Count.ToString();
            Globals.MainPdfViewer.HighlightText(Int32.Parse(itemData[0]), Int32.Parse(itemData[1]), Globals.MainWindow.FindTextBox.Text.Length, Color.Green);

            Globals.functions.SetCurrentPageIndex(Int32.Parse(itemData[0]));
            Globals.MainPdfViewer.ScrollToChar(Int32.Parse(itemData[1]));

            int scrollChangeAmount = Globals.MainPdfViewer.Height / 2;
            // Same range check as the worker. The scroll value is reduced by half the height, or
            // set to 0 when it is smaller, so it never goes negative.
            if (Globals.MainPdfViewer.VerticalScroll.Value < (Globals.MainPdfViewer.VerticalScroll.Maximum - 924))
            {
                if (Globals.MainPdfViewer.VerticalScroll.Value >= scrollChangeAmount)
                {
                    Globals.MainPdfViewer.VerticalScroll.Value -= scrollChangeAmount;
                }
                else
                {
                    Globals.MainPdfViewer.VerticalScroll.Value = 0;
                }
            }
        }

        /// <summary>
        /// Key handler for the find panel. Escape closes the panel. Shift+F3 goes to the previous
        /// match, and F3 or Enter goes to the next one, only while the panel is visible. Any other
        /// key runs FindMatchingText when isSearch is true. Shift+F3 is tested before plain F3,
        /// which would otherwise catch it.
        /// </summary>
        public static void PanelKeyPress(System.Windows.Forms.KeyEventArgs e, bool isSearch)
        {
            // Ctrl+F is suppressed here but not returned from, so it still reaches the search call
            // below.
            if(e.Control && e.KeyCode == System.Windows.Forms.Keys.F)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                FindFunction.ToggleFindPanel(false);
                e.Handled = true;
                e.SuppressKeyPress = true;
                Globals.MainPdfViewer.Focus();
                return;
            }
            if (e.Shift && e.KeyCode == System.Windows.Forms.Keys.F3 && Globals.MainWindow.FindFeaturePanel.Visible)
            {
                Globals.MainWindow.PreviousFindBtn.PerformClick();
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.F3 || e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                if (Globals.MainWindow.FindFeaturePanel.Visible)
                {
                    e.SuppressKeyPress = true;
                    Globals.MainWindow.NextFindBtn.PerformClick();
                    return;
                }
            }
            if (isSearch)
            {
                FindFunction.FindMatchingText();
            }
        }
        #endregion
    }
}
