/*
 * Drives the Beams screen against the simulated LBR and OEM receivers and checks the beam list,
 * selecting a beam, antenna power and the user beam editor. Each test connects through OpenBeams,
 * which opens the screen from the main menu and waits for the list to fill. Tests then act on
 * controls found by name and compare what the screen shows with the state kept by
 * SimulatedReceiver.Current. Grid clicks go through DataGridView's protected OnCellClick, and the
 * user beam form's messages go through Screens.Answering.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LBAND_Control.Stubs;
using Xunit;

namespace LBAND_Control.Tests
{
    public class BeamsTests : ScreenTests
    {
        private static Beams OpenBeams(string receiver)
        {
            Screens.Connect(receiver);
            Beams screen = Screens.OpenFromMenu<Beams>("satelliteBeamsToolStripMenuItem");
            // Row 15 reads as four nulls until the grid has 16 rows, so this condition needs the
            // whole list, user beam included, plus a selected beam name.
            Screens.Pump(() => Row(screen, 15)[0] != null && Selected(screen) != "", 10000);
            return screen;
        }

        private static object[] Row(Beams screen, int row)
        {
            DataGridView grid = Screens.Find<DataGridView>(screen, "beamDataGridView");
            // A row past the end gives a four-null array instead of throwing, so callers can poll
            // before the grid is filled.
            return grid.Rows.Count <= row ? new object[4] : grid.Rows[row].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
        }

        private static string Selected(Beams screen)
        {
            return Screens.Find<TextBox>(screen, "selectedBeamTextBox").Text;
        }

        private static void ClickBeamName(Beams screen, int row)
        {
            DataGridView grid = Screens.Find<DataGridView>(screen, "beamDataGridView");
            // OnCellClick is protected, so it is invoked by reflection with column 0 and the given
            // row, raising CellClick as a click on the name cell would.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row) });
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void BeamsAreListedWithTheSelectedOneHighlighted(string receiver)
        {
            Beams screen = OpenBeams(receiver);
            // Standard beam at index 2: its ID is the third character, 3; its frequency is
            // 1525500000 + 2 × 2250000 = 1530000000; its rate is 600 << (2 % 4) = 2400.
            Assert.Equal(new object[] { "143.5E", "3", "1530000000", "2400" }, Row(screen, 2));
            // Row 15 holds the user beam, and its values are trimmed before they are compared.
            Assert.Equal(new object[] { "Custom", "P", "1550000000", "2400" }, Row(screen, 15).Select(v => ((string)v).Trim()));
            Assert.Equal("98W", Selected(screen));
            Assert.Equal(1, Screens.Find<DataGridView>(screen, "beamDataGridView").CurrentCell.RowIndex);
            if (receiver == "LBR")
            {
                GroupBox power = Screens.Find<GroupBox>(screen, "antennaPowerGroupBox");
                Screens.Pump(() => power.Text != "Antenna Power");
                Assert.Equal("Antenna Power is ON", power.Text);
            }
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void ClickingABeamSelectsItInTheReceiver(string receiver)
        {
            Beams screen = OpenBeams(receiver);
            // Row 3 is AORE, whose standard ID is 4, matching the OEM channel expected below.
            ClickBeamName(screen, 3);
            Screens.Pump(() => Selected(screen) == "AORE");
            Assert.Equal("AORE", Selected(screen));
            if (receiver == "LBR")
                Assert.Equal("LorlerixAORE", ((LbrReceiver)SimulatedReceiver.Current).SelectedBeam);
            else
                Assert.Equal(4, ((OemReceiver)SimulatedReceiver.Current).SelectedChannel);
        }

        [Fact]
        public void AntennaPowerIsSwitchedOffAndOn()
        {
            Beams screen = OpenBeams("LBR");
            GroupBox power = Screens.Find<GroupBox>(screen, "antennaPowerGroupBox");
            Screens.Find<RadioButton>(screen, "antennaPowerOff").Checked = true;
            Screens.Pump(() => power.Text == "Antenna Power is OFF");
            Assert.Equal("off", ((LbrReceiver)SimulatedReceiver.Current).AntennaPower);
            Screens.Find<RadioButton>(screen, "antennaPowerOn").Checked = true;
            Screens.Pump(() => power.Text == "Antenna Power is ON");
            Assert.Equal("Antenna Power is ON", power.Text);
        }

        private static UserBeam EditUserBeam(Beams screen)
        {
            // The click on the user beam row is run with Yes as the answer. Single then requires
            // exactly one UserBeam form to be open.
            Screens.Answering(() => ClickBeamName(screen, 15), "Yes");
            return Application.OpenForms.OfType<UserBeam>().Single();
        }

        private static string Enter(UserBeam form, string name, string frequency, string rate)
        {
            Screens.Find<TextBox>(form, "beamNameTextBox").Text = name;
            Screens.Find<TextBox>(form, "frequencyTextBox").Text = frequency;
            Screens.Find<ComboBox>(form, "dataRateComboBox").Text = rate;
            // The tests expect empty text when the values are accepted, and the error message
            // otherwise.
            return Screens.Answering(() => Screens.Find<Button>(form, "enterButton").PerformClick(), "OK");
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void TheUserBeamIsSetAndListedInRow16(string receiver)
        {
            Beams screen = OpenBeams(receiver);
            UserBeam form = EditUserBeam(screen);
            Assert.Equal("Custom", Screens.Find<TextBox>(form, "beamNameTextBox").Text);
            Assert.Equal("", Enter(form, "MyBeam", "1545000000", "1200"));
            if (receiver == "OEM")
                Screens.Find<Button>(screen, "refreshButton").PerformClick();
            Screens.Pump(() => ((string)Row(screen, 15)[0]).Trim() == "MyBeam", 10000);
            Assert.Equal(new object[] { "MyBeam", "P", "1545000000", "1200" }, Row(screen, 15).Select(v => ((string)v).Trim()));
        }

        [Fact]
        public void UserBeamFieldsAreChecked()
        {
            Beams screen = OpenBeams("LBR");
            UserBeam form = EditUserBeam(screen);
            Assert.Contains("Invalid length of Beam Name", Enter(form, "", "1545000000", "1200"));
            Assert.Contains("Invalid length of Beam Name", Enter(form, "NineChars", "1545000000", "1200"));
            // 1524999999 is one below 1525000000 and is expected to fail, as the empty frequency
            // below is.
            Assert.Contains("Invalid Frequency", Enter(form, "MyBeam", "1524999999", "1200"));
            Assert.Contains("Invalid Frequency", Enter(form, "MyBeam", "", "1200"));
            Assert.Contains("No Data Rate value selected", Enter(form, "MyBeam", "1545000000", ""));
            Assert.True(form.Visible);   // left open for the user to correct the values
            // This condition never holds, so the whole 1000 passes before the check that the
            // rejected values never reached the receiver's user beam.
            Screens.Pump(() => false, 1000);
            Assert.Equal("Custom", ((LbrReceiver)SimulatedReceiver.Current).UserBeam.Name);
        }
    }
}
