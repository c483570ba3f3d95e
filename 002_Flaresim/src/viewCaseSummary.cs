/*
 * Shows the case data of an fswCaseSummary object on two tabs and writes the user's edits back to
 * it. The Case Description tab has an editable Title/Author/Revision/Checked By grid, a
 * description box and a file details grid. The Active Case Study tab has a grid and a description
 * box, and neither can be edited. On load the grids get their headers and row titles, then
 * UpdateData and UpdateResults fill only the selected tab, and each tab switch repeats that fill.
 * Edits pass through generics.ValidateUserInput and are either stored on the summary object or
 * replaced by its current values, while _inupdate stops the description box from writing back
 * during a fill.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;

namespace Flaresim
{
	/// <summary>
	/// Form showing the case summary and the active case study.
	/// </summary>
	public class viewCaseSummary : System.Windows.Forms.Form
	{
		// Add storage for the object we're monitoring changes for
		private fswCaseSummary _summaryObj;
		private System.ComponentModel.IContainer components;

		//Flag used in order to prevent sending a 'PropertyChanged' message
		//when the control is just being updated with new data
		private bool _inupdate;
		
		private System.Windows.Forms.HelpProvider hlpFile;
		private System.Windows.Forms.TabControl tcCaseSummary;
		private System.Windows.Forms.TabPage tcpCase;
		private System.Windows.Forms.TabPage tcpCaseStudy;
		private System.Windows.Forms.GroupBox grpFileDetails;
		private C1.Win.C1FlexGrid.C1FlexGrid flxFileDetails;
		private System.Windows.Forms.GroupBox grpCaseData;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbDescription;
		private C1.Win.C1FlexGrid.C1FlexGrid flxCaseData;
		private System.Windows.Forms.GroupBox grpActiveCaseStudy;
		private System.Windows.Forms.Button btnClearActive;
		private System.Windows.Forms.Label lblActiveCaseDesc;
		private System.Windows.Forms.TextBox tbActiveCaseStudyDesc;
		private C1.Win.C1FlexGrid.C1FlexGrid flxActiveCaseStudy;
		private System.Windows.Forms.Label lblActiveCaseStudy;

		///<summary>
		/// Constructor
		///</summary>
		///<param name="TheSummary">Summary object holding the case data, file details
		/// and active case study information shown in this form</param>
		public viewCaseSummary(fswCaseSummary TheSummary)
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			//
			// Save objects
			//
			_summaryObj = TheSummary;

			//Initialize form level variables
			_inupdate = false;

			// The form-level keyword is only a starting point; UpdateData and UpdateResults
			// replace it with a per-tab topic ID whenever a tab is filled.
			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			hlpFile.SetHelpNavigator(this,HelpNavigator.TopicId);
			hlpFile.SetHelpKeyword(this, "1200");
		}

		//The code to initialize the form
		private void viewCaseSummary_Load(object sender, System.EventArgs e)
		{
			//LOAD DATA FOR CASE SUMMARY TAB
			//INIT THE GRIDS
			InitCaseTab();
			// Both grids get their fixed titles first, because the update methods below write only
			// the value column (column 1).
			InitCaseStudyTab();
			//UPDATE THE DATA
			UpdateData();
			// Each update fills only the selected tab, so the other tab is filled later by
			// tcCaseSummary_SelectedIndexChanged.
			UpdateResults();
		}

		#region "CASE TAB"
		//The code to initialize the form
		private void InitCaseTab()
		{
			//CASE SUMMARY TAB CASE DATA GRID
			//INIT THE GRID
			grids.UpdateSize(flxCaseData, false);

			//COLUMN DATA
			flxCaseData.Rows[0].AllowMerging=true;
			// Row 0 merges columns 0 and 1 into one header cell, which works because the designer
			// sets AllowMerging to RestrictCols.
			CellRange rgH1=flxCaseData.GetCellRange(0,0,0,1);
			rgH1.Data="Case Data";
			flxCaseData.Rows[0].Style=grids.HeaderStyle;
			
			//UPDATE THE ROW TITLES
			flxCaseData[1,0]="Title";
			flxCaseData[2,0]="Author";
			flxCaseData[3,0]="Revision";
			flxCaseData[4,0]="Checked By";

			// flxFileDetails has Rows.Fixed = 0 and no header, so its titles use rows 0 to 3,
			// while flxCaseData keeps row 0 for its header and uses rows 1 to 4.
			grids.UpdateRowSize(flxFileDetails);
			flxFileDetails[0,0]="Last Calculated";
			flxFileDetails[1,0]="Last Saved";
			flxFileDetails[2,0]="File Version";
			flxFileDetails[3,0]="Last Saved As";
		}

		/// <summary>
		/// When the user leaves the box, its text is checked against a list of forbidden characters
		/// and a 10000-character limit. If the check fails, the stored description is put back; if
		/// it passes, the text is saved to the summary object.
		/// </summary>
		private void tbDescription_Leave(object sender, System.EventArgs e)
		{
			//See if in update...
			if (!_inupdate)
			{
				//Validate user input
				if (!generics.ValidateUserInput(tbDescription.Text,"<>'\"&%;={}()@!|\\/?#:",10000))
					//restore data
					tbDescription.Text=_summaryObj.Description;
				else
				{
					//Set last object to change
					fswFlaresim.LastFocus =tbDescription;

					//Update file
					_summaryObj.Description = tbDescription.Text;
				}
			}
		}
		
		//TO PREVENT SELECTION OF THE PROPERTY NAME COLUMN
		private void flxCaseData_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			// Any selection that touches column 0 is cancelled; for example, clicking the "Author"
			// title at row 2, column 0 is refused, so only value cells can be selected and edited.
			C1.Win.C1FlexGrid.CellRange cr=e.NewRange;
			if (cr.ContainsCol(0))
				e.Cancel=true;
		}
		
		//TO DETECT WHEN DATA CELL IS EDITED
		private void flxCaseData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// If the 150-character check fails, UpdateData_Desc rewrites all four values and the
			// description from the summary object, which drops the rejected edit.
			try
			{
				//Save object
				fswFlaresim.LastFocus = flxCaseData;
				
				//Col 0 is the property name-- - not allowed to edit
				//Col 1 is the value
				if (e.Col==1)
				{
					//Validate the user data
					if (!generics.ValidateUserInput(flxCaseData[e.Row,1].ToString(),"",150))
						//Restore data
						UpdateData_Desc();
					else
						switch(e.Row)
						{
							//COLUMN 0 IS THE PROPERTY TITLE
							case 1:
								//TITLE CHANGED
								//DATA=STRING TYPE
								if (flxCaseData[1,1].ToString()!=_summaryObj.Title)
									_summaryObj.Title = flxCaseData[1,1].ToString();
								break;
							// Each case number matches a row title from InitCaseTab (1 Title, 2
							// Author, 3 Revision, 4 Checked By), so reordering those titles means
							// changing these cases too. Each property is set only when the value
							// differs from the stored one.
							case 2:
								//AUTHOR CHANGED
								//DATA=STRING TYPE
								if (flxCaseData[2,1].ToString()!=_summaryObj.Author)
									_summaryObj.Author = flxCaseData[2,1].ToString();
								break;
							case 3:
								//REVISION CHANGED
								//DATA=STRING TYPE
								if (flxCaseData[3,1].ToString()!=_summaryObj.Revision)
									_summaryObj.Revision = flxCaseData[3,1].ToString();
								break;
							case 4:
								//CHECKED BY CHANGED
								//DATA=STRING TYPE
								if (flxCaseData[4,1].ToString()!=_summaryObj.CheckedBy)
									_summaryObj.CheckedBy = flxCaseData[4,1].ToString();								
								break;
						}
				}
			}
			catch(Exception ex)
			{
				// The handler name is added as a message prefix, and the original exception is
				// kept as the inner exception.
				throw new fsexFlaresimException("flxCaseData_AfterEdit:",ex);
			}
		}

		/// <summary>
		/// Public, and also used by flxCaseData_AfterEdit to undo a rejected edit; when UpdateData
		/// calls it, _inupdate is true.
		/// </summary>
		public void UpdateData_Desc()
		{
			//Update the case summary tab data description
			//UPDATE THE GRID ITEMS.......................
			//UPDATE THE DESCRIPTION GRID ITEMS.......................
			flxCaseData[1,1]=_summaryObj.Title;
			flxCaseData[2,1]=_summaryObj.Author;
			flxCaseData[3,1]=_summaryObj.Revision;
			flxCaseData[4,1]=_summaryObj.CheckedBy;
			tbDescription.Text=_summaryObj.Description;
		}

		/// <summary>
		/// Fills the value column of the file details grid, using the row order set in InitCaseTab.
		/// </summary>
		public void UpdateResults_Desc()
		{
			//Update results description
			flxFileDetails[0,1]=_summaryObj.LastCalculated;
			flxFileDetails[1,1]=_summaryObj.LastSaved;
			flxFileDetails[2,1]=_summaryObj.FileVersion;
			flxFileDetails[3,1]=_summaryObj.LastSavedAs;
		}
		#endregion

		#region "CASE STUDY TAB"
		//The code to initialize the form
		private void InitCaseStudyTab()
		{
			//CASE STUDY TAB ACTIVE CASE STUDY GRID
			//INIT THE GRID
			grids.UpdateSize(flxActiveCaseStudy, false);

			//COLUMN DATA
			flxActiveCaseStudy.Rows[0].AllowMerging=true;
			CellRange rgH1=flxActiveCaseStudy.GetCellRange(0,0,0,1);
			rgH1.Data="Active Case Study Description";
			flxActiveCaseStudy.Rows[0].Style=grids.HeaderStyle;
			
			//UPDATE THE ROW TITLES
			flxActiveCaseStudy[1,0]="Case Study Name";
			flxActiveCaseStudy[2,0]="Case Tag";
			flxActiveCaseStudy[3,0]="Last Copied";
		}

		private void flxActiveCaseStudy_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Every edit on this grid is cancelled, so it only displays values; its description
			// box is also ReadOnly in the designer.
			e.Cancel = true;
		}

		/// <summary>
		/// Only UpdateData calls this, and only while the Active Case Study tab is selected.
		/// </summary>
		private void UpdateData_CaseStudy()
		{
			//Update the active case study grid values

			flxActiveCaseStudy[1,1] = _summaryObj.CaseName;
			flxActiveCaseStudy[2,1] = _summaryObj.CaseTag;
			flxActiveCaseStudy[3,1] = _summaryObj.CaseTime;
			tbActiveCaseStudyDesc.Text = _summaryObj.CaseDesc;
		}
		#endregion

		/// <summary>
		/// The grid is not updated here; the cleared values appear the next time UpdateData runs
		/// with this tab selected.
		/// </summary>
		private void btnClearActive_Click(object sender, System.EventArgs e)
		{
			//Clear active case study
			_summaryObj.ClearActiveCase();
		}

		//Refresh the newly selected tab
		private void tcCaseSummary_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The tab just selected is refreshed here, because the earlier fills covered only the
			// tab that was open at that time.
			UpdateData();
			UpdateResults();
		}

		//Update Tab
		public void UpdateData()
		{
			//Mark in update
			_inupdate=true;
			
			//Depending on the active tab...
			switch (tcCaseSummary.TabPages[tcCaseSummary.SelectedIndex].Name)
			{
				// These strings must match the Name values given to the tab pages in
				// InitializeComponent; a tab whose name matches neither case is left unfilled.
				case "tcpCase":
					//Case Tab Description - Inputs - Outputs
					hlpFile.SetHelpKeyword(this, "1210");
					UpdateData_Desc();
					break;
				case "tcpCaseStudy":
					//Case study Tab Description - Inputs - Outputs
					hlpFile.SetHelpKeyword(this, "1211");
					UpdateData_CaseStudy();
					break;
			}
			
			//Exit update
			_inupdate=false;
		}

		/// <summary>
		/// Only the Case Description tab has a results grid. This method changes grid cells but not
		/// the description box, so it does not set _inupdate.
		/// </summary>
		public void UpdateResults()
		{
			//Update the results tab if visible
			//Depending on the active tab...
			if (tcCaseSummary.TabPages[tcCaseSummary.SelectedIndex].Name=="tcpCase")
			{
				//Case Tab Description - Inputs - Outputs
				hlpFile.SetHelpKeyword(this, "1210");
				UpdateResults_Desc();
			}
		}

		/// <summary>
		/// Compares the CloseReason name to "UserClosing". Any other reason lets the close go
		/// ahead, while a user close only hides the form, so the same instance and its summary
		/// object can be shown again.
		/// </summary>
		private void viewCaseSummary_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			//If user is closing form then hide it.
			if (e.CloseReason.ToString()=="UserClosing")
			{
				//Cancel the close
				e.Cancel=true;
				//Hide it
				this.Hide();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only when called with disposing true, not from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewCaseSummary));
			this.hlpFile = new System.Windows.Forms.HelpProvider();
			this.tcCaseSummary = new System.Windows.Forms.TabControl();
			this.tcpCase = new System.Windows.Forms.TabPage();
			this.grpFileDetails = new System.Windows.Forms.GroupBox();
			this.flxFileDetails = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.grpCaseData = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.flxCaseData = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tcpCaseStudy = new System.Windows.Forms.TabPage();
			this.grpActiveCaseStudy = new System.Windows.Forms.GroupBox();
			this.lblActiveCaseStudy = new System.Windows.Forms.Label();
			this.btnClearActive = new System.Windows.Forms.Button();
			this.lblActiveCaseDesc = new System.Windows.Forms.Label();
			this.tbActiveCaseStudyDesc = new System.Windows.Forms.TextBox();
			this.flxActiveCaseStudy = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tcCaseSummary.SuspendLayout();
			this.tcpCase.SuspendLayout();
			this.grpFileDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxFileDetails)).BeginInit();
			this.grpCaseData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxCaseData)).BeginInit();
			this.tcpCaseStudy.SuspendLayout();
			this.grpActiveCaseStudy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxActiveCaseStudy)).BeginInit();
			this.SuspendLayout();
			// 
			// tcCaseSummary
			// 
			this.tcCaseSummary.Controls.Add(this.tcpCase);
			this.tcCaseSummary.Controls.Add(this.tcpCaseStudy);
			this.tcCaseSummary.Location = new System.Drawing.Point(2, 10);
			this.tcCaseSummary.Name = "tcCaseSummary";
			this.tcCaseSummary.SelectedIndex = 0;
			this.tcCaseSummary.Size = new System.Drawing.Size(466, 435);
			this.tcCaseSummary.TabIndex = 20;
			this.tcCaseSummary.SelectedIndexChanged += new System.EventHandler(this.tcCaseSummary_SelectedIndexChanged);
			// 
			// tcpCase
			// 
			this.tcpCase.Controls.Add(this.grpFileDetails);
			this.tcpCase.Controls.Add(this.grpCaseData);
			this.tcpCase.Location = new System.Drawing.Point(4, 22);
			this.tcpCase.Name = "tcpCase";
			this.tcpCase.Padding = new System.Windows.Forms.Padding(3);
			this.tcpCase.Size = new System.Drawing.Size(458, 409);
			this.tcpCase.TabIndex = 0;
			this.tcpCase.Text = "Case Description";
			this.tcpCase.UseVisualStyleBackColor = true;
			// 
			// grpFileDetails
			// 
			this.grpFileDetails.Controls.Add(this.flxFileDetails);
			this.grpFileDetails.Location = new System.Drawing.Point(6, 283);
			this.grpFileDetails.Name = "grpFileDetails";
			this.grpFileDetails.Size = new System.Drawing.Size(444, 120);
			this.grpFileDetails.TabIndex = 21;
			this.grpFileDetails.TabStop = false;
			this.grpFileDetails.Text = "File Details";
			// 
			// flxFileDetails
			// 
			this.flxFileDetails.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxFileDetails.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxFileDetails.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxFileDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxFileDetails.ColumnInfo = resources.GetString("flxFileDetails.ColumnInfo");
			this.flxFileDetails.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxFileDetails.Location = new System.Drawing.Point(6, 19);
			this.flxFileDetails.Name = "flxFileDetails";
			this.flxFileDetails.Rows.Count = 4;
			this.flxFileDetails.Rows.DefaultSize = 17;
			this.flxFileDetails.Rows.Fixed = 0;
			this.flxFileDetails.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxFileDetails.Size = new System.Drawing.Size(432, 87);
			this.flxFileDetails.TabIndex = 14;
			// 
			// grpCaseData
			// 
			this.grpCaseData.Controls.Add(this.label1);
			this.grpCaseData.Controls.Add(this.tbDescription);
			this.grpCaseData.Controls.Add(this.flxCaseData);
			this.grpCaseData.Location = new System.Drawing.Point(6, 5);
			this.grpCaseData.Name = "grpCaseData";
			this.grpCaseData.Size = new System.Drawing.Size(444, 272);
			this.grpCaseData.TabIndex = 20;
			this.grpCaseData.TabStop = false;
			this.grpCaseData.Text = "Case Data";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 114);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 13);
			this.label1.TabIndex = 16;
			this.label1.Text = "Description";
			// 
			// tbDescription
			// 
			this.tbDescription.AcceptsReturn = true;
			this.tbDescription.Location = new System.Drawing.Point(7, 132);
			this.tbDescription.Multiline = true;
			this.tbDescription.Name = "tbDescription";
			this.tbDescription.Size = new System.Drawing.Size(431, 134);
			this.tbDescription.TabIndex = 15;
			this.tbDescription.Leave += new System.EventHandler(this.tbDescription_Leave);
			// 
			// flxCaseData
			// 
			this.flxCaseData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxCaseData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxCaseData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxCaseData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxCaseData.ColumnInfo = resources.GetString("flxCaseData.ColumnInfo");
			this.flxCaseData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxCaseData.Location = new System.Drawing.Point(6, 19);
			this.flxCaseData.Name = "flxCaseData";
			this.flxCaseData.Rows.Count = 5;
			this.flxCaseData.Rows.DefaultSize = 17;
			this.flxCaseData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxCaseData.Size = new System.Drawing.Size(432, 88);
			this.flxCaseData.TabIndex = 14;
			this.flxCaseData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxCaseData_BeforeSelChange);
			this.flxCaseData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxCaseData_AfterEdit);
			// 
			// tcpCaseStudy
			// 
			this.tcpCaseStudy.Controls.Add(this.grpActiveCaseStudy);
			this.tcpCaseStudy.Location = new System.Drawing.Point(4, 22);
			this.tcpCaseStudy.Name = "tcpCaseStudy";
			this.tcpCaseStudy.Padding = new System.Windows.Forms.Padding(3);
			this.tcpCaseStudy.Size = new System.Drawing.Size(458, 409);
			this.tcpCaseStudy.TabIndex = 1;
			this.tcpCaseStudy.Text = "Active Case Study";
			this.tcpCaseStudy.UseVisualStyleBackColor = true;
			// 
			// grpActiveCaseStudy
			// 
			this.grpActiveCaseStudy.Controls.Add(this.lblActiveCaseStudy);
			this.grpActiveCaseStudy.Controls.Add(this.btnClearActive);
			this.grpActiveCaseStudy.Controls.Add(this.lblActiveCaseDesc);
			this.grpActiveCaseStudy.Controls.Add(this.tbActiveCaseStudyDesc);
			this.grpActiveCaseStudy.Controls.Add(this.flxActiveCaseStudy);
			this.grpActiveCaseStudy.Location = new System.Drawing.Point(7, 8);
			this.grpActiveCaseStudy.Name = "grpActiveCaseStudy";
			this.grpActiveCaseStudy.Size = new System.Drawing.Size(444, 395);
			this.grpActiveCaseStudy.TabIndex = 21;
			this.grpActiveCaseStudy.TabStop = false;
			this.grpActiveCaseStudy.Text = "Active Case Study Data";
			// 
			// lblActiveCaseStudy
			// 
			this.lblActiveCaseStudy.Location = new System.Drawing.Point(6, 351);
			this.lblActiveCaseStudy.Name = "lblActiveCaseStudy";
			this.lblActiveCaseStudy.Size = new System.Drawing.Size(192, 34);
			this.lblActiveCaseStudy.TabIndex = 18;
			this.lblActiveCaseStudy.Text = "Active case study information is set when case study is double clicked";
			// 
			// btnClearActive
			// 
			this.btnClearActive.Location = new System.Drawing.Point(227, 350);
			this.btnClearActive.Name = "btnClearActive";
			this.btnClearActive.Size = new System.Drawing.Size(210, 35);
			this.btnClearActive.TabIndex = 17;
			this.btnClearActive.Text = "Clear Active Case Study Information";
			this.btnClearActive.UseVisualStyleBackColor = true;
			this.btnClearActive.Click += new System.EventHandler(this.btnClearActive_Click);
			// 
			// lblActiveCaseDesc
			// 
			this.lblActiveCaseDesc.AutoSize = true;
			this.lblActiveCaseDesc.Location = new System.Drawing.Point(9, 103);
			this.lblActiveCaseDesc.Name = "lblActiveCaseDesc";
			this.lblActiveCaseDesc.Size = new System.Drawing.Size(60, 13);
			this.lblActiveCaseDesc.TabIndex = 16;
			this.lblActiveCaseDesc.Text = "Description";
			// 
			// tbActiveCaseStudyDesc
			// 
			this.tbActiveCaseStudyDesc.AcceptsReturn = true;
			this.tbActiveCaseStudyDesc.Location = new System.Drawing.Point(7, 121);
			this.tbActiveCaseStudyDesc.Multiline = true;
			this.tbActiveCaseStudyDesc.Name = "tbActiveCaseStudyDesc";
			this.tbActiveCaseStudyDesc.ReadOnly = true;
			this.tbActiveCaseStudyDesc.Size = new System.Drawing.Size(431, 220);
			this.tbActiveCaseStudyDesc.TabIndex = 15;
			// 
			// flxActiveCaseStudy
			// 
			this.flxActiveCaseStudy.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxActiveCaseStudy.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxActiveCaseStudy.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxActiveCaseStudy.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxActiveCaseStudy.ColumnInfo = resources.GetString("flxActiveCaseStudy.ColumnInfo");
			this.flxActiveCaseStudy.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxActiveCaseStudy.Location = new System.Drawing.Point(6, 19);
			this.flxActiveCaseStudy.Name = "flxActiveCaseStudy";
			this.flxActiveCaseStudy.Rows.Count = 4;
			this.flxActiveCaseStudy.Rows.DefaultSize = 17;
			this.flxActiveCaseStudy.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxActiveCaseStudy.Size = new System.Drawing.Size(432, 70);
			this.flxActiveCaseStudy.TabIndex = 14;
			this.flxActiveCaseStudy.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxActiveCaseStudy_BeforeEdit);
			// 
			// viewCaseSummary
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(471, 451);
			this.Controls.Add(this.tcCaseSummary);
			this.hlpFile.SetHelpKeyword(this, "1210");
			this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Icon = globals.AppIcon;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(461, 436);
			this.Name = "viewCaseSummary";
			this.hlpFile.SetShowHelp(this, true);
			this.Text = "Case Summary";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewCaseSummary_FormClosing);
			this.Load += new System.EventHandler(this.viewCaseSummary_Load);
			this.tcCaseSummary.ResumeLayout(false);
			this.tcpCase.ResumeLayout(false);
			this.grpFileDetails.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxFileDetails)).EndInit();
			this.grpCaseData.ResumeLayout(false);
			this.grpCaseData.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxCaseData)).EndInit();
			this.tcpCaseStudy.ResumeLayout(false);
			this.grpActiveCaseStudy.ResumeLayout(false);
			this.grpActiveCaseStudy.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxActiveCaseStudy)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}//Class
}//Namespace
