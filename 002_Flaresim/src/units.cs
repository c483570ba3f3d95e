/*
 * Holds the application's units of measure. unitmanagermain reads the units XML file into a shared
 * list of quantity objects, adds each quantity's units through AddUnit, and then binds named
 * fields to the quantities that calculations work in. ReadUnitsFile loads the document and
 * ReadQuantities creates one quantity per distinct key, calling ReadQuantityUnits on the same
 * loaded document. SetCalculationUnits must run afterwards, because it finds each quantity by key
 * in that list and throws on the first one missing. The unit class holds one unit's symbol, factor
 * and offset, and units is a plain list of them searched by symbol.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Linq;
using System.Linq;
using System.Diagnostics;
using Flaresim.ErrorHandling;


namespace Flaresim
{
    using C1.Win.C1SuperTooltip;

    /// <summary>
    /// Used to hold units of measure.
    /// </summary>
    public class unit
    {
        /// <summary>
        /// Set only in the constructors, so a unit's key never changes after creation.
        /// </summary>
        private string _key;
        private string _symbol;
        private double _factor;
        private double _offset;
        /// <summary>
        /// Chosen at construction and never changed. When false, the Symbol, Factor and OffSet
        /// setters silently drop every assignment.
        /// </summary>
        private bool _userAdded;

        /// <summary>
        /// Create a unit of measure.
        /// </summary>
        /// <param name="Key">The key of this unit under its quantities.</param>
        /// <param name="Symbol">The symbol to display in the status bar and dialogs.</param>
        /// <param name="Factor">The quantity multiple.</param>
        /// <param name="Offset">For example in temperature, a shift in the scale.</param>
        public unit(string Key, string Symbol, double Factor, double Offset)
        {
            _key = Key;
            _symbol = Symbol;
            _factor = Factor;
            _offset = Offset;
            // Units built with this constructor are fixed, so later writes through the setters
            // have no effect.
            _userAdded = false;
        }

        /// <summary>
        /// Create a unit of measure.
        /// </summary>
        /// <param name="Key">The key of this unit under its quantities.</param>
        /// <param name="Symbol">The symbol to display in the status bar and dialogs.</param>
        /// <param name="Factor">The quantity multiple.</param>
        /// <param name="Offset">For example in temperature, a shift in the scale.</param>
        public unit(string Key, string Symbol, double Factor, double Offset, bool UserUnit)
        {
            _key = Key;
            _symbol = Symbol;
            _factor = Factor;
            _offset = Offset;
            // Only this constructor can create a unit whose Symbol, Factor and OffSet can be
            // written later.
            _userAdded = UserUnit;
        }

        /// <summary>
        /// Must match the key in the XML file, matching the key makes it editable.
        /// </summary>
        public string Key
        {
            get { return _key; }
        }

        /// <summary>
        /// Name of a unit.
        /// </summary>
        public string Symbol
        {
            get { return _symbol; }
            set
            {
                // A write to a fixed unit is dropped without an error, so a caller cannot tell
                // from the setter whether the change took effect. Check UserAdded first or read
                // the value back.
                if (_userAdded) //Can only change user units.
                {
                    _symbol = value;
                }
            }
        }

        /// <summary>
        /// Multiply SI value by this to convert to the unit of measure.
        /// </summary>
        public double Factor
        {
            get { return _factor; }
            set
            {
                // Same rule as Symbol: the assignment is ignored unless the unit was created as
                // user-added.
                if (_userAdded)
                {
                    _factor = value;
                }
            } //Can only change user units.  
        }

        /// <summary>
        /// Offset is used for temperature, radians, pH, and etc
        /// </summary>
        public double OffSet
        {
            get { return _offset; }
            set
            {
                if (_userAdded)
                { _offset = value; }
            }//Can only change user units.  
        }

        /// <summary>
        /// Tells if user defined unit.  If so unit can be changed.
        /// </summary>
        public bool UserAdded
        {
            get { return _userAdded; }
        }
    }


    /// <summary>
    /// Use it in this order: construct, call ReadUnitsFile, then call SetCalculationUnits. Only
    /// then do the quantity properties return non-null values.
    /// </summary>
    public class unitmanagermain
    {
        private XDocument _xmlDoc;
        /// <summary>
        /// Static, so it is shared by every instance. AddQuantity fills it, and GetQuantity and
        /// GetQtyMenuName search it.
        /// </summary>
        private static List<quantity> _allQuantities;

        /// <summary>
        /// These fields stay null until SetCalculationUnits assigns them.
        /// </summary>
        private quantity _velocity;
        private quantity _plane_angle;
        private quantity _length;
        private quantity _small_length;
        private quantity _temperature;
        private quantity _pressure;
        private quantity _radiation;
        private quantity _unitless;
        private quantity _noise;
        private quantity _mass_energy;
        private quantity _density;
        private quantity _mass_flow;
        private quantity _volume_flow;
        private quantity _mass_per_area;
        private quantity _mass_cp;
        private quantity _area;
        private quantity _HTC;
        private quantity _frequency;
        private quantity _power;
        private quantity _time;
        private quantity _percent;
        private quantity _fraction;
        private quantity _deltaP;
        private quantity _mole_flow;
        private quantity _mass_mass;
        private quantity _mass_mole;
        private quantity _mass_heat;
        private quantity _mass_conc;
        private quantity _mole_frac;
        private quantity _viscosity;
        private quantity _volume;
        private quantity trace_volume_frac;
        private quantity _tdu;
        private quantity _surface_tension;
        private quantity _std_volume_flow;
        private quantity _thermal_conductivity;

        public unitmanagermain()
        {
            // Each construction replaces the shared list with an empty one, so a second manager
            // discards the quantities the first one read until ReadUnitsFile runs again.
            _allQuantities = new List<quantity>();
        }

        /// <summary>
        /// Purpose is to set the 'calculation' units or SI units
        /// </summary>
        public void SetCalculationUnits()
        {
            // Each block finds a quantity by its file key and sets the unit that calculations use.
            // It also sets a .NET numeric format string for display; for example "F3" shows three
            // decimal places, so 1.23456 displays as 1.235. The blocks run in order, and the first
            // missing key throws, leaving every later field null.
            try
            {
                // The assignment inside the condition stores the found quantity in the field and
                // tests it in one step. A null result goes to the throw.
                if ((_velocity = GetQuantity("velocity")) != null)
                {
                    _velocity.SetCalculationUnit("m/s");
                    _velocity.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Velocity quantity undefined");
                }

                if ((_plane_angle = GetQuantity("plane_angle")) != null)
                {
                    _plane_angle.SetCalculationUnit("rad");
                    _plane_angle.Format = "F2";
                }
                else
                {
                    throw new fsexFlaresimException("Plane_angle quantity undefined");
                }

                if ((_length = GetQuantity("length")) != null)
                {
                    _length.SetCalculationUnit("m");
                    _length.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Length quantity undefined");
                }

                // Shares the metre calculation unit with length but shows five decimal places, so
                // 0.0012345 displays as 0.00123.
                if ((_small_length = GetQuantity("small_length")) != null)
                {
                    _small_length.SetCalculationUnit("m");
                    _small_length.Format = "F5";
                }
                else
                {
                    throw new fsexFlaresimException("Small_length quantity undefined");
                }

                if ((_temperature = GetQuantity("temperature")) != null)
                {
                    _temperature.SetCalculationUnit("K");
                    _temperature.Format = "F1";
                }
                else
                {
                    throw new fsexFlaresimException("Temperature quantity undefined");
                }

                if ((_pressure = GetQuantity("pressure")) != null)
                {
                    _pressure.SetCalculationUnit("Pa");
                    _pressure.Format = "F0";
                }
                else
                {
                    throw new fsexFlaresimException("Pressure quantity undefined");
                }

                if ((_radiation = GetQuantity("heat_flux_density")) != null)
                {
                    _radiation.SetCalculationUnit("W/m2");
                    _radiation.Format = "F1";
                }
                else
                {
                    throw new fsexFlaresimException("Heat_flux_density quantity undefined");
                }



                // Unitless, percentage, fraction and trace_volume_frac pass an empty string as
                // their calculation unit instead of a symbol.
                if ((_unitless = GetQuantity("unitless")) != null)
                {
                    _unitless.SetCalculationUnit("");
                    _unitless.Format = "F4";
                }
                else
                {
                    throw new fsexFlaresimException("Unitless quantity undefined");
                }

                if ((_noise = GetQuantity("sound")) != null)
                {
                    _noise.SetCalculationUnit("dB");
                    _noise.Format = "F1";
                }
                else
                {
                    throw new fsexFlaresimException("Sound quantity undefined");
                }



                if ((_mass_energy = GetQuantity("mass_energy")) != null)
                {
                    _mass_energy.SetCalculationUnit("J/kg");
                    _mass_energy.Format = "F0";
                }
                else
                {
                    throw new fsexFlaresimException("Mass_energy quantity undefined");
                }

                if ((_density = GetQuantity("mass_density")) != null)
                {
                    _density.SetCalculationUnit("kg/m3");
                    _density.Format = "F2";
                }
                else
                {
                    throw new fsexFlaresimException("Mass_density quantity undefined");
                }

                if ((_mass_flow = GetQuantity("mass_flow")) != null)
                {
                    _mass_flow.SetCalculationUnit("kg/s");
                    _mass_flow.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Mass_flow quantity undefined");
                }

                if ((_volume_flow = GetQuantity("volume_flow")) != null)
                {
                    _volume_flow.SetCalculationUnit("m3/s");
                    _volume_flow.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Volume_flow quantity undefined");
                }

                if ((_mass_per_area = GetQuantity("mass_per_area")) != null)
                {
                    _mass_per_area.SetCalculationUnit("kg/m2");
                    _mass_per_area.Format = "F2";
                }
                else
                {
                    throw new fsexFlaresimException("Mass_per_area quantity undefined");
                }

                if ((_mass_cp = GetQuantity("mass_heat_capacity")) != null)
                {
                    _mass_cp.SetCalculationUnit("J/kg/K");
                    _mass_cp.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Mass_heat_capacity quantity undefined");
                }

                if ((_area = GetQuantity("surface_area")) != null)
                {
                    _area.SetCalculationUnit("m2");
                    _area.Format = "F4";
                }
                else
                {
                    throw new fsexFlaresimException("Surface_area quantity undefined");
                }

                if ((_HTC = GetQuantity("heat_transfer_coefficient")) != null)
                {
                    _HTC.SetCalculationUnit("W/m2/K");
                    _HTC.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Heat_transfer_coefficient quantity undefined");
                }

                if ((_frequency = GetQuantity("frequency")) != null)
                {
                    _frequency.SetCalculationUnit("Hz");
                    _frequency.Format = "F0";
                }
                else
                {
                    throw new fsexFlaresimException("Frequency quantity undefined");
                }

                if ((_power = GetQuantity("power")) != null)
                {
                    _power.SetCalculationUnit("W");
                    _power.Format = "F1";
                }
                else
                {
                    throw new fsexFlaresimException("power quantity undefined");
                }

                if ((_time = GetQuantity("time")) != null)
                {
                    _time.SetCalculationUnit("s");
                    _time.Format = "F2";
                }
                else
                {
                    throw new fsexFlaresimException("Time quantity undefined");
                }

                if ((_percent = GetQuantity("percentage")) != null)
                {
                    _percent.SetCalculationUnit("");
                    _percent.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Percent quantity undefined");
                }

                if ((_fraction = GetQuantity("fraction")) != null)
                {
                    _fraction.SetCalculationUnit("");
                    _fraction.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Fraction quantity undefined");
                }

                // Pressure differences use the same Pa calculation unit as pressure but display
                // one decimal place instead of none.
                if ((_deltaP = GetQuantity("deltapressure")) != null)
                {
                    _deltaP.SetCalculationUnit("Pa");
                    _deltaP.Format = "F1";
                }
                else
                {
                    throw new fsexFlaresimException("Deltapressure quantity undefined");
                }

                if ((_mole_flow = GetQuantity("mole_flow")) != null)
                {
                    _mole_flow.SetCalculationUnit("kgmole/s");
                    _mole_flow.Format = "F5";
                }
                else
                {
                    throw new fsexFlaresimException("Molar flow quantity undefined");
                }

                if ((_mass_mass = GetQuantity("mass_mass")) != null)
                {
                    _mass_mass.SetCalculationUnit("kg/kg");
                    _mass_mass.Format = "F6";
                }
                else
                {
                    throw new fsexFlaresimException("Mass/mass quantity undefined");
                }

                if ((_mass_mole = GetQuantity("mass_mole")) != null)
                {
                    _mass_mole.SetCalculationUnit("kg/kgmole");
                    _mass_mole.Format = "F6";
                }
                else
                {
                    throw new fsexFlaresimException("Mass/mole quantity undefined");
                }

                if ((_mass_heat = GetQuantity("mass_heat")) != null)
                {
                    _mass_heat.SetCalculationUnit("kg/J");
                    _mass_heat.Format = "F6";
                }
                else
                {
                    throw new fsexFlaresimException("Mass/heat quantity undefined");
                }

                // Mass concentration, mole fraction and viscosity display nine decimal places.
                if ((_mass_conc = GetQuantity("mass_conc")) != null)
                {
                    _mass_conc.SetCalculationUnit("kg/m3");
                    _mass_conc.Format = "F9";
                }
                else
                {
                    throw new fsexFlaresimException("Mass concentration quantity undefined");
                }

                if ((_mole_frac = GetQuantity("mole_frac")) != null)
                {
                    _mole_frac.SetCalculationUnit("mole/mole");
                    _mole_frac.Format = "F9";
                }
                else
                {
                    throw new fsexFlaresimException("Mole fraction quantity undefined");
                }

                if ((_viscosity = GetQuantity("viscosity")) != null)
                {
                    _viscosity.SetCalculationUnit("Pa.s");
                    _viscosity.Format = "F9";                    
                }
                else
                {
                    throw new fsexFlaresimException("Viscosity quantity undefined");
                }

                if ((_volume = GetQuantity("volume")) != null)
                {
                    _volume.SetCalculationUnit("m3");
                    _volume.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Volume quantity undefined");
                }

                if ((_tdu = GetQuantity("tdu")) != null)
                {
                    _tdu.SetCalculationUnit("(kW/m2)4/3.s");
                    _tdu.Format = "F1";
                }
                else
                {
                    throw new fsexFlaresimException("Thermal Dose Unit quantity undefined");
                }

                if ((trace_volume_frac = GetQuantity("trace_volume_frac")) != null)
                {
                    trace_volume_frac.SetCalculationUnit("");
                    trace_volume_frac.Format = "F6";
                }
                else
                {
                    throw new fsexFlaresimException("Trace Volume Fraction quantity undefined");
                }

                if ((_surface_tension = GetQuantity("surface_tension")) != null)
                {
                    _surface_tension.SetCalculationUnit("N/m");
                    _surface_tension.Format = "F6";
                }
                else
                {
                    throw new fsexFlaresimException("Surface Tension Unit quantity undefined");
                }

                // Uses the same m3/s calculation unit as volume_flow but is a separate quantity
                // under its own key.
                if ((_std_volume_flow = GetQuantity("std_volume_flow")) != null)
                {
                    _std_volume_flow.SetCalculationUnit("m3/s");
                    _std_volume_flow.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Std Volume Flow quantity undefined");
                }

                if ((_thermal_conductivity = GetQuantity("thermal_conductivity")) != null)
                {
                    _thermal_conductivity.SetCalculationUnit("W/m/K");
                    _thermal_conductivity.Format = "F3";
                }
                else
                {
                    throw new fsexFlaresimException("Thermal Conductivity quantity undefined");
                }




            }
            catch (fsexFlaresimException fse) // The custom fsexFlaresimExceptions have a rethrow of itself to avoid bring shown multiple times.
            {
                // Flaresim exceptions pass through here so the general handler below does not wrap
                // them a second time.
                throw fse;
            }
            catch (Exception ex)
            {
                // Any other failure, such as an exception raised while setting a calculation unit,
                // is wrapped with this message and kept as the inner exception.
                throw new fsexFlaresimException("Unknown error setting calculation units : ", ex);
            }
        }

        /// <summary>
        /// Each property returns the field that SetCalculationUnits assigned. It returns null if
        /// that method has not run, or if it stopped before reaching that quantity.
        /// </summary>
        public quantity PlaneAngle { get { return _plane_angle; } }
        public quantity Velocity { get { return _velocity; } }
        public quantity Length { get { return _length; } }
        public quantity SmallLength { get { return _small_length; } }

        public quantity Temperature { get { return _temperature; } }

        public quantity Pressure { get { return _pressure; } }

        public quantity Radiation { get { return _radiation; } }

        public quantity UnitLess { get { return _unitless; } }

        public quantity Noise { get { return _noise; } }

        public quantity MassEnergy { get { return _mass_energy; } }

        public quantity Density { get { return _density; } }

        public quantity MassFlow { get { return _mass_flow; } }

        public quantity VolumeFlow { get { return _volume_flow; } }

        public quantity MassPerArea { get { return _mass_per_area; } }

        public quantity MassCP { get { return _mass_cp; } }

        public quantity Area { get { return _area; } }

        public quantity HTC { get { return _HTC; } }

        public quantity Frequency { get { return _frequency; } }

        public quantity Power { get { return _power; } }

        public quantity Time { get { return _time; } }

        public quantity Percent { get { return _percent; } }

        public quantity Fraction { get { return _fraction; } }

        public quantity DeltaP { get { return _deltaP; } }

        public quantity MoleFlow { get { return _mole_flow; } }

        public quantity MassMass { get { return _mass_mass; } }

        public quantity MassMole { get { return _mass_mole; } }

        public quantity MassHeat { get { return _mass_heat; } }

        public quantity MassConc { get { return _mass_conc; } }

        public quantity MoleFraction { get { return _mole_frac; } }

        public quantity Viscosity { get { return _viscosity; } }

        public quantity Volume { get { return _volume; } }

        /// <summary>
        /// Named TraceVolumeConc, but returns the quantity read under the key trace_volume_frac.
        /// </summary>
        public quantity TraceVolumeConc { get { return trace_volume_frac; } }

        public quantity TDU { get { return _tdu; } }

        public quantity SurfaceTension { get { return _surface_tension; } }

        public quantity StdVolumeFlow { get { return _std_volume_flow; } }

        public quantity ThermalConductivity { get { return _thermal_conductivity; } }

        /// <summary>
        /// Add a new quantity.
        /// </summary>
        /// <param name="Key">The key into this quantity.</param>
        /// <param name="MenuName">The displayed name.</param>
        /// <param name="UnitName">The displayed name of the base unit.</param>
        /// <param name="Symbol">The unit symbol of the base unit, used for display in status area and unit dialog.</param>
        public quantity AddQuantity(string Key, string MenuName, string UnitName, string Symbol)
        {
            // Keys are unique. If the key is already in the list, this returns null without adding
            // anything, and ReadQuantities uses that null to skip duplicates. For example, adding
            // "length" twice returns the new quantity the first time and null the second.
            if (GetQuantity(Key) == null)
            {
                quantity newQuantity = new quantity(Key, MenuName, UnitName, Symbol);
                _allQuantities.Add(newQuantity);
                return newQuantity;
            }
            else
            { return null; }
        }

        /// <summary>
        /// Return a quantity by sending its bare name, not its displayed name.
        /// </summary>
        /// <param name="QuantityName">The quantity to look up.</param>
        /// <returns>Returns the quantity or null.</returns>
        public quantity GetQuantity(string QuantityName)
        {
            List<quantity> _tempQuant;

            // Returns the first quantity whose Key equals the argument. The comparison is ordinal
            // and case-sensitive, so "Length" does not find "length". The result is null when
            // nothing matches, including before any quantities are loaded.
            _tempQuant = _allQuantities.FindAll(q => q.Key == QuantityName);
            if (_tempQuant.Count() > 0)
                return _tempQuant[0];
            else
                return null;
        }

        /// <summary>
        /// Return a quantity by sending its full name, not the quantity's name.
        /// </summary>
        /// <param name="MenuName">The quantity to look up.</param>
        /// <returns>Returns the quantity or null.</returns>
        public quantity GetQtyMenuName(string MenuName)
        {
            List<quantity> _tempQuant;

            // Same search as GetQuantity but on the displayed MenuName. If two quantities share a
            // menu name, the one added first is returned.
            _tempQuant = _allQuantities.FindAll(q => q.MenuName == MenuName);
            if (_tempQuant.Count() > 0)
                return _tempQuant[0];
            else
                return null;
        }

        /// <summary>
        /// Read and create a unitManager.
        /// </summary>
        public void ReadUnitsFile()
        {
            try
            {
                // Loads the path held in the preferences. A missing or malformed file makes Load
                // throw, and the general handler below reports that as a fatal read error.
                _xmlDoc = XDocument.Load(fswFlaresim.Preferences.UnitsFile);
                if (_xmlDoc != null)
                {
                    ReadQuantities();
                    // The document is released once read. ReadQuantities and ReadQuantityUnits
                    // both read _xmlDoc, so they only work while it is set, that is, when called
                    // from inside this method.
                    _xmlDoc = null;
                }
                else
                {
                    throw new fsexFlaresimException(string.Format("Fatal Error, unable to find units file"));
                }
            }
            catch (fsexFlaresimException fse)
            {
                throw fse;
            }
            catch (Exception ex)
            {
                // The underlying cause is kept as the inner exception.
                throw new fsexFlaresimException("Fatal Error, unable to read units file", ex);
            }
        }

        /// <summary>
        /// Used by ReadUnitsFile.
        /// </summary>
        public void ReadQuantities()
        {
            // Pairs every Quantity element, at any depth, with each of its direct BaseUnit
            // children. A Quantity with no BaseUnit child produces no row and is never created;
            // one with two BaseUnit children produces two rows.
            var quantityTable = from quantity in _xmlDoc.Descendants("Quantity")
                                from child in quantity.Elements()
                                where child.Name.LocalName == "BaseUnit"
                                select new { quantity, child };


            // Each row is flattened to Name|MenuName|Symbol|Name. A missing attribute casts to a
            // null string, which concatenates as empty, so the positions stay fixed. For example,
            // a quantity length with menu name Length and base unit metre, symbol m, gives
            // "length|Length|m|metre". Attribute values must not contain '|', or the split below
            // would shift the fields.
            var quantities = from a in quantityTable
                             select (string)a.quantity.Attribute("Name") + "|" +
                                    (string)a.quantity.Attribute("MenuName") + "|" +
                                    (string)a.child.Attribute("Symbol") + "|" +
                                    (string)a.child.Attribute("Name");

            foreach (string qtyTable in quantities)  //each quantity
            {
                string[] aa = qtyTable.Split('|');

                // Rows with an empty name, and those named constants or multipliers, are skipped.
                // The fields are then passed with index 3 as UnitName and index 2 as Symbol, so
                // the example above calls AddQuantity("length", "Length", "metre", "m").
                if (aa[0] != string.Empty &&
                    aa[0] != "constants" &&
                    aa[0] != "multipliers")
                {
                    //Create the quantity
                    quantity quant = AddQuantity(aa[0], aa[1], aa[3], aa[2]);

                    // Null means an earlier row already added this key. A repeated key therefore
                    // keeps the first row's menu name and base unit, and its units are not read a
                    // second time.
                    if (quant != null)
                    {
                        //find and build unit list.
                        ReadQuantityUnits(quant);

                        //Update flex grid text.
                        quant.UpdateFlexGridText();
                    }
                }
            }
        }

        public void ReadQuantityUnits(quantity Qty)
        {
            // Selects every Quantity element whose Name equals the quantity's key, compared
            // case-sensitively. If the file repeats a key, the Unit children of all those elements
            // are added to the one quantity.
            var unitTable = from quantity in _xmlDoc.Descendants("Quantity").Where(quantity => (string)quantity.Attribute("Name") == Qty.Key)
                            from child in quantity.Elements()
                            where child.Name.LocalName == "Unit"
                            select new { quantity, child };


            // Flattened as Name|Symbol|Factor|Offset. For example, a unit named millimetre with
            // symbol mm, factor 1000 and no Offset attribute becomes "millimetre|mm|1000|".
            var units = from a in unitTable
                        select (string)a.child.Attribute("Name") + "|" +  //Unit Name
                               (string)a.child.Attribute("Symbol") + "|" +//Unit Symbol
                               (string)a.child.Attribute("Factor") + "|" +//Unit Factor
                               (string)a.child.Attribute("Offset");       //Unit Offset


            foreach (string unitTable1 in units)  //Each unit.
            {
                string[] aa = unitTable1.Split('|');

                // Units without a name are skipped. A missing or empty Offset becomes 0 without
                // parsing, while Factor is always passed through generics.ReadFileDbl, even when
                // empty.
                if (aa[0] != string.Empty)
                {
                    if (aa[3] != string.Empty)
                    {
                        Qty.AddUnit(aa[0], aa[1], generics.ReadFileDbl(aa[2]), generics.ReadFileDbl(aa[3]));
                    }
                    else
                    {
                        Qty.AddUnit(aa[0], aa[1], generics.ReadFileDbl(aa[2]), 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// List of global units of measure of type Unit, qty is loaded from an XML file
    /// </summary>
    public class units : IEnumerable
    {
        /// <summary>
        /// Insertion order is kept, so GetUnit returns the earliest matching entry.
        /// </summary>
        private List<unit> _unitlist;


        public units()
        {
            _unitlist = new List<unit>();
        }

        /// <summary>
        /// There is no duplicate check, so the same unit, or two units sharing a symbol, can both
        /// be stored.
        /// </summary>
        public void Add(unit TheUnit)
        {
            _unitlist.Add(TheUnit);
        }

        public void Delete(unit TheUnit)
        {
            // unit does not override Equals, so this removes the first entry that is the same
            // object. A different unit with identical values stays, and removing an absent unit
            // leaves the list unchanged.
            _unitlist.Remove(TheUnit);
        }

        public IEnumerator GetEnumerator()
        {
            // Non-generic, so foreach over units yields object and callers must cast each item to
            // unit.
            return _unitlist.GetEnumerator();
        }

        /// <summary>
        /// Returns a unit.
        /// </summary>
        public unit GetUnit(string UnitName)
        {
            // Matches on Symbol, not Key, and trims only the argument: " mm " finds mm, but a
            // stored symbol with surrounding spaces is never found. Because a user unit's Symbol
            // can be changed, lookups follow its current symbol. The predicate runs only when the
            // list has entries, so a null name throws from Trim on a non-empty list but returns
            // null on an empty one.
            List<unit> _tempUnit = _unitlist.FindAll(u => u.Symbol == UnitName.Trim());

            if (_tempUnit.Count > 0)
                return _tempUnit[0];
            else
                return null;
        }
    }
}
