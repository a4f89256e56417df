/*
 * Drives the application through App.Run and checks the country and district grids against the raw
 * EXP_CTY.TXT and EXP_DIST.TXT lines that Cd.Lines returns. The theory opens a grid from a menu
 * item, sorts it, opens the top row's page, moves to another area through comboCTYDIST and returns
 * to the grid. The fact sorts the district grid, saves it once per format and reads every file
 * back. Expected values are cut from fixed-width lines: a code, then a 30-character name, then
 * 15-character amounts starting 36 characters past the code.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Exports.Tests
{
    /// <summary>Jobs 17, 18 and 19: the country and district grids, their pages, and Save as of a grid.</summary>
    public class AreaFileTests
    {
        [Theory]
        [InlineData("menuItem11", "Country File", "EXP_CTY.TXT", "MEXICO", "Exports to ")]
        [InlineData("menuItem12", "District File", "EXP_DIST.TXT", "BALTIMORE, MD", "District - ")]
        public void TheGridItsPagesAndTheListToAnotherArea(string menu, string label, string file, string other, string heading)
        {
            App.Run(app =>
            {
                app.Menu(menu);
                Assert.Equal(label, app.Get<Label>("lblSelectedFile").Text);
                string[] lines = Cd.Lines(file);
                Assert.Equal(lines.Length, app.Grid.Rows.Count);
                // The code is four characters in a country line and two in a district line, and
                // every offset below starts from it: the name runs from width for 30 characters.
                int width = file == "EXP_CTY.TXT" ? 4 : 2;

                // A click on the name heading sorts the grid: its first row is then the last name.
                app.Grid.Sort(app.Grid.Columns[width == 4 ? "CTY_NAME" : "DIST_NAME"], ListSortDirection.Descending);
                // Sorting the padded 30-character names ordinally, descending, is taken to give
                // the line shown in grid row 0 after the descending sort above.
                string top = lines.OrderByDescending(l => l.Substring(width, 30), StringComparer.Ordinal).First();
                app.DoubleClickRow(0);
                Assert.Contains(heading + top.Substring(width, 30), app.Page);
                // The amount starts at width + 36, which is offset 40 for a country and 38 for a
                // district. It is converted to a number so that Cd.Format renders it the way the
                // page does.
                Assert.Contains("<td header='M I3' align='right'>" + Cd.Format(Convert.ToInt64(top.Substring(width + 36, 15))) + "</td>", app.Page);

                ComboBox list = app.Get<ComboBox>("comboCTYDIST");
                // FindString matches on a prefix, so this picks the first item that starts with
                // the other area's name.
                app.Pick("comboCTYDIST", list.FindString(other));
                // Single fails the test when the name is missing from the file or appears more
                // than once.
                string line = lines.Single(l => l.Substring(width, 30).Trim() == other);
                Assert.Contains(heading + line.Substring(width, 30), app.Page);
                // This field lies 13 fields of 15 characters past the first amount: width + 36 +
                // 195, which is offset 235 for a country and 233 for a district.
                Assert.Contains("<td header='Y C I9' align='right'>" + Cd.Format(Convert.ToInt64(line.Substring(width + 36 + 13 * 15, 15))) + "</td>", app.Page);

                // Returning shows the grid again and keeps the label of the file that was chosen.
                app.Button("btnReturn");
                Assert.True(app.Grid.Visible);
                Assert.Equal(label, app.Get<Label>("lblSelectedFile").Text);
            });
        }

        [Fact]
        public void SaveAsWritesTheGridAsCsvHtmlTextAndXml()
        {
            App.Run(app =>
            {
                app.Menu("menuItem12");
                // A record page is shown and left before the save, so Save as runs from the grid
                // after a page has been open.
                app.Menu("menuDisplayRec");
                app.Button("btnReturn");
                // Sorted by name, the grid is written as it is shown.
                app.Grid.Sort(app.Grid.Columns["DIST_NAME"], ListSortDirection.Descending);
                // One temporary file per format. The index passed to ThenSave, 1 to 4, selects the
                // format, so it pairs with files[i] in the order csv, html, txt, xml.
                string[] files = { App.TempFile("csv"), App.TempFile("html"), App.TempFile("txt"), App.TempFile("xml") };
                for (int i = 0; i < files.Length; i++)
                {
                    // The answer is queued before the menu item so that it is ready for the save
                    // dialog menuSaveAs opens.
                    app.ThenSave(files[i], i + 1);
                    app.Menu("menuSaveAs");
                }
                // The expected lines are sorted the same way as the grid. Offset 2 is used because
                // district codes are two characters.
                string[] lines = Cd.Lines("EXP_DIST.TXT").OrderByDescending(l => l.Substring(2, 30), StringComparer.Ordinal).ToArray();
                string first = lines[0], last = lines.Last();

                string[] csv = File.ReadAllLines(files[0]);
                Assert.StartsWith("DISTRICT,DIST_NAME,YEAR,MONTH,ALL_VAL_MO,", csv[0]);
                // The file holds one header line and then one line per record.
                Assert.Equal(lines.Length + 1, csv.Length);
                // Text fields are quoted, and the name keeps its 30-character padding. Year and
                // month are written as quoted values.
                Assert.StartsWith("\"" + first.Substring(0, 2) + "\",\"" + first.Substring(2, 30) + "\",\"2026\",\"10\",\"", csv[1]);
                // The last field is the final 15 characters of the record, written without quotes.
                Assert.EndsWith("\"," + last.Substring(last.Length - 15), csv.Last());

                string html = File.ReadAllText(files[1]);
                Assert.Contains("<td><font size=2>DIST_NAME</font></td>", html);
                // Splitting on the row tag gives one more piece than there are tags. The expected
                // count is lines.Length + 1 tags: a heading row plus one row per record.
                Assert.Equal(lines.Length + 1, html.Split(new[] { "<tr align=right>" }, StringSplitOptions.None).Length - 1);
                // The second cell of each row holds the name, so the captured names must follow
                // the same descending order as the sorted lines.
                Assert.Equal(lines.Select(l => l.Substring(2, 30)), Regex.Matches(html, "<tr align=right><td><font size=2>..</font></td><td><font size=2>([^<]*)<")
                    .Cast<Match>().Select(m => m.Groups[1].Value));
                Assert.EndsWith("</table></body></html>", html.TrimEnd());

                string[] txt = File.ReadAllLines(files[2]);
                Assert.Equal(csv[0], txt[0]);
                // The text file matches the CSV line for line, header included.
                Assert.Equal(csv.Skip(1), txt.Skip(1));

                string xml = File.ReadAllText(files[3]);
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>", xml);
                // Each record is an element named DIST_NAME whose text is the padded name. Its
                // fields follow on their own lines, indented by three spaces.
                Assert.Contains("<DIST_NAME>" + first.Substring(2, 30) + Environment.NewLine + "   <DISTRICT>" + first.Substring(0, 2) + "</DISTRICT>", xml);
                // The year keeps the quotes it has in the CSV.
                Assert.Contains("   <YEAR>\"2026\"</YEAR>", xml);
                Assert.Contains("   <CNT_WGT_YR>" + first.Substring(first.Length - 15) + "</CNT_WGT_YR>" + Environment.NewLine + "</DIST_NAME>", xml);
                // There is one closing DIST_NAME tag per record.
                Assert.Equal(lines.Length, xml.Split(new[] { "</DIST_NAME>" }, StringSplitOptions.None).Length - 1);
            });
        }
    }
}
