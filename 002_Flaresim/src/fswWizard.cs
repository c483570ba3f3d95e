/*
 * Collects the inputs for a new case across seven tabs: fluid, tip, environment, stack, radiation
 * points and calculation method. It also derives mixture properties and the tip diameter or Mach
 * number from them. Each status getter checks one tab and records the result in _tabOk, so
 * AllTabsOk is only current after those getters have been read. Several dimnumbers take
 * UpdateTipSize or UpdateWindDir as a handler, which ties fluid and tip values together and ties
 * wind direction to stack direction. BuildCase copies everything into new fluid, environment,
 * stack, tip, point and grid objects, then deletes the wizard.
 */
using System;
using System.Collections.Generic;
using Flaresim.ErrorHandling;
using Flaresim.FlaresimThermo;

namespace Flaresim
{
	/// <summary>
	/// Owns its inputs as dimnumbers whose defaults are in SI internal units (K, Pa, m, radians).
	/// Each dimnumber carries a status, and that status decides which values later code may
	/// overwrite.
	/// </summary>
	public class fswWizard : fswObj
	{
		// fluid info
		bool	_fluidUseComp;
		/// <summary>
		/// Set from outside through FluidFileRead. When true, BuildCase reuses the first fluid
		/// already in the case instead of creating one.
		/// </summary>
		bool	_fluidFileRead;
		dimnumber _fluidTemperature;
		dimnumber _fluidPressure;
		dimnumber _moleWeight;
		dimnumber _LHV;
		dimnumber _CpCv;
		dimnumber _LEL;
		dimnumber _saturation;
		dimnumber _PC;
		dimnumber _TC;
		/// <summary>
		/// Holds twelve components in a fixed order, on a mole basis by default. Mixture properties
		/// are derived from it only when its fractions sum to unity.
		/// </summary>
		fswComposition	_comp;
		/// <summary>
		/// Only ImportFluidFile assigns this. FluidStatus compares it with "Welltest API" to decide
		/// which properties are required.
		/// </summary>
		string _fluidThermoMethod;

		// tip data
		const int	NUMFFACTOR = 9;
		bool _tipUsePipe;
		dimnumber _massFlow;
		dimnumber _diameter;
		dimnumber _machno;
		dimnumber _userFFac;
		/// <summary>
		/// One flag per FFactor method. SetFFactor clears the others when one is set, and TipStatus
		/// accepts only exactly one true flag.
		/// </summary>
		bool[]	_FFactor;
		/// <summary>
		/// Filled by CalculateFluidFlowProps at exit conditions and consumed by UpdateTipSize.
		/// </summary>
		double	_volflow;			// m3/s
		/// <summary>
		/// Speed of sound in m/s at the same exit state as _volflow.
		/// </summary>
		double	_sonic;				// fluid exit conditions

		// environment data
		dimnumber _windSpeed;
		dimnumber _windDirection;
		dimnumber _envTemperature;
		dimnumber _humidity;
		dimnumber _transSpec;
		dimnumber _solarRadiation;
		bool	_includeSolar;
		stringvalue _transMethod;
		/// <summary>
		/// Rebuilt by UpdateWindDir whenever the wind direction handler runs.
		/// </summary>
		string	_windDirText;

		// stack data
		dimnumber	_stkToVertical;
		dimnumber	_stkToNorth;
		dimnumber	_stkLength;
		/// <summary>
		/// True when StackIndex was given a value outside the four presets. The StackIndex getter
		/// then returns 5 regardless of the angle.
		/// </summary>
		bool	_userVertical;

		// radiation points
		public class RP
		{
			/// <summary>
			/// Names take the form RP_n, where n is the one-based list position. DeleteRP renumbers
			/// the entries after a removal to keep this so.
			/// </summary>
			public string		Name { get; set; }
			public dimnumber	Northing { get; set; }
			public dimnumber	Easting { get; set; }
			public dimnumber	Elevation { get; set; }
			public dimnumber	RadLimit { get; set; }
		}
		/// <summary>
		/// Never empty: the constructor adds one entry and DeleteRP refuses to remove the last.
		/// UpdateDefaultsForUnits depends on this because it reads entry 0.
		/// </summary>
		List<RP> _rpList;

		// calculation methods
		const int NUMCALCMETHOD = 8;
		/// <summary>
		/// One flag per radiation method, in the order CalcMethodName maps them. OptionStatus
		/// requires exactly one flag to be set.
		/// </summary>
		bool[]	_calcMethod;
		/// <summary>
		/// One element count per method, held in the same index order as _calcMethod.
		/// </summary>
		intnumber[]	_flameElements;

		// things used by the view
		bool	_isSI;
		viewWizard	_wizardView;
		/// <summary>
		/// One OK flag per tab. FluidStatus, TipStatus, EnvStatus, StackStatus, RPStatus and
		/// OptionStatus write indices 1 to 6. Index 0 is only set here.
		/// </summary>
		bool[]		_tabOk;
		
		// ==================================================================================

