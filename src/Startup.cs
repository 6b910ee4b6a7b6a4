using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Xml;
using System.Xml.Serialization;
using System.Security;
using System.ComponentModel;
using System.Threading;

namespace LBAND_Control
{
    public partial class Startup : Form
    {
        /// <summary>
        /// The main menu is created once, with the form, and kept hidden until a connection is
        /// confirmed.
        /// </summary>
        public static MainMenu mainMenu = new MainMenu();               // Create LBAND MainMenu instance
        public static string programPath = null;                        // Folder containing the program file
        public static string configFilePath = null;                     // Program configuration file path
        public static string configFolder = @"C:\Lorlerix\L-Band Control 2";      //Folder containing configuration file
        private portSettings mySettings;                                // Port serial port setting instance
        private int timerCount;                                         // Autodetect timer counter
        private int receiverTypeCount;                                  // Receiver type counter
        private int portCount;                                          // Port setting counter
        /// <summary>
        /// This holds the group box title and the result message text built on successive ticks.
        /// </summary>
        private string s;                                               // String used for Autodetect updating

        // Class constructor
        public Startup()
        {
            InitializeComponent();                                      // Do windows forms designer generated code
            Program.menuIdent = "Startup";                              // Set menu identifier

            mainMenu.Hide();                                            // Hide the main menu form

            // hide controls not required (manual selection) that are exposed by default
            connectionProgressBar.Visible = false;
            RXTypeLabel.Visible = false;
            PCPortLabel.Visible = false;
            RxTypeComboBox.Visible = false;
            PCPortComboBox.Visible = false;
            
            // enable controls to be shown (auto selection)
            OKButton.Visible = true;
            OKButton.Enabled = false;
            
            // controls by deafult when form shows
            connectionTextBox.Text = "Select Auto or Manual to make a connection to the Receiver....";
            connectionTextBox.SelectionStart = connectionTextBox.Text.Length;

            // Initialize auto detect counters
            timerCount = 0;
            receiverTypeCount = 0;
            portCount = 0;
        }

        // Load the form
        private void Startup_Load(object sender, EventArgs e)
        {
            // The port list must load before Configure, which selects items from it by index.
            if (GetPorts())                                             // Get the PC serial port list
            {
                Configure();                                            // Configure the interface
            }
            else
            {
                MessageBox.Show("Unable to identify available PC serial ports - please check connection to receiver and re-start program\r\n", "WARNING");
                this.Close();
                Application.Exit();
            }
        }

        // Getting the PC port list :-This method returns an ordered non case-sensitive list of serial port names on this computer. 
        // On Windows systems, the list is obtained from the registry. The XP and Server 2003 systems return a filtered list of serial ports 
        // (those that have information about the RTS capability in the registry).
        public bool GetPorts()
        {
            try
            {
                string[] ports = SerialPort.GetPortNames();             // Get the PC serial ports (if there are any of course)
                // An empty port list returns false, which makes Startup_Load close the form and
                // exit.
                if (ports.Length > 0)                                   // Number of PC serial ports greater than zero
                {
                    Array.Sort(ports);                                  // Sort the ports in ascending order
                    // The sorted array becomes the data source, so item order is the order auto
                    // detection walks through.
                    PCPortComboBox.DataSource = ports;                  // Set the combobox data source list to the sorted PC ports
                    return true;                                        // Return 'true' if the methods execution succeeds
                }
                else
                {
                    autoDetectTimer1.Stop();                            // Stop the 'autodetect' timer
                }
            }
            catch (Win32Exception)
            {
                autoDetectTimer1.Stop();                                // Stop the 'autodetect' timer (when this method is used at startup, the timer control is not visible for which case win32 exception could pop up. )
                //      Win32Exception will be thrown if any kind of native error occurs such as out-of-memory
                //      The exact messages are shown in this MSDN page:
                //      http://msdn.microsoft.com/en-us/library/system.componentmodel.win32exception.aspx
            }
            return false;                                               // Return 'false' if the methods execution fails
        }

