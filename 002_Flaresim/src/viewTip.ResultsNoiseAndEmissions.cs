using System;

namespace Flaresim
{
    public partial class viewTip : System.Windows.Forms.Form
    {
        public void InitialiseResultsTab()
        {
            // *************************************************************************
            // ** Flaresim Results sheet
            // *************************************************************************
            // add header row and format
            grids.UpdateSize(flxResults, false);
            flxResults.Rows[0].AllowMerging = true;
            var cr = flxResults.GetCellRange(0, 0, 0, 2);
            flxResults.Rows[0].Style = grids.HeaderStyle;
            cr.Data = "Exit Properties";

            flxResults[1, 0] = "Exit Velocity";
            flxResults[2, 0] = "Mach Number";
            flxResults[3, 0] = "Actual Volume Flow";
            flxResults[4, 0] = "Calculated F Factor";
            flxResults[5, 0] = "Contraction Coefficient";
            flxResults[6, 0] = "Exit Temperature";
            flxResults.Rows[7].AllowMerging = true;
            cr = flxResults.GetCellRange(7, 0, 7, 2);
            cr.Data = "Flame Results";
            flxResults.Rows[7].Style = grids.HeaderStyle;
            flxResults[8, 0] = "Heat Release";
            flxResults[9, 0] = "Flame Length";
            flxResults[10, 0] = "API Length";

            // *************************************************************************
            // ** Flaresim Pressure sheet
            // *************************************************************************
            grids.UpdateSize(flxPressure, false);
            flxPressure.Rows[0].AllowMerging = true;
            cr = flxPressure.GetCellRange(0, 0, 0, 2);
            flxPressure.Rows[0].Style = grids.TableHeaderStyle;
            flxPressure[1, 1] = "Static";
            flxPressure[1, 2] = "Total";
            flxPressure.Rows[1].Style = grids.TableHeaderStyle;
            cr.Data = "Pressure Profile";
            flxPressure[2, 0] = "Tip Outlet";
            flxPressure[3, 0] = "Tip Inlet";
            flxPressure[4, 0] = "Tip DP";
            flxPressure[5, 0] = "Seal Inlet";
            flxPressure[6, 0] = "Seal DP";
            flxPressure[7, 0] = "Stack Inlet";
            flxPressure[8, 0] = "Stack DP";
        }
        private void flxResults_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // limit what can be selected
            var cr = e.NewRange;
            if ((cr.ContainsCol(0)))
            {
                e.Cancel = true;
            }
        }
        private void flxResults_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // unit combobox
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Velocity.FlexGridText; break;
                    case 3:
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.VolumeFlow.FlexGridText; break;
                    case 6:
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText; break;
                    case 8:
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Power.FlexGridText; break;
                    case 9:
                    case 10:
                        flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText; break;
                    default:
                        e.Cancel = true;
                        flxResults.Cols[1].ComboList = "";
                        break;
                }

                return;
            }
            e.Cancel = true;
        }
        private void flxResults_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {

                // set last focus
                fswFlaresim.LastFocus = flxResults;


                // validate
                switch (e.Row)
                {
                    case 1:
                        grids.UpdateValue(flxResults, 1, 2, _tipObj.ExitVelocity, flxResults[1, 1].ToString(), "sigfig"); break;
                    case 2:
                        grids.UpdateValue(flxResults, 2, 2, _tipObj.MachNumber, flxResults[2, 1].ToString(), "sigfig"); break;
                    case 3:
                        grids.UpdateValue(flxResults, 3, 2, _tipObj.VolumeFlow, flxResults[3, 1].ToString(), "sigfig"); break;
                    case 4:
                        grids.UpdateValue(flxResults, 4, 2, _tipObj.FFactor, "", "sigfig"); break;
                    case 5:
                        grids.UpdateValue(flxResults, 5, 2, _tipObj.ContractionCoeff, flxResults[5, 1].ToString(), "sigfig"); break;
                    case 6:
                        grids.UpdateValue(flxResults, 6, 2, _tipObj.ExitTemperature, flxResults[6, 1].ToString(), "sigfig"); break;
                    case 8:
                        grids.UpdateValue(flxResults, 8, 2, _tipObj.HeatRelease, flxResults[8, 1].ToString(), "sigfig"); break;
                    case 9:
                        grids.UpdateValue(flxResults, 9, 2, _tipObj.FlameLength, flxResults[9, 1].ToString(), "sigfig"); break;
                    case 10:
                        grids.UpdateValue(flxResults, 10, 2, _tipObj.APIFlameLength, flxResults[10, 1].ToString(), "sigfig"); break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("flxResults_AfterEdit:", ex);
            }

        }
        private void flxPressure_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // limit what can be selected
            if ((e.NewRange.r1 != 1) || (e.NewRange.c1 != 0))
            {
                e.Cancel = true;
            }
        }
        private void flxPressure_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // unit combobox
            if ((e.Row == 1) && (e.Col == 0))
            {
                flxPressure.Cols[0].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
                return;
            }
            e.Cancel = true;
        }
        private void flxPressure_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                // set last focus
                fswFlaresim.LastFocus = flxPressure;

                if ((e.Row == 1) && (e.Col == 0))
                {
                    // pressure unit change: update Pressure results
                    // workout g to replace or not for D.P.
                    string ps = flxPressure[1, 0].ToString();
                    string dp = ps;
                    if (dp.EndsWith("g"))
                    {
                        dp = dp.Substring(0, dp.Length - 1);
                    }


                    //tipOutlet: static and total
                    grids.UpdateValue(flxPressure, 2, 1, _tipObj.TipOutletPressure, ps, "sigfig");
                    grids.UpdateValue(flxPressure, 2, 2, _tipObj.TipTotalOutletPressure, ps, "sigfig");

                    // tip inlet
                    grids.UpdateValue(flxPressure, 3, 1, _tipObj.TipBackPressure, ps, "sigfig");
                    grids.UpdateValue(flxPressure, 3, 2, _tipObj.TipTotalBackPressure, ps, "sigfig");

                    // tip DP

                    grids.UpdateValue(flxPressure, 4, 1, _tipObj.TipDP, dp, "sigfig");
                    grids.UpdateValue(flxPressure, 4, 2, _tipObj.TipTotalDP, dp, "sigfig");

                    // Seal inlet
                    grids.UpdateValue(flxPressure, 5, 1, _tipObj.SealBackPressure, ps, "sigfig");
                    grids.UpdateValue(flxPressure, 5, 2, _tipObj.SealTotalBackPressure, ps, "sigfig");

                    // Seal DP
                    grids.UpdateValue(flxPressure, 6, 1, _tipObj.SealDP, dp, "sigfig");
                    grids.UpdateValue(flxPressure, 6, 2, _tipObj.SealTotalDP, dp, "sigfig");

                    // Stack inlet
                    grids.UpdateValue(flxPressure, 7, 1, _tipObj.StackBackPressure, ps, "sigfig");
                    grids.UpdateValue(flxPressure, 7, 2, _tipObj.StackTotalBackPressure, ps, "sigfig");

                    // Stack DP
                    grids.UpdateValue(flxPressure, 8, 1, _tipObj.StackDP, dp, "sigfig");
                    grids.UpdateValue(flxPressure, 8, 2, _tipObj.StackTotalDP, dp, "sigfig");
                }

            }
            catch (Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("flxPressure_AfterEdit:", ex);
            }
        }
        private void UpdateResults_Results()
        {
            // *************************************************************************
            // ** Results sheet
            // *************************************************************************

            // unit labels
            var unitmgr = fswFlaresim.UnitMgr;
            flxResults[1, 1] = unitmgr.Velocity.InterfaceUnit.Symbol;
            flxResults[2, 1] = unitmgr.UnitLess.InterfaceUnit.Symbol;
            flxResults[3, 1] = unitmgr.VolumeFlow.InterfaceUnit.Symbol;
            flxResults[4, 1] = "";
            flxResults[5, 1] = unitmgr.UnitLess.InterfaceUnit.Symbol;
            flxResults[6, 1] = unitmgr.Temperature.InterfaceUnit.Symbol;
            flxResults[8, 1] = unitmgr.Power.InterfaceUnit.Symbol;
            flxResults[9, 1] = unitmgr.Length.InterfaceUnit.Symbol;
            flxResults[10, 1] = unitmgr.Length.InterfaceUnit.Symbol;

            // results values
            grids.UpdateValue(flxResults, 1, 2, _tipObj.ExitVelocity, flxResults[1, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 2, 2, _tipObj.MachNumber, flxResults[2, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 3, 2, _tipObj.VolumeFlow, flxResults[3, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 4, 2, _tipObj.FFactor, "", "sigfig");
            grids.UpdateValue(flxResults, 5, 2, _tipObj.ContractionCoeff, flxResults[5, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 6, 2, _tipObj.ExitTemperature, flxResults[6, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 8, 2, _tipObj.HeatRelease, flxResults[8, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 9, 2, _tipObj.FlameLength, flxResults[9, 1].ToString(), "sigfig");
            grids.UpdateValue(flxResults, 10, 2, _tipObj.APIFlameLength, flxResults[10, 1].ToString(), "sigfig");

            // pressure

            string ps = unitmgr.Pressure.InterfaceUnit.Symbol;
            flxPressure[1, 0] = ps;

            // workout g to replace or not for D.P.
            string dp = ps;
            if (dp.EndsWith("g"))
            {
                dp = dp.Substring(0, dp.Length - 1);
            }


            //tipOutlet: static and total
            grids.UpdateValue(flxPressure, 2, 1, _tipObj.TipOutletPressure, ps, "sigfig");
            grids.UpdateValue(flxPressure, 2, 2, _tipObj.TipTotalOutletPressure, ps, "sigfig");

            // tip inlet
            grids.UpdateValue(flxPressure, 3, 1, _tipObj.TipBackPressure, ps, "sigfig");
            grids.UpdateValue(flxPressure, 3, 2, _tipObj.TipTotalBackPressure, ps, "sigfig");

            // tip DP

            grids.UpdateValue(flxPressure, 4, 1, _tipObj.TipDP, dp, "sigfig");
            grids.UpdateValue(flxPressure, 4, 2, _tipObj.TipTotalDP, dp, "sigfig");

            // Seal inlet
            grids.UpdateValue(flxPressure, 5, 1, _tipObj.SealBackPressure, ps, "sigfig");
            grids.UpdateValue(flxPressure, 5, 2, _tipObj.SealTotalBackPressure, ps, "sigfig");

            // Seal DP
            grids.UpdateValue(flxPressure, 6, 1, _tipObj.SealDP, dp, "sigfig");
            grids.UpdateValue(flxPressure, 6, 2, _tipObj.SealTotalDP, dp, "sigfig");

            // Stack inlet
            grids.UpdateValue(flxPressure, 7, 1, _tipObj.StackBackPressure, ps, "sigfig");
            grids.UpdateValue(flxPressure, 7, 2, _tipObj.StackTotalBackPressure, ps, "sigfig");

            // Stack DP
            grids.UpdateValue(flxPressure, 8, 1, _tipObj.StackDP, dp, "sigfig");
            grids.UpdateValue(flxPressure, 8, 2, _tipObj.StackTotalDP, dp, "sigfig");
        }
        public void InitialiseNoiseTab()
        {
            // *************************************************************************
            // ** Noise Results sheet
            // *************************************************************************
            // add header row and format

            grids.UpdateSize(flxNoiseResults, false);
            flxNoiseResults.Rows[0].AllowMerging = true;
            var cr = flxNoiseResults.GetCellRange(0, 0, 0, 2);
            flxNoiseResults.Rows[0].Style = grids.HeaderStyle;
            cr.Data = "Total Noise";

            flxNoiseResults[1, 0] = "Noise - SPL";
            flxNoiseResults[2, 0] = "Reference Distance";


            // *************************************************************************
            // ** Spectrum Noise Results sheets
            // *************************************************************************
            // add header row and format

            grids.UpdateSize(flxSpectrumResults, false);
            flxSpectrumResults[0, 0] = "Frequency";
            flxSpectrumResults[0, 1] = "Combustion";
            flxSpectrumResults[0, 2] = "Jet";
            flxSpectrumResults[0, 3] = "Overall";
            flxSpectrumResults.Rows[0].Style = grids.CentredTableHeaderStyle;
        }
        private void flxNoiseResults_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // limit what can be selected
            var cr = e.NewRange;
            if ((cr.ContainsCol(0)) || (cr.ContainsCol(2)))
            {
                e.Cancel = true;
            }
        }
        private void flxNoiseResults_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // unit combobox
            if (e.Col == 1)
            {
                switch (e.Row)
                {
                    case 1:
                        flxNoiseResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Noise.FlexGridText; break;
                    case 2:
                        flxNoiseResults.Cols[1].ComboList = fswFlaresim.UnitMgr.Length.FlexGridText; break;
                    default:
                        e.Cancel = true;
                        flxNoiseResults.Cols[1].ComboList = "";
                        break;
                }

                return;
            }
            e.Cancel = true;
        }
        private void flxNoiseResults_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {

                // set last focus
                fswFlaresim.LastFocus = flxNoiseResults;


                // validate
                switch (e.Row)
                {
                    case 1:
                        grids.UpdateValue(flxNoiseResults, 1, 2, _tipObj.Noise, flxNoiseResults[1, 1].ToString(), "sigfig"); break;
                    case 2:
                        grids.UpdateValue(flxNoiseResults, 2, 2, _tipObj.ReferenceDistance, flxNoiseResults[2, 1].ToString(), "sigfig"); break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFlaresimException("flxNoiseResults_AfterEdit:", ex);
            }

        }
        private void cbNoiseDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbNoiseDisplay.Text != _tipObj.NoiseDisplay.Value)
            {
                _tipObj.NoiseDisplay.ValidateString(cbNoiseDisplay.Text, false);
                // recalculate if necessary
                UpdateResults();
            }
        }
        private void UpdateData_Emissions()
        {
            // Update to the state of the _tipObj
            // display or hide fields
            if (_tipObj.ExpertMode.Value)
            {
                flxEmissions.Visible = true;
                lblEmissions.Visible = false;
                btnResetToCalcOptions.Visible = true;
                // update to combustion efficiency method or emission rate method
                grids.UpdateString(flxEmissions, 1, 1, 1, 2, _tipObj.CombGasMethod);

                // rows
                // 1 - method
                // 2 - comb eff label
                // 3 - comb eff
                // 4 - Use for combustion calc
                // 5 - HC Eff
                // 6 - Aromatic Eff
                // 7 - H2S Eff
                // 8 - COCH4 Eff
                // 9 - NOx basis
                // 10 - NOx rate

                if (_tipObj.CombGasMethod.Value == "Combustion Efficiency")
                {
                    lblHC.Visible = false;
                    flxEmissions.Rows[2].AllowMerging = true;
                    var cr = flxEmissions.GetCellRange(2, 0, 2, 2);
                    cr.Data = "Combustion Efficiency Data";
                    flxEmissions.Rows[2].Style = grids.HeaderStyle;
                    flxEmissions[3, 0] = "Combustion Efficiency";

                    flxEmissions.Rows[4].AllowMerging = true;
                    cr = flxEmissions.GetCellRange(4, 0, 4, 1);
                    cr.Data = "Use Comb.Eff For Heat Release";

                    flxEmissions[5, 0] = "Unburnt HC";
                    flxEmissions[6, 0] = "Unburnt Aromatics";
                    flxEmissions[7, 0] = "Unburnt H2S";
                    flxEmissions[8, 0] = "CO / CH4 Ratio";
                    flxEmissions[9, 0] = "NOx Emission Basis";
                    flxEmissions[10, 0] = "NOx Rate";

                    flxEmissions[3, 1] = _tipObj.CombustionEfficiency.InterfaceUnitSymbol;
                    grids.UpdateValue(flxEmissions, 3, 2, _tipObj.CombustionEfficiency, flxEmissions[3, 1].ToString(), "sigfig");

                    grids.UpdateYesNo(flxEmissions, 4, 2, _tipObj.UseCombEffForHeatRelease);

                    flxEmissions[5, 1] = _tipObj.HydrocarbonEfficiency.InterfaceUnitSymbol;
                    grids.UpdateValue(flxEmissions, 5, 2, _tipObj.HydrocarbonEfficiency, flxEmissions[5, 1].ToString(), "sigfig");

                    flxEmissions[6, 1] = _tipObj.AromaticEfficiency.InterfaceUnitSymbol;
                    grids.UpdateValue(flxEmissions, 6, 2, _tipObj.AromaticEfficiency, flxEmissions[6, 1].ToString(), "sigfig");

                    flxEmissions[7, 1] = _tipObj.H2SEfficiency.InterfaceUnitSymbol;
                    grids.UpdateValue(flxEmissions, 7, 2, _tipObj.H2SEfficiency, flxEmissions[7, 1].ToString(), "sigfig");

                    flxEmissions[8, 1] = "";
                    grids.UpdateValue(flxEmissions, 8, 2, _tipObj.COCH4Ratio, flxEmissions[8, 1].ToString(), "sigfig");

                    flxEmissions.Rows[9].AllowMerging = true;
                    grids.UpdateString(flxEmissions, 9, 1, 9, 2, _tipObj.NOxBasis);
                    flxEmissions[10, 1] = _tipObj.NOxRate.InterfaceUnitSymbol;
                    grids.UpdateValue(flxEmissions, 10, 2, _tipObj.NOxRate, flxEmissions[10, 1].ToString(), "sigfig");
                }
                else
                {
                    lblHC.Visible = true;
                    // update emission based method rows
                    flxEmissions.Rows[2].AllowMerging = true;
                    var cr = flxEmissions.GetCellRange(2, 0, 2, 2);
                    cr.Data = "Emissions Data";
                    flxEmissions.Rows[2].Style = grids.HeaderStyle;

                    flxEmissions.Rows[3].AllowMerging = true;
                    flxEmissions[3, 0] = "NOx Emission Basis";
                    flxEmissions[4, 0] = "NOx Rate";
                    flxEmissions.Rows[5].AllowMerging = true;
                    flxEmissions[5, 0] = "CO Emission Basis";
                    flxEmissions[6, 0] = "CO Rate";
                    flxEmissions.Rows[7].AllowMerging = true;
                    flxEmissions[7, 0] = "Unburnt HC Basis";
                    flxEmissions[8, 0] = "Unburnt HC Rate";

                    grids.UpdateString(flxEmissions, 3, 1, 3, 2, _tipObj.NOxBasis);
                    flxEmissions[4, 1] = _tipObj.NOxRate.InterfaceUnitSymbol;
                    grids.UpdateValue(flxEmissions, 4, 2, _tipObj.NOxRate, flxEmissions[4, 1].ToString(), "sigfig");

                    grids.UpdateString(flxEmissions, 5, 1, 5, 2, _tipObj.COBasis);
                    flxEmissions[6, 1] = _tipObj.CORate.InterfaceUnitSymbol;
                    grids.UpdateValue(flxEmissions, 6, 2, _tipObj.CORate, flxEmissions[6, 1].ToString(), "sigfig");

                    grids.UpdateString(flxEmissions, 7, 1, 7, 2, _tipObj.HCBasis);
                    flxEmissions[8, 1] = _tipObj.HCRate.InterfaceUnitSymbol;
                    grids.UpdateValue(flxEmissions, 8, 2, _tipObj.HCRate, flxEmissions[8, 1].ToString(), "sigfig");

                    // clear out extra rows if being used by combustion efficiency entries
                    cr = flxEmissions.GetCellRange(9, 0, 10, 2);
                    cr.Data = "";
                }
            }
            else
            {
                flxEmissions.Visible = false;
                lblHC.Visible = false;
                lblEmissions.Visible = true;
                btnResetToCalcOptions.Visible = false;
            }
        }
        private void btnResetToCalcOptions_Click(object sender, EventArgs e)
        {
            // for expert input, reset to calc options values
            _tipObj.ResetEmissionToCalcOptions();
            // update the interface
            UpdateData_Emissions();
        }
    }
}
