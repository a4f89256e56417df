/*
 * Builds the EM545 export report as an HTML file in the temporary directory and shows it in the
 * embedded browser. It also filters the detail grid by an area value and adds a summary row to it.
 * Both report methods read the commodity chosen in combo10 and walk the area codes in comboArea.
 * For each section they select dTable rows whose DF equals the section number, where section 1 is
 * domestic and later ones are foreign, and look up names in ctyTable and distTable; only the first
 * report writes grand totals. Each report bumps the shared filecounter to name its file and leaves
 * the opened file in reportStream for the browser. fLoadArea filters dTable by one column's value
 * and adds or refreshes a row whose numeric cells sum the visible grid rows; index 0 instead
 * clears the filter and strips trailing total rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;


namespace Exports
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Writes one section for each j from 1 to maxDom_or_For. Each section is a table with one
        /// country cell spanning its district rows, a subtotal row per country with two or more
        /// districts, and a grand total row. With maxDom_or_For at 0 the file holds only the HTML
        /// frame. The selected commodity text must be at least ten characters long and have a
        /// cTable row, otherwise Substring or foundRows[0] throws.
        /// </summary>
        private void fCallReportEX545(int maxDom_or_For)
        {

            // Per-country month (MTD) and year (YTD) sums, reset for each area and added from the
            // Int64 conversions of the row cells.
            Int64 domcardsMTD = 0;
            Int64 domquan1MTD = 0;
            Int64 domquan2MTD = 0;
            Int64 domval1MTD = 0;
            Int64 domcardsYTD = 0;
            Int64 domquan1YTD = 0;
            Int64 domquan2YTD = 0;
            Int64 domval1YTD = 0;
            // Section grand totals, each the sum of the per-country sums above; the y suffix marks
            // the year-to-date ones, and all feed the Totals row.
            Int64 totaldom1 = 0;
            Int64 totaldom2 = 0;
            Int64 totaldom3 = 0;
            Int64 totaldom4 = 0;
            Int64 totaldom1y = 0;
            Int64 totaldom2y = 0;
            Int64 totaldom3y = 0;
            Int64 totaldom4y = 0;
            string quantity1, quantity2, value1F;
            string dist, quantity1Y, quantity2Y, value1FY, country;
            string carda, unit1, unit2, value1Y;

            lblSelectedDesc.Visible = false;

            string com6;
            string filename;
            string htmlFName = "";
            filecounter++;
            string ttemp = TempDirectory().Trim();
            // The three digits come from dropping the leading 1 of 1000 + filecounter, so
            // filecounter 7 gives "1007" and CDEX_007.html; at 1000 the text is "2000" and the
            // name CDEX_000.html, so names cycle every thousand calls.
            filename = ttemp + "CDEX_" +
                (1000 + filecounter).ToString().Substring(1, 3) + ".html";


            // File.CreateText overwrites any file of that name; the writer stays open until every
            // section has been written.
            StreamWriter writer = File.CreateText(filename);
            lblSummComm.Visible = false;
            writer.WriteLine("<html><head><title></title></head>");
            writer.WriteLine("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");

            // j is also the DF value in the dTable filter below, so section 1 selects DF '1' rows
            // and any later section DF '2', '3' and so on.
            for (int j = 1; j <= maxDom_or_For; j++)
            {
                if (j == 1)
                {
                    htmlFName = "Domestic Exports";
                }
                else
                {
                    // Later sections are set apart by a line break and start every sum from zero,
                    // so each Totals row covers its own section only.
                    htmlFName = "Foreign Exports";
                    writer.WriteLine("<br>");
                    domcardsMTD = 0;
                    domquan1MTD = 0;
                    domquan2MTD = 0;
                    domval1MTD = 0;
                    domcardsYTD = 0;
                    domquan1YTD = 0;
                    domquan2YTD = 0;
                    domval1YTD = 0;
                    totaldom1 = 0;
                    totaldom2 = 0;
                    totaldom3 = 0;
                    totaldom4 = 0;
                    totaldom1y = 0;
                    totaldom2y = 0;
                    totaldom3y = 0;
                    totaldom4y = 0;
                }

                if (Unit2.Trim() != "")
                    unit2 = "   Unit2 - " + fgetUnit(Unit2);
                // The first ten characters of the selected combo10 item key the cTable lookup that
                // supplies the unit names for the header.
                com6 = combo10.Items[combo10.SelectedIndex].ToString();
           
                System.Data.DataRow[] foundRows;
                // The filter is an exact match on COMMODITY; if no cTable row matches,
                // foundRows[0] throws.
                foundRows = cTable.Select("COMMODITY='" + com6.Substring(0, 10) + "'");
                unit1 = foundRows[0]["UNIT_QY1"].ToString();
                unit2 = foundRows[0]["UNIT_QY2"].ToString();
                // A second unit is named only when cTable holds one, and it is appended after
                // Unit1 on the same header line.
                if (unit2.Trim() != "")
                    unit2 = "   Unit2 - " + fgetUnit(unit2);
                carda = com6.Substring(0, 10);
                // write-header
                writer.WriteLine("<center>                         " + this.Text.Trim() + "<br>");
                writer.WriteLine("                                 " + htmlFName + "<br></center>");
                writer.WriteLine("<font size='2'>" + com6 + "<br>Unit1 - " + fgetUnit(unit1) + unit2 + "<br></font>");
                writer.WriteLine("<table length=100% width=100% border=1>");
                if (carda.Length < 10)
                {
                    writer.WriteLine("<tr><th></th><th></th><th colspan=4 id='M'>Current Month</th>" +
                        "<th colspan=4 id='Y'>Cumulative - Year To Date</td></tr>");
                    writer.WriteLine("<tr align='right'><th>COUNTRY</th><th>DISTRICT" +
                        "</th><th id='M1'>Count</th><th id='M2'>QTY_1" +
                        "</th><th id='M3'>QTY_2</th><th id='M4'>F.A.S VAL" +
                        "</th><th id='Y1'>COUNT</th><th id='Y2'>QTY_1" +
                        "</th><th id='Y3'>QTY_2</th><th id='Y4'>F.A.S VAL" + "</th></tr>");
                }
                else
                {
                    writer.WriteLine("<tr><th></th><th></th><th colspan=4 id='M'>Current Month</th>" +
                        "<th colspan=4 id='Y'>Cumulative - Year To Date</td></tr>");
                    writer.WriteLine("<tr align='right'><th>COUNTRY" +
                        "</th><th>DISTRICT" +
                        "</th><th id='M1'>Card Count" +
                        "</th><th id='M2'>Quantity 1" +
                        "</th><th id='M3'>Quantity 2" +
                        "</th><th id='M4'>F.A.S VAL" +
                        "</th><th id='Y1'>COUNT" +
                        "</th><th id='Y2'>QTY_1" +
                        "</th><th id='Y3'>QTY_2" +
                        "</th><th id='Y4'>F.A.S VAL" + "</th></tr>");

                }

                aCountry.Sort();
                int txx;
                string fstr1 = "";
                string fstr2;
                int comb;

                // Each comboArea item is an area code, and the like filter with a trailing %
                // matches every CTY_CODE beginning with it, so code 12 would also pick rows coded
                // 120 or 1234.
                for (int i = 0; i < comboArea.Items.Count; i++)
                {

                    // fstr1 is the area index as text; it tags the subtotal header attributes and,
                    // after the loop, still holds the last index for the Totals row.
                    fstr1 = i.ToString().Trim();
                    domcardsMTD = 0;
                    domquan1MTD = 0;
                    domquan2MTD = 0;
                    domval1MTD = 0;
                    domcardsYTD = 0;
                    domquan1YTD = 0;
                    domquan2YTD = 0;
                    domval1YTD = 0;
                    fstr2 = "DF = '" + j.ToString() + "' and CTY_CODE like '" + comboArea.Items[i].ToString().Trim() + "%'";

                    foundRows = dTable.Select(fstr2);
                    // The country cell spans one row per district plus one more for the subtotal
                    // or blank row written after the districts, so three districts give rowspan 4.
                    comb = foundRows.Length + 1;

                    if (foundRows.Length != 0)
                    {
                        DataRow[] ctyRows;
                        // The name lookup uses the exact CTY_CODE, so an area code that has detail
                        // rows but no ctyTable entry makes ctyRows[0] throw.
                        ctyRows = ctyTable.Select("CTY_CODE='" + comboArea.Items[i].ToString().Trim() + "'");
                        country = ctyRows[0]["CTY_NAME"].ToString() + "       ";
                        writer.WriteLine("<tr align='right'><td align='left' rowspan='" + comb.ToString() + "'>" +
                            country + "</td>");

                        for (txx = 0; txx < foundRows.Length; txx++)
                        {

                            DataRow[] foundRows1;
                            foundRows1 = distTable.Select("DISTRICT = '" + foundRows[txx]["DISTRICT"] + "'");
                            dist = foundRows1[0]["DIST_NAME"].ToString().Trim() + "       ";
                            // carda is reused here for the month card count and value1Y for the
                            // year card count; the trailing spaces are padding that the browser
                            // renders as at most one space.
                            carda = Convert.ToDouble(foundRows[txx]["CARDS_MO"]).ToString() + "     ";
                            // The format inserts group separators and keeps at least one digit, so
                            // 1234567 shows as 1,234,567 in an English culture and 0 shows as 0.
                            quantity1 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["QTY1_MO"])) + "               ";
                            quantity2 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["QTY2_MO"])) + "               ";
                            value1F = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["ALL_VAL_MO"])) + "                ";
                            value1Y = Convert.ToDouble(foundRows[txx]["CARDS_YR"]).ToString() + "       ";
                            quantity1Y = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["QTY1_YR"])) + "             ";
                            quantity2Y = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["QTY2_YR"])) + "            ";
                            value1FY = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["ALL_VAL_YR"]));
                            // The sums use the raw cell values rather than the formatted strings;
                            // a DBNull cell makes Convert.ToInt64 throw.
                            domcardsMTD = domcardsMTD + Convert.ToInt64(foundRows[txx]["CARDS_MO"]);
                            domquan1MTD = domquan1MTD + Convert.ToInt64(foundRows[txx]["QTY1_MO"]);
                            domquan2MTD = domquan2MTD + Convert.ToInt64(foundRows[txx]["QTY2_MO"]);
                            domval1MTD = domval1MTD + Convert.ToInt64(foundRows[txx]["ALL_VAL_MO"]);
                            domcardsYTD = domcardsYTD + Convert.ToInt64(foundRows[txx]["CARDS_YR"]);
                            domquan1YTD = domquan1YTD + Convert.ToInt64(foundRows[txx]["QTY1_YR"]);
                            domquan2YTD = domquan2YTD + Convert.ToInt64(foundRows[txx]["QTY2_YR"]);
                            domval1YTD = domval1YTD + Convert.ToInt64(foundRows[txx]["ALL_VAL_YR"]);
                            // The first district continues the row already opened with the country
                            // cell, so it writes no opening tr; later districts each open their
                            // own row beneath the spanning cell.
                            if (txx == 0)
                            {
                                writer.WriteLine("<td>" + dist + "</td>" +
                                    "<td header='M1" + "'>" + carda +
                                    "</td><td header='M2" + "'>" + quantity1 +
                                    "</td><td header='M3" + "'>" + quantity2 +
                                    "</td><td 'M4" + "'>" + value1F +
                                    "</td><td header='Y1" + "'>" + value1Y +
                                    "</td><td header='Y2" + "'>" + quantity1Y +
                                    "</td><td header='M3" + "'>" + quantity2Y +
                                    "</td><td header='Y4" + "'>" + value1FY + "</td></tr>");

                            }
                            else
                            {
                                writer.WriteLine("<tr align='right'><td>" + dist +
                                    "</td><td header='M1" + "'>" + carda +
                                    "</td><td header='M2" + "'>" + quantity1 +
                                    "</td><td header='M3" + "'>" + quantity2 +
                                    "</td><td header='M4" + "'>" + value1F +
                                    "</td><td header='Y1" + "'>" + value1Y +
                                    "</td><td header='Y2" + "'>" + quantity1Y +
                                    "</td><td header='M3" + "'>" + quantity2Y +
                                    "</td><td header='Y4" + "'>" + value1FY + "</td></tr>");

                            }
                        }
                        // A subtotal row appears only for two or more districts, because for one
                        // it would repeat the detail row. The else branch writes a bare row so
                        // that the rowspan of foundRows.Length + 1 still gets its extra row.
                        if (foundRows.Length > 1)
                        {
                            writer.WriteLine("<tr align='right'>");
                            writer.WriteLine("<th id='T'>Subtotals</th>" +
                            "<td header='T" + " M1 " + fstr1 + "'>" +
                            string.Format("{0:###,###,###,###,##0}", domcardsMTD) +
                            "</td><td header='T" + " M2 " + fstr1 + "'>" +
                            string.Format("{0:###,###,###,###,##0}", domquan1MTD) +
                            "</td><td header='T" + " M3 " + fstr1 + "'>" +
                            string.Format("{0:###,###,###,###,##0}", domquan2MTD) +
                            "</td><td header='T" + " M4 " + fstr1 + "'>" +
                            string.Format("{0:###,###,###,###,##0}", domval1MTD) +
                            "</td><td header='T" + " Y1 " + fstr1 + "'>" +
                            string.Format("{0:###,###,###,###,##0}", domcardsYTD) +
                            "</td><td header='T" + " Y2 " + fstr1 + "'>" +
                            string.Format("{0:###,###,###,###,##0}", domquan1YTD) +
                            "</td><td header='T" + " Y3 " + fstr1 + "'>" +
                            string.Format("{0:###,###,###,###,##0}", domquan2YTD) +
                            "</td><td header='T" + " Y4 " + fstr1 + "'>" +
                            string.Format("{0:###,###,###,###,##0}", domval1YTD) + "</td>");
                            writer.WriteLine("</tr>");

                        }
                        else
                        {
                            writer.WriteLine("<tr>");
                        }


                        // The grand totals grow by each country's sums once its rows are done;
                        // areas with no matching rows add nothing.
                        totaldom1 = domcardsMTD + totaldom1;
                        totaldom2 = domquan1MTD + totaldom2;
                        totaldom3 = domquan2MTD + totaldom3;
                        totaldom4 = domval1MTD + totaldom4;
                        totaldom1y = domcardsYTD + totaldom1y;
                        totaldom2y = domquan1YTD + totaldom2y;
                        totaldom3y = domquan2YTD + totaldom3y;
                        totaldom4y = domval1YTD + totaldom4y;
                        writer.WriteLine("</tr>");
                    }
                }
                // One Totals row closes each section even when no area had rows, in which case
                // every total shows 0.
                writer.WriteLine("<tr align='right'>");
                writer.WriteLine("<td></td><th id='K'>Totals</th>" +
                    "<td header='K T" + " M1 " + fstr1 + "'>" +
                    string.Format("{0:###,###,###,###,##0}", totaldom1) +
                    "</td><td header='K T" + " M2 " + fstr1 + "'>" +
                    string.Format("{0:###,###,###,###,##0}", totaldom2) +
                    "</td><td header='K T" + " M3 " + fstr1 + "'>" +
                    string.Format("{0:###,###,###,###,##0}", totaldom3) +
                    "</td><td header='K T" + " M4 " + fstr1 + "'>" +
                    string.Format("{0:###,###,###,###,##0}", totaldom4) +
                    "</td><td header='K T" + " Y1 " + fstr1 + "'>" +
                    string.Format("{0:###,###,###,###,##0}", totaldom1y) +
                    "</td><td header='K T" + " Y2 " + fstr1 + "'>" +
                    string.Format("{0:###,###,###,###,##0}", totaldom2y) +
                    "</td><td header='K T" + " Y3 " + fstr1 + "'>" +
                    string.Format("{0:###,###,###,###,##0}", totaldom3y) +
                    "</td><td header='K T" + " Y4 " + fstr1 + "'>" +
                    string.Format("{0:###,###,###,###,##0}", totaldom4y) + "</td>");
                writer.WriteLine("</tr>");
                writer.WriteLine("</table>");
            }
            writer.WriteLine("</body></html>");
            writer.Flush();
            writer.Close();
            // The finished file is reopened for reading and handed to the browser as its
            // DocumentStream; the stream stays open in the reportStream field after the method
            // returns.
            reportStream = new FileStream(filename, FileMode.Open);
            webBrowser1.DocumentStream = reportStream;
            // Only the browser stays visible, and btnTotal is hidden while this report is shown.
            dataGridView1.Visible = false;
            txtDocument.Visible = false;
            webBrowser1.Visible = true;
            lblSelectedFile.Text = "Report EM545";
            btnTotal.Visible = false;

        }
        /// <summary>
        /// Variant of the report that puts unit names and, when carda is shorter than ten
        /// characters, the commodity code on every detail row. Sums are Int64, as in the report
        /// above.
        /// </summary>
        private void fCallReportEX545WithUnits(int maxDom_or_For)
        {

            // These per-country sums are reset for each area; this layout has no section grand
            // totals, so nothing carries from one country to the next.
            Int64 domcardsMTD = 0;
            Int64 domquan1MTD = 0;
            Int64 domquan2MTD = 0;
            Int64 domval1MTD = 0;
            Int64 domcardsYTD = 0;
            Int64 domquan1YTD = 0;
            Int64 domquan2YTD = 0;
            Int64 domval1YTD = 0;
            string caption;
            string dist, quantity1, quantity1Y, quantity2;
            string quantity2Y, country, value1Y;
            string carda, cardsMO, unit1, unit2, value1F, value1FY;

            string fstr2;
            lblSelectedDesc.Visible = false;

            // test keeps the full selected commodity text for the centred heading, while com6
            // below is read again for each section.
            string test = combo10.Items[combo10.SelectedIndex].ToString();
            string com6;
            string medium;
            string filename;
            filecounter++;
            string ttemp = TempDirectory().Trim();

            // The file name follows the same scheme as the report above and shares filecounter
            // with it, so filecounter 7 yields CDEX_007.html here too.
            filename = ttemp + "CDEX_" +
            Convert.ToInt32(1000 +
                filecounter).ToString().Substring(1, 3) + ".html";
            StreamWriter writer = File.CreateText(filename);
            lblSummComm.Visible = false;

            writer.WriteLine("<html><head><title></title></head>");
            writer.WriteLine("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");

            // j selects DF '1' rows for the domestic section and higher values for foreign ones;
            // the sums need no reset here because each area resets them.
            for (int j = 1; j <= maxDom_or_For; j++)
            {
                if (j == 1)
                {
                    medium = "Domestic Exports";
                }
                else
                {
                    medium = "Foreign Exports";
                    writer.WriteLine("<br>");
                }

                com6 = combo10.Items[combo10.SelectedIndex].ToString();
                // carda is the first ten characters of the selected item, so com6 must be at least
                // ten characters long.
                carda = com6.Substring(0, 10);
                // write-header
                writer.WriteLine("<center>                         U.S. Exports Of Merchandise  <br>");
                writer.WriteLine("                                 " + medium + "<br>");
                writer.WriteLine(test + "<br></center>");

                writer.WriteLine("<table length=100% width=80% border=1>");
                if (carda.Length < 10)
                {
                    // The headings follow the cells of each detail row: the commodity, then the
                    // month's count ahead of the two units.
                    writer.WriteLine("<tr><th></th><th></th><th></th><th colspan=6 id='M'>Current Month</th><th colspan=4 id='Y'>Cumulative - Year To Date</td></tr>");
                    writer.WriteLine("<tr align='right'><th>COMMODITY</th><th>COUNTRY</th><th>DISTRICT</th><th>Count</th><th>UNIT_1</th><th>UNIT_2" +
                             "</th><th>QTY_1</th><th>QTY_2</th><th>F.A.S VAL" +
                             "</th><th>COUNT</th><th>QTY_1</th><td>QTY_2</th><th>F.A.S VAL" + "</th></tr>");
                }
                else
                {
                    writer.WriteLine("<tr><th></th><th></th><th></th><th colspan=6 id='M'>Current Month</th><th colspan=4 id='Y'>Cumulative - Year To Date</th></tr>");
                    writer.WriteLine("<tr align='right'><th></th><th>COUNTRY</th><th>DISTRICT</th><th>Count</th><th>UNIT_1</th><th>UNIT_2" +
                            "</th><th>QTY_1</th><th>QTY_2</th>" +
                            "<th>F.A.S VAL</th><th>COUNT</th><th>QTY_1</th><th>QTY_2</th>" +
                            "<th>F.A.S VAL" + "</th></tr>");
                }

                aCountry.Sort();
                int txx;
                for (int i = 0; i < comboArea.Items.Count; i++)
                {
                    // mc, the trimmed area code, is used both as the CTY_CODE prefix in the dTable
                    // filter and as the exact key for the country name.
                    string mc = comboArea.Items[i].ToString().Trim();

                    domcardsMTD = 0;
                    domquan1MTD = 0;
                    domquan2MTD = 0;
                    domval1MTD = 0;
                    domcardsYTD = 0;
                    domquan1YTD = 0;
                    domquan2YTD = 0;
                    domval1YTD = 0;
                    fstr2 = "DF = '" + j.ToString() + "' and CTY_CODE like '" + mc + "%'";
                    System.Data.DataRow[] foundRows;
                    foundRows = dTable.Select(fstr2);

                    if (foundRows.Length != 0)
                    {
                        for (txx = 0; txx < foundRows.Length; txx++)
                        {
                            // The commodity cell is filled only in the branch whose headings
                            // include COMMODITY; otherwise it is left empty so the columns stay
                            // aligned.
                            if (carda.Length < 10)
                            {
                                caption = foundRows[txx]["COMMODITY"].ToString();
                            }
                            else
                            {
                                caption = "";
                            }
                            // Unit1 and Unit2 are the form's unit values, padded and repeated on
                            // every detail row.
                            unit1 = Unit1 + "      ";
                            unit2 = Unit2 + "    ";

                            DataRow[] foundRows1;
                            // The country name is looked up for every district row; a code with no
                            // ctyTable entry makes foundRows1[0] throw.
                            foundRows1 = ctyTable.Select("CTY_CODE='" + mc + "'");
                            country = foundRows1[0]["CTY_NAME"].ToString() + "       ";
                            foundRows1 = distTable.Select("DISTRICT = '" + foundRows[txx]["DISTRICT"] + "'");
                            dist = foundRows1[0]["DIST_NAME"].ToString().Trim() + "       ";
                            // Card counts are shown as plain integers, while quantities and values
                            // get group separators.
                            cardsMO = Convert.ToInt64(foundRows[txx]["CARDS_MO"]).ToString() + "     ";
                            value1Y = Convert.ToInt64(foundRows[txx]["CARDS_YR"]).ToString() + "       ";
                            quantity1 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["QTY1_MO"])) + "               ";
                            quantity2 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["QTY2_MO"])) + "               ";
                            value1F = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["ALL_VAL_MO"])) + "                ";
                            quantity1Y = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["QTY1_YR"])) + "             ";
                            quantity2Y = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["QTY2_YR"])) + "            ";
                            value1FY = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(foundRows[txx]["ALL_VAL_YR"]));
                            domcardsMTD = domcardsMTD + Convert.ToInt64(foundRows[txx]["CARDS_MO"]);
                            domquan1MTD = domquan1MTD + Convert.ToInt64(foundRows[txx]["QTY1_MO"]);
                            domquan2MTD = domquan2MTD + Convert.ToInt64(foundRows[txx]["QTY2_MO"]);
                            domval1MTD = domval1MTD + Convert.ToInt64(foundRows[txx]["ALL_VAL_MO"]);
                            domcardsYTD = domcardsYTD + Convert.ToInt64(foundRows[txx]["CARDS_YR"]);
                            domquan1YTD = domquan1YTD + Convert.ToInt64(foundRows[txx]["QTY1_YR"]);
                            domquan2YTD = domquan2YTD + Convert.ToInt64(foundRows[txx]["QTY2_YR"]);
                            domval1YTD = domval1YTD + Convert.ToInt64(foundRows[txx]["ALL_VAL_YR"]);
                            // country ends with seven padding spaces, so Substring(0, 7) always
                            // has enough characters and shows at most the first seven of the name;
                            // UNITED KINGDOM shows as UNITED followed by a space.
                            writer.WriteLine("<tr align='right'><td>" + caption +
                                "</td><td align='left'>" + country.Substring(0,7) +
                                "</td><td>" + dist +
                                "</td><td>" + cardsMO +
                                "</td><td>" + unit1 +
                                "</td><td>" + unit2 +
                                "</td><td>" + quantity1 +
                                "</td><td>" + quantity2 +
                                "</td><td>" + value1F +

                                "</td><td>" + value1Y +
                                "</td><td>" + quantity1Y +
                                "</td><td>" + quantity2Y +
                                "</td><td>" + value1FY + "</td></tr>");
                        } //End for loop
                        // With two or more districts a Total row follows, then a row holding a
                        // dash; with one district only the dash row is written. In both cases the
                        // closing tr below ends the dash row, so each country group ends with a
                        // separator line.
                        if (foundRows.Length > 1)
                        {
                            writer.WriteLine("<tr align='right'>");
                            writer.WriteLine("<td></td><td></td><td>Total</td>" +
                                         "<td>" + string.Format("{0:###,###,###,###,##0}", domcardsMTD) +
                                         "<td></td><td></td></td><td>" +
                                         string.Format("{0:###,###,###,###,##0}", domquan1MTD) +
                                         "</td><td>" + string.Format("{0:###,###,###,###,##0}", domquan2MTD) +
                                         "</td><td>" + string.Format("{0:###,###,###,###,##0}", domval1MTD) +
                                         "</td><td>" + string.Format("{0:###,###,###,###,##0}", domcardsYTD) +
                                         "</td><td>" + string.Format("{0:###,###,###,###,##0}", domquan1YTD) +
                                         "</td><td>" + string.Format("{0:###,###,###,###,##0}", domquan2YTD) +
                                         "</td><td>" + string.Format("{0:###,###,###,###,##0}", domval1YTD) + "</td>");
                            writer.WriteLine("</tr><tr><td>-</td>");
                        }
                        else
                        {
                            writer.WriteLine("<tr>");
                            writer.WriteLine("<td>-</td>");
                        }

                        writer.WriteLine("</tr>");

                    }//foundRows.Length != 0
                } //End area loop
                // Each section's table closes after its areas; this layout writes no grand total
                // row.
                writer.WriteLine("</table>");
            }
            writer.WriteLine("</body></html>");
            writer.Flush();
            writer.Close();
            reportStream = new FileStream(filename, FileMode.Open);
            webBrowser1.DocumentStream = reportStream;
            dataGridView1.Visible = false;
            txtDocument.Visible = false;
            webBrowser1.Visible = true;
            lblSelectedFile.Text = "Report EM545";
            btnTotal.Visible = false;
        }
        /// <summary>
        /// Rebuilds aCountry from the values in column 4 of every grid row, in grid order; the
        /// IndexOf check keeps each value only once, and the report methods sort the list.
        /// </summary>
        private void fFillCty()
        {
            //Fill the list box countries ...
            aCountry.Clear();
            string it;
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                it = dataGridView1.Rows[i].Cells[4].Value.ToString();

                if (aCountry.IndexOf(it) == -1)
                {
                    aCountry.Add(dataGridView1.Rows[i].Cells[4].Value.ToString());
                }
            }  //end of fill 
        }
        private void btnCloseRpt_Click(object sender, System.EventArgs e)
        {

            // Hides the text report and the summary label and shows comboArea again, leaving the
            // visibility of the browser and grid unchanged.
            txtDocument.Visible = false;
            lblSummComm.Visible = false;
            comboArea.Visible = true;
        }
        private void btnReset_Click(object sender, System.EventArgs e)
        {
            // Clears the row filter of whichever table the grid is bound to. For cTable the
            // summary view is rebuilt through fGridViewSUMM; for dTable only the filter is
            // cleared, so any total row that fLoadArea added stays in the table.
            if (dataGridView1.DataSource == cTable)
            {
                cTable.DefaultView.RowFilter = "";
                fGridViewSUMM();
            }
            else

                dTable.DefaultView.RowFilter = "";
        }

        private void comboArea_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// pstring names the dTable column to filter on and pSelectedItem the value to match;
        /// inside the quotes each single quote is doubled, so O'NEIL becomes 'O''NEIL', and a null
        /// item matches an empty string.
        /// </summary>
        private void fLoadArea(string pstring, int pSelectedIndex, string pSelectedItem)
        {
            //Adding Summary row
            // If selectedIndex = 0 Delete "Totals Rows" from Datatable.
            // Else Apply filter based "pstring" variable.
            // calculate total of every column and update the summary DataRow
            // Add "TOTAL" row

            String Found = "NO";
            int TotalRow = dataGridView1.Rows.Count;

            //Delete Selection
            if (pSelectedIndex == 0)
            {
                dTable.DefaultView.RowFilter = "";
                // Total rows are added at the end of dTable, so deleting from the end until
                // COMMODITY differs removes the trailing ones and stops at the first data row.
                while (dTable.Rows[dTable.Rows.Count - 1]["COMMODITY"].ToString() == "*** TOTAL *****")
                {
                    dTable.Rows[dTable.Rows.Count - 1].Delete();
                }
                return;
            }

            // Apply Filter
            dTable.DefaultView.RowFilter = pstring + "='" + (pSelectedItem ?? "").Replace("'", "''") + "'";

            // The count is taken after the filter is set, so the sums below cover the grid rows as
            // they stand at that point.
            TotalRow = dataGridView1.Rows.Count;
            // total of cells in every row
            if (dataGridView1.Rows.Count > 1)
            {
                // A total row from an earlier call that still passes the filter is the last grid
                // row. It is left out of the sums and later refreshed in place, so no second total
                // row is added.
                if (dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells["COMMODITY"].Value.ToString().Trim() == "*** TOTAL *****")
                {
                    Found = "YES";
                    TotalRow--;
                }

                DataRow nTotalRow = dTable.NewRow();

                Int64 iTorT = 0;
                nTotalRow[0] = " ";
                // The marker must match, trailing asterisks included, the text tested in the
                // deletion loop and the Found check, or later calls will not recognise this row.
                nTotalRow[1] = "*** TOTAL *****";

                for (int i = 2; i < detlfld; i++)
                {
                    // Columns from index 2 up to detlfld - 1 are filled. detl_struct[i, 3] marks a
                    // column as N for numeric or T for text, and only numeric columns are summed,
                    // by parsing each summed grid cell's text.
                    if (detl_struct[i, 3] == "N")  // Find N numeric or T Text 
                    {
                        iTorT = 0;
                        for (int y = 0; y < TotalRow; y++)
                        {
                            //Numeric Display as Int64                        
                            iTorT += Convert.ToInt64(dataGridView1.Rows[y].Cells[i].Value.ToString());
                        }
                        // The total is stored as formatted text, so 1234567 becomes 1,234,567; the
                        // column must accept strings.
                        nTotalRow[i] = String.Format("{0:###,###,###,###,##0}", iTorT);

                    }
                    else
                    {
                        // Among the text columns only the filter column gets a value, copied from
                        // the first grid row, which after the filter holds the selected value; the
                        // other text cells stay blank.
                        if (dataGridView1.Columns[i].Name.ToString() == pstring)
                            nTotalRow[i] = dataGridView1.Rows[0].Cells[i].Value.ToString();
                        else
                            nTotalRow[i] = "";
                    }
                }
                // Sort *****Top

                DataGridViewColumn dg = dataGridView1.Columns["COMMODITY"];
                // After this sort, an existing total row is refreshed by writing each of its first
                // detlfld cells through the grid row at index TotalRow.
                dataGridView1.Sort(dg, ListSortDirection.Descending);

                // An existing total row is overwritten cell by cell; otherwise the new row is
                // added at the end of dTable, where the index 0 branch can later delete it.
                if (Found == "YES")
                {
                    for (int i = 0; i < detlfld; i++)
                        dataGridView1.Rows[TotalRow].Cells[i].Value
                            = nTotalRow[i].ToString();

                }
                else
                    dTable.Rows.Add(nTotalRow);
            }
        }
    }
}
