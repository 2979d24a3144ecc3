/*
 * Stand-in for SAPI's COM interop (SpeechLib: SpVoice, SpObjectToken, flags, run state).
 * Speaks through Debian's espeak-ng, run as a child process: each utterance becomes a WAV file in
 * the folder named by the environment variable CALVAFEN_SPEECH_DIR (else the temp folder), named
 * so that the files sort in speaking order. Nothing plays sound. Voices are espeak-ng's own.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace SpeechLib
{
    /// <summary>
    /// Flags for <see cref="SpVoice.Speak"/>.
    /// </summary>
    [Flags]
    public enum SpeechVoiceSpeakFlags
    {
        SVSFlagsAsync = 1,
        SVSFPurgeBeforeSpeak = 2
    }

    /// <summary>
    /// Running state of a voice.
    /// </summary>
    public enum SpeechRunState
    {
        SRSEDone = 1,
        SRSEIsSpeaking = 2
    }

    /// <summary>
    /// Status of a voice, read through <see cref="SpVoice.Status"/>.
    /// </summary>
    public interface ISpeechVoiceStatus
    {
        /// <summary>
        /// SRSEIsSpeaking while espeak-ng runs for this voice, else SRSEDone.
        /// </summary>
        SpeechRunState RunningState { get; }
    }

    /// <summary>
    /// An installed voice: one of espeak-ng's.
    /// </summary>
    public class SpObjectToken
    {
        private readonly string name;

        internal SpObjectToken(string id, string name)
        {
            Id = id;
            this.name = name;
        }

        /// <summary>
        /// The espeak-ng voice file (e.g. "gmw/en-US"), passed to espeak-ng as -v; the same in every run.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Returns the voice's description (e.g. "English (America)") for "Name", else null.
        /// </summary>
        public string GetAttribute(string AttributeName)
        {
            return AttributeName == "Name" ? name : null;
        }
    }

    /// <summary>
    /// A voice that speaks text through espeak-ng into WAV files, one utterance at a time.
    /// </summary>
    public class SpVoice : ISpeechVoiceStatus
    {
        private static SpObjectToken[] voices;
        private static int fileCounter;

        private readonly object sync = new object();
        private readonly Queue<string> pending = new Queue<string>();
        private Process running;
        private string runningFile;

        /// <summary>
        /// The voice to speak with; null speaks with espeak-ng's default voice.
        /// </summary>
        public SpObjectToken Voice { get; set; }

        /// <summary>
        /// Speaking rate, -10 to 10 as in SAPI: 0 is espeak-ng's 175 words per minute, -10 is 80, 10 is 450.
        /// Applies from the next utterance.
        /// </summary>
        public int Rate { get; set; }

        /// <summary>
        /// Volume, 0 to 100, passed to espeak-ng as its amplitude (100 is its default). Applies from the next utterance.
        /// </summary>
        public int Volume { get; set; } = 100;

        /// <summary>
        /// The voice's status.
        /// </summary>
        public ISpeechVoiceStatus Status => this;

        SpeechRunState ISpeechVoiceStatus.RunningState
        {
            get { lock (sync) return running != null ? SpeechRunState.SRSEIsSpeaking : SpeechRunState.SRSEDone; }
        }

        /// <summary>
        /// Lists espeak-ng's voices (espeak-ng --voices), its default voice first; the attribute filters are not applied.
        /// </summary>
        public SpObjectToken[] GetVoices(string RequiredAttributes = "", string OptionalAttributes = "")
        {
            if (voices == null)
            {
                var list = new List<SpObjectToken>();
                var psi = new ProcessStartInfo("espeak-ng", "--voices") { UseShellExecute = false, RedirectStandardOutput = true };
                using (Process p = Process.Start(psi))
                {
                    p.StandardOutput.ReadLine(); // column headings
                    string line;
                    while ((line = p.StandardOutput.ReadLine()) != null)
                    {
                        // Pty, Language, Age/Gender, VoiceName (spaces written as '_'), File, Other Languages
                        string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        if (f.Length >= 5)
                        {
                            list.Add(new SpObjectToken(f[4], f[3].Replace('_', ' ').Trim()));
                        }
                    }
                    p.WaitForExit();
                }
                // espeak-ng's default voice ("en", file gmw/en) first, as SAPI lists its default voice first
                int i = list.FindIndex(v => v.Id == "gmw/en");
                if (i > 0)
                {
                    list.Insert(0, list[i]);
                    list.RemoveAt(i + 1);
                }
                voices = list.ToArray();
            }
            return voices;
        }

        /// <summary>
        /// Queues the text to be spoken and returns at once (speech is always asynchronous). With
        /// SVSFPurgeBeforeSpeak, first stops the running espeak-ng (deleting its unfinished WAV file)
        /// and drops what is queued, so Speak("", SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak) silences the voice.
        /// </summary>
        public int Speak(string Text, SpeechVoiceSpeakFlags Flags)
        {
            lock (sync)
            {
                if ((Flags & SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak) != 0)
                {
                    pending.Clear();
                    if (running != null)
                    {
                        try { running.Kill(); }
                        catch (InvalidOperationException) { } // already exited
                        File.Delete(runningFile);
                        running = null;
                    }
                }
                if (!string.IsNullOrWhiteSpace(Text))
                {
                    pending.Enqueue(Text);
                }
                if (running == null)
                {
                    StartNext();
                }
            }
            return 0;
        }

        #region espeak-ng

        /// <summary>
        /// Starts espeak-ng on the next queued text, writing a new WAV file; call with sync held.
        /// </summary>
        private void StartNext()
        {
            running = null;
            if (pending.Count == 0)
            {
                return;
            }

            string folder = Environment.GetEnvironmentVariable("CALVAFEN_SPEECH_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.GetTempPath();
            }
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, string.Format("speech-{0:yyyyMMdd-HHmmss-fff}-{1:D5}.wav",
                DateTime.UtcNow, Interlocked.Increment(ref fileCounter)));

            int rate = Math.Max(-10, Math.Min(10, Rate));
            int wordsPerMinute = rate <= 0 ? 175 + rate * 19 / 2 : 175 + rate * 55 / 2;
            string args = string.Format("-b 1 --stdin -s {0} -a {1} -w \"{2}\"", wordsPerMinute, Math.Max(0, Math.Min(100, Volume)), file);
            if (Voice != null)
            {
                args += " -v " + Voice.Id;
            }

            var p = new Process
            {
                StartInfo = new ProcessStartInfo("espeak-ng", args) { UseShellExecute = false, RedirectStandardInput = true },
                EnableRaisingEvents = true
            };
            p.Exited += Exited;
            p.Start();
            running = p;
            runningFile = file;

            byte[] text = new UTF8Encoding(false).GetBytes(pending.Dequeue());
            p.StandardInput.BaseStream.Write(text, 0, text.Length);
            p.StandardInput.Close();
        }

        /// <summary>
        /// espeak-ng ended (finished or killed): go on with the queue if it was the running one.
        /// </summary>
        private void Exited(object sender, EventArgs e)
        {
            lock (sync)
            {
                if (sender == running)
                {
                    StartNext();
                }
            }
            ((Process)sender).Dispose();
        }

        #endregion
    }
}
