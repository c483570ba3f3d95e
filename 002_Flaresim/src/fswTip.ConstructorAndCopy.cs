/*
 * Builds a flare tip with its inputs, option strings, result holders and noise, purge and DP curve
 * data, copies one tip's settings onto another, and renames a tip. The constructor seeds many
 * values from the owning case's calculation options, so a new tip starts from the case-wide expert
 * mode, radiation method info, emission bases and rates, and combustion efficiencies. Many values
 * carry notify callbacks that run tip logic when they change. Copy transfers inputs value by
 * value, re-runs several notify handlers, rebuilds the DP curve arrays, then hands off to the
 * sizer and CopyDynamics. SetName validates a new name and rejects it if any tip of the case
 * already uses it.
 */
using Flaresim.Engineering;
using System;
using System.Collections.Generic;
using System.Linq;
using fss = Flaresim;

namespace Flaresim
{
    public partial class fswTip : fswObj, ICaseStudy
    {
        #region All the public properties

        #region Methods
        /// <summary>
        /// Called with the owning case, which the body casts to fswCase many times. GetCase() is
        /// used further down, so it relies on the base constructor having run first. Results start
        /// at Constants.Defines.UNKNOWN and inputs start at fixed defaults or case-option values.
        /// </summary>
        public fswTip(fswObj TheCase) : base(TheCase)
        {
            // The key comes from the incremented _createCount. If the count was 2 on entry, the
            // key becomes "Tip 3". The display name comes separately from the case's Tips
            // collection.
            _createCount += 1;
            _key = "Tip " + _createCount;
            _name = ((fswCase)TheCase).Tips.GetNewName();
            // Expert mode starts from the case's current setting, and UpdateExpertMode runs when
            // it later changes.
            _expertMode = new fss.boolvalue(this, ((fswCase)TheCase).CalcOptions.ExpertMode.Value, new fss.boolvalue.notifyUpdate(UpdateExpertMode));
            ((fswCase)TheCase).IsDirty = true;

            // The dimnumbers below take the owning tip, a unit quantity from this manager, a
            // starting value and two bounds. Some also take an update callback.
            unitmanagermain unitMan = (unitmanagermain)(fswFlaresim.UnitMgr);
            //First, initialise all the base GUI user variables
            _tipType = new fss.stringvalue(this, "Pipe", fswFlaresim.TipTypeText, new fss.stringvalue.notifyUpdate(NotifyTipType));
            _numOfBurners = new fss.intnumber(this, 1, 1, 200);
            _sealType = new fss.stringvalue(this, "None", fswFlaresim.SealTypeText);
            _sealDiamBasis = new fss.stringvalue(this, "Tip", "Tip|Stack");
            _DPCurveReferenceMw = new fss.dimnumber(this, unitMan.UnitLess, 16.043, 2, 1000);
            _DPCurveRefTUnit = new fss.stringvalue(this, fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol.ToString(), fswFlaresim.UnitMgr.Temperature.FlexGridText);
            _DPCurveReferenceT = new fss.dimnumber(this, unitMan.Temperature, 288.7056, 10, 1000);
            _DPCurveTypeUsedString = new fss.stringvalue(this, "None", "Tip DP|Seal DP|Tip & Seal DP|None");
            _DPCurveFlowBasis = new fss.stringvalue(this, "Mass Flow", "Mass Flow|Mole Flow|Std Volume Flow");
            _DPCurveMassFlowUnit = new fss.stringvalue(this, fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol.ToString(), fswFlaresim.UnitMgr.MassFlow.FlexGridText);
            _DPCurveDPUnit = new fss.stringvalue(this, fswFlaresim.UnitMgr.Pressure.InterfaceUnit.Symbol.ToString(), fswFlaresim.UnitMgr.Pressure.FlexGridText);
            _DPCurveInterpolationBasis = new fss.stringvalue(this, "Linear", "Linear|Spline");
            _DPCurveMethodString = new fss.stringvalue(this, "User Reference", fswFlaresim.DPCurveMethodText, new fss.stringvalue.notifyUpdate(NotifyDpCurveMethod));
            // The same display choice list is also built for the noise curve display further down.
            _dPCurveDisplay = new fss.stringvalue(this, "Table", "Table;0|Plot;1", null, false);
            _DPCurveDisplayedNotSaved = new fss.boolvalue(this, false);
            // "Global" is put in front of the method list so a tip can defer to the case setting.
            // It is also the starting choice.
            _radiationMethodString = new fss.stringvalue(this, "Global", "Global|" + fswFlaresim.RadiationMethodsText, new fss.stringvalue.notifyUpdate(NotifyRadiationMethod));
            // In expert mode the method is fixed input. Otherwise it stays a fixed default, so the global
            // default applies.
            _radiationMethodString.Status = ((fswCase)TheCase).CalcOptions.ExpertMode.Value ? globals.StatusEnum.dnsFixInput : globals.StatusEnum.dnsFixDefault;
            // This must be assigned before the F factor method, the radiation object, the default
            // element position and the default flame element count are built, because each of them
            // reads from it.
            _radiationMethodInfo = ((fswCase)TheCase).CalcOptions.RadiationMethodInfo;
            _fFactorMethodString = new fss.stringvalue(this, _radiationMethodInfo.DefaultFFactorMethod, fswFlaresim.FFactorMethodsText, new fss.stringvalue.notifyUpdate(NotifyFFactorMethod));
            _radiationObj = _radiationMethodInfo.CreateRadiationObject();
            _correctUserFFactor = new fss.boolvalue(this, false);
            // The working emissivity starts unknown. The user and maximum values start at 0.3, and
            // all three are bounded 0 to 1.
            _emmisivity = new fss.dimnumber(this, unitMan.Fraction, Constants.Defines.UNKNOWN, 0, 1);
            _emmisivityUser = new fss.dimnumber(this, unitMan.Fraction, 0.3, 0, 1);
            _emmisivityMax = new fss.dimnumber(this, unitMan.Fraction, 0.3, 0, 1);
            string defFlameMethod = ((fswCase)TheCase).CalcOptions.RadiationMethodInfo.DefaultFlameLengthMethod;
            _flameLengthMethodString = new fss.stringvalue(this, defFlameMethod, fswFlaresim.FlameLengthMethodsText, new fss.stringvalue.notifyUpdate(NotifyFlameLengthMethod));
            _flameLengthMethodString.Status = ((fswCase)TheCase).CalcOptions.ExpertMode.Value ? globals.StatusEnum.dnsFixInput : globals.StatusEnum.dnsFixDefault;
            _flameLengthUserMultiplier = new fss.dimnumber(this, unitMan.UnitLess, 0.00331, 0, 10);
            _flameLengthUserPower = new fss.dimnumber(this, unitMan.UnitLess, 0.4776, 0, 5);
            _combNoiseMethodString = new fss.stringvalue(this, "Acoustic Efficiency", fswFlaresim.CombNoiseMethodText, new fss.stringvalue.notifyUpdate(NotifyCombNoiseMethod));
            _oldCombNoiseMethodString = new fss.stringvalue(this, "Acoustic Efficiency", "Acoustic Efficiency|Standard Reference|Low Noise Reference|User Reference|None");
            _combNoiseCurveString = new fss.stringvalue(this, "Standard", fswFlaresim.NoiseCurves.NoiseCurveText, new fss.stringvalue.notifyUpdate(NotifyNoiseCurve));
            // The curve object is looked up by the same "Standard" name used as the string's
            // default, so the string and the object agree from the start.
            _combNoiseCurve = fswFlaresim.NoiseCurves.GetNoiseCurve("Standard");
            // The enum value and the "500" string default are set together so the stored peak
            // frequency and the shown choice match.
            _combNoisePeakFrequency = globals.fswCombNoisePeakFrequency.cpf500;
            _combNoisePeakFrequencyString = new fss.stringvalue(this, "500", fswFlaresim.PeakFrequencyText, new fss.stringvalue.notifyUpdate(NotifyPeakFrequency));
            // Percent bounded between 1e-10 and 1. Zero is excluded by the lower bound.
            _combNoiseEfficiency = new fss.dimnumber(this, unitMan.Percent, 0.0001, 1e-10, 1);
            _combNoiseHeatRelease = new fss.dimnumber(this, unitMan.Power, 23741100.000000004, 1, 10000000000, new fss.dimnumber.notifyUpdate(NotifyRefHeatRelease));
            _jetNoiseMethodString = new fss.stringvalue(this, "Flaresim", fswFlaresim.JetNoiseMethodText);

            _defElementPosition = new fss.dimnumber(this, unitMan.Percent, 0, 0, 100);
            // The default position is taken from the radiation method info through FixedValue. The
            // user position beside it comes from the case options and is marked fixed input.
            _defElementPosition.FixedValue = _radiationMethodInfo.DefaultElementPosition;
            _elementPosition = new fss.dimnumber(this, unitMan.Percent, ((fswCase)TheCase).CalcOptions.UserElementPosition.Value, 0, 100);
            _elementPosition.Status = globals.StatusEnum.dnsFixInput;
            // Both element counts are bounded 1 to 100. The default comes from the radiation
            // method info, and the user count from the case option's CalculationValue.
            _defFlameElementCount = new fss.intnumber(this, _radiationMethodInfo.DefaultFlameElements, 1, 100);
            _defFlameElementCount.Status = globals.StatusEnum.dnsFixInput;
            _flameElementCount = new fss.intnumber(this, ((fswCase)TheCase).CalcOptions.UserFlameElementCount.CalculationValue, 1, 100);
            _flameElementCount.Status = globals.StatusEnum.dnsFixInput;

            _NoiseCurveDisplayedNotSaved = new fss.boolvalue(this, false);
            // No stack object is linked yet. The choice string lists the case's Stacks, and the
            // empty default means none is chosen.
            _onStack = null;
            _onStackString = new fss.stringvalue(this, "", GetCase().Stacks, new fss.stringvalue.notifyUpdate(NotifyOnStack));
            _onStackString.SetObjectChoices();
            _length = new fss.dimnumber(this, unitMan.Length, 0, 0, 100);
            // Elevation defaults to π/2 and may range just past ±π/2. The second angle runs from 0
            // to just past 2π.
            _theta1 = new fss.dimnumber(this, unitMan.PlaneAngle, 1.5707963267948966, -1.5707963268948966, 1.5707963268948966);
            _theta2 = new fss.dimnumber(this, unitMan.PlaneAngle, 0, 0, 6.283185307279586);
            _diameter = new fss.dimnumber(this, unitMan.SmallLength, 0.3048, 0.0001, 10);
            _effectiveOpening = new fss.dimnumber(this, unitMan.Percent, 100, 0.001, 100);
            _riserDiameter = new fss.dimnumber(this, unitMan.SmallLength, 0.3048, 0.0001, 10);
            _roughness = new fss.dimnumber(this, unitMan.SmallLength, 0.000025, 0, 0.1);
            _contractionSpec = new fss.dimnumber(this, unitMan.UnitLess, 1, 0.001, 1); //scheme sets min
            _exitLoss = new fss.dimnumber(this, unitMan.UnitLess, 1, 0.001, 5);
            _tipOutletPressureSpec = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000);
            // Changing this flag runs UpdateCalcOpening.
            _calcOpening = new fss.boolvalue(this, false, new fss.boolvalue.notifyUpdate(UpdateCalcOpening));
            _lastSizeMach = new fss.dimnumber(this, unitMan.UnitLess, 0.45, 0, 1);

