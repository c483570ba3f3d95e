/*
 * Holds one numeric model variable in a single stored unit, together with its status, input bounds
 * and the quantity that supplies unit conversions. Every conversion uses the unit's Factor and
 * OffSet: stored = shown × Factor + OffSet, and shown = (stored − OffSet) / Factor. Input paths
 * such as ValidateUnitValue and SetModelValue convert text or numbers into the stored form, mark
 * the status, fire the optional update callback and may ask the owner to clear its results.
 * Case-study members work on callback-free copies. XmlRead and XmlSave persist the stored value
 * together with a status code.
 */
using System;
using System.Xml;
using System.Windows;
using System.Xml.Linq;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using Flaresim.ErrorHandling;

namespace Flaresim
{
	public class dimnumber : fswVar
	{
		/// <summary>
		/// Callback signature invoked with the changed variable after user or case-study edits.
		/// </summary>
		public delegate void notifyUpdate(dimnumber Sender);
		notifyUpdate _onUpdate;
		// A dimnumber is a numeric value with a dimension and 
		// upper and lower bound for user input.

		private quantity _varQty;
		private double _value;
        private double _lower;
        private double _upper;
        /// <summary>
        /// Defaults to true; only the seven-argument constructor can turn it off, which stops model
        /// edits from calling _owner.ClearResults.
        /// </summary>
        private bool _clearResults = true;

		// Static methods for converting to and from interface and specified units

        #region Units conversion

        public static double ToInterfaceUnits(quantity Qty, double Value)
		{
			unit	U;
			
			U = Qty.InterfaceUnit;
			// The unknown sentinel check runs before the null-unit test, so an unknown value comes
			// back as UNKNOWN even when the quantity has no interface unit.
			if (generics.IsUnknown(Value)) return Constants.Defines.UNKNOWN;
			if (U != null)
			{
				// Example with Factor 2 and OffSet 10: a stored 20 becomes (20 − 10) / 2 = 5 in
				// interface units.
				return (Value - U.OffSet)/U.Factor;
			}
			else
			{
				throw new fsexFlaresimException(string.Format("Unrecognised interface unit for {0}", Qty.MenuName));
			}
		}
		
		public static double FromInterfaceUnits(quantity Qty, double Value)
		{
			unit	U;
			
			U = Qty.InterfaceUnit;
			if (generics.IsUnknown(Value)) return Constants.Defines.UNKNOWN;
			if (U != null)
			{
				// Inverse of ToInterfaceUnits: with Factor 2 and OffSet 10, an interface value of
				// 5 is stored as 5 × 2 + 10 = 20.
				return Value * U.Factor + U.OffSet;
			}
			else
			{
				throw new fsexFlaresimException(string.Format("Unrecognised interface unit for {0}", Qty.MenuName));
			}
		}
	
		/// <summary>
		/// Unlike the interface-unit helpers, this has no unknown check, so the sentinel is
		/// converted like any other number.
		/// </summary>
		public static double ToSpecifiedUnits(quantity	Qty, string Unit, double Value)
		{
			unit	U;
			
			U = Qty.UnitList.GetUnit(Unit);
			if (U != null)
			{
				return (Value - U.OffSet)/U.Factor;
			}
			else
			{
				throw new fsexUnitsException(Qty, Unit);
			}
		}
		public static double FromSpecifiedUnits(quantity	Qty, string Unit, double Value)
		{
			unit	U;
			
			U = Qty.UnitList.GetUnit(Unit);
			if (U != null)
			{
				return Value*U.Factor + U.OffSet;
			}
			else
			{
				throw new fsexUnitsException(Qty, Unit);
			}
		}
#endregion

        public dimnumber(fswObj Obj, quantity Qty, double Value, double Lower, double Upper) : base(Obj)
		// Constructor
		{
            _varQty = Qty;
            _value = Value;
            _lower = Lower;
            _upper = Upper;
        }
        