		public fswWizard(fswObj TheCase)
		: base(TheCase)
		{
			_key = "Wizard";
			_name = _key;
			unitmanagermain um = fswFlaresim.UnitMgr;

			// fluid information
			_fluidFileRead = false;
			// The arguments are owner, unit, default, minimum, maximum and an optional handler.
			// Fluid values that change the tip size take UpdateTipSize as their handler.
			_fluidTemperature = new dimnumber(this, um.Temperature, 288.7056, 10, 1000, UpdateTipSize);
			_fluidPressure = new dimnumber(this, um.Pressure, 101325, 100, 20E6, UpdateTipSize);
			// Starting at UNKNOWN keeps IsUnknown true until the user enters the value or
			// UpdatePropsFromComp computes it.
			_moleWeight = new dimnumber(this, um.UnitLess, Constants.Defines.UNKNOWN, 2, 1000, UpdateTipSize);
			_LHV = new dimnumber(this, um.MassEnergy, Constants.Defines.UNKNOWN, 0, 100E6);
			_CpCv = new dimnumber(this, um.UnitLess, 1.2, 1, 5, UpdateTipSize);
			_LEL = new dimnumber(this, um.Percent, 2, 0, 100);
			_saturation = new dimnumber(this, um.Percent, 100, 0, 100);
			_PC = new dimnumber(this, um.Pressure, Constants.Defines.UNKNOWN, 100, 20E6, UpdateTipSize);
			_TC = new dimnumber(this, um.Temperature, Constants.Defines.UNKNOWN, 2, 1000, UpdateTipSize);

			// Requires TheCase to be an fswCase, because the cast throws otherwise.
			fswComponents allComps = ((fswCase)TheCase).Components;
			_comp = new fswComposition();
			_comp.CompositionBasis = globals.fswBasis.bMole;
			_comp.AddComponent(allComps.GetComponentName("Nitrogen"), false);
			_comp.AddComponent(allComps.GetComponentName("Carbon dioxide"), false);
			_comp.AddComponent(allComps.GetComponentName("Hydrogen sulphide"), false);
			_comp.AddComponent(allComps.GetComponentName("Methane"), false);
			_comp.AddComponent(allComps.GetComponentName("Ethane"), false);
			_comp.AddComponent(allComps.GetComponentName("Propane"), false);
			_comp.AddComponent(allComps.GetComponentName("i-Butane"), false);
			_comp.AddComponent(allComps.GetComponentName("n-Butane"), false);
			_comp.AddComponent(allComps.GetComponentName("i-Pentane"), false);
			_comp.AddComponent(allComps.GetComponentName("n-Pentane"), false);
			_comp.AddComponent(allComps.GetComponentName("n-Hexane"), false);
			_comp.AddComponent(allComps.GetComponentName("Water"), false);

			// tip
			_tipUsePipe = true;
			_massFlow = new dimnumber(this, um.MassFlow, Constants.Defines.UNKNOWN, 0, 10000, UpdateTipSize);
			_diameter = new dimnumber(this, um.SmallLength, Constants.Defines.UNKNOWN, 0, 10, UpdateTipSize);
			_machno = new dimnumber(this, um.UnitLess, 0.45, 0.001, 1, UpdateTipSize);
			_userFFac = new dimnumber(this, um.Fraction, 0.3, 0, 1);
			_FFactor = new bool[NUMFFACTOR];
			for (int i = 0; i < NUMFFACTOR; ++i) _FFactor[i] = false;
			_FFactor[5] = true;				// generic pipe

			// environment
			_windSpeed = new dimnumber(this, um.Velocity, 20, 0, 100);
			_windDirection = new dimnumber(this, um.PlaneAngle, 0, 0, 2 * System.Math.PI, UpdateWindDir);
			_envTemperature = new dimnumber(this, um.Temperature, 273.15 + 15, 10, 500);
			_humidity = new dimnumber(this, um.Percent, 10, 4, 100);
			_transSpec = new dimnumber(this, um.Fraction, 1.0, 0.1, 1.0);
			_solarRadiation = new dimnumber(this, um.Radiation, 800, 0, 2000);
			_includeSolar = true;
			_transMethod = new stringvalue(this, "UserSpecified", fswFlaresim.TransmissivityMethodText);
			_windDirText = "Wind direction is from North";

			// stack
			_stkToVertical = new dimnumber(this, um.PlaneAngle, System.Math.PI / 2, 0, System.Math.PI / 2 + 0.10);
			// Fixed as input so that the preset PI/2 stands for StackIndex 1. The upper limit lets
			// the angle exceed PI/2 by 0.10 rad.
			_stkToVertical.Status = globals.StatusEnum.dnsFixInput;
			_stkToNorth = new dimnumber(this, um.PlaneAngle, 0, 0, 2 * System.Math.PI);
			_stkLength = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0, 1000);
			_userVertical = false;

			// rp list
			_rpList = new List<RP>();
			// _isSI is still false here, so this first point gets the feet default.
			// UpdateDefaultsForUnits below switches it to metres if its status is still the
			// default.
			AddRP(false);
			
			// calculation methods
			_calcMethod = new bool[NUMCALCMETHOD];
			for (int i = 0; i < NUMCALCMETHOD; ++i) _calcMethod[i] = false;
			_calcMethod[5] = true;
			_flameElements = new intnumber[NUMCALCMETHOD];
			for (int i = 0; i < NUMCALCMETHOD; ++i)
			{
				// Methods 0, 1 and 5 to 7 get a fixed count of 1. Methods 2 to 4 default to 25
				// elements, within the range 1 to 100.
				if (i == 0 || i == 1 || i > 4)
				{
					_flameElements[i] = new intnumber(this, 1, 1, 100);
					_flameElements[i].Status = globals.StatusEnum.dnsFixInput;
				}
				else
					_flameElements[i] = new intnumber(this, 25, 1, 100);
			}
			// set the defaults for SI or English units
			UpdateDefaultsForUnits();

			// Tab 0 starts OK. The other tabs stay false until their status getters are read.
			_tabOk = new bool[7];
			_tabOk[0] = true;
			for (int i = 1; i < 7; ++i)
				_tabOk[i] = false;
		}

		// ==================================================================================

		public override bool IsReady()
		{
			// Reports ready unconditionally, because readiness is tracked per tab through _tabOk
			// instead.
			return true;
		}

		// ==================================================================================

		public override void Delete()
		{
			// Hides and drops the view before the wizard is detached from the case and the base
			// object is deleted.
			if (_wizardView != null)
			{
				_wizardView.Hide();
				_wizardView = null;
			}
			GetCase().RemoveWizard();
			base.Delete();
		}

		// ==================================================================================

		public override System.Windows.Forms.Control ViewData()
		{
			// Creates the view lazily and also stores it in the base _fswView, which is what the
			// caller receives.
			if (_wizardView == null)
			{
				_wizardView = new viewWizard(this);
				_fswView = _wizardView;
			}
			else if (!_wizardView.Visible || _wizardView.WindowState == System.Windows.Forms.FormWindowState.Minimized)
			{
				// data input before the user closed the view window, so refresh
				_wizardView.UpdateData();
				_wizardView.UpdateStatus();
			}

			_wizardView.Show();

			return _fswView;
		}

