/*
 * Fills and maintains the seal drum form's inlet-nozzle, outlet-nozzle and results grids from the
 * `_sealObj` values. In each grid, column 0 holds labels, column 1 a unit symbol and column 2 the
 * value, which the grids helpers format using the unit text read back from column 1.
 * UpdateData_Nozzle writes the default interface-unit symbols before the values, while
 * UpdateResults_Nozzle reuses whatever units are already in column 1 and also recolours the recalc
 * button. InitialiseResults lays out the results grid labels and section headers. The three event
 * handlers then limit selection and editing to the unit column and redisplay a row's value when
 * its unit changes.
 */
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    public partial class viewSealDrum : System.Windows.Forms.Form
    {
        /// <summary>
        /// Full refresh: resets column 1 of both nozzle grids to the interface unit symbols from
        /// UnitMgr, then writes each value in that unit. Rows with no physical unit (use-nominal,
        /// schedule, nominal diameter, bend ratio and elbow volume method) get an empty unit cell.
        /// </summary>
        private void UpdateData_Nozzle()
        {
            // _inupdate stays true for the whole block of programmatic grid writes and is cleared
            // only after the last one.
            _inupdate = true;
            this.flxInNozzleData[1, 1] = "";
            this.flxInNozzleData[2, 1] = "";
            this.flxInNozzleData[3, 1] = "";
            this.flxInNozzleData[4, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            this.flxInNozzleData[5, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            this.flxInNozzleData[6, 1] = "";
            this.flxInNozzleData[8, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
            this.flxInNozzleData[9, 1] = "";
            grids.UpdateYesNo(this.flxInNozzleData, 1, 2, this._sealObj.InNozzleUseNominal);
            grids.UpdateString(this.flxInNozzleData, 2, 2, this._sealObj.InNozzleSchedule);
            grids.UpdateString(this.flxInNozzleData, 3, 2, this._sealObj.InNozzleNomDiameter);
            // The unit passed is the text just written to column 1, so the value and the symbol
            // shown beside it agree; this read-back is only correct because column 1 is filled
            // before the values.
            grids.UpdateValue(this.flxInNozzleData, 4, 2, this._sealObj.InNozzleIntDiameter, this.flxInNozzleData[4, 1].ToString(), "sigfig");
            grids.UpdateValue(this.flxInNozzleData, 5, 2, this._sealObj.InNozzleWallThickness, this.flxInNozzleData[5, 1].ToString(), "sigfig");
            // Bend ratio is dimensionless, so an empty unit string is passed directly instead of
            // reading column 1.
            grids.UpdateValue(this.flxInNozzleData, 6, 2, this._sealObj.InNozzleBendRatio, "", "sigfig");
            // Row 7 changes meaning with drum type; the test is an exact, case-sensitive match on
            // "Horizontal", so every other value takes the second branch.
            if (this._sealObj.SealDrumType.Value == "Horizontal")
            {
                // For a horizontal drum, row 7 shows InNozzleLocation as a percentage with the
                // Percent interface symbol as its unit.
                this.flxInNozzleData[7, 0] = "Offset Along Drum";
                this.flxInNozzleData[7, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
                grids.UpdateValue(this.flxInNozzleData, 7, 2, this._sealObj.InNozzleLocation, this.flxInNozzleData[7, 1].ToString(), "sigfig");
            }
            else
            {
                // Otherwise row 7 holds the HeaderEntry string, and its unit cell is blanked so no
                // percent symbol remains from an earlier horizontal display.
                this.flxInNozzleData[7, 0] = "Entry Location";
                this.flxInNozzleData[7, 1] = "";
                grids.UpdateString(this.flxInNozzleData, 7, 2, this._sealObj.HeaderEntry);
            }
            grids.UpdateValue(this.flxInNozzleData, 8, 2, this._sealObj.InNozzleCalcVelocity, this.flxInNozzleData[8, 1].ToString(), "sigfig");
            grids.UpdateString(this.flxInNozzleData, 9, 2, this._sealObj.ElbowVolumeMethod);
            // The outlet grid has five data rows: use-nominal, schedule, nominal diameter,
            // internal diameter and calculated velocity.
            this.flxOutNozzleData[1, 1] = "";
            this.flxOutNozzleData[2, 1] = "";
            this.flxOutNozzleData[3, 1] = "";
            this.flxOutNozzleData[4, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            this.flxOutNozzleData[5, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
            grids.UpdateYesNo(this.flxOutNozzleData, 1, 2, this._sealObj.OutNozzleUseNominal);
            grids.UpdateString(this.flxOutNozzleData, 2, 2, this._sealObj.OutNozzleSchedule);
            grids.UpdateString(this.flxOutNozzleData, 3, 2, this._sealObj.OutNozzleNomDiameter);
            grids.UpdateValue(this.flxOutNozzleData, 4, 2, this._sealObj.OutNozzleIntDiameter, this.flxOutNozzleData[4, 1].ToString(), "sigfig");
            grids.UpdateValue(this.flxOutNozzleData, 5, 2, this._sealObj.OutNozzleCalcVelocity, this.flxOutNozzleData[5, 1].ToString(), "sigfig");
            _inupdate = false;
        }

        /// <summary>
        /// Refresh after a calculation: rewrites the values but, unlike UpdateData_Nozzle, leaves
        /// column 1 alone except on row 7, so any unit the user picked is kept and used for
        /// formatting. Column 1 must already hold unit text from an earlier UpdateData_Nozzle,
        /// since it is read back with ToString.
        /// </summary>
        private void UpdateResults_Nozzle()
        {
            _inupdate = true;
            grids.UpdateYesNo(this.flxInNozzleData, 1, 2, this._sealObj.InNozzleUseNominal);
            grids.UpdateString(this.flxInNozzleData, 2, 2, this._sealObj.InNozzleSchedule);
            grids.UpdateString(this.flxInNozzleData, 3, 2, this._sealObj.InNozzleNomDiameter);
            grids.UpdateValue(this.flxInNozzleData, 4, 2, this._sealObj.InNozzleIntDiameter, this.flxInNozzleData[4, 1].ToString(), "sigfig");
            grids.UpdateValue(this.flxInNozzleData, 5, 2, this._sealObj.InNozzleWallThickness, this.flxInNozzleData[5, 1].ToString(), "sigfig");
            grids.UpdateValue(this.flxInNozzleData, 6, 2, this._sealObj.InNozzleBendRatio, "", "sigfig");
            // Row 7 is still rewritten here because the drum type may have changed since the last
            // full refresh, and that changes both its label and its unit.
            if (this._sealObj.SealDrumType.Value == "Horizontal")
            {
                this.flxInNozzleData[7, 0] = "Offset Along Drum";
                this.flxInNozzleData[7, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
                grids.UpdateValue(this.flxInNozzleData, 7, 2, this._sealObj.InNozzleLocation, this.flxInNozzleData[7, 1].ToString(), "sigfig");
            }
            else
            {
                this.flxInNozzleData[7, 0] = "Entry Location";
                this.flxInNozzleData[7, 1] = "";
                grids.UpdateString(this.flxInNozzleData, 7, 2, this._sealObj.HeaderEntry);
            }
            grids.UpdateValue(this.flxInNozzleData, 8, 2, this._sealObj.InNozzleCalcVelocity, this.flxInNozzleData[8, 1].ToString(), "sigfig");
            grids.UpdateString(this.flxInNozzleData, 9, 2, this._sealObj.ElbowVolumeMethod);
            grids.UpdateYesNo(this.flxOutNozzleData, 1, 2, this._sealObj.OutNozzleUseNominal);
            grids.UpdateString(this.flxOutNozzleData, 2, 2, this._sealObj.OutNozzleSchedule);
            grids.UpdateString(this.flxOutNozzleData, 3, 2, this._sealObj.OutNozzleNomDiameter);
            grids.UpdateValue(this.flxOutNozzleData, 4, 2, this._sealObj.OutNozzleIntDiameter, this.flxOutNozzleData[4, 1].ToString(), "sigfig");
            grids.UpdateValue(this.flxOutNozzleData, 5, 2, this._sealObj.OutNozzleCalcVelocity, this.flxOutNozzleData[5, 1].ToString(), "sigfig");
            // The recalc button gets the complete colour only when ResultsOK returns true;
            // otherwise it takes the table header colour.
            if (this._sealObj.ResultsOK())
            {
                this.btnRecalc3.BackColor = globals.CompleteBackColour;
            }
            else
            {
                this.btnRecalc3.BackColor = globals.TableHeaderBackColour;
            }
            _inupdate = false;
        }

        /// <summary>
        /// Lays out the results grid: three merged header rows (0 "Vessel Dimensions", 7 "Operating
        /// Results", 21 "Separation Results") and labels in column 0 for rows 1–6, 8–20 and 22–28.
        /// These row numbers must match the header rows blocked in flxResults_BeforeSelChange and
        /// the row cases in the two edit handlers.
        /// </summary>
        private void InitialiseResults()
        {
            grids.UpdateSize(this.flxResults, 22, true);
            // Merging is allowed on the row, and the title is set on the 0–1 cell range, so the
            // section title spans the label and unit columns.
            this.flxResults.Rows[0].AllowMerging = true;
            CellRange cellRange = this.flxResults.GetCellRange(0, 0, 0, 1);
            cellRange.Data = "Vessel Dimensions";
            this.flxResults.Rows[0].Style = grids.HeaderStyle;
            // Each label fixes the row in which a _sealObj property is shown; the AfterEdit switch
            // relies on this same order.
            this.flxResults[1, 0] = "Tan Tan Length";
            this.flxResults[2, 0] = "Diameter";
            this.flxResults[3, 0] = "L / D Ratio";
            this.flxResults[4, 0] = "Inlet Nozzle Diameter";
            this.flxResults[5, 0] = "Outlet Nozzle Diameter";
            this.flxResults[6, 0] = "Dipleg Height";
            this.flxResults.Rows[7].AllowMerging = true;
            cellRange = this.flxResults.GetCellRange(7, 0, 7, 1);
            cellRange.Data = "Operating Results";
            this.flxResults.Rows[7].Style = grids.HeaderStyle;
            this.flxResults[8, 0] = "Capacity Ok";
            this.flxResults[9, 0] = "Seal Depth";
            this.flxResults[10, 0] = "Positive Seal DP";
            this.flxResults[11, 0] = "Negative Seal DP";
            this.flxResults[12, 0] = "Liquid Height";
            this.flxResults[13, 0] = "Liquid Volume";
            this.flxResults[14, 0] = "Dipleg Liquid Height";
            this.flxResults[15, 0] = "Min. Gas X Section";
            this.flxResults[16, 0] = "Calc. Gas X Section";
            this.flxResults[17, 0] = "Min Disengagement Height";
            this.flxResults[18, 0] = "Calc Disengagement Height";
            this.flxResults[19, 0] = "Inlet Nozzle Velocity";
            this.flxResults[20, 0] = "Outlet Nozzle Velocity";
            this.flxResults.Rows[21].AllowMerging = true;
            cellRange = this.flxResults.GetCellRange(21, 0, 21, 1);
            cellRange.Data = "Separation Results";
            this.flxResults.Rows[21].Style = grids.HeaderStyle;
            this.flxResults[22, 0] = "Droplet Diameter";
            this.flxResults[23, 0] = "Min. Gas Flow Path";
            this.flxResults[24, 0] = "Calc. Gas Flow Path";
            this.flxResults[25, 0] = "Gas Superficial Velocity";
            this.flxResults[26, 0] = "Settling Height";
            this.flxResults[27, 0] = "Settling Velocity";
            this.flxResults[28, 0] = "Settling Time";
        }

        /// <summary>
        /// Cancels any selection whose top-left cell sits on a header row (0, 7 or 21) or in the
        /// label or value column (0 or 2), leaving only the unit cells of data rows selectable.
        /// Only r1 and c1 are tested, and each test sets Cancel on its own, so either condition is
        /// enough to block the selection.
        /// </summary>
        private void flxResults_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 7 || e.NewRange.r1 == 21)
            {
                e.Cancel = true;
            }
            if (e.NewRange.c1 == 0 || e.NewRange.c1 == 2)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Only column 1 can be edited. Before the editor opens, the column's combo list is set to
        /// the unit choices for that row's quantity; for example, row 10 (Positive Seal DP) gets
        /// the DeltaP list and row 28 (Settling Time) gets the Time list.
        /// </summary>
        private void flxResults_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                    case 2:
                    case 6:
                    case 12:
                    case 14:
                    case 17:
                    case 18:
                    case 23:
                    case 24:
                    case 26:
                        // ComboList belongs to the whole column, so each edit must set it again
                        // for the row being edited.
                        this.flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        return;
                    case 4:
                    case 5:
                    case 9:
                    case 22:
                        this.flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                        return;
                    case 28:
                        this.flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Time.FlexGridText;
                        return;
                    case 10:
                    case 11:
                        this.flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.DeltaP.FlexGridText;
                        return;
                    case 13:
                        this.flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Volume.FlexGridText;
                        return;
                    case 15:
                    case 16:
                        this.flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Area.FlexGridText;
                        return;
                    case 19:
                    case 20:
                    case 25:
                    case 27:
                        this.flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                        return;
                    // Rows not listed (the header rows, 3 "L / D Ratio" and 8 "Capacity Ok") have
                    // no unit to choose, so editing is cancelled and the list cleared, and no
                    // previous row's list is offered.
                    default:
                        e.Cancel = true;
                        this.flxResults.Cols[1].ComboList = "";
                        return;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After a unit is picked in column 1, redisplays that row's value in column 2 using the
        /// new unit text. For example, choosing a unit on row 12 reformats CalcLiquidHeight with
        /// the text now in cell [12, 1]. Rows without a case, such as 3 and 8, are left unchanged.
        /// </summary>
        private void flxResults_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // The grid is recorded as the last focused control before anything else, so this
                // happens even for rows with no case or when an update fails.
                fswFlaresim.LastFocus = this.flxResults;
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            grids.UpdateValue(this.flxResults, 1, 2, this._sealObj.CalcLengthTanTan, this.flxResults[1, 1].ToString(), "sigfig");
                            break;
                        case 2:
                            grids.UpdateValue(this.flxResults, 2, 2, this._sealObj.CalcDiameter, this.flxResults[2, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            grids.UpdateValue(this.flxResults, 4, 2, this._sealObj.InNozzleIntDiameter, this.flxResults[4, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            grids.UpdateValue(this.flxResults, 5, 2, this._sealObj.OutNozzleIntDiameter, this.flxResults[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            grids.UpdateValue(this.flxResults, 6, 2, this._sealObj.CalcDiplegHeight, this.flxResults[6, 1].ToString(), "sigfig");
                            break;
                        case 9:
                            grids.UpdateValue(this.flxResults, 9, 2, this._sealObj.CalcSealDepth, this.flxResults[9, 1].ToString(), "sigfig");
                            break;
                        case 10:
                            grids.UpdateValue(this.flxResults, 10, 2, this._sealObj.CalcPositiveDeltaP, this.flxResults[10, 1].ToString(), "sigfig");
                            break;
                        case 11:
                            grids.UpdateValue(this.flxResults, 11, 2, this._sealObj.CalcNegativeDeltaP, this.flxResults[11, 1].ToString(), "sigfig");
                            break;
                        case 12:
                            grids.UpdateValue(this.flxResults, 12, 2, this._sealObj.CalcLiquidHeight, this.flxResults[12, 1].ToString(), "sigfig");
                            break;
                        case 13:
                            grids.UpdateValue(this.flxResults, 13, 2, this._sealObj.CalcLiquidVolume, this.flxResults[13, 1].ToString(), "sigfig");
                            break;
                        case 14:
                            grids.UpdateValue(this.flxResults, 14, 2, this._sealObj.CalcDiplegLiquidHeight, this.flxResults[14, 1].ToString(), "sigfig");
                            break;
                        case 15:
                            grids.UpdateValue(this.flxResults, 15, 2, this._sealObj.MinXSectionArea, this.flxResults[15, 1].ToString(), "sigfig");
                            break;
                        case 16:
                            grids.UpdateValue(this.flxResults, 16, 2, this._sealObj.CalcXSectionArea, this.flxResults[16, 1].ToString(), "sigfig");
                            break;
                        case 17:
                            grids.UpdateValue(this.flxResults, 17, 2, this._sealObj.MinGasDisengagementHeight, this.flxResults[17, 1].ToString(), "sigfig");
                            break;
                        case 18:
                            grids.UpdateValue(this.flxResults, 18, 2, this._sealObj.CalcGasDisengagementHeight, this.flxResults[18, 1].ToString(), "sigfig");
                            break;
                        case 19:
                            // Rows 19 and 20 show the same velocity properties as row 8 of the
                            // inlet grid and row 5 of the outlet grid, but each grid keeps its own
                            // unit choice.
                            grids.UpdateValue(this.flxResults, 19, 2, this._sealObj.InNozzleCalcVelocity, this.flxResults[19, 1].ToString(), "sigfig");
                            break;
                        case 20:
                            grids.UpdateValue(this.flxResults, 20, 2, this._sealObj.OutNozzleCalcVelocity, this.flxResults[20, 1].ToString(), "sigfig");
                            break;
                        case 22:
                            grids.UpdateValue(this.flxResults, 22, 2, this._sealObj.CalcDropDiameter, this.flxResults[22, 1].ToString(), "sigfig");
                            break;
                        case 23:
                            grids.UpdateValue(this.flxResults, 23, 2, this._sealObj.GasMinFlowPath, this.flxResults[23, 1].ToString(), "sigfig");
                            break;
                        case 24:
                            grids.UpdateValue(this.flxResults, 24, 2, this._sealObj.GasActFlowPath, this.flxResults[24, 1].ToString(), "sigfig");
                            break;
                        case 25:
                            grids.UpdateValue(this.flxResults, 25, 2, this._sealObj.GasSuperficialVelocity, this.flxResults[25, 1].ToString(), "sigfig");
                            break;
                        case 26:
                            grids.UpdateValue(this.flxResults, 26, 2, this._sealObj.DropletSettlingHeight, this.flxResults[26, 1].ToString(), "sigfig");
                            break;
                        case 27:
                            grids.UpdateValue(this.flxResults, 27, 2, this._sealObj.DropletSettlingVelocity, this.flxResults[27, 1].ToString(), "sigfig");
                            break;
                        case 28:
                            grids.UpdateValue(this.flxResults, 28, 2, this._sealObj.DropletSettlingTime, this.flxResults[28, 1].ToString(), "sigfig");
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is rethrown as the application's exception type, with the handler
                // name and the caught exception passed in.
                throw new ErrorHandling.fsexFlaresimException("flxResults_AfterEdit:", ex);
            }
        }
    }
}
