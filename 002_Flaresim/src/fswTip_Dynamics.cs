using Flaresim.ErrorHandling;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using C1.Win.C1Chart;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;

namespace Flaresim
{
	public partial class fswTip : fswObj, ICaseStudy
	{
		#region "Attributes"
		/// <summary>
		/// Created on first request in DynamicsViewData and reset to null by CloseDynView, so a
		/// null value means no dynamics window exists.
		/// </summary>
		viewTipDyn _dynView;
		// Input values
		boolvalue _diMassBasis;		// True=mass basis (default), False=mole basis
		/// <summary>
		/// The flag is stored and copied here, but the interpolation itself is done by code that
		/// reads it elsewhere.
		/// </summary>
		boolvalue _diLinearInterp;  // True (default) = Use linear interpolation, False = use constant from t1 to t2
		/// <summary>
		/// Counts the points the user entered. DynamicsIsReady treats 0 as "no dynamics" and 1 or 2
		/// as incomplete.
		/// </summary>
		int _diNumInput;			// The number of dynamic input points
		/// <summary>
		/// Capacity of the input arrays. It can be less than the point count only until
		/// DynSetPoints enlarges the arrays.
		/// </summary>
		int _diMaxInput;			// The maximum number of input points as allocated during intialise
		dnumResultArray _diTime;	// The time for each input point
		dnumResultArray _diHPFlowMass;	// The HP Flow (either mass or mole) for each input point
		dnumResultArray _diLPFlowMass;	// The LP Flow (either mass or mole) for each input point
		/// <summary>
		/// Only one flow basis per point is filled from file. On read, the flows of the other basis
		/// are set to not-specified.
		/// </summary>
		dnumResultArray _diHPFlowMole;	// The calculated HP mole flow after converting from mass, or -32767
		dnumResultArray _diLPFlowMole;	// The calculated LP mole flow after converting from mass, or -32767
		dnumResultArray _diT;	// The temperature at each input point
		dnumResultArray _diMW;	// The molecular weight at each input point
		dnumResultArray _diLHV;	// The LHV at each input point
		/// <summary>
		/// Each choice except "Mass Flow" is a key in GetResults, which maps "Mass Flow" to the HP
		/// mass flow results.
		/// </summary>
		stringvalue _diPlotVar;	// Mass Flow|HP Mass Flow|LP Mass Flow|Temperature|Mole Weight|Lower Heating Value|Velocity|Mach Number|Calc. F Factor|Volume Flow|Heat Release
		// Results values
		dnumResultArray _drTime;     // The time for each result point
		/// <summary>
		/// Result arrays are sized to the number of time steps when read from file. Index i in each
		/// array refers to the same time as _drTime[i].
		/// </summary>
		dnumResultArray _drHPFlowMass; // The HP Mass flow at each result point
		dnumResultArray _drLPFlowMass; // The LP Mass flow at each result point
                                    // Note that while the mole flows are available as results, because these are back
                                    // calculated from the mass flow and the MW, they are not a reliable indicator.

		dnumResultArray _drT;      // The temperature at each result point
		dnumResultArray _drMW;		// The molecular weight at each result point
		dnumResultArray _drLHV;		// The LHV at each result point.
		dnumResultArray _drVelocity;        // The velocity at each result point
		dnumResultArray _drMachNumber;        // The mach number at each result point
		dnumResultArray _drCalcFFactor;        // The calculated F Factor at each result point
		dnumResultArray _drVolumeFlow;        // The volume flow at each result point
		dnumResultArray _drHeatRelease;        // The heat release at each result point

		/// <summary>
		/// Holds -32767 after DynamicsClearResults, meaning no time step has been calculated yet.
		/// </summary>
		double _timeStep;       // The calculated time step
		/// <summary>
		/// Bounds every result loop and sets how many DynRes elements are saved. When it is 0, no
		/// chart image is written.
		/// </summary>
		int _numTimeSteps;      // The number of time steps to get complete results

