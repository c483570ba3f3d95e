/*
 * Keeps a flare tip form's grids in step with the tip object `_tipObj`, in both directions. Edits
 * committed in `flxMethods` are validated into the matching `_tipObj` property and the row is
 * redrawn through the `grids` helpers. `UpdateData_Details` rebuilds the details and methods grids
 * and relabels or blanks dependent rows according to the chosen methods, while
 * `UpdateResults_Details` refreshes only the F factor row. `InitialiseNoiseInputTab` lays out the
 * noise grids, and the noise grid's before-selection and before-edit handlers pick combo lists and
 * block cells that do not apply. Column 0 holds labels, column 1 a unit or the start of a merged
 * choice, and column 2 the value.
 */
using System;
using System.Security.AccessControl;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1SuperTooltip;
using Flaresim.ErrorHandling;


namespace Flaresim
{
    public partial class viewTip : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs after a cell in `flxMethods` is committed. A column 2 commit carries a new value,
        /// and a column 1 commit carries either a new unit or a choice in a merged string row. Each
        /// value case validates the cell text into `_tipObj` and then redraws the row from the
        /// object, so the grid shows the stored result rather than the raw typed text.
        /// </summary>
        private void flxMethods_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Records this grid as the form's last focused control on `fswFlaresim` before any
                // validation runs.
                fswFlaresim.LastFocus = flxMethods;

                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:

                            // Validation only runs when the text differs from the stored choice,
                            // so recommitting the same choice skips it; the row is redrawn in
                            // either case.
                            if (_tipObj.RadiationMethodString.Value != flxMethods[1, 2].ToString())
                                _tipObj.RadiationMethodString.ValidateString(flxMethods[1, 2].ToString(), false);
                            grids.UpdateString(flxMethods, 1,1, 1,2, _tipObj.RadiationMethodString);

                            break;

                        case 2:

                            // Row 2 is a plain count with no unit, which is why
                            // `UpdateData_Details` blanks its column 1.
                            _tipObj.FlameElementCount.ValidateInt(flxMethods[2, 2].ToString(), false);
                            grids.UpdateInt(flxMethods, 2,2, _tipObj.FlameElementCount);
                            break;

                        case 3:

                            // The typed number is read in the unit currently shown in column 1 of
                            // the same row. For row 3 that is the percent symbol placed there by
                            // `UpdateData_Details`.
                            _tipObj.ElementPosition.ValidateUnitValue(flxMethods[3, 2].ToString(),flxMethods[3,1].ToString(), false);
                            grids.UpdateValue(flxMethods, 3,2, _tipObj.ElementPosition, flxMethods[3, 1].ToString());
                            break;
                          
                        case 5:

                            if (_tipObj.FFactorMethodString.Value != flxMethods[5, 2].ToString())
                                 _tipObj.FFactorMethodString.ValidateString(flxMethods[5, 2].ToString(), false);
                            grids.UpdateString(flxMethods, 5, 1, 5, 2, _tipObj.FFactorMethodString);
                            break;
                        case 6:

                            // Row 6 shows either the user F factor or the calculated one. Only the
                            // user value is validated; otherwise the row is simply redrawn from
                            // `FFactor`, which overwrites whatever was typed.
                            if (_tipObj.FFactorMethodString.Value == "User Specified")
                            {
                               _tipObj.FFactorUser.ValidateUnitValue(flxMethods[6, 2].ToString(),flxMethods[6,1].ToString(), false); 
                                grids.UpdateValue(flxMethods, 6,2, _tipObj.FFactorUser, flxMethods[6, 1].ToString());
                            }
                            else
                                grids.UpdateValue(flxMethods, 6,2, _tipObj.FFactor, flxMethods[6, 1].ToString());
                            break;
                        case 7:

                            // Without expert mode the row 7 edit is neither validated nor redrawn.
                            if (!_tipObj.ExpertMode.Value)
                                break;

                            // The yes/no text is validated into `CorrectUserFFactor` and then
                            // shown again through `UpdateYesNo`.
                            _tipObj.CorrectUserFFactor.ValidateBoolValue(flxMethods[7, 2].ToString());
                            grids.UpdateYesNo(flxMethods, 7,2, _tipObj.CorrectUserFFactor);

