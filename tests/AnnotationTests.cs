/*
 * These xUnit tests drive the running program through the shared App fixture and check that
 * highlights, typewriter notes and form fields are made on the page and written to the PDF. Each
 * test gets a fresh working copy of sample.pdf named annotated.pdf, opened with no unsaved changes
 * and the mouse-select tool on. Everything that touches the viewer or form goes through app.Ui, so
 * it runs on the window's own thread. The helpers make a highlight through the colour drop-down,
 * finish a typewriter note, and save and reload the file in a separate viewer to read back its
 * FreeText notes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalvaFen.Functions;
using Patagames.Pdf;
using Patagames.Pdf.Net.Annotations;
using Patagames.Pdf.Net.Controls.WinForms;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// Highlights, typewriter notes and form fields, and that they are saved into the PDF.
    /// </summary>
    [Collection("App")]
    public class AnnotationTests
    {
        private readonly App app;
        /// <summary>
        /// The working copy's path, which SavedNotes reloads after each save and the form test
        /// reads as raw text.
        /// </summary>
        private readonly string path;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts again from a fresh copy,
        /// because Open overwrites the file and clears bSave.
        /// </summary>
        public AnnotationTests(App app)
        {
            this.app = app;
            path = app.Open("sample.pdf", "annotated.pdf");
            app.Ui(() => app.Form.ToolStripMouseSelect.PerformClick());
        }

        /// <summary>
        /// Read afresh on each use and only valid inside app.Ui, since it goes through the viewer's
        /// current page.
        /// </summary>
        private PdfAnnotationCollection Annots => Globals.MainPdfViewer.CurrentPage.Annots;

        /// <summary>Selects text and chooses a colour from the highlight button's drop-down, where it must show.</summary>
        private void Highlight(int start, int end, string colourButton) => app.Ui(() =>
        {
            // Page 0 with both character indices inclusive: in "The quick brown", 4 to 14 covers
            // "quick" (4 to 8), the space and "brown" (10 to 14).
            Globals.MainPdfViewer.SelectText(0, start, 0, end);
            app.Form.toolStripHigh.ShowDropDown();
            // The drop-down's first item hosts a panel, and the colour button is found in it by
            // control name.
            var host = (ToolStripControlHost)app.Form.toolStripHigh.DropDown.Items[0];
            var button = (Button)host.Control.Controls[colourButton];
            // The host's bounds clipped by its control's bounds give the part of the panel that is
            // actually visible in the drop-down.
            Rectangle shown = Rectangle.Intersect(host.Bounds, host.Control.Bounds), bounds = button.Bounds;
            // The button's bounds are relative to the panel, so they are shifted by the panel's
            // location into the same coordinates as the visible part.
            bounds.Offset(host.Control.Location);
            Assert.True(shown.Contains(bounds), colourButton + " is cut off in the drop-down");
            button.PerformClick();
        });

        private void LeaveNote() => app.Ui(() =>
        {
            Globals.MainPdfViewer.Focus();
            // If the program still reports that a note is being made after focus moved, the text
            // box's OnLeave is invoked by reflection so the note is finished either way.
            if (Globals.CreatingTypewriter)
            {
                App.Call(Globals.typewriterTextbox, "OnLeave", EventArgs.Empty);
            }
        });

        private string[] SavedNotes()
        {
            // Saving goes through the toolbar button, so the test exercises the program's own save
            // path.
            app.Ui(() => app.Form.ToolStripSave.PerformClick());
            // A separate viewer reads what is on disk, not the main viewer's in-memory document.
            var viewer = new PdfViewer();
            viewer.LoadDocument(path, (string)null);
            try
            {
                // Only FreeText annotations on the first page are kept, so highlights are left out
                // of the result.
                return viewer.Document.Pages[0].Annots.Cast<PdfAnnotation>().Where(a => a.Dictionary.GetStringBy("Subtype") == "FreeText").Select(a => a.Contents).ToArray();
            }
            finally
            {
                // Closing in finally releases the file even when reading the annotations throws.
                viewer.CloseDocument();
            }
        }

        [Fact]
        public void SelectedTextIsHighlightedInTheColourChosen()
        {
            Highlight(4, 14, "pinkHighlightButton");
            Highlight(20, 24, "darkBlueHighlightButton");

            Assert.Equal(2, app.Ui(() => Annots.Count));
            Assert.Equal(new[] { "quick brown", "jumps" }, app.Ui(() => Annots.Cast<PdfAnnotation>().Select(a => a.Contents).ToArray()));
            // Annotations are kept in creation order, so index 0 is the pink one and index 1 the
            // dark blue one.
            FS_COLOR pink = app.Ui(() => Annots[0].Color), darkBlue = app.Ui(() => Annots[1].Color);
            Assert.Equal(new[] { 255, 0, 255 }, new[] { pink.R, pink.G, pink.B });
            Assert.Equal(new[] { 0, 0, 138 }, new[] { darkBlue.R, darkBlue.G, darkBlue.B });
            Assert.True(app.Ui(() => Globals.HighlightSelected && Globals.bSave));
        }

        [Fact]
        public void EachOfTheFifteenColoursIsWrittenUnderItsOwnName()
        {
            string[] buttons = { "yellow", "brightGreen", "turquoise", "pink", "blue", "red", "darkBlue", "teal", "green", "violet", "darkRed", "darkYellow", "grey50", "grey25", "black" };
            // One word each, from "The quick brown fox jumps over the lazy dog." and the next lines.
            string text = app.Ui(() => Globals.MainPdfViewer.CurrentPage.Text.GetText(0, 200));
            // Letters only, so "dog." yields "dog"; word i is paired with button i, and its end
            // index is Index + Length - 1 because SelectText's end is inclusive.
            var words = System.Text.RegularExpressions.Regex.Matches(text, "[A-Za-z]+").Cast<System.Text.RegularExpressions.Match>().Take(buttons.Length).ToArray();
            for (int i = 0; i < buttons.Length; i++)
            {
                Highlight(words[i].Index, words[i].Index + words[i].Length - 1, buttons[i] + "HighlightButton");
            }

            // The companion program asks for the highlights by message 1024, here under a culture
            // that writes a decimal comma; the older colour table is keyed the same way.
            string lightOrange = app.Ui(() =>
            {
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                // The culture is switched on the UI thread, where the message is handled, and is
                // restored in finally so later tests are not affected.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                try
                {
                    app.Send(1024, 153);
                    return CalvaFen.TalsatecColours.getColourComparison(new FS_COLOR(255, 204, 0));
                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            });
            Assert.Equal(CalvaFen.TalsatecColours.colours[1], lightOrange);

            // Sections are keyed by their colour attribute, and ToDictionary throws on a repeated
            // key, so each colour must be written once.
            var xml = System.Xml.Linq.XDocument.Load(Path.Combine(Path.GetTempPath(), "br-highlights.xml"));
            var sections = xml.Root.Elements("Section").ToDictionary(s => (string)s.Attribute("colour"), s => string.Concat(s.Elements("p").Select(p => p.Value)));
            for (int i = 0; i < buttons.Length; i++)
            {
                // The key is the button name in upper case, for example "darkBlue" becomes
                // "DARKBLUE".
                string name = buttons[i].ToUpperInvariant();
                Assert.True(sections.ContainsKey(name), name + " missing from " + string.Join(", ", sections.Keys));
                // The word only has to appear somewhere in its section's joined paragraphs.
                Assert.Contains(words[i].Value, sections[name]);
            }
        }

        [Fact]
        public void AHighlightWithALineTabIsWrittenWithTheOthers()
        {
            Highlight(4, 14, "yellowHighlightButton");
            Highlight(20, 24, "blackHighlightButton");
            // Its text as another program may keep it, with a line tab.
            app.Ui(() => Annots[0].Contents = "quick\vbrown");

            app.Send(1024, 153);
            var xml = System.Xml.Linq.XDocument.Load(Path.Combine(Path.GetTempPath(), "br-highlights.xml"));
            // The line tab comes out as a space, and the sections follow the order of the page's
            // annotations, each with its text in its first paragraph.
            Assert.Equal(new[] { "quick brown", "jumps" }, xml.Root.Elements("Section").Select(s => s.Element("p").Value));
        }

        [Fact]
        public void AClickOnAHighlightSelectsItAndDeleteRemovesIt()
        {
            Highlight(4, 14, "yellowHighlightButton");

            app.ClickPage(0, app.Ui(() => FileTests.Centre(Annots[0].Rectangle)));
            Assert.Equal(0, app.Ui(() => Globals.selectedHighlightIndex));
            // Selecting a highlight adds a Square annotation after it, and deleting removes both.
            Assert.Equal(new[] { "Highlight", "Square" }, app.Ui(() => FileTests.Subtypes(Annots)));
            Assert.True(app.Ui(() => app.Form.BtnDeleteHighlight.Enabled));

            app.Ui(() => app.Form.BtnDeleteHighlight.PerformClick());
            Assert.Empty(app.Ui(() => FileTests.Subtypes(Annots)));
            Assert.False(app.Ui(() => app.Form.BtnDeleteHighlight.Enabled));
        }

        [Fact]
        public void ASelectedHighlightIsRecolouredOnItsOwnPage()
        {
            Highlight(4, 14, "yellowHighlightButton");
            app.ClickPage(0, app.Ui(() => FileTests.Centre(Annots[0].Rectangle)));
            // The view has gone on to the next page since.
            app.Ui(() => Globals.functions.SetCurrentPageIndex(1));

            // The recolour is given the rectangles selected on page 0 while page 1 is current, and
            // must still land on page 0.
            app.Ui(() => Highlighting.ChangeHighlightColour(Functions.TalsatecColours.Colours.Green, Globals.selectedHighlightRects));
            Assert.Empty(app.Ui(() => FileTests.Subtypes(Globals.MainPdfViewer.Document.Pages[1].Annots)));
            Assert.Equal(new[] { "Highlight" }, app.Ui(() => FileTests.Subtypes(Globals.MainPdfViewer.Document.Pages[0].Annots)));
            // A red component of 0 shows that the highlight has taken the new green colour.
            Assert.Equal(0, app.Ui(() => Globals.MainPdfViewer.Document.Pages[0].Annots[0].Color.R));
        }

        [Fact]
        public void AHighlightOverTwoLinesIsSelectedAndDeletedWhole()
        {
            // From "lazy dog." on the first line to "Reading" on the second.
            string text = app.Ui(() => Globals.MainPdfViewer.CurrentPage.Text.GetText(0, 200));
            // The end is two characters before "aloud": one before is the space, two before is the
            // final "g" of "Reading", so with the inclusive end the selection runs through
            // "Reading".
            Highlight(text.IndexOf("lazy", StringComparison.Ordinal), text.IndexOf("aloud", StringComparison.Ordinal) - 2, "greenHighlightButton");
            Assert.Equal(2, app.Ui(() => Annots.Count));
            // The selection spans two lines, so it makes one annotation per line, and the second
            // one refers back to the first through IRT.
            Assert.True(app.Ui(() => Annots[1].Dictionary.ContainsKey("IRT")));

            // A click on the second line selects both.
            app.ClickPage(0, app.Ui(() => FileTests.Centre(Annots[1].Rectangle)));
            Assert.Equal(2, app.Ui(() => Globals.selectedHighlightRects.Count));

            // Delete goes through the form's OnKeyDown, as KeyPreview delivers it.
            app.Key(Keys.Delete);
            Assert.Empty(app.Ui(() => FileTests.Subtypes(Annots)));

            // Delete with nothing selected removes nothing.
            Highlight(4, 14, "yellowHighlightButton");
            app.Key(Keys.Delete);
            // The new highlight was never clicked, so Delete leaves it in place.
            Assert.Single(app.Ui(() => FileTests.Subtypes(Annots)));
        }

        [Fact]
        public void AClickOnAHighlightsSecondLineWithNoFirstLineBeforeItSelectsThatLine()
        {
            string text = app.Ui(() => Globals.MainPdfViewer.CurrentPage.Text.GetText(0, 200));
            Highlight(text.IndexOf("lazy", StringComparison.Ordinal), text.IndexOf("aloud", StringComparison.Ordinal) - 2, "greenHighlightButton");
            // The page's first annotation is then a reply, as another program may leave it.
            app.Ui(() => Annots.Remove(Annots[0]));

            // After the removal, index 0 is the second-line part, which still carries its IRT
            // entry.
            app.ClickPage(0, app.Ui(() => FileTests.Centre(Annots[0].Rectangle)));
            Assert.Equal(0, app.Ui(() => Globals.selectedHighlightIndex));
            Assert.Single(app.Ui(() => Globals.selectedHighlightRects));
        }

        [Fact]
        public void ATypedNoteIsPutOnThePageAndSaved()
        {
            app.Ui(() => app.Form.ToolStripType.PerformClick());
            // Point 300, 400 is in page coordinates on page 0, where the Type tool opens the text
            // box.
            app.ClickPage(0, new PointF(300, 400));
            Assert.True(app.Ui(() => Globals.CreatingTypewriter && Globals.typewriterTextbox.Visible));

            app.Ui(() => Globals.typewriterTextbox.Text = "Hello note");
            // End and Right move the caret in the box, not the view and the note to another page.
            app.Key(Keys.End);
            app.Key(Keys.Right);
            LeaveNote();
            // The keys must not have moved the view away from page 0.
            Assert.Equal(0, app.Ui(() => Globals.MainPdfViewer.CurrentIndex));

            Assert.False(app.Ui(() => Globals.CreatingTypewriter));
            Assert.Equal(new[] { "FreeText" }, app.Ui(() => FileTests.Subtypes(Annots)));
            Assert.Equal(new[] { "Hello note" }, SavedNotes());
        }

        [Fact]
        public void ANoteClickedOpensForEditingAndKeepsItsOneLine()
        {
            app.Ui(() => app.Form.ToolStripType.PerformClick());
            app.ClickPage(0, new PointF(300, 400));
            app.Ui(() => Globals.typewriterTextbox.Text = "First text on one line");
            LeaveNote();
            // Saved and opened again, it is the page's only annotation.
            app.Ui(() => app.Form.ToolStripSave.PerformClick());
            // The document is reopened from disk, so the note is read back from the saved file.
            app.Ui(() => SaveLoadFile.OpenFileWithChecks(path, true, false));
            // The height is in page units, top minus bottom, and is compared exactly after
            // editing.
            float height = app.Ui(() => Annots[0].Rectangle.top - Annots[0].Rectangle.bottom);

            // Opened and finished without retyping, the note stays one line high.
            app.ClickPage(0, app.Ui(() => FileTests.Centre(Annots[0].Rectangle)));
            Assert.Equal("First text on one line", app.Ui(() => Globals.typewriterTextbox.Text));
            LeaveNote();

            Assert.Equal(height, app.Ui(() => Annots[0].Rectangle.top - Annots[0].Rectangle.bottom));
            Assert.Equal(new[] { "First text on one line" }, SavedNotes());

            // With the Type tool on, a click on the note edits it, and leaving takes every box away.
            app.Ui(() => app.Form.ToolStripType.PerformClick());
            app.ClickPage(0, app.Ui(() => FileTests.Centre(Annots[0].Rectangle)));
            app.Ui(() => Globals.typewriterTextbox.Text = "Changed text");
            LeaveNote();

            // Only the form's direct child controls are checked for leftover text boxes.
            Assert.Empty(app.Ui(() => app.Form.Controls.OfType<TextBox>().ToArray()));
            Assert.Equal(new[] { "Changed text" }, SavedNotes());
        }

        [Fact]
        public void AFormFieldIsFilledInAndSaved()
        {
            // Page index 2 holds the form field that is used below.
            app.Ui(() => Globals.functions.SetCurrentPageIndex(2));
            Assert.True(app.Ui(() => Globals.CurrentDocumentIsAForm));

            app.Ui(() =>
            {
                var viewer = Globals.MainPdfViewer;
                // Point 150, 572 in page 2's coordinates lands on the field.
                Point field = viewer.PageToClient(2, new PointF(150, 572));
                Cursor.Position = viewer.PointToScreen(field);
                var e = new MouseEventArgs(MouseButtons.Left, 1, field.X, field.Y, 0);
                // Down, up and then click are sent in the order a real click produces them.
                App.Call(viewer, "OnMouseDown", e);
                App.Call(viewer, "OnMouseUp", e);
                App.Call(viewer, "OnMouseClick", e);
                foreach (char c in "Adelaide")
                {
                    // As the message loop does, a character goes to the mnemonics first (l is Help's) unless the viewer claims it.
                    Message m = Message.Create(viewer.Handle, 0x0102, (IntPtr)c, IntPtr.Zero); // WM_CHAR
                    // PreProcessMessage returns true when the message is taken as a mnemonic, and
                    // then the viewer gets no key press.
                    if (!viewer.PreProcessMessage(ref m))
                    {
                        App.Call(viewer, "OnKeyPress", new KeyPressEventArgs(c));
                    }
                }
            });
            // bSave shows that the document has unsaved changes once the field is typed into.
            Assert.True(app.Ui(() => Globals.bSave));

            app.Ui(() => app.Form.ToolStripSave.PerformClick());
            // The filled value must appear in the saved file's text as the field's /V entry.
            Assert.Contains("/V(Adelaide)", File.ReadAllText(path));
        }
    }
}
