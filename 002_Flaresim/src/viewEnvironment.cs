/*
 * Edits one fswEnvironment through a window with three tabs: atmospheric, background and
 * transmissivity grids; wind rose mode and tables; and dispersion settings. Most grids use column
 * 0 for row labels, column 1 for a unit symbol and column 2 for the value, while the two wind rose
 * tables keep their unit in cell [1,1] and their values below it in column 1. BeforeEdit handlers
 * load a unit or choice list into the cell about to be edited, and AfterEdit handlers validate the
 * entered text into the model and redraw the cell from it. On load the grid layouts are built
 * once, then UpdateData fills only the selected tab, UpdateResults redraws the transmissivity rows
 * and UpdateStatus sets the status box. The _inupdate flag is raised around each of these
 * refreshes so the change events they raise do not write back into the model.
 */
using Flaresim.ErrorHandling;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Flaresim;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

namespace Flaresim
{
    public partial class viewEnvironment : Form
    {
        /// <summary>
        /// Environment shown and edited by every handler; it is assigned only by the constructor.
        /// </summary>
        private fswEnvironment _envObj;
        /// <summary>
        /// True while UpdateData, UpdateResults or UpdateStatus write to controls; the check box
        /// and radio handlers test it so a refresh is not taken as user input.
        /// </summary>
        private bool _inupdate;
        private generics _generics = new generics();
        #region Construction/Close

        /// <summary>
        /// Stores theEnv for all handlers and binds help; grid labels, merges and values are filled
        /// later, in viewEnvironment_Load.
        /// </summary>
        public viewEnvironment(fswEnvironment theEnv)
        {
            InitializeComponent();
            //  InitialiseOverall and InitializeWindRose are now done when the form loads
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            this.hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.hlpFile.SetHelpKeyword(this, "1271");
            _envObj = theEnv;
            
        }

        /// <summary>
        /// Layout comes before data: the Initialise methods write labels, header styles and merge
        /// settings, and the Update methods then fill the unit and value cells those layouts
        /// define.
        /// </summary>
        private void viewEnvironment_Load(object sender, EventArgs e)
        {
            InitialiseOverall();
            InitialiseWindRose();
            InitialiseDispersion();
            UpdateData();
            UpdateResults();
            UpdateStatus();
        }
        /// <summary>
        /// Acts only on user clicks, not on the writes UpdateStatus makes under _inupdate.
        /// </summary>
        private void chkIgnoreEnv_CheckedChanged(object sender, EventArgs e)
        {
            // Outcomes: checking the box on an active environment calls Ignore; any change while
            // the environment is inactive calls Activate; unchecking an active environment does
            // nothing here.
            if (!this._inupdate)
            {
                // Records the check box in the shared fswFlaresim.LastFocus before changing the
                // model.
                fswFlaresim.LastFocus = this.chkIgnoreEnv;
                if (this.chkIgnoreEnv.Checked && this._envObj.IsActive)
                {
                    this._envObj.Ignore();
                }
                else if (!this._envObj.IsActive)
                {
                    this._envObj.Activate();
                }
            }
        }

        /// <summary>
        /// A UserClosing close is cancelled and turned into Hide, so this same form and its
        /// environment stay available to be shown again; closes for any other reason, such as
        /// application shutdown, go ahead.
        /// </summary>
        private void viewEnvironment_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Compares the enum's name as a string rather than the enum value; the effect is the
            // same test for CloseReason.UserClosing.
            if (e.CloseReason.ToString() == "UserClosing")
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Clears the shared LastFocus instead of pointing it at a control on this form, then asks
        /// the environment to delete itself; the form does not close or hide itself here.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            fswFlaresim.LastFocus = null;
            _envObj.Delete();
        }

