using System;
using Flaresim;
using Flaresim.FlaresimThermo;
using Flaresim.ErrorHandling;

namespace Flaresim
{
	namespace Engineering

	{
    /// <summary>
    /// Dispersion calculations - flare gases are modelled as a buoyant plume dispersion, using
    /// the approach from ANNEX A to OIAD Document 682 (which is based on the Briggs'
    /// equations).
    /// </summary>
    public class DispersionCalc
		{


        /// <summary>
        /// Creates a DispersionCalc object
        /// </summary>
        /// <param name="TheTip"> - the fswTip associated with this calculation</param>
        /// <param name="TheEnv"> - the fswEnvironment associated with this Calculation</param>
        /// <param name="SType"> - Should dispersion be calculated or the kept
        /// primary gas fluid from the tip</param>
        /// <example> This sample shows how to use the DispersionCalc constructor.
        /// <code lang="CSharp">
        /// DispersionCalc myDisp = new DispersionCalc(myFlare.Tip(0), myFlare.Environment, globals.fswDispSourceType.dstCombGas);
        /// if (myDisp.Initialise())
        /// {
        ///   if (myDisp.CalculateLineOffsets(XLoc, YLoc))
        ///   {
        ///     double val = myDisp.CalculateDWConcentration("HC", XLoc, zLoc);
        ///   }
        /// }
        /// </code>
        /// </example>
        public DispersionCalc(fswTip TheTip, fswEnvironment TheEnv, globals.fswDispSourceType SType)
			{
				_tip = TheTip;
				_env = TheEnv;
				_type = SType;

			}

        /// <summary>
        /// This is ready to prepare the internal variables for dispersion calculations.
        /// You need to call this routine before trying to calculate line offsets and concentrations
        /// </summary>
        /// <returns>true/false(success/failure)</returns>
        public bool Initialise()
			{
				try
				{

					// Order matters: the validity check runs first, and SetSourceProperties reads
					// _sourceComp when it computes the stack heat capacity.
					// CalculateFixedParameters then needs all the temperatures, molecular weights,
					// flows and source height set by the earlier steps.
					if(!CheckCalculationValid())
					{
						return false;
					}

					SetSourceLocation();
					SetSourceComposition();
					SetSourceProperties();
					CalculateFixedParameters();

					return true;
				}
				catch(Exception Ex)
				{
					throw Ex;
				}
			}

        /// <summary>
        /// Method to return a concentration value for a specified location
        /// </summary>
        /// <param name="CompName">Name of the component</param>
        /// <param name="XLoc">X value of the point to calculate concentration</param>
        /// <param name="YLoc">Y value of the point to calculate concentration</param>
        /// <param name="ZLoc">Z value of the point to calculate concentration</param>
        /// <returns>Concentration at the point</returns>
        public double CalculateConcentrationAt(string CompName, double XLoc, double YLoc, double ZLoc)
        {

            double LocalQVal = 0;
            int idx = _sourceComp.GetComponentIdx(CompName);
            if (idx < 0)
            {
                return (0);
            }
            LocalQVal = _sourceComp.GetFraction(idx).Value * _sourceFlow;

            double LocalX = XLoc - _sourceX;
            double LocalY = YLoc - _sourceY;
            double LocalDist = System.Math.Sqrt(LocalX * LocalX + LocalY * LocalY);
            double RelAngle;
            if (generics.IsZero(LocalX))
            {
                if (LocalY >= 0)
                {
                    RelAngle = 0;
                }
                else
                {
                    RelAngle = System.Math.PI;
                }
            }
            else
            {
                // Bearing of the point measured clockwise from the +Y axis. A negative X adds pi
                // to reach the western half.
                RelAngle = System.Math.PI / 2 - System.Math.Atan(LocalY / LocalX);
                if (LocalX < 0)
                {
                    RelAngle += System.Math.PI;
                }
            }
            // Points within 90 degrees of the wind direction bearing count as upwind, so _dirn is
            // the bearing the wind comes from.
            double FullAngle = System.Math.Abs(RelAngle - _dirn);
            if (FullAngle < System.Math.PI / 2 || FullAngle > System.Math.PI * 1.5)
            {
                return 0;   // Point is upwind of the plume
            }
            // After this, the cosine gives the downwind distance. With _dirn = 0 and a point at
            // (0, -100), FullAngle becomes 0 and lDWVal is 100.
            FullAngle = System.Math.PI - FullAngle;

            double lDWVal = LocalDist * System.Math.Cos(FullAngle);
            double lXWVal = System.Math.Abs(LocalDist * System.Math.Sin(FullAngle));

            return (CalcConcentration(LocalQVal, lDWVal, lXWVal, ZLoc));
        }

