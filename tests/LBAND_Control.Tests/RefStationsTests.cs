/*
 * Exercises the reference station screen against the simulated LBR and OEM receivers and checks
 * both what it shows and what reaches the receiver. OpenStations connects, opens the screen from
 * the main menu and waits for the first row to fill, because updates arrive through the message
 * loop. Cell and RtcmA read the two 20-row grids as one list of up to 40 stations. The last test
 * bypasses the screen and feeds a reply straight into the LBR response filter, then reads the
 * parser's shared station table.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LBAND_Control.Stubs;
using Xunit;

namespace LBAND_Control.Tests
{
    public class RefStationsTests : ScreenTests
    {
        /// <summary>
        /// Pumps until station 1's selection cell holds a value; Cell returns null while the left
        /// grid has no rows yet, so the wait also covers an empty grid.
        /// </summary>
        private static RefStations OpenStations(string receiver)
        {
            Screens.Connect(receiver);
            RefStations screen = Screens.OpenFromMenu<RefStations>("referenceStationsToolStripMenuItem");
            Screens.Pump(() => Cell(screen, 0, 1) != null);
            return screen;
        }

        /// <summary>The cell of station row 0-39 (1-20 in the left grid, 21-40 in the right one).</summary>
        private static string Cell(RefStations screen, int station, int column)
        {
            // Station 25 reads the right grid at row 25 % 20 = 5, while station 4 reads the left
            // grid at row 4.
            DataGridView grid = Screens.Find<DataGridView>(screen, station < 20 ? "stationsDataGridView1" : "stationsDataGridView2");
            return grid.Rows.Count == 0 ? null : (string)grid.Rows[station % 20].Cells[column].Value;
        }

        private static string[] RtcmA(RefStations screen)
        {
            // Reads the column-1 flag of each station the stub defines, in station order across
            // both grids.
            return Enumerable.Range(0, SimulatedReceiver.ReferenceStations.Length).Select(i => Cell(screen, i, 1)).ToArray();
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void StationsFillBothGridsWithTheirSelection(string receiver)
        {
            RefStations screen = OpenStations(receiver);
            Assert.Equal(new[] { "3016", "yes" }, new[] { Cell(screen, 0, 0), Cell(screen, 0, 1) });
            Assert.Equal(new[] { "3046", "no" }, new[] { Cell(screen, 4, 0), Cell(screen, 4, 1) });
            // Station 25 is the last filled row, the sixth row of the right grid; the next
            // station's cell is still null.
            Assert.Equal(new[] { "3226", "no" }, new[] { Cell(screen, 25, 0), Cell(screen, 25, 1) });
            Assert.Null(Cell(screen, 26, 0));
            // Column 2 is filled with a flag only for LBR; for OEM it stays null.
            Assert.Equal(receiver == "LBR" ? "no" : null, Cell(screen, 0, 2));
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void ClickingAStationTogglesIt(string receiver)
        {
            RefStations screen = OpenStations(receiver);
            DataGridView grid = Screens.Find<DataGridView>(screen, "stationsDataGridView2");
            // OnCellContentClick is protected, so it is invoked by reflection to raise the click
            // as a user would; cell (column 1, row 1) of the right grid is station 21.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, 1) });
            Screens.Pump(() => Cell(screen, 21, 1) == "yes");
            Assert.Equal("yes", Cell(screen, 21, 1));
            SimulatedReceiver unit = SimulatedReceiver.Current;
            // The LBR stub records the new selection in RtcmA and the OEM stub records it in
            // Watched, so the check differs by receiver.
            Assert.Contains("3188", receiver == "LBR" ? ((LbrReceiver)unit).RtcmA : ((OemReceiver)unit).Watched);
        }

        [Theory, InlineData("LBR"), InlineData("OEM")]
        public void SelectAllThenNone(string receiver)
        {
            RefStations screen = OpenStations(receiver);
            Screens.Find<RadioButton>(screen, "RTCMaSelectAllRadioButton").Checked = true;
            // Waits up to 30 s rather than the default 5 s, until every station's flag reads yes.
            Screens.Pump(() => RtcmA(screen).All(flag => flag == "yes"), 30000);
            Assert.All(RtcmA(screen), flag => Assert.Equal("yes", flag));
            Screens.Find<RadioButton>(screen, "RTCMaSelectNoneRadioButton").Checked = true;
            Screens.Pump(() => RtcmA(screen).All(flag => flag == "no"), 30000);
            Assert.All(RtcmA(screen), flag => Assert.Equal("no", flag));
        }

        [Fact]
        public void LbrSelectionsAreNoneAllAllButOrAList()
        {
            string[] stations = { "3016", "3027", "3044" };
            // The shared table is cleared first so that only the three named stations exist, which
            // leaves row 3 null for the final assert.
            Array.Clear(Parser.parseInfo.referenceStations, 0, Parser.parseInfo.referenceStations.Length);
            for (int i = 0; i < stations.Length; i++)
                Parser.parseInfo.referenceStations[i, 0] = stations[i];
            Func<string, string, string[]> selection = (rtcmA, rtcmB) =>
            {
                string reply = "$L: gvrs\r\n  LorlerixReferenceStations, RTCMa, \"" + rtcmA + "\"\r\n"
                    + "  LorlerixReferenceStations, RTCMb, \"" + rtcmB + "\"\r\nSER1>";
                // Each call replaces both selections, and the lambda returns the column 1 and
                // column 2 flags of rows 0-2 joined as "a/b".
                Program.myLBR1.LBRResponseFilter(reply.ToCharArray(), reply.Length);
                return Enumerable.Range(0, 3).Select(i => Parser.parseInfo.referenceStations[i, 1] + "/" + Parser.parseInfo.referenceStations[i, 2]).ToArray();
            };
            Assert.Equal(new[] { "no/yes", "no/yes", "no/yes" }, selection("none", "all"));
            // "all-3027" selects every station except 3027 in column 1, and column 2 names only
            // 3027, giving yes/no, no/yes, yes/no.
            Assert.Equal(new[] { "yes/no", "no/yes", "yes/no" }, selection("all-3027", "3027"));
            Assert.Equal(new[] { "yes/no", "no/yes", "no/yes" }, selection("3016", "3027+3044"));
            Assert.Null(Parser.parseInfo.referenceStations[3, 1]);
        }
    }
}
