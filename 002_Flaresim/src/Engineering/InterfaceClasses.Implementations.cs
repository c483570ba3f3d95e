using System;

namespace Flaresim.Engineering {
	/// <summary>
	/// IAPISettlingVelocity interface
	/// </summary>
	public interface IAPISettlingVelocity {
	}

	/// <summary>
	/// IChamberlainExitVelocity interface
	/// </summary>
	public interface IChamberlainExitVelocity {
	}

	/// <summary>
	/// IChamberlainFractionHeatRadiated interface
	/// </summary>
	public interface IChamberlainFractionHeatRadiated {
	}

	/// <summary>
	/// IChamberlainRadiation interface
	/// </summary>
	public interface IChamberlainRadiation {

		#region IChamberlainRadiation methods

		/// <summary>
		/// All members here are read-only, so an implementation exposes these values and callers
		/// cannot assign them.
		/// </summary>
		double Alpha { get; }    //******** Property

		ConicFrustum3D Frustum { get; }    //******** Property

		double FrustumLength { get; }    //******** Property

		double FrustumW1 { get; }    //******** Property

		double FrustumW2 { get; }    //******** Property

		double LiftOff { get; }    //******** Property

		double SEP { get; }    //******** Property

		#endregion

	}

	/// <summary>
	/// ICookFractionHeatRadiated interface
	/// </summary>
	public interface ICookFractionHeatRadiated {
	}

	/// <summary>
	/// IEllipHeads interface
	/// </summary>
	public interface IEllipHeads {
	}

	/// <summary>
	/// IFlaresimFlameLength interface
	/// </summary>
	public interface IFlaresimFlameLength {
	}

	/// <summary>
	/// IFlatHeads interface
	/// </summary>
	public interface IFlatHeads {
	}

	/// <summary>
	/// IFlowContraction interface
	/// </summary>
	public interface IFlowContraction {
	}

	/// <summary>
	/// IFlowExit interface
	/// </summary>
	public interface IFlowExit {
	}

	/// <summary>
	/// IFlowExpansion interface
	/// </summary>
	public interface IFlowExpansion {
	}

	/// <summary>
	/// IFlowMolecularSeal interface
	/// </summary>
	public interface IFlowMolecularSeal {
	}

	/// <summary>
	/// IFlowPipe interface
	/// </summary>
	public interface IFlowPipe {

		#region IFlowPipe methods

		/// <summary>
		/// Unlike the Chamberlain members, these have setters, so an implementation must accept
		/// assignment.
		/// </summary>
		double Diameter { get; set; }    //******** Property

		double Length { get; set; }    //******** Property

		double Roughness { get; set; }    //******** Property

		#endregion

	}

	/// <summary>
	/// IGPSASettlingVelocity interface
	/// </summary>
	public interface IGPSASettlingVelocity {
	}

	/// <summary>
	/// IGenericPipeFractionHeatRadiated interface
	/// </summary>
	public interface IGenericPipeFractionHeatRadiated {
	}

	/// <summary>
	/// IHemiHeads interface
	/// </summary>
	public interface IHemiHeads {
	}

	/// <summary>
	/// IHighEfficiencyFractionHeatRadiated interface
	/// </summary>
	public interface IHighEfficiencyFractionHeatRadiated {
	}

	/// <summary>
	/// IHorizontalLiquidSeal interface
	/// </summary>
	public interface IHorizontalLiquidSeal {

		#region IHorizontalLiquidSeal methods

		/// <summary>
		/// In both seal interfaces Sizing returns a double and Rating returns nothing. This differs
		/// from the vessel interfaces, whose Rating returns a double.
		/// </summary>
		double Sizing ();

		void Rating ();

		#endregion

	}

	/// <summary>
	/// IHorizontalVessel interface
	/// </summary>
	public interface IHorizontalVessel {

		#region IHorizontalVessel methods

		/// <summary>
		/// The three horizontal vessel interfaces declare the same Rating but are separate types. A
		/// class is usable through each only if it implements each.
		/// </summary>
		double Rating ();

		#endregion

	}

	/// <summary>
	/// IHorizontalVessel1inx2out interface
	/// </summary>
	public interface IHorizontalVessel1inx2out {

		#region IHorizontalVessel1inx2out methods

		double Rating ();

		#endregion

	}

	/// <summary>
	/// IHorizontalVessel2inx1out interface
	/// </summary>
	public interface IHorizontalVessel2inx1out {

		#region IHorizontalVessel2inx1out methods

		double Rating ();

		#endregion

	}

	/// <summary>
	/// IStrictAPIFlameLength interface
	/// </summary>
	public interface IStrictAPIFlameLength {
	}

	/// <summary>
	/// ITanFractionHeatRadiated interface
	/// </summary>
	public interface ITanFractionHeatRadiated {
	}

	/// <summary>
	/// IVerticalLiquidSeal interface
	/// </summary>
	public interface IVerticalLiquidSeal {

		#region IVerticalLiquidSeal methods

		double Sizing ();

		void Rating ();

		#endregion

	}

	/// <summary>
	/// IVerticalVessel interface
	/// </summary>
	public interface IVerticalVessel {

		#region IVerticalVessel methods

		/// <summary>
		/// Only the vertical vessel has both Sizing and Rating, and both return a double.
		/// </summary>
		double Sizing ();

		double Rating ();

		#endregion

	}
}
