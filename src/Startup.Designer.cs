namespace LBAND_Control
{
    partial class Startup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Startup));
            this.RxTypeComboBox = new System.Windows.Forms.ComboBox();
            this.RXTypeLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.PCPortLabel = new System.Windows.Forms.Label();
            this.PCPortComboBox = new System.Windows.Forms.ComboBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.connectionGroupBox = new System.Windows.Forms.GroupBox();
            this.ManualSelectButton = new System.Windows.Forms.Button();
            this.AutoDetectButton = new System.Windows.Forms.Button();
            this.connectionProgressBar = new System.Windows.Forms.ProgressBar();
            this.connectionTextBox = new System.Windows.Forms.TextBox();
            this.autoDetectTimer1 = new System.Windows.Forms.Timer(this.components);
            this.connectionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // RxTypeComboBox
            // 
            this.RxTypeComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.RxTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RxTypeComboBox.Enabled = false;
            this.RxTypeComboBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RxTypeComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RxTypeComboBox.FormattingEnabled = true;
            this.RxTypeComboBox.Items.AddRange(new object[] {
            " LD3 (Thales OEM)",
            " LD3S/LD4 (Septentrio LBR)"});
            this.RxTypeComboBox.Location = new System.Drawing.Point(98, 135);
            this.RxTypeComboBox.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.RxTypeComboBox.MaxDropDownItems = 2;
            this.RxTypeComboBox.Name = "RxTypeComboBox";
            this.RxTypeComboBox.Size = new System.Drawing.Size(190, 26);
            this.RxTypeComboBox.TabIndex = 1;
            this.RxTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.RxTypeComboBox_SelectedIndexChanged);
            // 
            // RXTypeLabel
            // 
            this.RXTypeLabel.AutoSize = true;
            this.RXTypeLabel.Enabled = false;
            this.RXTypeLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RXTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RXTypeLabel.Location = new System.Drawing.Point(5, 138);
            this.RXTypeLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.RXTypeLabel.Name = "RXTypeLabel";
            this.RXTypeLabel.Size = new System.Drawing.Size(107, 18);
            this.RXTypeLabel.TabIndex = 1;
            this.RXTypeLabel.Text = "Receiver Type:";
            // 
            // VersionLabel
            // 
            this.VersionLabel.AllowDrop = true;
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.VersionLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.VersionLabel.Location = new System.Drawing.Point(21, 9);
            this.VersionLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(370, 21);
            this.VersionLabel.TabIndex = 0;
            this.VersionLabel.Text = "Version:  02.006       Copyright © 2016 LORLERIX";
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PCPortLabel
            // 
            this.PCPortLabel.AutoSize = true;
            this.PCPortLabel.Enabled = false;
            this.PCPortLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PCPortLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PCPortLabel.Location = new System.Drawing.Point(6, 194);
            this.PCPortLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.PCPortLabel.Name = "PCPortLabel";
            this.PCPortLabel.Size = new System.Drawing.Size(104, 18);
            this.PCPortLabel.TabIndex = 3;
            this.PCPortLabel.Text = "PC Serial Port: ";
            // 
            // PCPortComboBox
            // 
            this.PCPortComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.PCPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PCPortComboBox.Enabled = false;
            this.PCPortComboBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PCPortComboBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PCPortComboBox.FormattingEnabled = true;
            this.PCPortComboBox.Location = new System.Drawing.Point(98, 191);
            this.PCPortComboBox.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.PCPortComboBox.Name = "PCPortComboBox";
            this.PCPortComboBox.Size = new System.Drawing.Size(133, 26);
            this.PCPortComboBox.TabIndex = 2;
            this.PCPortComboBox.SelectedIndexChanged += new System.EventHandler(this.PCPortComboBox_SelectedIndexChanged);
            // 
            // OKButton
            // 
            this.OKButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OKButton.Enabled = false;
            this.OKButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OKButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.OKButton.Location = new System.Drawing.Point(111, 250);
            this.OKButton.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 25);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // connectionGroupBox
            // 
            this.connectionGroupBox.Controls.Add(this.ManualSelectButton);
            this.connectionGroupBox.Controls.Add(this.AutoDetectButton);
            this.connectionGroupBox.Controls.Add(this.connectionProgressBar);
            this.connectionGroupBox.Controls.Add(this.connectionTextBox);
            this.connectionGroupBox.Controls.Add(this.OKButton);
            this.connectionGroupBox.Controls.Add(this.RxTypeComboBox);
            this.connectionGroupBox.Controls.Add(this.RXTypeLabel);
            this.connectionGroupBox.Controls.Add(this.PCPortLabel);
            this.connectionGroupBox.Controls.Add(this.PCPortComboBox);
            this.connectionGroupBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.connectionGroupBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.connectionGroupBox.Location = new System.Drawing.Point(16, 44);
            this.connectionGroupBox.Name = "connectionGroupBox";
            this.connectionGroupBox.Size = new System.Drawing.Size(296, 297);
            this.connectionGroupBox.TabIndex = 4;
            this.connectionGroupBox.TabStop = false;
            this.connectionGroupBox.Text = "Receiver Connection";
            // 
            // ManualSelectButton
            // 
            this.ManualSelectButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ManualSelectButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ManualSelectButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ManualSelectButton.Location = new System.Drawing.Point(89, 20);
            this.ManualSelectButton.Name = "ManualSelectButton";
            this.ManualSelectButton.Size = new System.Drawing.Size(75, 25);
            this.ManualSelectButton.TabIndex = 8;
            this.ManualSelectButton.Text = "Manual";
            this.ManualSelectButton.UseVisualStyleBackColor = true;
            this.ManualSelectButton.Click += new System.EventHandler(this.ManualSelectButton_Click);
            // 
            // AutoDetectButton
            // 
            this.AutoDetectButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.AutoDetectButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AutoDetectButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.AutoDetectButton.Location = new System.Drawing.Point(8, 20);
            this.AutoDetectButton.Name = "AutoDetectButton";
            this.AutoDetectButton.Size = new System.Drawing.Size(75, 25);
            this.AutoDetectButton.TabIndex = 7;
            this.AutoDetectButton.Text = "Auto";
            this.AutoDetectButton.UseVisualStyleBackColor = true;
            this.AutoDetectButton.Click += new System.EventHandler(this.AutoDetectButton_Click);
            // 
            // connectionProgressBar
            // 
            this.connectionProgressBar.Location = new System.Drawing.Point(22, 80);
            this.connectionProgressBar.Name = "connectionProgressBar";
            this.connectionProgressBar.Size = new System.Drawing.Size(249, 23);
            this.connectionProgressBar.Step = 1;
            this.connectionProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.connectionProgressBar.TabIndex = 5;
            this.connectionProgressBar.Visible = false;
            // 
            // connectionTextBox
            // 
            this.connectionTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.connectionTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.connectionTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.connectionTextBox.Location = new System.Drawing.Point(8, 55);
            this.connectionTextBox.Multiline = true;
            this.connectionTextBox.Name = "connectionTextBox";
            this.connectionTextBox.ReadOnly = true;
            this.connectionTextBox.Size = new System.Drawing.Size(280, 60);
            this.connectionTextBox.TabIndex = 4;
            // 
            // autoDetectTimer1
            // 
            this.autoDetectTimer1.Tick += new System.EventHandler(this.autoDetectTimer1_Tick);
            // 
            // Startup
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 356);
            this.Controls.Add(this.connectionGroupBox);
            this.Controls.Add(this.VersionLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Startup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LORLERIX L-Band Control 2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Startup_FormClosing);
            this.Load += new System.EventHandler(this.Startup_Load);
            this.connectionGroupBox.ResumeLayout(false);
            this.connectionGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox RxTypeComboBox;
        private System.Windows.Forms.Label RXTypeLabel;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.Label PCPortLabel;
        private System.Windows.Forms.ComboBox PCPortComboBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.GroupBox connectionGroupBox;
        private System.Windows.Forms.TextBox connectionTextBox;
        private System.Windows.Forms.ProgressBar connectionProgressBar;
        private System.Windows.Forms.Timer autoDetectTimer1;
        private System.Windows.Forms.Button AutoDetectButton;
        private System.Windows.Forms.Button ManualSelectButton;
    }
}
