using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

using System.Windows.Forms;

using Flaresim.ErrorHandling;
using Flaresim.Engineering;
using Flaresim.FlaresimThermo;
using static Flaresim.globals;

namespace Flaresim
{
	public class fswSizeTip : fswObj
	{
		// **********
		// Here are the Tip Data Values
		// **********

		// Class Data
		private viewSizeTip _stView;

		dimnumber _massFlow;
		dimnumber _moleFlow;

		dimnumber _tipLength;
		dimnumber _tipID;
		dimnumber _calcMachNo;
		boolvalue _useSTD;
		boolvalue _useSTDInput;
		intnumber _nBurners;
		stringvalue _designParameter;
		dimnumber _designParameterValue;
		dimnumber _calcDesignParameterValue;

		// Last Used Values
		dimnumber _lastMassFlow;
		dimnumber _lastMoleFlow;
		dimnumber _lastTipID;
		dimnumber _lastCalcMachNo;
		boolvalue _lastUseSTD;
		intnumber _lastNBurners;
		stringvalue _lastSchedule;
		stringvalue _lastNomDiameter;
		boolvalue _lastUseSTDInput;
		stringvalue _lastDesignParameter;
		dimnumber _lastDesignParameterValue;
		dimnumber _lastCalcDesignParameterValue;

		// ************
		// Calc Data
		// ************
		fswTip _theTip;
		double _moleWt;
		thermoBase _thermoObj = null;   // Thermo engine
		double _temp;
		double _density;
		double _sonic;
		stringvalue _schedule;
		Schedule _scheduleObj;
		stringvalue _nomDiameter;
		stringvalue _scheduleRes;
		Schedule _scheduleObjRes;
		stringvalue _nomDiameterRes;
		stringvalue _lastScheduleRes;
		stringvalue _lastNomDiameterRes;

		boolvalue _update;
		public boolvalue _updateLastSavedValue;
		private string _sizingStatus;

		/// <summary>
		/// The key is derived from the tip name, so there is one sizing object per tip.
		/// </summary>
		public fswSizeTip(fswObj TheTip) : base(TheTip)
		{
			_key = "ST-" + TheTip.Name;
			_name = "";

			// We'll stash a copy of the tip as fswTip so we can acces easily!
			_theTip = (fswTip)TheTip;

			_update = new boolvalue(this, false);

			// Setup objects

			// Screen data
			unitmanagermain unitMgr = Flaresim.fswFlaresim.UnitMgr;

			_massFlow = new dimnumber(this, unitMgr.MassFlow, Constants.Defines.UNKNOWN, 0, 10000, new dimnumber.notifyUpdate(SynchMassMoleFlow));
			_moleFlow = new dimnumber(this, unitMgr.MoleFlow, Constants.Defines.UNKNOWN, 0, 10000, new dimnumber.notifyUpdate(SynchMassMoleFlow));
			_tipLength = new dimnumber(this, unitMgr.Length, 0, 0, 100);

			_calcMachNo = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
			_tipID = new dimnumber(this, unitMgr.SmallLength, Constants.Defines.UNKNOWN, 0.0001, 10.0);

			_useSTD = new boolvalue(this, true, new boolvalue.notifyUpdate(NotifyUseSTDRes));
			_useSTDInput = new boolvalue(this, false, new boolvalue.notifyUpdate(NotifyUseSTDInput));

			_schedule = new stringvalue(this, "STD", Flaresim.fswFlaresim.Schedules.ScheduleText, new stringvalue.notifyUpdate(NotifySchedule));
			_schedule.Status = globals.StatusEnum.dnsSpecified;
			_scheduleObj = Flaresim.fswFlaresim.Schedules.GetSchedule(_schedule.Value);

			_nomDiameter = new stringvalue(this, "<Not Set>", "<Not Set>|" + _scheduleObj.DiameterText, new stringvalue.notifyUpdate(NotifySchedule));

			_scheduleRes = new stringvalue(this, "STD", Flaresim.fswFlaresim.Schedules.ScheduleText, new stringvalue.notifyUpdate(NotifySchedule));
			_scheduleRes.Status = globals.StatusEnum.dnsSpecified;
			_scheduleObjRes = Flaresim.fswFlaresim.Schedules.GetSchedule(_scheduleRes.Value);

			_nomDiameterRes = new stringvalue(this, "<Not Set>", "<Not Set>|" + _scheduleObjRes.DiameterText, new stringvalue.notifyUpdate(NotifySchedule));


			_nBurners = new intnumber(this, 1, 1, 200);
			_designParameter = new stringvalue(this, "Mach No.", "Mach No.|Tip ID|Static Tip DP|Total Tip DP|Static Seal DP|Total Seal DP|Static Tip Inlet Pressure|Total Tip Inlet Pressure|Static Seal Inlet Pressure|Total Seal Inlet Pressure", new stringvalue.notifyUpdate(NotifyDesignParameterChange));
			_designParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
			_calcDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);

			// Last values
			_lastMassFlow = new dimnumber(this, unitMgr.MassFlow, Constants.Defines.UNKNOWN, 0, 10000);
			_lastMoleFlow = new dimnumber(this, unitMgr.MoleFlow, Constants.Defines.UNKNOWN, 0, 10000);
			_lastCalcMachNo = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
			_lastTipID = new dimnumber(this, unitMgr.SmallLength, Constants.Defines.UNKNOWN, 0.0001, 10.0);
			_lastUseSTD = new boolvalue(this, true);
			_lastSchedule = new stringvalue(this, "");
			_lastNomDiameter = new stringvalue(this, "");
			_lastNomDiameterRes = new stringvalue(this, "");
			_lastScheduleRes = new stringvalue(this, "");
			_lastUseSTDInput = new boolvalue(this, false);
			_lastNBurners = new intnumber(this, 1, 1, 200);
			_lastDesignParameter = new stringvalue(this, "");
			_lastDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
			_lastCalcDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);

