/*
 * Drives time-varying (dynamic) runs of a flare tip. The tip keeps a set of parallel input arrays
 * (time, HP and LP flow on mass and mole basis, temperature, mole weight, LHV) whose filled length
 * is _diNumInput and whose allocated size is _diMaxInput, and the add, delete and resize callbacks
 * keep every array in step. A dynamic run calls DynamicsStart once, then DynamicsInitStep and
 * DynamicsGetResults for each time step, then DynamicsFinish. DynamicsStart saves the steady-state
 * tip values, sorts the input points by time and builds interpolators. DynamicsInitStep pushes the
 * interpolated or held values into the tip, DynamicsGetResults stores the outputs in the _dr
 * arrays, and DynamicsFinish restores the saved values. CreateDynPlot charts one chosen result
 * array against time.
 */
using System;
using System.Linq;
using System.Drawing;

using Flaresim.ErrorHandling;
using Flaresim.Math;

namespace Flaresim
{
	public partial class fswTip : fswObj, ICaseStudy
	{
		#region Dynamic Input Callbacks

		/// <summary>
		/// Called after the add point button is pushed
		/// </summary>
		public bool DynAddPoint()
		{
			// Grows all eight arrays when the new point would reach the allocated size. The size
			// becomes exactly one more than the old count, which is the slot written below.
			if (this._diNumInput + 1 >= this._diMaxInput) //grow 
			{
				int newSize = this._diNumInput + 1;

				this._diTime.Grow(newSize);
				this._diHPFlowMass.Grow(newSize);
				this._diLPFlowMass.Grow(newSize);
				this._diHPFlowMole.Grow(newSize);
				this._diLPFlowMole.Grow(newSize);
				this._diT.Grow(newSize);
				this._diMW.Grow(newSize);
				this._diLHV.Grow(newSize);

				this._diMaxInput = newSize;
			}

			// The new point starts with every field UNKNOWN, so the user must fill in each field.
			this._diTime[this._diNumInput] = Constants.Defines.UNKNOWN;
			this._diHPFlowMass[this._diNumInput] = Constants.Defines.UNKNOWN;
			this._diLPFlowMass[this._diNumInput] = Constants.Defines.UNKNOWN;
			this._diHPFlowMole[this._diNumInput] = Constants.Defines.UNKNOWN;
			this._diLPFlowMole[this._diNumInput] = Constants.Defines.UNKNOWN;
			this._diT[this._diNumInput] = Constants.Defines.UNKNOWN;
			this._diMW[this._diNumInput] = Constants.Defines.UNKNOWN;
			this._diLHV[this._diNumInput] = Constants.Defines.UNKNOWN;

			// Always returns true. There is no failure path.
			++this._diNumInput;

			return true;
		}

