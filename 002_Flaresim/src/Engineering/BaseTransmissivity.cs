/*
 * Abstract base for transmissivity as a function of distance: subclasses supply Calculate, and the
 * two properties evaluate it at the stored shortest and longest distances.
 */
using System;
using fswConstants = Flaresim.Constants.Defines;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    /// <summary>
    /// Base class for transmissivity implementation in FLARESIM. Subclasses must implement
    /// the Calculate(double) function
    /// <seealso cref="ITransmissivity"></seealso>
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("9E9B6D5E-5460-443d-BDC2-A9D617297F2A")]
    public abstract class BaseTransmissivity : IBaseTransmissivity
    {
        #region Constructors

        protected double mMinDistance = fswConstants.UNKNOWN;

        protected double mMaxDistance = fswConstants.UNKNOWN;

        public BaseTransmissivity()
        {
        }

        #endregion Constructors

        #region Functions

        public abstract double Calculate(double dist);

        public virtual void PreCalculate()
        {
            // Resets the range so the minimum of 1e10 sits above the maximum of 0. Unless
            // something else updates them, MaxTransmissivity then evaluates Calculate at 1e10 and
            // MinTransmissivity at 0.
            mMinDistance = 10E09;
            mMaxDistance = 0;
        }

        public double MaxTransmissivity
        {
            get { return Calculate(mMinDistance); }
        }

        public double MinTransmissivity
        {
            get { return Calculate(mMaxDistance); }
        }

        #endregion Functions
    }
}
