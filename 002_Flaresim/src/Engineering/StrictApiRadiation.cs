namespace Flaresim.Engineering
{
    using Flaresim.ErrorHandling;
    using Flaresim.Math;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Single-point radiation model: the whole flame radiates from one midpoint of a straight,
    /// wind-deflected flame.
    /// </summary>
    [Guid("0F3184BE-6DEE-4d1e-BB74-C7753DE381C7"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(false)]
    public class StrictApiRadiation : Radiation, IStrictApiRadiation
    {
        private fsePoint[] mMidPointVector;
        private fsePoint[] mShapeVector;
        private double mHeatRelease = Constants.Defines.UNKNOWN;

        public StrictApiRadiation()
        {
        }

        public StrictApiRadiation(double X, double Y, double Z, double Angle1, double Angle2)
            : base(X, Y, Z, Angle1, Angle2)
        {
        }

        /// <summary>
        /// For a receptor set to Max orientation, its two angles are searched to find the heat flux
        /// peak; otherwise the flux is for the receptor as it stands.
        /// </summary>
        public override bool Calculate(ref Receptor3D Target, ref Shield3DCollection Shields)
        {
            // The search starts at 45 and 45 with step 5 in each angle.
            double[] vector = new double[] { 45, 45 };
            double[] e = new double[] { 5, 5 };
            double[] result = new double[] { Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN };
            bool foundResult = false;

            try
            {
                if (Target.PlaneOrientation != Receptor3D.Orientation.Max)
                {
                    mHeatFlux = CalculateHeatFlux(ref Target, ref Shields);
                    foundResult = true;
                }
                else
                {
                    mShields = Shields;
                    mTarget = Target;
                    Flaresim.Math.MultiVariableFunction f = HeatFluxFromPlaneFunction;

                    // Optimize euler angles, i.e. find angles that maximize the flux on the location
                    foundResult = new Minimization(f, 2, 0.0001, 100)
                        .Solve(vector, e, ref result);
                    // The function returns negative flux so minimising it maximises flux, hence
                    // the sign change.
                    mHeatFlux = -f.Invoke(result, 2);
                    if (foundResult)
                    {
                        Target.SetRotation(result[0], result[1]);
                        mHeatFlux = CalculateHeatFlux(ref Target, ref Shields);
                    }
                    else
                    {
                        // When the search fails the receptor is reset to zero rotation and the
                        // method returns false even though a flux is stored.
                        Target.SetRotation(0, 0);
                        mHeatFlux = CalculateHeatFlux(ref Target, ref Shields);
                    }
                }
            }
            catch (Exception ex)
            {
                mHeatFlux = Constants.Defines.UNKNOWN;

                return false;
            }

            return foundResult;
        }

        public override bool ClearResults()
        {
            try
            {
                return base.ClearResults();
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public override bool PreCalculate()
        {
            try
            {
                double a = Constants.Defines.UNKNOWN;
                double b = Constants.Defines.UNKNOWN;
                double c = Constants.Defines.UNKNOWN;
                double d = Constants.Defines.UNKNOWN;
                double e = Constants.Defines.UNKNOWN;
                double f = Constants.Defines.UNKNOWN;
                double g = Constants.Defines.UNKNOWN;
                double h = Constants.Defines.UNKNOWN;
                double i = Constants.Defines.UNKNOWN;
                double j = Constants.Defines.UNKNOWN;
                double l = Constants.Defines.UNKNOWN;
                double m = Constants.Defines.UNKNOWN;
                double n = Constants.Defines.UNKNOWN;

                // Only tips within 1E-8 radians of vertical are accepted.
                if (Math.Abs(mTipOrientation - Math.PI / 2) > 1E-8)
                {
                    throw new fsexFlaresimException($"Strict API method not applicable to non-vertical tips");
                }

                // Calculate the flame length.
                mHeatRelease = RadiationHelper.HeatRelease(mMassFlow[0], mHeatingValue[0]);
                e = 0.00331 * Math.Pow(mHeatRelease, 0.4776);
                mFlameLength = e;

                // Calculate where the flame is after the deflection by the wind has been accounted for.
                // First determine the velocity of the jet exit, then determine the wind ration,
                // this is the ration of the wind speed and the jet exit velocity.
                mExitVelocityCalc.Calculate(ref i, ref h, ref f, ref d, ref c);
                j = mWindSpeed / h;
                // Wind ratio is capped at 1.2, as in the flame length class.
                if (j > 1.2)
                {
                    j = 1.2;
                }

                // Using the wind ratio, determine the amound of deflection in the x and y directions.
                a = API_X_Deflection(j);
                b = API_Y_Deflection(j);

                // Using the angle the wind is coming from as well as the magnitude of the deflection,
                // calculate the location of where the tip of the flame lies, that is where we would put
                // the receptor in order to calculate the maximum heat flux.
                g = (mWindAngle > Math.PI)
                    ? mWindAngle - Math.PI
                    : mWindAngle + Math.PI;
                // Calculate where the flame is after the deflection by the wind has been accounted for.
                CreateShapeVectors(1);
                mShapeVector[0].MoveTo(mTipLocation.X, mTipLocation.Y, mTipLocation.Z);
                l = mTipLocation.X + a * e * Math.Cos(g);
                m = mTipLocation.Y + a * e * Math.Sin(g);
                n = mTipLocation.Z + b * e;
                mShapeVector[1].MoveTo(l, m, n);
                mMidPointVector[0].MoveTo(
                    0.5 * (mShapeVector[0].X + mShapeVector[1].X),
                    0.5 * (mShapeVector[0].Y + mShapeVector[1].Y),
                    0.5 * (mShapeVector[0].Z + mShapeVector[1].Z));
            }
            catch (Exception ex)
            {
                mHeatFlux = Constants.Defines.UNKNOWN;

                return false;
            }

            return true;
        }

        double API_X_Deflection(double x)
        {
            double x_defl = 0;
            double a0 = 0.0299145670857722;
            double a1 = 0.978685280093314;
            double a2 = -0.0248903659408125;

            if (Math.Abs(x) < 1E-8)
            {
                return 0;
            }

            x_defl = x / (a0 + a1 * x - a2 * Math.Pow(x, 2));

            return x_defl;
        }

        double API_Y_Deflection(double x)
        {
            double y_defl = 0;
            double a0 = 1.0178885355468;
            double a1 = 12.5398681509413;
            double a2 = -6.82828152318091;
            double a3 = 3.89515797658617;

            if (Math.Abs(x) < 1E-8)
            {
                return 1;
            }

            y_defl = 1 / (a0 + a1 * x + a2 * Math.Pow(x, 2) + a3 * Math.Pow(x, 3));

            return y_defl;
        }

        protected override double CalculateHeatFlux(ref Receptor3D Target, ref Shield3DCollection Shields)
        {
            double d = Constants.Defines.UNKNOWN;
            double frc = Constants.Defines.UNKNOWN;
            double constant = Constants.Defines.UNKNOWN;
            double rel = Constants.Defines.UNKNOWN;
            double heatFlux = Constants.Defines.UNKNOWN;
            double trans = Constants.Defines.UNKNOWN;
            double cosAngle = Constants.Defines.UNKNOWN;

            try
            {
                frc = FractionHeatRadiatedCalculator.Calculate();

                // Calculate the heat flux at the target location
                heatFlux = 0;
                // A zero flame length gives zero flux without touching the geometry.
                if (!generics.IsZero(mFlameLength))
                {
                    d = Target.Location.Distance(mMidPointVector[0]);

                    // Calculate the angle between the normal to the surface and the line
                    // which intercepts the flame to the target. It is used later to
                    // calculate the proper heat flux given a plane in space.
                    cosAngle = Math.Cos(Target.AngleBetweenNormalAndPoint(MidPointVector[0]));

                    // Calculate the atmospheric transmission
                    double t1 = TransmissivityCalculator.Calculate(d);

                    // Calculate the shield transmission
                    trans = Shields.Transmissivity(mFlameTemperature, Target.Location, MidPointVector[0]);

                    // Find total transmission by multiplying the two
                    double txx = t1 * trans;

                    // Calculate the heat release combining streams, if necessary.
                    rel = RadiationHelper.HeatRelease(mMassFlow[0], mHeatingValue[0], mMassFlow[1], mHeatingValue[1]);

                    // Estimate the radiant heat flux at the target
                    constant = 1.0 / (4.0 * Math.PI);
                    // Point-source flux: transmission * fraction radiated * heat release / (4 pi
                    // d^2), scaled by the cosine of the angle to the receptor normal.
                    heatFlux = (txx * frc * rel * constant / (d * d)) * cosAngle;
                }
            }
            catch (Exception ex)
            {
                mHeatFlux = 0;

                // Flux is reset to zero before the exception is passed on.
                throw new fsexFlaresimException("Exception calculating heat flux in Strict API method", ex);
            }

            mHeatFlux = heatFlux;

            return heatFlux;
        }

        /// <summary>
        /// Nelements midpoints and Nelements + 1 shape points are created, all set to -32767 until
        /// positioned; on failure both arrays become null.
        /// </summary>
        private void CreateShapeVectors(int Nelements)
        {
            int i = 0;

            try
            {
                // Initialize to most outlandish values.
                mMidPointVector = new fsePoint[Nelements];
                for (i = 0; i < Nelements; i++)
                {
                    mMidPointVector[i] = new fsePoint(Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN);
                }

                mShapeVector = new fsePoint[Nelements + 1];
                for (i = 0; i <= Nelements; i++)
                {
                    mShapeVector[i] = new fsePoint(Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN);
                }
            }
            catch (Exception ex)
            {
                mMidPointVector = null;
                mShapeVector = null;
            }
        }

        public override fsePoint FlameStart
        {
            get { return mShapeVector[0]; }
        }

        public fsePoint[] MidPointVector
        {
            get
            {
                return mMidPointVector;
            }
        }

        /// <summary>
        /// The last shape point is the flame end.
        /// </summary>
        public override fsePoint FlameEnd
        {
            get
            {
                int Nelements = 0;

                Nelements = (mShapeVector.Length);

                return mShapeVector[Nelements - 1];
            }
        }

        public fsePoint[] ShapeVector
        {
            get
            {
                return mShapeVector;
            }
        }
    }
}
