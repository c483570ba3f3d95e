namespace Flaresim.Engineering
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Fraction of heat radiated by Kent's correlation (Kent, "Practical design of flare stacks",
    /// Hydrocarbon Processing 43 (8), 1964): F = 0.20 * sqrt(Hc / 900), Hc being the net heating
    /// value of the gas in Btu per standard cubic foot.
    /// </summary>
    [Guid("623B67CC-4B5F-4DA9-A66A-33C76BD77D1E"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(false)]
    public class KentFractionHeatRadiated : BaseFractionHeatRadiated
    {
        /// <summary>
        /// Molar volume at 60 F and 1 atm (379.5 scf/lbmol), m3/kmol.
        /// </summary>
        private const double STDMOLARVOLUME = 23.69;
        /// <summary>
        /// J/m3 in one Btu/scf.
        /// </summary>
        private const double BTUPERSCF = 37258.9;

        public KentFractionHeatRadiated()
        {
        }

        /// <summary>
        /// The volumetric heating value comes from the tip fluid's mass LHV (J/kg) and the
        /// molecular weight: methane, 49.77 MJ/kg and MW 16.04, gives about 904 Btu/scf and
        /// F = 0.2005. Any exception returns 1, as the sibling methods do.
        /// </summary>
        public override double Calculate()
        {
            double FracQ = Constants.Defines.UNKNOWN;

            try
            {
                // LHV (J/kg) times MolWt (kg/kmol) over molar volume (m3/kmol) gives J/m3, and
                // dividing by BTUPERSCF gives Btu/scf.
                double hc = TipFluid.LHV.Value * MolWt / STDMOLARVOLUME / BTUPERSCF;
                FracQ = 0.20 * Math.Sqrt(hc / 900.0);
                FracQ = FracQ * CorrectionFactor;
                // The correction factor is applied before the clamp. MinValue is applied last, so
                // it wins if it is above MaxValue.
                FracQ = FracQ > MaxValue ? MaxValue : FracQ;
                FracQ = FracQ < MinValue ? MinValue : FracQ;
            }
            catch (Exception)
            {
                return 1;
            }

            return FracQ;
        }
    }
}
