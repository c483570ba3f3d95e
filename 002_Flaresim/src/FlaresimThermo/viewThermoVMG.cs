/*
 * A user control that shows and edits the options of one thermo method object, and shows two of
 * its results. The constructor stores the model, and the Load handler lays out both grids and then
 * fills them from the model. Options grid edits run in two steps: BeforeEdit picks a combo list or
 * refuses the edit, and AfterEdit validates the text through the model and writes the cell back
 * from it. The package file path is validated when it is typed in or chosen in the file dialog,
 * and each such change redraws the form through UpdateData.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1FlexGrid;

namespace Flaresim.FlaresimThermo
{
	//----------------------------------------------------------------------------------------------
	///	<summary>	Interface to the Symmetry Fluids Engine thermo method options	</summary>
	//----------------------------------------------------------------------------------------------
	public class viewThermoVMG : UserControl
	{
		/// <summary>
		/// The model object given to the constructor; every handler and update routine reads or
		/// writes it, and it is never checked for null.
		/// </summary>
		private thermoVMG	_thermoObj;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox grpVMGPackage;
		private System.Windows.Forms.GroupBox grpOptions;
		private System.Windows.Forms.GroupBox grpResults;
		/// <summary>
		/// Column 0 holds labels, column 1 units and column 2 values; row 0 is the merged header,
		/// and rows 1 to 3 are temperature correction, isentropic efficiency and flash method.
		/// These row numbers are hard-coded in BeforeEdit, AfterEdit and UpdateData, so a new row
		/// must be added to all three.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid flxOptions;
		/// <summary>
		/// Read-only grid: row 1 shows fluid state across columns 1 and 2, and row 2 shows vapour
		/// fraction with its unit in column 1.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
		private System.Windows.Forms.Label lblThermoFile;
		private System.Windows.Forms.Button btnBrowseThermoFile;
		/// <summary>
		/// Holds the package file path, which is validated when focus leaves the box.
		/// </summary>
		private System.Windows.Forms.TextBox tbPackageFile;

		//==============================================================================================
		///	<summary>
		/// Define the View object and keep the model object so that the GUI can be bound to it.
		///	</summary>
		//==============================================================================================
		public viewThermoVMG(thermoVMG TheObj)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Keep the data object local so that it can be easily used for event and other handling
			_thermoObj = TheObj;

		}

		//==============================================================================================
		///	<summary>	This is the loading event for the View class that loads information
		///				into the form.	</summary>
		//==============================================================================================
		private void viewThermoVMG_Load(object sender, System.EventArgs e)
		{					
			// Setup the Options grid
			grids.UpdateSize(flxOptions,4,false);
			// The same header text is written to columns 0 to 2 of row 0 so the grid can merge
			// them into one cell.
			flxOptions.Rows[0].AllowMerging = true;
			CellRange range = flxOptions.GetCellRange(0,0,0,2);
			range.Data = string.Format("Options for {0} method",_thermoObj.MethodName);
			flxOptions.Rows[0].Style = grids.HeaderStyle;
			
			// These label rows must match the case numbers in the edit handlers.
			flxOptions[1,0] = "Correct Temperatures";
			flxOptions[2,0] = "Isentropic Efficiency";
			flxOptions[3,0] = "Flash Method";

			// Setup the Results grid
			grids.UpdateSize(flxResults,3,false);
			// Sets up the results header the same way as the options header.
			flxResults.Rows[0].AllowMerging = true;
			range = flxResults.GetCellRange(0,0,0,2);
			range.Data = string.Format("Results for {0} method at Reference T&P",_thermoObj.MethodName);
			flxResults.Rows[0].Style = grids.HeaderStyle;
			
			flxResults[1,0] = "Fluid State";
			flxResults[2,0] = "Vapour Fraction";
			
			// Load the data
			UpdateData();
			// Results are filled after the options; neither routine depends on the other.
			UpdateResults();

		}
		//==============================================================================================
		///	<summary>
		///		Control management of grid selection changes.
		///	</summary>
		//==============================================================================================
		private void flxOptions_BeforeSelChange ( object sender, C1.Win.C1FlexGrid.RangeEventArgs e )
		{
			// The selection is refused if the new range touches column 0 at all, or if it starts
			// on the header row.
			CellRange range = e.NewRange;
			// Never allow selection to move to column 0
			if (range.ContainsCol(0))
				e.Cancel = true;
			// Never allow selection to move to Row 0 since this is a merged header
			if (e.NewRange.r1 == 0)
				e.Cancel = true;

		}

		//==============================================================================================
		/// <summary>	Manage grid edits  </summary>
		//==============================================================================================
		private void flxOptions_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			//-------------  This is the unit column  -------------------
			if (e.Col == 1)
			{
				// Only the efficiency row has a unit the user may change.
				switch (e.Row)
				{
					// Offers the percent unit list; the chosen unit is applied in AfterEdit.
					case 2:		// Isentropic Efficiency
						// Allow editing efficiency in percent, but handle this on after edit
						flxOptions.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
						break;
					// Other units are fixed, and because ComboList belongs to the whole column, it
					// is cleared so the list from row 2 does not carry over.
					default:
						e.Cancel = true;
						flxOptions.Cols[1].ComboList = "";
						break;
				};

			}
			
			//------------- This is the value column  -------------------
			if (e.Col == 2)
			{
				// Each value cell gets its own editor here, because the combo list is shared by
				// column 2.
				switch (e.Row)
				{
					// C1FlexGrid reads a pipe-separated ComboList as the drop-down choices.
					case 1:		// UseTempCorrection
						flxOptions.Cols[2].ComboList = "Yes|No";
						break;
					// When HideFlashMethodOptions is set, the flash method cell is read-only.
					case 3:		// Flash method
						if (_thermoObj.HideFlashMethodOptions.Value)
						{
							e.Cancel = true;
							flxOptions.Cols[2].ComboList = "";
							return;
						}
						else
							flxOptions.Cols[2].ComboList = _thermoObj.FlashMethod.ChoiceText;	
						break;
					// Clearing the list lets the efficiency value be typed as free text.
					default:
						flxOptions.Cols[2].ComboList = "";	
						break;
				}
			}
		}

		//==============================================================================================
		/// <summary>	Manage grid data changes  </summary>
		//==============================================================================================
		private void flxOptions_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Records this grid in the shared fswFlaresim.LastFocus before any validation runs.
			fswFlaresim.LastFocus = flxOptions;
			//-------------  This is the unit column  -------------------
			if (e.Col == 1)
			{
				// A unit change does not validate anything; it redraws the stored efficiency in
				// cell [2,2] using the unit text now in [2,1].
				switch (e.Row)
				{
					case 2:		// IsentropicEfficiency
						grids.UpdateValue(flxOptions, 2, 2, _thermoObj.IsentropicEfficiency,
							flxOptions[2,1].ToString(),"sigfig");
						break;
				};
			}

			//-------------  This is the value column  -------------------
			if (e.Col == 2)
			{
				switch (e.Row)
				{
					// After validation the cell is rewritten from the model, so it shows the
					// stored value and not the raw typed text.
					case 1:		// UseTempCorrection
						_thermoObj.UseTempCorrection.ValidateBoolValue(flxOptions[1,2].ToString());
						grids.UpdateYesNo(flxOptions, 1, 2, _thermoObj.UseTempCorrection);
						break;
					// The typed number is read together with the unit currently in [2,1].
					case 2:		// IsentropicEfficiency
						_thermoObj.IsentropicEfficiency.ValidateUnitValue(flxOptions[2,2].ToString(),
							flxOptions[2,1].ToString(),false);
						grids.UpdateValue(flxOptions, 2, 2, _thermoObj.IsentropicEfficiency,
							flxOptions[2,1].ToString(),"sigfig");						
						break;
					case 3:		// FlashMethod
						// The flash method text is validated against the model before the cell is
						// redrawn.
						_thermoObj.FlashMethod.ValidateString(flxOptions[3,2].ToString(), false);
						grids.UpdateString(flxOptions, 3, 2, _thermoObj.FlashMethod);
						break;
				}

			}
		}
		//==============================================================================================
		///	<summary>
		///		Control management of grid selection changes.
		///	</summary>
		//==============================================================================================
		private void flxResults_BeforeSelChange ( object sender, C1.Win.C1FlexGrid.RangeEventArgs e )
		{
			// Never allow any selections for results
			e.Cancel = true;
		}
		//==============================================================================================
		/// <summary>	Manage grid edits  </summary>
		//==============================================================================================
		private void flxResults_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Never allow any edits for results
			e.Cancel = true;
		}


		//==============================================================================================
		///	<summary>	This routine is called to update all data on the form	</summary>
		//==============================================================================================
		public void UpdateData()
		{
			// Package file may be edited 
			tbPackageFile.Text = _thermoObj.VMGPackageFile.Value;

			// Units
			flxOptions[2,1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
			
			// Update all grid values
			grids.UpdateYesNo(flxOptions, 1, 2, _thermoObj.UseTempCorrection);
			// This uses the unit symbol written to [2,1] just above, so any unit picked in the
			// combo is reset to the interface percent unit whenever UpdateData runs.
			grids.UpdateValue(flxOptions, 2, 2, _thermoObj.IsentropicEfficiency, flxOptions[2,1].ToString(),"sigfig");
			grids.UpdateString(flxOptions, 3, 2, _thermoObj.FlashMethod);

		}
		//==============================================================================================
		///	<summary>	This routine is called to update results on the form	</summary>
		//==============================================================================================
		public void UpdateResults()
		{
			// Update Results
			flxResults.Rows[1].AllowMerging = true;
			// This overload writes across cells (1,1) to (1,2), which the row merge set just above
			// shows as one cell.
			grids.UpdateString(flxResults, 1, 1, 1, 2, _thermoObj.FluidState);
			
			// The unit symbol is written first because the next line formats the vapour fraction
			// in that unit.
			flxResults[2,1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
			grids.UpdateValue(flxResults, 2, 2, _thermoObj.VapourFraction, flxResults[2,1].ToString(),"sigfig");
		}


		//==============================================================================================
		///	<summary>	This routine opens the open file dialog	</summary>
		//==============================================================================================
		private void btnBrowseThermoFile_Click(object sender, System.EventArgs e)
		{
			// The dialog starts in the application folder joined with globals.FSWAppFolder;
			// RestoreDirectory puts the process working directory back when the dialog closes.
			OpenFileDialog Dlg = new OpenFileDialog();
			Dlg.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
			Dlg.RestoreDirectory = true;
			Dlg.Title = "Select Symmetry Fluids Engine Property File";
			Dlg.Filter = "Symmetry Fluids Engine Thermo files (*.thm)|*.thm";
			Dlg.FileName = "";

			// Now open the form
			if (Dlg.ShowDialog(this) == DialogResult.OK)
			{
				// The text box is set before validation, and then UpdateData overwrites it with
				// the model's stored path.
				tbPackageFile.Text = Dlg.FileName;
				_thermoObj.VMGPackageFile.ValidateFile(tbPackageFile.Text, true);
				UpdateData();
			}
		}

		//==============================================================================================
		///	<summary>	This is called when the package file path is edited.	</summary>
		//==============================================================================================
		private void tbPackageFile_Leave(object sender, System.EventArgs e)
		{		
			// Leave fires every time focus goes, even when the text is unchanged, so validation
			// runs again each time.
			_thermoObj.VMGPackageFile.ValidateFile(tbPackageFile.Text, true);
			UpdateData();		
		}

		//==============================================================================================
		///	<summary>	Clean up any resources used.	</summary>
		//==============================================================================================
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose; the base class is always
			// called.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		//==============================================================================================
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewThermoVMG));
			this.grpVMGPackage = new System.Windows.Forms.GroupBox();
			this.lblThermoFile = new System.Windows.Forms.Label();
			this.btnBrowseThermoFile = new System.Windows.Forms.Button();
			this.tbPackageFile = new System.Windows.Forms.TextBox();
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.flxOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.grpResults = new System.Windows.Forms.GroupBox();
			this.flxResults = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.grpVMGPackage.SuspendLayout();
			this.grpOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxOptions)).BeginInit();
			this.grpResults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxResults)).BeginInit();
			this.SuspendLayout();
			// 
			// grpVMGPackage
			// 
			this.grpVMGPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpVMGPackage.Controls.Add(this.lblThermoFile);
			this.grpVMGPackage.Controls.Add(this.btnBrowseThermoFile);
			this.grpVMGPackage.Controls.Add(this.tbPackageFile);
			this.grpVMGPackage.Location = new System.Drawing.Point(12, 13);
			this.grpVMGPackage.Margin = new System.Windows.Forms.Padding(4);
			this.grpVMGPackage.Name = "grpVMGPackage";
			this.grpVMGPackage.Padding = new System.Windows.Forms.Padding(4);
			this.grpVMGPackage.Size = new System.Drawing.Size(549, 90);
			this.grpVMGPackage.TabIndex = 7;
			this.grpVMGPackage.TabStop = false;
			this.grpVMGPackage.Text = "Symmetry Fluids Engine Package File";
			// 
			// lblThermoFile
			// 
			this.lblThermoFile.AutoSize = true;
			this.lblThermoFile.Location = new System.Drawing.Point(12, 50);
			this.lblThermoFile.Name = "lblThermoFile";
			this.lblThermoFile.Size = new System.Drawing.Size(442, 17);
			this.lblThermoFile.TabIndex = 2;
			this.lblThermoFile.Text = "Leave Symmetry Fluids Engine Package blank \n to select components in Flaresim";
			// 
			// btnBrowseThermoFile
			// 
			this.btnBrowseThermoFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowseThermoFile.Location = new System.Drawing.Point(511, 21);
			this.btnBrowseThermoFile.Name = "btnBrowseThermoFile";
			this.btnBrowseThermoFile.Size = new System.Drawing.Size(27, 22);
			this.btnBrowseThermoFile.TabIndex = 1;
			this.btnBrowseThermoFile.Text = "...";
			this.btnBrowseThermoFile.UseVisualStyleBackColor = true;
			this.btnBrowseThermoFile.Click += new System.EventHandler(this.btnBrowseThermoFile_Click);
			// 
			// tbPackageFile
			// 
			this.tbPackageFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbPackageFile.Location = new System.Drawing.Point(11, 22);
			this.tbPackageFile.Name = "tbPackageFile";
			this.tbPackageFile.Size = new System.Drawing.Size(494, 22);
			this.tbPackageFile.TabIndex = 0;
			this.tbPackageFile.Leave += new System.EventHandler(this.tbPackageFile_Leave);
			// 
			// grpOptions
			// 
			this.grpOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpOptions.Controls.Add(this.flxOptions);
			this.grpOptions.Location = new System.Drawing.Point(12, 109);
			this.grpOptions.Margin = new System.Windows.Forms.Padding(4);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Padding = new System.Windows.Forms.Padding(4);
			this.grpOptions.Size = new System.Drawing.Size(549, 126);
			this.grpOptions.TabIndex = 8;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "Options";
			// 
			// flxOptions
			// 
			this.flxOptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxOptions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxOptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxOptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxOptions.ColumnInfo = resources.GetString("flxOptions.ColumnInfo");
			this.flxOptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxOptions.Location = new System.Drawing.Point(13, 23);
			this.flxOptions.Margin = new System.Windows.Forms.Padding(4);
			this.flxOptions.Name = "flxOptions";
			this.flxOptions.Rows.Count = 4;
			this.flxOptions.Rows.DefaultSize = 17;
			this.flxOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxOptions.Size = new System.Drawing.Size(525, 86);
			this.flxOptions.TabIndex = 5;
			this.flxOptions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOptions_BeforeSelChange);
			this.flxOptions.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_BeforeEdit);
			this.flxOptions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_AfterEdit);
			// 
			// grpResults
			// 
			this.grpResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpResults.Controls.Add(this.flxResults);
			this.grpResults.Location = new System.Drawing.Point(12, 241);
			this.grpResults.Margin = new System.Windows.Forms.Padding(4);
			this.grpResults.Name = "grpResults";
			this.grpResults.Padding = new System.Windows.Forms.Padding(4);
			this.grpResults.Size = new System.Drawing.Size(549, 111);
			this.grpResults.TabIndex = 9;
			this.grpResults.TabStop = false;
			this.grpResults.Text = "Results";
			// 
			// flxResults
			// 
			this.flxResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxResults.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxResults.ColumnInfo = resources.GetString("flxResults.ColumnInfo");
			this.flxResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxResults.Location = new System.Drawing.Point(13, 25);
			this.flxResults.Margin = new System.Windows.Forms.Padding(4);
			this.flxResults.Name = "flxResults";
			this.flxResults.Rows.Count = 3;
			this.flxResults.Rows.DefaultSize = 17;
			this.flxResults.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.flxResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxResults.Size = new System.Drawing.Size(525, 65);
			this.flxResults.TabIndex = 6;
			this.flxResults.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxResults_BeforeSelChange);
			this.flxResults.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResults_BeforeEdit);
			// 
			// viewThermoVMG
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpResults);
			this.Controls.Add(this.grpOptions);
			this.Controls.Add(this.grpVMGPackage);
			this.Name = "viewThermoVMG";
			this.Size = new System.Drawing.Size(573, 355);
			this.Load += new System.EventHandler(this.viewThermoVMG_Load);
			this.grpVMGPackage.ResumeLayout(false);
			this.grpVMGPackage.PerformLayout();
			this.grpOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxOptions)).EndInit();
			this.grpResults.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxResults)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

	} // End class viewThermoVMG
} // End namespace
