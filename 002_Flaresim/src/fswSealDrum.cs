using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.IO;
using System.Xml.Linq;
using Flaresim.ErrorHandling;
using Flaresim.FlaresimThermo;
using Flaresim.Engineering;
using Flaresim.FlaresimImage;

namespace Flaresim
{
    /// <summary>
    ///    Methods and data employed for manipulating Liquid Seal Drum data using fswObj window objects
    /// </summary>
    public class fswSealDrum : fswObj, ICaseStudy, Flaresim.IComposition
    {

        #region Declaration section
        private static int _createCount;
        private viewSealDrum _sealdrumView;
        private dimnumber _vapourFraction;
        private dimnumber _gasDensity;
        private dimnumber _gasViscosity;
        private dimnumber _sealLiqDensity;
        private stringvalue _propMethod;
        private dimnumber _fluidTemperature;
        private dimnumber _fluidPressure;

        private fswComposition _fluidComp;
        private thermoBase _thermoObj;

        private stringvalue _flashMethod;
        private bool _hasComp;
        private stringvalue _compBasis;
        private dimnumber _gasFlowMass;
        private dimnumber _gasFlowVolume;

        private dimnumber _positiveDeltaPSize;
        private dimnumber _negativeDeltaPSize;
        private dimnumber _diplegHeightFromBase;
        private dimnumber _vapourDisengagementMultipler;
        private dimnumber _LDRatio;
        private dimnumber _dropletDiameter;

        private dimnumber _length;
        private dimnumber _diameter;
        private dimnumber _diplegHeight;

        private dimnumber _sealDepth;
        private dimnumber _liquidHeight;

        private stringvalue _settlingVelocityMethod;
        private stringvalue _endType; 
        private stringvalue _sealdrumType;
        private stringvalue _calcType;

        private boolvalue _inUseNominal;
        private dimnumber _inNozCalcVelocity;
        private stringvalue _inNozSch;
        private Schedule _inNozSchObj;
        private dimnumber _inNozID;
        private stringvalue _inNozND;
        private dimnumber _inNozBendRatio;
        private dimnumber _inNozWallThickness;
        private stringvalue _elbowVolumeMethod;
        private dimnumber _inNozLocation;
        private stringvalue _headerEntry;
        private const double HEIGHT_ABOVE_BASE_TO_HEADER_RATIO = 1.0;

        private boolvalue _outUseNominal;
        private dimnumber _outNozCalcVelocity;
        private stringvalue _outNozSch;
        private Schedule _outNozSchObj;
        private dimnumber _outNozID;
        private stringvalue _outNozND;

        private dimnumber _calcDiameter;
        private dimnumber _calcLengthTanTan;
        private dimnumber _calcDiplegHeight;
        private dimnumber _calcLDRatio;
        private stringvalue _sufficientCapacity;
        private dimnumber _calcSealDepth;
        private dimnumber _calcPositiveDeltaP;
        private dimnumber _calcNegativeDeltaP;
        private dimnumber _calcLiquidHeight;
        private dimnumber _calcLiquidVolume;
        private dimnumber _calcDiplegLiquidHeight;
        private dimnumber _minXSectionArea;
        private dimnumber _calcXSectionArea;
        private dimnumber _minGasDisengagementHeight;
        private dimnumber _calcGasDisengagementHeight;
        private dimnumber _calcDropDiameter;
        private dimnumber _gasActFlowPath;
        private dimnumber _gasSuperficialVelocity;
        private dimnumber _dropletSettlingHeight;
        private dimnumber _dropletSettlingVelocity;
        private dimnumber _dropletSettlingTime;
        private dimnumber _gasMinFlowPath;

        private stringvalue _layoutFile;
        private string _desc;
        private viewSealReport2 _gSealView;
        private drumLayoutOpt _layoutOpt;
        private boolvalue _useLayoutFile;

        private List<csVarWrapper> _csInputVars;
        private List<csVarWrapper> _csInputRangeVars;
        private List<csVarWrapper> _csResultVars;
        public static List<csActionOption> _csActionOptions;
        private string _sortOrder;

        private enum caseInput
        {
            GasMassFlow = 1,
            GasVolumeFlow = 2,
            SealLiqDensity = 3,
            PropMethod = 5,
            GasDensity = 10,
            GasViscosity = 11,
            FluidTemp = 13,
            FluidPress = 14,
            CompositionOption = 15,
            CalculationType = 20,
            SealDrumType = 21,
            SettlingMethod = 22,
            EndsType = 23,
            PosSealDP = 24,
            NegSealDP = 25,
            DiplegFromBase = 26,
            DisengageSpaceRatio = 27,
            LDRatio = 28,
            DropletDia = 29,
            Length = 30,
            DiaRating = 31,
            DiplegHeight = 32,
            SealDepth = 33,
            LiqHeight = 34,
            Active = 39,
            HdrUseNominal = 40,
            HdrID = 41,
            HdrSchedule = 42,
            HdrND = 43,
            HdrWTheck = 44,
            HdrBendRatio = 45,
            OffsetFromElbow = 46,
            HdrElVolM = 47,
            HdrEntry = 48,
            OutNozUseNominal = 50,
            OutNozID = 51,
            OutNozSchedule = 52,
            OutNozND = 53
        }

        private enum caseResult
        {
            VesselDia = 1,
            VesselLengthTanTan = 2,
            LDRatio = 3,
            DiplegHeight = 4,
            SealDepth = 5,
            PosSealDP = 6,
            NegSealDP = 7,
            SuffCapacity = 8,
            LiquidHeight = 10,
            LiquidVolume = 11,
            DiplegLiquid = 12,
            MinXSect = 13,
            CalcXSect = 15,
            MinDisengageHeight = 16,
            CalcDisengageHeight = 17,
            InNozVelocity = 18,
            OutNozVelocity = 19,
            DropletDiameter = 20,
            MinGasFlow = 21,
            CalcGasFlow = 22,
            GasSuperficialVel = 23,
            DropletSettlingHeight = 24,
            DropletSettlingVelocity = 25,
            DropletSettlingTime = 26,
            VapourFraction = 30,
            GasDensity = 31,
            GasViscosity = 32,
            LiquidDensity = 33
        }

        #endregion
        #region Constructors and Finalisers
        /// <summary>
        /// Called when instantiating a new case
        /// </summary>
        /// <param name="TheCase">Pointer to the fswCase object that the fswSealDrum belongs to</param>
        public fswSealDrum(fswObj TheCase)
            : base(TheCase)
        {

            _createCount++;
            _key = "SealDrum " + _createCount.ToString();
            _name = ((fswCase)Owner).SealDrums.GetNewName();
            GetCase().IsDirty = true;

            unitmanagermain uMgr = fswFlaresim.UnitMgr;

            _propMethod = new stringvalue(this, "User Specified", fswFlaresim.DrumThermoMethodText, new stringvalue.notifyUpdate(NotifyPropMethod));

            _gasDensity = new dimnumber(this, uMgr.Density, Constants.Defines.UNKNOWN, 0.0, 1000.0, new dimnumber.notifyUpdate(UpdateFlows));
            _gasViscosity = new dimnumber(this, uMgr.Viscosity, Constants.Defines.UNKNOWN, 0.0, 1.0);
            _sealLiqDensity = new dimnumber(this, uMgr.Density, 1000.0, 0.0, 2000.0, new dimnumber.notifyUpdate(UpdateFlows));
            
            _fluidTemperature = new dimnumber(this, uMgr.Temperature, 288.15, 10.0, 1000.0);
            _fluidPressure = new dimnumber(this, uMgr.Pressure, 101325.0, 100.0, 200000000.0);
            _fluidComp = new fswComposition(this);

            _vapourFraction = new dimnumber(this, uMgr.Fraction, Constants.Defines.UNKNOWN, 0.0, 1.0);
            _flashMethod = new stringvalue(this, "PR", "PR|NIST");
            _thermoObj = null;

            _hasComp = false;
            _compBasis = new stringvalue(this, "Mole", "Mole|Mass", new stringvalue.notifyUpdate(UpdateCompBasis));


            _gasFlowMass = new dimnumber(this, uMgr.MassFlow, Constants.Defines.UNKNOWN, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateFlows));
            _gasFlowVolume = new dimnumber(this, uMgr.VolumeFlow, Constants.Defines.UNKNOWN, 0.0, 10000.0, new dimnumber.notifyUpdate(UpdateFlows));

            _calcType = new stringvalue(this, "Sizing", "Sizing|Rating", new stringvalue.notifyUpdate(UpdateDefaults));

            _sealdrumType = new stringvalue(this, "Stack Base", "Horizontal|Vertical|Stack Base", new stringvalue.notifyUpdate(UpdateDefaults));
            _settlingVelocityMethod = new stringvalue(this, "<Not Used>", "<Not Used>|API|GPSA");
            _endType = new stringvalue(this, "Ellipsoidal", "Ellipsoidal|Hemispherical|Flat");

            _positiveDeltaPSize = new dimnumber(this, uMgr.DeltaP, 1500.0, 1.0, 50000.0);
            _negativeDeltaPSize = new dimnumber(this, uMgr.DeltaP, 30000.0, 1.0, 100000.0);
            _diplegHeightFromBase = new dimnumber(this, uMgr.Length, 1.0, 0.1, 5.0);
            _vapourDisengagementMultipler = new dimnumber(this, uMgr.UnitLess, 1.0, 0.5, 3.0);

            _dropletDiameter = new dimnumber(this, uMgr.SmallLength, 0.0003, 0.0, 0.1); // default value is 300 microns

            _LDRatio = new dimnumber(this, uMgr.UnitLess, 3.0, 1.0, 20.0); 
            _length = new dimnumber(this, uMgr.Length, 5.0, 0.0, 100.0);
            _diameter = new dimnumber(this, uMgr.Length, 1.5, 0.0, 20.0);
            _diplegHeight = new dimnumber(this, uMgr.Length, 3.0, 0.1, 10.0);

            _sealDepth = new dimnumber(this, uMgr.SmallLength, 0.15, 0.001, 5.0, new dimnumber.notifyUpdate(UpdateDepths));
            _liquidHeight = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.1, 10.0, new dimnumber.notifyUpdate(UpdateDepths));

            _inUseNominal = new boolvalue(this, true, new boolvalue.notifyUpdate(UpdateUseSchedule));
            _inNozCalcVelocity = new dimnumber(this, uMgr.Velocity, Constants.Defines.UNKNOWN, 0.1, 500.0);
            _inNozSch = new stringvalue(this, "STD", fswFlaresim.Schedules.ScheduleText, new stringvalue.notifyUpdate(UpdateDiams));
            _inNozSchObj = fswFlaresim.Schedules.GetSchedule(_inNozSch.Value);

