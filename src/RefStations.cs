/*
 * Shows up to 40 reference stations from the receiver in two 20-row grids and lets the user switch
 * each station's RTCMa or RTCMb selection, one cell at a time or all at once. Station data arrives
 * through OnParsedDataReady, which posts it to the UI thread. There WriteToTextBox stores the
 * snapshot in stationsInfo and redraws both grids, and every click handler and the timer read that
 * same snapshot. Commands go out through Program.myParser.sendMessage, and their text and
 * follow-up depend on whether the configured Type string names the LBR or the OEM receiver. For
 * the OEM receiver, select-all and deselect-all run as a timer-driven loop that alternates between
 * sending one change and re-querying the selected list. When the user closes the form, it unhooks
 * every handler, disposes the timer and shows the main menu again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LBAND_Control
{
    
    /// <summary>
    /// Form for viewing and toggling reference stations. Only the LBR and OEM configuration types
    /// get behaviour; with any other Type, the buttons and cells send nothing.
    /// </summary>
    public class RefStations : Form
    {
        private enum RTCMaSelectMode
        {
            SingleStation,
            AllStations,
            NoStations,
        }

        private IContainer components;
        private Button exitButton;
        private GroupBox refStationsGroupBox;
        /// <summary>
        /// Shows rows 0 to 19 of stationsInfo.referenceStations. Grid 2 shows rows 20 to 39, so its
        /// click handler adds 20 to the clicked row index.
        /// </summary>
        private MyDataGridView stationsDataGridView1;
        private MyDataGridView stationsDataGridView2;
        private Button refreshbutton;
        private GroupBox RTCMbGroupBox;
        private GroupBox RTCMaGroupBox;
        private RadioButton RTCMaSelectNoneRadioButton;
        private RadioButton RTCMaSelectAllRadioButton;
        private RadioButton RTCMbSelectNoneRadioButton;
        private RadioButton RTCMbSelectAllRadioButton;
        /// <summary>
        /// One-shot timer used only in the OEM configuration. Each tick stops it, and a branch
        /// restarts it only when another step is due.
        /// </summary>
        private Timer refTimer;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        /// <summary>
        /// Progress message shown during OEM select-all or deselect-all. refTimer_Tick hides it
        /// once the scan reaches the end of the list.
        /// </summary>
        private TextBox infoTextBox;
        /// <summary>
        /// Work for the next OEM timer tick. 0 re-queries the selected stations, 1 enables every
        /// station whose RTCMa state is no, and 2 disables every station whose state is yes. Any
        /// other value makes the tick do nothing.
        /// </summary>
        private int OEMStationSelect;
        /// <summary>
        /// Scan cursor into referenceStations for bulk OEM operations, running from 0 up to 40. It
        /// is reset to 0 whenever a bulk operation starts.
        /// </summary>
        private int stationCount;
        /// <summary>
        /// Phase flag for bulk OEM operations. True means the next tick scans for and sends one
        /// change; false means it first re-queries the selected list.
        /// </summary>
        private bool refStateChange;
        /// <summary>
        /// Scratch buffer for building outgoing commands. It is a field because calculateChecksum
        /// takes it by ref.
        /// </summary>
        private string s;
        /// <summary>
        /// Latest station snapshot, replaced whole by WriteToTextBox. Each referenceStations row
        /// holds the station ID, RTCMa state and RTCMb state in columns 0, 1 and 2. A null ID ends
        /// the timer scan.
        /// </summary>
        private ParsedInfoEventArgs stationsInfo = new ParsedInfoEventArgs();
        /// <summary>
        /// Tooltip placed on the clickable state columns by the constructor.
        /// </summary>
        private string selectionInfoText = "Click on the cells below to toggle the selection status for the corresponding Station";

        /// <summary>
        /// Disposes the designer container, which owns refTimer, before the base form releases its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Grid 1 sits directly on the form and grid 2 inside the group box,
        /// each with Station ID, RTCMa and RTCMb read-only columns. CellContentClick is wired to
        /// the toggle handlers, so a toggle fires when a cell's text is clicked. refTimer gets a
        /// 300 ms interval and FormClosing is hooked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RefStations));
            this.exitButton = new Button();
            this.refStationsGroupBox = new GroupBox();
            this.infoTextBox = new TextBox();
            this.RTCMbGroupBox = new GroupBox();
            this.RTCMbSelectNoneRadioButton = new RadioButton();
            this.RTCMbSelectAllRadioButton = new RadioButton();
            this.RTCMaGroupBox = new GroupBox();
            this.RTCMaSelectNoneRadioButton = new RadioButton();
            this.RTCMaSelectAllRadioButton = new RadioButton();
            this.refreshbutton = new Button();
            this.refTimer = new Timer(this.components);
            this.stationsDataGridView1 = new MyDataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.stationsDataGridView2 = new MyDataGridView(20);
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.refStationsGroupBox.SuspendLayout();
            this.RTCMbGroupBox.SuspendLayout();
            this.RTCMaGroupBox.SuspendLayout();
            ((ISupportInitialize)this.stationsDataGridView1).BeginInit();
            ((ISupportInitialize)this.stationsDataGridView2).BeginInit();
            this.SuspendLayout();
            // 
            // exitButton
            // 
            this.exitButton.Cursor = Cursors.Hand;
            this.exitButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.exitButton.Location = new Point(570, 596);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new Size(75, 25);
            this.exitButton.TabIndex = 0;
            this.exitButton.Text = "Exit";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new EventHandler(this.exitButton_Click);
            // 
            // refStationsGroupBox
            // 
            this.refStationsGroupBox.Controls.Add(this.infoTextBox);
            this.refStationsGroupBox.Controls.Add(this.RTCMbGroupBox);
            this.refStationsGroupBox.Controls.Add(this.RTCMaGroupBox);
            this.refStationsGroupBox.Controls.Add(this.refreshbutton);
            this.refStationsGroupBox.Controls.Add(this.stationsDataGridView2);
            this.refStationsGroupBox.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.refStationsGroupBox.ForeColor = SystemColors.ActiveCaption;
            this.refStationsGroupBox.Location = new Point(12, 12);
            this.refStationsGroupBox.Name = "refStationsGroupBox";
            this.refStationsGroupBox.Size = new Size(655, 562);
            this.refStationsGroupBox.TabIndex = 2;
            this.refStationsGroupBox.TabStop = false;
            this.refStationsGroupBox.Text = "Reference Stations";
            // 
            // infoTextBox
            // 
            this.infoTextBox.BackColor = SystemColors.Control;
            this.infoTextBox.BorderStyle = BorderStyle.None;
            this.infoTextBox.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.infoTextBox.Location = new Point(373, 383);
            this.infoTextBox.MaxLength = 256;
            this.infoTextBox.Multiline = true;
            this.infoTextBox.Name = "infoTextBox";
            this.infoTextBox.ReadOnly = true;
            this.infoTextBox.Size = new Size(255, 40);
            this.infoTextBox.TabIndex = 4;
            // 
            // RTCMbGroupBox
            // 
            this.RTCMbGroupBox.Controls.Add(this.RTCMbSelectNoneRadioButton);
            this.RTCMbGroupBox.Controls.Add(this.RTCMbSelectAllRadioButton);
            this.RTCMbGroupBox.Location = new Point(194, 468);
            this.RTCMbGroupBox.Name = "RTCMbGroupBox";
            this.RTCMbGroupBox.Size = new Size(130, 77);
            this.RTCMbGroupBox.TabIndex = 3;
            this.RTCMbGroupBox.TabStop = false;
            this.RTCMbGroupBox.Text = "RTCMb Stations";
            // 
            // RTCMbSelectNoneRadioButton
            // 
            this.RTCMbSelectNoneRadioButton.AutoSize = true;
            this.RTCMbSelectNoneRadioButton.Cursor = Cursors.Hand;
            this.RTCMbSelectNoneRadioButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.RTCMbSelectNoneRadioButton.ForeColor = SystemColors.ControlText;
            this.RTCMbSelectNoneRadioButton.Location = new Point(19, 48);
            this.RTCMbSelectNoneRadioButton.Name = "RTCMbSelectNoneRadioButton";
            this.RTCMbSelectNoneRadioButton.Size = new Size(92, 18);
            this.RTCMbSelectNoneRadioButton.TabIndex = 1;
            this.RTCMbSelectNoneRadioButton.TabStop = true;
            this.RTCMbSelectNoneRadioButton.Text = "Select None";
            this.RTCMbSelectNoneRadioButton.UseVisualStyleBackColor = true;
            this.RTCMbSelectNoneRadioButton.CheckedChanged += new EventHandler(this.RTCMbSelectNoneRadioButton_CheckedChanged);
            // 
            // RTCMbSelectAllRadioButton
            // 
            this.RTCMbSelectAllRadioButton.AutoSize = true;
            this.RTCMbSelectAllRadioButton.Cursor = Cursors.Hand;
            this.RTCMbSelectAllRadioButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.RTCMbSelectAllRadioButton.ForeColor = SystemColors.ControlText;
            this.RTCMbSelectAllRadioButton.Location = new Point(19, 22);
            this.RTCMbSelectAllRadioButton.Name = "RTCMbSelectAllRadioButton";
            this.RTCMbSelectAllRadioButton.Size = new Size(75, 18);
            this.RTCMbSelectAllRadioButton.TabIndex = 0;
            this.RTCMbSelectAllRadioButton.TabStop = true;
            this.RTCMbSelectAllRadioButton.Text = "Select All";
            this.RTCMbSelectAllRadioButton.UseVisualStyleBackColor = true;
            this.RTCMbSelectAllRadioButton.CheckedChanged += new EventHandler(this.RTCMbSelectAllRadioButton_CheckedChanged);
            // 
            // RTCMaGroupBox
            // 
            this.RTCMaGroupBox.Controls.Add(this.RTCMaSelectNoneRadioButton);
            this.RTCMaGroupBox.Controls.Add(this.RTCMaSelectAllRadioButton);
            this.RTCMaGroupBox.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.RTCMaGroupBox.Location = new Point(21, 468);
            this.RTCMaGroupBox.Name = "RTCMaGroupBox";
            this.RTCMaGroupBox.Size = new Size(130, 77);
            this.RTCMaGroupBox.TabIndex = 2;
            this.RTCMaGroupBox.TabStop = false;
            this.RTCMaGroupBox.Text = "RTCMa Stations";
            // 
            // RTCMaSelectNoneRadioButton
            // 
            this.RTCMaSelectNoneRadioButton.AutoSize = true;
            this.RTCMaSelectNoneRadioButton.Cursor = Cursors.Hand;
            this.RTCMaSelectNoneRadioButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.RTCMaSelectNoneRadioButton.ForeColor = SystemColors.ControlText;
            this.RTCMaSelectNoneRadioButton.Location = new Point(16, 48);
            this.RTCMaSelectNoneRadioButton.Name = "RTCMaSelectNoneRadioButton";
            this.RTCMaSelectNoneRadioButton.Size = new Size(92, 18);
            this.RTCMaSelectNoneRadioButton.TabIndex = 1;
            this.RTCMaSelectNoneRadioButton.TabStop = true;
            this.RTCMaSelectNoneRadioButton.Text = "Select None";
            this.RTCMaSelectNoneRadioButton.UseVisualStyleBackColor = true;
            this.RTCMaSelectNoneRadioButton.CheckedChanged += new EventHandler(this.RTCMaSelectNoneRadioButton_CheckedChanged);
            // 
            // RTCMaSelectAllRadioButton
            // 
            this.RTCMaSelectAllRadioButton.AutoSize = true;
            this.RTCMaSelectAllRadioButton.Cursor = Cursors.Hand;
            this.RTCMaSelectAllRadioButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.RTCMaSelectAllRadioButton.ForeColor = SystemColors.ControlText;
            this.RTCMaSelectAllRadioButton.Location = new Point(16, 22);
            this.RTCMaSelectAllRadioButton.Name = "RTCMaSelectAllRadioButton";
            this.RTCMaSelectAllRadioButton.Size = new Size(75, 18);
            this.RTCMaSelectAllRadioButton.TabIndex = 0;
            this.RTCMaSelectAllRadioButton.TabStop = true;
            this.RTCMaSelectAllRadioButton.Text = "Select All";
            this.RTCMaSelectAllRadioButton.UseVisualStyleBackColor = true;
            this.RTCMaSelectAllRadioButton.CheckedChanged += new EventHandler(this.RTCMaSelectAllRadioButton_CheckedChanged);
            // 
            // refreshbutton
            // 
            this.refreshbutton.Cursor = Cursors.Hand;
            this.refreshbutton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.refreshbutton.ForeColor = SystemColors.ControlText;
            this.refreshbutton.Location = new Point(558, 490);
            this.refreshbutton.Name = "refreshbutton";
            this.refreshbutton.Size = new Size(75, 25);
            this.refreshbutton.TabIndex = 1;
            this.refreshbutton.Text = "Refresh";
            this.refreshbutton.UseVisualStyleBackColor = true;
            this.refreshbutton.Click += new EventHandler(this.refreshbutton_Click);
            // 
            // refTimer
            // 
            this.refTimer.Interval = 300;
            this.refTimer.Tick += new EventHandler(this.refTimer_Tick);
            // 
            // stationsDataGridView1
            // 
            this.stationsDataGridView1.AllowUserToAddRows = false;
            this.stationsDataGridView1.AllowUserToDeleteRows = false;
            this.stationsDataGridView1.AllowUserToResizeColumns = false;
            this.stationsDataGridView1.AllowUserToResizeRows = false;
            this.stationsDataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.stationsDataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.stationsDataGridView1.ColumnHeadersHeight = 30;
            this.stationsDataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3 });
            this.stationsDataGridView1.Cursor = Cursors.Hand;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.stationsDataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.stationsDataGridView1.Location = new Point(33, 34);
            this.stationsDataGridView1.MultiSelect = false;
            this.stationsDataGridView1.Name = "stationsDataGridView1";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.stationsDataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.stationsDataGridView1.RowHeadersWidth = 40;
            this.stationsDataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Window;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.InfoText;
            this.stationsDataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.stationsDataGridView1.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.stationsDataGridView1.RowTemplate.DefaultCellStyle.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.stationsDataGridView1.RowTemplate.Height = 25;
            this.stationsDataGridView1.RowTemplate.ReadOnly = true;
            this.stationsDataGridView1.RowTemplate.Resizable = DataGridViewTriState.False;
            this.stationsDataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.stationsDataGridView1.Size = new Size(303, 432);
            this.stationsDataGridView1.TabIndex = 1;
            this.stationsDataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.stationsDataGridView1_CellClick);
            // 
            // Column1
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle5.ForeColor = SystemColors.ControlText;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column1.HeaderText = "Station ID";
            this.Column1.MaxInputLength = 16;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Resizable = DataGridViewTriState.True;
            this.Column1.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle6.ForeColor = SystemColors.ControlText;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column2.HeaderText = "RTCMa";
            this.Column2.MaxInputLength = 8;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 80;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle7.ForeColor = SystemColors.ControlText;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle7;
            this.Column3.HeaderText = "RTCMb";
            this.Column3.MaxInputLength = 8;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = DataGridViewTriState.False;
            this.Column3.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 80;
            // 
            // stationsDataGridView2
            // 
            this.stationsDataGridView2.AllowUserToAddRows = false;
            this.stationsDataGridView2.AllowUserToDeleteRows = false;
            this.stationsDataGridView2.AllowUserToResizeColumns = false;
            this.stationsDataGridView2.AllowUserToResizeRows = false;
            this.stationsDataGridView2.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = SystemColors.Control;
            dataGridViewCellStyle8.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle8.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.True;
            this.stationsDataGridView2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.stationsDataGridView2.ColumnHeadersHeight = 30;
            this.stationsDataGridView2.Columns.AddRange(new DataGridViewColumn[] { this.Column4, this.Column5, this.Column6 });
            this.stationsDataGridView2.Cursor = Cursors.Hand;
            this.stationsDataGridView2.Location = new Point(330, 22);
            this.stationsDataGridView2.MultiSelect = false;
            this.stationsDataGridView2.Name = "stationsDataGridView2";
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = SystemColors.Control;
            dataGridViewCellStyle9.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle9.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = SystemColors.Window;
            dataGridViewCellStyle9.SelectionForeColor = SystemColors.WindowText;
            dataGridViewCellStyle9.WrapMode = DataGridViewTriState.True;
            this.stationsDataGridView2.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.stationsDataGridView2.RowHeadersWidth = 40;
            this.stationsDataGridView2.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle10.SelectionBackColor = SystemColors.Window;
            dataGridViewCellStyle10.SelectionForeColor = SystemColors.WindowText;
            this.stationsDataGridView2.RowsDefaultCellStyle = dataGridViewCellStyle10;
            this.stationsDataGridView2.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.stationsDataGridView2.Size = new Size(303, 432);
            this.stationsDataGridView2.TabIndex = 0;
            this.stationsDataGridView2.CellContentClick += new DataGridViewCellEventHandler(this.stationsDataGridView2_CellClick);
            // 
            // Column4
            // 
            this.Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle11.ForeColor = SystemColors.ControlText;
            this.Column4.DefaultCellStyle = dataGridViewCellStyle11;
            this.Column4.HeaderText = "Station ID";
            this.Column4.MaxInputLength = 16;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Resizable = DataGridViewTriState.False;
            this.Column4.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            this.Column5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle12.ForeColor = SystemColors.ControlText;
            this.Column5.DefaultCellStyle = dataGridViewCellStyle12;
            this.Column5.HeaderText = "RTCMa";
            this.Column5.MaxInputLength = 8;
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Resizable = DataGridViewTriState.False;
            this.Column5.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column5.Width = 80;
            // 
            // Column6
            // 
            this.Column6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle13.ForeColor = SystemColors.ControlText;
            this.Column6.DefaultCellStyle = dataGridViewCellStyle13;
            this.Column6.HeaderText = "RTCMb";
            this.Column6.MaxInputLength = 8;
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Resizable = DataGridViewTriState.False;
            this.Column6.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Column6.Width = 80;
            // 
            // RefStations
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(679, 644);
            this.Controls.Add(this.stationsDataGridView1);
            this.Controls.Add(this.refStationsGroupBox);
            this.Controls.Add(this.exitButton);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RefStations";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LORLERIX L-Band Control 2";
            this.FormClosing += new FormClosingEventHandler(this.RefStations_FormClosing);
            this.refStationsGroupBox.ResumeLayout(false);
            this.refStationsGroupBox.PerformLayout();
            this.RTCMbGroupBox.ResumeLayout(false);
            this.RTCMbGroupBox.PerformLayout();
            this.RTCMaGroupBox.ResumeLayout(false);
            this.RTCMaGroupBox.PerformLayout();
            ((ISupportInitialize)this.stationsDataGridView1).EndInit();
            ((ISupportInitialize)this.stationsDataGridView2).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adapts the grids to the configured receiver type once the designer layout exists. A Type
        /// matching neither check keeps the designer defaults.
        /// </summary>
        public RefStations()
        {
            this.InitializeComponent();
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                // In LBR mode both state columns can be toggled, so both get the tooltip, and the
                // info text box is not used.
                this.stationsDataGridView1.Columns[1].ToolTipText = this.selectionInfoText;
                this.stationsDataGridView1.Columns[2].HeaderText = "RTCMb";
                this.stationsDataGridView1.Columns[2].ToolTipText = this.selectionInfoText;
                this.stationsDataGridView2.Columns[1].ToolTipText = this.selectionInfoText;
                this.stationsDataGridView2.Columns[2].HeaderText = "RTCMb";
                this.stationsDataGridView2.Columns[2].ToolTipText = this.selectionInfoText;
                this.infoTextBox.Enabled = false;
                this.infoTextBox.Visible = false;
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                // In OEM mode only RTCMa can be toggled, so the RTCMb column header is blanked and
                // the RTCMb selection controls are hidden.
                this.stationsDataGridView1.Columns[2].HeaderText = "     ";
                this.stationsDataGridView1.Columns[1].ToolTipText = this.selectionInfoText;
                this.stationsDataGridView1.Columns[2].ToolTipText = null;
                this.stationsDataGridView2.Columns[2].HeaderText = "     ";
                this.stationsDataGridView2.Columns[1].ToolTipText = this.selectionInfoText;
                this.stationsDataGridView2.Columns[2].ToolTipText = null;
                this.RTCMbGroupBox.Visible = false;
                this.RTCMbSelectAllRadioButton.Visible = false;
                this.RTCMbSelectNoneRadioButton.Visible = false;
                this.infoTextBox.Enabled = true;
                this.infoTextBox.Visible = false;
                // Enabling and then stopping leaves the timer idle. It runs only after a click
                // toggle or a bulk selection starts it.
                this.refTimer.Enabled = true;
                this.refTimer.Stop();
                this.OEMStationSelect = 0;
                this.stationCount = 0;
                this.refStateChange = false;
            }
        }

        /// <summary>
        /// Receives parsed station data, possibly on another thread, and posts WriteToTextBox to
        /// the UI thread with BeginInvoke, passing Program.myParser as sender. A call that arrives
        /// already on the UI thread is not forwarded.
        /// </summary>
        public void OnParsedDataReady(object parser, ref ParsedInfoEventArgs e)
        {
            if (this.stationsDataGridView1.InvokeRequired)
            {
                Parser.TextBoxWriteHandler method = new Parser.TextBoxWriteHandler(this.WriteToTextBox);
                this.BeginInvoke(method, new object[] { Program.myParser, e });
            }
        }

        /// <summary>
        /// Stores the snapshot and rebuilds both grids from it: rows 0 to 19 go into grid 1 and
        /// rows 20 to 39 into grid 2, so referenceStations needs at least 40 rows and 3 columns.
        /// Clearing first keeps each grid at exactly 20 rows.
        /// </summary>
        public void WriteToTextBox(object sender, ref ParsedInfoEventArgs e)
        {
            this.stationsInfo = e;
            this.stationsDataGridView1.Rows.Clear();
            this.stationsDataGridView2.Rows.Clear();
            for (int i = 0; i < 20; i++)
            {
                this.stationsDataGridView1.Rows.Add(new object[] { this.stationsInfo.referenceStations[i, 0], this.stationsInfo.referenceStations[i, 1], this.stationsInfo.referenceStations[i, 2] });
            }
            for (int i = 20; i < 40; i++)
            {
                this.stationsDataGridView2.Rows.Add(new object[] { this.stationsInfo.referenceStations[i, 0], this.stationsInfo.referenceStations[i, 1], this.stationsInfo.referenceStations[i, 2] });
            }
        }

        /// <summary>
        /// Closing this way is a user close, so the cleanup in RefStations_FormClosing runs.
        /// </summary>
        private void exitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only sends the list request; nothing here updates the grids.
        /// </summary>
        private void refreshbutton_Click(object sender, EventArgs e)
        {
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                Program.myParser.sendMessage(Program.myLBR1.CLBRListReferenceStations);
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                Program.myParser.sendMessage(Program.myOEM.COEMGetRefList);
            }
        }

        /// <summary>
        /// The radio buttons act as push buttons. Each handler acts when Checked turns true and
        /// then clears it; that raises CheckedChanged again with Checked false, which is ignored,
        /// so the same button can be clicked again.
        /// </summary>
        private void RTCMaSelectAllRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RTCMaSelectAllRadioButton.Checked)
            {
                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                {
                    Program.myParser.sendMessage("svrs,RTCMa,all\r\n");
                }
                else if (Program.programConfig.Type.Contains("Thales OEM"))
                {
                    // For OEM the stations are changed one at a time. This starts a timer scan
                    // from station 0 with refStateChange true, so the first tick sends a change
                    // straight away.
                    this.OEMStationSelect = 1;
                    this.refStateChange = true;
                    this.stationCount = 0;
                    this.infoTextBox.Visible = true;
                    this.infoTextBox.Text = "Selecting All Stations......this will take a few seconds";
                    this.refTimer.Start();
                }
                this.RTCMaSelectAllRadioButton.Checked = false;
            }
        }

        private void RTCMaSelectNoneRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RTCMaSelectNoneRadioButton.Checked)
            {
                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                {
                    Program.myParser.sendMessage("svrs,RTCMa,none\r\n");
                }
                else if (Program.programConfig.Type.Contains("Thales OEM"))
                {
                    // Same scan as select-all, but mode 2 makes each tick look for stations whose
                    // RTCMa state is yes and send the disable form.
                    this.OEMStationSelect = 2;
                    this.refStateChange = true;
                    this.stationCount = 0;
                    this.infoTextBox.Visible = true;
                    this.infoTextBox.Text = "Deselecting Stations......this will take a few seconds";
                    this.refTimer.Start();
                }
                this.RTCMaSelectNoneRadioButton.Checked = false;
            }
        }

        /// <summary>
        /// Only the LBR configuration acts here, since the RTCMb controls are hidden in OEM mode.
        /// Checked is cleared unconditionally; setting an unchanged false raises no further event.
        /// </summary>
        private void RTCMbSelectAllRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RTCMbSelectAllRadioButton.Checked && Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                Program.myParser.sendMessage("svrs,RTCMb,all\r\n");
            }
            this.RTCMbSelectAllRadioButton.Checked = false;
        }

        private void RTCMbSelectNoneRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.RTCMbSelectNoneRadioButton.Checked && Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                Program.myParser.sendMessage("svrs,RTCMb,none\r\n");
            }
            this.RTCMbSelectNoneRadioButton.Checked = false;
        }

        /// <summary>
        /// Toggles one station's RTCMa (column 1) or RTCMb (column 2) in grid 1 by sending the
        /// opposite of the state held in stationsInfo, not the cell text. A state of no sends the
        /// enable command and yes sends the disable command. Any other value, a null state, a null
        /// ID or a row outside 0 to 19 sends nothing, and clicks on column 0 are ignored.
        /// </summary>
        private void stationsDataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.s = null;
            if (e.ColumnIndex == 1)
            {
                if (((e.RowIndex >= 0) && (e.RowIndex < 20)) && (this.stationsInfo.referenceStations[e.RowIndex, 0] != null))
                {
                    string rtcmaState = this.stationsInfo.referenceStations[e.RowIndex, 1];
                    if (rtcmaState != null)
                    {
                        // Any state other than no or yes returns here. Yes skips the else block
                        // and falls through to the disable branch below.
                        if (!(rtcmaState == "no"))
                        {
                            if (rtcmaState != "yes")
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (Program.programConfig.Type.Contains("Septentrio LBR"))
                            {
                                // Example: station ID 123 in the LBR configuration yields
                                // svrs,RTCMa,+123 followed by CR LF.
                                this.s = "svrs,RTCMa,+";
                                this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex, 0];
                                this.s = this.s + "\r\n";
                                Program.myParser.sendMessage(this.s);
                                return;
                            }
                            if (Program.programConfig.Type.Contains("Thales OEM"))
                            {
                                // The OEM command ends in ,1 to enable. calculateChecksum receives
                                // the text built so far, up to and including the asterisk, and its
                                // result is appended after it.
                                this.s = "$PRPS,DDR,M,0,";
                                this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex, 0];
                                this.s = this.s + ",1*";
                                this.s = this.s + Program.myParser.calculateChecksum(ref this.s);
                                this.s = this.s + "\r\n";
                                Program.myParser.sendMessage(this.s);
                                // After a single OEM toggle, a mode-0 tick 300 ms later re-queries
                                // the selected list so the snapshot can be refreshed.
                                this.OEMStationSelect = 0;
                                this.refTimer.Start();
                                return;
                            }
                            return;
                        }
                        // Reached only for yes, so the disable form is sent.
                        if (Program.programConfig.Type.Contains("Septentrio LBR"))
                        {
                            this.s = "svrs,RTCMa,-";
                            this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex, 0];
                            this.s = this.s + "\r\n";
                            Program.myParser.sendMessage(this.s);
                        }
                        else if (Program.programConfig.Type.Contains("Thales OEM"))
                        {
                            this.s = "$PRPS,DDR,M,0,";
                            this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex, 0];
                            this.s = this.s + ",0*";
                            this.s = this.s + Program.myParser.calculateChecksum(ref this.s);
                            this.s = this.s + "\r\n";
                            Program.myParser.sendMessage(this.s);
                            this.OEMStationSelect = 0;
                            this.refTimer.Start();
                        }
                    }
                }
            }
            else if (((e.ColumnIndex == 2) && ((e.RowIndex >= 0) && (e.RowIndex < 20))) && (this.stationsInfo.referenceStations[e.RowIndex, 0] != null))
            {
                // RTCMb toggles are sent only in the LBR configuration. In OEM mode this column is
                // blank and clicks on it send nothing.
                string rtcmbState = this.stationsInfo.referenceStations[e.RowIndex, 2];
                if (rtcmbState != null)
                {
                    if (!(rtcmbState == "no"))
                    {
                        if (rtcmbState != "yes")
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (Program.programConfig.Type.Contains("Septentrio LBR"))
                        {
                            this.s = "svrs,RTCMb,+";
                            this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex, 0];
                            this.s = this.s + "\r\n";
                            Program.myParser.sendMessage(this.s);
                        }
                        return;
                    }
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        this.s = "svrs,RTCMb,-";
                        this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex, 0];
                        this.s = this.s + "\r\n";
                        Program.myParser.sendMessage(this.s);
                    }
                }
            }
        }

        /// <summary>
        /// Same logic as stationsDataGridView1_CellClick, but for grid 2, which shows snapshot rows
        /// 20 to 39. Every lookup adds 20 to the clicked row index, so clicking row 0 acts on
        /// station row 20.
        /// </summary>
        private void stationsDataGridView2_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.s = null;
            if (e.ColumnIndex == 1)
            {
                // The range check is still 0 to 19 because it tests the grid row, not the snapshot
                // row.
                if (((e.RowIndex >= 0) && (e.RowIndex < 20)) && (this.stationsInfo.referenceStations[e.RowIndex + 20, 0] != null))
                {
                    string rtcmaState = this.stationsInfo.referenceStations[e.RowIndex + 20, 1];
                    if (rtcmaState != null)
                    {
                        if (!(rtcmaState == "no"))
                        {
                            if (rtcmaState != "yes")
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (Program.programConfig.Type.Contains("Septentrio LBR"))
                            {
                                this.s = "svrs,RTCMa,+";
                                this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex + 20, 0];
                                this.s = this.s + "\r\n";
                                Program.myParser.sendMessage(this.s);
                                return;
                            }
                            if (Program.programConfig.Type.Contains("Thales OEM"))
                            {
                                this.s = "$PRPS,DDR,M,0,";
                                this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex + 20, 0];
                                this.s = this.s + ",1*";
                                this.s = this.s + Program.myParser.calculateChecksum(ref this.s);
                                this.s = this.s + "\r\n";
                                Program.myParser.sendMessage(this.s);
                                this.OEMStationSelect = 0;
                                this.refTimer.Start();
                                return;
                            }
                            return;
                        }
                        if (Program.programConfig.Type.Contains("Septentrio LBR"))
                        {
                            this.s = "svrs,RTCMa,-";
                            this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex + 20, 0];
                            this.s = this.s + "\r\n";
                            Program.myParser.sendMessage(this.s);
                        }
                        else if (Program.programConfig.Type.Contains("Thales OEM"))
                        {
                            this.s = "$PRPS,DDR,M,0,";
                            this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex + 20, 0];
                            this.s = this.s + ",0*";
                            this.s = this.s + Program.myParser.calculateChecksum(ref this.s);
                            this.s = this.s + "\r\n";
                            Program.myParser.sendMessage(this.s);
                            this.OEMStationSelect = 0;
                            this.refTimer.Start();
                        }
                    }
                }
            }
            else if (((e.ColumnIndex == 2) && ((e.RowIndex >= 0) && (e.RowIndex < 20))) && (this.stationsInfo.referenceStations[e.RowIndex + 20, 0] != null))
            {
                string rtcmbState = this.stationsInfo.referenceStations[e.RowIndex + 20, 2];
                if (rtcmbState != null)
                {
                    if (!(rtcmbState == "no"))
                    {
                        if (rtcmbState != "yes")
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (Program.programConfig.Type.Contains("Septentrio LBR"))
                        {
                            this.s = "svrs,RTCMb,+";
                            this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex + 20, 0];
                            this.s = this.s + "\r\n";
                            Program.myParser.sendMessage(this.s);
                        }
                        return;
                    }
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        this.s = "svrs,RTCMb,-";
                        this.s = this.s + this.stationsInfo.referenceStations[e.RowIndex + 20, 0];
                        this.s = this.s + "\r\n";
                        Program.myParser.sendMessage(this.s);
                    }
                }
            }
        }

        /// <summary>
        /// Drives OEM follow-up work, one step per tick. Stopping first makes every tick one-shot,
        /// and each branch restarts the timer only when another step is due. Outside OEM mode the
        /// tick does nothing more.
        /// </summary>
        private void refTimer_Tick(object sender, EventArgs e)
        {
            this.refTimer.Stop();
            if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                switch (this.OEMStationSelect)
                {
                    case 0:
                        // Mode 0 sends a single re-query after a click toggle and does not restart
                        // the timer.
                        Program.myParser.sendMessage(Program.myOEM.COEMGetRefSelected);
                        break;

                    case 1:
                        // Select-all loop. With refStateChange true it skips stations whose RTCMa
                        // state is not no, sends the enable command for the first one that is,
                        // then waits. The next tick re-queries the selected list, and the tick
                        // after that rescans from the same stationCount. The scan moves past that
                        // station once the refreshed snapshot no longer shows no; otherwise the
                        // command is sent again.
                        while (this.stationCount < 40 && this.stationsInfo.referenceStations[this.stationCount, 0] != null)
                        {
                            if (this.refStateChange)
                            {
                                if (this.stationsInfo.referenceStations[this.stationCount, 1] != "no")
                                {
                                    this.stationCount++;
                                }
                                else
                                {
                                    // Example: with states yes, no, no and a null ID at row 3,
                                    // tick 1 skips row 0 and enables row 1, and tick 2 re-queries.
                                    // Tick 3 skips the now updated row 1 and enables row 2, and
                                    // tick 4 re-queries. Tick 5 reaches row 3 and finishes.
                                    this.s = "$PRPS,DDR,M,0,";
                                    this.s = this.s + this.stationsInfo.referenceStations[this.stationCount, 0];
                                    this.s = this.s + ",1*";
                                    this.s = this.s + Program.myParser.calculateChecksum(ref this.s);
                                    this.s = this.s + "\r\n";
                                    Program.myParser.sendMessage(this.s);
                                    // stationCount is not advanced here, so the same station is
                                    // checked again against the refreshed snapshot.
                                    this.refStateChange = false;
                                    this.refTimer.Start();
                                    break;
                                }
                            }
                            else
                            {
                                Program.myParser.sendMessage(Program.myOEM.COEMGetRefSelected);
                                this.refStateChange = true;
                                this.refTimer.Start();
                                break;
                            }
                        }
                        // The count test comes first so that index 40 is never read. If the loop
                        // broke to wait for the timer, neither condition holds and the message
                        // stays up.
                        if (this.stationCount == 40 || this.stationsInfo.referenceStations[this.stationCount, 0] == null)
                        {
                            this.infoTextBox.Visible = false;
                        }
                        break;

                    case 2:
                        // Deselect-all mirrors select-all: it skips stations whose state is not
                        // yes and sends the disable form for each one that is.
                        while (this.stationCount < 40 && this.stationsInfo.referenceStations[this.stationCount, 0] != null)
                        {
                            if (this.refStateChange)
                            {
                                if (this.stationsInfo.referenceStations[this.stationCount, 1] != "yes")
                                {
                                    this.stationCount++;
                                }
                                else
                                {
                                    this.s = "$PRPS,DDR,M,0,";
                                    this.s = this.s + this.stationsInfo.referenceStations[this.stationCount, 0];
                                    this.s = this.s + ",0*";
                                    this.s = this.s + Program.myParser.calculateChecksum(ref this.s);
                                    this.s = this.s + "\r\n";
                                    Program.myParser.sendMessage(this.s);
                                    this.refStateChange = false;
                                    this.refTimer.Start();
                                    break;
                                }
                            }
                            else
                            {
                                Program.myParser.sendMessage(Program.myOEM.COEMGetRefSelected);
                                this.refStateChange = true;
                                this.refTimer.Start();
                                break;
                            }
                        }
                        if (this.stationCount == 40 || this.stationsInfo.referenceStations[this.stationCount, 0] == null)
                        {
                            this.infoTextBox.Visible = false;
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Cleans up only when the user closes the form, including through the Exit button. Both
        /// receiver types detach OnParsedDataReady so no further data is posted to this form. Every
        /// control handler is then unhooked and the timer disposed before the main menu is shown
        /// again.
        /// </summary>
        private void RefStations_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((e.CloseReason == CloseReason.UserClosing))
            {
                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                {
                    Program.myLBR1.OnParsedDataReady -= new LBR1.ParsedDataHandler(this.OnParsedDataReady);
                    // In LBR mode, one save-settings command is sent on close rather than one
                    // after each toggle.
                    Program.myParser.sendMessage(Program.myLBR1.CLBRSaveSettings);
                }
                else if (Program.programConfig.Type.Contains("Thales OEM"))
                {
                    Program.myOEM.OnParsedDataReady -= new OEM.ParsedDataHandler(this.OnParsedDataReady);
                }
                this.RTCMbSelectNoneRadioButton.CheckedChanged -= new EventHandler(this.RTCMbSelectNoneRadioButton_CheckedChanged);
                this.RTCMbSelectAllRadioButton.CheckedChanged -= new EventHandler(this.RTCMbSelectAllRadioButton_CheckedChanged);
                this.RTCMaSelectNoneRadioButton.CheckedChanged -= new EventHandler(this.RTCMaSelectNoneRadioButton_CheckedChanged);
                this.RTCMaSelectAllRadioButton.CheckedChanged -= new EventHandler(this.RTCMaSelectAllRadioButton_CheckedChanged);
                this.stationsDataGridView1.CellContentClick -= new DataGridViewCellEventHandler(this.stationsDataGridView1_CellClick);
                this.stationsDataGridView2.CellContentClick -= new DataGridViewCellEventHandler(this.stationsDataGridView2_CellClick);
                this.refreshbutton.Click -= new EventHandler(this.refreshbutton_Click);
                // The Tick handler is removed and the timer disposed, so any bulk OEM operation
                // still running stops here.
                this.refTimer.Tick -= new EventHandler(this.refTimer_Tick);
                this.refTimer.Dispose();
                this.exitButton.Click -= new EventHandler(this.exitButton_Click);
                Program.menuIdent = null;
                Startup.mainMenu.Show();
            }
        }
    }
}
