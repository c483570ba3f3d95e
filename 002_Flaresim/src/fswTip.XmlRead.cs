/*
 * Loads a flare tip's inputs and saved results from an XML element, then, in a second pass, turns
 * the names read here into live case objects and brings older file contents up to the current
 * layout. XmlRead goes through fixed sections in order. Dimensions, Objects, Noise and Results
 * must be present, and a missing one throws fsexFileException. TipSizing, PurgeInputData,
 * EmissionData and DPCurves are optional. Some fields are read only when the case's file version
 * allows. RecallFixUp looks up stacks, fluids, assist fluids and noise curves by the names XmlRead
 * stored, so those collections need to be loaded before it is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public partial class fswTip : fswObj, ICaseStudy
    {
        /// <summary>
        /// Inputs are read with a third argument of true and results with false. Anything that
        /// fails outside the Flaresim exception types, such as a missing attribute or a bad number,
        /// is caught at the bottom and wrapped.
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {
                // If the Name attribute is missing, Attribute returns null and .Value throws
                // NullReferenceException, which the general catch turns into "Unknown error
                // reading Tip".
                _name = El.Attribute("Name").Value;
                _isactive.XmlRead(El, "Active", true, true);

                // Dimensions is required. The nine dimension fields and the seal, angle and type
                // settings all come from this one element.
                XElement sE = El.Element("Dimensions");

                if (sE == null)
                {
                    throw (new fsexFileException("Unable to find Tip:Dimensions"));
                }

                _diameter.XmlRead(sE, "Diameter", true);
                _effectiveOpening.XmlRead(sE, "EffectiveOpening", true);
                _length.XmlRead(sE, "Length", true);
                _numOfBurners.XmlRead(sE, "NbrOfBurners", true);
                _riserDiameter.XmlRead(sE, "RiserDiameter", true);
                _roughness.XmlRead(sE, "Roughness", true);

                _exitLoss.XmlRead(sE, "ExitLoss", true);
                _contractionSpec.XmlRead(sE, "ContractionCoefficientSpec", true);
                _tipOutletPressureSpec.XmlRead(sE, "TipOutletPressureSpec", true);

                _sealType.XmlRead(sE, "Seal", true);
                // SealDiam is the only dimension field read with false. If it comes back empty,
                // RecallFixUp later sets it to "Tip".
                _sealDiamBasis.XmlRead(sE, "SealDiam", false);

                _theta1.XmlRead(sE, "Theta1", true);
                _theta2.XmlRead(sE, "Theta2", true);
                _tipType.XmlRead(sE, "Type", true);


                _calcOpening.XmlRead(sE, "CalcOpening", true, false);
                _lastSizeMach.XmlRead(sE, "LastSizeMach", true);

                // TipSizing is optional. When it is absent, _sizer keeps whatever state it already
                // had.
                sE = El.Element("TipSizing");

                if (sE != null)
                {
                    _sizer.XmlRead(sE);
                }

                // The Objects element itself is required, but each child (OnStack, Fluid,
                // AssistFluid, RadiationCalcs, Flame) is optional and is simply skipped when
                // missing.
                sE = El.Element("Objects");

                if (sE == null)
                {
                    throw (new fsexFileException("Unable to find Tip:Objects"));
                }

                XElement nE = sE.Element("OnStack");

                if (nE != null)
                {
                    // Only the stack's name is stored here. RecallFixUp resolves it into the
                    // _onStack object.
                    _onStackString.XmlRead(nE, "Connection", true);
                }

                nE = sE.Element("Fluid");

                if (nE != null)
                {
                    _primaryFluidString.XmlRead(nE, "Connection", true);
                    // Index 0 goes with the primary Connection and index 1 with ConnectionLP. The
                    // same pairing is used for _moleFlow and for _tipFluid in RecallFixUp.
                    _massFlow[0].XmlRead(nE, "MassFlow", true);
                    _secondaryFluidString.XmlRead(nE, "ConnectionLP", true);
                    _massFlow[1].XmlRead(nE, "MassFlowLP", true);

                    // Mole flows are read only when FileVersionRead is above 2. For older files
                    // both _moleFlow entries keep the values they already had.
                    if (GetCase().FileVersionRead > 2)
                    {
                        _moleFlow[0].XmlRead(nE, "MoleFlow", false);
                        _moleFlow[1].XmlRead(nE, "MoleFlowLP", false);
                    }

                    _bblFlow.XmlRead(nE, "BBLFlow", false);

                    // The element name is spelled "Emmisivity" in the file, so the lookup string
                    // must stay spelled exactly that way for existing files to load.
                    XElement qE = nE.Element("Emmisivity");

                    if (qE != null)
                    {
                        _fFactorMethodString.XmlRead(qE, "Method", true);
                        _emmisivityUser.XmlRead(qE, "UserValue", true);
                        _emmisivityMax.XmlRead(qE, "MaxValue", true);
                        _correctUserFFactor.XmlRead(qE, "CorrectUserFFactor", true, false);
                    }
                }

                nE = sE.Element("AssistFluid");

                if (nE != null)
                {
                    _assistFluidString.XmlRead(nE, "Connection", true);
                    _assistFluidRateUser.XmlRead(nE, "MassFlow", true);
                }

                nE = sE.Element("RadiationCalcs");

                if (nE != null)
                {
                    _radiationMethodString.XmlRead(nE, "Method", true);
                    _flameElementCount.XmlRead(nE, "FlameElementCount", true);
                    _elementPosition.XmlRead(nE, "ElementPosition", true);
                }

                nE = sE.Element("Flame");

                if (nE != null)
                {
                    _flameLengthMethodString.XmlRead(nE, "Method", true);
                    _flameLengthUserMultiplier.XmlRead(nE, "UserMultiplier", true);
                    _flameLengthUserPower.XmlRead(nE, "UserPower", true);
                    _flameTemperature.XmlRead(nE, "Temperature", true);

                    if (GetCase().FileVersionRead > 2)
                    {
                        _combAirRatio.XmlRead(nE, "CombustionAirRatio", true);
                    }
                }

                // Noise
                sE = El.Element("Noise");

                // Noise is required. Both the combustion-noise inputs and the ten-point reference
                // spectrum below come from it.
                if (sE == null)
                {
                    throw (new fsexFileException("Unable to find Tip:Noise"));
                }

                // The method is read into _oldCombNoiseMethodString. RecallFixUp copies it into
                // _combNoiseMethodString and uses it to choose a noise curve when no curve name
                // was saved.
                _oldCombNoiseMethodString.XmlRead(sE, "CombMethod", true);
                _combNoiseCurveString.XmlRead(sE, "CombNoiseCurve", true, false);
                _combNoiseHeatRelease.XmlRead(sE, "CombRefHeatRelease", true);
                _combNoisePeakFrequencyString.XmlReadAndNotify(sE, "CombPeakFrequency", true);
                _combNoiseEfficiency.XmlRead(sE, "CombEfficiency", true);

                nE = sE.Element("CombNoiseSpectrumData");

                if (nE == null)
                {
                    throw (new fsexFileException("Unable to find Tip:CombNoiseSpectrumData"));
                }

                // The spectrum must hold exactly ten CombNoiseSPL points. For example, a file with
                // 9 or 11 points throws instead of filling the array only part of the way.
                IEnumerable<XElement> splElements = (from np in nE.Elements("CombNoiseSPL") select np);

                if (splElements.Count() != 10)
                {
                    throw (new fsexFileException("Unexpected number of noise spectrum points"));
                }

                // Points are stored by position in document order. Each one is marked
                // dnsSpecified, whatever status it had before, and _combNoiseSpectrumData needs at
                // least ten slots.
                int noiseSpectrumIndex = 0;
                foreach (XElement np in splElements)
                {
                    _combNoiseSpectrumData[noiseSpectrumIndex].Value = generics.ReadFileDbl(np.Attribute("Noise").Value);
                    _combNoiseSpectrumData[noiseSpectrumIndex].Status = globals.StatusEnum.dnsSpecified;
                    noiseSpectrumIndex++;
                }

                _jetNoiseMethodString.XmlRead(sE, "JetNoiseMethod", true);

                // Purge
                sE = El.Element("PurgeInputData");

                // Purge inputs are optional. When the section is absent, the purge fields keep
                // their earlier values, and RecallFixUp still defaults an empty area basis to
                // "Stack".
                if (sE != null)
                {
                    _purgeFluid.XmlRead(sE, "PurgeFluid", true);
                    _purgeFixedVel.XmlRead(sE, "PurgeFixedVelocity", true);
                    _purgeFixedVolFlow.XmlRead(sE, "PurgeFixedVolumeFlow", true);
                    _purgeHUSAO2.XmlRead(sE, "PurgeHUSAO2", true);
                    _purgeHUSAHeight.XmlRead(sE, "PurgeHUSAHeight", true);
                    _purgeAreaBasis.XmlRead(sE, "PurgeAreaBasis", true);
                }

                // Emissions
                sE = El.Element("EmissionData");

                // The three basis values use the notifying read, while their rates use the plain
                // read.
                if (sE != null)
                {
                    _NOxBasis.XmlReadAndNotify(sE, "NOXBasis", true);
                    _NOxRate.XmlRead(sE, "NOXRate", true);
                    _COBasis.XmlReadAndNotify(sE, "COBasis", true);
                    _CORate.XmlRead(sE, "CORate", true);
                    _HCBasis.XmlReadAndNotify(sE, "HCBasis", true);
                    _HCRate.XmlRead(sE, "HCRate", true);

                    // The combustion-gas method and the efficiency fields exist only in files
                    // whose FileVersionCode is above 50100.
                    if (GetCase().CaseSummary.FileVersionCode > 50100)
                    {
                        _combGasMethod.XmlRead(sE, "CombustionGasMethod", true);
                        _useCombEffForHeatRelease.XmlRead(sE, "UseCombEffForHeatRelease", true);
                        _combEfficiency.XmlRead(sE, "CombustionEfficiency", true);
                        _hydrocarbonEfficiency.XmlRead(sE, "HydrocarbonEfficiency", true);
                        _aromaticEfficiency.XmlRead(sE, "AromaticEfficiency", true);
                        _COCH4Ratio.XmlRead(sE, "COCH4Ratio", true);
                        _H2SEfficiency.XmlRead(sE, "H2SEfficiency", true);
                    }
                    else
                    {
                        // For older files, only the method is given a defaulted marker value. The
                        // efficiency fields keep whatever values they already had.
                        _combGasMethod.DefaultedValue = "Emissions-preV5.2";
                    }
                }

                // DPCurveData
                sE = El.Element("DPCurves");

                if (sE != null)
                {
                    // The DP-curve settings are read before the point data, and the flow points
                    // below are built with GetDPCurveFlowQuantity.
                    _DPCurveMethodString.XmlRead(sE, "DPCurveMethodString", true, false);
                    _DPCurveReferenceMw.XmlRead(sE, "DPCurveReferenceMw", true);
                    _DPCurveReferenceT.XmlRead(sE, "DPCurveReferenceT", true);
                    _DPCurveInterpolationBasis.XmlRead(sE, "DPCurveInterpolation", true);
                    _DPCurveFlowBasis.XmlRead(sE, "DPCurveFlowBasis", true);
                    _DPCurveDPUnit.XmlRead(sE, "DPCurveDPUnit", true);
                    _DPCurveMassFlowUnit.XmlRead(sE, "DPCurveMassFlowUnit", true);
                    _DPCurveRefTUnit.XmlRead(sE, "DPCurveRefTUnit", true);
                    _DPCurveTypeUsedString.XmlRead(sE, "DPCurveTypeUsed", true);

                    nE = sE.Element("DPCurve");

                    // The three point arrays are replaced only when a DPCurve element exists. If
                    // it has no DPCurveData children, they become empty arrays. Without the
                    // element, the earlier arrays stay as they were.
                    if (nE != null)
                    {
                        IEnumerable<XElement> dpCurveElements = (from xn in nE.Elements("DPCurveData") select xn);

                        int i = 0;
                        _DPCurveFlowData = new dimnumber[dpCurveElements.Count()];
                        _DPCurveTipDPData = new dimnumber[dpCurveElements.Count()];
                        _DPCurveSealDPData = new dimnumber[dpCurveElements.Count()];

                        // Each DPCurveData row fills the same index in all three arrays, so the
                        // flow, tip DP and seal DP arrays always have the same length. Each row
                        // needs Flow, TipDP and SealDP attributes.
                        foreach (XElement xn in dpCurveElements)
                        {
                            // Flow points use a 0.0 to 10000.0 range argument, and both
                            // pressure-drop points use 0.01 to 2.0e+8.
                            _DPCurveFlowData[i] = new dimnumber(this, GetDPCurveFlowQuantity(), generics.ReadFileDbl(xn.Attribute("Flow").Value), 0.0, 10000.0);
                            _DPCurveTipDPData[i] = new dimnumber(this, fswFlaresim.UnitMgr.Pressure, generics.ReadFileDbl(xn.Attribute("TipDP").Value), 0.01, 2.0e+8);
                            _DPCurveSealDPData[i] = new dimnumber(this, fswFlaresim.UnitMgr.Pressure, generics.ReadFileDbl(xn.Attribute("SealDP").Value), 0.01, 2.0e+8);
                            i++;
                        }
                    }
                }

                // Results
                sE = El.Element("Results");

                // Results is required even for a case that has never been calculated. The
                // individual result values are read with false.
                if (sE == null)
                {
                    throw (new fsexFileException("Unable to find Tip:Results"));
                }

                _apiFlameLength.XmlRead(sE, "APIFlameLength", false);
                _emmisivity.XmlRead(sE, "Emmisivity", false);
                _machNumber.XmlRead(sE, "ExitMach", false);
                _velocity.XmlRead(sE, "ExitVelocity", false);
                _startVelocity.XmlRead(sE, "ExpandedJetVelocity", false);
                _flameLength.XmlRead(sE, "FlameLength", false);
                _heatRelease.XmlRead(sE, "HeatRelease", false);
                // FlameShapeCurveDisplay is read as a child element, not through an XmlRead
                // helper. If it is missing, Element returns null and reading .Value throws, which
                // the general catch wraps.
                _flameShapeCurveDisplay = generics.ReadFileInt(sE.Element("FlameShapeCurveDisplay").Value);
                _sonic.XmlRead(sE, "SonicVelocity", false);
                _volumeFlow.XmlRead(sE, "VolumeFlow", false);

                // Exit temperature, like the mole flows, is read only when FileVersionRead is
                // above 2.
                if (GetCase().FileVersionRead > 2)
                {
                    _exitTemperature.XmlRead(sE, "ExitTemperature", false);
                }

                // Results for Assist fluid
                nE = sE.Element("AssistFluid");

                if (nE != null)
                {
                    _assistFluidRate.XmlRead(nE, "MassFlow", false);
                    _assistFluidRatio.XmlRead(nE, "FluidRatio", false);
                }

                nE = sE.Element("EndOfTip");

                // Only the end-of-tip coordinates are read here. RecallFixUp calls
                // CalculateAbsCoordinates(true) on _endOfTip afterwards.
                if (nE != null)
                {
                    _endOfTip.X.XmlRead(nE, "X", false);
                    _endOfTip.Y.XmlRead(nE, "Y", false);
                    _endOfTip.Z.XmlRead(nE, "Z", false);
                    _windspeedAtTip.XmlRead(nE, "WindspeedAtTip", false);
                }

                // Flame Midpoints
                nE = sE.Element("FlameMidPoints");
                if (nE != null)
                {
                    // The midpoint array is rebuilt with one fswXYZ per FSMidPoint element. Each
                    // point is owned by this tip, and its X, Y and Z are set as calculation values
                    // from required attributes.
                    IEnumerable<XElement> fmY = (from fmp in nE.Elements("FSMidPoint") select fmp);
                    _flameMidPoints = new fswXYZ[fmY.Count()];

                    int j = 0;
                    foreach (XElement fmNP in fmY)
                    {
                        _flameMidPoints[j] = new fswXYZ(this);
                        _flameMidPoints[j].X.CalculationValue = generics.ReadFileDbl(fmNP.Attribute("X").Value);
                        _flameMidPoints[j].Y.CalculationValue = generics.ReadFileDbl(fmNP.Attribute("Y").Value);
                        _flameMidPoints[j].Z.CalculationValue = generics.ReadFileDbl(fmNP.Attribute("Z").Value);
                        j++;
                    }
                }

                // Flame Shape
                nE = sE.Element("FlameShape");

                if (nE != null)
                {
                    IEnumerable<XElement> fsY = (from fsp in nE.Elements("FSPoint") select fsp);

                    // _flameShapePoints is kept equal to the length of _flameShape, so code that
                    // uses the count matches the array.
                    _flameShape = new fswXYZ[fsY.Count()];
                    _flameShapePoints = fsY.Count();

                    int j = 0;
                    foreach (XElement fsNP in fsY)
                    {
                        _flameShape[j] = new fswXYZ(this);
                        _flameShape[j].X.CalculationValue = generics.ReadFileDbl(fsNP.Attribute("X").Value);
                        _flameShape[j].Y.CalculationValue = generics.ReadFileDbl(fsNP.Attribute("Y").Value);
                        _flameShape[j].Z.CalculationValue = generics.ReadFileDbl(fsNP.Attribute("Z").Value);
                        j++;
                    }
                }

                // Noise
                nE = sE.Element("Noise");

                if (nE != null)
                {
                    _noiseDistance.XmlRead(nE, "Distance", false);
                    _noise.XmlRead(nE, "PointSPL", false);

                    _noiseCurveDisplay.XmlRead(nE, "NoiseCurveDisplay", true);

                    // A saved spectrum must have exactly ten SPL points. The total, combustion and
                    // jet noise arrays are filled in parallel at the same index j.
                    XElement snE = nE.Element("Spectrum");

                    if (snE != null)
                    {

                        IEnumerable<XElement> spY = (from sp in snE.Elements("SPL") select sp);

                        if (spY.Count() != 10)
                        {
                            throw (new fsexFileException("Unexpected number of noise spectrum points"));
                        }

                        int j = 0;
                        foreach (XElement spNP in spY)
                        {
                            _noiseSpectrum[j] = generics.ReadFileDbl(spNP.Attribute("Noise").Value);
                            _combNoiseSpectrum[j] = generics.ReadFileDbl(spNP.Attribute("CombNoise").Value);
                            _jetNoiseSpectrum[j] = generics.ReadFileDbl(spNP.Attribute("JetNoise").Value);
                            j++;
                        }
                    }
                }

                // Pressure Drop
                nE = sE.Element("PressureDrop");

                if (nE != null)
                {
                    // IsCritical, like FlameShapeCurveDisplay, is a child element parsed as an
                    // integer. If it is missing, the read fails and the error is wrapped.
                    _isCritical = generics.ReadFileInt(nE.Element("IsCritical").Value);
                    _contraction.XmlRead(nE, "ContractionCoefficient", false);
                    _tipBackPressure.XmlRead(nE, "TipBackPressure", false);
                    _tipTotalBackPressure.XmlRead(nE, "TipTotalBackPressure", false);
                    _tipOutletPressure.XmlRead(nE, "TipOutletPressure", false);
                    _tipTotalOutletPressure.XmlRead(nE, "TipTotalOutletPressure", false);
                    _sealBackPressure.XmlRead(nE, "SealBackPressure", false);
                    _sealTotalBackPressure.XmlRead(nE, "SealTotalBackPressure", false);
                    _stackBackPressure.XmlRead(nE, "StackBackPressure", false);
                    _stackTotalBackPressure.XmlRead(nE, "StackTotalBackPressure", false);
                    _tipTotalDP.XmlRead(nE, "TipTotalDP", false);
                    _sealTotalDP.XmlRead(nE, "SealTotalDP", false);
                    _stackTotalDP.XmlRead(nE, "StackTotalDP", false);
                    _tipDP.XmlRead(nE, "TipDP", false);
                    _sealDP.XmlRead(nE, "SealDP", false);
                    _stackDP.XmlRead(nE, "StackDP", false);
                }

                // CombustionResults
                nE = sE.Element("CombustionResults");

                if (nE != null)
                {
                    _adiabaticFlameTemp.XmlRead(nE, "AdiabaticFlameTemperature", false);
                    _flameTemperatureCalc.XmlRead(nE, "FlameTemperatureCalculated", false);

                    // read in the flue gas list
                    fswComponents co = GetCase().Components;

                    // Each flue-gas mass entry is matched to a case component by its ProductName.
                    // Names with no matching component are skipped. Matched entries are added to
                    // whatever _combGases already holds.
                    foreach (XElement mF in (from mf in nE.Elements("CombustionGasMassFlow") select mf))
                    {
                        string propName = mF.Attribute("ProductName").Value;

                        fswComponent c = co.GetComponentName(propName);
                        if (c != null)
                        {
                            FlueGasComponent FGC = new FlueGasComponent(this, c);
                            FGC.Mass.CalculationValue = generics.ReadFileDbl(mF.Value);
                            _combGases.Add(FGC);
                        }
                    }

                    _totalCombGasMass.XmlRead(nE, "TotalCombustionGasMass", false);

                    // Mole values are written into an existing dimnumber found by product name
                    // through GetFlueGasMole. When that returns null, the entry is ignored.
                    foreach (XElement mF in (from mf in nE.Elements("CombustionGasMoleFlow") select mf))
                    {
                        string propName = mF.Attribute("ProductName").Value;

                        dimnumber fgcMole = GetFlueGasMole(propName);
                        if (fgcMole != null)
                        {
                            fgcMole.CalculationValue = generics.ReadFileDbl(mF.Value);
                        }
                    }

                    // If either combustion-gas total comes back unknown, RecallFixUp rebuilds it
                    // by summing _combGases.
                    _totalCombGasMole.XmlRead(nE, "TotalCombustionGasMole", false);
                }

                // PurgeGasResults
                nE = sE.Element("PurgeGasResults");

                if (nE != null)
                {
                    _purgeFixVelCalcFlow.XmlRead(nE, "PurgeFixVelCalcFlow", false);
                    _purgeFixVolFlowCalcVel.XmlRead(nE, "PurgeFixVolFlowCalcVel", false);
                    _purgeFixVolFlowCalcFlow.XmlRead(nE, "PurgeFixVolFlowCalcFlow", false);
                    _purgeAPICalcVel.XmlRead(nE, "PurgeAPICalcVel", false);
                    _purgeAPICalcFlow.XmlRead(nE, "PurgeAPICalcFlow", false);
                    _purgeHUSACalcVel.XmlRead(nE, "PurgeHUSACalcVel", false);
                    _purgeHUSACalcFlow.XmlRead(nE, "PurgeHUSACalcFlow", false);
                    _purgeRedHUSACalcVel.XmlRead(nE, "PurgeRedHUSACalcVel", false);
                    _purgeRedHUSACalcFlow.XmlRead(nE, "PurgeRedHUSACalcFlow", false);
                }

                // XmlDynRead is given the whole tip element, not one of the sections above, and
                // runs after every fixed section has been read.
                XmlDynRead(El);

                // Whether the results count as usable depends only on the API flame length being
                // known. No other result value is checked.
                if (_apiFlameLength.IsUnknown)
                {
                    _resultsok = false;
                }
                else
                {
                    _resultsok = true;
                }
            }
            catch (fsexFlaresimException ex)
            {
                // Flaresim exceptions, including the ones thrown above for missing sections, are
                // passed on without being wrapped.
                throw (ex);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a null attribute, a parse error or an index out of
                // range, becomes a file exception with the original kept as the inner exception.
                throw (new fsexFileException("Unknown error reading Tip", ex));
            }
        }

        /// <summary>
        /// Finishes loading a tip: it resolves stored names into objects, reapplies defaults that
        /// depend on the radiation method and expert mode, fills in totals missing from older
        /// files, and converts the old combustion-noise method into a curve. Expert mode is copied
        /// first because the status changes further down depend on it.
        /// </summary>
        public void RecallFixUp()
        {
            _expertMode.CalculationValue = GetCase().CalcOptions.ExpertMode.Value;

            // The choice list is refreshed before the name is resolved. An empty name means no
            // stack. Unlike the fluids, a name that is not found is not cleared here.
            _onStackString.SetObjectChoices();
            // then update objects
            if (_onStackString.Value != "")
            {
                _onStack = GetCase().Stacks.GetStackName(_onStackString.Value);
            }
            else
            {
                _onStack = null;
            }

            _primaryFluidString.SetObjectChoices();
            _secondaryFluidString.SetObjectChoices();
            _purgeFluid.SetObjectChoices("Nitrogen|Methane");

            if (_primaryFluidString.Value != "")
            {
                _tipFluid[0] = GetCase().Fluids.GetFluidName(_primaryFluidString.Value);
            }
            else
            {
                _tipFluid[0] = null;
            }

            // A fluid name that no longer matches any case fluid is cleared. For example, a saved
            // primary fluid that has been deleted from the case leaves _tipFluid[0] null and the
            // string empty, so no dangling name stays behind.
            if (_tipFluid[0] == null)
            {
                _primaryFluidString.Value = "";
            }

            if (_secondaryFluidString.Value != "")
            {
                _tipFluid[1] = GetCase().Fluids.GetFluidName(_secondaryFluidString.Value);
            }
            else
            {
                _tipFluid[1] = null;
            }

            if (_tipFluid[1] == null)
            {
                _secondaryFluidString.Value = "";
            }

            // The purge fluid is looked up whatever its value, including an empty one. Its choices
            // are limited to the two names set just above.
            _purgeFluidObj = GetCase().Fluids.GetFluidName(_purgeFluid.Value);

            _assistFluidString.SetObjectChoices();

            if (_assistFluidString.Value != "")
            {
                _assistFluid = GetCase().AssistFluids.GetAssistFluidName(_assistFluidString.Value);
            }
            else
            {
                _assistFluid = null;
            }

            if (_endOfTip != null)
            {
                _endOfTip.CalculateAbsCoordinates(true);
            }

            // The element position from the file is saved before the Global branch can overwrite
            // it, so the tip-position check uses the stored value. For example, a file value of 40
            // with the API method sets the error even if the global position is 50.
            double savePos = _elementPosition.Value;

            // "Global" copies the radiation method, element count and element position from the
            // case's calculation options. Any other value is treated as a method name and looked
            // up directly.
            if (_radiationMethodString.Value == "Global")
            {
                _radiationMethodInfo = GetCase().CalcOptions.RadiationMethodInfo;
                _flameElementCount.CalculationValue = GetCase().CalcOptions.WorkingFlameElementCount.CalculationValue;
                _elementPosition.CalculationValue = GetCase().CalcOptions.WorkingElementPosition.CalculationValue;
            }
            else
            {
                _radiationMethodInfo = fswFlaresim.GetRadiationMethodInfo(_radiationMethodString.Value);
            }
            _radiationObj = _radiationMethodInfo.CreateRadiationObject();

            _tipPositionError = false;
            // Only these two methods flag a tip-position error, and only when the saved position
            // is not exactly 50.
            if (_radiationMethodInfo.MenuName == "Flaresim API" || _radiationMethodInfo.MenuName == "Brzustowski")
            {
                if (savePos != 50)
                {
                    _tipPositionError = true;
                }
            }

            // Defaults always follow the chosen method. FixInput statuses are relaxed to
            // FixDefault, but when expert mode is off the block below sets all four fields back to
            // FixInput.
            _defFlameElementCount.FixedValue = _radiationMethodInfo.DefaultFlameElements;
            _defElementPosition.FixedValue = _radiationMethodInfo.DefaultElementPosition;

            if (_flameElementCount.Status == globals.StatusEnum.dnsFixInput)
            {
                _flameElementCount.Status = globals.StatusEnum.dnsFixDefault;
            }

            if (_elementPosition.Status == globals.StatusEnum.dnsFixInput)
            {
                _elementPosition.Status = globals.StatusEnum.dnsFixDefault;
            }

            if (_expertMode.Value == false)
            {
                _radiationMethodString.Status = globals.StatusEnum.dnsFixInput;
                _flameElementCount.Status = globals.StatusEnum.dnsFixInput;
                _elementPosition.Status = globals.StatusEnum.dnsFixInput;
                _flameLengthMethodString.Status = globals.StatusEnum.dnsFixInput;
            }

            // Check if these are unknown now, they could ahve been read in from old file...
            if (_totalCombGasMass.IsUnknown)
            {
                _totalCombGasMass.Value = 0.0;
                foreach (FlueGasComponent p in _combGases)
                {
                    _totalCombGasMass.Value += p.Mass.IsUnknown ? 0.0 : p.Mass.Value;
                }
            }

            if (_totalCombGasMole.IsUnknown)
            {
                _totalCombGasMole.Value = 0.0;
                foreach (FlueGasComponent p in _combGases)
                {
                    _totalCombGasMole.Value += p.Mole.IsUnknown ? 0.0 : p.Mole.Value;
                }
            }

            // An empty jet-noise method falls back to "Flaresim".
            if (_jetNoiseMethodString.Value == string.Empty)
            {
                _jetNoiseMethodString.Value = "Flaresim";
            }

            // A WellTest tip always gets its seal type fixed to "None", whatever the file held.
            if (_tipType.Value == "WellTest")
            {
                _sealType.FixedValue = "None";
            }

            // A negative theta2 is shifted up by one full turn. For example, -0.5 becomes about
            // 5.783 radians.
            if (_theta2.Value < 0.0)
            {
                _theta2.Value += 2.0 * System.Math.PI;
            }

            if (_sealDiamBasis.Value == "")
            {
                _sealDiamBasis.FixedDefaultedValue = "Tip";
            }

            if (_purgeAreaBasis.Value == "")
            {
                _purgeAreaBasis.FixedDefaultedValue = "Stack";
            }

            // convert ancient combnoisemethod into CombNoiseCurve, this is where it was used to be located.
            _combNoiseMethodString.CopyValueAndStatus(_oldCombNoiseMethodString);

            // Handle new method where a combnoise curve name is entered.
            _combNoiseMethodString.Value = _oldCombNoiseMethodString.Value.Contains("Reference") ? "Reference Curve" : _oldCombNoiseMethodString.Value;

            // If a string is in combnoise curve handle it.
            if (_combNoiseCurveString.Value != "")
            {
                // Curve called.
                NoiseCurve nc = fswFlaresim.NoiseCurves.GetNoiseCurve(_combNoiseCurveString.Value);

                // check for real case where curve is named in file.
                if (nc != null)
                {
                    // got a real match on curve name.
                    if (nc.CurveType == "Internal")
                    {
                        // read from file was internal, just straight through
                        _combNoiseCurve = nc;
                    }

                    else if (nc.Compare(this) == true)
                    {
                        // was user type but equals the user already entered, just straight through
                        _combNoiseCurve = nc;
                    }

                    else
                    {
                        // was user type but didnt equal the user entered, add to list with modified name
                        _combNoiseCurveString.DefaultedValue = _combNoiseCurveString.Value + "-file";
                        // The named user curve differs from the one already loaded, so a separate
                        // curve is created under the name now held in _combNoiseCurveString,
                        // filled through UpdateFromTip and added to the global curve list. The
                        // existing curve is left untouched.
                        _combNoiseCurve = new NoiseCurve(_combNoiseCurveString.Value, "User");
                        _combNoiseCurve.UpdateFromTip(this);
                        fswFlaresim.NoiseCurves.Add(_combNoiseCurve);
                    }
                }
                else
                {
                    // nothing but the name called, assume it was modified in some way since name was picked.
                    _combNoiseCurveString.DefaultedValue = _combNoiseCurveString.Value + "-file";
                    // The same path is used when no curve has the saved name, so the tip keeps a
                    // user curve built from its own data.
                    _combNoiseCurve = new NoiseCurve(_combNoiseCurveString.Value, "User");
                    _combNoiseCurve.UpdateFromTip(this);
                    fswFlaresim.NoiseCurves.Add(_combNoiseCurve);
                }
            }
            else
            {
                // no combnoise curve, convert it.

                switch (_oldCombNoiseMethodString.Value)
                {
                    // With no saved curve name, the old method string decides the curve. "User
                    // Reference" keeps that label as the curve string but points at the Standard
                    // curve, and any unrecognised value falls back to Standard.
                    case "LowNoise Reference":
                        _combNoiseCurve = fswFlaresim.NoiseCurves.GetNoiseCurve("Low Noise");
                        _combNoiseCurveString.Value = "Low Noise";
                        break;
                    case "Standard Reference":
                        _combNoiseCurve = fswFlaresim.NoiseCurves.GetNoiseCurve("Standard");
                        _combNoiseCurveString.Value = "Standard";
                        break;
                    case "User Reference":
                        _combNoiseCurve = fswFlaresim.NoiseCurves.GetNoiseCurve("Standard");
                        _combNoiseCurveString.Value = "User Reference";
                        break;
                    default:
                        _combNoiseCurve = fswFlaresim.NoiseCurves.GetNoiseCurve("Standard");
                        _combNoiseCurveString.Value = "Standard";
                        break;
                }
            }

            // Each dynamics array is built only when it is still null and then filled from the
            // fluid data. An array that already exists is left unchanged.
            if (_diT == null)
            {
                _diT = new dnumResultArray(this, fswFlaresim.UnitMgr.Temperature, _diMaxInput, 10.0, 1000.0);
                UpdateDynamicsTemperatureWithFluidData();
            }

            // The molecular-weight array uses a unitless quantity with a 2.0 to 1000.0 range
            // argument, and the temperature array uses 10.0 to 1000.0.
            if (_diMW == null)
            {
                _diMW = new dnumResultArray(this, fswFlaresim.UnitMgr.UnitLess, _diMaxInput, 2.0, 1000.0);
                UpdateDynamicsMolWtWithFluidData();
            }

            // The LHV array is sized by _diMaxInput like the other two and uses a 0.0 to 1.0E+08
            // range argument.
            if (_diLHV == null)
            {
                _diLHV = new dnumResultArray(this, fswFlaresim.UnitMgr.MassEnergy, _diMaxInput, 0.0, 1.0E+08);
                UpdateDynamicsLHVWithFluidData();
            }
        }
    }
}
