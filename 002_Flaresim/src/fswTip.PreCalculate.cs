/*
 * Prepares one flare tip for the solver: PreCalculate checks that the tip fluid is all vapour,
 * syncs flows, works out heat release and assist-fluid corrections, runs the pressure-drop engine,
 * and uses its outlet pressure and temperature to get exit velocity and Mach number. Those results
 * feed the fraction-heat-radiated calculator, the flame temperature and the radiation object,
 * which is loaded with every input its later radiation calculation reads. The order matters
 * because each stage reads fields written by the one before it. The same partial class also sets
 * up a jet-dispersion model from the tip's computed state, converts units and bearings for it,
 * solves an opening equation, and saves DP and noise curves through dialogs.
 */
using System;
using fsConstants = Flaresim.Constants.Defines;
using System.Windows.Forms;

using Flaresim.Engineering;
using Flaresim.FlaresimThermo;
using System.Runtime.InteropServices;

namespace Flaresim
{
    /// <summary>
    /// fswTip is used to solve the Tip object.  
    /// It Implements the ICaseStudy interface and works in conjunction with the CalculationUnit class where you precalc, 
    /// build matrix, precalc Downstream and Calculate, PostCalculate
    /// </summary>
    public partial class fswTip : fswObj, ICaseStudy
    {
        #region PreCalculate

        /// <summary>
        /// Precalc The Tip.
        /// </summary>
        public bool PreCalculate(Shield3DCollection Shields)
        {
            string AssFluid = string.Empty;
            BaseFractionHeatRadiated fracHeatRad = null;
            fswCalcOptions CO = null;
            double EffDia = fsConstants.RESET;
            double Dens = fsConstants.RESET;
            fswEnvironment EN = null;
            BaseExitVelocity eVel = null;
            // Vel, NaturalVel, Ma, EffDia and Dens start as RESET and are filled by reference when
            // the exit-velocity calculator runs; Ma is read again later for flame buoyancy.
            double Ma = fsConstants.RESET;
            // Return stays false unless every step completes; any exception thrown in the try
            // block lands in the catch and the method reports false instead of throwing.
            bool Return = false;
            string RadMethod = string.Empty;
            double Vel = fsConstants.RESET;
            double NaturalVel = fsConstants.RESET;


            try
            {

                // The case options and their active environment are read once here; environment
                // pressure and temperature feed the pressure-drop, velocity and radiation set-up
                // below.
                CO = GetCase().CalcOptions;
                EN = CO.ActiveEnvironment;

                // A failed vapour check stops the run before any calculated value on the tip is
                // written, and is logged as an ordinary error rather than a terminal one.
                if (!CheckTwoPhase(EN))
                {
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Liquid detected in tip {0}, cannot continue.",
                                                                                               Name)));
                    return false;
                }

                // Sync any Mole/Mass/LiqVol flwos
                if (_massFlow[0].Status != globals.StatusEnum.dnsCalcDefault)
                {
                    // Mass flow drives the sync whenever its status is anything other than
                    // calc-default; only when mass is unknown and mole flow is known does mole
                    // flow drive it, and with both unknown nothing is synced.
                    SyncMassMole(_massFlow[0]);
                }
                else if (_massFlow[0].IsUnknown && _moleFlow[0].IsUnknown == false)
                {
                    SyncMassMole(_moleFlow[0]);
                }

                // The second stream (index 1) is only synced for the exact tip type text "Combined
                // HP/LP"; any other tip type ignores it.
                if (_tipType.Value == "Combined HP/LP")
                {
                    if (_massFlow[1].Status != globals.StatusEnum.dnsCalcDefault)
                    {
                        SyncMassMole(_massFlow[1]);
                    }
                    else if (_massFlow[1].IsUnknown && _moleFlow[1].IsUnknown == false)
                    {
                        SyncMassMole(_moleFlow[1]);
                    }
                }

                // Secondary calcs for heat rel Hf, LHV, LEL
                CalcHeatReleaseAndAPIFlameLength();

                // Calc AssistFluid Correction fFactorCorrection and LengthCorrection
                CalcAssistFluid();

                // Calc the pressure drop
                _PresDropEngine.AdiaCorrection = CO.AdiabaticTempCorr.Value;
                // Every fluid property given to the engine comes from the primary stream
                // _tipFluid[0], and only the primary mass flow is passed, so the secondary stream
                // never enters the pressure drop.
                _PresDropEngine.AtmosphericPressure = EN.Pressure.Value;
                _PresDropEngine.Burners = _numOfBurners.Value;
                _PresDropEngine.ContractionSpec = _contractionSpec.Value;
                _PresDropEngine.CpCv = _tipFluid[0].CpCv.Value;
                _PresDropEngine.EffectiveOpening = _effectiveOpening.CalculationValue;
                _PresDropEngine.CalcOpening = _calcOpening.Value;
                _PresDropEngine.ExitLoss = _exitLoss.Value;
                _PresDropEngine.MassFlow = _massFlow[0].Value;
                _PresDropEngine.MolWt = _tipFluid[0].MoleWt.Value;
                _PresDropEngine.Pc = _tipFluid[0].PC.Value;
                _PresDropEngine.PresRef = _tipFluid[0].RefPressure.Value;
                _PresDropEngine.RiserDiameter = _riserDiameter.Value;
                _PresDropEngine.Roughness = _roughness.Value;
                _PresDropEngine.SealType = _sealType.Value;
                _PresDropEngine.PresSpec = _tipOutletPressureSpec.Value;
                _PresDropEngine.Tc = _tipFluid[0].TC.Value;
                _PresDropEngine.Temp = _tipFluid[0].Temperature.Value;
                _PresDropEngine.TipDiameter = _diameter.Value;
                _PresDropEngine.TipLength = _length.Value;
                _PresDropEngine.TipType = _tipType.Value;
                _PresDropEngine.ZfactorMethod = CO.RKZFactor.Value;
                _PresDropEngine.ThermoObject = _tipFluid[0].ThermoObject;

