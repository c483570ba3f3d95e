namespace Flaresim.Engineering
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Chamberlain's natural gas fraction (0.11 + 0.21 exp(-0.00323 uj), Chamberlain, Chem. Eng.
    /// Res. Des. 65 (1987) 299, as in ChamberlainFractionHeatRadiated) carried over to other gases
    /// with the square-root molecular weight dependence of Tan's correlation (Hydrocarbon
    /// Processing, 1967), normalised to methane so natural gas is unchanged. The "-H2" variant
    /// takes the molecular weight of the combustible part of the composition, so the hydrogen
    /// content lowers the fraction.
    /// </summary>
    [Guid("99A141DC-3023-4A99-BE86-C9A814E84FBA"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(false)]
    public class ModifiedChamberlainFractionHeatRadiated : BaseFractionHeatRadiated
    {
        private const double METHANEMW = 16.043;
        private static readonly string[] sFuels = { "Hydrogen", "Carbon monoxide", "Methane", "Ethane", "Propane", "n-Butane" };
        private static readonly double[] sFuelMW = { 2.016, 28.010, 16.043, 30.070, 44.097, 58.123 };
        private string mMethod;

        public ModifiedChamberlainFractionHeatRadiated(string Method)
        {
            mMethod = Method;
        }

        public override double Calculate()
        {
            double vFs = Constants.Defines.UNKNOWN;

            try
            {
                double mw = MolWt;
                // The method string must match exactly. Any other string, or a fluid with no
                // composition, uses MolWt.
                if (mMethod == "Modified Chamberlain-H2" && TipFluid != null && TipFluid.HasComposition)
                {
                    // Every name in sFuels must be in the result. A missing key throws and the
                    // fraction becomes 1.0.
                    Dictionary<string, double> xs = TipFluid.GetMoleFractions(new List<string>(sFuels));
                    double x = 0.0, xm = 0.0;
                    for (int i = 0; i < sFuels.Length; i++)
                    {
                        x += xs[sFuels[i]];
                        xm += xs[sFuels[i]] * sFuelMW[i];
                    }
                    // A composition with none of these fuels keeps MolWt.
                    if (x > 0.0)
                        mw = xm / x;
                }
                // Example: 50/50 hydrogen and methane gives mw 9.03 and factor 0.750. At 100 m/s
                // that gives (0.11 + 0.21*0.724)*0.750 = 0.197.
                vFs = (0.11 + 0.21 * Math.Exp(-0.00323 * JetVelocity)) * Math.Sqrt(mw / METHANEMW);
                vFs = vFs * CorrectionFactor;
                vFs = vFs > MaxValue ? MaxValue : vFs;
                vFs = vFs < MinValue ? MinValue : vFs;
            }
            catch (Exception)
            {
                // Any exception, including a missing fuel key, gives 1.0.
                return 1.0;
            }

            return vFs;
        }
    }
}
