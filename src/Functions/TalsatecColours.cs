/*
 * Converts between PDF colour values, RGB floats and a fixed text form of colours, and reads the
 * text inside a PDF rectangle. GetColourComparison turns an FS_COLOR's byte channels into a "d.d ,
 * d.d , d.d" string, the same format as the entries of colours. Those entries line up by index
 * with the names in colourNames. GetTalsatecColourRGB goes the other way for the Colours enum and
 * gives channel floats from 0 to 1. GetText reads a PDF rectangle array through As, which follows
 * indirect objects, and returns the bounded text as one line; every field is a read-only table.
 */
using System;
using System.Globalization;
using Patagames.Pdf;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.BasicTypes;

namespace CalvaFen.Functions
{
    internal static class TalsatecColours
    {
        /// <summary>
        /// Enum order is not the order of colourNames or colours. For example, Black is 3 here, but
        /// index 3 of colourNames is TURQUOISE. Casting an enum value to an int does not find its
        /// entry in those arrays.
        /// </summary>
        public enum Colours
        {
            Yellow, Green, TalsatecBlue, Black, Turquoise, BrightGreen, Pink, Red, DarkBlue,
            Teal, Violet, DarkRed, DarkYellow, Grey50, Grey25, Blue
        };

        /// <summary>
        /// Index i here names the string at index i of colours for indices 0 to 31. DEFAULT at
        /// index 32 has no entry in colours, so an index taken from this array must be checked
        /// before it is used on colours.
        /// </summary>
        public static readonly string[] colourNames = new string[]
        {"YELLOW","GREEN","CLAROBLUE","TURQUOISE","BRIGHTGREEN","PINK","RED","DARKBLUE",
         "TEAL","VIOLET","DARKRED","DARKYELLOW","GREY50","GREY25","BLUE", "BLACK","WHITE",
         "LIGHTORANGE","DARKORANGE","ORANGE","DARKPINK","PEACH","LIGHTYELLOW","LIGHTBLUE",
         "PURPLE","DARKPURPLE","LIGHTGREEN","CLAROGREEN","LIGHTERGREY","LIGHTGREY",
         "GREY","DARKGREY","DEFAULT"};

        /// <summary>
        /// Each entry has exactly one decimal per channel, joined by " , ". Matching is by plain
        /// string equality with GetColourComparison output, so any change to spacing or precision
        /// stops entries from matching.
        /// </summary>
        private static readonly string yellowColour = "1.0 , 0.9 , 0.0";
        private static readonly string greenColour = "0.0 , 0.5 , 0.0";
        private static readonly string talsatecBlueColour = "0.6 , 0.7 , 0.8";
        private static readonly string turquoiseColour = "0.2 , 0.8 , 0.8";
        private static readonly string brightGreenColour = "0.3 , 1.0 , 0.0";
        private static readonly string pinkColour = "1.0 , 0.0 , 1.0";
        private static readonly string redColour = "1.0 , 0.2 , 0.2";
        private static readonly string darkBlueColour = "0.0 , 0.0 , 0.5";
        private static readonly string tealColour = "0.0 , 0.5 , 0.5";
        private static readonly string violetColour = "0.5 , 0.0 , 0.5";
        private static readonly string darkRedColour = "0.5 , 0.0 , 0.0";
        private static readonly string darkYellowColour = "0.5 , 0.5 , 0.0";
        private static readonly string grey50Colour = "0.5 , 0.5 , 0.5";
        private static readonly string grey25Colour = "0.7 , 0.7 , 0.7";
        private static readonly string blueColour = "0.0 , 0.0 , 1.0";
        private static readonly string blackColour = "0.0 , 0.0 , 0.0";
        private static readonly string whiteColour = "1.0 , 1.0 , 1.0";
        private static readonly string lightOrangeColour = "1.0 , 0.8 , 0.0";
        private static readonly string darkOrangeColour = "1.0 , 0.4 , 0.0";
        private static readonly string orangeColour = "1.0 , 0.8 , 0.0";
        private static readonly string darkPinkColour = "1.0 , 0.5 , 0.6";
        private static readonly string peachColour = "1.0 , 0.7 , 0.6";
        private static readonly string lightYellowColour = "0.9 , 0.9 , 0.5";
        private static readonly string lightBlueColour = "0.2 , 0.8 , 1.0";
        private static readonly string purpleColour = "0.8 , 0.5 , 1.0";
        private static readonly string darkPurpleColour = "0.6 , 0.1 , 0.5";
        private static readonly string lightGreenColour = "0.7 , 0.9 , 0.4";
        private static readonly string talsatecGreenColour = "0.5 , 0.7 , 0.2";
        private static readonly string lighterGreyColour = "0.8 , 0.8 , 0.8";
        private static readonly string lightGreyColour = "0.6 , 0.6 , 0.6";
        private static readonly string greyColour = "0.4 , 0.4 , 0.4";
        private static readonly string darkGreyColour = "0.2 , 0.2 , 0.2";

