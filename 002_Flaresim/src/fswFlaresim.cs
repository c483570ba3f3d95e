/*
 * Holds the application's process-wide state in static fields and drives start-up, shutdown,
 * server hosting and case management. Main reads the -S, -P and -D switches. In server mode it
 * hosts a WCF service over HTTP, TCP or a named pipe, or a custom named-pipe server, and runs the
 * server form. Otherwise it shows a splash on a second thread, checks the license and runs a main
 * window for each file argument. CommonStartUp must succeed before anything else, because it
 * builds the shared managers and the pipe-separated method lists the getters hand out. All cases
 * live in one static list, which creation, opening, removal and Closing all change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ServiceModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Globalization;

using WebSupergoo.ABCpdf13;

using Flaresim.ErrorHandling;
using Flaresim.Engineering;
using Flaresim.FlaresimImage;
using Flaresim.FlaresimThermo;

namespace Flaresim
{
	/// <summary>Main entry class and general function library class</summary>
	public class fswFlaresim
	{
		/// <summary>
		/// Every open case. CreateNewCase and OpenCase append to it; RemoveCase, CloseDefaultNew
		/// and Closing take cases out. Order matters because CloseDefaultNew only looks at index 0.
		/// </summary>
		private static System.Collections.Generic.List<fswCase> _cases = new System.Collections.Generic.List<fswCase>();
		/// <summary>
		/// Filled once by InitialiseRadiationMethods. Its order sets the order of the menu text,
		/// and GetRadiationMethodInfo returns the first entry whose MenuName matches.
		/// </summary>
		private static System.Collections.Generic.List<RadiationInfo> _radMethods = new System.Collections.Generic.List<RadiationInfo>();
		/// <summary>
		/// Created in CommonStartUp; until then UserFolderPath falls back to the Personal folder.
		/// UpdateRecentFiles also stores the folder of the last opened case on it.
		/// </summary>
		private static recentFiles _recentFiles;


		// Case Study list
		private static System.Collections.Generic.List<string> _csObjects;
		/// <summary>
		/// Differs from _csObjects: it has Dispersion and lacks Fluid, Environment, Assist Fluid,
		/// Shield and Calculation Options.
		/// </summary>
		private static System.Collections.Generic.List<string> _csObjectActions;

		/// <summary>
		/// These shared managers and windows are null until CommonStartUp or the Show methods
		/// create them, so code reached earlier sees null.
		/// </summary>
		private static unitmanagermain _unitmgr;
		/// <summary>
		/// Single-instance windows. ShowRL and ShowTDUL create a form only while the field is null,
		/// so CloseRL and CloseTDUL must reset it, or the next Show call would call BringToFront on
		/// the old form instead of opening a new one.
		/// </summary>
		private static viewRadiationLimits _viewRL;
		private static viewTDULimits _viewTDUL;
		private static fswPreferences _prefs;
		private static Schedules _schedules;
		private static NoiseCurves _noiseCurves;
		private static DPCurves _dpCurves;

		/// <summary>
		/// Set by the Initialise methods during CommonStartUp. Each holds '|' separated menu
		/// entries, for example "API|Spectrum".
		/// </summary>
		private static string _radiationMethodText;
		private static string _fFactorMethodText;
		private static string _flameLengthMethodText;
		private static string _noiseMethodText;
		private static string _combNoiseMethodText;
		private static string _DPCurveMethodText;
		private static string _jetNoiseMethodText;
		private static string _thermoMethodText;
		private static string _drumThermoMethodText;
		/// <summary>
		/// Fixed option lists, one entry per '|' separated part, returned unchanged by their
		/// getters.
		/// </summary>
		private static string _tipTypeText = "Pipe|Sonic|WellTest|Combined HP/LP";
		private static string _sealTypeText = "None|Fluidic 1|Fluidic 2|Fluidic 3|Molecular 1|Molecular 2";
		/// <summary>
		/// Each entry carries ';' and a number after its name, for example "Wayne;3". This class
		/// never splits the string; it only hands it out.
		/// </summary>
		private static string _transmissivityMethodText = "UserSpecified;0|Calculated;1|CalcNoLimits;2|Wayne;3";
		private static string _peakFrequencyText = "62.5|125|250|500|1000|2000";

		/// <summary>
		/// An entry may carry several ';' parts, such as "Long Water Screen;1;2;Water Screen", or
		/// none at all. The string is returned exactly as written.
		/// </summary>
		private static string _screenMethodText = "User;0|DOM Water Screen|Long Water Screen;1;2;Water Screen|Solid;3|Locker Mesh Heat Shield";
		private static string _waterLayerThicknessText = "User;0|Long;1";

		/// <summary>
		/// Joined at compile time into one '|' list of five bases. The CO and HC lists repeat the
		/// first three of these.
		/// </summary>
		private static string _NOxBasisText = "Mass/Heat Release|" +
			"Mass/Mass Flare Fluid|" +
			"Mass/Moles Flare Fluid|" +
			"Sintef Method|" +
			"Shore Method";
		private static string _COBasisText = "Mass/Heat Release|" +
			"Mass/Mass Flare Fluid|" +
			"Mass/Moles Flare Fluid";
		private static string _HCBasisText = "Mass/Heat Release|" +
											"Mass/Mass Flare Fluid|" +
											"Mass/Moles Flare Fluid";

		private static string _combGasMethodText = "Emissions-V5.2|Emissions-preV5.2|Combustion Efficiency";
		/// <summary>
		/// Set in CommonStartUp to FSWHelp.chm in the startup folder; whether the file exists is
		/// not checked.
		/// </summary>
		private static string _helpFile;
		/// <summary>
		/// Becomes true only when InitialiseThermoMethods finds the file named by the preferences'
		/// CalbeBexFile.
		/// </summary>
		private static bool _vmgPresent = false;

		// Close cancel
		private static bool _closeCancel = false;

		// Printer settings
		private static FlaresimImage.printerSettings2 _savedPrintSettings;

		// FSW Copyright statement
		private static string _nrCopyright = "Sections of code Copyright (C) 1987-2007 Numerical Recipes Software used by permission";
		/// <summary>
		/// Only stored and returned through LastFocus; nothing in this class reads it.
		/// </summary>
		private static Control _lastFocus;
		/// <summary>
		/// Set by Main when any argument starts with -S. It switches Closing and CreateNewCase onto
		/// their server paths.
		/// </summary>
		private static bool _serverMode = false;
		/// <summary>
		/// Only stored and exposed through KillServer; nothing in this class acts on it.
		/// </summary>
		private static bool _killServer = false;

		// WCF Web/Tcp server
		private static ServiceHost _wcfServer = null;

		// Named Pipes server
		private static FlaresimNPServer _npServer = null;
		/// <summary>
		/// The whole switch text, such as "-S:TCP" or "-P:9000". StartServer splits each value on
		/// ':' and uses the second part.
		/// </summary>
		private static string _serverOption = null;
		private static string _serverPort = null;
		// FSW Version
		private static string _fswVersion;


		/// <summary>
		/// Flag behind LockPrintDocument and ReleasePrintDocument, set and cleared as a plain bool
		/// without any lock.
		/// </summary>
		private static bool _pdInUse = false;

		/// <summary>
		/// Set from outside through MainWindow. IsPTS and UpdateRecentFiles cast it to
		/// viewFlaresimMain, and Closing hides it before deleting cases.
		/// </summary>
		private static Form _mainWindow = null;

		// Is this a PTS environment
		private static bool _isPTS = false;

		/// <summary>Access to control that last had the focus</summary>
		public static Control LastFocus
		{
			get { return _lastFocus; }
			set { _lastFocus = value; }
		}

		/// <summary>Access to running Server mode</summary>
		public static bool ServerMode { get { return _serverMode; } }

		/// <summary>Access to shutdown Server mode</summary>
		public static bool KillServer { get { return _killServer; } set { _killServer = value; } }

		/// <summary>Access to unit manager</summary>
		public static unitmanagermain UnitMgr { get { return _unitmgr; } }

		/// <summary>Executing application path</summary>
		public static string ExePath { get { return System.Windows.Forms.Application.StartupPath; } }
		/// <summary>
		/// True when the startup path contains a bin folder between separators, as in
		/// C:\src\Flaresim\bin\Debug. AppFolderPath then uses the source tree instead of the common
		/// application data folder.
		/// </summary>
		public static bool InDevEnv { get { return ExePath.Contains(System.IO.Path.DirectorySeparatorChar + "bin" + System.IO.Path.DirectorySeparatorChar); } }
		public static bool InSymmetryInstallation
		{
			get
			{
				// Both tests must hold: the startup path ends with the folder name below (compared
				// ignoring case), and a sibling vsimcom folder exists.
				return ExePath.EndsWith("\\Velroren", StringComparison.InvariantCultureIgnoreCase) &&
					new System.IO.DirectoryInfo(ExePath + "\\..\\vsimcom").Exists;
			}
		}

		public static string AppFolderPath
		{
			get
			{
				// Climbs three levels above the assembly's folder. For example,
				// C:\src\Flaresim\bin\Debug becomes C:\src.
				if( InDevEnv )
					return System.IO.Path.GetFullPath( System.IO.Path.Combine(
						System.IO.Path.GetDirectoryName( System.Reflection.Assembly.GetExecutingAssembly().Location ),
						"..", "..", "..") );
				else
					return System.Environment.GetFolderPath( System.Environment.SpecialFolder.CommonApplicationData );
			}
		}

		public static string UserFolderPath
		{
			get
			{
				// Uses the folder the recent-files list remembers, which UpdateRecentFiles sets
				// from the last opened case.
				if( _recentFiles != null )
					return _recentFiles.UserFolder;
				else
					return System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal );
			}
		}

		/// <summary>Main window reference</summary>
		public static Form MainWindow { get { return _mainWindow; } set { _mainWindow = value; } }

		/// <summary>Get the version of the FSW</summary>
		public static string FSWVersion { get { return _fswVersion; } }

		/// <summary>Get the short version of the FSW</summary>
		public static string FSWVersionShort { get { return _fswVersion.Substring(0, 4); } }

		/// <summary>Access Preferences interface</summary>
		public static fswPreferences Preferences { get { return _prefs; } }

		/// <summary>Access schedules object</summary>
		public static Schedules Schedules { get { return _schedules; } }

		/// <summary>Access noise curves object</summary>
		public static NoiseCurves NoiseCurves { get { return _noiseCurves; } }

		/// <summary>Access DP curves object</summary>
		public static DPCurves DPCurves { get { return _dpCurves; } }

		/// <summary>Get the number of cases in the object</summary>
		public static int NumberOfCases
		{
			get { return _cases.Count(); }
		}

		/// <summary>Get the list of cases</summary>
		public static System.Collections.Generic.List<fswCase> Cases
		{
			get { return _cases; }
		}

		/// <summary>Get the text string of the list of radiation methods</summary>
		public static string RadiationMethodsText { get { return _radiationMethodText; } }

		/// <summary>Get the text string of the list of F-Factor methods</summary>
		public static string FFactorMethodsText { get { return _fFactorMethodText; } }

		/// <summary>Get the text string of the list of flame length methods</summary>
		public static string FlameLengthMethodsText { get { return _flameLengthMethodText; } }

		/// <summary>Get the text string of the list of noise prediction methods</summary>
		public static string NoiseMethodsText { get { return _noiseMethodText; } }

		/// <summary>Get the text string of the list of delta P curve methods</summary>
		public static string DPCurveMethodText { get { return _DPCurveMethodText; } }

		/// <summary>Get the text string of the list of combustion noise prediction methods</summary>
		public static string CombNoiseMethodText { get { return _combNoiseMethodText; } }

		/// <summary>Get the text string of the list of jet noise prediction methods</summary>
		public static string JetNoiseMethodText { get { return _jetNoiseMethodText; } }

		/// <summary>Get the text string of the list of tip types</summary>
		public static string TipTypeText { get { return _tipTypeText; } }

		/// <summary>Get the text string of the list of seal types</summary>
		public static string SealTypeText { get { return _sealTypeText; } }

		/// <summary>Get the text string of the peak frequency of the noise spectrum (Hz)</summary>
		public static string PeakFrequencyText { get { return _peakFrequencyText; } }

		/// <summary>Get the text string of the list of transmissivity methods</summary>
		public static string TransmissivityMethodText { get { return _transmissivityMethodText; } }

		/// <summary>Get the text string of the list of water screen methods</summary>
		public static string ScreenMethodText { get { return _screenMethodText; } }

		/// <summary>Get the text string of the list of water layer thickness methods</summary>
		public static string WaterLayerThicknessText { get { return _waterLayerThicknessText; } }

		public static string ThermoMethodText { get { return _thermoMethodText; } }
		public static string DrumThermoMethodText { get { return _drumThermoMethodText; } }

		public static string NOxBasisText { get { return _NOxBasisText; } }
		public static string COBasisText { get { return _COBasisText; } }
		public static string HCBasisText { get { return _HCBasisText; } }

		public static string CombGasMethodText { get { return _combGasMethodText; } }

		/// <summary>Get the list of case study objects</summary>
		public static System.Collections.Generic.List<string> CaseStudyObjects
		{
			get { return _csObjects; }
		}

		/// <summary>Get the list of acation that can appears on the case study object drop down list</summary>
		public static System.Collections.Generic.List<string> CaseStudyObjectActions
		{
			get { return _csObjectActions; }
		}

		/// <summary>Get the "Help" file name and path</summary>
		public static string HelpFile
		{
			get { return _helpFile; }
		}

		/// <summary>Close's cancel indicator</summary>
		public static bool CloseCancel
		{
			get { return _closeCancel; }
			set { _closeCancel = value; }
		}

		/// <summary>Get a new case key</summary>
		public static string NewCaseKey
		{
			get
			{
				string theKey;

				// Tries Case1, Case2 and so on, and returns the first key that no case holds. With
				// Case1 and Case3 in use it returns Case2. The key is not reserved, so two calls
				// made before a case is added return the same key.
				int i = 1;
				while( true )
				{
					theKey = "Case" + i.ToString();
					if( _cases.FindAll(delegate (fswCase c) { return c.Key == theKey; }).Count == 0 )
						break;
					++i;
				}

				return theKey;
			}
		}

		public static printerSettings2 SavedPrintSettings
		{
			get { return _savedPrintSettings; }
		}

		/// <summary>
		/// Test-and-set on _pdInUse. The first caller gets true and must later call
		/// ReleasePrintDocument; every caller in between gets false.
		/// </summary>
		public static bool LockPrintDocument()
		{
			if( _pdInUse == false )
			{
				_pdInUse = true;
				return true;
			}
			else
				return false;
		}

		public static void ReleasePrintDocument()
		{
			_pdInUse = false;
		}

		public static bool VMGPresent
		{
			get { return _vmgPresent; }
		}

		/// <summary>Indicates the application is running in AKA PTS mode</summary>
		/// <remarks>Disables the update feedback.</remarks>
		public static bool IsPTS
		{
			get
			{
				return _isPTS;
			}
			set
			{
				_isPTS = value;
				// Passes the flag on to the main window's update-check visibility. Before the
				// window exists, only the field changes.
				if( MainWindow != null )
					((viewFlaresimMain)MainWindow).SetUpdateCheckVisibility(value);
			}
		}

		/// <remarks>The main entry point for the application.</remarks>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			if( args.Length != 0 )
			{
				// Every argument is scanned. An argument starting with -S turns on server mode and
				// is kept whole, one starting with -P is kept as port text, and one starting with
				// -D turns on detailed logging. Other arguments are left for the file loop at the
				// end.
				foreach( string arg in args )
				{
					if( arg.StartsWith("-S") )
					{
						_serverMode = true;
						_serverOption = arg;
					}

					if( arg.StartsWith("-P") )
						_serverPort = arg;

					if( arg.StartsWith("-D") )
						fsexFlaresimException.DetailedLog = true;
				}
			}

			// Run as a server
			if( _serverMode )
			{
				// A failed start-up ends the process without a message, because CommonStartUp
				// swallows its exception and returns false.
				if( !CommonStartUp() )
					return;

				// From here on, errors in server mode go to the log instead of dialogs.
				fsexFlaresimException.LogFlag = true;
				fsexFlaresimException.DialogFlag = false;

				// StartServer blocks in the server form's message loop, so Main returns only after
				// that loop ends.
				StartServer();
				return;
			}

			// The splash runs as its own modal dialog on a second thread while CommonStartUp loads
			// on this one.
			Thread th = new Thread(ShowSplash);
			th.Start();

			if( !CommonStartUp() )
			{
				th.Abort();
				return;
			}

			// License stuff
			int ExpDays = 5;
			bool GoodLicense = false;

			// The first check passes only if the call succeeds and also writes lmWILL_EXPIRE back
			// into ExpDays; any other code makes it fail.
			GoodLicense = thermoVMGIface.CheckLicense(ref ExpDays, (int)LicenseFlags.lmFLAGS_RUNZERO, false);
			if( GoodLicense )
			{
				if( ExpDays != (int)ErrCode.lmWILL_EXPIRE )
				{
					GoodLicense = false;
				}
			}
			else
			{
				// Fallback check. ExpDays is reused as input, seeded with the negated lmCHK_EXP
				// code, and the runtime check must return lmNORMAL to pass.
				ExpDays = -(int)LicenseErr.lmCHK_EXP;
				GoodLicense = thermoVMGIface.CheckLicenseRuntime(ref ExpDays, -(int)ErrCode.DISDATE);
				if( GoodLicense )
				{
					if( ExpDays != (int)LicenseErr.lmNORMAL )
					{
						GoodLicense = false;
					}
					else
					{
						// The exception is thrown and caught at once, so start-up continues. Its
						// only effect is whatever the fsexFlaresimException constructor does with
						// the message.
						try
						{
							throw new fsexFlaresimException(string.Format("Read-only mode. A valid Flaresim license is required to run."));
						}
						catch { }
					}
				}
			}

			if( !GoodLicense )
			{
				// The failure message is raised the same way, and Main then returns before any
				// window opens.
				try
				{
					throw new fsexFlaresimException(string.Format("A valid Flaresim license is required to run."));
				}
				catch { }
				return;
			}


			// With no arguments, one empty main window runs. Otherwise every argument not starting
			// with '-' gets its own main window. These run one after another, since
			// Application.Run blocks until its window closes.
			if( args.Length == 0 )
			{
				Application.Run(new viewFlaresimMain());
			}
			else
			{
				foreach( string InFile in args )
				{
					if( InFile[0] != '-' )
						Application.Run(new viewFlaresimMain(InFile));
				}
			}
		}

		/// <summary>
		/// Loads the shared state in a fixed order and reports any failure as false instead of
		/// throwing. The unit manager reads its file before SetCalculationUnits. Preferences get
		/// SetDefaults before XmlRead, so the file is read over the defaults. The method lists come
		/// last because InitialiseThermoMethods reads _prefs.
		/// </summary>
		private static bool CommonStartUp()
		{
			try
			{
				// FSW Version
				_fswVersion = System.Windows.Forms.Application.ProductVersion;

				// Runs first, so any registry values it copies are in place before the objects
				// below are built.
				UpdateRegKeys();

				_recentFiles = new recentFiles();

				// Ensure the current thread's CurrentCulture string is created with the default locale
				globals.ForceCulture = System.Globalization.CultureInfo.CurrentCulture.Name;
				generics.InitCulture(globals.ForceCulture);

				_helpFile = System.Windows.Forms.Application.StartupPath + @"\FSWHelp.chm";

				// Load preferences
				_prefs = new fswPreferences();
				_prefs.GetDefaultFileLocations();

				// Create the unit manager and read file, setup calculation units
				_unitmgr = new unitmanagermain();
				_unitmgr.ReadUnitsFile();
				_unitmgr.SetCalculationUnits();

				// Create the schedule manager and read file
				_schedules = new Schedules();
				_schedules.ReadSchedulesFile();

				// Create the noise curves manager and read file
				_noiseCurves = new NoiseCurves();
				_noiseCurves.ReadNoiseCurvesFile();

				// Create the DP curves manager and read file
				_dpCurves = new DPCurves();
				_dpCurves.ReadDPCurvesFile();

				_prefs.SetDefaults();
				_prefs.XmlRead(_prefs.PreferencesFile);

				// Load Print settings
				_savedPrintSettings = new printerSettings2();
				_savedPrintSettings.InitPrintSettings();

				// License ABCpdf
				if( !XSettings.InstallRedistributionLicense(@"[ABCPDF_LICENSE_KEY]") )
					throw new fsexFlaresimException("Failed to install ABCpdf License");

				// These build the method lists; InitialiseThermoMethods reads
				// _prefs.CalbeBexFile, so preferences must already be loaded.
				InitialiseRadiationMethods();
				InitialiseFFactorMethods();
				InitialiseFlameLengthMethods();
				InitialiseNoiseMethods();
				InitialiseCombNoiseMethods();
				InitialiseJetNoiseMethods();
				InitialiseThermoMethods();
				InitialiseCaseStudyObjects();
				InitialiseDpCurveMethods();

				grids.CreateStandardStyles();

				return true;
			}
			catch( Exception )
			{
				// Any exception from the steps above, including a failed ABCpdf license install,
				// ends start-up with false, and the exception itself is dropped.
				return false;
			}
		}

		/// <summary>
		/// Returns true to keep the application open and false to let it close. A pending
		/// CloseCancel is used up once: the flag is cleared and this one close is refused.
		/// </summary>
		public static bool Closing()
		{
			if( CloseCancel )
			{
				CloseCancel = false;
				return true;
			}

			if( !_serverMode )
			{
				// Ask if the case needs saving
				foreach( fswCase fc in _cases )
				{
					// Only dirty cases prompt. Choosing Cancel, or cancelling the save dialog,
					// stops the whole close; cases already saved earlier in this loop stay saved.
					if( !fc.IsDirty )
						continue;

					DialogResult ThisResult = MessageBox.Show(string.Format("Save file?\n{0}", fc.FullName),
						"Save before closing", MessageBoxButtons.YesNoCancel);

					if( ThisResult == DialogResult.Cancel )
						return true;

					if( ThisResult == DialogResult.Yes )
					{
						SaveFileDialog OFD = new SaveFileDialog();
						OFD.InitialDirectory = UserFolderPath;
						OFD.RestoreDirectory = true;
						OFD.Filter = "Flaresim XML (*.fsw)|*.fsw|XML (*.xml)|*.xml";
						// A case loaded from a file starts the dialog at its name and skips the
						// overwrite prompt. A new case must pick a name and is warned before
						// overwriting a file.
						if( !fc.NewCase )
						{
							OFD.FileName = fc.Name;
							OFD.OverwritePrompt = false;
						}
						else
							OFD.OverwritePrompt = true;

						if( OFD.ShowDialog() == System.Windows.Forms.DialogResult.OK )
						{
							String FileToOpen = OFD.FileName;
							fc.SaveCase(FileToOpen);
						}
						else
							return true;
					}
				}

				// Close main screen to make it a bit quicker
				MainWindow.Hide();

				// Delete all cases
				for( int i = _cases.Count - 1; i >= 0; i-- )
				{
					// Cases are deleted from the end backwards, with errors ignored, so one
					// failing case does not stop the rest. Walking backwards keeps indexes valid
					// if Delete also takes the case out of _cases.
					try
					{
						_cases[i].Delete(false);
					}
					catch { }
				}
			}
			else
			{
				// Server mode skips the prompts and case deletion and only shuts the host down
				// before the common shutdown steps below.
				CloseServer();
			}

			// Save print settings
			_savedPrintSettings.SaveSettings();

			//Save RecentFile
			_recentFiles.SaveRecentFiles();

			// Terminate VMG
			thermoVMGIface.TerminateCalbeBex();

			// Close all
			return false;
		}

		private static void StartServer()
		{
			try
			{
				int Port = 8080;
				// The port is the text after the first ':' in the -P argument. Plain -P or -P:
				// keeps 8080, and non-numeric text throws from Convert.ToInt32 into the catch
				// below.
				if( _serverPort != null )
				{
					string[] Params = _serverPort.Split(':');
					if( Params.Count() > 1 )
					{
						if( Params[1] != "" )
							Port = Convert.ToInt32(Params[1], generics.FileFormat);
					}
				}

				string EndPoint = "PIPE";

				// Default is named pipes
				// change with server:host type
				string[] Params2 = _serverOption.Split(':');

				// The option after ':' is compared in upper case. Anything other than TCP, HTTP or
				// WCFPIPE throws, so the server never starts; -S:PIPE also throws, since PIPE is
				// only the default and not a listed option.
				if( Params2.Count() > 1 )
				{
					switch( Params2[1].ToUpper() )
					{
					case "TCP":
						EndPoint = "TCP";
						break;
					case "HTTP":
						EndPoint = "HTTP";
						break;
					case "WCFPIPE":
						EndPoint = "WCFPIPE";
						break;
					default:
						throw new Exception("Invalid End Point Option");
					}
				}

				Uri baseAddress = null;

				if( EndPoint == "HTTP" )
				{
					// HTTP: takes the existing metadata behavior or creates one, enables metadata
					// over HTTP GET, and adds a mex endpoint next to the WSHttpBinding service
					// endpoint at the base address.
					baseAddress = new Uri("http://localhost:" + Port.ToString() + "/FlaresimServer/");
					_wcfServer = new ServiceHost(typeof(FlaresimServer), baseAddress);

					System.ServiceModel.Description.ServiceMetadataBehavior smd = _wcfServer.Description.Behaviors.Find<System.ServiceModel.Description.ServiceMetadataBehavior>();
					if( smd == null )
					{
						smd = new System.ServiceModel.Description.ServiceMetadataBehavior();
					}
					smd.HttpGetEnabled = true;
					smd.MetadataExporter.PolicyVersion = System.ServiceModel.Description.PolicyVersion.Policy15;
					_wcfServer.Description.Behaviors.Add(smd);

					_wcfServer.AddServiceEndpoint("IMetadataExchange", System.ServiceModel.Description.MetadataExchangeBindings.CreateMexHttpBinding(), "mex");

					_wcfServer.AddServiceEndpoint(typeof(IFlaresimServer), new WSHttpBinding(), "");

				}
				else if( EndPoint == "TCP" )
				{
					// TCP follows the HTTP setup, but turns off HTTP GET metadata and serves mex
					// over TCP.
					baseAddress = new Uri("net.tcp://localhost:" + Port.ToString() + "/FlaresimServer/");
					_wcfServer = new ServiceHost(typeof(FlaresimServer), baseAddress);

					System.ServiceModel.Description.ServiceMetadataBehavior smd = _wcfServer.Description.Behaviors.Find<System.ServiceModel.Description.ServiceMetadataBehavior>();
					if( smd == null )
					{
						smd = new System.ServiceModel.Description.ServiceMetadataBehavior();
					}
					smd.HttpGetEnabled = false;
					smd.MetadataExporter.PolicyVersion = System.ServiceModel.Description.PolicyVersion.Policy15;
					_wcfServer.Description.Behaviors.Add(smd);

					_wcfServer.AddServiceEndpoint("IMetadataExchange", System.ServiceModel.Description.MetadataExchangeBindings.CreateMexTcpBinding(), "mex");

					_wcfServer.AddServiceEndpoint(typeof(IFlaresimServer), new NetTcpBinding(), "");
				}
				else if( EndPoint == "WCFPIPE" )
				{
					// WCF named pipe: no port, no metadata endpoint, and security mode None.
					baseAddress = new Uri("net.pipe://localhost/FlaresimServer/");
					_wcfServer = new ServiceHost(typeof(FlaresimServer), baseAddress);

					NetNamedPipeBinding npb = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);

					_wcfServer.AddServiceEndpoint(typeof(IFlaresimServer), npb, "");
				}
				else if( EndPoint == "PIPE" )
				{
					// The custom pipe server leaves _wcfServer null, so the Open step below is
					// skipped for it.
					_npServer = new FlaresimNPServer("FlaresimServer", 10, 2);
					// Constructing fsexFlaresimException is used purely as a log write; it is
					// never thrown.
					new fsexFlaresimException(String.Format("Flaresim NP server started at {0}", DateTime.Now.ToString()));
				}

				// Only the WCF variants set _wcfServer, and only they need Open before serving.
				if( _wcfServer != null )
				{
					_wcfServer.Open();
					new fsexFlaresimException(String.Format("Flaresim WCF server started at {0}", DateTime.Now.ToString()));
				}

				// Blocks until the server form closes, for example after StopServer calls
				// Application.Exit.
				viewFlaresimServer vfs = new viewFlaresimServer();
				Application.Run(vfs);
			}
			catch( System.Exception ex )
			{
				// The failure is logged through the exception constructor and any created host is
				// closed. The form never runs, so StartServer and then Main simply return.
				new fsexFlaresimException("Server Exception", ex);
				if( _wcfServer != null )
					_wcfServer.Close();
			}
		}

		/// <summary>
		/// Ends the message loop that StartServer is blocked in.
		/// </summary>
		public static void StopServer()
		{
			Application.Exit();
		}

		public static void CloseServer()
		{
			// A WCF host is checked first; the pipe server is disposed only when no WCF host
			// exists.
			if( _wcfServer != null )
			{
				_wcfServer.Close();
				new fsexFlaresimException(String.Format("Flaresim WCF server closed at {0}", DateTime.Now.ToString()));
			}
			else if( _npServer != null )
			{
				_npServer.Dispose();
				new fsexFlaresimException(String.Format("Flaresim Named Pipe server closed at {0}", DateTime.Now.ToString()));
			}
		}

		/// <summary>
		/// The new case joins _cases before ReadCase runs, so it stays in the list even if reading
		/// fails. Server mode reads Serverdefault.fsw from the app folder; otherwise default.fsw is
		/// read.
		/// </summary>
		public static fswCase CreateNewCase()
		{
			fswCase newCase = new fswCase();

			// Add to the list of cases
			_cases.Add(newCase);

			if( _serverMode )
				newCase.ReadCase(AppFolderPath + globals.FSWAppFolder + "Serverdefault.fsw");
			else
				newCase.ReadCase(AppFolderPath + globals.FSWAppFolder + "default.fsw");

			return newCase;
		}

		/// <summary>Open an existing case</summary>
		public static fswCase OpenCase(string CaseName)
		{
			// The case joins _cases and the recent-file list only after ReadCase succeeds. On
			// failure, null is returned and nothing is kept.
			fswCase newCase = new fswCase();
			if( !newCase.ReadCase(CaseName) )
				return null;

			// Add to the list of cases
			_cases.Add(newCase);

			// Update recent file list
			UpdateRecentFiles(CaseName);

			return newCase;
		}

		/// <summary>Remove a case</summary>
		public static void RemoveCase(fswCase TheCase)
		{
			_cases.Remove(TheCase);
		}

		/// <summary>Get a reference to a case</summary>
		public static fswCase GetCase(string TheKey)
		{
			// Returns the first case with that key, or null when no case matches.
			return _cases.Find(delegate (fswCase c) { return c.Key == TheKey; });
		}

		/// <summary>
		/// Removes the case at index 0 only when it is new and not dirty. Every other case, and any
		/// other state of the first case, is left as is.
		/// </summary>
		public static void CloseDefaultNew()
		{
			// Are the first case and a new case?
			if( _cases.Count > 0 )
			{
				fswCase fc = _cases.ElementAt(0);
				if( fc.NewCase && !fc.IsDirty )
				{
					_cases.Remove(fc);
					fc.Delete(false);
				}
			}
		}

		//////////////////
		// recentFiles //
		//////////////////

		public static void UpdateRecentFiles(string CaseName)
		{
			// Adds the path to the list, refreshes the main window's menu if the window exists,
			// then stores the path's folder as the user folder.
			_recentFiles.AddRecentFile(CaseName);
			if( _mainWindow != null )
				((viewFlaresimMain)_mainWindow).UpdateRecentFilesMenu();

			// Keeps everything up to and including the last backslash. For example,
			// C:\data\run1.fsw gives i = 7 and the folder C:\data\.
			int i = CaseName.LastIndexOf("\\");
			_recentFiles.UserFolder = CaseName.Substring(0, i + 1);
		}

		public static bool CloseCase(string casename)
		{
			return true;
		}

		public static recentFiles RecentFiles
		{
			get
			{
				return _recentFiles;
			}
		}

		/// <summary>
		/// Asks every open case to refresh all its views.
		/// </summary>
		public static void UpdateCases()
		{
			foreach( fswCase fc in _cases )
			{
				fc.UpdateAllViews(globals.fswUpdateViewEnum.uvAll);
			}
		}

		public static string SetCustomUnitSet(string unitSetInfo)
		{
			// Delegates to the preferences object, which CommonStartUp creates.
			return _prefs.SetCustomUnitSet(unitSetInfo);
		}

		/// <summary>
		/// Runs on every start but copies only when the current user has no key yet. Each value
		/// name under the older key is read and written under FSWRegKey, so the copy happens once.
		/// If the older key is missing too, nothing is written. OpenSubKey on CurrentUser takes a
		/// path relative to that hive, while Registry.SetValue takes the full key name.
		/// </summary>
		public static void UpdateRegKeys()
		{
			// Ensure user preferences exist
			string skSubKeyName = globals.FSWRegKey;
			// Remove the software qualifier
			skSubKeyName = skSubKeyName.Substring(18, skSubKeyName.Length - 18);

			// If no fs reg key exists, this is the first time we have opened velroren,
			// so check if we can copy old velroren6 preferences
			if( Microsoft.Win32.Registry.CurrentUser.OpenSubKey(skSubKeyName, false) == null )
			{
				Microsoft.Win32.RegistryKey skOldSubKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Velroren Limited\Velroren6", false);
				if( skOldSubKey == null )
					return;

				string[] arSettings = skOldSubKey.GetValueNames();
				foreach( string sSetColour in arSettings )
				{
					Object Propertyvalue = Microsoft.Win32.Registry.GetValue(globals.OldFSWRegKey, sSetColour, null);
					Microsoft.Win32.Registry.SetValue(globals.FSWRegKey, sSetColour, Propertyvalue);
				}
			}
		}

		/// <summary>
		/// Skipped in PTS mode. Otherwise an updateCheck built with the current version runs, with
		/// Force passed through.
		/// </summary>
		public static async void CheckForUpdates(bool Force)
		{
			if( IsPTS == false )
			{
				updateCheck uc = new updateCheck(_fswVersion);
				uc.CheckUpdate(Force);
			}
		}

		/// <summary>
		/// The answer comes from DelfiAuthentication; this method does not set IsPTS.
		/// </summary>
		public static bool CheckIsPTSEnvironment()
		{
			DelfiAuthentication dAuth = new DelfiAuthentication();
			return dAuth.IsPTSEnvironment();
		}

		// Internal functions

		private static void ShowSplash()
		{
			// Runs on the thread Main starts. ShowDialog blocks this thread until the splash
			// closes.
			viewSplash vs = new viewSplash();
			vs.ShowDialog();
			Thread.Sleep(0);
		}

		/// <summary>
		/// Maps a version string to a release name by prefix, testing prefixes in order. For
		/// example, "5.2.1000" gives NoLookingBack, while "3.1.0" matches no prefix and gives
		/// NotRecognised.
		/// </summary>
		public static string VersionName(string Version)
		{
			// Version 3.0.xxxx
			if( Version.StartsWith("3.0") )
				return "NewNettyNightmare";

			// Version 4.0.xxxx
			if( Version.StartsWith("4.") )
				return "NettyStridesOnwards";

			// Version 5.x.xxxx
			if( Version.StartsWith("5.") )
				return "NoLookingBack";

			// Version 6.x.xxxx
			if( Version.StartsWith("6.") )
				return "TheresAWorldOutThere";

			// Version 2025.x.xxxx
			if( Version.StartsWith("2025") )
				return "AwesomeVersion";

			// Version 2026.x.xxxx
			if( Version.StartsWith("2026") )
				return "FlaresimIgnitionEdition";

			return "NotRecognised";
		}

		public static void UpdatePlotPrefs()
		{
			foreach( fswCase fc in _cases )
			{
				fc.UpdatePlotPrefs();
			}
		}

		public static void UpdateStackSA()
		{
			foreach( fswCase fc in _cases )
			{
				fc.UpdateStackSA();
			}
		}

		/// <summary>
		/// Writes the same plot size into the summary of every open case.
		/// </summary>
		public static void UpdatePlotDimensions(double xSize, double ySize)
		{
			foreach( fswCase fc in _cases )
			{
				fc.CaseSummary.XSize = xSize;
				fc.CaseSummary.YSize = ySize;
			}
		}

		public static void ShowRL()
		{
			if( _viewRL == null )
			{
				_viewRL = new viewRadiationLimits();
				_viewRL.Show();
			}
			else
				_viewRL.BringToFront();
		}

		public static void CloseRL()
		{
			_viewRL = null;
		}

		public static void ShowTDUL()
		{
			if( _viewTDUL == null )
			{
				_viewTDUL = new viewTDULimits();
				_viewTDUL.Show();
			}
			else
				_viewTDUL.BringToFront();
		}

		public static void CloseTDUL()
		{
			_viewTDUL = null;
		}

		// Radiation methods
		private static void InitialiseRadiationMethods()
		{
			// Registers each radiation method once, in menu order, then joins their menu names
			// with '|'. Each entry pairs a menu name with an engine type looked up by name, and
			// Type.GetType returns null for a name it cannot resolve.
			RadiationInfo ri;

			// Flaresim
			ri = new RadiationInfo("Flaresim API", null, Type.GetType("Flaresim.Engineering.ApiRadiation"));
			ri.MultipleFlameElements = true;
			ri.DefaultFlameElements = 1;
			ri.VariableElementPosition = false;
			ri.ExternalFFactor = true;
			ri.ExternalFlameShape = true;
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = true;
			_radMethods.Add(ri);

			// Flaresim IPS
			ri = new RadiationInfo("Point", null, Type.GetType("Flaresim.Engineering.IpsRadiation"));
			ri.MultipleFlameElements = true;
			ri.DefaultFlameElements = 25;
			ri.VariableElementPosition = true;
			ri.ExternalFFactor = true;
			ri.ExternalFlameShape = true;
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = false;
			_radMethods.Add(ri);

			// Flaresim IDS
			ri = new RadiationInfo("Diffuse", null, Type.GetType("Flaresim.Engineering.IdsRadiation"));
			ri.MultipleFlameElements = true;
			ri.DefaultFlameElements = 25;
			ri.VariableElementPosition = true;
			ri.ExternalFFactor = true;
			ri.ExternalFlameShape = true;
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = false;
			_radMethods.Add(ri);

			// Flaresim IMS
			ri = new RadiationInfo("Mixed", null, Type.GetType("Flaresim.Engineering.ImsRadiation"));
			ri.MultipleFlameElements = true;
			ri.DefaultFlameElements = 25;
			ri.VariableElementPosition = true;
			ri.ExternalFFactor = true;
			ri.ExternalFlameShape = true;
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = false;
			_radMethods.Add(ri);

			// Brzustowski
			ri = new RadiationInfo("Brzustowski", null, Type.GetType("Flaresim.Engineering.BrzustowskiRadiation"));
			ri.MultipleFlameElements = false;
			ri.DefaultFlameElements = 1;
			ri.VariableElementPosition = false;
			ri.ExternalFFactor = true;
			ri.ExternalFlameShape = false;
			ri.DefaultFlameLengthMethod = "Brzustowski";
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = true;
			_radMethods.Add(ri);

			// Multipoint Brz
			ri = new RadiationInfo("Multipoint Brzustowski", null, Type.GetType("Flaresim.Engineering.BrzustowskiRadiation"));
			ri.MultipleFlameElements = true;
			ri.DefaultFlameElements = 25;
			ri.VariableElementPosition = true;
			ri.ExternalFFactor = true;
			ri.ExternalFlameShape = false;
			ri.DefaultFlameLengthMethod = "Brzustowski";
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = false;
			_radMethods.Add(ri);

			// Strict API
			ri = new RadiationInfo("Strict API", null, Type.GetType("Flaresim.Engineering.StrictApiRadiation"));
			ri.MultipleFlameElements = false;
			ri.DefaultFlameElements = 1;
			ri.VariableElementPosition = false;
			ri.ExternalFFactor = true;
			ri.ExternalFlameShape = false;
			ri.DefaultFlameLengthMethod = "API";
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = true;
			_radMethods.Add(ri);

			// Chamberlain with specific and plant F-factors
			ri = new RadiationInfo("Chamberlain", null, Type.GetType("Flaresim.Engineering.ChamberlainRadiation"));
			ri.MultipleFlameElements = false;
			ri.DefaultFlameElements = 1;
			ri.VariableElementPosition = false;
			ri.ExternalFFactor = true;
			ri.DefaultFFactorMethod = "Modified Chamberlain";
			ri.ExternalFlameShape = false;
			ri.DefaultFlameLengthMethod = "Chamberlain";
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = false;
			_radMethods.Add(ri);

			// Chamberlain with specific f factor
			ri = new RadiationInfo("Modified Chamberlain-H2", null, Type.GetType("Flaresim.Engineering.ChamberlainRadiation"));
			ri.MultipleFlameElements = false;
			ri.DefaultFlameElements = 1;
			ri.VariableElementPosition = false;
			ri.ExternalFFactor = true;
			ri.DefaultFFactorMethod = "Modified Chamberlain-H2";
			ri.ExternalFlameShape = false;
			ri.DefaultFlameLengthMethod = "Chamberlain";
			ri.ExternalExitVelocity = true;
			ri.SinglePointFlameOrigin = false;
			_radMethods.Add(ri);


			// Radiation method text,
			// move to tis location after adding new methods here.

			_radiationMethodText = "";
			// Joins the names in list order: the first as is and each later one after a '|',
			// giving "Flaresim API|Point|Diffuse|...".
			bool first = true;
			foreach( RadiationInfo mt in _radMethods )
			{
				if( first )
				{
					_radiationMethodText = mt.MenuName;
					first = false;
				}
				else
					_radiationMethodText += "|" + mt.MenuName;
			}
		}

		/// <summary>
		/// Tries an exact, case-sensitive match on MenuName first. Failing that, two alias names
		/// are matched in any case and resolved by a recursive call: "M.Point Brz" to Multipoint
		/// Brzustowski and "API" to Flaresim API. Any other name gives null.
		/// </summary>
		public static RadiationInfo GetRadiationMethodInfo(string TheMethod)
		{
			System.Collections.Generic.List<RadiationInfo> rList = _radMethods.FindAll(delegate (RadiationInfo ri)
			{ return ri.MenuName == TheMethod; });

			if( rList.Count() > 0 )
				return rList[0];
			else
			{
				if( TheMethod.ToLower() == "m.point brz" )
					return GetRadiationMethodInfo("Multipoint Brzustowski");
				else if( TheMethod.ToLower() == "api" )
					return GetRadiationMethodInfo("Flaresim API");
			}
			return null;
		}

		// Set up F-factor methods
		private static void InitialiseFFactorMethods()
		{
			// Contains both Chamberlain names that InitialiseRadiationMethods uses as default
			// F-factor methods.
			_fFactorMethodText = "User Specified|Natural Gas|Kent|Tan|Cook|High Efficiency|Generic Pipe|Modified Chamberlain|Modified Chamberlain-H2";
		}

		// Set up flame length methods
		private static void InitialiseFlameLengthMethods()
		{
			_flameLengthMethodText = "API|Brzustowski|Flaresim|User Specified A|User Specified B";
		}

		// Set up noise prediction methods
		private static void InitialiseNoiseMethods()
		{
			_noiseMethodText = "API|Spectrum";
		}

		private static void InitialiseCombNoiseMethods()
		{
			_combNoiseMethodText = "Acoustic Efficiency|Reference Curve|None";
		}

		private static void InitialiseDpCurveMethods()
		{
			_DPCurveMethodText = "User Reference";
		}

		// Set up jet noise prediction methods
		private static void InitialiseJetNoiseMethods()
		{
			_jetNoiseMethodText = "None|Flaresim";
		}

		private static void InitialiseThermoMethods()
		{
			_thermoMethodText = "Flaresim|REFPROP|Welltest API";
			_drumThermoMethodText = "User Specified|REFPROP";

			// Check if the VMG file is present
			System.IO.FileInfo fi = new System.IO.FileInfo(_prefs.CalbeBexFile);
			if( fi != null && fi.Exists )
			{
				_vmgPresent = true;
				_thermoMethodText = "Symmetry Fluids Engine|Flaresim|REFPROP|Welltest API";
				_drumThermoMethodText = "Symmetry Fluids Engine|User Specified|REFPROP";
				thermoVMGIface.SetModelOptions();
			}
		}

		/// <summary>Create a thermodynamic object</summary>
		public static FlaresimThermo.thermoBase CreateThermoObject(fswFluid TheFluid, string Method)
		{
			// Matches the method name in any case against the names in ThermoMethodText; for
			// example, "REFPROP" gives a thermoRefprop. An unknown name returns null.
			switch( Method.ToLower() )
			{
			case "flaresim":
				return new thermoFlaresim(TheFluid);
			case "refprop":
				return new thermoRefprop(TheFluid);
			case "welltest api":
				return new thermoWelltest(TheFluid);
			case "symmetry fluids engine":
				return new thermoVMG(TheFluid);
			default:
				return null;
			}
		}

		/// <summary>Create a thermodynamic object for a tank</summary>
		public static FlaresimThermo.thermoBase CreateThermoObjectDrum(fswObj TheDrum, string Method)
		{
			// Drums accept only two engine names. "User Specified", although listed in
			// DrumThermoMethodText, falls to the default branch and returns null.
			switch( Method.ToLower() )
			{
			case "refprop":
				return new thermoRefprop(TheDrum);
			case "symmetry fluids engine":
				return new thermoVMG(TheDrum);
			default:
				return null;
			}
		}

		// Set up other case study objects
		private static void InitialiseCaseStudyObjects()
		{
			// These labels match the strings ObjectDescription returns, except Dispersion, which
			// only _csObjectActions lists.
			_csObjects = new System.Collections.Generic.List<string>();
			_csObjects.Add("Fluid");
			_csObjects.Add("Environment");
			_csObjects.Add("Stack");
			_csObjects.Add("Tip");
			_csObjects.Add("Receptor Point");
			_csObjects.Add("Receptor Grid");
			_csObjects.Add("Assist Fluid");
			_csObjects.Add("Shield");
			_csObjects.Add("KODrum");
			_csObjects.Add("SealDrum");
			_csObjects.Add("Calculation Options");

			_csObjectActions = new System.Collections.Generic.List<string>();
			_csObjectActions.Add("Stack");
			_csObjectActions.Add("Tip");
			_csObjectActions.Add("Receptor Point");
			_csObjectActions.Add("Receptor Grid");
			_csObjectActions.Add("Dispersion");
			_csObjectActions.Add("KODrum");
			_csObjectActions.Add("SealDrum");
		}

		/// <summary>
		/// Maps an object's full runtime type name to its case-study label. The match is exact on
		/// the type name, so a subclass or any unlisted type gets an empty string.
		/// </summary>
		public static string ObjectDescription(fswObj TheObj)
		{
			switch( TheObj.GetType().ToString() )
			{
			case "Flaresim.fswFluid":
				return "Fluid";
			case "Flaresim.fswEnvironment":
				return "Environment";
			case "Flaresim.fswStack":
				return "Stack";
			case "Flaresim.fswTip":
				return "Tip";
			case "Flaresim.fswRPoint":
				return "Receptor Point";
			case "Flaresim.fswRGrid":
				return "Receptor Grid";
			case "Flaresim.fswAssistFluid":
				return "Assist Fluid";
			case "Flaresim.fswGDisp":
				return "Dispersion";
			case "Flaresim.fswShield":
				return "Shield";
			case "Flaresim.fswKODrum":
				return "KODrum";
			case "Flaresim.fswSealDrum":
				return "SealDrum";
			case "Flaresim.fswCalcOptions":
				return "Calculation Options";

			default:
				return "";
			}
		}
	} // Class
} // Namespace
