namespace CalvaFen.Forms
{
    partial class SpeechControls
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpeechControls));
            VoiceLabel = new System.Windows.Forms.Label();
            VoiceComboBox = new System.Windows.Forms.ComboBox();
            SpeedLabel = new System.Windows.Forms.Label();
            SpeedTrackBar = new System.Windows.Forms.TrackBar();
            VoicePanel = new System.Windows.Forms.Panel();
            SpeedPanel = new System.Windows.Forms.Panel();
            OKButton = new System.Windows.Forms.Button();
            ButtonPanel = new System.Windows.Forms.Panel();
            PreviewVoiceButton = new System.Windows.Forms.Button();
            PreviewVoicePanel = new System.Windows.Forms.Panel();
            SpeakOnSelectCheckBox = new System.Windows.Forms.CheckBox();
            FlowPanelContainer = new System.Windows.Forms.FlowLayoutPanel();
            OptionsFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            ButtonsFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)SpeedTrackBar).BeginInit();
            VoicePanel.SuspendLayout();
            SpeedPanel.SuspendLayout();
            ButtonPanel.SuspendLayout();
            PreviewVoicePanel.SuspendLayout();
            FlowPanelContainer.SuspendLayout();
            OptionsFlowPanel.SuspendLayout();
            ButtonsFlowPanel.SuspendLayout();
            SuspendLayout();
            // 
            // VoiceLabel
            // 
            VoiceLabel.AutoSize = true;
            VoiceLabel.Dock = System.Windows.Forms.DockStyle.Top;
            VoiceLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            VoiceLabel.Location = new System.Drawing.Point(16, 16);
            VoiceLabel.Margin = new System.Windows.Forms.Padding(0);
            VoiceLabel.Name = "VoiceLabel";
            VoiceLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            VoiceLabel.Size = new System.Drawing.Size(34, 17);
            VoiceLabel.TabIndex = 0;
            VoiceLabel.Text = "Voice";
            // 
            // VoiceComboBox
            // 
            VoiceComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            VoiceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            VoiceComboBox.FormattingEnabled = true;
            VoiceComboBox.Location = new System.Drawing.Point(16, 33);
            VoiceComboBox.Margin = new System.Windows.Forms.Padding(10);
            VoiceComboBox.Name = "VoiceComboBox";
            VoiceComboBox.Size = new System.Drawing.Size(289, 21);
            VoiceComboBox.TabIndex = 1;
            VoiceComboBox.SelectedIndexChanged += new System.EventHandler(this.VoiceComboBox_SelectedIndexChanged);
            // 
            // SpeedLabel
            // 
            SpeedLabel.AutoSize = true;
            SpeedLabel.Dock = System.Windows.Forms.DockStyle.Top;
            SpeedLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            SpeedLabel.Location = new System.Drawing.Point(16, 8);
            SpeedLabel.Name = "SpeedLabel";
            SpeedLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            SpeedLabel.Size = new System.Drawing.Size(39, 17);
            SpeedLabel.TabIndex = 2;
            SpeedLabel.Text = "Speed";
            // 
            // SpeedTrackBar
            // 
            SpeedTrackBar.AutoSize = false;
            SpeedTrackBar.BackColor = System.Drawing.SystemColors.Control;
            SpeedTrackBar.Dock = System.Windows.Forms.DockStyle.Top;
            SpeedTrackBar.Location = new System.Drawing.Point(16, 25);
            SpeedTrackBar.Margin = new System.Windows.Forms.Padding(0);
            SpeedTrackBar.Minimum = -10;
            SpeedTrackBar.Name = "SpeedTrackBar";
            SpeedTrackBar.Size = new System.Drawing.Size(289, 30);
            SpeedTrackBar.TabIndex = 3;
            SpeedTrackBar.Scroll += new System.EventHandler(this.SpeedTrackBar_Scroll);
            // 
            // VoicePanel
            // 
            VoicePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            VoicePanel.Controls.Add(VoiceComboBox);
            VoicePanel.Controls.Add(VoiceLabel);
            VoicePanel.Location = new System.Drawing.Point(0, 0);
            VoicePanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            VoicePanel.Name = "VoicePanel";
            VoicePanel.Padding = new System.Windows.Forms.Padding(16, 16, 0, 0);
            VoicePanel.Size = new System.Drawing.Size(305, 55);
            VoicePanel.TabIndex = 4;
            // 
            // SpeedPanel
            // 
            SpeedPanel.Controls.Add(SpeedTrackBar);
            SpeedPanel.Controls.Add(SpeedLabel);
            SpeedPanel.Location = new System.Drawing.Point(0, 57);
            SpeedPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            SpeedPanel.Name = "SpeedPanel";
            SpeedPanel.Padding = new System.Windows.Forms.Padding(16, 8, 0, 0);
            SpeedPanel.Size = new System.Drawing.Size(305, 62);
            SpeedPanel.TabIndex = 5;
            // 
            // OKButton
            // 
            OKButton.Dock = System.Windows.Forms.DockStyle.Right;
            OKButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            OKButton.Location = new System.Drawing.Point(17, 16);
            OKButton.Name = "OKButton";
            OKButton.Size = new System.Drawing.Size(75, 25);
            OKButton.TabIndex = 6;
            OKButton.Text = "OK";
            OKButton.UseVisualStyleBackColor = true;
            OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // ButtonPanel
            // 
            ButtonPanel.Controls.Add(OKButton);
            ButtonPanel.Location = new System.Drawing.Point(3, 121);
            ButtonPanel.Name = "ButtonPanel";
            ButtonPanel.Padding = new System.Windows.Forms.Padding(16);
            ButtonPanel.Size = new System.Drawing.Size(108, 57);
            ButtonPanel.TabIndex = 7;
            // 
            // PreviewVoiceButton
            // 
            PreviewVoiceButton.Dock = System.Windows.Forms.DockStyle.Right;
            PreviewVoiceButton.Image = Properties.Resources.PlayButton;
            PreviewVoiceButton.Location = new System.Drawing.Point(17, 16);
            PreviewVoiceButton.Name = "PreviewVoiceButton";
            PreviewVoiceButton.Size = new System.Drawing.Size(75, 49);
            PreviewVoiceButton.TabIndex = 6;
            PreviewVoiceButton.UseVisualStyleBackColor = true;
            PreviewVoiceButton.Click += new System.EventHandler(this.PreviewVoiceButton_Click);
            // 
            // PreviewVoicePanel
            // 
            PreviewVoicePanel.Controls.Add(PreviewVoiceButton);
            PreviewVoicePanel.Location = new System.Drawing.Point(3, 3);
            PreviewVoicePanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 34);
            PreviewVoicePanel.Name = "PreviewVoicePanel";
            PreviewVoicePanel.Padding = new System.Windows.Forms.Padding(16);
            PreviewVoicePanel.Size = new System.Drawing.Size(108, 81);
            PreviewVoicePanel.TabIndex = 8;
            // 
            // SpeakOnSelectCheckBox
            // 
            SpeakOnSelectCheckBox.AutoSize = true;
            SpeakOnSelectCheckBox.Location = new System.Drawing.Point(3, 124);
            SpeakOnSelectCheckBox.Name = "SpeakOnSelectCheckBox";
            SpeakOnSelectCheckBox.Padding = new System.Windows.Forms.Padding(16, 0, 0, 0);
            SpeakOnSelectCheckBox.Size = new System.Drawing.Size(122, 17);
            SpeakOnSelectCheckBox.TabIndex = 9;
            SpeakOnSelectCheckBox.Text = "Speak on select";
            SpeakOnSelectCheckBox.UseVisualStyleBackColor = true;
            SpeakOnSelectCheckBox.CheckedChanged += new System.EventHandler(this.SpeakOnSelectCheckBox_CheckedChanged);
            // 
            // FlowPanelContainer
            // 
            FlowPanelContainer.AutoSize = true;
            FlowPanelContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            FlowPanelContainer.Controls.Add(OptionsFlowPanel);
            FlowPanelContainer.Controls.Add(ButtonsFlowPanel);
            FlowPanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            FlowPanelContainer.Location = new System.Drawing.Point(0, 0);
            FlowPanelContainer.Name = "FlowPanelContainer";
            FlowPanelContainer.Size = new System.Drawing.Size(419, 186);
            FlowPanelContainer.TabIndex = 10;
            // 
            // OptionsFlowPanel
            // 
            OptionsFlowPanel.AutoSize = true;
            OptionsFlowPanel.Controls.Add(VoicePanel);
            OptionsFlowPanel.Controls.Add(SpeedPanel);
            OptionsFlowPanel.Controls.Add(SpeakOnSelectCheckBox);
            OptionsFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            OptionsFlowPanel.Location = new System.Drawing.Point(0, 0);
            OptionsFlowPanel.Margin = new System.Windows.Forms.Padding(0);
            OptionsFlowPanel.Name = "OptionsFlowPanel";
            OptionsFlowPanel.Size = new System.Drawing.Size(305, 144);
            OptionsFlowPanel.TabIndex = 0;
            // 
            // ButtonsFlowPanel
            // 
            ButtonsFlowPanel.AutoSize = true;
            ButtonsFlowPanel.Controls.Add(PreviewVoicePanel);
            ButtonsFlowPanel.Controls.Add(ButtonPanel);
            ButtonsFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            ButtonsFlowPanel.Location = new System.Drawing.Point(305, 0);
            ButtonsFlowPanel.Margin = new System.Windows.Forms.Padding(0);
            ButtonsFlowPanel.Name = "ButtonsFlowPanel";
            ButtonsFlowPanel.Size = new System.Drawing.Size(114, 181);
            ButtonsFlowPanel.TabIndex = 1;
            // 
            // SpeechControls
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new System.Drawing.Size(419, 186);
            Controls.Add(FlowPanelContainer);
            Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "SpeechControls";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Speech";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SpeechControls_FormClosing);
            ((System.ComponentModel.ISupportInitialize)SpeedTrackBar).EndInit();
            VoicePanel.ResumeLayout(false);
            VoicePanel.PerformLayout();
            SpeedPanel.ResumeLayout(false);
            SpeedPanel.PerformLayout();
            ButtonPanel.ResumeLayout(false);
            PreviewVoicePanel.ResumeLayout(false);
            FlowPanelContainer.ResumeLayout(false);
            FlowPanelContainer.PerformLayout();
            OptionsFlowPanel.ResumeLayout(false);
            OptionsFlowPanel.PerformLayout();
            ButtonsFlowPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        private System.Windows.Forms.Label VoiceLabel;
        private System.Windows.Forms.ComboBox VoiceComboBox;
        private System.Windows.Forms.Label SpeedLabel;
        private System.Windows.Forms.TrackBar SpeedTrackBar;
        private System.Windows.Forms.Panel VoicePanel;
        private System.Windows.Forms.Panel SpeedPanel;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Panel ButtonPanel;
        private System.Windows.Forms.Button PreviewVoiceButton;
        private System.Windows.Forms.Panel PreviewVoicePanel;
        private System.Windows.Forms.CheckBox SpeakOnSelectCheckBox;
        private System.Windows.Forms.FlowLayoutPanel FlowPanelContainer;
        private System.Windows.Forms.FlowLayoutPanel OptionsFlowPanel;
        private System.Windows.Forms.FlowLayoutPanel ButtonsFlowPanel;
    }
}
