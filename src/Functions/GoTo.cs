using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace CalvaFen.Functions
{
    /// <summary>
    /// The Go To Page dialog: asks for a page from 1 to the document's page count.
    /// </summary>
    class GoTo : Form
    {
        private readonly int pageCount;

        /// <summary>
        /// The page number box, starting at the current page.
        /// </summary>
        internal TextBox PageNumberTextBox;

        /// <summary>
        /// The page chosen, from 1 to the page count.
        /// </summary>
        internal int Page { get; private set; }

        /// <summary>
        /// Shows the dialog over the main window.
        /// </summary>
        /// <param name="pageCount">the number of pages in the document</param>
        /// <param name="currentPage">the current page, from 1</param>
        /// <returns>the page chosen, from 1, or -1 when the dialog is cancelled</returns>
        public static int Create(int pageCount, int currentPage)
        {
            using (GoTo goTo = new GoTo(pageCount, currentPage))
            {
                return goTo.ShowDialog(Globals.MainWindow) == DialogResult.OK ? goTo.Page : -1;
            }
        }

        internal GoTo(int pageCount, int currentPage)
        {
            this.pageCount = pageCount;

            Label pageLabel = new Label { Text = "Page (1 - " + pageCount + "):", Location = new Point(12, 15), AutoSize = true };
            PageNumberTextBox = new TextBox { Text = currentPage.ToString(), Location = new Point(110, 12), Width = 60 };
            Button okButton = new Button { Text = "OK", Location = new Point(12, 45), Width = 75 };
            Button cancelButton = new Button { Text = "Cancel", Location = new Point(95, 45), Width = 75, DialogResult = DialogResult.Cancel };
            okButton.Click += OkButton_Click;

            Text = "Go To Page";
            ClientSize = new Size(185, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { pageLabel, PageNumberTextBox, okButton, cancelButton });
        }

        /// <summary>
        /// Accepts a page in range; refuses any other with a beep, and the dialog stays open.
        /// </summary>
        internal void OkButton_Click(object sender, System.EventArgs e)
        {
            if (int.TryParse(PageNumberTextBox.Text, out int page) && page >= 1 && page <= pageCount)
            {
                Page = page;
                DialogResult = DialogResult.OK;
            }
            else
            {
                SystemSounds.Beep.Play();
                PageNumberTextBox.SelectAll();
                PageNumberTextBox.Focus();
            }
        }
    }
}
