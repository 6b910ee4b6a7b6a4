/*
 * Shows the main menu of the device-control tool, where each menu item opens one task window. A
 * click hides the menu and records the chosen window in the shared Program.menuIdent. It then
 * attaches that window's handler to the data-ready event of whichever device object matches the
 * configured device type, and sends an opening request through the shared parser so the reply
 * reaches the new window. A user close of this form unsubscribes the parser, closes the serial
 * port and exits the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace LBAND_Control
{
    public class MainMenu : Form
    {
        /// <summary>
        /// Holds designer-created components; it is only ever disposed here, and Dispose skips it
        /// while it is null.
        /// </summary>
        private IContainer components;
        private GroupBox mainMenuGroupBox;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem unitRegistrationToolStripMenuItem;
        private ToolStripMenuItem signalAndStatusInformationToolStripMenuItem;
        private ToolStripMenuItem satelliteBeamsToolStripMenuItem;
        private ToolStripMenuItem referenceStationsToolStripMenuItem;
        private ToolStripMenuItem serialCommsToolStripMenuItem;
        private ToolStripMenuItem uploadFirmwareToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem firmwareVersionsToolStripMenuItem;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out eight fixed 250x40 items stacked vertically, in the order they are added to
        /// mainMenuStrip, and wires each item's Click plus this form's FormClosing to the handlers
        /// below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LBAND_Control.MainMenu));
            this.mainMenuGroupBox = new System.Windows.Forms.GroupBox();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.firmwareVersionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unitRegistrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signalAndStatusInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.satelliteBeamsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.referenceStationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serialCommsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadFirmwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuGroupBox.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuGroupBox
            // 
            this.mainMenuGroupBox.Controls.Add(this.mainMenuStrip);
            this.mainMenuGroupBox.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainMenuGroupBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.mainMenuGroupBox.Location = new System.Drawing.Point(12, 12);
            this.mainMenuGroupBox.Name = "mainMenuGroupBox";
            this.mainMenuGroupBox.Padding = new System.Windows.Forms.Padding(1, 3, 1, 1);
            this.mainMenuGroupBox.Size = new System.Drawing.Size(304, 358);
            this.mainMenuGroupBox.TabIndex = 7;
            this.mainMenuGroupBox.TabStop = false;
            this.mainMenuGroupBox.Text = "Main Menu";
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.AutoSize = false;
            this.mainMenuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.mainMenuStrip.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firmwareVersionsToolStripMenuItem,
            this.unitRegistrationToolStripMenuItem,
            this.signalAndStatusInformationToolStripMenuItem,
            this.satelliteBeamsToolStripMenuItem,
            this.referenceStationsToolStripMenuItem,
            this.serialCommsToolStripMenuItem,
            this.uploadFirmwareToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.mainMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.mainMenuStrip.Location = new System.Drawing.Point(19, 19);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(265, 326);
            this.mainMenuStrip.TabIndex = 0;
            this.mainMenuStrip.TabStop = true;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // firmwareVersionsToolStripMenuItem
            // 
            this.firmwareVersionsToolStripMenuItem.AutoSize = false;
            this.firmwareVersionsToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.firmwareVersionsToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.firmwareVersionsToolStripMenuItem.Name = "firmwareVersionsToolStripMenuItem";
            this.firmwareVersionsToolStripMenuItem.Size = new System.Drawing.Size(250, 40);
            this.firmwareVersionsToolStripMenuItem.Text = "Firmware Versions";
            this.firmwareVersionsToolStripMenuItem.Click += new System.EventHandler(this.firmwareVersionsToolStripMenuItem_Click);
            // 
            // unitRegistrationToolStripMenuItem
            // 
            this.unitRegistrationToolStripMenuItem.AutoSize = false;
            this.unitRegistrationToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.unitRegistrationToolStripMenuItem.Name = "unitRegistrationToolStripMenuItem";
            this.unitRegistrationToolStripMenuItem.Size = new System.Drawing.Size(250, 40);
            this.unitRegistrationToolStripMenuItem.Text = "Unit Registration";
            this.unitRegistrationToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.unitRegistrationToolStripMenuItem.Click += new System.EventHandler(this.unitRegistrationToolStripMenuItem_Click);
            // 
            // signalAndStatusInformationToolStripMenuItem
            // 
            this.signalAndStatusInformationToolStripMenuItem.AutoSize = false;
            this.signalAndStatusInformationToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.signalAndStatusInformationToolStripMenuItem.Name = "signalAndStatusInformationToolStripMenuItem";
            this.signalAndStatusInformationToolStripMenuItem.Size = new System.Drawing.Size(250, 40);
            this.signalAndStatusInformationToolStripMenuItem.Text = "Signal and Status Information";
            this.signalAndStatusInformationToolStripMenuItem.Click += new System.EventHandler(this.signalAndStatusInformationToolStripMenuItem_Click);
            // 
            // satelliteBeamsToolStripMenuItem
            // 
            this.satelliteBeamsToolStripMenuItem.AutoSize = false;
            this.satelliteBeamsToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.satelliteBeamsToolStripMenuItem.Name = "satelliteBeamsToolStripMenuItem";
            this.satelliteBeamsToolStripMenuItem.Size = new System.Drawing.Size(250, 40);
            this.satelliteBeamsToolStripMenuItem.Text = "Satellite Beams";
            this.satelliteBeamsToolStripMenuItem.Click += new System.EventHandler(this.satelliteBeamsToolStripMenuItem_Click);
            // 
            // referenceStationsToolStripMenuItem
            // 
            this.referenceStationsToolStripMenuItem.AutoSize = false;
            this.referenceStationsToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.referenceStationsToolStripMenuItem.Name = "referenceStationsToolStripMenuItem";
            this.referenceStationsToolStripMenuItem.Size = new System.Drawing.Size(250, 40);
            this.referenceStationsToolStripMenuItem.Text = "Reference Stations";
            this.referenceStationsToolStripMenuItem.Click += new System.EventHandler(this.referenceStationsToolStripMenuItem_Click);
            // 
            // serialCommsToolStripMenuItem
            // 
            this.serialCommsToolStripMenuItem.AutoSize = false;
            this.serialCommsToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.serialCommsToolStripMenuItem.Name = "serialCommsToolStripMenuItem";
            this.serialCommsToolStripMenuItem.Size = new System.Drawing.Size(250, 40);
            this.serialCommsToolStripMenuItem.Text = "Serial Comms";
            this.serialCommsToolStripMenuItem.Click += new System.EventHandler(this.serialCommsToolStripMenuItem_Click);
            // 
            // uploadFirmwareToolStripMenuItem
            // 
            this.uploadFirmwareToolStripMenuItem.AutoSize = false;
            this.uploadFirmwareToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uploadFirmwareToolStripMenuItem.Name = "uploadFirmwareToolStripMenuItem";
            this.uploadFirmwareToolStripMenuItem.Size = new System.Drawing.Size(250, 40);
            this.uploadFirmwareToolStripMenuItem.Text = "Upload Firmware";
            this.uploadFirmwareToolStripMenuItem.Click += new System.EventHandler(this.uploadFirmwareToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.AutoSize = false;
            this.exitToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(250, 40);
            this.exitToolStripMenuItem.Text = "Close";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // MainMenu
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(328, 382);
            this.Controls.Add(this.mainMenuGroupBox);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.Desktop;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LORLERIX L-Band Control 2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainMenu_FormClosing);
            this.mainMenuGroupBox.ResumeLayout(false);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// The form is usable only once InitializeComponent has built and wired the menu.
        /// </summary>
        public MainMenu()
        {
            InitializeComponent();
        }
        
        // Event handler for clicking 'Firmware Versions' button
        private void firmwareVersionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hide keeps the form alive instead of closing it; Close would raise
            // MainMenu_FormClosing with a user reason and shut the whole application down.
            this.Hide();
            FWVersions fwvers = new FWVersions();
            fwvers.Show();
            // Set before any request goes out, so code reading Program.menuIdent sees the new
            // window as the active one when replies come back.
            Program.menuIdent = "firmwareVersions";
            // Contains is a substring test, and this branch is checked first, so a type string
            // holding both names takes it; a type matching neither opens the window with no
            // handler attached and no request sent.
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                // The handler is attached before the request is sent, so the window is already
                // listening when the reply is parsed.
                Program.myLBR1.OnParsedDataReady += fwvers.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetIdentification);
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                Program.myOEM.OnParsedDataReady += fwvers.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myOEM.COEMGetFWVersions);
            }
            
        }

        // Event handler for clicking 'Unit Registration' button
        private void unitRegistrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Hide();
            UnitReg ureg = new UnitReg();
            ureg.Show();
            Program.menuIdent = "unitRegistration";
            
            // Same pattern as the firmware item: pick the device object by configured type,
            // subscribe the window, then ask for the subscription data.
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {                
                Program.myLBR1.OnParsedDataReady += ureg.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetSubscription);
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                Program.myOEM.OnParsedDataReady += ureg.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myOEM.COEMGetSubscription);
            }
        }

        // Event handler for clicking 'Signal and Status Information' button
        private void signalAndStatusInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Hide();
            Status stat = new Status();
            stat.Show();
            Program.menuIdent = "signalStatus";

            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                Program.myLBR1.OnParsedDataReady += stat.OnParsedDataReady;
                // The request names the parser's own connection, so a descriptor written as D
                // gives "sdio,D,,+ASCIIDisplay" followed by CR LF.
                String stringToSend = "sdio," + Program.myParser.ConnectionDescriptor + ",,+ASCIIDisplay\r\n";
                Program.myParser.sendMessage(stringToSend);
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {                
                Program.myOEM.OnParsedDataReady += stat.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myOEM.COEMGetSignalStatus);
            }
                
        }

        // Event handler for clicking 'Satellite Beams' button
        private void satelliteBeamsToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            this.Hide();
            Beams beams = new Beams();
            beams.Show();
            Program.menuIdent = "satelliteBeams";
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {                
                Program.myLBR1.OnParsedDataReady += beams.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myLBR1.CLBRListLBandBeams);
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {                
                Program.myOEM.OnParsedDataReady += beams.OnParsedDataReady;
                // The base command gets the argument "01" and a '*'; the checksum is computed on
                // that text and appended, then CR LF ends the line, so the checksum never covers
                // the line ending.
                String strToSend = Program.myOEM.COEMGetChannelData;
                strToSend += "01*";
                strToSend += Program.myParser.calculateChecksum(ref strToSend);
                strToSend += "\r\n";
                Program.myParser.sendMessage(strToSend);
            }            
        }

        // Event handler for clicking 'Reference Stations' button
        private void referenceStationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Hide();
            RefStations refS = new RefStations();
            refS.Show();
            Program.menuIdent = "refStations";
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                Program.myLBR1.OnParsedDataReady += refS.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myLBR1.CLBRListReferenceStations);
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                Program.myOEM.OnParsedDataReady += refS.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myOEM.COEMGetRefList);
            }
                     
        }

        // Event handler for clicking 'Serial Comms' button
        private void serialCommsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Hide();
            SerialComms sc = new SerialComms();
            sc.Show();
            Program.menuIdent = "serialComms";
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                Program.myLBR1.OnParsedDataReady += sc.OnParsedDataReady;
                Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                Program.myOEM.OnParsedDataReady += sc.OnParsedDataReady;
                // Built the same way as the channel-data request, but with the argument "0,R"
                // before the '*' and checksum.
                String strToSend = Program.myOEM.COEMGetComSettings;                
                strToSend += "0,R*";
                strToSend += Program.myParser.calculateChecksum(ref strToSend);
                strToSend += "\r\n";
                Program.myParser.sendMessage(strToSend);
            }
                        
        }

        // Event handler for clicking 'Upload Firmware' button
        private void uploadFirmwareToolStripMenuItem_Click(object sender, EventArgs e)
        {   
            // No request is sent here; the window only listens on the boot-loader event of the
            // matching device object and drives the upload itself.
            this.Hide();
            FwUpload fwu = new FwUpload();
            fwu.Show();
            Program.menuIdent = "FWUpload";
            if (Program.programConfig.Type.Contains("Septentrio LBR"))            
                Program.myLBR1.OnBootLoaderDataReady += fwu.OnBootLoaderDataReady;            
            else if (Program.programConfig.Type.Contains("Thales OEM"))            
                Program.myOEM.OnBootLoaderDataReady += fwu.OnBootLoaderDataReady;
            
                               
        }

        // Event handler for clicking 'Close' button
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through MainMenu_FormClosing like a title-bar close, so the same shutdown steps
            // run.
            this.Close();
        }

        // Event handler for form closing action
        private void MainMenu_FormClosing(object sender, FormClosingEventArgs e)
        {            
            // Only user-initiated closes run the shutdown; closes with other reasons, such as the
            // ApplicationExitCall raised by the Application.Exit call below, skip it, so it does
            // not run twice.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // The parser is unsubscribed before the port is closed, and Application.Exit comes
                // last so that hidden task windows close too.
                Program.myParser.Unsubscribe();
                Program.myPC.ClosePort(Program.myPC.serialPort);
                Application.Exit();
            }
        }
    }
}
