/*
 * Checks the firmware versions screen and the unit registration screen against both simulated
 * receivers. ShownText reads the screen's rich text box after Screens.Pump with the condition that
 * the box is not empty. Tests compare that text with the values the receiver stubs report. One
 * test changes the shared receiver's subscription fields and puts them back afterwards.
 */
using System;
using System.Windows.Forms;
using LBAND_Control.Stubs;
using Xunit;

namespace LBAND_Control.Tests
{
    public class InformationScreenTests : ScreenTests
    {
        private static string ShownText(Form screen)
        {
            RichTextBox box = Screens.Find<RichTextBox>(screen, "richTextBox1");
            Screens.Pump(() => box.Text != "");
            return box.Text;
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void FirmwareVersionsShowTheReceiversValues(string receiver)
        {
            Screens.Connect(receiver);
            string text = ShownText(Screens.OpenFromMenu<FWVersions>("firmwareVersionsToolStripMenuItem"));
            if (receiver == "LBR")
                Assert.Equal("\nLBR ID: LD4-LBR-3012345\nUnit Code: 3012345\nDecoder Version: 1.5.2\nFirmware Version: 2.3.1"
                    + "\nBootloader Version: 1.0.7", text.Replace("\r", ""));
            else
                Assert.Equal("\nUnit Code: 4017321\nDecoder FLASH Firmware Version: 2.2.9\nDecoder OTPROM Firmware Version: 1.02"
                    + "\nDSP FLASH Firmware Version: 3.4\nDSP FLASH Constants Version: C07", text.Replace("\r", ""));
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void UnitRegistrationShowsTheSubscriptionAndOpensAgainAfterOk(string receiver)
        {
            Screens.Connect(receiver);
            UnitReg screen = Screens.OpenFromMenu<UnitReg>("unitRegistrationToolStripMenuItem");
            // Turning CRLF into LF and then every LF into CRLF gives CRLF throughout, whichever
            // ending the screen wrote.
            Assert.Contains("Service Status: Enabled\r\nOperating Mode: Offshore, Permanent Enable\r\nDisable Received: no"
                + "\r\nService Character: V", ShownText(screen).Replace("\r\n", "\n").Replace("\n", "\r\n"));

            Screens.Find<Button>(screen, "OKButton").PerformClick();
            // After OK the main menu must be visible, and the screen must open again with the same
            // report.
            Assert.True(Startup.mainMenu.Visible);
            Assert.Contains("Service Status: Enabled", ShownText(Screens.OpenFromMenu<UnitReg>("unitRegistrationToolStripMenuItem")));
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void UnitRegistrationShowsTheConfirmationCodeOfAUserAcceptedDisable(string receiver)
        {
            Screens.Connect(receiver);
            SimulatedReceiver unit = SimulatedReceiver.Current;
            unit.ServiceEnabled = false;
            // In these expectations, mode 8 reads as Offshore, Permanent Enable and mode 9 reads
            // as Offshore, User Accept Disable.
            unit.OperatingMode = '9';
            unit.DisableReceived = true;
            unit.ConfirmationCode = "4711";
            try
            {
                string text = ShownText(Screens.OpenFromMenu<UnitReg>("unitRegistrationToolStripMenuItem"));
                Assert.Contains("Service Status: Disabled", text);
                Assert.Contains("Operating Mode: Offshore, User Accept Disable", text);
                Assert.Contains("Disable Received: yes", text);
                Assert.Contains("Confirmation Code: 4711", text);
            }
            finally
            {
                // SimulatedReceiver.Current keeps its state for the whole run and Parser.parseInfo
                // is static, so both are restored for the tests that follow.
                unit.ServiceEnabled = true;
                unit.OperatingMode = '8';
                unit.DisableReceived = false;
                unit.ConfirmationCode = null;
                Parser.parseInfo.confirmationCode = null;
            }
        }
    }
}
