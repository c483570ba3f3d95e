/*
 * Collects a name, height, width, position and two angles for a rectangular section to be added to
 * the owning shield. It follows the same dialog pattern as fswNewPolygon: ViewData shows a modal
 * dialog, stores the OK result in OkToAdd and disposes the dialog, while UpdateView refreshes only
 * when the dialog exists, is visible, is not minimized and no calculation runs. Readiness needs a
 * name and a value in every field.
 */
using System;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim
{
	/// <summary>
	/// Represents a newly drawn rectangle to be added to the current shield.
	/// Not all fields of form are contained within this class but
	/// the class behavior is identical to that of fswNewPit.
	/// </summary>
	public class fswNewRectangle : fswObj
	{
		private viewAddRectangle _addRectView;
		private dimnumber _height;
		private dimnumber _width;
		private dimnumber _northing;
		private dimnumber _easting;
		private dimnumber _elevation;
		private dimnumber _theta1;
		private dimnumber _theta2;
		private bool _okToAdd;

		#region Construction and Initialization

		public fswNewRectangle( fswObj TheCase ) : base( TheCase )
		{
			_key = "NewRect";
			_name = "";
			var uMgr = fswFlaresim.UnitMgr;
			// Height, width and position start UNKNOWN, with sizes limited to 0.01–1000 and
			// positions to ±10000, so the rectangle is not ready until the user fills them.
			_height = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, 0.01, 1000 );
			_width = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, 0.01, 1000 );
			_northing = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -10000, 10000 );
			_easting = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -10000, 10000 );
			_elevation = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -10000, 10000 );
			_theta1 = new dimnumber( this, uMgr.PlaneAngle, 0, -2 * System.Math.PI, 2 * System.Math.PI );
			// Theta2's limits are π/2 widened by 1e-6 each way, so its default of π/2 lies
			// strictly within them.
			_theta2 = new dimnumber( this, uMgr.PlaneAngle, System.Math.PI / 2, -System.Math.PI / 2 - .000001, System.Math.PI / 2 + 0.000001 );
		}

		public override void SetName( string Value )
		{
			if( generics.ValidateUserInput( Value, "@()", 150 ) == false )
				return;

			string NewName = generics.CheckName( Value );

			// CHECK DUPLICATES
			foreach( fsw3DPolygon sect in ( (fswShield)Owner ).Sections )
			{
				// The duplicate check ignores case and throws before _name is changed; it casts
				// Owner to fswShield, so this object must be owned by a shield.
				if( sect.Name.ToLower() == NewName.ToLower() )
					throw new fsexUserInputException( Owner, $"Duplicated section name" );
			}
			_name = NewName;
			UpdateView( this, globals.fswUpdateViewEnum.uvData );
			UpdateView( this, globals.fswUpdateViewEnum.uvStatus );
		}

		public override bool IsReady()
		{
			bool retValue = true;

			// Every condition is tested without an early return; one failure is enough to return
			// false.
			if( _name == "" )
				retValue = false;
			if( _height.IsUnknown )
				retValue = false;
			if( _width.IsUnknown )
				retValue = false;

			if( _northing.IsUnknown )
				retValue = false;
			if( _easting.IsUnknown )
				retValue = false;
			if( _elevation.IsUnknown )
				retValue = false;
			if( _theta1.IsUnknown )
				retValue = false;
			if( _theta2.IsUnknown )
				retValue = false;

			return retValue;
		}

		public override Control ViewData()
		{
			if( _addRectView == null )
			{
				_addRectView = new viewAddRectangle( this );
				_fswView = _addRectView;
			}

			_addRectView.ShowDialog();
			if( _addRectView.DialogResult == DialogResult.OK )
				_okToAdd = true;
			else
				_okToAdd = false;
			// Disposing and nulling the dialog after each use means the next ViewData builds a new
			// one and this call returns null.
			_addRectView.Dispose();
			_addRectView = null;
			_fswView = null;
			return _fswView;
		}

		public override void UpdateView( fswObj Source, globals.fswUpdateViewEnum Scope )
		{
			if( _addRectView == null )
				return;
			if( GetCase().IsCalculating )
				return;
			if( _addRectView.Visible == false || _addRectView.WindowState == FormWindowState.Minimized )
				return;

			if( Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData )
				_addRectView.UpdateData();

			if( Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus )
				_addRectView.UpdateStatus();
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
		public dimnumber Height
		{
			get { return _height; }

		}

		public dimnumber Width
		{
			get { return _width; }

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

		#endregion

	}
}