		// ==================================================================================

		public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
		{
			if (_wizardView == null) return;
			if (!_wizardView.Visible || _wizardView.WindowState == System.Windows.Forms.FormWindowState.Minimized) return;		// so no access error to _wizardView elements

			// uvAll refreshes both the data and the status parts of the view.
			if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
				_wizardView.UpdateData();

			if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
				_wizardView.UpdateStatus();
		}

		// ==================================================================================

		public override void ClearResults(bool Local)
		{
			// Does nothing while the case is recalling. Otherwise a local clear only refreshes the
			// status display, because the wizard holds no results.
			if (GetCase().InRecall)
				return;

			if (Local)
				UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
		}

		// ==================================================================================

		public bool[] TabOk { get { return _tabOk; } }
		/// <summary>
		/// Reads the cached flags without re-checking, so the six status getters must have been
		/// read after the last edit.
		/// </summary>
		public bool AllTabsOk
		{
			get
			{
				for ( int i = 0; i < 7; ++i)
					if (!_tabOk[i])
						return false;
				return true;
			}
		}

		public void UpdateDefaultsForUnits()
		{
			// The unit system is inferred from the mass-flow interface unit: a symbol starting
			// with "lb" selects English defaults.
			if (fswFlaresim.UnitMgr.MassFlow.InterfaceUnit.Symbol.StartsWith("lb"))
			{
				// english
				_isSI = false;
				RP rp = _rpList[0];
				if (rp.Northing.Status == globals.StatusEnum.dnsFixDefault)
					rp.Northing.Value = -30 * 0.3048;		// feet
			}
			else
			{
				// SI
				_isSI = true;
				RP rp = _rpList[0];
				if (rp.Northing.Status == globals.StatusEnum.dnsFixDefault)
					rp.Northing.Value = -10.0;		// metres
			}
		}
	
		// ==================================================================================

		public bool FluidUseComp
		{
			get { return _fluidUseComp; }
			set
			{
				// Refreshes the view and clears results only when the flag actually changes.
				if (_fluidUseComp != value)
				{
					_fluidUseComp = value;
					UpdateView(this, globals.fswUpdateViewEnum.uvData);
					ClearResults(true);
				}
			}
		}

		public bool FluidFileRead
		{
			set { _fluidFileRead = value; }
			get { return _fluidFileRead; }
		}
		public bool FluidCompMole
		{
			set
			{
				// Unlike FluidUseComp, this refreshes the view and clears results on every
				// assignment, even when the basis is unchanged.
				if (value) _comp.CompositionBasis = globals.fswBasis.bMole;
				else _comp.CompositionBasis = globals.fswBasis.bMass;
				UpdateView(this, globals.fswUpdateViewEnum.uvData);
				ClearResults(true);
			}
			get 
			{
				if (_comp.CompositionBasis == globals.fswBasis.bMole) return true;
				else return false;
			}
		}
		
		public dimnumber FluidTemperature
		{
			get { return _fluidTemperature; }
		}
		public dimnumber FluidPressure
		{
			get { return _fluidPressure; }
		}
		public dimnumber MoleWeight { get { return _moleWeight; } }
		public dimnumber LHV { get { return _LHV; } }
		public dimnumber CPCV { get { return _CpCv; } }
		public dimnumber LEL { get { return _LEL; } }
		public dimnumber Saturation { get { return _saturation; } }
		public dimnumber CriticalPressure { get { return _PC; } }
		public dimnumber CriticalTemperature { get { return _TC; } }

		public int NumFluidComps { get { return _comp.Count; } }
		public string GetCompName(int Idx) 
		{
			// An index at or beyond the component count yields an empty name, and GetCompFraction
			// then yields null.
			if (Idx < _comp.Count)
				return _comp.GetComponent(Idx).Name;
			return "";
		}
		public dimnumber GetCompFraction(int Idx) 
		{
			if (Idx < _comp.Count)
			{
				return _comp.GetFraction(Idx);
			}
			else return null;
		}
		public dimnumber FluidCompSum { get { return _comp.Sum; } }
		public void UpdateFluidCompSum()
		{
			_comp.UpdateSum();		// will check if modified

			// The sum counts as unity when its difference from 1 passes generics.IsZero. Only then
			// are mixture properties derived.
			if (generics.IsZero(_comp.Sum.Value-1.0))
				UpdatePropsFromComp();

			ClearResults(true);
		}
		public void NormaliseComposition()
		{
			// called to make the sum of the fractions equal unity
			_comp.UpdateSum();
			_comp.Normalise(true);
			// Sums again after normalising so the unity check below sees the new fractions.
			_comp.UpdateSum();
			if (generics.IsZero(_comp.Sum.Value - 1.0))
				UpdatePropsFromComp();

			ClearResults(true);
		}

		public bool ImportFluidFile(string FluidFile)
		{
			// read the data into the case
			bool ok = GetCase().Fluids.ImportFluidFile(FluidFile, false);
			// On success, the loop below takes the first fluid in the case and stops.
			if (ok)
			{
				// read the data back out of the case
				foreach (fswFluid fluid in GetCase().Fluids)
				{
					// These assignments replace the wizard's dimnumber references with the fluid's
					// own objects, so later edits through the wizard act on the fluid's values.
					_fluidTemperature = fluid.Temperature;
					_fluidPressure = fluid.RefPressure;
					_moleWeight = fluid.MoleWt;
					_LHV = fluid.LHV;
					_CpCv = fluid.CpCv;
					_LEL = fluid.LEL;
					_saturation = fluid.Saturation;
					_PC = fluid.PC;
					_TC = fluid.TC;
					_fluidThermoMethod = fluid.ThermoMethod.Value;
					break;
				}
			}
			return ok;
		}