		/// <summary>
		/// Called after the delete point button is pushed
		/// </summary>
		public void DynDelPoint(int Idx)
		{
			// An out-of-range index, including any index on an empty table, is ignored silently.
			if (Idx >= 0 && Idx < this._diNumInput)
			{
				// Every array is switched to its calculation unit before values are moved, so all
				// reads and writes below use one unit.
				this._diTime.SetToCalculationUnit();
				this._diHPFlowMass.SetToCalculationUnit();
				this._diLPFlowMass.SetToCalculationUnit();
				this._diHPFlowMole.SetToCalculationUnit();
				this._diLPFlowMole.SetToCalculationUnit();
				this._diT.SetToCalculationUnit();
				this._diMW.SetToCalculationUnit();
				this._diLHV.SetToCalculationUnit();

				if (Idx == this._diNumInput - 1)
				{
					this._diTime[Idx] = Constants.Defines.UNKNOWN;
					this._diHPFlowMass[Idx] = Constants.Defines.UNKNOWN;
					this._diLPFlowMass[Idx] = Constants.Defines.UNKNOWN;
					this._diHPFlowMole[Idx] = Constants.Defines.UNKNOWN;
					this._diLPFlowMole[Idx] = Constants.Defines.UNKNOWN;
					this._diT[Idx] = Constants.Defines.UNKNOWN;
					this._diMW[Idx] = Constants.Defines.UNKNOWN;
					this._diLHV[Idx] = Constants.Defines.UNKNOWN;
				}
				else
				{
					// Shifts each later row up by one. For example, with 4 points and Idx 1, rows
					// 2 and 3 move to 1 and 2, the count drops to 3, and row 3 is blanked below.
					for (int I1 = Idx; I1 < this._diNumInput - 1; ++I1)
					{
						this._diTime[I1] = this._diTime[I1 + 1];
						this._diHPFlowMass[I1] = this._diHPFlowMass[I1 + 1];
						this._diLPFlowMass[I1] = this._diLPFlowMass[I1 + 1];
						this._diHPFlowMole[I1] = this._diHPFlowMole[I1 + 1];
						this._diLPFlowMole[I1] = this._diLPFlowMole[I1 + 1];
						this._diT[I1] = this._diT[I1 + 1];
						this._diMW[I1] = this._diMW[I1 + 1];
						this._diLHV[I1] = this._diLHV[I1 + 1];
					}
				}

				--this._diNumInput;

				// The slot just past the new count is set to UNKNOWN, so no stale copy of the last
				// row remains.
				this._diTime[this._diNumInput] = Constants.Defines.UNKNOWN;
				this._diHPFlowMass[this._diNumInput] = Constants.Defines.UNKNOWN;
				this._diLPFlowMass[this._diNumInput] = Constants.Defines.UNKNOWN;
				this._diHPFlowMole[this._diNumInput] = Constants.Defines.UNKNOWN;
				this._diLPFlowMole[this._diNumInput] = Constants.Defines.UNKNOWN;
				this._diT[this._diNumInput] = Constants.Defines.UNKNOWN;
				this._diMW[this._diNumInput] = Constants.Defines.UNKNOWN;
				this._diLHV[this._diNumInput] = Constants.Defines.UNKNOWN;
			}

			return;
		}


		/// <summary>
		/// Called after the delete all button is pushed
		/// </summary>
		public void DynDelAll()
		{
			// Only the filled rows are blanked. The allocated size of the arrays stays the same.
			for (int I1 = 0; I1 < this._diNumInput; ++I1)
			{
				this._diTime[I1] = Constants.Defines.UNKNOWN;
				this._diHPFlowMass[I1] = Constants.Defines.UNKNOWN;
				this._diLPFlowMass[I1] = Constants.Defines.UNKNOWN;
				this._diHPFlowMole[I1] = Constants.Defines.UNKNOWN;
				this._diLPFlowMole[I1] = Constants.Defines.UNKNOWN;
				this._diT[I1] = Constants.Defines.UNKNOWN;
				this._diMW[I1] = Constants.Defines.UNKNOWN;
				this._diLHV[I1] = Constants.Defines.UNKNOWN;
			}

			this._diNumInput = 0;

			// Delete the results
			ClearResults(true);

			return;
		}

		/// <summary>
		/// Sets the number of input points, growing the arrays if needed
		/// </summary>
		public void DynSetPoints(int NPoints)
		{
			// Arrays only ever grow here. A smaller NPoints leaves both the size and the contents
			// unchanged.
			if (NPoints > this._diMaxInput)
			{
				this._diTime.Grow(NPoints);
				this._diHPFlowMass.Grow(NPoints);
				this._diLPFlowMass.Grow(NPoints);
				this._diHPFlowMole.Grow(NPoints);
				this._diLPFlowMole.Grow(NPoints);
				this._diT.Grow(NPoints);
				this._diMW.Grow(NPoints);
				this._diLHV.Grow(NPoints);

				this._diMaxInput = NPoints;
			}

			// The count is raised but never lowered. For example, with 5 points, DynSetPoints(2)
			// does nothing. Newly exposed rows are not initialised by this method.
			if (NPoints > this._diNumInput)
				this._diNumInput = NPoints;
		}