                // Both curve flags are cleared first, so a curve-type text that matches none of
                // the cases leaves the engine on its calculation without DP curves.
                _PresDropEngine.useSealDPCurve = false;
                _PresDropEngine.useTipDPCurve = false;
                switch (_DPCurveTypeUsedString.Value)
                {
                    case "Tip DP":
                        _PresDropEngine.useSealDPCurve = false;
                        _PresDropEngine.useTipDPCurve = true;
                        break;
                    case "Seal DP":
                        _PresDropEngine.useSealDPCurve = true;
                        _PresDropEngine.useTipDPCurve = false;
                        break;
                    case "Tip & Seal DP":
                        _PresDropEngine.useSealDPCurve = true;
                        _PresDropEngine.useTipDPCurve = true;
                        break;
                }

                
                _PresDropEngine.DPCurveInterpolationBasis = _DPCurveInterpolationBasis.Value;

                // Curve data is only loaded when a curve is in use, and needs at least two flow
                // points; with one point or none the tip is logged as failed and PreCalculate
                // returns false.
                if (_PresDropEngine.useTipDPCurve || _PresDropEngine.useSealDPCurve)
                {
                    if (DPCurveFlowData != null && DPCurveFlowData.Length > 1)
                    {
                        // All three curve columns are always loaded together, even when only the
                        // tip or only the seal curve is switched on, so the flow, tip DP and seal
                        // DP arrays stay aligned point by point.
                        _PresDropEngine.DPCurveTipDPData = GetVarValsfromDPCurve("TipValue", "TipDP", true, true);
                        _PresDropEngine.DPCurveSealDPData = GetVarValsfromDPCurve("TipValue", "SealDP", true, true);
                        _PresDropEngine.DPCurveFlowData = GetVarValsfromDPCurve("TipValue", "MassFlow", true, true);
                    }
                    else
                    {
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Failed to calculate DP for tip {0} check DP Curves", Name)));
                        return false;
                    }
                }

                // The curve's reference temperature and mole weight are passed so the engine can
                // relate curve conditions to the current fluid.
                _PresDropEngine.DpRefT = _DPCurveReferenceT.CalculationValue;
                _PresDropEngine.DPRefMw = _DPCurveReferenceMw.CalculationValue;

