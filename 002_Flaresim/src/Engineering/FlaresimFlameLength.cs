/*
 * Computes a flame's length and centerline shape and writes shape and surface-emission points into
 * a multi-point radiation object. Calculate validates the object, derives heat release and a
 * length-factored flame length, then steps through 50 equal-length elements. Each element is
 * steered by the averaged jet, wind and buoyancy velocity. Unlike FlaresimAPIFlameLength, it takes
 * the vertical buoyancy term from the object's FlameBuoyancy, and it neither reads nor keeps a
 * Mach number. InterpolateFlameCoordinate samples the 51-point track at even distances to fill
 * ShapeVector, and each MidPointVector entry is blended from its neighbouring shape points.
 */
using System;

namespace Flaresim.Engineering
{
    /// <summary>
    /// Flameshape calculator using Flaresim methodology.
    /// </summary>
    public class FlaresimFlameLength : BaseFlameLength, IFlaresimFlameLength
    {
        //constructor
        public FlaresimFlameLength() : base()
        {
        }

        #region methods

        //methods
        public override bool Calculate(IRadiation RadObj)
        {
            //get key data from RadObj
            IBaseMultiPointRadiation mMPRad = null;
            double mFcosB = Constants.Defines.UNKNOWN;
            double mFcosTO = Constants.Defines.UNKNOWN;
            double mFcosTA = Constants.Defines.UNKNOWN;
            double mFsinB = Constants.Defines.UNKNOWN;

            double mFsinTO = Constants.Defines.UNKNOWN;
            double[] velX = new double[3];
            double mFsinTA = Constants.Defines.UNKNOWN;
            double[] velY = new double[3];
            double[] velZ = new double[3];

            int i = 0;
            double[] mLFtracker = null;
            double mLF = Constants.Defines.UNKNOWN;
            double tipOrient = Constants.Defines.UNKNOWN;
            double mHRelease = Constants.Defines.UNKNOWN;
            bool calcOk = true;
            double mRho = Constants.Defines.UNKNOWN;
            double rotWind = Constants.Defines.UNKNOWN;
            double rotStack = Constants.Defines.UNKNOWN;
            fsePoint[] ptCoord = null;
            double wA = Constants.Defines.UNKNOWN;
            double[] vel = new double[3];
            double targetV = Constants.Defines.UNKNOWN;
            double targetD = Constants.Defines.UNKNOWN;

            // A null object, a missing multi-point interface or null shape vectors throw into the
            // catch below before any field is written.
            try
            {
                //check main object
                if (RadObj == null)
                {
                    throw new ErrorHandling.fsexFlaresimException("Flaresim Flame Length: Null radiation object");
                }
                if (!(RadObj is IBaseMultiPointRadiation))
                {
                    throw new ErrorHandling.fsexFlaresimException("Flaresim Flame Length: Wrong type of radiation object");
                }
                mMPRad = (IBaseMultiPointRadiation)RadObj;
                if (mMPRad.ShapeVector == null || mMPRad.MidPointVector == null)
                {
                    throw new ErrorHandling.fsexFlaresimException("Flaresim Flame Length: Null flame shape vectors");
                }

                //heat release
                if (mMPRad.TipType != "Combined HP/LP")
                {
                    // Any tip type other than "Combined HP/LP" uses only the first mass flow and
                    // heating value.
                    mHRelease = RadiationHelper.HeatRelease(mMPRad.MassFlow[0], mMPRad.HeatingValue[0]);
                }
                else
                {
                    mHRelease = RadiationHelper.HeatRelease(mMPRad.MassFlow[0], mMPRad.HeatingValue[0], mMPRad.MassFlow[1], mMPRad.HeatingValue[1]);
                }
                mHeatRelease = mHRelease;

                // Calculate flame length.
                mFlameLength = RadiationHelper.MultiPointFlameLength(mHRelease, mMPRad.TipType, mMPRad.Burners);
                // This scaled value sets both the 50-step track length and the ShapeVector
                // spacing.
                mFlameLength = mFlameLength * mMPRad.LengthFactor;

                //compute components of wind and stack exit velocity
                double cosRot = System.Math.PI / 2D - mMPRad.TipOrientation;
                // The jet's vertical share is cos(PI/2 - TipOrientation), so an orientation of
                // PI/2 points straight up; TipAngle splits the remaining horizontal share between
                // x and y.
                tipOrient = mMPRad.TipAngle;

                if (mMPRad.WindAngle > System.Math.PI)
                {
                    // The wind vector is reversed by half a turn, e.g. an angle of PI/2 becomes
                    // 3PI/2.
                    rotWind = mMPRad.WindAngle - System.Math.PI;
                }
                else
                {
                    rotWind = mMPRad.WindAngle + System.Math.PI;
                }

                mFcosB = System.Math.Cos(rotWind);
                mFsinB = System.Math.Sin(rotWind);
                mFcosTO = System.Math.Cos(cosRot);
                mFsinTO = System.Math.Sin(cosRot);
                mFcosTA = System.Math.Cos(tipOrient);
                mFsinTA = System.Math.Sin(tipOrient);

                //Flame shape computation; using stack exit velocity
                if (generics.IsUnknown(mMPRad.ExitVelocityCalculator.JetVelocity) || generics.IsUnknown(mMPRad.ExitVelocityCalculator.SourceDiameter))
                {
                    // Only velocity and diameter are required here, because buoyancy comes
                    // ready-made from FlameBuoyancy.
                    throw new ErrorHandling.fsexFlaresimException("Flaresim Flame Length: Unknown exit velocity or diameter");
                }
                targetV = mMPRad.ExitVelocityCalculator.JetVelocity;
                targetD = mMPRad.ExitVelocityCalculator.SourceDiameter;
                if (targetV > 0D)
                {
                    // Example: a flame length of 60 gives 50 steps of 1.2, tracked as 0, 1.2, ...,
                    // 60.
                    mLF = mFlameLength / 50D;
                    mLFtracker = new double[51];
                    ptCoord = new fsePoint[51];
                    for (i = 0; i <= 50; i++)
                    {
                        ptCoord[i] = new fsePoint();
                    }
                    vel[0] = targetV;

                    //use Flaresim API method
                    mLFtracker[0] = 0D;
                    // The initial station combines the jet speed along the tip direction with
                    // horizontal wind and vertical FlameBuoyancy.
                    velX[0] = vel[0] * mFsinTO * mFcosTA + mMPRad.WindSpeed * mFcosB;
                    velY[0] = vel[0] * mFsinTO * mFsinTA + mMPRad.WindSpeed * mFsinB;
                    velZ[0] = vel[0] * mFcosTO + mMPRad.FlameBuoyancy;

                    ptCoord[0].MoveTo(mMPRad.TipLocation.X, mMPRad.TipLocation.Y, mMPRad.TipLocation.Z);

                    //axial
                    for (i = 1; i <= 50; i++)
                    {
                        //update distance of current point from start
                        mLFtracker[i] = mLFtracker[i - 1] + mLF;

                        //compute velocity based on Flaresim codes (Large or WellTest)
                        if (mMPRad.TipType == "WellTest")
                        {
                            // Gives targetV at the tip and 0 at the flame length, about 0.43 ×
                            // targetV at the halfway point.
                            vel[1] = targetV * (1D - System.Math.Pow(mLFtracker[i] / mFlameLength, 0.8D));
                        }
                        else //use API viscous model
                        {
                            // Zero where the distance equals FlameLengthApi and negative past it.
                            wA = 1D / mLFtracker[i] - 1D / mMPRad.FlameLengthApi;
                            vel[1] = 5D * targetD * targetV * wA;
                        }


                        velX[1] = vel[1] * mFsinTO * mFcosTA + mMPRad.WindSpeed * mFcosB;
                        velY[1] = vel[1] * mFsinTO * mFsinTA + mMPRad.WindSpeed * mFsinB;
                        velZ[1] = vel[1] * mFcosTO + mMPRad.FlameBuoyancy;

                        // average values over the element.
                        velX[2] = 0.5D * (velX[0] + velX[1]);
                        velY[2] = 0.5D * (velY[0] + velY[1]);
                        velZ[2] = 0.5D * (velZ[0] + velZ[1]);
                        vel[2] = 0.5D * (vel[0] + vel[1]);

                        //compute Flaresim flame shape
                        mRho = mLF / System.Math.Abs(vel[2]);
                        double f = mRho * velX[2];
                        double g = mRho * velY[2];
                        double h = mRho * velZ[2];
                        //Since center line length is mLF(element length), ratio velocityN(u) is linearized 
                        wA = mLF * mLF / (f * f + g * g + h * h);
                        // Scales (f, g, h) to exactly mLF long, so mRho cancels out; averaged
                        // components (0, 6, 8) with mLF 5 become (0, 3, 4).
                        rotStack = System.Math.Sqrt(wA);
                        f = f * rotStack;
                        g = g * rotStack;
                        h = h * rotStack;
                        // Add length element to previous center line point.
                        ptCoord[i].MoveTo(ptCoord[i - 1].X + f, ptCoord[i - 1].Y + g, ptCoord[i - 1].Z + h);

                        // Shifts end values to the start slots so the next element averages its
                        // own endpoints.
                        vel[0] = vel[1];
                        velX[0] = velX[1];
                        velY[0] = velY[1];
                        velZ[0] = velZ[1];
                    }//next i

                    // Shape point 0 is the tip location; later points come from interpolation
                    // along the track.
                    mMPRad.ShapeVector[0].MoveTo(ptCoord[0].X, ptCoord[0].Y, ptCoord[0].Z);

                    //compute vectors on flame axis based on add-in length
                    mLF = mFlameLength / mMPRad.MidPointVector.Length;
                    // When MidPointVector holds FlameElements entries, the last shape point lands
                    // at the full flame length, e.g. 60 over 6 elements puts points at 10, 20,
                    // ..., 60.
                    wA = mLF;
                    for (i = 1; i <= mMPRad.FlameElements; i++)
                    {
                        InterpolateFlameCoordinate(ref mMPRad.ShapeVector[i], wA, mLFtracker, ptCoord);
                        wA += mLF;
                    }//next i
                }
                else    //TargetV is 0 = Target are is 0, stack probably not on so no flame
                {
                    for (i = 0; i <= mMPRad.FlameElements; i++)
                    {
                        // A non-positive exit velocity places every shape point, and therefore
                        // every midpoint, on FlameStart.
                        mMPRad.ShapeVector[i].MoveTo(mMPRad.FlameStart.X, mMPRad.FlameStart.Y, mMPRad.FlameStart.Z);
                    }//nexti
                }

                //calculate point for surface emission
                for (i = 0; i < mMPRad.FlameElements; i++)
                {
                    // Blends shape points i and i + 1 by MidPosition; 0.25 puts the emission point
                    // a quarter of the way along the segment.
                    mMPRad.MidPointVector[i].MoveTo(mMPRad.MidPosition * mMPRad.ShapeVector[i + 1].X + (1D - mMPRad.MidPosition) * mMPRad.ShapeVector[i].X, mMPRad.MidPosition * mMPRad.ShapeVector[i + 1].Y + (1D - mMPRad.MidPosition) * mMPRad.ShapeVector[i].Y, mMPRad.MidPosition * mMPRad.ShapeVector[i + 1].Z + (1D - mMPRad.MidPosition) * mMPRad.ShapeVector[i].Z);
                }//nexti

            }
            catch (Exception)
            {
                // Any exception yields false; mHeatRelease, mFlameLength and any shape points
                // already moved keep the values written before the failure.
                calcOk = false;
            }
            return calcOk;
        }

