using System.IO.Ports;

namespace LBAND_Control
{
    /// <summary>
    /// Serial port parameters installed for the selected receiver type and passed to PortIO.OpenPort.
    /// </summary>
    public class portSettings
    {
        private string port;
        private int baud;
        private int dataBits;
        private Parity parity;
        private StopBits stopBits;

        public portSettings(string port, int baud, int dataBits, Parity parity, StopBits stopBits)
        {
            this.port = port;
            this.baud = baud;
            this.dataBits = dataBits;
            this.parity = parity;
            this.stopBits = stopBits;
        }

        public string Port
        {
            get { return port; }
        }

        public int Baud
        {
            get { return baud; }
        }

        public int DataBits
        {
            get { return dataBits; }
        }

        public Parity SParity
        {
            get { return parity; }
        }

        public StopBits SStopBits
        {
            get { return stopBits; }
        }
    }
}
