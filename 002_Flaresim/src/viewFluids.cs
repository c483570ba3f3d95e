/*
 * A Windows Forms window shows each fluid of a shared fswFluids collection as one column of a
 * C1FlexGrid. Row 0 holds fluid names, column 1 holds each row's unit, and fluids fill column 2
 * onward in the collection's enumeration order. Load builds the grid layout, then UpdateData fills
 * units and values. Edit events decide which cells may change, and AfterEdit writes checked input
 * back to the fluid, then refreshes the summary and that fluid's views. Closing by the user only
 * hides the form, so the instance and its collection reference stay alive.
 */
using Flaresim.ErrorHandling;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Flaresim;

public class viewFluids : Form
{
	/// <summary>
	/// Collection passed in by the caller; every grid refresh and lookup goes through it, and
	/// fluids are found again by the name in row 0.
	/// </summary>
	private fswFluids _fluidColln;

	private bool _inupdate;

	private IContainer components;

	private HelpProvider hlpFile;

	private TabControl tcFluids;

	private TabPage tcpSummary;

	private Button btnExport;

	private Button btnImport;

	private C1FlexGrid flxFluids;

	/// <summary>
	/// Wires the help topic to this form; the grid is only filled later, on Load.
	/// </summary>
	public viewFluids(fswFluids PointColl)
	{
		InitializeComponent();
		_fluidColln = PointColl;
		hlpFile.HelpNamespace = fswFlaresim.HelpFile;
		hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
		hlpFile.SetHelpKeyword(this, "1257");
	}

	private void viewFluids_Load(object sender, EventArgs e)
	{
		InitialiseFluids();
		UpdateData();
	}

	/// <summary>
	/// Sets up the grid layout, then sizes it to one column per fluid; Export stays disabled until
	/// UpdateExportBtn finds a fluid marked for export.
	/// </summary>
	private void InitialiseFluids()
	{
		_fluidColln.InitialiseSummary(flxFluids);
		grids.UpdateRowSize(flxFluids);
		grids.UpdateColSize(flxFluids);
		btnExport.Enabled = false;
		UpdateColumns(_fluidColln.Count());
	}

	/// <summary>
	/// Blocks any selection touching column 0 or rows 0, 2, 5, 8 and 11, the rows
	/// UpdateData_Summary never fills with values; a range spanning rows 1 to 3 is cancelled too,
	/// because it contains row 2.
	/// </summary>
	private void flxFluids_BeforeSelChange(object sender, RangeEventArgs e)
	{
		CellRange newRange = e.NewRange;
		if (newRange.ContainsCol(0))
		{
			e.Cancel = true;
		}
		newRange = e.NewRange;
		if (newRange.ContainsRow(0) || newRange.ContainsRow(2) || newRange.ContainsRow(5) || newRange.ContainsRow(8) || newRange.ContainsRow(11))
		{
			e.Cancel = true;
		}
	}

	/// <summary>
	/// Rows 6, 7, 9 and 10 of a fluid column are editable only for "Welltest API", or for
	/// "Flaresim" without a composition; "Flaresim" with a composition, or any other method,
	/// cancels the edit.
	/// </summary>
	private void flxFluids_StartEdit(object sender, RowColEventArgs e)
	{
		if (e.Col > 1 && (e.Row == 6 || e.Row == 7 || e.Row == 9 || e.Row == 10))
		{
			// Finds the fluid by the name shown in row 0 of the edited column.
			fswFluid fluidName = _fluidColln.GetFluidName(flxFluids[0, e.Col].ToString());
			if (fluidName.ThermoMethod.Value == "Flaresim" && fluidName.HasComposition)
			{
				e.Cancel = true;
			}
			else if (fluidName.ThermoMethod.Value != "Flaresim" && fluidName.ThermoMethod.Value != "Welltest API")
			{
				e.Cancel = true;
			}
		}
	}

