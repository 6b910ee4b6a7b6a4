using System;
using System.Windows.Forms;

namespace LBAND_Control
{
    /// <summary>
    /// 
    /// The SerialComms class provides all methods to configure and monitor the 3
    /// serial communications ports defined and supported by the Septentrio LBR-2200E.
    /// 
    /// </summary>
    public partial class SerialComms : Form
    {
        //**********************************************//
        //****                                      ****//
        //****     PRIVATE CLASS FIELDS             ****//
        //****                                      ****//
        //**********************************************//
        #region CLASS FIELDS

        private string baudIndex; /* LD3/LD3S: baud = 1200, 2400, 4800, 9600 = 3,4,5,6 -> 19200, 38400 = 7,8 */
        private string opMode; /* none, RTCMa, NMEA, TEST -> 0,1,2,4 */
        private string command; /* Command string to be sent to the receiver. */
        private ParsedInfoEventArgs portInfo = new ParsedInfoEventArgs(); /* Parsed data info from the event handler. */

        #endregion

        //**********************************************//
        //****                                      ****//
        //****     PUBLIC CLASS CONSTRUCTORS        ****//
        //****                                      ****//
        //**********************************************//
        #region CLASS CONSTRUCTORS

        /// <summary>
        /// 
        /// SerialComms constructor function called each time the form is displayed.
        /// 
        /// </summary>
        public SerialComms()
        {
            InitializeComponent();

            /* Configure menu for either the Septentrio LBR-2200E or the Thales L-band OEM receiver. */
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                /* If connected to the first serial port on the LBR-2200E disable access to its configuration. */
                if (Program.myParser.ConnectionDescriptor == "SER1")
                {
                    baud1ComboBox.Enabled = false;
                    format1ComboBox.Enabled = false;
                    input1ComboBox.Enabled = false;
                }
                /* If connected to the second serial port on the LBR-2200E disable access to its configuration. */
                else if (Program.myParser.ConnectionDescriptor == "SER2")
                {
                    baud2ComboBox.Enabled = false;
                    format2ComboBox.Enabled = false;
                    input2ComboBox.Enabled = false;
                }
                /* If connected to the third serial port on the LBR-2200E disable access to its configuration. */
                else if (Program.myParser.ConnectionDescriptor == "SER3")
                {
                    baud3ComboBox.Enabled = false;
                    format3ComboBox.Enabled = false;
                    input3ComboBox.Enabled = false;
                }
            }
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                /* OEM does not have a 3rd serial port so disable its controls and the
                   SBF type selection on the menu. */
                baud3ComboBox.Enabled = false;
                format3ComboBox.Enabled = false;
                input3ComboBox.Enabled = false;
                output3ComboBox.Enabled = false;
                checkedListBox1.Enabled = false;
                checkedListBox1.Visible = false;
                SBFLabel.Visible = false;

                /* On the Thales OEM unit there are only 2 serial ports, both supporting
                   baud rates from 1200 to 38400. */
                baud1ComboBox.Items.Clear();
                // The OEM lists stop at 38400. Every item offered here has a case in the baud
                // index switches, so no index is left unset.
                baud1ComboBox.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400"});
                baud2ComboBox.Items.Clear();
                baud2ComboBox.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400"});

