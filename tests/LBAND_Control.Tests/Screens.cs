using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LBAND_Control.Tests
{
    /// <summary>Tests that start the program's screens; each ends closing them and the port.</summary>
    public abstract class ScreenTests : IDisposable
    {
        public void Dispose()
        {
            Screens.Disconnect();
        }
    }

    /// <summary>
    /// Drives the program's own forms as a user would: Startup's buttons, the main menu's items.
    /// Screen updates arrive by BeginInvoke, so waits pump the message loop.
    /// </summary>
    public static class Screens
    {
        public const int OemType = 0, LbrType = 1;

        public static void Pump(Func<bool> done, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static Startup ShowStartup(string receiver, string ports = "COM1")
        {
            Environment.SetEnvironmentVariable("LBAND_RECEIVER", receiver);
            Environment.SetEnvironmentVariable("LBAND_PORTS", ports);
            Program.myParser.ConnectionDescriptor = null;
            Startup startup = new Startup();
            startup.Show();
            return startup;
        }

        /// <summary>Manual, pick the type, OK; returns whether a message box came up.</summary>
        public static bool ConnectManually(Startup startup, int typeIndex)
        {
            Find<Button>(startup, "ManualSelectButton").PerformClick();
            Find<ComboBox>(startup, "RxTypeComboBox").SelectedIndex = typeIndex;
            return Answering(() => Find<Button>(startup, "OKButton").PerformClick());
        }

        /// <summary>Runs an action, closing any message box it shows; tells whether one came up.</summary>
        public static bool Answering(Action action)
        {
            return Answering(action, null) != "";
        }

        /// <summary>
        /// Runs an action that may show modal message boxes, answers each with the given button (or
        /// closes it) and returns their messages (Mono draws the message itself and keeps it in a field).
        /// </summary>
        public static string Answering(Action action, string button, string fileName = null)
        {
            string shown = "";
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
            closer.Interval = 50;
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToArray())
                {
                    shown += string.Concat(form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(field => field.FieldType == typeof(string)).Select(field => field.GetValue(form))) + "|";
                    Button open = Descendants(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open");
                    if (open != null && fileName != null)
                    {
                        Descendants(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        open.PerformClick();
                        continue;
                    }
                    Button answer = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button);
                    if (answer != null)
                        answer.PerformClick();
                    else
                        form.Close();
                }
            };
            closer.Start();
            action();
            closer.Dispose();
            return shown;
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>Starts as the program does and connects manually to the given receiver kind.</summary>
        public static void Connect(string receiver)
        {
            Startup startup = ShowStartup(receiver);
            Assert.False(ConnectManually(startup, receiver == "LBR" ? LbrType : OemType));
            Assert.True(Startup.mainMenu.Visible);
        }

        /// <summary>Clicks a main menu item and returns the screen it opened.</summary>
        public static T OpenFromMenu<T>(string itemName) where T : Form
        {
            MenuStrip menu = Find<MenuStrip>(Startup.mainMenu, "mainMenuStrip");
            menu.Items[itemName].PerformClick();
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>Closes each open screen as its user would, then the port, back to a program just started.</summary>
        public static void Disconnect()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                if (!(form is Startup) && form != Startup.mainMenu)
                    form.Close();
            if (Program.myPC.serialPort != null)
                Program.myPC.ClosePort(Program.myPC.serialPort);
            Program.myParser.ConnectionDescriptor = null;
            Program.menuIdent = null;
            Startup.mainMenu.Hide();
            LBAND_Control.Stubs.SimulatedReceiver.Reset();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                if (form != Startup.mainMenu)
                    form.Dispose();
        }
    }
}
