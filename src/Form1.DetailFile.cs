/*
 * Loads export detail records into the shared grid table and writes them to CSV or fixed-width
 * text files, and also prints text and drives the report screen. The detail methods use a CodeBase
 * index on REF\EXP_DETL only to find record numbers. They then read the matching records straight
 * from EXP_DETL.TXT at (recNo - 1) * 325 bytes and cut each record into fields using the widths in
 * detl_struct. Country, district and commodity codes are turned into names and units through the
 * parallel lookup lists and combo10. ShowStatusIndicators must run before HideStatusIndicators,
 * because hiding uses the status form that showing creates.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Printing;

namespace Exports
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region User Interface Procedures
        /// <summary>
        /// Fills dTable with detail records for one district and the chosen commodity, then binds
        /// the table to dataGridView1. The DISTCOMM tag is used only to collect file offsets for
        /// the matching records, and the rows themselves are read from the text file. When
        /// strdidSearch is "NO", the commodity comes from comboCommodity; any other value uses
        /// m_commoditySelected.
        /// </summary>
        private void fdetail_district(string pDistCode, string strdidSearch)
        {
            // Byte offsets into EXP_DETL.TXT, one for each matching index record, kept in index
            // order.
            System.Collections.ArrayList aOff = new System.Collections.ArrayList();

            lblSelectedFile.Text = "Detail File              ";

            ShowStatusIndicators("Loading Detail records. Please stand by...");
            String strCodeId;

            System.IO.StreamReader myStreamReader = null;
            int intPos = 0;
            string strline = "";

            int intfldlen;

            // The index and table live under REF on the disc drive, but the text file read later
            // sits at the drive root.
            string strDBFName = mycdrom.Driveletter + "REF\\";
            string strDBFNewName = strDBFName + "EXP_DETL";

            CodeBase.Code4 cb = new CodeBase.Code4();
            // Tables are not opened automatically here; the Data4 constructor below opens the
            // table by name.
            cb.autoOpen = 0;
            try
            {
                String strDistCode = pDistCode;
                CodeBase.Data4 data = new CodeBase.Data4(cb, strDBFNewName);
                CodeBase.Index4 iDistComm = new CodeBase.Index4(data, strDBFNewName);
                CodeBase.Tag4 tDistComm = new CodeBase.Tag4(data, "DISTCOMM");
                // Only the first 10 characters of the combo item or the saved selection form the
                // code, and they are trimmed, so a 4-character code gives a 4-character key part.
                if (strdidSearch == "NO")
                    strCodeId = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim();
                else
                    strCodeId = m_commoditySelected.Substring(0, 10).Trim();

                // The trimmed code length decides how much of each record's COMMODITY field is
                // compared, so a short code matches every longer code that starts with it.
                int intcommlen = strCodeId.Length;

                data.select(tDistComm);
                // The composite key is the district code followed by the commodity code. The code
                // treats a seek result of 0 as a match and any other value as no data.
                int loc = data.seek(strDistCode + strCodeId);
                if (loc == 0)
                {
                    CodeBase.Field4 pDist;
                    CodeBase.Field4 pComm;

                
                    // Walks forward through the tag order from the first match and stops at the
                    // first record whose district or commodity prefix differs. It also stops when
                    // skip returns a nonzero value.
                    while (loc == 0)
                    {
                        pDist = new CodeBase.Field4(data, "DISTRICT");
                        pComm = new CodeBase.Field4(data, "COMMODITY");

                        string sDist = pDist.str();
                        // COMMODITY is cut to the search code's length, so a search for "0101"
                        // matches stored codes such as "0101210000".
                        string sComm = pComm.str().Substring(0, intcommlen); 

                        if (sDist == strDistCode && sComm == strCodeId )
                        {

                            // Record numbers start at 1 and records are 325 bytes apart in the
                            // text file, so record 1 maps to offset 0 and record 4 to offset 975.
                            aOff.Add((data.recNo() - 1) * 325);
                            loc = data.skip();
                        }
                        else
                        {
                            // Setting loc to -1 ends the loop, because it only runs while loc is
                            // 0.
                            loc = -1;
                        }
                
                    }


                    strDBFNewName = mycdrom.Driveletter + "EXP_DETL";
                    FileInfo fileDetl = new FileInfo(strDBFNewName + ".TXT");

                    // The stream is closed after the loop on success. If a later step throws, the
                    // finally block does not close it.
                    FileStream fsDetl = fileDetl.OpenRead();

                    // dTable is cleared only when at least one offset was found, so rows already
                    // on screen stay when nothing matches.
                    if (aOff.Count > 0)
                    {
                        lblSelectedFile.Text = "Detail File";
                        dTable.Clear();
                        Norec = "YES";
                    }

                    for (int j = 0; j < aOff.Count; j++)
                    {

                        // Jumps straight to the record, so records are read in index order rather
                        // than file order.
                        fsDetl.Position = Convert.ToInt64(aOff[j]);

                        // Reads the first 324 bytes of each 325-byte slot. ReadByte returns -1
                        // past the end of the file, and the cast stores that as 255.
                        byte[] b1 = new byte[324];
                        for (int i = 0; i < b1.Length; i++)
                        {
                             b1[i] = (byte)fsDetl.ReadByte();
                        }

      
                        // Decodes with the system's default ANSI code page, so one byte becomes
                        // one character and the field positions below stay aligned to byte
                        // positions.
                        strline = System.Text.Encoding.Default.GetString(b1);

                        DataRow dr = dTable.NewRow();
                        strDistCode = strline.Substring(10, 4);
                        intPos = 0;
                        // Splits the line into detlfld consecutive fixed-width fields, using
                        // detl_struct[fld, 1] as each field's width. For example, widths 2 and 5
                        // give characters 0 to 1 and 2 to 6.
                        for (int fld = 0; fld < detlfld; fld++)
                        {
                            intfldlen = Convert.ToInt32(detl_struct[fld, 1]);
                            dr[fld] = strline.Substring(intPos, intfldlen);
                            intPos = intPos + intfldlen;
                        }

                        int intposidx;

                        // arrCodeCountry and arrDescCountry are parallel lists, so the index of
                        // the code gives its name, which goes into the first extra column after
                        // the file fields.
                        intposidx = arrCodeCountry.IndexOf(dr["CTY_CODE"]);
                        dr[detlfld] = arrDescCountry[intposidx];

                        intposidx = arrCodeDistrict.IndexOf(dr["DISTRICT"].ToString());
                        dr[detlfld + 1] = arrDescDistrict[intposidx];

                        // FindString returns the first combo10 item that starts with the given
                        // text. The same index is used for the description and for both unit
                        // columns in aUnit12.
                        intposidx = combo10.FindString(dr["COMMODITY"].ToString());   

                        // Characters from position 10 onward of the combo item become the
                        // commodity description column.
                        dr[detlfld + 2] = combo10.Items[intposidx].ToString().Substring(10);
                      
                        dr[detlfld + 3] = aUnit12[intposidx, 0].ToString();
                        dr[detlfld + 4] = aUnit12[intposidx, 1].ToString();



              
                        // The extra columns detlfld to detlfld + 4 hold country name, district
                        // name, commodity description and the two units, in that order.
                        dTable.Rows.Add(dr);

                    }
                    fsDetl.Close();
                    // Grid binding, column setup and the menu swap happen only when rows exist;
                    // with none, the grid keeps its previous state.
                    if (dTable.Rows.Count > 0)                    
                    {
                        dataGridView1.DataSource = dTable;
                        dataGridView1.Refresh();
                        fGridViewColumn();
                        // The country label takes the text of lblTotal.
                        lblCountry.Text = lblTotal.Text;
                        menuDetailFile.Visible = false;
                        menuSummaryFile.Visible = true;
                        HideStatusIndicators();
                    }

                    // The total button is shown only while the table holds rows.
                    if (dTable.Rows.Count > 0) btnTotal.Visible = true; else btnTotal.Visible = false;



                }
                else
                {
                    // A failed seek ends here without touching dTable or the grid.
                    HideStatusIndicators();
                    MessageBox.Show("No data found for this selection!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
                }
      
            }
            catch (Exception ex)
            {
                label1.Text = "";
                MessageBox.Show("Detail records could not be loaded." + Environment.NewLine + Environment.NewLine +
                    "Exception: " + ex.Message);
            }

            finally
            {
                // myStreamReader is never assigned in this method, so this branch does not run.
                // The finally block only closes the CodeBase session.
                if (myStreamReader != null)
                {
                    myStreamReader.Close();
                }
                cb.closeAll();
            }

            // Runs after every path, including the catch, so the status window is always hidden
            // before returning.
            HideStatusIndicators();
           
        }

        /// <summary>
        /// Works the same way as fdetail_district, but keys on country code plus commodity through
        /// the CTYCOMM tag and compares the CTY_CODE field. Unlike the district version, it leaves
        /// the detail and summary menus unchanged.
        /// </summary>
        private void fdetail_country(string pCtyCode, string strdidSearch)
        {
            System.Collections.ArrayList aOff = new System.Collections.ArrayList();
            ShowStatusIndicators("Loading Detail records. Please stand by...");
            lblSelectedFile.Text = "Detail File              ";


            String strCodeId;

            System.IO.StreamReader myStreamReader = null;
            int intPos = 0;
            string strline = "";

            string strDBFName = mycdrom.Driveletter + "REF\\";
            string strDBFNewName = strDBFName + "EXP_DETL";

            int intfldlen;

            CodeBase.Code4 cb = new CodeBase.Code4();
            cb.autoOpen = 0;
            try
            {
                String strCtyCode = pCtyCode;
                CodeBase.Data4 data = new CodeBase.Data4(cb, strDBFNewName);
                CodeBase.Index4 iCtyComm = new CodeBase.Index4(data, strDBFNewName);
                // CTYCOMM orders the records by country code followed by commodity code, and the
                // seek key below is built in that order.
                CodeBase.Tag4 tCtyComm = new CodeBase.Tag4(data, "CTYCOMM");

                // Same commodity source rule as the district version: "NO" takes the combo
                // selection, and anything else takes m_commoditySelected.
                if (strdidSearch == "NO")
                    strCodeId = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim();
                else
                    strCodeId = m_commoditySelected.Substring(0, 10).Trim();

                int intcommlen = strCodeId.Length;

                data.select(tCtyComm);
                // A result of 0 means a matching key was found. Any other value shows the "no
                // data" message.
                int loc = data.seek(strCtyCode + strCodeId);

                if (loc == 0)
                {
                    CodeBase.Field4 pCty;
                    CodeBase.Field4 pComm;
 
                    while (loc == 0)
                    {
                        pCty = new CodeBase.Field4(data, "CTY_CODE");
                        pComm = new CodeBase.Field4(data, "COMMODITY");

                        string sCty = pCty.str();
                        // Cuts the stored commodity to the search code's length, so matching is by
                        // prefix.
                        string sComm = pComm.str().Substring(0, intcommlen); 

                        if (sCty == strCtyCode && sComm == strCodeId)
                        {

                            // Record number n becomes byte offset (n - 1) * 325 in EXP_DETL.TXT,
                            // so record 3 starts at 650.
                            aOff.Add((data.recNo() - 1) * 325);
                            loc = data.skip();
                        }
                        else
                        {
                            loc = -1;
                        }
                
                    }

                    // The text file is opened from the drive root, not from the REF folder that
                    // holds the index.
                    strDBFNewName = mycdrom.Driveletter + "EXP_DETL";
                    FileInfo fileDetl = new FileInfo(strDBFNewName + ".TXT");

                    FileStream fsDetl = fileDetl.OpenRead();

                    // The old rows are cleared only once there is at least one record to show.
                    if (aOff.Count > 0)
                    {
                        lblSelectedFile.Text = "Detail File";
                        dTable.Clear();
                        Norec = "YES";
                    }

                    for (int j = 0; j < aOff.Count; j++)
                    {

                        fsDetl.Position = Convert.ToInt64(aOff[j]);

                        byte[] b1 = new byte[324];
                        for (int i = 0; i < b1.Length; i++)
                        {
                            b1[i] = (byte)fsDetl.ReadByte();                      
                        }
                        // Encoding.Default keeps a one-byte-per-character mapping, so the
                        // Substring offsets match the byte layout of the record.
                        strline = System.Text.Encoding.Default.GetString(b1);

                        DataRow dr = dTable.NewRow();
                        strCtyCode = strline.Substring(10,4);
                        intPos = 0;
                        // Cuts the fields in detl_struct order. The running intPos is the sum of
                        // the widths before each field.
                        for (int fld = 0; fld < detlfld; fld++)
                        {
                            intfldlen = Convert.ToInt32(detl_struct[fld, 1]);
                            dr[fld] = strline.Substring(intPos, intfldlen);
                            intPos = intPos + intfldlen;
                        }

                        int intposidx;

                        // The country code's position in arrCodeCountry picks the name from
                        // arrDescCountry at the same index.
                        intposidx = arrCodeCountry.IndexOf(dr["CTY_CODE"]);
                        dr[detlfld] = arrDescCountry[intposidx];

                        intposidx = arrCodeDistrict.IndexOf(dr["DISTRICT"].ToString());
                        dr[detlfld + 1] = arrDescDistrict[intposidx];

                        // combo10 is searched by prefix, and its index also selects the row of
                        // aUnit12 that holds the two units.
                        intposidx = combo10.FindString(dr["COMMODITY"].ToString());
                     

                        dr[detlfld + 2] = combo10.Items[intposidx].ToString().Substring(10);
                        dr[detlfld + 3] = aUnit12[intposidx, 0].ToString();
                        dr[detlfld + 4] = aUnit12[intposidx, 1].ToString();

                        dTable.Rows.Add(dr);

                    }
                    fsDetl.Close();

                    // The grid is rebound only when rows exist, and the country label copies the
                    // total label.
                    if (dTable.Rows.Count > 0)                    
                    {
                        dataGridView1.DataSource = dTable;
                        dataGridView1.Refresh();
                        fGridViewColumn();
                        lblCountry.Text = lblTotal.Text;
                    }

                    // The status window is hidden before the total button is updated, and it is
                    // hidden again at the end of the method.
                    HideStatusIndicators();
                    if (dTable.Rows.Count > 0) btnTotal.Visible = true; else btnTotal.Visible = false;



                }
                else
                {
                    HideStatusIndicators();
                    MessageBox.Show("No data found for this selection!!!", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
                    
                }


            }
            catch (Exception ex)
            {
                label1.Text = "";
                MessageBox.Show("Detail records could not be loaded." + Environment.NewLine + Environment.NewLine +
                    "Exception: " + ex.Message);
            }

            finally
            {
                if (myStreamReader != null)
                {
                    HideStatusIndicators();
                    myStreamReader.Close();
                }
                cb.closeAll();
            }

            HideStatusIndicators();
        }

        /// <summary>
        /// Loads every detail record for one commodity into dTable without binding the grid, for
        /// the report path in fGetReport. It finds the first record for the keys "1"+code and
        /// "2"+code in the COMMODITY tag. It then reads the text file sequentially from each of
        /// those two positions while the records still match.
        /// </summary>
        private void fdetail_summary(string pComm)
        {

            // Clears both the rows and any filter left on the default view, so the report sees
            // every loaded row.
            dTable.Clear();
            dTable.DefaultView.RowFilter = "";

            ShowStatusIndicators("Loading Detail records. Please stand by...");
            
            menuSaveCommodity.Visible = false;

            int intComm;
            // Pads short codes so the Substring(0, 10) below cannot run past the end.
            if (pComm.Length < 10 ) pComm = pComm + "               ";
            // intComm is the length of the code without padding. For example, "0101" padded to
            // "0101" plus 15 spaces gives a first-10 slice of "0101      ", which trims to length
            // 4.
            intComm = pComm.Substring(0, 10).Trim().Length;

            System.Collections.ArrayList aCXTY = new System.Collections.ArrayList();
            aCXTY.Add("*All Countries*");
            // Adds "00" to the shared aCodeCountry list, so each call leaves one more entry in it.
            aCodeCountry.Add("00");

            System.IO.StreamReader myStreamReader = null;
            int intPos = 0;
            string strline;
            string strEXPID;

            DataRow dr;

            int intfldlen;

            string strDBFName = mycdrom.Driveletter + "REF\\";
            string strDBFNewName = strDBFName + "EXP_DETL";

            CodeBase.Code4 cb = new CodeBase.Code4();
            cb.autoOpen = 0;
            CodeBase.Data4 data;
            CodeBase.Index4 iComm;
            CodeBase.Tag4 tComm;
            int nResult;
            int loc; int lc2;
            int intRecPos2;
            int intJumpFile;
            FileInfo file;
            FileStream fs2;
            bool skipdone;

            byte[] b1;
            int intPos2;
            int intposidx;

            try
            {

                #region data field
                // The index is used only to find two starting record numbers. The table is closed
                // right after, and all reading is done from the text file.
                data = new CodeBase.Data4(cb, strDBFNewName);
                iComm = new CodeBase.Index4(data, strDBFNewName);
                tComm = new CodeBase.Tag4(data, "COMMODITY");
                data.select(tComm);
                // nResult is not checked; whether the record at the landing position really
                // matches is decided later by comparing text.
                nResult = data.seek("1" + pComm.Substring(0, intComm));

                // The position after the "1" seek becomes the start of the first pass.
                loc = data.recNo();
                // lc2 is 0 when a "2" key for this commodity exists, and intRecPos2 is where the
                // second pass starts.
                lc2 = data.seek("2" + pComm.Substring(0, intComm));
                intRecPos2 = data.recNo();
                data.close();
                cb.closeAll();


                strDBFNewName = mycdrom.Driveletter + "EXP_DETL";
                file = new FileInfo(strDBFNewName + ".TXT");
                fs2 = file.OpenRead();
                // Converts the record number to a byte offset. For example, loc 10 gives 9 * 325 =
                // 2925.
                intJumpFile = (loc - 1) * 325;

                skipdone = true;
                b1 = new byte[324];
                intPos2 = 0;
                // Pass 0 reads the block that starts at the "1" position, and pass 1 reads the
                // block that starts at the "2" position.
                for (int hh = 0; hh < 2; hh++)
                {
                    // Reads records one after another in file order until one no longer carries
                    // the commodity, so the records in each block must be contiguous in the text
                    // file.
                    while (skipdone)
                    {
                        fs2.Position = intJumpFile;
                        for (int i = 0; i < b1.Length; i++)
                        {
                            b1[i] = (byte)fs2.ReadByte();
                        }

                        strline = System.Text.Encoding.Default.GetString(b1);

                        // The comparison starts at character 1 of the line and takes intComm
                        // characters, matching the key part that follows the one-character "1" or
                        // "2" prefix used in the seeks.
                        strEXPID = strline.Substring(1, intComm);

                        // A matching line is split into fields and enriched the same way as in
                        // fdetail_district, then added to dTable.
                        if (strEXPID == pComm.Substring(0, intComm))
                        {
                            dr = dTable.NewRow();
                            intPos = 0;
                            for (int i = 0; i < detlfld; i++)
                            {
                                intfldlen = Convert.ToInt32(detl_struct[i, 1]);
                                dr[i] = strline.Substring(intPos, intfldlen);
                                intPos = intPos + intfldlen;
                            }

                            intposidx = arrCodeCountry.IndexOf(dr["CTY_CODE"].ToString());
                            dr[detlfld] = arrDescCountry[intposidx];

                            intposidx = arrCodeDistrict.IndexOf(dr["DISTRICT"].ToString());
                            dr[detlfld + 1] = arrDescDistrict[intposidx];

                            intposidx = combo10.FindString(dr["COMMODITY"].ToString());
                            dr[detlfld + 2] = combo10.Items[intposidx].ToString().Substring(10);
                            dr[detlfld + 3] = aUnit12[intposidx, 0].ToString();
                            dr[detlfld + 4] = aUnit12[intposidx, 1].ToString();

                            dTable.Rows.Add(dr);
                            // Yields the rest of the current time slice to other ready threads
                            // after each row.
                            System.Threading.Thread.Sleep(0);

                            intPos2++;

                            // Moves to the next 325-byte slot, so reading continues in file order
                            // rather than index order.
                            intJumpFile = intJumpFile + 325;
                        }

                        else
                        {
                            // At the end of the first block, the read position always moves to the
                            // "2" start. In the second pass, the end of the block just stops the
                            // loop.
                            if (hh == 0 || lc2 == 0)
                            {
                                intJumpFile = (intRecPos2 - 1) * 325;
                            }
                            // Stops the inner loop for this pass. The check after the loop re-arms
                            // it only after pass 0.
                            skipdone = false;
                        }

                    }
                    // Re-enables reading so the second pass runs; after pass 1 the flag stays
                    // false.
                    if (hh == 0)
                        skipdone = true;

                }
                fs2.Close();
                #endregion

            }
            catch (Exception ex)
            {
                label1.Text = "";
                MessageBox.Show("Detail records could not be loaded." + Environment.NewLine + Environment.NewLine +
                    "Exception: " + ex.Message);
            }

            finally
            {
                if (myStreamReader != null)
                {
                    reportStream.Close();
                    myStreamReader.Close();
                }
            }
            HideStatusIndicators();
        }

        /// <summary>
        /// Reads and writes the m_AreaSelected field directly, with no checks.
        /// </summary>
        public string AreaSelected
        {
            set { m_AreaSelected = value; }
            get { return m_AreaSelected; }
        }

        /// <summary>
        /// Asks for a target file and writes detail records into it through fdetail_Commodity. The
        /// dialog's FilterIndex picks the format: 1 (csv) gives quoted CSV, and any other choice,
        /// including "All files", gives fixed-width text.
        /// </summary>
        private void fSaveDetail_Commodity(string pComm, string pCommOrArea)
        {
            string strFilename = "";
            sdlgFile.FileName = "";
            sdlgFile.AddExtension = true;
            // AddExtension with DefaultExt appends ".csv" when the typed name has no extension.
            sdlgFile.DefaultExt = "csv";

            sdlgFile.Filter = "Excel files (*.csv)|*.csv|Text files (*.txt)|*.txt" +
                "|All files (*.*)|*.*";
            if (sdlgFile.ShowDialog() == DialogResult.OK)
            {
                strFilename = sdlgFile.FileName;
                // Try creating a file stream.
                System.IO.StreamWriter myStreamWriter = null;
                try
                {
                    myStreamWriter = System.IO.File.CreateText(strFilename);
                    // pCommOrArea "COMM" exports one commodity. Any other value exports a country
                    // or district code, chosen by the length of pComm.
                    fdetail_Commodity(myStreamWriter, pComm, sdlgFile.FilterIndex, pCommOrArea);
                    myStreamWriter.Flush();

                }
                catch (Exception ex)
                {
                    // File could not be created or written.
                    MessageBox.Show("File could not be created or written to." + Environment.NewLine +
                        "Please verify that the filename is correct, and that you have write permissions for the desired directory." +
                        Environment.NewLine + Environment.NewLine +
                        "Exception: " + ex.Message);
                }
                finally
                {
                    if (myStreamWriter != null)
                    {
                        myStreamWriter.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Writes a header line and then one line per matching detail record to myStreamWriter. The
        /// record order comes from one of three modes: commodity, 4-character country or
        /// other-length district. Each mode sets the index tag, the key prefixes, the slice of the
        /// text line to compare, and whether to follow the file sequentially or the index order.
        /// </summary>
        private void fdetail_Commodity(System.IO.StreamWriter myStreamWriter, string pComm, int pCSVTXT, string pCommOrArea)
        {

            string commfield;
            string pCode;
            // In commodity mode, the full length of pComm is the compare width, so the caller must
            // pass the code without trailing padding.
            int intCommLen = pComm.Length;
            int intLenFld, intBegPos;
            string sKey1 = "";
            string sKey2 = "";
            int k = 1;

            System.IO.StreamReader myStreamReader = null;
            int intPos = 0;

            string strline;
            string strEXPID = "";

            string strDBFName = mycdrom.Driveletter + "REF\\";
            string strDBFNewName = strDBFName + "EXP_DETL";

            pCode = pComm;

            // Commodity mode compares line characters from 1 for the code's length, uses the "1"
            // and "2" seek keys, and makes two passes.
            if (pCommOrArea == "COMM")
            {
                ShowStatusIndicators("Copy detail records to file. Please stand by...");

                commfield = "COMMODITY";
                pCode = pComm.Substring(0, intCommLen);
                // Character 1 is where the code starts in the line, after the one-character prefix
                // that the seek keys also carry.
                intBegPos = 1;
                intLenFld = intCommLen;
                sKey1 = "1";
                sKey2 = "2";
                // k = 2 runs a second pass for the "2" key block. The country and district modes
                // leave k at 1.
                k = 2;
            }
            else if (pComm.Length == 4)
            {
                ShowStatusIndicators("Copy all commodities detail records for a country might take more than a few minutes!!! Please stand by...");

                // Country mode seeks pCode alone on CTYCOMM and compares the 4 characters at
                // offset 11 of each line.
                commfield = "CTYCOMM";
                // Offset 11 with width 4 covers characters 11 to 14 of the line.
                intBegPos = 11;
                intLenFld = 4;
            }
            else
            {
                ShowStatusIndicators("Copy all commodities detail records for a district might take more than a few minutes!!! Please stand by...");

                // District mode compares the 2 characters at offset 15. A district code of any
                // length other than 2 never equals that slice, so only the first record is tested.
                commfield = "DISTCOMM";
                // Offset 15 with width 2 covers characters 15 and 16 of the line.
                intBegPos = 15;
                intLenFld = 2;
            }


            int intfldlen;

            CodeBase.Code4 cb = new CodeBase.Code4();
            cb.autoOpen = 0;
            CodeBase.Data4 data;
            CodeBase.Index4 iComm;
            CodeBase.Tag4 tComm;
            int nResult;
            int loc;
            int lc2;
            int intRecPos2;
            int intJumpFile;
            FileInfo file;
            FileStream fs;
            bool skipdone;

            byte[] b1;
            int cnt;

            try
            {
                data = new CodeBase.Data4(cb, strDBFNewName);
                iComm = new CodeBase.Index4(data, strDBFNewName);
                tComm = new CodeBase.Tag4(data, commfield);
                data.select(tComm);
                // In the country and district modes both keys are empty, so this seek and the one
                // below are for the same bare code.
                nResult = data.seek(sKey1 + pCode);

                loc = data.recNo();
                // lc2 is 0 when the second key exists, and intRecPos2 is the start of the second
                // block in commodity mode.
                lc2 = data.seek(sKey2 + pCode);
                intRecPos2 = data.recNo();

                strDBFNewName = mycdrom.Driveletter + "EXP_DETL";

                file = new FileInfo(strDBFNewName + ".TXT");
                fs = file.OpenRead();

                // For example, loc 5 gives offset 4 * 325 = 1300.
                intJumpFile = (loc - 1) * 325;

                skipdone = true;
                cnt = 0;
                b1 = new byte[324];

                // FilterIndex 1 writes quoted column names and adds the lookup columns right after
                // the field they describe.
                if (pCSVTXT == 1)
                {
                    for (int i = 0; i < detlfld; i++)
                    {
                        myStreamWriter.Write("\"" + detl_struct[i, 0] + "\"" + ",");
                        if (detl_struct[i, 0] == "COMMODITY")
                        {
                            myStreamWriter.Write("\"" + "COMM_DESC" + "\"" + ",");
                            myStreamWriter.Write("\"" + "UNIT_QY1" + "\"" + ",");
                            myStreamWriter.Write("\"" + "UNIT_QY2" + "\"" + ",");
                        }
                        if (detl_struct[i, 0] == "CTY_CODE")
                        {
                            myStreamWriter.Write("\"" + "CTY_NAME" + "\"" + ",");
                        }
                        if (detl_struct[i, 0] == "DISTRICT")
                        {
                            myStreamWriter.Write("\"" + "DIST_NAME" + "\"" + ",");
                        }
                    }

                    myStreamWriter.Write(Environment.NewLine);
                }
                else
                {
                    string xc;
                    for (int i = 0; i < detlfld; i++)
                    {
                        // Takes everything after the first comma of detl_struct[i, 2] as the width
                        // text, so "C,10" is written as NAME(10).
                        xc = detl_struct[i, 2].Substring(detl_struct[i, 2].IndexOf(",") + 1);
                        myStreamWriter.Write(detl_struct[i, 0] + "(" + xc + ")" + ",");
                        if (detl_struct[i, 0] == "COMMODITY")
                        {
                            myStreamWriter.Write("COMM_DESC(50)" + ",");
                            myStreamWriter.Write("UNIT_QY1(3)" + ",");
                            myStreamWriter.Write("UNIT_QY2(3)" + ",");
                        }
                        if (detl_struct[i, 0] == "CTY_CODE")
                        {
                            myStreamWriter.Write("CTY_NAME(30)" + ",");
                        }
                        if (detl_struct[i, 0] == "DISTRICT")
                        {
                            myStreamWriter.Write("DIST_NAME(30)" + ",");
                        }
                    }

                    myStreamWriter.Write(Environment.NewLine);
                }


                // The same two-pass scheme as fdetail_summary; k decides whether the second pass
                // runs.
                skipdone = true;
                for (int hh = 0; hh < k; hh++)
                {
                    while (skipdone == true)
                    {
                        fs.Position = intJumpFile;
                        for (int i = 0; i < b1.Length; i++)
                        {
                            b1[i] = (byte)fs.ReadByte();
                        }

                        strline = System.Text.Encoding.Default.GetString(b1);


                        // Compares exactly intLenFld characters at intBegPos against pComm, so
                        // pComm must have that same length to match.
                        strEXPID = strline.Substring(intBegPos, intLenFld);

                        if (pComm == strEXPID)
                        {

                            string strdistcty;
                            string sPutTxt;
                            intPos = 0;

                            for (int i = 0; i < detlfld; i++)
                            {
                                intfldlen = Convert.ToInt32(detl_struct[i, 1]);
                                strdistcty = strline.Substring(intPos, intfldlen);

                                // In CSV, character-type fields (type "C" in detl_struct[i, 3])
                                // are quoted and get their lookup columns. Other fields are
                                // written trimmed and without quotes.
                                if (pCSVTXT == 1)
                                {
                                    if (detl_struct[i, 3] == "C")
                                    {
                                        if (detl_struct[i, 0] == "COMMODITY")
                                        {
                                            // The commodity code is wrapped in single quotes
                                            // instead of double quotes, and its description and
                                            // both units follow it.
                                            myStreamWriter.Write("'" + strdistcty.Trim() + "',");

                                            int intposidx = combo10.FindString(strdistcty.Trim());
                                            // Here the description starts at character 11 of the
                                            // combo10 item, one position later than in the grid
                                            // loaders, and is trimmed.
                                            myStreamWriter.Write("\"" + combo10.Items[intposidx].ToString().Substring(11).Trim() + "\"" + ",");
                                            myStreamWriter.Write("\"" + aUnit12[intposidx, 0].ToString() + "\"" + ",");
                                            myStreamWriter.Write("\"" + aUnit12[intposidx, 1].ToString() + "\"" + ",");
                                        }
                                        else
                                        {
                                            // Other character fields are trimmed and
                                            // double-quoted. Country and district codes also get
                                            // their names appended below.
                                            myStreamWriter.Write("\"" + strdistcty.Trim() + "\"" + ",");
                                        }
                                        if (detl_struct[i, 0] == "CTY_CODE")
                                        {
                                            int intposidx = arrCodeCountry.IndexOf(strdistcty.Trim());
                                            myStreamWriter.Write("\"" + arrDescCountry[intposidx].ToString().Trim() + "\"" + ",");
                                        }
                                        if (detl_struct[i, 0] == "DISTRICT")
                                        {
                                            int intposidx = arrCodeDistrict.IndexOf(strdistcty.Trim());
                                            myStreamWriter.Write("\"" + arrDescDistrict[intposidx].ToString().Trim() + "\"" + ",");
                                        }
                                    }
                                    else
                                        myStreamWriter.Write(strdistcty.Trim() + ",");
                                }
                                else
                                {
                                    // Text output writes each field untrimmed, so every line keeps
                                    // the same column positions as the source record.
                                    myStreamWriter.Write(strdistcty);

                                    if (detl_struct[i, 0] == "COMMODITY")
                                    {
                                        int intposidx = combo10.FindString(strdistcty.Trim());
                                        // Pads with spaces and then cuts to 50 characters, so the
                                        // description always fills the COMM_DESC(50) width
                                        // declared in the header.
                                        sPutTxt = combo10.Items[intposidx].ToString().Substring(11) + "                                                                               ";
                                        // Writes exactly 50 characters of description to match the
                                        // header width.
                                        myStreamWriter.Write(sPutTxt.Substring(0, 50));
                                        myStreamWriter.Write(aUnit12[intposidx, 0].ToString());
                                        myStreamWriter.Write(aUnit12[intposidx, 1].ToString());
                                    }
                                    if (detl_struct[i, 0] == "CTY_CODE")
                                    {
                                        int intposidx = arrCodeCountry.IndexOf(strdistcty.Trim());
                                        // Country and district names are padded and cut to 30
                                        // characters, matching the CTY_NAME(30) and DIST_NAME(30)
                                        // header widths.
                                        sPutTxt = arrDescCountry[intposidx].ToString() + "                                           ";
                                        myStreamWriter.Write(sPutTxt.Substring(0, 30));
                                    }
                                    if (detl_struct[i, 0] == "DISTRICT")
                                    {
                                        int intposidx = arrCodeDistrict.IndexOf(strdistcty.Trim());
                                        sPutTxt = arrDescDistrict[intposidx].ToString() + "                                           ";
                                        myStreamWriter.Write(sPutTxt.Substring(0, 30));
                                    }
                                }

                                intPos = intPos + intfldlen;

                            }

                            cnt++;

                            // Commodity mode reads the next slot in the file. The other modes
                            // follow the index order, so records for one country or district need
                            // not be next to each other in the file.
                            if (pCommOrArea == "COMM")
                            {
                                intJumpFile = intJumpFile + 325;
                            }
                            else
                            {
                                // Moves to the next record in tag order and converts its record
                                // number to a byte offset.
                                data.skip();
                                loc = data.recNo();
                                intJumpFile = (loc - 1) * 325;
                            }

                            myStreamWriter.Write(Environment.NewLine);

                        }
                        else
                        {
                            // After the first block, the position jumps to the "2" start. In
                            // single-pass modes this has no effect, because the loop ends.
                            if (hh == 0 || lc2 == 0)
                            {
                                intJumpFile = (intRecPos2 - 1) * 325;
                            }
                            skipdone = false;
                        }

                    }

                    // Re-arms reading for the second pass only.
                    if (hh == 0) skipdone = true;

                }
                // On success the text stream and the CodeBase session are closed here. The writer
                // is left open for the caller to flush and close.
                fs.Close();
                data.close();
                cb.closeAll();

            }

            catch
            {
                label1.Text = "";
                // The caller reports the failure, so a cut-off file is not taken as complete.
                HideStatusIndicators();
                throw;
            }

            finally
            {
                if (myStreamReader != null)
                {
                    reportStream.Close();
                    myStreamReader.Close();
                    myStreamWriter.Close();
                }

            }

            HideStatusIndicators();
        }

        //Print Detail file
        private void pdoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // A 7-point monospaced font keeps the columns of the text aligned on paper.
            Font prtFont = new Font("Courier New", 7);
            // The printable area is the paper size minus the margins, measured in hundredths of an
            // inch.
            int intHeight = pdoc.DefaultPageSettings.PaperSize.Height - pdoc.DefaultPageSettings.Margins.Top - pdoc.DefaultPageSettings.Margins.Bottom;
            int intWidth = pdoc.DefaultPageSettings.PaperSize.Width - pdoc.DefaultPageSettings.Margins.Left - pdoc.DefaultPageSettings.Margins.Right;

            int x = pdoc.DefaultPageSettings.Margins.Left;
            int y = pdoc.DefaultPageSettings.Margins.Top;

            // PaperSize keeps portrait dimensions, so in landscape the height and width are
            // swapped.
            if (pdoc.DefaultPageSettings.Landscape)
            {
                int intTemp;
                intTemp = intHeight ;
                intHeight = intWidth;
                intWidth = intTemp;
            }

            int intnL = intHeight / prtFont.Height + 2;

            int intCharactersOnPage;
            int intLinesOnPage;

            // In "Disp" print mode the font is swapped for 8 point. The first font is disposed
            // first.
            if (OptPrt == "Disp")  
            {
                prtFont.Dispose();
                prtFont = new Font("Courier New", 8);
            }
            RectangleF prtRect = new RectangleF(x, y, intWidth, intHeight);

            // LineLimit keeps a partly fitting last line off the page, so the character count
            // measured below covers only whole lines.
            StringFormat stringFormat = new StringFormat(StringFormatFlags.LineLimit);

            // Measures how many characters, starting from intCurrentChar, fit in the page
            // rectangle. That count is where the next page begins.
            e.Graphics.MeasureString(txtDocument.Text.Substring(intCurrentChar), prtFont, new SizeF(intWidth, intHeight), stringFormat, out intCharactersOnPage, out intLinesOnPage);

            e.Graphics.DrawString(txtDocument.Text.Substring(intCurrentChar), prtFont, Brushes.Black, prtRect, stringFormat);

            // intCurrentChar is kept between PrintPage events, so each page continues where the
            // one before ended.
            intCurrentChar += intCharactersOnPage;
            prtFont.Dispose();
            stringFormat.Dispose();

            // Asks for another page until all of txtDocument has been printed.
            if (intCurrentChar < txtDocument.Text.Length)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                // Resets the position so the next print job starts at the first character again.
                intCurrentChar = 0;
            }
        }

        #endregion

        #region Procedures
        private void ShowStatusIndicators(string strMsg)
        {
            // A new status window is created on each call, and the one before it is let go.
            if (fStatus != null) fStatus.Dispose();
            fStatus = new frmStatus();
            fStatus.Show(strMsg);
        }

        /// <summary>
        /// Uses fStatus, so ShowStatusIndicators must have run at least once before this is called.
        /// </summary>
        private void HideStatusIndicators()
        {
            // The status form is only hidden, not disposed; the next ShowStatusIndicators call
            // disposes it.
            fStatus.Hide();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Switches the form to report view: hides the area and browse controls, builds the report
        /// through fGetReport, and shows the return button.
        /// </summary>
        private void fCallReport()
        {
            lblArea.Visible = false;

            fGetReport();

            comboArea.Visible = false;

            menuReport.Visible = false;
            menuSearch.Visible = false;
            menuDisplayRec.Visible = false;
            menuDetailFile.Visible = false;
            btnReturn.Visible = true;
        }

        /// <summary>
        /// Gets the data for the report on the grid's current row and fills comboArea with the
        /// distinct country codes. It then calls fCallReportEX545 with 2 when any row has DF '2',
        /// and 1 otherwise.
        /// </summary>
        private void fGetReport()
        {
            lblCategory.Visible = false;
            menuPrint.Visible = true;
            menuSaveAs.Visible = true;

            comboChoice.Visible = false;
            comboArea.Visible = false;

            // From the summary grid, the details are loaded fresh with fdetail_summary. From any
            // other view, dTable already holds the detail rows, and only the units are looked up
            // in cTable.
            if (lblSelectedFile.Text.Trim() == "Summary File")
            {
                // The commodity code of the current summary row is what fdetail_summary pads and
                // searches for.
                string strCommodity = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString();

                // aCommodity entries are the code, three spaces and the trimmed description, so
                // the lookup string is built in that same format to select the matching combo10
                // item.
                combo10.SelectedIndex = aCommodity.IndexOf(dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "   " + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMM_DESC"].Value.ToString().Trim());
                Unit1 = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["UNIT_QY1"].Value.ToString();
                Unit2 = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["UNIT_QY2"].Value.ToString();
                // Reloads dTable with both key blocks for this commodity before the count and the
                // area list are built from it.
                fdetail_summary(strCommodity);

                DataRow[] Cntrow = new DataRow[1];
                // Rows with DF '2' show that the second block exists. cnt is then turned into the
                // value 1 or 2 that is passed to fCallReportEX545.
                Cntrow = dTable.Select("DF='2'");
                int cnt = Cntrow.Length;

                if (cnt != 0) cnt = 2; else cnt = 1;

                string aArea;
                aArea = "";
                comboArea.Items.Clear();
                // aArea collects the codes added so far, separated by spaces. A code is added only
                // when IndexOf finds no occurrence of it in that string.
                for (int i = 0; i < dTable.Rows.Count; i++)
                {
                    if (aArea.IndexOf(dTable.Rows[i]["CTY_CODE"].ToString().Trim()) == -1)
                    {
                        comboArea.Items.Add(dTable.Rows[i]["CTY_CODE"].ToString().Trim());
                        aArea = aArea + dTable.Rows[i]["CTY_CODE"].ToString().Trim() + " ";
                    }
                }
                comboArea.Sorted = true;

                comboCommodity.Visible = false;
                comboCommodity.Enabled = false;
                combo10.Enabled = true;
                combo10.Visible = true;
                btnTotal.Visible = false;

                // fCallReportEX545 is called only after comboArea and the units are set.
                fCallReportEX545(cnt);
            }
            else
            {
                // From the detail grid the rows are already in dTable, so nothing is reloaded.
                combo10.Visible = true;
                combo10.Enabled = true;
                DataRow[] foundRow = new DataRow[1];
                // Takes the units from the first cTable row with the same commodity code; the code
                // is placed inside quotes in the filter expression.
                foundRow = cTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() + "'");

                Unit1 = foundRow[0]["UNIT_QY1"].ToString();
                Unit2 = foundRow[0]["UNIT_QY2"].ToString();

                string aArea;
                aArea = "";
                comboArea.Items.Clear();
                DataRow[] Cntrow = new DataRow[1];
                // The same DF '2' check as the summary branch decides whether cnt is 2 or 1.
                Cntrow = dTable.Select("DF='2'");
                int cnt = Cntrow.Length;

                if (cnt != 0) cnt = 2; else cnt = 1;

                for (int i = 0; i < dTable.Rows.Count; i++)
                {
                    if (aArea.IndexOf(dTable.Rows[i]["CTY_CODE"].ToString().Trim()) == -1)
                    {
                        comboArea.Items.Add(dTable.Rows[i]["CTY_CODE"].ToString().Trim());
                        aArea = aArea + dTable.Rows[i]["CTY_CODE"].ToString().Trim() + " ";
                    }
                }
                comboArea.Sorted = true;

                comboCommodity.Visible = false;
                comboCommodity.Enabled = false;
                combo10.Enabled = true;
                combo10.Visible = true;
                btnTotal.Visible = false;
                fCallReportEX545(cnt);
            }

            // Hides the status window that fdetail_summary opened and brings back the browse and
            // search menus.
            HideStatusIndicators();
            menuRetBrowse.Visible = true;
            menuSearch.Visible = true;
        }
        #endregion

    }
}