                // These lists hold only the modes the OEM switches can translate. Any other entry
                // would leave opMode unchanged.
                input1ComboBox.Items.Clear();
                input1ComboBox.Items.AddRange(new object[] { "none", "NMEA"});
                output1ComboBox.Items.Clear();
                output1ComboBox.Items.AddRange(new object[] { "none", "RTCMa" });
                input2ComboBox.Items.Clear();
                input2ComboBox.Items.AddRange(new object[] { "none" });
                output2ComboBox.Items.Clear();
                output2ComboBox.Items.AddRange(new object[] { "none", "TEST" });
            }
        }

        #endregion

        //**********************************************//
        //****                                      ****//
        //****     PUBLIC CLASS METHODS             ****//
        //****                                      ****//
        //**********************************************//
        #region CLASS METHODS

        /// <summary>
        /// 
        /// SerialComms class event handler to update the menu with current
        /// data displayed in the message log.
        /// 
        /// </summary>
        public void OnParsedDataReady(object parser, ref ParsedInfoEventArgs e)
        {
            // Work is only queued when called off the UI thread. A call made on the UI thread does
            // nothing, so the parser event is expected to be raised from a worker thread.
            if (baud1ComboBox.InvokeRequired)
            {
                Parser.TextBoxWriteHandler writer = new Parser.TextBoxWriteHandler(WriteToTextBox);
                // BeginInvoke does not wait, so the parser thread never blocks on the UI. The
                // event arguments are handed over as they are, not copied.
                this.BeginInvoke(writer, new object[] { Program.myParser, e });
            }
        }

        /// <summary>
        /// The WriteToTextBox method below handles the user menu updates to the
        /// form controls using an main thread execution function pointer.
        /// 
        /// The delegate defined in the Parser class which is the parent class for
        /// both LBR1 and OEM classes.
        /// 
        /// </summary>
        public void WriteToTextBox(object sender, ref ParsedInfoEventArgs e)
        {
            // Kept so the change handlers below can compare a selection with the receiver's last
            // reported setting. Until the first report arrives, the handlers compare against the
            // initial empty arguments, so they depend on whatever portSettings holds in a fresh
            // ParsedInfoEventArgs.
            portInfo = e;

            /* If connected to the Septentrio LBR-2200E, update the menu with current
               port configuration settings and the enabled SBF block types. */
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                // Setting Text on a drop-down list selects the matching item, and that raises
                // SelectedIndexChanged. The handlers then see a selection equal to portSettings,
                // because portInfo was assigned first, and send nothing. Moving the portInfo
                // assignment below these lines would make every report echo commands back to the
                // receiver.
                baud1ComboBox.Text = e.portSettings[0, 0];
                format1ComboBox.Text = e.portSettings[0, 1];
                input1ComboBox.Text = e.portSettings[0, 2];
                output1ComboBox.Text = e.portSettings[0, 3];
                baud2ComboBox.Text = e.portSettings[1, 0];
                format2ComboBox.Text = e.portSettings[1, 1];
                input2ComboBox.Text = e.portSettings[1, 2];
                output2ComboBox.Text = e.portSettings[1, 3];
                baud3ComboBox.Text = e.portSettings[2, 0];
                format3ComboBox.Text = e.portSettings[2, 1];
                input3ComboBox.Text = e.portSettings[2, 2];
                output3ComboBox.Text = e.portSettings[2, 3];
                // The four items sit in the same order as the Designer list: receiver status,
                // tracker status, decoder status, messages. Reordering either list breaks this
                // mapping and the name-to-index switch in checkedListBox1_SelectedIndexChanged.
                checkedListBox1.SetItemChecked(0, e.lbandReceiverStatus ? true : false);
                checkedListBox1.SetItemChecked(1, e.lbandTrackerStatus ? true : false);
                checkedListBox1.SetItemChecked(2, e.lorlerixDecoderStatus ? true : false);
                checkedListBox1.SetItemChecked(3, e.lorlerixMessages ? true : false);
            }
            /* If connected to the Thales L-band OEM, update the menu with 
               current port configuration settings. Note that the OEM does not
               provide SBF Blocks so no SBF type configuration is possible. */
            else if (Program.programConfig.Type.Contains("Thales OEM"))
            {
                baud1ComboBox.Text = e.portSettings[0, 0];
                format1ComboBox.Text = e.portSettings[0, 1];
                input1ComboBox.Text = e.portSettings[0, 2];
                output1ComboBox.Text = e.portSettings[0, 3];
                baud2ComboBox.Text = e.portSettings[1, 0];
                format2ComboBox.Text = e.portSettings[1, 1];
                input2ComboBox.Text = e.portSettings[1, 2];
                output2ComboBox.Text = e.portSettings[1, 3];
            }
        }

        #endregion

        /// <summary>
        /// 
        /// SerialComms Form control action event handler to close the form and
        /// return to the main menu.
        /// 
        /// </summary>
        private void exitButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to restore the default serial
        /// port configuration.
        /// 
        /// SEPTENTRIO LBR-2200E:
        /// When connected on SER1 the commands below set port 2 and port 3 to a known
        /// state and set port 1 to command input with SBF output.
        /// 
        /// THALES OEM:
        /// The commands below set port 1 and port 2 to a known state.
        /// 
        /// </summary>
        private void restoreDefaultsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // This handler acts only on the transition to checked. While the box stays checked,
            // every combo handler is blocked, so the SetItemChecked and configuration replies here
            // cannot trigger further sends. Unchecking it sends nothing.
            if (restoreDefaultsCheckBox.Checked)
            {
                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                {
                    /* If connected to SER1 on LBR-2200E set the serial port configurations to
                       known defaults. */
                    if (Program.myParser.ConnectionDescriptor == "SER1")
                    {
                        /* Check all 4 SBF block types. */
                        checkedListBox1.SetItemChecked(0, true);
                        checkedListBox1.SetItemChecked(1, true);
                        checkedListBox1.SetItemChecked(2, true);
                        checkedListBox1.SetItemChecked(3, true);
                        // The SER1 controls are disabled so the connection port cannot be
                        // reconfigured while the defaults are applied.
                        baud1ComboBox.Enabled = false;
                        format1ComboBox.Enabled = false;
                        input1ComboBox.Enabled = false;

                        // Ports 2 and 3 are set before SER1, and SER1 is changed last. This is the
                        // port the commands travel over.
                        command = "sdio,SER2,NMEA,RTCMa\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        command = "scs,SER2,baud9600,bits8,No,bit1,none\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        command = "sdio,SER3,NMEA,RTCMb\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        command = "scs,SER3,baud9600,bits8,No,bit1,none\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        /* Port 1 is set to ASCII command input and SBF block output. */
                        command = "sdio,SER1,CMD,SBF\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        /* All SBF types are to be turned on for the class. */
                        command = "sso,Stream1,SER1,LBandReceiverStatus+LBandTrackerStatus+LorlerixDecoderStatus+LorlerixMessages,OnChange\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        /* After setting all parameters get the current configuration to be displayed. */
                        command = Program.myLBR1.CLBRGetComSettings;
                        Program.myParser.sendMessage(command);
                    }
                }
                else if (Program.programConfig.Type.Contains("Thales OEM"))
                {
                    /* Set Port 1 to 9600 baud with NMEA input and RTCMa output. */
                    command = "$PRPS,DDP,0,R,2,6,4*";
                    command += Program.myParser.calculateChecksum(ref command);
                    command += "\r\n";
                    Program.myParser.sendMessage(command);
                    System.Threading.Thread.Sleep(100);
                    command = "$PRPS,DDP,0,T,1,6,4*";
                    command += Program.myParser.calculateChecksum(ref command);
                    command += "\r\n";
                    Program.myParser.sendMessage(command);
                    System.Threading.Thread.Sleep(100);

                    /* Set Port 2 to 9600 baud with no input and TEST output. */
                    command = "$PRPS,DDP,";
                    command += "1,R,0,6,4*";
                    command += Program.myParser.calculateChecksum(ref command);
                    command += "\r\n";
                    Program.myParser.sendMessage(command);
                    System.Threading.Thread.Sleep(100);
                    command = "$PRPS,DDP,";
                    command += "1,T,4,6,4*";
                    command += Program.myParser.calculateChecksum(ref command);
                    command += "\r\n";
                    Program.myParser.sendMessage(command);
                    System.Threading.Thread.Sleep(100);

                    /* Get the current configuration to be displayed */
                    command = Program.myOEM.COEMGetComSettings;
                    command += "0,R*";
                    command += Program.myParser.calculateChecksum(ref command);
                    command += "\r\n";
                    Program.myParser.sendMessage(command);
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the baud rate setting 
        /// on the 1st serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 (LBR-2200E Only)
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "scs,SER1,baudxxxxxx,bits8,No,bit1,none"
        /// 
        /// THALES OEM Menu Commands are:
        /// 
        /// Port 1 is COM1:
        /// $PRPS,DDP,0,R,opmode,baud,4*<hex-chk>
        /// $PRPS,DDP,0,T,opmode,baud,4*<hex-chk> 
        /// 
        /// Baud For OEM 1 can be the index numbers:
        /// 
        /// 1200 -> 3, 2400 -> 4, 4800 -> 5, 9600 -> 6, 19200 -> 7, 38400 -> 8
        ///          
        /// </summary>
        private void baud1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            /* Is the menu being initialized to default settings? */
            if (!restoreDefaultsCheckBox.Checked)
            {
                /* Is the selection different than the current setting? */
                if ((string)baud1ComboBox.SelectedItem != portInfo.portSettings[0, 0])
                {
                    /* Are we connected to a Septentrio LBR-2200E? */
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        command = "scs,SER1,baud";
                        command += (string)baud1ComboBox.SelectedItem;
                        command += ",bits8,No,bit1,none\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        // The configuration is read back so the menu shows what the receiver
                        // actually accepted.
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                    /* Are we connected to a Thales L-Band OEM? */
                    else if (Program.programConfig.Type.Contains("Thales OEM"))
                    {
                        /* First the menu selection value must be converted to the appropriate
                           index number the OEM accepts. */
                        switch ((string)baud1ComboBox.SelectedItem)
                        {
                            // The OEM takes a baud index, not a rate, so a 1200 selection sends 3
                            // and a 38400 selection sends 8. A rate with no case leaves baudIndex
                            // at its previous value, or null if none was ever set.
                            case "1200": baudIndex = "3,"; break;
                            case "2400": baudIndex = "4,"; break;
                            case "4800": baudIndex = "5,"; break;
                            case "9600": baudIndex = "6,"; break;
                            case "19200": baudIndex = "7,"; break;
                            case "38400": baudIndex = "8,"; break;
                        }

                        // The R and T commands each carry both mode and baud, so changing the rate
                        // resends both. The current input and output modes are read from the last
                        // report to keep them unchanged.
                        switch (portInfo.portSettings[0, 2])
                        {
                            case "none": opMode = "0,"; break;
                            case "NMEA": opMode = "2,"; break;
                            // Any unrecognised input mode on port 1 is sent as NMEA (2).
                            default: opMode = "2,"; break;
                        }
                        // Worked example for 9600 with NMEA input: "$PRPS,DDP,0,R,2,6,4*" followed
                        // by the checksum and CRLF.
                        command = "$PRPS,DDP,0,R,";
                        command += opMode;
                        command += baudIndex;
                        command += "4*";
                        // The checksum is computed over the text built so far, up to and including
                        // the '*'. It must be appended after the '*' and before CRLF.
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        // The 100 ms pause spaces consecutive commands to the receiver. Every send
                        // sequence in this class follows the same pattern.
                        System.Threading.Thread.Sleep(100);

                        switch (portInfo.portSettings[0, 3])
                        {
                            case "none": opMode = "0,"; break;
                            case "RTCMa": opMode = "1,"; break;
                            // Any unrecognised output mode on port 1 is sent as RTCMa (1).
                            default: opMode = "1,"; break;
                        }

                        command = "$PRPS,DDP,0,T,";
                        command += opMode;
                        command += baudIndex;
                        command += "4*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        // The query always asks about port 0 with "0,R", whatever port was
                        // changed. The reply refreshes the whole menu through WriteToTextBox.
                        command = Program.myOEM.COEMGetComSettings;
                        command += "0,R*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the baud rate setting 
        /// on the 2nd serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "scs,SER2,baudxxxxxx,bits8,No,bit1,none"
        /// 
        /// THALES OEM Menu Commands are:
        /// 
        /// Port 2 is COM2:
        /// $PRPS,DDP,1,R,opmode,baud,4*<hex-chk>
        /// $PRPS,DDP,1,T,opmode,baud,4*<hex-chk>
        /// 
        /// Baud For OEM 2 can be the index numbers:
        /// 
        /// 1200 -> 3, 2400 -> 4, 4800 -> 5, 9600 -> 6, 19200 -> 7, 38400 -> 8
        /// 
        /// </summary>
        private void baud2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!restoreDefaultsCheckBox.Checked)
            {
                if ((string)baud2ComboBox.SelectedItem != portInfo.portSettings[1, 0])
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        command = "scs,SER2,baud";
                        command += (string)baud2ComboBox.SelectedItem;
                        command += ",bits8,No,bit1,none\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                    else if (Program.programConfig.Type.Contains("Thales OEM"))
                    {
                        switch ((string)baud2ComboBox.SelectedItem)
                        {
                            case "1200": baudIndex = "3,"; break;
                            case "2400": baudIndex = "4,"; break;
                            case "4800": baudIndex = "5,"; break;
                            case "9600": baudIndex = "6,"; break;
                            case "19200": baudIndex = "7,"; break;
                            case "38400": baudIndex = "8,"; break;
                        }

                        switch (portInfo.portSettings[1, 2])
                        {
                            case "none": opMode = "0,"; break;
                            case "NMEA": opMode = "2,"; break;
                            // Unlike port 1, an unrecognised input mode on port 2 is sent as none
                            // (0). This matches the only item the OEM list offers for that port.
                            default: opMode = "0,"; break;
                        }
                        command = "$PRPS,DDP,1,R,";
                        command += opMode;
                        command += baudIndex;
                        command += "4*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        switch (portInfo.portSettings[1, 3])
                        {
                            case "none": opMode = "0,"; break;
                            case "TEST": opMode = "4,"; break;
                            // An unrecognised output mode on port 2 is sent as TEST (4).
                            default: opMode = "4,"; break;
                        }

                        command = "$PRPS,DDP,1,T,";
                        command += opMode;
                        command += baudIndex;
                        command += "4*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        command = Program.myOEM.COEMGetComSettings;
                        command += "0,R*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the baud rate setting 
        /// on the 3rd serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "scs,SER3,baudxxxxxx,bits8,No,bit1,none"
        /// 
        /// THALES OEM:
        /// 
        /// The OEM has no 3rd serial port so this ability is not possible.
        /// 
        /// </summary>
        private void baud3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!restoreDefaultsCheckBox.Checked)
            {
                if ((string)baud3ComboBox.SelectedItem != portInfo.portSettings[2, 0])
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        command = "scs,SER3,baud";
                        command += (string)baud3ComboBox.SelectedItem;
                        command += ",bits8,No,bit1,none\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the input mode setting 
        /// on the 1st serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// none, CMD, NMEA
        /// 
        /// CMD = ASCII Command Input
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "sdio,SER1,inputmode,,\r\n"
        /// 
        /// THALES OEM Menu Commands are:
        /// 
        /// Port 1 is COM1:
        /// $PRPS,DDP,0,R,opmode,baud,4*<hex-chk>
        /// 
        /// Op Mode For OEM 1 can be the index numbers:
        /// 
        /// none = 0, NMEA = 2
        /// 
        /// </summary>
        private void input1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!restoreDefaultsCheckBox.Checked)
            {
                if ((string)input1ComboBox.SelectedItem != portInfo.portSettings[0, 2])
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        // The empty trailing fields leave the output mode unchanged on the
                        // receiver. Worked example: "sdio,SER1,NMEA,,\r\n".
                        command = "sdio,SER1,";
                        command += (string)input1ComboBox.SelectedItem;
                        command += ",,\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                    else if (Program.programConfig.Type.Contains("Thales OEM"))
                    {
                        switch ((string)input1ComboBox.SelectedItem)
                        {
                            case "none": opMode = "0,"; break;
                            case "NMEA": opMode = "2,"; break;
                        }
                        
                        // For a mode change, the baud rate is taken from the last report rather
                        // than from the combo box. Only the R (input) command is resent, so the
                        // output mode stays untouched.
                        switch (portInfo.portSettings[0, 0])
                        {
                            case "1200": baudIndex = "3,"; break;
                            case "2400": baudIndex = "4,"; break;
                            case "4800": baudIndex = "5,"; break;
                            case "9600": baudIndex = "6,"; break;
                            case "19200": baudIndex = "7,"; break;
                            case "38400": baudIndex = "8,"; break;
                        }

                        command = "$PRPS,DDP,0,R,";
                        command += opMode;
                        command += baudIndex;
                        command += "4*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        command = Program.myOEM.COEMGetComSettings;
                        command += "0,R*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the input mode setting 
        /// on the 2nd serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// none, CMD, NMEA
        /// 
        /// CMD = ASCII Command Input
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "sdio,SER2,inputmode,,\r\n"
        /// 
        /// THALES OEM:
        /// 
        /// This port does not support any input (none) so this ability is not configured.
        /// 
        /// </summary>
        private void input2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!restoreDefaultsCheckBox.Checked)
            {
                if ((string)input2ComboBox.SelectedItem != portInfo.portSettings[1, 2])
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        command = "sdio,SER2,";
                        command += (string)input2ComboBox.SelectedItem;
                        command += ",,\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the input mode setting 
        /// on the 3rd serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// none, CMD, NMEA
        /// 
        /// CMD = ASCII Command Input
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "sdio,SER3,inputmode,,\r\n"
        /// 
        /// THALES OEM:
        /// 
        /// This ability is not applicable to the OEM as there is no Port 3.
        /// 
        /// </summary>
        private void input3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!restoreDefaultsCheckBox.Checked)
            {
                if ((string)input3ComboBox.SelectedItem != portInfo.portSettings[2, 2])
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        command = "sdio,SER3,";
                        command += (string)input3ComboBox.SelectedItem;
                        command += ",,\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the output mode setting 
        /// on the 1st serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// none, SBF
        /// 
        /// SBF = Binary SBF Blocks
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "sdio,SER1,,outputmode\r\n"
        /// 
        /// THALES OEM Menu Commands are:
        /// 
        /// Port 1 is COM1:
        /// $PRPS,DDP,0,T,opmode,baud,4*<hex-chk>
        /// 
        /// Op Mode For OEM 1 can be the index numbers:
        /// 
        /// none = 0, RTCMa = 1
        /// 
        /// </summary>
        private void output1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!restoreDefaultsCheckBox.Checked)
            {
                if ((string)output1ComboBox.SelectedItem != portInfo.portSettings[0, 3])
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        // The empty input field leaves the input mode unchanged. Worked example:
                        // "sdio,SER1,,SBF\r\n".
                        command = "sdio,SER1,,";
                        command += (string)output1ComboBox.SelectedItem;
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                    else if (Program.programConfig.Type.Contains("Thales OEM"))
                    {
                        switch ((string)output1ComboBox.SelectedItem)
                        {
                            case "none": opMode = "0,"; break;
                            case "RTCMa": opMode = "1,"; break;
                        }

                        switch (portInfo.portSettings[0, 0])
                        {
                            case "1200": baudIndex = "3,"; break;
                            case "2400": baudIndex = "4,"; break;
                            case "4800": baudIndex = "5,"; break;
                            case "9600": baudIndex = "6,"; break;
                            case "19200": baudIndex = "7,"; break;
                            case "38400": baudIndex = "8,"; break;
                        }

                        // Only the T (output) command is sent here, with the reported port 1 baud
                        // rate.
                        command = "$PRPS,DDP,0,T,";
                        command += opMode;
                        command += baudIndex;
                        command += "4*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        command = Program.myOEM.COEMGetComSettings;
                        command += "0,R*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the output mode setting 
        /// on the 2nd serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// none, RTCMa, RTCMb, ASCIIDisplay
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "sdio,SER2,,outputmode\r\n"
        /// 
        /// THALES OEM Menu Commands are:
        /// 
        /// Port 2 is COM2:
        /// $PRPS,DDP,1,T,opmode,baud,4*<hex-chk>
        /// 
        /// Op Mode For OEM 2 can be the index numbers:
        /// 
        /// none = 0, TEST = 4
        /// 
        /// </summary>
        private void output2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!restoreDefaultsCheckBox.Checked)
            {
                if ((string)output2ComboBox.SelectedItem != portInfo.portSettings[1, 3])
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        command = "sdio,SER2,,";
                        command += (string)output2ComboBox.SelectedItem;
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                    else if (Program.programConfig.Type.Contains("Thales OEM"))
                    {
                        switch ((string)output2ComboBox.SelectedItem)
                        {
                            case "none": opMode = "0,"; break;
                            case "TEST": opMode = "4,"; break;
                        }

                        switch (portInfo.portSettings[1, 0])
                        {
                            case "1200": baudIndex = "3,"; break;
                            case "2400": baudIndex = "4,"; break;
                            case "4800": baudIndex = "5,"; break;
                            case "9600": baudIndex = "6,"; break;
                            case "19200": baudIndex = "7,"; break;
                            case "38400": baudIndex = "8,"; break;
                        }

                        command = "$PRPS,DDP,1,T,";
                        command += opMode;
                        command += baudIndex;
                        command += "4*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);

                        command = Program.myOEM.COEMGetComSettings;
                        command += "0,R*";
                        command += Program.myParser.calculateChecksum(ref command);
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form control event handler to modify the output mode setting 
        /// on the 3rd serial port of the Septentrio LBR-2200E to one of the supported 
        /// options:
        /// 
        /// none, RTCMa, RTCMb, ASCIIDisplay
        /// 
        /// SEPTENTRIO LBR-2200E Menu Command is:
        /// 
        /// "sdio,SER3,,outputmode\r\n"
        /// 
        /// THALES OEM:
        /// 
        /// This ability is not applicable to the OEM as there is no Port 3.
        /// 
        /// </summary>
        private void output3ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!restoreDefaultsCheckBox.Checked)
            {
                if ((string)output3ComboBox.SelectedItem != portInfo.portSettings[2, 3])
                {
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                    {
                        command = "sdio,SER3,,";
                        command += (string)output3ComboBox.SelectedItem;
                        command += "\r\n";
                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetComSettings);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// Current state of these settings is always read from the Septentrio to be displayed
        /// 
        /// For the checkbox state below:
        /// 1st check the checkbox state of the clicked option, true to enable it, false to
        /// disable it.
        /// 
        /// For each port whose output is SBF, the selected SBF Block is then added to or
        /// removed from that port's stream.
        /// 
        /// This method is only applicable for the Septentrio LBR-2200E.
        /// 
        /// </summary>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Program.programConfig.Type.Contains("Septentrio LBR"))
            {
                int index = 0;
                string stream = null;

                // With CheckOnClick set, clicking an item both selects it and toggles its check.
                // By the time this event runs, the check state already shows the new value. A null
                // SelectedItem falls through the switch, so index stays 0.
                stream = (string)checkedListBox1.SelectedItem;

                switch (stream)
                {
                    case "LBandReceiverStatus": index = 0; break;
                    case "LBandTrackerStatus": index = 1; break;
                    case "LorlerixDecoderStatus": index = 2; break;
                    case "LorlerixMessages": index = 3; break;
                }
                CheckState checkstate = this.checkedListBox1.GetItemCheckState(index);

                // Only ports whose last reported output is SBF get the change. Port i is tied to
                // stream i+1, so each port has its own stream.
                for (int i = 0; i < 3; i++)
                {
                    if (portInfo.portSettings[i, 3] == "SBF")
                    {
                        int n = i + 1;
                        string num = n.ToString();
                        command = "sso,Stream" + num + ",SER" + num + ",";
                        // A leading '+' adds the block to the stream and '-' removes it. Worked
                        // example: checking "LBandTrackerStatus" on port 1 sends
                        // "sso,Stream1,SER1,+LBandTrackerStatus,OnChange".
                        command += (checkstate == CheckState.Checked) ? '+' : '-';
                        command += stream;
                        command += ",OnChange\r\n";

                        Program.myParser.sendMessage(command);
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// SerialComms Form closing checking method which checks for the
        /// clicking of the form window X button.
        /// 
        /// Returns the user to the main menu.
        /// 
        /// </summary>
        private void SerialComms_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleanup and saving happen only when the user closes the window. Closes for other
            // reasons skip the unsubscribe and the save.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                /* Unsubscribe to the event handler based on the receiver type */
                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                {
                    // Unsubscribing stops parser events from arriving for this closed form.
                    Program.myLBR1.OnParsedDataReady -= new LBR1.ParsedDataHandler(OnParsedDataReady);
                    // The settings-save command is sent only for the Septentrio receiver.
                    Program.myParser.sendMessage(Program.myLBR1.CLBRSaveSettings);
                }
                else if (Program.programConfig.Type.Contains("Thales OEM"))
                {
                    Program.myOEM.OnParsedDataReady -= new OEM.ParsedDataHandler(OnParsedDataReady);
                }

                /* Release all local controls. */
                this.restoreDefaultsCheckBox.CheckedChanged -= new System.EventHandler(this.restoreDefaultsCheckBox_CheckedChanged);
                this.checkedListBox1.SelectedIndexChanged -= new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
                this.baud1ComboBox.SelectedIndexChanged -= new System.EventHandler(this.baud1ComboBox_SelectedIndexChanged);
                this.baud2ComboBox.SelectedIndexChanged -= new System.EventHandler(this.baud2ComboBox_SelectedIndexChanged);
                this.baud3ComboBox.SelectedIndexChanged -= new System.EventHandler(this.baud3ComboBox_SelectedIndexChanged);
                this.input1ComboBox.SelectedIndexChanged -= new System.EventHandler(this.input1ComboBox_SelectedIndexChanged);
                this.input2ComboBox.SelectedIndexChanged -= new System.EventHandler(this.input2ComboBox_SelectedIndexChanged);
                this.input3ComboBox.SelectedIndexChanged -= new System.EventHandler(this.input3ComboBox_SelectedIndexChanged);
                this.output1ComboBox.SelectedIndexChanged -= new System.EventHandler(this.output1ComboBox_SelectedIndexChanged);
                this.output2ComboBox.SelectedIndexChanged -= new System.EventHandler(this.output2ComboBox_SelectedIndexChanged);
                this.output3ComboBox.SelectedIndexChanged -= new System.EventHandler(this.output3ComboBox_SelectedIndexChanged);
                this.exitButton.Click -= new EventHandler(this.exitButton_Click);

                /* Clear any menu so that upon return a new menu can be created. */
                Program.menuIdent = null;
                Startup.mainMenu.Show();
            }
        }
    }
}
