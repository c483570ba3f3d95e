/*
 * Checks and runs the per-tip calculations of a flare tip within a case, and maintains the tip's
 * own pressure-drop (DP) curve. CheckOptions cross-checks the radiation method, tip type, fluid
 * thermo methods and assist fluid against each other and the active environment, and reports only
 * pass or fail. Calculate then locates the tip end and primes the radiation object with wind data.
 * When finalising, it also runs the pressure-drop engine, derives static and total drops across
 * tip, seal and stack, builds the flame shape and optionally runs jet dispersion, whose messages
 * ParseJetError grades. CalculateConcentration and CalculateHeatFlux answer point queries from
 * that state, while the DP curve methods keep three parallel arrays of flow, tip DP and seal DP in
 * step.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Flaresim;
using Flaresim.ErrorHandling;
using Flaresim.Math;
using Flaresim.Engineering;
using Flaresim.FlaresimThermo;
using ESRjet;
namespace Flaresim
{
    /// <summary>
    /// Summary description for fswTip.
    /// </summary>
    public partial class fswTip : fswObj, ICaseStudy
    {
        /// <summary>
        /// Check consitency of tip options based on case settings
        /// </summary>
        public bool CheckOptions ()
        {
            // res starts true and is turned false by any exception from the try block, including
            // the validation exceptions thrown below, so callers learn only pass or fail and the
            // message text is dropped here.
            bool res = true;

            try
            {
                fswEnvironment env = GetCase().CalcOptions.ActiveEnvironment;

                // Chamberlain rules: a tip whose Theta1 differs from pi/2 by more than 1e-6 is
                // treated as non-vertical, as the error messages state.
                if (_radiationMethodInfo.MenuName == "Chamberlain")
                {
                    if (!Equality.IsSame(Theta1.Value, 1.57079632679490, 1.0e-6))
                    {
                        if (env.DoWindSpeedArray.Value || env.DoWindSpeedvsDirection.Value)
                            throw new fsexFlaresimException(string.Format("Tip {0} : Chamberlain method cannot be used with wind rose calculations for non-vertical tip", Name));

                        // For a non-vertical tip the absolute difference between wind direction
                        // and Theta2 must be 0, pi or 2pi within 1e-4, so the angles are compared
                        // in radians and the wind may blow either way along the tip axis. Example:
                        // wind 3.1416, Theta2 0 gives about pi and passes; Theta2 1.0 gives 2.1416
                        // and throws.
                        double theta = System.Math.Abs(env.WindDirection.Value - Theta2.Value);
                        if (!Equality.IsSame(theta, 0d, 1.0e-4) && 
                            !Equality.IsSame(theta, System.Math.PI, 1.0e-4) && 
                            !Equality.IsSame(theta, 2*System.Math.PI, 1.0e-4)) 
                            throw new fsexFlaresimException(string.Format("Tip {0} : Chamberlain method requires non-vertical tip to be aligned with wind direction", Name));   
                    }

                    // This tip-type restriction applies to Chamberlain whatever the tip
                    // orientation.
                    if (_tipType.Value == "WellTest" || _tipType.Value == "Combined HP/LP")
                        throw new fsexFlaresimException(string.Format("Tip {0} : Chamberlain method incompatible with selected tip type", Name));   
                }

                // Strict API uses the same pi/2 test as Chamberlain but accepts only a vertical
                // tip.
                if (_radiationMethodInfo.MenuName == "Strict API" && !Equality.IsSame(Theta1.Value, 1.57079632679490, 1.0e-6))
                    throw new fsexFlaresimException(string.Format("Tip {0} : Strict API method requires vertical tip", Name));

                // Check thermodynmaics consistent with tip
                if (PrimaryFluid.ThermoMethod.Value == "Welltest API" && 
                    _tipType.Value != "WellTest")
                    throw new fsexFlaresimException(string.Format("Fluid {0} used by Tip {1} is using the Welltest API method which is only valid for WellTest tips", 
                        PrimaryFluid.Name, Name));
                // The secondary fluid is only checked when the tip is Combined HP/LP, the one tip
                // type here that uses it.
                if (_tipType.Value == "Combined HP/LP" && SecondaryFluid.ThermoMethod.Value == "Welltest API" && 
                    _tipType.Value != "WellTest")
                    throw new fsexFlaresimException(string.Format("Fluid {0} used by Tip {1} is using the Welltest API method which is only valid for WellTest tips",
                        SecondaryFluid.Name, Name));

                // Force avoidance of REFPROP on welltest tips
                if ((PrimaryFluid.ThermoMethod.Value == "REFPROP") && (_tipType.Value == "WellTest"))
                    throw new fsexFlaresimException(string.Format("Fluid {0} is using REFPROP method which is invalid for WellTest tip {1} ",
                        PrimaryFluid.Name, Name));

                // Check assist fluid consistent with tip
                if (_assistFluid != null)
                {
                    // Assist fluid checks run only when an assist fluid is attached; a Combined
                    // HP/LP tip rejects any assist fluid.
                    if (_tipType.Value == "Combined HP/LP")
                        throw new fsexFlaresimException(string.Format("Tip {0} : Assist fluids cannot be used with Combined HP/LP tips", Name));
                    
                    // The remaining rules apply only when the assist fluid basis is smokeless.
                    if (_assistFluid.AssistFluidBasis == globals.fswAssistFluidBasisEnum.abSmokeless)
                    {
                        if (_tipType.Value == "Sonic")
                            throw new fsexFlaresimException(string.Format("Tip {0} : Assist fluid smokeless calculation cannot be used with Sonic tips", Name));

                        // Air assist with smokeless basis needs a Pipe tip, and even then the API
                        // smokeless method is rejected.
                        if (_assistFluid.AssistFluidType == globals.fswAssistFluidTypeEnum.atAir)
                        {
                            if (_tipType.Value != "Pipe")
                                throw new fsexFlaresimException(string.Format("Tip {0} : Smokeless calculation for air assist can only be used with Pipe tips", Name));
                            else if (_assistFluid.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPI)
                                throw new fsexFlaresimException(string.Format("Tip {0} : API Smokeless method is not applicable for air assist fluid", Name));
                        }

                        // Steam assist with smokeless basis allows Pipe or WellTest tips, but a
                        // WellTest tip may not use the API smokeless method.
                        if (_assistFluid.AssistFluidType == globals.fswAssistFluidTypeEnum.atSteam)
                        {
                            if (_tipType.Value == "Sonic" || _tipType.Value == "Combined HP/LP")
                                throw new fsexFlaresimException(string.Format("Tip {0} : Smokeless calculation for steam assist can only be used with Pipe or WellTest tips", Name));
                            else if (_tipType.Value == "WellTest" && _assistFluid.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPI)
                                throw new fsexFlaresimException(string.Format("Tip {0} : API Smokeless method is not applicable to WellTest tips", Name));
                        }
                    }
                }

                // Generate warnings for any other issues
                if (_tipType.Value == "WellTest" && GetCase().CalcOptions.NoiseMethodString.Value == "API")
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Welltest tip: {0} will contribute no noise using API Noise method", Name)));
                // These checks only add warnings to the case and never fail the check; a
                // contraction coefficient other than 1.0 is flagged only for Combined HP/LP and
                // WellTest tips.
                if (generics.IsDifferent(_contractionSpec.CalculationValue, 1.0))
                {
                    if (_tipType.Value == "Combined HP/LP" || _tipType.Value == "WellTest")
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Contraction coefficient should be 1.0 for {0} tip {1}", _tipType.Value, Name)));
                }
            }
            catch (System.Exception )
            {
                // Any failure, expected or not, lands here.
                res = false;
            }

            return res;
        } // CheckOptions

        /// <summary>
        /// Do required calculations
        /// </summary>
        /// <param name="finalise">Whether final calculations should be run</param>
        public void Calculate(bool finalise)
        {
            fswCalcOptions opt = null;
            fswEnvironment env = null;
            // lp is a shared loop counter, reused for flame points and for dispersion messages.
            int lp = 0;

            // Flaresim exceptions pass through to the caller, and any other exception is wrapped
            // with the tip name.
            try
            {
                opt = GetCase().CalcOptions;
                env = opt.ActiveEnvironment;
                
                // Calculate tip end location
                CalcTipEndLocation();

                // Calculate flame length, if relevant
                _radiationObj.WindAngle = env.WindDirection.Value;
                // Wind speed is taken at the absolute height of the tip end, so CalcTipEndLocation
                // must run first.
                _radiationObj.WindSpeed = env.GetWindVelocity(EndOfTip.AbsZ.Value);
                _radiationObj.TipAngle = _theta2.Value;
                // PreCalculate must succeed before flame length, start, end and shape can be read
                // from the radiation object further down.
                if (!_radiationObj.PreCalculate())
                    throw new fsexFlaresimException(string.Format("Error initialising radiation method {0} for tip {1}", _radiationMethodInfo.MenuName, Name));

                // Without finalise, only the tip location and radiation pre-calculation are
                // refreshed; pressures, flame shape and dispersion results keep their earlier
                // values.
                if (finalise)
                {
                    // See if flame intercepts shields
                    if (_radiationObj.CheckShieldIntercept())
                        throw new fsexFlaresimException(string.Format("Flame of tip {0} intercepts one or more shield sections", Name));

                    // Calculate pressures in tip, if valve DPs not known
                    if (_onStack != null)
                        _PresDropEngine.StackLength = _onStack.Length.CalculationValue;
                    else
                        _PresDropEngine.StackLength = 0;

                    // The engine is solved using the STACKINLET element, with stack length zero
                    // when the tip is not on a stack. On failure a terminal error is logged on the
                    // case before the exception is thrown.
                    if (!_PresDropEngine.Calculate(PressureDropCalculator.PressureElement.STACKINLET))
                    {
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eTerminal, string.Format("Failed to calculate pressure profile for tip {0}", Name)));
                        throw new fsexFlaresimException(string.Format("Failed to calculate pressure profile for tip {0}", Name));
                    }

                    // Pressure at relevant points
                    _tipOutletPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.TIPOUTLET, PressureDropCalculator.PressureType.STATIC);
                    _tipTotalOutletPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.TIPOUTLET, PressureDropCalculator.PressureType.TOTAL);

                    _tipBackPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.TIPINLET, PressureDropCalculator.PressureType.STATIC);
                    _tipTotalBackPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.TIPINLET, PressureDropCalculator.PressureType.TOTAL);

                    _sealBackPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.SEALINLET, PressureDropCalculator.PressureType.STATIC);
                    _sealTotalBackPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.SEALINLET, PressureDropCalculator.PressureType.TOTAL);
                    
                    _stackBackPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.STACKINLET, PressureDropCalculator.PressureType.STATIC);
                    _stackTotalBackPressure.CalculationValue = _PresDropEngine.GetElementPressure(PressureDropCalculator.PressureElement.STACKINLET, PressureDropCalculator.PressureType.TOTAL);

                    // Pressure drops in valves/tip
                    if (_tipBackPressure.CalculationValue != Constants.Defines.UNKNOWN && _tipOutletPressure.CalculationValue != Constants.Defines.UNKNOWN)
                        _tipDP.CalculationValue = _tipBackPressure.CalculationValue - _tipOutletPressure.CalculationValue;
                    else
                        _tipDP.CalculationValue = Constants.Defines.UNKNOWN;
                    // Each drop is upstream minus downstream pressure, set only when both ends are
                    // known and otherwise left at the UNKNOWN sentinel. Example: tip inlet 150000
                    // Pa and outlet 101325 Pa give a tip DP of 48675 Pa.
                    if (_tipTotalBackPressure.CalculationValue != Constants.Defines.UNKNOWN && _tipTotalOutletPressure.CalculationValue != Constants.Defines.UNKNOWN)
                        _tipTotalDP.CalculationValue = _tipTotalBackPressure.CalculationValue - _tipTotalOutletPressure.CalculationValue;
                    else
                        _tipTotalDP.CalculationValue = Constants.Defines.UNKNOWN;

                    // The seal drop runs from seal inlet to tip inlet, so seal, tip and stack
                    // drops chain along the path from stack inlet to tip outlet.
                    if (_sealBackPressure.CalculationValue != Constants.Defines.UNKNOWN && _tipBackPressure.CalculationValue != Constants.Defines.UNKNOWN)
                        _sealDP.CalculationValue = _sealBackPressure.CalculationValue - _tipBackPressure.CalculationValue;
                    else
                        _sealDP.CalculationValue = Constants.Defines.UNKNOWN;
                    if (_sealTotalBackPressure.CalculationValue != Constants.Defines.UNKNOWN && _tipTotalBackPressure.CalculationValue != Constants.Defines.UNKNOWN)
                        _sealTotalDP.CalculationValue = _sealTotalBackPressure.CalculationValue - _tipTotalBackPressure.CalculationValue;
                    else
                        _sealTotalDP.CalculationValue = Constants.Defines.UNKNOWN;

                    // Pressure drops in stack
                    if (_stackBackPressure.CalculationValue != Constants.Defines.UNKNOWN && _sealBackPressure.CalculationValue != Constants.Defines.UNKNOWN)
                        _stackDP.CalculationValue = _stackBackPressure.CalculationValue - _sealBackPressure.CalculationValue;
                    else
                        _stackDP.CalculationValue = Constants.Defines.UNKNOWN;
                    // The stack drop runs from stack inlet to seal inlet, completing the chain.
                    if (_stackTotalBackPressure.CalculationValue != Constants.Defines.UNKNOWN && _sealTotalBackPressure.CalculationValue != Constants.Defines.UNKNOWN)
                        _stackTotalDP.CalculationValue = _stackTotalBackPressure.CalculationValue - _sealTotalBackPressure.CalculationValue;
                    else
                        _stackTotalDP.CalculationValue = Constants.Defines.UNKNOWN;

                    // Flame shape points
                    if (_radiationObj is IBaseMultiPointRadiation || _radiationObj is IStrictApiRadiation)
                    {
                        // ShapeVector is read at indexes 0 to FlameElements, so it must hold at
                        // least FlameElements + 1 entries.
                        _flameShapePoints = _radiationObj.FlameElements + 1;  //vector point at first point based on tip exit velocity prior to wind correction 
                        _flameShape = new fswXYZ[_flameShapePoints];

                        for (lp = 0; lp < _flameShapePoints; lp++)
                        {
                            // Both interfaces expose ShapeVector separately, so the object is cast
                            // per point to whichever one it implements.
                            if (_radiationObj is IBaseMultiPointRadiation)
                                _flameShape[lp] = new fswXYZ(this, (fseVector)(_radiationObj as IBaseMultiPointRadiation).ShapeVector[lp]);
                            else if (_radiationObj is IStrictApiRadiation)
                                _flameShape[lp] = new fswXYZ(this, (fseVector)(_radiationObj as IStrictApiRadiation).ShapeVector[lp]);
                        }
                    }
                    else // set flame shape as straight line
                    {
                        // Other methods get a three-point polyline: tip end, then flame start,
                        // then flame end as given by the radiation object.
                        _flameShapePoints = 3;
                        _flameShape = new fswXYZ[_flameShapePoints];
                        _flameShape[0] = new fswXYZ(this, new fsePoint(_endOfTip.X.CalculationValue, _endOfTip.Y.CalculationValue, _endOfTip.Z.CalculationValue));
                        _flameShape[1] = new fswXYZ(this, _radiationObj.FlameStart);
                        _flameShape[2] = new fswXYZ(this, _radiationObj.FlameEnd);
                    }

                    // Flame length and wind speed are copied from the radiation object, reflecting
                    // the PreCalculate run above.
                    _flameLength.CalculationValue   = _radiationObj.FlameLength;
                    _windspeedAtTip.CalculationValue = _radiationObj.WindSpeed;

                    if (opt.JetDispersion.Value)
                    {
                        // WellTest tips skip dispersion and mark it ok. The notice is info when
                        // this is the only active tip in the case and a warning when other active
                        // tips exist.
                        if (_tipType.Value == "WellTest")
                        {
                            _jetOk = true;
                            int ActiveTips = 0;
                            foreach (fswTip tip in GetCase().Tips)
                                if (tip.IsActiveForCalc == true)
                                    ActiveTips++;

                            if (ActiveTips == 1)
                                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eInfo, string.Format("Jet dispersion calculations cannot be run for WellTest tip types: {0}", Name)));
                            else
                                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Jet dispersion calculations cannot be run for WellTest tip types: {0}", Name)));
                        }
                        else
                        {
                            // initialise the model etc.
                            InitialiseJetDispersion(opt, env);

                            // The model runs only if validateUser returns true; otherwise _jetOk
                            // is not assigned here.
                            if (_jetDispObj.validateUser("ESRJET_USER_KEY"))
                            {
                                _jetOk = _jetDispObj.runModel();
                                // A failed run with zero mass flow in the first entry still counts
                                // as ok, because CalculateConcentration then returns 0 without
                                // querying the model.
                                if (!_jetOk && generics.IsZero(_massFlow[0].Value))
                                    _jetOk = true;

                                int msgCount = _jetDispObj.messageCount;
                                // The message list comes back as an object array through a dynamic
                                // cast, and messageCount gives how many entries to read.
                                object[] msgs = (object[])(dynamic)_jetDispObj.getErrorMessages();

                                for (lp = 0; lp < msgCount; lp++)
                                {
                                    // Each message's severity comes from ParseJetError; info
                                    // messages get the "Dispersion -" prefix, all others
                                    // "Dispersion error -".
                                    fswErrorEnum msgType = ParseJetError((string)msgs[lp]);

                                    if (msgType == fswErrorEnum.eInfo)
                                        GetCase().AddErrorMessage(new fswError(msgType, string.Format("Tip {0} : Dispersion - {1}", Name, (string)msgs[lp])));
                                    else
                                        GetCase().AddErrorMessage(new fswError(msgType, string.Format("Tip {0} : Dispersion error - {1}", Name, (string)msgs[lp])));
                                }
                            }
                        }
                    }
                }
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException(string.Format("Unexpected error calculating tip {0}", Name), e);
            }

        } // Calculate

        /// <summary>
        /// Reads the error message returned from jet dispersion method to see if the user has supplied 
        /// the correct information to allow for pipe proximity checks
        /// </summary>
        /// <param name="msg">The error message returned from the jet model</param>
        /// <returns></returns>
        private fswErrorEnum ParseJetError(string msg)
        {
            // Granular check of the conditions which should raise an info against the warning

            bool ValidErrorForInfomessage = false;
            // Only these three phrases can lower a message to info; any other text stays a
            // warning.
            if (msg.IndexOf("Stopping concentration reached at") >= 0)
            {
                ValidErrorForInfomessage = true;
            }
            else if ((msg.IndexOf("The edge of the jet") >= 0))
            {
                ValidErrorForInfomessage = true;
            }
            else if ((msg.IndexOf("The centreline of the jet") >= 0))
            {
                ValidErrorForInfomessage = true;
            }

            if (ValidErrorForInfomessage == true)
            {
                // The first run of digits in the message is read as the distance, so "at 12.5 m"
                // yields 12. With _maxDistance 300, a reading of 250 stays a warning and 400
                // becomes info; no digits gives UNKNOWN and a warning.
                Match m = Regex.Match(msg, @"\d+");
                double mFlameToEnvDistance = (m.Success) ? generics.ReadFileDbl(m.Value) : Constants.Defines.UNKNOWN;
                if ((generics.IsUnknown(mFlameToEnvDistance)) || (mFlameToEnvDistance < _maxDistance))
                {
                    return fswErrorEnum.eWarning;
                }
                else
                {
                    return fswErrorEnum.eInfo;
                }
            }

            return fswErrorEnum.eWarning;
        }

        /// <summary>
        /// Calculate dispersion concentration at a given point
        /// </summary>
        public double CalculateConcentration(fswRPoint RP)
        {
            // Returns UNKNOWN when dispersion is not ok or the query throws, and 0 for WellTest
            // tips or zero flow in the first mass flow entry.
            double res = Constants.Defines.UNKNOWN;
            fswLocation loc = null;

            try
            {
                if (_tipType.Value == "WellTest")
                    return 0;

                if (_jetOk)
                {
                    if (generics.IsZero(_massFlow[0].Value))
                        res = 0.0;
                    else
                    {
                        //Initialise point location
                        loc = RP.Location;

                        // Queries the model built by Calculate with the absolute coordinates of
                        // the receptor's location, so Calculate with finalise must have run
                        // successfully first.
                        res = _jetDispObj.getConcentration(loc.AbsY.Value, loc.AbsX.Value, loc.AbsZ.Value);

                    }
                }
            }
            catch (System.Exception )
            {
                res = Constants.Defines.UNKNOWN;
            }

            return res;
        }

        /// <summary>
        /// Calculate heat from tip
        /// </summary>
        public double CalculateHeatFlux(Receptor3D R, Shield3DCollection S)
        {
            double res = Constants.Defines.UNKNOWN;
            try
            {
                // The receptor and shields are passed by reference to the radiation object, which
                // stores its result in HeatFlux; this relies on the PreCalculate done in
                // Calculate, and any exception yields UNKNOWN.
                _radiationObj.Calculate(ref R, ref S);
                res = _radiationObj.HeatFlux;
            }
            catch (System.Exception )
            {
                res = Constants.Defines.UNKNOWN;
            }
            return res;
        }

        public quantity GetDPCurveFlowQuantity()
        {
            quantity res;

            // Maps the tip's DP curve flow basis to its unit quantity; an unrecognised basis falls
            // back to mass flow.
            switch (DPCurveFlowBasis.Value.ToString())
            {
                case "Mass Flow":
                    res = fswFlaresim.UnitMgr.MassFlow;
                    break;
                case "Mole Flow":
                    res = fswFlaresim.UnitMgr.MoleFlow;
                    break;
                case "Std Volume Flow":
                    res = fswFlaresim.UnitMgr.StdVolumeFlow;
                    break;
                default:
                    res = fswFlaresim.UnitMgr.MassFlow;
                    break;
            }
            return res;
        }

        public void AddDpCurvePoint()
        {
            // Takes new data array and extends it by one, then places the new data at the end of the extended array. 
            unitmanagermain um = fswFlaresim.UnitMgr;

            // Null means no points yet, so one-element arrays are created. After DPCurveDelAll the
            // arrays are empty rather than null, and the else branch then grows them from length 0
            // to 1.
            if (_DPCurveFlowData == null)
            {
                _DPCurveFlowData = new dimnumber[1];
                _DPCurveTipDPData = new dimnumber[1];
                _DPCurveSealDPData = new dimnumber[1];
                _DPCurveFlowData[0] = new dimnumber(this, GetDPCurveFlowQuantity(), 1, 0, 10000);
                // New points start with flow value 1 in the current basis and both pressure drops
                // at 101325 in the Pressure quantity.
                _DPCurveTipDPData[0] = new dimnumber(this, um.Pressure, 101325, 1e-2, 2e8);
                _DPCurveSealDPData[0] = new dimnumber(this, um.Pressure, 101325, 1e-2, 2e8);
            }
            else
            {
                dimnumber[] tmp1 = _DPCurveFlowData;
                dimnumber[] tmp2 = _DPCurveTipDPData;
                dimnumber[] tmp3 = _DPCurveSealDPData;
                _DPCurveFlowData = new dimnumber[tmp1.Length + 1];
                _DPCurveTipDPData = new dimnumber[tmp2.Length + 1];
                _DPCurveSealDPData = new dimnumber[tmp3.Length + 1];
                // Existing dimnumber objects are copied by reference into the longer arrays. The
                // loop uses the flow array length, so all three arrays must have the same length.
                for (int i = 0; i < tmp1.Length; i++)
                {
                    _DPCurveFlowData[i] = tmp1[i];
                    _DPCurveTipDPData[i] = tmp2[i];
                    _DPCurveSealDPData[i] = tmp3[i];
                }
                _DPCurveFlowData[tmp1.Length] = new dimnumber(this, GetDPCurveFlowQuantity(), 1, 0, 100000);         // Arbitrary value
                _DPCurveTipDPData[tmp1.Length] = new dimnumber(this, um.Pressure, 101325, 1e-2, 2e8);    // Arbitrary value
                _DPCurveSealDPData[tmp1.Length] = new dimnumber(this, um.Pressure, 101325, 1e-2, 2e8);    // Arbitrary value

            }
        }

        
        /// <summary>
        /// Returns one variable of a DP curve as doubles, taken from this tip's own points when
        /// curveName is "TipValue" and otherwise from the shared curve collection.
        /// inCalculationUnits enables the flow basis factor, and withCorrection enables the
        /// temperature and molecular weight factor on DP values.
        /// </summary>
        public double[] GetVarValsfromDPCurve(string curveName, string varName, bool inCalculationUnits = false, bool withCorrection = false)
        {
            double ffactor = 1.0;     // Factor for when input isn't in calculation units
            double tfactor = 1.0;       // temperature factor for all units except Pa
            double[] tmp = new double[0];

            // Check whether mass flow correction: dependent on flow type being standard volume flow, then needed to convert to sm3/s
            if (varName == "MassFlow")
            {
                // teststring names the flow basis and selects the factor converting it to mass
                // flow.
                string teststring;
                if (curveName == "TipValue")
                {
                    tmp = new double[DPCurveFlowData.Length];

                    for (int i = 0; i < DPCurveFlowData.Length; i++)
                        tmp[i] = DPCurveFlowData[i].CalculationValue;

                    // The basis is read from the first point's quantity, so at least one point
                    // must exist.
                    teststring = DPCurveFlowData[0].Quantity.MenuName;
                }
                else
                {
                    teststring = fswFlaresim.DPCurves.GetDPCurve(curveName).DataType;
                    tmp = fswFlaresim.DPCurves.GetCurveValArray(DPCurveMethodString.Value, varName);
                }

                switch (teststring)
                {
                    case "Mass Flow":
                        ffactor = 1.0;                   // Corrects from kg/s directly into the calculation unit.
                        break;

                    case "Mole Flow":
                        // Mole flow becomes mass flow by multiplying by the first tip fluid's
                        // molecular weight; for example, 2 kmol/s at MW 18 gives 36 kg/s.
                        ffactor = _tipFluid[0].MoleWt.Value;    // Corrects from kmol/s using molecular weight directly into the calculation unit.
                        break;

                    case "Std Volume Flow":
                        double MW1 = _tipFluid[0].MoleWt.Value;
                        double T1 = _tipFluid[0].Temperature.CalculationValue;
                        double TC1 = _tipFluid[0].TC.CalculationValue;
                        double PC1 = _tipFluid[0].PC.CalculationValue;
                        // Standard volume flow is multiplied by a mass density computed at 101325
                        // Pa from the first tip fluid's molecular weight, temperature and critical
                        // properties. An unrecognised basis leaves the factor at 1.
                        ffactor = thermoBase.MassDensityFlaresim(101325, MW1, T1, PC1, TC1, true);
                        break;
                }
            }
            else
            {
                if (curveName == "TipValue")
                {
                    if (varName == "TipDP")
                    {
                        tmp = new double[this.DPCurveTipDPData.Length];

                        // Correction factor is (T / Tref) * (MWref / MW). Example: T 300, Tref
                        // 288, MWref 20 and MW 25 give 1.0417 * 0.8, about 0.833.
                        if (withCorrection)
                            tfactor = (_tipFluid[0].Temperature.Value / _DPCurveReferenceT.Value) * (_DPCurveReferenceMw.Value / _tipFluid[0].MoleWt.Value);

                        for (int i = 0; i < this.DPCurveTipDPData.Length; i++)
                            tmp[i] = this.DPCurveTipDPData[i].CalculationValue;
                    }
                    else
                    {
                        tmp = new double[this.DPCurveSealDPData.Length];

                        if (withCorrection)
                            tfactor = (_tipFluid[0].Temperature.Value / _DPCurveReferenceT.Value) * (_DPCurveReferenceMw.Value / _tipFluid[0].MoleWt.Value);

                        for (int i = 0; i < this.DPCurveSealDPData.Length; i++)
                            tmp[i] = this.DPCurveSealDPData[i].CalculationValue;
                    }
                }
                else
                {
                    // Same correction, but using the reference temperature and molecular weight
                    // stored on the named curve.
                    if (withCorrection)
                        tfactor = (_tipFluid[0].Temperature.Value / fswFlaresim.DPCurves.GetDPCurve(curveName).ReferenceT) * (fswFlaresim.DPCurves.GetDPCurve(curveName).ReferenceMw / _tipFluid[0].MoleWt.Value);

                    tmp = fswFlaresim.DPCurves.GetCurveValArray(DPCurveMethodString.Value, varName);
                }
            }

            // The flags have the final say: tfactor applies only with withCorrection and ffactor
            // only with inCalculationUnits. The mass flow path never sets tfactor, so flow values
            // are never temperature corrected.
            if (!withCorrection) tfactor = 1.0;
            if (!inCalculationUnits) ffactor = 1.0;

            // Apply correction
            for (int i = 0; i < tmp.Count(); i++)
                tmp[i] = tmp[i] * ffactor * tfactor;

            // Arrays from the tip's own points are new copies, so scaling them leaves the stored
            // dimnumbers unchanged.
            return tmp;
        }
        public void ChangeDpCurveFlowBasisType()
        {
            // Rebuilds the flow column's unit label from the interface unit symbol of the selected
            // basis; an unrecognised basis leaves the previous label in place.
            switch (DPCurveFlowBasis.Value.ToString())
            {
                case "Mass Flow":
                    quantity quantValue1 = fswFlaresim.UnitMgr.MassFlow;
                    _DPCurveMassFlowUnit = new stringvalue(this, quantValue1.InterfaceUnit.Symbol.ToString(), quantValue1.FlexGridText);
                    break;
                case "Mole Flow":
                    quantity quantValue2 = fswFlaresim.UnitMgr.MoleFlow;
                    _DPCurveMassFlowUnit = new stringvalue(this, quantValue2.InterfaceUnit.Symbol.ToString(), quantValue2.FlexGridText);
                    break;
                case "Std Volume Flow":
                    quantity quantValue3 = fswFlaresim.UnitMgr.StdVolumeFlow;
                    _DPCurveMassFlowUnit = new stringvalue(this, quantValue3.InterfaceUnit.Symbol.ToString(), quantValue3.FlexGridText);
                    break;
            }
        }

        public void UpdateDPCurveFlowBasis()
        {
            // The unit label is refreshed first. Then each flow point is rebuilt under the new
            // basis quantity from the number held in Value, while tip DP and seal DP points are
            // left as they are.
            ChangeDpCurveFlowBasisType();
            if (_DPCurveFlowData != null)
            {
                for (int i = 0; i < _DPCurveFlowData.Length; i++)
                {
                    double val = _DPCurveFlowData[i].Value;
                    _DPCurveFlowData[i] = new dimnumber(this, GetDPCurveFlowQuantity(), val, 0, 10000);
                }
            }
        }

        public void DPCurveDelAll()
        {
            // Empties all three arrays to length zero rather than null, keeping them aligned.
            _DPCurveFlowData = new dimnumber[0];
            _DPCurveTipDPData = new dimnumber[0];
            _DPCurveSealDPData = new dimnumber[0];
        }

        /// <summary>
        /// Removes the point at Idx from all three arrays, compacting the rest in order. Idx must
        /// be a valid index of non-empty arrays; for example, deleting Idx 1 from four points keeps
        /// old points 0, 2 and 3 at positions 0, 1 and 2.
        /// </summary>
        public void DPCurveDelPoint(int Idx)
        {
            dimnumber[] tmpTipDP = _DPCurveTipDPData;
            dimnumber[] tmpFlow = _DPCurveFlowData;
            dimnumber[] tmpSealDP = _DPCurveSealDPData;

            _DPCurveTipDPData = new dimnumber[tmpTipDP.Length - 1];
            _DPCurveSealDPData = new dimnumber[tmpSealDP.Length - 1];
            _DPCurveFlowData = new dimnumber[tmpFlow.Length - 1];

            int j = 0;
            for (int i = 0; i < tmpTipDP.Length; i++)
            {
                if (i != Idx)
                {
                    _DPCurveTipDPData[j] = tmpTipDP[i];
                    _DPCurveSealDPData[j] = tmpSealDP[i];
                    _DPCurveFlowData[j] = tmpFlow[i];
                    j++;
                }
            }
        }
    }
}
