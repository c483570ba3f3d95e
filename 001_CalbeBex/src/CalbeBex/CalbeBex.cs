#pragma warning disable 1591
#define TRACE

namespace CalbeBex {
	using System;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Security.Permissions;

	public partial class ZENTERIOMain {
		public static System.Double[] CompoundDoubleProperty1(System.Int32 pkgHandle, System.String pureCompName, System.String[] propNames) {
			// The native call takes the names as one space-joined string plus a count, so a name
			// containing a space would split into extra entries while the count stays at the array
			// length. A null array throws before the native call.
			System.String text = System.String.Join(" ", propNames);
			return CalbeBex.ZENTERIOMain.CompoundDoubleProperty1(pkgHandle, pureCompName, text, propNames.Length);
		}

		public static System.Double[] SelectedCompoundDoubleProperty(System.Int32 pkgHandle, System.Int32 cmpIdx, System.String[] propNames) {
			System.String text = System.String.Join(" ", propNames);
			return CalbeBex.ZENTERIOMain.SelectedCompoundDoubleProperty(pkgHandle, cmpIdx, text, propNames.Length);
		}
	}
	// The PKG exception class
	public class ZENTERIOException : Exception {
		public System.Int32 retCode;

		/// <summary>
		/// retCode keeps the engine's return code so callers can tell failures apart beyond the
		/// message text.
		/// </summary>
		public ZENTERIOException(System.String message, System.Int32 retCode) : base(message) {
			this.retCode = retCode;
		}
	}

	/// <summary>
	/// Raised for engine errors; ZENTERIOWarning below marks warnings, and both can be caught
	/// together as ZENTERIOException.
	/// </summary>
	public class ZENTERIOError : ZENTERIOException {
		public ZENTERIOError(System.String message, System.Int32 retCode) : base(message, retCode) {
		}
	}

	public class ZENTERIOWarning : ZENTERIOException {
		public ZENTERIOWarning(System.String message, System.Int32 retCode) : base(message, retCode) {
		}
	}
	/// <summary>
	/// Values are contiguous from 30000; foe_Last is one past the final entry and works as an end
	/// marker, not as a flash object.
	/// </summary>
	public enum FlashObjEnum : Int32 {
		foe_FlashPTn = 30000,
		foe_BisectionPV = 30001,
		foe_FlashTB3 = 30002,
		foe_FlashTD2 = 30003,
		foe_BisectionPHn = 30004,
		foe_BisectionTV = 30005,
		foe_FlashPBo = 30006,
		foe_FlashPDo = 30007,
		foe_FlashHV = 30008,
		foe_FlashPS = 30009,
		foe_FlashRxPT2 = 30010,
		foe_FlashRxPB2 = 30011,
		foe_FlashDynPH = 30012,
		foe_FlashRxPTn = 30013,
		foe_FlashFrozenPH = 30014,
		foe_FlashFrozenPS = 30015,
		foe_BisectionTHn = 30016,
		foe_FlashEnvelop = 30017,
		foe_FlashFluidStability = 30018,
		foe_v385_FlashPTn = 30019,
		foe_v385_BisectionPV = 30020,
		foe_v385_FlashTB3 = 30021,
		foe_v385_FlashTD2 = 30022,
		foe_v385_BisectionPHn = 30023,
		foe_v385_BisectionTV = 30024,
		foe_v385_FlashPBo = 30025,
		foe_v385_FlashPDo = 30026,
		foe_v385_FlashHV = 30027,
		foe_v385_FlashPS = 30028,
		foe_v385_FlashDynPH = 30029,
		foe_v385_BisectionTHn = 30030,
		foe_FlashUnstablePhases = 30031,
		foe_Flash2PhasePT = 30032,
		foe_FlashPT2 = 30033,
		foe_FlashRxTB2 = 30034,
		foe_FlashTB2 = 30035,
		foe_FlashnPhasePT = 30036,
		foe_v385_FlashPT2 = 30037,
		foe_v385_FlashTB2 = 30038,
		foe_v2_FlashPHn = 30039,
		foe_v2_FlashPTn = 30040,
		foe_FlashDynamicsStability = 30041,
		foe_Last = 30042,
	}