        /// <summary>
        /// Method to return a concentratio in volume fraction value for a specified location using fswComponent
        /// </summary>
        /// <param name="compName">Name of the component.</param>
        /// <param name="massConcentration">The mass concentration.</param>
        /// <returns>
        /// Concentration in volume fraction
        /// </returns>
        public double CalculateTraceVolumeFraction(string compName, double massConcentration)
        {
            int compIndex = -1;
            fswComponent component = null;
            dimnumber molWt = null;
            double molWtValue = -1;
            // -32766 is returned when the component or its molecular weight is null, when the
            // molecular weight is negative, or when any exception is raised. An unknown component
            // gives 0.
            double concentrationVolFrac = -32766;
            double refPressure = 101325;  //Pa
            double refTemperature = 273.15;
            double refAirDensity = 8.31446 * refTemperature / refPressure;
            double comuverter = 1000;

            try
            {

                compIndex = _sourceComp.GetComponentIdx(compName);
                if (compIndex < 0)
                {
                    concentrationVolFrac = 0;
                    return (concentrationVolFrac);
                }
                component = _sourceComp.GetComponent(compIndex);
                if (component != null)
                {
                    molWt = component.MoleWt;  // g/mole

                    if (molWt != null)
                    {
                        molWtValue = molWt.Value;
                        if (molWtValue >= 0)
                        {
                            // 8.31446*T/P is the molar volume at 0 C and 1 atm, about 0.0224
                            // m3/mol, and the factor 1000 converts kg to g. For example, 1e-6
                            // kg/m3 of a gas with molecular weight 16 gives about 1.4e-6.
                            concentrationVolFrac = massConcentration * comuverter * refAirDensity / molWtValue;
                        }
                    }
                }

            }
            catch (Exception)
            {

                concentrationVolFrac = -32766;
            }

            return (concentrationVolFrac);
        }

        /// <summary>
        /// Method to return a concentration value for a specified location.
        /// The location must first be converted from an X,Y,Z location to
        /// a distance from the Down Wind line, and a distance from the cross
        /// wind line (using the CalculateLineOffsets method)
        /// </summary>
        /// <param name="CompName">Name of the component</param>
        /// <param name="XLoc">X value of the point to calculate concentration</param>
        /// <param name="ZLoc">Z value of the point to calculate concentration</param>
        /// <returns>Concentration at the point</returns>
        public double CalculateDWConcentration(string CompName, double XLoc, double ZLoc)
			{
				double LocalQVal = 0;
				int idx = _sourceComp.GetComponentIdx(CompName);
				if(idx < 0)
				{
					return(0);
				}
				LocalQVal = _sourceComp.GetMassFraction(idx) * _sourceFlow;

				// CalculateLineOffsets must be called first to set _dwOffset and _xwOffset. A
				// negative downwind distance lies upwind and gives zero.
				double lDWVal = XLoc + _dwOffset;
				if(lDWVal < 0)
				{
					return(0);
				}
				double lXWVal = _xwOffset;

				return(CalcConcentration(LocalQVal, lDWVal, lXWVal, ZLoc));
			}

