using System;
using System.Xml.Linq;
using System.Collections.Generic;
using Flaresim.FlaresimThermo;
using System.Linq;
using Flaresim.ErrorHandling;
using System.Windows.Forms;
using globals = Flaresim.globals;


namespace Flaresim
{
    /// <summary>
    /// Single composition shared by all classes defined in IComposition
    /// </summary>
    public class fswComposition : fswObj
    {

        /// <summary>
        /// Structure to store the component and fraction
        /// </summary>
        public struct fswX
        {
            public fswComponent Comp { get; set; }
            public dimnumber Frac { get; set; }
        }

        //backing variables
        private static int _createCount;
        private List<fswX> _clist;
        private fswComponents _components;
        private dimnumber _sum;
        private viewComposition _compView;
        private dimnumber _moleWt;
        globals.fswBasis _varCompositionBasis = globals.fswBasis.bMole;
        boolvalue _readOnly;

        /// <summary>
        /// Should only be used to create a composition that is not attached to the main fswcase
        /// </summary>
        public fswComposition()
        {
            _createCount += 1;
            _owner = null;
            _key = "InternalComposition " + _createCount.ToString();
            _name = _key;
            _clist = new List<fswX>();
            _components = null; // do not create component db as we want to use the one from the fswcase
            _sum = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, 0, 0, 100);
            _moleWt = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, Constants.Defines.UNKNOWN, 0, 1000);
            // since this is an internal list always set the readonly value to true
            _readOnly = new boolvalue(this, true);
        }
        /// <summary>
        /// Use these to create compositions that belong as part of the fsw fortran items to ensure all the components are correctly set in both structures.
        /// </summary>
        /// <param name="Owner"></param>
        public fswComposition(fswObj Owner)
            : base(Owner)
        {
            _createCount += 1;
            _key = "Composition " + _createCount.ToString();
            _name = Owner.Key + " Composition";
            _clist = new List<fswX>();
            _components = new fswComponents(Owner, Owner.Name);
            _sum = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, 0, 0, 100);
            _moleWt = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, Constants.Defines.UNKNOWN, 0, 1000);
            _readOnly = new boolvalue(this, false);
        }
        /// <summary>
        /// Creates and returns a viewComposition object which will allow the user to see the current compositions of the case
        /// </summary>
        /// <returns>a Control that is a viewComposition</returns>
        public override Control ViewData()
        {
            if (_compView == null)
            {
                _compView = new viewComposition(this);
                _fswView = _compView;
            }
            return _fswView;
        }
        /// <summary>
        /// Clears the result flag of the fswComposition
        /// </summary>
        /// <param name="Local">if true parent calculation flags are updated too</param>
        public override void ClearResults(bool Local)
        {
            // this is called from the components when they cleat the results
            // however if we are recalling, dont clear the results otherwise the
            // fortran code will just use the default values which could be application
            if (_owner != null)
            {
                // During a recall the results are left in place; clearing them would leave the
                // fortran code with default values in their place.
                if (GetCase().InRecall)
                    return;
            }
            if (Local)
            {
                // Only a local clear passes upward, and it passes false so the owner does not pass
                // the clear further up.
                if (_owner != null)
                    Owner.ClearResults(false);
            }
        }

        /// <summary>
        /// Updates the view of the fswComposition
        /// </summary>
        /// <param name="Source">The source fswObj (ignored)</param>
        /// <param name="Scope">if uvData then the view is updated</param>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_compView == null)
            {
                return;
            }
            // The view is not refreshed while the case is calculating.
            if (GetCase().IsCalculating)
            {
                return;
            }
            if (Scope == globals.fswUpdateViewEnum.uvData || Scope == globals.fswUpdateViewEnum.uvAll)
                _compView.UpdateData();
        }

        /// <summary>
        /// Checks to see if the results are local to determine it the fswComposition is ready.
        /// if not then sets the status in fswCase and adds an error if set.
        /// </summary>
        /// <param name="WriteStatus">If true writes error status to the fswCase AddErrorMessage</param>
        /// <returns>returns true if the composition has a composition</returns>
        public override bool IsReady(bool WriteStatus)
        {


            if (!_resultsok)
            {
                if (WriteStatus)
                {
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:{1}", Name, Status)));
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gets the current composition basis either mass or mole
        /// </summary>
        public globals.fswBasis CompositionBasis
        {
            set
            {
                // Changing the basis does not convert the stored fractions; the same numbers are
                // re-read on the new basis and the composition is revalidated.
                _varCompositionBasis = value;
                CompUpdate(null);
                if (_owner != null)
                    ((IComposition)_owner).CompChanged();
            }
            get { return _varCompositionBasis; }
        }
        /// <summary>
        /// Gets the string version of the composition basis
        /// </summary>
        public string CompositionBasisString
        {
            get
            {
                if (_varCompositionBasis == globals.fswBasis.bMass)
                    return "Mass";
                else
                    return "Mole";
            }
        }
        /// <summary>
        /// Gets the count of compositions
        /// </summary>
        public int Count
        {
            get
            {
                return _clist.Count;
            }
        }
        /// <summary>
        /// Gets the current sum of all the component fractions
        /// </summary>
        public dimnumber Sum
        {
            get
            {
                return _sum;
            }
        }
        /// <summary>
        /// Gets the current mole weight of the composition
        /// </summary>
        public dimnumber MoleWt
        {
            get
            {
                return _moleWt;
            }
        }
        /// <summary>
        /// Gets the set of components
        /// </summary>
        public fswComponents Components
        {
            get
            {
                return _components;
            }
        }
        /// <summary>
        /// Gets the associated ThermoObject instance for the composition
        /// </summary>
        public thermoBase ThermoObject
        {
            get
            {
                try
                {
                    // Any failure, including an owner that is null or does not implement
                    // IComposition, is returned as null, so callers must check for null.
                    return ((IComposition)Owner).ThermoObject;
                }
                catch
                {
                    return null;
                }
            }
        }
        public boolvalue ReadOnly // for non editable and non removable compositions
        {
            set
            {
                _readOnly = value;
            }
            get
            {
                return _readOnly;
            }
        }
        /// <summary>
        /// Gets a component by index
        /// </summary>
        /// <param name="Idx">The index to look for</param>
        /// <returns>null is returned if the given index is out of range</returns>
        public fswComponent GetComponent(int Idx)
        {
            // A negative index is not checked here and will throw from the list.
            if (Idx < _clist.Count)
                return (_clist[Idx].Comp);
            else
                return null;
        }
        /// <summary>
        /// Gets a component by its Key
        /// </summary>
        /// <param name="Key">The key to find</param>
        /// <returns>null if the component is not found otherwise the component is returned</returns>
        public fswComponent GetComponent(string Key)
        {
            List<fswX> templist;
            // Keys are expected to be unique, so only the first match is returned.
            templist = _clist.FindAll(delegate (fswX X) { return (X.Comp.Key == Key); });
            if (templist.Count == 0)
                return null;
            else
                return templist[0].Comp;
        }
        /// <summary>
        /// Gets a component by using the fswComponent Name
        /// </summary>
        /// <param name="Name">the name property of the fswComponent instance to find</param>
        /// <returns>null if the component is not found otherwise the component is returned</returns>
        public fswComponent GetComponentName(string Name)
        {
            List<fswX> templist;
            templist = _clist.FindAll(delegate (fswX X) { return (X.Comp.Name == Name); });
            if (templist.Count == 0)
                return null;
            else
                return templist[0].Comp;
        }
        /// <summary>
        /// Gets the index for the component by its fswComponents Name
        /// </summary>
        /// <param name="Key"></param>
        /// <returns>-1 if not found otherwise the index of the component</returns>
        public int GetComponentIdx(string Key)
        {
            // This matches on the component Name, not its Key, although the parameter is named
            // Key.
            for (int i = 0; i <= _clist.Count - 1; i++)
            {
                if (_clist[i].Comp.Name == Key)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Gets the fraction for the given Component index
        /// </summary>
        /// <param name="Idx"></param>
        /// <returns>null if idx larger or equal to list count</returns>
        public dimnumber GetFraction(int Idx)
        {
            if (Idx < _clist.Count)
                return (_clist[Idx].Frac);
            else
                return null;
        }
        /// <summary>
        /// Gets the current mass fraction as a value, if the index is out of range returns -32767
        /// </summary>
        /// <param name="Idx">Index of the component</param>
        /// <returns>Value of the mass fraction or -32767</returns>
        public double GetMassFraction(int Idx)
        {
            double newT, total, mf;
            if (Idx < _clist.Count)
            {
                // On a mass basis the stored fraction is already a mass fraction.
                if (_varCompositionBasis == globals.fswBasis.bMass)
                    return (_clist[Idx].Frac.Value);
                else
                {
                    // moles not available is mole basis but we can still calculate from the mole fraction
                    total = 0d;
                    foreach (fswX X in _clist)
                        total += X.Frac.Value * X.Comp.MoleWt.Value;
                    newT = _clist[Idx].Frac.Value * _clist[Idx].Comp.MoleWt.Value;
                    mf = newT / total;
                    return (mf);
                }
            }
            else
                return Constants.Defines.UNKNOWN;
        }
        /// <summary>
        /// Gets the current mole fraction as a value, if the index is out of range returns -32767
        /// </summary>
        /// <param name="Idx">Index of the component</param>
        /// <returns>Value of the mole fraction or -32767</returns>
        public double GetMoleFraction(int Idx)
        {
            double newT, total, mf;
            if (Idx < _clist.Count)
            {
                if (_varCompositionBasis == globals.fswBasis.bMole)
                    return (_clist[Idx].Frac.Value);
                else
                {
                    // Mole fraction is w/MW over the sum of w/MW; a component with a zero mole
                    // weight makes this divide by zero.
                    total = 0;
                    foreach (fswX X in _clist)
                        total += X.Frac.Value / X.Comp.MoleWt.Value;
                    newT = _clist[Idx].Frac.Value / _clist[Idx].Comp.MoleWt.Value;
                    mf = newT / total;
                    return (mf);
                }
            }
            else
                return Constants.Defines.UNKNOWN;
        }
        /// <summary>
        /// Gets the underlying fswComponent, fswdimnumber list
        /// </summary>
        public List<fswX> CompList
        {
            get
            {
                return _clist;
            }
        }
       

        /// <summary>
        /// Gets a boolean indicating the current Thermo object has custom component selection - used for backbone pseudo components for instance
        /// </summary>
        public bool HasCustomCompSelect
        {
            get
            {
                return ThermoObject != null && ThermoObject.HasCustomCompSelect;
            }
        }
        /// <summary>
        /// Gets and sets the ThermoObject to use its custom component selection
        /// </summary>
        public bool UseCustomCompSelect
        {
            get
            {
                return (ThermoObject != null && ThermoObject.UseCustomCompSelect);
            }
            set
            {
                if (ThermoObject != null)
                    ThermoObject.UseCustomCompSelect = value;
			}
        }

        /// <summary>
        /// Adds Selected components to the composition
        /// </summary>
        public void SelectComponent(bool Adding)
        {
            if (!_readOnly.Value)
            {
                thermoBase tb;
                viewCompSelect compsel;

                tb = ((IComposition)_owner).ThermoObject;
                if (tb != null)
                {
                    // The built-in selection dialog is used unless the thermo package selects its
                    // own components or is the Symmetry Fluids Engine.
                    if (!tb.UseCustomCompSelect && tb.MethodName != "Symmetry Fluids Engine")
                    {
                        compsel = new viewCompSelect(this, Adding);
                        compsel.ShowDialog();
                        compsel.Dispose();
                    }
                    else
                    {
                        tb.SelectComponent(this, Adding);
                    }
                }
            } else {
                System.Windows.Forms.MessageBox.Show("This component list is read only", "Information", System.Windows.Forms.MessageBoxButtons.OK);
            }            
        }
        /// <summary>
        /// Adds a component to the fswComposition
        /// </summary>
        /// <param name="NewComp">the Component to Add</param>
        /// <param name="Update">if true the composition is updated and the component added to the case.  If Adding"Many" components set to false on all but final call</param>
        /// <returns>true if the component was added otherwise false</returns>
        public bool AddComponent(fswComponent NewComp, bool Update)
        {
            fswX X;
            bool ok;
            // Process any special components that need adding the the 3rd party thermo instance
            if (_clist.FindAll(delegate (fswX Y) { return (Y.Comp.Key == NewComp.Key); }).Count == 0)
            {
                ok = false;
                // With no owner or thermo object, ok stays false and the component is added
                // directly to this list.
                if (_owner != null && (((IComposition)_owner).ThermoObject != null))
                {
                    ok = ((IComposition )_owner).ThermoObject.AddComponent(NewComp.VMGName.Value);
                }
                // When the thermo package accepts the component, it is not added to _clist here;
                // the case copy is looked up again because the thermo package may have created it.
                if (ok)
                {
                    // the calbebex may have added the component if not a native component
                    // so update it here
                    NewComp = _owner.GetCase().Components.GetComponentName(NewComp.Name);
                }
                else
                {
                    X = new fswX();
                    X.Comp = NewComp;
                    X.Frac = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, Constants.Defines.UNKNOWN, 0, 100, new dimnumber.notifyUpdate(CompUpdate));
                    _clist.Add(X);
                    if (_components != null)
                        _components.Add(NewComp);
                }

                // Pass false for all but the last of many additions so the composition is
                // validated and the case updated only once.
                if (Update)
                {
					CompUpdate(null);
                    GetCase().AddItem(NewComp);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks the current thermo method and determines if the given component key is compatible
        /// </summary>
        /// <param name="Key">The component key to look for</param>
        /// <returns>true if compatible</returns>
        public bool IsThermoCompatible(string Key)
        {
            // used in db source and sink views
            if ((_owner != null) && (((IComposition)_owner).ThermoObject != null) && (((IComposition)_owner).ThermoObject.MethodName != "Symmetry Fluids Engine") && (Key.Contains("vmg")))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Adds a component only to the Composition (Not to the master list)
        /// </summary>
        /// <param name="NewComp">The fswComponent to Add</param>
        /// <returns>true if the comp was added otherwise a component with the same key already exists and thus cannot be added again</returns>
        public bool AddPkgComponent(fswComponent NewComp)
        {
            fswX X;
            // must not already exist, we could use the comp.key or the fortranIdx, but some components do not have a key;
            if (_clist.FindAll(delegate (fswX Y) { return (Y.Comp.Key == NewComp.Key); }).Count == 0)
            {
                X = new fswX();
                X.Comp = NewComp;
                X.Frac = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, Constants.Defines.UNKNOWN, 0, 100, new dimnumber.notifyUpdate(CompUpdate));
                _clist.Add(X);
                if (_components != null)
                    _components.Add(NewComp);
                GetCase().AddItem(NewComp);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a composition which does not have a unique name and has a fixed value - used to customise plant data packages
        /// </summary>
        /// <param name="NewComp"></param>
        /// <returns></returns>
        public bool AddComponentComp(fswComponent NewComp, double Value)
        {
            // This adds to the composition list only; it is not added to _components or to the
            // case, and its fraction starts at the given value rather than unknown.
            if (_clist.FindAll(delegate (fswX Y) { return (Y.Comp.Key == NewComp.Key); }).Count == 0)
            {
                fswX X = new fswX();
                X.Comp = NewComp;
                X.Frac = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, Value, 0, 100,  new dimnumber.notifyUpdate(CompUpdate));
                _clist.Add(X);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Removes a component by the fswComponent in the main fswComponents list
        /// </summary>
        /// <param name="TheComp">The component to remove</param>
        /// <returns>True is removed otherwise false if the component is not in the list</returns>
        public bool RemoveComponent(fswComponent TheComp, bool Update)
        {
            List<fswX> templist;
            templist = _clist.FindAll(delegate (fswX X) { return (X.Comp.Key == TheComp.Key); });
            // Only an exact single match is removed; no match or duplicate keys return false and
            // leave the list unchanged.
            if (templist.Count == 1)
            {
                _clist.Remove(templist[0]);
                // The entry is taken out of this list before the thermo package is told, so the
                // list no longer holds it when the thermo package is called.
                if (_components != null)
                    _components.Remove(templist[0].Comp);
                if (_owner != null && (((IComposition)_owner).ThermoObject != null))
                    ((IComposition)_owner).ThermoObject.DeleteComponent(TheComp);
                if (Update)
                {
					CompUpdate(null);
					GetCase().RemoveItem(TheComp);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Removes all components from the fswComposition
        /// </summary>
        public void Clear()
        {
            // Removal runs from the end so earlier indexes stay valid as the list shrinks; each
            // removal revalidates and updates the case.
            for (int i = _clist.Count(); i > 0; i--)
            {
                RemoveComponent(_clist[i - 1].Comp, true);
            }
        }
        /// <summary>
        /// Updates the fswComposition, validates the fractions and recalculates the mole weight
        /// </summary>
        /// <param name="Sender">the calling dimnumber - not used and can be null is just part of the notify update routine</param>
        public void CompUpdate(dimnumber Sender)
        {
            bool ok = true;
            if (_clist.Count == 0)
                ok = false;
            else
            {
                foreach (fswX X in _clist)
                {
                    // Any unknown fraction makes the composition incomplete, whatever the sum.
                    if (X.Frac.IsUnknown)
                        ok = false;
                }
            }
            UpdateSum();
            // A complete composition must have at least one component, no unknown fractions, and a
            // sum of 1; a sum of 100 is taken as percentages and normalised down to 1 before being
            // accepted.
            if (ok && generics.IsZero(_sum.Value - 1d))
            {
                _resultsok = true;
            }
            else if (ok && generics.IsZero(_sum.Value - 100d))
            {
                // Local normalisation divides by the sum already held in _sum, so UpdateSum must
                // run first; for example fractions 60 and 40 give a sum of 100 and become 0.6 and
                // 0.4.
                Normalise(true);

                _resultsok = true;
            }
            else
            {
                Status = "Incomplete Composition";
                _resultsok = false;
            }
            if (_resultsok)
                _moleWt.CalculationValue = CalcMoleWt();
            else
                _moleWt.CalculationValue = Constants.Defines.UNKNOWN;

            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            
            // The owner is told of every change, complete or not, so anything it derives from this
            // composition can react.
            if (_owner != null)
                ((IComposition)_owner).CompChanged();
        }

        /// <summary>
        /// Updates the Sum property
        /// </summary>
        public void UpdateSum()
        {
            double temp;
            temp = 0;
            foreach (fswX X in _clist)
            {
                // Unknown fractions are skipped, so the sum covers only the values that have been
                // entered.
                if (!X.Frac.IsUnknown)
                    temp = temp + X.Frac.Value;
            }
            _sum.CalculationValue = temp;
        }
        /// <summary>
        /// If the components have custom names verify them and returns false if there is an error
        /// </summary>
        /// <returns>true if all components are ok for the chosen Thermo package</returns>
        public bool CheckCompToThermo()
        {
            // The Symmetry Fluids Engine needs every component to be a vmg_ component; every other
            // method except Welltest needs none of them to be.
            if (ThermoObject != null && ThermoObject.MethodName == "Symmetry Fluids Engine")
            {
                foreach (fswX X in _clist)
                {
                    if (!X.Comp.Name.StartsWith("vmg_"))
                    {
                        Status = "Incompatible composition component type and calculation type";
                        return false;
                    }
                }
            }
            else if (ThermoObject != null && ThermoObject.MethodName != "Welltest")
            {
                foreach (fswX X in _clist)
                {
                    if (X.Comp.Name.StartsWith("vmg_"))
                    {
                        Status = "Incompatible composition component type and calculation type";
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Calculates the mole weight from the current composition, based on the composition basis
        /// </summary>
        /// <returns>Mole Weight Value</returns>
        public double CalcMoleWt()
        {

            double result;
            result = 0;

            // On a mole basis MW is the sum of x*MW; on a mass basis it is 1 over the sum of w/MW,
            // for example 0.5/16 + 0.5/44 gives about 0.0426 and an MW of about 23.5.
            if (_varCompositionBasis == globals.fswBasis.bMole)
            {
                for (int i = 0; i < _clist.Count; i++)
                {
                    result += _clist[i].Frac.Value * _clist[i].Comp.MoleWt.Value;
                }
            }
            else
            {
                for (int i = 0; i < _clist.Count; i++)
                {
                    result += _clist[i].Frac.Value / _clist[i].Comp.MoleWt.Value;
                }
                result = 1.0 / result;
            }

            return result;
        }
        /// <summary>
        /// Sets any empty fractions to zero
        /// </summary>
        public void SetZero()
        {
            //this only needs to happen when the main composition is updated
            foreach (fswX X in _clist)
            {
                // Only unknown fractions change; entered values are kept.
                if (X.Frac.IsUnknown)
                    X.Frac.CalculationValue = 0;
            }
        }
        /// <summary>
        /// Normalises the composition so the sum is 1, if already zero makes all items the same fraction (1/Count)
        /// </summary>
        /// <param name="Local">local normalisation or global, global forces a sum update and composition update</param>
        public void Normalise(bool Local)
        {
            double TempD;
            if (_clist.Count > 0)
            {
                if (Local == true)
                {
                    // A local call relies on _sum already being current; a global call
                    // recalculates it first.
                    TempD = _sum.Value;
                }
                else
                {
                    UpdateSum();
                    TempD = _sum.Value;
                }
                if (!generics.IsZero(TempD))
                {
                    foreach (fswX X in _clist)
                    {
                        // Unknown fractions become zero so the normalised list is complete.
                        if (X.Frac.IsUnknown)
                            X.Frac.CalculationValue = 0;
                        else
                            X.Frac.CalculationValue = X.Frac.Value / TempD;
                    }
                }
                else
                {
                    // With a zero sum there is nothing to scale, so every component gets 1/Count,
                    // for example 0.25 each for four components.
                    foreach (fswX X in _clist)
                    {
                        X.Frac.Value = 1d / _clist.Count;
                    }
                }
            }
            // Only a global call revalidates here; a local call comes from CompUpdate, which
            // finishes the validation itself.
            if (!Local)
            {
                CompUpdate(null);
            }

        }

        /// <summary>
        /// Calculates the last fraction to ensure the composition is complete.  
        /// </summary>
        /// <remarks>This is a forced calculation to help the user enter compositions.</remarks>
        public void CalcLastFraction()
        {
            try
            {
                int Idx, TempC;
                Idx = -1;
                TempC = 0;
                for (int i = 0; i < _clist.Count; i++)
                {
                    if (_clist[i].Frac.IsUnknown)
                    {
                        TempC += 1;
                        Idx = i;
                    }
                }
                // The last fraction is only filled when exactly one is unknown and the known ones
                // sum to between 0 and 1; for example 0.3 and 0.5 known give 0.2.
                if (TempC == 1)
                {
                    UpdateSum();
                    if (_sum.IsUnknown == false && _sum.Value >= 0d && _sum.Value <= 1d)
                    {
                        _clist[Idx].Frac.CalculationValue = 1d - _sum.CalculationValue;
                        CompUpdate(null);
                    }
                }
                else if (TempC > 1)
                {
                    // More than one unknown is thrown and then caught just below, so the call
                    // quietly does nothing.
                    throw new fsexFlaresimException("Requires only one empty component");
                }
            }
            catch (fsexFlaresimException)
            {
            }
            catch (Exception exUnknown)
            {
                throw new fsexFlaresimException("Error calculating last fraction:", exUnknown);
            }
        }
        /// <summary>
        /// Reads the composition settings from the fswf file
        /// </summary>
        /// <param name="El">The xelement representing the composition element of the file</param>
        public void XmlRead(XElement El, bool importFluidFile = false)
        {
            try
            {
                //Composition Settings
                if (El.Attribute("Basis").Value.Trim() == "1")
                    _varCompositionBasis = globals.fswBasis.bMole;
                else
                    _varCompositionBasis = globals.fswBasis.bMass;
                int i;
                fswComponents comps;
                // Only files from build 1534 on hold the ReadOnly attribute.
                if (GetCase().BuildNumber > 1533)
                {
                    String ro = El.Attribute("ReadOnly").Value;
                    _readOnly.Value = generics.GetTrueFalse(ro);
                }
                IEnumerable<XElement> compXels = from c in El.Elements("CompX")
                                                 select c;
                comps = GetCase().Components;
                i = 0;
                foreach (XElement CompXEl in compXels)
                {
                    string name = CompXEl.Attribute("Name").Value;
                    // need to consolidate multiple cdata'd named components - check in comp selector for this
                    int idx = GetComponentIdx(name);
                    if (idx < 0)
                    {
                        fswComponent tmpcomp = null;
                        tmpcomp = comps.GetComponentName(name);
                        // For a fluid file import, an unknown name gets a new component made for
                        // it instead of failing.
                        if (tmpcomp == null & importFluidFile == true)
                        {
                            // add more details to make it a unique component and also to add vmg ones!
                            tmpcomp = new fswComponent(this, name, name, true, true);
                        }
                        if (tmpcomp == null)
                        {
                            throw new fsexFileException(String.Format("Component {0} not found", name));
                        }
                        else
                        {
                            // still want to add the component if hidden etc
                            AddComponent(tmpcomp, true);
                            // The fraction is read into the entry that now holds this name,
                            // wherever it sits in the list.
                            idx = GetComponentIdx(name);
                            if (idx >= 0)
                                GetFraction(idx).XmlRead(CompXEl, true);
                        }
                    }
                    else
                    {
                        GetFraction(idx).XmlRead(CompXEl, true);
                    }
                    i++;
                }
                // some damaged files have incorrectly maintained compositions that only sum to a value i.e. 0.65
                // the following call will force the composition to recalulate and fully validate the composition
                // this will also update the psv data for each component - so a valuable call!
                CompUpdate(null);
            }
            catch (fsexFlaresimException fe)
            {
                // File errors already raised here are passed on unchanged; any other error is
                // wrapped as a file error.
                throw (fe);
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading Composition", ex);
            }
        }
        /// <summary>
        /// Performs the write to file of the Composition element
        /// </summary>
        /// <param name="El">The XElement to save too</param>
        public void XmlSave(XElement El)
        {
            try
            {
                if (_varCompositionBasis == globals.fswBasis.bMole)
                    El.Add(new XAttribute("Basis", "1"));
                else
                    El.Add(new XAttribute("Basis", "0"));
                El.Add(new XAttribute("ReadOnly", generics.GetTrueFalse(_readOnly.Value)));
                El.Add(new XAttribute("Dim", "unitless"));
                foreach (fswX X in _clist)
                {
                    // Components are saved by Name, which is how XmlRead finds them again.
                    XElement CompXEl = new XElement("CompX", generics.SaveFileValue(X.Frac.Value), new XAttribute("Name", X.Comp.Name));
                    El.Add(CompXEl);
                }

            }
            catch (fsexFlaresimException fe)
            {
                throw (fe);
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving Composition", ex);
            }
        }
    }
}
