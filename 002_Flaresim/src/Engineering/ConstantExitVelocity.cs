/*
 * An exit-velocity model that computes nothing. Calculate copies values already held in inherited
 * state into its ref arguments, PreCalculate does nothing, and IsChoked always reports false.
 */
namespace Flaresim.Engineering
{
	using System;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Constant exit velocity class
	/// </summary>
	[ComVisible(false)] 
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("23431C96-D68C-4092-8AF9-F04E7475731B")]
	public class ConstantExitVelocity : Flaresim.Engineering.BaseExitVelocity, Flaresim.Engineering.IConstantExitVelocity
	{
		/// <summary>
		/// This value is kept only in this field; Calculate reports the inherited mDensity, not
		/// this value.
		/// </summary>
		private double mUserDensity = Constants.Defines.UNKNOWN;

		public ConstantExitVelocity()
		{

		}
		
		public override void Calculate(ref double Velocity, ref double JetVelocity, ref double MachNo, ref double Diameter, ref double Density)
		{
			// The outputs come straight from inherited fields, so they must be set before this
			// call, for example through the User properties below.
			Velocity = mVelocity;
			JetVelocity = mJetVelocity;
			MachNo = mMachNo;
			Density = mDensity;
			Diameter = mSourceDiam;
		}
		
		public override bool IsChoked
		{
			get
			{
				return false;
			}
		}
	
		public override void PreCalculate()
		{
		}

		/// <summary>
		/// storage property
		/// </summary>
		public double UserDensity
		{
			get
			{
				return mUserDensity;
			}
			set
			{
				mUserDensity = value;
			}
		}
		/// <summary>
		/// storage property
		/// </summary>
		public double UserMachNo
		{
			get
			{
				// UserMachNo, UserSourceDiam and UserVelocity read and write the inherited MachNo,
				// SourceDiameter and Velocity properties directly.
				return MachNo;
			}
			set
			{
				MachNo = value;
			}
		}
		/// <summary>
		/// storage property
		/// </summary>
		public double UserSourceDiam
		{
			get
			{
				return SourceDiameter;
			}
			set
			{
				SourceDiameter = value;
			}
		}
		/// <summary>
		/// storage property
		/// </summary>
		public double UserVelocity
		{
			get
			{
				return Velocity;
			}
			set
			{
				Velocity = value;
			}
		}
	}
}
