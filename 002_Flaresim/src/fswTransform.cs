namespace Flaresim
{
    using System;
    using System.Windows.Forms;

    #region Using Directives


    using Flaresim.ErrorHandling;

    #endregion

    /// <summary>
    /// Coordinate transform (shift and rotation) entered by the user through a dialog
    /// </summary>
    public class fswTransform
           : fswObj
    {
        private viewTransform _transView;

        private dimnumber _moveNorth;
        private dimnumber _moveEast;
        private dimnumber _moveElev;

        private dimnumber _northing;
        private dimnumber _easting;
        private dimnumber _elevation;

        private dimnumber _theta1;
        private dimnumber _theta2;

        private boolvalue _applyToAll;

        private bool _okToAdd;

        /// <summary>
        /// Constructor - reasonably obvious what it does
        /// </summary>
        /// <param name="TheCase">The calling case</param>
        public fswTransform(fswObj TheCase)
               : base(TheCase)
        {
            // Every new transform starts with the same placeholder key and an empty name.
            _key = "NewTrans";
            _name = "";
            unitmanagermain um = fswFlaresim.UnitMgr;

            // Shifts and reference coordinates are lengths limited to -10000 to 10000 in internal
            // units, with 0 meaning no change.
            _moveNorth = new dimnumber(this, um.Length, 0, -10000, 10000);
            _moveEast = new dimnumber(this, um.Length, 0, -10000, 10000);
            _moveElev = new dimnumber(this, um.Length, 0, -10000, 10000);

            _northing = new dimnumber(this, um.Length, 0, -10000, 10000);
            _easting = new dimnumber(this, um.Length, 0, -10000, 10000);
            _elevation = new dimnumber(this, um.Length, 0, -10000, 10000);

            // Theta1 is limited to plus or minus one full turn.
            _theta1 = new dimnumber(this, um.PlaneAngle, 0, -2.0 * System.Math.PI, 2.0 * System.Math.PI);
            // Theta2 is limited to about plus or minus a quarter turn, just over pi/2.
            _theta2 = new dimnumber(this, um.PlaneAngle, 0, -1.5707973267948965, 1.5707973267948965);

            _applyToAll = new boolvalue(this, true);
        }

        /// <summary>
        /// Test whether the calculation is OK to proceed
        /// </summary>
        /// <returns>True - calculation is ready to go. False - incomplete, calc can't proceed</returns>
        public override bool IsReady()
        {
            bool isok = true;
            // Ready only when every shift, coordinate and angle is known.
            if (_moveNorth.IsUnknown || _moveEast.IsUnknown || _moveElev.IsUnknown) isok = false;
            if (_northing.IsUnknown || _easting.IsUnknown || _elevation.IsUnknown) isok = false;
            if (_theta1.IsUnknown || _theta2.IsUnknown) isok = false;
            return isok;
        }

        /// <summary>
        /// Show the transform dialog and record whether the user accepted it
        /// </summary>
        /// <returns>Always null, the dialog is disposed once closed</returns>
        public override Control ViewData()
        {
            if (_transView == null)
            {
                _transView = new viewTransform(this);
                _fswView = _transView;
            }

            // The dialog is modal, so the code below runs only after the user has closed it.
            _transView.ShowDialog();
            // OkToAdd records whether the user confirmed the dialog. Callers read it after this
            // method returns.
            if (_transView.DialogResult == DialogResult.OK)
            {
                _okToAdd = true;
            }
            else
            {
                _okToAdd = false;
            }

            // The dialog is disposed and both references cleared. The next call builds a new one,
            // and UpdateView does nothing until then.
            _transView.Dispose();
            _transView = null;
            _fswView = null;
            return _fswView;
        }

        /// <summary>
        /// Something with the transform has changed so update the Views appropriately
        /// </summary>
        /// <param name="Scope">Range of view to update</param>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_transView == null)
            {
                return;
            }

            // The dialog is not refreshed while the case is calculating.
            if (GetCase().IsCalculating)
            {
                return;
            }

            if (!_transView.Visible || _transView.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
            {
                _transView.UpdateData();
            }

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
            {
                _transView.UpdateStatus();
            }
        }

        /// <summary>
        /// Results are no longer available, so refresh the status display
        /// </summary>
        /// <param name="Local">Not used</param>
        public override void ClearResults(bool Local)
        {
            // Local is ignored and nothing is passed on to other objects. Only the status display
            // is refreshed.
            UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        public bool OkToAdd
        {
            get
            {
                return _okToAdd;
            }
        }
        public dimnumber MoveNorth
        {
            get { return _moveNorth; }
        }

        public dimnumber MoveEast
        {
            get { return _moveEast; }
        }

        public dimnumber MoveElevation
        {
            get { return _moveElev; }
        }
        public dimnumber Northing
        {
            get { return _northing; }
        }

        public dimnumber Easting
        {
            get { return _easting; }
        }

        public dimnumber Elevation
        {
            get { return _elevation; }
        }
        public dimnumber Theta1
        {
            get { return _theta1; }
        }

        public dimnumber Theta2
        {
            get { return _theta2; }
        }

        public boolvalue ApplyToAll
        {
            get { return _applyToAll; }
        }
    }
}
