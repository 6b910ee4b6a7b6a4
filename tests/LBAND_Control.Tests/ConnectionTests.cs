/*
 * Checks the startup screen's connection paths against the simulated receivers: a manual connect
 * for each receiver kind, a mismatched kind, auto-detection across two ports, and writing and
 * rereading the configuration file. Tests start through Screens.ShowStartup with a receiver kind
 * and, optionally, a port list. Afterwards they inspect Program.myParser, Program.programConfig
 * and the main menu.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LBAND_Control.Tests
{
    public class ConnectionTests : ScreenTests
    {
        [Fact]
        public void ManualConnectIdentifiesEachReceiverKind()
        {
            Startup startup = Screens.ShowStartup("LBR");
            // ConnectManually is expected to return false for each plain connect here. It is
            // expected to return true where a message is expected, such as no response or settings
            // that cannot be written.
            Assert.False(Screens.ConnectManually(startup, Screens.LbrType));
            // The LBR descriptor is SER1 and the OEM descriptor is PRPS, as the parser tests also
            // expect.
            Assert.Equal("SER1", Program.myParser.ConnectionDescriptor);
            Assert.True(Startup.mainMenu.Visible);
            Screens.Disconnect();

            startup = Screens.ShowStartup("OEM");
            Assert.False(Screens.ConnectManually(startup, Screens.OemType));
            Assert.Equal("PRPS", Program.myParser.ConnectionDescriptor);
        }

        [Fact]
        public void ManualConnectWithTheWrongKindGetsNoResponse()
        {
            Startup startup = Screens.ShowStartup("OEM");
            // The simulated OEM answers only on a port opened at 9600. The test expects no
            // descriptor and a closed port after the LBR attempt.
            Assert.True(Screens.ConnectManually(startup, Screens.LbrType));   // "No response on selected port"
            Assert.Null(Program.myParser.ConnectionDescriptor);
            Assert.False(Program.myPC.serialPort.IsOpen);
        }

        [Fact]
        public void AutoDetectFindsTheReceiverOnTheSecondPortAtItsOwnRate()
        {
            // The receiver sits on the last listed port, COM2, and answers only at 115200.
            // Starting from OEM on COM1, auto-detect must therefore try the other port and rate.
            Startup startup = Screens.ShowStartup("LBR", "COM1,COM2");
            Screens.Find<ComboBox>(startup, "RxTypeComboBox").SelectedIndex = Screens.OemType;
            Screens.Find<ComboBox>(startup, "PCPortComboBox").SelectedIndex = 0;
            Screens.Find<Button>(startup, "AutoDetectButton").PerformClick();
            TextBox result = Screens.Find<TextBox>(startup, "connectionTextBox");
            Screens.Pump(() => result.Text.StartsWith("Connected"), 30000);

            Assert.Equal("Connected to LBR at 115200 baud. Select OK to continue...", result.Text);
            Assert.Contains("Septentrio LBR", Program.programConfig.Type);
            Assert.Equal("COM2", Program.programConfig.Port);
            Screens.Find<Button>(startup, "OKButton").PerformClick();
            Assert.True(Startup.mainMenu.Visible);
        }

        [Fact]
        public void SettingsThatCannotBeWrittenAreReportedAndTheMenuStillOpens()
        {
            string folder = Startup.configFolder;
            // GetTempFileName creates a file, so no folder of that name can be made. The finally
            // block deletes the file and restores the folder for later tests.
            Startup.configFolder = Path.GetTempFileName();   // a file, so the folder cannot be created
            try
            {
                Startup startup = null;
                Assert.True(Screens.Answering(() => startup = Screens.ShowStartup("OEM")));
                Assert.True(Screens.ConnectManually(startup, Screens.OemType));
                Assert.True(Startup.mainMenu.Visible);
            }
            finally
            {
                File.Delete(Startup.configFolder);
                Startup.configFolder = folder;
            }
        }

        [Fact]
        public void SettingsWrittenOnOkAreReadBackAtTheNextStart()
        {
            Startup startup = Screens.ShowStartup("OEM", "COM1,COM2");
            Screens.Find<Button>(startup, "ManualSelectButton").PerformClick();
            Screens.Find<ComboBox>(startup, "PCPortComboBox").SelectedIndex = 1;
            Assert.False(Screens.ConnectManually(startup, Screens.OemType));
            Assert.Contains("<Port>COM2</Port>", File.ReadAllText(Startup.configFilePath));
            Screens.Disconnect();

            // A fresh Configuration drops the values held in memory, so the next startup can get
            // COM2 and the OEM type only from the file.
            Program.programConfig = new Configuration();
            startup = Screens.ShowStartup("OEM", "COM1,COM2");
            Assert.Contains("Thales OEM", Program.programConfig.Type);
            Assert.Equal("COM2", Program.programConfig.Port);
            Assert.Equal(Screens.OemType, Screens.Find<ComboBox>(startup, "RxTypeComboBox").SelectedIndex);
        }
    }
}
