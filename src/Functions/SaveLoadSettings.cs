/*
 * Reads and writes, through Properties.Settings.Default, the user settings for the last open file,
 * its page, zoom and scroll positions, speech volume, voice and speed, the speak-on-select option
 * and the highlight colour. Most setters assign a value and save at once; if that throws they log
 * the error and put a fallback value back in memory without saving it. Getters return the stored
 * value, or log and return a fallback. The voice, speed and speak-on-select setters only assign in
 * memory, and SaveAndNotifySettingsChange saves everything and sends message 1027 to the window of
 * every other CalvaFen process.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace CalvaFen.Functions
{
    internal class SaveLoadSettings
    {
        /// <summary>
        /// Used here only to notify other running instances after settings are saved.
        /// </summary>
        [DllImport("User32.Dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        //set file to open on startup of CalvaFen
        public static void SetDefaultFilePath(string filePath)
        {
            try
            {
                Properties.Settings.Default.FilePath = filePath;
                // Save writes every setting held in memory, not just FilePath.
                Properties.Settings.Default.Save();
            }
            catch (Exception ex1)
            {
                // On failure FilePath is set to empty in memory only; GetDefaultFilePath then
                // returns empty, so LoadLastFile opens nothing.
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                try
                {
                    Properties.Settings.Default.FilePath = string.Empty;
                }
                catch (Exception ex2)
                {
                    Program.LogError(ex2, 1002, System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        //get file to open on startup of CalvaFen
        public static string GetDefaultFilePath()
        {
            try
            {
                // An empty result makes LoadLastFile skip opening and write the empty path back.
                return Properties.Settings.Default.FilePath;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return "";
            }
        }


        //set default file voume on startup of CalvaFen
        public static void SetDefaultFileVolume(int volume)
        {
            try
            {
                Properties.Settings.Default.FileVolume = volume;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                try
                {
                    // The in-memory fallback of 100 matches the getter's fallback.
                    Properties.Settings.Default.FileVolume = 100;
                }
                catch (Exception ex2)
                {
                    Program.LogError(ex2, 1002, System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        //get default file volume on startup of CalvaFen
        public static int GetDefaultFileVolume()
        {
            try
            {
                return Properties.Settings.Default.FileVolume;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return 100;
            }
        }

        //set default file page on startup of CalvaFen
        public static void SetDefaultFilePage(int page)
        {
            try
            {
                // The page is stored as given; GetDefaultFilePage subtracts one on read, so a
                // caller wanting index 3 back must store 4.
                Properties.Settings.Default.FilePage = page;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                try
                {
                    // This fallback of 1 reads back as index 0 through the getter.
                    Properties.Settings.Default.FilePage = 1;
                }
                catch (Exception ex2)
                {
                    Program.LogError(ex2, 1002, System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        //get default file page on startup of CalvaFen
        public static int GetDefaultFilePage()
        {
            try
            {
                // A stored 1 gives index 0, the first page; the catch returns 1 directly, without
                // the subtraction.
                return Properties.Settings.Default.FilePage - 1;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return 1;
            }
        }

        //set highlight colour on startup
        public static void SetDefaultHighlightColour(Color colour)
        {
            try
            {
                // Globals.textColour is updated before Save, so it keeps the new colour even when
                // saving fails and the setting is reset to Yellow.
                Globals.textColour = colour;
                Properties.Settings.Default.TextColour = colour;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                try
                {
                    Properties.Settings.Default.TextColour = Color.Yellow;
                }
                catch (Exception ex2)
                {
                    Program.LogError(ex2, 1002, System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        //get default highlight colour
        public static Color GetDefaultHighlightColour()
        {
            try
            {
                return Properties.Settings.Default.TextColour;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return Color.Black;
            }
        }

        //set default zoom
        public static void SetDefaultZoom(float zoomAmount)
        {
            try
            {
                // LoadLastFile assigns this value straight to the viewer's Zoom after switching to
                // Zoom mode.
                Properties.Settings.Default.Zoom = zoomAmount;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                try
                {

                    // 0.75 is the in-memory value after a failed save; the getter's own fallback
                    // is 0.
                    Properties.Settings.Default.Zoom = 0.75f;
                }
                catch (Exception ex2)
                {
                    Program.LogError(ex2, 1002, System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        //get default zoom
        public static float GetDefaultZoom()
        {
            try
            {
                return Properties.Settings.Default.Zoom;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return 0f;
            }
        }

        //set vertical scroll
        public static void SetDefaultVerticalScrollIndex(int scrollIndex)
        {
            try
            {
                // Stored as a raw scroll bar value, which LoadLastFile writes back to the viewer's
                // scroll bar unchanged.
                Properties.Settings.Default.VerticalScrollIndex = scrollIndex;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                try
                {
                    // A reset to 0 puts the view back at its top on the next restore.
                    Properties.Settings.Default.VerticalScrollIndex = 0;
                }
                catch (Exception ex2)
                {
                    Program.LogError(ex2, 1002, System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        //get default vertical scroll
        public static int GetDefaultVerticalScrollIndex()
        {
            try
            {
                return Properties.Settings.Default.VerticalScrollIndex;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return 0;
            }
        }

        //set horizontal scroll
        public static void SetDefaultHorizontalScrollIndex(int scrollIndex)
        {
            try
            {
                Properties.Settings.Default.HorizontalScrollIndex = scrollIndex;
                Properties.Settings.Default.Save();
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                try
                {
                    Properties.Settings.Default.HorizontalScrollIndex = 0;
                }
                catch (Exception ex2)
                {
                    Program.LogError(ex2, 1002, System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        //get default horizontal scroll
        public static int GetDefaultHorizontalScrollIndex()
        {
            try
            {
                return Properties.Settings.Default.HorizontalScrollIndex;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return 0;
            }
        }

        //set default selected voice
        public static void SetSelectedVoiceID(string VoiceID)
        {
            // Only assigned in memory, with no try block; it reaches disk at the next Settings
            // Save, such as the one in SaveAndNotifySettingsChange or in any saving setter above.
            Properties.Settings.Default.SelectedVoiceID = VoiceID;
        }

        //get default selected voice
        public static string GetSelectedVoiceID()
        {
            try
            {
                // ApplySpeechSettings selects the installed voice whose Id equals this value.
                return Properties.Settings.Default.SelectedVoiceID;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return "";
            }
        }

        //set default selected speed
        public static void SetSelectedVoiceSpeed(int VoiceSpeed)
        {
            // When called from SpeechSettings.VoiceSpeed the value is already clamped to the range
            // -10 to 10, so a request of 15 is stored as 10.
            Properties.Settings.Default.VoiceSpeed = VoiceSpeed;
        }


        //get default selected speed
        public static int GetSelectedVoiceSpeed()
        {
            try
            {
                return Properties.Settings.Default.VoiceSpeed;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return 0;
            }
        }

        //set default speak on select option
        public static void SetSpeakOnSelect(bool SpeakOnSelect)
        {
            // Like the voice setters, this assigns in memory only, and any exception reaches the
            // caller.
            Properties.Settings.Default.SpeakOnSelect = SpeakOnSelect;
        }


        //get default speak on select option
        public static bool GetSpeakOnSelect()
        {
            try
            {
                return Properties.Settings.Default.SpeakOnSelect;
            }
            catch (Exception ex1)
            {
                Program.LogError(ex1, 1002, System.Diagnostics.EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Saves all in-memory settings, including the values the voice, speed and speak-on-select
        /// setters leave unsaved, then notifies other running instances. A failed Save throws to
        /// the caller because it sits outside the try; failures in the notification loop are
        /// ignored.
        /// </summary>
        public static void SaveAndNotifySettingsChange()
        {
            Properties.Settings.Default.Save();

            try
            {
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("CalvaFen");
                // With only this process running no message is sent.
                if (processes.Count() > 1)
                {
                    foreach (System.Diagnostics.Process process in processes)
                    {
                        // Instances are told apart by process Id, so this process is never
                        // messaged.
                        if (process.Id != System.Diagnostics.Process.GetCurrentProcess().Id)
                        {
                            // SendMessage waits for each instance to handle message 1027, and the
                            // reply is not used.
                            SendMessage(process.MainWindowHandle, 1027, IntPtr.Zero, IntPtr.Zero);
                        }
                    }
                }
            }
            catch { }
        }
    }
}
