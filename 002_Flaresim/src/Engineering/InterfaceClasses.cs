using System;
using System.Runtime.InteropServices;

using Flaresim.ErrorHandling;
using Flaresim.Constants;

namespace Flaresim.Engineering {
	/// <summary>
	/// IBaseFlameLength interface
	/// </summary>
	public interface IBaseFlameLength {

		#region IBaseFlameLength methods

		double HeatRelease { get; set; }    //******** Property

		double FlameLength { get; set; }    //******** Property

		/// <summary>
		/// The flame length is calculated from the radiation object passed in, and the bool result
		/// reports success.
		/// </summary>
		bool Calculate ( IRadiation RadObj );
		#endregion
		
	}

	/// <summary>
	/// IBaseFractionHeatRadiated interface
	/// </summary>
	public interface IBaseFractionHeatRadiated {

		#region IBaseFractionHeatRadiated methods

		double AssistCorrection { get; set; }    //******** Property


		/// <summary>
		/// Calculate returns the fraction of heat radiated. MinValue and MaxValue bound that
		/// fraction.
		/// </summary>
		double Calculate ();

		double HpLpCorrection { get; set; }    //******** Property

		double JetMach { get; set; }    //******** Property

		double JetVelocity { get; set; }    //******** Property

		double MaxValue { get; set; }    //******** Property

		double MinValue { get; set; }    //******** Property

		double MolWt { get; set; }    //******** Property

		/// <summary>
		/// PreCalculate returns false when the inputs are not sufficient.
		/// </summary>
		bool PreCalculate ();

		double Saturation { get; set; }    //******** Property

		string TipType { get; set; }    //******** Property

		/// <summary>
		/// TipType and Tip both identify the flare tip.
		/// </summary>
		fswTip Tip { get; set; }    //******** Property

		double CorrectionFactor { get; }

		fswFluid TipFluid { get; set; }

		dimnumber[] TipMassFlow { get; set; }

		dimnumber TipDiam { get; set; }

		#endregion
		
	}

	/// <summary>
	/// IBaseHeadType interface
	/// </summary>
	/// <remarks>
	/// This interface is used for calculation of liquid volume in the vessel heads.
	/// This method gets the Liquid height and other dimensions and 
	/// returns the liquid volume in the vessel head.
	/// </remarks>
	public interface IBaseHeadType {

		#region IBaseHeadType methods
		double VesselDiameter { get; set; }
		double LiquidHeight { get; set; }
		/// <summary>
		/// The liquid height and vessel diameter are passed in explicitly, so a result does not
		/// depend on the stored properties.
		/// </summary>
		double HeadCoefficient ( double LiquidHeight, double VesselDiameter );
		double CalculateHeadsLiquidVolume ( double LiquidHeight, double VesselDiameter );
		#endregion

	}

	/// <summary>
	/// This is the sizing and rating contract for a liquid seal drum. DoSizing finds the
	/// dimensions, while DoRating checks given dimensions through SufficientSize.
	/// </summary>
	public interface IBaseLiquidSeal {

		#region Properties
		double VesselLength { get; set; }
		double VesselDiameter { get; set; }
		/// <summary>
		/// LoverD is the length-to-diameter ratio that links VesselLength and VesselDiameter.
		/// </summary>
		double LoverD { get; set; }
		double VesselLengthTanTan { get; }

		/// <summary>
		/// Total seal pressure drop
		/// </summary>
		/// <remarks>
		/// Total pressure drop of the liquid seal
		/// </remarks>
		double SealDP { get; set; }
		
