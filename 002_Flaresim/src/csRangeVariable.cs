/*
 * Sweeps one numeric model variable over an evenly spaced range for a case study. The user edits
 * the minimum, maximum, step and point count. Notify callbacks keep step and point count
 * consistent with each other once both bounds are known, and then refresh the owner's views.
 * Initialise saves the model's value and fills Cases with the sweep values, laid out to interleave
 * with another swept variable. SetCaseValue or SetModelValue then pushes one entry into the live
 * variable, and Finalise restores the saved value.
 */
using System;

using Flaresim.ErrorHandling;

namespace Flaresim
{
 // note that we use -32767 rather than -32768 for an unset input value to stop it blowing up when negated

	public class csRangeVariable : csVar
	{
        /// <summary>
        /// Snapshot of the live variable, refreshed by Initialise and restored by Finalise.
        /// </summary>
        private fswVar _baseValue;
		/// <summary>
		/// The bounds and the step are duplicates of the wrapped variable, so they share its
		/// quantity and units; they start as UNKNOWN.
		/// </summary>
		private dimnumber _min;
		private dimnumber _max;
		private intnumber _npts;
        private dimnumber _step;
        private boolvalue _active;

        /// <summary>
        /// Holds one sweep value per case, in calculation units; Initialise sizes it.
        /// </summary>
        private dnumResultArray _cases;

        public csRangeVariable(fswObj Owner, csVarWrapper TheVar)
            : base(Owner, TheVar)
        {
            _baseValue = TheVar.TheVar.DuplicateForCaseStudy();

            _min = (dimnumber)_wrapper.TheVar.DuplicateForCaseStudy();
            _min.Value = Constants.Defines.UNKNOWN;
            // Editing either bound runs NotifyMinMax, which re-derives the step or the point
            // count.
            _min.NotifyMethod = new dimnumber.notifyUpdate(NotifyMinMax);

            _max = (dimnumber)_wrapper.TheVar.DuplicateForCaseStudy();
            _max.Value = Constants.Defines.UNKNOWN;
            _max.NotifyMethod = new dimnumber.notifyUpdate(NotifyMinMax);

            _npts = new intnumber(Owner, 11, 2, 1001, new intnumber.notifyUpdate(NotifyNumPoints));
            _step = (dimnumber)_wrapper.TheVar.DuplicateForCaseStudy();
            _step.Value = Constants.Defines.UNKNOWN;
            _step.NotifyMethod = new dimnumber.notifyUpdate(NotifyStep);
            _active = new boolvalue(Owner, true, new boolvalue.notifyUpdate(NotifyActive));

            // The array's unit follows the variable: its own quantity for a dimensioned number,
            // unitless for an integer.
            if (TheVar.VarType == csVarTypeEnum.csvtDNum)
            {
                dimnumber d = (dimnumber)TheVar.TheVar;
                _cases = new dnumResultArray(Owner, d.Quantity, 1);
            }
            else if (TheVar.VarType == csVarTypeEnum.csvtINum)
            {
                _cases = new dnumResultArray(Owner, fswFlaresim.UnitMgr.UnitLess, 1);
            }
        }

        /// <summary>
        /// Bounds, step and active flag are copied from Source, and the notify callbacks of the
        /// bounds and step are attached again. The point count is built new and then takes Source's
        /// value and status. Cases starts empty and is not copied.
        /// </summary>
        public csRangeVariable(csRangeVariable Source): base(Source.Owner, Source.Wrapper)
        {
            _selected = Source.Selected;
            UserDescription = Source.UserDescription;
            _baseValue = _wrapper.TheVar.DuplicateForCaseStudy();
            _min = new dimnumber(Source.Min);
            _max = new dimnumber(Source.Max);
            _npts = new intnumber(Owner, 11, 2, 1001, new intnumber.notifyUpdate(NotifyNumPoints));
            _npts.CopyValueAndStatus(Source.NumberOfPoints);
            _step = new dimnumber(Source._step);
            _active = new boolvalue(Source._active);

            _min.NotifyMethod = new dimnumber.notifyUpdate(NotifyMinMax);
            _max.NotifyMethod = new dimnumber.notifyUpdate(NotifyMinMax);
            _step.NotifyMethod = new dimnumber.notifyUpdate(NotifyStep);

            if (_wrapper.VarType == csVarTypeEnum.csvtDNum)
            {
                dimnumber d = (dimnumber)_wrapper.TheVar;
                _cases = new dnumResultArray(Owner, d.Quantity, 1);
            }
            else if (_wrapper.VarType == csVarTypeEnum.csvtINum)
            {
                _cases = new dnumResultArray(Owner, fswFlaresim.UnitMgr.UnitLess, 1);
            }
        }

