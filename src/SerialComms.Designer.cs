using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LBAND_Control
{
    public partial class SerialComms : Form
    {
        private IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerialComms));
            this.serialCommsGroupBox = new System.Windows.Forms.GroupBox();
            this.restoreDefaultsCheckBox = new System.Windows.Forms.CheckBox();
            this.SBFLabel = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.portColumnLabel = new System.Windows.Forms.Label();
            this.baudColumnLabel = new System.Windows.Forms.Label();
            this.formatColumnLabel = new System.Windows.Forms.Label();
            this.inputColumnLabel = new System.Windows.Forms.Label();
            this.baud2ComboBox = new System.Windows.Forms.ComboBox();
            this.baud3ComboBox = new System.Windows.Forms.ComboBox();
            this.format1ComboBox = new System.Windows.Forms.ComboBox();
            this.format2ComboBox = new System.Windows.Forms.ComboBox();
            this.format3ComboBox = new System.Windows.Forms.ComboBox();
            this.input1ComboBox = new System.Windows.Forms.ComboBox();
            this.input2ComboBox = new System.Windows.Forms.ComboBox();
            this.input3ComboBox = new System.Windows.Forms.ComboBox();
            this.output2ComboBox = new System.Windows.Forms.ComboBox();
            this.output3ComboBox = new System.Windows.Forms.ComboBox();
            this.port1Label = new System.Windows.Forms.Label();
            this.port2Label = new System.Windows.Forms.Label();
            this.port3Label = new System.Windows.Forms.Label();
            this.baud1ComboBox = new System.Windows.Forms.ComboBox();
            this.output1ComboBox = new System.Windows.Forms.ComboBox();
            this.outputColumnLabel = new System.Windows.Forms.Label();
            this.exitButton = new System.Windows.Forms.Button();
            this.serialCommsGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // serialCommsGroupBox
            // 
            this.serialCommsGroupBox.Controls.Add(this.restoreDefaultsCheckBox);
            this.serialCommsGroupBox.Controls.Add(this.SBFLabel);
            this.serialCommsGroupBox.Controls.Add(this.checkedListBox1);
            this.serialCommsGroupBox.Controls.Add(this.tableLayoutPanel1);
            this.serialCommsGroupBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serialCommsGroupBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.serialCommsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.serialCommsGroupBox.Name = "serialCommsGroupBox";
            this.serialCommsGroupBox.Size = new System.Drawing.Size(525, 263);
            this.serialCommsGroupBox.TabIndex = 1;
            this.serialCommsGroupBox.TabStop = false;
            this.serialCommsGroupBox.Text = "Serial Comms";
            // 
            // restoreDefaultsCheckBox
            // 
            this.restoreDefaultsCheckBox.AutoSize = true;
            this.restoreDefaultsCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.restoreDefaultsCheckBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.restoreDefaultsCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.restoreDefaultsCheckBox.Location = new System.Drawing.Point(25, 189);
            this.restoreDefaultsCheckBox.Name = "restoreDefaultsCheckBox";
            this.restoreDefaultsCheckBox.Size = new System.Drawing.Size(191, 17);
            this.restoreDefaultsCheckBox.TabIndex = 7;
            this.restoreDefaultsCheckBox.TabStop = false;
            this.restoreDefaultsCheckBox.Text = "Restore LD3/LD3S default settings";
            this.restoreDefaultsCheckBox.UseVisualStyleBackColor = true;
            this.restoreDefaultsCheckBox.CheckedChanged += new System.EventHandler(this.restoreDefaultsCheckBox_CheckedChanged);
            // 
            // SBFLabel
            // 
            this.SBFLabel.AutoSize = true;
            this.SBFLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SBFLabel.Location = new System.Drawing.Point(295, 210);
            this.SBFLabel.Name = "SBFLabel";
            this.SBFLabel.Size = new System.Drawing.Size(77, 16);
            this.SBFLabel.TabIndex = 6;
            this.SBFLabel.Text = "SBF Types: ";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.checkedListBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Items.AddRange(new object[] {
            "LBandReceiverStatus",
            "LBandTrackerStatus",
            "LorlerixDecoderStatus",
            "LorlerixMessages"});
            this.checkedListBox1.Location = new System.Drawing.Point(379, 189);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(129, 64);
            this.checkedListBox1.TabIndex = 5;
            this.checkedListBox1.TabStop = false;
            this.checkedListBox1.ThreeDCheckBoxes = true;
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 137F));
            this.tableLayoutPanel1.Controls.Add(this.portColumnLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.baudColumnLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.formatColumnLabel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.inputColumnLabel, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.baud2ComboBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.baud3ComboBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.format1ComboBox, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.format2ComboBox, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.format3ComboBox, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.input1ComboBox, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.input2ComboBox, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.input3ComboBox, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.output2ComboBox, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.output3ComboBox, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.port1Label, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.port2Label, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.port3Label, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.baud1ComboBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.output1ComboBox, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.outputColumnLabel, 4, 0);
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(17, 32);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(491, 140);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // portColumnLabel
            // 
            this.portColumnLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.portColumnLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.portColumnLabel.Location = new System.Drawing.Point(5, 2);
            this.portColumnLabel.Name = "portColumnLabel";
            this.portColumnLabel.Size = new System.Drawing.Size(44, 25);
            this.portColumnLabel.TabIndex = 0;
            this.portColumnLabel.Text = "Port";
            this.portColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // baudColumnLabel
            // 
            this.baudColumnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.baudColumnLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.baudColumnLabel.Location = new System.Drawing.Point(57, 2);
            this.baudColumnLabel.Name = "baudColumnLabel";
            this.baudColumnLabel.Size = new System.Drawing.Size(94, 25);
            this.baudColumnLabel.TabIndex = 1;
            this.baudColumnLabel.Text = "Baud";
            this.baudColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // formatColumnLabel
            // 
            this.formatColumnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.formatColumnLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formatColumnLabel.Location = new System.Drawing.Point(159, 2);
            this.formatColumnLabel.Name = "formatColumnLabel";
            this.formatColumnLabel.Size = new System.Drawing.Size(94, 25);
            this.formatColumnLabel.TabIndex = 2;
            this.formatColumnLabel.Text = "Format";
            this.formatColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // inputColumnLabel
            // 
            this.inputColumnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.inputColumnLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.inputColumnLabel.Location = new System.Drawing.Point(261, 2);
            this.inputColumnLabel.Name = "inputColumnLabel";
            this.inputColumnLabel.Size = new System.Drawing.Size(94, 25);
            this.inputColumnLabel.TabIndex = 3;
            this.inputColumnLabel.Text = "Input";
            this.inputColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // baud2ComboBox
            // 
            this.baud2ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.baud2ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.baud2ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.baud2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baud2ComboBox.FormattingEnabled = true;
            this.baud2ComboBox.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.baud2ComboBox.Location = new System.Drawing.Point(61, 73);
            this.baud2ComboBox.Name = "baud2ComboBox";
            this.baud2ComboBox.Size = new System.Drawing.Size(85, 24);
            this.baud2ComboBox.TabIndex = 6;
            this.baud2ComboBox.TabStop = false;
            this.baud2ComboBox.SelectedIndexChanged += new System.EventHandler(this.baud2ComboBox_SelectedIndexChanged);
            // 
            // baud3ComboBox
            // 
            this.baud3ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.baud3ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.baud3ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.baud3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baud3ComboBox.FormattingEnabled = true;
            this.baud3ComboBox.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.baud3ComboBox.Location = new System.Drawing.Point(61, 110);
            this.baud3ComboBox.Name = "baud3ComboBox";
            this.baud3ComboBox.Size = new System.Drawing.Size(85, 24);
            this.baud3ComboBox.TabIndex = 7;
            this.baud3ComboBox.TabStop = false;
            this.baud3ComboBox.SelectedIndexChanged += new System.EventHandler(this.baud3ComboBox_SelectedIndexChanged);
            // 
            // format1ComboBox
            // 
            this.format1ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.format1ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.format1ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.format1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.format1ComboBox.FormattingEnabled = true;
            this.format1ComboBox.Items.AddRange(new object[] {
            "8-N-1"});
            this.format1ComboBox.Location = new System.Drawing.Point(164, 36);
            this.format1ComboBox.Name = "format1ComboBox";
            this.format1ComboBox.Size = new System.Drawing.Size(84, 24);
            this.format1ComboBox.TabIndex = 8;
            this.format1ComboBox.TabStop = false;
            // 
            // format2ComboBox
            // 
            this.format2ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.format2ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.format2ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.format2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.format2ComboBox.FormattingEnabled = true;
            this.format2ComboBox.Items.AddRange(new object[] {
            "8-N-1"});
            this.format2ComboBox.Location = new System.Drawing.Point(164, 73);
            this.format2ComboBox.Name = "format2ComboBox";
            this.format2ComboBox.Size = new System.Drawing.Size(84, 24);
            this.format2ComboBox.TabIndex = 9;
            this.format2ComboBox.TabStop = false;
            // 
            // format3ComboBox
            // 
            this.format3ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.format3ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.format3ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.format3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.format3ComboBox.FormattingEnabled = true;
            this.format3ComboBox.Items.AddRange(new object[] {
            "8-N-1"});
            this.format3ComboBox.Location = new System.Drawing.Point(164, 110);
            this.format3ComboBox.Name = "format3ComboBox";
            this.format3ComboBox.Size = new System.Drawing.Size(84, 24);
            this.format3ComboBox.TabIndex = 10;
            this.format3ComboBox.TabStop = false;
            // 
            // input1ComboBox
            // 
            this.input1ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.input1ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.input1ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.input1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.input1ComboBox.FormattingEnabled = true;
            this.input1ComboBox.Items.AddRange(new object[] {
            "none",
            "CMD",
            "NMEA"});
            this.input1ComboBox.Location = new System.Drawing.Point(266, 36);
            this.input1ComboBox.Name = "input1ComboBox";
            this.input1ComboBox.Size = new System.Drawing.Size(84, 24);
            this.input1ComboBox.TabIndex = 11;
            this.input1ComboBox.TabStop = false;
            this.input1ComboBox.SelectedIndexChanged += new System.EventHandler(this.input1ComboBox_SelectedIndexChanged);
            // 
            // input2ComboBox
            // 
            this.input2ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.input2ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.input2ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.input2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.input2ComboBox.FormattingEnabled = true;
            this.input2ComboBox.Items.AddRange(new object[] {
            "none",
            "CMD",
            "NMEA"});
            this.input2ComboBox.Location = new System.Drawing.Point(266, 73);
            this.input2ComboBox.Name = "input2ComboBox";
            this.input2ComboBox.Size = new System.Drawing.Size(84, 24);
            this.input2ComboBox.TabIndex = 12;
            this.input2ComboBox.TabStop = false;
            this.input2ComboBox.SelectedIndexChanged += new System.EventHandler(this.input2ComboBox_SelectedIndexChanged);
            // 
            // input3ComboBox
            // 
            this.input3ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.input3ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.input3ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.input3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.input3ComboBox.FormattingEnabled = true;
            this.input3ComboBox.Items.AddRange(new object[] {
            "none",
            "CMD",
            "NMEA"});
            this.input3ComboBox.Location = new System.Drawing.Point(266, 110);
            this.input3ComboBox.Name = "input3ComboBox";
            this.input3ComboBox.Size = new System.Drawing.Size(84, 24);
            this.input3ComboBox.TabIndex = 13;
            this.input3ComboBox.TabStop = false;
            this.input3ComboBox.SelectedIndexChanged += new System.EventHandler(this.input3ComboBox_SelectedIndexChanged);
            // 
            // output2ComboBox
            // 
            this.output2ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.output2ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.output2ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.output2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.output2ComboBox.FormattingEnabled = true;
            this.output2ComboBox.Items.AddRange(new object[] {
            "none",
            "RTCMa",
            "RTCMb",
            "ASCIIDisplay"});
            this.output2ComboBox.Location = new System.Drawing.Point(373, 73);
            this.output2ComboBox.Name = "output2ComboBox";
            this.output2ComboBox.Size = new System.Drawing.Size(110, 24);
            this.output2ComboBox.TabIndex = 15;
            this.output2ComboBox.TabStop = false;
            this.output2ComboBox.SelectedIndexChanged += new System.EventHandler(this.output2ComboBox_SelectedIndexChanged);
            // 
            // output3ComboBox
            // 
            this.output3ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.output3ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.output3ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.output3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.output3ComboBox.FormattingEnabled = true;
            this.output3ComboBox.Items.AddRange(new object[] {
            "none",
            "RTCMa",
            "RTCMb",
            "ASCIIDisplay"});
            this.output3ComboBox.Location = new System.Drawing.Point(373, 110);
            this.output3ComboBox.Name = "output3ComboBox";
            this.output3ComboBox.Size = new System.Drawing.Size(110, 24);
            this.output3ComboBox.TabIndex = 16;
            this.output3ComboBox.TabStop = false;
            this.output3ComboBox.SelectedIndexChanged += new System.EventHandler(this.output3ComboBox_SelectedIndexChanged);
            // 
            // port1Label
            // 
            this.port1Label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.port1Label.AutoSize = true;
            this.port1Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.port1Label.Location = new System.Drawing.Point(19, 38);
            this.port1Label.Name = "port1Label";
            this.port1Label.Size = new System.Drawing.Size(15, 16);
            this.port1Label.TabIndex = 17;
            this.port1Label.Text = "1";
            // 
            // port2Label
            // 
            this.port2Label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.port2Label.AutoSize = true;
            this.port2Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.port2Label.Location = new System.Drawing.Point(19, 75);
            this.port2Label.Name = "port2Label";
            this.port2Label.Size = new System.Drawing.Size(15, 16);
            this.port2Label.TabIndex = 18;
            this.port2Label.Text = "2";
            // 
            // port3Label
            // 
            this.port3Label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.port3Label.AutoSize = true;
            this.port3Label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.port3Label.Location = new System.Drawing.Point(19, 112);
            this.port3Label.Name = "port3Label";
            this.port3Label.Size = new System.Drawing.Size(15, 16);
            this.port3Label.TabIndex = 19;
            this.port3Label.Text = "3";
            // 
            // baud1ComboBox
            // 
            this.baud1ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.baud1ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.baud1ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.baud1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baud1ComboBox.DropDownWidth = 85;
            this.baud1ComboBox.FormattingEnabled = true;
            this.baud1ComboBox.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.baud1ComboBox.Location = new System.Drawing.Point(61, 36);
            this.baud1ComboBox.Name = "baud1ComboBox";
            this.baud1ComboBox.Size = new System.Drawing.Size(85, 24);
            this.baud1ComboBox.TabIndex = 20;
            this.baud1ComboBox.TabStop = false;
            this.baud1ComboBox.SelectedIndexChanged += new System.EventHandler(this.baud1ComboBox_SelectedIndexChanged);
            // 
            // output1ComboBox
            // 
            this.output1ComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.output1ComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.output1ComboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.output1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.output1ComboBox.FormattingEnabled = true;
            this.output1ComboBox.Items.AddRange(new object[] {
            "none",
            "SBF"});
            this.output1ComboBox.Location = new System.Drawing.Point(373, 34);
            this.output1ComboBox.Name = "output1ComboBox";
            this.output1ComboBox.Size = new System.Drawing.Size(110, 24);
            this.output1ComboBox.TabIndex = 14;
            this.output1ComboBox.TabStop = false;
            this.output1ComboBox.SelectedIndexChanged += new System.EventHandler(this.output1ComboBox_SelectedIndexChanged);
            // 
            // outputColumnLabel
            // 
            this.outputColumnLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.outputColumnLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.outputColumnLabel.Location = new System.Drawing.Point(373, 2);
            this.outputColumnLabel.Name = "outputColumnLabel";
            this.outputColumnLabel.Size = new System.Drawing.Size(110, 25);
            this.outputColumnLabel.TabIndex = 4;
            this.outputColumnLabel.Text = "Output";
            this.outputColumnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // exitButton
            // 
            this.exitButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exitButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exitButton.Location = new System.Drawing.Point(236, 303);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(75, 25);
            this.exitButton.TabIndex = 2;
            this.exitButton.Text = "Exit";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // SerialComms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 360);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.serialCommsGroupBox);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SerialComms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LORLERIX L-Band Control 2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SerialComms_FormClosing);
            this.serialCommsGroupBox.ResumeLayout(false);
            this.serialCommsGroupBox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private GroupBox serialCommsGroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label portColumnLabel;
        private System.Windows.Forms.Label baudColumnLabel;
        private System.Windows.Forms.Label formatColumnLabel;
        private System.Windows.Forms.Label inputColumnLabel;
        private System.Windows.Forms.Label outputColumnLabel;
        private System.Windows.Forms.ComboBox baud1ComboBox;
        private System.Windows.Forms.ComboBox baud2ComboBox;
        private System.Windows.Forms.ComboBox baud3ComboBox;
        private System.Windows.Forms.ComboBox format1ComboBox;
        private System.Windows.Forms.ComboBox format2ComboBox;
        private System.Windows.Forms.ComboBox format3ComboBox;
        private System.Windows.Forms.ComboBox input1ComboBox;
        private System.Windows.Forms.ComboBox input2ComboBox;
        private System.Windows.Forms.ComboBox input3ComboBox;
        private System.Windows.Forms.ComboBox output1ComboBox;
        private System.Windows.Forms.ComboBox output2ComboBox;
        private System.Windows.Forms.ComboBox output3ComboBox;
        private System.Windows.Forms.Label port1Label;
        private System.Windows.Forms.Label port2Label;
        private System.Windows.Forms.Label port3Label;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Label SBFLabel;
        private System.Windows.Forms.CheckBox restoreDefaultsCheckBox;
    }
}
