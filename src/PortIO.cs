using System;
using System.Text;

namespace LBAND_Control
{
    class PortIO
    {
        // Delegate and Event declarations:
        public delegate void InputDataHandler(Object portIO, EventArgs e);
        private event InputDataHandler e_DataInput;

        char[] receivedData = new char[2000];

        // Local Class Variables
        private int readLen;

        public System.IO.Ports.SerialPort serialPort;    // Object we feed data / port commands into.

        public PortIO()
        {
        }

        public event InputDataHandler OnDataInput
        {
            add
            {
                this.e_DataInput += value;
            }

            remove
            {
                this.e_DataInput -= value;
            }
        }

        /// <summary>
        /// Opens the port with the given settings and subscribes to received data. Returns false if
        /// Open throws one of the three caught exceptions or the port is not open afterwards.
        /// </summary>
        public bool OpenPort(portSettings settings)
        {
            // Setup a serial port for async communications.
            this.serialPort = new System.IO.Ports.SerialPort(settings.Port);
            this.serialPort.ReadBufferSize = 8192;
            this.serialPort.Encoding = System.Text.Encoding.UTF8;
            this.serialPort.BaudRate = settings.Baud;
            this.serialPort.Parity = settings.SParity;
            this.serialPort.DataBits = settings.DataBits;
            this.serialPort.StopBits = settings.SStopBits;
            this.serialPort.ReadTimeout = 500;
            // A threshold of 1 raises DataReceived for every byte that arrives. The handler's
            // delay then gathers a sentence into one read.
            this.serialPort.ReceivedBytesThreshold = 1;

            // Ready the port for action.
            try
            {
                this.serialPort.Open();
            }
            catch (System.InvalidOperationException)
            {
                return (false);
            }
            catch (System.UnauthorizedAccessException)
            {
                return (false);
            }
            catch (System.IO.IOException)
            {
                return (false);
            }
            if (this.serialPort.IsOpen)
            {
                // This may be unnecessary - Comm-fu is shaky at the mo...
                this.serialPort.DiscardInBuffer();
                this.serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort_DataReceived);
            }
            else
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// The handler detaches from and flushes this.serialPort, but the open state it checks and
        /// the port it closes are the argument. The argument is disposed even when it is not open.
        /// </summary>
        public void ClosePort(System.IO.Ports.SerialPort port)
        {
            // Close the port if open.
            if (port.IsOpen)
            {
                serialPort.DiscardInBuffer();
                serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived);
                port.Close();
            }
            port.Dispose();
        }

        // Events to receive and notify of data in to and out from the port respectively.
        // The port may raise several receive events at once on pool threads. They run one at a
        // time, because each reads the port into the shared receivedData and readLen.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            // Read data. Then if read fully without timeout (or be stuck in loop)
            // call the function pointer e_DataInput passing the read in data.
            int bytes = 0;
            int bytesRead = 0;

            // The sleep runs on the port's event thread. It lets a whole reply arrive so that most
            // sentences come in one block.
            System.Threading.Thread.Sleep(250);   // Wait for the OEM to fill its UART buffer.

            this.readLen = 0;
            try
            {
                bytes = serialPort.BytesToRead;
                this.readLen = bytes; // We need to take a local copy BEFORE we send it to the receive handler - the calling function seems to corrupt the variable somehow...
            }
            catch (InvalidOperationException)
            {
                this.readLen = 0;
            }

            // Reads byte by byte into receivedData. When the buffer is nearly full, that part is
            // passed on and the buffer is reused, so the listener must use InputChars and ReadLen
            // during the callback.
            while (bytes > 0)
            {
                try
                {
                    this.receivedData[bytesRead++] = (char)serialPort.ReadByte();
                    bytes--;
                }
                catch (InvalidOperationException)
                {
                    this.readLen = 0;
                    bytes = 0;  // The port has gone away; stop reading.
                }

                if (bytes > 0 && bytesRead >= this.receivedData.Length - 1)
                {
                    // The receive buffer is full: hand this block on and keep reading into it.
                    this.readLen = bytesRead;
                    this.receivedData[bytesRead] = '\0';
                    if (this.e_DataInput != null)
                    {
                        this.e_DataInput(this, e);
                    }
                    bytesRead = 0;
                    this.readLen = bytes;
                }
            }

            // ReadLen still holds the last count set, so nothing is raised when BytesToRead was 0
            // or the port failed.
            if (ReadLen > 0)
            {
                // There is some data. Send it back.
                this.readLen = bytesRead;
                this.receivedData[bytesRead] = '\0';
                if (this.e_DataInput != null)
                {
                    this.e_DataInput(this, e);
                }
            }
        }

        public int ReadLen
        {
            get { return this.readLen; }
            set { this.readLen = value; }
        }

        public char[] InputChars
        {
            get { return this.receivedData; }
        }
    }
}
