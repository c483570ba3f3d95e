/*
 * Holds a case's descriptive details (title, author, revision, checker, description), the
 * active-case tag, the save and calculation timestamps and two size values, and shows them in a
 * lazily created summary window. XmlSave writes them into a CaseDetails element together with a
 * version-check hash built by GetVC. XmlRead reads that element back and recomputes the hash from
 * the stored file name and version to reject a mismatching file. A save is two steps: XmlSave
 * records the start time, and SetLastSavedTime later copies it into the last-saved time that the
 * summary shows.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Text;
using System.Globalization;

namespace Flaresim
{
    // =========================================================================
    //                           fswCaseSummary
    //
    // =========================================================================
    public class fswCaseSummary : fswObj
    {
        /// <summary>
        /// Created on the first ViewData call and also stored in the base _fswView; it stays null
        /// until then, so UpdateView does nothing before the view exists.
        /// </summary>
        private viewCaseSummary _descView;

        private DateTime _lastSaved;
        private DateTime _lastCalculated;
        /// <summary>
        /// Time stamped by a non-report XmlSave; it only becomes the visible last-saved time when
        /// SetLastSavedTime is called.
        /// </summary>
        private DateTime _lastSaveStart;
        private String _fileVersion;

        private String _author;
        private String _revision;
        private String _title;
        private String _checkedBy;
        private String _desc;
        private String _caseName;
        private String _caseTag;
        private String _caseDesc;
        private DateTime _caseTime;
        private String _lastSavedAs;
        private String _versionCheck;
        private String _readCheck;
        /// <summary>
        /// Numeric form of _fileVersion from generics.ParseVersion; it is 0 until a file is read,
        /// and XmlRead uses it to choose which elements to expect.
        /// </summary>
        private int _fileVersionCode;

        /// <summary>
        /// These defaults stay in force when a file has no XSize or YSize element.
        /// </summary>
        private double _xSize = 130;
        private double _ySize = 100;

        public fswCaseSummary(fswObj Parent)
                : base(Parent)
        {
            _key = "CaseSummary";
            _name = _key;

            // A new summary starts with the running application's version; XmlRead replaces it
            // with the version stored in the file.
            _fileVersion = Application.ProductVersion;
            _fileVersionCode = 0;

            _author = "";
            _revision = "";
            _title = "";
            _checkedBy = "";
            _desc = "";

            _caseTag = "";
            _caseDesc = "";

        }
        public override Control ViewData()
        {
            if (_descView == null)
            {
                _descView = new viewCaseSummary(this);
                _fswView = _descView;
            }
            else
            {
                // A hidden or minimised view is refreshed before it is shown again. A view that is already
                // visible is only brought up.
                if (!_descView.Visible || _descView.WindowState == FormWindowState.Minimized)
                {
                    // This form only need to be visible once - if created update the data
                    _descView.UpdateData();
                    _descView.UpdateResults();
                }
            }
            _descView.Show();
            return _fswView;
        }

        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_descView == null) return;
            // No refreshes while the case is calculating; ViewData refreshes the window when it is
            // shown again.
            if (GetCase().IsCalculating) return;

            if (!_descView.Visible || _descView.WindowState == FormWindowState.Minimized)
                return;

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
                _descView.UpdateData();
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
                _descView.UpdateResults();
        }

        public override void ClearResults(bool Local)
        {
            // Clearing is suppressed while the case is in recall.
            if (GetCase().InRecall) return;

            // The results view is refreshed before the flag is cleared, and only when results were
            // valid, so repeated calls do no extra work.
            if (_resultsok)
            {
                this.UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _resultsok = false;
            }
            // A local change also updates the owner's status and clears its results, passing
            // false, which in this class stops the call from going further up.
            if (Local)
            {
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        /// <summary>
        /// Each setter marks the case dirty before storing, even when the value is unchanged.
        /// </summary>
        public String Title { get { return _title; } set { GetCase().IsDirty = true; _title = value; } }
        public String Author { get { return _author; } set { GetCase().IsDirty = true; _author = value; } }
        public String Revision { get { return _revision; } set { GetCase().IsDirty = true; _revision = value; } }
        public String CheckedBy { get { return _checkedBy; } set { GetCase().IsDirty = true; _checkedBy = value; } }
        public String Description { get { return _desc; } set { GetCase().IsDirty = true; _desc = value; } }

        public String LastSaved
        {
            get
            {
                // Year 1 is the default DateTime, so a time that was never set shows as an empty
                // string.
                if (_lastSaved.Year <= 1) return "";
                else return _lastSaved.ToLongDateString() + " " + _lastSaved.ToShortTimeString();
            }
        }
        public String LastCalculated
        {
            get
            {
                if (_lastCalculated.Year <= 1) return "";
                else return _lastCalculated.ToLongDateString() + " " + _lastCalculated.ToShortTimeString();
            }
        }
        public String LastCalculatedTime
        {
            get { return _lastCalculated.ToShortTimeString(); }
        }
        public String LastCalcFileTime
        {
            get { return _lastCalculated.ToFileTime().ToString(); }
        }
        public String FileVersion
        {
            get { return _fileVersion; }
        }
        public Int32 FileVersionCode { get { return _fileVersionCode; } }
        public String LastSavedAs { get { return _lastSavedAs; } set { _lastSavedAs = value; } }

        public String CaseName { get { return _caseName; } set { _caseName = value; } }
        public String CaseTag { get { return _caseTag; } set { _caseTag = value; } }
        public String CaseDesc { get { return _caseDesc; } set { _caseDesc = value; } }
        public String CaseTime
        {
            get
            {
                // The fixed placeholder used by ClearActiveCase and XmlRead falls below this
                // cutoff, so a cleared or absent active case shows as an empty string.
                if (_caseTime.Year <= 2010) return "";
                else return _caseTime.ToLongDateString() + " " + _caseTime.ToShortTimeString();
            }
        }

        public double XSize { get { return _xSize; } set { _xSize = value; } }
        public double YSize { get { return _ySize; } set { _ySize = value; } }

        public void ClearActiveCase()
        {
            _caseName = "";
            _caseTag = "";
            _caseDesc = "";
            // Parsing with en-GB fixes the day and month order whatever the machine culture is.
            _caseTime = DateTime.Parse("01/01/2000 00:00:00", new CultureInfo("en-GB", false));

            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        public void SetActiveCaseTime() { _caseTime = DateTime.Now; }

        /// <summary>
        /// The hash input is the case name, then the version, then the name that
        /// fswFlaresim.VersionName gives for that version, concatenated with no separator.
        /// </summary>
        public String GetVC(String CaseName, String Version)
        {
            StringBuilder SB = new StringBuilder();
            SB.Append(CaseName);
            SB.Append(Version);
            SB.Append(fswFlaresim.VersionName(Version));
            return generics.VersionHash(SB.ToString());
        }
        /// <summary>
        /// Rebuilds the hash from the loaded file name and version and compares it with the stored
        /// one, ignoring case; it depends on XmlRead having already set _lastSavedAs and
        /// _fileVersion.
        /// </summary>
        private bool VerifyVersion(String VC)
        {
            StringBuilder SB = new StringBuilder();
            SB.Append(_lastSavedAs);

            int v;
            // When the first four characters of the version parse as an integer of at least 2025,
            // four characters go into the hash, otherwise three; a version shorter than four
            // characters makes Substring throw, and XmlRead wraps that as a file error.
            if (int.TryParse(_fileVersion.Substring(0, 4), out v) && v >= 2025)
            {
                SB.Append(this._fileVersion.Substring(0, 4));
            }
            else
            {
                SB.Append(this._fileVersion.Substring(0, 3));
            }
            SB.Append(fswFlaresim.VersionName(this._fileVersion));
            String CC = generics.VersionHash(SB.ToString());

            // The stored check value is handed to the case before the comparison, so it is kept
            // whether or not the check passes.
            GetCase().XC = VC.ToString();

            return (StringComparer.OrdinalIgnoreCase.Compare(CC, VC) == 0);
        }

        public void XmlRead(XElement el)
        {
            try
            {
                XElement CD = el.Element("CaseDetails");
                if (CD == null)
                {
                    throw new Flaresim.ErrorHandling.fsexFileException("Error locating <CaseDetails>");
                }

                XAttribute LCAtt = CD.Attribute("Culture");
                // Dates in the file are parsed with the culture named in its Culture attribute, or
                // with globals.ForceCulture when the attribute is absent.
                String LC = globals.ForceCulture;   // The culture read, may override
                if (LCAtt != null) LC = LCAtt.Value;

                // Title is an attribute of the outer element, not of CaseDetails, matching where
                // XmlSave writes it.
                _title = el.Attribute("Title").Value;
                String S = CD.Element("Description").Value;
                // XML parsing turns line ends into a bare \n, so CRLF is restored here.
                _desc = S.Replace("\n", "\r\n");
                _author = CD.Element("Author").Value;
                _revision = CD.Element("Revision").Value;
                _checkedBy = CD.Element("CheckedBy").Value;
                _lastSavedAs = CD.Element("DataFile").Value;

                _fileVersion = CD.Element("FSWVersion").Value; _fileVersionCode = generics.ParseVersion(_fileVersion);
                // Files below this version code show an information dialog, except in server mode,
                // where no modal window can be shown.
                if (_fileVersionCode < 20000 && !fswFlaresim.ServerMode)
                {
                    viewFileVersionInfo w = new viewFileVersionInfo("V1X");
                    w.ShowDialog();
                }

                // Later file formats must carry VersionCheck; a missing element throws and becomes
                // a file error, and a mismatch fails the whole read.
                if (GetCase().FileVersionRead > 2)
                {
                    _versionCheck = CD.Element("VersionCheck").Value;
                    if (!VerifyVersion(_versionCheck))
                    {
                        throw new Flaresim.ErrorHandling.fsexFileException("Version check failed");
                    }
                }

                IFormatProvider theCulture = new CultureInfo(LC, false);

                // Be sure to make use of the Parse exceptions
                CultureInfo EGB = new CultureInfo("en-GB", false);

                String DT = CD.Element("LastModified").Value;
                if (DT != "")
                {
                    _lastSaved = generics.GetDateTime(DT, theCulture);
                }
                else
                {
                    _lastSaved = DateTime.Parse("01/01/2000 00:00:00", EGB);
                }

                XElement cEl = CD.Element("LastCalculated");
                if (cEl == null)
                {
                    // Files without LastCalculated take the last-saved time instead.
                    _lastCalculated = _lastSaved;
                }
                else
                {
                    DT = cEl.Value;
                    if (DT != "")
                    {
                        _lastCalculated = generics.GetDateTime(DT, theCulture);
                    }
                    else
                    {
                        _lastCalculated = DateTime.Parse("01/01/2000 00:00:00", EGB);
                    }
                }

                // Active-case fields are read only from version codes of 40000 and above; each
                // missing element falls back to an empty string.
                if (_fileVersionCode >= 40000)
                {
                    _caseName = generics.ReadString(CD, "ActiveCaseName", "");
                    _caseTag = generics.ReadString(CD, "ActiveCaseTag", "");
                    String TS = generics.ReadString(CD, "ActiveCaseDesc", "");
                    _caseDesc = TS.Replace("\n", "\r\n");
                    DT = generics.ReadString(CD, "ActiveCaseTime", "");
                    if (DT == "")
                    {
                        _caseTime = DateTime.Parse("01/01/2000 00:00:00", EGB);
                    }
                    else
                    {
                        _caseTime = generics.GetDateTime(DT, theCulture);
                    }
                }

                cEl = CD.Element("XSize");
                if (cEl != null)
                {
                    _xSize = generics.ReadFileDbl(cEl.Value);
                }
                cEl = CD.Element("YSize");
                if (cEl != null)
                {
                    _ySize = generics.ReadFileDbl(cEl.Value);
                }

                // Recomputed from the values just loaded, with the same method that XmlSave uses.
                _readCheck = GetVC(_lastSavedAs, _fileVersion);
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error reading Case Details", ex);
            }
        }

        public void XmlSave(String CaseName, XElement el, Boolean ForReport)
        {
            try
            {
                // Save time is current time. If this is the No Description requested from Tech Report time
                // is updated in SetLastSavedTime().
                DateTime T;
                // A report save reuses the last save time and leaves _lastSaveStart alone, so it
                // does not move the time that SetLastSavedTime will apply.
                if (!ForReport)
                {
                    _lastSaveStart = System.DateTime.Now;
                    T = _lastSaveStart;
                }
                else
                {
                    T = _lastSaved; // case file should have already been saved
                }
                // CaseName is also written as DataFile, which XmlRead loads into _lastSavedAs, so
                // VerifyVersion can rebuild this same hash from the file.
                _versionCheck = GetVC(CaseName, fswFlaresim.FSWVersionShort);

                // The culture used to format the dates is written in the Culture attribute so that
                // XmlRead parses them back the same way.
                CultureInfo theCulture = new CultureInfo(globals.ForceCulture, false);

                el.Add(new XAttribute("Title", _title));
                XElement CD = new XElement("CaseDetails",
                                                  new XAttribute("Culture", globals.ForceCulture),
                                                  new XElement("Description", _desc),
                                                  new XElement("Author", _author),
                                                  new XElement("Revision", _revision),
                                                  new XElement("CheckedBy", _checkedBy),
                                                  new XElement("DataFile", CaseName),
                                                  new XElement("FSWVersion", fswFlaresim.FSWVersion),
                                                  new XElement("LastModified", T.ToString(theCulture)),
                                                  new XElement("LastCalculated", _lastCalculated.ToString(theCulture)),
                                                  new XElement("ActiveCaseName", _caseName),
                                                  new XElement("ActiveCaseTag", _caseTag),
                                                  new XElement("ActiveCaseDesc", _caseDesc),
                                                  new XElement("ActiveCaseTime", _caseTime.ToString(theCulture)),
                                                  new XElement("VersionCheck", _versionCheck),
                                                  new XElement("XSize", _xSize),
                                                  new XElement("YSize", YSize)
                                                  );

                if (CD == null)
                {
                    throw new Flaresim.ErrorHandling.fsexFileException("Error creating <CaseDetails>");
                }
                el.Add(CD);
            }
            catch (Flaresim.ErrorHandling.fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new Flaresim.ErrorHandling.fsexFileException("Unknown error reading Case Details", ex);
            }
        }

        /// <summary>
        /// Meant to be called after XmlSave has completed a save; before any non-report save,
        /// _lastSaveStart is still the default value.
        /// </summary>
        public void SetLastSavedTime()
        {
            _lastSaved = _lastSaveStart;
        }
        public void SetLastCalculated(DateTime DT)
        {
            _lastCalculated = DT;
        }
    }
}
