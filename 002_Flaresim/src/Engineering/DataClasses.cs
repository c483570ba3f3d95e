using System;
using System.Linq;
using System.Windows.Media.Media3D;

using Flaresim.Constants;

namespace Flaresim.Engineering {
	/// <summary>
	/// 3D Vector Class 
	/// </summary>
	/// <remarks>
	/// A simple vector (triad) class which models common vector operations.  Vector is derived from the
	/// WPF Vector3D structure, with added methods.
	/// </remarks>
	[System.Runtime.InteropServices.ComVisible(false), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
	System.Runtime.InteropServices.Guid("75261C76-C6E7-4da4-9D62-1549DF8ADA0D")]
	public class fseVector : ObjectBase, IfseVector {
		#region Statics and Constructors ********************************************
		/// <summary>
		/// High precision hypotenuse function, based on a numerical stability performance fix by Moler and Morrison, discussed here http://en.wikipedia.org/wiki/Hypot
		/// </summary>
		/// <remarks>
		/// This method uses a numerical stability performance fix by Moler and Morrison.
		/// It offers higher precision when one of the sides is much larger than the others.  This is because for large numbers
		/// x^2 + y^2 may overflow the capacity of the representation. 
		/// </remarks>
		public static double Hypot (double X, double Y) {
			// Both legs within the zero tolerance of generics.IsZero give exactly 0, so tiny
			// nonzero inputs are not squared at all.
			if (generics.IsZero (X) && generics.IsZero (Y)) {
				return 0;
			} else if (generics.IsZero (X)) {
				// With one leg treated as zero, the length is the other leg's absolute value.
				return System.Math.Abs (Y);
			} else if (generics.IsZero (Y)) {
				return System.Math.Abs (X);
			} else {
				double l, r;

				// Scaling by the larger leg keeps the squared ratio at or below 1, so nothing
				// overflows. For example X=3e200 and Y=4e200 give 4e200 * sqrt(1 + 0.5625) =
				// 5e200, where squaring either leg first would overflow to infinity.
				l = System.Math.Max (System.Math.Abs (X), System.Math.Abs (Y));
				r = System.Math.Min (System.Math.Abs (X), System.Math.Abs (Y));
				return l * System.Math.Sqrt (1 + ((r / l) * (r / l)));
			}
		}

