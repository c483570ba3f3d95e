/*
 * Models a flare flame as a conic frustum for the Chamberlain method and computes radiant heat
 * flux at a receptor. PreCalculate must run first: it takes exit velocity, jet velocity, Mach
 * number, source diameter and jet density from the exit velocity calculator. It then finds the
 * radiated fraction, the jet-to-wind angle and the flame length, and when the length is nonzero it
 * finds tilt, lift-off, frustum length, base and tip widths and builds the frustum. Calculate sums
 * face view factors and multiplies them by surface emissive power and transmissivity; for a
 * Max-oriented receptor it searches two rotation angles for the highest flux.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Flaresim;
using Flaresim.Math;
using Flaresim.ErrorHandling;
using Flaresim.FlaresimThermo;


namespace  Flaresim.Engineering
{

	#region ChamberlainRadiation
	[Guid("1D957B98-4BA6-415e-9519-A6047293B1A2")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(false)]
	public class ChamberlainRadiation : Radiation, IChamberlainRadiation, IRadiation
	{
		#region fields

        /// <summary>
        /// Midpoint of the first and last frustum points, used as the distance origin for
        /// atmospheric transmissivity.
        /// </summary>
        private fsePoint fcentre;
        
        private ConicFrustum3D frustum;
		
		/// <summary>
		/// Flame tilt angle in radians, capped at π; CalculateFrustumLiftOff treats exactly 0 and
		/// exactly π as special cases.
		/// </summary>
		private double alpha = Constants.Defines.UNKNOWN;
		
		private double alphab = Constants.Defines.UNKNOWN;
		
		/// <summary>
		/// Lift-off distance along the frustum axis before tilting, exposed as LiftOff.
		/// </summary>
		private double b = Constants.Defines.UNKNOWN;
		
		/// <summary>
		/// Source diameter received from the exit velocity calculator.
		/// </summary>
		private double Ds = Constants.Defines.UNKNOWN;
		
		private double Fs = Constants.Defines.UNKNOWN;
		
		private double Lb = Constants.Defines.UNKNOWN;
		
		/// <summary>
		/// Flame length in still air after LengthFactor; Lb is this value after wind and angle
		/// factors.
		/// </summary>
		private double Lb0 = Constants.Defines.UNKNOWN;
		
		/// <summary>
		/// Receives the Mach number from the exit velocity calculator.
		/// </summary>
		private double mj = Constants.Defines.UNKNOWN;
		
		/// <summary>
		/// Frustum length, never negative.
		/// </summary>
		private double Rl = Constants.Defines.UNKNOWN;
		
		private double rhoj = Constants.Defines.UNKNOWN;
		
		private double sep = Constants.Defines.UNKNOWN;
		
		private double tau = Constants.Defines.UNKNOWN;
		
		/// <summary>
		/// Angle between the jet direction and WindDirection, clamped to π/4..3π/4, or π/2 for a
		/// vertical tip.
		/// </summary>
		private double thetajv = Constants.Defines.UNKNOWN;
		
		private double uj = Constants.Defines.UNKNOWN;
		
		/// <summary>
		/// Exit velocity; zero gives a zero flame length and no frustum update.
		/// </summary>
		private double vel = Constants.Defines.UNKNOWN;
		
		private double VF = Constants.Defines.UNKNOWN;
		
		/// <summary>
		/// W1 is the frustum base diameter and W2 its tip diameter.
		/// </summary>
		private double W1 = Constants.Defines.UNKNOWN;
		
		private double W2 = Constants.Defines.UNKNOWN;

		#endregion fields

		#region constructors

		/// <summary>
		/// Initialises a new instance of the <see cref="ChamberlainRadiation">ChamberlainRadiation</see>
		///  class to the default values.
		/// </summary>
		public ChamberlainRadiation()
			
		{
            // Creates an empty point and frustum so FlameStart, FlameEnd and BuildFrustum's resize
            // path always have an object.
            CommonConstructor();
		}

		/// <summary>
		/// Initialises a new instance of the <see cref="ChamberlainRadiation">ChamberlainRadiation</see>
		///  class to the supplied arguments.
		/// </summary>
		/// <param name="X">Flame X location</param>
		/// <param name="Y">Flame Y location</param>
		/// <param name="Z">Flame Z location</param>
		/// <param name="Angle1">Flame orientation</param>
		/// <param name="Angle2">Flame tilt</param>
		public ChamberlainRadiation( double X, double Y, double Z, double Angle1, double Angle2):
			base(X,Y,Z,Angle1,Angle2 )
		{
            CommonConstructor();
        }

		#endregion constructors

		#region properties

		public double Alpha
		{
			get { return alpha; }
		}
    		
		#endregion properties

		#region methods
		
		public override bool ClearResults()
		{
			try 
			{
                // Only scalar results are reset; the frustum and its centre keep their last
                // geometry.
                alpha   = Constants.Defines.UNKNOWN;
                alphab  = Constants.Defines.UNKNOWN;
                b       = Constants.Defines.UNKNOWN;
                Ds      = Constants.Defines.UNKNOWN;
                Fs      = Constants.Defines.UNKNOWN;
                Lb      = Constants.Defines.UNKNOWN;
                Lb0     = Constants.Defines.UNKNOWN;
                mj      = Constants.Defines.UNKNOWN;
                Rl      = Constants.Defines.UNKNOWN;
                rhoj    = Constants.Defines.UNKNOWN;
                sep     = Constants.Defines.UNKNOWN;
                thetajv = Constants.Defines.UNKNOWN;
                tau     = Constants.Defines.UNKNOWN;
                uj      = Constants.Defines.UNKNOWN;
                VF      = Constants.Defines.UNKNOWN;
                W1      = Constants.Defines.UNKNOWN;
                W2      = Constants.Defines.UNKNOWN;
                
                return true;
            }
			catch (Exception)
			{
				return false;
			}
			
		}
        
        /// <summary>
        /// Returns false when the angle search fails to converge or an exception occurs, and true
        /// otherwise.
        /// </summary>
        public override bool Calculate(ref Receptor3D Target, ref Shield3DCollection Shields)
		{
			double[] type  = new double[] { System.Math.PI / 4.0, System.Math.PI / 4.0 };
            
            double[] initialGuess = new double[] {0.1, 0.1};
            
            double[] result = new double[] { Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN };
            
            bool converge = true;
            
            try
            {
                // For a fixed receptor orientation the flux is computed directly.
                if (Target.PlaneOrientation != Receptor3D.Orientation.Max) 
                {
                    mHeatFlux = CalculateHeatFlux (ref Target, ref Shields);
                } 
                else 
                {
                    // The base fields are set so that HeatFluxFromPlaneFunction can reach the
                    // receptor and shields during the search.
                    mShields = Shields;
                    mTarget = Target;	
                
                    Flaresim.Math.MultiVariableFunction function = new Flaresim.Math.MultiVariableFunction(HeatFluxFromPlaneFunction);
                    // Searches two angles from 0.1, 0.1 with π/4 entries in type, tolerance 0.0001
                    // and at most 100 iterations, and the minimised value is negated into
                    // mHeatFlux.
                    Flaresim.Math.Minimization converger = new Flaresim.Math.Minimization(function, 2, 0.0001, 100);  

                    converge = converger.Solve(type, initialGuess, ref result);

                    mHeatFlux = -function.Invoke(result, 2);
                
                    if(converge) 
                    {
                        Target.SetRotation (result[0], result[1]);
                        mHeatFlux = CalculateHeatFlux (ref Target, ref Shields);
                    }
                    else 
                    {
                        // Without convergence the receptor is reset to zero rotation and the flux
                        // at that orientation is reported, while the method returns false.
                        Target.SetRotation (0.0, 0.0);
                        mHeatFlux = CalculateHeatFlux (ref Target, ref Shields);
                    }
                }
            }
            catch (Exception)
            {
                mHeatFlux = Constants.Defines.UNKNOWN;
                return false;
            }
            return converge;
		}

        public override fsePoint FlameEnd
        {
	        // The last and first frustum points; their midpoint becomes fcentre.
	        get {return frustum.Points[frustum.Points.Count-1];}
        }
        
        public override fsePoint FlameStart
        {
	        get {return frustum.Points[0];}
        }
        
        public ConicFrustum3D Frustum 
        {
            get {return frustum;}
        }
        
        public double FrustumLength
        {
	        get{return Rl;}
        }
        
        public double FrustumW1
        {
	        get{return W1;}
        }
        
        public double FrustumW2
        {
	        get{return W2;}
        }
        
        public double LiftOff
        {
            get{return b;}
        }

		public override bool PreCalculate()
		{
			try
			{
                // Failed validation is turned into an exception so it takes the same path as other
                // failures: UNKNOWN flux and false.
                if (!ValidateData())
                {
                    throw new InvalidOperationException("Incomplete Data");
                }
				
				// Argument order matches the calculator's Velocity, JetVelocity, MachNo, Diameter,
				// Density parameters.
				mExitVelocityCalc.Calculate(ref vel,ref uj,ref mj,ref Ds, ref rhoj);

				CalculateFractionHeatRadiated ();
				
				CalculateThetajv ();
				
				// The order matters: alpha needs Lb0 and thetajv, lift-off needs alpha and Lb,
				// frustum length needs b, and BuildFrustum needs every width and length.
				CalculateFlameLength ();
				
                // With zero flame length the earlier frustum stays in place, and CalculateHeatFlux
                // later returns 0.
                if (!generics.IsZero(mFlameLength))
                {
                    CalculateAlpha ();
                    CalculateFrustumLiftOff ();
                    CalculateFrustumLength ();
                    CalculateFrustumBase ();
                    CalculateFrustumTip ();
                    BuildFrustum ();
                }
			}
			catch (Exception)
			{
				mHeatFlux = Constants.Defines.UNKNOWN;
                return false;
			}
            return true;
		}
		
        public double SEP 
        {
	        get {return sep;}
        }

        #region Helpers
        
        private void BuildFrustum()
        {
            
            double angA = 0.0;
            double angB = 0.0;
            
            try
            {
                // An existing frustum is resized and moved back to the origin, so each transform
                // below starts from the same place.
                if (frustum == null) 
                {
                    frustum = new ConicFrustum3D(Rl, W1, W2);
                }
                else 
                {
                    frustum.Length = Rl;
                    frustum.DiameterBase = W1;
                    frustum.DiameterTop = W2;
                    frustum.MoveTo(0.0, 0.0, 0.0);
                }
                // Shifts by the lift-off, then turns by the negative tip orientation about Y.
                frustum.MoveTo(b,0.0,0.0);
                frustum.RotateY(-mTipOrientation);
                // A vertical tip (orientation within 0.0001 of π/2) always tilts by +alpha and is
                // later turned about Z toward WindDirection.
                if (Flaresim.Math.Equality.IsSame(mTipOrientation,System.Math.PI / 2,0.0001))
                {
                    angB = alpha;
                }
                else
                {
                    angA = WindDirection(mWindAngle) - mTipAngle;
                    // When the wind-to-tip angle lies strictly between π/2 and 1.5π in magnitude
                    // the tilt sign flips; e.g. WindDirection π with tip angle 0 gives angA = π
                    // and a tilt of −alpha.
                    if (System.Math.Abs(angA) > System.Math.PI / 2 && System.Math.Abs(angA) < 1.5 * System.Math.PI)
                    {
                        angB = -alpha;
                    }
                    else
                    {
                        angB = alpha;
                    }

                }

                // The tilt is about the first frustum point, so that point stays fixed while the
                // rest of the frustum swings.
                frustum.RotateY(angB, frustum.Points[0]);
                if (Flaresim.Math.Equality.IsSame(mTipOrientation,System.Math.PI / 2,0.0001))
                    frustum.RotateZ(WindDirection(WindAngle), null);
                else
                    frustum.RotateZ(mTipAngle);
                // The final translation places the flame relative to the tip location.
                frustum.MoveBy(TipLocation.X,TipLocation.Y,TipLocation.Z);
                fcentre = 0.5 * (frustum.Points[0] + frustum.Points[frustum.Points.Count-1]);
			}
            catch(Exception e)
            {
                throw new fsexFlaresimException("Error Building Frustum", e);
            }
        }
        
        private void CalculateAlpha()
        {
            double h;
            double X; 
            double hr;
        
            
            try
            {
                // The Richardson number on the still-air length scales the deflection, and h adds
                // a correction that is zero when thetajv is π/2.
                hr = Richardson(Lb0,Ds,uj);
                X = VelocityRatio(WindSpeed, uj);
                h = (thetajv - System.Math.PI / 2) * (180.0 / System.Math.PI) * (1 - System.Math.Exp(-25.6*X));
        		
                // The two branches meet near X = 0.05: 8000·0.05 = 400 against 1726·sqrt(0.024) +
                // 134 ≈ 401, both divided by hr.
                if (X <= 0.05)
                {
                    alpha = 8000 * X / hr + h;
                }		
                else
                {
                    alpha = (1726 * System.Math.Sqrt(X - 0.026)+ 134) / hr + h;
                }

                alpha *= System.Math.PI / 180.0;
                // Only an upper cap at π is applied, after the conversion from degrees.
                alpha = alpha > System.Math.PI ? System.Math.PI : alpha;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Error Calculating Alpha", e);
            }
        }

        private double CalculateAlphaModifier()
        {
            double d = mTip.Diameter.CalculationValue;
            // Normalises Lb0 by a power of the tip diameter; zetaq switches formula at x = 0.665,
            // and the result is the first mass flow over a reference based on d² and zetaq.
            double x = Lb0 / (174.83 * System.Math.Pow(d, 0.8794));
            double zetaq;
            if (x > 0.665)
            {
                zetaq = 2.0074 * System.Math.Pow(x, 2) - 1.0103 * x + 0.0185;
            }
            else
            {
                zetaq = 0.7873 * System.Math.Pow(x, 2.9013);
            }

            double qref = 255.42 * System.Math.Pow(d, 2) * zetaq;
            return mMassFlow[0] / qref;
        }

        private void CalculateEffectiveViewFactor(Receptor3D Target, Shield3DCollection Shields)
        {
	        double Alp = 0.0;
	        double cosA = 0.0;
	        double cosB = 0.0;
	        double Dst = 0.0;
            int i;
            int n;
            double transm = 0.0;
            
            try
            {
                // An explicit check replaces a bare null dereference with a message, which is then
                // wrapped below.
                if (frustum == null)
                {
                    throw new NullReferenceException ("Null Frustum");
                }
                n = frustum.Faces.Count;
                VF = 0.0;
                for (i=0 ; i <n ; i++)
                {
                    Alp = frustum.Faces[i].Area();
                    cosA = System.Math.Cos(frustum.Faces[i].AngleBetweenNormalAndPoint(Target.Location));
                    // Only faces whose normal points toward the target (cosA > 0) contribute.
                    if (cosA > 0.0)
                    {
                        cosB = System.Math.Cos(Target.AngleBetweenNormalAndPoint(frustum.Faces[i].Centroid));
                        if (Shields != null) 
                        {
                            transm = Shields.Transmissivity (mFlameTemperature,
                                                             frustum.Faces[i].Centroid,
                                                             Target.Location);
                            // A zero shield transmissivity becomes 1e-7, so a fully blocked face
                            // still adds a tiny amount.
                            transm = (transm == 0.0) ? 0.0000001 : transm;
                        }
                        else
                        {
                            transm = 1.0;
                        }
                        Dst = frustum.Faces[i].Centroid.Distance(Target.Location);
                        // Each face adds area·cosA·cosB/distance²·transmissivity, and the total is
                        // divided by π afterwards.
                        VF +=  (Alp * cosA * cosB) / (Dst * Dst) * transm;
                    }
                }
                VF /= System.Math.PI;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Error Calculating EffectiveView Factor", e);
            }
        }
        
        private void CalculateFlameLength()
        {

	        double a = 0.0;
	        double fR = 0.0;
            double h = 0.0;
            double S = 0.0;
            
            try
            {
                // Zero exit velocity means no flame; the frustum steps in PreCalculate are
                // skipped.
                if (generics.IsZero(vel))
                {
                    mFlameLength = 0.0;
                }
                else
                {
                    // The hydrogen variant needs a fluid composition, because the residual
                    // function reads mole fractions.
                    if (!Tip.PrimaryFluid.HasComposition && 
					    Tip.GetFlameLengthMethod()=="Modified Chamberlain-H2")
                {
                    throw new fsexFileException ("The Modified Chamberlain-H2 method can't be solved with only fluid properties, " +
					    "please specify the fluid to be pure Hydrogen.");
                }                    
                fR = 0.0;
                // The upper bracket for the root search grows with the heat release as
                // 0.0331·Q^0.4776; the lower bracket is 0.
                a = 0.0331 * System.Math.Pow(RadiationHelper.HeatRelease(MassFlow[0], HeatingValue[0]), 0.4776);
                RootFinder PR = new BrentRootFinder(new UnaryFunction(FlameLengthInStillAirFunction), 250, 0.1e-3);
              
                // Lb0 is the length at which FlameLengthInStillAirFunction returns zero, found by
                // the Brent solver with settings 250 and 1e-4.
                Lb0 = PR.Solve(fR,a, false) ;
                Lb0 *= LengthFactor;
                // The wind factor is 1 at zero wind and tends toward 0.49; e.g. 5 m/s gives 0.49 +
                // 0.51·e^−2 ≈ 0.559.
                S = 0.49 + 0.51 * System.Math.Exp(-0.4 * WindSpeed);
                // With thetajv clamped to 45°..135°, this factor ranges from about 1.273 down to
                // 0.727.
                h = 1 - 0.00607 * (thetajv - System.Math.PI / 2) * (180.0 / System.Math.PI);
                Lb = Lb0 * S * h;
                mFlameLength = Lb;
                }
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Error Calculating Flame Length", e);
            }
        }

        private void CalculateFractionHeatRadiated()
        {
	        try 
	        {
		        // JetVelocity must be set before Calculate, because the radiated fraction is
		        // computed from it.
		        FractionHeatRadiatedCalculator.JetVelocity = uj;
		        Fs = FractionHeatRadiatedCalculator.Calculate();
	        }
	        catch (Exception e)
	        {
		        throw new fsexFlaresimException ("Error Calculating Fraction Heat Radiated", e);
	        }
        }

        private void CalculateFrustumBase()
        {
            double exA = 0.0;
	        double beta = 0.0;
	        double phi = 0.0;
	        double expW = 0.0;
            double expPhi = 0.0;
            double exp = 0.0;
            
            try
            {
                // beta is wind over jet velocity; the Richardson number here uses Ds as its
                // length.
                beta = VelocityRatio (WindSpeed, uj);
                // Richardson number based on the source diameter.
                double ri = Richardson (Ds, Ds, uj);
                exA = (0.8 + 1000 * System.Math.Exp (- 100 * beta)) * beta;
                phi  = 1.5 + 13.5 * System.Math.Exp(-6 * beta);
                expPhi = -70 * System.Math.Pow(ri, exA);
                expW = 1 - System.Math.Sqrt(thermoBase.AirDensity(mAtmPressure, mAirTemperature)/ rhoj) / 15;
                exp = 1 - expW * System.Math.Exp(expPhi);
                // With beta = 0, exA is 0, so the Richardson term equals 1 and exp(−70) is
                // negligible; phi is 15, giving W1 ≈ 15·Ds.
                W1 = Ds * phi * exp;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Error Calculating Frustum baseEmm", e);
            }
        }
        
        private void CalculateFrustumLength()
        {
            double gamma     = 0.0;
            double omega     = 0.0;
	        
            try
            {
                gamma = System.Math.Sin(alpha)*System.Math.Sin(alpha);
                omega = Lb*Lb - b*b*gamma;
                if (omega > 0.0)
                {
                    // Chord-like geometry: with alpha = 0 this reduces to Lb − b, e.g. b = 0.2·Lb
                    // gives Rl = 0.8·Lb; negative or imaginary cases become 0.
                    Rl = System.Math.Sqrt(omega) - b*System.Math.Cos(alpha);
                }		
                else
                {
                    Rl = 0.0;
                }		
                if (Rl < 0.0) 
                { 
                    Rl = 0.0;
                }
            }
            catch (Exception)
            {
                throw new fsexFlaresimException("Error Calculating Frustum Length");
            }
        }

        private void CalculateFrustumLiftOff()
        {
	        double al         = 0.0;
            double beta         = 0.0;
        
            try
            {
                // Exact 0 and π are handled apart because sin(alpha) is zero there; for small
                // alpha the general formula approaches al·Lb, and al is 0.2 at beta = 0.
                if (alpha == 0) 
                {
                    b = 0.2 * Lb;
                }
                else if (alpha == System.Math.PI)
                {
                    b = 0.015 * Lb;
                }
                else 
                {
                    beta = VelocityRatio (WindSpeed, uj);
                    al = 0.185 * System.Math.Exp (-20 * beta) + 0.015;
                    alphab = alpha * (1 - al);
                    // al falls from 0.2 at zero wind toward 0.015 in strong wind.
                    b = Lb * System.Math.Sin(al * alpha) /System.Math.Sin(alpha);
                }
            }
            catch (Exception)
            {
                throw new fsexFlaresimException("Error Calculating Frustum Lift Off");
            }
        }
        
        private void CalculateFrustumTip()
        {
	        double beta     = 0.0;
	        double gamma    = 0.0;
	        double delta    = 0.0;
            
            try
            {
                beta = VelocityRatio (WindSpeed, uj);
                gamma = 0.31 + 0.18 * System.Math.Exp(-1.5 * beta);
                delta = 1 - 0.47 * System.Math.Exp(-25 * beta);
                // At zero wind gamma is 0.49 and delta is 0.53, so W2 ≈ 0.26·Lb; both factors move
                // with beta.
                W2 = Lb * gamma * delta;
            }
            catch (Exception)
            {
                throw new fsexFlaresimException("Error Calculating Frustum Tip");
            }
        }

        protected override double CalculateHeatFlux(ref Receptor3D Target, ref Shield3DCollection Shields)
        {
            int i;
            int n;
            double HeatFlux = 0.0;
            
            try
            {
                // Zero flame length returns 0 flux without touching the shields.
                if (!generics.IsZero(mFlameLength))
                {
                    // Shields must be non-null here, since Count is read before any null check.
                    for (n = Shields.Count, i = 0; i < n; i++) 
                    {
                        // Long water screens get the current flame temperature and are
                        // precalculated before transmissivities are asked for.
                        if ((Shields[i].TransmissivityCalculator as LongWaterScreen) != null)
                        {
                            (Shields[i].TransmissivityCalculator as LongWaterScreen).FlameTemperature = mFlameTemperature;
                            Shields[i].TransmissivityCalculator.PreCalculate();
                        }
                    }

                    CalculateSEP();
                    CalculateEffectiveViewFactor(Target, Shields);
                    CalculateTau(Target.Location);
				
                    // A view factor below 1e-12 yields a fixed 100000.0 instead of the product.
                    if (VF < 0.000000000001)
                    {
                        HeatFlux = 100000.0;		
                    }
                    else	
                    {
                        HeatFlux = VF * sep * tau;
                    }
                }
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Exception calculating heat flux in Chamberlain method", e);
            }
            return HeatFlux;
        }

        private void CalculateSEP()
        {
	        try 
	        {
                if (frustum == null) 
                {
                    throw new fsexFlaresimException("Null Frustum");
                }

		        // Surface emissive power is the radiated fraction times the heat release of both
		        // streams, divided by the total frustum face area.
		        sep = Fs * 
			      RadiationHelper.HeatRelease(mMassFlow[0], mHeatingValue[0], mMassFlow[1], mHeatingValue[1]) / 
			      frustum.SurfaceAreaFaces(); 
	        }
	        catch (Exception)
	        {
		        throw new fsexFlaresimException("Error Calculating sep");
	        }
        }

        private void CalculateThetajv()
        {
	        double cosA = 0.0;
	        double a = 0.0;
	        double wd = 0.0;
            double resultant = 0.0;
            double product = 0.0;
            double VtV = 0.0;
            double VwV = 0.0;
            double[] Vt = new double[3];
            double[] Vw = new double[3];

	        try
	        {
		        // A vertical tip uses π/2 directly; otherwise the angle comes from the two
		        // direction vectors below.
		        if (Flaresim.Math.Equality.IsSame(TipOrientation, System.Math.PI / 2, 0.000001)) 
			        {thetajv = System.Math.PI / 2;}
		        else 
		        {	
                    thetajv = System.Math.PI / 2;
			        // in radians
			        double om = TipOrientation;
			        a  = TipAngle;
			        wd = WindDirection(WindAngle);
			        // computing jet flame vector
			        double h = System.Math.Cos(om);
			        double v = System.Math.Sin(om);
			        // Both vectors are unit length, so the norms are 1 and cosA equals the dot
			        // product.
			        Vt[0] = h * System.Math.Cos(a);
			        Vt[1] = h * System.Math.Sin(a);
			        Vt[2] = v;
			        // computing wind vector
			        Vw[0] = System.Math.Cos(wd);
			        Vw[1] = System.Math.Sin(wd);
			        Vw[2] = 0.0;
			        // computing product between vectors
			        product = Vt[0] * Vw[0] + Vt[1] * Vw[1] + Vt[2] * Vw[2];
			        // computing module of vectors
			        VtV = System.Math.Sqrt(Vt[0] * Vt[0] + Vt[1] * Vt[1] + Vt[2] * Vt[2]);
			        VwV = System.Math.Sqrt(Vw[0] * Vw[0] + Vw[1] * Vw[1] + Vw[2] * Vw[2]);
			        // computing cos
			        cosA = product / (VtV * VwV);
			        // return the polar angle in radians
                    thetajv = System.Math.Acos(cosA);
                    // E.g. a horizontal tip pointing along WindDirection gives cosA = 1, an angle
                    // of 0, clamped up to π/4.
                    if (thetajv < System.Math.PI / 4) 
                    {
                        thetajv = System.Math.PI / 4;
                    } 
                    else if (thetajv > 3 * System.Math.PI / 4) 
                    {
                        thetajv = 3 * System.Math.PI / 4;
                    }
                    
		        }
	        }
	        catch (Exception)
	        {
		        // Any failure falls back to π/2, which makes the angle corrections in
		        // CalculateAlpha and CalculateFlameLength neutral.
		        thetajv = System.Math.PI / 2;
	        }
        }

        private void CalculateTau(fsePoint Target)
        {
	        double D = 0.0;
	        try
	        {
                if (fcentre == null) 
                {
                    throw new NullReferenceException ("Null Frustum Centre");
                }
                // Transmissivity is taken over the distance from the frustum centre, not per face.
                D = fcentre.Distance(Target);
				tau = TransmissivityCalculator.Calculate (D);
	        }
	        catch (Exception e)
	        {
		        throw new fsexFlaresimException ("Error Calculating Transmissivity", e);
	        }
		
        }

        private void CommonConstructor()
        {
            fcentre = new fsePoint();
            frustum = new ConicFrustum3D();
        }

        private double FlameLengthInStillAirFunction(double Fl)
        {
            double Ao = 0.0;
            double Teps = 0.0;
            double Ri = 0.0;
            double Mw = 0.0;
            double n = 0.0;
            try
            {
                // For the hydrogen variant the flame temperature is set from mole fractions first,
                // which changes FlameTemperature for later use.
                if(Tip.GetFFactorMethod() == "Modified Chamberlain-H2")
                {

                    List<string> acomp = new List<string>()
	                {
		                "Methane",
		                "Ethane",
		                "Propane",
		                "Nitrogen",
		                "n-Butane",
		                "Hydrogen",
		                "Carbon monoxide",
		                "Carbon dioxide",
		                "Water"
	                };

                    Dictionary<string, double> xs = mTip.PrimaryFluid.GetMoleFractions(acomp);
                    double xc = xs["Carbon dioxide"];
                    double xw = xs["Water"];
                    double xn = xs["Nitrogen"];

                    double xm = xs["Carbon monoxide"];
                    double xh = xs["Hydrogen"];
                    double xa = xs["Methane"];
                    double xe = xs["Ethane"];
                    double xp = xs["Propane"];
                    double xb = xs["n-Butane"];
                    // Inert fractions are weighted (water 0.84, nitrogen 0.59) and combined into a
                    // temperature factor Eos, while zetahm is the H2+CO share of the combustibles
                    // listed.
                    double xos = xc + 0.84 * xw + 0.59 * xn;
                    double xhm = xh + xm;
                    double xhca = xa + xe + xp + xb;

                    double Eos = -0.7395 * System.Math.Pow(xos,2) + 0.0366 * xos + 0.9972;
                    double zetahm = xhm / (xhm + xhca);
                    double Phm = 321.08 * System.Math.Pow(zetahm, 3) - 310.88 * System.Math.Pow(zetahm,2) + 144.03 * zetahm + 2223;

                    FlameTemperature = Eos * Phm;
                }
                n = 28.0;
                Ao = System.Math.Sqrt(29 * FlameTemperature / (n * AirTemperature));
                // The Richardson number depends on the trial length Fl, so the solver has to find
                // a self-consistent length.
                Ri = Richardson(Fl, Ds, uj);
                Teps = 0.2 + 0.024 * Ri;
                Mw = MolWt / (15.816 * MolWt + 39.5);
                // Returns predicted length minus trial length; a root of this residual is the
                // still-air flame length.
                return Ds * Ao / (Mw * System.Math.Pow(Teps, 1.5)) - Fl;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Error Evaluating Flame Length In Still Air Function", e);
            }
        }
        
        private double Richardson(double Len, double Ds, double Uj)
        {
            double r;
            double u;
            
            try
            {
                // Non-positive jet velocity is replaced by 1e-6 to avoid dividing by zero, which
                // makes the number very large.
                u = Uj > 0.0 ? Uj : 1e-6;
                // Len·(g/(Ds²·u²))^(1/3).
                r = Len * System.Math.Pow(Constants.Defines.GRAVCONST / (Ds * Ds * u * u),1.0/3.0);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Error Calculating Richardson Number", e);
            }
            return r;
        }
        
        protected override bool ValidateData()
        {
			if (!base.ValidateData())
			{
				return false;
			}
            return true;
        }

        private double VelocityRatio(double Wind, double Jet)
		{
			double R = 0.0;
            // Zero jet velocity gives 0 in calm air and 1e6 otherwise; every ratio is capped at
            // 1e6, while negative ratios pass through unchanged.
            if (Jet == 0.0)
            {
                if (Wind == 0.0)
                {
                    R = 0.0;
                }
                else 
                {
                    R = 1000000;
                }
            } 
            else 
            {
                R = Wind / Jet;
            }
            R = R > 1000000 ? 1000000 : R;
            return R;
		}

        private double WindDirection(double Angle)
        {
            double  R = 0.0;
            // Turns the angle by π and wraps negative results by 2π, e.g. π/2 becomes 3π/2 and 0
            // becomes π.
            R = Angle - System.Math.PI;
            R = R < 0 ? R + 2 * System.Math.PI : R;
            return R;
        }
        
        #endregion Helpers
		#endregion methods
	}
	#endregion ChamberlainRadiation
}
