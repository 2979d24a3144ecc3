using System.Linq;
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

        [Fact]
        public void KeysThatLeaveTheTextAsItIsDoNotEndTheSearch()
        {
            // Many pages, over which a search takes a while.
            app.OpenNew("many.pdf", Enumerable.Repeat("Find the word.", 300).ToArray());
            app.Key(Keys.Control | Keys.F);

            // Shift pressed while the search runs cuts it short; it runs again once the keys stop.
            app.Ui(() => app.Form.FindTextBox.Text = "word");
            System.DateTime started = System.DateTime.Now.AddSeconds(30);
            for (int i = 0; i < 300; i++)
            {
                app.Ui(() => App.Call(app.Form.FindTextBox, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey)));
                while (i == 0 && !app.Ui(() => app.Form.LoadingStatusPictureBox.Visible) && System.DateTime.Now < started) { }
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
