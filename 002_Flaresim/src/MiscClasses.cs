/*
 * Holds case-study variables and result arrays. csVarWrapper pairs a description with one of four
 * variable kinds, and its typed accessors return null for the kinds it does not hold. The two
 * comparers sort wrappers by display text or by sort index, and the static finders locate a
 * wrapper by description in an object's input, range or result list. dnumResultArray stores one
 * quantity's doubles in a flat 1D or 2D buffer and converts the whole buffer in place whenever its
 * current unit changes. fswCaseStudies keeps case studies unique by Key, mirrors each add or
 * remove into the owning case, and reads, fixes up and saves them as XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Flaresim;
using Flaresim.ErrorHandling;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// Orders wrappers by Description, the text before any '|', using the culture-sensitive
    /// string.Compare, under which null sorts first.
    /// </summary>
    public class csWrapperCompare : IComparer<csVarWrapper>
    {
        public int Compare(csVarWrapper VW1, csVarWrapper VW2)
        {
            return string.Compare(VW1.Description, VW2.Description);
        }
    }

    /// <summary>
    /// Orders wrappers by SortIdx ascending. Branching instead of subtracting keeps the sign right
    /// even for extremes such as int.MinValue against 1.
    /// </summary>
    public class csWrapperCompareIdx : IComparer<csVarWrapper>
    {
        public int Compare(csVarWrapper VW1, csVarWrapper VW2)
        {
            if (VW1.SortIdx < VW2.SortIdx)
                return -1;
            else if (VW1.SortIdx > VW2.SortIdx)
                return 1;
            else
                return 0;
        }
    }

    /// <summary>
    /// Pairs a description with one fswVar and a kind tag. The tag alone decides which of
    /// DimNumber, IntNumber, StringValue or BoolValue returns the variable, and the rest return
    /// null.
    /// </summary>
    public class csVarWrapper
    {
        /// <summary>
        /// A wrapper whose full description holds a '|' matches when TheDesc appears anywhere in
        /// it, so "Flow|Tip" matches "Tip", "Flow" or even "low". Any other wrapper needs an exact
        /// match on Description. List.Find returns the first match in list order, or null if none
        /// matches.
        /// </summary>
        public static csVarWrapper GetVarWrapper(List<csVarWrapper> TheList, string TheDesc)
        {
            return TheList.Find(vw => vw.FullDescription.IndexOf("|") >= 0 ? vw.FullDescription.Contains(TheDesc) : vw.Description == TheDesc);
        }

        public static csVarWrapper GetWrapper(fswCase TheCase, string ListType, string ObjType, string ObjName, string Desc)
        {
            // The object is looked up by type and name. A missing object gives null, and the hard
            // cast to ICaseStudy below throws InvalidCastException for an object that does not
            // implement it.
            fswObj Obj = TheCase.GetObject(ObjType, ObjName);
            if (Obj != null)
            {
                ICaseStudy CSOwner = (ICaseStudy)Obj;
                // Only "Input", "Range" and "Result" pick a list. Any other ListType returns null,
                // just as a missing object does.
                switch (ListType)
                {
                    case "Input":
                        return GetVarWrapper(CSOwner.GetInputVars, Desc);
                    case "Range":
                        return GetVarWrapper(CSOwner.GetInputRangeVars, Desc);
                    case "Result":
                        return GetVarWrapper(CSOwner.GetResultVars, Desc);
                    default:
                        return null;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Reads the private flag directly. Wrappers built with the three-argument constructors
        /// report false, because the field keeps its default.
        /// </summary>
        public static bool IsExpertModeVar(csVarWrapper TheVar)
        {
            return TheVar._isExpert;
        }

        /// <summary>
        /// Full description, which may carry extra text after a '|'. Description strips that text,
        /// while FullDescription and GetVarWrapper's substring match use all of it.
        /// </summary>
        private string _desc;
        /// <summary>
        /// Kind tag set by the constructor overload chosen. It never changes afterwards, so the
        /// typed accessors stay consistent for the wrapper's lifetime.
        /// </summary>
        private csVarTypeEnum _varType;
        private fswVar _var;
        private int _sortIndex;
        /// <summary>
        /// Both flags stay false unless one of the five-argument constructors sets them.
        /// </summary>
        private bool _isExpert;
        private bool _serverOnly;

        /// <summary>
        /// The short constructors set only description, variable, kind and sort index.
        /// </summary>
        public csVarWrapper(string Desc, dimnumber Dnum, int Idx)
        {
            _desc = Desc;
            _varType = csVarTypeEnum.csvtDNum;
            _var = Dnum;
            _sortIndex = Idx;
        }

        public csVarWrapper(string Desc, intnumber Inum, int Idx)
        {
            _desc = Desc;
            _varType = csVarTypeEnum.csvtINum;
            _var = Inum;
            _sortIndex = Idx;
        }

        public csVarWrapper(string Desc, stringvalue Sval, int Idx)
        {
            _desc = Desc;
            _varType = csVarTypeEnum.csvtStrVal;
            _var = Sval;
            _sortIndex = Idx;
        }

        public csVarWrapper (string Desc, boolvalue Bval, int Idx)
        {
            _desc = Desc;
            _varType = csVarTypeEnum.csvtBoolVal;
            _var = Bval;
            _sortIndex = Idx;
        }

        /// <summary>
        /// The full constructors also set the expert and server-only flags.
        /// </summary>
        public csVarWrapper(string Desc, dimnumber Dnum, int Idx, bool Expert, bool ServerOnly)
        {
            _desc = Desc;
            _varType = csVarTypeEnum.csvtDNum;
            _var = Dnum;
            _sortIndex = Idx;
            _isExpert = Expert;
            _serverOnly = ServerOnly;
        }

        public csVarWrapper(string Desc, intnumber Inum, int Idx, bool Expert, bool ServerOnly)
        {
            _desc = Desc;
            _varType = csVarTypeEnum.csvtINum;
            _var = Inum;
            _sortIndex = Idx;
            _isExpert = Expert;
            _serverOnly = ServerOnly;
        }

        public csVarWrapper(string Desc, stringvalue Sval, int Idx, bool Expert, bool ServerOnly)
        {
            _desc = Desc;
            _varType = csVarTypeEnum.csvtStrVal;
            _var = Sval;
            _sortIndex = Idx;
            _isExpert = Expert;
            _serverOnly = ServerOnly;
        }

        public csVarWrapper(string Desc, boolvalue Bval, int Idx, bool Expert, bool ServerOnly)
        {
            _desc = Desc;
            _varType = csVarTypeEnum.csvtBoolVal;
            _var = Bval;
            _sortIndex = Idx;
            _isExpert = Expert;
            _serverOnly = ServerOnly;
        }

        public csVarTypeEnum VarType
        {
            get { return _varType; }
        }

        public int SortIdx
        {
            get { return _sortIndex; }
        }

        /// <summary>
        /// Gives a fixed display name for each of the four kinds, and an empty string for any other
        /// enum value.
        /// </summary>
        public string VarTypeText
        {
            get
            {
                switch (_varType)
                {
                    case csVarTypeEnum.csvtBoolVal:
                        return "Boolean";
                    case csVarTypeEnum.csvtDNum:
                        return "DimNumber";
                    case csVarTypeEnum.csvtINum:
                        return "IntNumber";
                    case csVarTypeEnum.csvtStrVal:
                        return "StringValue";
                    default:
                        return "";
                }
            }
        }

        public string FullDescription 
        {  
            get { return _desc; }
        }

        /// <summary>
        /// Returns the text before the first '|': "Flow|Tip" gives "Flow", "|Tip" gives "", and
        /// text with no bar is returned whole.
        /// </summary>
        public string Description
        {
            get {
                
                int first_vertical_bar = _desc.IndexOf("|");

                if (first_vertical_bar >= 0)
                    return _desc.Substring(0, first_vertical_bar);
                else
                    return _desc; 
            }
        }

        /// <summary>
        /// Returns null unless the wrapper holds a dimensioned number, so callers must check for
        /// null or check VarType before use.
        /// </summary>
        public dimnumber DimNumber
        {
            get
            {
                if (_varType != csVarTypeEnum.csvtDNum)
                    return null;

                return (dimnumber)_var;
            }
        }

        public intnumber IntNumber
        {
            get
            {
                if (_varType != csVarTypeEnum.csvtINum)
                    return null;

                return (intnumber)_var;
            }
        }

        public stringvalue StringValue
        {
            get
            {
                if (_varType != csVarTypeEnum.csvtStrVal)
                    return null;

                return (stringvalue)_var;
            }
        }

        public boolvalue BoolValue
        {
            get
            {
                if (_varType != csVarTypeEnum.csvtBoolVal)
                    return null;

                return (boolvalue)_var;
            }
        }

        /// <summary>
        /// OwnerType, OwnerName and Owner all read the variable's FirstOwner.
        /// </summary>
        public string OwnerType
        {
            get { return fswFlaresim.ObjectDescription(_var.FirstOwner); }
        }

        public string OwnerName
        {
            get { return _var.FirstOwner.Name; }
        }

        public fswObj Owner 
        { 
            get { return _var.FirstOwner; }
        }
       
        public fswVar TheVar
        {
            get { return _var; }
        }

        /// <summary>
        /// A non-dimensioned variable reports the literal "None". A dimensioned one reports its
        /// quantity's Key, not a unit symbol.
        /// </summary>
        public string VarUnit
        {
            get
            {
                if (_varType != csVarTypeEnum.csvtDNum)
                    return "None";
                else
                    return ((dimnumber)_var).Quantity.Key;
            }
        }

        public bool IsServerOnlyVar
        {
            get
            {
                return _serverOnly; 
            }
        }

        /// <summary>
        /// Any exception thrown by the variable's own check becomes false, so callers get a plain
        /// yes or no.
        /// </summary>
        public bool ValidateValue(string NewValue)
        {
            try
            {
                return _var.CheckForCaseStudy(NewValue);
            }
            catch (Exception)
            {
                return false;
            }
        }

    }

    /// <summary>
    /// Holds a result array for one quantity, 1D when _dim2 is 0 and 2D otherwise, stored row-major
    /// in one flat buffer. Values sit in _currentUnit, and every setter converts the buffer back to
    /// the calculation unit before writing. While _isEmpty is true the indexers return UNKNOWN
    /// whatever the buffer holds.
    /// </summary>
    public class dnumResultArray : fswVar
    {
        private quantity _varQty;
        private unit _currentUnit;
        private int _dim1;
        private int _dim2;
        /// <summary>
        /// Bounds in calculation units. UNKNOWN means unbounded on that side.
        /// </summary>
        private double _min;
        private double _max;
        private double[] _values;
        private bool _isEmpty;

        /// <summary>
        /// Starts empty in the calculation unit with no bounds. The buffer holds D1*D2 zeros.
        /// </summary>
        public dnumResultArray(fswObj Obj, quantity Qty, int D1, int D2) :
            base(Obj)
        {
            _varQty = Qty;
            _dim1 = D1;
            _dim2 = D2;
            _min = Constants.Defines.UNKNOWN;
            _max = Constants.Defines.UNKNOWN;
            _values = new double[D1 * D2];
            _currentUnit = _varQty.CalculationUnit;
            _isEmpty = true;
        }

        /// <summary>
        /// 1D form, where _dim2 = 0 makes Is2D false and sizes the buffer by D1 alone.
        /// </summary>
        public dnumResultArray(fswObj Obj, quantity Qty, int D1) :
            base(Obj)
        {
            _varQty = Qty;
            _dim1 = D1;
            _values = new double[D1];
            _dim2 = 0;
            _min = Constants.Defines.UNKNOWN;
            _max = Constants.Defines.UNKNOWN;
            _currentUnit = _varQty.CalculationUnit;
            _isEmpty = true;
        }

        /// <summary>
        /// Same as the 2D form, but with range bounds that SetInterfaceValue enforces.
        /// </summary>
        public dnumResultArray(fswObj Obj, quantity Qty, int D1, int D2, double MinValue, double MaxValue) :
            base(Obj)
        {
            _varQty = Qty;
            _dim1 = D1;
            _dim2 = D2;
            _min = MinValue;
            _max = MaxValue;
            _values = new double[D1 * D2];
            _currentUnit = _varQty.CalculationUnit;
            _isEmpty = true;
        }

        public dnumResultArray(fswObj Obj, quantity Qty, int D1, double MinValue, double MaxValue) :
            base(Obj)
        {
            _varQty = Qty;
            _dim1 = D1;
            _values = new double[D1];
            _dim2 = 0;
            _min = MinValue;
            _max = MaxValue;
            _currentUnit = _varQty.CalculationUnit;
            _isEmpty = true;
        }

        public void Copy(dnumResultArray Source)
        {
            // Arrays of different quantities are rejected, so a raw copy never mixes quantities.
            if (_varQty.Key != Source._varQty.Key)
                throw new fsexFlaresimException("Unexpected copy of incompatible result arrays");

            // Both arrays are moved to the calculation unit first, so the raw numbers match. This
            // changes Source's current unit as a side effect.
            Source.SetToCalculationUnit();
            SetToCalculationUnit();

            int NumData = 0;

            // ReDim takes the source's shape and clears this array, leaving it empty.
            if (Source.Is2D)
            {
                ReDim(Source._dim1, Source._dim2);
                NumData = Source._dim1 * Source._dim2;
            }
            else
            {
                ReDim(Source._dim1);
                NumData = Source._dim1;
            }

            _min = Source.Min;
            _max = Source.Max;

            if (!Source.IsEmpty)
            {
                // Copies the flat buffer through the 1D indexer, which covers all D1*D2 cells of a
                // 2D source. An empty source leaves this array empty, with zeros and the source's
                // bounds.
                for (int i = 0; i < NumData; ++i)
                {
                    _values[i] = Source[i];
                }

                IsEmpty = false;
            }
        }

        /// <summary>
        /// In a 2D array, i indexes the flat buffer directly. The setter takes value in calculation
        /// units and first converts the whole buffer there, so stored units never mix.
        /// </summary>
        public double this[int i]
        {
            get 
            { 
                if (_isEmpty) 
                    return Constants.Defines.UNKNOWN;
                else
                    return _values[i]; 
            }

            set 
            {                 
                if (_currentUnit != _varQty.CalculationUnit)
                    SetToUnit(_varQty.CalculationUnit);

                _values[i] = value;
                _isEmpty = false; 
            }
        }

        public double this[int i, int j]
        {
            // Cell (i, j) is at _dim2*i + j. With _dim2 = 3, cell (1, 2) is element 5.
            get { if (_isEmpty) return Constants.Defines.UNKNOWN; else return _values[_dim2 * i + j]; }
            set 
            {
                if (_currentUnit != _varQty.CalculationUnit)
                    SetToUnit(_varQty.CalculationUnit);
                
                _values[_dim2 * i + j] = value;
                _isEmpty = false; 
            }
        }

        /// <summary>
        /// Setting this to true hides the stored values from the indexers, and setting it to false
        /// exposes whatever the buffer holds.
        /// </summary>
        public bool IsEmpty 
        {
            get { return _isEmpty; }
            set { _isEmpty = value; }
        }

        public unit CurrentUnit
        {
            get { return _currentUnit; }
        }

        public string CurrentUnitText
        {
            get { return _currentUnit.Symbol; }
        }

        public int Dimension1
        {
            get { return _dim1; }
        }

        public int Dimension2
        {
            get { return _dim2; }
        }

        public quantity Quantity
        {
            get { return _varQty; }
        }

        public double Min
        {
            get { return _min; }
            set { _min = value; }
        }

        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }

        public double[] Values 
        {
            get { return _values; } 
        }

        public bool Is2D
        {
            get { return _dim2 != 0; }
        }

        /// <summary>
        /// Converts the whole array to the interface unit first, so it stays there until the next
        /// setter or unit call. Idx is checked against _dim1 only. "" uses the quantity format,
        /// "sigfig" uses it when the UseFormat preference is set and significant figures otherwise,
        /// and any other Fmt is used as given. An unknown value, or an index out of range, gives
        /// "".
        /// </summary>
        public string GetInterfaceValue(int Idx, string Fmt)
        {
            if ((Idx >= 0) && (Idx < _dim1))
            {
                SetInterfaceUnit();

                if (generics.IsUnknown(_values[Idx]))
                    return "";
                else if (Fmt == string.Empty)
                    return generics.ExtendedFormatDbl(_values[Idx], _varQty.Format);
                else if (Fmt == "sigfig")
                {
                    if (fswFlaresim.Preferences.UseFormat)
                        return generics.ExtendedFormatDbl(_values[Idx], _varQty.Format);
                    else
                        return generics.SigFig(_values[Idx]);
                }
                else
                    return generics.ExtendedFormatDbl(_values[Idx], Fmt);
            }
            else
                return "";
        }

        public void SetInterfaceValue(int Idx, string Value, bool ClearResults)
        {
            try
            {
                if ((Idx >= 0) && (Idx < _dim1))
                {
                    // The buffer is in interface units from here on, so the parsed Val can be
                    // stored without conversion.
                    SetInterfaceUnit();

                    double Val = generics.ExtendedExtractDbl(Value);
                    // The value is converted to calculation units only for the bounds check,
                    // because _min and _max are held in those units.
                    double NewValue = dimnumber.FromInterfaceUnits(Quantity, Val);

                    if (!generics.IsUnknown(_min) || !generics.IsUnknown(_max))
                    {
                        // An out-of-range value throws fsexInputRangeException. The empty catch
                        // below absorbs it, so the value is not stored and no error reaches the
                        // caller.
                        if ((!generics.IsUnknown(_min) && (NewValue < _min)) || (!generics.IsUnknown(_max) && (NewValue > _max)))
                            throw new fsexInputRangeException(new dimnumber(Owner, Quantity, NewValue, _min, _max), NewValue, _min, _max);
                    }

                    // Writes only when the value differs, so the owner's results are cleared only
                    // on a real change and only when ClearResults is true.
                    if (generics.IsDifferent(Val, _values[Idx]))
                    {
                        _values[Idx] = Val;
                        _isEmpty = false;

                        if (ClearResults)
                            _owner.ClearResults(true);
                    }
                }
            }
            catch (fsexInputRangeException)
            {
            }
            catch (Exception ex)
            {
                // Parse and other failures reach the caller as fsexUserInputException carrying the
                // owner.
                throw new fsexUserInputException(_owner, "Input Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Allocates a zero-filled buffer sized by the current dimensions and resets the unit and
        /// the empty flag. Min and Max are kept.
        /// </summary>
        public void ClearResults()
        {
            _values = null;

            if (_dim2 > 0)
                _values = new double[_dim1 * _dim2];
            else
                _values = new double[_dim1];

            _currentUnit = _varQty.CalculationUnit;
            _isEmpty = true;

        }

        /// <summary>
        /// Both ReDim forms discard all data, because they end in ClearResults.
        /// </summary>
        public void ReDim(int D1, int D2)
        {
            _dim1 = D1;
            _dim2 = D2;
            ClearResults();
        }

        public void ReDim(int D1)
        {
            _dim1 = D1;
            _dim2 = 0;
            ClearResults();
        }

        /// <summary>
        /// Extends the flat buffer to D1 entries and keeps the first _dim1 values, so Grow(5) on
        /// three values leaves entries 3 and 4 at zero. It returns early only when the buffer is
        /// already larger, so an equal size still reallocates. The unit, the empty flag and _dim2
        /// are untouched.
        /// </summary>
        public void Grow(int D1)
        {
            if (_dim1 > D1)
                return;

            double[] OldValues = _values;
            _values = new double[D1];

            for (int i = 0; i < _dim1; ++i)
            {
                _values[i] = OldValues[i];
            }

            _dim1 = D1;
        }

        /// <summary>
        /// Converts in two stages. It first goes from the current unit to the calculation unit as
        /// v*Factor+OffSet, then from the calculation unit to the target as (v-OffSet)/Factor. With
        /// a current unit of Factor 2 and offset 10, the value 5 becomes 20, and a target of Factor
        /// 4 turns that into 5. Unknown entries are skipped. An empty array is only relabelled.
        /// </summary>
        public void SetToUnit(unit TheUnit)
        {
            if (_currentUnit != TheUnit)
            {
                if (!_isEmpty)
                {
                    if (_currentUnit != _varQty.CalculationUnit)
                    {
                        double Mult = _currentUnit.Factor;
                        double Offset = _currentUnit.OffSet;

                        // A unit with factor 1 and offset 0 falls back to the inverse of the
                        // quantity's calculation-unit factor and the negated calculation-unit
                        // offset.
                        if ((Mult == 1) && (Offset == 0))
                        {
                            Mult = 1 / _varQty.CalculationUnitFactor;
                            Offset = -_varQty.CalculationUnitOffset;
                        }

                        if (_dim2 > 0)
                        {

                            for (int i = 0; i < _dim1; ++i)
                            {
                                for (int j = 0; j < _dim2; ++j)
                                {
                                    if (!generics.IsUnknown(_values[_dim2 * i + j]))
                                        _values[_dim2 * i + j] = _values[_dim2 * i + j] * Mult + Offset;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _dim1; ++i)
                            {
                                if (!generics.IsUnknown(_values[i]))
                                    _values[i] = _values[i] * Mult + Offset;
                            }
                        }
                    }

                    // The second stage runs only when the target is not the calculation unit,
                    // which the first stage has already reached.
                    if (TheUnit != _varQty.CalculationUnit)
                    {
                        double Mult = TheUnit.Factor;
                        double Offset = TheUnit.OffSet;

                        if ((Mult == 1) && (Offset == 0))
                        {
                            Mult = 1 / _varQty.CalculationUnitFactor;
                            Offset = -_varQty.CalculationUnitOffset;
                        }

                        if (_dim2 > 0)
                        {
                            for (int i = 0; i < _dim1; ++i)
                            {
                                for (int j = 0; j < _dim2; ++j)
                                {
                                    if (!generics.IsUnknown(_values[_dim2 * i + j]))
                                        _values[_dim2 * i + j] = (_values[_dim2 * i + j] - Offset) / Mult;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < _dim1; ++i)
                            {
                                if (!generics.IsUnknown(_values[i]))
                                    _values[i] = (_values[i] - Offset) / Mult;
                            }
                        }
                    }

                    // The current unit is updated only after both stages, so the conversions read
                    // the old unit.
                    _currentUnit = TheUnit;
                }
                else
                    _currentUnit = TheUnit;
            }
        }

        public void SetToCalculationUnit()
        {
            SetToUnit(_varQty.CalculationUnit);
        }

        public void SetInterfaceUnit()
        {
            SetToUnit(_varQty.InterfaceUnit);
        }

        /// <summary>
        /// Switches only when the name resolves and the array holds data. Otherwise it falls back
        /// to the calculation unit and returns false, so an empty array always reports false, even
        /// for a valid unit name.
        /// </summary>
        public bool SetOutputUnit(string UnitName)
        {
            unit x = _varQty.UnitList.GetUnit(UnitName);

            if ((x != null) && !_isEmpty)
            {
                SetToUnit(x);
                return true;
            }
            else
            {
                SetToUnit(_varQty.CalculationUnit);
                return false;
            }
        }

        /// <summary>
        /// Formats a value the caller supplies, using the same rules as GetInterfaceValue but with
        /// no unit conversion.
        /// </summary>
        public string FormatValue(double Val, string Fmt)
        {
            if (generics.IsUnknown(Val))
                return "";
            else if (Fmt == "sigfig")
            {
                if (fswFlaresim.Preferences.UseFormat)
                    return generics.ExtendedFormatDbl(Val, _varQty.Format);
                else
                    return generics.SigFig(Val);
            }
            else if (Fmt == string.Empty)
                return generics.ExtendedFormatDbl(Val, _varQty.Format);
            else
                return generics.ExtendedFormatDbl(Val, Fmt);
        }
    }

    /// <summary>
    /// Collects case studies, unique by Key. Add and Remove also register or unregister each study
    /// with the case returned by GetCase().
    /// </summary>
    public class fswCaseStudies : fswObjColln, System.Collections.IEnumerable
    {
        private List<fswCaseStudy> _caseStudies;

        public fswCaseStudies(fswObj Case) : 
            base(Case, "CaseStudies")
        {
            _caseStudies = new List<fswCaseStudy>();
        }

        /// <summary>
        /// Yields the studies lazily, so changing the list while iterating throws.
        /// </summary>
        public override System.Collections.IEnumerable ObjIterator()
        {
            foreach (fswCaseStudy Obj in _caseStudies)
                yield return Obj;
        }

        /// <summary>
        /// If the key is not found, the null lookup result makes List.Remove return false, and the
        /// method returns null with no view update. On success the study leaves the case, and every
        /// view is refreshed.
        /// </summary>
        public fswCaseStudy Remove(string ObjKey)
        {
            fswCaseStudy sObj = GetCaseStudy(ObjKey);

            if (_caseStudies.Remove(sObj))
            {
                GetCase().RemoveItem(sObj);
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                return sObj;
            }
            return null;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _caseStudies.GetEnumerator();
        }

        /// <summary>
        /// An empty or null Previous gives the first study. Otherwise it gives the study after the
        /// first one with that name, or null if that was the last or no name matches. With names A,
        /// B, C, "B" gives C and "C" gives null.
        /// </summary>
        public override fswObj GetNextObject(string Previous)
        {
            if (_caseStudies.Count() == 0)
                return null;
            else if ((Previous == null) || (Previous == ""))
                return _caseStudies[0];
            else
            {
                for (int i = 0; i < _caseStudies.Count(); ++i)
                {
                    if (_caseStudies[i].Name == Previous)
                    {
                        i++;

                        if (i >= _caseStudies.Count())
                            return null;
                        else
                            return _caseStudies[i];
                    }
                }

                return null;
            }
        }

        public override int Count()
        {
            return _caseStudies.Count();
        }

        /// <summary>
        /// A study whose Key already exists is ignored without error, and it is not registered with
        /// the case.
        /// </summary>
        public void Add(fswCaseStudy NewCaseStudy)
        {
            if (_caseStudies.FindAll(s => s.Key == NewCaseStudy.Key).Count() == 0)
            {
                _caseStudies.Add(NewCaseStudy);
                GetCase().AddItem(NewCaseStudy);
            }
        }

        public fswCaseStudy GetCaseStudy(string Key)
        {
            List<fswCaseStudy> TheCaseStudy = _caseStudies.FindAll(s => s.Key == Key);

            if (TheCaseStudy.Count() > 0)
                return TheCaseStudy[0];
            else
                return null;
        }

        /// <summary>
        /// Names are not forced unique, so this returns the first study with the name, or null.
        /// </summary>
        public fswCaseStudy GetCaseStudyName(string Name)
        {
            List<fswCaseStudy> TheCaseStudy = _caseStudies.FindAll(s => s.Name == Name);

            if (TheCaseStudy.Count() > 0)
                return TheCaseStudy[0];
            else
                return null;
        }

        /// <summary>
        /// Returns "CaseStudy n" for the smallest n from 1 that no study uses. With "CaseStudy 1"
        /// and "CaseStudy 3" present, it returns "CaseStudy 2".
        /// </summary>
        public string GetNewName()
        {
            int Idx = 1;
            string NewName;

            while (true)
            {
                NewName = "CaseStudy " + Idx.ToString();
                if (_caseStudies.FindAll(s => s.Name == NewName).Count == 0)
                    break;

                Idx++;
            }
            return NewName;
        }

        public int ActiveCount
        {
            get
            {
                int cnt = 0;

                foreach (fswCaseStudy Obj in _caseStudies)
                {
                    if (Obj.IsActive)
                        cnt++;
                }

                return cnt;
            }
        }

        /// <summary>
        /// Matches the exact runtime type only, so an object of a subclass does not trigger the
        /// data refresh.
        /// </summary>
        public override void RenamedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == System.Type.GetType("Flaresim.fswCaseStudy"))
                UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        /// <summary>
        /// Appends one new study per "CaseStudy" child element without clearing existing ones. Add
        /// drops any key that is already present. Flaresim exceptions pass through unchanged, and
        /// any other exception is wrapped as a file error.
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {
                var CaseStudies =
                from XStudy in El.Elements("CaseStudy")
                select XStudy;

                foreach (XElement XObj in CaseStudies)
                {
                    fswCaseStudy TheCaseStudy = new fswCaseStudy(Owner);

                    if (TheCaseStudy != null)
                    {
                        TheCaseStudy.XmlRead(XObj);
                        Add(TheCaseStudy);
                    }
                }

                // The results flag is set only after every element has been read and added.
                _resultsok = true;
            }
            catch (fsexFlaresimException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading CaseStudies", ex);
            }
        }

        /// <summary>
        /// Runs each study's fix-up in list order. Unlike XmlRead and XmlSave, it wraps every
        /// exception, Flaresim ones included, as a file error.
        /// </summary>
        public void RecallFixUp()
        {
            try
            {

                foreach (fswCaseStudy Obj in _caseStudies)
                {
                    Obj.RecallFixUp();
                }
                
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error processing CaseStudies", ex);
            }
        }

        /// <summary>
        /// Each study writes itself into El, in list order, given the folder name. Flaresim
        /// exceptions pass through, and others are wrapped as file errors.
        /// </summary>
        public void XmlSave(string FolderName, XElement El)
        {
            try
            {
                foreach (fswCaseStudy Obj in _caseStudies)
                {
                    Obj.XmlSave(El, FolderName);
                }
            }
            catch (fsexFlaresimException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving CaseStudies", ex);
            }
        }
    }
}
