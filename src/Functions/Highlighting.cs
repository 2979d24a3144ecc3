/*
 * Turns the user's highlight choice and the viewer's text selection into highlight annotations on
 * the current PDF page, and recolours or removes existing ones. SetHighlightStatus switches the
 * highlight tool on or off for the split button and on for the 15 colour buttons, sets the
 * matching cursor and Globals.HighlightSelected, and calls GenerateHighlight when text is already
 * selected. GenerateHighlight builds one annotation per text line in Globals.HighlightColor;
 * ChangeHighlightColour, which nothing in the build calls, does the same in the colour it is given.
 * Both group later lines under the first and tag the last with an EndTag. DeleteHighlight reads the selection state in Globals (selectedHighlightIndex,
 * selectedHighlightPage, selectedHighlightRects) and resets it to -1; RemoveAnnotationSelection
 * takes the teal selection frames off every page.
 */
namespace CalvaFen.Functions
{
    using CalvaFen.Properties;
    using Patagames.Pdf;
    using Patagames.Pdf.Net.Annotations;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using static TalsatecColours;

    /// <summary>
    /// Class for the highlighting process
    /// </summary>
    internal class Highlighting
    {
        /// <summary>
        /// Setup the dependent controls for Highlighting to work
        /// </summary>
        /// <param name="sender">the highlight split button, or the colour button that was chosen</param>
        public static void SetHighlightStatus(object sender)
        {

            // Check for hand, uncheck it for highlighting
            if (Globals.MainWindow.ToolStripMouseHand.CheckState == CheckState.Checked)
            {
                // Clicking the select-tool button takes the viewer out of hand mode, so text can
                // be selected for highlighting.
                Globals.MainWindow.ToolStripMouseSelect.PerformClick();
            }

            // The split button switches highlighting off when it is on; otherwise it, or a colour
            // button, switches it on in Globals.HighlightColor.
            if (sender != Globals.MainWindow.toolStripHigh || !Globals.HighlightSelected)
            {
                // Create cursor
                System.Drawing.Icon highlightCursor = Globals.HighlightColor == Colours.Green ? Properties.Resources.greenHighlightCursor
                    : Globals.HighlightColor == Colours.Blue ? Properties.Resources.blueHighlightCursor : Properties.Resources.yellowHighlightCursor;
                using (System.IO.MemoryStream cursorStream = new System.IO.MemoryStream())
                {
                    highlightCursor.Save(cursorStream);
                    cursorStream.Position = 0;
                    Globals.MainPdfViewer.Cursor = new Cursor(cursorStream);
                }
                Globals.HighlightSelected = true;
            }
            else
            {
                Globals.MainPdfViewer.Cursor = Cursors.Default;
                Globals.HighlightSelected = false;
            }

            // Generate the highlight if text has already been selected
            if (Globals.HighlightSelected && !string.IsNullOrEmpty(Globals.MainPdfViewer.SelectedText) && Globals.MainPdfViewer.SelectedText.Length > 0)
            {
                // Choosing a colour while text is already selected applies the highlight at once,
                // in the colour that was just checked.
                GenerateHighlight();
            }
        }

        /// <summary>        
        /// Converts a decimal colour to an int colour
        /// </summary>
        /// <param name="colour">highlight colour</param>
        /// <returns>an int array of the colour</returns>
        public static int[] ConvertDecimalColourToInt(Colours colour)
        {
            // Each component is multiplied by 255 and truncated rather than rounded. For example,
            // 0.5 becomes 127.5 and is stored as 127.
            float[] rgb = GetTalsatecColourRGB(colour);

            float red = rgb[0] * 255;
            float green = rgb[1] * 255;
            float blue = rgb[2] * 255;

            int redInt = (int)red;
            int greenInt = (int)green;
            int blueInt = (int)blue;

            return new int[] { redInt, greenInt, blueInt };
        }

