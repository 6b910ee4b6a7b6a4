// Stand-in for the "OEM" receiver, a device ($PRPS sentences with XOR checksums at 9600 baud); see
// SimulatedReceiver.cs. A sentence whose checksum does not match is dropped.
namespace LBAND_Control.Stubs
{
    public class OemReceiver : SimulatedReceiver
    {
        public string UnitCode = "4017321";
        public string OtpromVersion = "1.02";
        public string FlashVersion = "2.2.9";
        public string DspConstants = "C07";
        public string DspFirmware = "3.4";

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
            if (field[0] != "PRPS" || field.Length < 2)
                return;
            if (field[1] == "QRY" && field.Length > 2)
            {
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
                }
            }
        }

        private void Sentence(string body)
        {
            Send("$" + body + "*" + Checksum(body) + "\r\n");
        }
    }
}
