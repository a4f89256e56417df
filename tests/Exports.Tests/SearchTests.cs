/*
 * Exercises the commodity search dialog from the summary, the detail file, an area view and a
 * report. ThenFind queues a handler for the next dialog and then opens it from menuSearch. The
 * handler types the text, optionally checks the list count, selects the first entry starting with
 * pick and presses OK. Each test then checks which commodities the grid or page shows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Exports.Tests
{
    /// <summary>Job 5: &amp;CommoditySearch (Form2) in each view it serves.</summary>
    public class SearchTests
    {
        /// <summary>The next search dialog: types the text, picks the entry that starts with pick, and presses OK.</summary>
        private static void ThenFind(App app, string text, string pick, int expectedCount = -1)
        {
            // The handler is queued before the menu call, because that call is what shows the
            // dialog.
            app.Then(d =>
            {
                App.Control<TextBox>(d, "txtSearch").Text = text;
                ListBox list = App.Control<ListBox>(d, "lstCommodity");
                // The default of -1 skips the count check.
                if (expectedCount > -1) Assert.Equal(expectedCount, list.Items.Count);
                // FindString matches a prefix, so trailing spaces as in "8517  " pick the heading
                // entry rather than a longer code.
                list.SelectedIndex = list.FindString(pick);
                App.Control<Button>(d, "btnOK").PerformClick();
            });
            app.Menu("menuSearch");
        }

        private static string[] Commodities(App app)
        {
            // Many rows can share a commodity, so only distinct codes are compared.
            return DetailTests.Rows(app, "COMMODITY").Distinct().ToArray();
        }

        [Fact]
        public void InTheSummaryThePickFiltersTheGridAndCancelChangesNothing()
        {
            App.Run(app =>
            {
                ThenFind(app, "85", "8517  ", 3);
                Assert.Equal(new[] { "8517130000" }, Commodities(app));

                // Cancel leaves the earlier filter in place.
                app.Then(d => App.Control<Button>(d, "btnCancel").PerformClick());
                app.Menu("menuSearch");
                Assert.Equal(new[] { "8517130000" }, Commodities(app));

                // Words narrow the list by description.
                ThenFind(app, "fruit", "08  ", 1);
                Assert.Equal(new[] { "0808100000", "0808300000" }, Commodities(app));
            });
        }

        [Fact]
        public void InTheDetailFileThePickedCommoditysDetailLoads()
        {
            App.Run(app =>
            {
                DetailTests.OpenDetail(app, "0101210010");
                ThenFind(app, "8703", "8703230110");
                Assert.Equal(new[] { "8703230110" }, Commodities(app));
                Assert.Equal(Cd.Detail(l => l.Substring(1, 10) == "8703230110").Length, app.Grid.Rows.Count);
            });
        }

        [Fact]
        public void AfterGoThePickLoadsItsRecordsForTheArea()
        {
            App.Run(app =>
            {
                DetailTests.OpenArea(app, 1, "MEXICO (2010)");
                ThenFind(app, "0808", "0808300000");
                // Districts at characters 15–16 of the matching records must equal the grid's
                // DISTRICT column in file order.
                Assert.Equal(Cd.Detail(l => l.Substring(1, 10) == "0808300000" && l.Substring(11, 4) == "2010").Select(l => l.Substring(15, 2)),
                    DetailTests.Rows(app, "DISTRICT"));
                Assert.Equal(new[] { "0808300000" }, Commodities(app));
            });
        }

        [Fact]
        public void InAReportThePickRedoesTheReport()
        {
            App.Run(app =>
            {
                app.Menu("menuReport");
                Assert.Contains("0101210010", app.Page);
                ThenFind(app, "8517", "8517130000");
                Assert.Contains("8517130000   SMARTPHONES<br>", app.Page);
                Assert.Equal("Report EM545", app.Get<Label>("lblSelectedFile").Text);
            });
        }
    }
}