        /// <summary>        
        /// Generates a highlight annotation for highlighted text
        /// </summary>
        public static void GenerateHighlight()
        {
            // Create the location to store annotation if it doesn't exist
            if (Globals.MainPdfViewer.CurrentPage.Annots == null)
            {
                // A page with no annotations has a null Annots list, so it is created here first.
                // If it is still null, the method returns without drawing anything.
                Globals.MainPdfViewer.CurrentPage.CreateAnnotations();
            }

            // Something is still wrong, don't continue
            if (Globals.MainPdfViewer.CurrentPage.Annots == null)
            {
                return;
            }

            // Get the highlight colour
            int[] highlightColour = ConvertDecimalColourToInt(Globals.HighlightColor);

            // Get the start index of the selected text on the page
            int startChar = Globals.MainPdfViewer.SelectInfo.StartIndex;

            // highlights[0] holds the first line's annotation for the whole call. highlights[1] is
            // overwritten by each later line and grouped to highlights[0], so a multi-line
            // selection becomes one parent with grouped children.
            PdfHighlightAnnotation[] highlights = new PdfHighlightAnnotation[2];
            FS_POINTF[] quadpoint = new FS_POINTF[4];
            Patagames.Pdf.FS_COLOR colHighlight = new Patagames.Pdf.FS_COLOR(highlightColour[0], highlightColour[1], highlightColour[2]);
            Patagames.Pdf.Net.PdfPage thePage = Globals.MainPdfViewer.CurrentPage;

            Patagames.Pdf.Net.PdfTextInfo textInfo = null;

            float height = 0F;
            // Per line, rectangles[0] is the first character's rect, rectangles[1] is the rect
            // with the highest top, and rectangles[2] is the last character's rect.
            FS_RECTF[] rectangles = new FS_RECTF[3];

            // Replace carriage returns and line feeds with white spaces
            string highlightedText = string.Empty;

            // The selection is trimmed so it never runs past the page's characters. For example,
            // with CountChars 100, startChar 90 and 15 selected characters, 105 > 100, so only the
            // first 10 characters are used.
            if (startChar + Globals.MainPdfViewer.SelectedText.Length > Globals.MainPdfViewer.CurrentPage.Text.CountChars)
            {
                int corrSubStrLen = Globals.MainPdfViewer.CurrentPage.Text.CountChars - startChar;
                highlightedText = Globals.MainPdfViewer.SelectedText.Substring(0, corrSubStrLen);
            }
            else
            {
                highlightedText = Globals.MainPdfViewer.SelectedText;
            }

            // Splitting on both '\r' and '\n' leaves an empty entry between each "\r\n" pair. The
            // empty-entry check below skips these, so only real text lines produce annotations.
            string[] highlightedLines = highlightedText.Split('\r', '\n');

            // Loop each line and get its rectangle data
            for (int j = 0; j < highlightedLines.Length; j++)
            {
                if (!string.IsNullOrEmpty(highlightedLines[j]))
                {
                    // This reads the character rects for this line only, starting at startChar and
                    // spanning the line's length.
                    textInfo = thePage.Text.GetTextInfo(startChar, highlightedLines[j].Length);
                    rectangles[0] = textInfo.Rects[0];
                    rectangles[2] = textInfo.Rects[textInfo.Rects.Count - 1];

                    // Get the maximum height
                    rectangles[1] = textInfo.Rects[0];
                    // The highest top is used so the quad covers the tallest glyph on the line,
                    // not just the first one.
                    for (int i = 0; i <= textInfo.Rects.Count - 1; i++)
                    {
                        if (textInfo.Rects[i].top > rectangles[1].top)
                        {
                            rectangles[1] = textInfo.Rects[i];
                        }
                    }
                    height = (rectangles[1].top) - (rectangles[1].bottom);

                    // The quad runs top-left, top-right, bottom-right, bottom-left, from the first
                    // character's left edge to the last character's right edge. For example, with
                    // top 700 and bottom 688, height is 12 and the quad spans y 700 down to 688.
                    quadpoint[0] = new FS_POINTF(rectangles[0].left, rectangles[1].top);
                    quadpoint[1] = new FS_POINTF(rectangles[2].right, rectangles[1].top);
                    quadpoint[2] = new FS_POINTF(rectangles[2].right, rectangles[1].top - height);
                    quadpoint[3] = new FS_POINTF(rectangles[0].left, rectangles[1].top - height);

                    // Increment number of chars to the start of the next line
                    startChar += highlightedLines[j].Length + 2;

                    // By now startChar has moved past this line plus two more characters, the
                    // "\r\n" break, so the next line's GetTextInfo starts at its first character.
                    if (highlights[0] == null)
                    {
                        highlights[0] = new PdfHighlightAnnotation(thePage, quadpoint[0], quadpoint[1], quadpoint[2], quadpoint[3], colHighlight);

                        // Optional: Set the content of the annotation
                        highlights[0].Contents = highlightedLines[j];

                        // Optional: Add parameters to indicate the end of an annotation for ROPR
                        if (j == highlightedLines.Length - 1)
                        {
                            // EndTag marks the annotation of the last line as EndAnnotation and
                            // every earlier line as NotEndAnnotation.
                            highlights[0].Dictionary["EndTag"] = Patagames.Pdf.Net.BasicTypes.PdfTypeName.Create("EndAnnotation");
                        }
                        else
                        {
                            highlights[0].Dictionary["EndTag"] = Patagames.Pdf.Net.BasicTypes.PdfTypeName.Create("NotEndAnnotation");
                        }
                    }
                    else
                    {
                        highlights[1] = new PdfHighlightAnnotation(thePage, quadpoint[0], quadpoint[1], quadpoint[2], quadpoint[3], colHighlight);
                        highlights[1].Relationship = Patagames.Pdf.Enums.RelationTypes.Group;
                        highlights[1].RelationshipAnnotation = highlights[0];

                        // Optional: Set the content of the annotation
                        highlights[1].Contents = highlightedLines[j];

                        // Optional: Add parameters to indicate the end of an annotation for ROPR
                        if (j == highlightedLines.Length - 1)
                        {
                            highlights[1].Dictionary["EndTag"] = Patagames.Pdf.Net.BasicTypes.PdfTypeName.Create("EndAnnotation");
                        }
                        else
                        {
                            highlights[1].Dictionary["EndTag"] = Patagames.Pdf.Net.BasicTypes.PdfTypeName.Create("NotEndAnnotation");
                        }
                    }

                    // The first line adds highlights[0], and each later line adds its new
                    // highlights[1], so every line's annotation is added exactly once.
                    Globals.MainPdfViewer.CurrentPage.Annots.Add(highlights[1] ?? highlights[0]);
                }
            }

            // Refresh the UI
            SaveLoadFile.UpdatePageUI(true);
        }

