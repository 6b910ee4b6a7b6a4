// Stand-in for the "OEM" receiver, a device ($PRPS sentences with XOR checksums at 9600 baud); see
// SimulatedReceiver.cs. A sentence whose checksum does not match is dropped; a setting it accepts is
// acknowledged with $PRPS,ACK and one it refuses with $PRPS,NAK.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LBAND_Control.Stubs
{
    public class OemReceiver : SimulatedReceiver
    {
        private static readonly int[] DataRates = { 600, 1200, 2400, 4800 };

        public string UnitCode = "4017321";
        public string OtpromVersion = "1.02";
        public string FlashVersion = "2.2.9";
        public string DspConstants = "C07";
        public string DspFirmware = "3.4";

        public Beam UserBeam = new Beam("Custom  ", "P", 1550000000, 2400);
        public int SelectedChannel = 2;
        public HashSet<string> Watched = new HashSet<string>(ReferenceStations.Take(4));

        // Port A (0) and B (1): input (R) and output (T) modes, speed code and framing code.
        public int[] InputMode = { 0, 0 };
        public int[] OutputMode = { 1, 0 };
        public int[] SpeedCode = { 6, 8 };
        public int[] FramingCode = { 4, 4 };

        // Signal status: lock flags (frame sync, symbol lock, signal, carrier, reference), bit
        // error rate exponent, signal strength (V), service ID, AGC (dB) and the GPS position input.
        public string Locks = "11111";
        public int BitErrorRate = 5;
        public double SignalStrength = 2.3;
        public char ServiceId = 'V';
        public int Agc = 35;
        public string Position = "5130.41235,N,00007.85310,W";
        public char FixQuality = '2';
        public int SatellitesUsed = 8;
        private bool diagnosticReady = true;

        // Program flash: what the last finished programming wrote, and what is being written now.
        private const int FlashSize = 0x80000;
        public byte[] FirmwareImage = new byte[0];
        private bool programming;
        private List<byte> programmed;

        protected override int Baud
        {
            get { return 9600; }
        }

        public static string Checksum(string body)
        {
            int sum = 0;
            foreach (char c in body)
                sum ^= c;
            return (sum & 0xFF).ToString("X2");
        }

        protected override void Command(string text)
        {
            int star = text.LastIndexOf('*');
            if (!text.StartsWith("$") || star < 0 || Checksum(text.Substring(1, star - 1)) != text.Substring(star + 1))
                return;
            string[] field = text.Substring(1, star - 1).Split(',');
            if (field[0] != "PRPS" || field.Length < 3)
                return;
            if (field[1] == "QRY")
                Query(field);
            else
                Sentence("PRPS," + (Set(field) ? "ACK," : "NAK,") + field[1]);
        }

        private void Query(string[] field)
        {
            int number;
            switch (field[2])
            {
                case "DDV":
                    Sentence("PRPS,DDV," + UnitCode + "," + OtpromVersion + "," + FlashVersion + "," + DspConstants + "," + DspFirmware);
                    break;
                case "VST":
                    // The confirmation code follows the checksummed part; the line may end without one.
                    string body = "PRPS,VST," + SubscriptionFields();
                    Send("$" + body + "*" + Checksum(body) + "," + ConfirmationCode + "\r\n");
                    break;
                case "DDS":
                    Sentence("PRPS,DDS," + Locks + "," + BitErrorRate + "," + ((int)Math.Round(SignalStrength * 10) * 468).ToString("X4")
                        + "," + ServiceId + "," + TuningOffset + "," + Agc.ToString("000") + "," + (ServiceEnabled ? "10" : "20")
                        + ",00,000" + (Position != null ? "1" : "0") + "00" + (diagnosticReady ? "1" : "0"));
                    diagnosticReady = true;     // a new diagnostic period has begun
                    break;
                case "DDX":
                    Sentence("PRPS,DDX,05,3,1," + SelectedChannel.ToString("00") + "," + (BitErrorRate - 1) + "," + BitErrorRate + ","
                        + (BitErrorRate + 1) + "," + (SignalStrength - 0.2).ToString("0.0") + "," + SignalStrength.ToString("0.0") + ","
                        + (SignalStrength + 0.2).ToString("0.0") + "," + TuningOffset + "," + Locks);
                    diagnosticReady = false;
                    break;
                case "GGA":
                    if (Position != null)
                        Sentence("PRPS,GGA," + DateTime.UtcNow.ToString("HHmmss") + "," + Position + "," + FixQuality + ","
                            + SatellitesUsed.ToString("00") + ",1.1,45.3,M");
                    break;
                case "DDC":
                    if (field.Length == 4 && int.TryParse(field[3], out number) && number >= 1 && number <= 16)
                    {
                        Beam beam = Channel(number);
                        Sentence("PRPS,DDC," + field[3] + "," + beam.Name + "," + beam.Id + "," + beam.Frequency + ","
                            + Array.IndexOf(DataRates, beam.DataRate));
                    }
                    break;
                case "DDD":
                    Sentence("PRPS,DDD,M," + SelectedChannel.ToString("00"));
                    break;
                case "DDL":     // a "1,M,U" header with its own checksum, then "1", a blank, the id and a code per station
                    Sentence("PRPS,DDL,1,M,U*" + Checksum("PRPS,DDL,1,M,U") + ","
                        + string.Join(",", ReferenceStations.Select(id => "1,," + id + "," + (0x5D00 + int.Parse(id) % 256).ToString("X4"))));
                    break;
                case "DDR":
                    if (field.Length == 4 && field[3] == "0")
                        Sentence("PRPS,DDR,M,0," + string.Join(",", ReferenceStations.Select(id => id + "," + (Watched.Contains(id) ? "1" : "0"))));
                    break;
                case "DDP":
                    if (field.Length == 5 && (field[3] == "0" || field[3] == "1") && (field[4] == "R" || field[4] == "T"))
                    {
                        int port = field[3] == "0" ? 0 : 1;
                        Sentence("PRPS,DDP," + port + "," + field[4] + "," + (field[4] == "R" ? InputMode : OutputMode)[port] + ","
                            + SpeedCode[port] + "," + FramingCode[port]);
                    }
                    break;
            }
        }

        /// <summary>Applies a setting sentence; false when it is refused.</summary>
        private bool Set(string[] field)
        {
            int number, mode, speed, framing;
            long frequency;
            switch (field[1])
            {
                case "DDD":
                    if (field.Length == 4 && field[2] == "M" && int.TryParse(field[3], out number) && number >= 1 && number <= 16)
                    {
                        SelectedChannel = number;
                        return true;
                    }
                    break;
                case "DDC":
                    if (field.Length == 7 && field[2] == "16" && field[3].Length == 8 && field[4].Length == 1
                        && long.TryParse(field[5], out frequency) && frequency >= 1525000000 && frequency <= 1559000000
                        && int.TryParse(field[6], out number) && number >= 0 && number < DataRates.Length)
                    {
                        UserBeam = new Beam(field[3], field[4], frequency, DataRates[number]);
                        return true;
                    }
                    break;
                case "DDR":
                    if (field.Length == 6 && field[2] == "M" && field[3] == "0" && ReferenceStations.Contains(field[4])
                        && (field[5] == "0" || field[5] == "1"))
                    {
                        if (field[5] == "1")
                            Watched.Add(field[4]);
                        else
                            Watched.Remove(field[4]);
                        return true;
                    }
                    break;
                case "DDP":
                    if (field.Length == 7 && (field[2] == "0" || field[2] == "1") && (field[3] == "R" || field[3] == "T")
                        && int.TryParse(field[4], out mode) && mode >= 0 && mode <= 5 && int.TryParse(field[5], out speed)
                        && speed >= 0 && speed <= 8 && int.TryParse(field[6], out framing) && framing >= 0 && framing <= 5)
                    {
                        int port = field[2] == "0" ? 0 : 1;
                        (field[3] == "R" ? InputMode : OutputMode)[port] = mode;
                        SpeedCode[port] = speed;
                        FramingCode[port] = framing;
                        return true;
                    }
                    break;
                case "DPM":     // programming mode: 1 enters it, 2 erases the flash, 0 leaves it
                    if (field.Length != 3 || (field[2] != "1" && !programming))
                        break;
                    if (field[2] == "1")
                        programming = true;
                    else if (field[2] == "2")
                        programmed = new List<byte>();
                    else if (field[2] == "0")
                    {
                        programming = false;
                        if (programmed != null)
                            FirmwareImage = programmed.ToArray();
                        programmed = null;
                    }
                    else
                        break;
                    return true;
                case "DPD":     // one block of program data, written at the next free flash address
                    byte[] data = field.Length == 4 ? Hex(field[3]) : null;
                    if (programming && programmed != null && data != null && data.Length > 0
                        && int.TryParse(field[2], NumberStyles.HexNumber, null, out number) && number == programmed.Count
                        && number + data.Length <= FlashSize)
                    {
                        programmed.AddRange(data);
                        return true;
                    }
                    break;
            }
            return false;
        }

        private Beam Channel(int number)
        {
            return number == 16 ? UserBeam : StandardBeams[number - 1];
        }

        private void Sentence(string body)
        {
            Send("$" + body + "*" + Checksum(body) + "\r\n");
        }
    }
}
