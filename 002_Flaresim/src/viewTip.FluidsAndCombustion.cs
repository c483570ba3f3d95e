/*
 * Links a flare tip object (_tipObj) to three grids on the viewTip form: fluids, combustion inputs
 * and emissions. In the fluids and combustion grids, column 0 holds row names, column 1 the unit
 * symbol and column 2 the value. An edit in column 2 is validated into _tipObj using the unit
 * shown in column 1, then redisplayed. An edit in column 1 only reformats the stored value in the
 * new unit. UpdateData_Fluids writes names, units and values into the grids, and
 * UpdateResults_Fluids then refreshes only the values. Because the edit handlers read units from
 * column 1, UpdateData_Fluids has to run first to fill those cells.
 */
using System;

using System.Windows.Forms;

using Flaresim.ErrorHandling;
using static Flaresim.globals;



using C1.Win.C1FlexGrid;
namespace Flaresim
{
	public partial class viewTip : Form
	{
		/// <summary>
		/// The tip being edited; every handler and update method reads from it and writes to it.
		/// </summary>
		private fswTip _tipObj;
		private bool _inupdate;
		/// <summary>
		/// Fluid rows: 1 primary fluid, 2 mass flow, 3 mole or standard volume flow, 4 secondary
		/// header, 5 to 7 secondary fluid, 9 to 11 assist fluid.
		/// </summary>
		private C1FlexGrid flxFluids;
		/// <summary>
		/// Combustion rows: 1 combustion air ratio (no unit symbol) and 2 flame temperature.
		/// </summary>
		private C1FlexGrid flxCombInput;
		private C1FlexGrid flxEmissions;
		#region Event handlers : Fluids tab
		/// <summary>
		/// Routes a finished cell edit to the matching _tipObj property by column and row. Any
		/// exception is rethrown wrapped, with the handler name as a prefix. Rows not listed in a
		/// switch, such as 4 and 8, are ignored.
		/// </summary>
		private void flxFluids_AfterEdit(object sender, RowColEventArgs e)
		{

			try
			{

				// Records this grid as the last one the user edited.
				fswFlaresim.LastFocus = flxFluids;

				

				//=================================================================
				// UNITS COLUMN
				//=================================================================
				if (e.Col == 2)
				{

					switch (e.Row)
					{

						//----- Primary Fluid
						case 1:

							// Validation runs only when the text differs from the stored name. The
							// redraw below runs every time, so rejected or unchanged text is
							// replaced by what the object holds.
							if (flxFluids[1, 2].ToString() != _tipObj.PrimaryFluidString.Value )
							{
								_tipObj.PrimaryFluidString.ValidateString(flxFluids[1, 2].ToString(),true);
							}

							grids.UpdateString(flxFluids, 1, 1, 1, 2 , _tipObj.PrimaryFluidString );
							

							break;

						//----- Primary Mass Flow
						case 2:

							//Special case: if this is a VFC Water to be calced with Welltest API and the Primary Mass flow is being edited, 
							// then we need to modify the results grid
							if (_tipObj.PrimaryFluid != null)
							{
								// For a WellTest tip whose primary fluid uses the Welltest API
								// method, row 3 shows BBLFlow instead of mole flow, so the row 3
								// redraw must use BBLFlow.
								if( _tipObj.TipTypeString.Value =="WellTest" && _tipObj.PrimaryFluid.ThermoMethod.Value == "Welltest API")
								{
									_tipObj.PrimaryMassFlow.ValidateUnitValue(flxFluids[2,2].ToString(),flxFluids[2,1].ToString(),false);
									grids.UpdateValue(flxFluids,2,2,_tipObj.PrimaryMassFlow ,flxFluids[2,1].ToString(),"sigfig");
									grids.UpdateValue(flxFluids,3,2,_tipObj.BBLFlow ,flxFluids[3,1].ToString(),"sigfig");
									// Ends the case early so the mole-flow path below does not run
									// as well.
									break;
								}
							}


							// Row 3 is redrawn after row 2 is validated, so the paired flow shows
							// what the object holds after the edit.
							_tipObj.PrimaryMassFlow.ValidateUnitValue(flxFluids[2,2].ToString(),flxFluids[2,1].ToString(),false);
							grids.UpdateValue(flxFluids,2,2,_tipObj.PrimaryMassFlow ,flxFluids[2,1].ToString(),"sigfig");
							grids.UpdateValue(flxFluids,3,2,_tipObj.PrimaryMoleFlow ,flxFluids[3,1].ToString(),"sigfig");

							break;

						//----- Primary Mole Flow
						case 3:


							//Special case: if this is a VFC Water to be calced with Welltest API and the Primary Mole flow is being edited, 
							// then we need to modify the results grid
							if (_tipObj.PrimaryFluid != null)
							{
								if( _tipObj.TipTypeString.Value =="WellTest" && _tipObj.PrimaryFluid.ThermoMethod.Value == "Welltest API")
								{
									// In the Welltest API case, the row 3 entry is taken as a
									// standard volume flow stored in BBLFlow, not as a mole flow.
									_tipObj.BBLFlow.ValidateUnitValue(flxFluids[3,2].ToString(),flxFluids[3,1].ToString(),false);
									grids.UpdateValue(flxFluids,3,2,_tipObj.BBLFlow ,flxFluids[3,1].ToString(),"sigfig");
									grids.UpdateValue(flxFluids,2,2,_tipObj.PrimaryMassFlow ,flxFluids[2,1].ToString(),"sigfig");
									break;
								}
							}


							_tipObj.PrimaryMoleFlow.ValidateUnitValue(flxFluids[3,2].ToString(),flxFluids[3,1].ToString(),false);
							grids.UpdateValue(flxFluids,3,2,_tipObj.PrimaryMoleFlow ,flxFluids[3,1].ToString(),"sigfig");
							grids.UpdateValue(flxFluids,2,2,_tipObj.PrimaryMassFlow ,flxFluids[2,1].ToString(),"sigfig");

							break;

						//----- Secondary Fluid
						case 5:

							if (flxFluids[5, 2].ToString() != _tipObj.SecondaryFluidString.Value)
							{
								_tipObj.SecondaryFluidString.ValidateString(flxFluids[5, 2].ToString(), true);
							}

							grids.UpdateString(flxFluids, 5, 1, 5, 2, _tipObj.SecondaryFluidString);

							break;
						//----- Secondary Mass Flow
						case 6:

							// Secondary rows mirror the primary ones, without the Welltest special
							// case.
							_tipObj.SecondaryMassFlow.ValidateUnitValue(flxFluids[6, 2].ToString(), flxFluids[6, 1].ToString(), false);

							grids.UpdateValue(flxFluids, 6, 2, _tipObj.SecondaryMassFlow, flxFluids[6, 1].ToString(), "sigfig");
							grids.UpdateValue(flxFluids, 7, 2, _tipObj.SecondaryMoleFlow, flxFluids[7, 1].ToString(), "sigfig");

							break;
						//----- Secondary Mole Flow
						case 7:

							_tipObj.SecondaryMoleFlow.ValidateUnitValue(flxFluids[7, 2].ToString(), flxFluids[7, 1].ToString(), false);

							grids.UpdateValue(flxFluids, 7, 2, _tipObj.SecondaryMoleFlow, flxFluids[7, 1].ToString(), "sigfig");
							grids.UpdateValue(flxFluids, 6, 2, _tipObj.SecondaryMassFlow, flxFluids[6, 1].ToString(), "sigfig");

							break;
						//----- Assist Fluid
						case 9:

							if (flxFluids[9, 2].ToString() != _tipObj.AssistFluidName.Value)
							{
								_tipObj.AssistFluidName.ValidateString(flxFluids[9, 2].ToString(), true);
							}
							grids.UpdateString(flxFluids, 9, 1, 9, 2, _tipObj.AssistFluidName);

							break;
						//----- Assist Fluid Rate Input
						case 10:
							//if Assist Basis <> Smokeless, validate
							if (_tipObj.AssistFluid.AssistFluidBasis != fswAssistFluidBasisEnum.abSmokeless)
							{
								// With the Smokeless basis, nothing is validated. The redraw below
								// then puts back the stored user rate, so the typed value is
								// discarded.
								_tipObj.AssistFluidRateUser.ValidateUnitValue(flxFluids[10, 2].ToString(), flxFluids[10, 1].ToString(), true);
							}

							grids.UpdateValue(flxFluids, 10, 2, _tipObj.AssistFluidRateUser, flxFluids[10, 1].ToString(), "sigfig");
							grids.UpdateValue(flxFluids, 11, 2, _tipObj.AssistFluidFlowRatio, flxFluids[11, 1].ToString(), "sigfig");

							break;
						//----- Flow Ratio
						case 11:
							//if Assist Basis <> Smokeless, validate
							if (_tipObj.AssistFluid.AssistFluidBasis != fswAssistFluidBasisEnum.abSmokeless)
							{
								_tipObj.AssistFluidFlowRatio.ValidateUnitValue(flxFluids[11, 2].ToString(), flxFluids[11, 1].ToString(), true);
								// Once a ratio is entered, the user rate is set to UNKNOWN, so the
								// ratio becomes the input that counts. Row 10 is then redrawn from
								// that unknown user rate.
								_tipObj.AssistFluidRateUser.SpecifiedValue = Constants.Defines.UNKNOWN;
							}

							grids.UpdateValue(flxFluids, 11, 2, _tipObj.AssistFluidFlowRatio, flxFluids[11, 1].ToString(), "sigfig");
							grids.UpdateValue(flxFluids, 10, 2, _tipObj.AssistFluidRateUser, flxFluids[10, 1].ToString(), "sigfig");

							break;
					}
				}

				//=================================================================
				// LABEL COLUMN
				//=================================================================
				else if (e.Col == 1)
				{
					switch (e.Row)
					{

						//----- Primary Fluid
						case 1:

							// Row 1 uses a fluid-name cell in column 1 as well as column 2. Both
							// columns are rewritten from PrimaryFluidString by UpdateString.
							if (flxFluids[1, 1].ToString() != _tipObj.PrimaryFluidString.Value)
							{
								_tipObj.PrimaryFluidString.ValidateString(flxFluids[1, 1].ToString(), true);
							}
							grids.UpdateString(flxFluids, 1, 1, 1, 2 , _tipObj.PrimaryFluidString );


							break;

						//----- Primary Mass Flow
						case 2:

							flxFluids[2,2] =_tipObj.PrimaryMassFlow.GetValueWithFormat(flxFluids[2,1].ToString(),"sigfig");
							break;

						//----- Primary Mole Flow
						case 3:

							//Special case: if this is a VFC Water to be calced with Welltest API, we need to display the Stdvol flow
							if( _tipObj.PrimaryFluid != null)
							{
								// Same Welltest API check as for values: row 3 then holds a
								// standard volume unit, so BBLFlow is reformatted instead of mole
								// flow.
								if( _tipObj.TipTypeString.Value =="WellTest" && _tipObj.PrimaryFluid.ThermoMethod.Value == "Welltest API")
								{
									flxFluids[3,2] =_tipObj.BBLFlow.GetValueWithFormat(flxFluids[3,1].ToString(),"sigfig");
									break;
								}
							}


							flxFluids[3,2] =_tipObj.PrimaryMoleFlow.GetValueWithFormat(flxFluids[3,1].ToString(),"sigfig");
							break;
						//----- Secondary Fluid
						case 5:

							if (flxFluids[5, 1].ToString() != _tipObj.SecondaryFluidString.Value)
							{
								_tipObj.SecondaryFluidString.ValidateString(flxFluids[5, 1].ToString(), true);
							}

							grids.UpdateString(flxFluids, 5, 1, 5, 2, _tipObj.SecondaryFluidString);

							break;
						//----- Secondary Mass Flow
						case 6:

							flxFluids[6, 2] = _tipObj.SecondaryMassFlow.GetValueWithFormat(flxFluids[6, 1].ToString(), "sigfig");

							break;
						//----- Secondary Mole Flow
						case 7:

							flxFluids[7, 2] = _tipObj.SecondaryMoleFlow.GetValueWithFormat(flxFluids[7, 1].ToString(), "sigfig");

							break;
						//----- Assist Fluid
						case 9:

							if (flxFluids[9, 1].ToString() != _tipObj.AssistFluidName.Value)
							{
								_tipObj.AssistFluidName.ValidateString(flxFluids[9, 1].ToString(), true);

							}
							grids.UpdateString(flxFluids, 9, 1, 9, 2, _tipObj.AssistFluidName);

							break;
						//----- Assist Fluid Rate Input
						case 10:

							//if Assist Basis <> Smokeless, show the user rate in the new units
							if (_tipObj.AssistFluid.AssistFluidBasis != fswAssistFluidBasisEnum.abSmokeless)
							{
								flxFluids[10, 2] = _tipObj.AssistFluidRateUser.GetValueWithFormat(flxFluids[10, 1].ToString(), "sigfig");

							}
							else
							{
								// With the Smokeless basis, the rate shown is AssistFluidRate
								// rather than the user entry.
								flxFluids[10, 2] = _tipObj.AssistFluidRate.GetValueWithFormat(flxFluids[10, 1].ToString(), "sigfig");
							}

							break;
						//----- Flow Ratio
						case 11:

							flxFluids[11, 2] = _tipObj.AssistFluidFlowRatio.GetValueWithFormat(flxFluids[11, 1].ToString(), "sigfig");


							break;
					}
				}
			}

			catch (Exception ex)
			{
				// Wraps the error with this handler's name so the source of the failure is kept.
				throw new fsexFlaresimException("flxFluids_AfterEdit:", ex);
			}

		}
		#endregion


