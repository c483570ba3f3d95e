/*
 * Collects one numeric model result per case. ExtractResult copies the live variable's value, in
 * calculation units, into the slot for the case just run. GetCaseValue returns that value in
 * interface units. Initialise sizes the array to the case count beforehand.
 */
namespace Flaresim
{
	public class csResultVariable : csVar
	{
		private dnumResultArray _results;

        public csResultVariable(fswObj Owner, csVarWrapper TheVar)
            : base(Owner, TheVar)
		{
            dimnumber d = (dimnumber)_wrapper.TheVar;
            // Uses the wrapped variable's quantity, so stored values can be converted to its
            // interface unit.
            _results = new dnumResultArray(Owner, d.Quantity, 1);
		}

        /// <summary>
        /// Keeps the selection and the description, but starts with a new, empty results array.
        /// </summary>
        public csResultVariable(csResultVariable Source)
            : base(Source.Owner, Source.Wrapper)
		{
            _selected = Source.Selected;
            UserDescription = Source.UserDescription;
			dimnumber d = (dimnumber)_wrapper.TheVar;
            _results = new dnumResultArray(Owner, d.Quantity, 1);
        }
        
        public dnumResultArray Results { get { return _results;}}
        public override string VarType { get { return "Result"; } }

        public override void ExtractResult(int Idx)
        {
            // An index outside the array is ignored.
            if(Idx >= 0 && Idx < _results.Dimension1)
            {
                _results.SetToCalculationUnit();
                _results[Idx] = ((dimnumber)_wrapper.TheVar).Value;
            }
        }

        public override string GetCaseValue(int Idx)
        {
           if (Idx >= 0 && Idx < _results.Dimension1)
            {
                _results.SetInterfaceUnit();
                return generics.ExtendedFormatDbl(_results[Idx],"sigfig");
            }
            else
            { return "";}
        }

        public void ClearResults()
        {
            _results.ClearResults();
        }
        //public methods
        
        public void Initialise(int Count)
        {
            _results.ReDim(Count);
        }
    }
}
