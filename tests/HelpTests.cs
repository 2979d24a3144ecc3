using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// The Help menu: the manual opens in the browser, and About names the version.
    /// </summary>
    [Collection("App")]
    public class HelpTests
    {
        private readonly App app;

        public HelpTests(App app)
        {
            this.app = app;
        }

        [Fact]
        public void ManualAsksTheSystemToOpenTheHelpPage()
        {
            // Mono cannot open an address here (its shell execute finds no handler for it), so the
            // attempt ends in the program's error log rather than in a browser.
            string log = Path.Combine(Path.GetTempPath(), "CalvaFen.log");
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;

            app.Ui(() => app.Form.ToolHelpManual.PerformClick());

            string text = File.ReadAllText(log);
            // The log starts again once it is past 100,000 bytes.
            string written = text.Length >= before ? text.Substring((int)before) : text;
            Assert.Contains("PdfFunctions.ManualOpen", written);
            Assert.Contains("Win32Exception", written);
        }

        [Fact]
        public void AboutShowsTheVersionAndCopyright()
        {
            Task<string> about = Task.Run(() => app.OnDialog("CalvaFen Windows", d => App.Click(d, "OK")));
            app.Ui(() => app.Form.ToolHelpAbout.PerformClick());

            Assert.Contains("CalvaFen Windows 1.0.0\nCopyright © CalvaFen developers", about.Result);
        }
    }
}
