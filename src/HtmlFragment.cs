/*
 * Builds a CF_HTML clipboard payload: a text header whose offset fields start as fixed-width
 * markers, followed by an HTML document wrapping the fragment. The builder's length in UTF-8
 * bytes is recorded around each append as an offset, and then the markers are swapped for
 * zero-padded numbers. The payload goes on the clipboard as HTML, with the raw fragment as plain
 * text.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace CalvaFen
{
    class HtmlFragment
    {
        /// <summary>
        /// For example, 42 becomes 00000042, which has the same eight-character width as each
        /// marker it replaces.
        /// </summary>
        private static string To8DigitString(int x)
        {
            // returns the number as an 8 character string with leading zeros if any
            return string.Format("{0,8:00000000}", x);
        }

        /// <summary>
        /// Puts the given string onto the clipboard.
        /// Both HTML AND plaintext versions placed on clipboard.
        /// HTML text is surrounded by the appropriate tags.
        /// </summary>
        /// <param name="htmlFragment">
        /// The HTML fragment to be placed on the clipboard.
        /// </param>
        /// <param name="sourceUrl">
        /// The source URL to appear in the clipboard header.
        /// </param>
        public static void CopyToClipboard(string htmlFragment, Uri sourceUrl)
        {
            var clipboard = new StringBuilder();

            // The string contains index references to other spots in the string, so we need placeholders so we can compute the offsets.
            // The <<<<<<<1 below is a placeholder for startHTML, the <<<<<<<2 is a placeholder for endHTML, the <<<<<<<3 is a placeholder
            // for startTextContent and the <<<<<<<4 is a placeholder for endTextContent.
            const string BeginHTMLMarker = "<<<<<<<1";
            const string EndHTMLMarker = "<<<<<<<2";
            const string BeginHTMLTextContentMarker = "<<<<<<<3";
            const string EndHTMLTextContentMarker = "<<<<<<<4";
            const string BeginHTMLSelectionMarker = "<<<<<<<3";
            const string EndHTMLSelectionMarker = "<<<<<<<4";
            const string PlainTextOutlineTemplate =
              "Format:HTML Format\n" +
              "Version:1.0\n" +
              "StartHTML:" + BeginHTMLMarker + "\n" +
              "EndHTML:" + EndHTMLMarker + "\n" +
              "StartFragment:" + BeginHTMLTextContentMarker + "\n" +
              "EndFragment:" + EndHTMLTextContentMarker + "\n" +
              "StartSelection:" + BeginHTMLSelectionMarker + "\n" +
              "EndSelection:" + EndHTMLSelectionMarker + "\n";


            const string HTMLOutline = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\"><HTML><HEAD></HEAD><BODY><!--StartFragment-->";
            const string HTMLTextContentEndTag = "<!--EndFragment--></BODY></HTML>";

            // Build the CF_HTML header:
            clipboard.Append(PlainTextOutlineTemplate);
            // A null sourceUrl formats as an empty value rather than throwing.
            clipboard.AppendFormat("SourceURL:{0}\r\n", sourceUrl);

            // Build HTML string.
            int htmlBegin = Encoding.UTF8.GetByteCount(clipboard.ToString());
            clipboard.Append(HTMLOutline);

            // Each offset is the builder's length in UTF-8 bytes taken between appends, so it counts
            // bytes from the very start of the payload, header included.
            int htmlTextBegin = Encoding.UTF8.GetByteCount(clipboard.ToString());
            clipboard.Append(htmlFragment);

            int textEnd = Encoding.UTF8.GetByteCount(clipboard.ToString());
            clipboard.Append(HTMLTextContentEndTag);

            int htmlEnd = Encoding.UTF8.GetByteCount(clipboard.ToString());

            // Now the header is built, calculate real values and insert them into the string:
            clipboard.Replace(BeginHTMLMarker, To8DigitString(htmlBegin));
            // Every marker and its replacement are both eight characters long, so swapping them
            // keeps the total length unchanged and the offsets computed above stay valid.
            clipboard.Replace(EndHTMLMarker, To8DigitString(htmlEnd));
            clipboard.Replace(BeginHTMLTextContentMarker, To8DigitString(htmlTextBegin));
            clipboard.Replace(EndHTMLTextContentMarker, To8DigitString(textEnd));


            // Copy to the Clipboard:
            var dataObject = new DataObject();
            // One data object carries both formats, so a paste target can take the HTML and
            // otherwise falls back to the unwrapped fragment string.
            dataObject.SetText(clipboard.ToString(), TextDataFormat.Html);
            dataObject.SetText(htmlFragment, TextDataFormat.Text);
            // Clipboard access needs the calling thread to be in single-threaded apartment mode,
            // as Windows Forms UI threads are.
            Clipboard.SetDataObject(dataObject);


        }
    }



}
