/*
 * Supplies fluid properties from a few bulk values held on the fluid: mole weight, Cp/Cv,
 * reference temperature and pressure, and optional critical pressure and temperature.
 * InitialiseFluid copies those values into private fields. Where critical values are missing, it
 * fills them in with estimates from mole weight. It must therefore run before AdiabaticTemp,
 * MassDensity, Zfactor, SpeedOfSound or UpdateTipProps, which read only those fields. Two boolean
 * options, temperature correction and the RK Z factor, are registered as input variables,
 * persisted through XmlRead/XmlSave and edited in a view created on first request. Properties this
 * method does not model come back as FailValue or NaN.
 */
using System.Windows.Forms;
using System;

namespace Flaresim.FlaresimThermo
{
    public class thermoFlaresim : thermoBase
    {
        /// <summary>
        /// Sentinel written into outputs and cleared results where no value is available;
        /// VapourFractionAt, TransportProps and the catch blocks return it.
        /// </summary>
        private const double FailValue = -32767d;

        /// <summary>
        /// Created on the first ViewData call and reused afterwards; it stays null until then,
        /// which UpdateView relies on to skip refreshing.
        /// </summary>
        private viewThermoFlaresim _theView = null;

        /// <summary>
        /// Option passed to ZfactorFlaresim; the constructor defaults it to true, and the view
        /// shows it as row 2.
        /// </summary>
        private boolvalue _RKZFactor;

        /// <summary>
        /// These fields are a snapshot taken in InitialiseFluid, and the property methods below
        /// read them rather than the fluid, so changes to the fluid take effect only after the next
        /// InitialiseFluid.
        /// </summary>
        private double _cpcv;
        private double _molWt;
        private double _pc;
        private double _tc;
        private double _tref;
        private double _pref;

        public thermoFlaresim(fswFluid TheFluid) : base(TheFluid)
        {
            // Created before InitThermoVars because that call registers this object as an input
            // variable.
            _RKZFactor = new boolvalue(TheFluid, true);
            InitThermoVars();
        }

        public boolvalue RKZFactor
        {
            get { return _RKZFactor; }
        }
        public override string MethodName
        {
            get { return "Flaresim"; }
        }

        public override bool StartThermo(fswCase TheCase)
        {
            return true;
        }

        public override bool EndThermo()
        {
            // Once a run ends, calculated or fixed-input mole weight and LHV are reset to the
            // sentinel; values with any other status are left untouched.
            if ((_fluid.MoleWt.Status == globals.StatusEnum.dnsCalculated) ||
                (_fluid.MoleWt.Status == globals.StatusEnum.dnsFixInput))
            {
                _fluid.MoleWt.CalculationValue = FailValue;
            }
            if ((_fluid.LHV.Status == globals.StatusEnum.dnsCalculated) ||
               (_fluid.LHV.Status == globals.StatusEnum.dnsFixInput))
            {
                _fluid.LHV.CalculationValue = FailValue;
            }

            return true;
        }

        public override void InitThermoVars()
        {
            ClearOldThermoVars();
            _fluid.GetInputVars.Add(new csVarWrapper("Thermo Correct Temperatures", _useTempCorrection, 100, false, true));
            _fluid.GetInputVars.Add(new csVarWrapper("Thermo Use RK Z Factor", _RKZFactor, 101, false, true));
        }

        public override void Copy(thermoBase Source)
        {
            try
            {
                // A Source of another thermo type throws on this cast, and the empty catch then
                // leaves the option unchanged; only the RK Z factor is copied here.
                var source = (thermoFlaresim)Source;
                _RKZFactor.CopyValueAndStatus(source._RKZFactor);
            }
            catch { }
        }

        public override bool IsReady(bool WriteStatus)
        {
            // Only a fluid without composition needs these bulk inputs; with a composition the
            // method reports ready. Checks run in a fixed order and stop at the first unknown, so
            // a fluid missing both LHV and LEL reports only "Unknown LHV".
            if (((IComposition)_compOwner).HasComposition == false)
            {
                // With no fluid attached, nothing can be checked, so the method reports not ready
                // and writes no message.
                if (_fluid != null)
                {
                    if (_fluid.MoleWt.IsUnknown)
                    {
                        _fluid.Status = "Unknown Mole Weight";
                        if (WriteStatus)
                            _theCase.AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Mole Weight", _fluid.Name)));
                        return false;
                    }
                    if (_fluid.LHV.IsUnknown)
                    {
                        _fluid.Status = "Unknown LHV";
                        if (WriteStatus)
                            _theCase.AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown LHV", _fluid.Name)));
                        return false;
                    }
                    if (_fluid.CpCv.IsUnknown)
                    {
                        _fluid.Status = "Unknown CpCv";
                        if (WriteStatus)
                            _theCase.AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown CpCv", _fluid.Name)));
                        return false;
                    }
                    if (_fluid.LEL.IsUnknown)
                    {
                        _fluid.Status = "Unknown LEL";
                        if (WriteStatus)
                            _theCase.AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown LEL", _fluid.Name)));
                        return false;
                    }
                    if (_fluid.Saturation.IsUnknown)
                    {
                        _fluid.Status = "Unknown Saturation";
                        if (WriteStatus)
                            _theCase.AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Saturation", _fluid.Name)));
                        return false;
                    }
                    return true;
                }
                else
                    return false;
            }
            return true;
        }

