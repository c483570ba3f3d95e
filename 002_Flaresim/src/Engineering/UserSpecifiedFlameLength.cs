/*
 * Computes a flame length from a user power law on heat release, then traces the flame path from
 * the tip and writes it into the radiation object's shape and midpoint vectors. The path is built
 * as 51 points at equal arc-length spacing, each step pointing along the local jet velocity plus
 * wind and buoyancy, with the jet slowing toward an end length. Shape points are then interpolated
 * along that path at equal fractions of the flame length, and each midpoint is placed between a
 * pair of consecutive shape points. Failures come back as a false return, not an exception.
 */
namespace Flaresim.Engineering
{
    using Flaresim.ErrorHandling;
    using System;

    /// <summary>
    /// This class implements a user-specified flame length.
    /// </summary>
    public class UserSpecifiedFlameLength : BaseFlameLength, IUserSpecifiedFlameLength
    {
        /// <summary>
        /// Multiplier and power of the length law; Calculate rejects UNKNOWN in either, so both
        /// must be set first.
        /// </summary>
        protected double mUserMultiplier;
        protected double mUserPower;
        /// <summary>
        /// When true, the jet decay length is the larger of the user length and the radiation
        /// object's API length.
        /// </summary>
        protected bool mCalcUsingAPI;

        public UserSpecifiedFlameLength()
        {
            mUserMultiplier = Constants.Defines.UNKNOWN;
            mUserPower = Constants.Defines.UNKNOWN;
            mCalcUsingAPI = false;
        }

        public double UserMultiplier
        {
            get { return mUserMultiplier; }
            set { mUserMultiplier = value; }
        }

        public double UserPower
        {
            get { return mUserPower; }
            set { mUserPower = value; }
        }

        public bool CalcUsingAPI
        {
            get { return mCalcUsingAPI; }
            set { mCalcUsingAPI = value; }
        }