			_updateLastSavedValue = new boolvalue(this, false);

		} // public fswSizeTip(fswObj TheTip) : base(TheTip)

		public void Copy(fswSizeTip Source)
		{
			// These first six copy this object's own current values, not Source's. Only the
			// remaining fields come from Source.
			_lastDesignParameter.CopyValueAndStatus(_designParameter);
			_lastUseSTDInput.CopyValueAndStatus(_useSTDInput);
			_lastScheduleRes.CopyValueAndStatus(_scheduleRes);
			_lastNomDiameterRes.CopyValueAndStatus(_nomDiameterRes);
			_lastDesignParameterValue.CopyValueAndStatus(_designParameterValue);
			_lastCalcDesignParameterValue.CopyValueAndStatus(_calcDesignParameterValue);

			_lastMassFlow.CopyValueAndStatus(Source.LastMassFlow);
			_lastMoleFlow.CopyValueAndStatus(Source.LastMoleFlow);
			_lastNBurners.CopyValueAndStatus(Source.LastNumBurners);
			_lastUseSTD.CopyValueAndStatus(Source.LastUseStd);
			_lastSchedule.CopyValueAndStatus(Source.LastSchedule);
			_lastNomDiameter.CopyValueAndStatus(Source.LastNomDiameter);
			_lastTipID.CopyValueAndStatus(Source.LastTipID);
			_lastCalcMachNo.CopyValueAndStatus(Source.LastCalcMachNo);
		} // viod Copy(fswSizeTip Source)

		// ************
		// User Interface Functions
		// ************
		public override Control ViewData()
		{
			// This is the function called by double clicking the divider
			// or from the context menu.  If we're already running a view
			// the return that view so it shows at the top
			// Otherwise, create and fill the new view

			try
			{
				// Get the current value and prepare for Editing
				DoInitialiseCurrent();

				// We're instancing a new View, so do it
				if (_stView == null)
				{
					_stView = new viewSizeTip(this);
					// Track the View for auto-updated behaviour
					_fswView = _stView;
				}
				// This is a modal call, so everything after it runs only once the dialog has
				// closed.
				_stView.ShowDialog();

				if (_stView.DialogResult == DialogResult.OK)
				{
					// Update Value
					Update.Value = true;
				}
				else
				{
					Update.Value = false;
				}
			} // try
			catch
			{
				// do nothing - just let the system manage the view and return
			} // catch
			finally
			{
				// Tidy away the thermo object if it is still kicking about
				if (_thermoObj != null)
				{
					// The thermo object is released on every exit, because DoFluidCalcs called
					// PreCalculate on it.
					_thermoObj.PostCalculate();
				}

				// Clear the fswView object that tracks the current view for
				// auto-updated behaviour
				if (_stView != null)
				{
					_stView.Dispose();
				}

				_stView = null;
				_fswView = null;
			} // finally

			// This is always null by now, because the finally block clears _fswView.
			return _fswView;
		} // public override Control ViewData()

		public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
		{
			// Called to update display using current data
			// This allows us to update results AFTER calculation is
			// completed

			// Only update if
			// - We have an initialised _stView object (i.e. it is displayed)
			// - We're not in a mess with a calculation running
			// - It's visible

			// If not then return
			if (_stView == null) return;
			// Refreshes are skipped while the case is calculating or the form is hidden or
			// minimised.
			if (GetCase().IsCalculating == true) return;
			if (_stView.Visible == false) return;
			if (_stView.WindowState == FormWindowState.Minimized) return;

			// If we are here then do the update
			if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
			{
				_stView.UpdateData();
			}
		} // public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)

		public boolvalue Update
		{
			get { return _update; }
		} // public boolvalue Update
		public boolvalue UpdateLastSavedValue
		{
			get { return _updateLastSavedValue; }
		} // public boolvalue UpdateLastSavedValue
		
		public dimnumber DesignParameterValue
		{
			get { return _designParameterValue; }
		} // public dimnumber DesignParameterValue

		public dimnumber CalcDesignParameterValue
		{
			get { return _calcDesignParameterValue; }
		} // public dimnumber CalcDesignParameterValue

		public stringvalue DesignParameter
		{
			get { return _designParameter; }
		} // public stringvalue DesignParameter

		public dimnumber LastDesignParameterValue
		{
			get { return _lastDesignParameterValue; }
		} // public dimnumber LastDesignParameterValue

		public dimnumber LastCalcDesignParameterValue
		{
			get { return _lastCalcDesignParameterValue; }
		} // public dimnumber LastCalcDesignParameterValue

		public stringvalue LastDesignParameter
		{
			get { return _lastDesignParameter; }
		} // public stringvalue LastDesignParameter

		public dimnumber MassFlow
		{
			get { return _massFlow; }
		} // public dimnumber MassFlow

		public dimnumber MoleFlow
		{
			get { return _moleFlow; }
		} // public dimnumber MoleFlow

		public dimnumber CalcMachNo
		{
			get { return _calcMachNo; }
		} // public dimnumber CalcMachNo

		public dimnumber TipLength
		{
			get { return _tipLength; }
		} // public dimnumber TipLength

		public dimnumber TipID
		{
			get { return _tipID; }
		} // public dimnumber TipID

		public boolvalue UseStd
		{
			get { return _useSTD; }
		} // public boolvalue UseStd

		public boolvalue UseStdInput
		{
			get { return _useSTDInput; }
		} // public boolvalue UseStdInput

		public stringvalue Schedule
		{
			get { return _schedule; }
		} // public stringvalue Schedule

		public stringvalue NomDiameter
		{
			get { return _nomDiameter; }
		} // public stringvalue NomDiameter

		public string SizingStatus
		{
			 get {return _sizingStatus ; }
			 set {_sizingStatus = value; }
		} // public string SizingStatus
		
		public stringvalue ScheduleRes
		{
			get { return _scheduleRes; }
		} // public stringvalue ScheduleRes

		public stringvalue NomDiameterRes
		{
			get { return _nomDiameterRes; }
		} // public stringvalue NomDiameterRes

		public intnumber NumBurners
		{
			get { return _nBurners; }
		} // public intnumber NumBurners

		// Last Values
		public dimnumber LastMassFlow
		{
			get { return _lastMassFlow; }
		} // public dimnumber MassFlow

		public dimnumber LastMoleFlow
		{
			get { return _lastMoleFlow; }
		} // public dimnumber MoleFlow

		public dimnumber LastCalcMachNo
		{
			get { return _lastCalcMachNo; }
		} // public dimnumber CalcMachNo

		public dimnumber LastTipID
		{
			get { return _lastTipID; }
		} // public dimnumber TipID

		public boolvalue LastUseStd
		{
			get { return _lastUseSTD; }
		} // public boolvalue UseStd

		public boolvalue LastUseStdInp
		{
			get { return _lastUseSTDInput; }
		} // public boolvalue UseStdInput

		public stringvalue LastSchedule
		{
			get { return _lastSchedule; }
		} // public stringvalue Schedule

		public stringvalue LastNomDiameter
		{
			get { return _lastNomDiameter; }
		} // public stringvalue NomDiameter

		public intnumber LastNumBurners
		{
			get { return _lastNBurners; }
		} // public intnumber NumBurners

		public stringvalue LastNomDiameterRes
		{
			get { return _lastNomDiameterRes; }
		} // public stringvalue LastNomDiameterRes

		public void NotifyUseSTDInput(boolvalue Sender)
		{
			// If use std then we disable the manual fields

			if (_useSTDInput.Value)
			{
				if (_nomDiameter.Value == "" || _nomDiameter.Value == "<Not Set>")
				{
					// An unset nominal size leaves the tip ID invalid rather than keeping a stale
					// number.
					_tipID.FixedValue = Constants.Defines.UNKNOWN;
				}
				else
				{
					_tipID.FixedValue = _scheduleObj.GetIntDiameter(_nomDiameter.Value);
				}
				_schedule.Status = StatusEnum.dnsSpecified;
				_nomDiameter.Status = StatusEnum.dnsSpecified;
			} // if (_useSTDInput.Value)
			else
			{
				// Otherwise, initialise ready for entry
				_tipID.Status = StatusEnum.dnsSpecified;
				_nomDiameter.FixedValue = "<Not Set>";
			} // else of if (_useSTDInput.Value)

		} // void NotifyUseSTDInput(boolvalue Sender)

		public void NotifyUseSTDRes(boolvalue Sender)
		{
			// If use std then we disable the manual fields

			if (_useSTD.Value)
			{
				if (_nomDiameterRes.Value == "" || _nomDiameterRes.Value == "<Not Set>")
				{
					_tipID.FixedValue = Constants.Defines.UNKNOWN;
				}
				else
				{
					_tipID.FixedValue = _scheduleObjRes.GetIntDiameter(_nomDiameterRes.Value);
				}
				_scheduleRes.Status = StatusEnum.dnsSpecified;
				_nomDiameterRes.Status = StatusEnum.dnsSpecified;
			} // if (_useSTD.Value)
			else
			{
				// Otherwise, initialise ready for entry
				_tipID.Status = StatusEnum.dnsSpecified;
				_nomDiameterRes.FixedValue = "<Not Set>";
			} // else of if (_useSTD.Value)

		} // void NotifyUseSTDRes(boolvalue Sender)

		public void ClearResults()
		{
			// Called when a forced re-sizing operation occurs to ensure
			// that all calcd data is cleared

			_nomDiameterRes.Value = "<Not Set>";
			_tipID.Value = Constants.Defines.UNKNOWN;
			_calcMachNo.Value = Constants.Defines.UNKNOWN;
			_calcDesignParameterValue.Value = Constants.Defines.UNKNOWN;

		} // public void ClearResults()

		public void NotifySchedule(stringvalue Sender)
		{
			// Called when the schedule changes
			// As this can be either the input or the results
			// we need to work out what is going on

			if (Sender == _schedule)
			{
				_scheduleObj = Flaresim.fswFlaresim.Schedules.GetSchedule(_schedule.Value);

				// Setup dia picker if it isn't nil!
				if (_schedule == null)
				{
					_scheduleObj = Flaresim.fswFlaresim.Schedules.GetSchedule("STD");
				} // if (_schedule == nil)
				_nomDiameter.ReplaceChoices("<Not Set>|" + _scheduleObj.DiameterText);

				// Now update diameter
				if (_useSTD.Value)
				{
					// Snapping with STD selected looks up a nominal size from the design value and
					// then replaces the design value with that size's internal diameter.
					_nomDiameter.SpecifiedValue = _scheduleObj.GetNomDiameter(_designParameterValue.Value);
					_designParameterValue.FixedValue = _scheduleObj.GetIntDiameter(_nomDiameter.Value);
				} // if (_useStd.Value)

			} // if (Sender == _schedule)
			else if (Sender == _nomDiameter)
			{
				_designParameterValue.FixedValue = _scheduleObj.GetIntDiameter(_nomDiameter.Value);
			} // else if (Sender == _nomDiameter)
			else if (Sender == _scheduleRes)
			{
				_scheduleObjRes = Flaresim.fswFlaresim.Schedules.GetSchedule(_scheduleRes.Value);

				// Setup dia picker if it isn't nil!
				if (_scheduleRes == null)
				{
					_scheduleObjRes = Flaresim.fswFlaresim.Schedules.GetSchedule("STD");
				} // if (_schedule == nil)
			} // else if (Sender == _scheduleRes)
			else if (Sender == _nomDiameterRes)
			{
				// We need to update the .CalcValue because when we have 
				// STD selected with a results schedule and then turn STD off
				// the edit box for Tip ID will pick up the stored .CalcValue
				// even thpoogh it may not actually be the result

				TipID.CalculationValue = _scheduleObjRes.GetIntDiameter(_nomDiameterRes.Value);

			} // else if (Sender == _nomDiameterRes)

		} // void notifySchedule(stringValue Sender)

		// ***********
		// Calc Functions
		// ***********
		public void DoInitialiseCurrent()
		{
			// Setup the current values for the views
			_update.Value = false;

			DoFluidCalcs();

			// Now copy in Input fields
			_nBurners.CopyValueAndStatus(_theTip.BurnerCount);

			// Align Mass/Mole Flows
			if (!_theTip.PrimaryMassFlow.IsUnknown)
			{
				_massFlow.DefaultedValue = _theTip.PrimaryMassFlow.Value;
			}
			else if (!_theTip.PrimaryMoleFlow.IsUnknown)
			{
				_moleFlow.DefaultedValue = _theTip.PrimaryMoleFlow.Value;
			}

			_tipLength.DefaultedValue = _theTip.Length.Value;

			// Push back Last Values for first display
			// 2023-07-02 Changed check value so that we suggest Mach No. as design param if it's first time run
			// This is because if the user wants a mass flow derived diameter, they must have specified a mach no
			// which wasn't calculated or dnsAssumed.

			if (_lastDesignParameterValue.IsUnknown)
			{
				unitmanagermain unitMgr = Flaresim.fswFlaresim.UnitMgr;
				_designParameter.Value = "Mach No.";
				// New dimnumber objects are created rather than reset. This switches the units
				// back to a fraction in the 0 to 1 range for the Mach default. Anything still
				// holding the old references will no longer see updates.
				_designParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
				_lastDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
				_calcDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
				_lastCalcDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);

				if (_theTip.MachNumber != null)
				{
					_designParameterValue.Value = _theTip.MachNumber.Value;
				}
				else
				{
					// 0.45 is the Mach target used when the tip has no Mach number object.
					_designParameterValue.Value = 0.45;
				}
			} // if (_lastDesignParameterValue.IsUnknown)
			else
			{
				// Now push back in our last used values
				_massFlow.CopyValueAndStatus(_lastMassFlow);
				_moleFlow.CopyValueAndStatus(_lastMoleFlow);
				_useSTD.CopyValueAndStatus(_lastUseSTD);
				_scheduleRes.CopyValueAndStatus(_lastScheduleRes);
				_nomDiameterRes.CopyValueAndStatus(_lastNomDiameterRes);
				_tipID.CopyValueAndStatus(_lastTipID);
				_calcMachNo.CopyValueAndStatus(_lastCalcMachNo);
				_schedule.CopyValueAndStatus(_lastSchedule);
				_useSTDInput.CopyValueAndStatus(_lastUseSTDInput);
				_nomDiameter.CopyValueAndStatus(_lastNomDiameter);
				_designParameter.CopyValueAndStatus(_lastDesignParameter);
				_designParameterValue.CopyValueAndStatus(_lastDesignParameterValue);
				_calcDesignParameterValue.CopyValueAndStatus(_lastCalcDesignParameterValue);

			} // if (_lastDesignParameterValue.IsUnknown)

		} // public void DoInitialiseCurrent()

		private void DoFluidCalcs()
		{
			fswFluid fluid = _theTip.PrimaryFluid;

			_moleWt = fluid.MoleWt.Value;
			_thermoObj = fluid.ThermoObject;
			if (_thermoObj != null)
			{
				if (!_thermoObj.PreCalculate())
				{
					// A thermo failure aborts sizing, because density and sonic velocity would
					// otherwise be missing.
					throw new fsexFlaresimException("Unable to size tip due to thermo failure");
				}

				if (!_thermoObj.InitialiseFluid())
				{
					throw new fsexFlaresimException("Unable to size tip due to thermo failure");
				} // if (!_thermoObj.InitialiseFluid())

				// Tip properties are evaluated at 101325 Pa, which is one standard atmosphere.
				// These seed the Mach starting guess.
				_thermoObj.UpdateTipProps(101325.0, true, out _temp, out _density, out _sonic);
			} // if (_thermoObj != null)

		} // private void DoFluidCalcs()

		private void NotifyDesignParameterChange(stringvalue sender)
		{
			unitmanagermain unitMgr = Flaresim.fswFlaresim.UnitMgr;
			_designParameter.Value = sender.Value;

			switch (_designParameter.Value)
			{
				case "Mach No.":
					// The four value holders are rebuilt with units and limits to suit the chosen
					// parameter: a 0 to 1 fraction for Mach, a 0.0001 to 10 small length for ID,
					// and a -1e6 to 1e7 pressure for the rest. Old values are discarded.
					_designParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
					_lastDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
					_calcDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
					_lastCalcDesignParameterValue = new dimnumber(this, unitMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
					break;
				case "Tip ID":
					_designParameterValue = new dimnumber(this, unitMgr.SmallLength, Constants.Defines.UNKNOWN, 0.0001, 10.0);
					_lastDesignParameterValue = new dimnumber(this, unitMgr.SmallLength, Constants.Defines.UNKNOWN, 0.0001, 10.0);
					_calcDesignParameterValue = new dimnumber(this, unitMgr.SmallLength, Constants.Defines.UNKNOWN, 0.0001, 10.0);
					_lastCalcDesignParameterValue = new dimnumber(this, unitMgr.SmallLength, Constants.Defines.UNKNOWN, 0.0001, 10.0);
					break;
				default:
					_designParameterValue = new dimnumber(this, unitMgr.Pressure, Constants.Defines.UNKNOWN, -1000000, 10000000);
					_lastDesignParameterValue = new dimnumber(this, unitMgr.Pressure, Constants.Defines.UNKNOWN, -1000000, 10000000);
					_calcDesignParameterValue = new dimnumber(this, unitMgr.Pressure, Constants.Defines.UNKNOWN, -1000000, 10000000);
					_lastCalcDesignParameterValue = new dimnumber(this, unitMgr.Pressure, Constants.Defines.UNKNOWN, -1000000, 10000000);
					break;
			}
			// The new target defaults to the tip's current value of the chosen parameter, so a
			// pressure target starts from the existing result.
			_designParameterValue.DefaultedValue = GetDesignParameterValue(_theTip, _designParameter.Value);

		} // private void NotifyDesignParameterChange(stringvalue sender)

		public void modifyLastValues(string action)
		{
			// Called when the last value data structure containing
			// last used data needs to be updated with the current values
			// Or when it needs to be reset to defaults

			if (action == "Save")
			{
				_lastTipID.CopyValueAndStatus(_tipID);
				_lastMoleFlow.CopyValueAndStatus(_moleFlow);
				_lastMassFlow.CopyValueAndStatus(_massFlow);
				_lastNBurners.CopyValueAndStatus(_nBurners);
				_lastDesignParameter.CopyValueAndStatus(_designParameter);

				_lastUseSTDInput.CopyValueAndStatus(_useSTDInput);
				_lastUseSTD.CopyValueAndStatus(_useSTD);
				_lastSchedule.CopyValueAndStatus(_schedule);
				_lastScheduleRes.CopyValueAndStatus(_scheduleRes);
				_lastNomDiameter.CopyValueAndStatus(_nomDiameter);
				_lastNomDiameterRes.CopyValueAndStatus(_nomDiameterRes);
				_lastDesignParameterValue.CopyValueAndStatus(_designParameterValue);
				_lastCalcMachNo.CopyValueAndStatus(_calcMachNo);
				_lastCalcDesignParameterValue.CopyValueAndStatus(_calcDesignParameterValue);
			}
			else
			{
				// Reset restores the defaults. An invalid last design value makes
				// DoInitialiseCurrent treat the next opening as a first run.
				_lastTipID.Value = Constants.Defines.UNKNOWN;
				_lastMoleFlow.Value = Constants.Defines.UNKNOWN;
				_lastMassFlow.Value = Constants.Defines.UNKNOWN;
				_lastNBurners.Value = 1;
				_lastDesignParameter.Value = "";
				_lastSchedule.Value = "";
				_lastNomDiameter.Value = "";
				_lastDesignParameterValue.Value = Constants.Defines.UNKNOWN;
				_lastNomDiameterRes.Value = "";
				_lastScheduleRes.Value = "";
				_lastCalcMachNo.Value = Constants.Defines.UNKNOWN;
				_lastCalcDesignParameterValue.Value = Constants.Defines.UNKNOWN;
				_lastUseSTD.Value = false;
				_lastUseSTDInput.Value = false;
			} // if (action == "Save")
		} // public void modifyLastValues(string action)

		public void SynchMassMoleFlow(dimnumber Sender)
		{
			// We've updated one so update the other
			if (Sender == _moleFlow || _massFlow.IsUnknown)
			{
				_massFlow.DefaultedValue = _moleFlow.Value * _moleWt;
			} //  if (Sender == _moleFlow)
			else
			{
				_moleFlow.DefaultedValue = _massFlow.Value / _moleWt;
			}
		} // public void SynchMassMoleFlow()

		public void DoCalcs()
		{
			// Low level call - no exception catching

			// Switch method based on the specified value

			if (_massFlow.IsUnknown && _moleFlow.IsUnknown) return;

			// Passing _massFlow derives mole flow from mass flow, unless mass flow is still
			// unknown, in which case mass flow is derived from mole flow. Either way both are set
			// before sizing.
			SynchMassMoleFlow(_massFlow);

			// This local is not used later in this method. DoPressureCalcs recomputes the
			// per-burner flow itself.
			double burnerMassFlow = _massFlow.Value / _nBurners.Value;

			try
			{
				double[] calcOuts = DoPressureCalcs();

				// Schedule snapping runs only when a valid diameter came back. The calculated ID
				// is mapped to a nominal size, and the solve is repeated at that size's internal
				// diameter so that Mach and the design value match the pipe actually chosen.
				if (_useSTD.Value && (calcOuts[1] != Constants.Defines.UNKNOWN))
				{
					// stdID refers to the same object as _tipID, not a copy. Setting its Value
					// also sets _tipID.
					dimnumber stdID = _tipID;
					stdID.Value = calcOuts[1];
					_nomDiameterRes.CalculationValue = _scheduleObjRes.GetNomDiameter(stdID.Value);

					// Here we trap the error that results from the nominal
					// diamter not being part of the schedule
					// This can happen because we only get one value back from Pressure Sizing
					// and the rounding process on specssing the nom diameters to 3 decimal
					// places can cause an exact match not to work because the diameter
					// in the fswCalcs is fractionally larger or smaller than the exact value
					//
					// The error can also happen if a velocity based size is bigger than the
					// largest item in the schedule.

					if (_nomDiameterRes.Value == "" || _nomDiameterRes.Value == "<Not Set>")
					{
						// When no schedule size fits, snapping is switched off for later runs. The
						// unsnapped ID from the first solve then stands.
						_useSTD.Value = false;
						_nomDiameterRes.Value = "<Not Set>";
					}
					else
					{
						stdID.Value = _scheduleObjRes.GetIntDiameter(_nomDiameterRes.Value);
					}

					// Update STD Diameter for Tip Mach No calcs to work
					_tipID.FixedValue = stdID.Value;

					// Recalc
					calcOuts = DoPressureCalcs(stdID.Value);

				} // if (_useSTD.Value)

				// Copy back data
				_calcMachNo.CalculationValue = calcOuts[0];
				_tipID.CalculationValue = calcOuts[1];
				_calcDesignParameterValue.CalculationValue = calcOuts[2];

			} // try
			catch
			{
				// Do nothing - we just leave that one bit as undefined, but want to
				// work with the rest
			} // catch

			// Update view
			UpdateView(this, globals.fswUpdateViewEnum.uvAll);

			// Notify main form of update
			UpdateLastSavedValue.Value = true;
		} // public void DoCalcs()

		private double[] DoPressureCalcs(double forceID = 0.0)
		{
			// Core routine - look at pressure drops and attempt to determine
			// a tip ID get the best velocities

			// *********************
			// Define variables and initialise
			// *********************
			// Method involves progressively changing tip diameters to find the
			// Mach number that best matches the design parameter
			// We set an intitial diameter and calculate the resultant design parameter
			// which may (or may not be) close to the target resolution
			// We enter a do loop and start iterating, using the average gradient of the
			// design parameter against the change in diameter to work out a reasonable 
			// next step in diameter 
			
			// Default return
			double[] returnArr = { Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN };

			// Check for a good entry value
			double targetValue = _designParameterValue.CalculationValue;
			string forceCalc = DesignParameter.Value;

			// A nonzero forceID switches the solve to "Tip ID" and makes it the target. DoCalcs
			// uses this to re-evaluate a snapped schedule diameter. Passing 0 keeps the user's
			// design parameter as the target.
			if (forceID != 0)
			{
				targetValue = forceID;
				forceCalc = "Tip ID";
			} // if (forceID != 0.0)

			_sizingStatus = "Calculating";
			// _stView is dereferenced here and throughout the loop. DoPressureCalcs is therefore
			// only meaningful while the dialog created in ViewData exists.
			_stView.UpdateStatus();

			if (targetValue == Constants.Defines.UNKNOWN) return returnArr;

			// The internal copy of the tip is what gets iterated. The real tip's diameter and
			// results are left untouched until DoTipUpdate.
			fswTip internalTip;  // We use an internal tip so we don't update calcs!
			Shield3DCollection shieldObj = null;

			// Setup internal tip object
			internalTip = new fswTip(GetCase());
			internalTip.Copy(_theTip);
			internalTip.BurnerCount.Value = _nBurners.Value;
			internalTip.PrimaryMassFlow.Value = _massFlow.DefaultedValue;

			bool success = false;
			int loopCount = 0;

			double Y0;		// design parameter value where Tip diameter is larger
							// Used in the gradient calcs
			double calcValue = Constants.Defines.UNKNOWN;
			// Stuff for the gradient calcs
			double gradE = 0.01;				// assumed size increment for gradient calcs gievn E is fixed below
			double maxDiffStep = 0.1; // max diff from successive iterations is 10 cm!

			// Here is the main loop variables
			double newSize, grad, deltaSize;
			double FCurr, E;
			double CurrSize;
			double burnerMassFlow;

			// For velocity solves we use massflow/density/sonic to get a starting size
			// For other things, we look at local rates of change to predict steps

			burnerMassFlow = _massFlow.Value / _nBurners.Value;
			string compareParameter = DesignParameter.Value;
			switch (forceCalc)
			{
				case "Mach No.":
					// Initial guess for a Mach target: area = per-burner mass flow / (density *
					// Mach * sonic velocity), then ID = sqrt(4 * area / pi). For example 1 kg/s, 1
					// kg/m3, Mach 0.5 and 300 m/s give an area of 0.00667 m2 and an ID of about
					// 0.092 m. Density and sonic velocity come from DoFluidCalcs at 101325 Pa, so
					// they must be set before this runs.
					CurrSize = System.Math.Sqrt(4.0 * (burnerMassFlow / _density) / (targetValue * _sonic) / System.Math.PI);
					E = 0.001;
					break;
				case "Tip ID":
					CurrSize = targetValue;
					E = 0.00001;
					break;
				default:
					CurrSize = internalTip.Diameter.CalculationValue;
					E = 100;
					break;
			}// switch (forceCalc)

			try
			{
				// Turn off raising of dialogues so they don't stack up
				// while we run
				fsexFlaresimException.DialogFlag = false;

				// The loop is capped at 250 passes. Each pass runs two full tip calculations, one
				// at CurrSize and one at CurrSize + gradE.
				while (!success & loopCount < 250)
				{
					loopCount += 1;

					// Set tip size
					internalTip.Diameter.Value = CurrSize;

					if (!internalTip.PreCalculate(shieldObj))
					{
						_sizingStatus = "Calculation Failed";
						_stView.UpdateStatus();

						// Turn dialogues back on
						fsexFlaresimException.DialogFlag = true;
						return returnArr;
					}
					internalTip.Calculate(true);

					//Main loop
					calcValue = GetDesignParameterValue(internalTip, forceCalc);
					FCurr = calcValue - targetValue;

					// Check what we've got & return if we're lucky
					if (System.Math.Abs(FCurr) <= E && CurrSize > 0.0)
					{
						success = true;
						break;
					} // if (MathF.Abs(FCurr) <= E)

					// if not then do the iteration 
					newSize = CurrSize + gradE;
					internalTip.Diameter.Value = newSize;

					if (!internalTip.PreCalculate(shieldObj))
					{
						_sizingStatus = "Calculation Failed";
						_stView.UpdateStatus();

						// Turn dialogues back on
						fsexFlaresimException.DialogFlag = true;
						return returnArr;
					}
					internalTip.Calculate(true);

					calcValue = GetDesignParameterValue(internalTip, forceCalc);
					Y0 = calcValue - targetValue;

					// Do gradient calcs
					grad = (Y0 - FCurr) / gradE;

					// Now get step size
					deltaSize = -FCurr / grad;

					// Apply maxDiffStep to the step size if it's bigger than that
					if (maxDiffStep < System.Math.Abs(deltaSize))
					{
						if (deltaSize < 0.0)
						{
							deltaSize = -1.0 * maxDiffStep;
						}
						else
						{
							deltaSize = maxDiffStep;
						}
					} // if (maxDiffStep < Math.Abs(deltaSize))

					// Nothing here keeps CurrSize positive. The success test on the next pass
					// requires CurrSize > 0, so a negative size can never count as converged.
					CurrSize = CurrSize + deltaSize;

				} // while (!success & loopcount < 250)

				if (!success)
				{
					_sizingStatus = "Max Iterations reached";
					_stView.UpdateStatus();

					// Turn dialogues back on
					fsexFlaresimException.DialogFlag = true;
					return returnArr;
				}

				_sizingStatus = "Ready";
				_stView.UpdateStatus();
			} // try
			catch
			{
				// Return default data and leave it at that
				// Turn dialogues back on
				fsexFlaresimException.DialogFlag = true;
				return returnArr;
			} // catch

			// Now set back things we want from the kernel
			fsexFlaresimException.DialogFlag = true;

			// The loop compares the forced parameter. If that differs from the user's chosen
			// parameter, the result column must report the user's parameter, so it is re-read from
			// the converged internal tip.
			if (compareParameter != forceCalc)
			{
				calcValue = GetDesignParameterValue(internalTip, compareParameter);
			}

			returnArr[0] = internalTip.MachNumber.CalculationValue;
			returnArr[1] = internalTip.Diameter.CalculationValue;
			returnArr[2] = calcValue;

			return returnArr;
		}

		public double GetDesignParameterValue(fswTip tipName, string ComparedParameter)
		{
			// Set comparison variable
			double calcValue = 1.0;

			switch (ComparedParameter)
			{
				case "Mach No.":
					calcValue = tipName.MachNumber.CalculationValue;
					break;
				case "Tip ID":
					calcValue = tipName.Diameter.CalculationValue;
					break;
				case "Static Tip DP":
					calcValue = tipName.TipDP.CalculationValue;
					break;
				case "Total Tip DP":
					calcValue = tipName.TipTotalDP.CalculationValue;
					break;
				case "Static Seal DP":
					calcValue = tipName.SealDP.CalculationValue;
					break;
				case "Total Seal DP":
					calcValue = tipName.SealTotalDP.CalculationValue;
					break;
				case "Static Tip Inlet Pressure":
					calcValue = tipName.TipBackPressure.CalculationValue;
					break;
				case "Total Tip Inlet Pressure":
					calcValue = tipName.TipTotalBackPressure.CalculationValue;
					break;
				case "Static Seal Inlet Pressure":
					calcValue = tipName.SealBackPressure.CalculationValue;
					break;
				case "Total Seal Inlet Pressure":
					calcValue = tipName.SealTotalBackPressure.CalculationValue;
					break;
			} // switch (ComparedParameter)
			return calcValue;

		} // public double GetDesignParameterValue(fswTip tipName, string ComparedParameter)

		public void DoTipUpdate()
		{
			// Copy data into local LFGD values, and if flagged do actual tip update
			_lastMassFlow.FixedValue = _massFlow.Value;
			_lastMoleFlow.FixedValue = _moleFlow.Value;
			_lastNBurners.FixedValue = _nBurners.Value;
			_lastUseSTD.FixedValue = _useSTD.Value;
			_lastSchedule.FixedValue = _schedule.Value;
			_lastNomDiameter.FixedValue = _nomDiameter.Value;
			_lastTipID.FixedValue = _tipID.Value;
			_lastCalcMachNo.FixedValue = _calcMachNo.Value;
			_lastDesignParameter.Value = _designParameter.Value;
			_lastDesignParameterValue.Value = _designParameterValue.Value;
			_lastNomDiameterRes.Value = _nomDiameterRes.Value;
			_lastScheduleRes.Value = _scheduleRes.Value;
			_lastCalcDesignParameterValue.Value = _calcDesignParameterValue.Value;
			_lastUseSTDInput.Value = _useSTDInput.Value;

			// A user-specified mole flow is pushed as the tip's primary flow. Otherwise the mass
			// flow is pushed, and the tip's SyncMassMole derives the other.
			if (_moleFlow.Status == globals.StatusEnum.dnsSpecified)
			{
				_theTip.PrimaryMoleFlow.SpecifiedValue = _moleFlow.Value;
				_theTip.SyncMassMole(_theTip.PrimaryMoleFlow);
			}
			else
			{
				_theTip.PrimaryMassFlow.SpecifiedValue = _massFlow.Value;
				_theTip.SyncMassMole(_theTip.PrimaryMassFlow);
			}

			_theTip.BurnerCount.CopyValueAndStatus(_nBurners);
			// The riser is given the same diameter as the tip.
			_theTip.Diameter.DefaultedValue = _tipID.Value;
			_theTip.RiserDiameter.DefaultedValue = _tipID.Value;
			_theTip.MachNumber.DefaultedValue = _calcMachNo.CalculationValue;
			_theTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
			_theTip.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);

			// Clear dependent flows
			_theTip.ClearResults(true);

		} // public void DoTipUpdate()

		// ***********
		// Xml Functions
		// ***********
		public void XmlRead(XElement El)
		{
			try
			{

				// Copy data
				_lastMassFlow.XmlRead(El, "MassFlow", true);
				_lastMoleFlow.XmlRead(El, "MoleFlow", true);
				_lastNBurners.XmlRead(El, "NBurners", true);
				_lastUseSTD.XmlRead(El, "UseSTD", true);
				_lastScheduleRes.XmlRead(El, "Schedule", true);
				// The key is spelled "NomDiamter" in saved files. Renaming it would stop existing
				// case files from loading this value.
				_lastNomDiameterRes.XmlRead(El, "NomDiamter", true);
				_lastTipID.XmlRead(El, "TipID", true);
				_lastCalcMachNo.XmlRead(El, "CalcMachNo", false);
				_lastSchedule.XmlRead(El, "ScheduleInp", true);
				_lastUseSTDInput.XmlRead(El, "UseSTDInput", true);
				_lastNomDiameter.XmlRead(El, "NomDiamterInput", true);
				_lastDesignParameter.XmlRead(El, "DesignParameter", true);
				_lastDesignParameterValue.XmlRead(El, "DesignParameterValue", true);
				_lastCalcDesignParameterValue.XmlRead(El, "CalcDesignParameterValue", false);
			
				// 2023-07-02
				// We need to check for legacy formats
				// where the last values were MachNo but not DesignParameter
				if (_lastCalcDesignParameterValue.Value == Constants.Defines.UNKNOWN)
				{
					_lastDesignParameter.Value = "Mach No.";
					_lastDesignParameterValue.XmlRead(El, "MachNo", true);
				}
			
			} // Try
			catch (fsexFlaresimException fsEx)
			{
				throw fsEx;
			} // catch (fsexFlaresimException fsEx)
			catch (Exception ex)
			{
				fsexFileException newEx = new fsexFileException("Unknown error saving TipSizeData", ex);
				throw newEx;
			} // catch
		} // public void XmlRead(XElement El)

		public void XmlSave(XElement El)
		{
			// Saves data as a sub-element of passed element
			try
			{
				// Tip data element
				XElement TipSize = new XElement("TipSizing");

				// Copy data
				_lastMassFlow.XmlSave(TipSize, "MassFlow");
				_lastMoleFlow.XmlSave(TipSize, "MoleFlow");
				_lastNBurners.XmlSave(TipSize, "NBurners");
				// "MachNo" is still written so that older readers find a Mach value. It holds the
				// target when Mach is the design parameter, and the calculated Mach otherwise.
				if (_lastDesignParameter.Value == "Mach No.")
				{
					_lastDesignParameterValue.XmlSave(TipSize, "MachNo");
				}
				else
				{
					_lastCalcMachNo.XmlSave(TipSize, "MachNo");
				}
				_lastUseSTD.XmlSave(TipSize, "UseSTD");
				_lastScheduleRes.XmlSave(TipSize, "Schedule");
				_lastNomDiameterRes.XmlSave(TipSize, "NomDiamter");
				_lastTipID.XmlSave(TipSize, "TipID");
				_lastCalcMachNo.XmlSave(TipSize, "CalcMachNo");
				_lastSchedule.XmlSave(TipSize, "ScheduleInp");
				_lastUseSTDInput.XmlSave(TipSize, "UseSTDInput");
				_lastNomDiameter.XmlSave(TipSize, "NomDiamterInput");
				_lastDesignParameter.XmlSave(TipSize, "DesignParameter");
				_lastDesignParameterValue.XmlSave(TipSize, "DesignParameterValue");
				_lastCalcDesignParameterValue.XmlSave(TipSize, "CalcDesignParameterValue");

				// Add it to the passed element
				El.Add(TipSize);

			} // try
			catch (fsexFlaresimException fsEx)
			{
				throw fsEx;
			} // catch (fsexFlaresimException fsEx)
			catch (Exception ex)
			{
				fsexFileException newEx = new fsexFileException("Unknown error saving TipSizeData", ex);
				throw newEx;
			} // catch
		} // public void XmlSave(XElement El)

	} // public class fswSizeTip : fswObj

} // namespace Flaresim
