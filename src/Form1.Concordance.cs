/*
 * Loads the concordance reference data, filters it as the user picks categories or types searches,
 * and writes grid or report contents to files. menuItem10_Click and radioConcord_Click read four
 * lookup tables into paired code/description lists, then bind a joined concordance DataTable
 * (conTable) to dataGridView1. The category combo and code list then turn a choice into a LIKE
 * filter on conTable's DefaultView. The search box picks a target table from the text of
 * lblSelectedFile and passes typed text through fEscapeFilter first. Both loaders and all filter
 * methods rely on the category combo's item order: 0 HS code, 1 end-use, 2 SITC, 3 NAICS, 4
 * hi-tech.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Exports
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes the grid rows either as CSV (filter choice 1) or as fixed-width text (any other
        /// choice), with a header line built from com_struct. The filter on cTable is set only
        /// after the file is created, and it is cleared in finally only when the writer exists, so
        /// a failed create leaves the filter untouched.
        /// </summary>
        private void fSaveSummary_Commodity(string pComm, string pCommOrArea)
        {
            string tFilename = "";
            // Cleared so the dialog does not open with the name from an earlier save.
            sdlgFile.FileName = "";
            sdlgFile.AddExtension = true;
            sdlgFile.DefaultExt = "csv";
            sdlgFile.Filter = "Excel files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*";
            if (sdlgFile.ShowDialog() == DialogResult.OK)
            {
                tFilename = sdlgFile.FileName;
                System.IO.StreamWriter sw = null;
                try
                {
                    sw = System.IO.File.CreateText(tFilename);

                    // apply the filter
                    cTable.DefaultView.RowFilter = "COMMODITY like '" + pComm + "%'";

                    // FilterIndex is 1-based, so 1 is the "*.csv" entry; the text and all-files
                    // entries both take the fixed-width branch.
                    if (sdlgFile.FilterIndex == 1)
                    {
                        // Every field, including the last, is followed by a comma, so each line
                        // ends with one; for two columns A and B the header is "A","B",.
                        for (int i = 0; i < comfld; i++)
                            sw.Write('"' + com_struct[i, 0] + '"' + ",");
                        sw.Write(System.Environment.NewLine);
                        // Rows are read from dataGridView1, so the filter above changes the output
                        // only as far as the grid shows cTable's view.
                        for (int i = 0; i < dataGridView1.RowCount; i++)
                        {
                            txtDocument.Text = "";
                            for (int j = 0; j < comfld; j++)
                            {
                                // Column type "C" values are quoted; all others are trimmed and
                                // written bare. The grid's column j is assumed to match com_struct
                                // row j.
                                if (com_struct[j, 3] == "C")
                                {
                                    // COMMODITY alone is wrapped in single quotes instead of
                                    // double quotes.
                                    if (dataGridView1.Columns[j].Name.ToString() == "COMMODITY")
                                        sw.Write("'" + dataGridView1.Rows[i].Cells[j].Value.ToString() + "'" + ",");
                                    else
                                        sw.Write('"' + dataGridView1.Rows[i].Cells[j].Value.ToString() + '"' + ",");
                                }
                                else
                                {
                                    sw.Write(dataGridView1.Rows[i].Cells[j].Value.ToString().Trim() + ",");
                                }
                            }
                            sw.Write(System.Environment.NewLine);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < comfld; i++)
                        {
                            // Takes the part after the first comma of com_struct[i, 2]; for "A,10"
                            // that is "10", giving a heading like NAME(10). With no comma IndexOf
                            // gives -1, so the whole string is kept.
                            string tString = com_struct[i, 2].Substring(com_struct[i, 2].IndexOf(",") + 1);
                            sw.Write(com_struct[i, 0] + "(" + tString + ")" + ",");
                        }
                        sw.Write(System.Environment.NewLine);
                        for (int i = 0; i < dataGridView1.RowCount; i++)
                        {
                            txtDocument.Text = "";
                            for (int j = 0; j < comfld; j++)
                            {
                                // Fields are written with no separator; only COMM_DESC is forced
                                // to a fixed width, while other values keep their own lengths.
                                if (dataGridView1.Columns[j].Name.ToString() == "COMM_DESC")
                                {
                                    // Padding and then taking the first 50 characters cuts a
                                    // longer description and pads a shorter one, so the next field
                                    // always starts at the same offset.
                                    string tDesc = dataGridView1.Rows[i].Cells[j].Value.ToString() +
                                    "                                                                                      ";
                                    tDesc = tDesc.Substring(0, 50);
                                    sw.Write(tDesc);
                                }
                                else
                                    sw.Write(dataGridView1.Rows[i].Cells[j].Value.ToString());
                            }
                            sw.Write(System.Environment.NewLine);
                        }
                    }
                    // Flushed inside try, so a write failure is reported by the message box below.
                    sw.Flush();
                }
                catch (Exception tExc)
                {
                    System.Windows.Forms.MessageBox.Show("File could not be created or written to." + System.Environment.NewLine +
                        "Please verify that the filename is correct, and that you have write permissions for the desired directory." +
                        System.Environment.NewLine + System.Environment.NewLine + "Exception: " + tExc.Message);
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                        cTable.DefaultView.RowFilter = "";
                    }
                }
            }
        }

        // Concord.DBF
        private void menuItem10_Click(object sender, System.EventArgs e)
        {
            // Loads the concordance reference set from the REF folder and shows it in the grid.
            // The four lookup queries read codes from columns named SITC, NAICS, ENDUSE and
            // HITECH, and the joined query returns DESCRIPTN and EUDESC directly.
            string tCode, tDesc, tSQLString;
            lblArea.Visible = false;
            btnReturn.Visible = true;
            // mSummDetl keeps the earlier file kind only when it was Summary or Detail, so loading
            // the concordance twice does not overwrite it with "Concordance File".
            if (lblSelectedFile.Text.Trim() == "Summary File" || lblSelectedFile.Text.Trim() == "Detail File")
                mSummDetl = lblSelectedFile.Text.Trim();
            btnTotal.Visible = false;
            lblSelectedFile.Text = "Concordance File";
            ShowStatusIndicators("Loading Concordance records. Please stand by...          ");
            string mDBFFile;
            // The trailing backslash is removed before the path is passed on, so the connection
            // gets a folder path ending in REF.
            mDBFFile = mycdrom.Driveletter + "REF\\";
            m_sqlConnection = DBBaseOpenConnection(mDBFFile.Substring(0, mDBFFile.Length - 1));
            System.Data.OleDb.OleDbCommand myCommand1;
            comboConcord.Items.Clear();
            comboConcord.Text = "Select a category.";
            comboConcord.Items.Add("HS Code");
            comboConcord.Items.Add("End-use");
            comboConcord.Items.Add("SITC");
            comboConcord.Items.Add("NAICS");
            comboConcord.Items.Add("hi-tech categories");
            comboConcord.Focus();

            // Each reader is closed before the next one opens on the shared connection, which
            // stays open for them. The lists are emptied first, so a second load does not repeat
            // their entries.
            sitcCodes.Clear(); aSitDesc.Clear(); aNaic.Clear(); aNaicDesc.Clear();
            aEnduse.Clear(); aEndDesc.Clear(); aHitech.Clear(); aHiDesc.Clear();
            tSQLString = "select * from sitc";
            myCommand1 = new System.Data.OleDb.OleDbCommand(tSQLString, m_sqlConnection);
            System.Data.OleDb.OleDbDataReader myReader = myCommand1.ExecuteReader(System.Data.CommandBehavior.Default);
            while (myReader.Read())
            {
                tCode = myReader["SITC"].ToString().Trim();
                tDesc = myReader["SITCDESC"].ToString().Trim();
                // fDispConcord indexes both lists by the code list's count.
                sitcCodes.Add(tCode);
                // The display entry is the code, ten spaces, then the description. fDispConcord
                // gets the code back by trimming the first 10 characters: "12" becomes "12
                // Desc", and Substring(0, 10).Trim() gives "12". A code longer than 10 characters
                // is cut to its first 10 there.
                aSitDesc.Add(tCode + "          " + tDesc);
            }
            myReader.Close();

            tSQLString = "select * from naic";
            myCommand1 = new System.Data.OleDb.OleDbCommand(tSQLString, m_sqlConnection);
            myReader = myCommand1.ExecuteReader(System.Data.CommandBehavior.Default);
            while (myReader.Read())
            {
                tCode = myReader["NAICS"].ToString().Trim();
                tDesc = myReader["NAICDESC"].ToString().Trim();
                aNaic.Add(tCode);
                aNaicDesc.Add(tCode + "          " + tDesc);
            }
            myReader.Close();

            tSQLString = "select * from enduse";
            myCommand1 = new System.Data.OleDb.OleDbCommand(tSQLString, m_sqlConnection);
            myReader = myCommand1.ExecuteReader(System.Data.CommandBehavior.Default);
            while (myReader.Read())
            {
                tCode = myReader["ENDUSE"].ToString().Trim();
                tDesc = myReader["EUDESC"].ToString().Trim();
                aEnduse.Add(tCode);
                aEndDesc.Add(tCode + "          " + tDesc);
            }
            myReader.Close();

            tSQLString = "select * from hitech";
            myCommand1 = new System.Data.OleDb.OleDbCommand(tSQLString, m_sqlConnection);
            myReader = myCommand1.ExecuteReader(System.Data.CommandBehavior.Default);
            while (myReader.Read())
            {
                tCode = myReader["HITECH"].ToString().Trim();
                tDesc = myReader["HIDESC"].ToString().Trim();
                aHitech.Add(tCode);
                aHiDesc.Add(tCode + "          " + tDesc);
            }
            myReader.Close();

            // The WHERE equalities make this an inner join, so a concordance row whose SITC,
            // END_USE or NAICS has no match in its lookup table is left out. HITECH is returned
            // without a join.
            System.Data.DataSet tDataset = GetDataSet("Select a.COMMODITY,a.DESCRIPTN,a.ABBREVIATN,a.QUANTITY_1,a.QUANTITY_2,a.SITC, b.SITCDESC,a.END_USE," +
                "c.EUDESC,a.NAICS,d.NAICDESC,a.HITECH FROM Concord a, Sitc b, Enduse c, Naic d WHERE a.sitc=b.sitc " +
                "AND a.end_use=c.enduse AND a.naics=d.naics", "Tablename0");
            conTable = tDataset.Tables[0];
            dataGridView1.DataSource = conTable;
            dataGridView1.AutoGenerateColumns = true;
            // An empty QUANTITY_2 (a DBNull converts to "") is replaced with three spaces.
            for (int pRow = 0; pRow < dataGridView1.Rows.Count; pRow++)
            {
                if (dataGridView1.Rows[pRow].Cells["QUANTITY_2"].Value.ToString() == "")
                    dataGridView1.Rows[pRow].Cells["QUANTITY_2"].Value = "   ";
            }
            dataGridView1.Visible = true;
            HideStatusIndicators();
            fToolboxSetup("Concord");
            lblCategory.Text = "Category code list";
            lblCategory.Visible = true;
        }

        /// <summary>
        /// Runs the query on the shared m_sqlConnection and returns a new DataSet holding one table
        /// named tmpTableName. Fill opens a closed connection for the call and closes it again, but
        /// leaves an already open one open.
        /// </summary>
        public System.Data.DataSet GetDataSet(string tmpSQL, string tmpTableName)
        {
            System.Data.DataSet tDataset = new System.Data.DataSet();
            System.Data.OleDb.OleDbConnection objConn = m_sqlConnection;
            System.Data.OleDb.OleDbDataAdapter objCmd = new System.Data.OleDb.OleDbDataAdapter();
            System.Data.OleDb.OleDbCommand objSqlCommand = objConn.CreateCommand();
            objSqlCommand.CommandText = tmpSQL;
            objCmd.SelectCommand = objSqlCommand;
            objCmd.Fill(tDataset, tmpTableName);
            objCmd.Dispose();
            return tDataset;
        }

        /// <summary>
        /// Closes the connection only when it is open; a null or closed connection is ignored, and
        /// any exception from Close is swallowed.
        /// </summary>
        public static void CloseConnection(System.Data.OleDb.OleDbConnection conn)
        {
            try
            {
                if (conn != null && conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
            }
            catch (System.Exception)
            {
            }
        }

        // comboConcord
        private void comboConcord_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Only the concordance view uses this combo for categories; fAddSelSearch fills it
            // with other items for the other files.
            if (lblSelectedFile.Text == "Concordance File")
            {
                comboConLists.Visible = true;
                comboConLists.Enabled = true;
                // The list is emptied before fDispConcord refills it; otherwise each change would
                // append another copy of the entries.
                comboConLists.Items.Clear();
                btnResetSearch.Visible = false;
                // Setting the placeholder text fires textBoxSearch_TextChanged, which clears
                // conTable's filter through fResetAllRecs before fDispConcord sets the new one. No
                // event fires if the text is already the placeholder.
                textBoxSearch.Text = "Enter search here.";
                fDispConcord();
            }
        }

        /// <summary>
        /// Fills comboConLists with the lookup entries for the chosen category and filters conTable
        /// to the first entry's code. HS code (index 0) or no selection leaves the filter empty, so
        /// all rows show.
        /// </summary>
        private void fDispConcord()
        {
            string tString = "";
            int i;

            switch (comboConcord.SelectedIndex)
            {
                // hacode
                case 0:
                    tString = "";
                    comboConLists.Visible = false;
                    break;
                // end use
                case 1:
                    for (i = 0; i < aEnduse.Count; i++)
                    {
                        comboConLists.Items.Add(aEndDesc[i].ToString());
                    }
                    // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
                    // the first filter is built here. This assumes the lookup table returned at
                    // least one row.
                    comboConLists.SelectedIndex = 0;
                    // The code is recovered from the first 10 characters of the entry, and the
                    // trailing % makes it a prefix match. An entry whose code was empty yields
                    // "END_USE like '%'", which matches every row that has a value.
                    tString = "END_USE like '" + comboConLists.Items[0].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                // SITC
                case 2:
                    for (i = 0; i < sitcCodes.Count; i++)
                    {
                        comboConLists.Items.Add(aSitDesc[i].ToString());
                    }
                    comboConLists.SelectedIndex = 0;
                    tString = "SITC like '" + comboConLists.Items[0].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                // NAICS
                case 3:
                    for (i = 0; i < aNaic.Count; i++)
                    {
                        comboConLists.Items.Add(aNaicDesc[i].ToString());
                    }
                    comboConLists.SelectedIndex = 0;
                    tString = "NAICS like '" + comboConLists.Items[0].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                // hitech
                case 4:
                    for (i = 0; i < aHitech.Count; i++)
                    {
                        comboConLists.Items.Add(aHiDesc[i].ToString());
                    }
                    comboConLists.SelectedIndex = 0;
                    tString = "HITECH like '" + comboConLists.Items[0].ToString().Substring(0, 10).Trim() + "%'";
                    break;
            }
            conTable.DefaultView.RowFilter = tString;
        }

        /// <summary>
        /// Re-filters conTable when the user picks a code from the list, using the same
        /// 10-character code recovery as fDispConcord. Index 0 has no case because that category
        /// hides the list, so it falls through to an empty filter.
        /// </summary>
        private void comboConList_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            string tString = "";

            switch (comboConcord.SelectedIndex)
            {
                // end use
                case 1:
                    tString = "END_USE like '" + comboConLists.Items[comboConLists.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                // sitc
                case 2:
                    tString = "SITC like '" + comboConLists.Items[comboConLists.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                // naics
                case 3:
                    tString = "NAICS like '" + comboConLists.Items[comboConLists.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
                // hitech
                case 4:
                    tString = "HITECH like '" + comboConLists.Items[comboConLists.SelectedIndex].ToString().Substring(0, 10).Trim() + "%'";
                    break;
            }
            conTable.DefaultView.RowFilter = tString;
            // When nothing matches, the message is shown and the filter is cleared, so the grid
            // returns to all rows rather than staying empty.
            if (dataGridView1.Rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No data found for this selection!!!", "",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                conTable.DefaultView.RowFilter = "";
            }
        }

        /// <summary>
        /// Rebuilds the category combo for the given file kind. pFile must be one of the four names
        /// handled; otherwise the combo is empty when index 0 is selected.
        /// </summary>
        private void fAddSelSearch(string pFile)
        {
            comboConcord.Items.Clear();
            switch(pFile)
            {
                case "Detail":
                    comboConcord.Items.Add("Commodity");
                    comboConcord.Items.Add("Country");
                    comboConcord.Items.Add("District");
                    break;
                case "Summary":
                    comboConcord.Items.Add("Commodity");
                    break;
                case "Country":
                    comboConcord.Items.Add("Country");
                    break;
                case "District":
                    comboConcord.Items.Add("District");
                    break;
            }
            comboConcord.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the same concordance set through the already open m_sqlConnection; ExecuteReader
        /// needs that connection to be open. This layout names its code columns CODE and uses
        /// DESCRIP_1 and ENDDESC instead. lblSelectedFile is left as it is, and the search box
        /// routes on that label.
        /// </summary>
        private void radioConcord_Click(object sender, System.EventArgs e)
        {
            ShowStatusIndicators("Loading Concordance records. Please stand by...          ");

            string tCode, tDesc, tSQLString;
            System.Data.OleDb.OleDbCommand myCommand1;
            comboConcord.Items.Clear();
            comboConcord.Items.Add("HS Code");
            comboConcord.Items.Add("End-use");
            comboConcord.Items.Add("SITC");
            comboConcord.Items.Add("NAICS");
            comboConcord.Items.Add("hi-tech categories");

            sitcCodes.Clear(); aSitDesc.Clear(); aNaic.Clear(); aNaicDesc.Clear();
            aEnduse.Clear(); aEndDesc.Clear(); aHitech.Clear(); aHiDesc.Clear();
            tSQLString = "select * from sitc";
            myCommand1 = new System.Data.OleDb.OleDbCommand(tSQLString, m_sqlConnection);
            // Each reader is closed before the next one is executed on the same connection.
            System.Data.OleDb.OleDbDataReader myReader = myCommand1.ExecuteReader(System.Data.CommandBehavior.Default);
            while (myReader.Read())
            {
                tCode = myReader["CODE"].ToString().Trim();
                tDesc = myReader["SITCDESC"].ToString().Trim();
                sitcCodes.Add(tCode);
                aSitDesc.Add(tCode + "          " + tDesc);
            }
            myReader.Close();

            tSQLString = "select * from naic";
            myCommand1 = new System.Data.OleDb.OleDbCommand(tSQLString, m_sqlConnection);
            myReader = myCommand1.ExecuteReader(System.Data.CommandBehavior.Default);
            while (myReader.Read())
            {
                tCode = myReader["CODE"].ToString().Trim();
                tDesc = myReader["NAICDESC"].ToString().Trim();
                aNaic.Add(tCode);
                aNaicDesc.Add(tCode + "          " + tDesc);
            }
            myReader.Close();

            tSQLString = "select * from enduse";
            myCommand1 = new System.Data.OleDb.OleDbCommand(tSQLString, m_sqlConnection);
            myReader = myCommand1.ExecuteReader(System.Data.CommandBehavior.Default);
            while (myReader.Read())
            {
                tCode = myReader["CODE"].ToString().Trim();
                tDesc = myReader["ENDDESC"].ToString().Trim();
                aEnduse.Add(tCode);
                aEndDesc.Add(tCode + "          " + tDesc);
            }
            myReader.Close();

            tSQLString = "select * from hitech";
            myCommand1 = new System.Data.OleDb.OleDbCommand(tSQLString, m_sqlConnection);
            myReader = myCommand1.ExecuteReader(System.Data.CommandBehavior.Default);
            while (myReader.Read())
            {
                tCode = myReader["CODE"].ToString().Trim();
                tDesc = myReader["HIDESC"].ToString().Trim();
                aHitech.Add(tCode);
                aHiDesc.Add(tCode + "          " + tDesc);
            }
            myReader.Close();

            // The joins match on each lookup table's CODE column; as in menuItem10_Click they are
            // inner joins, so unmatched concordance rows are dropped.
            System.Data.DataSet tDataset = GetDataSet("Select a.COMMODITY,a.DESCRIP_1,a.DESCRIP_2,a.QUANTITY_1,a.QUANTITY_2,a.SITC, b.SITCDESC," +
                "a.END_USE,c.ENDDESC,a.NAICS,d.NAICDESC,a.HITECH FROM Concord a, Sitc b, Enduse c, Naic d WHERE a.sitc=b.code " +
                "AND a.end_use=c.code AND a.naics=d.code", "Tablename0");
            conTable = tDataset.Tables[0];
            // The description searches name the columns of menuItem10_Click's layout.
            conTable.Columns["DESCRIP_1"].ColumnName = "DESCRIPTN";
            conTable.Columns["ENDDESC"].ColumnName = "EUDESC";
            dataGridView1.DataSource = tDataset.Tables[0].DefaultView;
            HideStatusIndicators();

            menuDisplayRec.Visible = false;
            menuReport.Visible = false;
            menuDetailFile.Visible = false;
            // Set in code, so SelectionChangeCommitted does not fire and no category filter is
            // applied; the grid shows every row.
            comboConcord.SelectedIndex = 0;
            comboConLists.Visible = false;
            combo10.Visible = false;
            comboCommodity.Visible = false;
            textBoxSearch.Visible = true;
            comboConcord.Visible = true;
            menuSearch.Visible = false;
            dataGridView1.Refresh();
        }

        /// <summary>
        /// Routes typed text to a filter on the table named by lblSelectedFile. A leading digit
        /// means a code search, any other first character a name or description search. Blank text
        /// or the placeholder clears the filter. For the summary file, "84" gives COMMODITY like
        /// '84%' and "cotton" gives COMM_DESC like 'cotton%'.
        /// </summary>
        private void textBoxSearch_TextChanged(object sender, System.EventArgs e)
        {
            if (textBoxSearch.Text.Trim().Length > 0 && textBoxSearch.Text.Trim() != "Enter search here.")
            {
                // get the first character
                int tI = "0123456789".IndexOf(textBoxSearch.Text.Trim().Substring(0, 1));
                // Substring(0, 1) cannot fail here because the trimmed length was checked to be
                // above zero. A label not listed in the switch leaves every filter unchanged.
                if (tI > -1)
                {
                    switch (lblSelectedFile.Text)
                    {
                        case "Concordance File":
                            fConcordCodeSelected();
                            break;
                        case "Summary File":
                            cTable.DefaultView.RowFilter = "COMMODITY like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                            break;
                        case "District File":
                            distTable.DefaultView.RowFilter = "DISTRICT like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                            break;
                        case "Country File":
                            ctyTable.DefaultView.RowFilter = "CTY_CODE like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                            break;
                    }
                }

                // Add else clause - easily search by desc
                else
                {
                    switch (lblSelectedFile.Text)
                    {
                        // Concordance description searches match anywhere in the text ('%text%'),
                        // while the other files' name searches match only at the start.
                        case "Concordance File":
                            fConcordDescSelected();
                            break;
                        case "Summary File":
                            cTable.DefaultView.RowFilter = "COMM_DESC like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                            break;
                        case "District File":
                            distTable.DefaultView.RowFilter = "DIST_NAME like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                            break;
                        case "Country File":
                            ctyTable.DefaultView.RowFilter = "CTY_NAME like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                            break;
                    }
                }
            }
            else
            {
                fResetAllRecs();
            }
        }

        /// <summary>
        /// Makes user text literal inside a RowFilter LIKE pattern. The wildcards * and %, and the
        /// brackets themselves, are wrapped in brackets, and a single quote is doubled so the
        /// string literal does not end early. "50%" becomes "50[%]" and "O'Neil" becomes "O''Neil".
        /// Null or empty input is returned unchanged.
        /// </summary>
        private static string fEscapeFilter(string pValue)
        {
            if (string.IsNullOrEmpty(pValue))
                return pValue;
            System.Text.StringBuilder tBuilder = new System.Text.StringBuilder();
            foreach (char tChar in pValue)
            {
                if (tChar == '*' || tChar == '%' || tChar == '[' || tChar == ']')
                    tBuilder.Append('[').Append(tChar).Append(']');
                else if (tChar == '\'')
                    tBuilder.Append("''");
                else
                    tBuilder.Append(tChar);
            }
            return tBuilder.ToString();
        }

        /// <summary>
        /// Clears the filter on just the table that matches the current label; any other label
        /// changes nothing.
        /// </summary>
        private void fResetAllRecs()
        {
            if (lblSelectedFile.Text == "Concordance File")
            conTable.DefaultView.RowFilter = "";
            else if (lblSelectedFile.Text == "Summary File")
                cTable.DefaultView.RowFilter = "";
            else if (lblSelectedFile.Text == "District File")
                distTable.DefaultView.RowFilter = "";
            else if (lblSelectedFile.Text == "Country File")
                ctyTable.DefaultView.RowFilter = "";
        }

        /// <summary>
        /// Prefix search on the code column of the chosen category; the indexes follow the loaders'
        /// item order. With no category selected (-1), no filter is set.
        /// </summary>
        private void fConcordCodeSelected()
        {
            switch (comboConcord.SelectedIndex)
            {
                case 0:
                    conTable.DefaultView.RowFilter = "COMMODITY like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
                case 1:
                    conTable.DefaultView.RowFilter = "END_USE like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
                case 2:
                    conTable.DefaultView.RowFilter = "SITC like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
                case 3:
                    conTable.DefaultView.RowFilter = "NAICS like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
                case 4:
                    conTable.DefaultView.RowFilter = "HITECH like '" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
            }
        }

        /// <summary>
        /// Substring search on the description column of the chosen category.
        /// </summary>
        private void fConcordDescSelected()
        {
            switch (comboConcord.SelectedIndex)
            {
                // commodity
                case 0:
                    conTable.DefaultView.RowFilter = "DESCRIPTN like '%" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
                // end use
                case 1:
                    conTable.DefaultView.RowFilter = "EUDESC like '%" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
                // sitc
                case 2:
                    conTable.DefaultView.RowFilter = "SITCDESC like '%" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
                // naics
                case 3:
                    conTable.DefaultView.RowFilter = "NAICDESC like '%" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
                // hitech
                case 4:
                    conTable.DefaultView.RowFilter = "DESCRIPTN like '%" + fEscapeFilter(textBoxSearch.Text.Trim()) + "%'";
                    break;
            }
        }

        private void textBoxSearch_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any click empties the box, which fires TextChanged with blank text and so clears the
            // active filter before the user types.
            textBoxSearch.Text = "";
            btnResetSearch.Visible = true;
        }

        private void btnResetSearch_Click(object sender, System.EventArgs e)
        {
            // Restoring the placeholder fires TextChanged, which treats it like blank text and
            // shows all records again.
            textBoxSearch.Text = "Enter search here.";
        }

        // Exit
        private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Close is followed by Application.Exit, so the application ends even if other forms
            // are still open.
            this.Close();
            System.Windows.Forms.Application.Exit();
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            // Passes the 2-character prefix of the current row's commodity code to
            // fCallSaveRecord; 581 and 587 take 4 and 6 characters, and 593 takes the whole code.
            // For "8471300100" these give "84", "8471" and "847130". The code must be at least
            // that long, and a current row must exist.
            string tComm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Substring(0, 2);
            fCallSaveRecord(tComm);
        }

        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            string tComm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Substring(0, 4);
            fCallSaveRecord(tComm);
        }

        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            string tComm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString().Substring(0, 6);
            fCallSaveRecord(tComm);
        }

        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            string tComm = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString();
            fCallSaveRecord(tComm);
        }

        // print
        private void menuPrint_Click(object sender, System.EventArgs e)
        {
            // The two checks are independent, so if both the text document and the browser are
            // visible, both are printed.
            if (txtDocument.Visible)
            {
                System.Windows.Forms.PrintDialog printDlg = new System.Windows.Forms.PrintDialog();
                printDlg.Document = pdoc;

                if (printDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    pdoc.Print();
                }
            }

            if (webBrowser1.Visible)
            {
                webBrowser1.ShowPageSetupDialog();
                webBrowser1.ShowPrintDialog();
            }
        }

        // menu save
        private void menuSaveAs_Click(object sender, System.EventArgs e)
        {
            string filename = "";
            sdlgFile.DefaultExt = "txt";
            sdlgFile.AddExtension = true;
            // The offered types depend on the visible view: grid alone, browser (with a CSV choice
            // only for labels beginning "Report"), or neither.
            if (dataGridView1.Visible == true && webBrowser1.Visible == false)
            {
                sdlgFile.Filter = "Excel File (*.csv)|*.csv|HTML File (*.html)|*.html|TXT File (*.txt)|*.txt|TXT File (*.xml)|*.xml|All files|*.*"; 
            }
            else
                if (webBrowser1.Visible == true)
                {
                    // Substring(0, 6) requires the label to have at least six characters.
                    if (lblSelectedFile.Text.Substring(0, 6) == "Report")
                        sdlgFile.Filter = "Text files (*.html)|*.html|Excel File (*.csv)|*.csv|All files|*.*";
                    else
                        sdlgFile.Filter = "Text files (*.html)|*.html|All files|*.*";
                }
                else
                {
                    sdlgFile.Filter = "Text files (*.txt)|*.txt|All files|*.*";
                }

            if (sdlgFile.ShowDialog() == DialogResult.OK)
            {
                filename = sdlgFile.FileName;
                System.IO.StreamWriter sw = null;
                try
                {
                    sw = System.IO.File.CreateText(filename);
                    // For the grid, FilterIndex is not read here; the writer is passed to
                    // SaveBrowseRecords as is.
                    if (dataGridView1.Visible == true && webBrowser1.Visible == false) // browse files
                    {
                        this.SaveBrowseRecords(sw);
                    }
                    else
                    {
                        // report file
                        if (webBrowser1.Visible)
                        {
                            // Entry 1 is HTML in both browser filter lists, so any other choice,
                            // including "All files", goes through SaveReportAsCSV. When neither
                            // view is visible, the file is created and left empty.
                            if (sdlgFile.FilterIndex == 1)
                            {
                                sw.Write(webBrowser1.DocumentText.ToString());
                            }
                            else
                            {
                                this.SaveReportAsCSV(sw);
                            }
                        }
                    }
                    sw.Flush();
                }
                catch (Exception tExc)
                {
                    System.Windows.Forms.MessageBox.Show("File could not be created or written to." + System.Environment.NewLine +
                    "Please verify that the filename is correct, and that you have write permissions for the desired directory." +
                    System.Environment.NewLine + System.Environment.NewLine + "Exception: " + tExc.Message);
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
            }
        }
    }
}
