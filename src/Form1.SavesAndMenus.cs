/*
 * Writes the form's data to a caller-supplied StreamWriter and switches the form between its
 * browse modes from the menus. SaveReportAsCSV builds a per-area commodity report with area and
 * commodity totals, and SaveBrowseRecords writes the grid as CSV, HTML, text or XML depending on
 * the save dialog's filter index. Both build their output in txtDocument, which serves as the text
 * buffer, so its earlier contents are lost. The text of lblSelectedFile acts as the shared mode
 * flag: the menu handlers set it, and the save, search and double-click code branch on it. The
 * tables cTable, dTable, ctyTable and distTable are read here and bound to the grid.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace Exports
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Report rows come from dTable, one group per entry in comboArea, with names looked up in
        /// ctyTable and distTable. Each area's monthly and year-to-date sums are added into the
        /// Tamt* commodity totals, and the finished text is written to the stream in a single call
        /// at the end.
        /// </summary>
        private void SaveReportAsCSV(System.IO.StreamWriter myStreamWriter)
        {
           
            int i, j;

            long TamtQty1= 0, TamtQty2 = 0, TamtXval = 0,TamtCifval = 0;
            long TamtQty1Yr = 0, TamtQty2Yr = 0, TamtXvalYr = 0, TamtCifvalYr = 0;

            long TamtCards = 0, TamtCardsYr = 0;

            long tCards, tQty1, tQty2, tXval;
            long tCardsYr, tQty1Yr, tQty2Yr, tXvalYr;

            string child, country, district, mth, mxs = "";

            string XUNIT_QY1, XUNIT_QY2;
            string QTY1_MO, QTY2_MO, QTY_VAL_MO, QTY2_YR, CIF_VAL_MO;
            string QTY1_YR, QTY_VAL_YR;
            string CIF_VAL_YR, sZWODA = "";
            long ytot = 0, mval = 0;

            // The year is whatever follows "ise" in the form caption, skipping two more
            // characters. IndexOf returns the position of the 'i', so +5 steps over "ise" and the
            // two characters after it. If "ise" is missing, IndexOf gives -1 and the text is taken
            // from index 4.
            string tyear = Text.ToString().Substring(Text.IndexOf("ise") + 5);

            // The text box is emptied first because the whole report is built up by appending to
            // it.
            txtDocument.Refresh();
            txtDocument.Clear();
            txtDocument.Text = "";
            lblCountry.Text = "";
            DataRow[] dRow;
            string commDesc;
            // Report mode is recognised by the label's first six characters, which matches "Report
            // EM545" as set by menuReport_Click. The label must be at least six characters long or
            // Substring throws.
            if (lblSelectedFile.Text.Substring(0, 6) == "Report") 
                txtDocument.Text = combo10.Items[combo10.SelectedIndex].ToString() + System.Environment.NewLine;
            else
            {
                // The description comes from the first cTable row for the grid's current
                // commodity. dRow[0] throws if no row matches, so the current grid row must hold a
                // commodity that is present in cTable.
                dRow = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                commDesc= dRow[0]["COMM_DESC"].ToString().Trim();
                txtDocument.Text = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "  " + commDesc + System.Environment.NewLine;
            }
            // Unit2 is a field that is rewritten in place, so after this line it holds the
            // labelled text instead of the bare unit code.
            if (Unit2.Trim() != "")  Unit2 ="  Unit 2 - " + fgetUnit(Unit2);
            txtDocument.Text = txtDocument.Text + "U.S. Exports Of Merchandise" + System.Environment.NewLine;
            txtDocument.Text = txtDocument.Text + "Report IM145" + System.Environment.NewLine;
            txtDocument.Text = txtDocument.Text + lblSummCom.Text + System.Environment.NewLine;
            txtDocument.Text = txtDocument.Text + "Unit 1 - " + fgetUnit(Unit1) + Unit2 + System.Environment.NewLine;

            string parentC= dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString();

            // The year is placed above the monthly block and the "Cumulative" label above the
            // year-to-date block of the column header line that follows.
            txtDocument.Text = txtDocument.Text + ",,,,," + tyear + ",,,,," + "Cumulative - Year To Date" + ",," + System.Environment.NewLine;
            txtDocument.Text = txtDocument.Text + "COUNTRY,DISTRICT,COUNT,QTY_1,QTY_2,CUSTOM VAL,C.I.F VAL,COUNT,QTY_1,QTY_2,CUSTOME VAL,C.I.F VAL" + System.Environment.NewLine;

            // Each comboArea entry is used as a CTY_CODE filter on dTable. Areas without rows
            // produce no output and add nothing to the totals.
            for (i = 0; i < comboArea.Items.Count; i++)
            {
                                
                // The per-area sums are reset here so that each area's Total row covers only its
                // own rows.
                tCards = 0;
                tQty1 = 0;
                tQty2 = 0;
                tXval = 0;

                tCardsYr = 0;
                tQty1Yr = 0;
                tQty2Yr = 0;
                tXvalYr = 0;
                mval = 0;
                ytot = 0;

                sZWODA = "CTY_CODE = '" + comboArea.Items[i].ToString().Trim() + "'";
                DataRow[] tRow = dTable.Select(sZWODA);
                if (tRow.Length > 0)
                {
                    for (j = 0; j < tRow.Length; j++)
                    {                        
                        if (parentC.Length < 10)
                        {
                            child = tRow[j]["COMMODITY"].ToString();
                        }
                        else
                        {
                            child = "";
                        }
                        // Both name lookups take the first match, so a CTY_CODE or DISTRICT that
                        // is missing from its table throws at the [0] index.
                        DataRow[] cRow = this.ctyTable.Select("CTY_CODE = '" + tRow[j]["CTY_CODE"] + "'");
                        DataRow[] dRow1 = this.distTable.Select("DISTRICT = '" + tRow[j]["DISTRICT"] + "'");

                        district = dRow1[0]["DIST_NAME"].ToString();
                        country = cRow[0]["CTY_NAME"].ToString();

                        // The padding added to the card counts is removed again by Trim when the
                        // line is written.
                        mth = Convert.ToInt32(tRow[j]["CARDS_MO"]).ToString()+"     ";
                        mxs = Convert.ToInt32(tRow[j]["CARDS_YR"]).ToString()+"       ";

                        XUNIT_QY1 = Unit1 + "      ";
                        XUNIT_QY2 = Unit2 + "    ";

                        QTY1_MO = tRow[j]["QTY1_MO"].ToString().Trim();
                        QTY2_MO = tRow[j]["QTY2_MO"].ToString().Trim();
                        QTY_VAL_MO = tRow[j]["ALL_VAL_MO"].ToString().Trim();
                        CIF_VAL_MO = tRow[j]["ALL_VAL_MO"].ToString().Trim();

                        QTY1_YR = tRow[j]["QTY1_YR"].ToString().Trim();
                        QTY2_YR = tRow[j]["QTY2_YR"].ToString().Trim();
                        QTY_VAL_YR = tRow[j]["ALL_VAL_YR"].ToString().Trim();
                        CIF_VAL_YR = tRow[j]["ALL_VAL_YR"].ToString().Trim();

                        // Convert.ToInt64 throws on a DBNull field, so every numeric column of a
                        // dTable row must hold a value.
                        tCards += Convert.ToInt64(tRow[j]["CARDS_MO"]);
                        tQty1 += Convert.ToInt64(tRow[j]["QTY1_MO"]);
                        tQty2 += Convert.ToInt64(tRow[j]["QTY2_MO"]);
                        tXval += Convert.ToInt64(tRow[j]["ALL_VAL_MO"]);
                        // mval and ytot are the area's C.I.F. sums, reset with the other per-area
                        // sums. They go into the area's Total row and into TamtCifval.
                        mval += Convert.ToInt64(tRow[j]["ALL_VAL_MO"]);

                        tCardsYr += Convert.ToInt64(tRow[j]["CARDS_YR"]);
                        tQty1Yr += Convert.ToInt64(tRow[j]["QTY1_YR"]);
                        tQty2Yr += Convert.ToInt64(tRow[j]["QTY2_YR"]);
                        tXvalYr += Convert.ToInt64(tRow[j]["ALL_VAL_YR"]);
                        ytot += Convert.ToInt64(tRow[j]["ALL_VAL_YR"]);

                        // Country and district names are enclosed in quotes so that a comma inside
                        // a name stays within one CSV field. The numeric fields are written as
                        // stored, after trimming.
                        txtDocument.Text = txtDocument.Text + '"' + country.Trim() + '"' + "," + '"' + district.Trim() + '"' + ","
                           + mth.Trim() + "," + QTY1_MO.Trim() + "," + QTY2_MO.Trim() + "," + QTY_VAL_MO.Trim() + ","
                           + CIF_VAL_MO.Trim() + "," + mxs.Trim() + "," + QTY1_YR.Trim() + "," + QTY2_YR.Trim() + ","
                           + QTY_VAL_YR.Trim() + "," + CIF_VAL_YR.Trim() + System.Environment.NewLine;

                    }

                    TamtQty1 += tQty1;
                    TamtQty1Yr += tQty1Yr;

                    TamtCards += tCards;
                    TamtCardsYr += tCardsYr;

                    TamtQty2 += tQty2;
                    TamtQty2Yr += tQty2Yr;

                    TamtXval += tXval;
                    TamtXvalYr += tXvalYr;

                    // Each area adds its own C.I.F. sums to these totals.
                    TamtCifval += mval;
                    TamtCifvalYr += ytot;

                    // A Total row is only written when the area has more than one row, because
                    // with one row it would repeat that row. For example, 3 district rows are
                    // followed by a Total line, while 1 row is followed by an empty line.
                    if (tRow.Length != 1)
                    {
                        txtDocument.Text = txtDocument.Text + "Total" + "," + "" + "," + tCards.ToString().Trim() + ( "," + tQty1.ToString().Trim() + "," + tQty2.ToString().Trim()  + "," + tXval.ToString().Trim() + "," + mval.ToString().Trim()
                           +"," +   tCardsYr.ToString().Trim() + "," + tQty1Yr.ToString().Trim() + "," + tQty2Yr.ToString().Trim() + "," + tXvalYr.ToString().Trim() + "," + ytot.ToString().Trim()
                           + Environment.NewLine); 
                    }
                    else
                    {
                        txtDocument.Text = txtDocument.Text + System.Environment.NewLine;
                    }

                }

            }
            // The commodity total sums every area that had rows, using the same twelve-column
            // layout as the Total rows.
            txtDocument.Text = txtDocument.Text + "Commodity Total" + "," + "" + "," + TamtCards.ToString().Trim() + ( "," + TamtQty1.ToString().Trim() + "," + TamtQty2.ToString().Trim() + "," + TamtXval.ToString().Trim()
             + "," + TamtCifval.ToString().Trim()
             +"," + TamtCardsYr.ToString().Trim() + "," + TamtQty1Yr.ToString().Trim() + "," + TamtQty2Yr.ToString().Trim() + "," + TamtXvalYr.ToString().Trim() 
             + "," + TamtCifvalYr.ToString().Trim() + Environment.NewLine);
            
            // All of the report text is written at once, so nothing reaches the stream if an
            // exception is thrown earlier.
            myStreamWriter.Write(txtDocument.Text);

            

        }

        /// <summary>
        /// Writes every row currently shown in dataGridView1, using the columns of the table that
        /// matches the label as the column list. The format follows sdlgFile.FilterIndex: 1 CSV, 2
        /// HTML, 3 text, 4 XML. Any other index writes nothing.
        /// </summary>
        private void SaveBrowseRecords(System.IO.StreamWriter myStreamWriter)
        {
            // Any label that is not one of the three exact names falls through to dTable. That
            // includes the space-padded "Detail File          " set by fDetailBtnClick.
            if (lblSelectedFile.Text == "Summary File")
            {
                SelectedFile = this.cTable;
            }
            else
            {
                if (lblSelectedFile.Text == "Country File")
                {
                    SelectedFile = this.ctyTable;
                }
                else
                {
                    if (lblSelectedFile.Text == "District File")
                    {
                        SelectedFile = this.distTable;
                    }
                    else
                    {
                        SelectedFile = dTable;
                    }
                }
            }

            string strType, column;
            int i;

            // Save as CSV
            if (sdlgFile.FilterIndex == 1)
            {
                txtDocument.Refresh();
                txtDocument.Clear();
                txtDocument.Text = "";

                // Each header name is followed by a comma, so the header line ends with a trailing
                // comma that the data rows do not have.
                for (i = 0; i < SelectedFile.Columns.Count; i++)
                {
                    txtDocument.Text = txtDocument.Text + SelectedFile.Columns[i].ColumnName + ',';
                }

                txtDocument.Text = txtDocument.Text + System.Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text);

                // Grid cells are read by position i, so the grid's column order must match
                // SelectedFile's column order.
                for (int j = 0; j < this.dataGridView1.RowCount; j++)
                {
                    txtDocument.Text = "";
                    // The loop stops one column early, and i is left at Count - 1 for the line
                    // after it. That last column is written unquoted and untrimmed. For example,
                    // the columns (CODE string, QTY int, NAME string) with the values 0101, 5, Bob
                    // give "0101",5,Bob.
                    for (i = 0; i < SelectedFile.Columns.Count - 1; i++)
                    {
                        strType = SelectedFile.Columns[i].DataType.ToString();
                        if (strType == "System.String")
                        {
                            // Only System.String columns are quoted. Embedded quote characters are
                            // doubled.
                            txtDocument.Text = txtDocument.Text + '"' + dataGridView1.Rows[j].Cells[i].Value.ToString().Replace("\"", "\"\"") + '"' + ",";
                        }
                        else
                        {
                            txtDocument.Text = txtDocument.Text + dataGridView1.Rows[j].Cells[i].Value.ToString().Trim() + ",";
                        }
                    }
                    txtDocument.Text = txtDocument.Text + dataGridView1.Rows[j].Cells[i].Value.ToString() + System.Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text);
                }

            }

            // SAVE as HTML
            if (sdlgFile.FilterIndex == 2)
            {
                // In HTML the head is written first, then the caption and the label lines, then
                // the table start.
                txtDocument.Refresh();
                txtDocument.Clear();
                string SelectedFile1 = lblSelectedFile.Text;
                string ImpHead = "";

                txtDocument.Text = "<html><head><title>U.S. Exports of Merchandise</title></head>" + System.Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text);
                txtDocument.Text = "<body bgcolor=white text=000000 link=0000ff alink=ff0000 vlink=800080>";

                txtDocument.Text = txtDocument.Text + "<body><b>" + this.Text + System.Environment.NewLine;
                txtDocument.Text = txtDocument.Text + "<br>" + SelectedFile1 + " - " + lblSelectedComm.Text + "<br></b>" + System.Environment.NewLine;

                txtDocument.Text = txtDocument.Text + "<table length=70% width=60% border=1><tr align=right>" + System.Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text);
                txtDocument.Text = "";

                // The header cells use each DataColumn's text.
                for (i = 0; i < SelectedFile.Columns.Count; i++)
                {
                    ImpHead = ImpHead + "<td><font size=2>" + SelectedFile.Columns[i].ToString() + "</font></td>";
                }
                ImpHead = ImpHead + "</tr>";
                txtDocument.Text = txtDocument.Text + ImpHead + System.Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text);

                for (int j = 0; j < dataGridView1.RowCount; j++)
                {
                    // The row's opening tag is written here, and the text is emptied for its
                    // cells.
                    txtDocument.Text = "<tr align=right>";
                    myStreamWriter.Write(txtDocument.Text);
                    txtDocument.Text = "";
                    // Unlike CSV, the cells here are looked up by column name, so the order of the
                    // grid columns does not matter.
                    for (i = 0; i < SelectedFile.Columns.Count; i++)
                    {
                        column = SelectedFile.Columns[i].ToString();
                        // Cell values come from the grid's row j, so the rows are written as the
                        // grid shows them, filtered and sorted.
                        txtDocument.Text = txtDocument.Text + "<td><font size=2>" + dataGridView1.Rows[j].Cells[column].Value.ToString() + "</font></td>";

                    }
                    txtDocument.Text = txtDocument.Text + "</tr>" + System.Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text);
                }
                txtDocument.Text = "</table></body></html>" + System.Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text);
            }
            // SAVE AS TXT
            if (sdlgFile.FilterIndex == 3)
            {
                // The text format matches the CSV branch, except that non-string values are not
                // trimmed. Each row is also written in two parts: first the leading columns, then
                // the last column with the line end.
                txtDocument.Refresh();
                txtDocument.Clear();
                txtDocument.Text = "";

                for (i = 0; i < SelectedFile.Columns.Count; i++)
                {
                    txtDocument.Text = txtDocument.Text + SelectedFile.Columns[i].ColumnName + ',';
                }

                txtDocument.Text = txtDocument.Text + System.Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text);

                for (int j = 0; j < this.dataGridView1.RowCount; j++)
                {
                    txtDocument.Text = "";
                    for (i = 0; i < SelectedFile.Columns.Count - 1; i++)
                    {
                        strType = SelectedFile.Columns[i].DataType.ToString();
                        if (strType == "System.String")
                        {
                            txtDocument.Text = txtDocument.Text + '"' + dataGridView1.Rows[j].Cells[i].Value.ToString().Replace("\"", "\"\"") + '"' + ",";
                        }
                        else
                        {
                            txtDocument.Text = txtDocument.Text + dataGridView1.Rows[j].Cells[i].Value.ToString() + ",";
                        }
                    }
                    myStreamWriter.Write(txtDocument.Text);
                    // i equals Columns.Count - 1 after the loop, so this is the last column,
                    // written without quotes.
                    txtDocument.Text = dataGridView1.Rows[j].Cells[i].Value.ToString();
                    txtDocument.Text = txtDocument.Text + System.Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text);
                }

            }

            // SAVE AS XML
            if (sdlgFile.FilterIndex == 4)
            {
                txtDocument.Refresh();
                txtDocument.Clear();

                // The XML declaration is fixed text. The bytes written follow whatever encoding
                // the caller gave myStreamWriter.
                txtDocument.Text = "<?xml version=" + '"' + "1.0" + '"' + " encoding=" + '"' + "ISO-8859-1" + '"' + "?>" + System.Environment.NewLine;

                txtDocument.Text = txtDocument.Text + "<!-- Edited with XML Spy v4.2 -->" + System.Environment.NewLine;
                txtDocument.Text = txtDocument.Text + "<Records>" + System.Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text);

                // The element for each record is named after the second column (index 1), so the
                // table needs at least two columns. That column's value becomes the element's
                // text, and the other columns become child elements.
                string Column = SelectedFile.Columns[1].ColumnName;

                // For columns A, B, C, D a record comes out as <B>b, then <A>a</A>, <C>"c"</C> and
                // <D>d</D> on indented lines, then </B>. Only column 2 has its value wrapped in
                // quote characters.
                for (int j = 0; j < dataGridView1.Rows.Count; j++)
                {
                    txtDocument.Text = "<" + Column + ">" + dataGridView1.Rows[j].Cells[Column].Value.ToString() + System.Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text);

                    txtDocument.Text = "";
                    for (i = 0; i < SelectedFile.Columns.Count; i++)
                    {
                        if (i == 2)
                        {
                            column = SelectedFile.Columns[i].ColumnName;
                            txtDocument.Text = txtDocument.Text + "   " + "<" + column + ">" + '"' + dataGridView1.Rows[j].Cells[i].Value.ToString() + '"' + "</" + column + ">" + System.Environment.NewLine;
                        }

                        if ((i != 1) && (i != 2))
                        {
                            column = SelectedFile.Columns[i].ColumnName;
                            txtDocument.Text = txtDocument.Text + "   " + "<" + column + ">" + dataGridView1.Rows[j].Cells[i].Value.ToString() + "</" + column + ">" + System.Environment.NewLine;
                        }
                    }

                    txtDocument.Text = txtDocument.Text + "</" + Column + ">" + System.Environment.NewLine;
                    myStreamWriter.Write(txtDocument.Text);
                }

                txtDocument.Text = "</Records>" + System.Environment.NewLine;
                myStreamWriter.Write(txtDocument.Text);
            }

        }
        /// <summary>
        /// Close shuts this form, and Application.Exit then ends the message loop for any other
        /// open forms.
        /// </summary>
        private void mnuExit_Click(object sender, System.EventArgs e)
        {
            Close();
            Application.Exit();
        }


        /// <summary>
        /// Opens the Form2 search dialog with a list chosen by mode: aCommodity for Detail by
        /// commodity and for Report, aUcommodity for Detail by area, and aCommodity or hsList for
        /// Summary depending on which combo is visible. It then moves the form to the commodity
        /// held in m_commoditySelected.
        /// </summary>
        private void menuSearch_Click(object sender, System.EventArgs e)

        {
            if (lblSelectedFile.Text != "Concordance File")
            {
                bool flag = true;
                if (lblSelectedFile.Text.Trim() == "Detail File")
                {
                    if (comboChoice.SelectedIndex == 0)
                        frmSearch = new Form2(aCommodity, "Detail", comboChoice.SelectedIndex, "");
                    else
                    {
                        // When searching Detail by area an area has to be selected, because its
                        // name is passed to Form2. Without one, flag stops the dialog from
                        // opening.
                        if (comboArea.SelectedIndex > -1)
                        {
                            frmSearch = new Form2(aUcommodity, "Detail", comboChoice.SelectedIndex, comboArea.Items[comboArea.SelectedIndex].ToString());
                        }
                        else
                        {
                            flag = false;
                            MessageBox.Show("Please select a country or a district!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    if (lblSelectedFile.Text.Substring(0, 6) == "Report")
                        frmSearch = new Form2(aCommodity, "Detail", comboChoice.SelectedIndex, "");
                    else
                    {
                        if (combo10.Visible)
                            frmSearch = new Form2(aCommodity, "Summary", comboChoice.SelectedIndex, "");
                        else
                            if (comboCommodity.Visible)
                                frmSearch = new Form2(hsList, "Summary", comboChoice.SelectedIndex, "");
                    }
                }

                if (flag)
                {
                    frmSearch.ShowDialog(this);

                    // An empty m_commoditySelected after the dialog closes leaves the form
                    // unchanged. Otherwise it must be at least ten characters long, because its
                    // first ten characters are taken as the code.
                    if (m_commoditySelected.Trim().Length > 0)
                    {
                        if (lblSelectedFile.Text == "Summary File")
                        {
                            string comm = m_commoditySelected.Substring(0, 10).Trim();
                            comboCommodity.SelectedIndex = comboCommodity.FindString(comm);
                            // The filter is a prefix match, so a short code such as 0101 keeps
                            // every commodity that starts with 0101.
                            cTable.DefaultView.RowFilter = "COMMODITY like '" + m_commoditySelected.Substring(0, 10).Trim() + "%'";

                            if (this.dataGridView1.Visible == false) fDispTotal("YES");

                            // A full ten-character code switches the form from the comboCommodity
                            // list to combo10.
                            if (m_commoditySelected.Substring(0, 10).Trim().Length == 10)
                            {
                                this.combo10.Visible = true;
                                this.combo10.Enabled = true;
                                this.combo10.SelectedIndex = this.combo10.FindString(m_commoditySelected.Substring(0, 10));
                                this.comboCommodity.Visible = false;
                                this.comboCommodity.Enabled = false;
                            }
                        }
                        else
                        {
                            if (lblSelectedFile.Text.Substring(0, 11) == "Detail File")
                            {
                                if (comboChoice.SelectedIndex > 0)
                                {
                                    if (comboCommodity.Visible)
                                    {
                                        // aUcommodity is sorted before IndexOf runs. If the entry
                                        // is not found, IndexOf returns -1 and the combo selection
                                        // is cleared.
                                        aUcommodity.Sort();
                                        comboCommodity.SelectedIndex = aUcommodity.IndexOf(m_commoditySelected);
                                    }
                                    fcomboCommodityDetailFile("YES", m_commoditySelected.Substring(0, 10));
                                }
                                else
                                {
                                    combo10.SelectedIndex = aCommodity.IndexOf(m_commoditySelected);
                                    fComm10DetailChanged("");
                                    if (fStatus.Visible) HideStatusIndicators();

                                }
                            }
                            else
                                if (lblSelectedFile.Text.Substring(0, 6) == "Report")
                                {
                                    combo10.SelectedIndex = aCommodity.IndexOf(m_commoditySelected);
                                    fComm10ReportChanged("YES", "");
                                }
                        }
                    }

                    // The dialog is disposed here after each use, and a new Form2 is created on
                    // the next search.
                    frmSearch.Dispose();
                }
            }
        }

        /// <summary>
        /// Switches to Detail File for the grid's current commodity. The label is padded with
        /// spaces, so other code tests it with Trim or Substring(0, 11) instead of comparing the
        /// whole text.
        /// </summary>
        private void fDetailBtnClick()
        {
            string selCommodity = "";
            lblSelectedFile.Text = "Detail File          ";
            lblArea.Visible = false;
            // As in the report code, dRow[0] requires that the current grid row's commodity exists
            // in cTable.
            DataRow[] dRow = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");

            if (comboChoice.SelectedIndex == 0)
            {
                // The code and description are joined by three spaces, and IndexOf below finds the
                // combo10 entry only if aCommodity stores the text in exactly this form.
                selCommodity = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "   " + dRow[0]["COMM_DESC"].ToString().Trim();
                fDetail(selCommodity, "NO");
                combo10.Visible = true;
                combo10.Enabled = true;
                combo10.SelectedIndex = aCommodity.IndexOf(selCommodity);

            }
            else
            {
                if (comboChoice.SelectedIndex > 0)
                {
                    comboCommodity.Visible = true;
                    // The first ten characters of the selected entry are the commodity code, so
                    // every entry must be at least ten characters long.
                    selCommodity = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim();

                    // Entry 0 of comboCommodity is treated as having no data. The user gets a
                    // message, Norec is set to "NO", and fDetail is not called.
                    if (comboCommodity.SelectedIndex == 0)
                    {
                        MessageBox.Show("No data found for this selection!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Norec = "NO";
                    }
                    else
                        fDetail(selCommodity, "NO");

                    lblSelectedFile.Text = "Detail File          ";

                }

            }

        }


        /// <summary>
        /// Resets the choice and combo10 to their first entries before fDetailBtnClick, which then
        /// reads the grid's current row.
        /// </summary>
        private void menuDetailFile_Click(object sender, System.EventArgs e)
        {
            comboChoice.SelectedIndex = 0;
            this.combo10.Visible = true;
            this.combo10.Enabled = true;
            this.combo10.SelectedIndex = 0;
            fDetailBtnClick();
            fToolboxSetup("Detail");
            lblCategory.Visible = true;
            lblCategory.Text = "Select commodity by";
            comboChoice.Focus();
        }

        /// <summary>
        /// Summary mode hides the choice combo and the concordance list and shows comboArea.
        /// </summary>
        private void menuSummaryFile_Click(object sender, System.EventArgs e)
        {
            comboChoice.Visible = false;
            comboArea.Visible = true;
            btnSelectArea.Visible = false;
            fSummaryBtnClick();
            if (comboConLists.Visible)
            {
                comboConLists.Visible = false;
                comboConLists.Enabled = false;
            }
        }

        /// <summary>
        /// Binds the grid to the full cTable, sets up the toolbox for Summary, and binds
        /// comboCommodity to hsList with the first entry selected.
        /// </summary>
        private void fSummaryBtnClick()
        {
            lblArea.Visible = false;
            fSummaryRecord();
            fToolboxSetup("Summary");
            comboCommodity.DataSource = hsList;
            comboCommodity.SelectedIndex = 0;
            btnTotal.Visible = false;
        }

        private void fSummaryRecord()
        {
            // With no selection, index 0 is used so that the Substring check below has an item to
            // read.
            if (comboCommodity.SelectedIndex == -1)
                comboCommodity.SelectedIndex = 0;
            if (comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim().Length == 10)
                comboCommodity.DataSource = hsList;
            dataGridView1.DataSource = cTable;
            // The filter is cleared so the grid shows every cTable row, including rows hidden by
            // an earlier search prefix.
            cTable.DefaultView.RowFilter = "";
            dataGridView1.Refresh();
            dataGridView1.Visible = true;
        }

        private void menuDisplayRec_Click(object sender, System.EventArgs e)
        {
            fPrepareDetailRec();
        }

        /// <summary>
        /// Fills comboCTYDIST with one entry for each distinct country and district pair in the
        /// grid. The country name is padded or cut to 30 characters so the district names line up.
        /// For example, CANADA becomes CANADA followed by 24 spaces, then the district name.
        /// </summary>
        private void fDisplaycomboCTYDIST()
        {
            // The data source is cleared first, because Items can only be changed when the combo
            // is not bound.
            comboCTYDIST.DataSource = null;
            comboCTYDIST.Items.Clear();
            string concat;
            string blank = "                                                           ";
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                concat = dataGridView1.Rows[i].Cells["CTY_NAME"].Value.ToString().Trim() + blank;
                concat = concat.Substring(0, 30);
                concat = concat + dataGridView1.Rows[i].Cells["DIST_NAME"].Value.ToString().Trim();
                // FindStringExact looks over the whole list, so it skips entries that have already
                // been added. (Mono's FindString(s, 0) never returns on a list of one entry.)
                if (comboCTYDIST.FindStringExact(concat) == -1)
                    comboCTYDIST.Items.Add(concat.ToString());
            }
            comboCTYDIST.Visible = true;
            // Sorted is set after the loop, so the finished list is sorted at this point and
            // FindStringExact above searched the list in the order entries were added.
            comboCTYDIST.Sorted = true;
        }

        /// <summary>
        /// Replaces the grid with the record display from fDisplay for the given country. The
        /// combos that are shown depend on the mode, and nothing happens in Concordance mode.
        /// </summary>
        private void fDataGridViewDoubleClick(string ppCountry)
        {
            if (lblSelectedFile.Text != "Concordance File")
            {
                comboCommodity.Visible = false;
                fDisplay("Grid", ppCountry);
                dataGridView1.Visible = false;
                // The label must have at least eleven characters after trimming, or Substring
                // throws. The mode labels set in this file meet that.
                if (lblSelectedFile.Text.Trim().Substring(0, 11) == "Detail File")
                {
                    comboChoice.Visible = true;
                    if (comboChoice.SelectedIndex > 0)
                    {
                        comboArea.Visible = true;
                        menuSearch.Visible = true;
                    }
                }
                else
                {
                    comboChoice.Visible = false;
                    comboArea.Visible = false;
                }
                if (lblSelectedFile.Text == "Summary File")
                {
                    comboCommodity.Visible = false;
                    comboCommodity.Enabled = false;
                    combo10.Visible = true;
                    combo10.Enabled = true;
                    btnTotal.Visible = false;
                    menuSearch.Visible = true;
                }
            }
        }

        private void menuRetBrowse_Click(object sender, System.EventArgs e)
        {
            fbtnReturn_menuReturn();
        }

        /// <summary>
        /// The label text begins with "Report", which is what the Substring(0, 6) checks in the
        /// save and search code look for.
        /// </summary>
        private void menuReport_Click(object sender, System.EventArgs e)
        {
            btnSelectArea.Visible = false;
            fCallReport();
            lblSelectedFile.Visible = true;
            lblSelectedFile.Text = "Report EM545";
            menuRetBrowse.Visible = true;
            menuSearch.Visible = true;
            menuDetailFile.Visible = false;
            menuDisplayRec.Visible = false;
            menuReport.Visible = false;
        }

        /// <summary>
        /// Shows ctyTable in the grid. The earlier mode is kept in mSummDetl only when it was
        /// Summary or Detail, so going on from Country to District keeps the saved value.
        /// </summary>
        private void menuItem11_Click(object sender, System.EventArgs e)
        {
            btnReturn.Visible = true;
            lblArea.Visible = false;
            if ((lblSelectedFile.Text.Trim() == "Summary File") || (lblSelectedFile.Text.Trim() == "Detail File"))
                mSummDetl = lblSelectedFile.Text.Trim();
            dataGridView1.Visible = true;
            dataGridView1.DataSource = ctyTable;
            lblSelectedFile.Text = "Country File";
            lblSelectedDigit.Text = "";
            fToolboxSetup("Country");
            comboCommodity.Visible = false;
            combo10.Visible = false;
            menuDisplayRec.Visible = true;
            comboCTYDIST.Visible = false;
            comboCTYDIST.Enabled = false;
        }

        /// <summary>
        /// Same as the Country handler but binds distTable. It also sets up the toolbox with
        /// "Country".
        /// </summary>
        private void menuItem12_Click(object sender, System.EventArgs e)
        {
            btnReturn.Visible = true;
            lblArea.Visible = false;
            if ((lblSelectedFile.Text.Trim() == "Summary File") || (lblSelectedFile.Text.Trim() == "Detail File"))
                mSummDetl = lblSelectedFile.Text.Trim();
            dataGridView1.Visible = true;
            dataGridView1.DataSource = distTable;
            lblSelectedFile.Text = "District File";
            lblSelectedDigit.Text = "";
            fToolboxSetup("Country");
            comboCommodity.Visible = false;
            combo10.Visible = false;
            menuDisplayRec.Visible = true;
            comboCTYDIST.Enabled = false;
            comboCTYDIST.Visible = false;
        }

    }
}