        /// <summary>
        /// Changes the colour of a highlight
        /// </summary>
        /// <param name="newHighlightColour">the new colour</param>
        /// <param name="rectData">the location of the rectangle</param>
        public static void ChangeHighlightColour(Colours newHighlightColour, List<FS_RECTF> rectData)
        {
            // The selected highlight's page, which after scrolling need not be the current page
            Patagames.Pdf.Net.PdfPage thePage = Globals.MainPdfViewer.Document.Pages[Globals.selectedHighlightPage];

            // Create the location to store annotation if it doesn't exist
            if (thePage.Annots == null)
            {
                // Same guard as in GenerateHighlight: the new annotations are added to the
                // selected highlight's page's list, so that list must exist.
                thePage.CreateAnnotations();
            }

            // Something is still wrong, don't continue
            if (thePage.Annots == null)
            {
                return;
            }

            // Get the text of the current highlight and then delete it
            List<string> highlightText = DeleteHighlight();

            // Get the highlight colour
            int[] highlightColour = ConvertDecimalColourToInt(newHighlightColour);

            // DeleteHighlight has already removed the old annotations and returned their Contents
            // in their original order. highlightText[i] is paired with rectData[i], so the two
            // lists must match in length and order.
            PdfHighlightAnnotation[] highlights = new PdfHighlightAnnotation[2];
            FS_POINTF[] quadPoint = new FS_POINTF[4];
            Patagames.Pdf.FS_COLOR colHighlight = new Patagames.Pdf.FS_COLOR(highlightColour[0], highlightColour[1], highlightColour[2]);

            // The rects are in the order of TL, TR, BR, and BL
            for (int i = 0; i < rectData.Count; i++)
            {
                // Each side is inset by a third of the rect's height. For example, top 110 and
                // bottom 98 give a height of 12, so 4 is trimmed from the left and right edges.
                float xTrimWidth = (rectData[i].top - rectData[i].bottom) / 3;

                quadPoint[0] = new FS_POINTF(rectData[i].left + xTrimWidth, rectData[i].top);
                quadPoint[1] = new FS_POINTF(rectData[i].right - xTrimWidth, rectData[i].top);
                quadPoint[2] = new FS_POINTF(rectData[i].right - xTrimWidth, rectData[i].bottom);
                quadPoint[3] = new FS_POINTF(rectData[i].left + xTrimWidth, rectData[i].bottom);

                if (highlights[0] == null)
                {
                    highlights[0] = new PdfHighlightAnnotation(thePage, quadPoint[0], quadPoint[1], quadPoint[2], quadPoint[3], colHighlight);

                    // Optional: Set the content of the annotation
                    highlights[0].Contents = highlightText[i];

                    // Optional: Add parameters to indicate the end of an annotation for ROPR
                    if (i == rectData.Count - 1)
                    {
                        highlights[0].Dictionary["EndTag"] = Patagames.Pdf.Net.BasicTypes.PdfTypeName.Create("EndAnnotation");
                    }
                    else
                    {
                        highlights[0].Dictionary["EndTag"] = Patagames.Pdf.Net.BasicTypes.PdfTypeName.Create("NotEndAnnotation");
                    }
                }
                else
                {
                    highlights[1] = new PdfHighlightAnnotation(thePage, quadPoint[0], quadPoint[1], quadPoint[2], quadPoint[3], colHighlight);
                    highlights[1].Relationship = Patagames.Pdf.Enums.RelationTypes.Group;
                    highlights[1].RelationshipAnnotation = highlights[0];

                    // Optional: Set the content of the annotation
                    highlights[1].Contents = highlightText[i];

                    // Optional: Add parameters to indicate the end of an annotation for ROPR
                    if (i == rectData.Count - 1)
                    {
                        highlights[1].Dictionary["EndTag"] = Patagames.Pdf.Net.BasicTypes.PdfTypeName.Create("EndAnnotation");
                    }
                    else
                    {
                        highlights[1].Dictionary["EndTag"] = Patagames.Pdf.Net.BasicTypes.PdfTypeName.Create("NotEndAnnotation");
                    }
                }

                // As in GenerateHighlight, each rect's annotation is added once, with later ones
                // grouped under the first.
                thePage.Annots.Add(highlights[1] ?? highlights[0]);
            }

            // Refresh the UI
            SaveLoadFile.UpdatePageUI(true);

            // Reset the cursor
            Globals.selectedHighlightIndex = -1;
            // Resetting the selection to -1 means a later DeleteHighlight will not try to remove
            // the annotations just created, and the viewer returns to text selection.
            Globals.selectedHighlightPage = -1;
            Globals.MainPdfViewer.MouseMode = Patagames.Pdf.Net.Controls.WinForms.MouseModes.SelectTextTool;
        }

