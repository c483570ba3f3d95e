/*
 * Adapts an external flash and property engine, reached through thermoVMGIface, to the thermoBase
 * contract used by fluids and other composition owners. Construction builds the persisted input
 * and result attributes, opens an interface for the default flash method, registers the attributes
 * for I/O and pushes the owner's existing components into the engine. A calculation runs
 * PreCalculate, which starts the session and builds a mole-fraction vector in engine component
 * order, then InitialiseFluid, then property calls that pass through to the interface, and ends
 * with PostCalculate. Engine exceptions reach callers as fsexThermoException and other failures as
 * fsexFlaresimException. Changing the package file or flash method replaces the interface, and a
 * package file also rebuilds the composition from the engine's component list. The
 * component-picker methods query a SQLite component database through a connection that
 * SelectComponent keeps open while its dialog runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using WW.Math;
using WW.Cad.Drawing;
using fsexThermoException = Flaresim.ErrorHandling.fsexThermoException;
using fsexFlaresimException = Flaresim.ErrorHandling.fsexFlaresimException;
using System.Data.SQLite;

namespace Flaresim.FlaresimThermo
{
	public class thermoVMG : thermoBase
	{
		/// <summary>
		/// Per-instance engine interface. UpdateFlashMethod, UpdateThermoPkg and Copy replace it,
		/// and FinishedUsing releases it on disposal or replacement. Most calculation methods need
		/// it to be non-null.
		/// </summary>
		private thermoVMGIface _vmgIface;

		private viewThermoVMG _theView;
		private viewThermoVMGDrum _theDrumView;

		private stringvalue _thermoPkgFile;
		private stringvalue _flashMethod;

		private dimnumber _isentropicEff;

		private stringvalue _fluidState;
		private dimnumber _vapourFraction;

		private double _vmgEnthalpy;
		private double _vmgEntropy;
		private double _vmgCp;
		private double _vmgCpCv;
		private double _vmgDensity;
		private double _tc;
		private double _pc;
		private double _tref;
		private double _pref;

		private bool _disposed = false;

		private double _outEnthalpy;

		/// <summary>
		/// Built by PreCalculate. Its length is the engine's component count and each index follows
		/// the order of the interface's CompNames, not the composition's order.
		/// </summary>
		private double[] _moleFracs = null;

		/// <summary>
		/// Shared static copy of the interface. InitThermoVars sets it, so it holds the interface
		/// of whichever instance ran InitThermoVars last. The static GetComponentAtomList reads it.
		/// </summary>
		public static thermoVMGIface vmgIface = null;

		/// <summary>
		/// Created by SetConnection in SelectComponent. GetComponentList, GetComponentGroups,
		/// SearchComponents and ExecuteCommand use it, so they only work while SelectComponent
		/// holds it open.
		/// </summary>
		private SQLiteConnection _con;

		/// <summary>
		/// Family codes that IsHypo treats as hypothetical components. A family matches only on an
		/// exact, case-sensitive string comparison.
		/// </summary>
		private static readonly List<string> OIL_FAMILIES = new List<string> { "Oils", "OIL", "SAT", "VOL", "RES", "ASP", "PAR", "ISP", "OLE", "NAF", "ARO", "ADH" };

		#region " Constructors "

		/// <summary>
		/// The order matters: the attributes must exist before InitThermoVars wraps them, and
		/// InitExistingComponents needs the interface opened just before it. The other constructor
		/// does the same steps for a non-fluid owner.
		/// </summary>
		public thermoVMG(fswFluid TheFluid)
			: base(TheFluid)
		{
			// Preset attributes
			_thermoPkgFile = new stringvalue(TheFluid, "", new stringvalue.notifyUpdate(UpdateThermoPkg));
			_isentropicEff = new dimnumber(TheFluid, fswFlaresim.UnitMgr.Percent, 0.0, 0.0, 100.0);
			// The value is limited to the interface's ModelOptions, and any change calls
			// UpdateFlashMethod, which reopens the interface.
			_flashMethod = new stringvalue(TheFluid, "Advanced_Peng-Robinson", thermoVMGIface.ModelOptions,new stringvalue.notifyUpdate(UpdateFlashMethod));

			// Starts as UNKNOWN and is bounded to 0..1. SetState writes it after each
			// InitialiseFluid.
			_vapourFraction = new dimnumber(TheFluid, fswFlaresim.UnitMgr.Fraction, Constants.Defines.UNKNOWN, 0, 1);
			_fluidState = new stringvalue(TheFluid, "");

			_vmgIface = thermoVMGIface.InitVMGFlashMethod(TheFluid, "Advanced_Peng-Robinson");

			// Now add attributes to plugin object for I/O
			InitThermoVars();

			InitExistingComponents();
		}

		public thermoVMG(fswObj TheObj)
			: base(TheObj)
		{
			// Preset attributes
			_thermoPkgFile = new stringvalue(TheObj, "", new stringvalue.notifyUpdate(UpdateThermoPkg));
			_isentropicEff = new dimnumber(TheObj, fswFlaresim.UnitMgr.Percent, 0.0, 0.0, 100.0);
			_flashMethod = new stringvalue(TheObj, "Advanced_Peng-Robinson", thermoVMGIface.ModelOptions, new stringvalue.notifyUpdate(UpdateFlashMethod));

			_vapourFraction = new dimnumber(TheObj, fswFlaresim.UnitMgr.Fraction, Constants.Defines.UNKNOWN, 0, 1);
			_fluidState = new stringvalue(TheObj, "");

			_vmgIface = thermoVMGIface.InitVMGFlashMethod(TheObj, "Advanced_Peng-Robinson");

			// Now add attributes to plugin object for I/O
			InitThermoVars();

			InitExistingComponents();
		}

		/// <summary>
		/// Releases the interface only if Dispose did not run first. Exceptions are swallowed so
		/// that a failure cannot escape the finalizer.
		/// </summary>
		~thermoVMG()
		{
			if (_disposed == false)
			{
				try
				{
					if (_vmgIface != null)
					{
						thermoVMGIface.FinishedUsing(_vmgIface, this._compOwner);
						_vmgIface = null;
					}
				}
				catch { }
			}
		}

		/// <summary>
		/// The _disposed flag makes a second call do nothing. SuppressFinalize stops the finalizer
		/// from calling FinishedUsing a second time.
		/// </summary>
		override public void Dispose()
		{
			if (_disposed == false)
			{
				if (_vmgIface != null)
				{
					thermoVMGIface.FinishedUsing(_vmgIface, this._compOwner);
					_vmgIface = null;
				}

				_disposed = true;

				base.Dispose();
				GC.SuppressFinalize(this);
			}
		}

		#endregion

		#region " Properties "

		public stringvalue VMGPackageFile { get { return _thermoPkgFile; } }
		public dimnumber IsentropicEfficiency { get { return _isentropicEff; } }
		public dimnumber VapourFraction { get { return _vapourFraction; } }
		public stringvalue FluidState { get { return _fluidState; } }
		public stringvalue FlashMethod { get { return _flashMethod; } }
		public double VMGEnthalpy { get { return _vmgEnthalpy; } set { _vmgEnthalpy = value; } }
		public double VMGOutEnthalpy { get { return _outEnthalpy; } set { _outEnthalpy = value; } }
		public double VMGEntropy { get { return _vmgEntropy; } set { _vmgEntropy = value; } }
		public double VMGCp { get { return _vmgCp; } set { _vmgCp = value; } }
		public double VMGCpCv { get { return _vmgCpCv; } set { _vmgCpCv = value; } }
		public double VMGDensity { get { return _vmgDensity; } set { _vmgDensity = value; } }
		public double VMGTC { get { return _tc; } set { _tc = value; } }
		public double VMGPC { get { return _pc; } set { _pc = value; } }
		public double TRef { get { return _tref; } set { _tref = value; } }
		public double PRef { get { return _pref; } set { _pref = value; } }
		public double[] MoleFracs { get { return _moleFracs; } }

		public override string MethodName { get { return "Symmetry Fluids Engine"; } }
		public override bool CalculatesCPCV { get { return true; } }
		public override bool CalculatesCriticals { get { return true; } }
		public override bool CalculatesTransportProperties { get { return true; } }
		public override bool HasCustomCompSelect { get { return true; } }
		public override bool Is2PhaseMethod { get { return true; } }
		/// <summary>
		/// True only when SetState has classified the fluid as "Vapour", which happens when the
		/// vapour fraction is 1 or more.
		/// </summary>
		public override bool IsVapour { get { return _fluidState.Value == "Vapour"; } }
		public override bool UseCustomCompSelect
		{
			get { return _useCustomCompSelect.Value; }
			set { _useCustomCompSelect.Value = value; }
		}

		#endregion

		#region " Methods "

		public override bool StartThermo(fswCase TheCase)	// Forces a new thermo session with initialisation for calculation, creates thermo object
		{
			// Returns false without calling the engine when no interface is open.
			return (_vmgIface != null && _vmgIface.StartThermo(TheCase));
		}

		public override bool EndThermo()	// Finished with thermo but doesn't necessarily destroy thermo object. Also signals error manager that errors can now be distiniguished as belonging to a different case/component
		{
			return _vmgIface.EndThermo();
		}

		/// <summary>
		/// Registers the program-side component first, with no hypo list, so no family filtering
		/// applies. It then adds the component to the engine. While the amine option is active, the
		/// reaction compounds are re-added after every change. Returns false when no interface is
		/// open.
		/// </summary>
		public override bool AddComponent(string compName)
		{
			if (_vmgIface != null)
			{
				ProcessVMGComponent(compName);
				bool result = _vmgIface.AddComponent(compName);

				if (_vmgIface.IsAmine2Active())
				{
					_vmgIface.AddMissingRxnCompounds();
				}

				return result;
			}
			return false;
		} // AddComponent

		public override bool DeleteComponent(fswComponent TheComp)
		{
			if (_vmgIface != null)
			{
				// The engine is keyed by the component's VMGName, not by its program name.
				bool result = _vmgIface.RemoveComponent(TheComp.VMGName.Value);

				if (_vmgIface.IsAmine2Active())
				{
					_vmgIface.AddMissingRxnCompounds();
				}

				return result;
			}
			return false;

		} // DeleteComponent

		/// <summary>
		/// Opens the component database from the application folder for the whole modal dialog,
		/// because the dialog's queries go through _con. Any exception is swallowed, and the
		/// finally block always closes and disposes the connection.
		/// </summary>
		public override void SelectComponent(fswComposition Comp, bool Adding)    // Fluid Package specific: assume doesn't use tprops lists, only arbitrary components
		{
			try
			{
				string dbPath = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "VmgComps.db";
				SetConnection(dbPath);
				_con.Open();

				viewThermoVMGCompSel ViewComps = new viewThermoVMGCompSel(Comp);
				ViewComps.ShowDialog();
				ViewComps.Dispose();

				_con.Close();
			}
			catch { }
			finally
			{
				if (_con != null)
				{
					_con.Close();
					_con.Dispose();
				}
			}
		}	// SelectComponent

		/// <summary>
		/// A fluid owner gets four inputs and two results. Any other owner is cast to ICaseStudy
		/// and gets only the flash method, the file and the vapour fraction. Each attribute keeps
		/// the same numeric id under both owners. The method ends by publishing this interface to
		/// the static vmgIface.
		/// </summary>
		public override void InitThermoVars()                // Called when thermo method picked by app, needed to create persistent plugin objects for input and save vars
		{
			ClearOldThermoVars();

			if (_fluid != null)
			{
				_fluid.GetInputVars.Add(new csVarWrapper("Thermo Correct Temperatures", _useTempCorrection, 100, false, true));
				_fluid.GetInputVars.Add(new csVarWrapper("Thermo Isentropic Efficiency", _isentropicEff, 101, false, true));
				_fluid.GetInputVars.Add(new csVarWrapper("Thermo Flash Method", _flashMethod, 102, false, true));
				_fluid.GetInputVars.Add(new csVarWrapper("Thermo VMG File", _thermoPkgFile, 103, false, true));

				_fluid.GetResultVars.Add(new csVarWrapper("Thermo Fluid State", _fluidState, 100, false, true));
				_fluid.GetResultVars.Add(new csVarWrapper("Thermo Vapour Fraction", _vapourFraction, 101, false, true));
			}
			else if (_compOwner != null)
			{
				ICaseStudy caseObj = (ICaseStudy)_compOwner;

				caseObj.GetInputVars.Add(new csVarWrapper("Thermo Flash Method", _flashMethod, 102, false, true));
				caseObj.GetInputVars.Add(new csVarWrapper("Thermo VMG File", _thermoPkgFile, 103, false, true));

				caseObj.GetResultVars.Add(new csVarWrapper("Thermo Vapour Fraction", _vapourFraction, 101, false, true));
			}

			vmgIface = _vmgIface;
		}

		/// <summary>
		/// A source that is not a thermoVMG fails the cast and is ignored by the catch. A non-empty
		/// package file in the source takes precedence and reopens the interface from that file.
		/// Otherwise the interface is opened for the copied flash method.
		/// </summary>
		public override void Copy(thermoBase Source)
		{
			try
			{
				thermoVMG S1t = (thermoVMG)Source;
				_isentropicEff.CopyValueAndStatus(S1t.IsentropicEfficiency);
				_vapourFraction.CopyValueAndStatus(S1t.VapourFraction);
				_flashMethod.CopyValueAndStatus(S1t.FlashMethod);
				_fluidState.CopyValueAndStatus(S1t.FluidState);
				_useCustomCompSelect.Value = S1t.UseCustomCompSelect;

				if (S1t.VMGPackageFile.Value != "")
				{
					_thermoPkgFile.CopyValueAndStatus(S1t.VMGPackageFile);
					_vmgIface = thermoVMGIface.InitVMGPackage(this._compOwner, _thermoPkgFile.Value);
				}
				else
				{
					_vmgIface = thermoVMGIface.InitVMGFlashMethod(this._compOwner, _flashMethod.Value);
				}
			}
			catch { }		// Not bothered if thermo-specific attribute copy fails, thermoBase will give it generic method
		}

		/// <summary>
		/// Checks only that the owner has a composition. On failure it always sets the owner's
		/// status, but adds a case error only when WriteStatus is true.
		/// </summary>
		public override bool IsReady(bool WriteStatus)
		{
			if (!((IComposition)_compOwner).HasComposition)
			{
				_compOwner.Status = "Requires Composition";
				if (WriteStatus)
				{
					_theCase.AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("Symmetry Fluids Engine method requires composition for object {0}", _compOwner.Name)));
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Does nothing when Local is false. The fluid-level values are reset only when the owner
		/// is a fluid.
		/// </summary>
		public override void ClearResults(bool Local)
		{
			if (Local)
			{
				// Local results cleared
				_vmgCpCv = Constants.Defines.UNKNOWN;
				_vmgEnthalpy = Constants.Defines.UNKNOWN;
				_vmgEntropy = Constants.Defines.UNKNOWN;
				_vmgCp = Constants.Defines.UNKNOWN;
				_pc = Constants.Defines.UNKNOWN;
				_tc = Constants.Defines.UNKNOWN;
				if (_fluid != null)
				{
					// fluid temperatures cleared in base
					_fluid.CpCv.CalculationValue = Constants.Defines.UNKNOWN;
					_fluid.PC.CalculationValue = Constants.Defines.UNKNOWN;
					_fluid.TC.CalculationValue = Constants.Defines.UNKNOWN;
					_fluidState.CalculationValue = "";
				}
				_vapourFraction.CalculationValue = Constants.Defines.UNKNOWN;
			}
		}

		/// <summary>
		/// The view is created on the first request and the same instance is returned afterwards.
		/// </summary>
		public override System.Windows.Forms.Control ViewData()
		{
			if (_theView == null)
			{
				_theView = new viewThermoVMG(this);
			}
			return _theView;
		}

		public override System.Windows.Forms.Control ViewDrumData()
		{
			if (_theDrumView == null)
			{
				_theDrumView = new viewThermoVMGDrum(this);
			}
			return _theDrumView;
		}

		/// <summary>
		/// The drum view is refreshed on every call, whatever the Scope, while the main view
		/// refreshes data and results separately.
		/// </summary>
		public override void UpdateView(globals.fswUpdateViewEnum Scope)
		{
			if (_theView != null)
			{
				if (Scope == globals.fswUpdateViewEnum.uvData || Scope == globals.fswUpdateViewEnum.uvAll) { _theView.UpdateData(); }
				if (Scope == globals.fswUpdateViewEnum.uvResults || Scope == globals.fswUpdateViewEnum.uvAll) { _theView.UpdateResults(); }
			}
			if (_theDrumView != null)
			{
				_theDrumView.UpdateData();
			}
		}

		/// <summary>
		/// Starts the engine session, then converts the composition into engine-ordered mole
		/// fractions. Engine components absent from the composition stay 0. A missing interface, a
		/// failed start or a null composition owner returns false.
		/// </summary>
		public override bool PreCalculate()
		{
			try
			{
				if (_vmgIface == null) { return false; }
				if (!StartThermo(_theCase)) { return false; }

				// Get pointer to komposition for mole fractions - only do this on precalc as point to case should be the same
				IComposition _kompOw = (IComposition)_compOwner;
				if (_kompOw != null)
				{
					int numVmgComps = _vmgIface.CompNames.Count();              // Thermo Comp count
					_moleFracs = new double[numVmgComps];

					foreach (fswComposition.fswX FX in _kompOw.Composition.CompList)
					{
						// A component whose VMGName is not in CompNames gives index -1. The array
						// write then throws, and the general catch returns false.
						int vmgComp = _vmgIface.CompNames.FindIndex(s => s == FX.Comp.VMGName.Value);
						if (_kompOw.Composition.CompositionBasis == globals.fswBasis.bMole)
						{
							_moleFracs[vmgComp] = FX.Frac.Value;
						}
						else
						{
							// Converts a mass fraction to a mole fraction as w × MWmix / MWi. For
							// example, a mass fraction of 0.5 with component weight 16 in a
							// mixture of weight 20 gives 0.5 × 20 / 16 = 0.625.
							_moleFracs[vmgComp] = FX.Frac.Value * _kompOw.Composition.MoleWt.Value / FX.Comp.MoleWt.Value;
						}
					}
					return true;
				}

				return false;
			}
			catch (CalbeBex.ZENTERIOException e)
			{
                // Engine errors are rethrown as thermo exceptions, while any other failure is
                // reported as false.
                throw new Flaresim.ErrorHandling.fsexThermoException(this.MethodName, e.Message);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Captures the fluid's temperature and reference pressure before the interface call, which
		/// receives this object. The Cp/Cv, Pc and Tc copied to the fluid afterwards are the fields
		/// as left after that call.
		/// </summary>
		public override bool InitialiseFluid()
		{
			try
			{
				_tref = _fluid.Temperature.Value;
				_pref = _fluid.RefPressure.Value;

				if (_vmgIface != null)
				{
					_vmgIface.InitialiseFluid(this);
				}

				_fluid.CpCv.CalculationValue = _vmgCpCv;
				_fluid.PC.CalculationValue = _pc;
				_fluid.TC.CalculationValue = _tc;


				// The classification uses the vapour fraction's current Value. SetState then
				// clamps it and sets the fluid state.
				SetState(_vapourFraction.Value);
				return true;
			}
			catch (CalbeBex.ZENTERIOException e)
			{
                throw new Flaresim.ErrorHandling.fsexThermoException(this.MethodName, e.Message);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override bool PostCalculate()
		{
			EndThermo();
			return true;
		}

		/// <summary>
		/// Any non-engine failure is wrapped too, so solver callers only ever see the program's two
		/// exception types.
		/// </summary>
		public override double AdiabaticTemp(double Pres)	// Takes effective P, out Adiabatic Temp. called by solver
		{
			try
			{
				return _vmgIface.AdiabaticTemp(this, Pres);
			}
			catch (CalbeBex.ZENTERIOException e)
			{
				throw new fsexThermoException("VMG Thermo error", e.Message);
			}
			catch (Exception e)
			{
				throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
			}
		}

		public override double EstimatePc()
		{
			return _pc;
		}

		public override double EstimateTc()
		{
			return _tc;
		}

		public override double MassDensity(double Pres, double Temp)	// C-based method. Low Prec, low Temp used as default also for pressure drops.
		{
			try
			{
				return _vmgIface.MassDensity(this, Pres, Temp);
			}
			catch (CalbeBex.ZENTERIOException e)
			{
				throw new fsexThermoException(MethodName, e.Message);
			}
			catch (Exception e)
			{
				throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
			}
		}

		public override double GetVmgEnthalpy(double Pres, double Temp)
		{
			// Unlike the neighbouring methods, this passes interface exceptions through unwrapped.
			return _vmgIface.GetEnthalpyAtTemp(this, Pres, Temp);
		}

		public override double GetVmgCp(double Pres, double Temp)
		{
			return _vmgIface.GetCpAtTemp(this, Pres, Temp);
		}

		public override double VapourFractionAt(double Pres, double Temp) // For Piping, C-based method. Low Prec, low Temp used as default also for pressure drops.
		{
			try
			{
				return _vmgIface.VapourFractionAt(this, Pres, Temp);
			}
			catch (CalbeBex.ZENTERIOException e)
			{
				throw new fsexThermoException(MethodName, e.Message);
			}
			catch (Exception e)
			{
				throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
			}
		}

		/// <summary>
		/// Runs the full transport call and returns its fourth output, the vapour viscosity in the
		/// TransportProps order. Exceptions are not wrapped here.
		/// </summary>
		public override double Viscosity(double Pres, double Temp) // Not used for vmg method as we get that in TransportProps
		{
			double v, m, h, s;
			_vmgIface.TransportProps(this, Pres, Temp, out v, out m, out h, out s);
			return s;
		}

		public override double SpecificHeat(double Pres, double Temp)
		{
			try
			{
				return _vmgIface.SpecificHeat(this, Pres, Temp);
			}
			catch (fsexThermoException e)
			{
				// A thermo exception from the interface passes through unchanged, so the generic
				// handler below does not rewrap it as an unexpected error.
				throw e;
			}
			catch (CalbeBex.ZENTERIOException e)
			{
				throw new fsexThermoException(MethodName, e.Message);
			}
			catch (Exception e)
			{
				throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
			}
		}

		public override double SpeedOfSound(double Pres, double Temp)
		{
			try
			{
				return _vmgIface.SpeedOfSound(this, Pres, Temp);
			}
			catch (fsexThermoException e)
			{
				throw e;
			}
			catch (CalbeBex.ZENTERIOException e)
			{
				throw new fsexThermoException(MethodName, e.Message);
			}
			catch (Exception e)
			{
				throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
			}
		}

		public override double Zfactor(double Pres, double Temp)    // C-based method. Low Prec, low Temp used as default also for pressure drops.
		{
			try
			{
				return _vmgIface.Zfactor(this, Pres, Temp);
			}
			catch (fsexThermoException e)
			{
				throw e;
			}
			catch (CalbeBex.ZENTERIOException e)
			{
				throw new fsexThermoException(MethodName, e.Message);
			}
			catch (Exception e)
			{
				throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
			}
		}

		/// <summary>
		/// The outputs are preset so that every path assigns them, as C# requires. They are reset
		/// in the handlers because the interface may have written partial values before failing.
		/// </summary>
		public override void TransportProps(double Pres, double Temp, out double VapourFraction, out double VapourDensity, out double LiquidDensity, out double VapourViscosity) // For C-based donpipe 2. Low Prec, low Temp used as default also for pressure drops.
		{
			try
			{
				VapourFraction = Constants.Defines.UNKNOWN;
				VapourDensity = Constants.Defines.UNKNOWN;
				LiquidDensity = Constants.Defines.UNKNOWN;
				VapourViscosity = Constants.Defines.UNKNOWN;

				_vmgIface.TransportProps(this, Pres, Temp, out VapourFraction, out VapourDensity, out LiquidDensity, out VapourViscosity);
			}
			catch (CalbeBex.ZENTERIOException e)
			{
				VapourFraction = Constants.Defines.UNKNOWN;
				VapourDensity = Constants.Defines.UNKNOWN;
				LiquidDensity = Constants.Defines.UNKNOWN;
				VapourViscosity = Constants.Defines.UNKNOWN;
                throw new fsexThermoException(this.MethodName, e.Message);
			}
			catch (Exception e)
			{
				VapourFraction = Constants.Defines.UNKNOWN;
				VapourDensity = Constants.Defines.UNKNOWN;
				LiquidDensity = Constants.Defines.UNKNOWN;
				VapourViscosity = Constants.Defines.UNKNOWN;
				throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
			}
		}

		/// <summary>
		/// Same pattern as TransportProps, adding liquid viscosity and surface tension. The
		/// generic-failure message here says "VMG" rather than "CalbeBex".
		/// </summary>
		public override void ExTransportProps(double Pres, double Temp, out double VapourFraction, out double VapourDensity, out double LiquidDensity, out double VapourViscosity, out double LiquidViscosity, out double SurfaceTension)
		{
			try
			{
				VapourFraction = Constants.Defines.UNKNOWN;
				VapourDensity = Constants.Defines.UNKNOWN;
				LiquidDensity = Constants.Defines.UNKNOWN;
				VapourViscosity = Constants.Defines.UNKNOWN;
				LiquidViscosity = Constants.Defines.UNKNOWN;
				SurfaceTension = Constants.Defines.UNKNOWN;

				_vmgIface.ExTransportProps(this, Pres, Temp, out VapourFraction, out VapourDensity, out LiquidDensity, out VapourViscosity, out LiquidViscosity, out SurfaceTension);
			}
			catch (CalbeBex.ZENTERIOException e)
			{
                throw new fsexThermoException(this.MethodName, e.Message);
			}
			catch (Exception e)
			{
				VapourFraction = Constants.Defines.UNKNOWN;
				VapourDensity = Constants.Defines.UNKNOWN;
				LiquidDensity = Constants.Defines.UNKNOWN;
				VapourViscosity = Constants.Defines.UNKNOWN;
				LiquidViscosity = Constants.Defines.UNKNOWN;
				SurfaceTension = Constants.Defines.UNKNOWN;
				throw new fsexFlaresimException("VMG: Unexpected error", e);
			}
		}

		/// <summary>
		/// Passes CalcOutEnthalpy straight to the interface. On any failure the temperature,
		/// density and sonic velocity outputs are UNKNOWN before the throw.
		/// </summary>
		public override void UpdateTipProps(double Pres, bool CalcOutEnthalpy, out double Temp, out double MassDensity, out double SonicVelocity)
		{
			try
			{
				Temp = Constants.Defines.UNKNOWN;
				MassDensity = Constants.Defines.UNKNOWN;
				SonicVelocity = Constants.Defines.UNKNOWN;

				_vmgIface.UpdateTipProps(this, Pres, CalcOutEnthalpy, out Temp, out MassDensity, out SonicVelocity);
			}
			catch (CalbeBex.ZENTERIOException e)
			{
				Temp = Constants.Defines.UNKNOWN;
				MassDensity = Constants.Defines.UNKNOWN;
				SonicVelocity = Constants.Defines.UNKNOWN;
                throw new fsexThermoException(this.MethodName, e.Message);
			}
			catch (Exception e)
			{
				Temp = Constants.Defines.UNKNOWN;
				MassDensity = Constants.Defines.UNKNOWN;
				SonicVelocity = Constants.Defines.UNKNOWN;
				throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
			}
		}

		/// <summary>
		/// Clamps and classifies the fraction. For example, 1.2 gives 1.0 and "Vapour", -0.1 gives
		/// 0.0 and "Liquid", and 0.3 stays 0.3 as "Two Phase".
		/// </summary>
		private void SetState(double Q)
		{
			if (Q >= 1.0)
			{
				_vapourFraction.CalculationValue = 1.0;
				_fluidState.CalculationValue = "Vapour";
			}
			else if (Q <= 0.0)
			{
				_vapourFraction.CalculationValue = 0.0;
				_fluidState.CalculationValue = "Liquid";
			}
			else
			{
				_vapourFraction.CalculationValue = Q;
				_fluidState.CalculationValue = "Two Phase";
			}
		} // SetState

        #endregion

        #region " Save & Read "

        /// <summary>
        /// The calculated vapour fraction and fluid state are read with the flag false, unlike the
        /// inputs. After reading, the interface is rebuilt from either the package file or the
        /// saved flash method.
        /// </summary>
        public override void XmlRead(XElement El)
		{
			_thermoPkgFile.XmlRead(El, "VMGPackageFile", true);								// Must do this first to draw comp list in combo
			_useTempCorrection.XmlRead(El, "UseTempCorrection", true);
			_isentropicEff.XmlRead(El, "IsentropicEfficiency", true);
			_flashMethod.XmlRead(El, "FlashMethod", true);									// Must do this after thermoPkgFile so default is not reset
			_useCustomCompSelect.XmlRead(El, "UseCustomCompSelect", true);
			_vapourFraction.XmlRead(El, "VapourFraction", false);
			_fluidState.XmlRead(El, "FluidState", false);

			if (_thermoPkgFile.Value != "")
			{
				// Resolves the saved package path against the case before reloading, and stores
				// the resolved path back into the attribute.
				_thermoPkgFile.Value = generics.SearchForFile(_theCase, _thermoPkgFile.Value);
				UpdateThermoPkg(_thermoPkgFile);
			}
			else
			{
				UpdateFlashMethod(_flashMethod);
			}
		}

		/// <summary>
		/// Writes the same seven attributes, under the same element names, that XmlRead reads, so
		/// the two lists must change together.
		/// </summary>
		public override void XmlSave(XElement El)
		{
			_thermoPkgFile.XmlSave(El, "VMGPackageFile");
			_useTempCorrection.XmlSave(El, "UseTempCorrection");
			_isentropicEff.XmlSave(El, "IsentropicEfficiency");
			_flashMethod.XmlSave(El, "FlashMethod");
			_useCustomCompSelect.XmlSave(El, "UseCustomCompSelect");
			_vapourFraction.XmlSave(El, "VapourFraction");
			_fluidState.XmlSave(El, "FluidState");
		}
		#endregion

		#region private methods

		/// <summary>
		/// For each existing component that has no "vmg_" counterpart, this adds it through
		/// AddComponent. It copies a known fraction into index numComps + count, the slot the code
		/// takes the new entry to occupy. For example, with three components of which the first two
		/// are added, their fractions go to indexes 3 and 4. count rises only on a successful add.
		/// </summary>
		private void InitExistingComponents()
		{
			dimnumber frac;

			IComposition _kompOw = (IComposition)_compOwner;
			fswComposition komp = _kompOw.Composition;

			string VMGName;
			int numComps = _kompOw.Composition.CompList.Count();
			int count = 0;
			if (numComps > 0)
			{
				for (int i = 0; i < numComps; i++)
				{
					VMGName = komp.CompList[i].Comp.VMGName.Value;
					if ((komp.GetComponentIdx("vmg_" + VMGName) < 0) && AddComponent(VMGName))
					{
						frac = komp.GetFraction(i);
						if (frac.Value != Constants.Defines.UNKNOWN)
						{
							komp.GetFraction(numComps + count).CopyValueAndStatus(frac);
						}
						count++;
					}
				}

				// The sum is recomputed and the owner is notified once, after the loop, rather
				// than per component.
				_kompOw.Composition.UpdateSum();
				_kompOw.CompChanged();
			}
		}

		/// <summary>
		/// Releases the current interface and opens one for the chosen method. If the engine
		/// rejects the method and returns null, the value is forced back to the default and opening
		/// is retried once.
		/// </summary>
		public void UpdateFlashMethod(stringvalue S)
		{
			if (_vmgIface != null)
			{
				thermoVMGIface.FinishedUsing(_vmgIface, _compOwner);
			}
			_vmgIface = thermoVMGIface.InitVMGFlashMethod(_compOwner, _flashMethod.Value);

			if (_vmgIface == null)
			{
				_flashMethod.FixedDefaultedValue = "Advanced_Peng-Robinson";
				_vmgIface = thermoVMGIface.InitVMGFlashMethod(_compOwner, _flashMethod.Value);
			}
		}

		/// <summary>
		/// A name ending in '*' or a family listed in OIL_FAMILIES counts as hypothetical.
		/// </summary>
		private bool IsHypo(string cn, string family)
		{
			if (cn[cn.Length-1] == '*' || OIL_FAMILIES.Contains(family))
			{ 
				return true; 
			}
			return false;
		}

		/// <summary>
		/// An empty file path restores the default flash method and shows the method options. A
		/// valid package takes its flash method from the file, hides the options and rebuilds the
		/// composition from the package's components. A package that fails to open clears the path
		/// and falls back to the default method. Any exception leaves the interface null and the
		/// composition empty.
		/// </summary>
		private void UpdateThermoPkg(stringvalue S)
		{
			List<string> vmgHypos = new List<string>();
			try
			{
				thermoVMGIface.FinishedUsing(_vmgIface, _compOwner);
				_vmgIface = null;

				if (_thermoPkgFile.Value == "")
				{
					_hideFlashMethodOptions.Value = false;
					_flashMethod.Value = "Advanced_Peng-Robinson";
					_vmgIface = thermoVMGIface.InitVMGFlashMethod(_compOwner, _flashMethod.Value);
				}
				else
				{
					_vmgIface = thermoVMGIface.InitVMGPackage(_compOwner, _thermoPkgFile.Value);
					if (_vmgIface != null)
					{
						_flashMethod.CalculationValue = _vmgIface.FlashMethod;
						_hideFlashMethodOptions.Value = true;

						IComposition _kompOw = (IComposition)_compOwner;
						// The composition is cleared before it is made read-only, and the package
						// components are then added into that read-only composition.
						_kompOw.Composition.Clear();

						// Make it read-only before adding components from VMG package file
						_kompOw.Composition.ReadOnly.Value = true;

						foreach (string compName in _vmgIface.CompNames)
						{
							try
							{
								// A single component that fails is skipped, so the rest of the
								// package still loads.
								ProcessVMGComponent(compName, vmgHypos);
							}
							catch (Exception) { }
						}
					}
					else
					{
						_thermoPkgFile.Value = "";
						_flashMethod.FixedDefaultedValue = "Advanced_Peng-Robinson";
						_vmgIface = thermoVMGIface.InitVMGFlashMethod(_compOwner, _flashMethod.Value);
					}
				}
				
				if (vmgHypos.Count > 0) // Display error message to the user when converstion VMG hypo to Flaresim hypo on reading VMG package.
				{
                    // Reports how many components were skipped as hypotheticals, out of the
                    // package's total engine component count.
                    MessageBox.Show(string.Format("Flaresim does not support hypo compounds.\n{0} hypo compounds were not imported out of total {1} compounds.", vmgHypos.Count, _vmgIface.CompNames.Count), "Hypo Compounds Not Supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception e)
			{
                new fsexFlaresimException("Unexpected exception loading Symmetry Fluids Engine file", e);
				thermoVMGIface.FinishedUsing(_vmgIface, _compOwner);
				_vmgIface = null;

				IComposition _kompOw = (IComposition)_compOwner;
				_kompOw.Composition.Clear();
				return;
			}
		} // UpdateThermoPkg

		/// <summary>
		/// Strips any "vmg_" prefix, then builds a component named "vmg_" plus the engine name.
		/// When a hypo list is passed, components with an empty family or a hypothetical name or
		/// family are recorded and not added. Any failure becomes a thermo exception that names the
		/// component.
		/// </summary>
		private void ProcessVMGComponent(string CName, List<string> _vmgHypos=null)
		{
			try
			{
				// XML saved cases have prefix on VMGname, need to remove her
				if (CName.StartsWith("vmg_"))
				{
					CName = CName.Substring(4);
				}

				string flsimName = "vmg_" + CName;
				fswComponent fswComp;

				// Assume user is adding components that they know to be fine. Ensure force add.
				fswComp = new fswComponent(_compOwner, flsimName, flsimName, true, false);

				string compFamily = _vmgIface.GetCompFamily(CName);

				if (_vmgHypos != null && ((compFamily == "" || IsHypo(CName, compFamily))))
				{
					_vmgHypos.Add(CName);
				}
				else
				{
					string[] vmgCompProps = {"MolecularWeight", "LowerExplosionLimitVol", "EnthalpyOfCombustionAt298", "CriticalTemperature", "CriticalPressure"};
					// The indexes read below are 0 for mole weight, 1 for the explosion limit, 2
					// for heat of combustion, 3 for critical temperature and 4 for critical
					// pressure.
					double[] vmgValues = _vmgIface.GetCompPropList(CName);

					fswComp.MoleWt.Value = vmgValues[0];
					// An unknown explosion limit is stored as -1.0, while unknown Tc, Pc and heat
					// of combustion are stored as 0.
					fswComp.LEL.Value = IsVMGUnknown(vmgValues[1]) ? -1.0: vmgValues[1];
					// Converts the heat of combustion from per kmol to per kg: kJ/kmol * 1000 /
					// (kg/kmol) gives J/kg, the program's unit. For example, 802300 kJ/kmol for mole
					// weight 16.04 gives about 5.0E7 J/kg.
					fswComp.LHV.Value = IsVMGUnknown(vmgValues[2]) ? 0.0 : vmgValues[2] * 1000.0 / vmgValues[0];  // kJ/kmol to J/kg
					fswComp.TC.Value = IsVMGUnknown(vmgValues[3]) ? 0.0 : vmgValues[3];
					// The engine's critical pressure is multiplied by 1000 before it is stored.
					fswComp.PC.Value = IsVMGUnknown(vmgValues[4]) ? 0.0 : vmgValues[4] * 1000.0;

					//Clear enthalpy for this vmg comp Flaresim enthlpies are off for vmg comp, set to nan so we do not store numbers
					for (int i = 0; i < 8; i++)
					{
						fswComp.GetEnthalpy(i).Value = Double.NaN;
					}
					fswComp.CpCv.Value = Double.NaN;


					fswComp.VMGName.Value = CName;

					double[] vmgSaturation = _vmgIface.GetCalcCompPropList(CName);

					// A positive engine fraction becomes a percentage, so 0.8 gives 80. Zero or a
					// negative value falls back to 100.
					if (vmgSaturation[0] > 0.0)
					{
						fswComp.Saturation.Value = vmgSaturation[0] * 100.0;
					}
					else
					{
						fswComp.Saturation.Value = 100.0; // Default to 100% saturation when undefined
					}

					// SetSteamRatio runs after VMGName is set, and searches the case's components
					// by that name.
					fswComp.SteamRatio.Value = SetSteamRatio(CName, compFamily);

					string theFormula = _vmgIface.GetCompFormula(CName);
					SetAtoms(fswComp, theFormula);

					((IComposition)_compOwner).Composition.AddPkgComponent(fswComp);
					// The component also goes into the case-wide component list, and the case's
					// component view is refreshed so references show it.
					_compOwner.GetCase().Components.Add(fswComp);

					_compOwner.GetCase().Components.UpdateView(_compOwner, globals.fswUpdateViewEnum.uvReferences);
				}
			}
			catch (Exception)
			{
				throw new fsexThermoException("CalbeBex", string.Format("Error adding component {0}", CName));
			}
		} // ProcessVMGComponent

		/// <summary>
		/// Compares against the engine's unknown sentinel through IsZero of the difference, rather
		/// than with ==.
		/// </summary>
		private bool IsVMGUnknown(double Value)
		{
			return generics.IsZero(Value - thermoVMGIface.VMGUNKNOWN) ? true : false;
		} // IsVMGUnknown

		/// <summary>
		/// The first case component with a matching engine name supplies the ratio, so a component
		/// added again reuses the ratio already held. Otherwise the family code decides, and
		/// unlisted families get 0.
		/// </summary>
		private double SetSteamRatio(string CName, string Family)
		{
			// Package value first
			foreach (fswComponent theComp in _compOwner.GetCase().Components)
			{
				if (CName == theComp.VMGName.Value) { return theComp.SteamRatio.Value; }
			}
			// else family value, else 0
			switch (Family)
			{
				case "AA":	// Normal Alkane
					return 0.425;
				case "YY":	// Olefin
					return 0.55;
				case "AE":	// Iso Alkane
					return 0.65;
				case "AR":	// Aromatics
					return 0.9;
				case "BR":
					return 0.95;
				default:
					break;
			}
			return 0.0;
		}
		/// <summary>
		/// Appends one atom per combustion-list symbol found in the formula, skipping symbols that
		/// start with "X". Symbols not found add nothing, and the atom list is not cleared first.
		/// </summary>
		private void SetAtoms(fswComponent theComp, string Formula)
		{
			// Parse the formula looking for each atom
			foreach (fswComponents.CombustionAtom FS in theComp.GetCase().Components.GetCombustionAtomList())
			{
				if (!FS.Name.StartsWith("X"))
				{
					// Only the first occurrence of the symbol is counted. A match inside a longer
					// symbol is skipped. For example, "C" is not taken from "Cl".
					int i = Formula.IndexOf(FS.Name);
					while (i >= 0 && i + FS.Name.Length < Formula.Length && char.IsLower(Formula[i + FS.Name.Length]))
					{
						i = Formula.IndexOf(FS.Name, i + 1);
					}
					if (i >= 0)
					{
						int numDigits = 0;
						// The count is the run of digits right after the symbol. For
						// example, "CH4" gives C=1 and H=4. A missing count means 1.
						while (i + numDigits + FS.Name.Length < Formula.Length && char.IsDigit(Formula[i + numDigits + FS.Name.Length]))
						{
							numDigits++;
						}

						// For example, "C2H6" gives C=2 from the digits "2", while "CO" gives O=1
						// because no digits follow.
						int num = (numDigits == 0) ? 1 : Convert.ToInt32(Formula.Substring(i + FS.Name.Length, numDigits));
						fswComponent.Atom newAtom = new fswComponent.Atom();
						newAtom.Name = FS.Name;
						newAtom.Number = num;
						theComp.GetAtomList().Add(newAtom);
					}
				}
			}
		}

		// Wrapper for global db use
		public static bool GetComponentAtomList(string name, List<string> atomList, List<int> numList)
		{
			string forStr = vmgIface.GetCompFormula(name);
			int here = forStr.Length;
			int num = 0;
			int start;

			while (here > 0)
			{
				// Newest atom length will stretch from new capital to end alphanumeric only
				start = Array.FindLastIndex(forStr.ToCharArray(), char.IsUpper);
				string newAtom = forStr.Substring(start, here - start);

				// New end of formula to be checked is before the atom
				here = start;
				// When here reaches 0 the loop ends, so the formula text only needs trimming while
				// atoms remain.
				if (here > 0)
				{
					forStr = forStr.Substring(0, here);
				}

				// Strip any numerals out of newAtom to get its name, counting one if no numerals
				int findNums = Array.FindIndex(newAtom.ToCharArray(), char.IsDigit);
				// The count is taken from the first digit to the end of the piece. An index of 0
				// cannot happen because each piece starts with its uppercase letter.
				if (findNums > 0)
				{
					num = Convert.ToInt32(newAtom.Substring(findNums, newAtom.Length - findNums));
					newAtom = newAtom.Substring(0, findNums);
				}
				else
				{
					num = 1;
				}

				// Add atom name to list
				atomList.Add(newAtom);
				numList.Add(num);
			}
			return true;
		}

		/// <summary>
		/// Needs _con to be open. The DataSet is reset before filling, and any failure returns
		/// false with the DataSet left reset or partly filled.
		/// </summary>
		public bool GetComponentList(DataSet DS)
		{
			try
			{
				SQLiteCommand com = _con.CreateCommand();
				SQLiteDataAdapter DA = new SQLiteDataAdapter("Select Name, Formula, CASN from Components", _con);
				DS.Reset();
				DA.Fill(DS);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Fills the list box with the engine names of the current components, replacing its
		/// earlier items.
		/// </summary>
		public void LoadExistingComps(ListBox Selected)
		{
			IComposition _kompOw = (IComposition)_compOwner;

			Selected.Items.Clear();

			if (_kompOw != null)
			{
				int count = _kompOw.Composition.Count;
				foreach (fswComponent fswComp in _kompOw.Composition.Components)
				{
					Selected.Items.Add(fswComp.VMGName.Value);
				}
			}
		}

		/// <summary>
		/// Snapshots the current components and fractions, clears the composition, then adds each
		/// selected engine name in list order. A fraction is restored only for names that were
		/// already present. Deselected components and their fractions are dropped. Any failure
		/// becomes a thermo exception.
		/// </summary>
		public void ReplaceComponents(ListBox Selected)
		{
			try
			{
				fswComposition komp = ((IComposition)_compOwner).Composition;

				// Set up a copy of the base components to refer back to
				fswComposition backOffList = new fswComposition();

				if (komp != null)
				{
					for (int i = 0; i < komp.Count; i++)
					{
						backOffList.AddComponent(komp.GetComponent(i), false);
						backOffList.GetFraction(i).CopyValueAndStatus(komp.GetFraction(i));
					}

					// Clear komposition
					komp.Clear();

					int count = 0;
					// Add selected components, including Fraction value if component was already present
					foreach (string s in Selected.Items)
					{
						int existingCompIdx = -1;

						// Query the first comp in komp
						if (backOffList.GetComponent(0) != null && (backOffList.GetComponent(0).Name.StartsWith("vmg_")))
						{
							existingCompIdx = backOffList.GetComponentIdx("vmg_" + s);
						}
						else // Look up komp.components to find out what the name should be
						{
							fswComponent comp = _compOwner.GetCase().Components.GetComponentVMGName(s);
							if (comp != null)
							{
								existingCompIdx = backOffList.GetComponentIdx(comp.Name);
							}
						}

						// Add the component required
						ProcessVMGComponent(s);

						// Copy the fraction back in for a pre-existing original comp
						if (existingCompIdx >= 0)
						{
							// The new component takes position count, the order of the selection
							// list, so the old fraction is copied into that slot.
							komp.GetFraction(count).CopyValueAndStatus(backOffList.GetFraction(existingCompIdx));
						}
						count++;
					}

					// Update calculations and stop the komp notification loop
					komp.CompUpdate(null);
					((IComposition)_compOwner).CompChanged();

				}
			}
			catch (Exception e)
			{
                throw new fsexThermoException(this.MethodName, string.Format("Unexpected exception {0}", e.Message));
			}
		}

		/// <summary>
		/// "All" is added first. SearchComponents treats "All" as no group filter. The group names
		/// follow, read from the open _con.
		/// </summary>
		public void GetComponentGroups(ComboBox CBX)
		{
			SQLiteCommand com = new SQLiteCommand("Select distinct CompGroup from Groups", _con);
			SQLiteDataReader reader = com.ExecuteReader();

			CBX.Items.Add("All");

			while (reader.Read())
			{
				CBX.Items.Add(reader.GetString(0));
			}
		}

		/// <summary>
		/// Matches on a prefix, so Target "meth" becomes LIKE 'meth%'. An unrecognised Option
		/// searches by name. Only the fixed condition strings are joined into the SQL, and the user
		/// text goes in as parameters.
		/// </summary>
		public bool SearchComponents(DataSet DS, string Option, string Target, string Group)
		{
			string cond;
			switch (Option)
			{
				case ("Name"):
					cond = "([Name] LIKE @param)";
					break;
				case ("Formula"):
					cond = "([Formula] LIKE @param)";
					break;
				case ("CASN"):
					cond = "([CASN] LIKE @param)";
					break;
				default:
					cond = "([Name] LIKE @param)";      // Default compound search
					break;
			}
			try
			{
				string groupCond = "";
				// Filters by group only for a real group name. @group is bound in every case, even
				// when the query does not use it.
				if (Group != "All" && Group != "")
				{
					groupCond = " AND (CompGroup = @group)";
				}

				SQLiteCommand com = new SQLiteCommand("Select Name, Formula, CASN from Components Where " + cond + groupCond, _con);
				com.Parameters.AddWithValue("@param", Target + "%");
				com.Parameters.AddWithValue("@group", Group);

				SQLiteDataAdapter DA = new SQLiteDataAdapter(com);
				DS.Reset();

				DA.Fill(DS);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Only builds the connection. The caller must open it, as SelectComponent does.
		/// </summary>
		private void SetConnection(string File)
		{
			_con = new SQLiteConnection(string.Format("Data Source={0};", File));
		}

		/// <summary>
		/// Runs a statement that returns no rows on _con, which must already be open. The command
		/// is disposed after it runs.
		/// </summary>
		private void ExecuteCommand(string Command)
		{
			SQLiteCommand com = new SQLiteCommand(Command, _con);
			com.ExecuteNonQuery();
			com.Dispose();
		}

		#endregion
	} // thermoVMG
} // namespace
