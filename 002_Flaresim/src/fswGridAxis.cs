/*
 * Describes one axis of a grid as a title, a minimum and maximum length, and a point count. By
 * default the minimum is -100 and the maximum is 100, both bounded to -10000..10000, and the count
 * is 41, bounded to 0..1001. The three constructors differ only in what they pass to these
 * numbers: nothing, update callbacks, or a clear-results flag. Range and IsReady both depend on
 * whether the minimum and maximum are known.
 */
using System;

using g = Flaresim.globals;

namespace Flaresim
{
    ///<summary>Grid Axis object - controls the grids that are used on Z surfaces</summary>
    public class fswGridAxis{

        private fswObj _owner;
        private string _title;
        private dimnumber _min;
        private dimnumber _max;
        private intnumber _npts;

        public fswGridAxis(fswObj Owner)
        {
            _owner = Owner;
            _min = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, (double)-100, (double)-10000, (double)10000);
            _max = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, (double)100, (double)-10000, (double)10000);
            _npts = new intnumber(_owner, (int)41, (int)0, (int)1001);
        }

        public fswGridAxis(fswObj Owner, dimnumber.notifyUpdate Proc, intnumber.notifyUpdate ProcI)
        {
            _owner = Owner; 
            // One callback, Proc, is shared by the minimum and the maximum. ProcI is used only for
            // the point count.
            _min = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, (double)-100, (double)-10000, (double)10000, Proc);
            _max = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, (double)100, (double)-10000, (double)10000, Proc);
            _npts = new intnumber(_owner, (int)41, (int)0, (int)1001, ProcI);
        }

        public fswGridAxis(fswObj Owner,bool ClearResults)
        {
            _owner = Owner;
            // The null callbacks are cast so that the overload taking a ClearResults flag is
            // chosen.
            _min = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, (double)-100, (double)-10000, (double)10000, (dimnumber.notifyUpdate)null, ClearResults);
            _max = new dimnumber(_owner, fswFlaresim.UnitMgr.Length, (double)100, (double)-10000, (double)10000, (dimnumber.notifyUpdate)null, ClearResults);
            _npts = new intnumber(_owner, (int)41, (int)0, (int)1001, (intnumber.notifyUpdate)null, ClearResults);
        }

        /// <summary>
        /// Values are assigned into the existing number objects instead of replacing them, so
        /// callbacks and flags set at construction stay attached.
        /// </summary>
        public void Copy(fswGridAxis Source)
        {
            this.Title = Source.Title;
            this.MinValue.Value = Source.MinValue.Value;
            this.MaxValue.Value = Source.MaxValue.Value;
            this.NumPoints.Value = Source.NumPoints.Value;
        }


        public string Title
        {
            set { _title = value; }
            get { return (_title); }
        }
        public dimnumber MinValue
        {
            get { return (_min); }
        }
        public dimnumber MaxValue
        {
            get { return (_max); }
        }
        public intnumber NumPoints
        {
            get { return (_npts); }
        }
        /// <summary>
        /// Subtracts calculation values. For example, a minimum of -100 and a maximum of 100 give
        /// 200 when those are the calculation values. If either end is unknown, the result is
        /// UNKNOWN.
        /// </summary>
        public double Range
        {
            get 
            { 
                if((!_max.IsUnknown)&&(!_min.IsUnknown))
                    return(_max.CalculationValue-_min.CalculationValue);
                return(Constants.Defines.UNKNOWN);
            }
        }
        /// <summary>
        /// Only the minimum and maximum are checked. The point count does not affect readiness.
        /// </summary>
        public bool IsReady
        {
            get 
            {
                if (_min.IsUnknown || _max.IsUnknown)
                    return false;
                return true;

            }
        }

    }
}
