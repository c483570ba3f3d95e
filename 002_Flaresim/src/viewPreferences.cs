/*
 * Shows an fswPreferences object in a tabbed form and lets the user edit it: unit sets, default
 * files and options, plot appearance for each plot type, and sterile area limits. On load each
 * tab's grids are labelled once by an Initialise_ method. Then UpdateReferences and UpdateData
 * refill only the tab that is currently selected, and changing tabs repeats that pair. Most edit
 * handlers write the changed cell straight into the preferences object, or into the plot options
 * of the chosen plot type, and then redraw their section from that object, so the object stays the
 * source of truth. The _inupdate flag is raised while controls are being filled so that change
 * events from that filling are ignored, and closing the form calls CloseView on the preferences
 * object.
 */
namespace Flaresim
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;
    using System.Xml.Schema;
    using System.Windows.Forms;
    using System.IO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using C1.Win.C1FlexGrid;
    using C1.Win.C1Chart;
    using Flaresim.ErrorHandling;
    /// <summary>
    /// Viewer Class for Preferences Object
    /// </summary>
    public class viewPreferences : Form
    {
        /// <summary>
        /// Set to true by UpdateData and UpdateData_PlotDetails while they fill controls.
        /// lstUnitSets_SelectedIndexChanged and cbFillContours_CheckedChanged return early while it
        /// is set, so a refresh never writes the values it is showing back into the preferences.
        /// </summary>
        private bool _inupdate;
        #region Local Class and Variables

        /// <summary>
        ///  local instance of the unit which is defining plot and contour preferences of selected plot type
        /// </summary>
        private fswPreferences _prefObj;
        private System.ComponentModel.IContainer components;
        private TabControl tcPreferences;
        private TabPage tcpUnits;
        private GroupBox grpUnitSet;
        private TextBox tbUnitSetName;
        private Label lblUSName;
        private Button btnRemove;
        private Button btnClone;
        private ListBox lstUnitSets;
        private GroupBox grpUnitSelect;
        private Label lblV2;
        private TextBox tbSUConstant;
        private TextBox tbSUMultiplier;
        private C1FlexGrid flxUnitSelect;
        private Label lblV3;
        private Button btnAccept;
        private Button btnDelete;
        private Button btnAdd;
        private Label lblCUSymbol;
        private TabPage tcpFiles;
        private Button btnBrowse;
        private GroupBox grpOptions;
        private GroupBox grpFileLocations;
        private C1FlexGrid flxFiles;
        private TabPage tcpPlots;
        private C1FlexGrid flxOptions;
        private Button btnEdit;
        private Button btnCancel;
        private Label lblSUSymbol;
        /// <summary>
        /// Dropdown list text of the units for the quantity in the selected unit row. It is
        /// captured in UpdateData_UnitValue and handed to column 1's editor in
        /// flxUnitSelect_BeforeEdit.
        /// </summary>
        private string _unitText;
        /// <summary>
        /// The unit shown in the conversion panel: either the selected quantity's interface unit or
        /// a new unit built by btnAdd_Click. btnAccept_Click writes the typed factor and offset
        /// into it, and btnDelete_Click removes it.
        /// </summary>
        private unit _curUnit;
        /// <summary>
        /// Row of flxUnitSelect last loaded into the conversion panel. Its column 0 name is the key
        /// that Accept and Delete pass to the active unit set.
        /// </summary>
        int _curRow;
        private TabControl tcPlotCustomise;
        private TabPage tcpDetails;
        private GroupBox grpDetails;
        private Label lblColour;
        private C1FlexGrid flxDetails;
        private TabPage tcpContour;
        private GroupBox grpContour;
        private C1FlexGrid flxContourProps;
        private TabPage tcpText;
        private GroupBox grpPlotText;
        private Label lblClickSample;
        private C1FlexGrid flxPlotText;
        /// <summary>
        /// One unit dropdown list per plot type, indexed like cbPlotType. The entry for the current
        /// type becomes the editor list of the unit cell (row 1, column 0) in flxContourProps.
        /// </summary>
        private string[] _plotText;
        private Label lblPlotType;
        private ComboBox cbPlotType;
        /// <summary>
        /// Contour array of _curOpts, reloaded by UpdateData_Plots. Grid rows 2 to 11 of
        /// flxContourProps map to indices 0 to 9, so row r edits _conSet[r - 2].
        /// </summary>
        private fswIsoPlotOptions.isoContour[] _conSet;
        /// <summary>
        /// Index of the selected plot type. It picks the _plotText entry used for the contour unit
        /// dropdown.
        /// </summary>
        private int _curIso;
        /// <summary>
        /// Plot options of the plot type chosen in cbPlotType. Every edit on the Dimensions,
        /// Details, Contour and Text sub-tabs is written into this object.
        /// </summary>
        private fswIsoPlotOptions _curOpts;
        /// <summary>
        /// A single colour picker created in Initialise_Plots and reused by both colour
        /// double-click handlers. Its SelectedColor is set before each ShowDialog.
        /// </summary>
        private Flaresim.FlaresimImage.viewColorPicker _colorDlg;
        private Label lblDCColour;
        private Button btnRead;
        private Button btnSave;
        private HelpProvider hlpFile;
        private Button btnUpdateExisting;
        private TabPage tcpSALimits;
        private GroupBox grpSALimits;
        private C1FlexGrid flxSALimits;
        private Button btnUpdateStackSA;
        private CheckBox cbFillContours;
        private TextBox tbFillTransparency;
        private Label lblFillTransparency;
        private GroupBox grpPlotSize;
        private TabPage tcpDims;
        private C1FlexGrid flxPlotSize;
        private GroupBox grpPlotDims;
        private C1FlexGrid flxPlotDims;
        private TextBox tbLegendCols;
        private Label lblLegendCols;
        private Label lblDimensionsMM;

        #endregion

        #region Public Methods

        /// <summary>
        /// Main view constructor
        /// </summary>
        /// <param name="PrefObj">Prefernces Object to be viewed</param>
        public viewPreferences(fswPreferences PrefObj)
        {
            // InitializeComponent must run first because it creates hlpFile and all the grids that
            // the later lines and the Load handler use.
            InitializeComponent();
            _inupdate = false;
            _prefObj = PrefObj;
            // The form-level help topic set here is later replaced per tab by UpdateData.
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1220");
        }

        /// <summary>
        /// Load order matters. _plotText must exist before Initialise_Plots fills it, and every
        /// grid must be labelled before UpdateData writes values into rows it expects to exist.
        /// </summary>
        private void viewPreferences_Load(object sender, EventArgs e)
        {
            // Eight entries, one per plot type, filled in Initialise_Plots.
            _plotText = new string[8];
            // Row 0, columns 0 to 2, of the unit grid get the header style.
            CellRange cr = flxUnitSelect.GetCellRange(0, 0, 0, 2);
            cr.Style = grids.HeaderStyle;
            // Each Initialise_ call lays out the fixed text of one tab whether or not that tab is
            // visible. Only the data refresh below is limited to the selected tab.
            Initialise_Units();
            Initialise_Files();
            Initialise_Plots();
            Initialise_SALimits();
            // On first load the Units tab is selected, so this fills the unit set list and then
            // the unit grid.
            UpdateReferences();
            UpdateData();
        }

        #endregion

        #region Private Methods

        #region Unit Tab
        /// <summary>
        /// Resizes the unit grid to one header row plus one row per item of the active unit set,
        /// then writes each item's quantity menu name into column 0. Those names are the keys that
        /// later handlers use to find the quantity again, through GetQtyMenuName or by passing them
        /// to the unit set.
        /// </summary>
        private void Initialise_Units()
        {
            grids.UpdateSize(flxUnitSelect, 8, true);

            // The extra row is the header. This replaces the 24 rows set at design time.
            flxUnitSelect.Rows.Count = _prefObj.ActiveUnitSet.Count + 1;
            int i = 1;
            foreach (unitSet.unitItem row in _prefObj.ActiveUnitSet)
            {
                quantity q = fswFlaresim.UnitMgr.GetQuantity(row.ID);
                flxUnitSelect[i, 0] = q.MenuName;
                i++;
            }
            // Starts on column 1 of the first data row, because BeforeSelChange refuses any
            // selection that touches column 0.
            flxUnitSelect.Select(1, 1);
        }

        /// <summary>
        /// Cancelling any new range that contains column 0 keeps the quantity names from being
        /// selected or edited. A drag from column 1 into column 0 is refused as well.
        /// </summary>
        private void flxUnitSelect_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange cr = e.NewRange;
            if (cr.ContainsCol(0))
                e.Cancel = true;
        }

        /// <summary>
        /// Every accepted selection change reloads the conversion panel for the row now selected.
        /// </summary>
        private void flxUnitSelect_AfterSelChange(object sender, RangeEventArgs e)
        {
            // update unit values
            UpdateData_UnitValue();
        }

        private void flxUnitSelect_BeforeEdit(object sender, RowColEventArgs e)
        {
            
            //if Default Unit then cancel
            if ((this.tbUnitSetName.Text == "Default SI") || (this.tbUnitSetName.Text == "Default Field"))
            {
                // The two built-in sets are recognised only by the text in the name box. Edits to
                // their symbol or format cells are cancelled before an editor opens.
                e.Cancel = true;
                return;
            }

            // The unit list depends on the row, so it is assigned just before each edit. It relies
            // on AfterSelChange having already loaded _unitText for this row.
            if (e.Col == 1)
                this.flxUnitSelect.Cols[1].ComboList = _unitText;
        }

        private void flxUnitSelect_AfterEdit(object sender, RowColEventArgs e)
        {
            //check input enetered
            
            try
            {
                fswFlaresim.LastFocus = (Control)this.flxUnitSelect;
                // If ValidateUserInput returns false, UpdateData_Units rewrites the whole grid
                // from the active set, which drops the rejected text.
                if (!generics.ValidateUserInput((string)flxUnitSelect[e.Row, e.Col], "#%/()'\"", 30))
                {
                    UpdateData_Units();
                    return;
                }

                //validate change - if error then error handler should take control
                if (e.Col == 1)
                {
                    // Column 1 applies the chosen unit symbol to the quantity named in column 0.
                    // The refill that follows shows whatever the set accepted.
                    _prefObj.ActiveUnitSet.ApplyUnitItem((string)flxUnitSelect[e.Row, 0], (string)flxUnitSelect[e.Row, 1]);
                    UpdateData_Units();

                }
                else if (e.Col == 2)
                {
                    // Column 2 holds the display format string for the quantity.
                    _prefObj.ActiveUnitSet.SetItemFormat((string)flxUnitSelect[e.Row, 0],
                        (string)flxUnitSelect[e.Row, 2]);
                    UpdateData_Units();
                }
            }
            catch (Exception ex)
            {
                // The original exception is wrapped with the handler name as context and rethrown.
                throw new fsexFlaresimException("flxUnitSelect_AfterEdit:", ex);
            }
        }

        private void lstUnitSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // UpdateData_Units sets lstUnitSets.SelectedItem itself, so this guard stops that
            // refill from looping back into another UpdateData.
            if (_inupdate)
                return;

            // This is a reference comparison. Clicking the set that is already active does
            // nothing, and any other set becomes active and the current tab is refilled.
            if (this.lstUnitSets.SelectedItem != this._prefObj.ActiveUnitSet)
            {
                this._prefObj.ActiveUnitSet = (unitSet)lstUnitSets.SelectedItem;
                UpdateData();
            }
        }

        private void tbUnitSetName_Leave(object sender, EventArgs e)
        {
            //check input enetered
            if (!generics.ValidateUserInput(tbUnitSetName.Text, "@()", 150))
            {
                // A name that fails validation is replaced by the active set's current name, and
                // nothing is renamed.
                tbUnitSetName.Text = _prefObj.ActiveUnitSet.Name;
                return;
            }

            //validate change - if error then error handler should take control
            _prefObj.RenameActiveUnitSet(tbUnitSetName.Text);
            // The list is rebuilt so the new name shows, then the tab data is refreshed.
            UpdateReferences();
            UpdateData();

        }

        private void btnClone_Click(object sender, EventArgs e)
        {
            // Cloning and deleting are delegated to the preferences object, which receives the
            // active set.
            _prefObj.CloneUnitSet(_prefObj.ActiveUnitSet);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            _prefObj.DeleteUnitSet(_prefObj.ActiveUnitSet);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Switches the conversion panel into edit mode. The multiplier and constant boxes are
            // enabled and coloured as user input. Edit and Delete are hidden, and Accept and
            // Cancel, which sit at almost the same positions, are shown.
            lblSUSymbol.ForeColor = globals.TextColor.UserDefined;
            tbSUMultiplier.Enabled = true;
            tbSUConstant.Enabled = true;
            tbSUMultiplier.ForeColor = globals.TextColor.UserDefined;
            tbSUConstant.ForeColor = globals.TextColor.UserDefined;
            btnEdit.Visible = false;
            btnDelete.Visible = false;
            btnCancel.Visible = true;
            btnAccept.Visible = true;
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Parses the multiplier and constant, stores them in _curUnit as Factor and OffSet,
            // and applies the unit to the quantity of _curRow. Any exception from parsing or
            // applying is caught and ignored, so the panel stays in edit mode with the typed text.
            try
            {
                //validate change - if error then error handler should take control
                double m = generics.ExtendedExtractDbl(tbSUMultiplier.Text);
                _curUnit.Factor = m;
                _curUnit.OffSet = generics.ExtendedExtractDbl(tbSUConstant.Text);
                _prefObj.ActiveUnitSet.ApplyUnitItem((string)(flxUnitSelect[_curRow, 0]), _curUnit);
                UpdateData_Units();
            }
            catch (Exception)
            {
            }

        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Asks for a name, then builds a unit from that answer and the numbers 1.0 and 0.0 and
            // loads it into the panel. The new unit reaches the set only when btnAccept_Click
            // passes _curUnit to ApplyUnitItem.
            viewQuestion newunit = new viewQuestion("New Unit", "Enter Name of New Unit");
            if (newunit.ShowDialog() == DialogResult.OK)
            {
                _curUnit = new unit(newunit.Answer, newunit.Answer, 1.0, 0.0, true);
                lblSUSymbol.Text = _curUnit.Symbol;
                tbSUMultiplier.Text = generics.ExtendedFormatDbl(_curUnit.Factor, "G6");
                tbSUConstant.Text = generics.ExtendedFormatDbl(_curUnit.OffSet, "G6");
                // Reuses the Edit handler to enter edit mode.
                btnEdit_Click(sender, e);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Removes _curUnit from the quantity in column 0 of _curRow. The button is enabled
            // only for user-added units, as UpdateData_UnitValue sets it.
            _prefObj.ActiveUnitSet.DeleteUnitItem((string)flxUnitSelect[_curRow, 0], _curUnit);
            UpdateData_Units();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Refilling from the set reloads _curUnit from the selected quantity and resets the
            // buttons. Typed values and any unit built by Add are discarded.
            UpdateData_Units();
        }

        /// <summary>
        /// Fills the conversion panel from the quantity in the top row of the selection. It reads
        /// left to right as the calculation unit symbol, "=", the multiplier, "x V +", the
        /// constant, and then the interface unit symbol. Factor and offset are shown with the G6
        /// format.
        /// </summary>
        private void UpdateData_UnitValue()
        {
            _curRow = flxUnitSelect.Selection.r1;
            quantity q = fswFlaresim.UnitMgr.GetQtyMenuName((string)flxUnitSelect[_curRow, 0]);

            // A name with no quantity, such as an empty cell, leaves the panel and _curUnit
            // unchanged.
            if (q == null)
                return;

            _curUnit = q.InterfaceUnit;
            _unitText = q.FlexGridText;
            lblSUSymbol.Text = q.InterfaceUnit.Symbol;
            tbSUMultiplier.Text = generics.ExtendedFormatDbl(q.InterfaceUnitFactor, "G6");
            tbSUConstant.Text = generics.ExtendedFormatDbl(q.InterfaceUnitOffset, "G6");
            lblCUSymbol.Text = q.CalculationUnit.Symbol;

            // The boxes start disabled on every reload. For sets other than the two defaults,
            // UpdateData_Units enables them again straight after this call.
            tbSUMultiplier.Enabled = false;
            tbSUConstant.Enabled = false;
            tbSUMultiplier.ForeColor = globals.TextColor.Calculated;
            tbSUConstant.ForeColor = globals.TextColor.Calculated;

            // if not user unit then delete update etc not required
            if (!q.InterfaceUnit.UserAdded)
            {
                // For built-in units, Edit and Delete stay visible but disabled. For user-added
                // units, both are enabled. Accept and Cancel are hidden in both cases.
                this.lblSUSymbol.ForeColor = globals.TextColor.FixInput;
                this.btnDelete.Visible = true;
                this.btnDelete.Enabled = false;
                this.btnEdit.Visible = true;
                this.btnAccept.Visible = false;
                this.btnCancel.Visible = false;
                this.btnEdit.Enabled = false;
            }
            else
            {
                this.lblSUSymbol.ForeColor = globals.TextColor.UserDefined;
                this.btnDelete.Visible = true;
                this.btnDelete.Enabled = true;
                this.btnEdit.Visible = true;
                this.btnAccept.Visible = false;
                this.btnCancel.Visible = false;
                this.btnEdit.Enabled = true;
            }
        }

        /// <summary>
        /// Refreshes the Units tab from the active set. It writes symbols and formats by walking
        /// the set in the same order as Initialise_Units, so it assumes the set still has the
        /// number of items the grid was sized for. It then reloads the conversion panel and applies
        /// the lock rules for the default sets.
        /// </summary>
        private void UpdateData_Units()
        {
            // This fires lstUnitSets_SelectedIndexChanged, but the handler's comparison finds the
            // active set already selected, so no loop follows even when _inupdate is false.
            lstUnitSets.SelectedItem = _prefObj.ActiveUnitSet;
            tbUnitSetName.Text = _prefObj.ActiveUnitSet.Name;
            int i = 1;
            foreach (unitSet.unitItem row in _prefObj.ActiveUnitSet)
            {
                flxUnitSelect[i, 1] = row.Symbol;
                flxUnitSelect[i, 2] = row.Format;
                i++;
            }

            // The panel is filled before the lock rules below, which then override its enabled
            // state for the two boxes.
            UpdateData_UnitValue();

            // update based on whether the unit set can be updated
            // no update allowed if default set
            if (tbUnitSetName.Text == "Default SI" || tbUnitSetName.Text == "Default Field")
            {
                // A default set is read-only here. Rename, Remove and Add are disabled, and every
                // symbol and format cell gets the fixed-input style.
                tbUnitSetName.Enabled = false;
                btnRemove.Enabled = false;
                tbUnitSetName.ForeColor = globals.TextColor.FixInput;
                tbSUMultiplier.Enabled = false;
                tbSUConstant.Enabled = false;
                // The range is rows 1 to the last row, columns 1 and 2, which covers every value
                // cell of the grid.
                CellRange cr = flxUnitSelect.GetCellRange(1, 1, (flxUnitSelect.Rows.Count - 1), 2);
                cr.Style = grids.ValueStyle(globals.StatusEnum.dnsFixInput);
                btnAdd.Enabled = false;
            }
            else
            {
                tbUnitSetName.Enabled = true;
                btnRemove.Enabled = true;
                tbUnitSetName.ForeColor = globals.TextColor.UserDefined;
                tbSUMultiplier.Enabled = true;
                tbSUConstant.Enabled = true;
                CellRange cr = flxUnitSelect.GetCellRange(1, 1, (flxUnitSelect.Rows.Count - 1), 2);
                cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
                btnAdd.Enabled = true;
            }
        }

        #endregion
        #region Files Tab
        /// <summary>
        /// Writes the fixed row labels of the two Files-tab grids. The row numbers used here are
        /// the same ones that flxFiles_AfterEdit, btnBrowse_Click, flxOptions_AfterEdit and
        /// UpdateData_Files switch on, so a new row needs a matching case in each of them.
        /// </summary>
        private void Initialise_Files()
        {
            grids.UpdateRowSize(flxFiles);
            grids.UpdateColSize(flxFiles);

            CellRange cr = flxFiles.GetCellRange(0, 0, 0, 1);
            cr.Style = grids.HeaderStyle;
            flxFiles[1, 0] = "Units File";
            flxFiles[2, 0] = "Component Library";
            flxFiles[3, 0] = "Report Layout";
            flxFiles[4, 0] = "Graphic Report Layout";
            flxFiles[5, 0] = "Wizard Help File";
            flxFiles[6, 0] = "Error Log";
            flxFiles[7, 0] = "Pipe Schedules";
            flxFiles[8, 0] = "Noise Curves";
            flxFiles[9, 0] = "DP Curves";
            flxFiles[10, 0] = "Drum Report Layout";
            flxFiles[11, 0] = "Seal Report Layout";

            // The options grid has eight checkbox rows below its header, matching the nine rows
            // set at design time.
            grids.UpdateSize(flxOptions, false);

            cr = flxOptions.GetCellRange(0, 0, 0, 1);
            cr.Style = grids.HeaderStyle;
            flxOptions[1, 0] = "Use Setup Wizard for New Cases";
            flxOptions[2, 0] = "Use Specified Formats for Displayed Values";
            flxOptions[3, 0] = "Use US Number formats";
            flxOptions[4, 0] = "Log Errors to File";
            flxOptions[5, 0] = "Maximise View For Newly Opened Cases";
            flxOptions[6, 0] = "Remember Graphic Printer Selection";
            flxOptions[7, 0] = "Save Isopleth Point Data";
            flxOptions[8, 0] = "Check For Updates";
        }

        /// <summary>
        /// As in the unit grid, any range touching the label column is refused.
        /// </summary>
        private void flxFiles_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange cr = e.NewRange;
            if (cr.ContainsCol(0))
                e.Cancel = true;
        }

        private void flxFiles_AfterEdit(object sender, RowColEventArgs e)
        {

            try
            {
                fswFlaresim.LastFocus = (Control)this.flxFiles;
                // Only column 1, the path column, is written back. Text that fails the
                // 150-character validation is replaced by the stored paths.
                if (e.Col == 1)
                {
                    if (!generics.ValidateUserInput(flxFiles[e.Row, e.Col].ToString(), "", 150))
                    {
                        UpdateData_Files();
                        return;
                    }

                    // Row n maps to the preferences property labelled in row n by
                    // Initialise_Files.
                    switch (e.Row)
                    {
                        case 1:
                            _prefObj.UnitsFile = flxFiles[1, 1].ToString();
                            break;
                        case 2:
                            _prefObj.ComponentsFile = flxFiles[2, 1].ToString();
                            break;
                        case 3:
                            _prefObj.ReportLayout = flxFiles[3, 1].ToString();
                            break;
                        case 4:
                            _prefObj.GraphLayout = flxFiles[4, 1].ToString();
                            break;
                        case 5:
                            _prefObj.WizardHelpFile = flxFiles[5, 1].ToString();
                            break;
                        case 6:
                            _prefObj.LogFile = flxFiles[6, 1].ToString();
                            break;
                        case 7:
                            _prefObj.PipeSchedules = flxFiles[7, 1].ToString();
                            break;
                        case 8:
                            _prefObj.NoiseCurves = flxFiles[8, 1].ToString();
                            break;
                        case 9:
                            _prefObj.DPCurves = flxFiles[9, 1].ToString();
                            break;
                        case 10:
                            _prefObj.DrumLayout = flxFiles[10, 1].ToString();
                            break;
                        case 11:
                            _prefObj.SealLayout = flxFiles[11, 1].ToString();
                            break;
                        case 12:
                            _prefObj.CalbeBexFile = flxFiles[12, 1].ToString();
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxFiles_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Selections in the label column are refused so only the checkbox column can change.
        /// </summary>
        private void flxOptions_BeforeSelChange(object sender, RangeEventArgs e)
        {

            CellRange cr = e.NewRange;

            if (cr.ContainsCol(0))
                e.Cancel = true;
        }

        private void flxOptions_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = (Control)this.flxOptions;
                // Column 1 cells hold booleans, so each value is cast to bool and stored in the
                // property of that row.
                if (e.Col == 1)
                    switch (e.Row)
                    {
                        case 1:
                            _prefObj.UseWizard = (bool)flxOptions[1, 1];
                            break;
                        case 2:
                            _prefObj.UseFormat = (bool)flxOptions[2, 1];
                            break;
                        case 3:
                            _prefObj.USScreenFormat = (bool)flxOptions[3, 1];
                            break;
                        case 4:
                            _prefObj.UseErrorLog = (bool)flxOptions[4, 1];
                            break;
                        case 5:
                            _prefObj.NewCaseMax = (bool)flxOptions[5, 1];
                            break;
                        case 6:
                            _prefObj.RecallGraphicPrinter = (bool)flxOptions[6, 1];
                            break;
                        case 7:
                            _prefObj.SaveIsoplethData = (bool)flxOptions[7, 1];
                            break;
                        case 8:
                            _prefObj.CheckForUpdates = (bool)flxOptions[8, 1];
                            break;
                    }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxOptions_AfterEdit:", ex);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Configure open file dialog box
            OpenFileDialog dlg = new OpenFileDialog();
            // The dialog opens in the application folder plus globals.FSWAppFolder.
            // RestoreDirectory puts the working directory back after it closes.
            dlg.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
            dlg.RestoreDirectory = true;

            // get file type to search for based on the selected row

            int i = flxFiles.Selection.r1;
            // The selected row picks the dialog title, the extension filter and the starting file
            // name. A row without a case keeps the dialog's defaults.
            switch (i)
            {
                case 1:
                    dlg.Title = "Select Units File";
                    dlg.Filter = "Unit files (*.xml)|*.xml";
                    dlg.FileName = _prefObj.UnitsFile;
                    break;
                case 2:
                    dlg.Title = "Select Components File";
                    dlg.Filter = "Component Library (*.xml)|*.xml";
                    dlg.FileName = _prefObj.ComponentsFile;
                    break;
                case 3:
                    dlg.Title = "Select Report Layout File";
                    dlg.Filter = "Report Layout (*.xsl)|*.xsl";
                    dlg.FileName = _prefObj.ReportLayout;
                    break;
                case 4:
                    dlg.Title = "Select Graphic Report Layout File";
                    dlg.Filter = "Graphic Report Layout Files (*.lay)|*.lay";
                    dlg.FileName = _prefObj.GraphLayout;
                    break;
                case 5:
                    dlg.Title = "Select Wizard Help File";
                    dlg.Filter = "Wizard Help Files (*.xml)|*.xml";
                    dlg.FileName = _prefObj.WizardHelpFile;
                    break;
                case 6:
                    dlg.Title = "Select Log File";
                    dlg.Filter = "Error Log Files (*.log)|*.log";
                    dlg.FileName = _prefObj.LogFile;
                    break;
                case 7:
                    dlg.Title = "Select Pipe Schedules";
                    dlg.Filter = "Pipes Schedules(*.xml)|*.xml";
                    dlg.FileName = _prefObj.PipeSchedules;
                    break;
                case 8:
                    dlg.Title = "Select Noise Curves";
                    dlg.Filter = "Noise Curves(*.xml)|*.xml";
                    dlg.FileName = _prefObj.NoiseCurves;
                    break;
                case 9:
                    dlg.Title = "Select DP Curves";
                    dlg.Filter = "DP Curves(*.xml)|*.xml";
                    dlg.FileName = _prefObj.DPCurves;
                    break;
                case 10:
                    dlg.Title = "Select KO Drum Report Layout";
                    dlg.Filter = "KO Drum Report Layout Files(*.dly)|*.dly";
                    dlg.FileName = _prefObj.DrumLayout;
                    break;
                case 11:
                    dlg.Title = "Select Seal Drum Report Layout";
                    dlg.Filter = "Seal Drum Report Layout Files(*.sly)|*.sly";
                    dlg.FileName = _prefObj.SealLayout;
                    break;
            }
            // Show open file dialog box
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // On OK the path goes into the grid cell and into the same property the row edits.
                flxFiles[i, 1] = dlg.FileName;
                switch (i)
                {
                    case 1:
                        _prefObj.UnitsFile = dlg.FileName;
                        break;
                    case 2:
                        _prefObj.ComponentsFile = dlg.FileName;
                        break;
                    case 3:
                        _prefObj.ReportLayout = dlg.FileName;
                        break;
                    case 4:
                        _prefObj.GraphLayout = dlg.FileName;
                        break;
                    case 5:
                        _prefObj.WizardHelpFile = dlg.FileName;
                        break;
                    case 6:
                        _prefObj.LogFile = dlg.FileName;
                        break;
                    case 7:
                        _prefObj.PipeSchedules = dlg.FileName;
                        break;
                    case 8:
                        _prefObj.NoiseCurves = dlg.FileName;
                        break;
                    case 9:
                        _prefObj.DPCurves = dlg.FileName;
                        break;
                    case 10:
                        _prefObj.DrumLayout = dlg.FileName;
                        break;
                    case 11:
                        _prefObj.SealLayout = dlg.FileName;
                        break;
                    case 12:
                        _prefObj.CalbeBexFile = dlg.FileName;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the stored paths into column 1 of the file grid and the eight option flags into
        /// the checkbox column of the options grid.
        /// </summary>
        private void UpdateData_Files()
        {
            flxFiles[1, 1] = _prefObj.UnitsFile;
            flxFiles[2, 1] = _prefObj.ComponentsFile;
            flxFiles[3, 1] = _prefObj.ReportLayout;
            flxFiles[4, 1] = _prefObj.GraphLayout;
            flxFiles[5, 1] = _prefObj.WizardHelpFile;
            flxFiles[6, 1] = _prefObj.LogFile;
            flxFiles[7, 1] = _prefObj.PipeSchedules;
            flxFiles[8, 1] = _prefObj.NoiseCurves;
            flxFiles[9, 1] = _prefObj.DPCurves;
            flxFiles[10, 1] = _prefObj.DrumLayout;
            flxFiles[11, 1] = _prefObj.SealLayout;
            CellRange cr = flxFiles.GetCellRange(1, 1, 10, 1);
            cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);

            flxOptions[1, 1] = _prefObj.UseWizard;
            flxOptions[2, 1] = _prefObj.UseFormat;
            flxOptions[3, 1] = _prefObj.USScreenFormat;
            flxOptions[4, 1] = _prefObj.UseErrorLog;
            flxOptions[5, 1] = _prefObj.NewCaseMax;
            flxOptions[6, 1] = _prefObj.RecallGraphicPrinter;
            flxOptions[7, 1] = _prefObj.SaveIsoplethData;
            flxOptions[8, 1] = _prefObj.CheckForUpdates;
        }

        #endregion

        #region Plot Tab

        /// <summary>
        /// Creates the colour picker, writes the fixed labels of the plot grids, and fills
        /// _plotText in the same order as the items of cbPlotType.
        /// </summary>
        private void Initialise_Plots()
        {
            _colorDlg = new Flaresim.FlaresimImage.viewColorPicker();

            grids.UpdateSize(flxPlotSize, false);

            CellRange cr = flxPlotSize.GetCellRange(0, 0, 0, 2);
            cr.Style = grids.HeaderStyle;
            // The single data row holds the export width in column 1 and the height in column 2.
            flxPlotSize[1, 0] = "Plot Dimensions mm";

            grids.UpdateSize(flxPlotDims, false);

            cr = flxPlotDims.GetCellRange(0, 0, 0, 2);
            cr.Style = grids.HeaderStyle;
            // Column 1 holds X and column 2 holds Y for each corner. Rows 1 and 2 describe the
            // plot area, and rows 3 and 4 the legend area.
            flxPlotDims[1, 0] = "Plot Bottom Left";
            flxPlotDims[2, 0] = "Plot Top Right";
            flxPlotDims[3, 0] = "Legend Bottom Left";
            flxPlotDims[4, 0] = "Legend Top Right";

            grids.UpdateSize(flxDetails, false);

            cr = flxDetails.GetCellRange(0, 0, 0, 4);
            cr.Style = grids.HeaderStyle;
            flxDetails[1, 0] = "Grid";
            flxDetails[2, 0] = "Flame";
            flxDetails[3, 0] = "Stack";
            flxDetails[4, 0] = "Tip";
            flxDetails[5, 0] = "Shield";
            flxDetails[6, 0] = "Legend Thickness";
            // Column 3 holds captions that say what the number in column 4 means. BeforeSelChange
            // keeps column 3 from being selected.
            flxDetails[1, 3] = "No. Lines";
            flxDetails[2, 3] = "Thickness";
            flxDetails[3, 3] = "Thickness";
            flxDetails[4, 3] = "Thickness";
            flxDetails[5, 3] = "Thickness";
            flxDetails[6, 3] = "Thickness";

            grids.UpdateSize(flxContourProps, false);

            // Both row 0 and row 1 get the header style. Row 1, column 0, still holds the editable
            // unit of the contour values.
            cr = flxContourProps.GetCellRange(0, 0, 1, 4);
            cr.Style = grids.HeaderStyle;

            grids.UpdateSize(flxPlotText, false);

            cr = flxPlotText.GetCellRange(0, 0, 0, 3);
            cr.Style = grids.HeaderStyle;
            flxPlotText[1, 0] = "Title";
            flxPlotText[2, 0] = "Description";
            flxPlotText[3, 0] = "Scale";
            flxPlotText[4, 0] = "X-Axis";
            flxPlotText[5, 0] = "Y-Axis";
            flxPlotText[6, 0] = "Legend Data";
            flxPlotText[7, 0] = "Legend Description";

            // Each entry is the unit dropdown text of the quantity for that plot type's contours,
            // read once when the form loads.
            _plotText[0] = fswFlaresim.UnitMgr.Radiation.FlexGridText;
            _plotText[1] = fswFlaresim.UnitMgr.Noise.FlexGridText;
            _plotText[2] = fswFlaresim.UnitMgr.Temperature.FlexGridText;
            _plotText[3] = fswFlaresim.UnitMgr.MoleFraction.FlexGridText;
            _plotText[4] = fswFlaresim.UnitMgr.MassConc.FlexGridText;
            _plotText[5] = fswFlaresim.UnitMgr.Radiation.FlexGridText;
            _plotText[6] = fswFlaresim.UnitMgr.TraceVolumeConc.FlexGridText;
            _plotText[7] = fswFlaresim.UnitMgr.Percent.FlexGridText;

            // Moving from no selection to index 0 raises cbPlotType_SelectedIndexChanged. That
            // calls UpdateData_Plots, which sets _curOpts, _curIso and _conSet before any plot
            // handler needs them.
            cbPlotType.SelectedIndex = 0;
        }

        private void cbPlotType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new plot type reloads the options object and redraws the visible sub-tab.
            UpdateData_Plots();
        }

        private void tcPlotCustomise_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs the full refresh. With the Plots tab selected, that ends in UpdateData_Plots,
            // which redraws whichever sub-tab is now visible.
            UpdateData();
        }

        private void flxPlotDims_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Only the top-left cell of the new range is checked: the header row and the label
            // column are refused.
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.NewRange.c1 == 0)
                e.Cancel = true;
        }

        private void flxPlotDims_AfterEdit(object sender, RowColEventArgs e)
        {

            try
            {
                // Rejected text skips the update, and the redraw at the end puts the stored number
                // back.
                if (generics.ValidateUserInput(flxPlotDims[e.Row, e.Col].ToString(), "", 30))
                {
                    // Example: typing 25 in row 3, column 2, sets LegendArea.YMin to 25, in
                    // millimetres as the grid label states. The redraw then shows it with the
                    // "sigfig" format.
                    if (e.Col == 1)
                    {
                        switch (e.Row)
                        {
                            case 1:
                                _curOpts.PlotArea.XMin = generics.ExtendedExtractDbl(flxPlotDims[1, 1].ToString());
                                break;
                            case 2:
                                _curOpts.PlotArea.XMax = generics.ExtendedExtractDbl(flxPlotDims[2, 1].ToString());
                                break;
                            case 3:
                                _curOpts.LegendArea.XMin = generics.ExtendedExtractDbl(flxPlotDims[3, 1].ToString());
                                break;
                            case 4:
                                _curOpts.LegendArea.XMax = generics.ExtendedExtractDbl(flxPlotDims[4, 1].ToString());
                                break;
                        }
                    }
                    else if (e.Col == 2)
                    {
                        switch (e.Row)
                        {
                            case 1:
                                _curOpts.PlotArea.YMin = generics.ExtendedExtractDbl(flxPlotDims[1, 2].ToString());
                                break;
                            case 2:
                                _curOpts.PlotArea.YMax = generics.ExtendedExtractDbl(flxPlotDims[2, 2].ToString());
                                break;
                            case 3:
                                _curOpts.LegendArea.YMin = generics.ExtendedExtractDbl(flxPlotDims[3, 2].ToString());
                                break;
                            case 4:
                                _curOpts.LegendArea.YMax = generics.ExtendedExtractDbl(flxPlotDims[4, 2].ToString());
                                break;
                        }
                    }
                }
                UpdateData_PlotDims();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception ", ex);
            }
        }

        private void tbLegendCols_Leave(object sender, EventArgs e)
        {
            try
            {
                // Accepts 1 to 10 legend columns. A value out of range throws
                // fsexUserInputException, and the bare catch below handles that exactly like a
                // parse failure: by showing the stored value again. For example, "12" reverts the
                // box, while "4" is stored and shown again as 4.
                int cols = generics.ExtendedExtractInt(tbLegendCols.Text);
                if ((cols < 1) || cols > 10)
                    throw new fsexUserInputException(_curOpts, "Number of Legend columns must be between 1 and 10");
                else
                    _curOpts.LegendCols = cols;

                tbLegendCols.Text = generics.ExtendedFormatInt(cols);
            }
            catch
            {
                tbLegendCols.Text = generics.ExtendedFormatInt(_curOpts.LegendCols);
            }
        }

        /// <summary>
        /// Writes the eight corner coordinates with the "sigfig" format and the legend column
        /// count.
        /// </summary>
        private void UpdateData_PlotDims()
        {
            flxPlotDims[1, 1] = generics.ExtendedFormatDbl(_curOpts.PlotArea.XMin, "sigfig");
            flxPlotDims[1, 2] = generics.ExtendedFormatDbl(_curOpts.PlotArea.YMin, "sigfig");
            flxPlotDims[2, 1] = generics.ExtendedFormatDbl(_curOpts.PlotArea.XMax, "sigfig");
            flxPlotDims[2, 2] = generics.ExtendedFormatDbl(_curOpts.PlotArea.YMax, "sigfig");
            flxPlotDims[3, 1] = generics.ExtendedFormatDbl(_curOpts.LegendArea.XMin, "sigfig");
            flxPlotDims[3, 2] = generics.ExtendedFormatDbl(_curOpts.LegendArea.YMin, "sigfig");
            flxPlotDims[4, 1] = generics.ExtendedFormatDbl(_curOpts.LegendArea.XMax, "sigfig");
            flxPlotDims[4, 2] = generics.ExtendedFormatDbl(_curOpts.LegendArea.YMax, "sigfig");
            tbLegendCols.Text = generics.ExtendedFormatInt(_curOpts.LegendCols);
        }

        private void flxDetails_BeforeSelChange(object sender, RangeEventArgs e)
        {

            // Only columns 1 (checkbox), 2 (colour) and 4 (number) can be selected. The header
            // row, the labels in column 0 and the captions in column 3 are refused.
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.NewRange.c1 == 0 || e.NewRange.c1 == 3)
                e.Cancel = true;
        }

        private void flxDetails_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Colour cells never open a text editor. Their value changes only through the
            // double-click picker.
            if (e.Col == 2)
                e.Cancel = true;
        }

        private void flxDetails_AfterEdit(object sender, RowColEventArgs e)
        {

            try
            {
                // Rows 2, 3 and 4 all write the same FlareDisplay flag, so Flame, Stack and Tip
                // switch together. For example, unchecking Stack sets FlareDisplay false, and the
                // redraw then clears all three rows.
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            _curOpts.GridDisplay = (bool)flxDetails[1, 1];
                            break;
                        case 2:
                        case 3:
                        case 4:
                            _curOpts.FlareDisplay = (bool)flxDetails[e.Row, 1];
                            break;
                        case 5:
                            _curOpts.ShieldDisplay = (bool)flxDetails[5, 1];
                            break;
                        case 6:
                            _curOpts.LegendThickToggle = (bool)flxDetails[6, 1];
                            break;
                    }
                }
                else if (e.Col == 4)
                {
                    // Column 4 holds integers: the number of grid lines for row 1, and line
                    // thickness for rows 2 to 6.
                    switch (e.Row)
                    {
                        case 1:
                            _curOpts.GridLines = generics.ExtendedExtractInt(flxDetails[1, 4].ToString());
                            break;
                        case 2:
                            _curOpts.FlameThick = generics.ExtendedExtractInt(flxDetails[2, 4].ToString());
                            break;
                        case 3:
                            _curOpts.StackThick = generics.ExtendedExtractInt(flxDetails[3, 4].ToString());
                            break;
                        case 4:
                            _curOpts.TipThick = generics.ExtendedExtractInt(flxDetails[4, 4].ToString());
                            break;
                        case 5:
                            _curOpts.ShieldThick = generics.ExtendedExtractInt(flxDetails[5, 4].ToString());
                            break;
                        case 6:
                            _curOpts.LegendThick = generics.ExtendedExtractInt(flxDetails[6, 4].ToString());
                            break;
                    }
                }
                UpdateData_PlotDetails();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception ", ex);
            }
        }

        private void flxDetails_DoubleClick(object sender, EventArgs e)
        {
            // Only colour cells in rows 1 to 5 respond. Row 6, the legend thickness row, has no
            // colour.
            if (flxDetails.ColSel == 2 && flxDetails.RowSel > 0 && flxDetails.RowSel != 6)
            {
                _colorDlg.SelectedColor = _conSet[flxDetails.RowSel - 1].Colour;
                if (_colorDlg.ShowDialog() == DialogResult.OK)
                {
                    int i = flxDetails.RowSel;
                    // Row 1 sets the grid background, then flame, stack, tip and shield in rows 2
                    // to 5.
                    switch (i)
                    {
                        case 1:
                            _curOpts.GridBackColour = _colorDlg.SelectedColor;
                            break;
                        case 2:
                            _curOpts.FlameColour = _colorDlg.SelectedColor;
                            break;
                        case 3:
                            _curOpts.StackColour = _colorDlg.SelectedColor;
                            break;
                        case 4:
                            _curOpts.TipColour = _colorDlg.SelectedColor;
                            break;
                        case 5:
                            _curOpts.ShieldColour = _colorDlg.SelectedColor;
                            break;
                    }
                    // The cell's own style takes the colour, and its text is blanked so only the
                    // colour shows. FinishEditing(true) closes any open editor before the redraw.
                    flxDetails.GetCellRange(i, 2).StyleNew.BackColor = _colorDlg.SelectedColor;
                    flxDetails[i, 2] = "";
                    flxDetails.FinishEditing(true);
                    UpdateData_PlotDetails();
                }
            }
        }

        private void cbFillContours_CheckedChanged(object sender, EventArgs e)
        {
            // UpdateData_PlotDetails sets Checked itself inside the guard, so only a user click
            // reaches the write below.
            if (_inupdate)
                return;
            _curOpts.FillContours = cbFillContours.Checked;
            UpdateData_PlotDetails();
        }

        private void tbFillTransparency_Leave(object sender, EventArgs e)
        {
            try
            {
                // Accepts 0 to 100. Any other number, or text that cannot be parsed, reverts the
                // box to the stored transparency. For example, "150" reverts and "40" is stored.
                int trans = generics.ExtendedExtractInt(tbFillTransparency.Text);
                if ((trans < 0) || trans > 100)
                    throw new fsexUserInputException(_curOpts, "Transparency must be between 0 and 100");
                else
                    _curOpts.FillTransparency.Value = trans;

                tbFillTransparency.Text = generics.ExtendedFormatInt(trans);
            }
            catch
            {
                tbFillTransparency.Text = generics.ExtendedFormatInt(_curOpts.FillTransparency.Value);
            }
        }


        /// <summary>
        /// Redraws the Details sub-tab from _curOpts: checkboxes, colour cells, thickness numbers
        /// in the specified style, and the fill controls.
        /// </summary>
        private void UpdateData_PlotDetails()
        {
            flxDetails[1, 1] = _curOpts.GridDisplay;
            // The three flare rows share one flag, so they always show the same state.
            if (_curOpts.FlareDisplay)
            {
                flxDetails[2, 1] = true;
                flxDetails[3, 1] = true;
                flxDetails[4, 1] = true;
            }
            else
            {
                flxDetails[2, 1] = false;
                flxDetails[3, 1] = false;
                flxDetails[4, 1] = false;
            }
            flxDetails[5, 1] = _curOpts.ShieldDisplay;
            flxDetails[6, 1] = _curOpts.LegendThickToggle;

            flxDetails.GetCellRange(1, 2).StyleNew.BackColor = _curOpts.GridBackColour;
            flxDetails.GetCellRange(2, 2).StyleNew.BackColor = _curOpts.FlameColour;
            flxDetails.GetCellRange(3, 2).StyleNew.BackColor = _curOpts.StackColour;
            flxDetails.GetCellRange(4, 2).StyleNew.BackColor = _curOpts.TipColour;
            flxDetails.GetCellRange(5, 2).StyleNew.BackColor = _curOpts.ShieldColour;

            flxDetails[1, 4] = generics.ExtendedFormatInt(_curOpts.GridLines);
            flxDetails[2, 4] = generics.ExtendedFormatInt(_curOpts.FlameThick);
            flxDetails[3, 4] = generics.ExtendedFormatInt(_curOpts.StackThick);
            flxDetails[4, 4] = generics.ExtendedFormatInt(_curOpts.TipThick);
            flxDetails[5, 4] = generics.ExtendedFormatInt(_curOpts.ShieldThick);
            flxDetails[6, 4] = generics.ExtendedFormatInt(_curOpts.LegendThick);

            grids.SetStatusColour(flxDetails, 1, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 2, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 3, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 4, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 5, 4, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxDetails, 6, 4, globals.StatusEnum.dnsSpecified);

            // The flag is raised only around the fill controls so that setting Checked does not
            // write back through cbFillContours_CheckedChanged.
            _inupdate = true;
            // Index 5 is "Windrose Plot" in the plot type list. For it the fill controls are
            // hidden and their stored values left untouched.
            if (cbPlotType.SelectedIndex == 5)
            {
                cbFillContours.Visible = false;
                tbFillTransparency.Visible = false;
                lblFillTransparency.Visible = false;
            }
            else 
            {
                cbFillContours.Visible = true;
                tbFillTransparency.Visible = true;
                lblFillTransparency.Visible = true;
                cbFillContours.Checked = _curOpts.FillContours;
                tbFillTransparency.Text = generics.ExtendedFormatInt(_curOpts.FillTransparency.Value);
            }
            _inupdate = false;
        }

        private void flxContourProps_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Row 0 is never selectable. In row 1 only column 0, the unit cell, can be selected.
            // Rows 2 to 11 allow any column.
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
                return;
            }

            if ((e.NewRange.r1 == 1) && (e.NewRange.c1 != 0))
                e.Cancel = true;
        }

        private void flxContourProps_BeforeEdit(object sender, RowColEventArgs e)
        {
            // Column 0 is shared by the unit cell and the value cells, so its ComboList is
            // switched on every edit. It gets the unit list for row 1 and is cleared for rows 2
            // and below, which gives value cells a plain text editor.
            switch (e.Row)
            {
                case 0:
                    this.flxContourProps.Cols[0].ComboList = "";
                    break;
                case 1:
                    if (e.Col == 0)
                        this.flxContourProps.Cols[0].ComboList = _plotText[_curIso];
                    break;
                default:
                    switch (e.Col)
                    {
                        case 0:     //Contour Value
                        case 1:     //Display
                        case 3:     //Line thickness
                            this.flxContourProps.Cols[0].ComboList = "";
                            break;
                        case 2:     //Colour - double click triggers editing - prevent F2
                            e.Cancel = true;
                            break;
                        case 4:     //Line Style
                            // Row and column picks the editor: value rows with column 4 get a line
                            // style dropdown whose strings GetLineStyleIntFromStr turns back into
                            // numbers in AfterEdit.
                            this.flxContourProps.Cols[4].ComboList = "Solid|Dash|Dot|DashDot|DashDotDot";
                            break;
                    }
                    break;
            }
        }


        private void flxContourProps_AfterEdit(object sender, RowColEventArgs e)
        {

            try
            {
                // if header and unit value changed update all value cells accordingly
                if ((e.Row == 1) && (e.Col == 0))
                {
                    // All ten values are shown again in the newly chosen unit, which is read from
                    // the header cell.
                    for (int i = 0; i < 10; i++)
                        grids.UpdateValue(flxContourProps, i + 2, 0, _conSet[i].Value, flxContourProps[1, 0].ToString(), "sigfig");
                }
                else if ((e.Col == 0) && (e.Row > 1))
                {
                    // The row maps to contour index i. Blank text skips the duplicate check and
                    // goes straight to ValidateUnitValue. A duplicate only shows a message, and
                    // the redraw below restores the stored value.
                    int i = e.Row - 2;

                    //check if exists
                    if (flxContourProps[e.Row, 0].ToString() != "" && _curOpts.CheckDuplicateValue(i, flxContourProps[1, 0].ToString(), flxContourProps[e.Row, 0].ToString()))
                        MessageBox.Show("Duplicated values not allowed", "Error", MessageBoxButtons.OK);
                    else
                        _conSet[i].Value.ValidateUnitValue(flxContourProps[e.Row, 0].ToString(), flxContourProps[1, 0].ToString(), true);
                }
                else if ((e.Col == 1) && (e.Row > 1))
                {
                    int i = e.Row - 2;

                    // The Display checkbox is stored as line width: checked sets 1 and unchecked
                    // sets 0, so width 0 is the hidden state. For example, unchecking row 4 sets
                    // _conSet[2].LineWidth to 0, and the redraw shows thickness 0 with the box
                    // cleared.
                    if ((bool)flxContourProps[e.Row, e.Col] == true)
                        _conSet[i].LineWidth = 1;
                    else
                        _conSet[i].LineWidth = 0;
                }
                else if ((e.Col == 3) && (e.Row > 1))
                {
                    int i = e.Row - 2;
                    // A typed thickness of 0 also hides the contour, and the redraw clears its
                    // Display box.
                    _conSet[i].LineWidth = generics.ExtendedExtractInt(flxContourProps[e.Row, 3].ToString());
                }
                else if ((e.Col == 4) && (e.Row > 1))
                {
                    int i = e.Row - 2;
                    _conSet[i].LineStyle = fswIsoPlotOptions.GetLineStyleIntFromStr(flxContourProps[e.Row, 4].ToString());
                }

                // Every edit in this grid ends with a full redraw of the ten contour rows.
                UpdateData_PlotContours();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception ", ex);
            }
        }

        private void flxContourProps_DoubleClick(object sender, EventArgs e)
        {
            // Only colour cells of the contour rows, row 2 and below, open the picker. It opens on
            // that contour's current colour.
            if (flxContourProps.ColSel == 2 && flxContourProps.RowSel > 1)
            {
                _colorDlg.SelectedColor = _conSet[flxContourProps.RowSel - 2].Colour;
                if (_colorDlg.ShowDialog() == DialogResult.OK)
                {
                    int i = flxContourProps.RowSel - 2;
                    _conSet[i].Colour = _colorDlg.SelectedColor;
                    // The new colour is kept in the contour entry and painted as the background of
                    // the cell, with the text blanked.
                    flxContourProps.GetCellRange(i + 2, 2).StyleNew.BackColor = _conSet[i].Colour;
                    flxContourProps[i + 2, 2] = "";
                    flxContourProps.FinishEditing(true);
                }
            }
            // After any double click the selection moves to the first contour value, whether or
            // not a colour was chosen.
            flxContourProps.Select(2, 0);
        }

        /// <summary>
        /// Redraws the unit cell and all ten contour rows. The count of 10 matches the 12 grid rows
        /// minus the 2 fixed rows.
        /// </summary>
        private void UpdateData_PlotContours()
        {
            flxContourProps[1, 0] =_conSet[_curIso].Value.InterfaceUnitSymbol;
            for (int i = 0; i < 10; i++)
            {
                // desired unit values - don't update these changes because the unit value is not stored in the stream
                // you can only change this via the preferences and this will then update those values
                grids.UpdateValue(flxContourProps, i + 2, 0, _conSet[i].Value, flxContourProps[1, 0].ToString(), "sigfig");

                // show
                if (_conSet[i].LineWidth == 0)
                    flxContourProps[i + 2, 1] = false;
                else
                    flxContourProps[i + 2, 1] = true;

                // colour
                flxContourProps.GetCellRange(i + 2, 2).StyleNew.BackColor = _conSet[i].Colour;
                // The text is blanked so the cell shows only its background colour.
                flxContourProps[i + 2, 2] = "";

                // thickness
                flxContourProps[i + 2, 3] = generics.ExtendedFormatInt(_conSet[i].LineWidth);

                // style
                flxContourProps[i + 2, 4] = fswIsoPlotOptions.GetLineStyleStringFromInt(_conSet[i].LineStyle);
            }
        }

        private void flxPlotText_BeforeSelChange(object sender, RangeEventArgs e)
        {

            // The header row and the label column are refused. Columns 1 to 3 remain selectable.
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.NewRange.c1 == 0)
                e.Cancel = true;
        }

        private void flxPlotText_AfterEdit(object sender, RowColEventArgs e)
        {

            try
            {
                // Rows 3 (Scale) and 6 (Legend Data) cannot be switched off: their checkbox is
                // forced back to true and nothing is stored.
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            _curOpts.TitleDisplay = (bool)flxPlotText[1, 1];
                            break;
                        case 2:
                            _curOpts.DescDisplay = (bool)flxPlotText[2, 1];
                            break;
                        case 3:
                            flxPlotText[3, 1] = true;
                            break;
                        case 4:
                            _curOpts.XAxisDisplay = (bool)flxPlotText[4, 1];
                            break;
                        case 5:
                            _curOpts.YAxisDisplay = (bool)flxPlotText[5, 1];
                            break;
                        case 6:
                            flxPlotText[6, 1] = true;
                            break;
                        case 7:
                            _curOpts.LegDescDisplay = (bool)flxPlotText[7, 1];
                            break;
                    }
                }
                else if (e.Col == 3)
                {
                    switch (e.Row)
                    {
                        case 1:
                            _curOpts.TitleSpace = generics.ExtendedExtractInt(flxPlotText[1, 3].ToString());
                            break;
                        case 2:
                            _curOpts.DescSpace = generics.ExtendedExtractInt(flxPlotText[2, 3].ToString());
                            break;
                        case 3:
                            flxPlotText[3, 3] = 0;
                            break;
                        case 4:
                            _curOpts.XAxisSpace = generics.ExtendedExtractInt(flxPlotText[4, 3].ToString());
                            break;
                        case 5:
                            _curOpts.YAxisSpace = generics.ExtendedExtractInt(flxPlotText[5, 3].ToString());
                            break;
                        case 6:
                            flxPlotText[6, 3] = 0;
                            break;
                        case 7:
                            flxPlotText[7, 3] = 0;
                            break;
                    }
                }
                UpdateData_PlotText();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception ", ex);
            }
        }

        private void flxPlotText_DoubleClick(object sender, EventArgs e)
        {
            // Only the sample text cells in column 2 open the font dialog. If no row case matches,
            // the dialog opens on an empty font name, size 8 and regular style.
            if (flxPlotText.ColSel == 2 && flxPlotText.RowSel > 0)
            {
                string fnt = "";
                int fntsize = 8;
                FontStyle fntstyle = FontStyle.Regular;

                switch (flxPlotText.RowSel)
                {
                    case 1:
                        fnt = _curOpts.TitleFont;
                        fntsize = _curOpts.TitleFontSize;
                        fntstyle = generics.GetFontStyle(_curOpts.TitleFontStyle);
                        break;
                    case 2:
                        fnt = _curOpts.DescFont;
                        fntsize = _curOpts.DescFontSize;
                        fntstyle = generics.GetFontStyle(_curOpts.DescFontStyle);
                        break;
                    // Scale and Legend Data have no stored style, so they open as regular and only
                    // the name and size are saved back.
                    case 3:
                        fnt = _curOpts.ScaleFont;
                        fntsize = _curOpts.ScaleFontSize;
                        break;
                    case 4:
                        fnt = _curOpts.XAxisFont;
                        fntsize = _curOpts.XAxisFontSize;
                        fntstyle = generics.GetFontStyle(_curOpts.XAxisFontStyle);
                        break;
                    case 5:
                        fnt = _curOpts.YAxisFont;
                        fntsize = _curOpts.YAxisFontSize;
                        fntstyle = generics.GetFontStyle(_curOpts.YAxisFontStyle);
                        break;
                    case 6:
                        fnt = _curOpts.LegendFont;
                        fntsize = _curOpts.LegendFontSize;
                        break;
                    case 7:
                        fnt = _curOpts.LegDescFont;
                        fntsize = _curOpts.LegDescFontSize;
                        fntstyle = generics.GetFontStyle(_curOpts.LegDescFontStyle);
                        break;
                }

                // The font dialog opens on the row's stored font name, size and style.
                Font ft = new Font(fnt, fntsize, fntstyle);
                FontDialog fd = new FontDialog();
                fd.Font = ft;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    switch (flxPlotText.RowSel)
                    {
                        case 1:
                            _curOpts.TitleFont = fd.Font.Name;
                            // The size is cut to whole points, so 10.5 points is stored as 10.
                            _curOpts.TitleFontSize = (int)fd.Font.SizeInPoints;
                            _curOpts.TitleFontStyle = generics.GetFontStyleString(fd.Font.Style);
                            break;
                        case 2:
                            _curOpts.DescFont = fd.Font.Name;
                            _curOpts.DescFontSize = (int)fd.Font.SizeInPoints;
                            _curOpts.DescFontStyle = generics.GetFontStyleString(fd.Font.Style);
                            break;
                        case 3:
                            _curOpts.ScaleFont = fd.Font.Name;
                            _curOpts.ScaleFontSize = (int)fd.Font.SizeInPoints;
                            break;
                        case 4:
                            _curOpts.XAxisFont = fd.Font.Name;
                            _curOpts.XAxisFontSize = (int)fd.Font.SizeInPoints;
                            _curOpts.XAxisFontStyle = generics.GetFontStyleString(fd.Font.Style);
                            break;
                        case 5:
                            _curOpts.YAxisFont = fd.Font.Name;
                            _curOpts.YAxisFontSize = (int)fd.Font.SizeInPoints;
                            _curOpts.YAxisFontStyle = generics.GetFontStyleString(fd.Font.Style);
                            break;
                        case 6:
                            _curOpts.LegendFont = fd.Font.Name;
                            _curOpts.LegendFontSize = (int)fd.Font.SizeInPoints;
                            break;
                        case 7:
                            _curOpts.LegDescFont = fd.Font.Name;
                            _curOpts.LegDescFontSize = (int)fd.Font.SizeInPoints;
                            _curOpts.LegDescFontStyle = generics.GetFontStyleString(fd.Font.Style);
                            break;
                    }
                    // Closes any open cell editor before the samples are redrawn with the new
                    // font.
                    flxPlotText.FinishEditing(true);
                    UpdateData_PlotText();
                }
            }
        }

        /// <summary>
        /// Redraws the Text sub-tab. Display flags and spacing go into columns 1 and 3, and the
        /// three rows whose spacing cannot change are styled as fixed input.
        /// </summary>
        private void UpdateData_PlotText()
        {
            flxPlotText[1, 1] = _curOpts.TitleDisplay;
            flxPlotText[2, 1] = _curOpts.DescDisplay;
            flxPlotText[3, 1] = true;
            flxPlotText[4, 1] = _curOpts.XAxisDisplay;
            flxPlotText[5, 1] = _curOpts.YAxisDisplay;
            flxPlotText[6, 1] = true;
            flxPlotText[7, 1] = _curOpts.LegDescDisplay;

            flxPlotText[1, 3] = generics.ExtendedFormatInt(_curOpts.TitleSpace);
            flxPlotText[2, 3] = generics.ExtendedFormatInt(_curOpts.DescSpace);
            flxPlotText[3, 3] = 0;
            flxPlotText[4, 3] = generics.ExtendedFormatInt(_curOpts.XAxisSpace);
            flxPlotText[5, 3] = generics.ExtendedFormatInt(_curOpts.YAxisSpace);
            flxPlotText[6, 3] = 0;
            flxPlotText[7, 3] = 0;

            grids.SetStatusColour(flxPlotText, 1, 3, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxPlotText, 2, 3, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxPlotText, 3, 3, globals.StatusEnum.dnsFixInput);
            grids.SetStatusColour(flxPlotText, 4, 3, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxPlotText, 5, 3, globals.StatusEnum.dnsSpecified);
            grids.SetStatusColour(flxPlotText, 6, 3, globals.StatusEnum.dnsFixInput);
            grids.SetStatusColour(flxPlotText, 7, 3, globals.StatusEnum.dnsFixInput);


            // Each row's "Sample Text" cell gets its own font built from the stored name, size and
            // style, so the grid previews how that text will look.
            Font fnt = new Font(_curOpts.TitleFont, _curOpts.TitleFontSize, generics.GetFontStyle(_curOpts.TitleFontStyle));
            flxPlotText.GetCellRange(1, 2).StyleNew.Font = fnt;
            flxPlotText[1, 2] = "Sample Text";

            fnt = new Font(_curOpts.DescFont, _curOpts.DescFontSize, generics.GetFontStyle(_curOpts.DescFontStyle));
            flxPlotText.GetCellRange(2, 2).StyleNew.Font = fnt;
            flxPlotText[2, 2] = "Sample Text";

            fnt = new Font(_curOpts.ScaleFont, _curOpts.ScaleFontSize, FontStyle.Regular);
            flxPlotText.GetCellRange(3, 2).StyleNew.Font = fnt;
            flxPlotText[3, 2] = "Sample Text";

            fnt = new Font(_curOpts.XAxisFont, _curOpts.XAxisFontSize, generics.GetFontStyle(_curOpts.XAxisFontStyle));
            flxPlotText.GetCellRange(4, 2).StyleNew.Font = fnt;
            flxPlotText[4, 2] = "Sample Text";

            fnt = new Font(_curOpts.YAxisFont, _curOpts.YAxisFontSize, generics.GetFontStyle(_curOpts.YAxisFontStyle));
            flxPlotText.GetCellRange(5, 2).StyleNew.Font = fnt;
            flxPlotText[5, 2] = "Sample Text";

            fnt = new Font(_curOpts.LegendFont, _curOpts.LegendFontSize, FontStyle.Regular);
            flxPlotText.GetCellRange(6, 2).StyleNew.Font = fnt;
            flxPlotText[6, 2] = "Sample Text";

            fnt = new Font(_curOpts.LegDescFont, _curOpts.LegDescFontSize, generics.GetFontStyle(_curOpts.LegDescFontStyle));
            flxPlotText.GetCellRange(7, 2).StyleNew.Font = fnt;
            flxPlotText[7, 2] = "Sample Text";
        }



        // plot size
        private void flxPlotSize_BeforeSelChange(object sender, RangeEventArgs e)
        {

            // The header row and the label column are refused.
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
                return;
            }

            if (e.NewRange.c1 == 0)
                e.Cancel = true;
        }

        private void flxPlotSize_AfterEdit(object sender, RowColEventArgs e)
        {

            try
            {
                // Validation reads row 1 of the edited column, the only data row. Width and height
                // are stored on the preferences object, not per plot type, so they apply to every
                // plot type.
                if (generics.ValidateUserInput(flxPlotSize[1, e.Col].ToString(), "", 30))
                {
                    if (e.Col == 1)
                    {
                        if (e.Row == 1)
                            _prefObj.PlotXSize = generics.ExtendedExtractDbl(flxPlotSize[1, 1].ToString());
                    }
                    else if (e.Col == 2)
                    {
                        if (e.Row == 1)
                            _prefObj.PlotYSize = generics.ExtendedExtractDbl(flxPlotSize[1, 2].ToString());
                    }
                }
                // Redraws the size grid and the visible sub-tab. This also puts the stored number
                // back when validation fails.
                UpdateData_Plots();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception ", ex);
            }
        }

        /// <summary>
        /// Loads the state for the chosen plot type, then redraws the size grid and only the
        /// visible sub-tab. The other sub-tabs are redrawn when selected, through
        /// tcPlotCustomise_SelectedIndexChanged.
        /// </summary>
        private void UpdateData_Plots()
        {
            // These three fields must be set before any redraw or edit handler, since each one
            // reads _curOpts or _conSet.
            _curOpts = _prefObj.PlotOptions[cbPlotType.SelectedIndex];
            _curIso = cbPlotType.SelectedIndex;
            _conSet = _curOpts.Contour;

            flxPlotSize[1, 1] = generics.ExtendedFormatDbl(_prefObj.PlotXSize, "sigfig");
            flxPlotSize[1, 2] = generics.ExtendedFormatDbl(_prefObj.PlotYSize, "sigfig");

            switch (tcPlotCustomise.SelectedIndex)
            {
                case 0:
                    UpdateData_PlotDims();
                    break;
                case 1:
                    UpdateData_PlotDetails();
                    break;
                case 2:
                    UpdateData_PlotContours();
                    break;
                case 3:
                    UpdateData_PlotText();
                    break;
            }
        }


        #endregion

        #region Sterile Area Limits

        /// <summary>
        /// Twelve rows: two header rows and ten limits. Row 0 holds the column titles and row 1 the
        /// unit symbols.
        /// </summary>
        private void Initialise_SALimits()
        {
            grids.UpdateSize(flxSALimits, 10 + 2, false);

            CellRange cr = flxSALimits.GetCellRange(0, 0, 1, 1);
            cr.Style = grids.HeaderStyle;
            flxSALimits[0, 0] = "Radiation Limits";
            flxSALimits[0, 1] = "Noise Limits";
        }

        private void flxSALimits_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // Both header rows are refused, so only the ten limit rows can be selected.
            if (e.NewRange.r1 < 2)
                e.Cancel = true;
        }

        private void flxSALimits_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = (Control)this.flxSALimits;
                // Row r edits limit index r - 2, so row 2 is index 0 and row 11 is index 9. The
                // cell text is passed as a string for the preferences object to interpret.
                if (e.Col == 0 && e.Row > 1)
                    _prefObj.SetSARadLimit(e.Row - 2, flxSALimits[e.Row, 0].ToString());
                else if (e.Col == 1 && e.Row > 1)
                    _prefObj.SetSANoiseLimit(e.Row - 2, flxSALimits[e.Row, 1].ToString());
                // The redraw shows the value as the preferences object stored it.
                UpdateData_SALimits();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxSALimits_AfterEdit:", ex);
            }
        }
        private void UpdateData_SALimits()
        {
            // update units
            flxSALimits[1, 0] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
            // The symbols come from the unit manager's current interface units for radiation and
            // noise, the units the limit values are shown in.
            flxSALimits[1, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            for (int i = 0; i < 10; i++)
            {
                flxSALimits[i + 2, 0] = _prefObj.GetSARadLimit(i);
                flxSALimits[i + 2, 1] = _prefObj.GetSANoiseLimit(i);
            }
            CellRange cr = flxSALimits.GetCellRange(2, 0, 11, 1);
            cr.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
        }
        #endregion

        #region References and Data
        /// <summary>
        /// Rebuilds the unit set list only while the Units tab is selected. The list holds the set
        /// objects themselves, which lets lstUnitSets_SelectedIndexChanged cast SelectedItem back
        /// to unitSet.
        /// </summary>
        public void UpdateReferences()
        {
            // updates interfaces with references to other interfaces
            if (this.tcPreferences.TabPages[tcPreferences.SelectedIndex].Name == "tcpUnits")
            {
                this.lstUnitSets.Items.Clear();
                foreach (unitSet e in _prefObj.UnitSetList)
                {
                    lstUnitSets.Items.Add(e);
                }
                this.lstUnitSets.ValueMember = "Name";
            }
        }

        /// <summary>
        /// Refreshes only the selected tab, chosen by the tab page's Name, and sets that tab's help
        /// topic. A page whose Name matches no case refreshes nothing. _inupdate is true for the
        /// whole refresh.
        /// </summary>
        public void UpdateData()
        {
            try
            {
                _inupdate = true;
                string s = tcPreferences.TabPages[tcPreferences.SelectedIndex].Name;
                switch (s)
                {
                    case "tcpUnits":
                        hlpFile.SetHelpKeyword(this, "1221");
                        UpdateData_Units();
                        break;
                    case "tcpFiles":
                        hlpFile.SetHelpKeyword(this, "1222");
                        UpdateData_Files();
                        break;
                    case "tcpPlots":
                        hlpFile.SetHelpKeyword(this, "1223");
                        UpdateData_Plots();
                        break;
                    case "tcpSALimits":
                        hlpFile.SetHelpKeyword(this, "1227");
                        UpdateData_SALimits();
                        break;
                }
                _inupdate = false;
            }
            catch (Exception)
            {
                // On any exception the flag is lowered and the exception is swallowed, so later
                // user edits are not blocked.
                _inupdate = false;
            }
        }

        #endregion

        #endregion

        private void tcPreferences_SelectedIndexChanged(object sender, EventArgs e)
        {
            // object updates so references and data are up to date
            UpdateReferences();
            // Switching tabs is the only point where a tab not yet shown gets its data.
            UpdateData();
        }

        private void viewPreferences_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Tells the preferences object that its view has closed.
            _prefObj.CloseView();
        }

        /// <summary>
        /// Offers Preferences.xml in the application folder, asks before overwriting, and hands the
        /// chosen path to SaveFile.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Configure save file dialog box
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Save Preferences File";
            dlg.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
            dlg.Filter = "Preference files (*.xml)|*.xml";
            dlg.FileName = "Preferences.xml";
            dlg.OverwritePrompt = true;

            // Show save file dialog box
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _prefObj.SaveFile(dlg.FileName);
            }
        }

        /// <summary>
        /// The chosen file must exist. After ReadFile, the list and the current tab are refilled,
        /// and other tabs pick up the new values when selected.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = fswFlaresim.AppFolderPath + globals.FSWAppFolder;
            dlg.RestoreDirectory = true;
            dlg.Title = "Select Preference File";
            dlg.Filter = "Preference file (*.xml)|*.xml";
            dlg.FileName = "Preferences.xml";
            dlg.CheckFileExists = true;
            // Show open file dialog box
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _prefObj.ReadFile(dlg.FileName);
                UpdateReferences();
                UpdateData();
            }
        }

        private void btnUpdateExisting_Click(object sender, EventArgs e)
        {
            // Passes the stored export size to fswFlaresim, then asks it to apply the plot
            // preferences.
            fswFlaresim.UpdatePlotDimensions(_prefObj.PlotXSize, _prefObj.PlotYSize);
            fswFlaresim.UpdatePlotPrefs();
        }

        private void btnUpdateStackSA_Click(object sender, EventArgs e)
        {
            // Asks fswFlaresim to apply the sterile area limits to stack objects.
            fswFlaresim.UpdateStackSA();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when disposing explicitly and the container
            // exists. The base Form then disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls and wires every event handler above. The row counts set here fix the
        /// grid sizes that the handlers rely on: 12 for the file grid, 9 for options, 7 for
        /// details, 8 for plot text, and 12 with 2 fixed rows for both the contour and sterile area
        /// grids. The order of cbPlotType's items defines the plot type index used by PlotOptions,
        /// _plotText and the index 5 check. Column layouts are loaded from resource strings.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewPreferences));
            this.tcPreferences = new System.Windows.Forms.TabControl();
            this.tcpUnits = new System.Windows.Forms.TabPage();
            this.grpUnitSelect = new System.Windows.Forms.GroupBox();
            this.lblSUSymbol = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblCUSymbol = new System.Windows.Forms.Label();
            this.lblV3 = new System.Windows.Forms.Label();
            this.lblV2 = new System.Windows.Forms.Label();
            this.tbSUConstant = new System.Windows.Forms.TextBox();
            this.tbSUMultiplier = new System.Windows.Forms.TextBox();
            this.flxUnitSelect = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpUnitSet = new System.Windows.Forms.GroupBox();
            this.tbUnitSetName = new System.Windows.Forms.TextBox();
            this.lblUSName = new System.Windows.Forms.Label();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnClone = new System.Windows.Forms.Button();
            this.lstUnitSets = new System.Windows.Forms.ListBox();
            this.tcpFiles = new System.Windows.Forms.TabPage();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.flxOptions = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.grpFileLocations = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.flxFiles = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpPlots = new System.Windows.Forms.TabPage();
            this.grpPlotSize = new System.Windows.Forms.GroupBox();
            this.flxPlotSize = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnUpdateExisting = new System.Windows.Forms.Button();
            this.lblPlotType = new System.Windows.Forms.Label();
            this.cbPlotType = new System.Windows.Forms.ComboBox();
            this.tcPlotCustomise = new System.Windows.Forms.TabControl();
            this.tcpDims = new System.Windows.Forms.TabPage();
            this.grpPlotDims = new System.Windows.Forms.GroupBox();
            this.lblDimensionsMM = new System.Windows.Forms.Label();
            this.tbLegendCols = new System.Windows.Forms.TextBox();
            this.lblLegendCols = new System.Windows.Forms.Label();
            this.flxPlotDims = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpDetails = new System.Windows.Forms.TabPage();
            this.grpDetails = new System.Windows.Forms.GroupBox();
            this.tbFillTransparency = new System.Windows.Forms.TextBox();
            this.lblFillTransparency = new System.Windows.Forms.Label();
            this.cbFillContours = new System.Windows.Forms.CheckBox();
            this.lblColour = new System.Windows.Forms.Label();
            this.flxDetails = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpContour = new System.Windows.Forms.TabPage();
            this.grpContour = new System.Windows.Forms.GroupBox();
            this.lblDCColour = new System.Windows.Forms.Label();
            this.flxContourProps = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpText = new System.Windows.Forms.TabPage();
            this.grpPlotText = new System.Windows.Forms.GroupBox();
            this.lblClickSample = new System.Windows.Forms.Label();
            this.flxPlotText = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tcpSALimits = new System.Windows.Forms.TabPage();
            this.btnUpdateStackSA = new System.Windows.Forms.Button();
            this.grpSALimits = new System.Windows.Forms.GroupBox();
            this.flxSALimits = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.hlpFile = new System.Windows.Forms.HelpProvider();
            this.tcPreferences.SuspendLayout();
            this.tcpUnits.SuspendLayout();
            this.grpUnitSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxUnitSelect)).BeginInit();
            this.grpUnitSet.SuspendLayout();
            this.tcpFiles.SuspendLayout();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).BeginInit();
            this.grpFileLocations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxFiles)).BeginInit();
            this.tcpPlots.SuspendLayout();
            this.grpPlotSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotSize)).BeginInit();
            this.tcPlotCustomise.SuspendLayout();
            this.tcpDims.SuspendLayout();
            this.grpPlotDims.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotDims)).BeginInit();
            this.tcpDetails.SuspendLayout();
            this.grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).BeginInit();
            this.tcpContour.SuspendLayout();
            this.grpContour.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxContourProps)).BeginInit();
            this.tcpText.SuspendLayout();
            this.grpPlotText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotText)).BeginInit();
            this.tcpSALimits.SuspendLayout();
            this.grpSALimits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxSALimits)).BeginInit();
            this.SuspendLayout();
            // 
            // tcPreferences
            // 
            this.tcPreferences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPreferences.Controls.Add(this.tcpUnits);
            this.tcPreferences.Controls.Add(this.tcpFiles);
            this.tcPreferences.Controls.Add(this.tcpPlots);
            this.tcPreferences.Controls.Add(this.tcpSALimits);
            this.tcPreferences.Location = new System.Drawing.Point(1, 5);
            this.tcPreferences.Name = "tcPreferences";
            this.tcPreferences.SelectedIndex = 0;
            this.tcPreferences.Size = new System.Drawing.Size(380, 471);
            this.tcPreferences.TabIndex = 8;
            this.tcPreferences.SelectedIndexChanged += new System.EventHandler(this.tcPreferences_SelectedIndexChanged);
            // 
            // tcpUnits
            // 
            this.tcpUnits.Controls.Add(this.grpUnitSelect);
            this.tcpUnits.Controls.Add(this.grpUnitSet);
            this.hlpFile.SetHelpKeyword(this.tcpUnits, "1221");
            this.hlpFile.SetHelpNavigator(this.tcpUnits, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpUnits.Location = new System.Drawing.Point(4, 22);
            this.tcpUnits.Name = "tcpUnits";
            this.tcpUnits.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.hlpFile.SetShowHelp(this.tcpUnits, true);
            this.tcpUnits.Size = new System.Drawing.Size(372, 445);
            this.tcpUnits.TabIndex = 0;
            this.tcpUnits.Text = "Units";
            this.tcpUnits.UseVisualStyleBackColor = true;
            // 
            // grpUnitSelect
            // 
            this.grpUnitSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpUnitSelect.Controls.Add(this.lblSUSymbol);
            this.grpUnitSelect.Controls.Add(this.btnCancel);
            this.grpUnitSelect.Controls.Add(this.btnEdit);
            this.grpUnitSelect.Controls.Add(this.btnAccept);
            this.grpUnitSelect.Controls.Add(this.btnDelete);
            this.grpUnitSelect.Controls.Add(this.btnAdd);
            this.grpUnitSelect.Controls.Add(this.lblCUSymbol);
            this.grpUnitSelect.Controls.Add(this.lblV3);
            this.grpUnitSelect.Controls.Add(this.lblV2);
            this.grpUnitSelect.Controls.Add(this.tbSUConstant);
            this.grpUnitSelect.Controls.Add(this.tbSUMultiplier);
            this.grpUnitSelect.Controls.Add(this.flxUnitSelect);
            this.grpUnitSelect.Location = new System.Drawing.Point(4, 146);
            this.grpUnitSelect.Name = "grpUnitSelect";
            this.grpUnitSelect.Size = new System.Drawing.Size(364, 226);
            this.grpUnitSelect.TabIndex = 18;
            this.grpUnitSelect.TabStop = false;
            this.grpUnitSelect.Text = "Unit Select";
            // 
            // lblSUSymbol
            // 
            this.lblSUSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSUSymbol.AutoSize = true;
            this.lblSUSymbol.Location = new System.Drawing.Point(272, 168);
            this.lblSUSymbol.Name = "lblSUSymbol";
            this.lblSUSymbol.Size = new System.Drawing.Size(22, 13);
            this.lblSUSymbol.TabIndex = 27;
            this.lblSUSymbol.Tag = "";
            this.lblSUSymbol.Text = "xxx";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(127, 192);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 27);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Location = new System.Drawing.Point(247, 192);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(110, 27);
            this.btnEdit.TabIndex = 25;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(246, 192);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(110, 27);
            this.btnAccept.TabIndex = 24;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(127, 192);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(110, 27);
            this.btnDelete.TabIndex = 23;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(6, 192);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(110, 27);
            this.btnAdd.TabIndex = 22;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblCUSymbol
            // 
            this.lblCUSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCUSymbol.AutoSize = true;
            this.lblCUSymbol.Location = new System.Drawing.Point(9, 167);
            this.lblCUSymbol.Name = "lblCUSymbol";
            this.lblCUSymbol.Size = new System.Drawing.Size(22, 13);
            this.lblCUSymbol.TabIndex = 21;
            this.lblCUSymbol.Text = "xxx";
            // 
            // lblV3
            // 
            this.lblV3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblV3.AutoSize = true;
            this.lblV3.Location = new System.Drawing.Point(166, 168);
            this.lblV3.Name = "lblV3";
            this.lblV3.Size = new System.Drawing.Size(31, 13);
            this.lblV3.TabIndex = 20;
            this.lblV3.Text = "x V +";
            // 
            // lblV2
            // 
            this.lblV2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblV2.AutoSize = true;
            this.lblV2.Location = new System.Drawing.Point(78, 167);
            this.lblV2.Name = "lblV2";
            this.lblV2.Size = new System.Drawing.Size(13, 13);
            this.lblV2.TabIndex = 19;
            this.lblV2.Text = "=";
            // 
            // tbSUConstant
            // 
            this.tbSUConstant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbSUConstant.Location = new System.Drawing.Point(199, 164);
            this.tbSUConstant.Name = "tbSUConstant";
            this.tbSUConstant.Size = new System.Drawing.Size(70, 20);
            this.tbSUConstant.TabIndex = 18;
            // 
            // tbSUMultiplier
            // 
            this.tbSUMultiplier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbSUMultiplier.Location = new System.Drawing.Point(93, 164);
            this.tbSUMultiplier.Name = "tbSUMultiplier";
            this.tbSUMultiplier.Size = new System.Drawing.Size(70, 20);
            this.tbSUMultiplier.TabIndex = 17;
            // 
            // flxUnitSelect
            // 
            this.flxUnitSelect.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxUnitSelect.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxUnitSelect.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxUnitSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flxUnitSelect.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxUnitSelect.ColumnInfo = resources.GetString("flxUnitSelect.ColumnInfo");
            this.flxUnitSelect.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxUnitSelect.Location = new System.Drawing.Point(6, 18);
            this.flxUnitSelect.Name = "flxUnitSelect";
            this.flxUnitSelect.Rows.Count = 24;
            this.flxUnitSelect.Rows.DefaultSize = 17;
            this.flxUnitSelect.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.flxUnitSelect.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxUnitSelect.Size = new System.Drawing.Size(352, 138);
            this.flxUnitSelect.TabIndex = 14;
            this.flxUnitSelect.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxUnitSelect_BeforeSelChange);
            this.flxUnitSelect.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxUnitSelect_AfterSelChange);
            this.flxUnitSelect.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxUnitSelect_BeforeEdit);
            this.flxUnitSelect.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxUnitSelect_AfterEdit);
            // 
            // grpUnitSet
            // 
            this.grpUnitSet.Controls.Add(this.tbUnitSetName);
            this.grpUnitSet.Controls.Add(this.lblUSName);
            this.grpUnitSet.Controls.Add(this.btnRemove);
            this.grpUnitSet.Controls.Add(this.btnClone);
            this.grpUnitSet.Controls.Add(this.lstUnitSets);
            this.grpUnitSet.Location = new System.Drawing.Point(4, 5);
            this.grpUnitSet.Name = "grpUnitSet";
            this.grpUnitSet.Size = new System.Drawing.Size(364, 135);
            this.grpUnitSet.TabIndex = 16;
            this.grpUnitSet.TabStop = false;
            this.grpUnitSet.Text = "Unit Sets";
            // 
            // tbUnitSetName
            // 
            this.tbUnitSetName.Location = new System.Drawing.Point(231, 105);
            this.tbUnitSetName.Name = "tbUnitSetName";
            this.tbUnitSetName.Size = new System.Drawing.Size(125, 20);
            this.tbUnitSetName.TabIndex = 4;
            this.tbUnitSetName.Leave += new System.EventHandler(this.tbUnitSetName_Leave);
            // 
            // lblUSName
            // 
            this.lblUSName.AutoSize = true;
            this.lblUSName.Location = new System.Drawing.Point(231, 88);
            this.lblUSName.Name = "lblUSName";
            this.lblUSName.Size = new System.Drawing.Size(88, 13);
            this.lblUSName.TabIndex = 3;
            this.lblUSName.Text = "Rename Unit Set";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(229, 53);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(128, 29);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove Unit Set";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnClone
            // 
            this.btnClone.Location = new System.Drawing.Point(229, 18);
            this.btnClone.Name = "btnClone";
            this.btnClone.Size = new System.Drawing.Size(128, 29);
            this.btnClone.TabIndex = 1;
            this.btnClone.Text = "Clone Unit Set";
            this.btnClone.UseVisualStyleBackColor = true;
            this.btnClone.Click += new System.EventHandler(this.btnClone_Click);
            // 
            // lstUnitSets
            // 
            this.lstUnitSets.FormattingEnabled = true;
            this.lstUnitSets.Location = new System.Drawing.Point(6, 19);
            this.lstUnitSets.Name = "lstUnitSets";
            this.lstUnitSets.Size = new System.Drawing.Size(211, 108);
            this.lstUnitSets.TabIndex = 0;
            this.lstUnitSets.SelectedIndexChanged += new System.EventHandler(this.lstUnitSets_SelectedIndexChanged);
            // 
            // tcpFiles
            // 
            this.tcpFiles.Controls.Add(this.grpOptions);
            this.tcpFiles.Controls.Add(this.grpFileLocations);
            this.hlpFile.SetHelpKeyword(this.tcpFiles, "1222");
            this.hlpFile.SetHelpNavigator(this.tcpFiles, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpFiles.Location = new System.Drawing.Point(4, 22);
            this.tcpFiles.Name = "tcpFiles";
            this.tcpFiles.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.hlpFile.SetShowHelp(this.tcpFiles, true);
            this.tcpFiles.Size = new System.Drawing.Size(372, 445);
            this.tcpFiles.TabIndex = 1;
            this.tcpFiles.Text = "Files & Options";
            this.tcpFiles.UseVisualStyleBackColor = true;
            // 
            // grpOptions
            // 
            this.grpOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpOptions.Controls.Add(this.flxOptions);
            this.grpOptions.Location = new System.Drawing.Point(3, 258);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(363, 180);
            this.grpOptions.TabIndex = 19;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Option Settings";
            // 
            // flxOptions
            // 
            this.flxOptions.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxOptions.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxOptions.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxOptions.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxOptions.ColumnInfo = resources.GetString("flxOptions.ColumnInfo");
            this.flxOptions.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxOptions.Location = new System.Drawing.Point(5, 17);
            this.flxOptions.Name = "flxOptions";
            this.flxOptions.Rows.Count = 9;
            this.flxOptions.Rows.DefaultSize = 17;
            this.flxOptions.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxOptions.Size = new System.Drawing.Size(352, 155);
            this.flxOptions.TabIndex = 15;
            this.flxOptions.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxOptions_BeforeSelChange);
            this.flxOptions.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxOptions_AfterEdit);
            // 
            // grpFileLocations
            // 
            this.grpFileLocations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFileLocations.Controls.Add(this.btnBrowse);
            this.grpFileLocations.Controls.Add(this.flxFiles);
            this.grpFileLocations.Location = new System.Drawing.Point(3, 6);
            this.grpFileLocations.Name = "grpFileLocations";
            this.grpFileLocations.Size = new System.Drawing.Size(364, 246);
            this.grpFileLocations.TabIndex = 17;
            this.grpFileLocations.TabStop = false;
            this.grpFileLocations.Text = "Default Files";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(230, 212);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(127, 29);
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // flxFiles
            // 
            this.flxFiles.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxFiles.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
            this.flxFiles.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flxFiles.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxFiles.ColumnInfo = resources.GetString("flxFiles.ColumnInfo");
            this.flxFiles.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxFiles.Location = new System.Drawing.Point(6, 17);
            this.flxFiles.Name = "flxFiles";
            this.flxFiles.Rows.Count = 12;
            this.flxFiles.Rows.DefaultSize = 17;
            this.flxFiles.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxFiles.Size = new System.Drawing.Size(352, 189);
            this.flxFiles.TabIndex = 14;
            this.flxFiles.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFiles_BeforeSelChange);
            this.flxFiles.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFiles_AfterEdit);
            // 
            // tcpPlots
            // 
            this.tcpPlots.Controls.Add(this.grpPlotSize);
            this.tcpPlots.Controls.Add(this.btnUpdateExisting);
            this.tcpPlots.Controls.Add(this.lblPlotType);
            this.tcpPlots.Controls.Add(this.cbPlotType);
            this.tcpPlots.Controls.Add(this.tcPlotCustomise);
            this.hlpFile.SetHelpKeyword(this.tcpPlots, "1223");
            this.hlpFile.SetHelpNavigator(this.tcpPlots, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpPlots.Location = new System.Drawing.Point(4, 22);
            this.tcpPlots.Name = "tcpPlots";
            this.tcpPlots.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.hlpFile.SetShowHelp(this.tcpPlots, true);
            this.tcpPlots.Size = new System.Drawing.Size(372, 445);
            this.tcpPlots.TabIndex = 3;
            this.tcpPlots.Text = "Plots";
            this.tcpPlots.UseVisualStyleBackColor = true;
            // 
            // grpPlotSize
            // 
            this.grpPlotSize.Controls.Add(this.flxPlotSize);
            this.grpPlotSize.Location = new System.Drawing.Point(8, 6);
            this.grpPlotSize.Name = "grpPlotSize";
            this.grpPlotSize.Size = new System.Drawing.Size(356, 62);
            this.grpPlotSize.TabIndex = 23;
            this.grpPlotSize.TabStop = false;
            this.grpPlotSize.Text = "Export Plot Size";
            // 
            // flxPlotSize
            // 
            this.flxPlotSize.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPlotSize.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxPlotSize.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPlotSize.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxPlotSize.ColumnInfo = resources.GetString("flxPlotSize.ColumnInfo");
            this.flxPlotSize.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxPlotSize.Location = new System.Drawing.Point(6, 18);
            this.flxPlotSize.Name = "flxPlotSize";
            this.flxPlotSize.Rows.Count = 2;
            this.flxPlotSize.Rows.DefaultSize = 17;
            this.flxPlotSize.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxPlotSize.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPlotSize.Size = new System.Drawing.Size(342, 36);
            this.flxPlotSize.TabIndex = 23;
            this.flxPlotSize.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPlotSize_BeforeSelChange);
            this.flxPlotSize.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPlotSize_AfterEdit);
            // 
            // btnUpdateExisting
            // 
            this.btnUpdateExisting.Location = new System.Drawing.Point(7, 412);
            this.btnUpdateExisting.Name = "btnUpdateExisting";
            this.btnUpdateExisting.Size = new System.Drawing.Size(357, 29);
            this.btnUpdateExisting.TabIndex = 21;
            this.btnUpdateExisting.Text = "Update Existing Grids, Points and Dispersion Objects";
            this.btnUpdateExisting.UseVisualStyleBackColor = true;
            this.btnUpdateExisting.Click += new System.EventHandler(this.btnUpdateExisting_Click);
            // 
            // lblPlotType
            // 
            this.lblPlotType.AutoSize = true;
            this.lblPlotType.Location = new System.Drawing.Point(8, 85);
            this.lblPlotType.Name = "lblPlotType";
            this.lblPlotType.Size = new System.Drawing.Size(52, 13);
            this.lblPlotType.TabIndex = 20;
            this.lblPlotType.Text = "Plot Type";
            // 
            // cbPlotType
            // 
            this.cbPlotType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPlotType.FormattingEnabled = true;
            this.cbPlotType.Items.AddRange(new object[] {
            "Radiation Isopleth",
            "Noise Isopleth",
            "Temperature Isopleth",
            "Concentration Isopleth",
            "Dispersion Plot",
            "Windrose Plot",
            "Dispersion Plot (Volume Conc.)",
            "Concentration Isopleth (LEL Basis)"});
            this.cbPlotType.Location = new System.Drawing.Point(66, 80);
            this.cbPlotType.Name = "cbPlotType";
            this.cbPlotType.Size = new System.Drawing.Size(295, 21);
            this.cbPlotType.TabIndex = 19;
            this.cbPlotType.SelectedIndexChanged += new System.EventHandler(this.cbPlotType_SelectedIndexChanged);
            // 
            // tcPlotCustomise
            // 
            this.tcPlotCustomise.Controls.Add(this.tcpDims);
            this.tcPlotCustomise.Controls.Add(this.tcpDetails);
            this.tcPlotCustomise.Controls.Add(this.tcpContour);
            this.tcPlotCustomise.Controls.Add(this.tcpText);
            this.tcPlotCustomise.Location = new System.Drawing.Point(7, 108);
            this.tcPlotCustomise.Name = "tcPlotCustomise";
            this.tcPlotCustomise.SelectedIndex = 0;
            this.tcPlotCustomise.Size = new System.Drawing.Size(358, 298);
            this.tcPlotCustomise.TabIndex = 18;
            this.tcPlotCustomise.SelectedIndexChanged += new System.EventHandler(this.tcPlotCustomise_SelectedIndexChanged);
            // 
            // tcpDims
            // 
            this.tcpDims.Controls.Add(this.grpPlotDims);
            this.tcpDims.Location = new System.Drawing.Point(4, 22);
            this.tcpDims.Name = "tcpDims";
            this.tcpDims.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.tcpDims.Size = new System.Drawing.Size(350, 272);
            this.tcpDims.TabIndex = 3;
            this.tcpDims.Text = "Dimensions";
            this.tcpDims.UseVisualStyleBackColor = true;
            // 
            // grpPlotDims
            // 
            this.grpPlotDims.Controls.Add(this.lblDimensionsMM);
            this.grpPlotDims.Controls.Add(this.tbLegendCols);
            this.grpPlotDims.Controls.Add(this.lblLegendCols);
            this.grpPlotDims.Controls.Add(this.flxPlotDims);
            this.grpPlotDims.Location = new System.Drawing.Point(2, 2);
            this.grpPlotDims.Name = "grpPlotDims";
            this.grpPlotDims.Size = new System.Drawing.Size(342, 189);
            this.grpPlotDims.TabIndex = 6;
            this.grpPlotDims.TabStop = false;
            this.grpPlotDims.Text = "Plot Dimensions";
            // 
            // lblDimensionsMM
            // 
            this.lblDimensionsMM.AutoSize = true;
            this.lblDimensionsMM.Location = new System.Drawing.Point(9, 167);
            this.lblDimensionsMM.Name = "lblDimensionsMM";
            this.lblDimensionsMM.Size = new System.Drawing.Size(109, 13);
            this.lblDimensionsMM.TabIndex = 9;
            this.lblDimensionsMM.Text = "Dimensions are in mm";
            // 
            // tbLegendCols
            // 
            this.tbLegendCols.Location = new System.Drawing.Point(129, 117);
            this.tbLegendCols.Name = "tbLegendCols";
            this.tbLegendCols.Size = new System.Drawing.Size(60, 20);
            this.tbLegendCols.TabIndex = 8;
            this.tbLegendCols.Leave += new System.EventHandler(this.tbLegendCols_Leave);
            // 
            // lblLegendCols
            // 
            this.lblLegendCols.AutoSize = true;
            this.lblLegendCols.Location = new System.Drawing.Point(6, 119);
            this.lblLegendCols.Name = "lblLegendCols";
            this.lblLegendCols.Size = new System.Drawing.Size(86, 13);
            this.lblLegendCols.TabIndex = 7;
            this.lblLegendCols.Text = "Legend Columns";
            // 
            // flxPlotDims
            // 
            this.flxPlotDims.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPlotDims.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxPlotDims.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPlotDims.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxPlotDims.ColumnInfo = resources.GetString("flxPlotDims.ColumnInfo");
            this.flxPlotDims.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxPlotDims.Location = new System.Drawing.Point(5, 18);
            this.flxPlotDims.Name = "flxPlotDims";
            this.flxPlotDims.Rows.Count = 5;
            this.flxPlotDims.Rows.DefaultSize = 17;
            this.flxPlotDims.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxPlotDims.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPlotDims.Size = new System.Drawing.Size(331, 87);
            this.flxPlotDims.TabIndex = 1;
            this.flxPlotDims.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPlotDims_BeforeSelChange);
            this.flxPlotDims.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPlotDims_AfterEdit);
            // 
            // tcpDetails
            // 
            this.tcpDetails.Controls.Add(this.grpDetails);
            this.hlpFile.SetHelpKeyword(this.tcpDetails, "1224");
            this.hlpFile.SetHelpNavigator(this.tcpDetails, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpDetails.Location = new System.Drawing.Point(4, 22);
            this.tcpDetails.Name = "tcpDetails";
            this.tcpDetails.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.hlpFile.SetShowHelp(this.tcpDetails, true);
            this.tcpDetails.Size = new System.Drawing.Size(350, 272);
            this.tcpDetails.TabIndex = 1;
            this.tcpDetails.Text = "Plot Details";
            this.tcpDetails.UseVisualStyleBackColor = true;
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.tbFillTransparency);
            this.grpDetails.Controls.Add(this.lblFillTransparency);
            this.grpDetails.Controls.Add(this.cbFillContours);
            this.grpDetails.Controls.Add(this.lblColour);
            this.grpDetails.Controls.Add(this.flxDetails);
            this.grpDetails.Location = new System.Drawing.Point(2, 2);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(342, 212);
            this.grpDetails.TabIndex = 3;
            this.grpDetails.TabStop = false;
            this.grpDetails.Text = "Plot Details";
            // 
            // tbFillTransparency
            // 
            this.tbFillTransparency.Location = new System.Drawing.Point(127, 184);
            this.tbFillTransparency.Name = "tbFillTransparency";
            this.tbFillTransparency.Size = new System.Drawing.Size(60, 20);
            this.tbFillTransparency.TabIndex = 6;
            this.tbFillTransparency.Leave += new System.EventHandler(this.tbFillTransparency_Leave);
            // 
            // lblFillTransparency
            // 
            this.lblFillTransparency.AutoSize = true;
            this.lblFillTransparency.Location = new System.Drawing.Point(4, 186);
            this.lblFillTransparency.Name = "lblFillTransparency";
            this.lblFillTransparency.Size = new System.Drawing.Size(87, 13);
            this.lblFillTransparency.TabIndex = 5;
            this.lblFillTransparency.Text = "Fill Transparency";
            // 
            // cbFillContours
            // 
            this.cbFillContours.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbFillContours.Location = new System.Drawing.Point(4, 166);
            this.cbFillContours.Name = "cbFillContours";
            this.cbFillContours.Size = new System.Drawing.Size(137, 17);
            this.cbFillContours.TabIndex = 2;
            this.cbFillContours.Text = "Fill Contours";
            this.cbFillContours.UseVisualStyleBackColor = true;
            this.cbFillContours.CheckedChanged += new System.EventHandler(this.cbFillContours_CheckedChanged);
            // 
            // lblColour
            // 
            this.lblColour.AutoSize = true;
            this.lblColour.Location = new System.Drawing.Point(4, 152);
            this.lblColour.Name = "lblColour";
            this.lblColour.Size = new System.Drawing.Size(146, 13);
            this.lblColour.TabIndex = 1;
            this.lblColour.Text = "Double click colour to update";
            // 
            // flxDetails
            // 
            this.flxDetails.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxDetails.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxDetails.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxDetails.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxDetails.ColumnInfo = resources.GetString("flxDetails.ColumnInfo");
            this.flxDetails.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxDetails.Location = new System.Drawing.Point(5, 20);
            this.flxDetails.Name = "flxDetails";
            this.flxDetails.Rows.Count = 7;
            this.flxDetails.Rows.DefaultSize = 17;
            this.flxDetails.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxDetails.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxDetails.Size = new System.Drawing.Size(331, 106);
            this.flxDetails.TabIndex = 0;
            this.flxDetails.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxDetails_BeforeSelChange);
            this.flxDetails.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_BeforeEdit);
            this.flxDetails.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxDetails_AfterEdit);
            this.flxDetails.DoubleClick += new System.EventHandler(this.flxDetails_DoubleClick);
            // 
            // tcpContour
            // 
            this.tcpContour.Controls.Add(this.grpContour);
            this.hlpFile.SetHelpKeyword(this.tcpContour, "1225");
            this.hlpFile.SetHelpNavigator(this.tcpContour, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpContour.Location = new System.Drawing.Point(4, 22);
            this.tcpContour.Name = "tcpContour";
            this.tcpContour.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.hlpFile.SetShowHelp(this.tcpContour, true);
            this.tcpContour.Size = new System.Drawing.Size(350, 272);
            this.tcpContour.TabIndex = 0;
            this.tcpContour.Text = "Contour Details";
            this.tcpContour.UseVisualStyleBackColor = true;
            // 
            // grpContour
            // 
            this.grpContour.Controls.Add(this.lblDCColour);
            this.grpContour.Controls.Add(this.flxContourProps);
            this.grpContour.Location = new System.Drawing.Point(2, 2);
            this.grpContour.Name = "grpContour";
            this.grpContour.Size = new System.Drawing.Size(342, 248);
            this.grpContour.TabIndex = 5;
            this.grpContour.TabStop = false;
            this.grpContour.Text = "Contour Details";
            // 
            // lblDCColour
            // 
            this.lblDCColour.AutoSize = true;
            this.lblDCColour.Location = new System.Drawing.Point(6, 231);
            this.lblDCColour.Name = "lblDCColour";
            this.lblDCColour.Size = new System.Drawing.Size(146, 13);
            this.lblDCColour.TabIndex = 6;
            this.lblDCColour.Text = "Double click colour to update";
            // 
            // flxContourProps
            // 
            this.flxContourProps.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxContourProps.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxContourProps.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxContourProps.ColumnInfo = resources.GetString("flxContourProps.ColumnInfo");
            this.flxContourProps.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxContourProps.Location = new System.Drawing.Point(5, 20);
            this.flxContourProps.Name = "flxContourProps";
            this.flxContourProps.Rows.Count = 12;
            this.flxContourProps.Rows.DefaultSize = 17;
            this.flxContourProps.Rows.Fixed = 2;
            this.flxContourProps.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxContourProps.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxContourProps.Size = new System.Drawing.Size(331, 208);
            this.flxContourProps.TabIndex = 1;
            this.flxContourProps.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxContourProps_BeforeSelChange);
            this.flxContourProps.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxContourProps_BeforeEdit);
            this.flxContourProps.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxContourProps_AfterEdit);
            this.flxContourProps.DoubleClick += new System.EventHandler(this.flxContourProps_DoubleClick);
            // 
            // tcpText
            // 
            this.tcpText.Controls.Add(this.grpPlotText);
            this.hlpFile.SetHelpKeyword(this.tcpText, "1226");
            this.hlpFile.SetHelpNavigator(this.tcpText, System.Windows.Forms.HelpNavigator.TopicId);
            this.tcpText.Location = new System.Drawing.Point(4, 22);
            this.tcpText.Name = "tcpText";
            this.tcpText.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.hlpFile.SetShowHelp(this.tcpText, true);
            this.tcpText.Size = new System.Drawing.Size(350, 272);
            this.tcpText.TabIndex = 2;
            this.tcpText.Text = "Text Details";
            this.tcpText.UseVisualStyleBackColor = true;
            // 
            // grpPlotText
            // 
            this.grpPlotText.Controls.Add(this.lblClickSample);
            this.grpPlotText.Controls.Add(this.flxPlotText);
            this.grpPlotText.Location = new System.Drawing.Point(2, 2);
            this.grpPlotText.Name = "grpPlotText";
            this.grpPlotText.Size = new System.Drawing.Size(342, 188);
            this.grpPlotText.TabIndex = 5;
            this.grpPlotText.TabStop = false;
            this.grpPlotText.Text = "Plot Text";
            // 
            // lblClickSample
            // 
            this.lblClickSample.AutoSize = true;
            this.lblClickSample.Location = new System.Drawing.Point(4, 167);
            this.lblClickSample.Name = "lblClickSample";
            this.lblClickSample.Size = new System.Drawing.Size(170, 13);
            this.lblClickSample.TabIndex = 2;
            this.lblClickSample.Text = "Double click sample text to update";
            // 
            // flxPlotText
            // 
            this.flxPlotText.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxPlotText.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.flxPlotText.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxPlotText.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxPlotText.ColumnInfo = resources.GetString("flxPlotText.ColumnInfo");
            this.flxPlotText.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxPlotText.Location = new System.Drawing.Point(5, 18);
            this.flxPlotText.Name = "flxPlotText";
            this.flxPlotText.Rows.Count = 8;
            this.flxPlotText.Rows.DefaultSize = 17;
            this.flxPlotText.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxPlotText.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxPlotText.Size = new System.Drawing.Size(331, 141);
            this.flxPlotText.TabIndex = 1;
            this.flxPlotText.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxPlotText_BeforeSelChange);
            this.flxPlotText.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxPlotText_AfterEdit);
            this.flxPlotText.DoubleClick += new System.EventHandler(this.flxPlotText_DoubleClick);
            // 
            // tcpSALimits
            // 
            this.tcpSALimits.Controls.Add(this.btnUpdateStackSA);
            this.tcpSALimits.Controls.Add(this.grpSALimits);
            this.tcpSALimits.Location = new System.Drawing.Point(4, 22);
            this.tcpSALimits.Name = "tcpSALimits";
            this.tcpSALimits.Size = new System.Drawing.Size(372, 445);
            this.tcpSALimits.TabIndex = 4;
            this.tcpSALimits.Text = "Sterile Area Limits";
            this.tcpSALimits.UseVisualStyleBackColor = true;
            // 
            // btnUpdateStackSA
            // 
            this.btnUpdateStackSA.Location = new System.Drawing.Point(4, 256);
            this.btnUpdateStackSA.Name = "btnUpdateStackSA";
            this.btnUpdateStackSA.Size = new System.Drawing.Size(363, 29);
            this.btnUpdateStackSA.TabIndex = 22;
            this.btnUpdateStackSA.Text = "Update Existing Stack Objects";
            this.btnUpdateStackSA.UseVisualStyleBackColor = true;
            this.btnUpdateStackSA.Click += new System.EventHandler(this.btnUpdateStackSA_Click);
            // 
            // grpSALimits
            // 
            this.grpSALimits.Controls.Add(this.flxSALimits);
            this.grpSALimits.Location = new System.Drawing.Point(4, 11);
            this.grpSALimits.Name = "grpSALimits";
            this.grpSALimits.Size = new System.Drawing.Size(364, 239);
            this.grpSALimits.TabIndex = 18;
            this.grpSALimits.TabStop = false;
            this.grpSALimits.Text = "Sterile Area Limits";
            // 
            // flxSALimits
            // 
            this.flxSALimits.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flxSALimits.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flxSALimits.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flxSALimits.ColumnInfo = resources.GetString("flxSALimits.ColumnInfo");
            this.flxSALimits.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.flxSALimits.Location = new System.Drawing.Point(6, 18);
            this.flxSALimits.Name = "flxSALimits";
            this.flxSALimits.Rows.Count = 12;
            this.flxSALimits.Rows.DefaultSize = 17;
            this.flxSALimits.Rows.Fixed = 2;
            this.flxSALimits.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flxSALimits.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.flxSALimits.Size = new System.Drawing.Size(241, 206);
            this.flxSALimits.TabIndex = 14;
            this.flxSALimits.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxSALimits_BeforeSelChange);
            this.flxSALimits.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxSALimits_AfterEdit);
            // 
            // btnRead
            // 
            this.btnRead.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRead.Location = new System.Drawing.Point(5, 485);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(126, 29);
            this.btnRead.TabIndex = 9;
            this.btnRead.Text = "Read Preferences";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(251, 485);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(126, 29);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save Preferences";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // viewPreferences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 521);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.tcPreferences);
            this.hlpFile.SetHelpKeyword(this, "1220");
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = globals.AppIcon;
            this.MinimumSize = new System.Drawing.Size(398, 558);
            this.Name = "viewPreferences";
            this.hlpFile.SetShowHelp(this, true);
            this.Text = "Preferences";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.viewPreferences_FormClosed);
            this.Load += new System.EventHandler(this.viewPreferences_Load);
            this.tcPreferences.ResumeLayout(false);
            this.tcpUnits.ResumeLayout(false);
            this.grpUnitSelect.ResumeLayout(false);
            this.grpUnitSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxUnitSelect)).EndInit();
            this.grpUnitSet.ResumeLayout(false);
            this.grpUnitSet.PerformLayout();
            this.tcpFiles.ResumeLayout(false);
            this.grpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxOptions)).EndInit();
            this.grpFileLocations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxFiles)).EndInit();
            this.tcpPlots.ResumeLayout(false);
            this.tcpPlots.PerformLayout();
            this.grpPlotSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotSize)).EndInit();
            this.tcPlotCustomise.ResumeLayout(false);
            this.tcpDims.ResumeLayout(false);
            this.grpPlotDims.ResumeLayout(false);
            this.grpPlotDims.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotDims)).EndInit();
            this.tcpDetails.ResumeLayout(false);
            this.grpDetails.ResumeLayout(false);
            this.grpDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxDetails)).EndInit();
            this.tcpContour.ResumeLayout(false);
            this.grpContour.ResumeLayout(false);
            this.grpContour.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxContourProps)).EndInit();
            this.tcpText.ResumeLayout(false);
            this.grpPlotText.ResumeLayout(false);
            this.grpPlotText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flxPlotText)).EndInit();
            this.tcpSALimits.ResumeLayout(false);
            this.grpSALimits.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flxSALimits)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