        /// <summary>
        /// This method is used to calculate the line offsets for two points in space.
        /// </summary>
        /// <remarks>LineOffsets here are normally the source and calculation points.</remarks>
        /// <param name="XBase">The X coordinate value of the desired concentration point</param>
        /// <param name="YBase">The Y coordinate value of the desired concentration point</param>
        /// <returns></returns>
        public bool CalculateLineOffsets(double XBase, double YBase)
			{
				try
				{

					double tX = XBase - _sourceX;
					double tY = YBase - _sourceY;

					double tDist = System.Math.Sqrt(tX*tX + tY*tY);

					double tAngle;
					if(generics.IsZero(tY))
					{
						if(generics.IsZero(tX))
						{
							tAngle = 0;
						}
						else if(tX > 0)
						{
							tAngle = System.Math.PI/2;
						}
						else
						{
							tAngle = System.Math.PI*1.5;
						}
					}
					else if(tY > 0)
					{
						// Here the bearing is measured from +Y as atan(x/y). Adding pi for
						// negative Y covers the southern half.
						tAngle = System.Math.Atan(tX/tY);
					}
					else
					{
						tAngle = System.Math.Atan(tX/tY) + System.Math.PI;
					}

					double pAngle = tAngle - _dirn;
					// Rotating by pi makes the cosine positive for points on the side opposite the
					// wind origin.
					pAngle = System.Math.PI - pAngle;

					_dwOffset = tDist * System.Math.Cos(pAngle);
					// Cross-wind offset keeps its sign, which does not matter because
					// CalcConcentration squares it.
					_xwOffset = tDist * System.Math.Sin(pAngle);

					return true;
				}
				catch
				{
					return false;
				}
			}

        /// <summary>
        /// OIAD Document 682, gas dispersion model. ANNEX A to OIAD Document 682.
        /// This is the central internal method for calculating concentrations
        /// </summary>
        /// <param name="Q">The Q value for the component</param>
        /// <param name="DWVal">The Distance Down Wind</param>
        /// <param name="XWVal">The Distance cross wind</param>
        /// <param name="ZVal">The height (z) value</param>
        /// <returns>Concentration of the component at the specified location</returns>
        private double CalcConcentration(double Q, double DWVal, double XWVal, double ZVal)
			{
				CalculateSigmas(DWVal);
				double lHeff = _sourceH + CalculateDeltaHeight(DWVal);

				// Wind speed is re-evaluated at the effective plume height rather than at the
				// source height.
				double lU = _velAtRef*System.Math.Pow(lHeff/_velRefHeight,_velExp);
				double lVal1 = -1 * System.Math.Pow(ZVal - lHeff, 2) / (2 * _sigmaZ*_sigmaZ);
				// Image-source term at -lHeff accounts for ground reflection of the plume.
				double lVal2 = -1 * System.Math.Pow(ZVal + lHeff, 2) / (2 * _sigmaZ * _sigmaZ);
				double lVal3 = System.Math.Exp((-1*XWVal*XWVal)/(2*_sigmaY*_sigmaY))*(System.Math.Exp(lVal1) + System.Math.Exp(lVal2));

				// Gaussian plume result. It has the units of Q per volume, mass flow here, because
				// _sourceComp is always built on a mass basis.
				return((Q/(2*System.Math.PI*lU*_sigmaY*_sigmaZ))*lVal3);

			}


