/*
 * Holds one physical quantity's units, with one unit chosen for calculations and one for display,
 * and converts values between the two. The constructor seeds the list with a unit of factor 1 and
 * offset 0 that starts as both chosen units. AddUnit extends the list, DeleteUnit removes only
 * user-added units, and the Set methods pick units from that same list. UpdateFlexGridText
 * rebuilds a pipe-separated symbol list, and DeleteUnit calls it after each removal.
 */
using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;     // Only for .UpdateFlexGridText
using System.Linq;

namespace Flaresim
{
	/// <summary>
	/// A physical quantity with its list of units and the calculation and interface units.
	/// </summary>
	public class quantity
	{
		private string _menuName;
		private unit _varCalculationUnit;   //Ver is value to save/var is variable name
		private unit _varInterfaceUnit;
		private units _unitList;
		/// <summary>
		/// The constructor never sets this, so it stays null until assigned.
		/// </summary>
		private string _format;                              //number format string
		private string _flexGridText;
        private string _key= "";

		public quantity(string Key, string MenuName, string UnitName, string Symbol)
		{
			_unitList = new units();
            _key = Key;
			_menuName = MenuName;
			unit varunit = new unit(UnitName, Symbol, 1d, 0d);
			_varCalculationUnit = varunit;
			_varInterfaceUnit = varunit;
			_unitList.Add(varunit);
			_flexGridText = "";
		}

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string MenuName
		{
			get { return _menuName; }
		}

		/// <summary>
		/// Symbol and UnitName read from the current calculation unit, so they follow
		/// SetCalculationUnit rather than the constructor arguments.
		/// </summary>
		public string Symbol
		{
			get { return _varCalculationUnit.Symbol; }
		}

        public string UnitName
		{
			get { return _varCalculationUnit.Key; }
		}

        public units UnitList
		{
			get { return _unitList; }
		}
		
		// CalculationUnit and interface Unit

		public unit CalculationUnit
		{
			get {return _varCalculationUnit;}
		}

		public double CalculationUnitOffset
		{
			get {return _varCalculationUnit.OffSet;}
		}
		
		public double CalculationUnitFactor
		{
			get {return _varCalculationUnit.Factor;}
		}  

		public unit InterfaceUnit
		{
			get {return _varInterfaceUnit;}
		}

		public double InterfaceUnitOffset
		{
			get {return _varInterfaceUnit.OffSet;}
		}
		
		public double InterfaceUnitFactor
		{
			get {return _varInterfaceUnit.Factor;}
		}  

		public string Format
		{
			get {return _format;}
			set {_format = value;}
		}

		public string FlexGridText
		{
			get {return _flexGridText;}
            set { _flexGridText = value; }
		}

		

		/// <summary>
		/// On no match it returns false and keeps the current unit.
		/// </summary>
		public bool SetCalculationUnit(string UnitName)
		{
			unit Unit = _unitList.GetUnit(UnitName);
			if(Unit != null)
			{
				_varCalculationUnit = Unit;
				return (true);
			}
			else
				return (false);
		}

		public bool SetInterfaceUnit(string UnitName)
		{
			unit Unit = _unitList.GetUnit(UnitName);
			if(Unit != null)
			{
				_varInterfaceUnit = Unit;
				return (true);
			}
			else
				return (false);
		}
		
		// Add and Delete Units

		public unit AddUnit(string Key, string Symbol, double Factor, double Offset)
		{
			return AddUnit(Key, Symbol, Factor, Offset, false);
		}

		/// <summary>
		/// When GetUnit already finds a unit for the given Symbol, nothing is added and null is
		/// returned, so duplicates are judged by symbol, not by Key.
		/// </summary>
		public unit AddUnit(string Key, string Symbol, double Factor, double Offset, bool UserAdded)
		{
			if(_unitList.GetUnit(Symbol) == null)
			{
				unit Unit = new unit(Key, Symbol, Factor, Offset, UserAdded);
				_unitList.Add(Unit);
				return (Unit);
			}
			else
				return (null);
		}

		public void DeleteUnit(string Symbol)
		{
			unit Unit = _unitList.GetUnit(Symbol);
			// A symbol that is not found, or a unit not flagged UserAdded, is ignored without
			// notice.
			if(Unit != null && Unit.UserAdded)
			{
				_unitList.Delete(Unit);
				// The interface unit falls back to the calculation unit whichever unit was
				// deleted, so the display unit can never be one that left the list.
				SetInterfaceUnit(CalculationUnit.Symbol);
				UpdateFlexGridText();
			}
		}
		
		// Flexgrid drop down combo takes a | delimited string based on format =  "Text1|Text2|Text3" 
		// and uses the first character as the start of the default show text the drop down box will select 

		public void UpdateFlexGridText()
		{
            // Symbols are sorted and joined with '|', with a single space for an empty symbol:
            // "m", "ft" and "" give " |ft|m". Reading element 0 needs at least one unit, since an
            // empty list throws.
            List<string> _symbols = new List<string>();
			foreach (unit _tempunit in _unitList)
			{
				_symbols.Add(_tempunit.Symbol);
			}
			_symbols.Sort();
			
			if(_symbols[0] == "")
			{
				_symbols[0] = " ";      // Empty symbol for dimensionless units
			}
			_flexGridText = _symbols[0];
			for(int _count = 1; _count < _symbols.Count(); _count++)
			{
				if(_symbols[_count] == "")
				{
					_symbols[_count] = " ";
				}
				_flexGridText = _flexGridText + "|" + _symbols[_count];
			}
		}
		
		// Input as *Standard then convert to Preferred

        public double ConvertToInterfaceUnits(double InputValue)
        {

            // Removes the interface unit's offset, then divides by its factor. If that unit has
            // factor 1 and offset 0, the calculation unit's factor is inverted and its offset
            // negated instead: with calculation factor 0.5 and offset 3, input 10 gives (10 + 3) /
            // 2 = 6.5.
            double _factor = _varInterfaceUnit.Factor;
            double _offset = _varInterfaceUnit.OffSet;
            if (_factor == 1.0 && _offset == 0.0)    //if interface = calculation
            {
                _factor = 1 / (_varCalculationUnit.Factor);
                _offset = -1.0 * (_varCalculationUnit.OffSet);
            }
            return ((InputValue - _offset) / _factor);


        }

        public double ConvertFromInterfaceUnits(double InputValue)
        {

            // Uses the same choice of factor and offset as ConvertToInterfaceUnits, run in
            // reverse, so the two undo each other: 6.5 * 2 - 3 = 10.
            double _factor = _varInterfaceUnit.Factor;
            double _offset = _varInterfaceUnit.OffSet;
            if (_factor == 1.0 && _offset == 0.0)    //if interface = calculation
            {
                _factor = 1 / (_varCalculationUnit.Factor);
                _offset = -1.0 * (_varCalculationUnit.OffSet);
            }
            return ((InputValue * _factor) + _offset);
        }
	}
}