	public enum ZENTERIO_FlashVersions {
		/// <summary>
		/// Negative values are outside the normal version range; SeaLastFlashVersion is one past
		/// the last real version.
		/// </summary>
		SeaBackupFlash     = -99,
		SeaDefaultVersion  =     0,
		SeaVersion_3_85    =     1,
		SeaAmineClaus      =     2,
		SeaNewPTTest       =     3,
		SeaLastFlashVersion=     4
	};

	/// <summary>
	/// Bit flags that can be combined with OR; the values 1, 2, 4, 256 and 512 each occupy a
	/// separate bit.
	/// </summary>
	public enum eCriticalControlFlags {
		SeaEstimateUser           = 1,
		SeaEstimatePseudoCritical = 2,
		SeaEstimateStandardPT     = 4,
		SeaFixedVolume            = 256,
		SeaFixedTemperature       = 512
	};

	public enum eCurveType {
		SeaTXY = 0,
		SeaPXY = 1
	};

	public enum eFlashSettingType { // The following constants define Flash setting flags
		/// <summary>
		/// Negative, so it stays apart from the regular setting indices that count up from zero.
		/// </summary>
		SeaHomotopyParameter     = -16, // Returns a two-element array containing the inner and outer flash iteration parameter values.  Since 4.3
		SeaIgnoreComp            = 0,   /* A set of compounds that are to be ignored in flash calculations.

		The compounds must be in the compound set. User sets the Array of phase properties */
		SeaTolerance             = 1,
		SeaMaxIter               = 2,
		SeaStartAcceleration     = 3,
		SeaRestartAccel          = 4,
		SeaCheckStability        = 5,
		SeaMinTk                 = 6,
		SeaMaxTk                 = 7,
		SeaMinPkpa               = 8,
		SeaMaxPkpa               = 9,
		SeaIsRetrograde          = 10,
		SeaVapFracSpec           = 11,
		SeaMaxLiquids            = 12,
		SeaLumpExtraLiqs         = 13,
		SeaPS_UpdateFromPT       = 14,
		SeaInnerTolerance        = 15,
		SeaInitFlag              = 16
	};

	public enum eFlashType {
		SeaPTFlash               = 0,
		SeaPVFlash               = 1,
		SeaBubbleT               = 2,
		SeaDewT                  = 3,
		SeaPHFlash               = 4,
		SeaTVFlash               = 5,
		SeaBubbleP               = 6,
		SeaDewP                  = 7,
		SeaHVolFlash             = 8,
		SeaPSFlash               = 9,
		SeaRxPTFlash             = 10,
		SeaRxBubbleP             = 11,
		SeaDynPHFlash            = 12,
		SeaRxPTnFlash            = 13,
		SeaFrozenPHFlash         = 14,
		SeaFrozenPSFlash         = 15,
		SeaTHFlash               = 16,
		SeaEnvFlash              = 17,
		SeaFluidStability        = 18,
		SeaPT2                   = 19,
		SeaTB2                   = 20,
		SeaDynamicsStability     = 21,
		/// <summary>
		/// SeaLastFlashType is not the highest value: the entries after it (23 to 25) fall beyond
		/// it, so a range check against it excludes them.
		/// </summary>
		SeaLastFlashType         = 22,
		SeaFlash2_PT             = 23, // mostly for debugging purposes
		Sea_v2_PT                = 24,
		Sea_v2_PH                = 25
	};

	public enum eHBasis : Int32 { // Specifies the H-Basis options
		HBasis_Std               = 0, // Use the default Gibbs free energy basis
		HBasis_Reactive          = 1  // Use the reactive Gibbs free energy basis
	};

	/* These flag values MUST correspond to the values of GibbsBasisMethod data columns in the CompoundMaster table. 
	 * IsNonReactive - indicates whether a compound should be returned as nonreactive (true) or be auto detected (false) for a given chemistry
	 * AllowVapourPhase, AllowLiquidPhase, AllowSolidPhase - specifies whether a given compound<br> is a candidate for Gibbs Free energy minimization during flash calculations
	 * UseInputGibbs - indicates that input Gibbs should be used instead of the calculated Gibbs in flash calculations
	 * */
	public enum eMinGibbsCmpSettings { 
		/// <summary>
		/// Bit flags: a compound allowed in vapour and liquid and marked non-reactive is 0x2 | 0x4
		/// | 0x1 = 0x7.
		/// </summary>
		SeaAllowVapourPhase      = 0x2, // 010
		SeaAllowLiquidPhase      = 0x4, // 100
		SeaAllowSolidPhase       = 0x8, // 1000
		SeaIsNonReactive         = 0x1, // 001
		SeaUseInputGibbs         = 0x10 // 10000
	};