        // Configure the interface
        public void Configure()                                             
        {
            // Attempt to read configuration file
            configFilePath = Path.Combine(configFolder, "Config.xml");              // Create the configuration file path
            if (System.IO.File.Exists(configFilePath))                              // Does the configuration file exist?
            {
                XmlSerializer serializer = new XmlSerializer(Program.programConfig.GetType());      // Instantiate an XML serializer object
                StreamReader reader = null;
                try
                {
                    reader = new StreamReader(configFilePath);                                      // Instantiate a stream reader object
                    // DTD processing is prohibited and no resolver is set, so the config file
                    // cannot pull in external entities.
                    Program.programConfig = (Configuration)serializer.Deserialize(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));          // Deserialize the xml file

                    // Show the type
                    if (Program.programConfig.Type.Contains("Septentrio LBR"))
                        RxTypeComboBox.SelectedIndex = 1;                     // Set the Rx type combo box to show 'LBR'
                    else if (Program.programConfig.Type.Contains("Thales OEM"))
                        RxTypeComboBox.SelectedIndex = 0;                     // Set the Rx type combo box to show 'OEM'
                    // Show the port
                    if (PCPortComboBox.Items.Contains(Program.programConfig.Port))
                         PCPortComboBox.SelectedIndex = PCPortComboBox.Items.IndexOf(Program.programConfig.Port); // Load COM port setting from config file
                    else
                    {
                         // SelectedIndex 0 is valid here because Configure only runs after
                         // GetPorts found at least one port.
                         PCPortComboBox.SelectedIndex = 0;                                             // Default PC serial port to the first port in the list
                         Program.programConfig.Port = (string)(PCPortComboBox.Items[PCPortComboBox.SelectedIndex]);  // Show the default port
                    }
		
                    RxTypeComboBox.Text = Program.programConfig.Type;                // Set the text of the receiver combo box to show the type
                    // PCPortComboBox is bound through DataSource to the sorted port array, so
                    // setting Text selects the matching item.
                    PCPortComboBox.Text = Program.programConfig.Port;                // Set the text of the PC port combo box to show the port (NB this assigned the PC serial port here, where this property was bound to the combobox.datasource upon loading the PC ports list)

                    reader.Close();                                                 // Close the stream
                    if (reader != null) { reader.Dispose(); }                       // If the object still exists, release unmanaged resources
                }
                catch (IOException)
                {
                    // Show a warning...
                    MessageBox.Show(string.Format(("Unable to read configuration file '{0}'"), configFilePath));
                }
                catch (InvalidOperationException)
                {
                    reader.Close();                                                 // Close the stream the failed read left open
			        // Show a warning...
                    MessageBox.Show(string.Format(("Unable to deserialize configuration file '{0}'"), configFilePath));
		        }
            }
            else
            {
                // If the folder of the configuration file does not exist, create it
                if ((Directory.Exists(configFolder)) == false)                      // .Net framework 'Directory' class indicates whether the given path refers to an existing directory on disk.
                {
                    try                                                             // If the configured folder doesnt exist, attempt to create it (write permission must be available). The folder is created under C:/
                    {
                        Directory.CreateDirectory(configFolder);
                    }
                    catch (IOException)
                    {
                        // Show a warning...
                        MessageBox.Show(string.Format("Unable to create configuration file directory '{0}'", configFolder));
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // Show a warning...
                        MessageBox.Show(string.Format("Folder Access for '{0}' directory denied", configFolder));
                    }
                }
                // If program configuration file does not exist, assign default type to combobox and set the program configuration file to the default type
                RxTypeComboBox.SelectedIndex = 0;                                   // Default receiver type to the first in the list
                PCPortComboBox.SelectedIndex = 0;                                   // Default PC serial port to the first port in the list
                Program.programConfig.Type = (string)(RxTypeComboBox.Items[RxTypeComboBox.SelectedIndex]);      // Set the combobox to default type
                Program.programConfig.Port = (string)(PCPortComboBox.Items[PCPortComboBox.SelectedIndex]);      // Set the combobox to default port
            }
        }

        // install PC serial port parameter according to the receiver description
        private void installSettings(Configuration selected)
        {
            // Request for all receiver should use default exchange protocol (when OEM do the boot up).
            // Otherwise there is no feedback from OEM (for boot up sequence, only contains native messages)

            // OEM uses:    9600, 8, N, 1 (boot up sequence is native protocol even user sets 'envoy' protocol using PVT tool, it use boot up at beginning and then switch to Envoy protocol.)

            //The Thales OEM MSS always boots up using the native data exchange protocol and all messages use the native protocol speed and settings (9600bps 8 bit N 1 ASYNC TTL):
            //When the Envoy data exchange protocol has been configured through the PVT tool the external interface runs at 9600bps now. 

            // LBR uses:    115200, 8, N, 1.
            if (selected.Type.Contains("Thales"))
            {
                // The Thales receiver always boots into its native protocol at 9600 8N1, so
                // probing at that rate gets a reply. The LBR uses 115200 8N1.
                mySettings = new portSettings(selected.Port, 9600, 8, Parity.None, StopBits.One);
            }
            else if (selected.Type.Contains("Septentrio LBR"))
            {
                // Serial port settings installed for LBR
                mySettings = new portSettings(selected.Port, 115200, 8, Parity.None, StopBits.One);
            }
        }

