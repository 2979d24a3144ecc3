/*
 * Turns a PDF annotation colour into a text key and pulls out the text inside an annotation box.
 * getColourComparison scales each 0–255 channel to a 0–1 fraction and formats it like the entries
 * of colours, so a caller can find the matching index and read the name at the same index in
 * colourNames. getText reads the box corners through As, which follows indirect references, and
 * then asks the page text for what lies inside. getTalsatecColourRGB gives fixed fractions for the
 * three Colours values.
 */
using System;
using System.Globalization;
using System.Linq;
using Patagames.Pdf;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.BasicTypes;
using Patagames.Pdf.WinForms;


namespace CalvaFen
{
    static class TalsatecColours
    {
        static readonly String whiteColour = "1.0 , 1.0 , 1.0";                                                             //colors found sampling adobe reader highlighting options
        static readonly String lightOrangeColour = "1.0 , 0.8 , 0.0";                                                       //Colours for highlighting in the documents, including 'highlighter'
        static readonly String darkOrangeColour = "1.0 , 0.4 , 0.0";
        static readonly String orangeColour = "1.0 , 0.8 , 0.0";
        static readonly String darkPinkColour = "1.0 , 0.5 , 0.6";
        static readonly String pinkColour = "0.9 , 0.5 , 1.0";
        static readonly String peachColour = "1.0 , 0.7 , 0.6";
        static readonly String yellowColour = "1.0 , 1.0 , 0.0";
        static readonly String talsatecYellowColour = "1.0 , 0.9 , 0.0";
        static readonly String lightYellowColour = "0.9 , 0.9 , 0.5";
        static readonly String blueColour = "0.8 , 0.8 , 1.0";
        static readonly String darkBlueColour = "0.0 , 0.0 , 1.0";
        static readonly String lightBlueColour = "0.2 , 0.8 , 1.0";
        static readonly String talsatecBlueColour = "0.6 , 0.7 , 0.8";
        static readonly String darkRedColour = "0.8 , 0.1 , 0.2";
        static readonly String purpleColour = "0.8 , 0.5 , 1.0";
        static readonly String darkPurpleColour = "0.6 , 0.1 , 0.5";
        static readonly String lightGreenColour = "0.7 , 0.9 , 0.4";
        static readonly String talsatecGreenColour = "0.5 , 0.7 , 0.2";
        static readonly String greenColour = "0.4 , 0.8 , 0.1";
        static readonly String lighterGreyColour = "0.8 , 0.8 , 0.8";
        static readonly String lightGreyColour = "0.6 , 0.6 , 0.6";
        static readonly String greyColour = "0.4 , 0.4 , 0.4";
        static readonly String darkGreyColour = "0.2 , 0.2 , 0.2";
        static readonly String blackColour = "0.0 , 0.0 , 0.0";
        /// <summary>
        /// Index i here pairs with colours[i]. This array has one more entry than colours, so the
        /// final DEFAULT name has no colour string. lightOrangeColour and orangeColour hold the
        /// same string, so a search by value cannot tell those two apart.
        /// </summary>
        public static readonly String[] colourNames = {"WHITE",
                                        "LIGHT_ORANGE" , "DARK_ORANGE" , "ORANGE" , "DARK_PINK" , "PINK" , "PEACH" ,
                                        "YELLOW" , "TALSATEC_YELLOW", "LIGHT_YELLOW" , "BLUE" ,  "DARK_BLUE" , "LIGHT_BLUE" , "TALSATEC_BLUE" , "DARK_RED" , "PURPLE" , "DARK_PURPLE" ,
                                         "LIGHT_GREEN" , "TALSATEC_GREEN", "GREEN" , "LIGHTER_GREY" , "LIGHT_GREY" , "GREY" , "DARK_GREY" , "BLACK" , "DEFAULT"};
        public static readonly String[] colours = { whiteColour, lightOrangeColour, darkOrangeColour, orangeColour, darkPinkColour,
                                            pinkColour, peachColour, yellowColour, talsatecYellowColour, lightYellowColour, blueColour, darkBlueColour, lightBlueColour, talsatecBlueColour, darkRedColour,
                                            purpleColour, darkPurpleColour, lightGreenColour, talsatecGreenColour, greenColour, lighterGreyColour, lightGreyColour, greyColour, darkGreyColour,
                                            blackColour
        };
        public enum Colours
        {
            Yellow,
            Green,
            Blue
        }
        public static String getColourComparison(FS_COLOR colour)
        {
            // Dividing by 255f maps each byte to a float from 0 to 1, for example 204 gives 0.8
            // and 255 gives 1.
            float R = colour.R / 255f;
            float G = colour.G / 255f;
            float B = colour.B / 255f;
            // Each fraction, written with a decimal point whatever the culture, is cut to three
            // characters, not rounded. For example, 100/255 = 0.392…
            // becomes "0.3". Whole values print without a decimal point, so they get ".0"
            // appended: 255 gives "1" and becomes "1.0", and 0 becomes "0.0". Channels 255, 204, 0
            // give "1.0 , 0.8 , 0.0".
            return (R.ToString(CultureInfo.InvariantCulture).Length > 2 ? R.ToString(CultureInfo.InvariantCulture).Substring(0, 3) : R.ToString(CultureInfo.InvariantCulture) + ".0") + " , " + (G.ToString(CultureInfo.InvariantCulture).Length > 2 ? G.ToString(CultureInfo.InvariantCulture).Substring(0, 3) : G.ToString(CultureInfo.InvariantCulture) + ".0") + " , " + (B.ToString(CultureInfo.InvariantCulture).Length > 2 ? B.ToString(CultureInfo.InvariantCulture).Substring(0, 3) : B.ToString(CultureInfo.InvariantCulture) + ".0");
        }
        public static String getText(PdfTypeArray rect, PdfText text)
        {
            // A PDF rectangle array is ordered left, bottom, right, top, which is why indexes 1
            // and 3 are swapped below. If an entry is not a number, As returns null and FloatValue
            // throws.
            float left = As<PdfTypeNumber>(rect[0]).FloatValue;                                                                     //The coordinates for the text selection box
            float right = As<PdfTypeNumber>(rect[2]).FloatValue;
            float top = As<PdfTypeNumber>(rect[3]).FloatValue;
            float bottom = As<PdfTypeNumber>(rect[1]).FloatValue;

            // Line breaks are removed with no space put in their place, so a word split across
            // lines is joined, and text on separate lines runs together.
            return text.GetBoundedText(left, top, right, bottom).Replace("\r\n", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();                //returns the text using the coordinates
        }
        /// <summary>
        /// The match is on the exact runtime type, so a subclass of T does not count. Indirect
        /// references are followed recursively until a direct object is reached; any other mismatch
        /// returns null.
        /// </summary>
        public static T As<T>(PdfTypeBase pdfType) where T : PdfTypeBase       //fixed typebase from PDF file
        {
            if (typeof(T) == pdfType.GetType())
                return (T)pdfType;

            if (pdfType is PdfTypeIndirect)
                return As<T>((pdfType as PdfTypeIndirect).Direct);

            return null;
        }

        public static float[] getTalsatecColourRGB(Colours colour)
        {
            float[] rgb = new float[3];
            if (colour == Colours.Yellow)
            {//255, 237, 0
                rgb[0] = 255 / 255f;
                // This value is close to 237/255.
                rgb[1] = 0.92941207f;
                rgb[2] = 0 / 255f;
            } else if (colour == Colours.Green)
            {//133, 196, 64
                rgb[0] = 133 / 255f;
                rgb[1] = 196 / 255f;
                rgb[2] = 64 / 255f;
            }
            else if (colour == Colours.Blue)
            {//156, 189, 225
                rgb[0] = 156 / 255f;
                rgb[1] = 189 / 255f;
                rgb[2] = 225 / 255f;
            }


            // Any Colours value outside the three cases leaves the array at its default zeros,
            // which is black.
            return rgb;

        }



    }





}
