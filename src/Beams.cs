/*
 * Shows a window that lists 16 satellite beam rows from parsed receiver output and sends commands
 * to select a beam, refresh the list or switch antenna power. Parsed updates come in through
 * OnParsedDataReady and are passed to the UI thread. WriteToTextBox then applies them and stores
 * them in beamInfo, and the click handlers later read the row identifier in column 4 from
 * beamInfo. Each command is built in the shared command field and sent through Program.myParser.
 * Its format depends on which of two receiver type strings Program.programConfig.Type contains.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LBAND_Control
{
    public class Beams : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox satelliteBeamsGroupBox;
        private System.Windows.Forms.Button beamsExitButton;
        private System.Windows.Forms.RadioButton antennaPowerOn;
        private System.Windows.Forms.RadioButton antennaPowerOff;
        private System.Windows.Forms.TextBox selectedBeamTextBox;
        private System.Windows.Forms.Label selectedBeamLabel;
        private System.Windows.Forms.GroupBox antennaPowerGroupBox;
        private MyDataGridView beamDataGridView;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.DataGridViewButtonColumn beamName;
        private System.Windows.Forms.DataGridViewTextBoxColumn beamID;
        private System.Windows.Forms.DataGridViewTextBoxColumn beamFrequency;
        private System.Windows.Forms.DataGridViewTextBoxColumn beamDataRate;
        /// <summary>
        /// Scratch string for outgoing commands. Each handler sets it from a base command string
        /// before appending, so nothing from an earlier send carries over.
        /// </summary>
        private string command;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public Beams()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // InitializeComponent leaves the power controls hidden and disabled. Only the first
            // receiver type turns them on, and a type matching neither string keeps them hidden.
            if (Program.programConfig.Type.Contains( "Septentrio LBR" ))
            {
                this.antennaPowerGroupBox.Visible = true;
                this.antennaPowerOn.Visible = true;
                this.antennaPowerOn.Enabled = true;
                this.antennaPowerOff.Visible = true;
                this.antennaPowerOff.Enabled = true;
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                this.antennaPowerGroupBox.Visible = false;
                this.antennaPowerOn.Visible = false;
                this.antennaPowerOn.Enabled = false;
                this.antennaPowerOff.Visible = false;
                this.antennaPowerOff.Enabled = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Beams));
            this.satelliteBeamsGroupBox = new System.Windows.Forms.GroupBox();
            this.refreshButton = new System.Windows.Forms.Button();
            this.selectedBeamTextBox = new System.Windows.Forms.TextBox();
            this.selectedBeamLabel = new System.Windows.Forms.Label();
            this.beamsExitButton = new System.Windows.Forms.Button();
            this.antennaPowerOn = new System.Windows.Forms.RadioButton();
            this.antennaPowerOff = new System.Windows.Forms.RadioButton();
            this.antennaPowerGroupBox = new System.Windows.Forms.GroupBox();
            this.beamDataGridView = new LBAND_Control.MyDataGridView();
            this.beamName = new System.Windows.Forms.DataGridViewButtonColumn();
            this.beamID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.beamFrequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.beamDataRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.satelliteBeamsGroupBox.SuspendLayout();
            this.antennaPowerGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beamDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // satelliteBeamsGroupBox
            // 
            this.satelliteBeamsGroupBox.Controls.Add(this.refreshButton);
            this.satelliteBeamsGroupBox.Controls.Add(this.beamDataGridView);
            this.satelliteBeamsGroupBox.Controls.Add(this.selectedBeamTextBox);
            this.satelliteBeamsGroupBox.Controls.Add(this.selectedBeamLabel);
            this.satelliteBeamsGroupBox.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.satelliteBeamsGroupBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.satelliteBeamsGroupBox.Location = new System.Drawing.Point(16, 16);
            this.satelliteBeamsGroupBox.Name = "satelliteBeamsGroupBox";
            this.satelliteBeamsGroupBox.Size = new System.Drawing.Size(438, 511);
            this.satelliteBeamsGroupBox.TabIndex = 0;
            this.satelliteBeamsGroupBox.TabStop = false;
            this.satelliteBeamsGroupBox.Text = "Satellite Beams";
            // 
            // refreshButton
            // 
            this.refreshButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.refreshButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.refreshButton.Location = new System.Drawing.Point(344, 473);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 25);
            this.refreshButton.TabIndex = 5;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // selectedBeamTextBox
            // 
            this.selectedBeamTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.selectedBeamTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.selectedBeamTextBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.selectedBeamTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.selectedBeamTextBox.Location = new System.Drawing.Point(121, 473);
            this.selectedBeamTextBox.Name = "selectedBeamTextBox";
            this.selectedBeamTextBox.ReadOnly = true;
            this.selectedBeamTextBox.Size = new System.Drawing.Size(154, 16);
            this.selectedBeamTextBox.TabIndex = 2;
            this.selectedBeamTextBox.TabStop = false;
            // 
            // selectedBeamLabel
            // 
            this.selectedBeamLabel.AutoSize = true;
            this.selectedBeamLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.selectedBeamLabel.Location = new System.Drawing.Point(17, 473);
            this.selectedBeamLabel.Name = "selectedBeamLabel";
            this.selectedBeamLabel.Size = new System.Drawing.Size(98, 16);
            this.selectedBeamLabel.TabIndex = 5;
            this.selectedBeamLabel.Text = "Selected Beam:";
            // 
            // beamsExitButton
            // 
            this.beamsExitButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.beamsExitButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.beamsExitButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.beamsExitButton.Location = new System.Drawing.Point(360, 562);
            this.beamsExitButton.Name = "beamsExitButton";
            this.beamsExitButton.Size = new System.Drawing.Size(75, 25);
            this.beamsExitButton.TabIndex = 6;
            this.beamsExitButton.Text = "Exit";
            this.beamsExitButton.UseVisualStyleBackColor = true;
            this.beamsExitButton.Click += new System.EventHandler(this.beamsExitButton_Click);
            // 
            // antennaPowerOn
            // 
            this.antennaPowerOn.AutoSize = true;
            this.antennaPowerOn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.antennaPowerOn.Enabled = false;
            this.antennaPowerOn.Font = new System.Drawing.Font("Tahoma", 9F);
            this.antennaPowerOn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.antennaPowerOn.Location = new System.Drawing.Point(31, 20);
            this.antennaPowerOn.Name = "antennaPowerOn";
            this.antennaPowerOn.Size = new System.Drawing.Size(71, 18);
            this.antennaPowerOn.TabIndex = 3;
            this.antennaPowerOn.TabStop = true;
            this.antennaPowerOn.Text = "Turn On";
            this.antennaPowerOn.UseVisualStyleBackColor = true;
            this.antennaPowerOn.Visible = false;
            this.antennaPowerOn.CheckedChanged += new System.EventHandler(this.antennaPowerOn_CheckedChanged);
            // 
            // antennaPowerOff
            // 
            this.antennaPowerOff.AutoSize = true;
            this.antennaPowerOff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.antennaPowerOff.Enabled = false;
            this.antennaPowerOff.Font = new System.Drawing.Font("Tahoma", 9F);
            this.antennaPowerOff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.antennaPowerOff.Location = new System.Drawing.Point(31, 44);
            this.antennaPowerOff.Name = "antennaPowerOff";
            this.antennaPowerOff.Size = new System.Drawing.Size(72, 18);
            this.antennaPowerOff.TabIndex = 4;
            this.antennaPowerOff.TabStop = true;
            this.antennaPowerOff.Text = "Turn Off";
            this.antennaPowerOff.UseVisualStyleBackColor = true;
            this.antennaPowerOff.Visible = false;
            this.antennaPowerOff.CheckedChanged += new System.EventHandler(this.antennaPowerOff_CheckedChanged);
            // 
            // antennaPowerGroupBox
            // 
            this.antennaPowerGroupBox.Controls.Add(this.antennaPowerOn);
            this.antennaPowerGroupBox.Controls.Add(this.antennaPowerOff);
            this.antennaPowerGroupBox.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.antennaPowerGroupBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.antennaPowerGroupBox.Location = new System.Drawing.Point(16, 542);
            this.antennaPowerGroupBox.Name = "antennaPowerGroupBox";
            this.antennaPowerGroupBox.Size = new System.Drawing.Size(160, 70);
            this.antennaPowerGroupBox.TabIndex = 2;
            this.antennaPowerGroupBox.TabStop = false;
            this.antennaPowerGroupBox.Text = "Antenna Power";
            // 
            // beamDataGridView
            // 
            this.beamDataGridView.AllowUserToAddRows = false;
            this.beamDataGridView.AllowUserToDeleteRows = false;
            this.beamDataGridView.AllowUserToResizeColumns = false;
            this.beamDataGridView.AllowUserToResizeRows = false;
            this.beamDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.beamDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.beamDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.beamDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.beamDataGridView.ColumnHeadersHeight = 30;
            this.beamDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.beamDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.beamName,
            this.beamID,
            this.beamFrequency,
            this.beamDataRate});
            this.beamDataGridView.Cursor = System.Windows.Forms.Cursors.Hand;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9.75F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.Desktop;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.beamDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.beamDataGridView.GridColor = System.Drawing.SystemColors.ControlLight;
            this.beamDataGridView.Location = new System.Drawing.Point(19, 32);
            this.beamDataGridView.MultiSelect = false;
            this.beamDataGridView.Name = "beamDataGridView";
            this.beamDataGridView.ReadOnly = true;
            this.beamDataGridView.RowHeadersWidth = 40;
            this.beamDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(1);
            this.beamDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.beamDataGridView.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.beamDataGridView.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Tahoma", 9F);
            this.beamDataGridView.RowTemplate.ReadOnly = true;
            this.beamDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.beamDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.beamDataGridView.ShowRowErrors = false;
            this.beamDataGridView.Size = new System.Drawing.Size(400, 430);
            this.beamDataGridView.StandardTab = true;
            this.beamDataGridView.TabIndex = 1;
            this.beamDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.beamDataGridView_CellClick);
            // 
            // beamName
            // 
            this.beamName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.ButtonFace;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.ButtonFace;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.beamName.DefaultCellStyle = dataGridViewCellStyle4;
            this.beamName.HeaderText = "Beam Name";
            this.beamName.Name = "beamName";
            this.beamName.ReadOnly = true;
            this.beamName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.beamName.Width = 90;
            // 
            // beamID
            // 
            this.beamID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.NullValue = null;
            this.beamID.DefaultCellStyle = dataGridViewCellStyle5;
            this.beamID.HeaderText = "ID";
            this.beamID.MaxInputLength = 2;
            this.beamID.Name = "beamID";
            this.beamID.ReadOnly = true;
            this.beamID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.beamID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.beamID.Width = 30;
            // 
            // beamFrequency
            // 
            this.beamFrequency.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.beamFrequency.DefaultCellStyle = dataGridViewCellStyle6;
            this.beamFrequency.HeaderText = "  Frequency (Hz)";
            this.beamFrequency.MaxInputLength = 12;
            this.beamFrequency.Name = "beamFrequency";
            this.beamFrequency.ReadOnly = true;
            this.beamFrequency.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.beamFrequency.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.beamFrequency.Width = 120;
            // 
            // beamDataRate
            // 
            this.beamDataRate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Tahoma", 9F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.beamDataRate.DefaultCellStyle = dataGridViewCellStyle7;
            this.beamDataRate.HeaderText = "  Data Rate (bps)";
            this.beamDataRate.MaxInputLength = 20;
            this.beamDataRate.Name = "beamDataRate";
            this.beamDataRate.ReadOnly = true;
            this.beamDataRate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.beamDataRate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.beamDataRate.Width = 120;
            // 
            // Beams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 623);
            this.Controls.Add(this.antennaPowerGroupBox);
            this.Controls.Add(this.beamsExitButton);
            this.Controls.Add(this.satelliteBeamsGroupBox);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Beams";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LORLERIX L-Band Control 2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Beams_FormClosing);
            this.satelliteBeamsGroupBox.ResumeLayout(false);
            this.satelliteBeamsGroupBox.PerformLayout();
            this.antennaPowerGroupBox.ResumeLayout(false);
            this.antennaPowerGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beamDataGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Latest parsed result, replaced by reference on each update. The selection and power
        /// handlers read satelliteBeams, antennaPower and the row identifiers from it, so they act
        /// on whatever data arrived last.
        /// </summary>
        ParsedInfoEventArgs beamInfo = new ParsedInfoEventArgs();

        /// <summary>
        /// OnParsedDataReady event receives the decoded messages from the parser
        /// </summary>
        public void OnParsedDataReady( object parser, ref ParsedInfoEventArgs e )
        {
            // Only calls from a thread other than the grid's are forwarded. BeginInvoke queues
            // WriteToTextBox on the UI thread without waiting and passes Program.myParser as the
            // sender.
            if ( this.beamDataGridView.InvokeRequired )
            {
                //cross thread call
                Parser.TextBoxWriteHandler d = new Parser.TextBoxWriteHandler(WriteToTextBox);
                this.BeginInvoke( d, new object[] { Program.myParser, e } );
            }
        }

        public void WriteToTextBox(object sender, ref ParsedInfoEventArgs e) 
        {
            beamInfo = e;

            // Each flag marks a section present in this update, so one message can refresh the
            // table, the selection and the power caption independently of each other.
            if ( beamInfo.beamTableSection )
            {
                // The rows are cleared and rebuilt, so the grid holds exactly 16 rows after this.
                // satelliteBeams needs at least 16 rows and 5 columns: columns 0 to 3 are shown,
                // and column 4 holds the identifier used for matching and for commands.
                beamDataGridView.Rows.Clear();

                for (Int32 index = 0; index < 16; index++)
                {
                    beamDataGridView.Rows.Add(beamInfo.satelliteBeams[index, 0], beamInfo.satelliteBeams[index, 1],
                        beamInfo.satelliteBeams[index, 2], beamInfo.satelliteBeams[index, 3]);
                }
            }

            if ( beamInfo.selectedBeamSection )
            {
                // Finds the first row whose name is set and whose identifier equals selectedBeam.
                // For example, if row 3's column 4 matches, row 3's button cell becomes current
                // and its name is shown. With no match, the earlier highlight and text stay.
                for (Int32 index = 0; index < 16; index++)
                {
                    //highlight the selected beam
                    if (beamInfo.satelliteBeams[index, 0] != null && beamInfo.selectedBeam == beamInfo.satelliteBeams[index, 4])
                    {
                        this.beamDataGridView.CurrentCell = this.beamDataGridView.Rows[index].Cells[0];
                        this.selectedBeamTextBox.Text = beamInfo.satelliteBeams[index, 0];
                        break;
                    }
                }
            }

            if ( beamInfo.antennaPowerSection )
            {
                // Only the exact lowercase values change the caption; any other value leaves it as
                // it was.
                if (beamInfo.antennaPower == "on")
                {
                    antennaPowerGroupBox.Text = null;
                    antennaPowerGroupBox.Text = "Antenna Power is ON";
                }
                else if (beamInfo.antennaPower == "off")
                {
                    antennaPowerGroupBox.Text = null;
                    antennaPowerGroupBox.Text += "Antenna Power is OFF";
                }
            }
        }

        //exit button
        private void beamsExitButton_Click( object sender, EventArgs e )
        {
            // Closing here goes through Beams_FormClosing, where the handlers are detached.
            this.Close();
        }

        //select a new beam
        private void beamDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the Beam Name button column act. Header clicks give RowIndex -1 and
            // fall through the range checks below.
            if (e.ColumnIndex == 0)
            {
                // Rows 0 to 14 select their beam directly, and row 15 is handled below as the user
                // beam. A row with no name sends nothing.
                if (e.RowIndex >= 0 && e.RowIndex < 15)
                {
                    if (beamInfo.satelliteBeams[e.RowIndex, 0] != null)
                    {
                        command = null;

                        if (Program.programConfig.Type.Contains("Septentrio LBR"))
                        {
                            // The command is the base string, then the row identifier, then CRLF.
                            command = Program.myLBR1.CLBRSetLBandSelectMode;
                            command = command.Insert(command.Length, beamInfo.satelliteBeams[e.RowIndex, 4]);
                            command = command.Insert(command.Length, "\r\n");

                            Program.myParser.sendMessage(command);
                        }
                        else if (Program.programConfig.Type.Contains("Thales OEM"))
                        {
                            command = Program.myOEM.COEMSetChannel;
                            command = command.Insert(command.Length, beamInfo.satelliteBeams[e.RowIndex, 4]);
                            // The checksum is computed over the string built so far, including the
                            // '*', and is appended after it, followed by CRLF.
                            command += "*";
                            command += Program.myParser.calculateChecksum(ref command);
                            command += "\r\n";
                            Program.myParser.sendMessage(command);

                            System.Threading.Thread.Sleep(250);         //delay for OEM to process command
                            Program.myParser.sendMessage(Program.myOEM.COEMGetChannelSelect);
                        }
                    }
                }
                else if (e.RowIndex == 15)
                {
                    //user assigned question             
                    DialogResult result = MessageBox.Show("Select 'Yes' to edit details or 'No' to select Beam", "Edit Beam Details", MessageBoxButtons.YesNo);
                    // Yes opens the editor for the user beam. No selects it, but only when row 15
                    // has a name other than "User Defined".
                    switch (result)
                    {
                        case DialogResult.Yes:
                            UserBeam userBeam = new UserBeam();
                            userBeam.Show();
                            // The editor gets beamInfo by reference, after it has been shown.
                            userBeam.displaySettings(ref beamInfo);
                            break;
                        case DialogResult.No:
                            if (beamInfo.satelliteBeams[e.RowIndex, 0] != null && beamInfo.satelliteBeams[e.RowIndex, 0] != "User Defined")
                            {
                                command = null;

                                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                                {
                                    command = Program.myLBR1.CLBRSetLBandSelectMode;
                                    // For this receiver type the user beam is selected by the
                                    // fixed name "User1" rather than by the row identifier.
                                    command = command.Insert(command.Length, "User1");
                                    command = command.Insert(command.Length, "\r\n");

                                    Program.myParser.sendMessage(command);
                                }
                                else if (Program.programConfig.Type.Contains("Thales OEM"))
                                {
                                    command = Program.myOEM.COEMSetChannel;
                                    command = command.Insert(command.Length, beamInfo.satelliteBeams[e.RowIndex, 4]);
                                    command += "*";
                                    command += Program.myParser.calculateChecksum(ref command);
                                    command += "\r\n";
                                    Program.myParser.sendMessage(command);

                                    System.Threading.Thread.Sleep(250);         //delay for OEM to process command
                                    Program.myParser.sendMessage(Program.myOEM.COEMGetChannelSelect);
                                }
                            }
                            break;
                    }
                }
            }
        }

        //antenna power ON
        private void antennaPowerOn_CheckedChanged( object sender, EventArgs e )
        {
            // CheckedChanged fires on both check and uncheck. So the command goes out only when
            // the last reported power is off, and nothing is sent when the state already matches.
            if (beamInfo != null && beamInfo.antennaPower == "off")
            {
                // These controls are only enabled for the first receiver type, so only its command
                // string is used here.
                command = Program.myLBR1.CLBRSetAntennaPower;
                command = command.Insert(command.Length, "on\r\n");

                Program.myParser.sendMessage(command);
            }
        }

        //antenna power OFF
        private void antennaPowerOff_CheckedChanged( object sender, EventArgs e )
        {
            // Mirrors the on handler: sends only when the last reported power is on.
            if (beamInfo != null && beamInfo.antennaPower == "on")
            {
                command = Program.myLBR1.CLBRSetAntennaPower;
                command = command.Insert(command.Length, "off\r\n");

                Program.myParser.sendMessage(command);
            }
        }

        //refresh button
        private void refreshButton_Click(object sender, EventArgs e)
        {
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
                Program.myParser.sendMessage(Program.myLBR1.CLBRListLBandBeams);
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                // For the second receiver type, the request is the base string, then "01*", then
                // the checksum over that text, then CRLF.
                command = Program.myOEM.COEMGetChannelData;
                command += "01*";
                command += Program.myParser.calculateChecksum(ref command);
                command += "\r\n";
                Program.myParser.sendMessage(command);
            }
        }

        private void Beams_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleanup only runs for user-initiated closes; other close reasons skip it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                //unassociate handler
                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                {
                    // A new delegate removes the earlier subscription because delegate equality
                    // compares target and method. Without this, the receiver object would keep
                    // calling into the closed form. The next line sends the save-settings command.
                    Program.myLBR1.OnParsedDataReady -= new LBR1.ParsedDataHandler(this.OnParsedDataReady);
                    Program.myParser.sendMessage(Program.myLBR1.CLBRSaveSettings);
                }
                else if (Program.programConfig.Type.Contains("Thales OEM"))
                {
                    Program.myOEM.OnParsedDataReady -= new OEM.ParsedDataHandler(this.OnParsedDataReady);
                }

                this.refreshButton.Click -= new System.EventHandler(this.refreshButton_Click);
                this.beamDataGridView.CellClick -= new DataGridViewCellEventHandler(this.beamDataGridView_CellClick);
                this.antennaPowerOn.CheckedChanged -= new System.EventHandler(this.antennaPowerOn_CheckedChanged);
                this.antennaPowerOff.CheckedChanged -= new System.EventHandler(this.antennaPowerOff_CheckedChanged);
                this.beamsExitButton.Click -= new System.EventHandler(this.beamsExitButton_Click);           

                // Clears the menu marker, which Program sets to "Startup" at launch, before
                // showing the main menu again.
                Program.menuIdent = null;

                Startup.mainMenu.Show();
            }
        }
    }
}
