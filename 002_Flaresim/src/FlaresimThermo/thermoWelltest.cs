/*
 * Stores a crude oil's gravity and Watson K (UOPK) inputs, fills in the fluid's molecular weight,
 * heating value and critical properties, and answers pressure-temperature queries from these
 * values. The three density inputs are linked: editing API gravity, specific gravity or standard
 * density defaults the other two through UpdateDensity. InitialiseFluid must run before any
 * property query. It sets the reference temperature, the boiling-point value and the critical
 * constants that MassDensity, Zfactor and SpeedOfSound read. Values it calculates are marked as
 * calculated, so ClearResults can reset them without touching user-entered ones. Phase, transport
 * and enthalpy queries return UNKNOWN or NaN.
 */
using System;
using System.Xml.Linq;
using System.Windows.Forms;
using Flaresim.FlaresimThermo;

namespace Flaresim.FlaresimThermo
{
	public class thermoWelltest:thermoBase
	{
		/// <summary>
		/// Multiplies specific gravity to give standard density, and divides standard density to
		/// give specific gravity, in UpdateDensity.
		/// </summary>
		private const double STANDARDDENSITY = 999.012;
		private viewThermoWelltest _theView;
		private dimnumber _apiGravity, _sg, _stdDensity, _UOPK;
		private double _molWt,_lhv, _tref, _pref,_tc,_pc,_avbp;
		/// <summary>
		/// Only the three density inputs get the UpdateDensity callback; UOPK has none, so changing
		/// it defaults nothing. InitThermoVars is called last so that it registers fields that
		/// already exist.
		/// </summary>
		public thermoWelltest(fswFluid TheFluid):base(TheFluid)
		{
			_apiGravity=new dimnumber(TheFluid,fswFlaresim.UnitMgr.UnitLess,Constants.Defines.UNKNOWN,5,65,
				new dimnumber.notifyUpdate(UpdateDensity)); 
			_sg=new dimnumber(TheFluid,fswFlaresim.UnitMgr.UnitLess,Constants.Defines.UNKNOWN,0.4,1.1,
				new dimnumber.notifyUpdate(UpdateDensity)); 
			_stdDensity=new dimnumber(TheFluid,fswFlaresim.UnitMgr.Density,Constants.Defines.UNKNOWN,400,1100,
				new dimnumber.notifyUpdate(UpdateDensity)); 
			_UOPK=new dimnumber(TheFluid,fswFlaresim.UnitMgr.UnitLess, Constants.Defines.UNKNOWN,9,14);
			InitThermoVars();
		}
		public override string MethodName{get{return "Welltest";}}
		public dimnumber APIGravity{get{return _apiGravity;}}
		public dimnumber SG{get{return _sg;}}
		public dimnumber StdDensity{get{return _stdDensity;}}
		public dimnumber UOPK{get{return _UOPK;}}

		public override bool StartThermo(fswCase TheCase)
		{
			return true;
		}
		public override double GetVmgEnthalpy(double Pres, double Temp)
		{
			return double.NaN;
		}
		public override double GetVmgCp(double Pres, double Temp)
		{
			return double.NaN;
		}
		public override bool EndThermo()
		{
			return true;
		}
		public override void InitThermoVars()
		{
			// Registers the four inputs with the fluid under ids 100 to 103.
			_fluid.GetInputVars.Add(new csVarWrapper("Thermo API Gravity",_apiGravity,100,false,true));
			_fluid.GetInputVars.Add(new csVarWrapper("Thermo Specific Gravity",_sg,101,false,true));
			_fluid.GetInputVars.Add(new csVarWrapper("Thermo Standard Density",_stdDensity,102,false,true));
			_fluid.GetInputVars.Add(new csVarWrapper("Thermo UOPK",_UOPK,103,false,true));
		}
		
