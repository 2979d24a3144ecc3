using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CalvaFen.Functions;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Finding text: the find panel, its count of matches and its moves between them.
    /// </summary>
    [Collection("App")]
    public class FindTests
    {
        private readonly App app;

        public FindTests(App app)
        {
            this.app = app;
            app.Open("sample.pdf");
        }

        private string Count => app.Ui(() => app.Form.MatchedTextCountLbl.Text);

        private int Page => app.Ui(() => Globals.MainPdfViewer.CurrentIndex);

        /// <summary>Types into the find box, as the user does, and waits for the search to end.</summary>
        private void Find(string text, string expectedCount)
        {
            app.Ui(() =>
            {
                app.Form.FindTextBox.Text = text;
                App.Call(app.Form.FindTextBox, "OnKeyDown", new KeyEventArgs(Keys.E));
            });
            // The search's worker shows a busy picture until it has gone to the first match.
            Assert.True(app.WaitFor(() => app.Form.MatchedTextCountLbl.Text == expectedCount && !app.Form.LoadingStatusPictureBox.Visible), "found " + Count);
        }

        /// <summary>A key pressed in the find box, which the main window previews first.</summary>
        private void FindBoxKey(Keys key) => app.Ui(() =>
        {
            if ((key & Keys.Shift) != 0)
            {
                // Shift is not down for a key message here, so the key goes as KeyPreview hands it on:
                // to the main window first, then to the find box unless handled there.
                KeyEventArgs e = app.Key(key);
                if (!e.Handled) App.Call(app.Form.FindTextBox, "OnKeyDown", e);
                return;
            }
            object[] message = { Message.Create(app.Form.FindTextBox.Handle, 0x100, new System.IntPtr((int)key), System.IntPtr.Zero) };
            App.Call(app.Form.FindTextBox, "ProcessKeyMessage", message);
        });

        [Fact]
        public void FindCountsTheMatchesAndMovesBetweenThem()
        {
            app.Key(Keys.Control | Keys.F);
            Assert.True(app.Ui(() => app.Form.FindFeaturePanel.Visible));

            Find("the", "1/7");
            Assert.Equal(0, Page);

            app.Ui(() => app.Form.PreviousFindBtn.PerformClick());
            Assert.Equal("7/7", Count);
            app.Ui(() => app.Form.NextFindBtn.PerformClick());
            Assert.Equal("1/7", Count);
            // Next goes on to a match on another page, which becomes the current page.
            for (int i = 0; i < 3; i++) app.Ui(() => app.Form.NextFindBtn.PerformClick());
            Assert.Equal("4/7", Count);
            Assert.Equal(1, Page);
            Assert.Equal("2", app.Ui(() => app.Form.txtPageNumber.Text));

            // F3 goes on to the next match once, from the find box as from the page; Shift+F3 goes back.
            app.Key(Keys.F3);
            Assert.Equal("5/7", Count);
            FindBoxKey(Keys.F3);
            Assert.Equal("6/7", Count);
            FindBoxKey(Keys.Shift | Keys.F3);
            Assert.Equal("5/7", Count);

            System.ComponentModel.BackgroundWorker worker = app.Ui(() => Globals.FindWorker);
            FindBoxKey(Keys.Escape);
            Assert.False(app.Ui(() => app.Form.FindFeaturePanel.Visible));
            Assert.Equal(string.Empty, app.Ui(() => app.Form.FindTextBox.Text));
            // Closing the panel ends the search's worker.
            Assert.True(app.WaitFor(() => !worker.IsBusy), "the search still runs");
        }

        /// <summary>Writes a PDF of many pages with the same line, over which a search takes a while.</summary>
        private static string ManyPages(int count)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(5, count).Select(n => n + " 0 R")) + "] /Count " + count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", "<< /Length 46 >>\nstream\nBT /F1 14 Tf 72 720 Td (Find the word.) Tj ET\nendstream" };
            objects.AddRange(Enumerable.Repeat("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 3 0 R >> >> >>", count));
            var pdf = new StringBuilder("%PDF-1.7\n");
            var xref = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Count; i++)
            {
                xref.Append(pdf.Length.ToString("D10")).Append(" 00000 n \n");
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            string path = Path.Combine(App.WorkDir, "many.pdf");
            File.WriteAllText(path, pdf.ToString() + xref + "trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + pdf.Length + "\n%%EOF\n");
            return path;
        }

        [Fact]
        public void KeysThatLeaveTheTextAsItIsDoNotEndTheSearch()
        {
            string path = ManyPages(300);
            app.Ui(() => SaveLoadFile.OpenFileWithChecks(path, true, false));
            app.Key(Keys.Control | Keys.F);

            // Shift pressed while the search runs cuts it short; it runs again once the keys stop.
            app.Ui(() => app.Form.FindTextBox.Text = "word");
            for (int i = 0; i < 300; i++)
            {
                app.Ui(() => App.Call(app.Form.FindTextBox, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey)));
                while (i == 0 && !app.Ui(() => app.Form.LoadingStatusPictureBox.Visible)) { }
                System.Threading.Thread.Sleep(1);
            }
            Find("word", "1/300");
            app.Key(Keys.Escape);
        }

        [Fact]
        public void TextThatIsNotThereOrAnEmptyBoxFindsNothing()
        {
            app.Key(Keys.Control | Keys.F);
            Find("apple", "1/2");

            // The search shows its count, then turns the buttons off.
            Find("banana", "0/0");
            Assert.True(app.WaitFor(() => !app.Form.NextFindBtn.Enabled && !app.Form.PreviousFindBtn.Enabled));

            Find("apple", "1/2");
            Find(string.Empty, "0/0");
            Assert.True(app.WaitFor(() => !app.Form.NextFindBtn.Enabled));

            app.Key(Keys.Escape);
            Assert.False(app.Ui(() => app.Form.FindFeaturePanel.Visible));
        }
    }
}