        /// <summary>
        /// Order must stay parallel to colourNames, because the two arrays are only linked by
        /// shared index.
        /// </summary>
        public static readonly string[] colours = new string[]
        { yellowColour, greenColour, talsatecBlueColour, turquoiseColour, brightGreenColour, pinkColour, redColour,
        darkBlueColour, tealColour, violetColour, darkRedColour, darkYellowColour, grey50Colour, grey25Colour,
        blueColour, blackColour, whiteColour, lightOrangeColour, darkOrangeColour, orangeColour, darkPinkColour, peachColour,
        lightYellowColour, lightBlueColour, purpleColour, darkPurpleColour, lightGreenColour, talsatecGreenColour,
        lighterGreyColour, lightGreyColour, greyColour, darkGreyColour};

        /// <summary>
        /// Builds the comparison key for a colour. Each byte channel is scaled to 0..1, printed
        /// with the invariant culture so the decimal mark is always a dot, then cut to one decimal.
        /// The result can be compared directly with the strings in colours.
        /// </summary>
        public static string GetColourComparison(FS_COLOR colour)
        {
            // Dividing by 255 maps byte 0 to 0 and byte 255 to 1. Every nonzero byte gives at
            // least 0.0039, so the text never uses exponent form.
            float red = (float)colour.R / 255;
            float green = (float)colour.G / 255;
            float blue = (float)colour.B / 255;

            string redText = red.ToString(CultureInfo.InvariantCulture);
            string greenText = green.ToString(CultureInfo.InvariantCulture);
            string blueText = blue.ToString(CultureInfo.InvariantCulture);

            // Values of 0 and 1 print as "0" and "1" and get ".0" appended. All others print as
            // "0.xxx" and are truncated, not rounded, to three characters. For example, R=255,
            // G=230, B=0 gives 1, 0.90196 and 0, which become "1.0 , 0.9 , 0.0", the same text as
            // yellowColour.
            return ((redText.Length > 2 ? redText.Substring(0, 3) : redText + ".0") + " , " +
                (greenText.Length > 2 ? greenText.Substring(0,3) : greenText + ".0") + " , " +
                (blueText.Length > 2 ? blueText.Substring(0,3) : blueText + ".0"));
        }