        /// <summary>
        /// Calculates the Sigma-Y and Sigma-Z values for the specified downwind distance
        /// </summary>
        /// <param name="Dist">Distance in meters from source to calculation point</param>
        private void CalculateSigmas(double Dist)
			{
				// Dist must be positive. At zero, Log gives negative infinity, the sigmas become
				// zero and the concentration divides by zero.
				double lDist = Dist / 1000.0;	// Convert from m to km
				double lLog = System.Math.Log(lDist);

				if(_terrain == fswEnvironment.dispTerrain.tRural)
				{
					switch(_stability)
					{
						case fswEnvironment.stabClass.A:
							_sigmaZ = System.Math.Exp(6.035 + 2.1097 * lLog +0.277*lLog*lLog);
							_sigmaY = System.Math.Exp(5.357 + 0.8828*lLog - 0.0076*lLog*lLog);
							break;
						case fswEnvironment.stabClass.B:
							_sigmaZ = System.Math.Exp(4.694 + 1.0629*lLog + 0.0136*lLog*lLog);
							_sigmaY = System.Math.Exp(5.058 + 0.9024*lLog - 0.0096*lLog*lLog);
							break;
						case fswEnvironment.stabClass.C:
							_sigmaZ = System.Math.Exp(4.110 + 0.9201*lLog - 0.002*lLog*lLog);
							_sigmaY = System.Math.Exp(4.651 + 0.9181*lLog - 0.0076*lLog*lLog);
							break;
						case fswEnvironment.stabClass.D:
							_sigmaZ = System.Math.Exp(3.414 + 0.7371*lLog - 0.0316*lLog*lLog);
							_sigmaY = System.Math.Exp(4.230 + 0.9222*lLog - 0.0087*lLog*lLog);
							break;
						case fswEnvironment.stabClass.E:
							_sigmaZ = System.Math.Exp(3.057 + 0.6794*lLog - 0.045*lLog*lLog);
							_sigmaY = System.Math.Exp(3.922 + 0.9222*lLog - 0.0064*lLog*lLog);
							break;
						case fswEnvironment.stabClass.F:
							_sigmaZ = System.Math.Exp(2.621 + 0.6564*lLog - 0.054*lLog*lLog);
							_sigmaY = System.Math.Exp(3.533 + 0.9191*lLog - 0.007*lLog*lLog);
							break;
					}
				}
				else
				{
					switch(_stability)
					{
						case fswEnvironment.stabClass.A:
						case fswEnvironment.stabClass.B:
							// Urban sigmas are algebraic in the distance in km instead of the
							// log-quadratic rural fits.
							_sigmaZ = 240 * lDist * System.Math.Pow(1+lDist, 0.5);
							_sigmaY = 320 * lDist * System.Math.Pow(1+.4*lDist, -0.5);
							break;
						case fswEnvironment.stabClass.C:
							_sigmaZ = 200 * lDist;
							_sigmaY = 220 * lDist * System.Math.Pow(1+.4*lDist, -0.5);
							break;
						case fswEnvironment.stabClass.D:
							_sigmaZ = 140 * lDist * System.Math.Pow(1+.3*lDist, -0.5);
							_sigmaY = 160 * lDist * System.Math.Pow(1+.4*lDist, -0.5);
							break;
						case fswEnvironment.stabClass.E:
						case fswEnvironment.stabClass.F:
							_sigmaZ = 80 * lDist * System.Math.Pow(1+1.5*lDist, -0.5);
							_sigmaY = 110 * lDist * System.Math.Pow(1+.4*lDist, -0.5);
							break;
					}
				}
			}


        /// <summary>
        /// This method is calculates the delta height using the Briggs' Plume rise equation
        /// </summary>
        /// <param name="XVal">The distance down the line</param>
        /// <returns>The delta height</returns>
        private double CalculateDeltaHeight(double XVal)
			{
				// Before _xMax, plume rise grows as distance to the 2/3 power. From _xMax onward
				// it is held at _dhMax.
				if(XVal < _xMax)
				{
					return(1.6*System.Math.Pow(_FBriggs, 0.333333)*System.Math.Pow(XVal, 0.666667)/_velStack);
				}
				else
				{
					return(_dhMax);
				}
			}

        /// <summary>
        /// Internal method with main conversion checks.
        /// </summary>
        /// <returns></returns>
        private bool CheckCalculationValid()
			{

				try
				{

					// Combustion products from the flame are taken as buoyant without checking.
					if(_type == globals.fswDispSourceType.dstCombGas)
					{
						return true;
					}

					// The released gas, at its own temperature, must be lighter than air at 393 K;
					// otherwise an exception is thrown. This method either returns true or throws.
					double lEnvDens = thermoBase.IdealGasDensity(_env.Pressure.Value, _tip.PrimaryFluid.Temperature.Value, _tip.PrimaryFluid.MoleWt.Value);
					// Temp = 393K; MW = 29 (Air)
					double laDens = thermoBase.IdealGasDensity(_env.Pressure.Value, 393, 29);

					if(laDens > lEnvDens)
					{
						return true;
					}
					else
					{
						throw new fsexFlaresimException("Unable to calculate dispersion, method is valid for buoyant plumes only");
					}


				}
				catch(fsexFlaresimException Fsex)
				{
					throw Fsex;
				}
				catch(Exception Ex)
				{
					new fsexFlaresimException("Unknown exception",Ex);
					throw Ex;
				}

			}

