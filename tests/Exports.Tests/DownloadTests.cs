/*
 * Saves detail downloads from menu items, with the save dialog and Form4 answered in advance
 * through app.Then. The files are then read back and compared with the detail lines that Cd.Detail
 * returns. Keys reduces every written line, CSV or fixed-width text, to DF, commodity, country and
 * district, so it compares directly with the 17-character key at the start of a detail line.
 * ThenArea is shared with DetailTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Exports.Tests
{
    /// <summary>Jobs 14 and 15: detail downloads by commodity level and by country or district.</summary>
    public class DownloadTests
    {
        /// <summary>The records a download holds: DF, commodity, country and district of each line.</summary>
        private static string[] Keys(string file, bool csv)
        {
            // Skip(1) drops the header. A CSV field is a double-quoted, single-quoted or unquoted
            // run, and fields 0, 1, 5 and 7 are DF, COMMODITY, CTY_CODE and DISTRICT by the
            // header. In text, the header widths put CTY_CODE at 1 + 10 + 50 + 3 + 3 = 67 and
            // DISTRICT at 67 + 4 + 30 = 101.
            return File.ReadAllLines(file).Skip(1).Select(l => csv
                ? string.Concat(Regex.Matches(l, "\"[^\"]*\"|'[^']*'|[^,]+").Cast<Match>()
                    .Where((f, i) => i == 0 || i == 1 || i == 5 || i == 7).Select(f => f.Value.Trim('"', '\'')))
                : l.Substring(0, 11) + l.Substring(67, 4) + l.Substring(101, 2)).ToArray();
        }

        [Fact]
        public void DetailDownloadsHoldExactlyTheRecordsOfEachLevel()
        {
            App.Run(app =>
            {
                DetailTests.OpenDetail(app, "8471300100");
                string[] levels = { "menuItem2", "menuItem3", "menuItem4", "menuItem5" };
                // The prefix lengths pair with menuItem2 to menuItem5, from chapter down to the
                // full commodity.
                int[] lengths = { 2, 4, 6, 10 };
                string csv = null, txt = null;
                for (int i = 0; i < levels.Length; i++)
                {
                    string prefix = "8471300100".Substring(0, lengths[i]);
                    // The expected keys stay in file order, so the order of the download is
                    // checked too.
                    string[] expected = Cd.Detail(l => l.Substring(1, lengths[i]) == prefix).Select(l => l.Substring(0, 17)).ToArray();
                    csv = App.TempFile("csv");
                    txt = App.TempFile("txt");
                    // Each level is saved twice: answer 1 writes CSV and answer 2 writes text.
                    app.ThenSave(csv, 1);
                    app.Menu(levels[i]);
                    app.ThenSave(txt, 2);
                    app.Menu(levels[i]);
                    Assert.Equal(expected, Keys(csv, true));
                    Assert.Equal(expected, Keys(txt, false));
                }
                Assert.StartsWith("\"DF\",\"COMMODITY\",\"COMM_DESC\",\"UNIT_QY1\",\"UNIT_QY2\",\"CTY_CODE\",\"CTY_NAME\",\"DISTRICT\",\"DIST_NAME\",\"YEAR\",",
                    File.ReadAllLines(csv)[0]);
                Assert.StartsWith("DF(1),COMMODITY(10),COMM_DESC(50),UNIT_QY1(3),UNIT_QY2(3),CTY_CODE(4),CTY_NAME(30),DISTRICT(2),DIST_NAME(30),YEAR(4),",
                    File.ReadAllLines(txt)[0]);
                string line = File.ReadAllLines(txt)[1];
                Assert.Contains("PORTABLE DIGITAL COMPUTERS, UNDER 10 KG", line.Substring(11, 50));
                Assert.Equal("18471300100", line.Substring(0, 11));
                // From 61 the line holds UNIT_QY1 and UNIT_QY2 (3 characters each), the country
                // code and padded name, the district and padded name, then year and month: 6 + 4 +
                // 30 + 2 + 30 + 6 = 78 characters.
                Assert.Equal("NO    1220" + "CANADA".PadRight(30) + "01" + "PORTLAND, ME".PadRight(30) + "202610", line.Substring(61, 78));
            });
        }

        /// <summary>Form4, when it opens next, picks the area by the country or district choice.</summary>
        internal static void ThenArea(App app, string choice, string area)
        {
            app.Then(d =>
            {
                App.Control<RadioButton>(d, choice).Checked = true;
                ListBox list = App.Control<ListBox>(d, "lstArea");
                // FindStringExact needs the whole text. If the area is not found it gives -1,
                // which leaves nothing selected.
                list.SelectedIndex = list.FindStringExact(area);
                App.Control<Button>(d, "btnOK").PerformClick();
            });
        }

        [Theory]
        [InlineData("radioCountry", "GERMANY (4280)", 11, "4280")]
        [InlineData("radioDistrict", "SEATTLE, WA (30)", 15, "30")]
        public void AllCommoditiesOfAnAreaAreSavedAndCancelSavesNothing(string choice, string area, int at, string code)
        {
            App.Run(app =>
            {
                string csv = App.TempFile("csv"), txt = App.TempFile("txt");
                foreach (string file in new[] { csv, txt })
                {
                    ThenArea(app, choice, area);
                    app.ThenSave(file, file == csv ? 1 : 2);
                    app.Menu("menuItem6");
                }
                // at is 11 for a country code and 15 for a district code. Both sides are sorted,
                // so only the set of records is compared.
                string[] expected = Cd.Detail(l => l.Substring(at, code.Length) == code).Select(l => l.Substring(0, 17)).OrderBy(k => k).ToArray();
                Assert.Equal(expected, Keys(csv, true).OrderBy(k => k));
                Assert.Equal(expected, Keys(txt, false).OrderBy(k => k));

                // The next Form4 is cancelled instead of answered.
                app.Then(d => App.Control<Button>(d, "btnCancel").PerformClick());
                app.Menu("menuItem6");
                // After the cancel, the selected area is left empty.
                Assert.Equal("", app.Get<string>("m_AreaSelected"));
            });
        }
    }
}
