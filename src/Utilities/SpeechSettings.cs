/*
 * Holds the speech settings shared by the two synthesizers, Globals.textReader and
 * Globals.textSelect. Setting the speed or voice updates the value stored in Globals and applies
 * it to both synthesizers, so they always read with the same rate and voice. VoiceSpeed is static,
 * while SelectedVoice is read and written through an instance.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Speech.Synthesis;

namespace CalvaFen.Utilities
{
    /// <summary>
    /// Speech Settings Class
    /// </summary>
    internal class SpeechSettings
    {
        /// <summary>
        /// Events called when a property is changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Method called when speech changes
        /// </summary>
        /// <param name="propertyName">the property that changed</param>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers, the null-conditional call does nothing. CallerMemberName
            // supplies the calling property's name when no name is passed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets or sets VoiceSpeed
        /// </summary>
        public static int VoiceSpeed
        {
            get => Globals.VoiceSpeed;
            set
            {
                // The stored value is compared before clamping. Out-of-range input is clamped to
                // the synthesizer rate range of -10 to 10, so for example 15 stores 10 and -12
                // stores -10.
                if (value != Globals.VoiceSpeed)
                {
                    if (value < -10)
                    {
                        Globals.VoiceSpeed = -10;
                        Globals.textReader.Rate = -10;
                        Globals.textSelect.Rate = -10;
                    }
                    else if (value > 10)
                    {
                        Globals.VoiceSpeed = 10;
                        Globals.textReader.Rate = 10;
                        Globals.textSelect.Rate = 10;
                    }
                    else
                    {
                        Globals.VoiceSpeed = value;
                        Globals.textReader.Rate = value;
                        Globals.textSelect.Rate = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets SelectedVoice
        /// </summary>
        public VoiceInfo SelectedVoice
        {
            get => Globals.SelectedVoice;
            set
            {
                // This compares references. When the voice changes, both synthesizers switch to it
                // by its Name, so the value passed in must not be null.
                if (value != Globals.SelectedVoice)
                {
                    Globals.SelectedVoice = value;
                    Globals.textReader.SelectVoice(value.Name);
                    Globals.textSelect.SelectVoice(value.Name);
                    NotifyPropertyChanged();
                }
            }
        }
    }
}
