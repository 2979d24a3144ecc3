using Patagames.Pdf;
using Patagames.Pdf.Enums;
using SpeechLib;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace CalvaFen.Functions
{
    class TextToSpeech
    {
        #region Event Handlers
        // Set up speech handler to SpVoice object        
        public static SpVoice SpVoiceReader = null;
        public static SpVoice SpVoiceSelection = null;
        public static SpVoice SpVoiceNone = null;
        #endregion

        public static bool ReaderChangingPage = false;
        
        public static bool SelectionFromHighlightTimer = false;

        public static BackgroundWorker VoiceMonitor = null;
        
        public static Regex ReferencePattern = new Regex(@"\([^\(\)\[\]]*\d[^\(\)\[\]]*\)|\[[^\(\)\[\]]*\d[^\(\)\[\]]*\]");

        // Set start point for reader to automatically start from
        public void SetStart()
        {
            try
            {
                Globals.functions.ResetPagePDF();
                Globals.bStop = false;
                Globals.iCount = Globals.MainPdfViewer.SelectInfo.StartIndex;
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        // Start TTS based on $speechType
        // Reader - read the page sentence by sentence from the current start point
        // Selection - read the selected text
        // None - read the given text
        public static void StartSpeech(TextSpeechTypes speechType, String text = "")
        {
            try
            {
                // Check if document is markered
                if (Globals.MainPdfViewer.Document == null)
                {
                    return; 
                }

                // If Selection from SelectionHighlightMonitior, don't read
                if (SelectionFromHighlightTimer)
                {
                    SelectionFromHighlightTimer = false;
                    return;
                }

                // Return if the pdf reader is already playing (fix for double play)
                if (SpVoiceReader != null)
                {
                    return;
                }

                // Prevent issue where reader follows the user's person selection mid-sentence
                Globals.functions.DisableHighlightTimer();

                // Remove any highlighting 
                Globals.MainPdfViewer.RemoveHighlightFromText(Globals.MainPdfViewer.CurrentIndex, Globals.iHighlightChar, 1);

                // Stop reading if another thread is already reading when starting new instance
                if (SpVoiceReader != null || SpVoiceSelection != null)
                {
                    StopTextPDF();
                }
                
                // Speech trigged via selecting word(s) + ctrl + e
                if (text != "" && speechType == TextSpeechTypes.Selection)
                {
                    text = ReferencePattern.Replace(text, "");

                    GenerateVoiceObject(TextSpeechTypes.Selection);
                    
                    Globals.MainWindow.btnStop.Enabled = true;
                    Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButton;
                    Globals.functions.TogglePlayButtons(false, true);
                    
                    SpVoiceSelection.Speak(text.Trim(), SpeechVoiceSpeakFlags.SVSFlagsAsync); //PurgeBeforeSpeak, Async
                    Globals.bReader = true;

                    // Start event handler
                    StartVoiceMonitor();

                    // Reset iCount ready for next selection
                    Globals.iCount = Globals.MainPdfViewer.SelectInfo.EndIndex+1;
                }

                // Speech triggered via form timer or mouse click on play button
                else if (speechType == TextSpeechTypes.Reader)
                {
                    GenerateVoiceObject(TextSpeechTypes.Reader);

                    Globals.iLastCharIndex = Globals.MainPdfViewer.Document.Pages[Globals.MainPdfViewer.CurrentIndex].Text.CountChars;

                    if (Globals.iSelected == Globals.iLastCharIndex)
                    {
                        Globals.functions.ResetPagePDF();
                    }

                    // Remove any highlighting 
                    Globals.MainPdfViewer.RemoveHighlightFromText();
                     
                    Globals.functions.ResetFlagsAndToggleButtons();
                    Globals.functions.DisableHighlightTimer();

                    Globals.bReader = true;
                    Globals.iSelected = Globals.iCount;

                    SentenceAutomation();

                    // Start event handler
                    StartVoiceMonitor();

                    Globals.MainWindow.btnPlay.Enabled = false;
                    Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButtonDisabled;

                    Globals.MainWindow.btnStop.Enabled = true;
                    Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButton;
                } 

                // Speech triggered from Read()
                else if (speechType == TextSpeechTypes.None)
                {
                    GenerateVoiceObject(TextSpeechTypes.None);

                    Globals.MainWindow.btnStop.Enabled = true;

                    Globals.functions.TogglePlayButtons(false, true);

                    SpVoiceNone.Speak(text.Trim(), SpeechVoiceSpeakFlags.SVSFlagsAsync); //PurgeBeforeSpeak, Async

                    Globals.bReader = true;

                    // Start event handler
                    StartVoiceMonitor();
                } 

                // If reader unable to start
                else
                {
                    // If reader not started, disable stop button
                    if (SpVoiceReader == null)
                    {
                        Globals.MainWindow.btnStop.Enabled = false;
                        Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButtonDisabled;
                    }
                }

            }
            catch (NullReferenceException ex)
            {
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        #region Stop Function
        // Stop button clicked:
        // Release the voice objects
        // Remove the highlighting and reset the play and stop buttons
        public static void StopTextPDF()
        {
            if (SpVoiceReader == null && SpVoiceSelection == null && SpVoiceNone == null)
            {
                return;
            }

            try
            {
                // Reset all voice objects
                ResetVoiceObjects();

                // Resets flags used in class
                Globals.bReader = false;
                
                // Removes all PDF highlighting
                Globals.MainPdfViewer.RemoveHighlightFromText(Globals.MainPdfViewer.CurrentIndex, 0, Globals.iSelected);
                
                // Handles toggling UI
                Globals.MainWindow.btnStop.Enabled = false;
                Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButtonDisabled;  
                
                // Enable play button back to default mode
                if (Globals.MainPdfViewer.CurrentPage.Text.CountChars > 0)
                {
                    Globals.MainWindow.btnPlay.Enabled = true;
                    Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButton;
                }
                else
                {
                    Globals.MainWindow.btnPlay.Enabled = false;
                    Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButtonDisabled;
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        #endregion

        // Iterates through the current page to read a selected number of characters aloud
        public static void SentenceAutomation()
        {
            try
            {
                // Text to read aloud automatically
                while (Globals.bReader)
                {
                    // Find first index character (non punctuated)
                    if (Globals.iCount >= Globals.iLastCharIndex)
                    {
                        // The reader changes the page, so the page change leaves it reading.
                        ReaderChangingPage = true;
                        Globals.MainPdfViewer.CurrentIndex += 1;
                        Globals.iLastCharIndex = Globals.MainPdfViewer.Document.Pages[Globals.MainPdfViewer.CurrentIndex].Text.CountChars;
                        Globals.functions.ResetPagePDF();
                    }

                    // Find beginning of new sentence
                    while (true)
                    {
                        if (Globals.iCount == 0 || Globals.iCount + 1 >= Globals.iLastCharIndex || char.IsLetterOrDigit(Globals.MainPdfViewer.CurrentPage.Text.GetCharacter((Globals.iCount + 1))))
                        {
                            break;
                        }
                        Globals.iCount++;
                    }

                    int SecondaryHighilghtIndex = Globals.iCount;

                    //Check if we are highlighting white space at the start and move the highlight over a bit to the content it self
                    for (int i = 0; i < Globals.MainPdfViewer.SelectedText.Length; i++)
                    {
                        if (!char.IsWhiteSpace(Globals.MainPdfViewer.SelectedText[i]) && Globals.MainPdfViewer.SelectedText[i] != '.')
                        {
                            break;
                        }
                        SecondaryHighilghtIndex++;
                    }

                    // Get selected text
                    Globals.MainPdfViewer.SelectText(Globals.MainPdfViewer.CurrentIndex, Globals.iCount, Globals.MainPdfViewer.CurrentIndex, Globals.iSelected);

                    // Check sentence against conditionals
                    if (TextCompare())
                    {
                        Globals.MainPdfViewer.ScrollToChar(Globals.MainPdfViewer.CurrentIndex, SecondaryHighilghtIndex);
                        int middleOfScreen = Globals.MainPdfViewer.Height / 2;

                        float virtualHeight = Globals.MainPdfViewer.VerticalScroll.Maximum - Globals.MainPdfViewer.VerticalScroll.Minimum + Globals.MainPdfViewer.Height;

                        float realHeight = Globals.MainPdfViewer.Height / virtualHeight * Globals.MainPdfViewer.VerticalScroll.Maximum;

                        System.Drawing.Point position = Globals.MainPdfViewer.AutoScrollPosition;

                        if (Globals.MainPdfViewer.VerticalScroll.Value <= Globals.MainPdfViewer.VerticalScroll.Maximum - (int)realHeight - 285)
                        {
                            if (Globals.MainPdfViewer.VerticalScroll.Value >= middleOfScreen)
                            {
                                Globals.MainPdfViewer.AutoScrollPosition = new System.Drawing.Point(-position.X, -position.Y - middleOfScreen);
                            }
                            else
                            {
                                Globals.MainPdfViewer.AutoScrollPosition = new System.Drawing.Point(-position.X, 0);
                            }
                        }
                           
                        // read text from index count to last sentence index
                        // if sentence ends in "." Sp will still read normally
                        // Store vars into temp variable
                        String textToRead = Globals.MainPdfViewer.SelectedText;

                        //Strip out references from parsed text
                        textToRead = ReferencePattern.Replace(textToRead, "");
                        
                        // Ensures no misfire during reading
                        Globals.functions.DisableHighlightTimer();

                        // Remove other highlights before highlighting the new section
                        Globals.MainPdfViewer.RemoveHighlightFromText(Globals.MainPdfViewer.CurrentIndex, 0, Globals.iSelected);

                        // Highlight text and deselect it (no easy solution for highlighting with VS PDFium adapter)
                        Globals.MainPdfViewer.HighlightSelectedText(Globals.textColour);
                        Globals.MainPdfViewer.DeselectText();

                        Globals.iCount = Globals.iSelected;

                        // Stop loop before reading begins
                        Globals.bReader = false;
                        SpVoiceReader.Speak(textToRead.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ").Trim(), SpeechVoiceSpeakFlags.SVSFlagsAsync); //PurgeBeforeSpeak, Async
                    }

                    if (Globals.iSelected == Globals.iLastCharIndex)
                    {
                        Globals.bReader = false;
                        Globals.bStop = true;
                    }
                    else
                    {
                        Globals.iSelected++;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        // Stop reading if conditional checks are true
        // relative to the index where it started reading from
        public static bool TextCompare()
        {
            bool bCont = false;
            try
            {
                char[] cCompare = { ' ', ' ', ' ', ' ', ' ' };

                // Grab characters in last sentence
                // -1
                if (Globals.MainPdfViewer.SelectedText.Length > 0)
                {
                    cCompare[0] = Convert.ToChar(Globals.MainPdfViewer.SelectedText.Substring((Globals.MainPdfViewer.SelectedText.Length - 1), 1));
                }
                // -2
                if (Globals.MainPdfViewer.SelectedText.Length > 1)
                {
                    cCompare[1] = Convert.ToChar(Globals.MainPdfViewer.SelectedText.Substring((Globals.MainPdfViewer.SelectedText.Length - 2), 1));
                }
                // -3
                if (Globals.MainPdfViewer.SelectedText.Length > 2)
                {
                    cCompare[2] = Convert.ToChar(Globals.MainPdfViewer.SelectedText.Substring((Globals.MainPdfViewer.SelectedText.Length - 3), 1));
                }
                // -4
                if (Globals.MainPdfViewer.SelectedText.Length > 3)
                {
                    cCompare[3] = Convert.ToChar(Globals.MainPdfViewer.SelectedText.Substring((Globals.MainPdfViewer.SelectedText.Length - 4), 1));
                }
                // -5
                if (Globals.MainPdfViewer.SelectedText.Length > 4)
                {
                    cCompare[4] = Convert.ToChar(Globals.MainPdfViewer.SelectedText.Substring((Globals.MainPdfViewer.SelectedText.Length - 5), 1));
                }


                // Compare characters
                // .g.e at end will not read& continue (skip/ stop to do)
                if (cCompare[0] == '.' && cCompare[1] == 'g' && cCompare[2]== '.' && cCompare[3] == 'e')
                {
                    bCont = false;
                }
                // .i. or .e. with continue after read
                else if ((cCompare[0] == '.' && cCompare[1] == 'i') || (cCompare[0] == '.' && cCompare[1] == 'e'))
                {
                    Globals.MainPdfViewer.SelectText(Globals.MainPdfViewer.CurrentIndex, Globals.iCount, Globals.MainPdfViewer.CurrentIndex, (Globals.iSelected + 2));

                    if (!string.IsNullOrEmpty(Globals.MainPdfViewer.SelectedText) && Globals.MainPdfViewer.SelectedText.Length > 2)
                    {
                        char cExtendedLast = Convert.ToChar(Globals.MainPdfViewer.SelectedText.Substring((Globals.MainPdfViewer.SelectedText.Length - 1), 1));
                        char cExtendedSecondLast = Convert.ToChar(Globals.MainPdfViewer.SelectedText.Substring((Globals.MainPdfViewer.SelectedText.Length - 2), 1));

                        if ((cCompare[1] == 'i' && cCompare[0] == '.' && cExtendedSecondLast == 'e' && cExtendedLast == '.') || (cCompare[1] == 'e' && cCompare[0] == '.' && cExtendedSecondLast == 'g' && cExtendedLast == '.'))
                        {
                            bCont = false;
                            Globals.iSelected = Globals.iSelected + 3; // 3 = number of dots and letters between i and . after
                        }
                        else
                        {                    
                            if (cCompare[0] == '.')
                            {
                                bCont = true;
                            }

                            Globals.MainPdfViewer.SelectText(Globals.MainPdfViewer.CurrentIndex, Globals.iCount, Globals.MainPdfViewer.CurrentIndex, Globals.iSelected);
                        }
                    }
                }
                // ? ! or . but ends sentence.dot
                else if (cCompare[0] == '?' || cCompare[0] == '!')
                {
                    // Set to true to read next line
                    try
                    {
                        if (char.IsPunctuation(Globals.MainPdfViewer.CurrentPage.Text.GetCharacter((Globals.iSelected + 1))))
                        {
                            bCont = false;
                        }
                        else
                        {
                            bCont = true;
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                        bCont = true;
                    }
                }
                // .
                else if (cCompare[0] == '.' && cCompare[1] == '.')
                {
                    bCont = false;
                    Globals.iCount = Globals.iCount + 1;
                }
                else if ((cCompare[0] == '”' || cCompare[0] == '"') && (cCompare[1] == '.' || cCompare[1] == '?' || cCompare[1] == '!'))
                {
                    bCont = true;
                }
                else if(cCompare[0] == '.')
                {
                    // Set to true to read next line
                    try
                    {
                        if (char.IsPunctuation(Globals.MainPdfViewer.CurrentPage.Text.GetCharacter((Globals.iSelected + 1))))
                        {
                            bCont = false;
                        }
                        else
                        {
                            bCont = true;
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                        bCont = true;
                    }
                } 
                // Read but need to get more of sentence to end with full stop
                else if (Globals.MainPdfViewer.SelectedText.Length > 2)
                {
                    // /r + /n + Upper letter
                    if ((cCompare[2] == '\r' && cCompare[1] == '\n' && Char.IsUpper(cCompare[0])) || 
                        (cCompare[2] == ' ' && cCompare[1] == '\r' && cCompare[0] == '\n') || 
                        (Globals.iSelected == Globals.iLastCharIndex))
                    {
                        char cTemp = ' ';
                        //Grab the next 2 characters following the /r/n
                        //This will catch whitespace on the following line making sure that we can see the next character
                        if (Globals.iSelected != Globals.iLastCharIndex)
                        {
                            try
                            {
                                cTemp = Convert.ToChar(Globals.MainPdfViewer.CurrentPage.Text.GetText((Globals.iSelected + 1), 2).Trim().Substring(0, 1));
                            }
                            catch (System.ArgumentOutOfRangeException)
                            {
                                //This catches a string modified from trim that is out of range
                                cTemp = ' ';
                                Console.WriteLine("Caught out of range exception.");
                            }
                        }

                        // If next character is Upper or last char of page
                        if (Char.IsUpper(cTemp) || Char.IsUpper(cCompare[0]) || (Globals.iSelected == Globals.iLastCharIndex))
                        {
                            Console.WriteLine("Continuing");

                            bCont = true;
                            Globals.iSelected = Globals.iSelected - 1;

                            // Re-check for / r / n
                            Globals.MainPdfViewer.SelectText(Globals.MainPdfViewer.CurrentIndex, Globals.iCount, Globals.MainPdfViewer.CurrentIndex, Globals.iSelected);
                        }
                        // If next character is Lower
                        else if (Char.IsLower(cTemp))
                        {
                            Console.WriteLine("Stopping");
                            bCont = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bCont = false;

                StopTextPDF();
                Globals.functions.TogglePlayButtons(true, true);

                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }


            return bCont;
        }

        // Manages reading after finishing each section
        // clear highlights
        // read from index to char that ends in dot
        // if we have nothing left to read aloud and we are at the end of our last page, stop
        // if we have nothing left to read aloud, and we are not at the last page, go to next page and read from there.
        public static void SpeechFinish()
        {
            if (SpVoiceSelection != null)
            {
                VoiceMonitor.CancelAsync();

                StopTextPDF();
            }
            else
            {
                Globals.MainPdfViewer.DeselectText();

                // Check for stop button click
                if (Globals.bStop)
                {
                    VoiceMonitor.CancelAsync();

                    Globals.bReader = false;
                    Globals.bStop = false;

                    Globals.MainWindow.btnStop.Enabled = false;
                    Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButtonDisabled;

                    Globals.MainWindow.btnPlay.Enabled = true;
                    Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButton;

                    Globals.MainPdfViewer.DeselectText();
                    Globals.MainPdfViewer.RemoveHighlightFromText();
                }

                // Continue on if last char of page is not reached
                else if ((Globals.iSelected + 1) < Globals.iLastCharIndex)
                {
                    Globals.bReader = true;
                    Globals.bStop = false;

                    // Keep looping in while() until whole page is read out
                    SentenceAutomation();

                    if (Globals.bStop)
                    {
                        Globals.MainWindow.btnStop.Enabled = false;
                        Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButtonDisabled;

                        Globals.MainWindow.btnPlay.Enabled = true;
                        Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButton;
                    }
                }

                // Exit switch as last char index is reached and new page at index + 2 exists
                else if ((Globals.iSelected + 1) >= Globals.iLastCharIndex &&
                         Globals.MainPdfViewer.Document.Pages.Count >= Globals.MainPdfViewer.CurrentIndex + 2)
                {
                    // If next page has words on, continue
                    if(Globals.MainPdfViewer.Document.Pages[Globals.MainPdfViewer.CurrentIndex + 1].Text.CountChars > 0)
                    {
                        // This enables auto scroll
                        ReaderChangingPage = true;

                        Globals.MainPdfViewer.DeselectText();
                        Globals.MainPdfViewer.RemoveHighlightFromText();

                        Globals.MainPdfViewer.CurrentIndex = Globals.MainPdfViewer.CurrentIndex + 1;
                        Globals.iLastCharIndex = Globals.MainPdfViewer.Document.Pages[Globals.MainPdfViewer.CurrentIndex].Text.CountChars;

                        Globals.functions.ResetPagePDF();

                        Globals.bReader = true;
                        Globals.bStop = false;

                        Globals.MainWindow.btnPlay.Enabled = false;
                        Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButtonDisabled;

                        Globals.MainWindow.btnStop.Enabled = true;
                        Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButton;

                        SentenceAutomation();
                    }
                    else
                    {
                        // This enables auto scroll
                        ReaderChangingPage = true;

                        Globals.MainPdfViewer.DeselectText();
                        Globals.MainPdfViewer.RemoveHighlightFromText();

                        Globals.MainPdfViewer.CurrentIndex = Globals.MainPdfViewer.CurrentIndex + 1;
                        Globals.iLastCharIndex = Globals.MainPdfViewer.Document.Pages[Globals.MainPdfViewer.CurrentIndex].Text.CountChars;

                        Globals.functions.ResetPagePDF();

                        Globals.bReader = true;
                        Globals.bStop = false;

                        Globals.MainWindow.btnPlay.Enabled = false;
                        Globals.MainWindow.btnPlay.BackgroundImage = Properties.Resources.PlayButtonDisabled;

                        Globals.MainWindow.btnStop.Enabled = false;
                        Globals.MainWindow.btnStop.BackgroundImage = Properties.Resources.StopButtonDisabled;

                        SpeechFinish();
                    }
                }
                // Eexit switch and stops at the end of the document
                else if ((Globals.iSelected + 1) >= Globals.iLastCharIndex)
                {
                    VoiceMonitor.CancelAsync(); // cancel here only

                    StopTextPDF();
                }
            }

            SaveLoadFile.UpdatePageUI(false);
        }

        // Set start point for reader to start from the given character index
        public static void SetStart(int charIndex)
        {
            try
            {

                Globals.functions.ResetPagePDF();
                Globals.bStop = false;
                Globals.iCount = charIndex;
                
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }

           
        }

        public enum TextSpeechTypes { Reader, Selection, None }

        // Generate the voice object, also stops the previous thread
        public static void GenerateVoiceObject(TextSpeechTypes speechType)
        {
            // Stop the object before resetting it
            if (SpVoiceReader != null || SpVoiceSelection != null || SpVoiceNone != null)
            {
                ResetVoiceObjects();
            }

            if (speechType == TextSpeechTypes.Selection)
            {
                SpVoiceSelection = new SpVoice();
                SpVoiceSelection.Voice = SpeechSettings.SelectedVoice;
                SpVoiceSelection.Rate = SpeechSettings.VoiceSpeed;
                SpVoiceSelection.Volume = SpeechSettings.SpeechVolume;
            }
            else if (speechType == TextSpeechTypes.Reader)
            {
                SpVoiceReader = new SpVoice();
                SpVoiceReader.Voice = SpeechSettings.SelectedVoice;
                SpVoiceReader.Rate = SpeechSettings.VoiceSpeed;
                SpVoiceReader.Volume = SpeechSettings.SpeechVolume;
            }
            else if (speechType == TextSpeechTypes.None)
            {
                SpVoiceNone = new SpVoice();
                SpVoiceNone.Voice = SpeechSettings.SelectedVoice;
                SpVoiceNone.Rate = SpeechSettings.VoiceSpeed;
                SpVoiceNone.Volume = SpeechSettings.SpeechVolume;
            }
        }

        // Reset all voice objects used
        public static void ResetVoiceObjects()
        {
            if (SpVoiceReader != null)
            {
                // Breaks SpVoice while speaking
                SpVoiceReader.Speak(string.Empty, SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);

                SpVoiceReader = null;
            }
            if (SpVoiceSelection != null)
            {
                // Breaks SpVoice while speaking
                SpVoiceSelection.Speak(string.Empty, SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);

                SpVoiceSelection = null;
            }
            if (SpVoiceNone != null)
            {
                // Breaks SpVoice while speaking
                SpVoiceNone.Speak(string.Empty, SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);

                SpVoiceNone = null;
            }                
        }

      
        public static void StartVoiceMonitor()
        {
            //Set up the background worker to monitor voice status
            VoiceMonitor = new BackgroundWorker();
            VoiceMonitor.WorkerSupportsCancellation = true;
            VoiceMonitor.DoWork += MonitorVoiceStatus;
            VoiceMonitor.WorkerReportsProgress = true;
            VoiceMonitor.RunWorkerAsync();
        }

        public static void MonitorVoiceStatus(Object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                // A monitor that a newer one replaced stops, so that one monitor watches the voices.
                if (sender != VoiceMonitor)
                {
                    break;
                }

                // Check if speaking
                if (SpVoiceReader != null)
                {
                    try
                    {
                        if (SpVoiceReader.Status.RunningState == SpeechRunState.SRSEIsSpeaking)
                        {
                            // While speaking, sleep 500, check again and repeat
                            System.Threading.Thread.Sleep(500);
                            continue;
                        }
                        else if (SpVoiceReader.Status.RunningState == SpeechRunState.SRSEDone)
                        {
                            // Not speaking, and speech concluded
                            Globals.MainWindow.Invoke(new Action(() => // invoke from form thread
                            {
                                SpeechFinish();
                            }));
                            
                        }

                    }
                    catch (InvalidComObjectException)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    continue;
                }

                if (SpVoiceSelection == null)
                {
                    break;
                }

                try
                {
                    if (SpVoiceSelection.Status.RunningState == SpeechRunState.SRSEIsSpeaking)
                    {
                        // While speaking, sleep 500, check again and repeat
                        System.Threading.Thread.Sleep(500);
                        continue;
                    }
                    else if (SpVoiceSelection.Status.RunningState == SpeechRunState.SRSEDone)
                    {
                        // Not speaking, and speech concluded
                        Globals.MainWindow.Invoke(new Action(() => // invoke from form thread
                        {
                            SpeechFinish();
                        }));
                    }
                }
                catch (InvalidComObjectException)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
            
        }

    }
}
