/*
 * Models one flare stack as a straight segment from a base location, defined by a length and two
 * angles, and computes its end point; it can also find, for up to ten radiation and ten noise
 * limits, the distance from the base at which a receptor's value falls to each limit. Construction
 * builds the base and end locations and the twenty limit rows from preferences. A saved file is
 * read in two steps: XmlRead keeps the base location's name as text, and RecallFixUp resolves it
 * once every location exists, recomputes the end point and builds the case-study lists.
 * CalculateSterileArea changes case-wide state for its run: the wind direction, this stack's
 * azimuth, the azimuths of its tips and the active flags of other stacks. It restores them in a
 * finally block. Its root-finder callbacks share the receptor _rPoint and the current target
 * _saTarget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Flaresim.Engineering;
using Flaresim.ErrorHandling;
using Flaresim.Math;
using C1.Win.C1FlexGrid;

namespace Flaresim
{
    /// <summary>
    /// Implements ICaseStudy by exposing wrapped input and result variables, a sort order and file
    /// actions that write sterile-area tables.
    /// </summary>
    public class fswStack : fswObj, ICaseStudy
    {
        /// <summary>
        /// Tolerance given to both Brent solvers; the bracket search also stops once its step falls
        /// below this value.
        /// </summary>
        private const double SA_ERROR = 0.01;
        /// <summary>
        /// Iteration cap given to both Brent solvers in CalculateSterileArea.
        /// </summary>
        private const int MAX_SA_ITER = 500;
        /// <summary>
        /// Static, so every stack created in the process shares it; each construction increments
        /// it, so keys such as "Stack 3" are not reused after deletions, while display names come
        /// from the case's Stacks collection.
        /// </summary>
        private static int _createCount = 0;

        /// <summary>
        /// Created lazily by ViewData; null means no window exists, and UpdateView then does
        /// nothing.
        /// </summary>
        private viewStack _stackView;

        /// <summary>
        /// When true, the length is a calculation output: IsReady skips the unknown-length check
        /// and ClearResults resets the length. SizeMe keeps this flag true on at most one stack of
        /// the case.
        /// </summary>
        private boolvalue _isSized;                     //Is this stack used to find flare size
        /// <summary>
        /// Used as the polar radius of the end-of-stack location in CalculateEndOfStack.
        /// </summary>
        private dimnumber _length;
        private dimnumber _theta1;
        private dimnumber _theta2;
        private fswLocation _baseLocation;              //Base location
        /// <summary>
        /// Referenced to the base location, so its polar values from length and angles give
        /// coordinates relative to the base, which CalculateAbsCoordinates then turns into absolute
        /// ones.
        /// </summary>
        private fswLocation _endOfStack;                //Results: end of stack

        /// <summary>
        /// Holds the base location's name from XmlRead until RecallFixUp, because the referenced
        /// location may be read after this stack.
        /// </summary>
        private string _baseLocationString;             //Temporary for recall

        /* Sterile Area Options */
        private boolvalue _runSACalcs;
        /// <summary>
        /// Absolute elevation for the receptor; CalculateSterileArea subtracts the base's absolute
        /// Z so the receptor sits at this elevation while it is referenced to the base.
        /// </summary>
        private dimnumber _SAElevation;
        /// <summary>
        /// Chooses which of the receptor's three noise outputs the noise search uses; it also heads
        /// the first column of the saved noise table.
        /// </summary>
        private stringvalue _noiseBasis;
        /// <summary>
        /// Copied and exposed, but no calculation in this class reads it.
        /// </summary>
        private boolvalue _dispRadiation;
        /// <summary>
        /// Always ten rows after construction. Every limit change re-sorts the list, so an index
        /// means a position in ascending-limit order with unknown limits last, not a fixed row.
        /// </summary>
        private List<saRadiation> _SARadiation;
        /// <summary>
        /// Same ten-row, sort-on-change rule as the radiation list, ordered by noise limit.
        /// </summary>
        private List<saNoise> _SANoise;

        /// <summary>
        /// Receptor created afresh for each sterile-area run and moved along X by the two
        /// CalculateXAtX helpers; the root finders reach it only through those callbacks.
        /// </summary>
        private fswRPoint _rPoint;
        /// <summary>
        /// Limit currently being solved for; it must be set before each Solve call because the
        /// error callbacks read it.
        /// </summary>
        private double _saTarget;
        /// <summary>
        /// Created empty in the constructor and only passed to the receptor's radiation and noise
        /// calculations here.
        /// </summary>
        private Shield3DCollection _sh3D;

        //List of strings that are in/output from case studies
        private List<csVarWrapper> _csInputVars;
        /// <summary>
        /// Subset of _csInputVars whose type is double; it holds the same wrapper objects, not
        /// copies.
        /// </summary>
        private List<csVarWrapper> _csInputRangeVars;
        /// <summary>
        /// Results exposed to case studies: length, end coordinates and the twenty limit distances.
        /// </summary>
        private List<csVarWrapper> _csResultVars;

        // List of possible case study file actions
        private static List<csActionOption> _csActionOptions;

        // Devise a sort order so vars are related to randomised inputs
        private string _sortOrder;

        /// <summary>
        /// With NewLocation false no base location is made here, so the end location receives a
        /// null reference point; RecallFixUp later assigns both the base location and the end
        /// location's reference.
        /// </summary>
        public fswStack(fswObj TheCase, bool NewLocation) : base(TheCase)
        {
            // The counter rises before the key is built, so the first stack in the process gets
            // "Stack 1".
            _createCount++;
            _key = "Stack " + _createCount.ToString();
            // The display name is taken from the case's collection and is separate from the key.
            _name = ((fswCase)TheCase).Stacks.GetNewName();
            ((fswCase)TheCase).IsDirty = true;

            if (NewLocation)
            {
                fswLocations TheLocations = ((fswCase)TheCase).Locations;
                // The base location shares the stack's key, takes the stack name plus " (Base)",
                // and is referenced to the point named "Origin" before it joins the case's
                // locations.
                _baseLocation = new fswLocation(this, _key, _name + " (Base)", TheLocations.GetPointName("Origin"));
                TheLocations.Add(_baseLocation, true);
            }
            // SetDefaultSize is attached as the change callback, so toggling sizing resets the
            // length status and clears results.
            _isSized = new boolvalue(this, false, new boolvalue.notifyUpdate(SetDefaultSize), false);

            unitmanagermain TheUnitMgr = fswFlaresim.UnitMgr;
            // The angle to horizontal defaults to DEG90 and is bounded by the two limits given;
            // the angle from north starts at zero.
            _theta1 = new dimnumber(this, TheUnitMgr.PlaneAngle, Constants.Defines.DEG90, -1.5707963266948965, 1.5707963268948966);
            _theta2 = new dimnumber(this, TheUnitMgr.PlaneAngle, 0.0, 0.0, 6.283185307279586);
            // The length starts at zero within its 0 to 1000 bounds.
            _length = new dimnumber(this, TheUnitMgr.Length, 0.0, 0.0, 1000);
            // Built after the angles and length so it can use the key and name; its coordinates
            // stay empty until CalculateEndOfStack runs.
            _endOfStack = new fswLocation(this, _key, _name + " (End)", _baseLocation);

            _runSACalcs = new boolvalue(this, false);
            _SAElevation = new dimnumber(this, TheUnitMgr.Length, 0.0, -1000.0, 1000.0);
            // The third argument is the pipe-separated list of allowed noise bases; the switch in
            // CalculateNoiseAtX handles exactly these three.
            _noiseBasis = new stringvalue(this, "Noise", "Noise|NoiseA|Average Noise");
            _dispRadiation = new boolvalue(this, true);
            _SARadiation = new List<saRadiation>(10);
            _SANoise = new List<saNoise>(10);
            fswPreferences Prefs = fswFlaresim.Preferences;
            // Preferences must provide at least ten radiation and ten noise limits; each limit
            // gets a sort callback so editing one re-sorts its list.
            for (int i = 0; i < 10; i++)
            {
                _SARadiation.Add(new saRadiation(this, Prefs.SARadiationLimits[i], new dimnumber.notifyUpdate(SASortRadiation)));
                _SANoise.Add(new saNoise(this, Prefs.SANoiseLimits[i], new dimnumber.notifyUpdate(SASortNoise)));
            }

            _sh3D = new Shield3DCollection();

            //New Stacks get Default Case Study settings intialised
            if (!((fswCase)_owner).InRecall)
                InitialiseCaseStudy();
        }

        /// <summary>
        /// Copies another stack's input values and statuses, along with its limit distances, into
        /// this one; the name, key, sizing role and end location are not copied.
        /// </summary>
        public void Copy(fswStack Source)
        {
            // Only the coordinate values and reference point are copied, so both stacks keep
            // separate base location objects.
            _baseLocation.ReferencePoint = Source.BaseLocation.ReferencePoint;
            _baseLocation.X.CopyValueAndStatus(Source.BaseLocation.X);
            _baseLocation.Y.CopyValueAndStatus(Source.BaseLocation.Y);
            _baseLocation.Z.CopyValueAndStatus(Source.BaseLocation.Z);
            // Polar values are rebuilt from the copied Cartesian ones so both forms agree.
            _baseLocation.UpdatePolarFromCartesian(null);

            // The copy never sizes, because SizeMe allows only one sizing stack per case.
            _isSized.DefaultedValue = false;
            _theta1.CopyValueAndStatus(Source.Theta1);
            _theta2.CopyValueAndStatus(Source.Theta2);
            _length.CopyValueAndStatus(Source.Length);

            _runSACalcs.CopyValueAndStatus(Source.SARunCalcs);
            _SAElevation.CopyValueAndStatus(Source.SAElevation);
            _noiseBasis.CopyValueAndStatus(Source.SANoiseBasis);
            _dispRadiation.CopyValueAndStatus(Source.SADisplayRadiation);
            // Copies by position, so after the loop this stack's rows match the source's sorted
            // order.
            for (int i = 0; i < 10; i++)
            {
                _SARadiation[i].RadiationLimit.CopyValueAndStatus(Source.GetRadiationLimit(i));
                _SARadiation[i].LimitDistance.CopyValueAndStatus(Source.GetRadiationDistance(i));
                _SANoise[i].NoiseLimit.CopyValueAndStatus(Source.GetNoiseLimit(i));
                _SANoise[i].LimitDistance.CopyValueAndStatus(Source.GetNoiseDistance(i));
            }
        }

        //
        //fswPoint methods
        //
        public override void SetName(string Value)
        {
            // If validation rejects the text, the method returns and the name stays unchanged.
            if (!generics.ValidateUserInput(Value, "@()", 150))
                return;

            string NewValue = generics.CheckName(Value);
            // The duplicate check is case-insensitive and includes this stack, so renaming "Flare"
            // to "flare" matches itself and is silently ignored.
            foreach (fswStack ThisStack in ((fswCase)Owner).Stacks)
            {
                if (ThisStack.Name.ToLower() == NewValue.ToLower())
                    return;
            }
            _name = NewValue;
            // Renaming the base keeps the " (Base)" suffix; the end location keeps the name set at
            // construction.
            _baseLocation.SetName(NewValue + " (Base)");

            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            // Called after the view refresh so the case can re-register this object under its new
            // name.
            GetCase().RenameItem(this);
        }

        /// <summary>
        /// Checks in order: base location ready, length known unless sizing, angle to horizontal
        /// known, angle from north known. The first failure sets Status, logs an error when
        /// WriteStatus is true, and returns false.
        /// </summary>
        public override bool IsReady(bool WriteStatus)
        {
            if (!_baseLocation.IsReady(WriteStatus))
            {
                // The base location's own message is passed up so the user sees why the base is
                // not ready.
                Status = _baseLocation.Status;
                return false;
            }
            // A sizing stack may have an unknown length because the calculation supplies it.
            if (!_isSized.Value && _length.Value == Constants.Defines.UNKNOWN)
            {
                Status = "Unknown Length";
                if (WriteStatus)
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Length", Name)));
                return false;
            }
            if (_theta1.Value == Constants.Defines.UNKNOWN)
            {
                Status = "Unknown Angle To Horizontal";
                if (WriteStatus)
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Angle To Horizontal", Name)));
                return false;
            }
            if (_theta2.Value == Constants.Defines.UNKNOWN)
            {
                Status = "Unknown Angle From North";
                if (WriteStatus)
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Angle From North", Name)));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deactivating clears this stack's results and cascades to the owner, because its earlier
        /// contributions no longer apply.
        /// </summary>
        public override void Ignore()
        {
            _isactive.Value = false;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Reactivating also clears results, so the case recalculates with this stack included.
        /// </summary>
        public override void Activate()
        {
            _isactive.Value = true;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Tear-down order: hide the view, clear results if active, delete the base location,
        /// remove this stack from the case, then run the base-class delete.
        /// </summary>
        public override void Delete()
        {
            if (_stackView != null)
            {
                _stackView.Hide();
                _stackView = null;
            }
            if (_isactive.Value)
                ClearResults(true);
            // The base location is owned by this stack and deleted with it; the end location is
            // not deleted here.
            _baseLocation.Delete();
            _baseLocation = null;

            // Removed by key, not by display name.
            GetCase().Stacks.Remove(Key);
            base.Delete();
        }

        /// <summary>
        /// Makes the window on first use. When an existing window is hidden or minimized, all four
        /// parts are refreshed first, because UpdateView skips hidden windows and they may be out
        /// of date.
        /// </summary>
        public override Control ViewData()
        {
            if (_stackView == null)
            {
                _stackView = new viewStack(this);
                // Also stored in the base-class view field, which is the value returned.
                _fswView = _stackView;
            }
            else if (!_stackView.Visible || _stackView.WindowState == FormWindowState.Minimized)
            {
                _stackView.UpdateReferences();
                _stackView.UpdateData();
                _stackView.UpdateResults();
                _stackView.UpdateStatus();
            }

            _stackView.Show();
            return _fswView;
        }

        /// <summary>
        /// Does nothing with no window, during a calculation, or while the window is hidden or
        /// minimized. uvAll refreshes references, data, results and status, in that order; any
        /// other scope refreshes just its own part.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            if (_stackView == null)
                return;

            if (GetCase().IsCalculating)
                return; //no user interaction with view when calcuating.

            if (!_stackView.Visible || _stackView.WindowState == FormWindowState.Minimized)
                return;

            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences)
            {
                _stackView.UpdateReferences();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
            {
                _stackView.UpdateData();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
            {
                _stackView.UpdateResults();
            }
            if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
            {
                _stackView.UpdateStatus();
            }
            return;
        }

        /// <summary>
        /// During recall it returns at once, since loaded results must stay until RecallFixUp
        /// checks them. Stored results are reset only when marked ok; with Local true it also
        /// refreshes this stack's views and the collection's views, and clears the owner's results.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            if (GetCase().InRecall)
                return; //Leave them alone whilst in recall as links made from data, not results

            if (_resultsok)
            {
                // Length is reset only when it is a sizing output; otherwise it is user data.
                if (_isSized.Value)
                    _length.CalculationValue = Constants.Defines.UNKNOWN;
                _endOfStack.ClearValues();
                // All twenty limit distances go back to UNKNOWN, but the limits themselves stay.
                foreach (saRadiation TheSARadiation in _SARadiation)
                {
                    TheSARadiation.LimitDistance.CalculationValue = Constants.Defines.UNKNOWN;
                }
                foreach (saNoise TheSANoise in _SANoise)
                {
                    TheSANoise.LimitDistance.CalculationValue = Constants.Defines.UNKNOWN;
                }

                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _resultsok = false;
            }

            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                GetCase().Stacks.UpdateView(this, globals.fswUpdateViewEnum.uvData);
                GetCase().Stacks.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                // Passes false so the owner clears its own results without the local view
                // refreshes made here.
                Owner.ClearResults(false);
            }
        }

        //
        //fswStack-specific methods & properties
        //
        public boolvalue IsSized { get { return _isSized; } }
        public dimnumber Length { get { return _length; } }
        public dimnumber Theta1 { get { return _theta1; } }
        public dimnumber Theta2 { get { return _theta2; } }
        public fswLocation EndOfStack { get { return _endOfStack; } }
        public fswLocation BaseLocation { get { return _baseLocation; } }

        public dimnumber SAElevation { get { return _SAElevation; } }
        public boolvalue SARunCalcs { get { return _runSACalcs; } }
        public stringvalue SANoiseBasis { get { return _noiseBasis; } }
        public boolvalue SADisplayRadiation { get { return _dispRadiation; } }

        /// <summary>
        /// Returns null for an index of 10 or more. The index follows the current sort order, so 0
        /// is the smallest known radiation limit.
        /// </summary>
        public dimnumber GetRadiationLimit(int Idx)
        {
            if (Idx >= 10)
                return null;
            return _SARadiation[Idx].RadiationLimit;
        }

        public dimnumber GetRadiationDistance(int Idx)
        {
            if (Idx >= 10)
                return null;
            return _SARadiation[Idx].LimitDistance;
        }
        
        /// <summary>
        /// Same bounds and sort-order rule as GetRadiationLimit, for the noise rows.
        /// </summary>
        public dimnumber GetNoiseLimit(int Idx)
        {
            if (Idx >= 10)
                return null;
            return _SANoise[Idx].NoiseLimit;
        }

        public dimnumber GetNoiseDistance(int Idx)
        {
            if (Idx >= 10)
                return null;
            return _SANoise[Idx].LimitDistance;
        }

        /// <summary>
        /// Change callback for _isSized: switching sizing off returns the length status to the
        /// calculated default, and results are cleared in either direction.
        /// </summary>
        private void SetDefaultSize(boolvalue Sender)
        {
            if (!_isSized.Value)
                _length.Status = globals.StatusEnum.dnsCalcDefault;
            ClearResults(true);
        }

        /// <summary>
        /// Turning sizing on clears the flag on every other stack, records this stack in the case's
        /// calculation options and marks it specified. Turning it off clears the options' reference
        /// only if it points at this stack, so another stack's sizing role is left alone.
        /// </summary>
        public void SizeMe(bool NewValue)
        {
            if (NewValue)
            {
                //We only allow one sizing stack so ensure not true for others
                foreach (fswStack ThisStack in GetCase().Stacks)
                {
                    if (ThisStack != this)
                    {
                        ThisStack.IsSized.Value = false;
                        ThisStack.UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                        ThisStack.Owner.UpdateView(ThisStack, globals.fswUpdateViewEnum.uvStatus);
                    }
                }
                fswCalcOptions CurrentOptions = GetCase().CalcOptions;
                CurrentOptions.StackToBeSized = this;
                // Set after the other stacks are cleared, so at most one stack in the case is left
                // sized.
                _isSized.SpecifiedValue = true;

                UpdateView(this, globals.fswUpdateViewEnum.uvData);
                ClearResults(true);
            }
            else
            {
                if (GetCase().CalcOptions.StackToBeSized == this)
                    GetCase().CalcOptions.StackToBeSized = null;
                _isSized.SpecifiedValue = false;
                // Returns length to the calculated-default status, matching SetDefaultSize.
                _length.Status = globals.StatusEnum.dnsCalcDefault;

                UpdateView(this, globals.fswUpdateViewEnum.uvData);
                ClearResults(true);
            }
        }

        /// <summary>
        /// Runs on every radiation limit change, so rows move at once; the positional getters and
        /// the sterile-area loop then see ascending limits with unknowns last.
        /// </summary>
        public void SASortRadiation(dimnumber Sender)
        {
            _SARadiation.Sort(new SARadiationByLimit());
        }

        /// <summary>
        /// Same as SASortRadiation for the noise rows.
        /// </summary>
        public void SASortNoise(dimnumber Sender)
        {
            _SANoise.Sort(new SANoiseByLimit());
        }

        /// <summary>
        /// Overwrites the limits from preferences position by position, clears results, then
        /// refreshes the whole view.
        /// </summary>
        public void CopySA()
        {
            fswPreferences Prefs = fswFlaresim.Preferences;
            for (int i = 0; i < 10; i++)
            {
                _SARadiation[i].RadiationLimit.Value = Prefs.SARadiationLimits[i];
                _SANoise[i].NoiseLimit.Value = Prefs.SANoiseLimits[i];
            }
            ClearResults(true);
            UpdateView(this, globals.fswUpdateViewEnum.uvAll);
        }


        /******************************  Xml Read  ********************************/

        public void XmlRead(XElement El)
        {
            try
            {
                // A missing Name attribute, or a missing BaseLocation element two lines down,
                // throws a NullReferenceException that the final catch wraps as "Unknown error
                // reading Stack".
                _name = El.Attribute("Name").Value;
                _isactive.XmlRead(El, "Active", true, true);
                generics.ReadBoolean(El, "IsSized", false);
                _baseLocationString = El.Element("BaseLocation").Value;
                _length.XmlRead(El, "Length", true);
                _theta1.XmlRead(El, "Theta1", true);
                _theta2.XmlRead(El, "Theta2", true);

                // Results and EndOfStack are required; each missing one throws a file exception
                // that the first catch rethrows unchanged.
                XElement Results = El.Element("Results");
                if (Results == null) throw new fsexFileException("Unable to find Stack:Results");
                XElement EndOfStackEl = Results.Element("EndOfStack");
                if (EndOfStackEl == null) throw new fsexFileException("Unable to find Stack:EndOfStack");

                _endOfStack.X.XmlRead(EndOfStackEl, "X", false);
                _endOfStack.Y.XmlRead(EndOfStackEl, "Y", false);
                _endOfStack.Z.XmlRead(EndOfStackEl, "Z", false);

                XElement SA = El.Element("SterileArea");
                // Files without a SterileArea element keep the default limits from preferences and
                // unknown distances.
                if (SA != null)
                {
                    XElement SAOptionsEl = SA.Element("SAOptions");
                    if (SAOptionsEl != null)
                    {
                        _SAElevation.XmlRead(SAOptionsEl, "Elevation", true);
                        _noiseBasis.XmlRead(SAOptionsEl, "NoiseBasis", true);
                        _runSACalcs.XmlRead(SAOptionsEl, "RunSACalcs", true, false);
                    }
                    XElement SAResultsEl = SA.Element("SAResults");
                    if (SAResultsEl != null)
                    {
                        IEnumerable<XElement> SaRads = from sar in SAResultsEl.Elements("SARadiation")
                                                       select sar;
                        // Rows are read only when exactly ten are present; any other count keeps
                        // the constructor defaults for that whole list.
                        if (SaRads.Count() == 10)
                        {
                            int i = 0;
                            // Rows are read in file order into list positions, matching the sorted
                            // order in which XmlSave wrote them.
                            foreach (XElement SaRadEl in SaRads)
                            {
                                _SARadiation[i].RadiationLimit.XmlRead(SaRadEl, "Limit", true);
                                _SARadiation[i].LimitDistance.XmlRead(SaRadEl, "Distance", false);
                                i++;
                            }
                        }
                        IEnumerable<XElement> SaNoises = from san in SAResultsEl.Elements("SANoise")
                                                         select san;
                        if (SaNoises.Count() == 10)
                        {
                            int i = 0;
                            foreach (XElement SaNoiseEl in SaNoises)
                            {
                                _SANoise[i].NoiseLimit.XmlRead(SaNoiseEl, "Limit", true);
                                _SANoise[i].LimitDistance.XmlRead(SaNoiseEl, "Distance", false);
                                i++;
                            }
                        }
                    }
                }
                // Marks results as valid so ClearResults will reset them later; RecallFixUp may
                // mark them stale again.
                _resultsok = true;
            }
            catch (fsexFlaresimException ex)
            {
                // Flaresim exceptions pass through; all others are wrapped so callers see one
                // file-error type.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading Stack", ex);
            }
        }

        /// <summary>
        /// Must run after every location has been read. It resolves the base name, takes ownership
        /// of the base, recomputes its absolute coordinates, restores the sizing flag from the
        /// calculation options, recomputes the end point to test whether the loaded results still
        /// hold, and builds the case-study lists.
        /// </summary>
        public void RecallFixUp()
        {
            // An empty stored name cannot be resolved, so it throws before the lookup.
            if (_baseLocationString == "")
                throw new fsexFileException(String.Format("Fixup error in Stack {0}:baseEmm location undefined", _name));
            _baseLocation = GetCase().Locations.GetPointName(_baseLocationString);
            if (_baseLocation == null)
                throw new fsexFileException(String.Format("Fixup error in Stack {0} referencing {1}", _name, _baseLocationString));
            // The recalled location becomes owned by this stack, as if the constructor had created
            // it.
            _baseLocation.ResetOwner(this);
            // Absolute coordinates are needed before the end point is computed from them.
            _baseLocation.CalculateAbsCoordinates(false);

            // The sizing stack is matched by exact name against the string kept in the calculation
            // options.
            if (GetCase().CalcOptions.SizingStackString.Value == Name)
                _isSized.Value = true;
            // A sizing stack's loaded length is a result, so its status is marked calculated.
            if (_isSized.Value)
                _length.Status = globals.StatusEnum.dnsCalculated;

            if (_endOfStack != null)
            {
                //Results only need checking if they exist in the original recall
                double CurrentX = _endOfStack.X.Value;
                // The loaded coordinates are saved before CalculateEndOfStack clears them.
                double CurrentY = _endOfStack.Y.Value;
                double CurrentZ = _endOfStack.Z.Value;
                // The end location only gets its reference point here when it was built during
                // recall.
                _endOfStack.ReferencePoint = _baseLocation;
                CalculateEndOfStack();
                // If any recomputed absolute coordinate differs from the loaded value, the results
                // are marked not ok so later steps treat them as stale.
                if (generics.IsDifferent(CurrentX, _endOfStack.AbsX.Value) || generics.IsDifferent(CurrentY, _endOfStack.AbsY.Value) || generics.IsDifferent(CurrentZ, _endOfStack.AbsZ.Value))
                    _resultsok = false;

                // Runs here because the constructor skips it during recall and the base location
                // now exists.
                InitialiseCaseStudy();
            }
        }

        /******************************  Xml Save  ********************************/

        public void XmlSave(XElement caseEl)
        {
            try
            {
                XElement thisEl = new XElement("Stack", new XAttribute("Name", _name));

                _isactive.XmlSave(thisEl, "Active");
                // Saved for the record, though on reload the sizing stack is taken from the
                // calculation options in RecallFixUp.
                _isSized.XmlSave(thisEl, "IsSized");
                // Saved by name; RecallFixUp needs this exact name to find the location again.
                thisEl.Add(new XElement("BaseLocation", _baseLocation.Name));

                _length.XmlSave(thisEl, "Length");
                _theta1.XmlSave(thisEl, "Theta1");
                _theta2.XmlSave(thisEl, "Theta2");

                XElement res = new XElement("Results");
                XElement resultEl = new XElement("EndOfStack");
                _endOfStack.X.XmlSave(resultEl, "X");
                _endOfStack.Y.XmlSave(resultEl, "Y");
                _endOfStack.Z.XmlSave(resultEl, "Z");
                res.Add(resultEl);
                thisEl.Add(res);

                XElement sa = new XElement("SterileArea");
                XElement saoptions = new XElement("SAOptions");
                _SAElevation.XmlSave(saoptions, "Elevation");
                _noiseBasis.XmlSave(saoptions, "NoiseBasis");
                _runSACalcs.XmlSave(saoptions, "RunSACalcs");
                sa.Add(saoptions);
                XElement saresults = new XElement("SAResults");
                // Every row is written, including those with unknown limits, so XmlRead always
                // finds exactly ten of each kind.
                foreach (saRadiation SARad in _SARadiation)
                {
                    XElement rad = new XElement("SARadiation");
                    SARad.RadiationLimit.XmlSave(rad, "Limit");
                    SARad.LimitDistance.XmlSave(rad, "Distance");
                    saresults.Add(rad);
                }
                foreach (saNoise SANoise in _SANoise)
                {
                    XElement noise = new XElement("SANoise");
                    SANoise.NoiseLimit.XmlSave(noise, "Limit");
                    SANoise.LimitDistance.XmlSave(noise, "Distance");
                    saresults.Add(noise);
                }
                sa.Add(saresults);
                thisEl.Add(sa);

                caseEl.Add(thisEl);
            }
            catch (fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving Stack", ex);
            }
        }

        //
        //fswStack calculation methods
        //
        public bool PreCalculate()
        {
            bool Result = true;

            if (!_isSized.Value)
                Result = CalculateEndOfStack();

            return Result;
        }

        /// <summary>
        /// Same as CalculateEndOfStack but ignores its return value and wraps any exception with
        /// the stack name.
        /// </summary>
        public void Calculate()
        {
            try
            {
                CalculateEndOfStack();
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException(String.Format("Unexpected error calculating end of stack {0}", Name), ex);
            }
        }

        /// <summary>
        /// Clears the end location, sets its polar radius to the length and its angles to the
        /// stack's angles, converts to Cartesian relative to the base, then to absolute
        /// coordinates. It returns whether that last step succeeded.
        /// </summary>
        public bool CalculateEndOfStack()
        {
            _endOfStack.ClearValues();
            _endOfStack.Radius.CalculationValue = _length.Value;
            _endOfStack.Theta1.CalculationValue = _theta1.Value;
            _endOfStack.Theta2.CalculationValue = _theta2.Value;
            _endOfStack.UpdateCartesianFromPolar(null);
            return _endOfStack.CalculateAbsCoordinates(false);
        }

        /// <summary>
        /// Runs only when enabled and when this stack has an active tip with non-zero primary mass
        /// flow. A receptor is placed at the sterile-area elevation above the base, and the search
        /// runs along negative X in a frame where the wind and stack azimuth are zero. For each
        /// known limit in ascending order, Brent root finding gives the distance at which
        /// radiation, then noise, drops to that limit.
        /// </summary>
        public void CalculateSterileArea()
        {
            if (!_runSACalcs.Value)
                return;

            // A tip counts when it is on this stack, active, and has non-zero primary mass flow;
            // otherwise no receptor is built and no distances change.
            bool HasActiveTips = false;
            foreach (fswTip ThisTip in GetCase().Tips)
            {
                if ((ThisTip.OnStack == this) && (ThisTip.IsActive) && !generics.IsZero(ThisTip.PrimaryMassFlow.Value))
                    HasActiveTips = true;
            }
            if (!HasActiveTips)
                return;

            fswCase TheCase = GetCase();
            // Elevation example: with SA elevation 2 and a base at absolute Z 10, the receptor's
            // relative Z is -8, so its absolute elevation is 2.
            _rPoint = new fswRPoint(TheCase, false);
            _rPoint.Location.X.Value = 0;
            _rPoint.Location.Y.Value = 0;
            _rPoint.Location.Z.Value = _SAElevation.Value - _baseLocation.AbsZ.Value;
            // Referencing the receptor to the base makes X in the helpers a horizontal offset from
            // the base.
            _rPoint.Location.RawReferencePoint = _baseLocation;
            _rPoint.PreCalculate();

            // Captured before the try so the finally block restores real values even if the try
            // fails before reassigning them.
            double TempWindDir = TheCase.CalcOptions.ActiveEnvironment.WindDirection.Value;
            double TempStackTheta2 = _theta2.Value;
            // Keyed by name; two tips or stacks sharing a name make Add throw, the catch stops the
            // run, and the finally block restores only what was recorded.
            Dictionary<string, double> TipTemp = new Dictionary<string, double>();
            Dictionary<string, bool> StackState = new Dictionary<string, bool>();
            try
            {
                //Turn off other Stacks
                foreach (fswStack OtherStack in TheCase.Stacks)
                {
                    if (OtherStack != this)
                    {
                        StackState.Add(OtherStack.Name, OtherStack.IsActive);
                        OtherStack.IsActiveV.Value = false;
                    }
                }

                //Reference everything to the flare 
                TempWindDir = TheCase.CalcOptions.ActiveEnvironment.WindDirection.Value;
                // With the wind direction and stack azimuth both set to zero, a search along
                // negative X runs in the same direction relative to the wind for any stack
                // orientation.
                TheCase.CalcOptions.ActiveEnvironment.WindDirection.Value = 0.0;
                TempStackTheta2 = _theta2.Value;
                _theta2.Value = 0.0;
                // Recomputes the end point with azimuth zero so the tips sit in the rotated frame.
                Calculate();
                foreach (fswTip ThisTip in TheCase.Tips)
                {
                    if ((ThisTip.OnStack == this) && (ThisTip.IsActive)) // Allow calcs for all Tips to ensure Temp temp is correct
                    {
                        TipTemp.Add(ThisTip.Name, ThisTip.Theta2.Value);
                        // Tips that are not vertical are rotated by the stack's original azimuth
                        // to keep their bearing relative to the stack; for example a tip at 0.8 on
                        // a stack at 0.5 becomes 0.3. Vertical tips keep their azimuth.
                        if (!generics.IsZero(ThisTip.Theta1.Value - System.Math.PI / 2.0))
                            ThisTip.Theta2.Value = ThisTip.Theta2.Value - TempStackTheta2;

                        if (ThisTip.IsActive)
                            ThisTip.Calculate(false);
                    }
                }
                
                //Left side of radiation limits
                BrentRootFinder RadiationRF = new BrentRootFinder(new UnaryFunction(CalculateRadiationErrorForX), MAX_SA_ITER, SA_ERROR);
                // XMax is the far end of the bracket; XMin starts 0.01 from the base and is pushed
                // outward next.
                double XMax = -2000.0;
                double XMin = -0.01;
                double RadAtXMin = CalculateRadiationAtX(XMin);
                double XStep = 10.0;
                // Moves XMin outward while radiation does not fall, halving the step whenever the
                // next point would fall, and stops once the step is below SA_ERROR. Trace: if
                // radiation at -10.01 is at least that at -0.01, XMin becomes -10.01; if -20.01
                // then gives less, the step becomes 5 and -15.01 is tried. XMin ends near the
                // largest radiation along the line.
                while (true)
                {
                    bool XReduced = false;
                    double Temp = CalculateRadiationAtX(XMin - XStep);
                    if (Temp < RadAtXMin)
                    {
                        XReduced = true;
                        XStep /= 2.0;
                        if (XStep < SA_ERROR)
                            break;
                    }
                    else
                    {
                        RadAtXMin = Temp;
                        XMin -= XStep;
                        if (XReduced)    //Not great
                            XStep /= 2.0;
                    }
                }

                // Limits are ascending with unknowns last, and unknowns are skipped. A smaller
                // limit lies farther out, so each solved X becomes the far bracket end for the
                // next, larger limit, which lies closer in.
                foreach (saRadiation SARad in _SARadiation)
                {
                    if (!SARad.RadiationLimit.IsUnknown)
                    {
                        _saTarget = SARad.RadiationLimit.Value;
                        try
                        {
                            // Bracketed between the far end and the peak found above; the returned
                            // X is negative.
                            double res = RadiationRF.Solve(XMax, XMin, false);
                            // The distance is reported as the absolute value of the negative X
                            // offset.
                            SARad.LimitDistance.CalculationValue = System.Math.Abs(res);
                            XMax = res;
                        }
                        catch (RootFinderException)
                        {
                            // When the limit cannot be bracketed or solved, -32766.0 is stored,
                            // and XMax stays as it was for the next limit.
                            SARad.LimitDistance.CalculationValue = -32766.0;
                        }
                    }
                }

                //Noise in general needs a much wider range than radiation
                BrentRootFinder NoiseRF = new BrentRootFinder(new UnaryFunction(CalculateNoiseErrorForX), MAX_SA_ITER, SA_ERROR);
                // The noise search uses a farther bracket end and restarts the outward search from
                // 0.01.
                XMax = -10000.0;
                XMin = -0.01;
                XStep = 10.0;
                double NoiseAtXMin = CalculateNoiseAtX(XMin);

                // The noise limits are searched only if noise at -0.01 exceeds noise at -10.01 by
                // more than 1e-12; otherwise the noise distances keep their current values.
                if (NoiseAtXMin - CalculateNoiseAtX(XMin - XStep) > 0.000000000001)    //Work out starting bounds
                {
                    while (true)
                    {
                        bool XReduced = false;
                        double Temp = CalculateNoiseAtX(XMin - XStep);
                        if (Temp < NoiseAtXMin)
                        {
                            XReduced = true;
                            XStep /= 2.0;
                            if (XStep < SA_ERROR)
                                break;
                        }
                        else
                        {
                            NoiseAtXMin = Temp;
                            XMin -= XStep;
                            if (XReduced)    //Not great
                                XStep /= 2.0;
                        }
                    }

                    // Same ascending, shrinking-bracket scheme as for radiation, applied to the
                    // noise limits.
                    foreach (saNoise SANoise in _SANoise)
                    {
                        if (!SANoise.NoiseLimit.IsUnknown)
                        {
                            _saTarget = SANoise.NoiseLimit.Value;
                            try
                            {
                                double res = NoiseRF.Solve(XMax, XMin, false);
                                SANoise.LimitDistance.CalculationValue = System.Math.Abs(res);
                                XMax = res;
                            }
                            catch (RootFinderException)
                            {
                                SANoise.LimitDistance.CalculationValue = -32766.0;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //Something bad happened - so return to as it was before start
                return;
            }
            finally
            {
                // Restores the wind direction, each recorded tip's azimuth (then recalculates that
                // tip), this stack's azimuth, and each recorded stack's active flag. The
                // ContainsKey checks skip anything the try did not reach.
                TheCase.CalcOptions.ActiveEnvironment.WindDirection.Value = TempWindDir;
                foreach (fswTip ThisTip in TheCase.Tips)
                {
                    if ((ThisTip.OnStack == this) && (ThisTip.IsActive) && TipTemp.ContainsKey(ThisTip.Name))
                    {
                        ThisTip.Theta2.Value = TipTemp[ThisTip.Name];
                        if (ThisTip.IsActive)
                            ThisTip.Calculate(false);
                    }
                }
                // Only the stored azimuth is restored here; CalculateEndOfStack is not rerun in
                // this block.
                _theta2.Value = TempStackTheta2;
                foreach (fswStack OtherStack in TheCase.Stacks)
                {
                    if (OtherStack != this && StackState.ContainsKey(OtherStack.Name))
                        OtherStack.IsActiveV.Value = StackState[OtherStack.Name];
                }
            }
        }

        /// <summary>
        /// Moves the shared receptor to offset X, refreshes its absolute and 3D positions, then
        /// computes radiation with the shield collection. Each call overwrites the receptor's
        /// previous position.
        /// </summary>
        private double CalculateRadiationAtX(double X)
        {
            _rPoint.Location.X.Value = X;
            _rPoint.Location.CalculateAbsCoordinates(false);
            _rPoint.Update3DLocation();
            _rPoint.CalculateRadiation(_sh3D);

            return _rPoint.Radiation.CalculationValue;
        }

        /// <summary>
        /// Positive while the receptor's radiation is below the current limit and negative above
        /// it; Brent solves for the sign change.
        /// </summary>
        private double CalculateRadiationErrorForX(double X)
        {
            double Current = CalculateRadiationAtX(X);
            return _saTarget - Current;
        }

        /// <summary>
        /// Moves the receptor as CalculateRadiationAtX does, but computes noise and returns the
        /// output chosen by the noise basis; a value outside the three cases returns UNKNOWN.
        /// </summary>
        private double CalculateNoiseAtX(double X)
        {
            _rPoint.Location.X.Value = X;
            _rPoint.Location.CalculateAbsCoordinates(false);
            _rPoint.Update3DLocation();
            _rPoint.CalculateNoise(_sh3D);

            double ResultNoise = Constants.Defines.UNKNOWN;
            switch (_noiseBasis.Value)
            {
                case "Noise": ResultNoise = _rPoint.Noise.Value; break;
                case "NoiseA": ResultNoise = _rPoint.NoiseA.Value; break;
                case "Average Noise": ResultNoise = _rPoint.AverageNoise.Value; break;
            }

            return ResultNoise;
        }

        /// <summary>
        /// Uses the same sign rule as the radiation error, so the root is where the chosen noise
        /// equals the current limit.
        /// </summary>
        private double CalculateNoiseErrorForX(double X)
        {
            double Current = CalculateNoiseAtX(X);
            return _saTarget - Current;
        }

        /// <summary>
        /// Pairs one radiation limit, which carries the owner's sort callback and a range of 0 to
        /// 1e9, with its solved distance, which starts UNKNOWN within 0 to 1000.
        /// </summary>
        private class saRadiation
        {
            private dimnumber _radiationLimit;
            public saRadiation(fswObj Owner, double Value, dimnumber.notifyUpdate OnUpdateMethod)
            {
                // Passing the callback here is what re-sorts the owning list when a limit changes.
                _radiationLimit = new dimnumber(Owner, fswFlaresim.UnitMgr.Radiation, Value, 0.0, 1000000000, OnUpdateMethod);
                _limitDistance = new dimnumber(Owner, fswFlaresim.UnitMgr.Length, Constants.Defines.UNKNOWN, 0.0, 1000);
            }
            public dimnumber RadiationLimit { get { return _radiationLimit; } }
            private dimnumber _limitDistance;
            public dimnumber LimitDistance { get { return _limitDistance; } }
        }

        /// <summary>
        /// Noise counterpart of saRadiation, with the limit bounded 0 to 150 and the same
        /// UNKNOWN-start distance.
        /// </summary>
        private class saNoise
        {
            private dimnumber _noiseLimit;
            public saNoise(fswObj Owner, double Value, dimnumber.notifyUpdate OnUpdateMethod)
            {
                _noiseLimit = new dimnumber(Owner, fswFlaresim.UnitMgr.Noise, Value, 0.0, 150.0, OnUpdateMethod);
                _limitDistance = new dimnumber(Owner, fswFlaresim.UnitMgr.Length, Constants.Defines.UNKNOWN, 0.0, 1000);

            }
            public dimnumber NoiseLimit { get { return _noiseLimit; } }
            private dimnumber _limitDistance;
            public dimnumber LimitDistance { get { return _limitDistance; } }
        }

        /// <summary>
        /// Orders known limits ascending and puts unknown ones after them, which the shrinking
        /// bracket in CalculateSterileArea relies on. Example: [UNKNOWN, 5, 2] sorts to [2, 5,
        /// UNKNOWN].
        /// </summary>
        private class SARadiationByLimit : IComparer<saRadiation>
        {
            public int Compare(saRadiation SA1, saRadiation SA2)
            {
                // Two unknown limits compare equal, so their relative order after List.Sort is not
                // defined.
                if (SA1.RadiationLimit.IsUnknown && SA2.RadiationLimit.IsUnknown)
                    return 0;
                if (SA1.RadiationLimit.IsUnknown)
                    return 1;
                if (SA2.RadiationLimit.IsUnknown)
                    return -1;
                return SA1.RadiationLimit.Value.CompareTo(SA2.RadiationLimit.Value);
                
            }
        }

        /// <summary>
        /// Same ordering rule as SARadiationByLimit, applied to noise limits.
        /// </summary>
        private class SANoiseByLimit : IComparer<saNoise>
        {
            public int Compare(saNoise SA1, saNoise SA2)
            {
                if (SA1.NoiseLimit.IsUnknown && SA2.NoiseLimit.IsUnknown)
                    return 0;
                if (SA1.NoiseLimit.IsUnknown)
                    return 1;
                if (SA2.NoiseLimit.IsUnknown)
                    return -1;
                return SA1.NoiseLimit.Value.CompareTo(SA2.NoiseLimit.Value);
            }
        }

        // Case Study
        public List<csVarWrapper> GetInputVars { get { return _csInputVars; } }
        public List<csVarWrapper> GetInputRangeVars { get { return _csInputRangeVars; } }
        public List<csVarWrapper> GetResultVars { get { return _csResultVars; } }
        public List<csActionOption> GetActionOptions { get { return _csActionOptions; } }

        public string SortOrder { get { return _sortOrder; } }

        /// <summary>
        /// Re-sorts all three lists by index number or alphabetically. A repeat of the current
        /// order does nothing, and any other value falls back to index order.
        /// </summary>
        public void Sort(string SortType)
        {
            if (SortType == _sortOrder)
                return;

            switch (SortType)
            {
                case "ByIndex":
                    _csInputVars.Sort(new csWrapperCompareIdx());
                    _csInputRangeVars.Sort(new csWrapperCompareIdx());
                    _csResultVars.Sort(new csWrapperCompareIdx());
                    _sortOrder = "ByIndex";
                    break;
                case "ByAlpha":
                    _csInputVars.Sort(new csWrapperCompare());
                    _csInputRangeVars.Sort(new csWrapperCompare());
                    _csResultVars.Sort(new csWrapperCompare());
                    _sortOrder = "ByAlpha";
                    break;
                default:    //Make sure something sensible
                    _csInputVars.Sort(new csWrapperCompareIdx());
                    _csInputRangeVars.Sort(new csWrapperCompareIdx());
                    _csResultVars.Sort(new csWrapperCompareIdx());
                    _sortOrder = "ByIndex";
                    break;
            }
        }

        /// <summary>
        /// Builds fresh lists every call. The wrappers hold the objects present at call time, so
        /// calling this before RecallFixUp has set the base location would fail on the base's
        /// coordinates. The third argument is the number used by index-order sorting.
        /// </summary>
        public void InitialiseCaseStudy()
        {
            // Whilst we need a list of variables for this Stack the actual Twrapper object is not
            // unique to the calc...its re-initialised each time.

            // Set up the potential input variables - can be placed in _csInputVars list.
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();

            // Variables (+ data to manage 'em)
            _csInputVars.Add(new csVarWrapper("Active", _isactive, 11));
            _csInputVars.Add(new csVarWrapper("Location Northing", _baseLocation.X, 5));
            _csInputVars.Add(new csVarWrapper("Location Easting", _baseLocation.Y, 6));
            _csInputVars.Add(new csVarWrapper("Location Elevation", _baseLocation.Z, 7));
            _csInputVars.Add(new csVarWrapper("Location Radius", _baseLocation.Radius, 8));
            _csInputVars.Add(new csVarWrapper("Location Angle To Horiz.", _baseLocation.Theta1, 9));
            _csInputVars.Add(new csVarWrapper("Location Angle From North", _baseLocation.Theta2, 10));
            _csInputVars.Add(new csVarWrapper("Length", _length, 1));
            _csInputVars.Add(new csVarWrapper("Angle To Horizontal", _theta1, 2));
            _csInputVars.Add(new csVarWrapper("Angle From North", _theta2, 3));
            _csInputVars.Add(new csVarWrapper("Run S.Area Calcs", _runSACalcs, 15));
            _csInputVars.Add(new csVarWrapper("S.Area Elevation", _SAElevation, 16));
            _csInputVars.Add(new csVarWrapper("S.Area Noise Basis", _noiseBasis, 17));
            // Each label is bound to the limit object at that list position at this moment; later
            // sorts move the objects but the wrappers keep the same objects.
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 1", _SARadiation[0].RadiationLimit, 20));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 2", _SARadiation[1].RadiationLimit, 21));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 3", _SARadiation[2].RadiationLimit, 22));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 4", _SARadiation[3].RadiationLimit, 23));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 5", _SARadiation[4].RadiationLimit, 24));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 6", _SARadiation[5].RadiationLimit, 25));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 7", _SARadiation[6].RadiationLimit, 26));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 8", _SARadiation[7].RadiationLimit, 27));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 9", _SARadiation[8].RadiationLimit, 28));
            _csInputVars.Add(new csVarWrapper("S.Area Radiation 10", _SARadiation[9].RadiationLimit, 29));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 1", _SANoise[0].NoiseLimit, 30));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 2", _SANoise[1].NoiseLimit, 31));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 3", _SANoise[2].NoiseLimit, 32));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 4", _SANoise[3].NoiseLimit, 33));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 5", _SANoise[4].NoiseLimit, 34));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 6", _SANoise[5].NoiseLimit, 35));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 7", _SANoise[6].NoiseLimit, 36));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 8", _SANoise[7].NoiseLimit, 37));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 9", _SANoise[8].NoiseLimit, 38));
            _csInputVars.Add(new csVarWrapper("S.Area Noise 10", _SANoise[9].NoiseLimit, 39));

            _csResultVars.Add(new csVarWrapper("Length", _length, 1));
            _csResultVars.Add(new csVarWrapper("End Location Northing", _endOfStack.X, 2));
            _csResultVars.Add(new csVarWrapper("End Location Easting", _endOfStack.Y, 3));
            _csResultVars.Add(new csVarWrapper("End Location Elevation", _endOfStack.Z, 4));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 1", _SARadiation[0].LimitDistance, 10));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 2", _SARadiation[1].LimitDistance, 11));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 3", _SARadiation[2].LimitDistance, 12));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 4", _SARadiation[3].LimitDistance, 13));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 5", _SARadiation[4].LimitDistance, 14));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 6", _SARadiation[5].LimitDistance, 15));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 7", _SARadiation[6].LimitDistance, 16));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 8", _SARadiation[7].LimitDistance, 17));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 9", _SARadiation[8].LimitDistance, 18));
            _csResultVars.Add(new csVarWrapper("S.Area Rad 10", _SARadiation[9].LimitDistance, 19));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 1", _SANoise[0].LimitDistance, 20));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 2", _SANoise[1].LimitDistance, 21));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 3", _SANoise[2].LimitDistance, 22));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 4", _SANoise[3].LimitDistance, 23));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 5", _SANoise[4].LimitDistance, 24));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 6", _SANoise[5].LimitDistance, 25));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 7", _SANoise[6].LimitDistance, 26));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 8", _SANoise[7].LimitDistance, 27));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 9", _SANoise[8].LimitDistance, 28));
            _csResultVars.Add(new csVarWrapper("S.Area Noise 10", _SANoise[9].LimitDistance, 29));


            // Initial sort order - alphabetical.
            _csInputVars.Sort(new csWrapperCompare());
            _csResultVars.Sort(new csWrapperCompare());

            // Next Input range will be the same as normal inputs
            foreach (csVarWrapper TInput in _csInputVars)
            {
                // Only double-typed inputs can take a range, so boolean and text inputs such as
                // Active and Noise Basis are left out.
                if ((ArgType)TInput.VarType == ArgType.DOUBLE) //Only doubles can take a range
                    _csInputRangeVars.Add(TInput);
            }

            //Finally any actions
            InitialiseActions();
        }

        /// <summary>
        /// Initialise the allowed file actions for this object.
        /// </summary>
        private static void InitialiseActions()
        {
            if (_csActionOptions == null)
            {
                _csActionOptions = new List<csActionOption>();
                // One action with two parameters, Radiation and Noise, and three file formats.
                _csActionOptions.Add(new csActionOption("Save Sterile Area Table", "Radiation|Noise", "xls|csv|txt"));
            }
        }

        /// <summary>
        /// Writes a twelve-row, two-column table (header, units, then ten limit rows) for the
        /// chosen parameter and saves it in the chosen format. A parameter other than Radiation or
        /// Noise saves nothing.
        /// </summary>
        public void RunAction(string SaveRoot, csAction TheAction)
        {
            string sFile;

            C1FlexGrid grid = new C1FlexGrid();
            //Setup the Grid   
            grid.Cols.Count = 2;
            grid.Cols.Fixed = 0;
            grid.Rows.Count = 12;
            grid.Cols[0].Width = 100;
            grid.Cols[1].Width = 100;
            // Styles the first two rows, the headings and units, as headers.
            CellRange r = grid.GetCellRange(0, 0, 1, 1);
            r.Style = grids.HeaderStyle;
            // A root ending in a backslash is treated as a folder; otherwise an underscore joins
            // it to the file name. Example: root "run", file "T", option "csv" gives "run_T.csv".
            string sRoot = SaveRoot.EndsWith("\\") ? SaveRoot : SaveRoot + "_";

            switch (TheAction.Parameter)
            {
                case "Radiation":
                    sFile = sRoot + TheAction.FileName + "." + TheAction.Option;

                    grid[0, 0] = "Radiation Limit";
                    grid[0, 1] = "Distance To Limit";
                    grid[1, 0] = fswFlaresim.UnitMgr.Radiation.InterfaceUnit.Symbol;
                    grid[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;

                    // Rows are written in current sorted order, with unit-converted values from
                    // the interface unit symbols in row 1.
                    for (int i = 0; i < 10; i++)
                    {
                        grids.UpdateValue(grid, i + 2, 0, GetRadiationLimit(i), grid[1, 0].ToString(), "sigfig");
                        // Distances that were not solved print as "Limit Not Reached" instead of a
                        // number.
                        if (generics.IsNotSolved(GetRadiationDistance(i).Value))
                            grid[i + 2, 1] = "Limit Not Reached";
                        else
                            grids.UpdateValue(grid, i + 2, 1, GetRadiationDistance(i), grid[1, 1].ToString(), "sigfig");
                    }

                    grids.SaveGrid(sFile, TheAction.Option, grid);
                    break;
                case "Noise":
                    sFile = sRoot + TheAction.FileName + "." + TheAction.Option;

                    // The noise heading names the chosen noise basis, such as "NoiseA Limit".
                    grid[0, 0] = _noiseBasis.Value + " Limit";
                    grid[0, 1] = "Distance To Limit";
                    grid[1, 0] = fswFlaresim.UnitMgr.Noise.InterfaceUnit.Symbol;
                    grid[1, 1] = fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol;
                    for (int i = 0; i < 10; i++)
                    {
                        grids.UpdateValue(grid, i + 2, 0, GetNoiseLimit(i), grid[1, 0].ToString(), "sigfig");
                        if (generics.IsNotSolved(GetNoiseDistance(i).Value))
                            grid[i + 2, 1] = "Limit Not Reached";
                        else
                            grids.UpdateValue(grid, i + 2, 1, GetNoiseDistance(i), grid[1, 1].ToString(), "sigfig");
                    }
                    grids.SaveGrid(sFile, TheAction.Option, grid);
                    break;
            }
        }
    }
}
