using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaFen.Functions
{
    /// <summary>
    /// The text box in which a typewriter note is typed, laid over the page where the user
    /// clicked. Leaving the box finishes the note: the box goes and TypewriterCreator.ApplyTypewriter
    /// turns its text into a free text annotation.
    /// </summary>
    class Typewriter
    {
        /// <summary>
        /// Opens an empty typewriter text box.
        /// </summary>
        /// <param name="mousePosition">the screen point the user clicked</param>
        /// <param name="width">the width of the box, in pixels</param>
        /// <param name="fontSize">the font size, the note's 12 points at the viewer's zoom</param>
        public void Create(Point mousePosition, int width, float fontSize)
        {
            Create(mousePosition, width, fontSize, string.Empty);
        }

        /// <summary>
        /// Opens a typewriter text box filled with the text of an earlier note.
        /// </summary>
        /// <param name="mousePosition">the screen point the user clicked</param>
        /// <param name="width">the width of the box, in pixels</param>
        /// <param name="fontSize">the font size, the note's 12 points at the viewer's zoom</param>
        /// <param name="text">the text to edit</param>
        public void Create(Point mousePosition, int width, float fontSize, string text)
        {
            TextBox textBox = new NoteTextBox
            {
                Multiline = true,
                WordWrap = true,
                BorderStyle = BorderStyle.FixedSingle,
                Font = new Font(new FontFamily("Arial"), fontSize),
                Location = Globals.MainWindow.PointToClient(mousePosition),
                Width = Math.Max(width, 20)
            };
            // The box is one line taller than its text, and grows with it.
            void FitHeight() => textBox.Height = (textBox.GetLineFromCharIndex(int.MaxValue) + 2) * textBox.Font.Height;
            FitHeight();
            textBox.TextChanged += (sender, e) => FitHeight();
            textBox.Leave += (sender, e) => Complete(textBox);

            Globals.typewriterTextbox = textBox;
            Globals.typewriterApply = false;
            Globals.typewriterComplete = false;
            Globals.CreatingTypewriter = true;

            Globals.MainWindow.Controls.Add(textBox);
            // Set once the box is on the form: Mono wraps text set before at a tiny width.
            textBox.Text = text;
            textBox.BringToFront();
            textBox.Focus();
            textBox.SelectionStart = textBox.TextLength;
        }

        /// <summary>
        /// The note's text box. GetLineFromCharIndex counts lines from 0, as GetFirstCharIndexFromLine
        /// does; Mono's counts them from 1, so there it is corrected.
        /// </summary>
        private class NoteTextBox : TextBox
        {
            private static readonly int lineBase = Type.GetType("Mono.Runtime") != null ? 1 : 0;

            public override int GetLineFromCharIndex(int index)
            {
                return base.GetLineFromCharIndex(index) - lineBase;
            }
        }

        /// <summary>
        /// Applies the typed note to the page and removes the text box. A box that another note
        /// box has since replaced is only removed.
        /// </summary>
        private static void Complete(TextBox textBox)
        {
            if (textBox == Globals.typewriterTextbox)
            {
                if (Globals.typewriterComplete)
                {
                    return;
                }

                Globals.typewriterComplete = true;
                Globals.typewriterApply = true;
                Globals.CreatingTypewriter = false;
                TypewriterCreator.ApplyTypewriter(true);
            }

            Globals.MainWindow.Controls.Remove(textBox);
            textBox.Dispose();
        }
    }
}
