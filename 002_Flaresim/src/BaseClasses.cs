using System;

namespace Flaresim {
	#region Interface Declarations *******************************************
	#region case study support
	/// <summary>
	/// This is the contract for case-study runs. The input, range and result variable lists,
	/// together with the action options, describe what RunAction can vary and save under SaveRoot.
	/// </summary>
	public interface ICaseStudy {
		System.Collections.Generic.List<csVarWrapper> GetInputVars { get; }
		System.Collections.Generic.List<csVarWrapper> GetInputRangeVars { get; }
		System.Collections.Generic.List<csVarWrapper> GetResultVars { get; }
		System.Collections.Generic.List<csActionOption> GetActionOptions { get; }
		string SortOrder { get; }
		/// <summary>
		/// SortOrder returns the current sort state, and Sort applies a new one, given as a string
		/// key.
		/// </summary>
		void Sort ( string SortType );

		void InitialiseCaseStudy ( );

		void RunAction ( string SaveRoot, csAction TheAction );
	}

	/// <summary>
	/// The value types of a case-study variable are double, integer, string and boolean.
	/// </summary>
	public enum csVarTypeEnum  {
		csvtDNum, csvtINum, csvtStrVal, csvtBoolVal
	}
	#endregion

	/// <summary>
	/// IComposition interface
	/// </summary>
	public interface IComposition {

		/// <summary>
		/// Composition is meaningful only when HasComposition is true. CompChanged is the
		/// notification to call after the composition has been edited.
		/// </summary>
		fswComposition Composition { get; }

		bool HasComposition { get; }

		void CompChanged ( );

		FlaresimThermo.thermoBase ThermoObject { get; }

	}

	#endregion
	#region Case study support

	// API to the engine in the case studies
	[System.ServiceModel.ServiceContract]
	interface IFlaresimServer {

		/// <summary>
		/// The server is a WCF contract, so every call crosses a process boundary. Errors are
		/// fetched afterwards through GetLastError, not thrown to the client.
		/// </summary>
		[System.ServiceModel.OperationContract]
		string CaseAction ( string Action, string CaseKey, string CaseName, string parameter = "" );

		[System.ServiceModel.OperationContract]
		string Action ( string Action, string CaseKey, string ObjectType, string Parameters );

		[System.ServiceModel.OperationContract]
		void SetLogging ( bool Active );

		[System.ServiceModel.OperationContract]
		string GetLastError ( );

		[System.ServiceModel.OperationContract]
		void StopServer ( );
	}
	#endregion

	/// <summary>
	/// Severity rises with the numeric value, from eNone = 0 to eTerminal. Ordering comparisons
	/// rely on this declaration order.
	/// </summary>
	public enum fswErrorEnum {
		/// <summary>No error to report</summary>
		eNone = 0,
		/// <summary>An information message</summary>
		eInfo,
		/// <summary>A warning message</summary>
		eWarning,
		/// <summary>An error that does not terminate the application</summary>
		eError,
		/// <summary>An unrecoverable error that terminates the application</summary>
		eAbort,
		/// <summary>An unrecoverable error that terminates</summary>
		eTerminal
	}
}
