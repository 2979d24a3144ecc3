/*
 * Tests the viewer window by driving the running form on its UI thread through app.Ui: each test
 * clicks menu items and toolbar buttons, presses keys or sends raw window messages, then reads
 * Globals.MainPdfViewer, the page box and the buttons. The three-page sample.pdf is opened before
 * every test, so page indices run from 0 to 2 while the page box shows 1 to 3. All tests share one
 * App through the "App" collection. Tests that depend on a zoom or size mode set it themselves
 * before acting.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalvaFen.Functions;
using Patagames.Pdf.Net.Controls.WinForms;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Copying and selecting text, moving through the pages, and how they are shown.
    /// </summary>
    [Collection("App")]
    public class ViewTests
    {
        private readonly App app;

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor runs, and opens the
        /// sample, before every test.
        /// </summary>
        public ViewTests(App app)
        {
            this.app = app;
            app.Open("sample.pdf");
        }

        /// <summary>
        /// The zero-based page index; page 3 of the sample reads as 2.
        /// </summary>
        private int Page => app.Ui(() => Globals.MainPdfViewer.CurrentIndex);

        [Fact]
        public void CopyPutsTheSelectedTextOnTheClipboardAsHtmlAndPlainText()
        {
            // The header's SourceURL holds the file's name, here with a letter of two UTF-8 bytes.
            app.Open("sample.pdf", "caf\u00e9.pdf");
            // Counting from 0, characters 4 through 14 of "The quick brown fox" are "quick brown",
            // 11 characters with the last one included.
            app.Ui(() => Globals.MainPdfViewer.SelectText(0, 4, 0, 14));

            app.Ui(() => app.Form.ToolStripCopy.PerformClick());

            Assert.Equal("quick brown", app.Ui(() => Clipboard.GetText(TextDataFormat.UnicodeText)));
            // The HTML format arrives as one string: a header of offsets followed by the markup.
            string html = app.Ui(() => Clipboard.GetData(DataFormats.Html) as string);
            Assert.Contains("StartFragment", html);
            // A pasting program cuts the UTF-8 bytes at the header's start and end offsets.
            byte[] bytes = Encoding.UTF8.GetBytes(html);
            // Both offset pairs in the header must frame exactly the selected text.
            foreach (string part in new[] { "Fragment", "Selection" })
            {
                // The offsets count bytes, and the é in the SourceURL comes before the fragment.
                // An offset counted in characters would therefore fall one byte early.
                int start = int.Parse(Regex.Match(html, "Start" + part + ":(\\d+)").Groups[1].Value);
                int end = int.Parse(Regex.Match(html, "End" + part + ":(\\d+)").Groups[1].Value);
                // end - start is the length of the piece in bytes.
                Assert.Equal("quick brown", Encoding.UTF8.GetString(bytes, start, end - start));
            }
        }

        [Fact]
        public void SelectAllSelectsTheTextOfEveryPage()
        {
            app.Ui(() => app.Form.ToolEditSelectAll.PerformClick());

            string selected = app.Ui(() => Globals.MainPdfViewer.SelectedText);
            Assert.StartsWith("The quick brown fox", selected);
            Assert.Contains("Find the word apple here.", selected);
            // TrimEnd lets trailing whitespace after the last page's text pass.
            Assert.EndsWith("The end.", selected.TrimEnd());
        }

        [Fact]
        public void ButtonsMenuAndKeysMoveThroughThePages()
        {
            app.Ui(() => app.Form.btnNextPage.PerformClick());
            Assert.Equal(1, Page);
            Assert.Equal("2", app.Ui(() => app.Form.txtPageNumber.Text));

            // From page 2, Last jumps to index 2, where Next has nowhere to go and is disabled.
            app.Ui(() => app.Form.ToolPageNavLast.PerformClick());
            Assert.Equal(2, Page);
            Assert.False(app.Ui(() => app.Form.btnNextPage.Enabled));

            app.Ui(() => app.Form.btnPreviousPage.PerformClick());
            Assert.Equal(1, Page);

            // Home and End jump to the first and last page, and Right and Left move one page.
            app.Key(Keys.Home);
            Assert.Equal(0, Page);
            Assert.False(app.Ui(() => app.Form.btnPreviousPage.Enabled));
            app.Key(Keys.Right);
            Assert.Equal(1, Page);
            app.Key(Keys.End);
            Assert.Equal(2, Page);
            app.Key(Keys.Left);
            Assert.Equal(1, Page);
        }

        [Fact]
        public void GoToPageGoesToThePageTypedAndRefusesOneOutOfRange()
        {
            // The answers are set up on another thread before the click. The click is made on the
            // UI thread and does not return until the dialog is dealt with; answers.Wait() then
            // makes sure both answers were given.
            Task answers = Task.Run(() =>
            {
                app.OnDialog("Go To Page", d =>
                {
                    ((GoTo)d).PageNumberTextBox.Text = "4";
                    // Page 4 is beyond the sample's three pages, so OK is refused.
                    App.Click(d, "OK");
                });
                app.OnDialog("Go To Page", d =>
                {
                    // Still open after the refusal.
                    ((GoTo)d).PageNumberTextBox.Text = "3";
                    App.Click(d, "OK");
                    // Left open by OK, it is cancelled, so that the test fails rather than waits.
                    if (d.DialogResult == DialogResult.None)
                    {
                        App.Click(d, "Cancel");
                    }
                });
            });
            app.Ui(() => app.Form.ToolPageNavGoTo.PerformClick());
            answers.Wait();
            // Page 3 typed in the dialog is index 2.
            Assert.Equal(2, Page);

            // Ctrl+G opens the same dialog; cancelling it leaves the page where it was.
            Task cancel = Task.Run(() => app.OnDialog("Go To Page", d => App.Click(d, "Cancel")));
            app.Key(Keys.Control | Keys.G);
            cancel.Wait();
            Assert.Equal(2, Page);
        }

        [Fact]
        public void ATypedPageNumberGoesToThatPageAndABadOneIsReset()
        {
            // Sets the box and sends a Return through OnKeyPress, the path a typed Enter takes.
            void Type(string number) => app.Ui(() =>
            {
                app.Form.txtPageNumber.Text = number;
                App.Call(app.Form.txtPageNumber, "OnKeyPress", new KeyPressEventArgs('\r'));
            });

            Type("3");
            Assert.Equal(2, Page);

            // With only three pages, 9 is out of range. The page stays at index 2 and the box goes
            // back to showing the current page.
            Type("9");
            Assert.Equal(2, Page);
            Assert.Equal("3", app.Ui(() => app.Form.txtPageNumber.Text));

            // The arguments are kept in a variable so that Handled can be read after the call; a
            // handled letter never reaches the box.
            var letter = new KeyPressEventArgs('x');
            app.Ui(() => App.Call(app.Form.txtPageNumber, "OnKeyPress", letter));
            Assert.True(letter.Handled);
        }

        [Fact]
        public void UpDownAndPageKeysMakeThePageAtTheMiddleOfTheViewCurrent()
        {
            // Starts from the top so that each key below has a page to move to.
            app.Ui(() => Globals.MainPdfViewer.ScrollToPage(0));

            PressUntil(Keys.Down, 1);
            PressUntil(Keys.PageDown, 2);
            PressUntil(Keys.Up, 1);
            PressUntil(Keys.PageUp, 0);
        }

        [Fact]
        public void UpDownAndPageKeysKeepTheViewScrolledSideways()
        {
            // Two zoom steps make the page wider than the view, so there is room to scroll
            // sideways.
            app.Key(Keys.Control | Keys.Oemplus);
            app.Key(Keys.Control | Keys.Oemplus);
            // WinForms reads AutoScrollPosition back negated, so setting X to 40 reads back as
            // -40.
            app.Ui(() => Globals.MainPdfViewer.AutoScrollPosition = new Point(40, 0));
            foreach (Keys key in new[] { Keys.Down, Keys.PageDown, Keys.Up, Keys.PageUp })
            {
                app.Key(key);
                Assert.Equal(-40, app.Ui(() => Globals.MainPdfViewer.AutoScrollPosition.X));
            }
        }

        /// <summary>
        /// Presses a key until a page is current and named in the page box; after each press the
        /// view's middle line lies on the current page or in a gap beside it.
        /// </summary>
        private void PressUntil(Keys key, int page)
        {
            // The 100-press limit ends a key that never reaches the page, so the assert below
            // fails instead of the test hanging.
            for (int i = 0; i < 100 && Page != page; i++)
            {
                app.Key(key);
                // The current page's rectangle is in the viewer's own coordinates, as is Height /
                // 2.
                Rectangle current = app.Ui(() => Globals.MainPdfViewer.CalcActualRect(Globals.MainPdfViewer.CurrentIndex));
                // The 20 pixels of slack allow for the gap between pages. For a page spanning 300
                // to 900, any middle line from 280 to 920 passes.
                Assert.InRange(app.Ui(() => Globals.MainPdfViewer.Height / 2), current.Top - 20, current.Bottom + 20);
            }
            Assert.Equal((page + 1).ToString(), app.Ui(() => app.Form.txtPageNumber.Text));
        }

        [Fact]
        public void RotateTurnsEveryPageClockwiseAndBack()
        {
            // One clockwise turn sets each page's rotation to 1, a quarter turn.
            app.Ui(() => app.Form.ToolViewC.PerformClick());
            Assert.All(app.Ui(() => Globals.MainPdfViewer.Document.Pages.Cast<Patagames.Pdf.Net.PdfPage>().Select(p => (int)p.Rotation).ToArray()), r => Assert.Equal(1, r));
            Rectangle turned = app.Ui(() => Globals.MainPdfViewer.CalcActualRect(0));
            // The portrait page, turned a quarter, is laid out wider than tall.
            Assert.True(turned.Width > turned.Height);

            // Two counterclockwise turns from 1 go to 0 and then wrap round to 3.
            app.Ui(() => app.Form.ToolViewCC.PerformClick());
            app.Ui(() => app.Form.ToolViewCC.PerformClick());
            Assert.Equal(3, app.Ui(() => (int)Globals.MainPdfViewer.CurrentPage.Rotation));
            // A clockwise turn from 3 wraps back to 0.
            app.Ui(() => app.Form.ToolViewC.PerformClick());
            Assert.Equal(0, app.Ui(() => (int)Globals.MainPdfViewer.CurrentPage.Rotation));
        }

        [Fact]
        public void TwoPageViewShowsTheNextPageBesideTheCurrentOne()
        {
            // Pages shown side by side share the same top edge.
            bool NextPageBeside() => app.Ui(() => Globals.MainPdfViewer.CalcActualRect(1).Top == Globals.MainPdfViewer.CalcActualRect(0).Top);

            app.Ui(() => app.Form.ToolViewPageDisTwo.PerformClick());
            Assert.Equal(ViewModes.TilesVertical, app.Ui(() => Globals.MainPdfViewer.ViewMode));
            Assert.True(NextPageBeside());

            app.Ui(() => app.Form.ToolViewPageDisSingle.PerformClick());
            Assert.Equal(ViewModes.Vertical, app.Ui(() => Globals.MainPdfViewer.ViewMode));
            Assert.False(NextPageBeside());
        }

        [Fact]
        public void FitWidthHeightAndSizeSetTheSizeModeAndThePageWidth()
        {
            // Clicks a fit item, checks the size mode it sets, and returns the width page 0 is
            // drawn at.
            int Fit(ToolStripMenuItem item, SizeModes mode)
            {
                app.Ui(() => item.PerformClick());
                Assert.Equal(mode, app.Ui(() => Globals.MainPdfViewer.SizeMode));
                return app.Ui(() => Globals.MainPdfViewer.CalcActualRect(0).Width);
            }

            int height = Fit(app.Form.ToolViewZoomHeight, SizeModes.FitToHeight);
            int width = Fit(app.Form.ToolViewZoomWidth, SizeModes.FitToWidth);
            int size = Fit(app.Form.ToolViewZoomSize, SizeModes.FitToSize);

            // The portrait page in the wider view: fitting its height leaves it narrower than fitting its width.
            Assert.True(height < width, height + " < " + width);
            // Fitting the whole page takes the smaller of the two fits, here the height fit.
            Assert.Equal(Math.Min(height, width), size);
        }

        [Fact]
        public void ZoomInAndOutStepThroughThePresets()
        {
            // Zoom mode at 100% gives each step below a known starting preset.
            app.Ui(() =>
            {
                Globals.MainPdfViewer.SizeMode = SizeModes.Zoom;
                Globals.MainPdfViewer.Zoom = 1f;
            });

            app.Ui(() => app.Form.ToolStripZoomIn.PerformClick());
            Assert.Equal(1.25f, app.Ui(() => Globals.MainPdfViewer.Zoom));
            app.Key(Keys.Control | Keys.Oemplus);
            Assert.Equal(1.5f, app.Ui(() => Globals.MainPdfViewer.Zoom));
            // One step out and two Ctrl+minus presses go 1.5 to 1.25, then 1, then 0.75.
            app.Ui(() => app.Form.ToolStripZoomOut.PerformClick());
            app.Key(Keys.Control | Keys.OemMinus);
            app.Key(Keys.Control | Keys.OemMinus);
            Assert.Equal(0.75f, app.Ui(() => Globals.MainPdfViewer.Zoom));
            // One notch forward steps the zoom up from 0.75 to 1.
            ControlWheel(120);
            Assert.Equal(1f, app.Ui(() => Globals.MainPdfViewer.Zoom));

            // From a fit mode the zoom goes on from the preset nearest the fitted one.
            app.Ui(() => app.Form.ToolViewZoomWidth.PerformClick());
            float fitted = app.Ui(() => Globals.MainPdfViewer.Zoom);
            app.Ui(() => app.Form.ToolStripZoomIn.PerformClick());
            Assert.True(app.Ui(() => Globals.MainPdfViewer.Zoom) > fitted);
            Assert.Equal(SizeModes.Zoom, app.Ui(() => Globals.MainPdfViewer.SizeMode));
        }

        /// <summary>
        /// Turns the wheel one notch over the main viewer with Ctrl down, the Ctrl held in Mono's
        /// keyboard state, which Control.ModifierKeys reads.
        /// </summary>
        private void ControlWheel(int delta) => app.Ui(() =>
        {
            // Reaches the static keyboard object of Mono's X11 back end by reflection.
            object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The table is indexed by key code, and its high bit 0x80 marks a key as held down.
            var keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            keys[(int)Keys.ControlKey] = 0x80;
            try
            {
                var viewer = Globals.MainPdfViewer;
                // The wheel message carries screen coordinates, so the middle of the viewer is
                // converted to them.
                Point at = viewer.PointToScreen(new Point(viewer.Width / 2, viewer.Height / 2));
                // 0x020A is the wheel message. Its wParam holds the delta in the high word and the
                // flag 8 for Ctrl in the low word; its lParam holds y in the high word and x in
                // the low word.
                App.Call(viewer, "WndProc", Message.Create(viewer.Handle, 0x020A, new IntPtr(delta << 16 | 8), new IntPtr(at.Y << 16 | at.X)));
            }
            finally
            {
                // Cleared in finally so that Ctrl is not left held down for later tests.
                keys[(int)Keys.ControlKey] = 0;
            }
        });

        [Fact]
        public void ZoomStopsAtTheLargestPresetAndItsButtonIsDisabled()
        {
            // The preset after 6 is 8, the largest, so one step reaches the end.
            app.Ui(() =>
            {
                Globals.MainPdfViewer.SizeMode = SizeModes.Zoom;
                Globals.MainPdfViewer.Zoom = 6f;
            });

            app.Ui(() => app.Form.ToolStripZoomIn.PerformClick());
            Assert.Equal(8f, app.Ui(() => Globals.MainPdfViewer.Zoom));
            Assert.False(app.Ui(() => app.Form.ToolStripZoomIn.Enabled));
            // Ctrl with the keypad plus key cannot step past the largest preset either.
            app.Key(Keys.Control | Keys.Add);
            Assert.Equal(8f, app.Ui(() => Globals.MainPdfViewer.Zoom));
            app.Ui(() => app.Form.ToolStripZoomOut.PerformClick());
            // Stepping back from the largest preset enables Zoom In again.
            Assert.True(app.Ui(() => app.Form.ToolStripZoomIn.Enabled));
        }

        [Fact]
        public void ThumbnailsShowAndAClickedThumbnailGoesToItsPage()
        {
            // The state is read first, since the test checks only that the click toggles it,
            // whichever way it starts.
            bool shown = app.Ui(() => Globals.ThumbnailPdfViewer.Visible);
            app.Ui(() => app.Form.ToolViewShowThumbnail.PerformClick());
            Assert.NotEqual(shown, app.Ui(() => Globals.ThumbnailPdfViewer.Visible));
            Assert.Equal(!shown, app.Ui(() => app.Form.ToolViewShowThumbnail.Checked));
            Assert.Equal(3, app.Ui(() => Globals.ThumbnailPdfViewer.Document.Pages.Count));

            app.Ui(() =>
            {
                // Sets the thumbnail's current page and then raises its click; the main view
                // follows to the same index.
                Globals.ThumbnailPdfViewer.CurrentIndex = 2;
                App.Call(Globals.ThumbnailPdfViewer, "OnClick", EventArgs.Empty);
            });
            Assert.Equal(2, Page);
        }

        [Fact]
        public void BookmarksShowAndAClickedBookmarkGoesToItsPage()
        {
            bool shown = app.Ui(() => app.Form.bookmarksViewer.Visible);
            app.Ui(() => app.Form.ToolViewShowBookmarks.PerformClick());
            Assert.NotEqual(shown, app.Ui(() => app.Form.bookmarksViewer.Visible));
            Assert.Equal(new[] { "Page 1", "Page 2", "Page 3" }, app.Ui(() => app.Form.bookmarksViewer.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));

            // A click on the second bookmark: the tree selects it, and the program goes to its page.
            app.Ui(() =>
            {
                BookmarksViewer tree = app.Form.bookmarksViewer;
                // The node's bounds are in the tree's client coordinates, the same coordinates
                // mouse messages use.
                Rectangle node = tree.Nodes[1].Bounds;
                // Packs y into the high word and x into the low word: the node's vertical middle,
                // 5 pixels in from its left edge.
                var at = new IntPtr((node.Top + node.Height / 2) << 16 | (node.Left + 5));
                // 0x201 is the left button going down, with wParam 1 flagging the left button;
                // 0x202 is the button coming up.
                App.Call(tree, "WndProc", Message.Create(tree.Handle, 0x201, new IntPtr(1), at));
                App.Call(tree, "WndProc", Message.Create(tree.Handle, 0x202, IntPtr.Zero, at));
            });
            Assert.Equal(1, Page);
            Assert.Equal("2", app.Ui(() => app.Form.txtPageNumber.Text));
        }

        [Fact]
        public void TheSelectAndHandToolsSetHowTheMouseActs()
        {
            // The two mouse tools are exclusive: choosing one unchecks the other.
            app.Ui(() => app.Form.ToolStripMouseHand.PerformClick());
            Assert.Equal(MouseModes.PanTool, app.Ui(() => Globals.MainPdfViewer.MouseMode));
            Assert.Equal(CheckState.Unchecked, app.Ui(() => app.Form.ToolStripMouseSelect.CheckState));

            app.Ui(() => app.Form.ToolStripMouseSelect.PerformClick());
            Assert.Equal(MouseModes.SelectTextTool, app.Ui(() => Globals.MainPdfViewer.MouseMode));
            Assert.Equal(CheckState.Unchecked, app.Ui(() => app.Form.ToolStripMouseHand.CheckState));
        }
    }
}
