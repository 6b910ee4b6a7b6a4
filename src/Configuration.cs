namespace LBAND_Control
{
    /// <summary>
    /// Program settings kept in Config.xml: the receiver type and the PC serial port.
    /// </summary>
    public class Configuration
    {
        public string Type;
        public string Port;
    }
}
