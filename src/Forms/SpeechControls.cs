/*
 * Lets the user pick a SAPI voice and speed, switch speaking on select on or off, and hear a
 * sample. The constructor loads the saved settings into the controls, then fills the voice list
 * from PreviewVoice. Each control change writes to Functions.SpeechSettings or SaveLoadSettings
 * and calls SaveAndNotifySettingsChange at once, so nothing waits for OK. PreviewVoice is owned
 * by this form and silenced when it closes.
 */
using SpeechLib;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CalvaFen.Forms
{
    public partial class SpeechControls : Form
    {
        /// <summary>
        /// Kept in the same order as VoiceComboBox.Items, so a combo index is also an index into
        /// this list.
        /// </summary>
        readonly List<SpObjectToken> InstalledVoices = new List<SpObjectToken>();
        SpObjectToken CurrentlySelectedVoice;
        SpVoice PreviewVoice = new SpVoice();

        public SpeechControls()
        {
            InitializeComponent();
            SpeedTrackBar.Value = Properties.Settings.Default.VoiceSpeed;
            // Assigning Checked raises CheckedChanged when the saved value is true, which writes
            // the same value back and saves.
            SpeakOnSelectCheckBox.Checked = Properties.Settings.Default.SpeakOnSelect;

            GetInstalledVoices();
        }

        private void GetInstalledVoices()
        {
            bool hasSelectedVoice = false;
            //cycles through the SAPI compatable voices that are installed on the computer. 
            foreach (SpObjectToken voiceToken in PreviewVoice.GetVoices("", ""))
            {
                //Gets the names of the SAPI Voices and adds them to the combo box
                VoiceComboBox.Items.Add(voiceToken.GetAttribute("Name"));

                // adds the Voice Obects to the list that was created at the beginning
                InstalledVoices.Add(voiceToken);

                // A match selects that voice by name, which raises SelectedIndexChanged and stores
                // the token in SpeechSettings.
                if (voiceToken.Id == Properties.Settings.Default.SelectedVoiceID)
                {
                    //Sets the combo box value to the most recently selected voice
                    VoiceComboBox.SelectedItem = voiceToken.GetAttribute("Name");

                    //Sets the currently selected voice
                    CurrentlySelectedVoice = voiceToken;
                    hasSelectedVoice = true;
                }
            }

            // if the selected voice is not already selected, set the selected voice to the first voice in the ComboBox
            if (!hasSelectedVoice)
            {
                // Assumes at least one voice is installed; setting index 0 also raises
                // SelectedIndexChanged, so the first voice becomes the stored one.
                VoiceComboBox.SelectedIndex = 0;
            }
        }

        private void SpeedTrackBar_Scroll(object sender, EventArgs e)
        {
            // The bar runs from -10 to the default maximum of 10, the same range SAPI accepts as a
            // rate, so a position of -3 is stored as rate -3.
            Functions.SpeechSettings.VoiceSpeed = SpeedTrackBar.Value;
            Functions.SaveLoadSettings.SaveAndNotifySettingsChange();
        }

        private void VoiceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // sets the Selected Voice to the one selected in the combo box
                Functions.SpeechSettings.SelectedVoice = InstalledVoices[VoiceComboBox.SelectedIndex];

                Functions.SaveLoadSettings.SaveAndNotifySettingsChange();
                CurrentlySelectedVoice = InstalledVoices[VoiceComboBox.SelectedIndex];
            }
            catch (Exception ex)
            {
                System.Media.SystemSounds.Beep.Play();
                // On failure the combo is set back to the voice that was stored before, which
                // selects it again, and the error is logged with event ID 1002.
                VoiceComboBox.SelectedIndex = InstalledVoices.IndexOf(CurrentlySelectedVoice);
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // Calls TextToSpeech.StopTextPDF before closing; Close raises FormClosing, which
            // releases PreviewVoice.
            Functions.TextToSpeech.StopTextPDF();
            Close();
        }

        private void PreviewVoiceButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A sample starts only when nothing is playing, so clicks during playback are
                // ignored; the async flag keeps the form responsive while it speaks.
                if (PreviewVoice.Status.RunningState == SpeechRunState.SRSEDone)
                {
                    PreviewVoice.Voice = Functions.SpeechSettings.SelectedVoice;
                    PreviewVoice.Rate = Functions.SpeechSettings.VoiceSpeed;
                    PreviewVoice.Volume = Functions.SpeechSettings.SpeechVolume;
                    PreviewVoice.Speak("1 2 3 4 5", SpeechVoiceSpeakFlags.SVSFlagsAsync);
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        private void SpeakOnSelectCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            Functions.SaveLoadSettings.SetSpeakOnSelect(SpeakOnSelectCheckBox.Checked);
            Functions.SaveLoadSettings.SaveAndNotifySettingsChange();
        }

        private void SpeechControls_FormClosing(object sender, FormClosingEventArgs e)
        {
            PreviewVoice.Speak(string.Empty, SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
        }
    }
}
