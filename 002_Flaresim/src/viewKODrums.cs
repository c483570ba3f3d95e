/*
 * Shows every knock-out drum of a collection side by side in one grid, with flow inputs, vessel
 * inputs, calculated results and a status row, and lets the user edit inputs or switch display
 * units in place. Column 0 holds row labels, column 1 holds the unit for each row, and each drum
 * gets its own column from 2 on, with the drum's name in row 0. On load the form writes the
 * labels, sizes the columns to the drum count, and then runs the data, results and status fills.
 * Edits flow back through AfterEdit: a unit change re-renders the whole row, while a value change
 * is validated into the drum's property and the drum is asked to refresh its views. The fill
 * methods can be called from other threads and re-post themselves to the UI thread.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using Flaresim.ErrorHandling;
using Flaresim;

namespace Flaresim
{
	public class viewKODrums : Form
	{
		/// <summary>
		/// Drum collection being displayed; every drum column is filled by walking this collection
		/// in enumeration order, so column position depends on that order.
		/// </summary>
		private fswKODrums _koColln;
		private System.ComponentModel.IContainer components;
		private C1.Win.C1FlexGrid.C1FlexGrid flxKODrums;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.HelpProvider hlpFile;

		/// <summary>
		/// Keeps the collection reference for later fills and edits, and wires F1 help on the form
		/// to a topic id in the application help file.
		/// </summary>
		public viewKODrums(fswKODrums KODrumColl)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_koColln = KODrumColl;

			//Set up help file
			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
			hlpFile.SetHelpKeyword(this,"1901");

		}

		/// <summary>
		/// Disposes designer-created components only on an explicit dispose, not during
		/// finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewKODrums));
			this.flxKODrums = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnExport = new System.Windows.Forms.Button();
			this.hlpFile = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.flxKODrums)).BeginInit();
			this.SuspendLayout();
			// 
			// flxKODrums
			// 
			this.flxKODrums.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxKODrums.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxKODrums.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxKODrums.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.flxKODrums.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxKODrums.ColumnInfo = resources.GetString("flxKODrums.ColumnInfo");
			this.flxKODrums.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
			this.flxKODrums.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxKODrums.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
			this.flxKODrums.Location = new System.Drawing.Point(2, 4);
			this.flxKODrums.Name = "flxKODrums";
			this.flxKODrums.Rows.Count = 26;
			this.flxKODrums.Rows.DefaultSize = 17;
			this.flxKODrums.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxKODrums.Size = new System.Drawing.Size(658, 463);
			this.flxKODrums.TabIndex = 16;
			this.flxKODrums.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxKODrums_BeforeSelChange);
			this.flxKODrums.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxKODrums_BeforeEdit);
			this.flxKODrums.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxKODrums_AfterEdit);
			// 
			// btnExport
			// 
			this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnExport.Location = new System.Drawing.Point(2, 473);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(129, 28);
			this.btnExport.TabIndex = 17;
			this.btnExport.Text = "Export Table";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// viewKODrums
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(663, 504);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.flxKODrums);
			this.Icon = globals.AppIcon;
			this.MinimumSize = new System.Drawing.Size(679, 542);
			this.Name = "viewKODrums";
			this.Text = "KO Drum Summary";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewKODrums_FormClosing);
			this.Load += new System.EventHandler(this.viewKODrums_Load);
			((System.ComponentModel.ISupportInitialize)(this.flxKODrums)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Windows Form Events
		/// <summary>
		/// Writes the fixed layout: header rows 0, 5 and 17 in header style, then the labels in
		/// column 0. Columns must be created by UpdateColumns before the fill methods run, because
		/// they write to columns 2 and up.
		/// </summary>
		private void viewKODrums_Load(object sender, System.EventArgs e)
		{	
			//Set up grids first
			grids.UpdateRowSize(this.flxKODrums);
			grids.UpdateColSize(this.flxKODrums);	

			// Row 0 doubles as the drum-name row: UpdateData later writes each drum's name into
			// row 0 of its own column, and the edit handlers look drums up by that name.
			this.flxKODrums[0,0] = "Flow Data";
			this.flxKODrums.Rows[0].Style = grids.HeaderStyle;

			CellRange cr = this.flxKODrums.GetCellRange(0,0,0,1);
			cr.Style = grids.HeaderStyle;
			this.flxKODrums[1,0]="Gas Mass Flow";
			this.flxKODrums[2,0]="Gas Actual Volume Flow"	;
			this.flxKODrums[3,0]="Liq.Mass Flow";
			this.flxKODrums[4,0]="Liq.Actual Volume Flow";
			// Resets the label cells back to normal style so only the header row itself keeps
			// header styling.
			cr = this.flxKODrums.GetCellRange(1,0,4,0);		
			cr.Style = this.flxKODrums.Styles.Normal;
			
			//Create Headers
			this.flxKODrums[5,0] = "Vessel Data";
			this.flxKODrums.Rows[5].Style = grids.HeaderStyle;

			cr = this.flxKODrums.GetCellRange(5,0,5,1);
			cr.Style = grids.HeaderStyle;
			this.flxKODrums[6,0]="Calculation Type";
			this.flxKODrums[7,0]="Vessel Type";
			this.flxKODrums[8,0]="End Type";
			this.flxKODrums[9,0]="Initial Liquid Level";
			this.flxKODrums[10,0]="Max.Allowed Liquid Level";
			this.flxKODrums[11,0]="Liquid Holdup Time";
			this.flxKODrums[12,0]="Liquid Level";
			this.flxKODrums[13,0]="Droplet Diameter";
			this.flxKODrums[14,0]="L/D Ratio";
			this.flxKODrums[15,0]="Tan Tan Length";
			this.flxKODrums[16,0]="Diameter";
			cr = this.flxKODrums.GetCellRange(6,0,16,0);	
			cr.Style = this.flxKODrums.Styles.Normal;

			this.flxKODrums[17,0] = "Results";
			this.flxKODrums.Rows[17].Style = grids.HeaderStyle;

			cr = this.flxKODrums.GetCellRange(17,0,17,1);
			cr.Style = grids.HeaderStyle;
			this.flxKODrums[18,0]="Capacity Ok";
			this.flxKODrums[19,0]="Diameter";
			this.flxKODrums[20,0]="Tan Tan Length";
			this.flxKODrums[21,0]="L/D Ratio";
			this.flxKODrums[22,0]="Droplet Diameter";
			this.flxKODrums[23,0]="Holdup Time";
			this.flxKODrums[24,0]="Liquid Level";
			this.flxKODrums[25,0]="Status";
			cr = this.flxKODrums.GetCellRange(18,0,25,0);	
			cr.Style = this.flxKODrums.Styles.Normal;
		
			//Then columns for KO drums
			UpdateColumns(_koColln.Count());
			UpdateReferences();
			UpdateData();
			UpdateResults();
			UpdateStatus();

		}

		/// <summary>
		/// Blocks any selection that touches the label column or one of the three header rows, so
		/// the user cannot select or edit labels and section titles.
		/// </summary>
		private void flxKODrums_BeforeSelChange(object sender, RangeEventArgs e)
		{
			CellRange cr = e.NewRange;	
			if(cr.ContainsCol(0)){e.Cancel = true;}
			// Re-reads the new range; a selection already cancelled by the column check may be
			// cancelled again here with no further effect.
			cr = e.NewRange;
			if(cr.ContainsRow(0) ||cr.ContainsRow(5) || cr.ContainsRow(17)){e.Cancel = true;}
		}

		/// <summary>
		/// Prepares the in-cell editor. In the unit column it loads the unit choices that match the
		/// row's quantity; in drum columns it loads choice lists for the three enumerated inputs
		/// and plain text for the rest.
		/// </summary>
		private void flxKODrums_BeforeEdit(object sender, RowColEventArgs e)
		{
			// Unit column: each listed row returns at once with its combo list set, so the
			// drum-column logic below never runs for column 1.
			if(e.Col == 1)
			{
				switch(e.Row)
				{
					case 15:
					case 16:
					case 17:
					case 20:
							flxKODrums.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
							return;
					case 1:
					case 3:
							flxKODrums.Cols[1].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
							return;
					case 2:
					case 4:
							flxKODrums.Cols[1].ComboList = fswFlaresim.UnitMgr.VolumeFlow.FlexGridText;
							return;
					case 9:
					case 10:
					case 12:
					case 24:
							flxKODrums.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
							return;
					case 11:
					case 23:
							flxKODrums.Cols[1].ComboList = fswFlaresim.UnitMgr.Time.FlexGridText;
							return;
					case 13:
					case 22:
							flxKODrums.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
							return;
					// Rows with no unit family, such as the dimensionless L/D ratio, the text rows
					// and the status row, get no list and cannot be edited in the unit column.
					default:
						flxKODrums.Cols[1].ComboList = "";
						e.Cancel = true;
						return;
				}
			}

			// Results and status rows (18 and below) are read-only in drum columns. Execution
			// still continues, so the combo list below is still set for the cancelled cell.
			if(e.Row > 16){e.Cancel = true;}
  
			if(e.Col >= 2)
			{
				// Finds the drum by the name shown in row 0 of the edited column.
				fswKODrum k = _koColln.GetKODrumName(this.flxKODrums[0, e.Col].ToString());
				switch(e.Row)
				{ 
					case 6:		flxKODrums.Cols[e.Col].ComboList = k.CalculationType.ChoiceText;
						break;
					case 7:		flxKODrums.Cols[e.Col].ComboList = k.VesselType.ChoiceText;
						break;
					case 8:		flxKODrums.Cols[e.Col].ComboList = k.EndType.ChoiceText;
						break;
					default:	flxKODrums.Cols[e.Col].ComboList = "";
						break;
				}
			}
		}

		/// <summary>
		/// Commits an edit. A change in column 1 re-renders that row for every drum in the chosen
		/// unit, and a change in a drum column parses the text into the drum's property. Any
		/// exception is rethrown wrapped, with the handler name as a prefix.
		/// </summary>
		private void flxKODrums_AfterEdit(object sender, RowColEventArgs e)
		{
			try
			{
				// Records the grid as the last focused control in shared application state.
				fswFlaresim.LastFocus = this.flxKODrums;

				if(e.Col == 1)
				{
					// Drum columns start at 2, so the counter starts at 1 and is incremented
					// before each use, giving column 2 for the first drum.
					int cnt = 1;
					switch(e.Row)
					{ 
						// The new unit symbol now sits in column 1 of the edited row, and
						// UpdateValue formats each drum's stored value in that unit.
						case 1: foreach(fswKODrum kod in _koColln)
								{
									cnt++;
									grids.UpdateValue(this.flxKODrums, 1, cnt, kod.GasMassFlow, this.flxKODrums[1,1].ToString(),"sigfig");
								}
								break;
						case 2: foreach(fswKODrum kod in _koColln)
								{
									cnt++;
									grids.UpdateValue(this.flxKODrums, 2, cnt, kod.GasVolumeFlow, flxKODrums[2,1].ToString(),"sigfig");
								}
								break;
						case 3: foreach(fswKODrum kod in _koColln)
								{
									cnt++;
									grids.UpdateValue(this.flxKODrums, 3, cnt, kod.LiquidMassFlow, flxKODrums[3,1].ToString(),"sigfig");
								}
								break;
						case 4: foreach(fswKODrum kod in _koColln)
								{
									cnt++;
									grids.UpdateValue(this.flxKODrums, 4, cnt, kod.LiquidVolumeFlow, flxKODrums[4,1].ToString(),"sigfig");
								}
								break; 
						case 9: foreach(fswKODrum kod in _koColln)
								{
									cnt++;
									grids.UpdateValue(this.flxKODrums, 9, cnt, kod.InitialLiquidLevel, flxKODrums[9,1].ToString(),"sigfig");
								}
								break; 
						case 10: foreach(fswKODrum kod in _koColln)
								 {
									cnt++;
									grids.UpdateValue(this.flxKODrums, 10, cnt, kod.MaxAllowedLiquidLevel, flxKODrums[10,1].ToString(),"sigfig");
								 }
								 break;
						// Rows 11 to 16 depend on the drum's calculation mode: in "Sizing" mode
						// the holdup time and diameter come from the sizing properties and the
						// cell shows droplet diameter and L/D ratio, while otherwise the rating
						// properties, liquid level and tan-tan length are shown instead.
						case 11:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 if(kod.CalculationType.Value == "Sizing")
									 {
									 grids.UpdateValue(this.flxKODrums, 11, cnt, kod.LiquidHoldUpTimeSize, flxKODrums[11,1].ToString(),"sigfig");
									 }
									 else
									 {
											grids.UpdateValue(this.flxKODrums, 11, cnt, kod.LiquidHoldUpTimeRate, flxKODrums[11,1].ToString(),"sigfig");
									 }									
								 }
								 break; 
						// Liquid level is a rating-mode input only, so sizing drums show an empty
						// cell.
						case 12:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 if(kod.CalculationType.Value == "Sizing")
									 {
									 	this.flxKODrums[12,cnt] = "";
									 }
									 else
									 {
											grids.UpdateValue(this.flxKODrums, 12, cnt, kod.LiquidLevel, flxKODrums[12,1].ToString(),"sigfig");
									 }									
								 }
								 // Droplet diameter and L/D ratio are sizing inputs only; rating
								 // drums show an empty cell for rows 13 and 14.
								 break; 
						case 13:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 if(kod.CalculationType.Value == "Sizing")
									 {
										 grids.UpdateValue(this.flxKODrums, 13, cnt, kod.DropletDiameter, flxKODrums[13,1].ToString(),"sigfig");
									 }
									 else
									 {
										this.flxKODrums[13,cnt] = "";
									 }									
								 }
								 break;
						case 14:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 if(kod.CalculationType.Value == "Sizing")
									 {
										 grids.UpdateValue(this.flxKODrums, 14, cnt, kod.LDRatio, flxKODrums[14,1].ToString(),"sigfig");
									 }
									 else
									 {
										 this.flxKODrums[14,cnt] = "";
									 }									
								 }
								 break;
						// Tan-tan length is a rating input only; sizing drums show an empty cell.
						case 15:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 if(kod.CalculationType.Value == "Sizing")
									 {
										 this.flxKODrums[15,cnt] = "";
									 }
									 else
									 {
										 grids.UpdateValue(this.flxKODrums, 15, cnt, kod.Length, flxKODrums[15,1].ToString(),"sigfig");
									 }									
								 }
								 break;
						case 16:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 if(kod.CalculationType.Value == "Sizing")
									 {
										 grids.UpdateValue(this.flxKODrums, 16, cnt, kod.DiameterSize, flxKODrums[16,1].ToString(), "sigfig");
									 }
									 else
									 {
										 grids.UpdateValue(this.flxKODrums, 16, cnt, kod.DiameterRate, flxKODrums[16,1].ToString(), "sigfig");
									 }									
								 }
								 break;
						// Result rows only re-render in the new unit; they hold calculated values
						// and are not parsed back.
						case 19:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 grids.UpdateValue(this.flxKODrums, 19, cnt, kod.CalcDiameter, flxKODrums[19,1].ToString(),"sigfig");
								 }
								 break;
						case 20:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 grids.UpdateValue(this.flxKODrums, 20, cnt, kod.CalcLengthTanTan, flxKODrums[20,1].ToString(),"sigfig");
								 }
								 break;
						case 21:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 grids.UpdateValue(this.flxKODrums, 21, cnt, kod.CalcLDRatio, flxKODrums[21,1].ToString(),"sigfig");
								 }
								 break;
						case 22:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 grids.UpdateValue(this.flxKODrums, 22, cnt, kod.CalcDropDiameter, flxKODrums[22,1].ToString(),"sigfig");
								 }
								 break;
						case 23:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 grids.UpdateValue(this.flxKODrums, 23, cnt, kod.CalcHoldUpTime, flxKODrums[23,1].ToString(),"sigfig");
								 }
								 break;
						case 24:foreach(fswKODrum kod in _koColln)
								 {
									 cnt++;
									 grids.UpdateValue(this.flxKODrums, 24, cnt, kod.CalcLiquidLevel, flxKODrums[24,1].ToString(),"sigfig");
								 }
								 break;
					}
				}

				if(e.Col >= 2)
				{
					// A null result means no drum matched the column's name, and the edit is then
					// left as typed.
					fswKODrum k = _koColln.GetKODrumName(this.flxKODrums[0, e.Col].ToString());
					if(k !=null)
					{
						switch(e.Row)
						{
							// Each input is parsed from the cell text using the unit currently
							// shown in column 1 of the same row, then written back through
							// UpdateValue so the cell shows the stored value with consistent
							// formatting.
							case 1: k.GasMassFlow.ValidateUnitValue(this.flxKODrums[1,e.Col].ToString(), this.flxKODrums[1,1].ToString(), false); 
								grids.UpdateValue(this.flxKODrums, 1, e.Col, k.GasMassFlow, flxKODrums[1,1].ToString(),"sigfig");
								break;
							case 2: k.GasVolumeFlow.ValidateUnitValue(this.flxKODrums[2,e.Col].ToString(), this.flxKODrums[2,1].ToString(), false); 
								grids.UpdateValue(this.flxKODrums, 2, e.Col, k.GasVolumeFlow, flxKODrums[2,1].ToString(),"sigfig");
								break;
							case 3: k.LiquidMassFlow.ValidateUnitValue(this.flxKODrums[3,e.Col].ToString(), this.flxKODrums[3,1].ToString(), false);  
								grids.UpdateValue(this.flxKODrums, 3, e.Col, k.LiquidMassFlow, flxKODrums[3,1].ToString(),"sigfig");
								break;
							case 4: k.LiquidVolumeFlow.ValidateUnitValue(this.flxKODrums[4,e.Col].ToString(), this.flxKODrums[4,1].ToString(), false); 
								grids.UpdateValue(this.flxKODrums, 4, e.Col, k.LiquidVolumeFlow, flxKODrums[4,1].ToString(),"sigfig");
								break;
							// Enumerated inputs are validated as strings against the drum's choice
							// list and then redisplayed.
							case 6:	k.CalculationType.ValidateString(this.flxKODrums[6,e.Col].ToString(), false);
								grids.UpdateString(this.flxKODrums, 6, e.Col, k.CalculationType);
								break;
							case 7: k.VesselType.ValidateString(this.flxKODrums[7,e.Col].ToString(), false);
								grids.UpdateString(this.flxKODrums, 7, e.Col, k.VesselType);
								break;
							case 8: k.EndType.ValidateString(this.flxKODrums[8,e.Col].ToString(), false);
								grids.UpdateString(this.flxKODrums, 8, e.Col, k.EndType);	
								break;
							case 9: k.InitialLiquidLevel.ValidateUnitValue(this.flxKODrums[9,e.Col].ToString(), this.flxKODrums[9,1].ToString(), false); 
								grids.UpdateValue(this.flxKODrums, 9, e.Col, k.InitialLiquidLevel, flxKODrums[9,1].ToString(),"sigfig");
								break;
							case 10: k.MaxAllowedLiquidLevel.ValidateUnitValue(this.flxKODrums[10,e.Col].ToString(), this.flxKODrums[10,1].ToString(), false); 
								grids.UpdateValue(this.flxKODrums, 10, e.Col, k.MaxAllowedLiquidLevel, flxKODrums[10,1].ToString(),"sigfig");
								break;
							// The same grid row maps to a different property depending on the
							// drum's calculation mode, so the mode is checked before choosing
							// which property receives the value.
							case 11: if(k.CalculationType.Value == "Sizing")
									 {
										k.LiquidHoldUpTimeSize.ValidateUnitValue(this.flxKODrums[11,e.Col].ToString(), this.flxKODrums[11,1].ToString(), false); 
										grids.UpdateValue(this.flxKODrums, 11, e.Col, k.LiquidHoldUpTimeSize, flxKODrums[11,1].ToString(),"sigfig");
									 }
									 else
									 {
										k.LiquidHoldUpTimeRate.ValidateUnitValue(this.flxKODrums[11,e.Col].ToString(), this.flxKODrums[11,1].ToString(), false); 
										grids.UpdateValue(this.flxKODrums, 11, e.Col, k.LiquidHoldUpTimeRate, flxKODrums[11,1].ToString(),"sigfig");
									 }
								 break;
							// Typing into a cell that does not apply to the current mode clears it
							// instead of storing the value.
							case 12: if(k.CalculationType.Value == "Sizing")
									 {
										 this.flxKODrums[12,e.Col] = "";
									 }
									 else
									 {
										k.LiquidLevel.ValidateUnitValue(this.flxKODrums[12,e.Col].ToString(), this.flxKODrums[12,1].ToString(), false); 
										grids.UpdateValue(this.flxKODrums, 12, e.Col, k.LiquidLevel, flxKODrums[12,1].ToString(),"sigfig");
									 }
								 break;
							case 13: if(k.CalculationType.Value == "Sizing")
									 {
										k.DropletDiameter.ValidateUnitValue(this.flxKODrums[13,e.Col].ToString(), this.flxKODrums[13,1].ToString(), false); 
										grids.UpdateValue(this.flxKODrums, 13, e.Col, k.DropletDiameter, flxKODrums[13,1].ToString(),"sigfig");
									 }
									 else
									 {
										this.flxKODrums[13,e.Col] = "";
									 }	
								 break;
							case 14: if(k.CalculationType.Value == "Sizing")
									 {
										k.LDRatio.ValidateUnitValue(this.flxKODrums[14,e.Col].ToString(), this.flxKODrums[14,1].ToString(), false); 
										grids.UpdateValue(this.flxKODrums, 14, e.Col, k.LDRatio, flxKODrums[14,1].ToString(),"sigfig");
									 }
									 else
									 {
										this.flxKODrums[14,e.Col] = "";
									 }									
								 break;
							case 15: if(k.CalculationType.Value == "Sizing")
									 {
										this.flxKODrums[15,e.Col] = ""; 
									 }
									 else
									 {
										// Unlike the other inputs, tan-tan length passes true as
										// the last validation argument.
										k.Length.ValidateUnitValue(this.flxKODrums[15,e.Col].ToString(), this.flxKODrums[15,1].ToString(), true); 
										grids.UpdateValue(this.flxKODrums, 15, e.Col, k.Length, flxKODrums[15,1].ToString(),"sigfig");
									 }
								 break;
							case 16: if(k.CalculationType.Value == "Sizing")
									 {
										 k.DiameterSize.ValidateUnitValue(this.flxKODrums[16,e.Col].ToString(), this.flxKODrums[16,1].ToString(), false); 
										 grids.UpdateValue(this.flxKODrums, 16, e.Col, k.DiameterSize, flxKODrums[16,1].ToString(),"sigfig");
									 }
									 else
									 {
										 k.DiameterRate.ValidateUnitValue(this.flxKODrums[16,e.Col].ToString(), this.flxKODrums[16,1].ToString(), false); 
										 grids.UpdateValue(this.flxKODrums, 16, e.Col, k.DiameterRate, flxKODrums[16,1].ToString(),"sigfig");
									 }
								 break;
						}
						// After any committed drum edit, the drum is asked to refresh the data
						// views and then the status views of the collection.
						k.UpdateView(this._koColln, globals.fswUpdateViewEnum.uvData);
						k.UpdateView(this._koColln, globals.fswUpdateViewEnum.uvStatus);
					}
				}
			}
			catch(Exception ex)
			{
				throw new Flaresim.ErrorHandling.fsexFlaresimException("flxKODrums_AfterEdit:",ex);
			}
		}

		#endregion

		/// <summary>
		/// Hides the form instead of closing it when the user closes it, so the same instance can
		/// be shown again. Other close reasons, such as application exit, are left to close
		/// normally.
		/// </summary>
		private void viewKODrums_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) 
		{
			if (e.CloseReason.ToString()=="UserClosing") 
			{ 
				e.Cancel=true; 
				this.Hide(); 
			}
		}
		#region Implimentation

		/// <summary>
		/// Sets the grid to one column per drum plus the label and unit columns, then applies a
		/// width and editing flag to a range of columns starting at index 2.
		/// </summary>
		public void UpdateColumns(int NoCols)
		{
			//Update columns that are present
			this.flxKODrums.Cols.Count = NoCols+2;
			for(int l = 2; l < NoCols; l++)
			{
				this.flxKODrums.Cols[l].Width = (int)(100 * grids.ColSizeRatio);
				this.flxKODrums.Cols[l].AllowEditing = true;
			}
		}

		#region Update Methods
				
		public void UpdateReferences()
		{

		}
		private delegate void UpdateDataDelegate();
		/// <summary>
		/// Fills the unit column and all input rows for every drum. When called off the UI thread
		/// it queues itself with BeginInvoke and returns at once, so the caller does not wait for
		/// the grid to update.
		/// </summary>
		public void UpdateData()
		{  
			if(this.flxKODrums.InvokeRequired) 
			{
				this.BeginInvoke(new UpdateDataDelegate(UpdateData)); 
				return; 
			}
			//Update units
			this.flxKODrums[1,1] = fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
			this.flxKODrums[2,1] = fswFlaresim.UnitMgr.VolumeFlow.InterfaceUnit.Symbol;
			this.flxKODrums[3,1] = fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;
			this.flxKODrums[4,1] = fswFlaresim.UnitMgr.VolumeFlow.InterfaceUnit.Symbol;

			// Rows 6 to 8 hold text choices and row 14 is a ratio, so they have no unit.
			this.flxKODrums[6,1] = "";
			this.flxKODrums[7,1] = "";
			this.flxKODrums[8,1] = "";
			this.flxKODrums[9,1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
			this.flxKODrums[10,1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
			this.flxKODrums[11,1] = fswFlaresim.UnitMgr.Time.InterfaceUnit.Symbol;
			this.flxKODrums[12,1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
			this.flxKODrums[13,1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
			this.flxKODrums[14,1] = "";
			this.flxKODrums[15,1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			this.flxKODrums[16,1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;

			//Update data for each drum
			int cnt = 1;
			foreach(fswKODrum kod in _koColln)
			{	
				cnt++;
				this.flxKODrums[0,cnt]=kod.Name;
				grids.UpdateValue(this.flxKODrums, 1, cnt, kod.GasMassFlow, flxKODrums[1,1].ToString(),"sigfig");
				grids.UpdateValue(this.flxKODrums, 2, cnt, kod.GasVolumeFlow, flxKODrums[2,1].ToString(),"sigfig");
				grids.UpdateValue(this.flxKODrums, 3, cnt, kod.LiquidMassFlow, flxKODrums[3,1].ToString(),"sigfig");
				grids.UpdateValue(this.flxKODrums, 4, cnt, kod.LiquidVolumeFlow, flxKODrums[4,1].ToString(),"sigfig");
				grids.UpdateString(this.flxKODrums, 6, cnt, kod.CalculationType);
				grids.UpdateString(this.flxKODrums, 7, cnt, kod.VesselType);
				grids.UpdateString(this.flxKODrums, 8, cnt, kod.EndType);
				grids.UpdateValue(this.flxKODrums, 9, cnt, kod.InitialLiquidLevel, flxKODrums[9,1].ToString(),"sigfig");
				grids.UpdateValue(this.flxKODrums, 10, cnt, kod.MaxAllowedLiquidLevel, flxKODrums[10,1].ToString(),"sigfig");
				// Per drum, "Sizing" mode shows holdup time from the sizing property, droplet
				// diameter, L/D ratio and the sizing diameter, and blanks liquid level and tan-tan
				// length. Every other mode shows the rating properties and blanks the two
				// sizing-only rows, matching what AfterEdit accepts.
				if(kod.CalculationType.Value == "Sizing")
				{
					grids.UpdateValue(this.flxKODrums, 11, cnt, kod.LiquidHoldUpTimeSize, flxKODrums[11,1].ToString(),"sigfig");
					this.flxKODrums[12,cnt]=""; 
					grids.UpdateValue(this.flxKODrums, 13, cnt, kod.DropletDiameter, flxKODrums[13,1].ToString(),"sigfig");
					grids.UpdateValue(this.flxKODrums, 14, cnt, kod.LDRatio, flxKODrums[14,1].ToString(),"sigfig");
					this.flxKODrums[15,cnt]="";
					grids.UpdateValue(this.flxKODrums, 16, cnt, kod.DiameterSize, flxKODrums[16,1].ToString(), "sigfig");
				}
				else
				{
					grids.UpdateValue(this.flxKODrums, 11, cnt, kod.LiquidHoldUpTimeRate, flxKODrums[11,1].ToString(),"sigfig");
					grids.UpdateValue(this.flxKODrums, 12, cnt, kod.LiquidLevel, flxKODrums[12,1].ToString(),"sigfig");
					this.flxKODrums[13,cnt]=""; 
					this.flxKODrums[14,cnt]="";
					grids.UpdateValue(this.flxKODrums, 15, cnt, kod.Length, flxKODrums[15,1].ToString(),"sigfig");
					grids.UpdateValue(this.flxKODrums, 16, cnt, kod.DiameterRate, flxKODrums[16,1].ToString(), "sigfig");
				}															  
			}
		}

		private delegate void UpdateResultsDelegate();
		/// <summary>
		/// Fills the unit column and calculated values for result rows 18 to 24, re-posting to the
		/// UI thread with BeginInvoke when needed.
		/// </summary>
		public void UpdateResults()
		{
			if(this.flxKODrums.InvokeRequired) 
			{
				this.BeginInvoke(new UpdateResultsDelegate(UpdateResults)); 
				return; 
			}

			//Update units
			this.flxKODrums[18,1] = "";
			this.flxKODrums[19,1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			this.flxKODrums[20,1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			this.flxKODrums[21,1] = "";
			this.flxKODrums[22,1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
			this.flxKODrums[23,1] = fswFlaresim.UnitMgr.Time.InterfaceUnit.Symbol;
			this.flxKODrums[24,1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
			
					int cnt = 1;
					foreach(fswKODrum kod in _koColln)
					{	
					cnt++;
					// Results are always written from the calculated properties, whatever the
					// calculation mode.
					grids.UpdateString(this.flxKODrums, 18, cnt, kod.SufficientCapacity);
					grids.UpdateValue(this.flxKODrums, 19, cnt, kod.CalcDiameter, flxKODrums[19,1].ToString(),"sigfig");
					grids.UpdateValue(this.flxKODrums, 20, cnt, kod.CalcLengthTanTan, flxKODrums[20,1].ToString(),"sigfig");
					grids.UpdateValue(this.flxKODrums, 21, cnt, kod.CalcLDRatio, flxKODrums[21,1].ToString(),"sigfig");
					grids.UpdateValue(this.flxKODrums, 22, cnt, kod.CalcDropDiameter, flxKODrums[22,1].ToString(),"sigfig");
					grids.UpdateValue(this.flxKODrums, 23, cnt, kod.CalcHoldUpTime, flxKODrums[23,1].ToString(),"sigfig");
					grids.UpdateValue(this.flxKODrums, 24, cnt, kod.CalcLiquidLevel, flxKODrums[24,1].ToString(),"sigfig");
					}	
		}

		private delegate void UpdateStatusDelegate();
		/// <summary>
		/// Writes each drum's status text and style into row 25, re-posting to the UI thread with
		/// BeginInvoke when needed.
		/// </summary>
		public void UpdateStatus()
		{
			if(this.flxKODrums.InvokeRequired) 
			{
				this.BeginInvoke(new UpdateStatusDelegate(UpdateStatus)); 
				return; 
			}
			int cnt = 1;
			foreach(fswKODrum kod in _koColln)
			{
				cnt++;
				CellRange cr = this.flxKODrums.GetCellRange(25, cnt, 25, cnt);
				// Inactive drums show as ignored without checking readiness. Active drums are
				// complete when IsReady returns true and incomplete otherwise.
				if(!kod.IsActive)
				{
					cr.Data = globals.IgnoredText;
					cr.Style = grids.StatusStyle("Ignored");
				}
				else if(kod.IsReady())
				{
					cr.Style = grids.StatusStyle("Complete");
					cr.Data = globals.CompleteText;
				}
				else
				{
					cr.Style = grids.StatusStyle("InComplete");
					cr.Data = globals.InCompleteText;
				}
			}
		}

		#endregion

		#endregion

		/// <summary>
		/// Hands the whole grid, labels and units included, to the shared grid helper for saving.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			grids.SaveGrid(flxKODrums);
		}


	}
}
