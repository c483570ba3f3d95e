/*
 * Models one knock-out drum of a case. It keeps flow, fluid-property, geometry and nozzle inputs
 * as dimnumber, stringvalue and boolvalue fields, re-derives dependent values as inputs change,
 * and sizes or rates the vessel through a BaseVessel subclass. Input fields are built with change
 * handlers that clear the opposing member of each input pair and recompute through CalcFlows and
 * CalcNozzles. A local run goes CalculateLocal, IsReady, ClearResults, PreCalculate, Calculate and
 * PostCalculate. Calculate flashes the fluid unless properties are user specified, loads the
 * vessel in InitialiseVessel and copies its outputs back in ExtractResults, while XmlRead,
 * RecallFixUp and XmlSave persist the state section by section.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;

using Flaresim.ErrorHandling;
using Flaresim.Engineering;
using Flaresim.FlaresimThermo;
using Flaresim.FlaresimImage;

namespace Flaresim
{
	/// <summary>
	/// Each drum belongs to one case, reached by casting Owner or through GetCase(). It is listed
	/// in that case's KODrums collection, which supplies new names, is searched for duplicate
	/// names, is told to refresh its view and drops the drum on Delete.
	/// </summary>
	public class fswKODrum : fswObj, ICaseStudy, IComposition
	{

		//before use of any properties (including ggPropOptions)
		//a property method must be set even if it is user specified
		static int _createCount;

		/// <summary>
		/// Data window, created lazily by ViewData and dropped by Delete. While it is null
		/// UpdateView returns at once, so no refresh work is done for a drum whose window was never
		/// opened.
		/// </summary>
		viewKODrum _kodrumView;

		//flows
		dimnumber _vapourFraction;
		dimnumber _gasDensity;
		dimnumber _gasViscosity;
		dimnumber _liqDensity;
		stringvalue _propMethod;
		dimnumber _fluidTemperature;
		dimnumber _fluidPressure;
		fswComposition _fluidComp;
		/// <summary>
		/// Property package used when the property method is anything other than "User Specified".
		/// This drum creates it and disposes it when the method changes or the drum is deleted, and
		/// it stays null for user-specified properties.
		/// </summary>
		thermoBase _thermoObj;
		/// <summary>
		/// Set when a Composition element is read or CompChanged finds components. HasComposition
		/// reports it only for flashed methods, and XmlSave writes a Composition element only when
		/// it is true.
		/// </summary>
		bool _hasComp;
		stringvalue _compBasis;
		dimnumber _liquidViscosity;
		dimnumber _surfaceTension;
		/// <summary>
		/// Read only from files older than version 6, then handed to the thermo object in
		/// RecallFixUp; XmlSave does not write it.
		/// </summary>
		stringvalue _flashMethod;


		dimnumber _gasFlowMass;
		dimnumber _liqFlowMass;
		dimnumber _gasFlowVolume;
		dimnumber _liqFlowVolume;
		/// <summary>
		/// Pump-out flows are a third mass/volume pair, converted with the liquid density just like
		/// the liquid pair.
		/// </summary>
		dimnumber _pumpOutFlowMass;
		dimnumber _pumpOutFlowVolume;
		/// <summary>
		/// When false, pump-out flow is left out of the vessel's pump-out rate and out of the net
		/// liquid flow used for the maximum-level residence time. IsReady still asks for one known
		/// pump-out flow either way.
		/// </summary>
		boolvalue _incPumpOut;

		//Details
		dimnumber _length;
		/// <summary>
		/// Sizing uses this diameter and Rating uses _diameterRate. InitialiseVessel chooses
		/// between them by _calcType, and it chooses between the two holdup times below the same
		/// way.
		/// </summary>
		dimnumber _diameterSize;
		dimnumber _diameterRate;
		dimnumber _LDRatio;
		dimnumber _initialLiquidLevel;
		dimnumber _maxAllowedLiquidLevel;
		dimnumber _liqHoldUpTimeSize;
		dimnumber _liqHoldUpTimeRate;
		dimnumber _dropletDiameter;
		/// <summary>
		/// Rating-side level input that trades off against _liqHoldUpTimeRate in UpdateCalcVars.
		/// InitialiseVessel refuses a known value below the initial liquid level.
		/// </summary>
		dimnumber _liquidLevel;
		dimnumber _liquidVolume;

		stringvalue _settlingVelocityMethod;
		stringvalue _endType;
		stringvalue _vesselType;
		stringvalue _calcType;

		boolvalue _inUseNominal;
		dimnumber _inNozSpecVelocity;
		dimnumber _inNozCalcVelocity;
		stringvalue _inNozSch;
		/// <summary>
		/// Schedule object for the inlet nozzle, looked up from _inNozSch and refreshed by
		/// UpdateDiams. It converts between nominal size text and internal diameter in both
		/// directions.
		/// </summary>
		Schedule _inNozSchObj;
		dimnumber _inNozID;
		stringvalue _inNozND;

		boolvalue _outUseNominal;
		dimnumber _outNozSpecVelocity;
		dimnumber _outNozCalcVelocity;
		stringvalue _outNozSch;
		Schedule _outNozSchObj;
		dimnumber _outNozID;
		stringvalue _outNozND;


		//Results
		dimnumber _calcDiameter;
		dimnumber _calcLengthTanTan;
		dimnumber _calcLDRatio;
		dimnumber _vesselVolume;
		dimnumber _calcDropDiameter;
		dimnumber _calcLiquidLevel;
		dimnumber _calcHoldupTime;
		dimnumber _slopLiquidVolume;
		dimnumber _holdupLiquidVolume;
		dimnumber _pumpOutLiquidVolume;
		dimnumber _totalLiquidVolume;
		dimnumber _additionalHoldupTime;
		dimnumber _totalXSectionArea;
		dimnumber _gasXSectionArea;
		dimnumber _liqXSectionArea;
		dimnumber _gasActFlowPath;
		dimnumber _gasSuperficialVelocity;
		dimnumber _dropletSettlingHeight;
		dimnumber _dropletSettlingVelocity;
		dimnumber _dropletSettlingTime;
		dimnumber _gasMinFlowPath;

		/// <summary>
		/// Holds "Yes" or "No" after ExtractResults, and the blank choice after ClearResults.
		/// </summary>
		stringvalue _sufficientCapacity;

		dimnumber _calcMaxLiquidHeight;
		dimnumber _calcLiquidHeight;
		dimnumber _calcSlopLiquidHeight;

		dimnumber _calcMaxLiquidVolume;
		dimnumber _maxLevelResidenceTime;

		dimnumber _reentrainVelocity;

		//Report
		stringvalue _layoutFile;

		string _desc;
		/// <summary>
		/// Graphic report window opened by ShowDrumReport. ClosedDrumReport sets it back to null,
		/// and while it is set UpdateView redraws it on results updates.
		/// </summary>
		viewDrumReport2 _gDrumView;

		drumLayoutOpt _layoutOpt;
		boolvalue _useLayoutFile;       //unused

		//fields for generic case study implementation
		List<csVarWrapper> _csInputVars;
		/// <summary>
		/// Subset of _csInputVars holding only dimnumber wrappers, filled at the end of
		/// InitialiseCaseStudy; these are the inputs a case study can range over.
		/// </summary>
		List<csVarWrapper> _csInputRangeVars;
		List<csVarWrapper> _csResultVars;
		/// <summary>
		/// Starts null, so the first Sort call resorts the lists whatever order is requested.
		/// </summary>
		string _sortOrder;
		/// <summary>
		/// Static and shared by every drum; InitialiseActions fills it the first time a drum is
		/// built.
		/// </summary>
		static List<csActionOption> _csActionOptions;

		/// <summary>
		/// Builds a drum with every field given a default, a min/max range and, for inputs, a
		/// change handler, and marks the case dirty at once. Order matters in the nozzle blocks:
		/// the schedule object must exist before the nominal-size choices are built from it.
		/// InitialiseCaseStudy runs last because it wraps fields created above.
		/// </summary>
		public fswKODrum(fswObj TheCase) : base(TheCase)
		{
			_createCount++;
			// The static counter is only incremented, so the third drum built in a session gets
			// key "KODrum 3" even if the first two were deleted. The display name comes separately
			// from the case's collection.
			_key = "KODrum " + _createCount.ToString();
			_name = ((fswCase)TheCase).KODrums.GetNewName();
			((fswCase)TheCase).IsDirty = true;

			unitmanagermain um = fswFlaresim.UnitMgr;

			// NotifyPropMethod runs when this changes and replaces the thermo object. The choice
			// list comes from the application's drum method text.
			_propMethod = new stringvalue(this, "User Specified", fswFlaresim.DrumThermoMethodText, new stringvalue.notifyUpdate(NotifyPropMethod));
			// Both densities and all six flows share UpdateFlows. A change to any of them
			// therefore clears the opposing member of its pair and re-derives flows and nozzles.
			_gasDensity = new dimnumber(this, um.Density, Constants.Defines.UNKNOWN, 0.0, 1000.0, new dimnumber.notifyUpdate(UpdateFlows));
			_gasViscosity = new dimnumber(this, um.Viscosity, Constants.Defines.UNKNOWN, 0.0, 1);
			_liqDensity = new dimnumber(this, um.Density, Constants.Defines.UNKNOWN, 0.0, 2000.0, new dimnumber.notifyUpdate(UpdateFlows));
			// Temperature and pressure start with set values rather than UNKNOWN, so IsReady's
			// checks on them pass for a new drum.
			_fluidTemperature = new dimnumber(this, um.Temperature, 288.15, 10.0, 1000.0);
			_fluidPressure = new dimnumber(this, um.Pressure, 101325.0, 100.0, 200000000.0);
			_fluidComp = new fswComposition(this);
			// Filled by the flash in Calculate. ResultsOK and Calculate treat exactly 0.0 or 1.0
			// as a single-phase result.
			_vapourFraction = new dimnumber(this, um.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
			_thermoObj = null;
			_hasComp = false;
			_compBasis = new stringvalue(this, "Mole", "Mole|Mass", new stringvalue.notifyUpdate(UpdateCompBasis));
			_liquidViscosity = new dimnumber(this, um.Viscosity, Constants.Defines.UNKNOWN, 0.0, 5);
			_surfaceTension = new dimnumber(this, um.SurfaceTension, Constants.Defines.UNKNOWN, 0.0, 1);
			_flashMethod = new stringvalue(this, "PR", "PR|NIST");

			_gasFlowMass = new dimnumber(this, um.MassFlow, Constants.Defines.UNKNOWN, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateFlows));
			_gasFlowVolume = new dimnumber(this, um.VolumeFlow, Constants.Defines.UNKNOWN, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateFlows));
			_liqFlowMass = new dimnumber(this, um.MassFlow, Constants.Defines.UNKNOWN, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateFlows));
			_liqFlowVolume = new dimnumber(this, um.VolumeFlow, Constants.Defines.UNKNOWN, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateFlows));
			// Pump-out mass starts at 0.0, not UNKNOWN, so a new drum passes IsReady's pump-out
			// check. CalcFlows also lets a dnsFixDefault mass drive the volume.
			_pumpOutFlowMass = new dimnumber(this, um.MassFlow, 0.0, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateFlows));
			_pumpOutFlowVolume = new dimnumber(this, um.VolumeFlow, Constants.Defines.UNKNOWN, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateFlows));
			_incPumpOut = new boolvalue(this, false);

			// Calculation-type and vessel-type changes both go to UpdateDefaults, which adjusts
			// L/D before re-deriving flows and nozzles.
			_calcType = new stringvalue(this, "Sizing", "Sizing|Rating", new stringvalue.notifyUpdate(UpdateDefaults));
			_vesselType = new stringvalue(this, "Horizontal", "Horizontal|Vertical|Horizontal 1in-2out|Horizontal 2in-1out", new stringvalue.notifyUpdate(UpdateDefaults));
			_settlingVelocityMethod = new stringvalue(this, "API", "API|GPSA");
			_endType = new stringvalue(this, "Ellipsoidal", "Ellipsoidal|Hemispherical|Flat");
			_length = new dimnumber(this, um.Length, 5.0, 0.0, 100.0);

			// Diameter, L/D, liquid level, rating holdup time and liquid volume share
			// UpdateCalcVars. It clears the opposite member of the sizing pair or of the rating
			// pair.
			_diameterSize = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 20.0, new dimnumber.notifyUpdate(UpdateCalcVars));
			_diameterRate = new dimnumber(this, um.Length, 1.5, 0.0, 20.0);
			// Levels carry percent units, but InitialiseVessel and ExtractResults use their
			// internal values directly, multiplying a diameter or length by them.
			_initialLiquidLevel = new dimnumber(this, um.Percent, 25, 0.0, 100.0);
			_maxAllowedLiquidLevel = new dimnumber(this, um.Percent, 75, 0.0, 100.0);
			_LDRatio = new dimnumber(this, um.UnitLess, 3, 1.0, 20, new dimnumber.notifyUpdate(UpdateCalcVars));
			_liquidLevel = new dimnumber(this, um.Percent, Constants.Defines.UNKNOWN, 0.0, 100.0, new dimnumber.notifyUpdate(UpdateCalcVars));
			_dropletDiameter = new dimnumber(this, um.SmallLength, 0.0003, 0.0, 0.1);

			_liqHoldUpTimeSize = new dimnumber(this, um.Time, 1800.0, 0.1, 100000.0);
			_liqHoldUpTimeRate = new dimnumber(this, um.Time, 1800.0, 0.1, 100000.0, new dimnumber.notifyUpdate(UpdateCalcVars));
			_liquidVolume = new dimnumber(this, um.Volume, 3, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateCalcVars));

			// In each nozzle block, UseNominal toggles go to UpdateUseSchedule, velocity and
			// internal diameter changes to UpdateNozzle, and schedule and nominal-size changes to
			// UpdateDiams.
			_inUseNominal = new boolvalue(this, true, new boolvalue.notifyUpdate(UpdateUseSchedule));
			_inNozSpecVelocity = new dimnumber(this, um.Velocity, Constants.Defines.UNKNOWN, 0.1, 500, new dimnumber.notifyUpdate(UpdateNozzle));
			_inNozCalcVelocity = new dimnumber(this, um.Velocity, Constants.Defines.UNKNOWN, 0.1, 500);
			_inNozSch = new stringvalue(this, "STD", fswFlaresim.Schedules.ScheduleText, new stringvalue.notifyUpdate(UpdateDiams));
			// Looked up before the nominal-diameter field because that field's choice list is this
			// schedule's diameter text behind a "<Not Set>" entry.
			_inNozSchObj = fswFlaresim.Schedules.GetSchedule(_inNozSch.Value);
			_inNozID = new dimnumber(this, um.SmallLength, Constants.Defines.UNKNOWN, 0.001, 5.0, new dimnumber.notifyUpdate(UpdateNozzle));
			_inNozND = new stringvalue(this, "12 in", "<Not Set>|" + _inNozSchObj.DiameterText, new stringvalue.notifyUpdate(UpdateDiams));
			// Fixing the internal diameter from the default nominal size gives a new drum a known
			// inlet ID, so IsReady's nozzle check passes without a velocity.
			_inNozID.FixedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);

			_outUseNominal = new boolvalue(this, true, new boolvalue.notifyUpdate(UpdateUseSchedule));
			_outNozSpecVelocity = new dimnumber(this, um.Velocity, Constants.Defines.UNKNOWN, 0.1, 500, new dimnumber.notifyUpdate(UpdateNozzle));
			_outNozCalcVelocity = new dimnumber(this, um.Velocity, Constants.Defines.UNKNOWN, 0.1, 500);
			_outNozSch = new stringvalue(this, "STD", fswFlaresim.Schedules.ScheduleText, new stringvalue.notifyUpdate(UpdateDiams));
			_outNozSchObj = fswFlaresim.Schedules.GetSchedule(_inNozSch.Value);
			_outNozID = new dimnumber(this, um.SmallLength, Constants.Defines.UNKNOWN, 0.001, 5.0, new dimnumber.notifyUpdate(UpdateNozzle));
			_outNozND = new stringvalue(this, "12 in", "<Not Set>|" + _outNozSchObj.DiameterText, new stringvalue.notifyUpdate(UpdateDiams));
			_outNozID.FixedValue = _inNozSchObj.GetIntDiameter(_outNozND.Value);


			// Results start UNKNOWN, are filled by ExtractResults, and are reset to UNKNOWN by
			// ClearResults.
			_calcDiameter = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 20.0);
			_calcLengthTanTan = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
			_vesselVolume = new dimnumber(this, um.Volume, Constants.Defines.UNKNOWN, 0.0, 1500);

			_calcLDRatio = new dimnumber(this, um.UnitLess, Constants.Defines.UNKNOWN, 0.2, 50.0);
			_calcDropDiameter = new dimnumber(this, um.SmallLength, Constants.Defines.UNKNOWN, 0.0, 0.1);
			_calcLiquidLevel = new dimnumber(this, um.Percent, Constants.Defines.UNKNOWN, 0.0, 100.0);
			_calcHoldupTime = new dimnumber(this, um.Time, Constants.Defines.UNKNOWN, 0.0, 100000);

			_slopLiquidVolume = new dimnumber(this, um.Volume, Constants.Defines.UNKNOWN, 0.0, 10000.0);
			_holdupLiquidVolume = new dimnumber(this, um.Volume, Constants.Defines.UNKNOWN, 0.0, 10000.0);
			_pumpOutLiquidVolume = new dimnumber(this, um.Volume, Constants.Defines.UNKNOWN, 0.0, 10000.0);

			_totalLiquidVolume = new dimnumber(this, um.Volume, Constants.Defines.UNKNOWN, 0.0, 10000.0);
			_additionalHoldupTime = new dimnumber(this, um.Time, Constants.Defines.UNKNOWN, 0.0, 100000.0);

			_totalXSectionArea = new dimnumber(this, um.Area, Constants.Defines.UNKNOWN, 0.0, 320.0);
			_gasXSectionArea = new dimnumber(this, um.Area, Constants.Defines.UNKNOWN, 0.0, 320.0);
			_liqXSectionArea = new dimnumber(this, um.Area, Constants.Defines.UNKNOWN, 0.0, 320.0);

			_gasActFlowPath = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
			_gasSuperficialVelocity = new dimnumber(this, um.Velocity, Constants.Defines.UNKNOWN, 0.0, 200.0);
			_dropletSettlingHeight = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
			_dropletSettlingVelocity = new dimnumber(this, um.Velocity, Constants.Defines.UNKNOWN, 0.0, 200.0);
			_dropletSettlingTime = new dimnumber(this, um.Time, Constants.Defines.UNKNOWN, 0.0, 100000.0);
			_gasMinFlowPath = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);

			_calcMaxLiquidHeight = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
			_calcLiquidHeight = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
			_calcSlopLiquidHeight = new dimnumber(this, um.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);

			_calcMaxLiquidVolume = new dimnumber(this, um.Volume, Constants.Defines.UNKNOWN, 0.0, 10000.0);
			_maxLevelResidenceTime = new dimnumber(this, um.Time, Constants.Defines.UNKNOWN, 0.0, 100000.0);

			_reentrainVelocity = new dimnumber(this, um.Velocity, Constants.Defines.UNKNOWN, 0.0, 200.0);

			// The leading blank choice is the value ClearResults writes back.
			_sufficientCapacity = new stringvalue(this, "", " |Yes|No");

			// Starts from the user preference; LayoutFileFull turns a bare file name into a full
			// path.
			_layoutFile = new stringvalue(this, fswFlaresim.Preferences.DrumLayout);
			_layoutOpt = new drumLayoutOpt();

			_useLayoutFile = new boolvalue(this, false, null, false);

			_desc = "";

			// Runs after every wrapped field exists, since the wrappers hold references to these
			// objects.
			InitialiseCaseStudy();
		}

		/// <summary>
		/// Copies another drum's inputs, results and report settings into this one field by field,
		/// carrying each field's status so specified and calculated values keep their roles. The
		/// thermo object is rebuilt rather than shared, and the composition is rebuilt component by
		/// component. _resultsok is taken from the source, so copied results count as valid without
		/// a rerun.
		/// </summary>
		public void Copy(fswKODrum Source)
		{
			_gasDensity.CopyValueAndStatus(Source.GasDensity);
			_gasViscosity.CopyValueAndStatus(Source.GasViscosity);
			_liqDensity.CopyValueAndStatus(Source.LiquidDensity);

			_gasFlowMass.CopyValueAndStatus(Source.GasMassFlow);
			_gasFlowVolume.CopyValueAndStatus(Source.GasVolumeFlow);
			_liqFlowMass.CopyValueAndStatus(Source.LiquidMassFlow);
			_liqFlowVolume.CopyValueAndStatus(Source.LiquidVolumeFlow);
			_pumpOutFlowMass.CopyValueAndStatus(Source.PumpOutMassFlow);
			_pumpOutFlowVolume.CopyValueAndStatus(Source.PumpOutVolumeFlow);
			_incPumpOut.CopyValueAndStatus(Source.IncludePumpOutFlow);

			_vapourFraction.CopyValueAndStatus(Source.VapourFraction);
			_liquidViscosity.CopyValueAndStatus(Source.LiquidViscosity);
			_surfaceTension.CopyValueAndStatus(Source.SurfaceTension);

			_calcType.CopyValueAndStatus(Source.CalculationType);
			_vesselType.CopyValueAndStatus(Source.VesselType);
			_settlingVelocityMethod.CopyValueAndStatus(Source.SettlingVelocityMethod);
			_endType.CopyValueAndStatus(Source.EndType);
			_length.CopyValueAndStatus(Source.Length);
			_diameterSize.CopyValueAndStatus(Source.DiameterSize);
			_diameterRate.CopyValueAndStatus(Source.DiameterRate);
			_initialLiquidLevel.CopyValueAndStatus(Source.InitialLiquidLevel);
			_liquidLevel.CopyValueAndStatus(Source.LiquidLevel);
			_maxAllowedLiquidLevel.CopyValueAndStatus(Source.MaxAllowedLiquidLevel);
			_LDRatio.CopyValueAndStatus(Source.LDRatio);
			_liquidLevel.CopyValueAndStatus(Source.LiquidLevel);
			_dropletDiameter.CopyValueAndStatus(Source.DropletDiameter);
			_liqHoldUpTimeSize.CopyValueAndStatus(Source.LiquidHoldUpTimeSize);
			_liqHoldUpTimeRate.CopyValueAndStatus(Source.LiquidHoldUpTimeRate);

			

			_inUseNominal.CopyValueAndStatus(Source.InNozzleUseNominal);
			_inNozSpecVelocity.CopyValueAndStatus(Source.InNozzleSpecVelocity);
			_inNozCalcVelocity.CopyValueAndStatus(Source.InNozzleCalcVelocity);
			_inNozSch.CopyValueAndStatus(Source.InNozzleSchedule);
			_inNozID.CopyValueAndStatus(Source.InNozzleIntDiameter);
			_inNozND.CopyValueAndStatus(Source.InNozzleNomDiameter);

			_outUseNominal.CopyValueAndStatus(Source.OutNozzleUseNominal);
			_outNozSpecVelocity.CopyValueAndStatus(Source.OutNozzleSpecVelocity);
			_outNozCalcVelocity.CopyValueAndStatus(Source.OutNozzleCalcVelocity);
			_outNozSch.CopyValueAndStatus(Source.OutNozzleSchedule);
			_outNozID.CopyValueAndStatus(Source.OutNozzleIntDiameter);
			_outNozND.CopyValueAndStatus(Source.OutNozzleNomDiameter);

			_calcDiameter.CopyValueAndStatus(Source.CalcDiameter);
			_calcLengthTanTan.CopyValueAndStatus(Source.CalcLengthTanTan);
			_vesselVolume.CopyValueAndStatus(Source.VesselVolume);
			_calcLDRatio.CopyValueAndStatus(Source.CalcLDRatio);
			_calcDropDiameter.CopyValueAndStatus(Source.CalcDropDiameter);

			_calcHoldupTime.CopyValueAndStatus(Source.CalcHoldUpTime);
			_calcLiquidLevel.CopyValueAndStatus(Source.CalcLiquidLevel);

			_slopLiquidVolume.CopyValueAndStatus(Source.SlopLiquidVolume);
			_holdupLiquidVolume.CopyValueAndStatus(Source.HoldupLiquidVolume);
			_pumpOutLiquidVolume.CopyValueAndStatus(Source.PumpOutLiquidVolume);
			_totalLiquidVolume.CopyValueAndStatus(Source.TotalLiquidVolume);

			_additionalHoldupTime.CopyValueAndStatus(Source.AdditionalHoldupTime);

			_totalXSectionArea.CopyValueAndStatus(Source.TotalXSectionArea);
			_gasXSectionArea.CopyValueAndStatus(Source.GasXSectionArea);
			_liqXSectionArea.CopyValueAndStatus(Source.LiqXSectionArea);

			_gasActFlowPath.CopyValueAndStatus(Source.GasActFlowPath);
			_gasSuperficialVelocity.CopyValueAndStatus(Source.GasSuperficialVelocity);
			_dropletSettlingHeight.CopyValueAndStatus(Source.DropletSettlingHeight);
			_dropletSettlingVelocity.CopyValueAndStatus(Source.DropletSettlingVelocity);
			_dropletSettlingTime.CopyValueAndStatus(Source.DropletSettlingTime);
			_gasMinFlowPath.CopyValueAndStatus(Source.GasMinFlowPath);
			_sufficientCapacity.CopyValueAndStatus(Source.SufficientCapacity);

			_calcMaxLiquidHeight.CopyValueAndStatus(Source._calcMaxLiquidHeight);
			_calcLiquidHeight.CopyValueAndStatus(Source._calcLiquidHeight);
			_calcSlopLiquidHeight.CopyValueAndStatus(Source._calcSlopLiquidHeight);

			_calcMaxLiquidVolume.CopyValueAndStatus(Source._calcMaxLiquidVolume);
			_maxLevelResidenceTime.CopyValueAndStatus(Source._maxLevelResidenceTime);

			_reentrainVelocity.CopyValueAndStatus(Source.ReentrainVelocity);

			_desc = Source.Description;
			_layoutFile.CopyValueAndStatus(Source.LayoutFile);
			_layoutOpt.CopyOptDetails(Source.LayoutOpt);

			_propMethod.CopyValueAndStatus(Source._propMethod);
			// A new thermo object is made for any method other than "User Specified". Its
			// component-selection mode is set before Copy loads the source's settings, and when
			// the source has no thermo object the new one keeps its defaults.
			if (_propMethod.Value != "User Specified")
			{
				_thermoObj = fswFlaresim.CreateThermoObjectDrum(this, _propMethod.Value);
				if (Source._thermoObj != null)
				{
					_thermoObj.UseCustomCompSelect = Source.ThermoObject.UseCustomCompSelect;
					_thermoObj.Copy(Source.ThermoObject);
				}
			}

			_fluidTemperature.CopyValueAndStatus(Source.Temperature);
			_fluidPressure.CopyValueAndStatus(Source.Pressure);
			_compBasis.CopyValueAndStatus(Source._compBasis);

			// Each source component is added and its fraction copied by the same index i, which
			// lines up only if this composition holds no components beforehand. CompUpdate runs
			// once after all fractions are set.
			fswComposition comp = Source.Composition;
			_fluidComp.CompositionBasis = comp.CompositionBasis;
			for (int i = 0; i < comp.Count; i++)
			{
				_fluidComp.AddComponent(comp.GetComponent(i), false);
				_fluidComp.GetFraction(i).CopyValueAndStatus(comp.GetFraction(i));
			}
			_fluidComp.CompUpdate(null);
			// Copied from HasComposition, which is false for a user-specified source even if it
			// holds a composition.
			_hasComp = Source.HasComposition;

			_resultsok = Source._resultsok;
		}

		/// <summary>
		/// Renames the drum after validation. An invalid or duplicate name is dropped without a
		/// message and leaves the old name in place.
		/// </summary>
		public override void SetName(string Value)
		{
			if (!generics.ValidateUserInput(Value, "@()", 150))
			{
				return;
			}

			string nameCheck = generics.CheckName(Value);

			// The comparison ignores case and the list includes this drum, so renaming "Drum A" to
			// "drum a" is also refused.
			foreach (fswKODrum drum in ((fswCase)Owner).KODrums)
			{
				if (drum.Name.ToLower() == nameCheck.ToLower())
				{
					return;
				}
			}

			_name = nameCheck;
			// On success the drum's window, the collection list and the case's item tree are all
			// refreshed.
			UpdateView(this, globals.fswUpdateViewEnum.uvData);
			GetCase().KODrums.UpdateView(this, globals.fswUpdateViewEnum.uvData);
			GetCase().RenameItem(this);

		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, which sets Status and, when
		/// WriteStatus is true, adds an error naming the drum. Each flow pair needs one known
		/// member. User-specified properties need gas density, liquid density and gas viscosity,
		/// while flashed properties need a ready composition, temperature and pressure. Last, each
		/// nozzle needs an internal diameter or a specified velocity.
		/// </summary>
		public override bool IsReady(bool WriteStatus)
		{
			if (_gasFlowVolume.IsUnknown && _gasFlowMass.IsUnknown)
			{
				Status = "Unknown Gas Flow";
				if (WriteStatus)
				{
					GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Gas Flow", Name)));
				}
				return false;
			}

			if (_liqFlowVolume.IsUnknown && _liqFlowMass.IsUnknown)
			{
				Status = "Unknown Liquid Flow";
				if (WriteStatus)
				{
					GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Liquid Flow", Name)));
				}
				return false;
			}

			if (_pumpOutFlowVolume.IsUnknown && _pumpOutFlowMass.IsUnknown)
			{
				Status = "Unknown Pump Out Flow";
				if (WriteStatus)
				{
					GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Pump Out Flow", Name)));
				}
				return false;
			}

			// Liquid viscosity and surface tension are not checked here; when they are missing
			// only the re-entrainment velocity is lost.
			if (_propMethod.Value == "User Specified")
			{
				if (_gasDensity.IsUnknown)
				{
					Status = "Unknown Gas Density";
					if (WriteStatus)
					{
						GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Gas Density", Name)));
					}
					return false;
				}

				if (_liqDensity.IsUnknown)
				{
					Status = "Unknown Liquid Density";
					if (WriteStatus)
					{
						GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Liquid Density", Name)));
					}
					return false;
				}

				if (_gasViscosity.IsUnknown)
				{
					Status = "Unknown Gas Viscosity";
					if (WriteStatus)
					{
						GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Gas Viscosity", Name)));
					}
					return false;
				}
			}
			else
			{
				if (_fluidComp.Count == 0)
				{
					Status = "Require Fluid Composition";
					if (WriteStatus)
					{
						GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Require Fluid Composition", Name)));
					}
					return false;
				}

				// The composition gets the same WriteStatus flag, so it may add its own messages
				// before this one.
				if (!_fluidComp.IsReady(WriteStatus))
				{
					Status = "Fluid Composition Incomplete";
					if (WriteStatus)
					{
						GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Fluid Composition Incomplete", Name)));
					}
					return false;
				}

				if (_fluidTemperature.IsUnknown)
				{
					Status = "Unknown Fluid Temperature";
					if (WriteStatus)
					{
						GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Fluid Temperature", Name)));
					}
					return false;
				}

				if (_fluidPressure.IsUnknown)
				{
					Status = "Unknown Fluid Pressure";

					if (WriteStatus)
					{
						GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Fluid Pressure", Name)));
					}
					return false;
				}
			}

			// Either value is enough: CalcNozzles gets the velocity from a known ID, or the ID
			// from a specified velocity.
			if (_inNozID.IsUnknown && _inNozSpecVelocity.IsUnknown)
			{
				Status = "Unknown Inlet ID and Velocity";
				if (WriteStatus)
				{
					GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Inlet ID and Velocity", Name)));
				}
				return false;
			}


			if (_outNozID.IsUnknown && _outNozSpecVelocity.IsUnknown)
			{
				Status = "Unknown Outlet ID and Velocity";
				if (WriteStatus)
				{
					GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Outlet ID and Velocity", Name)));
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// Deactivates the drum and clears its results as a local change, then refreshes the case's
		/// status display.
		/// </summary>
		public override void Ignore()
		{
			_isactive.Value = false;
			ClearResults(true);
			((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
		}

		/// <summary>
		/// Reactivates the drum; its results are cleared, so it has to be recalculated.
		/// </summary>
		public override void Activate()
		{
			_isactive.Value = true;
			ClearResults(true);
			((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
		}

		/// <summary>
		/// Teardown order: hide the window, dispose the thermo object, clear results (for an active
		/// drum only, since Ignore already cleared an inactive one), remove the drum from the case
		/// collection by key, then run the base teardown.
		/// </summary>
		public override void Delete()
		{
			if (_kodrumView != null)
			{
				_kodrumView.Hide();
				_kodrumView = null;
			}
			if (_thermoObj != null)
			{
				_thermoObj.Dispose();
				_thermoObj = null;
			}
			if (_isactive.Value)
			{
				ClearResults(true);
			}
			GetCase().KODrums.Remove(Key);
			base.Delete();
		}

		/// <summary>
		/// Returns the drum's data window, creating it on first use.
		/// </summary>
		public override System.Windows.Forms.Control ViewData()
		{
			if (_kodrumView == null)
			{
				_kodrumView = new viewKODrum(this);
				_fswView = _kodrumView;
			}
			else
			{
				// UpdateView skips hidden or minimized windows, so a window being brought back is
				// refreshed in full here before Show.
				if (!_kodrumView.Visible || _kodrumView.WindowState == System.Windows.Forms.FormWindowState.Minimized)
				{
					_kodrumView.UpdateData();
					_kodrumView.UpdateResults();
					_kodrumView.UpdateStatus();
				}
			}

			_kodrumView.Show();

			return _fswView;
		}

		/// <summary>
		/// Refreshes the open data window for the given scope, where 0 means every section.
		/// </summary>
		public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
		{

			if (_kodrumView == null)
			{
				return;
			}
			// Skipped while the case is calculating; CalculateLocal refreshes the views in its
			// finally block instead.
			if (GetCase().IsCalculating)
			{
				return;
			}

			if (!_kodrumView.Visible || _kodrumView.WindowState == System.Windows.Forms.FormWindowState.Minimized)
			{
				return;
			}

			if (Scope == 0 || Scope == globals.fswUpdateViewEnum.uvData)
			{
				_kodrumView.UpdateData();
			}

			if (Scope == 0 || Scope == globals.fswUpdateViewEnum.uvResults)
			{
				_kodrumView.UpdateResults();
			}

			if (Scope == 0 || Scope == globals.fswUpdateViewEnum.uvStatus)
			{
				_kodrumView.UpdateStatus();
			}

			// The graphic report depends only on results, so it is redrawn for results-scope or
			// full-scope updates.
			if (_gDrumView != null)
			{
				if (Scope == 0 || Scope == globals.fswUpdateViewEnum.uvResults)
				{
					_gDrumView.RefreshDrumReport();
				}
			}
		}

		/// <summary>
		/// A flashed fluid with a vapour fraction of exactly 0.0 or 1.0 is single phase, so results
		/// are reported invalid even when the flag is set. User-specified runs rely on the flag
		/// alone.
		/// </summary>
		public override bool ResultsOK()
		{
			if (_resultsok && _propMethod.Value != "User Specified")
			{
				if (_vapourFraction.Value == 0.0 || _vapourFraction.Value == 1.0)
				{
					return false;
				}
			}
			return _resultsok;
		}

		/// <summary>
		/// Resets results to UNKNOWN when they are valid, then refreshes the results view. With
		/// Local true it also marks the case dirty, refreshes the status in this window, the drum
		/// list and the owner, and returns focus to the last focused control.
		/// </summary>
		public override void ClearResults(bool Local)
		{
			// During file recall the results just read are kept.
			if (GetCase().InRecall)
			{
				return;
			}

			// When results are already invalid nothing is reset, but the views are still refreshed
			// below.
			if (_resultsok)
			{
				_sufficientCapacity.CalculationValue = "";
				_calcDiameter.Value = Constants.Defines.UNKNOWN;
				_calcLengthTanTan.Value = Constants.Defines.UNKNOWN;
				_calcLDRatio.Value = Constants.Defines.UNKNOWN;
				_vesselVolume.Value = Constants.Defines.UNKNOWN;
				_calcDropDiameter.Value = Constants.Defines.UNKNOWN;
				_calcHoldupTime.Value = Constants.Defines.UNKNOWN;
				_calcLiquidLevel.Value = Constants.Defines.UNKNOWN;

				_slopLiquidVolume.Value = Constants.Defines.UNKNOWN;
				_holdupLiquidVolume.Value = Constants.Defines.UNKNOWN;
				_pumpOutLiquidVolume.Value = Constants.Defines.UNKNOWN;
				_totalLiquidVolume.Value = Constants.Defines.UNKNOWN;
				_additionalHoldupTime.Value = Constants.Defines.UNKNOWN;

				_totalXSectionArea.Value = Constants.Defines.UNKNOWN;
				_gasXSectionArea.Value = Constants.Defines.UNKNOWN;
				_liqXSectionArea.Value = Constants.Defines.UNKNOWN;

				_gasActFlowPath.Value = Constants.Defines.UNKNOWN;
				_gasSuperficialVelocity.Value = Constants.Defines.UNKNOWN;
				_dropletSettlingHeight.Value = Constants.Defines.UNKNOWN;
				_dropletSettlingVelocity.Value = Constants.Defines.UNKNOWN;
				_dropletSettlingTime.Value = Constants.Defines.UNKNOWN;
				_gasMinFlowPath.Value = Constants.Defines.UNKNOWN;

				_calcMaxLiquidHeight.Value = Constants.Defines.UNKNOWN;
				_calcLiquidHeight.Value = Constants.Defines.UNKNOWN;
				_calcSlopLiquidHeight.Value = Constants.Defines.UNKNOWN;

				_calcMaxLiquidVolume.Value = Constants.Defines.UNKNOWN;
				_maxLevelResidenceTime.Value = Constants.Defines.UNKNOWN;

				_reentrainVelocity.Value = Constants.Defines.UNKNOWN;

				if (_propMethod.Value != "User Specified")
				{
					//the following keep thier values if property method = "User Specified"
					_gasDensity.CalculationValue = Constants.Defines.UNKNOWN;
					_gasViscosity.CalculationValue = Constants.Defines.UNKNOWN;
					_liqDensity.CalculationValue = Constants.Defines.UNKNOWN;
					_vapourFraction.CalculationValue = Constants.Defines.UNKNOWN;
					_liquidViscosity.CalculationValue = Constants.Defines.UNKNOWN;
					_surfaceTension.CalculationValue = Constants.Defines.UNKNOWN;

					// With the densities now unknown, UpdateFlows(null) clears every flow with
					// calculated status, leaving only the flows the user specified.
					UpdateFlows(null);
				}

				_resultsok = false;
			}

			UpdateView(this, globals.fswUpdateViewEnum.uvResults);

			if (Local)
			{
				GetCase().IsDirty = true;


				UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
				GetCase().KODrums.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
				Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
				if (fswFlaresim.LastFocus != null)
				{
					fswFlaresim.LastFocus.Focus();
				}


			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////////////////
		//generic getters used by views
		/////////////////////////////////////////////////////////////////////////////////////////////////////////////

		public dimnumber GasDensity
		{
			get { return _gasDensity; }
		}

		public dimnumber GasViscosity
		{
			get { return _gasViscosity; }
		}

		public dimnumber LiquidDensity
		{
			get { return _liqDensity; }
		}

		public dimnumber GasMassFlow
		{
			get { return _gasFlowMass; }
		}

		public dimnumber GasVolumeFlow
		{
			get { return _gasFlowVolume; }
		}

		public dimnumber LiquidMassFlow
		{
			get { return _liqFlowMass; }
		}

		public dimnumber LiquidVolumeFlow
		{
			get { return _liqFlowVolume; }
		}

		public dimnumber PumpOutMassFlow
		{
			get { return _pumpOutFlowMass; }
		}

		public dimnumber PumpOutVolumeFlow
		{
			get { return _pumpOutFlowVolume; }
		}

		public boolvalue IncludePumpOutFlow
		{
			get { return _incPumpOut; }
		}

		public stringvalue PropertyMethod
		{
			get { return _propMethod; }
		}

		public dimnumber Temperature
		{
			get { return _fluidTemperature; }
		}

		public dimnumber Pressure
		{
			get { return _fluidPressure; }
		}

		public dimnumber VapourFraction
		{
			get { return _vapourFraction; }
		}

		public dimnumber LiquidViscosity
		{
			get { return _liquidViscosity; }
		}

		public dimnumber SurfaceTension
		{
			get { return _surfaceTension; }
		}

		public stringvalue CalculationType
		{
			get { return _calcType; }
		}

		public stringvalue VesselType
		{
			get { return _vesselType; }
		}

		public stringvalue SettlingVelocityMethod
		{
			get { return _settlingVelocityMethod; }
		}

		public stringvalue EndType
		{
			get { return _endType; }
		}

		public dimnumber Length
		{
			get { return _length; }
		}

		public dimnumber DiameterSize
		{
			get { return _diameterSize; }
		}

		public dimnumber DiameterRate
		{
			get { return _diameterRate; }
		}

		public dimnumber InitialLiquidLevel
		{
			get { return _initialLiquidLevel; }
		}

		public dimnumber LiquidLevel
		{
			get { return _liquidLevel; }
		}

		public dimnumber MaxAllowedLiquidLevel
		{
			get { return _maxAllowedLiquidLevel; }
		}

		public dimnumber LDRatio
		{
			get { return _LDRatio; }
		}

		public dimnumber DropletDiameter
		{
			get { return _dropletDiameter; }
		}

		public dimnumber LiquidHoldUpTimeSize
		{
			get { return _liqHoldUpTimeSize; }
		}

		public dimnumber LiquidHoldUpTimeRate
		{
			get { return _liqHoldUpTimeRate; }
		}

		public boolvalue InNozzleUseNominal
		{
			get { return _inUseNominal; }
		}

		public dimnumber InNozzleSpecVelocity
		{
			get { return _inNozSpecVelocity; }
		}

		public dimnumber InNozzleCalcVelocity
		{
			get { return _inNozCalcVelocity; }
		}

		public stringvalue InNozzleSchedule
		{
			get { return _inNozSch; }
		}

		public Schedule InNozzleScheduleObj
		{
			get { return _inNozSchObj; }
		}

		public dimnumber InNozzleIntDiameter
		{
			get { return _inNozID; }
		}

		public stringvalue InNozzleNomDiameter
		{
			get { return _inNozND; }
		}

		public boolvalue OutNozzleUseNominal
		{
			get { return _outUseNominal; }
		}

		public dimnumber OutNozzleSpecVelocity
		{
			get { return _outNozSpecVelocity; }
		}

		public dimnumber OutNozzleCalcVelocity
		{
			get { return _outNozCalcVelocity; }
		}

		public stringvalue OutNozzleSchedule
		{
			get { return _outNozSch; }
		}

		public Schedule OutNozzleScheduleObj
		{
			get { return _outNozSchObj; }
		}

		public dimnumber OutNozzleIntDiameter
		{
			get { return _outNozID; }
		}

		public stringvalue OutNozzleNomDiameter
		{
			get { return _outNozND; }
		}

		public dimnumber CalcLengthTanTan
		{
			get { return _calcLengthTanTan; }
		}

		public dimnumber CalcDiameter
		{
			get { return _calcDiameter; }
		}

		public dimnumber VesselVolume
		{
			get { return _vesselVolume; }
		}

		public dimnumber CalcLDRatio
		{
			get { return _calcLDRatio; }
		}

		public dimnumber CalcDropDiameter
		{
			get { return _calcDropDiameter; }
		}

		public dimnumber CalcHoldUpTime
		{
			get { return _calcHoldupTime; }
		}

		public dimnumber CalcLiquidLevel
		{
			get { return _calcLiquidLevel; }
		}

		public dimnumber SlopLiquidVolume
		{
			get { return _slopLiquidVolume; }
		}

		public dimnumber HoldupLiquidVolume
		{
			get { return _holdupLiquidVolume; }
		}

		public dimnumber PumpOutLiquidVolume
		{
			get { return _pumpOutLiquidVolume; }
		}

		public dimnumber TotalLiquidVolume
		{
			get { return _totalLiquidVolume; }
		}

		public dimnumber AdditionalHoldupTime
		{
			get { return _additionalHoldupTime; }
		}

		public dimnumber TotalXSectionArea
		{
			get { return _totalXSectionArea; }
		}

		public dimnumber GasXSectionArea
		{
			get { return _gasXSectionArea; }
		}

		public dimnumber LiqXSectionArea
		{
			get { return _liqXSectionArea; }
		}

		public dimnumber GasActFlowPath
		{
			get { return _gasActFlowPath; }
		}

		public dimnumber GasSuperficialVelocity
		{
			get { return _gasSuperficialVelocity; }
		}

		public dimnumber DropletSettlingHeight
		{
			get { return _dropletSettlingHeight; }
		}

		public dimnumber DropletSettlingVelocity
		{
			get { return _dropletSettlingVelocity; }
		}

		public dimnumber DropletSettlingTime
		{
			get { return _dropletSettlingTime; }
		}

		public dimnumber GasMinFlowPath
		{
			get { return _gasMinFlowPath; }
		}

		public stringvalue SufficientCapacity
		{
			get { return _sufficientCapacity; }
		}

		public dimnumber CalcMaxLiquidHeight
		{
			get { return _calcMaxLiquidHeight; }
		}

		public dimnumber CalcLiquidHeight
		{
			get { return _calcLiquidHeight; }
		}

		public dimnumber CalcSlopLiquidHeight
		{
			get { return _calcSlopLiquidHeight; }
		}

		public dimnumber CalcMaxLiquidVolume
		{
			get { return _calcMaxLiquidVolume; }
		}

		public dimnumber CalcMaxResidenceTime
		{
			get { return _maxLevelResidenceTime; }
		}

		public dimnumber ReentrainVelocity
		{
			get { return _reentrainVelocity; }
		}

		public stringvalue LayoutFile
		{
			get { return _layoutFile; }
		}

		/// <summary>
		/// Full path of the layout file. A value containing a backslash is used unchanged; anything
		/// else is joined to the application folder and its subfolder, so a bare name resolves
		/// inside the application folder.
		/// </summary>
		public string LayoutFileFull
		{
			get
			{
				if (_layoutFile.Value.Contains("\\"))
				{
					return _layoutFile.Value;
				}
				else
				{
					return fswFlaresim.AppFolderPath + globals.FSWAppFolder + _layoutFile.Value;
				}
			}
		}

		public string Description
		{
			// Free-text description saved in the Report element; XmlRead converts its line breaks
			// to "\r\n".
			get { return _desc; }
			set { _desc = value; }
		}

		public drumLayoutOpt LayoutOpt
		{
			get { return _layoutOpt; }
		}

		public boolvalue UseLayoutFile
		{
			get { return _useLayoutFile; }
		}


		public thermoBase ThermoObject
		{
			get { return _thermoObj; }
		}

		/// <summary>
		/// Called after the composition is edited. It sets _hasComp from the component count,
		/// clears results as a local change and refreshes every section of the window.
		/// </summary>
		public void CompChanged()
		{
			if (_fluidComp.Count > 0)
			{
				_hasComp = true;
			}
			else
			{
				_hasComp = false;
			}
			ClearResults(true);
			UpdateView(this, globals.fswUpdateViewEnum.uvAll);
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////////////////
		//Logic stuff
		/////////////////////////////////////////////////////////////////////////////////////////////////////////////

		public fswComposition Composition
		{
			get { return _fluidComp; }
		}

		/// <summary>
		/// False whenever the method is "User Specified", even if a composition was entered, so
		/// callers and Copy treat such drums as having none.
		/// </summary>
		public bool HasComposition
		{
			get
			{
				if (_propMethod.Value == "User Specified")
				{
					return false;
				}
				else
				{
					return _hasComp;
				}
			}
		}

		/// <summary>
		/// Swaps the property package when the method changes. The old thermo object is disposed
		/// first, a new one is created for any flashed method, and the flashed properties it will
		/// supply are cleared. UpdateFlows(null) then drops flows derived from the old densities,
		/// and the whole window is refreshed.
		/// </summary>
		public void NotifyPropMethod(stringvalue Sender)
		{
			//dispose of old property method object
			if (_thermoObj != null)
			{
				_thermoObj.Dispose();
				_thermoObj = null;
			}

			if (_propMethod.Value != "User Specified")
			{
				_thermoObj = fswFlaresim.CreateThermoObjectDrum(this, _propMethod.Value);

				//calculated properties cleared by UpdateFlows
				_gasDensity.CalculationValue = Constants.Defines.UNKNOWN;
				_gasViscosity.CalculationValue = Constants.Defines.UNKNOWN;
				_liqDensity.CalculationValue = Constants.Defines.UNKNOWN;
				_vapourFraction.CalculationValue = Constants.Defines.UNKNOWN;

			}

			//update thermoview
			if (_kodrumView != null)
			{
				// The window's thermo panel is rebuilt so it matches the new object, or its
				// absence.
				_kodrumView.UpdateThermoView();
			}

			UpdateFlows(null);
			UpdateView(this, globals.fswUpdateViewEnum.uvAll);
		}

		/// <summary>
		/// Runs when the calculation or vessel type changes. Vertical drums get a default L/D of
		/// 3.0 only if none is set, so a user value survives. The horizontal types clear L/D when
		/// the sizing diameter is specified, since the two are exclusive, and flows and nozzles are
		/// then re-derived.
		/// </summary>
		public void UpdateDefaults(stringvalue Sender)
		{
			if (_vesselType.Value == "Vertical")
			{
				if (_LDRatio.IsUnknown)
				{
					_LDRatio.FixedDefaultValue = 3.0;        //altered from 0.8 in old version
				}
			}
			else if (_vesselType.Value == "Horizontal")
			{
				if (_diameterSize.Status == globals.StatusEnum.dnsSpecified)
				{
					_LDRatio.CalculationValue = Constants.Defines.UNKNOWN;
				}
			}
			else if (_vesselType.Value == "Horizontal 1in-2out")
			{
				if (_diameterSize.Status == globals.StatusEnum.dnsSpecified)
				{
					_LDRatio.CalculationValue = Constants.Defines.UNKNOWN;
				}
			}
			else if (_vesselType.Value == "Horizontal 2in-1out")
			{
				if (_diameterSize.Status == globals.StatusEnum.dnsSpecified)
				{
					_LDRatio.CalculationValue = Constants.Defines.UNKNOWN;
				}
			}

			if (CalcFlows())
			{
				CalcNozzles();
			}
		}

		/// <summary>
		/// Keeps each mass/volume flow pair consistent with the latest input. A changed member
		/// clears the other; for example, a new gas mass flow clears the gas volume flow. A null
		/// sender clears every flow with calculated status. CalcFlows then recomputes the cleared
		/// members from the densities, and nozzles follow only when all three pairs resolve.
		/// </summary>
		public void UpdateFlows(dimnumber Sender)
		{
			if (Sender == _gasFlowMass)
			{
				_gasFlowVolume.CalculationValue = Constants.Defines.UNKNOWN;
			}
			else if (Sender == _gasFlowVolume)
			{
				_gasFlowMass.CalculationValue = Constants.Defines.UNKNOWN;
			}
			else if (Sender == _liqFlowMass)
			{
				_liqFlowVolume.CalculationValue = Constants.Defines.UNKNOWN;
			}
			else if (Sender == _liqFlowVolume)
			{
				_liqFlowMass.CalculationValue = Constants.Defines.UNKNOWN;
			}
			else if (Sender == _pumpOutFlowMass)
			{
				_pumpOutFlowVolume.CalculationValue = Constants.Defines.UNKNOWN;
			}
			else if (Sender == _pumpOutFlowVolume)
			{
				_pumpOutFlowMass.CalculationValue = Constants.Defines.UNKNOWN;
			}
			else if (Sender == null)
			{
				//clear calc flow values
				if (_gasFlowMass.Status == globals.StatusEnum.dnsCalculated)
				{
					_gasFlowMass.CalculationValue = Constants.Defines.UNKNOWN;
				}

				if (_gasFlowVolume.Status == globals.StatusEnum.dnsCalculated)
				{
					_gasFlowVolume.CalculationValue = Constants.Defines.UNKNOWN;
				}

				if (_liqFlowMass.Status == globals.StatusEnum.dnsCalculated)
				{
					_liqFlowMass.CalculationValue = Constants.Defines.UNKNOWN;
				}

				if (_liqFlowVolume.Status == globals.StatusEnum.dnsCalculated)
				{
					_liqFlowVolume.CalculationValue = Constants.Defines.UNKNOWN;
				}

				if (_pumpOutFlowMass.Status == globals.StatusEnum.dnsCalculated)
				{
					_pumpOutFlowMass.CalculationValue = Constants.Defines.UNKNOWN;
				}

				if (_pumpOutFlowVolume.Status == globals.StatusEnum.dnsCalculated)
				{
					_pumpOutFlowVolume.CalculationValue = Constants.Defines.UNKNOWN;
				}
			}

			// CalcNozzles needs complete flows, so it is skipped while any pair or density is
			// still unknown.
			if (CalcFlows())
			{
				CalcNozzles();
			}
			UpdateView(this, globals.fswUpdateViewEnum.uvAll);      //uvAll instead of uvData used to recalc ND on nozzle
		}

		/// <summary>
		/// Re-derives one nozzle after its velocity or internal diameter changes. A specified
		/// velocity clears the ID, nominal size and actual velocity, then sizes the nozzle. A
		/// specified ID clears the velocity spec and computes the actual velocity. Nothing is
		/// recomputed when CalcFlows fails.
		/// </summary>
		public void UpdateNozzle(dimnumber Sender)
		{
			if (Sender == _inNozSpecVelocity)
			{
				_inNozID.CalculationValue = Constants.Defines.UNKNOWN;
				_inNozND.CalculationValue = "<Not Set>";
				_inNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;
				if (CalcFlows())
				{
					// Sizing example: a combined flow of 1.0 at a velocity of 20 gives an ID of
					// 0.252. With nominal sizing on, that ID is replaced by the internal diameter
					// of the schedule size GetNomDiameter picks, so the actual velocity computed
					// next differs from 20.
					_inNozID.CalculationValue = CalcNozzleID(_inNozSpecVelocity.Value, globals.fswNozzleType.ntInlet);

					if (_inUseNominal.Value)
					{
						_inNozND.CalculationValue = _inNozSchObj.GetNomDiameter(_inNozID.Value);
						_inNozID.FixedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);
					}


					if (!_inNozID.IsUnknown)
					{
						_inNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_inNozID.Value, globals.fswNozzleType.ntInlet);
					}
				}
			}
			else if (Sender == _inNozID)
			{
				// The ID now drives the nozzle, so the velocity specification is cleared.
				_inNozSpecVelocity.CalculationValue = Constants.Defines.UNKNOWN;
				_inNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;
				if (CalcFlows())
				{
					_inNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_inNozID.Value, globals.fswNozzleType.ntInlet);
				}
			}

			// The outlet follows the same steps, using gas flow only.
			if (Sender == _outNozSpecVelocity)
			{
				_outNozID.CalculationValue = Constants.Defines.UNKNOWN;
				_outNozND.CalculationValue = "<Not Set>";
				_outNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;
				if (CalcFlows())
				{
					_outNozID.CalculationValue = CalcNozzleID(_outNozSpecVelocity.Value, globals.fswNozzleType.ntOutlet);

					if (_outUseNominal.Value)
					{
						_outNozND.CalculationValue = _outNozSchObj.GetNomDiameter(_outNozID.Value);
						_outNozID.FixedValue = _outNozSchObj.GetIntDiameter(_outNozND.Value);
					}

					if (!_outNozID.IsUnknown)
					{
						_outNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_outNozID.Value, globals.fswNozzleType.ntOutlet);
					}
				}
			}
			else if (Sender == _outNozID)
			{
				_outNozSpecVelocity.CalculationValue = Constants.Defines.UNKNOWN;
				_outNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;
				if (CalcFlows())
				{
					_outNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_outNozID.Value, globals.fswNozzleType.ntOutlet);
				}
			}
		}


		/// <summary>
		/// Applies a change to a nozzle's "use nominal" flag. With a specified velocity the nozzle
		/// is simply resized. Otherwise, turning nominal on picks the nominal size for the current
		/// ID, and turning it off makes the ID a specified value. Inlet and outlet are handled
		/// alike.
		/// </summary>
		public void UpdateUseSchedule(boolvalue Sender)
		{
			if (Sender == _inUseNominal)
			{
				if (_inUseNominal.Value)
				{
					_inNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;

					if (_inNozSpecVelocity.Status == globals.StatusEnum.dnsSpecified)
					{
						UpdateNozzle(_inNozSpecVelocity);
					}
					else
					{
						// ValidateString receives the nominal size that matches the current ID;
						// the ID itself is not changed here.
						_inNozND.ValidateString(_inNozSchObj.GetNomDiameter(_inNozID.Value), false);
					}
				}
				else
				{
					if (_inNozSpecVelocity.Status == globals.StatusEnum.dnsSpecified)
					{
						UpdateNozzle(_inNozSpecVelocity);

					}
					else
					{
						// The ID becomes a user value: the current nominal size's internal
						// diameter, or the fallback 0.154 when no size is set. The nominal size is
						// then cleared, and UpdateNozzle recomputes the velocity.
						if (_inNozND.Value == "<Not Set>")
						{
							_inNozID.SpecifiedValue = 0.154;
						}
						else
						{
							_inNozID.SpecifiedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);
							_inNozND.CalculationValue = "<Not Set>";
						}

						UpdateNozzle(_inNozID);
					}
				}
			}
			else
			{
				if (_outUseNominal.Value)
				{
					_outNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;

					if (_outNozSpecVelocity.Status == globals.StatusEnum.dnsSpecified)
					{
						UpdateNozzle(_outNozSpecVelocity);
					}
					else
					{
						_outNozND.ValidateString(_outNozSchObj.GetNomDiameter(_outNozID.Value), false);
					}
				}
				else
				{
					if (_outNozSpecVelocity.Status == globals.StatusEnum.dnsSpecified)
					{
						UpdateNozzle(_outNozSpecVelocity);

					}
					else
					{
						if (_outNozND.Value == "<Not Set>")
						{
							_outNozID.SpecifiedValue = 0.154;
						}
						else
						{
							_outNozID.SpecifiedValue = _outNozSchObj.GetIntDiameter(_outNozND.Value);
							_outNozND.CalculationValue = "<Not Set>";
						}

						UpdateNozzle(_outNozID);
					}
				}
			}
		}

		/// <summary>
		/// Handles nominal-size and schedule changes. A new nominal size fixes the ID from the
		/// schedule when nominal sizing is on. A new schedule reloads the schedule object, falling
		/// back to "STD" when the lookup returns null, and rebuilds the size list. With nominal
		/// sizing on, the nozzle is then rematched or resized.
		/// </summary>
		public void UpdateDiams(stringvalue Sender)
		{
			if (Sender == _inNozND)
			{
				if (_inUseNominal.Value)
				{
					_inNozID.FixedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);
					UpdateNozzle(_inNozID);
				}
			}
			else if (Sender == _outNozND)
			{
				if (_outUseNominal.Value)
				{
					_outNozID.FixedValue = _outNozSchObj.GetIntDiameter(_outNozND.Value);
					UpdateNozzle(_outNozID);
				}
			}
			else if (Sender == _inNozSch)
			{
				_inNozSchObj = fswFlaresim.Schedules.GetSchedule(_inNozSch.Value);
				if (_inNozSchObj == null)
				{
					_inNozSchObj = fswFlaresim.Schedules.GetSchedule("STD");
				}
				_inNozND.ReplaceChoices("<Not Set>|" + _inNozSchObj.DiameterText);

				if (_inUseNominal.Value)
				{
					// Without a velocity spec, the nominal size for the current ID is looked up in
					// the new schedule and the ID is reset to that size's internal diameter. With
					// a spec, the nozzle is resized from the velocity instead.
					if (_inNozSpecVelocity.IsUnknown)
					{
						_inNozND.SpecifiedValue = _inNozSchObj.GetNomDiameter(_inNozID.Value);
						_inNozID.FixedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);
						UpdateNozzle(_inNozID);
					}
					else
					{
						UpdateNozzle(_inNozSpecVelocity);
					}
				}
			}
			else if (Sender == _outNozSch)
			{
				_outNozSchObj = fswFlaresim.Schedules.GetSchedule(_outNozSch.Value);
				if (_outNozSchObj == null)
				{
					_outNozSchObj = fswFlaresim.Schedules.GetSchedule("STD");
				}
				_outNozND.ReplaceChoices("<Not Set>|" + _outNozSchObj.DiameterText);

				if (_outUseNominal.Value)
				{
					if (_outNozSpecVelocity.IsUnknown)
					{
						_outNozND.SpecifiedValue = _outNozSchObj.GetNomDiameter(_outNozID.Value);
						_outNozID.FixedValue = _outNozSchObj.GetIntDiameter(_outNozND.Value);
						UpdateNozzle(_outNozID);
					}
					else
					{
						UpdateNozzle(_outNozSpecVelocity);
					}
				}
			}
		}

		/// <summary>
		/// Keeps exclusive inputs apart. In Sizing, a diameter clears L/D and an L/D clears the
		/// diameter; in Rating, liquid level and rating holdup time clear each other. The cleared
		/// field gets dnsCalcDefault status.
		/// </summary>
		void UpdateCalcVars(dimnumber Sender)
		{

			if (_calcType.Value == "Sizing")
			{
				//clear calculated against specified values
				if (Sender == _diameterSize)
				{
					_LDRatio.Value = Constants.Defines.UNKNOWN;
					_LDRatio.Status = globals.StatusEnum.dnsCalcDefault;
				}
				else if (Sender == _LDRatio)
				{
					_diameterSize.Value = Constants.Defines.UNKNOWN;
					_diameterSize.Status = globals.StatusEnum.dnsCalcDefault;

				}
			}
			else
			{
				if (Sender == _liquidLevel)
				{
					_liqHoldUpTimeRate.Value = Constants.Defines.UNKNOWN;
					_liqHoldUpTimeRate.Status = globals.StatusEnum.dnsCalcDefault;
				}

				if (Sender == _liqHoldUpTimeRate)
				{
					_liquidLevel.Value = Constants.Defines.UNKNOWN;
					_liquidLevel.Status = globals.StatusEnum.dnsCalcDefault;
				}
			}
		}

		/// <summary>
		/// Maps the basis choice onto the composition; any value other than "Mole" or "Mass" leaves
		/// the basis unchanged.
		/// </summary>
		public void UpdateCompBasis(stringvalue Sender)
		{
			if (_compBasis.Value == "Mole")
			{
				_fluidComp.CompositionBasis = globals.fswBasis.bMole;
			}

			if (_compBasis.Value == "Mass")
			{
				_fluidComp.CompositionBasis = globals.fswBasis.bMass;
			}
		}

		/// <summary>
		/// Opens a fresh report window, closing any open one first so that only one is tracked.
		/// </summary>
		public void ShowDrumReport()
		{
			if (_gDrumView != null)
			{
				_gDrumView.Close();
			}

			_gDrumView = new viewDrumReport2(this);
			_gDrumView.Show();
		}

		/// <summary>
		/// Called when the report window closes, so UpdateView stops redrawing it.
		/// </summary>
		public void ClosedDrumReport()
		{
			_gDrumView = null;
		}

		//////////////////////////////////////////////////////////////////////////////////////////////////////////
		//Engineering Functions
		//////////////////////////////////////////////////////////////////////////////////////////////////////////

		double CalcNozzleVelocity(double ID, globals.fswNozzleType NozzleType)
		{

			double flow;

			// Velocity is volume flow over bore area, 4Q/(πD²). An inlet carries gas plus liquid
			// and an outlet carries gas only; inlet flow halves for "Horizontal 2in-1out" and
			// outlet flow for "Horizontal 1in-2out". Example: gas 1.0 plus liquid 0.01 through an
			// ID of 0.3 gives 4.04/0.283 = 14.3.
			if (NozzleType == globals.fswNozzleType.ntInlet)
			{
				flow = _gasFlowVolume.Value + _liqFlowVolume.Value;
				if (_vesselType.Value == "Horizontal 2in-1out")
				{
					flow /= 2;
				}
			}
			else
			{
				flow = _gasFlowVolume.Value;
				if (_vesselType.Value == "Horizontal 1in-2out")
				{
					flow /= 2;
				}
			}

			return flow * 4.0 / (ID * ID * System.Math.PI);
		}

		/// <summary>
		/// Inverse of CalcNozzleVelocity, D = sqrt(4Q/(πv)), using the same choice of flow.
		/// Example: a flow of 1.0 at a velocity of 20 gives sqrt(4/62.83) = 0.252. On a "Horizontal
		/// 2in-1out" inlet the flow halves to 0.5 and the ID becomes 0.178.
		/// </summary>
		double CalcNozzleID(double Velocity, globals.fswNozzleType NozzleType)
		{
			double flow;
			if (NozzleType == globals.fswNozzleType.ntInlet)
			{
				flow = _gasFlowVolume.Value + _liqFlowVolume.Value;
				if (_vesselType.Value == "Horizontal 2in-1out")
				{
					flow /= 2;
				}
			}
			else
			{
				flow = _gasFlowVolume.Value;
				if (_vesselType.Value == "Horizontal 1in-2out")
				{
					flow /= 2;
				}
			}

			return System.Math.Sqrt(flow * 4.0 / (Velocity * System.Math.PI));
		}

		/// <summary>
		/// Derives the missing member of each flow pair from its specified member and a density,
		/// and returns true only when all three pairs and both densities are known. A failed pair
		/// does not stop the others from being computed. Example: a specified gas mass flow of 2.0
		/// with a gas density of 4.0 gives a calculated gas volume flow of 0.5.
		/// </summary>
		bool CalcFlows()
		{
			try
			{
				bool isok = true;

				//gas flows
				if (_gasDensity.IsUnknown || (_gasFlowVolume.IsUnknown && _gasFlowMass.IsUnknown))
				{
					isok = false;
				}
				else
				{
					// Only a specified member drives; when neither member of a pair is specified,
					// both keep their current values.
					if (_gasFlowMass.Status == globals.StatusEnum.dnsSpecified)
					{
						_gasFlowVolume.CalculationValue = _gasFlowMass.Value / _gasDensity.Value;
					}
					else if (_gasFlowVolume.Status == globals.StatusEnum.dnsSpecified)
					{
						_gasFlowMass.CalculationValue = _gasFlowVolume.Value * _gasDensity.Value;
					}
				}

				//liquid flows
				if (_liqDensity.IsUnknown || (_liqFlowVolume.IsUnknown && _liqFlowMass.IsUnknown))
				{
					isok = false;
				}
				else
				{
					if (_liqFlowMass.Status == globals.StatusEnum.dnsSpecified)
					{
						_liqFlowVolume.CalculationValue = _liqFlowMass.Value / _liqDensity.Value;
					}
					else if (_liqFlowVolume.Status == globals.StatusEnum.dnsSpecified)
					{
						_liqFlowMass.CalculationValue = _liqFlowVolume.Value * _liqDensity.Value;
					}
				}

				//pumpout flows
				if (_liqDensity.IsUnknown || (_pumpOutFlowVolume.IsUnknown && _pumpOutFlowMass.IsUnknown))
				{
					isok = false;
				}
				else
				{
					// Pump-out mass also drives at dnsFixDefault status, which lets its 0.0
					// default produce a pump-out volume of 0.
					if (_pumpOutFlowMass.Status == globals.StatusEnum.dnsSpecified || _pumpOutFlowMass.Status == globals.StatusEnum.dnsFixDefault)
					{
						_pumpOutFlowVolume.CalculationValue = _pumpOutFlowMass.Value / _liqDensity.Value;
					}
					else if (_pumpOutFlowVolume.Status == globals.StatusEnum.dnsSpecified)
					{
						_pumpOutFlowMass.CalculationValue = _pumpOutFlowVolume.Value * _liqDensity.Value;
					}
				}

				return isok;
			}
			catch (Exception ex)
			{
				throw new fsexFlaresimException("Unexpected exception calculating KODrum flows", ex);
			}
		}

		/// <summary>
		/// Brings both nozzles up to date with the current flows. A specified velocity sizes the
		/// nozzle, optionally snapping it to a nominal size. Otherwise the actual velocity is
		/// computed from the current ID, which IsReady requires to be known before a run.
		/// </summary>
		private void CalcNozzles()
		{
			try
			{
				if (_inNozSpecVelocity.Status == globals.StatusEnum.dnsSpecified)
				{
					_inNozID.CalculationValue = CalcNozzleID(_inNozSpecVelocity.Value, globals.fswNozzleType.ntInlet);
					if (_inUseNominal.Value)
					{
						_inNozND.CalculationValue = _inNozSchObj.GetNomDiameter(_inNozID.Value);

						double id = _inNozSchObj.GetIntDiameter(_inNozND.Value);
						// When the picked nominal size has no internal diameter, the size is reset
						// to "<Not Set>" and the computed ID is kept.
						if (generics.IsUnknown(id))
						{
							_inNozND.CalculationValue = "<Not Set>";
						}
						else
						{
							_inNozID.FixedValue = id;
						}

					}

					if (!_inNozID.IsUnknown)
					{
						_inNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_inNozID.Value, globals.fswNozzleType.ntInlet);
					}
				}
				else
				{
					_inNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_inNozID.Value, globals.fswNozzleType.ntInlet);
				}

				if (_outNozSpecVelocity.Status == globals.StatusEnum.dnsSpecified)
				{
					_outNozID.CalculationValue = CalcNozzleID(_outNozSpecVelocity.Value, globals.fswNozzleType.ntOutlet);
					if (_outUseNominal.Value)
					{
						_outNozND.CalculationValue = _outNozSchObj.GetNomDiameter(_outNozID.Value);

						double id = _outNozSchObj.GetIntDiameter(_outNozND.Value);
						if (generics.IsUnknown(id))
						{
							_outNozND.CalculationValue = "<Not Set>";
						}
						else
						{
							_outNozID.FixedValue = id;
						}
					}

					if (!_outNozID.IsUnknown)
					{
						_outNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_outNozID.Value, globals.fswNozzleType.ntOutlet);
					}
				}
				else
				{
					_outNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_outNozID.Value, globals.fswNozzleType.ntOutlet);
				}
			}
			catch (Exception ex)
			{
				throw new fsexFlaresimException("Unexpected exception calculating Nozzle diameters", ex);
			}
		}

		/// <summary>
		/// Returns the maximum gas velocity before liquid re-entrainment, from BaseVessel's
		/// correlation. It returns UNKNOWN when liquid density, liquid viscosity, surface tension
		/// or gas density is missing, and in non-local runs that case also adds a warning to the
		/// case.
		/// </summary>
		private double CalculateReentrainVelocity(bool Local)
		{
			if (_liqDensity.IsUnknown || _liquidViscosity.IsUnknown || _surfaceTension.IsUnknown || _gasDensity.IsUnknown)
			{
				if (Local)
				{
					new fsexFlaresimException("Unable to calculate re-entrainment velocity due to missing properties");
				}
				else
				{
					GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("KODrum {0}: Unable to calculate re-entrainment velocity due to missing properties", Name)));
				}
				return Constants.Defines.UNKNOWN;
			}
			else
			{
				// Liquid viscosity goes to the correlation in cP; the other values go in their
				// internal units.
				return BaseVessel.CalculateMaxGasVelocity(
					_liqDensity.Value,
					_liquidViscosity.GetValueWithUnits("cP"),
					_surfaceTension.Value,
					_gasDensity.Value
					);
			}
		}

		/// <summary>
		/// Loads a vessel object with this drum's geometry, fluid data and loads before DoSizing or
		/// DoRating. Head shape and settling method select strategy objects, a known liquid level
		/// below the initial level is refused, and Sizing or Rating decides which diameter and
		/// holdup time are passed. fsexFlaresimException errors pass out unchanged; others are
		/// wrapped.
		/// </summary>
		private void InitialiseVessel(BaseVessel Vessel)
		{
			try
			{
				switch (_endType.Value)
				{
					case "Ellipsoidal":
						Vessel.HeadsLiquidVolumeCalculator = new EllipHeads();
						break;
					case "Hemispherical":
						Vessel.HeadsLiquidVolumeCalculator = new HemiHeads();
						break;
					case "Flat":
						Vessel.HeadsLiquidVolumeCalculator = new FlatHeads();
						break;
					default:
						// Values outside the fixed choice lists throw, so a file holding any other
						// head type fails here.
						throw new fsexFlaresimException("Unrecognised head type");

				}

				switch (_settlingVelocityMethod.Value)
				{
					case "API":
						Vessel.SettlingVelocityCalculator = new APISettlingVelocity();
						break;
					case "GPSA":
						Vessel.SettlingVelocityCalculator = new GPSASettlingVelocity();
						break;
					default:
						throw new fsexFlaresimException("Unrecognised settling velocity method");
				}

				// Example: an initial level of 25 with a rating level of 20 throws. An unknown
				// rating level skips this check.
				if (_liquidLevel.IsUnknown == false && _liquidLevel.Value < _initialLiquidLevel.Value)
				{
					throw new fsexFlaresimException(string.Format("KODrum {0}:Liquid level can not be less than initial liquid level", Name));
				}

				Vessel.DropletSize = _dropletDiameter.Value;
				Vessel.GasDensity = _gasDensity.Value;
				// Gas viscosity is passed in cP, matching the re-entrainment call.
				Vessel.GasViscosity = _gasViscosity.GetValueWithUnits("cP");
				Vessel.LiquidDensity = _liqDensity.Value;
				Vessel.GasMassFlowRate = _gasFlowMass.Value;
				Vessel.LiquidMassFlowRate = _liqFlowMass.Value;
				// The pump-out load is zero unless pump-out is included.
				Vessel.PumpOutMassFlowRate = _incPumpOut.Value ? _pumpOutFlowMass.Value : 0;
				Vessel.LiquidHoldUpTime = _calcType.Value == "Sizing" ? _liqHoldUpTimeSize.Value : _liqHoldUpTimeRate.Value;
				Vessel.LiquidLevel = _liquidLevel.CalculationValue;
				Vessel.InitialLiquidLevel = _initialLiquidLevel.CalculationValue;
				Vessel.MaximumAllowedLiquidLevel = _maxAllowedLiquidLevel.CalculationValue;
				// Nozzle velocity limits go in as UNKNOWN; ExtractResults copies the vessel's
				// values back as the calculated nozzle velocities.
				Vessel.MaxInletNozzleVelocity = Constants.Defines.UNKNOWN;
				Vessel.InletNozzleDiameter = _inNozID.Value;
				Vessel.MaxOutletNozzleVelocity = Constants.Defines.UNKNOWN;
				Vessel.OutletNozzleDiameter = _outNozID.Value;
				Vessel.VesselLength = _length.Value;
				Vessel.VesselDiameter = _calcType.Value == "Sizing" ? _diameterSize.Value : _diameterRate.Value;
				Vessel.LoverD = _LDRatio.Value;

			}
			catch (fsexFlaresimException)
			{
				// fsexFlaresimException errors, such as the level check above, pass through
				// unwrapped so their drum-specific text reaches the user.
				throw;
			}
			catch (Exception ex)
			{
				throw new fsexFlaresimException("Unexpected exception initialising vessel", ex);
			}
		}

		/// <summary>
		/// Copies the solved vessel's outputs into the result fields, then derives heights, maximum
		/// liquid volume, residence times and re-entrainment velocity from them. A vertical drum
		/// whose maximum level reaches the inlet zone throws after these results have been written.
		/// </summary>
		private void ExtractResults(BaseVessel Vessel, bool Local)
		{
			try
			{
				_inNozCalcVelocity.CalculationValue = Vessel.MaxInletNozzleVelocity;
				_outNozCalcVelocity.CalculationValue = Vessel.MaxOutletNozzleVelocity;
				_vesselVolume.CalculationValue = Vessel.VesselVolume;
				_calcLengthTanTan.CalculationValue = Vessel.VesselLengthTanTan;

				_gasActFlowPath.CalculationValue = Vessel.GasFlowPath;

				_slopLiquidVolume.CalculationValue = Vessel.SlopDrainLiquidVolume;
				_holdupLiquidVolume.CalculationValue = Vessel.HoldUpLiquidVolume;
				_pumpOutLiquidVolume.CalculationValue = Vessel.PumpOutLiquidVolume;
				_totalLiquidVolume.CalculationValue = Vessel.TotalLiquidVolume;

				_calcHoldupTime.CalculationValue = Vessel.LiquidHoldUpTime;

				_calcLiquidLevel.CalculationValue = Vessel.LiquidLevel;

				_totalXSectionArea.CalculationValue = Vessel.TotalCrossSecArea;
				_liqXSectionArea.CalculationValue = Vessel.LiquidCrossSecArea;
				_gasXSectionArea.CalculationValue = Vessel.GasCrossSecArea;

				_gasSuperficialVelocity.CalculationValue = Vessel.GasSuperficialVelocity;
				_dropletSettlingHeight.CalculationValue = Vessel.DropletSettlingHeight;
				_dropletSettlingVelocity.CalculationValue = Vessel.SettlingVelocity;
				_dropletSettlingTime.CalculationValue = Vessel.DropletSettlingTime;

				_gasMinFlowPath.CalculationValue = Vessel.MinimumGasFlowPath;

				_calcLDRatio.CalculationValue = Vessel.LoverD;
				_calcDiameter.CalculationValue = Vessel.VesselDiameter;


				_calcDropDiameter.CalculationValue = Vessel.SufficientCapacity ? Vessel.DropletSize : Constants.Defines.UNKNOWN;
				_calcDropDiameter.CalculationValue = Vessel.LiquidLevel < 1.0 && Vessel.LiquidLevel != Constants.Defines.UNKNOWN ? Vessel.DropletSize : Constants.Defines.UNKNOWN;
				_sufficientCapacity.CalculationValue = Vessel.SufficientCapacity ? "Yes" : "No";

				// Heights scale the tan-tan length for a vertical drum and the diameter otherwise.
				// Example: a horizontal diameter of 2.0 with a maximum level of 0.75 gives a
				// height of 1.5.
				_calcMaxLiquidHeight.CalculationValue = _vesselType.Value == "Vertical" ? _calcLengthTanTan.Value * _maxAllowedLiquidLevel.CalculationValue : _calcDiameter.Value * _maxAllowedLiquidLevel.CalculationValue;
				_calcLiquidHeight.CalculationValue = _vesselType.Value == "Vertical" ? _calcLengthTanTan.Value * _calcLiquidLevel.CalculationValue : _calcDiameter.Value * _calcLiquidLevel.CalculationValue;
				_calcSlopLiquidHeight.CalculationValue = _vesselType.Value == "Vertical" ? _calcLengthTanTan.Value * _initialLiquidLevel.CalculationValue : _calcDiameter.Value * _initialLiquidLevel.CalculationValue;

				Vessel.CalculateLiquidVolume(_calcSlopLiquidHeight.Value);
				_calcMaxLiquidVolume.CalculationValue = Vessel.CalculateLiquidVolume(_calcMaxLiquidHeight.Value);

				// Net liquid inflow, less pump-out when it is included. Example: liquid 0.01 minus
				// pump-out 0.002 is 0.008. A maximum-level volume of 10 above a slop volume of 2
				// then gives a residence time of 8/0.008 = 1000, and the additional holdup time is
				// that minus the vessel's holdup time.
				double vliq = _liqFlowVolume.Value - (_incPumpOut.Value ? _pumpOutFlowVolume.Value : 0);
				_maxLevelResidenceTime.CalculationValue = (Vessel.CalculateLiquidVolume(_calcMaxLiquidHeight.Value) - Vessel.CalculateLiquidVolume(_calcSlopLiquidHeight.Value)) / vliq;
				_additionalHoldupTime.CalculationValue = _maxLevelResidenceTime.Value - _calcHoldupTime.Value;

				// Re-entrainment velocity is computed for the horizontal types and left UNKNOWN
				// for vertical drums.
				_reentrainVelocity.CalculationValue = _vesselType.Value != "Vertical" ? CalculateReentrainVelocity(Local) : Constants.Defines.UNKNOWN;

				if (_vesselType.Value == "Vertical")
				{
					// Example: a tan-tan length of 6 and an inlet ID of 0.4 put the bottom of the
					// inlet at 5.4. A maximum level of 0.75 gives 4.5 and passes, while 0.95 gives
					// 5.7 and throws.
					double botInlet = _calcLengthTanTan.Value - 1.5 * _inNozID.Value;         //function of L not D
					if (_calcLengthTanTan.Value * _maxAllowedLiquidLevel.CalculationValue > botInlet)
					{
						throw new fsexFlaresimException(string.Format("KODrum {0}:Maximum allowed liquid level greater than bottom of inlet nozzle", Name));

					}
				}
			}
			catch (fsexFlaresimException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new fsexFlaresimException("Unexpected error extracting vessel results", ex);
			}
		}

		/////////////////////////////////////////////////////////////////////////////////////////////////////////////
		//Calculation stuff
		/////////////////////////////////////////////////////////////////////////////////////////////////////////////

		public void XmlRead(XElement El)
		{
			// Restores a drum from its KODrum element. The Flows, Properties, Details, Nozzles and
			// Results elements must exist, or a file exception names the missing section;
			// Composition, Thermo and Report are optional. Results count as valid when the tan-tan
			// length was read as known.
			try
			{
				_name = (string)El.Attribute("Name");
				_isactive.XmlRead(El, "Active", true, true);


				XElement flowsEl = El.Element("Flows");
				if (flowsEl != null)
				{
					_gasFlowMass.XmlRead(flowsEl, "GasFlowMass", true);
					_gasFlowVolume.XmlRead(flowsEl, "GasFlowVolume", true);
					_liqFlowMass.XmlRead(flowsEl, "LiquidFlowMass", true);
					_liqFlowVolume.XmlRead(flowsEl, "LiquidFlowVolume", true);
					_pumpOutFlowMass.XmlRead(flowsEl, "PumpOutFlowMass", true);
					_pumpOutFlowVolume.XmlRead(flowsEl, "PumpOutFlowVolume", true);
					_incPumpOut.XmlRead(flowsEl, "IncludePumpOut", true, true);
				}
				else
				{
					throw new fsexFileException("Error reading KO Drum Flows");
				}

				//properties
				XElement propEl = El.Element("Properties");
				if (propEl != null)
				{
					// An empty property option triggers a read of the raw element, and one legacy
					// value is renamed to its current method name.
					_propMethod.XmlRead(propEl, "PropertyOption", true);

					//for backwards compatibility with old (pre-2016) versions of Flaresim
					if (_propMethod.Value == "")
					{
						XElement propMethod = propEl.Element("PropertyOption");

						//'VMG' most common old version 
						if (propMethod?.Value == "VMG")
						{
							_propMethod.Value = "Symmetry Fluids Engine";
						}
					}

					_gasDensity.XmlRead(propEl, "GasDensity", true);
					_gasViscosity.XmlRead(propEl, "GasViscosity", true);
					_liqDensity.XmlRead(propEl, "LiquidDensity", true);
					_fluidPressure.XmlRead(propEl, "FluidPressure", true);
					_fluidTemperature.XmlRead(propEl, "FluidTemperature", true);
					_vapourFraction.XmlRead(propEl, "VapourFraction", false);

					// Files before version 6 store the flash method here; RecallFixUp passes it
					// on.
					if (GetCase().FileVersionRead < 6)
					{
						_flashMethod.XmlRead(propEl, "FlashMethod", true);
					}

					_liquidViscosity.XmlRead(propEl, "LiquidViscosity", true);
					_surfaceTension.XmlRead(propEl, "SurfaceTension", true);
				}
				else
				{
					throw new fsexFileException("Error reading KO Drum Properties");
				}

				//composition
				XElement compEl = El.Element("Composition");
				if (compEl != null)
				{
					// The element's presence is what marks the drum as having a composition.
					_hasComp = true;
					_fluidComp.XmlRead(compEl, false);
				}

				//thermo opt
				XElement thermoopt;
				// Thermo settings exist from version 6 on and are loaded only for flashed methods;
				// older files get their thermo object in RecallFixUp.
				if (GetCase().FileVersionRead >= 6)
				{
					thermoopt = El.Element("Thermo");
					if (thermoopt != null && _propMethod.Value != "User Specified")
					{
						_thermoObj = fswFlaresim.CreateThermoObjectDrum(this, _propMethod.Value);
						_thermoObj.XmlRead(thermoopt);
					}
				}

				//details
				XElement detailsEl = El.Element("Details");
				if (detailsEl != null)
				{
					_calcType.XmlRead(detailsEl, "CalculationType", true);
					_vesselType.XmlRead(detailsEl, "VesselType", true, false);      //missing value reset at end of xmlread
					_settlingVelocityMethod.XmlRead(detailsEl, "SettlingVelocityMethod", true);
					_endType.XmlRead(detailsEl, "EndType", true);
					_length.XmlRead(detailsEl, "Length", true);
					_diameterSize.XmlRead(detailsEl, "DiameterSize", true);
					_diameterRate.XmlRead(detailsEl, "DiameterRate", true);
					_initialLiquidLevel.XmlRead(detailsEl, "InitialLiquidLevel", true);
					_maxAllowedLiquidLevel.XmlRead(detailsEl, "MaxAllowedLiquidLevel", true);
					_LDRatio.XmlRead(detailsEl, "LOverD", true);
					_liquidLevel.XmlRead(detailsEl, "LiquidLevel", true);
					_dropletDiameter.XmlRead(detailsEl, "DropletDiameter", true);
					_liqHoldUpTimeSize.XmlRead(detailsEl, "LiquidHoldupTimeSize", true);
					_liqHoldUpTimeRate.XmlRead(detailsEl, "LiquidHoldupTimeRate", true);
					_liquidVolume.XmlRead(detailsEl, "LiquidVolume", true);
				}
				else
				{
					throw new fsexFileException("Error reading KO Drum Details");
				}

				XElement nozzleEl = El.Element("Nozzles");
				if (nozzleEl != null)
				{
					_inUseNominal.XmlRead(nozzleEl, "InletNozzleUseNominal", true, true);
					_inNozSpecVelocity.XmlRead(nozzleEl, "InletNozzleSpecVelocity", true);
					_inNozCalcVelocity.XmlRead(nozzleEl, "InletNozzleCalcVelocity", true);
					_inNozSch.XmlRead(nozzleEl, "InletNozzleSchedule", true);
					_inNozID.XmlRead(nozzleEl, "InletNozzleIntDiameter", true);
					_inNozND.XmlRead(nozzleEl, "InletNozzleNomDiameter", true);

					_outUseNominal.XmlRead(nozzleEl, "OutletNozzleUseNominal", true, true);
					_outNozSpecVelocity.XmlRead(nozzleEl, "OutletNozzleSpecVelocity", true);
					_outNozCalcVelocity.XmlRead(nozzleEl, "OutletNozzleCalcVelocity", true);
					_outNozSch.XmlRead(nozzleEl, "OutletNozzleSchedule", true);
					_outNozID.XmlRead(nozzleEl, "OutletNozzleIntDiameter", true);
					_outNozND.XmlRead(nozzleEl, "OutletNozzleNomDiameter", true);
				}
				else
				{
					throw new fsexFileException("Error reading KO Drum Nozzle Data");
				}

				XElement resultsEL = El.Element("Results");
				if (resultsEL != null)
				{
					_calcDiameter.XmlRead(resultsEL, "CalcDiameter", false);
					_calcLengthTanTan.XmlRead(resultsEL, "LengthTanTan", false);
					_vesselVolume.XmlRead(resultsEL, "VesselVolume", false);
					_calcLDRatio.XmlRead(resultsEL, "CalcLDRatio", false);
					_calcDropDiameter.XmlRead(resultsEL, "CalcDropletDiameter", false);
					_calcLiquidLevel.XmlRead(resultsEL, "CalcLiquidLevel", false);
					_calcHoldupTime.XmlRead(resultsEL, "CalcHoldupTime", false);

					_slopLiquidVolume.XmlRead(resultsEL, "SlopLiquidVolume", false);
					_holdupLiquidVolume.XmlRead(resultsEL, "HoldupLiquidVolume", false);
					_pumpOutLiquidVolume.XmlRead(resultsEL, "PumpOutLiquidVolume", false);
					_totalLiquidVolume.XmlRead(resultsEL, "TotalLiquidVolume", false);

					_additionalHoldupTime.XmlRead(resultsEL, "AddHoldupTime", false);

					_totalXSectionArea.XmlRead(resultsEL, "TotalXSectionArea", false);
					_gasXSectionArea.XmlRead(resultsEL, "GasXSectionArea", false);
					_liqXSectionArea.XmlRead(resultsEL, "LiquidXSectionArea", false);

					_gasActFlowPath.XmlRead(resultsEL, "GasActualFlowPath", false);
					_gasSuperficialVelocity.XmlRead(resultsEL, "GasSuperficialVelocity", false);
					_dropletSettlingHeight.XmlRead(resultsEL, "DropletSettlingHeight", false);
					_dropletSettlingVelocity.XmlRead(resultsEL, "DropletSettlingVelocity", false);
					_dropletSettlingTime.XmlRead(resultsEL, "DropletSettlingTime", false);
					_gasMinFlowPath.XmlRead(resultsEL, "GasMinFlowPath", false);
					_sufficientCapacity.XmlRead(resultsEL, "SufficientCapacity", false);

					_calcMaxLiquidHeight.XmlRead(resultsEL, "MaxLiquidHeight", false);
					_calcLiquidHeight.XmlRead(resultsEL, "LiquidHeight", false);
					_calcSlopLiquidHeight.XmlRead(resultsEL, "SlopLiquidHeight", false);

					_calcMaxLiquidVolume.XmlRead(resultsEL, "MaxLiquidVolume", false);
					_maxLevelResidenceTime.XmlRead(resultsEL, "MaxLevelResidenceTime", false);

					_reentrainVelocity.XmlRead(resultsEL, "ReentrainVelocity", false);
					El.Add(resultsEL);
				}

				else
				{
					throw new fsexFileException("Error reading KO Drum Results");
				}

				//KO Drum Report------------------------------------
				XElement drumReportEl = El.Element("Report");
				if (drumReportEl != null)
				{
					// The Description child must exist whenever Report does. XML loading turns
					// stored line breaks into "\n", which is changed to "\r\n" here.
					string desc = drumReportEl.Element("Description").Value;
					_desc = desc.Replace("\n", "\r\n");

					_layoutFile.XmlRead(drumReportEl, "LayoutFile", true);
					_layoutOpt.XmlRead(drumReportEl);
				}

				// No separate validity flag is stored, so a known tan-tan length stands for a
				// completed run.
				_resultsok = _calcLengthTanTan.IsUnknown ? false : true;

			}
			catch (fsexFlaresimException ex)
			{
				// fsexFlaresimException errors are rethrown; any other failure becomes a file
				// exception.
				throw ex;
			}
			catch (Exception ex)
			{
				throw new fsexFileException("Unknown error reading KO Drum", ex);
			}
		}

		/// <summary>
		/// Upgrades values that older files store differently. Pre-version-6 drums using one legacy
		/// method get a thermo object here, which receives the flash method read earlier. Vessel
		/// type names written with "+" are renamed to the "-" form, and the composition basis
		/// choice is reset from the composition.
		/// </summary>
		public void RecallFixUp()
		{
			if (GetCase().FileVersionRead < 6)
			{
				if (_propMethod.Value == "REFPROP")
				{
					_thermoObj = fswFlaresim.CreateThermoObjectDrum(this, "REFPROP");
					((thermoRefprop)_thermoObj).FlashMethod.Value = _flashMethod.Value;
				}
			}

			if (_vesselType.Value == "Horizontal 1in+2out")
			{
				_vesselType.Value = "Horizontal 1in-2out";
			}

			if (_vesselType.Value == "Horizontal 2in+1out")
			{
				_vesselType.Value = "Horizontal 2in-1out";
			}

			//make sure comp basis is updated
			_compBasis.Value = _fluidComp.CompositionBasisString;
		}

		/// <summary>
		/// Appends this drum as a KODrum element with Flows, Properties, optional Composition,
		/// Thermo, Details, Nozzles, Results and Report children, using the same names XmlRead
		/// expects.
		/// </summary>
		public void XmlSave(XElement caseEl)
		{
			try
			{
				XElement drumEl = new XElement("KODrum",
						new XAttribute("Name", _name));

				_isactive.XmlSave(drumEl, "Active");

				XElement flowsEl = new XElement("Flows");
				if (flowsEl != null)
				{
					_gasFlowMass.XmlSave(flowsEl, "GasFlowMass");
					_gasFlowVolume.XmlSave(flowsEl, "GasFlowVolume");
					_liqFlowMass.XmlSave(flowsEl, "LiquidFlowMass");
					_liqFlowVolume.XmlSave(flowsEl, "LiquidFlowVolume");
					_pumpOutFlowMass.XmlSave(flowsEl, "PumpOutFlowMass");
					_pumpOutFlowVolume.XmlSave(flowsEl, "PumpOutFlowVolume");
					_incPumpOut.XmlSave(flowsEl, "IncludePumpOut");
					drumEl.Add(flowsEl);
				}
				else
				{
					throw new fsexFileException("Error saving KO Drum Flows");
				}

				//propeties
				XElement propEl = new XElement("Properties");
				if (propEl != null)
				{
					_propMethod.XmlSave(propEl, "PropertyOption");

					_gasDensity.XmlSave(propEl, "GasDensity");
					_gasViscosity.XmlSave(propEl, "GasViscosity");
					_liqDensity.XmlSave(propEl, "LiquidDensity");
					_fluidPressure.XmlSave(propEl, "FluidPressure");
					_fluidTemperature.XmlSave(propEl, "FluidTemperature");
					_vapourFraction.XmlSave(propEl, "VapourFraction");
					_liquidViscosity.XmlSave(propEl, "LiquidViscosity");
					_surfaceTension.XmlSave(propEl, "SurfaceTension");
					drumEl.Add(propEl);
				}
				else
				{
					throw new fsexFileException("Error saving KO Drum Properties");
				}

				//composition
				if (_hasComp)
				{
					// Written only when _hasComp is set, matching XmlRead, which sets _hasComp
					// from the element's presence.
					XElement compEl = new XElement("Composition");
					_fluidComp.XmlSave(compEl);
					drumEl.Add(compEl);
				}

				//thermo opt
				XElement thermoopt = new XElement("Thermo", new XAttribute("Method", _propMethod.Value));
				// The Thermo element is written for every drum, carrying the method name; its
				// settings are added only when a thermo object exists.
				if (_thermoObj != null)
				{
					_thermoObj.XmlSave(thermoopt);
				}
				drumEl.Add(thermoopt);

				XElement detailsEl = new XElement("Details");
				if (detailsEl != null)
				{
					_calcType.XmlSave(detailsEl, "CalculationType");
					_vesselType.XmlSave(detailsEl, "VesselType");
					_settlingVelocityMethod.XmlSave(detailsEl, "SettlingVelocityMethod");
					_endType.XmlSave(detailsEl, "EndType");
					_length.XmlSave(detailsEl, "Length");
					_diameterSize.XmlSave(detailsEl, "DiameterSize");
					_diameterRate.XmlSave(detailsEl, "DiameterRate");
					_initialLiquidLevel.XmlSave(detailsEl, "InitialLiquidLevel");
					_maxAllowedLiquidLevel.XmlSave(detailsEl, "MaxAllowedLiquidLevel");
					_LDRatio.XmlSave(detailsEl, "LOverD");
					_liquidLevel.XmlSave(detailsEl, "LiquidLevel");
					_dropletDiameter.XmlSave(detailsEl, "DropletDiameter");
					_liqHoldUpTimeSize.XmlSave(detailsEl, "LiquidHoldupTimeSize");
					_liqHoldUpTimeRate.XmlSave(detailsEl, "LiquidHoldupTimeRate");
					_liquidVolume.XmlSave(detailsEl, "LiquidVolume");
					drumEl.Add(detailsEl);
				}
				else
				{
					throw new fsexFileException("Error saving KO Drum Details");
				}

				XElement nozzlesEl = new XElement("Nozzles");
				if (nozzlesEl != null)
				{
					_inUseNominal.XmlSave(nozzlesEl, "InletNozzleUseNominal");
					_inNozSpecVelocity.XmlSave(nozzlesEl, "InletNozzleSpecVelocity");
					_inNozCalcVelocity.XmlSave(nozzlesEl, "InletNozzleCalcVelocity");
					_inNozSch.XmlSave(nozzlesEl, "InletNozzleSchedule");
					_inNozID.XmlSave(nozzlesEl, "InletNozzleIntDiameter");
					_inNozND.XmlSave(nozzlesEl, "InletNozzleNomDiameter");

					_outUseNominal.XmlSave(nozzlesEl, "OutletNozzleUseNominal");
					_outNozSpecVelocity.XmlSave(nozzlesEl, "OutletNozzleSpecVelocity");
					_outNozCalcVelocity.XmlSave(nozzlesEl, "OutletNozzleCalcVelocity");
					_outNozSch.XmlSave(nozzlesEl, "OutletNozzleSchedule");
					_outNozID.XmlSave(nozzlesEl, "OutletNozzleIntDiameter");
					_outNozND.XmlSave(nozzlesEl, "OutletNozzleNomDiameter");

					drumEl.Add(nozzlesEl);
				}
				else
				{
					throw new fsexFileException("Error saving KO Drum Nozzle Data");
				}

				XElement resultsEL = new XElement("Results");
				if (resultsEL != null)
				{
					_calcDiameter.XmlSave(resultsEL, "CalcDiameter");
					_calcLengthTanTan.XmlSave(resultsEL, "LengthTanTan");
					_vesselVolume.XmlSave(resultsEL, "VesselVolume");
					_calcLDRatio.XmlSave(resultsEL, "CalcLDRatio");
					_calcDropDiameter.XmlSave(resultsEL, "CalcDropletDiameter");
					_calcLiquidLevel.XmlSave(resultsEL, "CalcLiquidLevel");
					_calcHoldupTime.XmlSave(resultsEL, "CalcHoldupTime");

					_slopLiquidVolume.XmlSave(resultsEL, "SlopLiquidVolume");
					_holdupLiquidVolume.XmlSave(resultsEL, "HoldupLiquidVolume");
					_pumpOutLiquidVolume.XmlSave(resultsEL, "PumpOutLiquidVolume");
					_totalLiquidVolume.XmlSave(resultsEL, "TotalLiquidVolume");

					_additionalHoldupTime.XmlSave(resultsEL, "AddHoldupTime");

					_totalXSectionArea.XmlSave(resultsEL, "TotalXSectionArea");
					_gasXSectionArea.XmlSave(resultsEL, "GasXSectionArea");
					_liqXSectionArea.XmlSave(resultsEL, "LiquidXSectionArea");

					_gasActFlowPath.XmlSave(resultsEL, "GasActualFlowPath");
					_gasSuperficialVelocity.XmlSave(resultsEL, "GasSuperficialVelocity");
					_dropletSettlingHeight.XmlSave(resultsEL, "DropletSettlingHeight");
					_dropletSettlingVelocity.XmlSave(resultsEL, "DropletSettlingVelocity");
					_dropletSettlingTime.XmlSave(resultsEL, "DropletSettlingTime");
					_gasMinFlowPath.XmlSave(resultsEL, "GasMinFlowPath");
					_sufficientCapacity.XmlSave(resultsEL, "SufficientCapacity");

					_calcMaxLiquidHeight.XmlSave(resultsEL, "MaxLiquidHeight");
					_calcLiquidHeight.XmlSave(resultsEL, "LiquidHeight");
					_calcSlopLiquidHeight.XmlSave(resultsEL, "SlopLiquidHeight");

					_calcMaxLiquidVolume.XmlSave(resultsEL, "MaxLiquidVolume");
					_maxLevelResidenceTime.XmlSave(resultsEL, "MaxLevelResidenceTime");

					_reentrainVelocity.XmlSave(resultsEL, "ReentrainVelocity");
					drumEl.Add(resultsEL);
				}
				else
				{
					throw new fsexFileException("Error saving KO Drum Results");
				}

				XElement reportEl = new XElement("Report",
						   new XElement("Description", _desc));

				_layoutFile.XmlSave(reportEl, "LayoutFile");
				_layoutOpt.XmlSave(reportEl);

				drumEl.Add(reportEl);
				// The drum element joins the case only after every section is built, so a failure
				// leaves caseEl unchanged.
				caseEl.Add(drumEl);
			}
			catch (fsexFlaresimException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new fsexFileException("Unknown error saving KODrum", ex);
			}

		}

		/// <summary>
		/// Lets the thermo object prepare before a run, and throws if it fails to initialise so the
		/// run stops. User-specified drums and drums with no thermo object skip this.
		/// </summary>
		public void PreCalculate()
		{
			if ((_propMethod.Value != "User Specified") && (_thermoObj != null))
			{
				if (!_thermoObj.PreCalculate())
				{
					throw new fsexFlaresimException("Unable to calculate properties, thermo package failed to initialise");
				}
			}
		}

		/// <summary>
		/// Runs one drum calculation. For flashed methods the fluid is flashed at the drum's
		/// pressure and temperature and the properties are stored; missing key properties or a
		/// single-phase result throw when Local, or add a warning and return otherwise. Flows and
		/// nozzles are then re-derived, the vessel for the vessel type is built and sized or rated,
		/// and results are extracted and flagged valid.
		/// </summary>
		public void Calculate(bool Local)
		{
			try
			{
				if (_propMethod.Value != "User Specified")
				{
					double vfrac = Constants.Defines.UNKNOWN;
					double hgas = Constants.Defines.UNKNOWN;
					double hliq = Constants.Defines.UNKNOWN;
					double mugas = Constants.Defines.UNKNOWN;
					double muliq = Constants.Defines.UNKNOWN;
					double st = Constants.Defines.UNKNOWN;
					double P = _fluidPressure.Value;
					double T = _fluidTemperature.Value;

					try
					{
						// Thermo exceptions are swallowed; the outputs then stay UNKNOWN, and the
						// next check decides whether to go on.
						_thermoObj.ExTransportProps(P, T, out vfrac, out hgas, out hliq, out mugas, out muliq, out st);
					}
					catch (fsexThermoException)
					{
						//eat thermo exceptions
					}
					catch (Exception ex)
					{
						throw ex;
					}

					// Vapour fraction, the two densities and gas viscosity are all needed to load
					// the vessel.
					if (generics.IsUnknown(vfrac) || generics.IsUnknown(hgas) || generics.IsUnknown(hliq) || generics.IsUnknown(mugas))
					{
						if (Local)
						{
							throw new fsexFlaresimException("Key properties for drum are unknown, cannot continue");
						}
						else
						{
							GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("KODrum {0} not calculated; key properties are unknown", Name)));
						}
						return;
					}

					// Missing liquid viscosity or surface tension lets the run continue; only the
					// re-entrainment velocity is then lost.
					if (generics.IsUnknown(muliq) || generics.IsUnknown(st))
					{
						if (Local)
						{
							new fsexFlaresimException("Liquid density and/or surface tension unknown, some results not available");
						}
						else
						{
							GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Liquid density and/or surface tension unknown for KODrum {0}; some results not available", Name)));
						}
					}

					_vapourFraction.CalculationValue = vfrac;
					_gasDensity.CalculationValue = hgas;
					_liqDensity.CalculationValue = hliq;
					_gasViscosity.CalculationValue = mugas;
					_liquidViscosity.CalculationValue = muliq;
					_surfaceTension.CalculationValue = st;

					// The phase check runs after the assignments above, so the flashed properties
					// are kept even when the run stops here.
					if (_vapourFraction.Value == 0.0 || _vapourFraction.Value == 1.0)
					{
						if (Local)
						{
							throw new fsexFlaresimException("Flash result is single phase, some properties are unknown");
						}
						else
						{
							GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("KODrum {0} not calculated; flash result is single phase, some properties are unknown", Name)));
						}
						return;
					}
				}

				if (CalcFlows()) //ok to do again as now if specified flow has been calculated flows will exist
				{
					CalcNozzles();

					BaseVessel vessel = null;

					// A vessel type outside these four leaves vessel null, and the run ends with
					// no new results and _resultsok unchanged.
					switch (_vesselType.Value)
					{
						case "Horizontal": vessel = new HorizontalVessel(); break;
						case "Vertical": vessel = new VerticalVessel(); break;
						case "Horizontal 1in-2out": vessel = new HorizontalVessel1inx2out(); break;
						case "Horizontal 2in-1out": vessel = new HorizontalVessel2inx1out(); break;
					}

					if (vessel != null)
					{
						InitialiseVessel(vessel);

						if (_calcType.Value == "Sizing")
						{
							vessel.DoSizing();
						}
						else if (_calcType.Value == "Rating")
						{
							vessel.DoRating();
						}

						ExtractResults(vessel, Local);
						// Set only after ExtractResults finishes, so an exception there does not
						// flag this run's results as valid.
						_resultsok = true;
					}
				}


			}
			catch (fsexFlaresimException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new fsexFlaresimException(string.Format("Unexpected exception calculating KO Drum {0}", Name), ex);
			}
		}

		/// <summary>
		/// Runs this drum alone from its window. The license check comes first, and an unready drum
		/// returns without a run. Otherwise results are cleared, PreCalculate runs for flashed
		/// methods, and Calculate runs with Local true. Views refresh and PostCalculate runs in the
		/// finally block whatever happens.
		/// </summary>
		public void CalculateLocal()
		{
			try
			{
				//check the license here because some case studies (kodrum and relief) don't calc fluid properies
				//raise an exception here if not

				int eout = 0;

				if (eout == 0)
				{
					int version = 11;
					// The license query fills version by reference; the run is refused unless the
					// query succeeds and reports the one expected version.
					bool ok = thermoVMGIface.CheckLicense(ref version, -3, true);
					bool SymLicOK = true;

					if (ok)
					{
						if (version != 14)
						{
							SymLicOK = false;
						}
					}
					else
					{
						SymLicOK = false;
					}

					if (SymLicOK == false)
					{
						throw new fsexFlaresimException(string.Format("A valid Flaresim or Symmetry license is required to run."));
					}
				}


				if (!IsReady())
				{
					return;
				}

				ClearResults(true);
				if (_propMethod.Value != "User Specified")
				{
					PreCalculate();
					Calculate(true);
				}
				else
				{
					Calculate(true);
				}
			}
			catch (Exception)
			{
				// Any exception ends the run here without a message from this method.
				;   //prob already serviced
			}
			finally
			{
				UpdateView(this, globals.fswUpdateViewEnum.uvResults);
				UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
				GetCase().KODrums.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
				PostCalculate();
			}
		}

		/// <summary>
		/// Lets the thermo object finish after a run; drums without one skip this.
		/// </summary>
		public void PostCalculate()
		{
			if (_thermoObj != null)
			{
				_thermoObj.PostCalculate();
			}
		}

		// case study support functions

		public List<csVarWrapper> GetInputVars
		{
			get { return _csInputVars; }
		}

		public List<csVarWrapper> GetInputRangeVars
		{
			get { return _csInputRangeVars; }
		}

		public List<csVarWrapper> GetResultVars
		{
			get { return _csResultVars; }
		}

		public List<csActionOption> GetActionOptions
		{
			get { return _csActionOptions; }
		}

		public string SortOrder
		{
			get { return _sortOrder; }
		}

		/// <summary>
		/// Reorders all three case-study lists together: by index for "ByIndex" and by
		/// csWrapperCompare for "ByAlpha". Any other value sorts by index and records "ByIndex",
		/// and asking for the current order does nothing.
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
						_sortOrder = SortType;
						break;

					case "ByAlpha":
						_csInputVars.Sort(new csWrapperCompare());
						_csInputRangeVars.Sort(new csWrapperCompare());
						_csResultVars.Sort(new csWrapperCompare());
						_sortOrder = SortType;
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
		/// Builds the input, result and rangeable variable lists that case studies use. Each
		/// wrapper pairs a display name with a field of this drum, so case studies work on the live
		/// fields. Both main lists are then sorted with csWrapperCompare, and the rangeable list is
		/// filled from the sorted inputs.
		/// </summary>
		public void InitialiseCaseStudy()
		{

			_csInputVars = new List<csVarWrapper>();
			_csInputRangeVars = new List<csVarWrapper>();
			_csResultVars = new List<csVarWrapper>();


			//input variables
			_csInputVars.Add(new csVarWrapper("Active", _isactive, 39));
			// The number is each wrapper's index. Inputs and results are numbered separately, so
			// 30 is L/D Ratio among inputs but Vapour Fraction among results.
			_csInputVars.Add(new csVarWrapper("Gas Density", _gasDensity, 10));
			_csInputVars.Add(new csVarWrapper("Gas Viscosity", _gasViscosity, 11));
			_csInputVars.Add(new csVarWrapper("Liquid Density", _liqDensity, 12));
			_csInputVars.Add(new csVarWrapper("Liquid Viscosity", _liquidViscosity, 13));
			_csInputVars.Add(new csVarWrapper("Surface Tension", _surfaceTension, 14));
			_csInputVars.Add(new csVarWrapper("Fluid Temperature", _fluidTemperature, 15));
			_csInputVars.Add(new csVarWrapper("Fluid Pressure", _fluidPressure, 16));
			_csInputVars.Add(new csVarWrapper("Property Method", _propMethod, 17));
			_csInputVars.Add(new csVarWrapper("Composition Basis", _compBasis, 18, false, true));

			_csInputVars.Add(new csVarWrapper("Gas Mass Flow", _gasFlowMass, 1));
			_csInputVars.Add(new csVarWrapper("Gas Volume Flow", _gasFlowVolume, 4));
			_csInputVars.Add(new csVarWrapper("Liquid Mass Flow", _liqFlowMass, 2));
			_csInputVars.Add(new csVarWrapper("Liquid Volume Flow", _liqFlowVolume, 5));
			_csInputVars.Add(new csVarWrapper("Pumpout Mass Flow", _pumpOutFlowMass, 3));
			_csInputVars.Add(new csVarWrapper("Pumpout Volume Flow", _pumpOutFlowVolume, 6));
			_csInputVars.Add(new csVarWrapper("Include Pumpout", _incPumpOut, 7));

			_csInputVars.Add(new csVarWrapper("Calculation Type", _calcType, 20));
			_csInputVars.Add(new csVarWrapper("Vessel Type", _vesselType, 21));
			_csInputVars.Add(new csVarWrapper("Settling Vel. Method", _settlingVelocityMethod, 22));
			_csInputVars.Add(new csVarWrapper("EndType", _endType, 23));
			_csInputVars.Add(new csVarWrapper("Length", _length, 24));

			_csInputVars.Add(new csVarWrapper("Diameter Sizing", _diameterSize, 25));
			_csInputVars.Add(new csVarWrapper("Diameter Rating", _diameterRate, 26));
			_csInputVars.Add(new csVarWrapper("Liquid Level Initial", _initialLiquidLevel, 27));
			_csInputVars.Add(new csVarWrapper("Liquid Level Max", _maxAllowedLiquidLevel, 28));
			_csInputVars.Add(new csVarWrapper("Liquid Level", _liquidLevel, 29));
			_csInputVars.Add(new csVarWrapper("L/D Ratio", _LDRatio, 30));
			_csInputVars.Add(new csVarWrapper("Droplet Diameter", _dropletDiameter, 31));

			_csInputVars.Add(new csVarWrapper("Holdup Time Size", _liqHoldUpTimeSize, 32));
			_csInputVars.Add(new csVarWrapper("Holdup Time Rate", _liqHoldUpTimeRate, 33));

			_csInputVars.Add(new csVarWrapper("In Noz. Use Nominal", _inUseNominal, 40));
			_csInputVars.Add(new csVarWrapper("In Noz. Velocity", _inNozSpecVelocity, 41));
			_csInputVars.Add(new csVarWrapper("In Noz. ID", _inNozID, 42));
			_csInputVars.Add(new csVarWrapper("In Noz. Schedule", _inNozSch, 43));
			_csInputVars.Add(new csVarWrapper("In Noz. ND", _inNozND, 44));

			_csInputVars.Add(new csVarWrapper("Out Noz. Use Nominal", _outUseNominal, 45));
			_csInputVars.Add(new csVarWrapper("Out Noz. Velocity", _outNozSpecVelocity, 46));
			_csInputVars.Add(new csVarWrapper("Out Noz. ID", _outNozID, 47));
			_csInputVars.Add(new csVarWrapper("Out Noz. Schedule", _outNozSch, 48));
			_csInputVars.Add(new csVarWrapper("Out Noz. ND", _outNozND, 49));

			_csInputVars.Add(new csVarWrapper("Layout File", _layoutFile, 50));


			//result variables
			_csResultVars.Add(new csVarWrapper("Vapour Fraction", _vapourFraction, 30));
			_csResultVars.Add(new csVarWrapper("Gas Density", _gasDensity, 31));
			_csResultVars.Add(new csVarWrapper("Gas Viscosity", _gasViscosity, 32));
			_csResultVars.Add(new csVarWrapper("Liquid Density", _liqDensity, 33));
			_csResultVars.Add(new csVarWrapper("Liquid Viscosity", _liquidViscosity, 34));
			_csResultVars.Add(new csVarWrapper("Surface Tension", _surfaceTension, 35));

			_csResultVars.Add(new csVarWrapper("Vessel Diameter", _calcDiameter, 1));
			_csResultVars.Add(new csVarWrapper("Vessel Length Tan Tan", _calcLengthTanTan, 2));
			_csResultVars.Add(new csVarWrapper("Vessel Volume", _vesselVolume, 3));
			_csResultVars.Add(new csVarWrapper("L/D Ratio", _calcLDRatio, 4));
			_csResultVars.Add(new csVarWrapper("Droplet Diameter", _calcDropDiameter, 5));
			_csResultVars.Add(new csVarWrapper("Liquid Level", _calcLiquidLevel, 6));
			_csResultVars.Add(new csVarWrapper("Holdup Time", _calcHoldupTime, 7));
			_csResultVars.Add(new csVarWrapper("Capacity OK", _sufficientCapacity, 8, false, true));

			_csResultVars.Add(new csVarWrapper("Liq Volume Slops", _slopLiquidVolume, 10));
			_csResultVars.Add(new csVarWrapper("Liq. Volume Holdup", _holdupLiquidVolume, 11));
			_csResultVars.Add(new csVarWrapper("Liq. Volume Pumpout", _pumpOutLiquidVolume, 12));
			_csResultVars.Add(new csVarWrapper("Liq. Volume Total", _totalLiquidVolume, 13));

			_csResultVars.Add(new csVarWrapper("Add. Holdup Time", _additionalHoldupTime, 14));

			_csResultVars.Add(new csVarWrapper("X Section Total", _totalXSectionArea, 15));
			_csResultVars.Add(new csVarWrapper("X Section Gas", _gasXSectionArea, 16));
			_csResultVars.Add(new csVarWrapper("X Section Liquid", _liqXSectionArea, 17));

			_csResultVars.Add(new csVarWrapper("Gas Flow Path Actual", _gasActFlowPath, 20));
			_csResultVars.Add(new csVarWrapper("Gas Superficial Vel.", _gasSuperficialVelocity, 21));
			_csResultVars.Add(new csVarWrapper("Droplet Settling Height", _dropletSettlingHeight, 22));
			_csResultVars.Add(new csVarWrapper("Droplet Settling Velocity", _dropletSettlingVelocity, 23));
			_csResultVars.Add(new csVarWrapper("Droplet Settling Time", _dropletSettlingTime, 24));
			_csResultVars.Add(new csVarWrapper("Gas Flow Path Min", _gasMinFlowPath, 25));

			_csResultVars.Add(new csVarWrapper("In Noz. Velocity", _inNozCalcVelocity, 26));
			_csResultVars.Add(new csVarWrapper("Out Noz. Velocity", _outNozCalcVelocity, 27));

			_csResultVars.Add(new csVarWrapper("Re-Entrainment Velocity", _reentrainVelocity, 28));


			//sort into order required
			_csInputVars.Sort(new csWrapperCompare());
			_csResultVars.Sort(new csWrapperCompare());

			//input vars that can be ranged
			foreach (csVarWrapper item in _csInputVars)
			{
				// Only dimnumber wrappers can be ranged, so flags, choices and text stay out of
				// _csInputRangeVars.
				if (item.VarType == csVarTypeEnum.csvtDNum)
				{
					_csInputRangeVars.Add(item);
				}
			}

			InitialiseActions();
		}

		/// <summary>
		/// Creates the shared action list once, on the first drum built, with a single
		/// graphic-report save action offering five file types.
		/// </summary>
		static void InitialiseActions()
		{
			//if first drum then create the actions list
			if (_csActionOptions == null)
			{
				_csActionOptions = new List<csActionOption>();
				_csActionOptions.Add(new csActionOption("Save Graphic Report", "KO Drum", "jpg|bmp|png|emf|pdf"));
			}
		}

		/// <summary>
		/// Saves this drum's graphic report for a case-study action, using the resolved layout
		/// file.
		/// </summary>
		public void RunAction(String SaveRoot, csAction TheAction)
		{
			drumReport report = new drumReport();
			// A root ending in a backslash is used as a folder, and any other root as a name
			// prefix: "run\\" with file "d1" and option "png" gives "run\\d1.png", while "run"
			// gives "run_d1.png".
			string fname = (SaveRoot.EndsWith("\\") ? SaveRoot : SaveRoot + "_") + TheAction.FileName + "." + TheAction.Option;

			report.SaveDrumReport(fname, this, LayoutFileFull);
		}
	}
}
