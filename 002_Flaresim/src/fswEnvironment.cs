/*
 * Holds the ambient conditions for one environment of a flare case: wind, atmosphere, background
 * solar radiation and noise, the transmissivity method, two wind rose tables and dispersion
 * settings, each kept as a unit-aware value object owned by this instance. The case drives it
 * through IsReady for validation, ClearResults (which passes the clearing up to the owner), view
 * refreshes, and XmlSave, XmlRead and then RecallFixUp for files. Around a calculation,
 * PreCalculate builds the transmissivity model for the chosen method, and calculation code asks
 * for wind speed at height, heat transfer coefficient, specific heat and wind chill. PostCalculate
 * then copies the model's minimum and maximum transmissivity into result fields. Inputs and
 * results are also exposed as case study variable lists, and all instances share one static wind
 * chill table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using Flaresim.Engineering;

namespace Flaresim
{
	/// <summary>
	/// Each instance is one named environment in the owning case; nearly every input is a value
	/// object created with this instance as owner plus a unit, default and range, so the case,
	/// views and files handle them the same way.
	/// </summary>
	public class fswEnvironment : fswObj, ICaseStudy 
    {
		/// <summary>
		/// Shared by all instances and never decremented here, so each new key "Environment n" gets
		/// a higher n than any earlier one, and only the very first construction fills the wind
		/// chill table.
		/// </summary>
		private static int _createCount = 0;
		private viewEnvironment _envView;
		
		//Environmental data
		private dimnumber _windSpeed;
		private dimnumber _windDirection;
		private dimnumber _temperature;
		private dimnumber _humidity;
		private dimnumber _solarRadiation;
		private dimnumber _noise;
		private dimnumber _pressure;
		private dimnumber _transmissivity;
		/// <summary>
		/// Min and max are results, not inputs: PostCalculate writes their calculation values from
		/// the active model and ClearResults sets them back to the unknown marker.
		/// </summary>
		private dimnumber _transmissivityMin;
		private dimnumber _transmissivityMax;
		
		private boolvalue _useSolarRadiation;
		private boolvalue _useBackGroundNoise;
		
		private globals.fswTransmissivityMethod _transmissivityMethod;
		private stringvalue _transmissivityMethodString;

		/// <summary>
		/// Replaced by PreCalculate for the selected method and read by PostCalculate; it stays
		/// null until the first PreCalculate.
		/// </summary>
		private BaseTransmissivity _activeTransmissivity;

		//Extended data for wind speed array
		private dimnumber[] _windSpeedWR = new dimnumber[10];
		/// <summary>
		/// The direction table is always handled as a full set of 16 in IsReady, Copy, XmlSave and
		/// the constructor.
		/// </summary>
		private dimnumber[] _windDirectionWR = new dimnumber[16];
		/// <summary>
		/// Count of valid entries in _windSpeedWR; SortWindSpeed puts the known values first in
		/// ascending order, so positions 0 to this count minus one are the valid ones.
		/// </summary>
		private int _windSpeedSize;

		private boolvalue _doWindSpeedArray;
		private boolvalue _doWindSpeedvsDirection;
		private boolvalue _useWindRoseForStackSizing;

		//extra data for Dispersion
		private stringvalue _stabilityClass;
		private stringvalue _terrainClass;
		private dimnumber _surfaceRoughness;
		private dimnumber _windReferenceHeight;
		private boolvalue _correctWindForHeight;

		/// <summary>
		/// Filled by InitialiseCaseStudy; the range list is a subset of the input list, not a
		/// separate set of values.
		/// </summary>
		private List<csVarWrapper> _csInputVars;
		private List<csVarWrapper> _csInputRangeVars;
		private List<csVarWrapper> _csResultVars;
		private string _sortOrder;

		/// <summary>
		/// TheCase must be an fswCase, since the casts below throw InvalidCastException otherwise.
		/// </summary>
		public fswEnvironment(fswObj TheCase)
            : base(TheCase)
        {
            if (_createCount == 0) Initialise();
			_createCount++;
			
			_key = "Environment " + _createCount.ToString();
			// The display name comes from the case collection's GetNewName and is independent of
			// the counter used for the key.
			_name = ((fswCase)TheCase).Environments.GetNewName();
			((fswCase)TheCase).IsDirty = true;

			unitmanagermain TheUnitManager = fswFlaresim.UnitMgr;
			_windSpeed = new dimnumber(this, TheUnitManager.Velocity, 0, 0, 100);
			_windDirection = new dimnumber(this, TheUnitManager.PlaneAngle, 0, 0, System.Math.PI * 2);
			_temperature = new dimnumber(this, TheUnitManager.Temperature,288.7056, 200, 500);
			_humidity = new dimnumber(this, TheUnitManager.Percent,10, 4, 100);
			_solarRadiation = new dimnumber(this, TheUnitManager.Radiation,800, 0, 10000);
			_noise = new dimnumber(this, TheUnitManager.Noise,60, 0, 150);
			_pressure = new dimnumber(this, TheUnitManager.Pressure,101325, 1e3, 1e6);
			_transmissivity = new dimnumber(this, TheUnitManager.Fraction,1.0, 0, 1);
			// Min and max start as the unknown marker because they only hold values after a
			// calculation.
			_transmissivityMin = new dimnumber(this, TheUnitManager.Fraction,Constants.Defines.UNKNOWN, 0, 1);
			_transmissivityMax = new dimnumber(this, TheUnitManager.Fraction,Constants.Defines.UNKNOWN, 0, 1);

			_useSolarRadiation = new boolvalue(this, true);
			_useBackGroundNoise = new boolvalue(this, true);


			// Every wind speed entry is given SortWindSpeed, which re-sorts the whole table and
			// recounts _windSpeedSize; the direction entries get no such method and keep their
			// fixed positions.
			for (int i = 0; i < 10; i++) _windSpeedWR[i] = new dimnumber(this,TheUnitManager.Velocity,Constants.Defines.UNKNOWN, 0, 100,SortWindSpeed);
			for (int i = 0; i < 16; i++) _windDirectionWR[i] = new dimnumber(this,TheUnitManager.Velocity,Constants.Defines.UNKNOWN, 0, 100);
			// Starts at 1 while every entry is still unknown, so with the array option on, IsReady
			// fails on entry 0 until a value is entered.
			_windSpeedSize = 1;

			_transmissivityMethod = globals.fswTransmissivityMethod.tmUser;
			// Users and files change the string; NotifyTransmissivityMethod maps it to
			// _transmissivityMethod, and both start as user-specified.
			_transmissivityMethodString = new stringvalue(this, "UserSpecified", fswFlaresim.TransmissivityMethodText,NotifyTransmissivityMethod);
			
			// Both wind rose options share UpdateWindSpeedOpt, which keeps at most one of them
			// switched on.
			_doWindSpeedArray = new boolvalue(this, false,UpdateWindSpeedOpt);
			_doWindSpeedvsDirection = new boolvalue(this, false, UpdateWindSpeedOpt);
			_useWindRoseForStackSizing = new boolvalue(this, false);

			_stabilityClass = new stringvalue(this, "PasquillD", "PasquillA|PasquillB|PasquillC|PasquillD|PasquillE|PasquillF");
			_terrainClass = new stringvalue(this, "Rural", "Rural|Urban");
			_surfaceRoughness = new dimnumber(this, TheUnitManager.Length,0.2, 0.0001, 0.3);
			_windReferenceHeight = new dimnumber(this, TheUnitManager.Length,10, 0.1, 200);
			_correctWindForHeight = new boolvalue(this, false);


			// Must come last: the wrappers it builds hold the value objects created above.
			InitialiseCaseStudy();
        }

		/// <summary>
		/// Copies values only, not the name, key, active flag or view. Wind speed entries beyond
		/// Source's count keep this environment's old values, but _windSpeedSize is then set to
		/// Source's count, so only the copied entries count as valid. The method enum is assigned
		/// directly, which skips the ClearResults that the property setter would call.
		/// </summary>
		public void Copy(fswEnvironment Source)
		{
			_windSpeed.Value = Source.WindSpeed.Value;
			_windDirection.Value = Source.WindDirection.Value;
			_temperature.Value = Source.Temperature.Value;
			_humidity.Value = Source.Humidity.Value;
			_solarRadiation.Value = Source.SolarRadiation.Value;
			_noise.Value = Source.Noise.Value;
			_pressure.Value = Source.Pressure.Value;
			_transmissivity.Value = Source.Transmissivity.Value;
			_transmissivityMin.Value = Source.TransmissivityMin.Value;
			_transmissivityMax.Value = Source.TransmissivityMax.Value;

			_useSolarRadiation.CopyValueAndStatus(Source.UseSolarRadiation);
			_useBackGroundNoise.CopyValueAndStatus(Source.UseBackgroundNoise);
			

			for (int i = 0; i< Source.WRWindSpeedSize; i++) _windSpeedWR[i].Value = Source.GetWindSpeed(i).Value;
			for (int i = 0; i < 16; i++) _windDirectionWR[i].Value = Source.GetWindDirection(i).Value;
			_windSpeedSize = Source.WRWindSpeedSize;

			_transmissivityMethod = Source.TransmissivityMethod;
			_transmissivityMethodString.CopyValueAndStatus(Source.TransmissivityMethodString);
			
			_doWindSpeedArray.CopyValueAndStatus(Source.DoWindSpeedArray);
			_doWindSpeedvsDirection.CopyValueAndStatus(Source.DoWindSpeedvsDirection);
			_useWindRoseForStackSizing.CopyValueAndStatus(Source.UseWindRoseForStackSizing);
			_stabilityClass.CopyValueAndStatus(Source.StabilityClass);
			_terrainClass.CopyValueAndStatus(Source.TerrainClass);
			_surfaceRoughness.Value = Source.SurfaceRoughness.Value;
			_windReferenceHeight.Value = Source.WindReferenceHeight.Value;
			_correctWindForHeight.CopyValueAndStatus(Source.CorrectWindSpeedForHeight);
		}
		
		
		//Wind chill data
		private static double[,] _dataWindChill = new double[7, 9];
		/// <summary>
		/// Fills the table WindChill reads. From how WindChill reads it, row 0 holds the wind speed
		/// columns in mph and column 0 holds the temperature rows in °F, so cell [0,0] is unused.
		/// Rows 1 to 6 rise in temperature and columns 1 to 8 rise in speed, which the lookup loops
		/// in WindChill depend on.
		/// </summary>
		private static void Initialise()
		{
			_dataWindChill[0, 0] = 0;			_dataWindChill[0, 1] = 0;		_dataWindChill[0, 2] = 5;			_dataWindChill[0, 3] = 10;		_dataWindChill[0, 4] = 15;
			_dataWindChill[0, 5] = 20;			_dataWindChill[0, 6] = 25;		_dataWindChill[0, 7] = 30;			_dataWindChill[0, 8] = 35;
			_dataWindChill[1, 0] = 30;			_dataWindChill[1, 1] = 120;		_dataWindChill[1, 2] = 230;			_dataWindChill[1, 3] = 285;		_dataWindChill[1, 4] = 300;
			_dataWindChill[1, 5] = 300;			_dataWindChill[1, 6] = 300;		_dataWindChill[1, 7] = 300;			_dataWindChill[1, 8] = 300;
			_dataWindChill[2, 0] = 40;			_dataWindChill[2, 1] = 80;		_dataWindChill[2, 2] = 180;			_dataWindChill[2, 3] = 225;		_dataWindChill[2, 4] = 255;
			_dataWindChill[2, 5] = 275;			_dataWindChill[2, 6] = 290;		_dataWindChill[2, 7] = 295;			_dataWindChill[2, 8] = 300;
			_dataWindChill[3, 0] = 50;			_dataWindChill[3, 1] = 55;		_dataWindChill[3, 2] = 125;			_dataWindChill[3, 3] = 170;		_dataWindChill[3, 4] = 195;
			_dataWindChill[3, 5] = 210;			_dataWindChill[3, 6] = 225;		_dataWindChill[3, 7] = 230;			_dataWindChill[3, 8] = 235;
			_dataWindChill[4, 0] = 60;			_dataWindChill[4, 1] = 30;		_dataWindChill[4, 2] = 75;			_dataWindChill[4, 3] = 115;		_dataWindChill[4, 4] = 130;
			_dataWindChill[4, 5] = 145;			_dataWindChill[4, 6] = 155;		_dataWindChill[4, 7] = 160;			_dataWindChill[4, 8] = 165;
			_dataWindChill[5, 0] = 70;			_dataWindChill[5, 1] = -5;		_dataWindChill[5, 2] = 30;			_dataWindChill[5, 3] = 55;		_dataWindChill[5, 4] = 75;
			_dataWindChill[5, 5] = 85;			_dataWindChill[5, 6] = 100;		_dataWindChill[5, 7] = 105;			_dataWindChill[5, 8] = 110;
			_dataWindChill[6, 0] = 80;			_dataWindChill[6, 1] = -30;		_dataWindChill[6, 2] = -10;			_dataWindChill[6, 3] = 0;		_dataWindChill[6, 4] = 15;
			_dataWindChill[6, 5] = 20;			_dataWindChill[6, 6] = 25;		_dataWindChill[6, 7] = 30;			_dataWindChill[6, 8] = 25;
		}


        
       
        public enum dispTerrain
		{
			tRural,
			tUrban
		}
		public enum stabClass 
		{
			A,
			B,
			C,
			D,
			E,
			F
		}
		
		/// <summary>
		/// Gives the power law exponent used to scale wind speed with height in GetWindVelocity,
		/// CalcCorrectedWindspeed and HeatTransferCoefficient. Both terrains cover every stability
		/// class, so the 1.0 default only comes back for a terrain value outside the two enum
		/// members. Example: urban F returns 0.6, so doubling the height multiplies the speed by
		/// 2^0.6, about 1.52.
		/// </summary>
		public static double GetVelocityExponent(dispTerrain Terrain, stabClass StabClass)
		{
			double rval = 1.0;
			switch (Terrain)
			{
				case dispTerrain.tRural:
					switch (StabClass)
					{//rural constants from Energy sciences, Ragland
						case stabClass.A: rval = 0.1; break;
						case stabClass.B: rval = 0.15; break;
						case stabClass.C: rval = 0.2; break;
						case stabClass.D: rval = 0.25; break;
						case stabClass.F: rval = 0.3; break;
						case stabClass.E: rval = 0.25; break;
					}
					break;
				case dispTerrain.tUrban:
					switch (StabClass)
					{//urban constants from Energy sciences, Ragland
						case stabClass.A: rval = 0.15; break;
						case stabClass.B: rval = 0.15; break;
						case stabClass.C: rval = 0.2; break;
						case stabClass.D: rval = 0.25; break;
						case stabClass.F: rval = 0.6; break;
						case stabClass.E: rval = 0.4; break;
					}
					break;
			}
			return rval;
		}
		
		/// <summary>
		/// One constant per stability class, the same for both terrains; 0 comes back for class D
		/// and for any unmatched value.
		/// </summary>
		public static double GetBriggsPotGradient(stabClass StabClass)
		{//from section 5-07 "Pasquill Stability Values" of Energy Sciences Flare Studies manual
			//rural or urban.
			double rval = 0.0;
			switch (StabClass)
			{
				case stabClass.A: rval = -.009; break;
				case stabClass.B: rval = -.008; break;
				case stabClass.C: rval = -.006; break;
				case stabClass.D: rval = 0.0; break;
				case stabClass.F: rval = 0.025; break;
				case stabClass.E: rval = 0.015; break;
			}
			return rval;
		}
		
		/// <summary>
		/// Matching ignores letter case, and any other string, including an empty one, falls back
		/// to rural. A null input throws from ToLower.
		/// </summary>
		public static dispTerrain TerrainClassFromString(string Input)
		{
			dispTerrain rval;
			
			switch (Input.ToLower())
			{
				case "rural": rval = dispTerrain.tRural; break;
				case  "urban": rval = dispTerrain.tUrban; break;
				default: rval = dispTerrain.tRural; break;
			}
			return rval;
		}
		/// <summary>
		/// Lower-cases the input and matches it against the options offered by _stabilityClass,
		/// such as "PasquillB". Anything unrecognised becomes D, the same as the constructor's
		/// default.
		/// </summary>
		public static stabClass StabilityClassFromString(string Input)
		{
			stabClass rval;

			switch(Input.ToLower())
			{
				case  "pasquilla": rval = stabClass.A;break;
				case  "pasquillb": rval = stabClass.B; break;
				case "pasquillc": rval = stabClass.C; break;
				case "pasquilld": rval = stabClass.D; break;
				case "pasquille": rval = stabClass.E; break;
				case "pasquillf": rval = stabClass.F; break;
				default: rval = stabClass.D;break;
			}
			return rval;
		}

		/// <summary>
		/// Returns without a change when ValidateUserInput rejects the input or when the checked
		/// name equals any environment's name in the case, ignoring case. That search includes this
		/// environment, so a rename that only changes letter case is dropped. On success it
		/// refreshes the data view and then calls the case's RenameItem with this environment.
		/// </summary>
		public override void SetName(string Value)
		{
			if (!generics.ValidateUserInput(Value, @"@()", 150))return;
			string name = generics.CheckName(Value);
			foreach (fswEnvironment x in ((fswCase)Owner).Environments)
			{//test whether another environment exists with this name already
                if (x.Name.ToLower() == name.ToLower()) return;
			}
			_name = name;
			UpdateView(this,globals.fswUpdateViewEnum.uvData);
			GetCase().RenameItem(this);
		}

		/// <summary>
		/// Checks the inputs in a fixed order and stops at the first gap: it sets Status and, only
		/// when WriteStatus is true, adds one error to the case. A transmissivity value is needed
		/// only for the user-specified method. Min and max are results and are never checked. The
		/// wind table checks apply only when their option is on.
		/// </summary>
		public override bool IsReady(bool WriteStatus)
		{
			if (_windSpeed.Value == Constants.Defines.UNKNOWN)
			{
				this.Status = "Unknown Wind Speed";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Wind Speed", this.Name)));
				return false;
			}
			if (_windDirection.Value == Constants.Defines.UNKNOWN)
			{
				this.Status = "Unknown Wind Direction";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Wind Direction", this.Name)));
				return false;
			}
			if (_temperature.Value == Constants.Defines.UNKNOWN)
			{
				this.Status = "Unknown Temperature ";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Temperature", this.Name)));
				return false;
			}
			if (_humidity.Value == Constants.Defines.UNKNOWN)
			{
				this.Status = "Unknown Humidity";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Humidity", this.Name)));
				return false;
			}
			if (_pressure.Value == Constants.Defines.UNKNOWN)
			{
				this.Status = "Unknown Pressure";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Pressure", this.Name)));
				return false;
			}
			if (_solarRadiation.Value == Constants.Defines.UNKNOWN)
			{
				this.Status = "Unknown Solar Radiation";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Solar Radiation", this.Name)));
				return false;
			}
			if (_noise.Value == Constants.Defines.UNKNOWN)
			{
				this.Status = "Unknown Background Noise";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Background Noise", this.Name)));
				return false;
			}
			if (_transmissivityMethod == globals.fswTransmissivityMethod.tmUser && _transmissivity.Value == Constants.Defines.UNKNOWN)
			{
				this.Status = "Unknown User Transmissivity";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown User Transmissivity", this.Name)));
				return false;
			}
			if (_doWindSpeedArray.Value)
			{
				bool allGood = true;
				// A count of 0 has to be caught here because the loop below would pass it.
				if (_windSpeedSize == 0) allGood = false;
				for (int i = 0; i < _windSpeedSize; i++)
				{
					if (_windSpeedWR[i].Value == Constants.Defines.UNKNOWN) allGood = false;
				}
				if (!allGood)
				{
					this.Status = "Wind Speed Array Incomplete";
					if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Wind Speed Table Incomplete", this.Name)));
					return false;
				}
			}
			// The direction table is valid only when all 16 entries are known.
			if (_doWindSpeedvsDirection.Value)
			{
				for (int i = 0; i < 16; i++)
				{
					if (_windDirectionWR[i].Value == Constants.Defines.UNKNOWN)
					{
						this.Status = "Wind Direction Array Incomplete";
						if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Wind Direction Table Incomplete", this.Name)));
						return false;
					}
				}
			}
			// The reference height is needed only when correction is on, because only then do the
			// wind methods divide by it.
			if (_correctWindForHeight.Value && _windReferenceHeight.IsUnknown)
			{
				this.Status = "Unknown Reference Height";
				if (WriteStatus) this.GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("{0}:Unknown Reference Height", this.Name)));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Marks the environment inactive, clears results with the cascade to the owner, and
		/// refreshes the status of this view and the case. Activate does the same in reverse but
		/// reports to the case's calculation options instead of refreshing the case view.
		/// </summary>
		public override void Ignore()
		{
			_isactive.Value = false;
			ClearResults(true);
			this.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
			((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
		}

		public override void Activate()
		{
			_isactive.Value = true;
			ClearResults(true);
			this.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
			((fswCase)Owner).CalcOptions.ActivateEnvironment(this);
		}

		/// <summary>
		/// Hides and drops the view before the case collection removes this environment by Key, and
		/// only then runs the base Delete.
		/// </summary>
		public override void Delete() 
		{
			if (_envView != null)
			{
				_envView.Hide();
				_envView = null;
			}
			this.GetCase().Environments.Remove(this.Key);
			base.Delete();
		}

		/// <summary>
		/// Creates the view on the first call. An existing view that is hidden or minimised may be
		/// stale, because UpdateView skips such views, so it is fully refreshed before Show.
		/// </summary>
		public override Control ViewData()
		{
			if (_envView == null)
			{
				_envView = new viewEnvironment(this);
				_fswView = _envView;
			}
			else if (!_envView.Visible || _envView.WindowState == FormWindowState.Minimized)
			{
				_envView.UpdateData();
				_envView.UpdateResults();
				_envView.UpdateStatus();
			}
			_envView.Show();
			return _fswView ;
		}

		/// <summary>
		/// Does nothing without a view, while the case is calculating, or when the view is hidden
		/// or minimised; ViewData catches up later. uvAll refreshes all three parts, and any other
		/// scope refreshes one.
		/// </summary>
		public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
		{
			if (_envView == null) return;
			if (GetCase().IsCalculating) return;//add 1.46
			if (!_envView.Visible || _envView.WindowState == FormWindowState.Minimized) return;
			if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvData)
				_envView.UpdateData();
			if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvResults)
				_envView.UpdateResults();
			if (Scope == globals.fswUpdateViewEnum.uvAll || Scope == globals.fswUpdateViewEnum.uvStatus)
				_envView.UpdateStatus();
		}

		/// <summary>
		/// Does nothing while the case's InRecall is set. Min and max are reset only when
		/// _resultsok is true, and the flag is then cleared, so repeated calls do not repeat that
		/// work. With Local true it also refreshes views and asks the owner to clear its results
		/// with Local false.
		/// </summary>
		public override void ClearResults(bool Local)
		{
			if (GetCase().InRecall) return;
			if (_resultsok)
			{
				_transmissivityMin.CalculationValue = Constants.Defines.UNKNOWN;
				_transmissivityMax.CalculationValue = Constants.Defines.UNKNOWN;
				UpdateView(this,globals.fswUpdateViewEnum.uvResults);
				_resultsok = false;
			}
			if (Local)
			{
				UpdateView(this,globals.fswUpdateViewEnum.uvStatus);
				GetCase().Environments.UpdateView(this, globals.fswUpdateViewEnum.uvData);
				GetCase().Environments.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
				this.Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
				this.Owner.ClearResults(false);
			}
		}

		public dimnumber WindSpeed { get { return _windSpeed; } }
		public dimnumber Temperature { get { return _temperature; } }
		public dimnumber Pressure { get { return _pressure; } }
		public dimnumber Noise { get { return _noise; } }
		public dimnumber SolarRadiation { get { return _solarRadiation; } }
		public dimnumber Humidity { get { return _humidity; } }
		public dimnumber WindDirection { get { return _windDirection; } }
		public dimnumber Transmissivity { get { return _transmissivity; } }
		public dimnumber TransmissivityMin { get { return _transmissivityMin; } }
		public dimnumber TransmissivityMax { get { return _transmissivityMax; } }

		public BaseTransmissivity ActiveTransmissivity { get { return _activeTransmissivity; } }

		public boolvalue UseSolarRadiation { get { return _useSolarRadiation; } }
		public boolvalue UseBackgroundNoise { get { return _useBackGroundNoise; } }

		public boolvalue DoWindSpeedArray { get { return _doWindSpeedArray; } }
		public boolvalue DoWindSpeedvsDirection { get { return _doWindSpeedvsDirection; } }
		public boolvalue UseWindRoseForStackSizing { get { return _useWindRoseForStackSizing; } }
		/// <summary>
		/// Returns the entry at that position now. SortWindSpeed swaps the entry objects, so a
		/// reference kept across an edit may later sit at another index. An index of 10 or more
		/// returns null, and a negative index throws IndexOutOfRangeException.
		/// </summary>
		public dimnumber GetWindSpeed(int Index) 
		{
			if (Index < 10) return _windSpeedWR[Index];
			else return null;
		}
		public dimnumber GetWindDirection(int Index)
		{
			if (Index < 16) return _windDirectionWR[Index];
			else return null;
		}
		
		///<summary>
		///Number of windspeeds in the wind rose array with valid data
		///</summary>
		public int WRWindSpeedSize{ get { return _windSpeedSize; } }
		/// <summary>
		/// Clears results only on a real change; NotifyTransmissivityMethod writes the field
		/// directly and does not pass through here.
		/// </summary>
		public globals.fswTransmissivityMethod TransmissivityMethod
		{
			get { return _transmissivityMethod; }
			set
			{
				if (value != _transmissivityMethod)
				{
					_transmissivityMethod = value;
					ClearResults(true);
				}
			}
		}

		public stringvalue TransmissivityMethodString { get { return _transmissivityMethodString; } }
		public stringvalue StabilityClass { get { return _stabilityClass; } }
		/// <summary>
		/// Worked out from the string on every read, so it always follows the current option.
		/// </summary>
		public stabClass StabilityClassAsEnum { get { return StabilityClassFromString(_stabilityClass.Value); } }
		public stringvalue TerrainClass { get { return _terrainClass; } }
		public dispTerrain TerrainClassAsEnum { get { return TerrainClassFromString(_terrainClass.Value); } }
		public dimnumber SurfaceRoughness { get { return _surfaceRoughness; } }
		public dimnumber WindReferenceHeight { get { return _windReferenceHeight; } }
		public boolvalue CorrectWindSpeedForHeight { get { return _correctWindForHeight; } }

		/// <summary>
		/// A fixed value that does not depend on temperature, pressure or humidity.
		/// </summary>
		public double MoleWeight
		{
			get { return 28.96; }
		}
		/// <summary>
		/// Returns the forward difference over 0.1 K of the enthalpy of an oxygen and nitrogen
		/// mixture weighted by the fractions below, which add up to 1. Each component's enthalpy is
		/// taken as the sum, for i = 2 to 7, of its coefficient i times T^(i-2). The units follow
		/// GetEnthalpy, and the input Value is used rather than CalculationValue.
		/// </summary>
		public double SpecificHeat 
		{
			get 
			{
				fswComponent O2 = GetCase().Components.GetComponentName("Oxygen");
				fswComponent N2 = GetCase().Components.GetComponentName("Nitrogen");
				double O2Frac = 0.23293;
				double N2Frac = 0.76707;
				double sum = 0;
				double T1 = _temperature.Value;
				double T2 = T1 + 0.1;

				for (int i = 2; i < 8; i++)
				{
					// For i = 2 the power is 0, so TFrac is 0 and the constant coefficient drops
					// out of the difference. Example at T1 = 300: i = 3 gives 0.1, and i = 4 gives
					// 300.1² − 300² = 60.01.
					double TFrac = (System.Math.Pow(T2, (i - 2)) - System.Math.Pow(T1, (i - 2)));
					sum += O2Frac * O2.GetEnthalpy(i).Value * TFrac;
					sum += N2Frac * N2.GetEnthalpy(i).Value * TFrac;						
				}
				return sum / .1;
			}
		}
        /// <summary>
        /// Scales the input wind speed by the power law only above the reference height; at or
        /// below it the speed is returned unchanged, never reduced. Example: 5 m/s, reference 10 m,
        /// height 40 m, rural D exponent 0.25 gives 5 × 4^0.25 ≈ 7.07 m/s.
        /// </summary>
        public double GetWindVelocity(double Height)
        {
            if (!_correctWindForHeight.Value) return _windSpeed.Value;
            if (Height < _windReferenceHeight.Value) return _windSpeed.Value;
            double exponent = GetVelocityExponent(TerrainClassAsEnum, StabilityClassAsEnum);
            return _windSpeed.Value * System.Math.Pow(Height / _windReferenceHeight.Value, exponent);
        }
        /// <summary>
        /// Matches the exact, case-sensitive strings; any other value leaves the enum as it was.
        /// </summary>
        private void NotifyTransmissivityMethod(stringvalue S)
		{
			string Val = _transmissivityMethodString.Value;
			
			if(Val == "UserSpecified")_transmissivityMethod = globals.fswTransmissivityMethod.tmUser;
			else if(Val == "Calculated")_transmissivityMethod = globals.fswTransmissivityMethod.tmCalculated;
			else if(Val == "CalcNoLimits")_transmissivityMethod = globals.fswTransmissivityMethod.tmCalcNoLimits;
			else if(Val == "Wayne")_transmissivityMethod = globals.fswTransmissivityMethod.tmWayne;
		}
		
		
		/// <summary>
		/// Turning one option on turns the other off, while turning one off leaves the other alone.
		/// The data view is refreshed in every case.
		/// </summary>
		private void UpdateWindSpeedOpt(boolvalue Sender)
		{
			if (Sender == _doWindSpeedArray && _doWindSpeedArray.Value) _doWindSpeedvsDirection.Value = false;
			if (Sender == _doWindSpeedvsDirection && _doWindSpeedvsDirection.Value) _doWindSpeedArray.Value = false;
			UpdateView(this,globals.fswUpdateViewEnum.uvData);
		}

		/// <summary>
		/// Repeats passes over all 10 positions until a pass makes no swap, moving unknown entries
		/// behind known ones and putting known entries in ascending order, then counts the known
		/// entries. Whole objects are swapped, not values, and Sender is not used. Example: 5,
		/// unknown, 3, then all unknown, becomes 3, 5, unknown…, with a count of 2.
		/// </summary>
		public void SortWindSpeed(dimnumber Sender)
		{
			dimnumber temp;
			bool GoAgain;
			do
			{
				GoAgain = false;
				for(int i = 0;i<9;i++)
				{	
					if (_windSpeedWR[i].Value == Constants.Defines.UNKNOWN && _windSpeedWR[i+1].Value != Constants.Defines.UNKNOWN)
					{
						temp = _windSpeedWR[i];
						_windSpeedWR[i] = _windSpeedWR[i + 1];
						_windSpeedWR[i + 1] = temp;
						GoAgain = true;
					}
					else if (_windSpeedWR[i].Value > _windSpeedWR[i+1].Value && _windSpeedWR[i+1].Value != Constants.Defines.UNKNOWN) 
					{
						temp = _windSpeedWR[i];
						_windSpeedWR[i] = _windSpeedWR[i + 1];
						_windSpeedWR[i + 1] = temp;
						GoAgain = true;
					}
				}
			} while (GoAgain);
			// Counting every slot gives the same result as counting the leading known entries,
			// because the sort has already put the unknown ones last.
			int i2 = 0;
			for (int i = 0; i < 10; i++)
			{
				temp = _windSpeedWR[i];
				if (temp.Value != Constants.Defines.UNKNOWN) i2++;
			}
			_windSpeedSize = i2;
		}
		
		/// <summary>
		/// The Wind, Atmosphere, Background and Transmissivity sections must exist, and a missing
		/// one throws fsexFileException. WindRoseCalculations and DispersionData are optional, and
		/// when absent the constructor defaults stay. Flaresim exceptions are rethrown and anything
		/// else is wrapped in a file exception; for example, a missing Name attribute throws
		/// NullReferenceException, which gets wrapped.
		/// </summary>
		public void XmlRead(XElement El)
		{
			try
			{
				_name = El.Attribute("Name").Value;
				XElement tsub = El.Element("Wind");
				if (tsub == null) throw new ErrorHandling.fsexFileException("Unable to find Environment:Wind");
				_windSpeed.XmlRead(tsub, "Speed",true);
				_windDirection.XmlRead(tsub, "Direction",true);
				tsub = El.Element("Atmosphere");
				if (tsub == null) throw new ErrorHandling.fsexFileException("Unable to find Environment:Atmosphere");
				_temperature.XmlRead(tsub, "Temperature",true);
				_humidity.XmlRead(tsub, "Humidity", true);
				_pressure.XmlRead(tsub, "Pressure",true);
				tsub = El.Element("Background");
				if (tsub == null) throw new ErrorHandling.fsexFileException("Unable to find Environment:Background");
				_solarRadiation.XmlRead(tsub, "SolarRadiation",true);
				_noise.XmlRead(tsub, "Noise" , true);
				// Files of version 2 or lower lack these per-environment flags; RecallFixUp fills
				// them afterwards from the case options.
				if (((fswCase)this.GetCase()).FileVersionRead > 2)
				{
					_useSolarRadiation.XmlRead(tsub,"UseSolarRadiation",true,true);
					_useBackGroundNoise.XmlRead(tsub,"UseBackgroundNoise",true,true);
				}
				tsub = El.Element("Transmissivity");
				if (tsub == null) throw new ErrorHandling.fsexFileException("Unable to find Environment:Transmissivity");
				// Read with XmlReadAndNotify, while _transmissivityMethod is derived from the
				// string only in NotifyTransmissivityMethod.
				TransmissivityMethodString.XmlReadAndNotify(tsub,"TransmissivityMethod",true);
				_transmissivity.XmlRead(tsub, "TransmissivityValue", true);
				_transmissivityMin.XmlRead(tsub, "TransmissivityMin",false);
				_transmissivityMax.XmlRead(tsub, "TransmissivityMax", false);
				
				tsub = El.Element("WindRoseCalculations");
				if (tsub != null)
				{
					_doWindSpeedArray.XmlRead(tsub, "DoWindSpeedArray",true,false);
					_doWindSpeedvsDirection.XmlRead(tsub, "DoWindSpeedvsDirection",true,false);
					_useWindRoseForStackSizing.XmlRead(tsub, "UseWindRoseForStackSizing", true,false);
					XElement tsub2 = tsub.Element("WindSpeedArray");
					if(tsub2 != null)
					{
						var els = from el in tsub2.Elements("WindSpeed")
								  select el;
						// The count comes straight from the file, with no sort or check. More than
						// 10 elements throws IndexOutOfRangeException, which the handler below
						// wraps as a file error. Entries past the count keep their earlier values.
						_windSpeedSize = els.Count<XElement>();
						for(int i = 0;i<_windSpeedSize;i++) _windSpeedWR[i].XmlRead(els.ElementAt<XElement>(i),true);
					}
					tsub2 = tsub.Element("WindSpeedvsDirection");
					if (tsub2 != null)
					{
						var els = from el in tsub2.Elements("WindSpeed")
								  select el;
						// Fills the direction entries from the start; more than 16 elements throws
						// in the same way, and fewer leave the rest as they were.
						for (int i = 0; i < els.Count<XElement>(); i++)
							_windDirectionWR[i].XmlRead(els.ElementAt<XElement>(i), true);
					}
				}

				tsub = El.Element("DispersionData");
				if (tsub != null)
				{
					_stabilityClass.XmlRead(tsub, "StabilityClass",true);
					_terrainClass.XmlRead(tsub, "TerrainClass", true);
					_surfaceRoughness.XmlRead(tsub, "SurfaceRoughness", true);
					_windReferenceHeight.XmlRead(tsub, "WindReferenceHeight", true);
					_correctWindForHeight.XmlRead(tsub, "CorrectWindSpeedForHeight", true,false);
				}

				// The min and max read from the file count as current results, so a later
				// ClearResults resets them.
				_resultsok = true;
			}
			catch(ErrorHandling.fsexFlaresimException TheExc)
			{
				throw TheExc;
			}
			catch(Exception TheExc)
			{
				throw new ErrorHandling.fsexFileException("Unknown error reading Environment" ,TheExc);
			}
		}

		/// <summary>
		/// Call after XmlRead, once the case's calculation options hold their loaded values. For
		/// files older than version 3 it copies the case-wide solar radiation and noise flags into
		/// this environment; newer files are left alone.
		/// </summary>
		public void RecallFixUp()
		{
			fswCase TheCase = GetCase();
			if (TheCase.FileVersionRead < 3)
			{//use object value = case value
				_useBackGroundNoise.Value = TheCase.CalcOptions.BackgroundNoise.Value;
				_useSolarRadiation.Value = TheCase.CalcOptions.SolarRadiation.Value;
			}
		}


		/// <summary>
		/// Writes the layout XmlRead expects, plus the active flag. The wind rose and dispersion
		/// sections are always written. Only the first _windSpeedSize wind speeds are saved, so the
		/// count XmlRead takes from the element count matches; the direction table is always
		/// written as 16 entries.
		/// </summary>
		public void XmlSave(XElement El)
		{
			try
			{
				XElement tEl = new XElement("Environment",
					new XAttribute("Name",_name));
				_isactive.XmlSave(tEl,"Active");
				XElement sub = new XElement("Wind");
				_windSpeed.XmlSave(sub,"Speed");
				_windDirection.XmlSave(sub,"Direction");
				tEl.Add(sub);
				sub = new XElement("Atmosphere");
				_temperature.XmlSave(sub,"Temperature");
				_humidity.XmlSave(sub,"Humidity");
				_pressure.XmlSave(sub,"Pressure");
				tEl.Add(sub);
				sub = new XElement("Background");
				_solarRadiation.XmlSave(sub,"SolarRadiation");
				_noise.XmlSave(sub,"Noise");
				_useSolarRadiation.XmlSave(sub,"UseSolarRadiation");
				_useBackGroundNoise.XmlSave(sub,"UseBackgroundNoise");
				tEl.Add(sub);
				sub = new XElement("Transmissivity");
				_transmissivityMethodString.XmlSave(sub,"TransmissivityMethod");
				_transmissivity.XmlSave(sub, "TransmissivityValue");
				_transmissivityMin.XmlSave(sub, "TransmissivityMin");
				_transmissivityMax.XmlSave(sub, "TransmissivityMax");
				tEl.Add(sub);
				sub = new XElement("WindRoseCalculations");
				_doWindSpeedArray.XmlSave(sub, "DoWindSpeedArray");
				_doWindSpeedvsDirection.XmlSave(sub, "DoWindSpeedvsDirection");
				_useWindRoseForStackSizing.XmlSave(sub, "UseWindRoseForStackSizing");
				XElement xindsub = new XElement("WindSpeedArray");
				for (int i = 0; i < _windSpeedSize; i++)
					_windSpeedWR[i].XmlSave(xindsub, "WindSpeed");
				sub.Add(xindsub);
				xindsub = new XElement("WindSpeedvsDirection");
				for (int i = 0; i < 16; i++)
					_windDirectionWR[i].XmlSave(xindsub, "WindSpeed");
				sub.Add(xindsub);
				tEl.Add(sub);
				sub = new XElement("DispersionData");
				_stabilityClass.XmlSave(sub, "StabilityClass");
				_terrainClass.XmlSave(sub, "TerrainClass");
				_surfaceRoughness.XmlSave(sub, "SurfaceRoughness");
				_windReferenceHeight.XmlSave(sub, "WindReferenceHeight");
				_correctWindForHeight.XmlSave(sub, "CorrectWindSpeedForHeight");
				tEl.Add(sub);

				El.Add(tEl);
			}
			catch (ErrorHandling.fsexFlaresimException TheExc)
			{
				throw TheExc;
			}
			catch (Exception TheExc)
			{
				throw new ErrorHandling.fsexFileException("Unknown error saving Environment" ,TheExc);
			}
		}
        /// <summary>
        /// Builds the model for the current method from the CalculationValue fields and runs its
        /// PreCalculate. Any exception gives false. If no branch matches, the model from an earlier
        /// run is reused, and when there is none the call on null throws, so the result is also
        /// false.
        /// </summary>
        public bool PreCalculate() 
        {
            try
            {
                switch (_transmissivityMethod)
                {
                    case globals.fswTransmissivityMethod.tmCalculated:
                        this._activeTransmissivity = new APITransmissivity() { Humidity = this._humidity.CalculationValue };
                        break;
                    case globals.fswTransmissivityMethod.tmUser:
                        this._activeTransmissivity = new ConstantTransmissivity() { Value = this._transmissivity.CalculationValue };
                        break;
                    case globals.fswTransmissivityMethod.tmCalcNoLimits:
                        this._activeTransmissivity = new APINoLimitsTransmissivity() { Humidity = this._humidity.CalculationValue };
                        break;
                    case globals.fswTransmissivityMethod.tmWayne:
                        this._activeTransmissivity = new WayneTransmissivity()
                        {
                            Humidity = this._humidity.CalculationValue,
                            AmbientTemperature = this._temperature.CalculationValue
                        };
                        break;

                }

                this._activeTransmissivity.PreCalculate();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Must follow a successful PreCalculate. Copies the model's minimum and maximum into the
        /// result fields that ClearResults resets.
        /// </summary>
        public void PostCalculate() 
        {
            this._transmissivityMin.CalculationValue = this._activeTransmissivity.MinTransmissivity;
            this._transmissivityMax.CalculationValue = this._activeTransmissivity.MaxTransmissivity;
        }

        /// <summary>
        /// Like GetWindVelocity but starts from CalculationValue and scales only strictly above the
        /// reference height. Example: 4 m/s, reference 10 m, height 60 m, urban E exponent 0.4
        /// gives 4 × 6^0.4 ≈ 8.19.
        /// </summary>
        public double CalcCorrectedWindspeed(double H)
        {
            double V = _windSpeed.CalculationValue;
            if (_correctWindForHeight.Value && H > _windReferenceHeight.Value)
            {
                //extrapolate the wind speed to the Pressure seal height.
                double p = fswEnvironment.GetVelocityExponent(TerrainClassAsEnum, StabilityClassAsEnum);
                V = V * System.Math.Pow(H / _windReferenceHeight.Value, p);
            }
            return V;
        }

        /// <summary>
        /// Converts the wind speed to the unit named in the options, so the correlation constants
        /// apply in that unit, and throws when the conversion gives unknown. The speed is scaled
        /// with height as in CalcCorrectedWindspeed. Below the transition speed, in the same unit,
        /// the first A·V^B+C correlation is used, and at or above it the second.
        /// </summary>
        public double HeatTransferCoefficient(fswCalcOptions CO, double T, double H)
        {//assumes correct units set on dimnumbers
            //all dimnumber members should be in units.
            double rval;
            double V = _windSpeed.GetValueWithUnits(CO.HTCWindSpeedUnit.Value);
            if (generics.IsUnknown(V)) throw new ErrorHandling.fsexFlaresimException(String.Format("Unrecognised velocity unit {0} for heat transfer coefficient", CO.HTCWindSpeedUnit));
            if (_correctWindForHeight.Value && H > _windReferenceHeight.Value)
            {
                //extrapolate the wind speed to the Pressure seal height.
                double p = fswEnvironment.GetVelocityExponent(TerrainClassAsEnum, StabilityClassAsEnum);
                V = V * System.Math.Pow(H / _windReferenceHeight.Value, p);
            }
            if (V < CO.HTCTransitionWindSpeed.GetValueWithUnits(CO.HTCWindSpeedUnit.Value))
            {
                rval = CO.HTC1_A.Value*System.Math.Pow(V,CO.HTC1_B.Value)+CO.HTC1_C.Value;
            }
            else
            {
                rval = CO.HTC2_A.Value*System.Math.Pow(V,CO.HTC2_B.Value)+CO.HTC2_C.Value;
            }

            return rval;
        }

        /// <summary>
        /// Finds a value by bilinear interpolation in the wind chill table, by temperature in °F
        /// and by the wind speed at the given height in mph. Temperatures below 30 °F are treated
        /// as 30, above 80 °F the method returns 0, and speed is capped at 35 mph.
        /// </summary>
        public double WindChill(double Height)
        {
            double TF;
            double Vmph;
            double Fci, Fcii, Tr;
            int Ti, Tii;
            int Vi, Vii;

            TF = _temperature.CalculationValue * 1.8 - 459.67;// kelvin to farenheit
            if (TF < 30) TF = 30;
            if (TF > 80) return 0;

            // Vi ends on the last table row whose temperature is at or below TF, and Tii is the
            // row after it. TF is clamped to 30..80 above, so the scan stops by row 6. Example: TF
            // 55 gives Vi 3 (50°F) and Tii 4 (60°F).
            Vi = 1;
            while (Vi < 6 && _dataWindChill[Vi + 1, 0] <= TF) Vi++;
            Tii = Vi + 1;
            // Converts m/s to mph. Dividing by 0.3048 gives ft/s, and multiplying by 3600/5280 gives
            // about 0.682 mph per ft/s. Example: 10 m/s becomes about 22.4 mph.
            Vmph = GetWindVelocity(Height) / .3048 * 3600.0 / 5280.0;//m/s to mph		
            if (Vmph > 35) Vmph = 35;
            // Ti ends on the last column whose speed is at or below Vmph, and Vii is the column
            // after it. Example: 22.4 mph gives Ti 5 (20) and Vii 6 (25).
            Ti = 1;
            while (Ti < 8 && _dataWindChill[0, Ti + 1] <= Vmph) Ti++;
            Vii = Ti + 1;
            // Vii passes 8 only when Ti reaches 8, which means the capped speed of 35 mph, so the
            // last column is used without interpolating.
            if (Vii > 8)
                Fci = _dataWindChill[Vi, 8];
            else
                Fci = (_dataWindChill[Vi, Vii] - _dataWindChill[Vi, Ti]) / (_dataWindChill[0, Vii] - _dataWindChill[0, Ti]) * (Vmph - _dataWindChill[0, Ti]) + _dataWindChill[Vi, Ti];
            // Tii passes 6 only when Vi is 6, which means TF is exactly 80, so only one row is
            // used.
            if (Tii > 6)
                Tr = Fci;
            else
            {
                if (Vii > 8)
                    Fcii = _dataWindChill[Tii, 8];
                else
                    Fcii = (_dataWindChill[Tii, Vii] - _dataWindChill[Tii, Ti]) / (_dataWindChill[0, Vii] - _dataWindChill[0, Ti]) * (Vmph - _dataWindChill[0, Ti]) + _dataWindChill[Tii, Ti];
                // Interpolates linearly between the two rows. Example with TF 55 and 22.4 mph: Fci
                // = 210 + 15/5 × 2.4 = 217.2, Fcii = 145 + 10/5 × 2.4 = 149.8, Tr = 217.2 + (149.8
                // − 217.2)/10 × 5 = 183.5, and the method returns about 542.2.
                Tr = (Fcii - Fci) / (_dataWindChill[Tii, 0] - _dataWindChill[Vi, 0]) * (TF - _dataWindChill[Vi, 0]) + Fci;
            }
            return Tr * 2.955;//convert Cal/(cm^2.hr) into watts			
        }

        #region case study members

        /// <summary>
        /// Built once by InitialiseCaseStudy and returned without copying, so callers see any
        /// reordering Sort makes.
        /// </summary>
        public List<csVarWrapper> GetInputVars { get { return _csInputVars; } }
        public List<csVarWrapper> GetInputRangeVars { get { return _csInputRangeVars; } }
        public List<csVarWrapper> GetResultVars { get { return _csResultVars; } }


        /// <summary>
        /// Offers no actions, and RunAction below does nothing.
        /// </summary>
        public List<csActionOption> GetActionOptions { get { return null; } }

        public string SortOrder { get { return _sortOrder; } }
        /// <summary>
        /// Re-sorts all three lists only when the requested order differs from the current one. Any
        /// name other than "ByAlpha" is treated as "ByIndex", and the order actually used is
        /// recorded.
        /// </summary>
        public void Sort(string SortType)//3.55
        {
            if (SortType != _sortOrder)
            {
                switch (SortType)
                {
                    case "ByIndex":
                        _csInputVars.Sort(new csWrapperCompareIdx());
                        _csInputRangeVars.Sort(new csWrapperCompareIdx());
                        _csResultVars.Sort(new csWrapperCompareIdx());
                        _sortOrder = "ByIndex";
                        break;
                    case "ByAlpha":
                        _csInputVars.Sort(new csWrapperCompare());
                        _csInputRangeVars.Sort(new csWrapperCompare());
                        _csResultVars.Sort(new csWrapperCompare());
                        _sortOrder = "ByAlpha";
                        break;
                    default:
                        _csInputVars.Sort(new csWrapperCompareIdx());
                        _csInputRangeVars.Sort(new csWrapperCompareIdx());
                        _csResultVars.Sort(new csWrapperCompareIdx());
                        _sortOrder = "ByIndex";
                        break;
                }
            }
        }
        /// <summary>
        /// Wraps each input with a display name and index, then sorts the input and result lists by
        /// index. The range list is filled after that sort with only the numeric (csvtDNum) inputs,
        /// so it follows index order too and leaves out the boolean and string inputs.
        /// </summary>
        public void InitialiseCaseStudy()
        {
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();

            _csInputVars.Add(new csVarWrapper("Active", _isactive,11));
            _csInputVars.Add(new csVarWrapper("Wind Speed", _windSpeed,1));
            _csInputVars.Add(new csVarWrapper("Wind Direction", _windDirection,2));
            _csInputVars.Add(new csVarWrapper("Temperature", _temperature, 7));
            _csInputVars.Add(new csVarWrapper("Humidity", _humidity, 8));
            _csInputVars.Add(new csVarWrapper("Solar Radiation", _solarRadiation,3));
            _csInputVars.Add(new csVarWrapper("Noise", _noise,4));
            _csInputVars.Add(new csVarWrapper("Use Solar Radiation", _useSolarRadiation,5));
            _csInputVars.Add(new csVarWrapper("Use Background Noise", _useBackGroundNoise,6));
            _csInputVars.Add(new csVarWrapper("Transmissivity Method", _transmissivityMethodString,10));
            _csInputVars.Add(new csVarWrapper("Transmissivity User Spec.", _transmissivity,11));
            _csInputVars.Add(new csVarWrapper("Atm. Pressure", _pressure,9));
            _csInputVars.Add(new csVarWrapper("Stability Class", _stabilityClass,12));
            _csInputVars.Add(new csVarWrapper("Terrain Class", _terrainClass,13));
            _csInputVars.Add(new csVarWrapper("Surface Roughness", _surfaceRoughness,14));
            _csInputVars.Add(new csVarWrapper("Wind Reference Height", _windReferenceHeight,15));
            _csInputVars.Add(new csVarWrapper("Correct Wind For Height", _correctWindForHeight, 16));

            _csResultVars.Add(new csVarWrapper("Transmissivity Max", _transmissivityMax,1));
            _csResultVars.Add(new csVarWrapper("Transmissivity Min", _transmissivityMin,2));

            _csInputVars.Sort(new csWrapperCompareIdx());
            _csResultVars.Sort(new csWrapperCompareIdx());
            _sortOrder = "ByIndex";

            foreach (csVarWrapper Var in _csInputVars)
            {
                if (Var.VarType == csVarTypeEnum.csvtDNum) _csInputRangeVars.Add(Var);
            }
        }

        public void RunAction(string SaveRoot, csAction TheAction) { }
        #endregion
    }
}
