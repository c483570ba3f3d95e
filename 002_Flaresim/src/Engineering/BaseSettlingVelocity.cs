/*
 * Abstract base for settling-velocity models: it stores droplet size, gas and liquid density, gas
 * viscosity and a settling velocity, and leaves derived classes to implement the two inverse
 * conversions between droplet size and settling velocity.
 */
namespace Flaresim.Engineering
{
    abstract public class BaseSettlingVelocity : IBaseSettlingVelocity
    {
        #region Fields
        /// <summary>
        /// These fields are private, so derived models reach them only through the public
        /// properties.
        /// </summary>
        private double mDropletSize = Constants.Defines.UNKNOWN;
        private double mGasDensity = Constants.Defines.UNKNOWN;
        private double mGasViscosity = Constants.Defines.UNKNOWN;
        private double mLiquidDensity = Constants.Defines.UNKNOWN;
        private double mSettlingVelocity = Constants.Defines.UNKNOWN;
        #endregion

        #region Properties

        #region SettleSizing
        public double DropletSize
        {
            get { return mDropletSize; }
            set { mDropletSize = value; }
        }
        public double GasDensity
        {
            get { return mGasDensity; }
            set { mGasDensity = value; }
        }
        public double GasViscosity
        {
            get { return mGasViscosity; }
            set { mGasViscosity = value; }
        }
        public double LiquidDensity
        {
            get { return mLiquidDensity; }
            set { mLiquidDensity = value; }
        }
        public double SettlingVelocity
        {
            get { return mSettlingVelocity; }
            set { mSettlingVelocity = value; }
        }
        #endregion

        #endregion

        #region Methods
        #region SettleSizing
        abstract public double CalculateSettlingVelocity(double DropletSize);
        abstract public double CalculateDropletSize(double SettlingVelocity);
        #endregion

        #endregion
    }
}