        /// <summary>
        /// Finds the first track segment whose far station reaches le and linearly interpolates x,
        /// y and z at le, extending the last segment when le lies beyond it. Example: Z of 4 and 6
        /// at distances 2 and 4 gives slope 1 and intercept 2, so le = 3 gives Z = 5.
        /// </summary>
        private void InterpolateFlameCoordinate(ref fsePoint pnt, double le, double[] lft, fsePoint[] pnts50)
        {
            double ic = Constants.Defines.UNKNOWN;
            double sl = Constants.Defines.UNKNOWN;
            int i = 0;
            int j = 0;
            double le1 = Constants.Defines.UNKNOWN;
            double ax = Constants.Defines.UNKNOWN;
            double mpX = Constants.Defines.UNKNOWN;
            double mpY = Constants.Defines.UNKNOWN;
            double mpZ = Constants.Defines.UNKNOWN;

            for (i = 1; i <= 50; i++)
            {
                j = i - 1;
                // Falling through to i == 50 guarantees pnt is moved even when le passes the final
                // tracked distance.
                if (lft[i] >= le || i == 50)
                {
                    le1 = lft[j];
                    ax = lft[i];
                    mpX = pnts50[j].X;
                    double cX = pnts50[i].X;
                    // All segments share the same step length, so this divisor is constant along
                    // the track.
                    sl = (cX - mpX) / (ax - le1);
                    ic = cX - sl * ax;
                    mpX = sl * le + ic;
                    mpY = pnts50[j].Y;
                    double cY = pnts50[i].Y;
                    sl = (cY - mpY) / (ax - le1);
                    ic = cY - sl * ax;
                    mpY = sl * le + ic;
                    mpZ = pnts50[j].Z;
                    double cZ = pnts50[i].Z;
                    sl = (cZ - mpZ) / (ax - le1);
                    ic = cZ - sl * ax;
                    mpZ = sl * le + ic;
                    pnt.MoveTo(mpX, mpY, mpZ);
                    return;
                }//end if
            }//next i
        }

        #endregion
    }
}
