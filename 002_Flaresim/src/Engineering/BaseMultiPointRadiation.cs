/*
 * Builds a flame centreline as a chain of points for radiation methods that treat the flame as
 * several segments. PreCalculate first has the exit velocity calculator fill the jet velocity,
 * diameter and density fields by reference. It then calls the virtual CalcFlameShape, which sizes
 * the point arrays with CreateShapeVectors, traces the jet through wind and buoyancy in 50 equal
 * arc steps and resamples that path into evenly spaced shape points. MidPointVector then holds one
 * point per segment, placed between the segment ends by MidPosition. Subclasses may replace
 * CalcFlameShape but work on the same two arrays.
 */
using System;
using fswConstants = Flaresim.Constants.Defines;
using System.Runtime.InteropServices;

namespace Flaresim.Engineering
{
    using Math = System.Math;

    /// <summary>
    /// Base class for radiation implementation in FLARESIM. Subclasses
    /// that implement mthod that use a multi-pint flame shape should be
    /// subclasses of this class
    /// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("A1DC3EB3-CD8D-42aa-BD5F-32C0FC9DCC8D")]
    public abstract class BaseMultiPointRadiation : Radiation, IBaseMultiPointRadiation
    {
        /// <summary>
        /// One point per flame segment, filled after the shape points; its length equals the
        /// element count passed to CreateShapeVectors.
        /// </summary>
        protected fsePoint[] mMidPointVector;
        /// <summary>
        /// Segment end points from the tip at index 0 to the flame end; one longer than
        /// mMidPointVector whenever both are built by CreateShapeVectors.
        /// </summary>
        protected fsePoint[] mShapeVector;

        /// <summary>
        /// Passed with the tip type to the flame length correlation in CalcFlameShape.
        /// </summary>
        protected int mBurners = 1;

        /// <summary>
        /// Written by reference in PreCalculate from the exit velocity calculator, together with
        /// mVel, mUj, mMj and mRhoj; the base shape uses it to scale the decaying jet speed.
        /// </summary>
        protected double mDs = fswConstants.UNKNOWN;
        protected double mFlameBuoyancy = fswConstants.UNKNOWN;
        /// <summary>
        /// The non-WellTest speed formula uses its reciprocal, so the jet speed falls to zero at
        /// this distance along the traced path.
        /// </summary>
        protected double mFlameLengthApi = fswConstants.UNKNOWN;
        /// <summary>
        /// Weight where 0 puts each midpoint on its segment's inner end and 1 on its outer end; 0.5
        /// gives the true segment midpoint.
        /// </summary>
        protected double mMidPosition = fswConstants.UNKNOWN;
        protected double mMj = fswConstants.UNKNOWN;

        protected double mRhoj = fswConstants.UNKNOWN;

        /// <summary>
        /// Compared as an exact string: "Combined HP/LP" switches heat release to two streams and
        /// "WellTest" switches the jet speed decay law.
        /// </summary>
        protected string mTipType = "Pipe";
        protected double mUj = fswConstants.UNKNOWN;
        protected double mVel = fswConstants.UNKNOWN;

        #region Constructors

        public BaseMultiPointRadiation() : base()
        {
            // Starts at zero rather than UNKNOWN so it adds nothing to the vertical velocity until
            // set.
            mFlameBuoyancy = 0;
        }

        public BaseMultiPointRadiation(double X, double Y, double Z, double Angle1, double Angle2) : base(X, Y, Z, Angle1, Angle2)
        {
            mFlameBuoyancy = 0;
        }

        #endregion Constructors

        #region Properties

        public int Burners
        {
            get { return mBurners; }
            set { mBurners = value; }
        }