        //properties
        public dimnumber Min { get { return _min;}}
		public dimnumber Max {get { return _max;}}
		public intnumber NumberOfPoints { get { return _npts;}}
        public dnumResultArray Cases { get { return _cases; } }
        public dimnumber Step { get { return _step; } }
        public boolvalue Active { get { return _active; } }
        public override string VarType { get { return "Range Input"; } }

        //interfaces

        public override void SetCaseValue(int Idx)
        {
            if(Idx >= 0 && Idx < _cases.Dimension1)
            {
                // Values are read in calculation units before being handed to the live variable.
                _cases.SetToCalculationUnit();
                double r = _cases[Idx];
                //user output is in calculation units, but must convert values to backing number units and back
                //make changes that whatever base number is, the back/forth gymnastics is done
                ((dimnumber)_wrapper.TheVar).SetCaseStudyValue(r);
            }
        }
        public override void SetModelValue(int Idx)
        {
            if (Idx >= 0 && Idx < _cases.Dimension1)
            {
                _cases.SetToCalculationUnit();
                double r = _cases[Idx];
                //user output is in calculation units, but must convert values to backing number units and back
                //make changes that whatever base number is, the back/forth gymnastics is done
                ((dimnumber)_wrapper.TheVar).SetModelValue(r);
            }
        }
        public override string GetCaseValue(int Idx)
        {
            if (Idx >= 0 && Idx < _cases.Dimension1)
            {
                // Shown in the interface unit, formatted to significant figures.
                _cases.SetInterfaceUnit();
                return generics.ExtendedFormatDbl(_cases[Idx],"sigfig");
            }
            else
            { return "";}
        }

        public override void Finalise()
        {
            _wrapper.TheVar.SetCaseStudyValue(_baseValue);
            _wrapper.TheVar.Status = _baseValue.Status;
        }