        /// <summary>
        /// Sets the location of the dispersion source
        /// </summary>
        private void SetSourceLocation()
			{
				if(_type == globals.fswDispSourceType.dstCombGas)
				{
					// The last flame-shape point, the flame end, is used as the source location.
					int Cnt = _tip.FlameShapeSize;
					Cnt--;
					_sourceX = _tip.GetFlameY(Cnt).Value;
					_sourceY = _tip.GetFlameX(Cnt).Value;
					_sourceH = _tip.GetFlameZ(Cnt).Value;
				}
				else
				{
					_sourceX = _tip.EndOfTip.AbsY.Value;
					_sourceY = _tip.EndOfTip.AbsX.Value;
					_sourceH = _tip.EndOfTip.AbsZ.Value;
				}
			}


        /// <summary>
        /// Calculates the flowing gas composition for the dispersion calculations
        /// </summary>
        private void SetSourceComposition()
			{
				if(_type == globals.fswDispSourceType.dstCombGas)
				{
					fswComponents comps = _tip.GetCase().Components;
					_sourceComp = new fswComposition();
					_sourceComp.CompositionBasis = globals.fswBasis.bMass;
					foreach(fswTip.FlueGasComponent lFGComp in _tip.FlueGases)
					{
						// Each flue gas mass is divided by the total combustion gas mass to give
						// mass fractions.
						_sourceComp.AddComponentComp(lFGComp.Component,lFGComp.Mass.Value/_tip.TotalCombustionGasMass.Value);
					}

					_sourceFlow = _tip.TotalCombustionGasMass.Value;
				}
				else if(_type == globals.fswDispSourceType.dstFluid)
				{
					fswComponents comps = _tip.GetCase().Components;
					_sourceComp = new fswComposition();
					_sourceComp.CompositionBasis = globals.fswBasis.bMass;
					if(!_tip.PrimaryFluid.HasComposition)
					{
						throw new fsexFlaresimException(string.Format("Fluid {0} does not have a fluid composition",_tip.PrimaryFluid.Name ));
					}
					fswComposition sourceCompPrim = _tip.PrimaryFluid.Composition;

					for(int i=0; i<sourceCompPrim.Count; i++)
					{
						_sourceComp.AddComponent(sourceCompPrim.GetComponent(i),false);
						if(sourceCompPrim.CompositionBasis == globals.fswBasis.bMass)
						{
							_sourceComp.GetFraction(i).Value = sourceCompPrim.GetFraction(i).Value;
						}
						else
						{
							// Converts a mole fraction to a mass fraction as x_i * mole flow *
							// MW_i / mass flow.
							_sourceComp.GetFraction(i).Value = sourceCompPrim.GetFraction(i).Value * _tip.PrimaryMoleFlow.Value * sourceCompPrim.GetComponent(i).MoleWt.Value / _tip.PrimaryMassFlow.Value;
						}
					}

					_sourceFlow = _tip.PrimaryMassFlow.Value;

					if(_tip.TipTypeString.Value=="Combined HP/LP")	
					{
						if(!_tip.SecondaryFluid.HasComposition)
						{
							throw new fsexFlaresimException(string.Format("Fluid {0} does not have a fluid composition",_tip.SecondaryFluid.Name ));
						}
						fswComposition sourceCompSec = _tip.SecondaryFluid.Composition; 
						_sourceFlow = _tip.PrimaryMassFlow.Value + _tip.SecondaryMassFlow.Value;
						// Blends primary and secondary fractions by mass flow. If a component is
						// only in the primary, it is diluted by the primary's share. For example,
						// 0.5 at 2 kg/s with 3 kg/s of secondary becomes 0.5*2/5 = 0.2.
						for(int i=0; i<_sourceComp.Count; i++)
						{
							int k = sourceCompSec.GetComponentIdx(_sourceComp.GetComponent(i).Name);
							if(k<0)
							{
								_sourceComp.GetFraction(i).Value = _sourceComp.GetFraction(i).Value * _tip.PrimaryMassFlow.Value / _sourceFlow;
								continue;
							}

							double sm=0;
							if(sourceCompSec.CompositionBasis == globals.fswBasis.bMass)
							{
								sm = sourceCompSec.GetFraction(k).Value * _tip.SecondaryMassFlow.Value;
							}
							else
							{
								sm = sourceCompSec.GetFraction(k).Value * _tip.SecondaryMoleFlow.Value * sourceCompSec.GetComponent(k).MoleWt.Value;
							}

							_sourceComp.GetFraction(i).Value = (_sourceComp.GetFraction(i).Value * _tip.PrimaryMassFlow.Value + sm) / _sourceFlow;
						}


						// Components found only in the secondary fluid are appended afterwards.
						// The fraction is set at Count-1, so this relies on AddComponent appending
						// to the end.
						for(int i=0; i<sourceCompSec.Count; i++)
						{
							if(_sourceComp.GetComponentIdx(sourceCompSec.GetComponent(i).Name)<0)
							{
								_sourceComp.AddComponent(sourceCompSec.GetComponent(i),false);
								double sm=0;
								if(sourceCompSec.CompositionBasis == globals.fswBasis.bMass)
								{
									sm = sourceCompSec.GetFraction(i).Value * _tip.SecondaryMassFlow.Value;
								}
								else
								{
									sm = sourceCompSec.GetFraction(i).Value * _tip.SecondaryMoleFlow.Value * sourceCompSec.GetComponent(i).MoleWt.Value;
								}
								_sourceComp.GetFraction(_sourceComp.Count-1).Value = sm / _sourceFlow;
							}
						}



					}
				}
			}