		public string FluidStatus
		{
			get
			{
				// Besides returning text, this getter sets _tabOk[1]. UpdateTipSize reads it as a
				// gate.
				if (_fluidTemperature.IsUnknown || _fluidPressure.IsUnknown)
				{
					_tabOk[1] = false;
					return "Missing Temperature or Pressure";
				}
				if (_fluidUseComp)
				{
					if (generics.IsZero(_comp.Sum.Value - 1.0))
					{
						_tabOk[1] = true;
						return "OK";
					}
					_tabOk[1] = false;
					return "Incomplete composition";
				}
				else
				{
					string stat = "OK";
					_tabOk[1] = true;
					
					// An imported fluid with this thermo method needs only mole weight and LHV.
					// Every other fluid also needs CpCv, LEL and saturation.
					if (_fluidThermoMethod == "Welltest API")
					{
						if ( _moleWeight.IsUnknown || _LHV.IsUnknown)
						{
							_tabOk[1] = false;
							stat = "One or more properties unknown";
						}
					}
					else
					{
						if ( _moleWeight.IsUnknown || _LHV.IsUnknown || _CpCv.IsUnknown || _LEL.IsUnknown || _saturation.IsUnknown)
						{
							_tabOk[1] = false;
							stat = "One or more properties unknown";
						}
					}
					return stat;
				}
			}
		}

		public void UpdatePropsFromComp()
		{
			// called once the composition is complete, i.e. the fractions sum to unity
			_comp.UpdateSum();
			if (generics.IsZero(_comp.Sum.Value-1.0))
			{
				_comp.SetZero();
				// get the mole weight
				double rhsmix = 0.0;
				// With fractions 0.5 and 0.5 and mole weights 16 and 30, the mole basis gives
				// 0.5·16 + 0.5·30 = 23. The mass basis gives 1/(0.5/16 + 0.5/30) = 1/0.047917 ≈
				// 20.87.
				if (_comp.CompositionBasis == globals.fswBasis.bMole)
				{
					for (int i = 0; i < _comp.Count; ++i)
						rhsmix += _comp.GetFraction(i).Value * _comp.GetComponent(i).MoleWt.Value;
				}
				else
				{
					for (int i = 0; i < _comp.Count; ++i)
						rhsmix += _comp.GetFraction(i).Value / _comp.GetComponent(i).MoleWt.Value;
					rhsmix = 1.0 / rhsmix;
				}
				_moleWeight.CalculationValue = rhsmix;

				// get the mixture properties
				double rhCpCv = 0.0;
				double rhLEL = 0.0;
				double rhLHV = 0.0;
				double rhSaturation = 0.0;
				double rhPC = 0.0;
				double rhTC = 0.0;
				for (int i = 0; i < _comp.Count; ++i)
				{
					fswComponent comp = _comp.GetComponent(i);
					double frac = _comp.GetFraction(i).Value;
					// Mole fractions directly weight CpCv, saturation, PC and TC. LEL uses a
					// reciprocal sum, 1/LEL = Σ x/LELᵢ, skipping components whose LEL is at most
					// 1e-6. LHV is weighted by each component's mass share x·Mᵢ/Mmix.
					if (_comp.CompositionBasis == globals.fswBasis.bMole)
					{
						rhCpCv += frac * comp.CpCv.Value;
						if (comp.LEL.Value > 0.000001) rhLEL += frac / comp.LEL.CalculationValue;
						rhLHV += frac * comp.MoleWt.Value * comp.LHV.Value / rhsmix;
						rhSaturation += frac * comp.Saturation.CalculationValue;
						rhPC += frac * comp.PC.Value;
						rhTC +=  frac * comp.TC.Value;
					}
					else
					{
						rhCpCv += frac * rhsmix * comp.CpCv.Value / comp.MoleWt.Value;
						if (comp.LEL.Value > 0.000001) rhLEL += frac * rhsmix / comp.LEL.CalculationValue / comp.MoleWt.Value;
						rhLHV += frac*comp.LHV.Value;
						rhSaturation += frac * rhsmix * comp.Saturation.CalculationValue / comp.MoleWt.Value;
						rhPC += frac * rhsmix * comp.PC.Value / comp.MoleWt.Value;
						rhTC +=  frac * rhsmix * comp.TC.Value / comp.MoleWt.Value;
					}
				}
				_CpCv.CalculationValue = rhCpCv;
				_LEL.CalculationValue = 1.0/rhLEL;
				_LHV.CalculationValue = rhLHV;
				_saturation.CalculationValue = rhSaturation;
				_PC.CalculationValue = rhPC;
				_TC.CalculationValue = rhTC;

				// Marking the results as calculated defaults lets later recalculations overwrite
				// them, unlike values the user fixed.
				_moleWeight.Status = globals.StatusEnum.dnsCalcDefault;
				_LHV.Status = globals.StatusEnum.dnsCalcDefault;
				_CpCv.Status = globals.StatusEnum.dnsCalcDefault;
				_saturation.Status = globals.StatusEnum.dnsCalcDefault;
				_LEL.Status = globals.StatusEnum.dnsCalcDefault;
				_PC.Status = globals.StatusEnum.dnsCalcDefault;
				_TC.Status = globals.StatusEnum.dnsCalcDefault;
				// A null sender bypasses the Sender branches in UpdateTipSize, so only an unknown
				// or calculated diameter or Mach number is recomputed.
				UpdateTipSize(null);		// update stack diameter or Mach No.
			}
		}
		
		// ==================================================================================
		
		public bool UsePipe
		{
			get { return _tipUsePipe; }
			set
			{
				_tipUsePipe = value;
				// The Mach number is reset only while it still holds its default: 0.45 for a pipe
				// tip, 1.0 for a sonic tip. The diameter then follows through UpdateTipSize.
				if (_machno.Status == globals.StatusEnum.dnsFixDefault)
				{
					if (_tipUsePipe)
						_machno.Value = 0.45;
					else
						_machno.Value = 1.0;
					UpdateTipSize(_machno);
				}
			}
		}
		
