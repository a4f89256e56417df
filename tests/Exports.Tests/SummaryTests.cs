/*
 * Exercises the summary grid that the application shows at start: heading filters in
 * comboCommodity, record pages, totals and commodity downloads. Expected figures come from Cd.Sum
 * over detail lines, where a line starting with '1' and a commodity is summed into domestic cells
 * and a line starting with '2' into foreign ones. Download contents come from EXP_COMM.TXT lines.
 * Some steps select a grid row first because the menu items act on the current row.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Exports.Tests
{
    /// <summary>Jobs 2, 3, 4 and 13: the summary file by heading, its record page, totals and downloads.</summary>
    public class SummaryTests
    {
        private static string[] Commodities(App app)
        {
            return app.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["COMMODITY"].Value.ToString()).ToArray();
        }

        [Fact]
        public void AHeadingFiltersTheGridAndOneWithoutDataFallsBackToChapter01()
        {
            App.Run(app =>
            {
                // Headings in the list carry trailing spaces after the code, so the exact padded
                // text is picked.
                app.Pick("comboCommodity", "08  ");
                // 0808100000 fills two rows of the grid.
                Assert.Equal(new[] { "0808100000", "0808100000", "0808300000" }, Commodities(app));
                Assert.True(app.Get<Button>("btnTotal").Visible);

                // Chapter 03 has no data, so there is one message, and the grid falls back to
                // chapter 01.
                app.Pick("comboCommodity", "03  ");
                Assert.Equal(new[] { "No data found for this selection!!!" }, app.Messages);
                // The expected row count is one more than the number of distinct chapter 01
                // commodities among the detail lines.
                Assert.Equal(Cd.Detail(l => l.Substring(1, 2) == "01").Select(l => l.Substring(1, 10)).Distinct().Count() + 1, Commodities(app).Length);
                Assert.All(Commodities(app), c => Assert.StartsWith("01", c));
                Assert.StartsWith("01  ", app.Get<ComboBox>("comboCommodity").Text);

                // Moving to a heading with the keys and pressing Enter.
                ComboBox headings = app.Get<ComboBox>("comboCommodity");
                headings.SelectedIndex = headings.FindString("8471  ");
                // OnPreviewKeyDown is protected, so it is reached through reflection to deliver
                // the Enter key to the list.
                typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(headings, new object[] { new PreviewKeyDownEventArgs(Keys.Return) });
                Assert.Equal(new[] { "8471300100", "8471500150", "8471300100" }, Commodities(app));
            });
        }

        [Fact]
        public void ARecordPageShowsDomesticAndForeignFiguresAndTheListMovesOn()
        {
            App.Run(app =>
            {
                // Opening a row hides the grid and shows its page.
                app.DoubleClickRow(0);
                string page = app.Page;
                Assert.Contains("0101210010 HORSES, PUREBRED BREEDING, MALE<br>Unit1 - Number", page);
                // The prefix "1" followed by the commodity selects its domestic detail lines. The
                // prefix "2" below selects the foreign ones.
                Assert.Contains("<td header='M DM I3' align='right'>" + Cd.Format(Cd.Sum("ALL_VAL_MO", l => l.StartsWith("10101210010"))) + "</td>", page);
                Assert.Contains("<td header='M FM I3' align='right'>" + Cd.Format(Cd.Sum("ALL_VAL_MO", l => l.StartsWith("20101210010"))) + "</td>", page);
                Assert.Contains("<td header='Y FY C I9' align='right'>" + Cd.Format(Cd.Sum("CNT_WGT_YR", l => l.StartsWith("20101210010"))) + "</td>", page);
                Assert.False(app.Grid.Visible);

                // A commodity with foreign exports only: its domestic cells read NA.
                app.Pick("combo10", "0808300000");
                page = app.Page;
                Assert.Contains("0808300000 PEARS, FRESH<br>Unit1 - Kilograms", page);
                // NA is shown in place of a figure, not zero.
                Assert.Contains("<td header='M DM I3' align='right'>NA</td>", page);
                Assert.Contains("<td header='M FM I3' align='right'>" + Cd.Format(Cd.Sum("ALL_VAL_MO", l => l.StartsWith("20808300000"))) + "</td>", page);

                app.Button("btnReturn");
                Assert.True(app.Grid.Visible);
                Assert.Equal("Summary File", app.Get<Label>("lblSelectedFile").Text);
                // menuDisplayRec shows the page of the current row again, and menuRetBrowse leaves
                // it.
                app.Menu("menuDisplayRec");
                Assert.Contains("0101210010 HORSES", app.Page);
                app.Menu("menuRetBrowse");
                Assert.True(app.Grid.Visible);
            });
        }

        [Fact]
        public void TotalsSumTheHeadingsFigures()
        {
            App.Run(app =>
            {
                // Prefix "10101" is DF 1 followed by heading 0101, so the sums cover the domestic
                // records under the heading.
                app.Pick("comboCommodity", "0101  ");
                app.Button("btnTotal");
                string page = app.Page;
                Assert.Contains("<td header='M DM I1' align='right'>" + Cd.Format(Cd.Sum("QTY1_MO", l => l.StartsWith("10101"))) + "</td>", page);
                Assert.Contains("<td header='Y DY I3' align='right'>" + Cd.Format(Cd.Sum("ALL_VAL_YR", l => l.StartsWith("10101"))) + "</td>", page);
                Assert.Contains("<td header='M FM I3' align='right'>" + Cd.Format(Cd.Sum("ALL_VAL_MO", l => l.StartsWith("20101"))) + "</td>", page);

                // Without a heading there is nothing to total.
                app.Button("btnReturn");
                // Item 0 is taken as no heading, so the Total button is hidden.
                app.Pick("comboCommodity", 0);
                Assert.False(app.Get<Button>("btnTotal").Visible);
            });
        }

        [Fact]
        public void DownloadsWriteTheCommoditiesOfEachLevelAsCsvOrText()
        {
            App.Run(app =>
            {
                Assert.True(app.Get<MenuItem>("menuSaveCommodity").Visible);
                string[] levels = { "menuItem2", "menuItem3", "menuItem4", "menuItem5" };
                int[] lengths = { 2, 4, 6, 10 };
                string commodity = "0808100000";
                for (int i = 0; i < levels.Length; i++)
                {
                    string csv = App.TempFile("csv"), txt = App.TempFile("txt");
                    string prefix = commodity.Substring(0, lengths[i]);
                    // Each level expects the EXP_COMM.TXT lines whose commodity starts with that
                    // level's prefix of 0808100000.
                    string[] expected = Cd.Lines("EXP_COMM.TXT").Where(l => l.Substring(1, lengths[i]) == prefix).ToArray();
                    // Row 3 is made current before each save. The expectations take its commodity
                    // to be 0808100000.
                    app.Grid.CurrentCell = app.Grid.Rows[3].Cells[1];
                    app.ThenSave(csv, 1);
                    app.Menu(levels[i]);
                    app.Grid.CurrentCell = app.Grid.Rows[3].Cells[1];
                    app.ThenSave(txt, 2);
                    app.Menu(levels[i]);

                    string[] lines = File.ReadAllLines(csv);
                    // The Replace lets the check pass whether CARDS_MO is written quoted or
                    // unquoted.
                    Assert.StartsWith("\"DF\",\"COMMODITY\",\"COMM_DESC\",\"UNIT_QY1\",\"UNIT_QY2\",\"YEAR\",\"MONTH\",CARDS_MO", lines[0].Replace("\"CARDS_MO\"", "CARDS_MO"));
                    // DF is in double quotes and the commodity in single quotes, which makes 16
                    // characters, for example "1",'0808100000'.
                    Assert.Equal(expected.Select(l => "\"" + l.Substring(0, 1) + "\",'" + l.Substring(1, 10) + "'").ToArray(),
                        lines.Skip(1).Select(l => l.Substring(0, 16)).ToArray());
                    // Convert.ToInt64 drops the zero padding, for example 000000000001234 becomes
                    // 1234, which is how the last figure is written, followed by a trailing comma.
                    Assert.EndsWith("," + Convert.ToInt64(expected.Last().Substring(expected.Last().Length - 15)) + ",", lines.Last());

                    lines = File.ReadAllLines(txt);
                    Assert.StartsWith("DF(1),COMMODITY(10),COMM_DESC(50),", lines[0]);
                    // The text download repeats the matching source lines unchanged.
                    Assert.Equal(expected, lines.Skip(1).ToArray());
                }
                // After all the downloads the grid still holds one row per EXP_COMM.TXT line.
                Assert.Equal(Cd.Lines("EXP_COMM.TXT").Length, app.Grid.Rows.Count);
            });
        }
    }
}