		#region Event handlers : Combustion tab
		/// <summary>
		/// Cancels any selection that includes column 0, so the name column cannot be selected.
		/// </summary>
		private void flxCombInput_BeforeSelChange(object sender, RangeEventArgs e)
		{
			C1.Win.C1FlexGrid.CellRange newRng;

			newRng = e.NewRange;

			//prevent the user from being able to select the name column
			if (newRng.ContainsCol(0))
			{
				e.Cancel = true;

			}
		}
		/// <summary>
		/// Sets which editor a cell gets before editing starts. In column 1, only row 2 (flame
		/// temperature) may change unit. Its drop-down comes from the unit manager's temperature
		/// list. Every other row in column 1 is cancelled, so the air ratio unit stays fixed.
		/// </summary>
		private void flxCombInput_BeforeEdit(object sender, RowColEventArgs e)
		{

			if (e.Col == 1)
			{

				switch (e.Row)
				{


					case 2:
						flxCombInput.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
						break;

					default:
						flxCombInput.Cols[1].ComboList = "";
						e.Cancel = true;
						break;

				}

			}



			if (e.Col == 2)
			{
				// Clears the drop-down list for value cells so values are typed as free text.
				flxCombInput.Cols[2].ComboList = "";

			}

		}

		/// <summary>
		/// Works like the fluids handler for the two combustion rows. Value edits are validated
		/// using the column 1 unit; unit edits only reformat.
		/// </summary>
		private void flxCombInput_AfterEdit(object sender, RowColEventArgs e)
		{


			try
			{

				fswFlaresim.LastFocus = flxCombInput;
				

				//=================================================================
				// UNITS COLUMN
				//=================================================================
				if (e.Col == 2)
				{

					switch (e.Row)
					{
						//----- Combustion Air Ratio -----
						case 1:
							_tipObj.CombustionAirRatio.ValidateUnitValue(flxCombInput[1, 2].ToString(),flxCombInput[1,1].ToString(),false);
							grids.UpdateValue(flxCombInput,1,2,_tipObj.CombustionAirRatio,flxCombInput[1,1].ToString(),"sigfig");
							break;

						//----- Flame Temperature -----
						case 2:
							// Unlike the air ratio, the flame temperature is validated with the
							// third argument set to true, matching the fluid-name and assist-fluid
							// inputs.
							_tipObj.FlameTemperature.ValidateUnitValue(flxCombInput[2, 2].ToString(), flxCombInput[2, 1].ToString(), true);
							grids.UpdateValue(flxCombInput, 2, 2,_tipObj.FlameTemperature, flxCombInput[2, 1].ToString(), "sigfig");
							break;
					}
				}

				//=================================================================
				// LABEL COLUMN
				//=================================================================
				else if (e.Col == 1)
				{
					switch (e.Row)
					{

						//----- Combustion Air Ratio -----
						case 1:

							flxCombInput[1,2] =_tipObj.CombustionAirRatio.GetValueWithFormat(flxCombInput[1,1].ToString(),"sigfig");

							break;

						//----- Flame Temperature -----
						case 2:

							flxCombInput[2,2] =_tipObj.FlameTemperature.GetValueWithFormat(flxCombInput[2,1].ToString(),"sigfig");
							break;


					}
				}


			}

			catch (Exception ex)
			{

				// Wraps any error with this handler's name as a prefix.
				throw new fsexFlaresimException("flxCombInput_AfterEdit:", ex);

			}



		}
		#endregion


