using Patagames.Pdf;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Annotations;
using Patagames.Pdf.Net.BasicTypes;
using Patagames.Pdf.Net.Controls.WinForms;
using Patagames.Pdf.Net.Wrappers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows.Forms;

namespace CalvaFen.Functions.Pdf
{
    class ImageAltText
    {        
        /// <summary>
        /// Gets the Alt Text from the Clicked Image on the Page via the structure tree
        /// </summary>
        /// <param name="pdfImage">The Image that was clicked</param>
        /// <returns>The Alt Text associated with the image, empty string if not</returns>
        public static string GetAltText(PdfImageObject pdfImage)
        {
            //Alt texts are stored inside the StructTreeRoot in /KIDS[0]-> Dictionary of KIDS[0]-> /KIDS[n] To Retrieve MCIDs
            //n-> /K []
            int mcid = 0;
            PdfMarkedContentCollection PageObjectMarkedContentCollection = pdfImage.MarkedContent;

            //Loop Through all MarkedContent for a PageObject and get the StructureTree Elements with a Reference to the MCID Arrays
            foreach (PdfMarkedContent pdfMarkedContent in PageObjectMarkedContentCollection)
            {
                if (pdfMarkedContent.HasMCID)
                {
                    //We've got the MCID
                    // now search the StructTreeRoot for the StructElemntys with this MCID in ["K"] array
                    mcid = ((PdfTypeNumber)pdfMarkedContent.Parameters["MCID"]).IntValue;

                    PdfTypeArray StuctureTreeRootKidsArray = (PdfTypeArray)((PdfTypeDictionary)((PdfTypeIndirect)((PdfTypeArray)((PdfTypeDictionary)((PdfTypeIndirect)Globals.MainPdfViewer.Document.Root["StructTreeRoot"]).Direct)["K"])[0]).Direct)["K"];

                    foreach (PdfTypeIndirect MarkedContentObject in StuctureTreeRootKidsArray)
                    {
                        PdfTypeDictionary structTreeRootDictionarys = (PdfTypeDictionary)MarkedContentObject.Direct;
                        PdfTypeNumber mcidKidsObject = (PdfTypeNumber)((PdfTypeArray)(structTreeRootDictionarys)["K"])[0];

                        if (mcidKidsObject.IntValue == mcid)
                        {
                            if (structTreeRootDictionarys.ContainsKey("Alt") == true)
                            {
                                return ((PdfTypeString)structTreeRootDictionarys["Alt"]).UnicodeString;
                            }
                        }

                    };

                    return string.Empty;
                }
                else
                {
                    continue;
                }

            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the Alt Text for the Image Object
        /// </summary>
        /// <param name="altText"></param>
        /// <param name="pdfImage"></param>
        /// <returns>True when the alt text was stored in the image's structure element</returns>
        public static bool SetAltText(string altText, PdfImageObject pdfImage)
        {
            //Alt texts are stored inside the StructTreeRoot in /KIDS[0]-> Dictionary of KIDS[0]-> /KIDS[n] To Retrieve MCIDs
            //n-> /K []

            int mcid = 0;
            PdfMarkedContentCollection pageObjectMarkedContentCollection = pdfImage.MarkedContent;
            if (pageObjectMarkedContentCollection.Count == 0) return false;
            //Loop Through all MarkedContent for a PageObject and get the StructureTree Elements with a Reference to the MCID Arrays
            foreach (PdfMarkedContent pdfMarkedContent in pageObjectMarkedContentCollection)
            {
                if (pdfMarkedContent.HasMCID)
                {
                    //We've got the MCID
                    // now search the StructTreeRoot Kids for the Dictionaries to see if ["K"] array contains this MCID
                    mcid = ((PdfTypeNumber)pdfMarkedContent.Parameters["MCID"]).IntValue;
                    PdfTypeArray StuctureTreeRootKidsArray = (PdfTypeArray)((PdfTypeDictionary)((PdfTypeIndirect)((PdfTypeArray)((PdfTypeDictionary)((PdfTypeIndirect)Globals.MainPdfViewer.Document.Root["StructTreeRoot"]).Direct)["K"])[0]).Direct)["K"];
                    //"K" can have more than one of the dictionaries / MCIDs we need to find the K array where the first element has same MCID.
                    PdfTypeDictionary structTreeRootDictionaryKidsK = StuctureTreeRootKidsArray.Select(kid => (PdfTypeDictionary)((PdfTypeIndirect)kid).Direct)
                        .FirstOrDefault(kid => ((PdfTypeNumber)((PdfTypeArray)kid["K"])[0]).IntValue == mcid);
                    if (structTreeRootDictionaryKidsK == null) return false;
                    //Create the new alt text string
                    PdfTypeString newAltText = PdfTypeString.Create(altText, true, false);
                    if (structTreeRootDictionaryKidsK.ContainsKey("Alt") == true)
                    {
                        structTreeRootDictionaryKidsK["Alt"] = newAltText;
                    }
                    else
                    {
                        structTreeRootDictionaryKidsK.Add(new KeyValuePair<string, PdfTypeBase>("Alt", newAltText));
                    }
                    return true;
                }
                else
                {
                    continue;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if the mouse if over an Image on a PDF Page
        /// </summary>
        public static void CheckAltText()
        {
            System.Drawing.PointF pointOnPage = Globals.MainPdfViewer.ClientToPage(Globals.MainPdfViewer.CurrentIndex,
                Globals.MainPdfViewer.PointToClient(Cursor.Position));

            foreach (PdfPageObject pageObject in Globals.MainPdfViewer.Document.Pages[Globals.MainPdfViewer.CurrentIndex].PageObjects)
            {
                if (pageObject is PdfImageObject)
                {

                    PdfImageObject pdfImage = (PdfImageObject)pageObject;
                    FS_RECTF bounds = pdfImage.BoundingBox;

                    //Determine if the mouse is pointer is over this image
                    if (pointOnPage.Y < bounds.top && pointOnPage.Y > bounds.bottom && pointOnPage.X > bounds.left &&
                        pointOnPage.X < bounds.right)
                    {
                        string altText = GetAltText(pdfImage);

                        if (!string.IsNullOrEmpty(altText))
                        {
                            TextToSpeech.StartSpeech(TextToSpeech.TextSpeechTypes.None, altText);
                        }
                        else
                        {
                            SystemSounds.Beep.Play();
                        }
                    }

                }
            }
        }        
    }

}
