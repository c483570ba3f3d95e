/*
 * Represents one free-text note attached to a case, with author, revision, description and created
 * and modified times, plus a lazily created view. Keys come from a process-wide counter, while
 * names come from the case's Notes collection so that gaps are reused. Setters on the text
 * properties mark the case dirty. XmlRead and XmlSave round-trip a note as a <Note> element, and
 * they write and read dates in the culture recorded in the element's Culture attribute.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Linq;
using C1.C1Zip;
using Flaresim.ErrorHandling;

namespace Flaresim
{
	public class fswNote : fswObj
	{
        private viewNote _noteView;

        /// <summary>
        /// Shared by all notes and incremented on every construction, including notes built while
        /// loading a file, so keys keep rising and are never reused.
        /// </summary>
        static int _createCount = 0;

        DateTime _createdTime;
        DateTime _modifiedTime;
        string _author;
        string _revision;
        string _desc;
		
		/// <summary>
		/// Casts TheCase to fswCase, so any other owner type throws. The case's Notes collection
		/// must already exist because the constructor asks it for a free name.
		/// </summary>
		public fswNote(fswObj TheCase) : base(TheCase)
		{
            _createCount++;
            _key = "Note " + _createCount.ToString();
            _name = ((fswCase)TheCase).Notes.GetNewName();
            _author = "";
            _revision = "";
            _desc = "";
            _createdTime = DateTime.Now;
            _modifiedTime = DateTime.Now;
		}

        /// <summary>
        /// Copies only the text fields. The name and key stay as they are, and both timestamps
        /// restart at the current time.
        /// </summary>
        public void Copy(fswNote Source)
        {
            _author = Source._author;
            _revision = Source._revision;
            _desc = Source._desc;
            _createdTime = DateTime.Now;
            _modifiedTime = DateTime.Now;
        }

        public override Control ViewData()
        {
            if (_noteView == null)
            {
                _noteView = new viewNote(this);
                _fswView = _noteView;
            }
            else if (!_noteView.Visible || _noteView.WindowState == FormWindowState.Minimized)
            {
                _noteView.UpdateData();
                _noteView.UpdateResults();
            }
            _noteView.Show();
            return _fswView;
        }

        /// <summary>
        /// Input that fails validation is dropped silently. The cleaned name is compared
        /// case-insensitively with every note in the owner's collection, including this one, so a
        /// name that differs from any existing one only by case is also rejected without a message.
        /// </summary>
        public override void SetName(string Value)
        {
            if (!generics.ValidateUserInput(Value, "@()", 150)) return;
            string goodname = generics.CheckName(Value);
            foreach (fswNote an in ((fswCase)Owner).Notes)
            {
                if (an.Name.ToLower() == goodname.ToLower()) return;
            }
            _name = goodname;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            Owner.UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        /// <summary>
        /// The view is hidden and released before the note leaves the case's collection and the
        /// base clean-up runs.
        /// </summary>
        public override void Delete()
        {
            if (_noteView != null)
            {
                _noteView.Hide();
                _noteView = null;
            }
            GetCase().Notes.Remove(Key);
            base.Delete();
        }

        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_noteView == null) return;
            if (GetCase().IsCalculating) return;
            if ((!_noteView.Visible) || (_noteView.WindowState == FormWindowState.Minimized)) return;
            if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvData))
                _noteView.UpdateData();
            if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvResults))
                _noteView.UpdateResults();
        }
		
		public string Author
		{
			// The case is marked dirty on every assignment, even when the value is unchanged; the
			// same holds for Revision and Description.
			set
			{
				GetCase().IsDirty = true;
				_author = value;
			}
			
			get
			{
				return _author;
			}
		}
		
        public string Revision
		{
			set
			{
				GetCase().IsDirty = true;
				_revision = value;
			}
			
			get
			{
				return _revision;
			}
		}
		
		public string Description
		{
			set
			{
				GetCase().IsDirty = true;
				_desc = value;
			}
			
			get
			{
				return _desc;
			}
		}

        public string Created
        {
            get
            {
                // A DateTime that was never assigned has year 1, and it yields an empty string
                // instead of a meaningless date.
                if (_createdTime.Year > 1)
                    return _createdTime.ToLongDateString() + " " + _createdTime.ToShortTimeString();
                else
                    return "";
            }
        }

        public string Modified
        {
            get
            {
                if (_modifiedTime.Year > 1)
                    return _modifiedTime.ToLongDateString() + " " + _modifiedTime.ToShortTimeString();
                else
                    return "";
            }
        }

        /// <summary>
        /// Reading this property stamps the modified time with the current time before formatting
        /// it.
        /// </summary>
        public string UpdateModified
        {
            get
            {
                _modifiedTime = DateTime.Now;
                if (_modifiedTime.Year > 1)
                    return _modifiedTime.ToLongDateString() + " " + _modifiedTime.ToShortTimeString();
                else
                    return "";
            }
        }

		public void XmlRead(XElement El)
		{
			try
			{
				 _name = El.Attribute("Name").Value;

                // Files without a Culture attribute fall back to globals.ForceCulture for parsing
                // dates.
                XAttribute xatt = El.Attribute("Culture");
				string culture = globals.ForceCulture;
				if (xatt != null) culture = xatt.Value;

				// A missing Name attribute or child element raises a NullReferenceException, which
				// surfaces as an fsexFileException.
				_author = El.Element("Author").Value;
				_revision = El.Element("Revision").Value;
				string stemp = El.Element("Description").Value;
				// XML parsing turns stored line breaks into a single "\n", so they are widened
				// back to "\r\n".
				_desc = stemp.Replace("\n", "\r\n");
				
				IFormatProvider LocalFormat = new CultureInfo(culture, false);
                IFormatProvider UniversalFormat = new CultureInfo("en-GB", false);

				string xtemp = El.Element("Created").Value;
				// An empty date string gets a fixed default timestamp, which is parsed with the
				// en-GB culture.
				if (xtemp != "")
                    _createdTime = generics.GetDateTime(xtemp, LocalFormat);
                else
                    _createdTime = DateTime.Parse("01/01/2000 00:00:00", UniversalFormat);

				xtemp = El.Element("Modified").Value;
                if (xtemp != "")
                    _modifiedTime = generics.GetDateTime(xtemp, LocalFormat);
                else
                    _modifiedTime = DateTime.Parse("01/01/2000 00:00:00", UniversalFormat);
			}
			catch (fsexFlaresimException ex) { throw ex; }
			catch (Exception ex) { throw new fsexFileException("Unknown error reading Note", ex); }
		}

		public void XmlSave(XElement El)
		{
			try
			{
				// Dates are written with the default format of ForceCulture, and that culture is
				// stored in the Culture attribute so that XmlRead parses them with the same one.
				IFormatProvider LocalFormat = new CultureInfo(globals.ForceCulture, false);

                XElement el = new XElement("Note",
					new XAttribute("Name", _name), 
					new XAttribute("Culture", globals.ForceCulture),
					new XElement("Author", _author),
					new XElement("Revision", _revision),
					new XElement("Description", _desc),
                    new XElement("Created", _createdTime.ToString(LocalFormat)),
                    new XElement("Modified", _modifiedTime.ToString(LocalFormat)));
				if (el == null) throw new fsexFileException("Error creating <NoteDetails>");
				El.Add(el);
			}
			catch (fsexFlaresimException ex) { throw ex; }
			catch (Exception ex) { throw new fsexFileException("Unknown error saving Note", ex); }
		}
	}
}
