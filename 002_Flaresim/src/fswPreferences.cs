/*
 * Holds the program-wide preferences: data and layout file locations, display and logging options,
 * isopleth plot settings, ten sterile-area radiation and noise limits, and a shared list of unit
 * sets with one active set. SetDefaults creates the unit-set list that every unit-set method and
 * XmlRead search, so it has to run before them. GetDefaultFileLocations resolves file paths from a
 * Preferences.xml if one is found, and XmlRead overlays a saved preferences document section by
 * section; XmlSave writes the same sections back. XmlReadCaseUnit and XmlSaveCaseUnit carry a unit
 * set inside a case element. Several setters push their value into shared program state, and a
 * lazily created viewPreferences form displays the settings.
 */
namespace Flaresim
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using Flaresim.ErrorHandling;
    public class fswPreferences
    {
        /// <summary>
        /// Full path of the Preferences.xml found by GetDefaultFileLocations, or empty when none
        /// was found; it is exposed read-only as PreferencesFile.
        /// </summary>
        private string _prefFile = "";
        /// <summary>
        /// The settings form, created on the first ViewData call and dropped by CloseView.
        /// </summary>
        private viewPreferences _prefView;
        /// <summary>
        /// Both unit-set fields are static, so every instance shares one list and one counter. The
        /// counter grows with each added set and supplies the numeric suffix when a loaded set's
        /// name clashes with an existing one.
        /// </summary>
        private static int _unitSetCount;
        private static List<unitSet> _unitSets;
        private string _unitsFile = "";
        private string _componentsFile = "";
        private string _reportLayout = "";
        private string _graphLayout = "";
        private string _wizardHelp = "";
        private string _logFile = "";
        /// <summary>
        /// Unlike the other path fields this one starts as null until GetDefaultFileLocations or
        /// XmlRead assigns it.
        /// </summary>
        private string _pipeSchedules;
        private string _noiseCurves = "";
        private string _DPCurves = "";
        private string _drumLayout = "";
        private string _sealLayout = "";
        /// <summary>
        /// Folder used to build CalbeBexFile; the setter and the built-in defaults store it with a
        /// trailing backslash so the DLL name can be appended directly.
        /// </summary>
        private string _calbeBexLocation = "";
        private double _plotHeight;
        private double _plotXSize;
        private double _plotYSize;
        private unitSet _activeUnitSet;
        /// <summary>
        /// Eight plot slots, indexed in the order XmlRead and XmlSave use: 0 radiation, 1 noise, 2
        /// temperature, 3 concentration, 4 dispersion, 5 wind rose, 6 dispersion ppm, 7 jet
        /// dispersion LEL.
        /// </summary>
        private fswIsoPlotOptions[] _plotOptions;
        private bool _useWizard;
        private bool _useFormat;
        private bool _useErrorLog;
        private bool _newCaseMax;
        private bool _USScreenFormat;
        private bool _saveIsoplethData;
        private bool _recallGraphicPrinter;
        private bool _checkForUpdates;
        /// <summary>
        /// Ten limits in each array, held in internal units after conversion by the setters, with
        /// Constants.Defines.UNKNOWN marking an unused slot; the setters re-sort the whole array
        /// after each change.
        /// </summary>
        private double[] _saRadiation;
        private double[] _saNoise;

        /// <summary>
        /// The unit-set list, plot sizes and default limits are left to SetDefaults. Each plot slot
        /// gets an fswIsoPlotOptions with no owner, and UseErrorLog is assigned through its
        /// property so fsexFlaresimException.LogFlag starts in step with the field.
        /// </summary>
        public fswPreferences()
        {
            _plotOptions = new fswIsoPlotOptions[8];
            for (int Idx = 0; Idx < 8; Idx++)
            {
                _plotOptions[Idx] = new fswIsoPlotOptions((fswObj)null);
            }
            _useWizard = true;
            _useFormat = false;
            _USScreenFormat = true;
            _recallGraphicPrinter = true;
            UseErrorLog = false;
            _checkForUpdates = true;
            _saRadiation = new double[10];
            _saNoise = new double[10];
            for (int Idx = 0; Idx < 10; Idx++)
            {
                _saRadiation[Idx] = Constants.Defines.UNKNOWN;
                _saNoise[Idx] = Constants.Defines.UNKNOWN;
            }
        }

        public List<unitSet> UnitSetList
        {
            get { return _unitSets; }
        }

        public unitSet ActiveUnitSet
        {
            set
            {
                // A set is applied only when a different reference is assigned, so assigning the
                // current set again does nothing. If ApplyUnitSet reports failure, Default SI
                // becomes active and is applied, and the result of that second apply is not
                // checked.
                if (value != _activeUnitSet)
                {
                    _activeUnitSet = value;
                    if (!_activeUnitSet.ApplyUnitSet())
                    {
                        _activeUnitSet = GetUnitSet("Default SI");
                        _activeUnitSet.ApplyUnitSet();
                    }
                }
            }
            get { return _activeUnitSet; }
        }

        public string UnitsFile
        {
            set { _unitsFile = value; }
            get { return _unitsFile; }
        }

        public string ComponentsFile
        {
            set { _componentsFile = value; }
            get { return _componentsFile; }
        }

        public string ReportLayout
        {
            set { _reportLayout = value; }
            get { return _reportLayout; }
        }

        public string GraphLayout
        {
            set { _graphLayout = value; }
            get { return _graphLayout; }
        }

        public string WizardHelpFile
        {
            set { _wizardHelp = value; }
            get { return _wizardHelp; }
        }

        public string LogFile
        {
            set
            {
                _logFile = value;
                // Every write also updates fsexFlaresimException.LogFile, which is why
                // GetDefaultFileLocations and XmlRead assign through this property rather than the
                // field.
                fsexFlaresimException.LogFile = value;
            }
            get { return _logFile; }
        }

        public string PipeSchedules
        {
            get { return _pipeSchedules; }
            set { _pipeSchedules = value; }
        }

        public string NoiseCurves
        {
            get { return _noiseCurves; }
            set { _noiseCurves = value; }
        }

        public string DPCurves
        {
            get { return _DPCurves; }
            set { _DPCurves = value; }
        }

        public string DrumLayout
        {
            get { return _drumLayout; }
            set { _drumLayout = value; }
        }

        public string SealLayout
        {
            get { return _sealLayout; }
            set { _sealLayout = value; }
        }

        public string CalbeBexFile
        {
            set
            {
                // Keeps only the folder part with its trailing backslash: for C:\x\seapkg.dll
                // LastIndexOf gives 4 and C:\x\ is stored. A value with no backslash, or with its
                // only backslash at index 0, leaves the stored folder unchanged.
                int i = value.LastIndexOf("\\");
                if (i > 0)
                {
                    _calbeBexLocation = value.Substring(0, i + 1);
                }
            }
            // Always appends seapkg.dll to the stored folder, so with an empty folder the result
            // is the bare file name.
            get { return _calbeBexLocation + "seapkg.dll"; }
        }

        public string CalbeBexDir
        {
            get { return _calbeBexLocation; }
        }

        public bool UseWizard
        {
            set { _useWizard = value; }
            get { return _useWizard; }
        }

        public bool UseFormat
        {
            set
            {
                _useFormat = value;
                // fswFlaresim.UpdateCases runs after every assignment, even when the value has not
                // changed.
                fswFlaresim.UpdateCases();
            }
            get { return _useFormat; }
        }

        public bool UseErrorLog
        {
            set
            {
                _useErrorLog = value;
                fsexFlaresimException.LogFlag = value;
            }
            get { return _useErrorLog; }
        }

        public bool NewCaseMax
        {
            set { _newCaseMax = value; }
            get { return _newCaseMax; }
        }

        public bool CheckForUpdates
        {
            set { _checkForUpdates = value; }
            get { return _checkForUpdates; }
        }

        public double PlotHeight
        {
            // Read-only; only SetDefaults and XmlRead assign it.
            get { return _plotHeight; }
        }

        public double PlotXSize
        {
            set { _plotXSize = value; }
            get { return _plotXSize; }
        }

        public double PlotYSize
        {
            set { _plotYSize = value; }
            get { return _plotYSize; }
        }

        public fswIsoPlotOptions[] PlotOptions
        {
            // Returns the array itself, so callers edit the stored plot options directly.
            get { return _plotOptions; }
        }

        public string PreferencesFile
        {
            get { return _prefFile; }
        }

        public bool USScreenFormat
        {
            set
            {
                _USScreenFormat = value;
                // True selects the en-US culture and false selects globals.ForceCulture, then
                // cases are updated; XmlRead assigns through this property so a loaded value takes
                // effect at once.
                generics.SetScreenFormat(_USScreenFormat ? "en-US" : globals.ForceCulture);
                fswFlaresim.UpdateCases();
            }

            get { return _USScreenFormat; }
        }

        public bool RecallGraphicPrinter
        {
            get { return _recallGraphicPrinter; }
            set { _recallGraphicPrinter = value; }
        }

        public bool SaveIsoplethData
        {
            get { return _saveIsoplethData; }
            set { _saveIsoplethData = value; }
        }

        public double[] SARadiationLimits
        {
            // Returns the stored array in internal units, in the order left by the last sort in
            // SetSARadLimit.
            get { return _saRadiation; }
        }

        public string GetSARadLimit(int Idx)
        {
            // Converts the stored internal value to the current interface radiation unit and
            // formats it with the sigfig style; an index of 10 or more yields formatted UNKNOWN
            // instead of reading the array.
            double rad = Idx < 10 ? dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Radiation, _saRadiation[Idx]) : Constants.Defines.UNKNOWN;
            return generics.ExtendedFormatDbl(rad, "sigfig");
        }

        public void SetSARadLimit(int Idx, string Value)
        {
            if (Idx < 10)
            {
                try
                {
                    // An empty string clears the slot to UNKNOWN. Otherwise the text is parsed,
                    // converted from the current interface unit to internal units, and checked
                    // against 0 to 1e9 in internal units.
                    if (Value == "")
                    {
                        _saRadiation[Idx] = Constants.Defines.UNKNOWN;
                    }
                    else
                    {
                        double d = generics.ExtendedExtractDbl(Value);
                        d = dimnumber.FromInterfaceUnits(fswFlaresim.UnitMgr.Radiation, d);
                        if (d < 0.0 || d > 1.0e+09)
                        {
                            // This exception is caught just below and discarded, so a rejected
                            // value leaves the slot as it was; any other failure, such as text
                            // that cannot be parsed, clears the slot to UNKNOWN instead.
                            throw new fsexFlaresimException("Value outside allowed range of 0 to 1e9 W/m2");
                        }
                        _saRadiation[Idx] = d;
                    }
                }
                catch (fsexFlaresimException)
                {
                }
                catch (Exception)
                {
                    _saRadiation[Idx] = Constants.Defines.UNKNOWN;
                }
                // The sort runs after every accepted, rejected or cleared value, so the value just
                // set may end up at another index; an index of 10 or more skips the whole body,
                // sort included.
                Array.Sort(_saRadiation, generics.SortDouble);
            }
        }

        public double[] SANoiseLimits
        {
            get { return _saNoise; }
        }

        public string GetSANoiseLimit(int Idx)
        {
            // Same as GetSARadLimit but converted with the interface noise unit.
            double noise = Idx < 10 ? dimnumber.ToInterfaceUnits(fswFlaresim.UnitMgr.Noise, _saNoise[Idx]) : Constants.Defines.UNKNOWN;
            return generics.ExtendedFormatDbl(noise, "sigfig");
        }

        public void SetSANoiseLimit(int Idx, string Value)
        {
            if (Idx < 10)
            {
                try
                {
                    if (Value == "")
                    {
                        _saNoise[Idx] = Constants.Defines.UNKNOWN;
                    }
                    else
                    {
                        double d = generics.ExtendedExtractDbl(Value);
                        d = dimnumber.FromInterfaceUnits(fswFlaresim.UnitMgr.Noise, d);
                        // Same rules as SetSARadLimit with a range of 0 to 150 in internal noise
                        // units: an out-of-range value is discarded by the next catch, other
                        // failures clear the slot, and the array is re-sorted either way.
                        if (d < 0.0 || d > 150.0)
                        {
                            throw new fsexFlaresimException("Value outside allowed range of 0 to 150 Db");
                        }
                        else
                        {
                            _saNoise[Idx] = d;
                        }
                    }
                }
                catch (fsexFlaresimException)
                {
                }
                catch (Exception)
                {
                    _saNoise[Idx] = Constants.Defines.UNKNOWN;
                }
                Array.Sort(_saNoise, generics.SortDouble);
            }
        }

        /// <summary>
        /// Creates the form on first use, shows it and returns it as a Control for the caller to
        /// host. The same form is reused on later calls until CloseView drops it.
        /// </summary>
        public Control ViewData()
        {
            if (_prefView == null)
            {
                _prefView = new viewPreferences(this);
            }
            else if (!_prefView.Visible || _prefView.WindowState == FormWindowState.Minimized)
            {
                UpdateView(globals.fswUpdateViewEnum.uvAll);
            }
            _prefView.Show();
            return _prefView;
        }

        /// <summary>
        /// Does nothing when no form exists or it is hidden or minimized. uvAll refreshes both
        /// references and data, while uvReferences and uvData refresh only their own part.
        /// </summary>
        public void UpdateView(globals.fswUpdateViewEnum Scope)
        {
            if (_prefView == null)
            {
                return;
            }
            else
            {
                if (!_prefView.Visible || _prefView.WindowState == FormWindowState.Minimized) { return; }
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvReferences) { _prefView.UpdateReferences(); }
                if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData) { _prefView.UpdateData(); }
            }
        }

        /// <summary>
        /// Detaches the form from its MDI parent and drops the reference so the next ViewData
        /// builds a fresh one; it must be called only while a form exists, since with none the
        /// first line throws a NullReferenceException.
        /// </summary>
        public void CloseView()
        {
            _prefView.MdiParent = null;
            _prefView = null;
        }

        /// <summary>
        /// Returns the name actually given. If another set already uses NewName, digits from 1
        /// upward are appended until a free name is found: with Metric and Metric1 taken, the
        /// active set becomes Metric2. Renaming to the current name returns at once.
        /// </summary>
        public string RenameActiveUnitSet(string NewName)
        {
            unitSet myUnitSet;
            int MySetCount;
            if (NewName == _activeUnitSet.Name)
            {
                return _activeUnitSet.Name;
            }
            myUnitSet = GetUnitSet(NewName);
            if (myUnitSet != null)
            {
                MySetCount = 0;
                do
                {
                    MySetCount++;
                    myUnitSet = GetUnitSet(NewName + MySetCount.ToString("0"));
                }
                while (myUnitSet != null);
                _activeUnitSet.Name = NewName + MySetCount.ToString("0");
            }
            else
            {
                _activeUnitSet.Name = NewName;
            }
            return _activeUnitSet.Name;
        }

        /// <summary>
        /// unitSetInfo is a set name optionally followed by '=' and item text. Only Symmetry Unit
        /// Set uses the text after '=', and for that name it must be present, since items[1]
        /// otherwise throws IndexOutOfRangeException.
        /// </summary>
        public string SetCustomUnitSet(string unitSetInfo)
        {
            unitSet myUnitset = null;
            string returnMsg = "";

            string[] items = unitSetInfo.Split('=');
            string unitSetName = items[0];

            List<unitSet> unitSetFound =
                _unitSets.FindAll(delegate (unitSet u) { return u.Name == unitSetName; });

            // An unknown name, or Symmetry Unit Set on every call, produces a fresh copy of
            // Default SI under the requested name; any other known name reuses the first set with
            // that name.
            if (unitSetFound.Count == 0 || unitSetName == "Symmetry Unit Set")
            {
                // CloneUnitSet makes the copy active, which is why ActiveUnitSet here is the new
                // set; the rename then replaces its generated Unit SetN name.
                CloneUnitSet(GetUnitSet("Default SI"));
                myUnitset = ActiveUnitSet;
                myUnitset.Name = unitSetName;
            }
            else
            {
                myUnitset = unitSetFound[0];
            }

            if (unitSetName == "Symmetry Unit Set")
            {
                returnMsg = SetSymUnitSet(myUnitset, items[1]);
            }

            // The setter skips ApplyUnitSet when the set is already active, as it is after a
            // clone, so the explicit call is what applies the items SetSymUnitSet has just
            // changed.
            ActiveUnitSet = myUnitset;
            ActiveUnitSet.ApplyUnitSet();

            // Empty for every name except Symmetry Unit Set, which returns the message built by
            // SetSymUnitSet.
            return returnMsg;
        } //end setCustomUnitSet

        public string SetSymUnitSet(unitSet cusUnitSet, string unitSetItems)
        {
            // Expected format: Item1:Unit1:Precision1|Item2:Unit2:Precision2|...|ItemN:UnitN:PrecisionN

            // Initial string to be appended to if invalid unit is supplied.
            //  OK is expected to be the return string if everything goes OK.
            //  Empty return string implies failure.
            string returnMsg = "OK:";

            string[] eachUnitSetItem = unitSetItems.Split('|');

            // The loop stops one piece short of the split count, so text after the last '|' is
            // never processed; with a trailing '|', as in temperature:K:0.0|length:m:0.00|, that
            // last piece is empty and both items are handled.
            for (int i = 0; i < eachUnitSetItem.Count() - 1; i++)
            {
                // Each processed piece needs three fields, item, unit and precision; with fewer,
                // the index accesses below throw.
                string[] unitSetItems2 = eachUnitSetItem[i].Split(':');
                string item = unitSetItems2[0];

                // A mass entry does not set a mass item itself; it switches five derived mass
                // quantities to lb-based or kg-based units with fixed formats and ignores the
                // precision field. A unit other than lb or kg changes nothing.
                if (item == "mass")
                {
                    if (unitSetItems2[1] == "lb")
                    {
                        cusUnitSet.UpdateItem("mass_per_area", "lb/ft2", "####0.0");
                        cusUnitSet.UpdateItem("mass_mass", "lb/lb", "###0.00000");
                        cusUnitSet.UpdateItem("mass_mole", "lb/Sm3", "###0.00000");
                        cusUnitSet.UpdateItem("mass_heat", "lb/MMBtu", "###0.0000000");
                        cusUnitSet.UpdateItem("mass_conc", "lb/ft3", "#0.0000000");
                    }
                    else if (unitSetItems2[1] == "kg")
                    {
                        cusUnitSet.UpdateItem("mass_per_area", "kg/m2", "####0.0");
                        cusUnitSet.UpdateItem("mass_mass", "kg/kg", "###0.00000");
                        cusUnitSet.UpdateItem("mass_mole", "kg/Nm3", "###0.00000");
                        cusUnitSet.UpdateItem("mass_heat", "kg/GJ", "###0.0000000");
                        cusUnitSet.UpdateItem("mass_conc", "kg/m3", "#0.0000000");
                    }
                }
                else
                {
                    // Default the units to what the item currently has if an invalid
                    //  unit is provided.
                    quantity itemQuantity = fswFlaresim.UnitMgr.GetQuantity(item);
                    // Every other item must name a quantity known to fswFlaresim.UnitMgr, whose
                    // unit list is searched for the requested symbol.
                    unit itemUnit = itemQuantity.UnitList.GetUnit(unitSetItems2[1]);
                    if (itemUnit == null)
                    {
                        string symbol = cusUnitSet.GetItem(item).Symbol;
                        if (item == "temperature")
                        {
                            // The temperature symbol doesn't really make sense, override to look
                            // better.
                            symbol = "C";
                        }

                        // Display only more obvious/common items with an error.
                        if (item == "temperature" ||
                            item == "length" ||
                            item == "heat_flux_density")
                        {
                            // Each unsupported unit among these three appends its own sentence, so
                            // several can follow OK: with no separator between them; other items
                            // are replaced without a message.
                            returnMsg +=
                                "Isopleth unit '" + unitSetItems2[1] + "' is not supported. '" + symbol + "' is used instead.";
                        }

                        unitSetItems2[1] = symbol;
                    }

                    // The precision field is passed through as given, whether the requested unit
                    // was accepted or replaced.
                    cusUnitSet.UpdateItem(item, unitSetItems2[1], unitSetItems2[2]);
                }
            }

            return returnMsg;
        } //end SetSymUnitSet

        /// <summary>
        /// Trims only the searched name, not the stored names, and returns the first match in list
        /// order or null: ' Default SI ' finds Default SI, but a stored name with trailing spaces
        /// is never matched.
        /// </summary>
        public unitSet GetUnitSet(string TheSetName)
        {
            List<unitSet> unitSetFound =
                 _unitSets.FindAll(delegate (unitSet u) { return u.Name == TheSetName.Trim(); });
            if (unitSetFound.Count > 0)
            {
                return unitSetFound[0];
            }
            return null;
        }

        /// <summary>
        /// Picks the first free name Unit SetN from N = 1, with no space before the number: if Unit
        /// Set1 and Unit Set2 exist, the copy is Unit Set3. The copy is built from TheSet, added,
        /// made active through the property so it is applied, and the form is refreshed.
        /// </summary>
        public void CloneUnitSet(unitSet TheSet)
        {
            unitSet newset;
            int MySetCount = 0;
            do
            {
                MySetCount++;
                newset = GetUnitSet("Unit Set" + MySetCount.ToString("0"));
            }
            while (newset != null);

            newset = new unitSet("Unit Set" + MySetCount.ToString("0"), TheSet);
            _unitSets.Add(newset);
            _unitSetCount++;
            ActiveUnitSet = newset;
            UpdateView(globals.fswUpdateViewEnum.uvAll);
        }

        /// <summary>
        /// Removes the set and makes Default SI active. If Default SI was already active the setter
        /// applies nothing; if the removed set was active, Default SI is applied.
        /// </summary>
        public void DeleteUnitSet(unitSet TheSet)
        {
            _unitSets.Remove(TheSet);
            ActiveUnitSet = GetUnitSet("Default SI");
            UpdateView(globals.fswUpdateViewEnum.uvAll);
        }

        public void GetDefaultFileLocations()
        {
            // Preferences.xml is searched first in the application data folder, then beside the
            // executable.
            FileInfo f = new FileInfo(fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Preferences.xml");
            if (!f.Exists)
            {
                f = new FileInfo(fswFlaresim.ExePath + "\\Preferences.xml");
            }

            // With no file found, every path takes its default file in the application data
            // folder, the CalbeBex folder is cleared, and the method returns before any of the
            // normalising below.
            if (!f.Exists)
            {
                _prefFile = "";
                _unitsFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Units.xml";
                _componentsFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "LibraryComponents.xml";
                _reportLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Flaresim.xsl";
                _graphLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "1 Stack, 2 Tips, No Grid.lay";
                _wizardHelp = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "WizardHelp.xml";
                LogFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "FSWErrorLog.log";
                _pipeSchedules = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "PipeSizes.xml";
                _noiseCurves = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "NoiseCurves.xml";
                _DPCurves = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "DPCurves.xml";
                _drumLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Standard KO Drum, No Grid.dly";
                _sealLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Standard Seal Drum, No Grid.sly";
                _calbeBexLocation = "";
                return;
            }

            //Update preferences file reference
            _prefFile = f.FullName;

            //Use to get the file locations from the XML
            XElement root = XDocument.Load(_prefFile).Root;
            // Unlike XmlRead, the root element name is not checked here. When FileLocations
            // exists, its first six children are dereferenced directly and must be present; the
            // remaining ones are optional and become null when absent.
            XElement fileLocations = root.Element("FileLocations");
            if (fileLocations != null)
            {
                _unitsFile = fileLocations.Element("Units").Value;
                _componentsFile = fileLocations.Element("ComponentLibrary").Value;
                _reportLayout = fileLocations.Element("ReportLayout").Value;
                _graphLayout = fileLocations.Element("GraphLayout").Value;
                _wizardHelp = fileLocations.Element("WizardHelp").Value;
                LogFile = fileLocations.Element("LogFile").Value;
                _pipeSchedules = fileLocations.Element("PipeSchedules")?.Value;
                _noiseCurves = fileLocations.Element("NoiseCurves")?.Value;
                _DPCurves = fileLocations.Element("DPCurves")?.Value;
                _drumLayout = fileLocations.Element("DrumLayout")?.Value;
                _sealLayout = fileLocations.Element("SealLayout")?.Value;
                _calbeBexLocation = fileLocations.Element("CalbeBexLocation")?.Value;
            }

            // Each path is normalised the same way: null or empty gives the default file in the
            // application data folder, and a value with no backslash is taken as a bare file name
            // there, so MyUnits.xml becomes AppFolderPath + FSWAppFolder + MyUnits.xml. A value
            // containing a backslash is kept unchanged.
            if (_unitsFile == null || _unitsFile == "")
            {
                _unitsFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Units.xml";
            }
            else if (!_unitsFile.Contains("\\"))
            {
                _unitsFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _unitsFile;
            }
            if (_componentsFile == null || _componentsFile == "")
            {
                _componentsFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "LibraryComponents.xml";
            }
            else if (!_componentsFile.Contains("\\"))
            {
                _componentsFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _componentsFile;
            }
            if (_reportLayout == null || _reportLayout == "")
            {
                _reportLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Flaresim.xsl";
            }
            else if (!_reportLayout.Contains("\\"))
            {
                _reportLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _reportLayout;
            }
            if (_graphLayout == null || _graphLayout == "")
            {
                _graphLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "1 Stack, 2 Tips, No Grid.lay";
            }
            else if (!_graphLayout.Contains("\\"))
            {
                _graphLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _graphLayout;
            }
            if (_wizardHelp == null || _wizardHelp == "")
            {
                _wizardHelp = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "WizardHelp.xml";
            }
            else if (!_wizardHelp.Contains("\\"))
            {
                _wizardHelp = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _wizardHelp;
            }
            // The log path is assigned through LogFile so fsexFlaresimException follows the
            // resolved path.
            if (_logFile == null || _logFile == "")
            {
                LogFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "FSWErrorLog.log";
            }
            else if (!_logFile.Contains("\\"))
            {
                LogFile = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _logFile;
            }
            if (_pipeSchedules == null || _pipeSchedules == "")
            {
                _pipeSchedules = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "PipeSizes.xml";
            }
            else if (!_pipeSchedules.Contains("\\"))
            {
                _pipeSchedules = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _pipeSchedules;
            }
            if (_noiseCurves == null || _noiseCurves == "")
            {
                _noiseCurves = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "NoiseCurves.xml";
            }
            else if (!_noiseCurves.Contains("\\"))
            {
                _noiseCurves = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _noiseCurves;
            }
            if (_DPCurves == null || _DPCurves == "")
            {
                _DPCurves = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "DPCurves.xml";
            }
            else if (!_DPCurves.Contains("\\"))
            {
                _DPCurves = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _DPCurves;
            }
            if (_drumLayout == null || _drumLayout == "")
            {
                _drumLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Standard KO Drum, No Grid.dly";
            }
            else if (!_drumLayout.Contains("\\"))
            {
                _drumLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _drumLayout;
            }
            if (_sealLayout == null || _sealLayout == "")
            {
                _sealLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + "Standard Seal Drum, No Grid.sly";
            }
            else if (!_sealLayout.Contains("\\"))
            {
                _sealLayout = fswFlaresim.AppFolderPath + globals.FSWAppFolder + _sealLayout;
            }
            if (_calbeBexLocation == null || _calbeBexLocation == "")
            {
                if (fswFlaresim.InDevEnv)
                {
                    // With no configured location, the thermo folder depends on how the program is
                    // running: a development tree, a Symmetry install, or a standalone executable.
                    // Each path ends in a backslash so that CalbeBexFile can append the DLL name.
                    _calbeBexLocation = fswFlaresim.ExePath +
                                                "\\..\\..\\..\\..\\..\\..\\vmgdb\\";
                }
                else if (fswFlaresim.InSymmetryInstallation)
                {
                    _calbeBexLocation = fswFlaresim.ExePath +
                                                "\\..\\vsimcom\\";
                }
                else
                {
                    _calbeBexLocation = fswFlaresim.ExePath +
                                                "\\";
                }
            }
            else if (!_calbeBexLocation.Contains("\\"))
            {
                // A bare CalbeBex name is resolved against the executable folder rather than the
                // application data folder.
                _calbeBexLocation = fswFlaresim.ExePath + "\\" + _calbeBexLocation;
            }
        }

        /// <summary>
        /// Any failure from XmlRead is swallowed, and fields XmlRead assigned before the failure
        /// keep their new values. UpdateCases runs only when the whole read succeeds.
        /// </summary>
        public void ReadFile(string PrefFile)
        {
            try
            {
                XmlRead(PrefFile);
                fswFlaresim.UpdateCases();
            }
            catch (Exception)
            {
                //Don't do anything. Just use defaults.
            }
        }

        /// <summary>
        /// Every save error is swallowed here, so callers get no signal of failure; XmlSave itself
        /// raises an fsexFileException.
        /// </summary>
        public void SaveFile(string PrefFile)
        {
            try
            {
                XmlSave(PrefFile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Overlays a saved document onto the current settings; a missing section leaves its
        /// current values unchanged. It needs the unit-set list from SetDefaults. An
        /// fsexFileException passes through unchanged and any other exception is wrapped in one, so
        /// callers see a single exception type.
        /// </summary>
        public void XmlRead(string PrefFile)
        {
            try
            {
                XDocument doc = XDocument.Load(PrefFile);

                // Only a document whose root is Flaresim2026Preferences is accepted; any other
                // root fails before any field is touched.
                XElement root = doc.Element("Flaresim2026Preferences");
                if (root == null)
                {
                    throw new fsexFileException("File does not appear to be a valid preference file");
                }

                XElement locationNode = root.Element("FileLocations");
                if (locationNode != null)
                {
                    _unitsFile = locationNode.Element("Units").Value;
                    _componentsFile = locationNode.Element("ComponentLibrary").Value;
                    _reportLayout = locationNode.Element("ReportLayout").Value;
                    _graphLayout = locationNode.Element("GraphLayout").Value;
                    _wizardHelp = locationNode.Element("WizardHelp").Value;
                    LogFile = locationNode.Element("LogFile").Value;
                    _pipeSchedules = locationNode.Element("PipeSchedules")?.Value;
                    _noiseCurves = locationNode.Element("NoiseCurves")?.Value;
                    _DPCurves = locationNode.Element("DPCurves")?.Value;
                    _drumLayout = locationNode.Element("DrumLayout")?.Value;
                    // CalbeBexLocation is written on save but not read back here. It comes only
                    // from GetDefaultFileLocations.
                    _sealLayout = locationNode.Element("SealLayout")?.Value;
                }

                XElement optionsNode = root.Element("Options");
                if (optionsNode != null)
                {
                    // Missing options fall back to the default given to generics.ReadBoolean.
                    // UseErrorLog and USScreenFormat go through their properties so the logging
                    // flag and the screen culture change at once; the rest are plain field writes.
                    _useWizard = generics.ReadBoolean(optionsNode, "UseSetupWizard", true);
                    _useFormat = generics.ReadBoolean(optionsNode, "UseFormat", false);
                    UseErrorLog = generics.ReadBoolean(optionsNode, "UseErrorLog", false);
                    _newCaseMax = generics.ReadBoolean(optionsNode, "NewCaseMax", false);
                    USScreenFormat = generics.ReadBoolean(optionsNode, "UseUSScreenFormat", true);
                    _recallGraphicPrinter = generics.ReadBoolean(optionsNode, "RecallGraphicPrinter", true);
                    _saveIsoplethData = generics.ReadBoolean(optionsNode, "SaveIsoplethData", false);
                    _checkForUpdates = generics.ReadBoolean(optionsNode, "CheckForUpdates", true);
                }

                XElement plotsNode = root.Element("PlotData");
                if (plotsNode != null)
                {
                    // The three size attributes must be present whenever PlotData exists. Each
                    // plot element is optional and is read with its quantity and the allowed value
                    // range passed to fswIsoPlotOptions.XmlRead.
                    _plotHeight = generics.ReadFileDbl(plotsNode.Attribute("PlotHeight").Value);
                    _plotXSize = generics.ReadFileDbl(plotsNode.Attribute("XSize").Value);
                    _plotYSize = generics.ReadFileDbl(plotsNode.Attribute("YSize").Value);

                    XElement plotNode = plotsNode.Element("RadiationPlot");
                    if (plotNode != null)
                    {
                        _plotOptions[0].XmlRead(plotNode, fswFlaresim.UnitMgr.Radiation, 0.0, 1.0e+09);
                    }
                    plotNode = plotsNode.Element("NoisePlot");
                    if (plotNode != null)
                    {
                        _plotOptions[1].XmlRead(plotNode, fswFlaresim.UnitMgr.Noise, 0.0, 150.0);
                    }
                    plotNode = plotsNode.Element("TemperaturePlot");
                    if (plotNode != null)
                    {
                        _plotOptions[2].XmlRead(plotNode, fswFlaresim.UnitMgr.Temperature, 0.01, 2000.0);
                    }
                    plotNode = plotsNode.Element("ConcentrationPlot");
                    if (plotNode != null)
                    {
                        _plotOptions[3].XmlRead(plotNode, fswFlaresim.UnitMgr.MoleFraction, 0.0, 1.0);
                    }
                    plotNode = plotsNode.Element("DispersionPlot");
                    if (plotNode != null)
                    {
                        _plotOptions[4].XmlRead(plotNode, fswFlaresim.UnitMgr.MassConc, 0.0, 1.0);
                    }
                    plotNode = plotsNode.Element("WindRosePlot");
                    if (plotNode != null)
                    {
                        _plotOptions[5].XmlRead(plotNode, fswFlaresim.UnitMgr.Radiation, 0.0, 1.0e+09);
                    }
                    plotNode = plotsNode.Element("DispersionPlotPpm");
                    if (plotNode != null)
                    {
                        _plotOptions[6].XmlRead(plotNode, fswFlaresim.UnitMgr.TraceVolumeConc, 0.0, 1.0);
                    }
                    plotNode = plotsNode.Element("JetDispersionPlotLel");
                    if (plotNode != null)
                    {
                        // The LEL plot passes the current bounds of its own first contour as the
                        // allowed range, so it is checked against whatever range that contour
                        // already holds.
                        _plotOptions[7].XmlRead(plotNode, fswFlaresim.UnitMgr.Percent, _plotOptions[7].Contour[0].Value.Lower, _plotOptions[7].Contour[0].Value.Upper);
                    }
                }

                XElement saNode = root.Element("SterileAreaLimits");
                if (saNode != null)
                {
                    IEnumerable<XElement> lstSA =
                        from sal in saNode.Elements("SALimit")
                        select sal;
                    // Limits are loaded only when exactly ten SALimit elements exist, in document
                    // order; any other count keeps the current arrays. Loaded values are taken as
                    // internal units and are not re-sorted.
                    if (lstSA.Count() == 10)
                    {
                        int Idx = 0;
                        foreach (XElement sal in lstSA)
                        {
                            _saRadiation[Idx] = generics.ReadFileDbl(sal.Attribute("R").Value);
                            _saNoise[Idx] = generics.ReadFileDbl(sal.Attribute("N").Value);
                            Idx++;
                        }
                    }
                }

                XElement unitSetsNode = root.Element("UnitSetCollection");

                if (unitSetsNode != null)
                {
                    // The ActiveUnitSet attribute must be present whenever UnitSetCollection
                    // exists.
                    string activeUnitSetName = unitSetsNode.Attribute("ActiveUnitSet").Value;

                    IEnumerable<XElement> lstUS =
                        from unitset in unitSetsNode.Elements("UnitSet")
                        select unitset;
                    foreach (XElement US in lstUS)
                    {
                        // Each saved set is built with constructor argument 2, unlike the 0 and 1
                        // used for the built-in sets in SetDefaults, then filled from its element.
                        unitSet newset = new unitSet(US.Attribute("Name").Value, 2);
                        if (newset != null)
                        {
                            newset.XmlRead(US);
                            List<unitSet> unitSetFound =
                                _unitSets.FindAll(delegate (unitSet u) { return u.Name == newset.Name; });
                            // A new name is added. A name already present with identical content,
                            // where Compare returns true, is dropped. A clashing name with
                            // different content is added under a suffix from the shared counter:
                            // with _unitSetCount at 3 a differing Metric becomes Metric3, and the
                            // saved active name follows the rename.
                            if (unitSetFound.Count() == 0)
                            {
                                _unitSets.Add(newset);
                                _unitSetCount++;
                            }
                            else if (!unitSetFound[0].Compare(newset))
                            {
                                string tempName = newset.Name;
                                newset.Name = newset.Name + _unitSetCount.ToString("0");
                                _unitSets.Add(newset);
                                _unitSetCount++;

                                if (activeUnitSetName == tempName)
                                {
                                    activeUnitSetName = newset.Name;
                                }
                            }
                        }
                    }

                    // If the named active set is missing, the active set stays as it was. If it
                    // exists but fails to apply, Default SI is applied and made active. The field
                    // is set directly, bypassing the setter's change check.
                    unitSet acUnitSet = GetUnitSet(activeUnitSetName);
                    if (acUnitSet != null)
                    {
                        if (!acUnitSet.ApplyUnitSet())
                        {
                            unitSet defaultUnitSet = GetUnitSet("Default SI");
                            defaultUnitSet.ApplyUnitSet();
                            _activeUnitSet = GetUnitSet("Default SI");
                        }
                        else
                        {
                            _activeUnitSet = acUnitSet;
                        }
                    }
                }
            }
            catch (fsexFileException err)
            {
                throw err;
            }
            catch (Exception err)
            {
                throw new fsexFileException("Unexpected error reading preferences", err);
            }
        }

        /// <summary>
        /// Builds the whole document in the section order XmlRead expects and writes it in one Save
        /// call at the end, so a failure while building leaves the file untouched. Exceptions
        /// follow the same pass-or-wrap rule as XmlRead.
        /// </summary>
        public void XmlSave(string PrefFile)
        {
            try
            {
                XDocument doc = new XDocument(new XDeclaration("1.0", "ISO-8859-1", "yes"),
                                                  new XElement("Flaresim2026Preferences"));
                if (doc == null)
                {
                    throw new fsexFileException(string.Format("Unable to create preferences file {0}", PrefFile));
                }
                XElement root = doc.Root;

                // A null path field, such as _pipeSchedules before any path resolution, produces
                // an empty element.
                XElement locationNode = new XElement("FileLocations",
                                                        new XElement("Units", _unitsFile),
                                                        new XElement("ComponentLibrary", _componentsFile),
                                                        new XElement("ReportLayout", _reportLayout),
                                                        new XElement("GraphLayout", _graphLayout),
                                                        new XElement("WizardHelp", _wizardHelp),
                                                        new XElement("LogFile", _logFile),
                                                        new XElement("PipeSchedules", _pipeSchedules),
                                                        new XElement("NoiseCurves", _noiseCurves),
                                                        new XElement("DPCurves", _DPCurves),
                                                        new XElement("DrumLayout", _drumLayout),
                                                        new XElement("SealLayout", _sealLayout),
                                                        new XElement("CalbeBexLocation", _calbeBexLocation));
                root.Add(locationNode);

                XElement optionsNode = new XElement("Options");
                if (optionsNode != null)
                {
                    generics.SaveBoolean(optionsNode, "UseSetupWizard", _useWizard);
                    generics.SaveBoolean(optionsNode, "UseFormat", _useFormat);
                    generics.SaveBoolean(optionsNode, "UseErrorLog", _useErrorLog);
                    generics.SaveBoolean(optionsNode, "NewCaseMax", _newCaseMax);
                    generics.SaveBoolean(optionsNode, "UseUSScreenFormat", _USScreenFormat);
                    generics.SaveBoolean(optionsNode, "RecallGraphicPrinter", _recallGraphicPrinter);
                    generics.SaveBoolean(optionsNode, "SaveIsoplethData", _saveIsoplethData);
                    generics.SaveBoolean(optionsNode, "CheckForUpdates", _checkForUpdates);
                }
                root.Add(optionsNode);

                XElement plotsNode = new XElement("PlotData",
                                                new XAttribute("PlotHeight", generics.SaveFileValue(_plotHeight)),
                                                new XAttribute("XSize", generics.SaveFileValue(_plotXSize)),
                                                new XAttribute("YSize", generics.SaveFileValue(_plotYSize)));
                // Plot elements are written in slot order 0 to 7 under the same names XmlRead
                // looks up.
                XElement plotNode = new XElement("RadiationPlot");
                _plotOptions[0].XmlSave(plotNode);
                plotsNode.Add(plotNode);
                plotNode = new XElement("NoisePlot");
                _plotOptions[1].XmlSave(plotNode);
                plotsNode.Add(plotNode);
                plotNode = new XElement("TemperaturePlot");
                _plotOptions[2].XmlSave(plotNode);
                plotsNode.Add(plotNode);
                plotNode = new XElement("ConcentrationPlot");
                _plotOptions[3].XmlSave(plotNode);
                plotsNode.Add(plotNode);
                plotNode = new XElement("DispersionPlot");
                _plotOptions[4].XmlSave(plotNode);
                plotsNode.Add(plotNode);
                plotNode = new XElement("WindRosePlot");
                _plotOptions[5].XmlSave(plotNode);
                plotsNode.Add(plotNode);
                plotNode = new XElement("DispersionPlotPpm");
                _plotOptions[6].XmlSave(plotNode);
                plotsNode.Add(plotNode);
                plotNode = new XElement("JetDispersionPlotLel");
                _plotOptions[7].XmlSave(plotNode);
                plotsNode.Add(plotNode);
                root.Add(plotsNode);

                // All ten slots are always written, matching the exact count of ten that XmlRead
                // requires; unused slots carry UNKNOWN as stored.
                XElement saNode = new XElement("SterileAreaLimits");
                for (int Idx = 0; Idx < 10; Idx++)
                {
                    XElement saLimit = new XElement("SALimit",
                                                     new XAttribute("R", generics.SaveFileValue(_saRadiation[Idx])),
                                                     new XAttribute("N", generics.SaveFileValue(_saNoise[Idx])));
                    saNode.Add(saLimit);
                }
                root.Add(saNode);

                XElement unitsNode = new XElement("UnitSetCollection",
                                                new XAttribute("ActiveUnitSet", _activeUnitSet.Name));
                foreach (unitSet US in _unitSets)
                {
                    // The two built-in sets are skipped because SetDefaults recreates them; when
                    // one of them is active only its name is kept, in the ActiveUnitSet attribute.
                    if (US.Name != "Default SI" && US.Name != "Default Field")
                    {
                        XElement unitNode = new XElement("UnitSet");
                        US.XmlSave(unitNode);
                        unitsNode.Add(unitNode);
                    }
                }
                root.Add(unitsNode);

                doc.Save(PrefFile);
            }
            catch (fsexFileException merr)
            {
                throw merr;
            }
            catch (Exception err)
            {
                throw new fsexFileException("Unexpected error saving preferences", err);
            }
        }
        /// <summary>
        /// Reads one unit set stored under Units/SetName of a case element, in the shape
        /// XmlSaveCaseUnit writes. Missing elements or a built-in name return with nothing changed,
        /// and a present SetName must carry a Name attribute. Merging follows XmlRead's rules, but
        /// the active set is never changed here, so a renamed copy is added without being selected.
        /// </summary>
        public void XmlReadCaseUnit(XElement CaseEl)
        {
            try
            {
                XElement unitsNode = CaseEl.Element("Units");
                if (unitsNode == null) { return; }

                XElement unitNode = unitsNode.Element("SetName");
                if (unitNode == null) { return; }
                {
                    string NewSetName = unitNode.Attribute("Name").Value;

                    if (NewSetName == "Default SI" || NewSetName == "Default Field") { return; }
                    {
                        unitSet newset = new unitSet(NewSetName, 2);
                        newset.XmlRead(unitNode);
                        List<unitSet> unitSetFound =
                            _unitSets.FindAll(delegate (unitSet u) { return u.Name == newset.Name; });
                        if (unitSetFound.Count() == 0)
                        {
                            _unitSets.Add(newset);
                            _unitSetCount++;
                        }
                        else if (!unitSetFound[0].Compare(newset))
                        {
                            newset.Name = newset.Name + _unitSetCount.ToString("0");
                            _unitSets.Add(newset);
                            _unitSetCount++;
                        }
                    }
                }
            }
            catch (fsexFileException merr)
            {
                throw merr;
            }
            catch (Exception err)
            {
                throw new fsexFileException("Unexpected error reading preferences", err);
            }
        }

        /// <summary>
        /// Writes the active set, whatever its name and including a built-in one, into a new
        /// Units/SetName element appended to the case element; XmlReadCaseUnit ignores the built-in
        /// names when reading it back.
        /// </summary>
        public void XmlSaveCaseUnit(XElement CaseEl)
        {
            try
            {
                XElement unitsNode = new XElement("Units");
                XElement unitNode = new XElement("SetName");
                _activeUnitSet.XmlSave(unitNode);
                unitsNode.Add(unitNode);
                CaseEl.Add(unitsNode);
            }
            catch (fsexFileException merr)
            {
                throw merr;
            }
            catch (Exception err)
            {
                throw new fsexFileException("Unexpected error saving preferences", err);
            }
        }

        /// <summary>
        /// Replaces the shared unit-set list with the two built-in sets, Default SI made active and
        /// Default Field, so any previously loaded sets are dropped. _unitSetCount is not reset and
        /// keeps counting from its earlier value. Failing to apply Default SI throws, since the
        /// fallbacks in ActiveUnitSet and XmlRead switch to that set.
        /// </summary>
        public void SetDefaults()
        {
            try
            {
                _unitSets = new List<unitSet>();

                unitSet newset = new unitSet("Default SI", 0);  //Set the defaults.
                _unitSets.Add(newset);
                _unitSetCount++;
                if (!newset.ApplyUnitSet())
                {
                    throw new fsexFlaresimException("Fatal Error, unable initialise default units");
                }
                _activeUnitSet = newset;

                newset = new unitSet("Default Field", 1);  //Set the defaults.
                _unitSets.Add(newset);
                _unitSetCount++;

                // Default plot height and sizes are set, then each plot slot resets itself
                // according to its index.
                _plotHeight = 10.0;
                _plotXSize = 130.0;
                _plotYSize = 100.0;

                for (int Idx = 0; Idx < 8; Idx++)
                {
                    _plotOptions[Idx].SetDefaults(Idx);
                }

                // Only the first four limits of each array get default values, already in
                // ascending order and in internal units; slots 4 to 9 keep what they held, which
                // is UNKNOWN for a freshly constructed object.
                _saRadiation[0] = 1577.0;
                _saRadiation[1] = 3154.5;
                _saRadiation[2] = 4731.8;
                _saRadiation[3] = 6309.1;

                _saNoise[0] = 80.0;
                _saNoise[1] = 90.0;
                _saNoise[2] = 100.0;
                _saNoise[3] = 110.0;
            }
            catch (fsexFlaresimException err)
            {
                throw err;
            }
            catch (Exception err)
            {
                // An fsexFlaresimException, including the one thrown above, passes through
                // unchanged; any other failure is wrapped in one.
                throw new fsexFlaresimException("Fatal Error, ", err);
            }
        }
    }
}