		/// <summary>
		/// Called after changing the input basis
		/// </summary>
		public void SetDynInputBasis(boolvalue Sender)
		{
			// Recomputes the flow on the newly chosen basis from the other one, using the HP
			// fluid's mole weight. For example, on mass basis, a mole flow of 10 with MW 20 gives
			// a mass flow of 200. If there is no HP fluid, the flows are left as they are.
			if (this._tipFluid[0] != null)
			{
				double MW = this._tipFluid[0].MoleWt.Value;
				this._diHPFlowMass.SetToCalculationUnit();
				this._diHPFlowMole.SetToCalculationUnit();
				if (this._diMassBasis.Value)
				{
					for (int I1 = 0; I1 < this._diNumInput; ++I1)
						this._diHPFlowMass[I1] = this._diHPFlowMole[I1] * MW;
				}
				else
				{
					for (int I1 = 0; I1 < this._diNumInput; ++I1)
						this._diHPFlowMole[I1] = this._diHPFlowMass[I1] / MW;
				}
			}

			// The LP arrays are converted only for a combined tip that has an LP fluid, using that
			// fluid's own mole weight.
			if (this._tipType.Value == "Combined HP/LP" && this._tipFluid[1] != null)
			{
				double MW = this._tipFluid[1].MoleWt.Value;
				this._diLPFlowMass.SetToCalculationUnit();
				this._diLPFlowMole.SetToCalculationUnit();
				if (this._diMassBasis.Value)
				{
					for (int I1 = 0; I1 < this._diNumInput; ++I1)
						this._diLPFlowMass[I1] = this._diLPFlowMole[I1] * MW;
				}
				else
				{
					for (int I1 = 0; I1 < this._diNumInput; ++I1)
						this._diLPFlowMole[I1] = this._diLPFlowMass[I1] / MW;
				}
			}

			// These arrays are not converted, but they are put in calculation units before the
			// view is refreshed.
			this._diT.SetToCalculationUnit();
			this._diMW.SetToCalculationUnit();
			this._diLHV.SetToCalculationUnit();

			DynamicsUpdateView(this, globals.fswUpdateViewEnum.uvData);
		}

		/// <summary>
		/// Called after changing dynamic plot var
		/// </summary>
		public void NotifyPlotVar(stringvalue Sender)
		{
			// Looks up the result array named by the chosen plot variable. CreateDynPlot draws
			// nothing while this is null.
			this._dynPlotVar = GetResults(this._diPlotVar.Value);
			DynamicsUpdateView(this, globals.fswUpdateViewEnum.uvResults);
		}

		#endregion

		#region Dynamic Results Callbacks