        /// <summary>
        /// This sets/caculates the composition dependant properties
        /// </summary>
        private void SetSourceProperties()
			{
				fswCase lCase = this._tip.GetCase();

				_terrain = _env.TerrainClassAsEnum;
				_stability = _env.StabilityClassAsEnum;
				_velExp = fswEnvironment.GetVelocityExponent(_terrain, _stability);

				_velAtRef = _env.WindSpeed.Value;
				_velRefHeight = _env.WindReferenceHeight.Value;

				_dirn = _env.WindDirection.Value;
				// Moves a negative wind direction into the range 0 to 2pi to match the bearings
				// computed from positions.
				if(_dirn < 0)
				{
					_dirn = _dirn + 2*System.Math.PI;
				}

				_tempAir = _env.Temperature.Value;
				_mwAir = 29;
				fswComposition lAirComp = new fswComposition();
				lAirComp.AddComponent(lCase.Components.GetComponentName("Nitrogen"),false);
				lAirComp.AddComponent(lCase.Components.GetComponentName("Oxygen"),false);
				lAirComp.CompositionBasis=globals.fswBasis.bMole;
				// Air is taken as 79/21 mole percent nitrogen/oxygen, looked up by component name,
				// and is used only for the air heat capacity.
				lAirComp.GetFraction(0).Value = 0.79;
				lAirComp.GetFraction(1).Value = 0.21;
				_cpAir = thermoBase.SpecificHeatFromComp(lAirComp, _tempAir, _env.Pressure.CalculationValue);


				if(_type == globals.fswDispSourceType.dstCombGas)
				{
					_tempStack = _tip.FlameTemperature.Value;
					_cpStack = thermoBase.SpecificHeatFromComp(_sourceComp, _tempStack, _tip.TipOutletPressure.CalculationValue);
					// Mean molecular weight of the combustion gas is total mass divided by total
					// moles.
					_mwStack = _tip.TotalCombustionGasMass.Value / _tip.TotalCombustionGasMole.Value;
					double TempDens = thermoBase.IdealGasDensity(_env.Pressure.Value, _tempStack, _mwStack);
					_volFlow = _tip.TotalCombustionGasMass.Value/TempDens;
				}
				else if(_type == globals.fswDispSourceType.dstFluid)
				{
					_tempStack = _tip.ExitTemperature.Value;
					_cpStack = thermoBase.SpecificHeatFromComp(_sourceComp, _tempStack, _tip.TipOutletPressure.CalculationValue);
					_mwStack = _tip.PrimaryFluid.MoleWt.Value;
					if(_tip.TipTypeString.Value=="Combined HP/LP")	
					{
						// Mole-flow-weighted molecular weight of the combined primary and
						// secondary fluids.
						_mwStack = _mwStack * _tip.PrimaryMoleFlow.Value + _tip.SecondaryFluid.MoleWt.Value * _tip.SecondaryMoleFlow.Value;
						_mwStack/=  (_tip.PrimaryMoleFlow.Value + _tip.SecondaryMoleFlow.Value);
						
					}
					double TempDens = thermoBase.IdealGasDensity(_env.Pressure.Value, _tempStack, _mwStack);

					if(_tip.TipTypeString.Value=="Combined HP/LP")	
					{
						_volFlow = (_tip.PrimaryMassFlow.Value+_tip.SecondaryMassFlow.Value)/TempDens;
					}
					else
					{
						_volFlow = _tip.PrimaryMassFlow.Value/TempDens;
					}
					
				}
			}

