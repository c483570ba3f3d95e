using System;
using System.Collections.Generic;
using Flaresim.Engineering;

namespace Flaresim
{
    public partial class fswTip : fswObj, ICaseStudy
    {
        #region Flue gas and reference noise

        /// <summary>
        /// Distance of the tip's reference sound pressure level (the 30 m of API 521).
        /// </summary>
        private const double NOISEREFDISTANCE = 30.0;

        /// <summary>
        /// Flue gas flows (kgmole/s, kg/s) of the tip's flame. Every feed component burns
        /// completely through the library's combustion atoms (C to CO2, H to H2O, S to SO2, N to
        /// N2; the feed's own O lowers the oxygen needed). The emissions are then taken out of
        /// those products: the X atoms' products (XNO, XCO, XHC) at CalcEmissionRate's mass flows
        /// and, for "Combustion Efficiency", the unburnt hydrocarbons, aromatics and H2S, and the
        /// carbon not fully burnt (1 - efficiency) as CO and CH4 at the CO/CH4 mass ratio.
        /// "Emissions-preV5.2" adds its emissions on top without taking them out. Air brings
        /// stoichiometric O2 times the combustion air ratio with 79/21 N2; O2 is what the oxygen
        /// balance leaves. Steam or air assist is added as water or air.
        /// </summary>
        private bool CalcFlueGas()
        {
            // Results are reset first so a failed or empty run never leaves the previous flows in
            // place.
            _combGases.Clear();
            _totalCombGasMole.CalculationValue = Constants.Defines.UNKNOWN;
            _totalCombGasMass.CalculationValue = Constants.Defines.UNKNOWN;
            try
            {
                fswComponents comps = GetCase().Components;
                fswCalcOptions co = GetCase().CalcOptions;
                // Expert mode takes the tip's own method; otherwise the case option applies. The
                // efficiencies below follow the same rule.
                string method = _expertMode.Value ? _combGasMethod.Value : co.CombGasMethod.Value;
                bool combEff = method == "Combustion Efficiency";
                fswComponent oxygen = comps.GetComponentName("Oxygen");
                fswComponent nitrogen = comps.GetComponentName("Nitrogen");
                // Nitrogen receives the air's N2, and oxygen receives whatever the balance leaves.
                if (oxygen == null || nitrogen == null)
                    throw new Exception("Oxygen or Nitrogen missing from the components");

                // flue holds signed kgmole/s per component. Taking emissions out can drive an
                // entry below zero, which is why the oxygen balance clamps at zero and the result
                // list skips entries at or below 1e-12.
                Dictionary<fswComponent, double> flue = new Dictionary<fswComponent, double>();
                Dictionary<fswComponent, double> feed = new Dictionary<fswComponent, double>();
                Dictionary<fswComponent, double> slip = new Dictionary<fswComponent, double>();
                double feedO = 0.0;

                // Index 0 is the primary fluid and 1 the secondary. A stream with no fluid, or an
                // unknown or non-positive mass flow, adds nothing.
                for (int f = 0; f < 2; f++)
                {
                    fswFluid fl = _tipFluid[f];
                    if (fl == null || _massFlow[f].IsUnknown || _massFlow[f].Value <= 0.0)
                        continue;
                    fswComposition wc = fl.WorkComp;
                    if (wc == null || wc.Count == 0)
                        throw new Exception(string.Format("fluid {0} has no composition", fl.Name));
                    for (int i = 0; i < wc.Count; i++)
                    {
                        fswComponent c = wc.GetComponent(i);
                        // Mole flow = mass flow × mass fraction / Mw. For example, 10 kg/s at mass
                        // fraction 0.16 of a 16 kg/kmol component gives 0.1 kgmole/s.
                        double n = _massFlow[f].Value * wc.GetMassFraction(i) / c.MoleWt.Value;
                        AddMoles(feed, c, n);
                        // Feed O is summed apart from the products so it can reduce the air demand
                        // and join the oxygen balance.
                        feedO += n * AtomCount(c, "O");
                        AddProducts(comps, flue, c, n, 1.0);
                    }
                }
                // No stream with positive flow gives false without an error message.
                if (feed.Count == 0)
                    return false;

                // Air for the complete burn, before any emission is taken out
                double stoichO2 = 0.0;
                // At this point flue holds only the complete-burn products and no N2 yet, so this
                // counts the O atoms they need. Example: products holding 4 kmol of O atoms with
                // no feed O need 2 kmol of O2.
                foreach (KeyValuePair<fswComponent, double> p in flue)
                    stoichO2 += p.Value * AtomCount(p.Key, "O");
                // Feed oxygen is credited first. The floor at zero stops an oxygen-rich feed from
                // giving negative air.
                stoichO2 = System.Math.Max((stoichO2 - feedO) / 2.0, 0.0);
                double airO2 = stoichO2 * _combAirRatio.Value;
                // Only the air's N2 goes into flue here (79/21 ≈ 3.762 mol N2 per mol O2). The
                // air's O2 enters only through the balance below.
                AddMoles(flue, nitrogen, airO2 * 0.79 / 0.21);

                if (combEff)
                {
                    double eff = (_expertMode.Value ? _combEfficiency : co.CombustionEfficiency).CalculationValue;
                    double hc = (_expertMode.Value ? _hydrocarbonEfficiency : co.HydrocarbonEfficiency).CalculationValue;
                    double arom = (_expertMode.Value ? _aromaticEfficiency : co.AromaticEfficiency).CalculationValue;
                    double h2s = (_expertMode.Value ? _H2SEfficiency : co.H2SEfficiency).CalculationValue;
                    double ratio = (_expertMode.Value ? _COCH4Ratio : co.COCH4Ratio).CalculationValue;
                    fswComponent cmo = comps.GetComponentName("Carbon monoxide");
                    fswComponent ch4 = comps.GetComponentName("Methane");
                    if (cmo == null || ch4 == null)
                        throw new Exception("Carbon monoxide or Methane missing from the components");

                    foreach (KeyValuePair<fswComponent, double> p in feed)
                    {
                        double u = 0.0;
                        // H2S slips by its efficiency times the unburnt fraction (1 - eff).
                        // Hydrocarbons slip by their own efficiency value directly, and other
                        // components do not slip.
                        if (p.Key.IsH2S())
                            u = h2s * (1.0 - eff);
                        else if (p.Key.IsHydrocarbon())
                            u = p.Key.IsAromatic() ? arom : hc;
                        if (u > 0.0)
                        {
                            // Recorded so each feed component can report Burnt = feed - slip.
                            slip[p.Key] = u * p.Value;
                            Emit(comps, flue, p.Key, u * p.Value, true);
                        }
                        // Carbon not fully burnt: CO and CH4 at the CO/CH4 mass ratio
                        double inc = (1.0 - u) * p.Value * AtomCount(p.Key, "C") * (1.0 - eff);
                        if (p.Key.IsHydrocarbon() && inc > 0.0)
                        {
                            // The CO/CH4 ratio r is by mass, so nCO·MwCO = r·nCH4·MwCH4 with nCO +
                            // nCH4 = inc. That solves to nCH4 = inc / (1 + r·MwCH4/MwCO). For
                            // example, r = 1.75 with Mw 16 and 28 gives 1/(1 + 1) = 0.5 kmol of
                            // each per kmol of carbon.
                            double nCH4 = inc / (1.0 + ratio * ch4.MoleWt.Value / cmo.MoleWt.Value);
                            Emit(comps, flue, ch4, nCH4, true);
                            Emit(comps, flue, cmo, inc - nCH4, true);
                        }
                    }
                }

                // Emissions at set rates: the X atoms' products (only NOx with combustion efficiency)
                foreach (fswComponents.CombustionAtom ca in comps.GetCombustionAtomList())
                {
                    // X atoms are the set-rate emissions. With "Combustion Efficiency", CO and HC
                    // come from the efficiencies above, so only XNO is taken.
                    if (!ca.Name.StartsWith("X") || (combEff && ca.Name != "XNO"))
                        continue;
                    fswComponent pc = comps.GetComponentName(ca.ProductName);
                    if (pc == null)
                        throw new Exception(string.Format("emission product {0} missing from the components", ca.ProductName));
                    double mass = 0.0;
                    // Same stream test as the feed loop, summed over both streams.
                    for (int f = 0; f < 2; f++)
                    {
                        if (_tipFluid[f] != null && !_massFlow[f].IsUnknown && _massFlow[f].Value > 0.0)
                            mass += CalcEmissionRate(f, ca.Name);
                    }
                    if (mass > 0.0)
                        Emit(comps, flue, pc, mass / pc.MoleWt.Value, method != "Emissions-preV5.2");
                }

                // Assist is added after stoichO2 is fixed, so it never raises the combustion air
                // demand.
                if (_assistFluid != null && !_assistFluidRate.IsUnknown && _assistFluidRate.Value > 0.0)
                {
                    if (_assistFluid.AssistFluidType == globals.fswAssistFluidTypeEnum.atSteam)
                    {
                        fswComponent water = comps.GetComponentName("Water");
                        AddMoles(flue, water, _assistFluidRate.Value / water.MoleWt.Value);
                    }
                    else
                    {
                        // Air assist is split by mass, 0.23293 O2 and 0.76707 N2. Its O2 joins
                        // airO2 so it appears in the oxygen balance rather than as its own entry.
                        airO2 += _assistFluidRate.Value * 0.23293 / oxygen.MoleWt.Value;
                        AddMoles(flue, nitrogen, _assistFluidRate.Value * 0.76707 / nitrogen.MoleWt.Value);
                    }
                }

                // Oxygen left by the balance: air and feed O less the O in every other product
                double leftO = 2.0 * airO2 + feedO;
                foreach (KeyValuePair<fswComponent, double> p in flue)
                {
                    if (p.Key != oxygen)
                        leftO -= System.Math.Max(p.Value, 0.0) * AtomCount(p.Key, "O");
                }
                // Assigned, not added. Any earlier oxygen entry is replaced because its O atoms
                // are already counted in feedO or airO2.
                flue[oxygen] = System.Math.Max(leftO / 2.0, 0.0);

                double totMole = 0.0, totMass = 0.0;
                foreach (KeyValuePair<fswComponent, double> p in flue)
                {
                    // Negligible and negative entries are dropped from the reported list and
                    // totals.
                    if (p.Value <= 1e-12)
                        continue;
                    FlueGasComponent fg = new FlueGasComponent(this, p.Key);
                    fg.Mole.CalculationValue = p.Value;
                    fg.Mass.CalculationValue = p.Value * p.Key.MoleWt.Value;
                    double nf, ns;
                    fg.FeedFlow = feed.TryGetValue(p.Key, out nf) ? nf : 0.0;
                    fg.Burnt = fg.FeedFlow - (slip.TryGetValue(p.Key, out ns) ? ns : 0.0);
                    _combGases.Add(fg);
                    totMole += fg.Mole.Value;
                    totMass += fg.Mass.Value;
                }
                _totalCombGasMole.CalculationValue = totMole;
                _totalCombGasMass.CalculationValue = totMass;
                // An empty flue gas also returns false.
                return totMass > 0.0;
            }
            catch (Exception e)
            {
                // A partial list is discarded. The totals keep the UNKNOWN set at the start.
                _combGases.Clear();
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Tip {0}: flue gas not calculated, {1}", Name, e.Message)));
                return false;
            }
        }

