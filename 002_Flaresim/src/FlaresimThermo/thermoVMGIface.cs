/*
 * Wraps a native thermodynamic package engine reached through CalbeBex.ZENTERIOMain and shares its
 * packages among simulation objects. Static members start the engine once per process, run licence
 * checks and keep a shared list of at most five interface instances, matched by flash method name
 * or by package file. InitVMGFlashMethod and InitVMGPackage hand out an existing instance or
 * create one, and FinishedUsing releases it. Each instance owns one engine package handle and four
 * registered objects: a feed plus three phases. Callers must call StartThermo before property
 * calls, which rebuilds the compound list from every user and locks the instance to one case, and
 * call EndThermo afterwards. Every property method defines the feed composition, writes two flash
 * specs with pressure converted from Pa to kPa, flashes, then reads values back, all through
 * shared scratch arrays, so interleaved calls on one instance overwrite each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using CalbeBex;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimThermo
{
    public class thermoVMGIface
    {
        //This uses VMG int handles instead of boolean pointers, therefore create a constant called VMGUNKNOWN.
        public const double VMGUNKNOWN = -12321;

        //define API library
        [DllImport("kernel32.dll")]
        public static extern bool SetDllDirectoryA(string lpszFile);
        //----------
        private static bool _vmgOK = false;
        /// <summary>
        /// Stays null until SetModelOptions runs, which is the only place that assigns it.
        /// </summary>
        private static string _modelOptions = null;

        /// <summary>
        /// Registry of live instances shared by all users. InitCalbeBex recreates it,
        /// TerminateCalbeBex empties it, and both Init methods refuse to grow it past five entries,
        /// counting name-based and file-based instances together.
        /// </summary>
        private static List<thermoVMGIface> _ifaceList;

        /// <summary>
        /// Package name. For a file-based instance it is read back from the engine after the recall
        /// rather than taken from the caller.
        /// </summary>
        private string _flashMethod;
        /// <summary>
        /// Property codes paired by position with _flashSpecs: the first code goes with the
        /// pressure spec and the second with temperature. _PHProps and _PSProps share the same
        /// first code, so only the second spec changes between PT, PH and PS flashes.
        /// </summary>
        private int[] _PTProps = new int[] { -1, -2 };
        /// <summary>
        /// Its second code is the same code that InitialiseFluid reads as enthalpy, so a stored
        /// VMGEnthalpy can be fed straight back as a PH spec.
        /// </summary>
        private int[] _PHProps = new int[] { -1, 8 };
        /// <summary>
        /// Its second code matches the one InitialiseFluid reads as entropy, which AdiabaticTemp
        /// and UpdateTipProps reuse as the PS spec.
        /// </summary>
        private int[] _PSProps = new int[] { -1, 9 };
        /// <summary>
        /// Scratch array overwritten by every flash: index 0 holds pressure in kPa and index 1
        /// holds the second spec.
        /// </summary>
        private double[] _flashSpecs = new double[] { Constants.Defines.UNKNOWN, Constants.Defines.UNKNOWN };
        private string _pkgFile;
        /// <summary>
        /// A value of -1 means no package exists. StartThermo then returns false and Delete does
        /// nothing.
        /// </summary>
        private int _vmgPkgHandle = -1;
        /// <summary>
        /// Phase object order is vapour, hydrocarbon liquid, then water. The flash fills
        /// _phaseFracs in the same order, which is why index 0 is read as the vapour fraction
        /// throughout.
        /// </summary>
        private int[] _phases;
        private double[] _phaseFracs;
        private int _idFeed;
        private int _idVap;
        private int _idHCLiq;
        private int _idWater;

        /// <summary>
        /// Process-wide flag. It is set even when InitializePkg reports a nonzero code, so that
        /// failure is not retried.
        /// </summary>
        private static bool _isInitialized = false;
        /// <summary>
        /// When true, the next StartThermo that gets past the lock clears the engine's compounds
        /// and rebuilds them from all users. AddUser, RemoveUser, AddComponent and RemoveComponent
        /// set it.
        /// </summary>
        private bool _updateCompNames = false;

        //Keep track of what case has initialised this iface, no other cases can run until
        //it has been released.
        private string _lockCase;

        /// <summary>
        /// Objects sharing this instance. StartThermo casts each one to IComposition, so a user
        /// without that interface makes the rebuild fail and StartThermo return false.
        /// </summary>
        private List<fswObj> _userList;
        /// <summary>
        /// Union of compound names last sent to the engine, in the order they were added.
        /// </summary>
        private List<string> _compNames;

        /// <summary>
        /// Creates object and loads in user list
        /// </summary>
        /// <param name="User">User that has called this function</param>
        /// <param name="ID">File of flash method identifier</param>
        /// <param name="IsFile">True if ID is a file</param>
        /// <remarks></remarks>
        public thermoVMGIface(fswObj User, string ID, bool IsFile)
        {
            // Must come first: the engine has to be initialised before any handle is created, and
            // this call also creates _ifaceList.
            InitCalbeBex();
            _lockCase = "";

            if (IsFile)
            {
                // For a file, the new handle is taken as the container count read before the
                // recall, so the recalled package is expected to land at that index.
                _pkgFile = ID;
                //create the new package number for the project
                string n = CalbeBex.ZENTERIOMain.ScriptCommand("GetValue", "/ContainerCount");
                _vmgPkgHandle = Convert.ToInt32(n);

                // Builds the recall command from the file path. The engine reply in res is not
                // inspected.
                string cmd = string.Format("/?{0}, config=vmgsim, flags=-S", _pkgFile);
                string res = CalbeBex.ZENTERIOMain.ScriptCommand("RecallThermo", cmd);
                _flashMethod = CalbeBex.ZENTERIOMain.GetSelectedPkgName(_vmgPkgHandle);
                //now get compounds
                _compNames = new List<string>();
                string[] compList = CalbeBex.ZENTERIOMain.SelectedCompoundNames(_vmgPkgHandle);
                int i;
                int nc = compList.Length;
                // Copies the file's own compound list. The flag stays false, so StartThermo keeps
                // these compounds until a user is added or removed.
                for (i = 0; i < nc; ++i)
                    _compNames.Add(compList[i]);
                _updateCompNames = false;
            }
            else
            {
                _flashMethod = ID;
                _pkgFile = "";
                //create the new package number for the project
                _vmgPkgHandle = CalbeBex.ZENTERIOMain.AddPkgFromName(_flashMethod);
                _compNames = new List<string>();
                _updateCompNames = true;
            }

            // generate VMG phase handles and register objects
            _idFeed = CalbeBex.ZENTERIOMain.RegisterObject(_vmgPkgHandle, "Feed");
            _idVap = CalbeBex.ZENTERIOMain.RegisterObject(_vmgPkgHandle, "Vapour");
            _idHCLiq = CalbeBex.ZENTERIOMain.RegisterObject(_vmgPkgHandle, "HCLiquid");
            _idWater = CalbeBex.ZENTERIOMain.RegisterObject(_vmgPkgHandle, "Water");
            _phases = new int[] { _idVap, _idHCLiq, _idWater };
            _phaseFracs = new double[3];

            //user list
            _userList = new List<fswObj>();
            // The first user is added directly rather than through AddUser, so the flag chosen
            // above is not overwritten.
            _userList.Add(User);
        }

        /// <summary>
        /// Removes objects prior to deleting the flash method
        /// </summary>
        /// <remarks></remarks>
        public void Delete()
        {
            // Objects are unregistered before the package itself is deleted, while the handle is
            // still valid.
            if (_vmgPkgHandle >= 0)
            {
                CalbeBex.ZENTERIOMain.UnregisterObject(_vmgPkgHandle ,_idFeed);
                CalbeBex.ZENTERIOMain.UnregisterObject(_vmgPkgHandle ,_idVap);
                CalbeBex.ZENTERIOMain.UnregisterObject(_vmgPkgHandle ,_idHCLiq);
                CalbeBex.ZENTERIOMain.UnregisterObject(_vmgPkgHandle ,_idWater);
                CalbeBex.ZENTERIOMain.DeletePkg(_vmgPkgHandle);
            }
        }

        public static string ModelOptions
        {
            get { return _modelOptions; }
        }

        public static void SetModelOptions()
        {
            // Builds a pipe-separated list; the result begins
            // "Advanced_Peng-Robinson|SRK|RK|APRNGL2…".
            StringBuilder s = new StringBuilder("Advanced_Peng-Robinson");
            s.Append("|SRK");
            s.Append("|RK");
            s.Append("|APRNGL2");
            s.Append("|BK10");
            s.Append("|ChaoSeader");
            s.Append("|GraysonStreed");
            _modelOptions = s.ToString();
        }


        /// <summary>
        /// Module level Initialise CalbeBex pkg and installation divert file
        /// </summary>
        /// <remarks></remarks>
        private static void InitCalbeBex()
        {
            // Runs only once per process until TerminateCalbeBex clears _isInitialized.
            // _ifaceList is recreated here, so shared ifaces from before a terminate are dropped.
            if (!_isInitialized)
            {
                try
                {
                    _ifaceList = new List<thermoVMGIface>();
                    // Tell target where to find Seapkg.dll
                    SetDllDirectoryA(fswFlaresim.Preferences.CalbeBexDir);
                    if (fswFlaresim.ServerMode)
                    {
                        // In server mode an extra option code is sent to the engine before
                        // initialisation.
                        ZENTERIOMain.vmgEvaluateOption(-12327);
                    }
                    int ok = CalbeBex.ZENTERIOMain.InitializePkg();
                    // Set up environment
                    _isInitialized = true;
                    // Only the return code decides _vmgOK. The initialised flag above is already
                    // true whatever the result.
                    _vmgOK = ok == 0;
                }
                //seam license errors won't necessarily cause exceptions
                catch (ZENTERIOException v)
                {
                    // Engine exceptions and all other failures are both rethrown as
                    // fsexFlaresimException; the second message also names the configured folder.
                    throw new fsexFlaresimException("VMGException: " + v.Message);
                }
                catch (Exception e)
                {
                    throw new fsexFlaresimException(string.Format("Failure initializing SeaPkg.dll in \"{0}\": {1}", fswFlaresim.Preferences.CalbeBexDir, e.Message));
                }
            }
        }

        /// <summary>
        /// Returns true and transforms b only when the engine answers option 2 with 2; otherwise b
        /// is left unchanged and the result is false.
        /// </summary>
        public static bool CheckLicenseRuntime(ref int b, int c)
        {
            try
            {
                InitCalbeBex();
                if ((ZENTERIOMain.vmgEvaluateOption(2) == 2L))
                {
                    // With b = 4: c = -3 gives 7, c = 5 gives 20, c = 12 gives (4 + 11) × 12 = 180
                    // and c = 30 gives 64. The value c = 10 falls into the third branch and c = 22
                    // into the fourth.
                    if (c < 0)
                    {
                        b = b - c;
                    }
                    else if (c < 10)
                    {
                        b = b * c;
                    }
                    else if (c < 22)
                    {
                        b = (b + 11) * c;
                    }
                    else
                    {
                        b = b + c + c;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (ZENTERIOException v)
            {
                throw new fsexFlaresimException("VMGException: " + v.Message);
            }
        }

        /// <summary>
        /// Same arithmetic on b as CheckLicenseRuntime, but the licence decision comes from two
        /// option queries instead of one.
        /// </summary>
        public static bool CheckLicense(ref int b, int c, bool withTCPC)
        {
            try
            {
                InitCalbeBex();
                long erCode = ZENTERIOMain.vmgEvaluateOption(38);
                bool withTCPCInitiated = false;
                // Option 37 is queried only when option 38 did not echo 38 and withTCPC was
                // requested.
                if (erCode != 38L)
                {
                    if (withTCPC)
                    {
                        withTCPCInitiated = ZENTERIOMain.vmgEvaluateOption(37) == 37;
                    }
                }
                // only no license or failure of premium license if asked for result in a positive license detected
                if ((erCode == 38L | withTCPCInitiated))
                {
                    // we are licensed, set b according to operation
                    if (c < 0)
                    {
                        // With b = 2: c = -1 gives 3, c = 0 gives 0, c = 15 gives (2 + 11) × 15 =
                        // 195 and c = 25 gives 52.
                        b = b - c;
                    }
                    else if (c < 10)
                    {
                        b = b * c;
                    }
                    else if (c < 22)
                    {
                        b = (b + 11) * c;
                    }
                    else
                    {
                        b = b + c + c;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (ZENTERIOException v)
            {
                throw new fsexFlaresimException("VMGException: " + v.Message);
            }
        }


        /// <summary>
        /// Module level called flaresim closes
        /// </summary>
        /// <remarks></remarks>
        public static void TerminateCalbeBex()
        {
            try
            {
                if (_isInitialized)
                {
                    // If TerminatePkg throws, the flag stays true and the list is not cleared, so
                    // a later call tries to terminate again.
                    CalbeBex.ZENTERIOMain.TerminatePkg();
                    _isInitialized = false;
                    // Their packages went with the engine, so these ifaces are not handed out again
                    // (a later window, e.g. the next file of the command line, starts it anew).
                    _ifaceList.Clear();
                }
            }
            catch (ZENTERIOException v)
            {
                throw new fsexFlaresimException("VMGException: " + v.Message);
            }
        }

        /// <summary>
        /// Streams call to initialise their flash method; if doesn't exist then creates it.
        /// Must release flash methods once have finished with them.
        /// </summary>
        /// <param name="User">The object using this iface</param>
        /// <param name="Method">The flash method requsted (a package must be specified as ! then full path)</param>
        /// <returns></returns>
        public static thermoVMGIface InitVMGFlashMethod(fswObj User, string Method)
        {
            try
            {
                // _ifaceList is normally created by InitCalbeBex inside the constructor, so after
                // construction it is usually no longer null. The second check covers a list that
                // is still null.
                if (_ifaceList == null)
                {
                    // Creating the instance runs InitCalbeBex, which normally creates the list, so
                    // the inner check only adds the list when that did not happen.
                    thermoVMGIface iface = new thermoVMGIface(User, Method, false);
                    //in case this is the first time
                    if (_ifaceList == null)
                    {
                        _ifaceList = new List<thermoVMGIface>();
                    }
                    _ifaceList.Add(iface);
                    return iface;
                }
                foreach (thermoVMGIface iface in _ifaceList)
                {
                    // Requiring an empty PkgFile keeps a name request from matching a file-based
                    // instance whose engine package name happens to equal Method.
                    if (iface.FlashMethod == Method & iface.PkgFile == "")
                    {
                        // AddUser marks the compound list stale, so the next StartThermo adds the
                        // new user's components.
                        iface.AddUser(User);
                        return iface;
                    }
                }

                //limit to five declared packages
                if (_ifaceList.Count() == 5)
                {
                    throw new fsexThermoException("VMG", "Reached limit of 5 different packages");
                }
                thermoVMGIface newIface = new thermoVMGIface(User, Method , false);
                _ifaceList.Add(newIface);
                return newIface;
            }

            //these exceptions have already been processed for user so return null or rethrow none here
            catch (fsexThermoException)
            {
                // Both catch blocks return null, so every caller must handle a null instance.
                return null;
            }
            //usual exceptions so we don't kill it on each case, just give error message for this case and return null
            catch (Exception e)
            {
                fsexFlaresimException fe = new fsexFlaresimException("VMG Thermo unexpected error", e);
                return null;
            }
        }


        /// <summary>
        /// Same lookup-or-create flow as InitVMGFlashMethod, but keyed on the file path and
        /// creating file-based instances.
        /// </summary>
        public static thermoVMGIface InitVMGPackage(fswObj User, string Package)
        {
            try
            {
                if (_ifaceList == null)
                {
                    thermoVMGIface iface = new thermoVMGIface(User, Package, true);
                    //in case this is the first time
                    if (_ifaceList == null)
                    {
                        _ifaceList = new List<thermoVMGIface>();
                    }
                    _ifaceList.Add(iface);
                    return iface;
                }
                foreach (thermoVMGIface iface in _ifaceList)
                {
                    // Exact string comparison, so two different spellings of the same path give
                    // two separate packages.
                    if (iface.PkgFile == Package)
                    {
                        iface.AddUser(User);
                        return iface;
                    }
                }

                //limit to five declared packages
                if (_ifaceList.Count() == 5)
                {
                    throw new fsexThermoException("VMG", "Reached limit of 5 different packages");
                }
                thermoVMGIface newIface = new thermoVMGIface(User, Package , true);
                _ifaceList.Add(newIface);
                return newIface;
            }

            //these exceptions have already been processed for user so return null or rethrow none here
            catch (fsexThermoException)
            {
                return null;
            }
            //usual exceptions so we don't kill it on each case, just give error message for this case and return null
            catch (Exception e)
            {
                fsexFlaresimException fe = new fsexFlaresimException("VMG Thermo unexpected error", e);
                return null;
            }
        }

        /// <summary>
        /// Call this when an iface has finished being used by a module.
        /// </summary>
        /// <param name="TheIFace">Which iface</param>
        /// <param name="TheObj">Which object is the new user</param>
        /// <remarks></remarks>
        public static void FinishedUsing(thermoVMGIface TheIFace, fswObj TheObj)
        {
            if (TheIFace != null)
            {
                // RemoveUser drops only the first matching entry, so a user added twice must
                // finish twice before the count reaches zero.
                TheIFace.RemoveUser(TheObj);
                //if it's a package, remove it, else keep PR
                if (TheIFace._userList.Count() == 0)
                {
                    // With no users left, file packages and every method other than
                    // Advanced_Peng-Robinson are removed and deleted. An Advanced_Peng-Robinson
                    // instance stays in the list with zero users, ready for reuse.
                    if (TheIFace.IsPkgFile | TheIFace.FlashMethod != "Advanced_Peng-Robinson")
                    {
                        _ifaceList.Remove(TheIFace);
                        TheIFace.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the source component in the sw case
        /// </summary>
        /// <param name="TheComp">Which source component are we looking for</param>
        /// <param name="TheCase">Where to look for it</param>
        /// <returns>Whether the comp is in use</returns>
        /// <remarks>Just deal with compositions as all structures with flash methods have compositions</remarks>
        public static bool ComponentInUse(fswComponent TheComp, fswCase TheCase)
        {
            // Checks fluids, then KO drums, then seal drums, and returns at the first structure
            // whose composition lists the component by name; the engine is not touched.
            foreach (fswFluid f in TheCase.Fluids)
            {
                if (f.HasComposition && f.Composition.Components.GetComponentName(TheComp.Name) != null)
                {
                    return true;
                }
            }
            foreach (fswKODrum k in TheCase.KODrums)
            {
                if (k.HasComposition && k.Composition.Components.GetComponentName(TheComp.Name) != null)
                {
                    return true;
                }
            }
            foreach (fswSealDrum s in TheCase.SealDrums)
            {
                if (s.HasComposition && s.Composition.Components.GetComponentName(TheComp.Name) != null)
                {
                    return true;
                }
            }
            return false;
        }

        public static double GetVMGPkgVer()
        {
            return CalbeBex.ZENTERIOMain.GetPackageVersion();
        }

        #region "properties"
        public string FlashMethod
        {
            get { return _flashMethod; }
        }

        public string PkgFile
        {
            get { return _pkgFile; }
        }

        public List<string> CompNames
        {
            get { return _compNames; }
        }

        public bool IsPkgFile
        {
            // The name-based constructor path stores an empty path, so an empty PkgFile means the
            // package was created from a method name.
            get { return _pkgFile != ""; }
        }
        #endregion
        #region "thermo 'interface'"


        public void AddUser(fswObj User)
        {
            // Duplicates are allowed, because List.Add does not check membership.
            _userList.Add(User);
            _updateCompNames = true;
        }

        public void RemoveUser(fswObj User)
        {
            _userList.Remove(User);
            // Marks the list stale even when User was not in the list.
            _updateCompNames = true;
        }

        /// <summary>
        /// Start must be called before using this module, end must be called when finished
        /// </summary>
        /// <param name="TheCase">Which case is calling this module, when non-case specific behaviour required give this a value of nothing</param>
        /// <returns>False if the user did not successfully start the module i.e. thermo engine isn't thread safe when using a dictionary</returns>
        /// <remarks></remarks>
        public bool StartThermo(fswCase TheCase)
        {
            // No package handle means there is nothing to start.
            if (_vmgPkgHandle<0)
            {
                return false;
            }
            // A new case may take over even while another case holds the lock. Otherwise the
            // instance must be unlocked.
            if (_lockCase == "" || (TheCase != null && TheCase.NewCase))
            {
                if (_updateCompNames)
                {
                    try
                    {
                        // Deletes from the last index down so each remaining index stays valid
                        // while earlier compounds are removed.
                        for (int i = CalbeBex.ZENTERIOMain.GetSelectedCompoundCount(_vmgPkgHandle); i > 0; i-- )
                        {
                            ZENTERIOMain.DeleteCompound(_vmgPkgHandle, i - 1);
                        }
                        _compNames.Clear();
                        foreach (fswObj u in _userList)
                        {
                            // Builds the union in first-seen order: users with [methane, ethane]
                            // and [ethane, propane] give methane, ethane, propane.
                            foreach (fswComposition.fswX x in ((IComposition)u).Composition.CompList)
                            {
                                if (_compNames.FindIndex(s => s == x.Comp.VMGName.Value) < 0)
                                {
                                    _compNames.Add(x.Comp.VMGName.Value);
                                }
                            }
                        }
                        // Compounds are added to the engine in the order of _compNames, so both
                        // lists end up in the same order.
                        foreach (string s in _compNames)
                        {
                            CalbeBex.ZENTERIOMain.AddCompound(_vmgPkgHandle, s);
                        }
                        _updateCompNames = false;
                        // A null case leaves the lock empty, so other cases can still start.
                        _lockCase = TheCase == null ? "" : TheCase.Name;
                        return true;
                    }
                    catch (Exception e)
                    {
                        // On failure the lock is not taken and the flag stays true, so the next
                        // start retries the rebuild.
                        fsexThermoException fe = new fsexThermoException("VMG", e.Message);
                        return false;
                    }
                }
                else
                {
                    _lockCase = TheCase == null ? "" : TheCase.Name;
                    return true;
                }
            }
            else
            {
                // The case that already holds the lock may start again without a rebuild.
                if (TheCase != null && _lockCase == TheCase.Name)
                {
                    return true;
                }
                string sMsg = string.Format("Unable to initialise VMG Thermo, in use by {0}", _lockCase);
                fsexThermoException fe = new fsexThermoException("VMG", sMsg);
                return false;
            }
        }

        /// <summary>
        /// Start must be called before using this module, end must be called when finished
        /// </summary>
        /// <returns>False if the user did not successfully start the module i.e. thermo engine isn't thread safe when using a dictionary</returns>
        public bool EndThermo()
        {
            // Clears the lock whichever case holds it; callers must pair it with their own
            // successful StartThermo.
            _lockCase = "";
            return true;
        }

        /// <summary>
        /// Initialise properties at T and P ref for Cp, Cv etc
        /// </summary>
        /// <param name="VMGObj"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool InitialiseFluid(thermoVMG VMGObj)
        {
            try
            {
                // The composition must be set first because the flash reads it from the feed
                // object.
                SetComposition(VMGObj.MoleFracs);
                // Pa to kPa, for example 101325 becomes 101.325. The unit set is passed explicitly
                // on this write.
                _flashSpecs[0] = VMGObj.PRef / 1000.0;
                _flashSpecs[1] = VMGObj.TRef;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValuesWithUnit(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs, eUnitSetEnum.SeaSI);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                // Index 0 is the vapour phase, following the order of _phases.
                VMGObj.VapourFraction.CalculationValue = _phaseFracs[0];
                // These two codes are the second entries of _PHProps and _PSProps, so the stored
                // enthalpy and entropy can later serve directly as PH and PS flash specs.
                double[] b = CalbeBex.ZENTERIOMain.GetMultipleBulkObjectDoubleValues(_vmgPkgHandle, 2, 0, 0, _idFeed, _phases, _phaseFracs, new int[] { 8, 9 }, eUnitSetEnum.SeaSI);
                VMGObj.VMGEnthalpy = b[0];
                VMGObj.VMGEntropy = b[1];
                double[] c = CalbeBex.ZENTERIOMain.GetMultipleBulkObjectDoubleValues(_vmgPkgHandle, 2, 0, 0, _idFeed, _phases, _phaseFracs, new int[] { 78, 63, 64 }, eUnitSetEnum.SeaSI);
                VMGObj.VMGCpCv = c[0];
                VMGObj.VMGTC = c[1];
                // Multiplied by 1000, the inverse of the division applied to pressures going in.
                VMGObj.VMGPC = c[2] * 1000;
                return true;
            }
            catch (ZENTERIOException v)
            {
                fsexThermoException fe = new fsexThermoException("VMG", v.Message);
                // Both catch blocks return false, so the caller decides what a failed
                // initialisation means.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For heat exchangers, gets enthalpy at new T and P
        /// </summary>
        /// <param name="VMGObj"></param>
        /// <param name="Pres"></param>
        /// <param name="Temp"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public double GetEnthalpyAtTemp(thermoVMG VMGObj, double Pres, double Temp)
        {
            // Runs a full flash per call; calling this and GetCpAtTemp separately flashes twice,
            // whereas GetEnthalpyAndCpAtTemp returns both from one flash.
            return GetEnthalpyAndCpAtTemp(VMGObj, Pres, Temp)[0];
        }

        /// <summary>
        /// For heat exchangers, gets Cp at new T and P
        /// </summary>
        /// <param name="VMGObj"></param>
        /// <param name="Pres"></param>
        /// <param name="Temp"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public double GetCpAtTemp(thermoVMG VMGObj, double Pres, double Temp)
        {
            // Index 1 is code 68, the same code SpecificHeat reads from the vapour phase.
            return GetEnthalpyAndCpAtTemp(VMGObj, Pres, Temp)[1];
        }

        /// <summary>
        /// For heat exchangers, gets enthalpy and Cp at new T and P
        /// </summary>
        /// <param name="VMGObj"></param>
        /// <param name="Pres"></param>
        /// <param name="Temp"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        public double[] GetEnthalpyAndCpAtTemp(thermoVMG VMGObj, double Pres, double Temp)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = Temp;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValuesWithUnit(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs, eUnitSetEnum.SeaSI);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                VMGObj.VapourFraction.CalculationValue = _phaseFracs[0];
                double[] h = CalbeBex.ZENTERIOMain.GetMultipleBulkObjectDoubleValues(_vmgPkgHandle, 2, 0, 0, _idFeed, _phases, _phaseFracs, new int[] { 70, 68 }, eUnitSetEnum.SeaSI);
                // Both bulk values are scaled by 1000 before being returned.
                h[0] = h[0] * 1000;
                h[1] = h[1] * 1000;
                return h;
            }
            catch (ZENTERIOException v)
            {
                fsexThermoException fe = new fsexThermoException("VMG", v.Message);
                // Only engine exceptions give NaN results; any other exception reaches the caller.
                return new double[] {double.NaN,double.NaN };
            }
        }


        /// <summary>
        /// Calculates Tout for isenthalpic and isentropic flash; ignores liquid condensation
        /// </summary>
        /// <param name="VMGObj"></param>
        /// <param name="Pres"></param>
        /// <returns></returns>
        public double AdiabaticTemp(thermoVMG VMGObj, double Pres)
        {
            try
            {
                // Default outlet enthalpy is the inlet value stored by InitialiseFluid.
                double dHout = VMGObj.VMGEnthalpy;

                // Without temperature correction no flash runs and the reference temperature is
                // returned unchanged.
                if (!VMGObj.UseTempCorrection.Value)
                {
                    return VMGObj.TRef;
                }

                SetComposition(VMGObj.MoleFracs);
                // Zero efficiency makes the step isenthalpic, so the outlet enthalpy equals the
                // inlet enthalpy.
                if (generics.IsZero(VMGObj.IsentropicEfficiency.Value))
                {
                    dHout = VMGObj.VMGEnthalpy;
                }
                else
                {   //calculate new H
                    _flashSpecs[0] = Pres / 1000.0;
                    _flashSpecs[1] = VMGObj.VMGEntropy;
                    // A PS flash at the new pressure from the stored entropy gives the isentropic
                    // enthalpy h[0].
                    CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PSProps, _flashSpecs);
                    CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPSFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                    double[] h = CalbeBex.ZENTERIOMain.GetMultipleBulkObjectDoubleValues(_vmgPkgHandle, 2, 0, 0, _idFeed, _phases, _phaseFracs, new int[] { 8 }, eUnitSetEnum.SeaSI);
                    // With inlet H = 1000, h[0] = 800 and efficiency 0.7, the outlet enthalpy is
                    // 1000 − 200 × 0.7 = 860.
                    dHout = VMGObj.VMGEnthalpy - (VMGObj.VMGEnthalpy - h[0]) * VMGObj.IsentropicEfficiency.CalculationValue;
                }
                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = dHout;
                // A PH flash at the new pressure with the outlet enthalpy fixes the outlet state.
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PHProps, _flashSpecs);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPHFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                // Code -2 is the code _PTProps pairs with temperature, read here from the vapour
                // object.
                return CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idVap, new int[] { -2 })[0];
            }
            catch (ZENTERIOException v)
            {
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
            }
        }


        /// <summary>
        /// Mass density in kg/m3
        /// </summary>
        /// <param name="VMGObj"></param>
        /// <param name="Pres"></param>
        /// <param name="Temp"></param>
        /// <returns></returns>
        public double MassDensity(thermoVMG VMGObj, double Pres, double Temp)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = Temp;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                // Any liquid fails the call. The exception thrown here is caught by the general
                // handler below and rethrown wrapped.
                if (_phaseFracs[0] < 1)
                {
                    throw new fsexFlaresimException("Liquid found after mass density flash");
                }
                //kg/m3
                return CalbeBex.ZENTERIOMain.GetMultipleBulkObjectDoubleValues(_vmgPkgHandle, 2, 0, 0, _idFeed
                , _phases, _phaseFracs, new int[] { 3 }, eUnitSetEnum.SeaSI)[0];
            }
            catch (ZENTERIOException v)
            {
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
            }
        }

        /// <summary>
        /// Calculates vapour fraction at given T and P; this is used for flow down through HX
        /// </summary>
        /// <param name="VMGObj"></param>
        /// <param name="Pres"></param>
        /// <param name="Temp"></param>
        /// <returns></returns>
        public double VapourFractionAt(thermoVMG VMGObj, double Pres, double Temp)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = Temp;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                // Returns the first phase fraction, which is the vapour phase in _phases order.
                return _phaseFracs[0];
            }
            catch (ZENTERIOException v)
            {
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
            }
        }

        public double Viscosity(thermoVMG VMGObj,double Pres, double Temp)
        {
            double a, b, c, d;
            // Runs the whole transport calculation and keeps only the vapour viscosity, which
            // remains UNKNOWN when the flash finds no vapour.
            TransportProps(VMGObj, Pres, Temp, out a, out b, out c, out d);
            return d;
        }

        public double SpecificHeat(thermoVMG VMGObj, double Pres, double Temp)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = Temp;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                // Requires a fully vapour feed.
                if (_phaseFracs[0] < 1)
                {
                    throw new fsexThermoException("VMG", "Cannot calculate Cp, liquid present", VMGObj.TheObject.Name);
                }
                // Vapour-phase code 68, scaled by 1000 like the Cp value in
                // GetEnthalpyAndCpAtTemp.
                return CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idVap, new int[] { 68 })[0] * 1000;
            }
            catch (fsexThermoException fse)
            {
                throw fse;
            }
            catch (ZENTERIOException v)
            {
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
            }
        }

        public double SpeedOfSound(thermoVMG VMGObj, double Pres, double Temp)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = Temp;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                if (_phaseFracs[0] < 1)
                {
                    throw new fsexThermoException("VMG", "Cannot calculate speed of sound, liquid present", VMGObj.TheObject.Name);
                }

                // Code 22 is read without scaling; UpdateTipProps reads the same code as sonic
                // velocity.
                return CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idVap, new int[] { 22 })[0];
            }
            catch (fsexThermoException fse)
            {
                throw fse;
            }
            catch (ZENTERIOException v)
            {
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
            }
        }

        public double Zfactor(thermoVMG VMGObj, double Pres, double Temp)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = Temp;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                if (_phaseFracs[0] < 1)
                {
                    throw new fsexThermoException("VMG", "Cannot calculate Z factor, liquid present", VMGObj.TheObject.Name);
                }
                // Code 1 is read from the vapour object without scaling.
                return CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idVap, new int[] { 1 })[0];
            }
            catch (fsexThermoException fse)
            {
                throw fse;
            }
            catch (ZENTERIOException v)
            {
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
            }
        }


        public void TransportProps(thermoVMG VMGObj,double Pres, double Temp, out double VapourFraction, out double VapourDensity, out double LiquidDensity, out double VapourViscosity)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                // Presetting to UNKNOWN leaves absent phases marked. VF = 1 leaves liquid density
                // UNKNOWN, VF = 0 leaves vapour density and viscosity UNKNOWN, and 0 < VF < 1
                // fills all three.
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;

                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = Temp;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                //do calculations at same conditions and get properties
            
                VapourFraction = _phaseFracs[0];
                // Read order sets the result layout: index 0 is density and index 1 is viscosity.
                int[] props = new int[] { 3, 19 };
                if (VapourFraction > 0)
                {
                    double[] b = CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idVap, props);
                    VapourDensity = b[0];
                    VapourViscosity = b[1];
                }

                if (VapourFraction < 1)
                {
                    // Only the hydrocarbon liquid phase is read, and its viscosity in d[1] is not
                    // returned.
                    double[] d = CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idHCLiq, props);
                    LiquidDensity = d[0];
                }
            }
            catch (ZENTERIOException v)
            {
                // The out arguments are the caller's variables, so a caller that catches the
                // exception still sees UNKNOWN in them.
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
            }
        }

        public void ExTransportProps(thermoVMG VMGObj, double Pres,  double Temp, out double VapourFraction, out double VapourDensity, out double LiquidDensity, out double VapourViscosity, out double LiquidViscosity, out double SurfaceTension)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                LiquidViscosity = Constants.Defines.UNKNOWN;
                SurfaceTension = Constants.Defines.UNKNOWN;
                _flashSpecs[0] = Pres / 1000.0;
                _flashSpecs[1] = Temp;
                CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs);
                CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                // Follows the same phase rules as TransportProps, adding liquid viscosity and
                // surface tension.
                VapourFraction = _phaseFracs[0];

                int[] p = new int[] { 3, 19 };
                if (VapourFraction > 0)
                {
                    double[] a = CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idVap, p);
                    VapourDensity = a[0];
                    VapourViscosity = a[1];
                }
                if (VapourFraction < 1)
                {
                    double[] b = CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idHCLiq, p);
                    LiquidDensity = b[0];
                    LiquidViscosity = b[1];
                    // Surface tension is read at code 21 from the hydrocarbon liquid, so it stays
                    // UNKNOWN for an all-vapour result.
                    double[] c = CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idHCLiq, new int[] { 21 });
                    SurfaceTension = c[0];
                }
            }
            catch (ZENTERIOException v)
            {
                // On engine errors, outputs already assigned before the failure remain in the
                // caller's variables.
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                VapourFraction = Constants.Defines.UNKNOWN;
                VapourDensity = Constants.Defines.UNKNOWN;
                LiquidDensity = Constants.Defines.UNKNOWN;
                VapourViscosity = Constants.Defines.UNKNOWN;
                LiquidViscosity = Constants.Defines.UNKNOWN;
                SurfaceTension = Constants.Defines.UNKNOWN;
                throw new fsexFlaresimException("VMG: Unexpected error", e);
            }
        }

        /// <summary>
        /// Update properties for tips
        /// </summary>
        /// <param name="VMGObj"></param>
        /// <param name="Pres">Pressure to work at</param>
        /// <param name="CalcOutEnthalpy">Whether to recalculate VMGOutEnthalpy from isen efficiency</param>
        /// <param name="Temp"></param>
        /// <param name="MassDensity"></param>
        /// <param name="SonicVelocity"></param>
        /// <remarks></remarks>
        public void UpdateTipProps(thermoVMG VMGObj, double Pres, bool CalcOutEnthalpy, out double Temp, out double MassDensity, out double SonicVelocity)
        {
            try
            {
                SetComposition(VMGObj.MoleFracs);
                Temp = Constants.Defines.UNKNOWN;
                MassDensity = Constants.Defines.UNKNOWN;
                SonicVelocity = Constants.Defines.UNKNOWN;
                // The inlet enthalpy comes from InitialiseFluid.
                double dHinit = VMGObj.VMGEnthalpy;
                double dHout;
                // Without temperature correction, the flash runs at the new pressure with the
                // reference temperature as its spec.
                if (!VMGObj.UseTempCorrection.Value)
                {
                    //across orifice/valve, constant enthalpy
                    dHout = dHinit;
                    _flashSpecs[0] = Pres / 1000.0;
                    _flashSpecs[1] = VMGObj.TRef;
                    CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PTProps, _flashSpecs);
                    CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPTFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                    if (_phaseFracs[0] < 1)
                    {
                        // The message gives the pressure in kPa, for example 2.5E+002 for 250000
                        // Pa.
                        throw new fsexThermoException("VMG", string.Format("Liquid detected, pressure {0:E} kPa", Pres / 1000), VMGObj.TheObject.Name);
                    }
                    // The stored outlet enthalpy is updated only when the caller asks for it.
                    if (CalcOutEnthalpy)
                    {
                        VMGObj.VMGOutEnthalpy = dHinit;
                    }
                }
                else
                {
                    //calc enthalpy
                    if (CalcOutEnthalpy)
                    {
                        if (generics.IsZero(VMGObj.IsentropicEfficiency.Value))
                        {
                            dHout = dHinit;
                            VMGObj.VMGOutEnthalpy = dHinit;
                        }
                        else
                        {   //calculate new H
                            _flashSpecs[0] = Pres / 1000.0;
                            _flashSpecs[1] = VMGObj.VMGEntropy;
                            CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PSProps, _flashSpecs);
                            CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPSFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                            double[] h = CalbeBex.ZENTERIOMain.GetMultipleBulkObjectDoubleValues(_vmgPkgHandle, 2, 0, 0, _idFeed, _phases, _phaseFracs, new int[] { 8 }, eUnitSetEnum.SeaSI);
                            // Same efficiency formula as AdiabaticTemp: Hout = Hin − (Hin − Hs) ×
                            // efficiency.
                            dHout = dHinit - (dHinit - h[0]) * VMGObj.IsentropicEfficiency.CalculationValue ;
                            VMGObj.VMGOutEnthalpy = dHout;
                        }
                    }
                    else
                    {
                        dHout = VMGObj.VMGOutEnthalpy;
                    }
                    _flashSpecs[0] = Pres / 1000.0;
                    _flashSpecs[1] = dHout;
                    CalbeBex.ZENTERIOMain.LetMultipleObjectDoubleValues(_vmgPkgHandle, _idFeed, _PHProps, _flashSpecs);
                    CalbeBex.ZENTERIOMain.EquilibriumObjectFlash(_vmgPkgHandle, 0, eFlashType.SeaPHFlash, 2, 0, 0, _idFeed, _phases, _phaseFracs);
                    if (_phaseFracs[0] < 1)
                    {
                        throw new fsexThermoException("VMG", string.Format("Liquid detected, pressure {0:E} kPa", Pres / 1000), VMGObj.TheObject.Name);
                    }
                }
                // These codes are the ones used elsewhere for temperature, density and speed of
                // sound, all read from the vapour object after the last flash.
                double[] d = CalbeBex.ZENTERIOMain.GetMultipleObjectDoubleValues(_vmgPkgHandle, _idVap, new int[] { -2, 3, 22 });
                Temp = d[0];
                MassDensity = d[1];
                SonicVelocity = d[2];
            }
            catch (ZENTERIOException v)
            {
                // Outputs are reset before rethrowing, so a caller that catches the exception sees
                // UNKNOWN.
                Temp = Constants.Defines.UNKNOWN;
                MassDensity = Constants.Defines.UNKNOWN;
                SonicVelocity = Constants.Defines.UNKNOWN;
                throw new fsexThermoException("VMG", v.Message);
            }
            catch (Exception e)
            {
                Temp = Constants.Defines.UNKNOWN;
                MassDensity = Constants.Defines.UNKNOWN;
                SonicVelocity = Constants.Defines.UNKNOWN;
                throw new fsexFlaresimException("CalbeBex: Unexpected error", e);
            }
        }






        private void SetComposition(double[] Fracs)
        {
           // Every property method calls this first, passing the same fixed numbers each time, and
           // then writes its own flash specs before flashing.
           CalbeBex.ZENTERIOMain.DefineObject( _vmgPkgHandle,_idFeed,ePhaseType.SeaVapourPhase, 101.321, 300, Fracs,eUnitSetEnum.SeaSI);

        }

        /// <summary>
        /// The engine is not touched and CName is ignored; the call only marks the compound list
        /// for rebuild at the next StartThermo and always returns true.
        /// </summary>
        public bool AddComponent(string CName)
        {
            _updateCompNames = true;
            return true;
        }

        public void AddMissingRxnCompounds()
        {
            // Asks the engine to add any compounds the package's reactions need, passing "ION" as
            // given.
            CalbeBex.ZENTERIOMain.AddMissingRxnCompounds(_vmgPkgHandle, "ION");
        }

        public bool IsAmine2Active()
        {
            return CalbeBex.ZENTERIOMain.WithReaction(_vmgPkgHandle);
        }

        /// <summary>
        /// Like AddComponent, this only marks the compound list for rebuild and always returns
        /// true.
        /// </summary>
        public bool RemoveComponent(string CName)
        {
            _updateCompNames = true;
            return true;
        }

        /// <summary>
        /// Retrieves values from thermo, given the name of the component
        /// </summary>
        /// <param name="CName"></param>
        /// <returns>
        /// Array of calculated component property
        /// MW,LEL,LCV,CT,CP
        /// </returns>
        public double[] GetCompPropList(string CName)
        {
            {
                try
                {
                    // The order of these names sets the order of the returned values. Any failure
                    // returns null.
                    string[] i = new string[] { "MolecularWeight", "LowerExplosionLimitVol", "EnthalpyOfCombustionAt298", "CriticalTemperature", "CriticalPressure" };
                    return CalbeBex.ZENTERIOMain.CompoundDoubleProperty1(_vmgPkgHandle, CName, i);
                }
                catch (Exception e)
                {
                    fsexThermoException fe = new fsexThermoException("VMG", e.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves calculated values given the name of the component
        /// </summary>
        /// <param name="CName"></param>
        /// <returns>
        /// Array of calculated component properties
        /// HCSat,CNo
        /// </returns>
        public double[] GetCalcCompPropList(string CName)
        {
            try
            {
                bool tempAdded = false;
                long i = -1;
                try
                {
                    // Any failure of the lookup is treated as the compound not being selected, and
                    // it is added temporarily.
                    i = CalbeBex.ZENTERIOMain.GetCompoundIndexFromName(_vmgPkgHandle, CName);
                }
                catch
                {
                    CalbeBex.ZENTERIOMain.AddCompound(_vmgPkgHandle, CName);
                    i = CalbeBex.ZENTERIOMain.GetCompoundIndexFromName(_vmgPkgHandle, CName);
                    tempAdded = true;
                }
                // Results come back in this order: saturation first, then carbon number.
                string[] j = new string[] {"HCSaturation" , "CarbonNumber"};
                double[] m = CalbeBex.ZENTERIOMain.SelectedCompoundDoubleProperty(_vmgPkgHandle, (int)i, j);
                if (tempAdded)
                {
                    // Removing the temporary compound leaves the package's compound list as it was
                    // before the call.
                    ZENTERIOMain.DeleteCompound(_vmgPkgHandle, (int)i);
                }
                return m;
            }
            catch (Exception e)
            {
                fsexThermoException fe = new fsexThermoException("VMG", e.Message);
                // Returns null on failure, so callers must handle a missing result.
                return null;
            }
        }



        public string GetCompFamily(string CName)
        {
            try
            {
                return CalbeBex.ZENTERIOMain.CompoundStringProperty1(_vmgPkgHandle, CName, "ChemicalFamily");
            }
            catch (Exception)
            {
                // Any failure yields an empty string without creating a thermo exception, unlike
                // GetCompFormula.
                return "";
            }
        }

        public string GetCompFormula(string CName)
        {
            try
            {
                return CalbeBex.ZENTERIOMain.CompoundStringProperty1(_vmgPkgHandle, CName, "Formula");
            }
            catch (Exception e)
            {
                // Creates a thermo exception from the engine message and returns an empty string.
                fsexThermoException fe = new fsexThermoException("VMG", e.Message);
                return "";
            }
        }


        #endregion

    }
}