                // The engine is solved from the tip inlet element; a failure is logged as
                // terminal, unlike the ordinary errors above.
                if (!_PresDropEngine.Calculate(PressureDropCalculator.PressureElement.TIPINLET))
                {
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eTerminal, string.Format("Failed to calculate exit pressure for tip {0}",
                                                                                           Name)));
                    return false;
                }

                // Four pressures are read back after the solve: static and total at the tip
                // outlet, and static and total at the tip inlet, which become the back pressures.
                _tipOutletPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.TIPOUTLET,
                                                                                         PressureDropCalculator.PressureType.STATIC);
                _tipTotalOutletPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.TIPOUTLET,
                                                                                              PressureDropCalculator.PressureType.TOTAL);
                _tipBackPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.TIPINLET,
                                                                                       PressureDropCalculator.PressureType.STATIC);
                _tipTotalBackPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.TIPINLET,
                                                                                            PressureDropCalculator.PressureType.TOTAL);
                // The effective opening is only overwritten when the engine was asked to compute
                // it; otherwise the specified opening given to the engine above is kept.
                if (_calcOpening.Value)
                {
                    _effectiveOpening.CalculationValue = _PresDropEngine.GetEffectiveOpening();
                }

                _contraction.CalculationValue = _PresDropEngine.GetContraction();
                // The engine's calculated temperature becomes the exit temperature used as the
                // velocity calculator's inlet temperature and by the jet dispersion set-up.
                _exitTemperature.CalculationValue = _PresDropEngine.GetCalcTemp();

                // Variable Setup for the Velocity Calculation
                if (_radiationMethodInfo.ExternalExitVelocity)
                {
                    // When the radiation method takes an external exit velocity, a new calculator
                    // is built, with Chamberlain radiation getting its own type, and it is stored
                    // on the radiation object so later radiation steps share it; otherwise the
                    // radiation object's own calculator is used.
                    if (_radiationObj is ChamberlainRadiation)
                    {
                        eVel = new ChamberlainExitVelocity(this);
                    }
                    else
                    {
                        eVel = new FlaresimExitVelocity(this);
                    }

                    _radiationObj.ExitVelocityCalculator = eVel;
                }
                else // force to use internal exit velocity
                {
                    eVel = _radiationObj.ExitVelocityCalculator;
                }

                // The velocity calculator's inlet is the tip outlet static pressure and exit
                // temperature just produced by the pressure drop, so this block must follow the
                // engine solve.
                eVel.AtmPressure = EN.Pressure.Value;
                eVel.AtmTemperature = EN.Temperature.Value;
                eVel.Diameter = _diameter.Value;
                eVel.CpCv = _tipFluid[0].CpCv.Value;
                eVel.InletPressure = _tipOutletPressure.Value;
                eVel.InletTemperature = _exitTemperature.Value;
                eVel.MassFlow = _massFlow[0].Value;
                eVel.MolWt = _tipFluid[0].MoleWt.Value;

                // PreCalculate must run on the calculator before Calculate, which returns
                // velocity, natural velocity, Mach number, effective diameter and density through
                // its ref arguments.
                eVel.PreCalculate();

                eVel.Calculate(ref Vel, ref NaturalVel, ref Ma, ref EffDia, ref Dens);

                _velocity.CalculationValue = Vel;
                // WellTest tips report an unknown Mach number, but the local Ma still holds the
                // calculated value and is what flame buoyancy receives further down.
                _machNumber.CalculationValue = _tipType.Value == "WellTest" ? fsConstants.UNKNOWN : Ma;
                // The effective diameter is kept in a plain field rather than a calculated
                // variable; the jet dispersion set-up later uses it as the orifice diameter.
                _effectiveDiameter = EffDia;
                _density.CalculationValue = Dens;

                // The start velocity is replaced by the natural velocity only for
                // internal-velocity methods; with an external calculator it keeps its existing
                // value, and either way it becomes the jet velocity for the F factor below.
                if (!_radiationMethodInfo.ExternalExitVelocity)
                {
                    _startVelocity.Value = NaturalVel;
                }

                // Variable Setup for the FFactor Calculation
                if (_radiationMethodInfo.ExternalFFactor)
                {
                    // Method names map onto calculator classes, with several names sharing one
                    // class; a name that matches no case leaves whatever calculator the radiation
                    // object already holds.
                    switch (_fFactorMethodString.Value)
                    {
                        case "Cook":
                            _radiationObj.FractionHeatRadiatedCalculator = new CookFractionHeatRadiated();
                            break;
                        case "Flaresim":
                        case "High Efficiency": // only High Efficiency provided Dec2021 via default upgrade.
                            _radiationObj.FractionHeatRadiatedCalculator = new HighEfficiencyFractionHeatRadiated();
                            break;
                        case "Generic Pipe":
                            _radiationObj.FractionHeatRadiatedCalculator = new GenericPipeFractionHeatRadiated();
                            break;
                        case "Kent":
                            _radiationObj.FractionHeatRadiatedCalculator = new KentFractionHeatRadiated();
                            break;
                        case "Modified Chamberlain":
                        case "Modified Chamberlain-H2": // only Modified Chamberlain provided Dec2021 via default upgrade.
                            _radiationObj.FractionHeatRadiatedCalculator = new ModifiedChamberlainFractionHeatRadiated(_fFactorMethodString.Value);
                            break;
                        case "Chamberlain":
                        case "Natural Gas": // only Chamberlain provided Dec2021 via default upgrade.
                            _radiationObj.FractionHeatRadiatedCalculator = new ChamberlainFractionHeatRadiated();
                            break;
                        case "Tan":
                            _radiationObj.FractionHeatRadiatedCalculator = new TanFractionHeatRadiated();
                            break;
                        case "User Specified":
                            _radiationObj.FractionHeatRadiatedCalculator = new ConstantFractionHeatRadiated();
                            break;
                    }

                   

                    fracHeatRad = _radiationObj.FractionHeatRadiatedCalculator;
                    // Both corrections start at 1 and the maximum at 1, so they have no effect
                    // unless the branches below override them.
                    fracHeatRad.AssistCorrection = 1.0; // This must be 1 for Combined HPLP and set again before FFactorHelper.FFactor() call (within B& R or F).
                    fracHeatRad.HpLpCorrection = 1.0; // This must be 1 for Combined HPLP and set again before FFactorHelper.FFactor() call (within F).
                    // MachNumber is read after _machNumber was set above, so a WellTest tip passes
                    // an unknown Mach here.
                    fracHeatRad.JetMach = this.MachNumber.Value;
                    fracHeatRad.JetVelocity = _startVelocity.Value;
                    fracHeatRad.MaxValue = 1.0; // for Combined HPLP default to 1 and update later where tip type passed.
                    fracHeatRad.MinValue = 0.01;
                    fracHeatRad.MolWt = _tipFluid[0].MoleWt.Value;
                    fracHeatRad.Saturation = PrimaryFluid.Saturation.CalculationValue;
                    fracHeatRad.TipType = TipTypeString.Value;   // HighSpeed Tips are not checked so may not pass through correctly!
                    fracHeatRad.TipFluid = PrimaryFluid;
                    fracHeatRad.TipMassFlow = _massFlow;
                    fracHeatRad.TipDiam = _diameter;

                    // For a user F factor the constant calculator takes the user's value, and
                    // corrections are applied on top of it only when the user asked for corrected
                    // values.
                    if (_fFactorMethodString.Value == "User Specified")
                    {
                        ((ConstantFractionHeatRadiated)_radiationObj.FractionHeatRadiatedCalculator).Value = _emmisivityUser.Value;
                    }

                    if (_fFactorMethodString.Value != "User Specified" || _correctUserFFactor.Value)
                    {
                        fracHeatRad = _radiationObj.FractionHeatRadiatedCalculator;

                        if (TipTypeString.Value == "Combined HP/LP")
                        {
                            // A Combined HP/LP tip gets its HP/LP factor from the primary and
                            // secondary mass flows and its maximum from FFactorMax, in place of
                            // the default of 1.
                            fracHeatRad.HpLpCorrection = BaseFractionHeatRadiated.CalculateHpLpFactor(PrimaryMassFlow.Value, SecondaryMassFlow.Value);
                            fracHeatRad.MaxValue = FFactorMax.Value;
                            // the rest is done within FFactor method
                        }
                        // The assist correction applies only to single-stream tips with an assist
                        // fluid that asks for emissivity correction; it reads
                        // _assistFFactorCorrection, which CalcAssistFluid set earlier in this
                        // method.
                        if (TipTypeString.Value != "Combined HP/LP" && AssistFluid != null && AssistFluid.ApplyEmissivityCorrection.Value)
                        {
                            fracHeatRad.AssistCorrection = AssistFFactorCorrection;
                        }
                    }
                }
                else
                {
                    _radiationObj.FractionHeatRadiatedCalculator = _radiationObj.FractionHeatRadiatedCalculator; // quick catch for user specified fFactor
                }

                // Whichever calculator ended up on the radiation object is prepared before
                // Calculate is called on it.
                _radiationObj.FractionHeatRadiatedCalculator.PreCalculate();

                // A zero lower heating value gives an F factor of 0 without calling the
                // calculator.
                if (_tipFluid[0].LHV.CalculationValue == 0)
                {
                    FFactor.CalculationValue = 0;
                }
                else
                {
                    FFactor.CalculationValue = _radiationObj.FractionHeatRadiatedCalculator.Calculate();
                }

                // Calc the Flue Gas and Flame Temperature, if all is ok
                if (CalcFlueGas())
                {
                    // The flame temperature is only recalculated when the flue gas calculation
                    // succeeds; otherwise _flameTemperature keeps its previous value, which is
                    // passed to the radiation object below.
                    CalcFlameTemperature();
                }

                // Setup variables for the Radiation calculations

                _radiationObj.Tip = this;
                // The radiation object is loaded with environment, fluid, flow and geometry inputs
                // taken from the results computed above.
                _radiationObj.AirTemperature = EN.Temperature.Value;
                _radiationObj.AtmPressure = EN.Pressure.Value;
                _radiationObj.CpCv = _tipFluid[0].CpCv.Value;
                _radiationObj.FlameTemperature = _flameTemperature.Value;
                _radiationObj.HeatingValue[0] = _tipFluid[0] != null ? _tipFluid[0].LHV.Value : fsConstants.UNKNOWN;
                // Slot 1 of heating value and mass flow holds the secondary stream only for
                // Combined HP/LP tips and is UNKNOWN otherwise.
                _radiationObj.HeatingValue[1] = _tipType.Value == "Combined HP/LP" && _tipFluid[1] != null ? _tipFluid[1].LHV.Value : fsConstants.UNKNOWN;
                _radiationObj.InletPressure = _tipOutletPressure.Value;
                _radiationObj.InletTemperature = _tipFluid[0].Temperature.Value;
                _radiationObj.MassFlow[0] = _massFlow[0].Value;
                _radiationObj.MassFlow[1] = _tipType.Value == "Combined HP/LP" ? _massFlow[1].Value : fsConstants.UNKNOWN;
                // The length factor is the assist-fluid flame length correction from
                // CalcAssistFluid, which is 1 when no correction applies.
                _radiationObj.LengthFactor = _assistLengthCorrection;                                
                _radiationObj.MolWt = _tipFluid[0].MoleWt.Value;
                _radiationObj.TipAngle = _theta2.Value;                               // fswTip theta2 is radiationObj tip angle
                _radiationObj.TipOrientation = _theta1.Value;                               // fswTip theta1 is radiationObj tip orientation
                _radiationObj.TransmissivityCalculator = EN.ActiveTransmissivity;
                _radiationObj.ShieldCollection = Shields;
                // Methods without multiple flame elements use the default element count; this
                // count can still be forced to 1 by the flame length choice below.
                _radiationObj.FlameElements = !_radiationMethodInfo.MultipleFlameElements ? _defFlameElementCount.CalculationValue : _flameElementCount.CalculationValue;

                // Multi-point radiation also needs element position, API flame length, burner
                // count, tip type and a flame buoyancy built from the case buoyancy options, the
                // tip's own radiation method unless it is "Global", the assist fluid type (empty
                // when there is none) and the Mach number.
                if (_radiationObj is IBaseMultiPointRadiation)
                {
                    (_radiationObj as IBaseMultiPointRadiation).MidPosition = !_radiationMethodInfo.VariableElementPosition ? _defElementPosition.CalculationValue : _elementPosition.CalculationValue;
                    (_radiationObj as IBaseMultiPointRadiation).FlameLengthApi = _apiFlameLength.CalculationValue;

                    (_radiationObj as IBaseMultiPointRadiation).Burners = _numOfBurners.CalculationValue; // flare and pipe have no burners
                    (_radiationObj as IBaseMultiPointRadiation).TipType = _tipType.Value;
                    AssFluid = _assistFluid != null ? _assistFluid.AssistFluidTypeString.Value : "";

                    RadMethod = _radiationMethodString.Value != "Global" ? _radiationMethodString.Value : CO.RadiationMethodString.Value;

                    (_radiationObj as IBaseMultiPointRadiation).FlameBuoyancy = RadiationHelper.FlameBuoyancy(CO.PipeBuoyancy.CalculationValue, 
                                                                                                               CO.SonicBuoyancy.CalculationValue,
                                                                                                               CO.WellTestBuoyancy.CalculationValue,
                                                                                                               _tipType.Value, RadMethod,
                                                                                                               AssFluid, Ma);
                }

                // Brzustowski radiation takes the lower explosive limit, and warns when the Mach
                // number reaches about 1 (above 0.99999), i.e. sonic flow.
                if (_radiationObj is IBrzustowskiRadiation)
                {
                    (_radiationObj as IBrzustowskiRadiation).LEL = _tipFluid[0].LEL.Value;

                    if (_machNumber.Value > 0.99999)
                    {
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Tip {0}, Brzustowski method not validated for sonic flow", Name)));
                    }
                }

                // Flame length calculators are only built for methods with an external flame
                // shape; the two API choices force a single flame element, which is why this block
                // must come after the element count is set.
                if (_radiationMethodInfo.ExternalFlameShape)
                {
                    switch (_flameLengthMethodString.Value)
                    {
                        case "Flaresim":
                            _radiationObj.FlameLengthCalculator = new FlaresimFlameLength();
                            break;
                        case "Flaresim API":
                            _radiationObj.FlameLengthCalculator = new FlaresimAPIFlameLength();
                            _radiationObj.FlameElements = 1; // forced here if point source!
                            break;
                        case "API":
                            _radiationObj.FlameLengthCalculator = new StrictAPIFlameLength();
                            _radiationObj.FlameElements = 1; // forced here if point source!
                            break;
                        case "Brzustowski":
                            _radiationObj.FlameLengthCalculator = new BrzustowskiFlameLength();
                            (_radiationObj.FlameLengthCalculator as IBrzustowskiFlameLength).LEL = _tipFluid[0].LEL.Value;
                            break;
                        case "User Specified A":
                        case "User Specified B":
                            _radiationObj.FlameLengthCalculator = new UserSpecifiedFlameLength();
                            (_radiationObj.FlameLengthCalculator as IUserSpecifiedFlameLength).UserMultiplier = _flameLengthUserMultiplier.CalculationValue;
                            (_radiationObj.FlameLengthCalculator as IUserSpecifiedFlameLength).UserPower = _flameLengthUserPower.CalculationValue;

                            // Both user-specified choices share one calculator class and set the
                            // same multiplier and power; A sets it to calculate through API and B
                            // sets it not to.
                            if (_flameLengthMethodString.Value == "User Specified A")
                            {
                                (_radiationObj.FlameLengthCalculator as IUserSpecifiedFlameLength).CalcUsingAPI = true;
                                break;
                            }
                            else
                            {
                                (_radiationObj.FlameLengthCalculator as IUserSpecifiedFlameLength).CalcUsingAPI = false;
                                break;
                            }
                        default: // should never happen, this is to quiet the compiler.
                            _radiationObj.FlameLengthCalculator = new FlaresimFlameLength();
                            break;
                    }
                }
                else
                {
                    // Methods that handle flame shape internally get no flame length calculator.
                    _radiationObj.FlameLengthCalculator = null;
                }

                // Wind angle and speed are cleared to RESET; PreCalculate supplies no wind data to
                // the radiation object.
                _radiationObj.WindAngle = fsConstants.RESET;
                _radiationObj.WindSpeed = fsConstants.RESET;

                // The noise reference depends on the case noise method; an exception from it
                // reaches the catch below and makes PreCalculate return false.
                CalcSoundReference(EN, CO);

                // Update the purge calcs (if any) seal outlet quality and tip predicted pressure
                UpdatePurgeCalcs();

                // Only reached when every step above finished without an early return or
                // exception.
                Return = true;
            }
            catch (Exception)
            {
                Return = false;
            }

            return Return;
        }
        /// <summary>
        /// Returns true at once when the fluid's thermo method is not two-phase; otherwise the
        /// fluid must be vapour and its vapour fraction at the adiabatic temperature, taken at the
        /// outlet pressure, must be at least 1. Any exception gives false.
        /// </summary>
        private bool CheckTwoPhase(fswEnvironment en)
        {
            bool Return;

            try
            {
                if (!_tipFluid[0].ThermoObject.Is2PhaseMethod)
                {
                    return true;
                }

                thermoBase fl = _tipFluid[0].ThermoObject;

                if (!fl.IsVapour)
                {
                    return false;
                }

                // The outlet pressure spec is used when known; otherwise atmospheric pressure from
                // the environment stands in as the discharge pressure.
                double p = _tipOutletPressureSpec.IsUnknown ? en.Pressure.Value : _tipOutletPressureSpec.Value;
                double Ta = fl.AdiabaticTemp(p);                    // Approximate Temperature
                double vapFrc = fl.VapourFractionAt(p, Ta);         // Calculated 2Phase Vapour Fraction

                // Any liquid at the discharge condition fails the check, e.g. a vapour fraction of
                // 0.98, as does an unknown fraction.
                if (generics.IsUnknown(vapFrc) || vapFrc < 1.0)
                {
                    return false;
                }

                Return = true;
            }
            catch (Exception)
            {
                Return = false;
            }

            return Return;
        }

        private void CalcTipEndLocation()
        {
            fswLocation b = null;
            double rise = fsConstants.RESET;

            // Setup variables for the Radiation calculations
            try
            {
                // The tip starts at the end of its stack; theta1 is the elevation from horizontal
                // and theta2 the horizontal direction, both in radians. rise holds the horizontal
                // part of the tip length.
                b = _onStack.EndOfStack;
                rise = _length.Value * System.Math.Cos(_theta1.Value);

                // Example: length 10, theta1 = 0 and theta2 = 0 puts the tip end 10 along X with
                // no change in Y or Z; theta1 = PI/2 gives rise 0 and adds the full 10 to Z.
                _endOfTip.X.CalculationValue = b.AbsX.Value + (rise * System.Math.Cos(_theta2.Value));
                _endOfTip.Y.CalculationValue = b.AbsY.Value + (rise * System.Math.Sin(_theta2.Value));
                _endOfTip.Z.CalculationValue = b.AbsZ.Value + (_length.Value * System.Math.Sin(_theta1.Value));
                _endOfTip.CalculateAbsCoordinates(false);

                // The radiation object receives the tip end as its point location; if anything
                // above throws, it gets the origin instead while _endOfTip may be partly updated.
                _radiationObj.TipLocation = new Flaresim.Engineering.fsePoint(_endOfTip.X.CalculationValue, _endOfTip.Y.CalculationValue, _endOfTip.Z.CalculationValue);
            }
            catch (Exception)
            {
                // Set your fsePoint to something recognisable !
                _radiationObj.TipLocation = new Flaresim.Engineering.fsePoint(0, 0, 0);
            }
        }

        #region jetDisp
        private void InitialiseJetDispersion(fswCalcOptions CO, fswEnvironment EN)
        {
            _jetDispObj = null;
            // The jet model is a COM object created from its class id; a fresh instance replaces
            // any previous one on each call.
            _jetDispObj = (ESRjet.ESRjetModel)Activator.CreateInstance(Type.GetTypeFromCLSID
                        (new Guid("0BA00F82-FBD4-461E-B6AA-B808E4568184")));

            // Mole weights of both the atmosphere and the source are divided by 1000, keeping the
            // two on the same basis for the model.
            _jetDispObj.atmosphereMolecularWeight = EN.MoleWeight / 1000.0;	// kmol/kg
            _jetDispObj.atmospherePressure = EN.Pressure.Value;     // Kpa
            _jetDispObj.atmosphereSpecificHeat = EN.SpecificHeat;   // kJ/Kg.K
            _jetDispObj.atmosphereSurfaceRoughness = EN.SurfaceRoughness.Value;   // m
            // The wind direction is turned round by half a turn (Reciprocal true) before
            // conversion to degrees, while the stack bearing is converted as it stands.
            _jetDispObj.referenceWindBearing = GetJetBearing(EN.WindDirection.Value, true);
            _jetDispObj.referenceWindHeight = EN.WindReferenceHeight.Value;       // m
            _jetDispObj.referenceWindSpeed = EN.WindSpeed.Value;	    // m/s
            _jetDispObj.atmosphereTemperature = EN.Temperature.Value;   // K
            _jetDispObj.pasquillStability = GetJetPasquillStability(EN.StabilityClass.Value);

            _jetDispObj.sourceMolecularWeight = _tipFluid[0].MoleWt.Value / 1000.0; // kmol/kg
            _jetDispObj.sourceSpecificHeat = thermoBase.SpecificHeatFromComp(_tipFluid[0].WorkComp, _exitTemperature.CalculationValue, _tipOutletPressure.CalculationValue);  // kJ/Kg.K
            _jetDispObj.sourceSpecificHeatRatio = _tipFluid[0].CpCv.Value;
            _jetDispObj.sourceTemperature = _exitTemperature.Value;
            // The release angle is passed in degrees through the unit conversion, whereas theta1
            // and theta2 are used in radians elsewhere in this class.
            _jetDispObj.releaseAngle = _theta1.GetValueWithUnits("deg");
            _jetDispObj.stackBearing = GetJetBearing(_theta2.Value, false);
            // Stack height and location come from the absolute tip end coordinates, so the tip end
            // location must already be calculated.
            _jetDispObj.stackHeight = _endOfTip.AbsZ.Value;
            // The jet model's X axis is east, Flaresim's Y (Flaresim's X is the northing), so X and
            // Y are swapped on purpose here and in the next line.
            _jetDispObj.stackLocationX = _endOfTip.AbsY.Value; // ctrl X is North in Jet = Y in Flaresim
            _jetDispObj.stackLocationY = _endOfTip.AbsX.Value;
            // Orifice diameter, source temperature and source specific heat use the effective
            // diameter, exit temperature and outlet pressure from PreCalculate, so this set-up
            // must follow a successful PreCalculate.
            _jetDispObj.orificeDiameter = _effectiveDiameter;
            _jetDispObj.dischargeCoefficient = _exitLoss.Value;
            _jetDispObj.massFlowrate = _massFlow[0].Value;
            _jetDispObj.stoppingConcentration = CO.JetDispersionStopConcentration.Value; // PPM
            _jetDispObj.timeAveraging = GetJetTimeAveraging(CO.JetDispersionAveraging.Value);

            // JetDispersion Requires a max distance field.
            _maxDistance = 0.0;

            // Loop around to check the maximum distance possible for all locations & RGrids!

            double tipX = this.EndOfTip.AbsX.CalculationValue;
            // _maxDistance becomes the largest horizontal distance (Z ignored) from the tip end to
            // any receptor point or grid extent; with no points and no grids it stays 0.
            double tipY = this.EndOfTip.AbsY.CalculationValue;
            foreach (fswRPoint rPoint in GetCase().RPoints)
            {
                double rX = rPoint.Location.AbsX.CalculationValue;
                double rY = rPoint.Location.AbsY.CalculationValue;

                double distance1 = System.Math.Sqrt(System.Math.Pow((tipX - rX), 2) + System.Math.Pow((tipY - rY), 2));
                if (distance1 > _maxDistance) _maxDistance = distance1;
            }

            foreach (fswRGrid rGrid in GetCase().RGrids)
            {
                double rGridX = 0;
                double rGridY = 0;

                // For each grid orientation the two horizontal components are taken from the axis
                // ends or the grid offset; for axis-based components the larger signed offset of
                // the two axis ends from the tip is kept.
                switch (rGrid.GridOrientation)
                {
                    case globals.fswGridOrientation.goXY:
                    case globals.fswGridOrientation.goWR:
                        rGridX = System.Math.Max(rGrid.Axis1.MinValue.CalculationValue - tipX, rGrid.Axis1.MaxValue.CalculationValue - tipX);
                        rGridY = System.Math.Max(rGrid.Axis2.MinValue.CalculationValue - tipY, rGrid.Axis2.MaxValue.CalculationValue - tipY);
                        break;
                    case globals.fswGridOrientation.goXZ:
                        // An XZ grid runs along X on Axis2 and sits at a fixed Y given by its
                        // offset; a YZ grid is the mirror, running along Y at a fixed X.
                        rGridX = System.Math.Max(rGrid.Axis2.MinValue.CalculationValue - tipX, rGrid.Axis2.MaxValue.CalculationValue - tipX);
                        rGridY = rGrid.Offset.CalculationValue - tipY;
                        break;
                    case globals.fswGridOrientation.goYZ:
                        rGridY = System.Math.Max(rGrid.Axis2.MinValue.CalculationValue - tipY, rGrid.Axis2.MaxValue.CalculationValue - tipY);
                        rGridX = rGrid.Offset.CalculationValue - tipX;
                        break;
                    case globals.fswGridOrientation.goDZ:
                        // Easier to do it this way
                        double dzXMax = rGrid.Axis2.MaxValue.CalculationValue * System.Math.Cos(rGrid._dwTheta) + rGrid._dwNorthOffset;
                        double dzYMax = rGrid.Axis2.MaxValue.CalculationValue * System.Math.Sin(rGrid._dwTheta) + rGrid._dwEastOffset;

                        double dzMaxDist = System.Math.Sqrt(System.Math.Pow((tipX - dzXMax), 2) + System.Math.Pow((tipY - dzYMax), 2));

                        double dzXMin = rGrid.Axis2.MinValue.CalculationValue * System.Math.Cos(rGrid._dwTheta) + rGrid._dwNorthOffset;
                        double dzYMin = rGrid.Axis2.MinValue.CalculationValue * System.Math.Sin(rGrid._dwTheta) + rGrid._dwEastOffset;

                        double dzMinDist = System.Math.Sqrt(System.Math.Pow((tipX - dzXMin), 2) + System.Math.Pow((tipY - dzYMin), 2));

                        // A DZ grid lies along a line at angle _dwTheta from its north and east
                        // offsets; both ends of Axis2 are placed on that line and the end farther
                        // from the tip is kept.
                        if (dzMaxDist > dzMinDist)
                        {
                            rGridX = dzXMax;
                            rGridY = dzYMax;
                        }
                        else
                        {
                            rGridX = dzXMin;
                            rGridY = dzYMin;
                        }
                        break;
                }

                // The grid's distance is the length of the two components, and only a larger value
                // replaces the running maximum.
                double distance = System.Math.Sqrt(System.Math.Pow(rGridX, 2) + System.Math.Pow(rGridY, 2));
                if (distance > _maxDistance) _maxDistance = distance;
            }
        }

        private ESRjet.PASQUILL GetJetPasquillStability(string Pasquill)
        {
            // Recognised texts are exactly "PasquillA" to "PasquillF"; any other text, including
            // null, falls back to class A.
            switch (Pasquill)
            {
                case "PasquillA":
                    return ESRjet.PASQUILL.PASQUILL_A;
                case "PasquillB":
                    return ESRjet.PASQUILL.PASQUILL_B;
                case "PasquillC":
                    return ESRjet.PASQUILL.PASQUILL_C;
                case "PasquillD":
                    return ESRjet.PASQUILL.PASQUILL_D;
                case "PasquillE":
                    return ESRjet.PASQUILL.PASQUILL_E;
                case "PasquillF":
                    return ESRjet.PASQUILL.PASQUILL_F;
                default:
                    return ESRjet.PASQUILL.PASQUILL_A;
            }
        }

        private ESRjet.TIME_AVERAGING GetJetTimeAveraging(string Averaging)
        {
            // The text is lowered before comparing, so "Long" or "LONG" select long averaging and
            // every other value selects short averaging.
            if (Averaging.ToLower() == "long")
            {
                return ESRjet.TIME_AVERAGING.LONG_TIME_AVERAGING;
            }
            else
            {
                return ESRjet.TIME_AVERAGING.SHORT_TIME_AVERAGING;
            }
        }

        private double GetJetBearing(double Angle, bool Reciprocal)
        {
            // Reciprocal adds half a turn, then one wrap brings the angle back into range before
            // conversion to degrees. Example: 3*PI/2 reciprocal gives 5*PI/2, wrapped to PI/2,
            // returned as 90; an angle of exactly 2*PI is not wrapped and returns 360.
            if (Reciprocal)
            {
                Angle += System.Math.PI;
            }

            if (Angle > 2.0 * System.Math.PI)
            {
                Angle -= 2.0 * System.Math.PI;
            }

            if (Angle < 0)
            {
                Angle += 2.0 * System.Math.PI;
            }

            return Angle * 180.0 / System.Math.PI;
        }

        #endregion // jetDisp

        private void CalcHeatReleaseAndAPIFlameLength()
        {
            // Velocity & Acoustic noise are calculated on just the main stream
            _heatReleaseShape.CalculationValue = _tipFluid[0].LHV.CalculationValue * _massFlow[0].CalculationValue;

            // Calculate for HPLP
            if (_tipType.Value == "Combined HP/LP")
            {
                // A Combined HP/LP heat release adds both streams, e.g. LHV 50000 with flow 2 plus
                // LHV 40000 with flow 1 gives 140000, while the shape value keeps only the primary
                // 100000.
                _heatRelease.CalculationValue = (_tipFluid[0].LHV.CalculationValue * _massFlow[0].CalculationValue) +
                                                (_tipFluid[1].LHV.CalculationValue * _massFlow[1].CalculationValue);
            }
            // For combustion efficiency
            else if ((_expertMode.Value ? _combGasMethod.Value : GetCase().CalcOptions.CombGasMethod.Value) == "Combustion Efficiency")
            {
                // Expert mode takes the tip's own efficiency settings; otherwise the case options
                // supply them. With efficiency applied, a shape heat release of 100000 at 0.98
                // gives 98000.
                bool ApplyCombEff = _expertMode.Value ? _useCombEffForHeatRelease.Value : GetCase().CalcOptions.UseCombEffForHeatRelease.Value;
                double CombEfficiency = _expertMode.Value ? _combEfficiency.CalculationValue : GetCase().CalcOptions.CombustionEfficiency.CalculationValue;

                _heatRelease.CalculationValue = ApplyCombEff ? _heatReleaseShape.CalculationValue * CombEfficiency : _heatReleaseShape.CalculationValue;
            }
            // This is the old non-Combustion Efficiency method
            else
            {
                _heatRelease.CalculationValue = _heatReleaseShape.CalculationValue;
            }

            // The API flame length is always based on the primary-stream shape heat release, so
            // combustion efficiency and a secondary stream never change it.
            _apiFlameLength.CalculationValue = RadiationHelper.ApiFlameLength(_heatReleaseShape.CalculationValue);
        }

        // Helper method to solve for Opening, quadratic solution
        private double SolveOpening(double Af)
        {
            double a, b;
            double res = 0;

            // Af of 1 or more returns 1 and Af below 1e-6 returns 6.1e-7; otherwise the result is
            // the larger root of x^2 + a*x + b = 0.
            if (Af >= 1.0)
            {
                res = 1.0;
            }
            else if (Af < 1.0e-6)
            {
                res = 6.1e-7;
            }
            else
            {
                // Example: Af = 0.5 gives a = -0.8975 and b = 0.1475, root (0.8975 + 0.4642) / 2 =
                // 0.681; at Af = 1 the root is (1.59 + 0.41) / 2 = 1, matching the clamp above.
                a = (0.41 * Af * Af) - (2 * Af);
                b = 0.59 * Af * Af;
                res = (-1 * a + System.Math.Sqrt((a * a) - 4 * b)) / 2;
            }

            return res;
        }

        // assist has been mostly moved into its own class, only the assistFluidRatio
        // and assist fluidRate fields, plus _heatRate stream calc below.
        private void CalcAssistFluid()
        {
            try
            {
                // Without an assist fluid the rate and ratio are unknown and both corrections are
                // 1, so later radiation and F factor steps are unaffected.
                if (_assistFluid != null)
                {
                    if (_assistFluid.AssistFluidBasis == globals.fswAssistFluidBasisEnum.abSmokeless)
                    {
                        // For a smokeless basis the assist object computes the rate itself, and
                        // the ratio is rate over primary mass flow, e.g. 0.3 over 1.5 gives 0.2.
                        _assistFluidRate.CalculationValue = _assistFluid.CalcSmokeless(this);

                        if (_assistFluidRate.IsUnknown)
                        {
                            _assistFluidRatio.CalculationValue = fsConstants.UNKNOWN;
                        }
                        else
                        {
                            _assistFluidRatio.CalculationValue = _assistFluidRate.Value / _massFlow[0].Value;
                        }
                    }
                    else
                    {
                        // On any other basis a user-entered rate wins and sets the ratio; failing
                        // that a known ratio sets the rate, e.g. ratio 0.2 with flow 1.5 gives
                        // 0.3; with neither, both are unknown.
                        if (!_assistFluidRateUser.IsUnknown)
                        {
                            _assistFluidRate.SpecifiedValue = _assistFluidRateUser.Value;
                            _assistFluidRatio.CalculationValue = _assistFluidRate.Value / _massFlow[0].Value;
                        }
                        else if (!_assistFluidRatio.IsUnknown)  // assistFluidRate and assistFluidRatio are related
                        {
                            _assistFluidRate.CalculationValue = _massFlow[0].Value * _assistFluidRatio.Value;
                        }
                        else
                        {
                            _assistFluidRate.CalculationValue = fsConstants.UNKNOWN;
                            _assistFluidRatio.CalculationValue = fsConstants.UNKNOWN;
                        }
                    }

                    // can only calculate AssistFluid flame correction if one stream or one burner
                    if (_tipType.Value == "Pipe" && _numOfBurners.Value == 1)
                    {
                        _assistLengthCorrection = _assistFluid.CalcLengthCorrection(_massFlow[0].Value, _assistFluidRate.Value);
                    }
                    else
                    {
                        if (_assistFluid.ApplyLengthCorrection.Value)
                        {
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Flame length correction due to Assist Fluid not applicable for tip {0}",
                                                                                                   Name)));
                        }
                        _assistLengthCorrection = 1;
                    }

                    // tip fFactor cannot apply to multi streams - which is primary, which is assist?
                    // for the Combined HP/LP this will be tip primary and secondary fluids
                    if (_tipType.Value == "Combined HP/LP")
                    {
                        // A Combined HP/LP tip gets an F factor correction of 1, with a warning
                        // when requested; every other tip has the correction computed whether or
                        // not it is applied, since PreCalculate checks the apply flag before using
                        // it.
                        if (_assistFluid.ApplyEmissivityCorrection.Value)
                        {
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("F Factor correction due to Assist Fluid not applicable for tip {0}",
                                                                                                   Name)));
                        }
                        _assistFFactorCorrection = 1;
                    } 
                    else
                    {
                        _assistFFactorCorrection = _assistFluid.CalcFFactorCorrection(_massFlow[0].Value, _assistFluidRate.Value);
                    }
                }
                else
                {
                    _assistFluidRate.CalculationValue = fsConstants.UNKNOWN;
                    _assistFluidRatio.CalculationValue = fsConstants.UNKNOWN;
                    _assistLengthCorrection = 1;
                    _assistFFactorCorrection = 1;
                }
            } 
            catch (Exception ex)
            {
                // Exceptions are passed on to the caller; in PreCalculate they end in its catch
                // and a false result.
                throw ex;
            }
        }

        public void SaveNewDPCurve()
        {
            // The dialog is prefilled with the current curve name, or left empty when no curve is
            // in use; cancelling changes nothing.
            viewQuestion question = new viewQuestion("Save Curve", "Enter name of DP curve");
            if (_DPCurveUsed != null)
            {
                question.Answer = _DPCurveUsed.CurveName;
            }
            else
            {
                question.Answer = "";
            }

            if (question.ShowDialog() == DialogResult.OK)
            {
                // On OK the curve is saved through the shared DP curve store, the choice list is
                // refreshed and the saved curve becomes the selected one.
                _DPCurveUsed = fswFlaresim.DPCurves.SaveCurve(this, _DPCurveUsed, question.Answer);
                _DPCurveMethodString.ReplaceChoices(fswFlaresim.DPCurves.DPCurveText);
                _DPCurveMethodString.Value = _DPCurveUsed.CurveName;
            }
        }

        public void SaveNewNoiseCurve()
        {
            // Internal noise curves are never saved, and the "User Reference" name is not offered
            // as the default answer.
            if (_combNoiseCurve.CurveType == "Internal")
            {
                return;
            }

            viewQuestion question = new viewQuestion("Save Curve", "Enter name of noise curve");
            if (_combNoiseCurve.CurveName != "User Reference")
            {
                question.Answer = _combNoiseCurve.CurveName;
            }

            if (question.ShowDialog() == DialogResult.OK)
            {
                // The saved curve replaces the tip's noise curve, and its name is set as a
                // specified value after the choice list is refreshed.
                _combNoiseCurve = fswFlaresim.NoiseCurves.SaveCurve(this, _combNoiseCurve, question.Answer);
                _combNoiseCurveString.ReplaceChoices(fswFlaresim.NoiseCurves.NoiseCurveText);
                _combNoiseCurveString.SpecifiedValue = _combNoiseCurve.CurveName;
            }
        }

        public void CalcSoundReference(fswEnvironment EN, fswCalcOptions CO)
        {
            try
            {
                // Only the "API" and "Spectrum" noise methods compute a reference; any other
                // method leaves the noise reference untouched.
                switch (CO.NoiseMethodString.Value)
                {
                    case "API":
                        CalcNoiseReferenceAPI(EN);
                        break;
                    case "Spectrum":
                        CalcNoiseReferenceSpectrum(EN);
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are passed on to the caller, which for PreCalculate turns them into a
                // false result.
                throw ex;
                
            }
        }
        #endregion
    }
}
