/*
 * Drives the concordance view in the running program and checks its grid against the sample CD's
 * commodity file. The menu fills the grid with one row per commodity code, joined to its end-use,
 * SITC and NAICS descriptions. Picking a category in comboConcord fills comboConLists and narrows
 * the grid to that list's first code. The search box then narrows it by code prefix or by a word
 * in the description. All steps run on one App in order, so each starts from the state the
 * previous step left behind.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Exports.Tests
{
    /// <summary>Job 16: File &gt; Open... &gt; Concordance through the Jet dBASE stand-in.</summary>
    public class ConcordanceTests
    {
        /// <summary>
        /// Calls the protected OnMouseDown by reflection so the box gets a left click at (5, 5)
        /// before its text changes, as a user's click would; DoEvents then processes pending
        /// messages before the test reads the grid.
        /// </summary>
        private static void Search(App app, string text)
        {
            TextBox box = app.Get<TextBox>("textBoxSearch");
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            box.Text = text;
            Application.DoEvents();
        }

        [Fact]
        public void TheGridJoinsTheDescriptionsAndTheListsAndSearchFilterIt()
        {
            App.Run(app =>
            {
                app.Menu("menuItem10");
                Assert.Equal("Concordance File", app.Get<Label>("lblSelectedFile").Text);
                // The grid rows must hold exactly the distinct codes at characters 1–10 of
                // EXP_COMM.TXT; both sides are sorted, so row order doesn't matter, but a
                // duplicated grid row would fail the match.
                Assert.Equal(Cd.Lines("EXP_COMM.TXT").Select(l => l.Substring(1, 10)).Distinct().OrderBy(c => c), DetailTests.Rows(app, "COMMODITY").OrderBy(c => c));
                DataGridViewRow horses = app.Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["COMMODITY"].Value.ToString() == "0101210010");
                Assert.Equal("HORSES, ASSES, MULES AND HINNIES, LIVE", horses.Cells["SITCDESC"].Value);
                Assert.Equal("MEAT, POULTRY AND OTHER EDIBLE ANIMAL PRODUCTS", horses.Cells["EUDESC"].Value);
                Assert.Equal("HORSES AND OTHER EQUINE PRODUCTION", horses.Cells["NAICDESC"].Value);
                // QUANTITY_2 holds three spaces here, so the cell value is compared as the program
                // stores it, without trimming.
                Assert.Equal("   ", horses.Cells["QUANTITY_2"].Value);

                string[] categories = { "COMMODITY", "END_USE", "SITC", "NAICS", "HITECH" };
                // Index 1 is END_USE; each list entry pairs a code with its padded description,
                // and every grid row then carries the first code.
                app.Pick("comboConcord", 1);
                ComboBox codes = app.Get<ComboBox>("comboConLists");
                Assert.Equal("00100          MEAT, POULTRY AND OTHER EDIBLE ANIMAL PRODUCTS", codes.Items[0]);
                Assert.All(DetailTests.Rows(app, "END_USE"), c => Assert.Equal("00100", c));
                // Each category fills its code list, and the grid shows the first code's commodities.
                string[] firstCodes = { "00100", "00111", "111331", "00" };
                int[] listed = { 6, 8, 7, 4 };
                // The loop starts at 1 so categories[i] matches the combo index, while firstCodes
                // and listed use i - 1; for example, i = 3 picks NAICS, expects 7 list entries and
                // a NAICS of 111331 in every row.
                for (int i = 1; i <= 4; i++)
                {
                    app.Pick("comboConcord", i);
                    Assert.Equal(listed[i - 1], codes.Items.Count);
                    Assert.All(DetailTests.Rows(app, categories[i]), c => Assert.Equal(firstCodes[i - 1], c));
                }
                app.Pick("comboConcord", 1);
                app.Pick("comboConLists", codes.FindString("21300"));
                Assert.Equal(new[] { "8471300100", "8471500150" }, DetailTests.Rows(app, "COMMODITY"));
                // No commodity has code 99000, so the program reports it, and the grid holds 9
                // rows, the same count btnResetSearch brings back later.
                app.Pick("comboConLists", codes.FindString("99000"));
                Assert.Equal(new[] { "No data found for this selection!!!" }, app.Messages);
                Assert.Equal(9, app.Grid.Rows.Count);

                string[] byCode = { "0808", "213", "752", "3342", "05" };
                int[] found = { 2, 2, 2, 1, 1 };
                // Code search matches from the start of each category's own column; for example, i
                // = 1 is END_USE, where "213" leaves 2 rows, both starting with 213.
                for (int i = 0; i < categories.Length; i++)
                {
                    app.Pick("comboConcord", i);
                    Search(app, byCode[i]);
                    Assert.Equal(found[i], app.Grid.Rows.Count);
                    Assert.All(DetailTests.Rows(app, categories[i]), c => Assert.StartsWith(byCode[i], c));
                }
                string[] words = { "fresh", "animal", "bovine", "orchards", "computers" };
                string[] descriptions = { "DESCRIPTN", "EUDESC", "SITCDESC", "NAICDESC", "DESCRIPTN" };
                found = new[] { 2, 3, 1, 2, 2 };
                // Lowercase words find uppercase descriptions, so this search ignores case;
                // COMMODITY and HITECH both search DESCRIPTN.
                for (int i = 0; i < words.Length; i++)
                {
                    app.Pick("comboConcord", i);
                    Search(app, words[i]);
                    Assert.Equal(found[i], app.Grid.Rows.Count);
                    Assert.All(DetailTests.Rows(app, descriptions[i]), d => Assert.Contains(words[i].ToUpper(), d));
                }

                app.Button("btnResetSearch");
                Assert.Equal(9, app.Grid.Rows.Count);
                // Return leaves the concordance and restores the summary with one row per
                // EXP_COMM.TXT line.
                app.Button("btnReturn");
                Assert.Equal("Summary File", app.Get<Label>("lblSelectedFile").Text);
                Assert.Equal(Cd.Lines("EXP_COMM.TXT").Length, app.Grid.Rows.Count);
            });
        }
    }
}