	/// <summary>
	/// Column 1 has one ComboList shared by all its rows, so it is reset on each edit: rows 3 and
	/// 10 list temperature units, 4 and 9 pressure units, 7 energy units, and any other row cannot
	/// be edited.
	/// </summary>
	private void flxFluids_BeforeEdit(object sender, RowColEventArgs e)
	{
		int col = e.Col;
		if (col == 1)
		{
			switch (e.Row)
			{
			case 3:
			case 10:
				flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
				return;
			case 4:
			case 9:
				flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
				return;
			case 7:
				flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.MassEnergy.FlexGridText;
				return;
			default:
				flxFluids.Cols[1].ComboList = "";
				e.Cancel = true;
				return;
			}
		}
		// Column 0 needs no handling here because BeforeSelChange already keeps it from being
		// selected.
		if (col <= 1)
		{
			return;
		}
		// In fluid columns, row 1 offers the thermo method list, rows 3, 4 and 12 take free input,
		// rows 6 to 10 follow the same rule as StartEdit, and all other rows are locked.
		fswFluid fluidName = _fluidColln.GetFluidName(flxFluids[0, e.Col].ToString());
		switch (e.Row)
		{
		case 1:
			flxFluids.Cols[e.Col].ComboList = fswFlaresim.ThermoMethodText;
			break;
		case 3:
		case 4:
		case 12:
			flxFluids.Cols[e.Col].ComboList = "";
			break;
		case 6:
		case 7:
		case 9:
		case 10:
			flxFluids.Cols[e.Col].ComboList = "";
			if (fluidName.ThermoMethod.Value == "Flaresim" && fluidName.HasComposition)
			{
				e.Cancel = true;
			}
			else if (fluidName.ThermoMethod.Value != "Flaresim" && fluidName.ThermoMethod.Value != "Welltest API")
			{
				e.Cancel = true;
			}
			break;
		default:
			flxFluids.Cols[e.Col].ComboList = "";
			e.Cancel = true;
			break;
		}
	}