		public string TipType
		{
			get
			{
				if (!_tipUsePipe) return "Sonic";
				return "Pipe";
			}
		}

		public dimnumber MassFlow { get { return _massFlow; } }
		public dimnumber Diameter { get { return _diameter; } }
		public dimnumber MachNumber { get { return _machno; } }
		public dimnumber UserFFactor { get { return _userFFac; } }

		public int MaxFFactor { get { return NUMFFACTOR; } }
		/// <summary>
		/// An index at or beyond NUMFFACTOR reads as false.
		/// </summary>
		public bool GetFFactor(int Idx) { if (Idx < NUMFFACTOR) return _FFactor[Idx]; return false; }
		public void SetFFactor(int Idx, bool val)
		{
			if (Idx < NUMFFACTOR)
			{
				_FFactor[Idx] = val;
				// Setting a flag clears all others. Clearing a flag can leave none set, and
				// TipStatus reports that case.
				if (val)
				{
					for (int i=0; i < NUMFFACTOR; ++i)
						if (i != Idx)
							_FFactor[i] = false;
				}
				UpdateView(this, globals.fswUpdateViewEnum.uvData);
			}
		}

		string FFactorString
		{
			get
			{
				// The first set flag wins. Flag 7, or any other case, maps to "User Specified".
				if (_FFactor[0]) return "Natural Gas";
				if (_FFactor[1]) return "Tan";
				if (_FFactor[2]) return "Kent";
				if (_FFactor[3]) return "High Efficiency";
				if (_FFactor[4]) return "Cook";
				if (_FFactor[5]) return "Generic Pipe";
				if (_FFactor[6]) return "Modified Chamberlain";
				if (_FFactor[7]) return "User Specified";
				return "User Specified";
			}			
		}

		// set some value from a combination of mass flow, diameter or Mach No.
		public void UpdateTipSize(dimnumber Sender)
		{
			// do not update anything if there is missing data
			if (_massFlow.IsUnknown)
				return;
			// Reading FluidStatus also refreshes _tabOk[1] as a side effect.
			if (FluidStatus != "OK")
				return;

			// Refreshes _volflow and _sonic before any branch uses them.
			CalculateFluidFlowProps();

			if (_diameter.IsUnknown && !_machno.IsUnknown)
			{
				double velocity = _sonic * _machno.Value;
				_diameter.CalculationValue = System.Math.Sqrt( 4.0 * _volflow / ( velocity * System.Math.PI));
				_diameter.Status = globals.StatusEnum.dnsCalcDefault;
			}
			else if (_machno.IsUnknown && !_diameter.IsUnknown)
			{
				double velocity = 4.0 * _volflow / (_diameter.Value * _diameter.Value * System.Math.PI);
				_machno.CalculationValue = velocity / (_sonic);
				_machno.Status = globals.StatusEnum.dnsCalcDefault;
			}
			else if (Sender == _diameter)
			{
				double velocity = 4.0 * _volflow / (_diameter.Value * _diameter.Value * System.Math.PI);
				_machno.CalculationValue = velocity / (_sonic);
				_machno.Status = globals.StatusEnum.dnsCalcDefault;
			}
			else if (Sender == _machno)
			{
				double velocity = _sonic * _machno.Value;
				_diameter.CalculationValue = System.Math.Sqrt(4.0 * _volflow / (velocity * System.Math.PI));
				_diameter.Status = globals.StatusEnum.dnsCalcDefault;
			}
			else if (_diameter.Status == globals.StatusEnum.dnsCalcDefault)
			{
					// the mass flow or pressures has changed
				double velocity = _sonic * _machno.Value;
				_diameter.CalculationValue = System.Math.Sqrt(4.0 * _volflow / (velocity * System.Math.PI));
				_diameter.Status = globals.StatusEnum.dnsCalcDefault;
			}
			else if (_machno.Status == globals.StatusEnum.dnsCalcDefault)
			{
					// the mass flow or pressures has changed
				double velocity = 4.0 * _volflow / (_diameter.Value * _diameter.Value * System.Math.PI);
				_machno.CalculationValue = velocity / (_sonic);
				_machno.Status = globals.StatusEnum.dnsCalcDefault;
			}
			UpdateView(this, globals.fswUpdateViewEnum.uvData);
		}

		/// <summary>
		/// Evaluates the gas at an exit pressure of 101325 Pa after adiabatic expansion from the
		/// fluid's pressure and temperature. For example, 10 kg/s at a density of 1.25 kg/m3 gives
		/// _volflow = 8 m3/s.
		/// </summary>
		void CalculateFluidFlowProps()
		{
			double P = _fluidPressure.Value;
			double T = _fluidTemperature.Value;
			double Mw = _moleWeight.Value;
			double Cpv = _CpCv.Value;
			// Estimating an unknown PC or TC from the mole weight writes it back as a calculation
			// value, so these become known as a side effect.
			if (_PC.IsUnknown) _PC.CalculationValue = thermoBase.EstimatePcFromMW(Mw, 0);
			if (_TC.IsUnknown) _TC.CalculationValue = thermoBase.EstimateTcFromMW(Mw, 0);
			double TC = _TC.Value;
			double PC = _PC.Value;
			double Tg = thermoBase.AdiabaticTempFlaresim(P, T, 101325.0, Cpv);
			double sonicDens = thermoBase.MassDensityFlaresim(101325.0, Mw, Tg, PC, TC, true);
			_volflow = _massFlow.Value / sonicDens;
			_sonic = thermoBase.SpeedOfSoundFlaresim(Cpv, 101325.0, sonicDens);
		}

