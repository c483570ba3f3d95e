/*
 * Handles changes to the flare tip's string-valued inputs and exposes its flame, noise and purge
 * data. Each handler maps the new text to an enum member, a lookup object or a freshly unit-typed
 * value, pushes defaults into dependent inputs, and then asks the views to refresh. The radiation
 * method selection sets the flame element count, the element position, the F-factor method and the
 * flame length method. Fluid, assist fluid and stack names are resolved against the case's
 * collections, and the text is blanked when no match exists. The remaining members are read-only
 * accessors for flame shape points, noise spectra, tip end location and purge inputs and results,
 * plus a flame display index that refreshes the results view when it changes.
 */
using System;
using System.Linq;
using System.ServiceModel;
using C1.Win.C1FlexGrid;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Flaresim.Engineering;


namespace Flaresim
{
    public partial class fswTip : fswObj, ICaseStudy
    {
        // Notification procedures
        private void NotifyPeakFrequency(stringvalue S)
        {
            // The handler reads the backing field, not S, and matches text exactly. "62.5" maps to
            // cpf63, and any unlisted text, for example "4000", falls back to the 500 Hz member.
            switch (_combNoisePeakFrequencyString.Value) {
                case "62.5": _combNoisePeakFrequency = globals.fswCombNoisePeakFrequency.cpf63; break;
                case "125": _combNoisePeakFrequency = globals.fswCombNoisePeakFrequency.cpf125; break;
                case "250": _combNoisePeakFrequency = globals.fswCombNoisePeakFrequency.cpf250; break;
                case "500": _combNoisePeakFrequency = globals.fswCombNoisePeakFrequency.cpf500; break;
                case "1000": _combNoisePeakFrequency = globals.fswCombNoisePeakFrequency.cpf1000; break;
                case "2000": _combNoisePeakFrequency = globals.fswCombNoisePeakFrequency.cpf2000; break;
                default: _combNoisePeakFrequency = globals.fswCombNoisePeakFrequency.cpf500; break;
            }
        }

