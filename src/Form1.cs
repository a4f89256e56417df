/*
 * Loads fixed-width export text files into DataTables, shows them in a grid, and switches controls
 * when a grid row is double-clicked. Form1_Load finds the data folder and stores it in
 * mycdrom.Driveletter, which every loader puts before its file names. For each data file,
 * fLoadArrays reads the matching .STR layout from the REF folder and leaves the field count and
 * total width in mfld and mtotlen, which the caller copies before the next call. fLoadData then
 * cuts each data line into columns by those widths, so layouts must be read before fLoadCountry,
 * fLoadDistrict and SetUpDataGridView build their columns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Drawing.Printing;

namespace Exports
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private PrintDocument pdoc = new PrintDocument();
		private System.Windows.Forms.Label label1;
		string datafilename = "";
		private System.Windows.Forms.RichTextBox richTextBox_Summ;
		protected System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.Label lblCountry;
		FileStream reportStream;
		private System.Windows.Forms.Label lblSelectedFile;
		private System.Windows.Forms.Label lblSelectedDigit;
		private System.Windows.Forms.Label lblSummComm;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.SaveFileDialog sdlgFile;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.Button btnTotal;
		private System.Windows.Forms.Label lblSelectedDesc;
		private System.Windows.Forms.Label lblTotal;
		private System.Windows.Forms.ComboBox comboCommodity;
		private System.Windows.Forms.ComboBox combo10;
		private System.Windows.Forms.TextBox txtDocument;
		private System.Windows.Forms.ComboBox comboConcord;
		private System.Windows.Forms.TextBox textBoxSearch;
		private System.Windows.Forms.Button btnResetSearch;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem menuSaveCommodity;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuopenFile;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuPrint;
		private System.Windows.Forms.MenuItem menuSaveAs;
		private System.Windows.Forms.MenuItem mnuExit;
		/// <summary>
		/// Layout tables filled by fLoadArrays; each used row holds the field name, its width,
		/// "offset,width" and the character at position 10 of the layout line.
		/// </summary>
		string[,] com_struct;
		string[,] detl_struct;
		string[,] cty_struct;
		string[,] dist_struct;
		private System.Data.OleDb.OleDbConnection m_sqlConnection = null;

		string detailOn;
		int filecounter=0;
		string Unit1;
		string Unit2;
		/// <summary>
		/// Field count and summed width of each layout, copied from mfld and mtotlen right after
		/// the matching fLoadArrays call.
		/// </summary>
		int comfld;
		int comtot;
		int detlfld;
		int detltot;
		int ctyfld;
		int ctytot;
		int distfld;
		int disttot;
		private System.Windows.Forms.MenuItem menuSearch;
		private System.Data.DataTable cTable = new DataTable ("CommFile");
		private System.Data.DataTable dTable =new DataTable ("DetailFile");
		private System.Data.DataTable ctyTable=new DataTable ("CountryFile");
		private System.Data.DataTable distTable=new DataTable ("DistrictFile");
		private System.Data.DataTable conTable =new DataTable ("ConcordFile");
		private System.Data.DataTable sitcTable = new DataTable ();
		private System.Data.DataTable enduseTable = new DataTable ();
		private System.Data.DataTable hitechTable = new DataTable ();
		private System.Data.DataTable naicsTable = new DataTable ();
		private System.Data.DataTable HSTable =new DataTable ("HSFile");
		private System.Collections.ArrayList arrCountry = new ArrayList();
		private System.Data.DataSet dsRet =new DataSet();
		private System.Data.DataSet dsSit = new DataSet();
		private System.Data.DataSet dsNaic = new DataSet();
		private System.Data.DataSet dsEnd = new DataSet();

		DataTable SelectedFile = new System.Data.DataTable();
		cdromdrive mycdrom=new cdromdrive();
		private System.Windows.Forms.MenuItem menuDetailFile;
		private System.Windows.Forms.MenuItem menuSummaryFile;
		private System.Windows.Forms.MenuItem menuDisplayRec;
		private System.Windows.Forms.MenuItem menuRetBrowse;
		private System.Windows.Forms.MenuItem menuReport;
		private System.Windows.Forms.Button btnReturn;
		private System.Windows.Forms.ComboBox comboArea;
		private System.Windows.Forms.Label lblSelectedComm;
		private System.Windows.Forms.Label lblSummCom;
		private System.Windows.Forms.Label lblCategory;
		protected System.Windows.Forms.ComboBox comboConLists;
		string mCommodity="";
		string mDesc="";
		System.Collections.ArrayList aCommodity = new System.Collections.ArrayList();
		private System.Windows.Forms.WebBrowser webBrowser1;
		/// <summary>
		/// Set by fPrepareDetailRec to "CTY", "DIST", "NO" or "YES" from the browse choice and the
		/// grid shown.
		/// </summary>
		string brwnCTYDIST="NO";
		private System.Windows.Forms.ComboBox comboChoice;
		/// <summary>
		/// Commodity combo source: "All Commodities" first, then one code-plus-description entry
		/// per HSDESC.TXT line, so it runs one ahead of HSTable rows.
		/// </summary>
		System.Collections.ArrayList hsList=new System.Collections.ArrayList();
		System.Collections.ArrayList aUcommodity = new System.Collections.ArrayList();
		System.Collections.ArrayList aHitech = new System.Collections.ArrayList();
		System.Collections.ArrayList aHiDesc = new System.Collections.ArrayList();
		System.Collections.ArrayList aEnduse = new System.Collections.ArrayList();
		System.Collections.ArrayList aEndDesc = new System.Collections.ArrayList();
		System.Collections.ArrayList sitcCodes = new System.Collections.ArrayList();
		System.Collections.ArrayList aSitDesc = new System.Collections.ArrayList();
		System.Collections.ArrayList aNaic = new System.Collections.ArrayList();
		System.Collections.ArrayList aNaicDesc = new System.Collections.ArrayList();
		System.Collections.ArrayList aHigh  = new System.Collections.ArrayList();
		System.Collections.ArrayList aHighDesc = new System.Collections.ArrayList();
		
		System.Collections.ArrayList aCountry = new System.Collections.ArrayList();
		System.Collections.ArrayList aCodeCountry =new System.Collections.ArrayList();
		System.Collections.ArrayList arrCodeCountry = new System.Collections.ArrayList();
		System.Collections.ArrayList arrDescCountry = new System.Collections.ArrayList();
		System.Collections.ArrayList arrCodeDistrict =new System.Collections.ArrayList();
		string mSummDetl="Summary File";
		
		System.Collections.ArrayList arrDescDistrict = new System.Collections.ArrayList();
		string Norec="NO";
		System.Collections.ArrayList aDistrict = new System.Collections.ArrayList();
		System.Collections.ArrayList aCodeDistrict = new System.Collections.ArrayList();
		

		private System.Windows.Forms.Button btnSelectArea;
		private System.Windows.Forms.ComboBox comboCTYDIST;
		private System.Windows.Forms.Label lblArea;
		string m_commoditySelected="";
		string m_PathSelected="";
		/// <summary>
		/// Output slots of fLoadArrays, overwritten on every call.
		/// </summary>
		int mfld=0;
		string OptPrt;
		string m_AreaSelected;
		/// <summary>
		/// One row per cTable row, holding UNIT_QY1 and UNIT_QY2 at the same index as aCommodity
		/// and combo10 items.
		/// </summary>
		string[,] aUnit12;
		
		int mtotlen=0;
		private static int intCurrentChar;
		frmStatus fStatus;
		Form2 frmSearch;
		Form3 frmDataPath;
		Form4 frmDwnLoad;
		private System.ComponentModel.IContainer components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		private void Form1_Load(object sender, System.EventArgs e)
		{
			string  mycapture="";
			lblSelectedFile.Text="                                    ";
			string openFile="true";
			lblArea.Visible =false;
			menuRetBrowse.Visible=false;
			menuSummaryFile.Visible =false;
			datafilename="summary";
			
			// The relative name resolves against the current working directory, so a data set
			// beside the working directory skips the path dialog.
			System.IO.FileInfo myFile = new System.IO.FileInfo("EXP_COMM.TXT");
			if (myFile.Exists)
			{
				// The trailing backslash matters because every loader appends file names straight
				// onto Driveletter.
				mycdrom.Driveletter = myFile.Directory.ToString() +"\\";
				openFile="false";
			}
			else
			{
				frmDataPath = new Form3();       
				frmDataPath.ShowDialog(this);
				frmDataPath.Close();
				// The dialog's result is read from m_PathSelected, which PathSelected exposes; an
				// empty value means no folder was chosen.
				mycdrom.Driveletter =m_PathSelected;
				
				// Repeats until a non-empty path gives "false" or the user chooses to quit, which
				// gives "Exit"; answering No shows the path dialog again.
				while(openFile=="true")
				{
					if (m_PathSelected=="")
					{
						DialogResult result =   MessageBox.Show ("Do you want to quit?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
						if(result==DialogResult.Yes)
						{
							// Closing is posted to run after Load: Mono tears the window down under
							// a Load that closes it, and then throws.
							BeginInvoke(new MethodInvoker(Close));
							frmDataPath.Dispose();
							BeginInvoke(new MethodInvoker(Application.Exit));
							openFile="Exit";
						}
						else
						{
							frmDataPath = new Form3();       
							frmDataPath.ShowDialog(this);
							mycdrom.Driveletter =m_PathSelected;
							frmDataPath.Dispose();
					
						}
					} else  openFile = "false";

				}
			}
			if ((openFile != "Exit")|| (openFile == "false")	)
			{
				System.IO.StreamReader myStreamReader = null;	
				try
				{
					string mfilename,mline;
					mfilename= mycdrom.Driveletter + "EXP_COMM.TXT" ;
					myStreamReader = System.IO.File.OpenText(mfilename);
					mline = myStreamReader.ReadLine();
					// The first line of EXP_COMM.TXT carries the period: characters 71-72 are the
					// month code and 67-70 the year. A missing file or short line lands in the
					// catch and leaves the title empty.
					this.Text = "U.S. Exports of Merchandise - " + fGetMonth(mline.Substring(71,2)) + " " + mline.Substring(67,4);
					mycapture = "Loading " + this.Text + " data. Please stand by...";
					ShowStatusIndicators(mycapture);
				}
				catch
				{
					this.Text ="";
				}
				finally
				{
					if (myStreamReader != null)
					{
						myStreamReader.Close();
					}
				}
				// Layout files live in a REF subfolder of the data folder; unlike the data loads,
				// these opens have no try, so a missing .STR file throws out of Load.
				string tempPath = mycdrom.Driveletter + "REF\\";
				
				string mfileref;
				mfileref = tempPath + "EXP_COMM.STR" ;
				
				myStreamReader = System.IO.File.OpenText(mfileref);
				com_struct = fLoadArrays(myStreamReader);
				comfld=mfld;
				comtot=mtotlen;

				mfileref = tempPath + "EXP_DETL.STR" ;
				myStreamReader = System.IO.File.OpenText(mfileref);
				detl_struct = fLoadArrays(myStreamReader);
				detlfld=mfld;
				detltot=mtotlen;

				mfileref = tempPath + "EXP_CTY.STR" ;
				myStreamReader = System.IO.File.OpenText(mfileref);
				cty_struct = fLoadArrays(myStreamReader);
				ctyfld=mfld;
				ctytot=mtotlen;

				mfileref = tempPath + "EXP_DIST.STR" ;
				myStreamReader = System.IO.File.OpenText(mfileref);
				dist_struct = fLoadArrays(myStreamReader);
				distfld=mfld;
				disttot=mtotlen;

				webBrowser1.Visible = false;
				
				comboArea.Visible = false;
				menuPrint.Visible=false;
				// Country and district tables are loaded before the grid so their code and name
				// lists exist when rows are browsed.
				fLoadCountry();
				fLoadDistrict();
				fLoadHSDESC();
				combo10.Visible=false;
				combo10.Enabled=false;
				fAddSelSearch("Summary");
				SetUpDataGridView ();
				menuReport.Visible=true;
			
				fToolboxSetup("Summary");
			
				// Relies on EXP_COMM.STR defining COMMODITY, COMM_DESC, UNIT_QY1 and UNIT_QY2; a
				// missing name makes the indexer throw.
				aUnit12 = new string[cTable.Rows.Count,2];
				for (int i=0;i<cTable.Rows.Count;i++)
				{
					// Code and trimmed description joined by three spaces; aCommodity[i] matches
					// combo10 item i and aUnit12 row i.
					aCommodity.Add (cTable.Rows [i]["COMMODITY"].ToString()+"   "+cTable.Rows[i]["COMM_DESC"].ToString().Trim());
					combo10.Items.Add ( aCommodity[i].ToString());
					aUnit12[i,0] = cTable.Rows [i]["UNIT_QY1"].ToString();
					aUnit12[i,1] = cTable.Rows [i]["UNIT_QY2"].ToString();
				}

				comboChoice.Items.Clear();
				comboChoice.Items.Add  ("10-digit Commodity");	
				comboChoice.Items.Add  ("Commodity by Country");
				comboChoice.Items.Add  ("Commodity by District");	
			
				HideStatusIndicators();
				combo10.Visible=false;
				combo10.Enabled=false;
				menuReport.Visible=true;
				comboCommodity.Visible=true;
				comboCommodity.Enabled=true;

				this.AccessibleDescription ="For menu file, click ALT + F.";
				
				fGridViewSUMM();

			}
		}

		private void fGridViewSUMM()
		{
			dataGridView1.DefaultCellStyle.Alignment =DataGridViewContentAlignment.BottomRight;
			dataGridView1.Refresh();
		}

		/// <summary>
		/// Reads a layout file whose lines give a name in columns 0-9, one character in column 10
		/// and a width in columns 12-14. Offsets accumulate, so widths 10 then 50 give the second
		/// field "10,50". Up to 100 fields fit; the count and total width go to mfld and mtotlen,
		/// and the reader is closed before returning.
		/// </summary>
		public string [,] fLoadArrays(System.IO.StreamReader myStreamReader)
		{
			string [,] tmp_struct;
			int stFld=0;
			int totLen=0;
			int txtPos=0;
			tmp_struct = new string [100,4]; 
			string mfldnames,mfields,endstr;
			bool eofstate = true;
			mfields = myStreamReader.ReadLine();

			// Each pass handles the line already read and checks Peek before reading the next, so
			// the last line is still processed once Peek reports the end.
			while(eofstate)
			{	
				if (myStreamReader.Peek() < 0) eofstate = false;
				mfldnames = mfields.Substring(0,10).Trim();
			   tmp_struct[stFld,0]=mfldnames;
				endstr = mfields.Substring(12,3).Trim();
				// A width that is not a number makes Convert.ToInt32 throw, ending the load.
				totLen = totLen + System.Convert.ToInt32(endstr);
				tmp_struct[stFld,1] = endstr;
				tmp_struct[stFld,2] = txtPos.ToString() + "," + endstr ;
				tmp_struct[stFld,3] = mfields.Substring(10,1).Trim();
				txtPos =  txtPos + System.Convert.ToInt32(endstr);
				stFld++;
				mfields = myStreamReader.ReadLine();
			}
			mfld=stFld;
			mtotlen=totLen;
			myStreamReader.Close();
			return tmp_struct ;
		}
		/// <summary>
		/// Builds HSTable with COMMODITY and DESCRIPTN columns from HSDESC.TXT and binds hsList to
		/// comboCommodity. Each line needs at least 106 characters: a 6-character code and a
		/// 100-character description.
		/// </summary>
		private void fLoadHSDESC()
		{
			System.Data.DataColumn c0 = new DataColumn(@"COMMODITY", typeof(string));
			HSTable.Columns.Add(c0);	
			System.Data.DataColumn c1 = new DataColumn(@"DESCRIPTN", typeof(string));
			HSTable.Columns.Add(c1);	


			string mfieldname = mycdrom.Driveletter  + "HSDESC.TXT";
			System.IO.StreamReader myStreamReader2 = System.IO.File.OpenText(mfieldname);
			string mCommodity;
			string mline = myStreamReader2.ReadLine();
			hsList.Add("All Commodities");
			string mDesc;

			System.Data.DataRow pRow2;
			while (!(myStreamReader2.Peek() < 0))
			{
				pRow2 = HSTable.NewRow();

				mCommodity = mline.Substring(0,6).Trim();
				// Pads the trimmed code to 12 characters, so a code "0101" becomes "0101" plus
				// eight spaces, lining descriptions up in the combo.
				mCommodity  = mCommodity + "                         ";
				mCommodity = mCommodity.Substring(0,12);
				pRow2[0] = mCommodity;

				mDesc = mline.Substring(6,100);
				pRow2[1] = mDesc;
				HSTable.Rows.Add(pRow2); 

				hsList.Add(mCommodity + mDesc);
				mline = myStreamReader2.ReadLine();
			}
			 // The loop stops while the last line is still unprocessed in mline, so that line is
			 // added here.
			 pRow2 = HSTable.NewRow();

			 mCommodity = mline.Substring(0,6).Trim();
			mCommodity  = mCommodity + "                         ";
			mCommodity = mCommodity.Substring(0,12);
			pRow2[0] = mCommodity;
			
			mDesc = mline.Substring(6,100);
			pRow2[1] = mDesc;
			HSTable.Rows.Add(pRow2);   
			hsList.Add(mCommodity + mDesc);

			myStreamReader2.Close();

			comboCommodity.DataSource=hsList;
			// Index 0 is the "All Commodities" entry added before the file was read.
			comboCommodity.SelectedIndex = 0;
			comboConLists.Visible = false;
			comboConLists.Enabled =false;
			menuReport.Visible=true;
		}
		
		/// <summary>
		/// Builds one string column per country layout field, then loads EXP_CTY.TXT and copies
		/// CTY_CODE and CTY_NAME into arrCodeCountry and arrDescCountry, kept parallel by index.
		/// Any failure in the read is caught, leaving the lists as filled so far and clearing
		/// label1.
		/// </summary>
		private void fLoadCountry()
		{
			string mfieldname;
			System.Data.DataColumn c0;
			// Calling this a second time would add duplicate column names, which DataTable rejects
			// with an exception.
			for (int i=0; i < ctyfld ; i++)
			{
				mfieldname  = this.cty_struct[i,0];
				c0 = new DataColumn(mfieldname, typeof(string));
				ctyTable.Columns.Add(c0);	
			}

			System.IO.StreamReader myStreamReader3 = null;	
			ctyTable.Clear();
			try
			{
				string mfieldname2,mline;
				mfieldname2 = mycdrom.Driveletter + "EXP_CTY.TXT";
				myStreamReader3 = System.IO.File.OpenText(mfieldname2);
				mline = myStreamReader3.ReadLine();
				// The first line is read here and passed in because fLoadData expects the current
				// line already in hand.
				ctyTable = fLoadData(ctyTable,myStreamReader3,mline,cty_struct,ctyfld);
				for (int i=0; i < ctyTable.Rows.Count ; i++)
				{
					arrCodeCountry.Add(ctyTable.Rows[i]["CTY_CODE"].ToString());
					arrDescCountry.Add(ctyTable.Rows[i]["CTY_NAME"].ToString().Trim());
				}	
			}
			catch
			{
				label1.Text ="";
			}
			finally
			{
				if (myStreamReader3 != null)
				{
					myStreamReader3.Close();
				}
			}
		}
		public string CommoditySelected 
		{ 
			get 
			{ 
				return m_commoditySelected; 
			} 
			set 
			{ 
				m_commoditySelected = value; 
			} 
		}
		public string PathSelected
		{ 
			get 
			{ 
				return m_PathSelected; 
			} 
			set 
			{ 
				m_PathSelected = value; 
			} 
		}
		/// <summary>
		/// Same steps as fLoadCountry for EXP_DIST.TXT, filling arrCodeDistrict and arrDescDistrict
		/// from the DISTRICT and DIST_NAME fields.
		/// </summary>
		private void fLoadDistrict()
		{
			System.IO.StreamReader myStreamReader;
			string mfieldname,mline;
	
			
			for (int i=0; i < distfld ; i++)
			{
				mfieldname  = this.dist_struct[i,0];
				System.Data.DataColumn c0 = new DataColumn(mfieldname, typeof(string));
				distTable.Columns.Add(c0);	
			}

			myStreamReader = null;
			distTable.Clear();
			try
			{
				string mfieldname2;
				
				mfieldname2 = mycdrom.Driveletter + "EXP_DIST.TXT";
				myStreamReader = System.IO.File.OpenText(mfieldname2);
				mline = myStreamReader.ReadLine();
				distTable = fLoadData(distTable,myStreamReader,mline,dist_struct,distfld);
				for (int i=0; i < distTable.Rows.Count ; i++)
				{
					arrCodeDistrict.Add(distTable.Rows[i]["DISTRICT"].ToString());
					arrDescDistrict.Add(distTable.Rows[i]["DIST_NAME"].ToString().Trim());
				} 
			}
			catch
			{
				label1.Text ="";
			}
			finally
			{
				if (myStreamReader != null)
				{
					myStreamReader.Close();
				}
			}

		}
		/// <summary>
		/// Creates dTable columns from the detail layout plus five lookup columns, creates cTable
		/// from the summary layout, loads EXP_COMM.TXT into cTable and binds it to the grid. The
		/// lookup names must not also appear in the detail layout, or Columns.Add throws.
		/// </summary>
		private void SetUpDataGridView ()
		{

			
			System.IO.StreamReader myStreamReader=null;	
			string mfieldname;
			string mfilename = mycdrom.Driveletter + "EXP_COMM.TXT";
			string mline;
			
			for (int i=0;i < detlfld;i++)
			{
				mfieldname  = this.detl_struct[i,0];
				System.Data.DataColumn c0 = new DataColumn(mfieldname, typeof(string));
				dTable.Columns.Add(c0);	
			}
			System.Data.DataColumn c1 = new DataColumn ("CTY_NAME",typeof(string));
			dTable.Columns.Add(c1);	
			System.Data.DataColumn c2= new DataColumn ("DIST_NAME",typeof(string));
			dTable.Columns.Add(c2);	
			System.Data.DataColumn c3 = new DataColumn("COMM_DESC",typeof(string));
			dTable.Columns.Add(c3);	
			System.Data.DataColumn c4 = new DataColumn("UNIT_QY1",typeof(string));
			dTable.Columns.Add(c4);	
			System.Data.DataColumn c5 = new DataColumn("UNIT_QY2",typeof(string));
			dTable.Columns.Add(c5);	

			for (int i=0;i < comfld;i++)
			{
				mfieldname  = this.com_struct[i,0];
				System.Data.DataColumn c = new DataColumn(mfieldname, typeof(string));
				cTable.Columns.Add(c);			
			}
			
			try
			{
				// The first line read here is the same line Form1_Load takes the title from, and
				// it becomes the first cTable row.
				myStreamReader = System.IO.File.OpenText(mfilename);
				mline = myStreamReader.ReadLine();
				cTable = fLoadData(cTable,myStreamReader,mline,com_struct,comfld);
				
			}
			catch
			{
				label1.Text ="";
			}
			finally
			{
				if (myStreamReader != null)
				{
					myStreamReader.Close();
					myStreamReader = null;
				}
			}

			dataGridView1.DataSource =cTable;
			// fPrepareDetailRec chooses its branch by comparing this label text, so the exact
			// wording matters.
			lblSelectedFile.Text ="Summary File";
			lblSelectedDigit.Text ="";

		}
	
			
		/// <summary>
		/// Fills pTable from fixed-width lines: pString is the current line, and each field i takes
		/// width p_struct[i,1] starting where the previous one ended. With widths 10 and 50, field
		/// 0 is characters 0-9 and field 1 characters 10-59. A line shorter than the layout makes
		/// Substring throw; callers catch this. Columns are filled by position, so pTable's first
		/// nofield columns must follow the layout order.
		/// </summary>
		private DataTable fLoadData(DataTable pTable,System.IO.StreamReader pStreamReader,string pString,string[,] p_struct,int nofield) 
		{
	
			System.Data.DataRow pRow;
			int startpos=0;
			int endpos;
			while (!(pStreamReader.Peek() < 0))
			{
				pRow = pTable.NewRow();
				startpos = 0;
				for (int i=0;i < nofield;i++)
				{
					endpos = System.Convert.ToInt32(p_struct[i,1] );
					pRow[i] = pString.Substring(startpos,endpos) ;
					// Only COMM_DESC is trimmed, here and for the last row after the loop.
					if (p_struct[i,0] == "COMM_DESC")
						pRow[i] = pRow[i].ToString().Trim();
					startpos =  startpos + endpos;
				}
				pTable.Rows.Add(pRow); 
				pString = pStreamReader.ReadLine();	
				
			}
			// After the loop the final line is still in pString, so it is sliced here; with no
			// lines at all pString is null and this throws.
			pRow = pTable.NewRow();
			startpos = 0;
			for (int i=0;i < nofield;i++)
			{
				endpos = System.Convert.ToInt32(p_struct[i,1] );
				pRow[i] = pString.Substring(startpos,endpos) ;
				if (p_struct[i,0] == "COMM_DESC")
					pRow[i] = pRow[i].ToString().Trim();
				startpos =  startpos + endpos;
			}
			pTable.Rows.Add(pRow); 
			return pTable;

		}
		/// <summary>
		/// Scans the ready drives for a volume label that starts with "CDEX_", then takes the year
		/// from label characters 5-6 and the month from characters 8-9 to add to the title. The
		/// return value is the root of that drive, or "" when no such disc is found.
		/// </summary>
		public string fgetDrive()
		{
			string myDrive="";
			string myDisk="";
			System.IO.DriveInfo[] myDrives = System.IO.DriveInfo.GetDrives();
			foreach (DriveInfo dr in myDrives)
			{
				if (dr.IsReady)
				{
					myDisk = dr.VolumeLabel;
					// The single & evaluates both sides; the length check keeps the 5-character
					// Substring in range, though labels shorter than 10 characters still throw at
					// the month and year Substrings.
					if (myDisk!="" & myDisk.Length > 4)
					{
						myDisk = myDisk.Substring(0,5);
						if (myDisk == "CDEX_")
						{
							// When several drives match, the last one is returned, while every
							// match appends to the title.
							myDrive = dr.Name;
							string myMonth = fGetMonth(dr.VolumeLabel.Substring(8,2));
							string myYear = fGetYear(dr.VolumeLabel.Substring(5,2));
							this.Text = this.Text + "  " + myMonth + " " + myYear; 
						}
					}
					
				}
			}
			return myDrive;
		}

		/// <summary>
		/// Opens a Jet OLE DB connection in dBASE IV mode, where Data Source is a folder and tables
		/// are its files. The caller owns the open connection and must close it; Open throws if the
		/// provider is not installed.
		/// </summary>
		private System.Data.OleDb.OleDbConnection DBBaseOpenConnection(string sourcePath)
		{
			string cnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=dBASE IV;User ID=Admin;Password=;Data Source=" + sourcePath;
			System.Data.OleDb.OleDbConnection r_cnn = new System.Data.OleDb.OleDbConnection(cnStr);
			r_cnn.Open();
			return r_cnn;
		}
		/// <summary>
		/// Maps a two-digit month code to its English name; any other input comes back unchanged,
		/// so "13" returns "13".
		/// </summary>
		public string fGetMonth(string pMonth)
		{
			switch(pMonth)
			{
				case "01":
				{
					pMonth = "January";
					break;
				}
				case "02":
				{
					pMonth = "February";
					break;
				}
				case "03":
				{
					pMonth = "March";
					break;
				}
				case "04":
				{
					pMonth = "April";
					break;
				}
				case "05":
				{
					pMonth = "May";
					break;
				}
				case "06":
				{
					pMonth = "June";
					break;
				}
				case "07":
				{
					pMonth = "July";
					break;
				}
				case "08":
				{
					pMonth = "August";
					break;
				}
				case "09":
				{
					pMonth = "September";
					break;
				}
				case "10":
				{
					pMonth = "October";
					break;
				}
				case "11":
				{
					pMonth = "November";
					break;
				}
				case "12":
				{
					pMonth = "December";
					break;
				}
					
			}
			return pMonth;
		}

		public string fGetYear(string pYear)
		{
			// For the year 2000 compatibility purposes, 90 and above should be 1900's
			// anything below should be 2000's

			if (pYear.Substring(0,1) == "9")
			{
				// "98" returns "1998", while "05" returns "2005"; an empty string makes Substring
				// throw.
				return "19" + pYear;
			}
			else
			{
				return "20" + pYear;
			}
		}
	
		private void dataGridView1_DoubleClick(object sender, System.EventArgs e)
		{
			fPrepareDetailRec();
		}
		/// <summary>
		/// Reacts to a double-clicked grid row. It first maps the browse choice to brwnCTYDIST,
		/// then branches on the file label: for the detail file it builds an area key from the
		/// current row and shows comboCTYDIST; for the summary file it shows combo10 instead. With
		/// no current row, CurrentRow is null and the cell reads throw.
		/// </summary>
		private void fPrepareDetailRec()
		{
            
			lblArea.Visible= false;
			if (comboChoice.SelectedIndex == 1)
				brwnCTYDIST ="CTY";
			else if(comboChoice.SelectedIndex==2)
				brwnCTYDIST="DIST";
			else 
				brwnCTYDIST="NO";
         
			if (lblSelectedFile.Text.Trim() == "Detail File")
			{
				if (comboChoice.SelectedIndex == 0)
				{
					// The 59-space pad keeps Substring(0,30) in range however short the country
					// name is.
					string mCTY="                                                           ";
					string mArea = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells ["CTY_NAME"].Value.ToString().Trim() + mCTY;
					// The key is the country name padded or cut to exactly 30 characters, then the
					// district name, so a country "ABC" is followed by 27 spaces before the
					// district.
					string mSelArea = mArea.Substring (0, 30);
					mSelArea += dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells ["DIST_NAME"].Value.ToString().Trim();
					fDataGridViewDoubleClick(mSelArea);

					fDisplaycomboCTYDIST();
					// FindString matches the key as a prefix of an item; with no match it returns
					// -1, which leaves nothing selected.
					comboCTYDIST.SelectedIndex=comboCTYDIST.FindString(mSelArea);
					comboCTYDIST.Visible=true;
					comboCTYDIST.Enabled=true;
			
					combo10.Visible=false;
					combo10.Enabled=false;
					
					comboChoice.Visible=false ;
					btnSelectArea.Visible =false;
					
					menuSearch.Visible=false;
					comboCommodity.Visible=false;
					comboCommodity.Enabled=false;
					
				}
				else
				{
					string mCTY="                                                           ";
					string mArea = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells ["CTY_NAME"].Value.ToString().Trim() + mCTY;
					string mSelArea = mArea.Substring(0,30);
				
					mSelArea += dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells ["DIST_NAME"].Value.ToString().Trim();
					// Limits dTable's default view to rows with the same commodity code as the
					// clicked row.
					dTable.DefaultView.RowFilter="Commodity='" + dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells ["COMMODITY"].Value.ToString() +"'";
					comboCTYDIST.Visible= true;
					fDataGridViewDoubleClick(mSelArea);
					
					comboCTYDIST.Enabled=true;
					comboArea.Visible = false ;
					combo10.Visible=false;
					combo10.Enabled=false;
					
					comboChoice.Visible=false;
					btnSelectArea.Visible =false;
					

					menuSearch.Visible=false;
					comboCommodity.Visible=false;
					comboCommodity.Enabled=false;

					menuSearch.Visible=false;
					// Overwrites the CTY or DIST value set at the top of this method for this
					// branch.
					brwnCTYDIST="YES";
				}
			}
			else if (lblSelectedFile.Text.Trim() == "Summary File")
			{
				fDataGridViewDoubleClick("");
				combo10.Visible=true;
				combo10.Enabled=true;
				
				comboChoice.Visible=false ;
				btnSelectArea.Visible =false;
				

				menuSearch.Visible=false;
				comboCTYDIST.Visible=false ;
				comboCTYDIST.Enabled=false;
				
				comboCommodity.Visible=false;
				comboCommodity.Enabled=false;
			}
			else
			{
				// Any other label text still runs the click handler with no area, but keeps
				// combo10 hidden.
				fDataGridViewDoubleClick("");
				combo10.Visible=false;
				combo10.Enabled=false;
			}

		}


		/// <summary>
		/// Returns the system temporary folder path, or an empty string after showing a message box
		/// when it cannot be read.
		/// </summary>
		public string TempDirectory()
		{
			string tmpDir = string.Empty;

			try
			{
				// Get the temporary directory
				tmpDir = System.IO.Path.GetTempPath();
			}
			catch(Exception)
			{
				// Failed to get temp directory
				System.Windows.Forms.MessageBox.Show("Unable to retrieve TEMP directory path.");
			}

			return tmpDir;
		}
	}
}
