/*
 * Holds an explicit list of values for one model variable, one value per case in a case study,
 * along with a saved copy of the model's own value. Each case value is a duplicate of the model
 * variable, so it keeps the variable's type and units. SetCaseValue or SetModelValue pushes the
 * chosen case's value into the live variable, and Finalise writes the saved copy back when the
 * study is done. Initialise refreshes the saved copy, so it should be called before any case value
 * is applied.
 */
using System;
using System.Collections.Generic;

namespace Flaresim
{
	public class csDiscreteVariable : csVar
	{
        /// <summary>
        /// Snapshot of the live variable, taken at construction and refreshed by Initialise;
        /// Finalise restores it.
        /// </summary>
        private fswVar _baseValue;
		/// <summary>
		/// Case values in case order; the index passed to the Set and Get methods addresses this
		/// list.
		/// </summary>
		private List<fswVar> _values;

        //constructors

        public csDiscreteVariable(fswObj Owner, csVarWrapper TheVar)
            : base(Owner, TheVar)
        {
            _values = new List<fswVar>();
            _baseValue = TheVar.TheVar.DuplicateForCaseStudy();
            // Starts with one case that holds the model variable's current value.
            this.AddCase();
        }
        public csDiscreteVariable(fswObj Owner, csVarWrapper TheVar, bool AutoAddCase)
            : base(Owner, TheVar)
        {
            _values = new List<fswVar>();
            _baseValue = TheVar.TheVar.DuplicateForCaseStudy();
            if (AutoAddCase)
                this.AddCase();
        }

        /// <summary>
        /// The case values are duplicated so the copy can be edited on its own, but the base value
        /// is taken afresh from the wrapped variable rather than from Source.
        /// </summary>
        public csDiscreteVariable(csDiscreteVariable Source): base(Source.Owner, Source.Wrapper)
        {
            _values = new List<fswVar>();
            foreach (fswVar v in Source.Values)
                _values.Add(v.DuplicateForCaseStudy());
            _selected = Source.Selected;
            UserDescription = Source.UserDescription;
            _baseValue = _wrapper.TheVar.DuplicateForCaseStudy();
        }

        //properties
        public List<fswVar> Values { get { return _values;}}
        public override string VarType { get { return "Discrete Input";} }

        public override void SetCaseValue(int Idx)
        {
            // An index outside the list is ignored, and the live variable is left unchanged.
            if(Idx >= 0 && Idx < _values.Count) 
                //user output is in calculation units, but must convert values to backing number units and back
                //make changes that whatever base number is, the back/forth gymnastics is done
                _wrapper.TheVar.SetCaseStudyValue(_values[Idx]);
        }

        public override void SetModelValue(int Idx)
        {
            if(Idx >= 0 && Idx < _values.Count) 
                //user output is in calculation units, but must convert values to backing number units and back
                //make changes that whatever base number is, the back/forth gymnastics is done
                _wrapper.TheVar.SetModelValue(_values[Idx]);
        }

        public override string GetCaseValue(int Idx)
        {
            // An index outside the list yields an empty string, the same value IsReady treats as
            // an unset case.
            if(Idx >= 0 && Idx < _values.Count) 
                return _values[Idx].GetCaseStudyValue;
            else
                return "";
        }

        public override void Finalise()
        {
            _wrapper.TheVar.SetCaseStudyValue(_baseValue);
            _wrapper.TheVar.Status = _baseValue.Status;
        }

        public override bool IsCollection
        {
            get { return _wrapper.VarType == csVarTypeEnum.csvtStrVal && ((stringvalue)_wrapper.TheVar).IsCollection; }
        }

        //public methods
        public void AddCase()
        {
            // A new case copies the current last case, so an added case repeats the most recent
            // value; the very first case copies the live model value.
            if(_values.Count == 0)
                _values.Add(_wrapper.TheVar.DuplicateForCaseStudy());
            else
                _values.Add(_values[_values.Count - 1].DuplicateForCaseStudy());
        }

        public void RemoveCase(int CaseId)
        {
            // Every later case shifts down by one, so their indices change.
            _values.RemoveAt(CaseId);
        }

        public bool IsReady(int CaseCount)
        {
            // Ready only with exactly one value per case and no empty value; for example,
            // CaseCount 3 with 2 values returns false.
            if(CaseCount != _values.Count)
                return false;
            foreach (fswVar v in _values)
                if (v.GetCaseStudyValue == "")
                    return false;
            return true;
        }

        public void Initialise()
        {
            _baseValue.CopyValueAndStatus(_wrapper.TheVar);
        }

        /// <summary>
        /// Works only for string-valued cases, since the casts need stringvalue. It rebuilds the
        /// choice list of the saved copy and of each case.
        /// </summary>
        public void ReSyncCollection()
        {
            stringvalue va;

            va = (stringvalue) _baseValue;
            va.SetObjectChoices();
            
			for (int i = 0; i < _values.Count; i++)
            {
                va = (stringvalue) _values[i];
                // The selected index is read before the choices are rebuilt and written back
                // afterwards, so each case keeps its selection by position.
                int iCh = va.ChoiceAsInt;
                va.SetObjectChoices();
                va.ChoiceAsInt = iCh;
            }
        }

    }
}
