namespace CalvaFen.Functions
{
    internal class SpeechSettings
    {
        //our speech speed
        private static int voiceSpeed = 0;
        public static int VoiceSpeed
        {
            get
            {
                // return the value local to this instance
                return voiceSpeed;
            }
            set
            {
                // if the value does not match what we have locally
                if (value != voiceSpeed)
                {
                    int speed;
                    if (value < -10)
                    {
                        //we're under the minimum speed.  Set local speed to min
                        speed = -10;
                        voiceSpeed = speed;

                        //is the speech engine ready?  We set the speed if it is
                        if (TextToSpeech.SpVoiceReader != null)
                        {
                            TextToSpeech.SpVoiceReader.Rate = voiceSpeed;
                        }

                        //save value to default...
                        SaveLoadSettings.SetSelectedVoiceSpeed(speed);

                        //we're out!
                        return;
                    }
                    else if (value > 10)
                    {
                        //we're over the maximum speed.  Set local speed to max
                        speed = 10;
                        voiceSpeed = speed;

                        //is the speech engine ready?  We set the speed if it is
                        if (TextToSpeech.SpVoiceReader != null)
                        {
                            TextToSpeech.SpVoiceReader.Rate = voiceSpeed;
                        }

                        //save value to default...
                        SaveLoadSettings.SetSelectedVoiceSpeed(speed);

                        //we're out!
                        return;
                    }

                    //it was fine!
                    voiceSpeed = value;

                    //is the speech engine ready?  We set the speed if it is
                    if (TextToSpeech.SpVoiceReader != null)
                    {
                        TextToSpeech.SpVoiceReader.Rate = voiceSpeed;
                    }

                    //save value to default...
                    SaveLoadSettings.SetSelectedVoiceSpeed(value);
                }
            }
        }

        //our selected voice
        private static SpeechLib.SpObjectToken selectedVoice = null;
        public static SpeechLib.SpObjectToken SelectedVoice
        {
            get
            {
                // return the value local to this instance
                return selectedVoice;
            }
            set
            {
                // if the value does not match what we have locally
                if (value != selectedVoice)
                {
                    //it was fine!
                    selectedVoice = value;

                    //is the speech engine ready?  We set the voice if it is
                    if (TextToSpeech.SpVoiceReader != null)
                    {
                        TextToSpeech.SpVoiceReader.Voice = selectedVoice;
                    }

                    //save value to default...
                    SaveLoadSettings.SetSelectedVoiceID(value.Id);
                }
            }
        }

        private static int speechVolume = 100;
        public static int SpeechVolume
        {
            get
            {
                //return the value local to this instance
                return speechVolume;
            }
            set
            {
                //it was fine!
                speechVolume = value;

                //is the speech engine ready?  We set the volume if it is
                if (TextToSpeech.SpVoiceReader != null)
                {
                    TextToSpeech.SpVoiceReader.Volume = speechVolume;
                }
            }
        }

        public static void ApplySpeechSettings()
        {
            //set our voice speed, settings for the voice speed have now been loaded
            VoiceSpeed = SaveLoadSettings.GetSelectedVoiceSpeed();

            //get all available voices
            SpeechLib.SpVoice oVoice = new SpeechLib.SpVoice();
            string selectedVoiceID = SaveLoadSettings.GetSelectedVoiceID();

            foreach (SpeechLib.SpObjectToken voice in oVoice.GetVoices())
            {
                //if the voice is the same as the default voice, set it up!
                if (voice.Id == selectedVoiceID)
                {
                    SelectedVoice = voice;
                }
            }
        }


    }
}
