/*
 * Edit handlers for a flare tip form's noise inputs and pressure-drop (DP) curve. They move values
 * between C1FlexGrid cells and properties on _tipObj. The AfterEdit handlers read the edited cell,
 * validate it into the matching _tipObj property, and write the stored value back into the grid.
 * They then call UpdateData_NoiseInput or UpdateData_DPCurve, which redraw labels, units and
 * values from _tipObj. BeforeSelChange handlers cancel any selection that touches a read-only
 * column. BeforeEdit handlers set a column's ComboList so that only chosen cells offer a dropdown,
 * and clear it elsewhere so other cells take typed text.
 */
using System;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;

using Flaresim.ErrorHandling;

namespace Flaresim
{
    public partial class viewTip : Form
    {
        #region ---------- NoiseInput ----------

        /// <summary>
        /// Rows 1 to 4 hold the combustion noise method, the peak frequency or noise curve, the
        /// efficiency or reference duty, and the jet noise method. The meaning of rows 2 and 3
        /// depends on the method shown in cell [1,1]. Failures are rethrown wrapped in
        /// fsexFlaresimException, prefixed with this handler's name.
        /// </summary>
        private void flxNoiseMethod_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxNoiseMethod;

                // Cleared only when a reference duty for a User curve is edited or reshown. In
                // that case the final UpdateData_NoiseInput call is skipped.
                bool updateNoise = true;