		/// <summary>
		/// The dip leg, header and elbow inputs set the liquid held in the seal leg.
		/// </summary>
		double USVacuumCapacity { get; set; }
		double SealDepth { get; set; }
		double DipLegHeight { get; set; }
		double DistDipLegtoDrumBot { get; set; }
		double DisSpaceMultiplier { get; set; }
		double HeaderDiameter { get; set; }
		double HeaderWallThickness { get; set; }
		/// <summary>
		/// ElbowCritEnabled and DropletCritEnabled switch sizing criteria on or off.
		/// </summary>
		bool ElbowCritEnabled { get; set; }
		double ElbowRadius { get; set; }
		bool DropletCritEnabled { get; set; }
	
		/// <summary>
		/// Critical Droplet Size Requirement
		/// </summary>
		/// <remarks>
		/// Critical droplet size that liquid seal was designed based on
		/// </remarks>
		double DropletSize { get; set; }
		/// <summary>
		/// The gas and liquid properties feed the droplet settling calculation.
		/// </summary>
		double GasDensity { get; set; }
		double LiquidDensity { get; set; }
		double GasViscosity { get; set; }
		double GasMassFlowRate { get; set; }
		double InletNozzleDiameter { get; set; }
		double OutletNozzleDiameter { get; set; }
		/// <summary>
		/// The position of the inlet nozzle is given as a fraction of the tangent length.
		/// </summary>
		double FractDistInNoztoVtan { get; set; }
		bool HeaderOnTop { get; set; }
		double VesselLiquidHeight { get; set; }
		double VesselLiquidVolume { get; }


		/// <summary>
		/// Liquid volume in dip leg (not considering elbow) [m3]
		/// </summary>
		double DipLegVolume { get; }

		/// <summary>
		/// Liquid height in dip leg (considering elbow) [m3]
		/// </summary>
		double DipLegLiquidHeight { get; }

		/// <summary>
		/// Header cross sectional area [m2]
		/// </summary>
		double HeaderCrossSecArea { get; }

		/// <summary>
		/// Vessel total cross sectional area [m2]
		/// </summary>
		double VesselTotalCrossSecArea { get; }
		/// <summary>
		/// These minimum values are paired with the actual values. SufficientSize compares each
		/// pair.
		/// </summary>
		double MinGasFlowArea { get; }
		double GasFlowArea { get; }
		double MinGasSpaceHeight { get; }
		double GasSpaceHeight { get; }
		double MinVesselLength { get; }
		double MinVesselDiameter { get; }
		bool SufficientSize { get; }
		double GasSuperficialVelocity { get; }

		/// <summary>
		/// Settling Height of Critical Droplet
		/// </summary>
		/// <remarks>
		/// critical droplet size that the selected design is appropriate for
		/// </remarks>
		double DropletSettlingHeight { get; }

		/// <summary>
		/// Settling velocity [m/s]
		/// corresponding to the droplet size
		/// </summary>
		double SettlingVelocity { get; }
		/// <summary>
		/// A droplet is separated when its settling time fits within the gas residence time over
		/// GasFlowPath.
		/// </summary>
		double DropletSettlingTime { get; }
		double MinimumGasFlowPath { get; }
		double GasFlowPath { get; }
		/// <summary>
		/// Pluggable calculators supply the head volume and settling velocity models.
		/// </summary>
		BaseHeadType HeadsLiquidCalculator { get; set; }
		BaseSettlingVelocity SettlingVelocityCalculator { get; set; }



		#endregion

		#region IBaseLiquidSeal Methods

		/// <summary>
		///  Calculator of liquid volume in dip leg (no elbow) [m3]
		/// </summary>
		/// <param name="LiquidDensity"></param>
		/// <param name="DipLegHeight"></param>
		/// <param name="HeaderDiameter"></param>
		/// <returns></returns>
		double DipLegVolumeCalculatorNoElbow ( double LiquidDensity, double DipLegHeight, double HeaderDiameter );


		/// <summary>
		/// Calculator of liquid height in dip leg or vice versa [m]
		/// </summary>
		/// <param name="LiquidDensity"></param>
		/// <param name="DipLegHeight"></param>
		/// <param name="HeaderDiameter"></param>
		/// <param name="ElbowLHtoHeaderBot"></param>
		/// <returns></returns>
		double DipLegVolumeCalculatorWithElbow ( double LiquidDensity, double DipLegHeight, double HeaderDiameter, double ElbowLHtoHeaderBot );

