// Stand-in for the native thermo package engine seapkg.dll behind CalbeBex.ZENTERIOMain (part 001):
// the compound table and the plain thermodynamics of the stand-in. Vapour is an ideal gas (Z = 1,
// ideal-gas Cp polynomial per compound), liquid an ideal solution; phase split by Raoult's law with
// Wilson K-values (one liquid holds all the condensate); the heat of vaporisation is the one implied by
// those K-values, so enthalpy and entropy stay consistent with Cp and PH/PS flashes invert them.
// Gas viscosity by the corresponding-states formula of Lucas (non-polar form); liquid viscosity and
// surface tension are fixed plain values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SeaPkg
{
    class Compound
    {
        public string[] Names;
        public string Formula, Family;
        // MW g/mol, Tc K, Pc kPa, acentric factor, LEL vol%, heat of combustion (net, gas) kJ/mol,
        // liquid density kg/m3, ideal-gas Cp = A + B T + C T^2 + D T^3 in J/mol-K.
        public double MW, Tc, Pc, Omega, LEL, HComb, LiqDensity, A, B, C, D;
        public int Carbons, Hydrogens;

        Compound(string names, string formula, string family, double mw, double tc, double pc, double omega, double lel, double hcomb, double liqDensity, double a, double b, double c, double d)
        {
            Names = names.Split('|');
            Formula = formula; Family = family;
            MW = mw; Tc = tc; Pc = pc; Omega = omega; LEL = lel; HComb = hcomb; LiqDensity = liqDensity;
            A = a; B = b; C = c; D = d;
            foreach (Match m in Regex.Matches(formula, "([A-Z][a-z]?)([0-9]*)"))
            {
                int n = m.Groups[2].Value == "" ? 1 : int.Parse(m.Groups[2].Value);
                if (m.Groups[1].Value == "C") Carbons += n;
                if (m.Groups[1].Value == "H") Hydrogens += n;
            }
        }

        const double U = SeaEngine.Unknown;
        static readonly Compound[] Table =
        {
            new Compound("Hydrogen|H2", "H2", "IN", 2.016, 33.19, 1313, -0.216, 4.0, 241.8, 71, 27.14, 9.274e-3, -1.381e-5, 7.645e-9),
            new Compound("Nitrogen|N2", "N2", "IN", 28.014, 126.2, 3398, 0.037, U, 0, 807, 31.15, -1.357e-2, 2.680e-5, -1.168e-8),
            new Compound("Oxygen|O2", "O2", "IN", 31.999, 154.58, 5043, 0.022, U, 0, 1141, 28.11, -3.680e-6, 1.746e-5, -1.065e-8),
            new Compound("Carbon monoxide|CO", "CO", "IN", 28.010, 132.85, 3494, 0.045, 12.5, 283.0, 789, 30.87, -1.285e-2, 2.789e-5, -1.272e-8),
            new Compound("Carbon dioxide|CO2", "CO2", "IN", 44.010, 304.12, 7374, 0.225, U, 0, 1032, 19.80, 7.344e-2, -5.602e-5, 1.715e-8),
            new Compound("Hydrogen sulfide|Hydrogen sulphide|H2S", "H2S", "IN", 34.082, 373.2, 8940, 0.090, 4.0, 518.0, 993, 31.94, 1.436e-3, 2.432e-5, -1.176e-8),
            new Compound("Water|H2O", "H2O", "IN", 18.015, 647.14, 22064, 0.344, U, 0, 998, 32.24, 1.924e-3, 1.055e-5, -3.596e-9),
            new Compound("Methane|C1", "CH4", "AA", 16.043, 190.56, 4599, 0.011, 5.0, 802.6, 422, 19.25, 5.213e-2, 1.197e-5, -1.132e-8),
            new Compound("Ethane|C2", "C2H6", "AA", 30.070, 305.32, 4872, 0.099, 3.0, 1428.7, 546, 5.409, 1.781e-1, -6.938e-5, 8.713e-9),
            new Compound("Propane|C3", "C3H8", "AA", 44.097, 369.83, 4248, 0.152, 2.1, 2043.2, 507, -4.224, 3.063e-1, -1.586e-4, 3.215e-8),
            new Compound("i-Butane|Isobutane", "C4H10", "AE", 58.123, 407.8, 3640, 0.186, 1.8, 2648.7, 563, -1.390, 3.847e-1, -1.846e-4, 2.895e-8),
            new Compound("n-Butane|Butane", "C4H10", "AA", 58.123, 425.12, 3796, 0.200, 1.8, 2657.3, 584, 9.487, 3.313e-1, -1.108e-4, -2.822e-9),
            new Compound("i-Pentane|Isopentane", "C5H12", "AE", 72.150, 460.4, 3380, 0.227, 1.4, 3264.1, 625, -9.525, 5.066e-1, -2.729e-4, 5.723e-8),
            new Compound("n-Pentane|Pentane", "C5H12", "AA", 72.150, 469.7, 3370, 0.252, 1.4, 3271.7, 631, -3.626, 4.873e-1, -2.580e-4, 5.305e-8),
            new Compound("n-Hexane|Hexane", "C6H14", "AA", 86.177, 507.6, 3025, 0.300, 1.2, 3886.7, 664, -4.413, 5.820e-1, -3.119e-4, 6.494e-8),
            new Compound("n-Heptane|Heptane", "C7H16", "AA", 100.204, 540.2, 2740, 0.350, 1.05, 4501.4, 688, -5.146, 6.762e-1, -3.651e-4, 7.658e-8),
            new Compound("n-Octane|Octane", "C8H18", "AA", 114.231, 568.7, 2490, 0.399, 0.95, 5116.1, 707, -6.096, 7.712e-1, -4.195e-4, 8.855e-8),
            new Compound("n-Nonane|Nonane", "C9H20", "AA", 128.258, 594.6, 2290, 0.445, 0.85, 5730.9, 722, -8.374, 8.729e-1, -4.823e-4, 1.031e-7),
            new Compound("n-Decane|Decane", "C10H22", "AA", 142.285, 617.7, 2110, 0.490, 0.75, 6345.6, 734, -7.913, 9.609e-1, -5.288e-4, 1.131e-7),
            new Compound("Ethylene|Ethene", "C2H4", "YY", 28.054, 282.34, 5041, 0.087, 2.7, 1323.2, 568, 3.806, 1.566e-1, -8.348e-5, 1.755e-8),
            new Compound("Propylene|Propene", "C3H6", "YY", 42.081, 364.9, 4600, 0.142, 2.0, 1926.0, 519, 3.710, 2.345e-1, -1.160e-4, 2.205e-8),
            new Compound("Benzene", "C6H6", "AR", 78.114, 562.05, 4895, 0.210, 1.2, 3169.5, 884, -33.92, 4.739e-1, -3.017e-4, 7.130e-8),
            new Compound("Toluene", "C7H8", "AR", 92.141, 591.75, 4108, 0.264, 1.1, 3771.9, 872, -24.35, 5.125e-1, -2.765e-4, 4.911e-8),
        };

        static string Key(string name) { return Regex.Replace((name ?? "").ToLowerInvariant(), "[ _-]", ""); }

        public static Compound Find(string name)
        {
            string k = Key(name);
            return Table.FirstOrDefault(c => c.Names.Any(n => Key(n) == k));
        }

        bool IsHydrocarbon { get { return Carbons > 0 && Hydrogens > 0 && Regex.IsMatch(Formula, "^(C[0-9]*|H[0-9]*)+$"); } }

        public double Property(string name)
        {
            switch (name)
            {
                case "MolecularWeight": return MW;
                case "LowerExplosionLimitVol": return LEL;
                // Per kmol, as every molar enthalpy of the engine (the table holds kJ/mol).
                case "EnthalpyOfCombustionAt298": return HComb * 1000.0;
                case "CriticalTemperature": return Tc;
                case "CriticalPressure": return Pc;
                case "CarbonNumber": return Carbons;
                // Hydrogen atoms as a fraction of those of the alkane with the same carbon number.
                case "HCSaturation": return IsHydrocarbon ? Hydrogens / (2.0 * Carbons + 2.0) : U;
                default: return U;
            }
        }

        // Ideal-gas Cp, and H and S from 298.15 K and 101.325 kPa, per mole (J/mol = kJ/kmol).
        const double T0 = 298.15;
        public double Cp(double t) { return A + t * (B + t * (C + t * D)); }
        public double Hig(double t) { return A * (t - T0) + B / 2 * (t * t - T0 * T0) + C / 3 * (Math.Pow(t, 3) - Math.Pow(T0, 3)) + D / 4 * (Math.Pow(t, 4) - Math.Pow(T0, 4)); }
        public double Sig(double t) { return A * Math.Log(t / T0) + B * (t - T0) + C / 2 * (t * t - T0 * T0) + D / 3 * (Math.Pow(t, 3) - Math.Pow(T0, 3)); }
        // Wilson: ln(Psat/Pc) = 5.373 (1 + w)(1 - Tc/T); its Clausius-Clapeyron heat of vaporisation.
        public double Psat(double t) { return Pc * Math.Exp(5.373 * (1 + Omega) * (1 - Tc / t)); }
        public double Hvap { get { return SeaThermo.R * 5.373 * (1 + Omega) * Tc; } }
    }

    class FlashResult
    {
        public double P, T, Beta;
        public double[] X, Y;
    }

    static class SeaThermo
    {
        public const double R = 8.314462;
        const double P0 = 101.325, TMin = 50, TMax = 1500;
        const double LiquidViscosity = 3e-4, LiquidSurfaceTension = 0.02;

        static double[] Normalise(double[] v)
        {
            double s = v.Sum();
            return v.Select(x => x / s).ToArray();
        }

        public static FlashResult FlashPT(Compound[] c, double[] z, double p, double t)
        {
            double[] k = c.Select(ci => ci.Psat(t) / p).ToArray();
            int n = c.Length;
            double beta;
            if (Enumerable.Range(0, n).Where(i => z[i] > 0).Sum(i => z[i] * k[i]) <= 1)
                beta = 0;
            else if (Enumerable.Range(0, n).Where(i => z[i] > 0).Sum(i => z[i] / k[i]) <= 1)
                beta = 1;
            else
            {
                // Rachford-Rice: sum z(K-1)/(1+b(K-1)) falls as b rises.
                double lo = 0, hi = 1;
                for (int it = 0; it < 100; it++)
                {
                    double b = (lo + hi) / 2;
                    double f = Enumerable.Range(0, n).Where(i => z[i] > 0).Sum(i => z[i] * (k[i] - 1) / (1 + b * (k[i] - 1)));
                    if (f > 0) lo = b; else hi = b;
                }
                beta = (lo + hi) / 2;
            }
            double[] x = Normalise(Enumerable.Range(0, n).Select(i => z[i] / (1 + beta * (k[i] - 1))).ToArray());
            double[] y = Normalise(Enumerable.Range(0, n).Select(i => x[i] * k[i]).ToArray());
            return new FlashResult { P = p, T = t, Beta = beta, X = x, Y = y };
        }

        // Temperature at which the enthalpy (or entropy) of the equilibrium mixture meets the spec.
        public static FlashResult FlashPX(Compound[] c, double[] z, double p, double spec, bool enthalpy)
        {
            Func<double, double> f = t =>
            {
                FlashResult r = FlashPT(c, z, p, t);
                return (enthalpy ? Enthalpy(c, r) : Entropy(c, r)) - spec;
            };
            double lo = TMin, hi = TMax;
            if (f(lo) > 0 || f(hi) < 0)
                return null;
            for (int it = 0; it < 100 && hi - lo > 1e-9; it++)
            {
                double t = (lo + hi) / 2;
                if (f(t) < 0) lo = t; else hi = t;
            }
            return FlashPT(c, z, p, (lo + hi) / 2);
        }

        static double PhaseH(Compound[] c, bool vapour, double[] x, double t)
        {
            return Enumerable.Range(0, c.Length).Sum(i => x[i] * (c[i].Hig(t) - (vapour ? 0 : c[i].Hvap)));
        }

        static double PhaseS(Compound[] c, bool vapour, double[] x, double t, double p)
        {
            double s = 0;
            for (int i = 0; i < c.Length; i++)
            {
                if (x[i] <= 0) continue;
                double si = vapour ? c[i].Sig(t) - R * Math.Log(p / P0) : c[i].Sig(t) - R * Math.Log(c[i].Psat(t) / P0) - c[i].Hvap / t;
                s += x[i] * (si - R * Math.Log(x[i]));
            }
            return s;
        }

        public static double Enthalpy(Compound[] c, FlashResult r)
        {
            return r.Beta * PhaseH(c, true, r.Y, r.T) + (1 - r.Beta) * PhaseH(c, false, r.X, r.T);
        }

        public static double Entropy(Compound[] c, FlashResult r)
        {
            return r.Beta * PhaseS(c, true, r.Y, r.T, r.P) + (1 - r.Beta) * PhaseS(c, false, r.X, r.T, r.P);
        }

        static double Mix(Compound[] c, double[] x, Func<Compound, double> f)
        {
            return Enumerable.Range(0, c.Length).Sum(i => x[i] * f(c[i]));
        }

        // Gas viscosity (Pa.s) by Lucas's corresponding-states formula with Kay's pseudo-criticals.
        static double GasViscosity(Compound[] c, double[] y, double t)
        {
            double tc = Mix(c, y, ci => ci.Tc), pcBar = Mix(c, y, ci => ci.Pc) / 100, mw = Mix(c, y, ci => ci.MW);
            double xi = 0.176 * Math.Pow(tc / (Math.Pow(mw, 3) * Math.Pow(pcBar, 4)), 1.0 / 6);
            double tr = t / tc;
            double micropoise = (0.807 * Math.Pow(tr, 0.618) - 0.357 * Math.Exp(-0.449 * tr) + 0.340 * Math.Exp(-4.058 * tr) + 0.018) / xi;
            return micropoise * 1e-7;
        }

        // A property of a mixture of phase objects (mole fractions w) at their T and P, in the SI set.
        public static double Property(Compound[] c, List<SeaObject> objs, List<double> w, int prop)
        {
            double ws = w.Sum();
            double t = objs[0].T, p = objs[0].P;
            double mw = 0, h = 0, s = 0, cp = 0, rv = 0, v = 0, mu = 0, beta = 0;
            double[] z = new double[c.Length];
            for (int k = 0; k < objs.Count; k++)
            {
                SeaObject o = objs[k];
                double f = w[k] / ws;
                double pmw = Mix(c, o.X, ci => ci.MW);
                mw += f * pmw;
                h += f * PhaseH(c, o.Vapour, o.X, t);
                s += f * PhaseS(c, o.Vapour, o.X, t, p);
                cp += f * Mix(c, o.X, ci => ci.Cp(t));
                v += f * (o.Vapour ? R * t / p : Mix(c, o.X, ci => ci.MW / ci.LiqDensity));
                mu += f * (o.Vapour ? GasViscosity(c, o.X, t) : LiquidViscosity);
                if (o.Vapour) { rv += f * R; beta += f; }
                for (int i = 0; i < c.Length; i++) z[i] += f * o.X[i];
            }
            double cv = cp - rv;
            switch (prop)
            {
                case -1: return p;
                case -2: return t;
                case 0: return mw;
                case 1: return p * v / (R * t);
                case 2: return v;
                case 3: return mw / v;
                case 8: return h;
                case 9: return s;
                case 10: return cp;
                case 11: return cv;
                case 19: return mu;
                case 21: return beta < 1 ? LiquidSurfaceTension : SeaEngine.Unknown;
                case 22: return beta >= 1 ? Math.Sqrt(cp / cv * R * 1000 * t / mw) : SeaEngine.Unknown;
                case 63: return Mix(c, z, ci => ci.Tc);
                case 64: return Mix(c, z, ci => ci.Pc);
                case 68: return cp / mw;
                case 70: return h / mw;
                case 71: return s / mw;
                case 78: return cp / cv;
                default: return SeaEngine.Unknown;
            }
        }
    }
}