                // In the value column, row 3 is validated in the unit shown in column 1 of the
                // same row.
                if (e.Col == (int)Flaresim.NoiseInputCols.Value)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // Validation runs only when the text differs from the stored method,
                            // so an unchanged pick is not revalidated.
                            if (flxNoiseMethod[1, 2].ToString() != _tipObj.CombNoiseMethodString.Value)
                                _tipObj.CombNoiseMethodString.ValidateString(flxNoiseMethod[1, 2].ToString());
                            UpdateData_NoiseInput();
                            break;
                        case 2:
                            // Row 2 holds a peak frequency string under Acoustic Efficiency and a
                            // curve name under Reference Curve. Under any other method it is not
                            // validated.
                            if (flxNoiseMethod[1, 1].ToString() == "Acoustic Efficiency")
                            {
                                if (flxNoiseMethod[2, 2].ToString() != _tipObj.CombNoisePeakFrequencyString.Value)
                                {
                                    _tipObj.CombNoisePeakFrequencyString.ValidateString(flxNoiseMethod[2, 2].ToString());
                                    grids.UpdateString(flxNoiseMethod, 2, 2, _tipObj.CombNoisePeakFrequencyString);
                                }
                            }
                            else if (flxNoiseMethod[1, 1].ToString() == "Reference Curve")
                            {
                                // The curve name is validated against
                                // fswFlaresim.NoiseCurves.NoiseCurveText, then written back so the
                                // cell shows what was stored.
                                _tipObj.CombNoiseCurveString.ValidateString(flxNoiseMethod[2, 2].ToString(), fswFlaresim.NoiseCurves.NoiseCurveText);
                                grids.UpdateString(flxNoiseMethod, 2, 2, _tipObj.CombNoiseCurveString);
                            }
                            break;
                        case 3:
                            if (flxNoiseMethod[1, 1].ToString() == "Acoustic Efficiency")
                            {
                                // The number is read in the unit shown in column 1, so an
                                // efficiency typed while column 1 shows a percent symbol is taken
                                // as a percent.
                                _tipObj.CombNoiseEfficiency.ValidateUnitValue(flxNoiseMethod[3, 2].ToString(), flxNoiseMethod[3, 1].ToString());
                                grids.UpdateValue(flxNoiseMethod, 3, 2, _tipObj.CombNoiseEfficiency, flxNoiseMethod[3, 1].ToString(), "sigfig");
                            }
                            else if ((flxNoiseMethod[1, 1].ToString() == "Reference Curve") && (_tipObj.CombNoiseCurve.CurveType == "User"))
                            {
                                // A reference duty applies only to a User curve under Reference
                                // Curve. This branch writes its own cell and keeps the final
                                // refresh from running.
                                updateNoise = false;
                                _tipObj.RefHeatRelease.ValidateUnitValue(flxNoiseMethod[3, 2].ToString(), flxNoiseMethod[3, 1].ToString());
                                grids.UpdateValue(flxNoiseMethod, 3, 2, _tipObj.RefHeatRelease, flxNoiseMethod[3, 1].ToString(), "sigfig");
                            }
                            break;
                        case 4:
                            if (flxNoiseMethod[4, 2].ToString() != _tipObj.JetNoiseMethodString.Value)
                                _tipObj.JetNoiseMethodString.ValidateString(flxNoiseMethod[4, 2].ToString());
                            // The four-argument-range overload rewrites both cells 4,1 and 4,2
                            // from the jet noise method.
                            grids.UpdateString(flxNoiseMethod, 4, 1, 4, 2, _tipObj.JetNoiseMethodString);
                            break;
                    }
                }
                else if (e.Col == (int)Flaresim.NoiseInputCols.Name)
                {
                    // The unit (name) column. For rows 1 and 4 it holds the same method text as
                    // the value column, so those cases mirror the value-column ones. For row 3, a
                    // change of unit only reformats the stored value and does not change it.
                    switch (e.Row)
                    {
                        case 1:
                            if (flxNoiseMethod[1, 1].ToString() != _tipObj.CombNoiseMethodString.Value)
                                _tipObj.CombNoiseMethodString.ValidateString(flxNoiseMethod[1, 1].ToString());
                            UpdateData_NoiseInput();
                            break;
                        case 2:
                            // The peak frequency unit is fixed, so any edit to this cell is reset
                            // to Hz.
                            if (_tipObj.CombNoiseMethodString.Value == "Acoustic Efficiency")
                                flxNoiseMethod[2, 1] = "Hz";
                            else if (_tipObj.CombNoiseMethodString.Value == "Reference Curve")
                            {
                                if (flxNoiseMethod[2, 1].ToString() != _tipObj.CombNoiseMethodString.Value)
                                {
                                    // If spectrum values were edited but not saved, the user must
                                    // confirm before the curve changes. No restores both cells
                                    // from the stored curve and returns early, skipping the final
                                    // refresh.
                                    if (_tipObj.NoiseCurveDisplayedNotSaved.Value)
                                    {
                                        DialogResult result = MessageBox.Show("Unsaved changes to the Noise curve will be lost. Do you want to continue?", "Are you Sure?", MessageBoxButtons.YesNo);
                                        if (result == DialogResult.Yes)
                                        {
                                            // Yes clears the unsaved flag, so the next curve
                                            // change does not prompt again.
                                            _tipObj.NoiseCurveDisplayedNotSaved.Value = false;
                                            _tipObj.CombNoiseCurveString.ValidateString(flxNoiseMethod[2, 2].ToString(), fswFlaresim.NoiseCurves.NoiseCurveText);
                                        }
                                        else if (result == DialogResult.No)
                                        {
                                            grids.UpdateString(flxNoiseMethod, 2, 1, _tipObj.CombNoiseCurveString);
                                            grids.UpdateString(flxNoiseMethod, 2, 2, _tipObj.CombNoiseCurveString);
                                            return;
                                        }
                                    }
                                    else
                                        _tipObj.CombNoiseCurveString.ValidateString(flxNoiseMethod[2, 2].ToString(), fswFlaresim.NoiseCurves.NoiseCurveText);
                                }
                                // Both cells are rewritten from the stored curve string, whichever
                                // branch was taken above.
                                grids.UpdateString(flxNoiseMethod, 2, 1, _tipObj.CombNoiseCurveString);
                                grids.UpdateString(flxNoiseMethod, 2, 2, _tipObj.CombNoiseCurveString);
                            }
                            break;
                        case 3:
                            // The efficiency is reshown in the unit now in [3,1]. For example,
                            // picking a different percent unit reformats the same stored
                            // efficiency.
                            if (_tipObj.CombNoiseMethodString.Value == "Acoustic Efficiency")
                                flxNoiseMethod[3, 2] = _tipObj.CombNoiseEfficiency.GetValueWithFormat(flxNoiseMethod[3, 1].ToString(), "sigfig");
                            else if ((_tipObj.CombNoiseMethodString.Value == "Reference Curve") && (_tipObj.CombNoiseCurve.CurveType == "User"))
                            {
                                updateNoise = false;
                                // Like the efficiency case, the stored reference duty is only
                                // reformatted into the chosen power unit, and the final refresh is
                                // skipped.
                                flxNoiseMethod[3, 2] = _tipObj.RefHeatRelease.GetValueWithFormat(flxNoiseMethod[3, 1].ToString(), "sigfig");
                            }
                            break;
                        case 4:
                            if (flxNoiseMethod[4, 1].ToString() != _tipObj.JetNoiseMethodString.Value)
                                _tipObj.JetNoiseMethodString.ValidateString(flxNoiseMethod[4, 1].ToString());
                            // Rewrites both jet noise cells so the name and value columns stay the
                            // same.
                            grids.UpdateString(flxNoiseMethod, 4, 1, 4, 2, _tipObj.JetNoiseMethodString);
                            break;
                    }
                }
                // Redraws the whole noise grid, which can relabel rows 2 and 3 after a method
                // change.
                if (updateNoise)
                    UpdateData_NoiseInput();
            }

            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxNoiseMethod_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// Cancelling any new selection that includes the frequency column keeps that column
        /// read-only. This includes a drag across several columns.
        /// </summary>
        private void flxCombSpectrumData_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange range = e.NewRange;
            if (range.ContainsCol((int)Flaresim.NoiseCurveCols.Frequency))
                e.Cancel = true;
        }

        /// <summary>
        /// ComboList applies to the whole Noise column. It is set to the noise unit list only for
        /// the units cell in row 1 and cleared for every other row, so band values are typed rather
        /// than picked.
        /// </summary>
        private void flxCombSpectrumData_BeforeEdit(object sender, RowColEventArgs e)
        {
            if ((e.Col == (int)Flaresim.NoiseCurveCols.Noise) && (e.Row == 1))
                flxCombSpectrumData.Cols[(int)Flaresim.NoiseCurveCols.Noise].ComboList = fswFlaresim.UnitMgr.Noise.FlexGridText;
            else
                flxCombSpectrumData.Cols[(int)Flaresim.NoiseCurveCols.Noise].ComboList = "";
        }

        /// <summary>
        /// Row 0 is ignored. Row 1 is the unit: changing it reformats all ten stored band values
        /// into the new unit. Rows 2 and up map to CombNoiseSpectrumData[e.Row - 2]; for example,
        /// editing row 5 validates element 3. Edits outside the Noise column do nothing here.
        /// </summary>
        private void flxCombSpectrumData_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxCombSpectrumData;

                if (e.Col == (int)Flaresim.NoiseCurveCols.Noise)
                {
                    dimnumber curvalue;
                    switch (e.Row)
                    {
                        case 0:
                            break;
                        case 1:
                            {
                                // The ten spectrum bands sit in grid rows 2 to 11, so band i is
                                // drawn at row i + 2.
                                for (int i = 0; i < 10; i++)
                                    grids.UpdateValue(flxCombSpectrumData, (i + 2), (int)Flaresim.NoiseCurveCols.Noise, _tipObj.CombNoiseSpectrumData[i], flxCombSpectrumData[1, 1].ToString(), "sigfig");
                                break;
                            }
                        default:
                            // Marks the curve as edited, so a later change of noise curve asks
                            // before discarding these values.
                            _tipObj.NoiseCurveDisplayedNotSaved.Value = true;
                            curvalue = _tipObj.CombNoiseSpectrumData[e.Row - 2];
                            // The typed value is read in the unit currently shown in cell [1,1].
                            curvalue.ValidateUnitValue(flxCombSpectrumData[e.Row, (int)Flaresim.NoiseCurveCols.Noise].ToString(), flxCombSpectrumData[1, 1].ToString());
                            grids.UpdateValue(flxCombSpectrumData, e.Row, (int)Flaresim.NoiseCurveCols.Noise, curvalue, flxCombSpectrumData[1, 1].ToString(), "sigfig");
                            break;
                    }
                    // Runs after any Noise-column edit, including the header row, and refreshes
                    // both the method grid and the spectrum grid.
                    UpdateData_NoiseInput();
                }
            }

            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxCombSpectrumData_AfterEdit:", ex);
            }
        }

        /// <summary>
        /// The method in row 1 sets the layout. Acoustic Efficiency shows a peak frequency in Hz
        /// and an efficiency in the percent interface unit. Reference Curve shows the curve name,
        /// plus a reference duty in power units only for User curves. Any other method blanks rows
        /// 2 and 3. Row 4, the jet noise method, is always redrawn.
        /// </summary>
        private void UpdateData_NoiseInput()
        {
            grids.UpdateString(flxNoiseMethod, 1, 1, 1, 2, _tipObj.CombNoiseMethodString);
            if (_tipObj.CombNoiseMethodString.Value == "Acoustic Efficiency")
            {
                flxNoiseMethod[2, 0] = "Peak Frequency";
                flxNoiseMethod[2, 1] = "Hz";
                grids.UpdateString(flxNoiseMethod, 2, 2, _tipObj.CombNoisePeakFrequencyString);

                flxNoiseMethod[3, 0] = "Efficiency";
                // The row 3 unit label is set first, because the next call formats the value in
                // the unit read back from this cell.
                flxNoiseMethod[3, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
                grids.UpdateValue(flxNoiseMethod, 3, 2, _tipObj.CombNoiseEfficiency, flxNoiseMethod[3, 1].ToString(), "sigfig");
            }
            else if (_tipObj.CombNoiseMethodString.Value == "Reference Curve")
            {
                flxNoiseMethod[2, 0] = "Noise Curve";
                // Writes the curve string to both cells 2,1 and 2,2.
                grids.UpdateString(flxNoiseMethod, 2, 1, 2, 2, _tipObj.CombNoiseCurveString);
                if (_tipObj.CombNoiseCurve.CurveType == "User")
                {
                    flxNoiseMethod[3, 0] = "Reference Duty";
                    flxNoiseMethod[3, 1] = fswFlaresim.UnitMgr.Power.InterfaceUnit.Symbol;
                    grids.UpdateValue(flxNoiseMethod, 3, 2, _tipObj.RefHeatRelease, flxNoiseMethod[3, 1].ToString(), "sigfig");
                }
                else
                {
                    // Non-User curves have no reference duty, so all three row 3 cells are blanked
                    // to hide stale values.
                    flxNoiseMethod[3, 0] = "";
                    flxNoiseMethod[3, 1] = "";
                    flxNoiseMethod[3, 2] = "";
                }
            }
            else
            {
                flxNoiseMethod[2, 0] = "";
                flxNoiseMethod[2, 1] = "";
                flxNoiseMethod[2, 2] = "";
                flxNoiseMethod[3, 0] = "";
                flxNoiseMethod[3, 1] = "";
                flxNoiseMethod[3, 2] = "";
            }

            grids.UpdateString(flxNoiseMethod, 4, 1, 4, 2, _tipObj.JetNoiseMethodString);

            // The spectrum group is shown only for a User reference curve. Its unit cell is set to
            // the noise interface unit before the ten band values are formatted in that unit.
            if ((_tipObj.CombNoiseMethodString.Value == "Reference Curve") && (_tipObj.CombNoiseCurve.CurveType == "User"))
            {
                grpSpectrumData.Visible = true;
                flxCombSpectrumData[1, (int)Flaresim.NoiseCurveCols.Noise] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
                for (int i = 0; i < 10; i++)
                    grids.UpdateValue(flxCombSpectrumData, (i + 2), (int)Flaresim.NoiseCurveCols.Noise, _tipObj.CombNoiseSpectrumData[i], flxCombSpectrumData[1, 1].ToString(), "sigfig");
            }
            else
                grpSpectrumData.Visible = false;
        }

        /// <summary>
        /// Shows either the DP curve table or the chart, depending on DPCurveDisplay. Any value
        /// other than Table selects the chart. The save and clear buttons work on the table, so
        /// they are hidden with it.
        /// </summary>
        private void UpdateResults_DPCurve()
        {
            cbDPCurveDisplay.Text = _tipObj.DPCurveDisplay.Value;
            if (_tipObj.DPCurveDisplay.Value == "Table")
            {
                flxDPCurvesData.Visible = true;
                ch2dDPCurvePlot.Visible = false;

                btnSaveDPCurve.Visible = true;
                btnClearDPCurveData.Visible = true;
                btnClearDPCurveSelected.Visible = true;
            }
            else
            {
                flxDPCurvesData.Visible = false;
                ch2dDPCurvePlot.Visible = true;

                btnSaveDPCurve.Visible = false;
                btnClearDPCurveData.Visible = false;
                btnClearDPCurveSelected.Visible = false;
                // The chart is rebuilt from _tipObj each time the chart view is chosen.
                _tipObj.CreateDPCurveChart(ch2dDPCurvePlot);
            }
        }
        #endregion

        #region --------- DpCurveData ---------
        /// <summary>
        /// When the combo text already matches the stored display mode, nothing is validated or
        /// refreshed.
        /// </summary>
        private void cbDPCurveDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbDPCurveDisplay.Text != _tipObj.DPCurveDisplay.Value)
            {
                _tipObj.DPCurveDisplay.ValidateString(cbDPCurveDisplay.Text);
                UpdateResults();
            }
        }

        /// <summary>
        /// Deletes every stored point, blanks the table cells, and then redraws from _tipObj. This
        /// handler is also called directly when the data type becomes User Reference.
        /// </summary>
        private void btnClearDPCurveData_Click(object sender, EventArgs e)
        {
            _tipObj.DPCurveDelAll();
            clearDpCurveDisplay();
            UpdateData_DPCurve();
        }

        /// <summary>
        /// Blanks columns 1 to 3 of every row from row 1 down. Row 1 is the units row, so the units
        /// cells are blanked too.
        /// </summary>
        public void clearDpCurveDisplay()
        {
            for (int i = 1; i < flxDPCurvesData.Rows.Count; i++)
            {
                flxDPCurvesData[i, 1] = "";
                flxDPCurvesData[i, 2] = "";
                flxDPCurvesData[i, 3] = "";
            }

        }

        private void btnClearDPCurveSelected_Click(object sender, EventArgs e)
        {
            // Data rows start at grid row 2, so grid row r maps to point r - 2. For example,
            // selecting row 4 removes point 2.
            int DpCurveRowRemoved = flxDPCurvesData.Selection.r1 - 2;
            // The units row or no selection gives a negative index, which removes nothing.
            if (DpCurveRowRemoved >= 0 && _tipObj.DPCurveFlowData.Length > DpCurveRowRemoved)
            {
                _tipObj.DPCurveDelPoint(DpCurveRowRemoved);
                // After a point is removed, the cells in grid row Rows.Count - 2 are blanked
                // before the redraw. For example, with 12 rows, row 10 is cleared.
                flxDPCurvesData[flxDPCurvesData.Rows.Count - 2, 1] = "";
                flxDPCurvesData[flxDPCurvesData.Rows.Count - 2, 2] = "";
                flxDPCurvesData[flxDPCurvesData.Rows.Count - 2, 3] = "";
                UpdateData_DPCurve();
            }

        }
        #endregion

        #region ------------ DPCURVEMETHOD ------------
        /// <summary>
        /// Selections that touch the Default column are cancelled, so its values can only be read.
        /// </summary>
        private void flxDPCurvesMethod_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange range = e.NewRange;
            if (range.ContainsCol((int)Flaresim.DPCurveMethodCols.Default))
                e.Cancel = true;
        }

        /// <summary>
        /// In the Value column only the ReferenceT row can be edited, through a temperature unit
        /// dropdown. In the User column the dropdown list depends on the row: ReferenceMw and
        /// ReferenceT take typed values, and rows with no case cannot be edited. The Default column
        /// is never editable.
        /// </summary>
        private void flxDPCurvesMethod_BeforeEdit(object sender, RowColEventArgs e)
        {
            if ((e.Col == (int)Flaresim.DPCurveMethodCols.Value))
            {
                if (e.Row == (int)Flaresim.DPCurveMethodRows.ReferenceT)
                    flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.Value].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
                else
                {
                    flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.Value].ComboList = "";
                    e.Cancel = true;
                }
            }
            else if ((e.Col == (int)Flaresim.DPCurveMethodCols.User))
            {
                switch ((Flaresim.DPCurveMethodRows)e.Row)
                {
                    case Flaresim.DPCurveMethodRows.FlowBasisUsed:
                        flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.User].ComboList = _tipObj.DPCurveTypeUsedString.ChoiceText;
                        break;
                    case Flaresim.DPCurveMethodRows.DataTypeUsed:
                        flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.User].ComboList = _tipObj.DPCurveMethodString.ChoiceText;
                        break;
                    case Flaresim.DPCurveMethodRows.ReferenceMw:
                        flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.User].ComboList = "";
                        break;
                    case Flaresim.DPCurveMethodRows.ReferenceT:
                        flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.User].ComboList = "";
                        break;
                    case Flaresim.DPCurveMethodRows.FlowBasis:
                        flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.User].ComboList = _tipObj.DPCurveFlowBasis.ChoiceText;
                        break;
                    case Flaresim.DPCurveMethodRows.InterpolationBasis:
                        flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.User].ComboList = _tipObj.DPCurveInterpolationBasis.ChoiceText;
                        break;
                    default:
                        flxDPCurvesMethod.Cols[(int)Flaresim.DPCurveMethodCols.User].ComboList = "";
                        e.Cancel = true;
                        break;
                }
            }
            else if (e.Col == (int)Flaresim.DPCurveMethodCols.Default)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each case is chosen by a DPCurveMethodRows value but reads cells by literal row numbers
        /// 1 to 6, with column 3 for the value and column 2 for the unit. The case labels and these
        /// indices must stay in step.
        /// </summary>
        private void flxDPCurveMethod_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                fswFlaresim.LastFocus = flxDPCurvesMethod;

                if (e.Col == (int)Flaresim.DPCurveMethodCols.User)
                {
                    switch (e.Row)
                    {
                        case (int)Flaresim.DPCurveMethodRows.FlowBasisUsed:
                            if (flxDPCurvesMethod[1, 3].ToString() != _tipObj.DPCurveTypeUsedString.Value)
                                _tipObj.DPCurveTypeUsedString.ValidateString(flxDPCurvesMethod[1, 3].ToString());
                            grids.UpdateString(flxDPCurvesMethod, 1, 3, _tipObj.DPCurveTypeUsedString);
                            break;
                        case (int)Flaresim.DPCurveMethodRows.DataTypeUsed:
                            if (flxDPCurvesMethod[2, 3].ToString() != _tipObj.DPCurveMethodString.Value)
                            {
                                // Changing the data type while the displayed curve has unsaved
                                // edits asks first. No restores the stored type and returns before
                                // UpdateData_DPCurve runs.
                                if (_tipObj.DPCurveDisplayedNotSaved.Value)
                                {
                                    DialogResult result = MessageBox.Show("Unsaved changes to the dp curve will be lost. Do you want to continue?", "Are you Sure?", MessageBoxButtons.YesNo);
                                    if (result == DialogResult.Yes)
                                    {
                                        _tipObj.DPCurveDisplayedNotSaved.Value = false;
                                        _tipObj.DPCurveMethodString.ValidateString(flxDPCurvesMethod[2, 3].ToString(), _tipObj.DPCurveMethodString.ChoiceText);
                                    }
                                    else if (result == DialogResult.No)
                                    {
                                        grids.UpdateString(flxDPCurvesMethod, 2, 3, _tipObj.DPCurveMethodString);
                                        return;
                                    }
                                }
                                else
                                {
                                    // With no unsaved edits, the new type is accepted and the
                                    // table is blanked at once.
                                    _tipObj.DPCurveMethodString.ValidateString(flxDPCurvesMethod[2, 3].ToString(), _tipObj.DPCurveMethodString.ChoiceText);
                                    clearDpCurveDisplay();
                                }
                            }
                            // This test runs whenever this row is edited, even if the type did not
                            // change. Whenever the type is User Reference, all stored points are
                            // deleted.
                            if (_tipObj.DPCurveMethodString.Value == "User Reference")
                                btnClearDPCurveData_Click(_tipObj, e);
                            grids.UpdateString(flxDPCurvesMethod, 2, 3, _tipObj.DPCurveMethodString);
                            break;
                        case (int)Flaresim.DPCurveMethodRows.ReferenceMw:
                            // The reference molecular weight is passed an empty unit, so it is
                            // validated and shown with no unit conversion.
                            if (flxDPCurvesMethod[3, 3].ToString() != _tipObj.DPCurveReferenceMw.Value.ToString())
                                _tipObj.DPCurveReferenceMw.ValidateUnitValue(flxDPCurvesMethod[3, 3].ToString(), "");
                            grids.UpdateValue(flxDPCurvesMethod, 3, 3, _tipObj.DPCurveReferenceMw, string.Empty, "sigfig");
                            break;
                        case (int)Flaresim.DPCurveMethodRows.ReferenceT:
                            // The reference temperature is read in the unit shown in cell [4,2],
                            // which the Value-column branch below keeps updated.
                            if (flxDPCurvesMethod[4, 3].ToString() != _tipObj.DPCurveReferenceT.Value.ToString())
                                _tipObj.DPCurveReferenceT.ValidateUnitValue(flxDPCurvesMethod[4, 3].ToString(), flxDPCurvesMethod[4, 2].ToString());
                            grids.UpdateValue(flxDPCurvesMethod, 4, 3, _tipObj.DPCurveReferenceT, flxDPCurvesMethod[4, 2].ToString(), "sigfig");
                            break;
                        case (int)Flaresim.DPCurveMethodRows.FlowBasis:
                            if (flxDPCurvesMethod[5, 3].ToString() != _tipObj.DPCurveFlowBasis.Value)
                            {
                                _tipObj.DPCurveFlowBasis.ValidateString(flxDPCurvesMethod[5, 3].ToString());
                                // The flow basis is recomputed in _tipObj only when the basis
                                // actually changes.
                                _tipObj.UpdateDPCurveFlowBasis();
                            }
                            grids.UpdateString(flxDPCurvesMethod, 5, 3, _tipObj.DPCurveFlowBasis);
                            break;
                        case (int)Flaresim.DPCurveMethodRows.InterpolationBasis:
                            if (flxDPCurvesMethod[6, 3].ToString() != _tipObj.DPCurveInterpolationBasis.Value)
                                _tipObj.DPCurveInterpolationBasis.ValidateString(flxDPCurvesMethod[6, 3].ToString());
                            grids.UpdateString(flxDPCurvesMethod, 6, 3, _tipObj.DPCurveInterpolationBasis);
                            break;
                    }
                }
                else if (e.Col == (int)Flaresim.DPCurveMethodCols.Value)
                {
                    // Cell [4,2] holds the reference temperature's unit, which is stored in
                    // DPCurveRefTUnit and not in DPCurveReferenceT.
                    if (e.Row == (int)Flaresim.DPCurveMethodRows.ReferenceT)
                    {
                        if (flxDPCurvesMethod[4, 2].ToString() != _tipObj.DPCurveRefTUnit.Value)
                            _tipObj.DPCurveRefTUnit.ValidateString(flxDPCurvesMethod[4, 2].ToString());
                        grids.UpdateString(flxDPCurvesMethod, 4, 2, _tipObj.DPCurveRefTUnit);
                    }
                }
                // Runs after every edit in this grid, including edits to columns that change
                // nothing.
                UpdateData_DPCurve();
            }

            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxDPCurveMethod_AfterEdit:", ex);
            }
        }
        #endregion

        #region -------------------- DPCURVEDATA --------------------
        /// <summary>
        /// Selections that touch the point Number column are cancelled, so point numbers cannot be
        /// edited.
        /// </summary>
        private void flxDPCurveData_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange range = e.NewRange;
            if (range.ContainsCol((int)Flaresim.DPCurveDataCols.Number))
                e.Cancel = true;
        }

        /// <summary>
        /// Only the units row gets unit dropdowns. The flow units follow DPCurveFlowBasis. For a
        /// basis other than the three shown, the Flow column keeps whatever list it had. Every
        /// other row clears all three lists, so data cells take typed numbers.
        /// </summary>
        private void flxDPCurveData_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Row == (int)Flaresim.DPCurveDataRows.Units)
            {
                switch ((Flaresim.DPCurveDataCols)e.Col)
                {
                    case Flaresim.DPCurveDataCols.Flow:
                        if (_tipObj.DPCurveFlowBasis.Value == "Mass Flow")
                            flxDPCurvesData.Cols[(int)Flaresim.DPCurveDataCols.Flow].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
                        else if (_tipObj.DPCurveFlowBasis.Value == "Std Volume Flow")
                            flxDPCurvesData.Cols[(int)Flaresim.DPCurveDataCols.Flow].ComboList = fswFlaresim.UnitMgr.StdVolumeFlow.FlexGridText;
                        else if (_tipObj.DPCurveFlowBasis.Value == "Mole Flow")
                            flxDPCurvesData.Cols[(int)Flaresim.DPCurveDataCols.Flow].ComboList = fswFlaresim.UnitMgr.MoleFlow.FlexGridText;
                        break;
                    case Flaresim.DPCurveDataCols.Upstream:
                        flxDPCurvesData.Cols[(int)Flaresim.DPCurveDataCols.Upstream].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
                        break;
                    case Flaresim.DPCurveDataCols.Downstream:
                        flxDPCurvesData.Cols[(int)Flaresim.DPCurveDataCols.Downstream].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
                        break;
                }
            }
            else
            {
                flxDPCurvesData.Cols[(int)Flaresim.DPCurveDataCols.Flow].ComboList = "";
                flxDPCurvesData.Cols[(int)Flaresim.DPCurveDataCols.Upstream].ComboList = "";
                flxDPCurvesData.Cols[(int)Flaresim.DPCurveDataCols.Downstream].ComboList = "";
            }
        }
        #endregion -----------------------------------------------
    }
}