        /// <summary>
        /// The name is written only when the box loses focus, not on every keystroke.
        /// </summary>
        private void tbEnvName_Leave(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                _envObj.SetName(tbEnvName.Text);
                // Reloads the text box from _envObj.Name, so whatever SetName stored replaces the
                // typed text.
                UpdateData();
            }
        }

        /// <summary>
        /// UpdateData redraws only the selected page, so switching tabs is what refreshes each page
        /// with current units and values.
        /// </summary>
        private void tcEnvironment_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateData();
        }



        #endregion

        #region Overall Tab Methods

        /// <summary>
        /// Builds the three Overall grids. Header rows get header style and the same text written
        /// across columns 0 to 2; data rows keep label, unit and value cells separate. Each grid
        /// starts with row 1, column 2 selected.
        /// </summary>
        private void InitialiseOverall()
        {
            grids.UpdateSize(flxEnvironment, false);
            this.flxEnvironment.Styles.Normal.WordWrap = true;
            flxEnvironment.Rows[0].AllowMerging = true;

            // Setting Data on the range writes the header text into all three cells of row 0.
            CellRange crg = flxEnvironment.GetCellRange(0, 0, 0, 2);
            crg.Data = "Wind";
            flxEnvironment.Rows[0].Style = grids.HeaderStyle;
            flxEnvironment[1, 0] = "Speed";
            flxEnvironment[2, 0] = "Direction";
            // Rows 1 and 2 are data rows, so merging is turned off to keep unit and value cells
            // independent.
            flxEnvironment.Rows[1].AllowMerging = false;
            flxEnvironment.Rows[2].AllowMerging = false;

            flxEnvironment.Rows[3].AllowMerging = true;
            CellRange crg1 = flxEnvironment.GetCellRange(3, 0, 3, 2);
            crg1.Data = "Atmosphere";
            flxEnvironment.Rows[3].Style = grids.HeaderStyle;
            // Rows 1, 2, 4, 5 and 6 are fixed keys: BeforeEdit, AfterEdit and UpdateData_Overall
            // all map these row numbers to the same quantities of _envObj.
            flxEnvironment[4, 0] = "Temperature";

            flxEnvironment[5, 0] = "Humidity";
            flxEnvironment[6, 0] = "Pressure"; 

            flxEnvironment.Styles.Focus.BackColor = grids.FocusStyle.BackColor;
            // Initial selection on the value cell of the first data row.
            flxEnvironment.Select(1, 2);

            // background grid
            grids.UpdateSize(flxBackground, false);
            flxBackground.Rows[0].AllowMerging = true;

            CellRange crg2 = flxBackground.GetCellRange(0, 0, 0, 2);
            crg2.Data = "Background";
            flxBackground.Rows[0].Style = grids.HeaderStyle;
            flxBackground[1, 0] = "Solar Radiation";
            flxBackground[2, 0] = "Noise";

            flxBackground.Styles.Focus.BackColor = grids.FocusStyle.BackColor;
            flxBackground.Select(1, 2);

            //transmissivity grid

            grids.UpdateSize(flxTransmissivity, false);
            flxTransmissivity.Rows[0].AllowMerging = true;

            CellRange crg3 = flxTransmissivity.GetCellRange(0, 0, 0, 2);
            crg3.Data = "Transmissivity";
            flxTransmissivity.Rows[0].Style = grids.HeaderStyle;
            flxTransmissivity[1, 0] = "Method";
            // Row 1 is merged across the unit and value columns because the method is a choice
            // with no unit.
            flxTransmissivity.Rows[1].AllowMerging = true;
            crg3 = flxTransmissivity.GetCellRange(1, 1, 1, 2);
            // The merged method cells are styled as a specified value.
            crg3.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            flxTransmissivity[2, 0] = "Transmissivity Spec.";
            // Row 3 stays hidden until DisplayTransmissivityMethod finds a method other than
            // UserSpecified.
            flxTransmissivity.Rows[3].Visible = false;
            flxTransmissivity.Styles.Focus.BackColor = grids.FocusStyle.BackColor;
            flxTransmissivity.Select(1, 2);
        }

        /// <summary>
        /// Writes the check box into the model only for user clicks; UpdateData_Overall sets the
        /// box from UseSolarRadiation.Value under _inupdate.
        /// </summary>
        private void chkUseSolarRadiation_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                this._envObj.UseSolarRadiation.SpecifiedValue = this.chkUseSolarRadiation.Checked;
            }
        }

        /// <summary>
        /// Same rule as the solar radiation box, for UseBackgroundNoise.
        /// </summary>
        private void chkUseBackgroundNoise_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                this._envObj.UseBackgroundNoise.SpecifiedValue = this.chkUseBackgroundNoise.Checked;
            }
        }
   
        #region Environment Grid

        /// <summary>
        /// Cancels any selection that would include the label column, so no click or key move can
        /// land on a row label.
        /// </summary>
        private void flxEnvironment_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.ContainsCol(0))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Before a unit cell opens, loads the unit list for that row's quantity into column 1's
        /// ComboList so the editor shows a drop-down. Header rows 0 and 3 fall to the default case,
        /// which cancels the edit and clears the list. Column 2 edits are not filtered here.
        /// </summary>
        private void flxEnvironment_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        ((RowCol)flxEnvironment.Cols[1]).ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                        break;
                    case 2:
                        ((RowCol)flxEnvironment.Cols[1]).ComboList = fswFlaresim.UnitMgr.PlaneAngle.FlexGridText;
                        break;
                    case 4:
                        ((RowCol)flxEnvironment.Cols[1]).ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
                        break;
                    case 5:
                        ((RowCol)flxEnvironment.Cols[1]).ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                        break;
                    case 6:
                        ((RowCol)flxEnvironment.Cols[1]).ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
                        break;
                    default:
                        e.Cancel = true;
                        ((RowCol)flxEnvironment.Cols[1]).ComboList = "";
                        break;
                }
            }
            
        }

        /// <summary>
        /// Column 2 edits validate the typed text in the unit shown in column 1 of the same row and
        /// then redraw the cell from the model. Column 1 edits mean the unit changed, so the value
        /// cell is rewritten from the stored quantity formatted in the new unit. Any failure is
        /// rethrown wrapped with this handler's name.
        /// </summary>
        private void flxEnvironment_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Records this grid in the shared fswFlaresim.LastFocus before any model write.
                fswFlaresim.LastFocus = flxEnvironment;
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // Example: typing 10 in row 1 passes "10" and the velocity symbol in
                            // [1,1] to WindSpeed.ValidateUnitValue; UpdateValue then redraws [1,2]
                            // from the model in that same unit.
                            _envObj.WindSpeed.ValidateUnitValue(flxEnvironment[1, 2].ToString(), flxEnvironment[1, 1].ToString(), false);
                            grids.UpdateValue(flxEnvironment, 1, 2, _envObj.WindSpeed, flxEnvironment[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            _envObj.WindDirection.ValidateUnitValue(flxEnvironment[2, 2].ToString(), flxEnvironment[2, 1].ToString(), false);
                            grids.UpdateValue(flxEnvironment, 2, 2, _envObj.WindDirection, flxEnvironment[2, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            _envObj.Temperature.ValidateUnitValue(flxEnvironment[4, 2].ToString(), flxEnvironment[4, 1].ToString(), false);
                            grids.UpdateValue(flxEnvironment, 4, 2, _envObj.Temperature, flxEnvironment[4, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            _envObj.Humidity.ValidateUnitValue(flxEnvironment[5, 2].ToString(), flxEnvironment[5, 1].ToString(), false);
                            grids.UpdateValue(flxEnvironment, 5, 2, _envObj.Humidity, flxEnvironment[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            _envObj.Pressure.ValidateUnitValue(flxEnvironment[6, 2].ToString(), flxEnvironment[6, 1].ToString(), false);
                            grids.UpdateValue(flxEnvironment, 6, 2, _envObj.Pressure, flxEnvironment[6, 1].ToString(), "sigfig");
                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // Only the display changes on a unit switch; the quantity is not
                            // revalidated.
                            flxEnvironment[1, 2] = _envObj.WindSpeed.GetValueWithFormat(flxEnvironment[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            flxEnvironment[2, 2] = _envObj.WindDirection.GetValueWithFormat(flxEnvironment[2, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            flxEnvironment[4, 2] = _envObj.Temperature.GetValueWithFormat(flxEnvironment[4, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            flxEnvironment[5, 2] = _envObj.Humidity.GetValueWithFormat(flxEnvironment[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            flxEnvironment[6, 2] = _envObj.Pressure.GetValueWithFormat(flxEnvironment[6, 1].ToString(), "sigfig");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxEnvironment_AfterEdit:", ex);
            }
        }
        #endregion

        #region Background Grid

        /// <summary>
        /// Keeps the selection off the label column, as in the environment grid.
        /// </summary>
        private void flxBackground_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.ContainsCol(0))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Row 1 gets radiation units and row 2 noise units; header row 0 is cancelled with the
        /// list cleared.
        /// </summary>
        private void flxBackground_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        ((RowCol)flxBackground.Cols[1]).ComboList = fswFlaresim.UnitMgr.Radiation.FlexGridText;
                        break;
                    case 2:
                        ((RowCol)flxBackground.Cols[1]).ComboList = fswFlaresim.UnitMgr.Noise.FlexGridText;
                        break;
                    default:
                        e.Cancel = true;
                        ((RowCol)flxBackground.Cols[1]).ComboList = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Same validate-then-redraw pattern as the environment grid, for SolarRadiation in row 1
        /// and Noise in row 2.
        /// </summary>
        private void flxBackground_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxBackground;
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            _envObj.SolarRadiation.ValidateUnitValue(flxBackground[1, 2].ToString(), flxBackground[1, 1].ToString(), false);
                            grids.UpdateValue(flxBackground, 1, 2, _envObj.SolarRadiation, flxBackground[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            _envObj.Noise.ValidateUnitValue(flxBackground[2, 2].ToString(), flxBackground[2, 1].ToString(), false);
                            grids.UpdateValue(flxBackground, 2, 2, _envObj.Noise, flxBackground[2, 1].ToString(), "sigfig");
                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // Unit changed: rewrite the value cell in the new unit without
                            // revalidating.
                            flxBackground[1, 2] = _envObj.SolarRadiation.GetValueWithFormat(flxBackground[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            flxBackground[2, 2] = _envObj.Noise.GetValueWithFormat(flxBackground[2, 1].ToString(), "sigfig");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxBackground_AfterEdit:", ex);
            }
        }
        #endregion

        #region Transmissivity Grid
        /// <summary>
        /// Blocks the label column and the header row, leaving only the method and value rows
        /// selectable.
        /// </summary>
        private void flxTransmissivity_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.ContainsCol(0))
            {
                e.Cancel = true;
            }
            if (e.NewRange.ContainsRow(0))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Because row 1 is merged across columns 1 and 2, the edit may report either column, so
        /// both columns get the method choice list for row 1. Rows 2 and 3 in column 1 get fraction
        /// units.
        /// </summary>
        private void flxTransmissivity_BeforeEdit(object sender, RowColEventArgs e)
        {

            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        ((RowCol)flxTransmissivity.Cols[1]).ComboList = this._envObj.TransmissivityMethodString.ChoiceText;
                        break;
                    case 2:
                    case 3:
                        ((RowCol)flxTransmissivity.Cols[1]).ComboList = fswFlaresim.UnitMgr.Fraction.FlexGridText;
                        break;
                    default:
                        e.Cancel = true;
                        ((RowCol)flxTransmissivity.Cols[1]).ComboList = "";
                        break;
                }
            }

            if (e.Col == 2 )
            {
                switch (e.Row)
                {
                    case 1:
                        ((RowCol)flxTransmissivity.Cols[2]).ComboList = this._envObj.TransmissivityMethodString.ChoiceText;
                        break;
                    // In column 2, row 2 is editable only in UserSpecified mode and row 3 is
                    // always cancelled by the default case, so the minimum and maximum can be
                    // shown in another unit but not typed.
                    case 2:
                        ((RowCol)flxTransmissivity.Cols[2]).ComboList = "";
                        if (this._envObj.TransmissivityMethodString.Value != "UserSpecified") e.Cancel = true;
                        break;
                    default:
                        e.Cancel = true;
                        ((RowCol)flxTransmissivity.Cols[2]).ComboList = "";
                        break;
                }
            }
        }

        /// <summary>
        /// A method change, from either column of the merged row, is validated only if it differs
        /// from the current method, then DisplayTransmissivityMethod relabels and refills the rows.
        /// A unit change on row 2 redraws Transmissivity or TransmissivityMin depending on the
        /// method; row 3 is redrawn only when it is showing.
        /// </summary>
        private void flxTransmissivity_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxTransmissivity;
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // Leaving the method unchanged skips both validation and the relayout.
                            if (flxTransmissivity[1, 2].ToString() != this._envObj.TransmissivityMethodString.Value)
                            {
                                this._envObj.TransmissivityMethodString.ValidateString(flxTransmissivity[1, 2].ToString(), false);
                                DisplayTransmissivityMethod();
                            }
                            break;
                        case 2:
                            // Same guard as BeforeEdit: a typed value is stored only in
                            // UserSpecified mode.
                            if (this._envObj.TransmissivityMethodString.Value == "UserSpecified")
                            {
                                _envObj.Transmissivity.ValidateUnitValue(flxTransmissivity[2, 2].ToString(), flxTransmissivity[2, 1].ToString(), false);
                                grids.UpdateValue(flxTransmissivity, 2, 2, _envObj.Transmissivity, flxTransmissivity[2, 1].ToString(), "sigfig");
                            }
                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            if (flxTransmissivity[1, 1].ToString() != this._envObj.TransmissivityMethodString.Value)
                            {
                                this._envObj.TransmissivityMethodString.ValidateString(flxTransmissivity[1, 1].ToString(), false);
                                DisplayTransmissivityMethod();
                            }
                            break;
                        case 2:
                            if (this._envObj.TransmissivityMethodString.Value == "UserSpecified")
                            {
                                grids.UpdateValue(flxTransmissivity, 2, 2, _envObj.Transmissivity, flxTransmissivity[2, 1].ToString(), "sigfig");
                            }
                            else
                            {
                                // Outside UserSpecified, row 2 shows the minimum, so the unit
                                // change is applied to TransmissivityMin.
                                grids.UpdateValue(flxTransmissivity, 2, 2, _envObj.TransmissivityMin, flxTransmissivity[2, 1].ToString(), "sigfig");
                            }
                            break;
                        case 3:
                            if (this._envObj.TransmissivityMethodString.Value != "UserSpecified")
                            {
                                grids.UpdateValue(flxTransmissivity, 3, 2, _envObj.TransmissivityMax, flxTransmissivity[3, 1].ToString(), "sigfig");
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxTransmissivity_AfterEdit:", ex);
            }
        }
        #endregion

        /// <summary>
        /// Writes the current interface unit symbols into every unit cell first, because each
        /// UpdateValue call after them formats its quantity in the symbol read back from that cell.
        /// The check boxes are then set, which raises CheckedChanged but writes nothing while
        /// _inupdate is true, and the transmissivity rows are rebuilt last.
        /// </summary>
        private void UpdateData_Overall()
        {
            unitmanagermain u = fswFlaresim.UnitMgr;
            this.flxEnvironment[1, 1] = u.Velocity.InterfaceUnit.Symbol;
            this.flxEnvironment[2, 1] = u.PlaneAngle.InterfaceUnit.Symbol;
            this.flxEnvironment[4, 1] = u.Temperature.InterfaceUnit.Symbol;
            this.flxEnvironment[5, 1] = u.Percent.InterfaceUnit.Symbol;
            this.flxEnvironment[6, 1] = u.Pressure.InterfaceUnit.Symbol;

            this.flxBackground[1, 1] = u.Radiation.InterfaceUnit.Symbol;
            this.flxBackground[2, 1] = u.Noise.InterfaceUnit.Symbol;

            // Rows 2 and 3 both take fraction units, whether they show the single spec or the
            // min/max pair.
            this.flxTransmissivity[2, 1] = u.Fraction.InterfaceUnit.Symbol;
            this.flxTransmissivity[3, 1] = u.Fraction.InterfaceUnit.Symbol;

            grids.UpdateValue(flxEnvironment, 1, 2, _envObj.WindSpeed, this.flxEnvironment[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxEnvironment, 2, 2, _envObj.WindDirection, this.flxEnvironment[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxEnvironment, 4, 2, _envObj.Temperature, this.flxEnvironment[4, 1].ToString(), "sigfig");
            grids.UpdateValue(flxEnvironment, 5, 2, _envObj.Humidity, this.flxEnvironment[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxEnvironment, 6, 2, _envObj.Pressure, this.flxEnvironment[6, 1].ToString(), "sigfig");

            grids.UpdateValue(flxBackground, 1, 2, _envObj.SolarRadiation, this.flxBackground[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxBackground, 2, 2, _envObj.Noise, this.flxBackground[2, 1].ToString(), "sigfig");

            // Checked is set from Value, while the handlers write SpecifiedValue.
            this.chkUseSolarRadiation.Checked = this._envObj.UseSolarRadiation.Value;
            this.chkUseBackgroundNoise.Checked = this._envObj.UseBackgroundNoise.Value;

            DisplayTransmissivityMethod();

        }


        /// <summary>
        /// Writes the method string into the merged row 1 cells, then branches on the text now in
        /// cell [1,1]. Any method other than UserSpecified shows row 3 and fills rows 2 and 3 with
        /// TransmissivityMin and TransmissivityMax; UserSpecified hides row 3 and puts
        /// Transmissivity in row 2. Used after a method edit, by UpdateData_Overall and by
        /// UpdateResults.
        /// </summary>
        private void DisplayTransmissivityMethod()
        {
            grids.UpdateString(this.flxTransmissivity, 1, 1, 1, 2, this._envObj.TransmissivityMethodString);
            // The label in column 0 of row 2 switches with the mode, so it always names the
            // quantity shown in that row.
            if (this.flxTransmissivity[1, 1].ToString() != "UserSpecified")
            {
                this.flxTransmissivity.Rows[3].Visible = true;
                this.flxTransmissivity[2, 0] = "Minimum Value";
                this.flxTransmissivity[3, 0] = "Maximum Value";
                grids.UpdateValue(flxTransmissivity, 2, 2, _envObj.TransmissivityMin, this.flxTransmissivity[2, 1].ToString(), "sigfig");
                grids.UpdateValue(flxTransmissivity, 3, 2, _envObj.TransmissivityMax, this.flxTransmissivity[3, 1].ToString(), "sigfig");

            }
            else
            {
                this.flxTransmissivity.Rows[3].Visible = false;
                this.flxTransmissivity[2, 0] = "Transmissivity Spec.";
                grids.UpdateValue(flxTransmissivity, 2, 2, _envObj.Transmissivity, this.flxTransmissivity[2, 1].ToString(), "sigfig");
            }
        }

        #endregion

        #region Wind Rose Tab methods

        /// <summary>
        /// Builds both wind rose tables, which sit in the same group box; UpdateData_WindRose shows
        /// one at a time. In each, rows 0 and 1 are headers, [1,1] holds the velocity unit and data
        /// starts at row 2.
        /// </summary>
        private void InitialiseWindRose()
        {
            grids.UpdateSize(this.flxSpeedGrid, false);
            this.flxSpeedGrid.Rows[0].Style = grids.HeaderStyle;
            this.flxSpeedGrid.Rows[1].Style = grids.HeaderStyle;
            // Labels rows 2 to 11 with 1 to 10: i = 1 writes "1" to row 2 and i = 10 writes "10"
            // to row 11, matching the ten speed slots the AfterEdit handler reads.
            for (int i = 1; i < 11; i++)
            {
                this.flxSpeedGrid[i+1, 0] = i.ToString("#0");
            }
             this.flxSpeedGrid.Select(2, 1);
            this.flxSpeedGrid.Styles.Focus.BackColor = grids.FocusStyle.BackColor;

            grids.UpdateSize(this.flxDirectionGrid, 12, true);
            this.flxDirectionGrid.Rows[0].Style = grids.HeaderStyle;
            this.flxDirectionGrid.Rows[1].Style = grids.HeaderStyle;
            // Sixteen compass points clockwise from north, in rows 2 to 17; AfterEdit maps row r
            // to direction index r − 2, so NNE in row 3 is index 1.
            this.flxDirectionGrid[2, 0] = "N";
            this.flxDirectionGrid[3, 0] = "NNE";
            this.flxDirectionGrid[4, 0] = "NE";
            this.flxDirectionGrid[5, 0] = "ENE";
            this.flxDirectionGrid[6, 0] = "E";
            this.flxDirectionGrid[7, 0] = "ESE";
            this.flxDirectionGrid[8, 0] = "SE";
            this.flxDirectionGrid[9, 0] = "SSE";
            this.flxDirectionGrid[10, 0] = "S";
            this.flxDirectionGrid[11, 0] = "SSW";
            this.flxDirectionGrid[12, 0] = "SW";
            this.flxDirectionGrid[13, 0] = "WSW";
            this.flxDirectionGrid[14, 0] = "W";
            this.flxDirectionGrid[15, 0] = "WNW";
            this.flxDirectionGrid[16, 0] = "NW";
            this.flxDirectionGrid[17, 0] = "NNW";

            this.flxDirectionGrid.Select(2, 1);
            this.flxDirectionGrid.Styles.Focus.BackColor = grids.FocusStyle.BackColor;
        }

        /// <summary>
        /// The radio handlers write two flags that together encode the mode: both false means no
        /// wind rose, and exactly one true selects the table. UpdateData_WindRose reads them back
        /// to pick the checked button and the visible table.
        /// </summary>
        private void rbNoWindRose_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                this._envObj.DoWindSpeedArray.SpecifiedValue = false;
                this._envObj.DoWindSpeedvsDirection.SpecifiedValue = false;
            }
        }

        /// <summary>
        /// Speed-array mode: runs every direction over the listed speeds.
        /// </summary>
        private void rbWindSpeedArray_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                this._envObj.DoWindSpeedArray.SpecifiedValue = true;
                this._envObj.DoWindSpeedvsDirection.SpecifiedValue = false;
            }
        }

        /// <summary>
        /// Per-direction mode; this handler alone also records the mode group box in LastFocus.
        /// </summary>
        private void rbWindSpeedvsDirection_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                fswFlaresim.LastFocus = this.grCalcMode;
                this._envObj.DoWindSpeedvsDirection.SpecifiedValue = true;
                this._envObj.DoWindSpeedArray.SpecifiedValue = false;
            }
        }

        /// <summary>
        /// Stores the stack sizing choice only for user clicks, recording the check box in
        /// LastFocus first.
        /// </summary>
        private void chkStackSizing_CheckedChanged(object sender, EventArgs e)
        {
            if (!this._inupdate)
            {
                fswFlaresim.LastFocus = this.chkStackSizing;
                this._envObj.UseWindRoseForStackSizing.SpecifiedValue = this.chkStackSizing.Checked;
            }
        }
        #region Wind Rose Direction Grid

        /// <summary>
        /// Only the unit cell [1,1] gets a velocity drop-down, and it takes the focus style while
        /// being edited; any other edit clears the list and puts the unit cell back in header
        /// style.
        /// </summary>
        private void flxDirectionGrid_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1 && e.Row == 1)
            {
                ((RowCol)flxDirectionGrid.Cols[1]).ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                CellRange crg = flxDirectionGrid.GetCellRange(1, 1);
                crg.Style = grids.FocusStyle;
            }
            else
            {
                ((RowCol)flxDirectionGrid.Cols[1]).ComboList = "";
                CellRange crg = flxDirectionGrid.GetCellRange(1, 1);
                crg.Style = grids.HeaderStyle;
            }
        }
        /// <summary>
        /// A unit change rewrites all sixteen direction speeds in the new unit without revalidating
        /// them.
        /// </summary>
        private void flxDirectionGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxDirectionGrid;
                if (e.Col == 1 && e.Row == 1)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        dimnumber tdv = _envObj.GetWindDirection(i);
                        this.flxDirectionGrid[i + 2, 1] = tdv.GetValueWithFormat(this.flxDirectionGrid[1, 1].ToString(), "sigfig");
                    }
                }
                else if (e.Col == 1 && e.Row >= 2)
                {
                    // Row to index: row 2 (N) is index 0 and row 17 (NNW) is index 15; only the
                    // edited direction is validated and redrawn.
                    dimnumber tdv = _envObj.GetWindDirection(e.Row - 2);
                    tdv.ValidateUnitValue(this.flxDirectionGrid[e.Row, 1].ToString(), this.flxDirectionGrid[1, 1].ToString(), false);
                    grids.UpdateValue(this.flxDirectionGrid, e.Row, 1, tdv, this.flxDirectionGrid[1, 1].ToString(), "sigfig");
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxDirectionGrid_AfterEdit:", ex);
            }
        }
        #endregion

        #region Wind Speed Grid

        /// <summary>
        /// Same pattern as the direction grid, without restyling the unit cell.
        /// </summary>
        private void flxSpeedGrid_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1 && e.Row == 1)
            {
                ((RowCol)flxSpeedGrid.Cols[1]).ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                
            }
            else
            {
                ((RowCol)flxSpeedGrid.Cols[1]).ComboList = "";
            }
        }

        /// <summary>
        /// A unit change redraws speeds 0 to 9 in the new unit. A data edit validates speed index
        /// Row − 2, so row 11 edits index 9.
        /// </summary>
        private void flxSpeedGrid_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxSpeedGrid;
                if (e.Col == 1 && e.Row == 1)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        dimnumber tdv = _envObj.GetWindSpeed(i);
                        this.flxSpeedGrid[i + 2, 1] = tdv.GetValueWithFormat(this.flxSpeedGrid[1, 1].ToString(), "sigfig");
                    }
                }
                else if (e.Col == 1 && e.Row >= 2)
                {
                    dimnumber tdv = _envObj.GetWindSpeed(e.Row - 2);
                    // This is the only validation in the form that passes true as its last
                    // argument.
                    tdv.ValidateUnitValue(this.flxSpeedGrid[e.Row, 1].ToString(), this.flxSpeedGrid[1, 1].ToString(),true);
                    // update the entire grid to ensure ascending sequence
                    for (int i = 0; i < 10; i++)
                    {
                        // All ten rows are redrawn from the model, not just the edited one.
                        tdv = this._envObj.GetWindSpeed(i);
                        grids.UpdateValue(flxSpeedGrid, i+2, 1, tdv, this.flxSpeedGrid[1, 1].ToString(), "sigfig");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxSpeedGrid_AfterEdit:", ex);
            }
        }
        #endregion

        /// <summary>
        /// Picks the visible table from the model flags: DoWindSpeedArray is tested first and shows
        /// the speed table, DoWindSpeedvsDirection shows the direction table, and otherwise the
        /// whole group is hidden. Setting a radio button here raises its CheckedChanged, which
        /// _inupdate turns into a no-op. Both tables are refilled whatever their visibility.
        /// </summary>
        private void UpdateData_WindRose()
        {
            unitmanagermain unitMgr = fswFlaresim.UnitMgr;
            if (this._envObj.DoWindSpeedArray.Value)
            {
                this.rbWindSpeedArray.Checked = true;
                this.grWindSpeedBox.Visible = true;
                this.flxDirectionGrid.Visible = false;
                this.flxSpeedGrid.Visible = true;

            }
            else if (this._envObj.DoWindSpeedvsDirection.Value)
            {
                this.rbWindSpeedvsDirection.Checked = true;
                this.grWindSpeedBox.Visible = true;
                this.flxDirectionGrid.Visible = true;
                this.flxSpeedGrid.Visible = false;
            }
            else
            {
                this.rbNoWindRose.Checked = true;
                this.grWindSpeedBox.Visible = false;
            }

            this.chkStackSizing.Checked = _envObj.UseWindRoseForStackSizing.Value;

            // The unit cell is written first because each UpdateValue below formats in the symbol
            // read back from [1,1].
            this.flxDirectionGrid[1, 1] = unitMgr.Velocity.InterfaceUnit.Symbol;
            for (int i = 0; i < 16; i++)
            {
                dimnumber tdv = _envObj.GetWindDirection(i);
                grids.UpdateValue(this.flxDirectionGrid, i + 2, 1, tdv, this.flxDirectionGrid[1, 1].ToString(), "sigfig");
            }
            this.flxSpeedGrid[1, 1] = unitMgr.Velocity.InterfaceUnit.Symbol;
            // The row count here follows WRWindSpeedSize, with index 0 in row 2.
            for (int i = 0; i < _envObj.WRWindSpeedSize; i++)
            {
                dimnumber tdv = _envObj.GetWindSpeed(i);
                grids.UpdateValue(this.flxSpeedGrid, i + 2, 1, tdv, this.flxSpeedGrid[1, 1].ToString(), "sigfig");
            }
        }


        #endregion

        #region Dispersion Data methods

        /// <summary>
        /// Rows 1 and 2 are choices merged across the unit and value columns; rows 3 and 5 are
        /// lengths with a unit in column 1; row 4 is a second header written across all three
        /// columns; row 6 is a yes/no flag. Selection starts at row 1, column 1.
        /// </summary>
        private void InitialiseDispersion()
        {
            grids.UpdateSize(flxDispData, false);
   
            flxDispData.Rows[0].AllowMerging = true;
            CellRange crg1 = flxDispData.GetCellRange(0, 0, 0, 2);
            crg1.Data = "Dispersion Data";
            flxDispData.Rows[0].Style = grids.HeaderStyle;
            flxDispData[1, 0] = "Atm. Stability Class";
            flxDispData.Rows[1].AllowMerging = true;
            flxDispData[2, 0] = "Terrain Class";
            flxDispData.Rows[2].AllowMerging = true;
            


            flxDispData[3, 0] = "Atm. Surface Roughness";

            flxDispData.Rows[4].AllowMerging = true;
            CellRange crg2 = flxDispData.GetCellRange(4, 0, 4, 2);
            crg2.Data = "Wind Data";
            flxDispData.Rows[4].Style = grids.HeaderStyle;


            flxDispData[5, 0] = "Wind Reference Height";
            flxDispData[6, 0] = "Correct W.Speed For Height*";

            flxDispData.Select(1, 1);
        }

        /// <summary>
        /// Keeps selection off the label column and both header rows, 0 and 4.
        /// </summary>
        private void flxDispData_BeforeSelChange(object sender, RangeEventArgs e)
        {
            if (e.NewRange.ContainsCol(0) || e.NewRange.ContainsRow(0) || e.NewRange.ContainsRow(4))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Rows 1 and 2 are merged, so whichever column the edit reports, both columns receive the
        /// same choice list. Rows 3 and 5 in column 1 get length units; any other column 1 row,
        /// including 6, is cancelled.
        /// </summary>
        private void flxDispData_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        ((RowCol)flxDispData.Cols[1]).ComboList = this._envObj.StabilityClass.ChoiceText;
                        ((RowCol)flxDispData.Cols[2]).ComboList = this._envObj.StabilityClass.ChoiceText;
                        break;
                    case 2:
                        ((RowCol)flxDispData.Cols[1]).ComboList = this._envObj.TerrainClass.ChoiceText;
                        ((RowCol)flxDispData.Cols[2]).ComboList = this._envObj.TerrainClass.ChoiceText;
                        break;
                    case 3:
                    case 5:
                        ((RowCol)flxDispData.Cols[1]).ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        break;
                    default:
                        e.Cancel = true;
                        ((RowCol)flxDispData.Cols[1]).ComboList = "";
                        break;
                }

            }
            // In column 2 only row 6 gets a list, Yes|No; rows 3 and 5 take typed values, and no
            // column 2 edit is cancelled here.
            if (e.Col == 2)
            {
                switch (e.Row)
                {
                    case 1:
                        ((RowCol)flxDispData.Cols[1]).ComboList = this._envObj.StabilityClass.ChoiceText;
                        ((RowCol)flxDispData.Cols[2]).ComboList = this._envObj.StabilityClass.ChoiceText;
                        break;
                    case 2:
                        ((RowCol)flxDispData.Cols[1]).ComboList = this._envObj.TerrainClass.ChoiceText;
                        ((RowCol)flxDispData.Cols[2]).ComboList = this._envObj.TerrainClass.ChoiceText;
                        break;
                    case 6:
                        ((RowCol)flxDispData.Cols[2]).ComboList = "Yes|No";
                        break;
                    default:
                        ((RowCol)flxDispData.Cols[2]).ComboList = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Choice rows are validated only when the text differs from the model but are always
        /// redrawn, so the cells end up showing the model's value. Length rows validate against the
        /// unit in column 1; row 6 goes through ValidateBoolValue and UpdateYesNo. Column 1 edits
        /// on rows 3 and 5 only redraw the value in the new unit.
        /// </summary>
        private void flxDispData_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxDispData;
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // The merged choice rows are handled the same from column 2 as from
                            // column 1.
                            if (_envObj.StabilityClass.Value != flxDispData[1, 2].ToString())
                            {
                                _envObj.StabilityClass.ValidateString(flxDispData[1, 2].ToString(), false);
                            }
                            grids.UpdateString(this.flxDispData, 1, 1, 1, 2, _envObj.StabilityClass);
                            break;
                        case 2:
                            if (_envObj.TerrainClass.Value != flxDispData[2, 2].ToString())
                            {
                                _envObj.TerrainClass.ValidateString(flxDispData[2, 2].ToString(), false);
                            }
                            grids.UpdateString(this.flxDispData, 2, 1, 2, 2, _envObj.TerrainClass);
                            break;
                        case 3:
                            _envObj.SurfaceRoughness.ValidateUnitValue(flxDispData[3, 2].ToString(), flxDispData[3, 1].ToString(), false);
                            grids.UpdateValue(this.flxDispData, 3, 2, _envObj.SurfaceRoughness, flxDispData[3, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            _envObj.WindReferenceHeight.ValidateUnitValue(flxDispData[5, 2].ToString(), flxDispData[5, 1].ToString(), false);
                            grids.UpdateValue(this.flxDispData, 5, 2, _envObj.WindReferenceHeight, flxDispData[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            // The Yes or No text picked from the drop-down is passed to
                            // ValidateBoolValue, then UpdateYesNo redraws the cell from the model.
                            _envObj.CorrectWindSpeedForHeight.ValidateBoolValue(flxDispData[6, 2].ToString());
                            grids.UpdateYesNo(flxDispData, 6, 2, _envObj.CorrectWindSpeedForHeight);
                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            if (_envObj.StabilityClass.Value != flxDispData[1, 1].ToString())
                            {
                                _envObj.StabilityClass.ValidateString(flxDispData[1, 1].ToString(), false);
                            }
                            grids.UpdateString(this.flxDispData, 1, 1, 1, 2, _envObj.StabilityClass);
                            break;
                        case 2:
                            if (_envObj.TerrainClass.Value != flxDispData[2, 1].ToString())
                            {
                                _envObj.TerrainClass.ValidateString(flxDispData[2, 1].ToString(), false);
                            }
                            grids.UpdateString(this.flxDispData, 2, 1, 2, 2, _envObj.TerrainClass);
                            break;
                        case 3:
                            grids.UpdateValue(this.flxDispData, 3, 2, _envObj.SurfaceRoughness, flxDispData[3, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            grids.UpdateValue(this.flxDispData, 5, 2, _envObj.WindReferenceHeight, flxDispData[5, 1].ToString(), "sigfig");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxDispData_AfterEdit:", ex);
            }
        }
        
        /// <summary>
        /// Refreshes the dispersion tab: choice rows, then length unit symbols, then values
        /// formatted in those symbols, then the yes/no flag.
        /// </summary>
        private void UpdateData_Dispersion()
        {
            unitmanagermain unitMgr = fswFlaresim.UnitMgr;

            grids.UpdateString(this.flxDispData, 1, 1, 1, 2, _envObj.StabilityClass);
            grids.UpdateString(this.flxDispData, 2, 1, 2, 2, _envObj.TerrainClass);

            this.flxDispData[3, 1] = unitMgr.Length.InterfaceUnit.Symbol;
            this.flxDispData[5, 1] = unitMgr.Length.InterfaceUnit.Symbol;
            
            grids.UpdateValue(this.flxDispData, 3, 2, _envObj.SurfaceRoughness, flxDispData[3, 1].ToString(), "sigfig");
            grids.UpdateValue(this.flxDispData, 5, 2, _envObj.WindReferenceHeight, flxDispData[5, 1].ToString(), "sigfig");
            grids.UpdateYesNo(flxDispData, 6, 2, _envObj.CorrectWindSpeedForHeight);

        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Run on load, on every tab change and after a name edit. Raises _inupdate, reloads the
        /// name, then refreshes only the page whose Name matches the selected tab and sets the
        /// form's help keyword for that page.
        /// </summary>
        public void UpdateData()
        {
            this._inupdate = true;
            tbEnvName.Text = _envObj.Name;
            // Matches on the page's Name string, so a page with any other name gets only the name
            // refresh.
            switch (tcEnvironment.TabPages[tcEnvironment.SelectedIndex].Name)
            {
                case "tcpOverall":
                    this.hlpFile.SetHelpKeyword(this, "1273");
                    UpdateData_Overall();
                    break;
                case "tcpWindRose":
                    this.hlpFile.SetHelpKeyword(this, "IDH_ENVIRONMENT_WINDROSE_TAB");
                    UpdateData_WindRose();
                    break;
                case "tcpDispersion":
                    this.hlpFile.SetHelpKeyword(this, "1275");
                    UpdateData_Dispersion();
                    break;
            }
            this._inupdate = false;
        }

        /// <summary>
        /// Redraws the transmissivity rows under _inupdate, whichever tab is selected.
        /// </summary>
        public void UpdateResults()
        {
            this._inupdate = true;
            DisplayTransmissivityMethod();
            this._inupdate = false;
        }

        /// <summary>
        /// Sets the status box and the Ignored check box from the model. An inactive environment
        /// shows the ignored text and colour and checks the box; an active one unchecks it and
        /// shows either the complete text or _envObj.Status in the incomplete colour, depending on
        /// IsReady. _inupdate stops these Checked writes from calling Ignore or Activate.
        /// </summary>
        public void UpdateStatus()
        {
            this._inupdate = true;
            if (!_envObj.IsActive)
            {
                this.tbEnvStatus.Text = globals.IgnoredText;
                this.tbEnvStatus.BackColor = globals.IgnoreBackColour;
                this.chkIgnoreEnv.Checked = true;
            }
            else
            {
                this.chkIgnoreEnv.Checked = false;
                if (this._envObj.IsReady())
                {
                    this.tbEnvStatus.BackColor = globals.CompleteBackColour;
                    this.tbEnvStatus.Text = globals.CompleteText;
                }
                else
                {
                    this.tbEnvStatus.BackColor = globals.InCompleteBackColour;
                    this.tbEnvStatus.Text = _envObj.Status;
                }
            }
            this._inupdate = false;
        }
        #endregion
    }
}