		/// <summary>
		/// Calculator of liquid volume in elbow [m3]
		/// </summary>
		/// <param name="ElbowLH"></param>
		/// <returns></returns>
		double ElbowLiquidVolumeCalculator ( double ElbowLH );

		/// <summary>
		/// Calculator of liquid height in elbow [m]
		/// </summary>
		/// <param name="ElbowLV"></param>
		/// <returns></returns>
		double ElbowLiquidHeightCalculator ( double ElbowLV );

		/// <summary>
		/// DoSizing and DoRating run either of the two modes on the same property set.
		/// </summary>
		void DoSizing ();
		void DoRating ();

		#endregion

	}

	/// <summary>
	/// IBaseMultiPointRadiation interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("557F45D0-4D9E-42c5-9196-918E5EA1CC79")] 
	public interface IBaseMultiPointRadiation : IRadiation {

		/// <summary>
		/// Burners sets the number of flame points modelled.
		/// </summary>
		int Burners { get; set; }    //******** Property

		double FlameBuoyancy { get; set; }    //******** Property

		double FlameLengthApi { get; set; }    //******** Property

		double MidPosition { get; set; }    //******** Property

		/// <summary>
		/// ShapeVector and MidPointVector give the flame geometry as arrays of points.
		/// </summary>
		fsePoint[] ShapeVector { get; }    //******** Property

		fsePoint[] MidPointVector { get; }    //******** Property

		string TipType { get; set; }    //******** Property

	}

	/// <summary>
	/// IBaseSettlingVelocity interface
	/// </summary>
	public interface IBaseSettlingVelocity {

		/// <summary>
		/// The settling model is invertible. CalculateDropletSize is the reverse of
		/// CalculateSettlingVelocity.
		/// </summary>
		double DropletSize { get; set; }

		double GasDensity { get; set; }

		double GasViscosity { get; set; }

		double LiquidDensity { get; set; }

		double SettlingVelocity { get; set; }

		double CalculateSettlingVelocity ( double DropletSize );

		double CalculateDropletSize ( double SettlingVelocity );
	}

	/// <summary>
	/// IBaseTransmissivity interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("2E857DFB-30A9-4427-A00A-39DA72AE03E8")]
	public interface IBaseTransmissivity {

		#region IBaseTransmissivity methods

		/// <summary>
		/// Calculate returns the transmissivity at a distance, and Min and Max cover the values
		/// seen.
		/// </summary>
		double Calculate (double Dist);

		void PreCalculate ();

		double MinTransmissivity { get; }    //******** Property

		double MaxTransmissivity { get; }    //******** Property

		#endregion
	}

	/// <summary>
	/// This is the contract for knock-out vessel sizing and rating. The liquid volumes, levels and
	/// nozzle velocities together decide SufficientCapacity.
	/// </summary>
	public interface IBaseVessel {

		#region Properties
		double DropletSize { get; set; }
		double GasDensity { get; set; }
		double GasViscosity { get; set; }
		double LiquidDensity { get; set; }
		double GasMassFlowRate { get; set; }
		double LiquidMassFlowRate { get; set; }
		double PumpOutMassFlowRate { get; set; }
		double LiquidHoldUpTime { get; set; }
		double LiquidLevel { get; set; }
		double InitialLiquidLevel { get; set; }
		double MaximumAllowedLiquidLevel { get; set; }
		/// <summary>
		/// The velocity limits on the nozzles bound the nozzle diameters.
		/// </summary>
		double MaxInletNozzleVelocity { get; set; }
		double MaxOutletNozzleVelocity { get; set; }
		double InletNozzleDiameter { get; set; }
		double OutletNozzleDiameter { get; set; }
		double VesselLength { get; set; }
		double VesselDiameter { get; set; }
		double LoverD { get; set; }
		double InitialLoverD { get; set; }

