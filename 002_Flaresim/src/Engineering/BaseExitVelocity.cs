using System;
using Flaresim.ErrorHandling;

namespace Flaresim.Engineering
{
	#region Interface
	/// <summary>
	/// Interface for the BaseExitVelocity class.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.
		 ComInterfaceType.InterfaceIsDual)]
	public interface IBaseExitVelocity
	{   
		double SourceDiameter{get;set;}
		double Diameter{get;set;}
		double Opening{get;set;}
		double InletPressure{get;set;}
		double InletTemperature{get;set;}
		double MolWt{get;set;}
		double CpCv{get;set;}
		double AtmPressure{get;set;}
		double AtmTemperature{get;set;}
		double MassFlow{get;set;}
		double JetVelocity{get;}         //At temperature of T = InletTemperature
		double MachNo{get;set;}
		double Velocity{get;set;}
		double Density{get;}		

		bool IsChoked{get;}
		void PreCalculate();
		void Calculate(ref double Velocity, 
			ref double JetVelocity, ref double MachNo, ref double Diameter, ref double Density);
	}
	#endregion
	/// <summary>
	/// This is an abstract class used to calculate the velocity for
	/// leaking fluids trought a hole. It can be used for pressure 
	/// relief as well.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.Guid("EB50357C-561A-47a0-B2DF-3AAE31767E2B")]	
	public abstract class BaseExitVelocity: IBaseExitVelocity
	{


		#region Private or Protected Fields
		//Equipment data

		//Pipeline equipment information
		protected double mAtmPres = Constants.Defines.UNKNOWN;	//Atmospheric pressure (barg)
		/// <summary>
		/// Units of atmospheric pressure are barg, consistent with the inlet pressure.
		/// </summary>
		protected double mAtmTemp = Constants.Defines.UNKNOWN;	//Atmospheric Temperature
		protected double mCpCv = Constants.Defines.UNKNOWN;	//Cp/Cv ratio
		protected double mDensity = Constants.Defines.UNKNOWN;	//Leak Vapour density at atmospheric temperature
		protected double mDiameter = Constants.Defines.UNKNOWN;//Jet diameter
		protected double mInletPressure = Constants.Defines.UNKNOWN;	//Leak pressure (barg)
		protected double mInletTemperature = Constants.Defines.UNKNOWN;//Inlet Temperature
		protected double mMachNo = Constants.Defines.UNKNOWN;	//Mach Number
		protected double mMassFlow = Constants.Defines.UNKNOWN;//Mass Flow
		protected double mMolWt =Constants.Defines.UNKNOWN;	//Molecular weight
		/// <summary>
		/// Opening is a fraction of the hole area in the range 0 to 1.
		/// </summary>
		protected double mOpening = Constants.Defines.UNKNOWN;	//Fractional hole opening [0,1]
		protected double mSourceDiam=Constants.Defines.UNKNOWN;//Source pipe diameter
		protected double mVelocity = Constants.Defines.UNKNOWN;	//Vapour Velocity
		/// <summary>
		/// Jet velocity and density are read-only here and are set only by the derived Calculate.
		/// </summary>
		protected double mJetVelocity = Constants.Defines.UNKNOWN;//Jet velocity at temperature of T=InletTemperature
		#endregion

		#region Constructors
		public BaseExitVelocity()
		{
		}
		
		public BaseExitVelocity(double Diameter, double Opening)
		{
		   mDiameter = Diameter;
		   mOpening = Opening;
		}//End of constructor
		#endregion

		#region Properties
		
		public double AtmPressure
		{
			get{return mAtmPres;}
			set{mAtmPres = value;}
		}//End of AtmPressure

		public double AtmTemperature
		{
			get{return mAtmTemp;}
			set{mAtmTemp = value;}
		}//End of AtmTemperature

		public double CpCv
		{
			get{return mCpCv;}
			set{mCpCv = value;}
		}//End of CpCv

		public double Diameter
		{
			get{return mDiameter;}
			set{mDiameter = value;}
		}//End of Diameter

		public double InletPressure
		{
			get{return mInletPressure;}
			set{mInletPressure = value;}
		}//End of InletPressure

		public double InletTemperature
		{
			get{return mInletTemperature;}
			set{mInletTemperature = value;}
		}//End of InletTemperature

		public double MachNo
		{
			get{return mMachNo;}
			set{mMachNo = value;}
		}

		public double MassFlow
		{
			get{return mMassFlow;}
			set{mMassFlow = value;}
		}//End of MassFlow
		
		public double MolWt
		{
			get{return mMolWt;}
			set{mMolWt = value;}
		}//End of MolWt

		public double Opening
		{
			get{return mOpening;}
			set{mOpening = value;}
		}//End of Opening

		public double SourceDiameter
		{
			get{return mSourceDiam;}
			set{mSourceDiam = value;}
		}//End of SourceDiameter
		
		public double Velocity
		{
			get{return mVelocity;}
			set{mVelocity = value;}
		}//End of Velocity

		/// <summary>
		/// Velocity of the releasing fluid at a temperature of T=InletTemperature.
		/// </summary>
		public double JetVelocity
		{
			get{return mJetVelocity;}
		}//End of JetVelocity

		/// <summary>
		/// Density of the releasing fluid at the calculated temperature (T=InletTemperature).
		/// </summary>
		public double Density
		{
			get{return mDensity;}
		}//End of Density
		#endregion
		#region Public Methods
		public abstract void PreCalculate();

		/// <summary>
		/// Derived classes return velocity, jet velocity, Mach number, diameter and density through
		/// the ref arguments.
		/// </summary>
		public abstract void Calculate(ref double Velocity, 
			ref double JetVelocity, ref double MachNo, ref double Diameter, ref double Density);
		#endregion
		#region Virtual Methods
		/// <summary>
		/// Tells whether the release is at sonic (choked) conditions; defined by each derived
		/// class.
		/// </summary>
		public abstract bool IsChoked{get;}
		#endregion
	}//End of BaseExitVelocity
}//End of namespace Flaresim.Engineering