        private void NotifyRadiationMethod(stringvalue S)
        {
            // "Global" makes the tip follow the case-wide calculation options instead of a method
            // chosen for this tip alone.
            if (_radiationMethodString.Value == "Global")
            {
                _radiationMethodInfo = GetCase().CalcOptions.RadiationMethodInfo;

                // In both branches the default element count and position always show the active
                // method's defaults.
                _defFlameElementCount.FixedValue = _radiationMethodInfo.DefaultFlameElements;
                _defElementPosition.FixedValue = _radiationMethodInfo.DefaultElementPosition;

                // In global mode the working count and position are pinned to the case's user
                // values, not to the method defaults.
                _flameElementCount.FixedValue = GetCase().CalcOptions.UserFlameElementCount.CalculationValue;
                _elementPosition.FixedValue = GetCase().CalcOptions.UserElementPosition.CalculationValue;

                // The F-factor method is forced to the method default only when the method does
                // not accept an external F-factor; otherwise the current choice is kept.
                if (!_radiationMethodInfo.ExternalFFactor)
                {
                    _fFactorMethodString.FixedValue = _radiationMethodInfo.DefaultFFactorMethod;
                }

                // The flame length method stays free only when expert mode is on and the method
                // supports an external flame shape; in every other combination it is pinned to the
                // method default.
                if (!GetCase().CalcOptions.ExpertMode.Value || !_radiationMethodInfo.ExternalFlameShape)
                {
                    _flameLengthMethodString.FixedValue = _radiationMethodInfo.DefaultFlameLengthMethod;
                }
            }
            else
            {
                // A tip-specific method is looked up by name in the application-wide list rather
                // than taken from the case options.
                _radiationMethodInfo = Flaresim.fswFlaresim.GetRadiationMethodInfo(_radiationMethodString.Value);

                _defFlameElementCount.FixedValue = _radiationMethodInfo.DefaultFlameElements;
                _defElementPosition.FixedValue = _radiationMethodInfo.DefaultElementPosition;

                // The element count is reset to the new method's default only for multi-element
                // methods, and only while its status is fixed default or fixed input; any other
                // status keeps the current value.
                if (_radiationMethodInfo.MultipleFlameElements)
                {
                    if (_flameElementCount.Status == globals.StatusEnum.dnsFixDefault || _flameElementCount.Status == globals.StatusEnum.dnsFixInput)
                    {
                        _flameElementCount.FixedDefault = _radiationMethodInfo.DefaultFlameElements;
                    }
                }

                // Element position follows the same rule: it is reset only for methods with a
                // variable position and only from a fixed default or fixed input status.
                if (_radiationMethodInfo.VariableElementPosition)
                {
                    if (_elementPosition.Status == globals.StatusEnum.dnsFixDefault || _elementPosition.Status == globals.StatusEnum.dnsFixInput)
                    {
                        _elementPosition.FixedDefaultValue = _radiationMethodInfo.DefaultElementPosition;
                    }
                }

                if (!_radiationMethodInfo.ExternalFFactor)
                {
                    _fFactorMethodString.FixedValue = _radiationMethodInfo.DefaultFFactorMethod;
                }

                if (!GetCase().CalcOptions.ExpertMode.Value || !_radiationMethodInfo.ExternalFlameShape)
                {
                    _flameLengthMethodString.FixedValue = _radiationMethodInfo.DefaultFlameLengthMethod;
                }
                else
                {
                    // When the flame length method is free, the method default is written through
                    // FixedDefaultedValue instead of the FixedValue setter used in the pinned
                    // case.
                    _flameLengthMethodString.FixedDefaultedValue = _radiationMethodInfo.DefaultFlameLengthMethod;
                }
            }

            // The radiation object is rebuilt from _radiationMethodInfo after either branch, so
            // the calculation object always matches the selected method.
            _radiationObj = _radiationMethodInfo.CreateRadiationObject();
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        private void NotifyTipType(stringvalue S)
        {
            // A well test tip gets its seal type forced to "None". Any other tip type only has the
            // seal type's status set to specified, and its value is left as it is.
            if (_tipType.Value == "WellTest")
            {
                _sealType.FixedValue = "None";
            }
            else
            {
                _sealType.Status = globals.StatusEnum.dnsSpecified;
            }

            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            // The dynamics view is refreshed only when one has been created.
            if (_dynView != null)
            {
                DynamicsUpdateView(this, globals.fswUpdateViewEnum.uvData);
            }

        }

        private void NotifyFFactorMethod(stringvalue S)
        {
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        private void NotifyFlameLengthMethod(stringvalue S)
        {
            // The condition matches the one in NotifyRadiationMethod. When it holds, any value
            // other than the method default is reverted first and an exception is then thrown, so
            // the caller sees the default restored and UpdateView is skipped.
            if (!GetCase().CalcOptions.ExpertMode.Value || !_radiationMethodInfo.ExternalFlameShape)
            {
                if (_flameLengthMethodString.Value != _radiationMethodInfo.DefaultFlameLengthMethod)
                {
                    _flameLengthMethodString.FixedValue = _radiationMethodInfo.DefaultFlameLengthMethod;
                    throw (new ErrorHandling.fsexFlaresimException("Cannot customise Flame Length Method for selected Radiation Method"));
                }
            }
            
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        private void NotifyPrimaryFluid(stringvalue S)
        {
            // Slot 0 of _tipFluid holds the primary fluid. A name not found in the case yields
            // null, and the text is cleared so the string and the object agree.
            _tipFluid[0] = GetCase().Fluids.GetFluidName(_primaryFluidString.Value);
            if (_tipFluid[0] == null)
            {
                _primaryFluidString.Value = "";
            }
            
            UpdateView(this,globals.fswUpdateViewEnum.uvReferences);
            // Mass and mole quantities are recomputed after the refresh because they depend on the
            // selected fluid.
            UpdateMassMole();
        }

        private void NotifySecondaryFluid(stringvalue S)
        {
            // Slot 1 holds the secondary fluid and is resolved and cleared the same way as the
            // primary.
            _tipFluid[1] = GetCase().Fluids.GetFluidName(_secondaryFluidString.Value);
            if (_tipFluid[1] == null)
            {
                _secondaryFluidString.Value = "";
            }
            
            UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            UpdateMassMole();
        }

        private void NotifyAssistFluid(stringvalue S)
        {
            // An assist fluid name with no match in the case's assist fluid list blanks the text.
            _assistFluid = GetCase().AssistFluids.GetAssistFluidName(_assistFluidString.Value);
            if (_assistFluid == null)
            {
                _assistFluidString.Value = "";
            }
            
            UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
        }

        private void NotifyPurgeFluid(stringvalue S)
        {
            // Nitrogen and Methane are not looked up among the case fluids, so _purgeFluidObj
            // keeps its previous value for those two choices.
            if ((_purgeFluid.Value != "Nitrogen") && (_purgeFluid.Value != "Methane"))
            {
                _purgeFluidObj = GetCase().Fluids.GetFluidName(_purgeFluid.Value);
            }
            
            UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            // Purge results are cleared after every fluid change so results from the old fluid are
            // not left in place.
            ClearPurgeResults(null);
        }

        private void NotifyPurgeAreaBasis(stringvalue S)
        {
            // A change of area basis only discards the existing purge results.
            ClearPurgeResults(null);
        }

        private void NotifyOnStack(stringvalue S)
        {
            // An unknown stack name leaves _onStack null and blanks the text.
            _onStack = GetCase().Stacks.GetStackName(_onStackString.Value);
            if (_onStack == null)
            {
                _onStackString.Value = "";
            }
            
            UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
        }



        /// <summary>
        /// Each basis gives the NOx rate its own quantity type. A new dimnumber replaces the old
        /// one, so an earlier entry is dropped. Sintef and Shore take mass flow with 0 and 1000 as
        /// the last arguments, and the other bases take 0 and 100. Text matching no case leaves
        /// _NOxRate unchanged.
        /// </summary>
        public void NotifyNOxBasis(stringvalue S)
        {
            //Adjust value to the correct unit
            switch (_NOxBasis.Value)
            {
                case "Mass/Heat Release":
                    _NOxRate = new dimnumber(this,fswFlaresim.UnitMgr.MassHeat,Constants.Defines.UNKNOWN,0.0,100.0);
                    break;

                case "Mass/Mass Flare Fluid":
                    _NOxRate = new dimnumber(this,fswFlaresim.UnitMgr.MassMass,Constants.Defines.UNKNOWN,0.0,100.0);
                    break;

                case "Mass/Moles Flare Fluid":
                    _NOxRate = new dimnumber(this,fswFlaresim.UnitMgr.MassMole,Constants.Defines.UNKNOWN,0.0,100.0);
                    break;

                case "Sintef Method":
                    _NOxRate = new dimnumber(this,fswFlaresim.UnitMgr.MassFlow,Constants.Defines.UNKNOWN,0,1000);
                    break;

                case "Shore Method":
                    _NOxRate = new dimnumber(this,fswFlaresim.UnitMgr.MassFlow,Constants.Defines.UNKNOWN,0,1000);
                    break;
            }
        }
        /// <summary>
        /// CO has no Sintef or Shore case, so those bases leave _CORate as it was.
        /// </summary>
        public void NotifyCOBasis(stringvalue S)
        {
            //Adjust value to the correct unit
            switch (_COBasis.Value)
            {
                case "Mass/Heat Release":
                    _CORate = new dimnumber(this,fswFlaresim.UnitMgr.MassHeat,Constants.Defines.UNKNOWN,0.0,100.0);
                    break;

                case "Mass/Mass Flare Fluid":
                    _CORate = new dimnumber(this,fswFlaresim.UnitMgr.MassMass,Constants.Defines.UNKNOWN,0.0,100.0);
                    break;

                case "Mass/Moles Flare Fluid":
                    _CORate = new dimnumber(this,fswFlaresim.UnitMgr.MassMole,Constants.Defines.UNKNOWN,0.0,100.0);
                    break;
            }
        }
        /// <summary>
        /// Unlike NOx, the Sintef basis here uses mass per heat release rather than mass flow.
        /// Shore is not handled and leaves _HCRate unchanged.
        /// </summary>
        public void NotifyHCBasis(stringvalue S)
        {
            //See case NOx Basis
            switch (_HCBasis.Value)
            {
                case "Mass/Heat Release":
                    _HCRate = new dimnumber(this,fswFlaresim.UnitMgr.MassHeat,Constants.Defines.UNKNOWN,0.0,100.0);
                    break;

                case "Mass/Mass Flare Fluid":
                    _HCRate = new dimnumber(this, fswFlaresim.UnitMgr.MassMass, Constants.Defines.UNKNOWN, 0.0, 100.0);
                    break;

                case "Mass/Moles Flare Fluid":
                    _HCRate = new dimnumber(this,fswFlaresim.UnitMgr.MassMole,Constants.Defines.UNKNOWN,0.0,100.0);
                    break;

                case "Sintef Method":
                    _HCRate = new dimnumber(this, fswFlaresim.UnitMgr.MassHeat, Constants.Defines.UNKNOWN, 0.0, 100.0);
                    break;
            }
        }

        public void NotifyNoiseCurve(stringvalue S)
        {
            // When no curve matches the name, nothing is changed.
            NoiseCurve current = Flaresim.fswFlaresim.NoiseCurves.GetNoiseCurve(_combNoiseCurveString.Value);
            if (current != null)
            {
                _combNoiseCurve = current;
                // The reference duty is copied into the tip's heat release input.
                _combNoiseHeatRelease.Value = current.ReferenceDuty;
                // Exactly ten frequency entries are copied, so the chosen curve must have at least
                // ten.
                for (int Idx = 0; Idx < 10; Idx++)
                {
                    _combNoiseSpectrumData[Idx].FixedDefaultValue = current.FrequencyData[Idx].Noise;
                }
                // An internal curve named "Standard" gives "Standard Reference", any other
                // internal curve gives "Low Noise Reference", and every non-internal curve gives
                // "User Reference".
                if (current.CurveType=="Internal") {
                    _oldCombNoiseMethodString.Value = current.CurveName=="Standard" ?"Standard Reference":"Low Noise Reference";
                }
                else
                {
                    _oldCombNoiseMethodString.Value = "User Reference";
                }

            }
        }

        public void NotifyCombNoiseMethod(stringvalue S)
        {
            // Any method text containing "Reference" is resolved from the current curve.
            // _combNoiseCurve is dereferenced without a null check, so a curve must already be
            // set.
            if (_combNoiseMethodString.Value.Contains("Reference"))
            {
                if (_combNoiseCurve.CurveType == "Internal")
                {
                    _oldCombNoiseMethodString.Value = _combNoiseCurve.CurveName == "Standard" ? "Standard Reference" : "Low Noise Reference";
                }
                else
                {
                    _oldCombNoiseMethodString.Value = "User Reference";
                }
            }
            else
            {
                // Non-reference methods are copied across with their status as well as their
                // value.
                _oldCombNoiseMethodString.CopyValueAndStatus(_combNoiseMethodString);
            }
        }

        public void NotifyDpCurveMethod(stringvalue S)
        {
            // Nothing is changed when the name matches no DP curve.
            DPCurve current = Flaresim.fswFlaresim.DPCurves.GetDPCurve(_DPCurveMethodString.Value);

            unitmanagermain UnitMgr = Flaresim.fswFlaresim.UnitMgr;

            if (current != null)
            {
                _DPCurveUsed = current;

                _DPCurveReferenceMw.Value = current.ReferenceMw;
                _DPCurveReferenceT.Value = current.ReferenceT;

                // Despite the local names, massHelp fills the flow array and flowHelp, read from
                // the "TipDP" column, fills the tip pressure-drop array.
                double[] flowHelp = GetVarValsfromDPCurve(_DPCurveMethodString.Value, "TipDP", false, false);
                double[] sealHelp = GetVarValsfromDPCurve(_DPCurveMethodString.Value, "SealDP", false, false);
                double[] massHelp = GetVarValsfromDPCurve(_DPCurveMethodString.Value, "MassFlow", false, false);

                // The flow basis is set and its type change applied before the arrays are built,
                // so GetDPCurveFlowQuantity below runs with the new basis in place.
                _DPCurveFlowBasis.Value = current.DataType;
                this.ChangeDpCurveFlowBasisType();

                _DPCurveMassFlowUnit.Value =  current.MassFlowUnit;
                _DPCurveDPUnit.Value = current.DPUnit;
                _DPCurveRefTUnit.Value = current.ReferenceTunit;

                // The flow and tip arrays take their size from the TipDP column. The loop indexes
                // massHelp and sealHelp up to that same count, so those columns need at least as
                // many entries.
                _DPCurveFlowData = new dimnumber[flowHelp.Count()];
                _DPCurveTipDPData = new dimnumber[flowHelp.Count()];
                _DPCurveSealDPData = new dimnumber[sealHelp.Count()];

                for (int i = 0; i < flowHelp.Count(); i++)
                {
                    _DPCurveFlowData[i] = new dimnumber(this, GetDPCurveFlowQuantity(), Constants.Defines.UNKNOWN, 0.0, 10000);
                    _DPCurveFlowData[i].CalculationValue = massHelp[i];
                    // Pressure entries use the unit manager's pressure quantity with 0.01 and
                    // 200000000 as the last arguments.
                    _DPCurveTipDPData[i] = new dimnumber(this, UnitMgr.Pressure, Constants.Defines.UNKNOWN, 0.01, System.Convert.ToDouble(200000000));
                    _DPCurveTipDPData[i].CalculationValue = flowHelp[i];
                    _DPCurveSealDPData[i] = new dimnumber(this, UnitMgr.Pressure, Constants.Defines.UNKNOWN, 0.01, System.Convert.ToDouble(200000000));
                    _DPCurveSealDPData[i].CalculationValue = sealHelp[i];
                }
            }

            
        }

        public void NotifyRefHeatRelease(dimnumber N)
        {
            // Only user curves take edits to the reference heat release; internal curves keep
            // their stored duty.
            if (_combNoiseCurve != null && _combNoiseCurve.CurveType == "User")
            {
                _combNoiseCurve.ReferenceDuty = _combNoiseHeatRelease.Value;
            }
        }



        public string GetFFactorMethod()
        {
            // Returns the radiation method's default F-factor method, not the tip's own
            // _fFactorMethodString.
            return _radiationMethodInfo.DefaultFFactorMethod;
        }

        public string GetFlameLengthMethod()
        {
            // Returns the radiation method's menu name, not the value of _flameLengthMethodString.
            return _radiationMethodInfo.MenuName;
        }

        public dimnumber GetFlameX(int Idx)
        {
            dimnumber retVar = null;
            try
            {
                // Returns null when there is no shape or the index lies outside 0 to
                // _flameShapePoints minus 1; any exception also yields null. GetFlameY and
                // GetFlameZ follow the same pattern.
                if ((_flameShape != null) && (Idx >= 0) && (Idx < _flameShapePoints))
                {
                    retVar =  this._flameShape[Idx].X;
                }
            }
            catch (Exception)
            {
                retVar = null;
            }

            return retVar;
            
        }

        public dimnumber GetFlameY(int Idx)
        {
            dimnumber retVar = null;
            try
            {
                if ((_flameShape != null) && (Idx >= 0) && (Idx < _flameShapePoints))
                {
                    retVar = this._flameShape[Idx].Y;
                }
            }
            catch (Exception)
            {
                retVar = null;
            }

            return retVar;
            
        }

        public dimnumber GetFlameZ(int Idx)
        {
            dimnumber retVar = null;
            try
            {
                if ((_flameShape != null) && (Idx >= 0) && (Idx < _flameShapePoints))
                {
                    retVar = this._flameShape[Idx].Z;
                }
            }
            catch (Exception)
            {
                retVar = null;
            }

            return retVar;
            
        }


        public fswXYZ[] FlameShape
        {
            get
            {
                return _flameShape;
            }
        }

        /// <summary>
        /// Index of the flame shape curve to show.
        /// </summary>
        public int FlameShapeDisplay
        {
            get
            {
                return _flameShapeCurveDisplay;
            }
            set
            {
                // The results view is refreshed only when the value actually changes, so repeated
                // sets with the same index do no work.
                if (value != _flameShapeCurveDisplay)
                {
                    _flameShapeCurveDisplay = value;
                    UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                }
            }
        }

        public int FlameShapeSize
        {
            get
            {
                return _flameShapePoints;
            }
        }

        public dnumResultArray CombustionNoise
        {
            get
            {
                return _combNoiseSpectrum;
            }
        }

        public dnumResultArray NoiseSpectrum
        {
            get
            {
                return _noiseSpectrum;
            }
        }

        public dnumResultArray JetNoise
        {
            get
            {
                return _jetNoiseSpectrum;
            }
        }

        public stringvalue NoiseDisplay
        {
            get { return _noiseCurveDisplay; }
        }

        public stringvalue DPCurveDisplay
        {
            get { return _dPCurveDisplay; }
        }

        /// <summary>
        /// Absolute coordinates of the tip end, taken from its location object.
        /// </summary>
        public dimnumber TipEndX { get { return _endOfTip.AbsX; } }
        public dimnumber TipEndY { get { return _endOfTip.AbsY; } }
        public dimnumber TipEndZ { get { return _endOfTip.AbsZ; } }
        public fswLocation EndOfTip { get { return _endOfTip; } }

        /// <summary>
        /// Purge inputs used by the purge calculation.
        /// </summary>
        public stringvalue PurgeFluid
        {
            get { return _purgeFluid; }
        }

        public dimnumber PurgeFixedVelocity
        {
            get { return _purgeFixedVel; }

        }
        public dimnumber PurgeFixedVolFlow
        {
            get { {return _purgeFixedVolFlow;  }
            
            }
            
        }

        public dimnumber PurgeHUSAO2
        {
            get { return _purgeHUSAO2; }
        }
    

        public dimnumber PurgeHUSAHeight
        {
            get { return _purgeHUSAHeight; }
        }


        /// <summary>
        /// Calculated purge flows and velocities matching the fixed-velocity, fixed-volume-flow,
        /// HUSA and reduced HUSA inputs.
        /// </summary>
        public dimnumber PurgeFixedVelCalcFlow
        {
            get { return _purgeFixVelCalcFlow; }
        }

        public dimnumber PurgeFixedVolCalcFlow
        {
            get { return _purgeFixVolFlowCalcFlow; }
        }

        public dimnumber PurgeFixedVolCalcVel
        {
            get { return _purgeFixVolFlowCalcVel; }
        }

        public dimnumber PurgeHUSACalcFlow
        {
            get { return _purgeHUSACalcFlow; }
        }

        public dimnumber PurgeHUSACalcVel
        {
            get { return _purgeHUSACalcVel; }
        }

        public dimnumber PurgeRedHUSACalcFlow
        {
            get { return _purgeRedHUSACalcFlow; }
        }

        public dimnumber PurgeRedHUSACalcVel
        {
            get { return _purgeRedHUSACalcVel; }
        }


        /// <summary>
        /// Wind speed evaluated at the tip.
        /// </summary>
        public dimnumber WindspeedAtTip
        {
            get { return _windspeedAtTip; }
        }

        public stringvalue PurgeAreaBasis
        {
            get { return _purgeAreaBasis;}
        }
    }

}