		// Global saved values during calculation
		Flaresim.Math.InterpBase _HPFlowInterp;
		/// <summary>
		/// Interpolators and saved values kept between time steps while the dynamics calculation
		/// runs.
		/// </summary>
		Flaresim.Math.InterpBase _LPFlowInterp;
		Flaresim.Math.InterpBase _TInterp;
		Flaresim.Math.InterpBase _MWInterp;
		Flaresim.Math.InterpBase _LHVInterp;
		/// <summary>
		/// Largest values over the input points, kept for use during the calculation.
		/// </summary>
		double _maxInputTime;
		double _maxHPFlow;
		double _maxLPFlow;
		double _maxT;		// Max temperature
		double _maxMW;		// Max molecular weight
		double _maxLHV;	// Max LHV
		double _saveHPMassFlow;
		double _saveHPMoleFlow;
		double _saveLPMassFlow;
		double _saveLPMoleFlow;
		double _saveT;
		double _saveMW;
		double _saveLHV;
		/// <summary>
		/// Plain copies of the input columns handed to the interpolators.
		/// </summary>
		double[] _times;
		double[] _HPFlows;
		double[] _LPFlows;
		double[] _ts;
		double[] _mws;
		double[] _lhvs;

		/// <summary>
		/// Starts on the HP mass flow results, which matches the "Mass Flow" default of _diPlotVar.
		/// </summary>
		dnumResultArray _dynPlotVar;		// Holds the selected plot array variable
		#endregion

		/// <summary>
		/// Builds every dynamics holder with ten input slots and one result slot. It must run
		/// before any copy, read, save or view of the dynamics data.
		/// </summary>
		private void InitialiseDynamics()
		{
			// Initialise the dynamics parameters
			_diNumInput = 0;    // No points of data are initially entered
			// Ten slots to start with. XmlDynRead enlarges them when a file holds more points.
			_diMaxInput = 10;   // Max of 10 allowed initially

			unitmanagermain um = fswFlaresim.UnitMgr;
			// Changing the basis calls SetDynInputBasis, so the mass and mole flow inputs stay in
			// step with the flag.
			_diMassBasis = new boolvalue(this, true, new boolvalue.notifyUpdate(this.SetDynInputBasis));
			_diLinearInterp = new boolvalue(this, true);
			// The last two arguments appear to be the allowed range of each input, here 0 to
			// 10000.
			_diTime = new dnumResultArray(this, um.Time, _diMaxInput, 0.0, 10000.0);
			_diHPFlowMass = new dnumResultArray(this, um.MassFlow, _diMaxInput, 0.0, 10000.0);
			_diLPFlowMass = new dnumResultArray(this, um.MassFlow, _diMaxInput, 0.0, 10000.0);
			_diHPFlowMole = new dnumResultArray(this, um.MoleFlow, _diMaxInput, 0.0, 10000.0);
			_diLPFlowMole = new dnumResultArray(this, um.MoleFlow, _diMaxInput, 0.0, 10000.0);

			// Temperature is limited to 10 to 1000 in calculation units, and MW to 2 to 1000 just
			// below.
			_diT = new dnumResultArray(this, fswFlaresim.UnitMgr.Temperature, _diMaxInput, 10.0, 1000.0);
			_diMW = new dnumResultArray(this, fswFlaresim.UnitMgr.UnitLess, _diMaxInput, 2.0, 1000.0);
			_diLHV = new dnumResultArray(this, fswFlaresim.UnitMgr.MassEnergy, _diMaxInput, 0.0, 100000000.0);
			// The last argument is false. Changing the selection calls NotifyPlotVar.
			_diPlotVar = new stringvalue(this, "Mass Flow",
			"Mass Flow|HP Mass Flow|LP Mass Flow|Temperature|Mole Weight|Lower Heating Value|Velocity|Mach Number|Calc. F Factor|Volume Flow|Heat Release",
			new stringvalue.notifyUpdate(this.NotifyPlotVar), false);

			// Set the units for the results array
			_drTime = new dnumResultArray(this, um.Time, 1);        // Results values
			// Each result array starts with one slot and is sized again when results are loaded.
			_drHPFlowMass = new dnumResultArray(this, um.MassFlow, 1);
			_drLPFlowMass = new dnumResultArray(this, um.MassFlow, 1);
			_drT = new dnumResultArray(this, um.Temperature, 1);
			_drMW = new dnumResultArray(this, um.UnitLess, 1);
			_drLHV = new dnumResultArray(this, um.MassEnergy, 1);
			_drVelocity = new dnumResultArray(this, um.Velocity, 1);
			_drMachNumber = new dnumResultArray(this, um.UnitLess, 1);
			_drCalcFFactor = new dnumResultArray(this, um.Fraction, 1);
			_drVolumeFlow = new dnumResultArray(this, um.VolumeFlow, 1);
			_drHeatRelease = new dnumResultArray(this, um.Power, 1);

			// Dynamic plotting
			_dynPlotVar = _drHPFlowMass;

		}