		/// <summary>
		/// Prepares a dynamic run and must come before any DynamicsInitStep call. Any exception is
		/// caught and reported only as a false return.
		/// </summary>
		public bool DynamicsStart()
		{
			try
			{
				// Saves the steady-state flows and HP fluid properties so that DynamicsFinish can
				// put them back after the steps overwrite them.
				this._saveHPMassFlow = this._massFlow[0].Value;
				this._saveHPMoleFlow = this._moleFlow[0].Value;
				if (this._tipType.Value == "Combined HP/LP")
				{
					this._saveLPMassFlow = this._massFlow[1].Value;
					this._saveLPMoleFlow = this._moleFlow[1].Value;
				}
				this._saveT = this._tipFluid[0].Temperature.Value;
				this._saveMW = this._tipFluid[0].MoleWt.Value;
				this._saveLHV = this._tipFluid[0].LHV.Value;

				// Calculate and initialize some stuff
				this._numTimeSteps = this.GetCase().CalcOptions.TimeSteps.Value + 1;
				this._timeStep = (this.GetCase().CalcOptions.ExposureTime.Value
									/ (this._numTimeSteps - 1));

				// Each result array gets one slot per time point.
				this._drTime.ReDim(this._numTimeSteps);
				this._drHPFlowMass.ReDim(this._numTimeSteps);
				this._drLPFlowMass.ReDim(this._numTimeSteps);
				this._drT.ReDim(this._numTimeSteps);
				this._drMW.ReDim(this._numTimeSteps);
				this._drLHV.ReDim(this._numTimeSteps);
				this._drVelocity.ReDim(this._numTimeSteps);
				this._drMachNumber.ReDim(this._numTimeSteps);
				this._drCalcFFactor.ReDim(this._numTimeSteps);
				this._drVolumeFlow.ReDim(this._numTimeSteps);
				this._drHeatRelease.ReDim(this._numTimeSteps);

				// Sort by time with flows, T, MW - complicated if combined
				double[] origTime = this._diTime.Values.ToArray();
				// Only the flow array on the entered basis is sorted with the times. The HP mass
				// flows are rebuilt from the sorted mole flows below when the basis is mole, and
				// the LP mass flows likewise for a combined tip.
				dnumResultArray tempFlow = this._diMassBasis.Value ? this._diHPFlowMass : this._diHPFlowMole;
				if (this._tipType.Value == "Combined HP/LP")
				{
					dnumResultArray tempFlowLP = this._diMassBasis.Value ? this._diLPFlowMass : this._diLPFlowMole;
					ShellSort.shell3(this._diTime.Values, tempFlow.Values, tempFlowLP.Values, this._diNumInput);
				}
				else
					ShellSort.shell2(this._diTime.Values, tempFlow.Values, this._diNumInput);

				dnumResultArray tempT = this._diT;
				// Each later sort runs on a copy of the times in their entered order, so it
				// reorders the array passed with them the same way.
				ShellSort.shell2(origTime.ToArray(), tempT.Values, this._diNumInput);
				dnumResultArray tempMW = this._diMW;
				ShellSort.shell2(origTime.ToArray(), tempMW.Values, this._diNumInput);
				ShellSort.shell2(origTime.ToArray(), this._diLHV.Values, this._diNumInput);

				// Initialize interpolating functions
				this._diTime.SetToCalculationUnit();
				// After sorting, the last row holds the latest time. With no points, -1 makes
				// every step time (0 or more) exceed it, so each step uses the held values set
				// below.
				this._maxInputTime = (this._diNumInput == 0)
									? -1.0
									: this._diTime[this._diNumInput - 1];

				this._diHPFlowMass.SetToCalculationUnit();
				this._diHPFlowMole.SetToCalculationUnit();
				// On mole basis, mass flows are derived from the now-sorted mole flows. The
				// interpolator always works on mass flow.
				if (!this._diMassBasis.Value)
				{
					double MW = this._tipFluid[0].MoleWt.Value;
					for (int I1 = 0; I1 < this._diNumInput; ++I1)
						this._diHPFlowMass[I1] = this._diHPFlowMole[I1] * MW;
				}
				// Each _max value is the one held for times after the last entered point. With no
				// input, it falls back to the current steady value, so the run repeats the steady
				// case at every step.
				this._maxHPFlow = (this._diNumInput == 0)
									? this._massFlow[0].Value
									: this._diHPFlowMass[this._diNumInput - 1];

				this._diT.SetToCalculationUnit();
				this._maxT = (this._diNumInput == 0)
									? this._tipFluid[0].Temperature.Value
									: this._diT[this._diNumInput - 1];

				this._diMW.SetToCalculationUnit();
				this._maxMW = (this._diNumInput == 0)
									? this._tipFluid[0].MoleWt.Value
									: this._diMW[this._diNumInput - 1];

				this._diLHV.SetToCalculationUnit();
				this._maxLHV = (this._diNumInput == 0)
									? this._tipFluid[0].LHV.Value
									: this._diLHV[this._diNumInput - 1];

				// The interpolators are built only when there is at least one point. Otherwise
				// DynamicsInitStep never reaches them, because of _maxInputTime = -1.
				if (this._diNumInput > 0)
				{
					// Do HP flow and others
					this._times = new double[this._diNumInput];
					this._HPFlows = new double[this._diNumInput];
					this._ts = new double[this._diNumInput];
					this._mws = new double[this._diNumInput];
					this._lhvs = new double[this._diNumInput];

					for (int I1 = 0; I1 < this._diNumInput; ++I1)
					{
						// Plain double copies in calculation units feed the interpolators. All of
						// them share one _times array.
						this._times[I1] = this._diTime[I1];
						this._HPFlows[I1] = this._diHPFlowMass[I1];
						this._ts[I1] = this._diT[I1];
						this._mws[I1] = this._diMW[I1];
						this._lhvs[I1] = this._diLHV[I1];
					}

					// The user chooses piecewise-linear or spline interpolation, and the same kind
					// is used for every variable, including LP flow.
					if (this._diLinearInterp.Value)
					{
						this._HPFlowInterp = new InterpLinear(
												this._times, this._HPFlows);
						this._TInterp = new InterpLinear(
												this._times, this._ts);
						this._MWInterp = new InterpLinear(
												this._times, this._mws);
						this._LHVInterp = new InterpLinear(
												this._times, this._lhvs);
					}
					else
					{
						this._HPFlowInterp = new InterpSpline(
												this._times, this._HPFlows);
						this._TInterp = new InterpSpline(
												this._times, this._ts);
						this._MWInterp = new InterpSpline(
												this._times, this._mws);
						this._LHVInterp = new InterpSpline(
												this._times, this._lhvs);
					}
				}

				if (this._tipType.Value == "Combined HP/LP")
				{
					this._diLPFlowMass.SetToCalculationUnit();
					this._diLPFlowMole.SetToCalculationUnit();
					if (!this._diMassBasis.Value)
					{
						// The LP conversion uses the LP fluid's mole weight (_tipFluid[1]).
						// SetDynInputBasis uses _tipFluid[1] for the same conversion.
						double MW = this._tipFluid[1].MoleWt.Value;
						for (int I1 = 0; I1 < this._diNumInput; ++I1)
							this._diLPFlowMass[I1] = this._diLPFlowMole[I1] * MW;
					}
					this._maxLPFlow = (this._diNumInput == 0)
										? this._massFlow[1].Value
										: this._diLPFlowMass[this._diNumInput - 1];

					// Do LP flow
					if (this._diNumInput > 0)
					{
						// The LP interpolator reuses the HP time array, so the LP flows must stay
						// in the same sorted row order.
						this._LPFlows = new double[this._diNumInput];
						for (int I1 = 0; I1 < this._diNumInput; ++I1)
							this._LPFlows[I1] = this._diLPFlowMass[I1];

						if (this._diLinearInterp.Value)
							this._LPFlowInterp = new InterpLinear(
												this._times, this._LPFlows);
						else
							this._LPFlowInterp = new InterpSpline(
												this._times, this._LPFlows);
					}
				}

				return true;
			}
			catch (Exception er)
			{
				// The exception is discarded. Callers see only false.
				return false;
			}
		}
		/// <summary>
		/// Sets the tip inputs for one time step. The step's time is the index times the spacing,
		/// so index 3 with a step of 6 gives t = 18.
		/// </summary>
		public bool DynamicsInitStep(int TimeStepIdx)
		{
			try
			{
				double t = this._timeStep * TimeStepIdx;
				this._drTime[TimeStepIdx] = t;

				// Initialize to Null
				this._velocity.Value = Constants.Defines.UNKNOWN;
				this._machNumber.Value = Constants.Defines.UNKNOWN;
				this._emmisivity.Value = Constants.Defines.UNKNOWN;
				this._volumeFlow.Value = Constants.Defines.UNKNOWN;
				this._heatRelease.Value = Constants.Defines.UNKNOWN;

				// Reached only if DynamicsStart was skipped. The current tip values are then
				// recorded unchanged.
				if (this._numTimeSteps == 0) //should never happen
				{
					this._drHPFlowMass[TimeStepIdx] = this._massFlow[0].Value;
					this._drT[TimeStepIdx] = this._tipFluid[0].Temperature.Value;
					this._drMW[TimeStepIdx] = this._tipFluid[0].MoleWt.Value;
					this._drLHV[TimeStepIdx] = this._tipFluid[0].LHV.Value;
				}
				else if (t > this._maxInputTime)
				{
					this._massFlow[0].Value = this._maxHPFlow;
					this._drHPFlowMass[TimeStepIdx] = this._massFlow[0].Value;
					this._tipFluid[0].Temperature.Value = this._maxT;
					this._drT[TimeStepIdx] = this._tipFluid[0].Temperature.Value;
					this._tipFluid[0].MoleWt.Value = this._maxMW;
					this._drMW[TimeStepIdx] = this._tipFluid[0].MoleWt.Value;
					this._tipFluid[0].LHV.Value = this._maxLHV;
					this._drLHV[TimeStepIdx] = this._tipFluid[0].LHV.Value;
				}
				else
				{
					this._massFlow[0].Value = this._HPFlowInterp.interp(t);
					this._tipFluid[0].Temperature.Value = this._TInterp.interp(t);
					this._tipFluid[0].MoleWt.Value = this._MWInterp.interp(t);
					this._tipFluid[0].LHV.Value = this._LHVInterp.interp(t);

					// Check if NaNs were returned
					if (double.IsNaN(this._massFlow[0].Value) ||
						double.IsNaN(this._tipFluid[0].Temperature.Value) ||
						double.IsNaN(this._tipFluid[0].MoleWt.Value) ||
						double.IsNaN(this._tipFluid[0].LHV.Value)
						)
					{
						// The throw is caught by this method's own handler, so a NaN from any
						// interpolator makes the step return false.
						throw new fsexFlaresimException(String.Format("Tip {0}: " +
							"Interpolation error in dynamic calculations", this.Name));
					}

					// Do range checks
					if (this._massFlow[0].Value > this._massFlow[0].Upper ||
						this._massFlow[0].Value < this._massFlow[0].Lower)
					{
						this._massFlow[0].Value =
							System.Math.Max(
							  System.Math.Min(this._massFlow[0].Value, this._massFlow[0].Upper),
							  this._massFlow[0].Lower);
						base.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning,
							String.Format("Tip {0}: Interpolated mass flow value was out of " +
								"range, value was set to meet limits", this.Name)));
					}

					if (this._tipFluid[0].Temperature.Value
												> this._tipFluid[0].Temperature.Upper ||
						this._tipFluid[0].Temperature.Value
												< this._tipFluid[0].Temperature.Lower)
					{
						this._tipFluid[0].Temperature.Value =
							System.Math.Max(
							  System.Math.Min(this._tipFluid[0].Temperature.Value,
										this._tipFluid[0].Temperature.Upper),
							  this._tipFluid[0].Temperature.Lower);
						base.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning,
							String.Format("Tip {0}: Interpolated temperature value was out " +
								"of range, value was set to meet limits", this.Name)));
					}

