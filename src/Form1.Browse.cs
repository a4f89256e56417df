/*
 * Browses export data in a Windows Forms screen. The text of lblSelectedFile acts as the mode
 * switch: fBrowse binds dataGridView1 to cTable, dTable, ctyTable or distTable, and fDisplay turns
 * the grid's current row into a single-record view through DisplayRecord or DisplayRecordCTYDIST,
 * then hides the grid. Commodity choices in comboCommodity and combo10 are routed to fDetail,
 * which refills dTable and calls fGridViewColumn, or to a LIKE filter on cTable. fCalTotal and
 * fDispTotal sum the visible rows into two total rows. State shared between methods includes
 * detailOn, Norec, datafilename, Unit1 and Unit2, and whether the grid is visible, which marks
 * grid view versus record view.
 */
using System;
using System.Data;
using System.IO;

namespace Exports
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows one record for the grid's current row. Summary, country and district grids look
        /// the row up by its key column. Any other source takes the detail branch, which matches
        /// dTable on commodity, country code and district. For commodity-level grids, ppCountry can
        /// pick the country and district from comboCTYDIST instead, and pPara is passed on to
        /// DisplayRecord. Ends by hiding the grid, which other methods read as record view.
        /// </summary>
        private void fDisplay(string pPara, string ppCountry)
        {
            // Select replaces both arrays. Later code reads element [0], so each lookup key must
            // exist in its table or the index throws.
            DataRow[] rows = new DataRow[1];
            DataRow[] detlrow = new DataRow[1];
            string cty_cd;
            string dist_cd;

            // Only cTable, ctyTable and distTable take this branch. Any other source, such as
            // dTable, takes the detail branch, which reads the CTY_CODE and DISTRICT cells.
            if (dataGridView1.DataSource == cTable || dataGridView1.DataSource == ctyTable
                      || dataGridView1.DataSource == distTable) {
              // The code is read from the grid's current row, so a sorted or filtered grid gives
              // the record shown.
              int recNo = dataGridView1.CurrentRow.Index;
              // Passed to DisplayRecord further down as the file kind. The detail branch sets
              // "detail" instead.
              datafilename="summary";
                if (dataGridView1.DataSource == ctyTable) {
                    // Binds the picker to country names while its value stays the code, so the
                    // user can step to other countries from the record view.
                    comboCTYDIST.DataSource = ctyTable;
                    comboCTYDIST.DisplayMember="CTY_NAME";
                    comboCTYDIST.ValueMember="CTY_CODE";
                    comboCTYDIST.Visible = true;
                    comboCTYDIST.Enabled = true;

                    // fBrowse checks detailOn for "COMMODITY" to choose between lblSummCom and
                    // lblCountry. Any other value shows lblCountry.
                    detailOn="CTY";
                    Unit1="";
                    Unit2="";
                    lblSummCom.Text="";
                    // The code is quoted without escaping, so the filter relies on codes that
                    // contain no apostrophe.
                    detlrow = ctyTable.Select("CTY_CODE = '"
                      + dataGridView1.Rows[recNo].Cells["CTY_CODE"].Value.ToString() + "'");
lblCountry.Text = "Exports to " +
      dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["CTY_NAME"].Value.ToString().Trim();
                        // A country record has no commodity, so the commodity pickers and the
                        // report menu are hidden below.
                        DisplayRecordCTYDIST("NO", "CTY", "",detlrow);
                        comboCommodity.Visible = false;

                        menuReport.Visible = false;

                        combo10.Visible = false;
                        combo10.Enabled = false;
                } else if(dataGridView1.DataSource == distTable) {
                    comboCTYDIST.DataSource = distTable;
                    comboCTYDIST.DisplayMember="DIST_NAME";
                    comboCTYDIST.ValueMember="DISTRICT";
                    comboCTYDIST.Visible=true;
                    comboCTYDIST.Enabled=true;
                    detailOn="DIST";
                    Unit1="";
                    Unit2="";
                    lblSummCom.Text="";
                    // Same flow as the country branch, keyed on the district code column.
                    detlrow = distTable.Select("DISTRICT = '"
                        + dataGridView1.Rows[recNo].Cells["DISTRICT"].Value.ToString() + "'");
lblCountry.Text = "Exports to " +
     dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["DIST_NAME"].Value.ToString().Trim();

                    DisplayRecordCTYDIST("NO", "DIST", "", detlrow);
                    comboCommodity.Visible = false;

                    menuReport.Visible = false;

                    combo10.Enabled = false;
                    combo10.Visible = false;
                } else {
                    // With the grid visible, the commodity comes from the current row. Otherwise
                    // the record view is already showing, so combo10's selection supplies it.
                    if (dataGridView1.Visible) {
                        detailOn="COMMODITY";
                        detlrow=cTable.Select("COMMODITY = '"
                             + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                        lblSummCom.Text = detlrow[0]["COMMODITY"].ToString() + "  " + detlrow[0]["COMM_DESC"].ToString().Trim();
                        // Units are kept in fields so the later display can label the two quantity
                        // columns.
                        Unit1 = fgetUnit(detlrow[0]["UNIT_QY1"].ToString());
                        Unit2 = fgetUnit(detlrow[0]["UNIT_QY2"].ToString());
                        // FindString is a prefix match, so combo10 moves to the first item that
                        // starts with the row's commodity code.
                        combo10.SelectedIndex = combo10.FindString(dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Trim());
                    }else {
                        // The first ten characters of a combo10 item are the commodity code, so
                        // each item must be at least ten characters long. For example, "ABCDEFGHIJ
                        // text" yields "ABCDEFGHIJ".
                        detlrow=cTable.Select("COMMODITY = '"
                            + combo10.Items[combo10.SelectedIndex].ToString().Substring(0,10) + "'");
                            lblSummCom.Text = detlrow[0]["COMMODITY"].ToString() + "  " + detlrow[0]["COMM_DESC"].ToString().Trim();

                    }
                }
            } else {
                        // This cTable lookup is used only for the units. detlrow is then replaced
                        // by the dTable row.
                        detlrow=cTable.Select("COMMODITY = '"
                             + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                        Unit1 = fgetUnit(detlrow[0]["UNIT_QY1"].ToString());
                        Unit2 = fgetUnit(detlrow[0]["UNIT_QY2"].ToString());
                lblCountry.Visible = true;
                datafilename="detail";
                cty_cd=dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["CTY_CODE"].Value.ToString();
                dist_cd=dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["DISTRICT"].Value.ToString();
                        // All three keys together pick the single detail row for this commodity,
                        // country and district.
                        detlrow=dTable.Select("COMMODITY='"
                            + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString()
                            + "' and CTY_CODE='"  + cty_cd
                            + "' and DISTRICT='" + dist_cd
                             + "'");
                        // The description is taken from the matching cTable row.
                        rows=cTable.Select("COMMODITY='"
                            + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString()
                             + "'");
                        lblSummCom.Text = detlrow[0]["COMMODITY"].ToString() + "  " + rows[0]["COMM_DESC"].ToString().Trim();

                DataRow[] cty_row;
                DataRow[] dist_row;
                // Code-to-name lookups for the label, which reads "Exports from <country> Through
                // <district> Customs District".
                cty_row=ctyTable.Select("CTY_CODE='" + cty_cd + "'");
                dist_row=distTable.Select("DISTRICT='" + dist_cd + "'");
                lblCountry.Text = "Exports from " +
                                        cty_row[0]["CTY_NAME"].ToString().Trim() + " Through " +
                                        dist_row[0]["DIST_NAME"].ToString().Trim() + " Customs District";
            }

            // Country and district grids were already displayed by DisplayRecordCTYDIST, so only
            // commodity-level grids go on to DisplayRecord.
            if (dataGridView1.DataSource == cTable || dataGridView1.DataSource == dTable) {
                if (ppCountry!="") {
                    // Refills comboCTYDIST before the search. FindString returns -1 when nothing
                    // starts with ppCountry, and the Items lookup that follows then throws.
                    fDisplaycomboCTYDIST();
                    comboCTYDIST.SelectedIndex=comboCTYDIST.FindString(ppCountry);
                    // Items are fixed-width: the first 30 characters hold the country name and the
                    // remainder holds the district name. Both parts are trimmed of padding.
                    string l_cty=comboCTYDIST.Items[comboCTYDIST.SelectedIndex].ToString().Substring(0,30).Trim();
                    string l_dist=comboCTYDIST.Items[comboCTYDIST.SelectedIndex].ToString().Substring(30).Trim();

                    // Names can contain apostrophes, so each one is doubled, as DataTable filter
                    // syntax requires for quoted strings.
                    detlrow=dTable.Select("COMMODITY='"
                            + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString()
                            + "' and CTY_NAME='" + l_cty.Replace("'", "''")
                            + "' and DIST_NAME='" + l_dist.Replace("'", "''") + "'");
                lblCountry.Text = "Exports from " +
                l_cty + " Through " +
                l_dist + " Customs District";
                }

                rows=cTable.Select("COMMODITY='"
                    + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");
                lblSelectedComm.Text=detlrow[0]["COMMODITY"].ToString();
                lblSelectedDesc.Text=rows[0]["COMM_DESC"].ToString();
                        // Puts the description in sentence case: an all-capitals "ABC DEF" becomes
                        // "Abc def". An empty description would make Substring throw.
                        lblSelectedDesc.Text= lblSelectedDesc.Text.Substring(0,1)+lblSelectedDesc.Text.Substring(1).ToLower();
                DisplayRecord("NO", datafilename , lblSelectedComm.Text.Trim(), detlrow,pPara);
            }
            // Hiding the grid marks record view. fComm10DetailChanged, fcomboCommodityDetailFile
            // and fcomboCommoditySelectChange test dataGridView1.Visible to decide what to
            // refresh.
            dataGridView1.Visible=false;
            fToolboxSetup("Display");
            // Prefix comparison, so the padded label "Detail File      " set in fDetail still
            // matches. The label must be at least 11 characters or Substring throws.
            if (lblSelectedFile.Text.Substring(0,11)=="Detail File") {
                comboChoice.Visible=true;
                if (comboChoice.SelectedIndex >0) {
                    comboArea.Visible=true;
                    btnSelectArea.Visible=true;
                    btnSelectArea.Visible=true;
                }
            }else {
                comboChoice.Visible=false;
                comboArea.Visible=false;
                btnSelectArea.Visible=false;
            }

            // "Grid" restores combo10 for further commodity picks. Otherwise the picker shown
            // depends on whether the detail file is browsed by commodity (index 0) or by area.
            if (pPara=="Grid") {
                comboArea.Visible=false;
                combo10.Visible=true;
                combo10.Enabled=true;
            }else if (comboChoice.SelectedIndex==0 && lblSelectedFile.Text.Substring(0,11)=="Detail File") {
                combo10.Visible=true;
                combo10.Enabled=true;
            }else if (comboChoice.SelectedIndex >0 && lblSelectedFile.Text.Substring(0,11)=="Detail File") {
                // Replaces the code that DisplayRecord already received with the full
                // comboCommodity item text.
                lblSelectedComm.Text=comboCommodity.Items[comboCommodity.SelectedIndex].ToString();
                comboCommodity.Visible = true;
                comboCommodity.Enabled = true;
            }
            if (dataGridView1.DataSource == ctyTable || dataGridView1.DataSource == distTable) {
                menuReport.Visible = false;
                menuSearch.Visible = false;
            }
        }

        /// <summary>
        /// Returns from record view to the grid. It binds the grid to the table named by
        /// lblSelectedFile and resets the pickers, labels and row filters for that mode.
        /// </summary>
        private void fBrowse()
        {
            lblSelectedFile.Visible = true;
            string cty_cd="";
            lblSelectedComm.Text = "Commodity: " + mCommodity;
            lblSelectedDesc.Text = "Description: " + mDesc;
            if (webBrowser1.Visible) webBrowser1.Visible=false;
            // In commodity mode, the summary label shows unless comboArea has entries. In that
            // case the area picker replaces the label and the dTable filter is cleared.
            if (detailOn=="COMMODITY") {
                        lblSummCom.Visible=true;
                lblCountry.Visible=false;
                if (comboArea.Items.Count >0) {
                    dTable.DefaultView.RowFilter="";
                    comboArea.Visible=true;
                        lblSummCom.Visible=false;
                }
            }else {
                lblCountry.Visible=true;
                        lblSummCom.Visible=false;
                comboArea.Visible=false;
            }
            menuPrint.Visible = false;

            // Trim lets the padded "Detail File      " label match here.
            if (lblSelectedFile.Text.Trim() == "Detail File"){
                webBrowser1.Visible = false;
                txtDocument.Visible= false;
                dataGridView1.DataSource = dTable;
                combo10.Visible=true;
                combo10.Enabled=true;
                // brwnCTYDIST marks a detail set scoped to a country or district. The first dTable
                // row's code is turned into the "Name (code)" text that comboArea items use, and
                // comboChoice is set to 1 for country or 2 for district. dTable must hold at least
                // one row.
                if (brwnCTYDIST != "NO") {
                    comboCommodity.Visible=true;
                    comboCommodity.Enabled=true;
                    combo10.Visible=false;
                    combo10.Enabled=false;
                    comboArea.Visible=true;
                    btnTotal.Visible=true;
                    DataRow[] rows;
                    if (brwnCTYDIST=="CTY") {
                        rows=ctyTable.Select("CTY_CODE='" + dTable.Rows[0]["CTY_CODE"].ToString() + "'");
                        // For example, name "X" and code "1234" give "X (1234)", which FindString
                        // then locates in comboArea.
                        cty_cd=rows[0]["CTY_NAME"].ToString().Trim() + " (" + rows[0]["CTY_CODE"].ToString() + ")";
                        comboChoice.SelectedIndex=1;
                        comboArea.SelectedIndex=comboArea.FindString(cty_cd);
                    }else if (brwnCTYDIST=="DIST") {
                        rows=distTable.Select("DISTRICT='" + dTable.Rows[0]["DISTRICT"].ToString( ) + "'");
                        cty_cd=rows[0]["DIST_NAME"].ToString().Trim()  + " (" + rows[0]["DISTRICT"].ToString() + ")";
                        comboChoice.SelectedIndex=2;
                    comboArea.SelectedIndex=comboArea.FindString(cty_cd);
                    }
                }else {
                    combo10.Visible=true;
                    combo10.Enabled=true;
                    comboCommodity.Visible=false;
                    comboCommodity.Enabled=false;
                }
            }else if (lblSelectedFile.Text.Trim() == "Country File") {
                // Totals are offered only when a real commodity is chosen. Index 0 means none, as
                // fDispTotal's prompt shows.
                if (comboCommodity.SelectedIndex > 0) btnTotal.Visible = true;
                dataGridView1.DataSource = ctyTable;
            }else if (lblSelectedFile.Text.Trim() == "District File") {
                if (comboCommodity.SelectedIndex > 0) btnTotal.Visible = true;
                dataGridView1.DataSource = distTable;
            }else if (lblSelectedFile.Text == "Summary File"){
                // Resetting to index 0 clears any commodity choice before the unfiltered summary
                // grid is shown.
                comboCommodity.SelectedIndex=0;
                dataGridView1.DataSource = cTable;
                fGridViewSUMM();
                cTable.DefaultView.RowFilter="";
                comboCommodity.Visible=true;
                comboCommodity.Enabled=true;
            }
            menuReport.Visible = false;
            dataGridView1.Visible = true;
            // Cleared so a later record view does not show a stale commodity code.
            lblSelectedComm.Text = "";
        }

        /// <summary>
        /// Reloads dTable for a commodity (comboChoice 0), a country (1) or a district (2), then
        /// rebinds the grid and reorders its columns. strdidSearch is passed through to the country
        /// and district loaders.
        /// </summary>
        private void fDetail(string pComm, string strdidSearch)
        {
                        int i=0;
            txtDocument.Visible=false;
            if (comboChoice.SelectedIndex == 0) {
                // comboarea not visible, so datafield is commodity
                // if commodity value is less than 10 then we need to display childs
                if (combo10.Visible==false && dataGridView1.Visible ==true) {
                    if (comboCommodity.SelectedIndex==0) comboCommodity.SelectedIndex=1;
                    // Length of the trimmed code part. A value under 10 means a shorter heading
                    // was picked (for example "1234" gives 4), so combo10 is filled with the full
                    // aCommodity list for choosing a ten-digit code.
                    int idx = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0,10).Trim().Length;
                    if (idx<10) {
                        combo10.Items.Clear();
                        for (int j = 0; j < aCommodity.Count; j++)
                            combo10.Items.Add(aCommodity[j].ToString().Trim());
                    }
                    // IndexOf returns -1 when pComm is not in the list, which leaves combo10 with
                    // no selection.
                    i=aCommodity.IndexOf(pComm);
                    combo10.SelectedIndex=i;
                }
                fdetail_summary(pComm);
                        dTable.DefaultView.RowFilter="";
                        detailOn="COMMODITY";
            } else {
                // by country or district
                string locate;
                if (comboChoice.SelectedIndex == 1 && comboArea.SelectedIndex>-1) {
                    dTable.DefaultView.RowFilter="";
                    locate=comboArea.Items[comboArea.SelectedIndex].ToString();
                    // comboArea items end in "(cccc)". For "Name (1234)" (length 11), Substring(6,
                    // 4) yields "1234".
                    locate=locate.Substring(locate.Length -5,4);
                    fdetail_country(locate,strdidSearch);
                    menuReport.Visible = false;
                    btnTotal.Visible = true;
                    menuReport.Visible = false;
                }else if (comboChoice.SelectedIndex == 2 && comboArea.SelectedIndex>-1) {
                    dTable.DefaultView.RowFilter="";
                    locate=comboArea.Items[comboArea.SelectedIndex].ToString();
                    // District items end in "(cc)". For "Name (12)" (length 9), Substring(6, 2)
                    // yields "12".
                    locate=locate.Substring(locate.Length -3,2);
                    fdetail_district(locate,strdidSearch);
                    menuReport.Visible = false;
                    btnTotal.Visible = true;
// The trailing spaces keep the label at least 11 characters. The checks elsewhere compare it by
// prefix or after Trim.
lblSelectedFile.Text="Detail File      ";
                }
            }
                        menuSaveAs.Visible=false;
                        menuSaveCommodity.Visible=true;
            // Rebinding must come before fGridViewColumn, which indexes the dTable columns by
            // position.
            dataGridView1.DataSource=dTable;
                        fGridViewColumn();
        }
        
        /// <summary>
        /// Right-aligns every column, makes sure the grid has a current row, then sets the display
        /// order. Each extra column past detlfld is shown beside its key: one after CTY_CODE, one
        /// after DISTRICT and three after COMMODITY.
        /// </summary>
        private void fGridViewColumn()
        {
                // One style object is shared by every column.
                System.Windows.Forms.DataGridViewCellStyle cellstyle=new System.Windows.Forms.DataGridViewCellStyle ();
            cellstyle.Alignment=System.Windows.Forms.DataGridViewContentAlignment.BottomRight;
            foreach (System.Windows.Forms.DataGridViewColumn col in dataGridView1.Columns) {
                          col.DefaultCellStyle=cellstyle;
            }

            // Mono leaves the grid without a current row once dTable is cleared and refilled, where
            // .NET stands it on the first row that the pages and totals read.
            if (dataGridView1.CurrentRow == null && dataGridView1.Rows.Count > 0)
                dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
            // l is the next display position. With column 0 as CTY_CODE and column 1 as DISTRICT,
            // the trace gives CTY_CODE at 0, column detlfld at 1, DISTRICT at 2 and column
            // detlfld+1 at 3.
            int l=-1;
            int i;
            if (dTable.Rows.Count >0) {
                for (i=0; i<detlfld;i++) {
                    l++;
                   // The test reads the name of the grid column at index i, while the move uses
                   // the column named in detl_struct[i,0]. The grid needs at least detlfld+5
                   // columns.
                   if (dataGridView1.Columns[i].Name.ToString()=="CTY_CODE") {
                       dataGridView1.Columns[detl_struct[i,0]].DisplayIndex=l;
                       l++;
                       dataGridView1.Columns[detlfld].DisplayIndex =l;
                   } else if (dataGridView1.Columns[i].Name.ToString()=="DISTRICT") {
                       dataGridView1.Columns[detl_struct[i,0]].DisplayIndex=l;
                       l++;
                       dataGridView1.Columns[detlfld + 1].DisplayIndex =l;
                   } else if (dataGridView1.Columns[i].Name.ToString()=="COMMODITY") {
                       // The COMMODITY column itself is not moved. Its slot is skipped and the
                       // three following positions go to columns detlfld+2 to detlfld+4.
                       l++;
                       dataGridView1.Columns[detlfld + 2].DisplayIndex =l;
                       l++;
                       dataGridView1.Columns[detlfld + 3].DisplayIndex =l;
                       l++;
                       dataGridView1.Columns[detlfld + 4].DisplayIndex =l;
                   } else {
                       dataGridView1.Columns[detl_struct[i,0]].DisplayIndex=l;
                   }
                }
                dataGridView1.Refresh();
            }
        }

        /// <summary>
        /// In the summary file, the change goes straight to fcomboCommoditySelectChange. Otherwise
        /// comboChoice is first made to agree with the area picker, so that fDetail loads by the
        /// right key.
        /// </summary>
        private void comboCommodity_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (lblSelectedFile.Text == "Summary File") 
                fcomboCommoditySelectChange();
            else {
                string locater=comboArea.Text;
                // IndexOf > 0 needs a "(" after the first character, as in "Name (code)".
                if (comboArea.Visible && locater.IndexOf("(") >0 ) {
                    locater=comboArea.Items[comboArea.SelectedIndex].ToString();
                    string locater1=locater;
                    // Takes the text between the last "(" and the following ")". A four-character
                    // code means country and any other length means district, so "Name (12)"
                    // selects index 2.
                    locater1=locater1.Substring(locater.LastIndexOf("(") +1);
                    locater1=locater1.Substring(0,locater1.IndexOf(")"));
                    if (locater1.Length ==4)
                        comboChoice.SelectedIndex=1;
                    else 
                        comboChoice.SelectedIndex=2;
                    fcomboCommoditySelectChange();
                }else {
                    DataRow[] rows;
                    // Without a usable area text, the area picker is reselected from the codes in
                    // the grid's first row. This needs at least one row.
                    if (comboChoice.SelectedIndex==1 && comboArea.Visible==true) {
                        rows=ctyTable.Select("CTY_CODE='" + dataGridView1.Rows[0].Cells["CTY_CODE"].Value.ToString()  + "'");
                        comboArea.SelectedIndex=comboArea.FindString(rows[0]["CTY_NAME"].ToString().Trim() + " (" + rows[0]["CTY_CODE"].ToString() + ")");
                                                fcomboCommoditySelectChange();
                    }else if (comboChoice.SelectedIndex==2 && comboArea.Visible==true) {
                        rows=distTable.Select("DISTRICT='" + dataGridView1.Rows[0].Cells["DISTRICT"].Value.ToString()  + "'");
                        comboArea.SelectedIndex=comboArea.FindString(rows[0]["DIST_NAME"].ToString().Trim()  + " (" + rows[0]["DISTRICT"].ToString() + ")");
                                                fcomboCommoditySelectChange();
                    }
                }
            }
        }

        /// <summary>
        /// Resets Norec, then acts on the mode in lblSelectedFile: detail loads through
        /// fcomboCommodityDetailFile, report reloads and reruns the report, and summary filters
        /// cTable by commodity prefix.
        /// </summary>
        private void fcomboCommoditySelectChange()
        {
            Norec="NO";
            // The label must be at least 11 characters, since this test runs before the "Report"
            // test.
            if (lblSelectedFile.Text.Substring(0,11) == "Detail File") {
                fcomboCommodityDetailFile("NO","");
            } else if (lblSelectedFile.Text.Substring(0,6) == "Report") {
                string l_comm = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Trim();
                fDetail(l_comm, "NO");
                // Checked again because fDetail can rewrite lblSelectedFile, as its district
                // branch does.
                if (lblSelectedFile.Text.Substring(0,6) == "Report")
                    fCallReport();
            } else if (lblSelectedFile.Text == "Summary File") {
                if (comboCommodity.SelectedIndex>0)
                {
                    // LIKE with a trailing % matches every commodity that starts with the trimmed
                    // code. For example, "12" matches all codes beginning "12".
                    string l_filter="COMMODITY like '"+comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0,10).Trim()  + "%'";
                    dataGridView1.DataSource=cTable;
                    cTable.DefaultView.RowFilter=l_filter;
                    // When nothing matches, the user is told, and the grid falls back to codes
                    // starting "01" with the first real item selected.
                    if (dataGridView1.Rows.Count==0) {
                        System.Windows.Forms.MessageBox.Show("No data found for this selection!!!","", System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Asterisk  );
                        cTable.DefaultView.RowFilter="COMMODITY like '01%'";
                        comboCommodity.SelectedIndex=1;
                    }else {
                        btnTotal.Visible=true;
                    }
                    // In record view, the totals are recomputed for the new selection instead of
                    // reshowing the grid.
                    if (dataGridView1.Visible==false) {
                        fDispTotal("NO");
                        comboCommodity.Visible=true;
                        btnTotal.Visible=false;
                    }
                }else {
                    btnTotal.Visible=false;
                    cTable.DefaultView.RowFilter="";
                }
            }
        }

        private void fcomboCommodityDetailFile(string strdidSearch, string pComm)
        {
        // 'This subroutine usually uses comboCommodity value to populate.  It is also used to repopulate
        // 'data by Return To Browse menu.

            if (strdidSearch == "NO") {
                // comboCommodity items carry a ten-character code field, so only its trimmed first
                // ten characters are used. combo10 items are used whole.
                if (comboCommodity.Visible) pComm=comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0,10).Trim(); else pComm=combo10.Items[combo10.SelectedIndex].ToString().Trim();
            }
            fDetail(pComm.Trim(), strdidSearch);
            // When the grid ends up hidden with Norec at "YES", totals are shown in place of the
            // grid and the totals button is hidden.
            if(dataGridView1.Visible == false && Norec == "YES" ) {
                fDispTotal(strdidSearch);
                btnTotal.Visible = false;
            } else if (dataGridView1.Visible == false && Norec != "YES" )
                btnTotal.Visible = false;
        }

        private void btnDisplayRec_Click(object sender, System.EventArgs e)
        {
            fDisplayRecClick();
        }
        
        private void fDisplayRecClick()
        {
            // Concordance File rows are never opened as a record.
            if (lblSelectedFile.Text != "Concordance File")
                fDataGridViewDoubleClick("");
        }

        private void btnTotal_Click(object sender, System.EventArgs e)
        {
            fbtnTotalClick();
        }

        private void fbtnTotalClick()
        {
            // In the detail file, dTable is reloaded for the current commodity first, so the
            // totals cover current rows.
            if (lblSelectedFile.Text.Trim()  == "Detail File") fcomboCommodityDetailFile("NO","");
            if (Norec == "YES" || lblSelectedFile.Text == "Summary File")
            {
                fDispTotal("NO");
                dataGridView1.Visible = false;
                comboCommodity.Visible = true;
                comboCommodity.Enabled = true;
                combo10.Visible = false;
                combo10.Enabled = false;
            }else 
                btnTotal.Visible = true;
            lblTotal.Visible = true;
        }

        /// <summary>
        /// Builds two total rows from the visible grid, one for DF "1" and one for DF "2", and
        /// shows them through DisplayRecord as a "Combo" display of the detail or commodity kind.
        /// </summary>
        private void fDispTotal(string strdidSearch)
        {
            // comboCommodity must have a selection here. Index -1 makes the Items lookup throw.
            string comm =comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Trim();
            menuReport.Visible = false;
            menuDisplayRec.Visible=false;
            menuDetailFile.Visible=false;
            menuRetBrowse.Visible=true;
            btnTotal.Visible=false;
            menuPrint.Visible=true;
            DataRow[] rows =new DataRow[2];
            string strdso="";
            if (dataGridView1.DataSource == dTable) {
                // These NewRow results are replaced by fCalTotal's rows. The field layout used
                // (detl_struct or com_struct) must match the table.
                rows[0]= dTable.NewRow() ;
                rows[1]= dTable.NewRow() ;
                rows[0]=fCalTotal("1", "detail", detl_struct, detlfld);
                rows[1]=fCalTotal("2", "detail", detl_struct, detlfld);
                        // Cleared only after totalling, because fCalTotal reads the grid rows that
                        // the filter leaves visible.
                        dTable.DefaultView.RowFilter="";
                strdso="detail";
            } else  {
                // Index 0 means no commodity is chosen, so the summary totals stop with a prompt.
                if (comboCommodity.SelectedIndex == 0) {
                  System.Windows.Forms.MessageBox.Show("Please select a commodity. ","", System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Asterisk  );
                  return;
                }
                rows[0]= cTable.NewRow() ;
                rows[1]= cTable.NewRow() ;
                rows[0]=fCalTotal("1", "summary", com_struct,comfld);
                rows[1]=fCalTotal("2", "summary", com_struct,comfld);
                        strdso="comm";
            }
            DisplayRecord(strdidSearch, strdso, comm,rows,"Combo");
        }
        /// <summary>
        /// Sums each field marked "N" in column 3 of p_struct over the grid rows whose DF cell
        /// equals pdomorfor. Other fields are copied from the first grid row. For DF values 1, 2, 1
        /// with amounts 5, 7, 3, the "1" total is "8". An empty grid gives a row whose first field
        /// is "NODOM".
        /// </summary>
        public DataRow fCalTotal(string pdomorfor, string pfile,string[,] p_struct,int pfld)
        {
            long tmp_val;
            DataRow run_row;
            if (pfile=="detail") {
                run_row=dTable.NewRow();
            }else {
                run_row=cTable.NewRow();
            }
            if (dataGridView1.Rows.Count >0) {
                for (int field = 0; field < pfld; field++)
                {
                    // Cells[field] indexes the column collection, so the DisplayIndex changes made
                    // in fGridViewColumn do not shift these positions.
                    if (p_struct[field, 3] == "N") {
                        tmp_val = 0;
                        for (int i = 0; i < dataGridView1.Rows.Count; i++)
                        {
                            // Convert.ToInt64 throws on empty or non-numeric cell text, so every
                            // numeric cell in a counted row must hold digits.
                            if (dataGridView1.Rows[i].Cells["DF"].Value.ToString() == pdomorfor)
                                tmp_val = tmp_val + Convert.ToInt64(dataGridView1.Rows[i].Cells[field].Value.ToString());
                        }
                        run_row[field]=tmp_val.ToString();
                    } else {
                        run_row[field] = dataGridView1.Rows[0].Cells[field].Value.ToString();
                    }
                }
            } else
              run_row[0]="NODOM";
            return run_row;
        }

        private void btnReset_Click_1(object sender, System.EventArgs e)
        {
           // Clears the filter of whichever table is bound. Any source other than cTable clears
           // dTable's filter.
           if (dataGridView1.DataSource == cTable)
              cTable.DefaultView.RowFilter = "";
           else
              dTable.DefaultView.RowFilter = "";
        }

        private void combo10_SelectionChangeCommitted(object sender, System.EventArgs e)

        {
            // Picking from combo10 means browsing by commodity, so the area selection is dropped.
            if (comboChoice.Visible == true) {
                comboChoice.SelectedIndex=0;
                comboArea.Visible=false;
                btnSelectArea.Visible=false;
            }
                fcombo10_SelectionChangeCommitted();
                HideStatusIndicators();
        }

        /// <summary>
        /// Routes a combo10 pick by mode. Detail reloads through fComm10DetailChanged, report
        /// rebuilds through fComm10ReportChanged, and summary filters cTable by the code prefix and
        /// shows the record.
        /// </summary>
        private void fcombo10_SelectionChangeCommitted()
        {
            string l_comm="";
            Norec="NO";
            // The first ten characters are the code, so every item must be at least ten characters
            // long.
            l_comm = combo10.Items[combo10.SelectedIndex].ToString().Substring(0,10);
            
            if (lblSelectedFile.Text.Substring(0,11) == "Detail File") {
                fComm10DetailChanged(l_comm);
                menuSearch.Visible = true;
            } else if (lblSelectedFile.Text.Substring(0,6)== "Report") {
                // The label is saved and put back after the report rebuild, so the report mode
                // survives.
                string tmptext=lblSelectedFile.Text;
                comboArea.Visible = false;
                comboChoice.Visible = false;
                fComm10ReportChanged("NO", l_comm);
                menuDisplayRec.Visible = false;
                menuDetailFile.Visible = false;
                lblSelectedFile.Text = tmptext;
                menuSearch.Visible = true;
            } else if (lblSelectedFile.Text == "Summary File") {
                if (combo10.SelectedIndex >0) {
                    string filter = "COMMODITY like '"+combo10.Items[combo10.SelectedIndex].ToString().Substring(0,10).Trim() +"%'";
                    dataGridView1.DataSource = cTable;
                    cTable.DefaultView.RowFilter=filter;
                    // When there is no match, the filter and picker are reset. fDisplay still runs
                    // afterwards.
                    if (dataGridView1.Rows.Count ==0) {
                        System.Windows.Forms.MessageBox.Show("No data found for this selection!!!","", System.Windows.Forms.MessageBoxButtons.OK ,System.Windows.Forms.MessageBoxIcon.Asterisk  );
                        cTable.DefaultView.RowFilter="";
                        combo10.SelectedIndex =0;
                    }
                    fDisplay("Combo","");
                    menuSearch.Visible = false;
                } else {
                    btnTotal.Visible = false;
                    cTable.DefaultView.RowFilter="";
                }
            }
        }

        /// <summary>
        /// Reloads the commodity through fdetail_summary, restores the report label, lists the
        /// distinct country codes of dTable in comboArea, sorted, then reruns the report. The pComm
        /// argument is replaced by combo10's full trimmed item.
        /// </summary>
        private void fComm10ReportChanged(string strdidSearch, string pComm)
        {
            pComm = combo10.Items[combo10.SelectedIndex].ToString().Trim();
            string saveFile;
            saveFile=lblSelectedFile.Text;
            fdetail_summary(pComm);
            lblSelectedFile.Text = saveFile;
            string cty_tmp="";
            comboArea.Items.Clear();
            // cty_tmp collects the codes seen so far, each followed by a space. A code already
            // found in that string is skipped, so "1234" is listed once.
            for (int i=0;i < dTable.Rows.Count;i++ ) {
                if (cty_tmp.IndexOf(dTable.Rows[i]["CTY_CODE"].ToString().Trim()) ==-1) {
                    comboArea.Items.Add(dTable.Rows[i]["CTY_CODE"].ToString().Trim());
                    cty_tmp=cty_tmp + dTable.Rows[i]["CTY_CODE"].ToString().Trim() + " ";
                }
            }
            {
                comboArea.Sorted=true;
            }
            fCallReport();
            menuSummaryFile.Visible = false;
            menuSearch.Visible = true;
        }

        /// <summary>
        /// In record view, reloads the commodity, redisplays it and sets the area controls. In grid
        /// view, takes the commodity from combo10 or comboCommodity according to comboChoice, and
        /// shows totals when the grid ends up hidden with Norec at "YES".
        /// </summary>
        private void fComm10DetailChanged(string pComm)
        {
            if (dataGridView1.Visible == false) {
                pComm = combo10.Items[combo10.SelectedIndex].ToString().Trim();
                fDetail(pComm, "NO");
                fDisplay("Combo","");
                combo10.Visible = true;
                menuDisplayRec.Visible = false;
                btnTotal.Visible = false;
                if (lblSelectedFile.Text.Substring(0,11) == "Detail File") {
                    comboChoice.Visible = true;
                    if (comboChoice.SelectedIndex >0)
                    {
                        comboArea.Visible = true;
                        btnSelectArea.Visible = true;
                    }
                } else {
                    comboChoice.Visible = false;
                    comboArea.Visible = false;
                    btnSelectArea.Visible = false;
                } 
            } else {
                    if (comboChoice.SelectedIndex == 0) {
                        // An empty selection falls back to the first item so the Items lookup has
                        // a valid index.
                        if (combo10.SelectedIndex == -1) combo10.SelectedIndex = 0;
                        pComm = combo10.Items[combo10.SelectedIndex].ToString().Trim();
                    } else {
                        if (comboCommodity.SelectedIndex == -1) comboCommodity.SelectedIndex = 0;
                        pComm = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Trim();
                    }
                    fDetail(pComm, "NO");
                    if (dataGridView1.Visible == false && Norec == "YES" ) {
                        fDispTotal("NO");
                        btnTotal.Visible = false;
                    }
                } 
        }

        private void btnRetBrowse_Click(object sender, System.EventArgs e)
        {
            // After fRetBrowseClick, the report menu is offered for the detail and summary files.
            // Other files hide the area picker.
            fRetBrowseClick();
            if (lblSelectedFile.Text.Trim() == "Detail File" || lblSelectedFile.Text.Trim() == "Summary File")
                menuReport.Visible = true;
            else 
                comboArea.Visible = false;
        }

        /// <summary>
        /// Leaves record view by restoring the grid through fBrowse, then relabels the mode from
        /// the bound table and sets the menus. The comboChoice test at the end decides menuReport
        /// last, overriding the settings before it.
        /// </summary>
        private void fRetBrowseClick()
        {
            comboCTYDIST.Visible = false;
            comboCTYDIST.Enabled = false;
            // Restores the first choice's caption before browsing.
            comboChoice.Items[0]="10-digit Commodity";
            fBrowse();
            if (dataGridView1.DataSource == cTable) {
                lblSelectedFile.Text = "Summary File";
                fToolboxSetup("Summary");
                menuReport.Visible = true;
            } else if(dataGridView1.DataSource == dTable) {
                lblSelectedFile.Text = "Detail File";
                fToolboxSetup("Detail");
                menuReport.Visible = true;
                lblCategory.Text = "Select commodity by";
            }
            if (lblSelectedFile.Text == "Country File"  ||
                lblSelectedFile.Text == "District File" ||
                lblSelectedFile.Text == "Concordance File")
            {
                menuSaveAs.Visible = true;
                menuSaveCommodity.Visible = false;
                menuSummaryFile.Visible = true;
                menuReport.Visible = false;
                btnTotal.Visible = false;
                menuRetBrowse.Visible = false;
                menuReport.Visible = false;
            }
            if (comboChoice.SelectedIndex ==0)
                menuReport.Visible = true;
            else 
                menuReport.Visible = false;
            btnReturn.Visible = false;
        }

        private void fCallSaveRecord(string lComm)
        {
            // Any label other than "Summary File" saves from the detail data.
            if (lblSelectedFile.Text == "Summary File")
                fSaveSummary_Commodity(lComm,"COMM");
            else  
                fSaveDetail_Commodity(lComm,"COMM");
        }

        private void TwodigitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Saves by the first two characters of the current row's commodity. For "1234567890",
            // lComm is "12". The four-, six- and ten-digit items below take 4, 6 or all
            // characters, and the code must be at least that long.
            string lComm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Substring(0, 2);
            fCallSaveRecord(lComm);
        }


        private void FourdigitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string lComm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Substring(0, 4);
            fCallSaveRecord(lComm);
        }

        private void SixdigitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string lComm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Substring(0, 6);
            fCallSaveRecord(lComm);
        }

        private void TendigitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string lComm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString();
            fCallSaveRecord(lComm);
        }
    }
}