	public enum eMiscFlagEnum {
		SeaSplitMoleFrac         = 0, // When splitting the TBP, use mole fractions to split composition (default)
		SeaSplitKvalue           = 1  // When splitting the TBP, use K-values to split composition
	};

	public enum ePhaseType {
		SeaVapourPhase           = 0,
		SeaLiquidPhase           = 1,
		/// <summary>
		/// The values are not contiguous: 2, 3 and 5 are unused, so a phase cannot be treated as an
		/// array index.
		/// </summary>
		SeaSolidPhase            = 4,
		SeaOverallPhase          = 6,
		SeaUnknownPhase          = 99
	};

	// The following constants are used by the GetSingleProp and GetAllProps functions to select for the required property
	public enum eProps {
		/// <summary>
		/// FirstSeaProp and LastSeaProp are exclusive bounds: valid codes run from -9 through 80.
		/// Negative codes select bulk or state values, and zero upward select computed properties.
		/// </summary>
		FirstSeaProp             = -10,
		SeaPhaseDeterminant      = -9,
		SeaBulkVapFracVol        = -8,
		SeaBulkVapFracMass       = -7,
		SeaBulkVapFracMole       = -6,
		SeaPhaseFrac             = -5,
		SeaComposition           = -4,
		SeaPhaseType             = -3,
		SeaTemperature           = -2,
		SeaPressure              = -1,
		SeaMolecularWeight       =  0,
		SeaZFactor               =  1,
		SeaVolume                =  2,
		SeaMassDensity           =  3,
		SeaLnFugacityCoefficient =  4,
		SeaLnActivityCoefficient =  5,
		SeaLnStandardStateFugacity = 6,
		SeaLnFugacity            =  7,
		SeaEnthalpy              =  8,
		SeaEntropy               =  9,
		SeaCp                    = 10,
		SeaCv                    = 11,
		SeaIdealGasEnthalpy      = 12,
		SeaIdealGasEntropy       = 13,
		SeaIdealGasCp            = 14,
		SeaResidualEnthalpy      = 15,
		SeaResidualEntropy       = 16,
		SeaResidualCp            = 17,
		SeaResidualCv            = 18,
		SeaViscosity             = 19,
		SeaThermalConductivity   = 20,
		SeaSurfaceTension        = 21,
		SeaSpeedOfSound          = 22,
		SeaIsothermalCompressibility = 23,
		SeadPdVt                 = 24,
		SeaPhaseIdentity         = 25,
		SeaIdealGasFormation     = 26,
		SeaIdealGasGibbs         = 27,
		SeaMechanicalZFactor     = 28,
		SeadVdTp                 = 29,
		SeaLnPoynting            = 30,
		SeaLnSatFugacity         = 31,
		SeaLnVaporPressure       = 32,
		SeaMassFraction          = 33,
		SeaIdealVolumeFraction   = 34,
		SeaGibbsFreeEnergy       = 35,
		SeaHelmholtzEnergy       = 36,
		SeaInternalEnergy        = 37,
		SeaIdealKValue           = 38,
		SeapH                    = 39,
		SeaStdLiqDensity         = 40, // API52.3
		SeaActualPhaseComposition= 41,
		SeaExcessEnthalpy        = 42,
		SeaExcessEntropy         = 43,
		SeaExcessCp              = 44,
		SeaExcessCv              = 45,
		SeaExcessGibbs           = 46,
		SeaExcessHelmholtz       = 47,
		SeaExcessInternalEnergy  = 48,
		SeaExcessVolume          = 49,
		SeaStdLiqVolume          = 50,
		SeaRxnBasisOffset        = 51, // retrieves the elemental composition offset for a reactive phase
		SeaKinematicViscosity    = 52,
		SeaLowHeatingValue       = 53,
		SeaHighHeatingValue      = 54,
		SeaLowWobbeIndex         = 55,
		SeaHighWobbeIndex        = 56,
		SeaRONClear              = 57,
		SeaMONClear              = 58,
		SeaJT                    = 59,
		SeaLnSolidFugacityCoefficient=60,
		SeaStdLiqVolFraction     = 61,
		SeaStdLiqVolumePerCmp    = 62,
		SeaPseudoTc              = 63,
		SeaPseudoPc              = 64,
		SeaPseudoVc              = 65,
		SeaEnvelopeCmp           = 66,
		SeaMolecularWeightArray  = 67,
		SeaMassCp                = 68,
		SeaMassCv                = 69,
		SeaMassEnthalpy          = 70,
		SeaMassEntropy           = 71,
		SeaZFactorFromDensity    = 72,
		SeaExergy                = 73,
		SeaMechanicalPc          = 74,
		SeaMechanicalVc          = 75,
		SeaMechanicalTc          = 76,
		SeaMechanicalPhaseIdentity=77,
		SeaCpCv                  = 78,
		SeaPartialPressure       = 79,
		SeaTowerViscosity        = 80,

