/*
 * Shows and edits a seal drum's settings in four grids on this form: the vessel input grid, the
 * results summary, and the inlet and outlet nozzle grids, all read from and written to the shared
 * `_sealObj`. The vessel and results refreshes change their row labels, unit symbols and values
 * depending on whether the calculation type is "Sizing" or "Rating", and partly on the drum type.
 * Each nozzle grid uses its own handlers. A selection handler keeps the cursor off the header row
 * and label column. A before-edit handler picks the dropdown list for the cell or cancels the
 * edit. An after-edit handler either re-shows a stored value in a newly chosen unit or validates
 * the typed text into `_sealObj` and redraws the grids through `UpdateData_Nozzle`. Column 0 holds
 * labels, column 1 unit symbols and column 2 values, and value writes read their unit back from
 * column 1, so units are written first.
 */
using C1.Win.C1FlexGrid;

using System;
using System.Windows.Forms;

using Flaresim.ErrorHandling;

namespace Flaresim
{
    public partial class viewSealDrum : Form
    {
        // =========================================================================
        // VESSEL DATA GRID SUB
        // =========================================================================
        private void UpdateData_Vessel()
        {
            // The shared update flag stays raised for every programmatic cell write below and is
            // lowered only at the end of the method.
            _inupdate = true;

            // Rows 1 to 4 of the options grid show the calculation type, drum type, end type and
            // settling velocity method, with the value in column 1.
            grids.UpdateString(flxOptions, 1, 1, _sealObj.CalculationType);
            grids.UpdateString(flxOptions, 2, 1, _sealObj.SealDrumType);
            grids.UpdateString(flxOptions, 3, 1, _sealObj.EndType);
            grids.UpdateString(flxOptions, 4, 1, _sealObj.SettlingVelocityMethod);
            
            // SIZING
            if (_sealObj.CalculationType.Value == "Sizing")
            {
                // In the Sizing layout the user gives the seal pressure drops, the dipleg height,
                // a ratio and an optional droplet diameter; the geometry is a result. Rows 6 and 7
                // are blanked so labels left over from a Rating layout do not remain. The title is
                // written to the whole range of columns 0 to 2 of row 0.
                flxVesselData.GetCellRange(0, 0, 0, 2).Data = "Seal Drum Input Data - Sizing";
                flxVesselData[1, 0] = "Seal Positive DP";
                flxVesselData[2, 0] = "Seal Negative DP";
                flxVesselData[3, 0] = "Dipleg Height From Base";
                // Row 4 means the L/D ratio for a "Horizontal" drum and the disengagement space
                // ratio for any other drum type. Both are ratios, so the unit cell in row 4 is
                // left empty.
                flxVesselData[4, 0] = _sealObj.SealDrumType.Value == "Horizontal" ? "L/D Ratio (Optional)" : "Disengagement Space Ratio";
                // The droplet diameter row has a label and unit only when settling velocity is
                // used; otherwise the row shows empty text.
                flxVesselData[5, 0] = !_sealObj.UseSettlingVelocity ? "" : "Droplet Diameter"; 
                flxVesselData[6, 0] = "";
                flxVesselData[7, 0] = "";

                // Column 1 takes the symbol of the current interface unit for each quantity. The
                // value writes below read the symbol back from this column, so the units must be
                // set before the values.
                flxVesselData[1, 1] = fswFlaresim.UnitMgr.DeltaP.InterfaceUnit.Symbol;
                flxVesselData[2, 1] = fswFlaresim.UnitMgr.DeltaP.InterfaceUnit.Symbol;
                flxVesselData[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxVesselData[4, 1] = "";
                flxVesselData[5, 1] = !_sealObj.UseSettlingVelocity ? "" : fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
                flxVesselData[6, 1] = "";
                flxVesselData[7, 1] = "";
                
                // Row 2 reads its unit from the row 1 cell; both rows are DeltaP, so the symbol is
                // the same.
                grids.UpdateValue(flxVesselData, 1, 2, _sealObj.PositiveDeltaPSize, flxVesselData[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 2, 2, _sealObj.NegativeDeltaPSize, flxVesselData[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 3, 2, _sealObj.DiplegHeightFromBase, flxVesselData[3, 1].ToString(), "sigfig");

                // The same row 4 cell shows `LDRatio` for horizontal drums and
                // `VapourDisengagementMultipler` otherwise, matching the label chosen above, and
                // is formatted with an empty unit.
                if (_sealObj.SealDrumType.Value == "Horizontal")
                {
                    grids.UpdateValue(flxVesselData, 4, 2, _sealObj.LDRatio, flxVesselData[4, 1].ToString(), "sigfig");
                }
                else
                {
                    grids.UpdateValue(flxVesselData, 4, 2, _sealObj.VapourDisengagementMultipler, flxVesselData[4, 1].ToString(), "sigfig");
                }
                
                // With settling velocity off, the value cell is cleared to match the blank label
                // and unit.
                if (!_sealObj.UseSettlingVelocity)
                {
                    flxVesselData[5, 2] = "";
                }
                else
                {
                    grids.UpdateValue(flxVesselData, 5, 2, _sealObj.DropletDiameter, flxVesselData[5, 1].ToString(), "sigfig");
                }
                
                // Rows 6 and 7 are unused in Sizing, so their values are cleared along with their
                // labels.
                flxVesselData[6, 2] = "";
                flxVesselData[7, 2] = "";
            }

            // RATING
            else if (_sealObj.CalculationType.Value == "Rating")
            {
                // In the Rating layout the user gives the vessel geometry, and the seal pressure
                // drops and droplet diameter become results. This time rows 5 to 7 carry the
                // dipleg height, seal depth and liquid height.
                flxVesselData.GetCellRange(0, 0, 0, 2).Data = "Vessel Input Data - Rating";
                flxVesselData[1, 0] = "Diameter";
                flxVesselData[2, 0] = "Tan Tan Length";
                flxVesselData[3, 0] = "Dipleg Height From Base";
                // A horizontal drum has no ratio input in Rating, so row 4 is blank. Other drum
                // types still show the disengagement space ratio.
                flxVesselData[4, 0] = _sealObj.SealDrumType.Value == "Horizontal" ? "" : "Disengagement Space Ratio";
                flxVesselData[5, 0] = "Dipleg Height";
                flxVesselData[6, 0] = "Seal Depth";
                flxVesselData[7, 0] = "Liquid Height";

                flxVesselData[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxVesselData[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxVesselData[3, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxVesselData[4, 1] = "";
                flxVesselData[5, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                // Seal depth uses the small-length unit; the other geometry rows use the ordinary
                // length unit.
                flxVesselData[6, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
                flxVesselData[7, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;

                grids.UpdateValue(flxVesselData, 1, 2, _sealObj.Diameter, flxVesselData[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 2, 2, _sealObj.Length, flxVesselData[2, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 3, 2, _sealObj.DiplegHeightFromBase, flxVesselData[3, 1].ToString(), "sigfig");

                if (_sealObj.SealDrumType.Value == "Horizontal")
                {
                    // Cleared to match the blank row 4 label for horizontal drums.
                    flxVesselData[4, 2] = "";
                }
                else
                {
                    grids.UpdateValue(flxVesselData, 4, 2, _sealObj.VapourDisengagementMultipler, flxVesselData[4, 1].ToString(), "sigfig");
                }


                // Rows 6 and 7 are also rewritten by `UpdateResults_Vessel` in Rating mode, using
                // the unit symbols written here.
                grids.UpdateValue(flxVesselData, 5, 2, _sealObj.DiplegHeight, flxVesselData[5, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 6, 2, _sealObj.SealDepth, flxVesselData[6, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 7, 2, _sealObj.LiquidHeight, flxVesselData[7, 1].ToString(), "sigfig");
            }
            
            // Lowered only after all three columns are written for the chosen layout. If the
            // calculation type is neither "Sizing" nor "Rating", only the options grid was
            // refreshed.
            _inupdate = false;
        }

        // =========================================================================
        // RESULT DATA GRID SUB
        // =========================================================================
        private void UpdateResults_Vessel()
        {
            // Raised for the results refresh, the same way as in `UpdateData_Vessel`.
            _inupdate = true;

            // Sizing results are the calculated drum geometry: diameter, tangent-to-tangent
            // length, seal depth and dipleg height.
            if (_sealObj.CalculationType.Value == "Sizing")
            {
                flxResSumm[1, 0] = "Diameter";
                flxResSumm[2, 0] = "Tan Tan Length";
                flxResSumm[3, 0] = "Seal Depth";
                flxResSumm[4, 0] = "Dipleg Height";

                // Seal depth in row 3 uses the small-length unit; the other rows use the length
                // unit.
                flxResSumm[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxResSumm[2, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                flxResSumm[3, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
                flxResSumm[4, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;

                grids.UpdateValue(flxResSumm, 1, 2, _sealObj.CalcDiameter, flxResSumm[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 2, 2, _sealObj.CalcLengthTanTan, flxResSumm[2, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 3, 2, _sealObj.CalcSealDepth, flxResSumm[3, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 4, 2, _sealObj.CalcDiplegHeight, flxResSumm[4, 1].ToString(), "sigfig");

            }
            else if (_sealObj.CalculationType.Value == "Rating")
            {
                // In Rating, seal depth and liquid height are refreshed in the vessel input grid,
                // not in the results grid. The unit is read from that grid's column 1, so this
                // relies on `UpdateData_Vessel` having already written the Rating unit symbols in
                // rows 6 and 7.
                grids.UpdateValue(flxVesselData, 6, 2, _sealObj.SealDepth, flxVesselData[6, 1].ToString(), "sigfig");
                grids.UpdateValue(flxVesselData, 7, 2, _sealObj.LiquidHeight, flxVesselData[7, 1].ToString(), "sigfig");

                // Rating results are the calculated positive and negative seal pressure drops and
                // the droplet diameter. Row 4 is blanked so the Sizing "Dipleg Height" label does
                // not remain.
                flxResSumm[1, 0] = "Positive Seal DP";
                flxResSumm[2, 0] = "Negative Seal DP";
                flxResSumm[3, 0] = "Droplet Diameter";
                flxResSumm[4, 0] = "";

                flxResSumm[1, 1] = fswFlaresim.UnitMgr.DeltaP.InterfaceUnit.Symbol;
                flxResSumm[2, 1] = fswFlaresim.UnitMgr.DeltaP.InterfaceUnit.Symbol;
                flxResSumm[3, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
                flxResSumm[4, 1] = "";

                grids.UpdateValue(flxResSumm, 1, 2, _sealObj.CalcPositiveDeltaP, flxResSumm[1, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 2, 2, _sealObj.CalcNegativeDeltaP, flxResSumm[2, 1].ToString(), "sigfig");
                grids.UpdateValue(flxResSumm, 3, 2, _sealObj.CalcDropDiameter, flxResSumm[3, 1].ToString(), "sigfig");

                // Clears the fourth result value left from a Sizing layout.
                flxResSumm[4, 2] = "";
            }

            // check for complete results to update button color
            if (_sealObj.ResultsOK())
            {
                // The recalculate button turns the complete colour when `ResultsOK` reports
                // complete results, and the table header colour otherwise. This check runs for any
                // calculation type, even one that matched neither branch above.
                btnRecalc.BackColor = globals.CompleteBackColour;
            }
            else
            {
                btnRecalc.BackColor = globals.TableHeaderBackColour;
            }

            _inupdate = false;
        }

        // =========================================================================
        // NOZZLE DATA GRID SUB
        // =========================================================================
        private void InitialiseNozzle()
        {
            // INLET NOZZLE GRID
            grids.UpdateSize(flxInNozzleData, false);
            // Row 0 is allowed to merge so the title written to columns 0 to 2 can span them. Row
            // 7 of the inlet grid gets no label here; the edit handlers treat it as the inlet
            // location on horizontal drums and the header entry on vertical drums.
            flxInNozzleData.Rows[0].AllowMerging = true;
            flxInNozzleData.GetCellRange(0, 0, 0, 2).Data = "Inlet Header Data";
            flxInNozzleData.Rows[0].Style = grids.HeaderStyle;
            flxInNozzleData[1, 0] = "Use Nominal Diameters";
            flxInNozzleData[2, 0] = "Schedule";
            flxInNozzleData[3, 0] = "Nominal Diameter";
            flxInNozzleData[4, 0] = "Internal Diameter";
            flxInNozzleData[5, 0] = "Wall Thickness";
            flxInNozzleData[6, 0] = "Elbow Radius / ID Ratio";
            flxInNozzleData[8, 0] = "Calculated Velocity";
            flxInNozzleData[9, 0] = "Elbow Volume Method";
            
            // OUTLET NOZZLE GRID
            grids.UpdateSize(flxOutNozzleData, false);
            // The outlet grid has five data rows: it has no wall thickness, bend ratio, location
            // or elbow method rows.
            flxOutNozzleData.Rows[0].AllowMerging = true;
            flxOutNozzleData.GetCellRange(0, 0, 0, 2).Data = "Outlet Nozzle Data";
            flxOutNozzleData.Rows[0].Style = grids.HeaderStyle;
            flxOutNozzleData[1, 0] = "Use Nominal Diameters";
            flxOutNozzleData[2, 0] = "Schedule";
            flxOutNozzleData[3, 0] = "Nominal Diameter";
            flxOutNozzleData[4, 0] = "Internal Diameter";
            flxOutNozzleData[5, 0] = "Calculated Velocity";
        }

        /// <summary>
        /// Cancels any selection whose top row is the header (row 0) or whose left column is the
        /// label column (column 0), so the cursor stays on unit and value cells. The two checks are
        /// independent; for example, clicking row 3, column 0 is cancelled by the second check
        /// alone.
        /// </summary>
        private void flxInNozzleData_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
            }

            if (e.NewRange.c1 == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The combo list belongs to the whole column, so this handler resets it before every edit
        /// to suit the row being edited. It also sets `e.Cancel` on cells that are read-only in the
        /// current state.
        /// </summary>
        private void flxInNozzleData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Column 1 - UNITS
            if (e.Col == 1)
            {
                // Internal Diameter
                // Wall Thickness
                if (e.Row == 4 || e.Row == 5)
                {
                    // Internal diameter and wall thickness are small lengths, so their unit
                    // dropdown lists small-length units.
                    flxInNozzleData.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;

                // Seal Depth from Drum
                }
                else if (e.Row == 7)
                {
                    // Row 7 has a unit only for horizontal drums, where it takes percent units.
                    // For every other drum type the unit cell cannot be edited.
                    if (_sealObj.SealDrumType.Value == "Horizontal")
                    {
                        flxInNozzleData.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                    }
                    else
                    {
                        flxInNozzleData.Cols[1].ComboList = "";
                        e.Cancel = true;
                    }
                    
                // Calculated Velocities
                }
                else if (e.Row == 8)
                {
                    // Calculated velocity takes a velocity unit list, so the user can change the
                    // unit it is shown in.
                    flxInNozzleData.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;

                // No Units
                }
                else
                {
                    // Any other row (1 to 3, 6 and 9) has no unit, so the unit cell cannot be
                    // edited.
                    e.Cancel = true; 
                    flxInNozzleData.Cols[1].ComboList = "";
                }
            }

            // Column 2 - USER INPUT
            if (e.Col == 2)
            {
                // Use Nominal Diameters
                if (e.Row == 1)
                {
                    // The "Yes"/"No" text is what `ValidateBoolValue` in the after-edit handler
                    // receives.
                    flxInNozzleData.Cols[2].ComboList = "Yes|No";

                    // Schedule
                }
                else if (e.Row == 2)
                {
                    flxInNozzleData.Cols[2].ComboList = _sealObj.InNozzleSchedule.ChoiceText;

                    // Nominal Diameter
                }
                else if (e.Row == 3)
                {
                    // Nominal diameter can be edited only when nominal diameters are in use. Rows
                    // 4 and 5 use the opposite condition, so only one of the two ways of giving
                    // the nozzle size can be edited at a time.
                    if (!_sealObj.InNozzleUseNominal.Value)
                    {
                        e.Cancel = true;
                        flxInNozzleData.Cols[2].ComboList = "";
                    }
                    else
                    {
                        flxInNozzleData.Cols[2].ComboList = _sealObj.InNozzleNomDiameter.ChoiceText;
                    }

                    // Internal Diameter
                    // Wall Thickness
                }
                else if (e.Row == 4 || e.Row == 5)
                {
                    if (_sealObj.InNozzleUseNominal.Value)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        flxInNozzleData.Cols[2].ComboList = "";
                    }

                    // Seal Depth From Top of Drum
                }
                else if (e.Row == 7)
                {
                    // Row 7 offers the header entry choices for a "Vertical" drum. A "Stack Base"
                    // drum cannot edit it at all. Horizontal and any other drum type get free
                    // text, used for the location value.
                    if (_sealObj.SealDrumType.Value == "Vertical")
                    {
                        flxInNozzleData.Cols[2].ComboList = _sealObj.HeaderEntry.ChoiceText;
                    }
                    else
                    {
                        flxInNozzleData.Cols[2].ComboList = "";
                        if (_sealObj.SealDrumType.Value == "Stack Base")
                        {
                            e.Cancel = true;
                        }
                    }

                    // Calculated Velocities
                }
                else if (e.Row == 8)
                {
                    // Calculated velocity is an output, so its value cell cannot be edited.
                    flxInNozzleData.Cols[2].ComboList = "";
                    e.Cancel = true;
                    // Elbow Volume Method
                }
                else if (e.Row == 9)
                {
                    // The elbow volume method takes its dropdown from the seal object's choices.
                    flxInNozzleData.Cols[2].ComboList = _sealObj.ElbowVolumeMethod.ChoiceText;
                }

                // No Inputs = No Combo
                else
                {
                    // Reached by row 6 (the bend ratio), which is therefore typed as free text.
                    flxInNozzleData.Cols[2].ComboList = "";
                }
            }
        }

        /// <summary>
        /// Records this grid as the last focused control. A column 1 edit re-shows the stored value
        /// in the newly chosen unit without changing `_sealObj`. A column 2 edit validates the cell
        /// text into the matching `_sealObj` property and then redraws through `UpdateData_Nozzle`.
        /// </summary>
        private void flxInNozzleData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = this.flxInNozzleData;

                // ===================================================================
                // COLUMN 1 (UNITS)
                // ===================================================================
                if (e.Col == 1)
                {
                    // Internal Diameter
                    if (e.Row == 4)
                    {
                        // Reformats the stored internal diameter into the symbol just picked in
                        // column 1. Only the display changes.
                        grids.UpdateValue(flxInNozzleData, 4, 2, _sealObj.InNozzleIntDiameter, flxInNozzleData[4, 1].ToString(), "sigfig");

                        // Wall Thickness
                    }
                    else if (e.Row == 5)
                    {
                        grids.UpdateValue(flxInNozzleData, 5, 2, _sealObj.InNozzleWallThickness, flxInNozzleData[5, 1].ToString(), "sigfig");

                        // Seal Depth From Top of Drum
                    }
                    else if (e.Row == 7)
                    {
                        // Reached only for horizontal drums, because `flxInNozzleData_BeforeEdit`
                        // cancels row 7 unit edits for other drum types.
                        grids.UpdateValue(flxInNozzleData, 7, 2, _sealObj.InNozzleLocation, flxInNozzleData[7, 1].ToString(), "sigfig");

                        // Calculated Velocities
                    }
                    else if (e.Row == 8)
                    {
                        // The velocity is calculated, so a unit change only changes how it is
                        // displayed.
                        grids.UpdateValue(flxInNozzleData, 8, 2, _sealObj.InNozzleCalcVelocity, flxInNozzleData[8, 1].ToString(), "sigfig");
                    }
                }

                // ===================================================================
                // COLUMN 2 (USER INPUT)
                // ===================================================================
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        // Use Nominal Diameters?
                        case 1:
                            // Converts the "Yes"/"No" text into the flag. The redraw then shows
                            // which of rows 3 to 5 apply under the new setting.
                            _sealObj.InNozzleUseNominal.ValidateBoolValue(flxInNozzleData[1, 2].ToString());
                            UpdateData_Nozzle();
                            break;
                        // Schedule
                        case 2:
                            _sealObj.InNozzleSchedule.ValidateString(flxInNozzleData[2, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        //  Nominal diameters (real)
                        case 3:
                            _sealObj.InNozzleNomDiameter.ValidateString(flxInNozzleData[3, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        //  Internal diameters
                        case 4:
                            // Validates the typed number together with the unit currently in
                            // column 1. The false argument is passed the same way on every
                            // validate call in these handlers.
                            _sealObj.InNozzleIntDiameter.ValidateUnitValue(flxInNozzleData[4, 2].ToString(), flxInNozzleData[4, 1].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        //  Wall Thickness
                        case 5:
                            _sealObj.InNozzleWallThickness.ValidateUnitValue(flxInNozzleData[5, 2].ToString(), flxInNozzleData[5, 1].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        // Bend Ratio
                        case 6:
                            // The bend ratio is a ratio, so it is validated with an empty unit
                            // string.
                            _sealObj.InNozzleBendRatio.ValidateUnitValue(flxInNozzleData[6, 2].ToString(), "", false);
                            UpdateData_Nozzle();
                            break;
                        // Seal Depth from Top of Drum 
                        case 7:
                            // Row 7 is stored in `InNozzleLocation` (with its unit) for horizontal
                            // drums and in `HeaderEntry` for vertical drums. Any other drum type
                            // only redraws; "Stack Base" never gets here because its edit is
                            // cancelled before it opens.
                            if (_sealObj.SealDrumType.Value == "Horizontal")
                            {
                                _sealObj.InNozzleLocation.ValidateUnitValue(flxInNozzleData[7, 2].ToString(), flxInNozzleData[7, 1].ToString(), false);
                            }
                            else if (_sealObj.SealDrumType.Value == "Vertical")
                            {
                                _sealObj.HeaderEntry.ValidateString(flxInNozzleData[7, 2].ToString(), false);
                            }
                            UpdateData_Nozzle();
                            break;
                        // CALCULATED VELOCITY 
                        case 8:
                            // The value edit on row 8 is cancelled in
                            // `flxInNozzleData_BeforeEdit`, so this case only redraws.
                            UpdateData_Nozzle();
                            break;
                        // Elbow volume method
                        case 9:
                            // Row 6 bend ratio and this row are the only inputs with no equivalent
                            // in the outlet grid.
                            _sealObj.ElbowVolumeMethod.ValidateString(flxInNozzleData[9, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        default:
                            break;
                    }
                }
            }
            // ===================================================================
            // CATCH MISC INPUT ERRORS
            // ===================================================================
            catch (Exception ex)
            {
                // Any exception from validation or redraw is rethrown wrapped in
                // `fsexFlaresimException`, prefixed with a handler name; the outlet handler uses
                // the same prefix.
                throw new fsexFlaresimException("flxNozzleData_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Uses the same rule as the inlet grid: the header row and label column cannot be
        /// selected.
        /// </summary>
        private void flxOutNozzleData_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.r1 == 0)
            {
                e.Cancel = true;
            }

            if (e.NewRange.c1 == 0)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// This is the outlet counterpart of `flxInNozzleData_BeforeEdit`, covering five rows.
        /// </summary>
        private void flxOutNozzleData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Column 1 - UNITS
            if (e.Col == 1)
            {
                // Calculated Velocities
                switch (e.Row)
                {
                    // Row 4 gets the small-length unit list for internal diameter, and row 5
                    // gets the velocity unit list.
                    case 4:
                        flxOutNozzleData.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                        break;
                    case 5:
                        flxOutNozzleData.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                        break;
                    default:
                        // Rows without units (1 to 3) cannot have their unit cell edited.
                        e.Cancel = true; 
                        flxOutNozzleData.Cols[1].ComboList = "";
                        break;
                }
                
            // Column 2 - USER INPUT
            }
            else if (e.Col == 2)
            {
                // Use Nominal Diameters
                switch (e.Row)
                {
                    case 1:
                        flxOutNozzleData.Cols[2].ComboList = "Yes|No";
                        break;
                    // Schedule
                    case 2:
                        flxOutNozzleData.Cols[2].ComboList = _sealObj.OutNozzleSchedule.ChoiceText;
                        break;
                    // Nominal Diameter
                    case 3:
                        // As in the inlet grid, nominal diameter can be edited only when nominal
                        // diameters are used.
                        if (!_sealObj.OutNozzleUseNominal.Value)
                        {
                            e.Cancel = true;
                            flxOutNozzleData.Cols[2].ComboList = "";
                        }
                        else
                        {
                            flxOutNozzleData.Cols[2].ComboList = _sealObj.OutNozzleNomDiameter.ChoiceText;
                        }
                        break;
                    // CALCULATED VELOCITY 
                    case 5:
                        // Calculated velocity is an output, so its value cell cannot be edited.
                        flxOutNozzleData.Cols[2].ComboList = "";
                        e.Cancel = true;
                        break;
            
                    // Row 4 falls through to here, so the outlet internal diameter stays editable
                    // as free text whether or not nominal diameters are used.
                    default:
                       // No Inputs = No Combo
                       flxOutNozzleData.Cols[2].ComboList = "";
                       break;
                }
            }
        }

        /// <summary>
        /// Follows the same steps as the inlet after-edit handler, with outlet rows and outlet
        /// properties of `_sealObj`.
        /// </summary>
        private void flxOutNozzleData_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxOutNozzleData;

                // ===================================================================
                // COLUMN 1 (UNITS)
                // ===================================================================
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                    // Set the unit.
                    case 4:
                        // Re-shows the stored internal diameter in the unit just chosen;
                        // `_sealObj` is not changed.
                        grids.UpdateValue(flxOutNozzleData, 4, 2, _sealObj.OutNozzleIntDiameter, flxOutNozzleData[4, 1].ToString(), "sigfig");
                        break;

                    // Calculated Velocities
                    case 5:
                        // The velocity is calculated, so only its displayed unit changes.
                        grids.UpdateValue(flxOutNozzleData, 5, 2, _sealObj.OutNozzleCalcVelocity, flxOutNozzleData[5, 1].ToString(), "sigfig");
                        break; 
                    default:  break;
                    }
                }

                // ===================================================================
                // COLUMN 2 (USER INPUT)
                // ===================================================================
                else if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        // Use Nominal Diameters?
                        case 1:
                            // Converts the "Yes"/"No" text into the outlet flag, then redraws so
                            // the nominal and internal diameter rows reflect it.
                            _sealObj.OutNozzleUseNominal.ValidateBoolValue(flxOutNozzleData[1, 2].ToString());
                            UpdateData_Nozzle();
                            break;
                        // Schedule
                        case 2:
                            _sealObj.OutNozzleSchedule.ValidateString(flxOutNozzleData[2, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        // Nominal diameters (real)
                        case 3:
                            _sealObj.OutNozzleNomDiameter.ValidateString(flxOutNozzleData[3, 2].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        // Internal Diameters
                        case 4:
                            // Validates the typed internal diameter in the unit currently shown in
                            // column 1.
                            _sealObj.OutNozzleIntDiameter.ValidateUnitValue(flxOutNozzleData[4, 2].ToString(), flxOutNozzleData[4, 1].ToString(), false);
                            UpdateData_Nozzle();
                            break;
                        // CALCULATED VELOCITY 
                        case 5:
                            // The value edit on row 5 is cancelled before it opens, so this case
                            // only redraws.
                            UpdateData_Nozzle();
                            break;
                        default:
                            break;
                    }
                }
            }
            // ===================================================================
            // CATCH MISC INPUT ERRORS
            // ===================================================================
            catch (Exception ex)
            {
                // Failures are wrapped the same way as in the inlet handler, with the same message
                // prefix.
                throw new fsexFlaresimException("flxNozzleData_AfterEdit:", ex);
            }
        }
    }
}
