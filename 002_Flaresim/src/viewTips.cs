/*
 * Shows the flare tips of one collection side by side in an editable summary grid, and their
 * time-dependent results as either a table or a chart. On load both tabs get their layout, then
 * UpdateData, UpdateResults and UpdateStatus copy values from the collection into whichever tab is
 * selected; switching tabs repeats the data and result refresh. An edit in the summary grid is
 * validated into the matching tip property, and the tip is then asked to refresh its views. Edits
 * in the dynamics selectors write DynamicResultVar and DynamicOutputPlot on the collection, and
 * the _inupdate flag stops the form's own radio-button writes from being pushed back. A close by
 * the user only hides the form, so the same instance can be refreshed and shown again.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public partial class viewTips : Form
    {
        /// <summary>
        /// Row indices of the summary grid flxTips: column 0 holds labels, column 1 units, and
        /// column 2 onward one tip each. Rows 0, 6 and 12 have no member here, and
        /// flxTips_BeforeSelChange refuses to select them. StatusRow 23 is the last of the 24 rows
        /// the grid is created with.
        /// </summary>
        private enum TipRows
        {
            TipType = 1,
            SealType = 2,
            OnStack = 3,
            FFactorMethod = 4,
            FFactor = 5,
            Diameter = 7,
            BurnerOpening = 8,
            RiserDiameter = 9,
            PrimaryFluidName = 10,
            PrimaryMassFlow = 11,
            ExitVelocity = 13,
            MachNumber = 14,
            FlowRegime = 15,
            Fraction = 16,
            HeatRelease = 17,
            FlameLength = 18,
            APIFlameLength = 19,
            Noise = 20,
            StackBackPressure = 21,
            StackTotalBackPressure = 22,
            StatusRow = 23
        }

        /// <summary>
        /// Shared by two grids. HPMass to HeatRelease index the rows of flxVarSelect (11 rows, 0 to
        /// 10), while RowVarName, RowUnit and FirstRow index flxResults, so members share values,
        /// e.g. RowVarName and HPMass are both 1. FirstRow 3 matches the three fixed rows of
        /// flxResults, so data starts right under the heading, variable name and unit rows.
        /// </summary>
        private enum DynamicResultRow
        {
            RowHeading = 0,
            HPMass = 1,
            LPMass = 2,
            Temp = 3,
            MoleWeight = 4,
            LHV = 5,
            Velocity = 6,
            Mach = 7,
            FFactor = 8,
            VolumeFlow = 9,
            HeatRelease = 10,
            RowVarName = 1,
            RowUnit = 2,
            FirstRow = 3
        }

        /// <summary>
        /// In flxVarSelect, ColVariable and ColSelect are the label and tick-box columns. In
        /// flxResults, ColVariable is the time column and ColFirstTip is where tip columns begin,
        /// so ColSelect and ColFirstTip both equal 1.
        /// </summary>
        private enum ETipColumn
        {
            ColVariable = 0,
            ColSelect = 1,
            ColFirstTip = 1
        }

        /// <summary>
        /// The collection this form shows and edits; every summary column from 2 on and every
        /// dynamic result column is filled by enumerating it.
        /// </summary>
        private fswTips _tipColln;
        /// <summary>
        /// True while UpdateData or UpdateResults run, so rbTable_CheckedChanged ignores the
        /// radio-button changes those methods make themselves.
        /// </summary>
        private bool _inupdate = false;

        /// <summary>
        /// Keeps the collection for all later refreshes. The help keyword set here is the summary
        /// topic; UpdateData and UpdateResults switch it whenever the dynamics tab is the one
        /// showing.
        /// </summary>
        public viewTips(fswTips PointColl)
        {
            InitializeComponent();
            _tipColln = PointColl;
            hlpFile.HelpNamespace = fswFlaresim.HelpFile;
            hlpFile.SetHelpNavigator(this, HelpNavigator.TopicId);
            hlpFile.SetHelpKeyword(this, "1313");
        }

        #region EVENTS
        /// <summary>
        /// Layout comes before values. InitialiseTips sets the column count that UpdateData_Summary
        /// and UpdateStatus write into, and InitialiseDynamics writes the labels that
        /// UpdateResults_Dynamics compares against. Only the selected tab receives values here; the
        /// other is filled when its tab is chosen.
        /// </summary>
        private void viewTips_Load(object sender, EventArgs e)
        {
            InitialiseTips();
            InitialiseDynamics();
            UpdateReferences();
            UpdateData();
            UpdateResults();
            UpdateStatus();
        }

        #region SUMMARY

        /// <summary>
        /// Lets the collection build the summary rows, sizes rows and columns, and then creates one
        /// editable column per tip after the label and unit columns.
        /// </summary>
        private void InitialiseTips()
        {
            _tipColln.InitialiseSummary(flxTips);
            grids.UpdateRowSize(flxTips);
            grids.UpdateColSize(flxTips);
            UpdateColumns(_tipColln.Count());
        }

        /// <summary>
        /// Keeps selection off the label column and off rows 0, 6 and 12, which carry no TipRows
        /// entry. A range touching any of them is refused as a whole, so a drag from row 5 to row 7
        /// is cancelled.
        /// </summary>
        private void flxTips_BeforeSelChange(Object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.ContainsCol(0)) { e.Cancel = true; }
            if (e.NewRange.ContainsRow(0) || e.NewRange.ContainsRow(6) || e.NewRange.ContainsRow(12)) { e.Cancel = true; }
        }

        /// <summary>
        /// Runs before a cell editor opens. It loads that column's ComboList with the choices that
        /// fit the row, or cancels the edit; an empty ComboList leaves a plain text editor.
        /// </summary>
        private void flxTips_BeforeEdit(Object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // set available units on the combolist
            if (e.Col == 1)
            {
                // In the unit column the list offers the units of the row's quantity. FFactor,
                // MachNumber and Fraction stay editable with an empty list. The FlowRegime row
                // displays volume flow, so it gets volume flow units.
                switch (e.Row)
                {
                    case (int)TipRows.FFactor:
                    case (int)TipRows.MachNumber:
                    case (int)TipRows.Fraction:
                        {
                            flxTips.Cols[1].ComboList = "";
                            break;
                        }
                    case (int)TipRows.Diameter:
                    case (int)TipRows.RiserDiameter:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.SmallLength.FlexGridText;
                            break;
                        }
                    case (int)TipRows.BurnerOpening:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                            break;
                        }
                    case (int)TipRows.PrimaryMassFlow:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.MassFlow.FlexGridText;
                            break;
                        }
                    case (int)TipRows.ExitVelocity:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText;
                            break;
                        }
                    case (int)TipRows.FlowRegime:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.VolumeFlow.FlexGridText;
                            break;
                        }
                    case (int)TipRows.HeatRelease:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.Power.FlexGridText;
                            break;
                        }
                    case (int)TipRows.FlameLength:
                    case (int)TipRows.APIFlameLength:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText;
                            break;
                        }
                    case (int)TipRows.Noise:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.Noise.FlexGridText;
                            break;
                        }
                    case (int)TipRows.StackBackPressure:
                    case (int)TipRows.StackTotalBackPressure:
                        {
                            flxTips.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
                            break;
                        }
                    // Choice rows, the status row and any row not listed above cannot have their
                    // unit cell edited.
                    default:
                        {
                            flxTips.Cols[1].ComboList = "";
                            e.Cancel = true;
                            break;
                        }
                }
            }
            // set combo box options for the tips
            else if (e.Col > 1)
            {
                // The tip is found by the name UpdateData_Summary wrote into row 0 of this column,
                // so that header must stay equal to the tip's Name.
                fswTip Tip = _tipColln.GetTipName(flxTips[0, e.Col].ToString());

                switch (e.Row)
                {
                    // TipType, SealType, OnStack and PrimaryFluidName offer the choice list held
                    // by the tip's own string property.
                    case (int)TipRows.TipType:
                        {
                            flxTips.Cols[e.Col].ComboList = Tip.TipTypeString.ChoiceText;
                            break;
                        }
                    case (int)TipRows.SealType:
                        {
                            flxTips.Cols[e.Col].ComboList = Tip.SealTypeString.ChoiceText;
                            break;
                        }
                    case (int)TipRows.OnStack:
                        {
                            flxTips.Cols[e.Col].ComboList = Tip.OnStackString.ChoiceText;
                            break;
                        }
                    // The method list is offered only when the tip's radiation method takes an
                    // external F factor; otherwise the edit is cancelled. If no tip matches the
                    // header, the full list is offered.
                    case (int)TipRows.FFactorMethod:
                        {
                            if (Tip != null)
                            {
                                if (Tip.RadiationMethodInfo.ExternalFFactor) // only applies for these methods
                                {
                                    flxTips.Cols[e.Col].ComboList = fswFlaresim.FFactorMethodsText;
                                }
                                else
                                {
                                    flxTips.Cols[e.Col].ComboList = "";
                                    e.Cancel = true;
                                }
                            }
                            else
                            {
                                flxTips.Cols[e.Col].ComboList = fswFlaresim.FFactorMethodsText;
                            }
                            break;
                        }
                    case (int)TipRows.PrimaryFluidName:
                        {
                            flxTips.Cols[e.Col].ComboList = Tip.PrimaryFluidString.ChoiceText;
                            break;
                        }
                    // Numeric inputs are typed as free text and are validated in
                    // flxTips_AfterEdit.
                    case (int)TipRows.FFactor:
                    case (int)TipRows.Diameter:
                    case (int)TipRows.BurnerOpening:
                    case (int)TipRows.RiserDiameter:
                    case (int)TipRows.PrimaryMassFlow:
                        {
                            flxTips.Cols[e.Col].ComboList = "";
                            break;
                        }
                    // Calculated rows, from exit velocity onward, and the status row are read-only
                    // in tip columns.
                    default:
                        {
                            flxTips.Cols[e.Col].ComboList = "";
                            e.Cancel = true;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// After an edit, either redisplays a whole row in a newly chosen unit (column 1) or stores
        /// the typed value in the tip of that column (column 2 on). Any exception is rethrown
        /// wrapped in fsexFlaresimException, prefixed with this method's name.
        /// </summary>
        private void flxTips_AfterEdit(Object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // Recorded before anything else, so LastFocus is set even if the update below
                // throws.
                fswFlaresim.LastFocus = flxTips;

                // update column 1 with units
                if (e.Col == 1)
                {
                    // Tip columns start at 2, so i is raised before each use: the first tip writes
                    // column 2 and the third writes column 4, matching the layout from
                    // UpdateColumns.
                    int i = 1;

                    // Only the display changes here: each tip's value is reformatted in the unit
                    // now shown in column 1, and the stored value is untouched. UpdateData_Summary
                    // and UpdateResults_Summary write the interface unit symbol back into column
                    // 1, so the chosen unit lasts only until the next refresh.
                    switch (e.Row)
                    {
                        case (int)TipRows.FFactor:
                            {
                                // Only tips whose F factor method is "User Specified" show a value
                                // in this row; the others are blanked, as in UpdateData_Summary.
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    if (Tip.FFactorMethodString.Value == "User Specified")
                                    {
                                        flxTips[(int)TipRows.FFactor, i] = Tip.FFactorUser.GetValueWithFormat(flxTips[(int)TipRows.FFactor, 1].ToString(),"sigfig");
                                    }
                                    else
                                    {
                                        flxTips[(int)TipRows.FFactor, i] = "";
                                    }
                                }
                                break;
                            }
                        case (int)TipRows.Diameter:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.Diameter, i] = Tip.Diameter.GetValueWithFormat(flxTips[(int)TipRows.Diameter, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.BurnerOpening:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.BurnerOpening, i] = Tip.BurnerOpening.GetValueWithFormat(flxTips[(int)TipRows.BurnerOpening, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.RiserDiameter:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.RiserDiameter, i] = Tip.RiserDiameter.GetValueWithFormat(flxTips[(int)TipRows.RiserDiameter, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.PrimaryMassFlow:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.PrimaryMassFlow, i] = Tip.PrimaryMassFlow.GetValueWithFormat(flxTips[(int)TipRows.PrimaryMassFlow, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.ExitVelocity:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.ExitVelocity, i] = Tip.ExitVelocity.GetValueWithFormat(flxTips[(int)TipRows.ExitVelocity, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.MachNumber:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.MachNumber, i] = Tip.MachNumber.GetValueWithFormat(flxTips[(int)TipRows.MachNumber, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        // The FlowRegime row holds the tip's VolumeFlow, and the Fraction row
                        // below holds the tip's FFactor; the FFactor row above shows FFactorUser.
                        case (int)TipRows.FlowRegime:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.FlowRegime, i] = Tip.VolumeFlow.GetValueWithFormat(flxTips[(int)TipRows.FlowRegime, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.Fraction:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.Fraction, i] = Tip.FFactor.GetValueWithFormat(flxTips[(int)TipRows.Fraction, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.HeatRelease:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.HeatRelease, i] = Tip.HeatRelease.GetValueWithFormat(flxTips[(int)TipRows.HeatRelease, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.FlameLength:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.FlameLength, i] = Tip.FlameLength.GetValueWithFormat(flxTips[(int)TipRows.FlameLength, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.APIFlameLength:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.APIFlameLength, i] = Tip.APIFlameLength.GetValueWithFormat(flxTips[(int)TipRows.APIFlameLength, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.Noise:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.Noise, i] = Tip.Noise.GetValueWithFormat(flxTips[(int)TipRows.Noise, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.StackBackPressure:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.StackBackPressure, i] = Tip.StackBackPressure.GetValueWithFormat(flxTips[(int)TipRows.StackBackPressure, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                        case (int)TipRows.StackTotalBackPressure:
                            {
                                foreach (fswTip Tip in _tipColln)
                                {
                                    i += 1;
                                    flxTips[(int)TipRows.StackTotalBackPressure, i] = Tip.StackTotalBackPressure.GetValueWithFormat(flxTips[(int)TipRows.StackTotalBackPressure, 1].ToString(),"sigfig");
                                }
                                break;
                            }
                    }
                }
                // update input values to each tip
                else if (e.Col >= 2)
                {
                    // For an input cell, the row 0 header locates the tip; if no tip has that
                    // name, nothing is stored and no view is updated.
                    fswTip Tip = _tipColln.GetTipName(flxTips[0, e.Col].ToString());
                    if (Tip != null)
                    {
                        switch (e.Row)
                        {
                            // Choice rows pass the cell text to ValidateString. OnStack and
                            // PrimaryFluidName pass true as a second argument, which TipType and
                            // SealType do not.
                            case (int)TipRows.TipType:
                                {
                                    Tip.TipTypeString.ValidateString(flxTips[(int)TipRows.TipType, e.Col].ToString());
                                    break;
                                }
                            case (int)TipRows.SealType:
                                {
                                    Tip.SealTypeString.ValidateString(flxTips[(int)TipRows.SealType, e.Col].ToString());
                                    break;
                                }
                            case (int)TipRows.OnStack:
                                {
                                    Tip.OnStackString.ValidateString(flxTips[(int)TipRows.OnStack, e.Col].ToString(),true );
                                    break;
                                }
                            case (int)TipRows.FFactorMethod:
                                {
                                    // When the tip's radiation method takes no external F factor,
                                    // the cell is set back to the tip's current method instead of
                                    // storing the edit.
                                    if (Tip.RadiationMethodInfo.ExternalFFactor)
                                    {
                                        Tip.FFactorMethodString.ValidateString(flxTips[(int)TipRows.FFactorMethod, e.Col].ToString());
                                    }
                                    else
                                    {
                                        flxTips[(int)TipRows.FFactorMethod, e.Col] = Tip.FFactorMethodString;
                                    }
                                    break;
                                }
                            case (int)TipRows.FFactor:
                                {
                                    // A typed F factor is stored only for "User Specified" tips;
                                    // for the others the cell is cleared.
                                    if (Tip.FFactorMethodString.Value == "User Specified")
                                    {
                                        Tip.FFactorUser.ValidateUnitValue(flxTips[(int)TipRows.FFactor, e.Col].ToString(), flxTips[(int)TipRows.FFactor, 1].ToString());
                                        grids.UpdateValue(flxTips, (int)TipRows.FFactor, e.Col, Tip.FFactorUser,flxTips[(int)TipRows.FFactor,1].ToString(),"sigfig");
                                    }
                                    else
                                    {
                                        flxTips[(int)TipRows.FFactor, e.Col] = "";
                                    }
                                    break;
                                }
                            // Each numeric input is validated together with the unit text in
                            // column 1. grids.UpdateValue then rewrites the cell from what the tip
                            // now holds, formatted to significant figures in that unit, rather
                            // than leaving the typed text.
                            case (int)TipRows.Diameter:
                                {
                                    Tip.Diameter.ValidateUnitValue(flxTips[(int)TipRows.Diameter, e.Col].ToString(), flxTips[(int)TipRows.Diameter, 1].ToString());
                                    grids.UpdateValue(flxTips, (int)TipRows.Diameter, e.Col, Tip.Diameter, flxTips[(int)TipRows.Diameter, 1].ToString(),"sigfig");
                                    break;
                                }
                            case (int)TipRows.BurnerOpening:
                                {
                                    Tip.BurnerOpening.ValidateUnitValue(flxTips[(int)TipRows.BurnerOpening, e.Col].ToString(), flxTips[(int)TipRows.BurnerOpening, 1].ToString());
                                    grids.UpdateValue(flxTips, (int)TipRows.BurnerOpening, e.Col, Tip.BurnerOpening, flxTips[(int)TipRows.BurnerOpening, 1].ToString(),"sigfig");
                                    break;
                                }
                            case (int)TipRows.RiserDiameter:
                                {
                                    Tip.RiserDiameter.ValidateUnitValue(flxTips[(int)TipRows.RiserDiameter, e.Col].ToString(), flxTips[(int)TipRows.RiserDiameter, 1].ToString());
                                    grids.UpdateValue(flxTips, (int)TipRows.RiserDiameter, e.Col, Tip.RiserDiameter, flxTips[(int)TipRows.RiserDiameter, 1].ToString(),"sigfig");
                                    break;
                                }
                            case (int)TipRows.PrimaryFluidName:
                                {
                                    Tip.PrimaryFluidString.ValidateString(flxTips[(int)TipRows.PrimaryFluidName, e.Col].ToString(),true);
                                    break;
                                }
                            case (int)TipRows.PrimaryMassFlow:
                                {
                                    Tip.PrimaryMassFlow.ValidateUnitValue(flxTips[(int)TipRows.PrimaryMassFlow, e.Col].ToString(), flxTips[(int)TipRows.PrimaryMassFlow, 1].ToString());
                                    grids.UpdateValue(flxTips, (int)TipRows.PrimaryMassFlow, e.Col, Tip.PrimaryMassFlow, flxTips[(int)TipRows.PrimaryMassFlow, 1].ToString(),"sigfig");
                                    break;
                                }
                        }
                        // update all associated views
                        Tip.UpdateView(_tipColln, globals.fswUpdateViewEnum.uvData);
                        Tip.UpdateView(_tipColln, globals.fswUpdateViewEnum.uvStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("flxTips_AfterEdit:",ex);
            }
        }

        /// <summary>
        /// Sets the column count to the number of tips plus the label and unit columns. For
        /// example, 3 tips give 5 columns, with tips in columns 2, 3 and 4, each 100 scaled by
        /// grids.ColSizeRatio wide and editable. Columns 0 and 1 are not touched here.
        /// </summary>
        public void UpdateColumns(int NoCols)
        {
            //Set columns up
            flxTips.Cols.Count = NoCols + 2;
            for (int i = 2; i < NoCols + 2; i++)
            {
                flxTips.Cols[i].Width = (int)(100 * grids.ColSizeRatio);
                flxTips.Cols[i].AllowEditing = true;
            }
        }

        /// <summary>
        /// Writes the input rows only. Unit cells are written first because each value below is
        /// formatted with the unit text read back from column 1.
        /// </summary>
        public void UpdateData_Summary()
        {
            //Update units
            flxTips[(int)TipRows.TipType, 1] = "";
            flxTips[(int)TipRows.SealType, 1] = "";
            flxTips[(int)TipRows.OnStack, 1] = "";
            flxTips[(int)TipRows.FFactorMethod, 1] = "";
            flxTips[(int)TipRows.FFactor, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.Diameter, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.BurnerOpening, 1] = fswFlaresim.UnitMgr.Percent.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.RiserDiameter, 1] = fswFlaresim.UnitMgr.SmallLength.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.PrimaryFluidName, 1] = "";
            flxTips[(int)TipRows.PrimaryMassFlow, 1] = fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol;

            // Update data
            int i = 1;

            // Every tip in the collection gets a column in enumeration order, active or not, and
            // its name goes into row 0, where later edits look it up.
            foreach (fswTip Tip in _tipColln)
            {
                i += 1;
                flxTips[0, i] = Tip.Name;
                grids.UpdateString(flxTips, (int)TipRows.TipType, i, Tip.TipTypeString);
                grids.UpdateString(flxTips, (int)TipRows.SealType, i, Tip.SealTypeString);
                grids.UpdateString(flxTips, (int)TipRows.OnStack, i, Tip.OnStackString);
                grids.UpdateString(flxTips, (int)TipRows.FFactorMethod, i, Tip.FFactorMethodString);
                if (Tip.FFactorMethodString.Value == "User Specified") 
                { 
                    grids.UpdateValue(flxTips, (int)TipRows.FFactor, i, Tip.FFactorUser, flxTips[(int)TipRows.FFactor, 1].ToString(),"sigfig"); 
                }
                else { flxTips[(int)TipRows.FFactor, i] = ""; }
                grids.UpdateValue(flxTips, (int)TipRows.Diameter, i, Tip.Diameter, flxTips[(int)TipRows.Diameter, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.BurnerOpening, i, Tip.BurnerOpening, flxTips[(int)TipRows.BurnerOpening, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.RiserDiameter, i, Tip.RiserDiameter, flxTips[(int)TipRows.RiserDiameter, 1].ToString(),"sigfig");
                grids.UpdateString(flxTips, (int)TipRows.PrimaryFluidName, i, Tip.PrimaryFluidString);
                grids.UpdateValue(flxTips, (int)TipRows.PrimaryMassFlow, i, Tip.PrimaryMassFlow, flxTips[(int)TipRows.PrimaryMassFlow, 1].ToString(),"sigfig");
            }
        }

        /// <summary>
        /// Fills the calculated rows using the same column order as UpdateData_Summary, again
        /// writing units first because formatting reads them from column 1. FFactor is refreshed
        /// for user-specified tips but, unlike in UpdateData_Summary, not cleared for the others.
        /// </summary>
        public void UpdateResults_Summary()
        {
            //Update units
            flxTips[(int)TipRows.ExitVelocity, 1] = fswFlaresim.UnitMgr.Velocity.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.MachNumber, 1] = fswFlaresim.UnitMgr.UnitLess.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.FlowRegime, 1] = fswFlaresim.UnitMgr.VolumeFlow.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.Fraction, 1] = fswFlaresim.UnitMgr.Fraction.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.HeatRelease, 1] = fswFlaresim.UnitMgr.Power.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.FlameLength, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.APIFlameLength, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.Noise, 1] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.StackBackPressure, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;
            flxTips[(int)TipRows.StackTotalBackPressure, 1] = fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol;

            int i = 1;

            // Update data
            foreach (fswTip Tip in _tipColln)
            {
                i += 1;
                if (Tip.FFactorMethodString.Value == "User Specified") 
                { 
                    grids.UpdateValue(flxTips, (int)TipRows.FFactor, i, Tip.FFactorUser, flxTips[(int)TipRows.FFactor, 1].ToString(),"sigfig"); 
                }
                grids.UpdateValue(flxTips, (int)TipRows.ExitVelocity, i, Tip.ExitVelocity, flxTips[(int)TipRows.ExitVelocity, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.MachNumber, i, Tip.MachNumber, flxTips[(int)TipRows.MachNumber, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.FlowRegime, i, Tip.VolumeFlow, flxTips[(int)TipRows.FlowRegime, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.Fraction, i, Tip.FFactor, flxTips[(int)TipRows.Fraction, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.HeatRelease, i, Tip.HeatRelease, flxTips[(int)TipRows.HeatRelease, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.FlameLength, i, Tip.FlameLength, flxTips[(int)TipRows.FlameLength, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.APIFlameLength, i, Tip.APIFlameLength, flxTips[(int)TipRows.APIFlameLength, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.Noise, i, Tip.Noise, flxTips[(int)TipRows.Noise, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.StackBackPressure, i, Tip.StackBackPressure, flxTips[(int)TipRows.StackBackPressure, 1].ToString(),"sigfig");
                grids.UpdateValue(flxTips, (int)TipRows.StackTotalBackPressure, i, Tip.StackTotalBackPressure, flxTips[(int)TipRows.StackTotalBackPressure, 1].ToString(),"sigfig");
            }
        }

        #endregion

        /// <summary>
        /// Saves the whole summary grid including fixed cells. The format follows the file name
        /// ending: .xls gives Excel, .csv gives comma-separated text, and any other ending gives
        /// tab-separated text. The ending test is case-sensitive, so "A.XLS" is written as
        /// tab-separated text.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog filechooser = new SaveFileDialog();

            filechooser.InitialDirectory = fswFlaresim.UserFolderPath;
            filechooser.Filter = "Excel (*.xls)|*.xls|Comma Separated (*.csv)|*.csv|Text (*.txt)|*.txt";
            filechooser.OverwritePrompt = true;

            if (filechooser.ShowDialog(this) == DialogResult.OK)
            {
                string Filename = filechooser.FileName;
                if (Filename.EndsWith(".xls"))
                {
                    flxTips.SaveGrid(Filename, C1.Win.C1FlexGrid.FileFormatEnum.Excel, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                }
                else if (Filename.EndsWith(".csv"))
                {
                    flxTips.SaveGrid(Filename, C1.Win.C1FlexGrid.FileFormatEnum.TextComma, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                }
                else
                {
                    flxTips.SaveGrid(Filename, C1.Win.C1FlexGrid.FileFormatEnum.TextTab, C1.Win.C1FlexGrid.FileFlags.IncludeFixedCells);
                }
            }
        }

        #endregion

        #region DYNAMICS

        /// <summary>
        /// Writes the selector labels. These same texts are stored into DynamicResultVar by
        /// flxVarSelect_AfterEdit and compared with it in UpdateResults_Dynamics, so a label must
        /// equal the collection's value for its tick to show. UpdateResultsTable also tests for the
        /// leading "HP ".
        /// </summary>
        private void InitialiseDynamics()
        {
            grids.UpdateSize(flxVarSelect, false);

            flxVarSelect.Rows[(int)DynamicResultRow.RowHeading].Style = grids.HeaderStyle;
            flxVarSelect[(int)DynamicResultRow.RowHeading, (int)ETipColumn.ColVariable] = "Variable";
            flxVarSelect[(int)DynamicResultRow.RowHeading, (int)ETipColumn.ColSelect] = "Select";
            flxVarSelect[(int)DynamicResultRow.HPMass, (int)ETipColumn.ColVariable] = "HP Mass Flow";
            flxVarSelect[(int)DynamicResultRow.LPMass, (int)ETipColumn.ColVariable] = "LP Mass Flow";
            flxVarSelect[(int)DynamicResultRow.Temp, (int)ETipColumn.ColVariable] = "Temperature";
            flxVarSelect[(int)DynamicResultRow.MoleWeight, (int)ETipColumn.ColVariable] = "Mole Weight";
            flxVarSelect[(int)DynamicResultRow.LHV, (int)ETipColumn.ColVariable] = "Lower Heating Value";
            flxVarSelect[(int)DynamicResultRow.Velocity, (int)ETipColumn.ColVariable] = "Velocity";
            flxVarSelect[(int)DynamicResultRow.Mach, (int)ETipColumn.ColVariable] = "Mach Number";
            flxVarSelect[(int)DynamicResultRow.FFactor, (int)ETipColumn.ColVariable] = "Calc. F Factor";
            flxVarSelect[(int)DynamicResultRow.VolumeFlow, (int)ETipColumn.ColVariable] = "Volume Flow";
            flxVarSelect[(int)DynamicResultRow.HeatRelease, (int)ETipColumn.ColVariable] = "Heat Release";

        }

        /// <summary>
        /// Only the Select column can be selected; the test looks only at the range's c1 column.
        /// </summary>
        private void flxVarSelect_BeforeSelChange(Object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            if (e.NewRange.c1 != (int)ETipColumn.ColSelect) { e.Cancel = true; }
        }

        private void flxVarSelect_BeforeEdit(Object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col != (int)ETipColumn.ColSelect) { e.Cancel = true; }
        }

        /// <summary>
        /// Ticking a box in the Select column makes that row's label the collection's
        /// DynamicResultVar; clearing a tick stores nothing. The cell is cast to bool, and those
        /// values are written by UpdateResults_Dynamics. The heading row and other columns are
        /// ignored.
        /// </summary>
        private void flxVarSelect_AfterEdit(Object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col != (int)ETipColumn.ColSelect || e.Row == (int)DynamicResultRow.RowHeading)
            {
                e.Cancel = true;
            }
            else
            {
                if ((bool)flxVarSelect[e.Row, (int)ETipColumn.ColSelect])
                {
                    _tipColln.DynamicResultVar.ValidateString(flxVarSelect[e.Row, (int)ETipColumn.ColVariable].ToString());
                }
            }
        }

        /// <summary>
        /// Copies the collection's output settings into the controls, then shows the table, the
        /// chart or neither.
        /// </summary>
        private void UpdateResults_Dynamics()
        {
            // These assignments fire rbTable_CheckedChanged; callers run this under _inupdate so
            // the handler does not write the values back.
            rbTable.Checked = !_tipColln.DynamicOutputPlot.Value;
            rbPlot.Checked = _tipColln.DynamicOutputPlot.Value;

            // update radio button options
            flxVarSelect.Rows[(int)DynamicResultRow.HPMass][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.HPMass][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.LPMass][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.LPMass][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.Temp][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.Temp][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.MoleWeight][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.MoleWeight][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.LHV][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.LHV][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.Velocity][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.Velocity][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.Mach][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.Mach][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.FFactor][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.FFactor][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.VolumeFlow][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.VolumeFlow][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);
            flxVarSelect.Rows[(int)DynamicResultRow.HeatRelease][(int)ETipColumn.ColSelect] = (flxVarSelect.Rows[(int)DynamicResultRow.HeatRelease][(int)ETipColumn.ColVariable].ToString() == _tipColln.DynamicResultVar.Value);

            // update results based on whether there are results
            if (_tipColln.GetCase().CalcOptions.DynamicsCalcs.Value == false || _tipColln.ResultsOK() != true)
            {
                flxResults.Visible = false;
                ch2Chart.Visible = false;
            }
            else if (_tipColln.DynamicOutputPlot.Value == false)
            {
                flxResults.Visible = true;
                ch2Chart.Visible = false;
                UpdateResultsTable();
            }
            else
            {
                flxResults.Visible = false;
                // The chart stays hidden if CreatePlot returns false.
                ch2Chart.Visible = _tipColln.CreatePlot(ch2Chart) == true;
            }
        }

        /// <summary>
        /// Rebuilds flxResults: column 0 holds time, then one column per active tip holds the
        /// selected variable at each time step.
        /// </summary>
        private void UpdateResultsTable()
        {
            flxResults.Cols.DefaultSize = (int)(110 * grids.ColSizeRatio);
            grids.UpdateRowSize(flxResults);
            // Leaves three header rows plus TimeSteps + 1 data rows, so 10 time steps give 14 rows
            // with data in rows 3 to 13. There is one column for time plus one per active tip, so
            // 2 active tips give 3 columns.
            flxResults.Rows.Count = (int)DynamicResultRow.FirstRow + 1 + _tipColln.GetCase().CalcOptions.TimeSteps.Value;
            flxResults.Cols.Count = (int)ETipColumn.ColFirstTip + _tipColln.ActiveTipCount;

            // Header rows 0 to 2 get the centred header style, and all data rows are left-aligned.
            flxResults.Rows[(int)DynamicResultRow.RowHeading].Style = grids.CentredHeaderStyle;
            flxResults.Rows[(int)DynamicResultRow.RowVarName].Style = grids.CentredHeaderStyle;
            flxResults.Rows[(int)DynamicResultRow.RowUnit].Style = grids.CentredHeaderStyle;
            for (int iRow = (int)DynamicResultRow.FirstRow; iRow < flxResults.Rows.Count; iRow++)
            {
                flxResults.Rows[iRow].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            }

            // update row and column headings
            flxResults[(int)DynamicResultRow.RowVarName, (int)ETipColumn.ColVariable] = "Time";
            flxResults[(int)DynamicResultRow.RowUnit, (int)ETipColumn.ColVariable] = fswFlaresim.UnitMgr.Time.InterfaceUnit.Symbol;

            // iNewCol starts at the time column. The time block runs only while iNewCol still
            // equals ColVariable, so time is written once, from an active tip with a non-null
            // DynResTime, and iNewCol then moves past it.
            int iNewRow = (int)DynamicResultRow.FirstRow;
            int iNewCol = (int)ETipColumn.ColVariable;

            foreach (fswTip Tip in _tipColln)
            {

                if (Tip.IsActiveForCalc)
                {
                    // update time information for the first column
                    if (iNewCol == (int)ETipColumn.ColVariable)
                    {
                        // Time values go down column 0 from FirstRow, one row per step of this
                        // tip's DynNumTimeSteps.
                        dnumResultArray resTime = Tip.DynResTime;
                        if (resTime != null)
                        {
                            resTime.SetInterfaceUnit();
                            for (int i = 0; i < Tip.DynNumTimeSteps; i++)
                            {
                                flxResults[iNewRow, (int)ETipColumn.ColVariable] = resTime[i];
                                iNewRow = iNewRow + 1;
                            }
                            iNewCol = iNewCol + 1;
                        }
                    }
                    // update this result
                    flxResults[(int)DynamicResultRow.RowHeading, iNewCol] = Tip.Name;
                    // The variable name row drops a leading "HP " for tips whose type is not
                    // "Combined HP/LP", so "HP Mass Flow" becomes "Mass Flow" after Substring(3)
                    // removes three characters. The full name is still used to fetch the results.
                    string VarName = _tipColln.DynamicResultVar.Value;
                    if (VarName.StartsWith("HP ") && Tip.TipTypeString.Value != "Combined HP/LP")
                    {
                        VarName = VarName.Substring(3);
                    }
                    flxResults[(int)DynamicResultRow.RowVarName, iNewCol] = VarName;

                    // A tip with results fills its column from FirstRow in the result's interface
                    // unit. A tip whose results are null or empty keeps its name heading but gets
                    // a blank unit and blank data cells. Either way iNewCol advances, so every
                    // active tip keeps its own column.
                    dnumResultArray resArr = Tip.GetResults(_tipColln.DynamicResultVar.Value);
                    if (resArr != null && resArr.IsEmpty == false )
                    {
                        resArr.SetInterfaceUnit();

                        flxResults[(int)DynamicResultRow.RowUnit, iNewCol] = resArr.Quantity.InterfaceUnit.Symbol;
                        
                        iNewRow = (int)DynamicResultRow.FirstRow;
                        for (int i = 0; i < Tip.DynNumTimeSteps; i++)
                        {
                            flxResults[iNewRow, iNewCol] = resArr.GetInterfaceValue(i, "sigfig");
                            iNewRow = iNewRow + 1;
                        }
                        iNewCol = iNewCol + 1;
                    }
                    // blank column
                    else
                    {
                        flxResults[(int)DynamicResultRow.RowUnit, iNewCol] = "";
                        for (int i = (int)DynamicResultRow.FirstRow; i < flxResults.Rows.Count; i++)
                        {
                            flxResults[i, iNewCol] = "";
                        }
                        iNewCol = iNewCol + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Handles both radio buttons. Outside form updates, it writes
        /// DynamicOutputPlot.SpecifiedValue only when the checked button disagrees with the current
        /// value.
        /// </summary>
        private void rbTable_CheckedChanged(object sender, EventArgs e)
        {
            if (_inupdate == false)
            {
                fswFlaresim.LastFocus = grpResultSelect;

                if (rbTable.Checked && _tipColln.DynamicOutputPlot.Value) { _tipColln.DynamicOutputPlot.SpecifiedValue = false; }
                if (rbPlot.Checked  && _tipColln.DynamicOutputPlot.Value == false ) { _tipColln.DynamicOutputPlot.SpecifiedValue = true; }
            }
        }


        #endregion

        #region UPDATE RESULTS

        public void UpdateReferences()
        {
        }

        /// <summary>
        /// Refreshes input values on the selected tab only and sets that tab's help keyword; the
        /// dynamics tab uses UpdateResults_Dynamics here as well as in UpdateResults. Tabs are
        /// matched by page Name, so the names tcpSummary and tcpDynamics must not change.
        /// </summary>
        public void UpdateData()
        {
            _inupdate = true;

            switch (tcTips.TabPages[tcTips.SelectedIndex].Name)
            {
                case "tcpSummary":
                    hlpFile.SetHelpKeyword(this, "1313");
                    UpdateData_Summary();
                    break;
                case "tcpDynamics":
                    hlpFile.SetHelpKeyword(this, "1324");
                    UpdateResults_Dynamics();
                    break;
            }

            _inupdate = false;
        }

        /// <summary>
        /// Same dispatch as UpdateData, but for calculated values. It runs at load and on every tab
        /// change.
        /// </summary>
        public void UpdateResults()
        {
            _inupdate = true;
            
            switch (tcTips.TabPages[tcTips.SelectedIndex].Name)
            {
                case "tcpSummary":
                    hlpFile.SetHelpKeyword(this, "1313");
                    UpdateResults_Summary();
                    break;
                case "tcpDynamics":
                    hlpFile.SetHelpKeyword(this, "1324");
                    UpdateResults_Dynamics();
                    break;
            }
            
            _inupdate = false;
        }

        /// <summary>
        /// Writes the status row for every tip in the same column order as the other summary
        /// methods, whichever tab is selected. An inactive tip shows Ignored without IsReady being
        /// consulted.
        /// </summary>
        public void UpdateStatus()
        {
            //Update status
            int i = 1;
            C1.Win.C1FlexGrid.CellRange CR;

            // Update data
            foreach (fswTip Tip in _tipColln)
            {
                i += 1;
                // A one-cell range lets the text and the style be set together.
                CR = flxTips.GetCellRange((int)TipRows.StatusRow, i, (int)TipRows.StatusRow, i);

                if (Tip.IsActive == false)
                {
                    CR.Data = globals.IgnoredText;
                    CR.Style = grids.StatusStyle("Ignored");
                }
                else if (Tip.IsReady())
                {
                    CR.Style = grids.StatusStyle("Complete");
                    CR.Data = globals.CompleteText;
                }
                else
                {
                    CR.Style = grids.StatusStyle("InComplete");
                    CR.Data = globals.InCompleteText;
                }
            }
        }

        #endregion


        /// <summary>
        /// A close by the user is cancelled and the form is hidden, so the instance keeps its state
        /// and can be shown again; any other close reason closes it. CloseReason is compared by the
        /// text of its enum name.
        /// </summary>
        private void viewTips_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.ToString() == "UserClosing")
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// UpdateData and UpdateResults fill only the selected tab, so the newly shown tab must be
        /// refreshed here.
        /// </summary>
        private void tcTips_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateData();
            UpdateResults();
        }

        /// <summary>
        /// The choice follows DynamicOutputPlot rather than which control is visible, so it saves
        /// the chart or the table even when both are hidden.
        /// </summary>
        private void btnExportDynamics_Click(object sender, EventArgs e)
        {
            if (_tipColln.DynamicOutputPlot.Value) { grids.SaveChart(ch2Chart); }
            else { grids.SaveGrid(flxResults); }
        }
    }
}