        // 'OK' button click method
        private void OKButton_Click(object sender, EventArgs e)
        {
            // Two paths lead here. With no connection yet (manual selection), the port is opened
            // and probed synchronously. When auto detection has already connected, the settings
            // are just saved and the menu is shown.
            if (Program.myParser.ConnectionDescriptor == null)                              // Has a connection not been established?
            {
                // Install the serial port settings
                installSettings(Program.programConfig);

                // The configuration is written only after the port opens. It is written even if
                // the receiver then fails to answer the identification request.
                if (Program.myPC.OpenPort(mySettings))                                      // Can the specified port be opened?
                {
                    // Write the new configuration to the config file
                    XmlSerializer serializer = new XmlSerializer(Program.programConfig.GetType());      // Instantiate an XML serializer object
                    try
                    {
                        StreamWriter writer = new StreamWriter(configFilePath);                         // Instantiate a stream writer object
                        serializer.Serialize(writer, Program.programConfig);                            // Serialize the xml configuration file

                        writer.Close();                                             // Close the stream
                        if (writer != null) { writer.Dispose(); }                   // If the object still exists, release unmanaged resources
                    }
                    catch (UnauthorizedAccessException)
                    {
                        MessageBox.Show(string.Format(("Folder Access Denied - Please set write permission for the '{0}' directory."), configFolder));
                    }
                    catch (SecurityException)
                    {
                        MessageBox.Show(string.Format(("Folder Access Denied - Please set write permission for the '{0}' directory."), configFolder));
                    }
                    catch (IOException)
                    {
                        MessageBox.Show(string.Format(("Unable to write configuration file '{0}'"), configFilePath));
                    }

                    // Send an identification request to the receiver
                    if (Program.programConfig.Type.Contains("Septentrio LBR") == true)
                        Program.myParser.sendMessage(Program.myLBR1.CLBRGetIdentification);
                    else if (Program.programConfig.Type.Contains("Thales OEM") == true)
                        Program.myParser.sendMessage(Program.myOEM.COEMGetFWVersions);
                    // This blocks the UI thread for one second so the receiver reply can be parsed
                    // into ConnectionDescriptor before it is checked below. A slower reply reads
                    // as "No response".
                    Thread.Sleep(1000);

                    if (Program.myParser.ConnectionDescriptor == null)                      // Has no connection been established?
                    {
                        MessageBox.Show("No response on selected port\r\n");                // Show connection error
                        // The port is closed on failure, so a later OK press can reopen it with
                        // new settings.
                        Program.myPC.ClosePort(Program.myPC.serialPort);                    // Close the PC serial port
                    }
                    else
                    {
                        // The timer is disposed rather than stopped, because this form is only
                        // hidden and the timer must never tick again once the main menu is up.
                        autoDetectTimer1.Dispose();                                         // Destory the autodetect timer
                        this.Hide();                                                        // Hide this form
                        mainMenu.Show();                                                    // Display the main menu and its controls
                    }
                }
                else
                    MessageBox.Show("Unable to open specified PC serial port\r\n");         // Show PC port opening error
            }
            else
            {
                // Write the new configuration to the config file
                XmlSerializer serializer = new XmlSerializer(Program.programConfig.GetType());      // Instantiate an XML serializer object
                try
                {
                    StreamWriter writer = new StreamWriter(configFilePath);                         // Instantiate a stream writer object
                    serializer.Serialize(writer, Program.programConfig);                            // Serialize the xml configuration file

                    writer.Close();                                             // Close the stream
                    if (writer != null) { writer.Dispose(); }                   // If the object still exists, release unmanaged resources
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(string.Format(("Folder Access Denied - Please set write permission for the '{0}' directory."), configFolder));
                }
                catch (SecurityException)
                {
                    MessageBox.Show(string.Format(("Folder Access Denied - Please set write permission for the '{0}' directory."), configFolder));
                }
                catch (IOException)
                {
                    MessageBox.Show(string.Format(("Unable to write configuration file '{0}'"), configFilePath));
                }
                
                autoDetectTimer1.Dispose();     // Destory the autodetect timer
                this.Hide();                    // Hide this form
                mainMenu.Show();                // Display the main menu and its controls
            }
        }

