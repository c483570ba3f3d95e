/*
 * Builds the editing window for one Gaussian dispersion object, held in _gDispObj, laid out as
 * tabs for input data, pollutants, results, plot overlay and graphic report. On Load, the
 * Initialise methods first write fixed headings and row labels into each grid. UpdateData,
 * UpdateResults and UpdateStatus then copy model values into the controls of the selected tab
 * only. User edits go back to the model through grid AfterEdit handlers and control change
 * handlers. Each of those handlers does nothing while _inupdate is set, so values the Update
 * methods write into controls are not written back to the model. A user close hides the form
 * instead of destroying it. The IsoCustomise and IsoZoom child windows are closed, repositioned or
 * refreshed whenever the tab, window state or size changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;

using Flaresim.ErrorHandling;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Flaresim.FlaresimImage;

namespace Flaresim
{
	/// <summary>
	/// Summary description for viewGDisp.
	/// </summary>
	public class viewGDisp : Form, IDoubleBuffer
	{
		/// <summary>
		/// The model this form edits. Every handler reads or writes it, and the constructor assigns
		/// it before the designer code runs.
		/// </summary>
		fswGDisp _gDispObj;
        /// <summary>
        /// Set while the form itself is filling controls from the model. Change handlers test it so
        /// that programmatic changes are not echoed back into the model.
        /// </summary>
        bool _inupdate;
        /// <summary>
        /// Chooses the overlay tab's mode: false shows the extents grid and its buttons, true shows
        /// only the picture preview. The two radio handlers set it and UpdateData_ExtFileDetails
        /// reads it.
        /// </summary>
        bool _previewOlay;
        /// <summary>
        /// Maps overlay source coordinates to preview box pixels. RescalePlot resets both of its
        /// extents on every paint before any point is mapped.
        /// </summary>
        coordinateMapper _PM;
        /// <summary>
        /// Last window state seen by viewGDisp_Resize. A refresh runs only when the actual
        /// WindowState differs from this value.
        /// </summary>
        FormWindowState _windowState;

		private System.ComponentModel.IContainer components;

        public System.Windows.Forms.TextBox tbGDispName;
        private System.Windows.Forms.Label lblGDispName;
        private System.Windows.Forms.CheckBox chkIgnoreGDisp;
        private System.Windows.Forms.TextBox tbGDispStatus;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.TabControl tcDispersion;
        private System.Windows.Forms.TabPage tcpPlanData;
        private System.Windows.Forms.TabPage tcpPollutant;
        private System.Windows.Forms.TabPage tcpResults;
        private System.Windows.Forms.GroupBox grpSource;
        private System.Windows.Forms.GroupBox grpDetails;
        private C1.Win.C1FlexGrid.C1FlexGrid flxContour;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.RadioButton rbLinePlot;
        private System.Windows.Forms.RadioButton rbContourPlot;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.RadioButton rbFlaredFluid;
        private System.Windows.Forms.RadioButton rbCombustionGas;
        private C1.Win.C1FlexGrid.C1FlexGrid flxLine;
        private System.Windows.Forms.GroupBox grpPollutants;
        private C1.Win.C1FlexGrid.C1FlexGrid flxPollutant;
        private System.Windows.Forms.Label lblPollutant;
        private System.Windows.Forms.Button btnResultExport;
        private System.Windows.Forms.ComboBox cbResultDisplay;
        private System.Windows.Forms.Label lblResultDisplay;
        private viewResultTable vrtContourResults;
        private GroupBox grpLineTable;
        private C1FlexGrid flxLineTable;
        private GroupBox grpLinePlot;
        private C1Chart ch2dLinePlot;
        private TabPage tcpOverlay;
        private TabPage tcpGReport;
        private GroupBox grpFileData;
        private CheckBox chkShowOverlay;
        private Button btnResetOlayDetails;
        private RadioButton rbFilePreview;
        private RadioButton rbFileDetails;
        private C1FlexGrid flxOlayFileExtents;
        private GroupBox grpFileType;
        private TextBox tbOverlayFile;
        private Button btnExternalFileBrowse;
        private Button btnExportPoints;
        private Button btnViewGraphicReport;
        private GroupBox grpGReport;
        private C1FlexGrid flxGROptions;
        private Button btnBrowseLayout;
        private Label lblLayoutFile;
        private TextBox tbLayoutFile;
        private C1FlexGrid flxGRData;
        private HelpProvider hlpFile;
        private Label lblDispCalc;
        private Button btnSetupWizard;
        private viewIsopleth2 viContourPlot;
        private PictureBox pbPreview;

        /// <summary>
        /// The extended window style as first read from the base class, with -1 meaning it has not
        /// been captured yet. It lets CreateParams drop the composited flag again later.
        /// </summary>
        int _originalExStyle = -1;
        /// <summary>
        /// Starts true, so the window is first created with composited painting. view_Shown clears
        /// it once the form has been displayed.
        /// </summary>
        bool _enableDoubleBuffer = true;

        #region WS_EX_COMPOSITED
        /// <summary>
        /// WinForms reads this property when it builds the window handle. A change to
        /// _enableDoubleBuffer therefore affects only style values read from here afterwards.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                // The capture happens only on the first read. Every later read that turns
                // compositing off restores that first value instead of the base class's current
                // value.
                if (_originalExStyle == -1) _originalExStyle = base.CreateParams.ExStyle;
                CreateParams cp = base.CreateParams;
                if (_enableDoubleBuffer)
                {
                    cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                }
                else
                {
                    cp.ExStyle = _originalExStyle;
                }
                return cp;
            }
        }

        /// <summary>
        /// Only the flag changes here. The MaximizeBox assignment follows it in both methods, and
        /// the flag itself is seen only through CreateParams.
        /// </summary>
        public void DisableMyDoubleBuffer()
        {
            _enableDoubleBuffer = false;
            this.MaximizeBox = true;
        }

        public void EnableMyDoubleBuffer()
        {
            _enableDoubleBuffer = true;
            this.MaximizeBox = true;
        }

        /// <summary>
        /// Composited painting is kept through loading and first display, then switched off once
        /// the form is shown.
        /// </summary>
        private void view_Shown(object sender, EventArgs e)
        {
            this.DisableMyDoubleBuffer();
        }
        #endregion

        /// <summary>
        /// Class constructor
        /// </summary>
        public viewGDisp(fswGDisp TheGDisp)
        {
            //
            // Required for Windows Form Designer support
            //
            _gDispObj = TheGDisp;	//NB.  Must be set up before InitializeComponent is called
            InitializeComponent();

            // The mapper is used only by the preview box's paint handler, through RescalePlot.
            _PM = new coordinateMapper();
            // This sets the form's default help topic. UpdateData and UpdateResults replace the
            // keyword each time a different tab is refreshed.
            this.hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            this.hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "2401");

            // Starting from Normal means the first maximise or minimise counts as a state change
            // in viewGDisp_Resize. The Width and Height set here replace the designer's client
            // size.
            this._windowState = FormWindowState.Normal;
            this.Width = 650;
            this.Height = 730;
        }

        /// <summary>
        /// The order matters. The grids must have their heading rows, merges and labels before the
        /// Update methods write values into fixed row and column positions. UpdateReferences is
        /// currently empty.
        /// </summary>
        private void viewGDisp_Load(object sender, EventArgs e)
        {
            InitialiseContourData();
            InitialiseLineData();
            InitialisePollutantData();
            InitialiseResults();
            InitialiseOverlayTab();
            InitialiseGraphicReportTab();
            UpdateReferences();
            this.UpdateData();
            this.UpdateResults();
            this.UpdateStatus();
        }

        /// <summary>
        /// Public interface to the protected window state
        /// member variable.
        /// </summary>
        public FormWindowState TheWindowState
        {
            get { return this._windowState; }
        }

        /// <summary>
        /// Update the data fields in the form
        /// </summary>
        private void UpdateData_InputData()
        {
            // Each radio button is set explicitly, in both directions. This runs inside UpdateData
            // while _inupdate is set, so the CheckedChanged handlers do not write back. Only the
            // grid for the current calculation type is shown and filled; an unrecognised type
            // leaves both the grids and the buttons as they were.
            if (_gDispObj.SourceType == globals.fswDispSourceType.dstCombGas)
            {
                this.rbCombustionGas.Checked = true;
                this.rbFlaredFluid.Checked = false;
            }
            else if (_gDispObj.SourceType == globals.fswDispSourceType.dstFluid)
            {
                this.rbCombustionGas.Checked = false;
                this.rbFlaredFluid.Checked = true;
            }
            if (_gDispObj.CalcType == globals.fswDispCalcType.dctContour)
            {
                this.rbContourPlot.Checked = true;
                this.rbLinePlot.Checked = false;
                this.flxContour.Visible = true;
                this.flxLine.Visible = false;
                this.UpdateData_Contour();
            }
            else if (_gDispObj.CalcType == globals.fswDispCalcType.dctLine)
            {
                this.rbContourPlot.Checked = false;
                this.rbLinePlot.Checked = true;
                this.flxContour.Visible = false;
                this.flxLine.Visible = true;
                this.UpdateData_Line();
            }
            // The warning label shows only when the case's calculation options have Gaussian
            // dispersion switched off.
            this.lblDispCalc.Visible = !this._gDispObj.GetCase().CalcOptions.GaussianDispersion.Value;
        }

        /// <summary>
        /// The choice is stored as text through the model's string property. UpdateData_InputData
        /// later maps the resulting CalcType back onto the buttons and the visible grid.
        /// </summary>
        private void rbContourPlot_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                _gDispObj.CalcTypeString.ValidateString("Contour", false);
            }
        }

        private void rbLinePlot_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                _gDispObj.CalcTypeString.ValidateString("DownwindLine", false);
            }
        }

        private void rbCombustionGas_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                _gDispObj.SourceTypeString.ValidateString("CombustionGas", false);
            }
        }

        private void rbFlaredFluid_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                _gDispObj.SourceTypeString.ValidateString("FlaredFluid", false);
            }
        }

		/// <summary>
		/// Initialise the contour data portion of the view form.
		/// </summary>
		private void InitialiseContourData()
		{
			//	Set up the grid headings
			grids.UpdateSize(flxContour, false);
            // Layout: row 0 title, row 1 contour height, row 2 Northing heading, rows 3-5 its
            // minimum, maximum and point count, row 6 Easting heading, rows 7-9 the same, row 10
            // Options heading, row 11 concentration units. Column 0 holds labels, column 1 units
            // and column 2 values. These row numbers are hard-coded in every handler of this grid.
            flxContour.Rows[0].AllowMerging = true;
            CellRange cr = flxContour.GetCellRange(0, 0, 0, 2);
			cr.Data = "Contour Plot Extent";
			flxContour.Rows[0].Style = grids.HeaderStyle;

			//	Origin of calculation

			flxContour[1,0] = "Contours Height";

			//	Northing settings

            flxContour.Rows[2].AllowMerging = true;
            cr = flxContour.GetCellRange(2, 0, 2, 2);
			cr.Data = "Northing";
			flxContour.Rows[2].Style = grids.HeaderStyle;

			flxContour[3, 0] = "Minimum";
			flxContour[4, 0] = "Maximum";
			flxContour[5, 0] = "Number of Points";

			//	Easting settings
            flxContour.Rows[6].AllowMerging = true;
            cr = flxContour.GetCellRange(6, 0, 6, 2);
			cr.Data = "Easting";
			flxContour.Rows[6].Style = grids.HeaderStyle;

			flxContour[7, 0] = "Minimum";
			flxContour[8, 0] = "Maximum";
			flxContour[9, 0]= "Number of Points";
			
			//	Options

            flxContour.Rows[10].AllowMerging = true;
            cr = flxContour.GetCellRange(10, 0, 10, 2);
			cr.Data = "Options";
			flxContour.Rows[10].Style = grids.HeaderStyle;

            flxContour.Rows[11].AllowMerging = true;
            flxContour[11, 0] = "Concentration Units";

			// The initial selection is the unit cell of the first editable row, because column 0
			// and heading rows cannot be selected.
			flxContour.Select(1, 1);
		}

		private void flxContour_BeforeSelChange(object sender, RangeEventArgs e)
		{
			//	Do not allow selection of col 0
			CellRange cr = e.NewRange;
			// A new selection is cancelled if it touches the label column or starts on heading
			// rows 0, 2 or 6.
			if (cr.ContainsCol(0))
			{
				e.Cancel = true;
			}
		
			//	Do not allow selection of headings
			if (e.NewRange.r1 == 0 || e.NewRange.r1 == 2 || e.NewRange.r1 == 6)
			{
				e.Cancel = true;
			}
		}

		private void flxContour_BeforeEdit(object sender, RowColEventArgs e)
		{
			//	Display the correct contents in the combo box
			if (e.Col == 1)
			{
				// Column 1 is the unit column. Length rows get the length unit list and row 11
				// gets the display choices. Any other row, such as the point counts in rows 5 and
				// 9 which have no unit, cancels the edit.
				switch (e.Row)
				{
					case 1:
						flxContour.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					case 3:
						flxContour.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					case 4:
						flxContour.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					case 7:
						flxContour.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					case 8:
						flxContour.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
                    case 11:
                        flxContour.Cols[1].ComboList = this._gDispObj.GaussianDispersionDisplay.ChoiceText;
                        break;
					default:
						//	In all other cases, like HEADINGS no data instead
						flxContour.Cols[1].ComboList = "";
						e.Cancel = true;
						break;
				}
			}
			else if (e.Col == 2)
			{
                // In the value column only row 11 uses a drop-down. Every other row clears the
                // list so the cell takes free text.
                if (e.Row == 11)
                {
                    flxContour.Cols[2].ComboList = _gDispObj.GaussianDispersionDisplay.ChoiceText;
                }
                else
                {
                    flxContour.Cols[2].ComboList = "";
                }
 			}
		}

		/// <summary>
		/// A column 2 edit is a new value read in the unit shown in column 1; it is validated into
		/// the model and redisplayed in that unit. A column 1 edit changes only the display unit,
		/// so the model is untouched and the stored value is redisplayed in the newly chosen unit.
		/// </summary>
		private void flxContour_AfterEdit(object sender, RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxContour;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
							_gDispObj.Offset.ValidateUnitValue(flxContour[1, 2].ToString(), flxContour[1, 1].ToString(), false);
							grids.UpdateValue(flxContour, 1, 2, _gDispObj.Offset, flxContour[1, 1].ToString(), "sigfig");
							break;
						case 3:
							_gDispObj.AxisNorthing.MinValue.ValidateUnitValue(flxContour[3, 2].ToString(), flxContour[3, 1].ToString(), false);
							grids.UpdateValue(flxContour, 3, 2, _gDispObj.AxisNorthing.MinValue, flxContour[3, 1].ToString(), "sigfig");
							break;
						case 4:										
							_gDispObj.AxisNorthing.MaxValue.ValidateUnitValue(flxContour[4,2].ToString(), flxContour[4,1].ToString(), false);
							grids.UpdateValue(flxContour, 4, 2, _gDispObj.AxisNorthing.MaxValue, flxContour[4, 1].ToString(), "sigfig");
							break;
						case 5:									
							// Point counts have no unit, so they are validated as integers and
							// written back with UpdateInt.
							_gDispObj.AxisNorthing.NumPoints.ValidateInt(flxContour[5,2].ToString(), false);
							grids.UpdateInt(flxContour,5,2,_gDispObj.AxisNorthing.NumPoints);
							break;
						case 7:	
							_gDispObj.AxisEasting.MinValue.ValidateUnitValue(flxContour[7, 2].ToString(), flxContour[7, 1].ToString(), false);
							grids.UpdateValue(flxContour, 7, 2, _gDispObj.AxisEasting.MinValue, flxContour[7, 1].ToString(), "sigfig");
							break;
						case 8:										
							_gDispObj.AxisEasting.MaxValue.ValidateUnitValue(flxContour[8, 2].ToString(), flxContour[8, 1].ToString(), false);
							grids.UpdateValue(flxContour, 8, 2, _gDispObj.AxisEasting.MaxValue, flxContour[8, 1].ToString(), "sigfig");
							break;
						case 9:
							_gDispObj.AxisEasting.NumPoints.ValidateInt(flxContour[9, 2].ToString(), false);
							grids.UpdateInt(flxContour, 9, 2, _gDispObj.AxisEasting.NumPoints);
							break;
					 }
				}
				else if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:										
							grids.UpdateValue(flxContour, 1, 2, _gDispObj.Offset, flxContour[1, 1].ToString(), "sigfig");
							break;
						case 3:										
							grids.UpdateValue(flxContour, 3, 2, _gDispObj.AxisNorthing.MinValue, flxContour[3, 1].ToString(), "sigfig");
							break;
						case 4:										
							grids.UpdateValue(flxContour, 4, 2, _gDispObj.AxisNorthing.MaxValue, flxContour[4, 1].ToString(), "sigfig");
							break;
						case 7:										
							grids.UpdateValue(flxContour, 7, 2, _gDispObj.AxisEasting.MinValue, flxContour[7, 1].ToString(), "sigfig");
							break;
						case 8:										
							grids.UpdateValue(flxContour, 8, 2, _gDispObj.AxisEasting.MaxValue, flxContour[8, 1].ToString(), "sigfig");
							break;
                        case 11:
                            // Row 11 is merged across columns 1 and 2. The model is validated only
                            // when the chosen text differs from its current value, and both cells
                            // are then rewritten from the model.
                            if (flxContour[11, 1].ToString() != _gDispObj.GaussianDispersionDisplay.Value)
                            {
                                _gDispObj.GaussianDispersionDisplay.ValidateString(flxContour[11, 1].ToString(), false);
                            }
                            grids.UpdateString(flxContour, 11, 1, 11, 2, _gDispObj.GaussianDispersionDisplay);
                            break;
					 }
				}

			}
			catch ( Exception theException )
			{
				// Any failure is wrapped with the handler's name and rethrown, so the edit does
				// not end silently with the model partly changed.
				throw new fsexFlaresimException("flxContour_AfterEdit:", theException);
			}
		}
		
		/// <summary>
		/// Column 1 of every length row is reset to the interface length unit and the point-count
		/// rows get a blank unit, before the values are written in those units. A unit the user
		/// picked therefore lasts only until the next UpdateData.
		/// </summary>
		private void UpdateData_Contour()
		{
			unitmanagermain uMgr = fswFlaresim.UnitMgr;

			//	Northing

			flxContour[1,1] = uMgr.Length.InterfaceUnit.Symbol;

			flxContour[3, 1] = uMgr.Length.InterfaceUnit.Symbol;
			flxContour[4, 1] = uMgr.Length.InterfaceUnit.Symbol;
			flxContour[5, 1] = "";

			//	Easting

			flxContour[7, 1] = uMgr.Length.InterfaceUnit.Symbol;
			flxContour[8, 1] = uMgr.Length.InterfaceUnit.Symbol;
			flxContour[9, 1] = "";

			grids.UpdateValue(flxContour, 1, 2, _gDispObj.Offset, flxContour[1, 1].ToString(), "sigfig");
			grids.UpdateValue(flxContour, 3, 2, _gDispObj.AxisNorthing.MinValue, flxContour[3, 1].ToString(), "sigfig");
			grids.UpdateValue(flxContour, 4, 2, _gDispObj.AxisNorthing.MaxValue, flxContour[4, 1].ToString(), "sigfig");
			grids.UpdateInt(flxContour,5,2,_gDispObj.AxisNorthing.NumPoints);
			grids.UpdateValue(flxContour, 7, 2, _gDispObj.AxisEasting.MinValue, flxContour[7, 1].ToString(), "sigfig");
			grids.UpdateValue(flxContour, 8, 2, _gDispObj.AxisEasting.MaxValue, flxContour[8, 1].ToString(), "sigfig");
			grids.UpdateInt(flxContour,9,2,_gDispObj.AxisEasting.NumPoints);
			grids.UpdateString(flxContour, 11, 1, 11, 2, _gDispObj.GaussianDispersionDisplay);
		}

		/// <summary>
		/// Initialise the line data portion of the view form.
		/// </summary>
		private void InitialiseLineData()
		{
			//	Set up the grid headings
			grids.UpdateSize(flxLine, false);
			// Layout: row 0 title, row 1 reference location (merged choice), row 2 calculation
			// height, row 3 Downwind heading, rows 4-6 minimum, maximum and point count, row 7
			// Options heading, row 8 concentration units.
			flxLine.Rows[0].AllowMerging = true;
			CellRange cr = flxLine.GetCellRange(0, 0, 0, 2);
			cr.Data = "Line Plot Details";
			flxLine.Rows[0].Style = grids.HeaderStyle;

			//	Grid line definition
			flxLine.Rows[1].AllowMerging = true;
			flxLine[1, 0] = "Reference Location";
            flxLine[2, 0] = "Height For Calculation";

			//	Downwind distance settings

            flxLine.Rows[3].AllowMerging = true;
            cr = flxLine.GetCellRange(3, 0, 3, 2);
			cr.Data = "Downwind Distance";
			flxLine.Rows[3].Style = grids.HeaderStyle;

			flxLine[4, 0] = "Minimum";
			flxLine[5, 0] = "Maximum";
			flxLine[6, 0] = "Number of Points";

			//	Options

            flxLine.Rows[7].AllowMerging = true;
            cr = flxLine.GetCellRange(7, 0, 7, 2);
			cr.Data = "Options";
			flxLine.Rows[7].Style = grids.HeaderStyle;

            flxLine.Rows[8].AllowMerging = true;
            flxLine[8, 0] = "Concentration Units";

			flxLine.Select(1, 1);
		}

		private void flxLine_BeforeSelChange(object sender, RangeEventArgs e)
		{
			//	Do not allow selection of col 0
			CellRange cr = e.NewRange;
			if (cr.ContainsCol(0))
			{
				e.Cancel = true;
			}
		
			//	Do not allow selection of headings
			if (e.NewRange.r1 == 0 || e.NewRange.r1 == 3)
			{
				e.Cancel = true;
			}
		}

		private void flxLine_BeforeEdit(object sender, RowColEventArgs e)
		{
			//	Display the correct contents in the combo box
			if (e.Col == 1)
			{
				switch (e.Row)
				{
					// Rows 1 and 8 are merged across both data columns, so both columns get the
					// same choice list whichever one opens the editor.
					case 1:
						flxLine.Cols[1].ComboList = this._gDispObj.LineOriginString.ChoiceText;
						flxLine.Cols[2].ComboList = this._gDispObj.LineOriginString.ChoiceText;
						break;
					case 2:
						flxLine.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					case 4:
						flxLine.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					case 5:
						flxLine.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
                    case 8:
						flxLine.Cols[1].ComboList = this._gDispObj.GaussianDispersionDisplay.ChoiceText;
                        flxLine.Cols[2].ComboList = this._gDispObj.GaussianDispersionDisplay.ChoiceText;
						break;
					default:
						//	In all other cases, like HEADINGS no data instead
						flxLine.Cols[1].ComboList = "";
						e.Cancel = true;
						break;
				}
			}
			else if (e.Col == 2)
			{
				switch (e.Row)
				{
                    case 1:
                        flxLine.Cols[1].ComboList = this._gDispObj.LineOriginString.ChoiceText;
                        flxLine.Cols[2].ComboList = this._gDispObj.LineOriginString.ChoiceText;
                        break;
                    case 8:
                        flxLine.Cols[1].ComboList = this._gDispObj.GaussianDispersionDisplay.ChoiceText;
                        flxLine.Cols[2].ComboList = this._gDispObj.GaussianDispersionDisplay.ChoiceText;
                        break;
					default:
						flxLine.Cols[2].ComboList = "";
						break;
				}
 			}
		}

		private void flxLine_AfterEdit(object sender, RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxLine;
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						// Row 1 is handled in both column branches because the merged cell may
						// report either column. The model is validated only when the text has
						// changed, and then the merged pair is refreshed.
						case 1:
                            if (flxLine[1, 2].ToString() != _gDispObj.LineOriginString.Value)
                            {
                                _gDispObj.LineOriginString.ValidateString(flxLine[1, 2].ToString(), false);
                            }
                            grids.UpdateString(flxLine, 1, 1, 1, 2, _gDispObj.LineOriginString);
							break;
						case 2:
							// Height and downwind limits are read in the unit shown in column 1. A
							// unit change alone just redisplays the stored value.
							_gDispObj.Offset.ValidateUnitValue(flxLine[2, 2].ToString(), flxLine[2, 1].ToString(), false);
							grids.UpdateValue(flxLine, 2, 2, _gDispObj.Offset, flxLine[2, 1].ToString(), "sigfig");
							break;
						case 4:										
							_gDispObj.AxisDownWind.MinValue.ValidateUnitValue(flxLine[4,2].ToString(), flxLine[4,1].ToString(), false);
							grids.UpdateValue(flxLine, 4, 2, _gDispObj.AxisDownWind.MinValue, flxLine[4, 1].ToString(), "sigfig");
							break;
						case 5:										
							_gDispObj.AxisDownWind.MaxValue.ValidateUnitValue(flxLine[5,2].ToString(), flxLine[5,1].ToString(), false);
							grids.UpdateValue(flxLine, 5, 2, _gDispObj.AxisDownWind.MaxValue, flxLine[5, 1].ToString(), "sigfig");
							break;
						case 6:									
							_gDispObj.AxisDownWind.NumPoints.ValidateInt(flxLine[6,2].ToString(), false);
							grids.UpdateInt(flxLine,6,2,_gDispObj.AxisDownWind.NumPoints);
							break;
					 }
				}
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
                            if (flxLine[1, 1].ToString() != _gDispObj.LineOriginString.Value)
                            {
                                _gDispObj.LineOriginString.ValidateString(flxLine[1, 1].ToString(), false);
                            }
                            grids.UpdateString(flxLine, 1, 1, 1, 2, _gDispObj.LineOriginString);
							break;
						case 2:										
							grids.UpdateValue(flxLine, 2, 2, _gDispObj.Offset, flxLine[2, 1].ToString(), "sigfig");
							break;
						case 4:										
							grids.UpdateValue(flxLine, 4, 2, _gDispObj.AxisDownWind.MinValue, flxLine[4, 1].ToString(), "sigfig");
							break;
						case 5:										
							grids.UpdateValue(flxLine, 5, 2, _gDispObj.AxisDownWind.MaxValue, flxLine[5, 1].ToString(), "sigfig");
							break;
                        case 8:
                            if (flxLine[8, 1].ToString() != _gDispObj.GaussianDispersionDisplay.Value)
                            {
                                _gDispObj.GaussianDispersionDisplay.ValidateString(flxLine[8, 1].ToString(), false);
                            }
                            grids.UpdateString(flxLine, 8, 1, 8, 2, _gDispObj.GaussianDispersionDisplay);
							break;
					 }
				}

			}
			catch ( Exception theException )
			{
				throw new fsexFlaresimException("flxLine_AfterEdit:", theException);
			}
		}

		private void UpdateData_Line()
		{
			unitmanagermain uMgr = fswFlaresim.UnitMgr;

			//	Downwind

			flxLine[2, 1] = uMgr.Length.InterfaceUnit.Symbol;

			flxLine[4, 1] = uMgr.Length.InterfaceUnit.Symbol;
			flxLine[5, 1] = uMgr.Length.InterfaceUnit.Symbol;
			flxLine[6, 1] = "";

            // The reference location fills the merged cells of row 1. Its style comes from the
            // value's status, so a specified and a defaulted value look different.
            CellRange cr = flxLine.GetCellRange(1, 1, 1, 2);
            cr.Data = this._gDispObj.LineOriginString.Value;
            cr.Style = grids.ValueStyle(this._gDispObj.LineOriginString.Status);

			grids.UpdateValue(flxLine, 2, 2, _gDispObj.Offset, flxLine[2, 1].ToString(), "sigfig");
			grids.UpdateValue(flxLine, 4, 2, _gDispObj.AxisDownWind.MinValue, flxLine[4, 1].ToString(), "sigfig");
			grids.UpdateValue(flxLine, 5, 2, _gDispObj.AxisDownWind.MaxValue, flxLine[5, 1].ToString(), "sigfig");
			grids.UpdateInt(flxLine,6,2,_gDispObj.AxisDownWind.NumPoints);
            grids.UpdateString(flxLine, 8, 1, 8, 2, _gDispObj.GaussianDispersionDisplay);
		}

		private void InitialisePollutantData()
		{
            grids.UpdateSize(flxPollutant, 15, true);
            // Row 0 is the header row, so pollutant i is shown on grid row i + 1.
            flxPollutant.Rows[0].Style = grids.HeaderStyle;
			flxPollutant[0, 0] = "Pollutant";
            flxPollutant[0, 1] = "Plot";
		}

		private void flxPollutant_BeforeSelChange(object sender, RangeEventArgs e)
		{
			//	Do not allow selection of col 0
			CellRange cr = e.NewRange;
			if (cr.ContainsCol(0))
			{
				e.Cancel = true;
			}
		}

		private void flxPollutant_AfterEdit(object sender, RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxPollutant;
				if (e.Col == 1)
				{
                    // The grid row is one past the pollutant index because of the header row. The
                    // cell is cast to bool, so column 1 must hold a check value. The whole list is
                    // then rebuilt from the model, so it shows the model's state after the change.
                    _gDispObj.SetPollutantUse(e.Row - 1, (bool)flxPollutant[e.Row, 1]);
					this.UpdateData_Pollutant();
				}
			}
			catch ( Exception theException )
			{
				throw new fsexFlaresimException("flxPollutant_AfterEdit:", theException);
			}
		}

		private void UpdateData_Pollutant()
		{
            // The note that a contour plot allows one pollutant is visible only in contour mode.
            if (_gDispObj.CalcType == globals.fswDispCalcType.dctContour)
            {
                lblPollutant.Visible = true;
            }
            else
            {
                lblPollutant.Visible = false; 
            }
			// One row per pollutant plus the header; for example 3 pollutants give 4 rows. With no
			// pollutants only the header remains.
			flxPollutant.Rows.Count = _gDispObj.PollutantCount + 1;

			for (int i = 0; i < _gDispObj.PollutantCount; i++)
			{
				flxPollutant[i + 1, 0] = _gDispObj.GetPollutantName(i);
                flxPollutant[i + 1, 1] = _gDispObj.GetPollutantUse(i);
            }
		}

		/// <summary>
		/// Both result views are sized to the tab: width is the tab width less 2, and height is the
		/// tab height less the table's top and 2. For a 372 x 377 tab with the table at y 38 this
		/// gives 370 x 337.
		/// </summary>
		private void InitialiseResults()
		{
			int resHeight, resWidth;
			resHeight = this.tcpResults.Height - this.vrtContourResults.Location.Y - 2;
			resWidth = this.tcpResults.Width - 2;

			// Setting the combo's index raises SelectedIndexChanged. _inupdate keeps that from
			// overwriting the model's ResultDisplay.
			this._inupdate = true;
			this.vrtContourResults.NewSize(resWidth, resHeight);
			viContourPlot.NewSize(resWidth, resHeight);
			this.cbResultDisplay.SelectedIndex = 0;
			this.vrtContourResults.SetDesc("Dispersion");
			this.viContourPlot.SetInfo(_gDispObj, 0);
			this._inupdate = false;
		}

		/// <summary>
		/// ResultDisplay 0 means the "Table" entry, and any other value means the plot. The line
		/// result groups are always hidden here. The isopleth child windows are closed whenever the
		/// table replaces the plot.
		/// </summary>
		private void UpdateResults_Plot()
		{
			grpLineTable.Visible = false;
			grpLinePlot.Visible = false;

			if (_gDispObj.ResultDisplay == 0)
			{
				this.viContourPlot.Visible = false;
				this.vrtContourResults.Visible = true;
                if (_gDispObj.IsoCustomise != null)
                {
                    _gDispObj.IsoCustomise.Close();
                }
                if (_gDispObj.IsoZoom != null)
                {
                    _gDispObj.IsoZoom.Close();
                }
				// The contour table is rebuilt from both axes and the plot results each time it is
				// shown.
				this.vrtContourResults.UpdateResults(_gDispObj.AxisNorthing, _gDispObj.AxisEasting, _gDispObj.PlotResults);
			}
			else
			{
				this.viContourPlot.Visible = true;
				this.vrtContourResults.Visible = false;
				this.viContourPlot.Description = _gDispObj.GetResultName(0);
				this.viContourPlot.UpdatePlot();
			}
		}

		/// <summary>
		/// Line mode hides both contour views and closes the isopleth child windows. The model then
		/// fills either the table grid or the chart.
		/// </summary>
		private void UpdateResults_Line()
		{
			this.viContourPlot.Visible = false;
			this.vrtContourResults.Visible = false;
            if (_gDispObj.IsoCustomise != null)
            {
                _gDispObj.IsoCustomise.Close();
            }
            if (_gDispObj.IsoZoom != null)
            {
                _gDispObj.IsoZoom.Close();
            }
			if (_gDispObj.ResultDisplay == 0)
			{
				grpLineTable.Visible = true;
				grpLinePlot.Visible = false;
				_gDispObj.UpdateResults_LineTable(flxLineTable);
			} 
			else
			{
				grpLineTable.Visible = false;
				grpLinePlot.Visible = true;
				_gDispObj.CreateLineChart(ch2dLinePlot); 
			}
		}

		private void cbResultDisplay_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this._inupdate)
			{
				// The combo index is stored directly: 0 for "Table" and 1 for "Plot", in the order
				// of its item list.
				this._gDispObj.ResultDisplay = this.cbResultDisplay.SelectedIndex;
			}
		}

		private void btnResultExport_Click(object sender, EventArgs e)
		{
			// The export target follows both the calculation type and the display choice. Contour
			// results export through their own views; line results use the shared grid and chart
			// save helpers.
			if (_gDispObj.CalcType == globals.fswDispCalcType.dctContour)
			{
				if (_gDispObj.ResultDisplay == 0)
					//	Result is a table, not a plot
					vrtContourResults.Export();
				else
					//	Result is a plot
					viContourPlot.Export();
			}
			else
			{
				if (_gDispObj.ResultDisplay == 0)
					// Result is a table, not a plot
					grids.SaveGrid(flxLineTable);
				else
					// Result is a plot
					grids.SaveChart(ch2dLinePlot);
			}
		}
		#region GaussianDispersionOverlay

		/// <summary>
		/// Set up the imported file data fields
		/// </summary>
		public void InitialiseOverlayTab()
		{
			// Layout: row 0 first file axis heading, rows 1-2 its minimum and maximum, row 3
			// second axis heading, rows 4-5 likewise, row 6 reference heading, row 7 location
			// (merged choice), row 8 heading, rows 9-10 reference offsets. The two blank labels in
			// rows 9-10 and the axis headings are replaced with axis titles in
			// UpdateData_ExtFileDetails.
			grids.UpdateSize(flxOlayFileExtents, false);

            flxOlayFileExtents.Rows[0].AllowMerging = true;
			CellRange CR = this.flxOlayFileExtents.GetCellRange(0, 0, 0, 2);
            flxOlayFileExtents.Rows[0].AllowMerging = true;
            CR = this.flxOlayFileExtents.GetCellRange(0, 0, 0, 2);
			CR.Data = "Northing";
			this.flxOlayFileExtents.Rows[0].Style = grids.HeaderStyle;

			this.flxOlayFileExtents[1, 0] = "Minimum";
			this.flxOlayFileExtents[2, 0] = "Maximum";

            flxOlayFileExtents.Rows[3].AllowMerging = true;
			CR = this.flxOlayFileExtents.GetCellRange(3, 0, 3, 2);
			CR.Data = "Easting";
			this.flxOlayFileExtents.Rows[3].Style = grids.HeaderStyle;

			this.flxOlayFileExtents[4, 0] = "Minimum";
			this.flxOlayFileExtents[5, 0] = "Maximum";

            flxOlayFileExtents.Rows[6].AllowMerging = true;
			CR = this.flxOlayFileExtents.GetCellRange(6, 0, 6, 2);
			CR.Data = "Flaresim Reference Location";
			this.flxOlayFileExtents.Rows[6].Style = grids.HeaderStyle;

            this.flxOlayFileExtents.Rows[7].AllowMerging = true;
			this.flxOlayFileExtents[7, 0] = "Location";

            this.flxOlayFileExtents.Rows[8].AllowMerging = true;
			CR = this.flxOlayFileExtents.GetCellRange(8, 0, 8, 2);
			CR.Data = "Location of Reference in Overlay";
			this.flxOlayFileExtents.Rows[8].Style = grids.HeaderStyle;

			this.flxOlayFileExtents[9, 0] = " ";
			this.flxOlayFileExtents[10, 0] = " ";

			flxOlayFileExtents.Select(1, 1);
		}

		private void flxOlayFileExtents_BeforeSelChange(object sender, RangeEventArgs e)
		{
			//	Do not allow selection of col 0
			CellRange CR = e.NewRange;
			if (CR.ContainsCol(0))
			{
				e.Cancel = true;
			}

            //	Do not allow selection of headings
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 3 || e.NewRange.r1 == 6 || e.NewRange.r1 == 8)
            {
                e.Cancel = true;
            }
		}

		private void flxOlayFileExtents_BeforeEdit(object sender, RowColEventArgs e)
		{
			//	Display the correct contents in the combo box
			if (e.Col == 1)
			{
				// All length rows share one case through fall-through. Row 7 takes its choices in
				// either column because it is merged.
				switch (e.Row)
				{
					case 1:
					case 2:
					case 4:
					case 5:
					case 9:
					case 10:
						flxOlayFileExtents.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
						break;
					case 7:
                        flxOlayFileExtents.Cols[1].ComboList = this._gDispObj.OlayReferenceLocationString.ChoiceText;
                        break;
					default:
						//	In all other cases, like HEADINGS no data instead
						flxOlayFileExtents.Cols[1].ComboList = "";
						e.Cancel = true;
						break;
				}
			}
			else if (e.Col == 2)
			{
                if (e.Row == 7)
                {
                    flxOlayFileExtents.Cols[2].ComboList = this._gDispObj.OlayReferenceLocationString.ChoiceText;
                }
                else
                {
                    flxOlayFileExtents.Cols[2].ComboList = "";
                }
			}
		}

		private void flxOlayFileExtents_AfterEdit(object sender, RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxOlayFileExtents;
				// The value column follows the same rule as the input grids: validate the text in
				// the displayed unit, then redisplay it. A unit change only redisplays the value.
				if (e.Col == 2)
				{
					switch (e.Row)
					{
						case 1:
							_gDispObj.OlayFileAxis1.MinValue.ValidateUnitValue(flxOlayFileExtents[1, 2].ToString(), flxOlayFileExtents[1, 1].ToString(), false);
							grids.UpdateValue(flxOlayFileExtents, 1, 2, _gDispObj.OlayFileAxis1.MinValue, flxOlayFileExtents[1, 1].ToString(), "sigfig");
							break;
						case 2:
							_gDispObj.OlayFileAxis1.MaxValue.ValidateUnitValue(flxOlayFileExtents[2, 2].ToString(), flxOlayFileExtents[2, 1].ToString(), false);
							grids.UpdateValue(flxOlayFileExtents, 2, 2, _gDispObj.OlayFileAxis1.MaxValue, flxOlayFileExtents[2, 1].ToString(), "sigfig");
							break;
						case 4:
							_gDispObj.OlayFileAxis2.MinValue.ValidateUnitValue(flxOlayFileExtents[4, 2].ToString(), flxOlayFileExtents[4, 1].ToString(), false);
							grids.UpdateValue(flxOlayFileExtents, 4, 2, _gDispObj.OlayFileAxis2.MinValue, flxOlayFileExtents[4, 1].ToString(), "sigfig");
							break;
						case 5:
							_gDispObj.OlayFileAxis2.MaxValue.ValidateUnitValue(flxOlayFileExtents[5, 2].ToString(), flxOlayFileExtents[5, 1].ToString(), false);
							grids.UpdateValue(flxOlayFileExtents, 5, 2, _gDispObj.OlayFileAxis2.MaxValue, flxOlayFileExtents[5, 1].ToString(), "sigfig");
							break;
						case 7:
                            this._gDispObj.OlayReferenceLocationString.ValidateString(flxOlayFileExtents[7, 2].ToString(), false);
                            CellRange cr = this.flxOlayFileExtents.GetCellRange(7, 1, 7, 2);
                            cr.Data = this._gDispObj.OlayReferenceLocationString.Value;
							break;
						case 9:
							_gDispObj.OlayFileOffset1.ValidateUnitValue(flxOlayFileExtents[9, 2].ToString(), flxOlayFileExtents[9, 1].ToString(), false);
							grids.UpdateValue(flxOlayFileExtents, 9, 2, _gDispObj.OlayFileOffset1, flxOlayFileExtents[9, 1].ToString(), "sigfig");
							break;
						case 10:
							_gDispObj.OlayFileOffset2.ValidateUnitValue(flxOlayFileExtents[10, 2].ToString(), flxOlayFileExtents[10, 1].ToString(), false);
							grids.UpdateValue(flxOlayFileExtents, 10, 2, _gDispObj.OlayFileOffset2, flxOlayFileExtents[10, 1].ToString(), "sigfig");
							break;
						 }
					}
				else if (e.Col == 1)
					switch (e.Row)
					{
						case 1:
							grids.UpdateValue(flxOlayFileExtents, 1, 2, _gDispObj.OlayFileAxis1.MinValue, flxOlayFileExtents[1, 1].ToString(), "sigfig");
							break;
						case 2:
							grids.UpdateValue(flxOlayFileExtents, 2, 2, _gDispObj.OlayFileAxis1.MaxValue, flxOlayFileExtents[2, 1].ToString(), "sigfig");
							break;
						case 4:
							grids.UpdateValue(flxOlayFileExtents, 4, 2, _gDispObj.OlayFileAxis2.MinValue, flxOlayFileExtents[4, 1].ToString(), "sigfig");
							break;
						case 5:
							grids.UpdateValue(flxOlayFileExtents, 5, 2, _gDispObj.OlayFileAxis2.MaxValue, flxOlayFileExtents[5, 1].ToString(), "sigfig");
							break;
						case 7:
							//	Value is set in after edit column 2 - although not neceassry, better to 
							//	capture all the code together rather than creating a separate function just
							//	for this value update.
                            this._gDispObj.OlayReferenceLocationString.ValidateString(flxOlayFileExtents[7, 1].ToString(), false);
                            CellRange cr = this.flxOlayFileExtents.GetCellRange(7, 1, 7, 2);
                            cr.Data = this._gDispObj.OlayReferenceLocationString.Value;
                            cr.Style = grids.ValueStyle(this._gDispObj.OlayReferenceLocationString.Status);
							break;
						case 9:
							grids.UpdateValue(flxOlayFileExtents, 9, 2, _gDispObj.OlayFileOffset1, flxOlayFileExtents[9, 1].ToString(), "sigfig");
							break;
						case 10:
							grids.UpdateValue(flxOlayFileExtents, 10, 2, _gDispObj.OlayFileOffset2, flxOlayFileExtents[10, 1].ToString(), "sigfig");
							break;
					 }
			}
			catch ( Exception theException )
			{
				throw new fsexFlaresimException("flxOlayFileExtents_AfterEdit:", theException);
			}
		}

		/// <summary>
		/// Update the data fields
		/// </summary>
		private void UpdateData_OverlayDetails()
		{
			// The file name box, browse button and file group are shown whenever this tab is
			// refreshed. Details or preview is then chosen by _previewOlay.
			tbOverlayFile.Text = this._gDispObj.ExternalFile.Value;
			tbOverlayFile.Visible = true;
			btnExternalFileBrowse.Visible = true;
			grpFileData.Visible = true;
			this.UpdateData_ExtFileDetails();
		}

		/// <summary>
		/// Update the overlay details grid with file data
		/// </summary>
		private void UpdateData_ExtFileDetails()
		{
			unitmanagermain uMgr = fswFlaresim.UnitMgr;
			// Details mode shows the extents grid, the show-overlay check and both buttons, and
			// hides the picture. Preview mode does the opposite. The radio buttons are set here
			// under _inupdate, so their handlers do not run again.
			if (!this._previewOlay)
			{
				this.rbFileDetails.Checked = true;
				this.rbFilePreview.Checked = false;
				this.flxOlayFileExtents.Visible = true;
				this.chkShowOverlay.Visible = true;
			    this.btnResetOlayDetails.Visible = true;
                this.btnSetupWizard.Visible = true;
                this.pbPreview.Visible = false;

				// The wizard needs a file, so it is disabled while the stored file name is empty.
				this.btnSetupWizard.Enabled = (this._gDispObj.ExternalFile.Value != "");

				CellRange CR = flxOlayFileExtents.GetCellRange(0, 0, 0, 2);
				// Headings take the model's axis titles. A title "X", for example, gives the
				// heading "File Dimension - X". The offset rows below use the same titles as their
				// labels.
				CR.Data = "File Dimension - " + this._gDispObj.OlayFileAxis1.Title;
				flxOlayFileExtents[1, 1] =  uMgr.Length.InterfaceUnit.Symbol;
				flxOlayFileExtents[2, 1] =  uMgr.Length.InterfaceUnit.Symbol;
				grids.UpdateValue(flxOlayFileExtents, 1, 2,this._gDispObj.OlayFileAxis1.MinValue, flxOlayFileExtents[1, 1].ToString(), "sigfig");
				grids.UpdateValue(flxOlayFileExtents, 2, 2,this._gDispObj.OlayFileAxis1.MaxValue, flxOlayFileExtents[2, 1].ToString(), "sigfig");

				CR = flxOlayFileExtents.GetCellRange(3, 0, 3, 2);
				CR.Data = "File Dimension - " + this._gDispObj.OlayFileAxis2.Title;
				flxOlayFileExtents[4, 1] = uMgr.Length.InterfaceUnit.Symbol;
				flxOlayFileExtents[5, 1] = uMgr.Length.InterfaceUnit.Symbol;
				grids.UpdateValue(flxOlayFileExtents, 4, 2,this._gDispObj.OlayFileAxis2.MinValue, flxOlayFileExtents[4, 1].ToString(), "sigfig");
				grids.UpdateValue(flxOlayFileExtents, 5, 2,this._gDispObj.OlayFileAxis2.MaxValue, flxOlayFileExtents[5, 1].ToString(), "sigfig");

                CR = this.flxOlayFileExtents.GetCellRange(7, 1, 7, 2);
                CR.Data = this._gDispObj.OlayReferenceLocationString.Value;
                CR.Style = grids.ValueStyle(this._gDispObj.OlayReferenceLocationString.Status);

				flxOlayFileExtents[9, 0] = this._gDispObj.OlayFileAxis1.Title;
				flxOlayFileExtents[10, 0] = this._gDispObj.OlayFileAxis2.Title;
				flxOlayFileExtents[9, 1] = uMgr.Length.InterfaceUnit.Symbol;
				flxOlayFileExtents[10, 1] = uMgr.Length.InterfaceUnit.Symbol;

				grids.UpdateValue(flxOlayFileExtents, 9, 2,this._gDispObj.OlayFileOffset1, flxOlayFileExtents[9, 1].ToString(), "sigfig");
				grids.UpdateValue(flxOlayFileExtents, 10, 2,this._gDispObj.OlayFileOffset2, flxOlayFileExtents[10, 1].ToString(), "sigfig");
				chkShowOverlay.Checked = this._gDispObj.ShowOverlay.Value;
			}
			else
			{
                this.rbFileDetails.Checked = false;
                this.rbFilePreview.Checked = true;
                this.flxOlayFileExtents.Visible = false;
                this.chkShowOverlay.Visible = false;
                this.btnResetOlayDetails.Visible = false;
                this.btnSetupWizard.Visible = false;
                this.pbPreview.Visible = true;
			}
		}

        /// <summary>
        /// Picks the source rectangle for the coordinate mapper. With no overlay image it is the
        /// box's own pixel size from origin 0,0. With an image that is not dimensioned it is the
        /// preview bitmap's pixel size. Otherwise the model supplies the origin and size in plot
        /// units.
        /// </summary>
        private void RescalePlot()
        {
            double minX = 0;
            double minY = 0;
            double XSize = Constants.Defines.UNKNOWN;
            double YSize = Constants.Defines.UNKNOWN;

            if (this._gDispObj.OlayImage == null)
            {
                XSize = this.pbPreview.ClientRectangle.Width;
                YSize = this.pbPreview.ClientRectangle.Height;
            }
            else if (!this._gDispObj.OverlayIsDimensioned)
            {
                Size PrevSize = _gDispObj.OlayImage.GetPreview().Size;
                XSize = PrevSize.Width;
                YSize = PrevSize.Height;
            }
            else
            {
                this._gDispObj.GetImageProperties(ref minX,ref minY ,ref XSize, ref YSize );
            }  
            // The source rectangle runs from (minX, minY) to (minX + XSize, minY + YSize).
            this._PM.SetSourceExtents(minX, minY, minX + XSize, minY + YSize);
            GraphicsUnit gu = GraphicsUnit.Pixel;
            float	PicW, PicH, pWidth, pHeight,
		            xOrigin, yOrigin, PicAR, ScrnAR;
            // Without an overlay or a preview image in the box, the source extents give the
            // picture size.
            PicW = (this._gDispObj.OlayImage == null || pbPreview.Image == null ? (float)XSize : pbPreview.Image.GetBounds(ref gu).Width) ;
            PicH = (this._gDispObj.OlayImage == null || pbPreview.Image == null ? (float)YSize : pbPreview.Image.GetBounds(ref gu).Height);
            pWidth  = (float)(this.pbPreview.ClientRectangle.Width);
            pHeight = (float)(this.pbPreview.ClientRectangle.Height);

            // The box shows its image zoomed with the aspect ratio kept, so the mapper must cover
            // only the area the picture fills. Example: a 400 x 200 picture in a 360 x 247 box has
            // PicAR 2.0 and ScrnAR about 1.457. Width fixes the scale, the drawn height is 200 *
            // 360 / 400 = 180, and yOrigin = (247 - 180) / 2 = 33.5.
            PicAR = PicW /PicH;
            ScrnAR = pWidth / pHeight;

            yOrigin = 0;
            xOrigin = 0;
            // When the picture is relatively wider, the margins go above and below; otherwise they
            // go left and right. The sink's y range is given bottom first (pHeight - yOrigin, then
            // yOrigin), so larger source y values map to smaller pixel y values and north points
            // up on screen.
            if (PicAR >= ScrnAR)
            {
                //Image aspect ratio fixes height, so calculate yOrigin
                yOrigin = (pHeight - PicH * pWidth / PicW) / 2;
            }
            else
            {
                //Image aspect ratio fixes width, so calculate xOrigin
                xOrigin = (pWidth - PicW * pHeight / PicH) / 2;
            }

            //	Screen scale factors
            this._PM.SetSinkExtents(xOrigin, pHeight - yOrigin, pWidth - xOrigin, yOrigin);

        }

		private void btnExternalFileBrowse_Click(object sender, EventArgs e)
		{
			// The dialog opens in the user folder and insists the file exists. The filter offers
			// image, metafile, PDF and drawing formats, plus all files.
			OpenFileDialog ofdChooseFile = new OpenFileDialog();
			ofdChooseFile.InitialDirectory = fswFlaresim.UserFolderPath;
			ofdChooseFile.RestoreDirectory = true;
			ofdChooseFile.CheckFileExists = true;
			ofdChooseFile.Filter = "JPEG (*.jpg)|*.jpg|PNG (*.png)|*.png|Windows Bitmap (*.bmp)|*.bmp|Windows Metafile (*.wmf)|*.wmf|Enhanced Metafile (*.emf)|*.emf|PDF (*.pdf)|*.pdf|Autocad DWG (*.dwg)|*.dwg|Autocad DXF (*.dxf)|*.dxf|All Files (*.*)|*.*";

			if (ofdChooseFile.ShowDialog(this) == DialogResult.OK)
			{
                // After validation the model may hold an overlay image. The preview gets a new
                // Bitmap copy of it, so the box owns its own image, and Invalidate repaints it
                // through RescalePlot.
                this._gDispObj.ExternalFile.ValidateString(ofdChooseFile.FileName, true);
				tbOverlayFile.Text = this._gDispObj.ExternalFile.Value;

                if (this._gDispObj.OlayImage != null)
				{
					this.pbPreview.Image = new Bitmap(this._gDispObj.OlayImage.GetPreview());
 					this.pbPreview.Invalidate();
				}
			}			 
		}

		private void tbOverlayFile_Leave(object sender, EventArgs e)
		{
			if (!this._inupdate)
			{
				// Three outcomes. Empty text clears the file and the preview. A file that exists
				// is validated and the box shows the name the model stored. A missing file shows a
				// message, restores the stored name and clears the preview. The final Invalidate
				// repaints in every case.
				if (tbOverlayFile.Text == "")
				{
                    this._gDispObj.ExternalFile.ValidateString("", true);
					this.pbPreview.Image = null;
				}
				else if (new FileInfo(tbOverlayFile.Text).Exists)
				{
					this._gDispObj.ExternalFile.ValidateString(tbOverlayFile.Text, true);
					this.tbOverlayFile.Text = this._gDispObj.ExternalFile.Value;
					// If validation leaves no overlay image, the previous preview stays.
					if (this._gDispObj.OlayImage != null)
					{
						this.pbPreview.Image = new Bitmap(this._gDispObj.OlayImage.GetPreview());
					}
				}
				else
				{
					MessageBox.Show(string.Format("File {0} not found.", this.tbOverlayFile.Text));
					this.tbOverlayFile.Text = this._gDispObj.ExternalFile.Value;
					this.pbPreview.Image = null;
				}
                this.pbPreview.Invalidate();
			}
		}

		private void rbExternalFile_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this._inupdate)
			{
				this._gDispObj.UseExternalFile.SpecifiedValue = true;
			}
		}

		private void rbFlaresimFile_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this._inupdate)
			{
				this._gDispObj.UseExternalFile.SpecifiedValue = false;
			}
		}

		#region Preview

		private void rbFileDetails_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this._inupdate)
			{
				// Switching mode only sets the flag and rebuilds the current tab through
				// UpdateData, which also sets _inupdate while the buttons are re-checked.
				this._previewOlay = false;
				this.UpdateData();
			}
		}

		private void rbFilePreview_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this._inupdate)
			{
				this._previewOlay = true;
				this.UpdateData();
			}
		}
		#endregion

		private void chkShowOverlay_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this._inupdate)
			{
				// The check state is written straight to the model as a specified value.
				this._gDispObj.ShowOverlay.SpecifiedValue = ((System.Windows.Forms.CheckBox)sender).Checked;
			}
		}

		private void btnResetOlayDetails_Click(object sender, System.EventArgs e)
		{
			// The model recalculates the overlay dimensions. The grid changes only on the next
			// UpdateData.
			this._gDispObj.ResetOlayDetails();
		}

        private void btnSetupWizard_Click(object sender, EventArgs e)
        {
            this._gDispObj.ViewOverlayWizard();
        }
		#endregion

		#region GaussianDispersionGraphicReport

		/// <summary>
		/// Set up the form fields
		/// </summary>
		private void InitialiseGraphicReportTab()
		{
			// flxGRData has a title row and one contour interpolation choice in row 1.
			// flxGROptions has a title row and two yes/no options in rows 1-2. Both start with the
			// first value cell selected.
			grids.UpdateSize(flxGRData, false);

            flxGRData.Rows[0].AllowMerging = true;
			CellRange CR = flxGRData.GetCellRange(0, 0, 0, 1);
			CR.Data = "Graphic Report Data";
			flxGRData.Rows[0].Style = grids.HeaderStyle;

			flxGRData[1, 0] = "Contour Interpolation";

			flxGRData.Select(1, 1);

			grids.UpdateSize(flxGROptions, false);

            flxGROptions.Rows[0].AllowMerging = true;
			CR = flxGROptions.GetCellRange(0, 0, 0, 1);
			CR.Data = "Graphic Report Options";
			flxGROptions.Rows[0].Style = grids.HeaderStyle;

			this.flxGROptions[1, 0] = "Label Isopleths";
			this.flxGROptions[2, 0] = "Use layout file isopleth options";
			this.flxGROptions.Select(1, 1);
		}

		private void flxGRData_BeforeSelChange(object sender, RangeEventArgs e)
		{
			//	Do not allow selection of col 0
			CellRange CR = e.NewRange;
			if (CR.ContainsCol(0))
			{
				e.Cancel = true;
			}

			//	Do not allow selection of headings
			if (e.NewRange.r1 == 0)
			{
				e.Cancel = true;
			}
		}

		private void flxGRData_BeforeEdit(object sender, RowColEventArgs e)
		{
			//	Display the correct contents in the combo box
			if (e.Col == 1)
			{
				// Only row 1 of the value column is editable, and it uses the model's choice list.
				// Any other cell in that column cancels the edit.
				if (e.Row == 1)
				{
					flxGRData.Cols[1].ComboList = this._gDispObj.GRContourOption.ChoiceText;
				}
				else
				{
					//	In all other cases, like HEADINGS no data instead
					flxGRData.Cols[1].ComboList = "";
					e.Cancel = true;
				}
			}
		}

		private void flxGRData_AfterEdit(object sender, RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxGRData;
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
							// The chosen text is validated into the model, then the cell is
							// rewritten from what the model holds.
							this._gDispObj.GRContourOption.ValidateString(flxGRData[1, 1].ToString(), false);
							grids.UpdateString(flxGRData, 1, 1, this._gDispObj.GRContourOption);
							break;
					}
				}
			}
			catch ( Exception theException )
			{
				throw new fsexFlaresimException("flxGReport_AfterEdit:", theException);
			}
		}

		private void flxGROptions_BeforeSelChange(object sender, RangeEventArgs e)
		{
			//	Do not allow selection of col 0
			CellRange CR = e.NewRange;
			if (CR.ContainsCol(0))
			{
				e.Cancel = true;
			}

			//	Do not allow selection of headings
			if (e.NewRange.r1 == 0)
			{
				e.Cancel = true;
			}
		}

		private void flxGROptions_AfterEdit(object sender, RowColEventArgs e)
		{
			try
			{
				fswFlaresim.LastFocus = flxGROptions;
				if (e.Col == 1)
				{
					switch (e.Row)
					{
						case 1:
							// These cells are cast to bool, which relies on UpdateData_GReport
							// having filled them with the model's boolean values.
							this._gDispObj.GRLabelIsopleths.SpecifiedValue = ((System.Boolean)flxGROptions[1,1]);
							break;
						case 2:
							this._gDispObj.GRUseLayoutFile.SpecifiedValue = ((System.Boolean)flxGROptions[2,1]);
							break;
					}
				}
			}
				catch ( Exception theException )
			{
				throw new fsexFlaresimException("flxGReport_AfterEdit:", theException);
			}
		}

		/// <summary>
		/// Update the data fields on the form (besides the grid)
		/// </summary>
		private void UpdateData_GReport()
		{
			// The contour option cell is always given the specified style, whatever the option's
			// actual status.
			tbLayoutFile.Text = _gDispObj.LayoutFile.Value;
			flxGRData[1, 1] = _gDispObj.GRContourOption.Value;
            CellRange cr = flxGRData.GetCellRange(1,1,1,1);
            cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);

			flxGROptions[1, 1] = this._gDispObj.GRLabelIsopleths.Value;
			flxGROptions[2, 1] = this._gDispObj.GRUseLayoutFile.Value;
		}

		private void tbLayoutFile_Leave(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				// The text is validated into the model when focus leaves the box, and the tab is
				// then refreshed from the model.
				_gDispObj.LayoutFile.ValidateString(tbLayoutFile.Text, false);
				UpdateData();
			}
		}

		private void tbLayoutFile_SizeChanged(object sender, EventArgs e)
		{
			if (_gDispObj != null)
			{
                if (_gDispObj.IsoCustomise != null)
                {
                    _gDispObj.IsoCustomise.PositionWindow();
                }
                if (_gDispObj.IsoZoom != null)
                {
                    _gDispObj.IsoZoom.PositionWindow();
                }
			}
			UpdateResults();
		}

		private void btnBrowseLayout_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlgFileLoad = new OpenFileDialog();
			// The dialog starts in the application's layout folder and preselects the current
			// layout file. On OK only the graphic report fields are refreshed.
			dlgFileLoad.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
			dlgFileLoad.RestoreDirectory = true;
			dlgFileLoad.Filter = "Layout files (*.lay)|*.lay";
			dlgFileLoad.FileName = _gDispObj.LayoutFile.Value;
			if (dlgFileLoad.ShowDialog(this) == DialogResult.OK)
			{
				_gDispObj.LayoutFile.ValidateString(dlgFileLoad.FileName,false);
				UpdateData_GReport();
			}
		}

		private void btnViewGraphicReport_Click(object sender, EventArgs e)
		{
			// Graphic reports are produced only for contour calculations; line mode shows a notice
			// instead.
			if (_gDispObj.CalcType == globals.fswDispCalcType.dctLine) 
			{
				MessageBox.Show("Graphic reports not currently available for line plots", "Report Not Available", MessageBoxButtons.OK );
			}
			else
			{
				_gDispObj.ShowGraphicReport();
			}
		}

		private void btnExportPoints_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfdPointsFile = new SaveFileDialog();
			sfdPointsFile.Title = "Save dispersion contour isopleth points";
			sfdPointsFile.InitialDirectory = fswFlaresim.UserFolderPath;
			sfdPointsFile.Filter = "Comma Separated Values (*.csv)|*.csv|XML Format (*.xml)|*.xml|Autocad Script (*.scr)|*.scr";
			sfdPointsFile.OverwritePrompt = true;
			if (sfdPointsFile.ShowDialog() == DialogResult.OK)
			{
				// The writer is chosen by file name ending, checked case-sensitively. A name with
				// none of the three endings writes nothing.
				string fileExtension= sfdPointsFile.FileName;
				if (fileExtension.EndsWith(".csv"))
				{
					this._gDispObj.SaveToCSV(sfdPointsFile.FileName);
				}
				else if (fileExtension.EndsWith(".xml"))
				{
					this._gDispObj.SaveToXml(sfdPointsFile.FileName);
				}
				else if (fileExtension.EndsWith(".scr"))
				{
                    this._gDispObj.SaveToScript(sfdPointsFile.FileName);
				}
			}
		}
		#endregion

		//=============================================
		//	Standard Update Extension
		//	'c_ref#Control.UpdateReference
        public void UpdateReferences()
		{
		}	//	viewGDisp.UpdateReferences
		//	'e_ref#Control.UpdateReference


		//=============================================
		//	Standard Update Extension
		//	'c_data#Control.UpdateData
		/// <summary>
		/// Update the form input fields
		/// </summary>
		public void UpdateData()
		{
			// _inupdate stays set for the whole refresh. The selected tab is identified by its
			// page Name, and only that tab's controls and help topic are refreshed; the Results
			// tab is handled by UpdateResults.
			this._inupdate = true;
			this.tbGDispName.Text = this._gDispObj.Name;
			//	Select the active tab and update the correct fields
			switch (this.tcDispersion.TabPages[this.tcDispersion.SelectedIndex].Name)
			{
				case "tcpPlanData":
					this.hlpFile.SetHelpKeyword(this, "2402");
					this.UpdateData_InputData();
					break;
				case "tcpPollutant":
					this.hlpFile.SetHelpKeyword(this, "2403");
					this.UpdateData_Pollutant();
					break;
				case "tcpOverlay":
					this.hlpFile.SetHelpKeyword(this, "2405");
					UpdateData_OverlayDetails();
					break;
				case "tcpGReport":
					this.hlpFile.SetHelpKeyword(this, "2406");
					this.UpdateData_GReport();
					break;
			}
            // Open isopleth child windows are refreshed with the form on every data update.
            if (_gDispObj.IsoCustomise != null)
            {
                _gDispObj.IsoCustomise.UpdateData();
            }
            if (_gDispObj.IsoZoom != null)
            {
                _gDispObj.IsoZoom.UpdateData();
            }
			this._inupdate = false;
		}	//	viewGDisp.UpdateData
		//	'e_data#Control.UpdateData


		//=============================================
		//	Standard Update Extension
		//	'c_result#Control.UpdateResults
		/// <summary>
		/// Update the form results fields
		/// </summary>
		public void UpdateResults()
		{
			// The display combo is synchronised even when another tab is selected. Results are
			// redrawn only while the Results tab is showing.
			this._inupdate = true;
			this.cbResultDisplay.SelectedIndex = this._gDispObj.ResultDisplay;
			if (this.tcDispersion.TabPages[this.tcDispersion.SelectedIndex].Name == "tcpResults")
			{
				this.hlpFile.SetHelpKeyword(this, "2404");
				if (_gDispObj.CalcType == globals.fswDispCalcType.dctContour)
				{
					this.UpdateResults_Plot();
				}
				else if (_gDispObj.CalcType == globals.fswDispCalcType.dctLine) 
				{
					this.UpdateResults_Line();
				}
			}
			this._inupdate = false;
		}	//	viewGDisp.UpdateResults
		//	'e_result#Control.UpdateResults


		//=============================================
		//	Standard Update Extension
		//	'c_status#Control.UpdateStatus
		/// <summary>
		/// Update the form status fields
		/// </summary>
		public void UpdateStatus()
		{
			this._inupdate = true;
			// Three states: an ignored object shows the ignored text and keeps the box checked; a
			// ready object shows the complete text; otherwise the model's own status text is shown
			// on the incomplete colour.
			if (!_gDispObj.IsActive) 
			{
				tbGDispStatus.Text = globals.IgnoredText;
				tbGDispStatus.BackColor = globals.IgnoreBackColour;
				chkIgnoreGDisp.Checked = true;
			}
			else
			{
				chkIgnoreGDisp.Checked = false;
				if (_gDispObj.IsReady())
				{	
					tbGDispStatus.BackColor = globals.CompleteBackColour;
					tbGDispStatus.Text = globals.CompleteText;
				}
				else
				{
					tbGDispStatus.BackColor = globals.InCompleteBackColour;
					tbGDispStatus.Text = _gDispObj.Status;
				}
			}
			this._inupdate = false;
		}	//	viewGDisp.UpdateStatus
		//	'e_status#Control.UpdateStatus

		private void chkIgnoreGDisp_CheckedChanged(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				fswFlaresim.LastFocus = chkIgnoreGDisp;
				// UpdateStatus keeps the box checked whenever the object is inactive. A user
				// change on an inactive object is therefore an uncheck, and it reactivates the
				// object.
				if (chkIgnoreGDisp.Checked && _gDispObj.IsActive) 
				{
					_gDispObj.Ignore();
				}
				else if (!_gDispObj.IsActive)
				{
					_gDispObj.Activate();
				}
			}
		}

		private void tbGDispName_Leave(object sender, EventArgs e)
		{
			if (!_inupdate)
			{
				// After the model takes the name, UpdateData puts the name the model now holds
				// back into the box.
				_gDispObj.SetName(tbGDispName.Text);
				UpdateData();
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			// The last-focus reference is cleared before the model deletes itself, so it does not
			// point at this form's controls.
			fswFlaresim.LastFocus = null;
			_gDispObj.Delete();
		}

		private void viewGDisp_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Comparing the reason's name selects only a user close, which is cancelled and turned
            // into Hide after the child windows close. The form and its state are kept for reuse;
            // closes for any other reason go ahead normally.
            if (e.CloseReason.ToString() == "UserClosing")
            {
                //  Dispose of any child forms
                if (_gDispObj.IsoCustomise != null)
                {
                    _gDispObj.IsoCustomise.Close();
                }
                if (_gDispObj.IsoZoom != null)
                {
                    _gDispObj.IsoZoom.Close();
                }
                e.Cancel = true;
                this.Hide();
            }
		}

		private void viewGDisp_ResizeEnd(object sender, EventArgs e)
		{
			// A finished drag or resize moves the child windows to follow this form, then
			// refreshes both data and results.
			if (_gDispObj.IsoCustomise != null)
			{
				_gDispObj.IsoCustomise.PositionWindow();
			}
            if (_gDispObj.IsoZoom != null)
            {
                _gDispObj.IsoZoom.PositionWindow();
            }
			this.UpdateData();
			this.UpdateResults();

		}

        private void tcDispersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing tab closes the isopleth child windows and refreshes the newly selected
            // tab's data and results.
            if (_gDispObj.IsoCustomise != null)
            {
                _gDispObj.IsoCustomise.Close();
            }
            if (_gDispObj.IsoZoom != null)
            {
                _gDispObj.IsoZoom.Close();
            }
            this.UpdateData();
            this.UpdateResults();
        }

		private void viewGDisp_Resize(object sender, EventArgs e)
		{
			//	Contour line plot dialog does not move or size window when field contents change to prevent the
			//	window moving when unintentional.  In this case resizing the dialog and allowing some window events 
			//	to reposition and run some behind the scenes updates.
			if (this.WindowState != this._windowState)
			{
				// Only a change of window state, such as maximise, minimise or restore, passes the
				// test. Ordinary resizes leave WindowState as it was and are handled by ResizeEnd.
				this._windowState = this.WindowState;
                if (_gDispObj.IsoCustomise != null)
                {
                    _gDispObj.IsoCustomise.PositionWindow();
                }
                if (_gDispObj.IsoZoom != null)
                {
                    _gDispObj.IsoZoom.PositionWindow();
                }
				this.UpdateData();
				this.UpdateResults();
			}
		}

        private void pbPreview_Paint(object sender, PaintEventArgs e)
        {
            // The mapping is rebuilt on every paint, so it always matches the current box size and
            // image.
            this.RescalePlot();

            base.OnPaint(e);
            Graphics grpObj = e.Graphics;
            // For a dimensioned overlay, the plot's own Axis1 and Axis2 extents are outlined over
            // the image. Because the sink's y is flipped, Axis1's maximum gives the top pixel and
            // its minimum the bottom, so NorthHeight comes out positive.
            if (this._gDispObj.OverlayIsDimensioned)
            {
                Pen PenBlueThick = new Pen(Color.Blue, 1.0f);
                float NorthTop = _PM.SinkFY(_gDispObj.Axis1.MaxValue.Value);  // Coordinate within window coordinate system
                float NorthBottom = _PM.SinkFY(_gDispObj.Axis1.MinValue.Value);
                float NorthHeight = NorthBottom - NorthTop;
                float EastLeft = _PM.SinkFX(_gDispObj.Axis2.MinValue.Value);
                float EastRight = _PM.SinkFX(_gDispObj.Axis2.MaxValue.Value);
                float EastWidth = EastRight - EastLeft;
                grpObj.DrawRectangle(PenBlueThick, EastLeft, NorthTop, EastWidth, NorthHeight);
            }
        }

        protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the designer container's components; the base class
			// does the rest.
			if( disposing )
			{
				if ( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code
		/// <summary>
		/// Designer code that creates the controls and wires the event handlers. Its row counts (12
		/// for the contour grid, 9 for the line grid, 11 for the overlay grid, 2 and 3 for the
		/// report grids) must stay in step with the hard-coded row indices used above.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewGDisp));
            this.tbGDispName = new System.Windows.Forms.TextBox();
            this.lblGDispName = new System.Windows.Forms.Label();
            this.chkIgnoreGDisp = new System.Windows.Forms.CheckBox();
            this.tbGDispStatus = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tcDispersion = new System.Windows.Forms.TabControl();
            this.tcpPlanData = new System.Windows.Forms.TabPage();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.lblDispCalc = new System.Windows.Forms.Label();
            this.flxLine = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblType = new System.Windows.Forms.Label();
            this.rbLinePlot = new System.Windows.Forms.RadioButton();
            this.rbContourPlot = new System.Windows.Forms.RadioButton();
            this.flxContour = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpSource = new System.Windows.Forms.GroupBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.rbFlaredFluid = new System.Windows.Forms.RadioButton();
            this.rbCombustionGas = new System.Windows.Forms.RadioButton();
            this.tcpPollutant = new System.Windows.Forms.TabPage();
            this.grpPollutants = new System.Windows.Forms.GroupBox();
            this.lblPollutant = new System.Windows.Forms.Label();
            this.flxPollutant = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpResults = new System.Windows.Forms.TabPage();
            this.viContourPlot = new viewIsopleth2();
            this.btnResultExport = new System.Windows.Forms.Button();
            this.cbResultDisplay = new System.Windows.Forms.ComboBox();
            this.lblResultDisplay = new System.Windows.Forms.Label();
            this.grpLinePlot = new System.Windows.Forms.GroupBox();
            this.ch2dLinePlot = new C1.Win.C1Chart.C1Chart();
            this.grpLineTable = new System.Windows.Forms.GroupBox();
            this.flxLineTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.vrtContourResults = new Flaresim.viewResultTable();
            this.tcpOverlay = new System.Windows.Forms.TabPage();
            this.grpFileData = new System.Windows.Forms.GroupBox();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnSetupWizard = new System.Windows.Forms.Button();
            this.flxOlayFileExtents = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.chkShowOverlay = new System.Windows.Forms.CheckBox();
            this.btnResetOlayDetails = new System.Windows.Forms.Button();
            this.rbFilePreview = new System.Windows.Forms.RadioButton();
            this.rbFileDetails = new System.Windows.Forms.RadioButton();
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
            this.tcDispersion.SuspendLayout();
            this.tcpPlanData.SuspendLayout();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxLine)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxContour)).BeginInit();
            this.grpSource.SuspendLayout();
            this.tcpPollutant.SuspendLayout();
            this.grpPollutants.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPollutant)).BeginInit();
            this.tcpResults.SuspendLayout();
            this.grpLinePlot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ch2dLinePlot)).BeginInit();
            this.grpLineTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxLineTable)).BeginInit();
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
            // tbGDispName
            // 
            this.tbGDispName.Location = new System.Drawing.Point(55, 10);
            this.tbGDispName.Name = "tbGDispName";
            this.tbGDispName.Size = new System.Drawing.Size(310, 20);
            this.tbGDispName.TabIndex = 11;
            this.tbGDispName.Leave += new System.EventHandler(this.tbGDispName_Leave);
            // 
            // lblGDispName
            // 
            this.lblGDispName.AutoSize = true;
            this.lblGDispName.Location = new System.Drawing.Point(7, 12);
            this.lblGDispName.Name = "lblGDispName";
            this.lblGDispName.Size = new System.Drawing.Size(35, 13);
            this.lblGDispName.TabIndex = 10;
            this.lblGDispName.Text = "Name";
            // 
            // chkIgnoreGDisp
            // 
            this.chkIgnoreGDisp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkIgnoreGDisp.AutoSize = true;
            this.chkIgnoreGDisp.Location = new System.Drawing.Point(311, 454);
            this.chkIgnoreGDisp.Name = "chkIgnoreGDisp";
            this.chkIgnoreGDisp.Size = new System.Drawing.Size(62, 17);
            this.chkIgnoreGDisp.TabIndex = 14;
            this.chkIgnoreGDisp.Text = "Ignored";
            this.chkIgnoreGDisp.UseVisualStyleBackColor = true;
            this.chkIgnoreGDisp.CheckedChanged += new System.EventHandler(this.chkIgnoreGDisp_CheckedChanged);
            // 
            // tbGDispStatus
            // 
            this.tbGDispStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbGDispStatus.BackColor = System.Drawing.SystemColors.Control;
            this.tbGDispStatus.Location = new System.Drawing.Point(94, 452);
            this.tbGDispStatus.Name = "tbGDispStatus";
            this.tbGDispStatus.ReadOnly = true;
            this.tbGDispStatus.Size = new System.Drawing.Size(214, 20);
            this.tbGDispStatus.TabIndex = 13;
            this.tbGDispStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(6, 445);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(79, 32);
            this.btnDelete.TabIndex = 12;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tcDispersion
            // 
            this.tcDispersion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcDispersion.Controls.Add(this.tcpPlanData);
            this.tcDispersion.Controls.Add(this.tcpPollutant);
            this.tcDispersion.Controls.Add(this.tcpResults);
            this.tcDispersion.Controls.Add(this.tcpOverlay);
            this.tcDispersion.Controls.Add(this.tcpGReport);
            this.tcDispersion.Location = new System.Drawing.Point(0, 36);
            this.tcDispersion.Name = "tcDispersion";
            this.tcDispersion.SelectedIndex = 0;
            this.tcDispersion.Size = new System.Drawing.Size(380, 403);
            this.tcDispersion.TabIndex = 15;
            this.tcDispersion.SelectedIndexChanged += new System.EventHandler(this.tcDispersion_SelectedIndexChanged);
            // 
            // tcpPlanData
            // 
            this.tcpPlanData.Controls.Add(this.grpDetails);
            this.tcpPlanData.Controls.Add(this.grpSource);
            this.hlpFile.SetHelpKeyword(this.tcpPlanData, "2402");
            this.hlpFile.SetHelpNavigator(this.tcpPlanData, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpPlanData.Location = new System.Drawing.Point(4, 22);
            this.tcpPlanData.Name = "tcpPlanData";
            this.tcpPlanData.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpPlanData, true);
            this.tcpPlanData.Size = new System.Drawing.Size(372, 377);
            this.tcpPlanData.TabIndex = 0;
            this.tcpPlanData.Text = "Input Data";
            this.tcpPlanData.UseVisualStyleBackColor = true;
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.lblDispCalc);
            this.grpDetails.Controls.Add(this.flxLine);
            this.grpDetails.Controls.Add(this.lblType);
            this.grpDetails.Controls.Add(this.rbLinePlot);
            this.grpDetails.Controls.Add(this.rbContourPlot);
            this.grpDetails.Controls.Add(this.flxContour);
            this.grpDetails.Location = new System.Drawing.Point(4, 59);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(364, 291);
            this.grpDetails.TabIndex = 18;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Calculation Details";
            // 
            // lblDispCalc
            // 
            this.lblDispCalc.Location = new System.Drawing.Point(4, 258);
            this.lblDispCalc.Name = "lblDispCalc";
            this.lblDispCalc.Size = new System.Drawing.Size(349, 30);
            this.lblDispCalc.TabIndex = 22;
            this.lblDispCalc.Text = "Dispersion calculations are disabled, use Calculation Options to activate";
            // 
            // flxLine
            // 
            this.flxLine.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxLine.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxLine.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxLine.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxLine.ColumnInfo = resources.GetString("flxLine.ColumnInfo");
            this.hlpFile.SetHelpKeyword(this.flxLine, "2408");
            this.hlpFile.SetHelpNavigator(this.flxLine, System.Windows.Forms.HelpNavigator.TopicId);
            this.flxLine.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxLine.Location = new System.Drawing.Point(6, 51);
            this.flxLine.Name = "flxLine";
            this.flxLine.Rows.Count = 9;
            this.flxLine.Rows.DefaultSize = 17;
            this.flxLine.Rows.Fixed = 0;
            this.flxLine.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.hlpFile.SetShowHelp(this.flxLine, true);
            this.flxLine.Size = new System.Drawing.Size(352, 122);
            this.flxLine.TabIndex = 21;
            this.flxLine.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxLine_BeforeSelChange);
            this.flxLine.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxLine_BeforeEdit);
            this.flxLine.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxLine_AfterEdit);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(6, 21);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(86, 13);
            this.lblType.TabIndex = 20;
            this.lblType.Text = "Calculation Type";
            // 
            // rbLinePlot
            // 
            this.rbLinePlot.AutoSize = true;
            this.rbLinePlot.Location = new System.Drawing.Point(238, 19);
            this.rbLinePlot.Name = "rbLinePlot";
            this.rbLinePlot.Size = new System.Drawing.Size(119, 17);
            this.rbLinePlot.TabIndex = 19;
            this.rbLinePlot.TabStop = true;
            this.rbLinePlot.Text = "Downwind Line Plot";
            this.rbLinePlot.UseVisualStyleBackColor = true;
            this.rbLinePlot.CheckedChanged += new System.EventHandler(this.rbLinePlot_CheckedChanged);
            // 
            // rbContourPlot
            // 
            this.rbContourPlot.AutoSize = true;
            this.rbContourPlot.Location = new System.Drawing.Point(112, 17);
            this.rbContourPlot.Name = "rbContourPlot";
            this.rbContourPlot.Size = new System.Drawing.Size(83, 17);
            this.rbContourPlot.TabIndex = 18;
            this.rbContourPlot.TabStop = true;
            this.rbContourPlot.Text = "Contour Plot";
            this.rbContourPlot.UseVisualStyleBackColor = true;
            this.rbContourPlot.CheckedChanged += new System.EventHandler(this.rbContourPlot_CheckedChanged);
            // 
            // flxContour
            // 
            this.flxContour.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxContour.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxContour.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxContour.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxContour.ColumnInfo = resources.GetString("flxContour.ColumnInfo");
            this.hlpFile.SetHelpKeyword(this.flxContour, "2407");
            this.hlpFile.SetHelpNavigator(this.flxContour, System.Windows.Forms.HelpNavigator.TopicId);
            this.flxContour.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxContour.Location = new System.Drawing.Point(6, 51);
            this.flxContour.Name = "flxContour";
            this.flxContour.Rows.Count = 12;
            this.flxContour.Rows.DefaultSize = 17;
            this.flxContour.Rows.Fixed = 0;
            this.flxContour.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.hlpFile.SetShowHelp(this.flxContour, true);
            this.flxContour.Size = new System.Drawing.Size(352, 172);
            this.flxContour.TabIndex = 17;
            this.flxContour.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxContour_BeforeSelChange);
            this.flxContour.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxContour_BeforeEdit);
            this.flxContour.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxContour_AfterEdit);
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.lblSource);
            this.grpSource.Controls.Add(this.rbFlaredFluid);
            this.grpSource.Controls.Add(this.rbCombustionGas);
            this.grpSource.Location = new System.Drawing.Point(4, 6);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new System.Drawing.Size(364, 47);
            this.grpSource.TabIndex = 17;
            this.grpSource.TabStop = false;
            this.grpSource.Text = "Source Type";
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(6, 22);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(83, 13);
            this.lblSource.TabIndex = 19;
            this.lblSource.Text = "Pollutant source";
            // 
            // rbFlaredFluid
            // 
            this.rbFlaredFluid.AutoSize = true;
            this.rbFlaredFluid.Location = new System.Drawing.Point(239, 20);
            this.rbFlaredFluid.Name = "rbFlaredFluid";
            this.rbFlaredFluid.Size = new System.Drawing.Size(120, 17);
            this.rbFlaredFluid.TabIndex = 18;
            this.rbFlaredFluid.TabStop = true;
            this.rbFlaredFluid.Text = "Unburnt Flared Fluid";
            this.rbFlaredFluid.UseVisualStyleBackColor = true;
            this.rbFlaredFluid.CheckedChanged += new System.EventHandler(this.rbFlaredFluid_CheckedChanged);
            // 
            // rbCombustionGas
            // 
            this.rbCombustionGas.AutoSize = true;
            this.rbCombustionGas.Location = new System.Drawing.Point(112, 19);
            this.rbCombustionGas.Name = "rbCombustionGas";
            this.rbCombustionGas.Size = new System.Drawing.Size(120, 17);
            this.rbCombustionGas.TabIndex = 17;
            this.rbCombustionGas.TabStop = true;
            this.rbCombustionGas.Text = "Combustion Product";
            this.rbCombustionGas.UseVisualStyleBackColor = true;
            this.rbCombustionGas.CheckedChanged += new System.EventHandler(this.rbCombustionGas_CheckedChanged);
            // 
            // tcpPollutant
            // 
            this.tcpPollutant.Controls.Add(this.grpPollutants);
            this.hlpFile.SetHelpKeyword(this.tcpPollutant, "2403");
            this.hlpFile.SetHelpNavigator(this.tcpPollutant, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpPollutant.Location = new System.Drawing.Point(4, 22);
            this.tcpPollutant.Name = "tcpPollutant";
            this.tcpPollutant.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpPollutant, true);
            this.tcpPollutant.Size = new System.Drawing.Size(372, 377);
            this.tcpPollutant.TabIndex = 1;
            this.tcpPollutant.Text = "Pollutant Data";
            this.tcpPollutant.UseVisualStyleBackColor = true;
            // 
            // grpPollutants
            // 
            this.grpPollutants.Controls.Add(this.lblPollutant);
            this.grpPollutants.Controls.Add(this.flxPollutant);
            this.grpPollutants.Location = new System.Drawing.Point(4, 4);
            this.grpPollutants.Name = "grpPollutants";
            this.grpPollutants.Size = new System.Drawing.Size(364, 346);
            this.grpPollutants.TabIndex = 19;
            this.grpPollutants.TabStop = false;
            this.grpPollutants.Text = "Pollutant Details";
            // 
            // lblPollutant
            // 
            this.lblPollutant.AutoSize = true;
            this.lblPollutant.Location = new System.Drawing.Point(8, 305);
            this.lblPollutant.Name = "lblPollutant";
            this.lblPollutant.Size = new System.Drawing.Size(247, 13);
            this.lblPollutant.TabIndex = 18;
            this.lblPollutant.Text = "Only one pollutant can be selected for Contour Plot";
            // 
            // flxPollutant
            // 
            this.flxPollutant.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPollutant.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxPollutant.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPollutant.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxPollutant.ColumnInfo = resources.GetString("flxPollutant.ColumnInfo");
            this.flxPollutant.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxPollutant.Location = new System.Drawing.Point(6, 23);
            this.flxPollutant.Name = "flxPollutant";
            this.flxPollutant.Rows.Count = 10;
            this.flxPollutant.Rows.DefaultSize = 17;
            this.flxPollutant.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPollutant.Size = new System.Drawing.Size(232, 268);
            this.flxPollutant.TabIndex = 17;
            this.flxPollutant.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPollutant_BeforeSelChange);
            this.flxPollutant.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPollutant_AfterEdit);
            // 
            // tcpResults
            // 
            this.tcpResults.Controls.Add(this.viContourPlot);
            this.tcpResults.Controls.Add(this.btnResultExport);
            this.tcpResults.Controls.Add(this.cbResultDisplay);
            this.tcpResults.Controls.Add(this.lblResultDisplay);
            this.tcpResults.Controls.Add(this.grpLinePlot);
            this.tcpResults.Controls.Add(this.grpLineTable);
            this.tcpResults.Controls.Add(this.vrtContourResults);
            this.hlpFile.SetHelpKeyword(this.tcpResults, "2404");
            this.hlpFile.SetHelpNavigator(this.tcpResults, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpResults.Location = new System.Drawing.Point(4, 22);
            this.tcpResults.Name = "tcpResults";
            this.hlpFile.SetShowHelp(this.tcpResults, true);
            this.tcpResults.Size = new System.Drawing.Size(372, 377);
            this.tcpResults.TabIndex = 2;
            this.tcpResults.Text = "Results";
            this.tcpResults.UseVisualStyleBackColor = true;
            // 
            // viContourPlot
            // 
            this.viContourPlot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.viContourPlot.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.viContourPlot.Description = null;
            this.viContourPlot.Location = new System.Drawing.Point(0, 36);
            this.viContourPlot.Name = "viContourPlot";
            this.viContourPlot.Size = new System.Drawing.Size(369, 330);
            this.viContourPlot.TabIndex = 11;
            // 
            // btnResultExport
            // 
            this.btnResultExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResultExport.Location = new System.Drawing.Point(220, 12);
            this.btnResultExport.Name = "btnResultExport";
            this.btnResultExport.Size = new System.Drawing.Size(144, 21);
            this.btnResultExport.TabIndex = 6;
            this.btnResultExport.Text = "Export";
            this.btnResultExport.UseVisualStyleBackColor = true;
            this.btnResultExport.Click += new System.EventHandler(this.btnResultExport_Click);
            // 
            // cbResultDisplay
            // 
            this.cbResultDisplay.AutoCompleteCustomSource.AddRange(new string[] {
            "Table",
            "Plot"});
            this.cbResultDisplay.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbResultDisplay.FormattingEnabled = true;
            this.cbResultDisplay.Items.AddRange(new object[] {
            "Table",
            "Plot"});
            this.cbResultDisplay.Location = new System.Drawing.Point(52, 12);
            this.cbResultDisplay.Name = "cbResultDisplay";
            this.cbResultDisplay.Size = new System.Drawing.Size(130, 21);
            this.cbResultDisplay.TabIndex = 5;
            this.cbResultDisplay.SelectedIndexChanged += new System.EventHandler(this.cbResultDisplay_SelectedIndexChanged);
            // 
            // lblResultDisplay
            // 
            this.lblResultDisplay.AutoSize = true;
            this.lblResultDisplay.Location = new System.Drawing.Point(4, 14);
            this.lblResultDisplay.Name = "lblResultDisplay";
            this.lblResultDisplay.Size = new System.Drawing.Size(41, 13);
            this.lblResultDisplay.TabIndex = 4;
            this.lblResultDisplay.Text = "Display";
            // 
            // grpLinePlot
            // 
            this.grpLinePlot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLinePlot.Controls.Add(this.ch2dLinePlot);
            this.grpLinePlot.Location = new System.Drawing.Point(0, 38);
            this.grpLinePlot.Name = "grpLinePlot";
            this.grpLinePlot.Size = new System.Drawing.Size(369, 336);
            this.grpLinePlot.TabIndex = 10;
            this.grpLinePlot.TabStop = false;
            this.grpLinePlot.Text = "Downwind Line Plot";
            // 
            // ch2dLinePlot
            // 
            this.ch2dLinePlot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ch2dLinePlot.BackColor = System.Drawing.Color.Transparent;
            this.ch2dLinePlot.Location = new System.Drawing.Point(10, 23);
            this.ch2dLinePlot.Name = "ch2dLinePlot";
            this.ch2dLinePlot.PropBag = resources.GetString("ch2dLinePlot.PropBag");
            this.ch2dLinePlot.Size = new System.Drawing.Size(350, 306);
            this.ch2dLinePlot.TabIndex = 0;
            // 
            // grpLineTable
            // 
            this.grpLineTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLineTable.Controls.Add(this.flxLineTable);
            this.grpLineTable.Location = new System.Drawing.Point(0, 38);
            this.grpLineTable.Name = "grpLineTable";
            this.grpLineTable.Size = new System.Drawing.Size(369, 336);
            this.grpLineTable.TabIndex = 9;
            this.grpLineTable.TabStop = false;
            this.grpLineTable.Text = "Downwind Line Results";
            // 
            // flxLineTable
            // 
            this.flxLineTable.AllowEditing = false;
            this.flxLineTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flxLineTable.BackColor = System.Drawing.Color.Transparent;
            this.flxLineTable.ColumnInfo = "10,0,1,0,0,85,Columns:";
            this.flxLineTable.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxLineTable.Location = new System.Drawing.Point(8, 20);
            this.flxLineTable.Name = "flxLineTable";
            this.flxLineTable.Rows.DefaultSize = 17;
            this.flxLineTable.Rows.Fixed = 0;
            this.flxLineTable.Rows.Frozen = 1;
            this.flxLineTable.Size = new System.Drawing.Size(353, 310);
            this.flxLineTable.StyleInfo = resources.GetString("flxLineTable.StyleInfo");
            this.flxLineTable.TabIndex = 4;
            // 
            // vrtContourResults
            // 
            this.vrtContourResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vrtContourResults.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.vrtContourResults.Location = new System.Drawing.Point(0, 38);
            this.vrtContourResults.Name = "vrtContourResults";
            this.vrtContourResults.Size = new System.Drawing.Size(369, 343);
            this.vrtContourResults.TabIndex = 7;
            // 
            // tcpOverlay
            // 
            this.tcpOverlay.Controls.Add(this.grpFileData);
            this.tcpOverlay.Controls.Add(this.grpFileType);
            this.hlpFile.SetHelpKeyword(this.tcpOverlay, "2405");
            this.hlpFile.SetHelpNavigator(this.tcpOverlay, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpOverlay.Location = new System.Drawing.Point(4, 22);
            this.tcpOverlay.Name = "tcpOverlay";
            this.tcpOverlay.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpOverlay, true);
            this.tcpOverlay.Size = new System.Drawing.Size(372, 377);
            this.tcpOverlay.TabIndex = 3;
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
            this.grpFileData.Controls.Add(this.flxOlayFileExtents);
            this.grpFileData.Controls.Add(this.chkShowOverlay);
            this.grpFileData.Controls.Add(this.btnResetOlayDetails);
            this.grpFileData.Controls.Add(this.rbFilePreview);
            this.grpFileData.Controls.Add(this.rbFileDetails);
            this.grpFileData.Location = new System.Drawing.Point(3, 77);
            this.grpFileData.Name = "grpFileData";
            this.grpFileData.Size = new System.Drawing.Size(367, 293);
            this.grpFileData.TabIndex = 21;
            this.grpFileData.TabStop = false;
            this.grpFileData.Text = "External File";
            // 
            // pbPreview
            // 
            this.pbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview.Location = new System.Drawing.Point(3, 39);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(360, 247);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbPreview.TabIndex = 30;
            this.pbPreview.TabStop = false;
            this.pbPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPreview_Paint);
            // 
            // btnSetupWizard
            // 
            this.btnSetupWizard.Location = new System.Drawing.Point(195, 234);
            this.btnSetupWizard.Name = "btnSetupWizard";
            this.btnSetupWizard.Size = new System.Drawing.Size(166, 24);
            this.btnSetupWizard.TabIndex = 29;
            this.btnSetupWizard.Text = "Overlay Setup Wizard";
            this.btnSetupWizard.UseVisualStyleBackColor = true;
            this.btnSetupWizard.Click += new System.EventHandler(this.btnSetupWizard_Click);
            // 
            // flxOlayFileExtents
            // 
            this.flxOlayFileExtents.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxOlayFileExtents.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxOlayFileExtents.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxOlayFileExtents.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxOlayFileExtents.ColumnInfo = resources.GetString("flxOlayFileExtents.ColumnInfo");
            this.flxOlayFileExtents.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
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
            // chkShowOverlay
            // 
            this.chkShowOverlay.AutoSize = true;
            this.chkShowOverlay.Checked = true;
            this.chkShowOverlay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowOverlay.Location = new System.Drawing.Point(7, 264);
            this.chkShowOverlay.Name = "chkShowOverlay";
            this.chkShowOverlay.Size = new System.Drawing.Size(92, 17);
            this.chkShowOverlay.TabIndex = 25;
            this.chkShowOverlay.Text = "Show Overlay";
            this.chkShowOverlay.UseVisualStyleBackColor = true;
            this.chkShowOverlay.CheckedChanged += new System.EventHandler(this.chkShowOverlay_CheckedChanged);
            // 
            // btnResetOlayDetails
            // 
            this.btnResetOlayDetails.Location = new System.Drawing.Point(6, 234);
            this.btnResetOlayDetails.Name = "btnResetOlayDetails";
            this.btnResetOlayDetails.Size = new System.Drawing.Size(169, 24);
            this.btnResetOlayDetails.TabIndex = 24;
            this.btnResetOlayDetails.Text = "Set Dimensions To Grid";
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
            // grpFileType
            // 
            this.grpFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFileType.Controls.Add(this.tbOverlayFile);
            this.grpFileType.Controls.Add(this.btnExternalFileBrowse);
            this.grpFileType.Location = new System.Drawing.Point(3, 2);
            this.grpFileType.Name = "grpFileType";
            this.grpFileType.Size = new System.Drawing.Size(367, 56);
            this.grpFileType.TabIndex = 20;
            this.grpFileType.TabStop = false;
            this.grpFileType.Text = "File Name";
            // 
            // tbOverlayFile
            // 
            this.tbOverlayFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.hlpFile.SetHelpKeyword(this.tcpGReport, "2406");
            this.hlpFile.SetHelpNavigator(this.tcpGReport, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpGReport.Location = new System.Drawing.Point(4, 22);
            this.tcpGReport.Name = "tcpGReport";
            this.tcpGReport.Padding = new System.Windows.Forms.Padding(3);
            this.hlpFile.SetShowHelp(this.tcpGReport, true);
            this.tcpGReport.Size = new System.Drawing.Size(372, 377);
            this.tcpGReport.TabIndex = 4;
            this.tcpGReport.Text = "Graphic Report";
            this.tcpGReport.UseVisualStyleBackColor = true;
            // 
            // btnExportPoints
            // 
            this.btnExportPoints.Location = new System.Drawing.Point(8, 211);
            this.btnExportPoints.Name = "btnExportPoints";
            this.btnExportPoints.Size = new System.Drawing.Size(135, 27);
            this.btnExportPoints.TabIndex = 24;
            this.btnExportPoints.Text = "Export Isopleth Points";
            this.btnExportPoints.UseVisualStyleBackColor = true;
            this.btnExportPoints.Click += new System.EventHandler(this.btnExportPoints_Click);
            // 
            // btnViewGraphicReport
            // 
            this.btnViewGraphicReport.Location = new System.Drawing.Point(231, 211);
            this.btnViewGraphicReport.Name = "btnViewGraphicReport";
            this.btnViewGraphicReport.Size = new System.Drawing.Size(135, 27);
            this.btnViewGraphicReport.TabIndex = 23;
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
            this.grpGReport.Location = new System.Drawing.Point(4, 6);
            this.grpGReport.Name = "grpGReport";
            this.grpGReport.Size = new System.Drawing.Size(364, 199);
            this.grpGReport.TabIndex = 22;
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
            this.flxGROptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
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
            this.tbLayoutFile.Leave += new System.EventHandler(this.tbLayoutFile_Leave);
            // 
            // flxGRData
            // 
            this.flxGRData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxGRData.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxGRData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxGRData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxGRData.ColumnInfo = resources.GetString("flxGRData.ColumnInfo");
            this.flxGRData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxGRData.Location = new System.Drawing.Point(4, 70);
            this.flxGRData.Name = "flxGRData";
            this.flxGRData.Rows.Count = 2;
            this.flxGRData.Rows.DefaultSize = 17;
            this.flxGRData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxGRData.Size = new System.Drawing.Size(321, 37);
            this.flxGRData.TabIndex = 14;
            this.flxGRData.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxGRData_BeforeSelChange);
            this.flxGRData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxGRData_BeforeEdit);
            this.flxGRData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxGRData_AfterEdit);
            // 
            // viewGDisp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 485);
            this.Controls.Add(this.tcDispersion);
            this.Controls.Add(this.chkIgnoreGDisp);
            this.Controls.Add(this.tbGDispStatus);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.tbGDispName);
            this.Controls.Add(this.lblGDispName);
            this.hlpFile.SetHelpKeyword(this, "2401");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(394, 500);
            this.Name = "viewGDisp";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Gaussian Dispersion";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewGDisp_FormClosing);
            this.Load += new System.EventHandler(this.viewGDisp_Load);
            this.Shown += new System.EventHandler(this.view_Shown);
            this.ResizeEnd += new System.EventHandler(this.viewGDisp_ResizeEnd);
            this.Resize += new System.EventHandler(this.viewGDisp_Resize);
            this.tcDispersion.ResumeLayout(false);
            this.tcpPlanData.ResumeLayout(false);
            this.grpDetails.ResumeLayout(false);
            this.grpDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxLine)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flxContour)).EndInit();
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            this.tcpPollutant.ResumeLayout(false);
            this.grpPollutants.ResumeLayout(false);
            this.grpPollutants.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPollutant)).EndInit();
            this.tcpResults.ResumeLayout(false);
            this.tcpResults.PerformLayout();
            this.grpLinePlot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ch2dLinePlot)).EndInit();
            this.grpLineTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxLineTable)).EndInit();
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
		#endregion
	}	//	viewGDisp
}	//	Flaresim
