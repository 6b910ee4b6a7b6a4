// Stand-in for the "LBR" receiver, a device (ASCII commands at 115200 baud); see SimulatedReceiver.cs.
// Each reply echoes the command after "$L: ", then the body, then the port prompt; a command it does
// not know gets "$L? ...". While the PC's port (SER1) outputs ASCIIDisplay, a "$TD ... ####>" status
// block is sent every second.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace LBAND_Control.Stubs
{
    public class LbrReceiver : SimulatedReceiver
    {
        private const string Prompt = "SER1>";
        private static readonly string[] SbfBlockNames = { "LBandReceiverStatus", "LBandTrackerStatus", "LorlerixDecoderStatus", "LorlerixMessages" };

        public string Platform = "LD4";
        public string SerialNumber = "3012345";
        public string FullId = "LD4-LBR-3012345";
        public string MainBoard = "LBR3";
        public string FirmwareVersion = "2.3.1";
        public string DecoderVersion = "1.5.2";
        public string BootLoaderVersion = "1.0.7";

        public Beam UserBeam = new Beam("Custom", "P", 1550000000, 2400);
        public string SelectedBeam = "Lorlerix" + StandardBeams[1].Name;
        public string AntennaPower = "on";

        // SER1, SER2, SER3: baud rate, input, output ("+"-joined list or "none").
        public int[] PortBaud = { 115200, 19200, 38400 };
        public string[] PortInput = { "CMD", "none", "CMD" };
        public string[] PortOutput = { "SBF", "RTCMb", "none" };
        // SBF blocks of Stream1..Stream3, output on SER1..SER3.
        public List<string>[] SbfBlocks = { new List<string> { "LBandReceiverStatus" }, new List<string>(), new List<string>() };

        // Reference stations and the RTCMa / RTCMb selections.
        public HashSet<string> RtcmA = new HashSet<string>(ReferenceStations.Take(4));
        public HashSet<string> RtcmB = new HashSet<string>();

        private Timer asciiDisplay;

        // Reset and boot loader: a hard reset reboots, and "GARx,saub" sent while booting stops in
        // the boot loader, which loads S-records, writes them with "autoscr" and boots them.
        private enum Stage { Running, Booting, BootLoader, Loading }
        private Stage stage = Stage.Running;
        private Timer bootWindow;
        private string bootInput;
        private SortedDictionary<uint, byte> loaded = new SortedDictionary<uint, byte>();
        private uint startAddress;
        private int rejectedRecords;
        private bool upgraded;
        public byte[] FirmwareImage = new byte[0];

        protected override int Baud
        {
            get { return 115200; }
        }

        protected override void Received(char c)
        {
            if (stage != Stage.Booting)
            {
                base.Received(c);
                return;
            }
            bootInput += c;
            if (bootInput.EndsWith("GARx,saub"))
            {
                bootWindow.Dispose();
                stage = Stage.BootLoader;
                Send("\r\nU-Boot 1.1.4 (LBR boot loader)\r\n\r\nU-Boot> ");
            }
        }

        private void Reboot()
        {
            stage = Stage.Booting;
            bootInput = "";
            Send("$E: LBR is booting\r\n");
            bootWindow = new Timer(delegate
            {
                lock (this)
                {
                    if (stage == Stage.Booting)
                    {
                        stage = Stage.Running;
                        Send("  LBR firmware " + FirmwareVersion + " running\r\n" + Prompt);
                    }
                }
            }, null, 1500, Timeout.Infinite);
        }

        private void BootLoaderCommand(string text)
        {
            switch (text)
            {
                case "loads":
                    loaded.Clear();
                    rejectedRecords = 0;
                    stage = Stage.Loading;
                    Send("## Ready for S-Record download ...\r\n");
                    break;
                case "autoscr 0x20000000":
                    // The upgrade script writes the loaded image only when every record was good
                    // and the start address lies in it.
                    upgraded = rejectedRecords == 0 && loaded.Count > 0 && startAddress >= loaded.Keys.First() && startAddress <= loaded.Keys.Last();
                    if (upgraded)
                        FirmwareImage = loaded.Values.ToArray();
                    Send("## Executing script at 20000000\r\nupgrade: executed\r\nU-Boot> ");
                    break;
                case "run bootrtems":
                    if (upgraded)
                    {
                        stage = Stage.Running;
                        Send("## Starting application at 0x" + startAddress.ToString("X8") + " ...\r\n  LBR firmware running\r\n" + Prompt);
                    }
                    else
                        Send("## Booting failed: no valid firmware image\r\nU-Boot> ");
                    break;
                case "reset":
                    Reboot();
                    break;
                default:
                    Send("Unknown command '" + text + "' - try 'help'\r\nU-Boot> ");
                    break;
            }
        }

        /// <summary>Takes one S-record: data (S1-S3) is kept, an end record (S7-S9) ends the download.</summary>
        private void Record(string text)
        {
            byte[] bytes = text.Length > 4 && text[0] == 'S' ? Hex(text.Substring(2)) : null;
            int type = text.Length > 1 ? text[1] - '0' : -1;
            int addressLength = type == 0 || type == 1 || type == 5 || type == 9 ? 2 : type == 2 || type == 8 ? 3 : type == 3 || type == 7 ? 4 : 0;
            if (bytes == null || addressLength == 0 || bytes[0] != bytes.Length - 1 || bytes.Length < addressLength + 2
                || bytes.Aggregate(0, (sum, b) => sum + b) % 256 != 0xFF)
            {
                rejectedRecords++;
                return;
            }
            uint address = 0;
            for (int i = 1; i <= addressLength; i++)
                address = (address << 8) | bytes[i];
            if (type >= 1 && type <= 3)
            {
                for (int i = addressLength + 1; i < bytes.Length - 1; i++)
                    loaded[address + (uint)(i - addressLength - 1)] = bytes[i];
            }
            else if (type >= 7)
            {
                startAddress = address;
                stage = Stage.BootLoader;
                uint first = loaded.Count > 0 ? loaded.Keys.First() : 0, last = loaded.Count > 0 ? loaded.Keys.Last() : 0;
                Send("## First Load Addr = 0x" + first.ToString("X8") + "\r\n## Last  Load Addr = 0x" + last.ToString("X8")
                    + "\r\n## Total Size      = 0x" + loaded.Count.ToString("X8") + " = " + loaded.Count + " Bytes\r\n"
                    + "## Start Addr      = 0x" + startAddress.ToString("X8") + "\r\nU-Boot> ");
            }
        }

        protected override void Command(string text)
        {
            if (stage == Stage.BootLoader)
            {
                BootLoaderCommand(text);
                return;
            }
            if (stage == Stage.Loading)
            {
                Record(text);
                return;
            }
            string[] args = text.Split(',');
            string body = null;
            switch (args[0])
            {
                case "lif":
                    if (text == "lif,Identification")
                        body = "<Identification>\r\n  <hwplatform name=\"" + Platform + "\" serialnr=\"" + SerialNumber
                            + "\" rxfullid=\"" + FullId + "\"/>\r\n  <mainboard type=\"" + MainBoard + "\"/>\r\n  <gnssfw version=\""
                            + FirmwareVersion + "\"/>\r\n  <wadiff id=\"" + DecoderVersion + "\"/>\r\n  <bootloader version=\""
                            + BootLoaderVersion + "\"/>\r\n</Identification>\r\n";
                    else if (text == "lif,LorlerixSubscriptionInfo")
                        body = "  LorlerixSubscriptionInfo," + SubscriptionFields() + "," + ConfirmationCode + "\r\n";
                    break;
                case "llbb":
                    body = "  User1, " + BeamLine(UserBeam);
                    foreach (Beam beam in StandardBeams)
                        body += "  Lorlerix" + beam.Name + ", " + BeamLine(beam);
                    break;
                case "glsm":
                    body = "  LBandSelectMode, manual, Lorlerix, " + SelectedBeam + "\r\n";
                    break;
                case "slsm":
                    if (args.Length == 4 && args[1] == "manual" && args[2] == "Lorlerix"
                        && (args[3] == "User1" || StandardBeams.Any(b => "Lorlerix" + b.Name == args[3])))
                    {
                        SelectedBeam = args[3];
                        body = "  LBandSelectMode, manual, Lorlerix, " + SelectedBeam + "\r\n";
                    }
                    break;
                case "slbb":
                    long frequency;
                    int rate;
                    if (args.Length == 7 && args[1] == "User1" && long.TryParse(args[2], out frequency) && frequency >= 1525000000
                        && frequency <= 1559000000 && args[3].StartsWith("baud") && int.TryParse(args[3].Substring(4), out rate)
                        && args[4].Length > 0 && args[4].Length <= 8 && args[5].Length == 1)
                    {
                        UserBeam = new Beam(args[4], args[5], frequency, rate);
                        body = "  User1, " + BeamLine(UserBeam);
                    }
                    break;
                case "gapw":
                    if (text == "gapw,Main")
                        body = "  AntennaPower, Main, " + AntennaPower + "\r\n";
                    break;
                case "sapw":
                    if (text == "sapw,Main,on" || text == "sapw,Main,off")
                    {
                        AntennaPower = args[2];
                        body = "  AntennaPower, Main, " + AntennaPower + "\r\n";
                    }
                    break;
                case "gcs":
                    body = "";
                    for (int i = 0; i < 3; i++)
                        body += "  COMSettings, SER" + (i + 1) + ", baud" + PortBaud[i] + ", bits8, No, bit1, none\r\n";
                    break;
                case "scs":
                    int baudPort = PortIndex(args, 1);
                    int baud;
                    if (baudPort >= 0 && args.Length == 7 && args[2].StartsWith("baud") && int.TryParse(args[2].Substring(4), out baud))
                    {
                        PortBaud[baudPort] = baud;
                        body = "  COMSettings, " + args[1] + ", " + args[2] + ", bits8, No, bit1, none\r\n";
                    }
                    break;
                case "gdio":
                    body = DataInOut(0) + DataInOut(1) + DataInOut(2);
                    break;
                case "gso":
                    body = "";
                    for (int i = 0; i < 3; i++)
                        body += "  SBFOutput, Stream" + (i + 1) + ", SER" + (i + 1) + ", " + Join(SbfBlocks[i]) + ", OnChange\r\n";
                    break;
                case "sso":
                    int stream = args.Length == 5 ? Array.IndexOf(new[] { "Stream1", "Stream2", "Stream3" }, args[1]) : -1;
                    if (stream >= 0 && args[2] == "SER" + (stream + 1)
                        && args[3].TrimStart('+', '-').Split('+').All(block => SbfBlockNames.Contains(block)))
                    {
                        SbfBlocks[stream] = Change(Join(SbfBlocks[stream]), args[3]);
                        body = "  SBFOutput, " + args[1] + ", " + args[2] + ", " + Join(SbfBlocks[stream]) + ", OnChange\r\n";
                    }
                    break;
                case "lvrs":
                    body = "";
                    foreach (string station in ReferenceStations)
                        body += "  LorlerixReferenceStation, " + station + "\r\n";
                    break;
                case "gvrs":
                    body = StationSelection("RTCMa", RtcmA) + StationSelection("RTCMb", RtcmB);
                    break;
                case "svrs":
                    HashSet<string> selection = args.Length != 3 ? null : args[1] == "RTCMa" ? RtcmA : args[1] == "RTCMb" ? RtcmB : null;
                    string id = args.Length == 3 ? args[2].Substring(1) : null;
                    if (selection != null && (args[2] == "all" || args[2] == "none" || ReferenceStations.Contains(id)))
                    {
                        if (args[2] == "all")
                            selection.UnionWith(ReferenceStations);
                        else if (args[2] == "none")
                            selection.Clear();
                        else if (args[2][0] == '+')
                            selection.Add(id);
                        else if (args[2][0] == '-')
                            selection.Remove(id);
                        body = StationSelection(args[1], selection);
                    }
                    break;
                case "erst":
                    if (text == "erst,Hard,none")
                        body = "  Hard reset\r\n";
                    break;
                case "eccf":
                    if (text == "eccf,Current,Boot")
                        body = "  Current configuration saved to Boot\r\n";
                    break;
                case "sdio":
                    int port = PortIndex(args, 1);
                    if (port >= 0 && (args.Length == 4 || (args.Length == 5 && args[4] == "")))
                    {
                        // An empty input or output field leaves that setting as it is.
                        if (args[2] != "")
                            PortInput[port] = args[2];
                        if (args[3] != "")
                            PortOutput[port] = Join(Change(PortOutput[port], args[3]));
                        body = DataInOut(port);
                        Display(PortOutput[0].Split('+').Contains("ASCIIDisplay"));
                    }
                    break;
            }
            if (body != null)
            {
                Send("$L: " + text + "\r\n" + body + Prompt);
                if (args[0] == "erst")
                    Reboot();
            }
            else
                Send("$L? " + text + ": Invalid command!\r\n" + Prompt);
        }

        private static int PortIndex(string[] args, int index)
        {
            return args.Length > index ? Array.IndexOf(new[] { "SER1", "SER2", "SER3" }, args[index]) : -1;
        }

        /// <summary>"+X" adds X to the list, "-X" removes it, anything else replaces the list.</summary>
        private static List<string> Change(string list, string change)
        {
            List<string> items = list.Split('+').Where(item => item != "none" && item != "").ToList();
            if (change.StartsWith("+") || change.StartsWith("-"))
            {
                items.Remove(change.Substring(1));
                if (change[0] == '+')
                    items.Add(change.Substring(1));
                return items;
            }
            return new List<string>(change.Split('+'));
        }

        private static string Join(IEnumerable<string> items)
        {
            string joined = string.Join("+", items);
            return joined == "" ? "none" : joined;
        }

        private string DataInOut(int port)
        {
            return "  DataInOut(SER" + (port + 1) + ", " + PortInput[port] + ", " + PortOutput[port] + ")\r\n";
        }

        /// <summary>Frequency, data rate, name, ID and state, as llbb lists each beam.</summary>
        private static string BeamLine(Beam beam)
        {
            return beam.Frequency + ", baud" + beam.DataRate + ", \"" + beam.Name + "\",\"" + beam.Id + "\",Enabled\r\n";
        }

        /// <summary>none, all, all-(those not selected) or the selected stations, joined by '+'.</summary>
        private static string StationSelection(string stream, HashSet<string> selected)
        {
            string list;
            if (selected.Count == 0)
                list = "none";
            else if (selected.Count == ReferenceStations.Length)
                list = "all";
            else if (selected.Count > ReferenceStations.Length / 2)
                list = "all-" + string.Join("+", ReferenceStations.Where(station => !selected.Contains(station)));
            else
                list = string.Join("+", ReferenceStations.Where(selected.Contains));
            return "  LorlerixReferenceStations, " + stream + ", \"" + list + "\"\r\n";
        }

        private void Display(bool on)
        {
            if (on && asciiDisplay == null)
                asciiDisplay = new Timer(delegate { lock (this) { Send(StatusBlock()); } }, null, 1000, 1000);
            else if (!on && asciiDisplay != null)
            {
                asciiDisplay.Dispose();
                asciiDisplay = null;
            }
        }

        private string StatusBlock()
        {
            Beam beam = SelectedBeam == "User1" ? UserBeam : StandardBeams.First(b => "Lorlerix" + b.Name == SelectedBeam);
            return "$TD L-Band Receiver Status        " + DateTime.UtcNow.ToString("HH:mm:ss") + " UTC\r\n"
                + "  Beam         : " + beam.Name + "  " + beam.Frequency + " Hz  " + beam.DataRate + " baud\r\n"
                + "  Antenna      : power " + AntennaPower + "\r\n"
                + "  Tracker      : locked  C/N0 " + CarrierToNoise.ToString("0.0") + " dB-Hz  offset " + TuningOffset + " Hz\r\n"
                + "  Decoder      : service " + (ServiceEnabled ? "enabled" : "disabled") + ", " + (RtcmA.Count + RtcmB.Count) + " station selections\r\n"
                + "####>";
        }
    }
}
