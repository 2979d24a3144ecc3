/*
 * Asks for a PDF's password and tests it by opening the file in a new PdfViewer. On success it
 * copies the password into the shared Functions.Globals.PdfPassword and closes with
 * DialogResult.OK. The OK button and the Enter key run the same check. A wrong password keeps the
 * dialog open for another try, and Cancel closes it with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using Patagames.Pdf.Net.Exceptions;
using System.Windows.Forms;
using Patagames.Pdf.Net.Controls.WinForms;
using System.Media;


namespace CalvaFen.Forms
{
    public partial class PasswordForm : Form
    {
        private String PasswordProtectedFilePath = "";
        internal string InputPassword = "";
        public PasswordForm(string pathToFile)
        {
            InitializeComponent();
            WarningPictureBox.Image = SystemIcons.Warning.ToBitmap();
            PasswordProtectedFilePath = pathToFile;
        }

        private void CheckEnteredPassword(object sender, EventArgs e)
        {
            try
            {
                // The form is hidden while the file loads and is shown again only when the catch
                // block handles a rejected password.
                this.Hide();
                using (PdfViewer passwordViewer = new PdfViewer())
                {
                    passwordViewer.LoadDocument(PasswordProtectedFilePath, PasswordTextBox.Text); //If Password is empty string - will be opened without password        
                    passwordViewer.CloseDocument();
                }
                // Reached only when LoadDocument did not throw; a fresh SecureString replaces any
                // earlier one and is filled one character at a time.
                Functions.Globals.PdfPassword = new System.Security.SecureString();

                string localPassword = PasswordTextBox.Text;
                for (int i = 0; i < localPassword.Length; i++)
                {
                    char passwordSymbol = localPassword[i];
                    Functions.Globals.PdfPassword.AppendChar(passwordSymbol);
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (InvalidPasswordException)
            {
                SystemSounds.Beep.Play();
                MessageBox.Show(this, "The password is incorrect.  Please check Caps Lock is not on by mistake, and try again.", "Password", MessageBoxButtons.OK,
                                       MessageBoxIcon.Asterisk);
                this.Show();
                PasswordTextBox.Text = string.Empty;
                PasswordTextBox.Focus();
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void PasswordTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same check as the OK button.
            if (e.KeyCode == Keys.Return)
            {
                CheckEnteredPassword(sender, e);
            }
        }

    }
}