		public override void Copy(thermoBase Source)
		{
			try
			{
				// If Source is another thermo type the cast throws, the empty catch swallows it,
				// and nothing is copied.
				thermoWelltest fs=(thermoWelltest)Source;
				_apiGravity.CopyValueAndStatus(fs.APIGravity);
				_sg.CopyValueAndStatus(fs.SG);
				_stdDensity.CopyValueAndStatus(fs.StdDensity);
				_UOPK.CopyValueAndStatus(fs.UOPK);
			}
			catch{}
		}
		public override bool IsReady(bool WriteStatus)
		{
			// Only API gravity is checked, because setting any of the three linked density inputs
			// defaults API gravity through UpdateDensity.
			if(_apiGravity.IsUnknown)
			{
				_compOwner.Status="Gravity or Density Required";
				if(WriteStatus)_theCase.AddErrorMessage(new fswError(fswErrorEnum.eError,string.Format("{0}:Gravity or Density Required",_compOwner.Name)));
				return false;
			}
			if(_UOPK.IsUnknown)
			{
				_compOwner.Status="Watson K Factor (UOPK) Required";
				if(WriteStatus)_theCase.AddErrorMessage(new fswError(fswErrorEnum.eError,string.Format("{0}:Watson K Factor (UOPK) Required",_compOwner.Name)));
				return false;
			}
			return true;
		}
		public override void ClearResults(bool Local) 
		{
			// Only values this class filled in (status calculated) are reset; values the user
			// typed in survive a clear.
			if(_fluid.MoleWt.Status == globals.StatusEnum.dnsCalculated) _fluid.MoleWt.CalculationValue=Constants.Defines.UNKNOWN;
			if(_fluid.PC.Status == globals.StatusEnum.dnsCalculated) _fluid.PC.CalculationValue=Constants.Defines.UNKNOWN;
			if(_fluid.TC.Status == globals.StatusEnum.dnsCalculated) _fluid.TC.CalculationValue=Constants.Defines.UNKNOWN;
			if(_fluid.LHV.Status == globals.StatusEnum.dnsCalculated) _fluid.LHV.CalculationValue=Constants.Defines.UNKNOWN;
		}

		public override Control ViewData()
		{
			if(_theView == null)
			{
				_theView = new viewThermoWelltest(this);
			}
			return _theView;
		}
		public override void UpdateView(globals.fswUpdateViewEnum Scope)
		{
			if(_theView == null)
			{
				return;
			}
			_theView.UpdateData();
		}
		public override Control ViewDrumData()
		{
			return null;
		}

		public override bool PreCalculate()
		{
			return true;
		}
		public override bool InitialiseFluid()
		{
			_tref=_fluid.Temperature.Value;
			_pref=_fluid.RefPressure.Value;
            // Computed first because CalculateMoleWtAPI, EstimatePc and EstimateTc all read it.
            // Example: UOPK 12 and SG 0.8 give 9.6³ = 884.736, divided by 1.8 gives 491.52.
            _avbp = System.Math.Pow((_UOPK.Value * _sg.Value), 3) / 1.8;
			// Each of the four fluid properties follows the same pattern: a known value is used as
			// given, and an unknown one is calculated and stored as a calculation value. Pc and Tc
			// must be set here because Zfactor reads _pc and _tc.
			if(_fluid.MoleWt.IsUnknown)
			{
				_molWt = CalculateMoleWtAPI();
				_fluid.MoleWt.CalculationValue=_molWt;
			}
			else
			{
				_molWt=_fluid.MoleWt.Value;
			}
			if(_fluid.LHV.IsUnknown)
			{
				_lhv = CalculateLHV();
				_fluid.LHV.CalculationValue=_lhv;
			}
			else
			{
				_lhv=_fluid.LHV.Value;
			}
			if(_fluid.PC.IsUnknown)
			{
				_pc = EstimatePc();
				_fluid.PC.CalculationValue=_pc;
			}
			else
			{
				_pc=_fluid.PC.Value;
			}
			if(_fluid.TC.IsUnknown)
			{
				_tc = EstimateTc();
				_fluid.TC.CalculationValue=_tc;
			}
			else
			{
				_tc=_fluid.TC.Value;
			}
			return true;
		}
		public override bool PostCalculate()
		{
			return true;
		}
		public override double AdiabaticTemp(double Pres)
		{
			// The tip temperature equals the fluid temperature captured in InitialiseFluid,
			// whatever the pressure.
			return _tref;
		}
		public override double EstimatePc()
		{
            return 5.5303E9 * System.Math.Pow(_avbp, -2.3125) * System.Math.Pow(_sg.Value, 2.3201) * 1000;
		}
		public override double EstimateTc()
		{
            return 19.0623 * System.Math.Pow(_avbp, 0.58848) * System.Math.Pow(_sg.Value, 0.3596);
		}
		public override double MassDensity(double Pres, double Temp)
		{
			// Uses the ideal-gas form corrected by the Z factor, so it depends on _molWt, _pc and
			// _tc from InitialiseFluid.
			return (Pres * _molWt) / (Zfactor(Pres, Temp) * 8315.1 * Temp);
		}
		public override double VapourFractionAt(double Pres, double Temp)
		{
			return Constants.Defines.UNKNOWN;
		}
		public override double Viscosity(double Pres, double Temp)
		{
			return 0.00001;
		}
		public override double SpecificHeat(double Pres, double Temp)
		{
			return Constants.Defines.UNKNOWN;
		}
		
		public override double SpeedOfSound(double Pres, double Temp)
		{
			double RhoL=MassDensity(Pres, Temp);
			return thermoBase.SpeedOfSoundFlaresim(1.0,Pres,RhoL);
		}
		public override double Zfactor(double Pres, double Temp)
		{
			return thermoBase.ZfactorFlaresim(Pres,Temp,_pc,_tc,false);
		}

