/*
 * Shows and edits a tip's dimensions and fluid data on the tip form's grids. In the dimensions
 * grid, column 1 of each row holds a unit symbol and column 2 a value. Edits are validated into
 * the matching property of _tipObj and then written back formatted through grids.UpdateValue.
 * UpdateData_Dimensions fills every row from the model, and UpdateResults_Dimensions refreshes
 * only the burner opening when it is calculated. The fluids grid is laid out by
 * InitialiseFluidsTab, and its BeforeSelChange and BeforeEdit handlers decide which cells can be
 * selected or edited and which combo list each column shows, based on tip type and assist fluid.
 */
using System;
using System.Windows.Forms;
using Flaresim.ErrorHandling;
using C1.Win.C1FlexGrid;
using System.Drawing.Text;

namespace Flaresim
{
    public partial class viewTip : Form
    {
        /// <summary>
        /// Handles edits in the dimensions grid. Rows 1 to 7 and 9 to 11 map one-to-one onto tip
        /// properties; row 8 and any other row fall through both switches, so nothing happens for
        /// them. Any exception is wrapped with the handler name and rethrown, so a rejected value
        /// surfaces to the caller rather than being swallowed here.
        /// </summary>
        private void flxDimensions_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // Records this grid as the last focused control on the shared fswFlaresim object
                // before any validation can throw.
                Flaresim.fswFlaresim.LastFocus = flxDimensions;
                // A column 2 edit is a new value. The cell text is validated against the unit
                // symbol shown in column 1 of the same row, then the cell is rewritten from the
                // stored property. Rows 1 to 7 pass false as the last ValidateUnitValue argument,
                // while rows 9 to 11 pass true.
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1: 
                            _tipObj.Length.ValidateUnitValue(this.flxDimensions[1,2].ToString(), this.flxDimensions[1,1].ToString(), false);
                            // Rewriting the cell from the property, rather than leaving the typed
                            // text, means the grid shows what was actually stored, in sigfig
                            // format and in the row's display unit.
                            grids.UpdateValue(flxDimensions, 1, 2, _tipObj.Length, this.flxDimensions[1,1].ToString(), "sigfig");    
                            break;
                        case 2: 
                            _tipObj.Theta1.ValidateUnitValue(this.flxDimensions[2, 2].ToString(), this.flxDimensions[2, 1].ToString(), false);
                            grids.UpdateValue(flxDimensions, 2, 2, _tipObj.Theta1, this.flxDimensions[2, 1].ToString(), "sigfig");
                            break;
                        case 3:
                            _tipObj.Theta2.ValidateUnitValue(this.flxDimensions[3, 2].ToString(), this.flxDimensions[3, 1].ToString(), false);
                            grids.UpdateValue(flxDimensions, 3, 2, _tipObj.Theta2, this.flxDimensions[3, 1].ToString(), "sigfig");
                            break;
                        case 4:
                            _tipObj.Diameter.ValidateUnitValue(this.flxDimensions[4, 2].ToString(), this.flxDimensions[4, 1].ToString(), false);
                            grids.UpdateValue(flxDimensions, 4, 2, _tipObj.Diameter, this.flxDimensions[4, 1].ToString(), "sigfig");
                            break;
                        case 5:
                            _tipObj.BurnerOpening.ValidateUnitValue(this.flxDimensions[5, 2].ToString(), this.flxDimensions[5, 1].ToString(), false);
                            grids.UpdateValue(flxDimensions, 5, 2, _tipObj.BurnerOpening, this.flxDimensions[5, 1].ToString(), "sigfig");
                            break;
                        case 6:
                            _tipObj.RiserDiameter.ValidateUnitValue(this.flxDimensions[6, 2].ToString(), this.flxDimensions[6, 1].ToString(), false);
                            grids.UpdateValue(flxDimensions, 6, 2, _tipObj.RiserDiameter, this.flxDimensions[6, 1].ToString(), "sigfig");
                            break;
                        case 7:
                            _tipObj.Roughness.ValidateUnitValue(this.flxDimensions[7, 2].ToString(), this.flxDimensions[7, 1].ToString(), false);
                            grids.UpdateValue(flxDimensions, 7, 2, _tipObj.Roughness, this.flxDimensions[7, 1].ToString(), "sigfig");
                            break;
                        case 9:
                            _tipObj.ContractionSpec.ValidateUnitValue(this.flxDimensions[9, 2].ToString(), this.flxDimensions[9, 1].ToString(), true);
                            grids.UpdateValue(flxDimensions, 9, 2, _tipObj.ContractionSpec, this.flxDimensions[9, 1].ToString(), "sigfig");
                            break;
                        case 10: 
                            _tipObj.ExitLossCoefficient.ValidateUnitValue(this.flxDimensions[10, 2].ToString(), this.flxDimensions[10, 1].ToString(), true);
                            grids.UpdateValue(flxDimensions, 10, 2, _tipObj.ExitLossCoefficient, this.flxDimensions[10, 1].ToString(), "sigfig");
                            break;
                        case 11: 
                            _tipObj.OutletPressureSpec.ValidateUnitValue(this.flxDimensions[11, 2].ToString(), this.flxDimensions[11, 1].ToString(), true);
                            grids.UpdateValue(flxDimensions, 11, 2, _tipObj.OutletPressureSpec, this.flxDimensions[11, 1].ToString(), "sigfig");
                            break;
                    }
                }

                else if (e.Col == 1)
                {
                    // A column 1 edit is a unit change. The model is not touched: the stored value
                    // is only re-expressed in the newly chosen unit and written to column 2. For
                    // example, picking a different length unit in row 1 redisplays the same Length
                    // in that unit.
                    switch (e.Row)
                    {
                        case 1: 
                            // Unlike the column 2 branch, this writes GetValueWithFormat directly
                            // into the cell instead of calling grids.UpdateValue.
                            this.flxDimensions[1,2] = _tipObj.Length.GetValueWithFormat(this.flxDimensions[1, 1].ToString(), "sigfig"); 
                            break;
                        case 2: 
                            this.flxDimensions[2,2] = _tipObj.Theta1.GetValueWithFormat(this.flxDimensions[2, 1].ToString(), "sigfig");
                            break;
                        case 3: 
                            this.flxDimensions[3,2] = _tipObj.Theta2.GetValueWithFormat(this.flxDimensions[3, 1].ToString(), "sigfig");
                            break;
                        case 4: 
                            this.flxDimensions[4,2] = _tipObj.Diameter.GetValueWithFormat(this.flxDimensions[4, 1].ToString(), "sigfig");
                            break;
                        case 5: 
                            this.flxDimensions[5,2] = _tipObj.BurnerOpening.GetValueWithFormat(this.flxDimensions[5, 1].ToString(), "sigfig");
                            break;
                        case 6: 
                            this.flxDimensions[6,2] = _tipObj.RiserDiameter.GetValueWithFormat(this.flxDimensions[6, 1].ToString(), "sigfig");
                            break;
                        case 7: 
                            this.flxDimensions[7,2] = _tipObj.Roughness.GetValueWithFormat(this.flxDimensions[7, 1].ToString(), "sigfig");
                            break;
                        case 9: 
                            this.flxDimensions[9,2] = _tipObj.ContractionSpec.GetValueWithFormat(this.flxDimensions[9, 1].ToString(), "sigfig");
                            break;
                        case 10: 
                            this.flxDimensions[10,2] = _tipObj.ExitLossCoefficient.GetValueWithFormat(this.flxDimensions[10, 1].ToString(), "sigfig");
                            break;
                        case 11: 
                            this.flxDimensions[11,2] = _tipObj.OutletPressureSpec.GetValueWithFormat(this.flxDimensions[11, 1].ToString(), "sigfig");
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message prefix names this handler so the origin of a failed edit can be
                // traced through the wrapped inner exception.
                throw new fsexFlaresimException("flxDimensions_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Pushes the checkbox state into CalculateOpening, but only when _inupdate is false, so
        /// changes made while the form is being refreshed are not written back to the model.
        /// </summary>
        private void chkCalcOpening_CheckedChanged(object sender, EventArgs e)
        {
            if (!_inupdate)
            {
                Flaresim.fswFlaresim.LastFocus = chkCalcOpening;
                // The XOR is true only when the checkbox and the model disagree. For example,
                // Checked true against Value false gives true, so the new state is written;
                // Checked true against Value true gives false, so no redundant SpecifiedValue
                // write happens.
                if (chkCalcOpening.Checked ^ _tipObj.CalculateOpening.Value)
                {
                    _tipObj.CalculateOpening.SpecifiedValue = chkCalcOpening.Checked;
                }
            }
        }

        /// <summary>
        /// Refreshes every dimensions row from the model. The unit symbols in column 1 must be
        /// written first, because each following UpdateValue call reads column 1 of its row to pick
        /// the display unit. Reversing the order would format values in whatever unit was shown
        /// before.
        /// </summary>
        private void UpdateData_Dimensions()
        {
            unitmanagermain unitMgr = Flaresim.fswFlaresim.UnitMgr;
            flxDimensions[1, 1] = unitMgr.Length.InterfaceUnit.Symbol;
            // Rows 2 and 3 share the plane-angle unit; rows 4, 6 and 7 share the small-length
            // unit; rows 9 and 10 share the unitless unit.
            flxDimensions[2, 1] = unitMgr.PlaneAngle.InterfaceUnit.Symbol;
            flxDimensions[3, 1] = unitMgr.PlaneAngle.InterfaceUnit.Symbol;
            flxDimensions[4, 1] = unitMgr.SmallLength.InterfaceUnit.Symbol;
            flxDimensions[5, 1] = unitMgr.Percent.InterfaceUnit.Symbol;
            flxDimensions[6, 1] = unitMgr.SmallLength.InterfaceUnit.Symbol;
            flxDimensions[7, 1] = unitMgr.SmallLength.InterfaceUnit.Symbol;
            flxDimensions[9, 1] = unitMgr.UnitLess.InterfaceUnit.Symbol;            
            flxDimensions[10, 1] = unitMgr.UnitLess.InterfaceUnit.Symbol;
            flxDimensions[11, 1] = unitMgr.Pressure.InterfaceUnit.Symbol;
            grids.UpdateValue(flxDimensions, 1, 2, _tipObj.Length, this.flxDimensions[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDimensions, 2, 2, _tipObj.Theta1, this.flxDimensions[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDimensions, 3, 2, _tipObj.Theta2, this.flxDimensions[3, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDimensions, 4, 2, _tipObj.Diameter, this.flxDimensions[4, 1].ToString(), "sigfig");
            // A specified opening is shown here. A calculated one is blanked instead and filled
            // later by UpdateResults_Dimensions, so no stale value lingers in row 5.
            if (!_tipObj.CalculateOpening.Value)
            {
                grids.UpdateValue(flxDimensions, 5, 2, _tipObj.BurnerOpening, this.flxDimensions[5, 1].ToString(), "sigfig");
            }
            else
            {
                flxDimensions[5, 2] = "";                
            }
            grids.UpdateValue(flxDimensions, 6, 2, _tipObj.RiserDiameter, this.flxDimensions[6, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDimensions, 7, 2, _tipObj.Roughness, this.flxDimensions[7, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDimensions, 9, 2, _tipObj.ContractionSpec, this.flxDimensions[9, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDimensions, 10, 2, _tipObj.ExitLossCoefficient, this.flxDimensions[10, 1].ToString(), "sigfig");
            grids.UpdateValue(flxDimensions, 11, 2, _tipObj.OutletPressureSpec, this.flxDimensions[11, 1].ToString(), "sigfig");
            // Synchronised last. If this fires chkCalcOpening_CheckedChanged, the XOR test there
            // finds the checkbox already matches the model and skips the write.
            this.chkCalcOpening.Checked = _tipObj.CalculateOpening.Value;
        }

        /// <summary>
        /// Fills row 5 only when the opening is calculated. When it is specified,
        /// UpdateData_Dimensions already shows it, so this leaves the cell alone.
        /// </summary>
        private void UpdateResults_Dimensions()
        {
            if (_tipObj.CalculateOpening.Value)
            {
                grids.UpdateValue(flxDimensions, 5, 2, _tipObj.BurnerOpening, this.flxDimensions[5, 1].ToString(), "sigfig");
            }
        }

        /// <summary>
        /// Lays out the fixed rows of the fluids grid as three blocks of four rows starting at rows
        /// 0, 4 and 8. Each block has a header merged across columns 0 to 2, a fluid-name row whose
        /// columns 1 and 2 are merged and styled as specified input, and two flow rows. The
        /// combustion input grid then gets a header and two labels. The row numbers used here must
        /// stay in step with the row cases in flxFluids_BeforeSelChange and flxFluids_BeforeEdit.
        /// </summary>
        public void InitialiseFluidsTab()
        {
            grids.UpdateSize(flxFluids, false);
            flxFluids.Rows[0].AllowMerging = true;            
            // Setting Data on the range covering columns 0 to 2 of row 0, with merging allowed on
            // that row, gives one header spanning the grid width.
            CellRange c = flxFluids.GetCellRange(0, 0, 0, 2);
            c.Data = "Primary Fluid";
            flxFluids.Rows[0].Style = grids.HeaderStyle;
            flxFluids[1, 0] = "Fluid";
            flxFluids.Rows[1].AllowMerging = true;
            // Merging columns 1 and 2 of the fluid-name row makes the name read as one cell. This
            // is why BeforeEdit loads the same choice list into both columns for rows 1, 5 and 9.
            c = flxFluids.GetCellRange(1, 1, 1, 2);
            c.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            flxFluids[2, 0] = "Mass Flow";
            flxFluids[3, 0] = "Mole Flow";

            //Secondary fluid
            flxFluids.Rows[4].AllowMerging = true;
            c = flxFluids.GetCellRange(4, 0, 4, 2);
            c.Data = "Secondary (LP) Fluid";
            flxFluids.Rows[4].Style = grids.HeaderStyle;
            flxFluids.Rows[5].AllowMerging = true;
            flxFluids[5, 0] = "Secondary Fluid";
            c = flxFluids.GetCellRange(5, 1, 5, 2);
            c.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            flxFluids[6, 0] = "Mass Flow";
            flxFluids[7, 0] = "Mole Flow";

            //Assist fluid
            flxFluids.Rows[8].AllowMerging = true;
            c = flxFluids.GetCellRange(8, 0, 8, 2);
            c.Data = "Assist Fluid";
            flxFluids.Rows[8].Style = grids.HeaderStyle;
            flxFluids[9, 0] = "Fluid";
            flxFluids.Rows[9].AllowMerging = true;
            c = flxFluids.GetCellRange(9, 1, 9, 2);
            c.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            flxFluids[10, 0] = "Mass Flow";
            // The assist block's last row is a flow ratio rather than a mole flow as in the other
            // two blocks.
            flxFluids[11, 0] = "Flow Ratio";
            

            //gridCombInput
            grids.UpdateSize(flxCombInput, false);
            // The combustion input grid follows the same pattern: a merged header in row 0 over
            // columns 0 to 2, and labels in column 0 of rows 1 and 2.
            flxCombInput.Rows[0].AllowMerging = true;
            C1.Win.C1FlexGrid.CellRange combInput = flxCombInput.GetCellRange(0, 0, 0, 2);
            combInput.Data = "Combustion Input Data";
            flxCombInput.Rows[0].Style = grids.HeaderStyle;
            flxCombInput[1, 0] = "Combustion Air Ratio";
            flxCombInput[2, 0] = "Flame Temp. (opt)";
        }


        /// <summary>
        /// Blocks selections that touch the label column, and, unless the tip type is "Combined
        /// HP/LP", any selection touching rows 4 to 7 (the secondary fluid block). The two checks
        /// are independent, and either one cancels the change.
        /// </summary>
        private void flxFluids_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {

            if (e.NewRange.ContainsCol(0))
            {
                e.Cancel = true;
            }


            // This is an exact, case-sensitive string comparison against the tip type, the same
            // literal used in flxFluids_BeforeEdit.
            if (_tipObj.TipTypeString.Value != "Combined HP/LP")
            {
                if (e.NewRange.ContainsRow(4)
                    || e.NewRange.ContainsRow(5)
                    || e.NewRange.ContainsRow(6)
                    || e.NewRange.ContainsRow(7))
                {
                    e.Cancel = true;
                }
            }
            

        }

        /// <summary>
        /// Prepares the fluids grid before an edit opens. ComboList belongs to the whole column,
        /// not to a cell, so each row case sets or clears the lists it needs. Otherwise the list
        /// left by the previously edited row would still be offered. Column 1 covers names, flows
        /// and the ratio; column 2 is handled in the second switch.
        /// </summary>
        private void flxFluids_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1: 
                        // The fluid-name row is merged across columns 1 and 2, so both columns get
                        // the primary fluid choices, whichever one the edit lands in.
                        flxFluids.Cols[1].ComboList = _tipObj.PrimaryFluidString.ChoiceText;
                        flxFluids.Cols[2].ComboList = _tipObj.PrimaryFluidString.ChoiceText;
                        break;
                    case 2: 
                        flxFluids.Cols[1].ComboList = Flaresim.fswFlaresim.UnitMgr.MassFlow.FlexGridText;
                        break;
                    case 3: 
                        // The null check comes first, so ThermoMethod is read only when a primary
                        // fluid exists. Only a WellTest tip whose primary fluid uses "Welltest
                        // API" gets the standard volume flow list; every other case gets the mole
                        // flow list.
                        if (_tipObj.PrimaryFluid != null && _tipObj.TipTypeString.Value == "WellTest" && _tipObj.PrimaryFluid.ThermoMethod.Value == "Welltest API")
                        {                            
                            flxFluids.Cols[1].ComboList = Flaresim.fswFlaresim.UnitMgr.StdVolumeFlow.FlexGridText;
                        }
                        else
                        {
                            flxFluids.Cols[1].ComboList = Flaresim.fswFlaresim.UnitMgr.MoleFlow.FlexGridText;    
                        }
                        break;

                    case 5:
                        if (_tipObj.TipTypeString.Value == "Combined HP/LP")
                        {
                            flxFluids.Cols[1].ComboList = _tipObj.SecondaryFluidString.ChoiceText;
                            flxFluids.Cols[2].ComboList = _tipObj.SecondaryFluidString.ChoiceText;
                        }
                        else
                        {
                            // For tip types other than combined HP/LP, the secondary rows are
                            // read-only. The edit is cancelled and both lists are cleared,
                            // matching the selection block in flxFluids_BeforeSelChange.
                            e.Cancel = true;
                            this.flxFluids.Cols[1].ComboList = "";
                            this.flxFluids.Cols[2].ComboList = "";
                        }
                        break;
                    case 6:
                        if (_tipObj.TipTypeString.Value == "Combined HP/LP")
                        {
                            flxFluids.Cols[1].ComboList = Flaresim.fswFlaresim.UnitMgr.MassFlow.FlexGridText;
                        }
                        else
                        {
                            e.Cancel = true;
                            this.flxFluids.Cols[1].ComboList = "";
                        }
                        break;
                    case 7:
                        if (_tipObj.TipTypeString.Value == "Combined HP/LP")
                        {
                            flxFluids.Cols[1].ComboList = Flaresim.fswFlaresim.UnitMgr.MoleFlow.FlexGridText;
                        }
                        else
                        {
                            e.Cancel = true;
                            this.flxFluids.Cols[1].ComboList = "";                            
                        }
                        break;

                    case 9:
                        flxFluids.Cols[1].ComboList = _tipObj.AssistFluidName.ChoiceText;    
                        flxFluids.Cols[2].ComboList = _tipObj.AssistFluidName.ChoiceText;    
                        break;
                    case 10:
                        // Assist flow and ratio rows cannot be edited until an assist fluid has
                        // been chosen in row 9.
                        if (_tipObj.AssistFluid == null)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            flxFluids.Cols[1].ComboList = Flaresim.fswFlaresim.UnitMgr.MassFlow.FlexGridText;
                        }
                        break;
                    case 11:
                        if (_tipObj.AssistFluid == null)
                        {
                            e.Cancel = true;
                            break;
                        }
                        else
                        {
                            // The flow ratio has no list, so a non-null assist fluid allows plain
                            // text entry in column 1.
                            flxFluids.Cols[1].ComboList = "";
                        }
                        break;
                    // Header rows 0, 4 and 8, and any row outside the cases above, are cancelled
                    // with both lists cleared.
                    default:
                        this.flxFluids.Cols[1].ComboList = "";
                        this.flxFluids.Cols[2].ComboList = "";
                        e.Cancel = true;
                        break;
                }
            }

            else if (e.Col == 2)
            {
                // Column 2 edits. Rows 1, 5 and 9 are the merged name rows and get the same lists
                // as in column 1, with the same tip-type rule for row 5.
                switch (e.Row)
                {
                    case 1: 
                        flxFluids.Cols[1].ComboList = _tipObj.PrimaryFluidString.ChoiceText;
                        flxFluids.Cols[2].ComboList = _tipObj.PrimaryFluidString.ChoiceText;
                        break;

                    case 5:
                        if (_tipObj.TipTypeString.Value == "Combined HP/LP")
                        {
                            flxFluids.Cols[1].ComboList = _tipObj.SecondaryFluidString.ChoiceText;
                            flxFluids.Cols[2].ComboList = _tipObj.SecondaryFluidString.ChoiceText;
                        }
                        else
                        {
                            e.Cancel = true;
                            this.flxFluids.Cols[1].ComboList = "";
                            this.flxFluids.Cols[2].ComboList = "";
                        }
                        break;

                    case 9:
                        flxFluids.Cols[1].ComboList = _tipObj.AssistFluidName.ChoiceText;
                        flxFluids.Cols[2].ComboList = _tipObj.AssistFluidName.ChoiceText;
                        break;
                    // Rows 10 and 11 share one path. The column 2 list is cleared first, and the
                    // edit is cancelled when there is no assist fluid or when its basis is
                    // abSmokeless; otherwise the edit proceeds as plain text.
                    case 10:
                    case 11:
                        flxFluids.Cols[2].ComboList = "";
                        if (_tipObj.AssistFluid == null)
                        {
                            e.Cancel = true;
                            break;
                        }
                        else if (_tipObj.AssistFluid.AssistFluidBasis == globals.fswAssistFluidBasisEnum.abSmokeless)
                        {
                            e.Cancel = true;
                            break;
                        }
                        break;
                    // Other rows only have the column 2 list cleared. The edit is not cancelled
                    // here.
                    default:
                        flxFluids.Cols[2].ComboList = "";
                        break;
                }
            }
        }

    }
}
