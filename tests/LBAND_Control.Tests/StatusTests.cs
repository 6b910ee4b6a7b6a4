/*
 * Checks the signal and status screen and the OEM parsing behind it. The first two tests drive the
 * real screen on the simulated receivers and wait for text to appear in its rich text boxes. The
 * others feed NMEA-style sentences straight into the OEM response filter and read the parser's
 * shared fields. Shown builds a Status screen directly and passes it a hand-built
 * ParsedInfoEventArgs to check how single fields are formatted.
 */
using System;
using System.Windows.Forms;
using LBAND_Control.Stubs;
using Xunit;

namespace LBAND_Control.Tests
{
    public class StatusTests : ScreenTests
    {
        [Fact]
        public void LbrStatusShowsTheReceiversAsciiDisplayUntilExit()
        {
            Screens.Connect("LBR");
            Status screen = Screens.OpenFromMenu<Status>("signalAndStatusInformationToolStripMenuItem");
            RichTextBox box = Screens.Find<RichTextBox>(screen, "statusTextBox");
            // The LBR status text is complete once it ends with the prompt, so the wait stops
            // there.
            Screens.Pump(() => box.Text.EndsWith("####>"));
            Assert.StartsWith("$TD L-Band Receiver Status", box.Text);
            Assert.Contains("Beam         : 98W  1527750000 Hz  1200 baud", box.Text);

            Screens.Find<Button>(screen, "exitButton").PerformClick();
            Assert.True(Startup.mainMenu.Visible);
            // Pumps for a fixed 500 ms so the commands sent on exit reach the stub, which then
            // reports SBF output on port 1 again.
            Screens.Pump(() => false, 500);
            Assert.Equal("SBF", ((LbrReceiver)SimulatedReceiver.Current).PortOutput[0]);
        }

        [Fact]
        public void OemStatusShowsSignalDiagnosticsAndPosition()
        {
            Screens.Connect("OEM");
            Status screen = Screens.OpenFromMenu<Status>("signalAndStatusInformationToolStripMenuItem");
            RichTextBox status = Screens.Find<RichTextBox>(screen, "statusTextBox");
            RichTextBox diagnostics = Screens.Find<RichTextBox>(screen, "diagnosticsTextBox");
            Screens.Pump(() => status.Text.Contains("- lon\t= 000o 07'51.1\"W"), 10000);

            Assert.Contains(" Frame Sync\t\t: in-lock", status.Text);
            Assert.Contains(" Bit Error Rate\t\t: E-5", status.Text);
            Assert.Contains(" Signal Strength\t\t: 2.3V", status.Text);
            Assert.Contains(" Decoder Access Status\t: Enabled", status.Text);
            Assert.Contains(" Position Input\t\t: ( 8 sats, DiffCorr )", status.Text);
            Assert.Contains("- lat\t= 51o 30' 24.7\"N", status.Text);
            Assert.Contains("- lon\t= 000o 07'51.1\"W", status.Text);
            Assert.Contains(" Quality Figure\t\t\t: 5", diagnostics.Text);
            Assert.Contains(" BER(min, av, max)\t\t: (4, 5, 6)", diagnostics.Text);
        }

        private static string Sentence(string body)
        {
            // Appends the checksum the OEM stub computes for the body, so each sentence is framed
            // as the stub would send it.
            return "$" + body + "*" + OemReceiver.Checksum(body) + "\r\n";
        }

        private static void Feed(string text)
        {
            Program.myOEM.OEMResponseFilter(text.ToCharArray(), text.Length);
        }

        [Fact]
        public void SignalStrengthIsTheHexValueOver468InTenths()
        {
            // 0x1248 is 4680, and 4680 / 468 gives 10 tenths, shown as 1.0.
            Feed(Sentence("PRPS,DDS,11111,5,1248,V,120,035,10,00,0000000"));
            Assert.Equal("1.0", Parser.parseInfo.signalStrength);
            // 0x0F9C is 3996, and 3996 / 468 gives about 8.5 tenths; the fraction is dropped, so
            // it shows 0.8.
            Feed(Sentence("PRPS,DDS,10101,5,0F9C,G,-40,000,20,00,0000000"));
            Assert.Equal("0.8", Parser.parseInfo.signalStrength);
            Assert.Equal("out-of-lock", Parser.parseInfo.symbolLock);
            Assert.Equal("G (General ID)", Parser.parseInfo.serviceID);
            Assert.Equal("", Parser.parseInfo.AGC);
            Assert.Equal("Disabled", Parser.parseInfo.serviceStatus);
        }

        [Fact]
        public void GpsSecondsUnderTenKeepTheirTenths()
        {
            // 5130.08333 is 51 degrees and 30.08333 minutes, and 0.08333 min × 60 ≈ 4.9998 s,
            // shown as 04.9 with two digits and truncated tenths; 0.0135 min × 60 = 0.81 s shows
            // as 00.8.
            Feed(Sentence("PRPS,GGA,123456,5130.08333,N,00007.01350,W,2,08"));
            Assert.Equal("51o 30' 04.9\"N", Parser.parseInfo.gpsLat);
            Assert.Equal("000o 07'00.8\"W", Parser.parseInfo.gpsLong);
        }

        private static string Shown(Func<ParsedInfoEventArgs> info, string box)
        {
            // Sets the configured receiver type before the screen is built; WriteToTextBox is then
            // called with a null sender and the event built by info.
            Program.programConfig.Type = " LD3 (Thales OEM)";
            using (Status screen = new Status())
            {
                ParsedInfoEventArgs e = info();
                screen.WriteToTextBox(null, ref e);
                return Screens.Find<RichTextBox>(screen, box).Text;
            }
        }

        [Fact]
        public void DiagnosticFlagsListEachConditionThatFailed()
        {
            // "01010" holds three zero digits and three conditions are listed; the text after '*'
            // adds no entry. "11111" lists none.
            string shown = Shown(() => new ParsedInfoEventArgs { diagnosticSection = true, dStatusFlags = "01010*3F\r" }, "diagnosticsTextBox");
            Assert.EndsWith("Signal Flag Errors\t\t\t:  Frame Sync\r\n\t\t\t\t& Signal State\r\n\t\t\t\t& Ref. Lock", shown);
            shown = Shown(() => new ParsedInfoEventArgs { diagnosticSection = true, dStatusFlags = "11111" }, "diagnosticsTextBox");
            Assert.EndsWith("Signal Flag Errors\t\t\t: ", shown);
        }

        [Fact]
        public void GpsQualityCodesNameTheFix()
        {
            Func<string, string> position = quality => Shown(() => new ParsedInfoEventArgs
            {
                statusSection = true, utcTime = "12h 34m 56s", gpsQuality = quality, gpsUsedSVs = "7"
            }, "statusTextBox");
            Assert.Contains("Position Input\t\t: ( 7 sats, Fix unavailable )", position("0"));
            Assert.Contains("( 7 sats, GPS only )", position("1"));
            Assert.Contains("( 7 sats, DiffCorr )", position("2"));
            Assert.Contains("( 7 sats, Estimated )", position("6"));
            // Quality 3 has no name, so the bracket is left open and the next line follows at
            // once.
            Assert.Contains("( 7 sats, \r\n\t\t\t- time", position("3"));
        }
    }
}