        /// <summary>
        /// This calculates the parameters that are fixed for a given analysis, such as
        /// the buoyancy and the Maximum distance down line.
        /// </summary>
        private void CalculateFixedParameters()
			{
				// Briggs buoyancy flux combines a molecular-weight term and a temperature and
				// heat-capacity term, then scales by g/pi and the volumetric flow. If the stack
				// gas has the air molecular weight and the air temperature, the flux is zero.
				double lVal = (_tempAir/_tempStack) * ((_mwAir-_mwStack)/_mwAir);
				lVal = lVal + (_mwStack/_mwAir) * (_cpStack/_cpAir) * (_tempStack-_tempAir) / _tempStack;
				lVal = lVal * (9.81 / System.Math.PI) * _volFlow;
				_FBriggs = lVal;
 
				// The 55 threshold switches the distance-to-final-rise correlation, and the two
				// branches nearly meet there. For lVal = 55, the first gives about 599 m and the
				// second about 591 m.
				if(lVal < 55)
				{
					_xf = 49*System.Math.Pow(lVal, 0.625);
				}
				else
				{
					_xf = 119 * System.Math.Pow(lVal, 0.4);
				}
				_xMax = _xf;
 
				_stabBriggs = 9.81 * fswEnvironment.GetBriggsPotGradient(_stability) / _tempAir;

				// Power-law wind speed at the source height. For example, 5 m/s at a 10 m
				// reference height, a 40 m source and an exponent of 0.25 give 5 * 4^0.25 = 7.07
				// m/s. A zero source height gives zero speed, and the plume-rise divisions then
				// divide by zero.
				_velStack = _velAtRef * System.Math.Pow(_sourceH / _velRefHeight, fswEnvironment.GetVelocityExponent(_terrain, _stability));

				// In stable classes E and F, the stable-stratification rise is used when its
				// characteristic distance is shorter than _xf. Otherwise the same neutral formulas
				// as the other classes apply.
				if((_stability == fswEnvironment.stabClass.E) || (_stability == fswEnvironment.stabClass.F))
				{
					if((1.84*_velStack/System.Math.Sqrt(_stabBriggs)) < _xf)
					{
						_dhMax = 2.4 * System.Math.Pow(_FBriggs / (_velStack * _stabBriggs), 0.333333);
					}
					else if(_FBriggs < 55)
					{
						_dhMax = 21.4 * System.Math.Pow(_FBriggs, 0.75) / _velStack;
					}
					else
					{
						_dhMax = 38.7 * System.Math.Pow(_FBriggs, 0.6) / _velStack;
					}
				}
				else
				{
					if(_FBriggs < 55)
					{
						_dhMax = 21.4 * System.Math.Pow(_FBriggs, 0.75) / _velStack;
					}
					else
					{
						_dhMax = 38.7 * System.Math.Pow(_FBriggs, 0.6) / _velStack;
					}
				}
			}

			#region Variables

			fswTip _tip;
      fswEnvironment _env;
    
      fswEnvironment.dispTerrain _terrain;
      fswEnvironment.stabClass _stability;
    
      globals.fswDispSourceType _type;
            
      double _tempAir;
      double _mwAir;
      double _cpAir;
    
      double _volFlow;
        
      double _tempStack;
      double _mwStack;
      double _cpStack;
    
      double _velExp        ;
      double _velAtRef      ;
      double _velRefHeight  ;
    
      double _dirn          ;
      double _dwOffset      ;
      double _xwOffset      ;
    
      double _stabBriggs;       
      double _xf            ;
      double _xMax          ;
      double _dhMax         ;
      double _FBriggs       ;
      double _velStack      ;

      fswComposition _sourceComp;
      
      double _sourceFlow    ;
      
      double _sigmaZ;
      double _sigmaY;
      
      double _sourceX;
      double _sourceY;
      double _sourceH;
    
			#endregion
		}
	}




}