        /// <summary>
        /// Deletes a highlight by highlight index
        /// </summary>
        /// <returns>a list of associated text</returns>
        public static List<string> DeleteHighlight()
        {
            List<string> highlightText = new List<string>();

            // An index of -1 means no highlight is selected, and the method then returns an empty
            // list.
            if (Globals.selectedHighlightIndex > -1)
            {
                // The loop removes from the highest index down, so RemoveAt never shifts
                // annotations still to be removed. Inserting at 0 keeps the texts in their
                // original order. For example, index 3 with 2 rects removes 4, then 3. The
                // selected highlight's annotations are assumed to sit next to each other.
                for (int i = Globals.selectedHighlightIndex + Globals.selectedHighlightRects.Count - 1; i >= Globals.selectedHighlightIndex; i--)
                {
                    highlightText.Insert(0, Globals.MainPdfViewer.Document.Pages[Globals.selectedHighlightPage].Annots[i].Contents);
                    Globals.MainPdfViewer.Document.Pages[Globals.selectedHighlightPage].Annots.RemoveAt(i);
                }

                Globals.selectedHighlightIndex = -1;
                Globals.selectedHighlightPage = -1;
                // The delete button is disabled because no highlight is selected any more.
                Globals.MainWindow.BtnDeleteHighlight.Enabled = false;

                RemoveAnnotationSelection();
                Globals.functions.RemoveOptionsWindow();
                SaveLoadFile.UpdatePageUI(true);

                Globals.MainPdfViewer.MouseMode = Patagames.Pdf.Net.Controls.WinForms.MouseModes.SelectTextTool;
            }

            return highlightText;
        }

        /// <summary>
        /// Removes the teal selection frames that AnnotationSelection puts round a selected
        /// highlight, from every page, so that they are never saved.
        /// </summary>
        public static void RemoveAnnotationSelection()
        {
            for (int page = 0; page < Globals.MainPdfViewer.Document.Pages.Count; page++)
            {
                if (Globals.MainPdfViewer.Document.Pages[page].Annots != null)
                {
                    for (int i = Globals.MainPdfViewer.Document.Pages[page].Annots.Count - 1; i >= 0; i--)
                    {
                        if (Globals.MainPdfViewer.Document.Pages[page].Annots[i].Dictionary.GetStringBy("Selection") == "AnnotationSelection")
                        {
                            Globals.MainPdfViewer.Document.Pages[page].Annots.RemoveAt(i);
                            SaveLoadFile.UpdatePageUI(false);
                        }
                    }
                }
            }
        }
    }
}