        public override bool Calculate(IRadiation RadObj)
        {
            IBaseMultiPointRadiation rad = null;
            double cosWind = Constants.Defines.UNKNOWN;
            double cosBuoy = Constants.Defines.UNKNOWN;
            double cosAngle = Constants.Defines.UNKNOWN;
            double sinWind = Constants.Defines.UNKNOWN;
            double sinBuoy = Constants.Defines.UNKNOWN;
            double sinAngle = Constants.Defines.UNKNOWN;

            double[] axisX = new double[3];
            double jetX = Constants.Defines.UNKNOWN;
            double[] axisY = new double[3];
            double jetY = Constants.Defines.UNKNOWN;
            double[] axisZ = new double[3];
            double jetZ = Constants.Defines.UNKNOWN;
            int fNCells = 0;
            double[] lft50 = null;
            int pI50 = 0;
            double deltaL = Constants.Defines.UNKNOWN;
            double incrL = Constants.Defines.UNKNOWN;
            fsePoint[] pnts50 = null;
            double heatRel = Constants.Defines.UNKNOWN;
            bool bLenOk = true;

            double qc1 = Constants.Defines.UNKNOWN;
            double dCorr = Constants.Defines.UNKNOWN;
            double distRad = Constants.Defines.UNKNOWN;
            double vJet = Constants.Defines.UNKNOWN;
            double dJet = Constants.Defines.UNKNOWN;
            double[] vJet50 = new double[3];
            double percLen = Constants.Defines.UNKNOWN;
            double fL = Constants.Defines.UNKNOWN;
            double windSpeed = Constants.Defines.UNKNOWN;
            double flameBuoyancy = Constants.Defines.UNKNOWN;

            try
            {
                if (RadObj == null)
                    throw new fsexFlaresimException("User Specified Flame Length: Null radiation object");

                if (!(RadObj is IBaseMultiPointRadiation))
                    throw new fsexFlaresimException("User Specified Flame Length: Wrong type of radiation object");

                rad = (IBaseMultiPointRadiation)RadObj;
                if (rad.ShapeVector is null || rad.MidPointVector is null)
                {
                    throw new fsexFlaresimException("User Specified Flame Length: Null flame shape vectors");
                }
                if (generics.IsUnknown(mUserPower) || generics.IsUnknown(mUserMultiplier))
                {
                    throw new fsexFlaresimException("User Specified Flame Length: Missing data");
                }

                // Calculate the services flame length, heat release and carry out initial tests.
                heatRel = RadiationHelper.HeatRelease(rad.MassFlow[0], rad.HeatingValue[0]);
                mHeatRelease = heatRel;
                // Length law L = multiplier × Q^power; e.g. multiplier 2, power 0.5 and heat
                // release 100 give L = 20. mFlameLength is set here even if a later check fails.
                mFlameLength = mUserMultiplier * Math.Pow(heatRel, mUserPower);

                // Get trigonometric quantities.
                dCorr = Math.PI / 2.0 - rad.TipOrientation;
                // Tip angle sets the horizontal direction of the jet; distRad is later reused as
                // the running arc length.
                distRad = rad.TipAngle;
                windSpeed = rad.WindSpeed;
                flameBuoyancy = rad.FlameBuoyancy;

                // Turns the wind angle by pi; e.g. 0.5 pi becomes 1.5 pi, and exactly pi becomes 2
                // pi.
                qc1 = rad.WindAngle > Math.PI
                ? rad.WindAngle - Math.PI
                : rad.WindAngle + Math.PI;
                cosWind = Math.Cos(qc1);
                sinWind = Math.Sin(qc1);
                // Tilt from vertical: a vertical tip with orientation pi/2 gives dCorr 0, so
                // sinBuoy is 0 and the jet pushes only along Z.
                cosBuoy = Math.Cos(dCorr);
                sinBuoy = Math.Sin(dCorr);
                cosAngle = Math.Cos(distRad);
                sinAngle = Math.Sin(distRad);

                // Calculate flame vectors.
                if (generics.IsUnknown(rad.ExitVelocityCalculator.JetVelocity) ||
                    generics.IsUnknown(rad.ExitVelocityCalculator.SourceDiameter))
                {
                    throw new fsexFlaresimException("User Specified Flame Length: Unknown exit velocity or diameter");
                }
                vJet = rad.ExitVelocityCalculator.JetVelocity;
                dJet = rad.ExitVelocityCalculator.SourceDiameter;
                // A positive jet velocity traces the path; otherwise every shape point is placed
                // on the flame start.
                if (vJet > 0.0)
                {
                    // The trace uses 50 equal steps of arc length, so lft50[k] ends up as k ×
                    // deltaL; e.g. L = 20 gives steps of 0.4.
                    deltaL = mFlameLength / 50.0;
                    lft50 = new double[51];
                    pnts50 = new fsePoint[51];
                    for (fNCells = 0; fNCells <= 50; fNCells++)
                    {
                        pnts50[fNCells] = new fsePoint();
                    }
                    vJet50[0] = vJet;
                    distRad = 0;
                    // Starting direction: jet velocity split by tilt and tip angle, plus the wind
                    // vector horizontally and the flame buoyancy vertically.
                    axisX[0] = vJet50[0] * sinBuoy * cosAngle + windSpeed * cosWind;
                    axisY[0] = vJet50[0] * sinBuoy * sinAngle + windSpeed * sinWind;
                    axisZ[0] = vJet50[0] * cosBuoy + flameBuoyancy;
                    lft50[0] = distRad;
                    pnts50[0].MoveTo(rad.TipLocation.X, rad.TipLocation.Y, rad.TipLocation.Z);

                    double fApiLength = Constants.Defines.UNKNOWN;
                    // End length for the jet decay: the user length, or with CalcUsingAPI the
                    // larger of the user and API lengths.
                    if (!mCalcUsingAPI)
                    {
                        fApiLength = mFlameLength;
                    }
                    else if (mFlameLength > rad.FlameLengthApi)
                    {
                        fApiLength = mFlameLength;
                    }
                    else
                    {
                        fApiLength = rad.FlameLengthApi;
                    }

                    for (fNCells = 1; fNCells <= 50; fNCells++)
                    {
                        pI50 = fNCells - 1;
                        distRad = distRad + deltaL;
                        lft50[fNCells] = distRad;
                        // WellTest tips decay as vJet × (1 - (s/Lend)^0.8); others as 5 × diameter
                        // × vJet × (1/s - 1/Lend). Both reach zero at s = Lend, so when Lend
                        // equals the flame length the last step ends with zero jet velocity.
                        if (rad.TipType == "WellTest")
                        {
                            vJet50[1] = vJet * (1.0 - Math.Pow(distRad / fApiLength, 0.8));
                        }
                        else
                        {
                            percLen = 1.0 / distRad - 1.0 / fApiLength;
                            vJet50[1] = 5.0 * dJet * vJet * percLen;
                        }
                        axisX[1] = vJet50[1] * sinBuoy * cosAngle + windSpeed * cosWind;
                        axisY[1] = vJet50[1] * sinBuoy * sinAngle + windSpeed * sinWind;
                        axisZ[1] = vJet50[1] * cosBuoy + flameBuoyancy;
                        // Each step's direction is the average of the direction vectors at its
                        // start and end.
                        axisX[2] = 0.5 * (axisX[0] + axisX[1]);
                        axisY[2] = 0.5 * (axisY[0] + axisY[1]);
                        axisZ[2] = 0.5 * (axisZ[0] + axisZ[1]);
                        vJet50[2] = 0.5 * (vJet50[0] + vJet50[1]);
                        fL = deltaL / vJet50[2];
                        jetX = fL * axisX[2];
                        jetY = fL * axisY[2];
                        jetZ = fL * axisZ[2];
                        // Rescales the step to exactly deltaL long; the size of fL cancels here
                        // and only its sign remains, which keeps the path at equal arc length for
                        // the interpolation below.
                        percLen = deltaL * deltaL / (jetX * jetX + jetY * jetY + jetZ * jetZ);
                        incrL = Math.Sqrt(percLen);
                        jetX = jetX * incrL;
                        jetY = jetY * incrL;
                        jetZ = jetZ * incrL;
                        pnts50[fNCells].MoveTo(
                            pnts50[pI50].X + jetX,
                            pnts50[pI50].Y + jetY,
                            pnts50[pI50].Z + jetZ);
                        // End-of-step values become the start of the next step.
                        vJet50[0] = vJet50[1];
                        axisX[0] = axisX[1];
                        axisY[0] = axisY[1];
                        axisZ[0] = axisZ[1];
                    }
                    rad.ShapeVector[0].MoveTo(pnts50[0].X, pnts50[0].Y, pnts50[0].Z);
                    // Shape points sit at multiples of the flame length divided by the number of
                    // midpoints; e.g. L = 20 and 5 midpoints give arc lengths 4, 8, 12 and so on.
                    deltaL = mFlameLength / rad.MidPointVector.Length;
                    fL = deltaL;
                    for (fNCells = 1; fNCells <= rad.FlameElements; fNCells++)
                    {
                        InterpolateFlameCoordinate(ref rad.ShapeVector[fNCells], fL, lft50, pnts50);
                        fL = fL + deltaL;
                    }
                }
                else
                {
                    for (fNCells = 0; fNCells <= rad.FlameElements; fNCells++)
                    {
                        rad.ShapeVector[fNCells].MoveTo(rad.FlameStart.X, rad.FlameStart.Y, rad.FlameStart.Z);
                    }
                }
                // Each midpoint sits MidPosition of the way from shape point k to k + 1; a
                // MidPosition of 0.5 puts it halfway.
                for (fNCells = 0; fNCells < rad.FlameElements; fNCells++)
                {
                    rad.MidPointVector[fNCells].MoveTo(
                        rad.MidPosition * rad.ShapeVector[fNCells + 1].X
                        + (1.0 - rad.MidPosition) * rad.ShapeVector[fNCells].X,
                        rad.MidPosition * rad.ShapeVector[fNCells + 1].Y
                        + (1.0 - rad.MidPosition) * rad.ShapeVector[fNCells].Y,
                        rad.MidPosition * rad.ShapeVector[fNCells + 1].Z
                        + (1.0 - rad.MidPosition) * rad.ShapeVector[fNCells].Z);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including the validation throws above, becomes a false result.
                bLenOk = false;
            }
            return bLenOk;
        }

        /// <summary>
        /// Linear interpolation along the traced path by arc length; pnt is moved in place.
        /// </summary>
        void InterpolateFlameCoordinate(ref fsePoint pnt, double le, double[] lft, fsePoint[] pnts50)
        {
            double yInt = Constants.Defines.UNKNOWN;
            double slope = Constants.Defines.UNKNOWN;
            int pI50 = 0;
            int fNCells = 0;

            double xa = Constants.Defines.UNKNOWN;
            double xb = Constants.Defines.UNKNOWN;
            double x = Constants.Defines.UNKNOWN;
            double y = Constants.Defines.UNKNOWN;
            double z = Constants.Defines.UNKNOWN;
            double ya = Constants.Defines.UNKNOWN;
            double yb = Constants.Defines.UNKNOWN;

            for (pI50 = 1; pI50 <= 50; pI50++)
            {
                fNCells = pI50 - 1;
                // Uses the first segment whose end length reaches le, or else the last segment,
                // which extrapolates past the final point for a longer le; e.g. le = 2.5 × deltaL
                // falls halfway between points 2 and 3.
                if ((lft[pI50] >= le) || pI50 == 50)
                {
                    xa = lft[fNCells];
                    xb = lft[pI50];
                    ya = pnts50[fNCells].X;
                    yb = pnts50[pI50].X;
                    // Each coordinate is fitted as a straight line in arc length through the two
                    // segment end points and evaluated at le.
                    slope = (yb - ya) / (xb - xa);
                    yInt = yb - slope * xb;
                    x = slope * le + yInt;
                    ya = pnts50[fNCells].Y;
                    yb = pnts50[pI50].Y;
                    slope = (yb - ya) / (xb - xa);
                    yInt = yb - slope * xb;
                    y = slope * le + yInt;
                    ya = pnts50[fNCells].Z;
                    yb = pnts50[pI50].Z;
                    slope = (yb - ya) / (xb - xa);
                    yInt = yb - slope * xb;
                    z = slope * le + yInt;
                    pnt.MoveTo(x, y, z);
                    return;
                }
            }
        }
    }
}
