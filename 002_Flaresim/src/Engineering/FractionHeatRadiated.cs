using System;
using System.Runtime.InteropServices;
using Flaresim.Math;

namespace Flaresim.Engineering
{
	#region Class Definition

	/// <summary>
	/// This is the base class of fraction of heat radiated calculations. 
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.Guid("37280A90-2D19-45cf-B0BF-CCCC89B4460E")]

	public abstract class BaseFractionHeatRadiated: IBaseFractionHeatRadiated
	{
		#region Instance Fields
		private double mAssistCorrection = Constants.Defines.UNKNOWN;
		private double mHpLpCorrection = Constants.Defines.UNKNOWN;
		private double mJetMach = Constants.Defines.UNKNOWN;
		private double mJetVelocity = Constants.Defines.UNKNOWN;
		private double mMaxValue = Constants.Defines.UNKNOWN;
		private double mMinValue = Constants.Defines.UNKNOWN;
		private double mMolWt = Constants.Defines.UNKNOWN;
		private double mSaturation = Constants.Defines.UNKNOWN;
		private string mTipType = string.Empty;
        private fswFluid mTipFluid = null;
        private fswTip mTip = null;
        private dimnumber[] mTipMassFlow = null;
        private dimnumber mTipDiam = null;
		#endregion

		#region Constructor
		public BaseFractionHeatRadiated()
		{
			//Defaults
			mAssistCorrection = 1;
			mHpLpCorrection = 1;
			mJetMach = 0;
			mJetVelocity = 0;
			// Derived classes may limit the radiated fraction to between 0.01 and 1 by default.
			mMaxValue = 1;
			mMinValue = 0.01;
			// Default molecular weight of 16.
			mMolWt = 16;
			mTipType = "";
            mTipFluid = null;
            mTip = null;
		}
		#endregion

		#region Public Methods

		public double AssistCorrection
		{
			get
			{
				return mAssistCorrection;
			}
			set
			{
				mAssistCorrection = value;
			}
		}//End of AssistCorrection

		public double HpLpCorrection
		{
			get
			{
				return mHpLpCorrection;
			}
			set
			{
				mHpLpCorrection = value;
			}
		}//End of HpLpCorrection

		/// <summary>
		/// Factor 1 + S/(P+S); e.g. primary 3 and secondary 1 give 1.25. With both flows zero the
		/// division yields NaN, not an exception, and the fallback of 1 is used.
		/// </summary>
		public static double CalculateHpLpFactor(double PrimaryFlow, double SecondaryFlow)
		{
			double Aux=Constants.Defines.UNKNOWN;
			double Ret=Constants.Defines.UNKNOWN;
			try
			{
				Aux = SecondaryFlow/(PrimaryFlow+SecondaryFlow);
				Ret = double.IsNaN(Aux) ? 1 : 1+Aux;
			}
			catch(Exception)
			{
				Ret = 1;
			}
			return Ret;
		}//End of CalculateHpLpFactor
		
		/// <summary>
		/// Overall correction is the product of the assist and HP/LP corrections; with the defaults
		/// it is 1.
		/// </summary>
		public double CorrectionFactor
		{
			get
			{
				double Ret=Constants.Defines.UNKNOWN;
				try
				{
					Ret = mAssistCorrection*mHpLpCorrection;
				}
				catch(Exception)
				{
					Ret = 1;
				}
				return Ret;
			}
		}//End of CorrectionFactor

		public double JetMach
		{
			get
			{
				return mJetMach;
			}
			set
			{
				mJetMach = value;
			}
		}//End of JetMach

		public double JetVelocity
		{
			get
			{
				return mJetVelocity;
			}
			set
			{
				mJetVelocity = value;
			}
		}//End of JetVelocity

		public double MaxValue
		{
			get
			{
				return mMaxValue;
			}
			set
			{
				mMaxValue = value;
			}
		}//End of MaxValue

		public double MinValue
		{
			get
			{
				return mMinValue;
			}
			set
			{
				mMinValue = value;
			}
		}//End of MinValue

		public double MolWt
		{
			get
			{
				return mMolWt;
			}
			set
			{
				mMolWt = value;
			}
		}//End of MolWt

		/// <summary>
		/// This method assigns the pre-calculated values to all the common member variables
		/// in the fraction heat radiated calculation classes. 
		/// </summary>
		public virtual bool PreCalculate()
		{
			return true;
		}
		

		public double Saturation
		{
			get
			{
				return mSaturation;
			}
			set
			{
				mSaturation = value;
			}
		}//End of Saturation

		public string TipType
		{
			get
			{
				return mTipType;
			}
			set
			{
				mTipType = value;
			}
		}//End of TipType

        /// <summary>
        /// Derived classes return the fraction of heat radiated used in the heat flux calculation.
        /// </summary>
        public abstract double Calculate();

        public fswFluid TipFluid
        {
            get { return mTipFluid; }
            set { mTipFluid = value; }
        }

        public fswTip Tip
        {
            get { return mTip; }
            set { mTip = value; }
        }

        public dimnumber[] TipMassFlow
        {
            get { return mTipMassFlow; }
            set { mTipMassFlow = value; }
        }

        public dimnumber TipDiam
        {
            get { return mTipDiam; }
            set { mTipDiam = value; }
        }
        #endregion

    }//End of BaseFractionHeatRadiated
	#endregion
}