        // Receiver type combo box selected index changed
        private void RxTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This fires for programmatic changes to SelectedIndex too, including those made by
            // auto detection. Program.programConfig therefore always follows the combo boxes.
            Program.programConfig.Type = (string)(RxTypeComboBox.Items[RxTypeComboBox.SelectedIndex]);    // Set the receiver type to the selected receiver type
        }

        // PC serial port combo box selected index changed
        private void PCPortComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Auto detection depends on this handler as well as setting Port directly itself.
            Program.programConfig.Port = (string)(PCPortComboBox.Items[PCPortComboBox.SelectedIndex]);    // Set the port to the selected port
        }

        // Autodetect timer tick event method
        private void autoDetectTimer1_Tick(object sender, EventArgs e)
        {
            timerCount++;                                                                           // Increment the autodetect counter

            // The tick handler is a counter-driven state machine at a 100 ms interval. On tick 5
            // it opens the port, on tick 6 it sends the identification request, and on tick 20 it
            // judges the result. That leaves about 1.4 s for the receiver to answer before the
            // attempt is abandoned. Resetting timerCount to 0 restarts this cycle for the next
            // receiver type or port.
            switch (timerCount)                                                                     // Evaluate the counter status
            {
                case 5:
                    // For initial sequence only
                    if ((receiverTypeCount == 0) && (portCount == 0))
                    {
                        connectionGroupBox.Text = "Receiver Connection - Auto Detect on ";
                        connectionTextBox.Text = "Trying to establish a connection to the receiver....";
                        connectionProgressBar.Visible = true;

                        // Disable manual controls
                        RXTypeLabel.Enabled = false;
                        PCPortLabel.Enabled = false;
                        RxTypeComboBox.Enabled = false;
                        PCPortComboBox.Enabled = false;
                    }

                    // Show the serial port status in the group box title bar
                    s = "Receiver Connection - Auto Detect on ";
                    s += Program.programConfig.Port;
                    // Remove(0) yields an empty string, so the title is cleared before the new one
                    // is set.
                    connectionGroupBox.Text = connectionGroupBox.Text.Remove(0);                // Clear the 'Auto Detect' group box title bar
                    connectionGroupBox.Text = s;                                                // Show the current serial port being tested
                    
                    // The settings must be rebuilt before every open, because Type or Port may
                    // have changed since the previous cycle.
                    installSettings(Program.programConfig);                                     // install serial port parameters according to receiver description first

                    // A port that will not open is skipped straight away, without trying the other
                    // receiver type. Opening does not depend on the baud rate chosen by
                    // installSettings.
                    if (Program.myPC.OpenPort(mySettings) == false)                             // Can the PC serial port NOT be opened?
                    {
                        portCount++;                                                            // Increment the port counter

                        // This is the same stop rule as on tick 20. After every listed port has
                        // failed to open, auto detection gives up and hands back to the manual
                        // controls.
                        if (portCount < PCPortComboBox.Items.Count)                             // Have all the PC ports NOT been checked?
                        {
                            if (PCPortComboBox.SelectedIndex == (PCPortComboBox.Items.Count - 1))
                                PCPortComboBox.SelectedIndex = 0;                               // Increment the port indexed position to the first
                            else
                                PCPortComboBox.SelectedIndex += 1;                              // Increment the port indexed position
                            Program.programConfig.Port = (string)(PCPortComboBox.Items[PCPortComboBox.SelectedIndex]);  // Update the current Rx port
                            timerCount = 0;                                                     // Reset the autodetect counter
                        }
                        else
                        {
                            autoDetectTimer1.Stop();                                            // Stop the autodetect timer
                            connectionProgressBar.Visible = false;                              // Dont show the connection progress bar
                            connectionTextBox.Text = "Unable to open PC serial port - please use manual connection method to select Receiver Type and PC Serial Port";

                            // Enable manual controls
                            RXTypeLabel.Enabled = true;
                            PCPortLabel.Enabled = true;
                            RxTypeComboBox.Enabled = true;
                            PCPortComboBox.Enabled = true;
                        }
                    }
                    break;

                // The request is only sent if tick 5 managed to open the port. Otherwise the cycle
                // has already been reset and this case is not reached until the port opens.
                case 6:
                    // Attempt to read from COM port
                    if (Program.myPC.serialPort.IsOpen)
                    {
                        // Send an identification message based on the configured receiver type
                        if (Program.programConfig.Type.Contains("Septentrio LBR"))              // If 'LBR' receiver connected
                            Program.myParser.sendMessage(Program.myLBR1.CLBRGetIdentification); // Send an identification message to the receiver
                        else if (Program.programConfig.Type.Contains("Thales OEM"))             // If 'OEM' receiver connected
                            Program.myParser.sendMessage(Program.myOEM.COEMGetFWVersions);      // Send a firmware version messae to the receiver
                    }
                    break;

                // A null ConnectionDescriptor on tick 20 means no reply was parsed. Each port is
                // tried with both receiver types before moving on. receiverTypeCount 1 means only
                // one type has been tried, so the other type is tried on the same port. At 2, the
                // type is flipped again and the next port is selected.
                case 20:
                    if (Program.myParser.ConnectionDescriptor == null)                          // Have we not established a connection?
                    {
                        Program.myPC.ClosePort(Program.myPC.serialPort);                        // Close the selected serial port
                        timerCount = 0;                                                         // Restart the port cycle

                        receiverTypeCount++;                                                    // Increment the receiver type counter

                        // The first failure on a port only swaps the receiver type. The port index
                        // is unchanged, so the same port is retried at the other baud rate (9600
                        // or 115200).
                        if (receiverTypeCount == 1)                                             // If first port connection failure (LBR)
                        {
                            if (Program.programConfig.Type.Contains("Septentrio LBR"))
                            {
                                // The strings set here differ from the designer's combo box items,
                                // which carry a leading space and "LD3S/LD4". They still work with
                                // the Contains checks because those match only on "Thales OEM" or
                                // "Septentrio LBR".
                                Program.programConfig.Type = (string)("LD3 (Thales OEM)");      // Set the receiver type to 'OEM'
                                RxTypeComboBox.SelectedIndex = 0;                               // Set the receiver type combo box to 'OEM'
                            }
                            else if (Program.programConfig.Type.Contains("Thales OEM"))
                            {
                                Program.programConfig.Type = (string)(" LD3S (Septentrio LBR)"); // Set the receiver type to 'LBR'
                                RxTypeComboBox.SelectedIndex = 1;                               // Set the receiver type combo box to 'LBR'
                            }
                            RxTypeComboBox.Text = Program.programConfig.Type;                   // Show the current receiver type in the connection form combo box

                        }
                        else
                        {
                            // When user connects this tool to previous boot up receiver, there is no NEMA identification (only can response to native request) 
                            // So after test it with OEM and LBR, it determines which type of receiver it is.

                           if (portCount + 1 < PCPortComboBox.Items.Count)                           // Have all the PC ports NOT been checked (this one included)?
                            {
                                // Resetting to 0 lets the next port again be tried with the type
                                // swap first, then the port advance.
                                receiverTypeCount = 0;                                              // Reset the receiver type counter
                                if (Program.programConfig.Type.Contains("Septentrio LBR"))
                                {
                                    Program.programConfig.Type = (string)("LD3 (Thales OEM)");      // Set the receiver type to 'OEM'
                                    RxTypeComboBox.SelectedIndex = 0;                               // Set the receiver type combo box to 'OEM'
                                }
                                else if (Program.programConfig.Type.Contains("Thales OEM"))
                                {
                                    Program.programConfig.Type = (string)(" LD3S (Septentrio LBR)"); // Set the receiver type to 'LBR'
                                    RxTypeComboBox.SelectedIndex = 1;                               // Set the receiver type combo box to 'LBR'
                                }

                                RxTypeComboBox.Text = Program.programConfig.Type;                   // Show the current receiver type in the connection form combo box

                                portCount++;                                                        // Increment the port counter

                                // The port index wraps from the last item back to 0. The search
                                // therefore starts at the saved port and still visits every port
                                // once.
                                if (PCPortComboBox.SelectedIndex == (PCPortComboBox.Items.Count - 1))
                                    PCPortComboBox.SelectedIndex = 0;                               // Increment the port index to the first
                                else
                                    PCPortComboBox.SelectedIndex += 1;                              // Increment the port index
                                Program.programConfig.Port = (string)(PCPortComboBox.Items[PCPortComboBox.SelectedIndex]);  // Update the current Rx port

                            }
                            else
                            {
                                autoDetectTimer1.Stop();                                            // Stop the autodetect timer
                                Program.myPC.ClosePort(Program.myPC.serialPort);                    // Close the selected serial port
                                connectionProgressBar.Visible = false;                              // Don't show the connection progress bar
                                connectionTextBox.Text = "Unable to connect to receiver - please use manual connection method to select Receiver Type and PC Serial Port";

                                // Enable manual controls
                                RXTypeLabel.Enabled = true;
                                PCPortLabel.Enabled = true;
                                RxTypeComboBox.Enabled = true;
                                PCPortComboBox.Enabled = true;
                            }
                        }
                        break;
                    }
                    else
                    {
                        // A reply was parsed, so the port is left open for the main menu. OK then
                        // takes the branch of OKButton_Click for an already established
                        // connection.
                        autoDetectTimer1.Stop();                                                // Stop the autodetect timer
                        connectionProgressBar.Visible = false;                                  // Don't show the connection progress bar

                        s = "Connected to ";
                        if (Program.programConfig.Type.Contains("Septentrio LBR"))
                            s += "LBR at 115200 baud. ";
                        else if (Program.programConfig.Type.Contains("Thales OEM"))
                            s += "LD3 at 9600 baud. ";
                        s += "Select OK to continue...";

                    // Show the results in the Rx connection form
                    RxTypeComboBox.Text = Program.programConfig.Type;                           // Show the receiver type connected to the specified port
                    RxTypeComboBox.SelectedItem = Program.programConfig.Type;
                    connectionTextBox.Text = s;                                                 // Show the results

                    OKButton.Visible = true;                                                    // Show the OK button
                    OKButton.Enabled = true;                                                    // Enable the OK button
                    AutoDetectButton.Enabled = false;                                           // Disable the autodetect button
                    ManualSelectButton.Enabled = false;                                         // Disable the manual button
                }
                break;
            }
        }

        // Auto detect button click event handler
        private void AutoDetectButton_Click(object sender, EventArgs e)
        {
            // Initialize auto detect counters
            receiverTypeCount = 0;
            portCount = 0;
            timerCount = 0;

            // Supress these manual connection controls
            RXTypeLabel.Visible = false;
            PCPortLabel.Visible = false;
            RxTypeComboBox.Visible = false;
            PCPortComboBox.Visible = false;

            // Initialise the manual connection controls
            connectionTextBox.Clear();                  // Clear the connection text box
            connectionProgressBar.Visible = true;       // Show the connection progress bar
            // At 100 ms per tick, the first open attempt happens about 0.5 s after Auto is
            // pressed.
            autoDetectTimer1.Interval = 100;            // Set the autodetect timer to tick every 100ms
            autoDetectTimer1.Enabled = true;            // Enable the autodetect timer
            autoDetectTimer1.Start();                   // Start the timer
        }

        // Manual select button click event method
        private void ManualSelectButton_Click(object sender, EventArgs e)
        {
            // Stopping the timer here means a search in progress is abandoned. Any port opened by
            // tick 5 stays open until OK or close.
            autoDetectTimer1.Stop();                    // Stop the autodetect timer
            autoDetectTimer1.Enabled = false;           // Disable the autodetect timer
            connectionProgressBar.Visible = false;      // Don't show the connection progress bar

            // Enable these manual connection controls
            RXTypeLabel.Visible = true;
            RXTypeLabel.Enabled = true;
            PCPortLabel.Visible = true;
            PCPortLabel.Enabled = true;
            RxTypeComboBox.Visible = true;
            RxTypeComboBox.Enabled = true;
            PCPortComboBox.Visible = true;
            PCPortComboBox.Enabled = true;

            // Show the OK button
            OKButton.Visible = true;
            OKButton.Enabled = true;

            // Initialise the manual connection controls
            connectionTextBox.Clear();                  // Clear the connection text box
        }

        // Startup form closing
        private void Startup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Check if application is being closed (or if form is being minimized)
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // myParser is checked for null, while myPC is dereferenced without a check.
                if (Program.myParser != null)
                    Program.myParser.Unsubscribe();

                // Close the PC serial port
                if(Program.myPC.serialPort != null)
                    Program.myPC.ClosePort(Program.myPC.serialPort);

                Application.Exit();                 // Exit the application
            }
        }
    }
}
