/*
 * Collects a name, vertex count, radius, centre position and two angles for a polygon section to
 * be added to the shield that owns this object. The dialog flow matches fswNewPit: ViewData runs
 * the modal dialog and leaves the outcome in OkToAdd, and UpdateView refreshes only a visible,
 * non-minimized dialog. SetName rejects a name already used by any of the owner's sections.
 */
using System;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim
{
	/// <summary>
	/// Represents a newly drawn polygon to be added to the current shield.
	/// Not all fields of form are contained within this class but
	/// the class behavior is identical to that of fswNewPit.
	/// </summary>
	public class fswNewPolygon : fswObj
	{
		private viewAddPolygon _addPolyView;
		private intnumber _numVertices;
		private dimnumber _radius;
		private dimnumber _northing;
		private dimnumber _easting;
		private dimnumber _elevation;
		private dimnumber _theta1;
		private dimnumber _theta2;
		private bool _okToAdd;

		#region Construction and Initialization

		public fswNewPolygon( fswObj TheCase ) : base( TheCase )
		{
			_key = "NewPoly";
			_name = "";
			var uMgr = fswFlaresim.UnitMgr;
			// Vertex count defaults to 12 within 3 to 200; radius and position start UNKNOWN, so
			// the object is not ready until they are entered.
			_numVertices = new intnumber( this, 12, 3, 200 );
			_radius = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, 0.01, 1000 );
			_northing = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -10000, 10000 );
			_easting = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -10000, 10000 );
			_elevation = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -10000, 10000 );
			// Theta1 defaults to 0 within ±2π; theta2 defaults to π/2 within ±π/2, widened by 1e-6
			// on both sides so the default, an end value, sits inside the limits.
			_theta1 = new dimnumber( this, uMgr.PlaneAngle, 0, -2 * System.Math.PI, 2 * System.Math.PI );
			_theta2 = new dimnumber( this, uMgr.PlaneAngle, System.Math.PI / 2, -System.Math.PI / 2 - 0.000001, System.Math.PI / 2 + 0.000001 );
		}

		public override void SetName( string Value )
		{
			if( generics.ValidateUserInput( Value, "@()", 150 ) == false )
				return;

			// The duplicate test below compares against this adjusted name, not the raw input.
			string NewName = generics.CheckName( Value );

			// CHECK DUPLICATES
			foreach( fsw3DPolygon sect in ( (fswShield)Owner ).Sections )
			{
				// Case-insensitive, so "Wall" clashes with "wall"; the throw leaves _name
				// unchanged, and Owner must be a fswShield or the cast fails.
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

			// An empty name also counts as not ready, unlike fswNewPit; every field is checked
			// without stopping early.
			if( _name == "" )
				retValue = false;
			if( _numVertices.IsUnknown )
				retValue = false;

			if( _radius.IsUnknown )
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
			if( _addPolyView == null )
			{
				_addPolyView = new viewAddPolygon( this );
				_fswView = _addPolyView;
			}

			_addPolyView.ShowDialog();
			if( _addPolyView.DialogResult == DialogResult.OK )
				_okToAdd = true;
			else
				_okToAdd = false;
			// The dialog is disposed after each showing, so a later ViewData call builds a fresh
			// one.
			_addPolyView.Dispose();
			_addPolyView = null;
			_fswView = null;
			return _fswView;
		}

		public override void UpdateView( fswObj Source, globals.fswUpdateViewEnum Scope )
		{
			if( _addPolyView == null )
				return;
			if( GetCase().IsCalculating )
				return;
			if( _addPolyView.Visible == false || _addPolyView.WindowState == FormWindowState.Minimized )
				return;

			if( Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData )
				_addPolyView.UpdateData();

			if( Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus )
				_addPolyView.UpdateStatus();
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

		public intnumber NumVertices
		{
			get { return _numVertices; }

		}

		public dimnumber Radius
		{
			get { return _radius; }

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
