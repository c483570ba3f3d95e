/*
 * Code behind the knockout drum form's fluid-properties grid, its composition tab and its vessel
 * options and data grids. Edits in flxProperties are validated into properties of _drumObj, and
 * the cell is then refreshed from the stored value. A change of property method makes
 * UpdateData_Fluid rebuild the grid: 9 rows for "User Specified" input, or 11 rows when
 * temperature and pressure are entered and the properties are calculated. InitialiseComposition
 * must run before UpdateThermoView, because the thermo view is placed below _compView. On the
 * vessel tab, each BeforeEdit loads the unit or choice list for the row about to be edited, and
 * each AfterEdit validates the entry and calls UpdateData_Vessel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using C1.Win.C1FlexGrid;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public partial class viewKODrum : Form
    {
        #region flexgrid events

        /// <summary>
        /// Handles a finished edit in the properties grid, where column 2 holds values and column 1
        /// holds unit symbols. Row meaning depends on the property method. In "User Specified" mode
        /// rows 2 to 6 are gas density, gas viscosity, liquid density, liquid viscosity and surface
        /// tension. Otherwise rows 2 and 3 are temperature and pressure, and rows 5 to 10 hold
        /// calculated values. Any exception is rethrown wrapped in fsexFlaresimException, with the
        /// handler name as its message.
        /// </summary>
        private void flxProperties_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Recorded before any validation, so it is already set if a validation call below
                // throws.
                fswFlaresim.LastFocus = flxProperties;

                // Value column. In calculated mode only rows 2 and 3 are written back to the drum.
                // Edits to rows 4 to 6 there are ignored, because those rows are the header and
                // calculated results.
                if (e.Col == 2)
                {
                    switch (e.Row)
                    {
                        case 1:
                            // The comparison skips the full grid rebuild when the same method text
                            // is chosen again. A rebuild changes the row count between 9 and 11,
                            // so the meaning of every row below changes with it.
                            if (_drumObj.PropertyMethod.Value != flxProperties[1, 2].ToString())
                            {
                                _drumObj.PropertyMethod.ValidateString(flxProperties[1, 2].ToString());
                                this.UpdateData_Fluid();
                            }
                            break;
                        case 2:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                // The typed value is validated together with the unit symbol shown
                                // in column 1 of the same row. UpdateValue then rewrites the cell
                                // from the stored property in that unit.
                                _drumObj.GasDensity.ValidateUnitValue(flxProperties[2, 2].ToString(), flxProperties[2, 1].ToString());
                                grids.UpdateValue(flxProperties, 2, 2, _drumObj.GasDensity, flxProperties[2, 1].ToString());
                            }
                            else
                            {
                                // In calculated mode row 2 is an input temperature rather than gas
                                // density.
                                _drumObj.Temperature.ValidateUnitValue(flxProperties[2, 2].ToString(), flxProperties[2, 1].ToString());
                                grids.UpdateValue(flxProperties, 2, 2, _drumObj.Temperature, flxProperties[2, 1].ToString());
                            }
                            break;
                        case 3:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                _drumObj.GasViscosity.ValidateUnitValue(flxProperties[3, 2].ToString(), flxProperties[3, 1].ToString());
                                grids.UpdateValue(flxProperties, 3, 2, _drumObj.GasViscosity, flxProperties[3, 1].ToString());
                            }
                            else
                            {
                                _drumObj.Pressure.ValidateUnitValue(flxProperties[3, 2].ToString(), flxProperties[3, 1].ToString());
                                grids.UpdateValue(flxProperties, 3, 2, _drumObj.Pressure, flxProperties[3, 1].ToString());
                            }
                            break;
                        case 4:
                            // Row 4 accepts input only in user-specified mode. In the 11-row
                            // layout it is the merged "Calculated Properties" header.
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                _drumObj.LiquidDensity.ValidateUnitValue(flxProperties[4, 2].ToString(), flxProperties[4, 1].ToString());
                                grids.UpdateValue(flxProperties, 4, 2, _drumObj.LiquidDensity, flxProperties[4, 1].ToString());
                            }
                            break;
                        case 5:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                _drumObj.LiquidViscosity.ValidateUnitValue(flxProperties[5, 2].ToString(), flxProperties[5, 1].ToString());
                                grids.UpdateValue(flxProperties, 5, 2, _drumObj.LiquidViscosity, flxProperties[5, 1].ToString());
                            }
                            break;
                        case 6:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                _drumObj.SurfaceTension.ValidateUnitValue(flxProperties[6, 2].ToString(), flxProperties[6, 1].ToString());
                                grids.UpdateValue(flxProperties, 6, 2, _drumObj.SurfaceTension, flxProperties[6, 1].ToString());
                            }
                            break;
                    }
                }
                // Unit column. Changing a unit validates nothing; it only redisplays the stored
                // value of that row in the newly chosen unit. Row 1 is handled exactly as in the
                // value column.
                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            if (_drumObj.PropertyMethod.Value != flxProperties[1, 1].ToString())
                            {
                                _drumObj.PropertyMethod.ValidateString(flxProperties[1, 1].ToString());
                                this.UpdateData_Fluid();
                            }
                            break;
                        case 2:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 2, 2, _drumObj.GasDensity, flxProperties[2, 1].ToString());
                            }
                            else
                            {
                                grids.UpdateValue(flxProperties, 2, 2, _drumObj.Temperature, flxProperties[2, 1].ToString());
                            }
                            break;
                        case 3:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 3, 2, _drumObj.GasViscosity, flxProperties[3, 1].ToString());
                            }
                            else
                            {
                                grids.UpdateValue(flxProperties, 3, 2, _drumObj.Pressure, flxProperties[3, 1].ToString());
                            }
                            break;
                        case 4:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 4, 2, _drumObj.LiquidDensity, flxProperties[4, 1].ToString());
                            }
                            break;
                        case 5:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 5, 2, _drumObj.LiquidViscosity, flxProperties[5, 1].ToString());
                            }
                            else
                            {
                                // In calculated mode row 5 is vapour fraction and row 6 is gas
                                // density, following the 11-row layout built in UpdateData_Fluid.
                                grids.UpdateValue(flxProperties, 5, 2, _drumObj.VapourFraction, flxProperties[5, 1].ToString());
                            }
                            break;
                        case 6:
                            if (_drumObj.PropertyMethod.Value == "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 6, 2, _drumObj.SurfaceTension, flxProperties[6, 1].ToString());
                            }
                            else
                            {
                                grids.UpdateValue(flxProperties, 6, 2, _drumObj.GasDensity, flxProperties[6, 1].ToString());
                            }
                            break;
                        // Rows 7 to 10 exist only in the 11-row calculated layout, so they are
                        // refreshed only when the method is not "User Specified".
                        case 7:
                            if (_drumObj.PropertyMethod.Value != "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 7, 2, _drumObj.GasViscosity, flxProperties[7, 1].ToString());
                            }
                            break;
                        case 8:
                            if (_drumObj.PropertyMethod.Value != "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 8, 2, _drumObj.LiquidDensity, flxProperties[8, 1].ToString());
                            }
                            break;
                        case 9:
                            if (_drumObj.PropertyMethod.Value != "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 9, 2, _drumObj.LiquidViscosity, flxProperties[9, 1].ToString());
                            }
                            break;
                        case 10:
                            if (_drumObj.PropertyMethod.Value != "User Specified")
                            {
                                grids.UpdateValue(flxProperties, 10, 2, _drumObj.SurfaceTension, flxProperties[10, 1].ToString());
                            }
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new fsexFlaresimException("flxProperties_AfterEdit:", exc);
            }
        }

        /// <summary>
        /// Update the Fluid Data tab
        /// </summary>
        private void UpdateData_Fluid()
        {
            // _inupdate stays true while the flow and property grids are rewritten below, and is
            // cleared again at the end.
            _inupdate = true;
            unitmanagermain um = fswFlaresim.UnitMgr;

            // update the unit symbols
            flxFlowData[1, 1] = um.MassFlow.InterfaceUnit.Symbol;
            flxFlowData[2, 1] = um.VolumeFlow.InterfaceUnit.Symbol;
            flxFlowData[4, 1] = um.MassFlow.InterfaceUnit.Symbol;
            flxFlowData[5, 1] = um.VolumeFlow.InterfaceUnit.Symbol;
            flxFlowData[7, 1] = um.MassFlow.InterfaceUnit.Symbol;
            flxFlowData[8, 1] = um.VolumeFlow.InterfaceUnit.Symbol;
            // Row 9 is a yes/no flag, so it has no unit symbol.
            flxFlowData[9, 1] = "";

            grids.UpdateValue(flxFlowData, 1, 2, _drumObj.GasMassFlow, flxFlowData[1, 1].ToString());
            grids.UpdateValue(flxFlowData, 2, 2, _drumObj.GasVolumeFlow, flxFlowData[2, 1].ToString());
            grids.UpdateValue(flxFlowData, 4, 2, _drumObj.LiquidMassFlow, flxFlowData[4, 1].ToString());
            grids.UpdateValue(flxFlowData, 5, 2, _drumObj.LiquidVolumeFlow, flxFlowData[5, 1].ToString());
            grids.UpdateValue(flxFlowData, 7, 2, _drumObj.PumpOutMassFlow, flxFlowData[7, 1].ToString());
            grids.UpdateValue(flxFlowData, 8, 2, _drumObj.PumpOutVolumeFlow, flxFlowData[8, 1].ToString());
            grids.UpdateYesNo(flxFlowData, 9, 2, _drumObj.IncludePumpOutFlow);

            // Flow properties as input parameters
            if (_drumObj.PropertyMethod.Value == "User Specified")
            {
                // Nine rows (0 to 8). Rows 4 to 8 are first blanked and given the calculated
                // style. This clears text left by the 11-row layout, and merging on row 4 is
                // turned off because that row held a merged header there. Rows 7 and 8 then stay
                // as empty calculated-style rows.
                flxProperties.Rows.Count = 9;
                // Row 1 shows the property method across columns 1 to 2, the range that the
                // AfterEdit handler reads from either column.
                grids.UpdateString(flxProperties, 1, 1, 1, 2, _drumObj.PropertyMethod);
                flxProperties.Rows[4].AllowMerging = false;
                CellRange cr = flxProperties.GetCellRange(4, 0, 8, 2);
                cr.Style = grids.StatusStyle("Calculated");
                cr.Data = "";
                // relabels
                flxProperties[2, 0] = "Gas Density";
                flxProperties[3, 0] = "Gas Viscosity";
                flxProperties[4, 0] = "Liquid Density";
                flxProperties[5, 0] = "Liquid Viscosity";
                flxProperties[6, 0] = "Liquid Surface Tension";
                // units symbols
                flxProperties[2, 1] = um.Density.InterfaceUnit.Symbol;
                // Only the gas density unit cell gets the calculated status colour. The other unit
                // cells keep their existing style.
                grids.SetStatusColour(flxProperties, 2, 1, globals.StatusEnum.dnsCalculated);
                flxProperties[3, 1] = um.Viscosity.InterfaceUnit.Symbol;
                flxProperties[4, 1] = um.Density.InterfaceUnit.Symbol;
                flxProperties[5, 1] = um.Viscosity.InterfaceUnit.Symbol;
                flxProperties[6, 1] = um.SurfaceTension.InterfaceUnit.Symbol;

                grids.UpdateValue(flxProperties, 2, 2, _drumObj.GasDensity, flxProperties[2, 1].ToString());
                grids.UpdateValue(flxProperties, 3, 2, _drumObj.GasViscosity, flxProperties[3, 1].ToString());
                grids.UpdateValue(flxProperties, 4, 2, _drumObj.LiquidDensity, flxProperties[4, 1].ToString());
                grids.UpdateValue(flxProperties, 5, 2, _drumObj.LiquidViscosity, flxProperties[5, 1].ToString());
                grids.UpdateValue(flxProperties, 6, 2, _drumObj.SurfaceTension, flxProperties[6, 1].ToString());
            }
            // Flow properties as calculated results
            else
            {
                // Eleven rows (0 to 10): rows 2 and 3 are the temperature and pressure inputs, row
                // 4 is a merged header, and rows 5 to 10 are calculated results.
                flxProperties.Rows.Count = 11;
                grids.UpdateString(flxProperties, 1, 1, 1, 2, _drumObj.PropertyMethod);
                // relabels
                flxProperties[2, 0] = "Temperature";
                flxProperties[3, 0] = "Pressure";
                // units symbols
                flxProperties[2, 1] = um.Temperature.InterfaceUnit.Symbol;
                flxProperties[3, 1] = um.Pressure.InterfaceUnit.Symbol;

                grids.UpdateValue(flxProperties, 2, 2, _drumObj.Temperature, flxProperties[2, 1].ToString());
                grids.UpdateValue(flxProperties, 3, 2, _drumObj.Pressure, flxProperties[3, 1].ToString());

                // Merging is switched on so that the header text in row 4 spans columns 0 to 2.
                flxProperties.Rows[4].AllowMerging = true;
                CellRange cr = flxProperties.GetCellRange(4, 0, 4, 2);
                cr.Data = "Calculated Properties";
                cr.Style = grids.HeaderStyle;
                flxProperties[5, 0] = "Vapour Fraction";
                flxProperties[6, 0] = "Gas Density";
                flxProperties[7, 0] = "Gas Viscosity";
                flxProperties[8, 0] = "Liquid Density";
                flxProperties[9, 0] = "Liquid Viscosity";
                flxProperties[10, 0] = "Liquid Surface Tension";

                flxProperties[5, 1] = um.Fraction.InterfaceUnit.Symbol;
                flxProperties[6, 1] = um.Density.InterfaceUnit.Symbol;
                flxProperties[7, 1] = um.Viscosity.InterfaceUnit.Symbol;
                flxProperties[8, 1] = um.Density.InterfaceUnit.Symbol;
                flxProperties[9, 1] = um.Viscosity.InterfaceUnit.Symbol;
                flxProperties[10, 1] = um.SurfaceTension.InterfaceUnit.Symbol;

                grids.UpdateValue(flxProperties, 5, 2, _drumObj.VapourFraction, flxProperties[5, 1].ToString());
                grids.UpdateValue(flxProperties, 6, 2, _drumObj.GasDensity, flxProperties[6, 1].ToString());
                grids.UpdateValue(flxProperties, 7, 2, _drumObj.GasViscosity, flxProperties[7, 1].ToString());
                grids.UpdateValue(flxProperties, 8, 2, _drumObj.LiquidDensity, flxProperties[8, 1].ToString());
                grids.UpdateValue(flxProperties, 9, 2, _drumObj.LiquidViscosity, flxProperties[9, 1].ToString());
                grids.UpdateValue(flxProperties, 10, 2, _drumObj.SurfaceTension, flxProperties[10, 1].ToString());
            }

            // The recalculate button uses the completion colour when ResultsOK reports valid
            // results, and the table header colour otherwise.
            if (_drumObj.ResultsOK())
            {
                btnRecalc2.BackColor = globals.CompleteBackColour;
            }
            else
            {
                btnRecalc2.BackColor = globals.TableHeaderBackColour;
            }

            _inupdate = false;
        }

        #endregion

        #region Initialisation and update of pages

        /// <summary>
        /// This gets called when changing from user-specified to calculated physical properties, or vice versa, or when loading the data
        /// </summary>
        public void UpdateThermoView()
        {
            // Any existing thermo view is removed first, so at most one is ever attached to the
            // tab. In "User Specified" mode the tab is left with none.
            if (_drumThermoView != null)
            {
                tcpComp.Controls.Remove(_drumThermoView);
                _drumThermoView = null;
            }
            if (_drumObj.PropertyMethod.Value != "User Specified")
            {
                _drumThermoView = _drumObj.ThermoObject.ViewDrumData();
                // Places the view 3 pixels below the composition view. For example, with _compView
                // at Y = 3 and height 200, the thermo view goes to Y = 206. _compView must
                // therefore already be set by InitialiseComposition.
                int i = this._compView.Location.Y + this._compView.Size.Height + 3;
                _drumThermoView.Location = new Point(3, i);
                tcpComp.Controls.Add(_drumThermoView);
                // Anchored to the bottom, left and right, so it keeps its distance from the tab's
                // lower edge and stretches with the width when the tab resizes.
                _drumThermoView.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                tcpComp.Text = "Composition";
            }
            else
            {
                tcpComp.Text = "Composition N/A";
            }
        }

        private void InitialiseComposition()
        {
            // ViewData's result is cast to viewComposition; a different control type makes the
            // cast throw.
            _compView = (viewComposition)_drumObj.Composition.ViewData();
            _compView.Location = new Point(3, 3);
            tcpComp.Controls.Add(_compView);
            _compView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Called only after _compView is added, because UpdateThermoView positions the thermo
            // view from it.
            this.UpdateThermoView();
        }

        private void UpdateData_Composition()
        {
            _inupdate = true;
            fswComposition comp = this._drumObj.Composition;
            // The composition is passed both as the object being updated and as its own data
            // source.
            comp.UpdateView(comp, globals.fswUpdateViewEnum.uvData);
            // ThermoObject can be null, so it is refreshed only when it exists.
            if (_drumObj.ThermoObject != null)
            {
                _drumObj.ThermoObject.UpdateView(globals.fswUpdateViewEnum.uvData);
            }
            _inupdate = false;
        }

        private void InitialiseVessel()
        {
            // Sets up the fixed header rows of the three vessel grids. The options header spans
            // columns 0 to 1, while the vessel data and results headers span columns 0 to 2.
            grids.UpdateSize(flxOptions, false);
            flxOptions.Rows[0].AllowMerging = true;
            CellRange headerRange = flxOptions.GetCellRange(0, 0, 0, 1);
            headerRange.Data = "Calculation Options";
            flxOptions.Rows[0].Style = grids.HeaderStyle;
            flxOptions[1, 0] = "Calculation Type";
            flxOptions[2, 0] = "Vessel Type";
            flxOptions[3, 0] = "Vessel End Type";
            flxOptions[4, 0] = "Settling Velocity Method";

            grids.UpdateSize(flxVesselData, false);
            flxVesselData.Rows[0].AllowMerging = true;
            headerRange = flxVesselData.GetCellRange(0, 0, 0, 2);
            headerRange.Data = "Vessel Input Data";
            flxVesselData.Rows[0].Style = grids.HeaderStyle;

            grids.UpdateSize(flxResSumm, false);
            flxResSumm.Rows[0].AllowMerging = true;
            headerRange = flxResSumm.GetCellRange(0, 0, 0, 2);
            headerRange.Data = "Calculated Vessel Results";
            flxResSumm.Rows[0].Style = grids.HeaderStyle;
        }

        /////// Vessel Tab

        private void flxOptions_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // don't allow selection of the first row or column
            if (e.NewRange.r1 == 0) { e.Cancel = true; }
            // Only the top-left corner of the new range is checked, so selecting header row 0 or
            // label column 0 is refused.
            if (e.NewRange.c1 == 0) { e.Cancel = true; }
        }

        /// <summary>
        /// A column has a single ComboList shared by all its rows, so the list for the row about to
        /// be edited is loaded here. Rows outside 1 to 4 cancel the edit and clear the list.
        /// </summary>
        private void flxOptions_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        flxOptions.Cols[1].ComboList = this._drumObj.CalculationType.ChoiceText;
                        break;
                    case 2:
                        flxOptions.Cols[1].ComboList = this._drumObj.VesselType.ChoiceText;
                        break;
                    case 3:
                        flxOptions.Cols[1].ComboList = this._drumObj.EndType.ChoiceText;
                        break;
                    case 4:
                        flxOptions.Cols[1].ComboList = this._drumObj.SettlingVelocityMethod.ChoiceText;
                        break;
                    default:
                        e.Cancel = true;
                        flxOptions.Cols[1].ComboList = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Each option row validates the chosen text into its drum choice and calls
        /// UpdateData_Vessel to refresh the vessel tab. Any exception is wrapped with the handler
        /// name.
        /// </summary>
        private void flxOptions_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // Set before validation, so it holds even if ValidateString throws.
                fswFlaresim.LastFocus = flxOptions;

                if (e.Col == 1)
                {
                    switch (e.Row)
                    {
                        case 1:
                            this._drumObj.CalculationType.ValidateString(flxOptions[1, 1].ToString());
                            this.UpdateData_Vessel();
                            break;
                        case 2:
                            this._drumObj.VesselType.ValidateString(flxOptions[2, 1].ToString());
                            this.UpdateData_Vessel();
                            break;
                        case 3:
                            this._drumObj.EndType.ValidateString(flxOptions[3, 1].ToString());
                            this.UpdateData_Vessel();
                            break;
                        case 4:
                            this._drumObj.SettlingVelocityMethod.ValidateString(flxOptions[4, 1].ToString());
                            this.UpdateData_Vessel();
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                throw new fsexFlaresimException("flxOptions_AfterEdit:", exc);
            }
        }

        private void flxVesselData_BeforeSelChange(object sender, RangeEventArgs e)
        {
            // don't allow selection of the first row or column
            if (e.NewRange.r1 == 0) { e.Cancel = true; }
            if (e.NewRange.c1 == 0) { e.Cancel = true; }

            // don't allow selection of row 6, if sizing a vertical vessel
            if (e.NewRange.r1 == 6 && this._drumObj.CalculationType.Value == "Sizing" && this._drumObj.VesselType.Value == "Vertical") { e.Cancel = true; }
        }

        /// <summary>
        /// Column 1 of the vessel data grid holds units, and the list offered depends on the row,
        /// the calculation type and the vessel type. For example, row 3 offers time units when
        /// CalculationType is "Sizing" and length units otherwise. Row 5 offers none when sizing
        /// and percent units otherwise.
        /// </summary>
        private void flxVesselData_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    // second col of vessel data
                    // percentages
                    case 1:
                    case 2:
                        flxVesselData.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
                        break;
                    // either time or length
                    case 3:
                        // Anything other than "Sizing" takes the second branch, so every other
                        // calculation type is treated alike here.
                        flxVesselData.Cols[1].ComboList = (this._drumObj.CalculationType.Value == "Sizing" ? fswFlaresim.UnitMgr.Time.FlexGridText : fswFlaresim.UnitMgr.Length.FlexGridText);
                        break;
                    case 4:
                        flxVesselData.Cols[1].ComboList = (this._drumObj.CalculationType.Value == "Sizing" ? fswFlaresim.UnitMgr.SmallLength.FlexGridText : fswFlaresim.UnitMgr.Length.FlexGridText);
                        break;
                    case 5:
                        flxVesselData.Cols[1].ComboList = (this._drumObj.CalculationType.Value == "Sizing" ? "" : fswFlaresim.UnitMgr.Percent.FlexGridText);
                        break;
                    // either vertical length or time
                    case 6:
                        // The three horizontal variants offer length units when sizing and time
                        // units otherwise. Any other vessel type, such as "Vertical", gets an
                        // empty list when sizing and time units otherwise.
                        if (_drumObj.VesselType.Value == "Horizontal" || _drumObj.VesselType.Value == "Horizontal 1in-2out" || _drumObj.VesselType.Value == "Horizontal 2in-1out")
                        {
                            flxVesselData.Cols[1].ComboList = (this._drumObj.CalculationType.Value == "Sizing" ? fswFlaresim.UnitMgr.Length.FlexGridText : fswFlaresim.UnitMgr.Time.FlexGridText);
                        }
                        else
                        {
                            flxVesselData.Cols[1].ComboList = (this._drumObj.CalculationType.Value == "Sizing" ? "" : fswFlaresim.UnitMgr.Time.FlexGridText);
                        }
                        break;
                    default:
                        // Rows without a unit choice have their edit cancelled, and the shared
                        // list is cleared so it does not carry over to another row.
                        e.Cancel = true;
                        flxVesselData.Cols[1].ComboList = "";
                        break;
                }
            }
        }

        #endregion
    }
}