        private static void AddMoles(Dictionary<fswComponent, double> Flue, fswComponent Comp, double Moles)
        {
            double n;
            // A missing key starts at zero. Moles may be negative.
            Flue[Comp] = (Flue.TryGetValue(Comp, out n) ? n : 0.0) + Moles;
        }

        private static double AtomCount(fswComponent Comp, string AtomName)
        {
            fswComponent.Atom a = Comp.GetAtom(AtomName);
            // An atom the component does not hold counts as zero.
            return a == null ? 0.0 : a.Number;
        }

        /// <summary>
        /// Adds Sign times the complete combustion products of Moles of Comp.
        /// </summary>
        private static void AddProducts(fswComponents Comps, Dictionary<fswComponent, double> Flue, fswComponent Comp, double Moles, double Sign)
        {
            foreach (fswComponent.Atom a in Comp.GetAtomList())
            {
                // X atoms are emission markers handled apart from the complete burn.
                if (a.Name.StartsWith("X"))
                    continue;
                fswComponents.CombustionAtom ca = Comps.GetCombustionAtom(a.Name);
                if (ca == null)
                    throw new Exception(string.Format("no combustion data for atom {0} of {1}", a.Name, Comp.Name));
                // Atoms whose product amount is not positive leave no product.
                if (ca.ProductAmount <= 0.0)
                    continue;
                fswComponent p = Comps.GetComponentName(ca.ProductName);
                if (p == null)
                    throw new Exception(string.Format("combustion product {0} missing from the components", ca.ProductName));
                // Sign -1 takes out exactly the products that Sign +1 would add.
                AddMoles(Flue, p, Sign * Moles * a.Number * ca.ProductAmount);
            }
        }