        /// <summary>
        /// Forgets the jet speed, so the next PreCalculate must refill it; any exception from the
        /// base reset is reported as false rather than thrown.
        /// </summary>
        public override bool ClearResults()
        {
            try
            {
                this.mUj = fswConstants.UNKNOWN;
                return base.ClearResults();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The getter reports the number of shape points, one more than the element count given to
        /// the setter (setting 10 reads back 11); the setter rebuilds both arrays and drops any
        /// points already computed.
        /// </summary>
        public int Elements
        {
            get
            {
                int n = 0;
                if (mShapeVector != null)
                {
                    n = mShapeVector.Length;
                }
                return n;
            }
            set
            {
                CreateShapeVectors(value);
            }
        }

        public double FlameBuoyancy
        {
            get { return mFlameBuoyancy; }
            set { mFlameBuoyancy = value; }
        }

        /// <summary>
        /// Last shape point; reading this or FlameStart before the shape arrays exist throws, since
        /// there is no null check.
        /// </summary>
        public override fsePoint FlameEnd
        {
            get { int Nelements = 0;
                  Nelements = mShapeVector.Length;
                  return mShapeVector[Nelements - 1];
            }
        }

        public double FlameLengthApi
        {
            get { return mFlameLengthApi; }
            set { mFlameLengthApi = value; }
        }

        public override fsePoint FlameStart
        {
            get { return mShapeVector[0]; }
        }

        public double MidPosition
        {
            get { return mMidPosition; }
            set { mMidPosition = value; }
        }

        #endregion Properties

        #region Inherited Functions

        /// <summary>
        /// Order matters: the exit velocity values written here feed CalcFlameShape, and a subclass
        /// override of CalcFlameShape is the one that runs. Any exception is reported as false.
        /// </summary>
        public override bool PreCalculate()
        {
            bool b = true;
            try
            {
                mExitVelocityCalc.Calculate(ref mVel, ref mUj, ref mMj, ref mDs, ref mRhoj);

                b = CalcFlameShape();
            }
            catch (Exception)
            {
                b = false;
            }

            return b;
        }

        #endregion Inherited Functions

        #region IBaseMultiPointRadiation Interface Implementation

        public fsePoint[] ShapeVector
        {
            get { return mShapeVector; }
        }

        public fsePoint[] MidPointVector
        {
            get { return mMidPointVector; }
        }

        public string TipType
        {
            get { return mTipType; }
            set { mTipType = value; }
        }

        #endregion IBaseMultiPointRadiation Interface Implementation

        #region Functions

        /// <summary>
        /// Tests each segment from shape point i-1 to i against the shields and stops at the first
        /// hit. With no shields or no shape it returns false. The loop runs to mFlameElements, so
        /// the shape array must hold at least mFlameElements + 1 points.
        /// </summary>
        public override bool CheckShieldIntercept()
        {
            if ((null != mShields) && (null != mShapeVector))
            {
                for (int i = 1; i <= mFlameElements; i++)
                {
                    if (mShields.CheckIntercept(mShapeVector[i - 1], mShapeVector[i]))
                    {
                        return true;
                    }
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Sets mFlameLength from the heat release and rebuilds the shape and midpoint arrays;
        /// returns false only if an exception is thrown.
        /// </summary>
        protected virtual bool CalcFlameShape()
        {
            double cosxj = fswConstants.UNKNOWN;
            double cosxw = fswConstants.UNKNOWN;
            double cosxx = fswConstants.UNKNOWN;

            double delsrc = fswConstants.UNKNOWN;
            double dxj = fswConstants.UNKNOWN;
            double dyj = fswConstants.UNKNOWN;
            double dzj = fswConstants.UNKNOWN;

            double[] fx = new double[3];
            double[] fy = new double[3];
            double[] fz = new double[3];

            double[] lppts = null;

            double pnext = fswConstants.UNKNOWN;

            fsePoint[] r50pnts = null;

            bool B = true;

            double scale = fswConstants.UNKNOWN;
            double slen = fswConstants.UNKNOWN;
            double sq = fswConstants.UNKNOWN;
            double sqlen = fswConstants.UNKNOWN;
            double sqx = fswConstants.UNKNOWN;
            double sqy = fswConstants.UNKNOWN;
            double t1 = 0;
            double[] u = new double[3];

            try
            {
                // Only the combined tip draws on the second stream; every other tip type uses
                // stream 0 alone.
                if (mTipType != "Combined HP/LP")
                {
                    sq = RadiationHelper.HeatRelease(mMassFlow[0], mHeatingValue[0]);
                }
                else
                {
                    sq = RadiationHelper.HeatRelease(mMassFlow[0], mHeatingValue[0], mMassFlow[1], mHeatingValue[1]);
                }

                mFlameLength = RadiationHelper.MultiPointFlameLength(sq, mTipType, mBurners);
                // The length factor scales the correlation result before it sets the integration
                // step, so it stretches the whole traced path.
                mFlameLength *= mLengthFactor;

                // Rebuilding here discards earlier points and any array size set through Elements.
                CreateShapeVectors(mFlameElements);

                // Angles below become direction cosines. When TipOrientation is π/2, tipbuoyang is
                // 0, so cosxj is 1 and sqy is 0, and the jet speed goes entirely into z.
                double tipbuoyang = fswConstants.Pi / 2.0 - TipOrientation;
                double xjet = TipAngle;
                double uwind = 0;
                // Turns the wind angle by half a turn: 0.5 rad becomes about 3.64, and 4.0 rad
                // becomes about 0.86.
                if (WindAngle > fswConstants.Pi)
                {
                    uwind = WindAngle - fswConstants.Pi;
                }
                else
                {
                    uwind = WindAngle + fswConstants.Pi;
                }

                cosxw = System.Math.Cos(uwind);
                sqx = System.Math.Sin(uwind);

                cosxj = System.Math.Cos(tipbuoyang);
                sqy = System.Math.Sin(tipbuoyang);

                cosxx = System.Math.Cos(xjet);
                sqlen = System.Math.Sin(xjet);

                // A non-positive jet speed takes the else branch and collapses the flame onto the
                // tip.
                if (mUj > 0)
                {
                    //50 inetegratiin internvalls
                    delsrc = mFlameLength / 50;
                    // Example: a flame length of 50 gives steps of 1 and 51 traced points
                    // including the tip.
                    lppts = new double[51];
                    r50pnts = new fsePoint[51];

                    for (int i = 0; i <= 50; i++)
                    {
                        r50pnts[i] = new fsePoint();
                    }

                    u[0] = mUj;
                    slen = 0;
                    // fx, fy and fz are the jet speed split by the tip angles, plus wind in x and
                    // y and buoyancy in z. Index 0 is the start of a step, 1 its end and 2 their
                    // average.
                    fx[0] = u[0] * sqy * cosxx + (WindSpeed * cosxw);
                    fy[0] = u[0] * sqy * sqlen + (WindSpeed * sqx);
                    fz[0] = u[0] * cosxj + mFlameBuoyancy;
                    lppts[0] = slen;
                    r50pnts[0].MoveTo(TipLocation.X, TipLocation.Y, TipLocation.Z);
                    for (int i = 1; i <= 50; i++)
                    {
                        int k = i - 1;
                        slen += delsrc;
                        lppts[i] = slen;

                        // The WellTest speed falls as 1 - (s/L)^0.8, reaching zero at the flame
                        // end; the other law falls with 1/s and reaches zero at mFlameLengthApi.
                        if (mTipType == "WellTest")
                        {
                            u[1] = mUj * (1.0 - System.Math.Pow((slen / mFlameLength), 0.8));
                        }
                        else
                        {
                            t1 = (1 / slen) - (1 / mFlameLengthApi);
                            u[1] = 5 * mDs * mUj * t1;
                        }

                        fx[1] = u[1] * sqy * cosxx + (WindSpeed * cosxw);
                        fy[1] = u[1] * sqy * sqlen + (WindSpeed * sqx);
                        fz[1] = (u[1] * cosxj) + FlameBuoyancy;

                        fx[2] = 0.5 * (fx[0] + fx[1]);
                        fy[2] = 0.5 * (fy[0] + fy[1]);
                        fz[2] = 0.5 * (fz[0] + fz[1]);
                        u[2] = 0.5 * (u[0] + u[1]);

                        // The time to cover one step at the averaged speed turns the averaged
                        // direction velocity into a displacement.
                        pnext = delsrc / System.Math.Abs(u[2]);
                        dxj = pnext * fx[2];
                        dyj = pnext * fy[2];
                        dzj = pnext * fz[2];

                        // Rescales the displacement to a length of exactly delsrc, so point i lies
                        // at arc length i*delsrc and lppts stays a true arc-length table for the
                        // interpolation.
                        t1 = delsrc * delsrc / ((dxj * dxj) + (dyj * dyj) + (dzj * dzj));
                        scale = System.Math.Sqrt(t1);
                        dxj = dxj * scale;
                        dyj = dyj * scale;
                        dzj = dzj * scale;
                        r50pnts[i].MoveTo(r50pnts[k].X + dxj, r50pnts[k].Y + dyj, r50pnts[k].Z + dzj);

                        // End-of-step values become the next step's start values.
                        u[0] = u[1];
                        fx[0] = fx[1];
                        fy[0] = fy[1];
                        fz[0] = fz[1];
                    }

                    mShapeVector[0].MoveTo(r50pnts[0].X, r50pnts[0].Y, r50pnts[0].Z);
                    // Resamples the 51 traced points at equal arc spacing: with a length of 50 and
                    // 10 elements, shape points land at 5, 10, ..., 50.
                    delsrc = mFlameLength / mMidPointVector.Length;
                    pnext = delsrc;
                    for (int i = 1; i <= mFlameElements; i++)
                    {
                        InterpolateFlameCoordinate(ref mShapeVector[i], pnext, lppts, r50pnts);
                        pnext += delsrc;
                    }
                }
                else
                {
                    // Every shape point is placed at the tip location on this branch.
                    for (int i = 0; i <= mFlameElements; i++)
                    {
                        mShapeVector[i].MoveTo(TipLocation.X, TipLocation.Y, TipLocation.Z);
                    }
                }

                // Runs on both branches, so a collapsed flame also gets its midpoints at the tip.
                // Example: MidPosition 0.25 on a segment from z=0 to z=4 gives z=1.
                for (int i = 0; i < mFlameElements; i++)
                {
                    mMidPointVector[i].MoveTo((mMidPosition * mShapeVector[i + 1].X + (1 - mMidPosition) * mShapeVector[i].X),
                                              (mMidPosition * mShapeVector[i + 1].Y + (1 - mMidPosition) * mShapeVector[i].Y),
                                              (mMidPosition * mShapeVector[i + 1].Z + (1 - mMidPosition) * mShapeVector[i].Z));
                }
            }
            catch (Exception)
            {
                B = false;
            }
            return B;
        }

        /// <summary>
        /// Makes fresh point objects set to UNKNOWN. If allocation fails, for example on a negative
        /// count, both arrays become null together.
        /// </summary>
        protected void CreateShapeVectors(int Nelements)
        {
            int i = 0;

            try
            {
                mMidPointVector = new fsePoint[Nelements];
                for (i = 0; i < Nelements; i++)
                {
                    mMidPointVector[i] = new fsePoint(fswConstants.UNKNOWN, fswConstants.UNKNOWN, fswConstants.UNKNOWN);
                }
                
                mShapeVector = new fsePoint[Nelements + 1];

                for (i = 0; i <= Nelements; i++)
                {
                    mShapeVector[i] = new fsePoint(fswConstants.UNKNOWN, fswConstants.UNKNOWN, fswConstants.UNKNOWN);
                }
            }
            catch (Exception)
            {
                mMidPointVector = null;
                mShapeVector = null;
            }
        }

        /// <summary>
        /// Interpolates each coordinate linearly against arc length. It finds the first traced
        /// point at or beyond le and interpolates on the segment ending there, or extrapolates
        /// along the last segment if none is found. Example: le 5.5 with spacing 1 uses points 5
        /// and 6 at weight 0.5.
        /// </summary>
        private void InterpolateFlameCoordinate(ref fsePoint pnt, double le, double[] lft, fsePoint[] pnts50)
        {
            double a = fswConstants.UNKNOWN;
            double b = fswConstants.UNKNOWN;
            int j = 0;
            double y = fswConstants.UNKNOWN;
            double x1 = fswConstants.UNKNOWN;
            double x2 = fswConstants.UNKNOWN;
            double y1 = fswConstants.UNKNOWN;
            double y2 = fswConstants.UNKNOWN;
            double y3 = fswConstants.UNKNOWN;

            for (int i = 1; i <= 50; i++)
            {
                j = i - 1;
                if ((lft[i] >= le) || (i == 50))
                {
                    x1 = lft[j];
                    x2 = lft[i];
                    y = pnts50[j].X;

                    double yy = pnts50[i].X;

                    b = (yy - y) / (x2 - x1);
                    a = yy - (b * x2);
                    y1 = (b * le) + a;

                    y = pnts50[j].Y;

                    double zz = pnts50[i].Y;

                    b = (zz - y) / (x2 - x1);
                    a = zz - (b * x2);
                    y2 = (b * le) + a;

                    y = pnts50[j].Z;

                    double aa = pnts50[i].Z;

                    b = (aa - y) / (x2 - x1);
                    a = aa - (b * x2);
                    y3 = (b * le) + a;

                    pnt.MoveTo(y1, y2, y3);
                    return;
                }
            }
        }

        #endregion Functions
    }
}
