using Patagames.Pdf;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Annotations;
using Patagames.Pdf.Net.Controls;
using Patagames.Pdf.Net.Controls.WinForms;
using Patagames.Pdf.Net.Wrappers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;

namespace CalvaFen.Functions
{
    class TypewriterCreator
    {
        /// <summary>
        /// Enables or disables the ability to create Typewriter annotations on the document
        /// </summary>
        public static void SetTypeWriterStatus()
        {
            if(Globals.MainWindow.ToolStripMouseHand.CheckState == CheckState.Checked)
            {
                Globals.MainWindow.ToolStripMouseSelect.PerformClick();
            }

            Globals.HighlightSelected = false;

            Globals.TypewriterSelected = !Globals.TypewriterSelected;

            if(Globals.TypewriterSelected)
            {
                Globals.MainWindow.ToolStripType.CheckState = CheckState.Checked;
            }
            else if(!Globals.TypewriterSelected)
            {
                Globals.MainWindow.ToolStripType.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Creates a new Typewriter and populates the required fields with default values for future edits and saving.
        /// </summary>
        /// <param name="mousePosition"></param>
        public static void CreateTypewriter(System.Drawing.Point mousePosition)
        {
            try
            {
                if (Globals.MainPdfViewer.Document != null)
                {
                    float fontSize = Globals.MainPdfViewer.Zoom * 12F;  

                    System.Drawing.Rectangle pageViewArea = Globals.MainPdfViewer.CalcActualRect(Globals.MainPdfViewer.CurrentIndex);
                    int typeWidth = pageViewArea.Width - (Globals.MainWindow.PointToClient(mousePosition).X - pageViewArea.Left);

                    if (mousePosition.X + typeWidth > Globals.MainWindow.Right)
                    {
                        typeWidth = (Globals.MainWindow.Right - mousePosition.X) - SystemInformation.VerticalScrollBarWidth;
                    }

                    Globals.typewriterTypeReturn = new PdfFunctions.STypeReturn();

                    Globals.typewriterPosition = mousePosition;
                    Globals.typewriterWidth = typeWidth;
                    Globals.typewriterFontSize = fontSize;

                    Typewriter typewriter = new Typewriter();
                    typewriter.Create(mousePosition, typeWidth, fontSize);                    
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Creates a new Typewriter and populates the required fields with text from previous typewriters
        /// </summary>
        /// <param name="mousePosition"></param>
        /// <param name="textData"></param>
        public static void CreateTypewriter(System.Drawing.Point mousePosition, string textData)
        {
            try
            {
                if (Globals.MainPdfViewer.Document != null)
                {
                    float fontSize = Globals.MainPdfViewer.Zoom * 12F;

                    System.Drawing.Rectangle pageViewArea = Globals.MainPdfViewer.CalcActualRect(Globals.MainPdfViewer.CurrentIndex);
                    int typeWidth = pageViewArea.Width - (Globals.MainWindow.PointToClient(mousePosition).X - pageViewArea.Left);

                    if (mousePosition.X + typeWidth > Globals.MainWindow.Right)
                    {
                        typeWidth = (Globals.MainWindow.Right - mousePosition.X) - SystemInformation.VerticalScrollBarWidth;
                    }

                    Globals.typewriterTypeReturn = new PdfFunctions.STypeReturn();

                    Globals.typewriterPosition = mousePosition;
                    Globals.typewriterWidth = typeWidth;
                    Globals.typewriterFontSize = fontSize;

                    Typewriter typewriter = new Typewriter();
                    typewriter.Create(mousePosition, typeWidth, fontSize, textData);
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Initialises the instance of typewriter to hide, and takes the values provided from the form to create the typewriter annotation on the current page.
        /// </summary>
        public static void ApplyTypewriter(bool updateSaveIcon)
        {
            int lineCount = Globals.typewriterTextbox.GetLineFromCharIndex(int.MaxValue) + 1;
            List<string> lineStrings = new List<string>();

            if (Globals.typewriterApply)
            {                
                Globals.typewriterTypeReturn.SText = Globals.typewriterTextbox.Text;
                Globals.typewriterTypeReturn.Point = Globals.MainWindow.PointToClient(Globals.typewriterPosition);
                Globals.typewriterTypeReturn.Width = Globals.typewriterTextbox.Width;

                //Measure the width of each line of text, before adding the line with the greatest width to the TypeReturn object.
                List<int> lineWidths = new List<int>();
                foreach (string line in Globals.typewriterTextbox.Lines)
                {
                    using (System.Drawing.Font lineFont = new System.Drawing.Font(new System.Drawing.FontFamily("Arial"), Globals.typewriterFontSize))
                    {
                        lineWidths.Add(TextRenderer.MeasureText(line, lineFont).Width);
                    }
                }
                Globals.typewriterTypeReturn.MaxWidth = lineWidths.Count > 0 ? lineWidths.Max() : 0;
            }

            //If the text object is not empty, create the annotation.
            if (!string.IsNullOrEmpty(Globals.typewriterTypeReturn.SText))
            {
                int lineHeight;
                using (System.Drawing.Font lineFont = new System.Drawing.Font(new System.Drawing.FontFamily("Arial"), Globals.typewriterFontSize))
                {
                    lineHeight = TextRenderer.MeasureText("T", lineFont).Height;
                }
                int bottomMargin = lineHeight / 2;
                System.Drawing.Point bottomPoint = new System.Drawing.Point()
                {
                    X = (Globals.typewriterTypeReturn.MaxWidth > Globals.typewriterTypeReturn.Width) ? Globals.typewriterTypeReturn.Width + Globals.typewriterPosition.X : Globals.typewriterTypeReturn.MaxWidth + Globals.typewriterPosition.X,
                    Y = Globals.typewriterPosition.Y + (lineHeight * lineCount) + bottomMargin
                };

                System.Drawing.PointF textStartPointPage = Globals.MainPdfViewer.ClientToPage(Globals.MainPdfViewer.CurrentIndex, Globals.MainPdfViewer.PointToClient(Globals.typewriterPosition));
                System.Drawing.PointF bottomPointPage = Globals.MainPdfViewer.ClientToPage(Globals.MainPdfViewer.CurrentIndex, Globals.MainPdfViewer.PointToClient(bottomPoint));

                float pageWidth = Globals.MainPdfViewer.CurrentPage.Width;
                float pageHeight = Globals.MainPdfViewer.CurrentPage.Height;

                //Ensure both point X and Y are within the bounds of the document
                if (textStartPointPage.X < 0)
                {
                    textStartPointPage.X = 0;
                }
                if (textStartPointPage.X > pageWidth)
                {
                    textStartPointPage.X = pageWidth;
                }
                if (textStartPointPage.Y < 0)
                {
                    textStartPointPage.Y = 0;
                }
                if (textStartPointPage.Y > pageHeight)
                {
                    textStartPointPage.Y = pageHeight;
                }

                if (bottomPointPage.X < 0)
                {
                    bottomPointPage.X = 0;
                }
                if (bottomPointPage.X > pageWidth)
                {
                    bottomPointPage.X = pageWidth;
                }
                if (bottomPointPage.Y < 0)
                {
                    bottomPointPage.Y = 0;
                }
                if (bottomPointPage.Y > pageHeight)
                {
                    bottomPointPage.Y = pageHeight;
                }

                //If annotations are empty for page, create new collection
                if (Globals.MainPdfViewer.CurrentPage.Annots == null)
                    Globals.MainPdfViewer.CurrentPage.CreateAnnotations();

                //If annotations are still empty for page, return to prevent crash.
                if (Globals.MainPdfViewer.CurrentPage.Annots == null)
                    return;

                FS_RECTF rect = new FS_RECTF()
                {
                    top = textStartPointPage.Y,
                    left = textStartPointPage.X,
                    bottom = bottomPointPage.Y,
                    right = bottomPointPage.X
                };

                PdfFreeTextAnnotation annotation;
                float size = 12F; // text size by default

                //Split the lines in the textbox into individual elements in a list
                for (int i = 0; i < lineCount; i++)
                {
                    //Get the position of the line (index) in the textbox
                    int startIndex = Globals.typewriterTextbox.GetFirstCharIndexFromLine(i);

                    //Get the length of the line (index) if its last, get the total length, otherwise get the index of the next line, to determine length.
                    int length;
                    if(i == lineCount - 1)
                    {
                        length = Globals.typewriterTextbox.TextLength - startIndex;
                    }
                    else
                    {
                        length = Globals.typewriterTextbox.GetFirstCharIndexFromLine(i + 1) - startIndex;
                    }

                    //Select the line, and add it to the list
                    Globals.typewriterTextbox.Select(startIndex, length);
                    lineStrings.Add(Globals.typewriterTextbox.SelectedText);
                    Globals.typewriterTextbox.DeselectAll();
                }

                annotation = new PdfFreeTextAnnotation(Globals.MainPdfViewer.CurrentPage);

                //Set Border
                annotation.BorderStyle = new PdfBorderStyle();
                annotation.BorderStyle.Width = 0; //[pixels]

                //Set border effect
                annotation.BorderEffect = new PdfBorderEffect()
                {
                    Effect = Patagames.Pdf.Enums.BorderEffects.None,
                    Intensity = 0  //pixels
                };

                annotation.Intent = Patagames.Pdf.Enums.AnnotationIntent.FreeTextTypeWriter;

                //Set Box Color
                annotation.Color = FS_COLOR.White; // background color

                //Set text container
                annotation.Contents = Globals.typewriterTextbox.Text;

                annotation.CreateEmptyAppearance(Patagames.Pdf.Enums.AppearanceStreamModes.Normal);

                int lineNumber = 1;
                //For each line, create a PdfTextObject from the line string at the required offset
                foreach (string line in lineStrings)
                {
                    Patagames.Pdf.Net.PdfTextObject textObject = Patagames.Pdf.Net.PdfTextObject.Create(line, rect.left, rect.top - (size * lineNumber),
                        Patagames.Pdf.Net.PdfFont.CreateFont(Globals.MainPdfViewer.Document, "Arial",
                            Patagames.Pdf.Enums.FontCharSet.DEFAULT_CHARSET, false, false, false),
                        size);

                    textObject.FillColor = FS_COLOR.Black;
                    textObject.RenderMode = Patagames.Pdf.Enums.TextRenderingModes.Fill;

                    annotation.NormalAppearance.Add(textObject);
                    lineNumber++;
                }

                //Generate appearance
                annotation.DefaultAppearance = string.Format("/Arial {0} Tf {1} {2} {3} rg " +
                   "{4} {5} {6} {7} {8} {9} Tm", size, 1, 0, 0, 1, 0, 0, 1, 0, 0);

                annotation.Opacity = 1;
                annotation.TextAlignment = Patagames.Pdf.Enums.JustifyTypes.Left;

                annotation.GenerateAppearance(Patagames.Pdf.Enums.AppearanceStreamModes.Normal);

                Globals.MainPdfViewer.CurrentPage.Annots.Add(annotation);

                SaveLoadFile.UpdatePageUI(updateSaveIcon);
            }
        }        

        /// <summary>
        /// Removes the typewriter annotation from the current page
        /// </summary>
        /// <param name="pdfAnnotation"></param>
        public static void RemoveTypewriter(PdfAnnotation pdfAnnotation)
        {
            Globals.MainPdfViewer.CurrentPage.Annots.Remove(pdfAnnotation);
        }
    }
}
