/*
 * Creates the configuration, port, parser and receiver command objects as static fields that forms
 * such as Beams use directly, then runs the Startup form on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace LBAND_Control
{
    static class Program
    {
        public static Configuration programConfig = new Configuration();
        public static PortIO myPC = new PortIO();
        public static Parser myParser = new Parser();
        public static LBR1 myLBR1 = new LBR1();
        public static OEM myOEM = new OEM();
        public static string menuIdent = "Startup";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Startup());
        }
    }
}
