/*
 * Provides the Brzustowski radiation method: a flame shape made of wind-bent points and a heat
 * flux summed over point sources at the segment midpoints. PreCalculate validates input and runs
 * the inherited exit velocity step, which calls the CalcFlameShape override here. It then adds
 * warnings to the tip's case for conditions outside the method's range. Calculate either evaluates
 * the flux once for a fixed receptor orientation or searches the receptor's two rotation angles
 * with a minimiser and re-evaluates at the result. The shape override repeats the
 * BrzustowskiFlameLength computation against this object's own fields, using mVel as the exit
 * velocity.
 */
using System;
using fswConstants = Flaresim.Constants.Defines;
using System.Runtime.InteropServices;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
    using Math = System.Math;

    /// <summary>
    /// Implements the Brzustowski flame shape correlation.
	/// Also supports the maximization of the heat flux at target.
	/// Because specific assumptions used by the Brzustowski flame
	/// shape correlation - such as axial symmetry of the heat
	/// radiation - make the process of calculation the maximum
	/// heat flux to be a bit complicated, this class caches a
	/// copy of the shield and target objects for quick access
	/// by other functions that are used to calculate the maximum
	/// heat flux.
	/// </summary>
    [ComVisible(false), ClassInterface(ClassInterfaceType.AutoDual), Guid("C0537EDE-F436-42fc-9046-908E10EF7CF1")]
    public class BrzustowskiRadiation : BaseMultiPointRadiation, IBrzustowskiRadiation
	{
        #region Fields

        /// <summary>
        /// Percent value read by CalcFlameShape after scaling by 0.01; separate from any LEL held
        /// by a BrzustowskiFlameLength object.
        /// </summary>
        private double mLEL = fswConstants.UNKNOWN;

        #endregion Fields

        #region Constructors
		
		public BrzustowskiRadiation() : base()
        {
		}
		
		public BrzustowskiRadiation(double X, double Y, double Z, double Angle1, double Angle2) : base(X, Y, Z, Angle1, Angle2)
        {
        }
		#endregion

        #region Overriden Functions

        /// <summary>
        /// Adds only exception handling over the base reset, which also clears the jet speed.
        /// </summary>
        public override bool ClearResults()
        {
            try
            {
                return base.ClearResults();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For a fixed target orientation this is a single flux evaluation. For Max, the receptor's
        /// two rotation angles are searched to maximise flux by minimising the negated flux.
        /// For Max, returns true only when that search converges; the fixed-orientation path
        /// returns true once the flux is computed.
        /// </summary>
        public override bool Calculate(ref Receptor3D Target, ref Shield3DCollection Shields)
        {
            //heat flux calc for (point, plane, max
            double[] startingpoints = new double[] { fswConstants.QuarterPi, fswConstants.QuarterPi };
            // The search starts at a quarter turn for both angles with steps of 0.1 rad, and
            // outputpoints receives the best angles found.
            double[] initialsteps = new double[] { 0.1, 0.1 };
            double[] outputpoints = new double[] { fswConstants.UNKNOWN, fswConstants.UNKNOWN };

            bool converged = false;

            try
            {
                // Point and plane orientations need one evaluation and count as converged unless
                // an exception occurs.
                if (Target.PlaneOrientation != Receptor3D.Orientation.Max)
                {
                    mHeatFlux = CalculateHeatFlux(ref Target, ref Shields);
                    converged = true;
                }
                else
                {
                    // Stored before the search starts so they are in place while the minimiser
                    // calls HeatFluxFromPlaneFunction.
                    mShields = Shields;
                    mTarget = Target;

                    Flaresim.Math.MultiVariableFunction hfplane = new Flaresim.Math.MultiVariableFunction(HeatFluxFromPlaneFunction);
                    Flaresim.Math.Minimization minimize = new Flaresim.Math.Minimization(hfplane, 2, 1e-4, 100);
                    converged = minimize.Solve(startingpoints, initialsteps, ref outputpoints);
                    // The flux read from the negated objective is replaced by one of the
                    // evaluations below in both branches.
                    mHeatFlux = -hfplane.Invoke(outputpoints, 2);

                    // On convergence the receptor keeps the best angles. Otherwise it is reset to
                    // zero rotation and evaluated there, and the method returns false.
                    if (converged)
                    {
                        Target.SetRotation(outputpoints[0], outputpoints[1]);
                        mHeatFlux = CalculateHeatFlux(ref Target, ref Shields);
                    }
                    else
                    {
                        Target.SetRotation(0, 0);
                        mHeatFlux = CalculateHeatFlux(ref Target, ref Shields);
                    }
                }
            }
            catch (Exception)
            {
                // UNKNOWN marks the flux as unusable for callers that check it.
                mHeatFlux = fswConstants.UNKNOWN;
                return false;
            }

            return converged;
        }

        /// <summary>
        /// Lower Explosion Level of the fuel in the flaring mixture in %
        /// </summary>
        public double LEL
        {
            get { return mLEL; }
            set { mLEL = value; }
        }

        /// <summary>
        /// Validation failure and exceptions give false with the flux set to UNKNOWN. The result of
        /// base.PreCalculate is not read, so a false from the exit velocity or shape step still
        /// leads to true here.
        /// </summary>
        public override bool PreCalculate()
        {
            try
            {
                if (!ValidateData())
                {
                    throw new System.InvalidOperationException("Incomplete Data");
                }

                base.PreCalculate();

                // Warns when TipOrientation differs from π/2 by more than 1e-6; warnings are
                // recorded on the tip's case and do not stop the calculation.
                if (System.Math.Abs(mTipOrientation - fswConstants.QuarterPi - fswConstants.QuarterPi) > 1e-6)
                {
                    mTip.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Brzustowski method not validated for angled tip {0}: ", mTip.Name)));
                }

                if (mTip.TipTypeString.Value == "WellTest")
                {
                    mTip.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Brzustowski method not validated for WellTest tip {0}: ", mTip.Name)));
                }

                // Matches the 0.001 floor that CalcFlameShape applies to wind speed.
                if (generics.IsZero(mWindSpeed))
                {
                    mTip.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Brzustowski method cannot run at wind speed of 0 m/s: a value of 0.001 m/s will be used")));
                }
            }
            catch (Exception)
            {
                mHeatFlux = fswConstants.UNKNOWN;
                return false;
            }

            return true;
        }

        #endregion Overriden Functions

        #region Overrides

        /// <summary>
        /// Same correlation as BrzustowskiFlameLength.Calculate, but it reads this object's fields
        /// and uses a 1e-4 stop in both bisections.
        /// </summary>
        protected override bool CalcFlameShape()
        {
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
            bool B = false;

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

            dbpow = ExitVelocityCalculator.Diameter;

            try
            {
                // Fresh arrays sized from mFlameElements replace the old ones, so arrays obtained
                // earlier through ShapeVector or MidPointVector no longer see updates.
                CreateShapeVectors(mFlameElements);

                // mVel comes from the exit velocity step in PreCalculate; zero or negative
                // collapses the flame onto the tip.
                if (mVel > 0)
                {
                    #region calculate

                    double JJ = TipOrientation;
                    double JBcalc = TipAngle;

                    double xwind = 0;
                    if (WindAngle > fswConstants.Pi) //adjust direction wind is going to.
                    {
                        xwind = WindAngle - fswConstants.Pi;
                    }
                    else
                    {
                        xwind = WindAngle + fswConstants.Pi;
                    }

                    cwind = System.Math.Cos(xwind);
                    swind = System.Math.Sin(xwind);

                    // Zero wind is replaced by 0.001, the value PreCalculate warns about.
                    double windspeed = WindSpeed;
                    if (windspeed < 0.001)
                    {
                        windspeed = 0.001;
                    }

                    // Example: mVel 60 and wind 3 give 20; the ratio is capped at 110.
                    vrat = mVel / windspeed;
                    if (vrat > 110)
                    {
                        vrat = 110;
                    }

                    fracg = mMolWt/ 29.0;
                    double exitpres = InletPressure;
                    double exittemp = ((IFlaresimExitVelocity)ExitVelocityCalculator).TipObject.ExitTemperature.Value;
                    // Example: fracg 0.6, air 300 and exit 600 give 0.3, so tzus is vrat ×
                    // sqrt(0.3), about 0.548 vrat.
                    a3 = fracg * mAirTemperature / exittemp;

                    tzus = vrat * System.Math.Sqrt(a3);

                    // mLEL is a percent, hence the 0.01. Example: LEL 2, vrat 20 and fracg 0.6
                    // give 0.24, which selects the first law, with lamfact about 8.9.
                    bzussq = 0.01 * mLEL * vrat * fracg;

                    if (bzussq <= 0.5)
                    {
                        lamfact = 2.04 / System.Math.Pow(bzussq, 1.03);
                        a0 = lamfact - 1.65;
                        System.Math.Pow(a0, 0.28);
                    }
                    else
                    {
                        lamfact = 2.51 / System.Math.Pow(bzussq, 0.625);
                        // For positive bzussq only this second law can give lamfact at or below
                        // 2.35, the case that needs the bisection for a0.
                        if (lamfact > 2.35)
                        {
                            a0 = lamfact - 1.65;
                            System.Math.Pow(a0, 0.28);
                        }
                        else
                        {
                            // Bisection as in BrzustowskiFlameLength: the root of lamfact - 1.04x
                            // - 2.05x^0.28 between 0 and lamfact, approached from the
                            // negative-residual side. a0 falls back to 0 if the root is not
                            // bracketed or not reached in 100 halvings.
                            xy = 0;
                            sr1 = lamfact - 1.04 * xy - 2.05 * System.Math.Pow(xy, 0.28);
                            xx = lamfact;
                            sr2 = lamfact - 1.04 * xx - 2.05 * System.Math.Pow(xx, 0.28);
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

                                for (j = 0; j < 100; j++)
                                {
                                    qq = 0.5 * qq;
                                    xx = azustheta + qq;
                                    sr2 = lamfact - 1.04 * xx - 2.05 * System.Math.Pow(xx, 0.28);
                                    azustheta = (sr2 < 0.0) ? xx : azustheta;
                                    if (System.Math.Abs(qq) < 0.0001 || sr2 == 0.0)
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

                    // Example: lamfact 8.9, tzus 11 and diameter 0.3 give a flame length of about
                    // 29.4.
                    bzusreasq = lamfact * tzus * dbpow;
                    mFlameLength = lamfact * tzus * dbpow;
                    n = mFlameElements;
                    // n comes from mFlameElements, the same count CreateShapeVectors used above,
                    // so indexes 0 to n fit mShapeVector.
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
                        // Points past 2.35 use closed-form offsets; nearer ones use bisection
                        // between 0 and a0, and go straight up by s if that fails.
                        if (bzuspcpt[i] > 2.35)
                        {
                            dpppt[i] = bzuspcpt[i] - 1.65;
                            brloc[i] = 2.05 * System.Math.Pow(dpppt[i], 0.28);
                        }
                        else
                        {
                            xy = 0;
                            sr1 = bzuspcpt[i] - 1.04 * xy - 2.05 * System.Math.Pow(xy, 0.28);
                            xx = a0;
                            sr2 = bzuspcpt[i] - 1.04 * xx - 2.05 * System.Math.Pow(xx, 0.28);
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
                                    sr2 = bzuspcpt[i] - 1.04 * xx - 2.05 * System.Math.Pow(xx, 0.28);
                                    azustheta = (sr2 < 0.0) ? xx : azustheta;
                                    if (System.Math.Abs(qq) < 0.0001 || sr2 == 0.0)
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

                    // Scaling by tzus × diameter turns both offset tables into lengths measured
                    // from the tip.
                    for (i = 0; i <= n; i++)
                    {
                        dpppt[i] = dpppt[i] * tzus * dbpow;
                        brloc[i] = brloc[i] * tzus * dbpow;
                    }

                    // Every shape point and midpoint is offset from this tip point: horizontally
                    // along the turned wind direction and vertically straight up.
                    mShapeVector[0].MoveTo(TipLocation.X, TipLocation.Y, TipLocation.Z);
                    for (i = 1; i <= n; i++)
                    {
                        uj = mShapeVector[0].X + (dpppt[i] * cwind);
                        dv = mShapeVector[0].Y + (dpppt[i] * swind);
                        qq = mShapeVector[0].Z + brloc[i];
                        mShapeVector[i].MoveTo(uj, dv, qq);
                    }

                    #endregion calculate
                }
                else
                {
                    // A non-positive velocity leaves dpppt null, so the midpoints keep the UNKNOWN
                    // coordinates CreateShapeVectors gave them.
                    mFlameLength = 0.0;
                    mShapeVector[0].MoveTo(TipLocation.X, TipLocation.Y, TipLocation.Z);
                    for (i = 0; i <= mFlameElements; i++)
                    {
                        uj = FlameStart.X;
                        dv = FlameStart.Y;
                        qq = FlameStart.Z;
                        mShapeVector[i].MoveTo(uj, dv, qq);
                    }
                }

                //flames are never shorter than the shortest element, so even if flame length is zero, we'll get here. 
                if (dpppt != null)
                {
                    for (i = 1; i <= mFlameElements; i++)
                    {
                        // The midpoint's horizontal offset blends the segment ends by
                        // mMidPosition, as in the base class, and its height is recomputed from
                        // that offset on the 2.05x^0.28 curve.
                        azustheta = ((1.0 - mMidPosition) * dpppt[i - 1] + mMidPosition * dpppt[i]) / (tzus * dbpow);
                        bzusreasq = 2.05 * System.Math.Pow(azustheta, 0.28);
                        uj = mShapeVector[0].X + azustheta * (tzus * dbpow) * cwind;
                        dv = mShapeVector[0].Y + azustheta * (tzus * dbpow) * swind;
                        qq = mShapeVector[0].Z + bzusreasq * (tzus * dbpow);
                        mMidPointVector[i - 1].MoveTo(uj, dv, qq);
                    }
                }
                bzuspcpt = null;
                dpppt = null;
                brloc = null;
            }
            catch (Exception)
            {
                B = false;
            }

            return B;
        }

        /// <summary>
        /// Treats each midpoint as a point source carrying an equal 1/n share of the released heat.
        /// That share is reduced by the fraction radiated, atmospheric transmissivity and shield
        /// transmissivity, spread over a sphere and weighted by the cosine of the angle to the
        /// receptor's normal.
        /// </summary>
        protected override double CalculateHeatFlux(ref Receptor3D Target, ref Shield3DCollection Shields)
        {
            double hlen = fswConstants.UNKNOWN;
            double trns = fswConstants.UNKNOWN;
            int i = 0;
            int n = 0;

            double hfirst = fswConstants.UNKNOWN;
            double mxjmq = fswConstants.UNKNOWN;
            double tranb = fswConstants.UNKNOWN;
            double fang = fswConstants.UNKNOWN;
            double htot = fswConstants.UNKNOWN;

            try
            {
                // The fraction radiated is fetched once; the loop below divides the heat equally
                // among the n midpoints.
                trns = FractionHeatRadiatedCalculator.Calculate();
                htot = 0.0;

                // No flux is summed when mFlameLengthApi is zero; the result is then 0.
                if (!generics.IsZero(mFlameLengthApi))
                {
                    n = MidPointVector.Length;
                    for (i = 0; i < n; i++)
                    {
                        // Distance from this midpoint to the receptor; the contribution falls with
                        // its square.
                        hlen = MidPointVector[i].Distance(Target.Location);
                        fang = System.Math.Cos(Target.AngleBetweenNormalAndPoint(MidPointVector[i]));
                        double tranaa = TransmissivityCalculator.Calculate(hlen);
                        // Shield transmissivity depends on the flame temperature and on the line
                        // from the receptor to this midpoint.
                        tranb = Shields.Transmissivity(mFlameTemperature, Target.Location, MidPointVector[i]);
                        double trn = tranaa * tranb;

                        // Both streams always enter the heat release here, whatever the tip type.
                        double hrel = RadiationHelper.HeatRelease(mMassFlow[0], mHeatingValue[0], mMassFlow[1], mHeatingValue[1]);
                        hfirst = (1.0 / (4.0 * System.Math.PI * n));

                        // Example: trn 1, trns 0.2, hrel 1e8, n 10, hlen 50 and fang 1 give 2e7 /
                        // (4π × 10 × 2500), about 63.7.
                        mxjmq = (trn * trns * hrel * hfirst) / (hlen * hlen) * fang;

                        htot += mxjmq;
                    }
                }
            }
            catch (Exception e)
            {
                // The partial sum is kept in mHeatFlux before rethrowing; Calculate catches the
                // wrapped exception and sets UNKNOWN.
                mHeatFlux = htot;
                throw new fsexFlaresimException("Exception calculating heat flux in Brzuswtowksi method", e);
            }

            mHeatFlux = htot;
            return htot;
        }

        #endregion Overrides
    }
}
