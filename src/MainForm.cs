/*
 * The older part of the main window. The form's controls, layout and handlers are in
 * MainForm.Designer.cs and MainForm.Handlers.cs; this part keeps the declarations of the older
 * layout's three highlight buttons and its options pop-up, which CalvaFenFunctions and the older
 * TypewriterCreator still read. They are not placed on the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Patagames.Pdf.Net;
using Patagames.Pdf.Net.Controls.WinForms;
using Patagames.Pdf.Enums;
using CalvaFen.Utilities;
using System.Speech.Synthesis;

namespace CalvaFen
{
    /// <summary>
    /// The main form object orinently used for setting up the motherform.
    /// Not used that much now due to functions being split into their own relevant locations.
    /// Contains references to all objects on the form, with only some containing events.
    /// </summary>
	public partial class MainForm : Form
	{
        internal System.Windows.Forms.ToolStripButton ToolStripHighYellow;
        internal System.Windows.Forms.ToolStripButton ToolStripHighGreen;
        internal System.Windows.Forms.ToolStripButton ToolStripHighBlue;
        /// <summary>
        /// Small pop-up with three recolour buttons and a delete button; it is not docked and is
        /// hidden after any of its buttons is used.
        /// </summary>
        internal System.Windows.Forms.Panel optionsPanel;
    }
}
