using System.Windows.Forms;
using System.Collections;

namespace Flaresim
{
	/// <summary>
	/// Summary description for fswObj.
	/// All objects and collections of objects have this as a superclass.
	/// This contains all the low-level behaviour for making the UI consistent.
	/// </summary>
	public class fswObj
	{
		protected string _key;
		protected string _name;			// This is what is fed back to the user. May be changed.
		protected boolvalue _isactive;
		protected fswObj _owner;
		protected Control _fswView;		// Pointer to our view
		protected string _status;
		protected bool _resultsok;

		#region Construction and initialization

		/// <summary>
		/// Without an owner, GetCase returns null, so derived types that call it need the owning
		/// constructor.
		/// </summary>
		public fswObj()
		{
			_owner = null;
			_key = "";
			_name = "";
			_isactive = new boolvalue( this, true );
			_fswView = null;
			_resultsok = false;
		}

		public fswObj( fswObj Owner )
		{
			_owner = Owner;
			_key = "";
			_name = "";
			_isactive = new boolvalue( this, true );
			_fswView = null;
			_resultsok = false;
		}

		/// <summary>
		/// The name defaults to the key until it is set.
		/// </summary>
		public fswObj( fswObj Owner, string Key )
		{
			_owner = Owner;
			_key = Key;
			_name = Key; // Default name
			_isactive = new boolvalue( this, true );
			_fswView = null;
			_resultsok = false;
		}

		#endregion

		#region Properties

		public string Key
		{
			get { return _key; }
			set { _key = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public bool IsActive
		{
			get { return _isactive.Value; }
		}

		public boolvalue IsActiveV
		{
			get { return _isactive; }
		}

		public string Status
		{
			get { return _status; }
			set { _status = value; }
		}

		public fswObj Owner
		{
			get { return _owner; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The parameterless form never writes status messages.
		/// </summary>
		public virtual bool IsReady()
		{
			return IsReady( false);
		}

		public virtual bool IsReady( bool WriteStatus )
		{
			return true;
		}

		public virtual bool ResultsOK()
		{
			return _resultsok;
		}

		public virtual void SetResultsOK()
		{
			_resultsok = true;
		}


		/// <summary>
		/// Ignore and Activate set the specified value of the active flag, which IsActive reads
		/// back.
		/// </summary>
		public virtual void Ignore()
		{
			_isactive.SpecifiedValue = false;
		}

		public virtual void Activate()
		{
			_isactive.SpecifiedValue = true;
		}


		public virtual void SetName( string Value )
		{
			_name = Value;
		}

		public virtual void SetKey( string Value )
		{
			_key = Value;
		}

		/// <summary>
		/// Displays the data for this object
		/// Overridden by each object type
		/// </summary>
	 	public virtual Control ViewData()
		{
			return _fswView;
		}

		/// <summary>
		/// Removes this object from all context. This operation is cascaded
		/// down to all owned elements.
		/// Overridden by collection objects because they will contain objects to
		/// base operations on
		/// </summary>
		public virtual void Delete()
		{
			_owner = null;
			_fswView = null;
		}

		/// <summary>
		/// Returns the top level owner which is always the fswCase object.
		/// </summary>
		public fswCase GetCase()
		{
			fswObj aOwner = _owner;
			if( aOwner != null)
				while( aOwner.Owner != null )
					aOwner = aOwner.Owner;

			return (fswCase)aOwner;
		}

		public virtual Control GetView()
		{
			return _fswView;
		}

		/// <summary>
		/// This method decides if the object's view control needs updating if open
		/// objects will ignore this callback. Unlike conventional use this method
		/// will sometimes not perform the update so we need to move this to each
		/// subordinate object
		/// </summary>
		public virtual void UpdateView( fswObj Source, globals.fswUpdateViewEnum Scope )
		{
		}

		/// <summary>
		/// Call back to clear any analysis data from this object only
		/// </summary>
		public virtual void ClearResults( bool Local )
		{
		}

		/// <summary>
		/// Call back when a subordinate object is added to this object
		/// </summary>
		public virtual void AddedObject( fswObj TheObj )
		{
		}
		/// <summary>
		/// Call back when a subordinate object is deleted from this
		/// object
		/// </summary>
		public virtual void DeletedObject( fswObj TheObj )
		{
		}
		/// <summary>
		/// Call back when a subordinate object is renamed
		/// </summary>
		public virtual void RenamedObject( fswObj TheObj )
		{
		}
		#endregion
	}

	/// <summary>
	/// Base for collections. The default iterator returns null and the count is zero, so subclasses
	/// must override them.
	/// </summary>
	public class fswObjColln : fswObj
	{
		#region Construction and initialization
		public fswObjColln( fswObj Owner, string Key ) : base( Owner, Key )
		{
		}
		/// <summary>
		/// Copies only the owner and key, not the contained objects.
		/// </summary>
		public fswObjColln( fswObjColln Source ) : base( Source.Owner, Source.Key )
		{
		}

		#endregion

		#region Methods

		public virtual IEnumerable ObjIterator()
		{

			return null;
		}

		public virtual fswObj GetNextObject( string Previous )
		{
			return null;
		}

		public virtual int Count()
		{
			return 0;
		}

		#endregion
	}
}