		/// <summary>
		/// Takes over the point count and capacity before copying the arrays. Results are not
		/// copied, so the copy has no results until it is calculated.
		/// </summary>
		private void CopyDynamics(fswTip Source)
		{
			// Copy the dynamics parameters from Source to this
			// Copy all the input dynamic values
			_diMassBasis.CopyValueAndStatus(Source.DynamicMassFlowBasis);
			_diLinearInterp.CopyValueAndStatus(Source.LinearInterpolation);
			_diNumInput = Source.DynInpNumberPoints;
			// Keeps MaxInput the same as the copied arrays, so a later read compares against the
			// right capacity.
			_diMaxInput = Source._diMaxInput;
			_diTime.Copy(Source.DynInputTime);
			_diHPFlowMass.Copy(Source.DynInputHPMassFlow);
			_diHPFlowMole.Copy(Source.DynInputHPMoleFlow);
			_diLPFlowMass.Copy(Source.DynInputLPMassFlow);
			_diLPFlowMole.Copy(Source.DynInputLPMoleFlow);
			_diT.Copy(Source.DynInputT);
			_diMW.Copy(Source.DynInputMW);
			_diLHV.Copy(Source.DynInputLHV);
			_diPlotVar.CopyValueAndStatus(Source.PlotVar);

		}

		public void CloseDynView()
		{
			_dynView = null;
		}

		/// <summary>
		/// Clears every result array and resets the step count and the -32767 time step together.
		/// This keeps saving and plotting from using stale steps.
		/// </summary>
		private void DynamicsClearResults()
		{
			// Clear the dynamics results values

			_numTimeSteps = 0;
			_timeStep = Constants.Defines.UNKNOWN;
			_drTime.ClearResults();
			_drHPFlowMass.ClearResults();
			_drLPFlowMass.ClearResults();
			_drT.ClearResults();
			_drMW.ClearResults();
			_drLHV.ClearResults();
			_drVelocity.ClearResults();
			_drMachNumber.ClearResults();
			_drCalcFFactor.ClearResults();
			_drVolumeFlow.ClearResults();
			_drHeatRelease.ClearResults();

		}

		/// <summary>
		/// Builds the dynamics window once and reuses it. A hidden window is refreshed before it is
		/// shown again, because DynamicsUpdateView skips windows that are not visible.
		/// </summary>
		public Form DynamicsViewData()
		{
			// Show the view data form

			if (_dynView == null)
			{
				_dynView = new viewTipDyn(this);
			}
			else
			{
				if (!_dynView.Visible || _dynView.WindowState == FormWindowState.Minimized)
				{
					_dynView.UpdateData();
					_dynView.UpdateResults();
				}
			}

			_dynView.Show();
			return (_dynView);

		}

