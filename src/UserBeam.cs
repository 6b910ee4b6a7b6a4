/*
 * Shows, checks and sends the settings for a user-defined L-band beam. displaySettings fills the
 * controls from row 15 of the parsed beam table and keeps copies in the string fields. When Enter
 * is clicked, the handler checks the name, frequency and data rate. It then builds a command in
 * one of two layouts, chosen by the configured receiver type, and passes it to
 * Program.myParser.sendMessage before closing. A failed check shows a message and leaves the form
 * open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LBAND_Control
{
    public class UserBeam : Form
    {
        // local storage used to keep values displayed
        // to the user after an upload is done to the
        // receiver until download is done.
        String selectedBeamName;
        String selectedBeamFrequency;
        String selectedBeamDataRate;
        /// <summary>
        /// Rebuilt from the prefix on every Enter click that gets past the checks; it holds the
        /// outgoing command string.
        /// </summary>
        String command;

        // component objects
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Label beamNameLabel;
        private System.Windows.Forms.Label frequencyLabel;
        private System.Windows.Forms.Label dataRateLabel;
        private System.Windows.Forms.TextBox beamNameTextBox;
        private System.Windows.Forms.TextBox frequencyTextBox;
        private System.Windows.Forms.ComboBox dataRateComboBox;
        private System.Windows.Forms.Label infoLabel1;
        private System.Windows.Forms.Label unitsLabel1;
        private System.Windows.Forms.Label unitsLabel2;
        private System.Windows.Forms.Button enterButton;

        // Constructor of form
        // Dynamically create, place on form and add event handlers for controls
        public UserBeam()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Displays the user defined beam settings passed in e
        /// in the controls of this form.
        /// </summary>
        /// <param name="e">stored values in satelliteBeams[]</param> 
        public void displaySettings(ref ParsedInfoEventArgs e)
        {
            // Only columns 0, 2 and 3 of row 15 are read, as name, frequency and data rate. A null
            // entry leaves both the control and the stored field unchanged. Row index 15 is the
            // sixteenth row, matching the beam number 16 written into the Thales command.
            if (e.satelliteBeams[15, 0] != null)
            {
                selectedBeamName = e.satelliteBeams[15, 0];
                // TrimEnd strips every trailing space, so "MYBEAM  " shows as "MYBEAM" and the
                // eight-character check later counts only the visible name.
                if (selectedBeamName.EndsWith(" "))
                {
                    selectedBeamName = selectedBeamName.TrimEnd(' ');

                }
                beamNameTextBox.Text = selectedBeamName;
            }
            if (e.satelliteBeams[15, 2] != null)
            {
                selectedBeamFrequency = e.satelliteBeams[15, 2];
                frequencyTextBox.Text = selectedBeamFrequency;
            }
            if (e.satelliteBeams[15, 3] != null)
            {
                selectedBeamDataRate = e.satelliteBeams[15, 3];
                // Setting Text can show a value that is not one of the four list items; on the
                // Thales path such text later fails the switch.
                dataRateComboBox.Text = selectedBeamDataRate;
            }
        }



        // This function is called when the mouse is clicked on the enter button
        private void enterButton_Click(object sender, EventArgs e)
        {
            int beamNameLength;
            beamNameLength = beamNameTextBox.Text.Length;


            // The name must be 1 to 8 characters, and spaces count toward the length.
            if ((beamNameLength == 0) || (beamNameLength > 8))
            {
                MessageBox.Show("Invalid length of Beam Name");
                return;
            }

            if (frequencyTextBox.Text.Length > 0)
            {
                int freq;
                // The frequency in Hz must parse as an int and lie from 1525000000 to 1559000000
                // inclusive. "1545000000" passes, while "1545.0" fails TryParse and "1600000000"
                // fails the range.
                if (!int.TryParse(frequencyTextBox.Text, out freq) || (freq < 1525000000) || (freq > 1559000000))
                {
                    MessageBox.Show("Invalid Frequency");
                    return;
                }
            }
            else if (frequencyTextBox.Text.Length == 0)
            {
                MessageBox.Show("Invalid Frequency");
                return;
            }

            if (dataRateComboBox.Text.Length == 0)
            {
                MessageBox.Show("No Data Rate value selected");
                return;
            }

            // Each check above returns after its message, so nothing is sent and the form stays
            // open for the user to correct the values.
            if ((beamNameTextBox.Text.Length > 0)
                && (frequencyTextBox.Text.Length > 0)
                && (dataRateComboBox.Text.Length > 0))
            {
                // The receiver is picked by a substring of the configured type. If neither string
                // matches, nothing is sent, but the form still closes.
                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                {
                    // With frequency 1545000000, rate 1200 and name MYBEAM, the command becomes
                    // the prefix plus "1545000000,baud1200,MYBEAM,P,enabled\r\n". The name is not
                    // padded in this layout.
                    command = Program.myLBR1.CLBRSetLBandBeams;
                    command += frequencyTextBox.Text;
                    command += ",baud";
                    command += dataRateComboBox.Text;
                    command += ",";
                    command += beamNameTextBox.Text;
                    command += ",P,enabled\r\n";
                    Program.myParser.sendMessage(command);
                }
                else if (Program.programConfig.Type.Contains("Thales OEM"))                    
                {
                    // The Thales layout is the prefix, then "16,", the padded name, ",P,", the
                    // frequency, ",", the rate index with '*', the checksum, and finally CRLF.
                    command = Program.myOEM.COEMSetChannelData;
                    // Beam is always 16 for User Defined
                    command += "16,";
                    // Beam name is padded to 8 characters
                    String beamName;
                    beamName = beamNameTextBox.Text;
                    // PadRight(8) adds spaces up to width 8, so "MYBEAM" becomes "MYBEAM  ". Names
                    // longer than 8 were already rejected above.
                    if (beamName.Length < 8)
                    {
                        beamName = beamName.PadRight(8);
                    }
                    command += beamName;
                    command += ",P,";
                    command += frequencyTextBox.Text;
                    command += ",";
                    // The data rate is sent as an index: 600=0, 1200=1, 2400=2, 4800=3. Each code
                    // carries the '*' before the checksum. Any other text is refused like the
                    // checks above.
                    switch (dataRateComboBox.Text)
                    {
                        case "600":
                            command += "0*";
                            break;
                        case "1200":
                            command += "1*";
                            break;
                        case "2400":
                            command += "2*";
                            break;
                        case "4800":
                            command += "3*";
                            break;
                        default:
                            MessageBox.Show("Invalid Data Rate");
                            return;
                    }

                    // Calculate checksum and add to outgoing string
                    command += Program.myParser.calculateChecksum(ref command);
                    command += "\r\n";

                    // Send the message
                    Program.myParser.sendMessage(command);
                }
            }
            // Close the form
            this.Close();
        }

        private void UserBeam_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the UserClosing reason detaches the Enter handler; other reasons, such as
            // application shutdown, leave it attached.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.enterButton.Click -= new System.EventHandler(this.enterButton_Click);

            }
        }
              
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates a components container here, so the null check is
            // what keeps this from throwing.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserBeam));
            this.infoLabel = new System.Windows.Forms.Label();
            this.beamNameLabel = new System.Windows.Forms.Label();
            this.frequencyLabel = new System.Windows.Forms.Label();
            this.dataRateLabel = new System.Windows.Forms.Label();
            this.beamNameTextBox = new System.Windows.Forms.TextBox();
            this.frequencyTextBox = new System.Windows.Forms.TextBox();
            this.dataRateComboBox = new System.Windows.Forms.ComboBox();
            this.infoLabel1 = new System.Windows.Forms.Label();
            this.unitsLabel1 = new System.Windows.Forms.Label();
            this.unitsLabel2 = new System.Windows.Forms.Label();
            this.enterButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new System.Drawing.Point(43, 24);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(197, 14);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "Enter the new beam details below";
            // 
            // beamNameLabel
            // 
            this.beamNameLabel.AutoSize = true;
            this.beamNameLabel.Location = new System.Drawing.Point(43, 69);
            this.beamNameLabel.Name = "beamNameLabel";
            this.beamNameLabel.Size = new System.Drawing.Size(80, 14);
            this.beamNameLabel.TabIndex = 1;
            this.beamNameLabel.Text = "Beam Name: ";
            // 
            // frequencyLabel
            // 
            this.frequencyLabel.AutoSize = true;
            this.frequencyLabel.Location = new System.Drawing.Point(43, 110);
            this.frequencyLabel.Name = "frequencyLabel";
            this.frequencyLabel.Size = new System.Drawing.Size(72, 14);
            this.frequencyLabel.TabIndex = 2;
            this.frequencyLabel.Text = "Frequency: ";
            // 
            // dataRateLabel
            // 
            this.dataRateLabel.AutoSize = true;
            this.dataRateLabel.Location = new System.Drawing.Point(47, 153);
            this.dataRateLabel.Name = "dataRateLabel";
            this.dataRateLabel.Size = new System.Drawing.Size(61, 14);
            this.dataRateLabel.TabIndex = 3;
            this.dataRateLabel.Text = "Data Rate";
            // 
            // beamNameTextBox
            // 
            this.beamNameTextBox.Location = new System.Drawing.Point(129, 66);
            this.beamNameTextBox.Name = "beamNameTextBox";
            this.beamNameTextBox.Size = new System.Drawing.Size(116, 22);
            this.beamNameTextBox.TabIndex = 4;
            // 
            // frequencyTextBox
            // 
            this.frequencyTextBox.Location = new System.Drawing.Point(129, 110);
            this.frequencyTextBox.Name = "frequencyTextBox";
            this.frequencyTextBox.Size = new System.Drawing.Size(116, 22);
            this.frequencyTextBox.TabIndex = 5;
            // 
            // dataRateComboBox
            // 
            this.dataRateComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.dataRateComboBox.FormattingEnabled = true;
            this.dataRateComboBox.Items.AddRange(new object[] {
            "600",
            "1200",
            "2400",
            "4800"});
            this.dataRateComboBox.Location = new System.Drawing.Point(129, 153);
            this.dataRateComboBox.MaxDropDownItems = 4;
            this.dataRateComboBox.Name = "dataRateComboBox";
            this.dataRateComboBox.Size = new System.Drawing.Size(116, 22);
            this.dataRateComboBox.TabIndex = 6;
            // 
            // infoLabel1
            // 
            this.infoLabel1.AutoSize = true;
            this.infoLabel1.Location = new System.Drawing.Point(251, 69);
            this.infoLabel1.Name = "infoLabel1";
            this.infoLabel1.Size = new System.Drawing.Size(90, 14);
            this.infoLabel1.TabIndex = 7;
            this.infoLabel1.Text = "(max. 8 chars )";
            // 
            // unitsLabel1
            // 
            this.unitsLabel1.AutoSize = true;
            this.unitsLabel1.Location = new System.Drawing.Point(251, 113);
            this.unitsLabel1.Name = "unitsLabel1";
            this.unitsLabel1.Size = new System.Drawing.Size(20, 14);
            this.unitsLabel1.TabIndex = 8;
            this.unitsLabel1.Text = "Hz";
            // 
            // unitsLabel2
            // 
            this.unitsLabel2.AutoSize = true;
            this.unitsLabel2.Location = new System.Drawing.Point(251, 156);
            this.unitsLabel2.Name = "unitsLabel2";
            this.unitsLabel2.Size = new System.Drawing.Size(26, 14);
            this.unitsLabel2.TabIndex = 9;
            this.unitsLabel2.Text = "bps";
            // 
            // enterButton
            // 
            this.enterButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.enterButton.Location = new System.Drawing.Point(149, 207);
            this.enterButton.Name = "enterButton";
            this.enterButton.Size = new System.Drawing.Size(75, 25);
            this.enterButton.TabIndex = 10;
            this.enterButton.Text = "Enter";
            this.enterButton.UseVisualStyleBackColor = true;
            this.enterButton.Click += new System.EventHandler(this.enterButton_Click);
            // 
            // UserBeam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(370, 255);
            this.Controls.Add(this.enterButton);
            this.Controls.Add(this.unitsLabel2);
            this.Controls.Add(this.unitsLabel1);
            this.Controls.Add(this.infoLabel1);
            this.Controls.Add(this.dataRateComboBox);
            this.Controls.Add(this.frequencyTextBox);
            this.Controls.Add(this.beamNameTextBox);
            this.Controls.Add(this.dataRateLabel);
            this.Controls.Add(this.frequencyLabel);
            this.Controls.Add(this.beamNameLabel);
            this.Controls.Add(this.infoLabel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserBeam";
            this.Text = "User Defined Beam";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserBeam_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
