/*
 * Controls which menus, combo boxes and labels are visible on a form for browsing export data,
 * switching among summary, detail, concordance, country and record-display modes. Label texts,
 * above all lblSelectedFile, lblCountry and lblTotal, serve as mode flags that later handlers read
 * back. The grid's DataSource is compared by reference with the lookup tables to decide where a
 * return leads. Picking a view in comboChoice fills comboArea with "NAME (CODE)" entries from the
 * country or district table. Selecting an area reads that area's commodity codes from an indexed
 * CodeBase table, adds descriptions and headings, and passes the chosen code to the detail loader.
 */
using System.Windows.Forms;

namespace Exports
{
 public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// The component container is released only when disposing is true. On the finalizer path
        /// it is skipped, but the base call still runs in both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
		{ if( disposing && components != null )
			 { components.Dispose(); }
			 base.Dispose(disposing);
		}
		/// <summary>
		/// Applies one of five mode layouts, chosen by the string. lblCategory is hidden first, and
		/// only the Detail case shows it again. Controls a case does not touch keep whatever state
		/// the previous mode left, so the final layout depends on the order of calls. An unknown
		/// string changes nothing beyond hiding lblCategory.
		/// </summary>
		private void fToolboxSetup(string pSelectedFunction)
        { lblCategory.Visible= false; 
            switch (pSelectedFunction)
            { case "Summary":
                    menuSummaryFile.Visible = false;
                    // This label text is the mode marker that the Display case and the return
                    // handlers compare against, so its spelling must stay exactly as written.
                    lblSelectedFile.Text = "Summary File";
                    menuDetailFile.Visible= true;
                    menuDisplayRec.Visible= true;
                    menuReport.Visible = true;
                    menuSearch.Visible= true;
                    combo10.Enabled= false;
                    combo10.Visible= false;
                    comboCommodity.Visible= true;
                    comboCommodity.Enabled= true;
                    menuSaveCommodity.Visible= true;
                    webBrowser1.Visible= false;
                    // The run of spaces is longer than 12 characters, so a later Substring(0, 12)
                    // on lblTotal in comboChoice_SelectedValueChanged still has enough characters
                    // to read.
                    lblTotal.Text = "                          ";
                    menuPrint.Visible= false;
                    btnResetSearch.Visible= false;
                    textBoxSearch.Visible= false;
                    comboConcord.Visible= false;
                    comboArea.Visible= false;
                    menuRetBrowse.Visible= false;
                    menuSaveAs.Visible= false;
                    menuSaveCommodity.Visible= true;
                    menuReport.Visible = true;
                    break;
                case "Detail":
                    menuDetailFile.Visible= false;
                    menuSummaryFile.Visible= true;
                    menuDisplayRec.Visible= true;
                    menuSearch.Visible= true;
                    webBrowser1.Visible= false;
                    menuPrint.Visible= false;
                    btnResetSearch.Visible= false;
                    menuRetBrowse.Visible= false;
                    textBoxSearch.Visible= false;
                    comboConcord.Visible= false;
                    menuSaveAs.Visible= false;
                    comboChoice.Visible= true;
                    menuSaveCommodity.Visible= true;
                    menuSaveCommodity.Visible= true;
                    lblCategory.Visible= true;
                    break;
                case "Concord": 
                    menuDisplayRec.Visible= false;
                    comboArea.Visible= false;
                    comboChoice.Visible = false;
                    menuReport.Visible = false;
                    menuDetailFile.Visible= false;
                    // Setting SelectedIndex to 0 needs comboConcord to hold at least one item, or
                    // it throws. It also raises the combo's selection-change events before the box
                    // is shown.
                    comboConcord.SelectedIndex= 0;
                    comboConLists.Visible= false;
                    combo10.Visible = false;
		            combo10.Enabled= false;
                    comboCommodity.Visible = false;
                    comboCommodity.Enabled= false;
                    textBoxSearch.Visible= true;
                    menuSaveCommodity.Visible= false;
                    comboConcord.Visible= true;
                    menuSearch.Visible= false;
                    menuRetBrowse.Visible= false;
                    // Forces the grid to repaint after the surrounding controls change visibility.
                    dataGridView1.Refresh();
                    comboArea.Visible = false;
                    btnSelectArea.Visible= false;
                    webBrowser1.Visible= false;
                    menuSummaryFile.Visible= true;
                    break;
                case "Country":
                    comboConcord.Visible= false;                   
                    comboArea.Visible = false;
                    menuDetailFile.Visible= false;
                    menuDisplayRec.Visible= true;
                    textBoxSearch.Visible= false;
                    btnResetSearch.Visible= false;
                    menuReport.Visible = false;
                    comboConLists.Visible= false;
                    webBrowser1.Visible= false;
                    menuSaveCommodity.Visible= false;
                    menuSearch.Visible= false;
                    menuRetBrowse.Visible= false;
                    menuSummaryFile.Visible= true;
                    lblSelectedDigit.Text= "";
                    btnTotal.Visible = false;
                    menuSummaryFile.Visible = true;
                    comboCommodity.Visible = false;
                    comboArea.Visible = false;
                    btnSelectArea.Visible= false ;
                    comboChoice.Visible = false;
                    menuRetBrowse.Visible= false;
                    menuDisplayRec.Visible= true; 
                    break;
                // Record-display mode shows the print, save-as and return-to-browse menus, and
                // hides the menus that switch between summary and detail files.
                case "Display": 
                    btnSelectArea.Visible= false ;
                    menuDisplayRec.Visible= false;
                    btnTotal.Visible = false; 
                    menuSearch.Visible= false;
                    menuPrint.Visible= true;
                    menuSaveCommodity.Visible= false;
                    menuDetailFile.Visible= false;
                    menuSummaryFile.Visible= false;
                    menuRetBrowse.Visible= true;
                    menuSaveAs.Visible= true;
                    comboCommodity.Visible= false;
                    if (!menuSaveCommodity.Visible) menuReport.Visible= false;
                    // This is a prefix test on the first 11 characters, so the label must be at
                    // least that long. The 10-digit list is turned back on only in Detail mode
                    // when comboChoice is at index 0, which is its 10-digit commodity view.
                    if (lblSelectedFile.Text.Substring(0,11) == "Detail File")  
                    { if (comboChoice.SelectedIndex == 0) 
                        { combo10.Visible= true;
                            combo10.Enabled= true ;
                        }
                    }break;
                }
        }
        /// <summary>
        /// The button and the return menu share fbtnReturn_menuReturn, so both restore the same
        /// state.
        /// </summary>
        private void btnReturn_Click(object sender, System.EventArgs e)
        { fbtnReturn_menuReturn();
        }
        /// <summary>
        /// fRetBrowseClick runs first, and the branch below then restores controls for the file
        /// kind named in lblSelectedFile. "Summary File" and "District File" are compared without
        /// trimming, while the other names are trimmed first. A label that matches none of them
        /// leaves things as fRetBrowseClick set them.
        /// </summary>
        private void fbtnReturn_menuReturn()
        { btnReturn.Visible= false;
            fRetBrowseClick();
            if (lblSelectedFile.Text.Trim() == "Detail File")
            { lblCategory.Text= "Select commodity by";
                // Indexes 1 and 2 of comboChoice are the country and district views, so the area
                // picker comes back and the report menu stays hidden. Index 0 restores the report
                // menu instead.
                if (comboChoice.SelectedIndex > 0)
                { menuReport.Visible= false;
                lblArea.Visible = true;
                    btnSelectArea.Visible = true; 
                }
                else menuReport.Visible = true;   
            }    
            else  if (lblSelectedFile.Text == "Summary File") menuReport.Visible = true;  
                else 
                    if (lblSelectedFile.Text.Trim() == "Country File" || lblSelectedFile.Text == "District File")
                    {  comboArea.Visible= false;
                    combo10.Visible= false;
                    comboCommodity.Visible= false;     
                    menuDisplayRec.Visible = true;
                    menuReport.Visible = false;  
                    }
                    else if (lblSelectedFile.Text.Trim() == "Concordance File")
                      {
                        comboChoice.Visible= false;
                        comboArea.Visible= true;
                        btnSelectArea.Visible= false;
                        // A concordance file returns by re-running the summary load. After that,
                        // any concordance sub-list still on screen is hidden and disabled.
                        fSummaryBtnClick(); 

                            if (comboConLists.Visible)
                            {
                              comboConLists.Visible = false;
                              comboConLists.Enabled = false;
                            } 
                      }  
                        
            }
        /// <summary>
        /// The check uses reference equality. Only when the grid shows one of the three lookup
        /// tables does the handler reload the underlying data file, choosing summary or detail from
        /// mSummDetl. Any other grid source goes back through fRetBrowseClick.
        /// </summary>
        private void btnReturnToFile_Click(object sender, System.EventArgs e)
        { if (dataGridView1.DataSource == conTable || dataGridView1.DataSource ==  ctyTable || dataGridView1.DataSource == distTable)
            { if (mSummDetl == "Summary File") 
                { comboChoice.Visible = false;
                    comboArea.Visible = true;
                    btnSelectArea.Visible = false;
                    fSummaryBtnClick();
                    lblCategory.Visible= false;
                }
                else 
                { dataGridView1.DataSource = dTable;
                    comboChoice.Visible = true;
                    comboArea.Visible = true;
                    btnSelectArea.Visible = true;
                    combo10.Visible = true;
                    fDetailBtnClick();
                    lblCategory.Visible= true;
                }
            }
            else  fRetBrowseClick();
            btnReturn.Visible= false;	
            if (dataGridView1.DataSource == dTable)
            { lblCategory.Visible= true;
                lblCategory.Text = "Select commodity by";
            }
            // The report menu is shown at the end of every path, including the branches that had
            // hidden it.
            menuReport.Visible = true;
        }
        /// <summary>
        /// This also fires when code sets SelectedIndex. If index 0 is not the 10-digit entry, the
        /// box jumps to the country or district view based on lblTotal's first 12 characters, and
        /// the handler then runs again for the new index. Example: with lblTotal "Imports from X",
        /// index 0 becomes 1 and the country list is built.
        /// </summary>
        private void comboChoice_SelectedValueChanged(object sender, System.EventArgs e)
        { switch (comboChoice.SelectedIndex)
            { case 0: if (comboChoice.Items[0].ToString() == "10-digit Commodity")
                    { comboArea.Items.Clear();
                        btnTotal.Visible = false;
                    }
                           else if (lblTotal.Text.Substring(0, 12) == "Imports from") comboChoice.SelectedIndex = 1;
                           else  comboChoice.SelectedIndex = 2;
                break;
                  case 1: if (!comboCommodity.Visible)
                     { comboCommodity.Visible= true;
                           // Index 1 needs comboCommodity to hold at least two items.
                           comboCommodity.SelectedIndex = 1;
                     }
                    comboArea.Visible = true;
                    comboArea.Items.Clear();
                    // Each entry is built as "NAME (CODE)", and later code recovers the code by
                    // parsing after the last "(". After Sorted is set, list order follows the
                    // names rather than the table rows, so positions cannot be mapped back to
                    // table rows.
                    for (int i = 0; i < ctyTable.Rows.Count; i++)
                        comboArea.Items.Add(ctyTable.Rows[i]["CTY_NAME"].ToString().Trim() + " (" + ctyTable.Rows[i]["CTY_CODE"].ToString() + ")");
                    comboArea.Sorted = true;
                    btnTotal.Visible = false;
                    menuReport.Visible = false;
                    // This sets prompt text in the combo's edit area until the user picks an
                    // entry.
                    comboArea.Text = "Select a country";
                    break;
                  case 2:  if (!comboCommodity.Visible)
                     { comboCommodity.SelectedIndex = 1;
                         comboCommodity.Visible= true;
                     }
                    comboArea.Visible = true;
                    comboArea.Items.Clear();
                    for (int i = 0; i < distTable.Rows.Count; i++)
                        comboArea.Items.Add(distTable.Rows[i]["DIST_NAME"].ToString().Trim() + " (" + distTable.Rows[i]["DISTRICT"].ToString() + ")");
                    comboArea.Sorted = true;
                    menuReport.Visible = false;
                    menuReport.Visible = false;
                    comboArea.Text = "Select a district";
                    break;
                }    
            }
        /// <summary>
        /// Unlike SelectedValueChanged, this fires only for user picks. It also toggles the area
        /// button and label, and at index 0 it loads the first 10-digit commodity.
        /// </summary>
        private void comboChoice_SelectionChangeCommitted(object sender, System.EventArgs e)
        { string pSelected;
            switch (comboChoice.SelectedIndex)
            { case 0: 
                    if (comboChoice.Items[0].ToString() == "10-digit Commodity")
                    { lblArea.Visible = false;
                        comboArea.Items.Clear();
                        btnSelectArea.Visible = false; 
                        combo10.Visible= true;
                        combo10.Enabled= true; 
                        comboCommodity.Visible= false; comboCommodity.Enabled= false;
                        combo10.SelectedIndex = 0;
                        // The first 10 characters of the combo10 item are taken as the commodity
                        // code, so every item must be at least 10 characters long.
                        pSelected = combo10.Items[combo10.SelectedIndex].ToString().Substring(0, 10);
                        fComm10DetailChanged(pSelected);
                        // A single blank entry is left in comboArea while it is hidden.
                        comboArea.Items.Add("  ");
                        comboArea.Visible = false;
                        btnTotal.Visible = false;
                    }
                    else if(lblCountry.Text.Length > 12)
                    { if (lblCountry.Text.Substring(0,12) == "Imports from") comboChoice.SelectedIndex = 1;
                        else comboChoice.SelectedIndex = 2;
                    }
                    break;
                // The country view builds the same "NAME (CODE)" list as the value-changed
                // handler, and it also shows the select button and enables the commodity list.
                case 1: btnSelectArea.Visible = true;
                    lblArea.Visible = true;
                    if (!comboCommodity.Visible)
                    { comboCommodity.Visible= true;
                        comboCommodity.SelectedIndex = 1;
                    }
                    comboArea.Visible= true;
                    comboArea.Items.Clear();
                    for (int i = 0; i < ctyTable.Rows.Count; i++)
                        comboArea.Items.Add(ctyTable.Rows[i]["CTY_NAME"].ToString().Trim() + " (" + ctyTable.Rows[i]["CTY_CODE"].ToString() + ")");
                    comboArea.Sorted = true;
                    menuReport.Visible = false;
                    menuReport.Visible = false;
                    comboCommodity.Visible= true; comboCommodity.Enabled= true;
                    break;
                case 2: btnSelectArea.Visible = true;
                    lblArea.Visible = true;
                    if (!comboCommodity.Visible)
                    { comboCommodity.SelectedIndex = 1;
                        comboCommodity.Visible = true;
                    }
                    comboArea.Visible = true;
                    comboArea.Items.Clear();
                    for (int i = 0; i < distTable.Rows.Count; i++)
                        comboArea.Items.Add(distTable.Rows[i]["DIST_NAME"].ToString().Trim() + " (" + distTable.Rows[i]["DISTRICT"].ToString() + ")");
                    comboArea.Sorted = true;
                    menuReport.Visible = false;
                    comboCommodity.Visible = true; comboCommodity.Enabled= true;
                    break;
                }    
            }
        /// <summary>
        /// FindString returns the first item starting with the typed text, or -1 if none does. A
        /// miss falls back to the first item, which needs a non-empty list.
        /// </summary>
        private void comboArea_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        { if (e.KeyCode == System.Windows.Forms.Keys.Return)
                { int iresult = comboArea.FindString(comboArea.Text);  
                    if (iresult > -1)
                    { comboArea.SelectedIndex= iresult;
                        HideStatusIndicators();
                        comboArea.Focus();
                    }
                    else
                    { comboArea.SelectedIndex= 0;
                        comboArea.Focus();
                    }    
                }
            }
        private void btnSelectArea_Click(object sender, System.EventArgs e)
        {   fbtnSelectArea();
        }
        /// <summary>
        /// Loads data only in Detail File mode with an area selected. In the country or district
        /// view, the commodity list is rebuilt for that area before a code is read. The code comes
        /// from comboCommodity when it is visible and from combo10 otherwise, and is then passed to
        /// fDetail. The controls are reset to the commodity view afterwards, whether or not
        /// anything loaded.
        /// </summary>
        private void fbtnSelectArea()
        {   aUcommodity.Clear();
            if (comboArea.SelectedIndex > -1)
            { 
                if (lblSelectedFile.Text.Substring(0,11) == "Detail File")
                { string pCommodity ;
                    if (comboCommodity.Visible) 
                    { if (comboChoice.SelectedIndex > 0)
                        { ShowStatusIndicators("Loading all commodities for "+
                                comboArea.Items[comboArea.SelectedIndex].ToString().Trim()+". Please stand by...");
                            aUcommodity.Clear();
                            aUcommodity = fGetUniqueComm();
                            // ArrayList.Sort puts each space-padded heading just before the longer
                            // codes that start with it. For example, "01" comes before "0101",
                            // which comes before "010121", which comes before "0101210000",
                            // because a space sorts before a digit.
                            aUcommodity.Sort();
                          HideStatusIndicators();
                             comboCommodity.DataSource = aUcommodity;
                        }
                        // The first 10 characters of a list entry are the code column. For heading
                        // entries, trimming leaves the shorter code: "01" padded to 12 characters
                        // gives "01        ", which trims to "01".
                        pCommodity = comboCommodity.Items[comboCommodity.SelectedIndex].ToString().Substring(0, 10).Trim();
                    }
                    else pCommodity = combo10.Items[combo10.SelectedIndex].ToString().Trim(); 
                    fDetail(pCommodity, "NO");
                    // When fDetail leaves the grid hidden, the total is displayed only if Norec
                    // equals "YES". In both cases the total button is hidden.
                    if (!dataGridView1.Visible && Norec == "YES") 
                    { fDispTotal("NO"); 
                        btnTotal.Visible = false;
                    }
                    else if (!dataGridView1.Visible && Norec != "YES")
                            btnTotal.Visible = false;
                }
                 HideStatusIndicators();
            }   
            combo10.Visible = false; combo10.Enabled = false;
            lblSelectedDesc.Visible = false;
            lblSummCom.Visible = false;
            comboCommodity.Visible = true; comboCommodity.Enabled = true;
            comboArea.Focus();
        }
        /// <summary>
        /// Opens the EXP_DETL table in the REF folder under mycdrom.Driveletter. It seeks the
        /// selected area's code on the country or district tag and collects COMMODITY from each
        /// following record whose area field still matches. It then appends each code's description
        /// from cTable and adds 2-, 4- and 6-digit heading entries from HSTable. The returned list
        /// is unsorted, with the commodity entries first and the headings after them.
        /// </summary>
        public System.Collections.ArrayList fGetUniqueComm()
        { System.Collections.ArrayList aNo_List = new System.Collections.ArrayList();
            System.IO.StreamReader sr=null;
            string fn = mycdrom.Driveletter + "REF\\";
            string fn1 = fn + "EXP_DETL";
            // Area items are built as "NAME (CODE)", so the code starts right after the last "(".
            // Country codes are read as 4 characters and district codes as 2; for example, "Name
            // (1234)" gives "1234".
            int j = comboArea.Items[comboArea.SelectedIndex].ToString().LastIndexOf("(");
            string pSel1, pIndex, pField;
            if (comboChoice.SelectedIndex == 1)
            { pSel1= comboArea.Items[comboArea.SelectedIndex].ToString().Substring(j + 1, 4);
                pIndex = "UCOUNTRY";
                pField = "CTY_CODE";
            }
            else
            { pSel1 = comboArea.Items[comboArea.SelectedIndex].ToString().Substring(j + 1, 2);
                pIndex = "UDISTRICT";
                pField = "DISTRICT";
            }
            CodeBase.Code4 code4 = new CodeBase.Code4();
            // Automatic opening is turned off, so the index file with the same base name is opened
            // explicitly on the next lines before a tag is selected.
            code4.autoOpen = 0;
            try
            {   CodeBase.Data4 data4 = new CodeBase.Data4(code4, fn1);
                CodeBase.Index4 indx4 = new CodeBase.Index4(data4, fn1);
                CodeBase.Tag4 tag4 = new CodeBase.Tag4(data4, pIndex);
                data4.select(tag4);
                // A result of 0 starts the scan. The loop continues while skip also returns 0, and
                // it sets -1 to stop at the first record whose area field differs. Example:
                // seeking "1234" collects the run of records with code "1234" in tag order.
                int rec_no = data4.seek(pSel1);
                if (rec_no == 0)
                {      while (rec_no == 0)
                    {
                        CodeBase.Field4 c4Field = new CodeBase.Field4(data4, pField);
                        // This is an exact string comparison, so the stored field must equal the
                        // 4- or 2-character code with no extra padding.
                        if (c4Field.str() == pSel1)
                        {
                            CodeBase.Field4 f4Field = new CodeBase.Field4(data4, "COMMODITY");
                            aNo_List.Add(f4Field.str());
                            rec_no = data4.skip();
                        }
                        else
                            rec_no = -1;
                    }                  
                }
                else
                {  HideStatusIndicators();
                    // When the seek fails, the list stays empty, the loops below do nothing, and
                    // an empty list is returned.
                    System.Windows.Forms.MessageBox.Show("No Commodity found for this selected area!!!", "",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                }
             
            }
            catch (System.Exception ex)
            { label1.Text = "";
                HideStatusIndicators();
                MessageBox.Show("Commodities could not be loaded." + System.Environment.NewLine + System.Environment.NewLine +
                    "Exception: " + ex.Message);
            }
            finally
            {if (sr != null)
                { HideStatusIndicators();
                    sr.Close();
                }
                // closeAll runs on both success and failure, releasing every file opened through
                // code4.
                code4.closeAll();
            }
            for (int i = 0; i < aNo_List.Count; i++)
            {  System.Data.DataRow[] dr = cTable.Select("COMMODITY='" + aNo_List[i].ToString() + "'");
                aNo_List[i] = aNo_List[i] + "   " + dr[0]["COMM_DESC"].ToString();
            }        
            string comm4, commdesc, comm2, comm6;
            System.Collections.ArrayList aHeadingCodes = new System.Collections.ArrayList();
            // The count is taken before the loop, so heading entries appended during the loop are
            // not themselves treated as commodities.
            int iLength = aNo_List.Count;
            for (int i = 0; i < iLength; i++)
            {
                comm2 = aNo_List[i].ToString().Substring(0, 2);
                comm4 = aNo_List[i].ToString().Substring(0, 4);
                comm6 = aNo_List[i].ToString().Substring(0, 6);
                // aHeadingCodes holds the trimmed heading codes already added, so each 2-, 4- or
                // 6-digit heading appears once however many commodities share it.
                if (aHeadingCodes.IndexOf(comm2) == -1)
                {System.Data.DataRow[] drHeading = HSTable.Select("COMMODITY='" + comm2 + "'");
                    // Padding to 12 characters puts every heading code in a fixed-width column.
                    // Example: "01" becomes "01" followed by 10 spaces, then three more spaces and
                    // the HSTable description.
                    comm2 = comm2 + "           ";
                    commdesc = comm2.Substring(0, 12) + "   " + drHeading[0]["DESCRIPTN"].ToString();
                    aNo_List.Add(commdesc);
                    // The trimmed code is stored so that the IndexOf checks compare it with the
                    // unpadded substrings.
                    aHeadingCodes.Add(comm2.Trim());
                }
                if (aHeadingCodes.IndexOf(comm4) == -1)
                {System.Data.DataRow[] drHeading = HSTable.Select("COMMODITY='" + comm4 + "'");
                    comm4 = comm4 + "           ";
                    commdesc = comm4.Substring(0, 12) + "   " + drHeading[0]["DESCRIPTN"].ToString();
                    aNo_List.Add(commdesc);
                    aHeadingCodes.Add(comm4.Trim());
                }

                if (aHeadingCodes.IndexOf(comm6) == -1)
                {System.Data.DataRow[] drHeading = HSTable.Select("COMMODITY='" + comm6 + "'");
                    comm6 = comm6 + "           ";
                    commdesc = comm6.Substring(0, 12) + "   " + drHeading[0]["DESCRIPTN"].ToString();
                    aNo_List.Add(commdesc);
                    aHeadingCodes.Add(comm6.Trim());
                }
            }
            return aNo_List;
        }
        /// <summary>
        /// Enter only returns focus to comboChoice. Any key other than the arrow, Tab, PageUp and
        /// PageDown keys hides the area list and its button.
        /// </summary>
        private void comboChoice_PreviewKeyDownHideArea(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        { if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {  comboChoice.Focus();
            }
            else if (e.KeyCode != System.Windows.Forms.Keys.Down && e.KeyCode != System.Windows.Forms.Keys.Up &&
                    e.KeyCode != System.Windows.Forms.Keys.Tab && e.KeyCode != System.Windows.Forms.Keys.Next &&
                    e.KeyCode != System.Windows.Forms.Keys.Prior && e.KeyCode != System.Windows.Forms.Keys.Right &&
                    e.KeyCode != System.Windows.Forms.Keys.Left)
            { comboChoice.Refresh();
                comboArea.Visible = false;
                btnSelectArea.Visible = false;
            }
        }
        /// <summary>
        /// Enter runs a prefix search. A match commits the selection through the same routine as a
        /// mouse pick, while a miss shows a message and resets to the first item.
        /// </summary>
        private void combo10_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            { int iresult = combo10.FindString(combo10.Text);
                if (iresult > -1)
                { combo10.SelectedIndex = iresult;        
                    fcombo10_SelectionChangeCommitted();
                }
                else
                { System.Windows.Forms.MessageBox.Show("No match found!!!", "",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                    combo10.SelectedIndex = 0;
                }
                combo10.Focus();
            }
        }
        /// <summary>
        /// Same as the combo10 handler, except that a miss resets to index 1, which needs at least
        /// two items.
        /// </summary>
        private void comboCommodity_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        { if (e.KeyCode == System.Windows.Forms.Keys.Return)
            { int iresult = comboCommodity.FindString(comboCommodity.Text);
                if (iresult > -1)
                { comboCommodity.SelectedIndex = iresult;        
                    fcomboCommoditySelectChange();
                }
                else
                { System.Windows.Forms.MessageBox.Show("No match found!!!", "",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                    comboCommodity.SelectedIndex = 1;
                }
                comboCommodity.Focus();
            }
        }
        /// <summary>
        /// Form4 is shown modally with the country and district tables. Afterwards, if
        /// m_AreaSelected is non-empty, the code between its last "(" and the next ")" is
        /// extracted. Example: "Name (1234)" gives "1234", which is passed on as an area code.
        /// </summary>
        private void menuItem6_Click(object sender, System.EventArgs e)
        {  frmDwnLoad = new Form4(ctyTable, distTable);
            frmDwnLoad.ShowDialog(this);
            if (m_AreaSelected.Trim().Length > 0)
            { int j = m_AreaSelected.LastIndexOf("(");
                string pCode = m_AreaSelected.Substring(j + 1);
                pCode = pCode.Substring(0, pCode.IndexOf(")"));
                fAllCommForArea(pCode);
            }
        }
        private void fAllCommForArea(string pCode)
        {    fSaveDetail_Commodity(pCode, "Area");
        }
        private void comboChoice_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {  if (e.KeyCode == System.Windows.Forms.Keys.Return)
            { comboChoice.Text = "Select an item";
                comboChoice.Refresh();
            }
        }
        /// <summary>
        /// The branch depends on what comboCTYDIST is bound to. Without a data source, its items
        /// are fixed-width text holding a country name in the first 30 characters and the district
        /// name after them, and the record is found in dTable together with the grid's current
        /// commodity. When it is bound to a lookup table, SelectedValue is the area code.
        /// </summary>
        private void fcomboCTYDIST_SelectionChangeCommitted()
        { string pSel1, pSel2;
            System.Data.DataRow[] pDatarow;
            if (comboCTYDIST.DataSource == null)
            {
                pSel1 = comboCTYDIST.Items[comboCTYDIST.SelectedIndex].ToString().Substring(0, 30).Trim();
                pSel2 = comboCTYDIST.Items[comboCTYDIST.SelectedIndex].ToString().Substring(30).Trim();
                pDatarow = dTable.Select("COMMODITY='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["COMMODITY"].Value.ToString() +
                                            "' and CTY_NAME='" + pSel1.Replace("'", "''") + "' and DIST_NAME='" + pSel2.Replace("'", "''") + "'");
                DisplayRecord("NO", datafilename, lblSelectedComm.Text.Trim(), pDatarow, "Grid");
            }
            else if (comboCTYDIST.DataSource == ctyTable)
            { detailOn = "CTY";
                Unit1 = "";
                Unit2 = "";
                lblSummCom.Text = "";
                pDatarow = ctyTable.Select("CTY_CODE = '" + comboCTYDIST.SelectedValue.ToString() + "'");
                // The "Exports to" text lets comboChoice's 12-character prefix test tell this view
                // apart from "Imports from".
                lblCountry.Text = "Exports to " + pDatarow[0]["CTY_NAME"].ToString().Trim();
                DisplayRecordCTYDIST("NO", "CTY", "", pDatarow);
                comboCommodity.Visible = false;
                menuReport.Visible = false;
                combo10.Visible = false;
            }
            else if (comboCTYDIST.DataSource == distTable)
            { detailOn = "DIST";
                Unit1 = "";
                Unit2 = "";
                lblSummCom.Text = "";
                pDatarow = distTable.Select("DISTRICT = '" + comboCTYDIST.SelectedValue.ToString() + "'");
                lblCountry.Text = "Exports to " + pDatarow[0]["DIST_NAME"].ToString().Trim();
                DisplayRecordCTYDIST("NO", "DIST", "", pDatarow);
                comboCommodity.Visible = false;
                menuReport.Visible = false;
                combo10.Visible = false;
            }
        }
        /// <summary>
        /// Enter selects the first item that starts with the typed text, falling back to the first
        /// item when there is no match.
        /// </summary>
        private void comboCTYDIST_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            { int iresult = comboCTYDIST.FindString(comboCTYDIST.Text);
                if (iresult > -1)
                { comboCTYDIST.SelectedIndex = iresult;
                    HideStatusIndicators();
                    comboCTYDIST.Focus();
                }
                else
                { comboCTYDIST.SelectedIndex= 0;        
                      comboCTYDIST.Focus();
                }
            }
        }
        /// <summary>
        /// Builds the download caption from the current file label, so the caption names the file
        /// that is open when the menu is clicked.
        /// </summary>
        private void mnuFile_Click(object sender, System.EventArgs e)
        {   menuSaveCommodity.Text = "Download " + this.lblSelectedFile.Text.Trim();
        }
        private void comboCTYDIST_SelectionChangeCommitted(object sender, System.EventArgs e)
        {   fcomboCTYDIST_SelectionChangeCommitted();
        }
        /// <summary>
        /// Select fires when the menu item is highlighted, so the caption is also refreshed when
        /// the menu is reached by keyboard.
        /// </summary>
        private void mnuFile_Select(object sender, System.EventArgs e)
        {   menuSaveCommodity.Text = "Download " + this.lblSelectedFile.Text.Trim();
        }  
          private void menuopenFile_Click(object sender, System.EventArgs e)
        {
        }
    }
}