                            break;
                        case 8:

                            _tipObj.FFactorMax.ValidateUnitValue(flxMethods[8, 2].ToString(),flxMethods[8,1].ToString(), false);
                            grids.UpdateValue(flxMethods, 8,2,_tipObj.FFactorMax, flxMethods[8, 1].ToString());
                            break;
                        // Flame length method choice, handled the same way as the other string
                        // rows. It decides whether rows 11 and 12 are shown on the next
                        // `UpdateData_Details`.
                        case 10:
                            if (_tipObj.FlameLengthString.Value != flxMethods[10, 2].ToString())
                                _tipObj.FlameLengthString.ValidateString(flxMethods[10, 2].ToString(),false);
                            grids.UpdateString(flxMethods, 10,1, 10,2, _tipObj.FlameLengthString);
                            break;
                        case 11:
                            _tipObj.FlameLengthUserMultiplier.ValidateUnitValue(flxMethods[11, 2].ToString(),flxMethods[11,1].ToString(), false);
                            grids.UpdateValue(flxMethods, 11,2, _tipObj.FlameLengthUserMultiplier, flxMethods[11, 1].ToString());
                            break;
                        case 12:
                            _tipObj.FlameLengthUserPower.ValidateUnitValue(flxMethods[12, 2].ToString(),flxMethods[12,1].ToString(), false);
                            grids.UpdateValue(flxMethods, 12,2, _tipObj.FlameLengthUserPower, flxMethods[12, 1].ToString());
                            break;
                    }
                }

                // For the merged string rows, a column 1 commit takes the same path as column 2.
                // For the unit rows, the stored value is left unchanged and only shown again in
                // the newly chosen unit, so changing the unit converts the display rather than the
                // number.
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:

                            if (_tipObj.RadiationMethodString.Value != flxMethods[1, 1].ToString())
                                _tipObj.RadiationMethodString.ValidateString(flxMethods[1, 1].ToString(), false);
                            grids.UpdateString(flxMethods, 1,1, 1,2, _tipObj.RadiationMethodString);
                            break;

                        case 3:

                            // Redraws `ElementPosition` in the unit now in column 1, without
                            // validating anything.
                            grids.UpdateValue(flxMethods, 3,2, _tipObj.ElementPosition, flxMethods[3, 1].ToString());
                            break;
                        case 5:

                            if (_tipObj.FFactorMethodString.Value != flxMethods[5, 1].ToString())
                                _tipObj.FFactorMethodString.ValidateString(flxMethods[5, 1].ToString(), false);
                            grids.UpdateString(flxMethods, 5, 1, 5, 2, _tipObj.FFactorMethodString);
                            break;
                        case 8:
                            // `GetValueWithFormat` renders the stored value in the chosen unit and
                            // writes it straight into the cell, bypassing the `grids` helper.
                            flxMethods[8, 2] = _tipObj.FFactorMax.GetValueWithFormat(flxMethods[8, 1].ToString());
                            break;
                        case 10:
                            if (_tipObj.FlameLengthString.Value != flxMethods[10, 1].ToString())
                                _tipObj.FlameLengthString.ValidateString(flxMethods[10, 1].ToString(), false);
                            grids.UpdateString(flxMethods, 10,1, 10,2, _tipObj.FlameLengthString);
                            break;
                        case 11:
                            flxMethods[11, 2] = _tipObj.FlameLengthUserMultiplier.GetValueWithFormat(flxMethods[11, 1].ToString());
                            break;
                        case 12:
                            flxMethods[12, 2] = _tipObj.FlameLengthUserPower.GetValueWithFormat(flxMethods[12, 1].ToString());
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                // Wraps any failure with the handler name as a prefix, keeping the original
                // exception as the inner one.
                throw new fsexFlaresimException("flxMethods_AfterEdit:", exc);
            }
        }
        /// <summary>
        /// Refreshes both grids entirely from `_tipObj`. Rows that depend on a method choice are
        /// relabelled, or all three of their cells are blanked, so rows that do not apply show as
        /// empty.
        /// </summary>
        private void UpdateData_Details()
        {
            //Details
            grids.UpdateString(flxDetails,  1,1, 1,2, _tipObj.TipTypeString);
            grids.UpdateInt(   flxDetails,  2,2,    _tipObj.BurnerCount);
            grids.UpdateString(flxDetails,  3,1, 3, 2, _tipObj.SealTypeString);
            grids.UpdateString(flxDetails,  4,1, 4, 2, _tipObj.SealDiameterBasis);

            //Methods
            grids.UpdateString(flxMethods,  1,1, 1,2, _tipObj.RadiationMethodString);

            // Row 2 has no unit. Row 3's unit is written into the cell before the next lines,
            // because `UpdateValue` reads the unit back from that cell; reversing the order would
            // format the value with the old unit text.
            flxMethods[2, 1] = "";
            flxMethods[3, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
            grids.UpdateInt(flxMethods,  2,2, _tipObj.FlameElementCount);
            grids.UpdateValue(flxMethods,3,2, _tipObj.ElementPosition, flxMethods[3, 1].ToString());

            grids.UpdateString(flxMethods,  5,1, 5,2, _tipObj.FFactorMethodString);
            // The comparison is an exact match on the choice text. Any other F factor method shows
            // the calculated value and empties row 7.
            if (_tipObj.FFactorMethodString.Value== "User Specified")
            {
                flxMethods[6, 0] = "Specified F Factor";
                flxMethods[6, 1] = "";
                grids.UpdateValue(flxMethods, 6,2, _tipObj.FFactorUser);
                flxMethods[7, 0] = "Correct User F Factor";
                flxMethods[7, 1] = "";
                grids.UpdateYesNo(flxMethods, 7,2, _tipObj.CorrectUserFFactor);
            }
            else
            {
                flxMethods[6, 0] ="Calculated F Factor";
                flxMethods[6, 1] = "";
                grids.UpdateValue(flxMethods, 6,2, _tipObj.FFactor);
                flxMethods[7, 0] = "";
                flxMethods[7, 1] = "";
                flxMethods[7, 2] = "";
            }

            // The maximum HP/LP F factor row appears only for the combined tip type and is blanked
            // for every other tip type.
            if (_tipObj.TipTypeString.Value == "Combined HP/LP")
            {
                flxMethods[8, 0] = "Max HP/LP F Factor";
                flxMethods[8, 1] = "";
                grids.UpdateValue(flxMethods, 8,2, _tipObj.FFactorMax);
            }
            else
            {
                flxMethods[8, 0] = "";
                flxMethods[8, 1] = "";
                flxMethods[8, 2] = "";
            }

            grids.UpdateString(flxMethods,  10,1, 10,2, _tipObj.FlameLengthString);
            // This check uses `StartsWith`, unlike the exact match used for the F factor, so any
            // flame length choice beginning with this text shows the multiplier and power rows.
            if (_tipObj.FlameLengthString.Value.StartsWith("User Specified"))
            {
                flxMethods[11, 0] = "User Multiplier";
                flxMethods[11, 1] = "";
                grids.UpdateValue(flxMethods, 11,2, _tipObj.FlameLengthUserMultiplier);
                flxMethods[12, 0] = "User Power";
                flxMethods[12, 1] = "";
                grids.UpdateValue(flxMethods, 12,2, _tipObj.FlameLengthUserPower);
            }
            else
            {
                flxMethods[11, 0] = "";
                flxMethods[11, 1] = "";
                flxMethods[11, 2] = "";
                flxMethods[12, 0] = "";
                flxMethods[12, 1] = "";
                flxMethods[12, 2] = "";
            }

            // The extra radiation input button is shown only when the selected radiation method
            // reports that it needs an additional input dialog.
            btnRadiationInput.Visible = _tipObj.RadiationMethodInfo.AdditionalInputDialog;
        }
        /// <summary>
        /// A lighter refresh that relabels and redraws only row 6. Row 7's label, the flame length
        /// rows and row 8 are left as they are, so a change to either method still needs
        /// `UpdateData_Details`.
        /// </summary>
        private void UpdateResults_Details()
        {
            //Results
            if (_tipObj.FFactorMethodString.Value == "User Specified")
            {
                flxMethods[6, 0] = "Specified F Factor";
                flxMethods[6, 1] = "";
                grids.UpdateValue(flxMethods, 6,2, _tipObj.FFactorUser);
            }
            else
            {
                flxMethods[6, 0] ="Calculated F Factor";
                flxMethods[6, 1] = "";
                grids.UpdateValue(flxMethods, 6,2, _tipObj.FFactor);
            }
        }
        /// <summary>
        /// Builds the noise tab. In the method grid, row 0 is a header merged across three columns,
        /// and rows 1 and 4 hold method choices merged across columns 1 and 2. The spectrum grid
        /// gets two centred header rows, for names and units, followed by frequency rows.
        /// </summary>
        public void InitialiseNoiseInputTab()
        {
            grids.UpdateSize(flxNoiseMethod, false);

            flxNoiseMethod.Rows[0].AllowMerging = true;
            CellRange myRange = flxNoiseMethod.GetCellRange(0, 0, 0, 2);
            myRange.Data = "Noise Method Details";
            flxNoiseMethod.Rows[0].Style = grids.HeaderStyle;

            flxNoiseMethod[1, 0] = "Comb'n Noise Method";
            flxNoiseMethod.Rows[1].AllowMerging = true;
            myRange = flxNoiseMethod.GetCellRange(1, 1, 1, 2);
            // Gives the merged choice cells of row 1 the "specified" value style, marking them as
            // user input.
            myRange.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);
            
            flxNoiseMethod.Rows[2].AllowMerging = true;
            flxNoiseMethod[2, 0] = "Peak Frequency";
            flxNoiseMethod[3, 0] = "Efficiency";

            flxNoiseMethod[4, 0] = "Jet Noise Method";
            flxNoiseMethod.Rows[4].AllowMerging = true;
            myRange = flxNoiseMethod.GetCellRange(4, 1, 4, 2);
            myRange.Style = grids.ValueStyle(globals.StatusEnum.dnsSpecified);

            grids.UpdateSize(flxCombSpectrumData, false);

            flxCombSpectrumData[0, 0] = "Frequency";
            flxCombSpectrumData[0, 1] = "PWL";
            flxCombSpectrumData.Rows[0].Style = grids.CentredHeaderStyle;

            flxCombSpectrumData[1, 0] = "Hz";
            // The PWL unit is taken from the interface noise unit at the time this runs.
            flxCombSpectrumData[1, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            flxCombSpectrumData.Rows[1].Style = grids.CentredHeaderStyle;

            // Ten frequency rows start below the two header rows: i = 0 goes to row 2 and i = 9 to
            // row 11. Only the Hz column is filled here.
            for (int i = 0; i < 10; i++)
            {
                grids.UpdateValue(flxCombSpectrumData, i + 2, 0, _tipObj.GetFrequency(i), "Hz");
            }
        }

        /// <summary>
        /// Cancels any new selection that touches column 0, so the label column can never be
        /// selected.
        /// </summary>
        private void flxNoiseMethod_BeforeSelChange(object sender, RangeEventArgs e)
        {
            CellRange range = e.NewRange;
            if (range.ContainsCol(0))
                e.Cancel = true;
        }
        /// <summary>
        /// Chooses the dropdown for the cell about to be edited. `ComboList` is set per column, so
        /// each case sets the list for the column or columns being edited. An empty list gives
        /// free-text entry, and `e.Cancel` makes the cell read-only for this edit.
        /// </summary>
        private void flxNoiseMethod_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        flxNoiseMethod.Cols[1].ComboList = _tipObj.CombNoiseMethodString.ChoiceText;
                        flxNoiseMethod.Cols[2].ComboList = _tipObj.CombNoiseMethodString.ChoiceText;
                        break;
                    case 2:
                        // In row 2, column 1 is locked under Acoustic Efficiency. Under Reference
                        // Curve, both columns get the curve names because the row is merged. Any
                        // other method locks the cell.
                        if (_tipObj.CombNoiseMethodString.Value == "Acoustic Efficiency")
                        {
                            flxNoiseMethod.Cols[1].ComboList = "";
                            e.Cancel = true;
                            break;
                        }
                        if (_tipObj.CombNoiseMethodString.Value == "Reference Curve")
                        {
                            flxNoiseMethod.Cols[1].ComboList = fswFlaresim.NoiseCurves.NoiseCurveText;
                            flxNoiseMethod.Cols[2].ComboList = fswFlaresim.NoiseCurves.NoiseCurveText;
                            break;
                        }
                        flxNoiseMethod.Cols[1].ComboList = "";
                        e.Cancel = true;
                        break;
                    // Row 3 column 1 is the unit: percent for Acoustic Efficiency, and power for
                    // Reference Curve unless the curve is internal, in which case it is locked.
                    // Any other method also locks it.
                    case 3:
                        if (_tipObj.CombNoiseMethodString.Value == "Acoustic Efficiency")
                        {
                            flxNoiseMethod.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                            break;
                        }
                        if (_tipObj.CombNoiseMethodString.Value == "Reference Curve")
                        {
                            if (_tipObj.CombNoiseCurve.CurveType == "Internal")
                            {
                                flxNoiseMethod.Cols[1].ComboList = "";
                                e.Cancel = true;
                                break;
                            }
                            flxNoiseMethod.Cols[1].ComboList = fswFlaresim.UnitMgr.Power.FlexGridText;
                            break;
                        }

                        flxNoiseMethod.Cols[1].ComboList = "";
                        e.Cancel = true;
                        break;
                    case 4:
                        flxNoiseMethod.Cols[1].ComboList = _tipObj.JetNoiseMethodString.ChoiceText;
                        flxNoiseMethod.Cols[2].ComboList = _tipObj.JetNoiseMethodString.ChoiceText;
                        break;
                    // Rows without a case are locked in column 1.
                    default:
                        flxNoiseMethod.Cols[1].ComboList = "";
                        e.Cancel = true;
                        break;
                }
            }
            else if (e.Col == 2)
            {
                switch (e.Row)
                {
                    case 1:

                        flxNoiseMethod.Cols[1].ComboList = _tipObj.CombNoiseMethodString.ChoiceText;
                        flxNoiseMethod.Cols[2].ComboList = _tipObj.CombNoiseMethodString.ChoiceText;
                        break;
                    case 2:
                        // Under Acoustic Efficiency, row 2's value cell offers the peak frequency
                        // choices, while its column 1 is locked by the branch above.
                        if (_tipObj.CombNoiseMethodString.Value == "Acoustic Efficiency")
                        {
                            flxNoiseMethod.Cols[2].ComboList = _tipObj.CombNoisePeakFrequencyString.ChoiceText;
                            break;
                        }
                        if (_tipObj.CombNoiseMethodString.Value == "Reference Curve")
                        {
                            flxNoiseMethod.Cols[1].ComboList = fswFlaresim.NoiseCurves.NoiseCurveText;
                            flxNoiseMethod.Cols[2].ComboList = fswFlaresim.NoiseCurves.NoiseCurveText;
                            break;
                        } 
                        flxNoiseMethod.Cols[2].ComboList = "";
                        break;
                    // The row 3 value is typed as free text, since its unit comes from column 1.
                    case 3:
                        flxNoiseMethod.Cols[2].ComboList = "";

                        if (_tipObj.CombNoiseMethodString.Value == "Reference Curve")
                            if (_tipObj.CombNoiseCurve.CurveType == "Internal")
                                e.Cancel = true;
                        break;
                    case 4:
                        flxNoiseMethod.Cols[1].ComboList = _tipObj.JetNoiseMethodString.ChoiceText;
                        flxNoiseMethod.Cols[2].ComboList = _tipObj.JetNoiseMethodString.ChoiceText;
                        break;
                    // Other rows fall back to free text in column 2 and are not cancelled.
                    default:
                        flxNoiseMethod.Cols[2].ComboList = "";
                        break;
                }
            }
        }
    }
}