		public override void TransportProps(double Pres,double Temp,
			out double VapourFraction,out double VapourDensity,out double LiquidDensity,
			out double VapourViscosity) 
		{
			VapourFraction=Constants.Defines.UNKNOWN;
			VapourDensity=Constants.Defines.UNKNOWN;
			LiquidDensity=Constants.Defines.UNKNOWN;
			VapourViscosity=Constants.Defines.UNKNOWN;
		}

		public override void ExTransportProps(double Pres,double Temp,
			out double VapourFraction,out double VapourDensity,out double LiquidDensity,
			out double VapourViscosity,out double LiquidViscosity,out double SurfaceTension)
		{
			VapourFraction=Constants.Defines.UNKNOWN;
			VapourDensity=Constants.Defines.UNKNOWN;
			LiquidDensity=Constants.Defines.UNKNOWN;
			VapourViscosity=Constants.Defines.UNKNOWN;
			LiquidViscosity=Constants.Defines.UNKNOWN;
			SurfaceTension=Constants.Defines.UNKNOWN;
		}


		public override void UpdateTipProps(double Pres,bool CalcOutEnthalpy,
			out double Temp,out double MassDensity,out double SonicVelocity) 
		{
			// If any step throws, all three outputs are set to UNKNOWN rather than letting the
			// exception propagate.
			try
			{
				Temp = AdiabaticTemp(Pres);
				MassDensity=this.MassDensity(Pres,Temp);
				SonicVelocity=this.SpeedOfSound(Pres,Temp);
			}
			catch(Exception)
			{
				Temp = Constants.Defines.UNKNOWN;
                MassDensity = Constants.Defines.UNKNOWN;
                SonicVelocity = Constants.Defines.UNKNOWN;
			}
		}

		public void UpdateDensity(dimnumber Sender)
		{
			if(Sender==_apiGravity)
			{
				// Uses the standard API relation. Example: API 35 gives SG 141.5/166.5 ≈ 0.8498,
				// and then a standard density of about 849.0.
				_sg.DefaultedValue=(141.5/(_apiGravity.Value+131.5));
				_stdDensity.DefaultedValue=_sg.Value * STANDARDDENSITY;
			}
			if(Sender==_sg)
			{
				// The inverse of the API relation. Example: SG 0.8 gives 141.5/0.8 − 131.5 =
				// 45.375.
				_apiGravity.DefaultedValue=(141.5/_sg.Value-131.5);
				_stdDensity.DefaultedValue=_sg.Value * STANDARDDENSITY;
			}
			if(Sender==_stdDensity)
			{
				// SG is derived first because the API line below reads _sg.Value.
				_sg.DefaultedValue=_stdDensity.Value/STANDARDDENSITY;
				_apiGravity.DefaultedValue=(141.5/_sg.Value-131.5);
			}
			// Refreshes the fluid's tip results after any of the three density inputs changes.
			_fluid.UpdateTips(null);
		}
        
		private double CalculateMoleWtAPI()
		{
			double A;
			A=219.05 * System.Math.Exp(0.003924*_avbp) * System.Math.Exp(-3.07*_sg.Value) * 
				System.Math.Pow(_avbp,0.118) * System.Math.Pow(_sg.Value,1.88);
			return A;
		}

		private double CalculateLHV()
		{
			double RHO60R;
			if (_stdDensity.IsUnknown)
            {
				RHO60R = Constants.Defines.UNKNOWN;
			}
            else
            {
				// Scales the standard density by 1000, converts it to an API-style value, and
				// evaluates a cubic polynomial in that value. The result is multiplied by 1000 on
				// return.
				double RHO60M= _stdDensity.Value /1000.0;
				double APIR = 1179.8874 / (8.34516 * RHO60M + 0.0101578) - 131.5;
				RHO60R = 39067.5 + 126.8 * APIR;
				RHO60R -= 0.505 * System.Math.Pow(APIR,2);
				RHO60R -= 0.00442 * System.Math.Pow(APIR,3);
			}
			return RHO60R * 1000.0;
		}
		#region"Save"
		public override void XmlRead(XElement El)
		{
			_apiGravity.XmlRead(El,"APIGravity",true);
			_sg.XmlRead(El,"SG",true);
			_stdDensity.XmlRead(El,"StdDensity",true);
			_UOPK.XmlRead(El,"UOPK",true);
		}


		public override void XmlSave(XElement El)
		{
			_apiGravity.XmlSave(El,"APIGravity");
			_sg.XmlSave(El,"SG");
			_stdDensity.XmlSave(El,"StdDensity");
			_UOPK.XmlSave(El,"UOPK");
		}


		#endregion
	}
}
