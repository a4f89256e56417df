/*
 * Builds small HTML report pages from export-statistics DataRows and shows them in the form's
 * embedded browser. Both display methods follow the same steps. They increment the shared
 * filecounter and write a numbered CDEX_ file under TempDirectory(). They then reopen that file as
 * a FileStream held in reportStream and hand it to webBrowser1.DocumentStream. Finally they set
 * detailOn and btnReturn so the form is in its detail view. DisplayRecordCTYDIST renders a month
 * and year-to-date table for one country or district row. DisplayRecord renders a wider table that
 * splits domestic and foreign exports, taking commodity text from cTable or HSTable and unit names
 * from fgetUnit.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace Exports
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region "DisplayRecordCTYDIST() Procedure"
        // Procedure will create HTML File for CTY/DIST level
        private void DisplayRecordCTYDIST(string strdidSearch, string namefile, string pComm, DataRow[] lTemp)
        {
            // The file name is built fresh on every call, so this starts empty and is filled once
            // the counter has moved.
            string pfile = "";
            // The counter is incremented before the name is built, so each call writes to a new
            // number rather than reusing the previous page's file.
            filecounter++;

            string VF1;
            string VF2;
            string VF3;
            string VF4;
            string AF1;
            string AF2;
            string CNF1;
            string CNF2;
            int intIndex;

            // The path and the file name are joined with plain concatenation and no separator.
            // Whatever TempDirectory returns after trimming is used directly as the prefix.
            string path = TempDirectory().Trim();
            // Adding 1000 and keeping characters 1 to 3 gives a zero-padded three-digit number.
            // For example, filecounter 7 gives "1007" and then "007", so the file is
            // CDEX_007.html. Past 999 the digits repeat: 1001 gives "2001" and then "001".
            pfile = path+"CDEX_" + (1000 + filecounter).ToString().Substring(1, 3) + ".html";
            // CreateText creates the file or overwrites an existing one of the same name. The
            // writer must be closed before the file is reopened below.
            StreamWriter sw = System.IO.File.CreateText(pfile);
            // dataGridView1 must have a current row when this runs; otherwise CurrentRow is null
            // and this line throws.
            intIndex = dataGridView1.CurrentRow.Index;
            webBrowser1.Refresh();
            sw.WriteLine("<html><head><title></title></head>");
            sw.WriteLine("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");
            sw.WriteLine("<font size=3 name = 'Arial'>U.S. Exports of Merchandise - ");
            // lTemp must hold at least one row, because row 0 supplies every value on this page.
            // Only namefile "CTY" picks the country name; any other value prints the district
            // name.
            if (namefile == "CTY") sw.Write("Exports to " + lTemp[0]["CTY_NAME"].ToString());
            else sw.Write("District - " + lTemp[0]["DIST_NAME"].ToString());
            // The heading joins the month text returned by fGetMonth with the YEAR column of the
            // same row.
            string lMonYear = fGetMonth(lTemp[0]["MONTH"].ToString()) + " " + lTemp[0]["YEAR"].ToString();
            sw.WriteLine("</font><table width=900 border=1>");
            // The ids M and Y mark the month and year-to-date header cells, and the data cells
            // below name them in their header attributes.
            sw.WriteLine("<tr><td width=200></td><th width=350 id='M'>" + lMonYear + "</th><th width=350 id='Y'>Year to date</th></tr>");

            // Every value passes through Convert.ToInt64 and then this pattern, which inserts
            // group separators and keeps at least one digit. For example, 1234567 becomes
            // "1,234,567" and 0 becomes "0". A DBNull or non-numeric cell throws here before any
            // table row is written.
            VF1 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["ALL_VAL_MO"]));
            VF2 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["ALL_VAL_YR"]));
            VF3 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_VAL_MO"]));
            VF4 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_VAL_YR"]));
            AF1 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_WGT_MO"]));
            AF2 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_WGT_YR"]));
            string AF5 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_VAL_MO"]));
            string AF6 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_VAL_YR"]));
            string AF7 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_WGT_MO"]));
            string AF8 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_WGT_YR"]));
            string AF9 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_VAL_MO"]));
            string AF10 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_VAL_YR"]));

            CNF1 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_WGT_MO"]));
            CNF2 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_WGT_YR"]));
            // In each data row the month figure comes first and the year-to-date figure second,
            // matching the two header columns above.
            sw.WriteLine("<tr><td id='I3'>F.A.S.</td><td header='M I3' align='right'>" + VF1 + "</td><td header='Y I3' align='right'>" + VF2 + "</td></tr>");
            sw.WriteLine("<tr><th id='V'>Shipment by vessel</th><td></td><td></td></tr>");
            sw.WriteLine("<tr><td id='I4'>F.A.S. Exports Value</td><td header='M V I4' align='right'>" + VF3 + "</td></td><td header='Y V I4' align='right'>" + VF4 + "</td></tr>");
            sw.WriteLine("<tr><td id='I5'>Shipping Weight</td><td header='M V I5' align='right'>" + AF1 + "</td><td header='Y V I5' align='right'>" + AF2 + "</td></tr>");
            sw.WriteLine("<tr><th id='A'>Shipment by air</th><td></td><td></td></tr>");
            sw.WriteLine("<tr><td id='I6'>F.A.S. Exports Value</td><td header='M I6' align='right'>" + AF5 + "</td><td header='Y A I6' align='right'>" + AF6 + "</td></tr>");
            sw.WriteLine("<tr><td id='I7'>Shipping Weight</td><td header='M A I7' align='right'>" + AF7 + "</td><td header='Y A I7' align='right'>" + AF8 + "</td></tr>");
            sw.WriteLine("<tr><th id='C'>Containerized</th><td></td><td></td></tr>");
            sw.WriteLine("<tr><td id='I8'>F.A.S. Exports Value</td><td header='M C I8' align='right'>" + AF9 + "</td><td header='Y C I8' align='right'>" + AF10 + "</td></tr>");
            sw.WriteLine("<tr><td id='I9'>Shipping Weight</td><td header='M C I9' align='right'>" + CNF1 + "</td><td header='Y C I9' align='right'>" + CNF2 + "</td></tr>");
            sw.WriteLine("</table></font>");
            sw.WriteLine("</body></html>");

            // The writer is flushed and closed so the whole page is on disk and the file is
            // released before it is reopened for reading.
            sw.Flush();
            sw.Close();

            webBrowser1.Visible = true;
            // FileMode.Open needs the file just written to exist. The new stream is kept in the
            // shared reportStream field and is not closed here, because the browser reads the page
            // from it.
            reportStream = new FileStream(pfile, FileMode.Open);
            webBrowser1.DocumentStream = reportStream;
            lblSummCom.Visible = false;
            HideStatusIndicators();
            // The detailOn value and the visible return button are state that other form code
            // reads to know a detail page is showing.
            detailOn = "COMMODITY";
            btnReturn.Visible = true;
        }
        #endregion

        #region "DisplayRecord() Procedure"
        // Procedure will create HTML file COMM and HS level
        private void DisplayRecord(string strdidSearch, string namefile, string pComm, DataRow[] lTemp, string pPara)
        {
            string VF1, VF2;
            string pfile = "";
            // Domestic figures go into VF1 to VF10 and VFC01 to VFC08. Foreign figures go into
            // VF11 to VF14, VFC09, VFC10, CVF01 to CVF06, VFC11 to VFC14, CVF08 and CVF09. The
            // table rows at the end read them in that pairing.
            string VFC01 = "", VFC02 = "", VFC03 = "", VFC04 = "", VFC05 = "", VFC06 = "", VFC07 = "", VFC08 = "", VFC09 = "", VFC10 = "";
            string CVF01 = "", CVF02 = "", CVF03 = "", CVF04 = "", CVF05 = "", CVF06 = "", CVF08 = "", CVF09 = "";
            string VF3, VF4, VF5, VF6, VF7, VF8, VF9, VF10, VF11, VF12, VF13, VF14, VFC11, VFC12, VFC13, VFC14;
            int intIndex;
            // This one-element array is only a placeholder; whichever Select runs below replaces
            // it.
            DataRow[] r1 = new DataRow[1];
            filecounter++;
            string path = TempDirectory().Trim();
            pfile = path+"CDEX_" + (1000 + filecounter).ToString().Substring(1, 3) + ".html";
            StreamWriter sw = System.IO.File.CreateText(pfile);
            intIndex = dataGridView1.CurrentRow.Index;
            string strCommodity = "";
            string hUnit1;
            string strUnit = "";
            // Only a call with pPara "Grid" shows comboCTYDIST; other callers leave its visibility
            // unchanged.
            if (pPara == "Grid") comboCTYDIST.Visible = true;
            webBrowser1.Refresh();
            sw.WriteLine("<html><head><title></title></head>");
            sw.WriteLine("<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>");
            sw.WriteLine("<font size=2 name = 'Arial'>U.S. Exports of Merchandise");
            // A trimmed code of exactly 10 characters is looked up in cTable. Shorter codes go to
            // HSTable, and longer codes skip both lookups, so the page has no commodity line.
            if (pComm.Trim().Length == 10)
            {
                // The lookup uses the COMMODITY column of the data row, not pComm. If cTable has
                // no match, Select returns an empty array and r1[0] throws.
                r1 = cTable.Select("COMMODITY='" + lTemp[0]["COMMODITY"] + "'");
                strCommodity = r1[0]["COMMODITY"].ToString() + " " + r1[0]["COMM_DESC"].ToString().Trim();
                strUnit = r1[0]["UNIT_QY1"].ToString();
                // For example, UNIT_QY1 "KG" with a blank UNIT_QY2 gives "<br>Unit1 - Kilograms".
                // With UNIT_QY2 "NO" it gives "<br>Unit1 - Kilograms and Unit2 - Number".
                strUnit = "Unit1 - " + fgetUnit(strUnit);
                hUnit1 = r1[0]["UNIT_QY2"].ToString();
                // The second unit is translated and appended only when UNIT_QY2 is not blank, so
                // fgetUnit's "Not Specified" result for an empty code never appears here.
                if (hUnit1.Trim() != "") hUnit1 = " and Unit2 - " + fgetUnit(hUnit1);
                strUnit = "<br>" + strUnit + hUnit1;
                // pComm is replaced with the code plus its description, so the line written
                // further down shows the description instead of the bare code.
                pComm = strCommodity;
            }
            else if (pComm.Trim().Length < 10)
            {
                // For shorter codes, pComm itself is the lookup key and the description is written
                // immediately. pComm is not replaced and strUnit stays empty, so no unit line is
                // added later.
                r1 = HSTable.Select("COMMODITY='" + pComm + "'");
                strCommodity = r1[0]["COMMODITY"].ToString() + " " + r1[0]["DESCRIPTN"].ToString().Trim();
                sw.WriteLine(strCommodity);
            }
            // Country and district pages get a month, year and lblCountry caption, and skip the
            // file-specific caption block below.
            if (namefile == "CTY" || namefile == "DIST")
            {
                sw.Write(fGetMonth(lTemp[0]["MONTH"].ToString()) + " " + lTemp[0]["YEAR"].ToString()
                                    + "  " + lblCountry.Text);
            }
            if (namefile != "CTY" && namefile != "DIST")
            {
                // Substring(0, 11) needs lblSelectedFile.Text to be at least 11 characters long,
                // or it throws. Only labels starting with "Detail File" enter this block.
                if (lblSelectedFile.Text.Substring(0, 11) == "Detail File")
                {
                    combo10.Visible = false;
                    combo10.Enabled = false;
                    DataRow[] rCTY;
                    DataRow[] rDIST;
                    // Both names are looked up before the branch decides which to print. A code
                    // missing from ctyTable or distTable makes the [0] access below throw.
                    rCTY = ctyTable.Select("CTY_CODE='" + lTemp[0]["CTY_CODE"].ToString() + "'");
                    rDIST = distTable.Select("DISTRICT='" + lTemp[0]["DISTRICT"].ToString() + "'");
                    // Only an exact "Detail File" label together with a Grid call prints both the
                    // country and the district. Every other case prints "Commodity Total" and then
                    // at most one name, chosen by comboChoice index 1 or 2 while comboArea is
                    // visible.
                    if (lblSelectedFile.Text.Trim() == "Detail File" && pPara == "Grid")
                    {
                        sw.WriteLine(" - Exports to " + rCTY[0]["CTY_NAME"].ToString());
                        sw.WriteLine(" - District - " + rDIST[0]["DIST_NAME"].ToString());
                    }
                    else
                    {
                        sw.WriteLine(" - Commodity Total  ");
                        if (comboChoice.SelectedIndex == 1 && comboArea.Visible == true)
                            sw.WriteLine(" - Exports to " + rCTY[0]["CTY_NAME"].ToString());
                        else if (comboChoice.SelectedIndex == 2 && comboArea.Visible == true)
                            sw.WriteLine(" - District - " + rDIST[0]["DIST_NAME"].ToString());
                    }
                }
                // This caption is written for every namefile other than CTY and DIST, even when
                // the label test above fails. pComm holds the description for 10-character codes
                // and the raw code otherwise.
                sw.WriteLine("<br><font size='2'>" + pComm + strUnit + "</font>");
            }  

            string lMonYear = fGetMonth(lTemp[0]["MONTH"].ToString()) + " " + lTemp[0]["YEAR"].ToString();
            sw.WriteLine("<font size=1><table width=900 border=1>");
            // Each period header spans two columns because the next header row splits both month
            // and year-to-date into domestic and foreign figures.
            sw.WriteLine("<tr><td width=200></td><th width=350 id='M' colspan=2>" + lMonYear + "</th><th width=350 id='Y' colspan=2>Year to date</th></tr>");
            sw.WriteLine("<tr><td width=200></td><th id='DM'>Domestic Exports</th><th id='FM'>Foreign Exports</th><th id='DY'>Domestic Exports</th><th id='FY'>Foreign Exports</th></tr>");
            // Three cases decide which columns get numbers. With two rows, row 0 fills the
            // domestic columns and row 1 the foreign ones. With one row whose DF is "1", only the
            // domestic side is filled. Any other single row fills only the foreign side, and the
            // unfilled side shows "NA".
            if (lTemp.Length == 2)
            {
                VF1 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY1_MO"]));
                VF2 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY1_YR"]));
                VF3 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY2_MO"]));
                VF4 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY2_YR"]));
                VF5 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["ALL_VAL_MO"]));
                VF6 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["ALL_VAL_YR"]));
                VF7 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_VAL_MO"]));
                VF8 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_VAL_YR"]));
                VF9 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_WGT_MO"]));
                VF10 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_WGT_YR"]));
                VFC01 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_VAL_MO"]));
                VFC02 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_VAL_YR"]));
                VFC03 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_WGT_MO"]));
                VFC04 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_WGT_YR"]));
                VFC05 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_VAL_MO"]));
                VFC06 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_VAL_YR"]));
                VFC07 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_WGT_MO"]));
                VFC08 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_WGT_YR"]));
                VF11 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["QTY1_MO"]));
                VF12 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["QTY1_YR"]));
                VF13 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["QTY2_MO"]));
                VF14 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["QTY2_YR"]));
                VFC09 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["ALL_VAL_MO"]));
                VFC10 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["ALL_VAL_YR"]));
                CVF01 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["VES_VAL_MO"]));
                CVF02 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["VES_VAL_YR"]));
                CVF03 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["VES_WGT_MO"]));
                CVF04 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["VES_WGT_YR"]));
                CVF05 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["AIR_VAL_MO"]));
                CVF06 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["AIR_VAL_YR"]));
                VFC11 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["AIR_WGT_MO"]));
                VFC12 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["AIR_WGT_YR"]));
                VFC13 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["CNT_VAL_MO"]));
                VFC14 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["CNT_VAL_YR"]));
                CVF08 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["CNT_WGT_MO"]));
                CVF09 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[1]["CNT_WGT_YR"]));
            }
            else if(lTemp[0]["DF"].ToString() == "1")
            {
                VF1 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY1_MO"]));
                VF2 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY1_YR"]));
                VF3 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY2_MO"]));
                VF4 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY2_YR"]));
                VF5 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["ALL_VAL_MO"]));
                VF6 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["ALL_VAL_YR"]));
                VF7 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_VAL_MO"]));
                VF8 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_VAL_YR"]));
                VF9 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_WGT_MO"]));
                VF10 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_WGT_YR"]));
                VFC01 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_VAL_MO"]));
                VFC02 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_VAL_YR"]));
                VFC03 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_WGT_MO"]));
                VFC04 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_WGT_YR"]));
                VFC05 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_VAL_MO"]));
                VFC06 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_VAL_YR"]));
                VFC07 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_WGT_MO"]));
                VFC08 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_WGT_YR"]));
                // "NA" is written into the cells for the side that has no row, so the table keeps
                // five columns on every line.
                VF11 = "NA";
                VF12 = "NA";
                VF13 = "NA";
                VF14 = "NA";
                VFC09 = "NA";
                VFC10 = "NA";
                CVF01 = "NA";
                CVF02 = "NA";
                CVF03 = "NA";
                CVF04 = "NA";
                CVF05 = "NA";
                CVF06 = "NA";
                VFC11 = "NA";
                VFC12 = "NA";
                VFC13 = "NA";
                VFC14 = "NA";
                CVF08 = "NA";
                CVF09 = "NA";
            }
            else
            {
                // A single row without DF "1" is treated as foreign exports. Its own column names,
                // such as QTY1_MO, fill the foreign cells while every domestic cell shows "NA".
                VF1 = "NA";
                VF2 = "NA";
                VF3 = "NA";
                VF4 = "NA";
                VF5 = "NA";
                VF6 = "NA";
                VF7 = "NA";
                VF8 = "NA";
                VF9 = "NA";
                VF10 = "NA";
                VFC01 = "NA";
                VFC02 = "NA";
                VFC03 = "NA";
                VFC04 = "NA";
                VFC05 = "NA";
                VFC06 = "NA";
                VFC07 = "NA";
                VFC08 = "NA";
                VF11 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY1_MO"]));
                VF12 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY1_YR"]));
                VF13 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY2_MO"]));
                VF14 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["QTY2_YR"]));
                VFC09 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["ALL_VAL_MO"]));
                VFC10 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["ALL_VAL_YR"]));
                CVF01 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_VAL_MO"]));
                CVF02 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_VAL_YR"]));
                CVF03 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_WGT_MO"]));
                CVF04 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["VES_WGT_YR"]));
                CVF05 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_VAL_MO"]));
                CVF06 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_VAL_YR"]));
                VFC11 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_WGT_MO"]));
                VFC12 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["AIR_WGT_YR"]));
                VFC13 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_VAL_MO"]));
                VFC14 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_VAL_YR"]));
                CVF08 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_WGT_MO"]));
                CVF09 = string.Format("{0:###,###,###,###,##0}", Convert.ToInt64(lTemp[0]["CNT_WGT_YR"]));
            }


            // Every data row writes four cells in header order: month domestic, month foreign,
            // year-to-date domestic, year-to-date foreign.
            sw.WriteLine("<tr><td id='I1'>Exports by 1st Unit of Quantity</td><td header='M DM I1' align='right'>" + VF1 + "</td><td header='M FM I1' align='right'>" + VF11 + "</td><td header='Y DY I1' align='right'>" + VF2 + "</td><td header='Y FY I1' align='right'>" + VF12 + "</td></tr>");
            sw.WriteLine("<tr><td id='I2'>Exports by 2st Unit of Quantity</td><td header='M DM I2' align='right'>" + VF3 + "</td><td header='M FM I2' align='right'>" + VF13 + "</td><td header='Y DY I2' align='right'>" + VF4 + "</td><td header='Y FY I2' align='right'>" + VF14 + "</td></tr>");
            sw.WriteLine("<tr><td id='I3'>F.A.S.</td><td header='M DM I3' align='right'>" + VF5 + "</td><td header='M FM I3' align='right'>" + VFC09 + "</td><td header='Y DY I3' align='right'>" + VF6 + "</td><td header='Y FY I3' align='right'>" + VFC10 + "</td></tr>");
            // Section heading rows carry four empty cells so their width matches the five-column
            // data rows.
            sw.WriteLine("<tr><th id='V'>Shipment by vessel</th><td></td><td></td><td></td><td></td></tr>");
            sw.WriteLine("<tr><td id='I4'>F.A.S. Exports Value</td><td header='M DM V I4' align='right'>" + VF7 + "</td><td header='M FM V I4' align='right'>" + CVF01 + "</td><td header='Y DY V I4' align='right'>" + VF8 + "</td><td header='Y FY V I4' align='right'>" + CVF02 + "</td></tr>");
            sw.WriteLine("<tr><td id='I5'>Shipping Weight</td><td header='M DM V I5' align='right'>" + VF9 + "</td><td header='M FM V I5' align='right'>" + CVF03 + "</td><td header='Y DY V I5' align='right'>" + VF10 + "</td><td header='Y FY V I5' align='right'>" + CVF04 + "</td></tr>");
            sw.WriteLine("<tr><th id='A'>Shipment by air</th><td></td><td></td><td></td><td></td></tr>");
            sw.WriteLine("<tr><td id='I6'>F.A.S. Exports Value</td><td header='M DM A I6' align='right'>" + VFC01 + "</td><td header='M FM A I6' align='right'>" + CVF05 + "</td><td header='Y DY A I6' align='right'>" + VFC02 + "</td><td header='Y FY A I6' align='right'>" + CVF06 + "</td></tr>");
            sw.WriteLine("<tr><td id='I7'>Shipping Weight</td><td header='M DM A I7' align='right'>" + VFC03 + "</td><td header='M FM A I7' align='right'>" + VFC11 + "</td><td header='Y DY A I7' align='right'>" + VFC04 + "</td><td header='Y FY A I7' align='right'>" + VFC12 + "</td></tr>");
            sw.WriteLine("<tr><th id='C'>Containerized</th><td></td><td></td><td></td><td></td></tr>");
            sw.WriteLine("<tr><td id='I8'>F.A.S. Exports Value</td><td header='M DM C I8' align='right'>" + VFC05 + "</td><td header='M FM C I8' align='right'>" + VFC13 + "</td><td header='Y DY C I8' align='right'>" + VFC06 + "</td><td header='Y FY C I8' align='right'>" + VFC14 + "</td></tr>");
            sw.WriteLine("<tr><td id='I9'>Shipping Weight</td><td header='M DM C I9' align='right'>" + VFC07 + "</td><td header='M FM C I9' align='right'>" + CVF08 + "</td><td header='Y DY C I9' align='right'>" + VFC08 + "</td><td header='Y FY C I9' align='right'>" + CVF09 + "</td></tr>");
            sw.WriteLine("</table></font>");
            sw.WriteLine("</body></html>");

            // The page is finished the same way as in DisplayRecordCTYDIST: the writer is closed,
            // the file is reopened as reportStream and it is handed to the browser.
            sw.Flush();
            sw.Close();

            webBrowser1.Visible = true;
            reportStream = new FileStream(pfile, FileMode.Open);
            webBrowser1.DocumentStream = reportStream;
            lblSummCom.Visible = false;
            HideStatusIndicators();
            detailOn = "COMMODITY";
            btnReturn.Visible = true;
        }
        #endregion

        #region "fgetUnit() Function"
        /// <summary>
        /// Turns a quantity unit code into the words shown after "Unit1 - " or "Unit2 - ". The code
        /// is trimmed first and then matched exactly and case-sensitively, so "kg" or any code not
        /// listed returns an empty string. Several codes share one label, for example KG, KGT and
        /// VKG all give "Kilograms".
        /// </summary>
        public string fgetUnit(string pUnit)
        {
            pUnit = pUnit.Trim();
            string xResult = "";
            switch (pUnit)
            {
                // "NNN" yields a single space rather than an empty string, so the unit caption
                // still ends in a visible gap.
                case "NNN":
                    xResult = " ";
                    break;
                // A blank or all-space code reaches this case after trimming and is reported as
                // "Not Specified". An unknown code falls through every case and returns "".
                case "":
                    xResult = "Not Specified";
                    break;
                case "BBL":
                    xResult = "Barrels";
                    break;
                case "CAR":
                    xResult = "Carats";
                    break;
                case "CBM":
                    xResult = "Cubic Meters";
                    break;
                case "CKG":
                    xResult = "Content Kilograms";
                    break;
                case "CTN":
                    xResult = "Content Tons";
                    break;
                case "CUR":
                    xResult = "Curies";
                    break;
                case "CYK":
                    xResult = "Clean Yield Kilograms";
                    break;
                case "DOZ":
                    xResult = "Dozens";
                    break;
                case "DPC":
                    xResult = "Dozen Pieces";
                    break;
                case "DPR":
                    xResult = "Dozen Pairs";
                    break;
                case "FBM":
                    xResult = "Fiber Meters";
                    break;
                case "GCN":
                    xResult = "Gross Containers";
                    break;
                case "GKG":
                    xResult = "Gross Kilograms";
                    break;
                case "GM":
                    xResult = "Grams";
                    break;
                case "GRS":
                    xResult = "Gross";
                    break;
                case "HUN":
                    xResult = "Hundreds";
                    break;
                case "KG":
                    xResult = "Kilograms";
                    break;
                case "KGT":
                    xResult = "Kilograms";
                    break;
                case "LTR":
                    xResult = "Liters";
                    break;
                case "MC":
                    xResult = "Millicuries";
                    break;
                case "MTR":
                    xResult = "Meters";
                    break;
                case "MWH":
                    xResult = "Megawatt Hours";
                    break;
                case "NO":
                    xResult = "Number";
                    break;
                case "PCS":
                    xResult = "Pieces";
                    break;
                case "PFL":
                    xResult = "Proof Liters";
                    break;
                case "PKS":
                    xResult = "Packs";
                    break;
                case "PRS":
                    xResult = "Pairs";
                    break;
                case "RBA":
                    xResult = "Running Bales";
                    break;
                case "SCM":
                    xResult = "Square Centimeters";
                    break;
                case "SQ":
                    xResult = "Squares";
                    break;
                case "SQM":
                    xResult = "Square Meters";
                    break;
                // TBE is returned unchanged as its own label, and KTS below works the same way.
                case "TBE":
                    xResult = "TBE";
                    break;
                case "TCM":
                    xResult = "Thousand Cubic Meters";
                    break;
                case "THS":
                    xResult = "Thousands";
                    break;
                case "TON":
                    xResult = "Tons";
                    break;
                case "VKG":
                    xResult = "Kilograms";
                    break;
                // The short codes from here down (X, T, M3, KM3, CM2, PK, M, L, M2) map to the
                // same labels as their longer forms above, such as T and TON both giving "Tons".
                case "X":
                    xResult = "Miscellaneous";
                    break;
                case "T":
                    xResult = "Tons";
                    break;
                case "M3":
                    xResult = "Cubic Meters";
                    break;
                case "KTS":
                    xResult = "KTS";
                    break;
                case "KM3":
                    xResult = "Thousand Cubic Meters";
                    break;
                case "CM2":
                    xResult = "Square Centimeters";
                    break;
                case "PK":
                    xResult = "Packs";
                    break;
                case "M":
                    xResult = "Meters";
                    break;
                case "L":
                    xResult = "Liters";
                    break;
                case "M2":
                    xResult = "Square Meters";
                    break;
            }
            // xResult keeps its empty initial value whenever no case matched, so callers get ""
            // rather than null.
            return xResult;
        }
        #endregion
    }
}