        public void ClearResults()
        {
            _cases.ClearResults();
        }
        //public methods
        public bool IsReady()
        {
            // Ready once both bounds are set and the point count is positive; the step is not
            // checked because it can be derived.
            bool b = true;
            if (_min.Value == Constants.Defines.UNKNOWN)
                b = false;
            if(_max.Value == Constants.Defines.UNKNOWN)
                b = false;
            if (_npts.Value <= 0)
                b = false;
            return b;
        }
        /// <summary>
        /// If either bound is unknown, the step is cleared. Otherwise a step the user typed takes
        /// priority: with min 0, max 10 and step 2.5 there are 4 intervals, so 5 points; a step of
        /// 3 gives 3.33 intervals and is rejected. If the step is calculated or unknown, a user-set
        /// point count drives the step instead: 11 points over 0 to 10 gives a step of 1.
        /// </summary>
        public void NotifyMinMax(dimnumber Sender) 
        {
            if(_min.Value == Constants.Defines.UNKNOWN || _max.Value == Constants.Defines.UNKNOWN)
            {
                _step.Value = Constants.Defines.UNKNOWN;
                return;
            }
            // The dnsCalculated status separates a step derived here from one the user entered.
            if(_step.Status != globals.StatusEnum.dnsCalculated && _step.Value != Constants.Defines.UNKNOWN)
            {
                double npts = ( _max.Value  - _min.Value ) / _step.Value;
                // Allows 0.001 of an interval of rounding error before the step is called
                // non-integer.
                if(System.Math.Abs(npts - System.Math.Round(npts)) > 0.001)
                {
                    _step.Value = Constants.Defines.UNKNOWN;
                    // The step is cleared before throwing, so the rejected value does not remain.
                    throw new fsexUserInputException(_owner, "Specified step size gives a non-integer number of points");
                }
                else
                    //does not trigger the change in step
                    _npts.CalculationValue= (int) System.Math.Round(npts) + 1;                        
            }
            else if (_npts.Status != globals.StatusEnum.dnsCalculated && _npts.Value != Constants.Defines.IUNKNOWN)
                //does not trigger the change in step
                _step.CalculationValue = (_max.Value - _min.Value) / (_npts.Value - 1);
            _owner.UpdateView(_owner, globals.fswUpdateViewEnum.uvData);
            _owner.GetCase().UpdateView(_owner, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Turns a new step into a point count. For example, 0 to 100 with step 20 gives 5
        /// intervals, so 6 points. Without both bounds, the point count is set to IUNKNOWN.
        /// </summary>
        public void NotifyStep(dimnumber Sender)
        {
            if(_min.Value == Constants.Defines.UNKNOWN || _max.Value == Constants.Defines.UNKNOWN)
            {
                //cannot do anything here without the boundary conditions
                _npts.CalculationValue = Constants.Defines.IUNKNOWN;
                return;
            }
            if (_step.Value != Constants.Defines.UNKNOWN)
            {
                double npts = (_max.Value - _min.Value) / _step.Value;
                if (System.Math.Abs(npts - System.Math.Round(npts)) > 0.001)
                {
                    _step.Value = Constants.Defines.UNKNOWN;
                    throw new fsexUserInputException(_owner, "Specified step size gives a non-integer number of steps");
                }
                else
                    //need to use calculation value here so as not to trigger recalc in step variable
                    _npts.CalculationValue = (int)System.Math.Round(npts) + 1;
            }
            // Unlike the other callbacks, this one refreshes the whole view rather than only its
            // data.
            _owner.UpdateView(_owner, globals.fswUpdateViewEnum.uvAll);
            _owner.GetCase().UpdateView(_owner, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Derives the step as (max - min) / (points - 1); for example, 0 to 10 with 5 points gives
        /// 2.5. Without both bounds, the step is cleared.
        /// </summary>
        public void NotifyNumPoints(intnumber Sender)
        {
            if(_min.Value == Constants.Defines.UNKNOWN || _max.Value == Constants.Defines.UNKNOWN)
            {
                //cannot do anything here without the boundary conditions
                _step.CalculationValue = Constants.Defines.UNKNOWN;
                return;
            }
            if (_npts.Value != Constants.Defines.IUNKNOWN)
                _step.CalculationValue = ( _max.Value  - _min.Value ) / (_npts.Value - 1);
            else
                _step.CalculationValue = Constants.Defines.UNKNOWN;
            _owner.UpdateView(_owner, globals.fswUpdateViewEnum.uvData);
            _owner.GetCase().UpdateView(_owner, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Counts active range variables on the owning case study and switches the sender back to
        /// false when there are more than two. Because of the cast, the owner must be an
        /// fswCaseStudy.
        /// </summary>
        public void NotifyActive(boolvalue Sender)
        {
            if (((fswCaseStudy)_owner).NumRangeVars > 2)
            {
                new fsexFlaresimException("Cannot activate more than 2 Incremental variables");
                Sender.Value = false;
            }
            _owner.UpdateView(_owner, globals.fswUpdateViewEnum.uvData);
            _owner.GetCase().UpdateView(_owner, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// With OtherCount &gt; 0, each point is held for OtherCount consecutive cases, so this
        /// variable changes slowest: 3 points with OtherCount 2 give p0,p0,p1,p1,p2,p2, which needs
        /// CaseCount of at least 6. Otherwise the whole sweep repeats: CaseCount 6 with 3 points
        /// gives p0,p1,p2,p0,p1,p2.
        /// </summary>
        public void Initialise(int CaseCount, int OtherCount)
        {
            // The live value is saved before any case overwrites it.
            _baseValue.CopyValueAndStatus(_wrapper.TheVar);
            _cases.ReDim(CaseCount);
            // The step is recomputed from the bounds in calculation units and the point count, not
            // taken from _step, so Cases stays in calculation units; for example, 0 to 10 with 5
            // points gives 2.5.
            double step = (_max.CalculationValue - _min.CalculationValue) / (_npts.Value - 1);
            if (OtherCount > 0)
            {
                for (int i = 0; i < _npts.Value; i++)
                    for (int j = 0; j < OtherCount; j++)
                    {
                        int id = i * OtherCount + j;
                        this._cases[id] = _min.CalculationValue + step * i;
                    }
            }
            else
            {
                // Integer division. Cases beyond repeatCount * NumberOfPoints are left unfilled, so
                // CaseCount should be a multiple of the point count.
                int repeatCount = CaseCount / _npts.Value;
                for (int i = 0; i < repeatCount; i++)
                    for (int j = 0; j < _npts.Value; j++)
                    {
                        int id = i * _npts.Value + j;
                        this._cases[id] = _min.CalculationValue + step * j;
                    }
            }
        }
    }
}
