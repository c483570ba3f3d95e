namespace Flaresim.Constants {
	/// <summary>
	/// Contains definitions of constants
	/// </summary>
	public static class Defines {
		// Boltzmann Constant
		public const double BOLTZMANN = 1.3805e-23;
		// DEG360 = 2 x Pi
		public const double DEG360 = 6.283185307179586;
		// DEG270 = (3/2) x Pi
		public const double DEG270 = 4.71238898038469;
		// DEG180 = Pi
		public const double DEG180 = 3.141592653589793;
		public const double Pi = DEG180;
		// DEG90 = (1/2) x Pi
		public const double DEG90 = 1.5707963267948966;
		// DEG45 = (1/4) x Pi
		public const double DEG45 = 0.7853981633974483;
		public const double QuarterPi = DEG45;
		// DEG30 = (1/6) x Pi
		public const double DEG30 = 0.5235987755982989;
		// DEG22_5 = (1/8) x Pi
		public const double DEG22_5 = 0.3926990816987242;
		// DEG to RAD
		public const double DEGTORAD = 0.017453292519943295;
		// FP Error Contol
		public const double EPSILON = 1e-8;
		// Local Gravity Constant
		public const double GRAVCONST = 9.81;
		// Molecular Weight of Air
		public const double MOLWTAIR = 29;
		// Near Zero (Close But Not Equal To Zero)
		public const double NEARZERO = 1e-12;
		// PLANCK = 6.6256e-34
		public const double PLANCK = 6.6256e-34;
		// POSNTOLERANCE = 0.005
		public const double POSNTOLERANCE = 0.005;
		// RAD to DEG
		public const double RADTODEG = 57.29577951308232;
		// RGAS = Ideal Gas Constant
		public const double RGAS = 8.31446;
		// SIGMA = Stephen-Boltzmann Constant
		public const double SIGMA = 5.67051e-8;
		// Speed Of Light
		public const double SPEEDOFLIGHT = 2.998e+08;
		/// <summary>
		/// THIRD is 1/3, kept as a constant so that cube roots and similar terms do not use integer
		/// division.
		/// </summary>
		public const double THIRD = 0.3333333333333333;
		// FP Error Contol
		public const double TINY = 1e-12;
		// Close enough to be coplanar
		public const double COPLANAR = 1e-6;
		// Unknown
		public const double UNKNOWN = -32767;
		// Reset a value to unknown
		public const double RESET = UNKNOWN;
		/// <summary>
		/// IUNKNOWN is the integer form of the UNKNOWN sentinel. Results use -32767 to mark a
		/// missing value, so it must never be treated as a real quantity.
		/// </summary>
		public const int IUNKNOWN = -32767;
		// Not Solved
		public const double NOTSOLVED = -32766.0;
		/// <summary>
		/// A Mach number at or above CALLITSONIC is treated as sonic.
		/// </summary>
		public const double CALLITSONIC = 0.9999;
		/// <summary>
		/// SIZETOL is the tolerance used for sizing.
		/// </summary>
		public const double SIZETOL = 0.0005;
		/// <summary>
		/// These are molecular weights for air and water. MWAIR2 differs from MOLWTAIR.
		/// </summary>
		public const double MWAIR2 = 28.84;
		/// <summary>
		/// MWWATER is the molecular weight of water.
		/// </summary>
		public const double MWWATER = 18.015;


	}
}
