/*
 * Models one flare fluid: it holds bulk properties (molecular weight, heating value, Cp/Cv, LEL,
 * saturation, critical temperature and pressure), either typed in or derived from a component
 * composition, owns a thermodynamic method object, and computes combustion results. Before a
 * calculation PreCalculate prepares the thermo object, picks a working composition and fills the
 * flue-gas, oxygen and enthalpy results, which ClearResults later resets. Changes to the
 * composition or method go through CompChanged and UpdateThermo, which re-derive properties and
 * refresh the tips that use this fluid. XmlRead, RecallFixUp and XmlSave persist the fluid, and
 * the ICaseStudy members expose its inputs to case studies.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

using C1.Win.C1FlexGrid;

using Flaresim.ErrorHandling;
using Flaresim.FlaresimThermo;

namespace Flaresim
{
    public class fswFluid : fswObj, ICaseStudy, IComposition
    {
        /// <summary>
        /// Shared by every fluid and only ever incremented here, so each fluid made in a process
        /// gets a different "Fluid N" key.
        /// </summary>
        static private int _createCount;
        private viewFluid _fluidView;
        private thermoBase _thermoObj;
        private stringvalue _thermoMethod;
        private dimnumber _moleWt;
        private dimnumber _CpCv;
        private dimnumber _LHV;
        private dimnumber _LEL;
        private dimnumber _saturation;
        private dimnumber _temperature;
        private dimnumber _Tc;
        private dimnumber _Pc;
        private dimnumber _refPressure;
        private fswComposition _comp;
        private stringvalue _compBasis;
        /// <summary>
        /// True when the bulk properties are derived from _comp; false when they are user inputs.
        /// Set by Copy, CompChanged and XmlRead.
        /// </summary>
        private bool _hascomp;
        private double _refEnthalpy;
        private double _refEntropy;

        /// <summary>
        /// Composition used for combustion results. PreCalculate sets it and ClearResults nulls it,
        /// so it is only valid between those two calls.
        /// </summary>
        private fswComposition _workComp;

        private dimnumber _flueMolesRatio;
        private dimnumber _stoichOxygen;

        private dimnumber _enthAtTemp;
        private dimnumber _enthAt25;

        /// <summary>
        /// Counts of combustion atoms: all atoms, those whose name does not start with "X", and
        /// those whose name does.
        /// </summary>
        private int _nAtoms;
        private int _nNoXAtoms;
        private int _nXAtoms;
        /// <summary>
        /// One entry per combustion atom, with index i matching entry i of the case's combustion
        /// atom list read in the constructor.
        /// </summary>
        private dimnumber[] _stoichFlueGas;

        private List<csVarWrapper> _csInputVars;
        private List<csVarWrapper> _csInputRangeVars;
        private List<csVarWrapper> _csResultVars;
        private string _sortOrder;

        private bool _export;

        /// <summary>
        /// True only while XmlRead runs for a fluid-file import; UpdateProperties then keeps the
        /// mixed Cp/Cv and critical values even if the thermo object calculates them.
        /// </summary>
        private bool _importFluidFile;

        #region Constructors


        /// <summary>
        /// Builds a fluid with the default "Flaresim" method, default bulk properties, an empty
        /// composition and unknown results, and marks the case dirty.
        /// </summary>
        public fswFluid(fswObj TheCase) : base(TheCase)
        {

          // Incremented before use, so the first fluid gets the key "Fluid 1".
          _createCount++;

          _key = "Fluid " + _createCount.ToString();
          _name = ((fswCase)TheCase).Fluids.GetNewName();
          ((fswCase)TheCase).IsDirty = true;

          _csInputVars = new List<csVarWrapper>();
          _csInputRangeVars = new List<csVarWrapper>();
          _csResultVars = new List<csVarWrapper>();

          unitmanagermain um = fswFlaresim.UnitMgr;

          // Changing the method string later calls UpdateThermo, which replaces _thermoObj with an
          // object for the new method.
          _thermoMethod = new stringvalue(this, "Flaresim", fswFlaresim.ThermoMethodText , UpdateThermo);          
          _thermoObj = fswFlaresim.CreateThermoObject(this, "Flaresim");

          // Each dimnumber takes a default value and a lower and upper bound; molecular weight
          // also passes UpdateTips, so tips using this fluid recompute when it changes.
          _moleWt = new dimnumber(this, um.UnitLess, 16.043, 2.0, 1000.0, UpdateTips);
          _LHV = new dimnumber(this, um.MassEnergy, 49770000.0, 0.0, 100000000.0);
          _CpCv = new dimnumber(this, um.UnitLess, 1.31, 1.0, 5.0);
          _LEL = new dimnumber(this, um.Percent, 5.0, 0.0, 100.0);
          _saturation = new dimnumber(this, um.Percent, 100.0, 0.0, 100.0);
          _temperature = new dimnumber(this, um.Temperature, 288.7056, 10.0, 1000.0);
          // Critical values start unknown; UpdateProperties or the user fills them.
          _Tc = new dimnumber(this, um.Temperature, Constants.Defines.UNKNOWN, 10.0, 1000.0);
          _Pc = new dimnumber(this, um.Pressure, Constants.Defines.UNKNOWN, 100.0, 1000000000.0);
          _refPressure = new dimnumber(this, um.Pressure, 101325.0, 100.0, 200000000.0);

          _comp = new fswComposition(this);


          _compBasis = new stringvalue(this, "Mole", "Mole|Mass", UpdateCompBasis);
          _hascomp = false;

          // Combustion results start unknown and are only set by UpdateCombustionProducts or
          // XmlRead.
          _flueMolesRatio = new dimnumber(this, um.UnitLess, Constants.Defines.UNKNOWN, 0.0, 100.0);
          _stoichOxygen = new dimnumber(this, um.UnitLess, Constants.Defines.UNKNOWN, 0.0, 50.0);
          _enthAtTemp = new dimnumber(this, um.MassEnergy, Constants.Defines.UNKNOWN, -1.0E+15, 1.0E+15);
          _enthAt25 = new dimnumber(this, um.MassEnergy, Constants.Defines.UNKNOWN, -1.0E+15, 1.0E+15);


          // The flue-gas array is sized once from the atom list. For example atoms [A, B, Xc] give
          // _nAtoms 3, _nXAtoms 1 and _nNoXAtoms 2.
          List<fswComponents.CombustionAtom> atoms = ((fswCase)TheCase).Components.GetCombustionAtomList();
          _nAtoms = atoms.Count;
          _nXAtoms = 0;
          _stoichFlueGas = new dimnumber[this._nAtoms];
            for(int i = 0; i < _nAtoms; i++)
          {
            if (atoms[i].Name.StartsWith("X"))
            {
              _nXAtoms ++;
            }
            _stoichFlueGas[i] = new dimnumber(this, um.UnitLess, Constants.Defines.UNKNOWN, 0.0, 100.0);
          }
          _nNoXAtoms = _nAtoms - _nXAtoms;

          _export = false;
          _importFluidFile = false;

          // Must run last, because it wraps fields that are created above.
          InitialiseCaseStudy();
        }
        #endregion Constructors


        #region Copy
        /// <summary>
        /// Copies inputs, thermo settings and composition from Source. Components are appended and
        /// fractions copied by index, which relies on this fluid's composition starting empty so
        /// the indices match.
        /// </summary>
        public void Copy(fswFluid Source)
        {

          _temperature.CopyValueAndStatus(Source.Temperature);
          _refPressure.CopyValueAndStatus(Source.RefPressure);

          // Thermo Method (Base and Object)
          _thermoMethod.CopyValueAndStatus(Source.ThermoMethod);  
          // The method value is copied first so the new thermo object is created for the source's
          // method before its settings are copied into it.
          _thermoObj = fswFlaresim.CreateThermoObject(this, _thermoMethod.Value);
          _thermoObj.UseCustomCompSelect = Source.ThermoObject.UseCustomCompSelect;
          _thermoObj.Copy(Source.ThermoObject);

          fswComposition SourceComp = Source.Composition;
          _comp.CompositionBasis = SourceComp.CompositionBasis;
          for (int i = 0; i < SourceComp.Count; i++)
          {
            _comp.AddComponent(SourceComp.GetComponent(i), false);
            _comp.GetFraction(i).CopyValueAndStatus(SourceComp.GetFraction(i));
          }
          // Called once after all fractions are set, so the composition recomputes from the
          // complete list.
          _comp.CompUpdate(null);
          _hascomp = Source.HasComposition;


          _comp.ReadOnly.CopyValueAndStatus(SourceComp.ReadOnly);


          // Without a composition the bulk properties are inputs and are copied as such; with one
          // they are re-derived from the copied composition instead.
          if(!_hascomp)
          {
            _moleWt.CopyValueAndStatus(Source.MoleWt);
            _LHV.CopyValueAndStatus(Source.LHV);
            _CpCv.CopyValueAndStatus(Source.CpCv);
            _LEL.CopyValueAndStatus(Source.LEL);
            _saturation.CopyValueAndStatus(Source.Saturation);
            _Tc.CopyValueAndStatus(Source.TC);
            _Pc.CopyValueAndStatus(Source.PC);

            UpdateTips(null);
          }
          else
          {
            UpdateProperties();
          }
    }
        #endregion Copy



        #region Methods
        /// <summary>
        /// Creates the view on first use. An existing view that is hidden or minimized gets all
        /// three parts refreshed before showing, because UpdateView skips hidden views.
        /// </summary>
        public override System.Windows.Forms.Control ViewData()
        {
            if (_fluidView == null)
            {
                _fluidView = new viewFluid(this);
                _fswView = _fluidView;
            }
            else if (!_fluidView.Visible || _fluidView.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                _fluidView.UpdateData();
                _fluidView.UpdateResults();
                _fluidView.UpdateStatus();
            }

            _fluidView.Show();
            return _fswView;
        }

        public override void SetName(string Value)
        {
            // Invalid input is rejected with no change.
            if (!generics.ValidateUserInput(Value, "@()", 150))
            {
                return;
            }

            string TheName = generics.CheckName(Value);



            // The comparison ignores case and includes this fluid itself, so renaming to the
            // current name with only a change of case is also rejected without a message.
            bool bExists = false;
            foreach (fswFluid fld in ((fswCase)Owner).Fluids)
            {
                if (fld.Name.ToLower() == TheName.ToLower())
                { bExists = true; }
            }
            if (bExists == true)
            { return; }


            this._name = TheName;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
#pragma warning disable CS8604 // Possible null reference argument.
            // The new name is stored before the case is told, so RenameItem sees it.
            GetCase().RenameItem(this);
#pragma warning restore CS8604 // Possible null reference argument.
        }



        /// <summary>
        /// Checks run in a fixed order and the first failure returns false after setting Status
        /// and, when WriteStatus is set, logging an error prefixed with the fluid name. A missing
        /// thermo object returns false without setting a status.
        /// </summary>
        public override Boolean IsReady(Boolean WriteStatus)
        {

          if (_thermoObj == null)
          {
            return false;
          }


          // Composition completeness is only required when the fluid uses a composition, but its
          // match with the thermo method is checked in every case.
          if (_hascomp)
          {
            if (!_comp.IsReady(WriteStatus))
            {
                Status = _comp.Status;
                if (WriteStatus)
                { 
#pragma warning disable CS8602 // Dereference of a possibly null reference.
                  GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:{1}", Name, _comp.Status)));
#pragma warning restore CS8602 // Dereference of a possibly null reference.
                }
              return false;
            }
          }


          if(!_comp.CheckCompToThermo())
          {
                Status = _comp.Status;
                if (WriteStatus)
                {
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:{1}", Name, _comp.Status)));
                }
                return false;
          }

          if (_temperature.IsUnknown)
          {
            Status = "Unknown Temperature";
            if (WriteStatus)
            { GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Temperature", Name))); }
            return false;
          }

          if (_refPressure.IsUnknown)
          {
            Status = "Unknown Ref. Pressure";
            if (WriteStatus)
            { GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Reference Pressure", Name))); }
            return false;
          }



          // The thermo object reports its own status and errors.
          if(!_thermoObj.IsReady(WriteStatus))
          { return false; }


          return true;
        }
        /// <summary>
        /// Resets combustion results and, when Local, refreshes this fluid's views, the tips whose
        /// primary fluid is this one, the owner's views, and then clears the owner's results
        /// without further local cascading.
        /// </summary>
        public override void ClearResults(Boolean Local)
        {
          // While a case is being recalled, results just read from file are kept.
          if(GetCase().InRecall)
          { return; }


          // Results are only reset when there are some, so repeated calls do little beyond
          // clearing the thermo results.
          if (_resultsok)
          {
            _workComp = null;

            _flueMolesRatio.CalculationValue = Constants.Defines.UNKNOWN;
            _stoichOxygen.CalculationValue = Constants.Defines.UNKNOWN;
            _enthAtTemp.CalculationValue = Constants.Defines.UNKNOWN;
            _enthAt25.CalculationValue = Constants.Defines.UNKNOWN;
            for (int i = 0; i < _nAtoms; i++)
            {
              _stoichFlueGas[i].CalculationValue = Constants.Defines.UNKNOWN;
            }

            _resultsok = false;
          }

          if(_thermoObj != null)
          {
            _thermoObj.ClearResults(Local);
          }



          if (Local)
          {
            UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
            UpdateView(this, globals.fswUpdateViewEnum.uvData);

            foreach (fswTip Tip in GetCase().Tips)
            {
              if (Tip.PrimaryFluid == this)
              {
                Tip.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
              }
            }

            Owner.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);

            Owner.ClearResults(false);
          }
        }

        /// <summary>
        /// Hides the view and disposes the thermo object before removing the fluid by key from the
        /// case's fluid list and running the base deletion.
        /// </summary>
        public override void Delete()
        {
          if (_fluidView != null)
          {
            _fluidView.Hide();
            _fluidView = null;
          }

          if(_thermoObj != null)
          {
            _thermoObj.Dispose();
            _thermoObj = null;
          }


          GetCase().Fluids.Remove(Key);
          base.Delete();
        }


        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {


          // View updates are skipped when there is no view, during a calculation, or while the
          // view is hidden or minimized; ViewData catches up when it is shown again.
          if (_fluidView == null)
            return;

          if (this.GetCase().IsCalculating)
            return;

          if (!_fluidView.Visible || _fluidView.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            return;

          if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvData))
          {
            _fluidView.UpdateData();
            // A data change, such as a rename, is also pushed to the case's fluid list view.
            GetCase().Fluids.UpdateView(this, globals.fswUpdateViewEnum.uvData);
          }
          if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvResults))
          {
            _fluidView.UpdateResults();
          }
          if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvStatus))
          {
            _fluidView.UpdateStatus();
          }
        }

        #endregion Methods


        #region Properties

        public dimnumber MoleWt
        { get { return _moleWt; } }
        public dimnumber CpCv
        { get { return _CpCv; } }
        public dimnumber LHV
        { get { return _LHV; } }
        public dimnumber LEL
        { get { return _LEL; } }
        public dimnumber Saturation
        { get { return _saturation; } }
        public dimnumber Temperature
        { get { return _temperature; } }
        public dimnumber TC
        { get { return _Tc; } }
        public dimnumber PC
        { get { return _Pc; } }
        public dimnumber RefPressure
        { get { return _refPressure; } }

        public dimnumber FlueMolesRatio
        { get { return _flueMolesRatio; } }
        public dimnumber StoichiometricOxygen
        { get { return _stoichOxygen; } }

        public dimnumber EnthalpyAtTemperature
        { get { return _enthAtTemp; } }
        public dimnumber EnthalpyAt25
        { get { return _enthAt25; } }

        public fswComposition WorkComp
        { get { return _workComp; } }



        public int CombustionCount
        { get { return _nAtoms; } }

        public int CombCountNumX
        { get { return _nXAtoms; } }

        public int CombCountNoX
        { get { return _nNoXAtoms; } }

        /// <summary>
        /// Idx is a position in the full combustion atom list, including "X" atoms.
        /// </summary>
        public dimnumber GetStoichiometricFlueGas(int Idx)
        {
          return _stoichFlueGas[Idx];
        }

/// <summary>
/// Returns one entry per requested name; names not in the composition map to 0.0 and a repeated
/// name keeps a single entry.
/// </summary>
public Dictionary<string, double> GetMoleFractions(List<string> components)
{
    var fractions = new Dictionary<string, double>();
    var comp = Composition;
    
    foreach (string componentName in components)
    {
        int idx = comp.GetComponentIdx(componentName);
        if (idx >= 0)
        {
            double fraction = comp.GetMoleFraction(idx);
            fractions[componentName] = fraction;
        }
        else
        {
            fractions[componentName] = 0.0;
        }
    }
    
    return fractions;
}

/// <summary>
/// Single-name form of GetMoleFractions, returning 0.0 when the component is absent.
/// </summary>
public double GetMoleFraction(string component)
{
    var comp = Composition;
    int idx = comp.GetComponentIdx(component);
    return idx >= 0 ? comp.GetMoleFraction(idx) : 0.0;
}



    public stringvalue ThermoMethod
    {
      get { return _thermoMethod; }
    }

    /// <summary>
    /// Maps Idx, counted over non-"X" atoms only, to the full atom index. With atoms [A, Xb, C],
    /// Idx 1 skips Xb and returns entry 2. Idx past the last non-"X" atom returns null.
    /// </summary>
    public dimnumber GetFlueGasNoX(int Idx)
        {
          if (Idx > _nNoXAtoms - 1)
          {
            return null;
          }

          List<fswComponents.CombustionAtom> atoms = GetCase().Components.GetCombustionAtomList();
          int realIdx = 0;
          int notxcnt = 0;
          for (int i = 0; i < atoms.Count; i++)
           {
            if (!atoms[i].Name.StartsWith("X"))
            {
                if (notxcnt == Idx)
                {
                    realIdx = i;
                    break;
                }
                notxcnt++;
            }
          }
            return _stoichFlueGas[realIdx];
      }


        /// <summary>
        /// Same index mapping as GetFlueGasNoX, returning the atom's product name, or an empty
        /// string when Idx is past the last non-"X" atom.
        /// </summary>
        public string GetCombProductNoX(int Idx)
        {
          if (Idx > _nNoXAtoms - 1)
          {
            return "";
          }

          List<fswComponents.CombustionAtom> atoms = GetCase().Components.GetCombustionAtomList();
          int realIdx = 0;
          int notxcnt = 0;
          for (int i = 0; i < atoms.Count; i++)
           {
            if (!atoms[i].Name.StartsWith("X"))
            {
              if (notxcnt == Idx)
              {
                realIdx = i;
                break;
              }
              notxcnt ++;
            }
          }
          return atoms[realIdx].ProductName;
        }



        public Boolean Export
        {
          get { return _export; }
          set { _export = value; }
        }
        public fswComposition Composition
        { get { return _comp; } }
        public Boolean HasComposition
        { get { return _hascomp; } }
        public thermoBase ThermoObject
        {
          get { return _thermoObj; }
        }

        /// <summary>
        /// Called after the composition is edited. Results are cleared first, then the fluid
        /// switches modes: an emptied composition turns it back to bulk inputs with unknown
        /// properties, and a non-empty one makes it composition-based, deriving properties if the
        /// composition is ready and clearing them otherwise.
        /// </summary>
        public void CompChanged()
        {
          ClearResults(true);

          // We must have a compostion with atleast one component              
          if (_hascomp && _comp.Count == 0)
          {
            ClearProperties();
            _hascomp = false;
          }
          else if (_comp.Count > 0)
          {
            if(_comp.IsReady())
            { UpdateProperties(); }
            else
            { ClearProperties(); }
            _hascomp = true;
          }
          UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }


        #region Update Events
        /// <summary>
        /// Replaces the thermo object whenever the method string changes; the old one is disposed
        /// first.
        /// </summary>
        public void UpdateThermo(stringvalue Sender)
        {
          _thermoObj.Dispose();
          _thermoObj = fswFlaresim.CreateThermoObject(this, _thermoMethod.Value);

          if (_fluidView != null)
          { _fluidView.UpdateThermoView(); }

          // Any method other than "Flaresim" starts with unknown bulk properties, which are
          // re-derived just below when a ready composition exists.
          if (_thermoMethod.Value != "Flaresim")
          {
            ClearProperties();
          }

          // Update properties over-rides user input
          if (_comp.IsReady() && (_thermoMethod.Value != "Welltest API"))
          { UpdateProperties(); }


          UpdateTips(null);
          UpdateView(this, globals.fswUpdateViewEnum.uvAll);

        }

        /// <summary>
        /// Maps the basis string to the composition's basis enum; only "Mole" and "Mass" are
        /// recognised.
        /// </summary>
        public void UpdateCompBasis(stringvalue Sender)
        {
          if (_compBasis.Value == "Mole")
          {
            _comp.CompositionBasis = globals.fswBasis.bMole;
          }
          if (_compBasis.Value == "Mass")
          {
            _comp.CompositionBasis = globals.fswBasis.bMass;
          }
        }
        #endregion

        /// <summary>
        /// Sets Value rather than CalculationValue on each bulk property, unlike UpdateProperties.
        /// </summary>
        public void ClearProperties()
        {
          _moleWt.Value = Constants.Defines.UNKNOWN;
          _LHV.Value = Constants.Defines.UNKNOWN;
          _CpCv.Value = Constants.Defines.UNKNOWN;
          _LEL.Value = Constants.Defines.UNKNOWN;
          _saturation.Value = Constants.Defines.UNKNOWN;
          _Tc.Value = Constants.Defines.UNKNOWN;
          _Pc.Value = Constants.Defines.UNKNOWN;
        }

        /// <summary>
        /// Derives bulk properties from the composition by mixing rules. On a mole basis Cp/Cv, Tc,
        /// Pc and saturation are mole-fraction averages, LHV is mass-weighted as y*MWi*LHVi/MW, and
        /// LEL follows Le Chatelier: 1/sum(y/LELi). On a mass basis each mass fraction w is first
        /// turned into a mole fraction w*MW/MWi, and LHV is the plain mass average. For example, a
        /// 50/50 mole mix with LELs 5 and 2 gives 1/(0.1+0.25) = 2.857.
        /// </summary>
        public void UpdateProperties()
        {
          // The mixture molecular weight comes from the composition and is used in the mass/mole
          // conversions below.
          double mw = _comp.MoleWt.CalculationValue;
          _moleWt.CalculationValue = mw;

          double cpcv = 0.0;
          double lellow = 0.0;
          double lhv = 0.0;
          double sat = 0.0;
          double pc = 0.0;
          double tc = 0.0;

          for (int i = 0; i < _comp.Count;i++)
          {
            fswComponent Comp = _comp.GetComponent(i);
            double frac = _comp.GetFraction(i).Value;

            if (_comp.CompositionBasis == globals.fswBasis.bMole)
            {
              cpcv += frac * Comp.CpCv.Value;
              // Components whose LEL is not above 1e-6 are left out of the LEL sum.
              if (Comp.LEL.Value > 0.000001)
              { lellow += frac / Comp.LEL.CalculationValue; }
              lhv += frac * Comp.MoleWt.Value * Comp.LHV.Value / mw;
              sat += frac * Comp.Saturation.CalculationValue;
              pc += frac * Comp.PC.Value;
              tc += frac * Comp.TC.Value;
            }
            else
            {
              cpcv += frac * mw * Comp.CpCv.Value / Comp.MoleWt.Value;
              if (Comp.LEL.Value > 0.000001)
              { lellow += (frac * mw / Comp.LEL.CalculationValue) / Comp.MoleWt.Value; }
              lhv += frac * Comp.LHV.Value;
              sat += frac * mw * Comp.Saturation.CalculationValue / Comp.MoleWt.Value;
              pc += frac * mw * Comp.PC.Value / Comp.MoleWt.Value;
              tc += frac * mw * Comp.TC.Value / Comp.MoleWt.Value;
            }
          }

          // When the thermo object calculates Cp/Cv itself, the mixed value is dropped and marked
          // calculated; a fluid-file import keeps the mixed value.
          if (!_thermoObj.CalculatesCPCV || _importFluidFile)
          {
            _CpCv.CalculationValue = cpcv;
            _CpCv.Status = globals.StatusEnum.dnsFixInput;
          }
          else
          { 
            _CpCv.CalculationValue = Constants.Defines.UNKNOWN;
            _CpCv.Status = globals.StatusEnum.dnsCalculated;
          }

          if (!_thermoObj.CalculatesCriticals || _importFluidFile)
          {
            _Pc.CalculationValue = pc;
            _Tc.CalculationValue = tc;
            _Pc.Status = globals.StatusEnum.dnsFixInput;
            _Tc.Status = globals.StatusEnum.dnsFixInput;
          }
          else
          { 
            _Pc.CalculationValue = Constants.Defines.UNKNOWN;
            _Tc.CalculationValue = Constants.Defines.UNKNOWN;
            _Pc.Status = globals.StatusEnum.dnsCalculated;
            _Tc.Status = globals.StatusEnum.dnsCalculated;
          }

          _LEL.CalculationValue = 1.0 / lellow;
          _LHV.CalculationValue = lhv;
          _saturation.CalculationValue = sat;


          // These derived values are given the fixed-input status.
          _moleWt.Status = globals.StatusEnum.dnsFixInput;
          _LHV.Status = globals.StatusEnum.dnsFixInput;
          _saturation.Status = globals.StatusEnum.dnsFixInput;
          _LEL.Status = globals.StatusEnum.dnsFixInput;

          UpdateTips(null);

        }

        /// <summary>
        /// Tips that use this fluid as primary or secondary recompute their mass/mole conversions;
        /// the parameter only matches the dimnumber callback signature.
        /// </summary>
        public void UpdateTips(dimnumber Sender)
        {
          foreach(fswTip Tip in GetCase().Tips)
          {
            if (Tip.PrimaryFluid == this || Tip.SecondaryFluid == this)
            { Tip.UpdateMassMole(); }
          }
        }


        /// <summary>
        /// Prepares the fluid for a calculation. The thermo object must pre-calculate before
        /// InitialiseFluid runs. The working composition and combustion products are built even
        /// when that fails, and the return value reflects only the thermo steps.
        /// </summary>
        public Boolean PreCalculate()
        {
          Boolean bRet = true;

          if (!_thermoObj.PreCalculate())
          {
            bRet = false;
          }
          else
          {
            bRet = _thermoObj.InitialiseFluid();              
          }

          // With a composition the working composition is the same object as _comp; otherwise a
          // two-component blend is built from the molecular weight.
          if (_hascomp)
          {
            _workComp = _comp;
          }
          else if (_thermoMethod.Value == "Welltest API")
          {
            _workComp = CalcWorkingComposition();
          }
          else 
          {
            _workComp = CalcWorkingComposition();
          }

          UpdateCombustionProducts();
          return bRet;
        }

        public void PostCalculate()
        {
          _thermoObj.PostCalculate();
        }
     
        /// <summary>
        /// Builds a two-component mole-basis blend whose molecular weight matches the fluid's. It
        /// finds the first table entry above the fluid MW and interpolates between it and the entry
        /// before, using the case components' own molecular weights. For example, MW 20 picks
        /// Methane and Ethane, and with the table values mf = (20-30.07)/(16.04-30.07) = 0.718
        /// Methane.
        /// </summary>
        private fswComposition CalcWorkingComposition()
        {
          fswComposition comp = new fswComposition();
          comp.CompositionBasis = globals.fswBasis.bMole;

          double[] cmw = new double[11] { 2.0, 16.04, 30.07, 44.10, 58.13, 72.15, 86.18, 100.20, 114.23, 128.26, 142.29 };
		      string[] cnm = new string[11] {"Hydrogen", "Methane", "Ethane", "Propane", "n-Butane", "n-Pentane",
                                     "n-Hexane", "n-Heptane", "n-Octane", "n-Nonane", "n-Decane" }; 

          // If no entry is heavier than the fluid, the search leaves idx at 10, so the two
          // heaviest entries are used.
          int idx = 10;
          for (int i = 1; i < 11; i++)
          {
            if (cmw[i] > _moleWt.Value)
            {
              idx = i;
              break;
            }
          }

          fswComponent c1 = GetCase().Components.GetComponentName(cnm[idx - 1]);
          fswComponent c2 = GetCase().Components.GetComponentName(cnm[idx]);

          comp.AddComponent(c1, false);
          comp.AddComponent(c2, false);

          double mf = (_moleWt.Value - c2.MoleWt.Value ) / (c1.MoleWt.Value - c2.MoleWt.Value);

          // A fluid heavier than both components gives a negative fraction. It is clamped to 0,
          // which makes the blend all of the heavier component.
          if(mf < 0.0)
          { mf = 0.0; }

          double nmw = mf * c1.MoleWt.Value + (1.0 - mf) * c2.MoleWt.Value;
          // A warning is only logged when the blend ends more than 0.1 below the requested
          // molecular weight, which happens after the clamp.
          if(_moleWt.Value - nmw > 0.1)
          {
            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Combustion results for fluid : {0}, are calculated assuming a molecular weight of " + nmw.ToString() + " instead of " + _moleWt.Value.ToString(), Name)));
          }

          comp.GetFraction(0).CalculationValue = mf;
          comp.GetFraction(1).CalculationValue = 1.0 - mf;

          return comp;

        }



        /// <summary>
        /// Computes combustion results from the working composition. Each component's fraction is
        /// put on a mole basis, and for each combustion atom it contains, moles of atom times
        /// ProductAmount go to that atom's flue-gas entry and the total, and moles times Oxygen go
        /// to the oxygen sum. Any exception sets all results unknown and _resultsok false.
        /// </summary>
        private void UpdateCombustionProducts()
        {
          List<fswComponents.CombustionAtom> atoms = GetCase().Components.GetCombustionAtomList();
          try
          {
            double O2 = 0.0;
            double tmc = 0.0;
            double[] fg = new double[atoms.Count];
            for (int i = 0; i < atoms.Count; i++)
            {
              fg[i] = 0.0;
            }
            foreach (fswComposition.fswX TheComp in _workComp.CompList)
            {
              double mwscl;
              if (_workComp.CompositionBasis == globals.fswBasis.bMole)
              {
                mwscl = TheComp.Frac.Value;
              }
              else
              {
                // A mass fraction w becomes a mole fraction w*MW/MWi.
                mwscl = TheComp.Frac.Value * _moleWt.Value / TheComp.Comp.MoleWt.Value;
              }

              for (int i = 0; i < atoms.Count; i++)
              {
                fswComponent.Atom CompAtom = TheComp.Comp.GetAtom(atoms[i].Name);
                if (CompAtom != null)
                {
                  double tmp = mwscl * CompAtom.Number * atoms[i].ProductAmount;
                  fg[i] += tmp;
                  tmc += tmp;

                  O2 += mwscl * CompAtom.Number * atoms[i].Oxygen;

                }
              }
            }

            _flueMolesRatio.CalculationValue = tmc;
            // The accumulated oxygen sum is halved to give the stoichiometric oxygen result.
            _stoichOxygen.CalculationValue = O2 / 2.0;

            _enthAtTemp.CalculationValue = CalculateEnthalpyAtT(_temperature.Value);
            _enthAt25.CalculationValue = CalculateEnthalpyAtT(298.15);

            // Each flue-gas entry becomes a fraction of the total, so the entries sum to 1 when
            // the total is non-zero.
            for (int i = 0; i < atoms.Count; i++)
            {
              _stoichFlueGas[i].CalculationValue = fg[i] / tmc;
            }
            
            _resultsok = true;


          }
          catch (Exception)
          {
            _flueMolesRatio.CalculationValue = Constants.Defines.UNKNOWN;
            _stoichOxygen.CalculationValue = Constants.Defines.UNKNOWN;

            _enthAtTemp.CalculationValue = Constants.Defines.UNKNOWN;
            _enthAt25.CalculationValue = Constants.Defines.UNKNOWN;

            for (int i = 0; i < atoms.Count; i++)
            {
              _stoichFlueGas[i].CalculationValue = Constants.Defines.UNKNOWN;
            }
            _resultsok = false;
          }

        }




    /// <summary>
    /// Returns the mass enthalpy of the working composition at Temp. The "Symmetry Fluids Engine"
    /// method asks the thermo object at the reference pressure. Otherwise each component
    /// contributes the polynomial c2 + c3*T + ... + c7*T^5, built from its enthalpy coefficients 2
    /// to 7, weighted by mass fraction. It needs _workComp, so it is only valid after PreCalculate.
    /// </summary>
    public double CalculateEnthalpyAtT(double Temp)
      {
        double enth = 0.0;
        if (ThermoMethod.Value == "Symmetry Fluids Engine")
        {
          enth = ThermoObject.GetVmgEnthalpy(RefPressure.CalculationValue, Temp);
        }
        else
        {
          foreach (fswComposition.fswX TheComp in _workComp.CompList)
          {
            double scl = 0.0;
            if (_workComp.CompositionBasis == globals.fswBasis.bMole)
            {
              // A mole fraction y becomes a mass fraction y*MWi/MW.
              scl = TheComp.Frac.Value * TheComp.Comp.MoleWt.Value / _moleWt.Value;
            }
            else
            {
              scl = TheComp.Frac.Value;
            }

            double tmp = 0.0;
            for (int j = 2; j < 8; j++)
            {
              tmp += TheComp.Comp.GetEnthalpy(j).Value * System.Math.Pow(Temp, j - 2);
            }

            enth += scl * tmp;

          }
        }
        return enth;
      }



    /// <summary>
    /// Loads the fluid from its Fluid element. A missing Properties section, or a missing Results
    /// section in files above version 2, throws. Flaresim exceptions pass through unchanged and any
    /// other error is wrapped as a file exception.
    /// </summary>
    public void XmlRead(XElement El, bool importFluidFile = false)
        {
          _importFluidFile = importFluidFile;
          try
          {
             _name = El.Attribute("Name").Value;

            XElement TheEl = El.Element("Thermo");
            if (TheEl != null)
            {
              _thermoMethod.XmlRead(TheEl, "Method", true);
              // An empty method with a stored "VMG" value is read as "Symmetry Fluids Engine".
              if(_thermoMethod.Value == "")
              {
                if(TheEl.Element("Method")?.Value == "VMG")
                {
                  _thermoMethod.Value = "Symmetry Fluids Engine";
                }
              }

              // The constructor already made a "Flaresim" thermo object, so a new one is only
              // created for other methods before its settings are read.
              if (_thermoMethod.Value != "Flaresim")
              {
                _thermoObj = fswFlaresim.CreateThermoObject(this, _thermoMethod.Value);
              }
              _thermoObj.XmlRead(TheEl);
            }


            TheEl = El.Element("Composition");
            if (TheEl != null)
            {
              // Any Composition element makes the fluid composition-based.
              _hascomp = true;
              _comp.XmlRead(TheEl,importFluidFile);
            }



            TheEl = El.Element("Properties");
            if (TheEl == null)
            { throw new fsexFileException("Unable to find Fluid:Properties"); }


            // Fluid-file imports using one of the three methods listed here skip the bulk
            // properties, matching what XmlSave omits for fluid files.
            if (!importFluidFile || (_thermoMethod.Value != "Symmetry Fluids Engine" && _thermoMethod.Value != "REFPROP" && _thermoMethod.Value != "Welltest API"))
            {
                _moleWt.XmlRead(TheEl, "MW", true);
                _LHV.XmlRead(TheEl, "LHV", true);
                _CpCv.XmlRead(TheEl, "CpCv", true);
                _saturation.XmlRead(TheEl, "Saturation", true);
                _LEL.XmlRead(TheEl, "LEL", true);
                _Pc.XmlRead(TheEl, "Pc", true);
                _Tc.XmlRead(TheEl, "Tc", true);                
            }

            _temperature.XmlRead(TheEl, "FluidTemperature", true);
            _refPressure.XmlRead(TheEl, "RefPressure", true);





            if (GetCase().FileVersionRead > 2)
            {
              TheEl = El.Element("Results");
              if (TheEl == null)
              {
                throw new fsexFileException("Unable to find Fluid:Results");
              }


              _flueMolesRatio.XmlRead(TheEl, "FlueMolesRatio", false);
              _stoichOxygen.XmlRead(TheEl, "StoichiometricOxygen", false);
              _enthAtTemp.XmlRead(TheEl, "EnthalpyAtFluidTemp", false);
              _enthAt25.XmlRead(TheEl, "EnthalpyAt25", false);


              XElement FlueGas = TheEl.Element("FlueGasComposition");
              if (FlueGas != null)
              {
                List<fswComponents.CombustionAtom> CombAtoms = GetCase().Components.GetCombustionAtomList();
                // Flue-gas values are matched to atoms by name, so file order does not matter and
                // unknown names are ignored.
                foreach (XElement El2 in FlueGas.Elements("Atom").Select(xa => xa))
                {
                  string Name = El2.Attribute("Name").Value;
                  for (int i = 0; i < _nAtoms; i++)
                  {
                    if (CombAtoms[i].Name == Name)
                    {
                      _stoichFlueGas[i].XmlRead(El2, false);
                    }
                  }
                }
              }

            }

            // Results count as valid when the flue moles ratio was read as a known value.
            if (_flueMolesRatio.IsUnknown)
            {
              _resultsok = false;
            }
            else
            {
              _resultsok = true;
            }


        _importFluidFile = false;
      }
      catch (fsexFlaresimException e)
          {
            throw e;
          }
          catch (Exception e)
          {
            throw new fsexFileException("Unknown error reading Fluid", e);
          }
        }

        /// <summary>
        /// Runs after a recall. Files older than version 4 copy the temperature-correction and
        /// Z-factor options from the case settings into the thermo object, which assumes that
        /// object is a thermoFlaresim. It then syncs the basis string with the composition's basis.
        /// </summary>
        public void RecallFixUp()
        {
          if (GetCase().FileVersionRead < 4)
          {
            thermoFlaresim TF = (thermoFlaresim)_thermoObj;
            TF.UseTempCorrection.Value = GetCase().CalcOptions.AdiabaticTempCorr.Value;
            TF.RKZFactor.Value = GetCase().CalcOptions.RKZFactor.Value;
          }

          _compBasis.Value = _comp.CompositionBasisString;

        }
        /// <summary>
        /// Writes the fluid as a Fluid element under caseEl, mirroring XmlRead. Fluid files using
        /// one of the three listed methods omit the bulk properties. The composition is written
        /// only when the fluid uses one, and results, including one Atom element per combustion
        /// atom named after the atom, are always written.
        /// </summary>
        public void XmlSave(XElement caseEl, bool saveFluidFile = false)
        {
          try
          {
            XElement fld = new XElement("Fluid", new XAttribute("Name", _name));


            XElement TheEl = new XElement("Thermo");
            _thermoMethod.XmlSave(TheEl, "Method");
            _thermoObj.XmlSave(TheEl);
            fld.Add(TheEl);


              Boolean bFullSave = true;
              string[] users = { "Symmetry Fluids Engine", "REFPROP", "Welltest API" };

              if(saveFluidFile && users.Contains(_thermoMethod.Value))
            {
                bFullSave = false;
            }
            


            TheEl = new XElement("Properties");
            if (bFullSave)
            {
              _moleWt.XmlSave(TheEl, "MW");
              _LHV.XmlSave(TheEl, "LHV");
              _CpCv.XmlSave(TheEl, "CpCv");
              _saturation.XmlSave(TheEl, "Saturation");
              _LEL.XmlSave(TheEl, "LEL");
              _Pc.XmlSave(TheEl, "Pc");
              _Tc.XmlSave(TheEl, "Tc");
            }

            _temperature.XmlSave(TheEl, "FluidTemperature");
            _refPressure.XmlSave(TheEl, "RefPressure");
            fld.Add(TheEl);


            if (_hascomp)
            {
              TheEl = new XElement("Composition");
              _comp.XmlSave(TheEl);
              fld.Add(TheEl);
            }



            TheEl = new XElement("Results");
            _flueMolesRatio.XmlSave(TheEl, "FlueMolesRatio");
            _stoichOxygen.XmlSave(TheEl, "StoichiometricOxygen");
            _enthAtTemp.XmlSave(TheEl, "EnthalpyAtFluidTemp");
            _enthAt25.XmlSave(TheEl, "EnthalpyAt25");


            XElement FlueGas = new XElement("FlueGasComposition");
            List<fswComponents.CombustionAtom> CombAtoms = GetCase().Components.GetCombustionAtomList();
            for (int i = 0; i < _nAtoms; i++)
            {
              FlueGas.Add(new XElement("Atom", generics.SaveFileValue(_stoichFlueGas[i].Value), new XAttribute("Name", CombAtoms[i].Name)));
            }
            TheEl.Add(FlueGas);

            fld.Add(TheEl);


            caseEl.Add(fld);

          }
          catch (fsexFlaresimException e)
          {
            throw e;
          }
          catch (Exception e)
          {
            throw new fsexFileException("Unknown error saving Fluid", e);
          }

        }
        #endregion Properties




        #region ICaseStudy

        public List<csVarWrapper> GetInputVars
        { get { return _csInputVars; } }
        public List<csVarWrapper> GetInputRangeVars
        { get { return _csInputRangeVars; } }
        public List<csVarWrapper> GetResultVars
        { get { return _csResultVars; } }
        /// <summary>
        /// Fluids offer no case-study actions.
        /// </summary>
        public List<csActionOption> GetActionOptions
        { get { return null; } }

        public string SortOrder
        { get { return _sortOrder; } }
        /// <summary>
        /// Re-sorts all three lists only when the order changes; any unrecognised sort type is
        /// treated as "ByIndex".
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
        /// Registers the inputs with index numbers 1 to 9 for numeric properties and 20 and 21 for
        /// the basis and method strings, and sorts them by name. The result list stays empty here.
        /// Only numeric inputs are copied into the range list, so the two string inputs cannot be
        /// ranged.
        /// </summary>
        public void InitialiseCaseStudy()
        {
          _csInputVars.Add(new csVarWrapper("Temperature", _temperature, 1));
          _csInputVars.Add(new csVarWrapper("Ref. Pressure", _refPressure, 2));
          _csInputVars.Add(new csVarWrapper("Mole Weight", _moleWt, 3));
          _csInputVars.Add(new csVarWrapper("Heating Value", _LHV, 4));
          _csInputVars.Add(new csVarWrapper("Cp/Cv", _CpCv, 5));
          _csInputVars.Add(new csVarWrapper("LEL", _LEL, 6));
          _csInputVars.Add(new csVarWrapper("Saturation", _saturation, 7));
          _csInputVars.Add(new csVarWrapper("Critical Pressure", _Pc, 8));
          _csInputVars.Add(new csVarWrapper("Critical Temperature", _Tc, 9));

          _csInputVars.Add(new csVarWrapper("Composition Basis", _compBasis, 20, false, true));
          _csInputVars.Add(new csVarWrapper("Calculation Method", _thermoMethod, 21, false, true));

          _csInputVars.Sort(new csWrapperCompare());

          _csResultVars.Sort(new csWrapperCompare());


          foreach (var iv in _csInputVars)
          {
            if(iv.VarType == csVarTypeEnum.csvtDNum)
            {
              _csInputRangeVars.Add(iv);            
            }
          }
        }

        /// <summary>
        /// Does nothing, since fluids have no actions.
        /// </summary>
        public void RunAction(string SaveRoot, csAction TheAction)
        {
          ;
        }






        #endregion ICaseStudy
    }
}