		public string TipStatus
		{
			get
			{
				// Checks run in order and the first failure sets _tabOk[2] false and returns its
				// message: mass flow, then size, then a single FFactor, then the user factor for
				// flag 8.
				if (_massFlow.IsUnknown)
				{
					_tabOk[2] = false;
					return "Mass Flow is missing";
				}
				if (_diameter.IsUnknown || _machno.IsUnknown)
				{
					_tabOk[2] = false;
					return "Diameter or Mach Number unknown";
				}
				int val = 0;
				for (int i = 0; i < NUMFFACTOR; ++i)
					if (_FFactor[i]) ++val;
				if (val != 1)
				{
					_tabOk[2] = false;
					return "Select ONE FFactor method";
				}
				if (_FFactor[8])
				{
					if (_userFFac.IsUnknown)
					{
						_tabOk[2] = false;
						return "User FFactor missing";
					}
				}
				_tabOk[2] = true;
				return "OK";
			}
		}


		// environment methods
		public dimnumber	WindSpeed { get { return _windSpeed; } }
		public dimnumber	WindDirection { get { return _windDirection; } }
		public dimnumber	EnvTemperature { get { return _envTemperature; } }
		public dimnumber	Humidity { get { return _humidity; } }
		public dimnumber	TransmissivitySpec { get { return _transSpec; } }
		public stringvalue	TransmissivityMethod { get { return _transMethod; } }
		public dimnumber	SolarRadiation { get { return _solarRadiation; } }
		public bool			IncludeSolarRadiation
		{
			get { return _includeSolar; }
			// Every assignment clears results, even when the value is unchanged.
			set { _includeSolar = value; ClearResults(true); }
		}

		public string		WindDirectionText { get { return _windDirText; } }

		public void UpdateWindDir(dimnumber Sender)
		{
			// Dividing by π maps 0 to 2π onto 0 to 2, so each compass point lies at a multiple of
			// 0.25. A band of ±0.001 counts as exactly on that point. For example, π/2 gives 0.5,
			// which reads "from E", while 0.3 reads "between NE and E".
			double angle = _windDirection.Value / System.Math.PI;
			string compass = "";
			if (angle > 1.999 || angle < 0.001) compass = "from North";
			else if (0.001 < angle && angle <= 0.249) compass = "between N and NE";
			else if (0.249 < angle && angle <= 0.251) compass = "from NE";
			else if (0.251 < angle && angle <= 0.499) compass = "between NE and E";
			else if (0.499 < angle && angle <= 0.501) compass = "from E";
			else if (0.501 < angle && angle <= 0.749) compass = "between E and SE";
			else if (0.749 < angle && angle <= 0.751) compass = "from SE";
			else if (0.751 < angle && angle <= 0.999) compass = "between SE and S";
			else if (0.999 < angle && angle <= 1.001) compass = "from S";
			else if (1.001 < angle && angle <= 1.249) compass = "between S and SW";
			else if (1.249 < angle && angle <= 1.251) compass = "from SW";
			else if (1.251 < angle && angle <= 1.499) compass = "between SW and W";
			else if (1.499 < angle && angle <= 1.501) compass = "from W";
			else if (1.501 < angle && angle <= 1.749) compass = "between W and NW";
			else if (1.749 < angle && angle <= 1.751) compass = "from NW";
			else if (1.751 < angle && angle <= 1.999) compass = "between NW and N";
			_windDirText = "Wind direction is " + compass;
			// The stack's angle to north follows the wind direction unless the user has entered
			// it, and it is then marked as a calculated default.
			if (_stkToNorth.Status != globals.StatusEnum.dnsFixInput)
			{
				_stkToNorth.Value = _windDirection.Value;
				_stkToNorth.Status = globals.StatusEnum.dnsCalcDefault;
			}

			UpdateView(this, globals.fswUpdateViewEnum.uvData);
		}

		public string EnvStatus
		{
			get
			{
				if (_windSpeed.IsUnknown || _windDirection.IsUnknown || _envTemperature.IsUnknown || _humidity.IsUnknown || _solarRadiation.IsUnknown)
				{
					_tabOk[3] = false;
					return "Required data missing";
				}
				if (_transMethod.Value == "UserSpecified" && _transSpec.IsUnknown)
				{
					_tabOk[3] = false;
					return "Transmissivity spec required";
				}
				_tabOk[3] = true;
				return "OK";
			}
		}

		public dimnumber	StackToVertical { get { return _stkToVertical; } }
		public dimnumber	StackToNorth { get { return _stkToNorth; } }
		public dimnumber	StackLength { get { return _stkLength; } }

		public int StackIndex
		{
			get 
			{
				// Index 1 to 4 match the preset angles π/2, π/3, π/4 and 0. Any other angle, or a
				// user-chosen angle, gives 5.
				double angle = _stkToVertical.Value;
				int retval = 5;
				if (!_userVertical)
				{
					if (generics.IsZero(angle - System.Math.PI/2)) retval = 1;
					else if (generics.IsZero(angle - System.Math.PI/3)) retval = 2;
					else if (generics.IsZero(angle - System.Math.PI/4)) retval = 3;
					else if (generics.IsZero(angle)) retval = 4;
				}
				return retval;
			}
			set
			{
				_userVertical = false;
				if (value == 1) _stkToVertical.Value = System.Math.PI/2;
				else if (value == 2) _stkToVertical.Value = System.Math.PI/3;
				else if (value == 3) _stkToVertical.Value = System.Math.PI/4;
				else if (value == 4) _stkToVertical.Value = 0;
				else _userVertical = true;
				
				// A preset angle becomes a fixed input. A user angle keeps the current value but
				// is marked as a default.
				if (_userVertical) _stkToVertical.Status = globals.StatusEnum.dnsFixDefault;
				else _stkToVertical.Status = globals.StatusEnum.dnsFixInput;
				
				UpdateView(this, globals.fswUpdateViewEnum.uvData);
			}
		}

		public string StackStatus
		{
			get
			{
				if (_stkToVertical.IsUnknown || _stkToNorth.IsUnknown)
				{
					_tabOk[4] = false;
					return "Missing stack orientation";
				}
				_tabOk[4] = true;
				return "OK";
			}
		}