        public override void ClearResults(bool Local)
        {
            // A non-local clear changes nothing. PC and TC are reset only when calculated, so
            // user-entered critical values survive; _pc and _tc keep their values until the next
            // InitialiseFluid.
            if (Local)
            {
                _cpcv = FailValue;
                _molWt = FailValue;
                _tref = FailValue;
                _pref = FailValue;
                if (_fluid.PC.Status == globals.StatusEnum.dnsCalculated)
                {
                    _fluid.PC.CalculationValue = FailValue;
                }
                if (_fluid.TC.Status == globals.StatusEnum.dnsCalculated)
                {
                    _fluid.TC.CalculationValue = FailValue;
                }
            }
        }

        public override Control ViewData()
        {
            if (_theView == null)
            {
                _theView = new viewThermoFlaresim(this);
            }
            return _theView;
        }

        public override void UpdateView(globals.fswUpdateViewEnum Scope)
        {
            // Scope is ignored: any update refreshes both option rows, and nothing happens before
            // the view exists.
            if (_theView == null) return;
            _theView.UpdateData();
        }

        public override Control ViewDrumData()
        {
            return null;
        }


        public override bool PreCalculate()
        {
            return true;
        }

        public override bool InitialiseFluid()
        {
            _cpcv = _fluid.CpCv.Value;
            _molWt = _fluid.MoleWt.Value;
            _tref = _fluid.Temperature.Value;
            _pref = _fluid.RefPressure.Value;
            // _molWt is assigned first because EstimatePc and EstimateTc derive from it; a known
            // critical value takes priority over the estimate.
            _pc = !(_fluid.PC.IsUnknown) ? _fluid.PC.Value : EstimatePc();
            _tc = !(_fluid.TC.IsUnknown) ? _fluid.TC.Value : EstimateTc();
            // Estimates are written back as calculation values so the fluid shows them and
            // ClearResults can reset them later.
            if (_fluid.PC.IsUnknown)
            {
                _fluid.PC.CalculationValue = _pc;
            }
            if (_fluid.TC.IsUnknown)
            {
                _fluid.TC.CalculationValue = _tc;
            }
            return true;
        }

        public override bool PostCalculate()
        {
            return true;
        }

        public override double AdiabaticTemp(double Pres)
        {
            // With correction off, the reference temperature is returned for every pressure; with
            // it on, the temperature is derived from the reference state, the pressure and Cp/Cv.
            if (_useTempCorrection.Value)
            {
                return thermoBase.AdiabaticTempFlaresim(_pref, _tref, Pres, _cpcv);
            }
            else
            {
                return _tref;
            }
        }

        public override double EstimatePc()
        {
            return thermoBase.EstimatePcFromMW(_molWt, 0);
        }

        public override double EstimateTc()
        {
            return thermoBase.EstimateTcFromMW(_molWt, 0);
        }

        public override double MassDensity(double Pres, double Temp)
        {
            // Depends on Zfactor, which uses _pc and _tc, so InitialiseFluid must have run; this
            // is double arithmetic, so a zero temperature or Z gives an infinite or NaN result
            // rather than an exception.
            return (Pres * _molWt) / (Zfactor(Pres, Temp) * 8315.1 * Temp);
        }

        public override double VapourFractionAt(double Pres, double Temp)
        {
            return FailValue;
        }

        public override double Viscosity(double Pres, double Temp)
        {
            return 1e-5;
        }