	/// <summary>
	/// A new unit in column 1 reformats that row for all fluids in that unit; an edit in a fluid
	/// column checks the text, stores it on the fluid and writes the formatted value back. Any
	/// failure is rethrown wrapped with this handler's name.
	/// </summary>
	private void flxFluids_AfterEdit(object sender, RowColEventArgs e)
	{
		try
		{
			fswFlaresim.LastFocus = flxFluids;
			int col = e.Col;
			if (col == 1)
			{
				// Starts at 1 and is incremented before use, so the first fluid lands in column 2,
				// matching UpdateData_Summary.
				int num = 1;
				switch (e.Row)
				{
				case 3:
					foreach (fswFluid fluid in _fluidColln)
					{
						num++;
						flxFluids[3, num] = fluid.Temperature.GetValueWithFormat(flxFluids[3, 1].ToString(), "sigfig");
					}
					return;
				case 4:
					foreach (fswFluid fluid in _fluidColln)
					{
						num++;
						flxFluids[4, num] = fluid.RefPressure.GetValueWithFormat(flxFluids[4, 1].ToString(), "sigfig");
					}
					return;
				case 7:
					foreach (fswFluid fluid in _fluidColln)
					{
						num++;
						flxFluids[7, num] = fluid.LHV.GetValueWithFormat(flxFluids[7, 1].ToString(), "sigfig");
					}
					return;
				case 9:
					foreach (fswFluid fluid in _fluidColln)
					{
						num++;
						flxFluids[9, num] = fluid.PC.GetValueWithFormat(flxFluids[9, 1].ToString(), "sigfig");
					}
					return;
				case 10:
					foreach (fswFluid fluid in _fluidColln)
					{
						num++;
						flxFluids[10, num] = fluid.TC.GetValueWithFormat(flxFluids[10, 1].ToString(), "sigfig");
					}
					return;
				default:
					return;
				}
			}
			if (col >= 2)
			{
				fswFluid fluidName = _fluidColln.GetFluidName(flxFluids[0, e.Col].ToString());
				if (fluidName != null)
				{
					bool flag = false;
					switch (e.Row)
					{
					case 1:
						fluidName.ThermoMethod.ValidateString(flxFluids[1, e.Col].ToString(), false);
						grids.UpdateString(flxFluids, 1, e.Col, 1, e.Col, fluidName.ThermoMethod);
						flag = true;
						break;
					case 3:
						fluidName.Temperature.ValidateUnitValue(flxFluids[3, e.Col].ToString(), flxFluids[3, 1].ToString(), false);
						grids.UpdateValue(flxFluids, 3, e.Col, fluidName.Temperature, flxFluids[3, 1].ToString(), "sigfig");
						flag = true;
						break;
					case 4:
						fluidName.RefPressure.ValidateUnitValue(flxFluids[4, e.Col].ToString(), flxFluids[4, 1].ToString(), false);
						grids.UpdateValue(flxFluids, 4, e.Col, fluidName.RefPressure, flxFluids[4, 1].ToString(), "sigfig");
						flag = true;
						break;
					case 6:
						// Molecular weight, LHV, PC and TC are stored only when the fluid has no
						// composition; otherwise the edit is ignored and no refresh happens.
						if (!fluidName.HasComposition)
						{
							fluidName.MoleWt.ValidateUnitValue(flxFluids[6, e.Col].ToString(), "", false);
							grids.UpdateValue(flxFluids, 6, e.Col, fluidName.MoleWt, "", "sigfig");
							flag = true;
						}
						break;
					case 7:
						if (!fluidName.HasComposition)
						{
							fluidName.LHV.ValidateUnitValue(flxFluids[7, e.Col].ToString(), flxFluids[7, 1].ToString(), false);
							grids.UpdateValue(flxFluids, 7, e.Col, fluidName.LHV, flxFluids[7, 1].ToString(), "sigfig");
							flag = true;
						}
						break;
					case 9:
						if (!fluidName.HasComposition)
						{
							fluidName.PC.ValidateUnitValue(flxFluids[9, e.Col].ToString(), flxFluids[9, 1].ToString(), true);
							grids.UpdateValue(flxFluids, 9, e.Col, fluidName.PC, flxFluids[9, 1].ToString(), "sigfig");
							flag = true;
						}
						break;
					case 10:
						if (!fluidName.HasComposition)
						{
							fluidName.TC.ValidateUnitValue(flxFluids[10, e.Col].ToString(), flxFluids[10, 1].ToString(), true);
							grids.UpdateValue(flxFluids, 10, e.Col, fluidName.TC, flxFluids[10, 1].ToString(), "sigfig");
							flag = true;
						}
						break;
					case 12:
						// Row 12 is a bool row, so each edit flips the export flag; only the
						// button state is refreshed, not the whole summary.
						fluidName.Export = !fluidName.Export;
						UpdateExportBtn();
						break;
					}
					// Only value changes refresh the summary and the fluid's own data and status
					// views.
					if (flag)
					{
						UpdateData_Summary();
						fluidName.UpdateView(_fluidColln, globals.fswUpdateViewEnum.uvData);
						fluidName.UpdateView(_fluidColln, globals.fswUpdateViewEnum.uvStatus);
					}
				}
			}
		}
		catch (Exception ex)
		{
			throw new fsexFlaresimException("flxFluids_AfterEdit:", ex);
		}
	}

	/// <summary>
	/// Two fixed columns plus one per fluid, so three fluids give five columns, and columns 2 to 4
	/// get a width of 145 scaled by grids.ColSizeRatio.
	/// </summary>
	public void UpdateColumns(int NoCols)
	{
		flxFluids.Cols.Count = NoCols + 2;
		for (int i = 2; i < NoCols + 2; i++)
		{
			flxFluids.Cols[i].Width = (int)(145.0 * grids.ColSizeRatio);
		}
	}

	/// <summary>
	/// Enabled as soon as one fluid is marked for export; the loop stops at the first match.
	/// </summary>
	public void UpdateExportBtn()
	{
		bool enabled = false;
		foreach (object item in _fluidColln)
		{
			if (((fswFluid)item).Export)
			{
				enabled = true;
				break;
			}
		}
		btnExport.Enabled = enabled;
	}

