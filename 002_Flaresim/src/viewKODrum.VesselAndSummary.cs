/*
 * Keeps the knock-out drum form's vessel input grid, result summary grid and nozzle grid in step
 * with the drum object `_drumObj`. `UpdateData_Vessel` and `UpdateResults_Vessel` label the rows
 * and unit symbols for either a Sizing or a Rating calculation, then fill column 2 from the drum's
 * properties. The AfterEdit handlers go the other way: a column 1 edit redisplays a value in the
 * chosen unit, and a column 2 edit in the input grid validates the typed text into the drum
 * property. Both vessel grids use column 0 for labels, column 1 for unit symbols and column 2 for
 * values. The handlers pick the property for each row from the current calculation type, so the
 * rows must already be laid out for that type by the refresh methods. The BeforeSelChange and
 * BeforeEdit handlers keep selection off header rows and label columns, and limit result-unit
 * edits to horizontal vessels.
 */
using System;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public partial class viewKODrum : Form
    {
        /// <summary>
        /// Runs after a cell of the vessel input grid is edited. Each row maps to a different drum
        /// property depending on `CalculationType`, matching the layout written by
        /// `UpdateData_Vessel`. Any value other than "Sizing" takes the Rating branch here.
        /// </summary>
        private void flxVesselData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // Records this grid as the last focused control before any update, so it is set
                // even if the update below throws.
                fswFlaresim.LastFocus = flxVesselData;

                switch (e.Col)
                {
                    // Column 1 holds the unit symbol, so an edit there leaves the stored value
                    // alone and only redraws column 2 using the unit text now in column 1.
                    case 1:
                        switch (e.Row)
                        {
                            case 1:
                                // The unit text is read back from the cell just edited, so the
                                // redisplay follows whatever unit the user picked.
                                grids.UpdateValue(flxVesselData, 1, 2, _drumObj.InitialLiquidLevel, flxVesselData[1, 1].ToString(), "sigfig");
                                break;
                            case 2:
                                grids.UpdateValue(flxVesselData, 2, 2, _drumObj.MaxAllowedLiquidLevel, flxVesselData[2, 1].ToString(), "sigfig");
                                break;
                            case 3:
                                // In Sizing, row 3 is the holdup time, while in Rating it is the
                                // tan-tan length. The same row index therefore edits different
                                // properties depending on the calculation type.
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    grids.UpdateValue(flxVesselData, 3, 2, _drumObj.LiquidHoldUpTimeSize, flxVesselData[3, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    grids.UpdateValue(flxVesselData, 3, 2, _drumObj.Length, flxVesselData[3, 1].ToString(), "sigfig");
                                }
                                break;
                            case 4:
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    grids.UpdateValue(flxVesselData, 4, 2, _drumObj.DropletDiameter, flxVesselData[4, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    grids.UpdateValue(flxVesselData, 4, 2, _drumObj.DiameterRate, flxVesselData[4, 1].ToString(), "sigfig");
                                }
                                break;
                            case 5:
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    // The L/D ratio has no unit, so an empty unit string is passed
                                    // rather than reading column 1, which `UpdateData_Vessel`
                                    // leaves blank in Sizing.
                                    grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LDRatio, "", "sigfig");
                                }
                                else
                                {
                                    grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LiquidLevel, flxVesselData[5, 1].ToString(), "sigfig");
                                }
                                break;
                            case 6:
                                // In Sizing, row 6 is the Diameter only for the three horizontal
                                // vessel types. The `VesselType` test matches those exact strings,
                                // so any other text counts as non-horizontal.
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    if (_drumObj.VesselType.Value == "Horizontal" || _drumObj.VesselType.Value == "Horizontal 1in-2out" || _drumObj.VesselType.Value == "Horizontal 2in-1out")
                                    {
                                        grids.UpdateValue(flxVesselData, 6, 2, _drumObj.DiameterSize, flxVesselData[6, 1].ToString(), "sigfig");
                                    }
                                    else
                                    {
                                        // For non-horizontal Sizing, row 6 has no label or unit,
                                        // so the cell is simply blanked instead of being filled
                                        // from a property.
                                        flxVesselData[6, 2] = "";
                                    }
                                }
                                else
                                {
                                    grids.UpdateValue(flxVesselData, 6, 2, _drumObj.LiquidHoldUpTimeRate, flxVesselData[6, 1].ToString(), "sigfig");
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    // Column 2 holds the value. Each branch first passes the typed text and the
                    // row's unit symbol to the property's `ValidateUnitValue`, then redraws the
                    // cell from the property so the grid shows the stored result rather than the
                    // raw text.
                    case 2:
                        switch (e.Row)
                        {
                            case 1:
                                // Example: with "%" in row 1 column 1 and "40" typed in column 2,
                                // "40" and "%" go to `InitialLiquidLevel.ValidateUnitValue`, and
                                // the next line rewrites the cell from that property using the "%"
                                // unit.
                                _drumObj.InitialLiquidLevel.ValidateUnitValue(flxVesselData[1, 2].ToString(), flxVesselData[1, 1].ToString(), false);
                                grids.UpdateValue(flxVesselData, 1, 2, _drumObj.InitialLiquidLevel, flxVesselData[1, 1].ToString(), "sigfig");
                                break;
                            case 2:
                                _drumObj.MaxAllowedLiquidLevel.ValidateUnitValue(flxVesselData[2, 2].ToString(), flxVesselData[2, 1].ToString(), false);
                                grids.UpdateValue(flxVesselData, 2, 2, _drumObj.MaxAllowedLiquidLevel, flxVesselData[2, 1].ToString(), "sigfig");
                                break;
                            case 3:
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    _drumObj.LiquidHoldUpTimeSize.ValidateUnitValue(flxVesselData[3, 2].ToString(), flxVesselData[3, 1].ToString(), false);
                                    grids.UpdateValue(flxVesselData, 3, 2, _drumObj.LiquidHoldUpTimeSize, flxVesselData[3, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    _drumObj.Length.ValidateUnitValue(flxVesselData[3, 2].ToString(), flxVesselData[3, 1].ToString(), false);
                                    grids.UpdateValue(flxVesselData, 3, 2, _drumObj.Length, flxVesselData[3, 1].ToString(), "sigfig");
                                }
                                break;
                            case 4:
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    _drumObj.DropletDiameter.ValidateUnitValue(flxVesselData[4, 2].ToString(), flxVesselData[4, 1].ToString(), false);
                                    grids.UpdateValue(flxVesselData, 4, 2, _drumObj.DropletDiameter, flxVesselData[4, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    _drumObj.DiameterRate.ValidateUnitValue(flxVesselData[4, 2].ToString(), flxVesselData[4, 1].ToString(), false);
                                    grids.UpdateValue(flxVesselData, 4, 2, _drumObj.DiameterRate, flxVesselData[4, 1].ToString(), "sigfig");
                                }
                                break;
                            case 5:
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    // For horizontal Sizing vessels, the L/D ratio in row 5 and
                                    // the diameter in row 6 are shown together. Editing one also
                                    // redraws the other from the drum object, so both cells show
                                    // the drum's current values.
                                    if (_drumObj.VesselType.Value == "Horizontal" || _drumObj.VesselType.Value == "Horizontal 1in-2out" || _drumObj.VesselType.Value == "Horizontal 2in-1out")
                                    {
                                        _drumObj.LDRatio.ValidateUnitValue(flxVesselData[5, 2].ToString(), flxVesselData[5, 1].ToString(), false);
                                        grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LDRatio, flxVesselData[5, 1].ToString(), "sigfig");
                                        grids.UpdateValue(flxVesselData, 6, 2, _drumObj.DiameterSize, flxVesselData[6, 1].ToString(), "sigfig");
                                    }
                                    else
                                    {
                                        // Non-horizontal vessels have no diameter row, so only row
                                        // 5 is validated and redrawn, and an empty unit is passed
                                        // for the unitless ratio.
                                        _drumObj.LDRatio.ValidateUnitValue(flxVesselData[5, 2].ToString(), "", false);
                                        grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LDRatio, "", "sigfig");
                                    }
                                }
                                else
                                {
                                    _drumObj.LiquidLevel.ValidateUnitValue(flxVesselData[5, 2].ToString(), flxVesselData[5, 1].ToString(), false);
                                    grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LiquidLevel, flxVesselData[5, 1].ToString(), "sigfig");
                                    // In Rating, row 5 (liquid level) and row 6 (holdup time) are
                                    // redrawn as a pair. After a liquid level entry, the holdup
                                    // time cell is rewritten from `LiquidHoldUpTimeRate` too.
                                    grids.UpdateValue(flxVesselData, 6, 2, _drumObj.LiquidHoldUpTimeRate, flxVesselData[6, 1].ToString(), "sigfig");
                                }
                                break;
                            case 6:
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    if (_drumObj.VesselType.Value == "Horizontal" || _drumObj.VesselType.Value == "Horizontal 1in-2out" || _drumObj.VesselType.Value == "Horizontal 2in-1out")
                                    {
                                        _drumObj.DiameterSize.ValidateUnitValue(flxVesselData[6, 2].ToString(), flxVesselData[6, 1].ToString(), false);
                                        grids.UpdateValue(flxVesselData, 6, 2, _drumObj.DiameterSize, flxVesselData[6, 1].ToString(), "sigfig");
                                        // This mirrors the row 5 case: after a diameter entry, the
                                        // L/D ratio in row 5 is redrawn from the drum object as
                                        // well.
                                        grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LDRatio, flxVesselData[5, 1].ToString(), "sigfig");
                                    }
                                    else
                                    {
                                        // A value typed into the unlabelled row 6 of a
                                        // non-horizontal Sizing vessel is discarded by blanking
                                        // the cell.
                                        flxVesselData[6, 2] = "";
                                    }
                                }
                                else
                                {
                                    _drumObj.LiquidHoldUpTimeRate.ValidateUnitValue(flxVesselData[6, 2].ToString(), flxVesselData[6, 1].ToString(), false);
                                    grids.UpdateValue(flxVesselData, 6, 2, _drumObj.LiquidHoldUpTimeRate, flxVesselData[6, 1].ToString(), "sigfig");
                                    // This is the reverse of the row 5 Rating case: after a holdup
                                    // time entry, the liquid level in row 5 is redrawn from
                                    // `LiquidLevel`.
                                    grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LiquidLevel, flxVesselData[5, 1].ToString(), "sigfig");
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from validation, is rethrown wrapped with the handler
                // name as a prefix. The edit itself is not rolled back here.
                throw new fsexFlaresimException("flxVesselData_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Blocks selections that start on header row 0 or outside unit column 1. The two tests are
        /// independent, and neither ever clears a cancel set by the other.
        /// </summary>
        private void flxResSumm_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0) { e.Cancel = true; }
            if (e.NewRange.c1 != 1) { e.Cancel = true; }
        }

        /// <summary>
        /// Runs before a result-grid cell enters edit mode. For horizontal vessels it loads the
        /// unit choices that fit the selected row into column 1's drop-down list.
        /// </summary>
        private void flxResSumm_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {

            // Result units can only be changed for horizontal vessel types. For other types, the
            // edit is cancelled.
            if (_drumObj.VesselType.Value == "Horizontal" || _drumObj.VesselType.Value == "Horizontal 1in-2out" || _drumObj.VesselType.Value == "Horizontal 2in-1out")
            {
                // Edits in columns other than 1 are not cancelled here. The selection handler
                // above already keeps focus in column 1.
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // The list must match the row layout of `UpdateResults_Vessel`. In
                            // Sizing, row 1 is the diameter in Length units; in Rating, it is the
                            // droplet diameter in SmallLength units.
                            flxResSumm.Cols[1].ComboList = _drumObj.CalculationType.Value == "Sizing" ?  fswFlaresim.UnitMgr.Length.FlexGridText : fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                            break;
                        case 2:
                            flxResSumm.Cols[1].ComboList = _drumObj.CalculationType.Value == "Sizing" ? fswFlaresim.UnitMgr.Length.FlexGridText : fswFlaresim.UnitMgr.Time.FlexGridText;
                            break;
                        case 3:
                            // In Sizing, row 3 is the unitless L/D ratio, so the list is emptied.
                            // In Rating, it is the liquid level in percent.
                            flxResSumm.Cols[1].ComboList = _drumObj.CalculationType.Value == "Sizing" ? "" : fswFlaresim.UnitMgr.Percent.FlexGridText;
                            break;
                        default:
                            // Rows past 3 have no result, so the edit is cancelled and the list is
                            // cleared so no stale choices remain.
                            e.Cancel = true;
                            flxResSumm.Cols[1].ComboList = "";
                            break;
                    }
                }
            }
            else
            {
                // For non-horizontal vessel types, every edit of the results grid is refused,
                // whatever row or column is chosen.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies a unit chosen in column 1 of the results grid by redrawing that row's calculated
        /// value in the new unit. The calculated properties themselves are not changed.
        /// </summary>
        private void flxResSumm_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
                 try
            {

                fswFlaresim.LastFocus = flxResSumm;

                // This uses the same horizontal-only test as `flxResSumm_BeforeEdit`. For other
                // types the handler does nothing after setting the last focus.
                if (_drumObj.VesselType.Value == "Horizontal" || _drumObj.VesselType.Value == "Horizontal 1in-2out" || _drumObj.VesselType.Value == "Horizontal 2in-1out")
                {
                    if (e.Col == 1)
                    {
                        switch (e.Row)
                        {
                            case 1:
                                // The row mapping must agree with `UpdateResults_Vessel`. Here,
                                // any value other than "Sizing" takes the Rating property.
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                 grids.UpdateValue(flxResSumm, 1, 2, _drumObj.CalcDiameter, flxResSumm[1, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                 grids.UpdateValue(flxResSumm, 1, 2, _drumObj.CalcDropDiameter, flxResSumm[1, 1].ToString(), "sigfig");
                                }
                                break;
                            case 2:
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                  grids.UpdateValue(flxResSumm, 2, 2, _drumObj.CalcLengthTanTan, flxResSumm[2, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    grids.UpdateValue(flxResSumm, 2, 2, _drumObj.CalcHoldUpTime, flxResSumm[2, 1].ToString(), "sigfig");
                               }
                                break;
                            case 3:
                                if (_drumObj.CalculationType.Value == "Sizing")
                                {
                                    grids.UpdateValue(flxResSumm, 3, 2, _drumObj.CalcLDRatio, flxResSumm[3, 1].ToString(), "sigfig");
                                }
                                else
                                {
                                    grids.UpdateValue(flxResSumm, 3, 2, _drumObj.CalcLiquidLevel, flxResSumm[3, 1].ToString(), "sigfig");
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxResSumm_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Rewrites the options grid and the whole vessel input grid from the drum object,
        /// including the labels and unit symbols. It must run again whenever `CalculationType` or
        /// `VesselType` changes, because the edit handlers assume this row layout.
        /// </summary>
        private void UpdateData_Vessel()
        {
            // `_inupdate` stays true while the grids are rewritten and is reset only as the last
            // step of the method.
            _inupdate = true;

            grids.UpdateString(flxOptions, 1, 1, _drumObj.CalculationType);
            grids.UpdateString(flxOptions, 2, 1, _drumObj.VesselType);
            grids.UpdateString(flxOptions, 3, 1, _drumObj.EndType);
            grids.UpdateString(flxOptions, 4, 1, _drumObj.SettlingVelocityMethod);

            // If `CalculationType` is neither "Sizing" nor "Rating", only the options grid is
            // updated and the vessel grid keeps its previous content.
            if (_drumObj.CalculationType.Value == "Sizing")
            {
                // Assigning `Data` to the range writes the same title into all three cells of row
                // 0.
                C1.Win.C1FlexGrid.CellRange aRange = flxVesselData.GetCellRange(0, 0, 0, 2);
                aRange.Data = "Vessel Input Data - Sizing";
                flxVesselData[1, 0] = "Initial Liquid Level";
                flxVesselData[2, 0] = "Max.Allowed Liq.Level";
                flxVesselData[3, 0] = "Liquid Holdup Time";
                flxVesselData[4, 0] = "Droplet Diameter";
                flxVesselData[5, 0] = "L/D Ratio";
                flxVesselData[1, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
                flxVesselData[2, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
                flxVesselData[3, 1] = fswFlaresim.UnitMgr.Time.InterfaceUnit.Symbol;
                flxVesselData[4, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
                // The L/D ratio row gets an empty unit, which is why the edit handlers pass "" for
                // it.
                flxVesselData[5, 1] = "";
                grids.UpdateValue(flxVesselData, 1, 2, _drumObj.InitialLiquidLevel, flxVesselData[1, 1].ToString(), "sigfig");
                // This reads the unit from row 1 rather than row 2. In Sizing, both rows hold the
                // Percent symbol, so the text is the same.
                grids.UpdateValue(flxVesselData, 2, 2, _drumObj.MaxAllowedLiquidLevel, flxVesselData[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 3, 2, _drumObj.LiquidHoldUpTimeSize, flxVesselData[3, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 4, 2, _drumObj.DropletDiameter, flxVesselData[4, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LDRatio, flxVesselData[5, 1].ToString(), "sigfig");
                // Only horizontal vessel types get a sixth input row for the diameter.
                if (_drumObj.VesselType.Value == "Horizontal" || _drumObj.VesselType.Value == "Horizontal 1in-2out" || _drumObj.VesselType.Value == "Horizontal 2in-1out")
                {
                    flxVesselData[6, 0] = "Diameter";
                    flxVesselData[6, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                    grids.UpdateValue(flxVesselData, 6, 2, _drumObj.DiameterSize, flxVesselData[6, 1].ToString(), "sigfig");
                }
                else
                {
                    // Non-horizontal types blank all three cells of row 6, so anything left there
                    // from a Rating or horizontal layout is removed.
                    flxVesselData[6, 0] = "";
                    flxVesselData[6, 1] = "";
                    flxVesselData[6, 2] = "";
                }
            }
            else if (_drumObj.CalculationType.Value == "Rating")
            {
                // In Rating, six rows are filled and the diameter always appears in row 4,
                // whatever the vessel type.
                C1.Win.C1FlexGrid.CellRange aRange = flxVesselData.GetCellRange(0, 0, 0, 2);
                aRange.Data = "Vessel Input Data - Rating";
                flxVesselData[1, 0] = "Initial Liquid Level";
                flxVesselData[2, 0] = "Max.Allowed Liq.Level";
                flxVesselData[3, 0] = "Tan Tan Length";
                flxVesselData[4, 0] = "Diameter";
                flxVesselData[5, 0] = "Liquid Level";
                flxVesselData[6, 0] = "Liquid Holdup Time";
                flxVesselData[1, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
                flxVesselData[2, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
                flxVesselData[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxVesselData[4, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxVesselData[5, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
                flxVesselData[6, 1] = fswFlaresim.UnitMgr.Time.InterfaceUnit.Symbol;
                grids.UpdateValue(flxVesselData, 1, 2, _drumObj.InitialLiquidLevel, flxVesselData[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 2, 2, _drumObj.MaxAllowedLiquidLevel, flxVesselData[2, 1].ToString(),"sigfig");
                grids.UpdateValue(flxVesselData, 3, 2, _drumObj.Length, flxVesselData[3, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 4, 2, _drumObj.DiameterRate, flxVesselData[4, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 5, 2, _drumObj.LiquidLevel, flxVesselData[5, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 6, 2, _drumObj.LiquidHoldUpTimeRate, flxVesselData[6, 1].ToString(), "sigfig");
            }

            // The flag is cleared only when the method runs to the end; there is no try/finally
            // around the body.
            _inupdate = false;
        }

        /// <summary>
        /// Rewrites the result summary grid from the calculated drum properties and colours the
        /// recalculate button by whether the results are usable.
        /// </summary>
        private void UpdateResults_Vessel()
        {
            _inupdate = true;

            // The row meanings swap with the calculation type. In Sizing, rows 1 to 3 show
            // diameter, tan-tan length and L/D ratio. In Rating, they show droplet diameter,
            // holdup time and liquid level.
            if (_drumObj.CalculationType.Value == "Sizing")
            {
                flxResSumm[1, 0] = "Diameter";
                flxResSumm[2, 0] = "Tan Tan Length";
                flxResSumm[3, 0] = "L/D Ratio";
                flxResSumm[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxResSumm[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                // The L/D ratio has no unit, which matches the empty combo list
                // `flxResSumm_BeforeEdit` gives this row in Sizing.
                flxResSumm[3, 1] = "";
                grids.UpdateValue(flxResSumm, 1, 2, _drumObj.CalcDiameter, flxResSumm[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 2, 2, _drumObj.CalcLengthTanTan, flxResSumm[2, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 3, 2, _drumObj.CalcLDRatio, flxResSumm[3, 1].ToString(), "sigfig");
            }
            else if (_drumObj.CalculationType.Value == "Rating")
            {
                flxResSumm[1, 0] = "Droplet Diameter";
                flxResSumm[2, 0] = "Liquid Holdup Time";
                flxResSumm[3, 0] = "Liquid Level";
                flxResSumm[1, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
                flxResSumm[2, 1] = fswFlaresim.UnitMgr.Time.InterfaceUnit.Symbol;
                flxResSumm[3, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;

                grids.UpdateValue(flxResSumm, 1, 2, _drumObj.CalcDropDiameter, flxResSumm[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 2, 2, _drumObj.CalcHoldUpTime, flxResSumm[2, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 3, 2, _drumObj.CalcLiquidLevel, flxResSumm[3, 1].ToString(), "sigfig");
            }

            // The button colour depends only on `ResultsOK`, even when neither calculation branch
            // above ran.
            if (_drumObj.ResultsOK())
            {
                btnRecalc.BackColor = globals.CompleteBackColour;
            }
            else
            {
                btnRecalc.BackColor = globals.TableHeaderBackColour;
            }

            _inupdate = false;
        }

        /// <summary>
        /// Lays out the nozzle grid as two sections of six labelled rows. Row 0 heads the inlet
        /// section, and row 7 heads the outlet section. Only column 0 labels and the header titles
        /// are written here.
        /// </summary>
        private void InitialiseNozzle()
        {
            // Sizes the grid through the shared grid helper before any cells are written.
            grids.UpdateSize(flxNozzleData, false);
            // Merging on the header row lets the same title, written to columns 0 to 2 below,
            // display as one cell.
            flxNozzleData.Rows[0].AllowMerging = true;
            C1.Win.C1FlexGrid.CellRange aRange = flxNozzleData.GetCellRange(0, 0, 0, 2);
            aRange.Data = "Inlet Nozzle Data";
            flxNozzleData.Rows[0].Style = grids.HeaderStyle;
            flxNozzleData[1, 0] =  "Use Nominal Diameters";
            flxNozzleData[2, 0] =  "Design Velocity";
            flxNozzleData[3, 0] =  "Schedule";
            flxNozzleData[4, 0] =  "Nominal Diameter";
            flxNozzleData[5, 0] =  "Internal Diameter";
            flxNozzleData[6, 0] =  "Calculated Velocity";
            // The outlet header repeats the inlet setup at row 7, so the outlet fields run from
            // row 8 to row 13 in the same order as rows 1 to 6.
            flxNozzleData.Rows[7].AllowMerging = true;
            aRange = flxNozzleData.GetCellRange(7, 0, 7, 2);
            aRange.Data = "Outlet Nozzle Data";
            flxNozzleData.Rows[7].Style = grids.HeaderStyle;
            flxNozzleData[8, 0] =  "Use Nominal Diameters";
            flxNozzleData[9, 0] =  "Design Velocity";
            flxNozzleData[10, 0] = "Schedule";
            flxNozzleData[11, 0] = "Nominal Diameter";
            flxNozzleData[12, 0] = "Internal Diameter";
            flxNozzleData[13, 0] = "Calculated Velocity";
        }

        /// <summary>
        /// Stops selection from starting on either section header (rows 0 and 7) or in label column
        /// 0. This matches the layout from `InitialiseNozzle`.
        /// </summary>
        private void flxNozzleData_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0 || e.NewRange.r1 == 7) { e.Cancel = true; }
            if (e.NewRange.c1 == 0) { e.Cancel = true; }
        }
    }
}