        public override double SpecificHeat(double Pres, double Temp)
        {
            double sp = 0; double temperature = 0;
            int i, z;
            double mwtotal = 0;
            double fraction = FailValue;

            // Sums a mass-fraction-weighted enthalpy polynomial per component, then divides its
            // change over a 0.1 temperature step by 0.1, giving a forward-difference slope.
            try
            {
                fswComposition comp = _fluid.Composition;
                // For mole-basis compositions the mixture mole weight is summed first, so that
                // each mole fraction can become a mass fraction x·MW/mwtotal.
                if (comp.CompositionBasis == globals.fswBasis.bMole)
                {
                    for (i = 0; i < comp.Count; i++)
                    {
                        mwtotal += comp.GetFraction(i).Value * comp.GetComponent(i).MoleWt.Value;
                    }
                }
                for (i = 0; i < comp.Count; i++)
                {
                    if (comp.CompositionBasis == globals.fswBasis.bMass)
                    {
                        fraction = comp.GetFraction(i).Value;
                    }
                    else
                    {
                        fraction = comp.GetFraction(i).Value * comp.GetComponent(i).MoleWt.Value / mwtotal;
                    }
                    // z runs from 2 to 7, pairing enthalpy coefficient z with power z-2 (0 to 5);
                    // the z=2 term always adds zero because T^0 does not change. Example: one
                    // component with mass fraction 1 and coefficient 3 equal to 2, the rest 0,
                    // gives sp = 2·((T+0.1)−T) = 0.2, and 0.2/0.1 = 2.
                    for (z = 2; z < 8; z++)
                    {
                        temperature = (System.Math.Pow(Temp + 0.1, z - 2)) - (System.Math.Pow(Temp, z - 2));
                        sp += fraction * comp.GetComponent(i).GetEnthalpy(z).Value * temperature;
                    }
                }
                // fraction is reused here to hold the result.
                fraction = sp / 0.1;
            }
            catch (Exception)
            {
                // Any failure reading the composition or its components returns the sentinel
                // instead of throwing.
                fraction = FailValue;
            }
            return fraction;
        }

        public override double SpeedOfSound(double Pres, double Temp)
        {
            // Density is evaluated at the same state and passed with the stored Cp/Cv.
            double rho = MassDensity(Pres, Temp);
            return thermoBase.SpeedOfSoundFlaresim(_cpcv, Pres, rho);
        }

        public override double Zfactor(double Pres, double Temp)
        {
            return thermoBase.ZfactorFlaresim(Pres, Temp, _pc, _tc, _RKZFactor.Value);
        }

        public override void TransportProps(double Pres, double Temp,
                        out double VapourFraction, out double VapourDensity, out double LiquidDensity, out double VapourViscosity)
        {
            // Phase split and transport data are not modelled here, so every output is the
            // sentinel.
            VapourFraction = FailValue;
            VapourDensity = FailValue;
            LiquidDensity = FailValue;
            VapourViscosity = FailValue;
        }

        public override void ExTransportProps(double Pres, double Temp,
                        out double VapourFraction, out double VapourDensity, out double LiquidDensity, out double VapourViscosity,
                        out double LiquidViscosity, out double SurfaceTension)
        {
            VapourFraction = FailValue;
            VapourDensity = FailValue;
            LiquidDensity = FailValue;
            VapourViscosity = FailValue;
            LiquidViscosity = FailValue;
            SurfaceTension = FailValue;
        }

        public override void UpdateTipProps(double Pres, bool CalcOutEnthalpy, out double Temp, out double MassDensity, out double SonicVelocity)
        {
            try
            {
                // Temperature comes first because density and sound speed are evaluated at it; any
                // exception sets all three outputs to the sentinel together.
                Temp = AdiabaticTemp(Pres);
                MassDensity = this.MassDensity(Pres, Temp);
                SonicVelocity = SpeedOfSound(Pres, Temp);
            }
            catch (Exception)
            {
                Temp = FailValue;
                MassDensity = FailValue;
                SonicVelocity = FailValue;
            }
        }

        public override double GetVmgEnthalpy(double Pres, double Temp)
        {
            // NaN, rather than FailValue, marks these enthalpy and Cp results as unavailable.
            return double.NaN;
        }

        public override double GetVmgCp(double Pres, double Temp)
        {
            return double.NaN;
        }

        public override void XmlRead(System.Xml.Linq.XElement El)
        {
            // Keys must match those written by XmlSave so that saved options load back.
            _useTempCorrection.XmlRead(El, "UseTempCorrection", true);
            _RKZFactor.XmlRead(El, "RKZFactor", true, true);
        }

        public override void XmlSave(System.Xml.Linq.XElement El)
        {
            _useTempCorrection.XmlSave(El, "UseTempCorrection");
            _RKZFactor.XmlSave(El, "RKZFactor");
        }
    }
}