		/// <summary>
		/// Fills both grids from _tipObj: row names, unit symbols from the unit manager's interface
		/// units, and formatted values. The edit handlers read the unit symbols it writes.
		/// </summary>
		private void UpdateData_Fluids()
		{
			//Update values and units from the tip objects to the Fluids Tab Grid
			unitmanagermain unitMgr = fswFlaresim.UnitMgr;

			//----- Primary fluid ------------------
			//Always show a Primary fluid
			flxFluids[1,0] = "Fluid";
			grids.UpdateString(flxFluids,1,1,1,2,_tipObj.PrimaryFluidString);

			flxFluids[2, 1] = unitMgr.MassFlow.InterfaceUnit.Symbol;
			grids.UpdateValue(flxFluids, 2, 2, _tipObj.PrimaryMassFlow, flxFluids[2, 1].ToString(), "sigfig");

			//Special case: if this is a VFC Water to be calced with Welltest API, we need to display the Stdvol flow
			if( _tipObj.PrimaryFluid != null && _tipObj.TipTypeString.Value =="WellTest" && _tipObj.PrimaryFluid.ThermoMethod.Value == "Welltest API")
			{

				flxFluids[3,0] = "Std. Vol. Flow";
				flxFluids[3,1] = unitMgr.StdVolumeFlow.InterfaceUnit.Symbol;
				grids.UpdateValue(flxFluids,3,2, _tipObj.BBLFlow ,flxFluids[3,1].ToString(),"sigfig");

			}
			else
			{
				flxFluids[3,0] = "Mole Flow";
				flxFluids[3,1] = unitMgr.MoleFlow.InterfaceUnit.Symbol;
				grids.UpdateValue(flxFluids,3,2, _tipObj.PrimaryMoleFlow ,flxFluids[3,1].ToString(),"sigfig");

			}


			//----- Secondary fluid --------
			if(_tipObj.TipTypeString.Value == "Combined HP/LP")
			{
				CellRange rng =  flxFluids.GetCellRange(4,0,4,2);
				rng.Data = "Secondary Fluid";
				rng.Style = grids.HeaderStyle;

				flxFluids[1,0] = "Primary (HP) Fluid";
				flxFluids[5,0] = "Secondary (LP) Fluid";
				flxFluids[6,0] = "Mass Flow";
				flxFluids[7,0] = "Mole Flow";

				grids.UpdateString(flxFluids,5,1,5,2 , _tipObj.SecondaryFluidString );

				flxFluids[6,1] = unitMgr.MassFlow.InterfaceUnit.Symbol;
				flxFluids[7,1] = unitMgr.MoleFlow.InterfaceUnit.Symbol;

				grids.UpdateValue(flxFluids,6,2,_tipObj.SecondaryMassFlow,flxFluids[6,1].ToString(),"sigfig");
				grids.UpdateValue(flxFluids,7,2,_tipObj.SecondaryMoleFlow,flxFluids[7,1].ToString(),"sigfig");
			}
			else
			{
				// For any other tip type, the row 4 header is cleared and set back to normal
				// style, and rows 5 to 7 are emptied.
				CellRange rng =  flxFluids.GetCellRange(4,0,4,2);
				rng.Data = "";
				rng.Style = flxFluids.Styles.Normal;

				rng =  flxFluids.GetCellRange(5,0,7,2);
				rng.Data = "";
			}


			//----- Assist fluid ------------
			grids.UpdateString(flxFluids,9,1,9,2,_tipObj.AssistFluidName);


			// Unit symbols for the assist rows are written even when AssistFluid is null. In that
			// case, the value cells are left as they were.
			flxFluids[10, 1] = unitMgr.MassFlow.InterfaceUnit.Symbol;
			flxFluids[11,1] = unitMgr.UnitLess.InterfaceUnit.Symbol;

			//For the Assist Fluid, show a flow rate
			if(_tipObj.AssistFluid != null)
			{
				// Under the User basis, an unknown user rate (for example after a ratio was
				// entered) shows the stored AssistFluidRate instead. Any other basis blanks both
				// cells here.
				if(_tipObj.AssistFluid.AssistFluidBasis == fswAssistFluidBasisEnum.abUser )
				{
					if(_tipObj.AssistFluidRateUser.IsUnknown == true)
					{
						grids.UpdateValue(flxFluids,10,2,_tipObj.AssistFluidRate,flxFluids[10,1].ToString(),"sigfig");
						grids.UpdateValue(flxFluids,11,2,_tipObj.AssistFluidFlowRatio,flxFluids[11,1].ToString(),"sigfig");
					}
					else
					{
						grids.UpdateValue(flxFluids,10,2,_tipObj.AssistFluidRateUser,flxFluids[10,1].ToString(),"sigfig");
						grids.UpdateValue(flxFluids,11,2,_tipObj.AssistFluidFlowRatio,flxFluids[11,1].ToString(),"sigfig");
					}
				}
				else
				{
					flxFluids[10, 2] = "";
					flxFluids[11, 2] = "";
				}
			}

			//----- Combustion Tab ----------
			flxCombInput[1,1] = "";
			flxCombInput[2,1] = fswFlaresim.UnitMgr.Temperature.InterfaceUnit.Symbol;

			grids.UpdateValue(flxCombInput,1,2,_tipObj.CombustionAirRatio ,flxCombInput[1,1].ToString(),"sigfig");
			grids.UpdateValue(flxCombInput,2,2,_tipObj.FlameTemperature ,flxCombInput[2,1].ToString(),"sigfig");


		}