        public dimnumber(fswObj Obj, quantity Qty, double Value, double Lower, double Upper, notifyUpdate Proc) : base(Obj)
        // Constructor
        {
            _varQty = Qty;
            _value = Value;
            _lower = Lower;
            _upper = Upper;
            _onUpdate = Proc;
        }

        public dimnumber(fswObj Obj, quantity Qty, double Value, double Lower, double Upper, notifyUpdate Proc, bool ClearResults ) : base(Obj)
        // Constructor
        {
            _varQty = Qty;
            _value = Value;
            _lower = Lower;
            _upper = Upper;
            _onUpdate = Proc;
            _clearResults = ClearResults;
        }

		/// <summary>
		/// The copy shares the source's owner and callback, so edits to the copy still notify the
		/// same listener.
		/// </summary>
		public dimnumber(dimnumber	Source) : base(Source._owner)
		// Copy Constructor
		{
            _varQty = Source.Quantity;
            _value = Source.Value;
            _lower = Source.Lower;
            _upper = Source.Upper;
            _status = Source.Status;
            _onUpdate = Source._onUpdate;
            _clearResults = Source._clearResults;

		}

		public override fswVar DuplicateForCaseStudy()
		{
			dimnumber	copy;
			
			copy = new dimnumber(this);
			// Dropping the callback keeps case-study copies from firing update notifications when
			// their value is changed.
			copy._onUpdate = null;
			return copy;
		}
		
