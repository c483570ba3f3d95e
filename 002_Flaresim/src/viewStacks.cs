/*
 * Shows every stack in the collection as one column of an editable grid and writes the user's
 * edits back to the stack objects. Column 0 holds the row labels, column 1 holds the unit symbol
 * for each row, and each column from 2 on holds one stack, with its name in header row 0. On load,
 * the form sizes the columns to the collection and fills the grid in order: UpdateColumns,
 * UpdateReferences, UpdateData, UpdateResults, UpdateStatus. Edits go through BeforeEdit, which
 * picks a drop-down or blocks the cell, and then AfterEdit, which either reformats a row in a new
 * unit or validates one value and refreshes the stack.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;

namespace Flaresim
{
	/// <summary>
	/// Summary description for viewStacks.
	/// </summary>
	public class viewStacks : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stack collection shown by the grid; its enumeration order sets which stack goes in which
		/// column, starting at column 2.
		/// </summary>
		private fswStacks _stkColln;
		/// <summary>
		/// Pipe-separated location names, rebuilt by UpdateReferences.
		/// </summary>
		private string _locationText = "";
		/// <summary>
		/// Pipe-separated choices for the drop-down in row 9 (Calculate Size) of a stack column.
		/// </summary>
		private string _sizeText = "Yes|No";
		private System.ComponentModel.IContainer components;
		private C1.Win.C1FlexGrid.C1FlexGrid flxStacks;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.HelpProvider hlpFile;

		public viewStacks(fswStacks PointColl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
	
			// The form keeps a reference to the caller's collection, so edits change those same
			// stack objects.
			_stkColln = PointColl;

			// Set Help Topic
			this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			this.hlpFile.SetHelpNavigator(this,HelpNavigator.TopicId);
			this.hlpFile.SetHelpKeyword(this,"1282");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewStacks));
			this.flxStacks = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnExport = new System.Windows.Forms.Button();
			this.hlpFile = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.flxStacks)).BeginInit();
			this.SuspendLayout();
			// 
			// flxStacks
			// 
			this.flxStacks.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxStacks.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxStacks.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxStacks.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.flxStacks.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxStacks.ColumnInfo = resources.GetString("flxStacks.ColumnInfo");
			this.flxStacks.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxStacks.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
			this.flxStacks.Location = new System.Drawing.Point(2, 3);
			this.flxStacks.Name = "flxStacks";
			this.flxStacks.Rows.Count = 11;
			this.flxStacks.Rows.DefaultSize = 17;
			this.flxStacks.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxStacks.Size = new System.Drawing.Size(659, 211);
			this.flxStacks.TabIndex = 18;
			this.flxStacks.BeforeSelChange += new RangeEventHandler(this.flxStacks_BeforeSelChange);
			this.flxStacks.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxStacks_AfterEdit);
			this.flxStacks.BeforeEdit += new RowColEventHandler(this.flxStacks_BeforeEdit);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(2, 220);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(129, 28);
			this.btnExport.TabIndex = 19;
			this.btnExport.Text = "Export Table";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// viewStacks
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(664, 252);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.flxStacks);
			this.hlpFile.SetHelpKeyword(this, "1282");
			this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Icon = globals.AppIcon;
			this.MinimumSize = new System.Drawing.Size(680, 288);
			this.Name = "viewStacks";
			this.hlpFile.SetShowHelp(this, true);
			this.Text = "Stack Summary";
			this.Load += new System.EventHandler(this.viewStacks_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewStacks_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.flxStacks)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region form_events

		private void viewStacks_Load(object sender, System.EventArgs e)
		{
			// Sizes the rows and columns before any text is written.
			grids.UpdateRowSize(flxStacks);
			grids.UpdateColSize(flxStacks);

			flxStacks[0, 0] = "Name & Location";
			flxStacks.Rows[0].Style = grids.HeaderStyle;
			// Styles the label and unit cells of row 0 as a header, and the same for row 5 below.
			CellRange blackrange = flxStacks.GetCellRange(0, 0, 0, 1);
			blackrange.Style = grids.HeaderStyle;

			flxStacks[1, 0] = "Northing";															
			flxStacks[2, 0] = "Easting";															
			flxStacks[3, 0] = "Elevation";
			flxStacks[4, 0] = "Relative To";
			blackrange = flxStacks.GetCellRange(1, 0, 4, 0);
			blackrange.Style = flxStacks.Styles.Normal;

			flxStacks[5, 0] = "Properties";
			flxStacks.Rows[5].Style = grids.HeaderStyle;
			blackrange = flxStacks.GetCellRange(5, 0, 5, 1);
			blackrange.Style = grids.HeaderStyle;

			flxStacks[6, 0] = "Length";														
			flxStacks[7, 0] = "Angle to Horizontal";
			flxStacks[8, 0] = "Angle to North";
			flxStacks[9, 0] = "Calculate Size";
			flxStacks[10, 0] = "Status";
			blackrange = flxStacks.GetCellRange(6, 0, 10, 0);
			blackrange.Style = flxStacks.Styles.Normal;

			// update columns
			UpdateColumns(_stkColln.Count());
			UpdateReferences();
			UpdateData();
			UpdateResults();
			UpdateStatus();
		}

		private void flxStacks_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			// Selections that touch the label column or either header row (0 and 5) are cancelled,
			// so those cells can never be selected.
			CellRange r = e.NewRange;
			if (r.ContainsCol(0)) e.Cancel = true;

			r = e.NewRange;
			if (r.ContainsRow(0) || r.ContainsRow(5)) e.Cancel = true;
		}

		private void flxStacks_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// In the unit column, a drop-down of length units is offered for rows 1–3 and 6, and
			// of angle units for rows 7–8. Every other row is locked.
			if (e.Col == 1)
			{
				switch(e.Row)
				{	
					case 1:
					case 2:
					case 3:
					case 6:
						((RowCol) flxStacks.Cols[1]).ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					case 7:
					case 8:
						((RowCol) flxStacks.Cols[1]).ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText;
						break;
					default:
						((RowCol) flxStacks.Cols[1]).ComboList = "";
						e.Cancel = true;
						break;
				}
			}
			else if (e.Col > 1)
			{
				// In stack columns, numeric rows are edited as free text, row 9 gets the Yes/No
				// list, and rows 4, 5 and 10 are read-only.
				switch(e.Row)
				{
					case 1:	// Northing
					case 2:	// Easting
					case 3:	// Elevation
					case 6:	// Length
					case 7:	// Theta 1
					case 8:	// Theta 2
						((RowCol) flxStacks.Cols[e.Col]).ComboList = "";
						break;	
					case 9: // Size me						
						((RowCol) flxStacks.Cols[e.Col]).ComboList = this._sizeText;
						break;
					default:
						((RowCol) flxStacks.Cols[e.Col]).ComboList = "";
						e.Cancel = true;
						break;
				}
			}
		}

		private void flxStacks_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Validate unit-input and update outputed text
			// Has to be here to capture validation exceptions

			try
			{
				fswFlaresim.LastFocus = flxStacks;

				// Column counter: it is incremented before each use, so the first stack lands in
				// column 2, matching the order used in UpdateData.
				int i = 1;
				switch (e.Col) 
				{
					// A new unit picked in column 1 changes only the display. Every stack's value
					// in that row is reformatted in the chosen unit.
					case 1:	// Unit Column

						switch (e.Row)
						{
							case 1:	
								foreach (fswStack stk in _stkColln)
								{
									i++;
									flxStacks[1, i] = stk.BaseLocation.X.GetValueWithFormat(flxStacks[1, 1].ToString(), "sigfig");
								}
								break;
							case 2:	
								foreach (fswStack stk in _stkColln)
								{
									i++;
									flxStacks[2, i] = stk.BaseLocation.Y.GetValueWithFormat(flxStacks[2, 1].ToString(), "sigfig");
								}
								break;
							case 3:	
								foreach (fswStack stk in _stkColln)
								{
									i++;
									flxStacks[3, i] = stk.BaseLocation.Z.GetValueWithFormat(flxStacks[3, 1].ToString(), "sigfig");
								}
								break;
							case 6:	
								foreach (fswStack stk in _stkColln)
								{
									i++;
									flxStacks[6, i] = stk.Length.GetValueWithFormat(flxStacks[6, 1].ToString(), "sigfig");
								}
								break;
							case 7:	
								foreach (fswStack stk in _stkColln)
								{
									i++;
									flxStacks[7, i] = stk.Theta1.GetValueWithFormat(flxStacks[7, 1].ToString(), "sigfig");
								}
								break;
							case 8:	
								foreach (fswStack stk in _stkColln)
								{
									i++;
									flxStacks[8, i] = stk.Theta2.GetValueWithFormat(flxStacks[8, 1].ToString(), "sigfig");
								}
								break;
							default:
								break;
						}
						break;
					default:	// Stack Columns
						if (e.Col >= 2)
						{
							// Get the stack
							fswStack stk = _stkColln.GetStackName(flxStacks[0, e.Col].ToString());

							if (stk != null)
							{

								switch (e.Row)
								{
									case 1:	
										// The typed text is read in the unit shown in column 1 of
										// the same row, and then the cell is rewritten from the
										// stored value. For example, typing 30 with unit m stores
										// 30 m and then shows it formatted to significant figures.
										stk.BaseLocation.X.ValidateUnitValue(flxStacks[1, e.Col].ToString(), flxStacks[1, 1].ToString(),false);
										grids.UpdateValue(flxStacks, 1, e.Col, stk.BaseLocation.X, flxStacks[1, 1].ToString(), "sigfig");
										break;
									case 2:	
										stk.BaseLocation.Y.ValidateUnitValue(flxStacks[2, e.Col].ToString(), flxStacks[2, 1].ToString(),false);
										grids.UpdateValue(flxStacks, 2, e.Col, stk.BaseLocation.Y, flxStacks[2, 1].ToString(), "sigfig");
										break;
									case 3:	
										stk.BaseLocation.Z.ValidateUnitValue(flxStacks[3, e.Col].ToString(), flxStacks[3, 1].ToString(),false);
										grids.UpdateValue(flxStacks, 3, e.Col, stk.BaseLocation.Z, flxStacks[3, 1].ToString(), "sigfig");
										break;
									case 6:	
										stk.Length.ValidateUnitValue(flxStacks[6, e.Col].ToString(), flxStacks[6, 1].ToString(),false);
										grids.UpdateValue(flxStacks, 6, e.Col, stk.Length, flxStacks[6, 1].ToString(), "sigfig");
										break;
									case 7:
										stk.Theta1.ValidateUnitValue(flxStacks[7, e.Col].ToString(), flxStacks[7, 1].ToString(),false);
										grids.UpdateValue(flxStacks, 7, e.Col, stk.Theta1, flxStacks[7, 1].ToString(), "sigfig");
										break;
									case 8:	
										stk.Theta2.ValidateUnitValue(flxStacks[8, e.Col].ToString(), flxStacks[8, 1].ToString(),false);
										grids.UpdateValue(flxStacks, 8, e.Col, stk.Theta2, flxStacks[8, 1].ToString(), "sigfig");
										break;
									case 9:	// Size me
										// Any value other than exactly "Yes" turns sizing off.
										if (flxStacks[9, e.Col].ToString() == "Yes") stk.SizeMe(true);
										else stk.SizeMe(false);
										break;
									default:
										break;
								}
					
								// Update Model and View
								stk.UpdateView(_stkColln, globals.fswUpdateViewEnum.uvData);
								stk.UpdateView(_stkColln, globals.fswUpdateViewEnum.uvStatus);
							}
						}
						break;
				}
			}
			catch(Exception ex)
			{
				// Any failure, including a rejected value, is rethrown wrapped with the handler's
				// name.
				throw new fsexFlaresimException("flxStacks_AfterEdit:",ex);
			}
				
		}

		private void viewStacks_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Prevent from user closing the form - hid instead
			if (e.CloseReason.ToString() == "UserClosing") 
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		#endregion

		#region grid_formatting

		public void UpdateColumns(int NoCols)
		{
			// number of surfaces + labels and values
			this.flxStacks.Cols.Count = NoCols + 2;

			// Update Columns
			for (int i=2;i<NoCols + 2;i++)
			{
				// Only stack columns get the scaled width and editing. Columns 0 and 1 keep their
				// settings.
				flxStacks.Cols[i].Width = (int)(grids.ColSizeRatio * 100);
				flxStacks.Cols[i].AllowEditing = true;
			}	
		}

		public void UpdateReferences()
		{
			_locationText = "";
			int i = 1;
			// Builds the list as Name1|Name2|…; the counter only detects the first location, which
			// has no leading separator. No locations leaves the text empty.
			foreach (fswLocation loc in _stkColln.GetCase().Locations)
			{
				i++;
				if (i == 2)
					_locationText = loc.Name;
				else
					_locationText = _locationText + "|" + loc.Name;
			}
		}

		public void UpdateData()
		{
			// Write out unit symbol in 2nd column
			flxStacks[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			flxStacks[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			flxStacks[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			flxStacks[4, 1] = "";
			flxStacks[6, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			flxStacks[7, 1] = fswFlaresim.UnitMgr.PlaneAngle.InterfaceUnit.Symbol;
			flxStacks[8, 1] = fswFlaresim.UnitMgr.PlaneAngle.InterfaceUnit.Symbol;
			flxStacks[9, 1] = "";

			int i = 1;
			foreach (fswStack stk in _stkColln)
			{
				i++;
				flxStacks[0, i] = stk.Name;
				grids.UpdateValue(flxStacks, 1, i, stk.BaseLocation.X, flxStacks[1, 1].ToString(), "sigfig");
				grids.UpdateValue(flxStacks, 2, i, stk.BaseLocation.Y, flxStacks[2, 1].ToString(), "sigfig");
				grids.UpdateValue(flxStacks, 3, i, stk.BaseLocation.Z, flxStacks[3, 1].ToString(), "sigfig");
				flxStacks[4, i] = stk.BaseLocation.ReferencePoint.Name;
				grids.UpdateValue(flxStacks, 6, i, stk.Length, flxStacks[6, 1].ToString(), "sigfig");
				grids.UpdateValue(flxStacks, 7, i, stk.Theta1, flxStacks[7, 1].ToString(), "sigfig");
				grids.UpdateValue(flxStacks, 8, i, stk.Theta2, flxStacks[8, 1].ToString(), "sigfig");
				// Row 9 shows the IsSized flag as Yes/No and is coloured as a specified input.
				if (stk.IsSized.Value) flxStacks[9, i] = "Yes"; else flxStacks[9, i] = "No";
				grids.SetStatusColour(flxStacks, 9, i, globals.StatusEnum.dnsSpecified);
			}
		}

		public void UpdateResults()
		{
			// Refreshes only the Length row, in the current length unit.
			flxStacks[6, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			int i = 1;
			foreach (fswStack stk in _stkColln)
			{
				i++;
				grids.UpdateValue(flxStacks, 6, i, stk.Length, flxStacks[6, 1].ToString(), "sigfig");
			}
		}

		public void UpdateStatus()
		{
			int i = 1;
			foreach (fswStack stk in _stkColln)
			{
				i++;
				// Row 10 shows status. An inactive stack shows Ignored no matter whether it is
				// ready; otherwise IsReady decides between Complete and InComplete.
				CellRange sr = flxStacks.GetCellRange(10, i, 10, i);
				if (stk.IsActive == false) 
				{
					sr.Data = globals.IgnoredText;
					sr.Style = grids.StatusStyle("Ignored");
				}
				else 
				{
					if (stk.IsReady())
					{
						sr.Style = grids.StatusStyle("Complete");
						sr.Data = globals.CompleteText;
					}
					else 
					{
						sr.Style = grids.StatusStyle("InComplete");
						sr.Data = globals.InCompleteText;
					}
				}
			}
		}

		#endregion

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.InitialDirectory = fswFlaresim.UserFolderPath ;
			saveFileDialog1.Filter = "Excel (*.xls)|*.xls|Comma Separated (*.csv)|*.csv|Text (*.txt)|*.txt";
			saveFileDialog1.OverwritePrompt = true;

			if(saveFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				string fn = saveFileDialog1.FileName ;
				// The file format is chosen from the file name's extension. Anything other than
				// .xls or .csv, .txt included, is saved tab-separated, with the fixed label and
				// header cells included.
				if (fn.EndsWith(".xls"))
					flxStacks.SaveGrid(fn, FileFormatEnum.Excel, FileFlags.IncludeFixedCells);
				else if (fn.EndsWith(".csv"))
					flxStacks.SaveGrid(fn, FileFormatEnum.TextComma, FileFlags.IncludeFixedCells);
				else
					flxStacks.SaveGrid(fn, FileFormatEnum.TextTab, FileFlags.IncludeFixedCells);
			}
		}
	}
}