		public void AddRP(bool UpdateView)
		{
			// Names by count + 1. Because DeleteRP renumbers, this stays one past the last name.
			int maxRP = _rpList.Count + 1;
			RP rpEntry = new RP();
			rpEntry.Name = "RP_" + maxRP.ToString();
			// The SI default is -10 m. Otherwise it is -30 ft, stored as -9.144 m.
			if (_isSI)
				rpEntry.Northing = new dimnumber(this, fswFlaresim.UnitMgr.Length, -10, -1000, 1000);
			else
				rpEntry.Northing = new dimnumber(this, fswFlaresim.UnitMgr.Length, -30*0.3048, -1000, 1000);
			rpEntry.Easting = new dimnumber(this, fswFlaresim.UnitMgr.Length, 0, -1000, 1000);
			rpEntry.Elevation = new dimnumber(this, fswFlaresim.UnitMgr.Length, 0, -500, 500);
			rpEntry.RadLimit = new dimnumber(this, fswFlaresim.UnitMgr.Radiation, 4733, 1, 20000);
			_rpList.Add(rpEntry);
			if (UpdateView)
				this.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
		}

		public void DeleteRP(int Idx)
		{
			// Ignores the request when only one point remains or the index is past the end.
			// Entries from Idx onward are renamed to match their new positions.
			if (_rpList.Count != 1 &&  (Idx < RPList.Count))
			{
				_rpList.RemoveAt(Idx);
				for (int nrp = Idx; nrp < _rpList.Count; ++nrp)
					_rpList[nrp].Name = "RP_" + (nrp+1).ToString();
				UpdateView(this, globals.fswUpdateViewEnum.uvAll);
			}
		}

		public List<RP> RPList { get { return _rpList; } }

		public string RPStatus
		{
			get 
			{
				foreach (RP rp in _rpList)
				{
					// Only location is required. RadLimit is not checked here.
					if (rp.Northing.IsUnknown || rp.Easting.IsUnknown || rp.Elevation.IsUnknown)
					{
						_tabOk[5] = false;
						return "Data missing for " + rp.Name;
					}
				}
				_tabOk[5] = true;
				return "OK";
			}
		}

		public int MaxCalcMethod { get { return NUMCALCMETHOD; } }
		public bool GetCalcMethod(int Idx) {if (Idx < NUMCALCMETHOD) return _calcMethod[Idx]; return false; }

		public string CalcMethodName
		{
			get
			{
				if (_calcMethod[0]) return "Strict API";
				if (_calcMethod[1]) return "Flaresim API";
				if (_calcMethod[2]) return "Point";
				if (_calcMethod[3]) return "Diffuse";
				if (_calcMethod[4]) return "Mixed";
				if (_calcMethod[5]) return "Brzustowski";
				if (_calcMethod[6]) return "Chamberlain";
				if (_calcMethod[7]) return "Modified Chamberlain-H2";
				return "";
			}			
		}

		public int NumFlameElements
		{
			get
			{
				// Returns the count for the first set method flag, or 0 when no flag from 0 to 6
				// is set.
				if (_calcMethod[0]) return _flameElements[0].Value;
				if (_calcMethod[1]) return _flameElements[1].Value;
				if (_calcMethod[2]) return _flameElements[2].Value;
				if (_calcMethod[3]) return _flameElements[3].Value;
				if (_calcMethod[4]) return _flameElements[4].Value;
				if (_calcMethod[5]) return _flameElements[5].Value;
				if (_calcMethod[6]) return _flameElements[6].Value;
				return 0;
			}
		}
		
		public void SetCalcMethod(int Idx, bool val)
		{
			if (Idx < NUMCALCMETHOD)
			{
				_calcMethod[Idx] = val;
				if (val)
				{
					for (int i=0; i < NUMCALCMETHOD; ++i)
						if (i != Idx) _calcMethod[i] = false;
				}
				UpdateView(this, globals.fswUpdateViewEnum.uvAll);
			}
		}

		/// <summary>
		/// Returns null for an index at or beyond NUMCALCMETHOD.
		/// </summary>
		public intnumber GetFlameElement(int Idx) { if (Idx < NUMCALCMETHOD) return _flameElements[Idx]; return null; }

		public string OptionStatus
		{
			get
			{
				int val = 0;
				for (int i = 0; i < NUMCALCMETHOD; ++i)
					if (_calcMethod[i]) ++val;
				if (val != 1)
				{
					_tabOk[6] = false;
					return "Select ONE Calculation method";
				}
				
				_tabOk[6] = true;
				return "OK";
			}
		}

