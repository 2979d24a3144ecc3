/*
 * Drives the typewriter tool. It toggles the tool on the main window's toolbar, opens an on-screen
 * text box that fits the current page, and turns the typed text into a free-text annotation on
 * that page. All state passes through shared Globals fields. CreateTypewriter stores the click
 * position, font size, width and a fresh STypeReturn, and ApplyTypewriter later reads these
 * together with Globals.typewriterTextbox and Globals.typewriterApply, so a CreateTypewriter call
 * must come before ApplyTypewriter. RemoveTypewriter deletes a given annotation from the current
 * page.
 */
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Annotations;
using Patagames.Pdf.Net.BasicTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CalvaFen.Utilities

{

    class TypewriterCreator
    {
        /// <summary>
        /// Toggles typewriter mode and keeps it exclusive with the highlight tools. It leaves the
        /// hand tool, clears all three highlight buttons and the highlight flag, then flips the
        /// typewriter flag and mirrors it on ToolStripType. A second call turns typing off, but the
        /// highlights stay cleared.
        /// </summary>
        public static void SetTypeWriterStatus()
        {
            // The hand tool is left by clicking the select button, so that button's own click
            // handler performs the switch.
            if (Globals.MainWindow.ToolStripMouseHand.CheckState == CheckState.Checked)
                Globals.MainWindow.ToolStripMouseSelect.PerformClick();

            Globals.MainWindow.ToolStripHighYellow.CheckState = CheckState.Unchecked;
            Globals.MainWindow.ToolStripHighGreen.CheckState = CheckState.Unchecked;
            Globals.MainWindow.ToolStripHighBlue.CheckState = CheckState.Unchecked;
            Globals.HighlightSelected = false;

            Globals.TypewriterSelected = !Globals.TypewriterSelected;

            if (Globals.TypewriterSelected)
                Globals.MainWindow.ToolStripType.CheckState = CheckState.Checked;
            else if (!Globals.TypewriterSelected)
                Globals.MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
        }

        public static void CreateTypewriter(Point mousePosition)
        {
            // Any exception is swallowed, so on failure no text box appears and the Globals fields
            // may be only partly set.
            try
            {
                if (Globals.PdfViewer.Document != null)
                {
                    // Scales a 12-point base by the viewer's zoom percentage, so typed text
                    // matches the on-screen size; at 150% zoom, 150 / 100 * 12 = 18.
                    float fontSize = (Globals.functions.GetCurrentZoom() / 100f) * 12f;
                    Rectangle pageBounds = Globals.PdfViewer.CalcActualRect(Globals.PdfViewer.CurrentIndex);
                    // A fresh result object means ApplyTypewriter sees no text from an earlier
                    // typing session unless new text is captured.
                    Globals.typewriterTypeReturn = new CalvaFenFunctions.STypeReturn();
                    Globals.typewriterPosition = mousePosition;

                    // limit the width of the textbox to the right side of first/second page 
                    int maxWidth = pageBounds.Width - (Globals.MainWindow.PointToClient(mousePosition).X - pageBounds.Left);

                    // mousePosition is in screen coordinates. Example: page Left 100 and Width 600
                    // with a click at client X 400 give 600 - 300 = 300; if the screen X is 1500
                    // and the window's Right is 1700, 1800 > 1700, so the width becomes 1700 -
                    // 1500 minus the scroll bar width.
                    if (mousePosition.X + maxWidth > Globals.MainWindow.Right)
                        maxWidth = Globals.MainWindow.Right - mousePosition.X - SystemInformation.VerticalScrollBarWidth;

                    Globals.typewriterWidth = maxWidth;

                    Globals.typewriterFontSize = fontSize;
                    Functions.Typewriter typewriter = new Functions.Typewriter();
                    typewriter.Create(mousePosition, maxWidth, fontSize);
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Creates a typewriter control on the screen at the given mouse position, filled with the given text
        /// </summary>
        /// <param name="mousePosition">The mouse position where the user clicked inside the pdf window</param>
        /// <param name="textData">The text shown in the typewriter control</param>
        /// <param name="originalPositions">The stored position of an existing typewriter annotation</param>
        public static void CreateTypewriter(Point mousePosition, string textData, PdfTypeArray originalPositions = null)
        {
            // Same steps as the overload above, except that the text box opens already filled with
            // textData.
            try
            {
                if (Globals.PdfViewer.Document != null)
                {
                    float fontSize = (Globals.functions.GetCurrentZoom() / 100f) * 12f;
                    Rectangle pageBounds = Globals.PdfViewer.CalcActualRect(Globals.PdfViewer.CurrentIndex);
                    Globals.typewriterTypeReturn = new CalvaFenFunctions.STypeReturn();
                    Globals.typewriterPosition = mousePosition;

                    // limit the width of the textbox to the right side of first/second page 
                    int maxWidth = pageBounds.Width - (Globals.MainWindow.PointToClient(mousePosition).X - pageBounds.Left);

                    if (mousePosition.X + maxWidth > Globals.MainWindow.Right)
                        maxWidth = Globals.MainWindow.Right - mousePosition.X - SystemInformation.VerticalScrollBarWidth;

                    Globals.typewriterWidth = maxWidth;

                    Globals.typewriterFontSize = fontSize;
                    Functions.Typewriter typewriter = new Functions.Typewriter();
                    typewriter.Create(mousePosition, maxWidth, fontSize, textData);
                }
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Applies the typewriter text as a free text annotation on the current page.
        /// </summary>
        public static void ApplyTypewriter()
        {
            // The line holding the last character gives the number of lines as displayed, so
            // wrapped lines count too; an empty box still counts as one line.
            int textBoxLines = Globals.typewriterTextbox.GetLineFromCharIndex(Int32.MaxValue) + 1;
            List<string> textBoxStrings = new List<string>();

            // Only when typewriterApply is set is the box's current content captured; otherwise
            // whatever SText already holds decides below whether a note is added.
            if (Globals.typewriterApply)
            {
                Globals.typewriterTypeReturn.SText = Globals.typewriterTextbox.Text;
                // Point is kept in main-window client coordinates, while typewriterPosition stays
                // in screen coordinates.
                Globals.typewriterTypeReturn.Point = Globals.MainWindow.PointToClient(Globals.typewriterPosition);
                Globals.typewriterTypeReturn.Width = Globals.typewriterTextbox.Width;

                List<int> lineWidths = new List<int>();

                // MaxWidth is the widest logical line measured in Arial at the zoomed size; Lines
                // splits only at line breaks, and an empty box gives 0.
                foreach (string line in Globals.typewriterTextbox.Lines)
                {
                    using (Font lineFont = new Font(new FontFamily("Arial"), Globals.typewriterFontSize))
                    {
                        lineWidths.Add(TextRenderer.MeasureText(line, lineFont).Width);
                    }
                }

                Globals.typewriterTypeReturn.MaxWidth = lineWidths.Count > 0 ? lineWidths.Max() : 0;

            }

            // Empty text adds no annotation.
            if (!string.IsNullOrEmpty(Globals.typewriterTypeReturn.SText))
            {
                // One line's height is measured from a single "T" at the zoomed font size.
                int height;
                using (Font lineFont = new Font(new FontFamily("Arial"), Globals.typewriterFontSize))
                {
                    height = TextRenderer.MeasureText("T", lineFont).Height;
                }
                int half = height / 2;

                // bottomRight is the lower-right screen corner. X uses whichever is smaller, the box
                // width or the widest line. Y adds one line height per displayed line plus half a
                // line; for height 20, 3 lines and a click at Y 300, that gives 300 + 60 + 10 = 370.
                Point bottomRight = new Point()
                {
                    X = (Globals.typewriterTypeReturn.MaxWidth > Globals.typewriterTypeReturn.Width) ? Globals.typewriterTypeReturn.Width + Globals.typewriterPosition.X : Globals.typewriterTypeReturn.MaxWidth + Globals.typewriterPosition.X,
                    Y = Globals.typewriterPosition.Y + ((height * textBoxLines) + half)
                };

                // Both corners go from screen to viewer client to page coordinates, where Y grows
                // upward, so the click point becomes the top and bottomRight the bottom.
                PointF topLeftOnPage = Globals.PdfViewer.ClientToPage(Globals.PdfViewer.CurrentIndex, Globals.PdfViewer.PointToClient(Globals.typewriterPosition));
                PointF bottomRightOnPage = Globals.PdfViewer.ClientToPage(Globals.PdfViewer.CurrentIndex, Globals.PdfViewer.PointToClient(bottomRight));

                float pageWidth = Globals.PdfViewer.CurrentPage.Width;
                float pageHeight = Globals.PdfViewer.CurrentPage.Height;

                // Both corners are clamped to the page box, from 0 to the page width and from 0 to
                // the page height, so the rectangle never extends past the page.
                if (topLeftOnPage.X < 0)
                {
                    topLeftOnPage.X = 0;
                }
                if (topLeftOnPage.X > pageWidth)
                {
                    topLeftOnPage.X = pageWidth;
                }
                if (topLeftOnPage.Y < 0)
                {
                    topLeftOnPage.Y = 0;
                }
                if (topLeftOnPage.Y > pageHeight)
                {
                    topLeftOnPage.Y = pageHeight;
                }
                if (bottomRightOnPage.X < 0)
                {
                    bottomRightOnPage.X = 0;
                }
                if (bottomRightOnPage.X > pageWidth)
                {
                    bottomRightOnPage.X = pageWidth;
                }
                if (bottomRightOnPage.Y < 0)
                {
                    bottomRightOnPage.Y = 0;
                }
                if (bottomRightOnPage.Y > pageHeight)
                {
                    bottomRightOnPage.Y = pageHeight;
                }

                // A page without an annotation list gets one; if it still has none, the method
                // returns without adding the note.
                if (Globals.PdfViewer.CurrentPage.Annots == null)
                    Globals.PdfViewer.CurrentPage.CreateAnnotations();

                if(Globals.PdfViewer.CurrentPage.Annots == null)
                { return; }
            
                Patagames.Pdf.FS_RECTF noteRect = new Patagames.Pdf.FS_RECTF()
                {
                    top = topLeftOnPage.Y,
                    left = topLeftOnPage.X,
                    bottom = bottomRightOnPage.Y,
                    right = bottomRightOnPage.X
                };

                
                // The default appearance and the text objects below use this size, 12 points,
                // independent of zoom.
                float fontSize = 12;

                // Each displayed line's text is read by selecting its character range, where the
                // last line runs to TextLength; the selection is cleared afterwards.
                for (int index = 0; index < textBoxLines; index++)
                {
                    int position = Globals.typewriterTextbox.GetFirstCharIndexFromLine(index);
                    int length;
                    if (index == textBoxLines - 1)
                    { length = Globals.typewriterTextbox.TextLength - position; }
                    else
                    { length = Globals.typewriterTextbox.GetFirstCharIndexFromLine(index + 1) - position; }

                    Globals.typewriterTextbox.Select(position, length);
                    textBoxStrings.Add(Globals.typewriterTextbox.SelectedText);
                    Globals.typewriterTextbox.DeselectAll();
                }

                // A zero-width border and no border effect make the note borderless; the intent
                // marks it as typewriter text, and Contents holds the full text.
                PdfFreeTextAnnotation annotation = new PdfFreeTextAnnotation(Globals.PdfViewer.CurrentPage);

                annotation.BorderStyle = new Patagames.Pdf.Net.Wrappers.PdfBorderStyle();
                annotation.BorderStyle.Width = 0;
                annotation.BorderEffect = new Patagames.Pdf.Net.Wrappers.PdfBorderEffect();
                annotation.BorderEffect.Effect = Patagames.Pdf.Enums.BorderEffects.None;
                annotation.BorderEffect.Intensity = 0;
                annotation.Intent = Patagames.Pdf.Enums.AnnotationIntent.FreeTextTypeWriter;
                annotation.Color = Patagames.Pdf.FS_COLOR.White;
                annotation.Contents = Globals.typewriterTextbox.Text;
                // The empty appearance must exist before text objects are added to
                // NormalAppearance.
                annotation.CreateEmptyAppearance();
                int lineNumber = 1;

                // Each line becomes its own Arial text object at the left edge, with its baseline
                // 12 points lower per line: the first at top - 12, the second at top - 24.
                foreach (string line in textBoxStrings)
                {
                    Patagames.Pdf.Net.PdfTextObject textObject = Patagames.Pdf.Net.PdfTextObject.Create(line, noteRect.left, noteRect.top - (fontSize * lineNumber), Patagames.Pdf.Net.PdfFont.CreateFont(Globals.PdfViewer.Document, "Arial", Patagames.Pdf.Enums.FontCharSet.DEFAULT_CHARSET, false, false, false), fontSize);
                    textObject.FillColor = Patagames.Pdf.FS_COLOR.Black;
                    textObject.RenderMode = Patagames.Pdf.Enums.TextRenderingModes.Fill;
                    annotation.NormalAppearance.Add(textObject);
                    lineNumber += 1;
                }

                // With these arguments the string reads "/Arial 12 Tf 1 0 0 rg 1 0 0 1 0 0 Tm".
                annotation.DefaultAppearance = string.Format("/Arial {0} Tf {1} {2} {3} rg {4} {5} {6} {7} {8} {9} Tm", fontSize, 1, 0, 0, 1, 0, 0, 1, 0, 0);
                annotation.Opacity = 1;
                annotation.TextAlignment = Patagames.Pdf.Enums.JustifyTypes.AlignLeft;
                annotation.GenerateAppearance();

                // When an existing note is being re-applied, its stored Position array supplies
                // top at index 0 and left at index 1, which replace the new rectangle's top and
                // left; the generated right and bottom are kept.
                if (Globals.originalPositions != null)
                {
                    Patagames.Pdf.FS_RECTF originalRect = new Patagames.Pdf.FS_RECTF()
                    {
                        top = Globals.originalPositions.GetIntegerAt(0),
                        left = Globals.originalPositions.GetIntegerAt(1),
                        right = annotation.Rectangle.right,
                        bottom = annotation.Rectangle.bottom

                    };
                    annotation.Rectangle = originalRect;
                }


                // The truncated integer top and left are stored under "Position" in the annotation
                // dictionary, in the same layout the branch above reads.
                var positions = PdfTypeArray.Create();
                positions.AddInteger((int)annotation.Rectangle.top);
                positions.AddInteger((int)annotation.Rectangle.left);

                annotation.Dictionary.Add("Position", positions);

                Globals.PdfViewer.CurrentPage.Annots.Add(annotation);
                // Clearing originalPositions keeps the next new note from being moved to an older
                // note's spot.
                Globals.originalPositions = null;
                Globals.functions.UpdatePageUI(true);
            }
        }

        /// <summary>
        /// The caller must pass an annotation that belongs to the current page, and that page must
        /// already have an annotation list.
        /// </summary>
        public static void RemoveTypewriter(PdfAnnotation pdfAnnotation)
        {
            Globals.PdfViewer.CurrentPage.Annots.Remove(pdfAnnotation);
        }

    }
}