					if (this._tipFluid[0].MoleWt.Value
												> this._tipFluid[0].MoleWt.Upper ||
						this._tipFluid[0].MoleWt.Value
												< this._tipFluid[0].MoleWt.Lower)
					{
						this._tipFluid[0].MoleWt.Value =
							System.Math.Max(
							  System.Math.Min(this._tipFluid[0].MoleWt.Value,
										this._tipFluid[0].MoleWt.Upper),
							  this._tipFluid[0].MoleWt.Lower);
						base.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning,
							String.Format("Tip {0}: Interpolated mole weight value was out " +
								"of range, value was set to meet limits", this.Name)));
					}

					if (this._tipFluid[0].LHV.Value
												> this._tipFluid[0].LHV.Upper ||
						this._tipFluid[0].LHV.Value
												< this._tipFluid[0].LHV.Lower)
					{
						this._tipFluid[0].LHV.Value =
							System.Math.Max(
							  System.Math.Min(this._tipFluid[0].LHV.Value,
										this._tipFluid[0].LHV.Upper),
							  this._tipFluid[0].LHV.Lower);
						base.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning,
							String.Format("Tip {0}: Interpolated lower heating value was out " +
								"of range, value was set to meet limits", this.Name)));
					}

					// Do negative value check
					if (this._massFlow[0].Value < 0.0)
						this._massFlow[0].Value = 0.0;
					if (this._tipFluid[0].Temperature.Value < 0.0)
						this._tipFluid[0].Temperature.Value = 0.0;
					if (this._tipFluid[0].MoleWt.Value < 0.0)
						this._tipFluid[0].MoleWt.Value = 0.0;
					if (this._tipFluid[0].LHV.Value < 0.0)
						this._tipFluid[0].LHV.Value = 0.0;

					// The values recorded are the final clamped ones actually given to the tip.
					this._drHPFlowMass[TimeStepIdx] = this._massFlow[0].Value;
					this._drT[TimeStepIdx] = this._tipFluid[0].Temperature.Value;
					this._drMW[TimeStepIdx] = this._tipFluid[0].MoleWt.Value;
					this._drLHV[TimeStepIdx] = this._tipFluid[0].LHV.Value;
				}

				// LP flow is checked only for NaN and negative values. Unlike the HP values, it
				// gets no Upper/Lower clamping and no warning.
				if (this._tipType.Value == "Combined HP/LP")
				{
					if (this._numTimeSteps == 0)	//should never happen
					{
						this._drLPFlowMass[TimeStepIdx] = this._massFlow[1].Value;
					}
					else if (t > this._maxInputTime)
					{
						this._massFlow[1].Value = this._maxLPFlow;
						this._drLPFlowMass[TimeStepIdx] = this._massFlow[1].Value;
					}
					else
					{
						this._massFlow[1].Value = this._LPFlowInterp.interp(t);

						// Check if NaNs were returned
						if (double.IsNaN(this._massFlow[1].Value))
						{
							throw new fsexFlaresimException(String.Format("Tip {0}: " +
								"Interpolation error in dynamic calculations", this.Name));
						}

						// Do negative value check
						if (this._massFlow[1].Value < 0.0)
							this._massFlow[1].Value = 0.0;

						this._drLPFlowMass[TimeStepIdx] = this._massFlow[1].Value;
					}
				}    // if (this._tipType.Value == "Combined HP/LP")

				return true;
			}
			catch (Exception er)
			{
				return false;
			}
		}

		/// <summary>
		/// Must run after the step's tip calculation. It copies the tip's current outputs into the
		/// result arrays at the same index that DynamicsInitStep used.
		/// </summary>
		public bool DynamicsGetResults(int TimeStepIdx)
		{
			try
			{
				this._drVelocity[TimeStepIdx] = this._velocity.Value;
				this._drMachNumber[TimeStepIdx] = this._machNumber.Value;
				// The calculated-F-factor result is taken from the _emmisivity value.
				this._drCalcFFactor[TimeStepIdx] = this._emmisivity.Value;
				this._drVolumeFlow[TimeStepIdx] = this._volumeFlow.Value;
				this._drHeatRelease[TimeStepIdx] = this._heatRelease.Value;

				return true;
			}
			catch (Exception er)
			{
				return false;
			}
		}

		/// <summary>
		/// Puts back the values saved by DynamicsStart, so the tip returns to its steady-state
		/// inputs after the run. The LP flows are restored only while the tip is still of combined
		/// type.
		/// </summary>
		public bool DynamicsFinish()
		{
			try
			{
				this._massFlow[0].Value = this._saveHPMassFlow;
				this._moleFlow[0].Value = this._saveHPMoleFlow;
				if (this._tipType.Value == "Combined HP/LP")
				{
					this._massFlow[1].Value = this._saveLPMassFlow;
					this._moleFlow[1].Value = this._saveLPMoleFlow;
				}
				this._tipFluid[0].Temperature.Value = this._saveT;
				this._tipFluid[0].MoleWt.Value = this._saveMW;
				this._tipFluid[0].LHV.Value = this._saveLHV;
				return true;
			}
			catch (Exception er)
			{
				return false;
			}
		}

		/// <summary>
		/// Draws the selected result against time on the given chart. The chart is always reset
		/// first, so it is left blank when no run has been made or no plot variable is chosen.
		/// </summary>
		public void CreateDynPlot(C1.Win.C1Chart.C1Chart TheChart)
		{

			TheChart.Reset();

			if (this._numTimeSteps == 0)
			{
				return;
			}
			if (this._dynPlotVar == null)
			{
				return;
			}

			TheChart.ChartGroups.Group0.ChartType =
									C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
			TheChart.BackColor = Color.White;

			C1.Win.C1Chart.ChartDataSeriesCollection theSeries =
									TheChart.ChartGroups.Group0.ChartData.SeriesList;
			theSeries.Clear();
			C1.Win.C1Chart.ChartDataSeries theData = theSeries.AddNewSeries();

			theData.Label = this._diPlotVar.Value;
			theData.LineStyle.Color = generics.GetAColor(0);
			theData.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.None;
			// The series is sized for every time point, but only the known values are written
			// below.
			theData.PointData.Length = this._numTimeSteps;
			theData.LineStyle.Thickness = 2;

			// Do the IU stuff
			this._drTime.SetInterfaceUnit();
			this._dynPlotVar.SetInterfaceUnit();

			// II counts only the plotted points, so UNKNOWN steps are skipped rather than leaving
			// gaps. For example, if step 2 of 5 is UNKNOWN, steps 3 and 4 go into chart points 2
			// and 3.
			int II = 0;
			for (int I1 = 0; I1 < this._numTimeSteps; ++I1)
			{
				if (!generics.IsUnknown(this._dynPlotVar[I1]))
				{
					theData.X[II] = this._drTime[I1];
					// Y is parsed back from the significant-figure text form, so the plotted value
					// is rounded as it is displayed elsewhere.
					theData.Y[II] = double.Parse(this._dynPlotVar.GetInterfaceValue(
														I1, "sigfig"));
					++II;
				}
			}

			C1.Win.C1Chart.Axis theAxis = TheChart.ChartArea.AxisY;
			theAxis.AnnoFormat = C1.Win.C1Chart.FormatEnum.DecimalAutoSignificant;
			// Each axis title combines the variable name with the unit currently in use.
			theAxis.Text = this._diPlotVar.Value + " - "
									+ this._dynPlotVar.CurrentUnitText;
			theAxis = TheChart.ChartArea.AxisX;
			theAxis.AnnoFormat = C1.Win.C1Chart.FormatEnum.DecimalAutoSignificant;
			theAxis.Text = "Time - " + this._drTime.CurrentUnitText;

			TheChart.Legend.Visible = false;
			TheChart.Header.Text = this.Name;
			TheChart.Header.Visible = true;
			TheChart.Header.Compass = C1.Win.C1Chart.CompassEnum.North;
			TheChart.Header.Location = new System.Drawing.Point(-1, -1);
		}
		#endregion
	} // public class fswTip : fswObj
} // namespace Flaresim
