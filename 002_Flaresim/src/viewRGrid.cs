/*
 * A Windows Forms editor for one receptor-grid object (fswRGrid) held in _rgridObj. It has tabs
 * for the grid extent and point properties, four result tabs that each show either a table or an
 * isopleth plot, maximum-radiation input and results, a plot-overlay file, and graphic-report
 * settings. Each C1FlexGrid keeps labels in column 0 and values in its last column, with a unit
 * column between them on the three-column grids. BeforeSelChange and BeforeEdit handlers decide
 * which cells may be selected or edited and fill their drop-down lists, and AfterEdit handlers
 * validate the typed text into the model and redraw the cell. UpdateData, UpdateResults and
 * UpdateStatus copy model state back into the controls, refreshing only the selected tab, and set
 * _inupdate so the change events that copying raises are not written back. A user close hides the
 * form instead of disposing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;


namespace Flaresim
{
	/// <summary>
	/// Implements FlaresimImage.IDoubleBuffer through EnableMyDoubleBuffer and
	/// DisableMyDoubleBuffer, which only flip the flag that CreateParams reads.
	/// </summary>
	public class viewRGrid : Form, FlaresimImage.IDoubleBuffer
	{
		/// <summary>
		/// Holds the base extended window style captured on the first CreateParams read, so
		/// DisableMyDoubleBuffer can return to it; -1 means it has not been captured yet.
		/// </summary>
		private int _originalExStyle = -1;

		/// <summary>
		/// Read by CreateParams. It starts true, so the window is created with the extra style bit,
		/// and view_Shown clears it after the form is first shown.
		/// </summary>
		private bool _enableDoubleBuffer = true;

		/// <summary>
		/// The grid object this form edits and displays; every handler reads and validates through
		/// it. It is assigned after InitializeComponent, so it is still null for any event raised
		/// while the components are being built.
		/// </summary>
		private fswRGrid _rgridObj;

		/// <summary>
		/// Set while the form copies model values into controls, so that CheckedChanged, Leave and
		/// SelectedIndexChanged events raised by that copying return without writing back. It is a
		/// plain flag, not a counter: a guarded method called from inside another resets it to
		/// false when it returns.
		/// </summary>
		private bool _inupdate;

		/// <summary>
		/// Chooses which half of the overlay group is shown: false shows the extents grid and its
		/// buttons, true shows only the preview picture. The two radio-button handlers set it.
		/// </summary>
		private bool _previewOlay;

		/// <summary>
		/// Maps overlay coordinates to pixels in the preview picture box. RescalePlot sets its
		/// extents on each paint, before pbPreview_Paint calls SinkFX and SinkFY.
		/// </summary>
		private coordinateMapper _PM;

		/// <summary>
		/// The last window state seen by viewRGrid_Resize, starting at Normal; a difference
		/// triggers a full refresh, and TheWindowState exposes it.
		/// </summary>
		private FormWindowState _windowState;

		private IContainer components;

		public TextBox tbRGridName;

		private Label rGridLabel;

		private CheckBox chkIgnoreRGrid;

		private TextBox tbRGridStatus;

		private Button btnDelete;

		private TabControl tcRGrid;

		private TabPage tcpDetails;

		private TabPage tcpRadiation;

		private GroupBox grpExtent;

		/// <summary>
		/// Rows of flxExtents: 0, 3 and 7 are headers; 1 is the grid plane, merged across columns
		/// 1-2; 2 is the offset; 4-6 and 8-10 hold minimum, maximum and point count for the first
		/// and second axis. Column 0 holds labels, column 1 the unit and column 2 the value.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid flxExtents;

		private TabPage tcpNoise;

		private ComboBox cbRadiationDisplay;

		private Label lblRadiationDisplay;

		private Button btnRadiationExport;

		private viewResultTable vrtRadiation;

		private viewResultTable vrtNoise;

		private Button btnNoiseExport;

		private ComboBox cbNoiseDisplay;

		private Label lblNoiseDisplay;

		private TabPage tcpTemperature;

		private viewResultTable vrtTemperature;

		private Button btnTemperatureExport;

		private ComboBox cbTemperatureDisplay;

		private Label lblTempDisplay;

		private TabPage tcpMaxRadiation;

		private GroupBox grpMaxRad;

		/// <summary>
		/// Rows of flxMaxRad: 0 and 4 are headers; 1-3 are inputs (initial points, sizing limit,
		/// Yes/No calculate flag); 5-7 are results (maximum radiation and its two axis offsets),
		/// which cannot be typed into.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid flxMaxRad;

		private TabPage tcpConcentrations;

		private Button btnConcentrationExport;

		private ComboBox cbConcentrationDisplay;

		private Label lblConcDisplay;

		private viewResultTable vrtConcentration;

		private GroupBox grpProperties;

		/// <summary>
		/// Rows of flxProperties: 0 and 5 are headers; 1 is the point orientation, editable only in
		/// expert mode; 2-4 are emissivity, absorbtivity and area ratio; 6 (noise basis) and 7
		/// (dispersion reporting) are choices merged across columns 1-2.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid flxProperties;

		private TabPage tcpGReport;

		private GroupBox grpGReport;

		private TextBox tbLayoutFile;

		/// <summary>
		/// flxGRData has two columns, label and value: row 1 is the plot variable and row 2 the
		/// contour option, both picked from choice lists.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid flxGRData;

		/// <summary>
		/// flxGROptions holds two boolean values in column 1, rows 1 and 2, which its AfterEdit
		/// casts straight to bool.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid flxGROptions;

		private Button btnBrowseLayout;

		private Label lblLayoutFile;

		private Button btnViewGraphicReport;

		private Button btnExportPoints;

		private TabPage tcpOverlay;

		private GroupBox grpFileData;

		private GroupBox grpFileType;

		private TextBox tbOverlayFile;

		private Button btnExternalFileBrowse;

		private CheckBox chkShowOverlay;

		private Button btnResetOlayDetails;

		private RadioButton rbFilePreview;

		private RadioButton rbFileDetails;

		/// <summary>
		/// Rows of flxOlayFileExtents: 0 and 3 head the two file axes, with their minimum and
		/// maximum in 1-2 and 4-5; 6 and 8 are headers; 7 is the reference-location choice merged
		/// across columns 1-2; 9-10 hold the reference offsets, labelled with the axis titles.
		/// </summary>
		private C1.Win.C1FlexGrid.C1FlexGrid flxOlayFileExtents;

		private HelpProvider hlpFile;

		private Button btnSetupWizard;
		/// <summary>
		/// Each result tab stacks a viewIsopleth2 plot and a viewResultTable at the same position.
		/// UpdateResults_Isopleths makes one of the two visible according to the stored display
		/// choice.
		/// </summary>
		private FlaresimImage.viewIsopleth2 viRadiation;
		private FlaresimImage.viewIsopleth2 viNoise;
		private FlaresimImage.viewIsopleth2 viTemperature;
		private FlaresimImage.viewIsopleth2 viConcentration;
		private PictureBox pbPreview;

		/// <summary>
		/// WinForms reads CreateParams when it creates the window handle, so a change to
		/// _enableDoubleBuffer affects only handles created after the change.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				// The base style is captured only once, so the value restored stays fixed for the
				// life of the form.
				if (_originalExStyle == -1)
				{
					_originalExStyle = base.CreateParams.ExStyle;
				}
				CreateParams createParams = base.CreateParams;
				if (_enableDoubleBuffer)
				{
					// ORs in a single extended-style bit. Clearing the flag replaces the whole
					// ExStyle with the captured value instead of masking this bit out.
					createParams.ExStyle |= 33554432;
				}
				else
				{
					createParams.ExStyle = _originalExStyle;
				}
				return createParams;
			}
		}

		/// <summary>
		/// Only clears the flag; the style goes back to _originalExStyle the next time CreateParams
		/// is read.
		/// </summary>
		public void DisableMyDoubleBuffer()
		{
			_enableDoubleBuffer = false;
			base.MaximizeBox = true;
		}

		public void EnableMyDoubleBuffer()
		{
			_enableDoubleBuffer = true;
			base.MaximizeBox = true;
		}

		/// <summary>
		/// Runs after the form is first displayed and turns the flag off from then on.
		/// </summary>
		private void view_Shown(object sender, EventArgs e)
		{
			DisableMyDoubleBuffer();
		}

		/// <summary>
		/// InitializeComponent must run first so that hlpFile and the controls exist. The help
		/// provider then points the form at a topic by id; UpdateData and UpdateResults later
		/// replace that keyword with the selected tab's.
		/// </summary>
		public viewRGrid(fswRGrid TheGrid)
		{
			InitializeComponent();
			_rgridObj = TheGrid;
			_PM = new coordinateMapper();
			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
			hlpFile.SetHelpKeyword(this, "1370");
			_windowState = FormWindowState.Normal;
		}

		/// <summary>
		/// The Initialise methods write fixed labels, merges and header styles. They must run
		/// before the Update calls, which overwrite some of those labels (the offset label and the
		/// axis titles) with text taken from the model.
		/// </summary>
		private void viewRGrid_Load(object sender, EventArgs e)
		{
			InitialiseDetailsTab();
			InitialiseIsoplethTabs();
			InitialiseMaxRadiationTab();
			InitialiseGraphicReportTab();
			InitialiseOverlayTab();
			UpdateReferences();
			UpdateData();
			UpdateResults();
			UpdateStatus();
		}

		/// <summary>
		/// The window state recorded by the last viewRGrid_Resize that saw a change.
		/// </summary>
		public FormWindowState TheWindowState => _windowState;

		/// <summary>
		/// Writes the static layout of flxExtents and flxProperties by row index. These indices
		/// must match the rows the BeforeEdit and AfterEdit handlers switch on and the Rows.Count
		/// values set in InitializeComponent (11 and 8).
		/// </summary>
		public void InitialiseDetailsTab()
		{
			grids.UpdateSize(flxExtents, false);
			flxExtents.Rows[0].AllowMerging = true;
			C1.Win.C1FlexGrid.CellRange cellRange = flxExtents.GetCellRange(0, 0, 0, 2);
			cellRange.Data = "Grid Extent";
			flxExtents.Rows[0].Style = grids.HeaderStyle;
			flxExtents[1, 0] = "Grid Plane";
			flxExtents.Rows[1].AllowMerging = true;
			flxExtents[2, 0] = "Grid Offset";
			flxExtents.Rows[3].AllowMerging = true;
			cellRange = flxExtents.GetCellRange(3, 0, 3, 2);
			cellRange.Data = "Northing";
			flxExtents.Rows[3].Style = grids.HeaderStyle;
			flxExtents[4, 0] = "Minimum";
			flxExtents[5, 0] = "Maximum";
			flxExtents[6, 0] = "Number of Points";
			flxExtents.Rows[7].AllowMerging = true;
			cellRange = flxExtents.GetCellRange(7, 0, 7, 2);
			cellRange.Data = "Easting";
			flxExtents.Rows[7].Style = grids.HeaderStyle;
			flxExtents[8, 0] = "Minimum";
			flxExtents[9, 0] = "Maximum";
			flxExtents[10, 0] = "Number of Points";
			// Puts the first selection on a data cell, since BeforeSelChange refuses column 0 and
			// the header rows.
			flxExtents.Select(1, 1);
			grids.UpdateSize(flxProperties, false);
			flxProperties.Rows[0].AllowMerging = true;
			cellRange = flxProperties.GetCellRange(0, 0, 0, 2);
			cellRange.Data = "Grid Point Properties";
			flxProperties.Rows[0].Style = grids.HeaderStyle;
			flxProperties[1, 0] = "Point Orientation";
			flxProperties.Rows[1].AllowMerging = true;
			flxProperties[2, 0] = "Emissivity";
			flxProperties[3, 0] = "Absorbtivity";
			flxProperties[4, 0] = "Area Ratio";
			flxProperties.Rows[5].AllowMerging = true;
			cellRange = flxProperties.GetCellRange(5, 0, 5, 2);
			cellRange.Data = "Options";
			flxProperties.Rows[5].Style = grids.HeaderStyle;
			flxProperties.Rows[6].AllowMerging = true;
			flxProperties[6, 0] = "Noise Basis";
			flxProperties.Rows[7].AllowMerging = true;
			flxProperties[7, 0] = "Report Dispersion As";
			flxProperties.Select(1, 1);
		}

		/// <summary>
		/// Refuses any selection that touches the label column or starts on a header row (0, 3 or
		/// 7). The two checks set Cancel independently, so either one is enough.
		/// </summary>
		private void flxExtents_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange newRange = e.NewRange;
			if (newRange.ContainsCol(0))
			{
				e.Cancel = true;
			}
			if (e.NewRange.r1 == 0 || e.NewRange.r1 == 3 || e.NewRange.r1 == 7)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Before an edit, loads the drop-down list the cell needs. In the unit column, row 1 gets
		/// the orientation choices on both columns because that cell is merged, length rows get the
		/// length-unit list, and every other row, including the point counts, is cancelled. In the
		/// value column only row 1 gets a list; other rows clear it so the cell takes free text.
		/// </summary>
		private void flxExtents_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (e.Col == 1)
			{
				switch (e.Row)
				{
				case 1:
					flxExtents.Cols[1].ComboList = _rgridObj.GridOrientationString.ChoiceText;
					flxExtents.Cols[2].ComboList = _rgridObj.GridOrientationString.ChoiceText;
					break;
				case 2:
				case 4:
				case 5:
				case 8:
				case 9:
					flxExtents.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
					break;
				default:
					flxExtents.Cols[1].ComboList = "";
					e.Cancel = true;
					break;
				}
				return;
			}
			if (e.Col == 2)
			{
				if (e.Row == 1)
				{
					flxExtents.Cols[1].ComboList = _rgridObj.GridOrientationString.ChoiceText;
					flxExtents.Cols[2].ComboList = _rgridObj.GridOrientationString.ChoiceText;
				}
				else
				{
					flxExtents.Cols[2].ComboList = "";
				}
			}
		}

		/// <summary>
		/// After an edit in column 2, the text is validated in the unit shown in column 1 and
		/// UpdateValue redraws the stored value. After a unit change in column 1 only the redraw
		/// runs, so the same stored value reappears in the newly chosen unit. Any exception is
		/// rethrown wrapped with the handler name.
		/// </summary>
		private void flxExtents_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				// Records this grid in the shared fswFlaresim.LastFocus before any validation
				// runs.
				fswFlaresim.LastFocus = flxExtents;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
					default:
						break;
					case 1:
						// Validates only when the text differs from the current value, so picking
						// the same orientation again does not call ValidateString.
						// UpdateData_Details runs either way, because it re-reads the offset label
						// and axis titles from the model.
						if (flxExtents[1, 2].ToString() != _rgridObj.GridOrientationString.Value)
						{
							_rgridObj.GridOrientationString.ValidateString(flxExtents[1, 2].ToString());
						}
						UpdateData_Details();
						break;
					case 2:
						_rgridObj.Offset.ValidateUnitValue(flxExtents[2, 2].ToString(), flxExtents[2, 1].ToString());
						grids.UpdateValue(flxExtents, 2, 2, _rgridObj.Offset, flxExtents[2, 1].ToString(), "sigfig");
						break;
					case 4:
						_rgridObj.Axis1.MinValue.ValidateUnitValue(flxExtents[4, 2].ToString(), flxExtents[4, 1].ToString());
						grids.UpdateValue(flxExtents, 4, 2, _rgridObj.Axis1.MinValue, flxExtents[4, 1].ToString(), "sigfig");
						break;
					case 5:
						_rgridObj.Axis1.MaxValue.ValidateUnitValue(flxExtents[5, 2].ToString(), flxExtents[5, 1].ToString());
						grids.UpdateValue(flxExtents, 5, 2, _rgridObj.Axis1.MaxValue, flxExtents[5, 1].ToString(), "sigfig");
						break;
					case 6:
						// Point counts have no unit, so they go through ValidateInt and UpdateInt.
						_rgridObj.Axis1.NumPoints.ValidateInt(flxExtents[6, 2].ToString());
						grids.UpdateInt(flxExtents, 6, 2, _rgridObj.Axis1.NumPoints);
						break;
					case 8:
						_rgridObj.Axis2.MinValue.ValidateUnitValue(flxExtents[8, 2].ToString(), flxExtents[8, 1].ToString());
						grids.UpdateValue(flxExtents, 8, 2, _rgridObj.Axis2.MinValue, flxExtents[8, 1].ToString(), "sigfig");
						break;
					case 9:
						_rgridObj.Axis2.MaxValue.ValidateUnitValue(flxExtents[9, 2].ToString(), flxExtents[9, 1].ToString());
						grids.UpdateValue(flxExtents, 9, 2, _rgridObj.Axis2.MaxValue, flxExtents[9, 1].ToString(), "sigfig");
						break;
					case 10:
						_rgridObj.Axis2.NumPoints.ValidateInt(flxExtents[10, 2].ToString());
						grids.UpdateInt(flxExtents, 10, 2, _rgridObj.Axis2.NumPoints);
						break;
					}
				}
				else
				{
					// Column 0 cannot be selected, and any column other than 1 or 2 returns here.
					if (e.Col != 1)
					{
						return;
					}
					switch (e.Row)
					{
					default:
						break;
					case 1:
						if (flxExtents[1, 1].ToString() != _rgridObj.GridOrientationString.Value)
						{
							_rgridObj.GridOrientationString.ValidateString(flxExtents[1, 1].ToString());
						}
						UpdateData_Details();
						break;
					case 2:
						grids.UpdateValue(flxExtents, 2, 2, _rgridObj.Offset, flxExtents[2, 1].ToString(), "sigfig");
						break;
					case 4:
						grids.UpdateValue(flxExtents, 4, 2, _rgridObj.Axis1.MinValue, flxExtents[4, 1].ToString(), "sigfig");
						break;
					case 5:
						grids.UpdateValue(flxExtents, 5, 2, _rgridObj.Axis1.MaxValue, flxExtents[5, 1].ToString(), "sigfig");
						break;
					case 8:
						grids.UpdateValue(flxExtents, 8, 2, _rgridObj.Axis2.MinValue, flxExtents[8, 1].ToString(), "sigfig");
						break;
					case 9:
						grids.UpdateValue(flxExtents, 9, 2, _rgridObj.Axis2.MaxValue, flxExtents[9, 1].ToString(), "sigfig");
						break;
					}
				}
			}
			catch (Exception ex)
			{
				throw new ErrorHandling.fsexFlaresimException("flxExtents_AfterEdit:", ex);
			}
		}

		/// <summary>
		/// The same gating as flxExtents, with headers at rows 0 and 5. Row 1 (point orientation)
		/// is also refused unless the model's ExpertMode is on.
		/// </summary>
		private void flxProperties_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange newRange = e.NewRange;
			if (newRange.ContainsCol(0))
			{
				e.Cancel = true;
			}
			if (e.NewRange.r1 == 0 || e.NewRange.r1 == 5)
			{
				e.Cancel = true;
			}
			if (!_rgridObj.ExpertMode.Value)
			{
				newRange = e.NewRange;
				if (newRange.ContainsRow(1))
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Applies the ExpertMode rule to edits as well: outside expert mode, row 1 is cancelled in
		/// both columns. Row 4's unit cell gets no list and is cancelled, so the area ratio keeps
		/// the unit-less symbol UpdateData_Details writes; rows 2-3 offer fraction units.
		/// </summary>
		private void flxProperties_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (e.Col == 1)
			{
				switch (e.Row)
				{
				case 1:
					if (_rgridObj.ExpertMode.Value)
					{
						flxProperties.Cols[1].ComboList = _rgridObj.PointOrientationString.ChoiceText;
						flxProperties.Cols[2].ComboList = _rgridObj.PointOrientationString.ChoiceText;
					}
					else
					{
						flxProperties.Cols[1].ComboList = "";
						flxProperties.Cols[2].ComboList = "";
						e.Cancel = true;
					}
					break;
				case 2:
				case 3:
					flxProperties.Cols[1].ComboList = fswFlaresim.UnitMgr.Fraction.FlexGridText;
					break;
				case 6:
					flxProperties.Cols[1].ComboList = _rgridObj.NoiseBasis.ChoiceText;
					flxProperties.Cols[2].ComboList = _rgridObj.NoiseBasis.ChoiceText;
					break;
				case 7:
					flxProperties.Cols[1].ComboList = _rgridObj.JetDispersionDisplay.ChoiceText;
					flxProperties.Cols[2].ComboList = _rgridObj.JetDispersionDisplay.ChoiceText;
					break;
				default:
					flxProperties.Cols[1].ComboList = "";
					e.Cancel = true;
					break;
				}
				return;
			}
			if (e.Col == 2)
			{
				switch (e.Row)
				{
				case 1:
					if (_rgridObj.ExpertMode.Value)
					{
						flxProperties.Cols[1].ComboList = _rgridObj.PointOrientationString.ChoiceText;
						flxProperties.Cols[2].ComboList = _rgridObj.PointOrientationString.ChoiceText;
					}
					else
					{
						flxProperties.Cols[1].ComboList = "";
						flxProperties.Cols[2].ComboList = "";
						e.Cancel = true;
					}
					break;
				case 6:
					flxProperties.Cols[1].ComboList = _rgridObj.NoiseBasis.ChoiceText;
					flxProperties.Cols[2].ComboList = _rgridObj.NoiseBasis.ChoiceText;
					break;
				case 7:
					flxProperties.Cols[1].ComboList = _rgridObj.JetDispersionDisplay.ChoiceText;
					flxProperties.Cols[2].ComboList = _rgridObj.JetDispersionDisplay.ChoiceText;
					break;
				default:
					flxProperties.Cols[2].ComboList = "";
					break;
				}
			}
		}

		/// <summary>
		/// Follows the same validate-then-redraw pattern as flxExtents_AfterEdit. Choice rows 1, 6
		/// and 7 validate only on a changed string, then UpdateString rewrites the merged pair
		/// whichever column was edited.
		/// </summary>
		private void flxProperties_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxProperties;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
					default:
						break;
					case 1:
						if (flxProperties[1, 2].ToString() != _rgridObj.PointOrientationString.Value)
						{
							_rgridObj.PointOrientationString.ValidateString(flxProperties[1, 2].ToString());
						}
						grids.UpdateString(flxProperties, 1, 1, 1, 2, _rgridObj.PointOrientationString);
						break;
					case 2:
						_rgridObj.PointEmissivity.ValidateUnitValue(flxProperties[2, 2].ToString(), flxProperties[2, 1].ToString());
						grids.UpdateValue(flxProperties, 2, 2, _rgridObj.PointEmissivity, flxProperties[2, 1].ToString(), "sigfig");
						break;
					case 3:
						_rgridObj.PointAbsorbtivity.ValidateUnitValue(flxProperties[3, 2].ToString(), flxProperties[3, 1].ToString());
						grids.UpdateValue(flxProperties, 3, 2, _rgridObj.PointAbsorbtivity, flxProperties[3, 1].ToString(), "sigfig");
						break;
					case 4:
						_rgridObj.PointAreaRatio.ValidateUnitValue(flxProperties[4, 2].ToString(), flxProperties[4, 1].ToString());
						grids.UpdateValue(flxProperties, 4, 2, _rgridObj.PointAreaRatio, flxProperties[4, 1].ToString(), "sigfig");
						break;
					case 6:
						if (flxProperties[6, 2].ToString() != _rgridObj.NoiseBasis.Value)
						{
							_rgridObj.NoiseBasis.ValidateString(flxProperties[6, 2].ToString());
						}
						grids.UpdateString(flxProperties, 6, 1, 6, 2, _rgridObj.NoiseBasis);
						break;
					case 7:
						if (flxProperties[7, 2].ToString() != _rgridObj.JetDispersionDisplay.Value)
						{
							_rgridObj.JetDispersionDisplay.ValidateString(flxProperties[7, 2].ToString());
						}
						grids.UpdateString(flxProperties, 7, 1, 7, 2, _rgridObj.JetDispersionDisplay);
						break;
					}
				}
				else
				{
					if (e.Col != 1)
					{
						return;
					}
					switch (e.Row)
					{
					default:
						break;
					case 1:
						if (flxProperties[1, 1].ToString() != _rgridObj.PointOrientationString.Value)
						{
							_rgridObj.PointOrientationString.ValidateString(flxProperties[1, 1].ToString());
						}
						grids.UpdateString(flxProperties, 1, 1, 1, 2, _rgridObj.PointOrientationString);
						break;
					case 2:
						grids.UpdateValue(flxProperties, 2, 2, _rgridObj.PointEmissivity, flxProperties[2, 1].ToString(), "sigfig");
						break;
					case 3:
						grids.UpdateValue(flxProperties, 3, 2, _rgridObj.PointAbsorbtivity, flxProperties[3, 1].ToString(), "sigfig");
						break;
					case 4:
						grids.UpdateValue(flxProperties, 4, 2, _rgridObj.PointAreaRatio, flxProperties[4, 1].ToString(), "sigfig");
						break;
					case 6:
						if (flxProperties[6, 1].ToString() != _rgridObj.NoiseBasis.Value)
						{
							_rgridObj.NoiseBasis.ValidateString(flxProperties[6, 1].ToString());
						}
						grids.UpdateString(flxProperties, 6, 1, 6, 2, _rgridObj.NoiseBasis);
						break;
					case 7:
						if (flxProperties[7, 1].ToString() != _rgridObj.JetDispersionDisplay.Value)
						{
							_rgridObj.JetDispersionDisplay.ValidateString(flxProperties[7, 1].ToString());
						}
						grids.UpdateString(flxProperties, 7, 1, 7, 2, _rgridObj.JetDispersionDisplay);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				throw new ErrorHandling.fsexFlaresimException("flxProperties_AfterEdit:", ex);
			}
		}

		/// <summary>
		/// Copies the model into both Extent-tab grids. Unit symbols are written first because each
		/// UpdateValue call formats the value in the unit it reads back from column 1. Axis titles
		/// replace the initial Northing and Easting headers. Outside expert mode, row 1 of
		/// flxProperties is styled as fixed input, matching the selection and edit gating.
		/// </summary>
		public void UpdateData_Details()
		{
			unitmanagermain unitMgr = fswFlaresim.UnitMgr;
			grids.UpdateString(flxExtents, 1, 1, 1, 2, _rgridObj.GridOrientationString);
			flxExtents[2, 0] = _rgridObj.GridOffsetString;
			flxExtents[2, 1] = unitMgr.Length.InterfaceUnit.Symbol;
			grids.UpdateValue(flxExtents, 2, 2, _rgridObj.Offset, flxExtents[2, 1].ToString(), "sigfig");
			C1.Win.C1FlexGrid.CellRange cellRange = flxExtents.GetCellRange(3, 0, 3, 2);
			cellRange.Data = _rgridObj.Axis1.Title;
			flxExtents[4, 1] = unitMgr.Length.InterfaceUnit.Symbol;
			flxExtents[5, 1] = unitMgr.Length.InterfaceUnit.Symbol;
			// Point-count rows have no unit, so their unit cells are blanked.
			flxExtents[6, 1] = "";
			grids.UpdateValue(flxExtents, 4, 2, _rgridObj.Axis1.MinValue, flxExtents[4, 1].ToString(), "sigfig");
			grids.UpdateValue(flxExtents, 5, 2, _rgridObj.Axis1.MaxValue, flxExtents[5, 1].ToString(), "sigfig");
			grids.UpdateInt(flxExtents, 6, 2, _rgridObj.Axis1.NumPoints);
			cellRange = flxExtents.GetCellRange(7, 0, 7, 2);
			cellRange.Data = _rgridObj.Axis2.Title;
			flxExtents[8, 1] = unitMgr.Length.InterfaceUnit.Symbol;
			flxExtents[9, 1] = unitMgr.Length.InterfaceUnit.Symbol;
			flxExtents[10, 1] = "";
			grids.UpdateValue(flxExtents, 8, 2, _rgridObj.Axis2.MinValue, flxExtents[8, 1].ToString(), "sigfig");
			grids.UpdateValue(flxExtents, 9, 2, _rgridObj.Axis2.MaxValue, flxExtents[9, 1].ToString(), "sigfig");
			grids.UpdateInt(flxExtents, 10, 2, _rgridObj.Axis2.NumPoints);
			cellRange = flxProperties.GetCellRange(1, 1, 1, 2);
			cellRange.Data = _rgridObj.PointOrientationString.Value;
			if (_rgridObj.ExpertMode.Value)
			{
				cellRange.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
			}
			else
			{
				cellRange.Style = grids.ValueStyle(globals.StatusEnum.dnsFixInput);
			}
			flxProperties[2, 1] = unitMgr.Fraction.InterfaceUnit.Symbol;
			flxProperties[3, 1] = unitMgr.Fraction.InterfaceUnit.Symbol;
			flxProperties[4, 1] = unitMgr.UnitLess.InterfaceUnit.Symbol;
			grids.UpdateValue(flxProperties, 2, 2, _rgridObj.PointEmissivity, flxProperties[2, 1].ToString(), "sigfig");
			grids.UpdateValue(flxProperties, 3, 2, _rgridObj.PointAbsorbtivity, flxProperties[3, 1].ToString(), "sigfig");
			grids.UpdateValue(flxProperties, 4, 2, _rgridObj.PointAreaRatio, flxProperties[4, 1].ToString(), "sigfig");
			cellRange = flxProperties.GetCellRange(6, 1, 6, 2);
			cellRange.Data = _rgridObj.NoiseBasis.Value;
			cellRange.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
			grids.UpdateString(flxProperties, 7, 1, 7, 2, _rgridObj.JetDispersionDisplay);
		}

		/// <summary>
		/// Sizes all four result tabs from the Radiation tab, since every page in the tab control
		/// has the same size. For example, a 372x399 page with the table at Y 36 gives height
		/// 399-36-2 = 361 and width 370. Each display combo is seeded under _inupdate so
		/// IsoplethDisplay_SelectedIndexChanged does not write back. Radiation and Noise start at
		/// Table; Temperature and Concentration start at their stored value.
		/// </summary>
		private void InitialiseIsoplethTabs()
		{
			int num = tcpRadiation.Height - vrtRadiation.Location.Y - 2;
			int width = tcpRadiation.Width - 2;
			_inupdate = true;
			vrtRadiation.NewSize(width, num);
			viRadiation.NewSize(width, num);
			_rgridObj.RadiationDisplay.SetChoicesForComboBox(cbRadiationDisplay);
			cbRadiationDisplay.Text = "Table";
			vrtRadiation.SetDesc("Radiation");
			// Each plot control receives the grid plus its own index, 0 to 3 in tab order.
			viRadiation.SetInfo(_rgridObj, 0);
			vrtNoise.NewSize(width, num);
			viNoise.NewSize(width, num);
			_rgridObj.NoiseDisplay.SetChoicesForComboBox(cbNoiseDisplay);
			cbNoiseDisplay.Text = "Table";
			// The noise table's description comes from the model's noise basis, so it is set again
			// whenever that tab is refreshed in table mode.
			vrtNoise.SetDesc(_rgridObj.NoiseBasis.Value);
			viNoise.SetInfo(_rgridObj, 1);
			vrtTemperature.NewSize(width, num);
			viTemperature.NewSize(width, num);
			_rgridObj.TemperatureDisplay.SetChoicesForComboBox(cbTemperatureDisplay);
			cbTemperatureDisplay.Text = _rgridObj.TemperatureDisplay.Value;
			vrtTemperature.SetDesc("Temperature");
			viTemperature.SetInfo(_rgridObj, 2);
			vrtConcentration.NewSize(width, num);
			viConcentration.NewSize(width, num);
			_rgridObj.ConcentrationDisplay.SetChoicesForComboBox(cbConcentrationDisplay);
			cbConcentrationDisplay.Text = _rgridObj.ConcentrationDisplay.Value;
			vrtConcentration.SetDesc(_rgridObj.ActiveModeLabel());
			viConcentration.SetInfo(_rgridObj, 3);
			_inupdate = false;
		}

		/// <summary>
		/// Refreshes only the visible result tab, chosen by SelectedIndex 1-4. Those indices follow
		/// the order the tabs are added in InitializeComponent, so reordering the tabs there would
		/// send each case to the wrong result set. Table mode hides the plot, closes any open
		/// customise or zoom window and reloads the table from the two axes and the result array.
		/// Plot mode hides the table and redraws the plot.
		/// </summary>
		private void UpdateResults_Isopleths()
		{
			switch (tcRGrid.SelectedIndex)
			{
			case 1:
				// Called from UpdateResults under _inupdate, or from
				// IsoplethDisplay_SelectedIndexChanged right after that combo's text was validated
				// into the model.
				cbRadiationDisplay.Text = _rgridObj.RadiationDisplay.Value;
				if (_rgridObj.RadiationDisplay.Value == "Table")
				{
					viRadiation.Visible = false;
					vrtRadiation.Visible = true;
					CloseIsoWindows();
					vrtRadiation.UpdateResults(_rgridObj.Axis1, _rgridObj.Axis2, _rgridObj.RadiationResults);
				}
				else
				{
					viRadiation.Visible = true;
					vrtRadiation.Visible = false;
					viRadiation.UpdatePlot();
				}
				break;
			case 2:
				cbNoiseDisplay.Text = _rgridObj.NoiseDisplay.Value;
				if (_rgridObj.NoiseDisplay.Value == "Table")
				{
					viNoise.Visible = false;
					vrtNoise.Visible = true;
					CloseIsoWindows();
					vrtNoise.SetDesc(_rgridObj.NoiseBasis.Value);
					vrtNoise.UpdateResults(_rgridObj.Axis1, _rgridObj.Axis2, _rgridObj.NoiseResults);
				}
				else
				{
					viNoise.Visible = true;
					vrtNoise.Visible = false;
					viNoise.UpdatePlot(_rgridObj.NoiseBasis.Value);
				}
				break;
			case 3:
				cbTemperatureDisplay.Text = _rgridObj.TemperatureDisplay.Value;
				if (_rgridObj.TemperatureDisplay.Value == "Table")
				{
					viTemperature.Visible = false;
					vrtTemperature.Visible = true;
					CloseIsoWindows();
					vrtTemperature.UpdateResults(_rgridObj.Axis1, _rgridObj.Axis2, _rgridObj.TemperatureResults);
				}
				else
				{
					viTemperature.Visible = true;
					vrtTemperature.Visible = false;
					viTemperature.UpdatePlot();
				}
				break;
			case 4:
				cbConcentrationDisplay.Text = _rgridObj.ConcentrationDisplay.Value;
				if (_rgridObj.ConcentrationDisplay.Value == "Table")
				{
					viConcentration.Visible = false;
					vrtConcentration.Visible = true;
					CloseIsoWindows();
					vrtConcentration.SetDesc(_rgridObj.ActiveModeLabel());
					vrtConcentration.UpdateResults(_rgridObj.Axis1, _rgridObj.Axis2, _rgridObj.ConcentrationResults);
				}
				else
				{
					viConcentration.Visible = true;
					vrtConcentration.Visible = false;
					viConcentration.UpdatePlot(_rgridObj.ActiveModeLabel());
				}
				break;
			}
		}

		/// <summary>
		/// Closes the grid's customise and zoom windows; the null-conditional calls make a missing
		/// window a no-op.
		/// </summary>
		private void CloseIsoWindows()
		{
			_rgridObj.IsoCustomise?.Close();
			_rgridObj.IsoZoom?.Close();
		}

		/// <summary>
		/// Static labels for the eight rows of flxMaxRad. The labels of rows 6 and 7 are later
		/// replaced with the axis titles followed by " Offset".
		/// </summary>
		private void InitialiseMaxRadiationTab()
		{
			grids.UpdateSize(flxMaxRad, false);
			flxMaxRad.Rows[0].AllowMerging = true;
			C1.Win.C1FlexGrid.CellRange cellRange = flxMaxRad.GetCellRange(0, 0, 0, 2);
			cellRange.Data = "Max Radiation Input";
			flxMaxRad.Rows[0].Style = grids.HeaderStyle;
			flxMaxRad[1, 0] = "Initial Grid Points";
			flxMaxRad[2, 0] = "Sizing Constraint";
			flxMaxRad[3, 0] = "Calculate Max Radiation";
			flxMaxRad.Rows[4].AllowMerging = true;
			cellRange = flxMaxRad.GetCellRange(4, 0, 4, 2);
			cellRange.Data = "Max Radiation Results";
			flxMaxRad.Rows[4].Style = grids.HeaderStyle;
			flxMaxRad[5, 0] = "Max Radiation";
			flxMaxRad[6, 0] = "Axis 1 offset";
			flxMaxRad[7, 0] = "Axis 2 offset";
			flxMaxRad.Select(1, 2);
		}

		/// <summary>
		/// Refuses the label column and the header rows 0 and 4.
		/// </summary>
		private void flxMaxRad_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange newRange = e.NewRange;
			if (newRange.ContainsCol(0))
			{
				e.Cancel = true;
			}
			if (e.NewRange.r1 == 0 || e.NewRange.r1 == 4)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// In the unit column, rows 2 and 5 offer radiation units and rows 6-7 length units; every
		/// other row is cancelled. In the value column only rows 1-3 are editable, row 3 as a
		/// Yes|No list, so the results in rows 5-7 cannot be typed over.
		/// </summary>
		private void flxMaxRad_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (e.Col == 1)
			{
				switch (e.Row)
				{
				case 2:
				case 5:
					flxMaxRad.Cols[1].ComboList = fswFlaresim.UnitMgr.Radiation.FlexGridText;
					break;
				case 6:
				case 7:
					flxMaxRad.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
					break;
				default:
					flxMaxRad.Cols[1].ComboList = "";
					e.Cancel = true;
					break;
				}
				return;
			}
			if (e.Col == 2)
			{
				switch (e.Row)
				{
				default:
					flxMaxRad.Cols[2].ComboList = "";
					e.Cancel = true;
					break;
				case 1:
				case 2:
					flxMaxRad.Cols[2].ComboList = "";
					break;
				case 3:
					flxMaxRad.Cols[2].ComboList = "Yes|No";
					break;
				}
			}
		}

		/// <summary>
		/// A unit change in column 1 only redraws that row's value in the new unit, which is how
		/// result rows 5-7 change unit. Edits in column 2 validate input rows 1-3: an integer, a
		/// value with a unit, and a Yes/No flag.
		/// </summary>
		private void flxMaxRad_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxMaxRad;
				if (e.Col == 1)
				{
					switch (e.Row)
					{
					case 2:
						grids.UpdateValue(flxMaxRad, 2, 2, _rgridObj.MaxRadiationLimit, flxMaxRad[2, 1].ToString(), "sigfig");
						break;
					case 5:
						grids.UpdateValue(flxMaxRad, 5, 2, _rgridObj.MaxRadiation, flxMaxRad[5, 1].ToString(), "sigfig");
						break;
					case 6:
						grids.UpdateValue(flxMaxRad, 6, 2, _rgridObj.MaxRadiationAxis1, flxMaxRad[6, 1].ToString(), "sigfig");
						break;
					case 7:
						grids.UpdateValue(flxMaxRad, 7, 2, _rgridObj.MaxRadiationAxis2, flxMaxRad[7, 1].ToString(), "sigfig");
						break;
					}
				}
				else
				{
					if (e.Col != 2)
					{
						return;
					}
					switch (e.Row)
					{
					case 1:
						_rgridObj.MaxRadiationGrid.ValidateInt(flxMaxRad[1, 2].ToString());
						grids.UpdateInt(flxMaxRad, 1, 2, _rgridObj.MaxRadiationGrid);
						break;
					case 2:
						_rgridObj.MaxRadiationLimit.ValidateUnitValue(flxMaxRad[2, 2].ToString(), flxMaxRad[2, 1].ToString(), true);
						grids.UpdateValue(flxMaxRad, 2, 2, _rgridObj.MaxRadiationLimit, flxMaxRad[2, 1].ToString(), "sigfig");
						break;
					case 3:
						_rgridObj.FindMaxRadiation.ValidateBoolValue(flxMaxRad[3, 2].ToString());
						grids.UpdateYesNo(flxMaxRad, 3, 2, _rgridObj.FindMaxRadiation);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				throw new ErrorHandling.fsexFlaresimException("flxMaxRad_AfterEdit:", ex);
			}
		}

		/// <summary>
		/// Writes input rows 1-3 and blanks the unit cells of the unit-less rows 1 and 3. The
		/// labels of rows 6-7 are refreshed here as well, so they follow the axis titles on either
		/// refresh path.
		/// </summary>
		private void UpdateData_MaxRad()
		{
			flxMaxRad[6, 0] = _rgridObj.Axis1.Title + " Offset";
			flxMaxRad[7, 0] = _rgridObj.Axis2.Title + " Offset";
			flxMaxRad[1, 1] = "";
			flxMaxRad[2, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
			flxMaxRad[3, 1] = "";
			grids.UpdateInt(flxMaxRad, 1, 2, _rgridObj.MaxRadiationGrid);
			grids.UpdateValue(flxMaxRad, 2, 2, _rgridObj.MaxRadiationLimit, flxMaxRad[2, 1].ToString(), "sigfig");
			grids.UpdateYesNo(flxMaxRad, 3, 2, _rgridObj.FindMaxRadiation);
		}

		/// <summary>
		/// Writes result rows 5-7 with radiation and length unit symbols. It pairs with
		/// UpdateData_MaxRad, and together they cover the whole tab.
		/// </summary>
		private void UpdateResults_MaxRad()
		{
			flxMaxRad[6, 0] = _rgridObj.Axis1.Title + " Offset";
			flxMaxRad[7, 0] = _rgridObj.Axis2.Title + " Offset";
			flxMaxRad[5, 1] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
			flxMaxRad[6, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			flxMaxRad[7, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
			grids.UpdateValue(flxMaxRad, 5, 2, _rgridObj.MaxRadiation, flxMaxRad[5, 1].ToString(), "sigfig");
			grids.UpdateValue(flxMaxRad, 6, 2, _rgridObj.MaxRadiationAxis1, flxMaxRad[6, 1].ToString(), "sigfig");
			grids.UpdateValue(flxMaxRad, 7, 2, _rgridObj.MaxRadiationAxis2, flxMaxRad[7, 1].ToString(), "sigfig");
		}

		/// <summary>
		/// Static labels and merges for flxOlayFileExtents. Rows 9-10 get blank placeholder labels,
		/// which UpdateData_ExtFileDetails replaces with axis titles. If the grid already has an
		/// overlay image, a Bitmap copy of its preview goes into pbPreview.
		/// </summary>
		public void InitialiseOverlayTab()
		{
			grids.UpdateSize(flxOlayFileExtents, false);
			flxOlayFileExtents.Rows[0].AllowMerging = true;
			C1.Win.C1FlexGrid.CellRange cellRange = flxOlayFileExtents.GetCellRange(0, 0, 0, 2);
			flxOlayFileExtents.Rows[0].AllowMerging = true;
			cellRange = flxOlayFileExtents.GetCellRange(0, 0, 0, 2);
			cellRange.Data = "Northing";
			flxOlayFileExtents.Rows[0].Style = grids.HeaderStyle;
			flxOlayFileExtents[1, 0] = "Minimum";
			flxOlayFileExtents[2, 0] = "Maximum";
			flxOlayFileExtents.Rows[3].AllowMerging = true;
			cellRange = flxOlayFileExtents.GetCellRange(3, 0, 3, 2);
			cellRange.Data = "Easting";
			flxOlayFileExtents.Rows[3].Style = grids.HeaderStyle;
			flxOlayFileExtents[4, 0] = "Minimum";
			flxOlayFileExtents[5, 0] = "Maximum";
			flxOlayFileExtents.Rows[6].AllowMerging = true;
			cellRange = flxOlayFileExtents.GetCellRange(6, 0, 6, 2);
			cellRange.Data = "Flaresim Reference Location";
			flxOlayFileExtents.Rows[6].Style = grids.HeaderStyle;
			flxOlayFileExtents.Rows[7].AllowMerging = true;
			flxOlayFileExtents[7, 0] = "Location";
			flxOlayFileExtents.Rows[8].AllowMerging = true;
			cellRange = flxOlayFileExtents.GetCellRange(8, 0, 8, 2);
			cellRange.Data = "Location of Reference in Overlay";
			flxOlayFileExtents.Rows[8].Style = grids.HeaderStyle;
			flxOlayFileExtents[9, 0] = " ";
			flxOlayFileExtents[10, 0] = " ";
			flxOlayFileExtents.Select(1, 1);
			if (_rgridObj.OlayImage != null)
			{
				pbPreview.Image = new System.Drawing.Bitmap(_rgridObj.OlayImage.GetPreview());
			}
		}

		/// <summary>
		/// Refuses the label column and the header rows 0, 3, 6 and 8.
		/// </summary>
		private void flxOlayFileExtents_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange newRange = e.NewRange;
			if (newRange.ContainsCol(0))
			{
				e.Cancel = true;
			}
			if (e.NewRange.r1 == 0 || e.NewRange.r1 == 3 || e.NewRange.r1 == 6 || e.NewRange.r1 == 8)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The minimum, maximum and offset rows get length units. Row 7 is merged, so it gets the
		/// reference-location choices from either column. All other unit cells are cancelled.
		/// </summary>
		private void flxOlayFileExtents_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (e.Col == 1)
			{
				switch (e.Row)
				{
				default:
					flxOlayFileExtents.Cols[1].ComboList = "";
					e.Cancel = true;
					break;
				case 1:
				case 2:
				case 4:
				case 5:
				case 9:
				case 10:
					flxOlayFileExtents.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
					break;
				case 7:
					flxOlayFileExtents.Cols[1].ComboList = _rgridObj.OlayReferenceLocationString.ChoiceText;
					break;
				}
				return;
			}
			if (e.Col == 2)
			{
				if (e.Row == 7)
				{
					flxOlayFileExtents.Cols[2].ComboList = _rgridObj.OlayReferenceLocationString.ChoiceText;
				}
				else
				{
					flxOlayFileExtents.Cols[2].ComboList = "";
				}
			}
		}

		/// <summary>
		/// Follows the same validate-then-redraw pattern. Row 7 is a merged choice, so after
		/// validation both of its cells receive the stored value.
		/// </summary>
		private void flxOlayFileExtents_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxOlayFileExtents;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
					default:
						break;
					case 1:
						_rgridObj.OlayFileAxis1.MinValue.ValidateUnitValue(flxOlayFileExtents[1, 2].ToString(), flxOlayFileExtents[1, 1].ToString());
						grids.UpdateValue(flxOlayFileExtents, 1, 2, _rgridObj.OlayFileAxis1.MinValue, flxOlayFileExtents[1, 1].ToString(), "sigfig");
						break;
					case 2:
						_rgridObj.OlayFileAxis1.MaxValue.ValidateUnitValue(flxOlayFileExtents[2, 2].ToString(), flxOlayFileExtents[2, 1].ToString());
						grids.UpdateValue(flxOlayFileExtents, 2, 2, _rgridObj.OlayFileAxis1.MaxValue, flxOlayFileExtents[2, 1].ToString(), "sigfig");
						break;
					case 4:
						_rgridObj.OlayFileAxis2.MinValue.ValidateUnitValue(flxOlayFileExtents[4, 2].ToString(), flxOlayFileExtents[4, 1].ToString());
						grids.UpdateValue(flxOlayFileExtents, 4, 2, _rgridObj.OlayFileAxis2.MinValue, flxOlayFileExtents[4, 1].ToString(), "sigfig");
						break;
					case 5:
						_rgridObj.OlayFileAxis2.MaxValue.ValidateUnitValue(flxOlayFileExtents[5, 2].ToString(), flxOlayFileExtents[5, 1].ToString());
						grids.UpdateValue(flxOlayFileExtents, 5, 2, _rgridObj.OlayFileAxis2.MaxValue, flxOlayFileExtents[5, 1].ToString(), "sigfig");
						break;
					case 7:
					{
						_rgridObj.OlayReferenceLocationString.ValidateString(flxOlayFileExtents[7, 2].ToString());
						C1.Win.C1FlexGrid.CellRange cellRange3 = flxOlayFileExtents.GetCellRange(7, 1, 7, 2);
						cellRange3.Data = _rgridObj.OlayReferenceLocationString.Value;
						break;
					}
					case 9:
						_rgridObj.OlayFileOffset1.ValidateUnitValue(flxOlayFileExtents[9, 2].ToString(), flxOlayFileExtents[9, 1].ToString());
						grids.UpdateValue(flxOlayFileExtents, 9, 2, _rgridObj.OlayFileOffset1, flxOlayFileExtents[9, 1].ToString(), "sigfig");
						break;
					case 10:
						_rgridObj.OlayFileOffset2.ValidateUnitValue(flxOlayFileExtents[10, 2].ToString(), flxOlayFileExtents[10, 1].ToString());
						grids.UpdateValue(flxOlayFileExtents, 10, 2, _rgridObj.OlayFileOffset2, flxOlayFileExtents[10, 1].ToString(), "sigfig");
						break;
					}
				}
				else
				{
					if (e.Col != 1)
					{
						return;
					}
					switch (e.Row)
					{
					default:
						break;
					case 1:
						grids.UpdateValue(flxOlayFileExtents, 1, 2, _rgridObj.OlayFileAxis1.MinValue, flxOlayFileExtents[1, 1].ToString(), "sigfig");
						break;
					case 2:
						grids.UpdateValue(flxOlayFileExtents, 2, 2, _rgridObj.OlayFileAxis1.MaxValue, flxOlayFileExtents[2, 1].ToString(), "sigfig");
						break;
					case 4:
						grids.UpdateValue(flxOlayFileExtents, 4, 2, _rgridObj.OlayFileAxis2.MinValue, flxOlayFileExtents[4, 1].ToString(), "sigfig");
						break;
					case 5:
						grids.UpdateValue(flxOlayFileExtents, 5, 2, _rgridObj.OlayFileAxis2.MaxValue, flxOlayFileExtents[5, 1].ToString(), "sigfig");
						break;
					case 7:
					{
						_rgridObj.OlayReferenceLocationString.ValidateString(flxOlayFileExtents[7, 1].ToString());
						C1.Win.C1FlexGrid.CellRange cellRange2 = flxOlayFileExtents.GetCellRange(7, 1, 7, 2);
						cellRange2.Data = _rgridObj.OlayReferenceLocationString.Value;
						cellRange2.Style = grids.ValueStyle(_rgridObj.OlayReferenceLocationString.Status);
						break;
					}
					case 9:
						grids.UpdateValue(flxOlayFileExtents, 9, 2, _rgridObj.OlayFileOffset1, flxOlayFileExtents[9, 1].ToString(), "sigfig");
						break;
					case 10:
						grids.UpdateValue(flxOlayFileExtents, 10, 2, _rgridObj.OlayFileOffset2, flxOlayFileExtents[10, 1].ToString(), "sigfig");
						break;
					}
				}
			}
			catch (Exception ex)
			{
				throw new ErrorHandling.fsexFlaresimException("flxOlayFileExtents_AfterEdit:", ex);
			}
		}

		/// <summary>
		/// Refreshes the overlay tab: shows the file name, its browse button and the file-data
		/// group, then fills the group according to _previewOlay.
		/// </summary>
		private void UpdateData_OverlayDetails()
		{
			tbOverlayFile.Text = _rgridObj.ExternalFile.Value;
			tbOverlayFile.Visible = true;
			btnExternalFileBrowse.Visible = true;
			grpFileData.Visible = true;
			UpdateData_ExtFileDetails();
		}

		/// <summary>
		/// In details mode, fills the extents grid from the overlay axes, offsets and show flag,
		/// and enables the setup wizard only when an external file name is set. In preview mode,
		/// hides all of that and reloads a Bitmap copy of the overlay preview if one exists.
		/// Setting the radio buttons raises CheckedChanged, which the _inupdate set by UpdateData
		/// suppresses.
		/// </summary>
		private void UpdateData_ExtFileDetails()
		{
			unitmanagermain unitMgr = fswFlaresim.UnitMgr;
			if (!_previewOlay)
			{
				rbFileDetails.Checked = true;
				rbFilePreview.Checked = false;
				flxOlayFileExtents.Visible = true;
				chkShowOverlay.Visible = true;
				btnResetOlayDetails.Visible = true;
				btnSetupWizard.Visible = true;
				pbPreview.Visible = false;
				btnSetupWizard.Enabled = _rgridObj.ExternalFile.Value != "";
				C1.Win.C1FlexGrid.CellRange cellRange = flxOlayFileExtents.GetCellRange(0, 0, 0, 2);
				cellRange.Data = "File Dimension - " + _rgridObj.OlayFileAxis1.Title;
				flxOlayFileExtents[1, 1] = unitMgr.Length.InterfaceUnit.Symbol;
				flxOlayFileExtents[2, 1] = unitMgr.Length.InterfaceUnit.Symbol;
				grids.UpdateValue(flxOlayFileExtents, 1, 2, _rgridObj.OlayFileAxis1.MinValue, flxOlayFileExtents[1, 1].ToString(), "sigfig");
				grids.UpdateValue(flxOlayFileExtents, 2, 2, _rgridObj.OlayFileAxis1.MaxValue, flxOlayFileExtents[2, 1].ToString(), "sigfig");
				cellRange = flxOlayFileExtents.GetCellRange(3, 0, 3, 2);
				cellRange.Data = "File Dimension - " + _rgridObj.OlayFileAxis2.Title;
				flxOlayFileExtents[4, 1] = unitMgr.Length.InterfaceUnit.Symbol;
				flxOlayFileExtents[5, 1] = unitMgr.Length.InterfaceUnit.Symbol;
				grids.UpdateValue(flxOlayFileExtents, 4, 2, _rgridObj.OlayFileAxis2.MinValue, flxOlayFileExtents[4, 1].ToString(), "sigfig");
				grids.UpdateValue(flxOlayFileExtents, 5, 2, _rgridObj.OlayFileAxis2.MaxValue, flxOlayFileExtents[5, 1].ToString(), "sigfig");
				cellRange = flxOlayFileExtents.GetCellRange(7, 1, 7, 2);
				cellRange.Data = _rgridObj.OlayReferenceLocationString.Value;
				cellRange.Style = grids.ValueStyle(_rgridObj.OlayReferenceLocationString.Status);
				flxOlayFileExtents[9, 0] = _rgridObj.OlayFileAxis1.Title;
				flxOlayFileExtents[10, 0] = _rgridObj.OlayFileAxis2.Title;
				flxOlayFileExtents[9, 1] = unitMgr.Length.InterfaceUnit.Symbol;
				flxOlayFileExtents[10, 1] = unitMgr.Length.InterfaceUnit.Symbol;
				grids.UpdateValue(flxOlayFileExtents, 9, 2, _rgridObj.OlayFileOffset1, flxOlayFileExtents[9, 1].ToString(), "sigfig");
				grids.UpdateValue(flxOlayFileExtents, 10, 2, _rgridObj.OlayFileOffset2, flxOlayFileExtents[10, 1].ToString(), "sigfig");
				// Setting Checked raises chkShowOverlay_CheckedChanged, which _inupdate also
				// suppresses.
				chkShowOverlay.Checked = _rgridObj.ShowOverlay.Value;
			}
			else
			{
				rbFileDetails.Checked = false;
				rbFilePreview.Checked = true;
				flxOlayFileExtents.Visible = false;
				chkShowOverlay.Visible = false;
				btnResetOlayDetails.Visible = false;
				btnSetupWizard.Visible = false;
				pbPreview.Visible = true;
				if (_rgridObj.OlayImage != null)
				{
					pbPreview.Image = new System.Drawing.Bitmap(_rgridObj.OlayImage.GetPreview());
				}
			}
		}

		/// <summary>
		/// Picks source extents in overlay units and fits a centred sink rectangle inside
		/// pbPreview, matching how Zoom mode places the image. The source is the box's own pixel
		/// size when there is no image, the preview's pixel size for an undimensioned overlay, and
		/// GetImageProperties otherwise.
		/// </summary>
		private void RescalePlot()
		{
			double xmin = 0.0;
			double ymin = 0.0;
			double width = Constants.Defines.UNKNOWN;
			double height = Constants.Defines.UNKNOWN;
			if (_rgridObj.OlayImage == null)
			{
				width = pbPreview.ClientRectangle.Width;
				height = pbPreview.ClientRectangle.Height;
			}
			else if (!_rgridObj.OverlayIsDimensioned)
			{
				System.Drawing.Size size = _rgridObj.OlayImage.GetPreview().Size;
				width = size.Width;
				height = size.Height;
			}
			else
			{
				_rgridObj.GetImageProperties(ref xmin, ref ymin, ref width, ref height);
			}
			// Source extents run from (xmin, ymin) to (xmin + width, ymin + height); xmin and ymin
			// stay 0 unless GetImageProperties sets them.
			_PM.SetSourceExtents(xmin, ymin, xmin + width, ymin + height);
			System.Drawing.GraphicsUnit graphicsUnit = System.Drawing.GraphicsUnit.Pixel;
			// Uses the displayed image's pixel bounds when both an overlay and a picture exist,
			// otherwise the source width and height. With no image, the source and box sizes are
			// equal, so the two ratios match, the first branch runs and both margins are 0.
			float num = ((_rgridObj.OlayImage == null || pbPreview.Image == null) ? ((float)width) : pbPreview.Image.GetBounds(ref graphicsUnit).Width);
			float num2 = ((_rgridObj.OlayImage == null || pbPreview.Image == null) ? ((float)height) : pbPreview.Image.GetBounds(ref graphicsUnit).Height);
			float num3 = pbPreview.ClientRectangle.Width;
			float num4 = pbPreview.ClientRectangle.Height;
			float num5 = num / num2;
			float num6 = num3 / num4;
			float num7 = 0f;
			float num8 = 0f;
			// An image wider than the box gets margins at top and bottom. Example: a 400x200 image
			// in a 360x260 box scales to 360x180, so num8 = (260-180)/2 = 40 and the sink spans x
			// 0-360, y 220 to 40. A taller image gets side margins instead: a 100x200 image in the
			// same box scales to 130x260, so num7 = (360-130)/2 = 115.
			if (num5 >= num6)
			{
				num8 = (num4 - num2 * num3 / num) / 2f;
			}
			else
			{
				num7 = (num3 - num * num4 / num2) / 2f;
			}
			// The y pair is passed bottom edge first, the reverse of the source's ymin-then-ymax
			// order.
			_PM.SetSinkExtents(num7, num4 - num8, num3 - num7, num8);
		}

		/// <summary>
		/// The dialog accepts only existing files. The chosen path is validated into ExternalFile
		/// with the extra true argument, and the text box is refilled from the stored value, not
		/// from the dialog. The preview is refreshed only when the model then holds an overlay
		/// image.
		/// </summary>
		private void btnExternalFileBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = fswFlaresim.UserFolderPath;
			openFileDialog.RestoreDirectory = true;
			openFileDialog.CheckFileExists = true;
			openFileDialog.Filter = "JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|Windows Bitmap (*.bmp)|*.bmp|Windows Metafile (*.wmf)|*.wmf|Enhanced Metafile (*.emf)|*.emf|PDF (*.pdf)|*.pdf|Autocad DWG (*.dwg)|*.dwg|Autocad DXF (*.dxf)|*.dxf|All Files (*.*)|*.*";
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				_rgridObj.ExternalFile.ValidateString(openFileDialog.FileName, true);
				tbOverlayFile.Text = _rgridObj.ExternalFile.Value;
				if (_rgridObj.OlayImage != null)
				{
					pbPreview.Image = new System.Drawing.Bitmap(_rgridObj.OlayImage.GetPreview());
					pbPreview.Invalidate();
				}
			}
		}

		/// <summary>
		/// Skipped during a refresh. Empty text clears the external file and the preview. An
		/// existing path is validated and previewed. A missing path shows a message and puts back
		/// the stored name, leaving the model unchanged but the preview cleared.
		/// </summary>
		private void tbOverlayFile_Leave(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				if (tbOverlayFile.Text == "")
				{
					_rgridObj.ExternalFile.ValidateString("", true);
					pbPreview.Image = null;
				}
				else if (new System.IO.FileInfo(tbOverlayFile.Text).Exists)
				{
					_rgridObj.ExternalFile.ValidateString(tbOverlayFile.Text, true);
					tbOverlayFile.Text = _rgridObj.ExternalFile.Value;
					pbPreview.Image = ((_rgridObj.OlayImage != null) ? new System.Drawing.Bitmap(_rgridObj.OlayImage.GetPreview()) : null);
				}
				else
				{
					MessageBox.Show($"File {tbOverlayFile.Text} not found.");
					tbOverlayFile.Text = _rgridObj.ExternalFile.Value;
					pbPreview.Image = null;
				}
				pbPreview.Invalidate();
			}
		}

		private void rbExternalFile_CheckedChanged(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				_rgridObj.UseExternalFile.SpecifiedValue = true;
			}
		}

		private void rbFlaresimFile_CheckedChanged(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				_rgridObj.UseExternalFile.SpecifiedValue = false;
			}
		}

		/// <summary>
		/// Sets _previewOlay and reruns UpdateData, which redraws the overlay group when the
		/// overlay tab is selected; rbFilePreview_CheckedChanged below does the same with true.
		/// </summary>
		private void rbFileDetails_CheckedChanged(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				_previewOlay = false;
				UpdateData();
			}
		}

		private void rbFilePreview_CheckedChanged(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				_previewOlay = true;
				UpdateData();
			}
		}

		/// <summary>
		/// Writes the checkbox state into ShowOverlay as a specified value, unless a refresh is
		/// running.
		/// </summary>
		private void chkShowOverlay_CheckedChanged(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				_rgridObj.ShowOverlay.SpecifiedValue = ((CheckBox)sender).Checked;
			}
		}

		private void btnResetOlayDetails_Click(object sender, EventArgs e)
		{
			_rgridObj.ResetOlayDetails();
		}

		private void btnSetupWizard_Click(object sender, EventArgs e)
		{
			_rgridObj.ViewOverlayWizard();
		}

		/// <summary>
		/// Static labels for the two-column graphic-report grids, with headers merged across
		/// columns 0-1.
		/// </summary>
		private void InitialiseGraphicReportTab()
		{
			grids.UpdateSize(flxGRData, false);
			flxGRData.Rows[0].AllowMerging = true;
			C1.Win.C1FlexGrid.CellRange cellRange = flxGRData.GetCellRange(0, 0, 0, 1);
			cellRange.Data = "Graphic Report Data";
			flxGRData.Rows[0].Style = grids.HeaderStyle;
			flxGRData[1, 0] = "Variable";
			flxGRData[2, 0] = "Contour Interpolation";
			flxGRData.Select(1, 1);
			grids.UpdateSize(flxGROptions, false);
			flxGROptions.Rows[0].AllowMerging = true;
			cellRange = flxGROptions.GetCellRange(0, 0, 0, 1);
			cellRange.Data = "Graphic Report Options";
			flxGROptions.Rows[0].Style = grids.HeaderStyle;
			flxGROptions[1, 0] = "Label Isopleths";
			flxGROptions[2, 0] = "Use layout file isopleth options";
			flxGROptions.Select(1, 1);
		}

		/// <summary>
		/// Refuses the label column and header row 0.
		/// </summary>
		private void flxGRData_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange newRange = e.NewRange;
			if (newRange.ContainsCol(0))
			{
				e.Cancel = true;
			}
			if (e.NewRange.r1 == 0)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Only rows 1-2 of column 1 are editable, each with its own choice list; everything else
		/// in column 1 is cancelled.
		/// </summary>
		private void flxGRData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if (e.Col == 1)
			{
				switch (e.Row)
				{
				case 1:
					flxGRData.Cols[1].ComboList = _rgridObj.GRPlotVariable.ChoiceText;
					break;
				case 2:
					flxGRData.Cols[1].ComboList = _rgridObj.GRContourOption.ChoiceText;
					break;
				default:
					flxGRData.Cols[1].ComboList = "";
					e.Cancel = true;
					break;
				}
			}
		}

		/// <summary>
		/// Validates the chosen string into the model, then UpdateString redraws the cell from the
		/// stored value.
		/// </summary>
		private void flxGRData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxGRData;
				if (e.Col != 1)
				{
					return;
				}
				switch (e.Row)
				{
				case 1:
				{
					_rgridObj.GRPlotVariable.ValidateString(flxGRData[1, 1].ToString());
					grids.UpdateString(flxGRData, 1, 1, _rgridObj.GRPlotVariable);
					break;
				}
				case 2:
				{
					_rgridObj.GRContourOption.ValidateString(flxGRData[2, 1].ToString());
					grids.UpdateString(flxGRData, 2, 1, _rgridObj.GRContourOption);
					break;
				}
				}
			}
			catch (Exception ex)
			{
				throw new ErrorHandling.fsexFlaresimException("flxGReport_AfterEdit:", ex);
			}
		}

		private void flxGROptions_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange newRange = e.NewRange;
			if (newRange.ContainsCol(0))
			{
				e.Cancel = true;
			}
			if (e.NewRange.r1 == 0)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Reads the edited cells as bool. UpdateData_GReport fills them with the model's bool
		/// values; a cell holding anything else would throw InvalidCastException, which is rethrown
		/// wrapped.
		/// </summary>
		private void flxGROptions_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxGROptions;
				if (e.Col != 1)
				{
					return;
				}
				switch (e.Row)
				{
				case 1:
					_rgridObj.GRLabelIsopleths.SpecifiedValue = (bool)flxGROptions[1, 1];
					break;
				case 2:
					_rgridObj.GRUseLayoutFile.SpecifiedValue = (bool)flxGROptions[2, 1];
					break;
				}
			}
			catch (Exception ex)
			{
				throw new ErrorHandling.fsexFlaresimException("flxGReport_AfterEdit:", ex);
			}
		}

		/// <summary>
		/// Writes the layout file, plot variable, contour option and the two option bools; both
		/// choice cells get the specified style.
		/// </summary>
		private void UpdateData_GReport()
		{
			tbLayoutFile.Text = _rgridObj.LayoutFile.Value;
			flxGRData[1, 1] = _rgridObj.GRPlotVariable.Value;
			flxGRData[2, 1] = _rgridObj.GRContourOption.Value;
			C1.Win.C1FlexGrid.CellRange cellRange = flxGRData.GetCellRange(1, 1, 2, 1);
			cellRange.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
			flxGROptions[1, 1] = _rgridObj.GRLabelIsopleths.Value;
			flxGROptions[2, 1] = _rgridObj.GRUseLayoutFile.Value;
		}

		/// <summary>
		/// Refreshes the name box, then only the selected tab's inputs, chosen by tab Name, so
		/// these strings must match the Name values set in InitializeComponent. The help keyword is
		/// switched to that tab's topic, and any open customise or zoom window is refreshed too.
		/// Result tabs are left to UpdateResults.
		/// </summary>
		public void UpdateData()
		{
			_inupdate = true;
			tbRGridName.Text = _rgridObj.Name;
			switch (tcRGrid.TabPages[tcRGrid.SelectedIndex].Name)
			{
			case "tcpDetails":
				hlpFile.SetHelpKeyword(this, "1371");
				UpdateData_Details();
				break;
			case "tcpOverlay":
				hlpFile.SetHelpKeyword(this, "1376");
				UpdateData_OverlayDetails();
				break;
			case "tcpMaxRadiation":
				hlpFile.SetHelpKeyword(this, "1378");
				UpdateData_MaxRad();
				break;
			case "tcpGReport":
				hlpFile.SetHelpKeyword(this, "1377");
				UpdateData_GReport();
				break;
			}
			_rgridObj.IsoCustomise?.UpdateData();
			_rgridObj.IsoZoom?.UpdateData();
			_inupdate = false;
		}

		/// <summary>
		/// All four result tabs share one help topic. Max Radiation appears in both refresh
		/// methods: UpdateData writes its inputs and this method its results.
		/// </summary>
		public void UpdateResults()
		{
			_inupdate = true;
			switch (tcRGrid.TabPages[tcRGrid.SelectedIndex].Name)
			{
			case "tcpRadiation":
			case "tcpNoise":
			case "tcpTemperature":
			case "tcpConcentrations":
				hlpFile.SetHelpKeyword(this, "1372");
				UpdateResults_Isopleths();
				break;
			case "tcpMaxRadiation":
				hlpFile.SetHelpKeyword(this, "1378");
				UpdateResults_MaxRad();
				break;
			}
			_inupdate = false;
		}

		/// <summary>
		/// An ignored grid shows the ignored text and colour with the box checked; an active grid
		/// shows complete, or the grid's own Status text when it is not ready. Writing
		/// chkIgnoreRGrid.Checked here raises its CheckedChanged, which _inupdate suppresses.
		/// </summary>
		public void UpdateStatus()
		{
			_inupdate = true;
			if (!_rgridObj.IsActive)
			{
				tbRGridStatus.Text = globals.IgnoredText;
				tbRGridStatus.BackColor = globals.IgnoreBackColour;
				chkIgnoreRGrid.Checked = true;
			}
			else
			{
				chkIgnoreRGrid.Checked = false;
				if (_rgridObj.IsReady())
				{
					tbRGridStatus.BackColor = globals.CompleteBackColour;
					tbRGridStatus.Text = globals.CompleteText;
				}
				else
				{
					tbRGridStatus.BackColor = globals.InCompleteBackColour;
					tbRGridStatus.Text = _rgridObj.Status;
				}
			}
			_inupdate = false;
		}

		public void UpdateReferences()
		{
		}

		/// <summary>
		/// Passes the text to SetName and redraws, so the box then shows the name the model holds.
		/// </summary>
		private void tbRGridName_Leave(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				_rgridObj.SetName(tbRGridName.Text);
				UpdateData();
			}
		}

		/// <summary>
		/// On a tab change, the customise and zoom windows are closed before the new tab is drawn,
		/// then both inputs and results are refreshed.
		/// </summary>
		private void tcRGrid_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_rgridObj.IsoCustomise != null)
			{
				_rgridObj.IsoCustomise.Close();
			}
			if (_rgridObj.IsoZoom != null)
			{
				_rgridObj.IsoZoom.Close();
			}
			UpdateData();
			UpdateResults();
		}

		/// <summary>
		/// A user close is cancelled and the form hidden, keeping this instance and its state for
		/// the next show. Closes for other reasons go ahead. The close reason is compared through
		/// its enum name.
		/// </summary>
		private void viewRGrid_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason.ToString() == "UserClosing")
			{
				_rgridObj.IsoCustomise?.Close();
				_rgridObj.IsoZoom?.Close();
				e.Cancel = true;
				Hide();
			}
		}

		/// <summary>
		/// One handler serves all four display combos. It picks the model setting by the selected
		/// tab index rather than by sender, then redraws the tab.
		/// </summary>
		private void IsoplethDisplay_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_inupdate)
			{
				return;
			}
			switch (tcRGrid.SelectedIndex)
			{
			case 1:
				_rgridObj.RadiationDisplay.ValidateString(cbRadiationDisplay.Text);
				UpdateResults_Isopleths();
				break;
			case 2:
				_rgridObj.NoiseDisplay.ValidateString(cbNoiseDisplay.Text);
				UpdateResults_Isopleths();
				break;
			case 3:
				_rgridObj.TemperatureDisplay.ValidateString(cbTemperatureDisplay.Text);
				UpdateResults_Isopleths();
				break;
			case 4:
				_rgridObj.ConcentrationDisplay.ValidateString(cbConcentrationDisplay.Text);
				UpdateResults_Isopleths();
				break;
			}
		}

		/// <summary>
		/// After a drag resize, repositions any open customise or zoom window and redraws.
		/// </summary>
		private void viewRGrid_ResizeEnd(object sender, EventArgs e)
		{
			_rgridObj.IsoCustomise?.PositionWindow();
			_rgridObj.IsoZoom?.PositionWindow();
			UpdateData();
			UpdateResults();
		}

		/// <summary>
		/// Checking the box while the grid is active calls Ignore; any change while it is inactive
		/// calls Activate; unchecking while active does nothing.
		/// </summary>
		private void chkIgnoreRGrid_CheckedChanged(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				fswFlaresim.LastFocus = chkIgnoreRGrid;
				if (chkIgnoreRGrid.Checked && _rgridObj.IsActive)
				{
					_rgridObj.Ignore();
				}
				else if (!_rgridObj.IsActive)
				{
					_rgridObj.Activate();
				}
			}
		}

		/// <summary>
		/// LastFocus is cleared before deletion, so it no longer refers to a control on this form.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			fswFlaresim.LastFocus = null;
			_rgridObj.Delete();
		}

		/// <summary>
		/// The layout picker starts in the application folder plus FSWAppFolder, preselects the
		/// current layout file and accepts only existing .lay files. On OK it validates the path
		/// and redraws the graphic-report grids directly.
		/// </summary>
		private void btnBrowseLayout_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
			openFileDialog.RestoreDirectory = true;
			openFileDialog.Filter = "Layout files (*.lay)|*.lay";
			openFileDialog.FileName = _rgridObj.LayoutFile.Value;
			openFileDialog.CheckFileExists = true;
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				_rgridObj.LayoutFile.ValidateString(openFileDialog.FileName);
				UpdateData_GReport();
			}
		}

		/// <summary>
		/// Export follows the stored display mode, not the combo text: Table exports the table,
		/// anything else exports the plot. The three handlers below work the same way.
		/// </summary>
		private void btnRadiationExport_Click(object sender, EventArgs e)
		{
			if (_rgridObj.RadiationDisplay.Value == "Table")
			{
				vrtRadiation.Export();
			}
			else
			{
				viRadiation.Export();
			}
		}

		private void btnNoiseExport_Click(object sender, EventArgs e)
		{
			if (_rgridObj.NoiseDisplay.Value == "Table")
			{
				vrtNoise.Export();
			}
			else
			{
				viNoise.Export();
			}
		}

		private void btnTemperatureExport_Click(object sender, EventArgs e)
		{
			if (_rgridObj.TemperatureDisplay.Value == "Table")
			{
				vrtTemperature.Export();
			}
			else
			{
				viTemperature.Export();
			}
		}

		private void btnConcentrationExport_Click(object sender, EventArgs e)
		{
			if (_rgridObj.ConcentrationDisplay.Value == "Table")
			{
				vrtConcentration.Export();
			}
			else
			{
				viConcentration.Export();
			}
		}

		private void btnViewGraphicReport_Click(object sender, EventArgs e)
		{
			_rgridObj.ShowGraphicReport();
		}

		/// <summary>
		/// The writer is chosen by the saved name's suffix, compared case-sensitively, so a name
		/// matching none of .csv, .xml or .scr writes nothing. Each writer receives GRPlotType.
		/// </summary>
		private void btnExportPoints_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title = "Save " + _rgridObj.GRPlotVariable?.ToString() + " isopleth points";
			saveFileDialog.InitialDirectory = fswFlaresim.UserFolderPath;
			saveFileDialog.Filter = "Comma Separated Values (*.csv)|*.csv|XML Format (*.xml)|*.xml|Autocad Script (*.scr)|*.scr";
			saveFileDialog.OverwritePrompt = true;
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (saveFileDialog.FileName.EndsWith(".csv"))
			{
				_rgridObj.SaveToCSV(saveFileDialog.FileName, _rgridObj.GRPlotType);
			}
			else if (saveFileDialog.FileName.EndsWith(".xml"))
			{
				_rgridObj.SaveToXml(saveFileDialog.FileName, _rgridObj.GRPlotType);
			}
			else if (saveFileDialog.FileName.EndsWith(".scr"))
			{
				_rgridObj.SaveToScript(saveFileDialog.FileName, _rgridObj.GRPlotType);
			}
		}

		/// <summary>
		/// Validates the typed layout path into LayoutFile and redraws; skipped during a refresh.
		/// </summary>
		private void tbLayoutFile_Leave(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				_rgridObj.LayoutFile.ValidateString(tbLayoutFile.Text);
				UpdateData();
			}
		}

		/// <summary>
		/// The layout box is anchored left and right, so its SizeChanged fires on horizontal
		/// resizes; this handler repositions the open windows and redraws results. The null check
		/// covers events raised while InitializeComponent runs, before the constructor sets
		/// _rgridObj.
		/// </summary>
		private void tbLayoutFile_SizeChanged(object sender, EventArgs e)
		{
			if (_rgridObj != null)
			{
				_rgridObj.IsoCustomise?.PositionWindow();
				_rgridObj.IsoZoom?.PositionWindow();
			}
			UpdateResults();
		}

		/// <summary>
		/// Resize fires often. Only a change of WindowState (maximise, minimise or restore), which
		/// ResizeEnd does not report, triggers the refresh.
		/// </summary>
		private void viewRGrid_Resize(object sender, EventArgs e)
		{
			if (base.WindowState != _windowState)
			{
				_windowState = base.WindowState;
				_rgridObj.IsoCustomise?.PositionWindow();
				_rgridObj.IsoZoom?.PositionWindow();
				UpdateData();
				UpdateResults();
			}
		}

		/// <summary>
		/// Recomputes the mapping on every paint, since the box size and the image can change
		/// between paints. When the overlay is dimensioned, a blue one-pixel rectangle marks the
		/// receptor grid: second-axis minimum and maximum give its left edge and width, first-axis
		/// maximum its top and first-axis minimum its bottom.
		/// </summary>
		private void pbPreview_Paint(object sender, PaintEventArgs e)
		{
			RescalePlot();
			base.OnPaint(e);
			if (_rgridObj.OverlayIsDimensioned)
			{
				System.Drawing.Graphics graphics = e.Graphics;
				System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Blue, 1f);
				float num = _PM.SinkFY(_rgridObj.Axis1.MaxValue.Value);
				float height = _PM.SinkFY(_rgridObj.Axis1.MinValue.Value) - num;
				float num2 = _PM.SinkFX(_rgridObj.Axis2.MinValue.Value);
				float width = _PM.SinkFX(_rgridObj.Axis2.MaxValue.Value) - num2;
				graphics.DrawRectangle(pen, num2, num, width, height);
			}
		}

		/// <summary>
		/// Disposes the designer component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the control tree and wires every event. Tab pages are added in the order Details,
		/// Radiation, Noise, Temperature, Concentrations, Max Radiation, Overlay, Graphic Report,
		/// giving the SelectedIndex values 0-7 that UpdateResults_Isopleths and
		/// IsoplethDisplay_SelectedIndexChanged depend on. The grid row counts set here (11, 8, 8,
		/// 11, 3 and 3) bound the row indices the grid handlers use.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Flaresim.viewRGrid));
			this.tbRGridName = new System.Windows.Forms.TextBox();
			this.rGridLabel = new System.Windows.Forms.Label();
			this.chkIgnoreRGrid = new System.Windows.Forms.CheckBox();
			this.tbRGridStatus = new System.Windows.Forms.TextBox();
			this.btnDelete = new System.Windows.Forms.Button();
			this.tcRGrid = new System.Windows.Forms.TabControl();
			this.tcpDetails = new System.Windows.Forms.TabPage();
			this.grpProperties = new System.Windows.Forms.GroupBox();
			this.flxProperties = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.grpExtent = new System.Windows.Forms.GroupBox();
			this.flxExtents = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tcpRadiation = new System.Windows.Forms.TabPage();
			this.viRadiation = new Flaresim.FlaresimImage.viewIsopleth2();
			this.btnRadiationExport = new System.Windows.Forms.Button();
			this.cbRadiationDisplay = new System.Windows.Forms.ComboBox();
			this.lblRadiationDisplay = new System.Windows.Forms.Label();
			this.vrtRadiation = new Flaresim.viewResultTable();
			this.tcpNoise = new System.Windows.Forms.TabPage();
			this.viNoise = new Flaresim.FlaresimImage.viewIsopleth2();
			this.btnNoiseExport = new System.Windows.Forms.Button();
			this.cbNoiseDisplay = new System.Windows.Forms.ComboBox();
			this.lblNoiseDisplay = new System.Windows.Forms.Label();
			this.vrtNoise = new Flaresim.viewResultTable();
			this.tcpTemperature = new System.Windows.Forms.TabPage();
			this.viTemperature = new Flaresim.FlaresimImage.viewIsopleth2();
			this.btnTemperatureExport = new System.Windows.Forms.Button();
			this.cbTemperatureDisplay = new System.Windows.Forms.ComboBox();
			this.lblTempDisplay = new System.Windows.Forms.Label();
			this.vrtTemperature = new Flaresim.viewResultTable();
			this.tcpConcentrations = new System.Windows.Forms.TabPage();
			this.viConcentration = new Flaresim.FlaresimImage.viewIsopleth2();
			this.btnConcentrationExport = new System.Windows.Forms.Button();
			this.cbConcentrationDisplay = new System.Windows.Forms.ComboBox();
			this.lblConcDisplay = new System.Windows.Forms.Label();
			this.vrtConcentration = new Flaresim.viewResultTable();
			this.tcpMaxRadiation = new System.Windows.Forms.TabPage();
			this.grpMaxRad = new System.Windows.Forms.GroupBox();
			this.flxMaxRad = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tcpOverlay = new System.Windows.Forms.TabPage();
			this.grpFileData = new System.Windows.Forms.GroupBox();
			this.pbPreview = new System.Windows.Forms.PictureBox();
			this.btnSetupWizard = new System.Windows.Forms.Button();
			this.chkShowOverlay = new System.Windows.Forms.CheckBox();
			this.btnResetOlayDetails = new System.Windows.Forms.Button();
			this.rbFilePreview = new System.Windows.Forms.RadioButton();
			this.rbFileDetails = new System.Windows.Forms.RadioButton();
			this.flxOlayFileExtents = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.grpFileType = new System.Windows.Forms.GroupBox();
			this.tbOverlayFile = new System.Windows.Forms.TextBox();
			this.btnExternalFileBrowse = new System.Windows.Forms.Button();
			this.tcpGReport = new System.Windows.Forms.TabPage();
			this.btnExportPoints = new System.Windows.Forms.Button();
			this.btnViewGraphicReport = new System.Windows.Forms.Button();
			this.grpGReport = new System.Windows.Forms.GroupBox();
			this.flxGROptions = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnBrowseLayout = new System.Windows.Forms.Button();
			this.lblLayoutFile = new System.Windows.Forms.Label();
			this.tbLayoutFile = new System.Windows.Forms.TextBox();
			this.flxGRData = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.hlpFile = new System.Windows.Forms.HelpProvider();
			this.tcRGrid.SuspendLayout();
			this.tcpDetails.SuspendLayout();
			this.grpProperties.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxProperties)).BeginInit();
			this.grpExtent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxExtents)).BeginInit();
			this.tcpRadiation.SuspendLayout();
			this.tcpNoise.SuspendLayout();
			this.tcpTemperature.SuspendLayout();
			this.tcpConcentrations.SuspendLayout();
			this.tcpMaxRadiation.SuspendLayout();
			this.grpMaxRad.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxMaxRad)).BeginInit();
			this.tcpOverlay.SuspendLayout();
			this.grpFileData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flxOlayFileExtents)).BeginInit();
			this.grpFileType.SuspendLayout();
			this.tcpGReport.SuspendLayout();
			this.grpGReport.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxGROptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flxGRData)).BeginInit();
			this.SuspendLayout();
			// 
			// tbRGridName
			// 
			this.tbRGridName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tbRGridName.Location = new System.Drawing.Point(54, 10);
			this.tbRGridName.Name = "tbRGridName";
			this.tbRGridName.Size = new System.Drawing.Size(323, 20);
			this.tbRGridName.TabIndex = 19;
			this.tbRGridName.Leave += new System.EventHandler(this.tbRGridName_Leave);
			// 
			// rGridLabel
			// 
			this.rGridLabel.AutoSize = true;
			this.rGridLabel.Location = new System.Drawing.Point(7, 12);
			this.rGridLabel.Name = "rGridLabel";
			this.rGridLabel.Size = new System.Drawing.Size(35, 13);
			this.rGridLabel.TabIndex = 18;
			this.rGridLabel.Text = "Name";
			// 
			// chkIgnoreRGrid
			// 
			this.chkIgnoreRGrid.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.chkIgnoreRGrid.AutoSize = true;
			this.chkIgnoreRGrid.Location = new System.Drawing.Point(315, 494);
			this.chkIgnoreRGrid.Name = "chkIgnoreRGrid";
			this.chkIgnoreRGrid.Size = new System.Drawing.Size(62, 17);
			this.chkIgnoreRGrid.TabIndex = 21;
			this.chkIgnoreRGrid.Text = "Ignored";
			this.chkIgnoreRGrid.UseVisualStyleBackColor = true;
			this.chkIgnoreRGrid.CheckedChanged += new System.EventHandler(this.chkIgnoreRGrid_CheckedChanged);
			// 
			// tbRGridStatus
			// 
			this.tbRGridStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbRGridStatus.BackColor = System.Drawing.SystemColors.Control;
			this.tbRGridStatus.Location = new System.Drawing.Point(94, 492);
			this.tbRGridStatus.Name = "tbRGridStatus";
			this.tbRGridStatus.ReadOnly = true;
			this.tbRGridStatus.Size = new System.Drawing.Size(214, 20);
			this.tbRGridStatus.TabIndex = 20;
			this.tbRGridStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnDelete.Location = new System.Drawing.Point(6, 485);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(79, 32);
			this.btnDelete.TabIndex = 17;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// tcRGrid
			// 
			this.tcRGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tcRGrid.Controls.Add(this.tcpDetails);
			this.tcRGrid.Controls.Add(this.tcpRadiation);
			this.tcRGrid.Controls.Add(this.tcpNoise);
			this.tcRGrid.Controls.Add(this.tcpTemperature);
			this.tcRGrid.Controls.Add(this.tcpConcentrations);
			this.tcRGrid.Controls.Add(this.tcpMaxRadiation);
			this.tcRGrid.Controls.Add(this.tcpOverlay);
			this.tcRGrid.Controls.Add(this.tcpGReport);
			this.hlpFile.SetHelpKeyword(this.tcRGrid, "1376");
			this.hlpFile.SetHelpNavigator(this.tcRGrid, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcRGrid.Location = new System.Drawing.Point(0, 36);
			this.tcRGrid.MinimumSize = new System.Drawing.Size(380, 443);
			this.tcRGrid.Multiline = true;
			this.tcRGrid.Name = "tcRGrid";
			this.tcRGrid.SelectedIndex = 0;
			this.hlpFile.SetShowHelp(this.tcRGrid, true);
			this.tcRGrid.Size = new System.Drawing.Size(380, 443);
			this.tcRGrid.TabIndex = 22;
			this.tcRGrid.SelectedIndexChanged += new System.EventHandler(this.tcRGrid_SelectedIndexChanged);
			// 
			// tcpDetails
			// 
			this.tcpDetails.Controls.Add(this.grpProperties);
			this.tcpDetails.Controls.Add(this.grpExtent);
			this.hlpFile.SetHelpKeyword(this.tcpDetails, "1371");
			this.hlpFile.SetHelpNavigator(this.tcpDetails, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpDetails.Location = new System.Drawing.Point(4, 40);
			this.tcpDetails.Name = "tcpDetails";
			this.tcpDetails.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpDetails, true);
			this.tcpDetails.Size = new System.Drawing.Size(372, 399);
			this.tcpDetails.TabIndex = 0;
			this.tcpDetails.Text = "Extent";
			this.tcpDetails.UseVisualStyleBackColor = true;
			// 
			// grpProperties
			// 
			this.grpProperties.Controls.Add(this.flxProperties);
			this.grpProperties.Location = new System.Drawing.Point(4, 222);
			this.grpProperties.Name = "grpProperties";
			this.grpProperties.Size = new System.Drawing.Size(364, 170);
			this.grpProperties.TabIndex = 19;
			this.grpProperties.TabStop = false;
			this.grpProperties.Text = "Properties";
			// 
			// flxProperties
			// 
			this.flxProperties.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxProperties.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxProperties.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxProperties.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxProperties.ColumnInfo = resources.GetString("flxProperties.ColumnInfo");
			this.flxProperties.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WhenFocused;
			this.flxProperties.Location = new System.Drawing.Point(8, 19);
			this.flxProperties.Name = "flxProperties";
			this.flxProperties.Rows.Count = 8;
			this.flxProperties.Rows.DefaultSize = 17;
			this.flxProperties.Rows.Fixed = 0;
			this.flxProperties.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxProperties.Size = new System.Drawing.Size(352, 121);
			this.flxProperties.TabIndex = 14;
			this.flxProperties.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxProperties_BeforeSelChange);
			this.flxProperties.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxProperties_BeforeEdit);
			this.flxProperties.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxProperties_AfterEdit);
			// 
			// grpExtent
			// 
			this.grpExtent.Controls.Add(this.flxExtents);
			this.grpExtent.Location = new System.Drawing.Point(4, 4);
			this.grpExtent.Name = "grpExtent";
			this.grpExtent.Size = new System.Drawing.Size(364, 213);
			this.grpExtent.TabIndex = 16;
			this.grpExtent.TabStop = false;
			this.grpExtent.Text = "Grid Extent";
			// 
			// flxExtents
			// 
			this.flxExtents.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxExtents.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxExtents.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxExtents.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxExtents.ColumnInfo = resources.GetString("flxExtents.ColumnInfo");
			this.flxExtents.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WhenFocused;
			this.flxExtents.Location = new System.Drawing.Point(6, 18);
			this.flxExtents.Name = "flxExtents";
			this.flxExtents.Rows.Count = 11;
			this.flxExtents.Rows.DefaultSize = 17;
			this.flxExtents.Rows.Fixed = 0;
			this.flxExtents.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxExtents.Size = new System.Drawing.Size(352, 189);
			this.flxExtents.TabIndex = 14;
			this.flxExtents.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxExtents_BeforeSelChange);
			this.flxExtents.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxExtents_BeforeEdit);
			this.flxExtents.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxExtents_AfterEdit);
			// 
			// tcpRadiation
			// 
			this.tcpRadiation.Controls.Add(this.viRadiation);
			this.tcpRadiation.Controls.Add(this.btnRadiationExport);
			this.tcpRadiation.Controls.Add(this.cbRadiationDisplay);
			this.tcpRadiation.Controls.Add(this.lblRadiationDisplay);
			this.tcpRadiation.Controls.Add(this.vrtRadiation);
			this.hlpFile.SetHelpKeyword(this.tcpRadiation, "1372");
			this.hlpFile.SetHelpNavigator(this.tcpRadiation, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpRadiation.Location = new System.Drawing.Point(4, 40);
			this.tcpRadiation.Name = "tcpRadiation";
			this.tcpRadiation.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpRadiation, true);
			this.tcpRadiation.Size = new System.Drawing.Size(372, 399);
			this.tcpRadiation.TabIndex = 1;
			this.tcpRadiation.Text = "Radiation";
			this.tcpRadiation.UseVisualStyleBackColor = true;
			// 
			// viRadiation
			// 
			this.viRadiation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.viRadiation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.viRadiation.Description = null;
			this.viRadiation.Location = new System.Drawing.Point(0, 36);
			this.viRadiation.Name = "viRadiation";
			this.viRadiation.Size = new System.Drawing.Size(369, 419);
			this.viRadiation.TabIndex = 4;
			// 
			// btnRadiationExport
			// 
			this.btnRadiationExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRadiationExport.Location = new System.Drawing.Point(220, 10);
			this.btnRadiationExport.Name = "btnRadiationExport";
			this.btnRadiationExport.Size = new System.Drawing.Size(144, 21);
			this.btnRadiationExport.TabIndex = 2;
			this.btnRadiationExport.Text = "Export";
			this.btnRadiationExport.UseVisualStyleBackColor = true;
			this.btnRadiationExport.Click += new System.EventHandler(this.btnRadiationExport_Click);
			// 
			// cbRadiationDisplay
			// 
			this.cbRadiationDisplay.AutoCompleteCustomSource.AddRange(new string[] {
            "Table",
            "Plot"});
			this.cbRadiationDisplay.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbRadiationDisplay.FormattingEnabled = true;
			this.cbRadiationDisplay.Items.AddRange(new object[] {
            "Table",
            "Plot"});
			this.cbRadiationDisplay.Location = new System.Drawing.Point(52, 10);
			this.cbRadiationDisplay.Name = "cbRadiationDisplay";
			this.cbRadiationDisplay.Size = new System.Drawing.Size(130, 21);
			this.cbRadiationDisplay.TabIndex = 1;
			this.cbRadiationDisplay.SelectedIndexChanged += new System.EventHandler(this.IsoplethDisplay_SelectedIndexChanged);
			// 
			// lblRadiationDisplay
			// 
			this.lblRadiationDisplay.AutoSize = true;
			this.lblRadiationDisplay.Location = new System.Drawing.Point(4, 12);
			this.lblRadiationDisplay.Name = "lblRadiationDisplay";
			this.lblRadiationDisplay.Size = new System.Drawing.Size(41, 13);
			this.lblRadiationDisplay.TabIndex = 0;
			this.lblRadiationDisplay.Text = "Display";
			// 
			// vrtRadiation
			// 
			this.vrtRadiation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vrtRadiation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.vrtRadiation.Location = new System.Drawing.Point(0, 36);
			this.vrtRadiation.Name = "vrtRadiation";
			this.vrtRadiation.Size = new System.Drawing.Size(369, 555);
			this.vrtRadiation.TabIndex = 3;
			// 
			// tcpNoise
			// 
			this.tcpNoise.Controls.Add(this.viNoise);
			this.tcpNoise.Controls.Add(this.btnNoiseExport);
			this.tcpNoise.Controls.Add(this.cbNoiseDisplay);
			this.tcpNoise.Controls.Add(this.lblNoiseDisplay);
			this.tcpNoise.Controls.Add(this.vrtNoise);
			this.hlpFile.SetHelpKeyword(this.tcpNoise, "1373");
			this.hlpFile.SetHelpNavigator(this.tcpNoise, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpNoise.Location = new System.Drawing.Point(4, 40);
			this.tcpNoise.Name = "tcpNoise";
			this.tcpNoise.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpNoise, true);
			this.tcpNoise.Size = new System.Drawing.Size(372, 399);
			this.tcpNoise.TabIndex = 2;
			this.tcpNoise.Text = "Noise";
			this.tcpNoise.UseVisualStyleBackColor = true;
			// 
			// viNoise
			// 
			this.viNoise.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.viNoise.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.viNoise.Description = null;
			this.viNoise.Location = new System.Drawing.Point(0, 36);
			this.viNoise.Name = "viNoise";
			this.viNoise.Size = new System.Drawing.Size(369, 419);
			this.viNoise.TabIndex = 8;
			// 
			// btnNoiseExport
			// 
			this.btnNoiseExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNoiseExport.Location = new System.Drawing.Point(220, 10);
			this.btnNoiseExport.Name = "btnNoiseExport";
			this.btnNoiseExport.Size = new System.Drawing.Size(144, 21);
			this.btnNoiseExport.TabIndex = 6;
			this.btnNoiseExport.Text = "Export";
			this.btnNoiseExport.UseVisualStyleBackColor = true;
			this.btnNoiseExport.Click += new System.EventHandler(this.btnNoiseExport_Click);
			// 
			// cbNoiseDisplay
			// 
			this.cbNoiseDisplay.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbNoiseDisplay.FormattingEnabled = true;
			this.cbNoiseDisplay.Items.AddRange(new object[] {
            "Table",
            "Plot"});
			this.cbNoiseDisplay.Location = new System.Drawing.Point(52, 10);
			this.cbNoiseDisplay.Name = "cbNoiseDisplay";
			this.cbNoiseDisplay.Size = new System.Drawing.Size(130, 21);
			this.cbNoiseDisplay.TabIndex = 5;
			this.cbNoiseDisplay.SelectedIndexChanged += new System.EventHandler(this.IsoplethDisplay_SelectedIndexChanged);
			// 
			// lblNoiseDisplay
			// 
			this.lblNoiseDisplay.AutoSize = true;
			this.lblNoiseDisplay.Location = new System.Drawing.Point(4, 12);
			this.lblNoiseDisplay.Name = "lblNoiseDisplay";
			this.lblNoiseDisplay.Size = new System.Drawing.Size(41, 13);
			this.lblNoiseDisplay.TabIndex = 4;
			this.lblNoiseDisplay.Text = "Display";
			// 
			// vrtNoise
			// 
			this.vrtNoise.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vrtNoise.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.vrtNoise.Location = new System.Drawing.Point(0, 36);
			this.vrtNoise.Name = "vrtNoise";
			this.vrtNoise.Size = new System.Drawing.Size(369, 555);
			this.vrtNoise.TabIndex = 7;
			// 
			// tcpTemperature
			// 
			this.tcpTemperature.Controls.Add(this.viTemperature);
			this.tcpTemperature.Controls.Add(this.btnTemperatureExport);
			this.tcpTemperature.Controls.Add(this.cbTemperatureDisplay);
			this.tcpTemperature.Controls.Add(this.lblTempDisplay);
			this.tcpTemperature.Controls.Add(this.vrtTemperature);
			this.hlpFile.SetHelpKeyword(this.tcpTemperature, "1374");
			this.hlpFile.SetHelpNavigator(this.tcpTemperature, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpTemperature.Location = new System.Drawing.Point(4, 40);
			this.tcpTemperature.Name = "tcpTemperature";
			this.tcpTemperature.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpTemperature, true);
			this.tcpTemperature.Size = new System.Drawing.Size(372, 399);
			this.tcpTemperature.TabIndex = 3;
			this.tcpTemperature.Text = "Temperature";
			this.tcpTemperature.UseVisualStyleBackColor = true;
			// 
			// viTemperature
			// 
			this.viTemperature.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.viTemperature.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.viTemperature.Description = null;
			this.viTemperature.Location = new System.Drawing.Point(0, 36);
			this.viTemperature.Name = "viTemperature";
			this.viTemperature.Size = new System.Drawing.Size(369, 419);
			this.viTemperature.TabIndex = 8;
			// 
			// btnTemperatureExport
			// 
			this.btnTemperatureExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTemperatureExport.Location = new System.Drawing.Point(220, 10);
			this.btnTemperatureExport.Name = "btnTemperatureExport";
			this.btnTemperatureExport.Size = new System.Drawing.Size(144, 21);
			this.btnTemperatureExport.TabIndex = 6;
			this.btnTemperatureExport.Text = "Export";
			this.btnTemperatureExport.UseVisualStyleBackColor = true;
			this.btnTemperatureExport.Click += new System.EventHandler(this.btnTemperatureExport_Click);
			// 
			// cbTemperatureDisplay
			// 
			this.cbTemperatureDisplay.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbTemperatureDisplay.FormattingEnabled = true;
			this.cbTemperatureDisplay.Items.AddRange(new object[] {
            "Table",
            "Plot"});
			this.cbTemperatureDisplay.Location = new System.Drawing.Point(52, 10);
			this.cbTemperatureDisplay.Name = "cbTemperatureDisplay";
			this.cbTemperatureDisplay.Size = new System.Drawing.Size(130, 21);
			this.cbTemperatureDisplay.TabIndex = 5;
			this.cbTemperatureDisplay.SelectedIndexChanged += new System.EventHandler(this.IsoplethDisplay_SelectedIndexChanged);
			// 
			// lblTempDisplay
			// 
			this.lblTempDisplay.AutoSize = true;
			this.lblTempDisplay.Location = new System.Drawing.Point(4, 12);
			this.lblTempDisplay.Name = "lblTempDisplay";
			this.lblTempDisplay.Size = new System.Drawing.Size(41, 13);
			this.lblTempDisplay.TabIndex = 4;
			this.lblTempDisplay.Text = "Display";
			// 
			// vrtTemperature
			// 
			this.vrtTemperature.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vrtTemperature.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.vrtTemperature.Location = new System.Drawing.Point(0, 36);
			this.vrtTemperature.Name = "vrtTemperature";
			this.vrtTemperature.Size = new System.Drawing.Size(369, 555);
			this.vrtTemperature.TabIndex = 7;
			// 
			// tcpConcentrations
			// 
			this.tcpConcentrations.Controls.Add(this.viConcentration);
			this.tcpConcentrations.Controls.Add(this.btnConcentrationExport);
			this.tcpConcentrations.Controls.Add(this.cbConcentrationDisplay);
			this.tcpConcentrations.Controls.Add(this.lblConcDisplay);
			this.tcpConcentrations.Controls.Add(this.vrtConcentration);
			this.hlpFile.SetHelpKeyword(this.tcpConcentrations, "1375");
			this.hlpFile.SetHelpNavigator(this.tcpConcentrations, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpConcentrations.Location = new System.Drawing.Point(4, 40);
			this.tcpConcentrations.Name = "tcpConcentrations";
			this.hlpFile.SetShowHelp(this.tcpConcentrations, true);
			this.tcpConcentrations.Size = new System.Drawing.Size(372, 399);
			this.tcpConcentrations.TabIndex = 5;
			this.tcpConcentrations.Text = "Concentrations";
			this.tcpConcentrations.UseVisualStyleBackColor = true;
			// 
			// viConcentration
			// 
			this.viConcentration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.viConcentration.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.viConcentration.Description = null;
			this.viConcentration.Location = new System.Drawing.Point(0, 36);
			this.viConcentration.Name = "viConcentration";
			this.viConcentration.Size = new System.Drawing.Size(369, 419);
			this.viConcentration.TabIndex = 8;
			// 
			// btnConcentrationExport
			// 
			this.btnConcentrationExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnConcentrationExport.Location = new System.Drawing.Point(220, 10);
			this.btnConcentrationExport.Name = "btnConcentrationExport";
			this.btnConcentrationExport.Size = new System.Drawing.Size(144, 21);
			this.btnConcentrationExport.TabIndex = 6;
			this.btnConcentrationExport.Text = "Export";
			this.btnConcentrationExport.UseVisualStyleBackColor = true;
			this.btnConcentrationExport.Click += new System.EventHandler(this.btnConcentrationExport_Click);
			// 
			// cbConcentrationDisplay
			// 
			this.cbConcentrationDisplay.AutoCompleteCustomSource.AddRange(new string[] {
            "Table",
            "Plot"});
			this.cbConcentrationDisplay.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbConcentrationDisplay.FormattingEnabled = true;
			this.cbConcentrationDisplay.Items.AddRange(new object[] {
            "Table",
            "Plot"});
			this.cbConcentrationDisplay.Location = new System.Drawing.Point(52, 10);
			this.cbConcentrationDisplay.Name = "cbConcentrationDisplay";
			this.cbConcentrationDisplay.Size = new System.Drawing.Size(130, 21);
			this.cbConcentrationDisplay.TabIndex = 5;
			this.cbConcentrationDisplay.SelectedIndexChanged += new System.EventHandler(this.IsoplethDisplay_SelectedIndexChanged);
			// 
			// lblConcDisplay
			// 
			this.lblConcDisplay.AutoSize = true;
			this.lblConcDisplay.Location = new System.Drawing.Point(4, 12);
			this.lblConcDisplay.Name = "lblConcDisplay";
			this.lblConcDisplay.Size = new System.Drawing.Size(41, 13);
			this.lblConcDisplay.TabIndex = 4;
			this.lblConcDisplay.Text = "Display";
			// 
			// vrtConcentration
			// 
			this.vrtConcentration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vrtConcentration.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.vrtConcentration.Location = new System.Drawing.Point(0, 36);
			this.vrtConcentration.Name = "vrtConcentration";
			this.vrtConcentration.Size = new System.Drawing.Size(369, 555);
			this.vrtConcentration.TabIndex = 7;
			// 
			// tcpMaxRadiation
			// 
			this.tcpMaxRadiation.Controls.Add(this.grpMaxRad);
			this.hlpFile.SetHelpKeyword(this.tcpMaxRadiation, "1378");
			this.hlpFile.SetHelpNavigator(this.tcpMaxRadiation, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpMaxRadiation.Location = new System.Drawing.Point(4, 40);
			this.tcpMaxRadiation.Name = "tcpMaxRadiation";
			this.tcpMaxRadiation.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpMaxRadiation, true);
			this.tcpMaxRadiation.Size = new System.Drawing.Size(372, 399);
			this.tcpMaxRadiation.TabIndex = 4;
			this.tcpMaxRadiation.Text = "Max Radiation";
			this.tcpMaxRadiation.UseVisualStyleBackColor = true;
			// 
			// grpMaxRad
			// 
			this.grpMaxRad.Controls.Add(this.flxMaxRad);
			this.grpMaxRad.Location = new System.Drawing.Point(4, 4);
			this.grpMaxRad.Name = "grpMaxRad";
			this.grpMaxRad.Size = new System.Drawing.Size(364, 171);
			this.grpMaxRad.TabIndex = 18;
			this.grpMaxRad.TabStop = false;
			this.grpMaxRad.Text = "Maximum Radiation";
			// 
			// flxMaxRad
			// 
			this.flxMaxRad.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxMaxRad.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxMaxRad.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxMaxRad.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxMaxRad.ColumnInfo = resources.GetString("flxMaxRad.ColumnInfo");
			this.flxMaxRad.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WhenFocused;
			this.flxMaxRad.Location = new System.Drawing.Point(8, 19);
			this.flxMaxRad.Name = "flxMaxRad";
			this.flxMaxRad.Rows.Count = 8;
			this.flxMaxRad.Rows.DefaultSize = 17;
			this.flxMaxRad.Rows.Fixed = 0;
			this.flxMaxRad.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.flxMaxRad.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxMaxRad.Size = new System.Drawing.Size(352, 138);
			this.flxMaxRad.TabIndex = 14;
			this.flxMaxRad.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxMaxRad_BeforeSelChange);
			this.flxMaxRad.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxMaxRad_BeforeEdit);
			this.flxMaxRad.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxMaxRad_AfterEdit);
			// 
			// tcpOverlay
			// 
			this.tcpOverlay.Controls.Add(this.grpFileData);
			this.tcpOverlay.Controls.Add(this.grpFileType);
			this.tcpOverlay.Location = new System.Drawing.Point(4, 40);
			this.tcpOverlay.Name = "tcpOverlay";
			this.tcpOverlay.Padding = new System.Windows.Forms.Padding(3);
			this.tcpOverlay.Size = new System.Drawing.Size(372, 399);
			this.tcpOverlay.TabIndex = 7;
			this.tcpOverlay.Text = "Plot Overlay";
			this.tcpOverlay.UseVisualStyleBackColor = true;
			// 
			// grpFileData
			// 
			this.grpFileData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpFileData.Controls.Add(this.pbPreview);
			this.grpFileData.Controls.Add(this.btnSetupWizard);
			this.grpFileData.Controls.Add(this.chkShowOverlay);
			this.grpFileData.Controls.Add(this.btnResetOlayDetails);
			this.grpFileData.Controls.Add(this.rbFilePreview);
			this.grpFileData.Controls.Add(this.rbFileDetails);
			this.grpFileData.Controls.Add(this.flxOlayFileExtents);
			this.grpFileData.Location = new System.Drawing.Point(2, 74);
			this.grpFileData.Name = "grpFileData";
			this.grpFileData.Size = new System.Drawing.Size(367, 307);
			this.grpFileData.TabIndex = 19;
			this.grpFileData.TabStop = false;
			this.grpFileData.Text = "External File";
			// 
			// pbPreview
			// 
			this.pbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbPreview.Location = new System.Drawing.Point(4, 39);
			this.pbPreview.Name = "pbPreview";
			this.pbPreview.Size = new System.Drawing.Size(360, 260);
			this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbPreview.TabIndex = 29;
			this.pbPreview.TabStop = false;
			this.pbPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPreview_Paint);
			// 
			// btnSetupWizard
			// 
			this.btnSetupWizard.Location = new System.Drawing.Point(193, 252);
			this.btnSetupWizard.Name = "btnSetupWizard";
			this.btnSetupWizard.Size = new System.Drawing.Size(166, 24);
			this.btnSetupWizard.TabIndex = 28;
			this.btnSetupWizard.Text = "Overlay Setup Wizard";
			this.btnSetupWizard.UseVisualStyleBackColor = true;
			this.btnSetupWizard.Click += new System.EventHandler(this.btnSetupWizard_Click);
			// 
			// chkShowOverlay
			// 
			this.chkShowOverlay.AutoSize = true;
			this.chkShowOverlay.Checked = true;
			this.chkShowOverlay.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowOverlay.Location = new System.Drawing.Point(6, 283);
			this.chkShowOverlay.Name = "chkShowOverlay";
			this.chkShowOverlay.Size = new System.Drawing.Size(92, 17);
			this.chkShowOverlay.TabIndex = 25;
			this.chkShowOverlay.Text = "Show Overlay";
			this.chkShowOverlay.UseVisualStyleBackColor = true;
			this.chkShowOverlay.CheckedChanged += new System.EventHandler(this.chkShowOverlay_CheckedChanged);
			// 
			// btnResetOlayDetails
			// 
			this.btnResetOlayDetails.Location = new System.Drawing.Point(6, 252);
			this.btnResetOlayDetails.Name = "btnResetOlayDetails";
			this.btnResetOlayDetails.Size = new System.Drawing.Size(169, 24);
			this.btnResetOlayDetails.TabIndex = 24;
			this.btnResetOlayDetails.Text = "Set Dimensions From Grid";
			this.btnResetOlayDetails.UseVisualStyleBackColor = true;
			this.btnResetOlayDetails.Click += new System.EventHandler(this.btnResetOlayDetails_Click);
			// 
			// rbFilePreview
			// 
			this.rbFilePreview.AutoSize = true;
			this.rbFilePreview.Location = new System.Drawing.Point(198, 16);
			this.rbFilePreview.Name = "rbFilePreview";
			this.rbFilePreview.Size = new System.Drawing.Size(82, 17);
			this.rbFilePreview.TabIndex = 23;
			this.rbFilePreview.TabStop = true;
			this.rbFilePreview.Text = "Preview File";
			this.rbFilePreview.UseVisualStyleBackColor = true;
			this.rbFilePreview.CheckedChanged += new System.EventHandler(this.rbFilePreview_CheckedChanged);
			// 
			// rbFileDetails
			// 
			this.rbFileDetails.AutoSize = true;
			this.rbFileDetails.Location = new System.Drawing.Point(6, 16);
			this.rbFileDetails.Name = "rbFileDetails";
			this.rbFileDetails.Size = new System.Drawing.Size(57, 17);
			this.rbFileDetails.TabIndex = 22;
			this.rbFileDetails.TabStop = true;
			this.rbFileDetails.Text = "Details";
			this.rbFileDetails.UseVisualStyleBackColor = true;
			this.rbFileDetails.CheckedChanged += new System.EventHandler(this.rbFileDetails_CheckedChanged);
			// 
			// flxOlayFileExtents
			// 
			this.flxOlayFileExtents.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxOlayFileExtents.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxOlayFileExtents.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxOlayFileExtents.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxOlayFileExtents.ColumnInfo = resources.GetString("flxOlayFileExtents.ColumnInfo");
			this.flxOlayFileExtents.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WhenFocused;
			this.flxOlayFileExtents.Location = new System.Drawing.Point(7, 40);
			this.flxOlayFileExtents.Name = "flxOlayFileExtents";
			this.flxOlayFileExtents.Rows.Count = 11;
			this.flxOlayFileExtents.Rows.DefaultSize = 17;
			this.flxOlayFileExtents.Rows.Fixed = 0;
			this.flxOlayFileExtents.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxOlayFileExtents.Size = new System.Drawing.Size(352, 189);
			this.flxOlayFileExtents.TabIndex = 21;
			this.flxOlayFileExtents.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOlayFileExtents_BeforeSelChange);
			this.flxOlayFileExtents.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOlayFileExtents_BeforeEdit);
			this.flxOlayFileExtents.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOlayFileExtents_AfterEdit);
			// 
			// grpFileType
			// 
			this.grpFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpFileType.Controls.Add(this.tbOverlayFile);
			this.grpFileType.Controls.Add(this.btnExternalFileBrowse);
			this.grpFileType.Location = new System.Drawing.Point(2, 10);
			this.grpFileType.Name = "grpFileType";
			this.grpFileType.Size = new System.Drawing.Size(367, 58);
			this.grpFileType.TabIndex = 18;
			this.grpFileType.TabStop = false;
			this.grpFileType.Text = "File Name";
			// 
			// tbOverlayFile
			// 
			this.tbOverlayFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tbOverlayFile.Location = new System.Drawing.Point(6, 21);
			this.tbOverlayFile.Name = "tbOverlayFile";
			this.tbOverlayFile.Size = new System.Drawing.Size(291, 20);
			this.tbOverlayFile.TabIndex = 3;
			this.tbOverlayFile.Leave += new System.EventHandler(this.tbOverlayFile_Leave);
			// 
			// btnExternalFileBrowse
			// 
			this.btnExternalFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExternalFileBrowse.Location = new System.Drawing.Point(303, 18);
			this.btnExternalFileBrowse.Name = "btnExternalFileBrowse";
			this.btnExternalFileBrowse.Size = new System.Drawing.Size(62, 24);
			this.btnExternalFileBrowse.TabIndex = 2;
			this.btnExternalFileBrowse.Text = "Browse";
			this.btnExternalFileBrowse.UseVisualStyleBackColor = true;
			this.btnExternalFileBrowse.Click += new System.EventHandler(this.btnExternalFileBrowse_Click);
			// 
			// tcpGReport
			// 
			this.tcpGReport.Controls.Add(this.btnExportPoints);
			this.tcpGReport.Controls.Add(this.btnViewGraphicReport);
			this.tcpGReport.Controls.Add(this.grpGReport);
			this.hlpFile.SetHelpKeyword(this.tcpGReport, "1377");
			this.hlpFile.SetHelpNavigator(this.tcpGReport, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpGReport.Location = new System.Drawing.Point(4, 40);
			this.tcpGReport.Name = "tcpGReport";
			this.tcpGReport.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpGReport, true);
			this.tcpGReport.Size = new System.Drawing.Size(372, 399);
			this.tcpGReport.TabIndex = 6;
			this.tcpGReport.Text = "Graphic Report";
			this.tcpGReport.UseVisualStyleBackColor = true;
			// 
			// btnExportPoints
			// 
			this.btnExportPoints.Location = new System.Drawing.Point(8, 213);
			this.btnExportPoints.Name = "btnExportPoints";
			this.btnExportPoints.Size = new System.Drawing.Size(135, 27);
			this.btnExportPoints.TabIndex = 21;
			this.btnExportPoints.Text = "Export Isopleth Points";
			this.btnExportPoints.UseVisualStyleBackColor = true;
			this.btnExportPoints.Click += new System.EventHandler(this.btnExportPoints_Click);
			// 
			// btnViewGraphicReport
			// 
			this.btnViewGraphicReport.Location = new System.Drawing.Point(231, 213);
			this.btnViewGraphicReport.Name = "btnViewGraphicReport";
			this.btnViewGraphicReport.Size = new System.Drawing.Size(135, 27);
			this.btnViewGraphicReport.TabIndex = 20;
			this.btnViewGraphicReport.Text = "View Graphic Report";
			this.btnViewGraphicReport.UseVisualStyleBackColor = true;
			this.btnViewGraphicReport.Click += new System.EventHandler(this.btnViewGraphicReport_Click);
			// 
			// grpGReport
			// 
			this.grpGReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpGReport.Controls.Add(this.flxGROptions);
			this.grpGReport.Controls.Add(this.btnBrowseLayout);
			this.grpGReport.Controls.Add(this.lblLayoutFile);
			this.grpGReport.Controls.Add(this.tbLayoutFile);
			this.grpGReport.Controls.Add(this.flxGRData);
			this.grpGReport.Location = new System.Drawing.Point(4, 8);
			this.grpGReport.Name = "grpGReport";
			this.grpGReport.Size = new System.Drawing.Size(364, 199);
			this.grpGReport.TabIndex = 19;
			this.grpGReport.TabStop = false;
			this.grpGReport.Text = "Graphic Report Data";
			// 
			// flxGROptions
			// 
			this.flxGROptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxGROptions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxGROptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxGROptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxGROptions.ColumnInfo = resources.GetString("flxGROptions.ColumnInfo");
			this.flxGROptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WhenFocused;
			this.flxGROptions.Location = new System.Drawing.Point(4, 136);
			this.flxGROptions.Name = "flxGROptions";
			this.flxGROptions.Rows.Count = 3;
			this.flxGROptions.Rows.DefaultSize = 17;
			this.flxGROptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxGROptions.Size = new System.Drawing.Size(321, 53);
			this.flxGROptions.TabIndex = 18;
			this.flxGROptions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxGROptions_BeforeSelChange);
			this.flxGROptions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxGROptions_AfterEdit);
			// 
			// btnBrowseLayout
			// 
			this.btnBrowseLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnBrowseLayout.Location = new System.Drawing.Point(329, 38);
			this.btnBrowseLayout.Name = "btnBrowseLayout";
			this.btnBrowseLayout.Size = new System.Drawing.Size(25, 20);
			this.btnBrowseLayout.TabIndex = 17;
			this.btnBrowseLayout.Text = "...";
			this.btnBrowseLayout.UseVisualStyleBackColor = true;
			this.btnBrowseLayout.Click += new System.EventHandler(this.btnBrowseLayout_Click);
			// 
			// lblLayoutFile
			// 
			this.lblLayoutFile.AutoSize = true;
			this.lblLayoutFile.Location = new System.Drawing.Point(6, 21);
			this.lblLayoutFile.Name = "lblLayoutFile";
			this.lblLayoutFile.Size = new System.Drawing.Size(58, 13);
			this.lblLayoutFile.TabIndex = 16;
			this.lblLayoutFile.Text = "Layout File";
			// 
			// tbLayoutFile
			// 
			this.tbLayoutFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLayoutFile.Location = new System.Drawing.Point(4, 38);
			this.tbLayoutFile.Name = "tbLayoutFile";
			this.tbLayoutFile.Size = new System.Drawing.Size(321, 20);
			this.tbLayoutFile.TabIndex = 15;
			this.tbLayoutFile.SizeChanged += new System.EventHandler(this.tbLayoutFile_SizeChanged);
			this.tbLayoutFile.Leave += new System.EventHandler(this.tbLayoutFile_Leave);
			// 
			// flxGRData
			// 
			this.flxGRData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxGRData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxGRData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxGRData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxGRData.ColumnInfo = resources.GetString("flxGRData.ColumnInfo");
			this.flxGRData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WhenFocused;
			this.flxGRData.Location = new System.Drawing.Point(4, 70);
			this.flxGRData.Name = "flxGRData";
			this.flxGRData.Rows.Count = 3;
			this.flxGRData.Rows.DefaultSize = 17;
			this.flxGRData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxGRData.Size = new System.Drawing.Size(321, 53);
			this.flxGRData.TabIndex = 14;
			this.flxGRData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxGRData_BeforeSelChange);
			this.flxGRData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxGRData_BeforeEdit);
			this.flxGRData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxGRData_AfterEdit);
			// 
			// viewRGrid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(382, 527);
			this.Controls.Add(this.tcRGrid);
			this.Controls.Add(this.tbRGridName);
			this.Controls.Add(this.rGridLabel);
			this.Controls.Add(this.chkIgnoreRGrid);
			this.Controls.Add(this.tbRGridStatus);
			this.Controls.Add(this.btnDelete);
			this.hlpFile.SetHelpKeyword(this, "1370");
			this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Icon = Flaresim.globals.AppIcon;
			this.MinimumSize = new System.Drawing.Size(398, 563);
			this.Name = "viewRGrid";
			this.hlpFile.SetShowHelp(this, true);
			this.Text = "Receptor Grid";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewRGrid_FormClosing);
			this.Load += new System.EventHandler(this.viewRGrid_Load);
			this.Shown += new System.EventHandler(this.view_Shown);
			this.ResizeEnd += new System.EventHandler(this.viewRGrid_ResizeEnd);
			this.Resize += new System.EventHandler(this.viewRGrid_Resize);
			this.tcRGrid.ResumeLayout(false);
			this.tcpDetails.ResumeLayout(false);
			this.grpProperties.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxProperties)).EndInit();
			this.grpExtent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxExtents)).EndInit();
			this.tcpRadiation.ResumeLayout(false);
			this.tcpRadiation.PerformLayout();
			this.tcpNoise.ResumeLayout(false);
			this.tcpNoise.PerformLayout();
			this.tcpTemperature.ResumeLayout(false);
			this.tcpTemperature.PerformLayout();
			this.tcpConcentrations.ResumeLayout(false);
			this.tcpConcentrations.PerformLayout();
			this.tcpMaxRadiation.ResumeLayout(false);
			this.grpMaxRad.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxMaxRad)).EndInit();
			this.tcpOverlay.ResumeLayout(false);
			this.grpFileData.ResumeLayout(false);
			this.grpFileData.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flxOlayFileExtents)).EndInit();
			this.grpFileType.ResumeLayout(false);
			this.grpFileType.PerformLayout();
			this.tcpGReport.ResumeLayout(false);
			this.grpGReport.ResumeLayout(false);
			this.grpGReport.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxGROptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flxGRData)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
