/*
 * Checks the detail grid, which is opened from a summary row with menuDetailFile, against the raw
 * detail lines that Cd.Detail filters. In a detail line, character 0 is DF, 1 to 10 the commodity,
 * 11 to 14 the country code and 15 to 16 the district, so Substring(0, 17) is the key of a record.
 * The helpers Rows, OpenDetail and OpenArea set up the grid and are shared with the other test
 * classes. Two tests run against a copy from Cd.Copy that drops or edits country and district
 * lines; the copy is passed to App.Run as its second argument.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Exports.Tests
{
    /// <summary>Jobs 6 to 9: the detail file by commodity and by area, its record pages and totals.</summary>
    public class DetailTests
    {
        /// <summary>
        /// Returns one column's cell values as strings, in grid order. A null cell value throws
        /// here.
        /// </summary>
        internal static string[] Rows(App app, string column)
        {
            return app.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToArray();
        }

        /// <summary>Commodity&amp;Detail on the summary row of the commodity.</summary>
        internal static void OpenDetail(App app, string commodity)
        {
            // Selects cell 1 of the first row holding the commodity before the menu item runs.
            // First throws if no row has that commodity.
            app.Grid.CurrentCell = app.Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["COMMODITY"].Value.ToString() == commodity).Cells[1];
            app.Menu("menuDetailFile");
        }

        [Fact]
        public void CommodityDetailLoadsTheCommoditysRecordsWithNames()
        {
            App.Run(app =>
            {
                OpenDetail(app, "8471300100");
                string[] expected = Cd.Detail(l => l.Substring(1, 10) == "8471300100");
                Assert.Equal("Detail File", app.Get<Label>("lblSelectedFile").Text.Trim());
                // The empty string makes the first + a string concatenation, because Value is an
                // object. Together the four cells rebuild the 17-character key, so the grid's
                // order and its content must both match the file.
                Assert.Equal(expected.Select(l => l.Substring(0, 17)), app.Grid.Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells["DF"].Value + "" + r.Cells["COMMODITY"].Value + r.Cells["CTY_CODE"].Value + r.Cells["DISTRICT"].Value));
                Assert.Equal("CANADA", Rows(app, "CTY_NAME")[0]);
                Assert.Equal("PORTLAND, ME", Rows(app, "DIST_NAME")[0]);
                Assert.Contains("PORTABLE DIGITAL COMPUTERS, UNDER 10 KG", Rows(app, "COMM_DESC")[0]);
                // UNIT_QY1 keeps its trailing space, three characters as in the file.
                Assert.Equal("NO ", Rows(app, "UNIT_QY1")[0]);
            });
        }

        /// <summary>Detail by the country or district choice: the area is picked and Go pressed.</summary>
        internal static void OpenArea(App app, int choice, string area)
        {
            // The choice index is 1 for country and 2 for district, as the tests below use it. The
            // area is picked by its shown text, for example "BALTIMORE, MD (13)".
            OpenDetail(app, "0101210010");
            app.Pick("comboChoice", choice);
            app.Pick("comboArea", area);
            app.Button("btnSelectArea");
        }

        [Fact]
        public void GoFillsTheListWithTheAreasCommoditiesAndAPickShowsItsRecords()
        {
            App.Run(app =>
            {
                OpenDetail(app, "0101210010");
                app.Pick("comboChoice", 1);
                app.Button("btnSelectArea");
                // Pressing Go before an area is picked leaves the grid on the one commodity.
                Assert.Equal("0101210010", Rows(app, "COMMODITY").Distinct().Single());

                app.Pick("comboArea", "CANADA (1220)");
                app.Button("btnSelectArea");
                // The country code is at 11 to 14, so these are all of Canada's records.
                string[] records = Cd.Detail(l => l.Substring(11, 4) == "1220");
                string[] codes = records.Select(l => l.Substring(1, 10)).Distinct().ToArray();
                ComboBox list = app.Get<ComboBox>("comboCommodity");
                // Each commodity adds its 2-, 4- and 6-character headings, and then the full codes
                // are appended. For example, 0808100000 adds 08, 0808 and 080810. Headings and
                // codes differ in length, so they never collide.
                string[] expected = codes.Select(c => c.Substring(0, 2)).Concat(codes.Select(c => c.Substring(0, 4)))
                    .Concat(codes.Select(c => c.Substring(0, 6))).Distinct().Concat(codes).OrderBy(c => c, StringComparer.Ordinal).ToArray();
                // Items are compared on their first 10 characters, trimmed, so a padded heading
                // reads as "08". Both sides are sorted ordinally, so the list's own order is not
                // checked.
                Assert.Equal(expected, list.Items.Cast<object>().Select(i => i.ToString().Substring(0, 10).Trim()).OrderBy(c => c, StringComparer.Ordinal));
                // A full item is the code, three spaces and the description.
                Assert.Contains("0808100000   APPLES, FRESH", list.Items.Cast<object>().Select(i => i.ToString()));

                app.Pick("comboCommodity", "8471300100");
                // The districts must come in file order, for Canada's records of this commodity
                // only.
                Assert.Equal(records.Where(l => l.Substring(1, 10) == "8471300100").Select(l => l.Substring(15, 2)), Rows(app, "DISTRICT"));
                Assert.All(Rows(app, "CTY_NAME"), n => Assert.Equal("CANADA", n));

                // A heading takes in every commodity under it.
                app.Pick("comboCommodity", "08   ");
                // The records under heading 08 are those whose commodity starts with 08, kept in
                // file order.
                Assert.Equal(records.Where(l => l.Substring(1, 2) == "08").Select(l => l.Substring(0, 17)), app.Grid.Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells["DF"].Value + "" + r.Cells["COMMODITY"].Value + r.Cells["CTY_CODE"].Value + r.Cells["DISTRICT"].Value));
            });
        }

        [Fact]
        public void ByDistrictTheRecordsAreTheDistrictsAndTotalsSumThem()
        {
            App.Run(app =>
            {
                OpenArea(app, 2, "BALTIMORE, MD (13)");
                app.Pick("comboCommodity", "8471   ");
                // Records of district 13 whose commodity starts with 8471.
                string[] records = Cd.Detail(l => l.Substring(15, 2) == "13" && l.Substring(1, 4) == "8471");
                // Commodity and country together are characters 1 to 14 of the line.
                Assert.Equal(records.Select(l => l.Substring(1, 14)), Rows(app, "COMMODITY").Zip(Rows(app, "CTY_CODE"), (c, t) => c + t));

                app.Button("btnTotal");
                string page = app.Page;
                Assert.Contains(" - Commodity Total", page);
                Assert.Contains(" - District - BALTIMORE, MD", page);
                // The domestic cells of the total page sum only records whose DF is '1'. M DM I3
                // is the monthly ALL_VAL_MO total.
                Assert.Contains("<td header='M DM I3' align='right'>" + Cd.Format(Cd.Sum("ALL_VAL_MO", l => records.Contains(l) && l[0] == '1')) + "</td>", page);
                // Y DY I1 is the yearly QTY1_YR total over the same records.
                Assert.Contains("<td header='Y DY I1' align='right'>" + Cd.Format(Cd.Sum("QTY1_YR", l => records.Contains(l) && l[0] == '1')) + "</td>", page);
            });
        }

        [Fact]
        public void ARecordWhoseCountryOrDistrictIsMissingIsReported()
        {
            // GERMANY (4280) and NEW ORLEANS, LA (20) are left out of the country and district files.
            string cd = Cd.Copy((file, line) => file == "EXP_CTY.TXT" && line.StartsWith("4280") || file == "EXP_DIST.TXT" && line.StartsWith("20") ? null : line);
            App.Run(app =>
            {
                // Each load that meets a record whose country or district is missing raises a
                // single message starting with this text.
                const string failed = "Detail records could not be loaded.";
                OpenDetail(app, "8471300100");
                Assert.StartsWith(failed, app.Messages.Single());

                app.Pick("comboChoice", 1);
                app.Pick("comboArea", "MEXICO (2010)");
                app.Button("btnSelectArea");
                // The messages are cleared just before the pick, so only the message the pick
                // raises is counted.
                app.Messages.Clear();
                app.Pick("comboCommodity", "0102210010");
                Assert.StartsWith(failed, app.Messages.Single());

                app.Pick("comboChoice", 2);
                app.Pick("comboArea", "BALTIMORE, MD (13)");
                app.Button("btnSelectArea");
                app.Messages.Clear();
                app.Pick("comboCommodity", "8471300100");
                Assert.StartsWith(failed, app.Messages.Single());

                // An area download for Baltimore also meets the missing names, and writing the
                // file fails with its own message.
                DownloadTests.ThenArea(app, "radioDistrict", "BALTIMORE, MD (13)");
                app.ThenSave(App.TempFile("csv"), 1);
                app.Messages.Clear();
                app.Menu("menuItem6");
                Assert.StartsWith("File could not be created or written to.", app.Messages.Single());
            }, cd);
        }

        [Fact]
        public void ARecordPageShowsACountryWhoseNameHoldsAnApostrophe()
        {
            // Both strings are 17 characters long, so the line keeps its fixed widths and only the
            // name changes.
            string cd = Cd.Copy((file, line) => file == "EXP_CTY.TXT" ? line.Replace("4280GERMANY      ", "4280COTE D'IVOIRE") : line);
            App.Run(app =>
            {
                OpenDetail(app, "8471300100");
                // The row of the record for country 4280 is opened. IndexOf gives -1 if no row has
                // that country.
                app.DoubleClickRow(Array.IndexOf(Rows(app, "CTY_CODE"), "4280"));
                Assert.Contains(" - Exports to COTE D'IVOIRE", app.Page);
                Assert.Contains(" - District - BALTIMORE, MD", app.Page);
            }, cd);
        }

        [Fact]
        public void ADetailRecordPageNamesItsAreaAndTheListMovesToAnother()
        {
            App.Run(app =>
            {
                OpenDetail(app, "8471300100");
                // Row 1 is the second record of the commodity. The page is expected to show Canada
                // and Baltimore for it.
                app.DoubleClickRow(1);
                string[] records = Cd.Detail(l => l.Substring(1, 10) == "8471300100");
                string page = app.Page;
                Assert.Contains(" - Exports to CANADA", page);
                Assert.Contains(" - District - BALTIMORE, MD", page);
                // Summing over records[1] alone gives that one record's monthly value.
                Assert.Contains("<td header='M DM I3' align='right'>" + Cd.Format(Cd.Sum("ALL_VAL_MO", l => l == records[1])) + "</td>", page);

                ComboBox list = app.Get<ComboBox>("comboCTYDIST");
                Assert.True(list.Visible);
                // Each list item holds the country name padded to 30 characters, followed by the
                // district name. FindString matches on that prefix.
                app.Pick("comboCTYDIST", list.FindString("GERMANY                       NEW ORLEANS, LA"));
                page = app.Page;
                Assert.Contains(" - Exports to GERMANY", page);
                Assert.Contains(" - District - NEW ORLEANS, LA", page);
                // "428020" is country 4280 followed by district 20 at characters 11 to 16. Single
                // needs exactly one such record.
                string record = records.Single(l => l.Substring(11, 6) == "428020");
                Assert.Contains("<td header='Y DY C I9' align='right'>" + Cd.Format(Cd.Sum("CNT_WGT_YR", l => l == record)) + "</td>", page);

                app.Button("btnReturn");
                Assert.True(app.Grid.Visible);
                // Returning restores the whole commodity grid, not just the record that was shown.
                Assert.Equal(records.Length, app.Grid.Rows.Count);
            });
        }
    }
}