        /// <summary>
        /// Reads the four numbers of a PDF rectangle array and returns the text of the page text
        /// object that falls inside it. Line breaks are removed and the ends are trimmed. The array
        /// must hold at least four entries.
        /// </summary>
        public static string GetText(PdfTypeArray rect, PdfText text)
        {
            float left, bottom, right, top;

            // The rectangle array stores left, bottom, right, top in that order. An entry that is
            // not a number, directly or through an indirect reference, makes As return null, and
            // reading FloatValue then throws.
            left = As<PdfTypeNumber>(rect[0]).FloatValue;
            bottom = As<PdfTypeNumber>(rect[1]).FloatValue;
            right = As<PdfTypeNumber>(rect[2]).FloatValue;
            top = As<PdfTypeNumber>(rect[3]).FloatValue;

            // GetBoundedText takes top before right and bottom, so the order differs from the
            // array. "\r\n" is removed before the lone "\r" and "\n", so that every kind of line
            // break disappears and multi-line text joins with no separator.
            return (text.GetBoundedText(left, top, right, bottom)).Replace("\r\n", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
        }

        /// <summary>
        /// Returns the object as T, following indirect references until a direct object is reached.
        /// It returns null when the final object is of another type.
        /// </summary>
        public static T As<T>(PdfTypeBase pdfType) where T : PdfTypeBase
        {
            // This checks for an exact type match. An object whose runtime type is a subclass of T
            // is not accepted here and falls through to the later checks. A null argument throws
            // at GetType.
            if (typeof(T) == pdfType.GetType())
                return (T)pdfType;


            // The call recurses, so a chain of indirect objects is followed to its end.
            if (pdfType is PdfTypeIndirect)
                return As<T>((pdfType as PdfTypeIndirect).Direct);

            return null;
        }

        /// <summary>
        /// Gives the three channel floats, in the range 0 to 1, for a named colour in red, green,
        /// blue order. Cut to one decimal as GetColourComparison does, each triple reads as its
        /// string in colours; for example, Grey25's 0.7529 gives "0.7 , 0.7 , 0.7", which is
        /// grey25Colour.
        /// </summary>
        public static float[] GetTalsatecColourRGB(Colours colour)
        {
            // Elements start at 0. A value cast from an int outside the enum matches no case and
            // returns black.
            float[] colourArray = new float[3];

            switch (colour)
            {
                // Yellow's green channel of 0.9294 truncates to 0.9, giving "1.0 , 0.9 , 0.0" as
                // in yellowColour.
                case Colours.Yellow:
                    colourArray[0] = 1;
                    colourArray[1] = (float)0.929412066936493;
                    colourArray[2] = 0;
                    
                    break;
                case Colours.Green:
                    {
                        colourArray[0] = 0;
                        colourArray[1] = (float)0.501960813999176;
                        colourArray[2] = 0;
                        break;
                    }
                case Colours.TalsatecBlue:
                    {
                        colourArray[0] = (float)0.611764729022980;
                        colourArray[1] = (float)0.741176486015320;
                        colourArray[2] = (float)0.882352948188782;
                        break;
                    }
                case Colours.Black:
                    {
                        colourArray[0] = 0;
                        colourArray[1] = 0;
                        colourArray[2] = 0;
                        break;
                    }
                case Colours.Turquoise:
                    {
                        colourArray[0] = (float)0.250980406999588;
                        colourArray[1] = (float)0.878431379795074;
                        colourArray[2] = (float)0.815686285495758;
                        break;
                    }
                case Colours.BrightGreen:
                    {
                        colourArray[0] = (float)0.396078437566757;
                        colourArray[1] = 1;
                        colourArray[2] = 0;
                        break;
                    }
                case Colours.Pink:
                    {
                        colourArray[0] = 1;
                        colourArray[1] = 0;
                        colourArray[2] = 1;
                        break;
                    }
                case Colours.Red:
                    {
                        colourArray[0] = 1;
                        colourArray[1] = (float)0.250980406999588;
                        colourArray[2] = (float)0.250980406999588;
                        break;
                    }
                case Colours.DarkBlue:
                    {
                        colourArray[0] = 0;
                        colourArray[1] = 0;
                        colourArray[2] = (float)0.541176497936249;
                        break;
                    }
                case Colours.Teal:
                    {
                        colourArray[0] = 0;
                        colourArray[1] = (float)0.501960813999176;
                        colourArray[2] = (float)0.501960813999176;

                        break;
                    }
                case Colours.Violet:
                    {
                        colourArray[0] = (float)0.501960813999176;
                        colourArray[1] = 0;
                        colourArray[2] = (float)0.501960813999176;

                        break;
                    }
                case Colours.DarkRed:
                    {
                        colourArray[0] = (float)0.501960813999176;
                        colourArray[1] = 0;
                        colourArray[2] = 0;
                        break;
                    }
                case Colours.DarkYellow:
                    {
                        colourArray[0] = (float)0.501960813999176;
                        colourArray[1] = (float)0.501960813999176;
                        colourArray[2] = 0;

                        break;
                    }
                case Colours.Grey50:
                    {
                        colourArray[0] = (float)0.501960813999176;
                        colourArray[1] = (float)0.501960813999176;
                        colourArray[2] = (float)0.501960813999176;

                        break;
                    }
                case Colours.Grey25:
                    {
                        colourArray[0] = (float)0.752941191196442;
                        colourArray[1] = (float)0.752941191196442;
                        colourArray[2] = (float)0.752941191196442;

                        break;
                    }
                case Colours.Blue:
                    {
                        colourArray[0] = 0;
                        colourArray[1] = 0;
                        colourArray[2] = 1;
                        break;
                    }

            }
            // Each call returns a newly allocated array, so callers can change it without
            // affecting later results.
            return colourArray;
        }
        
        
    }
}