		/// <summary>
		/// Tangent to tangent vessel length
		/// </summary>
		double VesselLengthTanTan { get; set; }
		/// <summary>
		/// The path and volume properties are writable so that the solver can set them.
		/// </summary>
		double GasFlowPath { get; set; }
		double SlopDrainLiquidVolume { get; set; }
		double HoldUpLiquidVolume { get; set; }
		double PumpOutLiquidVolume { get; set; }
		double TotalLiquidVolume { get; set; }
		double SolverLiquidVolume { get; set; }
		double TotalCrossSecArea { get; set; }
		double LiquidCrossSecArea { get; set; }
		double GasCrossSecArea { get; set; }
		double GasSuperficialVelocity { get; set; }

		/// <summary>
		/// Settling Height of Critical Droplet
		/// </summary>
		double DropletSettlingHeight { get; set; }

		/// <summary>
		/// Settling velocity [m/s] corresponding to droplet size
		/// </summary>
		double SettlingVelocity { get; set; }
		double DropletSettlingTime { get; set; }
		double MinimumGasFlowPath { get; set; }
		double MinimumVesselLength { get; set; }

		/// <summary>
		/// SufficientCapacity is the pass or fail result of rating.
		/// </summary>
		bool SufficientCapacity { get; set; }

		double ExtraTimeLiquidHoldUp { get; set; }
		double VesselVolume { get; set; }

		/// <summary>
		/// The head and settling calculators are pluggable, as they are in the liquid seal.
		/// </summary>
		BaseHeadType HeadsLiquidVolumeCalculator { get; set; }
		BaseSettlingVelocity SettlingVelocityCalculator { get; set; }
		#endregion

		/// <summary>
		/// The nozzle diameter and velocity are converted through the volumetric flow rate.
		/// </summary>
		double NozzleDiameterFromVelocity(double VolumetricFlowRate, double NozzleVelocity);
		double NozzleVelocityFromDiameter(double VolumetricFlowRate,double NozzleDiameter);
		/// <summary>
		/// CalculateLiquidHeight and CalculateLiquidVolume are inverse conversions.
		/// </summary>
		double CalculateLiquidHeight ( double LiquidVolume );
		double CalculateLiquidVolume ( double LiquidHeight );
		void DoSizing ();
		void DoRating ();

	}

	/// <summary>
	/// IBrzustowskiFlameLength interface
	/// </summary>
	public interface IBrzustowskiFlameLength {

		#region IBrzustowskiFlameLengthmethods

		/// <summary>
		/// LEL is the lower explosive limit used by the Brzustowski model.
		/// </summary>
		double LEL { get; set; }    //******** Property
		#endregion
		
	}

	/// <summary>
	/// IBrzustowskiRadiation interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("1D6CF66C-0E02-4e55-9985-D9B95A4EE6E7")]
	public interface IBrzustowskiRadiation {

		#region IBrzustowskiRadiation methods

		double LEL { get; set; }    //******** Property
		#endregion
		
	}

	/// <summary>
	/// IConicFrustum3D interface
	/// </summary>
	public interface IConicFrustum3D {

		#region IConicFrustum3D methods

		/// <summary>
		/// The frustum is set by its base and top diameters and its length.
		/// </summary>
		double DiameterBase { get; set; }    //******** Property

		double DiameterTop { get; set; }    //******** Property

