/*
 * Holds the state of each tip in the partial class fswTip as private fields. User inputs sit in
 * boolvalue, stringvalue, intnumber and dimnumber holders, with calculated results beside them.
 * Working objects of types such as fswSizeTip, PressureDropCalculator, IRadiation, ESRjetModel,
 * NoiseCurve and DPCurve are kept here too, along with case-study variable lists. This part only
 * declares that state and exposes the volume flow through a read-only property. The dynamics part
 * of the same class reads fields such as the tip type when it checks whether its input is
 * complete.
 */
using System.Windows.Forms;
using Flaresim.Math;
using Flaresim.ErrorHandling;
using Flaresim.Engineering;
using System.Collections.Generic;
using ESRjet;
using System.ServiceModel.Channels;
using System.ServiceModel;

namespace Flaresim
{
	public partial class fswTip : fswObj, ICaseStudy
	{
		#region "Attributes"
		/// <summary>
		/// Static, so one counter is shared by every fswTip instance rather than held by each tip.
		/// </summary>
		private static int _createCount;
		/// <summary>
		/// The tip's main view. The dynamics view is held separately in _dynView, which
		/// DynamicsViewData creates on first use and CloseDynView sets back to null.
		/// </summary>
		private viewTip _tipView;
		private boolvalue _expertMode;
		private stringvalue _radiationMethodString;
		private RadiationInfo _radiationMethodInfo;
		private stringvalue _fFactorMethodString;
		private stringvalue _flameLengthMethodString;
		private stringvalue _jetNoiseMethodString;
		private double _effectiveDiameter;
		private intnumber _numOfBurners;
		private fswStack _onStack;
		private stringvalue _onStackString;
		/// <summary>
		/// DynamicsIsReady compares this value with "Combined HP/LP". Only in that case must every
		/// dynamic input point also carry an LP flow, on the mass or mole basis chosen, before the
		/// tip counts as ready.
		/// </summary>
		private stringvalue _tipType;
		private dimnumber _flameLengthUserMultiplier;
		private dimnumber _flameLengthUserPower;
		private intnumber _flameElementCount;
		private dimnumber _elementPosition;
		private intnumber _defFlameElementCount;
		private dimnumber _defElementPosition;
		private boolvalue _correctUserFFactor;
		private fswFluid[] _tipFluid;
		private stringvalue _primaryFluidString;
		private stringvalue _secondaryFluidString;
		private fswAssistFluid _assistFluid;
		private stringvalue _assistFluidString;
		private dimnumber _diameter;
		private dimnumber _effectiveOpening;
		private dimnumber _contraction;
		private dimnumber _contractionSpec;
		private dimnumber _length;
		private dimnumber _theta1;
		private dimnumber _theta2;
		private dimnumber _lastSizeMach;
		private fswSizeTip _sizer;
		private dimnumber _assistFluidRate;
		private dimnumber _assistFluidRateUser;
		private dimnumber _assistFluidRatio;
		private dimnumber _density;
		private dimnumber _emmisivity;
		private dimnumber _emmisivityMax;
		private dimnumber _emmisivityUser;
		private dimnumber[] _massFlow;
		private dimnumber[] _moleFlow;
		private dimnumber _bblFlow;
		private dimnumber _combAirRatio;
		private dimnumber _flameTemperature;
		private dimnumber _flameTemperatureCalc;
		private dimnumber _adiabaticFlameTemp;
		private dimnumber _totalCombGasMole;
		private dimnumber _totalCombGasMass;
		private List<FlueGasComponent> _combGases;
		private stringvalue _combGasMethod;
		private stringvalue _NOxBasis;
		private dimnumber _NOxRate;
		private stringvalue _COBasis;
		private dimnumber _CORate;
		private stringvalue _HCBasis;
		private dimnumber _HCRate;
		private dimnumber _combEfficiency;
		private boolvalue _useCombEffForHeatRelease;
		private dimnumber _hydrocarbonEfficiency;
		private dimnumber _aromaticEfficiency;
		private dimnumber _COCH4Ratio;
		private dimnumber _H2SEfficiency;
		private dimnumber _sonic;
		private dimnumber _velocity;
		private dimnumber _startVelocity;
		private dimnumber _volumeFlow;
		private dimnumber _machNumber;
		private dimnumber _apiFlameLength;
		private dimnumber _flameLength;
		private dimnumber _heatRelease;
		private int _flameShapeCurveDisplay;
		private int _flameShapePoints;
		private fswLocation _endOfTip;
		private fswXYZ[] _flameShape;
		private fswXYZ[] _flameMidPoints;
		private dimnumber _windspeedAtTip;
		private dimnumber _exitTemperature;
		private bool _exitChoked;
		private double _assistLengthCorrection;
		private double _assistFFactorCorrection;
		private dimnumber _noise;
		private dimnumber _noiseDistance;
		private stringvalue _noiseCurveDisplay;
		private dimnumber[] _frequencies;
		private dimnumber[] _combNoiseSpectrumData;
		private stringvalue _combNoiseMethodString;
		private stringvalue _oldCombNoiseMethodString;
		private stringvalue _combNoiseCurveString;
		private NoiseCurve _combNoiseCurve;
		private dimnumber _combNoiseHeatRelease;
		private globals.fswCombNoisePeakFrequency _combNoisePeakFrequency;
		private stringvalue _combNoisePeakFrequencyString;
		private dimnumber _combNoiseEfficiency;
		/// <summary>
		/// Total, combustion and jet noise spectra use dnumResultArray, the same result-array type
		/// the dynamics results use.
		/// </summary>
		private dnumResultArray _noiseSpectrum;
		private dnumResultArray _combNoiseSpectrum;
		private dnumResultArray _jetNoiseSpectrum;
		private boolvalue _NoiseCurveDisplayedNotSaved;
		private stringvalue _DPCurveTypeUsedString;
		private stringvalue _DPCurveMethodString;
		private stringvalue _dPCurveDisplay;
		private stringvalue _DPCurveFlowBasis;
		private stringvalue _DPCurveInterpolationBasis;
		private dimnumber _DPCurveReferenceMw;
		private dimnumber _DPCurveReferenceT;
		private stringvalue _DPCurveRefTUnit;
		private stringvalue _DPCurveMassFlowUnit;
		private stringvalue _DPCurveDPUnit;
		/// <summary>
		/// DP curve data is held as three separate dimnumber arrays for flow, tip DP and seal DP.
		/// </summary>
		private dimnumber[] _DPCurveFlowData;
		private dimnumber[] _DPCurveTipDPData;
		private dimnumber[] _DPCurveSealDPData;
		private DPCurve _DPCurveUsed;
		private boolvalue _DPCurveDisplayedNotSaved;
		private dimnumber _exitLoss;
		private stringvalue _sealType;
		private stringvalue _sealDiamBasis;
		private dimnumber _riserDiameter;
		private dimnumber _roughness;
		private dimnumber _tipTotalBackPressure;
		private dimnumber _tipTotalOutletPressure;
		private dimnumber _sealTotalBackPressure;
		private dimnumber _stackTotalBackPressure;
		private dimnumber _tipBackPressure;
		private dimnumber _tipOutletPressure;
		private dimnumber _tipOutletPressureSpec;
		private dimnumber _sealBackPressure;
		private dimnumber _stackBackPressure;
		private int _isCritical;
		private boolvalue _calcOpening;
		private dimnumber _tipTotalDP;
		private dimnumber _sealTotalDP;
		private dimnumber _stackTotalDP;
		private dimnumber _tipDP;
		private dimnumber _sealDP;
		private dimnumber _stackDP;
		private Flaresim.Engineering.PressureDropCalculator _PresDropEngine;
		private stringvalue _purgeFluid;
		private fswFluid _purgeFluidObj;
		private dimnumber _purgeFixedVel;
		private dimnumber _purgeFixedVolFlow;
		private dimnumber _purgeHUSAO2;
		private dimnumber _purgeHUSAHeight;
		private dimnumber _purgeFixVelCalcFlow;
		private dimnumber _purgeFixVolFlowCalcVel;
		private dimnumber _purgeFixVolFlowCalcFlow;
		private dimnumber _purgeAPICalcVel;
		private dimnumber _purgeAPICalcFlow;
		private dimnumber _purgeHUSACalcVel;
		private dimnumber _purgeHUSACalcFlow;
		private dimnumber _purgeRedHUSACalcVel;
		private dimnumber _purgeRedHUSACalcFlow;
		private stringvalue _purgeAreaBasis;
		private dimnumber _heatReleaseShape;
		/// <summary>
		/// Case-study variable lists for inputs, input ranges and results are per instance, unlike
		/// the action options below.
		/// </summary>
		private List<csVarWrapper> _csInputVars;
		private List<csVarWrapper> _csInputRangeVars;
		private List<csVarWrapper> _csResultVars;
		/// <summary>
		/// Static, so a single list of case-study action options serves every tip, while the three
		/// variable lists above belong to each tip.
		/// </summary>
		private static List<csActionOption> _csActionOptions;
		private string _sortOrder;
		private Flaresim.Engineering.IRadiation _radiationObj;
		private ESRjet.ESRjetModel _jetDispObj;
		private bool _jetOk;
		private double _maxDistance;
		private bool _tipPositionError;
		#endregion

		#region "Properties"
		/// <summary>
		/// Get-only over a private field, so callers can read the volume flow result, but only code
		/// inside fswTip can replace the field.
		/// </summary>
		public dimnumber VolumeFlow { get { return _volumeFlow; } }
		#endregion
	}
}
