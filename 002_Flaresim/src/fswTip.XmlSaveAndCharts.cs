/*
 * Writes one flare tip's inputs, calculated results and chart images into an XML case document,
 * and draws the tip's pressure-drop curves, noise spectrum and flame shape onto a C1Chart control.
 * XmlSave builds a complete "Tip" element in memory, grouped into dimensions, connected objects,
 * noise, purge, emission, DP-curve and result sections, and attaches it to the case element only
 * as its last step. Chart images are generated only when the tip is active for calculation, and
 * the same flag is written as ResultOk so a loader can tell whether images exist. Each chart
 * method first resets the chart it is given, then fills series from the tip's data in interface
 * units or in the user's chosen DP-curve units.
 */
namespace Flaresim
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.Drawing;
    using Flaresim.ErrorHandling;
    using C1.Win.C1Chart;


    using WW.Cad.Drawing;



    //-------------------------------------------------------------------


    /***************************************************************************
     * 
     * 
     *  Class fswTip
     *      derives from fswObj
     *
     *   This is the class that handles computing the results for 
     *   the Tip calcs.
     * 
     * *************************************************************************/

    public partial class fswTip : fswObj, ICaseStudy
    {


        /// <summary>
        /// Each property object writes itself under the tag name passed to it, so these strings are
        /// the file format: renaming one breaks reading older files. The finished tipEl is added to
        /// caseEl only after every section and the plots succeed, so an exception part way through
        /// leaves caseEl without a partial tip.
        /// </summary>
        public void XmlSave(string FolderName, XElement caseEl)
        {
            try
            {
                XElement tipEl = new XElement("Tip",
                    new XAttribute("Name", _name));
                _isactive.XmlSave(tipEl, "Active");

                XElement dimensionsEl = new XElement("Dimensions");
                _diameter.XmlSave(dimensionsEl, "Diameter");
                _effectiveOpening.XmlSave(dimensionsEl, "EffectiveOpening");
                _length.XmlSave(dimensionsEl, "Length");
                _numOfBurners.XmlSave(dimensionsEl, "NbrOfBurners");
                _riserDiameter.XmlSave(dimensionsEl, "RiserDiameter");
                _roughness.XmlSave(dimensionsEl, "Roughness");
                _exitLoss.XmlSave(dimensionsEl, "ExitLoss");
                _contractionSpec.XmlSave(dimensionsEl, "ContractionCoefficientSpec");
                _tipOutletPressureSpec.XmlSave(dimensionsEl, "TipOutletPressureSpec");
                _sealType.XmlSave(dimensionsEl, "Seal");
                _sealDiamBasis.XmlSave(dimensionsEl, "SealDiam");
                _theta1.XmlSave(dimensionsEl, "Theta1");
                _theta2.XmlSave(dimensionsEl, "Theta2");
                _tipType.XmlSave(dimensionsEl, "Type");
                _calcOpening.XmlSave(dimensionsEl, "CalcOpening");
                _lastSizeMach.XmlSave(dimensionsEl, "LastSizeMach");

                tipEl.Add(dimensionsEl);


                // The sizer writes its own subtree directly under the tip element, between the
                // Dimensions and Objects sections.
                _sizer.XmlSave(tipEl);

                XElement objectsEl = new XElement("Objects");

                XElement connEl = new XElement("OnStack");
                _onStackString.XmlSave(connEl, "Connection");
                objectsEl.Add(connEl);

                XElement fluidsEl = new XElement("Fluid");
                _primaryFluidString.XmlSave(fluidsEl, "Connection");
                // ThermoMethod is written only when a primary fluid exists, so a reader must
                // accept a Fluid element without it; flow index 0 is the primary stream and index
                // 1 the secondary stream saved with the "LP" tags.
                if (_tipFluid[0] != null) _tipFluid[0].ThermoMethod.XmlSave(fluidsEl, "ThermoMethod");
                _massFlow[0].XmlSave(fluidsEl, "MassFlow");
                _moleFlow[0].XmlSave(fluidsEl, "MoleFlow");
                _secondaryFluidString.XmlSave(fluidsEl, "ConnectionLP");
                _massFlow[1].XmlSave(fluidsEl, "MassFlowLP");
                _moleFlow[1].XmlSave(fluidsEl, "MoleFlowLP");
                _bblFlow.XmlSave(fluidsEl, "BBLFlow");
                // The emissivity settings nest inside the Fluid element rather than directly under
                // Objects, and the tag keeps the spelling "Emmisivity".
                XElement srcEl = new XElement("Emmisivity");
                _fFactorMethodString.XmlSave(srcEl, "Method");
                _emmisivityUser.XmlSave(srcEl, "UserValue");
                _emmisivityMax.XmlSave(srcEl, "MaxValue");
                _correctUserFFactor.XmlSave(srcEl, "CorrectUserFFactor");
                fluidsEl.Add(srcEl);


                objectsEl.Add(fluidsEl);

                XElement assistEl = new XElement("AssistFluid");
                _assistFluidString.XmlSave(assistEl, "Connection");
                _assistFluidRateUser.XmlSave(assistEl, "MassFlow");
                objectsEl.Add(assistEl);

                XElement radEl = new XElement("RadiationCalcs");
                _radiationMethodString.XmlSave(radEl, "Method");
                FlameElementCount.XmlSave(radEl, "FlameElementCount");
                ElementPosition.XmlSave(radEl, "ElementPosition");
                objectsEl.Add(radEl);

                XElement flameEl = new XElement("Flame");
                _flameLengthMethodString.XmlSave(flameEl, "Method");
                _flameLengthUserMultiplier.XmlSave(flameEl, "UserMultiplier");
                _flameLengthUserPower.XmlSave(flameEl, "UserPower");
                _flameTemperature.XmlSave(flameEl, "Temperature");
                _combAirRatio.XmlSave(flameEl, "CombustionAirRatio");
                objectsEl.Add(flameEl);

                tipEl.Add(objectsEl);

                XElement noiseEl = new XElement("Noise");
                _oldCombNoiseMethodString.XmlSave(noiseEl, "CombMethod");
                _combNoiseCurveString.XmlSave(noiseEl, "CombNoiseCurve");
                _combNoiseHeatRelease.XmlSave(noiseEl, "CombRefHeatRelease");
                _combNoisePeakFrequencyString.XmlSave(noiseEl, "CombPeakFrequency");
                _combNoiseEfficiency.XmlSave(noiseEl, "CombEfficiency");
                XElement combSpecEl = new XElement("CombNoiseSpectrumData");
                // The Dim attribute records the unit key of the noise quantity, which matches the
                // values below because they are taken as CalculationValue.
                combSpecEl.Add(new XAttribute("Dim", fswFlaresim.UnitMgr.Noise.Key));
                // Exactly ten bands are written, so _frequencies and _combNoiseSpectrumData need
                // at least ten entries; a shorter array throws and is reported through the generic
                // catch as a file error.
                for (int i = 0; i < 10; i++)
                {
                    combSpecEl.Add(new XElement("CombNoiseSPL",
                        new XAttribute("Frequency", generics.SaveFileValue(this._frequencies[i].CalculationValue)),
                        new XAttribute("Noise", generics.SaveFileValue(this._combNoiseSpectrumData[i].CalculationValue))));
                }
                _jetNoiseMethodString.XmlSave(noiseEl, "JetNoiseMethod");
                noiseEl.Add(combSpecEl);
                tipEl.Add(noiseEl);

                XElement purgeInputEl = new XElement("PurgeInputData");
                _purgeFluid.XmlSave(purgeInputEl, "PurgeFluid");
                _purgeFixedVel.XmlSave(purgeInputEl, "PurgeFixedVelocity");
                _purgeFixedVolFlow.XmlSave(purgeInputEl, "PurgeFixedVolumeFlow");
                _purgeHUSAO2.XmlSave(purgeInputEl, "PurgeHUSAO2");
                _purgeHUSAHeight.XmlSave(purgeInputEl, "PurgeHUSAHeight");
                _purgeAreaBasis.XmlSave(purgeInputEl, "PurgeAreaBasis");
                tipEl.Add(purgeInputEl);

                XElement emissionsEl = new XElement("EmissionData");
                _NOxBasis.XmlSave(emissionsEl, "NOXBasis");
                _NOxRate.XmlSave(emissionsEl, "NOXRate");
                _COBasis.XmlSave(emissionsEl, "COBasis");
                _CORate.XmlSave(emissionsEl, "CORate");
                _HCBasis.XmlSave(emissionsEl, "HCBasis");
                _HCRate.XmlSave(emissionsEl, "HCRate");
                _combGasMethod.XmlSave(emissionsEl, "CombustionGasMethod");
                _useCombEffForHeatRelease.XmlSave(emissionsEl, "UseCombEffForHeatRelease");
                _combEfficiency.XmlSave(emissionsEl, "CombustionEfficiency");
                _hydrocarbonEfficiency.XmlSave(emissionsEl, "HydrocarbonEfficiency");
                _aromaticEfficiency.XmlSave(emissionsEl, "AromaticEfficiency");
                _COCH4Ratio.XmlSave(emissionsEl, "COCH4Ratio");
                _H2SEfficiency.XmlSave(emissionsEl, "H2SEfficiency");
                tipEl.Add(emissionsEl);

                XElement dpCurveInputEl = new XElement("DPCurves");
                _DPCurveMethodString.XmlSave(dpCurveInputEl, "DPCurveMethodString");
                _DPCurveReferenceMw.XmlSave(dpCurveInputEl, "DPCurveReferenceMw");
                _DPCurveReferenceT.XmlSave(dpCurveInputEl, "DPCurveReferenceT");
                _DPCurveInterpolationBasis.XmlSave(dpCurveInputEl, "DPCurveInterpolation");
                _DPCurveFlowBasis.XmlSave(dpCurveInputEl, "DPCurveFlowBasis");
                _DPCurveDPUnit.XmlSave(dpCurveInputEl, "DPCurveDPUnit");
                _DPCurveMassFlowUnit.XmlSave(dpCurveInputEl, "DPCurveMassFlowUnit");
                _DPCurveRefTUnit.XmlSave(dpCurveInputEl, "DPCurveRefTUnit");
                _DPCurveTypeUsedString.XmlSave(dpCurveInputEl, "DPCurveTypeUsed");
                XElement dpCurveEl = new XElement("DPCurve");
                // Row count comes from the tip DP array, so the flow and seal DP arrays must be at
                // least as long; with no tip DP data an empty DPCurve element is still written.
                if (_DPCurveTipDPData != null)
                {
                    for (int i = 0; i < _DPCurveTipDPData.Length; i++)
                    {
                        dpCurveEl.Add(new XElement("DPCurveData",
                            new XAttribute("Flow", generics.SaveFileValue(this._DPCurveFlowData[i].CalculationValue)),
                            new XAttribute("TipDP", generics.SaveFileValue(this._DPCurveTipDPData[i].CalculationValue)),
                            new XAttribute("SealDP", generics.SaveFileValue(this._DPCurveSealDPData[i].CalculationValue))));
                    }
                }
                dpCurveInputEl.Add(dpCurveEl);
                tipEl.Add(dpCurveInputEl);

                XElement resultsEl = new XElement("Results");
                
                //
                // Add the results ok key here so that we know whether to
                // pull in the images or not when we create the tree again.
                if (IsActiveForCalc) resultsEl.Add(new XElement("ResultOk", "True"));
                else resultsEl.Add(new XElement("ResultOk", "False"));

                _apiFlameLength.XmlSave(resultsEl, "APIFlameLength");
                _emmisivity.XmlSave(resultsEl, "Emmisivity");
                _machNumber.XmlSave(resultsEl, "ExitMach");
                _velocity.XmlSave(resultsEl, "ExitVelocity");
                _startVelocity.XmlSave(resultsEl, "ExpandedJetVelocity");
                _flameLength.XmlSave(resultsEl, "FlameLength");
                _heatRelease.XmlSave(resultsEl, "HeatRelease");
                // Written as a whole-number string with no decimal places, like IsCritical in the
                // pressure-drop section.
                resultsEl.Add(new XElement("FlameShapeCurveDisplay", this._flameShapeCurveDisplay.ToString("0")));
                _sonic.XmlSave(resultsEl, "SonicVelocity");
                _volumeFlow.XmlSave(resultsEl, "VolumeFlow");
                _exitTemperature.XmlSave(resultsEl, "ExitTemperature");
                XElement assistResEl = new XElement("AssistFluid");
                _assistFluidRate.XmlSave(assistResEl, "MassFlow");
                _assistFluidRatio.XmlSave(assistResEl, "FluidRatio");
                resultsEl.Add(assistResEl);
                XElement endsEl = new XElement("EndOfTip");
                _endOfTip.X.XmlSave(endsEl, "X");
                _endOfTip.Y.XmlSave(endsEl, "Y");
                _endOfTip.Z.XmlSave(endsEl, "Z");
                _windspeedAtTip.XmlSave(endsEl, "WindspeedAtTip");
                resultsEl.Add(endsEl);
                XElement midPointsEl = new XElement("FlameMidPoints");
                // With no flame midpoints the element is still written, carrying only its Dim
                // attribute; every coordinate is stored in calculation units.
                midPointsEl.Add(new XAttribute("Dim", fswFlaresim.UnitMgr.Length.Key));
                if (_flameMidPoints != null)
                {
                    foreach (fswXYZ xyz in _flameMidPoints)
                    {
                        midPointsEl.Add(new XElement("FSMidPoint",
                            new XAttribute("X", generics.SaveFileValue(xyz.X.CalculationValue)),
                            new XAttribute("Y", generics.SaveFileValue(xyz.Y.CalculationValue)),
                            new XAttribute("Z", generics.SaveFileValue(xyz.Z.CalculationValue))));
                    }
                }
                resultsEl.Add(midPointsEl);
                XElement flameShapeEl = new XElement("FlameShape");
                flameShapeEl.Add(new XAttribute("Dim", fswFlaresim.UnitMgr.Length.Key));
                if (_flameShape != null)
                {
                    foreach (fswXYZ xyz in _flameShape)
                    {
                        flameShapeEl.Add(new XElement("FSPoint",
                            new XAttribute("X", generics.SaveFileValue(xyz.X.CalculationValue)),
                            new XAttribute("Y", generics.SaveFileValue(xyz.Y.CalculationValue)),
                            new XAttribute("Z", generics.SaveFileValue(xyz.Z.CalculationValue))));
                    }
                }
                resultsEl.Add(flameShapeEl);
                XElement noiseResultsEl = new XElement("Noise");
                _noiseDistance.XmlSave(noiseResultsEl, "Distance");
                _noise.XmlSave(noiseResultsEl, "PointSPL");
                _noiseCurveDisplay.XmlSave(noiseResultsEl, "NoiseCurveDisplay");
                XElement specEl = new XElement("Spectrum");
                specEl.Add(new XAttribute("Dim", fswFlaresim.UnitMgr.Noise.Key));
                // These spectrum objects carry a current unit, and CreateNoiseChart switches them
                // to the interface unit; setting the calculation unit here keeps the saved values
                // consistent with the Dim attribute, and leaves the spectra in calculation units
                // after the save.
                this._noiseSpectrum.SetToCalculationUnit();
                this._combNoiseSpectrum.SetToCalculationUnit();
                this._jetNoiseSpectrum.SetToCalculationUnit();
                // Each SPL row pairs one of the ten band frequencies with the overall, combustion
                // and jet levels for that band.
                for (int i = 0; i < 10; i++)
                {
                    specEl.Add(new XElement("SPL",
                        new XAttribute("Frequency", generics.SaveFileValue(this._frequencies[i].CalculationValue)),
                        new XAttribute("Noise", generics.SaveFileValue(this._noiseSpectrum[i])),
                        new XAttribute("CombNoise", generics.SaveFileValue(this._combNoiseSpectrum[i])),
                        new XAttribute("JetNoise", generics.SaveFileValue(this._jetNoiseSpectrum[i]))));
                }
                noiseResultsEl.Add(specEl);
                resultsEl.Add(noiseResultsEl);
                XElement pressEl = new XElement("PressureDrop");
                pressEl.Add(new XElement("IsCritical", this._isCritical.ToString("0")));
                _contraction.XmlSave(pressEl, "ContractionCoefficient");
                _tipBackPressure.XmlSave(pressEl, "TipBackPressure");
                _tipTotalBackPressure.XmlSave(pressEl, "TipTotalBackPressure");
                _tipOutletPressure.XmlSave(pressEl, "TipOutletPressure");
                _tipTotalOutletPressure.XmlSave(pressEl, "TipTotalOutletPressure");
                _sealBackPressure.XmlSave(pressEl, "SealBackPressure");
                _sealTotalBackPressure.XmlSave(pressEl, "SealTotalBackPressure");
                _stackBackPressure.XmlSave(pressEl, "StackBackPressure");
                _stackTotalBackPressure.XmlSave(pressEl, "StackTotalBackPressure");
                _tipTotalDP.XmlSave(pressEl, "TipTotalDP");
                _sealTotalDP.XmlSave(pressEl, "SealTotalDP");
                _stackTotalDP.XmlSave(pressEl, "StackTotalDP");
                _tipDP.XmlSave(pressEl, "TipDP");
                _sealDP.XmlSave(pressEl, "SealDP");
                _stackDP.XmlSave(pressEl, "StackDP");

                resultsEl.Add(pressEl);

                XElement combResultsEl = new XElement("CombustionResults");
                this._adiabaticFlameTemp.XmlSave(combResultsEl, "AdiabaticFlameTemperature");
                this._flameTemperatureCalc.XmlSave(combResultsEl, "FlameTemperatureCalculated");
                // Two separate passes put every product's mass flow before the total mass and
                // every mole flow before the total mole; each entry is tagged by the product's
                // component name and a fixed Dim string rather than a unit-manager key.
                foreach (FlueGasComponent gas in _combGases)
                {
                    combResultsEl.Add(new XElement("CombustionGasMassFlow",
                        generics.SaveFileValue(gas.Mass.Value),
                        new XAttribute("Dim", "mass_flow"),
                        new XAttribute("ProductName", gas.Component.Name)));
                }
                this._totalCombGasMass.XmlSave(combResultsEl, "TotalCombustionGasMass");
                foreach (FlueGasComponent gas in _combGases)
                {
                    combResultsEl.Add(new XElement("CombustionGasMoleFlow",
                        generics.SaveFileValue(gas.Mole.Value),
                        new XAttribute("Dim", "mole_flow"),
                        new XAttribute("ProductName", gas.Component.Name)));
                }
                this._totalCombGasMole.XmlSave(combResultsEl, "TotalCombustionGasMole");

                resultsEl.Add(combResultsEl);

                XElement purgeResultsEl = new XElement("PurgeGasResults");
                this._purgeFixVelCalcFlow.XmlSave(purgeResultsEl, "PurgeFixVelCalcFlow");
                this._purgeFixVolFlowCalcVel.XmlSave(purgeResultsEl, "PurgeFixVolFlowCalcVel");
                this._purgeFixVolFlowCalcFlow.XmlSave(purgeResultsEl, "PurgeFixVolFlowCalcFlow");
                this._purgeAPICalcVel.XmlSave(purgeResultsEl, "PurgeAPICalcVel");
                this._purgeAPICalcFlow.XmlSave(purgeResultsEl, "PurgeAPICalcFlow");
                this._purgeHUSACalcVel.XmlSave(purgeResultsEl, "PurgeHUSACalcVel");
                this._purgeHUSACalcFlow.XmlSave(purgeResultsEl, "PurgeHUSACalcFlow");
                this._purgeRedHUSACalcVel.XmlSave(purgeResultsEl, "PurgeRedHUSACalcVel");
                this._purgeRedHUSACalcFlow.XmlSave(purgeResultsEl, "PurgeRedHUSACalcFlow");

                resultsEl.Add(purgeResultsEl);

                tipEl.Add(resultsEl);

                // Same condition as ResultOk above, so images are produced exactly when the file
                // says results are usable.
                if (IsActiveForCalc)
                {
                    GenerateAndSavePlots(tipEl, FolderName);
                }

                // Runs for every tip, after the plots, and adds further content to tipEl before it
                // joins the case.
                XmlDynSave(tipEl, FolderName);

                caseEl.Add(tipEl);
            }
            catch (fsexFlaresimException exc)
            {
                // Application exceptions pass through unchanged so their own message reaches the
                // caller.
                throw exc;
            }
            catch (Exception exc)
            {
                // Any other failure, including index or null errors from the data above, is
                // wrapped in a file exception naming the tip save.
                throw new fsexFileException("Unknown error saving Tip", exc);
            }
        }


        #region Create Charts for images



        /// <summary>
        /// Draws tip DP and seal DP against flow as two XY lines, red for the tip and green for the
        /// seal; flow is converted to DPCurveMassFlowUnit and DP to DPCurveDPUnit, the units the
        /// user picked for the curve, and the axis titles show those unit strings.
        /// </summary>
        public void CreateDPCurveChart(C1.Win.C1Chart.C1Chart TheChart)
        {
            // Reset clears any series, labels and axis limits left on the chart by an earlier
            // drawing.
            TheChart.Reset();

            // Setup the chart
            TheChart.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
            TheChart.BackColor = Color.White;
            ChartDataSeriesCollection CDSC = TheChart.ChartGroups[0].ChartData.SeriesList;
            CDSC.Clear(); //remove default data series

            // The tip series is added before the seal series, which fixes their order in the
            // legend.
            ChartDataSeries CDSTip = CDSC.AddNewSeries();
            ChartDataSeries CDSSeal = CDSC.AddNewSeries();

            CDSSeal.LineStyle.Color = Color.LimeGreen;
            CDSSeal.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            CDSSeal.LineStyle.Thickness = 2;
            CDSSeal.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
            CDSSeal.Label = "Seal DP";

            CDSTip.LineStyle.Color = Color.Red;
            CDSTip.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            CDSTip.LineStyle.Thickness = 2;
            CDSTip.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
            CDSTip.Label = "Tip DP";

            //populate the x and y coordinates for each of the two curves

            if (DPCurveFlowData != null)
            {
                // Point count is taken from the flow array, so the tip and seal DP arrays must
                // hold at least as many entries; with no flow data both series stay empty and only
                // the axes are drawn.
                CDSTip.PointData.Length = DPCurveFlowData.Length;
                CDSSeal.PointData.Length = DPCurveFlowData.Length;

                for (int i = 0; i < DPCurveFlowData.Length; i++)
                {
                    // Both curves share the same flow values on the X axis; only the Y values
                    // differ between tip and seal.
                    CDSTip.X[i] = DPCurveFlowData[i].ConvertToDefinedUnits(DPCurveMassFlowUnit.Value, DPCurveFlowData[i].CalculationValue);
                    CDSTip.Y[i] = DPCurveTipDPData[i].ConvertToDefinedUnits(DPCurveDPUnit.Value, DPCurveTipDPData[i].CalculationValue);
                    CDSSeal.X[i] = DPCurveFlowData[i].ConvertToDefinedUnits(DPCurveMassFlowUnit.Value, DPCurveFlowData[i].CalculationValue);
                    CDSSeal.Y[i] = DPCurveSealDPData[i].ConvertToDefinedUnits(DPCurveDPUnit.Value, DPCurveSealDPData[i].CalculationValue);
                }
            }

            //only draw DP curves that are used
            if (!this.DPCurveTypeUsedString.Value.Contains("Seal")) CDSC.Remove(CDSSeal);
            // The check is a substring test, so a used-type value containing both "Tip" and "Seal"
            // keeps both curves, and one containing neither removes both.
            if (!this.DPCurveTypeUsedString.Value.Contains("Tip")) CDSC.Remove(CDSTip);

            //now adjust the axis labels, etc
            TheChart.Legend.Visible = true;

            Axis AxisX = TheChart.ChartArea.AxisX;
            AxisX.Text = "Flow [" + DPCurveMassFlowUnit.Value + "]";
            AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
            AxisX.GridMajor.Visible = true;

            Axis AxisY = TheChart.ChartArea.AxisY;
            AxisY.Text = "DP [" + DPCurveDPUnit.Value + "]";
            AxisY.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
            AxisY.GridMajor.Visible = true;
        }



        /// <summary>
        /// Draws the combustion, jet and overall sound power levels as grouped bars over the ten
        /// octave bands, with the bars placed at index positions 0 to 9 and labelled with band
        /// frequencies.
        /// </summary>
        public void CreateNoiseChart(C1.Win.C1Chart.C1Chart TheChart)
        {
            TheChart.Reset();

            // Setup the chart
            TheChart.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.Bar;
            TheChart.BackColor = System.Drawing.Color.White;
            C1.Win.C1Chart.ChartDataSeriesCollection CDSC = TheChart.ChartGroups[0].ChartData.SeriesList;
            CDSC.Clear(); //remove default data series

            // Get the three series
            C1.Win.C1Chart.ChartDataSeries CDS_comb = CDSC.AddNewSeries();
            CDS_comb.Label = "Combustion";
            CDS_comb.LineStyle.Color = System.Drawing.Color.Red;
            C1.Win.C1Chart.ChartDataSeries CDS_jet = CDSC.AddNewSeries();
            CDS_jet.Label = "Jet";
            CDS_jet.LineStyle.Color = System.Drawing.Color.LimeGreen;
            C1.Win.C1Chart.ChartDataSeries CDS_sum = CDSC.AddNewSeries();
            CDS_sum.Label = "Overall";
            CDS_sum.LineStyle.Color = System.Drawing.Color.Blue;

            //assume that the default is 10 octave bands
            CDS_comb.PointData.Length = 10;
            CDS_jet.PointData.Length = 10;
            CDS_sum.PointData.Length = 10;

            // Switches the spectra to the interface unit so the bar heights match the unit symbol
            // shown on the Y axis title; XmlSave switches them back to calculation units before
            // writing.
            this.CombustionNoise.SetInterfaceUnit();
            this.JetNoise.SetInterfaceUnit();
            this.NoiseSpectrum.SetInterfaceUnit();

            for (int i = 0; i < 10; i++)
            {
                CDS_comb.X[i] = i;
                // An unknown combustion or jet level is drawn as a zero-height bar; the overall
                // level is plotted as it stands.
                CDS_comb.Y[i] = generics.IsUnknown(CombustionNoise[i]) ? 0 : CombustionNoise[i];
                CDS_jet.X[i] = i;
                CDS_jet.Y[i] = generics.IsUnknown(JetNoise[i]) ? 0 : JetNoise[i];
                CDS_sum.X[i] = i;
                CDS_sum.Y[i] = NoiseSpectrum[i];
            }

            //now adjust the axis labels, etc
            TheChart.Legend.Visible = true;

            Axis AxisX = TheChart.ChartArea.AxisX;
            // ValueLabels replaces the numeric positions 0 to 9 with frequency text, and the -90
            // rotation turns the labels vertical so they fit under narrow bars.
            AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;
            AxisX.AnnotationRotation = -90;

            for (int i=0; i<10; i++)
            {
                // Each label is the band frequency in Hz, formatted to significant figures.
                AxisX.ValueLabels.Add(i, GetFrequency(i).GetValueWithFormat("Hz", "sigfig"));
            }
            AxisX.Text = "Frequency - [Hz]";

            Axis AxisY = TheChart.ChartArea.AxisY;
            AxisY.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
            AxisY.Text = "PWL [" + fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol + "]";

        }



        /// <summary>
        /// Draws the flame as a gold line plus the stack and tip as two black segments, projected
        /// onto the plane chosen by FlameDisplay: 2 for easting against northing, 3 for northing
        /// against elevation, 4 for easting against elevation. The mapping shows that model X is
        /// northing, Y is easting and Z is elevation. Any other FlameDisplay value fills no points
        /// and leaves both axis variables null, so the axis limits are left as set by Reset.
        /// </summary>
        public void CreateFlameShape2D(C1.Win.C1Chart.C1Chart TheChart, int FlameDisplay)
        {
            TheChart.Reset();

            // Setup the chart
            TheChart.ChartGroups[0].ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
            TheChart.BackColor = System.Drawing.Color.White;

            ChartDataSeriesCollection CDSC = TheChart.ChartGroups[0].ChartData.SeriesList;
            CDSC.Clear(); //remove default data series

            // The stack and tip series are added before the flame series, so the flame is the last
            // series added.
            ChartDataSeries CDSStack = CDSC.AddNewSeries();
            ChartDataSeries CDSTip = CDSC.AddNewSeries();

            //Get the flame data series
            ChartDataSeries CDS = CDSC.AddNewSeries();
            CDS.LineStyle.Color = System.Drawing.Color.Gold;
            CDS.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            CDS.LineStyle.Thickness = 5;
            CDS.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

            //Get the first data series
            CDSStack.LineStyle.Color = System.Drawing.Color.Black;
            CDSStack.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            CDSStack.LineStyle.Thickness = 5;
            CDSStack.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

            CDSTip.LineStyle.Color = System.Drawing.Color.Black;
            CDSTip.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            CDSTip.LineStyle.Thickness = 10;
            CDSTip.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;

            CDS.PointData.Length = this.FlameShapeSize;

            // With no stack the stack and tip segments get no coordinates, and only the flame is
            // placed.
            fswStack s = OnStack;

            // Stack and tip are each a two-point segment: the stack runs from its base to its end,
            // and the tip runs from the end of the stack to the tip end.
            CDSStack.PointData.Length = 2;
            CDSTip.PointData.Length = 2;

            Axis AxisX = null;
            Axis AxisY = null;

            //populate the x and y coordinates for the flame, stack and tip
            if (FlameDisplay == 2) //East - North
            {
                // For the plan view the chart X takes the model Y (easting) and the chart Y takes
                // the model X (northing), so the picture reads with north upward.
                for (int i = 0; i < FlameShapeSize; i++)
                {
                    CDS.X[i] = GetFlameY(i).InterfaceValue;
                    CDS.Y[i] = GetFlameX(i).InterfaceValue;
                }

                AxisX = TheChart.ChartArea.AxisX;
                AxisX.Text = "Easting [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
                AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
                AxisX.GridMajor.Visible = true;

                AxisY = TheChart.ChartArea.AxisY;
                AxisY.Text = "Northing [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
                AxisY.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
                AxisY.GridMajor.Visible = true;

                if (s != null)
                {
                    CDSStack.X[0] = s.BaseLocation.AbsY.InterfaceValue;
                    CDSStack.Y[0] = s.BaseLocation.AbsX.InterfaceValue;
                    CDSStack.X[1] = s.EndOfStack.AbsY.InterfaceValue;
                    CDSStack.Y[1] = s.EndOfStack.AbsX.InterfaceValue;
                    CDSTip.X[0] = s.EndOfStack.AbsY.InterfaceValue;
                    CDSTip.Y[0] = s.EndOfStack.AbsX.InterfaceValue;
                    CDSTip.X[1] = TipEndY.InterfaceValue;
                    CDSTip.Y[1] = TipEndX.InterfaceValue;
                }
            }
            else if (FlameDisplay == 3) //North - Elevation
            {
                for (int i = 0; i < FlameShapeSize; i++)
                {
                    CDS.X[i] = GetFlameX(i).InterfaceValue;
                    CDS.Y[i] = GetFlameZ(i).InterfaceValue;
                }

                AxisX = TheChart.ChartArea.AxisX;
                AxisX.Text = "Northing [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
                AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
                AxisX.GridMajor.Visible = true;

                AxisY = TheChart.ChartArea.AxisY;
                AxisY.Text = "Elevation [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
                AxisY.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
                AxisY.GridMajor.Visible = true;

                if (s != null)
                {
                    CDSStack.X[0] = s.BaseLocation.AbsX.InterfaceValue;
                    CDSStack.Y[0] = s.BaseLocation.AbsZ.InterfaceValue;
                    CDSStack.X[1] = s.EndOfStack.AbsX.InterfaceValue;
                    CDSStack.Y[1] = s.EndOfStack.AbsZ.InterfaceValue;
                    CDSTip.X[0] = s.EndOfStack.AbsX.InterfaceValue;
                    CDSTip.Y[0] = s.EndOfStack.AbsZ.InterfaceValue;
                    CDSTip.X[1] = TipEndX.InterfaceValue;
                    CDSTip.Y[1] = TipEndZ.InterfaceValue;
                }
            }
            else if (FlameDisplay == 4) //East - Elevation
            {
                for (int i = 0; i < FlameShapeSize; i++)
                {
                    CDS.X[i] = GetFlameY(i).InterfaceValue;
                    CDS.Y[i] = GetFlameZ(i).InterfaceValue;
                }

                AxisX = TheChart.ChartArea.AxisX;
                AxisX.Text = "Easting [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
                AxisX.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
                AxisX.GridMajor.Visible = true;

                AxisY = TheChart.ChartArea.AxisY;
                AxisY.Text = "Elevation [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
                AxisY.AnnoFormat = C1.Win.C1Chart.FormatEnum.Numeric;
                AxisY.GridMajor.Visible = true;

                if (s != null)
                {
                    CDSStack.X[0] = s.BaseLocation.AbsY.InterfaceValue;
                    CDSStack.Y[0] = s.BaseLocation.AbsZ.InterfaceValue;
                    CDSStack.X[1] = s.EndOfStack.AbsY.InterfaceValue;
                    CDSStack.Y[1] = s.EndOfStack.AbsZ.InterfaceValue;
                    CDSTip.X[0] = s.EndOfStack.AbsY.InterfaceValue;
                    CDSTip.Y[0] = s.EndOfStack.AbsZ.InterfaceValue;
                    CDSTip.X[1] = TipEndY.InterfaceValue;
                    CDSTip.Y[1] = TipEndZ.InterfaceValue;
                }
            }

            // Axis ranges start from the flame series extents and are widened below to take in the
            // stack segment.
            double MaxX = CDS.MaxX;
            double MinX = CDS.MinX;
            double MaxY = CDS.MaxY;
            double MinY = CDS.MinY;

            // Each extent is stretched to include the stack, then passed through
            // generics.AxisBound, with true for upper bounds and false for lower bounds.
            if (FlameShapeSize > 0)
            {
                MaxX = CDSStack.MaxX > MaxX ? CDSStack.MaxX : MaxX;
                MaxX = generics.AxisBound(MaxX, true);
                MinX = CDSStack.MinX < MinX ? CDSStack.MinX : MinX;
                MinX = generics.AxisBound(MinX, false);
                MaxY = CDSStack.MaxY > MaxY ? CDSStack.MaxY : MaxY;
                MaxY = generics.AxisBound(MaxY, true);
                MinY = CDSStack.MinY < MinY ? CDSStack.MinY : MinY;
                MinY = generics.AxisBound(MinY, false);
            }
            else
            {
                // With no flame points the range is fixed; because MinY equals MaxY here, DiffY is
                // 0, DiffX/DiffY is infinite and DiffY/DiffX is 0, so the second branch below
                // gives MaxY = (int)(1 + 0.5) = 1 and MinY = 0.
                MaxX = 1;
                MinX = 0;
                MaxY = 1;
                MinY = 1;
            }

            double DiffX = MaxX - MinX;
            double DiffY = MaxY - MinY;

            // When one span is less than a tenth of the other, the narrow axis is widened to the
            // wide span around its own midpoint, keeping a thin flame from being stretched flat;
            // for example X 0..10 with Y 0..200 gives MaxX = (int)(5 + 100) = 105 and MinX = -95.
            // The (int) cast truncates the upper bound toward zero before the lower bound is
            // derived from it.
            if ((DiffX / DiffY) < 0.1)
            {
                MaxX = (int)((MaxX + MinX) / 2 + DiffY / 2);
                MinX = MaxX - DiffY;
            }
            else if ((DiffY / DiffX) < 0.1)
            {
                MaxY = (int)((MaxY + MinY) / 2 + DiffX / 2);
                MinY = MaxY - DiffX;
            }
            // Fixed limits are applied only when a known view set the axis variables; AutoMax and
            // AutoMin are turned off so the chart keeps these bounds.
            if (AxisX != null)
            {
                AxisX.AutoMax = false;
                AxisX.AutoMin = false;
                AxisX.Max = MaxX;
                AxisX.Min = MinX;
            }

            if (AxisY != null)
            {
                AxisY.AutoMax = false;
                AxisY.AutoMin = false;
                AxisY.Max = MaxY;
                AxisY.Min = MinY;
            }
        }

        #endregion




    }
}
