/*
 * Works out a flare tip's flame temperatures and pollutant emission rates, and lets a case study
 * read, sort and act on the tip's variables. CalcFlameTemperature balances feed, air, assist-fluid
 * and heating-value enthalpy against the enthalpy polynomials of the products, so _combGases and
 * _totalCombGasMass must already be filled when it runs. CalcEmissionRate picks a rate and basis
 * and sends the work to one of five basis methods. InitialiseCaseStudy builds the input, range and
 * result lists that the Get properties, Sort and the save actions read, so it must run before
 * them. The action list is static and is shared by every tip.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using C1.Win.C1Chart3D;


namespace Flaresim
{
	public partial class fswTip : fswObj, ICaseStudy
	{
		#region Calculation Methods

		/// <summary>
		/// Solves for the temperature at which the products' enthalpy equals the heat available,
		/// and does it twice. The first pass counts the full lower heating value and gives the
		/// adiabatic temperature. The second counts only the share that is not radiated and gives
		/// the calculated flame temperature. The second result reaches _flameTemperature only when
		/// that value is unknown or was itself calculated, so a temperature the user typed in is
		/// kept.
		/// </summary>
		private void CalcFlameTemperature()
		{
			try
			{
				// Calculate adiabatic (enthalpy driven) flame temperature
				double AssumedExcessAir = 28.84;
				// Sensible heat the feed brings above the 25 °C reference, scaled by mass flow.
				double TipEnthalpyChange = (_tipFluid[0].EnthalpyAtTemperature.Value - _tipFluid[0].EnthalpyAt25.Value) * _massFlow[0].Value;
				// Mass flow over mole weight, times stoichiometric oxygen, gives the oxygen
				// demand; dividing by 0.21 turns it into the matching amount of air, taking air as
				// 21% oxygen.
				double ExitOxygen = _tipFluid[0].StoichiometricOxygen.Value * _massFlow[0].Value / _tipFluid[0].MoleWt.Value / 0.21;
				// A null second fluid means only the primary fluid burns, and its terms are left
				// out.
				if (_tipFluid[1] != null)
				{
					TipEnthalpyChange += (_tipFluid[1].EnthalpyAtTemperature.Value - _tipFluid[1].EnthalpyAt25.Value) * _massFlow[1].Value;
					ExitOxygen += _tipFluid[1].StoichiometricOxygen.Value * _massFlow[1].Value / _tipFluid[1].MoleWt.Value / 0.21;
				}

				// Mass fractions of air; they add up to 1.0.
				double O2MassFrac = 0.23293;
				double N2MassFrac = 0.76707;
				
				double AssumedAirEnthalpyChange = 0.0;
				fswComponent P_Oxygen = GetCase().Components.GetComponentName("Oxygen");
				fswComponent P_Nitrogen = GetCase().Components.GetComponentName("Nitrogen");

				double TambF = GetCase().CalcOptions.ActiveEnvironment.Temperature.Value;
				// Coefficients 2 to 7 multiply T^0 to T^5 relative to 298.15 K. The i = 2 term is
				// always 0, since 1 − 1 = 0. For example, i = 3 adds its coefficient × (Tamb −
				// 298.15).
				for (int i = 2; i <= 7; i++)
				{
					AssumedAirEnthalpyChange += P_Oxygen.GetEnthalpy(i).Value * O2MassFrac * (System.Math.Pow(TambF, (i - 2.0)) - System.Math.Pow(298.15, (i - 2.0)));
					AssumedAirEnthalpyChange += P_Nitrogen.GetEnthalpy(i).Value * N2MassFrac * (System.Math.Pow(TambF, (i - 2.0)) - System.Math.Pow(298.15, (i - 2.0)));
				}

				//Calculate total enthalpy change of 1st Air
				double AssumedAirTotalEnthalpyChange = AssumedAirEnthalpyChange * ExitOxygen * _combAirRatio.Value * AssumedExcessAir;

				// Stays 0 when the tip has no assist fluid.
				double AssistEnthalpyChange = 0.0;
				if (_assistFluid != null )
				{
					if (_assistFluid.AssistFluidType == globals.fswAssistFluidTypeEnum.atAir)
					{
						// Air assist reuses the per-unit air enthalpy change found above, scaled
						// by the assist rate.
						AssistEnthalpyChange = AssumedAirEnthalpyChange * _assistFluidRate.Value;
					}
					else
					{
						//Calculate steam enthalpy change if > 25 deg C - steam at 125 deg C
						fswComponent P_Water = GetCase().Components.GetComponentName("Water");

						double Tsteam = 398.15;
						for (int i = 2; i <= 7; i++)
						{
							AssistEnthalpyChange += P_Water.GetEnthalpy(i).Value
								* (System.Math.Pow(Tsteam, (i - 2.0)) - System.Math.Pow(298.15, (i - 2.0)));

						}

						// The rate is applied once, after the whole polynomial has been summed.
						AssistEnthalpyChange *= _assistFluidRate.Value;
					}
				}

				// Total heat to be matched: the air, assist and feed sensible terms plus the
				// heating value, which is added next.
				double PropaneEnthalpy = AssumedAirTotalEnthalpyChange + AssistEnthalpyChange + TipEnthalpyChange;
				//+= propane lw heat value
				PropaneEnthalpy += _tipFluid[0].LHV.Value * _massFlow[0].Value;
				if (_tipFluid[1] != null)
				{
					//Supplementary Burning Fluid
					PropaneEnthalpy += _tipFluid[1].LHV.Value * _massFlow[1].Value;
				}

				//Calculate enthalpy of products of combustion
				double[] ProdEnthalpy = new double[6];
				for (int i = 0; i <= 5; i++)
				{
					ProdEnthalpy[i] = 0;
				}

				// Builds a mass-weighted mixture polynomial. ProdEnthalpy[k] holds coefficient
				// k+2, which multiplies T^k. A zero _totalCombGasMass makes the ratios non-finite.
				foreach (FlueGasComponent FGC in _combGases)
				{
					double CompMassRatio = FGC.Mass.Value / _totalCombGasMass.Value;

					for (int i = 0; i <= 5; i++)
					{
						ProdEnthalpy[i] += FGC.Component.GetEnthalpy(i + 2).Value * CompMassRatio;
					}
				}

				// Starting guess in kelvin, on the same scale as the 298.15 reference.
				double Tflame = 2200;
				double H1;

				// ProdEnthalpy[0] is the constant term and cancels against the 298.15 K reference,
				// as in the air and steam sums, so each sum starts at zero.
				H1 = 0.0;
				for (int i = 1; i <= 5; i++)
				{
					H1 += ProdEnthalpy[i] *
						(System.Math.Pow(Tflame, (i)) - System.Math.Pow(298.15, (i)));
				}

				H1 *= _totalCombGasMass.Value;

				int count = 0;

				double H2=0.0;
				double diffHeat=0.0;


				// Newton-style search using a finite-difference slope: H2 is the enthalpy 0.01 K
				// higher, and the step is (target − H1) / (H2 − H1) × 0.01. For example, with
				// target 1000, H1 900 and H2 901, Tflame rises by 1 K. The loop stops once the
				// relative gap is no more than 1e-4, or after 51 passes.
				do
				{
					H2 = 0.0;
					for (int i = 1; i <= 5; i++)
					{
						H2 += ProdEnthalpy[i] *
							(System.Math.Pow(Tflame + 0.01, (i)) - System.Math.Pow(298.15, (i)));
					}

					H2 *= _totalCombGasMass.Value;

					Tflame = Tflame + ((PropaneEnthalpy - H1) / (H2 - H1)) * 0.01;

					H1 = 0.0;
					for (int i = 1; i <= 5; i++)
					{
						H1 += ProdEnthalpy[i] *
							(System.Math.Pow(Tflame, (i)) - System.Math.Pow(298.15, (i)));
					}

					H1 *= _totalCombGasMass.Value;

					// Relative gap between the heat available and the product enthalpy at the new
					// temperature; it is the stopping test.
					diffHeat = (PropaneEnthalpy - H1) / PropaneEnthalpy;
					count++;
				}
				while (System.Math.Abs(diffHeat) > 0.0001 && count <= 50);



				// Stored whether the search converged or hit the pass limit.
				_adiabaticFlameTemp.CalculationValue = Tflame;

				// Fraction of the heating value taken to leave the flame as radiation.
				double EffRadFrac = _emmisivity.Value;

				// Recalculate Flame Temperature For Emmisivity %
				PropaneEnthalpy = AssumedAirTotalEnthalpyChange + AssistEnthalpyChange + TipEnthalpyChange;
				// Only the heating-value terms shrink. For example, EffRadFrac 0.2 leaves 80% of
				// the lower heating value, while the sensible terms are unchanged.
				PropaneEnthalpy += _tipFluid[0].LHV.Value * _massFlow[0].Value * (1.0 - EffRadFrac);
				if (_tipFluid[1] != null)
				{
					//Supplementary Burning Fluid
					PropaneEnthalpy += _tipFluid[1].LHV.Value * _massFlow[1].Value * (1.0 - EffRadFrac);
				}

				// Recalc based on given Emmisivity
				Tflame = 2200;

				// The same search runs again from 2200 K, reusing the mixture coefficients built
				// above.
				H1 = 0.0;
				for (int i = 1; i <= 5; i++)
				{
					H1 += ProdEnthalpy[i] *
						(System.Math.Pow(Tflame, (i)) - System.Math.Pow(298.15, (i)));
				}

				H1 *= _totalCombGasMass.Value;

				count = 0;
				do
				{

					H2 = 0.0;
					for (int i = 1; i <= 5; i++)
					{
						H2 += ProdEnthalpy[i] *
							(System.Math.Pow(Tflame + 0.01, (i)) - System.Math.Pow(298.15, (i)));
					}

					H2 *= _totalCombGasMass.Value;

					Tflame = Tflame + ((PropaneEnthalpy - H1) / (H2 - H1)) * 0.01;

					H1 = 0.0;
					for (int i = 1; i <= 5; i++)
					{
						H1 += ProdEnthalpy[i] *
							(System.Math.Pow(Tflame, (i)) - System.Math.Pow(298.15, (i)));
					}

					H1 *= _totalCombGasMass.Value;

					diffHeat = (PropaneEnthalpy - H1) / PropaneEnthalpy;
					count++;
				}
				while (System.Math.Abs(diffHeat) > 0.0001 && count <= 50);

				_flameTemperatureCalc.CalculationValue = Tflame;

				// Guards a user-specified flame temperature from being overwritten.
				if (_flameTemperature.IsUnknown || _flameTemperature.Status == globals.StatusEnum.dnsCalculated)
				{
					_flameTemperature.CalculationValue = Tflame;
				}
			}
			catch (Exception e)
			{
				new ErrorHandling.fsexFlaresimException(string.Format("Tip {0}: Unexpected exception", Name, e));
				

				// On any failure the two calculated temperatures become UNKNOWN; _flameTemperature
				// is reset only when its status is calculated.
				_adiabaticFlameTemp.CalculationValue = Constants.Defines.UNKNOWN;
				_flameTemperatureCalc.CalculationValue = Constants.Defines.UNKNOWN;
				if (_flameTemperature.Status == globals.StatusEnum.dnsCalculated)
				{
					_flameTemperature.CalculationValue = Constants.Defines.UNKNOWN;
				}

			}
		}

		/// <summary>
		/// EmName selects NOx, CO or HC. In expert mode the tip's own rate and basis are used;
		/// otherwise the case options are. The basis prefix then chooses the method. For example,
		/// "Mass/Mass" with rate 0.002 and mass flow 10 returns 0.02. An unrecognised name leaves
		/// Basis empty, so no prefix matches and 0.0 is returned. The Sintef and Shore methods
		/// ignore the rate.
		/// </summary>
		private double CalcEmissionRate(int FluidNum, string EmName)
		{
			dimnumber TheRate;
			string Basis;
			switch (EmName)
			{
				case "XNO":
					if (_expertMode.Value) { TheRate = NOxRate; Basis = NOxBasis.Value; }
					else { TheRate = GetCase().CalcOptions.NOxRate; Basis = GetCase().CalcOptions.NOxBasis.Value; }
					break;
				case "XCO":
					if (_expertMode.Value) { TheRate = CORate; Basis = COBasis.Value; }
					else { TheRate = GetCase().CalcOptions.CORate; Basis = GetCase().CalcOptions.COBasis.Value; }
					break;
				case "XHC":
					if (_expertMode.Value) { TheRate = HCRate; Basis = HCBasis.Value; }
					else { TheRate = GetCase().CalcOptions.HCRate; Basis = GetCase().CalcOptions.HCBasis.Value; }
					break;
				default: TheRate = null; Basis = ""; break;
			}
			if (Basis.StartsWith("Mass/Heat")) { return CalcEmissionHeat(FluidNum,TheRate); }
			if (Basis.StartsWith("Mass/Mass")) { return CalcEmissionMass(FluidNum,TheRate); }
			if (Basis.StartsWith("Mass/Mole")) { return CalcEmissionMole(FluidNum,TheRate); }
			if (Basis.StartsWith("Sintef")) { return CalcEmissionSintef(FluidNum); }
			if (Basis.StartsWith("Shore")) { return CalcEmissionShore(FluidNum); }
			return 0.0;
		}

		/// <summary>
		/// Heat release is the lower heating value × mass flow, optionally scaled by combustion
		/// efficiency, and the rate is applied per unit of heat. For example, LHV 46000, flow 2 and
		/// efficiency 0.98 give 90160 × rate.
		/// </summary>
		private double CalcEmissionHeat(int FluidNum, dimnumber Rate)
		{
			double HeatRate = _tipFluid[FluidNum].LHV.Value * _massFlow[FluidNum].Value;
			// Expert mode takes the tip's own efficiency settings; otherwise the case-wide ones
			// apply.
			bool useCombEff = _expertMode.Value ? _useCombEffForHeatRelease.Value : GetCase().CalcOptions.UseCombEffForHeatRelease.Value;
			if (useCombEff)
			{
				double effic = _expertMode.Value ? _combEfficiency.CalculationValue : GetCase().CalcOptions.CombustionEfficiency.CalculationValue;
				HeatRate *= effic;
			}
			return Rate.Value * HeatRate;
		}

		private double CalcEmissionMass(int FluidNum, dimnumber Rate)
		{
			return Rate.Value * _massFlow[FluidNum].Value;
		}

		/// <summary>
		/// Uses mole flow, so the rate is read per mole.
		/// </summary>
		private double CalcEmissionMole(int FluidNum, dimnumber Rate)
		{
			return Rate.Value * _moleFlow[FluidNum].Value;
		}

		/// <summary>
		/// Returns kilograms per second of NO for one fluid, found from the jet velocity and
		/// effective diameter.
		/// </summary>
		private double CalcEmissionSintef(int FluidNum)
		{
			/*
			 * Required for SINTEF Method: NO flux (g/s/m2) = 3.5 x (Fr)^(0.6) x (U/d^(0.55)) / 1000
			 * Fr is Froude number
			 * U is jet speed (m/s)
			 * d is burner diameter (m)
			 * 
			 * Froude Number Calc
				Fr = U^2 / (d g)
				U = jet exit speed (m/s)
				d = effective diameter of tip, if burner is fishtailed, enter d as the +total effective area of the fishtailed holes (Ae m^2) 
				If the tip is burning two gasses with different heat values and or densities (pilot fuel), use the molar or mass average fuel properties which ever has the lowest calorific value.  
				g = 9.81 m/s^2
			 */

			//Cannot use for assist fluid
			if ((_assistFluid != null) && (_assistFluidRate.Value > 0.0))
			{
				// Any assist flow above zero records an error on the case and yields 0.0 rather
				// than a value.
				GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Tip {0} : Sintef NOx method cannot be used for assisted tips.", Name)));
				return 0.0;
			}

			double jetSpeed = _velocity.Value;
			// Froude number U² / (d·g). For example, U = 100 and d = 0.5 give 10000 / 4.905 ≈
			// 2038.7. A zero _effectiveDiameter makes it infinite.
			double Fr = jetSpeed * jetSpeed / (_effectiveDiameter * 9.81);
			double S1 = jetSpeed / System.Math.Pow(_effectiveDiameter, 0.55);
			double S2 = 3.5 * System.Math.Pow(Fr, 0.6) / S1;
			// Scaled by the fluid's mass flow and divided by 1000, per the inline unit note.
			double sintefNO = _massFlow[FluidNum].Value * S2 / 1000.0;		//in kg/s
			return sintefNO;
		}

		/// <summary>
		/// Heat release × 3.41214, optionally scaled by combustion efficiency, sets which branch
		/// applies. For example, rate 1e6 gives 1e6^1.8 / 2.5e13 ≈ 2.52e-3, then ≈ 3.18e-7 after
		/// the final factor. The two branches nearly meet at 1e8, giving about 10.05 and 10.
		/// </summary>
		private double CalcEmissionShore(int FluidNum)
		{
			/*Method is as follows
				Equation=LHV(kcal/kg) x Mass flow rate (kg/s) x 3.41214/1e6
				NOx(ppm)=((Equation)^1.8)/2.5e13
				Other formulas:
				Equation for yearly discharge (tonnes/year):
				NOx(ppm)=Equation/1e07
			 but the 'for yearly discharge' formula only applies to >= 1e08
			 */

			double rate = _tipFluid[FluidNum].LHV.Value * _massFlow[FluidNum].Value * 3.41214;
			if (_expertMode.Value ? _useCombEffForHeatRelease.Value : GetCase().CalcOptions.UseCombEffForHeatRelease.Value)
			{
				double effic = _expertMode.Value ? _combEfficiency.CalculationValue : GetCase().CalcOptions.CombustionEfficiency.CalculationValue;
				rate *= effic;
			}
			double equ = 0;

			// Below 1e8 the power law applies; at or above 1e8 the linear form applies.
			if (rate < 1e08)
			{
				equ = System.Math.Pow(rate, (1.8)) / (2.5e13);
			}
			else
			{
				equ = rate / (1e07);
			}
			return equ * 0.000125998;
		}


		#endregion

		/// <summary>
		/// Returns the list built by InitialiseCaseStudy itself, so callers and Sort act on the
		/// same instance.
		/// </summary>
		public List<csVarWrapper> GetInputVars
		{
			get
			{
				return _csInputVars;
			}
		}

		/// <summary>
		/// Only the input entries whose VarType is csvtDNum; they are the same objects held in the
		/// input list.
		/// </summary>
		public List<csVarWrapper> GetInputRangeVars
		{
			get
			{
				return _csInputRangeVars;
			}
		}
		public List<csVarWrapper> GetResultVars
		{
			get
			{
				return _csResultVars;
			}
		}

		public List<csActionOption> GetActionOptions
		{
			get
			{
				return _csActionOptions;
			}
		}

		public string SortOrder
		{
			get
			{
				return _sortOrder;
			}
		}

		/// <summary>
		/// Does nothing when the requested order is already the current one. Any unrecognised
		/// SortType falls back to index order. All three lists are re-sorted, so the range list
		/// keeps the same order as the other two.
		/// </summary>
		public void Sort(string SortType)
		{
			if (SortType != _sortOrder)
			{
				switch (SortType)
				{
					case "ByIndex":
						_csInputVars.Sort(new csWrapperCompareIdx());
						_csInputRangeVars.Sort(new csWrapperCompareIdx());
						_csResultVars.Sort(new csWrapperCompareIdx());
						_sortOrder = "ByIndex";
						break;

					case "ByAlpha":
						_csInputVars.Sort(new csWrapperCompare());
						_csInputRangeVars.Sort(new csWrapperCompare());
						_csResultVars.Sort(new csWrapperCompare());
						_sortOrder = "ByAlpha";
						break;

					default:
						_csInputVars.Sort(new csWrapperCompareIdx());
						_csInputRangeVars.Sort(new csWrapperCompareIdx());
						_csResultVars.Sort(new csWrapperCompareIdx());
						_sortOrder = "ByIndex";
						break;
				}
			}

		}

		/// <summary>
		/// Rebuilds all three lists on every call. Entries are added in any order and then sorted
		/// with csWrapperCompareIdx, so the numeric argument decides their position. "Burner
		/// Opening" wraps the same object in both the input and the result lists.
		/// </summary>
		public void InitialiseCaseStudy()
		{
			_csInputVars = new List<csVarWrapper>();
				_csInputRangeVars = new List<csVarWrapper>();
				_csResultVars = new List<csVarWrapper>();
				_csInputVars.Add(new csVarWrapper("Active", _isactive, 23));
				_csInputVars.Add(new csVarWrapper("Tip Type", _tipType, 19));
				_csInputVars.Add(new csVarWrapper("Seal Type", _sealType, 20));
				_csInputVars.Add(new csVarWrapper("Seal Diameter Basis", _sealDiamBasis, 21));
				_csInputVars.Add(new csVarWrapper("Number Of Burners", _numOfBurners, 22));

				_csInputVars.Add(new csVarWrapper("Radiation Method", _radiationMethodString, 24, true, false));
				_csInputVars.Add(new csVarWrapper("F Factor Method", _fFactorMethodString, 4));
				_csInputVars.Add(new csVarWrapper("F Factor Specified Value", _emmisivityUser, 5));

				_csResultVars.Add(new csVarWrapper("F Factor Calculated", _emmisivity, 1));

				_csInputVars.Add(new csVarWrapper("Flame Length Method", _flameLengthMethodString, 25, true, false));
				_csInputVars.Add(new csVarWrapper("User Flame Length Multiplier", _flameLengthUserMultiplier, 26, true, false));
				_csInputVars.Add(new csVarWrapper("User Flame Length Power", _flameLengthUserPower, 27, true, false));

				_csInputVars.Add(new csVarWrapper("Combustion Noise Method", _combNoiseMethodString, 30));
				_csInputVars.Add(new csVarWrapper("Jet Noise Method", _jetNoiseMethodString, 31));
				_csInputVars.Add(new csVarWrapper("Comb. Noise Peak Freq.", _combNoisePeakFrequencyString, 32));
				_csInputVars.Add(new csVarWrapper("Comb. Noise Efficiency", _combNoiseEfficiency, 33));
				_csInputVars.Add(new csVarWrapper("Comb. Noise Heat Release", _combNoiseHeatRelease, 34));
				_csInputVars.Add(new csVarWrapper("Comb. Noise Curve", _combNoiseCurveString, 35));

				_csInputVars.Add(new csVarWrapper("Flame Element Position", _elementPosition, 28, true, false));
				_csInputVars.Add(new csVarWrapper("Flame Element Count", _flameElementCount, 29, true, false));

				_csInputVars.Add(new csVarWrapper("Length", _length, 10));
				_csInputVars.Add(new csVarWrapper("Angle to Horizontal", _theta1, 11));
				_csInputVars.Add(new csVarWrapper("Angle to North", _theta2, 12));
				_csInputVars.Add(new csVarWrapper("Diameter", _diameter, 6));
				_csInputVars.Add(new csVarWrapper("Burner Opening", _effectiveOpening, 7));
				_csResultVars.Add(new csVarWrapper("Burner Opening", _effectiveOpening, 8));
				_csInputVars.Add(new csVarWrapper("Calc Burner Opening", _calcOpening, 8));
				_csInputVars.Add(new csVarWrapper("Riser Diameter", _riserDiameter, 9));
				_csInputVars.Add(new csVarWrapper("Roughness", _roughness, 37));
				_csInputVars.Add(new csVarWrapper("Primary Mass Flow", _massFlow[0], 1));
				_csInputVars.Add(new csVarWrapper("Primary Mole Flow", _moleFlow[0], 2));
				_csInputVars.Add(new csVarWrapper("Primary Fluid", _primaryFluidString, 3));
				_csInputVars.Add(new csVarWrapper("Secondary Mass Flow", _massFlow[1], 13));
				_csInputVars.Add(new csVarWrapper("Secondary Mole Flow", _moleFlow[1], 14));
				_csInputVars.Add(new csVarWrapper("Secondary Fluid", _secondaryFluidString, 15));
				_csInputVars.Add(new csVarWrapper("Assist Fluid User Rate", _assistFluidRateUser, 16));
				_csResultVars.Add(new csVarWrapper("Assist Fluid Rate", _assistFluidRate, 25));
				_csInputVars.Add(new csVarWrapper("Assist Fluid Ratio", _assistFluidRatio, 17));
				_csResultVars.Add(new csVarWrapper("Assist Fluid Ratio", _assistFluidRatio, 27));
				_csInputVars.Add(new csVarWrapper("Assist Fluid", _assistFluidString, 18));
				_csInputVars.Add(new csVarWrapper("BBL Flow", _bblFlow, 36));
				_csInputVars.Add(new csVarWrapper("On Stack", _onStackString, 37));
				_csInputVars.Add(new csVarWrapper("Combustion Air Ratio", _combAirRatio, 40));
				_csInputVars.Add(new csVarWrapper("Flame Temperature", _flameTemperature, 41));


				_csInputVars.Add(new csVarWrapper("Purge Fluid", _purgeFluid, 50, false, false));
				_csInputVars.Add(new csVarWrapper("Purge Fixed Velocity", _purgeFixedVel, 51, false, false));
				_csInputVars.Add(new csVarWrapper("Purge Fixed Vol.Flow", _purgeFixedVolFlow, 52, false, false));
				_csInputVars.Add(new csVarWrapper("Purge HUSA O2", _purgeHUSAO2, 53, false, false));
				_csInputVars.Add(new csVarWrapper("Purge HUSA Height", _purgeHUSAHeight, 54, false, false));
				_csInputVars.Add(new csVarWrapper("Purge Area Basis", _purgeAreaBasis, 55, false, false));

				_csResultVars.Add(new csVarWrapper("Velocity", _velocity, 2));
				_csResultVars.Add(new csVarWrapper("Mach Number", _machNumber, 3));
				_csResultVars.Add(new csVarWrapper("Volume Flow", _volumeFlow, 4));
				_csResultVars.Add(new csVarWrapper("Heat Release", _heatRelease, 5));
				_csResultVars.Add(new csVarWrapper("Flame Length", _flameLength, 6));
				_csResultVars.Add(new csVarWrapper("Flame Length API", _apiFlameLength, 7));
				_csResultVars.Add(new csVarWrapper("Temperature", _exitTemperature, 23));
				_csResultVars.Add(new csVarWrapper("Tip End Northing", _endOfTip.X, 28));
				_csResultVars.Add(new csVarWrapper("Tip End Easting", _endOfTip.Y, 29));
				_csResultVars.Add(new csVarWrapper("Tip End Elevation", _endOfTip.Z, 30));
				_csResultVars.Add(new csVarWrapper("Windspeed At Tip", _windspeedAtTip, 31));
				_csResultVars.Add(new csVarWrapper("Tip Exit Pres. Static", _tipOutletPressure, 9));
				_csResultVars.Add(new csVarWrapper("Tip Exit Pres. Total", _tipTotalOutletPressure, 10));
				_csResultVars.Add(new csVarWrapper("Tip Inlet Pres. Static", _tipBackPressure, 11));
				_csResultVars.Add(new csVarWrapper("Tip Inlet Pres. Total", _tipTotalBackPressure, 12));
				_csResultVars.Add(new csVarWrapper("Tip DP Static", _tipDP, 13));
				_csResultVars.Add(new csVarWrapper("Tip DP Total", _tipTotalDP, 14));
				_csResultVars.Add(new csVarWrapper("Seal Inlet Pres. Static", _sealBackPressure, 15));
				_csResultVars.Add(new csVarWrapper("Seal Inlet Pres. Total", _sealTotalBackPressure, 16));
				_csResultVars.Add(new csVarWrapper("Seal DP Static", _sealDP, 17));
				_csResultVars.Add(new csVarWrapper("Seal DP Total", _sealTotalDP, 18));
				_csResultVars.Add(new csVarWrapper("Stack Inlet Pres. Static", _stackBackPressure, 19));
				_csResultVars.Add(new csVarWrapper("Stack Inlet Pres. Total", _stackTotalBackPressure, 20));
				_csResultVars.Add(new csVarWrapper("Stack DP Static", _stackDP, 21));
				_csResultVars.Add(new csVarWrapper("Stack DP Total", _stackTotalDP, 22));
				_csResultVars.Add(new csVarWrapper("Noise", _noise, 24));
				

				_csResultVars.Add(new csVarWrapper("Purge FixVel Calc Flow", _purgeFixVelCalcFlow, 56, false, false));
				_csResultVars.Add(new csVarWrapper("Purge FixVol Calc Vel", _purgeFixVolFlowCalcVel, 57, false, false));
				_csResultVars.Add(new csVarWrapper("Purge FixVol Calc Flow", _purgeFixVolFlowCalcFlow, 58, false, false));
				_csResultVars.Add(new csVarWrapper("Purge HUSA Calc Vel", _purgeHUSACalcVel, 59, false, false));
				_csResultVars.Add(new csVarWrapper("Purge HUSA Calc Flow", _purgeHUSACalcFlow, 60, false, false));
				_csResultVars.Add(new csVarWrapper("Purge RedHUSA Calc Vel", _purgeRedHUSACalcVel, 61, false, false));
				_csResultVars.Add(new csVarWrapper("Purge RedHUSA Calc Flow", _purgeRedHUSACalcFlow, 62, false, false));

				// Sorting happens before the range filter, so the range list inherits the sorted
				// order of the input list.
				_csInputVars.Sort(new csWrapperCompareIdx());
				_csResultVars.Sort(new csWrapperCompareIdx());

				foreach (var item in _csInputVars)
				{
					if (item.VarType == csVarTypeEnum.csvtDNum)
					{
						_csInputRangeVars.Add(item);
					}
				}

				// Fills the shared action options only the first time any tip calls it.
				InitialiseActions();
		}

		/// <summary>
		/// A root ending in a backslash is treated as a folder. Otherwise "_" is appended, so root
		/// "run1" and file "noise" give "run1_noise.csv". Unknown actions are ignored.
		/// </summary>
		public void RunAction(string SaveRoot, csAction TheAction)
		{
			string Path = SaveRoot.EndsWith("\\") ? SaveRoot : SaveRoot + "_";
			switch (TheAction.Action)
			{
				case "Save Table":
					CSSaveTable(Path, TheAction);
					break;

				case "Save Plot":
					CSSavePlot(Path, TheAction);
					break;

				case "Save Tip Summary Table":
					GetCase().Tips.CSSaveSummary(Path, TheAction);
					break;

				default:
					break;
			}
		}

		#region Case Study Methods

		/// <summary>
		/// Static and guarded by the null check, so one list serves all tips. Each option names the
		/// parameters and file types it accepts, separated by '|'. These parameter names must match
		/// the case labels in CSSaveTable and CSSavePlot.
		/// </summary>
		static void InitialiseActions()
		{
			if (_csActionOptions == null)
			{
				_csActionOptions = new List<csActionOption>();
				_csActionOptions.Add(new csActionOption("Save Table", "Noise|Flame Shape", "xls|csv|txt"));
				_csActionOptions.Add(new csActionOption("Save Plot", "Noise|3D Flame Shape|2D FS Northing-Easting|2D FS Northing-Elevation|2D FS Easting-Elevation", "jpg|bmp|png|emf|pdf"));
				_csActionOptions.Add(new csActionOption("Save Tip Summary Table", "Summary", "xls|csv|txt"));
			}
		}

		/// <summary>
		/// The action's Option serves both as the file extension and as the format passed to
		/// SaveGrid. An unmatched parameter saves nothing.
		/// </summary>
		private void CSSaveTable(string SaveRoot, csAction TheAction)
		{
			string SaveAs = SaveRoot + TheAction.FileName + "." + TheAction.Option;
			C1FlexGrid Grid = new C1FlexGrid();
			switch (TheAction.Parameter)
			{
				case "Noise":
					Grid.Cols.Count = 4;
					Grid.Cols[0].Width = 100;
					// Two header rows plus ten frequency bands.
					Grid.Rows.Count = 12;

					Grid[0, 0] = "Frequency";
					Grid[0, 1] = "Combustion";
					Grid[0, 2] = "Jet";
					Grid[0, 3] = "Overall";

					Grid[1, 0] = fswFlaresim.UnitMgr.Frequency.InterfaceUnit.Symbol;
					string s = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
					Grid[1, 1] = "PWL - " + s;
					Grid[1, 2] = "PWL - " + s;
					Grid[1, 3] = "PWL - " + s;

					CellRange cr1 = Grid.GetCellRange(0, 0, 1, 3);
					cr1.Style = grids.CentredTableHeaderStyle;

					for (int i = 0; i < 10; i++)
					{

						grids.UpdateValue(Grid, i + 2, 0, GetFrequency(i), fswFlaresim.UnitMgr.Frequency.InterfaceUnit.Symbol, "sigfig");
						CellRange cr2 = Grid.GetCellRange(i + 2, 0);
						cr2.Style = grids.TableHeaderStyle;

						grids.UpdateResult(Grid, i + 2, 1, CombustionNoise, i, s, "sigfig");
						grids.UpdateResult(Grid, i + 2, 2, JetNoise, i, s, "sigfig");
						grids.UpdateResult(Grid, i + 2, 3, NoiseSpectrum, i, s, "sigfig");
					}
					grids.SaveGrid(SaveAs, TheAction.Option, Grid);

					break;
				case "Flame Shape":
					Grid.Cols.Count=4;
					Grid.Cols[0].Width=100;
					// One header row plus one row per flame element.
					Grid.Rows.Count=FlameShapeSize+1;

					string u = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
					Grid[0,0]=u;
					Grid[0,1]="Northing";
					Grid[0,2]="Easting";
					Grid[0,3]="Elevation";
					CellRange cr;
					cr=Grid.GetCellRange(0,0,1,3);
					cr.Style=grids.CentredTableHeaderStyle;

					Grid.Rows.Count=1+FlameShapeSize;
					for (int i=0;i<FlameShapeSize;i++)
					{
						// Row labels are the element indices, starting at zero.
						Grid[i+1,0]=i.ToString("0");
						cr=Grid.GetCellRange(i+1,0);
						cr.Style=grids.TableHeaderStyle;

						grids.UpdateValue(Grid,i+1,1,GetFlameX(i),u,"sigfig");
						grids.UpdateValue(Grid,i+1,2,GetFlameY(i),u,"sigfig");
						grids.UpdateValue(Grid,i+1,3,GetFlameZ(i),u,"sigfig");
					}
					grids.SaveGrid(SaveAs,TheAction.Option,Grid);
					break;

				
			}
		}

		/// <summary>
		/// The 2D cases pass 2, 3 or 4 to CreateFlameShape2D to choose the axis pair named in the
		/// label. The 3D case draws on its own C1Chart3D. An unmatched parameter saves nothing.
		/// </summary>
		private void CSSavePlot(string SaveRoot, csAction TheAction)
		{
			string SaveAs = SaveRoot + TheAction.FileName + "." + TheAction.Option;
			C1Chart Chart = new C1Chart();

			switch (TheAction.Parameter)
			{
				case "Noise":
					CreateNoiseChart(Chart);
					grids.SaveChart(Chart, SaveAs, TheAction.Option);
					break;

				case "3D Flame Shape":
					C1Chart3D Chart3D = new C1Chart3D();
					CreateFlameShape3D(Chart3D);
					grids.Save3DChart(Chart3D, SaveAs, TheAction.Option);
					break;
				case "2D FS Northing-Easting":
					CreateFlameShape2D(Chart, 2);
					grids.SaveChart(Chart, SaveAs, TheAction.Option);
					break;
				case "2D FS Northing-Elevation":
					CreateFlameShape2D(Chart, 3);
					grids.SaveChart(Chart, SaveAs, TheAction.Option);
					break;
				case "2D FS Easting-Elevation":
					CreateFlameShape2D(Chart, 4);
					grids.SaveChart(Chart, SaveAs, TheAction.Option);
					break;
				default:
					break;
			}
		}
		#endregion

		/// <summary>
		/// One combustion product per instance. CalcFlameTemperature divides Mass by
		/// _totalCombGasMass to weight each product's enthalpy coefficients.
		/// </summary>
		public class FlueGasComponent
		{
			public fswComponent Component { get; set; }
			public dimnumber Mass { get; set; }
			public dimnumber Mole { get; set; }
			public double FeedFlow { get; set; }
			public double Burnt { get; set; }
			public bool Report { get; set; }

			/// <summary>
			/// Mass and Mole start at 0.0 and Report starts true; Burnt keeps the double default of
			/// 0.
			/// </summary>
			public FlueGasComponent(fswTip Tip, fswComponent Comp)
			{
				Component = Comp;
				Mass = new dimnumber(Tip, fswFlaresim.UnitMgr.MassFlow, 0.0, 0.0, 100000.0);
				Mole = new dimnumber(Tip, fswFlaresim.UnitMgr.MoleFlow, 0.0, 0.0, 100000.0);
				FeedFlow = 0.0;
				Report = true;
			}
		}
	}
}
