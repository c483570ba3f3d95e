/*
 * Gathers the engineering formulas and model classes used in flare calculations. The static
 * helpers cover decibel summation and conversion, air attenuation, jet Mach numbers, friction,
 * Reynolds number and seal area. Face3D is a triangle that answers segment-intersection queries,
 * and FlaresimExitVelocity sets tip exit conditions from the fluid's thermo object. FlowElement
 * subclasses link to each other by sharing FlowPort objects, so one element writing a port value
 * is another element reading it. Missing values travel as Constants.Defines.UNKNOWN, and the two
 * fraction-heat-radiated classes clamp their correlation results between MinValue and MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Flaresim.Engineering
{
    public static class EngineeringSupport
    {
        /// <summary>
        /// Adds two sound levels by energy rather than arithmetically: each level L becomes
        /// 10^(0.1·L), the powers are summed, and 10·log10 returns to decibels. Two 80 dB inputs
        /// give 10·log10(2e8) ≈ 83.01 dB, not 160. A zero or unknown input is treated as absent,
        /// and the other level is returned unchanged.
        /// </summary>
        public static double NoiseSummation1(double no1, double no2)
        {
            if (generics.IsZero(no1) | generics.IsUnknown(no1))
            {
                return no2;
            }
            else if (generics.IsZero(no2) | generics.IsUnknown(no2))
            {
                return no1;
            }
            else
            {
                return 10 * System.Math.Log10(System.Math.Pow(10, 0.1 * no1) + System.Math.Pow(10, 0.1 * no2));
            }
        }

        /// <summary>
        /// Performs the same energy sum over entries 0 to Dimension1−1 of a result array, with
        /// unknown entries adding nothing. If generics.IsZero judges the summed power to be zero,
        /// the result is UNKNOWN instead of a log of zero.
        /// </summary>
        public static double NoiseSummation2(dnumResultArray no)
        {
            double sum;
            sum = 0;
            for (int i = 0; i < no.Dimension1; i++)
            {
                sum += (generics.IsUnknown(no[i])) ? 0 : System.Math.Pow(10, 0.1 * no[i]);
            }
            if (!generics.IsZero(sum))
            {
                return 10 * System.Math.Log10(sum);
            }
            else
            {
                return Constants.Defines.UNKNOWN;
            }
        }

        /// <summary>
        /// Array form of the energy sum. It walks from GetLowerBound to GetUpperBound, so arrays
        /// that are not zero-based work too. For {90, UNKNOWN, 90} the unknown entry is skipped and
        /// the result is 10·log10(2e9) ≈ 93.01 dB.
        /// </summary>
        public static double NoiseSummation3(double[] no)
        {
            double sum;
            sum = 0;
            for (int i = no.GetLowerBound(0); i <= no.GetUpperBound(0); i++)
            {
                sum += (generics.IsUnknown(no[i])) ? 0 : System.Math.Pow(10, 0.1 * no[i]);
            }
            if (!generics.IsZero(sum))
            {
                return 10 * System.Math.Log10(sum);
            }
            else
            {
                return Constants.Defines.UNKNOWN;
            }
        }

        /// <summary>
        /// Power-law fit coeff·ratio^1.01·mach^5.34 that takes no account of unknown inputs. The
        /// steep Mach exponent dominates: doubling mach multiplies the result by about 2^5.337 ≈
        /// 40.4.
        /// </summary>
        public static double AccEff1(double ratio, double mach)
        {
            double coeff;
            double exp_ratio;
            double exp_mach;
            coeff = 5.50981405347315e-005;
            exp_ratio = 1.01004989818252;
            exp_mach = 5.33699217391476;
            return (coeff * System.Math.Pow(ratio, exp_ratio) * System.Math.Pow(mach, exp_mach));
        }

        /// <summary>
        /// Converts an acoustic power to decibels against a 1e-12 reference: 0.01 gives
        /// 10·log10(1e10) = 100 dB. An unknown input is passed back as is.
        /// </summary>
        public static double AcousticPowerToDb(double sp)
        {
            if (!generics.IsUnknown(sp))
            {
                return 10 * System.Math.Log10(sp / 1e-12);
            }
            else
            {
                return sp;
            }
        }

        /// <summary>
        /// Inverse of AcousticPowerToDb: 100 dB gives 10^10·1e-12 = 0.01. An unknown input is
        /// passed back unchanged, so the two conversions can be chained safely.
        /// </summary>
        public static double DbToAcousticPower(double db)
        {
            if (!generics.IsUnknown(db))
            {
                return System.Math.Pow(10, 0.1 * db) * 1e-12;
            }
            else
            {
                return db;
            }
        }
        /// <summary>
        /// Spreads a total level over frequency around a peak. With fp = f/Fpeak, the level drops
        /// by 10·log10((1+(fp/2)²)(1+(1/(2fp))⁴)) plus a fixed 5.3. At f = Fpeak the product is
        /// 1.25·1.0625 = 1.328, so the result is about DbTot − 6.53. A non-positive Fpeak returns
        /// 0, not UNKNOWN.
        /// </summary>
        public static double DbAtFreq(double DbTot, double Fpeak, double f)
        {
            double t1;
            double t2;
            double fp;
            if (Fpeak > 0)
            {
                fp = f / Fpeak;
                t1 = (1 + System.Math.Pow(0.5 * fp, 2));
                t2 = (1 + System.Math.Pow(0.5 / fp, 4));
                return DbTot - 10 * System.Math.Log10(t1 * t2) - 5.3;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Cubic polynomial fit in frequency and distance, with distance converted from metres to
        /// feet before use. For freq = 1000 and distm = 30.48 (x = 100), the terms sum to about
        /// −0.418, which the lower clamp turns into 0.
        /// </summary>
        public static double NoiseAirAttenuation(double freq, double distm)
        {
            double c0;
            double c1;
            double c2;
            double c3;
            double c4;
            double c5;
            double c6;
            double c7;
            double c8;
            double c9;
            double y;
            double x;
            double attn;
            // f in Hz
            c0 = -0.71145705136268525;
            c1 = 0.00013979608679221289;
            c2 = -5.6223196373113187E-06;
            c3 = -6.0255129236488895E-09;
            c4 = 1.6135616661500863E-10;
            c5 = 1.6024992804228394E-06;
            c6 = 1.22834883851520630E-12;
            c7 = -1.9807360921196672E-15;
            c8 = -1.4403414195541351E-12;
            c9 = -1.2542175174398820E-11;
            x = distm / 0.3048;
            y = c0 + c1 * freq + c2 * x + c3 * System.Math.Pow(freq, 2) + c4 * System.Math.Pow(x, 2) + c5 * freq * x + c6 * System.Math.Pow(freq, 3) + c7 * System.Math.Pow(x, 3) + c8 * freq * System.Math.Pow(x, 2) + c9 * System.Math.Pow(freq, 2) * x;
            attn = y;
            // The raw fit can go negative or very large outside its range, so the result is held
            // between 0 and 70.
            if (attn < 0)
            {
                attn = 0;
            }
            if (attn > 70)
            {
                attn = 70;
            }
            return attn;
        }

        /// <summary>
        /// Returns presout·(k+1)^(k/(k−1))/2, where k = cpcv. For k = 1.4, (2.4)^3.5 ≈ 21.42, so a
        /// presout of 1 gives about 10.71.
        /// </summary>
        public static double CriticalPres(double presout, double cpcv)
        {
            double cp;
            try
            {
                cp = presout / (2.0 / System.Math.Pow(cpcv + 1, cpcv / (cpcv - 1)));
            }
            catch (Exception exp)
            {
                cp = Constants.Defines.UNKNOWN;
            }
            return cp;
        }

        /// <summary>
        /// Evaluates sqrt((k+1)·(pin/pout)^((k−1)/k − 2)/(k−1)). For k = 1.4 and a pressure ratio
        /// of 2, the exponent is −1.714, giving sqrt(2.4·0.305/0.4) ≈ 1.35.
        /// </summary>
        public static double ExpandedJetMachNumber(double cpcv, double presin, double presout)
        {
            double jetmach;
            try
            {
                jetmach = System.Math.Sqrt((cpcv + 1) * System.Math.Pow(presin / presout, ((cpcv - 1) / cpcv) - 2) / (cpcv - 1));
            }
            catch (Exception exp)
            {
                jetmach = Constants.Defines.UNKNOWN;
            }
            return jetmach;
        }

        /// <summary>
        /// Swamee–Jain explicit form of the Colebrook relation, 0.25/[log10(ε/(3.7D) +
        /// 5.74/Re^0.9)]². rough and diam must use the same length unit. For Re = 1e5 and ε/D =
        /// 0.001, the log term is −3.345 and ff ≈ 0.0223.
        /// </summary>
        public static double FrictionFactor(double re, double rough, double diam)
        {
            double ff;
            try
            {
                ff = 0.25 / (System.Math.Pow(System.Math.Log10((rough / (3.7 * diam)) + 5.74 / (System.Math.Pow(re, 0.9))), 2));
            }
            catch (Exception exp)
            {
                ff = Constants.Defines.UNKNOWN;
            }
            return ff;
        }

        /// <summary>
        /// Isentropic Mach number M = sqrt(2/(k−1)·((pin/pout)^((k−1)/k) − 1)). For k = 1.4 and a
        /// ratio of 1.893, the bracket is 0.2, so M = 1. A ratio below 1 makes the root argument
        /// negative, and Math.Sqrt then returns NaN.
        /// </summary>
        public static double JetMachNumber(double cpcv, double presin, double presout)
        {
            double jetmach;
            try
            {
                jetmach = System.Math.Sqrt((2 / (cpcv - 1)) * (System.Math.Pow(presin / presout, ((cpcv - 1) / cpcv)) - 1));
            }
            catch (Exception exp)
            {
                jetmach = Constants.Defines.UNKNOWN;
            }
            return jetmach;

        }

        /// <summary>
        /// Computes ρ·D·v/μ, which needs consistent units. For example, 1.2·0.1·10/1.8e-5 ≈ 66,700.
        /// </summary>
        public static double Reynolds(double rho, double diam, double vel, double visc)
        {
            double Re;
            try
            {
                Re = (rho * diam * vel) / visc;
            }
            catch (Exception exp)
            {
                Re = Constants.Defines.UNKNOWN;
            }
            return Re;
        }

        /// <summary>
        /// Divides Flux by 1000, raises it to the 4/3 power and multiplies by Time. Flux 5000 and
        /// Time 10 give 5^1.333·10 ≈ 85.5.
        /// </summary>
        public static double TDU(double Flux, double Time)
        {
            double value;
            try
            {
                value = (System.Math.Pow(Flux / 1000.0, 1.333333333) * Time);
            }
            catch (Exception exp)
            {
                value = Constants.Defines.UNKNOWN;
            }
            return value;

        }

        /// <summary>
        /// Computes the circular area πD²/4 and scales it by a factor chosen by an exact,
        /// case-sensitive match on SealType. The two molecular types first enlarge the diameter
        /// (×1.7 or ×2) and then apply 0.333. For DSeal = 1: None gives 0.785, Fluidic 1 gives
        /// 0.393 and Molecular 2 gives π·0.333 ≈ 1.046. Any other string returns UNKNOWN.
        /// </summary>
        public static double CalcSealArea(string SealType, double DSeal)
        {
            double Area;
            Area = Constants.Defines.UNKNOWN;
            switch (SealType)
            {
                case "None":
                    Area = System.Math.PI / 4.0 * DSeal * DSeal;
                    break;
                case "Fluidic 1":
                    Area = System.Math.PI / 4.0 * DSeal * DSeal * 0.5;
                    break;
                case "Fluidic 2":
                    Area = System.Math.PI / 4.0 * DSeal * DSeal * 0.4;
                    break;
                case "Fluidic 3":
                    Area = System.Math.PI / 4.0 * DSeal * DSeal * 0.35;
                    break;
                case "Molecular 1":
                    double DMolec1;
                    DMolec1 = DSeal * 1.7;
                    Area = System.Math.PI / 4.0 * DMolec1 * DMolec1 * 0.333;
                    break;
                case "Molecular 2":
                    double DMolec2;
                    DMolec2 = DSeal * 2.0;
                    Area = System.Math.PI / 4.0 * DMolec2 * DMolec2 * 0.333;
                    break;
            }
            return Area;
        }
    }

    /// <summary>
    /// Triangle defined by three vertices, with a stored centroid. Area and Normal read the
    /// vertices directly, while AngleBetweenNormalAndPoint measures from the stored centroid, so
    /// the centroid must be updated whenever the vertices move.
    /// </summary>
    public class Face3D : ObjectBase, IFace3D
    {
        protected fsePoint mCentroid;
        protected fsePoint[] mPoints;
        /// <summary>
        /// True only when the default constructor created the points; the move and rotate methods
        /// transform the vertices only when this is true.
        /// </summary>
        private bool mPointsOwned = false;

        /// <summary>
        /// Builds three fresh default points and computes the centroid from them, so the face owns
        /// and transforms its own vertices.
        /// </summary>
        public Face3D()
        {
            int i = 0; // for loop counter
            mPointsOwned = true;
            mPoints = new fsePoint[3];
            for (i = 0; i < 3; i++)
            {
                mPoints[i] = new fsePoint();
            }
            mCentroid = new fsePoint();
            CalculateCentroid();
        }
        /// <summary>
        /// Stores the given points with mPointsOwned false, so MoveBy and the Rotate methods leave
        /// these vertices alone.
        /// </summary>
        public Face3D(fsePoint pnt1, fsePoint pnt2, fsePoint pnt3)
        {
            mPointsOwned = false;
            mPoints = new fsePoint[3];
            mPoints[0] = pnt1;
            mPoints[1] = pnt2;
            mPoints[2] = pnt3;
            mCentroid = new fsePoint();
            CalculateCentroid();
        }
        /// <summary>
        /// Angle between the unit normal and the vector from the centroid to pnt. Which side counts
        /// as "front" depends on vertex order, through Normal's cross product.
        /// </summary>
        public double AngleBetweenNormalAndPoint(fsePoint pnt)
        {
            fseVector normal = null;
            normal = Normal();
            return (fseVector.Angle(pnt.Vector - mCentroid.Vector, normal));
        }

        /// <summary>
        /// Takes half the magnitude of the cross product of edges p1−p0 and p2−p0. For (0,0,0),
        /// (1,0,0) and (0,1,0) the cross product is (0,0,1), so the area is 0.5.
        /// </summary>
        public double Area()
        {
            fseVector Vec1 = null;
            fseVector Vec2 = null;
            fseVector Vec3 = mPoints[1].Vector - mPoints[0].Vector;
            Vec2 = mPoints[2].Vector - mPoints[0].Vector;
            Vec1 = fseVector.CrossProduct(Vec3, Vec2);
            return (System.Math.Abs(0.5 * Vec1.Magnitude()));
        }
        public fsePoint Centroid { get { return (mCentroid); } }
        /// <summary>
        /// Tests whether the segment from Srce to Dest crosses the triangle. It first solves for
        /// the parameter dist at which the line meets the triangle's plane. It then expresses the
        /// hit point in barycentric terms over the edges from point 0 and rejects anything outside
        /// the triangle. Finally it checks that the hit lies before Dest.
        /// </summary>
        public bool InterceptsLine(fsePoint Srce, fsePoint Dest, fsePoint Intercept)
        {
            double DenomA = 0;
            double DenomB = 0;
            fseVector DestMinSrc = null;
            double Denom = 0;
            fseVector normal = null;
            double dist = 0;
            double beta = 0;
            double gamma = 0;
            fseVector TempVec3 = null;
            double d13 = 0;
            double d23 = 0;
            double d33 = 0;
            fseVector TempVec5 = null;
            double d25 = 0;
            double d35 = 0;
            fseVector TempVec10 = null;
            Intercept = null;
            TempVec3 = mPoints[1].Vector - mPoints[0].Vector;
            TempVec5 = mPoints[2].Vector - mPoints[0].Vector;
            normal = fseVector.CrossProduct(TempVec3, TempVec5);
            // A zero normal means the three vertices are collinear or coincident, so there is no
            // plane to intersect.
            if ((normal ==(fseVector) new fseVector(0, 0, 0)))
            {
                return (false);
            }
            // First check for intercept with the triangular plane
            DestMinSrc = Dest.Vector - Srce.Vector;
            TempVec10 = Srce.Vector - mPoints[0].Vector;
            DenomA = -fseVector.DotProduct(normal, TempVec10);
            DenomB = fseVector.DotProduct(normal, DestMinSrc);
            // DenomB near zero means the segment runs parallel to the plane, and dividing by it
            // would give an unbounded dist.
            if (System.Math.Abs(DenomB) < (0.00000001))
            {
                return (false);
            }
            dist = DenomA / DenomB;
            // dist is the fraction along Srce→Dest. A negative value puts the plane behind the
            // source.
            if (dist < 0)
            {
                return (false);
            }
            Intercept = new fsePoint(Srce.Vector + (dist * DestMinSrc));
            // The dot products form the 2×2 system for the hit point's coefficients along edges
            // p0→p1 and p0→p2. Denom is the negated determinant, which is non-zero because a
            // degenerate triangle was already rejected.
            d13 = fseVector.DotProduct(TempVec3, TempVec3);
            d23 = fseVector.DotProduct(TempVec3, TempVec5);
            d33 = fseVector.DotProduct(TempVec5, TempVec5);
            fseVector TempVec20;
            TempVec20 = Intercept.Vector - mPoints[0].Vector;
            d25 = fseVector.DotProduct(TempVec20, TempVec3);
            d35 = fseVector.DotProduct(TempVec20, TempVec5);
            Denom = (d23 * d23 - d13 * d33);
            // gamma is the coefficient along edge p0→p1 and beta the one along p0→p2. The point is
            // inside only if both are non-negative and their sum is at most 1.
            gamma = (d23 * d35 - d33 * d25) / Denom;
            if ((gamma < 0) | (gamma > 1))
            {
                return (false);
            }
            beta = (d23 * d25 - d13 * d35) / Denom;
            if ((beta < 0) | (gamma + beta > 1))
            {
                return (false);
            }
            // Check that the intercept is in the correct direction
            if (Srce.Distance(Dest) > Srce.Distance(Intercept))
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Translates the owned vertices and always shifts the centroid by the same offset. For
        /// shared vertices, only the centroid moves.
        /// </summary>
        public void MoveBy(double X, double Y, double Z)
        {
            int i = 0;
            if (mPointsOwned)
            {
                for (i = 0; i < 3; i++)
                {
                    mPoints[i].MoveBy(X, Y, Z);
                }
            }
            mCentroid.MoveBy(X, Y, Z);
        }
        /// <summary>
        /// Returns (p2−p1)×(p0−p1) normalised. For (0,0,0), (1,0,0) and (0,1,0) this is (0,0,1),
        /// the same orientation as the cross product Area uses.
        /// </summary>
        public fseVector Normal()
        {
            return (fseVector.CrossProduct(mPoints[2].Vector - mPoints[1].Vector, mPoints[0].Vector - mPoints[1].Vector).Unit());
        }

        /// <summary>
        /// Index must be 0, 1 or 2; any other value throws the array's IndexOutOfRangeException.
        /// </summary>
        public fsePoint Point(int Idx)
        {
            return (mPoints[Idx]);
        }
        /// <summary>
        /// Rotates the owned vertices, then recomputes the centroid from the vertices rather than
        /// rotating it. For shared vertices, the centroid therefore follows wherever the caller has
        /// put them.
        /// </summary>
        public void RotateX(double Angle)
        {
            int i = 0;
            if (mPointsOwned)
            {
                for (i = 0; i < 3; i++)
                {
                    mPoints[i].RotateX(Angle);
                }
            }
            CalculateCentroid();
        }
        /// <summary>
        /// Same as RotateX(Angle), but passes Ref to each vertex's RotateX, and the centroid is
        /// again recomputed from the vertices.
        /// </summary>
        public void RotateX(double Angle, fsePoint Ref)
        {
            int i = 0;
            if (mPointsOwned)
            {
                for (i = 0; i < 3; i++)
                {
                    mPoints[i].RotateX(Angle, Ref);
                }
            }
            CalculateCentroid();
        }

        /// <summary>
        /// Same ownership rule and centroid recomputation as RotateX.
        /// </summary>
        public void RotateY(double Angle)
        {
            int i = 0;
            if (mPointsOwned)
            {
                for (i = 0; i < 3; i++)
                {
                    mPoints[i].RotateY(Angle);
                }
            }
            CalculateCentroid();
        }
        public void RotateY(double Angle, fsePoint Ref)
        {
            int i = 0;
            if (mPointsOwned)
            {
                for (i = 0; i < 3; i++)
                {
                    mPoints[i].RotateY(Angle, Ref);
                }
            }
            CalculateCentroid();
        }

        /// <summary>
        /// Same ownership rule and centroid recomputation as RotateX.
        /// </summary>
        public void RotateZ(double Angle)
        {
            int i = 0;
            if (mPointsOwned)
            {
                for (i = 0; i < 3; i++)
                {
                    mPoints[i].RotateZ(Angle);
                }
            }
            CalculateCentroid();
        }
        public void RotateZ(double Angle, fsePoint Ref)
        {
            int i = 0;
            if (mPointsOwned)
            {
                for (i = 0; i < 3; i++)
                {
                    mPoints[i].RotateZ(Angle, Ref);
                }
            }
            CalculateCentroid();
        }

        /// <summary>
        /// Averages the three vertices and moves the existing centroid object to that position. For
        /// example, (0,0,0), (3,0,0) and (0,3,0) give (1,1,0).
        /// </summary>
        protected void CalculateCentroid()
        {
            double Xc = 0;
            double Yc = 0;
            double Zc = 0;

            Xc = 1.0 / 3.0 * (mPoints[0].X + mPoints[1].X + mPoints[2].X);
            Yc = 1.0 / 3.0 * (mPoints[0].Y + mPoints[1].Y + mPoints[2].Y);
            Zc = 1.0 / 3.0 * (mPoints[0].Z + mPoints[1].Z + mPoints[2].Z);
            mCentroid.MoveTo(Xc, Yc, Zc);
        }
    }
    /// <summary>
    /// Exit-velocity model for a flare tip. PreCalculate does all the work and stores velocity,
    /// Mach number, density and source diameter, while writing exit temperature, sonic speed,
    /// volume flow, start velocity and the choke flag onto the tip. Calculate only hands the stored
    /// values back, so PreCalculate must run first, and mTip must be set beforehand through the
    /// constructor or TipObject.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("4E2D7C61-929F-4ecb-A893-BDF4AA0F23D0")]
    [ComVisible(false)]
    public class FlaresimExitVelocity : BaseExitVelocity, IFlaresimExitVelocity
    {
        private fswTip mTip;
        public FlaresimExitVelocity()
        {
        }
        public FlaresimExitVelocity(fswTip TheTip)
        {
            mTip = TheTip;
        }

        /// <summary>
        /// Copies the fields filled by the last PreCalculate into the ref parameters. It computes
        /// nothing, so values are stale or defaults if PreCalculate has not run.
        /// </summary>
        public override void Calculate(ref double Velocity, ref double JetVelocity, ref double MachNo, ref double Diameter, ref double Density)
        {
            Velocity = mVelocity;
            JetVelocity = mJetVelocity;
            MachNo = mMachNo;
            Density = mDensity;
            Diameter = mSourceDiam;
        }
        /// <summary>
        /// Runs two passes with the same effective flow area. The first pass uses the inlet
        /// pressure to set exit velocity, Mach number and the choke flag. The second uses the
        /// environment pressure to set the start (jet) velocity, and can replace the source
        /// diameter found in the first pass.
        /// </summary>
        public override void PreCalculate()
        {
            double DPressure;
            double DTemp;
            double DSonic;
            double DGMin;
            double DAMin;
            double DDiam;
            fswCalcOptions CalcOptions = null;
            fswEnvironment Environment = null;
            fswFluid FluidObject;
            bool TempCorr;
            double PC;
            double TC;
            Flaresim.FlaresimThermo.thermoBase FThermo;
            CalcOptions = mTip.GetCase().CalcOptions;
            Environment = CalcOptions.ActiveEnvironment;
            FluidObject = mTip.PrimaryFluid;
            TempCorr = CalcOptions.AdiabaticTempCorr.Value;
            PC = FluidObject.PC.Value;
            TC = FluidObject.TC.Value;
            DPressure = mInletPressure;
            // An unknown inlet pressure falls back to the fluid's reference pressure.
            if (DPressure == Constants.Defines.UNKNOWN)
            {
                DPressure = FluidObject.RefPressure.CalculationValue;
            }
            FThermo = FluidObject.ThermoObject;
            // Temperature, density and sonic speed all come from the thermo object at this
            // pressure. The sonic speed is stored on the tip because the choke test reads it back
            // from there.
            DTemp = FThermo.AdiabaticTemp(DPressure);
            mTip.ExitTemperature.CalculationValue = DTemp;
            mDensity = FThermo.MassDensity(DPressure, DTemp);
            DSonic = FThermo.SpeedOfSound(DPressure, DTemp);
            mTip.Sonic.CalculationValue = DSonic;
            mTip.VolumeFlow.CalculationValue = mMassFlow / mDensity;
            // Effective flow area: π/4·D² scaled by burner opening, burner count and contraction
            // coefficient.
            DGMin = 0.7853981633974483 * mDiameter * mDiameter * mTip.BurnerOpening.CalculationValue * mTip.BurnerCount.Value * mTip.ContractionCoeff.CalculationValue;
            // Diameter of the single circle with the same area, sqrt(4A/π); an area of 0.785 gives
            // 1.
            mSourceDiam = System.Math.Sqrt(4 * DGMin / System.Math.PI);
            // Despite its name, DAMin holds a velocity: volume flow divided by the effective area.
            DAMin = mTip.VolumeFlow.Value / DGMin;
            // When the area velocity exceeds a known sonic speed, the exit is choked. Velocity is
            // capped at sonic, Mach is 1, and the diameter is enlarged so the volume flow fits at
            // sonic speed, using 4/π·Q/v.
            if (DAMin > mTip.Sonic.Value & !mTip.Sonic.IsUnknown)
            {
                mVelocity = mTip.Sonic.Value;
                mMachNo = 1;
                mSourceDiam = System.Math.Sqrt(1.2732395447351628 * mTip.VolumeFlow.Value / mVelocity);
                mTip.ExitChoked = true;
            }
            else if (!(mTip.Sonic.IsUnknown))
            {
                mVelocity = DAMin;
                mMachNo = mVelocity / mTip.Sonic.Value;
                mTip.ExitChoked = false;
            }
            else
            {
                // Without a sonic speed the velocity still comes from the area, but the Mach
                // number is left UNKNOWN.
                mVelocity = DAMin;
                mMachNo = Constants.Defines.UNKNOWN;
                mTip.ExitChoked = false;
            }
             DPressure = mInletPressure;
            // Repeats the thermo evaluation at ambient pressure. DDiam holds a density here,
            // despite its name.
            DPressure = Environment.Pressure.CalculationValue;
            DTemp = FThermo.AdiabaticTemp(DPressure);
            DDiam = FThermo.MassDensity(DPressure, DTemp);
            DSonic = FThermo.SpeedOfSound(DPressure, DTemp);
            DAMin = mMassFlow / DDiam;
            DAMin = DAMin / DGMin;
            // If the ambient velocity through the same area is above the ambient sonic speed, the
            // start velocity is capped at sonic. The source diameter is then recomputed from the
            // ambient volume flow, overwriting the first-pass value.
            if (DAMin > DSonic & DSonic != Constants.Defines.UNKNOWN)
            {
                mTip.StartVelocity.CalculationValue = DSonic;
                mSourceDiam = System.Math.Sqrt(1.2732395447351628 * (mMassFlow / DDiam) / mTip.StartVelocity.Value);
            }
            else if (DSonic != Constants.Defines.UNKNOWN)
            {
                mTip.StartVelocity.CalculationValue = DAMin;
            }
            else
            {
                mTip.StartVelocity.CalculationValue = DAMin;
            }
            // The jet velocity reported by Calculate is the ambient-pressure start velocity, not
            // the exit velocity.
            mJetVelocity = mTip.StartVelocity.Value;
        }
        /// <summary>
        /// Reflects the choke flag written by the most recent PreCalculate.
        /// </summary>
        public override bool IsChoked
        {
            get { return (mTip.ExitChoked); }
        }
        public fswTip TipObject
        {
            get { return (mTip); }
            set { mTip = value; }
        }
    }

    /// <summary>
    /// Contraction element whose pressure step copies the outlet static pressure to the inlet
    /// without any loss term.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("A8BD6E76-E224-4f47-8F73-ECC06A9DA840")]
    [ComVisible(false)]
    class FlowContraction : FlowElement, IFlowContraction
    {
        public FlowContraction()
        {
            CommonConstructor();
        }
        public FlowContraction(string Name)
  : base(Name)
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
        }
        public override void ReversePressureCalculate()
        {
            try
            {
                mPorts[0].StaticPressure = mPorts[1].StaticPressure;
            }
            catch (Exception exp)
            {
            }
        }
    }
    /// <summary>
    /// Two-port element in a flow network. Connected elements hold the same FlowPort object, so a
    /// value an upstream element writes to its outlet is read directly as the next element's inlet.
    /// Each port lists the elements attached to it, and ReplacePort keeps those lists in step with
    /// the mPorts slots.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("A63F90C7-1A16-40bb-B233-64468A628C52")]
    [ComVisible(false)]
    public class FlowElement : ObjectBase, IFlowElement
    {
        public enum PortEnum
        {
            Inlet = 0,
            Outlet = 1
        }
        /// <summary>
        /// Index 0 is the inlet and 1 the outlet, matching PortEnum.
        /// </summary>
        protected FlowPort[] mPorts;
        public FlowElement()
        {
            CommonConstructor();
        }
        public FlowElement(string Name)
  : base(Name)
        {
            CommonConstructor();
        }

        /// <summary>
        /// Gives the element two unshared ports and registers it in each one's element list.
        /// </summary>
        private void CommonConstructor()
        {
            mPorts = new FlowPort[2];
            mPorts[0] = new FlowPort();
            mPorts[1] = new FlowPort();
            mPorts[0].FlowElements.Add(this);
            mPorts[1].FlowElements.Add(this);
        }

        /// <summary>
        /// Creates one new port and puts it in place of this element's chosen port and the target's
        /// chosen port, so both sit in its FlowElements list. For example, A.Connect(Outlet, B,
        /// Inlet) leaves A.OutletPort and B.InletPort as the same object. Any exception is
        /// swallowed silently.
        /// </summary>
        public void Connect(PortEnum Port, FlowElement TargetElement, PortEnum TargetPort)
        {
            int idx = 0;
            FlowPort TempPort = null;

            try
            {
                TempPort = new FlowPort();
                idx = (Port == PortEnum.Inlet) ? 0 : 1;
                ReplacePort(mPorts[idx], TempPort);
                idx = (TargetPort == PortEnum.Inlet) ? 0 : 1;
                TargetElement.ReplacePort(TargetElement.Ports[idx], TempPort);
            }
            catch (Exception exp)
            {
            }
        }

        /// <summary>
        /// Splits a shared port: the first other element found on it gets a fresh port, and this
        /// element gets another fresh port. The loop stops after the first other element, so only
        /// one neighbour is detached. All values held on the old port are left behind.
        /// </summary>
        public void Disconnect(PortEnum Port)
        {
            FlowPort TempPort = null;
            FlowPort OldPort = null;
            try
            {
                TempPort = new FlowPort();
                OldPort = (Port == PortEnum.Inlet) ? mPorts[0] : mPorts[1];

                int i = 0;
                for (; i < OldPort.FlowElements.Count; i++)
                {
                    if (OldPort.FlowElements[i] != this)
                    {
                        OldPort.FlowElements[i].ReplacePort(OldPort, TempPort);
                        break;
                    }
                }

                ReplacePort(OldPort, new FlowPort());
            }
            catch (Exception exp)
            {
            }
        }
        /// <summary>
        /// Pushes CpCv, mass flow and temperature from inlet to outlet. Pressure is not copied
        /// here, because it travels the other way in ReversePressureCalculate.
        /// </summary>
        public virtual void ForwardPropertyCalculate()
        {
            try
            {
                mPorts[1].CpCv = mPorts[0].CpCv;
                mPorts[1].MassFlow = mPorts[0].MassFlow;
                mPorts[1].Temperature = mPorts[0].Temperature;
            }
            catch (Exception exp)
            {
            }
        }
        /// <summary>
        /// Compares by reference, checking the inlet slot first. It deregisters this element from
        /// the old port and registers it on the new one. If oldPort is neither slot nothing
        /// changes, and a null newPort leaves the slot empty.
        /// </summary>
        public void ReplacePort(FlowPort oldPort, FlowPort newPort)
        {
            try
            {
                if (oldPort == null)
                {
                    return;
                }
                if (mPorts[0] == oldPort)
                {
                    mPorts[0].FlowElements.Remove(this);
                    mPorts[0] = null;
                    mPorts[0] = newPort;
                    if (newPort != null)
                    {
                        mPorts[0].FlowElements.Add(this);
                    }
                }
                else if (mPorts[1] == oldPort)
                {
                    mPorts[1].FlowElements.Remove(this);
                    mPorts[1] = null;
                    mPorts[1] = newPort;
                    if (newPort != null)
                    {
                        mPorts[1].FlowElements.Add(this);
                    }
                }
            }
            catch (Exception exp)
            {
            }
        }
        /// <summary>
        /// Copies the outlet static pressure back to the inlet port with no pressure loss;
        /// subclasses override this.
        /// </summary>
        public virtual void ReversePressureCalculate()
        {
            try
            {
                mPorts[0].StaticPressure = mPorts[1].StaticPressure;
            }
            catch (Exception exp)
            {
            }
        }
        public FlowPort InletPort
        {
            get { return (mPorts[0]); }
        }
        public FlowPort OutletPort
        {
            get { return (mPorts[1]); }
        }
        /// <summary>
        /// Returns the internal array itself, which Connect uses to hand the target's current port
        /// to ReplacePort.
        /// </summary>
        public FlowPort[] Ports
        {
            get { return (mPorts); }
        }
    }
    /// <summary>
    /// Exit element; its pressure step copies outlet static pressure to the inlet unchanged.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("671CD0BA-D69B-4ee1-829A-E1E73C058879")]
    [ComVisible(false)]
    class FlowExit : FlowElement, IFlowExit
    {
        public FlowExit()
        {
            CommonConstructor();
        }
        public FlowExit(string Name)
  : base(Name)
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
        }
        public override void ReversePressureCalculate()
        {
            try
            {
                mPorts[0].StaticPressure = mPorts[1].StaticPressure;
            }
            catch (Exception exp)
            {
            }
        }
    }
    /// <summary>
    /// Expansion element; its pressure step copies outlet static pressure to the inlet unchanged.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("91829244-4AB5-442d-83C6-AE9D9B8B4F1A")]
    [ComVisible(false)]
    class FlowExpansion : FlowElement, IFlowExpansion
    {
        public FlowExpansion()
        {
            CommonConstructor();
        }
        public FlowExpansion(string Name)
  : base(Name)
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
        }
        public override void ReversePressureCalculate()
        {
            try
            {
                mPorts[0].StaticPressure = mPorts[1].StaticPressure;
            }
            catch (Exception exp)
            {
            }
        }
    }
    /// <summary>
    /// Seal element; its pressure step copies outlet static pressure to the inlet unchanged.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("530B7C7A-CF83-47b2-995B-E3CB4C65CD9F")]
    [ComVisible(false)]
    class FlowMolecularSeal : FlowElement, IFlowMolecularSeal
    {
        public FlowMolecularSeal()
        {
            CommonConstructor();
        }
        public FlowMolecularSeal(string Name)
  : base(Name)
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
        }
        public override void ReversePressureCalculate()
        {
            try
            {
                mPorts[0].StaticPressure = mPorts[1].StaticPressure;
            }
            catch (Exception exp)
            {
            }
        }
    }
    /// <summary>
    /// Pipe element that carries diameter, length and roughness, each UNKNOWN until set. Its
    /// pressure step copies outlet static pressure to the inlet.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("DD63FA47-578D-454e-85A7-7F6E179B323D")]
    [ComVisible(false)]
    class FlowPipe : FlowElement, IFlowPipe
    {
        protected double mDiameter = Constants.Defines.UNKNOWN;
        protected double mLength = Constants.Defines.UNKNOWN;
        protected double mRoughness = Constants.Defines.UNKNOWN;
        public FlowPipe()
        {
            CommonConstructor();
        }
        public FlowPipe(string Name)
  : base(Name)
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
        }
        public override void ReversePressureCalculate()
        {
            try
            {
                mPorts[0].StaticPressure = mPorts[1].StaticPressure;
            }
            catch (Exception exp)
            {
            }
        }
        public double Diameter
        {
            get { return (mDiameter); }
            set { mDiameter = value; }
        }
        public double Length
        {
            get { return (mLength); }
            set { mLength = value; }
        }
        public double Roughness
        {
            get { return (mRoughness); }
            set { mRoughness = value; }
        }
    }
    /// <summary>
    /// Node shared by connected elements, carrying the stream state between them. Every property
    /// starts as UNKNOWN until an element's calculation writes it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("94DD5E4E-595C-449c-8AD3-3678A681791B")]
    [ComVisible(false)]
    public class FlowPort : ObjectBase, IFlowPort
    {
       /// <summary>
       /// Elements currently attached to this port, maintained by FlowElement's CommonConstructor
       /// and ReplacePort.
       /// </summary>
       protected List<FlowElement> mFlowElements;
        protected double mCpCv = Constants.Defines.UNKNOWN;
        protected double mDensity = Constants.Defines.UNKNOWN;
        protected double mDiameter = Constants.Defines.UNKNOWN;
        protected double mMassFlow = Constants.Defines.UNKNOWN;
        protected double mMolWt = Constants.Defines.UNKNOWN;
        protected double mStaticPressure = Constants.Defines.UNKNOWN;
        protected double mTemperature = Constants.Defines.UNKNOWN;
        protected double mTotalPressure = Constants.Defines.UNKNOWN;
        protected double mVelocity = Constants.Defines.UNKNOWN;
        public FlowPort()
        {
            CommonConstructor();
        }
        public FlowPort(string Name) : base(Name)
        {
            CommonConstructor();
        }
        private void CommonConstructor()
        {
            mFlowElements = new List<FlowElement>();
        }
        public double CpCv
        {
            get { return (mCpCv); }
            set { mCpCv = value; }
        }
        public double Density
        {
            get { return (mDensity); }
            set { mDensity = value; }
        }
        public double Diameter
        {
            get { return (mDiameter); }
            set { mDiameter = value; }
        }
        /// <summary>
        /// Exposes the live list rather than a copy, so additions or removals act on the port
        /// directly.
        /// </summary>
        public List<FlowElement> FlowElements
        {
            get { return (mFlowElements); }
        }
        public double MassFlow
        {
            get { return (mMassFlow); }
            set { mMassFlow = value; }
        }
        public double MolWt
        {
            get { return (mMolWt); }
            set { mMolWt = value; }
        }
        public double StaticPressure
        {
            get { return (mStaticPressure); }
            set { mStaticPressure = value; }
        }
        public double Temperature
        {
            get { return (mTemperature); }
            set { mTemperature = value; }
        }
        public double TotalPressure
        {
            get { return (mTotalPressure); }
            set { mTotalPressure = value; }
        }
        public double Velocity
        {
            get { return (mVelocity); }
            set { mVelocity = value; }
        }
    }
    /// <summary>
    /// Fraction of heat radiated from a correlation in molecular weight and jet velocity. The
    /// result is multiplied by CorrectionFactor, then capped at MaxValue and raised to MinValue in
    /// that order, so MinValue wins if the two cross. Any exception returns 1.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("465EE027-530D-4e23-95E6-1C344B159FD5")]
    [ComVisible(false)]
    public class GenericPipeFractionHeatRadiated : BaseFractionHeatRadiated, IGenericPipeFractionHeatRadiated
    {
        public GenericPipeFractionHeatRadiated()
        {
        }

        public override double Calculate()
        {
            double FLvalue = Constants.Defines.UNKNOWN;
            try
            {
                FLvalue = GenericEmm(MolWt, JetVelocity);
                FLvalue *= CorrectionFactor;
                FLvalue = FLvalue > MaxValue ? MaxValue : FLvalue;
                FLvalue = FLvalue < MinValue ? MinValue : FLvalue;
            }
            catch (Exception exp)
            {
                return 1;
            }
            return FLvalue;
        }

        /// <summary>
        /// Fit of the form −0.168 + 0.0498·mw^0.49 + 0.104·e^(0.769 − 0.0028·vel), clamped to
        /// 0.1–1. For mw = 16 and vel = 0 the terms give about −0.168 + 0.194 + 0.225 ≈ 0.251.
        /// Higher velocity shrinks the exponential term.
        /// </summary>
        private double GenericEmm(double mw, double vel)
        {
            double emm = Constants.Defines.UNKNOWN;
            try
            {
                emm = -0.168083685575979 + 0.0497916620260452 * System.Math.Pow(mw, 0.490210880344355) + 0.104361704624194 * System.Math.Exp(0.769421672638749 + -0.00279613419964481 * vel);
                if (emm < 0.1)
                    emm = 0.1;
                if (emm > 1.0)
                    emm = 1.0;
            }
            catch (Exception exp)
            {
                emm = 1.0;
            }
            return emm;
        }

    }
    /// <summary>
    /// High-efficiency fraction of heat radiated. For a TipType exactly equal to "Sonic" with
    /// JetMach at or above 0.9999, the base value is fixed at 0.1; otherwise it comes from FsEmm.
    /// The correction factor and clamping then follow as in the generic class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("BC6BA5BD-D5BE-40d7-BCF8-B1AD606C340E")]
    [ComVisible(false)]
    public class HighEfficiencyFractionHeatRadiated : BaseFractionHeatRadiated, IHighEfficiencyFractionHeatRadiated
    {
        public HighEfficiencyFractionHeatRadiated()
        {
        }
        public override double Calculate()
        {
            double FLvalue = Constants.Defines.UNKNOWN;
            try
            {
                if (TipType == "Sonic")
                {
                    if (JetMach >= 0.9999)
                        FLvalue = 0.1;
                    else
                        FLvalue = FsEmm(MolWt, JetVelocity, Saturation);
                }
                else
                {
                    FLvalue = FsEmm(MolWt, JetVelocity, Saturation);
                }
                FLvalue *= CorrectionFactor;
                FLvalue = FLvalue > MaxValue ? MaxValue : FLvalue;
                FLvalue = FLvalue < MinValue ? MinValue : FLvalue;
            }
            catch (Exception exp)
            {
                return 1;
            }
            return FLvalue;
        }
        /// <summary>
        /// Clamps MW to 16–100 before evaluating the fit. Below 16 the result is interpolated
        /// linearly between 0.075 at MW = 2 and the fit value at 16; at MW 2 or below it is fixed
        /// at 0.075. For MW = 9 the result is the midpoint of 0.075 and the MW-16 value.
        /// </summary>
        private double FsEmm(double MW, double VE, double SA)
        {
            double EMM = Constants.Defines.UNKNOWN;
            double A = Constants.Defines.UNKNOWN;
            double B = Constants.Defines.UNKNOWN;
            double C = Constants.Defines.UNKNOWN;
            double[] X = new double[3];
            try
            {
                if (MW > 100)
                    X[0] = 100;
                else if (MW < 16)
                    X[0] = 16;
                else X[0] = MW;
                X[1] = SA;
                X[2] = VE;

                EMM = NewFlaresimEmm(X);
                if (MW < 16.0)
                {
                    if (MW > 2)
                    {
                        B = (EMM - 0.075) / (16.0 - 2.0);
                        A = (0.075 - B * 2.0);
                        C = (B * MW + A);
                    }
                    else
                        C = 0.075;
                }
                else C = EMM;
            }
            catch (Exception exp)
            {
                C = 1;
            }
            return C;
        }
        /// <summary>
        /// X holds molecular weight, saturation and velocity, in that order. The limiting term
        /// decays with velocity, the pollution term grows with molecular weight, and the last
        /// factor rises as saturation falls below 1. For X = (16, 1, 0): 0.02138·10.147·1 ≈ 0.217.
        /// </summary>
        private double NewFlaresimEmm(double[] X)
        {
            double EMM = Constants.Defines.UNKNOWN;
            double PollutionFct = Constants.Defines.UNKNOWN;
            double CorrGasIni = Constants.Defines.UNKNOWN;
            try
            {
                double LimitingEMM = 0.00985160278263887 * (1 + 1.17040317271629 * System.Math.Exp(-0.0307576151423119 * System.Math.Pow(X[2], 0.949253022733237)));
                PollutionFct = System.Math.Pow(X[0] + 12.1413431643656, 0.694360686260705);
                CorrGasIni = (1 + 0.0578008202875011 * (1 - X[1]));
                EMM = LimitingEMM * PollutionFct * CorrGasIni;
            }
            catch (Exception)
            {
                EMM = 1;
            }
            return EMM;
        }
    }
}
