using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalvaFen.Functions;
using CalvaFen.Properties;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Starting the program, restoring what it keeps between runs, and the window messages it
    /// answers.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        private readonly App app;

        public StartTests(App app)
        {
            this.app = app;
            // Changes an earlier test left unsaved would hold up closing the file with a prompt.
            app.Ui(() => Globals.bSave = false);
        }

        private void Load() => app.Ui(() => App.Call(app.Form, "CalvaFen_Load", app.Form, EventArgs.Empty));

        [Fact]
        public void ToolbarIsOffUntilAPdfIsOpen()
        {
            Assert.False(app.ToolbarOnAtStart);

            app.Open("sample.pdf");
            Assert.True(app.Ui(() => app.Form.ToolStripPrint.Enabled && app.Form.btnPlay.Enabled && app.Form.txtPageNumber.Enabled));
            Assert.Equal("sample - CalvaFen", app.Ui(() => app.Form.Text));
            Assert.Equal("/ 3", app.Ui(() => app.Form.lblPageNumber.Text));
        }

        [Fact]
        public void StartRestoresTheSpeechSettingsAndVolume()
        {
            app.Ui(() => Globals.functions.CloseFile(false));
            Settings.Default.VoiceSpeed = 4;
            Settings.Default.FileVolume = 60;
            Settings.Default.Save();
            Settings.Default.Reload();

            Load();

            Assert.Equal(4, SpeechSettings.VoiceSpeed);
            Assert.Equal(60, app.Ui(() => app.Form.trkVolume.Value));
            Assert.Equal(60, SpeechSettings.SpeechVolume);
        }

        [Fact]
        public void StartReopensTheLastFileAtItsPageAndZoom()
        {
            string path = app.Open("sample.pdf", "last.pdf");
            app.Ui(() =>
            {
                Globals.functions.SetCurrentPageIndex(1);
                Globals.MainPdfViewer.SizeMode = Patagames.Pdf.Net.Controls.WinForms.SizeModes.Zoom;
                Globals.MainPdfViewer.Zoom = 1.5f;
                Globals.functions.CloseFile(true);
            });
            Assert.Null(app.Ui(() => Globals.MainPdfViewer.Document));

            Load();

            Assert.Equal(path, app.Ui(() => Globals.sPath));
            Assert.Equal(1, app.Ui(() => Globals.MainPdfViewer.CurrentIndex));
            Assert.Equal("2", app.Ui(() => app.Form.txtPageNumber.Text));
            Assert.Equal(1.5f, app.Ui(() => Globals.MainPdfViewer.Zoom));
        }

        [Fact]
        public void ControlShiftTReopensTheLastClosedFile()
        {
            string path = app.Open("sample.pdf", "closed.pdf");
            app.Ui(() => Globals.functions.SetCurrentPageIndex(2));
            app.Ui(() => app.Form.ToolFileClose.PerformClick());
            Assert.Null(app.Ui(() => Globals.MainPdfViewer.Document));

            app.Key(Keys.Control | Keys.Shift | Keys.T);

            Assert.Equal(path, app.Ui(() => Globals.sPath));
            Assert.Equal(2, app.Ui(() => Globals.MainPdfViewer.CurrentIndex));
        }

        [Fact]
        public void ThePdfNamedOnTheCommandLineOpens()
        {
            Start("argument.pdf");
        }

        [Fact]
        public void AFirstStartKeepsTheDefaultsAndTheNextStartReadsThemBack()
        {
            string config = Start("first.pdf");
            // The volume, as a session would save it.
            File.WriteAllText(config, File.ReadAllText(config).Replace("<value>100</value>", "<value>40</value>"));

            // Opening a PDF saves the settings as the second start read them.
            string saved = File.ReadAllText(Start("second.pdf", false));
            Assert.Contains("<value>Yellow</value>", saved);
            Assert.Contains("<value>40</value>", saved);
        }

        /// <summary>
        /// Starts the program itself with a PDF, in a home folder of its own for its settings (a
        /// fresh one unless told otherwise), waits until it stores that PDF as the file to reopen at
        /// the next start, stops it, and returns its settings file.
        /// </summary>
        private static string Start(string pdfName, bool freshHome = true)
        {
            string home = Path.Combine(App.WorkDir, "home");
            string pdf = Path.Combine(App.WorkDir, pdfName);
            File.Copy(Path.Combine(App.Data, "sample.pdf"), pdf, true);
            if (freshHome && Directory.Exists(home))
            {
                Directory.Delete(home, true);
            }
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", "\"" + typeof(MainForm).Assembly.Location + "\" \"" + pdf + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, ".local", "share");
            using (Process program = Process.Start(start))
            {
                try
                {
                    string config = null;
                    for (int i = 0; i < 600 && config == null && !program.HasExited; i++)
                    {
                        Thread.Sleep(100);
                        config = Directory.GetFiles(home, "user.config", SearchOption.AllDirectories).FirstOrDefault(f => File.ReadAllText(f).Contains(pdf));
                    }
                    Assert.True(config != null, "the program did not open " + pdf);
                    return config;
                }
                finally
                {
                    if (!program.HasExited)
                    {
                        program.Kill();
                    }
                }
            }
        }

        [Fact]
        public void Message1024WritesTheSourcePath()
        {
            // The highlights (lParam 153) are checked with the 15 colours in AnnotationTests.
            string path = app.Open("sample.pdf", "companion.pdf");
            string xml = Path.Combine(Path.GetTempPath(), "br-highlights.xml");
            File.Delete(xml);

            app.Send(1024, 256);
            Assert.Contains("source=\"" + path + "\"", File.ReadAllText(xml));
        }

        [Fact]
        public void Messages1025And1026AnswerAnotherRunningCopy()
        {
            string path = app.Open("sample.pdf", "shared.pdf");
            try
            {
                // Another copy asks whether this one has the file open: it has.
                File.WriteAllText(Globals.CrossAppPdfPath, path);
                Assert.Equal(new IntPtr(1), app.Send(1025, 0).Result);

                // Another copy hands on a file to open when this one has none open.
                app.Ui(() => Globals.functions.CloseFile(false));
                Assert.Equal(new IntPtr(1), app.Send(1026, 0).Result);
                Assert.Equal(path, app.Ui(() => Globals.sPath));

                // With a file open, the request is left to the other copy.
                Assert.Equal(IntPtr.Zero, app.Send(1026, 0).Result);
            }
            finally
            {
                File.Delete(Globals.CrossAppPdfPath);
            }
        }

        [Fact]
        public void Message1027ReloadsTheSavedSettings()
        {
            Settings.Default.VoiceSpeed = 2;
            Settings.Default.Save();
            // A value changed here but not saved gives way to the saved one.
            Settings.Default.VoiceSpeed = -5;
            try
            {
                app.Send(1027, 0);

                Assert.Equal(2, Settings.Default.VoiceSpeed);
                Assert.Equal(2, SpeechSettings.VoiceSpeed);
            }
            finally
            {
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
            }
        }
    }
}
