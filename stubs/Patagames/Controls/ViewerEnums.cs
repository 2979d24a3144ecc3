/*
 * Stand-in for the Patagames Pdfium.Net SDK: the viewer's enumerations (mouse, size and view modes)
 * and the two namespaces that the code imports without using a type from them.
 */
namespace Patagames.Pdf.Net.Controls.WinForms
{
    /// <summary>
    /// What dragging the mouse over a <see cref="PdfViewer"/> does.
    /// </summary>
    public enum MouseModes
    {
        /// <summary>Selects text, like <see cref="SelectTextTool"/>.</summary>
        Default,
        /// <summary>Neither selects nor pans.</summary>
        None,
        /// <summary>Selects text.</summary>
        SelectTextTool,
        /// <summary>Moves the view with the page.</summary>
        PanTool,
    }

    /// <summary>
    /// How a <see cref="PdfViewer"/> scales its pages.
    /// </summary>
    public enum SizeModes
    {
        /// <summary>At the viewer's Zoom.</summary>
        Zoom,
        /// <summary>The widest row of pages fills the width.</summary>
        FitToWidth,
        /// <summary>The tallest page fills the height.</summary>
        FitToHeight,
        /// <summary>The pages fit both ways.</summary>
        FitToSize,
    }

    /// <summary>
    /// How a <see cref="PdfViewer"/> lays out its pages.
    /// </summary>
    public enum ViewModes
    {
        /// <summary>One column of pages.</summary>
        Vertical,
        /// <summary>Rows of TilesCount pages.</summary>
        TilesVertical,
    }
}

namespace Patagames.Pdf.Net.Controls
{
    /// <summary>Keeps the namespace, which the code imports, in existence.</summary>
    internal static class NamespacePlaceholder { }
}

namespace Patagames.Pdf.WinForms
{
    /// <summary>Keeps the namespace, which the code imports, in existence.</summary>
    internal static class NamespacePlaceholder { }
}