		/// <summary>
		/// Refreshes only values after a calculation, reusing the unit symbols already in column 1.
		/// Names, headers and the air ratio are left unchanged.
		/// </summary>
		private void UpdateResults_Fluids()
		{
			//Update values and units from the tip objects to the Fluids Tab Grid


			grids.UpdateValue(flxFluids,2,2, _tipObj.PrimaryMassFlow,flxFluids[2,1].ToString(),"sigfig");

			// Uses the same Welltest API test as UpdateData_Fluids, so row 3 keeps the property
			// its unit belongs to.
			if( _tipObj.PrimaryFluid != null && _tipObj.TipTypeString.Value =="WellTest" && _tipObj.PrimaryFluid.ThermoMethod.Value == "Welltest API")
			{
				grids.UpdateValue(flxFluids,3,2, _tipObj.BBLFlow ,flxFluids[3,1].ToString(),"sigfig");
			}
			else
			{
				grids.UpdateValue(flxFluids,3,2, _tipObj.PrimaryMoleFlow ,flxFluids[3,1].ToString(),"sigfig");
			}


			//----- Secondary fluid --------
			if(_tipObj.TipTypeString.Value == "Combined HP/LP")

			{

				grids.UpdateValue(flxFluids,6,2,_tipObj.SecondaryMassFlow,flxFluids[6,1].ToString(),"sigfig");
				grids.UpdateValue(flxFluids,7,2,_tipObj.SecondaryMoleFlow,flxFluids[7,1].ToString(),"sigfig");
			}


			// Only the flame temperature is refreshed among the combustion inputs.
			grids.UpdateValue(flxCombInput,2,2,_tipObj.FlameTemperature ,flxCombInput[2,1].ToString(),"sigfig");


			//For the Assist Fluid, show a flow rate
			if(_tipObj.AssistFluid != null)
			{
				if(_tipObj.AssistFluid.AssistFluidBasis == fswAssistFluidBasisEnum.abUser )

				{
					if(_tipObj.AssistFluidRateUser.IsUnknown == true)

					{
						grids.UpdateValue(flxFluids,10,2,_tipObj.AssistFluidRate,flxFluids[10,1].ToString(),"sigfig");
						grids.UpdateValue(flxFluids,11,2,_tipObj.AssistFluidFlowRatio,flxFluids[11,1].ToString(),"sigfig");
					}
					else
					{
						grids.UpdateValue(flxFluids,10,2,_tipObj.AssistFluidRateUser,flxFluids[10,1].ToString(),"sigfig");
						grids.UpdateValue(flxFluids,11,2,_tipObj.AssistFluidFlowRatio,flxFluids[11,1].ToString(),"sigfig");
					}
				}
				else
				{
					grids.UpdateValue(flxFluids,10,2,_tipObj.AssistFluidRate,flxFluids[10,1].ToString(),"sigfig");
					grids.UpdateValue(flxFluids,11,2,_tipObj.AssistFluidFlowRatio,flxFluids[11,1].ToString(),"sigfig");
				}
			}
			else
			{
				// With no assist fluid, both assist value cells are cleared.
				flxFluids[10, 2] = "";
				flxFluids[11, 2] = "";
			}


		}