            _inNozID = new dimnumber(this, uMgr.SmallLength, Constants.Defines.UNKNOWN, 0.001, 5.0, new dimnumber.notifyUpdate(UpdateNozzle));
            _inNozND = new stringvalue(this, "12 in", "<Not Set>|" + _inNozSchObj.DiameterText, new stringvalue.notifyUpdate(UpdateDiams));
            _inNozID.FixedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);

            _diplegHeightFromBase.DefaultedValue = _inNozID.Value * 1;

            _inNozBendRatio =   new dimnumber(this, uMgr.UnitLess, 1.0, 0.5, 3.0);
            _inNozWallThickness = new dimnumber(this, uMgr.SmallLength, Constants.Defines.UNKNOWN, 0.0001, 0.1);
            _inNozWallThickness.FixedValue = _inNozSchObj.GetWallThickness(_inNozND.Value);

            _inNozLocation = new dimnumber(this, uMgr.Percent, 20.0, 0.0, 50.0);
            _elbowVolumeMethod = new stringvalue(this, "Simple API", "Simple API|Rigorous");
            _headerEntry = new stringvalue(this, "Side", "Side|Top");
            _headerEntry.Status = globals.StatusEnum.dnsFixInput;

            _outUseNominal = new boolvalue(this, true, new boolvalue.notifyUpdate(UpdateUseSchedule));
            _outNozCalcVelocity = new dimnumber(this, uMgr.Velocity, Constants.Defines.UNKNOWN, 0.1, 500.0);
            _outNozSch = new stringvalue(this, "STD", fswFlaresim.Schedules.ScheduleText, new stringvalue.notifyUpdate(UpdateDiams));
            _outNozSchObj = fswFlaresim.Schedules.GetSchedule(_inNozSch.Value);

            _outNozID = new dimnumber(this, uMgr.SmallLength, Constants.Defines.UNKNOWN, 0.001, 5.0, new dimnumber.notifyUpdate(UpdateNozzle));
            _outNozND = new stringvalue(this, "12 in", "<Not Set>|" + _outNozSchObj.DiameterText, new stringvalue.notifyUpdate(UpdateDiams));
            _outNozID.FixedValue = _inNozSchObj.GetIntDiameter(_outNozND.Value);

            // Results

            _calcDiameter = new dimnumber(this,uMgr.Length,Constants.Defines.UNKNOWN,0.0,20.0);
            _calcLengthTanTan = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
            _calcLDRatio = new dimnumber(this, uMgr.UnitLess, Constants.Defines.UNKNOWN, 0.2, 50.0);
            _calcDiplegHeight = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.1, 10.0);
            _sufficientCapacity = new stringvalue(this, "", " |Yes|No");

            _calcSealDepth = new dimnumber(this, uMgr.SmallLength, Constants.Defines.UNKNOWN, 0.001, 5.0);
            _calcPositiveDeltaP = new dimnumber(this, uMgr.DeltaP, Constants.Defines.UNKNOWN, 1.0, 100000.0);
            _calcNegativeDeltaP = new dimnumber(this, uMgr.DeltaP, Constants.Defines.UNKNOWN, 1.0, 100000.0);

            _calcLiquidHeight = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
            _calcLiquidVolume = new dimnumber(this, uMgr.Volume, Constants.Defines.UNKNOWN, 0.0, 10000.0);
            _calcDiplegLiquidHeight = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);

            _minXSectionArea = new dimnumber(this, uMgr.Area, Constants.Defines.UNKNOWN, 0.0, 320.0);
            _calcXSectionArea = new dimnumber(this, uMgr.Area, Constants.Defines.UNKNOWN, 0.0, 320.0);

            _minGasDisengagementHeight = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
            _calcGasDisengagementHeight = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);

            _calcDropDiameter = new dimnumber(this, uMgr.SmallLength, Constants.Defines.UNKNOWN, 0.0, 0.1);

            _gasActFlowPath = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
            _gasSuperficialVelocity = new dimnumber(this, uMgr.Velocity, Constants.Defines.UNKNOWN, 0.0, 200.0);
            _dropletSettlingHeight = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);
            _dropletSettlingVelocity = new dimnumber(this, uMgr.Velocity, Constants.Defines.UNKNOWN, 0.0, 200.0);
            _dropletSettlingTime = new dimnumber(this, uMgr.Time, Constants.Defines.UNKNOWN, 0.0, 100000.0);
            _gasMinFlowPath = new dimnumber(this, uMgr.Length, Constants.Defines.UNKNOWN, 0.0, 100.0);

            _layoutFile = new stringvalue(this, fswFlaresim.Preferences.SealLayout);
            _layoutOpt = new drumLayoutOpt();
            _useLayoutFile = new boolvalue(this, false, null);

            _desc = "";

            InitialiseCaseStudy();
        }
        /// <summary>
        /// Copy the in-memory data of another Seal Drum object into this Seal Drum object
        /// </summary>
        /// <param name="Source">The object to be copied from</param>
        public void Copy(fswSealDrum Source)
        {
            _gasDensity.CopyValueAndStatus(Source.GasDensity);
            _fluidTemperature.CopyValueAndStatus(Source.Temperature);
            _fluidPressure.CopyValueAndStatus(Source.Pressure);
            _compBasis.CopyValueAndStatus(Source._compBasis);
            _gasViscosity.CopyValueAndStatus(Source.GasViscosity);
            _sealLiqDensity.CopyValueAndStatus(Source.SealLiquidDensity);

            _gasFlowMass.CopyValueAndStatus(Source.GasMassFlow);
            _gasFlowVolume.CopyValueAndStatus(Source.GasVolumeFlow);
            _vapourFraction.CopyValueAndStatus(Source.VapourFraction);

            _calcType.CopyValueAndStatus(Source.CalculationType);
            _sealdrumType.CopyValueAndStatus(Source.SealDrumType);
            _settlingVelocityMethod.CopyValueAndStatus(Source.SettlingVelocityMethod);
            _endType.CopyValueAndStatus(Source.EndType);
            _positiveDeltaPSize.CopyValueAndStatus(Source.PositiveDeltaPSize);
            _negativeDeltaPSize.CopyValueAndStatus(Source.NegativeDeltaPSize);
            _diplegHeightFromBase.CopyValueAndStatus(Source.DiplegHeightFromBase);
            _vapourDisengagementMultipler.CopyValueAndStatus(Source.VapourDisengagementMultipler);
            _LDRatio.CopyValueAndStatus(Source.LDRatio);
            _dropletDiameter.CopyValueAndStatus(Source.DropletDiameter);

            _length.CopyValueAndStatus(Source.Length);
            _diameter.CopyValueAndStatus(Source.Diameter);
            _diplegHeight.CopyValueAndStatus(Source.DiplegHeight);

            _sealDepth.CopyValueAndStatus(Source.SealDepth);
            _liquidHeight.CopyValueAndStatus(Source.LiquidHeight);
            _calcDiplegLiquidHeight.CopyValueAndStatus(Source.CalcDiplegLiquidHeight);
            
            _inUseNominal.CopyValueAndStatus(Source.InNozzleUseNominal);
            _inNozCalcVelocity.CopyValueAndStatus(Source.InNozzleCalcVelocity);
            _inNozSch.CopyValueAndStatus(Source.InNozzleSchedule);
            _inNozID.CopyValueAndStatus(Source.InNozzleIntDiameter);
            _inNozND.CopyValueAndStatus(Source.InNozzleNomDiameter);
            _inNozBendRatio.CopyValueAndStatus(Source.InNozzleBendRatio);
            _inNozWallThickness.CopyValueAndStatus(Source.InNozzleWallThickness);
            _inNozLocation.CopyValueAndStatus(Source.InNozzleLocation);
            _elbowVolumeMethod.CopyValueAndStatus(Source.ElbowVolumeMethod);
            _headerEntry.CopyValueAndStatus(Source.HeaderEntry);

            _outUseNominal.CopyValueAndStatus(Source.OutNozzleUseNominal);
            _outNozCalcVelocity.CopyValueAndStatus(Source.OutNozzleCalcVelocity);
            _outNozSch.CopyValueAndStatus(Source.OutNozzleSchedule);
            _outNozID.CopyValueAndStatus(Source.OutNozzleIntDiameter);
            _outNozND.CopyValueAndStatus(Source.OutNozzleNomDiameter);

            _calcDiameter.CopyValueAndStatus(Source.CalcDiameter);
            _calcLengthTanTan.CopyValueAndStatus(Source.CalcLengthTanTan);
            _calcLDRatio.CopyValueAndStatus(Source.CalcLDRatio);
            _calcDiplegHeight.CopyValueAndStatus(Source.CalcDiplegHeight);
            _sufficientCapacity.CopyValueAndStatus(Source.SufficientCapacity);

            _calcSealDepth.CopyValueAndStatus(Source.CalcSealDepth);
            _calcPositiveDeltaP.CopyValueAndStatus(Source.CalcPositiveDeltaP);
            _calcNegativeDeltaP.CopyValueAndStatus(Source.CalcNegativeDeltaP);


            _calcLiquidHeight.CopyValueAndStatus(Source.CalcLiquidHeight);
            _calcLiquidVolume.CopyValueAndStatus(Source.CalcLiquidVolume);
            _minXSectionArea.CopyValueAndStatus(Source.MinXSectionArea);
            _calcXSectionArea.CopyValueAndStatus(Source.CalcXSectionArea);
            _minGasDisengagementHeight.CopyValueAndStatus(Source.MinGasDisengagementHeight);
            _calcGasDisengagementHeight.CopyValueAndStatus(Source.CalcGasDisengagementHeight);

            _calcDropDiameter.CopyValueAndStatus(Source.CalcDropDiameter);
            _gasActFlowPath.CopyValueAndStatus(Source.GasActFlowPath);
            _gasSuperficialVelocity.CopyValueAndStatus(Source.GasSuperficialVelocity);
            _dropletSettlingHeight.CopyValueAndStatus(Source.DropletSettlingHeight);
            _dropletSettlingVelocity.CopyValueAndStatus(Source.DropletSettlingVelocity);
            _dropletSettlingTime.CopyValueAndStatus(Source.DropletSettlingTime);
            _gasMinFlowPath.CopyValueAndStatus(Source.GasMinFlowPath);

            _propMethod.CopyValueAndStatus(Source._propMethod);
            if (_propMethod.Value != "User Specified")
            {
                _thermoObj = fswFlaresim.CreateThermoObjectDrum(this, _propMethod.Value);
                if (Source._thermoObj != null)
                {
                    _thermoObj.UseCustomCompSelect = Source.ThermoObject.UseCustomCompSelect;
                    _thermoObj.Copy(Source.ThermoObject);
                }
            }
            
            fswComposition s1 = Source.Composition;
            _fluidComp.CompositionBasis = s1.CompositionBasis;
            for (int i = 0; i < s1.Count; i++)
            {
                _fluidComp.AddComponent(s1.GetComponent(i), false);
                _fluidComp.GetFraction(i).CopyValueAndStatus(s1.GetFraction(i));
            }
            _fluidComp.CompUpdate(null);
            _hasComp = Source.HasComposition;

            _desc = Source.Description;
            _layoutFile.CopyValueAndStatus(Source.LayoutFile);
            _layoutOpt.CopyOptDetails(Source.LayoutOpt);
            _resultsok = Source._resultsok;
        }

        /// <summary>
        /// Sets the tag name on the Flaresim Manager
        /// </summary>
        /// <param name="Value">Proposed tag name</param>
        public override void SetName(string Value)
        {
            //! Validate New Name doesn't consists of funny characters
            if (!generics.ValidateUserInput(Value, "@()", 150))
                return;
            //! Convert it to acceptable default value / remove double precison
            string nametest = generics.CheckName(Value);
            //! Check Name doesn't already exist 
            foreach (fswSealDrum i in ((fswCase)Owner).SealDrums)
            {
                if (i.Name.ToLower() == nametest.ToLower())
                    return;
            }
            //! Set the Name internally
            _name = nametest;
            //! Update the fswObj Explorer label
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            //! Update the Explorer listing
            GetCase().SealDrums.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            //! Sort Object out in Flaresim Manager
            GetCase().RenameItem(this);
        }

        /// <summary>
        /// Checks internal values to see if calculation can be run
        /// </summary>
        /// <param name="WriteStatus">Flag indicating failures should be added to the error message stack</param>
        /// <returns>True if calculation can be run, false otherwise</returns>
        public override bool IsReady(bool WriteStatus)
        {

            if (_sealLiqDensity.IsUnknown)
            {
                Status = "Unknown Seal Liquid Density";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Seal Liquid Density", Name)));
                return false;
            }
            if (UseSettlingVelocity)
            {
                if (_gasFlowVolume.IsUnknown && _gasFlowMass.IsUnknown)
                {
                    Status = "Unknown Gas Flow";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                        string.Format("{0}:Unknown Gas Flow", Name)));
                    return false;
                }
                
                if (_propMethod.Value == "User Specified")
                {
                    if (_gasDensity.IsUnknown)
                    {
                        Status = "Unknown Gas Density";
                        if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, 
                            string.Format("{0}:Unknown Gas Density", Name)));
                        return false;
                    }
                    if (_gasViscosity.IsUnknown)
                    {
                        Status = "Unknown Gas Viscosity";
                        if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, 
                            string.Format("{0}:Unknown Gas Viscosity", Name)));
                        return false;
                    }
                }
                else
                {
                    if (_fluidComp.Count == 0)
                    {
                        Status = "Require Fluid Composition";
                        if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Require Fluid Composition", Name)));
                        return false;
                    }
                    if (!_fluidComp.IsReady(WriteStatus))
                    {
                        Status = "Fluid Composition Incomplete";
                        if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Fluid Composition Incomplete", Name)));
                        return false;
                    }
                    if (_fluidTemperature.IsUnknown)
                    {
                        Status = "Unknown Fluid Temperature";
                        if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Fluid Temperature", Name)));
                        return false;
                    }
                    if (_fluidPressure.IsUnknown)
                    {
                        Status = "Unknown Fluid Pressure";
                        if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Fluid Pressure", Name)));
                        return false;
                    }
                }
            }


            if (_diplegHeightFromBase.IsUnknown)
            {
                Status = "Unknown Dipleg Height From Base";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Dipleg Height From Base", Name)));
                return false;
            }

            if (_sealdrumType.Value != "Horizontal" && _vapourDisengagementMultipler.IsUnknown)
            {
                Status = "Unknown Vapour Disengagment Multiplier";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Vapour Disengagement Multiplier", Name)));
                return false;
            }

            if (UseSettlingVelocity && _dropletDiameter.IsUnknown)
            {
                Status = "Unknown Droplet Diameter";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Droplet Diameter", Name)));
                return false;
            }


            if (_inNozID.IsUnknown)
            {
                Status = "Unknown Inlet Nozzle ID";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Inlet Nozzle ID", Name)));
                return false;
            }
            if (_inNozWallThickness.IsUnknown)
            {
                Status = "Unknown Inlet Nozzle Wall Thickness";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Inlet Nozzle Wall Thickness", Name)));
                return false;
            }
            if (_sealdrumType.Value == "Horizontal" && _inNozLocation.IsUnknown)
            {
                Status = "Unknown Inlet Nozzle Location";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Inlet Nozzle Location", Name)));
                return false;
            }
            if (_inNozBendRatio.IsUnknown)
            {
                Status = "Unknown Inlet Nozzle Bend Ratio";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Inlet Nozzle Bend Ratio", Name)));
                return false;
            }




            if(_calcType.Value == "Sizing")
            {
                if (_positiveDeltaPSize.IsUnknown)
                {
                    Status = "Unknown Sizing Delta P";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Delta P For Sizing", Name)));
                    return false;
                }
                if (_negativeDeltaPSize.IsUnknown)
                {
                    Status = "Unknown -ve Sizing Delta P ";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Negative Delta P For Sizing", Name)));
                    return false;
                }

            }
            else
            {
                if (_diameter.IsUnknown)
                {
                    Status = "Unknown Diameter";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Diameter", Name)));
                    return false;
                }
                if (_length.IsUnknown)
                {
                    Status = "Unknown Length";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Length", Name)));
                    return false;
                }
                if (_diplegHeight.IsUnknown)
                {
                    Status = "Unknown Dipleg Height";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Dipleg Height", Name)));
                    return false;
                }
                if (_sealDepth.IsUnknown && _liquidHeight.IsUnknown)
                {
                    Status = "Unknown Seal Depth and Liquid Height";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Seal Depth and Liquid Height", Name)));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Turn off calculation of this Seal Drum
        /// </summary>
        public override void Ignore()
        {
            _isactive.Value = false;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Turn on calculation of this Seal Drum
        /// </summary>
        public override void Activate()
        {
            _isactive.Value = true;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Ready this Seal Drum for deletion
        /// </summary>
        public override void Delete()
        {
            if (_sealdrumView != null) { _sealdrumView.Hide(); _sealdrumView = null; }
            if (_thermoObj != null) { _thermoObj.Dispose();  _thermoObj = null; }
            if (_isactive.Value)
                ClearResults(true);
            GetCase().SealDrums.Remove(Key);
            base.Delete();
        }
        
        /// <summary>
        /// Show the View associated with this Seal Drum
        /// </summary>
        public override Control ViewData()
        {
            if (_sealdrumView == null)
            {
                _sealdrumView = new viewSealDrum(this);
                _fswView = _sealdrumView;
            }
            else if (!_sealdrumView.Visible || _sealdrumView.WindowState == FormWindowState.Minimized)
            {
                _sealdrumView.UpdateData();
                _sealdrumView.UpdateResults();
                _sealdrumView.UpdateStatus();
            }
            _sealdrumView.Show();
            return _fswView;
        }
       
        /// <summary>
        /// Updates the connected Seal Drum view
        /// </summary>
        /// <param name="Source">The fswObj updating this Seal Drum</param>
        /// <param name="Scope">The extent of the update</param>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_sealdrumView == null)
                return;
            if (GetCase().IsCalculating)
                return;
            if (!_sealdrumView.Visible || _sealdrumView.WindowState == FormWindowState.Minimized)
                return;
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
            {
                _sealdrumView.UpdateData();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
            {
                _sealdrumView.UpdateResults();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
            {
                _sealdrumView.UpdateStatus();
            }
            if(_gSealView != null)
            {
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
                {
                    _gSealView.RefreshSealReport();
                }
            }
        }

        /// <summary>
        /// Override so not to return OK on calculation, if flash result shows liquid present
        /// </summary>
        /// <returns>True if case has been correctly calculated, false otherwise</returns>
        public override bool ResultsOK()
        {
            if (_resultsok && _propMethod.Value != "User Specified")
            {
                if (_vapourFraction.Value < 1)
                {
                    return false;
                }
            }
            return _resultsok;
        }
        
        /// <summary>
        /// Clear the Results from this Seal Drum
        /// </summary>
        /// <param name="Local">Flag indicating update views associated with the fswSealDrum</param>
        public override void ClearResults(bool Local)
        {
            if (GetCase().InRecall)
                return;

            if (_resultsok)
            {
                _sufficientCapacity.Value = "";
                _calcDiameter.Value = Constants.Defines.UNKNOWN;
                _calcLengthTanTan.Value = Constants.Defines.UNKNOWN;
                _calcLDRatio.Value = Constants.Defines.UNKNOWN;
                _calcDiplegHeight.Value = Constants.Defines.UNKNOWN;
                _calcSealDepth.Value = Constants.Defines.UNKNOWN;
                _calcPositiveDeltaP.Value = Constants.Defines.UNKNOWN;
                _calcNegativeDeltaP.Value = Constants.Defines.UNKNOWN;
                _calcLiquidHeight.Value = Constants.Defines.UNKNOWN;
                _calcLiquidVolume.Value = Constants.Defines.UNKNOWN;
                _calcDiplegLiquidHeight.Value = Constants.Defines.UNKNOWN;
                _minXSectionArea.Value = Constants.Defines.UNKNOWN;
                _calcXSectionArea.Value = Constants.Defines.UNKNOWN;
                _minGasDisengagementHeight.Value = Constants.Defines.UNKNOWN;
                _calcGasDisengagementHeight.Value = Constants.Defines.UNKNOWN;
                _gasActFlowPath.Value = Constants.Defines.UNKNOWN;
                _gasSuperficialVelocity.Value = Constants.Defines.UNKNOWN;
                _dropletSettlingHeight.Value = Constants.Defines.UNKNOWN;
                _dropletSettlingVelocity.Value = Constants.Defines.UNKNOWN;
                _dropletSettlingTime.Value = Constants.Defines.UNKNOWN;
                _gasMinFlowPath.Value = Constants.Defines.UNKNOWN;
                _calcDropDiameter.Value = Constants.Defines.UNKNOWN;

                if (_propMethod.Value != "User Specified")
                {
                    _gasDensity.CalculationValue = Constants.Defines.UNKNOWN;
                    _gasViscosity.CalculationValue = Constants.Defines.UNKNOWN;
                    _vapourFraction.CalculationValue = Constants.Defines.UNKNOWN;
                    UpdateFlows(null);
                }
                _resultsok = false;
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            if (Local)
            {
                GetCase().IsDirty = true;
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);

                GetCase().SealDrums.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                if (fswFlaresim.LastFocus != null)
                    fswFlaresim.LastFocus.Focus();
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Gets the _gasDensity of this Seal Drum
        /// </summary>
        public dimnumber GasDensity
        {
            get { return _gasDensity; }
        }

        /// <summary>
        /// Gets the _gasViscosity of this Seal Drum
        /// </summary>
        public dimnumber GasViscosity
        {
            get { return _gasViscosity; }
        }

        /// <summary>
        /// Gets the _sealLiqDensity of this Seal Drum
        /// </summary>
        public dimnumber SealLiquidDensity
        {
            get { return _sealLiqDensity; }
        }

        /// <summary>
        /// Gets the _massFlow of this Seal Drum
        /// </summary>
        public dimnumber GasMassFlow
        {
            get { return _gasFlowMass; }
        }
        
        /// <summary>
        /// Gets the volumeFlow of this Seal Drum
        /// </summary>
        public dimnumber GasVolumeFlow
        {
            get { return _gasFlowVolume; }

        }
        
        /// <summary>
        /// Gets the _propMethod of this Seal Drum
        /// </summary>
        public stringvalue PropertyMethod
        {
            get { return _propMethod; }
        }
        
        /// <summary>
        /// Gets the _fluidTemperature of this Seal Drum
        /// </summary>
        public dimnumber Temperature
        {
            get { return _fluidTemperature; }
        }

        /// <summary>
        /// Gets the _fluidPressure of this Seal Drum
        /// </summary>
        public dimnumber Pressure
        {
            get { return _fluidPressure; }
        }

        /// <summary>
        /// Gets the _vaporFraction of this Seal Drum
        /// </summary>
        public dimnumber VapourFraction
        {
            get { return _vapourFraction; }
        }

        /// <summary>
        /// Gets the type of calculation for this Seal Drum (Sizing/Rating)
        /// </summary>
        public stringvalue CalculationType
        {
            get { return _calcType; }
        }

        /// <summary>
        /// Gets the type of this Seal Drum (Horizontal etc...)
        /// </summary>
        public stringvalue SealDrumType
        {
            get { return _sealdrumType; }
        }
        
        /// <summary>
        /// Gets the Method for calculating settling velocity using entered droplet
        /// diameter
        /// </summary>
        public stringvalue SettlingVelocityMethod
        {
            get { return _settlingVelocityMethod; }
        }

        /// <summary>
        /// Gets the EndType of this Seal Drum
        /// </summary>
        public stringvalue EndType
        {
            get { return _endType; }
        }

        /// <summary>
        /// Gets the _postiveDeltaPSize of this Seal Drum
        /// </summary>
        public dimnumber PositiveDeltaPSize
        {
            get { return _positiveDeltaPSize; }
        }

        /// <summary>
        /// Gets the _negativeDeltaPSize of this Seal Drum
        /// </summary>
        public dimnumber NegativeDeltaPSize
        {
            get { return _negativeDeltaPSize; }
        }

        /// <summary>
        /// Gets the _diplegHeightFromBase of this Seal Drum
        /// </summary>
        public dimnumber DiplegHeightFromBase
        {
            get { return _diplegHeightFromBase; }
        }

        /// <summary>
        /// Gets the _vapourDisengagementMultipler of this Seal Drum
        /// </summary>
        public dimnumber VapourDisengagementMultipler
        {
            get { return _vapourDisengagementMultipler; }
        }

        /// <summary>
        /// Gets the _LDRatio of this Seal Drum
        /// </summary>
        public dimnumber LDRatio
        {
            get { return _LDRatio; }
        }

        /// <summary>
        /// Gets the _dropletDiameter of this Seal Drum
        /// </summary>
        public dimnumber DropletDiameter
        {
            get { return _dropletDiameter; }
        }

        /// <summary>
        /// Gets the _length of this Seal Drum
        /// </summary>
        public dimnumber Length
        {
            get { return _length; }
        }

        /// <summary>
        /// Gets the _diameter of this Seal Drum
        /// </summary>
        public dimnumber Diameter
        {
            get { return _diameter; }
        }

        /// <summary>
        /// Gets the _dipleg height of this Seal Drum
        /// </summary>
        public dimnumber DiplegHeight
        {
            get { return _diplegHeight; }
        }

        /// <summary>
        /// Gets the _sealDepth of this Seal Drum
        /// </summary>
        public dimnumber SealDepth
        {
            get { return _sealDepth; }
        }

        /// <summary>
        /// Gets the _liquidHeight of this Seal Drum
        /// </summary>
        public dimnumber LiquidHeight
        {
            get { return _liquidHeight; }
        }

        /// <summary>
        /// Gets flag indicating whether or not to use the calculated dropletdiameters
        /// settling velocity by the user entered dropletdiameters settling velocity
        /// </summary>
        public bool UseSettlingVelocity
        {
            get
            {
                if (_settlingVelocityMethod.Value == "<Not Used>")
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Gets flag indicating whether or not to use the nominal inlet nozzle dimensions
        /// </summary>
        public boolvalue InNozzleUseNominal
        {
            get { return _inUseNominal; }
        }
        
        /// <summary>
        /// Gets the inlet nozzle velocity
        /// </summary>
        public dimnumber InNozzleCalcVelocity
        {
            get { return _inNozCalcVelocity; }
        }
        
        /// <summary>
        /// Gets the inlet nozzle schedule
        /// </summary>
        public stringvalue InNozzleSchedule
        {
            get { return _inNozSch; }
        }

        /// <summary>
        /// Gets the schedule object of the inlet nozzle of this Seal Drum
        /// </summary>
        public Schedule InNozzleScheduleObj
        {
            get { return _inNozSchObj; }
        }

        /// <summary>
        /// Gets the inner diameter of the inlet nozzle of this Seal Drum
        /// </summary>
        public dimnumber InNozzleIntDiameter
        {
            get { return _inNozID; }
        }

              
        /// <summary>
        /// Gets the nominal diameter of the inlet nozzle of this Seal Drum
        /// </summary>
        public stringvalue InNozzleNomDiameter
        {
            get { return _inNozND; }
        }

        /// <summary>
        /// Gets the inlet nozzle elbow bend ratio.
        /// </summary>
        public dimnumber InNozzleBendRatio
        {
            get { return _inNozBendRatio; }
        }

        /// <summary>
        /// Gets the wall thickness of the inlet nozzle of this Seal Drum
        /// </summary>
        public dimnumber InNozzleWallThickness
        {
            get { return _inNozWallThickness; }
        }

        /// <summary>
        /// Gets the location of the inlet nozzle
        /// </summary>
        public dimnumber InNozzleLocation
        {
            get { return _inNozLocation; }
        }

        /// <summary>
        /// Gets the method for calculating the inlet nozzle's elbow volume 
        /// </summary>
        public stringvalue ElbowVolumeMethod
        {
            get { return _elbowVolumeMethod; }
        }

        public stringvalue HeaderEntry
        {
            get { return _headerEntry; }
        }
        
        /// <summary>
        /// Gets flag indicating whether or not to use the nominal outlet nozzle dimensions
        /// </summary>
        public boolvalue OutNozzleUseNominal
        {
            get { return _outUseNominal; }
        }

        /// <summary>
        /// Gets the outlet nozzle velocity
        /// </summary>
        public dimnumber OutNozzleCalcVelocity
        {
            get { return _outNozCalcVelocity; }
        }

        /// <summary>
        /// Gets the outlet nozzle schedule
        /// </summary>
        public stringvalue OutNozzleSchedule
        {
            get { return _outNozSch; }
        }

        /// <summary>
        /// Gets the schedule object of the outlet nozzle of this Seal Drum
        /// </summary>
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
        
        /// <summary>
        /// Gets the calculated drum vessel length tan-tan
        /// </summary>
        public dimnumber CalcLengthTanTan
        {
            get { return _calcLengthTanTan; }
        }

        /// <summary>
        /// Gets the calculated drum diameter
        /// </summary>
        public dimnumber CalcDiameter
        {
            get { return _calcDiameter; }
        }

        /// <summary>
        /// Gets the calculated dipleg height
        /// </summary>
        public dimnumber CalcDiplegHeight
        {
            get { return _calcDiplegHeight; }
        }

        /// <summary>
        /// Gets the calculated L/D ratio
        /// </summary>
        public dimnumber CalcLDRatio
        {
            get { return _calcLDRatio; }
        }

        /// <summary>
        /// Gets a string representation of whether or not the drum is the correct capacity
        /// </summary>
        public stringvalue SufficientCapacity
        {
            get { return _sufficientCapacity; }
        }

        /// <summary>
        /// Gets the calculated seal depth
        /// </summary>
        public dimnumber CalcSealDepth
        {
            get { return _calcSealDepth; }
        }

        /// <summary>
        /// Gets the calculated +ve delta P
        /// </summary>
        public dimnumber CalcPositiveDeltaP
        {
            get { return _calcPositiveDeltaP; }
        }

        /// <summary>
        /// Gets the calculated -ve delta P
        /// </summary>
        public dimnumber CalcNegativeDeltaP
        {
            get { return _calcNegativeDeltaP; }
        }

        /// <summary>
        /// Gets the calculated liquid height
        /// </summary>
        public dimnumber CalcLiquidHeight
        {
            get { return _calcLiquidHeight; }
        }

        /// <summary>
        /// Gets the calculated liquid height of just the dipleg
        /// </summary>
        public dimnumber CalcDiplegLiquidHeight
        {
            get { return _calcDiplegLiquidHeight; }
        }

        /// <summary>
        /// Gets the calculated liquid volume
        /// </summary>
        public dimnumber CalcLiquidVolume
        {
            get { return _calcLiquidVolume; }
        }

        /// <summary>
        /// Gets the minimum gas x-section area
        /// </summary>
        public dimnumber MinXSectionArea
        {
            get { return _minXSectionArea; }
        }
        
        /// <summary>
        /// Gets the calculated gas x-section area
        /// </summary>
        public dimnumber CalcXSectionArea
        {
            get { return _calcXSectionArea; }
        }

        /// <summary>
        /// Gets the minimum gas disengagement height
        /// </summary>
        public dimnumber MinGasDisengagementHeight
        {
            get { return _minGasDisengagementHeight; }
        }

        /// <summary>
        /// Gets the calculated gas disengagement height
        /// </summary>
        public dimnumber CalcGasDisengagementHeight
        {
            get { return _calcGasDisengagementHeight; }
        }

        /// <summary>
        /// Gets the calculated gas droplet diameter
        /// </summary>
        public dimnumber CalcDropDiameter
        {
            get { return _calcDropDiameter; }
        }


        /// <summary>
        /// Gets the calculated gas flow path
        /// </summary>
        public dimnumber GasActFlowPath
        {
            get { return _gasActFlowPath; }
        }
        
        /// <summary>
        /// Gets the calculated gas superficial velocity
        /// </summary>
        public dimnumber GasSuperficialVelocity
        {
            get { return _gasSuperficialVelocity; }
        }

        /// <summary>
        /// Gets the calculated droplet settling height
        /// </summary>
        public dimnumber DropletSettlingHeight
        {
            get { return _dropletSettlingHeight; }
        }

        /// <summary>
        /// Gets the calculated droplet settling velocity
        /// </summary>
        public dimnumber DropletSettlingVelocity
        {
            get { return _dropletSettlingVelocity; }
        }

        /// <summary>
        /// Gets the calculated droplet settling time
        /// </summary>
        public dimnumber DropletSettlingTime
        {
            get { return _dropletSettlingTime; }
        }

        /// <summary>
        /// Gets the minimum gas flow path
        /// </summary>
        public dimnumber GasMinFlowPath
        {
            get { return _gasMinFlowPath; }
        }

        /// <summary>
        /// Gets the stringvalue of the layout file used for the seal report
        /// </summary>
        public stringvalue LayoutFile
        {
            get { return _layoutFile; }
        }

        /// <summary>
        /// Returns select layout file string + full path name
        /// </summary>
        public string LayoutFileFull
        {
            get
            {
                if (_layoutFile.Value.Contains("\\"))
                {
                    return _layoutFile.Value;
                }

                return fswFlaresim.AppFolderPath + globals.FSWAppFolder + _layoutFile.Value;

            }
        }


        /// <summary>
        /// Gets the Description on the Seal Report (Layout tab)
        /// </summary>
        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        /// <summary>
        /// returns the layout option class used in the generate layout drawing tag
        /// </summary>
        public drumLayoutOpt LayoutOpt
        {
            get { return _layoutOpt; }
        }

        /// <summary>
        /// Gets the flag indicating whether or not to use the layout file
        /// </summary>
        public boolvalue UseLayoutFile
        {
            get { return _useLayoutFile; }
        }

        public thermoBase ThermoObject
        {
            get { return _thermoObj; }
        }
        
        /// <summary>
        /// Called when the fswComposition wants to alert its owner to say that its
        /// composition has changed.
        /// </summary> 
        public void CompChanged()
        {
            if (_fluidComp.Count > 0)
                _hasComp = true;
            else
                _hasComp = false;
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }

        /// <summary>
        /// Gets the fswComposition of this Seal Drum
        /// </summary>
        public fswComposition Composition
        {
            get { return _fluidComp; }
        }

        public bool HasComposition
        {
            get
            {
                if (_propMethod.Value == "User Specified")
                    return false;
                return _hasComp;
            }
        }
        #endregion
        #region Callbacks
        /// <summary>
        /// Notify callback for a property method change
        /// </summary>
        /// <param name="Sender">The stringvalue source to the callback priniciple</param>
        public void NotifyPropMethod(stringvalue Sender)
        {
            if (_thermoObj != null)
            {
                _thermoObj.Dispose();
                _thermoObj = null;
            }
            if (_propMethod.Value != "User Specified")
            {
                _thermoObj = fswFlaresim.CreateThermoObjectDrum(this, _propMethod.Value);
                _gasDensity.CalculationValue = Constants.Defines.UNKNOWN;
                _gasViscosity.CalculationValue = Constants.Defines.UNKNOWN;
                _vapourFraction.CalculationValue = Constants.Defines.UNKNOWN;
            }
            if (_sealdrumView != null)
            {
                _sealdrumView.UpdateThermoView();
            }
            UpdateFlows(null);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }



        /// <summary>
        /// Notify callback for the change of an input value that has to do with
        /// the default values of certain inputs
        /// </summary>
        /// <param name="Sender">The stringvalue source to the callback priniciple</param>
        public void UpdateDefaults(stringvalue Sender)
        {

            if(_sealdrumType.Value == "Horizontal")
            { 
                _headerEntry.FixedValue = "Top";
            }
            else if ( _sealdrumType.Value == "Stack Base")
            {
                _headerEntry.FixedValue = "Side";
            }
            else
            {
                _headerEntry.Status = globals.StatusEnum.dnsFixDefault;
            }

            if ( _sealdrumType.Value == "Vertical" && _LDRatio.IsUnknown)
            {
                _LDRatio.FixedDefaultValue = 3;
            }

            if (CalcFlows())
            {
                CalcNozzles();
            }
        }

        /// <summary>
        /// Notify callback for the change of an input value that has to do with
        /// the calculated depths of the seal
        /// </summary>
        /// <param name="Sender">The dimnumber source to the callback priniciple</param>
        public void UpdateDepths(dimnumber Sender)
        {
            if (Sender == _sealDepth)
            {
                _liquidHeight.Value = Constants.Defines.UNKNOWN;
            }
            if (Sender == _liquidHeight)
            {
                _sealDepth.Value = Constants.Defines.UNKNOWN;
            }
        }
        
        /// <summary>
        /// Notify callback for the change of an input value that has to do with
        /// the bisection of gas flow
        /// </summary>
        /// <param name="Sender">The dimnumber source to the callback priniciple</param>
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
            else if (Sender == null)
            {
                if (_gasFlowMass.Status == globals.StatusEnum.dnsCalculated)
                    _gasFlowMass.CalculationValue = Constants.Defines.UNKNOWN;
                if (_gasFlowVolume.Status == globals.StatusEnum.dnsCalculated)
                    _gasFlowVolume.CalculationValue = Constants.Defines.UNKNOWN;
            }
            if (CalcFlows())
            {
                CalcNozzles();
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }
        
        /// <summary>
        /// Notify callback for the change of an input value that has to do with
        /// the nozzle dimensions
        /// </summary>
        /// <param name="Sender">The dimnumber source to the callback priniciple</param>
        public void UpdateNozzle(dimnumber Sender)
        {
            if (Sender == _inNozID)
            {
                if(_diplegHeightFromBase.Status == globals.StatusEnum.dnsCalcDefault)
                {
                    _diplegHeightFromBase.DefaultedValue = _inNozID.Value * 1;
                }
                
                _inNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;
                if (CalcFlows())
                {
                    _inNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_inNozID.Value);
                }
            }
            else if (Sender == _outNozID)
            {
                _outNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;
                if (CalcFlows())
                {
                    _outNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_outNozID.Value);
                }
            }
        }

        /// <summary>
        /// Notify callback for the toggling of the 'Use Nominal' input value on the
        /// nozzle groups.
        /// </summary>
        /// <param name="Sender">The boolvalue source to the callback priniciple</param>
        public void UpdateUseSchedule(boolvalue Sender)
        {
            if (Sender == _inUseNominal)
            {
                if (_inUseNominal.Value)
                {
                    _inNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;
                    _inNozND.ValidateString(_inNozSchObj.GetNomDiameter(_inNozID.Value), false);
                }
                else
                {
                    if (_inNozND.Value == "<Not Set>")
                    {
                        _inNozID.SpecifiedValue = 0.154; // 6 inch nominal
                        _inNozWallThickness.SpecifiedValue = 0.00711; // Schedule 40
                    }
                    else
                    {
                        _inNozID.SpecifiedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);
                        _inNozWallThickness.SpecifiedValue = _inNozSchObj.GetWallThickness(_inNozND.Value);
                        _inNozND.CalculationValue = "<Not Set>";
                    }
                    UpdateNozzle(_inNozID);
                }
            }
            else if (Sender == _outUseNominal)
            {
                if (_outUseNominal.Value)
                {
                    _outNozCalcVelocity.CalculationValue = Constants.Defines.UNKNOWN;
                    _outNozND.ValidateString(_outNozSchObj.GetNomDiameter(_outNozID.Value), false);
                }
                else
                {
                    if (_outNozND.Value == "<Not Set>")
                    {
                        _outNozID.SpecifiedValue = 0.154; // 6 inch nominal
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

        /// <summary>
        /// Notify callback for the nozzle nominal diameters
        /// </summary>
        /// <param name="Sender">The stringvalue source to the callback priniciple</param>
        public void UpdateDiams(stringvalue Sender)
        {
            if (Sender == _inNozND)
            {
                if (_inUseNominal.Value)
                {
                    _inNozID.FixedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);
                    _inNozWallThickness.FixedValue = _inNozSchObj.GetWallThickness(_inNozND.Value);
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
                    _inNozSchObj = fswFlaresim.Schedules.GetSchedule("STD");
                _inNozND.ReplaceChoices("<Not Set>|" + _inNozSchObj.DiameterText);
                if (_inUseNominal.Value)
                {
                    _inNozND.SpecifiedValue = _inNozSchObj.GetNomDiameter(_inNozID.Value);
                    _inNozID.FixedValue = _inNozSchObj.GetIntDiameter(_inNozND.Value);
                    _inNozWallThickness.FixedValue = _inNozSchObj.GetWallThickness(_inNozND.Value);
                    UpdateNozzle(_inNozID);
                }
            }
            else if (Sender == _outNozSch)
            {
                _outNozSchObj = fswFlaresim.Schedules.GetSchedule(_outNozSch.Value);
                if (_outNozSchObj == null)
                    _outNozSchObj = fswFlaresim.Schedules.GetSchedule("STD");
                _outNozND.ReplaceChoices("<Not Set>|" + _outNozSchObj.DiameterText);
                if (_outUseNominal.Value)
                {
                    _outNozND.SpecifiedValue = _outNozSchObj.GetNomDiameter(_outNozID.Value);
                    _outNozID.FixedValue = _outNozSchObj.GetIntDiameter(_outNozND.Value);
                    UpdateNozzle(_outNozID);
                }
            }
        }

        public void UpdateCompBasis(stringvalue Sender)
        {
            if (_compBasis.Value == "Mole")
                _fluidComp.CompositionBasis = globals.fswBasis.bMole;
            if (_compBasis.Value == "Mass")
                _fluidComp.CompositionBasis = globals.fswBasis.bMass;
        }

        /// <summary>
        /// Instantiate a new instance of the seal report associated with this fsw Seal Drum object
        /// </summary>
        public void ShowSealReport()
        {
            if (_gSealView != null)
            {
                _gSealView.Close();
            }
            _gSealView = new viewSealReport2(this);
            _gSealView.Show();

        }

        /// <summary>
        /// General clean up once no longer using Seal report (when closed the list should be removed or set to null for simplicity)
        /// </summary>
        public void ClosedSealReport()
        {
            _gSealView = null;
        }
        #endregion
        #region Save load and conversion
        /// <summary>
        /// Handle the reading on an XML file section 
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {
                // Name and Activation
                _name = (string)El.Attribute("Name");
                _isactive.XmlRead(El, "Active", true);

                // Case Flows
                XElement Flow = El.Element("Flows");
                if (Flow != null)
                {
                    _gasFlowMass.XmlRead(Flow, "GasFlowMass", true);
                    _gasFlowVolume.XmlRead(Flow, "GasFlowVolume", true);
                }
                else
                    throw new fsexFileException("Error reading KO Drum Flows");

                // Properties
                XElement Props = El.Element("Properties");
                if (Props != null)
                {
                    _propMethod.XmlRead(Props, "PropertyOption", true);

                    // VMG is no longer supported; older files default to the Symmetry engine
                    if(_propMethod.Value == "")
                    {
                        if (Props.Element("PropertyOption")?.Value == "VMG")
                            _propMethod.Value = "Symmetry Fluids Engine";
                    }

                    _gasDensity.XmlRead(Props, "GasDensity", true);
                    _gasViscosity.XmlRead(Props, "GasViscosity", true);
                    _sealLiqDensity.XmlRead(Props, "SealLiquidDensity", true);
                    _fluidPressure.XmlRead(Props, "FluidPressure", true);
                    _fluidTemperature.XmlRead(Props, "FluidTemperature", true);

                    _vapourFraction.XmlRead(Props, "VapourFraction", false);
                    if(GetCase().FileVersionRead < 6)
                    _flashMethod.XmlRead(Props, "FlashMethod", true);
                }
                else
                    throw new fsexFileException("Error reading KO Drum Properties");

                // Composition
                XElement Comp = El.Element("Composition");
                if (Comp != null)
                {
                    _hasComp = true;
                    _fluidComp.XmlRead(Comp, false);
                }

                if (GetCase().FileVersionRead >= 6)
                {
                    XElement Thermo = El.Element("Thermo");
                    if (Thermo != null && _propMethod.Value != "User Specified")
                    {
                        _thermoObj = fswFlaresim.CreateThermoObjectDrum(this, _propMethod.Value);
                        _thermoObj.XmlRead(Thermo);
                    }
                }


                #region read recall seal drum
                // Details
                XElement Det = El.Element("Details");
                if (Det != null)
                {
                    _calcType.XmlRead(Det, "CalculationType", true);
                    _sealdrumType.XmlRead(Det, "VesselType", true);
                    _settlingVelocityMethod.XmlRead(Det, "SettlingVelocityMethod", true);
                    _endType.XmlRead(Det, "EndType", true);
                    _length.XmlRead(Det, "Length", true);
                    _diameter.XmlRead(Det, "DiameterRate", true);
                    _positiveDeltaPSize.XmlRead(Det, "PositiveDeltaPSize", true);
                    _negativeDeltaPSize.XmlRead(Det, "NegativeDeltaPSize", true);
                    _diplegHeightFromBase.XmlRead(Det, "DiplegHeightFromBase", true);
                    _vapourDisengagementMultipler.XmlRead(Det, "VapourDisengagementMultiplier", true);
                    _diplegHeight.XmlRead(Det, "DiplegHeight", true);
                    _sealDepth.XmlRead(Det, "SealDepth", true);
                    _liquidHeight.XmlRead(Det, "LiquidHeight", true);       
                    _LDRatio.XmlRead(Det, "LOverD", true);
                    _dropletDiameter.XmlRead(Det, "DropletDiameter", true);
                }
                else
                    throw new fsexFileException("Error reading KO Drum Details");            
                
                // Nozzles
                XElement Noz = El.Element("Nozzles");
                if (Noz != null)
                {
                    _inUseNominal.XmlRead(Noz, "InletNozzleUseNominal", true, true);
                    _inNozCalcVelocity.XmlRead(Noz, "InletNozzleCalcVelocity", true);
                    _inNozSch.XmlRead(Noz, "InletNozzleSchedule", true);
                    _inNozID.XmlRead(Noz, "InletNozzleIntDiameter", true);
                    _inNozND.XmlRead(Noz, "InletNozzleNomDiameter", true);
                    _inNozWallThickness.XmlRead(Noz, "InletNozzleWallThickness", true);
                    _inNozBendRatio.XmlRead(Noz, "InletNozzleElbowRadiusRatio", true);
                    _inNozLocation.XmlRead(Noz, "InletNozzleLocation", true);
                    _elbowVolumeMethod.XmlRead(Noz, "ElbowVolumeMethod", true);
                    _headerEntry.XmlRead(Noz, "HeaderEntry", true);

                    _outUseNominal.XmlRead(Noz, "OutletNozzleUseNominal", true, true);
                    _outNozCalcVelocity.XmlRead(Noz, "OutletNozzleCalcVelocity", true);
                    _outNozSch.XmlRead(Noz, "OutletNozzleSchedule", true);
                    _outNozID.XmlRead(Noz, "OutletNozzleIntDiameter", true);
                    _outNozND.XmlRead(Noz, "OutletNozzleNomDiameter", true);
                }
                else
                    throw new fsexFileException("Error reading KO Drum Nozzle Data");


                // Results
                XElement Resu = El.Element("Results");
                if (Resu != null)
                {
                    _calcDiameter.XmlRead(Resu, "CalcDiameter", false);
                    _calcLengthTanTan.XmlRead(Resu, "LengthTanTan", false);
                    _calcLDRatio.XmlRead(Resu, "CalcLDRatio", false);
                    _calcDiplegHeight.XmlRead(Resu, "CalcDiplegHeight", false);
                    _sufficientCapacity.XmlRead(Resu, "SufficientCapacity", false);
                    _calcSealDepth.XmlRead(Resu, "CalcSealDepth", false);
                    _calcPositiveDeltaP.XmlRead(Resu, "CalcPositiveDeltaP", false);
                    _calcNegativeDeltaP.XmlRead(Resu, "CalcNegativeDeltaP", false);
                    _calcLiquidHeight.XmlRead(Resu, "CalcLiquidHeight", false);
                    _calcLiquidVolume.XmlRead(Resu, "CalcLiquidVolume", false);
                    _calcDiplegLiquidHeight.XmlRead(Resu, "CalcDiplegLiquidHeight", false);

                    _minXSectionArea.XmlRead(Resu, "MinXSectionArea", false);
                    _calcXSectionArea.XmlRead(Resu, "CalcXSectionArea", false);
                    _minGasDisengagementHeight.XmlRead(Resu, "MinGasDisengagementHeight", false);
                    _calcGasDisengagementHeight.XmlRead(Resu, "CalcGasDisengagementHeight", false);
                    _calcDropDiameter.XmlRead(Resu, "CalcDropletDiameter", false);
                    _gasMinFlowPath.XmlRead(Resu, "GasMinFlowPath", false);
                    _gasActFlowPath.XmlRead(Resu, "GasActualFlowPath", false);
                    _gasSuperficialVelocity.XmlRead(Resu, "GasSuperficialVelocity", false);
                    _dropletSettlingHeight.XmlRead(Resu, "DropletSettlingHeight", false);
                    _dropletSettlingVelocity.XmlRead(Resu, "DropletSettlingVelocity", false);
                    _dropletSettlingTime.XmlRead(Resu, "DropletSettlingTime", false);

                    El.Add(Resu);
                }
                else
                    throw new fsexFileException("Error reading KO Drum Results");
                #endregion
                // Report
                XElement Report = El.Element("Report");
                if (Report != null)
                {
                    string _desctemp = Report.Element("Description").Value;
                    _desc = _desctemp.Replace("\n", "\r\n");

                    _layoutFile.XmlRead(Report, "LayoutFile", true);
                    _layoutOpt.XmlRead(Report);
                }

                _resultsok = !_calcLengthTanTan.IsUnknown;

            }
            catch(fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading KO Drum", e);
            }
        }

        /// <summary>
        /// Called after the entire case has been recalled from an XML into custom
        /// objects, allows fixup of values that may have changed between versions
        /// </summary>
        public void RecallFixUp()
        {
            if (GetCase().FileVersionRead < 6 && _propMethod.Value == "REFPROP")
            {
                _thermoObj = fswFlaresim.CreateThermoObjectDrum(this, "REFPROP");
                ((thermoRefprop)_thermoObj).FlashMethod.Value = _flashMethod.Value;
            }
            _compBasis.Value = _fluidComp.CompositionBasisString;
        }

        /// <summary>
        /// Handle the save of this XML section of the actual case study
        /// </summary>
        public void XmlSave(XElement caseEl)
        {

            try
            {
                // Name and Activation 
                XElement KODel = new XElement("SealDrum", new XAttribute("Name", _name));
                _isactive.XmlSave(KODel, "Active");

                // Case Flows
                XElement Flow = new XElement("Flows");
                if (Flow != null)
                {
                    _gasFlowMass.XmlSave(Flow, "GasFlowMass");
                    _gasFlowVolume.XmlSave(Flow, "GasFlowVolume");
                    KODel.Add(Flow);
                }
                else
                    throw new fsexFileException("Error saving KO Drum Flows");

                // Properties
                XElement Props = new XElement("Properties");
                if (Props != null)
                {
                    _propMethod.XmlSave(Props, "PropertyOption");
                    _gasDensity.XmlSave(Props, "GasDensity");
                    _gasViscosity.XmlSave(Props, "GasViscosity");
                    _sealLiqDensity.XmlSave(Props, "SealLiquidDensity");
                    _fluidPressure.XmlSave(Props, "FluidPressure");
                    _fluidTemperature.XmlSave(Props, "FluidTemperature");
                    
                    _vapourFraction.XmlSave(Props, "VapourFraction");
                    KODel.Add(Props);
                }
                else
                    throw new fsexFileException("Error saving Seal Drum Properties");

                // Composition
                if (_hasComp)
                {
                    XElement Comp = new XElement("Composition");
                    _fluidComp.XmlSave(Comp);
                    KODel.Add(Comp);
                }


                XElement Thermo = new XElement("Thermo", new XAttribute("Method", _propMethod.Value));
                if (_thermoObj != null)
                {
                    _thermoObj.XmlSave(Thermo);
                }
                KODel.Add(Thermo);

                #region Save recall seal drum
                // Details
                XElement Det = new XElement("Details");
                if (Det != null)
                {
                    _calcType.XmlSave(Det, "CalculationType");
                    _sealdrumType.XmlSave(Det, "VesselType");
                    _settlingVelocityMethod.XmlSave(Det, "SettlingVelocityMethod");
                    _endType.XmlSave(Det, "EndType");
                    _length.XmlSave(Det, "Length");
                    _diameter.XmlSave(Det, "DiameterRate");
                    _positiveDeltaPSize.XmlSave(Det, "PositiveDeltaPSize");
                    _negativeDeltaPSize.XmlSave(Det, "NegativeDeltaPSize");
                    _diplegHeightFromBase.XmlSave(Det, "DiplegHeightFromBase");
                    _vapourDisengagementMultipler.XmlSave(Det, "VapourDisengagementMultiplier");
                    _diplegHeight.XmlSave(Det, "DiplegHeight");
                    _sealDepth.XmlSave(Det, "SealDepth");
                    _liquidHeight.XmlSave(Det, "LiquidHeight");
                    _LDRatio.XmlSave(Det, "LOverD");
                    _dropletDiameter.XmlSave(Det, "DropletDiameter");

                    KODel.Add(Det);
                }
                else
                    throw new fsexFileException("Error saving KO Drum Details");


                // Nozzles
                XElement Noz = new XElement("Nozzles");
                if (Noz != null)
                {
                    _inUseNominal.XmlSave(Noz, "InletNozzleUseNominal");
                    _inNozCalcVelocity.XmlSave(Noz, "InletNozzleCalcVelocity");
                    _inNozSch.XmlSave(Noz, "InletNozzleSchedule");
                    _inNozID.XmlSave(Noz, "InletNozzleIntDiameter");
                    _inNozND.XmlSave(Noz, "InletNozzleNomDiameter");
                    _inNozWallThickness.XmlSave(Noz, "InletNozzleWallThickness");
                    _inNozBendRatio.XmlSave(Noz, "InletNozzleElbowRadiusRatio");
                    _inNozLocation.XmlSave(Noz, "InletNozzleLocation");
                    _elbowVolumeMethod.XmlSave(Noz, "ElbowVolumeMethod");
                    _headerEntry.XmlSave(Noz, "HeaderEntry");
                   
                    _outUseNominal.XmlSave(Noz, "OutletNozzleUseNominal");
                    _outNozCalcVelocity.XmlSave(Noz, "OutletNozzleCalcVelocity");
                    _outNozSch.XmlSave(Noz, "OutletNozzleSchedule");
                    _outNozID.XmlSave(Noz, "OutletNozzleIntDiameter");
                    _outNozND.XmlSave(Noz, "OutletNozzleNomDiameter");

                    KODel.Add(Noz);
                }
                else
                    throw new fsexFileException("Error saving KO Drum Nozzle Data");

                // Results
                XElement Resu = new XElement("Results");
                if (Resu != null)
                {
                    _calcDiameter.XmlSave(Resu, "CalcDiameter");
                    _calcLengthTanTan.XmlSave(Resu, "LengthTanTan");
                    _calcLDRatio.XmlSave(Resu, "CalcLDRatio");
                    _calcDiplegHeight.XmlSave(Resu, "CalcDiplegHeight");
                    _sufficientCapacity.XmlSave(Resu, "SufficientCapacity");
                    _calcSealDepth.XmlSave(Resu, "CalcSealDepth");
                    _calcPositiveDeltaP.XmlSave(Resu, "CalcPositiveDeltaP");
                    _calcNegativeDeltaP.XmlSave(Resu, "CalcNegativeDeltaP");
                    _calcLiquidHeight.XmlSave(Resu, "CalcLiquidHeight");
                    _calcLiquidVolume.XmlSave(Resu, "CalcLiquidVolume");
                    _calcDiplegLiquidHeight.XmlSave(Resu, "CalcDiplegLiquidHeight");

                    _minXSectionArea.XmlSave(Resu, "MinXSectionArea");
                    _calcXSectionArea.XmlSave(Resu, "CalcXSectionArea");
                    _minGasDisengagementHeight.XmlSave(Resu, "MinGasDisengagementHeight");
                    _calcGasDisengagementHeight.XmlSave(Resu, "CalcGasDisengagementHeight");
                    _calcDropDiameter.XmlSave(Resu, "CalcDropletDiameter");
                    _gasMinFlowPath.XmlSave(Resu, "GasMinFlowPath");
                    _gasActFlowPath.XmlSave(Resu, "GasActualFlowPath");
                    _gasSuperficialVelocity.XmlSave(Resu, "GasSuperficialVelocity");
                    _dropletSettlingHeight.XmlSave(Resu, "DropletSettlingHeight");
                    _dropletSettlingVelocity.XmlSave(Resu, "DropletSettlingVelocity");
                    _dropletSettlingTime.XmlSave(Resu, "DropletSettlingTime");

                    KODel.Add(Resu);
                }
                else
                    throw new fsexFileException("Error saving KO Drum Results");
                #endregion

                // Report
                XElement Report = new XElement("Report", new XElement("Description", _desc));
                _layoutFile.XmlSave(Report, "LayoutFile");
                _layoutOpt.XmlSave(Report);

                KODel.Add(Report);

                caseEl.Add(KODel);
            }
            catch(fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error saving KODrum", e);
            }
        }
        #endregion


        #region Calculation Methods
        /// <summary>
        /// Internal method to prepare method
        /// </summary>
        public void PreCalculate()
        {
            if (_propMethod.Value != "User Specified" && _thermoObj != null)
            {
                if(!_thermoObj.PreCalculate())
                {
                    if(UseSettlingVelocity)
                        throw new fsexFlaresimException("Unable to calculate properties, thermo package failed to initialise");
                }
            }

            // Sort out options first
            if (_calcType.Value == "Rating")
            {
                if (generics.IsUnknown(_sealDepth.Value))
                {
                    _sealDepth.CalculationValue = _liquidHeight.CalculationValue - _diplegHeightFromBase.CalculationValue;
                }
                else if(generics.IsUnknown(_liquidHeight.Value))
                {
                    _liquidHeight.CalculationValue = _sealDepth.CalculationValue + _diplegHeightFromBase.CalculationValue;
                }

                if (_sealDepth.Value < 0.0)
                    throw new fsexFlaresimException(String.Format("Seal Drum {0}: Seal Depth less than 0.0, seal drum will not work", Name));

                if (_sealdrumType.Value == "Horizontal")
                {
                    // Check dipleg height and liquid height vs Diameter
                    double param_ = _diameter.Value;
                    if (_diplegHeightFromBase.Value > param_)
                        throw new fsexFlaresimException(String.Format("Seal Drum {0}: Dipleg height from base cannot be greater than diameter", Name));
                    if (_liquidHeight.Value > param_)
                        throw new fsexFlaresimException(String.Format("Seal Drum {0}: Liquid height cannot be greater than diameter", Name));


                }
                else
                {
                    // Check dipleg height and liquid height vs Length
                    double param_ = _length.Value;
                    if (_diplegHeightFromBase.Value > param_)
                        throw new fsexFlaresimException(String.Format("Seal Drum {0}: Dipleg height from base cannot be greater than length", Name));
                    if (_liquidHeight.Value > param_)
                        throw new fsexFlaresimException(String.Format("Seal Drum {0}: Liquid height cannot be greater than length", Name));

                }
            }

        }
        
        /// <summary>
        /// Internal method to calculate the case class
        /// </summary>
        /// <param name="Local">Flag indicating update of views connected to the fsw Seal Drum object</param>
        public void Calculate(bool Local)
        {
            try
            {
                

                if (_propMethod.Value != "User Specified")
                {
                    double _vapourFractiontemp, _gasDensitytemp, _sealLiqDensitytemp, _viscosityTemp;
                    double Temp = _fluidTemperature.Value;
                    double Pres = _fluidPressure.Value;

                    _thermoObj.TransportProps(Pres, Temp, out _vapourFractiontemp, out _gasDensitytemp, out _sealLiqDensitytemp, out _viscosityTemp);
                    _vapourFraction.CalculationValue = _vapourFractiontemp;
                    _gasDensity.CalculationValue = _gasDensitytemp;
                    _gasViscosity.CalculationValue = _viscosityTemp;



                    if (_vapourFraction.Value < 1)
                    {
                        if (Local)
                            throw new fsexFlaresimException("Flash result shows liquid present. Seal drum calculations require gas phase only");
                        else
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning,
                                string.Format("Seal drum {0} not calculated; flash result shows liquid present", Name)));
                        return;
                    }
                }
                if (!CalcFlows())
                    if (UseSettlingVelocity)
                        return;
                CalcNozzles();
                BaseLiquidSeal sealObj = null;
                switch (_sealdrumType.Value)
                {
                    case "Horizontal":
                        sealObj = new HorizontalLiquidSeal();
                        break;
                    case "Vertical":
                        sealObj = new VerticalLiquidSeal();
                        break;
                    case "Stack Base":
                        sealObj = new VerticalLiquidSeal();
                        break;
                }
                if (sealObj != null)
                {
                    InitialiseSealDrum(sealObj);
                    if (_calcType.Value == "Sizing")
                    {
                        sealObj.DoSizing();
                    }
                    else if (_calcType.Value == "Rating")
                    {
                        sealObj.DoRating();
                    }
                    ExtractResults(sealObj);
                    _resultsok = true;
                }
            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException(String.Format("Unexpected exception calculating KO Drum {0}", Name), e);
            }
        }
        
        /// <summary>
        /// Checks the licence and calculates this Seal Drum on its own
        /// </summary>
        public void CalculateLocal()
        {
            // License Check
            try
            {

                #region checklicense 
                // Only on production build
#if !DEBUG
                int c = 0;
                bool LicensedFlaresim = true;
                if (c == 0)
                {
                    int v = (int)Flaresim.FlaresimThermo.vmg.thermo.eFeature.FeatureFlaresimManager;
                    if (Flaresim.FlaresimThermo.thermoVMGIface.CheckLicense(ref v, 3, false))
                    {
                        if (v != 39)
                            LicensedFlaresim = false;
                    }
                    else LicensedFlaresim = false;


                    if (!LicensedFlaresim)
                    {
                        throw new fsexFlaresimException(string.Format("A valid Flaresim license is required to run."));
                    }
                }
#endif
#endregion

                if (!IsReady())
                    return;

                ClearResults(true);
                PreCalculate();
                Calculate(true);

            }
            catch (Exception)
            {
            }
            finally
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);

                GetCase().SealDrums.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                PostCalculate();
            }
        }

        public void PostCalculate()
        {
            if (_thermoObj != null)
                _thermoObj.PostCalculate();
        }

        private double CalcNozzleVelocity(double ID)
        {
            if (_gasFlowVolume.IsUnknown)
                return Constants.Defines.UNKNOWN;
            return (_gasFlowVolume.Value * 4.0) / (ID * ID * System.Math.PI);
        }

        private bool CalcFlows()
        {
            bool Ok = true;
            try
            {
                if (_gasDensity.IsUnknown || (_gasFlowVolume.IsUnknown && _gasFlowMass.IsUnknown))
                {
                    Ok = false;
                }
                else if (_gasFlowMass.Status == globals.StatusEnum.dnsSpecified)
                {
                    _gasFlowVolume.CalculationValue = _gasFlowMass.Value / _gasDensity.Value;
                }
                else if (_gasFlowVolume.Status == globals.StatusEnum.dnsSpecified)
                {
                    _gasFlowMass.CalculationValue = _gasFlowVolume.Value * _gasDensity.Value;
                }
                return Ok;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Unexpected exception calculating SealDrum gas flow", e);
            }
        }

        /// <summary>
        /// Calculates the nozzle
        /// </summary>
        private void CalcNozzles()
        {
            try
            {
                if (!_inNozID.IsUnknown)
                {
                    _inNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_inNozID.Value);
                }
                if (!_outNozID.IsUnknown)
                {
                    _outNozCalcVelocity.CalculationValue = CalcNozzleVelocity(_outNozID.Value);
                }
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Unexpected exception calculating Nozzle diameters", e);
            }
        }

        private void InitialiseSealDrum(BaseLiquidSeal SD)
        {

            // All in Flaresim Units.

            try
            {
                switch (_endType.Value)
                {
                    case "Ellipsoidal":
                        SD.HeadsLiquidCalculator = new EllipHeads();
                        break;
                    case "Hemispherical":
                        SD.HeadsLiquidCalculator = new HemiHeads();
                        break;
                    case "Flat":
                        SD.HeadsLiquidCalculator = new FlatHeads();
                        break;
                    case "Conical-Flat":
                        SD.HeadsLiquidCalculator = new FlatHeads();
                        break;
                    default:
                        throw new fsexFlaresimException("Unrecognised head type");
                }

                switch (_settlingVelocityMethod.Value)
                {
                    case "API":
                        SD.SettlingVelocityCalculator = new APISettlingVelocity();
                        SD.DropletCritEnabled = true;
                        break;
                    case "GPSA":
                        SD.SettlingVelocityCalculator = new GPSASettlingVelocity();
                        SD.DropletCritEnabled = true;
                        break;
                    case "<Not Used>":
                        SD.SettlingVelocityCalculator = null;
                        SD.DropletCritEnabled = false;
                        break;
                    default:
                        throw new fsexFlaresimException("Unrecognised settling velocity method");
                }
                SD.DropletSize = _dropletDiameter.Value;
                SD.GasDensity = _gasDensity.Value;
                SD.GasViscosity = _gasViscosity.GetValueWithUnits("cP");
                SD.LiquidDensity = _sealLiqDensity.Value;

                SD.GasMassFlowRate = _gasFlowMass.Value;
                SD.InletNozzleDiameter = _inNozID.Value;
                SD.OutletNozzleDiameter = _outNozID.Value;

                SD.DisSpaceMultiplier = _sealdrumType.Value == "Horizontal" ? Constants.Defines.UNKNOWN : _vapourDisengagementMultipler.Value;


                SD.SealDP = _calcType.Value == "Sizing" ? _positiveDeltaPSize.Value : Constants.Defines.UNKNOWN;
                SD.USVacuumCapacity = _calcType.Value == "Sizing" ? _negativeDeltaPSize.Value : Constants.Defines.UNKNOWN;



                SD.DistDipLegtoDrumBot = _diplegHeightFromBase.Value;
                SD.HeaderDiameter = _inNozID.Value;
                SD.HeaderWallThickness = _inNozWallThickness.CalculationValue;
                SD.FractDistInNoztoVtan = _inNozLocation.CalculationValue;

                SD.DropletCritEnabled = UseSettlingVelocity;


                SD.ElbowCritEnabled = !(_elbowVolumeMethod.Value == "Simple API");
                SD.ElbowRadius = _inNozID.CalculationValue * _inNozBendRatio.Value;
                SD.HeaderOnTop = (_sealdrumType.Value == "Horizontal" || (_sealdrumType.Value == "Vertical" && _headerEntry.Value == "Top"));
                SD.VesselLength = _calcType.Value == "Rating" ? _length.Value : Constants.Defines.UNKNOWN;
                SD.VesselDiameter = _calcType.Value  == "Rating" ? _diameter.Value : Constants.Defines.UNKNOWN;
                SD.DipLegHeight = _calcType.Value == "Rating" ? _diplegHeight.Value : Constants.Defines.UNKNOWN;
                SD.SealDepth = _calcType.Value == "Rating" ? _sealDepth.Value : Constants.Defines.UNKNOWN;
                SD.LoverD = (_calcType.Value == "Sizing" && _sealdrumType.Value == "Horizontal") ? _LDRatio.Value : Constants.Defines.UNKNOWN;


            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Unexpected exception initialising seal drum", e);
            }
        }

        private void ExtractResults(BaseLiquidSeal SD)
        {
            try
            {
                _calcLengthTanTan.CalculationValue = SD.VesselLengthTanTan;
                _calcDiameter.CalculationValue = SD.VesselDiameter;
                _calcLDRatio.CalculationValue = SD.LoverD;
                _calcDiplegHeight.CalculationValue = SD.DipLegHeight;
                _sufficientCapacity.CalculationValue = (SD.SufficientSize ? "Yes" : "No");

                _calcSealDepth.CalculationValue = SD.SealDepth;
                _calcPositiveDeltaP.CalculationValue = SD.SealDP;
                _calcNegativeDeltaP.CalculationValue = SD.USVacuumCapacity;
                _calcDiplegHeight.CalculationValue = SD.DipLegHeight;

                _calcLiquidHeight.CalculationValue = SD.VesselLiquidHeight;
                _calcLiquidVolume.CalculationValue = SD.VesselLiquidVolume;
                _calcDiplegLiquidHeight.CalculationValue = SD.DipLegLiquidHeight;

                _minXSectionArea.CalculationValue = SD.MinGasFlowArea;
                _calcXSectionArea.CalculationValue = SD.GasFlowArea;
                _minGasDisengagementHeight.CalculationValue = SD.MinGasSpaceHeight;
                _calcGasDisengagementHeight.CalculationValue = SD.GasSpaceHeight;

                if(UseSettlingVelocity)
                {
                    _calcDropDiameter.CalculationValue = SD.DropletSize;
                    _gasMinFlowPath.CalculationValue = SD.MinimumGasFlowPath;
                    _gasActFlowPath.CalculationValue = SD.GasFlowPath;
                    _gasSuperficialVelocity.CalculationValue = SD.GasSuperficialVelocity;
                    _dropletSettlingHeight.CalculationValue = SD.DropletSettlingHeight;
                    _dropletSettlingVelocity.CalculationValue = SD.SettlingVelocity;
                    _dropletSettlingTime.CalculationValue = SD.DropletSettlingTime;
                }
                else
                {
                    // Not used
                    _calcDropDiameter.CalculationValue = Constants.Defines.UNKNOWN;
                    _gasMinFlowPath.CalculationValue = Constants.Defines.UNKNOWN;
                    _gasActFlowPath.CalculationValue = Constants.Defines.UNKNOWN;
                    _gasSuperficialVelocity.CalculationValue = Constants.Defines.UNKNOWN;
                    _dropletSettlingHeight.CalculationValue = Constants.Defines.UNKNOWN;
                    _dropletSettlingVelocity.CalculationValue = Constants.Defines.UNKNOWN;
                    _dropletSettlingTime.CalculationValue = Constants.Defines.UNKNOWN;
                }

                // Error / Warning Messages that arise from the results

                if(_calcLiquidHeight.Value > _calcDiplegHeight.Value)
                {
                    string warning = String.Format("Seal Drum {0}: Calculated liquid height exceeds dipleg height.", Name);
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, warning));
                }

                if(_sealdrumType.Value == "Vertical")
                {
                    double height = _calcLengthTanTan.Value;
                    height += _endType.Value == "Ellipsoidal" ? _calcDiameter.Value / 4.0 : 0.0;
                    height += _endType.Value == "Hemispherical" ? _calcDiameter.Value / 2.0 : 0.0;

                    if (_headerEntry.Value == "Top")
                    {
                        if (_calcDiplegHeight.Value + _diplegHeightFromBase.Value < height)
                        {
                            string warning = String.Format("Seal Drum {0}: Vessel height is too large to allow dipleg header entry on drum top", Name);
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, warning));
                        }
                        
                    }
                    else if (_headerEntry.Value == "Side")
                    {
                        if (_calcDiplegHeight.Value + _diplegHeightFromBase.Value > height)
                        {
                            string warning = String.Format("Seal Drum {0}: Vessel height is too small to allow dipleg header entry on drum side", Name);
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, warning));
                        }

                    }
                }

                if(_sealdrumType.Value == "Horizontal" && _calcDiplegHeight.Value + _diplegHeightFromBase.Value < _calcDiameter.Value)
                {
                    string warning = String.Format("Seal Drum {0}: Vessel diameter is too large to allow dipleg header entry on drum top", Name);
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, warning));
                }

            }
            catch (fsexFlaresimException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Unexpected error extracting seal drum results", e);
            }
        }
        #endregion
        #region Custom Case Comparison/Scenario Generation Code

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
        public void InitialiseCaseStudy()
        {
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();

            _csInputVars.Add(new csVarWrapper("Active", _isactive, (int)caseInput.Active));
            _csInputVars.Add(new csVarWrapper("Property Method", _propMethod, (int)caseInput.PropMethod));

            _csInputVars.Add(new csVarWrapper("Gas Density", _gasDensity, (int)caseInput.GasDensity));
            _csInputVars.Add(new csVarWrapper("Gas Viscosity", _gasViscosity, (int)caseInput.GasViscosity));
            _csInputVars.Add(new csVarWrapper("Seal Liquid Density", _sealLiqDensity, (int)caseInput.SealLiqDensity));
            _csInputVars.Add(new csVarWrapper("Fluid Temperature", _fluidTemperature, (int)caseInput.FluidTemp));
            _csInputVars.Add(new csVarWrapper("Fluid Pressure", _fluidPressure, (int)caseInput.FluidPress));
            _csInputVars.Add(new csVarWrapper("Composition Basis", _compBasis, (int)caseInput.CompositionOption, false, true));
            

            _csInputVars.Add(new csVarWrapper("Gas Mass Flow", _gasFlowMass, (int)caseInput.GasMassFlow));
            _csInputVars.Add(new csVarWrapper("Gas Volume Flow", _gasFlowVolume, (int)caseInput.GasVolumeFlow));
            _csInputVars.Add(new csVarWrapper("Calculation Type", _calcType, (int)caseInput.CalculationType));
            _csInputVars.Add(new csVarWrapper("Vessel Type", _sealdrumType, (int)caseInput.SealDrumType));
            _csInputVars.Add(new csVarWrapper("Settling Vel. Method", _settlingVelocityMethod, (int)caseInput.SettlingMethod));
            _csInputVars.Add(new csVarWrapper("EndType", _endType, (int)caseInput.EndsType));
            _csInputVars.Add(new csVarWrapper("Positive Seal DP", _positiveDeltaPSize, (int)caseInput.PosSealDP));
            _csInputVars.Add(new csVarWrapper("Negative Seal DP", _negativeDeltaPSize, (int)caseInput.NegSealDP));
            _csInputVars.Add(new csVarWrapper("Dipleg Height From Base", _diplegHeightFromBase, (int)caseInput.DiplegFromBase));
            _csInputVars.Add(new csVarWrapper("Disengagement Space Ratio", _vapourDisengagementMultipler, (int)caseInput.DisengageSpaceRatio ));
            _csInputVars.Add(new csVarWrapper("L/D Ratio", _LDRatio, (int)caseInput.LDRatio));
            _csInputVars.Add(new csVarWrapper("Droplet Diameter", _dropletDiameter, (int)caseInput.DropletDia));
            _csInputVars.Add(new csVarWrapper("Length", _length, (int)caseInput.Length));
            _csInputVars.Add(new csVarWrapper("Diameter Rating", _diameter, (int)caseInput.DiaRating));
            _csInputVars.Add(new csVarWrapper("Dipleg Height", _diplegHeight, (int)caseInput.DiplegHeight));
            _csInputVars.Add(new csVarWrapper("Seal Depth", _sealDepth, (int)caseInput.SealDepth));
            _csInputVars.Add(new csVarWrapper("Liquid Height", _liquidHeight, (int)caseInput.LiqHeight));

            _csInputVars.Add(new csVarWrapper("Hdr. Use Nominal", _inUseNominal, (int)caseInput.HdrUseNominal));
            _csInputVars.Add(new csVarWrapper("Hdr. ID", _inNozID, (int)caseInput.HdrID));
            _csInputVars.Add(new csVarWrapper("Hdr. Schedule", _inNozSch, (int)caseInput.HdrSchedule));
            _csInputVars.Add(new csVarWrapper("Hdr. ND", _inNozND, (int)caseInput.HdrND));
            _csInputVars.Add(new csVarWrapper("Hdr. Wall Thickness", _inNozWallThickness, (int)caseInput.HdrWTheck));
            _csInputVars.Add(new csVarWrapper("Hdr. Elbow Ratio", _inNozBendRatio, (int)caseInput.HdrBendRatio));
            _csInputVars.Add(new csVarWrapper("Hdr. Offset", _inNozLocation, (int)caseInput.OffsetFromElbow));
            _csInputVars.Add(new csVarWrapper("Hdr. Elbow Vol. Method", _elbowVolumeMethod, (int)caseInput.HdrElVolM));
            _csInputVars.Add(new csVarWrapper("Hdr. Entry", _headerEntry, (int)caseInput.HdrEntry));

            _csInputVars.Add(new csVarWrapper("Out Noz. Use Nominal", _outUseNominal, (int)caseInput.OutNozUseNominal));
            _csInputVars.Add(new csVarWrapper("Out Noz. ID", _outNozID, (int)caseInput.OutNozID));
            _csInputVars.Add(new csVarWrapper("Out Noz. Schedule", _outNozSch, (int)caseInput.OutNozSchedule));
            _csInputVars.Add(new csVarWrapper("Out Noz. ND", _outNozND, (int)caseInput.OutNozND));


            _csResultVars.Add(new csVarWrapper("Vapour Fraction", _vapourFraction, (int)caseResult.VapourFraction));
            _csResultVars.Add(new csVarWrapper("Gas Density", _gasDensity, (int)caseResult.GasDensity));
            _csResultVars.Add(new csVarWrapper("Gas Viscosity", _gasViscosity, (int)caseResult.GasViscosity));
            _csResultVars.Add(new csVarWrapper("Liquid Density", _sealLiqDensity, (int)caseResult.LiquidDensity));

            _csResultVars.Add(new csVarWrapper("Vessel Diameter", _calcDiameter, (int)caseResult.VesselDia));
            _csResultVars.Add(new csVarWrapper("Vessel Length Tan Tan", _calcLengthTanTan, (int)caseResult.VesselLengthTanTan));
            _csResultVars.Add(new csVarWrapper("L/D Ratio", _calcLDRatio, (int)caseResult.LDRatio));
            _csResultVars.Add(new csVarWrapper("Dipleg Height", _calcDiplegHeight, (int)caseResult.DiplegHeight));
            _csResultVars.Add(new csVarWrapper("Capacity OK", _sufficientCapacity, (int)caseResult.SuffCapacity, false, true));
            _csResultVars.Add(new csVarWrapper("Seal Depth", _calcSealDepth, (int)caseResult.SealDepth));
            _csResultVars.Add(new csVarWrapper("Positive Seal DP", _calcPositiveDeltaP,(int) caseResult.PosSealDP));
            _csResultVars.Add(new csVarWrapper("Negative Seal DP", _calcNegativeDeltaP, (int)caseResult.NegSealDP));
            _csResultVars.Add(new csVarWrapper("Liquid Height", _calcLiquidHeight, (int)caseResult.LiquidHeight));
            _csResultVars.Add(new csVarWrapper("Liquid Volume", _calcLiquidVolume, (int)caseResult.LiquidVolume));
            _csResultVars.Add(new csVarWrapper("Dipleg Liquid Height", _calcDiplegLiquidHeight, (int)caseResult.DiplegLiquid));
            _csResultVars.Add(new csVarWrapper("Min Gas XSection", _minXSectionArea, (int)caseResult.MinXSect));
            _csResultVars.Add(new csVarWrapper("Calc GasX Section", _calcXSectionArea, (int)caseResult.CalcXSect));
            _csResultVars.Add(new csVarWrapper("Min Disengagement Height", _minGasDisengagementHeight, (int)caseResult.MinDisengageHeight));
            _csResultVars.Add(new csVarWrapper("Calc Disengagement Height", _calcGasDisengagementHeight, (int)caseResult.CalcDisengageHeight));

            _csResultVars.Add(new csVarWrapper("In Noz. Velocity", _inNozCalcVelocity, (int)caseResult.InNozVelocity));
            _csResultVars.Add(new csVarWrapper("Out Noz. Velocity", _outNozCalcVelocity, (int)caseResult.OutNozVelocity));
            _csResultVars.Add(new csVarWrapper("Droplet Diameter", _calcDropDiameter, (int)caseResult.DropletDiameter));
            _csResultVars.Add(new csVarWrapper("Min Gas Flow Path", _gasMinFlowPath, (int)caseResult.MinGasFlow));
            _csResultVars.Add(new csVarWrapper("Calc Gas Flow Path", _gasActFlowPath, (int)caseResult.CalcGasFlow));
            _csResultVars.Add(new csVarWrapper("Gas Superficial Vel.", _gasSuperficialVelocity, (int)caseResult.GasSuperficialVel));
            _csResultVars.Add(new csVarWrapper("Droplet Settling Height", _dropletSettlingHeight, (int)caseResult.DropletSettlingHeight));
            _csResultVars.Add(new csVarWrapper("Droplet Settling Velocity", _dropletSettlingVelocity, (int)caseResult.DropletSettlingVelocity));
            _csResultVars.Add(new csVarWrapper("Droplet Settling Time", _dropletSettlingTime, (int)caseResult.DropletSettlingTime));


            _csInputVars.Sort(new csWrapperCompare());
            _csResultVars.Sort(new csWrapperCompare());

            foreach(csVarWrapper i in _csInputVars)
            {
                if(i.VarType == csVarTypeEnum.csvtDNum)
                {
                    _csInputRangeVars.Add(i);
                }
            }

            InitialiseActions();
        }

        private static void InitialiseActions()
        {
            if (_csActionOptions == null)
            {
                _csActionOptions = new List<csActionOption>();
                _csActionOptions.Add(new csActionOption("Save Graphic Report", "Seal Drum", "jpg|bmp|png|emf|pdf"));
            }
        }

        public void RunAction(string SaveRoot, csAction TheAction)
        {
            string target = SaveRoot.EndsWith("\\") ? SaveRoot : SaveRoot + "_";

            sealReport mySealReport = new sealReport();
            string fullpath = target + TheAction.FileName + "." + TheAction.Option;
            mySealReport.SaveSealReport(fullpath, this, this.LayoutFileFull);
        }

        #endregion

    }
}
