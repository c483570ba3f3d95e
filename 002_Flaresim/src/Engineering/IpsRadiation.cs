using System;
using System.Runtime.InteropServices;
using Flaresim.ErrorHandling;
using Flaresim.Math;

namespace Flaresim.Engineering
{
    /// <summary>
    /// "Point" method: the flame elements of the multi-point flame shape each carry 1/n of the
    /// radiated heat and emit it isotropically from their mid points, 1/(4 pi d^2) spreading.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("DBA24E29-6405-4AF9-BF1F-4D028C2232BB")]
    public class IpsRadiation : BaseMultiPointRadiation
    {
        public IpsRadiation()
        {
        }

        public IpsRadiation(double X, double Y, double Z, double Angle1, double Angle2) : base(X, Y, Z, Angle1, Angle2)
        {
        }

        /// <summary>
        /// For a Max receptor the plane angles that give the most flux are searched; otherwise
        /// the flux is for the receptor as it stands. Returns true only when that search converged.
        /// </summary>
        public override bool Calculate(ref Receptor3D Target, ref Shield3DCollection Shields)
        {
            // The plane angle search starts from pi/4 for both angles, with a first step of 0.1 on
            // each.
            double[] start = new double[] { System.Math.PI / 4, System.Math.PI / 4 };
            double[] steps = new double[] { 0.1, 0.1 };
            // Filled by Solve. The values stay UNKNOWN until then.
            double[] angles = new double[] { Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN };
            bool converged = false;

            try
            {
                if (Target.PlaneOrientation != Receptor3D.Orientation.Max)
                {
                    mHeatFlux = CalculateHeatFlux(ref Target, ref Shields);
                }
                else
                {
                    // Set before the Minimization is built and run, so the search works on this
                    // receptor and these shields.
                    mShields = Shields;
                    mTarget = Target;
                    MultiVariableFunction f = new MultiVariableFunction(HeatFluxFromPlaneFunction);
                    converged = new Minimization(f, 2, 0.0001, 100).Solve(start, steps, ref angles);
                    // If the search does not converge, the receptor is turned to (0, 0) and the
                    // flux is still found for it, but the method returns false.
                    if (converged)
                        Target.SetRotation(angles[0], angles[1]);
                    else
                        Target.SetRotation(0.0, 0.0);
                    // Recomputed after the rotation, so the stored flux belongs to the orientation
                    // left on the receptor.
                    mHeatFlux = CalculateHeatFlux(ref Target, ref Shields);
                }
            }
            catch (Exception)
            {
                // Any failure leaves the flux UNKNOWN.
                mHeatFlux = Constants.Defines.UNKNOWN;
                return false;
            }
            return converged;
        }

