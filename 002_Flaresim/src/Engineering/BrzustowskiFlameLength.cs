/*
 * Computes a bent-over flame centreline for a multi-point radiation object and writes it into that
 * object's shape and midpoint arrays. Calculate checks the object type, its arrays, LEL and the
 * exit velocity and diameter. It then forms dimensionless groups from the velocity-to-wind ratio,
 * molecular weight and temperatures. A flame-length factor comes from one of two power laws, and
 * each shape point is placed at an equal fraction of it. Its offsets come from a closed form or
 * bisection, are scaled by the exit diameter and are turned along the wind direction. Every
 * failure, the checks included, ends in a false return rather than an exception.
 */
using System;
using fswConstants = Flaresim.Constants.Defines;
using System.Reflection;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    using Math = System.Math;

    public class BrzustowskiFlameLength : BaseFlameLength, IBrzustowskiFlameLength
    {
        /// <summary>
        /// Percent value: Calculate scales it by 0.01 and refuses to run while it is UNKNOWN.
        /// </summary>
        protected double mLEL = 0;

        public BrzustowskiFlameLength() : base()
        {
            mLEL = fswConstants.UNKNOWN;
        }

        public double LEL
        {
            get {return mLEL;}
            set {mLEL = value;}
        }

        public override bool Calculate(IRadiation RadObj)
        {
            IBaseMultiPointRadiation obj = null;

            bool b = false;

            double bzussq = fswConstants.UNKNOWN;
            double vrat = fswConstants.UNKNOWN;

            double xx = fswConstants.UNKNOWN;
            double xy = fswConstants.UNKNOWN;

            int i = 0;
            int j = 0;

            double azustheta = fswConstants.UNKNOWN;

            double qq = fswConstants.UNKNOWN;
            double delrr = fswConstants.UNKNOWN;

            int n = 0;
            double uj = fswConstants.UNKNOWN;
            double dv = fswConstants.UNKNOWN;
            bool B = true;
            double lamfact = fswConstants.UNKNOWN;

            double sr1 = fswConstants.UNKNOWN;
            double sr2 = fswConstants.UNKNOWN;
            double tzus = fswConstants.UNKNOWN;

            double cwind = fswConstants.UNKNOWN;
            double swind = fswConstants.UNKNOWN;

            double[] bzuspcpt = null; ////centerline flame position

            double bzusreasq = fswConstants.UNKNOWN;

            double fracg = fswConstants.UNKNOWN;

            double a0 = fswConstants.UNKNOWN;
            double a3 = fswConstants.UNKNOWN;

            double[] brloc = null;

            double[] dpppt = null;
            double dbpow = fswConstants.UNKNOWN;
            double dpow = fswConstants.UNKNOWN;

            try
            {
                //check arguments 
                if (null == RadObj)
                {
                    // These exceptions are caught at the end of the method and turned into a false
                    // result.
                    throw new fsexFlaresimException("Brzustowski Flame Length: Null radiation object");
                }
                else if (!(RadObj is IBaseMultiPointRadiation))
                {
                    throw new fsexFlaresimException("Brzustowski Flame Length: Wrong type of radiation object");
                }
                else
                {
                    obj = (IBaseMultiPointRadiation)RadObj;
                }

                // The arrays must already exist; this method only moves existing points, so
                // FlameElements must fit their lengths.
                if (obj.ShapeVector == null || obj.MidPointVector == null)
                {
                    throw new fsexFlaresimException("Brzustowski Flame Length: Null flame shape vectors");
                }

                if (generics.IsUnknown(mLEL))
                {
                    throw new fsexFlaresimException("Brzustowski Flame Length: LEL not defined");
                }
                else if (generics.IsUnknown(obj.ExitVelocityCalculator.Velocity) || generics.IsUnknown(obj.ExitVelocityCalculator.Diameter))
                {
                    throw new fsexFlaresimException("Brzustowski Flame Length: Missing velocity or diameter");
                }

                // dbpow is the exit diameter and dpow the exit velocity; zero or negative velocity
                // takes the collapsed-flame branch.
                dbpow = obj.ExitVelocityCalculator.Diameter;
                dpow = obj.ExitVelocityCalculator.Velocity;
                if (dpow > 0)
                {
                    #region calculate

                    double JJ = obj.TipOrientation;
                    double JBcalc = obj.TipAngle;

                    // Half-turn of the wind angle, as in the base shape code; for example 0.5 rad
                    // becomes about 3.64.
                    double xwind = 0;
                    if (obj.WindAngle > fswConstants.Pi) //adjust direction wind is going to.
                    {
                        xwind = obj.WindAngle - fswConstants.Pi;
                    }
                    else
                    {
                        xwind = obj.WindAngle + fswConstants.Pi;
                    }

                    cwind = System.Math.Cos(xwind);
                    swind = System.Math.Sin(xwind);

                    double windspeed = obj.WindSpeed;
                    // The floor keeps the velocity ratio finite in calm air.
                    if (windspeed < 0.001)
                    {
                        windspeed = 0.001;
                    }

                    // Example: exit velocity 50 with wind 5 gives 10; with the 0.001 floor the
                    // same velocity would give 50000, which is capped to 110.
                    vrat = (dpow / windspeed);
                    if (vrat > 110)
                    {
                        vrat = 110;
                    }

                    fracg = obj.MolWt / 29.0;
                    double exitpres = obj.InletPressure;
                    // The cast to IFlaresimExitVelocity is needed to reach the exit temperature,
                    // and a calculator of another type ends in false. a3 is fracg times air over
                    // exit temperature, and its square root scales vrat into tzus.
                    double exittemp = ((IFlaresimExitVelocity)obj.ExitVelocityCalculator).TipObject.ExitTemperature.Value;
                    a3 = fracg * obj.AirTemperature / exittemp;

                    tzus = vrat * System.Math.Sqrt(a3);

                    // Example: LEL 5, vrat 10 and fracg 1 give 0.5, the boundary case that still
                    // takes the first power law.
                    bzussq = 0.01 * mLEL * vrat * fracg;

                    // Both laws give a dimensionless length, lamfact. bzussq 0.5 gives
                    // 2.04/0.5^1.03, about 4.17; bzussq 1 on the second law gives 2.51.
                    if (bzussq <= 0.5)
                    {
                        lamfact = 2.04 / System.Math.Pow(bzussq, 1.03);
                        // a0 is the upper bracket later used for each point's bisection. When
                        // lamfact is above 2.35 it is simply lamfact - 1.65, so lamfact 2.51 gives
                        // 0.86.
                        a0 = lamfact - 1.65;
                        System.Math.Pow(a0, 0.28);
                    }
                    else
                    {
                        lamfact = 2.51 / System.Math.Pow(bzussq, 0.625);
                        if (lamfact > 2.35)
                        {
                            a0 = lamfact - 1.65;
                            System.Math.Pow(a0, 0.28);
                        }
                        else
                        {
                            // Bisection for the x where lamfact - 1.04x - 2.05x^0.28 is zero,
                            // bracketed by 0 and lamfact. If the two ends share a sign no root is
                            // sought and a0 becomes 0.
                            xy = 0;
                            sr1 = lamfact - (1.04 * xy) - (2.05 * System.Math.Pow(xy, 0.28));
                            xx = lamfact;
                            sr2 = lamfact - (1.04 * xx) - (2.05 * System.Math.Pow(xx, 0.28));
                            if (sr1 * sr2 > 0.0)
                            {
                                b = false;
                            }
                            else
                            {
                                b = false;
                                if (sr1 < 0.0)
                                {
                                    azustheta = xy;
                                    qq = xx - xy;
                                }
                                else
                                {
                                    azustheta = xx;
                                    qq = xy - xx;
                                }

                                // Each pass halves the step and moves the estimate only onto
                                // points where the residual is negative, so the result approaches
                                // the root from that side. It stops once the step falls below
                                // 1e-4; after 100 halvings without that, b stays false.
                                for (j = 0; j < 100; j++)
                                {
                                    qq = 0.5 * qq;
                                    xx = azustheta + qq;
                                    sr2 = lamfact - (1.04 * xx) - (2.05 * System.Math.Pow(xx, 0.28));
                                    azustheta = (sr2 < 0.0) ? xx : azustheta;
                                    if (System.Math.Abs(qq) < 1e-4 || sr2 == 0.0)
                                    {
                                        b = true;
                                        break;
                                    }
                                }
                            }

                            if (b)
                            {
                                a0 = azustheta;
                                System.Math.Pow(a0, 0.28);
                            }
                            else
                            {
                                a0 = 0;
                            }
                        }
                    }

                    // Flame length is lamfact times tzus times the diameter: 4, 10 and 0.5 give
                    // 20.
                    bzusreasq = lamfact * tzus * dbpow;
                    mFlameLength = lamfact * tzus * dbpow;

                    n = obj.FlameElements;
                    // Example: lamfact 5 and 10 elements give dimensionless steps of 0.5.
                    delrr = lamfact / n;

                    bzuspcpt = new double[n + 1];
                    dpppt = new double[n + 1];
                    brloc = new double[n + 1];
                    
                    bzuspcpt[0] = 0;
                    dpppt[0] = 0;
                    brloc[0] = 0;

                    for (i = 1; i <= n; i++)
                    {
                        bzuspcpt[i] = delrr * i;
                        // Past 2.35 the offsets are closed form: s = 3.0 gives a horizontal offset
                        // of 1.35 and a vertical one of 2.05 × 1.35^0.28, about 2.23.
                        if (bzuspcpt[i] > 2.35)
                        {
                            dpppt[i] = bzuspcpt[i] - 1.65;
                            brloc[i] = 2.05 * System.Math.Pow(dpppt[i], 0.28);
                        }
                        else
                        {
                            // Closer to the tip, the same bisection solves s - 1.04x - 2.05x^0.28
                            // = 0 between 0 and a0 with a finer 1e-5 stop. If 0 and a0 do not
                            // bracket a root, the point goes straight up, with horizontal 0 and
                            // vertical s.
                            xy = 0;
                            sr1 = bzuspcpt[i] - (1.04 * xy) - (2.05 * System.Math.Pow(xy, 0.28));
                            xx = a0;
                            sr2 = bzuspcpt[i] - (1.04 * xx) - (2.05 * System.Math.Pow(xx, 0.28));
                            if (sr1 * sr2 > 0)
                            {
                                b = false;
                            }
                            else
                            {
                                b = false;
                                if (sr1 < 0.0)
                                {
                                    azustheta = xy;
                                    qq = xx - xy;
                                }
                                else
                                {
                                    azustheta = xx;
                                    qq = xy - xx;
                                }

                                for (j = 0; j < 100; j++)
                                {
                                    qq = 0.5 * qq;
                                    xx = azustheta + qq;
                                    sr2 = bzuspcpt[i] - (1.04 * xx) - (2.05 * System.Math.Pow(xx, 0.28));
                                    azustheta = (sr2 < 0.0) ? xx : azustheta;
                                    if (System.Math.Abs(qq) < 1e-5 || sr2 == 0.0)
                                    {
                                        b = true;
                                        break;
                                    }
                                }
                            }

                            if (b)
                            {
                                dpppt[i] = azustheta;
                                brloc[i] = 2.05 * System.Math.Pow(dpppt[i], 0.28);
                            }
                            else
                            {
                                dpppt[i] = 0.0;
                                brloc[i] = bzuspcpt[i];
                            }
                        }
                    }

                    // Converts both offset tables from dimensionless values to lengths with the
                    // same factor as the flame length.
                    for (i = 0; i <= n; i++)
                    {
                        dpppt[i] = dpppt[i] * tzus * dbpow;
                        brloc[i] = brloc[i] * tzus * dbpow;
                    }

                    // The tip is placed first because every later point, and each midpoint, is an
                    // offset from ShapeVector[0].
                    obj.ShapeVector[0].MoveTo(obj.TipLocation.X, obj.TipLocation.Y, obj.TipLocation.Z);

                    for (i = 1; i <= n; i++)
                    {
                        // The horizontal offset follows the turned wind direction, and the
                        // vertical offset is added to the tip height.
                        uj = obj.ShapeVector[0].X + (dpppt[i] * cwind);
                        dv = obj.ShapeVector[0].Y + (dpppt[i] * swind);
                        qq = obj.ShapeVector[0].Z + brloc[i];

                        obj.ShapeVector[i].MoveTo(uj, dv, qq);
                    }

                    #endregion calculate
                }
                else
                {
                    // Zero flame length: every shape point sits on the tip, and dpppt stays null
                    // so the midpoint loop below is skipped.
                    mFlameLength = 0.0;
                    obj.ShapeVector[0].MoveTo(obj.TipLocation.X, obj.TipLocation.Y, obj.TipLocation.Z);
                    for (i = 0; i <= obj.FlameElements; i++)
                    {
                        uj = obj.FlameStart.X;
                        dv = obj.FlameStart.Y;
                        qq = obj.FlameStart.Z;
                        obj.ShapeVector[i].MoveTo(uj, dv, qq);
                    }
                }

                //flames are never shorter than the shortest element, so even if flame length is zero, we'll get here. 
                if (dpppt != null)
                {
                    for (i = 1; i <= obj.FlameElements; i++)
                    {
                        // Divides back by tzus*dbpow to get a dimensionless offset. The weights
                        // here put MidPosition on the outer end, as in the base class.
                        azustheta = (((1.0 - obj.MidPosition) * dpppt[i - 1]) + (obj.MidPosition * dpppt[i])) / (tzus * dbpow);
                        // The height is recomputed from the blended horizontal offset on the same
                        // 2.05x^0.28 curve rather than blended itself.
                        bzusreasq = 2.05 * System.Math.Pow(azustheta, 0.28);
                        uj = obj.ShapeVector[0].X + (azustheta * (tzus * dbpow) * cwind);
                        dv = obj.ShapeVector[0].Y + (azustheta * (tzus * dbpow) * swind);
                        qq = obj.ShapeVector[0].Z + (bzusreasq * (tzus * dbpow));
                        obj.MidPointVector[i - 1].MoveTo(uj, dv, qq);
                    }
                }

                bzuspcpt = null;
                dpppt = null;
                brloc = null;
            }
            catch (Exception)
            {
                // Any exception, the argument checks included, yields false; points already moved
                // stay moved.
                B = false;
            }

            return B;
        }
    }
}
