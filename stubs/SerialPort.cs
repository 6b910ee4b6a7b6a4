// Stand-in for System.IO.Ports.SerialPort (compiled in when not building on Windows). Mono's own
// port cannot serve this program: its ReceivedBytesThreshold setter throws, DataReceived is never
// raised and a pty is refused at Open. This port holds only the members src/ calls. Bytes written
// go to the simulated receiver attached to the port name (see SimulatedReceiver.cs); bytes the
// receiver sends back wait in the port, and DataReceived is raised for them on a background
// thread, as the real port does. Parity and StopBits stay the framework's.
using System.Collections.Generic;
using System.Text;
using System.Threading;
using LBAND_Control.Stubs;

namespace System.IO.Ports
{
    public delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    public class SerialDataReceivedEventArgs : EventArgs
    {
    }

    public class SerialPort : IDisposable
    {
        private readonly string portName;
        private readonly Queue<byte> input = new Queue<byte>();
        private SimulatedReceiver receiver;
        private bool open;
        private bool dataArrived;

        public SerialPort(string portName)
        {
            this.portName = portName;
            Encoding = Encoding.ASCII;
            BaudRate = 9600;
            DataBits = 8;
            StopBits = StopBits.One;
            ReceivedBytesThreshold = 1;
        }

        public int ReadBufferSize { get; set; }
        public Encoding Encoding { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public int ReadTimeout { get; set; }
        public int ReceivedBytesThreshold { get; set; }

        public event SerialDataReceivedEventHandler DataReceived;

        public static string[] GetPortNames()
        {
            return SimulatedReceiver.PortNames();
        }

        public bool IsOpen
        {
            get { lock (input) { return open; } }
        }

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("The port '" + portName + "' is already open.");
            if (Array.IndexOf(GetPortNames(), portName) < 0)
                throw new IOException("The port '" + portName + "' does not exist.");
            receiver = SimulatedReceiver.AttachedTo(portName);
            open = true;
            Thread eventThread = new Thread(RaiseDataReceived);
            eventThread.IsBackground = true;
            eventThread.Start();
        }

        public int BytesToRead
        {
            get { lock (input) { CheckOpen(); return input.Count; } }
        }

        public int ReadByte()
        {
            lock (input)
            {
                CheckOpen();
                if (input.Count == 0)
                    throw new TimeoutException("No byte arrived on '" + portName + "'.");
                return input.Dequeue();
            }
        }

        public void DiscardInBuffer()
        {
            lock (input)
            {
                CheckOpen();
                input.Clear();
            }
        }

        public void Write(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            byte[] bytes = Encoding.GetBytes(text);
            Write(bytes, 0, bytes.Length);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            lock (input)
            {
                CheckOpen();
            }
            if (receiver != null)
                receiver.Receive(this, buffer, offset, count);
        }

        public void Close()
        {
            lock (input)
            {
                open = false;
                input.Clear();
                Monitor.PulseAll(input);
            }
        }

        public void Dispose()
        {
            Close();
        }

        // Called by the receiver: the bytes wait in the port until the program reads them.
        internal void Deliver(string text)
        {
            lock (input)
            {
                if (!open)
                    return;
                foreach (char c in text)
                    input.Enqueue((byte)c);
                dataArrived = true;
                Monitor.PulseAll(input);
            }
        }

        private void CheckOpen()
        {
            if (!open)
                throw new InvalidOperationException("The port '" + portName + "' is closed.");
        }

        // One event thread per open port, so handlers run one at a time, as on the real port.
        private void RaiseDataReceived()
        {
            while (true)
            {
                lock (input)
                {
                    while (open && !(dataArrived && input.Count >= ReceivedBytesThreshold))
                        Monitor.Wait(input);
                    if (!open)
                        return;
                    dataArrived = false;
                }
                SerialDataReceivedEventHandler handler = DataReceived;
                if (handler != null)
                    handler(this, new SerialDataReceivedEventArgs());
            }
        }
    }
}