	/// <summary>
	/// Unit symbols go into column 1 first because each UpdateValue call below reads them back as
	/// the display unit for its row.
	/// </summary>
	public void UpdateData_Summary()
	{
		flxFluids[1, 1] = "";
		flxFluids[2, 1] = "";
		flxFluids[3, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
		flxFluids[4, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
		flxFluids[5, 1] = "";
		flxFluids[6, 1] = "";
		flxFluids[7, 1] = fswFlaresim.UnitMgr.MassEnergy.InterfaceUnit.Symbol;
		flxFluids[8, 1] = "";
		flxFluids[9, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
		flxFluids[10, 1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;
		flxFluids[11, 1] = "";
		flxFluids[12, 1] = "";
		int num = 1;
		foreach (fswFluid fswFluid2 in _fluidColln)
		{
			num++;
			flxFluids[0, num] = fswFluid2.Name;
			grids.UpdateString(flxFluids, 1, num, fswFluid2.ThermoMethod);
			grids.UpdateValue(flxFluids, 3, num, fswFluid2.Temperature, flxFluids[3, 1].ToString(), "sigfig");
			grids.UpdateValue(flxFluids, 4, num, fswFluid2.RefPressure, flxFluids[4, 1].ToString(), "sigfig");
			grids.UpdateValue(flxFluids, 6, num, fswFluid2.MoleWt, "", "sigfig");
			grids.UpdateValue(flxFluids, 7, num, fswFluid2.LHV, flxFluids[7, 1].ToString(), "sigfig");
			grids.UpdateValue(flxFluids, 9, num, fswFluid2.PC, flxFluids[9, 1].ToString(), "sigfig");
			grids.UpdateValue(flxFluids, 10, num, fswFluid2.TC, flxFluids[10, 1].ToString(), "sigfig");
		}
		UpdateExportBtn();
	}

	/// <summary>
	/// A name typed without the extension gets it appended, so "fluids" is saved as "fluids.fsf".
	/// </summary>
	private void btnExport_Click(object sender, EventArgs e)
	{
		SaveFileDialog val = new SaveFileDialog();
		val.InitialDirectory = fswFlaresim.UserFolderPath;
		val.Title = "Save Flaresim Fluids File";
		val.Filter = "Flaresim Fluid files(*.fsf)|*.fsf";
		val.OverwritePrompt = true;
		if (val.ShowDialog(this) == DialogResult.OK)
		{
			string text = val.FileName;
			if (!text.EndsWith(".fsf"))
			{
				text += ".fsf";
			}
			_fluidColln.SaveFluidsToFile(text);
		}
	}

	/// <summary>
	/// Only a successful import resizes the columns and refreshes the collection's data and then
	/// status views.
	/// </summary>
	private void btnImport_Click(object sender, EventArgs e)
	{
		OpenFileDialog val = new OpenFileDialog();
		val.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
		val.RestoreDirectory = true;
		val.Title = "Select Flaresim Fluids File";
		val.Filter = "Flaresim Fluids files (*.fsf)|*.fsf";
		val.FileName = "";
		if (val.ShowDialog(this) == DialogResult.OK && _fluidColln.ImportFluidFile(val.FileName, false))
		{
			UpdateColumns(_fluidColln.Count());
			_fluidColln.UpdateView(_fluidColln, globals.fswUpdateViewEnum.uvData);
			_fluidColln.UpdateView(_fluidColln, globals.fswUpdateViewEnum.uvStatus);
		}
	}

	/// <summary>
	/// Flags the form as updating while the summary is rebuilt.
	/// </summary>
	public void UpdateData()
	{
		_inupdate = true;
		hlpFile.SetHelpKeyword(this, "1257");
		UpdateData_Summary();
		_inupdate = false;
	}

	/// <summary>
	/// A user close hides the form instead, so it can be shown again with its state; other close
	/// reasons let it close.
	/// </summary>
	private void viewFluids_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (e.CloseReason.ToString() == "UserClosing")
		{
			e.Cancel = true;
			Hide();
		}
	}

	/// <summary>
	/// Switching tabs rebuilds the summary from the collection.
	/// </summary>
	private void tcFluids_SelectedIndexChanged(object sender, EventArgs e)
	{
		UpdateData();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds a 13-row grid whose row 12 is typed bool for the export flag, and wires the grid edit
	/// and selection events plus the form Load and FormClosing handlers.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(viewFluids));
		hlpFile = new HelpProvider();
		tcFluids = new TabControl();
		tcpSummary = new TabPage();
		btnExport = new Button();
		btnImport = new Button();
		flxFluids = new C1FlexGrid();
		tcFluids.SuspendLayout();
		tcpSummary.SuspendLayout();
		((ISupportInitialize)flxFluids).BeginInit();
		SuspendLayout();
		tcFluids.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		tcFluids.Controls.Add(tcpSummary);
		tcFluids.Location = new Point(3, 5);
		tcFluids.Margin = new Padding(4);
		tcFluids.Name = "tcFluids";
		tcFluids.SelectedIndex = 0;
		tcFluids.Size = new Size(987, 629);
		tcFluids.TabIndex = 18;
		tcpSummary.Controls.Add(btnExport);
		tcpSummary.Controls.Add(btnImport);
		tcpSummary.Controls.Add(flxFluids);
		tcpSummary.Location = new Point(4, 25);
		tcpSummary.Margin = new Padding(4);
		tcpSummary.Name = "tcpSummary";
		tcpSummary.Padding = new Padding(4);
		tcpSummary.Size = new Size(979, 600);
		tcpSummary.TabIndex = 0;
		tcpSummary.Text = "Summary";
		tcpSummary.UseVisualStyleBackColor = true;
		btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		btnExport.Location = new Point(200, 310);
		btnExport.Margin = new Padding(4);
		btnExport.Name = "btnExport";
		btnExport.Size = new Size(167, 34);
		btnExport.TabIndex = 19;
		btnExport.Text = "Export Fluid";
		btnExport.UseVisualStyleBackColor = true;
		btnExport.Click += btnExport_Click;
		btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		btnImport.Location = new Point(4, 310);
		btnImport.Margin = new Padding(4);
		btnImport.Name = "btnImport";
		btnImport.Size = new Size(167, 34);
		btnImport.TabIndex = 19;
		btnImport.Text = "Import Fluid";
		btnImport.UseVisualStyleBackColor = true;
		btnImport.Click += btnImport_Click;
		flxFluids.AllowDragging = AllowDraggingEnum.None;
		flxFluids.AllowMerging = AllowMergingEnum.RestrictCols;
		flxFluids.AllowSorting = AllowSortingEnum.None;
		flxFluids.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		flxFluids.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
		flxFluids.ColumnInfo = componentResourceManager.GetString("flxFluids.ColumnInfo");
		flxFluids.DropMode = DropModeEnum.Automatic;
		flxFluids.HighLight = HighLightEnum.WithFocus;
		flxFluids.KeyActionTab = KeyActionEnum.MoveDown;
		flxFluids.Location = new Point(4, 6);
		flxFluids.Margin = new Padding(4);
		flxFluids.Name = "flxFluids";
		flxFluids.Rows.Count = 13;
		flxFluids.Rows.DefaultSize = 17;
		flxFluids.SelectionMode = SelectionModeEnum.Cell;
		flxFluids.Size = new Size(963, 295);
		flxFluids.TabIndex = 18;
		flxFluids.BeforeSelChange += flxFluids_BeforeSelChange;
		flxFluids.BeforeEdit += flxFluids_BeforeEdit;
		flxFluids.StartEdit += flxFluids_StartEdit;
		flxFluids.AfterEdit += flxFluids_AfterEdit;
		flxFluids.Rows[12].DataType = typeof(bool);
		AutoScaleDimensions = new SizeF(8f, 16f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(897, 405);
		Controls.Add(tcFluids);
		hlpFile.SetHelpKeyword(this, "1257");
		hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
		Icon = globals.AppIcon;
		Margin = new Padding(4);
		MinimumSize = new Size(913, 441);
		Name = "viewFluids";
		hlpFile.SetShowHelp(this, true);
		Text = "Fluid Summary";
		FormClosing += viewFluids_FormClosing;
		Load += viewFluids_Load;
		tcFluids.ResumeLayout(false);
		tcpSummary.ResumeLayout(false);
		((ISupportInitialize)flxFluids).EndInit();
		ResumeLayout(false);
	}
}
