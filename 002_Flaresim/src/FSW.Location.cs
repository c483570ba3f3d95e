/*
 * Models a point held as an offset from a reference point, in two linked forms: cartesian offsets
 * (x, y, z) and polar offsets (radius, theta1 up from the xy plane, theta2 around from x). An edit
 * to either form recomputes the other through the callbacks handed to the dimnumber fields, and an
 * UNKNOWN in any input makes the whole other form UNKNOWN. CalculateAbsCoordinates follows the
 * reference chain recursively and adds each offset onto the reference's absolute position; a point
 * with no reference sits at absolute zero. The reference is stored both as an object and as a
 * name, resolved against the case's Locations. Chain walks that check for loops stop after as many
 * steps as there are locations.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Linq;
using Flaresim.ErrorHandling;
using Flaresim.Engineering;

namespace Flaresim
{

	/// <summary>
	/// Represents one Point in threat descriptions i.e. emission position
	/// and any general locations that are referenced by other objects.
	/// </summary>
	public class fswLocation : fswObj
	{
		/// <summary>
		/// Shared by every location and only incremented, so the third point built gets the key
		/// "Point 3".
		/// </summary>
		private static int _createCount;
		private viewLocation _pointView;
		private dimnumber _absx;				// Calculated absolute position
		private dimnumber _absy;
		private dimnumber _absz;
		private dimnumber _varx;				// Value relative to reference point
		private dimnumber _vary;
		private dimnumber _varz;
		private dimnumber _radius;
		private dimnumber _theta1;		// Angle from horizontal along with vector
		private dimnumber _theta2;		// Angle from North (x) to the projection of vector onto xy plane
		/// <summary>
		/// Null only for a root point, which CalculateAbsCoordinates places at absolute zero.
		/// </summary>
		private fswLocation _referencePoint;
		/// <summary>
		/// Name of the reference as chosen in the UI and saved to file; NotifyReferencePoint turns
		/// it back into _referencePoint.
		/// </summary>
		private stringvalue _referencePointString;

		#region Construction and initialization

		// NB this form must be used so that the Owner can be assigned first,
		// otherwise the IsActive object is in a bad state.
		public fswLocation( fswObj Parent, string Key, string Name, fswLocation Reference ) : base( Parent )
		{
			_createCount++;
			_key = "Point " + _createCount;
			_name = Name;

			_referencePoint = Reference;
			var uMgr = fswFlaresim.UnitMgr;
			// Cartesian offsets start at 0 and are wired to UpdatePolarFromCartesian; the polar
			// fields below are wired the other way, to UpdateCartesianFromPolar.
			_varx = new dimnumber( this, uMgr.Length, 0, -100000, 100000, UpdatePolarFromCartesian );
			_vary = new dimnumber( this, uMgr.Length, 0, -100000, 100000, UpdatePolarFromCartesian );
			_varz = new dimnumber( this, uMgr.Length, 0, -100000, 100000, UpdatePolarFromCartesian );
			_absx = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -100000, 100000 );
			_absy = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -100000, 100000 );
			_absz = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, -100000, 100000 );
			_radius = new dimnumber( this, uMgr.Length, Constants.Defines.UNKNOWN, 0, 100000, UpdateCartesianFromPolar );
			// The upper limits sit 1e-10 above π/2 and 2π, leaving room for an end value that
			// floating-point rounding pushes just past the exact bound.
			_theta1 = new dimnumber( this, uMgr.PlaneAngle, Constants.Defines.UNKNOWN, 0, System.Math.PI / 2 + 0.0000000001, UpdateCartesianFromPolar );
			_theta2 = new dimnumber( this, uMgr.PlaneAngle, Constants.Defines.UNKNOWN, 0, 2 * System.Math.PI + 0.0000000001, UpdateCartesianFromPolar );

			// A null Reference leaves the choice string empty, which NotifyReferencePoint maps to
			// Origin.
			string P3 = Reference == null ? "" : _referencePoint.Name;
			// The choice list comes from the case's Locations, so GetCase must already resolve
			// through Parent here.
			_referencePointString = new stringvalue( this, P3, GetCase().Locations, NotifyReferencePoint );

			// With x, y and z all zero the trace gives radius 0, theta2 0 and theta1 0, so no
			// polar field is left UNKNOWN.
			UpdatePolarFromCartesian( null );
		}

		public override void SetName( string Value )
		{
			if( generics.ValidateUserInput( Value, "@()", 150 ) == false )
				return;

			base.SetName( Value );

			// Update any references to us, viewdata
			foreach( fswLocation P in GetCase().Locations )
			{
				// Every location, this one included, refreshes its reference choices so the new
				// name appears; those that reference this point also get their stored reference
				// string rewritten.
				P.ReferencePointString.SetObjectChoices();
				if( P._referencePoint == this )
					P._referencePointString.Value = Name;

				// Inform our parent object to update this reference
				P.UpdateView( this, globals.fswUpdateViewEnum.uvReferences );
			}
		}

		public override Control ViewData()
		{
			// Built once and cached in both _pointView and the base _fswView; later calls return
			// the same control.
			if( _pointView == null )
			{
				_pointView = new viewLocation( this );
				_fswView = _pointView;
			}
			return _fswView;
		}

		public override void ClearResults( bool Local )
		{
			// Optimization. If location is not yet used in a calc, no error message is stored.
			// Thus we save the error checking overhead.

			// ONLY for Locations!
			if( GetCase().InRecall )
				return;

			// Only reset the absolute coordinates when a successful calculation has filled them.
			if( _resultsok )
			{
				_absx.CalculationValue = Constants.Defines.UNKNOWN;
				_absy.CalculationValue = Constants.Defines.UNKNOWN;
				_absz.CalculationValue = Constants.Defines.UNKNOWN;
			}

			// Alert threat AND source
			if( Local == true )
				Owner.ClearResults( true );
		}

		public override void UpdateView( fswObj Source, globals.fswUpdateViewEnum Scope )
		{
			// Nothing to refresh before ViewData has built the view, and refreshes are skipped
			// while the case is calculating.
			if( _pointView == null )
				return;
			if( GetCase().IsCalculating )
				return;

			if( Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences )
				_pointView.UpdateReferences();

			if( Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData )
				_pointView.UpdateData();
		}

		// WriteStatus writes an error message if object not ready
		// default version (used by calculation engine) does not write message
		// an overridden version allows checking for individual objects
		public override bool IsReady( bool WriteStatus )
		{
			// Checks run in a fixed order and stop at the first failure, so Status and any error
			// message name one problem; a point with no reference and unknown x reports only the
			// reference.
			if( _referencePoint == null )
			{
				Status = "Unknown Reference Point";
				if( WriteStatus )
					GetCase().AddErrorMessage( new fswError( fswErrorEnum.eError, $"{Owner.Name}:Unknown Reference" ) );
				return false;
			}
			if( _varx.Value == Constants.Defines.UNKNOWN )
			{
				Status = "Northing Unknown";
				if( WriteStatus )
					GetCase().AddErrorMessage( new fswError( fswErrorEnum.eError, $"{Owner.Name}:Northing Unknown" ) );
				return false;
			}
			if( _vary.Value == Constants.Defines.UNKNOWN )
			{
				Status = "Easting Unknown";
				if( WriteStatus )
					GetCase().AddErrorMessage( new fswError( fswErrorEnum.eError, $"{Owner.Name}:Easting Unknown" ) );
				return false;
			}
			if( _varz.Value == Constants.Defines.UNKNOWN )
			{
				Status = "Elevation Unknown";
				if( WriteStatus )
					GetCase().AddErrorMessage( new fswError( fswErrorEnum.eError, $"{Owner.Name}:Elevation Unknown" ) );
				return false;
			}
			if( _radius.Value == Constants.Defines.UNKNOWN )
			{
				Status = "Radius Unknown";
				if( WriteStatus )
					GetCase().AddErrorMessage( new fswError( fswErrorEnum.eError, $"{Owner.Name}:Radius Unknown" ) );
				return false;
			}
			if( _theta1.Value == Constants.Defines.UNKNOWN )
			{
				Status = "Loc.Angle To Horizontal Unknown";
				if( WriteStatus )
					GetCase().AddErrorMessage( new fswError( fswErrorEnum.eError, $"{Owner.Name}:Loc.Angle To Horizontal Unknown" ) );
				return false;
			}
			if( _theta2.Value == Constants.Defines.UNKNOWN )
			{
				Status = "Loc.Angle From Vertical Unknown";
				if( WriteStatus )
					GetCase().AddErrorMessage( new fswError( fswErrorEnum.eError, $"{Owner.Name}:Loc.Angle From Vertical Unknown" ) );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Dependants are rebased onto Origin first, while this point can still supply their
		/// absolute positions through CalculateAbsCoordinates.
		/// </summary>
		public override void Delete()
		{
			// Reset any references to us first
			foreach( fswLocation P in GetCase().Locations )
				if( P.ReferencePoint == this )
					P.ResetRefToOrigin();
			_pointView = null;
			// Removed from Locations before base.Delete clears the owner, because GetCase needs
			// the owner chain.
			GetCase().Locations.Remove( Key, true );
			base.Delete();
		}

		#endregion

		#region Properties

		public dimnumber AbsX
		{
			get { return _absx; }
		}

		public dimnumber AbsY
		{
			get { return _absy; }
		}

		public dimnumber AbsZ
		{
			get { return _absz; }
		}

		public dimnumber X
		{
			get { return _varx; }
		}

		public dimnumber Y
		{
			get { return _vary; }
		}

		public dimnumber Z
		{
			get { return _varz; }
		}

		public dimnumber Radius
		{
			get { return _radius; }
		}

		public dimnumber Theta1
		{
			get { return _theta1; }
		}

		public dimnumber Theta2
		{
			get { return _theta2; }
		}

		/// <summary>
		/// Builds a new vector on each call; it holds UNKNOWN values unless CalculateAbsCoordinates
		/// has succeeded since the last clear.
		/// </summary>
		public fseVector AsFSEVector
		{
			get { return new fseVector( _absx.Value, _absy.Value, _absz.Value ); }
		}

		/// <summary>
		/// Returns / sets the Location that is used as the reference point for this one
		/// </summary>
		public fswLocation ReferencePoint
		{
			get { return _referencePoint; }
			// Keeps the choice string in step and clears results here and in the owner, because
			// the absolute position depends on the reference.
			set
			{
				_referencePoint = value;
				_referencePointString.Value = _referencePoint.Name;
				ClearResults( true );
			}
		}

		/// <summary>
		/// Same as ReferencePoint except that it doesn't call ClearResults().
		/// This is for use during recalling a case.
		/// </summary>
		public fswLocation RawReferencePoint
		{
			get { return _referencePoint; }
			set { _referencePoint = value; }
		}

		public stringvalue ReferencePointString
		{
			get { return _referencePointString; }
		}

		#endregion

		/// <summary>
		/// Resolves the stored name to a Location, with an empty name meaning Origin; also called
		/// from RecallFixUp.
		/// </summary>
		public void NotifyReferencePoint( stringvalue S )
		{
			if( _referencePointString.Value == "" )
				this._referencePoint = GetCase().Locations.GetPointName( "Origin" );
			else
				this._referencePoint = GetCase().Locations.GetPointName( _referencePointString.Value );
		}

		/// <summary>
		/// Reassigns the owner directly, which also changes what GetCase finds and which object
		/// ClearResults(true) alerts.
		/// </summary>
		public void ResetOwner( fswObj NewOwner )
		{
			this._owner = NewOwner;
		}
		
		/// <summary>
		/// Spherical to cartesian; e.g. radius 10, theta1 0, theta2 π/2 gives x ≈ 0, y = 10, z = 0.
		/// </summary>
		public void UpdateCartesianFromPolar( dimnumber Sender )
		{
			// Unknown
			if( _radius.Value == Constants.Defines.UNKNOWN || _theta1.Value == Constants.Defines.UNKNOWN || _theta2.Value == Constants.Defines.UNKNOWN )
			{
				_varx.CalculationValue = Constants.Defines.UNKNOWN;
				_vary.CalculationValue = Constants.Defines.UNKNOWN;
				_varz.CalculationValue = Constants.Defines.UNKNOWN;
				return;
			}

			_varx.CalculationValue = _radius.Value * System.Math.Cos( _theta1.Value ) * System.Math.Cos( _theta2.Value );
			_vary.CalculationValue = _radius.Value * System.Math.Cos( _theta1.Value ) * System.Math.Sin( _theta2.Value );
			_varz.CalculationValue = _radius.Value * System.Math.Sin( _theta1.Value );
		}

		/// <summary>
		/// Inverse of UpdateCartesianFromPolar; e.g. x=3, y=4, z=0 gives radius 5, theta2 =
		/// atan(4/3) ≈ 0.927 and theta1 0.
		/// </summary>
		public void UpdatePolarFromCartesian( dimnumber Sender )
		{
			// Unknown
			if( _varx.Value == Constants.Defines.UNKNOWN || _vary.Value == Constants.Defines.UNKNOWN || _varz.Value == Constants.Defines.UNKNOWN )
			{
				_radius.CalculationValue = Constants.Defines.UNKNOWN;
				_theta1.CalculationValue = Constants.Defines.UNKNOWN;
				_theta2.CalculationValue = Constants.Defines.UNKNOWN;
				return;
			}

			_radius.CalculationValue = System.Math.Sqrt( _varx.Value * _varx.Value + _vary.Value * _vary.Value + _varz.Value * _varz.Value );
			// atan(y/x) is undefined at x = 0, so the angle is chosen directly: y > 0 gives π/2, y
			// < 0 gives 3π/2, y = 0 gives 0.
			if( generics.IsZero( _varx.Value ) )
			{
				if( generics.IsZero( _vary.Value ) )
					_theta2.CalculationValue = 0;
				else if( _vary.Value > 0 )
					_theta2.CalculationValue = System.Math.PI / 2;
				else
					_theta2.CalculationValue = 3 * System.Math.PI / 2;
			}
			else
			{
				// For x < 0 atan lands in the opposite half-plane, so π is added; x = -1, y = 1
				// gives -π/4 + π = 3π/4.
				if( _varx.Value > 0 )
					_theta2.CalculationValue = System.Math.Atan( _vary.Value / _varx.Value );
				else
					_theta2.CalculationValue = System.Math.Atan( _vary.Value / _varx.Value ) + System.Math.PI;
			}

			// z = 0 lies in the xy plane; straight up or down (x and y both zero) is set to ±π/2
			// instead of dividing by a zero horizontal length.
			if( generics.IsZero( _varz.Value ) )
				_theta1.CalculationValue = 0;
			else if( generics.IsZero( _varx.Value ) && generics.IsZero( _vary.Value ) )
			{
				if( _varz.Value > 0 )
					_theta1.CalculationValue = System.Math.PI / 2;
				else
					_theta1.CalculationValue = -System.Math.PI / 2;
			}
			else
			{
				// Otherwise theta1 = atan(z / horizontal length); x=3, y=4, z=5 gives atan(5/5) =
				// π/4.
				double PerpXY = System.Math.Sqrt( _varx.Value * _varx.Value + _vary.Value * _vary.Value );
				_theta1.CalculationValue = System.Math.Atan( _varz.Value / PerpXY );
			}
		}

		/// <summary>
		/// Calculates absolute coordinates from any loop referenced by this or any subordinate point.
		/// With CheckCircular = false returns false only if reference coordinate is unknown.
		/// With CheckCircular = true, checks for circular reference up to list length
		/// </summary>
		/// <returns>true if absolute values available, false if ref unknown or circular</returns>
		public bool CalculateAbsCoordinates( bool CheckCircular )
		{
			// CHECK CIRCULAR REFERENCE
			if( CheckCircular )
			{
				// Walks up the chain one step per location at most; reaching this point again
				// forces Count to 0, and running out of steps counts the same way.
				fswLocation TryLoc = this;
				int Count = GetCase().Locations.Count();
				while( TryLoc.ReferencePoint != null && Count > 0 )
				{
					--Count;
					if( TryLoc.ReferencePoint == this )
						Count = 0;
					else
						TryLoc = TryLoc.ReferencePoint;
				}
				if( Count <= 0 )
				{
					_absx.CalculationValue = Constants.Defines.UNKNOWN;
					_absy.CalculationValue = Constants.Defines.UNKNOWN;
					_absz.CalculationValue = Constants.Defines.UNKNOWN;
					_resultsok = false;
					return false;
				}
			}

			if( _referencePoint != null )
			{
				// Recurses without repeating the loop check; the root ends the recursion at
				// absolute zero.
				if( _referencePoint.CalculateAbsCoordinates( false ) == false )
				{
					_absx.CalculationValue = Constants.Defines.UNKNOWN;
					_absy.CalculationValue = Constants.Defines.UNKNOWN;
					_absz.CalculationValue = Constants.Defines.UNKNOWN;
					_resultsok = false;
					return false;
				}
				// Check this point
				if( _varx.IsUnknown || _vary.IsUnknown || _varz.IsUnknown )
				{
					_absx.CalculationValue = Constants.Defines.UNKNOWN;
					_absy.CalculationValue = Constants.Defines.UNKNOWN;
					_absz.CalculationValue = Constants.Defines.UNKNOWN;
					_resultsok = false;
					return false;
				}

				// RESOLVE ROOT
				_absx.CalculationValue = _referencePoint.AbsX.Value + _varx.Value;
				_absy.CalculationValue = _referencePoint.AbsY.Value + _vary.Value;
				_absz.CalculationValue = _referencePoint.AbsZ.Value + _varz.Value;
				_resultsok = true;
				return true;
			}

			_absx.CalculationValue = 0;
			_absy.CalculationValue = 0;
			_absz.CalculationValue = 0;
			_resultsok = true;
			return true;
		}

		/// <summary>
		/// This function determines if setting the reference to be the point named
		/// NewReference would create a circular reference in the generalpoints chain.
		/// </summary>
		public bool CheckCircular( string NewReference )
		{
			bool retValue = true;

			fswLocation OriginalRef = ReferencePoint;
			fswLocation TryLoc = this;
			// TryLoc is this point, so the candidate goes in through RawReferencePoint, which
			// skips ClearResults and leaves the reference string alone; the original is put back
			// below whatever the result.
			TryLoc.RawReferencePoint = GetCase().Locations.GetPointName( NewReference );
			int Count = GetCase().Locations.Count();
			while( TryLoc.ReferencePoint != null && Count > 0 )
			{
				--Count;
				if( TryLoc.ReferencePoint == this )
					Count = 0;
				else
					TryLoc = TryLoc.ReferencePoint;
			}
			if( Count <= 0 )
				retValue = false;
			RawReferencePoint = OriginalRef;
			return retValue;
		}

		public void ClearValues()
		{
			_varx.CalculationValue = Constants.Defines.UNKNOWN;
			_vary.CalculationValue = Constants.Defines.UNKNOWN;
			_varz.CalculationValue = Constants.Defines.UNKNOWN;
			_absx.CalculationValue = Constants.Defines.UNKNOWN;
			_absy.CalculationValue = Constants.Defines.UNKNOWN;
			_absz.CalculationValue = Constants.Defines.UNKNOWN;
			_radius.CalculationValue = Constants.Defines.UNKNOWN;
			_theta1.CalculationValue = Constants.Defines.UNKNOWN;
			_theta2.CalculationValue = Constants.Defines.UNKNOWN;
			_resultsok = false;
		}

		/// <summary>
		/// The old absolute coordinates become the new offsets, or UNKNOWN when they can't be
		/// computed or the chain loops, so the point keeps its place as long as Origin sits at
		/// absolute zero.
		/// </summary>
		public void ResetRefToOrigin()
		{
			if( CalculateAbsCoordinates( true ) == false )
			{
				_varx.DefaultedValue = Constants.Defines.UNKNOWN;
				_vary.DefaultedValue = Constants.Defines.UNKNOWN;
				_varz.DefaultedValue = Constants.Defines.UNKNOWN;
			}
			else
			{
				_varx.DefaultedValue = _absx.CalculationValue;
				_vary.DefaultedValue = _absy.CalculationValue;
				_varz.DefaultedValue = _absz.CalculationValue;
			}
			// Polar form is refreshed after the offsets are written; the ReferencePoint setter
			// then clears results here and in the owner.
			UpdatePolarFromCartesian( null );
			ReferencePoint = GetCase().Locations.GetPointName( "Origin" );
			UpdateView( this, globals.fswUpdateViewEnum.uvAll );
		}

		
		/// <summary>
		/// Offsets and reference name are read with the third argument true, polar fields with
		/// false; the name is only resolved later by RecallFixUp.
		/// </summary>
		public void XmlRead( XElement El )
		{
			try
			{
				_varx.XmlRead( El, "x", true );
				_vary.XmlRead( El, "y", true );
				_varz.XmlRead( El, "z", true );
				_referencePointString.XmlRead( El, "RelPoint", true );
				_radius.XmlRead( El, "Radius", false );
				_theta1.XmlRead( El, "Theta1", false );
				_theta2.XmlRead( El, "Theta2", false );
			}
			catch( fsexFlaresimException fsEx )
			{
				throw fsEx;
			}
			catch( Exception Ex )
			{
				throw new fsexFileException( $"Unknown error reading Location", Ex );
			}
		}

		/// <summary>
		/// Looks the name up in the case's Locations, so it has to run after all points are read; a
		/// name that resolves to nothing throws a file error.
		/// </summary>
		public void RecallFixUp()
		{
			_referencePointString.SetObjectChoices();
			NotifyReferencePoint( _referencePointString );
			if( _referencePoint == null )
				throw new fsexFileException( $"Location fixup error in {_name} referencing {_referencePointString}" );
		}

		public void XmlSave( XElement caseEl )
		{
			try
			{
				// The element joins caseEl only after every field has saved, so a failure adds no
				// partial Point.
				XElement El = new XElement( "Point",
					new XAttribute( "Name", _name ) );
				_varx.XmlSave( El, "x" );
				_vary.XmlSave( El, "y" );
				_varz.XmlSave( El, "z" );
				_referencePointString.XmlSave( El, "RelPoint" );
				_radius.XmlSave( El, "Radius" );
				_theta1.XmlSave( El, "Theta1" );
				_theta2.XmlSave( El, "Theta2" );
				caseEl.Add( El );
			}
			catch( fsexFlaresimException fsEx )
			{
				throw fsEx;
			}
			catch( Exception Ex )
			{
				throw new fsexFileException( $"Unknown error saving Location", Ex );
			}
		}

	}
}