		/// <summary>
		/// Does nothing while a case is calculating, or while the window is missing, hidden or
		/// minimised. The refresh in DynamicsViewData covers those cases.
		/// </summary>
		public void DynamicsUpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
		{
			// Update the view specified by Scope
			if (_dynView == null)
				return;
			// If the calculation is in process, don't update
			if (GetCase().IsCalculating)
				return;
			// If the view is not visible or minimised, don't update
			if (!_dynView.Visible || _dynView.WindowState == FormWindowState.Minimized)
				return;
			// Update the view according to the scope
			switch (Scope)
			{
				// uvAll refreshes both the data and the results. Other values of the enum are
				// ignored.
				case globals.fswUpdateViewEnum.uvAll:
					_dynView.UpdateData();
					_dynView.UpdateResults();
					break;
				case globals.fswUpdateViewEnum.uvData:
					_dynView.UpdateData();
					break;
				case globals.fswUpdateViewEnum.uvResults:
					_dynView.UpdateResults();
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// Dynamics are ready when no points are entered, or when there are at least 3 points and
		/// each has a time, a flow of the chosen basis, a temperature, an MW and an LHV. LP flows
		/// are checked only for "Combined HP/LP" tips. For example, 2 points return false even when
		/// fully filled.
		/// </summary>
		public bool DynamicsIsReady()
		{
			bool status = true;
			// Check if dynamics data has been entered as required to perform a dynamic simulation

			// Check that, if any data points are entered, there are at least 3
			if (_diNumInput > 0)
			{
				// Fewer than three points are not enough to run a dynamic case.
				if (_diNumInput < 3)
				{
					status = false;
				}
			}

			// Loop for each data input item, checking if data has been entered
			for (int i = 0; i < _diNumInput; i++)
			{
				// The loop stops at the first missing value. One gap is enough to mark the data as
				// not ready.
				if (_diTime[i] == Constants.Defines.UNKNOWN)
				{
					status = false;
					break;
				}
				if (_diMassBasis.Value) // Using the mass basis
				{
					if (_diHPFlowMass[i] == Constants.Defines.UNKNOWN)
					{
						status = false;
						break;
					}
				}
				else // Using the mole basis
				{
					if (_diHPFlowMole[i] == Constants.Defines.UNKNOWN)
					{
						status = false;
						break;
					}
				}
			}

			// Only combined tips need LP flows. For other tip types, missing LP values are
			// allowed.
			if (_tipType.Value == "Combined HP/LP")
			{
				// Check the LP flows,based on the flow spec basis
				for (int i = 0; i < _diNumInput; i++)
				{
					if (_diMassBasis.Value) // Using the mass basis
					{
						if (_diLPFlowMass[i] == Constants.Defines.UNKNOWN)
						{
							status = false;
							break;
						}
					}
					else // Using the mole basis
					{
						if (_diLPFlowMole[i] == Constants.Defines.UNKNOWN)
						{
							status = false;
							break;
						}
					}
				}
			}

			// Check the temperature data
			for (int i = 0; i < _diNumInput; i++)
			{
				if (_diT[i] == Constants.Defines.UNKNOWN)
				{
					status = false;
					break;
				}
			}

			// Check the MW data
			for (int i = 0; i < _diNumInput; i++)
			{
				if (_diMW[i] == Constants.Defines.UNKNOWN)
				{
					status = false;
					break;
				}
			}

			// Check the LHV data
			for (int i = 0; i < _diNumInput; i++)
			{
				if (_diLHV[i] == Constants.Defines.UNKNOWN)
				{
					status = false;
					break;
				}
			}
			return status;
		}
		#region "Properties"
		public boolvalue DynamicMassFlowBasis // True=mass basis (default), False=mole basis
		{
			get { return _diMassBasis; }
		}

		public boolvalue LinearInterpolation // True (default)=Linear Interp, False Constant from t1 to t2
		{
			get { return _diLinearInterp; }
		}

		/// <summary>
		/// The maximum number of time step settings
		/// </summary>
		public int MaxInput
		{
			get { return _diMaxInput; }
		}

		/// <summary>
		/// The dynamic data input values
		/// </summary>
		public dnumResultArray DynInputTime
		{
			get
			{
				return (_diTime);
			}
		}

		/// <summary>
		/// The dynamic data input values
		/// </summary>
		public dnumResultArray DynInputHPMassFlow
		{
			get
			{
				return (_diHPFlowMass);
			}
		}

		/// <summary>
		/// The dynamic data input values
		/// </summary>
		public dnumResultArray DynInputLPMassFlow
		{
			get
			{
				return (_diLPFlowMass);
			}
		}

		/// <summary>
		/// The dynamic data input values
		/// </summary>
		public dnumResultArray DynInputHPMoleFlow
		{
			get
			{
				return (_diHPFlowMole);
			}
		}

		/// <summary>
		/// The dynamic data input values
		/// </summary>
		public dnumResultArray DynInputLPMoleFlow
		{
			get
			{
				return (_diLPFlowMole);
			}
		}

		/// <summary>
		/// The dynamic data input values
		/// </summary>
		public dnumResultArray DynInputT
		{
			get
			{
				return (_diT);
			}
		}

		/// <summary>
		/// The dynamic data input values
		/// </summary>
		public dnumResultArray DynInputMW
		{
			get
			{
				return (_diMW);
			}
		}

		/// <summary>
		/// The dynamic data input values
		/// </summary>
		public dnumResultArray DynInputLHV
		{
			get
			{
				return (_diLHV);
			}
		}

		/// <summary>
		/// The number of input point entered
		/// </summary>
		public int DynInpNumberPoints
		{
			get
			{
				return (_diNumInput);
			}
		}

		public int DynNumTimeSteps
		{
			get
			{
				return (_numTimeSteps);
			}
		}

		public dnumResultArray DynResTime          // The time for each result point
		{
			get
			{
				return _drTime;
			}
		}
		public dnumResultArray DynResHPMassFlow        // The Mass Flow at each result point
		{
			get
			{
				return _drHPFlowMass;
			}
		}
		public dnumResultArray DynResLPMassFlow        // The Mass Flow at each result point
		{
			get
			{
				return _drLPFlowMass;
			}
		}

		public dnumResultArray DynResTemperature				// The temperature at each result point
		{
			get
			{
				return _drT;
			}
		}
		public dnumResultArray DynResMolecularWeight			// The molecular weight at each result point
		{
			get
			{
				return _drMW;
			}
		}
		public dnumResultArray DynResLowerHeatingValue			// The LHV at each result point.
		{
			get
			{
				return _drLHV;
			}
		}
		public dnumResultArray DynResVelocity        // The velocity at each result point
		{
			get
			{
				return _drVelocity;
			}
		}
		public dnumResultArray DynResMachNumber        // The mach number at each result point
		{
			get
			{
				return _drMachNumber;
			}
		}
		public dnumResultArray DynResCalcFFactor        // The calculated f factor at each result point
		{
			get
			{
				return _drCalcFFactor;
			}
		}
		public dnumResultArray DynResVolumeFlow        // The volume flow at each result point
		{
			get
			{
				return _drVolumeFlow;
			}
		}
		public dnumResultArray DynResHeatRelease        // The heat release at each result point
		{
			get
			{
				return _drHeatRelease;
			}
		}

		public stringvalue PlotVar
		{
			get
			{
				return _diPlotVar;
			}
		}
		#endregion

		#region "Methods"
		/// <summary>
		/// Maps a plot name to its result array. Any string that is not listed returns null, so
		/// callers must check for it.
		/// </summary>
		public dnumResultArray GetResults(string PlotVariable)
		{
			// Return the selected plot array
			switch (PlotVariable)
			{
				case "Mass Flow":
				case "HP Mass Flow":
					return _drHPFlowMass;
				case "LP Mass Flow":
					return _drLPFlowMass;
				case "Temperature":
					return _drT;
				case "Mole Weight":
					return _drMW;
				case "Lower Heating Value":
					return _drLHV;
				case "Velocity":
					return _drVelocity;
				case "Mach Number":
					return _drMachNumber;
				case "Calc. F Factor":
					return _drCalcFFactor;
				case "Volume Flow":
					return _drVolumeFlow;
				case "Heat Release":
					return _drHeatRelease;
				default:
					return null;
			}
		}
		#endregion


		#region "Xml"

		/// <summary>
		/// Reads the Dynamics element if there is one. Input data and results are read separately,
		/// so a file may hold either or both.
		/// </summary>
		public void XmlDynRead(XElement Tel)
		{
			// Read the Dynamic data associated with the Tip
			
			// First get the dynamic data element
			XElement tel = Tel.Element("Dynamics");
			if (tel != null)
			{
				// Get the input data

				XElement telInp = tel.Element("InputData");
					if (telInp != null)
				{
					// The point count is read before the arrays, so storage can be enlarged before
					// values are written.
					_diNumInput = generics.ExtendedExtractInt(telInp.Attribute("NumPoints").Value);
					_diMassBasis.XmlRead(telInp, "MassBasis", true);
					_diLinearInterp.XmlRead(telInp, "LinearInterpolation", true);

					// Ensure the number of points stored is enough
					if (_diNumInput > _diMaxInput)
					{
						DynSetPoints(_diNumInput);
					}

					// Read the values
					_diTime.SetToCalculationUnit();
					_diHPFlowMass.SetToCalculationUnit();
					_diHPFlowMole.SetToCalculationUnit();
					_diLPFlowMass.SetToCalculationUnit();
					_diLPFlowMole.SetToCalculationUnit();
					if (_diT != null)
					{ _diT.SetToCalculationUnit(); }
					if (_diMW != null)
					{ _diMW.SetToCalculationUnit(); }
					if (_diLHV != null)
					{ _diLHV.SetToCalculationUnit(); }

					// The file holds one HP and one LP flow per point, and the basis flag decides
					// which array they go to. So MassBasis must be read before the points.
					dnumResultArray HPFlow = (_diMassBasis.Value) ? _diHPFlowMass : _diHPFlowMole;
					dnumResultArray LPFlow = (_diMassBasis.Value) ? _diLPFlowMass : _diLPFlowMole;
					dnumResultArray otherHPFlow = (_diMassBasis.Value) ? _diHPFlowMole : _diHPFlowMass;
					dnumResultArray otherLPFlow = (_diMassBasis.Value) ? _diLPFlowMole : _diLPFlowMass;
					IEnumerable<XElement> items = from inp in tel.Element("InputData").Elements("DynInp") select inp;
					// The number of DynInp elements must match NumPoints, or a file exception is
					// raised.
					if (items.Count() != _diNumInput)
					{
						throw new fsexFileException("Inconsistency reading dynamic data input");
					}
					int i = 0;
					foreach (XElement item in items)
					{
						_diTime[i] = generics.ExtendedExtractDbl(item.Attribute("T").Value);
						HPFlow[i] = generics.ExtendedExtractDbl(item.Attribute("HPF").Value);
						LPFlow[i] = generics.ExtendedExtractDbl(item.Attribute("LPF").Value);
						otherHPFlow[i] = Constants.Defines.UNKNOWN;
						otherLPFlow[i] = Constants.Defines.UNKNOWN;
						// Temperature, MW and LHV attributes are optional per point.
						if (_diT != null & item.Attribute("Temp") != null)
						{
							_diT[i] = generics.ExtendedExtractDbl(item.Attribute("Temp").Value);
						}
						else { _diT = null; }
						if (_diMW != null & item.Attribute("MW") != null)
						{
							_diMW[i] = generics.ExtendedExtractDbl(item.Attribute("MW").Value);
						}
						else { _diMW = null; }
						if (_diLHV != null & item.Attribute("LHV") != null)
						{
							_diLHV[i] = generics.ExtendedExtractDbl(item.Attribute("LHV").Value);
						}
						else { _diLHV = null; }
						i++;
					}
				}

				// Get the results

				XElement telRes = tel.Element("DynResults");
				if (telRes != null)
				{
					// Results are sized from NumTimeSteps, and the number of DynRes elements must
					// match it.
					_numTimeSteps = generics.ExtendedExtractInt(telRes.Attribute("NumTimeSteps").Value);
					_timeStep = generics.ExtendedExtractDbl(telRes.Attribute("TimeStep").Value);
					// Reading the plot variable also calls NotifyPlotVar, as with a user change.
					_diPlotVar.XmlReadAndNotify(telRes, "PlotVariable", true);

					_drTime.ReDim(_numTimeSteps);
					_drHPFlowMass.ReDim(_numTimeSteps);
					_drLPFlowMass.ReDim(_numTimeSteps);
					_drT.ReDim(_numTimeSteps);
					_drMW.ReDim(_numTimeSteps);
					_drLHV.ReDim(_numTimeSteps);
					_drVelocity.ReDim(_numTimeSteps);
					_drMachNumber.ReDim(_numTimeSteps);
					_drCalcFFactor.ReDim(_numTimeSteps);
					_drVolumeFlow.ReDim(_numTimeSteps);
					_drHeatRelease.ReDim(_numTimeSteps);

					// Get the result items
					IEnumerable<XElement> rItems = from res in telRes.Elements("DynRes") select res;
					if (rItems.Count() != _numTimeSteps)
					{
						throw new fsexFileException("Inconsistency reading dynamic results");
					}
					int i = 0;
					foreach (XElement item in rItems)
					{
						_drTime[i] = generics.ExtendedExtractDbl(item.Attribute("T").Value);
						_drHPFlowMass[i] = generics.ExtendedExtractDbl(item.Attribute("HPF").Value);
						_drLPFlowMass[i] = generics.ExtendedExtractDbl(item.Attribute("LPF").Value);
						// Temperature, MW and LHV results are optional. Where one is missing, that
						// slot keeps what ReDim left in it.
						if (item.Attribute("Temp") != null)
						{
							_drT[i] = generics.ExtendedExtractDbl(item.Attribute("Temp").Value);
						}
						if (item.Attribute("MW") != null)
						{
							_drMW[i] = generics.ExtendedExtractDbl(item.Attribute("MW").Value);
						}
						if (item.Attribute("LHV") != null)
						{
							_drLHV[i] = generics.ExtendedExtractDbl(item.Attribute("LHV").Value);
						}
						_drVelocity[i] = generics.ExtendedExtractDbl(item.Attribute("V").Value);
						_drMachNumber[i] = generics.ExtendedExtractDbl(item.Attribute("MN").Value);
						_drCalcFFactor[i] = generics.ExtendedExtractDbl(item.Attribute("FF").Value);
						_drVolumeFlow[i] = generics.ExtendedExtractDbl(item.Attribute("VF").Value);
						_drHeatRelease[i] = generics.ExtendedExtractDbl(item.Attribute("HR").Value);
						i++;
					}
				}
			}
		}
		/// <summary>
		/// Writes inputs, results and the plot file name under one Dynamics element. When steps
		/// exist, it also writes a JPEG chart into FolderName.
		/// </summary>
		public void XmlDynSave(XElement Tel, string FolderName)
		{
			// Save the dynamics data

			// First create the header element
			XElement tel = new XElement("Dynamics");

			// Create the data input element, and save the data
			XElement telInp = new XElement("InputData", new XAttribute("NumPoints", _diNumInput));
			_diMassBasis.XmlSave(telInp, "MassBasis");
			_diLinearInterp.XmlSave(telInp, "LinearInterpolation");
			// Set the values if needed
			_diTime.SetToCalculationUnit();
			_diHPFlowMass.SetToCalculationUnit();
			_diHPFlowMole.SetToCalculationUnit();
			_diLPFlowMass.SetToCalculationUnit();
			_diLPFlowMole.SetToCalculationUnit();
			_diT.SetToCalculationUnit();
			_diMW.SetToCalculationUnit();
			_diLHV.SetToCalculationUnit();

			// Only the flows of the chosen basis are saved. The other basis is set to
			// not-specified when the file is read back.
			dnumResultArray HPFlow = (_diMassBasis.Value) ? _diHPFlowMass : _diHPFlowMole;
			dnumResultArray LPFlow = (_diMassBasis.Value) ? _diLPFlowMass : _diLPFlowMole;
			for (int i = 0; i < _diNumInput; i++)
			{
				XElement item = new XElement("DynInp", 
					new XAttribute("T", _diTime[i]), 
					new XAttribute("HPF", HPFlow[i]), 
					new XAttribute("LPF", LPFlow[i]),
					new XAttribute("Temp", _diT[i]),
               new XAttribute("MW", _diMW[i]),
					new XAttribute("LHV", _diLHV[i]));
				telInp.Add(item);
			}
			tel.Add(telInp);

			// Create themresults element, adding the attributes describing the number of points etc
			// then add the data to it
			
			_drTime.SetToCalculationUnit();
			_drHPFlowMass.SetToCalculationUnit();
			_drLPFlowMass.SetToCalculationUnit();
			_drT.SetToCalculationUnit();
			_drMW.SetToCalculationUnit();
			_drLHV.SetToCalculationUnit();
			_drVelocity.SetToCalculationUnit();
			_drMachNumber.SetToCalculationUnit();
			_drCalcFFactor.SetToCalculationUnit();
			_drVolumeFlow.SetToCalculationUnit();
			_drHeatRelease.SetToCalculationUnit();

			XElement telRes = new XElement("DynResults", 
				new XAttribute("NumTimeSteps", _numTimeSteps),
				new XAttribute("TimeStep", _timeStep));
			_diPlotVar.XmlSave(telRes, "PlotVariable");
			for (int i = 0; i < _numTimeSteps; i++)
			{
				XElement item = new XElement("DynRes",
					new XAttribute("T", _drTime[i]), 
					new XAttribute("HPF", _drHPFlowMass[i]),
					new XAttribute("LPF", _drLPFlowMass[i]),
					new XAttribute("Temp", _drT[i]),
					new XAttribute("MW", _drMW[i]),
					new XAttribute("LHV", _drLHV[i]),
					new XAttribute("V", _drVelocity[i]),
					new XAttribute("MN", _drMachNumber[i]),
					new XAttribute("FF", _drCalcFFactor[i]),
					new XAttribute("VF", _drVolumeFlow[i]),
					new XAttribute("HR", _drHeatRelease[i]));
				telRes.Add(item);
			}
			tel.Add(telRes);

			// An image is written only when results exist. Otherwise DynPlot holds an empty name,
			// so readers can tell there is no image.
			if (_numTimeSteps > 0)
			{
				// Combine these to create the Jpeg for the plot
				string Name = generics.CheckName(this.Name);
				// Generate the plot object
				C1Chart chart = new C1Chart();
				CreateDynPlot(chart);

				// Save the chart to the report folder, and get the file name, and delete the chart
				string plotFileName = FolderName + "\\" + "TDPlot " + Name + ".jpg";
				// The file is named "TDPlot <name>.jpg", the same name stored in DynPlot. For
				// example, a tip named "T1" gives "TDPlot T1.jpg". generics.CheckName produces the
				// name part.
				chart.SaveImage(plotFileName, System.Drawing.Imaging.ImageFormat.Jpeg, new System.Drawing.Size(globals.ImageWidth, globals.ImageHeight));
				// Save the file name
				XElement telPlot = new XElement("DynPlot", "TDPlot " + Name + ".jpg");
				tel.Add(telPlot);
			}
			else // Just store an empty file name
			{
				XElement telPlot = new XElement("DynPlot", "");
				tel.Add(telPlot);
			}

			// Add the dynamics element to the tip element
			Tel.Add(tel);
		}
		#endregion
	}
}