		/// <summary>
		/// Null-size Constructor
		/// </summary>
		public fseVector ( ) {

			// axis are flipped in the internal mapping Y to X and X to Z 
			mVector = new Vector3D (0.0, 0.0, 0.0);
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="vec">Vector</param>
		public fseVector (fseVector vec) {

			// axis are flipped in the internal mapping Y to X and X to Z 
			mVector = new Vector3D (vec.Y, vec.Z, vec.X);
		}

		/// <summary>
		/// Constructor (Vector from Co-ordinates)
		/// </summary>
		/// <param name="x">X-component</param>
		/// <param name="y">Y-component</param>
		/// <param name="z">Z-component</param>
		public fseVector (double x, double y, double z) {

			// axis are flipped in the internal mapping Y to X and X to Z 
			mVector = new Vector3D (y, z, x);
		}
		/// <summary>
		/// Constructor (Vector from a WPF Vector3D in internal mapping)
		/// </summary>
		/// <param name="v">WPF Vector3D</param>
		public fseVector (Vector3D v) {

			// This stores the components as given, because the argument is already in the internal
			// (Y, Z, X) order. Callers must not pass public X, Y, Z here.
			mVector = new Vector3D (v.X, v.Y, v.Z);
		}

		/// <summary>
		/// Vector Addition
		/// </summary>
		public static fseVector operator + (fseVector pnt1, fseVector pnt2) {
			// The -32767 seeds equal Defines.UNKNOWN, but they are never returned. Any failure
			// leaves the result null instead.
			fseVector vec = null;
			double x = Defines.UNKNOWN;
			double y = Defines.UNKNOWN;
			double z = Defines.UNKNOWN;

			try {
				// Reading X, Y and Z through the properties and rebuilding through the public
				// constructor keeps the internal axis mapping consistent. A null operand throws
				// here, and the operator then returns null.
				x = pnt1.X + pnt2.X;
				y = pnt1.Y + pnt2.Y;
				z = pnt1.Z + pnt2.Z;
				vec = new fseVector (x, y, z);
			} catch (Exception) {
				vec = null;
			}
			return vec;
		}
		/// <summary>
		/// Vector Subtraction
		/// </summary>
		/// <param name="pnt1"></param>
		/// <param name="pnt2"></param>
		/// <returns></returns>
		public static fseVector operator - (fseVector pnt1, fseVector pnt2) {
			fseVector vec = null;
			double x = Defines.UNKNOWN;
			double y = Defines.UNKNOWN;
			double z = Defines.UNKNOWN;

			try {
				// The subtraction is component-wise in public axes, so pnt1 - pnt2 points from
				// pnt2 to pnt1.
				x = pnt1.X - pnt2.X;
				y = pnt1.Y - pnt2.Y;
				z = pnt1.Z - pnt2.Z;
				vec = new fseVector (x, y, z);
			} catch (Exception) {
				vec = null;
			}
			return vec;
		}
		/// <summary>
		/// Scalar multiplication
		/// </summary>
		/// <param name="fac">Factor</param>
		/// <param name="pnt">vector</param>
		/// <returns>New vector scaled by fac</returns>
		public static fseVector operator * (double fac, fseVector pnt) {
			fseVector vec = null;
			double x = Defines.UNKNOWN;
			double y = Defines.UNKNOWN;
			double z = Defines.UNKNOWN;

			try {
				// A null pnt makes the product null rather than throwing, so callers that chain
				// operators can get a NullReferenceException further on.
				x = pnt.X * fac;
				y = pnt.Y * fac;
				z = pnt.Z * fac;
				vec = new fseVector (x, y, z);
			} catch (Exception) {
				vec = null;
			}
			return vec;
		}
		/// <summary>
		/// Scalar multiplication
		/// </summary>
		/// <param name="fac">Factor</param>
		/// <param name="pnt">vector</param>
		/// <returns>New vector scaled by fac</returns>
		public static fseVector operator * (fseVector pnt, double fac) {
			fseVector vec = null;
			double x = Defines.UNKNOWN;
			double y = Defines.UNKNOWN;
			double z = Defines.UNKNOWN;

			try {
				// This operator gives the same result as fac * pnt, so scalar multiplication works
				// with the factor on either side.
				x = pnt.X * fac;
				y = pnt.Y * fac;
				z = pnt.Z * fac;
				vec = new fseVector (x, y, z);
			} catch (Exception) {
				vec = null;
			}
			return vec;
		}
		/// <summary>
		/// Legacy angle between vectors calculation
		/// </summary>
		/// <param name="vec1">First vector</param>
		/// <param name="vec2">Second vector</param>
		/// <returns>Angle between vectors</returns>
		public static double Angle (fseVector vec1, fseVector vec2) {
			double Cos = 0;
			double ret = 0;

			try {
				// Angle between must greater than or equal to 0
				Cos = DotProduct (vec2, vec1) / System.Math.Sqrt (vec2.Magnitude2 () * vec1.Magnitude2 ());
				// Rounding can push Cos slightly outside [-1, 1], which also makes Acos return
				// NaN. The result is in radians, from 0 to pi.
				ret = System.Math.Max (0, System.Math.Acos (Cos));
			} catch (Exception) {
				ret = 0;
			}
			return ret;
		}
		/// <summary>
		/// Cross product of vectors
		/// </summary>
		/// <param name="Vec">Second vector</param>
		/// <returns>Cross product</returns>
		public fseVector CrossProduct (fseVector Vec) {
			return CrossProduct (this, Vec);
		}
		/// <summary>
		/// Cross product of vectors
		/// </summary>
		/// <param name="vec1">First vector</param>
		/// <param name="vec2">Second vector</param>
		/// <returns>Cross product</returns>
		public static fseVector CrossProduct (fseVector vec1, fseVector vec2) {
			fseVector ret = null;

			try {
				// The cross product is taken on the internal (Y, Z, X) storage. That storage is a
				// cyclic permutation of the public axes, so the handedness of the result is the
				// same as in public axes.
				ret = new fseVector ();
				// Assigning V3D copies the components into the new vector, and the result is
				// already in internal order.
				ret.V3D = Vector3D.CrossProduct (vec1.V3D, vec2.V3D);
			} catch (Exception) {
				ret = null;
			}
			return ret;
		}
		/// <summary>
		/// Dot product of vectors
		/// </summary>
		/// <param name="pnt">Second vector</param>
		/// <returns>Dot product</returns>
		public double DotProduct (fseVector pnt) {
			return DotProduct (this, pnt);
		}
		/// <summary>
		/// Dot product of vectors
		/// </summary>
		/// <param name="pnt1">First vector</param>
		/// <param name="pnt2">Second vector</param>
		/// <returns>Dot product</returns>
		public static double DotProduct (fseVector pnt1, fseVector pnt2) {
			double ret = Defines.UNKNOWN;

			try {
				// A dot product is unchanged by a consistent axis permutation, so internal storage
				// gives the same value as public axes. A null operand gives Defines.UNKNOWN
				// (-32767), which callers must not treat as a real product.
				ret = Vector3D.DotProduct (pnt1.V3D, pnt2.V3D);
			} catch (Exception) {
				ret = Defines.UNKNOWN;
			}
			return ret;
		}
		/// <summary>
		/// Vector Magnitude
		/// </summary>
		public double Magnitude () {
			// Length and LengthSquared are unchanged by the axis mapping.
			return mVector.Length;
		}
		/// <summary>
		/// Vector squared Magnitude
		/// </summary>
		public double Magnitude2 () {
			return mVector.LengthSquared;
		}
		/// <summary>
		/// Move vector origin
		/// </summary>
		/// <param name="X">X-Co-ord</param>
		/// <param name="Y">Y-Co-ord</param>
		/// <param name="Z">Z-Co-ord</param>
		public void Move (double X, double Y, double Z) {

			// axis are flipped in the internal mapping Y to X and X to Z 
			mVector.X = Y;
			// Move sets the vector to the given public coordinates, it does not add an offset to
			// them.
			mVector.Y = Z;
			mVector.Z = X;
		}
		/// <summary>
		/// Normalize a vector
		/// </summary>
		/// <remarks>
		/// This method converts a vector to a unit vector (norm = 1)
		/// </remarks>
		public void Normalize () {
			// If there is no volume no sense trying to normalizing
			if (Magnitude () == 0)
				throw new System.DivideByZeroException ("Cannot Normalize A Vector With Zero Magnitude");
			// The zero check above uses exact equality. A vector of length 1e-300 therefore still
			// reaches Vector3D.Normalize.
			mVector.Normalize ();
		}
		/// <summary>
		/// Point Property
		/// </summary>
		/// <remarks>
		/// Property - Set/Return the WPF Point3D
		/// </remarks>
		[System.Runtime.InteropServices.ComVisible(false)]
		public Point3D P3D {
			get {
				// The Point3D is in internal (Y, Z, X) order, not public X, Y, Z.
				return (Point3D)mVector;
			}
			set {
				// The value is taken to be in internal order and is stored without remapping.
				mVector.X = value.X;
				mVector.Y = value.Y;
				mVector.Z = value.Z;
			}
		}
		/// <summary>
		/// Twice Triangle Area 
		/// </summary>
		/// <param name="vec1">First triangle vertex</param>
		/// <param name="vec2">Second triangle vertex</param>
		/// <param name="vec3">Third triangle vertex</param>
		/// <returns>Twice the area of a triangle</returns>
		/// <remarks>
		/// This method returns twice the area of a triangle.  This quantity is actually a vector normal to the triangle.
		/// </remarks>
		public static double TriArea2 (fseVector vec1, fseVector vec2, fseVector vec3) {
			fseVector vec4 = null;
			fseVector vec5 = null;
			double val = Defines.UNKNOWN;

			try {
				// Both edges are taken from vec1, so the cross product is normal to the triangle,
				// and its length is twice the area.
				vec4 = vec2 - vec1;
				vec5 = vec3 - vec1;
				vec1 = CrossProduct (vec4, vec5);
				// The sign follows the public Z of the normal, so vertices ordered
				// counter-clockwise seen from +Z give a positive value. For example (0,0,0),
				// (1,0,0), (0,1,0) give +1.
				val = (vec1.Z < 0) ? -vec1.Magnitude () : vec1.Magnitude ();
			} catch (Exception) {
				val = Defines.UNKNOWN;
			}
			return val;
		}
		/// <summary>
		/// Project vector onto a plane
		/// </summary>
		/// <param name="P">Vector to project</param>
		/// <param name="Plane">Plane vector</param>
		/// <param name="Normal">Plane normal</param>
		/// <returns>Projected vectorr</returns>
		/// <remarks>
		/// This method projects a vector onto a plane.
		/// This is important in flame length calculations.
		/// </remarks>
		public static fseVector ProjectPoint (fseVector P, fseVector Plane, fseVector Normal) {
			// Normal must be a unit vector, otherwise the offset is scaled by |Normal|^2. Plane is
			// any point on the plane. A null from an inner operator surfaces here as an exception,
			// because this method has no try/catch.
			return P - DotProduct (P - Plane, Normal) * Normal;
		}
		/// <summary>
		/// Return the unit vector 
		/// </summary>
		/// <returns>unit vector</returns>
		/// <remarks>
		/// This method returns a unit (norm = 1) version of the vector
		/// </remarks>
		public fseVector Unit () {
			fseVector vec = null;

			try {
				// Unit works on a copy, so this vector is left unchanged. A zero vector gives null
				// because Normalize throws.
				vec = new fseVector (this);
				vec.Normalize ();
			} catch (Exception) {
				vec = null;
			}
			return vec;
		}
		/// <summary>
		/// WPF Media3D Vector Property
		/// </summary>
		/// <remarks>
		/// Property - Get/Set WPF Vector3D
		/// </remarks>
		[System.Runtime.InteropServices.ComVisible(false)]
		public Vector3D V3D {
			get {
				// The getter returns a copy of the struct, so changing the returned value does not
				// change this vector.
				return mVector;
			}
			set {
				mVector.X = value.X;
				mVector.Y = value.Y;
				mVector.Z = value.Z;
			}
		}
		/// <summary>
		/// X Property
		/// </summary>
		/// <remarks>
		/// Property - Read-Only X-ordinate
		/// </remarks>
		public double X {
			get {
				// axis are flipped in the internal mapping Y to X and X to Z 
				return this.mVector.Z;
			}
		}
		/// <summary>
		/// Y Property
		/// </summary>
		/// <remarks>
		/// Property - Read-Only Y-ordinate
		/// </remarks>
		public double Y {
			get {
				// axis are flipped in the internal mapping Y to X and X to Z 
				return this.mVector.X;
			}
		}
		/// <summary>
		/// Z Property
		/// </summary>
		/// <remarks>
		/// Property - Read-Only Z-ordinate
		/// </remarks>
		public double Z {
			get {
				// axis are flipped in the internal mapping Y to X and X to Z 
				return this.mVector.Y;
			}
		}


		/// <summary>
		/// Common vector Declarations
		/// </summary>
		public static fseVector Xaxis = new fseVector (1, 0, 0);
		/// <summary>
		/// These axes are public static fields, not readonly. They are shared instances, and Move,
		/// Normalize or the setters on them would change them for every caller.
		/// </summary>
		public static fseVector Yaxis = new fseVector (0, 1, 0);
		public static fseVector Zaxis = new fseVector (0, 0, 1);
		/// <summary>
		/// Unknown holds -32767 in every component as a sentinel. Vector arithmetic on it gives
		/// ordinary numbers, so test for it before doing any maths.
		/// </summary>
		public static fseVector Unknown = new fseVector (Defines.UNKNOWN, Defines.UNKNOWN, Defines.UNKNOWN);

		/// <summary>
		/// Underlying WPF Media3D Vector
		/// </summary>
		private Vector3D mVector;
		#endregion

	}

