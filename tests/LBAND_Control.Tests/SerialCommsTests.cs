/*
 * Exercises the serial port settings screen on the simulated LBR and OEM receivers.
 * OpenSerialComms connects, opens the screen and pumps until port 2's baud box has text, since
 * Shown joins four combo box texts with '/' and an empty baud makes it start with '/'. The tests
 * then change controls and wait until the stub or the parser's shared port table reflects the
 * change. One test bypasses the screen and feeds an LBR reply straight to the response filter.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LBAND_Control.Stubs;
using Xunit;

namespace LBAND_Control.Tests
{
    public class SerialCommsTests : ScreenTests
    {
        private static SerialComms OpenSerialComms(string receiver)
        {
            Screens.Connect(receiver);
            SerialComms screen = Screens.OpenFromMenu<SerialComms>("serialCommsToolStripMenuItem");
            Screens.Pump(() => !Shown(screen, 2).StartsWith("/"), 10000);
            return screen;
        }

        /// <summary>Baud, format, input and output shown for a port (1-3), joined by '/'.</summary>
        private static string Shown(SerialComms screen, int port)
        {
            // Empty boxes still produce separators, so a port with nothing shown reads "///".
            return string.Join("/", new[] { "baud", "format", "input", "output" }
                .Select(setting => Screens.Find<ComboBox>(screen, setting + port + "ComboBox").Text));
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void EachPortsSettingsAreShown(string receiver)
        {
            SerialComms screen = OpenSerialComms(receiver);
            if (receiver == "LBR")
            {
                // On LBR, port 1's baud box is disabled, and the first SBF block in the list
                // starts out checked while the second does not.
                Assert.Equal(new[] { "115200/8-N-1/CMD/SBF", "19200/8-N-1/none/RTCMb", "38400/8-N-1/CMD/none" },
                    new[] { Shown(screen, 1), Shown(screen, 2), Shown(screen, 3) });
                Assert.False(Screens.Find<ComboBox>(screen, "baud1ComboBox").Enabled);
                Assert.True(Screens.Find<CheckedListBox>(screen, "checkedListBox1").GetItemChecked(0));
                Assert.False(Screens.Find<CheckedListBox>(screen, "checkedListBox1").GetItemChecked(1));
            }
            else
            {
                // OEM shows only two ports here; the restore-defaults test expects port 3's boxes
                // to stay empty.
                Assert.Equal(new[] { "9600/8-N-1/none/RTCMa", "38400/8-N-1/none/none" }, new[] { Shown(screen, 1), Shown(screen, 2) });
            }
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void AChangedBaudRateIsReadBack(string receiver)
        {
            SerialComms screen = OpenSerialComms(receiver);
            Screens.Find<ComboBox>(screen, "baud2ComboBox").SelectedItem = "4800";
            // The parser's table is zero-based by port, so row 1 is port 2; the wait ends once the
            // receiver's reply has updated it.
            Screens.Pump(() => Parser.parseInfo.portSettings[1, 0] == "4800", 10000);
            Assert.Equal("4800/8-N-1/none/" + (receiver == "LBR" ? "RTCMb" : "none"), Shown(screen, 2));
            if (receiver == "LBR")
                Assert.Equal(4800, ((LbrReceiver)SimulatedReceiver.Current).PortBaud[1]);
            else
                Assert.Equal(5, ((OemReceiver)SimulatedReceiver.Current).SpeedCode[1]);
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void RestoreDefaultsSetsAndShowsTheDefaults(string receiver)
        {
            SerialComms screen = OpenSerialComms(receiver);
            Screens.Find<CheckBox>(screen, "restoreDefaultsCheckBox").Checked = true;
            string[] defaults = receiver == "LBR"
                ? new[] { "115200/8-N-1/CMD/SBF", "9600/8-N-1/NMEA/RTCMa", "9600/8-N-1/NMEA/RTCMb" }
                : new[] { "9600/8-N-1/NMEA/RTCMa", "9600/8-N-1/none/TEST", "///" };
            // Waits for ports 3 and 2 to reach their defaults; the assert then checks all three
            // ports.
            Screens.Pump(() => Shown(screen, 3) == defaults[2] && Shown(screen, 2) == defaults[1], 10000);
            Assert.Equal(defaults, new[] { Shown(screen, 1), Shown(screen, 2), Shown(screen, 3) });
        }

        [Fact]
        public void AnLbrReplyListingTwoPortsFillsTheirRows()
        {
            Screens.Connect("LBR");
            string reply = "$L: gcs,all\r\n  COMSettings, SER1, baud115200, bits8, No, bit1, none\r\n"
                + "  COMSettings, SER2, baud57600, bits8, No, bit1, none\r\nSER1>";
            // The second COMSettings line names SER2, so its baud lands in row 1 of the port
            // table.
            Program.myLBR1.LBRResponseFilter(reply.ToCharArray(), reply.Length);
            Assert.Equal("57600", Parser.parseInfo.portSettings[1, 0]);
        }

        [Fact]
        public void CheckingAnSbfBlockAddsItToTheSbfStream()
        {
            SerialComms screen = OpenSerialComms("LBR");
            CheckedListBox blocks = Screens.Find<CheckedListBox>(screen, "checkedListBox1");
            LbrReceiver unit = (LbrReceiver)SimulatedReceiver.Current;
            // Each item's check is changed first and the item selected afterwards; the stub's
            // block list for port 1 (index 0) is then polled.
            blocks.SetItemChecked(1, true);
            blocks.SelectedIndex = 1;
            Screens.Pump(() => unit.SbfBlocks[0].Count == 2);
            // The block already checked stays first and the newly checked one is appended after
            // it.
            Assert.Equal(new[] { "LBandReceiverStatus", "LBandTrackerStatus" }, unit.SbfBlocks[0]);
            blocks.SetItemChecked(0, false);
            blocks.SelectedIndex = 0;
            Screens.Pump(() => unit.SbfBlocks[0].Count == 1);
            Assert.Equal(new[] { "LBandTrackerStatus" }, unit.SbfBlocks[0]);
        }
    }
}