        /// <summary>
        /// Moles of Comp leave the flame as they are; with Balance its atoms are taken out of the
        /// complete combustion products.
        /// </summary>
        private static void Emit(fswComponents Comps, Dictionary<fswComponent, double> Flue, fswComponent Comp, double Moles, bool Balance)
        {
            if (Balance)
                AddProducts(Comps, Flue, Comp, Moles, -1.0);
            // The component itself is always added, with or without the balance.
            AddMoles(Flue, Comp, Moles);
        }

        /// <summary>
        /// API 521 reference noise: jet noise only (no combustion noise).
        /// </summary>
        private void CalcNoiseReferenceAPI(fswEnvironment EN)
        {
            SetNoiseResults(null, JetNoiseBands(EN));
        }

        /// <summary>
        /// Spectrum reference noise: combustion noise by the tip's combustion noise method plus
        /// jet noise unless its method is "None".
        /// </summary>
        private void CalcNoiseReferenceSpectrum(fswEnvironment EN)
        {
            // Jet bands are computed even when the jet method is "None" so the sonic velocity
            // result is still set.
            double[] jet = JetNoiseBands(EN);
            SetNoiseResults(CombustionNoiseBands(), _jetNoiseMethodString.Value == "None" ? null : jet);
        }

        /// <summary>
        /// Octave band sound power levels (dB re 1e-12 W) of the main stream's jet: W = eta 0.5 m
        /// c^2 with c the exit sonic velocity and eta (AccEff1) from the exit to ambient pressure
        /// ratio and the exit Mach number; the bands follow DbAtFreq about the peak frequency
        /// fp = 0.2 u / d (Strouhal number 0.2). Null when the jet gives no noise (WellTest tips,
        /// unknown flow or exit conditions). Also sets the sonic velocity result.
        /// </summary>
        private double[] JetNoiseBands(fswEnvironment EN)
        {
            double c = Constants.Defines.UNKNOWN;
            try
            {
                // Any thermo failure is swallowed, and the exit velocity over Mach is used
                // instead. For example, 300 m/s at Mach 0.5 gives 600 m/s.
                c = _tipFluid[0].ThermoObject.SpeedOfSound(_tipOutletPressure.Value, _exitTemperature.Value);
            }
            catch (Exception)
            {
            }
            if ((generics.IsUnknown(c) || !(c > 0.0)) && _machNumber.Value > 0.0 && _velocity.Value > 0.0)
                c = _velocity.Value / _machNumber.Value;
            _sonic.CalculationValue = c > 0.0 ? c : Constants.Defines.UNKNOWN;

            // The effective diameter is preferred when it is set and positive.
            double d = _effectiveDiameter > 0.0 ? _effectiveDiameter : _diameter.Value;
            if (_tipType.Value == "WellTest" || _sonic.IsUnknown || !(_massFlow[0].Value > 0.0) || !(_machNumber.Value > 0.0) ||
                !(_velocity.Value > 0.0) || !(d > 0.0) || !(EN.Pressure.Value > 0.0))
                return null;

            // Floored at 1, so an exit below ambient is treated as at ambient.
            double ratio = System.Math.Max(_tipOutletPressure.Value / EN.Pressure.Value, 1.0);
            double eta = EngineeringSupport.AccEff1(ratio, _machNumber.Value);
            // Example: eta 0.001, 10 kg/s and c 400 m/s give W = 800 W, about 149 dB re 1e-12 W.
            double lw = EngineeringSupport.AcousticPowerToDb(eta * 0.5 * _massFlow[0].Value * c * c);
            // Example: 100 m/s through 0.5 m peaks at 40 Hz.
            double fp = 0.2 * _velocity.Value / d;
            double[] bands = new double[globals.FRQCOUNT];
            for (int i = 0; i < globals.FRQCOUNT; i++)
                bands[i] = EngineeringSupport.DbAtFreq(lw, fp, _frequencies[i].Value);
            return bands;
        }