        /// <summary>
        /// Exit velocity first, then the flame shape from the flame length calculator, or the
        /// base multi-point shape when there is none.
        /// </summary>
        public override bool PreCalculate()
        {
            try
            {
                if (!ValidateData())
                    throw new InvalidOperationException("Incomplete Data");
                // Fills the exit velocity results through ref before the shape vectors and flame
                // length are built.
                mExitVelocityCalc.Calculate(ref mVel, ref mUj, ref mMj, ref mDs, ref mRhoj);
                CreateShapeVectors(mFlameElements);
                if (FlameLengthCalculator != null)
                {
                    // The calculator is given this object, and the flame length is read back from
                    // it afterwards.
                    FlameLengthCalculator.Calculate(this);
                    mFlameLength = FlameLengthCalculator.FlameLength;
                }
                else if (!CalcFlameShape())
                {
                    throw new InvalidOperationException("Flame shape failed");
                }
            }
            catch (Exception)
            {
                mHeatFlux = Constants.Defines.UNKNOWN;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sum over the elements of tau_air * tau_shield * F * Q / n * G / d^2 * cos(incidence),
        /// G from ElementFactor, d the distance from the element mid point to the receptor.
        /// </summary>
        protected override double CalculateHeatFlux(ref Receptor3D Target, ref Shield3DCollection Shields)
        {
            double flux = 0.0;
            try
            {
                double frc = FractionHeatRadiatedCalculator.Calculate();
                // A zero or UNKNOWN flame length leaves the flux at 0.
                if (!generics.IsZero(mFlameLength) && !generics.IsUnknown(mFlameLength))
                {
                    double rel = RadiationHelper.HeatRelease(mMassFlow[0], mHeatingValue[0], mMassFlow[1], mHeatingValue[1]);
                    // Element i runs from shape point i to i+1, so mShapeVector must hold at least
                    // n+1 points.
                    int n = mMidPointVector.Length;
                    for (int i = 0; i < n; i++)
                    {
                        fsePoint mid = mMidPointVector[i];
                        double d = mid.Distance(Target.Location);
                        double cosInc = System.Math.Cos(Target.AngleBetweenNormalAndPoint(mid));
                        double tau = TransmissivityCalculator.Calculate(d) * Shields.Transmissivity(mFlameTemperature, Target.Location, mid);
                        double g = ElementFactor(mShapeVector[i], mShapeVector[i + 1], mid, Target.Location);
                        // Point method example: n = 10, Q = 100 MW, F = 0.2, tau = 1, d = 50 m and
                        // cos = 1 give 100e6*0.2/10/(4 pi)/2500 = 63.7 W/m2 per element, or 637
                        // W/m2 in all.
                        flux += tau * frc * rel / n * g / (d * d) * cosInc;
                    }
                }
            }
            catch (Exception ex)
            {
                // The flux is zeroed and the error is rethrown with the class name, so callers do
                // not keep a partial sum.
                mHeatFlux = 0;
                throw new fsexFlaresimException(string.Format("Exception calculating heat flux in {0} method", GetType().Name), ex);
            }
            mHeatFlux = flux;
            return flux;
        }

        /// <summary>
        /// Intensity per unit power in the direction of the receptor: 1/(4 pi) for an isotropic
        /// point.
        /// </summary>
        protected virtual double ElementFactor(fsePoint Start, fsePoint End, fsePoint Mid, fsePoint Target)
        {
            return 1.0 / (4.0 * System.Math.PI);
        }

        /// <summary>
        /// Lambertian cylindrical element: intensity sin(phi) / pi^2 per unit power, phi being the
        /// angle between the element axis and the line to the receptor (integrates to 1 over the
        /// sphere). A zero-length element is taken as a point.
        /// </summary>
        protected static double DiffuseFactor(fsePoint Start, fsePoint End, fsePoint Mid, fsePoint Target)
        {
            fseVector axis = End.Vector - Start.Vector;
            // A zero-length axis has no direction, so the element is treated as an isotropic
            // point.
            if (generics.IsZero(axis.Magnitude()))
                return 1.0 / (4.0 * System.Math.PI);
            double phi = fseVector.Angle(axis, Target.Vector - Mid.Vector);
            // Broadside (phi = 90 degrees) gives 1/pi^2 = 0.101, against 0.0796 for a point. Along
            // the axis it gives 0.
            return System.Math.Sin(phi) / (System.Math.PI * System.Math.PI);
        }
    }

    /// <summary>
    /// "Diffuse" method: each flame element radiates as a diffuse (Lambertian) cylinder surface.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("4CC6DA10-B786-4674-B0F1-5635D652EBFE")]
    public class IdsRadiation : IpsRadiation
    {
        public IdsRadiation()
        {
        }

        public IdsRadiation(double X, double Y, double Z, double Angle1, double Angle2) : base(X, Y, Z, Angle1, Angle2)
        {
        }

        protected override double ElementFactor(fsePoint Start, fsePoint End, fsePoint Mid, fsePoint Target)
        {
            return DiffuseFactor(Start, End, Mid, Target);
        }
    }

    /// <summary>
    /// "Mixed" method: half of each element's radiation is emitted as a point, half as a diffuse
    /// cylinder surface.
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("40D878C0-F81A-4539-BD7E-0454926CFE7E")]
    public class ImsRadiation : IpsRadiation
    {
        public ImsRadiation()
        {
        }

        public ImsRadiation(double X, double Y, double Z, double Angle1, double Angle2) : base(X, Y, Z, Angle1, Angle2)
        {
        }

        protected override double ElementFactor(fsePoint Start, fsePoint End, fsePoint Mid, fsePoint Target)
        {
            // Broadside this gives 0.5*(0.0796 + 0.1013) = 0.0905.
            return 0.5 * (base.ElementFactor(Start, End, Mid, Target) + DiffuseFactor(Start, End, Mid, Target));
        }
    }
}
