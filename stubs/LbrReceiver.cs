// Stand-in for the "LBR" receiver, a device (ASCII commands at 115200 baud); see SimulatedReceiver.cs.
// Each reply echoes the command after "$L: ", then the body, then the port prompt.
namespace LBAND_Control.Stubs
{
    public class LbrReceiver : SimulatedReceiver
    {
        private const string Prompt = "SER1>";

        public string Platform = "LD4";
        public string SerialNumber = "3012345";
        public string FullId = "LD4-LBR-3012345";
        public string MainBoard = "LBR3";
        public string FirmwareVersion = "2.3.1";
        public string DecoderVersion = "1.5.2";
        public string BootLoaderVersion = "1.0.7";

        protected override int Baud
        {
            get { return 115200; }
        }

        protected override void Command(string text)
        {
            string[] args = text.Split(',');
            if (text == "lif,Identification")
            {
                Reply(text, "<Identification>\r\n  <hwplatform name=\"" + Platform + "\" serialnr=\"" + SerialNumber
                    + "\" rxfullid=\"" + FullId + "\"/>\r\n  <mainboard type=\"" + MainBoard + "\"/>\r\n  <gnssfw version=\""
                    + FirmwareVersion + "\"/>\r\n  <wadiff id=\"" + DecoderVersion + "\"/>\r\n  <bootloader version=\""
                    + BootLoaderVersion + "\"/>\r\n</Identification>\r\n");
            }
            else if (text == "lif,LorlerixSubscriptionInfo")
            {
                Reply(text, "  LorlerixSubscriptionInfo," + SubscriptionFields() + "," + ConfirmationCode + "\r\n");
            }
            else
            {
                Send("$L? " + text + ": Invalid command!\r\n" + Prompt);
            }
        }

        private void Reply(string command, string body)
        {
            Send("$L: " + command + "\r\n" + body + Prompt);
        }
    }
}
