/*
 * Drives two grids on the knock-out drum form: an editable nozzle-data grid and a read-only
 * results grid. In both grids, column 0 holds labels, column 1 a unit and column 2 a value. The
 * BeforeEdit handlers decide per row whether a cell may be edited and fill that column's ComboList
 * with the right choices. The AfterEdit handlers either redisplay a value in a newly picked unit
 * or parse typed text into the matching _drumObj property. After a value edit, UpdateData_Nozzle
 * rewrites the whole nozzle grid from _drumObj, writing units before the values that are formatted
 * with them; UpdateResults_Nozzle relies on those unit cells already being filled.
 */
using System;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    /// <summary>
    /// Display the Drum data in flexgrids.
    /// </summary>
    public partial class viewKODrum : Form
    {
        #region Event Handlers - flxNozzleData (Nozzle Data Process)

        /// <summary>
        /// Runs before a nozzle-grid cell enters edit mode. Column 1 is the unit column and column
        /// 2 the value column; each branch either sets the ComboList for the row about to be edited
        /// or cancels the edit. Any other column passes through unchanged.
        /// </summary>
        private void flxNozzleData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Unit column: only the velocity and internal-diameter rows carry a unit, so only
            // those rows get a drop-down of unit choices.
            if (e.Col == 1)
            {
                // ComboList belongs to the whole column, not the cell, so every branch assigns it.
                // A list left over from an earlier row would otherwise appear on the next row
                // edited.
                switch (e.Row)
                {
                    case 2:  // Specified In Nozzle Velocity
                    case 6:  // Calculated In Nozzle Velocity
                    case 9:  // Specified Out Nozzle Velocity
                    case 13: // Calculated Out Nozzle Velocity
                        flxNozzleData.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                        break;
                    case 5:  // Inlet Nozzle Internal Diameter
                    case 12: // Outlet Nozzle Internal Diameter
                        flxNozzleData.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                        break;
                    // Rows with no unit (the Yes/No, schedule and nominal-diameter rows, and any
                    // unlisted row) cannot have their unit edited.
                    default:
                        e.Cancel = true;
                        flxNozzleData.Cols[1].ComboList = "";
                        break;
                }
            }
            else if (e.Col == 2)
            {
                // Value column: which cells are open depends on the inlet or outlet use-nominal
                // flag, so nominal and internal diameters are alternative inputs. Example: with
                // InNozzleUseNominal true, row 4 offers the nominal-size list and row 5 is locked;
                // with it false, row 4 is locked and row 5 takes typed text.
                switch (e.Row)
                {
                    case 1:  // Use Nominal Diameters (In)
                    case 8:  // Use Nominal Diameters (Out)
                        // A fixed two-item list, so the flag cell can hold only one of these two
                        // words when AfterEdit reads it back.
                        flxNozzleData.Cols[2].ComboList = "Yes|No";
                        break;
                    case 3:  // Nominal Schedule (In)
                    case 10: // Nominal Schedule (Out)
                        // Both the inlet and outlet schedule rows take their choices from
                        // InNozzleSchedule's ChoiceText.
                        flxNozzleData.Cols[2].ComboList = _drumObj.InNozzleSchedule.ChoiceText;
                        break;
                    case 4:  // Nominal Diameter (In)
                        // The nominal diameter can be picked only when nominal sizing is on for
                        // the inlet; otherwise the cell is locked and its list cleared.
                        if (_drumObj.InNozzleUseNominal.Value == false)
                        {
                            e.Cancel = true;
                            flxNozzleData.Cols[2].ComboList = "";
                        }
                        else
                        {
                            flxNozzleData.Cols[2].ComboList = _drumObj.InNozzleNomDiameter.ChoiceText;
                        }
                        break;
                    // Same rule as row 4, driven by the outlet flag.
                    case 11: // Nominal Diameter (Out)
                        if (_drumObj.OutNozzleUseNominal.Value == false)
                        {
                            e.Cancel = true;
                            flxNozzleData.Cols[2].ComboList = "";
                        }
                        else
                        {
                            flxNozzleData.Cols[2].ComboList = _drumObj.OutNozzleNomDiameter.ChoiceText;
                        }
                        break;
                    // The inverse of row 4: a typed internal diameter is accepted only when
                    // nominal sizing is off. The list is cleared in both cases, so the cell acts
                    // as a plain text box.
                    case 5:  // Internal Diameter (In)
                        if (_drumObj.InNozzleUseNominal.Value == true)
                        {
                            e.Cancel = true;
                        }

                        flxNozzleData.Cols[2].ComboList = "";
                        break;
                    // Same rule as row 5, driven by the outlet flag.
                    case 12: // Internal Diameter (Out)
                        if (_drumObj.OutNozzleUseNominal.Value == true)
                        {
                            e.Cancel = true;
                        }

                        flxNozzleData.Cols[2].ComboList = "";
                        break;
                    // Calculated velocities are outputs held on the drum object, so these cells
                    // are always locked.
                    case 6:  // Calculated Inlet Velocity
                    case 13: // Calculated Outlet Velocity
                        e.Cancel = true;
                        flxNozzleData.Cols[2].ComboList = "";
                        break;
                    // The remaining rows, including the specified velocities in rows 2 and 9, are
                    // edited as free text with no list.
                    default:
                        flxNozzleData.Cols[2].ComboList = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Runs after a nozzle-grid edit is committed. A unit change in column 1 only reformats the
        /// row's value in column 2 and makes no Validate call on _drumObj. A value change in column
        /// 2 is validated into the matching _drumObj property, and then the whole grid is redrawn.
        /// Any exception is rethrown as fsexFlaresimException tagged with the handler name.
        /// </summary>
        private void flxNozzleData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // Set before any other work, so it is updated even when the edit below throws.
                fswFlaresim.LastFocus = flxNozzleData;
                // Unit column: the cell now holds the picked unit text, which is passed to
                // UpdateValue to redisplay the stored value in that unit. Example: picking another
                // velocity unit on row 2 rewrites cell (2,2) from InNozzleSpecVelocity.
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 2:  // Inlet Specified Velocity
                            grids.UpdateValue(flxNozzleData, 2, 2, _drumObj.InNozzleSpecVelocity, flxNozzleData[2, 1].ToString(), "sigfig");
                            break;
                        case 5:  // Inlet Internal Diameter
                            grids.UpdateValue(flxNozzleData, 5, 2, _drumObj.InNozzleIntDiameter, flxNozzleData[5, 1].ToString(), "sigfig");
                            break;
                        case 6:  // Inlet Calculated Velocity
                            grids.UpdateValue(flxNozzleData, 6, 2, _drumObj.InNozzleCalcVelocity, flxNozzleData[6, 1].ToString(), "sigfig");
                            break;
                        case 9:  // Outlet Specified Velocity
                            grids.UpdateValue(flxNozzleData, 9, 2, _drumObj.OutNozzleSpecVelocity, flxNozzleData[9, 1].ToString(), "sigfig");
                            break;
                        case 12: // Outlet Internal Diameter
                            grids.UpdateValue(flxNozzleData, 12, 2, _drumObj.OutNozzleIntDiameter, flxNozzleData[12, 1].ToString(), "sigfig");
                            break;
                        case 13: // Outlet Calculated Velocity
                            grids.UpdateValue(flxNozzleData, 13, 2, _drumObj.OutNozzleCalcVelocity, flxNozzleData[13, 1].ToString(), "sigfig");
                            break;
                    }
                }
                else if (e.Col == 2)
                {
                    // Value column: the typed text is parsed into the drum property, using the
                    // row's unit from column 1 for numeric rows, and then UpdateData_Nozzle
                    // redraws every row. Because that redraw rewrites column 1 with the interface
                    // units, a unit picked earlier in column 1 reverts after any value edit.
                    switch (e.Row)
                    {
                        case 1:  // Use Inlet Nominal Diameters
                            // The Yes/No text becomes the flag that BeforeEdit checks when it
                            // locks or unlocks rows 4 and 5.
                            _drumObj.InNozzleUseNominal.ValidateBoolValue(flxNozzleData[1, 2].ToString());
                            UpdateData_Nozzle();
                            break;
                        case 2:  // Inlet Specified Velocity
                            // The number is read in the unit shown beside it in column 1.
                            _drumObj.InNozzleSpecVelocity.ValidateUnitValue(flxNozzleData[2, 2].ToString(), flxNozzleData[2, 1].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        case 3:  // Inlet Nominal Schedule
                            // Schedule and nominal diameter are stored as strings chosen from
                            // their lists.
                            _drumObj.InNozzleSchedule.ValidateString(flxNozzleData[3, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        case 4:  // Inlet Nominal Diameter
                            _drumObj.InNozzleNomDiameter.ValidateString(flxNozzleData[4, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        case 5:  // Inlet Internal Diameter
                            _drumObj.InNozzleIntDiameter.ValidateUnitValue(flxNozzleData[5, 2].ToString(), flxNozzleData[5, 1].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        // There is no value to store here. BeforeEdit cancels edits on this row,
                        // so this case only redraws the grid.
                        case 6:  // Inlet Calculated Velocity
                            UpdateData_Nozzle();
                            break;
                        // The outlet rows 8 to 13 mirror the inlet rows 1 to 6.
                        case 8:  // Use Outlet Nominal Diameters
                            _drumObj.OutNozzleUseNominal.ValidateBoolValue(flxNozzleData[8, 2].ToString());
                            UpdateData_Nozzle();
                            break;
                        case 9:  // Outlet Specified Velocity
                            _drumObj.OutNozzleSpecVelocity.ValidateUnitValue(flxNozzleData[9, 2].ToString(), flxNozzleData[9, 1].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        case 10: // Outlet Nominal Schedule
                            _drumObj.OutNozzleSchedule.ValidateString(flxNozzleData[10, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        case 11: // Outlet Nominal Diameter
                            _drumObj.OutNozzleNomDiameter.ValidateString(flxNozzleData[11, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        case 12: // Outlet Internal Diameter
                            _drumObj.OutNozzleIntDiameter.ValidateUnitValue(flxNozzleData[12, 2].ToString(), flxNozzleData[12, 1].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        case 13: // Outlet Calculated Velocity
                            UpdateData_Nozzle();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure with the handler name and passes the original exception along,
                // so the origin is kept for whoever catches it.
                throw new fsexFlaresimException("flxNozzleData_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Redraws the whole nozzle grid from _drumObj. It first resets the unit symbols in column
        /// 1 to the current interface units and blanks the rows that have no unit. It then formats
        /// the column-2 values with those symbols, so the order of the two halves matters.
        /// </summary>
        private void UpdateData_Nozzle()
        {
            // Held true while cells are written in code, and cleared only after the last row is
            // written.
            _inupdate = true;
            // Rows 1, 3, 4, 8, 10 and 11 hold flags, schedules and nominal sizes, which have no
            // unit.
            flxNozzleData[1, 1] = "";
            flxNozzleData[2, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
            flxNozzleData[3, 1] = "";
            flxNozzleData[4, 1] = "";
            flxNozzleData[5, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            flxNozzleData[6, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
            flxNozzleData[8, 1] = "";
            flxNozzleData[9, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
            flxNozzleData[10, 1] = "";
            flxNozzleData[11, 1] = "";
            flxNozzleData[12, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            flxNozzleData[13, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
            // Values are written after the units because each UpdateValue reads its unit back from
            // column 1 of the same row.
            grids.UpdateYesNo(flxNozzleData, 1, 2, _drumObj.InNozzleUseNominal);
            grids.UpdateValue(flxNozzleData, 2, 2, _drumObj.InNozzleSpecVelocity, flxNozzleData[2, 1].ToString(), "sigfig");
            grids.UpdateString(flxNozzleData, 3, 2, _drumObj.InNozzleSchedule);
            grids.UpdateString(flxNozzleData, 4, 2, _drumObj.InNozzleNomDiameter);
            grids.UpdateValue(flxNozzleData, 5, 2, _drumObj.InNozzleIntDiameter, flxNozzleData[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxNozzleData, 6, 2, _drumObj.InNozzleCalcVelocity, flxNozzleData[6, 1].ToString(), "sigfig");
            grids.UpdateYesNo(flxNozzleData, 8, 2, _drumObj.OutNozzleUseNominal);
            grids.UpdateValue(flxNozzleData, 9, 2, _drumObj.OutNozzleSpecVelocity, flxNozzleData[9, 1].ToString(), "sigfig");
            grids.UpdateString(flxNozzleData, 10, 2, _drumObj.OutNozzleSchedule);
            grids.UpdateString(flxNozzleData, 11, 2, _drumObj.OutNozzleNomDiameter);
            grids.UpdateValue(flxNozzleData, 12, 2, _drumObj.OutNozzleIntDiameter, flxNozzleData[12, 1].ToString(), "sigfig");
            grids.UpdateValue(flxNozzleData, 13, 2, _drumObj.OutNozzleCalcVelocity, flxNozzleData[13, 1].ToString(), "sigfig");
            _inupdate = false;
        }

        /// <summary>
        /// Redraws only the value column from _drumObj and keeps whatever units column 1 holds, so
        /// a unit the user picked is not reset. It calls ToString on the column-1 cells, so those
        /// cells must already be filled, as UpdateData_Nozzle does.
        /// </summary>
        private void UpdateResults_Nozzle()
        {
            _inupdate = true;
            grids.UpdateYesNo(flxNozzleData, 1, 2, _drumObj.InNozzleUseNominal);
            grids.UpdateValue(flxNozzleData, 2, 2, _drumObj.InNozzleSpecVelocity, flxNozzleData[2, 1].ToString(), "sigfig");
            grids.UpdateString(flxNozzleData, 3, 2, _drumObj.InNozzleSchedule);
            grids.UpdateString(flxNozzleData, 4, 2, _drumObj.InNozzleNomDiameter);
            grids.UpdateValue(flxNozzleData, 5, 2, _drumObj.InNozzleIntDiameter, flxNozzleData[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxNozzleData, 6, 2, _drumObj.InNozzleCalcVelocity, flxNozzleData[6, 1].ToString(), "sigfig");
            grids.UpdateYesNo(flxNozzleData, 8, 2, _drumObj.OutNozzleUseNominal);
            grids.UpdateValue(flxNozzleData, 9, 2, _drumObj.OutNozzleSpecVelocity, flxNozzleData[9, 1].ToString(), "sigfig");
            grids.UpdateString(flxNozzleData, 10, 2, _drumObj.OutNozzleSchedule);
            grids.UpdateString(flxNozzleData, 11, 2, _drumObj.OutNozzleNomDiameter);
            grids.UpdateValue(flxNozzleData, 12, 2, _drumObj.OutNozzleIntDiameter, flxNozzleData[12, 1].ToString(), "sigfig");
            grids.UpdateValue(flxNozzleData, 13, 2, _drumObj.OutNozzleCalcVelocity, flxNozzleData[13, 1].ToString(), "sigfig");
            _inupdate = false;
        }

        /// <summary>
        /// Initialise FlexGrid to display results.
        /// </summary>
        private void InitialiseResults()
        {
            // Builds the fixed layout: three header rows (0, 7 and 21), each merged across the
            // label and unit columns with the header style. Labels in column 0 follow for
            // dimensions (rows 1-6), operating results (rows 8-20) and separation results (rows
            // 22-29). The flxResults handlers below switch on these row numbers, so adding or
            // moving a label means updating BeforeSelChange, BeforeEdit and AfterEdit together.
            grids.UpdateSize(flxResults, 22, true);
            // Merging is enabled on each header row before its range receives the section title.
            flxResults.Rows[0].AllowMerging = true;
            // The range spans columns 0 and 1 of row 0, and setting its Data writes the title into
            // that span.
            C1.Win.C1FlexGrid.CellRange crg = flxResults.GetCellRange(0, 0, 0, 1);
            crg.Data = "Vessel Dimensions";
            flxResults.Rows[0].Style = grids.HeaderStyle;
            flxResults[1, 0] = "Tan Tan Length";
            flxResults[2, 0] = "Diameter";
            // L / D Ratio and, below it, Capacity Ok have no unit entry in BeforeEdit, so their
            // unit cells cannot be edited.
            flxResults[3, 0] = "L / D Ratio";
            flxResults[4, 0] = "Vessel Volume";
            flxResults[5, 0] = "Inlet Nozzle Diameter";
            flxResults[6, 0] = "Outlet Nozzle Diameter";

            // Second section header, which follows the last dimension row, 6.
            flxResults.Rows[7].AllowMerging = true;
            crg = flxResults.GetCellRange(7, 0, 7, 1);
            crg.Data = "Operating Results";
            flxResults.Rows[7].Style = grids.HeaderStyle;
            flxResults[8, 0] = "Capacity Ok";
            flxResults[9, 0] = "Liquid Holdup Time";
            flxResults[10, 0] = "Additional Holdup Time";
            flxResults[11, 0] = "Liquid Level";
            flxResults[12, 0] = "Total Liquid Volume";
            flxResults[13, 0] = "Holdup Liquid Volume";
            flxResults[14, 0] = "Slops Liquid Volume";
            flxResults[15, 0] = "Pump Out Liquid Volume";
            flxResults[16, 0] = "Total X Section Area";
            flxResults[17, 0] = "Liquid X Section Area";
            flxResults[18, 0] = "Gas X Section Area";
            flxResults[19, 0] = "Inlet Nozzle Velocity";
            flxResults[20, 0] = "Outlet Nozzle Velocity";

            // Third section header, which follows the last operating row, 20.
            flxResults.Rows[21].AllowMerging = true;
            crg = flxResults.GetCellRange(21, 0, 21, 1);
            crg.Data = "Separation Results";
            flxResults.Rows[21].Style = grids.HeaderStyle;
            flxResults[22, 0] = "Droplet Diameter";
            flxResults[23, 0] = "Actual Gas Flow Path";
            flxResults[24, 0] = "Min Gas Flow Path";
            flxResults[25, 0] = "Gas Superficial Velocity";
            flxResults[26, 0] = "Settling Height";
            flxResults[27, 0] = "Settling Velocity";
            flxResults[28, 0] = "Settling Time";
            flxResults[29, 0] = "Re-Entrainment Velocity";
        }

        #endregion

        #region Event Handlers - flxResults

        /// <summary>
        /// Blocks moving the selection onto a header row (0, 7 or 21) or into column 0 or 2, so of
        /// the three columns only the unit column 1 can be selected. Only the top-left corner (r1,
        /// c1) of the new range is tested, so the checks apply to where a selection starts.
        /// </summary>
        private void flxResults_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 7 || e.NewRange.r1 == 21)
            {
                e.Cancel = true;
            }
            // This check runs whether or not the first one matched, and either check alone cancels
            // the move.
            if (e.NewRange.c1 == 0 || e.NewRange.c1 == 2)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Results are read-only except for the unit column, and only on rows that have a unit
        /// family. The row groups pick the unit list: lengths, small lengths, times, percent,
        /// volumes, areas and velocities. Rows 3 and 8, the header rows and any unlisted row fall
        /// to the default and are cancelled.
        /// </summary>
        private void flxResults_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    // Vessel lengths and gas flow paths share the general length units.
                    case 1:  // Tan Tan Length
                    case 2:  // Diameter
                    case 23: // Actual Gas Flow Path
                    case 24: // Minimum Gas Flow Path
                    case 26: // Settling Height
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        break;
                    // Nozzle and droplet diameters use the small-length units, the same family
                    // that the nozzle grid uses for its internal diameters.
                    case 5:  // Inlet Nozzle Diameter
                    case 6:  // Outlet Nozzle Diameter
                    case 22: // Droplet Diameter
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                        break;
                    case 9:  // Liquid Holdup Time
                    case 10: // Additional Holdup Time
                    case 28: // Settling Time
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Time.FlexGridText;
                        break;
                    case 11: // Liquid Level
                        // Liquid level is shown as a percentage, so it has its own unit family.
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                        break;
                    case 4:  // Volume
                    case 12: // Total Liquid Volume
                    case 13: // Holdup Volume
                    case 14: // Slops Volume
                    case 15: // Pump Out Volume
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Volume.FlexGridText;
                        break;
                    case 16: // Total X Section Area
                    case 17: // Liquid X Section Area
                    case 18: // Gas X Section Area
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Area.FlexGridText;
                        break;
                    case 19: // Inlet Nozzle Velocity
                    case 20: // Outlet Nozzle Velocity
                    case 25: // Gas Superficial Velocity
                    case 27: // Settling Velocity
                    case 29: // Re-Entrainment Velocity
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                        break;
                    // Header rows and the ratio and capacity rows, which have no unit, end here.
                    default:
                        e.Cancel = true;
                        flxResults.Cols[1].ComboList = "";
                        break;
                }
            }
            else
            {
                // Columns 0 and 2 can never be edited in this grid.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After a unit is picked in column 1, redisplays that row's _drumObj value in column 2 in
        /// the new unit; no Validate call writes anything back to the drum object. This
        /// row-to-property mapping must match the labels laid down in InitialiseResults.
        /// </summary>
        private void flxResults_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // Set first, so it is updated even when the redisplay below throws.
                fswFlaresim.LastFocus = flxResults;
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:  // Tan Tan Length
                            grids.UpdateValue(flxResults, 1, 2, _drumObj.CalcLengthTanTan, flxResults[1, 1].ToString(), "sigfig");
                            break;
                        case 2:  // Diameter
                            grids.UpdateValue(flxResults, 2, 2, _drumObj.CalcDiameter, flxResults[2, 1].ToString(), "sigfig");
                            break;
                        case 4:  // Volume
                            grids.UpdateValue(flxResults, 4, 2, _drumObj.VesselVolume, flxResults[4, 1].ToString(), "sigfig");
                            break;
                        // Rows 5 and 6 show the same internal-diameter properties that the nozzle
                        // grid edits on its rows 5 and 12.
                        case 5:  // Inlet Nozzle Diameter
                            grids.UpdateValue(flxResults, 5, 2, _drumObj.InNozzleIntDiameter, flxResults[5, 1].ToString(), "sigfig");
                            break;
                        case 6:  // Outlet Nozzle Diameter
                            grids.UpdateValue(flxResults, 6, 2, _drumObj.OutNozzleIntDiameter, flxResults[6, 1].ToString(), "sigfig");
                            break;
                        case 9:  // Liquid Holdup Time
                            grids.UpdateValue(flxResults, 9, 2, _drumObj.CalcHoldUpTime, flxResults[9, 1].ToString(), "sigfig");
                            break;
                        case 10: // Additional Holdup Time
                            grids.UpdateValue(flxResults, 10, 2, _drumObj.AdditionalHoldupTime, flxResults[10, 1].ToString(), "sigfig");
                            break;
                        case 11: // Liquid Level
                            grids.UpdateValue(flxResults, 11, 2, _drumObj.CalcLiquidLevel, flxResults[11, 1].ToString(), "sigfig");
                            break;
                        case 12: // Total Liquid Volume
                            grids.UpdateValue(flxResults, 12, 2, _drumObj.TotalLiquidVolume, flxResults[12, 1].ToString(), "sigfig");
                            break;
                        case 13: // Holdup Liquid Volume
                            grids.UpdateValue(flxResults, 13, 2, _drumObj.HoldupLiquidVolume, flxResults[13, 1].ToString(), "sigfig");
                            break;
                        case 14: // Slops Liquid Volume
                            grids.UpdateValue(flxResults, 14, 2, _drumObj.SlopLiquidVolume, flxResults[14, 1].ToString(), "sigfig");
                            break;
                        case 15: // Pump Out Liquid Volume
                            grids.UpdateValue(flxResults, 15, 2, _drumObj.PumpOutLiquidVolume, flxResults[15, 1].ToString(), "sigfig");
                            break;
                        case 16: // Total X Section Area
                            grids.UpdateValue(flxResults, 16, 2, _drumObj.TotalXSectionArea, flxResults[16, 1].ToString(), "sigfig");
                            break;
                        case 17: // Liquid X Section Area
                            grids.UpdateValue(flxResults, 17, 2, _drumObj.LiqXSectionArea, flxResults[17, 1].ToString(), "sigfig");
                            break;
                        case 18: // Gas X Section Area
                            grids.UpdateValue(flxResults, 18, 2, _drumObj.GasXSectionArea, flxResults[18, 1].ToString(), "sigfig");
                            break;
                        // Rows 19 and 20 show the calculated nozzle velocities that also appear on
                        // rows 6 and 13 of the nozzle grid.
                        case 19: // Inlet Nozzle Velocity
                            grids.UpdateValue(flxResults, 19, 2, _drumObj.InNozzleCalcVelocity, flxResults[19, 1].ToString(), "sigfig");
                            break;
                        case 20: // Outlet Nozzle Velocity
                            grids.UpdateValue(flxResults, 20, 2, _drumObj.OutNozzleCalcVelocity, flxResults[20, 1].ToString(), "sigfig");
                            break;
                        case 22: // Droplet Diameter
                            grids.UpdateValue(flxResults, 22, 2, _drumObj.CalcDropDiameter, flxResults[22, 1].ToString(), "sigfig");
                            break;
                        case 23: // Gas Actual Flow Path
                            grids.UpdateValue(flxResults, 23, 2, _drumObj.GasActFlowPath, flxResults[23, 1].ToString(), "sigfig");
                            break;
                        case 24: // Gas Minimum Flow Path
                            grids.UpdateValue(flxResults, 24, 2, _drumObj.GasMinFlowPath, flxResults[24, 1].ToString(), "sigfig");
                            break;
                        case 25: // Gas Superficial Velocity
                            grids.UpdateValue(flxResults, 25, 2, _drumObj.GasSuperficialVelocity, flxResults[25, 1].ToString(), "sigfig");
                            break;
                        case 26: // Droplet Settling Height
                            grids.UpdateValue(flxResults, 26, 2, _drumObj.DropletSettlingHeight, flxResults[26, 1].ToString(), "sigfig");
                            break;
                        case 27: // Droplet Settling Velocity
                            grids.UpdateValue(flxResults, 27, 2, _drumObj.DropletSettlingVelocity, flxResults[27, 1].ToString(), "sigfig");
                            break;
                        case 28: // Droplet Settling Time
                            grids.UpdateValue(flxResults, 28, 2, _drumObj.DropletSettlingTime, flxResults[28, 1].ToString(), "sigfig");
                            break;
                        case 29: // Droplet Reentrainment Velocity
                            grids.UpdateValue(flxResults, 29, 2, _drumObj.ReentrainVelocity, flxResults[29, 1].ToString(), "sigfig");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure with this handler's name and passes the original exception
                // along, matching the nozzle-grid handler.
                throw new fsexFlaresimException("flxResults_AfterEdit:", ex);
            }
        }

        #endregion
    }
}