	/// <summary>
	/// This is the Wayne Transmissivity class
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false),System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.Runtime.InteropServices.Guid("EF95E484-207B-40f5-99B7-806F0AF11301")]
	public class WayneTransmissivity : BaseTransmissivity, IWayneTransmissivity {
		#region WayneTransmissivity methods *****************************************
		/// <summary>
		/// Constructor
		/// </summary>
		public WayneTransmissivity ( ) {
			// Set up a base line, when available these value can be updated
			this.mAmbientTemperature = 288.15;
			// The humidity baseline is tiny but positive, so Calculate takes the humidity branch
			// and Log10 stays finite. A humidity of exactly 0 would switch to the eta_env = 1
			// fallback.
			this.mHumidity = 0.000001;
		}
		/// <summary>
		/// Ambient Temperature Property
		/// </summary>
		/// <remarks>
		/// Set the ambient air temperature
		/// </remarks>
		public double AmbientTemperature {
			get {
				return mAmbientTemperature;
			}
			set {
				mAmbientTemperature = value;
			}
		}
		/// <summary>
		/// Specialised Wayne Transmissivity Function
		/// </summary>
		/// <param name="Dist">Distance</param>
		/// <returns>transmissivity</returns>
		/// <remarks>
		/// This method passes a distance and then returns the transmissivity of the media.
		/// </remarks>
		public override double Calculate (double Dist) {
			// If mMinDistance and mMaxDistance come from BaseTransmissivity, they are updated on
			// every call, including calls below 10 m.
			double PDL = 0;
			double ret = 0;
			double AmbientT = 0;
			double uDist = 0;
			double LN1 = 0;
			double eta_env = 0;

			try {
				eta_env = 0;
				uDist = Dist;

				// Distance < 10 then no transmissivity
				if (uDist < 10) {
					// Below 10 m the result is exactly 1, so the curve fit is never evaluated near
					// zero distance, where Log10(PDL) would tend to minus infinity.
					ret = 1;
				} else {
					// Maximum Distance for transmissivity calcs = 1000
					uDist = uDist > 1000 ? 1000 : uDist;
					// The temperature is clamped to 253 K - 303 K, the range the fit is evaluated
					// over. The stored value itself is left unchanged.
					AmbientT = mAmbientTemperature;
					AmbientT = AmbientT < 253 ? 253 : AmbientT;
					AmbientT = AmbientT > 303 ? 303 : AmbientT;
					/// PDL units are m
					/// uDist units are m
					/// Mean Optical Depth = extincition coefficient in units 1/m
					/// Optical Depth = PDL x meanopticaldepth = "eta" 
					/// Partial pressure of water vapour is units of hPa
					/// Ambient Pressure is units of hPa
					PDL = uDist * 273.0 / AmbientT;
					if (mHumidity > 0)
						eta_env = this.mHumidity * uDist * WaterVapourPressure (AmbientT) * 288.651 / AmbientT;
					else
						eta_env = 1;

					// This is a quadratic in log10 of the humidity optical depth and of the path
					// length. For example with eta_env = 1 and PDL = 100, LN1 = 1.006 - 0.06376 +
					// 0.004656, which is about 0.947.
					LN1 = 1.006 - 0.01171 * System.Math.Log10 (eta_env) - 0.02368 * System.Math.Log10 (eta_env) * System.Math.Log10 (eta_env) - 0.03188 * System.Math.Log10 (PDL) + 0.001164 * System.Math.Log10 (PDL) * System.Math.Log10 (PDL);
					// Only the upper end is capped at 1. No lower bound is applied.
					ret = LN1 > 1 ? 1 : LN1;
				}

				// Max Distance Update
				if (Dist > mMaxDistance)
					mMaxDistance = Dist;
				// Min Distance Update
				if (Dist < mMinDistance)
					mMinDistance = Dist;

			} catch (Exception) {
				// NaN from the logarithms does not throw, so the catch mainly covers exceptions
				// raised by WaterVapourPressure.
				ret = Defines.UNKNOWN;
			}
			return ret;
		}
		/// <summary>
		/// Humidity Property
		/// </summary>
		/// <remarks>
		/// Set/Get the humidity of the air
		/// </remarks>
		public double Humidity {
			get {
				return mHumidity;
			}
			set {
				mHumidity = value;
			}
		}
		/// <summary>
		/// PreCalculate Function
		/// </summary>
		public override void PreCalculate ( ) {
			base.PreCalculate ( );
		}
		/// <summary>
		/// Wayne Water Vapour Presure Function.
		/// </summary>
		/// <param name="Temp">Temperature</param>
		/// <returns>Presure</returns>
		/// <remarks>
		/// This method passes the air temperature and returns the 
		/// resulting water vapour presure.
		/// </remarks>
		private double WaterVapourPressure (double Temp) {
			double Pressure = 0.0;
			double logarithm_water_vapour_pressure = 0.0;
			double rel_temp = 0.0;
			double reciprocal_rel_temp = 0.0;
			double REDUCED = 0;
			double INVERSE = 0;

			try {
				//  water temperature - reduced and reciprocal.
				rel_temp = 373.16 / Temp;
				reciprocal_rel_temp = 1.0 / rel_temp;

				// "1-(1 / rel_temp) 
				REDUCED = 11.344 * (1 - reciprocal_rel_temp);
				// rel_temp "- 1"
				INVERSE = -3.49149 * (rel_temp - 1);

				logarithm_water_vapour_pressure = -7.90298 * (rel_temp - 1)
					+ 5.02808 * System.Math.Log10 (rel_temp)
					- 0.00000013816 * (System.Math.Pow (10.0, REDUCED) - 1)
					+ 0.0081328 * (System.Math.Pow (10.0, INVERSE) - 1);
				// The result is 760 times a power of ten, which puts the pressure on a 760-unit
				// scale. Calculate uses it as-is, with no unit conversion.
				Pressure = 760.0 * System.Math.Pow (10.0, logarithm_water_vapour_pressure);

			} catch (Exception ex) {
				// Unlike Calculate, this method rethrows instead of returning UNKNOWN, and
				// Calculate's catch then turns the error into UNKNOWN.
				throw new ErrorHandling.fsexFlaresimException ("Error Calculating Vapour Pressure Of Water", ex);
			}
			return Pressure;
		}

		#endregion
		/// <summary>
		/// These UNKNOWN initialisers are overwritten by the constructor baseline before any use.
		/// </summary>
		private double mAmbientTemperature = Defines.UNKNOWN;
		private double mHumidity = Defines.UNKNOWN;
	}

}
