/*
 * Base class for case study variables. It wraps a model variable together with its owner, a user
 * description and a selection flag, and supplies descriptive text and unit labels for display. The
 * per-case virtual methods do nothing here, GetCaseValue returns an empty string and IsCollection
 * returns false. Derived kinds override only what they support: inputs set case or model values
 * and restore them in Finalise, while results extract values.
 */
namespace Flaresim
{
	public class csVar
	{
        protected csVarWrapper _wrapper;
        protected fswObj _owner;
        protected bool _selected;
        protected string _userDesc;

        public csVar(fswObj Owner, csVarWrapper TheVar)
        {
            _wrapper = TheVar;
            _owner = Owner;
            _userDesc = "";
        }

        public fswObj Owner { get { return _owner;}}
        public virtual string VarType { get { return "";} }
        public csVarWrapper Wrapper { get { return _wrapper;} }
        public string ObjectType { get { return _wrapper.OwnerType;} }
        public string ObjectName { get { return _wrapper.OwnerName;} }
        public string VariableDescription { get { return _wrapper.Description;} }
        /// <summary>
        /// Joins owner name and variable description with " : ".
        /// </summary>
        public string FullDescription { get { return _wrapper.OwnerName + " : " + _wrapper.Description;} }
        public string UserDescription { get {return _userDesc;} set {_userDesc = value;}}
        /// <summary>
        /// Only a dimensioned number has a unit symbol; every other type gives an empty string.
        /// </summary>
        public string VariableUnit 
        { 
            get 
            { 
                if(_wrapper.VarType == csVarTypeEnum.csvtDNum)
                    return ((dimnumber)_wrapper.TheVar).InterfaceUnitSymbol;
                else
                    return "";
            }
        }

        public string VariableUnitType 
        { 
            get 
            { 
                // A dimensioned number reports its quantity key, an integer reports "unitless",
                // and any other type reports an empty string.
                if(_wrapper.VarType == csVarTypeEnum.csvtDNum)
                    return ((dimnumber)_wrapper.TheVar).Quantity.Key;
                else if(_wrapper.VarType == csVarTypeEnum.csvtINum)
                    return "unitless";
                else
                    return "";
            }
        }
        
        /// <summary>
        /// For a dimensioned number, gives "menu name - unit symbol". The small_length quantity is
        /// labelled "Length" instead of its menu name, and unitless quantities give an empty
        /// string. Non-dimensioned types give an empty string as well.
        /// </summary>
        public string VariableUnitLabel
        { 
            get 
            { 
                if(_wrapper.VarType == csVarTypeEnum.csvtDNum)
                {
                    quantity q = ((dimnumber)_wrapper.TheVar).Quantity;
                    string s1 = q.Key;
                    if(s1 == "unitless")
                        return "";
                    else if(s1 == "small_length")
                        return "Length - " + q.InterfaceUnit.Symbol;                        
                    else
                        return q.MenuName + " - " + q.InterfaceUnit.Symbol;                        
                }
                else if(_wrapper.VarType == csVarTypeEnum.csvtINum)
                    return "";
                else
                    return "";
            }
        }
        public bool Selected{get {return _selected;}set{_selected = value;}}

        public virtual void SetCaseValue(int Idx){}
        public virtual void SetModelValue(int Idx) { }
        public virtual void ExtractResult(int Idx){ }
        public virtual string GetCaseValue(int Idx) { return ""; }
        public virtual bool IsCollection { get { return false; } }
        public virtual void Finalise() { }
    }
}