        /// <summary>
        /// Octave band sound power levels of the flame, from the main stream's heat release Q:
        /// "Acoustic Efficiency" W = efficiency Q shaped by DbAtFreq about the peak frequency band;
        /// "Reference Curve" the curve levels plus 10 log10(Q / reference duty). Null for "None".
        /// </summary>
        private double[] CombustionNoiseBands()
        {
            double q = _heatReleaseShape.Value;
            if (generics.IsUnknown(q) || !(q > 0.0))
                return null;
            double[] bands = new double[globals.FRQCOUNT];
            switch (_combNoiseMethodString.Value)
            {
                case "Acoustic Efficiency":
                    double lw = EngineeringSupport.AcousticPowerToDb(_combNoiseEfficiency.CalculationValue * q);
                    // The peak-frequency enum's integer value is used as the band index into
                    // _frequencies.
                    double fp = _frequencies[(int)_combNoisePeakFrequency].Value;
                    for (int i = 0; i < globals.FRQCOUNT; i++)
                        bands[i] = EngineeringSupport.DbAtFreq(lw, fp, _frequencies[i].Value);
                    return bands;
                case "Reference Curve":
                    if (!(_combNoiseHeatRelease.Value > 0.0))
                        return null;
                    // Example: twice the reference duty raises every band by 3.01 dB.
                    double scale = 10.0 * System.Math.Log10(q / _combNoiseHeatRelease.Value);
                    for (int i = 0; i < globals.FRQCOUNT; i++)
                        bands[i] = _combNoiseSpectrumData[i].IsUnknown ? Constants.Defines.UNKNOWN : _combNoiseSpectrumData[i].Value + scale;
                    return bands;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Fills the combustion, jet and overall (energy sum) spectra, and the overall sound
        /// pressure level at the reference distance: Lp = Lw - 20 log10(r) - 10.99, as the
        /// receptor points take it.
        /// </summary>
        private void SetNoiseResults(double[] Comb, double[] Jet)
        {
            _combNoiseSpectrum.ClearResults();
            _jetNoiseSpectrum.ClearResults();
            _noiseSpectrum.ClearResults();
            _noise.CalculationValue = Constants.Defines.UNKNOWN;
            // The reference distance is set even when no spectrum results.
            _noiseDistance.CalculationValue = NOISEREFDISTANCE;
            if (Comb == null && Jet == null)
                return;

            for (int i = 0; i < globals.FRQCOUNT; i++)
            {
                double lc = Comb == null ? Constants.Defines.UNKNOWN : Comb[i];
                double lj = Jet == null ? Constants.Defines.UNKNOWN : Jet[i];
                if (Comb != null)
                    _combNoiseSpectrum[i] = lc;
                if (Jet != null)
                    _jetNoiseSpectrum[i] = lj;
                // One side may be UNKNOWN, for example when only one spectrum exists.
                _noiseSpectrum[i] = EngineeringSupport.NoiseSummation1(lc, lj);
            }
            double lw = EngineeringSupport.NoiseSummation2(_noiseSpectrum);
            if (!generics.IsUnknown(lw))
                _noise.CalculationValue = lw - 20.0 * System.Math.Log10(NOISEREFDISTANCE) - 10.99;
        }

        #endregion
    }
}
