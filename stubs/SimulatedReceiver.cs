// Stand-in for the L-band receiver, a device that is not rebuilt here. It sits on the last of the
// PC's serial ports and answers the commands the program sends, from state it keeps, in the reply
// layouts that LBR1.cs and OEM.cs read. Settings, read from the environment:
//   LBAND_RECEIVER  LBR or OEM (default LBR): which receiver is attached.
//   LBAND_PORTS     the PC's port names, comma-separated (default COM1); empty means no ports.
// A receiver answers only when its port was opened at its own rate (LBR 115200, OEM 9600).
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;

namespace LBAND_Control.Stubs
{
    public abstract class SimulatedReceiver
    {
        /// <summary>A satellite beam: name, one-character ID, frequency (Hz) and data rate (bps).</summary>
        public class Beam
        {
            public string Name;
            public string Id;
            public long Frequency;
            public int DataRate;

            public Beam(string name, string id, long frequency, int dataRate)
            {
                Name = name;
                Id = id;
                Frequency = frequency;
                DataRate = dataRate;
            }
        }

        /// <summary>The service's standard beams, the same for both kinds.</summary>
        public static readonly Beam[] StandardBeams = new[] { "25E", "98W", "143.5E", "AORE", "AORW", "IOR", "POR", "EMEA",
            "NA-E", "NA-W", "SA", "APAC", "AUS", "ME", "AF" }
            .Select((name, i) => new Beam(name, "123456789ABCDEF".Substring(i, 1), 1525500000 + i * 2250000L, 600 << (i % 4))).ToArray();

        /// <summary>The service's reference station IDs.</summary>
        public static readonly string[] ReferenceStations = { "3016", "3027", "3044", "3045", "3046", "3048", "3055", "3059",
            "3080", "3093", "3095", "3096", "3102", "3110", "3117", "3121", "3134", "3142", "3150", "3163", "3171", "3188",
            "3194", "3207", "3215", "3226" };

        private static LbrReceiver lbr;
        private static OemReceiver oem;
        private readonly StringBuilder line = new StringBuilder();
        private SerialPort port;

        // Service subscription, reported by both kinds; only a test's own call changes it.
        public bool ServiceEnabled = true;
        public char OperatingMode = '8';
        public bool DisableReceived = false;
        public string[] Subscriptions = { "T01", "T07" };
        public string ServiceCharacter = "V";
        public string ServiceArea = "04";
        public string ServiceLevel = "2";
        public string ConfirmationCode = null;

        // Signal, shown by both kinds' status reports.
        public double CarrierToNoise = 44.8;
        public int TuningOffset = 120;

        public static string[] PortNames()
        {
            string names = Environment.GetEnvironmentVariable("LBAND_PORTS");
            if (names == null)
                names = "COM1";
            string[] ports = names.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ports.Length; i++)
                ports[i] = ports[i].Trim();
            return ports;
        }

        /// <summary>The receiver chosen by LBAND_RECEIVER; each kind keeps its state for the whole run.</summary>
        public static SimulatedReceiver Current
        {
            get
            {
                if ("OEM".Equals(Environment.GetEnvironmentVariable("LBAND_RECEIVER"), StringComparison.OrdinalIgnoreCase))
                    return oem ?? (oem = new OemReceiver());
                return lbr ?? (lbr = new LbrReceiver());
            }
        }

        /// <summary>Brings both kinds back to their first state, as at the start of a run (for the tests).</summary>
        public static void Reset()
        {
            lbr = null;
            oem = null;
        }

        internal static SimulatedReceiver AttachedTo(string portName)
        {
            string[] ports = PortNames();
            return (ports.Length > 0 && ports[ports.Length - 1] == portName) ? Current : null;
        }

        protected abstract int Baud { get; }

        /// <summary>Handles one command line, without its line ending.</summary>
        protected abstract void Command(string text);

        internal void Receive(SerialPort from, byte[] buffer, int offset, int count)
        {
            lock (this)
            {
                if (from.BaudRate != Baud)
                    return;     // At another rate the receiver sees only noise.
                port = from;
                for (int i = offset; i < offset + count; i++)
                    Received((char)buffer[i]);
            }
        }

        /// <summary>Gathers characters into command lines, ended by CR or LF.</summary>
        protected virtual void Received(char c)
        {
            if (c == '\r' || c == '\n')
            {
                if (line.Length > 0)
                    Command(line.ToString());
                line.Length = 0;
            }
            else
            {
                line.Append(c);
            }
        }

        /// <summary>Status, mode, disable received, subscriptions, service character, area and level.</summary>
        protected string SubscriptionFields()
        {
            return (ServiceEnabled ? "E" : "D") + "," + OperatingMode + "," + (DisableReceived ? "1" : "0") + ","
                + string.Join(",", Subscriptions) + "," + ServiceCharacter + "," + ServiceArea + "," + ServiceLevel;
        }

        /// <summary>The bytes that pairs of hex digits stand for; null when the text is not such pairs.</summary>
        protected static byte[] Hex(string text)
        {
            if (text.Length % 2 != 0 || !text.All(Uri.IsHexDigit))
                return null;
            return Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(2 * i, 2), 16)).ToArray();
        }

        protected void Send(string text)
        {
            port.Deliver(text);
        }
    }
}
