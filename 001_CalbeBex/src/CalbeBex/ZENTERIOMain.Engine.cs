// The engine entry points of ZENTERIOMain: each hands on to the thermo package engine seapkg.dll
// (here its stand-in, stubs/seapkg) and raises the engine's errors as ZENTERIOError.
namespace CalbeBex {
	using System;
	using SeaPkg;

	public partial class ZENTERIOMain {
		/// <summary>
		/// Runs f and rethrows a SeaPkgException as ZENTERIOError with the same message and code.
		/// Any other exception reaches the caller unchanged.
		/// </summary>
		private static T Call<T>(Func<T> f) {
			try {
				return f();
			}
			catch (SeaPkgException e) {
				throw new ZENTERIOError(e.Message, e.Code);
			}
		}

		/// <summary>
		/// Wraps the action in a Func that returns 0, so void calls go through the same catch as
		/// the others.
		/// </summary>
		private static void Call(Action f) {
			Call(() => { f(); return 0; });
		}

		public static int InitializePkg() { return Call(() => SeaEngine.InitializePkg()); }
		public static void TerminatePkg() { Call(() => SeaEngine.TerminatePkg()); }
		/// <summary>
		/// This one and the next two do not go through Call, so an engine SeaPkgException from them
		/// reaches the caller as it is, not as ZENTERIOError.
		/// </summary>
		public static double GetPackageVersion() { return SeaEngine.GetPackageVersion(); }
		public static long vmgEvaluateOption(int option) { return SeaEngine.EvaluateOption(option); }
		public static long vmgGetLicenseServerStatus() { return SeaEngine.GetLicenseServerStatus(); }
		public static string ScriptCommand(string command, string arg) { return Call(() => SeaEngine.ScriptCommand(command, arg)); }

		public static int AddPkgFromName(string method) { return Call(() => SeaEngine.AddPkgFromName(method)); }
		public static string GetSelectedPkgName(int pkgHandle) { return Call(() => SeaEngine.GetPkgName(pkgHandle)); }
		public static void DeletePkg(int pkgHandle) { Call(() => SeaEngine.DeletePkg(pkgHandle)); }
		public static bool WithReaction(int pkgHandle) { return Call(() => SeaEngine.WithReaction(pkgHandle)); }
		public static void AddMissingRxnCompounds(int pkgHandle, string kind) { Call(() => SeaEngine.AddMissingRxnCompounds(pkgHandle, kind)); }

		public static string[] SelectedCompoundNames(int pkgHandle) { return Call(() => SeaEngine.CompoundNames(pkgHandle)); }
		/// <summary>
		/// The count is the length of the full name array, so each call fetches every compound name
		/// from the engine.
		/// </summary>
		public static int GetSelectedCompoundCount(int pkgHandle) { return Call(() => SeaEngine.CompoundNames(pkgHandle).Length); }
		public static void AddCompound(int pkgHandle, string name) { Call(() => SeaEngine.AddCompound(pkgHandle, name)); }
		public static void DeleteCompound(int pkgHandle, int cmpIdx) { Call(() => SeaEngine.DeleteCompound(pkgHandle, cmpIdx)); }
		public static int GetCompoundIndexFromName(int pkgHandle, string name) { return Call(() => SeaEngine.CompoundIndex(pkgHandle, name)); }
		public static string CompoundStringProperty1(int pkgHandle, string pureCompName, string propName) {
			return Call(() => SeaEngine.CompoundStringProperty(pkgHandle, pureCompName, propName));
		}
		public static double[] CompoundDoubleProperty1(int pkgHandle, string pureCompName, string propNames, int count) {
			return Call(() => SeaEngine.CompoundDoubleProperty(pkgHandle, pureCompName, propNames, count));
		}
		public static double[] SelectedCompoundDoubleProperty(int pkgHandle, int cmpIdx, string propNames, int count) {
			return Call(() => SeaEngine.SelectedCompoundDoubleProperty(pkgHandle, cmpIdx, propNames, count));
		}

		public static int RegisterObject(int pkgHandle, string name) { return Call(() => SeaEngine.RegisterObject(pkgHandle, name)); }
		public static void UnregisterObject(int pkgHandle, int objHandle) { Call(() => SeaEngine.UnregisterObject(pkgHandle, objHandle)); }
		public static void DefineObject(int pkgHandle, int objHandle, ePhaseType phase, double pressure, double temperature, double[] moleFracs, eUnitSetEnum units) {
			// The engine gets only a vapour flag. Any phase other than SeaVapourPhase is passed as
			// false.
			Call(() => SeaEngine.DefineObject(pkgHandle, objHandle, phase == ePhaseType.SeaVapourPhase, pressure, temperature, moleFracs, (int)units));
		}
		public static void LetMultipleObjectDoubleValues(int pkgHandle, int objHandle, int[] props, double[] values) {
			// Without a unit set argument, the values are passed as SI.
			Call(() => SeaEngine.LetObjectValues(pkgHandle, objHandle, props, values, (int)eUnitSetEnum.SeaSI));
		}
		public static void LetMultipleObjectDoubleValuesWithUnit(int pkgHandle, int objHandle, int[] props, double[] values, eUnitSetEnum units) {
			Call(() => SeaEngine.LetObjectValues(pkgHandle, objHandle, props, values, (int)units));
		}
		public static void EquilibriumObjectFlash(int pkgHandle, int flags, eFlashType flashType, int maxLiquids, int option1, int option2, int feedHandle, int[] phaseHandles, double[] phaseFracs) {
			Call(() => SeaEngine.Flash(pkgHandle, (int)flashType, feedHandle, phaseHandles, phaseFracs));
		}
		public static double[] GetMultipleBulkObjectDoubleValues(int pkgHandle, int maxLiquids, int option1, int option2, int feedHandle, int[] phaseHandles, double[] phaseFracs, int[] props, eUnitSetEnum units) {
			return Call(() => SeaEngine.BulkValues(pkgHandle, feedHandle, phaseHandles, phaseFracs, props, (int)units));
		}
		public static double[] GetMultipleObjectDoubleValues(int pkgHandle, int objHandle, int[] props) {
			return Call(() => SeaEngine.ObjectValues(pkgHandle, objHandle, props));
		}
	}
}