		/// <summary>
		/// Returns true only if the text parses and its stored-unit equivalent lies within [_lower,
		/// _upper]. All exceptions, including one from a null NewValue at Trim, are caught and
		/// turned into false.
		/// </summary>
		public override bool CheckForCaseStudy(string NewValue)
		{
			try
			{	
				double	V;
				V = Constants.Defines.UNKNOWN;
				if (NewValue == string.Empty || NewValue.Trim() == "")
				{
					throw new fsexUserInputException(this, "Empty values are not allowed for case study");
				}
				else
				{
					// The new value is dimensionless, so we want to convert it using the value
					// of the interface unit to give it dimensions for the check
					V = generics.ExtendedExtractDbl(NewValue.Trim());
					unit U1 = _varQty.InterfaceUnit;
					if (U1 != null) V = V*U1.Factor+U1.OffSet;
					else throw new fsexUnitsException (this._varQty, this._varQty.InterfaceUnit.Symbol);
				}
				// The bounds are compared with the converted stored value, so _lower and _upper
				// are in stored units, not interface units.
				if (V >= _lower && V <= _upper) return true;
				else throw new fsexInputRangeException(this, this._varQty.InterfaceUnit.Symbol, V, _lower, _upper);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Changes only the value and fires the callback; status is untouched and owner results are
		/// not cleared.
		/// </summary>
		public override void SetCaseStudyValue(fswVar NewValue)
		{
			_value = ((dimnumber)NewValue).Value;
			if (_onUpdate != null) 
			{
				_onUpdate(this);
			}
		}

        public void SetCaseStudyValue(double NewValue)
        {
            _value = NewValue;
            if (_onUpdate != null)
            {
                _onUpdate(this);
            }
        }

		public override void SetModelValue(fswVar NewValue)
		{
			// Set the value of the variable

			_value = ((dimnumber)NewValue).Value;
			// Marking the value as specified is what separates a user edit from the case-study
			// setters, which leave the status alone.
			this._status = globals.StatusEnum.dnsSpecified;
			if (_onUpdate != null) 
			{
				_onUpdate(this);
			}
			if (_clearResults)
			{
				_owner.ClearResults(true);
			}
		}
		
        public void SetModelValue(double NewValue)
        {
            // Set the value of the variable

            _value = NewValue;
            this._status = globals.StatusEnum.dnsSpecified;
            if (_onUpdate != null)
            {
                _onUpdate(this);
            }
            if (_clearResults)
            {
                _owner.ClearResults(true);
            }
        }
		
		/// <summary>
		/// Parses text given in interface units and stores it converted. If there is no interface
		/// unit, the number is stored unconverted. No callback, status change or range check
		/// happens here.
		/// </summary>
		public override void SpecifyCaseStudyValue(string NewValue)
		{
			// Set the value of the variable
			double V = generics.ExtendedExtractDbl(NewValue);
			unit U1 = _varQty.InterfaceUnit;
			if (U1 != null) V = V*U1.Factor + U1.OffSet;

			_value = V;
		}
		
		public override string GetCaseStudyValue
		{
			get
			{
				return GetInterfaceValueFormat("sigfig");
			}
		}
		
		/// <summary>
		/// Goes through the public Value and Status setters, so no callback fires and owner results
		/// are not cleared.
		/// </summary>
		public override void CopyValueAndStatus(fswVar Source)
		{
			Value = ((dimnumber)Source).Value;
			Status = Source.Status;
		}

		public double Lower 
		{
			get {return _lower;}
			set {_lower = value;}
		}
		
		public double Upper
		{
			get {return _upper;}
			set {_upper = value;}
		}

		public notifyUpdate NotifyMethod
		{
			get{return _onUpdate;}
			set{_onUpdate = value;}
		}

		/// <summary>
		/// The five calculation-unit properties that follow share the same getter and differ only
		/// in the status their setter assigns.
		/// </summary>
		public double CalculationValue
		{	
			get
			{
				// The unknown sentinel is matched by exact equality and is never converted in
				// either direction.
				if (_value == Constants.Defines.UNKNOWN) return Constants.Defines.UNKNOWN;
				else return (_value - _varQty.CalculationUnit.OffSet)/_varQty.CalculationUnit.Factor;
			}

			set
			{
				if (value == Constants.Defines.UNKNOWN) _value = value;
				else _value = value*_varQty.CalculationUnit.Factor + _varQty.CalculationUnit.OffSet; _status = globals.StatusEnum.dnsCalculated;
			}
		}

		public double DefaultedValue
		{
			get
			{
				if (_value == Constants.Defines.UNKNOWN) return Constants.Defines.UNKNOWN;
				else return (_value - _varQty.CalculationUnit.OffSet)/_varQty.CalculationUnit.Factor;
			}

			set
			{
				if (value == Constants.Defines.UNKNOWN) _value = value;
                else _value = value * _varQty.CalculationUnit.Factor + _varQty.CalculationUnit.OffSet; _status = globals.StatusEnum.dnsCalcDefault;
			}
		}

		public double FixedDefaultValue
		{
			get
			{
				if (_value == Constants.Defines.UNKNOWN) return Constants.Defines.UNKNOWN;
				else return (_value - _varQty.CalculationUnit.OffSet)/_varQty.CalculationUnit.Factor;
			}
			set
			{
				if (value == Constants.Defines.UNKNOWN) _value = value;
                else _value = value * _varQty.CalculationUnit.Factor + _varQty.CalculationUnit.OffSet; _status = globals.StatusEnum.dnsFixDefault;
			}
		}

		public double FixedValue
		{
			get
			{
                if (_value == Constants.Defines.UNKNOWN) return Constants.Defines.UNKNOWN;
				else return (_value - _varQty.CalculationUnit.OffSet)/_varQty.CalculationUnit.Factor;
			}
			set
			{
				if (value == Constants.Defines.UNKNOWN) _value = value;
                else _value = value * _varQty.CalculationUnit.Factor + _varQty.CalculationUnit.OffSet; _status = globals.StatusEnum.dnsFixInput;
			}
		}

		public double SpecifiedValue
		{
			get
			{
                if (_value == Constants.Defines.UNKNOWN) return Constants.Defines.UNKNOWN;
				else return (_value - _varQty.CalculationUnit.OffSet)/_varQty.CalculationUnit.Factor;
			}
			set
			{
				if (value == Constants.Defines.UNKNOWN) _value = value;
                else _value = value * _varQty.CalculationUnit.Factor + _varQty.CalculationUnit.OffSet; _status = globals.StatusEnum.dnsSpecified;
			}

		}
		public double InterfaceValue
		{
			get
			{
				if (_value == Constants.Defines.UNKNOWN) return Constants.Defines.UNKNOWN;
				else return (_value - _varQty.InterfaceUnit.OffSet)/_varQty.InterfaceUnit.Factor;
			}
			set
			{
                // The interface-unit setter converts into the stored form but leaves _status
                // unchanged.
                if (value == Constants.Defines.UNKNOWN) { _value = value; return; }
                _value = value * _varQty.InterfaceUnit.Factor + _varQty.InterfaceUnit.OffSet;
			}
		}

		public quantity Quantity	
		{get {return _varQty;}}

		public double Value
		{get {return _value;} set {_value = value;}}

		public string Format
		{get {return _varQty.Format;}}

		public string InterfaceUnitSymbol
		{get {return _varQty.InterfaceUnit.Symbol;}}

		public bool IsUnknown
		{
			get {if (_value == Constants.Defines.UNKNOWN) return true; else return false;}
		}

		/// <summary>
		/// Has no unknown check: the caller must filter the sentinel first or it will be converted
		/// like a real number.
		/// </summary>
		public double ConvertToInterfaceUnits(double InputValue)
		{
			return (InputValue - _varQty.InterfaceUnit.OffSet)/_varQty.InterfaceUnit.Factor;
		}
		
		public double ConvertToDefinedUnits(string UnitText, double InputValue)
		{
			unit U;
			U = _varQty.UnitList.GetUnit(UnitText);
			
			if (U != null) return (InputValue - U.OffSet)/U.Factor;
			else 
			{
				throw new fsexUnitsException(_varQty, UnitText);
			}
		}

		/// <summary>
		/// UText names the unit the text is written in. An empty or blank entry is stored as
		/// UNKNOWN when AllowEmpty is set, and in that case the range check is skipped.
		/// </summary>
		public void ValidateUnitValue(string NewValue, string UText = "", bool AllowEmpty = false)
		// Checks the user input and shows error messages if the input is not OK.
		{
			double V;
			string StrV;
			
			StrV = string.Empty;
			V = Constants.Defines.UNKNOWN;

			try
			{
				if (NewValue == string.Empty || NewValue.Trim() == "")
				{
					if (AllowEmpty)
						V = Constants.Defines.UNKNOWN;
					else
						throw new fsexUserInputException(this, "Empty value not allowed for this variable");
				}
				else
				{
					// Conversion happens before the range check, so the limits apply to the
					// stored-unit value. Example with Factor 2, OffSet 10 and the text "5": V
					// becomes 20 and must lie within [_lower, _upper].
					V = generics.ExtendedExtractDbl(NewValue.Trim());

					unit U = _varQty.UnitList.GetUnit(UText);
					if (U != null)
                        V = V * U.Factor + U.OffSet;
					else
						throw new fsexUnitsException(_varQty, UText);
					if (V < _lower || V > _upper)
						throw new fsexInputRangeException(this, UText, V, _lower, _upper);
				}
                // Re-entering the current value is ignored unless it was calculated. That case
                // re-marks it as specified without changing the number, and it is what fires the
                // callback and clearing for that entry.
                if (generics.IsDifferent(V, _value) || _status == globals.StatusEnum.dnsCalculated)
                {
					// _value and _status are assigned only after parsing and range checks succeed,
					// so any thrown exception leaves the variable as it was.
					_value = V;
					_status = globals.StatusEnum.dnsSpecified;
					// Call notification event if any
					if (_onUpdate != null) 
					{
						_onUpdate(this);
					}
					if (_clearResults)
					{
						_owner.ClearResults(true);
					}
                }
			}
			catch (fsexFlaresimException)
			{
				// Belt and braces
			}
			catch (Exception e)
			{
				new fsexFlaresimException("ValidateUnitValue:", e);
			}
		}


		/// <summary>
		/// An empty UnitName means interface units. An unknown value, an unrecognised unit or any
		/// failure yields an empty string.
		/// </summary>
		public string GetValueWithFormat(string UnitName, string Fmt = "sigfig")
		{
			double V;

			try
			{
				if (_value != Constants.Defines.UNKNOWN)
				{
					if (UnitName == string.Empty)
						V = this.InterfaceValue;
					
					else
					{
						unit U = _varQty.UnitList.GetUnit(UnitName);
						if (U != null)
							V = (_value - U.OffSet)/U.Factor;
						else
							throw new fsexUnitsException(_varQty, UnitName);
					}
					// With "sigfig", the preference flag chooses between the quantity's own format
					// and significant-figure output. An empty Fmt always uses the quantity format,
					// and any other string is passed through as the format.
					if (Fmt == "sigfig")
						if (fswFlaresim.Preferences.UseFormat)
							return generics.ExtendedFormatDbl(V, _varQty.Format);

					else
						return generics.SigFig(V);

					else if (Fmt == string.Empty)
						return generics.ExtendedFormatDbl(V, _varQty.Format);
					else
						return generics.ExtendedFormatDbl(V, Fmt);
				}
				else
					return "";
			}
			catch (fsexFlaresimException)
			{
				return "";
			}
			catch (Exception e)
			{
				new fsexFlaresimException("GetValueWithFormat:", e);
				return "";
			}
		}

		/// <summary>
		/// Same formatting rules as GetValueWithFormat, fixed to interface units; GetCaseStudyValue
		/// relies on it with "sigfig".
		/// </summary>
		public string GetInterfaceValueFormat(string Fmt)
		{
			double V;

			try
			{
				if (_value != Constants.Defines.UNKNOWN)
				{
					V = InterfaceValue;
					if (Fmt == "sigfig")
						if (fswFlaresim.Preferences.UseFormat)
							return generics.ExtendedFormatDbl(V, _varQty.Format);
						else
							return generics.SigFig(V);
					else if (Fmt == string.Empty)
						return generics.ExtendedFormatDbl(V, _varQty.Format);
					else
						return generics.ExtendedFormatDbl(V, Fmt);
				}
				else
					return "";
			}
			catch (fsexFlaresimException)
			{
				return "";
			}
			catch (Exception e)
			{
				new fsexFlaresimException("GetValueWithFormat:", e);
				return "";
			}
		}

        /// <summary>
        /// The numeric counterpart of GetValueWithFormat. It returns UNKNOWN, rather than throwing,
        /// for an unknown value, an unrecognised unit or any other failure.
        /// </summary>
        public double GetValueWithUnits(string UnitName)
        {
			try
            {
                if (_value == Constants.Defines.UNKNOWN)
                    return _value;
                else if (UnitName == string.Empty)
					return InterfaceValue;
                else
                {
                    unit U = _varQty.UnitList.GetUnit(UnitName);
                    if (U != null)
                        return (_value - U.OffSet) / U.Factor;
                    else
                        throw new fsexUnitsException(_varQty, UnitName);
                }
            }
			catch (fsexFlaresimException)
			{
				return Constants.Defines.UNKNOWN;
			}
			catch (Exception e)
			{
				new fsexFlaresimException("GetValueWithUnits:", e);
				return Constants.Defines.UNKNOWN;
			}
		}

		/// <summary>
		/// Does no range check and fires no callback. The empty-unit and unknown paths leave
		/// _status alone, while a named unit marks the value as specified. An unrecognised unit
		/// returns false without changing anything.
		/// </summary>
		public bool SetValueWithUnits(string UnitName, double Data)
		{
			try
			{
				if (UnitName == string.Empty || Data == Constants.Defines.UNKNOWN)
				{
					if (Data != Constants.Defines.UNKNOWN) _value = Data*_varQty.InterfaceUnit.Factor + _varQty.InterfaceUnit.OffSet;
					else _value = Constants.Defines.UNKNOWN;
					return true;
				}
				else 
				{
					unit U = _varQty.UnitList.GetUnit(UnitName);
					if (U != null)
					{
						this._status = globals.StatusEnum.dnsSpecified;
						this.Value = Data*U.Factor + U.OffSet;
						return true;
					}
					else return false;
				}
			}
			catch (fsexFlaresimException)
			{
				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public override void XmlRead(XElement El, string Tag, bool UserSpec)
		 // Xml Readers for fsw files
		{
			try
			{
				XElement W = El.Element(Tag);
				if (W != null)
				{
					Value = generics.ReadFileDbl(W.Value);
					// An "SC" attribute overrides the status implied by UserSpec. Without it, the
					// value is assumed specified for user data and calculated otherwise.
					XAttribute XAttrib = W.Attribute("SC");
					if (XAttrib == null)
					{
						if (UserSpec) Status = globals.StatusEnum.dnsSpecified;
						else Status = globals.StatusEnum.dnsCalculated;
					}
					else StatusCodeString = XAttrib.Value;
				}
				else
				{
					// A missing element is read as an unknown value, not as an error.
					Value = Constants.Defines.UNKNOWN;
					if (UserSpec) Status = globals.StatusEnum.dnsSpecified;
					else Status = globals.StatusEnum.dnsCalculated;

				}
			}
			catch (fsexFileException e) { throw e; }
			catch (Exception e)
			{
				throw new fsexFileException(string.Format("Unknown error reading {0}",Tag), e);
			}
		}

		/// <summary>
		/// Same rules as the tag-based overload, applied to an element the caller has already
		/// located; a null element means unknown.
		/// </summary>
		public override void XmlRead(XElement El, bool UserSpec)
		// Xml Readers for fsw files
        {
            try
            {
                if (El != null)
                {
                    Value = generics.ReadFileDbl(El.Value);
                    XAttribute XAttrib = El.Attribute("SC");
                    if (XAttrib == null)
                    {
                        if (UserSpec) Status = globals.StatusEnum.dnsSpecified;
                        else Status = globals.StatusEnum.dnsCalculated;
                    }
                    else StatusCodeString = XAttrib.Value;
                }
                else
                {
                    Value = Constants.Defines.UNKNOWN;
                    if (UserSpec) Status = globals.StatusEnum.dnsSpecified;
                    else Status = globals.StatusEnum.dnsCalculated;
                }
            }
            catch (fsexFileException e) { throw e; }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading Dimnumber", e);
            }
        }

        public override void XmlSave(XElement El, string Tag)
		{
			try
			{
				// Writes the stored-unit value as text, with the quantity key under "Dim" and the
				// status under "SC", matching what XmlRead expects.
				XElement	X = new XElement(Tag, 
					generics.SaveFileValue(Value),
					new XAttribute("Dim", _varQty.Key),
					new XAttribute("SC", StatusCodeString));
				El.Add(X);
			}
			catch (Exception e)
			{
				throw new fsexFileException(string.Format("Unknown error writing {0}",Tag), e);
			}
		}
		
		public void XmlSave(XmlWriter XW, string Tag)
		{
			try
			{
				// XmlWriter needs the attributes written before the text content, so the Dim and
				// SC attributes must come before WriteString.
				XW.WriteStartElement(Tag);
				XW.WriteAttributeString("Dim", _varQty.Key);
				XW.WriteAttributeString("SC", this.StatusCodeString);
				XW.WriteString(generics.SaveFileValue(Value));
				XW.WriteEndElement();
			}
			catch (fsexFlaresimException e) {throw e;}
			catch (Exception e)
			{
				throw new fsexFlaresimException(string.Format("Unknown error writing {0}",Tag), e);
			}
		}
	}
}
