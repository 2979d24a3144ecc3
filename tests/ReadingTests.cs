/*
 * Checks reading aloud in the running window: Play and Stop, spoken selections, speak on select,
 * reading from a clicked character, the volume and speed keys, the speech and colour dialogs, and
 * image alt text. Each spoken text becomes a WAV file, so App.Spoken lets the tests count what was
 * said and compare it. The constructor fixes volume, speed and speak on select, opens the sample
 * and deletes old WAV files, and Dispose stops any reading that is still running. Silent waits
 * until the reader, the selection voice and the Stop button are all idle, and Said checks the run
 * state of one voice for texts spoken outside the reader.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalvaFen.Functions;
using CalvaFen.Properties;
using Patagames.Pdf.Net.Controls.WinForms;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Reading aloud: each spoken sentence is a WAV file in the tests' speech folder.
    /// </summary>
    [Collection("App")]
    public class ReadingTests : IDisposable
    {
        private readonly App app;

        public ReadingTests(App app)
        {
            this.app = app;
            // Off, so selections made by the tests are spoken only when a test turns this on.
            Settings.Default.SpeakOnSelect = false;
            // Full volume and speed 0, the middle of the -10 to 10 range the speed test uses, give
            // every test the same starting point.
            app.Ui(() => Globals.functions.SetReaderVolume(100));
            SpeechSettings.VoiceSpeed = 0;
            app.Open("sample.pdf");
            // Old WAV files are deleted so that each test's count starts at zero.
            foreach (string wav in App.Spoken())
            {
                File.Delete(wav);
            }
        }

        public void Dispose()
        {
            // Stops any reading a test left running, so its voice cannot add files to the next
            // test's count.
            app.Ui(TextToSpeech.StopTextPDF);
        }

        /// <summary>Waits for the reading, or the selection, to end.</summary>
        private bool Silent => app.WaitFor(() => TextToSpeech.SpVoiceReader == null && TextToSpeech.SpVoiceSelection == null && !app.Form.btnStop.Enabled, 60000);

        /// <summary>Waits for a text spoken as it is (an alt text, a preview) to end.</summary>
        private static bool Said(SpeechLib.SpVoice voice) => voice.Status.RunningState == SpeechLib.SpeechRunState.SRSEDone;

        /// <summary>The loudness of a spoken WAV file: the root mean square of its 16-bit samples.</summary>
        private static double Loudness(string wav)
        {
            // Skips the 44-byte header of a canonical PCM WAV file and reads 16-bit samples two
            // bytes at a time. For the samples 3 and -4 the sum is 25 and the count is 2, giving
            // sqrt(12.5), about 3.54.
            byte[] bytes = File.ReadAllBytes(wav);
            double sum = 0;
            int count = 0;
            // The test i + 1 < bytes.Length drops a trailing odd byte.
            for (int i = 44; i + 1 < bytes.Length; i += 2, count++)
            {
                double sample = BitConverter.ToInt16(bytes, i);
                sum += sample * sample;
            }
            // Math.Max(1, count) keeps a file with no samples from dividing by zero; such a file
            // gives 0.
            return Math.Sqrt(sum / Math.Max(1, count));
        }

        /// <summary>The centre of a character on a page, in page points.</summary>
        private PointF CharCentre(int pageIndex, int charIndex) => app.Ui(() =>
        {
            // Rects[0] is the first rectangle of the one-character range, and its midpoint is the
            // point the tests click.
            var rect = Globals.MainPdfViewer.Document.Pages[pageIndex].Text.GetTextInfo(charIndex, 1).Rects[0];
            return new PointF((rect.left + rect.right) / 2, (rect.top + rect.bottom) / 2);
        });

        [Fact]
        public void PlayReadsEverySentenceAcrossThePagesWithAMovingHighlight()
        {
            app.Ui(() => app.Form.btnPlay.PerformClick());
            // While the reading runs, Stop is on and Play is off.
            Assert.True(app.Ui(() => app.Form.btnStop.Enabled && !app.Form.btnPlay.Enabled));

            Assert.True(Silent, "the reading did not end");
            // Three sentences on each of the three pages, one file each, in order.
            Assert.Equal(9, App.Spoken().Length);
            // The last page, index 2, is current when the reading ends, so the view followed the
            // reading.
            Assert.Equal(2, app.Ui(() => Globals.MainPdfViewer.CurrentIndex));
            Assert.True(app.Ui(() => app.Form.btnPlay.Enabled));

            // "Another apple / appears." runs over two lines: spoken with a space at the break.
            app.Ui(() => TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.None, "Another apple appears."));
            Assert.True(app.WaitFor(() => Said(TextToSpeech.SpVoiceNone)));
            // Index 9 is the newest file, and index 5 is the sixth sentence, the last one on page
            // two. Identical bytes show that the reader joined the broken line with a space.
            Assert.Equal(File.ReadAllBytes(App.Spoken()[9]), File.ReadAllBytes(App.Spoken()[5]));
        }

        [Fact]
        public void PlaySpeaksTheSelectedTextAndSpeakOnSelectSpeaksASelectionAtOnce()
        {
            app.Ui(() => Globals.MainPdfViewer.SelectText(0, 4, 0, 14));
            app.Ui(() => app.Form.btnPlay.PerformClick());
            Assert.True(Silent);
            Assert.Single(App.Spoken());
            // Only the selection of characters 4 to 14 is spoken, and iCount ends at 15, one past
            // the selection's last index.
            Assert.Equal(15, app.Ui(() => Globals.iCount));

            // With speak on select, a selection made with the mouse is spoken when it is made.
            Settings.Default.SpeakOnSelect = true;
            app.Ui(() =>
            {
                PdfViewer viewer = Globals.MainPdfViewer;
                viewer.MouseMode = MouseModes.SelectTextTool;
                // The centres of characters 46 and 58 on the first page, turned into client
                // points, are the two ends of the drag.
                Point from = viewer.PageToClient(0, CharCentre(0, 46));
                Point to = viewer.PageToClient(0, CharCentre(0, 58));
                // Down, move and up go to the viewer's protected handlers, so the viewer selects
                // just as it would for a real drag.
                App.Call(viewer, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                App.Call(viewer, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                App.Call(viewer, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            });
            Assert.Equal("Reading aloud", app.Ui(() => Globals.MainPdfViewer.SelectedText));
            Assert.True(Silent);
            // The selection is spoken as soon as it is made, which adds a second file.
            Assert.Equal(2, App.Spoken().Length);
        }

        [Fact]
        public void PlayAfterThePagesLastSentenceWasSpokenReadsTheNextPagesWhole()
        {
            // The page's last character index. Selecting the 27 characters that end there covers
            // the page's last sentence.
            int end = app.Ui(() => Globals.MainPdfViewer.CurrentPage.Text.CountChars) - 1;
            app.Ui(() => Globals.MainPdfViewer.SelectText(0, end - 26, 0, end));
            app.Ui(() => app.Form.btnPlay.PerformClick());
            Assert.True(Silent);
            // With no selection left, the next Play goes on from the sentence after the one just
            // spoken, which here is on the next page.
            app.Ui(() => Globals.MainPdfViewer.DeselectText());

            app.Ui(() => app.Form.btnPlay.PerformClick());
            Assert.True(Silent);
            // The selection, then three sentences on each of the last two pages.
            Assert.Equal(7, App.Spoken().Length);
        }

        [Fact]
        public void MarksAfterAPagesLastSentenceAreLeftAndTheReadingGoesOn()
        {
            // The first page ends with marks after its last sentence; they must neither stop the
            // reading nor be spoken as a file of their own.
            app.OpenNew("marks.pdf", "The first page. * *", "The second page.");
            app.Ui(() => app.Form.btnPlay.PerformClick());
            Assert.True(Silent, "the reading did not end");
            Assert.Equal(2, App.Spoken().Length);
        }

        [Fact]
        public void PlayWhileASelectionIsSpokenReadsEachSentenceAfterItOnce()
        {
            app.Ui(() => Globals.MainPdfViewer.SelectText(0, 0, 0, 43));
            app.Ui(() => app.Form.btnPlay.PerformClick());
            // The selection's monitor is captured while it runs, so the test can see it end later.
            System.ComponentModel.BackgroundWorker selectionMonitor = TextToSpeech.VoiceMonitor;
            app.Ui(() => Globals.MainPdfViewer.DeselectText());
            // Ctrl+5 plays while the Play button is off for the selection.
            app.Key(Keys.Control | Keys.D5);
            // The selection's monitor ends, rather than watch the reader too.
            Assert.True(app.WaitFor(() => !selectionMonitor.IsBusy, 3000), "two monitors watch the reader");
            Assert.True(Silent, "the reading did not end");
            // The eight sentences after the selection, which was cut short and left no file.
            Assert.Equal(8, App.Spoken().Length);
        }

        [Fact]
        public void StopEndsTheReading()
        {
            // Play and Stop run in one UI call, so Stop comes before the reading can get far.
            app.Ui(() =>
            {
                app.Form.btnPlay.PerformClick();
                app.Form.btnStop.PerformClick();
            });

            Assert.True(Silent);
            // The pause gives a reader that had not stopped time to write more files; fewer than
            // nine files shows that it did stop.
            app.Settle(1500);
            Assert.True(App.Spoken().Length < 9, App.Spoken().Length + " sentences spoken");
            Assert.True(app.Ui(() => app.Form.btnPlay.Enabled));
            Assert.False(app.Ui(() => Globals.bReader));
        }

        [Fact]
        public void AClickedCharacterBlinksAndReadingStartsFromIt()
        {
            // The index of "Reading" among the first 200 characters of page 0, which is where the
            // second sentence starts.
            int second = app.Ui(() => Globals.MainPdfViewer.CurrentPage.Text.GetText(0, 200).IndexOf("Reading", StringComparison.Ordinal));
            app.Ui(() => app.Form.ToolStripMouseSelect.PerformClick());

            app.ClickPage(0, CharCentre(0, second));

            // The click stores the character both as the blink target and as the reading position,
            // and it starts the blink timer.
            Assert.Equal(second, app.Ui(() => Globals.iHighlightChar));
            Assert.Equal(second, app.Ui(() => Globals.iCount));
            Assert.True(app.Ui(() => Globals.timerHighlightChar.Enabled));

            app.Ui(() => app.Form.btnPlay.PerformClick());
            Assert.True(Silent);
            // Starting to play stops the blinking.
            Assert.False(app.Ui(() => Globals.timerHighlightChar.Enabled));
            // The first sentence is passed over.
            Assert.Equal(8, App.Spoken().Length);
        }

        [Fact]
        public void TheVolumeSliderAndKeysSetHowLoudTheReadingIs()
        {
            app.Ui(() => app.Form.trkVolume.Value = 20);
            Assert.Equal(20, SpeechSettings.SpeechVolume);
            // Ctrl+8 raises the volume by 10 and Ctrl+2 or Ctrl+NumPad2 lowers it by 10: from 20
            // to 30, then down twice to 10.
            app.Key(Keys.Control | Keys.D8);
            Assert.Equal(30, app.Ui(() => app.Form.trkVolume.Value));
            app.Key(Keys.Control | Keys.D2);
            app.Key(Keys.Control | Keys.NumPad2);
            Assert.Equal(10, SpeechSettings.SpeechVolume);

            app.Ui(() => TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.None, "Quiet words."));
            Assert.True(app.WaitFor(() => Said(TextToSpeech.SpVoiceNone)));
            app.Ui(() => app.Form.trkVolume.Value = 100);
            app.Ui(() => TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.None, "Quiet words."));
            Assert.True(app.WaitFor(() => Said(TextToSpeech.SpVoiceNone)));

            string[] spoken = App.Spoken();
            // The same text at volumes 10 and 100 gives two files, and the louder one must have
            // more than three times the RMS of the quieter one.
            Assert.True(Loudness(spoken[0]) * 3 < Loudness(spoken[1]));
        }

        [Fact]
        public void TheVolumeStaysWithinOneAndAHundred()
        {
            // From 95, one step up stops at 100; from 5, one step down stops at 1.
            app.Ui(() => app.Form.trkVolume.Value = 95);
            app.Key(Keys.Control | Keys.D8);
            Assert.Equal(100, SpeechSettings.SpeechVolume);

            app.Ui(() => Globals.functions.SetReaderVolume(5));
            app.Key(Keys.Control | Keys.D2);
            Assert.Equal(1, SpeechSettings.SpeechVolume);
        }

        [Fact]
        public void SpeedKeysChangeTheReadingSpeedWithinItsRange()
        {
            // Ctrl+6 and Ctrl+NumPad6 each raise the speed by one, from 0 to 2, and the new value
            // is stored in the settings too; Ctrl+4 lowers it by one. At 10 and -10 the keys
            // change nothing.
            app.Key(Keys.Control | Keys.D6);
            app.Key(Keys.Control | Keys.NumPad6);
            Assert.Equal(2, SpeechSettings.VoiceSpeed);
            Assert.Equal(2, Settings.Default.VoiceSpeed);
            app.Key(Keys.Control | Keys.D4);
            Assert.Equal(1, SpeechSettings.VoiceSpeed);

            SpeechSettings.VoiceSpeed = 10;
            app.Key(Keys.Control | Keys.D6);
            Assert.Equal(10, SpeechSettings.VoiceSpeed);
            SpeechSettings.VoiceSpeed = -10;
            app.Key(Keys.Control | Keys.D4);
            Assert.Equal(-10, SpeechSettings.VoiceSpeed);
        }

        [Fact]
        public void TheSpeechDialogChoosesTheVoiceAndSpeedPreviewsAndKeepsThem()
        {
            string voice = null;
            Task answer = Task.Run(() =>
            {
                app.OnDialog("Speech", d =>
                {
                    var voices = App.AllControls(d).OfType<ComboBox>().Single();
                    voices.SelectedIndex = 1;
                    voice = (string)voices.SelectedItem;
                    // Setting Value raises ValueChanged but not Scroll, so the dialog's scroll
                    // handler is called by name.
                    var speed = App.AllControls(d).OfType<TrackBar>().Single();
                    speed.Value = 3;
                    App.Call(d, "SpeedTrackBar_Scroll", speed, EventArgs.Empty);
                    App.AllControls(d).OfType<CheckBox>().Single().Checked = true;
                    App.Field<Button>(d, "PreviewVoiceButton").PerformClick();
                });
                // "1 2 3 4 5", spoken by the preview before the dialog closes.
                Assert.True(app.WaitFor(() => App.Spoken().Length == 1 && Said(App.Field<SpeechLib.SpVoice>(Application.OpenForms["SpeechControls"], "PreviewVoice"))));
                // A second watcher presses OK once the preview is done.
                app.OnDialog("Speech", d => App.Click(d, "OK"));
            });
            app.Ui(() => App.Field<ToolStripMenuItem>(app.Form, "ToolOptionsSpeech").PerformClick());
            answer.Wait();

            // OK stores the chosen voice's id, speed 3 and speak on select in the settings. The
            // only spoken file is the one from the preview.
            Assert.Equal(voice, SpeechSettings.SelectedVoice.GetAttribute("Name"));
            Assert.Equal(SpeechSettings.SelectedVoice.Id, Settings.Default.SelectedVoiceID);
            Assert.Equal(3, Settings.Default.VoiceSpeed);
            Assert.True(Settings.Default.SpeakOnSelect);
            Assert.Single(App.Spoken());
        }

        [Fact]
        public void TheReadingHighlightColourIsChosenAndKept()
        {
            Color chosen = Color.FromArgb(255, 0, 128);
            Task<string> answer = Task.Run(() => app.OnDialog("Color", d =>
            {
                // The form shown for the dialog keeps the ColorDialog in a private field named
                // owner, and its Color is set before OK so that the dialog returns that colour.
                var dialog = (ColorDialog)d.GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(d);
                dialog.Color = chosen;
                App.Click(d, "OK");
            }));
            app.Ui(() => app.Form.ToolOptionsColour.PerformClick());
            answer.Wait();

            Assert.Equal(chosen.ToArgb(), app.Ui(() => Globals.textColour.ToArgb()));
            Assert.Equal(chosen.ToArgb(), Settings.Default.TextColour.ToArgb());
        }

        [Fact]
        public void ClickingAnImageSpeaksItsAltText()
        {
            app.Ui(() => app.Form.ToolStripMouseSelect.PerformClick());

            // Text, not an image: nothing is spoken.
            app.ClickPage(0, CharCentre(0, 0));
            Assert.True(Silent);
            Assert.Empty(App.Spoken());

            app.ClickPage(0, new PointF(102, 590));
            // SpVoiceNone, which speaks alt text, is null until such a text has been spoken for
            // the first time.
            Assert.True(app.WaitFor(() => TextToSpeech.SpVoiceNone != null && Said(TextToSpeech.SpVoiceNone)));
            Assert.Single(App.Spoken());
        }

        [Fact]
        public void AltTextIsFoundAndSetByTheImagesMarkedContentId()
        {
            app.Open("figures.pdf");
            app.Ui(() => app.Form.ToolStripMouseSelect.PerformClick());
            // The second image's id follows a marked content that has none.
            app.ClickPage(0, new PointF(302, 590));
            Assert.True(app.WaitFor(() => TextToSpeech.SpVoiceNone != null && Said(TextToSpeech.SpVoiceNone)));
            Assert.Single(App.Spoken());

            // The first image has id 1, and its element is the first in the tree.
            var images = app.Ui(() => Globals.MainPdfViewer.Document.Pages[0].PageObjects.OfType<Patagames.Pdf.Net.PdfImageObject>().ToArray());
            // SetAltText reports success by returning true. Reading both images back shows that
            // only the first one changed.
            Assert.True(app.Ui(() => Functions.Pdf.ImageAltText.SetAltText("A new square", images[0])));
            Assert.Equal(new[] { "A new square", "A blue square" }, app.Ui(() => images.Select(Functions.Pdf.ImageAltText.GetAltText).ToArray()));
        }
    }
}