            // Slot 0 is the primary fluid and slot 1 the secondary. Copy fills them in that order
            // from PrimaryFluid and SecondaryFluid. The same index rule applies to _massFlow and
            // _moleFlow.
            _tipFluid = new fswFluid[2];
            _tipFluid[0] = null;
            _tipFluid[1] = null;
            _primaryFluidString = new fss.stringvalue(this, "", GetCase().Fluids, new fss.stringvalue.notifyUpdate(NotifyPrimaryFluid));
            _primaryFluidString.SetObjectChoices();
            _secondaryFluidString = new fss.stringvalue(this, "", GetCase().Fluids, new fss.stringvalue.notifyUpdate(NotifySecondaryFluid));
            _secondaryFluidString.SetObjectChoices();
            _massFlow = new fss.dimnumber[2];
            // All four primary and secondary mass and mole flows share the SyncMassMole callback.
            // The standard volume flow uses SyncMassBBL instead.
            _massFlow[0] = new fss.dimnumber(this, unitMan.MassFlow, 0, 0, 10000, new fss.dimnumber.notifyUpdate(SyncMassMole));
            _massFlow[1] = new fss.dimnumber(this, unitMan.MassFlow, 0, 0, 10000, new fss.dimnumber.notifyUpdate(SyncMassMole));
            _moleFlow = new fss.dimnumber[2];
            _moleFlow[0] = new fss.dimnumber(this, unitMan.MoleFlow, 0, 0, 10000, new fss.dimnumber.notifyUpdate(SyncMassMole));
            _moleFlow[1] = new fss.dimnumber(this, unitMan.MoleFlow, 0, 0, 10000, new fss.dimnumber.notifyUpdate(SyncMassMole));
            _bblFlow = new fss.dimnumber(this, unitMan.StdVolumeFlow, 0, 0, 10000, new fss.dimnumber.notifyUpdate(SyncMassBBL));
            _assistFluid = null;
            _assistFluidString = new fss.stringvalue(this, "", GetCase().AssistFluids, new fss.stringvalue.notifyUpdate(NotifyAssistFluid));
            // Adds " " and "<None>" to the case's assist fluids so a tip can have no assist fluid.
            // The assist fluid object itself starts null.
            _assistFluidString.SetObjectChoices(" |<None>");
            // The user rate and the ratio both run SyncAssistFluid. The rate between them has no
            // callback and starts unknown.
            _assistFluidRateUser = new fss.dimnumber(this, unitMan.MassFlow, 0, 0, 10000, new fss.dimnumber.notifyUpdate(SyncAssistFluid));
            _assistFluidRate = new fss.dimnumber(this, unitMan.MassFlow, Constants.Defines.UNKNOWN, 0, 10000);
            _assistFluidRatio = new fss.dimnumber(this, unitMan.UnitLess, Constants.Defines.UNKNOWN, 0, 100, new fss.dimnumber.notifyUpdate(SyncAssistFluid));
            _density = new fss.dimnumber(this, unitMan.Density, Constants.Defines.UNKNOWN, 0, 10000);
            _combGasMethod = new fss.stringvalue(this, "Emissions-V5.2", fswFlaresim.CombGasMethodText);
            fswCalcOptions calcOptions = ((fswCase)TheCase).CalcOptions;
            // Each emission basis is seeded from the case options. Its handler is then called
            // directly with the new value, so what the handler sets up is in place before the
            // rates are assigned.
            _NOxBasis = new fss.stringvalue(this, calcOptions.NOxBasis.Value, fswFlaresim.NOxBasisText, new fss.stringvalue.notifyUpdate(NotifyNOxBasis));
            NotifyNOxBasis(_NOxBasis);
            _COBasis = new fss.stringvalue(this, calcOptions.COBasis.Value, fswFlaresim.COBasisText, new fss.stringvalue.notifyUpdate(NotifyCOBasis));
            NotifyCOBasis(_COBasis);
            _HCBasis = new fss.stringvalue(this, calcOptions.HCBasis.Value, fswFlaresim.HCBasisText, new fss.stringvalue.notifyUpdate(NotifyHCBasis));
            NotifyHCBasis(_HCBasis);
            // The three rates are set from the case options only after all three basis handlers
            // have run. Copy keeps the same order.
            _NOxRate.Value = calcOptions.NOxRate.Value;
            _CORate.Value = calcOptions.CORate.Value;
            _HCRate.Value = calcOptions.HCRate.Value;
            // Combustion efficiency is bounded 90 to 100 percent. The related efficiencies and the
            // CO/CH4 ratio below also start from the case options.
            _combEfficiency = new fss.dimnumber(this, fswFlaresim.UnitMgr.Percent, calcOptions.CombustionEfficiency.Value, 90, 100);
            _useCombEffForHeatRelease = new fss.boolvalue(this, calcOptions.UseCombEffForHeatRelease.Value);
            _hydrocarbonEfficiency = new fss.dimnumber(this, fswFlaresim.UnitMgr.Percent, calcOptions.HydrocarbonEfficiency.Value, 0, 10);
            _aromaticEfficiency = new fss.dimnumber(this, fswFlaresim.UnitMgr.Percent, calcOptions.AromaticEfficiency.Value, 0, 10);
            _COCH4Ratio = new fss.dimnumber(this, fswFlaresim.UnitMgr.UnitLess, calcOptions.COCH4Ratio.Value, 0.1, 10);
            _H2SEfficiency = new fss.dimnumber(this, fswFlaresim.UnitMgr.Percent, calcOptions.H2SEfficiency.Value, 0, 100);
            _velocity = new fss.dimnumber(this, unitMan.Velocity, Constants.Defines.UNKNOWN, 0, 2000);
            _startVelocity = new fss.dimnumber(this, unitMan.Velocity, Constants.Defines.UNKNOWN, 0, 2000);
            _machNumber = new fss.dimnumber(this, unitMan.UnitLess, Constants.Defines.UNKNOWN, 0, 1);
            _volumeFlow = new fss.dimnumber(this, unitMan.VolumeFlow, Constants.Defines.UNKNOWN, 0, 1000000);
            // The calculated values from here on start unknown. The DP values allow negatives down
            // to -1000000.
            _heatRelease = new fss.dimnumber(this, unitMan.Power, Constants.Defines.UNKNOWN, 0, 1000000000000000);
            _flameLength = new fss.dimnumber(this, unitMan.Length, Constants.Defines.UNKNOWN, 0, 1000);
            _apiFlameLength = new fss.dimnumber(this, unitMan.Length, Constants.Defines.UNKNOWN, 0, 1000);
            _contraction = new fss.dimnumber(this, unitMan.UnitLess, Constants.Defines.UNKNOWN, 0.001, 1);
            _exitTemperature = new fss.dimnumber(this, unitMan.Temperature, Constants.Defines.UNKNOWN, 0.01, 2000);
            _isCritical = calcscheme.ChokeTypeEnum.ChokeUnknown;
            _combAirRatio = new fss.dimnumber(this, unitMan.UnitLess, 1.0, 1, 10);
            _flameTemperature = new fss.dimnumber(this, unitMan.Temperature, 2273, 0, 10000);
            _flameTemperatureCalc = new fss.dimnumber(this, unitMan.Temperature, Constants.Defines.UNKNOWN, 0, 10000);
            _adiabaticFlameTemp = new fss.dimnumber(this, unitMan.Temperature, Constants.Defines.UNKNOWN, 0, 10000);
            _totalCombGasMole = new fss.dimnumber(this, unitMan.MoleFlow, Constants.Defines.UNKNOWN, 0, 100000);
            _totalCombGasMass = new fss.dimnumber(this, unitMan.MassFlow, Constants.Defines.UNKNOWN, 0, 100000);
            _combGases = new List<FlueGasComponent>();
            _tipOutletPressure = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000000);
            _tipBackPressure = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000000);
            _sealBackPressure = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000000);
            _stackBackPressure = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000000);
            _tipTotalOutletPressure = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000000);
            _tipTotalBackPressure = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000000);
            _sealTotalBackPressure = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000000);
            _stackTotalBackPressure = new fss.dimnumber(this, unitMan.Pressure, Constants.Defines.UNKNOWN, 1, 1000000000);
            _tipTotalDP = new fss.dimnumber(this, unitMan.DeltaP, Constants.Defines.UNKNOWN, -1000000, 10000000);
            _sealTotalDP = new fss.dimnumber(this, unitMan.DeltaP, Constants.Defines.UNKNOWN, -1000000, 10000000);
            _stackTotalDP = new fss.dimnumber(this, unitMan.DeltaP, Constants.Defines.UNKNOWN, -1000000, 10000000);
            _tipDP = new fss.dimnumber(this, unitMan.DeltaP, Constants.Defines.UNKNOWN, -1000000, 10000000);
            _sealDP = new fss.dimnumber(this, unitMan.DeltaP, Constants.Defines.UNKNOWN, -1000000, 10000000);
            _stackDP = new fss.dimnumber(this, unitMan.DeltaP, Constants.Defines.UNKNOWN, -1000000, 10000000);
            
            _noiseCurveDisplay = new fss.stringvalue(this, "Table", "Table;0|Plot;1", null, false);
            _noiseDistance = new fss.dimnumber(this, unitMan.Length, Constants.Defines.UNKNOWN, 0, 1000);

            // These are the ten octave-band centre frequencies. Their number must equal
            // globals.FRQCOUNT, or the loop reads past the end of the array or leaves slots
            // null.
            double[] freqVals = { 31.25, 62.5, 125, 250, 500, 1000, 2000, 4000, 8000, 16000 };
            // The array is sized from globals.FRQCOUNT, not from freqVals.Length, so the two must
            // agree.
            _frequencies = new fss.dimnumber[globals.FRQCOUNT];
            for (int i = 0; i < globals.FRQCOUNT; i++)
            {
                // Each band frequency is marked calculated rather than input, although its value
                // is preset from freqVals.
                _frequencies[i] = new fss.dimnumber(this, unitMan.Frequency, freqVals[i], 0, 100000);
                _frequencies[i].Status = globals.StatusEnum.dnsCalculated;
            }
            _noise = new fss.dimnumber(this, unitMan.Noise, Constants.Defines.UNKNOWN, 0, 200);//Noise >120 unlikely

            // The default combustion noise spectrum has one entry per band. It must also hold
            // globals.FRQCOUNT values for the loop below.
            double[] combNoiseDefSpectrum = { 114, 119, 118, 116, 111, 109, 104, 100, 98, 95 };
            _combNoiseSpectrumData = new fss.dimnumber[globals.FRQCOUNT];
            for (int i = 0; i < globals.FRQCOUNT; i++)
            {
                _combNoiseSpectrumData[i] = new fss.dimnumber(this, unitMan.Noise, combNoiseDefSpectrum[i], 1, 200);
            }
            // The three result spectra are built with one slot per frequency band.
            _noiseSpectrum = new fss.dnumResultArray(this, unitMan.Noise, globals.FRQCOUNT);
            _combNoiseSpectrum = new fss.dnumResultArray(this, unitMan.Noise, globals.FRQCOUNT);
            _jetNoiseSpectrum = new fss.dnumResultArray(this, unitMan.Noise, globals.FRQCOUNT);

            _flameShapeCurveDisplay = 0;    // Table
            _flameShapePoints = 0;
            // The end-of-tip location is tied to the case's point named "Origin".
            _endOfTip = new fswLocation(this, "EndOfTip", "EndOfTip", ((fswCase)TheCase).Locations.GetPointName("Origin"));
            _windspeedAtTip = new fss.dimnumber(this, unitMan.Velocity, Constants.Defines.UNKNOWN, 0, 1000);
            // The purge fluid defaults to "Nitrogen". "Nitrogen|Methane" is added to the case
            // fluids as extra choices. _purgeFluidObj starts null, and Copy calls NotifyPurgeFluid
            // after copying the name.
            _purgeFluid = new fss.stringvalue(this, "Nitrogen", GetCase().Fluids, new fss.stringvalue.notifyUpdate(NotifyPurgeFluid));
            _purgeFluid.SetObjectChoices("Nitrogen|Methane");
            _purgeFluidObj = null;
            // Each of the four purge inputs runs ClearPurgeResults when updated. The calculated
            // purge velocities and flows after them start unknown.
            _purgeFixedVel = new fss.dimnumber(this, unitMan.Velocity, 0.06, 0, 10, new fss.dimnumber.notifyUpdate(ClearPurgeResults), false);
            _purgeFixedVolFlow = new fss.dimnumber(this, unitMan.VolumeFlow, 0.0000786, 0, 10, new fss.dimnumber.notifyUpdate(ClearPurgeResults), false);
            _purgeHUSAO2 = new fss.dimnumber(this, unitMan.Percent, 6, 0, 100, new fss.dimnumber.notifyUpdate(ClearPurgeResults), false);
            _purgeHUSAHeight = new fss.dimnumber(this, unitMan.Length, 7.62, 0, 500, new fss.dimnumber.notifyUpdate(ClearPurgeResults), false);
            _purgeFixVelCalcFlow = new fss.dimnumber(this, unitMan.MassFlow, Constants.Defines.UNKNOWN, 0, 100);
            _purgeFixVolFlowCalcVel = new fss.dimnumber(this, unitMan.Velocity, Constants.Defines.UNKNOWN, 0, 100);
            _purgeFixVolFlowCalcFlow = new fss.dimnumber(this, unitMan.MassFlow, Constants.Defines.UNKNOWN, 0, 100);
            _purgeAPICalcVel = new fss.dimnumber(this, unitMan.Velocity, Constants.Defines.UNKNOWN, 0, 100);
            _purgeAPICalcFlow = new fss.dimnumber(this, unitMan.MassFlow, Constants.Defines.UNKNOWN, 0, 100);
            _purgeHUSACalcVel = new fss.dimnumber(this, unitMan.Velocity, Constants.Defines.UNKNOWN, 0, 100);
            _purgeHUSACalcFlow = new fss.dimnumber(this, unitMan.MassFlow, Constants.Defines.UNKNOWN, 0, 100);
            _purgeRedHUSACalcVel = new fss.dimnumber(this, unitMan.Velocity, Constants.Defines.UNKNOWN, 0, 100);
            _purgeRedHUSACalcFlow = new fss.dimnumber(this, unitMan.MassFlow, Constants.Defines.UNKNOWN, 0, 100);
            // The purge area basis defaults to "Stack" and runs NotifyPurgeAreaBasis on change.
            _purgeAreaBasis = new fss.stringvalue(this, "Stack", "Stack|Seal|Tip", new fss.stringvalue.notifyUpdate(NotifyPurgeAreaBasis), false);
            _sonic = new fss.dimnumber(this, unitMan.Velocity, Constants.Defines.UNKNOWN, 0, 2000);

            _heatReleaseShape = new fss.dimnumber(this, unitMan.Power, Constants.Defines.UNKNOWN, 0, 1000000000000000);

            // The pressure drop engine is given this tip. It is built after all the pressure and
            // DP values above exist.
            _PresDropEngine = new Flaresim.Engineering.PressureDropCalculator(this);
            //The Dynamics properties
            InitialiseDynamics();

            //now do the rest of the initialisation
            InitialiseCaseStudy();
            // The sizer is created last, after the dynamics and case study setup. Copy calls
            // _sizer.Copy, so it must already exist.
            _sizer = new fswSizeTip(this);
        }

        /// <summary>
        /// Copies inputs and settings from Source. This tip's key and name are not copied, and most
        /// calculated results are left untouched. Stack, fluid and assist fluid objects are linked
        /// by the same references as the source. Some values copy status as well as value, while
        /// others copy only Value.
        /// </summary>
        public void Copy(fswTip Source)
        {
            _tipType.CopyValueAndStatus(Source.TipTypeString);
            _numOfBurners.Value = Source.BurnerCount.Value;
            _sealType.CopyValueAndStatus(Source.SealTypeString);
            _sealDiamBasis.CopyValueAndStatus(Source.SealDiameterBasis);
            _radiationMethodString.CopyValueAndStatus(Source.RadiationMethodString);
            // The method info is taken from the source. A new radiation object is then created
            // from it instead of reusing the source's, so the two tips do not share one.
            _radiationMethodInfo = Source.RadiationMethodInfo;
            _fFactorMethodString.CopyValueAndStatus(Source.FFactorMethodString);
            _radiationObj = _radiationMethodInfo.CreateRadiationObject();
            _correctUserFFactor.CopyValueAndStatus(Source.CorrectUserFFactor);
            _emmisivityUser.Value = Source.FFactorUser.Value;
            _emmisivityMax.Value = Source.FFactorMax.Value;
            _flameLengthMethodString.CopyValueAndStatus(Source.FlameLengthString);
            _flameLengthUserMultiplier.Value = Source.FlameLengthUserMultiplier.Value;
            _flameLengthUserPower.Value = Source.FlameLengthUserPower.Value;
            _combNoiseMethodString.CopyValueAndStatus(Source.CombNoiseMethodString);
            _combNoiseCurveString.CopyValueAndStatus(Source.CombNoiseCurveString);
            _combNoiseCurve = Source.CombNoiseCurve;
            _combNoisePeakFrequencyString.CopyValueAndStatus(Source.CombNoisePeakFrequencyString);
            _combNoiseEfficiency.Value = Source.CombNoiseEfficiency.Value;
            _combNoiseHeatRelease.Value = Source.RefHeatRelease.Value;
            _jetNoiseMethodString.CopyValueAndStatus(Source.JetNoiseMethodString);
            // The element position and flame element count values copy status. The default flame
            // element count is set through FixedValue from the source's value.
            _elementPosition.CopyValueAndStatus(Source._elementPosition);
            _defElementPosition.CopyValueAndStatus(Source._defElementPosition);
            _flameElementCount.CopyValueAndStatus(Source._flameElementCount);
            _defFlameElementCount.FixedValue = Source._defFlameElementCount.Value;
            // The stack reference and its choice string are copied together so they stay
            // consistent.
            _onStack = Source.OnStack;
            _onStackString.CopyValueAndStatus(Source.OnStackString);
            _length.Value = Source.Length.Value;
            _theta1.Value = Source.Theta1.Value;
            _theta2.Value = Source.Theta2.Value;
            _diameter.Value = Source.Diameter.Value;
            _effectiveOpening.Value = Source.BurnerOpening.Value;
            _riserDiameter.Value = Source.RiserDiameter.Value;
            _roughness.Value = Source.Roughness.Value;
            _contractionSpec.Value = Source.ContractionSpec.Value;
            _exitLoss.Value = Source.ExitLossCoefficient.Value;
            _tipOutletPressureSpec.Value = Source.OutletPressureSpec.Value;
            _calcOpening.CopyValueAndStatus(Source.CalculateOpening);
            _lastSizeMach.Value = Source.LastSizeMach.Value;

            // The fluid objects are assigned before their choice strings so both point at the same
            // fluid as the source.
            _tipFluid[0] = Source.PrimaryFluid;
            _tipFluid[1] = Source.SecondaryFluid;
            _primaryFluidString.CopyValueAndStatus(Source.PrimaryFluidString);
            _secondaryFluidString.CopyValueAndStatus(Source.SecondaryFluidString);
            _massFlow[0].Value = Source.PrimaryMassFlow.Value;
            _massFlow[1].Value = Source.SecondaryMassFlow.Value;
            _moleFlow[0].Value = Source.PrimaryMoleFlow.Value;
            _moleFlow[1].Value = Source.SecondaryMoleFlow.Value;
            _bblFlow.Value = Source.BBLFlow.Value;
            _assistFluid = Source.AssistFluid;
            _assistFluidString.CopyValueAndStatus(Source.AssistFluidName);
            _assistFluidRateUser.Value = Source.AssistFluidRateUser.Value;
            _combGasMethod.CopyValueAndStatus(Source.CombGasMethod);
            _NOxBasis.CopyValueAndStatus(Source.NOxBasis);
            // As in the constructor, each basis handler is re-run after its basis is copied and
            // before its rate is copied.
            NotifyNOxBasis(_NOxBasis);
            _NOxRate.Value = Source.NOxRate.Value;
            _COBasis.CopyValueAndStatus(Source.COBasis);
            NotifyCOBasis(_COBasis);
            _CORate.Value = Source.CORate.Value;
            _HCBasis.CopyValueAndStatus(Source.HCBasis);
            NotifyHCBasis(_HCBasis);
            _HCRate.Value = Source.HCRate.Value;
            _combEfficiency.CopyValueAndStatus(Source.CombustionEfficiency);
            _useCombEffForHeatRelease.CopyValueAndStatus(Source.UseCombEffForHeatRelease);
            _hydrocarbonEfficiency.CopyValueAndStatus(Source.HydrocarbonEfficiency);
            _aromaticEfficiency.CopyValueAndStatus(Source.AromaticEfficiency);
            _COCH4Ratio.CopyValueAndStatus(Source.COCH4Ratio);
            _H2SEfficiency.CopyValueAndStatus(Source.H2SEfficiency);
            _combAirRatio.Value = Source.CombustionAirRatio.Value;
            _flameTemperature.Value = Source.FlameTemperature.Value;
            _windspeedAtTip.CopyValueAndStatus(Source._windspeedAtTip);
            _noiseDistance.Value = Source.ReferenceDistance.Value;
            _NoiseCurveDisplayedNotSaved = Source.NoiseCurveDisplayedNotSaved;
            // Reads globals.FRQCOUNT entries from the source spectrum, so the source must hold at
            // least that many.
            for (int i = 0; i < globals.FRQCOUNT; i++)
            {
                _combNoiseSpectrumData[i].Value = Source.CombNoiseSpectrumData[i].Value;
            }
            // The DP curve settings here copy only Value, not status.
            _DPCurveReferenceMw.Value = Source.DPCurveReferenceMw.Value;
            _DPCurveDisplayedNotSaved.Value = Source.DPCurveDisplayedNotSaved.Value;
            _DPCurveRefTUnit.Value = Source.DPCurveRefTUnit.Value;
            _DPCurveReferenceT.Value = Source.DPCurveReferenceT.Value;
            _DPCurveTypeUsedString.Value = Source.DPCurveTypeUsedString.Value;
            _DPCurveFlowBasis.Value = Source.DPCurveFlowBasis.Value;
            _DPCurveMassFlowUnit.Value = Source.DPCurveMassFlowUnit.Value;
            _DPCurveDPUnit.Value = Source.DPCurveDPUnit.Value;
            _DPCurveInterpolationBasis.Value = Source.DPCurveInterpolationBasis.Value;
            // This copies the source's value and status into this tip's own instance, so a later
            // change to one tip's DP curve method does not show on the other. The property fills
            // this tip's choices with the DP curves first, so a named curve is kept.
            DPCurveMethodString.CopyValueAndStatus(Source.DPCurveMethodString);
            _dPCurveDisplay.Value = Source.DPCurveDisplay.Value;
            // The flow basis was copied above, before the curve arrays are rebuilt with
            // GetDPCurveFlowQuantity.
            CopyDPCurveData(Source);
            _purgeFluid.CopyValueAndStatus(Source.PurgeFluid);
            // The handler is run after the purge fluid name is copied.
            NotifyPurgeFluid(_purgeFluid);
            _purgeFixedVel.Value = Source.PurgeFixedVelocity.Value;
            _purgeFixedVolFlow.Value = Source.PurgeFixedVolFlow.Value;
            _purgeHUSAO2.Value = Source.PurgeHUSAO2.Value;
            _purgeHUSAHeight.Value = Source.PurgeHUSAHeight.Value;
            _purgeAreaBasis.Value = Source.PurgeAreaBasis.Value;
            // Sizer data is copied through the sizer's own Copy, then the dynamics values.
            _sizer.Copy(Source.Sizer);

            //The dynamics properties
            CopyDynamics(Source);
        }

        /// <summary>
        /// For example, a source with 3 flow points produces three new arrays of length 3, each
        /// holding new dimnumbers owned by this tip.
        /// </summary>
        public void CopyDPCurveData(fswTip Source)
        {
            // The three curve arrays are rebuilt at the source's length, so a previous curve of
            // any length is discarded. They are sized from the flow data alone, so the source's
            // tip and seal DP arrays must be at least that long or the loop below throws. A tip
            // without a curve has none to copy.
            if (Source.DPCurveFlowData == null)
            {
                _DPCurveFlowData = _DPCurveTipDPData = _DPCurveSealDPData = null;
                return;
            }
            _DPCurveFlowData = new fss.dimnumber[Source.DPCurveFlowData.Count()];
            _DPCurveTipDPData = new fss.dimnumber[Source.DPCurveFlowData.Count()];
            _DPCurveSealDPData = new fss.dimnumber[Source.DPCurveFlowData.Count()];

            unitmanagermain unitMan = (unitmanagermain)(fswFlaresim.UnitMgr);
            for (int i = 0; i < Source.DPCurveFlowData.Length; i++)
            {
                // The new values are built from each source point's CalculationValue, so they
                // belong to this tip and take this tip's flow quantity. Flow is bounded 0 to
                // 10000, and the DP values 0.01 to 200000000.
                _DPCurveFlowData[i] = new fss.dimnumber(this, GetDPCurveFlowQuantity(), Source.DPCurveFlowData[i].CalculationValue, 0, 10000);
                _DPCurveTipDPData[i] = new fss.dimnumber(this, unitMan.Pressure, Source.DPCurveTipDPData[i].CalculationValue, 0.01, 200000000);
                _DPCurveSealDPData[i] = new fss.dimnumber(this, unitMan.Pressure, Source.DPCurveSealDPData[i].CalculationValue, 0.01, 200000000);
            }
        }

        public override void SetName(string Value)
        {
            //Length restriction is 150
            if (!generics.ValidateUserInput(Value, "@()", 150))
                return;
            // The checked name, not the raw input, is what gets compared and stored. Input that
            // fails validation returns silently and leaves the name unchanged.
            string name = generics.CheckName(Value);
            // Owner is cast to fswCase to reach its Tips collection.
            fswTips fswTipsObj = ((fswCase)Owner).Tips;
            foreach (fswTip tip in fswTipsObj)
            {
                // The comparison ignores case and includes this tip itself. Renaming "Tip A" to
                // "tip a" is therefore rejected, because this tip already matches.
                if (tip.Name.ToLower() == name.ToLower())
                    return;
            }
            // On success, the name is stored first, then the view is refreshed with uvData, and
            // then the case is told about the rename.
            _name = name;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            GetCase().RenameItem(this);
        }

        #endregion Methods

        #endregion All the public properties
    }
}
