using System;
using System.Runtime.InteropServices;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    /// <summary>
    /// Transmissivity of a water curtain to the radiation of a flame taken as a black body at
    /// the flame temperature: the Planck spectrum is passed through a water layer by Beer-Lambert
    /// absorption, with the absorption coefficient 4 pi k / lambda of liquid water (k from Hale
    /// and Querry, Applied Optics 12 (1973) 555). The layer thickness is either given or found from
    /// the water flow.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("D27AACFA-4A39-4743-884F-BEA864E553C9")]
    public class LongWaterScreen : BaseTransmissivity, ILongWaterScreen
    {
        public enum CalculationMode
        {
            cmUserFilm,
            cmCalculateFilm
        }

        // Wavelength (micrometres) and imaginary refractive index k of water at 25 C.
        private static readonly double[] sLambda = {
            0.20, 0.25, 0.30, 0.35, 0.40, 0.45, 0.50, 0.55, 0.60, 0.65, 0.70, 0.75, 0.80, 0.85, 0.90, 0.95,
            1.00, 1.20, 1.40, 1.60, 1.80, 2.00, 2.20, 2.40, 2.60, 2.65, 2.70, 2.75, 2.80, 2.85, 2.90, 2.95,
            3.00, 3.05, 3.10, 3.15, 3.20, 3.25, 3.30, 3.35, 3.40, 3.45, 3.50, 3.60, 3.70, 3.80, 3.90, 4.00,
            4.20, 4.40, 4.60, 4.80, 5.00, 5.20, 5.40, 5.60, 5.80, 6.00, 6.20, 6.40, 6.60, 6.80, 7.00, 7.50,
            8.00, 8.50, 9.00, 9.50, 10.0, 11.0, 12.0, 13.0, 14.0, 15.0, 17.5, 20.0, 25.0, 30.0, 40.0, 50.0,
            60.0, 80.0, 100.0, 150.0, 200.0 };
        /// <summary>
        /// One entry for each sLambda entry, in the same order (85 each). Every k must be above 0,
        /// since its log is taken.
        /// </summary>
        private static readonly double[] sK = {
            1.1e-7, 3.35e-8, 1.6e-8, 6.5e-9, 1.86e-9, 1.02e-9, 1.0e-9, 1.96e-9, 1.09e-8, 1.64e-8, 3.35e-8, 1.56e-7, 1.25e-7, 2.93e-7, 4.86e-7, 1.06e-6,
            2.93e-6, 9.89e-6, 1.38e-4, 8.55e-5, 1.15e-4, 1.1e-3, 2.89e-4, 9.56e-4, 3.17e-3, 6.7e-3, 1.9e-2, 5.9e-2, 1.15e-1, 1.85e-1, 2.68e-1, 2.98e-1,
            2.72e-1, 2.4e-1, 1.92e-1, 1.35e-1, 9.24e-2, 6.1e-2, 3.68e-2, 2.61e-2, 1.95e-2, 1.32e-2, 9.4e-3, 3.6e-3, 3.4e-3, 3.8e-3, 4.6e-3, 5.62e-3,
            8.45e-3, 1.34e-2, 1.57e-2, 1.37e-2, 1.24e-2, 1.18e-2, 1.18e-2, 1.38e-2, 3.72e-2, 1.07e-1, 7.4e-2, 3.8e-2, 3.95e-2, 3.8e-2, 3.65e-2, 3.44e-2,
            3.43e-2, 3.7e-2, 3.99e-2, 4.45e-2, 5.08e-2, 9.68e-2, 1.99e-1, 3.05e-1, 3.64e-1, 3.86e-1, 4.1e-1, 4.25e-1, 4.2e-1, 4.0e-1, 3.8e-1, 4.0e-1,
            4.3e-1, 4.9e-1, 5.1e-1, 5.5e-1, 5.7e-1 };
        /// <summary>
        /// These two vectors are used only by the Get...Item accessors, not by PreCalculate.
        /// </summary>
        private static readonly double[] sTemperatures = { 800, 1000, 1200, 1400, 1600, 1800, 2000, 2200, 2400, 2600 };
        private static readonly double[] sThicknesses = { 1.0e-5, 1.0e-4, 5.0e-4, 1.0e-3, 5.0e-3, 1.0e-2, 5.0e-2, 1.0e-1 };
        /// <summary>
        /// Gives 2001 samples, with log step ln(1000)/2000 = 0.00345.
        /// </summary>
        private const int NSTEPS = 2000;

        private CalculationMode mMode = CalculationMode.cmUserFilm;
        private double mDropletVelocity = 2.0;
        private double mFilmThickness = Constants.Defines.UNKNOWN;
        private double mFlameTemperature = 1500.0;
        private int mNozzleCount = 1;
        private double mNozzleDiameter = 0.02;
        private double mUserFilmThickness = 0.1;
        private double mWaterFlow = 0.0;
        /// <summary>
        /// Until the first PreCalculate, Calculate returns 1, meaning no attenuation.
        /// </summary>
        private double mCalcValue = 1.0;
        /// <summary>
        /// UNKNOWN here makes the first PreCalculate compute, unless its inputs equal UNKNOWN.
        /// </summary>
        private double mLastTemperature = Constants.Defines.UNKNOWN;
        private double mLastThickness = Constants.Defines.UNKNOWN;

        public LongWaterScreen()
        {
        }

        /// <summary>
        /// The value found by the last PreCalculate, whatever the distance.
        /// </summary>
        public override double Calculate(double Dist)
        {
            // The distance only widens the recorded min and max range. It does not change the
            // value.
            if (Dist > mMaxDistance)
                mMaxDistance = Dist;
            if (Dist < mMinDistance)
                mMinDistance = Dist;
            return mCalcValue;
        }

        /// <summary>
        /// Sets the layer thickness (given, or the water flow spread over a curtain as wide as the
        /// row of nozzles and moving at the droplet velocity: t = Q / (v n d)) and the
        /// transmissivity for the flame temperature. Unchanged inputs reuse the last value.
        /// </summary>
        public override void PreCalculate()
        {
            try
            {
                base.PreCalculate();
                if (mMode == CalculationMode.cmCalculateFilm)
                {
                    double width = mNozzleCount * mNozzleDiameter;
                    if (width <= 0.0 || mDropletVelocity <= 0.0)
                        throw new fsexFlaresimException("Long water screen needs nozzles and a droplet velocity to find the film thickness");
                    // With the defaults (2.0 droplet velocity, 1 nozzle of 0.02), a water flow of
                    // 0.002 gives 0.002/(2.0*0.02) = 0.05.
                    mFilmThickness = mWaterFlow / (mDropletVelocity * width);
                }
                else
                {
                    mFilmThickness = mUserFilmThickness;
                }
                // Exact comparison: any change in temperature or thickness triggers the full
                // spectral integral again.
                if (mFlameTemperature != mLastTemperature || mFilmThickness != mLastThickness)
                {
                    mCalcValue = FilmTransmissivity(mFlameTemperature, mFilmThickness);
                    mLastTemperature = mFlameTemperature;
                    mLastThickness = mFilmThickness;
                }
            }
            catch (fsexFlaresimException)
            {
                // On failure the value falls back to 1, so later Calculate calls give no
                // attenuation. The last inputs are not updated, so the next PreCalculate
                // recomputes.
                mCalcValue = 1.0;
                throw;
            }
            catch (Exception ex)
            {
                mCalcValue = 1.0;
                throw new fsexFlaresimException("Error PreCalculating Long Water Screen, transmissivity set to 1.0", ex);
            }
        }

        /// <summary>
        /// Fraction of black-body radiation at Temperature (K) passed by a water layer of
        /// Thickness (m): the integral over 0.2 to 200 micrometres (log spaced, trapezoidal) of the
        /// Planck intensity times exp(-4 pi k d / lambda), over the integral of the intensity.
        /// </summary>
        public static double FilmTransmissivity(double Temperature, double Thickness)
        {
            // A zero or negative thickness absorbs nothing.
            if (Thickness <= 0.0)
                return 1.0;
            if (Temperature <= 0.0)
                throw new ArgumentOutOfRangeException("Temperature");
            const double C2 = 14387.77;     // second radiation constant, micrometre K
            double lnMin = System.Math.Log(sLambda[0]);
            double lnMax = System.Math.Log(sLambda[sLambda.Length - 1]);
            double dln = (lnMax - lnMin) / NSTEPS;
            double num = 0.0, den = 0.0;
            int seg = 0;
            for (int i = 0; i <= NSTEPS; i++)
            {
                double lam = System.Math.Exp(lnMin + i * dln);
                // The wavelength only increases, so the segment index only moves forward. The cap
                // keeps seg+1 inside the table.
                while (seg < sLambda.Length - 2 && lam > sLambda[seg + 1])
                    seg++;
                // log-linear interpolation of k between table points
                double f = (lam - sLambda[seg]) / (sLambda[seg + 1] - sLambda[seg]);
                // Clamped so rounding at either table end does not extrapolate.
                f = f < 0 ? 0 : (f > 1 ? 1 : f);
                double k = System.Math.Exp(System.Math.Log(sK[seg]) + f * (System.Math.Log(sK[seg + 1]) - System.Math.Log(sK[seg])));
                // Example: 2 micrometres at 1500 K gives x = 4.80. Exp would overflow just above
                // 709, so x over 700 counts as zero intensity.
                double x = C2 / (lam * Temperature);
                // Planck intensity per unit ln(lambda): lambda * B_lambda, constant factors dropped
                double b = x > 700 ? 0.0 : 1.0 / (System.Math.Pow(lam, 4) * (System.Math.Exp(x) - 1.0));
                // The wavelength is converted from micrometres to m. k = 0.268 at 2.9 micrometres
                // through 1 mm gives 1161, so almost nothing passes.
                double absorb = 4.0 * System.Math.PI * k * Thickness / (lam * 1.0e-6);
                // Trapezoidal rule: the end samples have half weight.
                double w = (i == 0 || i == NSTEPS) ? 0.5 : 1.0;
                num += w * b * System.Math.Exp(-absorb);
                den += w * b;
            }
            // No intensity at all, as at very low temperature, gives 1.
            return den > 0.0 ? num / den : 1.0;
        }

        public double DropletVelocity
        {
            get { return mDropletVelocity; }
            set { mDropletVelocity = value; }
        }

        /// <summary>
        /// The layer thickness used by the last PreCalculate.
        /// </summary>
        public double FilmThickness
        {
            get { return mFilmThickness; }
            set { mFilmThickness = value; }
        }

        public double FlameTemperature
        {
            get { return mFlameTemperature; }
            set { mFlameTemperature = value; }
        }

        public double GetTemperatureVectorItem(int Idx)
        {
            // Idx must be 0 to 9, and Jdx in the matrix accessor 0 to 7. Out of range indexes
            // throw.
            return sTemperatures[Idx];
        }

        public double GetThicknessVectorItem(int Idx)
        {
            return sThicknesses[Idx];
        }

        /// <summary>
        /// Transmissivity for temperature Idx and thickness Jdx of the tabulated vectors.
        /// </summary>
        public double GetTranmissivityMatrixItem(int Idx, int Jdx)
        {
            // Runs the full integral on every call, with no caching.
            return FilmTransmissivity(sTemperatures[Idx], sThicknesses[Jdx]);
        }

        public CalculationMode Mode
        {
            get { return mMode; }
            set { mMode = value; }
        }

        public int NozzleCount
        {
            get { return mNozzleCount; }
            set { mNozzleCount = value; }
        }

        public double NozzleDiameter
        {
            get { return mNozzleDiameter; }
            set { mNozzleDiameter = value; }
        }

        public double UserFilmThickness
        {
            get { return mUserFilmThickness; }
            set { mUserFilmThickness = value; }
        }

        public double WaterFlow
        {
            get { return mWaterFlow; }
            set { mWaterFlow = value; }
        }
    }
}
