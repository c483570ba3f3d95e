/*
 * Drives editing of the emissions grid on the tip form and keeps its cells in step with the
 * emissions properties of _tipObj. BeforeEdit runs as a cell edit starts. It refuses every edit
 * outside expert mode and otherwise picks the dropdown list for column 1 (units or basis) or
 * column 2 (value) from the row and the current combustion gas method. AfterEdit runs once the
 * edit is committed and parses the cell into the matching _tipObj property. It then either
 * rebuilds the tab through UpdateData_Emissions, after a method or basis change, or redraws only
 * the edited row's value through the grids helpers. What rows 3 to 10 hold depends on whether the
 * method is exactly "Combustion Efficiency", so both handlers make that test in almost every row.
 */
using System;
using System.Windows.Forms;
using C1;
using C1.Win;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;
using Flaresim;

namespace Flaresim
{
    public partial class viewTip: Form
    {  
        /// <summary>
        /// Setting e.Cancel stops the editor from opening. In column 1, any row without its own
        /// case is cancelled. In column 2, rows without a case stay editable as free text with no
        /// dropdown. Columns other than 1 and 2 match neither branch and are not touched here.
        /// </summary>
        private void flxEmissions_BeforeEdit(object sender, RowColEventArgs e)
        {
            /// controls which values can be edited, and which lists are displayed in dropdowns
            if (_tipObj.ExpertMode.Value == false)  // all Emissions values are "expert" values
            {
                // Returning early skips all ComboList changes, which does no harm because no
                // editor opens for a cancelled edit.
                e.Cancel = true;
                return;
            }

            // ComboList belongs to the whole column, not to one cell, so every case below assigns
            // it. Without that reset, the dropdown left over from the previously edited row would
            // show up in this one.
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    ///////////////////////// Emissions
                    case 1:  // Combustion Gas Method choices
                        // Row 1 offers the same method choices in both columns, and AfterEdit
                        // accepts a new method from either column.
                        flxEmissions.Cols[1].ComboList = _tipObj.CombGasMethod.ChoiceText;
                        break;
                    case 3:  // NOx Basis text
                        // The test is an exact, case-sensitive string match, so any other method
                        // text takes the else branch. In efficiency mode row 3 holds the
                        // combustion efficiency, so this cell offers percent units. Otherwise row
                        // 3 holds the NOx basis and offers the basis choices.
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                        else
                            flxEmissions.Cols[1].ComboList = _tipObj.NOxBasis.ChoiceText;
                        break;
                    case 4:  // NOx Rate
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                        {
                            // In efficiency mode row 4 is the Yes/No flag
                            // UseCombEffForHeatRelease. A flag has no unit, so this cell is
                            // emptied and locked.
                            flxEmissions.Cols[1].ComboList = "";
                            e.Cancel = true;
                        }
                        else
                            flxEmissions.Cols[1].ComboList = _tipObj.NOxRate.Quantity.FlexGridText;
                        break;
                    // In efficiency mode rows 5, 6 and 7 hold the hydrocarbon, aromatic and H2S
                    // efficiencies, so all three offer percent units. In the other mode they hold
                    // the CO basis, CO rate and HC basis.
                    case 5:  // CO Basis
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                        else
                            flxEmissions.Cols[1].ComboList = _tipObj.COBasis.ChoiceText;
                        break;
                    case 6:  // CO Rate/Efficiency
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                        else
                            flxEmissions.Cols[1].ComboList = _tipObj.CORate.Quantity.FlexGridText;
                        break;
                    case 7:  // Hydrocarbon Basis
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                        else
                            flxEmissions.Cols[1].ComboList = _tipObj.HCBasis.ChoiceText;
                        break;
                    case 8:  // Hydrocarbon Rate/Efficiency
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                        {
                            // In efficiency mode row 8 holds COCH4Ratio, and its unit cell is
                            // locked here. The value in column 2 stays editable.
                            flxEmissions.Cols[1].ComboList = "";
                            e.Cancel = true;
                        }
                        else
                            flxEmissions.Cols[1].ComboList = _tipObj.HCRate.Quantity.FlexGridText;
                        break;
                    case 9:  // NO from NOx Basis
                        // Rows 9 and 10 carry the NOx basis and NOx rate only in efficiency mode.
                        // In the other mode those two values already sit in rows 3 and 4, so rows
                        // 9 and 10 are locked there. Example: with method "Combustion Efficiency",
                        // row 9 here lists NOxBasis.ChoiceText, while row 3 lists percent units
                        // for the combustion efficiency.
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[1].ComboList = _tipObj.NOxBasis.ChoiceText;
                        else
                        {
                            flxEmissions.Cols[1].ComboList = "";
                            e.Cancel = true;
                        }
                        break;
                    case 10:  // NO Rate/Efficiency
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[1].ComboList = _tipObj.NOxRate.Quantity.FlexGridText;
                        else
                        {
                            flxEmissions.Cols[1].ComboList = "";
                            e.Cancel = true;
                        }
                        break;
                    default:
                        // Row 2, and any row past 10, lands here, so its unit cell can never be
                        // edited.
                        e.Cancel = true;
                        flxEmissions.Cols[1].ComboList = "";
                        break;
                }
            }
            else if (e.Col == 2)  // Value field, so get basis data to determine what to display in list box
            {
                // In column 2, basis rows get a dropdown of basis names taken from fswFlaresim,
                // and numeric rows get an empty list so a number is typed in. Unlike the column 1
                // default, rows without a case here are not cancelled.
                switch (e.Row)
                {
                    case 1:  // CombGasMethod
                        flxEmissions.Cols[2].ComboList = _tipObj.CombGasMethod.ChoiceText;
                        break;
                    case 3:  // NOx Basis
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[2].ComboList = "";
                        else
                            flxEmissions.Cols[2].ComboList = fswFlaresim.NOxBasisText;
                        break;
                    case 4:  // NOx Rate/UseCombEffForHeatRelease
                        // In efficiency mode row 4 takes its value from the "Yes|No" list.
                        // AfterEdit hands that text to ValidateBoolValue.
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[2].ComboList = "Yes|No";
                        else
                        {
                            flxEmissions.Cols[2].ComboList = "";
                            // If the NOx basis text begins with "Sintef" or "Shore", the NOx rate
                            // value cannot be typed in. Row 10 applies the same test in efficiency
                            // mode.
                            if (_tipObj.NOxBasis.Value.StartsWith("Sintef") ||
                                _tipObj.NOxBasis.Value.StartsWith("Shore"))
                                e.Cancel = true;
                        }
                        break;
                    case 5:  // CO Basis
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[2].ComboList = "";
                        else
                            flxEmissions.Cols[2].ComboList = fswFlaresim.COBasisText;
                        break;
                    case 7:  // HC Basis
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[2].ComboList = "";
                        else
                            flxEmissions.Cols[2].ComboList = fswFlaresim.HCBasisText;
                        break;
                    // Row 9 lists the NOx basis names only in efficiency mode. In the other mode
                    // the basis is chosen in row 3 instead.
                    case 9:  // NOxBasis for NO calcs
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            flxEmissions.Cols[2].ComboList = fswFlaresim.NOxBasisText;
                        else
                        {
                            flxEmissions.Cols[2].ComboList = "";
                            e.Cancel = true;
                        }
                        break;
                    case 10:  // NO Rate
                        // The list is cleared first, so whenever the edit goes ahead the NO rate
                        // is typed in as a plain number.
                        flxEmissions.Cols[2].ComboList = "";
                        if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                        {
                            if (_tipObj.NOxBasis.Value.StartsWith("Sintef") ||
                                _tipObj.NOxBasis.Value.StartsWith("Shore"))
                                e.Cancel = true;
                        }
                        else
                            e.Cancel = true;
                        break;
                    default:
                        flxEmissions.Cols[2].ComboList = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the committed text straight from the grid cells, flxEmissions[row, col], and not
        /// from e, so it sees the final cell content. Edits in column 2 change stored values. Edits
        /// in column 1 replace the stored choice on the method and basis rows, and only redraw
        /// column 2 on the quantity rows.
        /// </summary>
        private void flxEmissions_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // LastFocus is set before any parsing, so it is recorded even when a later call
                // throws.
                fswFlaresim.LastFocus = this.flxEmissions;

                // Quantity rows pass ValidateUnitValue the typed value together with the unit text
                // from column 1 of the same row. UpdateValue then rewrites column 2 from the
                // stored quantity using the "sigfig" option, so the cell shows the helper's
                // formatting and not the raw typed text.
                if (e.Col == 2)  // Value field, so get data from units string
                {
                    switch (e.Row)
                    {
                        case 1:  // PropaneOnly/Default
                            // Only a real change triggers ValidateString and the full refresh, so
                            // choosing the same method again leaves everything as it is.
                            // UpdateData_Emissions has to follow because a new method changes what
                            // rows 3 to 10 hold. Example: after switching to "Combustion
                            // Efficiency", a row 5 edit goes to HydrocarbonEfficiency instead of
                            // COBasis.
                            if (flxEmissions[1, 2].ToString() != _tipObj.CombGasMethod.Value)
                            {
                                _tipObj.CombGasMethod.ValidateString(flxEmissions[1, 2].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 3:  // NOx Basis
                            // In efficiency mode row 3 is a number, so it is parsed with its unit
                            // and never compared with the NOx basis. Otherwise the tab is rebuilt
                            // only when the text differs from NOxBasis.Value.
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            {
                                _tipObj.CombustionEfficiency.ValidateUnitValue(flxEmissions[3, 2].ToString(), flxEmissions[3, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 3, 2, _tipObj.CombustionEfficiency, flxEmissions[3, 1].ToString(), "sigfig");
                            }
                            else if (flxEmissions[3, 2].ToString() != _tipObj.NOxBasis.Value)
                            {
                                _tipObj.NOxBasis.ValidateString(flxEmissions[3, 2].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 4:  // NOx Rate
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            {
                                // The "Yes" or "No" picked from the dropdown is parsed by
                                // ValidateBoolValue. UpdateYesNo then redraws the cell from the
                                // stored flag.
                                _tipObj.UseCombEffForHeatRelease.ValidateBoolValue(flxEmissions[4, 2].ToString());
                                grids.UpdateYesNo(flxEmissions, 4, 2, _tipObj.UseCombEffForHeatRelease);
                            }
                            else
                            {
                                _tipObj.NOxRate.ValidateUnitValue(flxEmissions[4, 2].ToString(), flxEmissions[4, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 4, 2, _tipObj.NOxRate, flxEmissions[4, 1].ToString(), "sigfig");
                            }
                            break;
                        case 5:  // CO Basis
                            // The same pattern repeats in rows 5 to 8. Efficiency mode writes the
                            // efficiencies and COCH4Ratio. The other mode refreshes the tab on a
                            // changed basis, or parses the CO or HC rate.
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            {
                                _tipObj.HydrocarbonEfficiency.ValidateUnitValue(flxEmissions[5, 2].ToString(), flxEmissions[5, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 5, 2, _tipObj.HydrocarbonEfficiency, flxEmissions[5, 1].ToString(), "sigfig");
                            }
                            else if (flxEmissions[5, 2].ToString() != _tipObj.COBasis.Value)
                            {
                                _tipObj.COBasis.ValidateString(flxEmissions[5, 2].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 6:  // CO Rate
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            {
                                _tipObj.AromaticEfficiency.ValidateUnitValue(flxEmissions[6, 2].ToString(), flxEmissions[6, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 6, 2, _tipObj.AromaticEfficiency, flxEmissions[6, 1].ToString(), "sigfig");
                            }
                            else
                            {
                                _tipObj.CORate.ValidateUnitValue(flxEmissions[6, 2].ToString(), flxEmissions[6, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 6, 2, _tipObj.CORate, flxEmissions[6, 1].ToString(), "sigfig");
                            }
                            break;
                        case 7:  // HC Basis
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            {
                                _tipObj.H2SEfficiency.ValidateUnitValue(flxEmissions[7, 2].ToString(), flxEmissions[7, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 7, 2, _tipObj.H2SEfficiency, flxEmissions[7, 1].ToString(), "sigfig");
                            }
                            else if (flxEmissions[7, 2].ToString() != _tipObj.HCBasis.Value)
                            {
                                _tipObj.HCBasis.ValidateString(flxEmissions[7, 2].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 8:  // HC Rate
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            {
                                _tipObj.COCH4Ratio.ValidateUnitValue(flxEmissions[8, 2].ToString(), flxEmissions[8, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 8, 2, _tipObj.COCH4Ratio, flxEmissions[8, 1].ToString(), "sigfig");
                            }
                            else
                            {
                                _tipObj.HCRate.ValidateUnitValue(flxEmissions[8, 2].ToString(), flxEmissions[8, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 8, 2, _tipObj.HCRate, flxEmissions[8, 1].ToString(), "sigfig");
                            }
                            break;
                        case 9:  // NOx Basis for NO Calcs
                            // Both conditions must hold before NOxBasis changes. This is the same
                            // property that row 3 sets outside efficiency mode, so either row can
                            // change the stored basis.
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency" 
                                && flxEmissions[9, 2].ToString() != _tipObj.NOxBasis.Value)
                            {
                                _tipObj.NOxBasis.ValidateString(flxEmissions[9, 2].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 10:  // NO Rate if CombGasMethod = Default
                            // Row 10 writes NOxRate, the same property that row 4 edits outside
                            // efficiency mode. Outside efficiency mode nothing happens here.
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                            {
                                _tipObj.NOxRate.ValidateUnitValue(flxEmissions[10, 2].ToString(), flxEmissions[10, 1].ToString(), true);
                                grids.UpdateValue(flxEmissions, 10, 2, _tipObj.NOxRate, flxEmissions[10, 1].ToString(), "sigfig");
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (e.Col == 1)  // units field so check if changed to update Value (and update text)
                {
                    // In column 1, the quantity rows validate no new value. The stored quantity is
                    // redrawn into column 2 using the unit text now in column 1. The method and
                    // basis rows instead treat the column 1 text as the new choice and rebuild the
                    // tab when it differs.
                    switch (e.Row)
                    {
                        case 1:  // CombGasMethod
                            if (flxEmissions[1, 1].ToString() != _tipObj.CombGasMethod.Value)
                            {
                                _tipObj.CombGasMethod.ValidateString(flxEmissions[1, 1].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 3:  // NOx Method
                            // In efficiency mode, a unit change on row 3 only redraws the
                            // combustion efficiency in the chosen unit.
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                                grids.UpdateValue(flxEmissions, 3, 2, _tipObj.CombustionEfficiency, flxEmissions[3, 1].ToString(), "sigfig");
                            else if (flxEmissions[3, 1].ToString() != _tipObj.NOxBasis.Value)
                            {
                                // This reads the unit column just edited. So
                                // the NOx basis is updated only if column 1 differs from the
                                // stored basis.
                                _tipObj.NOxBasis.ValidateString(flxEmissions[3, 1].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 4:  // NOx Rate
                            // In efficiency mode row 4 has no unit, so only the Yes/No cell is
                            // redrawn from UseCombEffForHeatRelease.
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                                grids.UpdateYesNo(this.flxEmissions, 4, 2, _tipObj.UseCombEffForHeatRelease);
                            else
                                grids.UpdateValue(flxEmissions, 4, 2, _tipObj.NOxRate, flxEmissions[4, 1].ToString(), "sigfig");
                            break;
                        case 5:  // CO Basis
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                                grids.UpdateValue(flxEmissions, 5, 2, _tipObj.HydrocarbonEfficiency, flxEmissions[5, 1].ToString(), "sigfig");
                            else if (flxEmissions[5, 1].ToString() != _tipObj.COBasis.Value)
                            {
                                _tipObj.COBasis.ValidateString(flxEmissions[5, 1].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 6:  // CO Rate/Efficiency
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                                grids.UpdateValue(flxEmissions, 6, 2, _tipObj.AromaticEfficiency, flxEmissions[6, 1].ToString(), "sigfig");
                            else
                                grids.UpdateValue(flxEmissions, 6, 2, _tipObj.CORate, flxEmissions[6, 1].ToString(), "sigfig");
                            break;
                        case 7:  // HC basis
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                                grids.UpdateValue(flxEmissions, 7, 2, _tipObj.H2SEfficiency, flxEmissions[7, 1].ToString(), "sigfig");
                            else if (flxEmissions[7, 1].ToString() != _tipObj.HCBasis.Value)
                            {
                                _tipObj.HCBasis.ValidateString(flxEmissions[7, 1].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 8:  // HC Rate/Efficiency
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                                grids.UpdateValue(flxEmissions, 8, 2, _tipObj.COCH4Ratio, flxEmissions[8, 1].ToString(), "sigfig");
                            else
                                grids.UpdateValue(flxEmissions, 8, 2, _tipObj.HCRate, flxEmissions[8, 1].ToString(), "sigfig");
                            break;
                        case 9:  // NOxBasis for NO calcs
                            // Mirrors the column 2 handling of row 9. The basis typed in column 1
                            // is stored only in efficiency mode, and only when it differs from
                            // NOxBasis.Value.
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency" 
                                && flxEmissions[9, 1].ToString() != _tipObj.NOxBasis.Value)
                            {
                                _tipObj.NOxBasis.ValidateString(flxEmissions[9, 1].ToString(), false);
                                UpdateData_Emissions();
                            }
                            break;
                        case 10:  // NO Rate
                            // Row 10 redraws NOxRate in the chosen unit, and only in efficiency
                            // mode.
                            if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                                grids.UpdateValue(flxEmissions, 10, 2, _tipObj.NOxRate, flxEmissions[10, 1].ToString(), "sigfig");
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception e1)
            {
                // Any exception in the handler is rethrown as fsexFlaresimException, labelled with
                // the handler name and carrying the original as the inner exception. That covers a
                // null cell whose ToString call throws, and anything thrown by the Validate calls
                // or the grids helpers.
                throw new fsexFlaresimException("flxEmissions_AfterEdit:", e1);
            }
        }
    }
}