		/// <summary>
		/// create the case from the data in the wizard
		/// </summary>
		public void BuildCase()
		{
			/* test for license to produce case. 52 is CASBUILD-AND-EXPORT,
				If no license is available, the error message is actually produced by the Flaresim service
			*/

			const int VALIDATE_LICENSE = 0;	// disable (1) or enable (else) license check
			// errcount starts at 0 and the post-increment compares 0 with VALIDATE_LICENSE, so the
			// check runs once when the constant is 0.
			int errcount = 0;
			bool ok = true;
			if (errcount++ == VALIDATE_LICENSE)
			{
				try
				{
					// CheckLicense may overwrite license through ref. The build continues only
					// when the call returns true and license then equals 52.
					int license = 6;	// this is CalcEngine only
					if (FlaresimThermo.thermoVMGIface.CheckLicense(ref license, 23, false))
					{
						if (license != 52)
							ok = false;
					}
					else
						ok = false;
					if (!ok)
						throw new fsexFlaresimException(string.Format("A valid Flaresim license is required to build the case."));
				}
				catch (System.Exception)
				{
					// Any failure here, including the thrown exception, ends BuildCase silently:
					// no objects are created and the wizard is not deleted.
					return;
				}
			}
		


			// create the case
			fswCase	the_case = GetCase();
			fswCalcOptions opts = the_case.CalcOptions;
			// Calculation options take the name and element count of the selected method.
			opts.RadiationMethodString.ValidateString(CalcMethodName, false);
			opts.UserFlameElementCount.Value = NumFlameElements;

			// create and set data in the fluid
			fswFluid fluid = null;
			// The fluid imported from file already exists in the case, so the first one is reused
			// as is.
			if (_fluidFileRead)
			{
				foreach (object obj in the_case.Fluids)
				{
					fluid = (fswFluid)obj;
					break;
				}
			}
			else
			{
				// user typed fluid into wizard
				fluid = (fswFluid)the_case.AddObject("Fluid");
				fluid.Temperature.CopyValueAndStatus(_fluidTemperature);
				fluid.RefPressure.CopyValueAndStatus(_fluidPressure);

				// fluid is either
				if (_fluidUseComp)
				{
					fluid.Composition.CompositionBasis = _comp.CompositionBasis;
					int idx = 0;
					for (int i = 0; i < _comp.Count; ++i)
					{
						dimnumber f = _comp.GetFraction(i);
						// Only known, nonzero fractions are carried over. idx tracks their
						// position in the new composition, so Methane 0.9 at wizard index 3 and
						// Ethane 0.1 at index 4 become entries 0 and 1.
						if (!f.IsUnknown && !generics.IsZero(f.Value))
						{
							fluid.Composition.AddComponent(_comp.GetComponent(i), false);
							fluid.Composition.GetFraction(idx).Value = f.Value;
							++idx;
						}
					}
					fluid.Composition.CompUpdate(null);
				}
				else
				{
					fluid.MoleWt.CopyValueAndStatus(_moleWeight);
					fluid.LHV.CopyValueAndStatus(_LHV);
					fluid.CpCv.CopyValueAndStatus(_CpCv);
					fluid.LEL.CopyValueAndStatus(_LEL);
					fluid.Saturation.CopyValueAndStatus(_saturation);
					// PC and TC are copied only when known, leaving the fluid's own defaults
					// otherwise.
					if (!_PC.IsUnknown)
						fluid.PC.CopyValueAndStatus(_PC);
					if (!_TC.IsUnknown)
						fluid.TC.CopyValueAndStatus(_TC);
				}
			}

			// create environment
			fswEnvironment env = (fswEnvironment)the_case.AddObject("Environment");
			env.WindSpeed.CopyValueAndStatus(_windSpeed);
			env.WindDirection.CopyValueAndStatus(_windDirection);
			env.Temperature.CopyValueAndStatus(_envTemperature);
			env.Humidity.CopyValueAndStatus(_humidity);
			env.Transmissivity.CopyValueAndStatus(_transSpec);
			env.TransmissivityMethodString.ValidateString(_transMethod.Value, false);
			env.SolarRadiation.CopyValueAndStatus(_solarRadiation);
			env.UseSolarRadiation.Value = _includeSolar;

			// create stack
			fswStack stk = (fswStack)the_case.AddObject("Stack");
			// A missing or zero length asks the stack to size itself.
			if (_stkLength.IsUnknown || generics.IsZero(_stkLength.Value))
				stk.SizeMe(true);
			else stk.SizeMe(false);
			stk.Theta1.CopyValueAndStatus(_stkToVertical);
			stk.Theta2.CopyValueAndStatus(_stkToNorth);
			stk.Length.CopyValueAndStatus(_stkLength);

			// create tip
			fswTip tip = (fswTip)the_case.AddObject("Tip");

			// set type and fluid
			if (_tipUsePipe) tip.TipTypeString.Value = "Pipe";
			else tip.TipTypeString.Value = "Sonic";
			// The tip length is 1 m in SI, or 3 ft (0.9144 m) otherwise.
			if (_isSI) tip.Length.Value = 1.0;
			else tip.Length.Value = 3 * 0.3048;
			// The tip is linked to its fluid and stack by their names.
			tip.PrimaryFluidString.ValidateString(fluid.Name, true);
			tip.OnStackString.ValidateString(stk.Name, true);		// already attached, so just set identity
			tip.PrimaryMassFlow.CopyValueAndStatus(_massFlow);
			tip.Diameter.CopyValueAndStatus(_diameter);
			tip.RiserDiameter.CopyValueAndStatus(_diameter);		// the default is to not allow different diameters

			// set other choices
			tip.FFactorMethodString.ValidateString(FFactorString, true);
			tip.FFactorUser.CopyValueAndStatus(_userFFac);
			
			// create RPs
			foreach (RP rp in _rpList)
			{
				fswRPoint rpnt = (fswRPoint)the_case.AddObject("Point");
				rpnt.SetName(rp.Name);
				// Northing goes to X, easting to Y and elevation to Z. The polar form is then
				// derived from these Cartesian values.
				rpnt.Location.X.CopyValueAndStatus(rp.Northing);
				rpnt.Location.Y.CopyValueAndStatus(rp.Easting);
				rpnt.Location.Z.CopyValueAndStatus(rp.Elevation);
				rpnt.MaxRadiation.CopyValueAndStatus(rp.RadLimit);
				rpnt.Location.UpdatePolarFromCartesian(null);
			}

			// create and initialise the grid
			fswRGrid grd = (fswRGrid)the_case.AddObject("Grid");
			// Both grid axes span ±150 m in SI, or ±500 ft (±152.4 m) otherwise.
			if (_isSI)
			{
				grd.Axis1.MinValue.Value = -150;
				grd.Axis1.MaxValue.Value = 150;
				grd.Axis2.MinValue.Value = -150;
				grd.Axis2.MaxValue.Value = 150;
			}
			else
			{
				grd.Axis1.MinValue.Value = -500 * 0.3048;
				grd.Axis1.MaxValue.Value = 500 * 0.3048;
				grd.Axis2.MinValue.Value = -500 * 0.3048;
				grd.Axis2.MaxValue.Value = 500 * 0.3048;
			}
			// Plot dimensions are updated before the axes are copied to the overlay, so the
			// overlay receives the final limits.
			grd.PlotDimUpdate(null);
			grd.OlayFileAxis1.Copy(grd.Axis1);		// copy to Grid overlay
			grd.OlayFileAxis2.Copy(grd.Axis2);

			// Deletion hides the view and detaches the wizard from the case, so it must come after
			// every value has been read.
			Delete();

		}


	}
}
