/*
 * Checks the commodity report page and its CSV export against sums taken straight from
 * EXP_DETL.TXT through Cd.Sum. The first test picks a summary row, opens the report and looks for
 * exact HTML cell fragments in the page. The second opens the detail file, queues the save
 * dialog's answer before the menu opens it, and reads the written file back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Exports.Tests
{
    /// <summary>Jobs 10 and 11: the report of a commodity and its CSV.</summary>
    public class ReportTests
    {
        /// <summary>
        /// Matches the report's number format: for example, 1234567 becomes "1,234,567" and 0
        /// becomes "0".
        /// </summary>
        private static string Cell(long value)
        {
            return Cd.Format(value);
        }

        /// <summary>The report's total row of a DF: month value and year value cells.</summary>
        private static string Totals(char df, string commodity)
        {
            // A detail line matches when its first character is df and characters 1–10 hold the
            // commodity.
            Func<string, bool> of = l => l[0] == df && l.Substring(1, 10) == commodity;
            // The second header keeps a literal {0}, so callers pass the result through
            // string.Format with a column number; with 3, that header reads 'K T Y1 3'.
            return "'>" + Cell(Cd.Sum("ALL_VAL_MO", of)) + "</td><td header='K T Y1 " + "{0}'>" + Cell(Cd.Sum("CARDS_YR", of)) + "</td>";
        }

        [Fact]
        public void TheReportHasDomesticAndForeignTablesWithSubtotalsAndTotals()
        {
            App.Run(app =>
            {
                app.Grid.CurrentCell = app.Grid.Rows[4].Cells[1];
                app.Menu("menuReport");
                string page = app.Page;
                Assert.Equal("Report EM545", app.Get<Label>("lblSelectedFile").Text);
                Assert.Contains("Domestic Exports<br>", page);
                Assert.Contains("Foreign Exports<br>", page);
                // Matches DF 1, the commodity and country 1220 at characters 11–14.
                Func<string, bool> canada = l => l.StartsWith("18471300100") && l.Substring(11, 4) == "1220";
                Assert.Contains("<th id='T'>Subtotals</th><td header='T M1 0'>" + Cell(Cd.Sum("CARDS_MO", canada)) + "</td>", page);
                Assert.Contains("<td header='T Y4 0'>" + Cell(Cd.Sum("ALL_VAL_YR", canada)) + "</td>", page);
                // Splitting on the Totals header gives one more piece than there are occurrences,
                // so this asserts exactly two Totals rows.
                Assert.Equal(2, page.Split(new[] { "<th id='K'>Totals</th>" }, StringSplitOptions.None).Length - 1);
                Assert.Contains(string.Format(Totals('1', "8471300100"), 3), page);

                // The 10-digit list redoes it for another commodity: domestic exports only.
                app.Pick("combo10", "0102210010");
                page = app.Page;
                Assert.Contains("0102210010", page);
                Assert.DoesNotContain("Foreign Exports<br>", page);
                Assert.Contains(string.Format(Totals('1', "0102210010"), 1), page);
            });
        }

        [Fact]
        public void FromTheDetailFileTheReportSavesAsCsvWithMatchingTotals()
        {
            App.Run(app =>
            {
                DetailTests.OpenDetail(app, "8471300100");
                app.Menu("menuReport");
                Assert.Contains("<th id='T'>Subtotals</th>", app.Page);
                // ThenSave queues the reply before menuSaveAs opens the dialog that uses it.
                string file = App.TempFile("csv");
                app.ThenSave(file, 2);
                app.Menu("menuSaveAs");

                string[] lines = File.ReadAllLines(file);
                Func<string, bool> of = l => l.Substring(1, 10) == "8471300100";
                Func<string, bool> germany = l => of(l) && l.Substring(11, 4) == "4280";
                Assert.Equal("COUNTRY,DISTRICT,COUNT,QTY_1,QTY_2,CUSTOM VAL,C.I.F VAL,COUNT,QTY_1,QTY_2,CUSTOME VAL,C.I.F VAL", lines[6]);
                // Quoted data lines plus lines starting with "Total" must equal the commodity's
                // detail records plus two; "Commodity Total" starts with C, so it is not counted.
                Assert.Equal(Cd.Detail(of).Length + 2, lines.Count(l => l.StartsWith("\"")) + lines.Count(l => l.StartsWith("Total")));
                long month = Cd.Sum("ALL_VAL_MO", germany), year = Cd.Sum("ALL_VAL_YR", germany);
                // The QTY_2 column is written as 0, and the custom and C.I.F. columns both carry
                // the ALL_VAL sum.
                Assert.Contains("Total,," + Cd.Sum("CARDS_MO", germany) + "," + Cd.Sum("QTY1_MO", germany) + ",0," + month + "," + month
                    + "," + Cd.Sum("CARDS_YR", germany) + "," + Cd.Sum("QTY1_YR", germany) + ",0," + year + "," + year, lines);
                month = Cd.Sum("ALL_VAL_MO", of);
                year = Cd.Sum("ALL_VAL_YR", of);
                Assert.Equal("Commodity Total,," + Cd.Sum("CARDS_MO", of) + "," + Cd.Sum("QTY1_MO", of) + ",0," + month + "," + month
                    + "," + Cd.Sum("CARDS_YR", of) + "," + Cd.Sum("QTY1_YR", of) + ",0," + year + "," + year, lines.Last());
            });
        }
    }
}
