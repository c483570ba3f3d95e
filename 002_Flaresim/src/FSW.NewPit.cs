/*
 * Holds the inputs for one pit before it is added: size, position and whether it is made as a pit.
 * ViewData shows a modal dialog, records whether it closed with OK in OkToAdd and then discards
 * the dialog, so callers read OkToAdd rather than the returned control. Clearing results here only
 * refreshes the dialog's status display.
 */
using System.Data;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim
{
	/// <summary>
	/// Represents one new specified pit's data.
	/// </summary>
	public class fswNewPit : fswObj
	{
		private viewNewPit _pitView;
		private bool _pit;
		private dimnumber _length;
		private dimnumber _width;
		private dimnumber _depth;
		private dimnumber _northing;
		private dimnumber _easting;
		private dimnumber _elevation;
		private bool _okToAdd;

		#region Construction and initialization

		public fswNewPit(fswObj TheCase ) : base( TheCase )
		{
			_key = "NewTrans";
			_name = "";
			_pit = true;
			var uMgr = fswFlaresim.UnitMgr;
			// Every field starts known (10 × 10 × 5 at position 0), so IsReady is true until a
			// value is made unknown.
			_length = new dimnumber( this, uMgr.Length, 10, 0.01, 500 );
			_width = new dimnumber( this, uMgr.Length, 10, 0.01, 500 );
			_depth = new dimnumber( this, uMgr.Length, 5, 0.01, 500 );
			_northing = new dimnumber( this, uMgr.Length, 0, -10000, 10000 );
			_easting = new dimnumber( this, uMgr.Length, 0, -10000, 10000 );
			_elevation = new dimnumber( this, uMgr.Length, 0, -10000, 10000 );
		}


		public override bool IsReady()
		{
			bool retValue = true;
			// All six fields are checked without stopping early; any single unknown makes the pit
			// not ready.
			if( _length.IsUnknown )
				retValue = false;
			if( _width.IsUnknown )
				retValue = false;
			if( _depth.IsUnknown )
				retValue = false;

			if( _northing.IsUnknown )
				retValue = false;
			if( _easting.IsUnknown )
				retValue = false;
			if( _elevation.IsUnknown )
				retValue = false;

			return retValue;
		}

		public override Control ViewData()
		{
			if( _pitView == null )
			{
				_pitView = new viewNewPit( this );
				_fswView = _pitView;
			}

			// Blocks until the dialog closes; the dialog is then disposed and both view references
			// cleared, so the method returns null.
			_pitView.ShowDialog();
			if( _pitView.DialogResult == DialogResult.OK )
				_okToAdd = true;
			else
				_okToAdd = false;
			_pitView.Dispose();
			_pitView = null;
			_fswView = null;
			return _fswView;
		}

		public override void UpdateView( fswObj Source, globals.fswUpdateViewEnum Scope )
		{
			if( _pitView == null )
				return;
			if( GetCase().IsCalculating )
				return;
			// Refreshes are also skipped while the dialog is hidden or minimized.
			if( _pitView.Visible == false || _pitView.WindowState == FormWindowState.Minimized )
				return;

			if( Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData )
				_pitView.UpdateData();

			if( Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus )
				_pitView.UpdateStatus();
		}

		public override void ClearResults( bool Local )
		{
			UpdateView( this, globals.fswUpdateViewEnum.uvStatus );
		}

		#endregion

		#region Properties

		public bool OkToAdd
		{
			get { return _okToAdd; }
		}


		public dimnumber Length
		{
			get { return _length; }

		}

		public dimnumber Width
		{
			get { return _width; }

		}

		public dimnumber Depth
		{
			get { return _depth; }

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

		public bool MakePit
		{
			get { return _pit; }
			set
			{
				// ClearResults here only refreshes the status shown in the dialog.
				_pit = value;
				ClearResults( true );
			}
		}

		#endregion
	}
}
