/*
 * Shows a grid that compares every environment in a collection side by side. Each environment gets
 * one column from index 2, column 0 holds row labels and column 1 holds the display unit for each
 * row. Load writes the fixed labels, then sizes the columns with UpdateColumns before UpdateData,
 * UpdateResults and UpdateStatus fill them, because those methods write into columns 2 and up.
 * Edit handlers restrict which cells can be changed. Changing a unit in column 1 redisplays the
 * whole row in the new unit. Changing a value in another column validates it into the matching
 * environment, then asks that environment to refresh its views.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Flaresim.ErrorHandling;

namespace Flaresim
{
	public class viewEnvironments : System.Windows.Forms.Form
	{
		/// <summary>
		/// Environments shown in the grid; enumeration order decides their columns, the first going
		/// to column 2.
		/// </summary>
		private fswEnvironments _envColln;
		/// <summary>
		/// Designer container, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private C1.Win.C1FlexGrid.C1FlexGrid flxEnvs;
		private System.Windows.Forms.Button btnExport;
		private HelpProvider hlpFile;

		public viewEnvironments(fswEnvironments PointColl)
		{
			// Designer controls must exist before the help provider is configured below.
			InitializeComponent();
      _envColln = PointColl;

      // Binds F1 on this form to a topic id in the application help file.
      hlpFile.HelpNamespace = fswFlaresim.HelpFile;
      this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
      this.hlpFile.SetHelpKeyword(this, "1272");
    }

		/// <summary>
		/// Fills the fixed labels and styles, then the per-environment columns; the grid's 14 rows
		/// are set in InitializeComponent.
		/// </summary>
		private void viewEnvs_Load(object sender, System.EventArgs e)
		{
			//display the non-changing items in the grid
			grids.UpdateRowSize(flxEnvs);
      grids.UpdateColSize(flxEnvs);

      //Main heading
      flxEnvs[0,0] = "Name";
      flxEnvs.Rows[0].Style = grids.HeaderStyle;
      // Styles the top-left label and unit cells as a header, matching row 0.
      CellRange c = flxEnvs.GetCellRange(0, 0, 0, 1);
      c.Style = grids.HeaderStyle;

      flxEnvs[1,0] = "Wind Speed";
      flxEnvs[2,0] = "Wind Direction";
      flxEnvs[3,0] = "Temperature";
      flxEnvs[4,0] = "Humidity";
      flxEnvs[5,0] = "Pressure";
      flxEnvs[6,0] = "Solar Radiation";
      flxEnvs[7,0] = "Background Noise";
			flxEnvs[8, 0] = "Transmissivity Method";
			flxEnvs[9, 0] = "Specified Transmissivity";
			// Label cells under a header row are set back to normal style so they read as plain
			// labels.
			c = flxEnvs.GetCellRange(1, 0, 9, 0);
      c.Style = flxEnvs.Styles.Normal;

      // Row 10 is a second header that splits inputs (rows 1 to 9) from results (rows 11 to 13).
      flxEnvs[10,0] = "Results";
      flxEnvs.Rows[10].Style = grids.HeaderStyle;
      c = flxEnvs.GetCellRange(10, 0, 10, 1);
      c.Style = grids.HeaderStyle;

      flxEnvs[11,0] = "Min Transmissivity";
			flxEnvs[12, 0] = "Max Transmissivity";
			flxEnvs[13,0] = "Status";
			c = flxEnvs.GetCellRange(11, 0, 13, 0);
      c.Style = flxEnvs.Styles.Normal;

			// Columns must be resized first, because the update methods index columns 2 to
			// Count()+1.
			UpdateColumns(_envColln.Count());
			UpdateData();
      UpdateResults();
      UpdateStatus();
    }

    /// <summary>
    /// Rejects any selection touching the label column or either header row, so those cells can
    /// never be picked or edited.
    /// </summary>
    private void flxEnvs_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
    {
      if (e.NewRange.ContainsCol(0)) e.Cancel = true;	//can't change name
      if (e.NewRange.ContainsRow(0) || e.NewRange.ContainsRow(10)) e.Cancel = true;
    }
    private void flxEnvs_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
    {
      // ComboList belongs to the whole column, so each case overwrites it to avoid showing a list
      // left over from another row.
      if (e.Col == 1)	//edit units
      {
        // Rows 8, 10 and 13 have no unit, so editing their unit cell falls to default and is
        // cancelled.
        switch (e.Row)
        {
          case 1:
            flxEnvs.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
            break;
          case 2:
            flxEnvs.Cols[1].ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText;
            break;
          case 3:
            flxEnvs.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
            break;
          case 4:
            flxEnvs.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
            break;
          case 5:
            flxEnvs.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
            break;
          case 6:
            flxEnvs.Cols[1].ComboList = fswFlaresim.UnitMgr.Radiation.FlexGridText;
            break;
          case 7:
            flxEnvs.Cols[1].ComboList = fswFlaresim.UnitMgr.Noise.FlexGridText;
            break;
					// User-set transmissivity and both result limits share the fraction unit list.
					case 9:
					case 11:
					case 12:
						flxEnvs.Cols[1].ComboList = fswFlaresim.UnitMgr.Fraction.FlexGridText;
						break;
					default:
            flxEnvs.Cols[1].ComboList = "";
            e.Cancel = true;
            break;
        }
      }
      else if (e.Col > 1) //edit value
      {
        // Row 0 of each value column holds the environment name, which is the key used to find the
        // environment being edited.
        fswEnvironment wEnv = _envColln.GetEnvironmentName(flxEnvs[0,e.Col].ToString());
        switch (e.Row)
        {
          case 1:	//wind speed
          case 2:
          case 3:
          case 4:
          case 5:
          case 6:
					case 7:
						flxEnvs.Cols[e.Col].ComboList = "";
            break;
					case 8:
						flxEnvs.Cols[e.Col].ComboList = wEnv.TransmissivityMethodString.ChoiceText;
						break;
					// The specified transmissivity can be typed only while the method is
					// "UserSpecified"; otherwise the edit is cancelled.
					case 9:
						if (wEnv.TransmissivityMethodString.Value != "UserSpecified")
							e.Cancel = true;
						flxEnvs.Cols[e.Col].ComboList = "";
						break;
					default:
            flxEnvs.Cols[e.Col].ComboList = "";
            e.Cancel = true;
            break;
        }
      }
		}

		private void flxEnvs_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				// Records this grid as the last focused control before any change is applied.
				fswFlaresim.LastFocus = this.flxEnvs;
				if (e.Col == 1) //changed units
				{
					// Starts at 1 and increments before each write, so the first environment lands
					// in column 2; e.g. three environments fill columns 2, 3 and 4.
					int i = 1;
					switch (e.Row)
					{
						case 1: //wind speed
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								// Reads the newly chosen unit from column 1 of the same row and
								// re-formats each stored value in it, so only the display changes,
								// not the stored data.
								flxEnvs[1, i] = Ev.WindSpeed.GetValueWithFormat(flxEnvs[1, 1].ToString(), "sigfig");
							}
							break;
						case 2: //wind direction
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								flxEnvs[2, i] = Ev.WindDirection.GetValueWithFormat(flxEnvs[2, 1].ToString(), "sigfig");
							}
							break;
						case 3: //temperature
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								flxEnvs[3, i] = Ev.Temperature.GetValueWithFormat(flxEnvs[3, 1].ToString(), "sigfig");
							}
							break;
						case 4: //humidity
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								flxEnvs[4, i] = Ev.Humidity.GetValueWithFormat(flxEnvs[4, 1].ToString(), "sigfig");
							}
							break;
						case 5: //pressure
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								flxEnvs[5, i] = Ev.Pressure.GetValueWithFormat(flxEnvs[5, 1].ToString(), "sigfig");
							}
							break;
						case 6: //solarradiation
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								flxEnvs[6, i] = Ev.SolarRadiation.GetValueWithFormat(flxEnvs[6, 1].ToString(), "sigfig");
							}
							break;
						case 7: //background noise
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								flxEnvs[7, i] = Ev.Noise.GetValueWithFormat(flxEnvs[7, 1].ToString(), "sigfig");
							}
							break;
						// Rows 9, 11 and 12 keep the cell blank for environments where the value
						// doesn't apply under their method.
						case 9: //transmissivity
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								if (Ev.TransmissivityMethodString.Value == "UserSpecified")
									flxEnvs[9, i] = Ev.Transmissivity.GetValueWithFormat(flxEnvs[9, 1].ToString(), "sigfig");
								else flxEnvs[9, i] = "";
							}
							break;
						case 11: //transmissivity min
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								if (Ev.TransmissivityMethodString.Value != "UserSpecified")
									flxEnvs[11, i] = Ev.TransmissivityMin.GetValueWithFormat(flxEnvs[11, 1].ToString(), "sigfig");
								else flxEnvs[11, i] = "";
							}
							break;
						case 12: //transmissivity max
							foreach (fswEnvironment Ev in _envColln)
							{
								i++;
								if (Ev.TransmissivityMethodString.Value != "UserSpecified")
									flxEnvs[12, i] = Ev.TransmissivityMax.GetValueWithFormat(flxEnvs[12, 1].ToString(), "sigfig");
								else flxEnvs[12, i] = "";
							}
							break;
					}
				}
				else if (e.Col >= 2) //edited a value
				{
					// Looks the environment up by the name in row 0; if no match is found, the
					// edit is not applied.
					fswEnvironment wEnv = _envColln.GetEnvironmentName(flxEnvs[0, e.Col].ToString());
					if (wEnv != null)
					{
						switch (e.Row)
						{
							case 1:	//wind speed
								// The typed text is read in the row's current unit, and then the
								// cell is rewritten from the stored value, so the displayed value
								// reflects what was accepted.
								wEnv.WindSpeed.ValidateUnitValue(flxEnvs[1, e.Col].ToString(), flxEnvs[1, 1].ToString(), false);
								grids.UpdateValue(flxEnvs, 1, e.Col, wEnv.WindSpeed, flxEnvs[1, 1].ToString(), "sigfig");
								break;
							case 2: //wind direction
								wEnv.WindDirection.ValidateUnitValue(flxEnvs[2, e.Col].ToString(), flxEnvs[2, 1].ToString(), false);
								grids.UpdateValue(flxEnvs, 2, e.Col, wEnv.WindDirection, flxEnvs[2, 1].ToString(), "sigfig");
								break;
							case 3: //temperature
								wEnv.Temperature.ValidateUnitValue(flxEnvs[3, e.Col].ToString(), flxEnvs[3, 1].ToString(), false);
								grids.UpdateValue(flxEnvs, 3, e.Col, wEnv.Temperature, flxEnvs[3, 1].ToString(), "sigfig");
								break;
							case 4: //humidity
								wEnv.Humidity.ValidateUnitValue(flxEnvs[4, e.Col].ToString(), flxEnvs[4, 1].ToString(), false);
								grids.UpdateValue(flxEnvs, 4, e.Col, wEnv.Humidity, flxEnvs[4, 1].ToString(), "sigfig");
								break;
							case 5: //pressure
								wEnv.Pressure.ValidateUnitValue(flxEnvs[5, e.Col].ToString(), flxEnvs[5, 1].ToString(), false);
								grids.UpdateValue(flxEnvs, 5, e.Col, wEnv.Pressure, flxEnvs[5, 1].ToString(), "sigfig");
								break;
							case 6: //solarradiation
								wEnv.SolarRadiation.ValidateUnitValue(flxEnvs[6, e.Col].ToString(), flxEnvs[6, 1].ToString(), false);
								grids.UpdateValue(flxEnvs, 6, e.Col, wEnv.SolarRadiation, flxEnvs[6, 1].ToString(), "sigfig");
								break;
							case 7: //backgroundnoise
								wEnv.Noise.ValidateUnitValue(flxEnvs[7, e.Col].ToString(), flxEnvs[7, 1].ToString(), false);
								grids.UpdateValue(flxEnvs, 7, e.Col, wEnv.Noise, flxEnvs[7, 1].ToString(), "sigfig");
								break;
							case 8: //tmethod
								// A method change also redraws row 9: blank unless the method is
								// "UserSpecified", in which case the stored transmissivity is
								// shown.
								wEnv.TransmissivityMethodString.ValidateString(flxEnvs[8, e.Col].ToString(), false);
								if (wEnv.TransmissivityMethodString.Value != "UserSpecified")
									flxEnvs[9, e.Col] = "";
								else grids.UpdateValue(flxEnvs, 9, e.Col, wEnv.Transmissivity, flxEnvs[9, 1].ToString(), "sigfig");
								break;
							case 9: //transmissivity
								wEnv.Transmissivity.ValidateUnitValue(flxEnvs[9, e.Col].ToString(), flxEnvs[9, 1].ToString(), false);
								grids.UpdateValue(flxEnvs, 9, e.Col, wEnv.Transmissivity, flxEnvs[9, 1].ToString(), "sigfig");
								break;
						}
						// After any value edit, the environment is asked to refresh data views and
						// then status views across the collection.
						wEnv.UpdateView(_envColln, globals.fswUpdateViewEnum.uvData);
						wEnv.UpdateView(_envColln, globals.fswUpdateViewEnum.uvStatus);
					}
				}
			}
			catch (Exception ex)
			{
				// Wraps any failure with the handler name so the caller sees where it happened.
				throw new fsexFlaresimException("flxEnvs_AfterEdit:", ex);
			}
		}

    private void viewEnvs_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      // A user close only hides the form, so the same instance and its grid can be shown again;
      // other close reasons proceed normally.
      if (e.CloseReason.ToString() == "UserClosing")
      {
        e.Cancel = true;
        this.Hide();
      }
    }

    /// <summary>
    /// reset the columns
    /// </summary>
    ///
    public void UpdateColumns(int NoCols)
    {
			// Two leading columns hold labels and units; e.g. 3 environments give 5 columns.
			this.flxEnvs.Cols.Count = NoCols + 2;
      for (int i = 2; i < NoCols + 2; i++)
      {
        // Each environment column is 100 units wide, scaled by the shared grid ratio.
        flxEnvs.Cols[i].Width = (int) (100 * grids.ColSizeRatio);
        flxEnvs.Cols[i].AllowEditing = true;
      }
    }

    /// <summary>
    /// update the data
    /// </summary>
    ///
    ///
    public void UpdateData()
    {
      // Column 1 must hold unit symbols before the loop below, because each value is formatted in
      // the unit read back from that cell.
      flxEnvs[1,1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
      flxEnvs[2,1] = fswFlaresim.UnitMgr.PlaneAngle.InterfaceUnit.Symbol;
      flxEnvs[3,1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
      flxEnvs[4,1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
      flxEnvs[5,1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
      flxEnvs[6,1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
      flxEnvs[7,1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
			// The method row has no unit.
			flxEnvs[8, 1] = "";
			flxEnvs[9, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;

			// add the data
			int i = 1;
      foreach (fswEnvironment Ev in _envColln)
      {
        i++;
        flxEnvs[0,i] = Ev.Name;
        grids.UpdateValue(flxEnvs, 1, i, Ev.WindSpeed, flxEnvs[1,1].ToString(), "sigfig");
        grids.UpdateValue(flxEnvs, 2, i, Ev.WindDirection, flxEnvs[2,1].ToString(), "sigfig");
        grids.UpdateValue(flxEnvs, 3, i, Ev.Temperature, flxEnvs[3,1].ToString(), "sigfig");
        grids.UpdateValue(flxEnvs, 4, i, Ev.Humidity, flxEnvs[4,1].ToString(), "sigfig");
        grids.UpdateValue(flxEnvs, 5, i, Ev.Pressure, flxEnvs[5,1].ToString(), "sigfig");
        grids.UpdateValue(flxEnvs, 6, i, Ev.SolarRadiation, flxEnvs[6,1].ToString(), "sigfig");
        grids.UpdateValue(flxEnvs, 7, i, Ev.Noise, flxEnvs[7,1].ToString(), "sigfig");
				// The method cell is always coloured as specified, whatever the environment's
				// status.
				grids.UpdateString(flxEnvs, 8, i, Ev.TransmissivityMethodString);
				grids.SetStatusColour(flxEnvs, 8, i, globals.StatusEnum.dnsSpecified);
				if (Ev.TransmissivityMethodString.Value == "UserSpecified")
					grids.UpdateValue(flxEnvs, 9, i, Ev.Transmissivity, flxEnvs[9, 1].ToString(), "sigfig");
				else flxEnvs[9, i] = "";	
			}
    }

		/// <summary>
		/// update result data
		/// </summary>
		public void UpdateResults()
		{
			//max ranges
			flxEnvs[11, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
			// Result limits are always shown in the fraction unit's interface symbol when this
			// runs, replacing any unit picked in column 1.
			flxEnvs[12, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;

			// add the data
			int i = 1;
			foreach (fswEnvironment Ev in _envColln)
			{
				i++;
				// Min and max transmissivity are shown only when the method is not
				// "UserSpecified"; otherwise the cells are blanked.
				if (Ev.TransmissivityMethodString.Value != "UserSpecified")
				{
					grids.UpdateValue(flxEnvs, 11, i, Ev.TransmissivityMin, flxEnvs[11, 1].ToString(), "sigfig");
					grids.UpdateValue(flxEnvs, 12, i, Ev.TransmissivityMax, flxEnvs[12, 1].ToString(), "sigfig");
				}
				else
				{
					flxEnvs[11, i] = "";
					flxEnvs[12, i] = "";
				}
			}
		}

		/// <summary>
		/// Writes one status cell in row 13 per environment, choosing in order: inactive gives
		/// Ignored even if ready, then ready gives Complete, else InComplete.
		/// </summary>
		public void UpdateStatus()
    {
      //update the status
      int i = 1;
      foreach (fswEnvironment Ev in _envColln)
      {
        i++;
        CellRange r = flxEnvs.GetCellRange(13, i, 13, i);
        if (!Ev.IsActive)
        {
          r.Data = globals.IgnoredText;
          r.Style = grids.StatusStyle("Ignored");
        }
        else if (Ev.IsReady())
        {
          r.Style = grids.StatusStyle("Complete");
          r.Data = globals.CompleteText;
        }
        else
        {
          r.Style = grids.StatusStyle("InComplete");
          r.Data = globals.InCompleteText;
        }
      }
    }

    /// <summary>
    /// Exports the whole grid, fixed label and unit cells included, to a user-chosen file.
    /// </summary>
    private void btnExport_Click(object sender, System.EventArgs e)
    {
      SaveFileDialog wDiag = new SaveFileDialog();

      wDiag.InitialDirectory = fswFlaresim.UserFolderPath;
      wDiag.Filter = "Excel (*.xls)|*.xls|Comma Separated (*.csv)|*.csv|Text (*.txt)|*.txt";
      wDiag.OverwritePrompt = true;
      if (wDiag.ShowDialog(this) == DialogResult.OK)
      {
        string filename = wDiag.FileName;
        // The format comes from the file name ending; anything not ending in ".xls" or ".csv" is
        // saved tab-separated. The check is case-sensitive, so "DATA.CSV" is saved as
        // tab-separated text.
        if (filename.EndsWith(".xls"))
          this.flxEnvs.SaveGrid(filename, FileFormatEnum.Excel, FileFlags.IncludeFixedCells);
        else if (filename.EndsWith(".csv"))
          this.flxEnvs.SaveGrid(filename, FileFormatEnum.TextComma, FileFlags.IncludeFixedCells);
        else
          this.flxEnvs.SaveGrid(filename, FileFormatEnum.TextTab, FileFlags.IncludeFixedCells);
      }
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not from finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base form always disposes its own resources, whatever the flag.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewEnvironments));
			this.flxEnvs = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnExport = new System.Windows.Forms.Button();
			this.hlpFile = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.flxEnvs)).BeginInit();
			this.SuspendLayout();
			// 
			// flxEnvs
			// 
			this.flxEnvs.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxEnvs.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxEnvs.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxEnvs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.flxEnvs.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxEnvs.ColumnInfo = resources.GetString("flxEnvs.ColumnInfo");
			this.flxEnvs.DropMode = C1.Win.C1FlexGrid.DropModeEnum.Manual;
			this.flxEnvs.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
			this.flxEnvs.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
			this.flxEnvs.Location = new System.Drawing.Point(3, 4);
			this.flxEnvs.MinimumSize = new System.Drawing.Size(657, 261);
			this.flxEnvs.Name = "flxEnvs";
			this.flxEnvs.Rows.Count = 14;
			this.flxEnvs.Rows.DefaultSize = 17;
			this.flxEnvs.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxEnvs.Size = new System.Drawing.Size(657, 261);
			this.flxEnvs.TabIndex = 17;
			this.flxEnvs.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxEnvs_BeforeSelChange);
			this.flxEnvs.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnvs_BeforeEdit);
			this.flxEnvs.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxEnvs_AfterEdit);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(3, 271);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(129, 28);
			this.btnExport.TabIndex = 18;
			this.btnExport.Text = "Export Table";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// viewEnvironments
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(664, 303);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.flxEnvs);
			this.Icon = globals.AppIcon;
			this.MinimumSize = new System.Drawing.Size(680, 339);
			this.Name = "viewEnvironments";
			this.Text = "Environment Summary";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewEnvs_FormClosing);
			this.Load += new System.EventHandler(this.viewEnvs_Load);
			((System.ComponentModel.ISupportInitialize)(this.flxEnvs)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
