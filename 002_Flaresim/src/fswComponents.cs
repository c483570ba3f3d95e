/*
 * Models pure chemical components and the collection that holds them for a case. Each component
 * keeps ranged numeric properties, an atom formula and eight ideal-enthalpy entries, and reads and
 * writes them as XML. The collection loads combustion-atom data and library components from
 * librarycomponents.xml, then reads user-added components from the case file. After reading,
 * RecallFixup checks the user-added components. On save, only user-added components are written.
 * StoichiometricO2 depends on the combustion atoms held by the case's Components collection, so
 * those atoms must already be loaded for it to return a number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Flaresim.ErrorHandling;
using Flaresim.FlaresimThermo;

namespace Flaresim
{
    /// <summary>
    /// A Component is a pure species, whose thermo properties can be described
    /// with simple mathematical relations.
    /// </summary>
    public class fswComponent : fswObj
    {
        /// <summary>
        /// Each scalar property is a dimnumber owned by this component and built in the constructor
        /// with a unit kind and an UNKNOWN starting value. IsReady checks every one of these eight
        /// scalars.
        /// </summary>
        private dimnumber _varMoleWt;
        private dimnumber _varLHV;
        private dimnumber _varCpCv;
        private dimnumber _varLEL;
        private dimnumber _varSaturation;
        private dimnumber _varPc;
        private dimnumber _varTc;
        private dimnumber _varSteamRatio;
        /// <summary>
        /// Eight entries. Indices 0 and 1 are temperatures written as Tmin and Tmax, and indices 2
        /// to 7 are mass-energy values written as a to f. For example, GetEnthalpy(5) returns the
        /// entry saved under "d".
        /// </summary>
        private dimnumber[] _idealEnth;
        private stringvalue _refpropFile;
        private stringvalue _vmgName;
        /// <summary>
        /// Formula of the component as name and count pairs. AddAtom allows the same name twice,
        /// but GetAtom then returns null for that name.
        /// </summary>
        private List<Atom> _atoms;
        /// <summary>
        /// Set only by the constructor. The collection uses it to decide which components XmlSave
        /// writes and which RecallFixup checks.
        /// </summary>
        private Boolean _userAdded;

        /// <summary>
        /// Constructor for Component
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="Key"></param>
        /// <param name="Name"></param>
        /// <param name="UserAdded"></param>
        /// <param name="importFluidFile"></param>
        public fswComponent(fswObj Parent, String Key, String Name, Boolean UserAdded, bool importFluidFile = false)
            : base(Parent)
        {
            _key = Key;
            _name = Name;
            _userAdded = UserAdded;

            // The unit kinds chosen here determine how each value is read, saved and shown. Every
            // scalar except the steam ratio starts as UNKNOWN, so a freshly built component is not
            // ready until values are supplied.
            _varMoleWt = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, Constants.Defines.UNKNOWN, 2.0, 1000.0);
            _varLHV = new dimnumber(this, fswFlaresim.UnitMgr.MassEnergy, Constants.Defines.UNKNOWN, 0.0, 1.0e8);
            _varCpCv = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, Constants.Defines.UNKNOWN, 1.0, 5.0);
            _varLEL = new dimnumber(this, fswFlaresim.UnitMgr.Percent, Constants.Defines.UNKNOWN, 0.0, 100.0);
            _varSaturation = new dimnumber(this, fswFlaresim.UnitMgr.Percent, Constants.Defines.UNKNOWN, 0.0, 100.0);
            _varPc = new dimnumber(this, fswFlaresim.UnitMgr.Pressure, Constants.Defines.UNKNOWN, 1000.0, 1.0e9);
            _varTc = new dimnumber(this, fswFlaresim.UnitMgr.Temperature, Constants.Defines.UNKNOWN, 0.01, 10000.0);
            // The steam ratio starts at 0.0 rather than UNKNOWN, unlike every other property.
            _varSteamRatio = new dimnumber(this, fswFlaresim.UnitMgr.Fraction, 0.0, 0.0, 2.0);
            
            _idealEnth = new dimnumber[8];
            _idealEnth[0] = new dimnumber(this, fswFlaresim.UnitMgr.Temperature, Constants.Defines.UNKNOWN, 0.01, 10000.0);
            _idealEnth[1] = new dimnumber(this, fswFlaresim.UnitMgr.Temperature, Constants.Defines.UNKNOWN, 0.01, 10000.0);
            for (Int32 i = 2; i < 8; i++)
            {
                _idealEnth[i] = new dimnumber(this, fswFlaresim.UnitMgr.MassEnergy, Constants.Defines.UNKNOWN, -1.0e15, 1.0e15);
            }
            _atoms = new List<Atom>();
            _refpropFile = new stringvalue(this, "");
            // The VMG name is set only when importing from a fluid file and the name carries the
            // "vmg_" prefix. The first four characters are stripped, so "vmg_ABC" gives "ABC". In
            // every other case the VMG name is empty.
            if (importFluidFile && Name.StartsWith("vmg_"))
            {
                _vmgName = new stringvalue(this, Name.Substring(4));
            }
            else
            {
                _vmgName = new stringvalue(this, "");
            }
        }
        /// <summary>
        /// Takes the source's CalculationValue and stores it as this component's SpecifiedValue for
        /// each property. Key, name, UserAdded and VMGName are left untouched. Atom objects are
        /// reference types, so the copied list holds the very same Atom instances as the source,
        /// and changing one atom's Number changes it in both components.
        /// </summary>
        public void Copy(fswComponent Source)
        {
            _varMoleWt.SpecifiedValue = Source.MoleWt.CalculationValue;
            _varLHV.SpecifiedValue = Source.LHV.CalculationValue;
            _varCpCv.SpecifiedValue = Source.CpCv.CalculationValue;
            _varSaturation.SpecifiedValue = Source.Saturation.CalculationValue;
            _varLEL.SpecifiedValue = Source.LEL.CalculationValue;
            _varTc.SpecifiedValue = Source.TC.CalculationValue;
            _varPc.SpecifiedValue = Source.PC.CalculationValue;
            _refpropFile.SpecifiedValue = Source.RefPropFile.CalculationValue;
            _varSteamRatio.SpecifiedValue = Source.SteamRatio.CalculationValue;

            // Clearing first means repeated copies replace the formula rather than appending to
            // it.
            _atoms.Clear();
            foreach (Atom atom in Source.GetAtomList())
            {
                _atoms.Add(atom);
            }
            for (Int32 i = 0; i < 8; i++)
            {
                _idealEnth[i].SpecifiedValue = Source.GetEnthalpy(i).CalculationValue;
            }
        }
        /// <summary>
        /// Ready means all eight scalars and all eight enthalpy entries hold a known value. The
        /// refprop file, VMG name and atom list are not checked, so a component with an empty
        /// formula can still be ready.
        /// </summary>
        public override Boolean IsReady()
        {
            Boolean TheAnser = true;
            if (_varMoleWt.IsUnknown || _varLHV.IsUnknown || _varCpCv.IsUnknown || _varLEL.IsUnknown
                || _varSaturation.IsUnknown || _varTc.IsUnknown || _varPc.IsUnknown || _varSteamRatio.IsUnknown)
            {
                TheAnser = false;
            }
            for (Int32 i = 0; i < 8; i++)
            {
                if (_idealEnth[i].IsUnknown)
                {
                    TheAnser = false;
                }
            }
            return TheAnser;
        }

        /// <summary>
        /// Property for Mole Weight
        /// </summary>
        public dimnumber MoleWt { get { return _varMoleWt; } }

        /// <summary>
        /// Property for Lower Heating Value
        /// </summary>
        public dimnumber LHV { get { return _varLHV; } }

        /// <summary>
        /// Property for the Cp/Cv ratio
        /// </summary>
        public dimnumber CpCv { get { return _varCpCv; } }

        /// <summary>
        /// Property for Lower Explosive Limit
        /// </summary>
        public dimnumber LEL { get { return _varLEL; } }

        /// <summary>
        /// Property for Saturation
        /// </summary>
        public dimnumber Saturation { get { return _varSaturation; } }

        /// <summary>
        /// Property for Critical Pressure
        /// </summary>
        public dimnumber PC { get { return _varPc; } }

        /// <summary>
        /// Property for Critical Temperature
        /// </summary>
        public dimnumber TC { get { return _varTc; } }

        public Boolean UserAdded { get { return _userAdded; } }

        /// <summary>
        /// Ideal enthalpy data item by index
        /// </summary>
        public dimnumber GetEnthalpy(Int32 Idx)
        {
            // Only indices 0 to 7 are valid. Any other index returns null, so callers must stay in
            // that range before dereferencing the result.
            if (Idx >= 0 && Idx <= 7) { return _idealEnth[Idx]; }
            return null;
        }

        /// <summary>
        /// Name of the refprop file
        /// </summary>
        public stringvalue RefPropFile { get { return _refpropFile; } }

        /// <summary>
        /// Moled based Air Steam Ratio
        /// </summary>
        public dimnumber SteamRatio { get { return _varSteamRatio; } }

        /// <summary>
        /// Property to get a list of atoms
        /// </summary>
        public List<Atom> GetAtomList()
        {
            // Returns the live list rather than a copy, so callers that add or remove entries
            // change this component's formula directly.
            return _atoms;
        }

        /// <summary>
        /// Name of the VMG Fluid
        /// </summary>
        public stringvalue VMGName { get { return _vmgName; } }

        /// <summary>
        /// Function to return a specific atom, dependent on name
        /// </summary>
        /// <param name="TheName"></param>
        /// <returns>Atom</returns>
        public Atom GetAtom(String TheName)
        {
            // Name matching is exact and case-sensitive. Both zero matches and more than one match
            // give null. For example, a formula holding two "C" entries makes GetAtom("C") return
            // null, and IsHydrocarbon then returns false.
            List<Atom> theAtoms = _atoms.FindAll(delegate(Atom a) { return a.Name == TheName; });
            if (theAtoms.Count == 1)
            {
                return theAtoms[0];
            }
            return null;
        }

        /// <summary>
        /// Function to add an atom
        /// </summary>
        /// <param name="TheName"></param>
        /// <returns>Atom</returns>
        public Atom AddAtom(String TheName)
        {
            // No duplicate check is made. The new atom's Number keeps the default 0.0 until the
            // caller sets it.
            Atom temp = new Atom();
            temp.Name = TheName;
            _atoms.Add(temp);
            return temp;
        }

        /// <summary>
        /// Procedure to remove an atom
        /// </summary>
        /// <param name="TheName"></param>
        public void RemoveAtom(String TheName)
        {
            // Relies on GetAtom, so nothing is removed when the name is absent or appears more
            // than once.
            Atom theatom = GetAtom(TheName);
            if (theatom != null)
            {
                _atoms.Remove(theatom);
            }
        }

        /// <summary>
        /// Component Class: Recall Method
        /// </summary>
        /// <param name="El"></param>
        public void XmlRead(XElement El, Boolean UserComp, Int32 VersionCode)
        {
            // Every read goes through dimnumber.XmlRead with the UserComp flag. A missing
            // attribute on an Atom element leads to a NullReferenceException, which the final
            // catch wraps as an fsexFileException, while fsexFlaresimException passes through.
            try
            {
                _varMoleWt.XmlRead(El, "MW", UserComp);
                _varLHV.XmlRead(El, "LHV", UserComp);
                _varCpCv.XmlRead(El, "CpCv", UserComp);
                _varSaturation.XmlRead(El, "Saturation", UserComp);
                _varLEL.XmlRead(El, "LEL", UserComp);
                // User components store the critical values as "Pc" and "Tc", while library
                // entries use "PC" and "TC". XmlSave always writes "Pc" and "Tc", which matches
                // the user branch, so saved user components read back correctly.
                if (UserComp)
                {
                    _varPc.XmlRead(El, "Pc", UserComp);
                    _varTc.XmlRead(El, "Tc", UserComp);
                }
                else
                {
                    _varPc.XmlRead(El, "PC", UserComp);
                    _varTc.XmlRead(El, "TC", UserComp);
                }

                // Atoms read here are appended to whatever the list already holds. Each Number
                // attribute is converted with generics.ReadFileDbl.
                XElement formula = El.Element("Formula");
                if (formula != null)
                {
                    var qAtoms = from at in formula.Elements("Atom")
                                 select at;
                    foreach (var atom in qAtoms)
                    {
                        var tempAtom = new Atom();
                        tempAtom.Name = atom.Attribute("Name").Value;
                        tempAtom.Number = generics.ReadFileDbl(atom.Attribute("Number").Value);
                        this._atoms.Add(tempAtom);
                    }
                }

                // If the IdealEnthalpy element is missing, all eight entries keep their
                // constructed UNKNOWN values, and IsReady then reports false.
                XElement enthalpy = El.Element("IdealEnthalpy");
                if (enthalpy != null)
                {
                    _idealEnth[0].XmlRead(enthalpy, "Tmin", UserComp);
                    _idealEnth[1].XmlRead(enthalpy, "Tmax", UserComp);
                    _idealEnth[2].XmlRead(enthalpy, "a", UserComp);
                    _idealEnth[3].XmlRead(enthalpy, "b", UserComp);
                    _idealEnth[4].XmlRead(enthalpy, "c", UserComp);
                    _idealEnth[5].XmlRead(enthalpy, "d", UserComp);
                    if (UserComp)
                    {
                        // Applies only to user components carrying the version code 30000 or
                        // 30001. There, the last two coefficients may be stored as two repeated
                        // "e" elements. Each of those elements is read with the element-only
                        // overload into indices 6 and 7, in document order.
                        if (VersionCode == 30000 || VersionCode == 30001)
                        {
                            var qEns = from en in enthalpy.Elements("e")
                                       select en;
                            // Exactly two "e" elements are required for that layout. With one,
                            // three or none, the code falls back to reading the named "e" and "f"
                            // values.
                            if (qEns.Count() == 2)
                            {
                                Int32 enCtr = 6;
                                foreach (var en in qEns)
                                {
                                    _idealEnth[enCtr].XmlRead(en, UserComp);
                                    enCtr++;
                                }
                            }
                            else
                            {
                                _idealEnth[6].XmlRead(enthalpy, "e", UserComp);
                                _idealEnth[7].XmlRead(enthalpy, "f", UserComp);
                            }
                        }
                        else
                        {
                            _idealEnth[6].XmlRead(enthalpy, "e", UserComp);
                            _idealEnth[7].XmlRead(enthalpy, "f", UserComp);
                        }
                    }
                    else
                    {
                        _idealEnth[6].XmlRead(enthalpy, "e", UserComp);
                        _idealEnth[7].XmlRead(enthalpy, "f", UserComp);
                    }

                }
                _refpropFile.XmlRead(El, "File", UserComp);
                _varSteamRatio.XmlRead(El, "SteamRatio", UserComp);
                // A missing or unknown steam ratio becomes 0, so a file without SteamRatio still
                // produces a component that can pass IsReady.
                if (_varSteamRatio.IsUnknown)
                {
                    _varSteamRatio.Value = 0;
                }
                _vmgName.XmlRead(El, "VMGName", UserComp);
            }
            catch (fsexFlaresimException e) { throw e; }
            catch (Exception ex) { throw new fsexFileException("Unknown error reading Component", ex); }
        }
        /// <summary>
        /// Component Class: Save Method
        /// </summary>
        /// <param name="caseEl"></param>
        /// <param name="saveFluidFile"></param>
        public void XmlSave(XElement caseEl, bool saveFluidFile = false)
        {
            try
            {
                // Both the Name attribute and the ID element take the component name, not the key.
                // On reading, the collection uses the Name attribute as both key and name.
                var matEl = new XElement("Component",
                             new XAttribute("Name", _name),
                             new XElement("ID", _name)
                             );
                // When writing a fluid file, a component whose name starts with "vmg_" gets only
                // its Name, ID and VMGName. In every other case, the formula, scalars, enthalpy
                // block, refprop file and steam ratio are also written.
                if (!saveFluidFile || !_name.StartsWith("vmg_"))
                {
                    XElement formEl = new XElement("Formula");
                    foreach (Atom at in _atoms)
                    {
                        var atomEl = new XElement("Atom",
                                     new XAttribute("Name", at.Name),
                                     new XAttribute("Number", generics.SaveFileValue(at.Number))
                                     );
                        formEl.Add(atomEl);
                    }
                    matEl.Add(formEl);

                    _varMoleWt.XmlSave(matEl, "MW");
                    _varLHV.XmlSave(matEl, "LHV");
                    _varCpCv.XmlSave(matEl, "CpCv");
                    _varSaturation.XmlSave(matEl, "Saturation");
                    _varLEL.XmlSave(matEl, "LEL");
                    _varPc.XmlSave(matEl, "Pc");
                    _varTc.XmlSave(matEl, "Tc");
                    XElement enthEl = new XElement("IdealEnthalpy");
                    _idealEnth[0].XmlSave(enthEl, "Tmin");
                    _idealEnth[1].XmlSave(enthEl, "Tmax");
                    _idealEnth[2].XmlSave(enthEl, "a");
                    _idealEnth[3].XmlSave(enthEl, "b");
                    _idealEnth[4].XmlSave(enthEl, "c");
                    _idealEnth[5].XmlSave(enthEl, "d");
                    _idealEnth[6].XmlSave(enthEl, "e");
                    _idealEnth[7].XmlSave(enthEl, "f");
                    matEl.Add(enthEl);

                    _refpropFile.XmlSave(matEl, "File");
                    _varSteamRatio.XmlSave(matEl, "SteamRatio");
                }
                // VMGName is written in both branches, so it is the one property always present
                // for a saved component.
                _vmgName.XmlSave(matEl, "VMGName");

                caseEl.Add(matEl);
            }
            catch (fsexFlaresimException e) { throw e; }
            catch (Exception ex) { throw new fsexFileException("Unknown error saving Component", ex); }
        }

        /// <summary>
        /// Requires that GetAtom finds exactly one "C" entry and exactly one "H" entry. Other
        /// elements do not matter, so a formula with C, H and O counts as a hydrocarbon.
        /// </summary>
        public Boolean IsHydrocarbon()
        {
            var carbon = GetAtom("C");
            if (carbon != null)
            {
                var hydro = GetAtom("H");
                if (hydro != null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true if the fluid (comp) is saturated
        /// </summary>
        public Boolean IsSaturated()
        {
            // Saturated means the saturation value is 100 percent, within whatever tolerance
            // generics.IsZero applies to the difference.
            return generics.IsZero(Saturation.Value - 100.0);
        }
        public Boolean IsAromatic()
        {
            //Return true if a hydrocarbon is an aromatic
            Atom carbon = GetAtom("C");
            Atom hydro = GetAtom("H");
            if (carbon == null || hydro == null)
            {
                return false;
            }
            // Both counts are truncated to integers. The component counts as aromatic when the
            // hydrogen count is at most 2 × carbons − 1. For example, C6H6 gives 6 ≤ 11, so it
            // returns true, while C6H14 gives 14 > 11, so it returns false.
            Int32 cc = (Int32)carbon.Number;
            if ((Int32)hydro.Number > (cc * 2 - 1))
            {
                return false;
            }
            return true;
        }
        public Double StoichiometricO2()
        {
            // Sums Number × Oxygen / 2 over the formula, using the combustion atoms held by the
            // owning case's Components collection. For example, an atom with Number 3 whose
            // combustion entry has Oxygen 4 adds 6. If any atom has no single matching combustion
            // entry, the whole result is UNKNOWN.
            var comps = (GetCase() as fswCase).Components;
            double theanswer = 0;
            Boolean badatom = false;
            foreach (Atom theAtom in _atoms)
            {
                fswComponents.CombustionAtom combustionAtom = comps.GetCombustionAtom(theAtom.Name);
                if (combustionAtom == null)
                {
                    badatom = true;
                }
                else
                {
                    theanswer += (theAtom.Number) * combustionAtom.Oxygen / 2.0;
                }
            }
            if (badatom)
            {
                return Constants.Defines.UNKNOWN;
            }
            return theanswer;
        }

        /// <summary>
        /// Compares the key, not the display name, and the match must be exact.
        /// </summary>
        public Boolean IsH2S()
        {
            if (_key == "H2S")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// function to check if two components in the database are the same.
        /// </summary>
        public Boolean IsSameComponent(fswComponent comp)
        {
            // The loop runs at most once. Each break ends the comparison on the first difference.
            // Atom lists are compared by name and number, in order.
            Boolean result = true;
            // Compares SpecifiedValue with exact inequality, so values that differ only in the
            // last bit count as different. The refprop file is compared through its Value instead.
            while (result)
            {
                //check MW, LHV, CpCv, Saturation, LEL, Tc, Pc, RefPropFile, SteamRatio, idealEnthalpy and atoms
                if (MoleWt.SpecifiedValue != comp.MoleWt.SpecifiedValue) { result = false; break; }
                if (LHV.SpecifiedValue != comp.LHV.SpecifiedValue) { result = false; break; }
                if (CpCv.SpecifiedValue != comp.CpCv.SpecifiedValue) { result = false; break; }
                if (Saturation.SpecifiedValue != comp.Saturation.SpecifiedValue) { result = false; break; }
                if (LEL.SpecifiedValue != comp.LEL.SpecifiedValue) { result = false; break; }
                if (TC.SpecifiedValue != comp.TC.SpecifiedValue) { result = false; break; }
                if (PC.SpecifiedValue != comp.PC.SpecifiedValue) { result = false; break; }
                if (RefPropFile.Value != comp.RefPropFile.Value) { result = false; break; }
                if (SteamRatio.SpecifiedValue != comp.SteamRatio.SpecifiedValue) { result = false; break; }
                // The projected values are anonymous types, whose equality compares Name and
                // Number by value. Lists of different length, or with the same atoms in a
                // different order, are therefore not equal.
                if (!GetAtomList().Select(a => new { a.Name, a.Number }).SequenceEqual(comp.GetAtomList().Select(a => new { a.Name, a.Number }))) { result = false; break; }
                // Indices 0 to 7 are the full valid range of GetEnthalpy, so no null is returned
                // inside this loop.
                for (Int32 i = 0; i < 8; i++)
                {
                    if (GetEnthalpy(i).SpecifiedValue != comp.GetEnthalpy(i).SpecifiedValue) { result = false; break; }
                }

                // Reached with result still true only when every check passed. This break ends the
                // while loop with a true result. After a mismatch inside the for loop, result is
                // false, and the while condition ends the loop instead.
                if (result)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// One formula entry. Name is matched exactly against combustion-atom names, and Number is
        /// a double that IsAromatic truncates.
        /// </summary>
        public class Atom
        {
            public Atom() { }
            public String Name { get; set; }
            public Double Number { get; set; }
        }
    }

    /// <summary>
    /// The Collection of components used within another looks and behaves like 
    /// a collection class. Based on View so handles all the routines for updating its view.
    /// </summary>
    public class fswComponents : fswObjColln, IEnumerable
    {
        /// <summary>
        /// Holds library and user components together in load order. That order drives
        /// GetNextObject and enumeration.
        /// </summary>
        private List<fswComponent> _components;
        /// <summary>
        /// Filled only by ReadLibComponents. Until that runs, StoichiometricO2 returns UNKNOWN for
        /// any component with atoms, and GetCombProductIdx returns -1.
        /// </summary>
        private List<CombustionAtom> _combAtoms;

        /// <summary>
        /// Null until ViewData creates the view, and reset by ViewClose. UpdateView does nothing
        /// while it is null.
        /// </summary>
        private viewComponents _compsView;

        /// <summary>
        /// Components Collection Constructor
        /// </summary>
        /// <param name="Case">The owning Case</param>
        public fswComponents(fswObj Case)
            : base(Case, "Components")
        {
            _components = new List<fswComponent>();
            _combAtoms = new List<CombustionAtom>();
        }

        public fswComponents(fswObj Obj, String Key)
            : base(Obj, Key)
        {
            _components = new List<fswComponent>();
            _combAtoms = new List<CombustionAtom>();
        }

        // Iterator lookin like a FOR EACH enumeration!
        public override IEnumerable ObjIterator()
        {
            // Lazily yields components in list order, so changing the list while iterating throws
            // an InvalidOperationException from List<T>.
            foreach (fswComponent comp in _components)
                yield return comp;
        }

        /// <summary>
        /// Return the next component object.
        /// For use with walking through all the components.
        /// </summary>
        public override fswObj GetNextObject(String Previous)
        {
            // Steps through the list by name. Null or empty input gives the first component, a
            // match gives the one after it, and the last item or an unknown name gives null. For
            // example, with [A, B, C], "B" returns C and "C" returns null. With duplicate names,
            // the first match decides.
            if (_components.Count() == 0) return null;
            if (Previous == null || Previous == "") return _components[0];
            for (Int32 i = 0; i < _components.Count(); i++)
                if (_components[i].Name == Previous)
                {
                    i++;
                    if (i >= _components.Count()) return null;
                    return _components[i];
                }
            return null;
        }

        public override Int32 Count()
        {
            return _components.Count();
        }

        /// <summary>
        /// Builds the view once and records it in the base _fswView field as well. An existing view
        /// refreshes its data only when it is hidden or minimized, because a visible view is kept
        /// current by UpdateView.
        /// </summary>
        public override Control ViewData()
        {
            if (_compsView == null)
            {
                // Create one and set it up
                _compsView = new viewComponents(this);
                _fswView = _compsView;
            }
            else
                if (!_compsView.Visible || _compsView.WindowState == FormWindowState.Minimized) _compsView.UpdateData(); // recreate data
            _compsView.Show();
            return _fswView;
        }

        /// <summary>
        /// Dropping both references makes the next ViewData build a fresh view.
        /// </summary>
        public void ViewClose()
        {
            _compsView = null;
            _fswView = null;
        }

        /// <summary>
        /// Called with event that something has changed in the Dependancy Chain
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // Updates are skipped while there is no view or it is hidden or minimized. ViewData
            // refreshes the data when such a view is shown again.
            if (_compsView == null) return;
            if (!_compsView.Visible || _compsView.WindowState ==
                FormWindowState.Minimized) return;

            // For uvAll, references are refreshed before data. Each narrower scope triggers only
            // its own refresh.
            if (Scope == globals.fswUpdateViewEnum.uvAll
                || Scope == globals.fswUpdateViewEnum.uvReferences)
            {
                _compsView.UpdateReferences();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll
                || Scope == globals.fswUpdateViewEnum.uvData)
            {
                _compsView.UpdateData();
            }
        }

        /// <summary>
        /// Enumerates the live list directly.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _components.GetEnumerator();
        }

        /// <summary>
        /// Function to add a component to a composition
        /// </summary>
        /// <param name="newcomponent"></param>
        /// <returns>boolean determining success</returns>
        public Boolean Add(fswComponent newcomponent)
        {
            // Rejects a component whose key is already present and returns false, leaving the
            // existing entry in place.
            if (!ComponentExists(newcomponent))
            {
                this._components.Add(newcomponent);
                return true;
            }
            return false;
        }

        public void Remove(fswComponent thecomponent)
        {
            // List.Remove takes out the first matching entry and does nothing if there is none.
            this._components.Remove(thecomponent);
        }

        /// <summary>
        /// Function to return a specific Component object, dependent on a key.
        /// </summary>
        /// <param name="TheKey">String key of the Component being sought.</param>
        /// <returns>Component: Checks the validity of the key.</returns>
        public fswComponent GetComponent(String TheKey)
        {
            // Returns a component only when exactly one has the key. AddLibComp and AddUserComp do
            // not go through Add's duplicate check, so a key can appear twice, and this lookup
            // then returns null.
            List<fswComponent> findComps = _components.FindAll(delegate(fswComponent f) { return f.Key == TheKey; });
            if (findComps.Count == 1)
            {
                return findComps[0];
            }
            return null;
        }

        /// <summary>
        /// Function to return a specific Component object, dependent on its name.
        /// </summary>
        /// <param name="TheName">String name of the Component being sought.</param>
        /// <returns>Component if exactly one is found, else null.</returns>
        public fswComponent GetComponentName(String TheName)
        {
            // Same uniqueness rule as GetComponent, applied to the display name.
            List<fswComponent> findComps = _components.FindAll(delegate(fswComponent f) { return f.Name == TheName; });
            if (findComps.Count == 1)
            {
                return findComps[0];
            }
            return null;
        }

        /// <summary>
        /// Function to return a specific Component object, dependent on its VMG name.
        /// </summary>
        /// <param name="TheName">VMG name of the Component being sought.</param>
        /// <returns>Component if exactly one is found, else null.</returns>
        public fswComponent GetComponentVMGName(String TheName)
        {
            // Matches the stored VMG name, which for imported components is the name without its
            // "vmg_" prefix.
            List<fswComponent> findComps = _components.FindAll(delegate(fswComponent f) { return f.VMGName.Value == TheName; });
            if (findComps.Count == 1)
            {
                return findComps[0];
            }
            return null;
        }

        /// <summary>
        /// Function to get a list of combustion atoms
        /// </summary>
        public List<CombustionAtom> GetCombustionAtomList()
        {
            // Returns the live list, so changes made by callers affect every later lookup.
            return _combAtoms;
        }

        /// <summary>
        /// Function to return combustion atom object, dependent on a name
        /// </summary>
        /// <param name="TheName">String name of the atom</param>
        /// <returns>Combustion Atom if found, else null</returns>
        public CombustionAtom GetCombustionAtom(String TheName)
        {
            // An exact, case-sensitive name match that must be unique. Zero or duplicate matches
            // give null, which StoichiometricO2 turns into UNKNOWN.
            List<CombustionAtom> foundAtoms = _combAtoms.FindAll(delegate(CombustionAtom ca) { return ca.Name == TheName; });
            if (foundAtoms.Count == 1)
            {
                return foundAtoms[0];
            }
            return null;
        }

        /// <summary>
        /// Function to return the index of the combustion atom product, dependent on the name of the atom
        /// </summary>
        /// <param name="TheName"></param>
        /// <returns>index of combustion atom; Returns -1 if an atom is NOT found, or is not a product</returns>
        public Int32 GetCombProductIdx(String TheName)
        {
            // Returns the position of the first combustion atom whose ProductName matches,
            // following the order in which ReadLibComponents read them. Returns -1 when there is
            // no match.
            Int32 idx = -1;
            for (Int32 i = 0; i < _combAtoms.Count; i++)
            {
                if (TheName == _combAtoms[i].ProductName)
                {
                    idx = i;
                    break;
                }
            }
            return idx;
        }

        /// <summary>
        /// Function to Read Library Components from xml file
        /// </summary>
        public void ReadLibComponents()
        {
            try
            {
                // The path is built by plain string concatenation. Combustion atoms are read
                // before library components, and both are found anywhere in the document through
                // Descendants.
                XDocument doc = XDocument.Load(fswFlaresim.AppFolderPath + globals.FSWAppFolder + "librarycomponents.xml");

                if (doc != null)
                {
                    var combuatoms = from combatom in doc.Descendants("CombustionAtom")
                                     select combatom;
                    foreach (var ca in combuatoms)
                    {
                        CombustionAtom tempCombAtom = new CombustionAtom();
                        // All four attributes are required. A missing one raises a
                        // NullReferenceException, which is handled by the general catch below.
                        tempCombAtom.Name = ca.Attribute("Name").Value;
                        tempCombAtom.Oxygen = generics.ReadFileDbl(ca.Attribute("Oxygen").Value);
                        tempCombAtom.ProductName = ca.Attribute("ProductName").Value;
                        tempCombAtom.ProductAmount = generics.ReadFileDbl(ca.Attribute("ProductAmount").Value);
                        _combAtoms.Add(tempCombAtom);
                    }
                    var comps = from libcomp in doc.Descendants("LibComponent")
                                select libcomp;
                    foreach (var comp in comps)
                    {
                        AddLibComp(comp);
                    }

                }
                else
                {
                    throw new fsexFlaresimException("Unable to load " + doc.BaseUri);
                }
            }
            catch (fsexFlaresimException)
            {
            }
            catch (Exception ex)
            {
                new fsexFlaresimException("Error loading components: ", ex);
            }
        }
        /// <summary>
        /// The key comes from the ID element and the name from the Name attribute, and a missing
        /// Name attribute gives a null name. The component is read as a library entry with version
        /// code 0 and is appended without Add's duplicate-key check.
        /// </summary>
        public void AddLibComp(XElement LC)
        {
            String id = LC.Element("ID").Value;
            String name = (String)LC.Attribute("Name");
            fswComponent comp = new fswComponent(this, id, name, false);
            comp.XmlRead(LC, false, 0);
            _components.Add(comp);
        }

        /// <summary>
        /// Stores a new user-added instance rather than the caller's object, so later edits to
        /// NewComp do not reach the collection. VMGName is not carried over, because Copy leaves it
        /// alone and this constructor call does not import. No duplicate-key check is made.
        /// </summary>
        public void AddUserComp(fswComponent NewComp)
        {
            fswComponent newUserComp = new fswComponent(this, NewComp.Key, NewComp.Name, true);
            newUserComp.Copy(NewComp);
            _components.Add(newUserComp);
        }
        /// <summary>
        /// Copies the new values into the existing instance so that every holder of that object
        /// sees the change. It then asks each fluid composition containing the key to recompute. An
        /// unknown key returns without any change.
        /// </summary>
        public void UpdateUserComp(fswComponent Updated)
        {
            fswComponent aComp = GetComponent(Updated.Key);
            if (aComp == null) return;

            aComp.Copy(Updated);

            // Update all fluid compositions that use the component
            foreach (fswFluid fl in (Owner as fswCase).Fluids)
            {
                if (fl.HasComposition && fl.Composition.GetComponent(Updated.Key) != null)
                {
                    fl.Composition.CompUpdate(null);
                }
            }
        }
        /// <summary>
        /// Fluid compositions drop the component first, and only then is it removed from this
        /// collection. This order leaves no composition holding a key the collection no longer has.
        /// </summary>
        public void RemoveUserComp(fswComponent CompToGo)
        {
            // Check if any fluids use this component!
            foreach (fswFluid flu in (Owner as fswCase).Fluids)
            {
                if (flu.HasComposition)
                {
                    var aComp = flu.Composition.GetComponent(CompToGo.Key);
                    if (aComp != null) flu.Composition.RemoveComponent(aComp, true);
                }
            }

            _components.Remove(CompToGo);
        }

        /// <summary>
        /// Components Class: Recall Method.
        /// Walks over Component XML recalling the components.
        /// It extracts the Key Name from the component description
        /// </summary>
        public void XmlRead(XElement El, Int32 VersionCode)
        {
            try
            {
                // The Name attribute serves as both key and name, and every component read here is
                // marked user-added. A second element with an existing name is read but rejected
                // by Add.
                var compEls = from xc in El.Elements("Component") select xc;
                foreach (var comp in compEls)
                {
                    String Key = comp.Attribute("Name").Value;
                    fswComponent theComponent = new fswComponent(this, Key, Key, true);
                    if (theComponent != null)
                    {
                        theComponent.XmlRead(comp, true, VersionCode);
                        Add(theComponent);
                    }
                }
            }
            catch (fsexFlaresimException e) { throw e; }
            catch (Exception ex) { throw new fsexFileException("Unknown error reading Stacks", ex); }
        }

        /// <summary>
        /// After recalling the components we need to cleanup any missing data
        /// </summary>
        public void RecallFixup()
        {
            // Only user-added components are checked for readiness, and library components are
            // skipped.
            foreach (var comp in _components)
            {
                if (comp.UserAdded == true)
                {
                    try
                    {
                        if (!comp.IsReady())
                        {
                            String msg = String.Format(
                                "Incomplete Data for Component {0}.\nFix required in Component Management View", comp.Name);
                            throw new fsexFlaresimException(msg);
                        }
                    }
                    catch (fsexFlaresimException) {  }
                }
            }
        }
        /// <summary>
        /// Components Class: Save Method.
        /// Saves the user added components.
        /// </summary>
        /// <param name="El"></param>
        /// <param name="saveFluidFile"></param>
        public void XmlSave(XElement El, bool saveFluidFile = false)
        {
            try
            {
                // Only user-added components are saved. Those named with "vmg_" are written in
                // full only for a normal case save, and only when thermoVMGIface.ComponentInUse
                // reports them in use in this case. They are not written when saving a fluid file.
                foreach (fswComponent comp in _components)
                {
                    if (comp.UserAdded && comp.Name.StartsWith("vmg_"))
                    {
                        if (!saveFluidFile && thermoVMGIface.ComponentInUse(comp, GetCase()))
                        {
                            comp.XmlSave(El, saveFluidFile);
                        }
                    }
                    else if (comp.UserAdded)
                    {
                        comp.XmlSave(El, saveFluidFile);
                    }
                }
            }
            catch (fsexFlaresimException e) { throw e; }
            catch (Exception ex) { throw new fsexFileException("Unknown error saving Locations", ex); }
        }

        public Boolean ComponentExists(fswComponent newcomponent)
        {
            // True when any component, one or more, already has the same key.
            List<fswComponent> cps = _components.FindAll(delegate(fswComponent f) { return f.Key == newcomponent.Key; });
            if (cps.Count != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// One row of combustion data from librarycomponents.xml. Oxygen feeds StoichiometricO2,
        /// and ProductName is searched by GetCombProductIdx.
        /// </summary>
        public class CombustionAtom
        {
            public CombustionAtom() { }
            public String Name { get; set; }
            public double Oxygen { get; set; }
            public String ProductName { get; set; }
            public double ProductAmount { get; set; }
        }
    }
}
