/*
 * Edits the inputs of an fswSizeTip object in a grid with fixed rows and four columns: labels,
 * unit symbols, previous values and new values. The Load handler writes labels, unit symbols and
 * defaults, then UpdateData copies the object's Last* members into column 2 and its current
 * members into column 3, and shows or hides rows to match the design parameter and the two
 * standard-size flags. An edit in column 3 is written back to the object, which clears its
 * results; a unit change in column 1 only redraws that row in the new unit. UpdateStatus turns the
 * object's SizingStatus text into the status box colour, its message and which buttons are
 * enabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Flaresim
{
    /// <summary>
    /// The view form for sizing a flare tip
    /// </summary>
    public partial class viewSizeTip : System.Windows.Forms.Form
    {
        //This variable is a reference to the system object this form displays
        fswSizeTip _stObj;

        #region Windows Form Designer Generated Code

        /// <summary>
        /// Contructor of the form - this calls the base method required by the windows form
        /// designer.  It is not required by this class.
        /// </summary>
        public viewSizeTip(fswSizeTip TheSizer)
        {

            // InitializeComponent must run first because it creates hlpFile and the grid that the
            // lines below and the Load handler use.
            InitializeComponent();

            //make local melements of the model and system
            _stObj = TheSizer;

            // The help file path comes from fswFlaresim at run time, so F1 opens topic "1314" in
            // that file.
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1314");
        }
        #endregion
        /// <summary>
        /// This event handles the load of the form.  It sets up the grid and the data
        /// in the view.  it's handle was added manually in the InitializeComponent
        /// </summary>
        /// <param name="sender">this</param>
        /// <param name="e">event args</param>
        private void viewSizeTip_Load(object sender, System.EventArgs e)
        {
            // The unit manager supplies the interface unit symbols written into column 1 below.
            unitmanagermain m_UnitMgr = fswFlaresim.UnitMgr;

            //Set Up Main grid
            grids.UpdateSize(flxData, false);
            // Rows 0, 4 and 10 are section headers, rows 1-3 hold fluid data, rows 5-9 the design
            // condition and rows 11-16 the sizing data; every handler below addresses cells by
            // these fixed row numbers, so moving a row means changing all of them.
            flxData[0, 0] = "Fluid Data";
            flxData[0, 2] = "Prev Value";
            flxData[0, 3] = "New Value";
            flxData.Rows[0].Style = grids.HeaderStyle;
            flxData[1, 0] = "Mass Flow";
            flxData[2, 0] = "Mole Flow";
            flxData[3, 0] = "Number of Burners";
            flxData[4, 0] = "Design Condition";
            flxData[4, 2] = "Prev Value";
            flxData[4, 3] = "New Value";
            flxData.Rows[4].Style = grids.HeaderStyle;
            flxData[5, 0] = "Design Parameter";
            flxData[6, 0] = "Use Nominal Diam.";
            flxData[7, 0] = "Schedule";
            flxData[8, 0] = "Nominal Diameter";
            flxData[9, 0] = "Design Parameter Value";
            flxData[10, 0] = "Sizing Data";
            flxData[10, 2] = "Prev Value";
            flxData[10, 3] = "New Value";
            flxData.Rows[10].Style = grids.HeaderStyle;
            flxData[11, 0] = "Use Nominal Diam.";
            flxData[12, 0] = "Schedule";
            flxData[13, 0] = "Nominal Diameter";
            flxData[14, 0] = "Tip Internal Diam.";
            flxData[15, 0] = "Calc. Mach No";
            flxData[16, 0] = "Calc.Des. Par. Value";

            // These column-3 defaults are written before UpdateData fills column 3 from the sizer
            // object.
            flxData[6, 3] = "No";   //Default settings for combo boxes
            flxData[11, 3] = "No";
            flxData[7, 3] = "STD";
            flxData[12, 3] = "STD";

            // Placeholder text for the two nominal diameter cells.
            flxData[8, 3] = "<Not Set>";
            flxData[13, 3] = "<Not Calculated>";
            // UpdateData and AfterEdit read the column-1 symbols back as the unit in which to show
            // and parse values, so they must be set before UpdateData runs. Rows 9 and 16 stay
            // empty here; BeforeEdit, UpdateDesignParameterUnits or the row-9 fallback in
            // UpdateData fill them later.
            flxData[1, 1] = m_UnitMgr.MassFlow.InterfaceUnit.Symbol;
            flxData[2, 1] = m_UnitMgr.MoleFlow.InterfaceUnit.Symbol;
            flxData[9, 1] = "";
            flxData[14, 1] = m_UnitMgr.SmallLength.InterfaceUnit.Symbol;
            flxData[16, 1] = "";

            flxData.Cols[0].Width = 150;  //Set the width of the columns
            flxData.Cols[1].Width = 100;
            flxData.Cols[2].Width = 110;
            flxData.Cols[3].Width = 110;

            // UpdateSize is called again now that the column widths have changed.
            grids.UpdateSize(flxData, false);
            // The first selected cell is the new mass flow value, which BeforeSelChange allows.
            flxData.Select(1, 3);
            // UpdateData already calls UpdateStatus itself, so the next call repeats that step.
            UpdateData();
            UpdateStatus();
        }
        /// <summary>
        /// method updates the calculation status box
        /// </summary>
        public void UpdateStatus()
        {
            //Set the colour and disable/enable the calculation button and buttons based on the system status
            if (_stObj.SizingStatus == "Calculating")
            {
                // While calculating, all four buttons are disabled, so the dialog can neither be
                // closed nor recalculated until the status changes.
                tbAddSizeStatus.BackColor = globals.IgnoreBackColour;
                tbAddSizeStatus.Text = _stObj.SizingStatus;
                btnCalculate.Enabled = false;
                btnOk.Enabled = false;
                btnExport.Enabled = false;
                btnCancel.Enabled = false;
            }
            else if (_stObj.SizingStatus == "Ready")
            {
                // On Ready the standard complete text is shown and every button is enabled.
                tbAddSizeStatus.BackColor = globals.CompleteBackColour;
                tbAddSizeStatus.Text = globals.CompleteText;
                btnCalculate.Enabled = true;
                btnOk.Enabled = true;
                btnExport.Enabled = true;
                btnCancel.Enabled = true;
            }
            else if (_stObj.SizingStatus == "Calculation Failed")
            {
                // After a failed calculation, the buttons stay enabled so the user can change the
                // inputs and try again.
                tbAddSizeStatus.BackColor = globals.InCompleteBackColour;
                tbAddSizeStatus.Text = "Could not converge to given design parameter";
                btnCalculate.Enabled = true;
                btnOk.Enabled = true;
                btnExport.Enabled = true;
                btnCancel.Enabled = true;
            }
            else if (_stObj.SizingStatus == "Max Iterations reached")
            {
                // Same button state as a failed calculation; only the message differs.
                tbAddSizeStatus.BackColor = globals.InCompleteBackColour;
                tbAddSizeStatus.Text = "Could not converge to given design parameter after maximum iterations";
                btnCalculate.Enabled = true;
                btnOk.Enabled = true;
                btnExport.Enabled = true;
                btnCancel.Enabled = true;
            }
            else if (_stObj.SizingStatus == "Tip Not Ready")
            {
                // A tip that is not ready blocks Calculate and Update Tip Data, but Export and
                // Cancel stay available.
                tbAddSizeStatus.BackColor = globals.ErrorColour;
                tbAddSizeStatus.Text = "A tip length of zero will result in no tip DP. Please specify a tip length to use this option for sizing.";
                btnCalculate.Enabled = false;
                btnOk.Enabled = false;
                btnExport.Enabled = true;
                btnCancel.Enabled = true;
            }
            else
            {
                // Any status text not matched above is shown the same way as Ready.
                tbAddSizeStatus.BackColor = globals.CompleteBackColour;
                tbAddSizeStatus.Text = globals.CompleteText;
                btnCalculate.Enabled = true;
                btnOk.Enabled = true;
                btnExport.Enabled = true;
                btnCancel.Enabled = true;
            }

            // This check runs after the status chain and overrides its message. For example,
            // status "Ready" with DesignParameterValue still UNKNOWN shows "Enter Design Parameter
            // Value" and disables Calculate, while Update Tip Data stays enabled.
            if (_stObj.SizingStatus != "Tip Not Ready" && _stObj.DesignParameterValue.Value == Constants.Defines.UNKNOWN) //Not 0, but set to_nulldouble as this is the default
            {
                tbAddSizeStatus.BackColor = globals.InCompleteBackColour;
                tbAddSizeStatus.Text = "Enter Design Parameter Value";
                btnCalculate.Enabled = false;
            }
        }

        #region Events

        /// <summary>
        /// Cancels any selection that touches the label column 0 or the previous-value column 2, or
        /// whose top row is a header row (0, 4 or 10). Only unit and new-value cells in data rows
        /// can take focus.
        /// </summary>
        private void flxData_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.ContainsCol(0) || e.NewRange.ContainsCol(2) || e.NewRange.r1 == 0 || e.NewRange.r1 == 4 || e.NewRange.r1 == 10)
            {
                e.Cancel = true;
            }
        }
        private void flxData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // ComboList belongs to the whole column, so it is reset to the edited row's unit
            // choices every time an edit starts.
            if (e.Col == 1) //If this is in the Edit_Unit col
            {
                switch (e.Row)
                {
                    case 1:  //Mass flow
                        flxData.Cols[1].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
                        break;
                    case 2: //Mole flow
                        flxData.Cols[1].ComboList = fswFlaresim.UnitMgr.MoleFlow.FlexGridText;
                        break;
                    case 4:
                        flxData.Cols[1].ComboList = "";
                        break;
                    case 9: //prev data
                    case 16: //calc data
                        // The design-parameter unit follows DesignParameter: "Tip ID" uses small
                        // length, "Mach No." has no unit, and any other parameter uses pressure.
                        // UpdateDesignParameterUnits applies the same split.
                        if (_stObj.DesignParameter.Value == "Tip ID")
                        {
                            flxData.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                        }
                        else if (_stObj.DesignParameter.Value == "Mach No.")
                        {
                            flxData.Cols[1].ComboList = "";
                        }
                        else
                        {
                            flxData.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
                        }
                        break;
                    case 14: //prev data
                        flxData.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                        break;
                    // Rows without a selectable unit, such as number of burners and Mach number,
                    // refuse the edit.
                    default:
                        e.Cancel = true;
                        flxData.Cols[1].ComboList = "";
                        break;
                }
            }
            else if (e.Col == 3) //If this is in the New_Value col
            {
                // Rows that take free text clear the combo list, and rows that take a choice load
                // the options from the matching object property. Header rows and result rows fall
                // to the default case and stay read-only.
                switch (e.Row) //Row index
                {
                    case 1:
                    case 2:
                    case 3:
                        flxData.Cols[3].ComboList = "";
                        break;
                    case 9:
                        
                        // The grid text in row 6 decides this, not UseStdInput. With "Yes" shown
                        // and the parameter "Tip ID", the design parameter value cannot be typed.
                        if (flxData[6, 3].ToString() == "Yes" && _stObj.DesignParameter.Value == "Tip ID")
                        {
                            e.Cancel = true; //if cannot have value then don't let it go in
                        }
                        flxData.Cols[3].ComboList = "";
                        break;
                    case 5:
                        flxData.Cols[3].ComboList = _stObj.DesignParameter.ChoiceText;
                        break;
                    case 6:
                    case 11:
                        flxData.Cols[3].ComboList = "Yes|No";
                        break;
                    case 7: //Sim Schedule
                        flxData.Cols[3].ComboList = _stObj.Schedule.ChoiceText;
                        break;
                    case 8:  //Sim nom diam
                        flxData.Cols[3].ComboList = _stObj.NomDiameter.ChoiceText;
                        break;
                    case 12: //res schedule
                        flxData.Cols[3].ComboList = _stObj.ScheduleRes.ChoiceText;
                        break;
                    default:
                        e.Cancel = true;
                        flxData.Cols[3].ComboList = "";
                        break;
                }
            }

            // This runs for every edit start, whatever the cell. Under "Mach No." both symbols
            // stay empty, so the check fires on every edit and writes empty strings again.
            if (flxData[9, 1].ToString() == "" || flxData[16, 1].ToString() == "") //if unit symbols are not set then set them
            {
                UpdateDesignParameterUnits();
            }
        }
        private void flxData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // Records the grid as the last focused control in the shared fswFlaresim state.
                fswFlaresim.LastFocus = flxData;
                bool Refresh = true;
                
                if (e.Col == 3)
                {
                    // modifyLastValues("Save") runs once and the flag is then cleared, so later
                    // edits do not repeat it until something sets the flag true again.
                    if (_stObj.UpdateLastSavedValue.Value) //Handles the save of the last value data
                    {
                        _stObj.modifyLastValues("Save");
                        _stObj.UpdateLastSavedValue.Value = false;
                    }
                    switch (e.Row)
                    {
                        case 1:
                            // The column-1 symbol is passed with the text, so a number is read in
                            // the unit currently shown for that row.
                            _stObj.MassFlow.ValidateUnitValue(flxData[1, 3].ToString(), flxData[1, 1].ToString(), true);
                            break;
                        case 2:
                            _stObj.MoleFlow.ValidateUnitValue(flxData[2, 3].ToString(), flxData[2, 1].ToString(), true);
                            break;
                        case 3:
                            _stObj.NumBurners.ValidateInt(flxData[3, 3].ToString(), false);
                            break;
                        case 5:
                            // Only a real change of design parameter clears the last values,
                            // stores the new choice, resets the status to Ready and sets new unit
                            // symbols for rows 9 and 16. Picking the same value again changes
                            // nothing here.
                            if (flxData[5, 3].ToString() != _stObj.DesignParameter.Value) //If it has changed update the DP and reset the special formatting on the subtotal value
                            {
                                _stObj.modifyLastValues("Clear"); //Resets the sim didn't run stuff to empty on this DP change
                                _stObj.DesignParameter.ValidateString(flxData[5, 3].ToString(), false);
                                _stObj.SizingStatus = "Ready";
                                UpdateStatus();
                                UpdateDesignParameterUnits();
                            }                
                            break;
                        case 6:
                            _stObj.UseStdInput.ValidateBoolValue(flxData[6, 3].ToString());
                            break;
                        case 7:
                            _stObj.Schedule.ValidateString(flxData[7, 3].ToString(), false);
                            break;
                        case 8:
                            _stObj.NomDiameter.ValidateString(flxData[8, 3].ToString(), false);
                            break;
                        case 9:
                            // Setting the status back to Ready lets UpdateStatus check again
                            // whether a design value has been entered.
                            _stObj.DesignParameterValue.ValidateUnitValue(flxData[9, 3].ToString(), flxData[9, 1].ToString(), true);
                            _stObj.SizingStatus = "Ready";
                            UpdateStatus();
                            break;
                        case 11:
                            _stObj.UseStd.ValidateBoolValue(flxData[11, 3].ToString());
                            break;
                        case 12:
                            _stObj.ScheduleRes.ValidateString(flxData[12, 3].ToString(), false);
                            break;
                        case 13:
                            _stObj.NomDiameter.ValidateString(flxData[13, 3].ToString(), false);
                            break;
                        default:
                            // Rows with no handler keep Refresh false, so the object's results are
                            // not cleared.
                            Refresh = false;
                            break;
                    }
                }
                else if (e.Col == 1)
                {
                    // A unit change only affects how values are shown, so results are kept. The
                    // previous and new cells of that row are redrawn in the newly chosen unit.
                    Refresh = false;
                    switch (e.Row)
                    {
                        case 1:
                            grids.UpdateValue(flxData, 1, 2, _stObj.LastMassFlow, flxData[1, 1].ToString(), "sigfig");
                            grids.UpdateValue(flxData, 1, 3, _stObj.MassFlow, flxData[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            grids.UpdateValue(flxData, 2, 2, _stObj.LastMoleFlow, flxData[2, 1].ToString(), "sigfig");
                            grids.UpdateValue(flxData, 2, 3, _stObj.MoleFlow, flxData[2, 1].ToString(), "sigfig");
                            break;
                        case 9:
                            grids.UpdateValue(flxData, 9, 2, _stObj.LastDesignParameterValue, flxData[9, 1].ToString(), "sigfig");
                            grids.UpdateValue(flxData, 9, 3, _stObj.DesignParameterValue, flxData[9, 1].ToString(), "sigfig");
                            break;
                        case 14:
                            grids.UpdateValue(flxData, 14, 2, _stObj.LastTipID, flxData[14, 1].ToString(), "sigfig");
                            grids.UpdateValue(flxData, 14, 3, _stObj.TipID, flxData[14, 1].ToString(), "sigfig");
                            break;
                        case 15:
                            grids.UpdateValue(flxData, 15, 2, _stObj.LastCalcMachNo, flxData[15, 1].ToString(), "sigfig");
                            grids.UpdateValue(flxData, 15, 3, _stObj.CalcMachNo, flxData[15, 1].ToString(), "sigfig");
                            break;
                        case 16:
                            grids.UpdateValue(flxData, 16, 2, _stObj.LastCalcDesignParameterValue, flxData[16, 1].ToString(), "sigfig");
                            grids.UpdateValue(flxData, 16, 3, _stObj.CalcDesignParameterValue, flxData[16, 1].ToString(), "sigfig");
                            break;
                    }
                }

                // Results are cleared only after a model value changed, but the grid is always
                // redrawn.
                if (Refresh) _stObj.ClearResults();
                UpdateData();
            }
            catch (Exception myException)
            { throw new Flaresim.ErrorHandling.fsexFlaresimException("flxData_AfterEdit:" , myException); }
        }
        /// <summary>
        /// Writes the unit symbol for the entered value (row 9) and the calculated value (row 16).
        /// For example, "Tip ID" gives both cells the small-length symbol, "Mach No." leaves both
        /// empty, and any other parameter gets the pressure symbol.
        /// </summary>
        public void UpdateDesignParameterUnits()
        {
            if (_stObj.DesignParameter.Value == "Tip ID")
            {
                flxData[9, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
                flxData[16, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            }
            else if (_stObj.DesignParameter.Value != "Mach No.")
            {
                flxData[9, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
                flxData[16, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
            }
            else
            {
                flxData[9, 1] = "";
                flxData[16, 1] = "";
            }
        }
        public void UpdateData()
        {
            unitmanagermain m_UnitMgr = fswFlaresim.UnitMgr;

            UpdateStatus(); //This is down here since this value can change as a result of a number of inputs
            
            //Not showing tip dp, so don't show ND or schedule
            if (_stObj.DesignParameter.Value != "Tip ID")
            {
                flxData.Rows[6].Visible = false; //hide the rows
                flxData.Rows[7].Visible = false;
                flxData.Rows[8].Visible = false;
            }
            else
            {
                flxData.Rows[6].Visible = true; //show the rows
                if (_stObj.UseStdInput.Value == false)
                {
                    flxData.Rows[7].Visible = false;
                    flxData.Rows[8].Visible = false;
                }
                else
                {
                    // Fills the row-9 symbol if it is still empty, so the value below is formatted
                    // in small length.
                    if (flxData[9, 1].ToString() == "")
                    {
                        flxData[9, 1] = m_UnitMgr.SmallLength.InterfaceUnit.Symbol;
                    }
                    flxData.Rows[7].Visible = true; //show the rows
                    flxData.Rows[8].Visible = true;
                }
            }

            // The result schedule and nominal diameter rows follow UseStd.
            if (_stObj.UseStd.Value == false)
            {
                flxData.Rows[12].Visible = false; //hide the schedule row
                flxData.Rows[13].Visible = false;
            }
            else
            {
                flxData.Rows[12].Visible = true; //show the schedule row
                flxData.Rows[13].Visible = true;
            }

            //Show Previous Values
            grids.UpdateValue(flxData, 1, 2, _stObj.LastMassFlow, flxData[1, 1].ToString(), "sigfig");
            // Column 2 shows the Last* members. Each numeric call passes the row's column-1 symbol
            // as the display unit, with "sigfig" formatting.
            grids.UpdateValue(flxData, 2, 2, _stObj.LastMoleFlow, flxData[2, 1].ToString(), "sigfig");
            grids.UpdateInt(flxData, 3, 2, _stObj.LastNumBurners);
            grids.UpdateString(flxData, 5, 2, _stObj.LastDesignParameter);
            grids.UpdateYesNo(flxData, 6, 2, _stObj.LastUseStdInp);
            grids.UpdateString(flxData, 7, 2, _stObj.LastSchedule);
            grids.UpdateString(flxData, 8, 2, _stObj.LastNomDiameter);
            grids.UpdateValue(flxData, 9, 2, _stObj.LastDesignParameterValue, flxData[9, 1].ToString(), "sigfig");
            grids.UpdateYesNo(flxData, 11, 2, _stObj.LastUseStd);
            grids.UpdateString(flxData, 12, 2, _stObj.LastSchedule);
            grids.UpdateString(flxData, 13, 2, _stObj.LastNomDiameterRes);
            grids.UpdateValue(flxData, 14, 2, _stObj.LastTipID, flxData[14, 1].ToString(), "sigfig");
            // The Mach number has no unit, so an empty symbol is passed.
            grids.UpdateValue(flxData, 15, 2, _stObj.LastCalcMachNo, "", "sigfig");
            grids.UpdateValue(flxData, 16, 2, _stObj.LastCalcDesignParameterValue, flxData[16, 1].ToString(), "sigfig");

            //Show New Values
            grids.UpdateValue(flxData, 1, 3, _stObj.MassFlow, flxData[1, 1].ToString(), "sigfig");
            // Column 3 shows the object's current members in the same units as column 2.
            grids.UpdateValue(flxData, 2, 3, _stObj.MoleFlow, flxData[2, 1].ToString(), "sigfig");
            grids.UpdateInt(flxData, 3, 3, _stObj.NumBurners);
            grids.UpdateString(flxData, 5, 3, _stObj.DesignParameter);
            grids.UpdateYesNo(flxData, 6, 3, _stObj.UseStdInput);
            grids.UpdateString(flxData, 7, 3, _stObj.Schedule);
            grids.UpdateString(flxData, 8, 3, _stObj.NomDiameter);
            grids.UpdateValue(flxData, 9, 3, _stObj.DesignParameterValue, flxData[9, 1].ToString(), "sigfig");
            grids.UpdateYesNo(flxData, 11, 3, _stObj.UseStd);
            grids.UpdateString(flxData, 12, 3, _stObj.ScheduleRes);
            grids.UpdateString(flxData, 13, 3, _stObj.NomDiameterRes);
            grids.UpdateValue(flxData, 14, 3, _stObj.TipID, flxData[14, 1].ToString(), "sigfig");
            grids.UpdateValue(flxData, 15, 3, _stObj.CalcMachNo, "", "sigfig");
            grids.UpdateValue(flxData, 16, 3, _stObj.CalcDesignParameterValue, flxData[16, 1].ToString(), "sigfig");

            //Finally if the value selected is a Tip value and the tip length 0, then show that the calc is not ready
            if (_stObj.DesignParameter.Value != "Tip ID" && _stObj.DesignParameter.Value.Contains("Tip") && _stObj.TipLength.Value <= 0)
            {
                // Any parameter other than "Tip ID" whose name contains "Tip" needs a positive tip
                // length. With TipLength 0, the status becomes "Tip Not Ready" and the second
                // UpdateStatus call disables Calculate and Update Tip Data. The status stays that
                // way until an edit in row 5 or row 9 sets it back to Ready.
                _stObj.SizingStatus = "Tip Not Ready";
                UpdateStatus();
            }

        }
        #endregion
        #region Button Events

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // When the form is shown with ShowDialog, setting DialogResult closes it and returns
            // Cancel to the caller.
            DialogResult = DialogResult.Cancel;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Closes the dialog with OK, so the caller sees the request to update the tip data.
            DialogResult = DialogResult.OK;
        }

        private void btnExport_Click(object sender, System.EventArgs e)
        {
            // Passes the grid to the shared SaveGrid helper.
            grids.SaveGrid(flxData);
        }

        private void btnCalculate_Click(object sender, System.EventArgs e)
        {
            // This handler only calls DoCalcs; it does not redraw the grid or the status itself.
            _stObj.DoCalcs();
        }

        #endregion
    } //Close class

} //Close namespace
