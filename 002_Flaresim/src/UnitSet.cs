/*
 * Keeps a named list of unit choices, each pairing a quantity ID with a display symbol and a
 * numeric format string, and pushes these choices into the unit manager held by
 * fswFlaresim.UnitMgr. A set is filled from one of two built-in tables chosen by a code, copied
 * from another set, or read from XML, and GetItem and UpdateItem find and edit its entries by ID.
 * ApplyUnitSet copies every entry onto its quantity and refreshes the cases only if all of them
 * succeed. The methods keyed by menu name change one quantity first and then mirror that change
 * into the set. XmlSave writes each entry with its unit's factor and offset, so XmlRead can
 * recreate units that the manager does not yet have.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Flaresim
{
    /// <summary>
    /// Entries keep their insertion order, and IDs are not forced to be unique, so every lookup by
    /// ID acts on the first match.
    /// </summary>
    public class unitSet
    {
        /// <summary>
        /// A mutable entry. It is a reference type, so changing the entry that GetItem returns
        /// changes the copy stored in the list, and the methods below rely on this for in-place
        /// updates.
        /// </summary>
        public class unitItem
        {

            private string _id;
            private string _symbol;
            private string _format;

            public unitItem(string Id, string Symbol, string Format)
            {
                _id = Id;
                _symbol = Symbol;
                _format = Format;
            }

            public string ID { get { return _id; } set { _id = value; } }
            public string Symbol { get { return _symbol; } set { _symbol = value; } }
            public string Format { get { return _format; } set { _format = value; } }
        }

        /// <summary>
        /// Backing list for the set. Its order decides which duplicate GetItem finds and the order
        /// in which XmlSave writes the Dimension elements.
        /// </summary>
        private List<unitSet.unitItem> _theSet;
        private string _setName;

        /// <summary>
        /// DefaultCode 0 fills the SI table, 1 fills the field table and 2 leaves the set empty.
        /// Any other value falls back to SI, so for example DefaultCode 5 gives the same 36 entries
        /// as 0.
        /// </summary>
        public unitSet(string Name, int DefaultCode)
        {
            _theSet = new List<unitSet.unitItem>();
            _setName = Name;
            switch (DefaultCode)
            {

                case 0:
                    SetSI();
                    break;

                case 1:
                    SetField();
                    break;

                case 2: // set no units
                    break;

                default:
                    SetSI();
                    break;

            }
        }
        /// <summary>
        /// Builds a new unitItem for each entry instead of sharing the objects, so later edits to
        /// this set leave BaseSet unchanged. The base set's name is not carried over, because the
        /// new set takes Name.
        /// </summary>
        public unitSet(string Name, unitSet BaseSet)
        {
            _theSet = new List<unitSet.unitItem>();
            _setName = Name;
            foreach (unitSet.unitItem i in BaseSet._theSet)
            {
                _theSet.Add(new unitSet.unitItem(i.ID, i.Symbol, i.Format));
            }

        }

  

        /// <summary>
        /// This is the non-generic enumerator, so a foreach over a unitSet yields each entry typed
        /// as object, and callers must cast it to unitItem.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _theSet.GetEnumerator();
        }

        public string Name
        {
            get { return _setName; }
            set { _setName = value; }
        }

        public int Count
        {
            get { return _theSet.Count; }
        }

        /// <summary>
        /// FindAll scans the whole list and the first match is returned. This method never returns
        /// null: when nothing matches, it returns a new placeholder whose ID is "NotFound" and
        /// which is not added to the list. For example, GetItem("speed") on an SI set returns that
        /// placeholder, so callers test ID against "NotFound".
        /// </summary>
        public unitSet.unitItem GetItem(string TheID )
        {
           List<unitSet.unitItem> qry = _theSet.FindAll(i => i.ID == TheID );

            if (qry.Count() > 0)
            {
                return qry[0];
            }
            return new unitSet.unitItem("NotFound", "", "");
        }

        /// <summary>
        /// Adds the entry if the ID is missing and otherwise overwrites the symbol and format of
        /// the first entry with that ID, so calling it twice with the same ID never adds a
        /// duplicate.
        /// </summary>
        public void UpdateItem(string id, string symbol, string format)
        {
            unitSet.unitItem item = GetItem(id);
            if (item.ID == "NotFound")
            {
                _theSet.Add(new unitItem(id, symbol, format));
                return;
            }

            item.Symbol = symbol;
            item.Format = format;
        }

        /// <summary>
        /// Only the constructor calls this, on an empty list. It appends 36 entries. The formats
        /// are .NET custom numeric formats, so "##0.000" shows a velocity of 12.3456 as "12.346".
        /// </summary>
        private void SetSI()
        {
            _theSet.Add(new unitItem("velocity", "m/s", "##0.000"));
            _theSet.Add(new unitItem("plane_angle", "°", "##0.00"));
            _theSet.Add(new unitItem("length", "m", "##0.00"));
            _theSet.Add(new unitItem("small_length", "mm", "##0.00"));
            _theSet.Add(new unitItem("temperature", "K", "##0.0"));
            _theSet.Add(new unitItem("percentage", "%", "##0.00"));
            _theSet.Add(new unitItem("pressure", "Pa", "##0.000"));
            _theSet.Add(new unitItem("heat_flux_density", "W/m2", "###0"));
            _theSet.Add(new unitItem("fraction", "", "##0.00"));
            _theSet.Add(new unitItem("sound", "dB", "##0.0"));
            _theSet.Add(new unitItem("mass_energy", "J/kg", "####0.00"));
            _theSet.Add(new unitItem("mass_flow", "kg/s", "#####0.000"));
            _theSet.Add(new unitItem("volume_flow", "m3/s", "####0.000"));
            _theSet.Add(new unitItem("mass_per_area", "kg/m2", "####0.0"));
            _theSet.Add(new unitItem("mass_heat_capacity", "J/kg/K", "#0.000"));
            _theSet.Add(new unitItem("mass_density", "kg/m3", "###0.000"));
            _theSet.Add(new unitItem("surface_area", "m2", "#0.000"));
            _theSet.Add(new unitItem("heat_transfer_coefficient", "W/m2/K", "##0.00"));
            _theSet.Add(new unitItem("frequency", "Hz", "####0.0"));
            _theSet.Add(new unitItem("power", "W", "####0.0"));
            _theSet.Add(new unitItem("time", "s", "###0.0"));
            _theSet.Add(new unitItem("deltapressure", "Pa", "##0.000"));
            _theSet.Add(new unitItem("unitless", "", "###0.000"));
            _theSet.Add(new unitItem("mole_flow", "kgmole/s", "#####0.000"));
            _theSet.Add(new unitItem("mass_mass", "kg/kg", "###0.00000"));
            _theSet.Add(new unitItem("mass_mole", "kg/Nm3", "###0.00000"));
            _theSet.Add(new unitItem("mass_heat", "kg/GJ", "###0.0000000"));
            _theSet.Add(new unitItem("mass_conc", "kg/m3", "#0.0000000"));
            _theSet.Add(new unitItem("mole_frac", "mole/mole", "#0.0000000"));
            _theSet.Add(new unitItem("viscosity", "Pa.s", "###0.000000"));
            _theSet.Add(new unitItem("volume", "m3", "####0.000"));
            _theSet.Add(new unitItem("trace_volume_frac", "ppm", "####0.000"));
            _theSet.Add(new unitItem("tdu", "(kW/m2)4/3.s", "#####0.0"));
            _theSet.Add(new unitItem("surface_tension", "N/m", "#####0.0"));
            _theSet.Add(new unitItem("std_volume_flow", "m3/s", "#0.000"));
            _theSet.Add(new unitItem("thermal_conductivity", "W/m/K", "#0.000"));
        }

        /// <summary>
        /// Appends the same 36 IDs in the same order as SetSI, with field symbols. Only power
        /// differs in format, with two decimals here against one in SI, and plane_angle,
        /// percentage, sound, frequency, time, tdu and the unitless entries keep the same symbols
        /// in both tables.
        /// </summary>
        private void SetField()
        {
            _theSet.Add(new unitItem("velocity", "ft/s", "##0.000"));
            _theSet.Add(new unitItem("plane_angle", "°", "##0.00"));
            _theSet.Add(new unitItem("length", "ft", "##0.00"));
            _theSet.Add(new unitItem("small_length", "in", "##0.00"));
            _theSet.Add(new unitItem("temperature", "F", "##0.0"));
            _theSet.Add(new unitItem("percentage", "%", "##0.00"));
            _theSet.Add(new unitItem("pressure", "psi", "##0.000"));
            _theSet.Add(new unitItem("heat_flux_density", "btu/h/ft2", "###0"));
            _theSet.Add(new unitItem("fraction", "", "##0.00"));
            _theSet.Add(new unitItem("sound", "dB", "##0.0"));
            _theSet.Add(new unitItem("mass_energy", "btu/lb", "####0.00"));
            _theSet.Add(new unitItem("mass_flow", "lb/h", "#####0.000"));
            _theSet.Add(new unitItem("volume_flow", "ft3/s", "####0.000"));
            _theSet.Add(new unitItem("mass_per_area", "lb/ft2", "####0.0"));
            _theSet.Add(new unitItem("mass_heat_capacity", "btu/lb/F", "#0.000"));
            _theSet.Add(new unitItem("mass_density", "lb/ft3", "###0.000"));
            _theSet.Add(new unitItem("surface_area", "ft2", "#0.000"));
            _theSet.Add(new unitItem("heat_transfer_coefficient", "btu/h/ft2/F", "##0.00"));
            _theSet.Add(new unitItem("frequency", "Hz", "####0.0"));
            _theSet.Add(new unitItem("power", "MMbtu/h", "####0.00"));
            _theSet.Add(new unitItem("time", "s", "###0.0"));
            _theSet.Add(new unitItem("deltapressure", "psi", "##0.000"));
            _theSet.Add(new unitItem("unitless", "", "###0.000"));
            _theSet.Add(new unitItem("mole_flow", "lbmole/s", "#####0.000"));
            _theSet.Add(new unitItem("mass_mass", "lb/lb", "###0.00000"));
            _theSet.Add(new unitItem("mass_mole", "lb/Sm3", "###0.00000"));
            _theSet.Add(new unitItem("mass_heat", "lb/MMBtu", "###0.0000000"));
            _theSet.Add(new unitItem("mass_conc", "lb/ft3", "#0.0000000"));
            _theSet.Add(new unitItem("mole_frac", "mole/mole", "#0.0000000"));
            _theSet.Add(new unitItem("viscosity", "cP", "###0.000000"));
            _theSet.Add(new unitItem("volume", "ft3", "####0.000"));
            _theSet.Add(new unitItem("trace_volume_frac", "ppm", "####0.000"));
            _theSet.Add(new unitItem("tdu", "(kW/m2)4/3.s", "#####0.0"));
            _theSet.Add(new unitItem("surface_tension", "dyne/cm", "#####0.0"));
            _theSet.Add(new unitItem("std_volume_flow", "bbl/d", "#0.000"));
            _theSet.Add(new unitItem("thermal_conductivity", "btu/h/ft/F", "#0.000"));
        }

        /// <summary>
        /// Goes through every entry even after a failure. An ID the manager does not know, or a
        /// symbol that SetInterfaceUnit rejects, makes the result false, but the entries before and
        /// after it are still applied, so a failed call can leave the quantities partly changed.
        /// UpdateCases runs only when all entries succeed.
        /// </summary>
        public bool ApplyUnitSet()
        {
            bool Result = true;
            quantity Qty;
            unitmanagermain UM = fswFlaresim.UnitMgr;
            foreach (unitSet.unitItem i in _theSet)
            {
                Qty = UM.GetQuantity(i.ID);
                if (Qty != null)
                {
                    // The format is set before the symbol is tried, so a quantity whose symbol is
                    // rejected still takes the new format.
                    Qty.Format = i.Format;
                    if (!Qty.SetInterfaceUnit(i.Symbol))
                    {
                        Result = false;
                    }
                }
                else
                {
                    Result = false;

                }
            }
            if (Result)
            {
                fswFlaresim.UpdateCases();
            }
            return Result;

        }

        /// <summary>
        /// Looks up the quantity by its menu name, removes the unit with that symbol, and then
        /// copies back into the set whatever interface unit the quantity ends up with. Any
        /// exception is swallowed, so a failure partway keeps the steps already done and skips
        /// UpdateCases.
        /// </summary>
        public void DeleteUnitItem(string MenuName, unit TheUnit)
        {
            try
            {
                quantity Qty = fswFlaresim.UnitMgr.GetQtyMenuName(MenuName);
                if (Qty != null)
                {
                    Qty.DeleteUnit(TheUnit.Symbol);
                    // The set is indexed by the quantity's Key, not by the menu name. If the Key
                    // is absent, GetItem returns the detached placeholder, and writing the symbol
                    // into it changes nothing in the list.
                    unitItem Item = GetItem(Qty.Key);
                    if (Item != null)
                    {
                        Item.Symbol = Qty.InterfaceUnit.Symbol;
                    }
                    fswFlaresim.UpdateCases();
                }
            }
            catch (Exception)
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Changes only the interface symbol of a quantity that already exists. UpdateCases runs
        /// whether or not SetInterfaceUnit accepted the symbol.
        /// </summary>
        public void ApplyUnitItem(string MenuName, string Symbol)
        {
            try
            {
                quantity Qty = fswFlaresim.UnitMgr.GetQtyMenuName(MenuName);
                if (Qty != null)
                {
                    // The item's symbol is recorded only if SetInterfaceUnit accepts the symbol.
                    bool Accepted = Qty.SetInterfaceUnit(Symbol);
                    unitItem Item = GetItem(Qty.Key);
                    if (Item != null && Accepted)
                    {
                        Item.Symbol = Symbol;
                    }
                    fswFlaresim.UpdateCases();
                }
            }
            catch (Exception)
            {
                //Do nothing
            }
        }

        /// <summary>
        /// If the quantity has no unit with this symbol, the unit is added and made the interface
        /// unit. If it does, only that unit's factor and offset are overwritten and the interface
        /// unit is left as it was. In both cases the set then records TheUnit.Symbol for this
        /// quantity.
        /// </summary>
        public void ApplyUnitItem(string MenuName, unit TheUnit)
        {
            try
            {
                quantity Qty = fswFlaresim.UnitMgr.GetQtyMenuName(MenuName);
                if (Qty != null)
                {
                    unit Unit = Qty.UnitList.GetUnit(TheUnit.Symbol);
                    if (Unit == null)
                    {
                        Qty.UnitList.Add(TheUnit);
                        Qty.SetInterfaceUnit(TheUnit.Symbol);
                        // This runs only after a unit is added, so the quantity's grid text is
                        // rebuilt only when its list of units has grown.
                        Qty.UpdateFlexGridText();
                    }
                    else
                    {
                        Unit.Factor = TheUnit.Factor;
                        Unit.OffSet = TheUnit.OffSet;
                    }              
                    unitItem Item = GetItem(Qty.Key);
                    if (Item != null)
                    {
                        Item.Symbol = TheUnit.Symbol;                      
                    }
                    fswFlaresim.UpdateCases();
                }
            }
            catch (Exception)
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Sets the display format on the quantity and copies it into the set entry with the
        /// matching Key. Exceptions are swallowed, as in the other methods keyed by menu name.
        /// </summary>
        public void SetItemFormat(string MenuName, string Format)
        {
            try
            {
                quantity Qty = fswFlaresim.UnitMgr.GetQtyMenuName(MenuName);
                if (Qty != null)
                {
                    Qty.Format = Format;
                    unitItem Item = GetItem(Qty.Key);
                    if (Item != null)
                    {
                        Item.Format = Format;
                    }
                    fswFlaresim.UpdateCases();
                }
            }
            catch (Exception)
            {
                //Do nothing
            }
        }

        /// <summary>
        /// The sets are equal when they hold the same number of entries and every ID in this set is
        /// found in OtherSet with the same symbol and format. Order and Name are ignored. For
        /// example, an SI set and a field set both have 36 entries, but velocity already differs
        /// (m/s against ft/s), so the result is false.
        /// </summary>
        public bool Compare(unitSet OtherSet)
        {
            if (_theSet.Count != OtherSet.Count)
            {
                return false;
            }
            foreach (unitSet.unitItem i in _theSet)

            {
                unitSet.unitItem otheritem = OtherSet.GetItem(i.ID);
                if (otheritem.ID =="NotFound")
                {
                    return false;
                }
                if (i.Symbol != otheritem.Symbol || i.Format != otheritem.Format)
                {
                    return false; 
                }
        
            }
            return true;
        }

        /// <summary>
        /// Entries read from the file are appended to whatever the list already holds, so the
        /// result depends on the constructor that built this set. A missing attribute makes .Value
        /// throw a NullReferenceException, which the catch below wraps in a file exception.
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {
                _setName = El.Attribute("Name").Value;
                // This is a deferred query, so the Count() further down enumerates the elements
                // again. It counts every Dimension element, including the ones skipped because the
                // manager has no quantity with that name.
                var qry = from ui in El.Elements("Dimension") select ui;
                foreach (var el in qry)
                {
                    //create the unit
                    quantity DimQ = fswFlaresim.UnitMgr.GetQuantity(el.Attribute("Name").Value);
                    if (DimQ != null)
                    {
                        string UnitsString = el.Attribute("fswUnit").Value;
                        // A file unit is created only when the quantity has no unit with that
                        // symbol. An existing unit keeps its own factor and offset, and the file's
                        // values for it are ignored.
                        if (DimQ.UnitList.GetUnit(UnitsString) == null)
                        {
                            DimQ.AddUnit(UnitsString, UnitsString, generics.ReadFileDbl(el.Attribute("fswUnitFactor").Value),
                                            generics.ReadFileDbl(el.Attribute("fswUnitOffset").Value), true);
                            DimQ.UpdateFlexGridText();
                        }
                        //finally add the item to the unit set.
                        this._theSet.Add(new unitItem(el.Attribute("Name").Value, UnitsString, el.Attribute("fswFormat").Value));
                    }
                }

                //do a little patch here for backwards compatibility
                switch (qry.Count())
                {
                    // Older files are recognised by how many Dimension elements they hold, and
                    // each case appends the IDs that layout lacks. Whether a set is field or SI is
                    // judged by whether the mass_flow symbol contains "lb". If mass_flow is
                    // absent, GetItem returns the placeholder with an empty symbol, so the SI
                    // branch is chosen.
                    case 21:
                        this._theSet.Add(new unitItem("unitless", "", "###0.000"));
                        // A 21-element file gets 8 entries appended here, unitless and seven more,
                        // which makes 29.
                        if (GetItem("mass_flow").Symbol.Contains("lb"))
                        {
                            this._theSet.Add(new unitItem("mass_density", "lb/ft3", "###0.000"));
                            this._theSet.Add(new unitItem("mole_flow", "lbmole/s", "#####0.000"));
                            this._theSet.Add(new unitItem("mass_mass", "lb/lb", "###0.00000"));
                            this._theSet.Add(new unitItem("mass_mole", "lb/Sm3", "###0.00000"));
                            this._theSet.Add(new unitItem("mass_heat", "lb/MMBtu", "###0.00000"));
                            this._theSet.Add(new unitItem("mass_conc", "lb/ft3", "###0.00000000"));
                            this._theSet.Add(new unitItem("mole_frac", "mole/mole", "#0.0000000"));
                        }
                        else
                        {
                            this._theSet.Add(new unitItem("mass_density", "kg/m3", "###0.000"));
                            this._theSet.Add(new unitItem("mole_flow", "kgmole/s", "#####0.000"));
                            this._theSet.Add(new unitItem("mass_mass", "kg/kg", "###0.00000"));
                            this._theSet.Add(new unitItem("mass_mole", "kg/Nm3", "###0.00000"));
                            this._theSet.Add(new unitItem("mass_heat", "kg/GJ", "###0.00000000"));
                            this._theSet.Add(new unitItem("mass_conc", "kg/m3", "#0.00000000"));
                            this._theSet.Add(new unitItem("mole_frac", "mole/mole", "#0.0000000"));
                        }
                        break;

                    // A 29-element file gets viscosity and volume. The volume format here has six
                    // decimals, while SetSI and SetField use three, so the patched set does not
                    // Compare as equal to a freshly built default set.
                    case 29:
                        if (GetItem("mass_flow").Symbol.Contains("lb"))
                        {
                            this._theSet.Add(new unitItem("viscosity", "cP", "###0.000000"));
                            this._theSet.Add(new unitItem("volume", "ft3", "###0.000000"));
                        }
                        else
                        {
                            this._theSet.Add(new unitItem("viscosity", "Pa.s", "###0.000000"));
                            this._theSet.Add(new unitItem("volume", "m3", "###0.000000"));
                        }
                        break;

                    case 30:
                        if (GetItem("mass_flow").Symbol.Contains("lb"))
                        {
                            this._theSet.Add(new unitItem("volume", "ft3", "###0.000000"));
                        }
                        else
                        {
                            this._theSet.Add(new unitItem("volume", "m3", "###0.000000"));
                        }
                        break;

                    // A 31-element file gets tdu and surface_tension. tdu has the same symbol and
                    // format in both branches.
                    case 31:
                        if (GetItem("mass_flow").Symbol.Contains("lb"))
                        {
                            this._theSet.Add(new unitItem("tdu", "(kW/m2)4/3.s", "#####0.0"));
                            this._theSet.Add(new unitItem("surface_tension", "dyne/cm", "#0.0000"));
                        }
                        else
                        {
                            this._theSet.Add(new unitItem("tdu", "(kW/m2)4/3.s", "#####0.0"));
                            this._theSet.Add(new unitItem("surface_tension", "N/m", "#0.0000"));
                        }
                        break;

                    case 32:
                        if (GetItem("mass_flow").Symbol.Contains("lb"))
                        {
                            this._theSet.Add(new unitItem("surface_tension", "dyne/cm", "#0.0000"));
                        }
                        else
                        {
                            this._theSet.Add(new unitItem("surface_tension", "N/m", "#0.0000"));
                        }
                        break;

                    case 33:
                        // In the SI branch, std_volume_flow is given "m3/d", while SetSI uses
                        // "m3/s" for the same ID.
                        if (GetItem("mass_flow").Symbol.Contains("lb"))
                        {
                            this._theSet.Add(new unitItem("std_volume_flow", "bbl/d", "#0.000"));
                        }
                        else
                        {
                            this._theSet.Add(new unitItem("std_volume_flow", "m3/d", "#0.000"));
                        }
                        break;

                    case 34:
                        if (GetItem("mass_flow").Symbol.Contains("lb"))
                        {
                            this._theSet.Add(new unitItem("thermal_conductivity", "btu/h/ft/F", "#0.000"));
                        }
                        else
                        {
                            this._theSet.Add(new unitItem("thermal_conductivity", "W/m/K", "#0.000"));
                        }
                        break;
                    // Files with any other count, including complete 36-element files, are left
                    // exactly as they were read.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every failure in reading is rethrown as a file exception that carries the
                // original exception as its inner exception.
                throw new ErrorHandling.fsexFileException("Exception reading Unit Set", ex);
            }
        }

        /// <summary>
        /// Adds a Name attribute to El, then one Dimension element per entry in list order. Each
        /// element holds the unit's current factor and offset, so XmlRead can rebuild the unit on a
        /// manager that lacks it. An unknown ID or symbol throws, and the elements already added
        /// stay in El.
        /// </summary>
        public void XmlSave(XElement El)
        {
            try
            {
                //create the unit set
                El.Add(new XAttribute("Name", this.Name));
                //This is a simple list of items. for each one find the corresponding unit and save that
                foreach (unitItem ui in this._theSet)
                {
                    quantity q = fswFlaresim.UnitMgr.GetQuantity(ui.ID);
                    if (q!=null)
                    {
                        unit u = q.UnitList.GetUnit(ui.Symbol);
                        if (u !=null)
                        {
                            // These attribute names must match the ones XmlRead reads: Name,
                            // fswUnit, fswUnitFactor, fswUnitOffset and fswFormat.
                            XElement subel = new XElement("Dimension", new XAttribute("Name", ui.ID),
                             new XAttribute("fswUnit", ui.Symbol), new XAttribute("fswUnitFactor", generics.SaveFileValue(u.Factor)), new XAttribute("fswUnitOffset", generics.SaveFileValue(u.OffSet)), new XAttribute("fswFormat", ui.Format));
                            El.Add(subel);
                        }
                        else
                        {
                            throw new ErrorHandling.fsexFileException(String.Format("Unexpected error saving Unit Set {0}", Name));
                        }
                    }
                    else
                    {
                        throw new ErrorHandling.fsexFileException(String.Format("Unexpected error saving Unit Set {0}", Name));
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