		double Length { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// IConstantExitVelocity interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("D8A7A1E6-B6AF-4bd4-B6A8-C09058A396F3")]
	public interface IConstantExitVelocity {

		#region IConstantExitVelocity methods

		/// <summary>
		/// User values replace the calculated exit conditions in the constant-velocity model.
		/// </summary>
		double UserDensity { get; set; }    //******** Property

		double UserMachNo { get; set; }    //******** Property

		double UserSourceDiam { get; set; }    //******** Property

		double UserVelocity { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// IConstantFractionHeatRadiated interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("DEDA3ACD-E1A9-4906-B491-D50F7C8AF9F7")]
	public interface IConstantFractionHeatRadiated {
		#region Constant Fraction Heat Radiated methods
		/// <summary>
		/// Value is write-only and fixes the fraction radiated.
		/// </summary>
		double Value { set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// IConstantTransmissivity interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("1E07B74F-7932-4a38-AD9F-368D0F2D2EBF")]
	public interface IConstantTransmissivity {

		#region IConstantTransmissivity methods

		/// <summary>
		/// The constant transmissivity ignores distance.
		/// </summary>
		double Value { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// ICube3D interface
	/// </summary>
	public interface ICube3D {

		#region ICube3D methods

		double Length { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// ICylinder3D interface
	/// </summary>
	public interface ICylinder3D {

		#region ICylinder3D methods

		double Diameter { get; set; }    //******** Property

		double Length { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// IDOMWaterScreen interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("ECCD6D0E-BA3C-41a6-B80E-B5EEC45CA96C")] 
	
	public interface IDOMWaterScreen {

		#region IDOMWaterScreen methods
		/// <summary>
		/// The water screen is described by its droplet and layer properties.
		/// </summary>
		double DropletDiameter { get; set; }    //******** Property

		double Thickness { get; set; }    //******** Property

		double FlameTemperature { get; set; }    //******** Property
		double Concentration { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// IEngine interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("0C85ED32-427F-483b-B985-397626BAC7E2")]
	public interface IEngine {

		#region IEngine methods

		bool Run ();

		#endregion

	}

	/// <summary>
	/// IFace3D interface
	/// </summary>
	public interface IFace3D {

		#region IFace3D methods

		/// <summary>
		/// The face geometry operations work on public-axis points.
		/// </summary>
		double Area ();

		fsePoint Centroid { get; }    //******** Property

		/// <summary>
		/// InterceptsLine tests the segment from Srce to Dest, and the result is written into
		/// Intercept.
		/// </summary>
		bool InterceptsLine ( fsePoint Srce, fsePoint Dest, fsePoint Intercept );

		void MoveBy ( double X, double Y, double Z );

		fseVector Normal ();

		fsePoint Point ( int Idx );

		void RotateX ( double ang );

		/// <summary>
		/// These overloads rotate about pnt, while the others use a default centre.
		/// </summary>
		void RotateX ( double ang, fsePoint pnt );

		void RotateY ( double ang );

		void RotateY ( double ang, fsePoint pnt );

		void RotateZ ( double ang );

		void RotateZ ( double ang, fsePoint pnt );

		#endregion

	}

	/// <summary>
	/// IFlaresimAPIFlameLength interface
	/// </summary>
	public interface IFlaresimAPIFlameLength : IBaseFlameLength {

		#region IFlaresimAPIFlameLength methods

		/// <summary>
		/// Buoyancy and MachNumber are read-only results of the API flame length.
		/// </summary>
		double Buoyancy { get; }    //******** Property

		double MachNumber { get; }    //******** Property
		#endregion
		
	}

	/// <summary>
	/// IFlaresimExitVelocity interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("E5B17BC0-77F2-4912-833D-D7541E7A308B")]
	public interface IFlaresimExitVelocity {

		#region IFlaresimExitVelocity methods

		/// <summary>
		/// TipObject supplies the tip data for the exit velocity.
		/// </summary>
		fswTip TipObject { get; set; }    //******** Property
		#endregion

	}

	/// <summary>
	/// IFlowElement interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("5F6D28CA-DFDD-464c-BD67-4FF0C240DD48")]
	public interface IFlowElement {

		#region IFlowElement methods

		/// <summary>
		/// Connect links one of this element's ports to a port on another element.
		/// </summary>
		void Connect ( FlowElement.PortEnum Port, FlowElement TargetElement, FlowElement.PortEnum TargetPort );

		void Disconnect ( FlowElement.PortEnum Port );

		/// <summary>
		/// The forward and reverse passes carry properties and pressures through the network.
		/// </summary>
		void ForwardPropertyCalculate ();

		FlowPort InletPort { get; }    //******** Property

		FlowPort OutletPort { get; }    //******** Property

		void ReplacePort ( FlowPort oldPort, FlowPort newPort );

		void ReversePressureCalculate ();

		FlowPort[] Ports { get; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// IFlowPort interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("32EC2D9C-4172-4be8-BC68-226B4C4E30CB")]
	public interface IFlowPort {

		#region IFlowPort methods

		/// <summary>
		/// These are the stream state values carried on a port.
		/// </summary>
		double CpCv { get; set; }    //******** Property

		double Density { get; set; }    //******** Property

		double Diameter { get; set; }    //******** Property

		double MolWt { get; set; }    //******** Property

		double StaticPressure { get; set; }    //******** Property

		double Temperature { get; set; }    //******** Property

		double TotalPressure { get; set; }    //******** Property

		double Velocity { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// ILongWaterScreen interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("ECCD6D0E-BA3C-41a6-B80E-B5EEC45CA96C")] 
	public interface ILongWaterScreen {

		#region ILongWaterScreen methods

		double DropletVelocity { get; set; }    //******** Property

		double FilmThickness { get; set; }    //******** Property

		double FlameTemperature { get; set; }    //******** Property

		/// <summary>
		/// The vector and matrix items are read by index.
		/// </summary>
		double GetTemperatureVectorItem ( int Idx );

		double GetThicknessVectorItem ( int Idx );

		double GetTranmissivityMatrixItem ( int Idx, int Jdx );

		/// <summary>
		/// Mode selects how the long water screen is calculated.
		/// </summary>
		LongWaterScreen.CalculationMode Mode { get; set; }    //******** Property

		int NozzleCount { get; set; }    //******** Property

		double NozzleDiameter { get; set; }    //******** Property

		double UserFilmThickness { get; set; }    //******** Property

		double WaterFlow { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// IMultiVariableFunction interface
	/// </summary>
	/// <remarks>
	/// Generic interface for functions - mostly for use with solver support class
	/// </remarks>
	public interface IMultiVariableFunction {

		#region IMultiVariableFunction methods

		/// <summary>
		/// Eval takes a point in many variables and returns one value for the solver.
		/// </summary>
		double Eval ( double[] x );

		#endregion
		
	}

	/// <summary>
	/// IObjectBase interface
	/// </summary>
	public interface IObjectBase {

		#region IObjectBase methods

		/// <summary>
		/// Name is the display name of the object.
		/// </summary>
		string Name { get; }    //******** Property

		#endregion
		
	}
	/// <summary>
	/// IRadiation interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("E84C71CE-0E3F-44b8-B1AD-43C22B8F3FE5")]
	public interface IRadiation {

		#region IRadiation methods

		/// <summary>
		/// Tip, the ambient conditions and the pluggable calculators set up a radiation
		/// calculation.
		/// </summary>
		fswTip Tip { get; set; }    //******** Property

		double AirTemperature { get; set; }    //******** Property

		double AtmPressure { get; set; }    //******** Property

		/// <summary>
		/// Calculate works on the target and shields by reference and returns whether it succeeded.
		/// </summary>
		bool Calculate ( ref Receptor3D Target, ref Shield3DCollection Shields );

		bool ClearResults ();

		double CpCv { get; set; }    //******** Property

		/// <summary>
		/// Each calculator is a separate model that is plugged in.
		/// </summary>
		BaseExitVelocity ExitVelocityCalculator { get; set; }    //******** Property

		int FlameElements { get; set; }    //******** Property

		/// <summary>
		/// FlameStart, FlameEnd and FlameLength are results of the calculation.
		/// </summary>
		fsePoint FlameEnd { get; }    //******** Property

		double FlameLength { get; }    //******** Property

		fsePoint FlameStart { get; }    //******** Property

		double FlameTemperature { get; set; }    //******** Property

		BaseFractionHeatRadiated FractionHeatRadiatedCalculator { get; set; }    //******** Property

		bool GetAdditionalInput ();

		double HeatFlux { get; }    //******** Property

		/// <summary>
		/// HeatingValue and MassFlow are arrays, with one entry per stream.
		/// </summary>
		double[] HeatingValue { get; }    //******** Property

		double InletPressure { get; set; }    //******** Property

		double InletTemperature { get; set; }    //******** Property

		double LengthFactor { get; set; }    //******** Property

		double[] MassFlow { get; }    //******** Property

		double MolWt { get; set; }    //******** Property

		/// <summary>
		/// PreCalculate returns false when the setup is invalid.
		/// </summary>
		bool PreCalculate ();

		double TipAngle { get; set; }    //******** Property

		fsePoint TipLocation { get; set; }    //******** Property

		double TipOrientation { get; set; }    //******** Property

		BaseTransmissivity TransmissivityCalculator { get; set; }    //******** Property

		double WindAngle { get; set; }    //******** Property

		double WindSpeed { get; set; }    //******** Property

		BaseFlameLength FlameLengthCalculator { get; set; }    //******** Property

		/// <summary>
		/// CheckShieldIntercept tests the shields in ShieldCollection.
		/// </summary>
		bool CheckShieldIntercept ( );
		Shield3DCollection ShieldCollection { get; set; }
		#endregion

	}

	/// <summary>
	/// IShield3D interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("6DB4B795-321D-49c1-BE2A-38A42D0694C6")]
	public interface IShield3D {

		#region IShield3D methods

		/// <summary>
		/// Inactive shields are skipped.
		/// </summary>
		bool Active { get; set; }    //******** Property

		void AddPoint ( fsePoint Pnt );

		/// <summary>
		/// MakeCircle builds a shield outline from Elements points on the given Radius.
		/// </summary>
		void MakeCircle ( double Radius, int Elements );

		void MoveTo ( double X, double Y, double Z );

		void RemoveAllPoints ();

		void RemovePoint ( int Idx );

		void RotateX ( double Angle );

		void RotateX ( double Angle, fsePoint Ref );

		void RotateY ( double Angle );

		void RotateY ( double Angle, fsePoint Ref );

		void RotateZ ( double Angle );

		void RotateZ ( double Angle, fsePoint Ref );

		/// <summary>
		/// The shield reduces radiation and noise by separate factors.
		/// </summary>
		double Transmissivity ();

		BaseTransmissivity TransmissivityCalculator { get; set; }    //******** Property

		double NoiseTransmissivity { get; set; }    //******** Property

		#endregion
		
	}

	/// <summary>
	/// IShield3DCollection interface
	/// </summary>
	[ComVisible(false), System.Runtime.InteropServices.Guid("9522A45B-54D8-40d5-8531-2AF7F84C16EF")]
	public interface IShield3DCollection {

		#region IShield3DCollection methods

		/// <summary>
		/// The collection works on concrete Shield3D items.
		/// </summary>
		int Add ( Shield3D item );

		void Insert ( int index, Shield3D item );

		void Remove ( Shield3D item );

		/// <summary>
		/// Transmissivity combines the shields crossed along the segment from Pnt1 to Pnt2.
		/// </summary>
		double Transmissivity(double FlameTemp, fsePoint Pnt1, fsePoint Pnt2);
		double NoiseTransmissivity(fsePoint Pnt1, fsePoint Pnt2);

		#endregion

	}

}
