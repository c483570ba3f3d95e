/*
 * Displays and edits a tip object's purge-gas inputs and results in two grids, refreshes whichever
 * tab is selected, shows whether the tip is ignored, complete or incomplete, and passes button and
 * checkbox actions to _tipObj. In the purge input grid, column 1 holds either a choice or a unit
 * symbol and column 2 holds the value. Edits are shaped by BeforeEdit, which sets the per-column
 * ComboList, and committed by AfterEdit, which validates into _tipObj and redraws the cell. The
 * shared _inupdate flag is true while the form writes to its own controls, so
 * chkIgnoreTip_CheckedChanged can ignore those programmatic changes.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Flaresim.ErrorHandling;


namespace Flaresim
{
    public partial class viewTip : System.Windows.Forms.Form
    {
        #region Instance Management

        /// <summary>
        /// Sets the OnStack combo's choices before its text, then passes each fluid string, with
        /// its two cells (column 1 and column 2 of rows 1, 5 and 9 of flxFluids, and row 1 of
        /// flxPurgeInput), to grids.UpdateString.
        /// </summary>
        public void UpdateReferences()
        {
            //Update values for Combo Boxes on the ToolTip form
            _tipObj.OnStackString.SetChoicesForComboBox(sbOnStack);
            // The text is set after the choices are loaded so that the current value is one of the
            // listed items.
            sbOnStack.Text = _tipObj.OnStackString.Value;

            //Update the combo box fluid names
            grids.UpdateString(flxFluids,
                1, 1, 1, 2, //combo cells, main and unit
                _tipObj.PrimaryFluidString);
            grids.UpdateString(flxFluids,
                5, 1, 5, 2, //combo cells, main and unit
                _tipObj.SecondaryFluidString);
            grids.UpdateString(flxFluids,
                9, 1, 9, 2, //combo cells, main and unit
                _tipObj.AssistFluidName);

            grids.UpdateString(flxPurgeInput,
                1, 1, 1, 2,
                _tipObj.PurgeFluid);
        }
        /// <summary>
        /// Fills the purge input grid: rows 1 and 2 hold choice strings across both columns, and
        /// rows 3 to 6 hold a unit symbol in column 1 and a value in column 2.
        /// </summary>
        private void UpdateData_PurgeGas()
        {
            // The unit manager supplies the current interface unit for each quantity, so a reload
            // always resets the column 1 symbols to those units.
            unitmanagermain mainUnitManager = fswFlaresim.UnitMgr;

            grids.UpdateString(flxPurgeInput,
                1, 1, 1, 2,
                _tipObj.PurgeFluid);

            grids.UpdateString(flxPurgeInput,
                2, 1, 2, 2,
                _tipObj.PurgeAreaBasis);

            // The unit symbols must be written before the UpdateValue calls below, because each of
            // those calls reads its unit back from column 1 of the same row.
            flxPurgeInput[3, 1] = mainUnitManager.Velocity.InterfaceUnit.Symbol;

            flxPurgeInput[4, 1] = mainUnitManager.VolumeFlow.InterfaceUnit.Symbol;

            flxPurgeInput[5, 1] = mainUnitManager.Percent.InterfaceUnit.Symbol;

            flxPurgeInput[6, 1] = mainUnitManager.Length.InterfaceUnit.Symbol;

            // Each value is formatted for its row's symbol with the "sigfig" option, for example
            // row 3 shows PurgeFixedVelocity against the velocity symbol just placed in cell
            // [3,1].
            grids.UpdateValue(flxPurgeInput,
               3, 2,
                _tipObj.PurgeFixedVelocity,
                flxPurgeInput[3, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeInput,
                4, 2,
                _tipObj.PurgeFixedVolFlow,
                flxPurgeInput[4, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeInput,
                5, 2,
                _tipObj.PurgeHUSAO2,
                flxPurgeInput[5, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeInput,
                6, 2,
                _tipObj.PurgeHUSAHeight,
                flxPurgeInput[6, 1].ToString(),
                "sigfig");
        }
        /// <summary>
        /// Fills the purge results grid, where row 1 is a unit header (velocity in column 1, mass
        /// flow in column 2) and rows 2 to 5 hold the calculated values.
        /// </summary>
        private void UpdateResults_PurgeGas()
        {
            unitmanagermain mainUnitManager = fswFlaresim.UnitMgr;

            // The header symbols are written first because every value cell below reads its unit
            // from row 1 of its own column.
            flxPurgeResults[1, 1] = mainUnitManager.Velocity.InterfaceUnit.Symbol;

            flxPurgeResults[1, 2] = mainUnitManager.MassFlow.InterfaceUnit.Symbol;

            // Row 2 column 1 displays the PurgeFixedVelocity input itself, while rows 3 to 5
            // display the calculated velocities.
            grids.UpdateValue(flxPurgeResults,
               2, 1,
                _tipObj.PurgeFixedVelocity,
                flxPurgeResults[1, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
               3, 1,
                _tipObj.PurgeFixedVolCalcVel,
                flxPurgeResults[1, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                4, 1,
                _tipObj.PurgeHUSACalcVel,
                flxPurgeResults[1, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                5, 1,
                _tipObj.PurgeRedHUSACalcVel,
                flxPurgeResults[1, 1].ToString(),
                "sigfig");

            // Column 2 holds the flow results for the same four rows, each shown in the mass flow
            // unit from cell [1,2].
            grids.UpdateValue(flxPurgeResults,
                2, 2,
                _tipObj.PurgeFixedVelCalcFlow,
                flxPurgeResults[1, 2].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                3, 2,
                _tipObj.PurgeFixedVolCalcFlow,
                flxPurgeResults[1, 2].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                4, 2,
                _tipObj.PurgeHUSACalcFlow,
                flxPurgeResults[1, 2].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                5, 2,
                _tipObj.PurgeRedHUSACalcFlow,
                flxPurgeResults[1, 2].ToString(),
                "sigfig");
        }

        /// <summary>
        /// Before a purge input cell is edited, loads the ComboList that applies to that row,
        /// because ComboList belongs to a whole column and must be replaced for every edit.
        /// </summary>
        private void flxPurgeInput_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // In column 1, rows 1 and 2 are choice cells and rows 3 to 6 are unit cells, so each
            // row gets a different list.
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    // Both columns receive the fluid choices because the choice spans cells [1,1]
                    // and [1,2].
                    case 1:
                        //Fluid abreviated
                        flxPurgeInput.Cols[1].ComboList = _tipObj.PurgeFluid.ChoiceText;
                        flxPurgeInput.Cols[2].ComboList = _tipObj.PurgeFluid.ChoiceText;
                        break;
                    case 2:
                        //Area Basis
                        flxPurgeInput.Cols[1].ComboList = _tipObj.PurgeAreaBasis.ChoiceText;
                        flxPurgeInput.Cols[2].ComboList = _tipObj.PurgeAreaBasis.ChoiceText;
                        break;
                    // Rows 3 to 6 of column 1 offer the unit list of their quantity, for example
                    // row 3 offers the velocity units.
                    case 3:
                        //Fixed Velocity
                        flxPurgeInput.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                        break;
                    case 4:
                        //Fixed Volume Flow
                        flxPurgeInput.Cols[1].ComboList = fswFlaresim.UnitMgr.VolumeFlow.FlexGridText;
                        break;
                    case 5:
                        //HUSA O2 Critierion
                        flxPurgeInput.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                        break;
                    case 6:
                        //HUSA Height
                        flxPurgeInput.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                        break;
                    // Any other row in column 1 cannot be edited, and the list is cleared so that
                    // it cannot carry over to a later edit.
                    default:
                        e.Cancel = true;
                        flxPurgeInput.Cols[1].ComboList = "";
                        break;
                }
                return;
            }
            // In column 2, rows 1 and 2 are choice cells again, and the value rows get an empty
            // ComboList so they are edited as plain text.
            if (e.Col == 2)
            {
                switch (e.Row)
                {
                    case 1:
                        //Fluid
                        flxPurgeInput.Cols[1].ComboList = _tipObj.PurgeFluid.ChoiceText;
                        flxPurgeInput.Cols[2].ComboList = _tipObj.PurgeFluid.ChoiceText;
                        break;
                    case 2:
                        //Area Basis
                        flxPurgeInput.Cols[1].ComboList = _tipObj.PurgeAreaBasis.ChoiceText;
                        flxPurgeInput.Cols[2].ComboList = _tipObj.PurgeAreaBasis.ChoiceText;
                        break;
                    default:
                        flxPurgeInput.Cols[2].ComboList = "";
                        break;
                }
                return;
            }
            // Columns other than 1 and 2 are never editable.
            e.Cancel = true;
            return;
        }

        /// <summary>
        /// Commits an edited purge input cell to _tipObj, then redraws it from the object so the
        /// grid shows the stored value and not the raw text that was typed.
        /// </summary>
        private void flxPurgeInput_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Any failure is rethrown wrapped in fsexFlaresimException, with the handler name as a
            // prefix.
            try
            {
                // Records this grid as fswFlaresim.LastFocus before the model is changed.
                fswFlaresim.LastFocus = this.flxPurgeInput;

                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        // The choice is validated only when it differs from the stored value, so
                        // reselecting the same item does nothing.
                        case 1:
                            //Fluid
                            if (_tipObj.PurgeFluid.Value != (flxPurgeInput[1, 2]).ToString())
                            {
                                // After validation, UpdateString rewrites both cells of the row
                                // from the object, which keeps columns 1 and 2 in step.
                                _tipObj.PurgeFluid.ValidateString(flxPurgeInput[1, 2].ToString(), false);
                                //Clear other combo boxes as well
                                grids.UpdateString(flxPurgeInput, 1, 1, 1, 2, _tipObj.PurgeFluid);
                            }
                            break;
                        case 2:
                            //Area Basis
                            if (_tipObj.PurgeAreaBasis.Value != (flxPurgeInput[2, 2]).ToString())
                            {
                                _tipObj.PurgeAreaBasis.ValidateString(flxPurgeInput[2, 2].ToString(), false);
                                //Clear other combo boxes as well
                                grids.UpdateString(flxPurgeInput, 2, 1, 2, 2, _tipObj.PurgeAreaBasis);
                            }
                            break;
                        // A value edit is validated together with the unit symbol in column 1 of
                        // the same row, so the number is read in the unit the user sees.
                        case 3:
                            //Fixed Velocity
                            _tipObj.PurgeFixedVelocity.ValidateUnitValue(flxPurgeInput[3, 2].ToString(),
                                                                    flxPurgeInput[3, 1].ToString(), false);
                            // Redrawing from the stored value replaces the typed text with the
                            // object's formatted value.
                            grids.UpdateValue(flxPurgeInput,
                                3, 2,
                                _tipObj.PurgeFixedVelocity,
                                flxPurgeInput[3, 1].ToString(),
                                "sigfig");
                            break;
                        case 4:
                            //Fixed Volume Flow
                            _tipObj.PurgeFixedVolFlow.ValidateUnitValue(flxPurgeInput[4, 2].ToString(),
                                                                    flxPurgeInput[4, 1].ToString(), false);
                            grids.UpdateValue(flxPurgeInput,
                                4, 2,
                                _tipObj.PurgeFixedVolFlow,
                                flxPurgeInput[4, 1].ToString(),
                                "sigfig");
                            break;
                        case 5:
                            //HUSA O2 Critierion
                            _tipObj.PurgeHUSAO2.ValidateUnitValue(flxPurgeInput[5, 2].ToString(),
                                                                    flxPurgeInput[5, 1].ToString(), false);
                            grids.UpdateValue(flxPurgeInput,
                                5, 2,
                                _tipObj.PurgeHUSAO2,
                                flxPurgeInput[5, 1].ToString(),
                                "sigfig");
                            break;
                        case 6:
                            //HUSA Height
                            _tipObj.PurgeHUSAHeight.ValidateUnitValue(flxPurgeInput[6, 2].ToString(),
                                                                    flxPurgeInput[6, 1].ToString(), false);
                            grids.UpdateValue(flxPurgeInput,
                                6, 2,
                                _tipObj.PurgeHUSAHeight,
                                flxPurgeInput[6, 1].ToString(),
                                "sigfig");
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    // Column 1 is handled the same way for the choice rows, but for rows 3 to 6 it
                    // is a unit change, not a value change.
                    if (e.Col == 1)
                    {
                        switch (e.Row)
                        {
                            case 1:
                                //Fluid
                                if (_tipObj.PurgeFluid.Value != (flxPurgeInput[1, 1]).ToString())
                                {
                                    _tipObj.PurgeFluid.ValidateString(flxPurgeInput[1, 1].ToString(), false);
                                    //Clear other combo boxes as well
                                    grids.UpdateString(flxPurgeInput, 1, 1, 1, 2, _tipObj.PurgeFluid);
                                }
                                break;
                            case 2:
                                //Area Basis
                                if (_tipObj.PurgeAreaBasis.Value != (flxPurgeInput[2, 1]).ToString())
                                {
                                    _tipObj.PurgeAreaBasis.ValidateString(flxPurgeInput[2, 1].ToString(), false);
                                    //Clear other combo boxes as well
                                    grids.UpdateString(flxPurgeInput, 2, 1, 2, 2, _tipObj.PurgeAreaBasis);
                                }
                                break;
                            // A unit change does not call ValidateUnitValue, so the stored
                            // quantity is left alone and column 2 is only redrawn against the
                            // newly chosen symbol in column 1.
                            case 3:
                                //Fixed Velocity
                                grids.UpdateValue(flxPurgeInput,
                                    3, 2,
                                    _tipObj.PurgeFixedVelocity,
                                    flxPurgeInput[3, 1].ToString(),
                                    "sigfig");
                                break;
                            case 4:
                                //Fixed Volume Flow
                                grids.UpdateValue(flxPurgeInput,
                                    4, 2,
                                    _tipObj.PurgeFixedVolFlow,
                                    flxPurgeInput[4, 1].ToString(),
                                    "sigfig");
                                break;
                            case 5:
                                //HUSA O2 Critierion
                                grids.UpdateValue(flxPurgeInput,
                                    5, 2,
                                    _tipObj.PurgeHUSAO2,
                                    flxPurgeInput[5, 1].ToString(),
                                    "sigfig");
                                break;
                            case 6:
                                //HUSA Height
                                grids.UpdateValue(flxPurgeInput,
                                    6, 2,
                                    _tipObj.PurgeHUSAHeight,
                                    flxPurgeInput[6, 1].ToString(),
                                    "sigfig");
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxPurgeInput_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Cancels any selection that does not include row 1, so that only the unit header row of
        /// the results grid can be selected.
        /// </summary>
        private void flxPurgeResults_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            CellRange newRange = e.NewRange;

            if (!newRange.ContainsRow(1))
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// In the results grid, only the two header cells can be edited, and they offer velocity
        /// units in column 1 and mass flow units in column 2.
        /// </summary>
        private void flxPurgeResults_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if ((e.Row == 1) && (e.Col == 1))
            {
                flxPurgeResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
            }
            else
            {
                if ((e.Row == 1) && (e.Col == 2))
                {
                    flxPurgeResults.Cols[2].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
                }
                else
                {
                    // Every other cell is locked, and both column lists are cleared so that
                    // neither carries over.
                    e.Cancel = true;
                    flxPurgeResults.Cols[1].ComboList = "";
                    flxPurgeResults.Cols[2].ComboList = "";    
                }
            }
        }
        /// <summary>
        /// After a header unit changes, redraws all eight result cells against the symbols in row
        /// 1, whichever header cell was edited.
        /// </summary>
        private void flxPurgeResults_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            fswFlaresim.LastFocus = this.flxPurgeResults;

            grids.UpdateValue(flxPurgeResults,
               2, 1,
                _tipObj.PurgeFixedVelocity,
                flxPurgeResults[1, 1].ToString(),
                "sigfig");
            grids.UpdateValue(flxPurgeResults,
               3, 1,
                _tipObj.PurgeFixedVolCalcVel,
                flxPurgeResults[1, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                4, 1,
                _tipObj.PurgeHUSACalcVel,
                flxPurgeResults[1, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                5, 1,
                _tipObj.PurgeRedHUSACalcVel,
                flxPurgeResults[1, 1].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                2, 2,
                _tipObj.PurgeFixedVelCalcFlow,
                flxPurgeResults[1, 2].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                3, 2,
                _tipObj.PurgeFixedVolCalcFlow,
                flxPurgeResults[1, 2].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                4, 2,
                _tipObj.PurgeHUSACalcFlow,
                flxPurgeResults[1, 2].ToString(),
                "sigfig");

            grids.UpdateValue(flxPurgeResults,
                5, 2,
                _tipObj.PurgeRedHUSACalcFlow,
                flxPurgeResults[1, 2].ToString(),
                "sigfig");
        }
        /// <summary>
        /// Refreshes the input controls for the selected tab only, and sets the help keyword for
        /// that tab at the same time.
        /// </summary>
        public void UpdateData()
        {
            // _inupdate stays true while controls are written, so change handlers such as
            // chkIgnoreTip_CheckedChanged do not treat these writes as user edits.
            _inupdate = true;

            // The tip name is set whatever tab is selected.
            tbTipName.Text = _tipObj.Name;
            // Dispatch is by the selected page's Name, so renaming a tab page in the designer
            // means updating the matching case label here and in UpdateResults. Pages without a
            // case only get the name refresh.
            switch (this.tcTip.TabPages[this.tcTip.SelectedIndex].Name)
            {
                case "tcpDetails":
                    hlpFile.SetHelpKeyword(this, "1302");
                    UpdateData_Details();
                    break;
                case "tcpNoiseInput":
                    hlpFile.SetHelpKeyword(this, "1310");
                    UpdateData_NoiseInput();
                    break;
                case "tcpDimensions":
                    hlpFile.SetHelpKeyword(this, "1304");
                    UpdateData_Dimensions();
                    break;
                case "tcpFluids":
                    hlpFile.SetHelpKeyword(this, "1305");
                    UpdateData_Fluids();
                    break;
                case "tcpEmissions":
                    hlpFile.SetHelpKeyword(this, "1311");
                    UpdateData_Emissions();
                    break;
                case "tcpPurgeGas":
                    hlpFile.SetHelpKeyword(this, "1312");
                    UpdateData_PurgeGas();
                    break;
            }

            _inupdate = false;
        }

        /// <summary>
        /// Refreshes the results for the selected tab in the same way as UpdateData, using a
        /// different set of tab names.
        /// </summary>
        public void UpdateResults()
        {
            _inupdate = true;

            switch (this.tcTip.TabPages[this.tcTip.SelectedIndex].Name)
            {
                case "tcpDetails":
                    hlpFile.SetHelpKeyword(this, "1302");
                    UpdateResults_Details();
                    break;
                case "tcpDimensions":
                    hlpFile.SetHelpKeyword(this, "1304");
                    UpdateResults_Dimensions();
                    break;
                // The DP curve page sets no help keyword, so the keyword set earlier is left in
                // place.
                case "tcpDPCurvesInput":
                    UpdateResults_DPCurve();
                    break;
                case "tcpFluids":
                    hlpFile.SetHelpKeyword(this, "1305");
                    UpdateResults_Fluids();
                    break;
                case "tcpResults":
                    hlpFile.SetHelpKeyword(this, "1306");
                    UpdateResults_Results();
                    break;
                case "tcpNoise":
                    hlpFile.SetHelpKeyword(this, "1307");
                    UpdateResults_Noise();
                    break;
                case "tcpFlameShape":
                    hlpFile.SetHelpKeyword(this, "1308");
                    UpdateResults_FlameShape();
                    break;
                case "tcpCombResults":
                    hlpFile.SetHelpKeyword(this, "1312");
                    UpdateResults_CombRes();
                    break;
                // On the purge tab this keyword differs from the one set by UpdateData, and
                // because tcTip_SelectedIndexChanged calls UpdateResults second, this one is the
                // keyword left in place.
                case "tcpPurgeGas":
                    hlpFile.SetHelpKeyword(this, "1309");
                    UpdateResults_PurgeGas();
                    break;

            }

            _inupdate = false;
        }
        /// <summary>
        /// Shows one of three states: ignored when the tip is inactive, complete when it is active
        /// and IsReady() is true, and otherwise incomplete with _tipObj.Status as the text.
        /// </summary>
        public void UpdateStatus()
        {
            // This guard matters here because setting chkIgnoreTip.Checked raises CheckedChanged,
            // which would otherwise call Ignore or Activate again.
            _inupdate = true;

            if (!_tipObj.IsActive)
            {
                this.tbTipStatus.Text = globals.IgnoredText;
                this.tbTipStatus.BackColor = globals.IgnoreBackColour;
                this.chkIgnoreTip.Checked = true;
            }
            else
            {
                this.chkIgnoreTip.Checked = false;
                if (_tipObj.IsReady())
                {
                    this.tbTipStatus.BackColor = globals.CompleteBackColour;
                    this.tbTipStatus.Text = globals.CompleteText;
                }
                else
                {
                    this.tbTipStatus.BackColor = globals.InCompleteBackColour;
                    this.tbTipStatus.Text = _tipObj.Status;
                }
            }

            _inupdate = false;
        }

        #endregion
        #region Event Handling

        /// <summary>
        /// Switching tabs reloads both the inputs and the results of the newly selected page, in
        /// that order.
        /// </summary>
        private void tcTip_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateData();
            UpdateResults();
        }

        /// <summary>
        /// Runs the purge calculation on the tip and then redraws only the purge results grid.
        /// </summary>
        private void btnPurgeCalcs_Click(object sender, System.EventArgs e)
        {
            _tipObj.UpdatePurgeCalcs();

            // We need to update results here
            // -- problem here is the Update Data is for display only -- does not make sense to call it after an app method
            // -- so, fix with a seperate call for results		
            UpdateResults_PurgeGas();
        }

        #region sbOnStack
        /// <summary>
        /// Passes the combo text to the object only when it differs from the stored value, so
        /// setting the same text again triggers no validation.
        /// </summary>
        private void sbOnStack_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.sbOnStack.Text != _tipObj.OnStackString.Value)
            {
                fswFlaresim.LastFocus = this.sbOnStack;
                _tipObj.OnStackString.ValidateString(this.sbOnStack.Text, true);
            }
        }
        #endregion

        /// <summary>
        /// Acts only on user clicks. Checking the box ignores an active tip. In every other case,
        /// an inactive tip is activated, and an active tip that is unchecked is left as it is.
        /// </summary>
        private void chkIgnoreTip_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_inupdate)
            {
                fswFlaresim.LastFocus = this.chkIgnoreTip;
                if (this.chkIgnoreTip.Checked && _tipObj.IsActive)
                {
                    _tipObj.Ignore();
                    return;
                }
                if (!_tipObj.IsActive)
                {
                    _tipObj.Activate();
                }
            }
        }


        # region btnDelete (Tip)
        /// <summary>
        /// Clears LastFocus before deleting, so that no control of this form is left recorded in
        /// fswFlaresim.LastFocus.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            fswFlaresim.LastFocus = null;
            _tipObj.Delete();
        }
        #endregion
        # region btnSizeMe (Tip)
        private void btnSizeMe_Click(object sender, System.EventArgs e)
        {
            _tipObj.DoTipSize();
        }
        #endregion
        #region btnDynView (Tip)

        /// <summary>
        /// Builds a form from the tip's dynamics data and adds it to the view of the tip's case.
        /// The cast throws InvalidCastException if that view is not a viewCase.
        /// </summary>
        private void btnDynView_Click(object sender, System.EventArgs e)
        {
            Form test = _tipObj.DynamicsViewData();
            ((viewCase)_tipObj.GetCase().GetView()).AddFormView(test);
        }

        #endregion
        #region button SaveNoiseCurve Click
        /// <summary>
        /// Saves the displayed noise curve, clears the unsaved flag, and then redraws the noise
        /// input so the display reflects the flag after it has been cleared.
        /// </summary>
        private void btnSaveCurve_Click(object sender, System.EventArgs e)
        {
            _tipObj.SaveNewNoiseCurve();
            _tipObj.NoiseCurveDisplayedNotSaved.Value = false;
            UpdateData_NoiseInput();
        }
        #endregion
        #region button SaveDPCurve Click
        /// <summary>
        /// Does the same for the DP curve: save it, clear DPCurveDisplayedNotSaved, then redraw the
        /// DP curve input.
        /// </summary>
        private void btnSaveDPCurve_Click(object sender, System.EventArgs e)
        {
            _tipObj.SaveNewDPCurve();
            _tipObj.DPCurveDisplayedNotSaved.Value = false;
            UpdateData_DPCurve();
        }
        #endregion
        #endregion

        #region Clean up
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on an explicit Dispose. The base form is
            // disposed in every case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