		#region Emissions Page

		/// <summary>
		/// Sizes the emissions grid, then sets up a merged title across columns 0 to 2 in row 0 and
		/// a "Calculation Method" label in row 1.
		/// </summary>
		public void InitialiseEmissionsTab()
		{

			grids.UpdateSize(flxEmissions,false);

			//initialise title row
			flxEmissions.Rows[0].AllowMerging = true;
			CellRange rng = flxEmissions.GetCellRange(0,0,0,2);
			rng.Data  = "Combustion Gas Calculations";
			// The header style is applied to the whole title row, not only the merged range.
			flxEmissions.Rows[0].Style = grids.HeaderStyle;

			flxEmissions.Rows[1].AllowMerging = true;

			flxEmissions[1,0] = "Calculation Method";

		}
		#region Event handlers : Emissions tab
		/// <summary>
		/// Each check below can only set Cancel to true and never resets it, so any one condition
		/// blocks the selection. Outside expert mode, no selection is allowed. In expert mode,
		/// column 0, the title row 0 and row 2 still cannot be selected.
		/// </summary>
		private void flxEmissions_BeforeSelChange(object sender, RangeEventArgs e)
		{
			if (_tipObj.ExpertMode.Value == false)
			{
				e.Cancel = true;
			}

			C1.Win.C1FlexGrid.CellRange newRng;

			newRng = e.NewRange;

			//prevent the user from being able to select the name column
			if (newRng.ContainsCol(0))
			{
				e.Cancel = true;

			}


			if (newRng.ContainsRow(0) || newRng.ContainsRow(2))
			{                
				e.Cancel=true;
			}
		}


		#endregion
		#endregion
	}
}
