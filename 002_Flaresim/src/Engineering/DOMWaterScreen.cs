/*
 * Supplies a water-screen transmissivity computed by the native DOMTransmissivity function in
 * DOM.dll from flame temperature, droplet diameter, concentration and thickness. PreCalculate must
 * run before Calculate. It fills mCalcValue, reusing a result from a static cache shared by all
 * instances when the four inputs match, and Calculate then returns that value for any distance.
 * The cache is created when an instance is constructed while the reference count is 0, and cleared
 * when Dispose brings the count back to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("CCB9DD54-2779-4f2d-A4F4-77A5098F1614")]
    public class DOMWaterScreen : BaseTransmissivity, IDOMWaterScreen, IDisposable
    {
        #region member constructors
        /// <summary>
        /// Counts live instances: the constructor increments it and Dispose decrements it, so the
        /// shared cache survives while any instance is undisposed.
        /// </summary>
        private static int mRefCount = 0;
        #endregion

        #region Fields
        /// <summary>
        /// Starts at 1.0, so Calculate before any PreCalculate, or after a failed one, returns a
        /// transmissivity of 1.0.
        /// </summary>
        private double mCalcValue = 1.0;
        private double mDropletDiameter = 2.0;
        private double mThickness = Constants.Defines.UNKNOWN;
        private double mFlameTemperature = 1500.0;
        private double mConcentration;
        #endregion

        #region Structures
        static private List<DOMResultCache> mCache;
        struct DOMResultCache
        {
            public double Temp;
            public double Thickness;
            public double Diameter;
            public double Concentration;
            public double Trans;
            public DOMResultCache(double T, double D, double C, double S, double R)
            {
                Temp = T;
                Diameter = D;
                Concentration = C;
                Thickness = S;
                Trans = R;
            }

        }
        #endregion
        [DllImport("DOM.dll",
            EntryPoint = "DOMTransmissivity",
            CallingConvention = CallingConvention.Cdecl,
            CharSet = CharSet.Ansi, ExactSpelling = true,
            SetLastError = true)]
        static private extern double DOMTransmissivity(double FT, double DD, double C, double T);

        #region construction
        public DOMWaterScreen()
        {
            if (mRefCount == 0)
            {
                mCache = new List<DOMResultCache>();
            }
            mRefCount++;
        }

        #endregion

        #region IDispose Disposal Methods
        public void Dispose()
        {
            mRefCount--;
            if (mRefCount == 0)
            {
                mCache.Clear();
            }
        }
        #endregion
        #region Calculation methods and Cache

        /// <summary>
        /// Ignores Dist and returns the value last set by PreCalculate, so transmissivity is the
        /// same at every distance.
        /// </summary>
        public override double Calculate(double Dist)
        {
            return mCalcValue;
        }

        #endregion

        #region field accessor functions

        public double DropletDiameter
        {
            get { return mDropletDiameter; }
            set { mDropletDiameter = value; }
        }
        public double Thickness
        {
            get { return mThickness; }
            set { mThickness = value; }
        }
        public double FlameTemperature
        {
            get { return mFlameTemperature; }
            set { mFlameTemperature = value; }
        }
        public double Concentration
        {
            get { return mConcentration; }
            set { mConcentration = value; }
        }
        #endregion
        public override void PreCalculate()
        {
            try
            {
                bool CacheFound = false;
                foreach (DOMResultCache ls in mCache)
                {
                    // An entry matches only when generics.IsDifferent reports none of the four
                    // inputs differ; the scan is linear, and the list grows by one entry for each
                    // new input set.
                    if (!generics.IsDifferent(ls.Temp, mFlameTemperature) &&
                        !generics.IsDifferent(ls.Thickness, mThickness) &&
                        !generics.IsDifferent(ls.Diameter, mDropletDiameter) &&
                        !generics.IsDifferent(ls.Concentration, mConcentration))
                    {
                        CacheFound = true;
                        mCalcValue = ls.Trans;
                        break;
                    }
                }
                if (!CacheFound)
                {
                    // convert diameter from meters to microns
                    // as required for fortran callback
                    double d = mDropletDiameter * 1.0e6F;
                    mCalcValue = DOMTransmissivity(mFlameTemperature, d, mConcentration, mThickness);
                    // The cache keeps the diameter in metres, the same unit as mDropletDiameter,
                    // so later lookups compare like with like.
                    mCache.Add(new DOMResultCache(mFlameTemperature, mDropletDiameter, mConcentration, mThickness, mCalcValue));
                }
            }
            catch (Exception ex) 
            { 
                mCalcValue = 1.0;
                throw new fsexFlaresimException("Error PreCalculating DOM Water Screen, transmissivity set to 1.0", ex);
            }
        }


    }
}
