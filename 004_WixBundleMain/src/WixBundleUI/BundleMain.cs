/*
 * Runs a WiX Burn bootstrapper application that loads a WPF window assembly and drives detect,
 * plan and apply, either through that window (Full or Passive display) or silently. Run builds the
 * package and reboot tables, reads the package metadata, parses the command line and starts
 * Detect. The engine then calls back into the overridden On* handlers, which judge related
 * bundles, record package presence and sizes, plan optional packages, and turn errors and
 * files-in-use events into retries, ignores or user choices. OnPlanComplete starts Apply and
 * OnApplyComplete sets QuitEngine, which ends the polling loop in Run and passes _returnCode to
 * Engine.Quit. The window and the engine threads share BundleState, _returnCode, the Canceled flag
 * and a semaphore that carries the user's answer back to a waiting handler.
 */
namespace WixBundleUI
 {
     using System;
     using System.Collections.Generic;
     using System.Data;
     using System.Diagnostics;
     using System.Diagnostics.CodeAnalysis;
     using System.Globalization;
     using System.IO;
     using System.Reflection;
     using System.Runtime.InteropServices;
     using System.Security.Permissions;
     using System.Text;
     using System.Threading;
     using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
     using WixBundleMain;
     using WixBundleMain.Devices;
 
     /// <summary>
     /// Our Burn extension.
     /// </summary>                        
     public class BundleMain : BootstrapperApplication, IBundleMain
     {
         /// <summary>
         /// Set by ParseCommandLineArgs when an argument, after its leading slashes and dashes are
         /// stripped, starts with SkipRebootCheck. When set, IsRebootRequired returns false without
         /// querying the Windows Update COM object.
         /// </summary>
         private bool SkipRebootCheck;
         /// <summary>
         /// Specifies which User Interface technology the bootstrapper should display.
         /// </summary>
         [SuppressMessage(
             "Microsoft.StyleCop.CSharp.ReadabilityRules", 
             "SA1602:EnumerationItemsMustBeDocumented", 
             Justification = "The names are self explained.")]
         [SuppressMessage(
             "Microsoft.StyleCop.CSharp.DocumentationRules", 
             "SA1602:EnumerationItemsMustBeDocumented", 
             Justification = "The names are self explained.")]
         private enum Uis
         {
             /// <summary>
             /// Default value of the backing field until DetectUI assigns a technology.
             /// </summary>
             None,
             /// <summary>
             /// The only value DetectUI assigns; Run always builds its window through CreateWpfUI2.
             /// </summary>
             WindowsPresentationFoundation2
         }
         
         /// <summary>
         /// Gets a value indicating whether to quit the engine.
         /// </summary>
         public bool QuitEngine { get; set; }
 
         /// <summary>
         /// Gets or sets the state of the bundle.
         /// </summary>                                
         public States BundleState { get; set; }
 
         /// <summary>
         /// Most recent error text shown to the user. OnError sets it to "code:package message"
         /// when the engine gives a non-empty message, and the related-bundle checks set it to
         /// their own text. It goes to the failed and done pages and stays empty when no error has
         /// occurred.
         /// </summary>
         private string LastErrorMessageReceived = string.Empty;
         /// <summary>
         /// One row per detected package with its presence, cache size, installed size and install
         /// type. CreateAbsentPackagesStructure builds it before Detect, OnDetectPackageComplete
         /// fills it, and GetPackageAbsentSpace sums the absent rows for the disk space check.
         /// </summary>
         private DataTable absentPackagesTable;
         /// <summary>
         /// Name/Execute rows for the runtime packages tracked by the reboot logic;
         /// RebootCreateStructure fills it, and planning and execution update and prune it before
         /// RebootCheck reads it.
         /// </summary>
         private DataTable _rebootTable;

         /// <summary>
         /// Backing field for usingUiTechnology; it holds None until DetectUI runs in Run.
         /// </summary>
         private Uis _usingUiTechnology;
         private Uis usingUiTechnology
         {
           get { return _usingUiTechnology; }
           set 
             { 
                 _usingUiTechnology = value; 
             }
         }

         /// <summary>
         /// Gets the instance of the Engine.
         /// </summary>
         public Engine engine
         {
             // The Demand requires every caller up the stack to hold unmanaged-code permission
             // before the engine is handed out.
             [SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
             get
             {
                 // Returns the base class Engine, the same object every event handler in this
                 // class uses.
                 return this.Engine;
             }
         }
 
         /// <summary>
         /// Gets the command line for this bootstrapper.
         /// </summary>
         public Command command
         {
             // Same unmanaged-code Demand as on the engine getter.
             [SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
             get
             {
                 // Returns the base class Command, whose Display and Action values steer almost
                 // every handler below.
                 return this.Command;
             }
         }
 
         /// <summary>
         /// Gets the semaphore.
         /// </summary>
         public Semaphore BundleSemaphore
         {
             get
             {
                 // The semaphore starts with count 0 and a maximum of 1, so OnExecuteFilesInUse
                 // and OnError block on WaitOne until a holder of this property calls Release. A
                 // second Release with no waiter in between would exceed the maximum and throw
                 // SemaphoreFullException.
                 return this.semaphore;
             }
         }
         
         /// <summary>Internal variable giving the list of all files and folder defined as logs</summary>
         private IList<string> _logFileList = new List<string>();
 
         /// <summary>
         /// internal 
         /// </summary>
         private Semaphore semaphore = new Semaphore(0, 1);
         /// <summary>
         /// Exit code passed to Engine.Quit at the end of Run. It is set to 2943, 1602 or 1641 in
         /// the cases below, or to the last failing error code in silent mode; OnApplyComplete
         /// copies the apply status only while it is still 0, so an earlier code wins.
         /// </summary>
         private int _returnCode;

         /// <summary>
         /// Average of cache and execute progress shown on the progress bar; for example cache 100
         /// and execute 40 give (100 + 40) / 2 = 70.
         /// </summary>
         private int _overallprogress;
         /// <summary>
         /// Cache phase percentage from OnCacheAcquireProgress, forced to 100 in OnCacheComplete.
         /// </summary>
         private int _cacheProgress;
         /// <summary>
         /// Execute phase percentage from OnExecuteProgress.
         /// </summary>
         private int _executeProgress;

         /// <summary>The bundle window.</summary>
         private IMainWindow _bundleWindow;

         /// <summary>Maximum number of retries in silent mode.</summary>
         private const int MAXRETRY = 3;

         /// <summary>
         /// Error code of the previous silent-mode OnError call; it starts at 0, and a different
         /// code restarts the retry count.
         /// </summary>
         private int oldErrorCode;
         /// <summary>
         /// Retries left for the current silent-mode error code, reset to MAXRETRY whenever the
         /// code changes.
         /// </summary>
         private int retries = MAXRETRY;
         private string IsProductSuiteGuid = string.Empty;
         /// <summary>
         /// Filled in Run from BootstrapperApplicationData.xml before Detect; it supplies package
         /// sizes to OnDetectPackageComplete and display names for the progress messages.
         /// </summary>
         private ApplicationMetadata applicationMetadata = new ApplicationMetadata();
         /// <summary>
         /// Number of files-in-use events caused by an open Explorer window that
         /// OnExecuteFilesInUse may still ignore without asking; each ignore decrements it, and at
         /// 0 those events fall through to the user page or to the default result.
         /// </summary>
         private int MaxFileInUseIgnore = 50;

         /// <summary>
         /// Gets or sets a value indicating whether the setup was successfull or not.
         /// </summary>
         public bool SetupOk
         {
             get { return this._SetupOk; }
             set { this._SetupOk = value; }
         }

         /// <summary>
         /// Stays false until set through SetupOk; OnDetectBegin in Full or Passive mode waits for
         /// it before showing any page.
         /// </summary>
         private bool _SetupOk = false;

         /// <summary>
         /// Nothing until OnExecutePackageComplete decides on a reboot; OnApplyComplete shows the
         /// reboot page and OnShutdown asks the engine to restart when it is not Nothing.
         /// </summary>
         private RebootPage _DoAReboot = RebootPage.Nothing;

         /// <summary>
         /// Gets or sets a value indicating whether a reboot is needed.
         /// </summary>
         public RebootPage DoAReboot
         {
             get { return this._DoAReboot; }
             set { this._DoAReboot = value; }
         }

         /// <summary>
         /// Detects '/skiprebootcheck', 'InstallFolder=' and 'AppDataFolderRoaming='.
         /// The '/skiprebootcheck' = Prevent reboot check during upgrades.
         /// </summary>
         private void ParseCommandLineArgs()
         {
             // Each raw argument is checked against all three switches, so one argument can match
             // at most one of them by its prefix.
             foreach (string arg in this.Command.GetCommandLineArgs())
             {
                 string tempargs = arg;
                 // Strips every leading slash. Once the string is empty StartsWith returns false,
                 // so the loop ends before the Length test matters; for example
                 // "//SkipRebootCheck" becomes "SkipRebootCheck".
                 while (tempargs.StartsWith("/", StringComparison.OrdinalIgnoreCase) && tempargs.Length > 0)
                 {
                     tempargs = tempargs.Substring(1);
                 }
 
                 // Dashes are stripped after slashes, so "/-InstallFolder=D:\Apps" becomes
                 // "InstallFolder=D:\Apps", but "-/X" keeps its slash and then matches no switch.
                 while (tempargs.StartsWith("-", StringComparison.OrdinalIgnoreCase) && tempargs.Length > 0)
                 {
                     tempargs = tempargs.Substring(1);
                 }
 
                 // Case-insensitive prefix match, so "skiprebootcheck" and "SkipRebootCheck=1"
                 // both set the flag.
                 if (tempargs.StartsWith("SkipRebootCheck", StringComparison.OrdinalIgnoreCase))
                 {
                     this.SkipRebootCheck = true;
                 }
                 // The value becomes the InstallFolder engine variable; CheckForAvailableSpace
                 // later overwrites it with the path it accepts.
                 if (tempargs.StartsWith("InstallFolder=", StringComparison.OrdinalIgnoreCase))
                 {
                     string strInstall = ParseArg(tempargs);
                     this.Engine.StringVariables["InstallFolder"] = strInstall;
                 }
                 // Run calls this after GetApplicationDataPathUser, so a value given here replaces
                 // the default AppData folder that method may have filled in.
                 if (tempargs.StartsWith("AppDataFolderRoaming=", StringComparison.OrdinalIgnoreCase))
                 {
                     this.Engine.StringVariables["AppDataFolderRoaming"] = BundleMain.ParseArg(tempargs);
                 }
             }
         }
 
         /// <summary>
         /// Parses an argument.
         /// </summary>
         /// <param name="arg">The parameter.</param>
         /// <returns>The argument.</returns>
         private static string ParseArg(string arg)
         {
             // Stays empty when the argument has nothing after its '='.
             string result = string.Empty;
             if (arg.Split('=').Length != 0)
             {
                 // Takes the text after the first '='; for example "InstallFolder=D:\Apps" gives
                 // "D:\Apps".
                 result = arg.Split('=')[1];
             }
 
 
             return result;
         }
 
         /// <summary>
         /// Gets the full path to an assembly.
         /// </summary>
         /// <param name="assemblyName">The asssembly.</param>
         /// <returns>The full path.</returns>
         public string GetAssemblyLocation(string assemblyName)
         {
             // Resolves the name against the directory of the running assembly, so the UI
             // assemblies and BootstrapperApplicationData.xml are loaded from beside it.
             return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), assemblyName);
         }
 
         /// <summary>
         /// Creates the WPF version 2.
         /// </summary>
         /// <returns>The IMainWindow, null if failed.</returns>
         private IMainWindow CreateWpfUI2()
         {
             // Stays null when any of the caught exceptions occurs, and that null is what the
             // method returns.
             IMainWindow wnd = null;
             try
             {
                 // Loads the window assembly from its file path next to the running assembly.
                 Assembly assembly = System.Reflection.Assembly.LoadFile(this.GetAssemblyLocation("WixBundleWpfV2.dll"));                
                 AppDomain.CurrentDomain.Load(assembly.GetName());
                 // Creates the type by its name with ignoreCase true and passes the engine as the
                 // single constructor argument. CreateInstance returns null rather than throwing
                 // when no type of that name exists.
                 wnd = (IMainWindow)assembly.CreateInstance(
                 "WixBundleWpfV2.BundleWindow",
                 true,
                 System.Reflection.BindingFlags.CreateInstance,
                 null,
                 new Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine[] { this.engine },
                 null,
                 null);
             }
             catch (ArgumentException argEx)
             {
                 // Each listed exception is only logged at error level, and the method returns
                 // null; exceptions outside this list, such as a failed cast to IMainWindow,
                 // propagate to the caller.
                 this.Engine.Log(LogLevel.Error, argEx.Message);
             }
             catch (MissingMethodException memEx)
             {
                 this.Engine.Log(LogLevel.Error, memEx.Message);
             }
             catch (NotSupportedException supEx)
             {
                 this.Engine.Log(LogLevel.Error, supEx.Message);
             }
             catch (BadImageFormatException imgEx)
             {
                 this.Engine.Log(LogLevel.Error, imgEx.Message);
             }
             catch (FileNotFoundException fileEx)
             {
                 this.Engine.Log(LogLevel.Error, fileEx.Message);
             }
             catch (FileLoadException fileEx)
             {
                 this.Engine.Log(LogLevel.Error, fileEx.Message);
             }
 
             return wnd;
         }
 
         /// <summary>
         /// Creates the windows forms version.
         /// </summary>
         /// <returns>The IMainWindow, null if failed.</returns>
         private IMainWindow CreateWinForms()
         {
             IMainWindow wnd = null;
             try
             {
                 // Same load-and-create steps as CreateWpfUI2, with a different assembly file and
                 // the type WixBundleUI.FormsMainWindow.
                 Assembly assembly = System.Reflection.Assembly.LoadFile(this.GetAssemblyLocation("PetrelBundleWinForms.dll"));
                
                 AppDomain.CurrentDomain.Load(assembly.GetName());
                 wnd = (IMainWindow)assembly.CreateInstance(
                 "WixBundleUI.FormsMainWindow",
                 true,
                 System.Reflection.BindingFlags.CreateInstance,
                 null,
                 new Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Engine[] { this.engine },
                 null,
                 null);
             }
             catch (ArgumentException argEx)
             {
                 // As in CreateWpfUI2, each listed exception is logged and null is returned.
                 this.Engine.Log(LogLevel.Error, argEx.Message);
             }
             catch (MissingMethodException memEx)
             {
                 this.Engine.Log(LogLevel.Error, memEx.Message);
             }
             catch (NotSupportedException supEx)
             {
                 this.Engine.Log(LogLevel.Error, supEx.Message);
             }
             catch (BadImageFormatException imgEx)
             {
                 this.Engine.Log(LogLevel.Error, imgEx.Message);
             }
             catch (FileNotFoundException fileEx)
             {
                 this.Engine.Log(LogLevel.Error, fileEx.Message);
             }
             catch (FileLoadException fileEx)
             {
                 this.Engine.Log(LogLevel.Error, fileEx.Message);
             }
 
             return wnd;
         }
 
         /// <summary>
         /// Detects which UI is needed.
         /// </summary>
         private void DetectUI()
         {
            // Always chooses the WPF technology, whatever the machine or command line.
            usingUiTechnology = Uis.WindowsPresentationFoundation2;            
         }

         /// <summary>
         /// adds one file or directory to the list
         /// </summary>
         /// <param name="path">full path of the directory or file</param>
         private void addLogFileToList(string path)
         {
             // Appends without checking for duplicates; the list is passed to the failed and done
             // pages.
             _logFileList.Add(path);
         }
 
         /// <summary>
         /// returns true if the install should be 32 bit
         /// </summary>
         /// <returns>True for an x86 installer platform.</returns>
         public bool Is32Bit()
         {
             // Returns true only when InstallerPlatform exists and equals "x86" in any case, for
             // example "X86"; a missing, empty or other value such as "x64" gives false.
             if (this.Engine.StringVariables.Contains("InstallerPlatform"))
             {
                 string installerPlatform = this.Engine.StringVariables["InstallerPlatform"];
                 if (string.IsNullOrEmpty(installerPlatform))
                 {
                     return false;
                 }
 
                 if (installerPlatform.Equals("x86", StringComparison.InvariantCultureIgnoreCase))
                 {
                     return true;
                 }
             }
 
             return false;
         }
 
         /// <summary>
         /// Logs some important version info.
         /// </summary>
         private void LogVersionInformation()
         {
             // WixBundleVersion is the Burn built-in variable holding the running bundle's
             // version.
             Version currentVersion = this.Engine.VersionVariables["WixBundleVersion"];
             this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Bundle version information: '{0}'", new object[] { currentVersion.ToString() }));
             this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Running Windows version '{0}'", new object[] { Environment.OSVersion.ToString() }));
             this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Using the .Net CLR version '{0}'", new object[] { Environment.Version.ToString() }));
 
             // Reads the WPF setup value through the Registry helper with an empty default, and
             // logs it only when it is not empty.
             string wpfVersion = WixBundleMain.Devices.Registry.GetString("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v3.0\\Setup\\Windows Presentation Foundation", String.Empty);
             if (!string.IsNullOrEmpty(wpfVersion))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Installed WPF version '{0}'", new object[] { wpfVersion }));
             }
 
             // The card count is logged only when the driver query succeeds and returns a
             // non-empty version; a failed query that still returns a version is logged as not
             // used.
             int cardCount = GraphicCards.NvidiaCardCount();
             int Release = 0;
             int VersionMinor = 0;
             string version = string.Empty;
             if (GraphicCards.NvidiaGetDriverVersion(out version, out VersionMinor, out Release))
             {
                 if (!string.IsNullOrEmpty(version))
                 {
                     this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Using NVIDIA graphics '{0}'", new object[] { version }));
                     this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Number of NVIDIA graphic cards '{0}'", new object[] { cardCount }));
                 }              
             }
             else
             {
                 if (!string.IsNullOrEmpty(version))
                 {
                     this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Not using NVIDIA graphics '{0}'", new object[] { version }));
                 }              
             }
         }
 
         /// <summary>
         /// Run The bootstrap.
         /// </summary>
         protected override void Run()
         {
             // Resets the state before Detect; OnDetectBegin and the related-bundle checks set it
             // again.
             this.BundleState = States.None;

             // The package and reboot tables must exist before Detect, because
             // OnDetectPackageComplete and OnPlanPackageComplete write to them.
             this.CreateAbsentPackagesStructure();             
             // Metadata is read before Detect so OnDetectPackageComplete can look up package
             // sizes.
             this.applicationMetadata.ReadFile(this.GetAssemblyLocation("BootstrapperApplicationData.xml"));
             this.DetectUI();
             this.RebootCreateStructure();
             // Runs before ParseCommandLineArgs so an AppDataFolderRoaming value from the command
             // line replaces the default filled in here.
             this.GetApplicationDataPathUser();
             this.ParseCommandLineArgs();
 
             // The window is created in every display mode; the handlers below use it only in Full
             // or Passive mode.
             this._bundleWindow = this.CreateWpfUI2();
             // Gives the window this object as its IBundleMain, so it can call back into the disk
             // space and shortcut methods.
             this._bundleWindow.Main = this;

             if (this.Engine.StringVariables.Contains("WindowTitle"))
             {
                 this._bundleWindow.SetWindowTitle(this.Engine.StringVariables["WindowTitle"]);
             }
 
             this.LogVersionInformation();
 
             // The bundle's own log comes first in the list; OnPlanPackageComplete later adds the
             // per-package logs.
             if (this.Engine.StringVariables.Contains("WixBundleLog"))
             {
                 this.addLogFileToList(this.Engine.StringVariables["WixBundleLog"]);
             }

             // Full or Passive: RunSilent is set to "0", Detect runs, and the window drives
             // planning and applying. After ShowWindow returns, QuitEngine is set so the wait loop
             // below ends at once.
             if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
             {
                 this.Engine.StringVariables["RunSilent"] = "0";
 
                 this.Engine.Detect();
                 this.Engine.Log(LogLevel.Standard, "Run: Starts the UI.");
                 this._bundleWindow.ShowWindow();
                 this.Engine.Log(LogLevel.Standard, "Run: UI closed.");
 
                 this.Engine.Log(LogLevel.Standard, "Run: Sets the 'QuitEngine'.");
                 this.QuitEngine = true;
             }
             else if (WixBundleMain.Devices.OperatingSystem.Is64InstallerOn32BitOs(this.Engine.StringVariables["InstallerPlatform"]))
             {
                 this.Engine.Log(LogLevel.Standard, "Error: This version of Windows does not support deploying 64-bit packages.");
                 this._returnCode = 2943;
                 this.QuitEngine = true;
             }
             else
             {
                 // Silent run: RunSilent is set to "1", then Detect and Plan with the command-line
                 // action; OnPlanComplete starts Apply, and OnApplyComplete sets QuitEngine.
                 this.Engine.StringVariables["RunSilent"] = "1";

                 this.Engine.Detect();
                     
                 this.Engine.Plan(this.Command.Action);
             }
 
             this.Engine.Log(LogLevel.Standard, "Run: Waiting for the engine thread.");
 #pragma warning disable CC0024 // Do not use spin wait
             // Polls once a second, so the Quit call can come up to one second after QuitEngine is
             // set.
             while (!this.QuitEngine)
             {
                 Thread.Sleep(1000);
             }
 
             this.Engine.Log(LogLevel.Standard, "Run: The engine thread is done. Posting the Quit message.");
             // Ends the engine with whatever _returnCode the handlers left, 0 when nothing set it.
             this.Engine.Quit(this._returnCode);
         }
 
         /// <summary>
         /// just clears the full tables
         /// </summary>
         ~BundleMain()
         {
             // Disposes both DataTables and nulls the fields, so a repeated pass skips them.
             if (this._rebootTable != null)
             {
                 this._rebootTable.Dispose();
                 this._rebootTable = null;
             }
 
             if (this.absentPackagesTable != null)
             {
                 this.absentPackagesTable.Dispose();
                 this.absentPackagesTable = null;
             }
         }
 
         private void GetApplicationDataPathUser()
         {
             try
             {
                 // Does nothing when the bundle defines no AppDataFolderRoaming variable.
                 if (!this.Engine.StringVariables.Contains("AppDataFolderRoaming"))
                 {
                     return;
                 }

                 // A blank or whitespace-only value is replaced with the current user's roaming
                 // AppData folder, while a non-blank value is kept and only logged.
                 if (Engine.StringVariables["AppDataFolderRoaming"].Trim().Length == 0)
                 {
                     Engine.StringVariables["AppDataFolderRoaming"] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                     this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "AppDataFolderRoaming = '{0}'", new object[] { Engine.StringVariables["AppDataFolderRoaming"] }));
                 }
                 else
                 {
                     this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "AppDataFolderRoaming = '{0}'", new object[] { Engine.StringVariables["AppDataFolderRoaming"] }));
                 }
             }
             catch (ArgumentException exc)
             {
                 // Only an ArgumentException is caught and logged; the variable then keeps its
                 // previous value.
                 this.Engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Error, cannot get the user AppData\\Roming directory '{0}'", new object[] { exc.Message }));
             }
         }
 
         /// <summary>
         /// Determines what to do with the related (upgraded version of a) bundle. 
         /// It is possible to opt out from all these flows, in that case the user get the option to cancel the install due to failure.
         /// </summary>
         /// <param name="args">The Detect Related Bundle event args.</param> 
         protected override void OnDetectRelatedBundle(DetectRelatedBundleEventArgs args)
         {
             var operation = args.Operation;
             var version = args.Version;
             var currentVersion = this.Engine.VersionVariables["WixBundleVersion"];

             // The checks run in a fixed order and the first match logs and returns. For example,
             // a related bundle of the same version reported with Upgrade and no operation fails
             // BeingUpgraded, since its version is not higher, and is caught by AlreadyInstalled.
             if (BeingUpgraded(args))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "This bundle is being upgraded by '{0}' '{1}'.", new object[] { args.ProductCode.ToString(), args.Version.ToString() }));
                 return;
             }

             if (AlreadyInstalled(args))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "The bundle is already installed. Installed related bundle: '{0}' '{1}'.", new object[] { args.ProductCode.ToString(), args.Version.ToString() }));
                 return;
             }

             // Downgrade is tested before MajorUpgrade, and a same-version bundle never reaches
             // either, because AlreadyInstalled catches it first.
             if (Downgrade(args))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Trying to downgrade the bundle. Related bundle: '{0}' '{1}'.", new object[] { args.ProductCode.ToString(), args.Version.ToString() }));                          
                 return;
             }

             if (MajorUpgrade(args))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Performing an major upgrade on the related bundle: '{0}' '{1}'.", new object[] { args.ProductCode.ToString(), args.Version.ToString() }));
                 return;
             }

             if (MinorUpgrade(args))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Performing an minor upgrade on the related bundle: '{0}' '{1}'.", new object[] { args.ProductCode.ToString(), args.Version.ToString() }));
                 return;
             }

             // When no rule matches, the event is only logged and args.Result keeps the engine's
             // value.
             this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Related bundle detected, but no operation was defined. Related bundle: '{0}' '{1}'.", new object[] { args.ProductCode.ToString(), args.Version.ToString() }));
        }

        /// <summary>
        /// This bundle is being upgraded. Disable reboot check since another bundle with a higher version is coming after this bundle's rollback.
        /// </summary>
        /// <param name="args">The Detect Related Bundle</param>
        /// <returns>True if this bundle is being upgraded, otherwise false</returns>
        private bool BeingUpgraded(DetectRelatedBundleEventArgs args)
        {
            // An Upgrade relation with no operation from a bundle of a higher version means that
            // newer bundle is replacing this one (the engine reports no operation for a bundle of
            // the same version too: that one is already installed). The BeingUpgraded state set
            // here later disables the pending restart check.
            if ((args.RelationType == RelationType.Upgrade) && (args.Operation == RelatedOperation.None) && (args.Version > this.Engine.VersionVariables["WixBundleVersion"]))
            {
                this.BundleState = States.BeingUpgraded;
                // Returning true stops OnDetectRelatedBundle before the already-installed and
                // upgrade checks.
                return true;
            }

            return false;
        }

        /// <summary>
        /// In-place minor upgrades are not supported.
        /// </summary>
        /// <param name="args">The Detect Related Bundle</param>
        /// <returns>True if a minor upgrade was requested, otherwise false</returns>
        private bool MinorUpgrade(DetectRelatedBundleEventArgs args)
        {
            // Minor updates are always rejected: the state becomes Failed and the event result
            // Cancel.
            if (args.Operation == RelatedOperation.MinorUpdate)
            {
                this.Engine.Log(LogLevel.Standard, "Operation request: Minor upgrade. This is not supported in this installer. Aborting.");
                this.BundleState = States.Failed;
                args.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel;

                ApplicationMetadata.LoadBundleProperties(this.Engine);
                string StringError = "";
                if (!string.IsNullOrEmpty(StringError))
                {
                    this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Error: {0}", new object[] { StringError }));
                    args.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel;
                    this._returnCode = 1602;
                }

                // In Full or Passive mode the window's Canceled flag is set, and the progress
                // handlers later turn that flag into Cancel results.
                if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
                {
                    string productName = string.Empty;
                    if (this.Engine.StringVariables.Contains("WindowTitle"))
                    {
                        // productName stays empty when the bundle defines no WindowTitle.
                        productName = this.Engine.StringVariables["WindowTitle"];
                    }

                    this._bundleWindow.Canceled = true;
                    this._bundleWindow.PageFailedSetPageTitle(string.Format(CultureInfo.CurrentCulture, "{0} cannot upgrade", new object[] { this.Engine.StringVariables["WindowTitle"] }));
                    this._bundleWindow.PageFailedSetDialogText(string.Format(CultureInfo.CurrentCulture, "The product installed cannot be upgraded. Please uninstall {0} from the control panel.", new object[] { productName }));
                    // Kept as LastErrorMessageReceived so the failed page receives the same text
                    // together with the log list.
                    this.LastErrorMessageReceived = string.Format(CultureInfo.CurrentCulture, "The product installed cannot be upgraded. Please uninstall {0} from the control panel.", new object[] { productName });
                    this._bundleWindow.ShowFailedPage(this, new WixBundleInterface.ShowPageEventArgs(), this._logFileList, this.LastErrorMessageReceived);
                }

                return true;
            }
 
            return false;
        }
 
        /// <summary>
        /// Handles a major upgrade of the related bundle.
        /// </summary>
        /// <param name="args">The Detect Related Bundle</param>
        /// <returns>True if a major upgrade was requested, otherwise false</returns>
        private bool MajorUpgrade(DetectRelatedBundleEventArgs args)
        {
            // A major upgrade sets the Upgrade state, which PlanHelp treats like an install when
            // it plans the help package.
            if (args.Operation == RelatedOperation.MajorUpgrade)
            {
                this.Engine.Log(LogLevel.Standard, "Operation request: Major upgrade");
                this.BundleState = States.Upgrade;
                ApplicationMetadata.LoadBundleProperties(this.Engine);

                // True only when BlockUpgradeLowerThan is defined, parses, and is above the
                // installed version.
                bool isLowerThanBlockUpgradeVersion = this.BlockUpgradeVersionLowerThan(args);
                Version currentVersion = base.Engine.VersionVariables["WixBundleVersion"];
                // In every display mode a blocked upgrade gets a Cancel result and return code
                // 1602; the lines below only add the UI.
                if (isLowerThanBlockUpgradeVersion)
                {
                    this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Error: Cannot upgrade the installed version. Installed version: {0}, upgrade to version: {1}", new object[] { args.Version.ToString(), currentVersion.ToString() }));
                    args.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel;
                    this._returnCode = 1602;
                }

                string StringError = "";
                if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
                {
                    // Switches the window to its upgrade page sequence before it shows the upgrade
                    // page.
                    this._bundleWindow.SetUpgradeUISequence();
                    string currentVersionString = string.Format(CultureInfo.CurrentCulture, "Installed version: {0}, upgrade to version: {1}", new object[] { args.Version.ToString(), currentVersion.ToString() });
                    if (isLowerThanBlockUpgradeVersion)
                    {
                        // The final true makes the upgrade page show its error text.
                        this._bundleWindow.ShowUpgradePage(currentVersionString, "Cannot Upgrade! Installed version is pre-commercial. Please uninstall that version first!", true);
                    }
                    else
                    {
                        // StringError is empty here, so the page gets no error and the flag is
                        // false.
                        this._bundleWindow.ShowUpgradePage(currentVersionString, StringError, !string.IsNullOrEmpty(StringError));
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if the installed Version is lower than specified in BlockUpgradeLowerThan variable from Wix
        /// </summary>
        /// <param name="args">The Detect Related Bundle</param>
        /// <returns>True if the upgrade must be blocked.</returns>
        private bool BlockUpgradeVersionLowerThan(DetectRelatedBundleEventArgs args)
        {
            // An undefined BlockUpgradeLowerThan never blocks the upgrade.
            if (!this.Engine.StringVariables.Contains("BlockUpgradeLowerThan"))
            {
                this.Engine.Log(LogLevel.Standard, "The BlockUpgradeLowerThan is not defines. Skipping the check.");
                return false;
            }

            try
            {
                var blockUpgradeLowerThan = new Version(this.Engine.StringVariables["BlockUpgradeLowerThan"]);
                // The comparison is strict. Example: with BlockUpgradeLowerThan "1.0", an
                // installed 1.0 is not blocked. An unparsable value only logs and allows the
                // upgrade; other exceptions from Version are not caught here.
                if (args.Version < blockUpgradeLowerThan)
                {
                    return true;
                }
            }
            catch (ArgumentException ex)
            {
                this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Error parsing the version to block on updates: '{0}'", new object[] { ex.Message }));
                return false;
            }

            return false;
        }

        /// <summary>
        /// <description> 
        /// If the versions are identical we assume that the bundle is already installed.
        /// </description>
        /// </summary>
        /// <param name="args">The Detect Related Bundle</param>
        /// <returns>True if the version is identical, otherwise false</returns>
        private bool AlreadyInstalled(DetectRelatedBundleEventArgs args)
        {
            // Only the versions are compared; the relation type and the operation play no part.
            var currentVersion = this.Engine.VersionVariables["WixBundleVersion"];
            var relatedVersion = args.Version;
            if (currentVersion == relatedVersion)
            {
                // An exact version match fails the run whatever the display mode.
                this.Engine.Log(LogLevel.Standard, "Operation request: None (already installed)");

                string productName = string.Empty;
                if (this.Engine.StringVariables.Contains("WindowTitle"))
                {
                    // productName stays empty when WindowTitle is not defined.
                    productName = this.Engine.StringVariables["WindowTitle"];
                }


                {
                    // Failed state and a Cancel result; the lines below only add the failed page
                    // in Full or Passive mode.
                    this.BundleState = States.Failed;
                    this.Engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "The product is alreay installed. Please uninstall {0}.", new Object[] { productName }));
                    args.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel;
                    if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
                    {
                       // Setting Canceled makes the progress handlers return Cancel from then on.
                       this._bundleWindow.Canceled = true;
                       this._bundleWindow.PageFailedSetPageTitle(string.Format(CultureInfo.CurrentCulture, "{0} cannot install", new object[] { this.Engine.StringVariables["WindowTitle"] }));
                       this._bundleWindow.PageFailedSetDialogText(string.Format(CultureInfo.CurrentCulture, "The product is already installed. Please uninstall {0} from the control panel.", new object[] { productName }));
                       this.LastErrorMessageReceived = string.Format(CultureInfo.CurrentCulture, "The product is already installed. Please uninstall {0} from the control panel.", new object[] { productName });
                       this._bundleWindow.ShowFailedPage(this, new WixBundleInterface.ShowPageEventArgs(), this._logFileList, this.LastErrorMessageReceived);
                    }
                }

                return true;
            }
            
            return false;
        }

        /// <summary>
        /// <description> 
        /// A downgrade aborts the whole operation.
        /// </description>
        /// </summary>
        /// <param name="args">The Detect Related Bundle</param>
        /// <returns>True if a downgrade was requested, otherwise false</returns>
        private bool Downgrade(DetectRelatedBundleEventArgs args)
        {
            // Any Downgrade operation aborts: Failed state, a Cancel result, and the failed page
            // in Full or Passive mode.
            if (args.Operation == RelatedOperation.Downgrade)
            {
                this.Engine.Log(LogLevel.Standard, "Operation request: Downgrade");
                this.BundleState = States.Failed;
                this.Engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Existing product with a higher version was found. You cannot downgrade to an earlier version of the product.", new object[] { }));
                args.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel;
                if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
                {
                    this._bundleWindow.Canceled = true;
                    this._bundleWindow.PageFailedSetPageTitle(string.Format(CultureInfo.CurrentCulture, "{0} cannot install", new object[] { this.Engine.StringVariables["WindowTitle"] }));
                    this._bundleWindow.PageFailedSetDialogText(string.Format(CultureInfo.CurrentCulture, "Existing product with a higher version was found. You cannot downgrade to an earlier version of the product.", new object[] { }));
                    // The same text is kept for the failed page and for the done page.
                    this.LastErrorMessageReceived = "Existing product with a higher version was found. You cannot downgrade to an earlier version of the product.";
                    this._bundleWindow.ShowFailedPage(this, new WixBundleInterface.ShowPageEventArgs(), this._logFileList, this.LastErrorMessageReceived);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Records the package with its sizes and whether it is present.
        /// </summary>
        /// <param name="args">OnDetectPackageComplete.</param>
        protected override void OnDetectPackageComplete(DetectPackageCompleteEventArgs args)
        {
            // Sizes come from the metadata file by package id; the "InstalledSize" and
            // "PackageSize" attributes feed the InstalledSize and CacheSize columns.
            var installedSize = applicationMetadata.GetPackageSize(args.PackageId, "InstalledSize");
            var cacheSize = applicationMetadata.GetPackageSize(args.PackageId, "PackageSize");
            // Packages count against the install folder drive unless they are in the runtime list
            // below.
            var installType = "InstallFolder";

            // Runtime and OS update packages are typed "System", so SubtractDiskSpaceSystem
            // charges their installed size to the system drive.
            if (args.PackageId.Equals("NetFx45", StringComparison.OrdinalIgnoreCase) || args.PackageId.Equals("NetFx451", StringComparison.OrdinalIgnoreCase) || args.PackageId.Equals("NetFx452", StringComparison.OrdinalIgnoreCase) ||
                args.PackageId.Equals("Windows61_KB2533623_64", StringComparison.OrdinalIgnoreCase) ||
                args.PackageId.Equals("vc2010redist_x86", StringComparison.OrdinalIgnoreCase) || args.PackageId.Equals("vc2010redist_x64", StringComparison.OrdinalIgnoreCase) ||
                args.PackageId.Equals("vc2012redist_x86", StringComparison.OrdinalIgnoreCase) || args.PackageId.Equals("vc2012redist_x64", StringComparison.OrdinalIgnoreCase) ||
                args.PackageId.Equals("vc2013redist_x64", StringComparison.OrdinalIgnoreCase) || args.PackageId.Equals("vc2013redist_x86", StringComparison.OrdinalIgnoreCase) ||
                args.PackageId.Equals("vcredist_x64", StringComparison.OrdinalIgnoreCase) || args.PackageId.Equals("vcredist_x86", StringComparison.OrdinalIgnoreCase) || args.PackageId.Equals("vcredist__2008_ATL_x86", StringComparison.OrdinalIgnoreCase))
            {
                installType = "System";
            }

            // In Full or Passive mode every package is recorded with its detected state.
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                this.AddAbsentPresentPackage(args.PackageId, args.State == PackageState.Present, cacheSize, installedSize, installType);
            }
            else if (
                   args.PackageId.Equals("NetFx45", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("NetFx451", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("NetFx452", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("Windows61_KB2533623_64", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vcredist_x64", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vcredist_x86", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vcredist__2008_ATL_x86", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vc2010redist_x86", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vc2010redist_x64", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vc2012redist_x86", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vc2012redist_x64", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vc2013redist_x86", StringComparison.OrdinalIgnoreCase) ||
                   args.PackageId.Equals("vc2013redist_x64", StringComparison.OrdinalIgnoreCase)
             )
            {
                // In silent mode these runtime packages are always recorded as absent, so their
                // sizes count in every disk space sum whatever is installed.
                this.AddAbsentPresentPackage(args.PackageId, false, cacheSize, installedSize, installType);
            }
            else
            {
                // Any other package in silent mode is recorded with its detected state.
                this.AddAbsentPresentPackage(args.PackageId, args.State == PackageState.Present, cacheSize, installedSize, installType);
            }
        }
 
        /// <summary>
        /// Go!.
        /// </summary>
        /// <param name="args">PlanComplete.</param>
        protected override void OnPlanComplete(PlanCompleteEventArgs args)
        {
            // Drops reboot-table rows planned "None" or never planned, so only runtime packages
            // that will execute take part in the reboot decision.
            this.RebootRemoveDone();
            // Starts Apply with no parent window handle.
            this.Engine.Apply(IntPtr.Zero);
        }
 
        /// <summary>
        /// Ignores 'files in use' error typically caused by the user having the Petrel roaming folder open in Windows Explorer.
        /// </summary>
        /// <param name="args">Gives access to the error codes.</param>
        protected override void OnExecuteFilesInUse(ExecuteFilesInUseEventArgs args)
        {
            // Ignore is the default, so in silent mode any event that the Explorer check below
            // does not catch still ends as Ignore.
            args.Result = Result.Ignore;
            // Files-in-use for the .NET runtime packages are always ignored, without logging and
            // without asking.
            if (args.PackageId.Equals("NetFx45", StringComparison.OrdinalIgnoreCase))
            {
                args.Result = Result.Ignore;
            }
            else if (args.PackageId.Equals("NetFx451", StringComparison.OrdinalIgnoreCase))
            {
                args.Result = Result.Ignore;
            }
            else if (args.PackageId.Equals("NetFx452", StringComparison.OrdinalIgnoreCase))
            {
                args.Result = Result.Ignore;
            }
            else
            {
                // The message starts with the package id, with underscores turned into spaces, for
                // example "Core_Tools" becomes "Core Tools", followed by each non-blank file name,
                // trimmed, on its own line.
                StringBuilder message = new StringBuilder();
                message.AppendFormat(CultureInfo.CurrentCulture, "{0}\r\n", new Object[] { args.PackageId.Replace("_", " ") });
                foreach (string file in args.Files)
                {
                    if (file.Trim().Length != 0)
                    {
                        this.Engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Error: File in use '{0}', '{1}'.", new [] { args.PackageId, file.Trim() }));
                        message.AppendFormat(CultureInfo.CurrentCulture, "{0}\r\n", new Object[] { file.Trim() });
                    }
                }
 
                // When the text names Windows Explorer and the budget is not used up, the event is
                // ignored and the budget drops by one; after 50 such events the user is asked
                // instead.
                if ((this.MaxFileInUseIgnore > 0) && this.DetectWindowsExplorer(message.ToString()))
                {
                    this.MaxFileInUseIgnore--;
                    this.Engine.Log(LogLevel.Standard, "Explorer: File in use. Trying to ignore.");
                    args.Result = Result.Ignore;
                }
                else if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
                {
                    // Shows the files-in-use page with the collected text, then waits up to 300000
                    // ms, five minutes, for the window to release the semaphore.
                    this._bundleWindow.ShowFilesInUsePage(this, new WixBundleInterface.ShowPageEventArgs());
                    this._bundleWindow.PageFileInUseSetErrorMessage(message.ToString());
                    if (!this.BundleSemaphore.WaitOne(300000) /* 5 min */)
                    {
                        // On timeout the result is Abort and the progress page is shown again.
                        args.Result = Result.Abort;
                        this._bundleWindow.ShowProgressPage(this, new WixBundleInterface.ShowPageEventArgs());
                        return; // do rollback
                    }
 
                    // The user's choice is read from the window's BundleResult after the semaphore
                    // is released.
                    args.Result = this._bundleWindow.BundleResult;
                    this._bundleWindow.ShowProgressPage(this, new WixBundleInterface.ShowPageEventArgs());
                }
            }
        }
 
        /// <summary>
        /// Actual just a subroutine in the code above.
        /// Detect if the open folder is associated with the case we try to catch.
        /// </summary>
        /// <param name="logLines">The log text.</param>
        /// <returns>True if it is we could ignore it.</returns>
        private bool DetectWindowsExplorer(string logLines)
        {
            // Upper-casing with the current culture makes the match case-insensitive, so "Windows
            // Explorer" in any casing counts.
            if (logLines.ToUpper(CultureInfo.CurrentCulture).Contains("WINDOWS EXPLORER"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
 
        /// <summary>
        /// Adds the restart task.
        /// </summary>
        public void AddRestartTask()
        {
            // Delegates to WinTaskScheduler, passing this bundle.
            WinTaskScheduler.AddRestartTask(this);
        }
 
        /// <summary>
        /// Removes the restart task.
        /// </summary>
        public void RemoveRestartTask()
        {
            // Delegates to WinTaskScheduler, passing this bundle; OnDetectBegin calls it before
            // showing pages.
            WinTaskScheduler.RemoveRestartTask(this);
        }
 
        /// <summary>
        /// Runs at startup, sets the bundle state and shows the first page.
        /// </summary>
        /// <param name="args">The detect begin event args.</param>
        protected override void OnDetectBegin(DetectBeginEventArgs args)
        {
            // The pending-reboot check runs before the state is set from the action, so only a
            // BeingUpgraded state already present at this point skips it.
            bool isPendingOsReboot = this.IsRebootRequired();
 
            // Each launch action maps to one state; actions not listed here, such as Help, leave
            // BundleState as it was.
            if (this.Command.Action == LaunchAction.Uninstall)
            {
                this.engine.Log(LogLevel.Standard, "The internal bundle state is set to 'Uninstall'.");
                this.BundleState = States.Uninstall;
            }

            if (this.Command.Action == LaunchAction.Install)
            {
                this.engine.Log(LogLevel.Standard, "The internal bundle state is set to 'install'.");
                this.BundleState = States.Install;
            }

            if (this.Command.Action == LaunchAction.Modify)
            {
                this.engine.Log(LogLevel.Standard, "The internal bundle state is set to 'Modify'.");
                this.BundleState = States.Modify;
            }

            if (this.Command.Action == LaunchAction.Repair)
            {
                this.engine.Log(LogLevel.Standard, "The internal bundle state is set to 'Repair'.");
                this.BundleState = States.Repair;
            }
             
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Polls every 10 ms on the engine callback thread until SetupOk is set, and detect
                // waits with it.
                while (!this.SetupOk)
                {
                    Thread.Sleep(10);
                }

                // Any restart task is removed before the first page appears.
                this.RemoveRestartTask();
                
                // A pending OS reboot shows the reboot-later page tagged "Reboot OnDetectBegin",
                // requests Restart, and sets return code 1641 instead of any install page.
                if (isPendingOsReboot)
                {
                    this.Engine.Log(LogLevel.Standard, "A pending Windows update reboot was detected.");
                    WixBundleInterface.ShowPageEventArgs loc = new WixBundleInterface.ShowPageEventArgs();
                    loc.Tag = "Reboot OnDetectBegin";
                    this._bundleWindow.ShowRebootLaterPage(this, loc);
                    args.Result = Result.Restart;
                    this._returnCode = 1641;
                }
                else
                {
                    // Help shows only the startup page, with no elevation check.
                    if (this.Command.Action == LaunchAction.Help)
                    {
                        this._bundleWindow.ShowStartupPage();                        
                    }                                      
                    else
                    {
                        // The elevation check decides between a halt page, a warning page that
                        // still lets the user continue, and the normal pages.
                        ElevationResult canInstall = Elevation.CanUserRunInstaller(this.engine);

                        switch (canInstall)
                        {
                            case ElevationResult.HaltInstaller:
                                this._bundleWindow.PageHaltInstaller("The installer cannot proceed. The Windows Installer system is not available for the logged in user.");
                                break;
                            case ElevationResult.WarningButContinue:
                                this._bundleWindow.PageWarningButContinue(args.Installed, "You do not have administrator rights to run the installer. It’s advisable that you run the installer with a user that is a member of the administrator group. If you proceed, depending on the policy settings you could be prompted to elevate as another user with administrator rights while installing. The process could also fail.");
                                break;
                            default:
                                // Any other elevation result shows the normal pages, which receive
                                // whether the bundle is already installed.
                                this._bundleWindow.ShowPages(args.Installed);
                            break;                        
                        }
                    } 
                }
            }
            else
            {
                // Silent mode with a pending reboot aborts detection with return code 1641;
                // otherwise nothing is done here.
                if (isPendingOsReboot)
                {
                    this.Engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Error: The system has a pending reboot. Cannot install the Petrel bundle.", new Object[] { }));
                    this._returnCode = 1641;
                    args.Result = Result.Abort;
                }
            }
        }
 
        /// <summary>
        /// Handles an error, either by asking the user or by retrying in silent mode.
        /// </summary>
        /// <param name="args">Needed e.g. to get the error code.</param>
        protected override void OnError(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs args)
        {
            // Every error is logged first, whatever the display mode.
            this.Engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Package: '{0}', ErrorCode: '{1}', Message: '{2}', Type: '{3}'", new Object[] { args.PackageId, args.ErrorCode, args.ErrorMessage, args.ErrorType.ToString() }));
            if (!String.IsNullOrEmpty(args.ErrorMessage))
            {
                // Example: code 1603 from package CoreApp with message "Fatal error." gives
                // "1603:CoreApp Fatal error.".
                this.LastErrorMessageReceived = string.Format(CultureInfo.CurrentCulture, "{0}:{1} {2}", new Object[] { args.ErrorCode.ToString(), args.PackageId, args.ErrorMessage.Trim() });
            }
 
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Only error codes that ErrorCodes maps to a message reach the retry page; any
                // other code aborts at once.
                string msErrorMessage = ErrorCodes.GetErrorMessage(args.ErrorCode);
                if (string.IsNullOrEmpty(msErrorMessage))
                {
                    args.Result = Result.Abort;
                }
                else
                {
                    // Shows the retry page and waits up to five minutes for the window to release
                    // the semaphore.
                    this._bundleWindow.ShowErrorRetryPage(msErrorMessage);
                    if (!this.BundleSemaphore.WaitOne(300000/* 5 min */))
                    {
                        // On timeout the progress page shows "Rolling Back..." with both buttons
                        // blanked, and the result is Abort.
                        this._bundleWindow.ShowProgressPage(this, new WixBundleInterface.ShowPageEventArgs());
                        this._bundleWindow.setHeaderLabel("Rolling Back...");
                        this._bundleWindow.setActionButtonText(string.Empty);
                        this._bundleWindow.setOptionButtonText(string.Empty);
                        this.Engine.Log(LogLevel.Error, "Error: Timeout, the user did not select retry or abort. Will do abort.");
                        args.Result = Result.Abort;
                    }
                    else
                    {
                        this._bundleWindow.ShowProgressPage(this, new WixBundleInterface.ShowPageEventArgs());
                        // The user's choice comes from BundleResult; an Abort also blanks the
                        // buttons and shows the rollback header.
                        args.Result = this._bundleWindow.BundleResult;
                        if (args.Result == Result.Abort)
                        {
                            this._bundleWindow.setActionButtonText(string.Empty);
                            this._bundleWindow.setOptionButtonText(string.Empty);
                            this._bundleWindow.setHeaderLabel("Rolling Back...");
                            return; // do rollback
                        }
                    }
                }
            }
            else
            {
                // Silent trace with MAXRETRY 3: the first error X resets the count to 3 and
                // decrements it to 2, so Retry; a second X leaves 1, Retry; a third X leaves 0, so
                // Abort with _returnCode set to X. A different code starts the count again.
                if (args.ErrorCode != this.oldErrorCode)
                {
                    this.oldErrorCode = args.ErrorCode;
                    this.retries = BundleMain.MAXRETRY;
                }
 
                this.retries--;
                if (this.retries < 1)
                {
                    this._returnCode = args.ErrorCode;
                    args.Result = Result.Abort;
                }
                else
                {
                    // Waits one minute before the Retry result is returned, so each silent retry
                    // delays the engine by 60 seconds.
                    Thread.Sleep(60000);
                    args.Result = Result.Retry;
                }
            }
        }
 
        /// <summary>
        /// Progress.
        /// </summary>
        /// <param name="args">Event args.</param>
        protected override void OnCacheAcquireProgress(CacheAcquireProgressEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Stores the cache percentage and recomputes the average with the last execute
                // percentage.
                this._cacheProgress = args.OverallPercentage;
                this._overallprogress = (this._cacheProgress + this._executeProgress) / 2;
                this._bundleWindow.SetProgressBar(this._overallprogress);
                // Once the window has set Canceled, every progress callback answers Cancel.
                args.Result = this._bundleWindow.Canceled ? Result.Cancel : args.Result;
            }
 
            base.OnCacheAcquireProgress(args);
        }
 
        /// <summary>
        /// Sets the progress completed..
        /// </summary>
        /// <param name="args">Event args.</param>
        protected override void OnCacheComplete(CacheCompleteEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Forces the cache half to 100, so with execute still at 0 the bar shows 50.
                this._cacheProgress = 100;
                this._overallprogress = (this._cacheProgress + this._executeProgress) / 2;
                this._bundleWindow.SetProgressBar(this._overallprogress);
            }
 
            base.OnCacheComplete(args);
        }
 
        /// <summary>
        /// Progress.
        /// </summary>
        /// <param name="args">Event args.</param>
        protected override void OnProgress(ProgressEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Only passes on the window's Canceled flag as a Cancel result; the bar is not
                // updated here.
                args.Result = this._bundleWindow.Canceled ? Result.Cancel : args.Result;
            }
        }
 
        /// <summary>
        /// Builds the full file path from a message holding 'File: ' and 'Directory: ' parts.
        /// </summary>
        /// <param name="message">The one and only string.</param>
        /// <returns>The directory and file string.</returns>
        private static string GetDisplayString(string message)
        {
            string file = string.Empty;
            string directory = string.Empty;
            // Splits on commas and keeps the last "File: " and "Directory: " parts; for example
            // "File: a.dll, Directory: C:\App" gives "C:\App\a.dll".
            foreach (string str in message.Split(','))
            {
                string argument = str.Trim();
                if (argument.StartsWith("File: ", StringComparison.OrdinalIgnoreCase))
                {
                    file = argument.Substring("File: ".Length);
                }
                else if (argument.StartsWith("Directory: ", StringComparison.OrdinalIgnoreCase))
                {
                    directory = argument.Substring("Directory: ".Length);
                    // A trailing backslash is added when missing so the file name joins the
                    // directory; a message with no directory part yields only the file name.
                    if (!directory.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                    {
                        directory = directory + "\\";
                    }
                }
            }
 
            return string.Format(CultureInfo.CurrentCulture, "{0}{1}", new [] { directory, file });
        }
 
        /// <summary>
        /// Runs at the end, when apply has completed.
        /// </summary>
        /// <param name="args">Gives us access to the return code.</param>
        protected override void OnApplyComplete(ApplyCompleteEventArgs args)
        {
            this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Apply complete : Status: '{0}' Restart: '{1}'", new Object[] { args.Status, args.Restart.ToString() }));
 
            // An earlier non-zero code, such as an abort code from OnError, is kept over the apply
            // status.
            if (this._returnCode == 0)
            {
                this._returnCode = args.Status;
            }
 
            // A pending OS reboot found after apply overrides the return code with 1641 in every
            // display mode.
            bool isPendingOsReboot = this.IsRebootRequired();
            if (isPendingOsReboot)
            {
                this.Engine.Log(LogLevel.Standard, "A pending system reboot is detected.");
                this._returnCode = 1641;
            }
 
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Page priority: a reboot decided during execution, then a pending OS reboot, then
                // the done page.
                if (this.DoAReboot == RebootPage.Reboot)
                {
                    this._bundleWindow.ShowRebootPage(this, new WixBundleInterface.ShowPageEventArgs());
                }
                else if (isPendingOsReboot)
                {
                    WixBundleInterface.ShowPageEventArgs loc = new WixBundleInterface.ShowPageEventArgs();
                    loc.Tag = null;
                    this._bundleWindow.ShowRebootLaterPage(this, loc);
                }
                else
                {
                    // The done page reports success only when _returnCode is 0, and it receives
                    // the log list and the last error text.
                    this._bundleWindow.ShowDonePage(this._returnCode == 0, _logFileList, this.LastErrorMessageReceived);
                }
            }
 
            this.Engine.Log(LogLevel.Standard, "OnApplyComplete: Sets the 'QuitEngine'.");
            // Set in every display mode; in silent mode this is what ends the wait loop in Run.
            this.QuitEngine = true;
        }
 
        /// <summary>
        /// Sets the text of the progress message.
        /// </summary>
        /// <param name="args">Event args.</param>
        protected override void OnExecuteMsiMessage(ExecuteMsiMessageEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Per-file ActionData messages starting "File: " are skipped so the progress text
                // does not change for every file.
                if ((args.MessageType == InstallMessage.ActionData) && args.Message.StartsWith("File: ", StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
 
                // Only ActionStart and ActionData messages with text are shown, as "Running
                // 'display name' message".
                if ((args.MessageType == InstallMessage.ActionData) || (args.MessageType == InstallMessage.ActionStart))
                {
                    if (args.Message.Length > 0)
                    {
                        this.ShowProgressMessage(string.Format(CultureInfo.CurrentCulture, "Running '{0}' {1}", new [] { this.applicationMetadata.GetDisplayName(args.PackageId), args.Message }));
                    }
                }
            }
        }
 
        /// <summary>
        /// Shows a progress message when the package execution starts.
        /// </summary>
        /// <param name="args">Event args.</param>
        protected override void OnExecutePackageBegin(ExecutePackageBeginEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Goes straight to the window, so the "Completed" filter in ShowProgressMessage
                // does not apply here.
                this._bundleWindow.ShowProgressMessage(string.Format(CultureInfo.CurrentCulture, "Running '{0}'", new [] { this.applicationMetadata.GetDisplayName(args.PackageId) }));
            }
        }
 
        /// <summary>
        /// Shows progress information.
        /// </summary>
        /// <param name="txt">The text string.</param>
        private void ShowProgressMessage(string txt)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Texts starting with "Completed" in any case are dropped; every other text,
                // including an empty string, reaches the window.
                if (!txt.StartsWith("Completed", StringComparison.CurrentCultureIgnoreCase))
                {
                    this._bundleWindow.ShowProgressMessage(txt);
                }
            }
        }
 
        /// <summary>Logs the install process.</summary>
        /// <param name="args">Event args.</param>
        protected override void OnExecutePackageComplete(ExecutePackageCompleteEventArgs args)
        {
            // Logs every finished package with its restart request and status.
            this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Installed package: {0}, Pending reboot: {1}, Status: {2}", new [] { args.PackageId, args.Restart.ToString(), args.Status.ToString(CultureInfo.CurrentCulture) }));
 
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                this.ShowProgressMessage(string.Format(CultureInfo.CurrentCulture, "Completed {0}", new [] { this.applicationMetadata.GetDisplayName(args.PackageId) }));
            }
 
            // A package that needs no restart is marked "None" and pruned at once, so it cannot
            // hold back RebootCheck.
            if (args.Restart == ApplyRestart.None)
            {
                this.RebootTableMarkState(args.PackageId, "None");
                this.RebootRemoveDone();
            }
 
            // A package asking for a restart is marked "Reboot"; names outside the runtime list
            // are ignored by RebootTableMarkState.
            if (args.Restart != ApplyRestart.None)
            {
                this.RebootTableMarkState(args.PackageId, "Reboot");
            }
 
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // RebootCheck and the repair rule act only in Full or Passive mode; silent runs
                // never set DoAReboot here.
                if (this.RebootCheck())
                {
                    args.Result = Result.Restart;
                    this.DoAReboot = RebootPage.Reboot;
                }

                // During a repair, a package that requires a restart triggers one even when it is
                // not a tracked runtime package.
                if ((this.BundleState == States.Repair) && (args.Restart == ApplyRestart.RestartRequired))
                {
                    args.Result = Result.Restart;
                    this.DoAReboot = RebootPage.Reboot;
                }
            }
 
            base.OnExecutePackageComplete(args);
        }
 
        /// <summary>
        /// Shutdown.
        /// </summary>
        /// <param name="args">EventArgs.</param>
        protected override void OnShutdown(ShutdownEventArgs args)
        {
            // Any reboot decision recorded during the run makes the engine restart on shutdown.
            if (this.DoAReboot != RebootPage.Nothing)
            {
                args.Result = Result.Restart;
            }
 
            base.OnShutdown(args);
        }

        /// <summary>
        /// OnApplyBegin event.
        /// </summary>
        /// <param name="args">Event args.</param>
        protected override void OnApplyBegin(ApplyBeginEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Shows "Starting..." before the first cache or execute message arrives.
                this.ShowProgressMessage("Starting...");
            }
 
            base.OnApplyBegin(args);
        }

        /// <summary>Clears the progress message.</summary>
        /// <param name="args">Event args.</param>
        protected override void OnExecuteComplete(ExecuteCompleteEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Passing an empty string clears the progress text at the end of execution.
                this.ShowProgressMessage(string.Empty);
            }
 
            base.OnExecuteComplete(args);
        }
 
        /// <summary>
        /// Progress.
        /// </summary>
        /// <param name="args">EventArgs.</param>
        protected override void OnExecuteProgress(ExecuteProgressEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Stores the execute percentage and recomputes the average with the last cache
                // percentage.
                this._executeProgress = args.OverallPercentage;
                this._overallprogress = (this._cacheProgress + this._executeProgress) / 2;
                this._bundleWindow.SetProgressBar(this._overallprogress);
                args.Result = this._bundleWindow.Canceled ? Result.Cancel : args.Result;
            }
 
            base.OnExecuteProgress(args);
        }
 
        /// <summary>
        /// Displays user informaiton.
        /// </summary>
        /// <param name="args">CachePackageBeginEventArgs.</param>
        protected override void OnCachePackageBegin(CachePackageBeginEventArgs args)
        {
            if ((this.Command.Display == Display.Full) || (this.Command.Display == Display.Passive))
            {
                // Shows the package's display name from the metadata while it is being cached.
                this.ShowProgressMessage(string.Format(CultureInfo.CurrentCulture, "Caching '{0}'", new [] { this.applicationMetadata.GetDisplayName(args.PackageId) }));
            }
 
            base.OnCachePackageBegin(args);
        }
 
        /// <summary>
        /// Plans the SDI driver and help packages.
        /// </summary>
        /// <param name="args">PlanPackageBeginEventArgs.</param>
        protected override void OnPlanPackageBegin(PlanPackageBeginEventArgs args)
        {
            // Both planners check the package id themselves and leave every other package
            // untouched.
            this.PlanSdiDriver(args);
            this.PlanHelp(args);
            base.OnPlanPackageBegin(args);
        }
 
        /// <summary>
        /// Either install or uninstall the SDIs correctly..
        /// </summary>
        /// <param name="args">PlanPackageBeginEventArgs.</param>
        private void PlanSdiDriver(PlanPackageBeginEventArgs args)
        {
            // Detects SDI Driver Package Parent ID. 
            if (!args.PackageId.StartsWith("SdiDriver", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // Every SdiDriver package is removed on uninstall, whichever platform it targets.
            if (this.BundleState == States.Uninstall)
            {
                args.State = RequestState.Absent;
                return;
            }
 
            // Absent is the default, so a combination not handled below, such as a 64-bit
            // installer on a 32-bit OS, installs no SdiDriver package.
            args.State = RequestState.Absent;          
            // A 32-bit installer on a 32-bit OS installs SdiDriver32; on a 64-bit OS, with either
            // installer, SdiDriver64 is installed instead.
            if (WixBundleMain.Devices.OperatingSystem.Is32BitInstallerOn32BitOS(this.Engine.StringVariables["InstallerPlatform"]))
            {
                if (args.PackageId.Equals("SdiDriver32", StringComparison.OrdinalIgnoreCase))
                {
                    args.State = RequestState.Present;
                }
            }
            else if (WixBundleMain.Devices.OperatingSystem.Is32BitInstallerOn64BitOS(this.Engine.StringVariables["InstallerPlatform"]))
            {
                if (args.PackageId.Equals("SdiDriver64", StringComparison.OrdinalIgnoreCase))
                {
                    args.State = RequestState.Present;
                }
            }
            else if (WixBundleMain.Devices.OperatingSystem.Is64BitInstallerOn64BitOS(this.Engine.StringVariables["InstallerPlatform"]))
            {
                if (args.PackageId.Equals("SdiDriver64", StringComparison.OrdinalIgnoreCase))
                {
                    args.State = RequestState.Present;
                }
            }
        }

        /// <summary>
        /// Detect package begin.
        /// </summary>
        /// <param name="args">DetectPackageBeginEventArgs.</param>
        protected override void OnDetectPackageBegin(DetectPackageBeginEventArgs args)
        {
            // Passes the event straight to the base class.
            base.OnDetectPackageBegin(args);
        }
 
        /// <summary>
        /// Plans the help package based on the 'InstallDocs' variable.
        /// </summary>
        /// <param name="args">PlanPackageBeginEventArgs.</param>
        private void PlanHelp(PlanPackageBeginEventArgs args)
        {
            // Matches packages whose id ends with "Help.msi" in any case.
            if (args.PackageId.EndsWith("Help.msi", StringComparison.OrdinalIgnoreCase))
            {
                if (this.BundleState == States.Uninstall)
                {
                    args.State = RequestState.Absent;
                    return;
                }

                // Only these four states plan the help package from InstallDocs; None, Failed and
                // BeingUpgraded leave the engine's default request.
                if (this.BundleState == States.Modify || this.BundleState == States.Install || this.BundleState == States.Repair || this.BundleState == States.Upgrade)
                {
                    if (this.Engine.NumericVariables["InstallDocs"] == 1)
                    {
                        // InstallDocs 1 requests the package; in Modify or Repair it is requested
                        // as Repair instead of Present.
                        args.State = RequestState.Present;
                        if (this.BundleState == States.Modify || this.BundleState == States.Repair)
                        {
                            args.State = RequestState.Repair;
                        }

                        return;
                    }
                    else if (this.Engine.NumericVariables["InstallDocs"] == 0)
                    {
                        args.State = RequestState.Absent;
                        return;
                    }
                }
            }
        }
 
        /// <summary>Collects the package log files and marks the planned state in the reboot table.</summary>
        /// <param name="args">Event args.</param>
        protected override void OnPlanPackageComplete(PlanPackageCompleteEventArgs args)
        {
            // Burn stores the per-package log path in WixBundleLog_<id>, for example
            // WixBundleLog_NetFx45, and adds it only when it exists.
            string logName = string.Format(CultureInfo.CurrentCulture, "WixBundleLog_{0}", new [] { args.PackageId });
            if (this.Engine.StringVariables.Contains(logName))
            {
                this.addLogFileToList(this.Engine.StringVariables[logName]);
            }
 
            string rollbackLogName =
                string.Format(CultureInfo.CurrentCulture, "WixBundleRollbackLog_{0}", new [] { args.PackageId });
            if (this.Engine.StringVariables.Contains(rollbackLogName))
            {
                // The rollback log goes into the same list, so the failed and done pages see both
                // logs.
                this.addLogFileToList(this.Engine.StringVariables[rollbackLogName]);
            }
 
            // Stores the planned action name, such as "None" or "Install", for runtime packages;
            // OnPlanComplete then prunes the rows marked "None".
            this.RebootTableMarkState(args.PackageId, args.Execute.ToString());
            base.OnPlanPackageComplete(args);
        }
 
         /// <summary>
         /// Not used any more.
         /// </summary>
         /// <param name="args">DetectCompleteEventArgs</param>
         protected override void OnDetectComplete(DetectCompleteEventArgs args)
         {
             // Passes the event straight to the base class.
             base.OnDetectComplete(args);
         }
 
         /// <summary>
         /// OnPlanBegin.
         /// </summary>
         /// <param name="args">PlanBeginEventArgs.</param>
         protected override void OnPlanBegin(PlanBeginEventArgs args)
         {
             // Passes the event straight to the base class.
             base.OnPlanBegin(args);
         }
      
        /// <summary>
        /// Build member dataset absentPackagesTable.<br/>
        /// The dataset is used to calculate the required disk space.
        /// PackageId     = The Package Id (GUID if MSI package)
        /// Present       = True if the Package is installed
        /// CacheSize     = The size of the Package
        /// InstalledSize = The size of the installed Package (if different from the cached package)
        /// InstallType   = "InstallFolder" or "System"
        /// </summary>
        private void CreateAbsentPackagesStructure()
        {
            // A fresh table on each call replaces any earlier one.
            this.absentPackagesTable = new DataTable();
            this.absentPackagesTable.Locale = CultureInfo.CurrentCulture;
            this.absentPackagesTable.Columns.Add(new DataColumn("PackageId", typeof(System.String)));
            this.absentPackagesTable.Columns.Add(new DataColumn("Present", typeof(System.Boolean)));
            this.absentPackagesTable.Columns.Add(new DataColumn("CacheSize", typeof(System.Int64)));
            this.absentPackagesTable.Columns.Add(new DataColumn("InstalledSize", typeof(System.Int64)));
            this.absentPackagesTable.Columns.Add(new DataColumn("InstallType", typeof(System.String)));
        }
 
        /// <summary> Returns a copy of the packages absent table.</summary>
        /// <returns>The copy.</returns>
        public DataTable GetAbsentPackagesTable()
        {
            // Returns a copy of structure and rows, so a caller's changes never reach the table
            // used for the disk space sums.
            return absentPackagesTable.Copy();
        }
 
        /// <summary>
        /// <description>Adds a package to the member absentPackagesTable.</description>
        /// </summary>
        /// <param name="packageId">PackageId.</param>
        /// <param name="present">Is the package already present.</param>
        /// <param name="cacheSize">Size of the compressed package.</param>
        /// <param name="installedSize">Size of the uncompressed package.</param>
        /// <param name="installType">Custum install type "InstallFolder", or "System".</param>
        private void AddAbsentPresentPackage(string packageId, bool present, int cacheSize, int installedSize, string installType)
        {
            // A package id that is already present is skipped, so the first recorded state and
            // sizes are kept.
            if (this.absentPackagesTable.Select(string.Format(CultureInfo.InvariantCulture, "PackageId='{0}'", new [] { packageId })).Length > 0)
            {
                return;
            }
 
            // The int sizes are stored in the Int64 columns, which GetPackageAbsentSpace later
            // reads as long.
            DataRow apt0 = this.absentPackagesTable.NewRow();
            apt0["PackageId"] = packageId;
            apt0["Present"] = present;
            apt0["CacheSize"] = cacheSize;
            apt0["InstalledSize"] = installedSize;
            apt0["InstallType"] = installType;
            this.absentPackagesTable.Rows.Add(apt0);
        }
        
        /// <summary>
        /// <description>
        /// Updates a package in the member absentPackagesTable.
        /// </description>
        /// </summary>
        /// <param name="packageId">PackageId.</param>
        /// <param name="present">Is the package already present.</param>
        /// <param name="cachedSize">Size of the compressed package.</param>
        /// <param name="installedSize">Size of the uncompressed package.</param>
        public void UpdateAbsentPresentPackage(string packageId, bool present, long cachedSize, long installedSize)
        {
            // Updates every row matching the id; an unknown id changes nothing.
            foreach (DataRow apt0 in this.absentPackagesTable.Select(string.Format(CultureInfo.InvariantCulture, "PackageId='{0}'", new [] { packageId })))
            {
                apt0["Present"] = present;
                apt0["CacheSize"] = cachedSize;
                apt0["InstalledSize"] = installedSize;
                // AcceptChanges commits the edits so the rows no longer count as modified.
                apt0.AcceptChanges();
            }
 
            this.absentPackagesTable.AcceptChanges();
        }
 
        /// <summary>Check the disk space on the application cache drive</summary>
        /// <param name="drives">The drives with their free space.</param>
        public void SubtractDiskSpaceAppCache(Dictionary<string, long> drives)
        {
            this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "======= Get required disk space app cache =======", new Object[] { }));

            // DriveInfo takes the drive of the common application data folder, where the package
            // cache is charged.
            DriveInfo cacheDrive = new DriveInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            // Charges the cache size of every absent package, whatever its install type.
            long cacheSize = this.GetPackageAbsentSpace("CacheSize", string.Empty);
            // Keys are upper-case drive names such as "C:\"; a drive not collected by GetDrives is
            // logged and left out of the check.
            if (!drives.ContainsKey(cacheDrive.Name.ToUpper(CultureInfo.InvariantCulture)))
            {
                this.Engine.Log(LogLevel.Debug, "Disk space app cache not found : " + cacheDrive.Name);
                return;
            }
 
            drives[cacheDrive.Name.ToUpper(CultureInfo.InvariantCulture)] -= cacheSize;
            this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Size : {0}", new Object[] { cacheSize }));
        }
 
        /// <summary>Check the disk space requirements in the Installed Folder.</summary>
        /// <param name="drives">The drives with their free space.</param>
        public void SubtractDiskSpaceInstalledFolder(Dictionary<string, long> drives)
        {
            this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "======= Get required disk space installed folder =======", new Object[] { }));
            if (!Engine.StringVariables.Contains("InstallFolder"))
            {
                return;
            }
 
            // FormatString expands any Burn variable references in InstallFolder before the drive
            // is taken from it.
            DriveInfo installDrive = new DriveInfo(this.Engine.FormatString(Engine.StringVariables["InstallFolder"]));
            // Only absent packages typed "InstallFolder" are charged to the install drive.
            long cacheSize = this.GetPackageAbsentSpace("InstalledSize", "InstallFolder");
            if (!drives.ContainsKey(installDrive.Name.ToUpper(CultureInfo.InvariantCulture)))
            {
                this.Engine.Log(LogLevel.Debug, "Disk space for the installed Folder was not found : " + installDrive.Name);
                return;
            }
 
            drives[installDrive.Name.ToUpper(CultureInfo.InvariantCulture)] -= cacheSize;
            this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Size : {0}", new Object[] { cacheSize }));
        }
 
        /// <summary>Check the disk space requirements on the systemdrive</summary>
        /// <param name="drives">The drives with their free space.</param>
        public void SubtractDiskSpaceSystem(Dictionary<string, long> drives)
        {
            this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "======= Get required disk space system =======", new Object[] { }));
            // The system drive is the root of the Windows system directory.
            DriveInfo systemDrive = new DriveInfo(Directory.GetDirectoryRoot(Environment.SystemDirectory));
            // Only absent packages typed "System", the runtimes, are charged here.
            long cacheSize = this.GetPackageAbsentSpace("InstalledSize", "System");
            if (!drives.ContainsKey(systemDrive.Name.ToUpper(CultureInfo.InvariantCulture)))
            {
                this.Engine.Log(LogLevel.Debug, "Disk space for system was not found : " + systemDrive.Name);
                return;
            }
 
            drives[systemDrive.Name.ToUpper(CultureInfo.InvariantCulture)] -= cacheSize;
            this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Size : {0}", new Object[] { cacheSize }));
        }
 
         /// <summary>
         /// Checks the selected install drive for available space.
         /// </summary>
         /// <param name="requestedInstallDirectory">The selected install drive.</param>
         /// <returns>A string containing the error message, or empty string if sufficient disk space available.</returns>
         [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Strings passed to the Engine should not be disposed.")]
         public string CheckForAvailableSpace(string requestedInstallDirectory)
         {
             // The path is checked for illegal characters before any parsing.
             if (WixBundleMain.Devices.HardDrives.HasIllegalCharacters(requestedInstallDirectory))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Error: '{0}' illegal characters in path.", new object[] { requestedInstallDirectory }));
                 return "Illegal characters in path";
             }
 
             try
             {
                 // Any exception while the path is normalized or tested becomes the returned
                 // message, which is not empty.
                 requestedInstallDirectory = WixBundleMain.Devices.HardDrives.FixPathCLRChallenges(requestedInstallDirectory);

                 // A relative path such as "Apps\Tool" is rejected.
                 if (!Path.IsPathRooted(requestedInstallDirectory))
                 {
                     this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Error: '{0}' is not a valid drive.", new object[] { requestedInstallDirectory }));
                     return "Not a valid drive path";
                 }
             }
             catch (Exception ex)
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Drive check exception : {0}", ex.Message));
                 return ex.Message;
             }
 
             // The root of a drive is not accepted as install directory.
             try
             {
                 DirectoryInfo root = new DirectoryInfo(requestedInstallDirectory);
                 string IsRoot = "NO";
                 // A drive root has no parent, so "D:\" is rejected while "D:\Apps" passes.
                 if (root.Parent == null)
                 {
                     IsRoot = "YES";
                 }
 
                 if (IsRoot == "YES") // Don't want to install right at root of drive - this will cause a bunch of problems
                 {
                     throw new System.ArgumentException("Bad Path");
                 }
             }
             catch (System.ArgumentException)
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Error: '{0}' is not a valid drive.", new object[] { requestedInstallDirectory }));
                 return "Not a valid drive path";
             }

             // The drive itself must also pass the HardDrives availability check.
             if (!WixBundleMain.Devices.HardDrives.CheckForAvailableDrive(this.Engine, requestedInstallDirectory))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Error: '{0}' is not a valid drive.", new object[] { requestedInstallDirectory }));
                 return "Not a valid drive";
             }

             // Stores the path
             this.Engine.StringVariables["InstallFolder"] = requestedInstallDirectory;
            
             // The shortcut flag starts at 0 and becomes 1 only when both registry checks below
             // succeed.
             this.Engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 0;

            string DesktopShortcutRegistryKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Fennovik\\Fennovik Licensing\\2021.1";
            string KeyName = "ShortcutInstalled";
            // A missing licensing value keeps the flag at 0; a value of 0 also leaves it at 0.
            if (Microsoft.Win32.Registry.GetValue(DesktopShortcutRegistryKey, KeyName, null) == null)
            {
                this.Engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 0;
            }
            else
            {
                // The value is read as an int, with -1 as the default; any non-zero value moves on
                // to the product key check.
                int result = (int)Microsoft.Win32.Registry.GetValue(DesktopShortcutRegistryKey, KeyName, -1);
                if (result != 0)
                {                                        
                    // The product key path includes the bundle's ProductName variable; the flag is
                    // 1 only when that key has a ProductName value.
                    string ProductKeyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Fennovik\\" + this.Engine.StringVariables["ProductName"]+ "\\2021.1\\";
                    string ProductNameKeyName = "ProductName";
                    if (Microsoft.Win32.Registry.GetValue(ProductKeyPath, ProductNameKeyName, null) == null)
                    {
                        this.Engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 0;
                    }
                    else
                    {
                        this.Engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 1;
                    }
                }
            }

            // Maps upper-case drive names to free bytes; GetDrives fills it, and each Subtract
            // method lowers it.
            Dictionary<string, long> drives = new Dictionary<string, long>();
            if (!this.GetDrives(drives, requestedInstallDirectory))
            {
                this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Error: '{0}' is not a valid drive.", new object[] { requestedInstallDirectory }));
                // Returns a single space, which is not empty, so the result still does not read as
                // success.
                return " ";
            }
 
             this.Engine.Log(LogLevel.Standard, "Check for avaiable space - before");
             foreach (KeyValuePair<string, long> kvp in drives)
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Drive: {0}, Space before install: {1}", new object[] { kvp.Key, kvp.Value }));
             }
 
             // The three subtractions accumulate on the same key when the folders share a drive;
             // with everything on C:\, C:\ loses the cache size plus both installed sizes.
             this.SubtractDiskSpaceAppCache(drives);
             this.SubtractDiskSpaceInstalledFolder(drives);
             this.SubtractDiskSpaceSystem(drives);
             
             this.Engine.Log(LogLevel.Standard, "Check for avaiable space - after");
             StringBuilder outText = new StringBuilder();
             outText.AppendFormat(CultureInfo.CurrentCulture, "Extra space needed on drive ", new object[] { });
             bool needMoreSpace = false;
             foreach (KeyValuePair<string, long> kvp in drives)
             {
                 // A negative value means the drive lacks that many bytes.
                 if (kvp.Value < 0)
                 {
                     if (needMoreSpace)
                     {
                         outText.Append(",\n");
                     }
                     // Math.Abs is applied before integer division, so the shortfall is truncated;
                     // for example -104857600 bytes / 1048576 gives 100 MB, and 1.5 MB short is
                     // reported as 1 MB.
                     long sizeToRemove = Math.Abs(kvp.Value) / (1024 * 1024);
                     // Produces text like "Extra space needed on drive C:\ (free up 100 MB)", with
                     // further drives joined by a comma and a newline.
                     outText.AppendFormat(CultureInfo.CurrentCulture, kvp.Key + " (free up " + sizeToRemove + " MB)", new object[] { });
                     needMoreSpace = true;
                 }
 
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Drive: {0}, Space after install: {1} bytes", new object[] { kvp.Key, kvp.Value }));
             }
 
             if (needMoreSpace)
             {
                 return outText.ToString();
             }
             else
             {
                // An empty string means every collected drive has enough space.
                return string.Empty;

             }             
         }


        /// <summary>
        /// Sets whether the desktop shortcut is installed.
        /// </summary>
        /// <param name="createShortcut">True to install the shortcut.</param>
        /// <returns>An empty string.</returns>
        public string SetDesktopShortcut(bool createShortcut)
        {
            // Sets INSTALLDESKTOPSHORTCUT to 1 or 0 and always returns an empty string.
            if (createShortcut)
            {
                this.Engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 1;
            }
            else
            {
                this.Engine.NumericVariables["INSTALLDESKTOPSHORTCUT"] = 0;
            }

            return string.Empty;
        }


        /// <summary>
        /// Gets the drives where there will be created files, or will remove files.<br/>
        /// Suppresses CA2000 Strings passed to the Engine should not be diposed.
        /// </summary>
        /// <param name="drives">A dictionary of drives used. Key = Drive name (upper case). Value = Free space.</param>
        /// <param name="RequestedPath">Requested Path.</param>
        /// <returns>True if the drive exists and is IsReady. False if not found, which should abort the operation.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Strings passed to the Engine should not be disposed.")]
        private bool GetDrives(Dictionary<string, long> drives, string RequestedPath)
        {
            try
            {
                // Adds the drive of the common application data folder with its free space.
                DriveInfo systemDrive = new DriveInfo(System.IO.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)));
                if (!drives.ContainsKey(systemDrive.Name.ToUpper(CultureInfo.InvariantCulture)))
                {
                    drives.Add(systemDrive.Name.ToUpper(CultureInfo.InvariantCulture), systemDrive.AvailableFreeSpace);
                }
                
                // Adds the system drive; when it is the same drive as above, the key already
                // exists and it is not added again.
                DriveInfo winDir = new DriveInfo(System.IO.Path.GetPathRoot(System.IO.Directory.GetDirectoryRoot(Environment.SystemDirectory)));
                if (!drives.ContainsKey(winDir.Name.ToUpper(CultureInfo.InvariantCulture)))
                {
                    drives.Add(winDir.Name.ToUpper(CultureInfo.InvariantCulture), winDir.AvailableFreeSpace);
                }
                
                // A relative requested path returns false before its drive is touched.
                if (!Path.IsPathRooted(RequestedPath.Trim()))
                {
                    return false;
                }
                
                DriveInfo installDir = new DriveInfo(RequestedPath.Trim());
                // A drive that is not ready, for example an empty removable drive, returns false.
                if (!installDir.IsReady)
                {
                    return false;
                }

                // The install drive is added only when it differs from the drives already present.
                if (!drives.ContainsKey(installDir.Name.ToUpper(CultureInfo.InvariantCulture)))
                {
                    drives.Add(installDir.Name.ToUpper(CultureInfo.InvariantCulture), installDir.AvailableFreeSpace);
                }            
            }
            catch (Exception exc)
            {
                // Any exception while reading drive information is logged, and the method returns
                // false.
                this.Engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "Error: {0}", new object[] { exc.Message }));
                return false;
            }

            return true;
        }
 
         /// <summary>
         /// Gets the absent space required.
         /// </summary>
         /// <param name="attribute">The space given as a string.</param>
         /// <param name="installType">One of three install types to be accounted for..</param>
         /// <returns>The amount of space.</returns>
         private long GetPackageAbsentSpace(string attribute, string installType)
         {
             long space = 0;
             // Formatting false gives "Present='False'", which the DataTable filter compares with
             // the Boolean column.
             string filter = string.Format(CultureInfo.CurrentCulture, "Present='{0}'", new object[] { false });
 
             if (!string.IsNullOrEmpty(installType))
             {
                 // With an install type the filter also requires InstallType, for example
                 // "Present='False' AND InstallType='System'".
                 filter = string.Format(CultureInfo.CurrentCulture, "Present='{0}' AND InstallType='{1}'", new object[] { false, installType });
             }
 
             foreach (DataRow apt0 in this.absentPackagesTable.Select(filter))
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Adding package: {0}, size {1}", new object[] { apt0["PackageId"].ToString(), (long)apt0[attribute] }));
                 // Sums the chosen column over the matching rows; no match gives 0.
                 space += (long)apt0[attribute];
             }
 
             return space;
         }
 
         /// <summary>
         /// Subroutine of the Reboot check that conducts a table of all the packages likely to cause reboot..
         /// </summary>
         private void RebootCreateStructure()
         {
             // Tracks only the runtime packages listed below; the same ids are typed "System" in
             // OnDetectPackageComplete.
             this._rebootTable = new DataTable();
             this._rebootTable.Locale = CultureInfo.CurrentCulture;
             this._rebootTable.Columns.Add(new DataColumn("Name", typeof(System.String)));
             this._rebootTable.Columns.Add(new DataColumn("Execute", typeof(System.String)));
             this.RebootCreateRowTable("NetFx45");
             this.RebootCreateRowTable("NetFx451");
             this.RebootCreateRowTable("NetFx452");
             this.RebootCreateRowTable("Windows61_KB2533623_64");
             this.RebootCreateRowTable("vcredist_x64");
             this.RebootCreateRowTable("vcredist_x86");
             this.RebootCreateRowTable("vcredist__2008_ATL_x86");
             this.RebootCreateRowTable("vc2010redist_x86");
             this.RebootCreateRowTable("vc2010redist_x64");
             this.RebootCreateRowTable("vc2012redist_x86");
             this.RebootCreateRowTable("vc2012redist_x64");
             this.RebootCreateRowTable("vc2013redist_x86");
             this.RebootCreateRowTable("vc2013redist_x64");
         }
 
         /// <summary>
         /// Subroutine of the Reboot check that Removes all unavailable row in ithe table..
         /// </summary>
         private void RebootRemoveDone()
         {
             // After RemoveAt, i is decremented so the row that moved into slot i is checked next,
             // and the loop condition rereads Count.
             for (int i = 0; i != this._rebootTable.Rows.Count; i++)
             {
                 string s0 = this._rebootTable.Rows[i]["Execute"] as string;
                 // Removes rows marked "None" and rows still empty, meaning packages never
                 // planned.
                 if ((s0 != null) && (s0.Equals("None", StringComparison.OrdinalIgnoreCase) || (s0.Length == 0)))
                 {
                     this._rebootTable.Rows.RemoveAt(i);
                     i--;
                 }
             }
         }
 
         /// <summary>
         /// Subroutine of the Reboot check that create a default line in the table..
         /// </summary>
         /// <param name="name">The parameter.</param>
         private void RebootCreateRowTable(string name)
         {
             DataRow apt0 = this._rebootTable.NewRow();
             apt0["Name"] = name;
             // An empty Execute marks a package not yet planned, which RebootRemoveDone prunes.
             apt0["Execute"] = string.Empty;
             this._rebootTable.Rows.Add(apt0);
         }
 
         /// <summary>
         /// Subroutine of the Reboot check that marks the state of the roll back..
         /// </summary>
         /// <param name="name">The parameter.</param>
         /// <param name="execute">The parameter.</param>
         private void RebootTableMarkState(string name, string execute)
         {
             for (int i = 0; i < this._rebootTable.Rows.Count; i++)
             {
                 // Updates only the first row with a matching name in any case; names not in the
                 // table are ignored.
                 if (this._rebootTable.Rows[i]["Name"].ToString().Equals(name, StringComparison.OrdinalIgnoreCase))
                 {
                     this._rebootTable.Rows[i]["Execute"] = execute;
                     return;
                 }
             }
         }
 
         /// <summary>
         /// Conducts the decision of if a reboot is needed..
         /// </summary>
         /// <returns>True if it can reboot.</returns>
         private bool RebootCheck()
         {
             // An empty table never asks for a reboot.
             if (this._rebootTable.Rows.Count == 0)
             {
                 return false;
             }
 
             // True only when every remaining row is "Reboot". Example: NetFx45 and
             // vc2013redist_x64 planned "Install"; NetFx45 ends asking for a restart, leaving
             // Reboot and Install, so false. Then vc2013redist_x64 ends with none, is pruned, and
             // the lone Reboot row gives true.
             bool rebootOK = true;
             foreach (DataRow apt0 in this._rebootTable.Rows)
             {
                 string s0 = apt0["Execute"] as string;
                 if (s0 != null)
                 {
                     if (!s0.Equals("Reboot", StringComparison.OrdinalIgnoreCase))
                     {
                         rebootOK = false;
                     }
                 }
             }
 
             return rebootOK;
         }
 
         /// <summary>
         /// Calls out the fact the system has a pending reboot.
         /// </summary>
         /// <returns>True in case of the above.</returns>
         private bool IsRebootRequired()
         {
             bool result = false;
             // A bundle in the BeingUpgraded state skips the query and reports no pending reboot.
             if (this.BundleState == States.BeingUpgraded)
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "Being upgraded with /skiprebootcheck. The COM reboot check is skipped.", new object[] { }));
                 return result;
             }
 
             if (this.SkipRebootCheck)
             {
                 this.Engine.Log(LogLevel.Standard, string.Format(CultureInfo.CurrentCulture, "/skiprebootcheck detected. The COM reboot check is skipped.", new object[] { }));
                 return result;
             }

             try
             {
                 // Asks the Windows Update Agent COM SystemInformation object whether a reboot is
                 // pending.
                 WUApiLib.SystemInformation sysInfo = new WUApiLib.SystemInformationClass();
                 try
                 {
                     result = sysInfo.RebootRequired;
                 }
                 finally
                 {
                     // The COM object is released even when reading RebootRequired throws.
                     Marshal.ReleaseComObject(sysInfo);
                 }
             }
             catch (COMException ex)
             {
                 // A COM failure is logged, and the method reports no pending reboot.
                 this.Engine.Log(LogLevel.Error, string.Format(CultureInfo.CurrentCulture, "COM Error: {0}", new object[] { ex.Message }));
             }
 
             return result;
         }
     }
 }