		LastSeaProp              = 81
	};

	public enum eRootCalculationMethods {
		rcm_Default         = -1, // automatically selects a root calc method based on the flashing algorithm being used
		rcm_DirectSolution  =  0,
		rcm_PseudoRootMethod=  1,
	};

	public enum eSeaConfigEngineEnum {
		SeaConfigSteadyState = 0,
		SeaConfigDynamics    = 2
	};

	public enum eSeaConfigOptionEnum {
		/// <summary>
		/// SeaConfigGlobalPkgHandle shares -1 with SeaConfigInherit, so the two cannot be told
		/// apart by value.
		/// </summary>
		SeaConfigInherit     = -1,
		SeaConfigNoInherit   =  0,
		SeaConfigGlobalPkgHandle = -1 // used for setting the global package for all entities
	};

	public enum eUnitSetDefEnum {
		SeaPressureUnit = 1,
		SeaTemperatureUnit = 2,
		SeaVolumeUnit = 3,
		SeaDensityUnit = 4,
		SeaAreaUnit = 5,
		SeaForceUnit = 6,
		SeaLengthUnit = 7,
		SeaMassUnit = 8,
		SeaTimeUnit = 9,
		SeaViscosityUnit = 10,
		SeaVolumetricFlowUnit = 11,
		SeaEnergyUnit = 12,
		SeaMassSpecificHeatUnit = 13,
		SeaLiqVolumeUnit = 14,
		SeaFractionUnit = 15,
		SeaPowerUnit = 16,
		SeaMassEnthalpyUnit = 17,
		SeaMolarSpecificHeatUnit = 18,
		SeaMolarEnthalpyUnit = 19,
		SeaThermalConductivityUnit = 20,
		SeaSurfaceTensionUnit = 21,
		SeaDiffusionCoeffUnit = 22,
		SeaThermalExpansionUnit = 23,
		SeaDipoleMomentUnit = 24,
		SeaMolarVolumeUnit = 25,
		SeaGasViscosityUnit = 26,
		SeaSolubilityParameterUnit = 27,
		SeaGasVolumeUnit = 28,
		SeaGasConstant = 29,
		SeadPdVUnit = 30,
		SeaSpeedOfSoundUnit = 31,
		SeaAbsTemperatureUnit = 32,
		SeaAbsPressureUnit = 33,
		SeaIsoThermalComprUnit = 34,
		SeaMolarEntropyUnit = 35,
		SeaMassFlow = 36,
		SeaMolarFlow = 37,
		SeaDeltaT = 38,
		SeaDeltaP = 39,
		SeaKinematicViscosityUnit = 40,
		SeaJTUnit = 41
	};

	public enum eUnitSetEnum {
		SeaSI = 1,
		SeaField = 2,
		SeaSeapp = 3,
		SeaYaws = 4,
		SeaDippr = 5,
		SeaBritish = 6,
		SeaPureSI = 7,
		SeaHysys = 8
	};


} // namespace CalbeBex
