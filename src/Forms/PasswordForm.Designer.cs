namespace CalvaFen.Forms
{
    partial class PasswordForm
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            FlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            ContentsFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            MessageLabel = new System.Windows.Forms.Label();
            PasswordLabel = new System.Windows.Forms.Label();
            PasswordTextBox = new System.Windows.Forms.TextBox();
            ButtonsFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            PasswordCancelButton = new System.Windows.Forms.Button();
            OkButton = new System.Windows.Forms.Button();
            WarningPictureBox = new System.Windows.Forms.PictureBox();
            FlowPanel.SuspendLayout();
            ContentsFlowPanel.SuspendLayout();
            ButtonsFlowPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)WarningPictureBox).BeginInit();
            SuspendLayout();
            // 
            // FlowPanel
            // 
            FlowPanel.AutoSize = true;
            FlowPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            FlowPanel.Controls.Add(WarningPictureBox);
            FlowPanel.Controls.Add(ContentsFlowPanel);
            FlowPanel.Location = new System.Drawing.Point(0, 0);
            FlowPanel.Margin = new System.Windows.Forms.Padding(0);
            FlowPanel.MaximumSize = new System.Drawing.Size(600, 0);
            FlowPanel.Name = "FlowPanel";
            FlowPanel.Padding = new System.Windows.Forms.Padding(16, 16, 0, 0);
            FlowPanel.Size = new System.Drawing.Size(539, 129);
            FlowPanel.TabIndex = 3;
            // 
            // ContentsFlowPanel
            // 
            ContentsFlowPanel.AutoSize = true;
            ContentsFlowPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ContentsFlowPanel.Controls.Add(MessageLabel);
            ContentsFlowPanel.Controls.Add(PasswordLabel);
            ContentsFlowPanel.Controls.Add(PasswordTextBox);
            ContentsFlowPanel.Controls.Add(ButtonsFlowPanel);
            ContentsFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            ContentsFlowPanel.Location = new System.Drawing.Point(48, 16);
            ContentsFlowPanel.Margin = new System.Windows.Forms.Padding(0);
            ContentsFlowPanel.MaximumSize = new System.Drawing.Size(500, 0);
            ContentsFlowPanel.Name = "ContentsFlowPanel";
            ContentsFlowPanel.Padding = new System.Windows.Forms.Padding(16, 0, 16, 16);
            ContentsFlowPanel.Size = new System.Drawing.Size(491, 113);
            ContentsFlowPanel.TabIndex = 5;
            ContentsFlowPanel.WrapContents = false;
            // 
            // MessageLabel
            // 
            MessageLabel.AutoEllipsis = true;
            MessageLabel.AutoSize = true;
            MessageLabel.Dock = System.Windows.Forms.DockStyle.Top;
            MessageLabel.Location = new System.Drawing.Point(19, 0);
            MessageLabel.Name = "MessageLabel";
            MessageLabel.Size = new System.Drawing.Size(453, 13);
            MessageLabel.TabIndex = 0;
            MessageLabel.Text = "The selected PDF is password protected.  Please enter the password to access the document.";
            // 
            // PasswordLabel
            // 
            PasswordLabel.AutoSize = true;
            PasswordLabel.Dock = System.Windows.Forms.DockStyle.Top;
            PasswordLabel.Location = new System.Drawing.Point(19, 13);
            PasswordLabel.Name = "PasswordLabel";
            PasswordLabel.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            PasswordLabel.Size = new System.Drawing.Size(453, 21);
            PasswordLabel.TabIndex = 2;
            PasswordLabel.Text = "Password:";
            // 
            // PasswordTextBox
            // 
            PasswordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            PasswordTextBox.Dock = System.Windows.Forms.DockStyle.Top;
            PasswordTextBox.Location = new System.Drawing.Point(19, 37);
            PasswordTextBox.Name = "PasswordTextBox";
            PasswordTextBox.PasswordChar = '*';
            PasswordTextBox.Size = new System.Drawing.Size(453, 20);
            PasswordTextBox.TabIndex = 1;
            PasswordTextBox.UseSystemPasswordChar = true;
            PasswordTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PasswordTextBox_KeyDown);
            // 
            // ButtonsFlowPanel
            // 
            ButtonsFlowPanel.AutoSize = true;
            ButtonsFlowPanel.Controls.Add(PasswordCancelButton);
            ButtonsFlowPanel.Controls.Add(OkButton);
            ButtonsFlowPanel.Dock = System.Windows.Forms.DockStyle.Top;
            ButtonsFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            ButtonsFlowPanel.Location = new System.Drawing.Point(19, 63);
            ButtonsFlowPanel.Name = "ButtonsFlowPanel";
            ButtonsFlowPanel.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            ButtonsFlowPanel.Size = new System.Drawing.Size(453, 31);
            ButtonsFlowPanel.TabIndex = 4;
            // 
            // PasswordCancelButton
            // 
            PasswordCancelButton.AutoSize = true;
            PasswordCancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            PasswordCancelButton.Location = new System.Drawing.Point(378, 8);
            PasswordCancelButton.Margin = new System.Windows.Forms.Padding(0);
            PasswordCancelButton.Name = "CancelButton";
            PasswordCancelButton.Size = new System.Drawing.Size(75, 23);
            PasswordCancelButton.TabIndex = 0;
            PasswordCancelButton.Text = "Cancel";
            PasswordCancelButton.UseVisualStyleBackColor = true;
            PasswordCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            OkButton.AutoSize = true;
            OkButton.Dock = System.Windows.Forms.DockStyle.Right;
            OkButton.Location = new System.Drawing.Point(295, 8);
            OkButton.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
            OkButton.Name = "OkButton";
            OkButton.Size = new System.Drawing.Size(75, 23);
            OkButton.TabIndex = 1;
            OkButton.Text = "OK";
            OkButton.UseVisualStyleBackColor = true;
            OkButton.Click += new System.EventHandler(this.CheckEnteredPassword);
            // 
            // WarningPictureBox
            // 
            WarningPictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            WarningPictureBox.Location = new System.Drawing.Point(16, 16);
            WarningPictureBox.Margin = new System.Windows.Forms.Padding(0);
            WarningPictureBox.Name = "WarningPictureBox";
            WarningPictureBox.Size = new System.Drawing.Size(32, 32);
            WarningPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            WarningPictureBox.TabIndex = 6;
            WarningPictureBox.TabStop = false;
            // 
            // PasswordForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(842, 341);
            Controls.Add(FlowPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "PasswordForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Password";
            FlowPanel.ResumeLayout(false);
            FlowPanel.PerformLayout();
            ContentsFlowPanel.ResumeLayout(false);
            ContentsFlowPanel.PerformLayout();
            ButtonsFlowPanel.ResumeLayout(false);
            ButtonsFlowPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)WarningPictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.Label PasswordLabel;
        internal System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.FlowLayoutPanel ButtonsFlowPanel;
        private System.Windows.Forms.Button PasswordCancelButton;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.FlowLayoutPanel FlowPanel;
        private System.Windows.Forms.PictureBox WarningPictureBox;
        private System.Windows.Forms.FlowLayoutPanel ContentsFlowPanel;
    }
}
