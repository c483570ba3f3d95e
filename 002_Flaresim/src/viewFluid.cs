/*
 * Shows and edits one fswFluid in a tabbed form. The Properties tab holds a three-column grid
 * (label, unit, value), the Options tab holds the thermo object's own view, the Composition tab
 * holds the composition's view, and the Results tab holds a combustion-results grid. The layout of
 * grid rows 6 to 14 depends on the thermo method: "Welltest API" puts its inputs in rows 6–11, its
 * header in row 12 and critical properties in rows 13–14, while other methods use rows 6–10, 11
 * and 12–13. Grid events first limit which cells can be selected and edited, then validate the new
 * text into the fluid and redraw the cell through the grids helpers. Refreshes set _inupdate so
 * the name box's Leave handler does not write back while the form is filling itself.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using C1.Win.C1FlexGrid;

namespace Flaresim
{
	public class viewFluid : System.Windows.Forms.Form
	{
		/// <summary>
		/// The fluid this form edits. Every grid handler reads from and writes to its properties.
		/// </summary>
		private fswFluid _fluidObj;
		/// <summary>
		/// The composition's view, hosted on the Composition tab. UpdateThermoView also uses it, so
		/// it must be set before that method runs.
		/// </summary>
		private viewComposition _compView;
		/// <summary>
		/// The tab shown before the latest tab change. It lets a Welltest fluid be sent back when
		/// it tries to open a tab that does not apply.
		/// </summary>
		private System.Windows.Forms.TabPage _lastTab;
		/// <summary>
		/// True while UpdateStatus, UpdateData or UpdateResults is writing to controls.
		/// tbFluidName_Leave checks it so that a refresh is not taken as a user rename.
		/// </summary>
		private bool _inupdate;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.TextBox tbFluidName;
		private System.Windows.Forms.Label envLabel;
		private System.Windows.Forms.TabPage tcpComposition;
		private System.Windows.Forms.TabPage tcpProperties;
		private System.Windows.Forms.TabControl tcFluid;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.TextBox fluidStatus;
		private System.Windows.Forms.TabPage tcpResults;
		private C1.Win.C1FlexGrid.C1FlexGrid flxResults;
		private System.Windows.Forms.HelpProvider hlpFile;
		private System.Windows.Forms.TabPage tcpOptions;
		private C1.Win.C1FlexGrid.C1FlexGrid flxFluids;

		/// <summary>
		/// InitializeComponent must run first because the tab pages are created there. _compView
		/// must be assigned before UpdateThermoView, which sets its Anchor and would throw on null.
		/// The grids are filled later, in fluid_Load.
		/// </summary>
		public viewFluid(fswFluid theFluid)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_fluidObj = theFluid;
			_compView = (viewComposition) _fluidObj.Composition.ViewData();
			_compView.Location = new Point( 3, 3 );
			tcpComposition.Controls.Add( _compView );
			_compView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			UpdateThermoView();

			// Set the help file/keyword...
			hlpFile.HelpNamespace = fswFlaresim.HelpFile;
			// The form-wide keyword is replaced with a per-tab keyword every time UpdateData or
			// UpdateResults runs.
			hlpFile.SetHelpNavigator( this, HelpNavigator.TopicId );
			hlpFile.SetHelpKeyword( this, "1251" );

			// Save the last tab region
			_lastTab = tcpProperties;
		}

		/// <summary>
		/// Runs after the constructor, when the form is first shown. The grid layouts must exist
		/// before UpdateData and UpdateResults write values into specific rows. When the Properties
		/// tab is selected, both update calls refresh that tab.
		/// </summary>
		private void fluid_Load(object sender, System.EventArgs e)
		{
			// Setup the properties grid.
			InitialiseProperties();

			// Setup the results grid
			InitialiseResults();

			// Update views...
			UpdateData();
			UpdateResults();

			// Update status
			UpdateStatus();
		}

		// Provide a property so that the fluid can be accessed.
		public fswFluid CurrentFluid
		{
			get
			{
				return this._fluidObj;
			}
		}

		/// <summary>
		/// Sets up the fixed rows that do not depend on the method: 0 "Method" header, 1
		/// calculation method, 2 "Conditions" header, 3 temperature, 4 reference pressure, 5
		/// "Properties" header. The method-specific labels in rows 6 to 14 are written by
		/// UpdateData_PropertiesStd or UpdateData_PropertiesWelltest.
		/// </summary>
		private void InitialiseProperties()
		{
			// Setup the appearance of the grid.
			grids.UpdateSize(flxFluids, false);
			flxFluids.Styles.Normal.WordWrap = true;
			flxFluids.Rows[0].AllowMerging = true;
			// Writing Data to the range 0,0 to 0,2 fills all three cells with the same text.
			// Because merging is allowed on the row, they display as one header cell.
			CellRange cr = flxFluids.GetCellRange(0, 0, 0, 2);
			cr.Data = "Method";
			flxFluids.Rows[0].Style = grids.HeaderStyle;
			flxFluids[1,0] = "Calculation Method";
			// The method is written into both column 1 and column 2 of row 1. The AfterEdit
			// handlers read it back from whichever column was edited.
			flxFluids.Rows[1].AllowMerging = true;
			flxFluids.Rows[2].AllowMerging = true;
			cr = flxFluids.GetCellRange(2, 0, 2, 2);
			cr.Data = "Conditions";
			flxFluids.Rows[2].Style = grids.HeaderStyle;

			flxFluids[3,0] = "Temperature";
			flxFluids[4,0] = "Ref. Pressure";
			flxFluids.Rows[5].AllowMerging = true;
			cr = flxFluids.GetCellRange(5, 0, 5, 2);
			cr.Data = "Properties";
			flxFluids.Rows[5].Style = grids.HeaderStyle;
		}

		/// <summary>
		/// Only the top row of the new range (r1) is checked. The label column is always refused,
		/// and the check continues only to refuse more. Header rows 0, 2 and 5 are fixed. The
		/// critical-properties header is row 12 for Welltest and row 11 for other methods, matching
		/// the two layouts.
		/// </summary>
		private void flxFluids_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			CellRange nc = e.NewRange;
			if ( nc.ContainsCol( 0 ) )	// Always cancel attempts to select this column.
				e.Cancel = true;
			// Only the data and unit cells are valid
			if ( e.NewRange.r1 == 0 || e.NewRange.r1 == 2 || e.NewRange.r1 == 5 )
			{
				e.Cancel = true;
				return;
			}

			// Don't allow welltest tier two to be edited
			if ( _fluidObj.ThermoMethod.Value == "Welltest API" )
			{
				if ( e.NewRange.r1 == 12 )
				{
					e.Cancel = true;
					return;
				}
			}
			else
			{
				// Don't allow the critical properties header to be selected.
				if ( e.NewRange.r1 == 11 )
				{
					e.Cancel = true;
					return;
				}
			}
		}

		/// <summary>
		/// Applies only to the value column from row 5 down; units, method and conditions stay
		/// editable. A "Flaresim" fluid with a composition is locked here because its properties
		/// come from the composition. Any method other than "Flaresim" or "Welltest API" is always
		/// locked. So, for example, a "Flaresim" fluid with no composition can have its Mole Weight
		/// typed in.
		/// </summary>
		private void flxFluids_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Only readonly if we have a composition (rows 5 onwards)
			if ( e.Col == 2 && e.Row > 4 )
			{
				if ( ( _fluidObj.ThermoMethod.Value == "Flaresim" ) && _fluidObj.HasComposition )
				{
					e.Cancel = true;
					return;
				}
				else if ( ( _fluidObj.ThermoMethod.Value != "Flaresim" ) && ( _fluidObj.ThermoMethod.Value != "Welltest API" ) )
				{
					e.Cancel = true;
					return;
				}
			}
		}

		/// <summary>
		/// Runs just before the editor opens and picks the drop-down list for the cell. In the
		/// units column, each row with a physical unit gets that quantity's unit list, for example
		/// row 9 (LEL) gets the Percent units. Rows without units, such as 6 and 8, cancel the
		/// edit. In the value column, only row 1 gets the method list; the empty list leaves other
		/// rows with a plain text editor.
		/// </summary>
		private void flxFluids_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Set the combo list according to the row.
			if ( _fluidObj.ThermoMethod.Value == "Welltest API" )
			{
				flxFluids_BE_Welltest( sender, e );
				return;
			}
			// These row numbers follow the standard layout. Welltest fluids were sent to
			// flxFluids_BE_Welltest above because their rows are shifted.
			if ( e.Col == 1 )
			{
				switch ( e.Row )
				{
					case 1:
						flxFluids.Cols[1].ComboList = fswFlaresim.ThermoMethodText;
						break;
					case 3:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
						break;
					case 4:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
						break;
					case 7:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.MassEnergy.FlexGridText;
						break;
					case 9:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
						break;
					case 10:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Percent.FlexGridText;
						break;
					case 12:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
						break;
					case 13:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
						break;
					default:
						e.Cancel = true;
						flxFluids.Cols[1].ComboList = "";
						break;
				}
			}
			else if ( e.Col == 2 )
			{
				if ( e.Row == 1 )
					flxFluids.Cols[2].ComboList = fswFlaresim.ThermoMethodText;
				else
					flxFluids.Cols[2].ComboList = "";
			}
		}

		/// <summary>
		/// The same as flxFluids_BeforeEdit but for the Welltest layout. Row 8 takes density units,
		/// row 10 mass-energy units, and rows 13 and 14 pressure and temperature units. The
		/// dimensionless rows 6, 7, 9 and 11 cancel a units edit.
		/// </summary>
		private void flxFluids_BE_Welltest( object sender, C1.Win.C1FlexGrid.RowColEventArgs e )
		{
			// Set the combo list according to the row.
			if ( e.Col == 1 )
			{
				switch ( e.Row )
				{
					case 1:
						flxFluids.Cols[1].ComboList = fswFlaresim.ThermoMethodText;
						break;
					case 3:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
						break;
					case 4:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
						break;
					case 8:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Density.FlexGridText;
						break;
					case 10:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.MassEnergy.FlexGridText;
						break;
					case 13:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Pressure.FlexGridText;
						break;
					case 14:
						flxFluids.Cols[1].ComboList = fswFlaresim.UnitMgr.Temperature.FlexGridText;
						break;
					default:
						e.Cancel = true;
						flxFluids.Cols[1].ComboList = "";
						break;
				}
			}
			else if ( e.Col == 2 )
			{
				if ( e.Row == 1 )
					flxFluids.Cols[2].ComboList = fswFlaresim.ThermoMethodText;
				else
					flxFluids.Cols[2].ComboList = "";
			}
		}

		/// <summary>
		/// Records this grid in fswFlaresim.LastFocus. Welltest fluids are then handed to the
		/// matching handler because their rows differ. A value-column edit parses the cell text in
		/// the unit shown in column 1, then calls grids.UpdateValue to redraw the stored value, so
		/// text the fluid did not accept is replaced by the value it holds.
		/// </summary>
		private void flxFluids_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			fswFlaresim.LastFocus = flxFluids;
			// Call ths function on the class to update the UI.
			if ( _fluidObj.ThermoMethod.Value == "Welltest API" )
			{
				flxFluids_AE_Welltest( sender, e );
				return;
			}
			if ( e.Col == 2 )	// The value
			{
				switch ( e.Row )
				{
					// Readonly rows
					case 2:
					case 5:
					case 11:
						break;

					case 1:	// Thermo
						// The method is validated only when the selected text differs from the
						// current method. Either way, row 1 is redrawn from the fluid.
						if ( flxFluids[1,2].ToString() != _fluidObj.ThermoMethod.Value )
							_fluidObj.ThermoMethod.ValidateString( flxFluids[1,2].ToString(), false );
						grids.UpdateString( flxFluids, 1, 1, 1, 2, _fluidObj.ThermoMethod );
						break;

					case 3:	// Temperature
						_fluidObj.Temperature.ValidateUnitValue( flxFluids[3,2].ToString(), flxFluids[3,1].ToString(), false );
						grids.UpdateValue( flxFluids, 3, 2, _fluidObj.Temperature,  flxFluids[3,1].ToString(), "sigfig" );
						break;

					case 4:	// Ref Pressure
						_fluidObj.RefPressure.ValidateUnitValue( flxFluids[4,2].ToString(), flxFluids[4,1].ToString(), false );
						grids.UpdateValue( flxFluids, 4, 2, _fluidObj.RefPressure,  flxFluids[4,1].ToString(), "sigfig" );
						break;

					case 6:	// Mole Weight
						// With a composition, the properties in rows 6 to 10 and 13 come from it.
						// The typed text is left as it is and is not written to the fluid.
						if ( _fluidObj.HasComposition ) break;
						_fluidObj.MoleWt.ValidateUnitValue( flxFluids[6,2].ToString(), "", false );
						grids.UpdateValue( flxFluids, 6, 2, _fluidObj.MoleWt,  "", "sigfig" );
						break;

					case 7:	// LHV
						if ( _fluidObj.HasComposition ) break;
						_fluidObj.LHV.ValidateUnitValue( flxFluids[7,2].ToString(), flxFluids[7,1].ToString(), false );
						grids.UpdateValue( flxFluids, 7, 2, _fluidObj.LHV,  flxFluids[7,1].ToString(), "sigfig" );
						break;

					case 8:	// Cp/Cv
						if ( _fluidObj.HasComposition )  break;
						_fluidObj.CpCv.ValidateUnitValue( flxFluids[8,2].ToString(), "", false );
						grids.UpdateValue( flxFluids, 8, 2, _fluidObj.CpCv,  "", "sigfig" );
						break;

					case 9:	//LEL
						if ( _fluidObj.HasComposition ) break;
						_fluidObj.LEL.ValidateUnitValue( flxFluids[9,2].ToString(), flxFluids[9,1].ToString(), false );
						grids.UpdateValue( flxFluids, 9, 2, _fluidObj.LEL,  flxFluids[9,1].ToString(), "sigfig" );
						break;

					case 10:	// Saturation
						if ( _fluidObj.HasComposition ) break;
						_fluidObj.Saturation.ValidateUnitValue( flxFluids[10,2].ToString(), flxFluids[10,1].ToString(), false );
						grids.UpdateValue( flxFluids, 10, 2, _fluidObj.Saturation,  flxFluids[10,1].ToString(), "sigfig" );
						break;

					case 12:	// Critical Pressure
						_fluidObj.PC.ValidateUnitValue( flxFluids[12,2].ToString(), flxFluids[12,1].ToString(), true );
						grids.UpdateValue( flxFluids, 12, 2, _fluidObj.PC,  flxFluids[12,1].ToString(), "sigfig" );
						break;

					case 13:	// Critcal Temperaute
						if ( _fluidObj.HasComposition )  break;
						_fluidObj.TC.ValidateUnitValue( flxFluids[13,2].ToString(), flxFluids[13,1].ToString(), true );
						grids.UpdateValue( flxFluids, 13, 2, _fluidObj.TC,  flxFluids[13,1].ToString(), "sigfig" );
						break;
				}
			}
			else if ( e.Col == 1 )	// Must be the units...
			{
				switch ( e.Row )
				{
					case 1:	// Thermo
						if ( flxFluids[1,1].ToString() != _fluidObj.ThermoMethod.Value )
							_fluidObj.ThermoMethod.ValidateString( flxFluids[1,1].ToString(), false );
						grids.UpdateString( flxFluids, 1, 1, 1, 2, _fluidObj.ThermoMethod );
						break;

					case 3:	// Temperature
						grids.UpdateValue( flxFluids, 3, 2, _fluidObj.Temperature,  flxFluids[3,1].ToString(), "sigfig" );
						break;

					case 4:	// Ref Pressure
						grids.UpdateValue( flxFluids, 4, 2, _fluidObj.RefPressure,  flxFluids[4,1].ToString(), "sigfig" );
						break;

					case 6:	// Mole Weight
						grids.UpdateValue( flxFluids, 6, 2, _fluidObj.MoleWt,  "", "sigfig" );
						break;

					case 7:	// LHV
						grids.UpdateValue( flxFluids, 7, 2, _fluidObj.LHV,  flxFluids[7,1].ToString(), "sigfig" );
						break;

					case 8:	// Cp/Cv
						grids.UpdateValue( flxFluids, 8, 2, _fluidObj.CpCv,  "", "sigfig" );
						break;

					case 9:	//LEL
						grids.UpdateValue( flxFluids, 9, 2, _fluidObj.LEL,  flxFluids[9,1].ToString(), "sigfig" );
						break;

					case 10:	// Saturation
						grids.UpdateValue( flxFluids, 10, 2, _fluidObj.Saturation,  flxFluids[10,1].ToString(), "sigfig" );
						break;

					case 12:	// Critical Pressure
						grids.UpdateValue( flxFluids, 12, 2, _fluidObj.PC,  flxFluids[12,1].ToString(), "sigfig" );
						break;

					case 13:	// Critcal Temperaute
						grids.UpdateValue( flxFluids, 13, 2, _fluidObj.TC,  flxFluids[13,1].ToString(), "sigfig" );
						break;

				}

				// Show the fluid status... we've edited something.
				this.UpdateStatus();
			}
		}

		/// <summary>
		/// The cast succeeds only if ThermoObject is a thermoWelltest; otherwise it throws. The
		/// caller sends work here only when the method is "Welltest API". Rows 6, 7, 8 and 11
		/// belong to the Welltest thermo object, while the molecular weight, LHV and critical
		/// properties belong to the fluid itself. Unlike the standard path, no composition check is
		/// made.
		/// </summary>
		private void flxFluids_AE_Welltest( object sender, C1.Win.C1FlexGrid.RowColEventArgs e )
		{
			// Call ths function on the class to update the UI.
			Flaresim.FlaresimThermo.thermoWelltest theT = (Flaresim.FlaresimThermo.thermoWelltest) _fluidObj.ThermoObject;
			if ( e.Col == 2 )	// The value
			{
				switch ( e.Row )
				{
					// Readonly rows
					case 2:
					case 5:
					case 12:
						break;

					case 1:	// Thermo
						if ( flxFluids[1,2].ToString() != _fluidObj.ThermoMethod.Value )
							_fluidObj.ThermoMethod.ValidateString( flxFluids[1,2].ToString(), false );
						grids.UpdateString( flxFluids, 1, 1, 1, 2, _fluidObj.ThermoMethod );
						break;

					case 3:	// Temperature
						_fluidObj.Temperature.ValidateUnitValue( flxFluids[3,2].ToString(), flxFluids[3,1].ToString(), false );
						grids.UpdateValue( flxFluids, 3, 2, _fluidObj.Temperature,  flxFluids[3,1].ToString(), "sigfig" );
						break;

					case 4:	// Ref Pressure
						_fluidObj.RefPressure.ValidateUnitValue( flxFluids[4,2].ToString(), flxFluids[4,1].ToString(), false );
						grids.UpdateValue( flxFluids, 4, 2, _fluidObj.RefPressure,  flxFluids[4,1].ToString(), "sigfig" );
						break;

					case 6:	// API Gravity
						// API gravity and SG have no units, so an empty unit string is used both
						// to parse and to redraw.
						theT.APIGravity.ValidateUnitValue( flxFluids[6,2].ToString(), "", false );
						grids.UpdateValue( flxFluids, 6, 2, theT.APIGravity,  "", "sigfig" );
						break;

					case 7:	// SG
						theT.SG.ValidateUnitValue( flxFluids[7,2].ToString(), "", false );
						grids.UpdateValue( flxFluids, 7, 2, theT.SG,  "", "sigfig" );
						break;

					case 8:	// Std Density
						theT.StdDensity.ValidateUnitValue( flxFluids[8,2].ToString(), flxFluids[8,1].ToString(), false );
						grids.UpdateValue( flxFluids, 8, 2, theT.StdDensity,  flxFluids[8,1].ToString(), "sigfig" );
						break;

					case 9:	// MW
						_fluidObj.MoleWt.ValidateUnitValue( flxFluids[9,2].ToString(), flxFluids[9,1].ToString(), false );
						grids.UpdateValue( flxFluids, 9, 2, _fluidObj.MoleWt,  "", "sigfig" );
						break;

					case 10:	// LHV
						_fluidObj.LHV.ValidateUnitValue( flxFluids[10,2].ToString(), flxFluids[10,1].ToString(), false );
						grids.UpdateValue( flxFluids, 10, 2, _fluidObj.LHV,  flxFluids[10,1].ToString(), "sigfig" );
						break;

					case 11:	// UOPK
						theT.UOPK.ValidateUnitValue( flxFluids[11,2].ToString(), "", false );
						grids.UpdateValue( flxFluids, 11, 2, theT.UOPK,  "", "sigfig" );
						break;

					case 13:	// Critical Pressure
						_fluidObj.PC.ValidateUnitValue( flxFluids[13,2].ToString(), flxFluids[13,1].ToString(), true );
						grids.UpdateValue( flxFluids, 13, 2, _fluidObj.PC,  flxFluids[13,1].ToString(), "sigfig" );
						break;

					case 14:	// Critcal Temperaute
						_fluidObj.TC.ValidateUnitValue( flxFluids[14,2].ToString(), flxFluids[14,1].ToString(), true );
						grids.UpdateValue( flxFluids, 14, 2, _fluidObj.TC,  flxFluids[14,1].ToString(), "sigfig" );
						break;
				}
			}
			else if ( e.Col == 1 )	// Must be the units...
			{
				// A units edit here only redraws the stored value in the chosen unit. Row 12 is
				// the header and is skipped.
				switch ( e.Row )
				{
					// Readonly rows
					case 2:
					case 5:
					case 12:
						break;

					case 1:	// Thermo
						if ( flxFluids[1,1].ToString() != _fluidObj.ThermoMethod.Value )
							_fluidObj.ThermoMethod.ValidateString( flxFluids[1,1].ToString(), false );
						grids.UpdateString( flxFluids, 1, 1, 1, 2, _fluidObj.ThermoMethod );
						break;

					case 3:	// Temperature
						grids.UpdateValue( flxFluids, 3, 2, _fluidObj.Temperature,  flxFluids[3,1].ToString(), "sigfig" );
						break;

					case 4:	// Ref Pressure
						grids.UpdateValue( flxFluids, 4, 2, _fluidObj.RefPressure,  flxFluids[4,1].ToString(), "sigfig" );
						break;

					case 6:	// API Gravity
						grids.UpdateValue( flxFluids, 6, 2, theT.APIGravity,  "", "sigfig" );
						break;

					case 7:	// SG
						grids.UpdateValue( flxFluids, 7, 2, theT.SG,  "", "sigfig" );
						break;

					case 8:	// Std Density
						grids.UpdateValue( flxFluids, 8, 2, theT.StdDensity,  flxFluids[8,1].ToString(), "sigfig" );
						break;

					case 9:	// MW
						grids.UpdateValue( flxFluids, 9, 2, _fluidObj.MoleWt,  "", "sigfig" );
						break;

					case 10:	// LHV
						grids.UpdateValue( flxFluids, 10, 2, _fluidObj.LHV,  flxFluids[10,1].ToString(), "sigfig" );
						break;

					case 11:	// UOPK
						grids.UpdateValue( flxFluids, 11, 2, theT.UOPK,  "", "sigfig" );
						break;

					case 13:	// Critical Pressure
						grids.UpdateValue( flxFluids, 13, 2, _fluidObj.PC,  flxFluids[13,1].ToString(), "sigfig" );
						break;

					case 14:	// Critcal Temperaute
						grids.UpdateValue( flxFluids, 14, 2, _fluidObj.TC,  flxFluids[14,1].ToString(), "sigfig" );
						break;
				}
			}
		}


		/// <summary>
		/// Chooses the row layout from the current method. This runs on every refresh of the
		/// Properties tab, so a method change relabels the grid the next time it is refreshed.
		/// </summary>
		private void UpdateData_Properties()
		{
			if ( _fluidObj.ThermoMethod.Value == "Welltest API" )
			{
				UpdateData_PropertiesWelltest();
				return;
			}
			UpdateData_PropertiesStd();
		}

		/// <summary>
		/// Row 12 is reset to a normal, unmerged row and row 14 is blanked because the Welltest
		/// layout uses row 12 as its header and row 14 for temperature. Without this, switching
		/// back from Welltest would leave those rows wrong. Dimensionless rows get a single space
		/// in the units column rather than a unit symbol.
		/// </summary>
		private void UpdateData_PropertiesStd()
		{
			// Set up the names of the calc properties
			flxFluids[6,0] = "Mole Weight";
			flxFluids[7,0] = "Lower Heating Value";
			flxFluids[8,0] = "Cp / Cv";
			flxFluids[9,0] = "LEL";
			flxFluids[10,0] = "Saturation";

			// Critical properties start
			flxFluids.Rows[11].AllowMerging = true;
			CellRange cr = flxFluids.GetCellRange(11, 0, 11, 2);
			cr.Data = "Critical Properties";
			flxFluids.Rows[11].Style = grids.HeaderStyle;
			flxFluids.Rows[12].AllowMerging = false;
			flxFluids.Rows[12].Style = grids.NormalStyle;
			flxFluids[12,0] = "Critical Pressure";
			flxFluids[13,0] = "Critial Temperature";
			flxFluids[14,0] = "";

			// Moves the current cell to the method unit cell so focus does not rest on a header
			// row, which may now be in a different place.
			flxFluids.Select(1,1);
			flxFluids.Styles.Focus.BackColor = grids.FocusStyle.BackColor;

            // Units are taken from the unit manager's interface units each time. A unit picked by
            // hand in the grid lasts only until the next refresh.
            unitmanagermain theUnits = fswFlaresim.UnitMgr;

			// Update the units strings
			flxFluids[3,1] = theUnits.Temperature.InterfaceUnit.Symbol;
			flxFluids[4,1] = theUnits.Pressure.InterfaceUnit.Symbol;

			flxFluids[6,1] = " ";
			flxFluids[7,1] = theUnits.MassEnergy.InterfaceUnit.Symbol;
			flxFluids[8,1] = " ";
			flxFluids[9,1] = theUnits.Percent.InterfaceUnit.Symbol;
			flxFluids[10,1] = theUnits.Percent.InterfaceUnit.Symbol;

			flxFluids[12,1] = theUnits.Pressure.InterfaceUnit.Symbol;
			flxFluids[13,1] = theUnits.Temperature.InterfaceUnit.Symbol;
			flxFluids[14,1] = " ";

			// Update the values
			// "Thermo Model"
			grids.UpdateString( flxFluids, 1, 1, 1, 2, _fluidObj.ThermoMethod );

			// Conditions
			grids.UpdateValue( flxFluids, 3, 2, _fluidObj.Temperature, flxFluids[3,1].ToString(), "sigfig" );	// Temperature
			grids.UpdateValue( flxFluids, 4, 2, _fluidObj.RefPressure, flxFluids[4,1].ToString(), "sigfig" );  // Ref Pressure

			// Properties
			// 6	- Mole Weight
			// 7	- LHV
			// 8	- Cp
			grids.UpdateValue( flxFluids, 6, 2, _fluidObj.MoleWt,  "", "sigfig" );
			grids.UpdateValue( flxFluids, 7, 2, _fluidObj.LHV, flxFluids[7,1].ToString(), "sigfig" );
			grids.UpdateValue( flxFluids, 8, 2, _fluidObj.CpCv,  "", "sigfig" );
			grids.UpdateValue( flxFluids, 9, 2, _fluidObj.LEL, flxFluids[9,1].ToString(), "sigfig" );
			grids.UpdateValue( flxFluids, 10, 2, _fluidObj.Saturation, flxFluids[10,1].ToString(), "sigfig" );

			// Critical Props
			grids.UpdateValue( flxFluids, 12, 2, _fluidObj.PC, flxFluids[12,1].ToString(), "sigfig" );
			grids.UpdateValue( flxFluids, 13, 2, _fluidObj.TC, flxFluids[13,1].ToString(), "sigfig" );
			flxFluids[14,2] = " ";
		}

		/// <summary>
		/// Mirrors UpdateData_PropertiesStd for the shifted layout. Row 11 is set back to a normal
		/// row because the standard layout uses it as a header, and row 12 becomes the header. The
		/// thermo object is cast so that its API gravity, SG, standard density and UOPK can be
		/// shown.
		/// </summary>
		private void UpdateData_PropertiesWelltest()
		{
			// Set up the names of the calc properties
			flxFluids[6,0] = "API Gravity 60F";
			flxFluids[7,0] = "SG 60 F/60 F";
			flxFluids[8,0] = "Standard Density 60 F";
			flxFluids[9,0] = "Mole Weight";
			flxFluids[10,0] = "Lower Heating Value";
			flxFluids.Rows[11].AllowMerging = false;
			flxFluids.Rows[11].Style = grids.NormalStyle;
			flxFluids[11,0] = "Watson K Factor (UOPK)";
			// Critical properties start
			flxFluids.Rows[12].AllowMerging = true;
			CellRange cr = flxFluids.GetCellRange(12, 0, 12, 2);
			cr.Data = "Critical Properties";
			flxFluids.Rows[12].Style = grids.HeaderStyle;
			flxFluids[13,0] = "Critical Pressure";
			flxFluids[14,0] = "Critical Temperature";

            unitmanagermain theUnits = fswFlaresim.UnitMgr;
			flxFluids[3,1] = theUnits.Temperature.InterfaceUnit.Symbol;
			flxFluids[4,1] = theUnits.Pressure.InterfaceUnit.Symbol;
			flxFluids[6,1] = " ";
			flxFluids[7,1] = " ";
			flxFluids[8,1] = theUnits.Density.InterfaceUnit.Symbol;
			flxFluids[9,1] = " ";
			flxFluids[10,1] = theUnits.MassEnergy.InterfaceUnit.Symbol;
			flxFluids[11,1] = " ";
			flxFluids[13,1] = theUnits.Pressure.InterfaceUnit.Symbol;
			flxFluids[14,1] = theUnits.Temperature.InterfaceUnit.Symbol;

			Flaresim.FlaresimThermo.thermoWelltest theT = (Flaresim.FlaresimThermo.thermoWelltest) _fluidObj.ThermoObject;

			// Update the values
			// "Thermo Model"
			grids.UpdateString( flxFluids, 1, 1, 1, 2, _fluidObj.ThermoMethod );

			// Conditions
			grids.UpdateValue( flxFluids, 3, 2, _fluidObj.Temperature, flxFluids[3,1].ToString(), "sigfig" );	// Temperature
			grids.UpdateValue( flxFluids, 4, 2, _fluidObj.RefPressure, flxFluids[4,1].ToString(), "sigfig" );  // Ref Pressure

			// Properties
			// 6	- API Gravity
			// 7	- SG
			// 8	- Std Density
			// 9	- MoleWt
			// 10	- LHV
			// 11	- UOPK
			grids.UpdateValue( flxFluids, 6, 2, theT.APIGravity,  "", "sigfig" );
			grids.UpdateValue( flxFluids, 7, 2, theT.SG,  "", "sigfig" );
			grids.UpdateValue( flxFluids, 8, 2, theT.StdDensity, flxFluids[8,1].ToString(), "sigfig" );
			grids.UpdateValue( flxFluids, 9, 2, _fluidObj.MoleWt,  "", "sigfig" );
			grids.UpdateValue( flxFluids, 10, 2, _fluidObj.LHV, flxFluids[10,1].ToString(), "sigfig" );
			grids.UpdateValue( flxFluids, 11, 2, theT.UOPK, "", "sigfig" );

			// Critical Props
			grids.UpdateValue( flxFluids, 13, 2, _fluidObj.PC, flxFluids[13,1].ToString(), "sigfig" );
			grids.UpdateValue( flxFluids, 14, 2, _fluidObj.TC, flxFluids[14,1].ToString(), "sigfig" );
		}

		/// <summary>
		/// Refreshes only the critical pressure and temperature rows, with their units reset to the
		/// interface units. It uses rows 12–13 for the standard layout and rows 13–14 for Welltest.
		/// </summary>
		private void UpdateResults_Properties()
		{
            unitmanagermain theUnits;

			if ( _fluidObj.ThermoMethod.Value != "Welltest API" )
			{
			    theUnits = fswFlaresim.UnitMgr;

				flxFluids[12,1] = theUnits.Pressure.InterfaceUnit.Symbol;
				flxFluids[13,1] = theUnits.Temperature.InterfaceUnit.Symbol;

				grids.UpdateValue( flxFluids, 12, 2, _fluidObj.PC, flxFluids[12,1].ToString(), "sigfig" );
				grids.UpdateValue( flxFluids, 13, 2, _fluidObj.TC, flxFluids[13,1].ToString(), "sigfig" );
				return;
			}

			theUnits = fswFlaresim.UnitMgr;

			flxFluids[13,1] = theUnits.Pressure.InterfaceUnit.Symbol;
			flxFluids[14,1] = theUnits.Temperature.InterfaceUnit.Symbol;

			grids.UpdateValue( flxFluids, 13, 2, _fluidObj.PC, flxFluids[13,1].ToString(), "sigfig" );
			grids.UpdateValue( flxFluids, 14, 2, _fluidObj.TC, flxFluids[14,1].ToString(), "sigfig" );
		}

		/// <summary>
		/// The grid has seven fixed rows (0–6) and then one row per combustion product. For
		/// example, a fluid with four products gets 11 rows, and the products fill rows 7–10. Row 0
		/// holds the ideal enthalpies at the fluid temperature and at 25C, row 3 the flue-gas flow
		/// and oxygen required, and row 6 the stoichiometric composition.
		/// </summary>
		private void InitialiseResults()
		{
			grids.UpdateSize(flxResults, 13, true );

			flxResults.Rows.Count = 7 + _fluidObj.CombCountNoX;
			flxResults.Rows[0].AllowMerging = true;
			CellRange cr = flxResults.GetCellRange(0, 0, 0, 2);
			cr.Data = "Fluid Ideal Enthalpies";
			flxResults.Rows[0].Style = grids.HeaderStyle;


			flxResults[1,0] = "At Fluid Temp.";
			flxResults[2,0] = "At 25C";

			flxResults.Rows[3].AllowMerging = true;
			cr = flxResults.GetCellRange(3, 0, 3, 2);
			cr.Data = "Flue Gas Results";
			flxResults.Rows[3].Style = grids.HeaderStyle;
			flxResults[4,0] = "Flue Gas Flow";
			flxResults[4,1] = "Moles/Mole";
			flxResults[5,0] = "O2 Required";
			flxResults[5,1] = "Moles/Mole";

			flxResults.Rows[6].AllowMerging = true;
			cr = flxResults.GetCellRange(6, 0, 6, 2);
			cr.Data = "Stoichiometric Flue Gas Composition";
			flxResults.Rows[6].Style = grids.HeaderStyle;
			for( int c = 0; c < _fluidObj.CombCountNoX; c++ )
			{
				flxResults[c + 7,0] = _fluidObj.GetCombProductNoX(c);
				flxResults[c + 7,1] = "Mole fraction";
			}
		}

		/// <summary>
		/// Only the unit cells of the two enthalpy rows can be selected. Rows 4 and 5 have fixed
		/// "Moles/Mole" units, and the composition rows are mole fractions.
		/// </summary>
		private void flxResults_BeforeSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			CellRange nc = e.NewRange;
			if ( ! nc.ContainsCol( 1 ) )	// Only allow selections on units and data (not others)
				e.Cancel = true;

			// Only Col 1 ( and rows 1 and 2 ) are valid
			if ( e.NewRange.r1 != 1 && e.NewRange.r1 != 2 )
				e.Cancel = true;
		}

		/// <summary>
		/// Units can be changed only on rows 1 and 2, using mass-energy units. Every other cell,
		/// including every value cell, cancels the edit, so this grid is read-only apart from those
		/// two unit cells.
		/// </summary>
		private void flxResults_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Set the combo list according to the row.
			if ( e.Col == 1 )
			{
				switch ( e.Row )
				{
					case 1:
					case 2:	// Rows for which we can change the units
						flxResults.Cols[1].ComboList = fswFlaresim.UnitMgr.MassEnergy.FlexGridText;
						break;
					default:
						e.Cancel = true;
						flxResults.Cols[1].ComboList = "";
						break;
				}
			}
			else
				e.Cancel = true;
		}

		/// <summary>
		/// Redraws the enthalpy in the newly chosen unit. The stored value is not changed.
		/// </summary>
		private void flxResults_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			fswFlaresim.LastFocus = flxResults;
			if ( e.Col == 1 )	// Must be units...
			{
				switch ( e.Row )
				{
					case 1:	// Rows for which we can change the units
						grids.UpdateValue( flxResults, 1, 2, _fluidObj.EnthalpyAtTemperature,  flxResults[1,1].ToString(), "sigfig" );
						break;
					case 2:	// Rows for which we can change the units
						grids.UpdateValue( flxResults, 2, 2, _fluidObj.EnthalpyAt25,  flxResults[2,1].ToString(), "sigfig" );
						break;
				}
			}
		}

		/// <summary>
		/// Resets both enthalpy units to the interface unit and then redraws every result. The loop
		/// writes to the rows that InitialiseResults added for each of the fluid's CombCountNoX
		/// products.
		/// </summary>
		private void UpdateResults_Results()
		{
            unitmanagermain theUnits = fswFlaresim.UnitMgr;
			flxResults[1,1] = theUnits.MassEnergy.InterfaceUnit.Symbol;
			flxResults[2,1] = theUnits.MassEnergy.InterfaceUnit.Symbol;

			grids.UpdateValue( flxResults, 1, 2, _fluidObj.EnthalpyAtTemperature,  flxResults[1,1].ToString(), "sigfig" );
			grids.UpdateValue( flxResults, 2, 2, _fluidObj.EnthalpyAt25,  flxResults[2,1].ToString(), "sigfig" );

			grids.UpdateValue( flxResults, 4, 2, _fluidObj.FlueMolesRatio,  "", "sigfig" );
			grids.UpdateValue( flxResults, 5, 2, _fluidObj.StoichiometricOxygen,  "", "sigfig" );
			for( int c = 0; c < _fluidObj.CombCountNoX; c++ )
				grids.UpdateValue( flxResults, c + 7, 2, _fluidObj.GetFlueGasNoX( c ),  "", "sigfig" );
		}

		/// <summary>
		/// Shows a fixed "complete" text and colour when the fluid is ready. Otherwise it shows the
		/// fluid's own Status message on the incomplete colour.
		/// </summary>
		public void UpdateStatus()
		{
			_inupdate = true;
			if ( _fluidObj.IsReady() )
			{
				fluidStatus.BackColor = globals.CompleteBackColour;
				fluidStatus.Text = globals.CompleteText;
			}
			else
			{
				fluidStatus.BackColor = globals.InCompleteBackColour;
				fluidStatus.Text = _fluidObj.Status;
			}
			_inupdate = false;
		}

		// This function asks the fluid to update its data in the UI
		public void UpdateData()
		{
			_inupdate = true;

			tbFluidName.Text = _fluidObj.Name;
			switch ( tcFluid.TabPages[tcFluid.SelectedIndex].Name )
			{
				case "tcpProperties":
					hlpFile.SetHelpKeyword( this, "1252" );
					UpdateData_Properties();
					break;
				case "tcpOptions":
					hlpFile.SetHelpKeyword( this, "1256" );
					_fluidObj.ThermoObject.UpdateView( globals.fswUpdateViewEnum.uvData );
					break;
				case "tcpComposition":
					hlpFile.SetHelpKeyword( this, "1253" );
					_fluidObj.Composition.UpdateView(_fluidObj.Composition, globals.fswUpdateViewEnum.uvData);
					break;
			}

			_inupdate = false;
		}

		/// <summary>
		/// Like UpdateData, but the Options tab asks the thermo view for results instead of data,
		/// and the Results tab gets its grid refilled. The Composition tab is refreshed with data
		/// in both methods.
		/// </summary>
		public void UpdateResults()
		{
			_inupdate = true;
			switch ( tcFluid.TabPages[tcFluid.SelectedIndex].Name )
			{
				case "tcpProperties":
					hlpFile.SetHelpKeyword( this, "1252" );
					UpdateData_Properties();
					break;
				case "tcpOptions":
					hlpFile.SetHelpKeyword( this, "1256" );
					_fluidObj.ThermoObject.UpdateView( globals.fswUpdateViewEnum.uvResults );
					break;
				case "tcpComposition":
					hlpFile.SetHelpKeyword( this, "1253" );
					_fluidObj.Composition.UpdateView( _fluidObj.Composition, globals.fswUpdateViewEnum.uvData);
					break;
				case "tcpResults":
					hlpFile.SetHelpKeyword( this, "1255" );
					UpdateResults_Results();
					break;
			}

			_inupdate = false;
		}

		/// <summary>
		/// Rebuilds the Options tab from a new view made by the thermo object, so this must be
		/// called again whenever the fluid's thermo object changes. The tab captions are changed to
		/// show that composition and results do not apply to a Welltest fluid.
		/// </summary>
		public void UpdateThermoView()
		{
			// Clean the options tab before rebuilding
			tcpOptions.Controls.Clear();

			// Create the thermo view for this specific fluid.
			Control thermoview = _fluidObj.ThermoObject.ViewData();
			thermoview.Location = new Point( 4, 4);
			tcpOptions.Controls.Add( thermoview );

			_compView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			// Welltest thermo object under current version of VBFlaresim requires special attention
			// as composition and results do not apply. Therefore, titled appropriately
			if ( _fluidObj.ThermoMethod.Value == "Welltest API" )
			{
				this.tcpOptions.Text = "Input Data";
				this.tcpComposition.Text = "Composition N/A";
				this.tcpResults.Text = "Results N/A";
			}
			else
			{
				this.tcpOptions.Text = "Options";
				this.tcpComposition.Text = "Composition";
				this.tcpResults.Text = "Results";
			}
		}

		/// <summary>
		/// For a Welltest fluid, choosing Composition or Results sends the user back to the
		/// previous tab. Setting SelectedTab raises this event again, and the nested call records
		/// and refreshes the reverted tab. The outer call then records the same tab and refreshes
		/// it again.
		/// </summary>
		private void tcFluid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Force a revert if the user is trying to look at elements that are not used.
			if ( _fluidObj.ThermoMethod.Value == "Welltest API" )
			{
				if ( this.tcFluid.SelectedTab == tcpComposition || this.tcFluid.SelectedTab == tcpResults )
					this.tcFluid.SelectedTab = _lastTab;
			}

			_lastTab = tcFluid.SelectedTab;

			UpdateData();
			UpdateResults();
		}

		/// <summary>
		/// The fluid is renamed only when the user leaves the box, not while a refresh is writing
		/// to it. UpdateData then redraws the tab, since other views show the name.
		/// </summary>
		private void tbFluidName_Leave(object sender, System.EventArgs e)
		{
			if ( ! _inupdate )
			{
				_fluidObj.SetName( tbFluidName.Text );
				UpdateData();	// Name is used in composition title bar
			}
		}

		/// <summary>
		/// A user close only hides the form, so it can be shown again for the same fluid. Any other
		/// close reason, such as the application shutting down, is allowed to proceed.
		/// </summary>
		private void viewFluid_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Dont allow the dialog to close unless we delete the fluid
			if ( e.CloseReason.ToString() == "UserClosing" )
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// LastFocus may still point at one of this form's grids, because both AfterEdit
			// handlers set it. It is cleared before the fluid is deleted.
			fswFlaresim.LastFocus = null;
			_fluidObj.Delete();
		}

		/// <summary>
		/// Disposes the designer components container, then lets Form dispose the controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

#region Windows Form Designer generated code
		/// <summary>
		/// Designer-generated. flxFluids is created with 15 rows to match rows 0 to 14 used by both
		/// layouts. InitialiseResults replaces the 13 rows set for flxResults. Tab pages are added
		/// in the order Properties, Options, Composition, Results, so the first selected tab is
		/// Properties, matching _lastTab.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(viewFluid));
			this.tbFluidName = new System.Windows.Forms.TextBox();
			this.envLabel = new System.Windows.Forms.Label();
			this.tcpComposition = new System.Windows.Forms.TabPage();
			this.tcpProperties = new System.Windows.Forms.TabPage();
			this.flxFluids = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tcFluid = new System.Windows.Forms.TabControl();
			this.tcpOptions = new System.Windows.Forms.TabPage();
			this.tcpResults = new System.Windows.Forms.TabPage();
			this.flxResults = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnDelete = new System.Windows.Forms.Button();
			this.fluidStatus = new System.Windows.Forms.TextBox();
			this.hlpFile = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.flxFluids)).BeginInit();
			this.tcpProperties.SuspendLayout();
			this.tcFluid.SuspendLayout();
			this.tcpResults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flxResults)).BeginInit();
			this.SuspendLayout();
			// 
			// tbFluidName
			// 
			this.hlpFile.SetHelpKeyword(this.tbFluidName, "1251");
			this.hlpFile.SetHelpNavigator(this.tbFluidName, System.Windows.Forms.HelpNavigator.TopicId);
			this.tbFluidName.Location = new System.Drawing.Point(53, 12);
			this.tbFluidName.Name = "tbFluidName";
			this.hlpFile.SetShowHelp(this.tbFluidName, true);
			this.tbFluidName.Size = new System.Drawing.Size(392, 20);
			this.tbFluidName.TabIndex = 6;
			this.tbFluidName.Leave += new System.EventHandler(this.tbFluidName_Leave);
			// 
			// envLabel
			// 
			this.envLabel.AutoSize = true;
			this.envLabel.Location = new System.Drawing.Point(7, 14);
			this.envLabel.Name = "envLabel";
			this.envLabel.Size = new System.Drawing.Size(35, 13);
			this.envLabel.TabIndex = 5;
			this.envLabel.Text = "Name";
			// 
			// tcpComposition
			// 
			this.hlpFile.SetHelpKeyword(this.tcpComposition, "1253");
			this.hlpFile.SetHelpNavigator(this.tcpComposition, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpComposition.Location = new System.Drawing.Point(4, 22);
			this.tcpComposition.Name = "tcpComposition";
			this.tcpComposition.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpComposition, true);
			this.tcpComposition.Size = new System.Drawing.Size(434, 271);
			this.tcpComposition.TabIndex = 1;
			this.tcpComposition.Text = "Composition";
			this.tcpComposition.UseVisualStyleBackColor = true;
			// 
			// flxFluids
			// 
			this.flxFluids.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxFluids.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxFluids.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxFluids.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxFluids.ColumnInfo = resources.GetString("flxFluids.ColumnInfo");
			this.flxFluids.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxFluids.Location = new System.Drawing.Point(5, 7);
			this.flxFluids.MinimumSize = new System.Drawing.Size(352, 205);
			this.flxFluids.Name = "flxFluids";
			this.flxFluids.Rows.Count = 15;
			this.flxFluids.Rows.DefaultSize = 17;
			this.flxFluids.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxFluids.Size = new System.Drawing.Size(357, 257);
			this.flxFluids.TabIndex = 2;
			this.flxFluids.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxFluids_BeforeSelChange);
			this.flxFluids.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluids_BeforeEdit);
			this.flxFluids.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluids_StartEdit);
			this.flxFluids.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxFluids_AfterEdit);
			// 
			// tcpProperties
			// 
			this.tcpProperties.Controls.Add(this.flxFluids);
			this.hlpFile.SetHelpKeyword(this.tcpProperties, "1252");
			this.hlpFile.SetHelpNavigator(this.tcpProperties, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpProperties.Location = new System.Drawing.Point(4, 22);
			this.tcpProperties.Name = "tcpProperties";
			this.tcpProperties.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpProperties, true);
			this.tcpProperties.Size = new System.Drawing.Size(434, 271);
			this.tcpProperties.TabIndex = 0;
			this.tcpProperties.Text = "Properties";
			this.tcpProperties.UseVisualStyleBackColor = true;
			// 
			// tcFluid
			// 
			this.tcFluid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.tcFluid.Controls.Add(this.tcpProperties);
			this.tcFluid.Controls.Add(this.tcpOptions);
			this.tcFluid.Controls.Add(this.tcpComposition);
			this.tcFluid.Controls.Add(this.tcpResults);
			this.tcFluid.Location = new System.Drawing.Point(7, 48);
			this.tcFluid.Name = "tcFluid";
			this.tcFluid.SelectedIndex = 0;
			this.tcFluid.Size = new System.Drawing.Size(442, 317);
			this.tcFluid.TabIndex = 7;
			this.tcFluid.SelectedIndexChanged += new System.EventHandler(this.tcFluid_SelectedIndexChanged);
			// 
			// tcpOptions
			// 
			this.tcpOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.tcpOptions.Location = new System.Drawing.Point(4, 22);
			this.tcpOptions.Name = "tcpOptions";
			this.tcpOptions.Size = new System.Drawing.Size(434, 271);
			this.tcpOptions.TabIndex = 3;
			this.tcpOptions.Text = "Options";
			this.tcpOptions.UseVisualStyleBackColor = true;
			// 
			// tcpResults
			// 
			this.tcpResults.Controls.Add(this.flxResults);
			this.hlpFile.SetHelpKeyword(this.tcpResults, "1255");
			this.hlpFile.SetHelpNavigator(this.tcpResults, System.Windows.Forms.HelpNavigator.TopicId);
			this.tcpResults.Location = new System.Drawing.Point(4, 22);
			this.tcpResults.Name = "tcpResults";
			this.tcpResults.Padding = new System.Windows.Forms.Padding(3);
			this.hlpFile.SetShowHelp(this.tcpResults, true);
			this.tcpResults.Size = new System.Drawing.Size(434, 271);
			this.tcpResults.TabIndex = 2;
			this.tcpResults.Text = "Combustion Results";
			this.tcpResults.UseVisualStyleBackColor = true;
			// 
			// flxResults
			// 
			this.flxResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.flxResults.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.RestrictCols;
			this.flxResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.flxResults.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flxResults.ColumnInfo = resources.GetString("flxResults.ColumnInfo");
			this.flxResults.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
			this.flxResults.Location = new System.Drawing.Point(5, 5);
			this.flxResults.MinimumSize = new System.Drawing.Size(352, 206);
			this.flxResults.Name = "flxResults";
			this.flxResults.Rows.Count = 13;
			this.flxResults.Rows.DefaultSize = 17;
			this.flxResults.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
			this.flxResults.Size = new System.Drawing.Size(370, 223);
			this.flxResults.TabIndex = 3;
			this.flxResults.BeforeSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.flxResults_BeforeSelChange);
			this.flxResults.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResults_BeforeEdit);
			this.flxResults.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.flxResults_AfterEdit);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnDelete.Location = new System.Drawing.Point(7, 371);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(79, 32);
			this.btnDelete.TabIndex = 8;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// fluidStatus
			// 
			this.fluidStatus.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.fluidStatus.Location = new System.Drawing.Point(97, 378);
			this.fluidStatus.Name = "fluidStatus";
			this.fluidStatus.ReadOnly = true;
			this.fluidStatus.Size = new System.Drawing.Size(351, 20);
			this.fluidStatus.TabIndex = 9;
			this.fluidStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// viewFluid
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(448, 394);
			this.Controls.Add(this.fluidStatus);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.tcFluid);
			this.Controls.Add(this.tbFluidName);
			this.Controls.Add(this.envLabel);
			this.Icon = globals.AppIcon;
			this.MaximizeBox = false;
			this.Size = new System.Drawing.Size(470, 460);
			this.MinimumSize = new System.Drawing.Size(464, 402);
			this.Name = "viewFluid";
			this.Text = "Fluid";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.viewFluid_FormClosing);
			this.Load += new System.EventHandler(this.fluid_Load);
			((System.ComponentModel.ISupportInitialize)(this.flxFluids)).EndInit();
			this.tcpProperties.ResumeLayout(false);
			this.tcFluid.ResumeLayout(false);
			this.tcpResults.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flxResults)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
#endregion
	}
}
