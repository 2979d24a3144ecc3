using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Annotations;
using Patagames.Pdf.Net.BasicTypes;
using Patagames.Pdf.Net.Controls.WinForms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace CalvaFen.Functions
{
    /// <summary>
    /// Writes the highlights from the document to XML for use in editing in Global Win.
    /// </summary>
    static class XMLWriter
    {
        private static string sourcePath;

        private static Dictionary<string, List<string>> xmlData = new Dictionary<string, List<string>>();

        /// <summary>
        /// Sets data as we can't send directly to the writer as it requires a null value as well.
        /// </summary>
        /// <param name="newXmlData"></param>
        public static void SetXMLData(Dictionary<string, List<string>> newXmlData)
        {
            if(newXmlData == null)
            {
                if(xmlData != null)
                {
                    xmlData.Clear();
                }                
            }
            else
            {
                xmlData = newXmlData;
            }
        }

        /// <summary>
        /// Sets a source path.
        /// </summary>
        /// <param name="path"></param>
        public static void SourcePath(string path)
        {
            sourcePath = path;
        }

        /// <summary>
        /// Outputs an XML file setting the source path so that it can be used to test the produced XML highlight output and allow Global Win to detect where the file came from.
        /// </summary>
        public static void OutputSourcePath()
        {
            try
            {
                SourcePath(Globals.sPath);
                string fileDestination = Path.Combine(Path.GetTempPath(), "br-highlights.xml");

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "\t";
                settings.NewLineOnAttributes = false;
                
                using (XmlWriter writer = XmlWriter.Create(fileDestination, settings))
                {
                    writer.WriteStartDocument();

                    //Set the writer to the initial state, allowing the settings above to be used.
                    writer.WriteStartElement("Sections");

                    //Write the source path
                    writer.WriteStartAttribute("source");
                    writer.WriteString(sourcePath);
                    writer.WriteEndAttribute();

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Gets and sorts the highlights by page and then extracts all annotations within.
        /// </summary>
        public static void GetAndSortHighlightsByPage()
        {
            PdfViewer viewer = Globals.MainPdfViewer;

            xmlData.Clear();

            //Check if this is a fresh instance of Talsatec and initialise dictionary for new values
            if (viewer.Document != null)
            {
                //Initialise collection of list values with white as this won't be set an any of the colour matching conditions.
                for (int i = 0; i < TalsatecColours.colours.Length + 1; i++)
                {
                    xmlData.Add(TalsatecColours.colourNames[i], new List<string>());
                }

                //Extract annotations from the document.
                foreach (PdfPage page in viewer.Document.Pages)
                {
                    if (page.Annots != null)
                    {
                        List<PdfAnnotation> sortedAnnotations = new List<PdfAnnotation>();
                        foreach (PdfAnnotation annotation in page.Annots)
                        {
                            //Only extract highlights
                            if (annotation.Dictionary.GetStringBy("Subtype") == "Highlight")
                            {
                                //First add, as there are no other annotations present.
                                if (sortedAnnotations.Count == 0)
                                {
                                    sortedAnnotations.Add(annotation);
                                }
                                //Second item and on
                                else
                                {
                                    for (int j = 0; j < sortedAnnotations.Count; j++)
                                    {
                                        //If the annotation is higher on the Y axis it belongs above the added annotation
                                        if (annotation.Rectangle.top > sortedAnnotations[j].Rectangle.top)
                                        {
                                            sortedAnnotations.Insert(j, annotation);
                                            break;
                                        }
                                        //If the annotation is lower on the Y axis and we can't find a high set, add it to the end of all other annotations
                                        else if (j == sortedAnnotations.Count - 1)
                                        {
                                            sortedAnnotations.Add(annotation);
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        //Extract the highlights based on colour and insert into collection
                        GetColourAndTextOfHighlights(sortedAnnotations, page);
                    }
                }

                //Set the source path for use in creating the XML file
                SourcePath(Globals.sPath);
            }
            else
            {
                //Empty out for no provided input.
                SetXMLData(null);
                SourcePath(null);
            }            

            WriteToFile();

            //Clear the static data, this resets the local instance for creating new XML files during a session.
            SetXMLData(null);
        }

        /// <summary>
        /// Extracts the text from the sorted list of highlight annotations and adds it to the Dictionary for XML writing linked to the colour the annotation was marked as.
        /// </summary>
        /// <param name="sortedAnnotations"></param>
        /// <param name="currentPage"></param>
        public static void GetColourAndTextOfHighlights(List<PdfAnnotation> sortedAnnotations, PdfPage currentPage)
        {
            foreach (PdfAnnotation annotation in sortedAnnotations)
            {             
                string text = string.Empty;

                //Attempt to extract text from annotation
                try
                {
                    if (!string.IsNullOrEmpty(annotation.Contents))
                    {
                        text = annotation.Contents;
                    }
                    else
                    {
                        text = currentPage.Text.GetBoundedText(annotation.Rectangle);
                    }
                }
                //If extracting from annotation text fails, extract from bounding box as backup method
                catch
                {
                    text = currentPage.Text.GetBoundedText(annotation.Rectangle);
                }

                //Get the stored colour string from the Annotation and look up the correlating system colour name for the spreadsheet.
                //The library for Talsatec UI doesn't keep the colour names, which are kept by Global Win for XLSX output, therefore the colour needs to be matched with an initial
                //string value and compared against the same check in Global Win.
                string annotationColour = TalsatecColours.GetColourComparison(annotation.Color);
                for(int i = 0; i < TalsatecColours.colours.Length; i++)
                {
                    if(TalsatecColours.colours[i] == annotationColour)
                    {
                        xmlData[TalsatecColours.colourNames[i]].Add(text);

                        //Also append a new line string to indicate separation of highlights from endline and endpage tag checks.
                        //If the KeyNotFoundException is raised the default tag didn't exist, and therefore it's the end of a line.
                        try
                        {
                            if(((PdfTypeName)annotation.Dictionary["EndTag"]).Value == "EndAnnotation")
                            {
                                xmlData[TalsatecColours.colourNames[i]].Add("\n\r");
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch(KeyNotFoundException)
                        {
                            xmlData[TalsatecColours.colourNames[i]].Add("\n\r");
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes out the prepared highlight data to XML for Global Win to view.
        /// </summary>
        public static void WriteToFile()
        {
            try
            {
                string fileDestination = Path.Combine(Path.GetTempPath(), "br-highlights.xml");

                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "\t";
                settings.NewLineOnAttributes = false;
                
                using (XmlWriter writer = XmlWriter.Create(fileDestination, settings))
                {
                    writer.WriteStartDocument();

                    //Set the writer to the initial state, allowing the settings above to be used.
                    writer.WriteStartElement("Sections");

                    //Write the source path
                    writer.WriteStartAttribute("source");
                    writer.WriteString(sourcePath);
                    writer.WriteEndAttribute();

                    //Write out all colour sections with the text that was highlighted
                    foreach (var section in xmlData)
                    {
                        //Only write if the count is greater then zero (meaning there were highlights with that colour)
                        if (section.Value.Count > 0)
                        {
                            writer.WriteStartElement("Section");
                            writer.WriteStartAttribute("colour");
                            writer.WriteString(section.Key);
                            writer.WriteEndAttribute();

                            //Write out all lines with the text that was highlighted.
                            foreach (var line in section.Value)
                            {
                                try
                                {
                                    //Replace the control characters that XML does not allow, such as \x02, with spaces.
                                    string fullLine = System.Text.RegularExpressions.Regex.Replace(line, @"[\x00-\x08\x0B\x0C\x0E-\x1F]", " ");

                                    writer.WriteStartElement("p");
                                    writer.WriteString(fullLine);
                                    writer.WriteEndElement();
                                }
                                catch
                                {
                                    continue;
                                }
                            }

                            writer.WriteEndElement();
                        }
                    }

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                Program.LogError(ex, 1002, EventLogEntryType.Error);
            }
        }
    }
}
